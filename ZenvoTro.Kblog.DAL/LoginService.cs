/*
 * Checks a login name and password against K_Login. On a match it maps the first row to a K_Login
 * object and then stamps that user's LoginDate with the current time. A second method reads every
 * K_Menu row and returns it serialized by EasyUITools. Both methods go through SQLHelper, and the
 * lookup uses typed parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ZenvoTro.Kblog.IDAL;
using ZenvoTro.Kblog.Model;
using ZenvoTro.Kblog.Utility;

namespace ZenvoTro.Kblog.DAL
{
    public class LoginService : ILoginService
    {
        public LoginService() { }

        public K_Login GetLoginInfoByLoginPass(string login, string password)
        {
            // Stays null when no row matches, which tells the caller the login failed.
            K_Login l = null;
            SqlParameter[] param ={
                                      new SqlParameter("@login",SqlDbType.NVarChar,16),
                                      new SqlParameter("@password",SqlDbType.NVarChar,50)
                                  };
            param[0].Value = login.Trim();
            // Only the entered values are trimmed, so leading or trailing spaces typed by the user
            // do not affect the match.
            param[1].Value = password.Trim();
            string sqlselect = "select * from K_Login Where LoginName=@login and LoginPass=@password";
            DataTable dt = SQLHelper.ExecuteNonDataTable(sqlselect, System.Data.CommandType.Text, param);
            if (dt.Rows.Count > 0)
            {
                l = new K_Login();
                l.LoginName = dt.Rows[0]["LoginName"].ToString();
                // The returned object carries fixed placeholder text instead of the stored
                // password.
                l.LoginPass = "登录密码已加密";
                l.Role = int.Parse(dt.Rows[0]["Role"].ToString());
                // A DBNull value turns into an empty string under ToString, so this check leaves
                // LoginDate unset for a user who has never logged in.
                if (dt.Rows[0]["LoginDate"].ToString() != null && dt.Rows[0]["LoginDate"].ToString() != "")
                {
                    l.LoginDate = DateTime.Parse(dt.Rows[0]["LoginDate"].ToString());
                }
                l.CreateDate = DateTime.Parse(dt.Rows[0]["CreateDate"].ToString());
                //登录成功，写最后登录时间到数据库
                SqlParameter[] param1 ={
                                      new SqlParameter("@logindate",SqlDbType.DateTime),
                                      new SqlParameter("@login",SqlDbType.NVarChar,16)
                                  };
                // The new login time comes from the application's clock rather than the database
                // server's GETDATE().
                param1[0].Value = DateTime.Now.ToString();
                param1[1].Value = l.LoginName;
                SQLHelper.ExecuteNonQuery("update K_Login Set LoginDate=@logindate where LoginName=@login", System.Data.CommandType.Text, param1);
            }
            return l;
        }

        public string GetMenuJSON(string tokey)
        {
            EasyUITools t = new EasyUITools();
            // Reads every menu row without any filter.
            DataSet ds = SQLHelper.ExecuteNonDataSet("select * from K_Menu");
            return t.Dataset2Json(ds);
        }
    }
}
