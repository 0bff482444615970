/*
 * Business-layer wrapper for limited IP data. Each of its three public methods passes straight to
 * one LimitIPService and returns that result unchanged, with no validation, caching or
 * transformation.
 */
using System.Collections.Generic;
using ZenvoTro.Kblog.IBLL;
using ZenvoTro.Kblog.Model;
using ZenvoTro.Kblog.DAL;
using System.Data.SqlClient;


namespace ZenvoTro.Kblog.BLL
{
    public class LimitIPManager : ILimitIPManager
    {
        /// <summary>
        /// Each LimitIPManager creates and keeps its own service object, which nothing here shares
        /// or disposes.
        /// </summary>
        private LimitIPService dal = new LimitIPService();
        public LimitIPManager()
        { }
        /// <summary>
        /// Ëé∑ÂèñÊâÄÊúâÈôêÂà∂IP
        /// </summary>
        public List<K_LimitIP> GetAllLimitIP()
        {
            return dal.GetAllLimitIP();
        }

        /// <summary>
        /// Ëé∑ÂèñÁôªÈôÜÊ¨°Êï∞
        /// </summary>
        public int LimitLoginCount()
        {
            return dal.LimitLoginCount();
        }

        /// <summary>
        /// Ëé∑ÂæóLimitIP
        /// </summary>
        public SqlDataAdapter LimitLoginList()
        {
            return dal.LimitLoginList();
        }
    }
}
