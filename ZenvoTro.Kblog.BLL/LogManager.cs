/*
 * Business-layer wrapper that passes an IP address and a description to its own LogService.
 */
using ZenvoTro.Kblog.IBLL;
using ZenvoTro.Kblog.Model;
using ZenvoTro.Kblog.DAL;

namespace ZenvoTro.Kblog.BLL
{
    /// <summary>
    /// LogManager
    /// </summary>
    public class LogManager : ILogManager
    {
        private LogService dal = new LogService();
        public LogManager()
        { }

        #region  BasicMethod

        /// <summary>
        /// ËÆ∞ÂΩïÁôªÈôÜÂ§±Ë¥•ÁöÑIPÂú∞ÂùÄ
        /// </summary>
        public int SetLoginIP(string ip, string describe)
        {
            // The integer comes back from the service unchanged; no checks are made on ip or
            // describe first.
            return dal.SetLoginIP(ip, describe);
        }

        #endregion  BasicMethod
    }
}
