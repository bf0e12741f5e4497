/*
 * Lays out a fixed panel for the host to fill: six input text boxes and six output text boxes in
 * two group boxes, a priority check box, and a module-number drop-down whose only item is "1". It
 * holds no logic. The controls are public fields that outside code reads and writes directly.
 * Captions beginning with "~" are set exactly as written.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CompCtrls
{
    public class EasyPortIoControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBoxOutputs;
        private GroupBox groupBoxInputs;
        public TextBox textBoxOutput5;
        public TextBox textBoxOutput4;
        public TextBox textBoxOutput3;
        public TextBox textBoxOutput2;
        public TextBox textBoxOutput1;
        public TextBox textBoxOutput0;
        public TextBox textBoxInput5;
        public TextBox textBoxInput4;
        public TextBox textBoxInput3;
        public TextBox textBoxInput2;
        public TextBox textBoxInput1;
        public TextBox textBoxInput0;
        /// <summary>
        /// The check box starts unchecked and no handler is attached here, so its state matters
        /// only when the host reads it.
        /// </summary>
        public CheckBox checkBoxPriorityHardware;
        public ComboBox comboBoxModuleNumber;
        private GroupBox groupBoxModuleNumber;

        public EasyPortIoControl()
        {
            InitializeComponent();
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.textBoxOutput5 = new System.Windows.Forms.TextBox();
            this.textBoxOutput4 = new System.Windows.Forms.TextBox();
            this.textBoxOutput3 = new System.Windows.Forms.TextBox();
            this.textBoxOutput2 = new System.Windows.Forms.TextBox();
            this.textBoxOutput1 = new System.Windows.Forms.TextBox();
            this.textBoxOutput0 = new System.Windows.Forms.TextBox();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.textBoxInput5 = new System.Windows.Forms.TextBox();
            this.textBoxInput4 = new System.Windows.Forms.TextBox();
            this.textBoxInput3 = new System.Windows.Forms.TextBox();
            this.textBoxInput2 = new System.Windows.Forms.TextBox();
            this.textBoxInput1 = new System.Windows.Forms.TextBox();
            this.textBoxInput0 = new System.Windows.Forms.TextBox();
            this.checkBoxPriorityHardware = new System.Windows.Forms.CheckBox();
            this.comboBoxModuleNumber = new System.Windows.Forms.ComboBox();
            this.groupBoxModuleNumber = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxOutputs.SuspendLayout();
            this.groupBoxInputs.SuspendLayout();
            this.groupBoxModuleNumber.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBoxOutputs);
            this.groupBox1.Controls.Add(this.groupBoxInputs);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 216);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // groupBoxOutputs
            // 
            this.groupBoxOutputs.Controls.Add(this.textBoxOutput5);
            this.groupBoxOutputs.Controls.Add(this.textBoxOutput4);
            this.groupBoxOutputs.Controls.Add(this.textBoxOutput3);
            this.groupBoxOutputs.Controls.Add(this.textBoxOutput2);
            this.groupBoxOutputs.Controls.Add(this.textBoxOutput1);
            this.groupBoxOutputs.Controls.Add(this.textBoxOutput0);
            this.groupBoxOutputs.Location = new System.Drawing.Point(276, 19);
            this.groupBoxOutputs.Name = "groupBoxOutputs";
            this.groupBoxOutputs.Size = new System.Drawing.Size(214, 185);
            this.groupBoxOutputs.TabIndex = 1;
            this.groupBoxOutputs.TabStop = false;
            this.groupBoxOutputs.Text = "~Outputs";
            // 
            // textBoxOutput5
            // 
            this.textBoxOutput5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOutput5.Location = new System.Drawing.Point(38, 149);
            this.textBoxOutput5.Name = "textBoxOutput5";
            this.textBoxOutput5.Size = new System.Drawing.Size(138, 20);
            this.textBoxOutput5.TabIndex = 5;
            // 
            // textBoxOutput4
            // 
            this.textBoxOutput4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOutput4.Location = new System.Drawing.Point(38, 123);
            this.textBoxOutput4.Name = "textBoxOutput4";
            this.textBoxOutput4.Size = new System.Drawing.Size(138, 20);
            this.textBoxOutput4.TabIndex = 4;
            // 
            // textBoxOutput3
            // 
            this.textBoxOutput3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOutput3.Location = new System.Drawing.Point(38, 97);
            this.textBoxOutput3.Name = "textBoxOutput3";
            this.textBoxOutput3.Size = new System.Drawing.Size(138, 20);
            this.textBoxOutput3.TabIndex = 3;
            // 
            // textBoxOutput2
            // 
            this.textBoxOutput2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOutput2.Location = new System.Drawing.Point(38, 71);
            this.textBoxOutput2.Name = "textBoxOutput2";
            this.textBoxOutput2.Size = new System.Drawing.Size(138, 20);
            this.textBoxOutput2.TabIndex = 2;
            // 
            // textBoxOutput1
            // 
            this.textBoxOutput1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOutput1.Location = new System.Drawing.Point(38, 45);
            this.textBoxOutput1.Name = "textBoxOutput1";
            this.textBoxOutput1.Size = new System.Drawing.Size(138, 20);
            this.textBoxOutput1.TabIndex = 1;
            // 
            // textBoxOutput0
            // 
            this.textBoxOutput0.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOutput0.Location = new System.Drawing.Point(38, 19);
            this.textBoxOutput0.Name = "textBoxOutput0";
            this.textBoxOutput0.Size = new System.Drawing.Size(138, 20);
            this.textBoxOutput0.TabIndex = 0;
            // 
            // groupBoxInputs
            // 
            this.groupBoxInputs.Controls.Add(this.textBoxInput5);
            this.groupBoxInputs.Controls.Add(this.textBoxInput4);
            this.groupBoxInputs.Controls.Add(this.textBoxInput3);
            this.groupBoxInputs.Controls.Add(this.textBoxInput2);
            this.groupBoxInputs.Controls.Add(this.textBoxInput1);
            this.groupBoxInputs.Controls.Add(this.textBoxInput0);
            this.groupBoxInputs.Location = new System.Drawing.Point(14, 19);
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.Size = new System.Drawing.Size(214, 185);
            this.groupBoxInputs.TabIndex = 0;
            this.groupBoxInputs.TabStop = false;
            this.groupBoxInputs.Text = "~Inputs";
            // 
            // textBoxInput5
            // 
            this.textBoxInput5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxInput5.Location = new System.Drawing.Point(38, 149);
            this.textBoxInput5.Name = "textBoxInput5";
            this.textBoxInput5.Size = new System.Drawing.Size(138, 20);
            this.textBoxInput5.TabIndex = 5;
            // 
            // textBoxInput4
            // 
            this.textBoxInput4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxInput4.Location = new System.Drawing.Point(38, 123);
            this.textBoxInput4.Name = "textBoxInput4";
            this.textBoxInput4.Size = new System.Drawing.Size(138, 20);
            this.textBoxInput4.TabIndex = 4;
            // 
            // textBoxInput3
            // 
            this.textBoxInput3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxInput3.Location = new System.Drawing.Point(38, 97);
            this.textBoxInput3.Name = "textBoxInput3";
            this.textBoxInput3.Size = new System.Drawing.Size(138, 20);
            this.textBoxInput3.TabIndex = 3;
            // 
            // textBoxInput2
            // 
            this.textBoxInput2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxInput2.Location = new System.Drawing.Point(38, 71);
            this.textBoxInput2.Name = "textBoxInput2";
            this.textBoxInput2.Size = new System.Drawing.Size(138, 20);
            this.textBoxInput2.TabIndex = 2;
            // 
            // textBoxInput1
            // 
            this.textBoxInput1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxInput1.Location = new System.Drawing.Point(38, 45);
            this.textBoxInput1.Name = "textBoxInput1";
            this.textBoxInput1.Size = new System.Drawing.Size(138, 20);
            this.textBoxInput1.TabIndex = 1;
            // 
            // textBoxInput0
            // 
            this.textBoxInput0.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxInput0.Location = new System.Drawing.Point(38, 19);
            this.textBoxInput0.Name = "textBoxInput0";
            this.textBoxInput0.Size = new System.Drawing.Size(138, 20);
            this.textBoxInput0.TabIndex = 0;
            // 
            // checkBoxPriorityHardware
            // 
            this.checkBoxPriorityHardware.AutoSize = true;
            this.checkBoxPriorityHardware.Location = new System.Drawing.Point(260, 246);
            this.checkBoxPriorityHardware.Name = "checkBoxPriorityHardware";
            this.checkBoxPriorityHardware.Size = new System.Drawing.Size(208, 17);
            this.checkBoxPriorityHardware.TabIndex = 3;
            this.checkBoxPriorityHardware.Text = "~OptionPriorityForConnectedHardware";
            this.checkBoxPriorityHardware.UseVisualStyleBackColor = true;
            // 
            // comboBoxModuleNumber
            // 
            this.comboBoxModuleNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModuleNumber.FormattingEnabled = true;
            this.comboBoxModuleNumber.Items.AddRange(new object[] { "1" });
            this.comboBoxModuleNumber.Location = new System.Drawing.Point(14, 19);
            this.comboBoxModuleNumber.Name = "comboBoxModuleNumber";
            this.comboBoxModuleNumber.Size = new System.Drawing.Size(55, 21);
            this.comboBoxModuleNumber.TabIndex = 2;
            // 
            // groupBoxModuleNumber
            // 
            this.groupBoxModuleNumber.Controls.Add(this.comboBoxModuleNumber);
            this.groupBoxModuleNumber.Location = new System.Drawing.Point(3, 225);
            this.groupBoxModuleNumber.Name = "groupBoxModuleNumber";
            this.groupBoxModuleNumber.Size = new System.Drawing.Size(228, 51);
            this.groupBoxModuleNumber.TabIndex = 4;
            this.groupBoxModuleNumber.TabStop = false;
            this.groupBoxModuleNumber.Text = "~EasyPortModuleNumber";
            // 
            // EasyPortIoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxModuleNumber);
            this.Controls.Add(this.checkBoxPriorityHardware);
            this.Controls.Add(this.groupBox1);
            this.Name = "EasyPortIoControl";
            this.Size = new System.Drawing.Size(510, 301);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxOutputs.ResumeLayout(false);
            this.groupBoxOutputs.PerformLayout();
            this.groupBoxInputs.ResumeLayout(false);
            this.groupBoxInputs.PerformLayout();
            this.groupBoxModuleNumber.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
