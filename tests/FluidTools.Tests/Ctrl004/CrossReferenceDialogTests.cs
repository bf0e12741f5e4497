using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Ctrl004
{
    // The cross-reference dialog (CompCtrls._c1f_, opened by the main window for a cross-reference text): a text linked
    // to its target's location stores the link "<target>.~RefLocation" (the page reference key the text-link refresh
    // knows), and the dialog reads the same link back.
    [Collection("Table controls")]
    public class CrossReferenceDialogTests
    {
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static CompCtrls._c1f_ Open(FTCircuit page, FTComponent xref, Form owner)
        {
            var dlg = new CompCtrls._c1f_(page, null, xref.ID, owner, (c, f) => { }, c => new FTComponent[0], c => { }, f => { });
            dlg.SetupDialog();
            dlg.Show(owner);
            Application.DoEvents();
            return dlg;
        }

        [Fact]
        public void LinkToTheTargetsLocationIsStoredAndReadBack()
        {
            var page = new FTCircuit((FTKB)null);
            var target = new FTComponent(FTObject.ObjectType.Component) { designation = "K1" };
            page.Components.Add(target);
            var xref = new FTComponent(FTObject.ObjectType.Text) { is_cross_reference_object = true };
            xref.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new[] { "" },
                FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black,
                FTComponent.ComponentGraphics.TextAlignHor.Left, FTComponent.ComponentGraphics.TextAlignVer.Top,
                FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
            page.Components.Add(xref);

            using (var owner = new Form())
            {
                owner.Show();
                var dlg = Open(page, xref, owner);
                Find<TextBox>(dlg, "_textBoxIdentifierText").Text = "K1";
                Find<CheckBox>(dlg, "checkBoxIsLink").Checked = true;
                Find<RadioButton>(dlg, "radioButtonDisplayTargetLocation").Checked = true;
                dlg.ButtonApply.PerformClick();
                dlg.Close();

                Assert.Equal(new[] { "K1" + FTConst.DotRefLocation }, xref.GraphProps.text_box.labels);

                dlg = Open(page, xref, owner);
                Assert.Equal("K1", Find<TextBox>(dlg, "_textBoxIdentifierText").Text);
                Assert.True(Find<CheckBox>(dlg, "checkBoxIsLink").Checked);
                Assert.True(Find<RadioButton>(dlg, "radioButtonDisplayTargetLocation").Checked);
                dlg.Close();
            }
        }
    }
}
