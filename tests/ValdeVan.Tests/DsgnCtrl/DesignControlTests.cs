using System.Windows.Forms;
using DsgnCtrl;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.DsgnCtrl
{
    // The designation format grid: its aspect column offers the aspects, and its first, empty item takes typed text.
    public class DesignControlTests
    {
        // A text typed in the aspect cell after choosing the empty item is kept as that item and is the cell's value.
        [Fact]
        public void AspectCellTakesTypedText()
        {
            using (Form form = new Form())
            {
                DesignControl ctrl = new DesignControl(new FTProject(new FTTreeNode(null)));
                form.Controls.Add(ctrl);
                form.Show();
                DataGridView grid = (DataGridView)ctrl.Controls["dgvDesign"];
                DataGridViewComboBoxCell aspect = (DataGridViewComboBoxCell)grid.Rows[0].Cells[1];
                Assert.Equal("Komponente", aspect.Value);

                grid.CurrentCell = aspect;
                grid.BeginEdit(false);
                ComboBox box = (ComboBox)grid.EditingControl;
                box.SelectedIndex = 0;
                box.Text = "Funktion";
                Assert.True(grid.EndEdit());

                Assert.Equal("Funktion", aspect.Value);
                Assert.Equal("Funktion", aspect.Items[0]);
            }
        }
    }
}
