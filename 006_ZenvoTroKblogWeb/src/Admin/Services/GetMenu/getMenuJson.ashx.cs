using System;
using System.Web;

namespace ZenvoTro.Kblog.Web.Admin.Services.GetMenu
{
    public class getMenuJson : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var tokey = context.Request.Form["tokey"].ToString();

            context.Response.Write("{\"server\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}");
            context.Response.End();
            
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
