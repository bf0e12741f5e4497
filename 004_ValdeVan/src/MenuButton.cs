/*
 * A button that, when a context menu is attached, opens that menu on a left mouse press and draws
 * a small downward triangle near its right edge. ShowMenuUnderCursor chooses whether the menu
 * opens at the cursor or along the button's bottom edge. Auto-sized buttons get 15 extra pixels of
 * width to make room for the arrow.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public class MenuButton : Button
{
    [DefaultValue(null)]
    public ContextMenuStrip Menu { get; set; }

    [DefaultValue(false)]
    public bool ShowMenuUnderCursor { get; set; }

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
        base.OnMouseDown(mevent);
        if (Menu != null && mevent.Button == MouseButtons.Left)
        {
            Point position;
            if (ShowMenuUnderCursor)
                position = mevent.Location;
            else
                position = new Point(0, Height);
            Menu.Show(this, position);
        }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
        // let the button do its default painting
        base.OnPaint(pevent);

        if (Menu != null)
        {
            // The arrow is 7 pixels wide and 4 tall, starting 14 pixels from the right edge; on a
            // 100-pixel-wide button it spans x 86 to 93.
            int dropdownLeft = ClientRectangle.Width - 14;
            int dropdownTop = ClientRectangle.Height / 2 - 1;

            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;

            Point[] arrow = new[]{  new Point(dropdownLeft, dropdownTop),
                                    new Point(dropdownLeft + 7, dropdownTop),
                                    new Point(dropdownLeft + 3, dropdownTop + 4)};
            pevent.Graphics.FillPolygon(brush, arrow);
        }
    }

    public override Size GetPreferredSize(Size proposedSize)
    {
        Size result = base.GetPreferredSize(proposedSize);
        if (AutoSize)
            result.Width += 15;
        return result;
    }
}
