// Stand-in for the outside library OfficePickers (served by no registry): the colour drop-down of a
// tool strip, with only the members part 004 uses (the table editor's formatting strip), written from
// those callers. The button part shows the image with the current colour as a bar under it; clicking it
// raises ButtonPortionClicked; the drop-down offers a colour grid, "no colour" and "more colours"
// (the system colour dialog); picking a colour sets Color, which raises SelectedColorChanged.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OfficePickers.ColorPicker
{
    public enum ToolStripColorPickerDisplayType
    {
        NormalImage,
        UnderLineAndImage,
        UnderLineOnly
    }

    public class ToolStripColorPicker : ToolStripSplitButton
    {
        static readonly Color[] Palette =
        {
            Color.Black, Color.DimGray, Color.Gray, Color.Silver, Color.White, Color.Maroon, Color.Red, Color.Orange,
            Color.Yellow, Color.Olive, Color.Lime, Color.Green, Color.Teal, Color.Cyan, Color.Blue, Color.Navy,
            Color.Purple, Color.Magenta, Color.Brown, Color.Pink, Color.Gold, Color.LightGreen, Color.LightBlue, Color.Lavender
        };

        Color color = Color.Black;
        readonly ToolStripMenuItem noColorItem = new ToolStripMenuItem("No color");
        readonly ToolStripMenuItem moreColorsItem = new ToolStripMenuItem("More colors...");

        public event EventHandler SelectedColorChanged;
        public event EventHandler ButtonPortionClicked;

        public ToolStripColorPicker()
        {
            foreach (Color c in Palette)
            {
                var item = new ToolStripMenuItem(c.Name, SwatchImage(c)) { Tag = c, ToolTipText = c.Name };
                item.Click += (s, e) => Color = (Color)((ToolStripItem)s).Tag;
                DropDownItems.Add(item);
            }
            DropDownItems.Add(new ToolStripSeparator());
            noColorItem.Click += (s, e) => Color = Color.Empty;
            noColorItem.Visible = false;
            DropDownItems.Add(noColorItem);
            moreColorsItem.Click += (s, e) => ChooseMoreColors();
            DropDownItems.Add(moreColorsItem);
            ButtonClick += (s, e) => ButtonPortionClicked?.Invoke(this, EventArgs.Empty);
            ButtonDisplayStyle = ToolStripColorPickerDisplayType.UnderLineAndImage;
        }

        /// <summary>The colour shown and picked; Color.Empty stands for "no colour".</summary>
        public Color Color
        {
            get { return color; }
            set
            {
                if (value == color)
                    return;
                color = value;
                UpdateToolTip();
                Invalidate();
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ToolStripColorPickerDisplayType ButtonDisplayStyle { get; set; }

        public string MoreColorsButtonText
        {
            get { return moreColorsItem.Text; }
            set { moreColorsItem.Text = value; }
        }

        public string NoColorButtonText
        {
            get { return noColorItem.Text; }
            set { noColorItem.Text = value; }
        }

        public bool ShowNoColorButton
        {
            get { return noColorItem.Available; }
            set { noColorItem.Available = value; }
        }

        public bool AddColorNameToToolTip { get; set; } = true;

        void UpdateToolTip()
        {
            if (AddColorNameToToolTip)
                ToolTipText = color.IsEmpty ? Text : Text + " (" + color.Name + ")";
        }

        void ChooseMoreColors()
        {
            using (var dlg = new ColorDialog { Color = color.IsEmpty ? Color.Black : color, FullOpen = true })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    Color = dlg.Color;
            }
        }

        static Bitmap SwatchImage(Color c)
        {
            var bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var brush = new SolidBrush(c))
            {
                g.FillRectangle(brush, 1, 1, 14, 14);
                g.DrawRectangle(Pens.Gray, 1, 1, 13, 13);
            }
            return bmp;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (ButtonDisplayStyle == ToolStripColorPickerDisplayType.UnderLineOnly)
            {
                Image image = Image;
                Image = null;
                base.OnPaint(e);
                Image = image;
            }
            else
                base.OnPaint(e);
            if (ButtonDisplayStyle == ToolStripColorPickerDisplayType.NormalImage)
                return;
            Rectangle button = ButtonBounds;
            var bar = new Rectangle(button.Left + 3, button.Bottom - 5, Math.Max(button.Width - 6, 1), 3);
            if (color.IsEmpty)
                e.Graphics.DrawRectangle(Pens.Gray, bar.X, bar.Y, bar.Width - 1, bar.Height - 1);
            else
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillRectangle(brush, bar);
        }
    }
}
