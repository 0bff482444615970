/*
 * Replies with a JSON object holding the server's local time and the caller's address, then
 * records that address through LogManager as a login entry.
 */
using System;
using System.Web;
using ZenvoTro.Kblog.BLL;

namespace ZenvoTro.Kblog.Web.Handler
{
    public class GetServerTime : IHttpHandler 
    {
        
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            var time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            context.Response.Write("{\"time\":\"" + time + "\",\"ip\":\"" + context.Request.UserHostAddress + "\"}");

            //记录登录ip、登录时间
           
            var log = new LogManager();
            // This runs after the reply is written, on every request.
            log.SetLoginIP(context.Request.UserHostAddress, "登录记录");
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
