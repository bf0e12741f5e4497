using System.IO;
using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using Xunit;

namespace ValdeVan.Tests.ValdeVan
{
    public class SettingsAndOptionsTests
    {
        private static OptionsCollection CreateOptions()
        {
            var options = new OptionsCollection();
            options.Add(new IntegerOption("grid", 5, 0, 100));
            options.Add(new StringOption("user", "nobody"));
            options.Add(new BoolOption("snap", false));
            return options;
        }

        [Fact]
        public void OptionValuesWrittenAsXmlAreReadBack()
        {
            var saved = CreateOptions();
            Assert.True(saved["grid"].SetNewValue("42"));
            Assert.True(saved["user"].SetNewValue("Jane Doe"));
            Assert.True(saved["snap"].SetNewValue("True"));

            var stream = new MemoryStream();
            Assert.True(saved.SaveValues(new Settings().WriteToXmlStream(stream)));

            var loaded = CreateOptions();
            stream.Position = 0;
            Assert.True(loaded.LoadValues(new Settings().ReadFromXmlStream(stream)));

            Assert.Equal(42, ((IntegerOption)loaded["grid"]).Value);
            Assert.Equal("Jane Doe", ((StringOption)loaded["user"]).Value);
            Assert.True(((BoolOption)loaded["snap"]).Value);
        }

        [Fact]
        public void OptionsOnlyTakeAllowedValues()
        {
            var mode = new IntegerOption("mode", 1) { ValueRange = new List<int> { 1, 2, 3 } };
            Assert.False(mode.SetNewValue("4"));
            Assert.False(mode.SetNewValue("two"));
            Assert.Equal(1, mode.Value);
            Assert.True(mode.SetNewValue("3"));
            Assert.Equal(3, mode.Value);

            // A decimal comma is read as a point and the value keeps the option's decimal places.
            var width = new DoubleOption("width", 1.0, 1);
            Assert.True(width.SetNewValue("2,46"));
            Assert.Equal(2.5, width.Value);
        }

        [Fact]
        public void SmallDoubleAttributeReadsBack()
        {
            var doc = new System.Xml.XmlDocument();
            var node = doc.AppendChild(doc.CreateElement("geometry"));
            Assert.True(global::ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(node, "rotation", 0.00001));

            Assert.Equal(0.00001, global::ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsDouble(node, "rotation", 90.0));
        }

        [Fact]
        public void CellMappingFollowsTheSourceOptionValue()
        {
            var options = CreateOptions();
            var shown = OptionTargetBooleanValueMapping.Create("user", "snap.true");
            var hidden = OptionTargetBooleanValueMapping.Create("user", "!snap.true");
            Assert.False(shown.MeetsCriteria(options));
            Assert.True(hidden.MeetsCriteria(options));

            Assert.True(options["snap"].SetNewValue("True"));
            Assert.True(shown.MeetsCriteria(options));
            Assert.False(hidden.MeetsCriteria(options));
        }

        [Fact]
        public void APageAttributeThatNamesNoOptionKeepsItsText()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<page><cell type=\"label\" option=\"grid\" text=\"Grid size\" tooltip=\"user\" /></page>");
            var cell = (System.Xml.XmlElement)OptionsPageEnhancement.EvaluateAttributes(doc.DocumentElement, CreateOptions()).SelectSingleNode("//cell");

            Assert.Equal("Grid size", cell.GetAttribute("text"));
            Assert.Equal("nobody", cell.GetAttribute("tooltip"));
        }

        [Fact]
        public void ASearchListsSavedStateReadsBackWithASeparatorInTheSelectedText()
        {
            var saved = new global::FTSearchListCtrl._DgvUserSettings(1, System.Windows.Forms.SortOrder.Descending, 0, "a;b");
            saved.ColInfo[1] = new[] { 0, 0, 100 };
            var list = new global::FTSearchListCtrl.FTSearchListCtrl();
            list.SetUserSettings(saved.ToString());

            var back = list.GetUserSettings();
            Assert.Equal("a;b", back.SelectedText);
            Assert.Equal(new[] { 0, 0, 100 }, back.ColInfo[1]);
        }

        [Fact]
        public void AWindowStateListOptionGivesItsOwnTypeName()
        {
            Assert.Equal(WindowStateListOption.TypeIdent, new WindowStateListOption("windows").OptionTypeName());
        }
    }
}
