/*
 * Wraps a SpinEditEx control as a spin-type option cell and keeps the cell's string Value in step
 * with the control's FontSize number. Reading Value formats FontSize with the invariant culture
 * and stores the result in base.Value when it differs. Writing Value stores the string, then
 * parses it and pushes it into the control with supressChange set, so the control's ValueChanged
 * handler does not report it as a user change. A user edit in the control raises the cell's
 * value-changed notification with the option's ident and the freshly read Value.
 */
using ValdeVan.Common.Controls;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BrineVio
{
	public class OptionCellSpin : OptionCell
	{
		private bool supressChange;

		#region Properties
		public SpinEditEx CellControl
		{
			get
			{
				return this._cellControl as SpinEditEx;
			}

			private set
			{
				this._cellControl = value;
			}
		}

		public override string Value
		{
			get
			{
				if (this.CellControl != null)
				{
					string ret = this.CellControl.FontSize.ToString(CultureInfo.InvariantCulture);
					if (!string.Equals(ret, base.Value, StringComparison.Ordinal))
					{
						base.Value = ret;
					}
				}
				return base.Value;
			}

			set
			{
				base.Value = value;
				if (this.CellControl != null && value != null)
				{
					// Commas become points before the invariant parse, so "12,5" and "12.5" both
					// give 12.5. Text that still fails to parse leaves the control unchanged,
					// while base.Value keeps the raw string.
					if (double.TryParse(value.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out double check))
					{
						this.supressChange = true;
						this.CellControl.FontSize = check;
						this.supressChange = false;
					}
				}
			}
		}

		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}

			set
			{
				this.isLocked = this.CellControl.ReadOnly = value;
			}
		}

		public decimal MinValue
		{
			get
			{
				if (this.CellControl == null)
				{
					return decimal.Zero;
				}
				return this.CellControl.Minimum;
            }
			set
            {
				if (this.CellControl != null)
                {
					this.CellControl.Minimum = value;
                }
            }
		}

		public decimal MaxValue
		{
			get
			{
				if (this.CellControl == null)
				{
					return 100;
				}
				return this.CellControl.Maximum;
			}
			set
			{
				if (this.CellControl != null)
				{
					this.CellControl.Maximum = value;
				}
			}
		}
		#endregion

		public OptionCellSpin(string option) : base(CellType.SpinCell)
		{
			this._ident = option;
			this.CellControl = new ValdeVan.Common.Controls.SpinEditEx();

			this.CellControl.ValueChanged += new System.EventHandler(this.CellControl_ValueChanged);
		}

		/// <summary>
		/// Chains to the one-argument constructor first, so the control exists when the Value
		/// setter tries to push the parsed number into it.
		/// </summary>
		public OptionCellSpin(string option, string value) : this(option)
		{
			this.Value = value;
		}

		#region Methods
		protected override Size DetermineEffectiveControlSize(int cellWidth)
		{
			Size ret = base.DetermineEffectiveControlSize(cellWidth);
			ret.Width = cellWidth;
			return ret;
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			base.AdjustControlSizeToNeededSize(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}
		#endregion

		#region Events -----------------------------------------------

		#region Handlers ---------------------------------------------
		private void CellControl_ValueChanged(object sender, EventArgs e)
		{
			if (this.supressChange)
			{
				return;
			}

			base.OnValueChanged(this, new FSOptionEventArgs(this._ident, this.Value));
		}
		#endregion
		#endregion
	}
}
