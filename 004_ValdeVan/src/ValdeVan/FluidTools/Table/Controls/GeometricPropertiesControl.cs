using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.Table.Controls
{
    /// <summary>
    /// The drawing properties of a table placed in a drawing: anchoring (right/bottom), scale in x and y and rotation.
    /// Shows the size the table takes in the drawing; reports every change and whether the entries are valid.
    /// </summary>
    public class GeometricPropertiesControl : UserControl
    {
        private readonly CheckBox checkBoxAnchorRight = new CheckBox { Text = "~LabelAnchorRight", AutoSize = true };
        private readonly CheckBox checkBoxAnchorBottom = new CheckBox { Text = "~LabelAnchorBottom", AutoSize = true };
        private readonly TextBox textBoxScaleX = new TextBox();
        private readonly TextBox textBoxScaleY = new TextBox();
        private readonly TextBox textBoxRotation = new TextBox();
        private readonly Label labelSize = new Label { AutoSize = true };
        private Table2D m_Table;
        private bool m_Updating;

        /// <summary>
        /// Raised when an entry changes.
        /// </summary>
        public event EventHandler Changed;

        public GeometricPropertiesControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            layout.Controls.Add(checkBoxAnchorRight, 0, 0);
            layout.Controls.Add(checkBoxAnchorBottom, 1, 0);
            layout.Controls.Add(new Label { Text = "~LabelScaleX", AutoSize = true }, 0, 1);
            layout.Controls.Add(textBoxScaleX, 1, 1);
            layout.Controls.Add(new Label { Text = "~LabelScaleY", AutoSize = true }, 0, 2);
            layout.Controls.Add(textBoxScaleY, 1, 2);
            layout.Controls.Add(new Label { Text = "~LabelRotation", AutoSize = true }, 0, 3);
            layout.Controls.Add(textBoxRotation, 1, 3);
            layout.Controls.Add(labelSize, 0, 4);
            Controls.Add(layout);
            GalriVia.SharedResources.TranslateControls(this);

            m_Updating = true;
            ScaleX = 1d;
            ScaleY = 1d;
            RotationAngleDegrees = 0d;
            m_Updating = false;

            checkBoxAnchorRight.CheckedChanged += Entry_Changed;
            checkBoxAnchorBottom.CheckedChanged += Entry_Changed;
            textBoxScaleX.TextChanged += Entry_Changed;
            textBoxScaleY.TextChanged += Entry_Changed;
            textBoxRotation.TextChanged += Entry_Changed;
        }

        /// <summary>
        /// The table whose size is shown.
        /// </summary>
        public Table2D Table
        {
            get { return m_Table; }
            set { m_Table = value; UpdateSizeLabel(); }
        }

        public bool Anchor_Right
        {
            get { return checkBoxAnchorRight.Checked; }
            set { checkBoxAnchorRight.Checked = value; }
        }

        public bool Anchor_Bottom
        {
            get { return checkBoxAnchorBottom.Checked; }
            set { checkBoxAnchorBottom.Checked = value; }
        }

        /// <summary>
        /// Scale factors (greater than zero); an entry that is no such number reads as 1.
        /// </summary>
        public double ScaleX
        {
            get { double v; return TryReadScale(textBoxScaleX, out v) ? v : 1d; }
            set { textBoxScaleX.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public double ScaleY
        {
            get { double v; return TryReadScale(textBoxScaleY, out v) ? v : 1d; }
            set { textBoxScaleY.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public double RotationAngleDegrees
        {
            get { double v; return double.TryParse(textBoxRotation.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v) ? v : 0d; }
            set { textBoxRotation.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// True while an entry is not a valid number (a scale must be greater than zero).
        /// </summary>
        public bool HasInvalidEntry
        {
            get
            {
                double v;
                return !TryReadScale(textBoxScaleX, out v) || !TryReadScale(textBoxScaleY, out v)
                    || !double.TryParse(textBoxRotation.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v);
            }
        }

        private static bool TryReadScale(TextBox box, out double value)
        {
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) && value > 0;
        }

        private void UpdateSizeLabel()
        {
            labelSize.Text = m_Table == null ? string.Empty
                : string.Format(CultureInfo.CurrentCulture, "{0:0.#} x {1:0.#} mm", m_Table.Width * ScaleX, m_Table.Height * ScaleY);
        }

        private void Entry_Changed(object sender, EventArgs e)
        {
            if (m_Updating)
                return;
            UpdateSizeLabel();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
