/*
 * Declares the calls that look up a login by name and password and build menu JSON.
 */
using ZenvoTro.Kblog.Model;

namespace ZenvoTro.Kblog.IDAL
{
    public interface ILoginService
    {
        K_Login GetLoginInfoByLoginPass(string login, string password);
        string GetMenuJSON(string tokey);
    }
}
