/*
 * Wraps a TextBox description as a table cell and draws it. Nearly every property passes straight
 * through to the TextBox held by the cell, which the constructor fills with neutral values. Draw
 * treats those neutral values as unset: wherever the TextBox still holds one, the cell's style
 * supplies the value instead. It then draws the fill rectangle, the text and the selection mark
 * over the cell. Each instance also takes a sequence number from a counter shared by all
 * instances.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FTTable
{
    public class TextBoxCell : Cell
    {
        // ***********************************************************************
        // Private members
        private static int cCounter = 0;
        /// <summary>
        /// This instance's number from the shared cCounter, taken at construction, so the first
        /// cell created gets 1.
        /// </summary>
        private int cLocalCounter = 0;

        // ***********************************************************************
        // Public properties
        public FTools.FTDrawing.TextBox TextBoxData
        {
            get { return tbData; }
        }

        public string Text
        {
            get { return tbData.Text; }
            set { tbData.Text = value; }
        }

        public string FontName
        {
            get { return tbData.FontName; }
            set { tbData.FontName = value; }
        }

        public string Url
        {
            get { return tbData.Url; }
            set { tbData.Url = value; }
        }

        public double FontHeight
        {
            get { return (tbData.FontHeight); }
            set { tbData.FontHeight = value; }
        }

        public FontStyle FontStyle
        {
            get { return (tbData.FontStyle); }
            set { tbData.FontStyle = value; }
        }

        public Color FontColor
        {
            get { return (tbData.FontColor); }
            set { tbData.FontColor = value; }
        }

        public Color FillColor
        {
            get { return tbData.FillColor; }
            set { tbData.FillColor = value; }
        }

        public FTools.FTDrawing.TextBox.Alignment Alignment
        {
            get { return tbData.TextAlignment; }
            set { tbData.TextAlignment = value; }
        }

        public bool Clip
        {
            get { return tbData.Clip; }
            set { tbData.Clip = value; }
        }

        public bool WordWrap
        {
            get { return tbData.WordWrap; }
            set { tbData.WordWrap = value; }
        }

        public string Tag
        {
            get { return tbData.Tag; }
            set { tbData.Tag = value; }
        }

        public bool Vertical
        {
            get { return tbData.Vertical; }
            set { tbData.Vertical = value; }
        }

        public string Reference
        {
            get { return tbData.Reference; }
            set { tbData.Reference = value; }
        }

        public string Tooltip
        {
            get { return tbData.Tooltip; }
            set { tbData.Tooltip = value; }
        }

        // The names the table (Table.cs) reads and writes the text cell by.
        public FTools.FTDrawing.TextBox _f67b8_ => tbData;
        public string _f671a_ { get { return Text; } set { Text = value; } }
        public bool _f671c_ { get { return WordWrap; } set { WordWrap = value; } }
        /// <summary>
        /// Forwards to the TextBox's AutoSize flag; its neighbours forward Text, WordWrap, IsLink
        /// and BackgroundImage the same way.
        /// </summary>
        public bool _f671d_ { get { return tbData.AutoSize; } set { tbData.AutoSize = value; } }
        public bool IsLink { get { return tbData.IsLink; } set { tbData.IsLink = value; } }
        public string BackgroundImage { get { return tbData.BackgroundImage; } set { tbData.BackgroundImage = value; } }
        /// <summary>The link references of the cell, written as the text box's link-refs attribute.</summary>
        public string LinkState { get { return tbData.ObjectIds; } set { tbData.ObjectIds = value; } }

        // ***********************************************************************
        // Init
        public string DataKey;
        public string DataValue;

        /// <summary>
        /// Holds all text, font, colour and link data of the cell; it is created in the
        /// constructor.
        /// </summary>
        FTools.FTDrawing.TextBox tbData;

        // ***********************************************************************
        // Constructor
        public TextBoxCell(int row, int column)
        {
            // make local copy
            cLocalCounter = ++cCounter;

            // store element row and column
            m_properties.Row = row;
            // After row and column are stored, the TextBox is built with zero geometry, empty text
            // and a null font name. It also gets font height -1, Regular style, default alignment,
            // black font and transparent fill, which Draw reads as unset.
            m_properties.Column = column;

            // create the new TextBoxData
            tbData = new FTools.FTDrawing.TextBox(0.0, 0.0, 0.0, 0.0, "",
                null, -1.0, System.Drawing.FontStyle.Regular,
                default(FTools.FTDrawing.TextBox.Alignment), false, System.Drawing.Color.Black,
                Color.Transparent, 1, false, false, null,
                "", null, null);
        }

        // ***********************************************************************
        // Draw
        public override void Draw()
        {
            // add "no components" as default
            // call base function
            AddCellDef();

            // stop here if the width or height are null
            if ((CellWidth == 0) || (CellHeight == 0))
                return;

             // check for dummy layer
            if (!IsLayerActive())
                return;

            // select the correct element style
            Style elementStyle = cStyle;

            // draw the TextBox content
            if (tbData != null)
            {
                // get the correct colors
                Color fillColor = tbData.FillColor;
                // The early returns above skip the closing AddCellDef(elementStyle) for zero-sized
                // or inactive cells. A transparent cell fill falls back to the style's, the
                // background rectangle is drawn only if a colour remains, and that same fill is
                // passed to the text box.
                if (fillColor == Color.Transparent)
                    fillColor = elementStyle.FillColor;

                // draw only if there is a fill color
                if (fillColor != Color.Transparent)
                    Rectangle(0, 0, Width, Height,
                        DashStyle.Solid, System.Drawing.Color.Transparent, fillColor, 1);

                // get correct font style
                string fontName = tbData.FontName != null ? tbData.FontName : elementStyle.FontName;
                // Each font value comes from the TextBox unless it still holds its constructor
                // value: a null name, a height below -0.5 (so 0 counts as set), Regular, default
                // alignment or Black. A cell set explicitly to Regular or Black therefore shows
                // the style's value.
                double fontHeight = tbData.FontHeight > -0.5 ? tbData.FontHeight : elementStyle.FontHeight;
                FontStyle fontStyle = tbData.FontStyle != System.Drawing.FontStyle.Regular ? tbData.FontStyle : elementStyle.FontStyle;
                FTools.FTDrawing.TextBox.Alignment alignment = tbData.TextAlignment != default(FTools.FTDrawing.TextBox.Alignment) ? tbData.TextAlignment : elementStyle.Alignment;
                Color fontColor = tbData.FontColor != Color.Black ? tbData.FontColor : elementStyle.FontColor;

                // Clipping is on if either the TextBox or the style asks for it.
                bool clip = tbData.Clip ? tbData.Clip : elementStyle.Clip;

                // Position, size, layer, wrapping, orientation and link data come from the TextBox
                // unchanged.
                TextBox(tbData.X, tbData.Y, tbData.Width, tbData.Height, tbData.Text,
                    fontName, fontHeight, fontStyle, alignment, clip, fontColor, fillColor,
                    tbData.Layer, tbData.WordWrap, tbData.Vertical, tbData.Url, tbData.Tag,
                    tbData.Reference, tbData.Tooltip);
            }

            // draw the selection marking
            if ((!FTools.FTDrawing.AppliedA9 && (Selected || RubberMarked)) ||
                (FTools.FTDrawing.AppliedA9 && !Selected && RubberMarked) || 
                (FTools.FTDrawing.AppliedA9 && Selected && !RubberMarked))
            {
                // set the color of the mark
                Color markingColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);

                // The marking rule matches the other cells: without AppliedA9, the cell is marked
                // when selected or rubber-marked; with it, only when exactly one of the two holds.
                Rectangle(0, 0, Width, Height,
                    DashStyle.Solid, System.Drawing.Color.Transparent, markingColor, 2);
            }

            AddCellDef(elementStyle);
        }
    }
}
