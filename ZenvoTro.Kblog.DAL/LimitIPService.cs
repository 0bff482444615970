/*
 * Reads the K_LimitIP table through SQLHelper. GetAllLimitIP maps rows whose RemoveDate is still
 * in the future into K_LimitIP objects, LimitLoginCount counts every row, and LimitLoginList
 * returns an adapter over the whole table. Each query method builds its own SQL text, and the
 * class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ZenvoTro.Kblog.IDAL;
using ZenvoTro.Kblog.Model;
using ZenvoTro.Kblog.Utility;

namespace ZenvoTro.Kblog.DAL
{
    public class LimitIPService : ILimitIPService
    {
        public LimitIPService() { }

        public List<K_LimitIP> GetAllLimitIP()
        {
            List<K_LimitIP> li = new List<K_LimitIP>();
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from K_LimitIP ");
            // Only rows whose RemoveDate is later than the database server's current time are
            // returned, so expired limits drop out without being deleted.
            sb.Append(" where RemoveDate > GETDATE() ");

            System.Data.DataTable dt = SQLHelper.ExecuteNonDataTable(sb.ToString());
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    K_LimitIP lip = new K_LimitIP();
                    lip.ID = Convert.ToInt32(dt.Rows[i]["ID"]);
                    lip.IP = dt.Rows[i]["IP"].ToString();
                    lip.LimitDate = Convert.ToDateTime(dt.Rows[i]["LimitDate"]);
                    lip.RemoveDate = Convert.ToDateTime(dt.Rows[i]["RemoveDate"]);
                    lip.Operate = dt.Rows[i]["Operate"].ToString();
                    lip.Description = dt.Rows[i]["Description"].ToString();
                    li.Add(lip);
                }
            }
            else
            {
                // An empty result yields null rather than an empty list, so callers must check for
                // null before iterating.
                li = null;
            }
            return li;
        }

        public int LimitLoginCount()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(*) from K_LimitIP");
            // The cast unboxes the scalar as an int, and unlike GetAllLimitIP this count includes
            // expired rows.
            return (int)SQLHelper.ExecuteNonScalar(sb.ToString());
        }

        public SqlDataAdapter LimitLoginList()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from K_LimitIP");
            // The adapter's query covers every row, expired ones included.
            SqlDataAdapter sda = SQLHelper.ExecuteNonSqlDataAdapter(sb.ToString());
            return sda;
        }
    }
}
