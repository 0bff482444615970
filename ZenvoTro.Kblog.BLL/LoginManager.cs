using ZenvoTro.Kblog.IBLL;
using ZenvoTro.Kblog.Model;
using ZenvoTro.Kblog.DAL;

namespace ZenvoTro.Kblog.BLL
{
    /// <summary>
    /// LoginManager
    /// </summary>
    public class LoginManager : ILoginManager
    {
        /// <summary>
        /// Each manager builds its own data-layer service once and passes every call straight to
        /// it, so results and null returns come unchanged from that service.
        /// </summary>
        private LoginService dal = new LoginService();
        public LoginManager()
        { }

        /// <summary>
        /// Gets the login record matching the given login name and password
        /// </summary>
        public K_Login GetLoginInfoByLoginPass(string login, string password)
        {
            // No checking happens here; the login name and password reach the data layer exactly
            // as given.
            return dal.GetLoginInfoByLoginPass(login, password);
        }

        /// <summary>
        /// Gets the menu as JSON for the given token
        /// </summary>
        public string GetMenuJSON(string tokey)
        {
            return dal.GetMenuJSON(tokey);
        }
    }
}
