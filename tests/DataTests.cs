/*
 * Exercises the business classes against the shared database. Each test clears or seeds the tables
 * it reads with raw SQL through Sql, calls a manager, and then checks both the return value and
 * the rows left behind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;
using ZenvoTro.Kblog.BLL;
using ZenvoTro.Kblog.Utility;

// The data and site tests share one database: run.sh starts the SQL Server stand-in on a fresh one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenvoTro.Kblog.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Runs one text statement with optional parameters through SQLHelper, so tests can seed
        /// and clear tables without going through the classes under test.
        /// </summary>
        public static int Sql(string sql, params SqlParameter[] parms)
        {
            return SQLHelper.ExecuteNonQuery(sql, CommandType.Text, parms);
        }

        [Fact]
        public void LimitIPListsOnlyBansInForce()
        {
            Sql("delete from K_LimitIP");
            var bll = new LimitIPManager();
            // With no rows, GetAllLimitIP gives null, not an empty list.
            Assert.Null(bll.GetAllLimitIP());
            Sql("insert into K_LimitIP(IP,RemoveDate,Operate,Description) values('10.0.0.1',@date,'admin','spam')", new SqlParameter("@date", DateTime.Now.AddDays(1)));
            // One ban ends tomorrow and one ended yesterday, so the list below must drop the
            // second while the count still counts both.
            Sql("insert into K_LimitIP(IP,RemoveDate,Operate,Description) values('10.0.0.2',@date,'admin','spam')", new SqlParameter("@date", DateTime.Now.AddDays(-1)));
            Assert.Equal("10.0.0.1", Assert.Single(bll.GetAllLimitIP()).IP);
            Assert.Equal(2, bll.LimitLoginCount());
            var ds = new DataSet();
            var sda = bll.LimitLoginList();
            // The adapter comes back with its connection closed, and Fill opens and closes that
            // connection itself.
            Assert.Equal(ConnectionState.Closed, sda.SelectCommand.Connection.State);
            sda.Fill(ds);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Sql("delete from K_LimitIP");
        }

        [Fact]
        public void SetLoginIPWritesALogRow()
        {
            Assert.Equal(1, new LogManager().SetLoginIP(" 10.0.0.3 ", "test"));
            Assert.Equal(1, SQLHelper.ExecuteNonScalar("select count(*) from K_Log where IP='10.0.0.3' and Describe='test'"));
        }

        [Fact]
        public void LoginChecksThePasswordHashAndStampsLoginDate()
        {
            // Both the stored password and the argument are MD5 hashes, so the lookup compares
            // hashes, not plain text.
            string hash = new GetMd5().MD5("secret");
            Sql("delete from K_Login where LoginName='tester'");
            Sql("insert into K_Login(LoginName,LoginPass,Role) values('tester',@pass,1)", new SqlParameter("@pass", hash));
            var bll = new LoginManager();
            Assert.Null(bll.GetLoginInfoByLoginPass("tester", new GetMd5().MD5("wrong")));
            var login = bll.GetLoginInfoByLoginPass("tester", hash);
            Assert.Equal(1, login.Role);
            // The first login's object has no LoginDate although the row does get stamped, so the
            // row is read before the update; the next lookup sees the stamp.
            Assert.Null(login.LoginDate);
            Assert.NotEqual(DBNull.Value, SQLHelper.ExecuteNonScalar("select LoginDate from K_Login where LoginName='tester'"));
            Assert.NotNull(bll.GetLoginInfoByLoginPass("tester", hash).LoginDate);
        }

        [Fact]
        public void GetMenuJSONListsTheMenu()
        {
            Sql("delete from K_Menu");
            Sql("insert into K_Menu(Text,Url) values(@text,'/Default.aspx')", new SqlParameter("@text", "首页"));
            // ID appears as a quoted string of digits, and non-ASCII text passes through
            // unescaped.
            Assert.Matches("^{\"total\":1,\"rows\":\\[{\"ID\":\"\\d+\",\"Text\":\"首页\",\"Url\":\"/Default.aspx\"}]}$", new LoginManager().GetMenuJSON("menu"));
        }
    }
}
