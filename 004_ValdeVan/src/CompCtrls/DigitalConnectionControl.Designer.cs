using System;
namespace CompCtrls {
    partial class DigitalConnectionControl {
	private  System.ComponentModel.IContainer components = null;

	protected override void Dispose ( bool disposing ) {
	    if(disposing && (components != null)) {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	#region Component Designer generated code
	private void InitializeComponent () {
	    this.groupBoxConnection = new System.Windows.Forms.GroupBox();
	    this.comboBoxConnectionNumber = new System.Windows.Forms.ComboBox();
	    this.checkBoxViaLine = new System.Windows.Forms.CheckBox();
	    this.groupBoxConnection.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // groupBoxConnection
	    // 
	    this.groupBoxConnection.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
	    this.groupBoxConnection.Controls.Add(this.comboBoxConnectionNumber);
	    this.groupBoxConnection.Location = new System.Drawing.Point(3,25);
	    this.groupBoxConnection.Name = "groupBoxConnection";
	    this.groupBoxConnection.Size = new System.Drawing.Size(248,51);
	    this.groupBoxConnection.TabIndex = 0;
	    this.groupBoxConnection.TabStop = false;
	    this.groupBoxConnection.Text = "~DigitalConnectionNumber";
	    // 
	    // comboBoxConnectionNumber
	    // 
	    this.comboBoxConnectionNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.comboBoxConnectionNumber.FormattingEnabled = true;
	    this.comboBoxConnectionNumber.Location = new System.Drawing.Point(6,19);
	    this.comboBoxConnectionNumber.MaxDropDownItems = 16;
	    this.comboBoxConnectionNumber.Name = "comboBoxConnectionNumber";
	    this.comboBoxConnectionNumber.Size = new System.Drawing.Size(98,21);
	    this.comboBoxConnectionNumber.TabIndex = 0;
	    // 
	    // checkBoxViaLine
	    // 
	    this.checkBoxViaLine.AutoSize = true;
	    this.checkBoxViaLine.Location = new System.Drawing.Point(9,92);
	    this.checkBoxViaLine.Name = "checkBoxViaLine";
	    this.checkBoxViaLine.Size = new System.Drawing.Size(191,17);
	    this.checkBoxViaLine.TabIndex = 1;
	    this.checkBoxViaLine.Text = "~ConnectDigitalComponentViaLine";
	    this.checkBoxViaLine.UseVisualStyleBackColor = true;
	    this.checkBoxViaLine.CheckedChanged += new System.EventHandler(this.checkBoxViaLine_CheckedChanged);
	    // 
	    // DigitalConnectionControl
	    // 
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.Controls.Add(this.checkBoxViaLine);
	    this.Controls.Add(this.groupBoxConnection);
	    this.Name = "DigitalConnectionControl";
	    this.Size = new System.Drawing.Size(254,133);
	    this.groupBoxConnection.ResumeLayout(false);
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}
	#endregion

	private System.Windows.Forms.GroupBox groupBoxConnection;
	public System.Windows.Forms.ComboBox comboBoxConnectionNumber;
	public System.Windows.Forms.CheckBox checkBoxViaLine;
    }
}
