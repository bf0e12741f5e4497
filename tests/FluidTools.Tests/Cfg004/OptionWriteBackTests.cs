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
            var parameter = new FTKB.KBClass.FTParameterBool("active", "active", false);
            var option = new FTParameterBoolOption("active", parameter);

            Assert.False(option.Value);
            option.Value = true;
            Assert.True(parameter.bool_val);

            // The option reads the parameter, so a change made on the component shows at once.
            parameter.bool_val = false;
            Assert.False(option.Value);
        }

        [Fact]
        public void ATextOptionWritesThroughToItsParameter()
        {
            var parameter = new FTKB.KBClass.FTParameterString("label", "label", "old");
            var option = new FTParameterStringOption("label", parameter);

            Assert.Equal("old", option.Value);
            option.Value = "new";
            Assert.Equal("new", parameter.string_val);
        }

        [Fact]
        public void AnOptionWithoutAParameterKeepsItsOwnValue()
        {
            var option = new FTParameterBoolOption("free", null);
            option.Value = true;
            Assert.True(option.Value);
            Assert.Null(option.Parameter);
        }

        [Fact]
        public void ANumberWithAUnitThatEndsInAnotherUnitIsTakenInThatUnit()
        {
            var parameter = new FTKB.KBClass.FTParameterReal("time", "time", 1, 0, 1000);
            parameter.unit = FTKB.KBClass.ParameterUnit.GetParameterUnit("s");
            parameter.mo_unit = FTKB.KBClass.ParameterUnit.GetParameterUnit("s");
            var option = new FTParameterRealOption("time", parameter);

            Assert.True(option.SetNewValue("500ms"));
            Assert.Equal("ms", option.Unit);
            Assert.Equal(0.5, parameter.GetValue("s"), 6);
        }

        [Fact]
        public void TheExternalLoadPageKeepsAFrictionThatMatchesNoMaterial()
        {
            var component = new FTComponent(FTObject.ObjectType.Component);
            component._f34d1_.Parameter = new System.Collections.Generic.Dictionary<string, FTKB.KBClass.FTParameter> {
                { "mu_B_ext", new FTKB.KBClass.FTParameterReal("mu_B_ext", "mu_B_ext", 0.2, 0, 2) },
                { "mu_M_ext", new FTKB.KBClass.FTParameterReal("mu_M_ext", "mu_M_ext", 0.15, 0, 2) } };
            // 0.2 / 0.15 is a material of the page, so the page opens in material mode.
            var page = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages.CylinderExternalLoadPage.Create(null, component);

            // The friction is changed elsewhere (e.g. the parameters page) to a value of no material; the page is refreshed.
            component._f34d1_._f1641_("mu_B_ext").SetValue(0.33);
            page.SetupControl(component);
            page.ApplyValuesTo(component);

            Assert.Equal(0.33, component._f34d1_._f1641_("mu_B_ext").GetMoUnitValue(), 6);
            Assert.Equal(0.15, component._f34d1_._f1641_("mu_M_ext").GetMoUnitValue(), 6);
        }

        // VoltageProfilePage.Create gives no page in this version; the page is built through its constructor.
        class VoltageProfile : ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages.VoltageProfilePage
        {
            public VoltageProfile(FTComponent component) : base(null, component) { }
        }

        [Fact]
        public void TheVoltageProfilePageMovesTheSelectedPointToATimeTyped()
        {
            var component = new FTComponent(FTObject.ObjectType.Component);
            var tp = new FTKB.KBClass.FTParameterReal("tp", "tp", 1, 0, 1000) { unit = FTKB.KBClass.ParameterUnit.GetParameterUnit("s") };
            var up = new FTKB.KBClass.FTParameterReal("up", "up", 10, -100, 100) { unit = FTKB.KBClass.ParameterUnit.GetParameterUnit("V") };
            component._f34d1_.Parameter = new System.Collections.Generic.Dictionary<string, FTKB.KBClass.FTParameter> {
                { "tp", tp }, { "up", up }, { "repeat", new FTKB.KBClass.FTParameterBool("repeat", "repeat", false) },
                { "profile_x", new FTKB.KBClass.FTParameterString("profile_x", "profile_x", "{0,2,4}") },
                { "profile_y", new FTKB.KBClass.FTParameterString("profile_y", "profile_y", "{0,5,5}") } };
            var page = new VoltageProfile(component);
            var control = (CompCtrls.VoltageControl)typeof(ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages.VoltageProfilePage)
                .GetField("m_VoltageProfileControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
            var point = control.m_canvas.GetBearPoints()[1];
            point.IsSelected = true;

            // The user types a time into the selected point's time field.
            control.unitValueEditCtrlS.Controls["valueTextBox"].Text = "3";

            Assert.Equal(3, point.X, 6);
        }

        [Fact]
        public void AnEmptyVoltageProfileGivesARangeHoldingTheFlatLineAtZero()
        {
            var component = new FTComponent(FTObject.ObjectType.Component);
            component._f34d1_.Parameter = new System.Collections.Generic.Dictionary<string, FTKB.KBClass.FTParameter> {
                { "tp", new FTKB.KBClass.FTParameterReal("tp", "tp", 1, 0, 1000) { unit = FTKB.KBClass.ParameterUnit.GetParameterUnit("s") } },
                { "up", new FTKB.KBClass.FTParameterReal("up", "up", 10, -100, 100) { unit = FTKB.KBClass.ParameterUnit.GetParameterUnit("V") } },
                { "repeat", new FTKB.KBClass.FTParameterBool("repeat", "repeat", false) },
                { "profile_x", new FTKB.KBClass.FTParameterString("profile_x", "profile_x", "") },
                { "profile_y", new FTKB.KBClass.FTParameterString("profile_y", "profile_y", "") } };
            var page = new VoltageProfile(component);
            var control = (CompCtrls.VoltageControl)typeof(ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages.VoltageProfilePage)
                .GetField("m_VoltageProfileControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);

            Assert.True(control.m_canvas.RangeMaxX > 0);
            Assert.InRange(0.0, control.m_canvas.RangeMinY, control.m_canvas.RangeMaxY);
        }
    }
}
