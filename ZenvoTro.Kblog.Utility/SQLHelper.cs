/*
 * Runs SQL Server commands against one connection string taken from the ConnectSQL entry in
 * configuration. Most methods create a new connection and command and hand them to PrepareCommand,
 * which opens the connection and attaches text, type and parameters. Each then makes one call
 * (non-query, scalar, reader or adapter fill) and clears the command's parameters. Methods that
 * return plain values close the connection through a using block. Methods that return a
 * SqlDataReader or DataTable built from a reader leave it to CommandBehavior.CloseConnection,
 * which closes the connection only when the reader is closed.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace ZenvoTro.Kblog.Utility
{
    public abstract class SQLHelper
    {
        /// <summary>
        /// Read once, when the class is first used. If the ConnectSQL entry is missing, the indexer
        /// returns null and the first call fails with TypeInitializationException.
        /// </summary>
        private readonly static string SQLServer2k8 = ConfigurationManager.ConnectionStrings["ConnectSQL"].ConnectionString;

        /// <summary>
        /// 执行带参数的SQL语句
        /// </summary>
        /// <param name="SqlStr">SqlServer2000或SqlServer2005的查询语句</param>
        /// <param name="CmdType">SqlComandType枚举类型.如果是Sql查询则传入SqlComandType.Text类型.如果是存储过程,则传入SqlComandType.StoredProcedure</param>
        /// <param name="Parms">带入语句的SqlParameter数组</param>
        /// <returns>返回int的查询结果</returns>
        public static int ExecuteNonQuery(string SqlStr, CommandType CmdType, SqlParameter[] Parms)
        {
            SqlCommand Cmd = new SqlCommand();
            using (SqlConnection Conn = new SqlConnection(SQLServer2k8))
            {
                PrepareCommand(SqlStr, Conn, Cmd, CmdType, Parms);
                // Returns the number of rows affected, or -1 for statements such as SELECT that
                // report no count.
                int val = Cmd.ExecuteNonQuery();
                // Clearing detaches the SqlParameter objects from this command. A SqlParameter can
                // belong to only one collection at a time, so this lets the caller reuse the same
                // array on another command.
                Cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行不带参数的SQl语句
        /// </summary>
        /// <param name="SqlStr">SqlServer2000或SqlServer2005进行查询的语句</param>
        /// <returns>返回int类型的查询结果</returns>
        public static int ExecuteNonQuery(string SqlStr)
        {
            // With no parameters, any values must already be written into SqlStr.
            SqlCommand Cmd = new SqlCommand();
            using (SqlConnection Conn = new SqlConnection(SQLServer2k8))
            {
                PrepareCommand(SqlStr, Conn, Cmd, CommandType.Text, null);
                int val = Cmd.ExecuteNonQuery();
                Cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 返回SqlDataReader对象
        /// </summary>
        /// <param name="SqlStr">要执行的Sql语句</param>
        /// <param name="CmdType">需要传入SqlCemandType类型</param>
        /// <param name="Parms">传入SqlParameter数组.如果没有参数传入.null</param>
        /// <returns>返回SqlDataReader对象</returns>
        public static SqlDataReader ExecuteNonReader(string SqlStr, CommandType CmdType, SqlParameter[] Parms)
        {
            SqlCommand Cmd = new SqlCommand();
            SqlConnection Conn = new SqlConnection(SQLServer2k8);
            PrepareCommand(SqlStr, Conn, Cmd, CmdType, Parms);
            // The connection is not in a using block: it stays open until the caller closes or
            // disposes the returned reader.
            SqlDataReader Sdr = Cmd.ExecuteReader(CommandBehavior.CloseConnection);/*指定关闭对象连接*/
            Cmd.Parameters.Clear();
            return Sdr;
        }

        /// <summary>
        /// 返回SqlDataReader对象
        /// </summary>
        /// <param name="SqlStr">要执行的Sql语句</param>
        /// <returns>返回SqlDataReader对象</returns>
        public static SqlDataReader ExecuteNonReader(string SqlStr)
        {
            SqlCommand Cmd = new SqlCommand();
            SqlConnection Conn = new SqlConnection(SQLServer2k8);
            PrepareCommand(SqlStr, Conn, Cmd, CommandType.Text, null);
            // Same reader behavior as the overload above, with CommandType.Text and no parameters.
            SqlDataReader Sdr = Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);/*指定关闭对象连接*/
            Cmd.Parameters.Clear();
            return Sdr;
        }

        /// <summary>
        /// 返回DataSet对象
        /// </summary>
        /// <param name="SqlStr">要执行的Sql语句</param>
        /// <returns>返回DataSet对象</returns>
        public static DataSet ExecuteNonDataSet(string SqlStr)
        {
            DataSet ds = new DataSet();
            using (SqlConnection Conn = new SqlConnection(SQLServer2k8))
            {
                // A new connection is always closed here, so it is opened. Fill leaves an
                // already-open connection open, and the using block closes it.
                if (Conn.State != System.Data.ConnectionState.Open)
                {
                    Conn.Open();
                }
                SqlDataAdapter da = new SqlDataAdapter(SqlStr,Conn);
                // Fill adds one DataTable per result set the SQL returns.
                da.Fill(ds);
            }
            return ds;
        }

        public static DataTable ExecuteNonReDataTable(string SqlStr)
        {
            DataSet ds = new DataSet();
            using (SqlConnection Conn = new SqlConnection(SQLServer2k8))
            {
                if (Conn.State != System.Data.ConnectionState.Open)
                {
                    Conn.Open();
                }
                SqlDataAdapter da = new SqlDataAdapter(SqlStr, Conn);
                da.Fill(ds);
            }
            // If the SQL returns no result set, Tables is empty and this index throws
            // IndexOutOfRangeException.
            return ds.Tables[0];
        }

        /// <summary>
        /// 返回DataTable对象  来重做表格报表
        /// </summary>
        /// <param name="SqlStr">要执行的Sql语句</param>
        /// <returns>返回DataTable对象</returns>
        public static DataTable ExecuteNonDataTable(string SqlStr)
        {
            SqlConnection Conn = new SqlConnection(SQLServer2k8);
            SqlCommand Cmd = new SqlCommand();
            PrepareCommand(SqlStr, Conn, Cmd, CommandType.Text, null);
            SqlDataReader Sdr = Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);/*指定关闭对象连接*/
            DataTable dt = new DataTable();
            // Loads the reader's first result set into a new table, with columns taken from the
            // reader's schema.
            dt.Load(Sdr);
            Cmd.Parameters.Clear();
            return dt;
        }


        /// <summary>
        /// 返回DataTable对象  来重做表格报表
        /// </summary>
        /// <param name="SqlStr">要执行的Sql语句</param>
        /// <returns>返回DataTable类型参数</returns>
        public static DataTable ExecuteNonDataTable(string SqlStr, CommandType type, SqlParameter[] parms)
        {
            SqlConnection Conn = new SqlConnection(SQLServer2k8);
            SqlCommand Cmd = new SqlCommand();
            PrepareCommand(SqlStr, Conn, Cmd, type, parms);
            SqlDataReader Sdr = Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);/*指定关闭对象连接*/
            DataTable dt = new DataTable();
            // Same as the text-only overload, but with a caller-chosen command type and
            // parameters.
            dt.Load(Sdr);
            Cmd.Parameters.Clear();
            return dt;
        }


        /// <summary>
        /// 返回单个查询对象
        /// </summary>
        /// <param name="SqlStr">要执行的Sql语句</param>
        /// <returns>根据数据库查询返回第一行第一个列的值</returns>
        public static Object ExecuteNonScalar(string SqlStr)
        {
            SqlCommand Cmd = new SqlCommand();
            using (SqlConnection Conn = new SqlConnection(SQLServer2k8))
            {
                PrepareCommand(SqlStr, Conn, Cmd, CommandType.Text, null);
                // ExecuteScalar returns the first column of the first row. It returns null when
                // there are no rows and DBNull.Value when that value is SQL NULL, so callers must
                // check both before casting.
                Object val = Cmd.ExecuteScalar();
                Cmd.Parameters.Clear();
                return val;
            }
        }


        /// <summary>
        /// 带参数进行查询返回第一行第第一列的值
        /// </summary>
        /// <param name="SqlStr">要执行的sql语句</param>
        /// <param name="type">使用SqlCommandType类型</param>
        /// <param name="parms">带参数的SqlParameter数组参数</param>
        /// <returns>返回数据库通过单个查询返回第一行第一个列的类型</returns>
        public static Object ExecuteNonScalar(string SqlStr, CommandType type, SqlParameter[] parms)
        {
            SqlCommand Cmd = new SqlCommand();
            using (SqlConnection Conn = new SqlConnection(SQLServer2k8))
            {
                PrepareCommand(SqlStr, Conn, Cmd, type, parms);
                // Same null and DBNull.Value results as the text-only overload.
                Object val = Cmd.ExecuteScalar();
                Cmd.Parameters.Clear();
                return val;
            }
        }


        /// <summary>
        /// 根据sql语句返回sqladapter对象
        /// </summary>
        /// <param name="SqlStr">sql语句</param>
        /// <returns>返回sqlDataadapter</returns>
        public static SqlDataAdapter ExecuteNonSqlDataAdapter(string SqlStr)
        {
            SqlCommand Cmd = new SqlCommand();
            SqlConnection Conn = new SqlConnection(SQLServer2k8);
            PrepareCommand(SqlStr, Conn, Cmd, CommandType.Text, null);
            // PrepareCommand opened the connection; it is closed again here. The adapter keeps
            // Cmd, and Fill opens a closed connection itself and closes it again afterward.
            Conn.Close();
            SqlDataAdapter sda = new SqlDataAdapter(Cmd);
            return sda;
        }

        /// <summary>
        /// 准备执行语句
        /// </summary>
        /// <param name="SqlStr">SqlServer2000或SqlServer2005中的语句</param>
        /// <param name="Conn">SqlConnection对象</param>
        /// <param name="Cmd">SqlCommand对象</param>
        /// <param name="CmdType">命令类型包括Text和存储过程</param>
        /// <param name="Parms">SqlParameter带入语句中的参数集合</param>
        private static void PrepareCommand(string SqlStr, SqlConnection Conn, SqlCommand Cmd, CommandType CmdType, SqlParameter[] Parms)
        {
            // Every caller passes a newly created connection, so this always opens one. A failed
            // connection throws here, before any command state is set.
            if (Conn.State != System.Data.ConnectionState.Open)
            {
                Conn.Open();
            }
            Cmd.Connection = Conn;
            Cmd.CommandText = SqlStr;
            Cmd.CommandType = CmdType;
            // Passing null means no parameters. Each SqlParameter object in the array is added
            // itself, which is why callers clear the collection afterward.
            if (Parms != null)
            {
                foreach (SqlParameter Parm in Parms)
                {
                    Cmd.Parameters.Add(Parm);
                }
            }
        }


    }
}
