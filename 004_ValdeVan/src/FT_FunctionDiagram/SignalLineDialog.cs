/*
 * Edits the display options of one signal line: description and additional-description flags,
 * arrows at start and end, dash style and colour. The constructor pushes the caller's values into
 * the controls. The properties read them back from those controls after the dialog closes. The
 * checkbox handlers keep the additional description dependent on the description. The colour is
 * kept in a field and mirrored on a preview panel.
 */
#region usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalriVia;
using FunctionDiagramGUI;

#endregion

namespace FT_FunctionDiagram
{
	/// <summary>
	/// Special dialog for editing the flow / electrical signal lines in the function diagram.
	/// </summary>
	public class SignalLineDialog : Form
	{
		#region Fields

		private OpenHelp openHelp;
		private Color lineColor;
		private IContainer components;
		private Button buttonOk;
		private Button buttonCancel;
		private Button buttonHelp;
		private CheckBox checkBoxDescription;
		private CheckBox checkBoxStartArrow;
		private CheckBox checkBoxEndArrow;
		private Label labelLineStyle;
		private Label labelColor;
		private Panel panelColor;
		private Button buttonColor;
		private TableLayoutPanel tableLayoutPanelOptions;
		private LineCtrls.LineStyleControl lineStyleControl;
		private TableLayoutPanel tableLayoutPanelButtons;
		private CheckBox checkBoxAdditionalDescription;

		#endregion

		#region Construction

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="SignalLineDialog"/> Klasse.
		/// </summary>
		/// <param name="startArrow">Ausgangsmarkierung vorhanden</param>
		/// <param name="endArrow">Zielmarkierung vorhanden</param>
		/// <param name="description">Beschreibung anzeigen</param>
		/// <param name="additonalDescription">Zusätzliche Beschreibung anzeigen</param>
		/// <param name="lineColor">Liniencolor</param>
		/// <param name="lineStyle">Linienart</param>
		///<param name="openHelp">Aufruf zum Öffnen der Hilfe</param>
		public SignalLineDialog(bool startArrow, bool endArrow, bool description,bool additonalDescription,Color lineColor,DashStyle lineStyle, OpenHelp openHelp)
		{
			// Must run first, because every property setter below writes straight into controls
			// created here.
			InitializeComponent();

			// Description is set before the additional description because its CheckedChanged
			// handler overwrites the additional checkbox, so reversing the order would lose the
			// caller's value. Example: description true, additional false first makes the
			// additional box checked and enabled, then the next line unchecks it.
			this.ShowDescription=description;
			this.ShowAdditionalDescription = additonalDescription;
			this.EndArrow = endArrow;
			this.StartArrow = startArrow;
			this.LineColor=lineColor;

			this.LineStyle=lineStyle;
			FunctionDiagramEditorForm._f5638_(this);
			this.openHelp=openHelp;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Liefert oder setzt den Wert, der angibt, ob die Ausgangsmarkierung vorhanden ist.
		/// </summary>
		/// <value>
		/// Wahr, wenn die Ausgangsmarkierung vorhanden ist, andernfalls falsch.
		/// </value>
		public bool StartArrow
		{
			get
			{
				return this.checkBoxStartArrow.Checked;
			}
			set
			{
				this.checkBoxStartArrow.Checked=value;
			}
		}

		/// <summary>
		/// Liefert oder setzt den Wert, der angibt, ob die Zielmarkierung vorhanden ist.
		/// </summary>
		/// <value>
		/// true, wenn die Zielmarkierung vorhanden ist, andernfalls false.
		/// </value>
		public bool EndArrow
		{
			get
			{
				return this.checkBoxEndArrow.Checked;
			}
			set
			{
				this.checkBoxEndArrow.Checked=value;
			}
		}

		/// <summary>
		/// Liefert oder setzt den Wert, der angibt, ob die Text angezeigt wird.
		/// </summary>
		/// <value>
		/// true, wenn der Text angezeigt wird, im anderen Fall false.
		/// </value>
		public bool ShowDescription
		{
			get
			{
				return this.checkBoxDescription.Checked;
			}
			set
			{
				this.checkBoxDescription.Checked=value;
			}
		}


		/// <summary>
		/// Liefert oder setzt den Wert, der angibt, ob der Zusatztext angezeigt wird.
		/// </summary>
		/// <value>
		/// true, wenn der Zusatztext angezeigt wird, im anderen Fall false.
		/// </value>
		public bool ShowAdditionalDescription
		{
			get
			{
				return this.checkBoxAdditionalDescription.Checked;
			}
			set
			{
				this.checkBoxAdditionalDescription.Checked=value;
			}
		}

		/// <summary>
		/// The getter returns the field, not the panel; the setter updates both so the preview
		/// panel shows the value that will be returned.
		/// </summary>
		public Color LineColor
		{
			get
			{
				return lineColor;
			}
			set
			{
				this.lineColor=value;
				this.panelColor.BackColor=value;
			}
		}

		/// <summary>
		/// Only Dash, DashDot and Dot round-trip. Any other DashStyle is stored as STY_STDLINE and
		/// reads back as Solid, and a null style control also reads as Solid.
		/// </summary>
		public DashStyle LineStyle
		{
			get
			{
				if (this.lineStyleControl!=null)
				{
					switch(this.lineStyleControl.style)
					{
						case GalriVia.LineStyle.STY_DASH:
							return DashStyle.Dash;
						case GalriVia.LineStyle.STY_DASHDOT:
							return DashStyle.DashDot;
						case GalriVia.LineStyle.STY_DOT:
							return DashStyle.Dot;
						default:
							return DashStyle.Solid;
					}
				}
				else
				{
					return DashStyle.Solid;
				}
			}
			set
			{
				if (this.lineStyleControl!=null)
				{
					switch(value)
					{
						case DashStyle.Dash:
							this.lineStyleControl.style=GalriVia.LineStyle.STY_DASH;
							break;
						case DashStyle.DashDot:
							this.lineStyleControl.style=GalriVia.LineStyle.STY_DASHDOT;
							break;
						case DashStyle.Dot:
							this.lineStyleControl.style=GalriVia.LineStyle.STY_DOT;
							break;
						default:
							this.lineStyleControl.style=GalriVia.LineStyle.STY_STDLINE;
							break;
					
					}
				}
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// Opens a colour picker seeded with the current colour and applies the choice only on OK;
		/// the using block disposes the picker either way.
		/// </summary>
		private void OnColorClick(object sender, EventArgs e)
		{
			using(ColorDialog cd=new ColorDialog())
			{
				cd.Color=this.LineColor;
				if (cd.ShowDialog()==DialogResult.OK)
				{
					this.LineColor=cd.Color;
				}
			}
		}
		
		private void OnHelpClick(object sender, EventArgs e)
		{
			// The null-conditional call makes the button do nothing when no help delegate was
			// passed.
			openHelp?.Invoke("dsd-signal-line-dialog");
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog with that result.
			DialogResult = DialogResult.Cancel;
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Checking the additional description forces the description on; unchecking it leaves the
		/// description unchanged.
		/// </summary>
		private void OnAdditionalDescriptionCheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb=sender as CheckBox;
			if (cb!=null && cb.Checked)
			{
				this.checkBoxDescription.Checked=true;
			}
		}

		/// <summary>
		/// The description box drives both the checked and the enabled state of the additional box,
		/// so the additional description cannot stay on while the description is off. Turning the
		/// description on also turns the additional one on.
		/// </summary>
		private void OnDescriptionCheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb=sender as CheckBox;
			if (cb!=null)
			{
				this.checkBoxAdditionalDescription.Checked=cb.Checked;
				this.checkBoxAdditionalDescription.Enabled=cb.Checked;
			}
		}
		#endregion

		#region Component Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The additional-description checkbox starts disabled here and is enabled only through
		/// OnDescriptionCheckedChanged. The last of the seven option rows takes the spare height.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOk = new Button();
			this.buttonCancel = new Button();
			this.buttonHelp = new Button();
			this.checkBoxDescription = new CheckBox();
			this.checkBoxStartArrow = new CheckBox();
			this.checkBoxEndArrow = new CheckBox();
			this.labelLineStyle = new Label();
			this.labelColor = new Label();
			this.panelColor = new Panel();
			this.buttonColor = new Button();
			this.tableLayoutPanelOptions = new TableLayoutPanel();
			this.lineStyleControl = new LineCtrls.LineStyleControl();
			this.checkBoxAdditionalDescription = new CheckBox();
			this.tableLayoutPanelButtons = new TableLayoutPanel();
			this.tableLayoutPanelOptions.SuspendLayout();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOk.Location = new Point(4, 8);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(75, 23);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "~ButtonOK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new EventHandler(this.OnOkClick);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(85, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.OnCancelClick);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonHelp.Location = new Point(166, 8);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new Size(75, 23);
			this.buttonHelp.TabIndex = 2;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new EventHandler(this.OnHelpClick);
			// 
			// checkBoxDescription
			// 
			this.checkBoxDescription.Anchor = AnchorStyles.Right;
			this.checkBoxDescription.AutoSize = true;
			this.checkBoxDescription.CheckAlign = ContentAlignment.MiddleRight;
			this.tableLayoutPanelOptions.SetColumnSpan(this.checkBoxDescription, 2);
			this.checkBoxDescription.Location = new Point(164, 6);
			this.checkBoxDescription.Margin = new Padding(3, 6, 3, 6);
			this.checkBoxDescription.Name = "checkBoxDescription";
			this.checkBoxDescription.RightToLeft = RightToLeft.No;
			this.checkBoxDescription.Size = new Size(151, 17);
			this.checkBoxDescription.TabIndex = 0;
			this.checkBoxDescription.Text = "~OptionDisplayDescription";
			this.checkBoxDescription.UseVisualStyleBackColor = true;
			this.checkBoxDescription.CheckedChanged += new EventHandler(this.OnDescriptionCheckedChanged);
			// 
			// checkBoxStartArrow
			// 
			this.checkBoxStartArrow.Anchor = AnchorStyles.Right;
			this.checkBoxStartArrow.AutoSize = true;
			this.checkBoxStartArrow.CheckAlign = ContentAlignment.MiddleRight;
			this.tableLayoutPanelOptions.SetColumnSpan(this.checkBoxStartArrow, 2);
			this.checkBoxStartArrow.Location = new Point(180, 64);
			this.checkBoxStartArrow.Margin = new Padding(3, 6, 3, 6);
			this.checkBoxStartArrow.Name = "checkBoxStartArrow";
			this.checkBoxStartArrow.RightToLeft = RightToLeft.No;
			this.checkBoxStartArrow.Size = new Size(135, 17);
			this.checkBoxStartArrow.TabIndex = 2;
			this.checkBoxStartArrow.Text = "~OptionStartWithArrow";
			this.checkBoxStartArrow.UseVisualStyleBackColor = true;
			// 
			// checkBoxEndArrow
			// 
			this.checkBoxEndArrow.Anchor = AnchorStyles.Right;
			this.checkBoxEndArrow.AutoSize = true;
			this.checkBoxEndArrow.CheckAlign = ContentAlignment.MiddleRight;
			this.tableLayoutPanelOptions.SetColumnSpan(this.checkBoxEndArrow, 2);
			this.checkBoxEndArrow.Location = new Point(183, 93);
			this.checkBoxEndArrow.Margin = new Padding(3, 6, 3, 6);
			this.checkBoxEndArrow.Name = "checkBoxEndArrow";
			this.checkBoxEndArrow.RightToLeft = RightToLeft.No;
			this.checkBoxEndArrow.Size = new Size(132, 17);
			this.checkBoxEndArrow.TabIndex = 3;
			this.checkBoxEndArrow.Text = "~OptionEndWithArrow";
			this.checkBoxEndArrow.UseVisualStyleBackColor = true;
			// 
			// labelLineStyle
			// 
			this.labelLineStyle.Anchor = AnchorStyles.Right;
			this.labelLineStyle.AutoSize = true;
			this.labelLineStyle.Location = new Point(73, 126);
			this.labelLineStyle.Name = "labelLineStyle";
			this.labelLineStyle.Size = new Size(83, 13);
			this.labelLineStyle.TabIndex = 4;
			this.labelLineStyle.Text = "~LabelLineStyle";
			// 
			// labelColor
			// 
			this.labelColor.Anchor = AnchorStyles.Right;
			this.labelColor.AutoSize = true;
			this.labelColor.Location = new Point(92, 160);
			this.labelColor.Name = "labelColor";
			this.labelColor.Size = new Size(64, 13);
			this.labelColor.TabIndex = 6;
			this.labelColor.Text = "~LabelColor";
			// 
			// panelColor
			// 
			this.panelColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.panelColor.BackColor = Color.White;
			this.panelColor.BorderStyle = BorderStyle.FixedSingle;
			this.panelColor.Location = new Point(162, 155);
			this.panelColor.Margin = new Padding(3, 6, 3, 6);
			this.panelColor.Name = "panelColor";
			this.panelColor.Size = new Size(153, 23);
			this.panelColor.TabIndex = 7;
			// 
			// buttonColor
			// 
			this.buttonColor.Anchor = AnchorStyles.Right;
			this.buttonColor.AutoSize = true;
			this.buttonColor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.buttonColor.Location = new Point(321, 155);
			this.buttonColor.Name = "buttonColor";
			this.buttonColor.Size = new Size(26, 23);
			this.buttonColor.TabIndex = 8;
			this.buttonColor.Text = "...";
			this.buttonColor.UseVisualStyleBackColor = true;
			this.buttonColor.Click += new EventHandler(this.OnColorClick);
			// 
			// tableLayoutPanelOptions
			// 
			this.tableLayoutPanelOptions.ColumnCount = 3;
			this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelOptions.Controls.Add(this.lineStyleControl, 1, 4);
			this.tableLayoutPanelOptions.Controls.Add(this.checkBoxEndArrow, 0, 3);
			this.tableLayoutPanelOptions.Controls.Add(this.labelLineStyle, 0, 4);
			this.tableLayoutPanelOptions.Controls.Add(this.checkBoxStartArrow, 0, 2);
			this.tableLayoutPanelOptions.Controls.Add(this.buttonColor, 2, 5);
			this.tableLayoutPanelOptions.Controls.Add(this.checkBoxDescription, 0, 0);
			this.tableLayoutPanelOptions.Controls.Add(this.panelColor, 1, 5);
			this.tableLayoutPanelOptions.Controls.Add(this.labelColor, 0, 5);
			this.tableLayoutPanelOptions.Controls.Add(this.checkBoxAdditionalDescription, 0, 1);
			this.tableLayoutPanelOptions.Location = new Point(12, 12);
			this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
			this.tableLayoutPanelOptions.RowCount = 7;
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelOptions.Size = new Size(350, 194);
			this.tableLayoutPanelOptions.TabIndex = 0;
			// 
			// lineStyleControl
			// 
			this.lineStyleControl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.lineStyleControl.Location = new Point(162, 122);
			this.lineStyleControl.Margin = new Padding(3, 6, 3, 6);
			this.lineStyleControl.Name = "lineStyleControl";
			this.lineStyleControl.Size = new Size(153, 21);
			this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
			this.lineStyleControl.TabIndex = 5;
			// 
			// checkBoxAdditionalDescription
			// 
			this.checkBoxAdditionalDescription.Anchor = AnchorStyles.Right;
			this.checkBoxAdditionalDescription.AutoSize = true;
			this.checkBoxAdditionalDescription.CheckAlign = ContentAlignment.MiddleRight;
			this.tableLayoutPanelOptions.SetColumnSpan(this.checkBoxAdditionalDescription, 2);
			this.checkBoxAdditionalDescription.Enabled = false;
			this.checkBoxAdditionalDescription.Location = new Point(118, 35);
			this.checkBoxAdditionalDescription.Margin = new Padding(3, 6, 3, 6);
			this.checkBoxAdditionalDescription.Name = "checkBoxAdditionalDescription";
			this.checkBoxAdditionalDescription.RightToLeft = RightToLeft.No;
			this.checkBoxAdditionalDescription.Size = new Size(197, 17);
			this.checkBoxAdditionalDescription.TabIndex = 1;
			this.checkBoxAdditionalDescription.Text = "~OptionDisplayAdditionalDescription";
			this.checkBoxAdditionalDescription.UseVisualStyleBackColor = true;
			this.checkBoxAdditionalDescription.CheckedChanged += new EventHandler(this.OnAdditionalDescriptionCheckedChanged);
			// 
			// tableLayoutPanelButtons
			// 
			this.tableLayoutPanelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.tableLayoutPanelButtons.ColumnCount = 4;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.Controls.Add(this.buttonHelp, 3, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonOk, 1, 1);
			this.tableLayoutPanelButtons.Location = new Point(121, 212);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 2;
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.Size = new Size(244, 34);
			this.tableLayoutPanelButtons.TabIndex = 1;
			// 
			// SignalLineDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(367, 258);
			this.Controls.Add(this.tableLayoutPanelButtons);
			this.Controls.Add(this.tableLayoutPanelOptions);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignalLineDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "~TitleSignalLine";
			this.tableLayoutPanelOptions.ResumeLayout(false);
			this.tableLayoutPanelOptions.PerformLayout();
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
