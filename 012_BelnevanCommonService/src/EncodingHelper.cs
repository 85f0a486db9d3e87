using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.IO.Compression;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 内容编码转换处理类型。
    /// </summary>
    public static class EncodingHelper
    {
        /// <summary>
        /// Mono: the first HttpUtility call would load System.Web's configuration, which takes over
        /// ConfigurationManager, after which app.config's appSettings and sections read as empty.
        /// The default encoder is set here so that no configuration is loaded.
        /// </summary>
        static EncodingHelper()
        {
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
        }

        /// <summary>
        /// 使用 Base64 编码运算
        /// </summary>
        /// <param name="plainString"></param>
        /// <returns></returns>
        public static string Base64Encode(string plainString)
        {
            // A null argument throws from GetBytes.
            byte[] encbuff = Encoding.UTF8.GetBytes(plainString);
            return System.Convert.ToBase64String(encbuff);
        }
        /// <summary>
        /// 使用 Base64 解码运算
        /// </summary>
        /// <param name="encodeString"></param>
        /// <returns></returns>
        public static string Base64Decode(string encodeString)
        {
            // Malformed input throws FormatException. The bytes are read as UTF-8 to match
            // Base64Encode.
            byte[] decbuff = System.Convert.FromBase64String(encodeString);

            return Encoding.UTF8.GetString(decbuff);
        }
        /// <summary>
        /// 生成32位的字符串
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string MD5Hash(string inputString)
        {
            byte[] sourceBytes = Encoding.UTF8.GetBytes(inputString);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] resultBytes = md5.ComputeHash(sourceBytes);

            // MD5 yields 16 bytes, and each one becomes two lowercase hex digits, for example 0x0A
            // gives "0a", which makes 32 characters.
            StringBuilder builder = new StringBuilder(32);
            foreach (byte b in resultBytes)
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }

        #region Web页面 URL 编码/解码 （采用 UTF-8 编码标准）
        public static string UrlEncode(string value)
        {
            // Spaces become "+" and non-ASCII characters become their UTF-8 bytes as %XX, for
            // example "é" gives "%c3%a9".
            return HttpUtility.UrlEncode(value, Encoding.UTF8);
        }
        /// <summary>
        /// 解码 HTTP 编码的 URL（Web 页面使用的 UTF-8 编码）。
        /// </summary>
        public static string UrlDecode(string value)
        {
            return HttpUtility.UrlDecode(value, Encoding.UTF8);
        }

        #endregion
        #region Web页面 HTML 编码/解码 （采用 UTF-8 编码标准）
        public static string HtmlDecode(string htmlContext)
        {
            return HttpUtility.HtmlDecode(htmlContext);
        }

        public static string HtmlEncode(string value)
        {
            return HttpUtility.HtmlEncode(value);
        }
        #endregion
    }
}
