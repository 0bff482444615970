/*
 * Code-behind for the default page; its load handler does nothing.
 */
using System;
namespace ZenvoTro.Kblog.Web
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
