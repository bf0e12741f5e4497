/*
 * A drop-down-only combo box that paints each ComboItem itself, with an optional bitmap scaled
 * into the left share of the row set by PictureAreaInPercent and the item text beside it,
 * translated through an optional dictionary. The owner-draw mode set in the constructor makes
 * WinForms route all painting through OnDrawItem. OnDrawItem looks up the item, places the text,
 * fits the image with its aspect ratio kept, and can draw a colour-inverted copy for the selected
 * row. OnSelectedIndexChanged raises BeforeSelectedIndexChanged before the base event and keeps
 * the last two selected indices in fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace FluidSIMUserControls
{
    //https://stackoverflow.com/questions/3188596/how-to-modify-single-listbox-item-background-color-and-foreground-color
    public class FluidSIMComboBoxSym : ComboBox
    {
        //https://www.codeproject.com/Articles/9164/Simple-image-in-ComboBox-for-C
        Dictionary<string, string> dicTranslations;
        /// <summary>
        /// Both start at -1, meaning nothing selected, and shift on every selection change.
        /// </summary>
        private int oldIndex = -1;
        private int selectedIndex = -1;

        public bool FlipImageOnSelection { get; set; }
        public double PictureAreaInPercent { get; set; } //Picture area consists the picture of the state and the symbol of the component. Therefore, the image will be adjusted depending on this value

        /// <summary>
        /// Write-only. Null turns translation off. Only the drawn text is translated; the items'
        /// ToString still gives the original key.
        /// </summary>
        public Dictionary<string, string> TranslationDictionary
        {
            set
            {
                dicTranslations = value;
            }
        }

        public FluidSIMComboBoxSym()
        {
            PictureAreaInPercent = 50;
            DropDownStyle = ComboBoxStyle.DropDownList;
            // OwnerDrawFixed makes WinForms call OnDrawItem for every row at a fixed height.
            // DropDownList keeps the box non-editable, so the selected item in the closed box is
            // painted by the same code.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public FluidSIMComboBoxSym(List<ComboItem> items) : this()
        {
            // Items are appended after any already present; the passed list itself is not kept.
            Items.AddRange(items.ToArray());
        }

        public void AddItems(List<ComboItem> items)
        {
            Items.AddRange(items.ToArray());
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        { //GENERAL Idea: https://stackoverflow.com/questions/12286815/display-an-image-or-picture-in-drop-down-menu-of-combobox
            // Index is -1 when there is no item to paint, for example the closed box with no
            // selection.
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            //Improve Quality: https://stackoverflow.com/questions/13338499/drawing-text-with-high-quality
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            ComboItem myItem;
            // This is an exact type check, so other objects and subclasses of ComboItem return
            // before even the background is painted.
            if (typeof(ComboItem) == Items[e.Index].GetType()) //Check if the item has the correct type
            {
                myItem = Items[e.Index] as ComboItem;
            }
            else
            {
                return;
            }
            e.DrawBackground();
            if (e.State == DrawItemState.Focus)
            {
                e.DrawFocusRectangle();
            }


            using (Brush myBrush = new SolidBrush(e.ForeColor))
            {
                //Center text and image: https://stackoverflow.com/questions/3624171/how-to-work-out-the-size-of-a-label-using-graphics-measurestring-method
                SizeF size = e.Graphics.MeasureString(myItem.Text, Control.DefaultFont);

                if (myItem.BMP == null)
                {

                    SizeF tmp = e.Graphics.MeasureString(myItem.Text, e.Font, e.Bounds.Width);
                    // Without an image the text starts 5 px from the left, and the picture area is
                    // not reserved.
                    e.Graphics.DrawString(DicTrans(myItem.Text), e.Font, myBrush, new PointF(5, e.Bounds.Height / 2 + e.Bounds.Y - (int)(size.Height / 2)));
                    return;
                }
                else
                {
                    // The text starts 5 px right of the picture area: a 200 px row at 50 percent
                    // puts it at x 105. The y value is Height/2 + Y - half the text height, so a
                    // 20 px row at Y 40 with 13 px text gives 10 + 40 - 6 = 44.
                    e.Graphics.DrawString(DicTrans(myItem.Text), e.Font, myBrush, new PointF((int)(e.Bounds.Width / 100.0 * PictureAreaInPercent) + 5, e.Bounds.Height / 2 + e.Bounds.Y - (int)(size.Height / 2)));
                }

                // Bounds.Width / 100.0 is floating point division, so the picture area follows the
                // item width for any width.
                int width = (int)(e.Bounds.Width / 100.0 * PictureAreaInPercent);
                var ab = e.Bounds;
                // The bitmap serves only as a size holder for the picture area. Its width must be
                // at least 1, because a Bitmap of zero width throws, and a small
                // PictureAreaInPercent can round the width down to 0.
                using (var bmp = new Bitmap(width, ab.Height))
                {
                    double hRatio = (double)bmp.Width / myItem.BMP.Width;
                    double vRatio = (double)bmp.Height / myItem.BMP.Height;
                    // The smaller ratio fits the image inside the area with its aspect ratio kept,
                    // and the padding centres it. A 40x40 image in a 100x20 area gives ratios 2.5
                    // and 0.5, so ratio 0.5, a 20x20 image, paddingLeft 40 and paddingTop 0.
                    double ratio = Math.Min(hRatio, vRatio);
                    int croppedHeight = Convert.ToInt32(myItem.BMP.Height * ratio);
                    int croppedWidth = Convert.ToInt32(myItem.BMP.Width * ratio);
                    int paddingLeft = Convert.ToInt32((bmp.Width - (myItem.BMP.Width * ratio)) / 2);
                    int paddingTop = Convert.ToInt32((bmp.Height - (myItem.BMP.Height * ratio)) / 2);


                    Bitmap imageToDraw = myItem.BMP;
                    // The inverted copy is drawn only while the control has focus and this row is
                    // focused or selected. If inverting throws, the original image is drawn
                    // instead.
                    if (FlipImageOnSelection && this.Focused)
                    {
                        if ((e.State & DrawItemState.Focus) == DrawItemState.Focus || (e.State & DrawItemState.Selected) == DrawItemState.Selected)
                        {
                            try
                            {
                                // The inverted bitmap made here is disposed after drawing.
                                imageToDraw = InvertImage(myItem.BMP) as Bitmap;
                            }
                            catch
                            {
                                imageToDraw = myItem.BMP;
                            }
                        }
                    }

                    e.Graphics.DrawImage(imageToDraw, new Rectangle(e.Bounds.X + paddingLeft, (e.Bounds.Y + paddingTop), croppedWidth, croppedHeight));
                    // Only the inverted copy is owned here; the item's own bitmap has to stay
                    // alive for later repaints.
                    if (imageToDraw != myItem.BMP)
                    {
                        imageToDraw.Dispose();
                    }
                }
            }

        }
        /// <summary>
        /// Returns the dictionary's value when it has the key s, otherwise s unchanged, which also
        /// applies when no dictionary is set.
        /// </summary>
        String DicTrans(string s)
        {
            if (dicTranslations == null)
            {
                return s;
            }
            if (dicTranslations.ContainsKey(s))
            {
                return dicTranslations[s];
            }
            else
            {
                return s;
            }
        }

        #region Event: OnBeforeSelectedIndexChanged

        /// <summary>
        /// Raised from OnSelectedIndexChanged ahead of the standard SelectedIndexChanged handlers.
        /// </summary>
        public event EventHandler<SelectIndexChangedEventArgs> BeforeSelectedIndexChanged;


        protected virtual void OnBeforeSelectedIndexChanged(SelectIndexChangedEventArgs e)
        {
            if (BeforeSelectedIndexChanged != null)
            {
                BeforeSelectedIndexChanged(this, e);
            }
        }
        public int OldIndex
        {
            get { return oldIndex; }
        }
        /// <summary>
        /// The args get oldIndex as it stood before this call. The fields then shift, so afterwards
        /// OldIndex returns the index selected before this change. For example, selecting 2 and
        /// then 5 passes -1 both times, and OldIndex is 2 after the second change.
        /// </summary>
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            OnBeforeSelectedIndexChanged(new SelectIndexChangedEventArgs(OldIndex));
            oldIndex = selectedIndex;
            selectedIndex = this.SelectedIndex;
            base.OnSelectedIndexChanged(e);
        }


        #endregion

        /// <summary>
        /// Draws source onto a new bitmap of the same size through a colour matrix. The -1 diagonal
        /// plus the 1 offsets in the last row map each red, green and blue value c to 1 - c, and
        /// alpha is kept. The caller owns and disposes the result.
        /// </summary>
        private Image InvertImage(Image source)
        {

            Bitmap image = new Bitmap(source.Width, source.Height);

            using (Graphics graphic = Graphics.FromImage(image))
            {
                ColorMatrix matrix = new ColorMatrix(new float[][]{new float[]{-1, 0, 0, 0, 0},
                                            new float[]{0, -1, 0, 0, 0},
                                            new float[]{0, 0, -1, 0, 0},
                                            new float[]{0, 0, 0, 1, 0, },
                                            new float[]{1, 1, 1, 0, 1, }});

                ImageAttributes imgAttri = new ImageAttributes();
                imgAttri.SetColorMatrix(matrix);
                graphic.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, imgAttri);
            }
            return image;
        }
    }
}
