/*
 * Declares the business-layer calls that look up a login by name and password and build menu JSON.
 */
using ZenvoTro.Kblog.Model;

namespace ZenvoTro.Kblog.IBLL
{
    public interface ILoginManager
    {
        K_Login GetLoginInfoByLoginPass(string login, string password);
        string GetMenuJSON(string tokey);
    }
}
