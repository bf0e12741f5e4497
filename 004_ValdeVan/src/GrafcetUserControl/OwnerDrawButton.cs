/*
 * Draws button captions itself. The base button paints the background, border and any background
 * image with its Text blanked, and then a fixed label chosen by DrawText is drawn centred on top.
 * The DrawText setter also picks a default size for each label, which any later Size assignment
 * overrides.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GrafcetUserControl
{
    /// <summary>
    /// Ein Button der selber den anzuzeigenden Text mitsamt den sonstigen Formatierungen zeichnet
    /// </summary>
    public class OwnerDrawButton: Button
    {
        /// <summary>
        /// Selects both the painted label and the default size.
        /// </summary>
        private OwnerDrawButtonText drawText;

        /// <summary>
        /// Setzt im Konstruktor lediglich das DoubleBuffered Attribut auf true.
        /// </summary>
        public OwnerDrawButton()
        {
            // Double buffering paints off-screen first, which avoids flicker on redraw.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Mit dieser Eigenschaft wird der Text des Buttons festgelegt.
        /// In Abhängikeit von der jeweiligen Textkonstanten *OwnerDrawButton wird
        /// die Größe autoamtisch auf die benötigte Breite angepasst.
        /// </summary>
        public OwnerDrawButtonText DrawText
        {
            get
            {
                return drawText;
            }
            set
            {
                drawText = value;
                // In the designer, DrawText is set before Size, so the designer size wins: the Not
                // button, for example, is set to 38 wide here and then to 30. A value with no case
                // keeps the current size.
                switch (drawText)
                {
                    case OwnerDrawButtonText.Not:
                        Size = new Size(38, 24);
                        break;
                    case OwnerDrawButtonText.And:
                        Size = new Size(38, 24);
                        break;
                    case OwnerDrawButtonText.Or:
                        Size = new Size(31, 24);
                        break;
                    case OwnerDrawButtonText.Delay:
                        Size = new Size(45, 24);
                        break;
                    case OwnerDrawButtonText.Up:
                        Size = new Size(26, 24);
                        break;
                    case OwnerDrawButtonText.Down:
                        Size = new Size(26, 24);
                        break;
                    case OwnerDrawButtonText.Star:
                        Size = new Size(26, 24);
                        break;
                    case OwnerDrawButtonText.Init:
                        Size = new Size(35, 24);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Überschriebene Funktion OnPaint. Durch die Abfrage wird sichergestellt
        /// welcher Text gezeichnet werden muss.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            Rectangle r = ClientRectangle;

            if (g == null)
                return;

            // Clearing Text keeps base.OnPaint from drawing its own caption under the custom
            // label.
            Text = "";
            // The clone is disposed once painting ends.
            using (Font myFont = Font.Clone() as Font)
            {
                base.OnPaint(pevent);

                switch (DrawText)
                {
                    case OwnerDrawButtonText.Not:
                        {
                            SizeF s = g.MeasureString("NOT", myFont);
                            // Centring example: for a 30 by 24 client area and a measured 24 by 13
                            // caption, num1 is 3 and num2 is 5.5.
                            var num2 = (r.Height - s.Height) / 2;
                            var num1 = (r.Width - s.Width) / 2;
                            g.DrawString("NOT", myFont, Brushes.Black, num1, num2);
                            // Draws an overline along the caption's top edge, inset at each end by
                            // 0.3 times the font size, which is 2.475 for the 8.25 point font.
                            g.DrawLine(Pens.Black, (num1 + (myFont.Size * 0.3f)), num2,
                                (num1 + s.Width) - (myFont.Size * 0.3f), num2);
                        }
                        break;

                    case OwnerDrawButtonText.And:
                        {
                            SizeF s = g.MeasureString("AND", myFont);
                            var num2 = (r.Height - s.Height) / 2;
                            var num1 = (r.Width - s.Width) / 2;
                            g.DrawString("AND", myFont, Brushes.Black, num1, num2);
                        }
                        break;

                    case OwnerDrawButtonText.Or:
                        {
                            SizeF s = g.MeasureString("OR", myFont);
                            var num2 = (r.Height - s.Height) / 2;
                            var num1 = (r.Width - s.Width) / 2;
                            g.DrawString("OR", myFont, Brushes.Black, num1, num2);
                        }
                        break;

                    // Delay draws no label; like Up and Down, which fall through to the default
                    // case, it shows only its background image.
                    case OwnerDrawButtonText.Delay:
                        break;

                    case OwnerDrawButtonText.Star:
                        // Star is drawn at three times the font size, starting at the top edge and
                        // centred only horizontally; the larger font is disposed right after
                        // drawing.
                        using (Font biggerFont = new Font(myFont.FontFamily, myFont.Size * 3))
                        {
                            SizeF s = g.MeasureString("*", biggerFont);
                            var num3 = 0;
                            var num1 = (r.Width - s.Width) / 2;
                            g.DrawString("*", biggerFont, Brushes.Black, num1, num3);
                        }
                        break;

                    case OwnerDrawButtonText.Init:
                        {
                            // INIT is centred the same way as the other text captions.
                            SizeF s = g.MeasureString("INIT", myFont);
                            var num2 = (r.Height - s.Height) / 2;
                            var num1 = (r.Width - s.Width) / 2;
                            g.DrawString("INIT", myFont, Brushes.Black, num1, num2);
                        }
                        break;
                    default: break;
                }
            }
        }

    }
}
