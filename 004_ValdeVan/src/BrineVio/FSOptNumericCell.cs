/*
 * An option cell backed by a NumericUpDown that reports user edits as ValueChanged events carrying
 * the cell's Ident. Values arrive as strings and are parsed with the invariant culture after
 * commas become dots. They are written to the control with m_ignoreEvent set, so programmatic
 * updates raise no event. The two-argument constructor first widens Minimum or Maximum so that the
 * initial value fits the control's range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace BrineVio
{
    public class FSOptNumericCell : OptionCell, IOptionValidCheck
    {
        /// <summary>
        /// This is true only while the Value setter writes to the control, so
        /// CellControl_ValueChanged skips that change.
        /// </summary>
        bool m_ignoreEvent;

        new public NumericUpDown CellControl
        {
            get { return _cellControl as NumericUpDown; }
            private set { _cellControl = value; }
        }

        #region Properties

        public override string Value {
            get { return base.Value; }
            set {
                base.Value = value;
                decimal num;
                // Example: "2,5" becomes "2.5" and parses to 2.5. Text that does not parse leaves
                // the control's number unchanged, while base.Value still stores the string.
                if (value != null && decimal.TryParse(value.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out num))
                {
                    m_ignoreEvent = true;
                    this.CellControl.Value = num;
                    m_ignoreEvent = false;
                }
            }
        }

        public override bool ReadOnly {
            get => base.ReadOnly;
            set => m_ReadOnlyState = this.CellControl.ReadOnly = value;
        }

        public double MinValue {
            get {
                // The fallbacks of 0 here and 100 in MaxValue apply only while no control exists.
                if (CellControl == null) return 0;
                return (double)CellControl.Minimum;
            }
            set {
                if (CellControl == null) return;
                CellControl.Minimum = (decimal)value;
            }
        }

        public double MaxValue {
            get {
                if (CellControl == null) return 100;
                return (double)CellControl.Maximum;
            }
            set {
                if (CellControl == null) return;
                CellControl.Maximum = (decimal)value;
            }
        }

        #endregion

        public FSOptNumericCell(string option) : base(CellType.SpinCell)
        {
            this._ident = option;
            CellControl = new NumericUpDown();
            CellControl.ValueChanged += CellControl_ValueChanged;
        }

        public FSOptNumericCell(string option, string value) : this(option)
        {
            double num;
            if (!string.IsNullOrEmpty(value) && double.TryParse(value.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out num))
            {
                // Example: with the default range of 0 to 100, "150" raises MaxValue to 150 and
                // "-5" lowers MinValue to -5 before Value is assigned.
                if (num > MaxValue)
                    MaxValue = num;
                else if (num < MinValue)
                    MinValue = num;
            }
            this.Value = value;
        }

        protected override Size DetermineEffectiveControlSize(int controlWidth)
        {
            Size size = base.DetermineEffectiveControlSize(controlWidth);
            // The width is always the offered width, so during layout the spinner fills the
            // content width instead of taking its preferred width.
            size.Width = controlWidth;
            return size;
        }

        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            this.AdjustControlSizeToNeededSize(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }

        private void CellControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_ignoreEvent)
                return;
            // decimal.ToString() formats with the current culture, so the value may contain a
            // comma; the Value setter accepts that by turning commas into dots.
            OnValueChanged(this, new FSOptionEventArgs(_ident, CellControl.Value.ToString()));
        }
    }
}
