using System;
using System.Runtime.InteropServices;

namespace LantaLix
{
	/// <summary>
	/// The GDI calls the PDF document and its font resolver make: font handles, font data, glyph coverage.
	/// </summary>
	internal static class Interop
	{
		/// <summary>SelectObject's failure value for a region; a font selection fails with zero.</summary>
		public static readonly UIntPtr HGDI_ERROR = new UIntPtr(uint.MaxValue);

		private const uint GGI_MARK_NONEXISTING_GLYPHS = 1;

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern UIntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset, byte[] lpvBuffer, uint cbData);

		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		private static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
		private static extern uint GetGlyphIndicesW(IntPtr hdc, string lpstr, int c, [Out] ushort[] pgi, uint fl);

		/// <summary>Whether the font behind hFont has a glyph for every character of text.</summary>
		public static bool FontHasAllGlyphs(string text, IntPtr hFont)
		{
			if (string.IsNullOrEmpty(text))
				return true;
			var hdc = CreateCompatibleDC(IntPtr.Zero);
			try
			{
				SelectObject(hdc, hFont);
				var indices = new ushort[text.Length];
				if (GetGlyphIndicesW(hdc, text, text.Length, indices, GGI_MARK_NONEXISTING_GLYPHS) == uint.MaxValue)
					return false;
				return Array.IndexOf(indices, (ushort)0xFFFF) < 0;
			}
			finally
			{
				DeleteDC(hdc);
			}
		}
	}
}
