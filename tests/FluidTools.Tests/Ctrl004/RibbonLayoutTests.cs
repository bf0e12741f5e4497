using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RenlaRix;
using Xunit;
using KeysConverter = RenlaRix.KeysConverter;

namespace FluidTools.Tests.Ctrl004
{
    // The ribbon layout (MenuConfig7.xml, a user's customised layout) is read into the ribbon and written back; shortcuts
    // travel as "key modifier..." in the "shortcut" attribute.
    [Collection("Table controls")]
    public class RibbonLayoutTests
    {
        const string Layout =
            "<ribbon-control ident='ribbon' version='1' show-application-button='false' user-edit='true'>" +
            "<section type='entities'>" +
            "<ribbon-button ident='barButtonItemSave' caption='~MenuItemSave' shortcut='S Shift Control' />" +
            "<ribbon-button ident='barButtonItemOpen' caption='~MenuItemOpen' />" +
            "</section><section type='pages' /><ribbon-status-bar ident='ribbonStatusBar' /></ribbon-control>";

        [Fact]
        public void ShortcutOfAButtonSurvivesReadingAndWritingTheLayout()
        {
            Assert.True(RibbonConverter.ReadRibbonControl(Layout, out RibbonAndStatusBar ribbon));
            Assert.True(RibbonConverter.WriteXml(ribbon, out string written));

            var doc = new XmlDocument();
            doc.LoadXml(written);
            var save = (XmlElement)doc.SelectSingleNode("//*[@ident='barButtonItemSave']");
            var open = (XmlElement)doc.SelectSingleNode("//*[@ident='barButtonItemOpen']");
            Assert.NotNull(open);
            Assert.False(open.HasAttribute("shortcut"));
            Assert.Equal("S Shift Control", save.GetAttribute("shortcut"));
            Assert.True(KeysConverter.ConvertStringToKeys(save.GetAttribute("shortcut"), out Keys keys));
            Assert.Equal(Keys.S | Keys.Shift | Keys.Control, keys);
        }

        [Fact]
        public void TwoButtonsWithEqualPicturesStillFindTheirPictureAfterWriting()
        {
            string png;
            using (var bmp = new Bitmap(2, 2))
            using (var ms = new MemoryStream())
            {
                bmp.SetPixel(0, 0, Color.Red);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                png = Convert.ToBase64String(ms.ToArray());
            }
            string layout =
                "<ribbon-control ident='ribbon' version='1' show-application-button='false' user-edit='true'>" +
                "<section type='entities'>" +
                "<ribbon-button ident='barButtonItemSave' caption='~MenuItemSave' bmp-image='save' />" +
                "<ribbon-button ident='barButtonItemOpen' caption='~MenuItemOpen' bmp-image='open' />" +
                "</section><section type='pages' /><ribbon-status-bar ident='ribbonStatusBar' />" +
                "<images><bmp ident='save'>" + png + "</bmp><bmp ident='open'>" + png + "</bmp></images></ribbon-control>";

            Assert.True(RibbonConverter.ReadRibbonControl(layout, out RibbonAndStatusBar ribbon));
            Assert.True(RibbonConverter.WriteXml(ribbon, out string written));

            var doc = new XmlDocument();
            doc.LoadXml(written);
            foreach (var ident in new[] { "barButtonItemSave", "barButtonItemOpen" })
            {
                var button = (XmlElement)doc.SelectSingleNode("//*[@ident='" + ident + "']");
                Assert.NotNull(doc.SelectSingleNode("//images/bmp[@ident='" + button.GetAttribute("bmp-image") + "']"));
            }
        }

        [Fact]
        public void TheUsersShortcutIsSavedAfterTheSourceViewWasSwitchedToFlatAndBack()
        {
            string source = Layout.Replace("shortcut='S Shift Control'", "shortcut='S Control'");
            using (var form = new RibbonAndStatusBarCustomizationForm(source, Layout, Path.GetTempPath(), false, false,
                new Point(int.MaxValue, int.MaxValue), new Size(int.MaxValue, int.MaxValue), null))
            {
                form.Show();
                var mode = (ComboBox)form.Controls.Find("comboBoxSourceMode", true)[0];
                mode.SelectedIndex = 1;
                mode.SelectedIndex = 0;
                ((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();

                var doc = new XmlDocument();
                doc.LoadXml(form.RibbonConfig);
                var save = (XmlElement)doc.SelectSingleNode("//*[@ident='barButtonItemSave']");
                Assert.Equal("S Shift Control", save.GetAttribute("shortcut"));
            }
        }
    }
}
