/*
 * Writes an IP address and a description as a new K_Log row through typed parameters, returning
 * the result of SQLHelper.ExecuteNonQuery.
 */
using System;
using System.Data.SqlClient;
using ZenvoTro.Kblog.IDAL;
using ZenvoTro.Kblog.Utility;

namespace ZenvoTro.Kblog.DAL
{
    public class LogService : ILogService
    {
        public LogService() { }

        public int SetLoginIP(string ip, string describe)
        {
            SqlParameter[] param ={
                                      new SqlParameter("@ip",System.Data.SqlDbType.NVarChar,50),
                                      new SqlParameter("@describe",System.Data.SqlDbType.NVarChar)
                                      };
            // Both arguments are trimmed first, so a null ip or describe throws before the
            // database is touched.
            param[0].Value = ip.Trim();
            param[1].Value = describe.Trim();
            int result = SQLHelper.ExecuteNonQuery("insert into K_Log(IP,Describe) values(@ip,@describe)", System.Data.CommandType.Text, param);
            return result;
        }
    }
}
