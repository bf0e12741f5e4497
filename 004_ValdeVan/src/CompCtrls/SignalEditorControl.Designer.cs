using CanvasProvider;
namespace CompCtrls
{
    partial class SignalEditorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.voltageTextBox = new System.Windows.Forms.TextBox();
            this.timeTextBox = new System.Windows.Forms.TextBox();
            this.loopCheckBox = new System.Windows.Forms.CheckBox();
            this.voltageParameter = new CompCtrls._c5a_();
            this.timeParameter = new CompCtrls._c5a_();
            this.diagram = new CanvasProvider.CanvasProvider();
            this.SuspendLayout();
            // 
            // voltageTextBox
            // 
            this.voltageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.voltageTextBox.Location = new System.Drawing.Point(431, 337);
            this.voltageTextBox.Name = "voltageTextBox";
            this.voltageTextBox.ReadOnly = true;
            this.voltageTextBox.Size = new System.Drawing.Size(78, 20);
            this.voltageTextBox.TabIndex = 7;
            // 
            // timeTextBox
            // 
            this.timeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.timeTextBox.Location = new System.Drawing.Point(431, 312);
            this.timeTextBox.Name = "timeTextBox";
            this.timeTextBox.ReadOnly = true;
            this.timeTextBox.Size = new System.Drawing.Size(78, 20);
            this.timeTextBox.TabIndex = 5;
            // 
            // loopCheckBox
            // 
            this.loopCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.loopCheckBox.AutoSize = true;
            this.loopCheckBox.Location = new System.Drawing.Point(25, 287);
            this.loopCheckBox.Name = "loopCheckBox";
            this.loopCheckBox.Size = new System.Drawing.Size(88, 17);
            this.loopCheckBox.TabIndex = 3;
            this.loopCheckBox.Text = "~OptionLoop";
            this.loopCheckBox.UseVisualStyleBackColor = true;
            this.loopCheckBox.CheckedChanged += new System.EventHandler(this.loopCheckBox_CheckedChanged);
            // 
            // voltageParameter
            // 
            this.voltageParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.voltageParameter.Label = "~PhysicalVoltage";
            this.voltageParameter.Location = new System.Drawing.Point(25, 337);
            this.voltageParameter.Margin = new System.Windows.Forms.Padding(0);
            this.voltageParameter.Name = "voltageParameter";
            this.voltageParameter.Parameter = null;
            this.voltageParameter.Size = new System.Drawing.Size(399, 21);
            this.voltageParameter.TabIndex = 6;
            this.voltageParameter._f903_ = true;
            this.voltageParameter._f902_ = true;
            // 
            // timeParameter
            // 
            this.timeParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.timeParameter.Label = "~PhysicalTime";
            this.timeParameter.Location = new System.Drawing.Point(25, 312);
            this.timeParameter.Margin = new System.Windows.Forms.Padding(0);
            this.timeParameter.Name = "timeParameter";
            this.timeParameter.Parameter = null;
            this.timeParameter.Size = new System.Drawing.Size(399, 21);
            this.timeParameter.TabIndex = 4;
            this.timeParameter._f903_ = true;
            this.timeParameter._f902_ = true;
            // 
            // diagram
            // 
            this.diagram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.diagram.BackColor = System.Drawing.SystemColors.Control;
            this.diagram.Location = new System.Drawing.Point(3, 8);
            this.diagram.SpacingX = ((uint)(10u));
            this.diagram.SpacingY = ((uint)(10u));
            this.diagram.Name = "diagram";
            this.diagram.Size = new System.Drawing.Size(515, 268);
            this.diagram.TabIndex = 0;
            this.diagram.LinearZoomX = false;
            this.diagram.LogZoomRangeX = 6;
            this.diagram._f11b_ = 0D;
            this.diagram._f11a_ = 0D;
            this.diagram.LinearZoomY = true;
            this.diagram.LogZoomRangeY = 0;
            this.diagram._f11d_ = 0D;
            this.diagram._f11c_ = 0D;
            this.diagram._f12c_ = false;
            // 
            // SignalEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loopCheckBox);
            this.Controls.Add(this.voltageTextBox);
            this.Controls.Add(this.timeTextBox);
            this.Controls.Add(this.voltageParameter);
            this.Controls.Add(this.timeParameter);
            this.Controls.Add(this.diagram);
            this.Name = "SignalEditorControl";
            this.Size = new System.Drawing.Size(521, 361);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public CanvasProvider.CanvasProvider diagram;
        public System.Windows.Forms.TextBox voltageTextBox;
        public System.Windows.Forms.TextBox timeTextBox;
        public _c5a_ voltageParameter;
        public _c5a_ timeParameter;
        public System.Windows.Forms.CheckBox loopCheckBox;
    }
}
