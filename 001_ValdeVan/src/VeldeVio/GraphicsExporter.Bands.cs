using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using ImageWriters;

namespace VeldeVio
{
    public partial class GraphicsExporter
    {
        /// <summary>
        /// Writes the bands of a picture too tall for one bitmap (PNG streams, top to bottom) as one
        /// image of totalHeight rows. PNG, TIFF and JPG go row by row through the image writers in the
        /// chosen colour depth (16 bpp as 24 bpp, JPG always 24 bpp), so the whole picture is never
        /// held in memory; other formats are stitched into one bitmap. A transparent PNG turns the white background transparent.
        /// </summary>
        private static void WriteBandsAsImage(string file_name, List<MemoryStream> pngStreams, int totalHeight, int dpi, int colorDepth, string format, bool transparent,
            System.ComponentModel.BackgroundWorker worker)
        {
            if (pngStreams == null || pngStreams.Count == 0 || totalHeight < 1)
                return;

            pngStreams[0].Position = 0;
            int width;
            using (Bitmap first = new Bitmap(pngStreams[0]))
                width = first.Width;

            bool alpha = transparent && format == "PNG";
            PixFmtSpec spec = alpha ? PixFmtSpec.Color32bpp :
                colorDepth == 1 ? PixFmtSpec.Color1bpp :
                colorDepth == 4 ? PixFmtSpec.Color4bpp :
                colorDepth == 8 ? PixFmtSpec.Color8bpp :
                colorDepth == 16 ? PixFmtSpec.Color16bpp : PixFmtSpec.Color24bpp;

            BitmapWriter writer;
            if (format == "PNG")
                writer = new ImageWriters.PngWriter(width, totalHeight, spec == PixFmtSpec.Color16bpp ? PixFmtSpec.Color24bpp : spec, true, true, file_name, dpi, dpi, 6);
            else if (format == "TIFF" || format == "TIF")
                writer = new TiffWriter(width, totalHeight, spec, true, true, file_name, true, dpi, dpi);
            else if (format == "JPG")
                writer = new JpegWriter(width, totalHeight, PixFmtSpec.Color24bpp, true, true, file_name, (short)dpi, (short)dpi, 75, false);
            else
            {
                SaveStitchedBands(file_name, pngStreams, width, totalHeight, dpi, format);
                return;
            }
            if (!writer.IsOpen)
                return;

            byte[] line = new byte[width * 4];
            int row = 0;
            foreach (MemoryStream stream in pngStreams)
            {
                if (row >= totalHeight || (worker != null && worker.CancellationPending))
                    break;
                stream.Position = 0;
                using (Bitmap band = new Bitmap(stream))
                {
                    BitmapData data = band.LockBits(new Rectangle(0, 0, band.Width, band.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    try
                    {
                        for (int y = 0; y < band.Height && row < totalHeight; y++, row++)
                        {
                            Marshal.Copy(data.Scan0 + y * data.Stride, line, 0, line.Length);
                            if (alpha)
                            {
                                for (int i = 0; i < line.Length; i += 4)
                                    if (line[i] == 255 && line[i + 1] == 255 && line[i + 2] == 255)
                                        line[i + 3] = 0;
                            }
                            writer.AppendScanline(line);
                        }
                    }
                    finally
                    {
                        band.UnlockBits(data);
                    }
                }
            }

            // Bands that end short of the picture leave the rest of it white.
            for (int i = 0; i < line.Length; i++)
                line[i] = 255;
            while (row++ < totalHeight && (worker == null || !worker.CancellationPending))
                writer.AppendScanline(line);
            writer.Close();
        }

        /// <summary>
        /// Joins the page files, in order, as the pages of one TIFF (24-bit colour, LZW) written to temp_file, then
        /// replaces the page files by it under target_file. Merging stops at the first missing page file.
        /// </summary>
        private static void SaveTiffPages(List<string> files, string target_file, string temp_file)
        {
            List<Bitmap> pages = new List<Bitmap>();
            try
            {
                foreach (string file in files)
                {
                    if (!File.Exists(file))
                        break;
                    pages.Add(new Bitmap(new MemoryStream(File.ReadAllBytes(file))));
                }
                using (Tiff tiff = Tiff.Open(temp_file, "w"))
                {
                    foreach (Bitmap page in pages)
                    {
                        tiff.SetField(TiffTag.IMAGEWIDTH, page.Width);
                        tiff.SetField(TiffTag.IMAGELENGTH, page.Height);
                        tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                        tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                        tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                        tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                        tiff.SetField(TiffTag.COMPRESSION, Compression.LZW);
                        tiff.SetField(TiffTag.ROWSPERSTRIP, 1);
                        tiff.SetField(TiffTag.XRESOLUTION, page.HorizontalResolution);
                        tiff.SetField(TiffTag.YRESOLUTION, page.VerticalResolution);
                        tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                        tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                        BitmapData data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        byte[] line = new byte[page.Width * 3];
                        for (int y = 0; y < page.Height; y++)
                        {
                            Marshal.Copy(data.Scan0 + y * data.Stride, line, 0, line.Length);
                            for (int i = 0; i < line.Length; i += 3)
                            {
                                byte b = line[i];
                                line[i] = line[i + 2];
                                line[i + 2] = b;
                            }
                            tiff.WriteScanline(line, y);
                        }
                        page.UnlockBits(data);
                        tiff.WriteDirectory();
                    }
                }
            }
            finally
            {
                foreach (Bitmap page in pages)
                    page.Dispose();
            }
            foreach (string file in files)
                File.Delete(file);
            File.Move(temp_file, target_file);
        }

        private static void SaveStitchedBands(string file_name, List<MemoryStream> pngStreams, int width, int totalHeight, int dpi, string format)
        {
            using (Bitmap picture = new Bitmap(width, totalHeight, PixelFormat.Format24bppRgb))
            {
                picture.SetResolution(dpi, dpi);
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                    int top = 0;
                    foreach (MemoryStream stream in pngStreams)
                    {
                        stream.Position = 0;
                        using (Bitmap band = new Bitmap(stream))
                        {
                            g.DrawImageUnscaled(band, 0, top);
                            top += band.Height;
                        }
                    }
                }
                picture.Save(file_name, format == "GIF" ? ImageFormat.Gif : ImageFormat.Bmp);
            }
        }
    }
}
