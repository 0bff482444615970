/*
 * Checks a posted login name and password through LoginManager and, on a match, stores the
 * returned login object in session under LoginState. The reply is always a JSON state flag.
 */
using System;
using System.Web;
using ZenvoTro.Kblog.Utility;
using ZenvoTro.Kblog.BLL;

namespace ZenvoTro.Kblog.Web.Handler
{
    /// <summary>
    /// IRequiresSessionState makes context.Session available to this handler.
    /// </summary>
    public class LoginSystem : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            try
            {
                
                var md5 = new GetMd5();
                var loginName = context.Request.Form["LoginName"].ToString();
                var loginPwd = context.Request.Form["LoginPwd"].ToString();

                var bll = new LoginManager();
                // Both inputs are trimmed, and the lookup gets the MD5 hash of the password.
                var login = bll.GetLoginInfoByLoginPass(loginName.Trim(), md5.MD5(loginPwd.Trim()));
                if (login != null)
                { 
                    context.Session["LoginState"] = login;
                    context.Response.Write("{\"state\":true}");
                }
                else
                { 
                    context.Response.Write("{\"state\":false}");
                }

            }
            catch (Exception)
            {
                // Any failure, such as a missing form field, also reports false.
                context.Response.Write("{\"state\":false}");
            }
        }



        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
