using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GalriVia;
using DsgnCtrl;

namespace PartsListCtrl
{
	/// <summary>
	/// Dialog for editing a component's detailed designation, with a drawn preview of the
	/// component.
	/// </summary>
	public class FormDetailedDesignation : Form
	{
		private FTComponent c;
		private FTCircuit circ;
		private FTProject prj;
		private TelriBex.LongKeyboard longKeyboard;

		private System.ComponentModel.Container components = null;
		private DsgnCtrl.DetailedDesignationControl detailedDesignationControl;
		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.TextBox textBoxDesignation;
		private System.Windows.Forms.Label labelObjectID;
		private System.Windows.Forms.PictureBox PreviewBox;
		private System.Windows.Forms.TextBox textBoxObjectID;

		#region IConstructor

		public FormDetailedDesignation()
		{
			InitializeComponent();
			SharedResources.TranslateControls(this);
			SharedResources.ReplaceHelpButton(this, buttonHelp, helpRequestedHandler);
        }

		/// <summary>
		/// This constructor does not replace the help button, unlike the parameterless one.
		/// </summary>
		public FormDetailedDesignation(FTComponent comp, FTCircuit circuit, FTProject project, TelriBex.LongKeyboard lkb)
		{
			InitializeComponent();
			SharedResources.TranslateControls(this);
			c = comp;
			circ = circuit;
			prj = project;
			longKeyboard = lkb;
		}

		/// <summary>
		/// Replaces the edited objects and must come before the form loads, since Load reads them.
		/// </summary>
		public void Setup(FTComponent comp, FTCircuit circuit, FTProject project)
		{
			c = comp;
			circ = circuit;
			prj = project;
		}
		#endregion

		/// <summary>
		/// Draws a clone so that fitting the extent to the text box leaves the real component
		/// untouched.
		/// </summary>
		private void UpdatePreview(FTComponent c)
		{
			Graphics g = PreviewBox.CreateGraphics();

			try
			{
				FTComponent clone = c.Clone(true, true, true);

				// Compute text box origin and adjust extent:
				PointD p0 = clone.GraphProps.origin;
				if(clone.GraphProps.text_box != null)
				{
					// The text anchor point moves down by the full or half height to match bottom
					// or centre alignment; top alignment keeps the origin.
					if(clone.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
						p0.Y += clone.GraphProps.extent.Height;
					else if(clone.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center)
						p0.Y += clone.GraphProps.extent.Height / 2.0;

					RectangleD ext2 = clone.GraphProps.text_box._f369e_(p0);
					clone.GraphProps.origin.Y = ext2.Y;
					clone.GraphProps.extent.Height = ext2.Height;
					clone.GraphProps.extent.Width = ext2.Width;
				}

				Bitmap bmp = clone.GetBitmap(g, PreviewBox.ClientSize.Width, PreviewBox.ClientSize.Height, 0.0, null);
				PreviewBox.Image = bmp;
			}
			finally
			{
				// The graphics are only needed while building the bitmap and are released even if
				// drawing throws.
				g.Dispose();
			}
		}

		private void FormDetailedDesignation_Load(object sender, EventArgs e)
		{
			// -1 marks a component without a single connector.
			long connID = -1;
			FTConnector conn = c.GetSingleConnector();
			if(conn != null) connID = conn.ID;

            detailedDesignationControl.Setup(c._f34d7_, c.designation, connID, circ, prj, null, textBoxDesignation, textBoxObjectID, longKeyboard, null, null, false, null);
			UpdatePreview(c);
		}

        /// <summary>
        /// Writes every field back to the component; Cancel writes nothing.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            c.designation = textBoxDesignation.Text;
            c._f34d7_._f1292_ = detailedDesignationControl.textBoxPlant.Text;
            c._f34d7_._f1293_ = detailedDesignationControl.textBoxLocation.Text;
            c._f34d7_._f39c9_ = detailedDesignationControl.textBoxObjectID.Text;
            c._f34d7_._f1294_ = detailedDesignationControl.textBoxFunction.Text;
            c._f34d7_._f39cb_ = detailedDesignationControl.checkBoxPlant.Checked;
            c._f34d7_._f39cc_ = detailedDesignationControl.checkBoxLocation.Checked;
            c._f34d7_._f39cd_ = detailedDesignationControl.checkBoxFunction.Checked;
            c._f34d7_._f3257_ = detailedDesignationControl.checkBoxObjectID.Checked;
			c._f34d7_.designating_system = detailedDesignationControl.DesignatingSystem;
			// A designating system of zero means none is in use; otherwise the designation is
			// rebuilt by that system instead of taken from the text box.
			c._f34d7_._f39ce_ = (c._f34d7_.designating_system) != 0;

			if(c._f34d7_._f39ce_)
                c.designation = detailedDesignationControl.Designation;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
            SharedResources.OpenHelp(this, "dialog-comp-props-tab-identification-details");
		}

		/// <summary>
		/// Cancelling stops the default help handling so the dialog's own help page opens in its
		/// place.
		/// </summary>
		private void helpRequestedHandler(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.detailedDesignationControl = new DsgnCtrl.DetailedDesignationControl();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.textBoxDesignation = new System.Windows.Forms.TextBox();
			this.labelObjectID = new System.Windows.Forms.Label();
			this.PreviewBox = new System.Windows.Forms.PictureBox();
			this.textBoxObjectID = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).BeginInit();
			this.SuspendLayout();
			// 
			// detailedDesignationControl
			// 
			this.detailedDesignationControl.Location = new System.Drawing.Point(8, 169);
			this.detailedDesignationControl.Name = "detailedDesignationControl";
			this.detailedDesignationControl.Size = new System.Drawing.Size(534, 253);
			this.detailedDesignationControl.TabIndex = 3;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(467, 443);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 6;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(386, 443);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 5;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(305, 443);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 4;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// textBoxDesignation
			// 
			this.textBoxDesignation.Location = new System.Drawing.Point(12, 143);
			this.textBoxDesignation.Name = "textBoxDesignation";
			this.textBoxDesignation.ReadOnly = true;
			this.textBoxDesignation.Size = new System.Drawing.Size(222, 20);
			this.textBoxDesignation.TabIndex = 2;
			// 
			// labelObjectID
			// 
			this.labelObjectID.AutoSize = true;
			this.labelObjectID.Location = new System.Drawing.Point(269, 120);
			this.labelObjectID.Name = "labelObjectID";
			this.labelObjectID.Size = new System.Drawing.Size(56, 13);
			this.labelObjectID.TabIndex = 0;
			this.labelObjectID.Text = "~ObjectID";
			// 
			// PreviewBox
			// 
			this.PreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PreviewBox.Location = new System.Drawing.Point(12, 12);
			this.PreviewBox.Name = "PreviewBox";
			this.PreviewBox.Size = new System.Drawing.Size(222, 125);
			this.PreviewBox.TabIndex = 17;
			this.PreviewBox.TabStop = false;
			// 
			// textBoxObjectID
			// 
			this.textBoxObjectID.Location = new System.Drawing.Point(386, 117);
			this.textBoxObjectID.Name = "textBoxObjectID";
			this.textBoxObjectID.Size = new System.Drawing.Size(137, 20);
			this.textBoxObjectID.TabIndex = 1;
			// 
			// FormDetailedDesignation
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(554, 478);
			this.Controls.Add(this.textBoxObjectID);
			this.Controls.Add(this.PreviewBox);
			this.Controls.Add(this.textBoxDesignation);
			this.Controls.Add(this.labelObjectID);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.detailedDesignationControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDetailedDesignation";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleDetailedDesignation";
			this.Load += new System.EventHandler(this.FormDetailedDesignation_Load);
			((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
