using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Dlg004
{
    // What the small dialogs hand back to the main window and the drawing window after they close.
    public class DialogResultTests
    {
        private static DialogResult Close(Form dlg, DialogResult result)
        {
            dlg.Shown += (s, e) => dlg.DialogResult = result;
            return dlg.ShowDialog();
        }

        [Fact]
        public void TheCheckedWarningKindsAreTheOnesMarked()
        {
            var results = new FTCircuit.DesignCheckSettings();
            results.duplicated_ids.count = 2;
            results.unresolved_links.count = 1;
            results.unresolved_links.enabled = false;
            results.superimposed_objects.count = 0;
            results.superimposed_objects.enabled = true;

            using (var dlg = new FluidTools.DrawingCheckDialog(results))
            {
                // The user unchecks the first kind found and checks the second.
                var kinds = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<CheckedListBox>(dlg.Controls));
                dlg.Shown += (s, e) => { kinds.SetItemChecked(0, false); kinds.SetItemChecked(1, true); };
                Close(dlg, DialogResult.OK);
            }

            Assert.False(results.duplicated_ids.enabled);
            Assert.True(results.unresolved_links.enabled);
            // A kind that was not found is not offered and keeps its setting.
            Assert.True(results.superimposed_objects.enabled);
        }

        [Fact]
        public void ARenumberStepWritesTheEditedDesignationOnlyWhenItGoesOn()
        {
            foreach (var result in new[] { DialogResult.Ignore, DialogResult.OK })
            {
                var comp = new FTComponent(FTObject.ObjectType.Component) { designation = "1A2" };
                using (var dlg = new FluidTools.RenumberStepDialog("x"))
                {
                    dlg.Setup("1A1", comp, null, null, null, false, false);
                    comp.designation = "1A1";
                    Close(dlg, result);
                }
                Assert.Equal(result == DialogResult.OK ? "1A2" : "1A1", comp.designation);
            }
        }

        [Fact]
        public void TheAttributePropertiesShowThePredefinedNameBesideAUserDefinedOne()
        {
            var provider = new ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider("Item");
            provider.AttributeName = "Weight";
            string shown = null;
            using (var dlg = new ValdeVan.FluidTools.FlexList.Controls.StaticPositionNumbers.ChangeAttributePropertiesDialog(provider, null))
            {
                dlg.Shown += (s, e) => shown = dlg.Controls.Find("textBoxAttributeName", true)[0].Text;
                Close(dlg, DialogResult.Cancel);
            }

            // The box of the predefined attribute names it, not the user-defined attribute in use.
            Assert.Equal("Item", shown);
        }
    }
}
