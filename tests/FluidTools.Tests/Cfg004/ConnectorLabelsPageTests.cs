using GalriVia;
using ValdeVan.FluidTools.Config.Controls.PropertiesDialog;
using ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages;
using Xunit;

namespace FluidTools.Tests.Cfg004
{
    // The connector labels page of the component properties dialog: one label control per visible connector with label
    // data, written back into the connector's label data on apply.
    public class ConnectorLabelsPageTests
    {
        [Fact]
        public void ALabelledConnectorGetsALabelControlThatWritesBack()
        {
            var circ = new FTCircuit((FTKB)null);
            var comp = circ.CreateTriConComp(FTObject._c2f4_.Electric, 100, 100, FTComponent.ComponentGraphics.TriConStyle.Normal, false, null);
            foreach (FTConnector c in comp.GetAllConnectors())
                c.GraphProps.visible = false;
            FTConnector con = comp.GetAllConnectors()[0];
            con.GraphProps.visible = true;

            // Without label data no connector qualifies, so the page does not apply.
            Assert.Null(ConnectorLabelsPage.Create(null, comp.ID, comp, circ, null, new PropertiesDialogContext(), null, null, null));

            con._f3a98_ = new FTConnector._c1cb_ { _f110e_ = 42 };
            var page = ConnectorLabelsPage.Create(null, comp.ID, comp, circ, null, new PropertiesDialogContext(), null, null, null);
            Assert.NotNull(page);
            // The first connector fills the first slot of the right column; the others stay hidden.
            Assert.True(page.SelectLabelR1.Visible);
            Assert.False(page.SelectLabelR2.Visible);
            Assert.False(page.SelectLabelL1.Visible);

            page.ApplyValuesTo(comp, true);
            Assert.True(con._f3a98_._f3257_);
            Assert.Equal(-1, con._f3a98_._f110e_);  // no link target chosen
        }
    }
}
