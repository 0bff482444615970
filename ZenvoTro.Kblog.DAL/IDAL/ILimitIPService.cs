/*
 * Declares the same three IP ban calls as ILimitIPManager, returning a SqlDataAdapter for the
 * listing.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ZenvoTro.Kblog.Model;

namespace ZenvoTro.Kblog.IDAL
{
    public interface ILimitIPService
    {
        List<K_LimitIP> GetAllLimitIP();
        int LimitLoginCount();
        SqlDataAdapter LimitLoginList();
    }
}
