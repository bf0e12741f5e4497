/*
 * Turns text into a hex string by XORing each UTF-8 byte with a repeating key table, and
 * DecryptText reverses the process. The starting key position comes from a hash of a second
 * string, which must be the same in both directions.
 */
using System;
using System.Globalization;
using System.Text;

namespace PritaTo {

	public static class Encryptor {

		public static string EncryptText(string txt, string strForHashCalc) {
			if( string.IsNullOrEmpty(txt) ) return txt;
			byte[] data = Encoding.UTF8.GetBytes(txt);
			int hash = GetHash(strForHashCalc);
			StringBuilder sb = new StringBuilder();
			// GetHash XORs char values, so it is never negative and the modulo gives a valid
			// start. For "ab", 0x61^0x62 = 3, so the key starts at index 3 and wraps after the
			// last entry.
			int hashIdx = hash % KeyTable.Length;
			foreach( byte d in data ) {
				int val = KeyTable[hashIdx++] ^ d;
				// Each byte becomes two uppercase hex digits, so the output is twice as long as
				// the byte count.
				sb.Append(String.Format("{0:X2}", val));
				if( hashIdx >= KeyTable.Length ) hashIdx = 0;
			}
			return sb.ToString();
		}

		public static string DecryptText(string txt, string strForHashCalc) {
			// Empty or odd-length input returns null, and so does any pair that is not hex.
			if( string.IsNullOrEmpty(txt) || (txt.Length % 2 != 0) ) return null;
			int hash = GetHash(strForHashCalc);
			byte[] data = new byte[txt.Length / 2];
			int hashIdx = hash % KeyTable.Length;
			int txtIdx = 0, porDataIdx = 0;
			while( txtIdx < txt.Length ) {
				try {
					byte val = (byte)(KeyTable[hashIdx++] ^ short.Parse(txt.Substring(txtIdx, 2), NumberStyles.AllowHexSpecifier));
					data[porDataIdx] = val;
				}
				catch( Exception x ) {
					if( x is FormatException || x is OverflowException ) return null;
					else throw;
				}
				if( hashIdx >= KeyTable.Length ) hashIdx = 0;
				txtIdx += 2;
				++porDataIdx;
			}
			try {
				return Encoding.UTF8.GetString(data);
			}
			catch( DecoderFallbackException ) {
				return null;
			}
		}

		private static int GetHash(string txt) {
			if( string.IsNullOrEmpty(txt) ) return 0;
			int hash = 0;
			foreach( char ch in txt ) hash ^= ch;
			return hash;
		}

		private static int[] KeyTable = new int[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
	}

}
