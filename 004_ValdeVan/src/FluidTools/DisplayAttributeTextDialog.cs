namespace FluidTools
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;
	using GalriVia;

	/// <summary>
	/// Modeless dialog that edits how one label component looks. It re-reads the component by id on
	/// every action and closes itself once the component is gone.
	/// </summary>
	public class DisplayAttributeTextDialog : Form
	{
		/// <summary>
		/// Fixed en-US format, so values are shown and parsed with '.' as the decimal separator
		/// whatever the user's locale.
		/// </summary>
		public static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;
		private bool error;
		private bool dialogOpen;
		private long componentId;
		private MainFrame mainFrame;
		private GalriVia.FTCircuit circ;
		private GalriVia.FTProject prj;
		private FTFontDialog.FontDialog fontDialog = new FTFontDialog.FontDialog();
		private static int lastFrameStyleIndex = 0;
		private IContainer components;
		private GroupBox groupBox1;
		private Button buttonColor;
		private Button buttonFont;
		private GroupBox groupBoxAlignment;
		private GroupBox groupBoxVertical;
		private RadioButton radioTop;
		private RadioButton radioBottom;
		private RadioButton radioVerticalCenter;
		private GroupBox groupBoxHorizontal;
		private RadioButton radioHorizontalCenter;
		private RadioButton radioRight;
		private RadioButton radioLeft;
		private GroupBox groupBoxScale;
		private Label labelY;
		private Label labelX;
		private TextBox textBoxScaleX;
		private TextBox textBoxScaleY;
		private Label labelDegrees;
		private Label labelRotation;
		private TextBox textBoxRotation;
		public Button ButtonApply;
		public Button ButtonCancel;
		public Button ButtonOK;
		private Button buttonFindTarget;
		private ColorDialog colorDialogText;
		private ColorDialog colorDialogBackground;
		public FontDialog systemFontDialog;
		public Button buttonHelp;
		private ComboBox comboBoxLayer;
		private Label label3;
		private CheckBox checkBoxFrameText;
		private ComboBox comboBoxFrameStyle;
		private Button buttonBackgroundColor;
		private CheckBox checkBoxBackgroundColor;

		public long _f23e_
		{
			get
			{
				return this.componentId;
			}
		}

		public DisplayAttributeTextDialog(GalriVia.FTCircuit ref_circ, GalriVia.FTProject project, long id, MainFrame parent_wnd)
		{
			this.InitializeComponent();
			SharedResources.TranslateControls(this);
			SharedResources.ReplaceHelpButton(this, this.buttonHelp, new CancelEventHandler(this.Form_HelpButtonClicked));
			this.mainFrame = parent_wnd;
			this.circ = ref_circ;
			this.prj = project;
			// The dialog stays registered with the main frame while open and is removed again in
			// Form_FormClosed.
			this.mainFrame.minorForms.Add(this);
			this.componentId = id;
			this.comboBoxFrameStyle.Items.Clear();
			this.comboBoxFrameStyle.Items.Add(SharedResources.TransProg("~MenuItemDrawRectangle"));
			this.comboBoxFrameStyle.Items.Add(SharedResources.TransProg("~RoundedRectangle"));
			this.comboBoxFrameStyle.Items.Add(SharedResources.TransProg("~StadiumShape"));
			this.comboBoxFrameStyle.Items.Add(SharedResources.TransProg("~MenuItemDrawEllipse"));
			// Title building is best effort; on any failure the title from InitializeComponent
			// stays.
			try
			{
				FTComponent comp = circ.FindComponent(componentId);
				if (comp.GraphProps.text_box != null && comp.GraphProps.text_box.LinkNames != null && comp.GraphProps.text_box.LinkNames.Length != 0)
				{
					FTComponent owner = comp.attached_object as FTComponent;
					if (owner != null && owner._f35c2_)
					{
						if (!string.IsNullOrEmpty(owner.GetAttributeValue(FTConst.PotentialDesignation)))
						{
							this.Text = owner.GetAttributeValue(FTConst.PotentialDesignation) + " - " + SharedResources.TransProg("~TitleElectricalPotential");
						}
						else
						{
							this.Text = SharedResources.TransProg("~TitleElectricalPotential");
						}
					}
					else
					{
						string[] lines = comp.GraphProps.text_box.LinkNames;
						// The first text line is split at its last dot. For "K1.NAME" the title
						// gets "K1." plus the converted "NAME". With no dot, or a dot at position
						// 0, the title is left unchanged.
						int dot = lines[0].LastIndexOf(".");
						if (dot > 0)
						{
							string prefix = lines[0].Substring(0, dot + 1);
							// A prefix starting with '?' is dropped and only the converted tail is
							// shown.
							if (prefix.StartsWith("?"))
							{
								prefix = "";
							}
							this.Text = this.Text + ": " + prefix + SharedResources._f343d_(lines[0].Substring(dot + 1), circ._f2efc_(this.mainFrame._f1456_(circ)), false);
						}
					}
				}
			}
			catch
			{
			}
		}

		private void Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.mainFrame.minorForms.Remove(this);
		}

		private void PopulateLayerList()
		{
			try
			{
				FTComponent comp = this.circ.FindComponent(componentId);
				if (comp == null)
				{
					this.Close();
					return;
				}
				this.comboBoxLayer.SuspendLayout();
				this.comboBoxLayer.Items.Clear();
				// Layers 1 to 255 are listed, so combo index = layer - 1. Missing entries are
				// created in the circuit's layer table as a side effect.
				for (int i = 1; i < 256; i++)
				{
					if (this.circ.DrawingLayers.Layers[i] == null)
					{
						this.circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
					}
					string description = (this.circ.DrawingLayers.Layers[i].description != null ? this.circ.DrawingLayers.Layers[i].description : "");
					this.comboBoxLayer.Items.Add(i.ToString() + " " + description);
				}
				int j = comp.GraphProps.layer;
				// Layer numbers above 255 or below 0 are shown as layer 1.
				if (j < 0 || j > 255)
				{
					j = 1;
				}
				this.comboBoxLayer.SelectedIndex = j - 1;
				this.comboBoxLayer.ResumeLayout();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reloads every control from the component. This runs on each activation, so edits that
		/// were not applied are replaced by the stored values.
		/// </summary>
		public void SetupDialog()
		{
			try
			{
				FTComponent comp = this.circ.FindComponent(componentId);
				if (comp == null)
				{
					this.Close();
					return;
				}
				// Paired with the _f2f46_ call at the end of the method.
				this.circ._f2f44_(false);
				this.SuspendLayout();
				this.PopulateLayerList();
				// Written with the same en-US format that ButtonApply_Click parses, so unchanged
				// text reads back as the same value.
				this.textBoxScaleX.Text = String.Format(_f138_, "{0:G}", comp.GraphProps._f247_);
				this.textBoxScaleY.Text = String.Format(_f138_, "{0:G}", comp.GraphProps._f248_);
				this.textBoxRotation.Text = String.Format(_f138_, "{0:G}", comp.GraphProps.rotation);
				this.colorDialogText.Color = comp.GraphProps.text_box.color;
				// When ColorIsTransparent accepts the stored background colour, the label counts as having
				// none. The colour button is then disabled and the picker reset to transparent.
				if (!FTCompare.ColorIsTransparent(comp.GraphProps.text_box._f2e82_))
				{
					this.checkBoxBackgroundColor.Checked = true;
					this.colorDialogBackground.Color = comp.GraphProps.text_box._f2e82_;
				}
				else
				{
					this.buttonBackgroundColor.Enabled = false;
					this.colorDialogBackground.Color = System.Drawing.Color.Transparent;
				}
				FTComponent.ComponentGraphics.TextAlignHor horizontal = comp.GraphProps.text_box._f2ff8_;
				FTComponent.ComponentGraphics.TextAlignVer vertical = comp.GraphProps.text_box._f2ff7_;
				this.radioLeft.Checked = (horizontal == FTComponent.ComponentGraphics.TextAlignHor.Left ? true : false);
				this.radioHorizontalCenter.Checked = (horizontal == FTComponent.ComponentGraphics.TextAlignHor.Center ? true : false);
				this.radioRight.Checked = (horizontal == FTComponent.ComponentGraphics.TextAlignHor.Right ? true : false);
				this.radioTop.Checked = (vertical == FTComponent.ComponentGraphics.TextAlignVer.Top ? true : false);
				this.radioVerticalCenter.Checked = (vertical == FTComponent.ComponentGraphics.TextAlignVer.Center ? true : false);
				this.radioBottom.Checked = (vertical == FTComponent.ComponentGraphics.TextAlignVer.Bottom ? true : false);
				this.checkBoxFrameText.Checked = comp.GraphProps.text_box._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
				// The style last applied in any instance is the default. Unframed labels therefore
				// offer it, and framed labels override it below.
				this.comboBoxFrameStyle.SelectedIndex = lastFrameStyleIndex;
				if (comp.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect)
				{
					this.comboBoxFrameStyle.SelectedIndex = 0;
				}
				if (comp.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_)
				{
					this.comboBoxFrameStyle.SelectedIndex = 1;
				}
				if (comp.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape)
				{
					this.comboBoxFrameStyle.SelectedIndex = 2;
				}
				if (comp.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse)
				{
					this.comboBoxFrameStyle.SelectedIndex = 3;
				}
				this.comboBoxFrameStyle.Enabled = this.checkBoxFrameText.Checked;
				this.fontDialog.Font = SharedResources.GetFont(null, comp.GraphProps.text_box.font_name, comp.GraphProps.text_box.height, comp.GraphProps.text_box._f242_);
				this.ResumeLayout(false);
				this.PerformLayout();
				this.circ._f2f46_();
			}
			catch
			{
			}
		}

		/// <summary>
		/// The flag is set while the modal font dialog is up, so Form_Activated does not reload the
		/// controls during that time.
		/// </summary>
		private void buttonFont_Click(object sender, EventArgs e)
		{
			if (circ.FindComponent(componentId) == null)
			{
				this.Close();
				return;
			}
			this.dialogOpen = true;
			try
			{
				this.fontDialog.ShowDialog(this);
			}
			catch
			{
			}
			this.dialogOpen = false;
		}

		private void buttonColor_Click(object sender, EventArgs e)
		{
			if (circ.FindComponent(componentId) == null)
			{
				this.Close();
				return;
			}
			this.dialogOpen = true;
			try
			{
				this.colorDialogText.ShowDialog(this);
			}
			catch
			{
			}
			this.dialogOpen = false;
		}

		private void buttonBackgroundColor_Click(object sender, EventArgs e)
		{
			if (circ.FindComponent(componentId) == null)
			{
				this.Close();
				return;
			}
			this.dialogOpen = true;
			try
			{
				this.colorDialogBackground.ShowDialog(this);
			}
			catch
			{
			}
			this.dialogOpen = false;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			this.ButtonApply_Click(sender, e);
			this.mainFrame.Activate();
			// Apply swallows its own errors, so OK closes the dialog even when applying failed.
			this.Close();
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			this.mainFrame.Activate();
			this.Close();
		}

		/// <summary>
		/// Writes every control back to the component. The component is marked changed before any
		/// property is touched.
		/// </summary>
		private void ButtonApply_Click(object sender, EventArgs e)
		{
			try
			{
				FTComponent comp = circ.FindComponent(componentId);
				if (comp == null)
				{
					this.Close();
					return;
				}
				this.circ._f2f44_(false);
				this.circ.SetChangedFlag();
				this.circ._f2fb2_();
				comp.changed = true;
				// Maps the combo index back to the layer number (index 0 = layer 1).
				int i = this.comboBoxLayer.SelectedIndex + 1;
				comp.GraphProps.layer = i;
				// All three numbers are parsed before any is assigned. One bad value leaves scale
				// and rotation unchanged and skips _f3913_, while the other properties are still
				// applied.
				try
				{
					// ',' becomes '.', so "1,5" parses as 1.5.
					double x = double.Parse(this.textBoxScaleX.Text.Replace(',', '.'), _f138_);
					double y = double.Parse(this.textBoxScaleY.Text.Replace(',', '.'), _f138_);
					double r = double.Parse(this.textBoxRotation.Text.Replace(',', '.'), _f138_);
					comp.GraphProps._f247_ = x;
					comp.GraphProps._f248_ = y;
					comp.GraphProps.rotation = r;
					comp._f3913_();
				}
				catch
				{
				}
				// The font comes from the FTFontDialog instance, not from systemFontDialog.
				System.Drawing.Font fo = this.fontDialog.Font;
				comp.GraphProps.text_box.color = this.colorDialogText.Color;
				if (this.checkBoxBackgroundColor.Checked)
				{
					comp.GraphProps.text_box._f2e82_ = this.colorDialogBackground.Color;
				}
				else
				{
					comp.GraphProps.text_box._f2e82_ = System.Drawing.Color.Transparent;
				}
				comp.GraphProps.text_box._f242_ = fo.Style;
				comp.GraphProps.text_box.font_name = fo.Name;
				comp.GraphProps.text_box.height = fo.Size;
				// If no radio in a group is checked, the stored alignment for that axis is kept.
				if (this.radioLeft.Checked)
				{
					comp.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Left;
				}
				if (this.radioHorizontalCenter.Checked)
				{
					comp.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Center;
				}
				if (this.radioRight.Checked)
				{
					comp.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Right;
				}
				if (this.radioTop.Checked)
				{
					comp.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Top;
				}
				if (this.radioVerticalCenter.Checked)
				{
					comp.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Center;
				}
				if (this.radioBottom.Checked)
				{
					comp.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
				}
				if (this.checkBoxFrameText.Checked)
				{
					// The style index is only remembered when a frame is enabled. Index 0, or any
					// value other than 1 to 3, maps to Rect.
					lastFrameStyleIndex = this.comboBoxFrameStyle.SelectedIndex;
					if (lastFrameStyleIndex == 1)
					{
						comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_;
					}
					else if (lastFrameStyleIndex == 2)
					{
						comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape;
					}
					else if (lastFrameStyleIndex == 3)
					{
						comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse;
					}
					else
					{
						comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
					}
				}
				else
				{
					comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
				}
				comp._f2e58_();
				this.circ._f3009_("~ActionEditProperties", true, false, -1L, false, false);
				this.circ._f2f46_();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Turns the box red and sets error on bad input, but never clears error; the caller resets
		/// it. Empty text counts as 0. Scale magnitude must lie within 0.01 to 100, rotation within
		/// -360 to 360, and negative values pass both checks.
		/// </summary>
		private void ValidateTextBox(object sender)
		{
			TextBox box = (TextBox)sender;
			try
			{
				double x = box.Text.Length < 1 ? 0.0d : double.Parse(box.Text.Replace(',', '.'), _f138_);
				if (box == this.textBoxScaleX || box == this.textBoxScaleY)
				{
					if (Math.Abs(x) < 0.01 || Math.Abs(x) > 100.0)
					{
						box.ForeColor = Color.Red;
						this.error = true;
						return;
					}
				}
				else if (box == this.textBoxRotation && Math.Abs(x) > 360.0)
				{
					box.ForeColor = Color.Red;
					this.error = true;
					return;
				}
				box.ForeColor = Control.DefaultForeColor;
			}
			catch
			{
				box.ForeColor = Color.Red;
				this.error = true;
			}
		}

		/// <summary>
		/// A label with no owner but a positive _f9de_ looks for that source component first in
		/// this circuit, then across the project.
		/// </summary>
		private void buttonFindTarget_Click(object sender, EventArgs e)
		{
			try
			{
				FTComponent comp = circ.FindComponent(componentId);
				if (comp == null || comp.attached_object == null)
				{
					if (comp != null && comp._f9de_ > 0)
					{
						GalriVia.FTCircuit foundCircuit = this.circ;
						FTComponent source = this.circ.FindComponent(comp._f9de_);
						if (source == null && this.prj != null && this.prj.circuit_tree != null)
						{
							source = this.prj.FindComponent(comp._f9de_, out foundCircuit);
						}
						if (source != null)
						{
							this.mainFrame._f2dc_(source, this.circ, comp);
							// Looked up again by id after the main frame call; if the component no
							// longer exists, the dialog closes.
							comp = this.circ.FindComponent(_f23e_);
							if (comp == null)
							{
								this.Close();
								return;
							}
							// CopyCatalogDataFrom runs only while the label still refers to the source that
							// was found.
							if (comp._f9de_ == source.ID)
							{
								comp.CopyCatalogDataFrom(source, false);
							}
						}
						return;
					}
					this.Close();
					return;
				}
				// Opens the editor that matches the owner's type. Any other owner type does
				// nothing.
				if (comp.attached_object is FTComponent)
				{
					FTComponent targetComponent = this.circ.FindComponent(comp.attached_object.ID);
					if (targetComponent == null)
					{
						this.Close();
						return;
					}
					this.mainFrame.OpenCompPropsDlg(circ, targetComponent, this);
				}
				else if (comp.attached_object is FTConnector)
				{
					FTConnector connector = this.circ._ff5e_(comp.attached_object.ID);
					if (connector == null)
					{
						this.Close();
						return;
					}
					this.mainFrame._f1067_(circ, connector);
				}
				else if (comp.attached_object is FTLine)
				{
					FTLine line = circ._ff5a_(comp.attached_object.ID);
					if (line == null)
					{
						this.Close();
						return;
					}
					this.mainFrame.OpenLineProperties(circ, line, LinePropertiesDialog.DialogTab._e5b_);
				}
			}
			catch
			{
			}
		}

		private void Form_Activated(object sender, EventArgs e)
		{
			try
			{
				FTComponent comp = this.circ.FindComponent(componentId);
				// A label that is hidden is treated like a deleted one and closes the dialog.
				if (comp == null || !comp.GraphProps.visible)
				{
					this.Close();
					return;
				}
				if (!this.dialogOpen)
				{
					this.SetupDialog();
				}
				this.circ._ff61_();
				comp.SelectObject();
				this.mainFrame.InvalidateAllViews(this.circ, true);
			}
			catch
			{
			}
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			// Cleared first, then all three boxes are checked, so fixing one box does not enable
			// the buttons while another is still invalid.
			this.error = false;
			this.ValidateTextBox(this.textBoxScaleX);
			this.ValidateTextBox(this.textBoxScaleY);
			this.ValidateTextBox(this.textBoxRotation);
			this.ButtonApply.Enabled = this.ButtonOK.Enabled = !this.error;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			SharedResources.OpenHelp(this, "dlg-text-ref");
		}

		private void Form_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Cancelling stops the form's built-in context-help mode; the help page opens instead.
			e.Cancel = true;
			this.buttonHelp_Click(sender, new EventArgs());
		}

		private void checkBoxFrameText_CheckedChanged(object sender, EventArgs e)
		{
			this.comboBoxFrameStyle.Enabled = this.checkBoxFrameText.Checked;
		}

		private void checkBoxBackgroundColor_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonBackgroundColor.Enabled = this.checkBoxBackgroundColor.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(DisplayAttributeTextDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonBackgroundColor = new System.Windows.Forms.Button();
			this.checkBoxFrameText = new System.Windows.Forms.CheckBox();
			this.comboBoxFrameStyle = new System.Windows.Forms.ComboBox();
			this.buttonColor = new System.Windows.Forms.Button();
			this.buttonFont = new System.Windows.Forms.Button();
			this.groupBoxAlignment = new System.Windows.Forms.GroupBox();
			this.groupBoxVertical = new System.Windows.Forms.GroupBox();
			this.radioTop = new System.Windows.Forms.RadioButton();
			this.radioBottom = new System.Windows.Forms.RadioButton();
			this.radioVerticalCenter = new System.Windows.Forms.RadioButton();
			this.groupBoxHorizontal = new System.Windows.Forms.GroupBox();
			this.radioHorizontalCenter = new System.Windows.Forms.RadioButton();
			this.radioRight = new System.Windows.Forms.RadioButton();
			this.radioLeft = new System.Windows.Forms.RadioButton();
			this.groupBoxScale = new System.Windows.Forms.GroupBox();
			this.labelY = new System.Windows.Forms.Label();
			this.labelX = new System.Windows.Forms.Label();
			this.textBoxScaleX = new System.Windows.Forms.TextBox();
			this.textBoxScaleY = new System.Windows.Forms.TextBox();
			this.labelDegrees = new System.Windows.Forms.Label();
			this.labelRotation = new System.Windows.Forms.Label();
			this.textBoxRotation = new System.Windows.Forms.TextBox();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.buttonFindTarget = new System.Windows.Forms.Button();
			this.colorDialogText = new System.Windows.Forms.ColorDialog();
			this.colorDialogBackground = new System.Windows.Forms.ColorDialog();
			this.systemFontDialog = new System.Windows.Forms.FontDialog();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.comboBoxLayer = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxBackgroundColor = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBoxAlignment.SuspendLayout();
			this.groupBoxVertical.SuspendLayout();
			this.groupBoxHorizontal.SuspendLayout();
			this.groupBoxScale.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxBackgroundColor);
			this.groupBox1.Controls.Add(this.buttonBackgroundColor);
			this.groupBox1.Controls.Add(this.checkBoxFrameText);
			this.groupBox1.Controls.Add(this.comboBoxFrameStyle);
			this.groupBox1.Controls.Add(this.buttonColor);
			this.groupBox1.Controls.Add(this.buttonFont);
			this.groupBox1.Location = new System.Drawing.Point(12, 154);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(198, 130);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~TextAttributes";
			// 
			// buttonBackgroundColor
			// 
			this.buttonBackgroundColor.Location = new System.Drawing.Point(157, 48);
			this.buttonBackgroundColor.Name = "ColorButtonBg";
			this.buttonBackgroundColor.Size = new System.Drawing.Size(35, 23);
			this.buttonBackgroundColor.TabIndex = 4;
			this.buttonBackgroundColor.Text = "...";
			this.buttonBackgroundColor.UseVisualStyleBackColor = true;
			this.buttonBackgroundColor.Click += new System.EventHandler(this.buttonBackgroundColor_Click);
			// 
			// checkBoxFrameText
			// 
			this.checkBoxFrameText.AutoSize = true;
			this.checkBoxFrameText.Location = new System.Drawing.Point(6, 78);
			this.checkBoxFrameText.Name = "_f12bc_";
			this.checkBoxFrameText.Size = new System.Drawing.Size(114, 17);
			this.checkBoxFrameText.TabIndex = 2;
			this.checkBoxFrameText.Text = "~OptionFrameText";
			this.checkBoxFrameText.UseVisualStyleBackColor = true;
			this.checkBoxFrameText.CheckedChanged += new System.EventHandler(this.checkBoxFrameText_CheckedChanged);
			// 
			// comboBoxFrameStyle
			// 
			this.comboBoxFrameStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFrameStyle.FormattingEnabled = true;
			this.comboBoxFrameStyle.Location = new System.Drawing.Point(24, 99);
			this.comboBoxFrameStyle.Name = "_f16ed_";
			this.comboBoxFrameStyle.Size = new System.Drawing.Size(168, 21);
			this.comboBoxFrameStyle.TabIndex = 3;
			// 
			// buttonColor
			// 
			this.buttonColor.Location = new System.Drawing.Point(108, 19);
			this.buttonColor.Name = "_f267_";
			this.buttonColor.Size = new System.Drawing.Size(84, 23);
			this.buttonColor.TabIndex = 1;
			this.buttonColor.Text = "~ButtonColor";
			this.buttonColor.UseVisualStyleBackColor = true;
			this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
			// 
			// buttonFont
			// 
			this.buttonFont.Location = new System.Drawing.Point(6, 19);
			this.buttonFont.Name = "_f12b9_";
			this.buttonFont.Size = new System.Drawing.Size(96, 23);
			this.buttonFont.TabIndex = 0;
			this.buttonFont.Text = "~ButtonFont";
			this.buttonFont.UseVisualStyleBackColor = true;
			this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
			// 
			// groupBoxAlignment
			// 
			this.groupBoxAlignment.Controls.Add(this.groupBoxVertical);
			this.groupBoxAlignment.Controls.Add(this.groupBoxHorizontal);
			this.groupBoxAlignment.Location = new System.Drawing.Point(12, 43);
			this.groupBoxAlignment.Name = "_f264_";
			this.groupBoxAlignment.Size = new System.Drawing.Size(198, 112);
			this.groupBoxAlignment.TabIndex = 0;
			this.groupBoxAlignment.TabStop = false;
			this.groupBoxAlignment.Text = "~TextAlignment";
			// 
			// groupBoxVertical
			// 
			this.groupBoxVertical.Controls.Add(this.radioTop);
			this.groupBoxVertical.Controls.Add(this.radioBottom);
			this.groupBoxVertical.Controls.Add(this.radioVerticalCenter);
			this.groupBoxVertical.Location = new System.Drawing.Point(102, 19);
			this.groupBoxVertical.Name = "_f26c_";
			this.groupBoxVertical.Size = new System.Drawing.Size(90, 86);
			this.groupBoxVertical.TabIndex = 1;
			this.groupBoxVertical.TabStop = false;
			this.groupBoxVertical.Text = "~VerticalAlignment";
			// 
			// radioTop
			// 
			this.radioTop.AutoSize = true;
			this.radioTop.Location = new System.Drawing.Point(6, 19);
			this.radioTop.Name = "_f26d_";
			this.radioTop.Size = new System.Drawing.Size(97, 17);
			this.radioTop.TabIndex = 0;
			this.radioTop.TabStop = true;
			this.radioTop.Text = "~TopAlignment";
			this.radioTop.UseVisualStyleBackColor = true;
			// 
			// radioBottom
			// 
			this.radioBottom.AutoSize = true;
			this.radioBottom.Location = new System.Drawing.Point(6, 61);
			this.radioBottom.Name = "_f26e_";
			this.radioBottom.Size = new System.Drawing.Size(111, 17);
			this.radioBottom.TabIndex = 2;
			this.radioBottom.TabStop = true;
			this.radioBottom.Text = "~BottomAlignment";
			this.radioBottom.UseVisualStyleBackColor = true;
			// 
			// radioVerticalCenter
			// 
			this.radioVerticalCenter.AutoSize = true;
			this.radioVerticalCenter.Location = new System.Drawing.Point(6, 40);
			this.radioVerticalCenter.Name = "_f166e_";
			this.radioVerticalCenter.Size = new System.Drawing.Size(144, 17);
			this.radioVerticalCenter.TabIndex = 1;
			this.radioVerticalCenter.TabStop = true;
			this.radioVerticalCenter.Text = "~CenterAlignmentVertical";
			this.radioVerticalCenter.UseVisualStyleBackColor = true;
			// 
			// groupBoxHorizontal
			// 
			this.groupBoxHorizontal.Controls.Add(this.radioHorizontalCenter);
			this.groupBoxHorizontal.Controls.Add(this.radioRight);
			this.groupBoxHorizontal.Controls.Add(this.radioLeft);
			this.groupBoxHorizontal.Location = new System.Drawing.Point(6, 19);
			this.groupBoxHorizontal.Name = "_f2bc_";
			this.groupBoxHorizontal.Size = new System.Drawing.Size(90, 86);
			this.groupBoxHorizontal.TabIndex = 0;
			this.groupBoxHorizontal.TabStop = false;
			this.groupBoxHorizontal.Text = "~HorizontalAlignment";
			// 
			// radioHorizontalCenter
			// 
			this.radioHorizontalCenter.AutoSize = true;
			this.radioHorizontalCenter.Location = new System.Drawing.Point(6, 40);
			this.radioHorizontalCenter.Name = "_f166f_";
			this.radioHorizontalCenter.Size = new System.Drawing.Size(156, 17);
			this.radioHorizontalCenter.TabIndex = 1;
			this.radioHorizontalCenter.TabStop = true;
			this.radioHorizontalCenter.Text = "~CenterAlignmentHorizontal";
			this.radioHorizontalCenter.UseVisualStyleBackColor = true;
			// 
			// radioRight
			// 
			this.radioRight.AutoSize = true;
			this.radioRight.Location = new System.Drawing.Point(6, 61);
			this.radioRight.Name = "_f270_";
			this.radioRight.Size = new System.Drawing.Size(103, 17);
			this.radioRight.TabIndex = 2;
			this.radioRight.TabStop = true;
			this.radioRight.Text = "~RightAlignment";
			this.radioRight.UseVisualStyleBackColor = true;
			// 
			// radioLeft
			// 
			this.radioLeft.AutoSize = true;
			this.radioLeft.Location = new System.Drawing.Point(6, 19);
			this.radioLeft.Name = "_f271_";
			this.radioLeft.Size = new System.Drawing.Size(96, 17);
			this.radioLeft.TabIndex = 0;
			this.radioLeft.TabStop = true;
			this.radioLeft.Text = "~LeftAlignment";
			this.radioLeft.UseVisualStyleBackColor = true;
			// 
			// groupBoxScale
			// 
			this.groupBoxScale.Controls.Add(this.labelY);
			this.groupBoxScale.Controls.Add(this.labelX);
			this.groupBoxScale.Controls.Add(this.textBoxScaleX);
			this.groupBoxScale.Controls.Add(this.textBoxScaleY);
			this.groupBoxScale.Location = new System.Drawing.Point(223, 43);
			this.groupBoxScale.Name = "_f272_";
			this.groupBoxScale.Size = new System.Drawing.Size(198, 81);
			this.groupBoxScale.TabIndex = 2;
			this.groupBoxScale.TabStop = false;
			this.groupBoxScale.Text = "~LabelScale";
			// 
			// labelY
			// 
			this.labelY.AutoSize = true;
			this.labelY.Location = new System.Drawing.Point(34, 48);
			this.labelY.Name = "_f3a5_";
			this.labelY.Size = new System.Drawing.Size(12, 13);
			this.labelY.TabIndex = 2;
			this.labelY.Text = "y";
			// 
			// labelX
			// 
			this.labelX.AutoSize = true;
			this.labelX.Location = new System.Drawing.Point(34, 22);
			this.labelX.Name = "_f2b3_";
			this.labelX.Size = new System.Drawing.Size(12, 13);
			this.labelX.TabIndex = 0;
			this.labelX.Text = "x";
			// 
			// textBoxScaleX
			// 
			this.textBoxScaleX.Location = new System.Drawing.Point(52, 19);
			this.textBoxScaleX.Name = "_f275_";
			this.textBoxScaleX.Size = new System.Drawing.Size(87, 20);
			this.textBoxScaleX.TabIndex = 1;
			this.textBoxScaleX.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// textBoxScaleY
			// 
			this.textBoxScaleY.Location = new System.Drawing.Point(52, 45);
			this.textBoxScaleY.Name = "_f276_";
			this.textBoxScaleY.Size = new System.Drawing.Size(87, 20);
			this.textBoxScaleY.TabIndex = 3;
			this.textBoxScaleY.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// labelDegrees
			// 
			this.labelDegrees.AutoSize = true;
			this.labelDegrees.Location = new System.Drawing.Point(368, 133);
			this.labelDegrees.Name = "_f274_";
			this.labelDegrees.Size = new System.Drawing.Size(90, 13);
			this.labelDegrees.TabIndex = 5;
			this.labelDegrees.Text = "~AngularDegrees";
			// 
			// labelRotation
			// 
			this.labelRotation.AutoSize = true;
			this.labelRotation.Location = new System.Drawing.Point(222, 133);
			this.labelRotation.Name = "_f273_";
			this.labelRotation.Size = new System.Drawing.Size(80, 13);
			this.labelRotation.TabIndex = 3;
			this.labelRotation.Text = "~LabelRotation";
			// 
			// textBoxRotation
			// 
			this.textBoxRotation.Location = new System.Drawing.Point(275, 130);
			this.textBoxRotation.Name = "_f279_";
			this.textBoxRotation.Size = new System.Drawing.Size(87, 20);
			this.textBoxRotation.TabIndex = 4;
			this.textBoxRotation.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// ButtonApply
			// 
			this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(250, 293);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 9;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(169, 293);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 8;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(88, 293);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 7;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// buttonFindTarget
			// 
			this.buttonFindTarget.Location = new System.Drawing.Point(245, 173);
			this.buttonFindTarget.Name = "_f16bf_";
			this.buttonFindTarget.Size = new System.Drawing.Size(156, 23);
			this.buttonFindTarget.TabIndex = 6;
			this.buttonFindTarget.Text = "~ButtonFindTarget";
			this.buttonFindTarget.UseVisualStyleBackColor = true;
			this.buttonFindTarget.Click += new System.EventHandler(this.buttonFindTarget_Click);
			// 
			// systemFontDialog
			// 
			this.systemFontDialog.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(346, 293);
			this.buttonHelp.Name = "_f5c_";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 29;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// comboBoxLayer
			// 
			this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayer.FormattingEnabled = true;
			this.comboBoxLayer.Location = new System.Drawing.Point(172, 12);
			this.comboBoxLayer.Name = "_f316_";
			this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
			this.comboBoxLayer.TabIndex = 31;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(86, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 13);
			this.label3.TabIndex = 30;
			this.label3.Text = "~LabelLayer";
			// 
			// checkBoxBackgroundColor
			// 
			this.checkBoxBackgroundColor.AutoSize = true;
			this.checkBoxBackgroundColor.Location = new System.Drawing.Point(6, 52);
			this.checkBoxBackgroundColor.Name = "_f16ef_";
			this.checkBoxBackgroundColor.Size = new System.Drawing.Size(108, 17);
			this.checkBoxBackgroundColor.TabIndex = 5;
			this.checkBoxBackgroundColor.Text = "~LabelBackgroundColor";
			this.checkBoxBackgroundColor.UseVisualStyleBackColor = true;
			this.checkBoxBackgroundColor.CheckedChanged += new System.EventHandler(this.checkBoxBackgroundColor_CheckedChanged);
			// 
			// DisplayAttributeTextDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(433, 328);
			this.Controls.Add(this.comboBoxLayer);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonFindTarget);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.groupBoxScale);
			this.Controls.Add(this.labelDegrees);
			this.Controls.Add(this.labelRotation);
			this.Controls.Add(this.textBoxRotation);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxAlignment);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "_cb3_";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleDoDisplayAttributeText";
			this.Activated += new System.EventHandler(this.Form_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxAlignment.ResumeLayout(false);
			this.groupBoxVertical.ResumeLayout(false);
			this.groupBoxVertical.PerformLayout();
			this.groupBoxHorizontal.ResumeLayout(false);
			this.groupBoxHorizontal.PerformLayout();
			this.groupBoxScale.ResumeLayout(false);
			this.groupBoxScale.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
