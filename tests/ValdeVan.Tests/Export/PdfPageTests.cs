using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using GalriVia;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace ValdeVan.Tests.Export
{
    // A PDF page as the exporter writes one (VeldeVio.GraphicsExporter.FTPDFcreatePDF -> LantaLix.FTPdfDoc).
    public class PdfPageTests
    {
        // "m 72 697.89": an operator of the page content with its operands.
        static string Op(COperator o) => o.OpCode.Name + string.Concat(o.Operands.Select(x =>
            " " + (x is CReal r ? Math.Round(r.Value, 2).ToString(CultureInfo.InvariantCulture) : x.ToString())));

        [Fact]
        public void PdfPageHoldsTheLineAndTheImageOnAnA4Page()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            var doc = new LantaLix.FTPdfDoc(21.0, 29.7, true, "FTcmd test", "Test", null) { OldDPI = 300 };
            Assert.True(doc.AddPage(new[] { "Page 1" }));
            Assert.True(doc.DrawLine(300, 600, 600, 900));
            Assert.True(doc.DrawImage(new Bitmap(4, 4), 0, 0, 300, 300));
            Assert.True(doc.Save(file, false));

            Assert.StartsWith("%PDF-", File.ReadAllText(file));
            PdfDocument pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import);
            Assert.Equal(1, pdf.PageCount);
            PdfPage page = pdf.Pages[0];
            Assert.Equal("[0 0 595.276 841.89]", page.MediaBox.ToString());
            var image = (PdfDictionary)((PdfReference)page.Resources.Elements.GetDictionary("/XObject").Elements["/I0"]).Value;
            Assert.Equal("/Image", image.Elements.GetName("/Subtype"));
            Assert.Equal(4, image.Elements.GetInteger("/Width"));
            // 300 units at 300 dpi are one inch (72 pt); PDF counts y from the bottom of the 841.89 pt page.
            var ops = ContentReader.ReadContent(page).OfType<COperator>().Select(Op).ToList();
            Assert.Equal(new[] { "m 72 697.89", "l 144 625.89", "S" }, ops.SkipWhile(o => !o.StartsWith("m ")).Take(3));
            Assert.Equal(new[] { "cm 72 0 0 72 0 769.89", "Do /I0" }, ops.SkipWhile(o => !o.StartsWith("cm ")).Take(2));
        }

        [Fact]
        public void AFontAskedForWithoutTheFontHelperLeavesTheWorkingDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), cwd = Directory.GetCurrentDirectory(), inst = SharedResources.inst_path;
            Directory.CreateDirectory(dir);
            try
            {
                // Neither the working directory nor the program's bin folder holds FontHelper.exe.
                Directory.SetCurrentDirectory(dir);
                SharedResources.inst_path = dir;
                new LantaLix.FTPdfDoc(21.0, 29.7, true, "FTcmd test", "Test", null); // sets the PDF writer's font resolver

                Assert.Null(PdfSharp.Fonts.GlobalFontSettings.FontResolver.ResolveTypeface("Arial", false, false));
                Assert.Equal(dir, Directory.GetCurrentDirectory());
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                SharedResources.inst_path = inst;
            }
        }
    }
}
