using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalriVia;

namespace LineCtrls
{
    public delegate void ColorCallBackDelegate(Color color);
    public delegate void ActivateCallBackDelegate(bool do_lock);

    /// <summary>
    /// Base of the line property pickers: an owner-drawn drop-down list that fills the control
    /// and raises ValueChanged when the user picks another entry.
    /// </summary>
    public abstract class LineItemPicker : UserControl
    {
        protected readonly ComboBox comboBox;
        private bool settingValue;
        public event EventHandler ValueChanged;

        protected LineItemPicker()
        {
            comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.Dock = DockStyle.Fill;
            comboBox.DrawItem += comboBox_DrawItem;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
            Controls.Add(comboBox);
            Size = new Size(121, 21);
        }

        protected void SelectItem(object item)
        {
            settingValue = true;
            try {
                int index = comboBox.Items.IndexOf(item);
                if (index < 0 && item != null) {
                    comboBox.Items.Add(item);
                    index = comboBox.Items.Count - 1;
                }
                comboBox.SelectedIndex = index;
            } finally {
                settingValue = false;
            }
        }

        protected object SelectedItem { get { return comboBox.SelectedItem; } }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the user's choice is reported, not a value set by code.
            if (settingValue)
                return;
            OnItemPicked();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnItemPicked() { }

        private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0) {
                Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : Enabled ? Color.Black : SystemColors.GrayText;
                DrawItem(e.Graphics, Rectangle.Inflate(e.Bounds, -4, 0), comboBox.Items[e.Index], color);
            }
            e.DrawFocusRectangle();
        }

        protected abstract void DrawItem(Graphics g, Rectangle bounds, object item, Color color);
    }

    /// <summary>
    /// Picks a line style (solid, dash, dot, dash-dot), each shown as a sample line.
    /// </summary>
    public class LineStyleControl : LineItemPicker
    {
        public delegate void StyleCallBackDelegate(LineStyle style);
        public StyleCallBackDelegate styleCallBack;

        public LineStyleControl()
        {
            foreach (LineStyle s in new[] { LineStyle.STY_SOLID, LineStyle.STY_DASH, LineStyle.STY_DOT, LineStyle.STY_DASHDOT })
                comboBox.Items.Add(s);
            SelectItem(LineStyle.STY_SOLID);
        }

        public LineStyle style
        {
            get { return SelectedItem is LineStyle s ? s : LineStyle.STY_STDLINE; }
            set { SelectItem(value & LineStyle.STY_BITMASK); }
        }

        protected override void OnItemPicked() { styleCallBack?.Invoke(style); }

        protected override void DrawItem(Graphics g, Rectangle bounds, object item, Color color)
        {
            using (Pen pen = new Pen(color, 2)) {
                switch ((LineStyle)item) {
                    case LineStyle.STY_DASH: pen.DashStyle = DashStyle.Dash; break;
                    case LineStyle.STY_DOT: pen.DashStyle = DashStyle.Dot; break;
                    case LineStyle.STY_DASHDOT: pen.DashStyle = DashStyle.DashDot; break;
                }
                int y = bounds.Top + bounds.Height / 2;
                g.DrawLine(pen, bounds.Left, y, bounds.Right, y);
            }
        }
    }

    /// <summary>
    /// Picks the decoration at one end of a line. With reverse set the caps are drawn at the
    /// left end, as for the start of a line.
    /// </summary>
    public class LineEndCapControl : LineItemPicker
    {
        public delegate void LineEndCapCallBackDelegate(LineEndCap cap);
        public LineEndCapCallBackDelegate lineEndCapCallBack;
        private bool _reverse;

        public LineEndCapControl()
        {
            foreach (LineEndCap c in Enum.GetValues(typeof(LineEndCap)))
                if (c != LineEndCap.CAP_NO_VALUE && !comboBox.Items.Contains(c))
                    comboBox.Items.Add(c);
            SelectItem(LineEndCap.CAP_NONE);
        }

        public LineEndCap cap
        {
            get { return SelectedItem is LineEndCap c ? c : LineEndCap.CAP_NONE; }
            set { SelectItem(value); }
        }

        public bool reverse { get { return _reverse; } set { _reverse = value; comboBox.Invalidate(); } }

        protected override void OnItemPicked() { lineEndCapCallBack?.Invoke(cap); }

        protected override void DrawItem(Graphics g, Rectangle bounds, object item, Color color)
        {
            int y = bounds.Top + bounds.Height / 2;
            int tip = _reverse ? bounds.Left : bounds.Right;
            int dir = _reverse ? 1 : -1;
            int h = Math.Max(2, bounds.Height / 3);
            using (Pen pen = new Pen(color, 1))
            using (Brush brush = new SolidBrush(color)) {
                g.DrawLine(pen, bounds.Left, y, bounds.Right, y);
                LineEndCap c = (LineEndCap)item;
                Point[] arrow = { new Point(tip, y), new Point(tip + dir * 2 * h, y - h), new Point(tip + dir * 2 * h, y + h) };
                switch (c) {
                    case LineEndCap.CAP_ARROW1: case LineEndCap.CAP_ARROW2: case LineEndCap.CAP_ARROW3:
                        g.FillPolygon(brush, arrow); break;
                    case LineEndCap.CAP_ARROW1R: case LineEndCap.CAP_ARROW2R: case LineEndCap.CAP_ARROW3R:
                        g.DrawPolygon(pen, arrow); break;
                    case LineEndCap.CAP_BLIND_PLUG0: case LineEndCap.CAP_BLIND_PLUG1: case LineEndCap.CAP_BLIND_PLUG2:
                        int w = 2 + (int)(c - LineEndCap.CAP_BLIND_PLUG0) * 2;
                        g.FillRectangle(brush, _reverse ? tip : tip - w, y - h, w, 2 * h); break;
                }
            }
        }
    }

    /// <summary>
    /// Picks a line thickness from thicknessList, each entry shown as a line of that width.
    /// </summary>
    public class ThicknessControl : LineItemPicker
    {
        public double[] thicknessList
        {
            get {
                double[] list = new double[comboBox.Items.Count];
                for (int i = 0; i < list.Length; i++)
                    list[i] = (double)comboBox.Items[i];
                return list;
            }
            set {
                double current = thickness;
                comboBox.Items.Clear();
                if (value != null)
                    foreach (double d in value)
                        comboBox.Items.Add(d);
                thickness = current;
            }
        }

        public double[] ThicknessList { get { return thicknessList; } set { thicknessList = value; } }

        public double thickness
        {
            get { return SelectedItem is double d ? d : 0.0; }
            set {
                // A value missing from the list is added, so it stays selectable.
                foreach (object o in comboBox.Items)
                    if (Math.Abs((double)o - value) < 1e-9) { SelectItem(o); return; }
                SelectItem(value);
            }
        }

        protected override void DrawItem(Graphics g, Rectangle bounds, object item, Color color)
        {
            double d = (double)item;
            string text = d.ToString("0.##");
            SizeF size = g.MeasureString(text, Font);
            g.DrawString(text, Font, new SolidBrush(color), bounds.Left, bounds.Top + (bounds.Height - size.Height) / 2);
            float width = (float)Math.Max(1.0, d * 4 * SharedResources.dpi_scale);
            using (Pen pen = new Pen(color, Math.Min(width, bounds.Height - 2))) {
                int y = bounds.Top + bounds.Height / 2;
                g.DrawLine(pen, bounds.Left + size.Width + 4, y, bounds.Right, y);
            }
        }
    }

    /// <summary>
    /// A thickness picker that also reports the picked width through thicknessCallBack.
    /// </summary>
    public class LineWidthControl : ThicknessControl
    {
        public delegate void WidthCallBackDelegate(double width);
        public WidthCallBackDelegate thicknessCallBack;

        protected override void OnItemPicked() { thicknessCallBack?.Invoke(thickness); }
    }

    public class LineWidthComboBox : ThicknessControl { }

    public class _c2a7_ : LineEndCapControl
    {
        /// <summary>The user picked another cap (lineEndCapCallBack).</summary>
        public event LineEndCapCallBackDelegate _f4cf2_ { add { lineEndCapCallBack += value; } remove { lineEndCapCallBack -= value; } }
    }

    public class _c2a8_ : ColorControl { }

    public class _c2a9_ : LineWidthControl
    {
        public double[] _f4d04_ { get { return thicknessList; } set { thicknessList = value; } }
    }
}
