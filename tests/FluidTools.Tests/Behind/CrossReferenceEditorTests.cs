using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Behind
{
    /// <summary>
    /// Edit > Create cross reference on the pages of the example project, and the editors that a double-click in the
    /// drawing window opens (a cross reference, a table, a Grafcet step), behind the licence check.
    /// </summary>
    public class CrossReferenceEditorTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "CrossReferenceEditorTests");

        // a drawing with a Grafcet step: a component of the Grafcet.Step model with a symbol of its own
        const string Step = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<fluidtools2 creator=\"FluidTools\">\n"
            + "  <section type=\"symbol-graphics\">\n    <symbol ident=\"s\" width=\"30\" height=\"30\">\n      <symbol-layer ident=\"default\">\n"
            + "        <circle cx=\"0\" cy=\"0\" r=\"15\"/>\n      </symbol-layer>\n    </symbol>\n  </section>\n"
            + "  <section type=\"circuit-objects\">\n    <component ident=\"O1\" x1=\"100\" y1=\"100\" width=\"30\" height=\"30\" object-ref=\"Grafcet.Step\" symbol-ref=\"s\">\n"
            + "      <dki-data>\n        <designation value=\"S1\"/>\n      </dki-data>\n    </component>\n  </section>\n</fluidtools2>\n";

        static DrawingView Open(MainFrame f, string file)
        {
            BehindLicence.WaitFor(() => !Application.OpenForms.OfType<ValdeVan.Common.Controls.CancellableProgressDialog>().Any(), 20000);
            bool created;
            DrawingView pg = f.OpenDocument(Path.Combine(Folder, file), out created);
            f.Bounds = Screen.PrimaryScreen.WorkingArea;
            pg.WindowState = FormWindowState.Normal;
            pg.Bounds = pg.Parent.ClientRectangle;
            BehindLicence.WaitFor(() => false, 300);
            pg.Zoom(1.0, false);
            return pg;
        }

        // a user's double-click in the drawing window on the middle of an object: a click, then the second press
        static void DoubleClick(DrawingView pg, FTComponent c)
        {
            double x = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2, y = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2;
            DrawCommandTests.At(pg, x, y);
            foreach (string name in new[] { "OnMouseDown", "OnMouseDoubleClick", "OnMouseUp" })
                DrawCommandTests.Mouse(pg, name, x, y);
            BehindLicence.WaitFor(() => false, 300);
        }

        static FTComponent[] Components(DrawingView pg) { return pg._fdac_.Components.Cast<FTComponent>().ToArray(); }

        // A component selected on each page of the project, Create cross reference makes a cross reference of it with
        // its Reference and Target texts and opens its editor, where the identifier X1 and the page's reference are
        // given; the cross reference of the valve page, opened again by a double-click, shows the lamp page's reference
        // as its target.
        [Fact]
        public void CrossReferencesOnTwoPagesShowEachOther()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            foreach (string name in new[] { "two-pages.prj", "valve-circuit.circ", "lamp-circuit.circ" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples", name), Path.Combine(Folder, name));
            BehindLicence.Run(f =>
            {
                string reference = null;
                long edited = 0;
                BehindLicence.Answer = dlg =>
                {
                    CompCtrls._c1f_ x = dlg as CompCtrls._c1f_;
                    if (x == null)
                        return false;
                    edited = x._f23e_;
                    ((TextBox)x.Controls.Find("_textBoxIdentifierText", true)[0]).Text = "X1";
                    ((TextBox)x.Controls.Find("_textBoxText", true)[0]).Text = reference;
                    ((CheckBox)x.Controls.Find("checkBoxDisplayReferencedText", true)[0]).Checked = true;
                    x.BeginInvoke(new Action(() => ((Button)x.Controls.Find("ButtonOK", true)[0]).PerformClick()));
                    return true;
                };
                foreach (string[] page in new[] { new[] { "valve-circuit.circ", "1V1", "valve" }, new[] { "lamp-circuit.circ", "1H1", "lamp" } })
                {
                    DrawingView pg = Open(f, page[0]);
                    reference = page[2];
                    FTComponent c = Components(pg).Single(k => k.designation == page[1]);
                    DrawCommandTests.At(pg, c.GraphProps.origin.X + c.GraphProps.extent.Width / 2, c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2);
                    BehindLicence.Click(f, "barButtonItemCreateCrossReference");
                    FTComponent xref = Components(pg).Single(k => k.is_cross_reference_object);
                    Assert.Equal(new[] { page[1], "Reference", "Target" }, xref.group_members.Cast<FTComponent>()
                        .Select(k => k.ClassType == FTObject.ObjectType.Text ? k.GraphProps.text_box.LinkNames[0] : k.designation).OrderBy(s => s));
                    Assert.True(BehindLicence.WaitFor(() => edited == xref.ID));
                    Assert.Equal("X1", xref.cross_reference_uri);
                    Assert.Equal(page[2], xref.GetTextComponent().GetAttributeValue("Reference"));
                }
                DrawingView valve = Open(f, "valve-circuit.circ");
                reference = "valve";
                edited = 0;
                FTComponent xref1 = Components(valve).Single(k => k.is_cross_reference_object);
                DoubleClick(valve, xref1.GetTextComponent());
                Assert.True(BehindLicence.WaitFor(() => edited == xref1.ID));
                // (the edit leaves the page with a copy of the cross reference: it is found again)
                Assert.Equal("lamp", Components(valve).Single(k => k.is_cross_reference_object).GetCrossReferenceTextComponent().GetAttributeValue("Target"));
            }, false, Path.Combine(Folder, "two-pages.prj"));
        }

        // Insert table: a press places the table that the insert dialog defines, and its editor opens; a double-click on
        // the table opens the table's editor again, one on a Grafcet step the step's dialog.
        [Fact]
        public void ADoubleClickOpensTheEditorOfATableAndOfAGrafcetStep()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "step.circ"), Step);
            BehindLicence.Run(f =>
            {
                List<string> opened = new List<string>();
                BehindLicence.Answer = dlg =>
                {
                    opened.Add(dlg.GetType().Name);
                    dlg.DialogResult = dlg is ValdeVan.FluidTools.Table.Controls.InsertTableDialog ? DialogResult.OK : DialogResult.Cancel;
                    return true;
                };
                DrawingView pg = Open(f, "step.circ");
                BehindLicence.Click(f, "barButtonItemInsertTable");
                DrawCommandTests.At(pg, 300, 100);
                FTComponent table = Components(pg).Single(k => k.ClassType == FTObject.ObjectType.Table);
                Assert.True(BehindLicence.WaitFor(() => opened.Count == 2));
                Assert.Equal(new[] { "InsertTableDialog", "EditTableDialog" }, opened);
                DoubleClick(pg, table);
                Assert.True(BehindLicence.WaitFor(() => opened.Count == 3));
                Assert.Equal("EditTableDialog", opened[2]);
                DoubleClick(pg, Components(pg).Single(k => k.designation == "S1"));
                Assert.True(BehindLicence.WaitFor(() => opened.Count == 4));
                Assert.Equal("GrafcetStepDialog", opened[3]);
            }, true);
        }
    }
}
