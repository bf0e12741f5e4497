/*
 * Writes a PNG file through PNGCS. The constructor maps the pixel format to a channel count, a bit
 * depth and whether an indexed palette is used, then creates the writer. For indexed formats it
 * fills the PLTE chunk from the shared palettes, so the indices produced by the base class
 * converters show the intended colors. Rows are then written by their position, and Close ends the
 * file.
 */
using System.Linq;
using Hjg.Pngcs;
using Hjg.Pngcs.Chunks;

namespace ImageWriters {
	/// <summary>PNG writer based on PNGCS</summary>
	public class PngWriter : BitmapWriter {

		public PngWriter(int width, int height, PixFmtSpec spec, bool srcHasAlpha, bool srcIsBgr, string outFileName, float dpiX, float dpiY, int compressionLevel)
		: base(width, height, spec, srcHasAlpha, srcIsBgr, false) {

			// 16 bpp has no case here, so such a writer keeps IsOpen false and carries this
			// message.
			switch( spec ) {
				case PixFmtSpec.GrayScale8bpp: case PixFmtSpec.Color1bpp: case PixFmtSpec.Color4bpp: case PixFmtSpec.Color8bpp: case PixFmtSpec.Color24bpp: case PixFmtSpec.Color32bpp: break;
				default: ErrorMessage = "PNG does not support " + spec.ToString(); return;
			}

			int channels;
			bool usePalette;
			if( IsGrayScale ) {
				channels = 1;
				usePalette = false;
			} else if( BitsPerPixel == 1 ) {
				channels = 1; // must be 1 when using a palette, even if palette is from 2-256 colors
				usePalette = true;
			} else if( BitsPerPixel == 8 ) {
				channels = 1;
				usePalette = true;
			} else if( BitsPerPixel == 4 ) {
				channels = 1;
				usePalette = true;
			} else if( BitsPerPixel == 24 ) {
				channels = 3;
				usePalette = false;
			} else {
				channels = 4;
				usePalette = false;
			}
			// For example, 24 bpp over 3 channels gives 8 bits per sample, while 4 bpp indexed
			// over 1 channel stays at 4.
			int bitDepth = BitsPerPixel / channels; // Need to change the bit depth from true bpp to per channel/sample bits per pixel

			try {
				// The alpha flag is set only for 32 bpp, matching the 4-channel case.
				ImageInfo imageInfo = new ImageInfo(width, height, bitDepth, BitsPerPixel == 32, IsGrayScale, usePalette);
				pngWriter = FileHelper.CreatePngWriter(outFileName, imageInfo, true);
				pngWriter.GetMetadata().SetDpi(dpiX, dpiY);
				pngWriter.CompLevel = compressionLevel;
				if( usePalette ) {
					if( BitsPerPixel == 1 ) {
						// special case for 1-bit black and white
						PngChunkPLTE palette = pngWriter.GetMetadata().CreatePLTEChunk();
						palette.SetNentries(2);
						// Entry 0 is white and entry 1 black because ToMonochrome sets a bit for
						// each dark pixel.
						palette.SetEntry(0, 255, 255, 255);
						palette.SetEntry(1, 0, 0, 0);
					}
					else if( BitsPerPixel == 4 ) {
						// color palette for 4-bit color format
						PngChunkPLTE palette = pngWriter.GetMetadata().CreatePLTEChunk();
						palette.SetNentries(16);
						for( int pi = 0; pi < 16; ++pi )
							palette.SetEntry(pi, BitmapWriter.Palette16[pi, 0], BitmapWriter.Palette16[pi, 1], BitmapWriter.Palette16[pi, 2]);
					}
					else {
						// color palette for 8-bit color format
						PngChunkPLTE palette = pngWriter.GetMetadata().CreatePLTEChunk();
						palette.SetNentries(256);
						for( int pi = 0; pi < 256; ++pi )
							palette.SetEntry(pi, BitmapWriter.Palette256[pi, 0], BitmapWriter.Palette256[pi, 1], BitmapWriter.Palette256[pi, 2]);
					}
				}
			}
			catch( PngjException x ) {
				ErrorMessage = x.Message;
				return;
			}
			IsOpen = true;
		}

		public override void Close() {
			if( IsOpen ) {
				// mark writer closed even on error to suppress further writes and post-close attempts to fill remaining scanlines
				IsOpen = false;
				// Errors from finishing the file are only recorded in ErrorMessage.
				try { pngWriter.End(); } catch( PngjException x ) { ErrorMessage = x.Message; }
			}
		}

		/// <summary>Write one scanline to the PNG file</summary>
		protected override bool AppendScanlineImpl(byte[] scanline) {
			try {
				// The base class advances CurrentScanline only after this returns, so here it is
				// this row's zero-based index.
				pngWriter.WriteRowByte(scanline, CurrentScanline);
			}
			catch( PngjException x ) {
				ErrorMessage = x.Message;
				return false;
			}
			return true;
		}

		private Hjg.Pngcs.PngWriter pngWriter;
	}

}
