/*
 * Blocks listed client IP addresses before any other request handling runs. On every request it
 * loads all blocked-IP records through LimitIPManager and compares each one with the client's
 * address. On a match it writes a notice showing the address, the operator, the reason and the
 * block and unblock dates, then ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ZenvoTro.Kblog.Model;
using ZenvoTro.Kblog.BLL;

namespace ZenvoTro.Kblog.Module
{
    /// <summary>
    /// 禁止IP访问模块
    /// </summary>
    public class LimitLoginModule : IHttpModule
    {
        public void Dispose()
        {
            
        }

        public void Init(HttpApplication context)
        {
            // BeginRequest fires first in the pipeline, so a blocked client is stopped before
            // session, authentication or any page runs.
            context.BeginRequest += new EventHandler(context_BeginRequest);
        }

        void context_BeginRequest(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;
            HttpContext context = app.Context;

            LimitIPManager limitIPManager = new LimitIPManager();
            // The records are fetched again for every request, and a null list skips the check
            // entirely.
            List<K_LimitIP> limitIP = limitIPManager.GetAllLimitIP();
            if (limitIP != null)
            {
                foreach (K_LimitIP model in limitIP)
                {
                    if (model.IP.Equals(context.Request.UserHostAddress))
                    {
                        context.Response.Write(
                            string.Format(@"您的IP地址：<font color='red'> {0} </font>，禁止访问！<br/><br/><br/> 操作人：{1}<br/>原因：{2}<br/>被禁止访问时间：{3}<br/>解除禁止访问时间：{4}<br/><br/><br/>Powered by <font color='blue'>(网站禁止访问功能模块)Lorvinia</font>",
                            context.Request.UserHostAddress, model.Operate, model.Description, model.LimitDate.ToString(), model.RemoveDate.ToString()));
                        // Response.End stops the pipeline, so the requested page never executes.
                        context.Response.End();
                    }
                }
            }
        }


    }
}
