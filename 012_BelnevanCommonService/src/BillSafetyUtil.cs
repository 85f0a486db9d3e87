/*
 * Encrypts and decrypts short sensitive strings such as phone numbers with one fixed key through
 * DEncryptHelper. Both directions first test whether the text already looks encrypted, by its
 * length being a multiple of four and by the letters it holds, so encrypting twice returns the
 * first cipher unchanged and decrypting plain text returns it as given.
 */
using System;

namespace Belnevan.CommonService
{
    /// <summary>电话加密类。</summary>
    public static class BillSafetyUtil
    {
        static string phoneKey = "PHONE_KEY_PLACEHOLDER";

        /// <summary>对电话号码等敏感文字进行加密。</summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static String PhoneEncrypt(String original)
        {
            if (string.IsNullOrWhiteSpace(original))
            { return original; }

            //解决多重加密
            if (IsPhoneEncrypt(original))
            { return original; }

            String ecode = DEncryptHelper.Encrypt(original, phoneKey);
            return ecode;
        }

        /// <summary>解密电话号码等敏感文字。</summary>
        /// <param name="cypher"></param>
        /// <returns></returns>
        public static String PhoneDecrypt(String cypher)
        {
            if (string.IsNullOrWhiteSpace(cypher))
            { return cypher; }

            // Text that passes the looks-encrypted test but fails to decrypt is returned as given,
            // because the catch swallows the error and falls through.
            if (IsPhoneEncrypt(cypher))
            {
                //旧数据可能没有加密，所以此处也需要兼容

                try
                {
                    string de = DEncryptHelper.Decrypt(cypher, phoneKey);
                    return de;
                }
                catch
                { }
            }

            return cypher;
        }

        /// <summary>判断一个字符串是否已经加密。</summary>
        /// <param name="value"></param>
        /// <returns>如果是加密字符，则返回true；否则，返回false。</returns>
        static bool IsPhoneEncrypt(String value)
        {
            value = value.TrimEx();
            if (value.Length == 0)
            { return false; }

            // A length that is not a multiple of four rules out encryption, so an 11-digit number
            // such as 12345678901 is treated as plain text.
            if (value.Length % 4 != 0)
            { return false; }

            bool rtn = HasLetter(value, 4);
            return rtn;
        }

        /// <summary>根据是否有连续的字母的情况，判断字符串是否已加密。</summary>
        /// <param name="value"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        static bool HasLetter(String value, int num)
        {
            // The counter rises on letters and resets only on whitespace or control characters;
            // digits and symbols leave it unchanged. Example: "1ab2cd==" counts a, b, then c, d
            // and returns true on reaching 4.
            int cou = 0;
            for (int i = 1; i < value.Length; i++)
            {
                if (char.IsLetter(value, i))
                {
                    cou++;
                }
                else
                {
                    if (char.IsWhiteSpace(value, i) || char.IsControl(value, i))
                    { cou = 0; }
                }
                if (cou >= num)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
