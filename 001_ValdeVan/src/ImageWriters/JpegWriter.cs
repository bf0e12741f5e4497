/*
 * Writes a JPEG file through libjpeg.net's classic compressor, accepting only 8-bit gray or 24-bit
 * RGB rows. The constructor opens the file, configures the compressor and starts compression. Each
 * AppendScanline call then feeds one converted row straight to the compressor, and Close must run
 * to finish the stream.
 */
using BitMiracle.LibJpeg.Classic;

namespace ImageWriters {
	/// <summary>Simple jpg writer that uses the managed libjpeg library</summary>
	public class JpegWriter : BitmapWriter {

		/// <summary>
		/// The base class is told the encoder wants no reversed order, so BGR or 32-bit input
		/// arrives here as plain RGB triples or gray bytes.
		/// </summary>
		public JpegWriter(int width, int height, PixFmtSpec spec, bool srcHasAlpha, bool srcIsBgr, string outFileName, short dpiX, short dpiY, int quality, bool progressive)
		: base(width, height, spec, srcHasAlpha, srcIsBgr, false) {
			switch( spec ) {
				case PixFmtSpec.GrayScale8bpp: case PixFmtSpec.Color24bpp: {
					try {
						errorManager = new ErrorManager();
						compressor = new jpeg_compress_struct(errorManager);
						outStream = new System.IO.FileStream(outFileName, System.IO.FileMode.Create);
						compressor.jpeg_stdio_dest(outStream);
						compressor.Image_width = width;
						compressor.Image_height = height;
						if( IsGrayScale ) {
							compressor.Input_components = 1;
							compressor.In_color_space = J_COLOR_SPACE.JCS_GRAYSCALE;
						} else {
							compressor.Input_components = 3;
							compressor.In_color_space = J_COLOR_SPACE.JCS_RGB;
						}
						compressor.jpeg_set_defaults();
						compressor.jpeg_set_quality(quality, true);
						compressor.Density_unit = DensityUnit.DotsInch;
						compressor.X_density = dpiX;
						compressor.Y_density = dpiY;
						if( progressive ) compressor.jpeg_simple_progression();
						compressor.jpeg_start_compress(true);
					} catch {
						string message = errorManager.format_message();
						if( message != null ) {
							ErrorMessage = message;
							return;
						}
						throw;
					}
					IsOpen = true;
					break;
				}
				default: {
					ErrorMessage = "JPEG does not support " + spec.ToString();
					break;
				}
			}
		}

		public override void Close() {
			if( IsOpen ) {
				IsOpen = false;
				try {
					// Compression must be finished before the stream is closed, because finishing
					// writes the remaining data into it.
					compressor.jpeg_finish_compress();
					outStream.Close();
				} catch {
					string message = errorManager.format_message();
					if( message != null ) ErrorMessage = message;
				}
			}
		}

		protected override bool AppendScanlineImpl(byte[] scanline) {
			// jpeg_write_scanlines reports how many rows it accepted; anything other than 1 counts
			// as failure.
			return compressor.jpeg_write_scanlines(new byte[][] { scanline }, 1) == 1;
		}

		private ErrorManager errorManager;
		private jpeg_compress_struct compressor;
		private System.IO.FileStream outStream;

		private class ErrorManager : jpeg_error_mgr {
			/// <summary>
			/// An empty output_message keeps the library from printing messages itself; they are
			/// read back through format_message instead.
			/// </summary>
			public override void output_message() { }
		}
	}

}
