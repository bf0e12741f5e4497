/*
 * A GroupBox that paints its own frame and caption so that both colours can be chosen. OnPaint
 * picks text flags and a caption colour from the control's state: keyboard cues, right-to-left and
 * enabled. It passes them to DrawGroupBox, which measures and draws the caption and then draws the
 * frame as five lines that leave a gap around the caption. Setting BorderColor or TextColor
 * invalidates the control, so the next paint uses the new value.
 */
namespace BrineVio
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public class FSCGroupBox : GroupBox
    {
        /// <summary>
        /// Property for BorderColor
        /// </summary>
        public Color BorderColor
        {
            get { return this.borderColor; }
            set
            {
                this.borderColor = value;
                // Invalidate queues a repaint; without it the old colour stays on screen until
                // something else repaints the box.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Property for TextColor
        /// </summary>
        public Color TextColor
        {
            get { return this.textColor; }
            set
            {
                this.textColor = value;
                this.Invalidate();
            }
        }
        private Color borderColor = SystemColors.ControlLight;
        /// <summary>
        /// Stays Color.Empty until set; when the box is disabled, OnPaint uses GrayText for the
        /// caption instead.
        /// </summary>
        private Color textColor = Color.Empty;

        public FSCGroupBox()
        {
            // Turn on double buffering
            this.DoubleBuffered = true;
            // Enforce transparency
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            GroupBoxState state = (this.Enabled) ? GroupBoxState.Normal : GroupBoxState.Disabled;
            TextFormatFlags flags = TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak |
                TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform;
            Color color = this.TextColor;

            // HidePrefix still treats an ampersand in Text as a mnemonic prefix but hides its
            // underline while keyboard cues are off.
            if (!this.ShowKeyboardCues)
                flags |= TextFormatFlags.HidePrefix;

            // The Right flag makes DrawGroupBox place the caption at the right end of the top edge
            // instead of the left.
            if (this.RightToLeft == RightToLeft.Yes)
                flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;

            if (!this.Enabled)
                color = SystemColors.GrayText;

            // The frame is drawn by the private DrawGroupBox below, which uses BorderColor.
            this.DrawGroupBox(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), this.Text, this.Font, color, flags, state);
            // base.OnPaint is not called here, so RaisePaintEvent is what still delivers this
            // paint to any Paint event handlers.
            this.RaisePaintEvent(this, e);
        }

        private void DrawGroupBox(Graphics g, Rectangle bounds, string text, Font font, Color titleColor, TextFormatFlags flags, GroupBoxState state)
        {
            Rectangle textRect = bounds;
            // The caption is measured within the box width less an 8-pixel inset, and the measured
            // size then replaces the rectangle's size.
            textRect.Width -= 8;
            Size textSize = TextRenderer.MeasureText(g, text, font, new Size(textRect.Width, textRect.Height), flags);
            textRect.Width = textSize.Width;
            textRect.Height = textSize.Height;

            if ((flags & TextFormatFlags.Right) == TextFormatFlags.Right)
                textRect.X = bounds.Right - textRect.Width - 8;
            else
                textRect.X += 8;

            TextRenderer.DrawText(g, text, font, textRect, titleColor, flags);
            // Widening by 2 pixels on each side leaves a gap between the caption and the frame.
            // Example: width 200 with a left-aligned caption 50 wide puts the text at X 8, widens
            // it to X 6 and width 54, so the top line runs from 0 to 3 and from 62 to 198.
            if (textRect.Width > 0) // don't overpaint single "edge" line
                textRect.Inflate(2, 0);

            using (Pen _pen = new Pen(BorderColor))
            {
                // The top edge sits at half the font height and is drawn one pixel above that, so
                // a 16-pixel font puts it at y 7.
                int _topline = bounds.Top + font.Height / 2;
                g.DrawLine(_pen, bounds.Left, _topline - 1, bounds.Left, bounds.Height - 2);
                g.DrawLine(_pen, bounds.Left, bounds.Height - 2, bounds.Width - 1, bounds.Height - 2);
                g.DrawLine(_pen, bounds.Left, _topline - 1, textRect.X - 3, _topline - 1);
                g.DrawLine(_pen, textRect.X + textRect.Width + 2, _topline - 1, bounds.Width - 2, _topline - 1);
                g.DrawLine(_pen, bounds.Width - 2, _topline - 1, bounds.Width - 2, bounds.Height - 2);
            }
        }
    }
}
