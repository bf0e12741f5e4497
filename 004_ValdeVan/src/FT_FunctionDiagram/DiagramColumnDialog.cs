/*
 * A modal WinForms dialog for editing the settings of one diagram column: state count and base
 * state, column numbering, and display options such as arrows, grid lines, texts, line color and
 * line style. The constructor builds the controls, links each option label to its checkbox, then
 * pushes the caller's values into the controls through the public properties. Those properties
 * read back by parsing the control text on every access and return a negative sentinel when
 * parsing fails. ButtonOK_Click validates the values field by field and sets DialogResult to OK
 * only when every check passes; the caller then reads the properties.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FT_FunctionDiagram
{
	public class DiagramColumnDialog : Form
	{
		private const int MaxStateCount = 20;

		private const int MaxColumnCount = 10000;

		private const int MaxRowCount = 10000;

		private const int MaxValue = 10000;

		/// <summary>
		/// Scratch target for int.TryParse, shared by every integer getter; it holds no value
		/// between calls.
		/// </summary>
		private int temp;

		private double parsedStepWidth;

		private Color lineColor;

		private FunctionDiagramGUI.OpenHelp openHelp;

		private System.ComponentModel.IContainer components;

		private GroupBox groupStates;

		private Label labelBaseState;

		private Label labelStateCount;

		private TextBox textBoxBaseState;

		private TextBox textBoxStateCount;

		private GroupBox groupRepresentation;

		private CheckBox checkBoxDisplayText2;

		private CheckBox checkBoxDisplayText1;

		private CheckBox checkBoxGridVertical;

		private CheckBox checkBoxArrows;

		private Label labelLineColor;

		private Label labelLineStyle;

		private GroupBox groupNumbering;

		private CheckBox checkBoxLoop;

		private Label labelStepWidth;

		private Label labelNumber;

		private Label labelStartNumber;

		private Label labelStartColumn;

		private TextBox textBoxStepWidth;

		private TextBox textBoxStartColumn;

		private TextBox textBoxStartNumber;

		private TextBox textBoxNumber;

		private Button buttonOK;

		private Button buttonCancel;

		private Button buttonHelp;

		private Panel panelLineColor;

		private Button buttonLineColor;

		private TableLayoutPanel tableNumbering;

		private Label labelLoop;

		private TableLayoutPanel tableRepresentation;

		private Label labelArrows;

		private Label labelGridVertical;

		private Label labelText1;

		private Label labelText2;

		private TableLayoutPanel tableStates;

		private LineCtrls.LineStyleControl lineStyleControl;

		private TableLayoutPanel tableButtons;

		private Label labelGridHorizontal;

		private CheckBox checkBoxGridHorizontal;

		/// <summary>
		/// Returns -1 for unparsable text, so an empty box fails the range check in ButtonOK_Click.
		/// </summary>
		public int StateCount
		{
			get
			{
				if (int.TryParse(textBoxStateCount.Text, out temp))
				{
					return temp;
				}
				return -1;
			}
			set
			{
				if (textBoxStateCount != null)
				{
					textBoxStateCount.Text = value.ToString();
				}
			}
		}

		/// <summary>
		/// The box shows the base state one-based while the property is zero-based: text "3" reads
		/// as 2, and setting 0 writes "1". Text "0" reads as -1, which validation accepts.
		/// Unparsable text gives -2 so that it falls below that accepted -1.
		/// </summary>
		public int BaseState
		{
			get
			{
				if (int.TryParse(textBoxBaseState.Text, out temp))
				{
					return temp - 1;
				}
				return -2;
			}
			set
			{
				if (textBoxBaseState != null)
				{
					textBoxBaseState.Text = (value + 1).ToString();
				}
			}
		}

		/// <summary>
		/// Any value below 1 is reported as -1, so "0" and "abc" look the same to the caller.
		/// </summary>
		public int StartColumn
		{
			get
			{
				if (int.TryParse(textBoxStartColumn.Text, out temp) && temp >= 1)
				{
					return temp;
				}
				return -1;
			}
			set
			{
				if (textBoxStartColumn != null)
				{
					textBoxStartColumn.Text = value.ToString();
				}
			}
		}

		public int StartNumber
		{
			get
			{
				if (int.TryParse(textBoxStartNumber.Text, out temp))
				{
					return temp;
				}
				return -1;
			}
			set
			{
				if (textBoxStartNumber != null)
				{
					textBoxStartNumber.Text = value.ToString();
				}
			}
		}

		public int Number
		{
			get
			{
				if (int.TryParse(textBoxNumber.Text, out temp))
				{
					return temp;
				}
				return -1;
			}
			set
			{
				if (textBoxNumber != null)
				{
					textBoxNumber.Text = value.ToString();
				}
			}
		}

		/// <summary>
		/// A comma is swapped for a dot and the text is parsed with the invariant culture, so "2,5"
		/// and "2.5" both read as 2.5. If the box is null the whole chain yields null, TryParse
		/// fails and -1.0 comes back. The setter writes at most one decimal, so 3.0 shows as "3"
		/// and 1.5 as "1.5".
		/// </summary>
		public double StepWidth
		{
			get
			{
				if (double.TryParse(textBoxStepWidth?.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out parsedStepWidth))
				{
					return parsedStepWidth;
				}
				return -1.0;
			}
			set
			{
				if (textBoxStepWidth != null)
				{
					textBoxStepWidth.Text = value.ToString("0.#", CultureInfo.InvariantCulture);
				}
			}
		}

		public bool Loop
		{
			get
			{
				return checkBoxLoop?.Checked ?? false;
			}
			set
			{
				if (checkBoxLoop != null)
				{
					checkBoxLoop.Checked = value;
				}
			}
		}

		public bool DisplayArrows
		{
			get
			{
				return checkBoxArrows?.Checked ?? false;
			}
			set
			{
				if (checkBoxArrows != null)
				{
					checkBoxArrows.Checked = value;
				}
			}
		}

		public bool DisplayGridHorizontal
		{
			get
			{
				return checkBoxGridHorizontal?.Checked ?? false;
			}
			set
			{
				if (checkBoxGridHorizontal != null)
				{
					checkBoxGridHorizontal.Checked = value;
				}
			}
		}

		public bool DisplayGridVertical
		{
			get
			{
				return checkBoxGridVertical?.Checked ?? false;
			}
			set
			{
				if (checkBoxGridVertical != null)
				{
					checkBoxGridVertical.Checked = value;
				}
			}
		}

		public bool DisplayText1
		{
			get
			{
				return checkBoxDisplayText1?.Checked ?? false;
			}
			set
			{
				if (checkBoxDisplayText1 != null)
				{
					checkBoxDisplayText1.Checked = value;
				}
			}
		}

		public bool DisplayText2
		{
			get
			{
				return checkBoxDisplayText2?.Checked ?? false;
			}
			set
			{
				if (checkBoxDisplayText2 != null)
				{
					checkBoxDisplayText2.Checked = value;
				}
			}
		}

		/// <summary>
		/// The color lives in the field, not in the panel; the panel only mirrors it as its
		/// background.
		/// </summary>
		public Color LineColor
		{
			get
			{
				return lineColor;
			}
			set
			{
				lineColor = value;
				if (panelLineColor != null)
				{
					panelLineColor.BackColor = lineColor;
				}
			}
		}

		/// <summary>
		/// Only Dash, DashDot and Dot map across. Every other DashStyle is stored as the plain
		/// line, and the plain line reads back as Solid, so DashDotDot or Custom are lost on a
		/// round trip.
		/// </summary>
		public System.Drawing.Drawing2D.DashStyle LineStyle
		{
			get
			{
				switch (lineStyleControl.style)
				{
					case GalriVia.LineStyle.STY_DASH:
						return System.Drawing.Drawing2D.DashStyle.Dash;
					case GalriVia.LineStyle.STY_DASHDOT:
						return System.Drawing.Drawing2D.DashStyle.DashDot;
					case GalriVia.LineStyle.STY_DOT:
						return System.Drawing.Drawing2D.DashStyle.Dot;
					default:
						return System.Drawing.Drawing2D.DashStyle.Solid;
				}
			}
			set
			{
				switch (value)
				{
					case System.Drawing.Drawing2D.DashStyle.Dash:
						lineStyleControl.style = GalriVia.LineStyle.STY_DASH;
						break;
					case System.Drawing.Drawing2D.DashStyle.DashDot:
						lineStyleControl.style = GalriVia.LineStyle.STY_DASHDOT;
						break;
					case System.Drawing.Drawing2D.DashStyle.Dot:
						lineStyleControl.style = GalriVia.LineStyle.STY_DOT;
						break;
					default:
						lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
						break;
				}
			}
		}

		public DiagramColumnDialog(int stateCount, int baseState, int startColumn, int startNumber, int number, double stepwidth, bool loop, bool displayArrows, bool displayGridHorizontal, bool displayGridVertical, bool displayText1, bool displayText2, Color lineColor, System.Drawing.Drawing2D.DashStyle lineStyle, FunctionDiagramGUI.OpenHelp openHelp)
		{
			// Must run first: the Tag links and the property setters below write into controls
			// created here.
			InitializeComponent();
			// Each option label carries its checkbox in Tag so OptionLabel_Click can toggle it.
			labelArrows.Tag = checkBoxArrows;
			labelGridVertical.Tag = checkBoxGridVertical;
			labelGridHorizontal.Tag = checkBoxGridHorizontal;
			labelText1.Tag = checkBoxDisplayText1;
			labelText2.Tag = checkBoxDisplayText2;
			labelLoop.Tag = checkBoxLoop;
			FunctionDiagramGUI.FunctionDiagramEditorForm._f5638_(this);
			Initialize(stateCount, baseState, startColumn, startNumber, number, stepwidth, loop, displayArrows, displayGridHorizontal, displayGridVertical, displayText1, displayText2, lineColor, lineStyle, openHelp);
		}

		/// <summary>
		/// Routes each value through its property setter, so conversions such as BaseState's
		/// one-based display and StepWidth's formatting are applied.
		/// </summary>
		private void Initialize(int stateCount, int baseState, int startColumn, int startNumber, int number, double stepwidth, bool loop, bool displayArrows, bool displayGridHorizontal, bool displayGridVertical, bool displayText1, bool displayText2, Color lineColor, System.Drawing.Drawing2D.DashStyle lineStyle, FunctionDiagramGUI.OpenHelp openHelp)
		{
			StateCount = stateCount;
			BaseState = baseState;
			StartColumn = startColumn;
			StartNumber = startNumber;
			Number = number;
			StepWidth = stepwidth;
			Loop = loop;
			DisplayArrows = displayArrows;
			DisplayGridHorizontal = displayGridHorizontal;
			DisplayGridVertical = displayGridVertical;
			DisplayText1 = displayText1;
			DisplayText2 = displayText2;
			LineColor = lineColor;
			LineStyle = lineStyle;
			this.openHelp = openHelp;
		}

		/// <summary>
		/// Checks run in a fixed order. The first failure shows a range message, focuses and
		/// selects the offending box, and returns with the dialog still open. Because every getter
		/// re-parses the text, an unparsable entry arrives as its negative sentinel and fails its
		/// range check.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			if (StateCount < 0 || StateCount > MaxStateCount)
			{
				MessageBox.Show(FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_._f565f_(0.0, MaxStateCount, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxStateCount.Focus();
				textBoxStateCount.SelectAll();
				return;
			}
			// With zero states the base state is not checked. Otherwise the zero-based value may
			// range from -1 to StateCount-1; for example, with StateCount 4, the texts "0" to "4"
			// pass.
			if (StateCount != 0 && (BaseState < -1 || BaseState >= StateCount))
			{
				MessageBox.Show(FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_._f565f_(0.0, StateCount, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxBaseState.Focus();
				textBoxBaseState.SelectAll();
				return;
			}
			if (Number < 0 || Number > MaxValue)
			{
				MessageBox.Show(FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_._f565f_(0.0, MaxValue, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNumber.Focus();
				textBoxNumber.SelectAll();
				return;
			}
			if (StartColumn < 1 || StartColumn > MaxValue)
			{
				MessageBox.Show(FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_._f565f_(1.0, MaxValue, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxStartColumn.Focus();
				textBoxStartColumn.SelectAll();
				return;
			}
			if (StartNumber < 0 || StartNumber > MaxValue)
			{
				MessageBox.Show(FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_._f565f_(0.0, MaxValue, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxStartNumber.Focus();
				textBoxStartNumber.SelectAll();
				return;
			}
			// Step width must lie between 0.1 and 1000 inclusive; the -1.0 parse sentinel falls
			// below this range.
			if (StepWidth < 0.1 || StepWidth > 1000.0)
			{
				MessageBox.Show(FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_._f565f_(0.1, 1000.0, "0.#"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxStepWidth.Focus();
				textBoxStepWidth.SelectAll();
				return;
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// buttonCancel also has DialogResult Cancel and is the form's CancelButton, so Esc closes
		/// the dialog the same way.
		/// </summary>
		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The picker opens on the current color, and LineColor changes only when the user confirms
		/// with OK.
		/// </summary>
		private void ButtonLineColor_Click(object sender, EventArgs e)
		{
			try
			{
				using (ColorDialog colorDialog = new ColorDialog())
				{
					colorDialog.Color = LineColor;
					if (colorDialog.ShowDialog() == DialogResult.OK)
					{
						LineColor = colorDialog.Color;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clicking a tagged label flips its checkbox, so the label text works as a larger click
		/// target.
		/// </summary>
		private void OptionLabel_Click(object sender, EventArgs e)
		{
			if (sender is Label label)
			{
				if (label.Tag is CheckBox checkBox)
				{
					checkBox.Checked = !checkBox.Checked;
				}
			}
		}

		/// <summary>
		/// Passes a fixed topic key to the help delegate; a null delegate does nothing.
		/// </summary>
		private void ButtonHelp_Click(object sender, EventArgs e)
		{
			openHelp?.Invoke("dsd-diagram-column-dialog");
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then hands off to the base
		/// form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds three group boxes with table layouts and a button row. Option labels get
		/// OptionLabel_Click and the buttons their handlers. Layout is suspended while controls are
		/// added and resumed at the end, so the tables arrange their cells once.
		/// </summary>
		private void InitializeComponent()
		{
			groupStates = new System.Windows.Forms.GroupBox();
			tableStates = new System.Windows.Forms.TableLayoutPanel();
			textBoxBaseState = new System.Windows.Forms.TextBox();
			labelBaseState = new System.Windows.Forms.Label();
			labelStateCount = new System.Windows.Forms.Label();
			textBoxStateCount = new System.Windows.Forms.TextBox();
			groupRepresentation = new System.Windows.Forms.GroupBox();
			tableRepresentation = new System.Windows.Forms.TableLayoutPanel();
			lineStyleControl = new LineCtrls.LineStyleControl();
			labelLineStyle = new System.Windows.Forms.Label();
			buttonLineColor = new System.Windows.Forms.Button();
			panelLineColor = new System.Windows.Forms.Panel();
			labelLineColor = new System.Windows.Forms.Label();
			checkBoxArrows = new System.Windows.Forms.CheckBox();
			checkBoxGridVertical = new System.Windows.Forms.CheckBox();
			checkBoxDisplayText2 = new System.Windows.Forms.CheckBox();
			checkBoxDisplayText1 = new System.Windows.Forms.CheckBox();
			labelArrows = new System.Windows.Forms.Label();
			labelGridVertical = new System.Windows.Forms.Label();
			labelText1 = new System.Windows.Forms.Label();
			labelText2 = new System.Windows.Forms.Label();
			labelGridHorizontal = new System.Windows.Forms.Label();
			checkBoxGridHorizontal = new System.Windows.Forms.CheckBox();
			groupNumbering = new System.Windows.Forms.GroupBox();
			tableNumbering = new System.Windows.Forms.TableLayoutPanel();
			textBoxStepWidth = new System.Windows.Forms.TextBox();
			checkBoxLoop = new System.Windows.Forms.CheckBox();
			textBoxNumber = new System.Windows.Forms.TextBox();
			labelLoop = new System.Windows.Forms.Label();
			labelStepWidth = new System.Windows.Forms.Label();
			textBoxStartColumn = new System.Windows.Forms.TextBox();
			labelNumber = new System.Windows.Forms.Label();
			labelStartColumn = new System.Windows.Forms.Label();
			labelStartNumber = new System.Windows.Forms.Label();
			textBoxStartNumber = new System.Windows.Forms.TextBox();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			buttonHelp = new System.Windows.Forms.Button();
			tableButtons = new System.Windows.Forms.TableLayoutPanel();
			groupStates.SuspendLayout();
			tableStates.SuspendLayout();
			groupRepresentation.SuspendLayout();
			tableRepresentation.SuspendLayout();
			groupNumbering.SuspendLayout();
			tableNumbering.SuspendLayout();
			tableButtons.SuspendLayout();
			SuspendLayout();
			// 
			// groupStates
			// 
			groupStates.Controls.Add(tableStates);
			groupStates.Location = new System.Drawing.Point(12, 12);
			groupStates.Name = "groupStates";
			groupStates.Size = new System.Drawing.Size(198, 97);
			groupStates.TabIndex = 0;
			groupStates.TabStop = false;
			groupStates.Text = "~LabelStates";
			// 
			// tableStates
			// 
			tableStates.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tableStates.ColumnCount = 2;
			tableStates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableStates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableStates.Controls.Add(textBoxBaseState, 1, 1);
			tableStates.Controls.Add(labelBaseState, 0, 1);
			tableStates.Controls.Add(labelStateCount, 0, 0);
			tableStates.Controls.Add(textBoxStateCount, 1, 0);
			tableStates.Location = new System.Drawing.Point(6, 19);
			tableStates.Name = "tableStates";
			tableStates.RowCount = 3;
			tableStates.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableStates.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableStates.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableStates.Size = new System.Drawing.Size(186, 72);
			tableStates.TabIndex = 5;
			// 
			// textBoxBaseState
			// 
			textBoxBaseState.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBoxBaseState.Location = new System.Drawing.Point(98, 38);
			textBoxBaseState.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			textBoxBaseState.Name = "textBoxBaseState";
			textBoxBaseState.Size = new System.Drawing.Size(85, 20);
			textBoxBaseState.TabIndex = 1;
			// 
			// labelBaseState
			// 
			labelBaseState.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelBaseState.AutoSize = true;
			labelBaseState.Location = new System.Drawing.Point(3, 41);
			labelBaseState.Name = "labelBaseState";
			labelBaseState.Size = new System.Drawing.Size(89, 13);
			labelBaseState.TabIndex = 2;
			labelBaseState.Text = "~LabelBaseState";
			// 
			// labelStateCount
			// 
			labelStateCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelStateCount.AutoSize = true;
			labelStateCount.Location = new System.Drawing.Point(15, 9);
			labelStateCount.Name = "labelStateCount";
			labelStateCount.Size = new System.Drawing.Size(77, 13);
			labelStateCount.TabIndex = 0;
			labelStateCount.Text = "~LabelNumber";
			// 
			// textBoxStateCount
			// 
			textBoxStateCount.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBoxStateCount.Location = new System.Drawing.Point(98, 6);
			textBoxStateCount.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			textBoxStateCount.Name = "textBoxStateCount";
			textBoxStateCount.Size = new System.Drawing.Size(85, 20);
			textBoxStateCount.TabIndex = 0;
			// 
			// groupRepresentation
			// 
			groupRepresentation.Controls.Add(tableRepresentation);
			groupRepresentation.Location = new System.Drawing.Point(12, 115);
			groupRepresentation.Name = "groupRepresentation";
			groupRepresentation.Size = new System.Drawing.Size(198, 228);
			groupRepresentation.TabIndex = 2;
			groupRepresentation.TabStop = false;
			groupRepresentation.Text = "~LabelRepresentation";
			// 
			// tableRepresentation
			// 
			tableRepresentation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tableRepresentation.ColumnCount = 3;
			tableRepresentation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableRepresentation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableRepresentation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableRepresentation.Controls.Add(lineStyleControl, 1, 6);
			tableRepresentation.Controls.Add(labelLineStyle, 0, 6);
			tableRepresentation.Controls.Add(buttonLineColor, 2, 5);
			tableRepresentation.Controls.Add(panelLineColor, 1, 5);
			tableRepresentation.Controls.Add(labelLineColor, 0, 5);
			tableRepresentation.Controls.Add(checkBoxArrows, 2, 0);
			tableRepresentation.Controls.Add(checkBoxGridVertical, 2, 2);
			tableRepresentation.Controls.Add(checkBoxDisplayText2, 2, 4);
			tableRepresentation.Controls.Add(checkBoxDisplayText1, 2, 3);
			tableRepresentation.Controls.Add(labelArrows, 0, 0);
			tableRepresentation.Controls.Add(labelGridVertical, 0, 2);
			tableRepresentation.Controls.Add(labelText1, 0, 3);
			tableRepresentation.Controls.Add(labelText2, 0, 4);
			tableRepresentation.Controls.Add(labelGridHorizontal, 0, 1);
			tableRepresentation.Controls.Add(checkBoxGridHorizontal, 2, 1);
			tableRepresentation.Location = new System.Drawing.Point(6, 16);
			tableRepresentation.Name = "tableRepresentation";
			tableRepresentation.RowCount = 8;
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableRepresentation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableRepresentation.Size = new System.Drawing.Size(186, 206);
			tableRepresentation.TabIndex = 5;
			// 
			// lineStyleControl
			// 
			lineStyleControl.Anchor = System.Windows.Forms.AnchorStyles.Left;
			tableRepresentation.SetColumnSpan(lineStyleControl, 2);
			lineStyleControl.Location = new System.Drawing.Point(102, 171);
			lineStyleControl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			lineStyleControl.Name = "lineStyleControl";
			lineStyleControl.Size = new System.Drawing.Size(81, 21);
			lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
			lineStyleControl.TabIndex = 6;
			// 
			// labelLineStyle
			// 
			labelLineStyle.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelLineStyle.AutoSize = true;
			labelLineStyle.Location = new System.Drawing.Point(13, 175);
			labelLineStyle.Name = "labelLineStyle";
			labelLineStyle.Size = new System.Drawing.Size(83, 13);
			labelLineStyle.TabIndex = 13;
			labelLineStyle.Text = "~LabelLineStyle";
			// 
			// buttonLineColor
			// 
			buttonLineColor.Anchor = System.Windows.Forms.AnchorStyles.Right;
			buttonLineColor.AutoSize = true;
			buttonLineColor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			buttonLineColor.Location = new System.Drawing.Point(157, 136);
			buttonLineColor.Name = "buttonLineColor";
			buttonLineColor.Size = new System.Drawing.Size(26, 23);
			buttonLineColor.TabIndex = 5;
			buttonLineColor.Text = "...";
			buttonLineColor.UseVisualStyleBackColor = true;
			buttonLineColor.Click += new System.EventHandler(ButtonLineColor_Click);
			// 
			// panelLineColor
			// 
			panelLineColor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			panelLineColor.BackColor = System.Drawing.Color.White;
			panelLineColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelLineColor.Location = new System.Drawing.Point(102, 136);
			panelLineColor.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			panelLineColor.Name = "panelLineColor";
			panelLineColor.Size = new System.Drawing.Size(49, 23);
			panelLineColor.TabIndex = 5;
			// 
			// labelLineColor
			// 
			labelLineColor.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelLineColor.AutoSize = true;
			labelLineColor.Location = new System.Drawing.Point(12, 141);
			labelLineColor.Name = "labelLineColor";
			labelLineColor.Size = new System.Drawing.Size(84, 13);
			labelLineColor.TabIndex = 10;
			labelLineColor.Text = "~LabelLineColor";
			// 
			// checkBoxArrows
			// 
			checkBoxArrows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			checkBoxArrows.AutoSize = true;
			checkBoxArrows.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			checkBoxArrows.Location = new System.Drawing.Point(157, 6);
			checkBoxArrows.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			checkBoxArrows.Name = "checkBoxArrows";
			checkBoxArrows.Size = new System.Drawing.Size(15, 14);
			checkBoxArrows.TabIndex = 0;
			checkBoxArrows.UseVisualStyleBackColor = true;
			// 
			// checkBoxGridVertical
			// 
			checkBoxGridVertical.Anchor = System.Windows.Forms.AnchorStyles.Left;
			checkBoxGridVertical.AutoSize = true;
			checkBoxGridVertical.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			checkBoxGridVertical.Location = new System.Drawing.Point(157, 58);
			checkBoxGridVertical.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			checkBoxGridVertical.Name = "checkBoxGridVertical";
			checkBoxGridVertical.Size = new System.Drawing.Size(15, 14);
			checkBoxGridVertical.TabIndex = 2;
			checkBoxGridVertical.UseVisualStyleBackColor = true;
			// 
			// checkBoxDisplayText2
			// 
			checkBoxDisplayText2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			checkBoxDisplayText2.AutoSize = true;
			checkBoxDisplayText2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			checkBoxDisplayText2.Location = new System.Drawing.Point(157, 110);
			checkBoxDisplayText2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			checkBoxDisplayText2.Name = "checkBoxDisplayText2";
			checkBoxDisplayText2.Size = new System.Drawing.Size(15, 14);
			checkBoxDisplayText2.TabIndex = 4;
			checkBoxDisplayText2.UseVisualStyleBackColor = true;
			// 
			// checkBoxDisplayText1
			// 
			checkBoxDisplayText1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			checkBoxDisplayText1.AutoSize = true;
			checkBoxDisplayText1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			checkBoxDisplayText1.Location = new System.Drawing.Point(157, 84);
			checkBoxDisplayText1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			checkBoxDisplayText1.Name = "checkBoxDisplayText1";
			checkBoxDisplayText1.Size = new System.Drawing.Size(15, 14);
			checkBoxDisplayText1.TabIndex = 3;
			checkBoxDisplayText1.UseVisualStyleBackColor = true;
			// 
			// labelArrows
			// 
			labelArrows.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelArrows.AutoSize = true;
			tableRepresentation.SetColumnSpan(labelArrows, 2);
			labelArrows.Location = new System.Drawing.Point(40, 6);
			labelArrows.Name = "labelArrows";
			labelArrows.Size = new System.Drawing.Size(111, 13);
			labelArrows.TabIndex = 0;
			labelArrows.Text = "~OptionDisplayArrows";
			labelArrows.Click += new System.EventHandler(OptionLabel_Click);
			// 
			// labelGridVertical
			// 
			labelGridVertical.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelGridVertical.AutoSize = true;
			tableRepresentation.SetColumnSpan(labelGridVertical, 2);
			labelGridVertical.Location = new System.Drawing.Point(18, 58);
			labelGridVertical.Name = "labelGridVertical";
			labelGridVertical.Size = new System.Drawing.Size(133, 13);
			labelGridVertical.TabIndex = 4;
			labelGridVertical.Text = "~OptionDisplayGridVertical";
			labelGridVertical.Click += new System.EventHandler(OptionLabel_Click);
			// 
			// labelText1
			// 
			labelText1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelText1.AutoSize = true;
			tableRepresentation.SetColumnSpan(labelText1, 2);
			labelText1.Location = new System.Drawing.Point(45, 84);
			labelText1.Name = "labelText1";
			labelText1.Size = new System.Drawing.Size(106, 13);
			labelText1.TabIndex = 6;
			labelText1.Text = "~OptionDisplayText1";
			labelText1.Click += new System.EventHandler(OptionLabel_Click);
			// 
			// labelText2
			// 
			labelText2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelText2.AutoSize = true;
			tableRepresentation.SetColumnSpan(labelText2, 2);
			labelText2.Location = new System.Drawing.Point(45, 110);
			labelText2.Name = "labelText2";
			labelText2.Size = new System.Drawing.Size(106, 13);
			labelText2.TabIndex = 8;
			labelText2.Text = "~OptionDisplayText2";
			labelText2.Click += new System.EventHandler(OptionLabel_Click);
			// 
			// labelGridHorizontal
			// 
			labelGridHorizontal.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelGridHorizontal.AutoSize = true;
			tableRepresentation.SetColumnSpan(labelGridHorizontal, 2);
			labelGridHorizontal.Location = new System.Drawing.Point(6, 32);
			labelGridHorizontal.Name = "labelGridHorizontal";
			labelGridHorizontal.Size = new System.Drawing.Size(145, 13);
			labelGridHorizontal.TabIndex = 2;
			labelGridHorizontal.Text = "~OptionDisplayGridHorizontal";
			labelGridHorizontal.Click += new System.EventHandler(OptionLabel_Click);
			// 
			// checkBoxGridHorizontal
			// 
			checkBoxGridHorizontal.Anchor = System.Windows.Forms.AnchorStyles.Left;
			checkBoxGridHorizontal.AutoSize = true;
			checkBoxGridHorizontal.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			checkBoxGridHorizontal.Location = new System.Drawing.Point(157, 32);
			checkBoxGridHorizontal.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			checkBoxGridHorizontal.Name = "checkBoxGridHorizontal";
			checkBoxGridHorizontal.Size = new System.Drawing.Size(15, 14);
			checkBoxGridHorizontal.TabIndex = 1;
			checkBoxGridHorizontal.UseVisualStyleBackColor = true;
			// 
			// groupNumbering
			// 
			groupNumbering.Controls.Add(tableNumbering);
			groupNumbering.Location = new System.Drawing.Point(227, 12);
			groupNumbering.Name = "groupNumbering";
			groupNumbering.Size = new System.Drawing.Size(173, 189);
			groupNumbering.TabIndex = 1;
			groupNumbering.TabStop = false;
			groupNumbering.Text = "~LabelNumbering";
			// 
			// tableNumbering
			// 
			tableNumbering.AutoSize = true;
			tableNumbering.ColumnCount = 2;
			tableNumbering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableNumbering.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableNumbering.Controls.Add(textBoxStepWidth, 1, 3);
			tableNumbering.Controls.Add(checkBoxLoop, 1, 4);
			tableNumbering.Controls.Add(textBoxNumber, 1, 0);
			tableNumbering.Controls.Add(labelLoop, 0, 4);
			tableNumbering.Controls.Add(labelStepWidth, 0, 3);
			tableNumbering.Controls.Add(textBoxStartColumn, 1, 1);
			tableNumbering.Controls.Add(labelNumber, 0, 0);
			tableNumbering.Controls.Add(labelStartColumn, 0, 1);
			tableNumbering.Controls.Add(labelStartNumber, 0, 2);
			tableNumbering.Controls.Add(textBoxStartNumber, 1, 2);
			tableNumbering.Location = new System.Drawing.Point(9, 19);
			tableNumbering.Name = "tableNumbering";
			tableNumbering.RowCount = 6;
			tableNumbering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			tableNumbering.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableNumbering.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableNumbering.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableNumbering.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableNumbering.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableNumbering.Size = new System.Drawing.Size(158, 160);
			tableNumbering.TabIndex = 5;
			// 
			// textBoxStepWidth
			// 
			textBoxStepWidth.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBoxStepWidth.Location = new System.Drawing.Point(108, 102);
			textBoxStepWidth.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			textBoxStepWidth.Name = "textBoxStepWidth";
			textBoxStepWidth.Size = new System.Drawing.Size(47, 20);
			textBoxStepWidth.TabIndex = 3;
			// 
			// checkBoxLoop
			// 
			checkBoxLoop.Anchor = System.Windows.Forms.AnchorStyles.Left;
			checkBoxLoop.AutoSize = true;
			checkBoxLoop.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			checkBoxLoop.Location = new System.Drawing.Point(108, 134);
			checkBoxLoop.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			checkBoxLoop.Name = "checkBoxLoop";
			checkBoxLoop.Size = new System.Drawing.Size(15, 14);
			checkBoxLoop.TabIndex = 4;
			checkBoxLoop.UseVisualStyleBackColor = true;
			// 
			// textBoxNumber
			// 
			textBoxNumber.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBoxNumber.Location = new System.Drawing.Point(108, 6);
			textBoxNumber.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			textBoxNumber.Name = "textBoxNumber";
			textBoxNumber.Size = new System.Drawing.Size(47, 20);
			textBoxNumber.TabIndex = 0;
			// 
			// labelLoop
			// 
			labelLoop.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelLoop.AutoSize = true;
			labelLoop.Location = new System.Drawing.Point(33, 134);
			labelLoop.Name = "labelLoop";
			labelLoop.Size = new System.Drawing.Size(69, 13);
			labelLoop.TabIndex = 8;
			labelLoop.Text = "~OptionLoop";
			labelLoop.Click += new System.EventHandler(OptionLabel_Click);
			// 
			// labelStepWidth
			// 
			labelStepWidth.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelStepWidth.AutoSize = true;
			labelStepWidth.Location = new System.Drawing.Point(12, 105);
			labelStepWidth.Name = "labelStepWidth";
			labelStepWidth.Size = new System.Drawing.Size(90, 13);
			labelStepWidth.TabIndex = 6;
			labelStepWidth.Text = "~LabelStepWidth";
			// 
			// textBoxStartColumn
			// 
			textBoxStartColumn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBoxStartColumn.Location = new System.Drawing.Point(108, 38);
			textBoxStartColumn.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			textBoxStartColumn.Name = "textBoxStartColumn";
			textBoxStartColumn.Size = new System.Drawing.Size(47, 20);
			textBoxStartColumn.TabIndex = 1;
			// 
			// labelNumber
			// 
			labelNumber.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelNumber.AutoSize = true;
			labelNumber.Location = new System.Drawing.Point(25, 9);
			labelNumber.Name = "labelNumber";
			labelNumber.Size = new System.Drawing.Size(77, 13);
			labelNumber.TabIndex = 4;
			labelNumber.Text = "~LabelNumber";
			// 
			// labelStartColumn
			// 
			labelStartColumn.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelStartColumn.AutoSize = true;
			labelStartColumn.Location = new System.Drawing.Point(5, 41);
			labelStartColumn.Name = "labelStartColumn";
			labelStartColumn.Size = new System.Drawing.Size(97, 13);
			labelStartColumn.TabIndex = 0;
			labelStartColumn.Text = "~LabelStartColumn";
			// 
			// labelStartNumber
			// 
			labelStartNumber.Anchor = System.Windows.Forms.AnchorStyles.Right;
			labelStartNumber.AutoSize = true;
			labelStartNumber.Location = new System.Drawing.Point(3, 73);
			labelStartNumber.Name = "labelStartNumber";
			labelStartNumber.Size = new System.Drawing.Size(99, 13);
			labelStartNumber.TabIndex = 2;
			labelStartNumber.Text = "~LabelStartNumber";
			// 
			// textBoxStartNumber
			// 
			textBoxStartNumber.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBoxStartNumber.Location = new System.Drawing.Point(108, 70);
			textBoxStartNumber.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			textBoxStartNumber.Name = "textBoxStartNumber";
			textBoxStartNumber.Size = new System.Drawing.Size(47, 20);
			textBoxStartNumber.TabIndex = 2;
			// 
			// buttonOK
			// 
			buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			buttonOK.Location = new System.Drawing.Point(11, 11);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(89, 23);
			buttonOK.TabIndex = 0;
			buttonOK.Text = "~ButtonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new System.EventHandler(ButtonOK_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(106, 11);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(89, 23);
			buttonCancel.TabIndex = 1;
			buttonCancel.Text = "~ButtonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new System.EventHandler(ButtonCancel_Click);
			// 
			// buttonHelp
			// 
			buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			buttonHelp.Location = new System.Drawing.Point(201, 11);
			buttonHelp.Name = "buttonHelp";
			buttonHelp.Size = new System.Drawing.Size(89, 23);
			buttonHelp.TabIndex = 2;
			buttonHelp.Text = "~ButtonHelp";
			buttonHelp.UseVisualStyleBackColor = true;
			buttonHelp.Click += new System.EventHandler(ButtonHelp_Click);
			// 
			// tableButtons
			// 
			tableButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			tableButtons.ColumnCount = 4;
			tableButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableButtons.Controls.Add(buttonOK, 1, 1);
			tableButtons.Controls.Add(buttonHelp, 3, 1);
			tableButtons.Controls.Add(buttonCancel, 2, 1);
			tableButtons.Location = new System.Drawing.Point(107, 349);
			tableButtons.Name = "tableButtons";
			tableButtons.RowCount = 2;
			tableButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableButtons.Size = new System.Drawing.Size(293, 37);
			tableButtons.TabIndex = 5;
			// 
			// DiagramColumnDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(412, 398);
			Controls.Add(tableButtons);
			Controls.Add(groupRepresentation);
			Controls.Add(groupNumbering);
			Controls.Add(groupStates);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DiagramColumnDialog";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "~LabelDiagram";
			groupStates.ResumeLayout(false);
			tableStates.ResumeLayout(false);
			tableStates.PerformLayout();
			groupRepresentation.ResumeLayout(false);
			tableRepresentation.ResumeLayout(false);
			tableRepresentation.PerformLayout();
			groupNumbering.ResumeLayout(false);
			groupNumbering.PerformLayout();
			tableNumbering.ResumeLayout(false);
			tableNumbering.PerformLayout();
			tableButtons.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
