using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.Export
{
    // The parts list grid of a drawing window (PartsListCtrl.PartsListControl): its rows sorted by a column, and a cell
    // edited in the grid, after which the window's refresh calls Setup again.
    public class PartsListCtrlTests
    {
        static string Example([CallerFilePath] string here = "") { return Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "001_ValdeVan", "examples", "lamp-circuit.circ"); }

        [Fact]
        public void NumericSortOrdersByTheNumberNotItsText()
        {
            // The rows as Setup sorts them before they enter the grid (Mono's grid sort raises no SortCompare).
            var rows = new[] { "Pos 10", "Pos 9", "Pos 100" }.Select(v => { var r = new DataGridViewRow(); r.Cells.Add(new DataGridViewTextBoxCell { Value = v }); return r; }).ToList();
            rows.Sort(new PartsListCtrl.PartsListControl.MyRowComparer(0, false, true));
            Assert.Equal(new[] { "Pos 9", "Pos 10", "Pos 100" }, rows.Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void AnEditedPositionNumberNotLocalisedLeavesTheGridUnlocked()
        {
            // Static position numbers (kept by renumbering) share the column "Nr" with the attribute "Pos" of 1S1 through
            // the list's translation table; the user types a new number for 1G1 and answers No to localising it.
            FTCircuit circ = new XMLInOut(null).ReadCircuitFile(Example(), null);
            var prj = new FTProject(new FTTreeNode(null));
            prj.AddCircuitToTree(circ);
            prj.StaticPosNo = new global::ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider(FTConst.PosNo) { EvaluatePosNo = true };
            foreach (FTComponent c in circ.Components.Where(c => c.designation != null))
            {
                c.SetAttribute(c.designation == "1S1" ? "Pos" : FTConst.PosNo, "1", "");
                c._f9de_ = 1;
            }
            circ.export_table = FTCircuit.BuildExportTable(circ.Components, circ, prj, circ.DrawingLayers.Layers, circ.DrawingLayers._f1b44_, null);
            var settings = new FTCircuit.PartsListConfiguration { connected_drawings = FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs, attrib_list = new List<string> { "Pos", FTConst.PosNo } };
            var names = new SharedResources.LanguageTable();
            names.ReverseLookup["Pos"] = names.ReverseLookup[FTConst.PosNo] = "Nr";
            PartsListCtrl.PartsListControl list = null;
            using (list = new PartsListCtrl.PartsListControl(null, () => { }, (c, force) => list.Setup(settings, c, prj, null, names), null, null, null, null, null, null, "", 0, null, null))
            using (var no = new Timer { Interval = 100 })
            {
                list.Setup(settings, circ, prj, null, names);
                no.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = DialogResult.No; };
                no.Start();
                DataGridView grid = list.Controls.OfType<DataGridView>().Single();
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "7";
                grid.EndEdit();
                // A grid left locked is not rebuilt: Setup gives 0 rows.
                Assert.Equal(3, list.Setup(settings, circ, prj, null, names));
            }
        }
    }
}
