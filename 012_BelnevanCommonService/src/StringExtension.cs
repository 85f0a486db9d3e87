/*
 * Adds TrimEx, a Trim that turns null into an empty string, so " a " gives "a" and null gives "".
 */
namespace Belnevan.CommonService
{
    /// <summary>字符串扩展方法。</summary>
    public static class StringExtension
    {
        /// <summary>去除首尾空白；null 返回空字符串。</summary>
        public static string TrimEx(this string value)
        {
            return value == null ? string.Empty : value.Trim();
        }
    }
}
