/*
 * Builds JSON text from DataTable and DataSet content for EasyUI widgets. It makes two shapes: a
 * nested tree of id/text/state/children nodes from a table whose rows point to a parent row, and
 * grid objects that hold a total and a rows array. Tree building is recursive and shares two
 * instance StringBuilders. sb holds the fragment being written and is flushed into result before
 * each nested call, so all levels end up in result in order. Cell and node values are escaped with
 * HttpUtility.JavaScriptStringEncode, but column names are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;

namespace ZenvoTro.Kblog.Utility
{
    public class EasyUITools
    {
        /// <summary>
        /// result is never reset, so a second top-level call on the same instance returns the
        /// earlier tree followed by the new one.
        /// </summary>
        private StringBuilder result = new StringBuilder();
        private StringBuilder sb = new StringBuilder();
        public EasyUITools()
        {
        }
        /// <summary>
        /// 根据表实体类自动返回JSON格式的Tree
        /// </summary>
        /// <param name="table">表实体</param>
        /// <param name="idCol">ID字段名</param>
        /// <param name="txtCol">显示字段名</param>
        /// <param name="rela">关系字段名</param>
        /// <param name="pId">迭代数据ID</param>
        public string GetTreeJsonByTable(DataTable table, string idCol, string txtCol, string rela, object pId)
        {
            // Moves any pending fragment, such as the parent's ",\"children\":", into result
            // before this level writes its "[".
            result.Append(sb.ToString()); sb.Length = 0;

            // An empty table appends nothing and returns result unchanged, which is an empty
            // string on a fresh instance.
            if (table.Rows.Count > 0)
            {
                sb.Append("[");
                // This is a DataTable.Select filter with the value quoted as text. For example,
                // rela "ParentId" and pId 0 give ParentId='0'.
                string condition = string.Format("{0}='{1}'", rela, pId);
                DataRow[] rows = table.Select(condition);
                if (rows.Length > 0)
                {
                    foreach (DataRow r in rows)
                    {
                        sb.Append("{\"id\":\""+ HttpUtility.JavaScriptStringEncode(r[idCol].ToString())+"\",\"text\":\""+HttpUtility.JavaScriptStringEncode(r[txtCol].ToString())+"\",\"state\":\"open\"");
                        //如果该节点下还有数据
                        if (table.Select(string.Format("{0}='{1}'", rela, r[idCol])).Length > 0)
                        {
                            sb.Append(",\"children\":");
                            // The nested call writes the child array straight into result, so its
                            // return value is not needed.
                            GetTreeJsonByTable(table, idCol, txtCol, rela, r[idCol]);
                            result.Append(sb.ToString()); sb.Length = 0;
                        }
                        result.Append(sb.ToString()); sb.Length = 0;
                        // Each node is closed with "},"; the comma after the last node is dropped
                        // after the loop.
                        sb.Append("},");
                    }

                    // This runs only when rows matched, so a level with no children under pId
                    // yields "[]".
                    sb = sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                result.Append(sb.ToString()); sb.Length = 0;
            }

            return result.ToString();

           
        }
        /// <summary>
        /// DataTable -->转换为Json格式的数据
        /// </summary>
        public string DataTable2Json(DataTable dt)
        {
            // Returns a "rows":[...] property fragment rather than a full object, for Dataset2Json
            // and TotalJson to wrap. Every value becomes a JSON string whatever the column type,
            // so a row with Id 1 and Name a gives {"Id":"1","Name":"a"}.
            StringBuilder jsonBuilder=new StringBuilder();
            jsonBuilder.Append("\"rows");
            jsonBuilder.Append("\":[");
            for (int i=0;i<dt.Rows.Count;i++)
            {
                jsonBuilder.Append("{");
                for (int j = 0; j < dt.Columns.Count;j++)
                {
                    jsonBuilder.Append("\"");
                    jsonBuilder.Append(dt.Columns[j].ColumnName);
                    jsonBuilder.Append("\":\"");
                    jsonBuilder.Append(HttpUtility.JavaScriptStringEncode(dt.Rows[i][j].ToString()));
                    jsonBuilder.Append("\",");
                }
                // Drops the comma after the row's last cell.
                jsonBuilder.Remove(jsonBuilder.Length - 1, 1);
                jsonBuilder.Append("},");
            }
            // The trailing comma exists only if a row was written; with no rows, removing a
            // character would delete the "[", so an empty table yields "rows":[].
            if (dt.Rows.Count > 0)
            {
                jsonBuilder.Remove(jsonBuilder.Length - 1, 1);
            }
            jsonBuilder.Append("]");
            return jsonBuilder.ToString();
        }

        /// <summary>
        /// DataSet-->Json函数信息
        /// </summary>
        public string Dataset2Json(DataSet ds)
        {
            StringBuilder json = new StringBuilder();
            // Each table becomes its own {"total":n,"rows":[...]} object. These objects are
            // appended with no separator, so only a one-table DataSet gives a single JSON object.
            foreach (DataTable dt in ds.Tables)
            {
                json.Append("{\"");
                json.Append("total");
                json.Append("\":");
                json.Append(dt.Rows.Count);
                json.Append(",");
                json.Append(DataTable2Json(dt));
                json.Append("}");
            }
            return json.ToString();
        }


        /// <summary>
        /// DataSet-->Json函数信息
        /// </summary>
        /// <param name="totalCount">列表数据总数</param>
        public string TotalJson(int totalCount, DataSet ds)
        {
            // Same output as Dataset2Json, except total is the caller's totalCount rather than the
            // table's row count. This lets total be the full list size while rows holds only the
            // fetched rows.
            StringBuilder json = new StringBuilder();
            foreach (DataTable dt in ds.Tables)
            {
                json.Append("{\"");
                json.Append("total");
                json.Append("\":");
                json.Append(totalCount);
                json.Append(",");
                json.Append(DataTable2Json(dt));
                json.Append("}");
            }
            return json.ToString();
        }
    }
}
