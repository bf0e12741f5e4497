using System;
using System.Windows.Forms;
using GalriVia;
using System.Drawing;
using System.Drawing.Drawing2D;
using ValdeVan.Common;

namespace GalriVia
{
    /// <summary>
    /// Combo box cell that shows color entries as colored boxes.
    /// </summary>
    public class DataGridViewColorListBoxCell : DataGridViewComboBoxCell
    {
        /// <summary>
        /// callback from cell layout operation;
        /// prepares the DataGridViewComboBoxEditingControl with special graphics:
        /// string like "FF9A1B" is interpreted as a hexadecimal color value
        /// for <see cref="System.Drawing.Color"/> for which a box is drawn with the edges of the combo box.
        /// Strings starting with "~" are drawn as translated text.
        /// </summary>
        public static void EditingControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Owner-draw handler meant only for the grid's own combo editing control; any other
            // sender is left to draw itself.
            if (sender.GetType() != typeof(DataGridViewComboBoxEditingControl))
                return;
            var graphics = e.Graphics;
            Rectangle rect = e.Bounds;
            rect.Inflate(-1, -1);
            Brush whiteBrush = Brushes.White;
            // Clears the whole item first so that a focus frame drawn for a previous state does
            // not remain.
            graphics.FillRectangle(whiteBrush, e.Bounds);
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                Pen pen = new Pen(Color.FromKnownColor(KnownColor.MenuHighlight));
                graphics.DrawRectangle(pen, rect);
                pen.Dispose();
            }
            string txt;
            // An index of -1 (empty control) or out of range falls back to an empty string, for
            // which nothing beyond the background and focus frame is drawn.
            try { txt = ((ComboBox)sender).Items[e.Index].ToString(); }
            catch { txt = ""; }
            if (txt.Length == 0)
                return;
            if (txt.StartsWith("~"))
            {
                int y_pos = e.Bounds.Y + e.Bounds.Height / 2 + 1;
                TextRenderer.DrawText(e.Graphics, SharedResources.TransProg(txt), e.Font, new Point(e.Bounds.X + 2, y_pos), ((ComboBox)sender).ForeColor, TextFormatFlags.VerticalCenter);
                return;
            }
            // The text is read as ARGB in hex, so alpha comes from the leading two digits:
            // "FF9A1B" has no alpha byte and gives a fully transparent colour, "FFFF9A1B" an
            // opaque one.
            var color = System.Drawing.Color.FromArgb(int.Parse(txt, System.Globalization.NumberStyles.HexNumber));
            SolidBrush brush2 = new SolidBrush(color);
            // Insets of 4 left, 3 top and 3 right and 2 bottom keep the swatch inside the focus
            // frame drawn one pixel in from the bounds.
            e.Graphics.FillRectangle(brush2, e.Bounds.X + 4, e.Bounds.Y + 3, e.Bounds.Width - 7, e.Bounds.Height - 5);
            brush2.Dispose();
        }

        /// <summary>
        /// Override paint method to draw colored box for normal cell display.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Content foreground is left out so the base class does not paint the item text behind
            // the colour box drawn below.
            paintParts = paintParts & ~DataGridViewPaintParts.ContentForeground;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Cells 16 pixels wide or narrower show only the base drawing, as the swatch would
            // leave no room for the drop-down button.
            if (cellBounds.Width > 16)
            {
                try
                {
                    // A content area that starts past half its own width means the drop-down
                    // button sits on the left, so the swatch is shifted right to clear it.
                    bool rightjustify = GetContentBounds(rowIndex).X > GetContentBounds(rowIndex).Width / 2;
                    // Reads the value argument, so the ~ check and the colour parse use the same
                    // text.
                    string codestr = value.ToString();
                    if (codestr.StartsWith("~"))
                    {
                        int y_pos = cellBounds.Y + cellBounds.Height / 2;
                        TextRenderer.DrawText(graphics, SharedResources.TransProg(codestr), cellStyle.Font, new Point(cellBounds.X + GetContentBounds(rowIndex).X + 2, y_pos), cellStyle.ForeColor, TextFormatFlags.VerticalCenter);
                        return;
                    }
                    var color = System.Drawing.Color.FromArgb(int.Parse(codestr, System.Globalization.NumberStyles.HexNumber));
                    SolidBrush brush = new SolidBrush(color);
                    int yOffset = cellBounds.Y;
                    if (rightjustify)
                        graphics.FillRectangle(brush, cellBounds.X + (int)(20 * SharedResources.dpi_scale), yOffset + 4, cellBounds.Width - (int)(20 * SharedResources.dpi_scale) - 4, cellBounds.Height - 8);
                    else
                        graphics.FillRectangle(brush, cellBounds.X + 4, yOffset + 4, cellBounds.Width - (int)(20 * SharedResources.dpi_scale) - 4, cellBounds.Height - 8);
                    brush.Dispose();
                }
                catch
                {
                    // Misbehaving list entries are not drawn.
                }
            }
        }

        /// <summary>
        /// Need to create an instance of this column; assign parameters in list
        /// </summary>
        public class DataGridViewColorListBoxColumn : DataGridViewComboBoxColumn
        {
            /// <summary>
            /// Register this cell and create the instance of the cell
            /// </summary>
            public DataGridViewColorListBoxColumn()
            {
                // Every new row in this column copies this template, so the owner-drawn cell type
                // comes from here.
                this.CellTemplate = new GalriVia.DataGridViewColorListBoxCell();
            }
        }

        /// <summary>
        /// Overried clone to complete the inherited type.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The cast makes a wrong type from the base clone throw at once rather than later.
            return (DataGridViewColorListBoxCell)base.Clone();
        }
    }
}
