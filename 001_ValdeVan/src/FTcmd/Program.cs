/*
 * Command-line entry point. When it gets at least one argument, it copies five embedded resources
 * into the user's temp folder. It then passes the arguments and the paths of the first two copies
 * to VeldeVio.Exporter.Run, and deletes all five copies afterwards. If there are no arguments, if
 * extraction throws, or if Run returns false, it prints Run's error text (when there is any)
 * followed by the usage lines. The three private PDF helpers all work on the shared
 * GalriVia.SharedResources.PdfDocument: create sets it up, save writes it, and delete drops it.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.IO;

namespace FTcmd
{
    class Program
    {
        /// <summary>
        /// Name handed to the exporter together with AppVersion.
        /// </summary>
        public const string AppName = "FluidDraw Professional (cmd)";
        static public string AppVersion
        {
            // Version of the assembly that contains this code, taken from its metadata and
            // formatted as its four-part string.
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        /// <summary>
        /// Looks up the manifest resource named "FTcmd." plus the file name. An exception gives
        /// null. GetManifestResourceStream also returns null when no resource has that name.
        /// </summary>
        static private Stream OpenResource(string file)
        {
            try
            {
                return Assembly.GetExecutingAssembly().GetManifestResourceStream("FTcmd." + file);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Does work only when the PdfExport feature is enabled. It then builds a new FTPdfDoc of
        /// the given width and height, stores dpi in OldDPI, and sets a round line cap and the fill
        /// colour. The result is whether PdfDocument is non-null, so with the feature disabled it
        /// returns true if a document is already set.
        /// </summary>
        static private bool FTPDFcreatePDF(int dpi, double width, double height)
        {
            if ((GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Feature.PdfExport)))
            {
                GalriVia.SharedResources.PdfDocument = new LantaLix.FTPdfDoc(width, height, true, "FluidDraw", null, null);
                GalriVia.SharedResources.PdfDocument.OldDPI = dpi;
                GalriVia.SharedResources.PdfDocument.SetLineCap(System.Drawing.Drawing2D.LineCap.Round);
                // A transparent PdfFillColor is passed as four -1 components instead of as the
                // colour itself.
                if (!object.Equals(GalriVia.SharedResources.PdfFillColor, Color.Transparent))
                {
                    GalriVia.SharedResources.PdfDocument.SetFillColor(GalriVia.SharedResources.PdfFillColor, true);
                }
                else
                {
                    GalriVia.SharedResources.PdfDocument.SetFillColor(-1d, -1d, -1d, -1d, true);
                }
                // In multi-page mode only the shared page counter goes up and no page is added
                // here. Otherwise one page is added with a null string array.
                if (GalriVia.SharedResources.PdfMultiPage)
                {
                    GalriVia.SharedResources.PdfPageCount++;
                }
                else
                {
                    GalriVia.SharedResources.PdfDocument.AddPage((string[])null);
                }
            }
            return GalriVia.SharedResources.PdfDocument != null;
        }
        /// <summary>
        /// Returns Save's result only when the feature is enabled and a document exists. A non-zero
        /// openPdf becomes true for Save's second argument. Every other path returns false.
        /// </summary>
        static private bool FTPDFsavePDF(string filename, int openPdf)
        {
            if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Feature.PdfExport))
            {
                if (GalriVia.SharedResources.PdfDocument != null)
                {
                    return GalriVia.SharedResources.PdfDocument.Save(filename, openPdf != 0);
                }
                filename = System.IO.Path.ChangeExtension(filename, ".old.pdf");
            }
            return false;
        }

        /// <summary>
        /// Only drops the shared reference; nothing else is called on the document.
        /// </summary>
        static private void FTPDFdeletePDF()
        {
            if ((GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Feature.PdfExport)) &&
                (GalriVia.SharedResources.PdfDocument != null))
            {
                GalriVia.SharedResources.PdfDocument = null;
            }
        }

        static private void Main(string[] args)
        {
            // Null or empty args skip straight to the usage text.
            if ((args != null) && (args.Length >= 1))
            {
                // The five files get fixed names in the temp folder, and File.Create overwrites
                // any existing file with the same name.
                string tempPath = System.IO.Path.GetTempPath();
                string temporaryFile = System.IO.Path.Combine(tempPath, "lang.db");
                string temporaryFile2 = System.IO.Path.Combine(tempPath, "compat.kb");
                string temporaryFile3 = System.IO.Path.Combine(tempPath, "FontHelper.exe");
                string temporaryFile4 = System.IO.Path.Combine(tempPath, "GlyphTester32.dll");
                string temporaryFile5 = System.IO.Path.Combine(tempPath, "GlyphTester64.dll");
                bool extracted = true;
                // Any exception from any of the five extractions lands in the catch below,
                // including one caused by a resource that is not embedded (its null stream fails
                // on Length).
                try
                {
                    ExtractResourceTemporary(temporaryFile);
                    ExtractResourceTemporary(temporaryFile2);
                    ExtractResourceTemporary(temporaryFile3);
                    ExtractResourceTemporary(temporaryFile4);
                    ExtractResourceTemporary(temporaryFile5);
                }
                catch
                {
                    System.Console.WriteLine("Failed to create temporary file " + temporaryFile);
                    // Clears the shared PDF document before falling through to the usage text.
                    GalriVia.SharedResources.PdfDocument = null;
                    extracted = false;
                }

                if (extracted)
                {
                    string errorDescription;
                    // Only the first two temp paths are passed. The other three files are written
                    // next to them in the temp folder but are not named in the call.
                    bool results = VeldeVio.Exporter.Run(args, temporaryFile, temporaryFile2, AppName, AppVersion, out errorDescription);

                    // Delete errors are swallowed, so a locked file cannot stop the result
                    // handling below.
                    try
                    {
                        File.Delete(temporaryFile);
                        File.Delete(temporaryFile2);
                        File.Delete(temporaryFile3);
                        File.Delete(temporaryFile4);
                        File.Delete(temporaryFile5);
                    }
                    catch { }

                    // Success exits without printing anything. A failure prints the error text, if
                    // any, and then the usage lines.
                    if (results) return;
                    if (!string.IsNullOrEmpty(errorDescription))
                    {
                        System.Console.WriteLine(errorDescription);
                    }
                }
            }
            System.Console.WriteLine("Converts a FluidDraw file (CIRC|PRJ|FDPRJ) into a PDF, DXF, SVG, PNG or TIFF file.");
            System.Console.WriteLine("usage: -in= [-out=] -format= [-res=]");
            System.Console.WriteLine("-in=<input drawing as single page or project file>");
            System.Console.WriteLine("-out=<output file>");
            System.Console.WriteLine("-format=<PDF|DXF|SVG|PNG|TIFF|TIF|MTIFF|MTIF (MTIF/MTIFF = multi-page file)>");
            System.Console.WriteLine("-res=<PDF/TIFF/PNG resolution 50..2400>");
        }

        /// <summary>
        /// Writes the resource whose name matches the file name of path into path. It reads the
        /// resource with one Read call into a buffer of stream.Length bytes and writes that buffer
        /// out, so the resource stream must report its Length.
        /// </summary>
        static private void ExtractResourceTemporary(string path)
        {
            using (System.IO.Stream stream = OpenResource(System.IO.Path.GetFileName(path)))
            {
                using (System.IO.FileStream target = System.IO.File.Create(path, (int)stream.Length))
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, buffer.Length);
                    target.Write(buffer, 0, buffer.Length);
                }
            }
        }
    }
}
