using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // The main window's layout file: what the closing program writes (plain or compressed) the
    // next start reads back; no file gives empty lists.
    public class WindowLayoutTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LayoutReadsBackWhatWasWritten(bool compress)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try
            {
                XMLInOut.WindowLayoutEntry wnd = new XMLInOut.WindowLayoutEntry { file = "/a/b.ct", line = 2, position = new Point(10, -5), size = new Size(800, 600), zoom = 125, xoffset = 30, yoffset = 40, maximized = true, topmost = true };
                XMLInOut xml = new XMLInOut(null) { creator_app = "app", creator_version = "1.0" };
                Assert.True(xml.WriteWindowLayout(file, new List<string> { "/p/one.prj", "/p/two.prj" }, new List<XMLInOut.WindowLayoutEntry> { wnd }, compress));

                Assert.True(new XMLInOut(null).ReadWindowLayout(file, out List<string> projects, out List<XMLInOut.WindowLayoutEntry> windows));
                Assert.Equal(new[] { "/p/one.prj", "/p/two.prj" }, projects);
                XMLInOut.WindowLayoutEntry back = Assert.Single(windows);
                Assert.Equal("/a/b.ct", back.file);
                Assert.Equal(2, back.line);
                Assert.Equal(new Point(10, -5), back.position);
                Assert.Equal(new Size(800, 600), back.size);
                Assert.Equal(125, back.zoom);
                Assert.Equal(30, back.xoffset);
                Assert.Equal(40, back.yoffset);
                Assert.True(back.maximized && back.topmost && !back.minimized);
            }
            finally { File.Delete(file); }

            Assert.False(new XMLInOut(null).ReadWindowLayout(file, out List<string> none, out List<XMLInOut.WindowLayoutEntry> no_windows));
            Assert.Empty(none);
            Assert.Empty(no_windows);
        }
    }
}
