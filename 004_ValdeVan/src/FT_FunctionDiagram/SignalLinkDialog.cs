/*
 * Lets the user pick one of three logical connection types, each shown as an image radio button.
 * The constructor tags every button with its ConnectionType and checks the button whose tag equals
 * the passed value. SelectedConnectionType later reads the tag of whichever button is checked. OK
 * and Cancel only set DialogResult.
 */
#region usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FunctionDiagramGUI;

#endregion

namespace FT_FunctionDiagram
{
	/// <summary>
	/// Special dialog for editing the logical connection of a logical gate in the function diagram.
	/// </summary>
	internal class SignalLinkDialog : Form
	{
		#region Fields

		private FunctionDiagramGUI.OpenHelp openHelp;
		private IContainer components;
		private Button buttonOk;
		private Button buttonCancel;
		private Button buttonHelp;
		private RadioButton radioButtonOr;
		private RadioButton radioButtonAnd;
		private RadioButton radioButtonAnd2;
		private GroupBox groupBoxRepresentation;
		private TableLayoutPanel tableLayoutPanelConnection;
		private TableLayoutPanel tableLayoutPanelButtons;

		#endregion

		#region Construction

		/// <summary>
		/// Erzeugt neue Instanz von <see cref="SignalLinkDialog"/>.
		/// </summary>
		/// <param name="conType">Vorausgewählte Verknüpfungsart</param>
		/// <param name="openHelp">Aufruf zum Öffnen der Hilfe</param>
		internal SignalLinkDialog(ConnectionType conType,FunctionDiagramGUI.OpenHelp openHelp)
		{
			InitializeComponent();
			// These tags are the only link between buttons and enum values. Both the pre-selection
			// loop and SelectedConnectionType depend on them, so a new button needs a tag too.
			this.radioButtonOr.Tag=ConnectionType.Or;
			this.radioButtonAnd.Tag=ConnectionType.And;
			this.radioButtonAnd2.Tag=ConnectionType.And2;

			// Stops at the first match; if no tag equals conType, no button is checked here.
			foreach (Control c in tableLayoutPanelConnection.Controls)
			{
				RadioButton rb=c as RadioButton;
				if (rb!=null)
				{
					object tag=c.Tag;
					if (tag is ConnectionType)
					{
						ConnectionType btnConType=(ConnectionType)tag;
						if (btnConType==conType)
						{
							rb.Checked=true;
							break;
						}
					}
				}
			}
			// FunctionDiagramEditorForm._f5638_ runs after the pre-selection, so anything it does to the controls
			// sees the final checked state.
			FunctionDiagramEditorForm._f5638_(this);
			this.openHelp=openHelp;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Each member is stored as the Tag of exactly one radio button.
		/// </summary>
		internal enum ConnectionType
		{
			Or,
			And,
			And2
		}

        /// <summary>
        /// Returns the tag of the first checked radio button in the connection table. It falls back
        /// to Or when none is checked or the checked button's tag is not a ConnectionType.
        /// </summary>
        internal ConnectionType SelectedConnectionType
        {
            get
            {
                foreach (Control c in this.tableLayoutPanelConnection.Controls)
                {
                    RadioButton rb=c as RadioButton;
                    if (rb!=null && rb.Checked)
                    {
                        object tag = rb.Tag;
                        if (tag is ConnectionType)
                        {
                            ConnectionType conType=(ConnectionType)tag;
                            return conType;
                        }
                    }
                }
                return ConnectionType.Or;
            }
        }
		#endregion

		#region Event Handling

		private void OnOkClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		private void OnHelpClick(object sender, EventArgs e)
		{
			// Does nothing when no help delegate was supplied.
			openHelp?.Invoke("dsd-signal-line-connection-dialog");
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
		/// The radio buttons set no Text, so the image each loads from the resource manager is its
		/// only visible label.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(SignalLinkDialog));
			this.buttonOk = new Button();
			this.buttonCancel = new Button();
			this.buttonHelp = new Button();
			this.radioButtonAnd = new RadioButton();
			this.radioButtonAnd2 = new RadioButton();
			this.radioButtonOr = new RadioButton();
			this.groupBoxRepresentation = new GroupBox();
			this.tableLayoutPanelConnection = new TableLayoutPanel();
			this.tableLayoutPanelButtons = new TableLayoutPanel();
			this.groupBoxRepresentation.SuspendLayout();
			this.tableLayoutPanelConnection.SuspendLayout();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOk.Location = new Point(15, 19);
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
			this.buttonCancel.Location = new Point(96, 19);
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
			this.buttonHelp.Location = new Point(177, 19);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new Size(75, 23);
			this.buttonHelp.TabIndex = 2;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new EventHandler(this.OnHelpClick);
			// 
			// radioButtonAnd
			// 
			this.radioButtonAnd.FlatAppearance.BorderColor = Color.Black;
			this.radioButtonAnd.Image = (Image)resources.GetObject("radioButtonAnd.Image");
			this.radioButtonAnd.Location = new Point(18, 45);
			this.radioButtonAnd.Name = "radioButtonAnd";
			this.radioButtonAnd.Size = new Size(85, 32);
			this.radioButtonAnd.TabIndex = 1;
			this.radioButtonAnd.TabStop = true;
			this.radioButtonAnd.UseVisualStyleBackColor = true;
			// 
			// radioButtonAnd2
			// 
			this.radioButtonAnd2.FlatAppearance.BorderColor = Color.Black;
			this.radioButtonAnd2.Image = (Image)resources.GetObject("radioButtonAnd2.Image");
			this.radioButtonAnd2.Location = new Point(18, 83);
			this.radioButtonAnd2.Name = "radioButtonAnd2";
			this.radioButtonAnd2.Size = new Size(85, 32);
			this.radioButtonAnd2.TabIndex = 2;
			this.radioButtonAnd2.TabStop = true;
			this.radioButtonAnd2.UseVisualStyleBackColor = true;
			// 
			// radioButtonOr
			// 
			this.radioButtonOr.FlatAppearance.BorderColor = Color.White;
			this.radioButtonOr.Image = (Image)resources.GetObject("radioButtonOr.Image");
			this.radioButtonOr.Location = new Point(18, 7);
			this.radioButtonOr.Name = "radioButtonOr";
			this.radioButtonOr.Size = new Size(85, 32);
			this.radioButtonOr.TabIndex = 0;
			this.radioButtonOr.TabStop = true;
			this.radioButtonOr.UseVisualStyleBackColor = true;
			// 
			// groupBoxRepresentation
			// 
			this.groupBoxRepresentation.Controls.Add(this.tableLayoutPanelConnection);
			this.groupBoxRepresentation.Location = new Point(65, 12);
			this.groupBoxRepresentation.Name = "groupBoxRepresentation";
			this.groupBoxRepresentation.Size = new Size(133, 147);
			this.groupBoxRepresentation.TabIndex = 0;
			this.groupBoxRepresentation.TabStop = false;
			this.groupBoxRepresentation.Text = "~LabelRepresentation";
			// 
			// tableLayoutPanelConnection
			// 
			this.tableLayoutPanelConnection.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tableLayoutPanelConnection.ColumnCount = 3;
			this.tableLayoutPanelConnection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelConnection.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelConnection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelConnection.Controls.Add(this.radioButtonAnd2, 1, 3);
			this.tableLayoutPanelConnection.Controls.Add(this.radioButtonOr, 1, 1);
			this.tableLayoutPanelConnection.Controls.Add(this.radioButtonAnd, 1, 2);
			this.tableLayoutPanelConnection.Location = new Point(6, 19);
			this.tableLayoutPanelConnection.Name = "tableLayoutPanelConnection";
			this.tableLayoutPanelConnection.RowCount = 5;
			this.tableLayoutPanelConnection.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelConnection.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelConnection.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelConnection.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelConnection.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelConnection.Size = new Size(121, 122);
			this.tableLayoutPanelConnection.TabIndex = 0;
			// 
			// tableLayoutPanelButtons
			// 
			this.tableLayoutPanelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.tableLayoutPanelButtons.ColumnCount = 4;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.Controls.Add(this.buttonOk, 1, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonHelp, 3, 1);
			this.tableLayoutPanelButtons.Location = new Point(10, 164);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 2;
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.Size = new Size(255, 45);
			this.tableLayoutPanelButtons.TabIndex = 1;
			// 
			// SignalLinkDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(268, 212);
			this.Controls.Add(this.tableLayoutPanelButtons);
			this.Controls.Add(this.groupBoxRepresentation);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignalLinkDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "~TitleSignalLink";
			this.groupBoxRepresentation.ResumeLayout(false);
			this.tableLayoutPanelConnection.ResumeLayout(false);
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
