using GalriVia;
using ValdeVan.FluidTools.Config.Controls.PropertiesDialog;
using Xunit;

namespace FluidTools.Tests.Cfg004
{
    // An option of the properties dialog's pages writes its value back into the component's
    // parameter (Config/Controls/PropertiesDialog: FTParameterBoolOption, FTParameterStringOption).
    public class OptionWriteBackTests
    {
        [Fact]
        public void ABooleanOptionWritesThroughToItsParameter()
        {
            var parameter = new FTKB._c1ec_.FTParameterBool("active", "active", false);
            var option = new FTParameterBoolOption("active", parameter);

            Assert.False(option.Value);
            option.Value = true;
            Assert.True(parameter._f3e09_);

            // The option reads the parameter, so a change made on the component shows at once.
            parameter._f3e09_ = false;
            Assert.False(option.Value);
        }

        [Fact]
        public void ATextOptionWritesThroughToItsParameter()
        {
            var parameter = new FTKB._c1ec_.FTParameterString("label", "label", "old");
            var option = new FTParameterStringOption("label", parameter);

            Assert.Equal("old", option.Value);
            option.Value = "new";
            Assert.Equal("new", parameter._f3e1e_);
        }

        [Fact]
        public void AnOptionWithoutAParameterKeepsItsOwnValue()
        {
            var option = new FTParameterBoolOption("free", null);
            option.Value = true;
            Assert.True(option.Value);
            Assert.Null(option.Parameter);
        }
    }
}
