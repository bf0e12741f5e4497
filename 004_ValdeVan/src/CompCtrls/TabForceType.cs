/*
 * Groups force settings in one user control: two radio buttons choose between a constant force and
 * a force profile, a tab control holds one ForceProfileControl for extraction and one for
 * retraction, and PhysicalValueControls with read-only text boxes show position and force. The
 * child controls are public fields, so the owner reads and writes them directly.
 * GetSelectedForceProfile returns the profile on the active tab, and ShowRetractionTab adds or
 * removes the second page, translating it each time it is added again.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;

#endregion

namespace CompCtrls
{
    public class TabForceType : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Both buttons share this control as their parent, so Windows Forms makes them mutually
		/// exclusive.
		/// </summary>
		public System.Windows.Forms.RadioButton radioButtonConstantForce,radioButtonForceProfile;
		/// <summary>
		/// The retraction page stays referenced here so it can be added back after being removed
		/// from the tab control.
		/// </summary>
		private System.Windows.Forms.TabPage tabPageExtraction,tabPageRetraction;

		public PhysicalValueControl physicalForce,physicalPosition;
		public ForceProfile.ForceProfileControl forceProfileExtraction,forceProfileRetraction;
		public System.Windows.Forms.TabControl tabControl;
		/// <summary>
		/// Read-only; they sit beside physicalPosition and physicalForce at the same heights.
		/// </summary>
		public System.Windows.Forms.TextBox textBoxPosition,textBoxForce;
		public System.Windows.Forms.CheckBox checkBoxForceEquals;

		#region Constructor
		public TabForceType()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region PUBLIC
		/// <summary>
		/// Return the force profile of the selected tab page
		/// </summary>
		/// <returns></returns>
		public ForceProfile.ForceProfileControl GetSelectedForceProfile()
		{
			// Compared by reference; any selection other than the extraction page, including none,
			// returns the retraction profile.
			if (tabControl.SelectedTab == tabPageExtraction)
				return forceProfileExtraction;
			else
				return forceProfileRetraction;
		}
		/// <summary>
		/// Hide or show the second tab page
		/// </summary>
		public bool ShowRetractionTab
		{
			// Setter only; the Contains checks make repeated calls with the same value do nothing,
			// so the page is never added twice.
			set
			{
				if (value)
				{
					if (!tabControl.TabPages.Contains(tabPageRetraction))
					{
						// Translated before being added again, so its texts are localized each
						// time it is shown.
						GalriVia.SharedResources.TranslateControls(tabPageRetraction);
						tabControl.TabPages.Add(tabPageRetraction);
					}
				}
				else
				{
					// Removing a page from TabPages does not dispose it, so its profile values
					// remain when it is shown again.
					if (tabControl.TabPages.Contains(tabPageRetraction))
						tabControl.TabPages.Remove(tabPageRetraction);
				}
			}
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButtonConstantForce = new System.Windows.Forms.RadioButton();
			this.radioButtonForceProfile = new System.Windows.Forms.RadioButton();
			this.physicalForce = new PhysicalValueControl();
			this.physicalPosition = new PhysicalValueControl();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageExtraction = new System.Windows.Forms.TabPage();
			this.forceProfileExtraction = new ForceProfile.ForceProfileControl();
			this.tabPageRetraction = new System.Windows.Forms.TabPage();
			this.forceProfileRetraction = new ForceProfile.ForceProfileControl();
			this.textBoxPosition = new System.Windows.Forms.TextBox();
			this.textBoxForce = new System.Windows.Forms.TextBox();
			this.checkBoxForceEquals = new System.Windows.Forms.CheckBox();
			this.tabControl.SuspendLayout();
			this.tabPageExtraction.SuspendLayout();
			this.tabPageRetraction.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonConstantForce
			// 
			this.radioButtonConstantForce.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
			this.radioButtonConstantForce.AutoSize = true;
			this.radioButtonConstantForce.Location = new System.Drawing.Point(3, 280);
			this.radioButtonConstantForce.Name = "radioButtonConstantForce";
			this.radioButtonConstantForce.Size = new System.Drawing.Size(195, 17);
			this.radioButtonConstantForce.TabIndex = 23;
			this.radioButtonConstantForce.TabStop = true;
			this.radioButtonConstantForce.Text = "~OptionApplyCylinderConstantForce";
			this.radioButtonConstantForce.UseVisualStyleBackColor = true;
			// 
			// radioButtonForceProfile
			// 
			this.radioButtonForceProfile.Anchor = (System.Windows.Forms.AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
							| AnchorStyles.Right));
			this.radioButtonForceProfile.AutoSize = true;
			this.radioButtonForceProfile.Location = new System.Drawing.Point(153, 280);
			this.radioButtonForceProfile.Name = "radioButtonForceProfile";
			this.radioButtonForceProfile.Size = new System.Drawing.Size(182, 17);
			this.radioButtonForceProfile.TabIndex = 22;
			this.radioButtonForceProfile.TabStop = true;
			this.radioButtonForceProfile.Text = "~OptionApplyCylinderForceProfile";
			this.radioButtonForceProfile.UseVisualStyleBackColor = true;
			// 
			// physicalForce
			// 
			this.physicalForce.Anchor = (System.Windows.Forms.AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
							| AnchorStyles.Right));
			this.physicalForce.Label = "~PhysicalForce";
			this.physicalForce.Location = new System.Drawing.Point(7, 328);
			this.physicalForce.Margin = new System.Windows.Forms.Padding(0);
			this.physicalForce.Name = "physicalForce";
			this.physicalForce.Parameter = null;
			this.physicalForce.Size = new System.Drawing.Size(423, 21);
			this.physicalForce.TabIndex = 20;
			this.physicalForce.UnitVisible = true;
			this.physicalForce.ValueVisible = true;
			// 
			// physicalPosition
			// 
			this.physicalPosition.Anchor = (System.Windows.Forms.AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
							| AnchorStyles.Right));
			this.physicalPosition.Label = "~PhysicalPosition";
			this.physicalPosition.Location = new System.Drawing.Point(7, 302);
			this.physicalPosition.Margin = new System.Windows.Forms.Padding(0);
			this.physicalPosition.Name = "physicalPosition";
			this.physicalPosition.Parameter = null;
			this.physicalPosition.Size = new System.Drawing.Size(423, 21);
			this.physicalPosition.TabIndex = 19;
			this.physicalPosition.UnitVisible = true;
			this.physicalPosition.ValueVisible = true;
			// 
			// tabControl
			// 
			this.tabControl.Anchor = (System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
							| AnchorStyles.Left)
							| AnchorStyles.Right);
			this.tabControl.Controls.Add(this.tabPageExtraction);
			this.tabControl.Controls.Add(this.tabPageRetraction);
			this.tabControl.Location = new System.Drawing.Point(3, 3);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(513, 272);
			this.tabControl.TabIndex = 21;
			// 
			// tabPageExtraction
			// 
			this.tabPageExtraction.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageExtraction.Controls.Add(this.forceProfileExtraction);
			this.tabPageExtraction.Location = new System.Drawing.Point(4, 22);
			this.tabPageExtraction.Name = "tabPageExtraction";
			this.tabPageExtraction.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageExtraction.Size = new System.Drawing.Size(505, 246);
			this.tabPageExtraction.TabIndex = 0;
			this.tabPageExtraction.Text = "~TabCylinderExtraction";
			// 
			// forceProfileExtraction
			// 
			this.forceProfileExtraction.BackColor = System.Drawing.SystemColors.Control;
			this.forceProfileExtraction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.forceProfileExtraction.Location = new System.Drawing.Point(3, 3);
			this.forceProfileExtraction.MaxF = ((uint)(10u));
			this.forceProfileExtraction.MaxN = ((uint)(10u));
			this.forceProfileExtraction.Name = "forceProfileExtraction";
			this.forceProfileExtraction.Size = new System.Drawing.Size(499, 240);
			this.forceProfileExtraction.TabIndex = 0;
			this.forceProfileExtraction.ValuesOK = true;
			this.forceProfileExtraction.VelocityMode = 0;
			this.forceProfileExtraction.VF0 = 0D;
			this.forceProfileExtraction.VF100 = 0D;
			this.forceProfileExtraction.VForceMode = false;
			this.forceProfileExtraction.VM0 = ((short)(6));
			this.forceProfileExtraction.VP0 = 0D;
			this.forceProfileExtraction.VP100 = 0D;
			this.forceProfileExtraction.WithRuntime = false;
			// 
			// tabPageRetraction
			// 
			this.tabPageRetraction.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageRetraction.Controls.Add(this.forceProfileRetraction);
			this.tabPageRetraction.Location = new System.Drawing.Point(4, 22);
			this.tabPageRetraction.Name = "tabPageRetraction";
			this.tabPageRetraction.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageRetraction.Size = new System.Drawing.Size(505, 246);
			this.tabPageRetraction.TabIndex = 1;
			this.tabPageRetraction.Text = "~TabCylinderRetraction";
			// 
			// forceProfileRetraction
			// 
			this.forceProfileRetraction.BackColor = System.Drawing.SystemColors.Control;
			this.forceProfileRetraction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.forceProfileRetraction.Location = new System.Drawing.Point(3, 3);
			this.forceProfileRetraction.MaxF = ((uint)(10u));
			this.forceProfileRetraction.MaxN = ((uint)(10u));
			this.forceProfileRetraction.Name = "forceProfileRetraction";
			this.forceProfileRetraction.Size = new System.Drawing.Size(499, 240);
			this.forceProfileRetraction.TabIndex = 1;
			this.forceProfileRetraction.ValuesOK = true;
			this.forceProfileRetraction.VelocityMode = 0;
			this.forceProfileRetraction.VF0 = 0D;
			this.forceProfileRetraction.VF100 = 0D;
			this.forceProfileRetraction.VForceMode = true;
			this.forceProfileRetraction.VM0 = ((short)(0));
			this.forceProfileRetraction.VP0 = 0D;
			this.forceProfileRetraction.VP100 = 0D;
			this.forceProfileRetraction.WithRuntime = false;
			// 
			// textBoxPosition
			// 
			this.textBoxPosition.Anchor = (System.Windows.Forms.AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right));
			this.textBoxPosition.Location = new System.Drawing.Point(433, 302);
			this.textBoxPosition.Name = "textBoxPosition";
			this.textBoxPosition.ReadOnly = true;
			this.textBoxPosition.Size = new System.Drawing.Size(83, 20);
			this.textBoxPosition.TabIndex = 24;
			// 
			// textBoxForce
			// 
			this.textBoxForce.Anchor = (System.Windows.Forms.AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right));
			this.textBoxForce.Location = new System.Drawing.Point(433, 328);
			this.textBoxForce.Name = "textBoxForce";
			this.textBoxForce.ReadOnly = true;
			this.textBoxForce.Size = new System.Drawing.Size(83, 20);
			this.textBoxForce.TabIndex = 25;
			// 
			// checkBoxForceEquals
			// 
			this.checkBoxForceEquals.Anchor = (System.Windows.Forms.AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
							| AnchorStyles.Right));
			this.checkBoxForceEquals.AutoSize = true;
			this.checkBoxForceEquals.Location = new System.Drawing.Point(310, 281);
			this.checkBoxForceEquals.Name = "checkBoxForceEquals";
			this.checkBoxForceEquals.Size = new System.Drawing.Size(283, 17);
			this.checkBoxForceEquals.TabIndex = 26;
			this.checkBoxForceEquals.Text = "~OptionCylinderExtractionForceEqualsRetractionForce";
			this.checkBoxForceEquals.UseVisualStyleBackColor = true;
			// 
			// TabForceType
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioButtonForceProfile);
			this.Controls.Add(this.checkBoxForceEquals);
			this.Controls.Add(this.textBoxForce);
			this.Controls.Add(this.textBoxPosition);
			this.Controls.Add(this.radioButtonConstantForce);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.physicalForce);
			this.Controls.Add(this.physicalPosition);
			this.Name = "TabForceType";
			this.Size = new System.Drawing.Size(519, 351);
			this.tabControl.ResumeLayout(false);
			this.tabPageExtraction.ResumeLayout(false);
			this.tabPageRetraction.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
