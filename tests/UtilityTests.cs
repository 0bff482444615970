/*
 * Checks the text helpers with fixed inputs and exact expected strings: keyword colouring, HTML
 * escaping both ways, MD5 hex, and the JSON builders of EasyUITools fed from a small in-memory
 * table.
 */
using System.Data;
using Xunit;
using ZenvoTro.Kblog.Utility;

namespace ZenvoTro.Kblog.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void CSharpColorWrapsEachKeyword()
        {
            // Each keyword gets its own colour (return blue, new green), and the non-keyword x is
            // left as is.
            Assert.Equal("<font color='blue'>return</font> <font color='green'>new</font> x;",
                new CSharpKeyWordHighLight().CSharpColor("return new x;"));
        }

        [Fact]
        public void HtmlConvertTextAndBack()
        {
            var html = new HtmlOperate();
            string text = html.HtmlConvertText("<a href=\"x\">b</a>");
            // Spaces become &nbsp; along with the escaped <, > and quotes, and TextConvertHtml
            // turns all of them back.
            Assert.Equal("&lt;a&nbsp;href=&quot;x&quot;&gt;b&lt;/a&gt;", text);
            Assert.Equal("<a href=\"x\">b</a>", html.TextConvertHtml(text));
        }

        [Fact]
        public void Md5GivesAll32HexDigits()
        {
            Assert.Equal("21232f297a57a5a743894a0e4a801fc3", new GetMd5().MD5("admin"));
        }

        /// <summary>
        /// Rows 2 and 3 form a chain under 1, and rows 1 and 4 both have ParentID 0, so they are
        /// the two top-level nodes when the tree starts at 0.
        /// </summary>
        static DataTable Table()
        {
            var dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("Text");
            dt.Columns.Add("ParentID");
            dt.Rows.Add("1", "Root", "0");
            dt.Rows.Add("2", "Child", "1");
            dt.Rows.Add("3", "Leaf", "2");
            dt.Rows.Add("4", "Other", "0");
            return dt;
        }

        [Fact]
        public void GetTreeJsonByTableNestsChildren()
        {
            // Only nodes that have children get a children array, and every node is marked open.
            Assert.Equal("[{\"id\":\"1\",\"text\":\"Root\",\"state\":\"open\",\"children\":[{\"id\":\"2\",\"text\":\"Child\",\"state\":\"open\",\"children\":"
                + "[{\"id\":\"3\",\"text\":\"Leaf\",\"state\":\"open\"}]}]},{\"id\":\"4\",\"text\":\"Other\",\"state\":\"open\"}]",
                new EasyUITools().GetTreeJsonByTable(Table(), "ID", "Text", "ParentID", 0));
        }

        [Fact]
        public void Dataset2JsonAndTotalJsonListRows()
        {
            var ds = new DataSet();
            ds.Tables.Add(Table());
            // Index 3 is removed before 2 because removing 2 first would shift the Other row to
            // index 2; Root and Child remain.
            ds.Tables[0].Rows.RemoveAt(3);
            ds.Tables[0].Rows.RemoveAt(2);
            string rows = "\"rows\":[{\"ID\":\"1\",\"Text\":\"Root\",\"ParentID\":\"0\"},{\"ID\":\"2\",\"Text\":\"Child\",\"ParentID\":\"1\"}]";
            Assert.Equal("{\"total\":2," + rows + "}", new EasyUITools().Dataset2Json(ds));
            // TotalJson writes the total it is given, 40, in place of the row count, while the
            // rows stay the same.
            Assert.Equal("{\"total\":40," + rows + "}", new EasyUITools().TotalJson(40, ds));
            ds.Tables[0].Rows.Clear();
            Assert.Equal("{\"total\":0,\"rows\":[]}", new EasyUITools().Dataset2Json(ds));
            // The text holds a quote, a backslash and a newline, which must come out as \", \\ and
            // \n in the JSON.
            ds.Tables[0].Rows.Add("5", "Say \"hi\"\\\n", "0");
            Assert.Equal("{\"total\":1,\"rows\":[{\"ID\":\"5\",\"Text\":\"Say \\\"hi\\\"\\\\\\n\",\"ParentID\":\"0\"}]}", new EasyUITools().Dataset2Json(ds));
        }
    }
}
