/*
 * A reversible text encoding. The UTF-8 bytes are XORed with fRoller, stepping through it
 * cyclically from a start index taken from strForHashCalc. Each result byte is written as two
 * uppercase hex digits. DecryptText undoes this only when it is given the same strForHashCalc.
 */
using System;
using System.Text;

namespace MelleLin
{
    public static class Encryptor
    {
        public static string EncryptText(string txt, string strForHashCalc)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(txt))
                return txt;

            byte[] arrFt = Encoding.UTF8.GetBytes(txt);


            int startValue = fGetStartValue(strForHashCalc);

            var sb = new StringBuilder();

            int i = startValue;
            foreach (var b0 in arrFt)
            {
                int b1 = fRoller[i++] ^ b0;
                sb.Append(string.Format("{0:X2}", b1));
                // The index wraps, so the text can be longer than fRoller.
                if (i >= fRoller.Length)
                    i = 0;
            }

            return sb.ToString();
        }

        public static string DecryptText(string txt, string strForHashCalc)
        {
            // Empty text or an odd number of digits gives null, because each byte needs exactly
            // two characters.
            if (string.IsNullOrEmpty(txt) || (txt.Length % 2 != 0))
                return (null);

            int startValue = fGetStartValue(strForHashCalc);

            byte[] arrFt = new byte[txt.Length / 2];

            int i = startValue;
            int j = 0;
            int k = 0;
            while (j < txt.Length)
            {
                try
                {
                    // Each two-character pair is read as hex. Non-hex input throws
                    // FormatException, which returns null.
                    byte b1 = (byte)(fRoller[i++] ^ Int16.Parse(txt.Substring(j, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                    arrFt[k] = b1;
                }
                catch (Exception ex)
                {
                    if (ex is FormatException || ex is OverflowException)
                        return null;
                    throw;
                }
                if (i >= fRoller.Length)
                    i = 0;
                j += 2;
                k++;
            }
            try
            {
                return Encoding.UTF8.GetString(arrFt);
            }
            catch (DecoderFallbackException)
            {
                return null;
            }
        }

        /// <summary>
        /// XORs the char codes together. Chars are 16-bit, so the hash stays non-negative and the
        /// modulo gives a valid index. For "ab", 97 ^ 98 = 3, so decoding starts at index 3. Null
        /// or empty gives 0.
        /// </summary>
        private static int fGetStartValue(string txt)
        {
            if (string.IsNullOrEmpty(txt))
                return 0;
            int hash = 0;
            foreach (var c in txt)
            {
                hash ^= (int)c;
            }
            return hash % fRoller.Length;
        }

        static int[] fRoller = { 1, 2, 3, 4, 5, 6, 7, 8 };

    }
}
