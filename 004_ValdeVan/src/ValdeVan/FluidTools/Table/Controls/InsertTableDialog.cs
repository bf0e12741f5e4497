using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.Table.Controls
{
    /// <summary>
    /// Asks for the size of a new table (columns and rows) when the table tool places one;
    /// CreateTable gives the empty table of that size. A location with X = int.MinValue means
    /// "centred on the owner".
    /// </summary>
    public class InsertTableDialog : Form
    {
        private readonly NumericUpDown numericColumns;
        private readonly NumericUpDown numericRows;

        public InsertTableDialog(Point location, int columns, int rows)
        {
            Text = "~InsertTable";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            if (location.X == int.MinValue || location.Y == int.MinValue)
            {
                StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                Location = location;
            }

            var labelColumns = new Label { Text = "~LabelNumberOfColumns", AutoSize = true, Location = new Point(12, 16) };
            numericColumns = new NumericUpDown { Minimum = 1, Maximum = 100, Location = new Point(170, 12), Width = 70, Name = "numericColumns" };
            var labelRows = new Label { Text = "~LabelNumberOfRows", AutoSize = true, Location = new Point(12, 46) };
            numericRows = new NumericUpDown { Minimum = 1, Maximum = 500, Location = new Point(170, 42), Width = 70, Name = "numericRows" };
            var ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(84, 80) };
            var cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(165, 80) };
            Controls.AddRange(new Control[] { labelColumns, numericColumns, labelRows, numericRows, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(252, 114);

            Columns = columns;
            Rows = rows;
            SharedResources.TranslateControls(this);
        }

        /// <summary>Number of columns (kept within 1 .. 100).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Columns
        {
            get => (int)numericColumns.Value;
            set => numericColumns.Value = Math.Max(numericColumns.Minimum, Math.Min(numericColumns.Maximum, value));
        }

        /// <summary>Number of rows (kept within 1 .. 500).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Rows
        {
            get => (int)numericRows.Value;
            set => numericRows.Value = Math.Max(numericRows.Minimum, Math.Min(numericRows.Maximum, value));
        }

        /// <summary>A new empty table with the chosen number of rows and columns.</summary>
        public Table2D CreateTable() => new Table2D(Rows, Columns);
    }
}
