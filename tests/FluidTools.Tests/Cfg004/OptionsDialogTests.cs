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
    }
}
