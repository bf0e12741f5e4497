/*
 * List box that paints all of itself. With user painting on, OnPaint fills the clip area with
 * BackColor, marks each item whose rectangle meets the clip as Selected or Default according to
 * the selection mode, and calls OnDrawItem for it. OnDrawItem fills the item background, which
 * uses the highlight colour in the Selected state, and writes the item text in ForeColor at the
 * rectangle's top-left corner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    public class CustomListBox : ListBox
    {
        public CustomListBox()
        {
            // UserPaint routes all painting through OnPaint, and OptimizedDoubleBuffer renders it
            // off-screen, so items are redrawn without flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (Items.Count > 0)
            {
                e.DrawBackground();
                using (SolidBrush b = new SolidBrush(this.ForeColor))
                {
                    e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, b, new PointF(e.Bounds.X, e.Bounds.Y));
                }
            }

            base.OnDrawItem(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Region iRegion = new Region(e.ClipRectangle);
            e.Graphics.FillRegion(new SolidBrush(this.BackColor), iRegion);

            if (this.Items.Count > 0)
            {
                for (int x = 0; x < this.Items.Count; ++x)
                {
                    // determine the region we need to update
                    Rectangle irect = GetItemRectangle(x);
                    if (e.ClipRectangle.IntersectsWith(irect))
                    {
                        // Single selection compares SelectedIndex, while both multi modes look in
                        // SelectedIndices; with SelectionMode.None no item is drawn as selected.
                        if ((this.SelectionMode == SelectionMode.One && this.SelectedIndex == x) ||
                            (this.SelectionMode == SelectionMode.MultiSimple && this.SelectedIndices.Contains(x)) ||
                            (this.SelectionMode == SelectionMode.MultiExtended && this.SelectedIndices.Contains(x)))
                        {
                            // selected item
                            OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, irect, x, DrawItemState.Selected, this.ForeColor, this.BackColor));
                        }
                        else
                        {
                            // normal item
                            OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, irect, x, DrawItemState.Default, this.ForeColor, this.BackColor));
                        }
                        // update region area
                        iRegion.Complement(irect);
                    }
                }

            }

            base.OnPaint(e);
        }

    }
}
