/*
 * Writes the menu JSON that LoginManager builds for the posted tokey form value, then ends the
 * response so nothing further is sent.
 */
using System;
using System.Web;
using ZenvoTro.Kblog.BLL;

namespace ZenvoTro.Kblog.Web.Admin.Services.GetMenu
{
    public class getMenuJson : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var tokey = context.Request.Form["tokey"].ToString();

            context.Response.Write(new LoginManager().GetMenuJSON(tokey));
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
