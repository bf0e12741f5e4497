/*
 * Draws one table cell that holds a pin connection as a small schematic symbol with its label and
 * pin texts. Draw picks the "conn-descr" style and chooses one of three symbol routines by the
 * connection's type. It then overlays the selection mark. In the topmost cell of a vertical run of
 * these cells in one column, it also draws a dashed line down to the last cell of the run. All
 * geometry is written for a 45 by 32 reference cell and scaled by the cell's real Width and
 * Height, so the symbol routines and GetRowOffset share the same scale factors. The base
 * AddCellDef is called at the start and again, with the style, at the end.
 */
using ConnectCell = FTTable.PinConnection;
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FTTable
{
    public class ConnectionCell : Cell
    {
        // ***********************************************************************
        // Private members
        const double _height = 32.0;
        /// <summary>
        /// These are the reference cell size. Every coordinate in the drawing methods is given for
        /// a 45-wide, 32-high cell and multiplied by Width / 45 or Height / 32.
        /// </summary>
        const double _width = 45.0;
        /// <summary>
        /// This is the divisor for the font height, and its integer quotient widens the pin text
        /// box. For example, a font height of 10 gives (int)(10 / 3) = 3 extra units.
        /// </summary>
        const double _textHeight = 3.0;

        /// <summary>
        /// The pin connection shown by this cell, set once in the constructor. Its type picks the
        /// symbol, and its label and pin texts are drawn.
        /// </summary>
        ConnectCell conn;

        // ***********************************************************************
        // Public properties
        public ConnectCell Contact
        {
            get { return conn; }
        }

        /// <summary>
        /// Returns the same stored connection as Contact.
        /// </summary>
        public ConnectCell _f67c3_ => conn;

        // ***********************************************************************
        // Constructor
        public ConnectionCell(ConnectCell contact)
        {
            conn = contact;
        }

        // ***********************************************************************
        // Draw contact
        public void DrawContact(Cell.Style style, Color lineColor)
        {
            // A negative style font height falls back to the TextBox default only for deriving
            // textOffset. The TextBox calls below still receive the style's own value.
            double textHeight = style.FontHeight;
            if (textHeight < 0.0)
                textHeight = FTools.FTDrawing.TextBox.FONT_HEIGHT_DEFAULT;

            int textOffset = (int)(textHeight / _textHeight);

            // These are the scale factors from the reference cell. A 90 by 64 cell gives factor 2
            // and offset 2, so x1..x4 become 30, 60, 66, 90 and y1..y3 become 12, 22, 42.
            double factor = Width / _width;
            double x1 = 15.0 * factor;
            double x2 = 30.0 * factor;
            double x3 = 33.0 * factor;
            double x4 = ((double)_width) * factor;
            double offset = (double)(Height / _height);
            double y1 = 6.0 * offset;
            double y2 = 11.0 * offset;
            double y3 = 21.0 * offset;

            double xFirstText = 23.0 * factor;
            double xSecondText = 22.0 * factor;

            // these are the lines that appear in any contact element
            Line(0, y3, x1, y3, 1, DashStyle.Solid, lineColor, 1);
            // The slanted stroke runs from the end of the left lead at (x1, y3) to (x3, y2), past
            // x2 where the right lead starts, so the two horizontal leads are joined only by the
            // slant.
            Line(x1, y3, x3, y2, 1, DashStyle.Solid, lineColor, 1);
            Line(x2, y3, x4, y3, 1, DashStyle.Solid, lineColor, 1);

            // texts - always drawn
            TextBox(0, y1, // position
                    xSecondText, 15.0 * offset, // size
                    Contact.Label, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Left | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);
                    
            // The pin box starts at 23 units, one past the label box's 22-unit width, and is
            // textOffset wider so right-aligned pin text has room.
            TextBox(xFirstText, y1, // position
                    xSecondText + textOffset, 15.0 * offset, // size
                    Contact.FirstPin, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Right | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);
        }

        // ***********************************************************************
        // Draw switch
        public void DrawSwitch(Cell.Style style, Color lineColor)
        {
            double textHeight = style.FontHeight;
            if (textHeight < 0.0)
                textHeight = FTools.FTDrawing.TextBox.FONT_HEIGHT_DEFAULT;

            int textOffset = (int)(textHeight / _textHeight);

            double factor = Width / _width;
            double x1 = 15.0 * factor;
            double x2 = 30.0 * factor;
            double x3 = 33.0 * factor;
            double x4 = ((double)_width) * factor;
            double offset = (double)(Height / _height);
            // Scaling is the same as in DrawContact, but the leads lie on y2 (18 units), the slant
            // goes from (x1, y2) to (x3, y3), and a short stroke at x2 drops from y2 to y4.
            double y1 = 3  * offset;
            double y2 = 18.0 * offset;
            double y3 = 28.0 * offset;
            double y4 = 29.0 * offset;

            double xFirstText = 23.0 * factor;
            double xSecondText = 22.0 * factor;

            // these are the lines that appear in any switch element
            Line(0, y2, x1, y2, 1, DashStyle.Solid, lineColor, 1);
            Line(x1, y2, x3, y3, 1, DashStyle.Solid, lineColor, 1);
            Line(x2, y2, x4, y2, 1, DashStyle.Solid, lineColor, 1);
            // This vertical stroke at the start of the right lead reaches one reference unit past
            // the slant's end (29 versus 28).
            Line(x2, y2, x2, y4, 1, DashStyle.Solid, lineColor, 1);

            // texts - always drawn
            TextBox(0, y1, // position
                    xSecondText, 15.0 * offset, // size
                    Contact.Label, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Left | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);

            TextBox(xFirstText, y1, // position
                    xSecondText + textOffset, 15.0 * offset, // size
                    Contact.FirstPin, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Right | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);
        }

        // ***********************************************************************
        // Draw detail block
        public void DrawDetailBlock(Cell.Style style, Color lineColor)
        {
            double textHeight = style.FontHeight;
            if (textHeight < 0.0)
                textHeight = FTools.FTDrawing.TextBox.FONT_HEIGHT_DEFAULT;

            int textOffset = (int)(textHeight / _textHeight);

            double factor = Width / _width;
            double x1 = 15.0 * factor;
            double x2 = 30.0 * factor;
            double x3 = 33.0 * factor;
            double x4 = ((double)_width) * factor;
            double offset = (double)(Height / _height);
            // The detail block has two right-hand levels. The left lead and the lower right lead
            // lie on y4 (30), the upper right lead lies on y1 (15) with a stub down to y3, and the
            // slant goes from (x1, y4) to (x3, y2).
            double y1 = 15.0 * offset;
            double y2 = 20.0 * offset;
            double y3 = 25.0 * offset;
            double y4 = 30.0 * offset;

            double xFirstText = 23.0 * factor;
            double xSecondText = 22.0 * factor;

            // these are the lines that appear in any switch element
            Line(0, y4, x1, y4, 1, DashStyle.Solid, lineColor, 1);
            Line(x1, y4, x3, y2, 1, DashStyle.Solid, lineColor, 1);
            Line(x2, y1, x4, y1, 1, DashStyle.Solid, lineColor, 1);
            Line(x2, y1, x2, y3, 1, DashStyle.Solid, lineColor, 1);
            Line(x2, y4, x4, y4, 1, DashStyle.Solid, lineColor, 1);

            // texts - always drawn
            TextBox(0, y1, // position
                    xSecondText, 15.0 * offset, // size
                    Contact.Label, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Left | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);

            // Two pin texts are stacked on the right: FirstPin sits in the band starting at y = 0
            // and SecondPin in the band starting at y1. The label is left-aligned in the lower
            // band.
            TextBox(xFirstText, 0, // position
                    xSecondText + textOffset, 15.0 * offset, // size
                    Contact.FirstPin, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Right | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);

            TextBox(xFirstText, y1, // position
                    xSecondText + textOffset, 15.0 * offset, // size
                    Contact.SecondPin, style.FontName, style.FontHeight, style.FontStyle,
                    FTools.FTDrawing.TextBox.Alignment.Right | FTools.FTDrawing.TextBox.Alignment.Bottom, style.Clip, style.FontColor, style.FillColor,
                    2, true, false, null, "", null, null);
        }

        // ***********************************************************************
        // Return row offset
        private double GetRowOffset()
        {
            // Gives the y, inside this cell, where the dashed run line attaches for the symbol
            // type, scaled by Height / 32. Contact, Break and Changeover map to 16 5/6, 22 1/6 and
            // 25 5/6 units, and any other type gives 0. For example, a 64-high Changeover cell
            // gives 51.67.
            double offset = (double)(Height / _height);

            // the size depends on the contact type
            double retVal = 0;
            if (Contact.ConnectionType == ConnectCell.Type.Contact)
            {
                retVal = 16.0 + 5.0 / 6;
            }
            else if (Contact.ConnectionType == ConnectCell.Type.Break)
            {
                retVal = 22.0 + 1.0 / 6;
            }
            else if (Contact.ConnectionType == ConnectCell.Type.Changeover)
            {
                retVal = 25.0 + 5.0 / 6;
            }

            return retVal * offset;
        }

        // ***********************************************************************
        // Draw
        public override void Draw()
        {
            // add "no components" as default
            // call base function
            AddCellDef();

            // select the correct element style
            Cell.Style elementStyle = Document.GetStyle("conn-descr");
            // A missing style is replaced by an empty-named one so drawing continues. A
            // transparent font colour is forced to black so the texts stay visible.
            if (elementStyle == null)
                elementStyle = new Cell.Style("");
            if (elementStyle.FontColor == System.Drawing.Color.Transparent)
                elementStyle.FontColor = Color.Black;

            // get the correct colors
            Color lineColor = elementStyle.GridColor != System.Drawing.Color.Transparent ? elementStyle.GridColor : Color.Black;

            // draw the cell
            if (Contact.ConnectionType == ConnectCell.Type.Contact)
                DrawContact(elementStyle, lineColor);
            else if (Contact.ConnectionType == ConnectCell.Type.Break)
                DrawSwitch(elementStyle, lineColor);
            else if (Contact.ConnectionType == ConnectCell.Type.Changeover)
                DrawDetailBlock(elementStyle, lineColor);

            // draw the selection marking
            if ((!FTools.FTDrawing.AppliedA9 && (Selected || RubberMarked)) ||
                (FTools.FTDrawing.AppliedA9 && !Selected && RubberMarked) ||
                (FTools.FTDrawing.AppliedA9 && Selected && !RubberMarked))
            {
                // set the color of the mark
                Color markingColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);

                // The mark is drawn when AppliedA9 is off and the cell is selected or
                // rubber-marked. When AppliedA9 is on, it is drawn only if exactly one of the two
                // holds. It is a half-transparent grey rectangle over the whole cell.
                Rectangle(0, 0, Width, Height,
                    DashStyle.Solid, System.Drawing.Color.Transparent, markingColor, 2);
            }

            Table doc = Document;
            // Only the topmost cell of a vertical run of connection cells enters this block, so
            // the dashed line for the whole run is drawn once.
            if ((Row == 0) || (!(doc.GetCell(Row - 1, Column) is ConnectionCell)))
            {
                // draw a long line from the top of the table to the bottom for the first element
                double lineStart = GetRowOffset();

                // look for all the following cells and create a long table like connection
                double lineEnd = Height;
                // lineEnd starts at this cell's height and gains each following cell's height. The
                // loop stops at the first row in this column that is not a connection cell, or at
                // the end of the table.
                double lastCellHeight = 0;
                int iRow;
                for (iRow = Row + 1; iRow < Document.Rows; iRow++)
                {
                    Cell thisEl = doc.GetCell(iRow, Column);

                    if (!(thisEl is ConnectionCell))
                        break;

                    // Each following cell contributes its own Height, so runs with mixed row
                    // heights are measured correctly.
                    lastCellHeight = thisEl.Height;

                    lineEnd += lastCellHeight;
                }

                // go back to last element
                lineEnd -= lastCellHeight;
                // The loop leaves iRow one past the run's last cell, so stepping back selects it.
                // Its height is then replaced by its own attach offset. For example, three 32-high
                // Contact cells give 96 - 32 + 16.83 = 80.83, starting from 16.83. With no
                // following cell, iRow equals Row and no line is drawn.
                iRow--;

                // and draw line only if we find more than the last item
                // just draw the line, if the previous statment was true
                if (iRow != Row)
                {
                    // add item
                    lineEnd += ((ConnectionCell)doc.GetCell(iRow, Column)).GetRowOffset();

                    // The joining line runs dashed down the horizontal centre of the column.
                    Line(Width / 2, lineStart, Width / 2, lineEnd,
                         1, DashStyle.Dash, lineColor, 1);
                }

                // done
            }
                        

            AddCellDef(elementStyle);
        }
    }
}
