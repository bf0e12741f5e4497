/*
 * A DataGridView check box cell that can be switched off. When it is disabled, it paints its own
 * background, its border and a greyed check glyph, and it reports itself read-only. When it is
 * enabled, painting is left entirely to the base check box cell. The nested column type sets an
 * instance of this cell as its template, so the column's new rows get this cell type. New cells
 * start disabled and all take the same static style object.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GalriVia
{
    public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
    {
        /// <summary>
        /// Every new cell is given False as its Style. It is one static object, so the colours the
        /// constructor writes into it apply to every cell that uses it. True is not used by the
        /// code here.
        /// </summary>
        public static DataGridViewCellStyle False = new DataGridViewCellStyle();
        public static DataGridViewCellStyle True = new DataGridViewCellStyle();


        /// <summary>
        /// The constructor sets this to false, so a cell stays disabled until Enabled is set to
        /// true.
        /// </summary>
        private bool _checkBoxEnabled;

        public bool Enabled
        {
            get
            {
                return this._checkBoxEnabled;
            }
            set
            {
                this._checkBoxEnabled = value;
            }
        }
        /// <summary>
        /// A disabled cell is read-only too, so a click does not tick the box it draws as unavailable.
        /// </summary>
        public override bool ReadOnly
        {
            get { return base.ReadOnly || !this._checkBoxEnabled; }
            set { base.ReadOnly = value; }
        }
        public override object Clone()
        {
            var dataGridViewDisableButtonCell = (DataGridViewDisableCheckBoxCell)base.Clone();
            // The base Clone creates the copy without this derived flag, which the copy's
            // constructor sets to false. Without this line, every cell cloned from an enabled
            // template would come out disabled.
            dataGridViewDisableButtonCell.Enabled = this.Enabled;
            return dataGridViewDisableButtonCell;
        }
        /// <summary>
        /// Default colors for everything
        /// </summary>
        public DataGridViewDisableCheckBoxCell()
            : base()
        {
            _checkBoxEnabled = false;

            // Style refers to the same shared object, so the colour assignments that follow still
            // reach this cell. The selection colours match the normal colours, so selecting a
            // disabled cell does not change how it looks.
            this.Style = DataGridViewDisableCheckBoxCell.False;
            DataGridViewDisableCheckBoxCell.False.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            DataGridViewDisableCheckBoxCell.False.SelectionForeColor = Color.FromKnownColor(KnownColor.WindowText);
            DataGridViewDisableCheckBoxCell.False.SelectionBackColor = Color.FromKnownColor(KnownColor.ControlLight);
            DataGridViewDisableCheckBoxCell.False.SelectionForeColor = Color.FromKnownColor(KnownColor.WindowText);
        }
        /// <summary>
        /// Paint check box cell as unavailable during no interaction
        /// </summary>
        protected override void
        Paint(System.Drawing.Graphics graphics,
          System.Drawing.Rectangle clipBounds,
          System.Drawing.Rectangle cellBounds,
          int rowIndex,
            DataGridViewElementStates elementState,
          object value,
          object formattedValue,
          string errorText,
            DataGridViewCellStyle cellStyle,
        DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
        {
            // The disabled branch paints only the background, the border and the glyph. Other
            // requested paint parts, such as focus or the error icon, are not drawn.
            if (!_checkBoxEnabled)
            {
                if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                {
                    SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
                    graphics.FillRectangle(cellBackground, cellBounds);
                    cellBackground.Dispose();
                }
                if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                {
                    PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
                }

                // A null value is drawn unchecked. Any other value is unboxed as bool, so a value
                // of another type throws here.
                System.Windows.Forms.VisualStyles.CheckBoxState state = (value != null && (bool)value ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                Size size = CheckBoxRenderer.GetGlyphSize(graphics, state);
                Point checkBoxLocation = new Point(cellBounds.Location.X, cellBounds.Location.Y);
                // Centres the glyph. For example, with a cell 60 wide and a glyph 13 wide, the
                // glyph starts at X + 23.
                checkBoxLocation.X += (cellBounds.Width - size.Width) / 2;
                checkBoxLocation.Y += (cellBounds.Height - size.Height) / 2;

                // The glyph is drawn only when the cell is more than 4 pixels wider than the
                // glyph. A 13-pixel glyph therefore needs a cell at least 18 wide.
                if (size.Width + 4 < cellBounds.Width)
                {
                    CheckBoxRenderer.DrawCheckBox(graphics, checkBoxLocation, state);
                }
            }
            else
                base.Paint(graphics, clipBounds, cellBounds,
               rowIndex, elementState, value, formattedValue,
               errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        /// <summary>
        /// Adjust cell column to use the disabled checkbox cell type.
        /// </summary>
        public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
        {
            /// <summary>
            /// Creates cell associated with column
            /// </summary>
            public DataGridViewDisableCheckBoxColumn()
            {
                CellTemplate = new DataGridViewDisableCheckBoxCell();
            }
        }
    }
}
