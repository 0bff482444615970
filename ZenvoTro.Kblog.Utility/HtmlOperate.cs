/*
 * Converts between raw text and an HTML-entity form. Spaces, angle brackets and double quotes are
 * swapped for &nbsp;, &lt;, &gt; and &quot;, and the second method swaps them back.
 */
using System;

namespace ZenvoTro.Kblog.Utility
{
    public class HtmlOperate
    {
        public HtmlOperate()
        {
        }

        /// <summary>
        /// 用于将从数据库中读取出来的文本替换转换为Html源码
        /// </summary>
        public string HtmlConvertText(string htmlencode)
        {
            // "&" itself is left as is, so source text that already contained "&lt;" comes back
            // from TextConvertHtml as "<". Null input throws NullReferenceException.
            htmlencode = htmlencode.Replace(" ", "&nbsp;");
            htmlencode = htmlencode.Replace("<", "&lt;");
            htmlencode = htmlencode.Replace(">", "&gt;");
            htmlencode = htmlencode.Replace("\"", "&quot;");
            return htmlencode;
        }

        /// <summary>
        /// 用于在修改之前将数据库中的Html文本还原
        /// </summary>
        public string TextConvertHtml(string textencode)
        {
            textencode = textencode.Replace("&nbsp;", " ");
            textencode = textencode.Replace("&lt;", "<");
            textencode = textencode.Replace("&gt;", ">");
            textencode = textencode.Replace("&quot;", "\"");
            return textencode;   
        }

        
    }
}
