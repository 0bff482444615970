/*
 * Guards the admin pages by sending visitors without a login state to the login page. It runs at
 * AcquireRequestState and only checks .aspx files whose path contains "/Admin/". Before
 * redirecting, it records the requested path in Session["ReturnUrl"] so it can be reused after
 * login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.IO;

namespace ZenvoTro.Kblog.Module
{
    /// <summary>
    /// 后台登陆管理模块
    /// </summary>
    public class LoginManagerModule:IHttpModule
    {
        public void Dispose()
        {
        }

        public void Init(HttpApplication context)
        {
            // AcquireRequestState is the earliest event where Session is loaded, and the checks
            // below depend on it.
            context.AcquireRequestState += new EventHandler(context_AcquireRequestState);
        }

        void context_AcquireRequestState(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;

            // For example, "/Admin/Post.aspx" matches, while "/Admin/site.css" and
            // "/Blog/Default.aspx" do not; "/Admin/" may appear anywhere in the path.
            if (Path.GetExtension(app.Context.Request.CurrentExecutionFilePath).Equals(".aspx", StringComparison.OrdinalIgnoreCase) // 是aspx
                && app.Context.Request.CurrentExecutionFilePath.IndexOf("/Admin/", StringComparison.OrdinalIgnoreCase) != -1)
            {
                // The login page is exempt, otherwise every redirect to it would redirect again.
                if (app.Context.Request.AppRelativeCurrentExecutionFilePath.Equals("~/Admin/Login.aspx", StringComparison.OrdinalIgnoreCase))
                {// 设置返回url
                    // An existing ReturnUrl is kept; opening the login page directly defaults it
                    // to Default.aspx.
                    app.Context.Session["ReturnUrl"] = app.Context.Session["ReturnUrl"] ?? "Default.aspx";
                }
                else
                {
                    if (app.Context.Session["LoginState"] == null)
                    {// 判断是否是后台管理页面，是则需要判断是否登陆
                        app.Context.Session["ReturnUrl"] = app.Context.Request.CurrentExecutionFilePath;
                        // Response.Redirect with one argument ends the response, so the protected
                        // page does not run.
                        app.Context.Response.Redirect("~/Admin/Login.aspx");
                    }
                }
            }
        }
    }
}
