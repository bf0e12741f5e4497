using System.Drawing;
using System.IO;
using BitMiracle.LibTiff.Classic;
using ImageWriters;
using Xunit;

namespace ValdeVan.Tests.Export
{
    public class ImageWriterTests
    {
        // Two rows of two BGR pixels: blue, red / white, black.
        static readonly byte[][] BgrRows = {
            new byte[] { 255, 0, 0, 0, 0, 255 },
            new byte[] { 255, 255, 255, 0, 0, 0 } };

        static string Write(BitmapWriter writer, string path)
        {
            Assert.True(writer.IsOpen, writer.ErrorMessage);
            foreach (var row in BgrRows)
                Assert.True(writer.AppendScanline(row), writer.ErrorMessage);
            writer.Close();
            Assert.Null(writer.ErrorMessage);
            return path;
        }

        static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);

        [Fact]
        public void PngKeepsColorsOfBgrSource()
        {
            var path = TempFile(".png");
            Write(new PngWriter(2, 2, PixFmtSpec.Color24bpp, false, true, path, 96, 96, 6), path);
            using (var bmp = new Bitmap(path))
            {
                Assert.Equal(new Size(2, 2), bmp.Size);
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void PngMonochromeUsesBlackForDarkPixels()
        {
            var path = TempFile(".png");
            Write(new PngWriter(2, 2, PixFmtSpec.Color1bpp, false, true, path, 96, 96, 6), path);
            using (var bmp = new Bitmap(path))
            {
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(0, 1).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void JpegWritesGrayScaleImage()
        {
            var path = TempFile(".jpg");
            Write(new JpegWriter(2, 2, PixFmtSpec.GrayScale8bpp, false, true, path, 150, 150, 90, false), path);
            using (var bmp = new Bitmap(path))
            {
                Assert.Equal(new Size(2, 2), bmp.Size);
                Assert.Equal(150f, bmp.HorizontalResolution, 0);
            }
        }

        [Fact]
        public void JpegRefusesPaletteFormats()
        {
            var writer = new JpegWriter(2, 2, PixFmtSpec.Color8bpp, false, true, TempFile(".jpg"), 96, 96, 90, false);
            Assert.False(writer.IsOpen);
            Assert.Contains("Color8bpp", writer.ErrorMessage);
        }

        [Fact]
        public void TiffWritesPaletteImage()
        {
            var path = TempFile(".tif");
            Write(new TiffWriter(2, 2, PixFmtSpec.Color8bpp, false, true, path, true, 200, 200), path);
            using (var tiff = Tiff.Open(path, "r"))
            {
                Assert.Equal(2, tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                Assert.Equal(Photometric.PALETTE, (Photometric)tiff.GetField(TiffTag.PHOTOMETRIC)[0].ToInt());
                var row = new byte[2];
                Assert.True(tiff.ReadScanline(row, 0));
                // blue is palette entry (0 << 5) | (0 << 2) | 3, red is (7 << 5) | 0 | 0
                Assert.Equal(new byte[] { 3, 224 }, row);
            }
        }

        [Fact]
        public void TiffPaletteHoldsSixteenBitColours()
        {
            var path = TempFile(".tif");
            Write(new TiffWriter(2, 2, PixFmtSpec.Color8bpp, false, true, path, true, 200, 200), path);
            using (var tiff = Tiff.Open(path, "r"))
            {
                // TIFF colour maps run from 0 to 65535: palette entry 224 is full red.
                var map = tiff.GetField(TiffTag.COLORMAP);
                Assert.Equal(65535, map[0].ToUShortArray()[224]);
                Assert.Equal(0, map[1].ToUShortArray()[224]);
            }
        }

        [Fact]
        public void TiffKeepsColorsOf16BitSource()
        {
            var path = TempFile(".tif");
            Write(new TiffWriter(2, 2, PixFmtSpec.Color16bpp, false, true, path, true, 96, 96), path);
            using (var bmp = new Bitmap(path))
            {
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(1, 0).ToArgb());
            }
        }

        [Fact]
        public void WriterRejectsWrongLengthAndExtraScanlines()
        {
            var path = TempFile(".png");
            var writer = new PngWriter(2, 1, PixFmtSpec.Color24bpp, false, false, path, 96, 96, 6);
            Assert.False(writer.AppendScanline(new byte[5]));
            Assert.Contains("expected 6", writer.ErrorMessage);
            Assert.True(writer.AppendScanline(new byte[6]));
            Assert.False(writer.AppendScanline(new byte[6]));
            Assert.Equal("Tried to write past the last scanline", writer.ErrorMessage);
            writer.Close();
        }
    }
}
