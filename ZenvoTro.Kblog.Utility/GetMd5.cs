/*
 * Hashes a string with MD5 and returns the digest as lowercase hexadecimal text.
 */
using System.Text;

namespace ZenvoTro.Kblog.Utility
{
    public class GetMd5
    {
        public GetMd5()
        {
        }

        #region Md5之类的加密方法
        /// <summary>
        /// ASP.NET中的MD5加密
        /// </summary>
        /// <param name="strPwd"></param>
        public string MD5(string strPwd)
        {
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();//建立md5对象
            // Encoding.Default depends on the platform and its settings, so the hash of non-ASCII
            // text can differ between machines.
            byte[] bytePwd = System.Text.Encoding.Default.GetBytes(strPwd);//得到要加密的字节数组
            byte[] hashedDataBytes = md5.ComputeHash(bytePwd);//对字节数组加密
            md5.Clear();//清除缓冲
            string strHashedPwd = "";
            for (int i = 0; i < hashedDataBytes.Length; i++)
                //遍历字节数组
            {
                // Each byte becomes two hex digits, and PadLeft keeps a byte such as 0x0a as "0a",
                // so the result is always 32 characters.
                strHashedPwd += hashedDataBytes[i].ToString("x").PadLeft(2, '0');
            }
            return strHashedPwd;
        }
        #endregion
    }
}
