/*
 * Converts between strings and byte arrays through a chosen .NET encoding, with overloads that
 * pass the Default kind; the class is exposed to COM.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace CodeMeter
{
	[ComVisible(true)]
	public class EncodingHelper
	{
		/// <summary>
		/// Unspecified and Default have no case in either switch, so they take each method's
		/// fallback encoding.
		/// </summary>
		public enum EncodingKind
		{
			Ascii,
			Unicode,
			Unspecified,
			Utf7,
			Utf8,
			Default
		}

		public static byte[] GetBytes(string text, EncodingKind kind)
		{
			switch (kind)
			{
			case EncodingKind.Utf7:
				return Encoding.UTF7.GetBytes(text);
			case EncodingKind.Unicode:
				return Encoding.Unicode.GetBytes(text);
			case EncodingKind.Utf8:
				return Encoding.UTF8.GetBytes(text);
			case EncodingKind.Ascii:
				return Encoding.ASCII.GetBytes(text);
			}
			// Unspecified and Default end up here and encode as ASCII, so any non-ASCII character
			// becomes '?'.
			return Encoding.ASCII.GetBytes(text);
		}

		public static byte[] GetBytes(string text)
		{
			return GetBytes(text, EncodingKind.Default);
		}

		public static string GetString(byte[] bytes, int index, int count, EncodingKind kind)
		{
			switch (kind)
			{
			case EncodingKind.Utf7:
				return Encoding.UTF7.GetString(bytes, index, count);
			case EncodingKind.Unicode:
				return Encoding.Unicode.GetString(bytes, index, count);
			case EncodingKind.Utf8:
				return Encoding.UTF8.GetString(bytes, index, count);
			case EncodingKind.Ascii:
				return Encoding.ASCII.GetString(bytes, index, count);
			}
			// Unspecified and Default decode as UTF-8 here, while GetBytes falls back to ASCII for
			// the same kinds.
			return Encoding.UTF8.GetString(bytes, index, count);
		}

		public static string GetString(byte[] bytes, int index, int count)
		{
			return GetString(bytes, index, count, EncodingKind.Default);
		}
	}
}
