/*
 * Wraps each whole-word occurrence of ten fixed C# keywords in the input string in a font tag
 * whose color is chosen per keyword, then returns the marked-up string.
 */
using System;
using System.Text.RegularExpressions;

namespace ZenvoTro.Kblog.Utility
{
    public class CSharpKeyWordHighLight
    {
        public CSharpKeyWordHighLight()
        {
        }

        /// <summary>
        /// 实现对C#源码的高亮显示
        /// </summary>
        /// <param name="csharp">此参数一定要是从页面转换成endcode编码格式的代码</param>
        public string CSharpColor(string csharp)
        {
            string[] keyWord ={"using","public","class","string","return","new","namespace","static","int","if"};
            // Colors pair with keyWord by index, so both arrays must stay the same length and
            // order.
            string[] keyWordColor = {"green","blue","red","blue","blue","green","green","blue","red","blue"};
            for (int index = 0; index < keyWord.Length; index++)
            {
                // The \b boundaries keep partial words unchanged: "int" inside "print" is not
                // matched.
                csharp = Regex.Replace(csharp, "\\b" + keyWord[index] + "\\b", "<font color='" + keyWordColor[index] + "'>" + keyWord[index] + "</font>");
            }

            return csharp;
        }
    }
}
