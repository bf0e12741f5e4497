/*
 * Converts caller-supplied 24-bit or 32-bit RGB or BGR scanlines into one of several packed pixel
 * layouts and hands each converted row to a format-specific subclass. A subclass constructor
 * passes the dimensions and target layout to the base constructor, then sets IsOpen once its
 * output is ready. Callers then call AppendScanline once per row, top to bottom, and finish with
 * Close. AppendScanline checks state and row length, runs ConvertToNative, then
 * AppendScanlineImpl, and advances CurrentScanline only when both succeed. The shared static
 * palettes are indexed by the same bit layout that the 4 and 8 bpp converters produce.
 */
using System;

namespace ImageWriters {
	/// <summary>Abstract class for writing to any output format one scanline at a time</summary>
	public abstract class BitmapWriter {

		/// <summary>Finish writing and close the file stream</summary>
		public abstract void Close();

		/// <summary>Format specific writing of one scanline that is already in the native format</summary>
		protected abstract bool AppendScanlineImpl(byte[] scanline);

		/// <summary>Width in pixels that this writer expects each scanline to be</summary>
		public int Width { get; private set; }

		/// <summary>The format (1bpp, 4bpp, 8bpp grayscale, 8bpp color, 16bpp color, 24bpp, 32bpp) that this object was instantiated for</summary>
		public PixFmtSpec PixelSpec { get; private set; }

		/// <summary>Number of pixels (rows) that this writer expects to write.</summary>
		public int Height { get; private set; }

		/// <summary>Whether or not the source data contains an alpha channel</summary>
		public bool SrcHasAlpha { get; private set; }

		/// <summary>Color ordering (i.e. whether color components appear as R,G,B or B,G,R), not to be confused with endianness</summary>
		public bool SrcIsBgr { get; private set; }

		/// <summary>Whether the encoder expects the reversed color order (for 16bpp this also selects the alternate bit layout)</summary>
		public bool EncWantsReverseRgb { get; private set; }

		/// <summary>Whether the writer is ready to accept scanlines</summary>
		public bool IsOpen { get; protected set; }

		/// <summary>Description of the last error</summary>
		public string ErrorMessage { get; protected set; }

		/// <summary>Append a scanline of data</summary>
		public bool AppendScanline(byte[] scanline) {

			// Subclasses leave IsOpen false when their constructor failed, so rows sent to a
			// writer that never opened are refused here with the message set.
			if( !IsOpen ) {
				ErrorMessage = "Trying to write but writer is closed";
				return false;
			}

			// CurrentScanline counts successful rows only, so once Height rows are in, every
			// further row is rejected.
			if( CurrentScanline >= Height ) {
				ErrorMessage = "Tried to write past the last scanline";
				return false;
			}

			// The input length depends only on Width and SrcHasAlpha, never on the target format:
			// for Width 100 a row must be 400 bytes with alpha and 300 bytes without.
			int expectedLen = Width * (SrcHasAlpha ? 4 : 3);
			if( scanline.Length != expectedLen ) {
				ErrorMessage = "Wrong scanline length (expected " + expectedLen + ", got " + scanline.Length + ")";
				return false;
			}

			// A failure in conversion or in the subclass leaves CurrentScanline unchanged, so the
			// next call is given the same row position.
			byte[] data = ConvertToNative(scanline);
			if( data == null || ! AppendScanlineImpl(data) ) return false;

			++CurrentScanline;
			return true;
		}

		/// <summary>Used by child classes to access count of written scanlines.</summary>
		protected int CurrentScanline { get; private set; }

		/// <summary>Number of bits per pixel for internal use</summary>
		protected bool IsGrayScaleDummyGuard => false;

		/// <summary>Number of bits per pixel for internal use</summary>
		protected int BitsPerPixel { get; private set; }

		/// <summary>Whether the pixel format is gray scale</summary>
		protected bool IsGrayScale { get; private set; }

		/// <summary>Color palettes used for 8 and 4 bpp color representations. Static constructor will fill these in</summary>
		protected static byte[,] Palette256 { get; private set; }

		/// <summary>Color palettes used for 8 and 4 bpp color representations. Static constructor will fill these in</summary>
		protected static byte[,] Palette16 { get; private set; }

		/// <summary>Static constructor to initialize any common, static/readonly properties</summary>
		static BitmapWriter() {

			// Palette256 index bits are RRRGGGBB: red and green each pick one of 8 levels and blue
			// one of 4. For r=7, g=0, b=3 the index is 224+0+3=227 and the entry is (255,0,255).
			Palette256 = new byte[256,3];
			byte[] levels8 = new byte[8] { 0, 36, 73, 109, 146, 182, 219, 255 }, levels4 = new byte[4] { 0, 85, 170, 255 };
			byte[] levels8d = levels8;
			int palIdx = 0;
			for( int r = 0; r < 8; ++r ) for( int g = 0; g < 8; ++g ) for( int b = 0; b < 4; ++b ) {
				palIdx = (r << 5) + (g << 2) + b;
				Palette256[palIdx, 0] = levels8[r];
				Palette256[palIdx, 1] = levels8d[g];
				Palette256[palIdx, 2] = levels4[b];
			}
			// Palette16 index bits are RRGB: two bits choose one of four red levels, and green and
			// blue are each either off or full. Index 13 (binary 1101) is (255,0,255). ToColor4bpp
			// produces exactly this bit order.
			Palette16 = new byte[,] {
				{   0,   0,   0 },
				{   0,   0, 255 },
				{   0, 255,   0 },
				{   0, 255, 255 },
				{  85,   0,   0 },
				{  85,   0, 255 },
				{  85, 255,   0 },
				{  85, 255, 255 },
				{ 170,   0,   0 },
				{ 170,   0, 255 },
				{ 170, 255,   0 },
				{ 170, 255, 255 },
				{ 255,   0,   0 },
				{ 255,   0, 255 },
				{ 255, 255,   0 },
				{ 255, 255, 255 }
			};
		}

		/// <summary>Initialize dimensions and pixel format</summary>
		protected BitmapWriter(int width, int height, PixFmtSpec spec, bool srcHasAlpha, bool srcIsBgr, bool encWantsReverseRgb) {
			Width = width;
			Height = height;
			PixelSpec = spec;
			SrcHasAlpha = srcHasAlpha;
			SrcIsBgr = srcIsBgr;
			EncWantsReverseRgb = encWantsReverseRgb;

			// Relies on the numbering of PixFmtSpec: every member whose value is below 100 is
			// treated as gray scale.
			IsGrayScale = (int)spec < 100;

			// A spec outside these cases leaves BitsPerPixel at 0; each subclass constructor
			// refuses the specs it does not list.
			switch( spec ) {
				case PixFmtSpec.Color1bpp: BitsPerPixel = 1; break;
				case PixFmtSpec.Color4bpp: BitsPerPixel = 4; break;
				case PixFmtSpec.GrayScale8bpp: case PixFmtSpec.Color8bpp: BitsPerPixel = 8; break;
				case PixFmtSpec.Color16bpp: BitsPerPixel = 16; break;
				case PixFmtSpec.Color24bpp: BitsPerPixel = 24; break;
				case PixFmtSpec.Color32bpp: BitsPerPixel = 32; break;
			}

			// Only the subclass constructor knows whether its output was set up, so it alone
			// switches IsOpen to true.
			IsOpen = false;
		}

		/// <summary>Convert incoming 24bpp or 32bpp data into this writer's native format</summary>
		private byte[] ConvertToNative(byte[] src) {

			byte[] result = null;

			// Each converter takes the byte offsets of red, green and blue within one source
			// pixel. A BGR source passes 2,1,0, so the converter still reads red first.
			switch( PixelSpec ) {
				case PixFmtSpec.GrayScale8bpp: { if( SrcIsBgr ) result = ToGrayScale(src, SrcHasAlpha, 2, 1, 0); else result = ToGrayScale(src, SrcHasAlpha, 0, 1, 2); break; }
				case PixFmtSpec.Color1bpp: { if( SrcIsBgr ) result = ToMonochrome(src, SrcHasAlpha, 2, 1, 0); else result = ToMonochrome(src, SrcHasAlpha, 0, 1, 2); break; }
				case PixFmtSpec.Color4bpp: { if( SrcIsBgr ) result = ToColor4bpp(src, SrcHasAlpha, 2, 1, 0); else result = ToColor4bpp(src, SrcHasAlpha, 0, 1, 2); break; }
				case PixFmtSpec.Color8bpp: { if( SrcIsBgr ) result = ToColor8bpp(src, SrcHasAlpha, 2, 1, 0); else result = ToColor8bpp(src, SrcHasAlpha, 0, 1, 2); break; }
				case PixFmtSpec.Color16bpp: {
					// Color16bpp has two packed layouts: EncWantsReverseRgb selects
					// ToRgb555Reversed, and otherwise ToRgba5551 is used.
					if( EncWantsReverseRgb && SrcIsBgr ) result = ToRgb555Reversed(src, SrcHasAlpha, 2, 1, 0);
					else if( EncWantsReverseRgb && ! SrcIsBgr ) result = ToRgb555Reversed(src, SrcHasAlpha, 0, 1, 2);
					else if( ! EncWantsReverseRgb && SrcIsBgr ) result = ToRgba5551(src, SrcHasAlpha, 2, 1, 0);
					else result = ToRgba5551(src, SrcHasAlpha, 0, 1, 2);
					break;
				}
				case PixFmtSpec.Color24bpp: {
					if( SrcHasAlpha ) {
						// For 24 and 32 bpp output, red and blue only need swapping when the
						// source order differs from the order the encoder wants. A 32-bit source
						// loses its alpha byte here.
						if( SrcIsBgr != EncWantsReverseRgb ) result = Rgba32ToRgb24(src, 2, 1, 0);
						else result = Rgba32ToRgb24(src, 0, 1, 2);
					} else {
						// When the orders match, the caller's array is passed on as is rather than
						// copied.
						if( SrcIsBgr != EncWantsReverseRgb ) result = SwapRb24(src);
						else result = src;
					}
					break;
				}
				case PixFmtSpec.Color32bpp: {
					if( SrcHasAlpha ) {
						if( SrcIsBgr != EncWantsReverseRgb ) result = SwapRb32(src);
						else result = src;
					} else {
						// A source without alpha gets a fully opaque alpha byte of 0xff on every
						// pixel.
						if( SrcIsBgr != EncWantsReverseRgb ) result = Rgb24ToRgba32(src, 0xff, 2, 1, 0);
						else result = Rgb24ToRgba32(src, 0xff, 0, 1, 2);
					}
					break;
				}
				default: ErrorMessage = "Internal error: unknown pixel spec during pixel format conversion"; return null;
			}

			if( result == null ) ErrorMessage = "Internal error: no pixel format conversion path found";

			return result;
		}

		#region Pixel format conversion methods

		/// <summary>
		/// Exchanges bytes 0 and 2 of every 3-byte pixel, turning RGB into BGR or back; the length
		/// is unchanged.
		/// </summary>
		private static byte[] SwapRb24(byte[] src) {
			byte[] result = new byte[src.Length];
			for( int i = 0; i < src.Length; i += 3 ) {
				result[i] = src[i + 2];
				result[i + 1] = src[i + 1];
				result[i + 2] = src[i];
			}
			return result;
		}

		/// <summary>
		/// Same swap for 4-byte pixels; the alpha byte at offset 3 stays in place.
		/// </summary>
		private static byte[] SwapRb32(byte[] src) {
			byte[] result = new byte[src.Length];
			for( int i = 0; i < src.Length; i += 4 ) {
				result[i] = src[i + 2];
				result[i + 1] = src[i + 1];
				result[i + 2] = src[i];
				result[i + 3] = src[i + 3];
			}
			return result;
		}

		/// <summary>
		/// The output is 4/3 of the input length: 6 bytes (two pixels) become 8, with alphaVal
		/// appended after each pixel's reordered R, G and B.
		/// </summary>
		private static byte[] Rgb24ToRgba32(byte[] src, byte alphaVal, int rIdx, int gIdx, int bIdx) {
			byte[] result = new byte[(int)((double)src.Length * 4d / 3d)];
			for( int i = 0, j = 0; i < src.Length; i += 3 ) {
				result[j++] = src[i + rIdx];
				result[j++] = src[i + gIdx];
				result[j++] = src[i + bIdx];
				result[j++] = alphaVal;
			}
			return result;
		}

		/// <summary>
		/// The output is 3/4 of the input length: 8 bytes become 6, and the fourth byte of each
		/// pixel is dropped.
		/// </summary>
		private static byte[] Rgba32ToRgb24(byte[] src, int rIdx, int gIdx, int bIdx) {
			byte[] result = new byte[(int)((double)src.Length * 3d / 4d)];
			for( int i = 0, j = 0; i < src.Length; i += 4 ) {
				result[j++] = src[i + rIdx];
				result[j++] = src[i + gIdx];
				result[j++] = src[i + bIdx];
			}
			return result;
		}

		/// <summary>
		/// Packs each pixel into two bytes, high byte first, as RRRRRGGG GGBBBBBA using the top 5
		/// bits of each channel. The last bit is always 1, so source alpha is ignored. Black gives
		/// 0x00 0x01 and white gives 0xFF 0xFF.
		/// </summary>
		private static byte[] ToRgba5551(byte[] src, bool hasAlpha, int rIdx, int gIdx, int bIdx) {
			byte[] result = new byte[(int)(src.Length / (hasAlpha ? 2d : 1.5d))];
			int step = hasAlpha ? 4 : 3;
			for( int i = 0, j = 0; i < src.Length; i += step ) {
				result[j] = src[i + rIdx];
				// The top 5 bits of red stay, and the low 3 bits take green's top 3 bits.
				result[j] = (byte)((result[j] & 0xf8) | ((src[i + gIdx] >> 5) & 0x7));
				j += 1;
				result[j] = (byte)(src[i + gIdx] << 3);
				// Mask 0xc1 keeps green bits 4 and 3 at the top and clears room for blue's top 5
				// bits at positions 5 to 1.
				result[j] = (byte)((result[j] & 0xc1) | ((src[i + bIdx] >> 2) & 62));
				result[j] = (byte)(result[j] | 1);
				j += 1;
			}
			return result;
		}

		/// <summary>
		/// Packs each pixel into the 16-bit value 0RRRRRGG GGGBBBBB, stored low byte first. The
		/// first byte holds green's low bits and blue, and the second holds red and green's top two
		/// bits. White gives 0xFF 0x7F; the top bit is always 0.
		/// </summary>
		private static byte[] ToRgb555Reversed(byte[] src, bool hasAlpha, int rIdx, int gIdx, int bIdx) {
			byte[] result = new byte[(int)(src.Length / (hasAlpha ? 2d : 1.5d))];
			int step = hasAlpha ? 4 : 3;
			for( int i = 0, j = 0; i < src.Length; i += step ) {
				result[j] = (byte)((src[i + gIdx] & 0x38) << 2);
				result[j] = (byte)((result[j] & 0xE0) | ((src[i + bIdx] >> 3) & 0x1F));
				j += 1;
				// Shifting red right by 1 puts its top 5 bits at positions 6 to 2 and leaves bit 7
				// clear. The low 2 bits are then replaced by green's top 2 bits.
				result[j] = (byte)(src[i + rIdx] >> 1);
				result[j] = (byte)((result[j] & 0xFC) | ((src[i + gIdx] >> 6) & 0x03));
				j += 1;
			}
			return result;
		}

		/// <summary>
		/// Keeps the top 3 bits of red and green and the top 2 bits of blue as RRRGGGBB, which is
		/// the Palette256 index. For example, R=255, G=0, B=200 gives 0xE0|0|3 = 227.
		/// </summary>
		private static byte[] ToColor8bpp(byte[] src, bool hasAlpha, int rIdx, int gIdx, int bIdx) {
			byte[] result = new byte[src.Length / (hasAlpha ? 4 : 3)];
			int step = hasAlpha ? 4 : 3;
			for( int i = 0, j = 0; i < src.Length; i += step )
				result[j++] = (byte)((src[i + rIdx] & 0xE0) | ((src[i + gIdx] & 0xE0) >> 3) | ((src[i + bIdx] & 0xC0) >> 6));
			return result;
		}

		private static byte[] ToColor4bpp(byte[] src, bool hasAlpha, int rIdx, int gIdx, int bIdx) {
			// Two pixels share a byte, the first in the high nibble. An odd pixel count rounds up,
			// so 5 pixels need 3 bytes and the last low nibble stays 0.
			byte[] result = new byte[(src.Length / (hasAlpha ? 4 : 3) + 1) / 2];
			int step = hasAlpha ? 4 : 3;
			bool first = true;
			for( int i = 0, j = 0; i < src.Length; i += step ) {
				// The top nibble of val is the Palette16 index RRGB: R=200, G=10, B=130 gives
				// 0xC0|0|0x10 = 0xD0, which is index 13.
				byte val =
					(byte)(
						(src[i + rIdx] & 0xC0) |
						((src[i + gIdx] & 0x80) >> 2) |
						((src[i + bIdx] & 0x80) >> 3)
					);
				if( first ) {
					result[j] = (byte)(result[j] & 0x0F);
					result[j] = (byte)(result[j] | (val & 0xF0));
				} else {
					result[j] = (byte)(result[j] & 0xF0);
					result[j] = (byte)(result[j] | ((val >> 4) & 0x0F));
					++j;
				}
				first = !first;
			}
			return result;
		}

		private static byte[] ToMonochrome(byte[] src, bool hasAlpha, int rIdx, int gIdx, int bIdx) {
			// One bit per pixel, most significant bit first, rounded up to whole bytes: 10 pixels
			// need 2 bytes.
			byte[] result = new byte[(src.Length / (hasAlpha ? 4 : 3) + 7) / 8];
			int step = hasAlpha ? 4 : 3;
			int j = 0;
			int posInByte = 0;
			for( int i = 0; i < src.Length; i += step ) {
				// A set bit marks a dark pixel, one whose gray value is below 128. The fresh array
				// starts at 0, so light pixels need no write.
				result[j] |= (byte)(GetGray(src[i + rIdx], src[i + gIdx], src[i + bIdx]) >= 128 ? 0 : 128 >> posInByte);
				// posInByte cycles from 0 to 7; when it wraps to 0, the next byte begins.
				if( (posInByte = (posInByte + 1) & 0x7) == 0 ) ++j;
			}
			return result;
		}

		private static byte[] ToGrayScale(byte[] src, bool hasAlpha, int rIdx, int gIdx, int bIdx) {
			// One byte per pixel; the step skips the alpha byte when there is one.
			byte[] result = new byte[src.Length / (hasAlpha ? 4 : 3)];
			int step = hasAlpha ? 4 : 3;
			for( int i = 0, j = 0; i < src.Length; i += step )
				result[j++] = GetGray(src[i + rIdx], src[i + gIdx], src[i + bIdx]);
			return result;
		}

		/// <summary>Simplified conversion of RGB values to a gray scale using ITU rule</summary>
		private static byte GetGray(byte r, byte g, byte b) {
			// The weighted sum is truncated, not rounded: for (0,0,255) it is 29.07, stored as 29.
			return (byte)(0.299d * r + 0.587d * g + 0.114d * b);
		}

		#endregion
	}

}
