/*
 * Writes a bitmap to a TIFF file through LibTiff.Net, one scanline at a time. The constructor
 * opens the file and picks samples per pixel, bits per sample, photometric interpretation and
 * compression from the pixel format. It then sets the header tags, plus a color map for palette
 * formats. Any failure stores an ErrorMessage and leaves IsOpen false. Rows are written through
 * AppendScanlineImpl at the base class's CurrentScanline, and Close releases the file once.
 */
using BitMiracle.LibTiff.Classic;

namespace ImageWriters {
	/// <summary>TIFF writer based on Libtiff.net</summary>
	public class TiffWriter : BitmapWriter {

		public TiffWriter(int width, int height, PixFmtSpec spec, bool srcHasAlpha, bool srcIsBgr, string outFileName, bool compress, float dpiX, float dpiY)
		// 16 bpp is written as 24 bpp: TIFF has no 16-bit RGB layout that its readers take
		: base(width, height, spec == PixFmtSpec.Color16bpp ? PixFmtSpec.Color24bpp : spec, srcHasAlpha, srcIsBgr, false) {

			// On failure tiff stays null, and IsOpen stays false so Close never touches it.
			if( (tiff = Tiff.Open(outFileName, "w")) == null ) {
				ErrorMessage = "Could not open output file for writing";
				return;
			}

			ushort numPaletteEntries = 0;
			Photometric photometric = Photometric.RGB; // most common default
			Compression compression = Compression.LZW;
			int samplesPerPixel, bitsPerSamplePerPixel;
			// Grayscale is tested before bit depth, so a gray source becomes one 8-bit
			// black-is-zero sample with no color map.
			if( IsGrayScale ) {
				samplesPerPixel = 1;
				bitsPerSamplePerPixel = 8;
				photometric = Photometric.MINISBLACK;
			}
			else switch( BitsPerPixel ) {
				case 1:
					samplesPerPixel = 1;
					bitsPerSamplePerPixel = 1;
					// MINISWHITE makes a 0 bit white and a 1 bit black.
					photometric = Photometric.MINISWHITE;
					compression = Compression.CCITTFAX3; // so we get CCITT-T4 group 3 encoding of black and white data
					break;
				case 4:
					samplesPerPixel = 1;
					bitsPerSamplePerPixel = 4;
					photometric = Photometric.PALETTE;
					numPaletteEntries = 16;
					break;
				case 8:
					samplesPerPixel = 1;
					bitsPerSamplePerPixel = 8;
					photometric = Photometric.PALETTE;
					numPaletteEntries = 256;
					break;
				case 16:
					samplesPerPixel = 3;
					bitsPerSamplePerPixel = 5;
					break;
				case 24:
					samplesPerPixel = 3;
					bitsPerSamplePerPixel = 8;
					break;
				case 32:
					samplesPerPixel = 4;
					bitsPerSamplePerPixel = 8;
					break;
				default:
					ErrorMessage = "Unrecognized pixel format spec: " + spec.ToString();
					return;
			}

			// The || chain stops at the first tag LibTiff rejects. Compression is NONE whenever
			// compress is false, including for 1 bpp.
			if(
				! tiff.SetField(TiffTag.IMAGEWIDTH, width) ||
				! tiff.SetField(TiffTag.IMAGELENGTH, height) ||
				! tiff.SetField(TiffTag.SAMPLESPERPIXEL, samplesPerPixel) ||
				! tiff.SetField(TiffTag.BITSPERSAMPLE, bitsPerSamplePerPixel) ||
				! tiff.SetField(TiffTag.ORIENTATION, Orientation.TOPLEFT) ||
				! tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG) ||
				! tiff.SetField(TiffTag.PHOTOMETRIC, photometric) ||
				! tiff.SetField(TiffTag.ROWSPERSTRIP, 1) ||
				! tiff.SetField(TiffTag.XRESOLUTION, dpiX) ||
				! tiff.SetField(TiffTag.YRESOLUTION, dpiY) ||
				! tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH) ||
				! tiff.SetField(TiffTag.COMPRESSION, compress ? compression : Compression.NONE)
			) {
				ErrorMessage = "Unable to set TIFF field";
				return;
			}

			if( numPaletteEntries > 0 ) {
				ushort[] palR, palG, palB;
				if( numPaletteEntries == 2 ) { // special case for black and white
					palR = palG = palB = new ushort[] { 0, 255 };
				}
				else if( numPaletteEntries == 16 ) {
					palR = new ushort[16]; palG = new ushort[16]; palB = new ushort[16];
					for( int pi = 0; pi < 16; ++pi ) {
						// TIFF color maps hold 16-bit components, and multiplying by 257 spreads
						// 0–255 over 0–65535: 255 becomes 65535 and 128 becomes 32896.
						palR[pi] = (ushort)(Palette16[pi, 0] * 257); palG[pi] = (ushort)(Palette16[pi, 1] * 257); palB[pi] = (ushort)(Palette16[pi, 2] * 257);
					}
				}
				else {
					palR = new ushort[256]; palG = new ushort[256]; palB = new ushort[256];
					for( int pi = 0; pi < 256; ++pi ) {
						palR[pi] = (ushort)(Palette256[pi, 0] * 257); palG[pi] = (ushort)(Palette256[pi, 1] * 257); palB[pi] = (ushort)(Palette256[pi, 2] * 257);
					}
				}
				if( ! tiff.SetField(TiffTag.COLORMAP, palR, palG, palB) ) {
					ErrorMessage = "Unable to set TIFF palette";
					return;
				}
			}

			// Reached only when every step above succeeded.
			IsOpen = true;
		}

		public override void Close() {
			if( IsOpen ) {
				// Cleared first, so a second Close does nothing.
				IsOpen = false;
				tiff.Close(); // no return value, so nothing to check...
			}
		}

		protected override bool AppendScanlineImpl(byte[] scanline) {
			// With one row per strip, each call writes one strip; false reports the failure to the
			// caller.
			return tiff.WriteScanline(scanline, CurrentScanline);
		}

		private Tiff tiff;
	}

}
