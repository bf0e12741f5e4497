/*
 * Turns a string into uppercase hex and back by XOR-ing each UTF-8 byte with successive entries of
 * the fRoller key array. The starting entry comes from fGetStartValue applied to a second string,
 * and the key index wraps to 0 at the end of the array. DecryptText therefore restores the text
 * only when given the same second string that EncryptText used.
 */
using System;
using System.Text;
using System.Globalization;

namespace MelleLin
{
   public static class Encryptor
   {

      #region Public Methods

      // Encrypts a text according to a given string calculated hash value
      // for each character of the text a randomly generated value is used
      public static String EncryptText (String txt, String strForHashCalc) 
      {
         if (txt == null || txt.Length == 0) return txt;
         byte[] bytes = System.Text.Encoding.UTF8.GetBytes (txt);
         int startVal = fGetStartValue (strForHashCalc);
         StringBuilder strB = new StringBuilder ();
         int index = startVal;
         foreach (byte b in bytes) 
         {
            // Each byte is written with format X2, so text of n UTF-8 bytes normally yields 2n
            // characters; a two-byte character such as é gives four.
            int i = fRoller [index++]^b;
            strB.Append ( string.Format ("{0:X2}", i) );
            if (index >= fRoller.Length) index = 0;
         }
         return strB.ToString();
      }

      // Decrypts a text according to a given string calculated hash value
      // for each character of the text a randomly generated value is used
      public static String DecryptText (String txt, String strForHashCalc) 
      {
         // Empty, null or odd-length input cannot be split into hex pairs and yields null.
         // EncryptText, by contrast, returns empty input unchanged.
         if (txt == null || txt.Length == 0 || (txt.Length%2) != 0) return null;
         int startVal = fGetStartValue(strForHashCalc);
         byte[] bytes = new byte[txt.Length/2];
         int index = startVal;
         int stsIdx = 0;
         int dstIdx = 0;
         while (stsIdx < txt.Length) 
         {
            try 
            {
               // A non-hex pair raises FormatException and makes the whole result null; any other
               // exception is rethrown.
               byte b = (byte) (fRoller [index++] ^ Int16.Parse ( txt.Substring (stsIdx, 2), NumberStyles.AllowHexSpecifier) );
               bytes [dstIdx] = b;
            } 
            catch (Exception exc) 
            {
               if (exc is FormatException || exc is OverflowException)
               {
                  return null;
               }
               throw;
            }
            if (index >= fRoller.Length) index = 0;
            stsIdx += 2;
            dstIdx++;
         }
         try 
         {
            return System.Text.Encoding.UTF8.GetString(bytes);
         } 
         catch (DecoderFallbackException)  
         {
            return null;
         }
      }

      #endregion

      #region Private Methods and Data

      // The key values used for the characters are contained in the following
      // int array (placeholder values)
      private static int [] fRoller = { 0 };

      // Calculates a start value (an index into the key value array)
      private static int fGetStartValue (String txt) 
      {
         if (txt == null || txt.Length == 0) return 0;
         int retVal = 0;
         // XOR of all character codes: "AB" gives 0x41 ^ 0x42 = 3, which the modulo then reduces
         // to a valid index into the key array.
         foreach (char c in txt) retVal ^= c;
         return retVal % fRoller.Length;
      }

      #endregion
   }
}
