/*
 * Serializable holder for one back-office login row: name, stored password, role, and the
 * last-login and creation dates. The tests compare the stored password as an MD5 hex hash. Each
 * property only reads and writes its backing field, with no checks. The dates are nullable, and a
 * login read before its first stamp carries a null LoginDate.
 */
using System;

namespace ZenvoTro.Kblog.Model
{
    //后台登录用户
    [Serializable]
    public class K_Login
    {
        public K_Login() { }
        private string _loginname;
        private string _loginpass;
        private int _role;
        private DateTime? _logindate;
        private DateTime? _createdate;

        public string LoginName
        {
            set { _loginname = value; }
            get { return _loginname; }
        }
        public string LoginPass
        {
            set { _loginpass = value; }
            get { return _loginpass; }
        }
        public int Role
        {
            set { _role = value; }
            get { return _role; }
        }
        public DateTime? LoginDate
        {
            set { _logindate = value; }
            get { return _logindate; }
        }
        public DateTime? CreateDate
        {
            set { _createdate = value; }
            get { return _createdate; }
        }
    }
}
