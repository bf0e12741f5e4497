using GalriVia;
namespace RefCtrl
{
    partial class ReferenceFormatControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.textBoxPrefix1 = new System.Windows.Forms.TextBox();
            this.comboBoxVariable1 = new System.Windows.Forms.ComboBox();
            this.labelExample = new System.Windows.Forms.Label();
            this.textBoxSuffix3 = new System.Windows.Forms.TextBox();
            this.textBoxSuffix1 = new System.Windows.Forms.TextBox();
            this.textBoxPrefix3 = new System.Windows.Forms.TextBox();
            this.textBoxExample = new System.Windows.Forms.TextBox();
            this.comboBoxVariable4 = new System.Windows.Forms.ComboBox();
            this.comboBoxVariable2 = new System.Windows.Forms.ComboBox();
            this.comboBoxVariable3 = new System.Windows.Forms.ComboBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.textBoxPrefix4 = new System.Windows.Forms.TextBox();
            this.textBoxPrefix2 = new System.Windows.Forms.TextBox();
            this.textBoxSuffix2 = new System.Windows.Forms.TextBox();
            this.textBoxSuffix4 = new System.Windows.Forms.TextBox();
            this.comboBoxVariable5 = new System.Windows.Forms.ComboBox();
            this.textBoxPrefix5 = new System.Windows.Forms.TextBox();
            this.textBoxSuffix5 = new System.Windows.Forms.TextBox();
            this.comboBoxVariable6 = new System.Windows.Forms.ComboBox();
            this.textBoxPrefix6 = new System.Windows.Forms.TextBox();
            this.textBoxSuffix6 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxSuppressInherited = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBoxPrefix1
            // 
            this.textBoxPrefix1.Location = new System.Drawing.Point(6, 5);
            this.textBoxPrefix1.Name = "textBoxPrefix1";
            this.textBoxPrefix1.Size = new System.Drawing.Size(37, 20);
            this.textBoxPrefix1.TabIndex = 27;
            this.textBoxPrefix1.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // comboBoxVariable1
            // 
            this.comboBoxVariable1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariable1.FormattingEnabled = true;
            this.comboBoxVariable1.Location = new System.Drawing.Point(49, 5);
            this.comboBoxVariable1.Name = "comboBoxVariable1";
            this.comboBoxVariable1.Size = new System.Drawing.Size(200, 21);
            this.comboBoxVariable1.TabIndex = 28;
            this.comboBoxVariable1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelExample
            // 
            this.labelExample.AutoSize = true;
            this.labelExample.Location = new System.Drawing.Point(6, 195);
            this.labelExample.Name = "labelExample";
            this.labelExample.Size = new System.Drawing.Size(80, 13);
            this.labelExample.TabIndex = 41;
            this.labelExample.Text = "~LabelExample";
            this.labelExample.Click += new System.EventHandler(this.labelExample_Click);
            // 
            // textBoxSuffix3
            // 
            this.textBoxSuffix3.Location = new System.Drawing.Point(255, 59);
            this.textBoxSuffix3.Name = "textBoxSuffix3";
            this.textBoxSuffix3.Size = new System.Drawing.Size(37, 20);
            this.textBoxSuffix3.TabIndex = 35;
            this.textBoxSuffix3.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxSuffix1
            // 
            this.textBoxSuffix1.Location = new System.Drawing.Point(255, 5);
            this.textBoxSuffix1.Name = "textBoxSuffix1";
            this.textBoxSuffix1.Size = new System.Drawing.Size(37, 20);
            this.textBoxSuffix1.TabIndex = 29;
            this.textBoxSuffix1.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxPrefix3
            // 
            this.textBoxPrefix3.Location = new System.Drawing.Point(6, 59);
            this.textBoxPrefix3.Name = "textBoxPrefix3";
            this.textBoxPrefix3.Size = new System.Drawing.Size(37, 20);
            this.textBoxPrefix3.TabIndex = 33;
            this.textBoxPrefix3.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxExample
            // 
            this.textBoxExample.Location = new System.Drawing.Point(86, 192);
            this.textBoxExample.Name = "textBoxExample";
            this.textBoxExample.ReadOnly = true;
            this.textBoxExample.Size = new System.Drawing.Size(101, 20);
            this.textBoxExample.TabIndex = 39;
            this.textBoxExample.TextChanged += new System.EventHandler(this.textBoxExample_TextChanged);
            // 
            // comboBoxVariable4
            // 
            this.comboBoxVariable4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariable4.FormattingEnabled = true;
            this.comboBoxVariable4.Location = new System.Drawing.Point(49, 86);
            this.comboBoxVariable4.Name = "comboBoxVariable4";
            this.comboBoxVariable4.Size = new System.Drawing.Size(200, 21);
            this.comboBoxVariable4.TabIndex = 37;
            this.comboBoxVariable4.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxVariable2
            // 
            this.comboBoxVariable2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariable2.FormattingEnabled = true;
            this.comboBoxVariable2.Location = new System.Drawing.Point(49, 32);
            this.comboBoxVariable2.Name = "comboBoxVariable2";
            this.comboBoxVariable2.Size = new System.Drawing.Size(200, 21);
            this.comboBoxVariable2.TabIndex = 31;
            this.comboBoxVariable2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxVariable3
            // 
            this.comboBoxVariable3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariable3.FormattingEnabled = true;
            this.comboBoxVariable3.Location = new System.Drawing.Point(49, 59);
            this.comboBoxVariable3.Name = "comboBoxVariable3";
            this.comboBoxVariable3.Size = new System.Drawing.Size(200, 21);
            this.comboBoxVariable3.TabIndex = 34;
            this.comboBoxVariable3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(193, 190);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(111, 23);
            this.buttonReset.TabIndex = 40;
            this.buttonReset.Text = "~ButtonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // textBoxPrefix4
            // 
            this.textBoxPrefix4.Location = new System.Drawing.Point(6, 86);
            this.textBoxPrefix4.Name = "textBoxPrefix4";
            this.textBoxPrefix4.Size = new System.Drawing.Size(37, 20);
            this.textBoxPrefix4.TabIndex = 36;
            this.textBoxPrefix4.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxPrefix2
            // 
            this.textBoxPrefix2.Location = new System.Drawing.Point(6, 32);
            this.textBoxPrefix2.Name = "textBoxPrefix2";
            this.textBoxPrefix2.Size = new System.Drawing.Size(37, 20);
            this.textBoxPrefix2.TabIndex = 30;
            this.textBoxPrefix2.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxSuffix2
            // 
            this.textBoxSuffix2.Location = new System.Drawing.Point(255, 32);
            this.textBoxSuffix2.Name = "textBoxSuffix2";
            this.textBoxSuffix2.Size = new System.Drawing.Size(37, 20);
            this.textBoxSuffix2.TabIndex = 32;
            this.textBoxSuffix2.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxSuffix4
            // 
            this.textBoxSuffix4.Location = new System.Drawing.Point(255, 86);
            this.textBoxSuffix4.Name = "textBoxSuffix4";
            this.textBoxSuffix4.Size = new System.Drawing.Size(37, 20);
            this.textBoxSuffix4.TabIndex = 38;
            this.textBoxSuffix4.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // comboBoxVariable5
            // 
            this.comboBoxVariable5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariable5.FormattingEnabled = true;
            this.comboBoxVariable5.Location = new System.Drawing.Point(49, 113);
            this.comboBoxVariable5.Name = "comboBoxVariable5";
            this.comboBoxVariable5.Size = new System.Drawing.Size(200, 21);
            this.comboBoxVariable5.TabIndex = 43;
            // 
            // textBoxPrefix5
            // 
            this.textBoxPrefix5.Location = new System.Drawing.Point(6, 113);
            this.textBoxPrefix5.Name = "textBoxPrefix5";
            this.textBoxPrefix5.Size = new System.Drawing.Size(37, 20);
            this.textBoxPrefix5.TabIndex = 42;
            // 
            // textBoxSuffix5
            // 
            this.textBoxSuffix5.Location = new System.Drawing.Point(255, 113);
            this.textBoxSuffix5.Name = "textBoxSuffix5";
            this.textBoxSuffix5.Size = new System.Drawing.Size(37, 20);
            this.textBoxSuffix5.TabIndex = 44;
            // 
            // comboBoxVariable6
            // 
            this.comboBoxVariable6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariable6.FormattingEnabled = true;
            this.comboBoxVariable6.Location = new System.Drawing.Point(49, 140);
            this.comboBoxVariable6.Name = "comboBoxVariable6";
            this.comboBoxVariable6.Size = new System.Drawing.Size(200, 21);
            this.comboBoxVariable6.TabIndex = 46;
            // 
            // textBoxPrefix6
            // 
            this.textBoxPrefix6.Location = new System.Drawing.Point(6, 140);
            this.textBoxPrefix6.Name = "textBoxPrefix6";
            this.textBoxPrefix6.Size = new System.Drawing.Size(37, 20);
            this.textBoxPrefix6.TabIndex = 45;
            // 
            // textBoxSuffix6
            // 
            this.textBoxSuffix6.Location = new System.Drawing.Point(255, 140);
            this.textBoxSuffix6.Name = "textBoxSuffix6";
            this.textBoxSuffix6.Size = new System.Drawing.Size(37, 20);
            this.textBoxSuffix6.TabIndex = 47;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(298, 47);
            this.label1.TabIndex = 0;
            this.label1.Text = "~NoteHowToInsertNewLine";
            // 
            // checkBoxSuppressInherited
            // 
            this.checkBoxSuppressInherited.AutoSize = true;
            this.checkBoxSuppressInherited.Location = new System.Drawing.Point(9, 169);
            this.checkBoxSuppressInherited.Name = "checkBoxSuppressInherited";
            this.checkBoxSuppressInherited.Size = new System.Drawing.Size(172, 17);
            this.checkBoxSuppressInherited.TabIndex = 48;
            this.checkBoxSuppressInherited.Text = "~OptionSuppressInheritedData";
            this.checkBoxSuppressInherited.UseVisualStyleBackColor = true;
            // 
            // ReferenceFormatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxSuppressInherited);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxVariable6);
            this.Controls.Add(this.textBoxPrefix6);
            this.Controls.Add(this.textBoxSuffix6);
            this.Controls.Add(this.comboBoxVariable5);
            this.Controls.Add(this.textBoxPrefix5);
            this.Controls.Add(this.textBoxSuffix5);
            this.Controls.Add(this.textBoxPrefix1);
            this.Controls.Add(this.comboBoxVariable1);
            this.Controls.Add(this.labelExample);
            this.Controls.Add(this.textBoxSuffix3);
            this.Controls.Add(this.textBoxSuffix1);
            this.Controls.Add(this.textBoxPrefix3);
            this.Controls.Add(this.textBoxExample);
            this.Controls.Add(this.comboBoxVariable4);
            this.Controls.Add(this.comboBoxVariable2);
            this.Controls.Add(this.comboBoxVariable3);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textBoxPrefix4);
            this.Controls.Add(this.textBoxPrefix2);
            this.Controls.Add(this.textBoxSuffix2);
            this.Controls.Add(this.textBoxSuffix4);
            this.Name = "ReferenceFormatControl";
            this.Size = new System.Drawing.Size(310, 266);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox textBoxPrefix1;
        private System.Windows.Forms.ComboBox comboBoxVariable1;
        private System.Windows.Forms.Label labelExample;
        private System.Windows.Forms.TextBox textBoxSuffix3;
        private System.Windows.Forms.TextBox textBoxSuffix1;
        private System.Windows.Forms.TextBox textBoxPrefix3;
        private System.Windows.Forms.TextBox textBoxExample;
        private System.Windows.Forms.ComboBox comboBoxVariable4;
        private System.Windows.Forms.ComboBox comboBoxVariable2;
        private System.Windows.Forms.ComboBox comboBoxVariable3;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.TextBox textBoxPrefix4;
        private System.Windows.Forms.TextBox textBoxPrefix2;
        private System.Windows.Forms.TextBox textBoxSuffix2;
        private System.Windows.Forms.TextBox textBoxSuffix4;
        public bool ResetButtonVisible {
            set  { buttonReset.Visible = value; }
        }
        private System.Windows.Forms.ComboBox comboBoxVariable5;
        private System.Windows.Forms.TextBox textBoxPrefix5;
        private System.Windows.Forms.TextBox textBoxSuffix5;
        private System.Windows.Forms.ComboBox comboBoxVariable6;
        private System.Windows.Forms.TextBox textBoxPrefix6;
        private System.Windows.Forms.TextBox textBoxSuffix6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxSuppressInherited;
    }
}
