/*
 * Several option cells each wrap one editing control, plus a dialog for entering text and a
 * preview control that renders dimension settings. Each cell keeps the text in base.Value in step
 * with its control in both directions: the Value getter reads the control and writes the matching
 * string back, and the setter parses the string and pushes it into the control. While the setter
 * writes to the control, a per-cell m_Updating flag is set so that the cell's change handler
 * ignores the control's own change event. Only real user edits raise OnValueChanged, carrying
 * Ident and the current Value.
 */
using ValdeVan.FluidDrawing;
using ValdeVan.FluidDrawing.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GalriVia;
// the converter of the drawing layer tables (text <-> layer array)

namespace ValdeVan.FluidTools.Config.Controls
{
	using BrineVio;
	// ------------------------------------------------------------------------
	// InputDialog: Dialog zur Eingabe eines Textes
	// ------------------------------------------------------------------------
	public class InputDialog : Form
	{
		/// <summary>
		/// Assigned nowhere in this class, so Dispose only disposes it if it is set elsewhere.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox input;

		public String Description
		{
			get
			{
				return labelDescription.Text;
			}
			set
			{
				labelDescription.Text = value;
			}
		}
		
		/// <summary>
		/// Reads and writes the text box directly, so a value set before ShowDialog is what the
		/// user sees and edits.
		/// </summary>
		public String Input
		{
			get
			{
				return input.Text;
			}
			set
			{
				input.Text = value;
			}
		}

		public InputDialog()
		{
			InitializeComponent();
			// Called after InitializeComponent, once the child controls and their "~"-prefixed
			// placeholder texts exist.
			SharedResources.TranslateControls(this);
		}

		private void InputDialog_Load(object sender, EventArgs e)
		{
			this.ActiveControl = input;
			// Runs the TextChanged handler once, so the OK button's enabled state matches any
			// Input preset before the dialog appears.
			input_TextChanged(input, EventArgs.Empty);
		}

		/// <summary>
		/// OK stays disabled while the box is empty, so closing through OK always returns non-empty
		/// text.
		/// </summary>
		private void input_TextChanged(Object sender, EventArgs e)
		{
			if(String.IsNullOrEmpty(input.Text))
			{
				buttonOK.Enabled = false;
				return;
			}

			buttonOK.Enabled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelDescription = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.input = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(12, 9);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(93, 13);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "~LabelDescription";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(170, 51);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "~ButtonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(251, 51);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// input
			// 
			this.input.Location = new System.Drawing.Point(15, 25);
			this.input.Name = "input";
			this.input.Size = new System.Drawing.Size(311, 20);
			this.input.TabIndex = 3;
			this.input.TextChanged += new System.EventHandler(this.input_TextChanged);
			// 
			// InputDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(339, 86);
			this.Controls.Add(this.input);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.InputDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

	// ------------------------------------------------------------------------
	// ColorPickerOptionCell
	// ------------------------------------------------------------------------
	public class ColorPickerOptionCell : OptionCell
	{
		/// <summary>
		/// Hides the base CellControl with a typed view of the same _cellControl field; the cast
		/// yields null if the field holds another type.
		/// </summary>
		public new LineCtrls._c2a8_ CellControl
		{
			get
			{
				return _cellControl as LineCtrls._c2a8_;
			}
			private set
			{
				this._cellControl = value;
			}
		}

		/// <summary>
		/// Builds "#AARRGGBB" from the control's color, e.g. A=255,R=16,G=32,B=48 gives
		/// "#FF102030", and stores it in base.Value only when it differs.
		/// </summary>
		public override String Value
		{
			get
			{
				if(CellControl != null)
				{
					String str = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", CellControl.color.A, CellControl.color.R, CellControl.color.G, CellControl.color.B);
					if(!String.Equals(base.Value, str, StringComparison.Ordinal))
						base.Value = str;
				}
				return base.Value;
			}
			set
			{
				// base.Value takes the raw text even when it cannot be parsed; the next get then
				// replaces it with the control's actual color.
				base.Value = value;

				if(CellControl != null && value != null)
				{
					int val;
					// HexNumber accepts up to eight digits and maps values above 7FFFFFFF to
					// negative ints, e.g. "#FF102030" becomes 0xFF102030, which Color.FromArgb
					// splits back into A=255,R=16,G=32,B=48.
					bool ret = Int32.TryParse(value.Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val);
					if(ret)
					{
						// The flag suppresses OnValueChanged if the control reports the
						// programmatic color change.
						m_Updating = true;
						CellControl.color = Color.FromArgb(val);
						m_Updating = false;
					}
				}
			}
		}
		private bool m_Updating;
		
		private Size m_InitialControlSize;
		public ColorPickerOptionCell(string ident, string value) : base(CellType.UserControlCell)
		{
			this.Ident = ident;

			CellControl = new LineCtrls._c2a8_();
			// Captured right after construction, before any layout resizes the control, and
			// returned as the cell's fixed size.
			m_InitialControlSize = CellControl.Size;
			// The value is applied before the handler is attached, so the initial value is never
			// reported as a user change.
			this.Value = value;
			CellControl.ValueChanged += CellControl_ValueChanged;
		}

		/// <summary>
		/// Ignores availableWidth; the cell always asks for the control's construction-time size.
		/// </summary>
		protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return m_InitialControlSize;
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToNeededSize(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}

		/// <summary>
		/// Reports the new value through Value, whose getter first copies the control's color into
		/// base.Value.
		/// </summary>
		private void CellControl_ValueChanged(object sender, EventArgs e)
		{
			if(m_Updating)
				return;
			OnValueChanged(this, new FSOptionEventArgs(Ident, this.Value));
		}
	}

	// ------------------------------------------------------------------------
	// LineCapOptionCell
	// ------------------------------------------------------------------------
	public class LineCapOptionCell : OptionCell
	{
		public new LineCtrls._c2a7_ CellControl
		{
			get
			{
				return _cellControl as LineCtrls._c2a7_;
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
				if(CellControl != null)
				{
					// The cap's enum name, e.g. "Round", is the stored text.
					LineEndCap cap = CellControl.cap;
					string v = cap.ToString();
					if(!String.Equals(base.Value, v, StringComparison.Ordinal))
						base.Value = v;
				}
				return base.Value;
			}
			set
			{
				base.Value = value;

				if(CellControl != null && value != null)
				{
					m_Updating = true;
					try
					{
						// An empty string leaves the control's cap unchanged.
						if(!string.IsNullOrEmpty(value))
						{
							// Case-insensitive parse; an unknown name throws, the empty catch
							// swallows it, and the control keeps its previous cap.
							CellControl.cap = (LineEndCap)Enum.Parse(typeof(LineEndCap), value, true);
						}
					}
					catch(Exception)
					{
					}
					m_Updating = false;
				}
			}
		}

		private bool m_Updating;
		private Size m_InitialControlSize;
		public LineCapOptionCell(string ident, string value) : base(CellType.UserControlCell)
		{
			this.Ident = ident;

			CellControl = new LineCtrls._c2a7_();
			m_InitialControlSize = CellControl.Size;
			this.Value = value;
			// Subscribed only after the initial Value, so construction raises no change.
			CellControl._f4cf2_ += CellControl_ValueChanged;
		}

		protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return m_InitialControlSize;
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToNeededSize(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}

		private void CellControl_ValueChanged(LineEndCap cap)
		{
			if(m_Updating)
				return;
			OnValueChanged(this, new FSOptionEventArgs(Ident, Value));
		}
	}

	// ------------------------------------------------------------------------
	// LineStyleOptionCell
	// ------------------------------------------------------------------------
	public class LineStyleOptionCell : OptionCell
	{
		public new LineCtrls.LineStyleControl CellControl
		{
			get
			{
				return _cellControl as LineCtrls.LineStyleControl;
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
				if(CellControl != null)
				{
					// The text is the fixed enum-name string from ConvertToString.
					String v = ConvertToString(CellControl.style);
					if(!String.Equals(base.Value, v, StringComparison.Ordinal))
						base.Value = v;
				}
				return base.Value;
			}
			set
			{
				base.Value = value;

				if(CellControl != null && value != null)
				{
					m_Updating = true;
					// Any text ConvertFromString does not recognise sets the control to
					// STY_STDLINE.
					CellControl.style = ConvertFromString(value, LineStyle.STY_STDLINE);
					m_Updating = false;
				}
			}
		}

		private bool m_Updating;
		private Size m_InitialControlSize;
		public LineStyleOptionCell(string ident, string value) : base(CellType.UserControlCell)
		{
			this.Ident = ident;

			CellControl = new LineCtrls.LineStyleControl();
			m_InitialControlSize = CellControl.Size;
			this.Value = value;
			CellControl.ValueChanged += CellControl_ValueChanged;
		}

		protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return m_InitialControlSize;
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToNeededSize(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}

		private void CellControl_ValueChanged(object sender, EventArgs e)
		{
			if(m_Updating)
				return;
			OnValueChanged(this, new FSOptionEventArgs(Ident, Value));
		}

		/// <summary>
		/// Maps each listed style to its exact name; an unlisted value falls through to
		/// "STY_STDLINE".
		/// </summary>
		public String ConvertToString(LineStyle style)
		{
			switch (style)
			{
				case LineStyle.STY_NOLINE: return "STY_NOLINE";
				case LineStyle.STY_STDLINE: return "STY_STDLINE";
				case LineStyle.STY_DASH: return "STY_DASH";
				case LineStyle.STY_DOT: return "STY_DOT";
				case LineStyle.STY_DASHDOT: return "STY_DASHDOT";
				case LineStyle.STY_XOR: return "STY_XOR";
				case LineStyle.STY_STD_END_CORRECTION: return "STY_STD_END_CORRECTION";
				case LineStyle.STY_NO_VALUE: return "STY_NO_VALUE";
			}
			return "STY_STDLINE";
		}
		/// <summary>
		/// Matching is exact and case-sensitive, so "sty_dash" or null returns default_value.
		/// </summary>
		public static LineStyle ConvertFromString(String str, LineStyle default_value = LineStyle.STY_STDLINE)
		{
			switch (str)
			{
				case "STY_NOLINE": return LineStyle.STY_NOLINE;
				case "STY_STDLINE": return LineStyle.STY_STDLINE;
				case "STY_DASH": return LineStyle.STY_DASH;
		   		case "STY_DOT": return LineStyle.STY_DOT;
				case "STY_DASHDOT": return LineStyle.STY_DASHDOT;
				case "STY_XOR": return LineStyle.STY_XOR;
				case "STY_STD_END_CORRECTION": return LineStyle.STY_STD_END_CORRECTION;
				case "STY_NO_VALUE": return LineStyle.STY_NO_VALUE;
			}
			return default_value;
		}
	}

	// ------------------------------------------------------------------------
	// LineWidthOptionCell
	// ------------------------------------------------------------------------
	public class LineWidthOptionCell : OptionCell
	{
		public new LineCtrls._c2a9_ CellControl
		{
			get
			{
				return _cellControl as LineCtrls._c2a9_;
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
				if(CellControl != null)
				{
					double d = CellControl.thickness;
					// Invariant culture keeps the decimal point, e.g. 0.25 is stored as "0.25"
					// whatever the user's locale.
					String str = d.ToString(CultureInfo.InvariantCulture);
					if(!String.Equals(base.Value, str, StringComparison.Ordinal))
						base.Value = str;
				}
				return base.Value;
			}
			set
			{
				base.Value = value;
				// Text that does not parse leaves the control's thickness unchanged, while
				// base.Value still holds that text until the next get.
				if(CellControl != null && value != null && double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out double i))
				{
					m_Updating = true;
					CellControl.thickness = i;
					m_Updating = false;
				}
			}
		}

		private bool m_Updating;
		private Size m_InitialControlSize;
		public LineWidthOptionCell(string ident, string value) : base(CellType.UserControlCell)
		{
			this.Ident = ident;

			CellControl = new LineCtrls._c2a9_();
			// The list from SharedResources is assigned before the size is captured and before the
			// initial value is applied.
			CellControl._f4d04_ = SharedResources.thickness_list();
			m_InitialControlSize = CellControl.Size;
			this.Value = value;
			CellControl.ValueChanged += CellControl_ValueChanged;
		}

		protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return m_InitialControlSize;
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToNeededSize(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}
		
		private void CellControl_ValueChanged(object sender, EventArgs e)
		{
			if(m_Updating)
				return;
			OnValueChanged(this, new FSOptionEventArgs(Ident, Value));
		}
	}
		
	// ------------------------------------------------------------------------
	// ColorOptionCell
	// ------------------------------------------------------------------------
	public class ColorOptionCell : OptionCell
	{
		public new LineCtrls.ColorControl CellControl
		{
			get
			{
				return _cellControl as LineCtrls.ColorControl;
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
				if(CellControl != null)
				{
					// Same "#AARRGGBB" format and round trip as the color picker cell.
					String str = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", CellControl.color.A, CellControl.color.R, CellControl.color.G, CellControl.color.B);
					if(!String.Equals(base.Value, str, StringComparison.Ordinal))
						base.Value = str;
				}
				return base.Value;
			}
			set
			{
				base.Value = value;

				if(CellControl != null && value != null)
				{
					int val;
					// Leading "#" is stripped; failed parses leave the control's color unchanged.
					bool ret = Int32.TryParse(value.Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
						out val);
					if(ret)
					{
						m_Updating = true;
						CellControl.color = Color.FromArgb(val);
						m_Updating = false;
					}
				}
			}
		}

		private bool m_Updating;
		
		private Size m_InitialControlSize;
		public ColorOptionCell(string ident, string value) : base(CellType.UserControlCell)
		{
			this.Ident = ident;
			CellControl = new LineCtrls.ColorControl();
			m_InitialControlSize = CellControl.Size;
			this.Value = value;
			CellControl.ValueChanged += CellControl_ValueChanged;
		}

		protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return m_InitialControlSize;
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToNeededSize(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}

		private void CellControl_ValueChanged(object sender, EventArgs e)
		{
			if(m_Updating)
				return;
			OnValueChanged(this, new FSOptionEventArgs(Ident, Value));
		}
	}

	// ------------------------------------------------------------------------
	// DrawingLayerOptionCell
	// ------------------------------------------------------------------------
	public class DrawingLayerOptionCell : OptionCell
	{
		public new DrawingLayerCtrl.DrawingLayerControl CellControl
		{
			get
			{
				return _cellControl as DrawingLayerCtrl.DrawingLayerControl;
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
				// Without a converter or control, the getter falls back to whatever text
				// base.Value holds.
				if(CellControl != null && m_Converter != null)
				{
					String str = m_Converter.ConvertToInvariantString(CellControl.Layers);
					if(!String.Equals(base.Value, str, StringComparison.Ordinal))
						base.Value = str;
				}
				return base.Value;
			}
			set
			{
				base.Value = value;


				if(CellControl != null && m_Converter != null && value != null)
				{
					m_Updating = true;
					// The converter's result is cast to a DrawingLayer array, so any other result
					// type throws here.
					CellControl.Layers = (FTCircuit.DrawingLayer[])m_Converter.ConvertFromInvariantString(value);
					m_Updating = false;
				}
			}
		}

		private CircuitStyleArrayConverter m_Converter = new CircuitStyleArrayConverter();
		private bool m_Updating;

		/// <summary>
		/// Stays 0 until set, which gives the control zero height.
		/// </summary>
		public int ControlHeight { get; set; }
		
		public DrawingLayerOptionCell(string ident, string value) : base(CellType.UserControlCell)
		{
			this.Ident = ident;
			CellControl = new DrawingLayerCtrl.DrawingLayerControl();
			this.Value = value;
			// Changes are reported only when a cell edit ends, not on every keystroke.
			CellControl.CellEndEdit += CellControl_CellEndEdit;
		}

        /// <summary>
        /// Takes the full available width and the configured ControlHeight, unlike the fixed-size
        /// cells.
        /// </summary>
        protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return new Size(availableWidth, ControlHeight);
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToMaximum(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}

		private void CellControl_CellEndEdit(object sender, DrawingLayerCtrl.DrawingLayerControl.LayerCellEndEditEventArgs e)
		{
			if(m_Updating)
				return;
			OnValueChanged(this, new FSOptionEventArgs(Ident, Value));
		}			
	}
			
	// ------------------------------------------------------------------------
	// PreviewOptionCell
	// ------------------------------------------------------------------------
	public class PreviewOptionCell : OptionCell
	{
		/// <summary>
		/// This cell only displays; it has no Value override and raises no change events.
		/// </summary>
		public new DimensionPreviewControl CellControl
		{
			get
			{
				return _cellControl as DimensionPreviewControl;
			}
			private set
			{
				this._cellControl = value;
			}
		}

		public int ControlHeight { get; set; }

		public PreviewOptionCell(string ident) : base(CellType.UserControlCell)
		{
			this.Ident = ident;

			CellControl = new DimensionPreviewControl();
			CellControl.BorderStyle = BorderStyle.FixedSingle;
			CellControl.BackColor = System.Drawing.SystemColors.Window;
		}

        /// <summary>
        /// Width follows availableWidth; height is ControlHeight, 0 until set.
        /// </summary>
        protected override Size DetermineEffectiveControlSize(int availableWidth)
		{
			return new Size(availableWidth, ControlHeight);
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToMaximum(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}
	}

	// ------------------------------------------------------------------------
	// DimensionPreviewControl
	// ------------------------------------------------------------------------
	public class DimensionPreviewControl : PreviewControl
	{
		public int NumberOfDecimals
		{
			get
			{
				return m_NumberOfDecimals;
			}
			set
			{
				this.m_NumberOfDecimals = value;
				// The preview bitmap is rebuilt only while RedrawPreviewBitmaps is set, so values assigned
				// before that are used at the next rebuild.
				if (RedrawPreviewBitmaps)
					UpdateFontPreviewBitmap();
			}
		}
		private int m_NumberOfDecimals = 3;

		/// <summary>
		/// Each setter stores the value and re-renders only while RedrawPreviewBitmaps is set.
		/// </summary>
		public double Scaling
		{
			get
			{
				return m_Scaling;
			}
			set
			{
				this.m_Scaling = value;
				if (RedrawPreviewBitmaps)
					UpdateFontPreviewBitmap();
			}
		}
		private double m_Scaling = 1.0;
        public string LengthUnit
		{
			get
			{
				return m_LengthUnit;
			}
			set
			{
				this.m_LengthUnit = value;

				if (RedrawPreviewBitmaps)
					UpdateFontPreviewBitmap();
			}
		}
		private string m_LengthUnit = "mm";
		public string AngleUnit
		{
			get
			{
				return m_AngleUnit;
			}
			set
			{
				this.m_AngleUnit = value;

				if (RedrawPreviewBitmaps)
					UpdateFontPreviewBitmap();
			}
		}
		private string m_AngleUnit = "deg";
		public bool ShowUnit
		{
			get
			{
				return m_ShowUnit;
			}
			set
			{
				this.m_ShowUnit = value;

				if (RedrawPreviewBitmaps)
					UpdateFontPreviewBitmap();
			}
		}
		private bool m_ShowUnit = false;
		/// <summary>
		/// Alias for LengthUnit, so setting either property changes the same field and triggers the
		/// same redraw.
		/// </summary>
		public string DimensionUnit { get { return LengthUnit; } set { LengthUnit = value; } }
		public string DimensionAngleUnit { get { return AngleUnit; } set { AngleUnit = value; } }

		/// <summary>
		/// The file name is handed to the base class as the preview template.
		/// </summary>
		public DimensionPreviewControl() : base("DimensionPreviewControlTemplate.circ")
		{

		}

		/// <summary>
		/// Each $$NAME$$ placeholder in the template is replaced from four keys: NUMOFDECIMALS,
		/// SCALING, LENGTH-UNIT and ANGLE-UNIT.
		/// </summary>
		protected override string ReplaceTemplateVariablesWithValues(string template)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("NUMOFDECIMALS", NumberOfDecimals.ToString(CultureInfo.InvariantCulture));
			parameters.Add("SCALING", Scaling.ToString(CultureInfo.InvariantCulture));
			parameters.Add("LENGTH-UNIT", LengthUnit);
			parameters.Add("ANGLE-UNIT", AngleUnit);
			// Lazy match up to the next "$$"; a placeholder name outside the dictionary throws
			// KeyNotFoundException. For example, with Scaling 2.5, "$$SCALING$$" becomes "2.5"
			// through the invariant culture.
			string changed = System.Text.RegularExpressions.Regex.Replace(template, @"\$\$(.+?)\$\$",
				m => parameters[m.Groups[1].Value]);
			// ShowUnit has no placeholder; when false, the exact attribute text is removed, so a
			// differently spaced or quoted attribute stays in the template.
			if (!ShowUnit)
			{
				do
				{
					changed = changed.Replace("<attribute name=\"~ShowUnit\" value=\"true\" />", "");
				} while (changed.Contains("<attribute name=\"~ShowUnit\" value=\"true\" />"));
			}
			return changed;
		}
	}
}
