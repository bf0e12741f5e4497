using System.Linq;
using System.Windows.Forms;
using GalriVia.Options;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.OptionsDialog;
using Xunit;

namespace FluidTools.Tests.Cfg004
{
    // The program's options dialog (Config/Controls/OptionsDialog, opened by the main window's
    // GlobalOptionsHandling.ShowOptionsDialog): a page's cell edits the dialog's copy of the
    // settings; the program's settings change only when the caller applies that copy.
    [Collection("Table controls")]
    public class OptionsDialogTests
    {
        [Fact]
        public void ACheckBoxOnAPageWritesTheDialogsCopyOfTheSettings()
        {
            var builder = new Page("display") { DisplayName = "display" };
            builder.Body.AddRow().AddCheckBox(FTOptions.ShowDimensionUnit.Ident, "unit");
            var pages = new OptionsPageCollection { new OptionsPage("display") { Xml = builder.CreateXmlNode(false) } };
            bool before = FTOptions.ShowDimensionUnit.Value;

            using (var dialog = new OptionsDialog(FTOptions.All, pages, null))
            {
                dialog.Show();
                dialog.SelectPage(FTOptions.ShowDimensionUnit);
                Application.DoEvents(); // the page view is built through BeginInvoke
                var view = dialog.Controls.Find("_optionsManagementControl", true).OfType<OptionsManagementControl>().Single();
                var cell = (BrineVio.CheckBoxCell)view.GetOptionCell(FTOptions.ShowDimensionUnit.Ident);

                // as a click does (Mono raises CheckStateChanged only when CheckState is set)
                cell.CellControl.CheckState = before ? CheckState.Unchecked : CheckState.Checked;

                Assert.Equal(!before, ((BoolOption)dialog.Options[FTOptions.ShowDimensionUnit.Ident]).Value);
                Assert.Equal(before, FTOptions.ShowDimensionUnit.Value);
            }
        }

        [Fact]
        public void TheConnectorLabelsPageShowsTheCorrespondingComponentsAndTheirCopyButton()
        {
            // A component with an electric connector that carries a label, on a page.
            var circuit = new GalriVia.FTCircuit((GalriVia.FTKB)null);
            var component = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Component);
            var connector = new GalriVia.FTConnector(GalriVia.FTObject.SymbolType.Electric) { LabelInfo = new GalriVia.FTConnector.ConnectorLabelInfo() };
            component.AddConnector(component.GraphProps.AddLayer("default"), connector);
            circuit.Components.Add(component);
            var page = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages.ConnectorLabelsPage.Create(null, component.ID, component, circuit, null,
                new ValdeVan.FluidTools.Config.Controls.PropertiesDialog.PropertiesDialogContext(), null, null, null);
            var pages = new OptionsPageCollection { page };

            using (var dialog = new OptionsDialog(new OptionsCollection(), pages, null))
            {
                dialog.Show();
                dialog.SelectPage(page.Ident);
                Application.DoEvents(); // the page view is built through BeginInvoke
                var view = dialog.Controls.Find("_optionsManagementControl", true).OfType<OptionsManagementControl>().Single();

                Assert.IsType<BrineVio.CustomCell>(view.GetOptionCell(page.CorrespondingComponents.Ident));
                var copy = Assert.IsType<BrineVio.ButtonCell>(view.GetOptionCell(page.CorrespondingComponents.Ident + ".CopySelectedComponentToClipboard"));
                // Nothing is selected in the preview yet.
                Assert.False(copy.CellControl.Enabled);
            }
        }
    }
}
