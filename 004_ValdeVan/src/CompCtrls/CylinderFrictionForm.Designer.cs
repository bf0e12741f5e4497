using System;
namespace CompCtrls {
    partial class CylinderFrictionForm {
	private System.ComponentModel.IContainer components;
	public System.Windows.Forms.Button buttonHelp;
	public System.Windows.Forms.Button ButtonCancel;
	public System.Windows.Forms.Button ButtonOK;
	public CompCtrls._c5a_ viscousDampingEdit;
	public System.Windows.Forms.TextBox textBoxForce;
	public System.Windows.Forms.TextBox textBoxVelocity;
	public CompCtrls._c5a_ velocityEdit;
	public CompCtrls._c5a_ forceEdit;
	public CompCtrls._c5a_ mixedFrictionEdit;
	public CompCtrls._c5a_ breakawayFrictionEdit;
	public CanvasProvider.CanvasProvider frictionCanvas;
	protected override void Dispose ( bool disposing ) {
	    if(disposing && (components != null)) {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}
	#region Windows Form Designer generated code
	private void InitializeComponent () {
	    this.buttonHelp = new System.Windows.Forms.Button();
	    this.ButtonCancel = new System.Windows.Forms.Button();
	    this.ButtonOK = new System.Windows.Forms.Button();
	    this.textBoxForce = new System.Windows.Forms.TextBox();
	    this.textBoxVelocity = new System.Windows.Forms.TextBox();
	    this.viscousDampingEdit = new CompCtrls._c5a_();
	    this.velocityEdit = new CompCtrls._c5a_();
	    this.forceEdit = new CompCtrls._c5a_();
	    this.mixedFrictionEdit = new CompCtrls._c5a_();
	    this.breakawayFrictionEdit = new CompCtrls._c5a_();
	    this.frictionCanvas = new CanvasProvider.CanvasProvider();
	    this.SuspendLayout();
	    // 
	    // buttonHelp
	    // 
	    this.buttonHelp.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
	    this.buttonHelp.Location = new System.Drawing.Point(483,424);
	    this.buttonHelp.Name = "buttonHelp";
	    this.buttonHelp.Size = new System.Drawing.Size(75,23);
	    this.buttonHelp.TabIndex = 6;
	    this.buttonHelp.Text = "~ButtonHelp";
	    this.buttonHelp.UseVisualStyleBackColor = true;
	    this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
	    // 
	    // ButtonCancel
	    // 
	    this.ButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
	    this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	    this.ButtonCancel.Location = new System.Drawing.Point(402,424);
	    this.ButtonCancel.Name = "ButtonCancel";
	    this.ButtonCancel.Size = new System.Drawing.Size(75,23);
	    this.ButtonCancel.TabIndex = 5;
	    this.ButtonCancel.Text = "~ButtonCancel";
	    this.ButtonCancel.UseVisualStyleBackColor = true;
	    // 
	    // ButtonOK
	    // 
	    this.ButtonOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
	    this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
	    this.ButtonOK.Location = new System.Drawing.Point(321,424);
	    this.ButtonOK.Name = "ButtonOK";
	    this.ButtonOK.Size = new System.Drawing.Size(75,23);
	    this.ButtonOK.TabIndex = 4;
	    this.ButtonOK.Text = "~ButtonOK";
	    this.ButtonOK.UseVisualStyleBackColor = true;
	    // 
	    // textBoxForce
	    // 
	    this.textBoxForce.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
	    this.textBoxForce.Location = new System.Drawing.Point(489,344);
	    this.textBoxForce.Name = "textBoxForce";
	    this.textBoxForce.ReadOnly = true;
	    this.textBoxForce.Size = new System.Drawing.Size(69,20);
	    this.textBoxForce.TabIndex = 15;
	    // 
	    // textBoxVelocity
	    // 
	    this.textBoxVelocity.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
	    this.textBoxVelocity.Location = new System.Drawing.Point(489,318);
	    this.textBoxVelocity.Name = "textBoxVelocity";
	    this.textBoxVelocity.ReadOnly = true;
	    this.textBoxVelocity.Size = new System.Drawing.Size(69,20);
	    this.textBoxVelocity.TabIndex = 14;
	    // 
	    // viscousDampingEdit
	    // 
	    this.viscousDampingEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
	    this.viscousDampingEdit.Label = "~PhysicalViscousDamping";
	    this.viscousDampingEdit._f901_ = true;
	    this.viscousDampingEdit.Location = new System.Drawing.Point(9,369);
	    this.viscousDampingEdit.Margin = new System.Windows.Forms.Padding(0);
	    this.viscousDampingEdit.Name = "viscousDampingEdit";
	    this.viscousDampingEdit.Parameter = null;
	    this.viscousDampingEdit.Size = new System.Drawing.Size(473,24);
	    this.viscousDampingEdit.TabIndex = 13;
	    this.viscousDampingEdit._f903_ = true;
	    this.viscousDampingEdit._f902_ = true;
	    // 
	    // velocityEdit
	    // 
	    this.velocityEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
	    this.velocityEdit.Label = "~PhysicalVelocity";
	    this.velocityEdit._f901_ = true;
	    this.velocityEdit.Location = new System.Drawing.Point(9,318);
	    this.velocityEdit.Margin = new System.Windows.Forms.Padding(0);
	    this.velocityEdit.Name = "velocityEdit";
	    this.velocityEdit.Parameter = null;
	    this.velocityEdit.Size = new System.Drawing.Size(473,24);
	    this.velocityEdit.TabIndex = 11;
	    this.velocityEdit._f903_ = true;
	    this.velocityEdit._f902_ = true;
	    // 
	    // forceEdit
	    // 
	    this.forceEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
	    this.forceEdit.Label = "~PhysicalForce";
	    this.forceEdit._f901_ = true;
	    this.forceEdit.Location = new System.Drawing.Point(9,344);
	    this.forceEdit.Margin = new System.Windows.Forms.Padding(0);
	    this.forceEdit.Name = "forceEdit";
	    this.forceEdit.Parameter = null;
	    this.forceEdit.Size = new System.Drawing.Size(473,24);
	    this.forceEdit.TabIndex = 12;
	    this.forceEdit._f903_ = true;
	    this.forceEdit._f902_ = true;
	    // 
	    // mixedFrictionEdit
	    // 
	    this.mixedFrictionEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
	    this.mixedFrictionEdit.Label = "~PhysicalMixedFriction";
	    this.mixedFrictionEdit._f901_ = true;
	    this.mixedFrictionEdit.Location = new System.Drawing.Point(12,38);
	    this.mixedFrictionEdit.Margin = new System.Windows.Forms.Padding(0);
	    this.mixedFrictionEdit.Name = "mixedFrictionEdit";
	    this.mixedFrictionEdit.Parameter = null;
	    this.mixedFrictionEdit.Size = new System.Drawing.Size(470,24);
	    this.mixedFrictionEdit.TabIndex = 9;
	    this.mixedFrictionEdit._f903_ = true;
	    this.mixedFrictionEdit._f902_ = true;
	    // 
	    // breakawayFrictionEdit
	    // 
	    this.breakawayFrictionEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
	    this.breakawayFrictionEdit.Label = "~PhysicalBreakawayFriction";
	    this.breakawayFrictionEdit._f901_ = true;
	    this.breakawayFrictionEdit.Location = new System.Drawing.Point(12,13);
	    this.breakawayFrictionEdit.Margin = new System.Windows.Forms.Padding(0);
	    this.breakawayFrictionEdit.Name = "breakawayFrictionEdit";
	    this.breakawayFrictionEdit.Parameter = null;
	    this.breakawayFrictionEdit.Size = new System.Drawing.Size(470,24);
	    this.breakawayFrictionEdit.TabIndex = 8;
	    this.breakawayFrictionEdit._f903_ = true;
	    this.breakawayFrictionEdit._f902_ = true;
	    // 
	    // frictionCanvas
	    // 
	    this.frictionCanvas.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
	    this.frictionCanvas.Location = new System.Drawing.Point(12,64);
	    this.frictionCanvas.SpacingX = ((uint)(10u));
	    this.frictionCanvas.SpacingY = ((uint)(10u));
	    this.frictionCanvas.Name = "frictionCanvas";
	    this.frictionCanvas.Size = new System.Drawing.Size(546,237);
	    this.frictionCanvas.TabIndex = 10;
	    this.frictionCanvas.LinearZoomX = true;
	    this.frictionCanvas.LogZoomRangeX = 0;
	    this.frictionCanvas._f11b_ = 0D;
	    this.frictionCanvas._f11a_ = 0D;
	    this.frictionCanvas.LinearZoomY = true;
	    this.frictionCanvas.LogZoomRangeY = 0;
	    this.frictionCanvas._f11d_ = 0D;
	    this.frictionCanvas._f11c_ = 0D;
	    this.frictionCanvas._f12c_ = false;
	    // 
	    // CylinderFrictionForm
	    // 
	    this.AcceptButton = this.ButtonOK;
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.CancelButton = this.ButtonCancel;
	    this.ClientSize = new System.Drawing.Size(570,459);
	    this.Controls.Add(this.viscousDampingEdit);
	    this.Controls.Add(this.textBoxForce);
	    this.Controls.Add(this.textBoxVelocity);
	    this.Controls.Add(this.velocityEdit);
	    this.Controls.Add(this.forceEdit);
	    this.Controls.Add(this.mixedFrictionEdit);
	    this.Controls.Add(this.breakawayFrictionEdit);
	    this.Controls.Add(this.frictionCanvas);
	    this.Controls.Add(this.buttonHelp);
	    this.Controls.Add(this.ButtonCancel);
	    this.Controls.Add(this.ButtonOK);
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.Name = "CylinderFrictionForm";
	    this.ShowIcon = false;
	    this.ShowInTaskbar = false;
	    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	    this.Text = "~CylinderFriction";
	    this.Load += new System.EventHandler(this.CylinderFrictionForm_Load);
	    this.Resize += new System.EventHandler(this.CylinderFrictionForm_Resize);
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}
	#endregion
    }
}
