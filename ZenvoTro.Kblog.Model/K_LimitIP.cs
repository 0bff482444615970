/*
 * Holds one IP restriction record as a serializable object: an ID, the IP string, operation and
 * description text, and nullable limit and removal times. Each is exposed through a plain get/set
 * property with no validation.
 */
using System;

namespace ZenvoTro.Kblog.Model
{
    //客户IP限制
    [Serializable]
    public class K_LimitIP
    {
        public K_LimitIP() { }
        private int _id;
        private string _ip;
        private string _operate;
        private string _description;
        /// <summary>
        /// Defaults to local time at construction, so a new record is stamped unless a caller
        /// overwrites it, possibly with null.
        /// </summary>
        private DateTime? _limitdate = DateTime.Now;
        /// <summary>
        /// Stays null until a caller sets it.
        /// </summary>
        private DateTime? _removedate;

        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string IP
        {
            set { _ip = value; }
            get { return _ip; }
        }
        public string Operate
        {
            set { _operate = value; }
            get { return _operate; }
        }
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }
        public DateTime? LimitDate
        {
            set { _limitdate = value; }
            get { return _limitdate; }
        }
        public DateTime? RemoveDate
        {
            set { _removedate = value; }
            get { return _removedate; }
        }
    }
}
