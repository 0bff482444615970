/*
 * Declares the business-layer calls for IP bans: a ban list, a ban count and a data adapter over
 * the bans.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ZenvoTro.Kblog.Model;

namespace ZenvoTro.Kblog.IBLL
{
    public interface ILimitIPManager
    {
        List<K_LimitIP> GetAllLimitIP();
        int LimitLoginCount();
        SqlDataAdapter LimitLoginList();
    }
}
