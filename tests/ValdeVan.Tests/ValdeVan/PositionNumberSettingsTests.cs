using System.IO;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;
using Xunit;

namespace ValdeVan.Tests.ValdeVan
{
    public class PositionNumberSettingsTests
    {
        [Fact]
        public void PositionNumberSettingsSurviveSavingAndLoading()
        {
            var provider = new StaticPosNoProvider("~PosNo")
            {
                EvaluatePosNo = true,
                DoDisplay = true,
                TextAlignment = Alignment.South,
                DataSheetEntryFrame = FrameShape.Rectangle,
                AttributeName = "Item"
            };
            provider.SetProductCriterionColumnMandatoryOption(provider.ProductCriterionColumns[2], true);

            var stream = new MemoryStream();
            Assert.True(new StaticPosNoSerializer().WriteToXmlStream(provider, stream));
            stream.Position = 0;
            StaticPosNoProvider loaded = new StaticPosNoSerializer().LoadFromXmlStream(stream, "~PosNo");

            Assert.True(loaded.EvaluatePosNo);
            Assert.True(loaded.DoDisplay);
            Assert.Same(Alignment.South, loaded.TextAlignment);
            Assert.Same(FrameShape.Rectangle, loaded.DataSheetEntryFrame);
            Assert.Equal("Item", loaded.AttributeName);
            Assert.Equal(provider.ProductCriteria.Select(c => c.Attribute + c.Required), loaded.ProductCriteria.Select(c => c.Attribute + c.Required));
        }
    }
}
