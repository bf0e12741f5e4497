using ValdeVan.Common;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// Custom cells for data grid that draw a line style list box cell.
    /// </summary>
    public class DataGridViewLineStyleListBoxCell : DataGridViewComboBoxCell
    {
        /// <summary>
        /// Overried clone to complete the inherited type.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The cast makes a wrong type from the base clone throw at once rather than later.
            return (DataGridViewLineStyleListBoxCell)base.Clone();
        }

        /// <summary>
        /// Gets the value scaled by dpi_scale.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="dpi_scale"></param>
        /// <returns></returns>
        private static int scale(double x, double dpi_scale) => (int)(x * dpi_scale);
        
        /// <summary>
        /// callback from cell layout operation;
        /// prepares the DataGridViewComboBoxEditingControl with special graphics:
        /// entries starting with "Width" are drawn as lines of that width with a label,
        /// other line style codes are drawn as sample lines.
        /// Strings starting with "~" are drawn as translated text.
        /// </summary>
        public static void EditingControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Owner-draw handler meant only for the grid's own combo editing control; any other
            // sender is left to draw itself.
            if (sender.GetType() != typeof(DataGridViewComboBoxEditingControl))
                return;

            var graphics = e.Graphics;

            // Never below 1, so low-DPI surfaces keep the 96 DPI layout; at 144 DPI this is 1.5
            // and a 28 pixel offset becomes 42.
            double dpi_scale = Math.Max(1, e.Graphics.DpiX / 96.0f);

            Rectangle rect = e.Bounds;
            rect.Inflate(-1, -1);
            Brush whiteBrush = Brushes.White;
            graphics.FillRectangle(whiteBrush, e.Bounds);
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                Pen pen = new Pen(Color.FromKnownColor(KnownColor.MenuHighlight));
                graphics.DrawRectangle(pen, rect);
                pen.Dispose();
            }

            string d;
            // An index of -1 or out of range falls back to an empty string, which is then drawn as
            // a standard line by the parse default.
            try { d = ((ComboBox)sender).Items[e.Index].ToString(); }
            catch { d = ""; }
            if (d.StartsWith("~"))
            {
                int y_pos = e.Bounds.Y + ((ComboBox)sender).Height / 2 - scale(2, dpi_scale);
                TextRenderer.DrawText(e.Graphics, SharedResources.TransProg(d), e.Font, new Point(e.Bounds.X + 2, y_pos), ((ComboBox)sender).ForeColor, TextFormatFlags.VerticalCenter);
            }
            else
            {
                // One pixel above the bounds so the centre line matches the line drawn in the
                // closed cell.
                int top = e.Bounds.Top - 1;
                if (d.StartsWith("Width"))
                {
                    // Should not need to multiply - but Drawing seems to reduce line width, so we have to scale up to see the right thing...
                    float w = float.Parse(d.Substring(5)) * 2;
                    // The pen is doubled here too, but unlike the cell painter there is no floor
                    // at 1, so entries such as "Width0" give a zero-width pen.
                    Pen pen2 = w == 1 ? new Pen(((ComboBox)sender).ForeColor) : new Pen(((ComboBox)sender).ForeColor, w);
                    graphics.DrawLine(pen2, e.Bounds.X + scale(28, dpi_scale), top + ((ComboBox)sender).Height / 2, ((ComboBox)sender).Width - scale(4, dpi_scale), top + ((ComboBox)sender).Height / 2);
                    // The label is the number after "Width" divided by 6, to two places: "Width3"
                    // shows 0.5 and "Width9" shows 1.5.
                    double labelval = Math.Round(float.Parse(d.Substring(5)) / 6, 2);
                    var format = new StringFormat();
                    format.LineAlignment = StringAlignment.Center;
                    graphics.DrawString(labelval.ToString(), e.Font, new SolidBrush(((ComboBox)sender).ForeColor), e.Bounds.X + scale(2, dpi_scale), top + ((ComboBox)sender).Height / 2, format);
                    pen2.Dispose();
                }
                else
                {
                    // A code that does not parse falls back to the standard line, so unknown
                    // entries still show a sample.
                    var pen = SharedResources.GetPen(1, ((ComboBox)sender).ForeColor, 1, LineStyleCode.Parse(d, LineStyle.STY_STDLINE));
                    graphics.DrawLine(pen, e.Bounds.X + scale(4, dpi_scale), top + ((ComboBox)sender).Height / 2, ((ComboBox)sender).Width - scale(4, dpi_scale), top + ((ComboBox)sender).Height / 2);
                }
            }
        }

        /// <summary>
        /// Custom painting: Override paint method to draw line sample for normal cell display.
        /// </summary>
        protected override void Paint(Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            double dpi_scale = Math.Max(1, graphics.DpiX / 96.0f);
            // Content background is left out so the base class does not paint the item text behind
            // the sample drawn below.
            paintParts = paintParts & ~DataGridViewPaintParts.ContentBackground;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Cells 16 pixels wide or narrower show only the base drawing, as the sample would
            // leave no room for the drop-down button.
            if (cellBounds.Width > 16)
            {
                try
                {
                    // A content area that starts past half its own width means the drop-down
                    // button sits on the left, so both ends of the line move right by the same
                    // scaled 20 pixels.
                    bool rightjustify = this.ContentBounds.X > this.ContentBounds.Width / 2;
                    string d = this.Value.ToString();
                    if (d.StartsWith("~"))
                    {
                        int y_pos = cellBounds.Y + cellBounds.Height / 2;
                        TextRenderer.DrawText(graphics, SharedResources.TransProg(d), cellStyle.Font, new Point(cellBounds.X + this.ContentBounds.X + 2, y_pos), cellStyle.ForeColor, TextFormatFlags.VerticalCenter);
                    }
                    else
                    {
                        int xseg1 = cellBounds.X + scale(4, dpi_scale);
                        int yseg = cellBounds.Y + cellBounds.Height / 2;
                        // Stops 24 scaled pixels short of the right edge to leave room for the
                        // drop-down button.
                        int xseg2 = cellBounds.X + cellBounds.Width - scale(24, dpi_scale);
                        int yseg2 = cellBounds.Y + cellBounds.Height / 2;
                        if (rightjustify)
                        {
                            xseg1 += scale(20, dpi_scale);
                            xseg2 += scale(20, dpi_scale);
                        }
                        if (d.StartsWith("Width"))
                        {
                            float w = float.Parse(d.Substring(5)) * 2;
                            // Values under half a unit would give a pen thinner than one pixel; it
                            // is held at 1 so the line stays visible.
                            if (w < 1)
                                w = 1;
                            Pen pen2 = w == 1 ? new Pen(cellStyle.ForeColor) : new Pen(cellStyle.ForeColor, w);
                            // Starts 24 scaled pixels right of the label drawn at xseg1 so the
                            // number and line do not overlap.
                            graphics.DrawLine(pen2, xseg1 + scale(24, dpi_scale), yseg, xseg2, yseg2);
                            // Same label rule as the drop-down list: "Width3" shows 0.5.
                            double labelval = Math.Round(float.Parse(d.Substring(5)) / 6, 2);
                            var format = new StringFormat();
                            format.LineAlignment = StringAlignment.Center;
                            graphics.DrawString(labelval.ToString(), cellStyle.Font, new SolidBrush(cellStyle.ForeColor), xseg1, yseg, format);
                            pen2.Dispose();
                        }
                        else
                        {
                            var pen = SharedResources.GetPen(1, cellStyle.ForeColor, 1, LineStyleCode.Parse(d, LineStyle.STY_STDLINE));
                            graphics.DrawLine(pen, xseg1, yseg, xseg2, yseg2);
                        }
                    }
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
        public class DataGridViewLineStyleListBoxColumn : DataGridViewComboBoxColumn
        {
            /// <summary>
            /// Register this cell and create the instance of the cell
            /// </summary>
            public DataGridViewLineStyleListBoxColumn()
            {
                CellTemplate = new DataGridViewLineStyleListBoxCell();
            }
        }
    }
}
