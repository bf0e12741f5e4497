namespace CompCtrls {
    partial class DemoRestrictionsForm {

	private System.ComponentModel.IContainer components;

	protected override void Dispose ( bool disposing ) {
	    if(disposing && (components != null)) {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	#region Component Designer generated code

	private void InitializeComponent () {
	    this.buttonOK = new System.Windows.Forms.Button();
	    this.textBoxRestrictions = new System.Windows.Forms.TextBox();
	    this.SuspendLayout();
	    // 
	    // buttonOK
	    // 
	    this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
	    this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
	    this.buttonOK.Location = new System.Drawing.Point(421,235);
	    this.buttonOK.Name = "buttonOK";
	    this.buttonOK.Size = new System.Drawing.Size(75,23);
	    this.buttonOK.TabIndex = 0;
	    this.buttonOK.Text = "~ButtonOK";
	    this.buttonOK.UseVisualStyleBackColor = true;
	    // 
	    // textBoxRestrictions
	    // 
	    this.textBoxRestrictions.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
	    this.textBoxRestrictions.Font = new System.Drawing.Font("Microsoft Sans Serif",9.75F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
	    this.textBoxRestrictions.Location = new System.Drawing.Point(12,12);
	    this.textBoxRestrictions.Multiline = true;
	    this.textBoxRestrictions.Name = "textBoxRestrictions";
	    this.textBoxRestrictions.ReadOnly = true;
	    this.textBoxRestrictions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
	    this.textBoxRestrictions.ShortcutsEnabled = false;
	    this.textBoxRestrictions.Size = new System.Drawing.Size(484,217);
	    this.textBoxRestrictions.TabIndex = 1;
	    this.textBoxRestrictions.Text = "~DemoRestrictionsList";
	    // 
	    // DemoRestrictionsForm
	    // 
	    this.AcceptButton = this.buttonOK;
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.ClientSize = new System.Drawing.Size(508,270);
	    this.Controls.Add(this.textBoxRestrictions);
	    this.Controls.Add(this.buttonOK);
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.Name = "DemoRestrictionsForm";
	    this.ShowIcon = false;
	    this.ShowInTaskbar = false;
	    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	    this.Text = "FluidSIM 5 Demo";
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}

	private System.Windows.Forms.Button buttonOK;
	private System.Windows.Forms.TextBox textBoxRestrictions;
	#endregion
    }
}
