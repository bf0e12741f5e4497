namespace RefCtrl
{
    partial class RefSelectUC
    {
        internal const string match_str = @"\[(?<pre>[^\[\]]*?)(?<id>%..%)(?<post>[^\[\]]*?)\]";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Controls
        private System.Windows.Forms.TextBox pre1;
        private System.Windows.Forms.ComboBox cb1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox post3;
        private System.Windows.Forms.TextBox post1;
        private System.Windows.Forms.TextBox pre3;
        private System.Windows.Forms.TextBox textBoxExample;
        private System.Windows.Forms.ComboBox cb4;
        private System.Windows.Forms.ComboBox cb2;
        private System.Windows.Forms.ComboBox cb3;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.TextBox pre4;
        private System.Windows.Forms.TextBox pre2;
        private System.Windows.Forms.TextBox post2;
        private System.Windows.Forms.TextBox post4;
        private System.Windows.Forms.ComboBox cb5;
        private System.Windows.Forms.TextBox pre5;
        private System.Windows.Forms.TextBox post5;
        private System.Windows.Forms.ComboBox cb6;
        private System.Windows.Forms.TextBox pre6;
        private System.Windows.Forms.TextBox post6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox1;

        public bool ShowResetButton
        {
            set { this.buttonReset.Visible = value; }
        }
        #endregion
        #region Private members
        private string strCode = "K2";
        private string strPowerSystem = "P1";
        private string strFunction = "6";
        private string strGeneration = "3";
        private string strSection = "C";
        private string strEquipmentPart = "K4";
        private string strFormatID = "5";
        #endregion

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
            this.pre1 = new System.Windows.Forms.TextBox();
            this.cb1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.post3 = new System.Windows.Forms.TextBox();
            this.post1 = new System.Windows.Forms.TextBox();
            this.pre3 = new System.Windows.Forms.TextBox();
            this.textBoxExample = new System.Windows.Forms.TextBox();
            this.cb4 = new System.Windows.Forms.ComboBox();
            this.cb2 = new System.Windows.Forms.ComboBox();
            this.cb3 = new System.Windows.Forms.ComboBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.pre4 = new System.Windows.Forms.TextBox();
            this.pre2 = new System.Windows.Forms.TextBox();
            this.post2 = new System.Windows.Forms.TextBox();
            this.post4 = new System.Windows.Forms.TextBox();
            this.cb5 = new System.Windows.Forms.ComboBox();
            this.pre5 = new System.Windows.Forms.TextBox();
            this.post5 = new System.Windows.Forms.TextBox();
            this.cb6 = new System.Windows.Forms.ComboBox();
            this.pre6 = new System.Windows.Forms.TextBox();
            this.post6 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // pre1
            // 
            this.pre1.Location = new System.Drawing.Point(6, 5);
            this.pre1.Name = "pre1";
            this.pre1.Size = new System.Drawing.Size(37, 20);
            this.pre1.TabIndex = 27;
            this.pre1.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // cb1
            // 
            this.cb1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb1.FormattingEnabled = true;
            this.cb1.Location = new System.Drawing.Point(49, 5);
            this.cb1.Name = "cb1";
            this.cb1.Size = new System.Drawing.Size(200, 21);
            this.cb1.TabIndex = 28;
            this.cb1.SelectedIndexChanged += new System.EventHandler(this.rdb_comboBoxRD_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 195);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 41;
            this.label4.Text = "~LabelExample";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // post3
            // 
            this.post3.Location = new System.Drawing.Point(255, 59);
            this.post3.Name = "post3";
            this.post3.Size = new System.Drawing.Size(37, 20);
            this.post3.TabIndex = 35;
            this.post3.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // post1
            // 
            this.post1.Location = new System.Drawing.Point(255, 5);
            this.post1.Name = "post1";
            this.post1.Size = new System.Drawing.Size(37, 20);
            this.post1.TabIndex = 29;
            this.post1.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // pre3
            // 
            this.pre3.Location = new System.Drawing.Point(6, 59);
            this.pre3.Name = "pre3";
            this.pre3.Size = new System.Drawing.Size(37, 20);
            this.pre3.TabIndex = 33;
            this.pre3.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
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
            // cb4
            // 
            this.cb4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb4.FormattingEnabled = true;
            this.cb4.Location = new System.Drawing.Point(49, 86);
            this.cb4.Name = "cb4";
            this.cb4.Size = new System.Drawing.Size(200, 21);
            this.cb4.TabIndex = 37;
            this.cb4.SelectedIndexChanged += new System.EventHandler(this.rdb_comboBoxRD_SelectedIndexChanged);
            // 
            // cb2
            // 
            this.cb2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb2.FormattingEnabled = true;
            this.cb2.Location = new System.Drawing.Point(49, 32);
            this.cb2.Name = "cb2";
            this.cb2.Size = new System.Drawing.Size(200, 21);
            this.cb2.TabIndex = 31;
            this.cb2.SelectedIndexChanged += new System.EventHandler(this.rdb_comboBoxRD_SelectedIndexChanged);
            // 
            // cb3
            // 
            this.cb3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb3.FormattingEnabled = true;
            this.cb3.Location = new System.Drawing.Point(49, 59);
            this.cb3.Name = "cb3";
            this.cb3.Size = new System.Drawing.Size(200, 21);
            this.cb3.TabIndex = 34;
            this.cb3.SelectedIndexChanged += new System.EventHandler(this.rdb_comboBoxRD_SelectedIndexChanged);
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
            // pre4
            // 
            this.pre4.Location = new System.Drawing.Point(6, 86);
            this.pre4.Name = "pre4";
            this.pre4.Size = new System.Drawing.Size(37, 20);
            this.pre4.TabIndex = 36;
            this.pre4.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // pre2
            // 
            this.pre2.Location = new System.Drawing.Point(6, 32);
            this.pre2.Name = "pre2";
            this.pre2.Size = new System.Drawing.Size(37, 20);
            this.pre2.TabIndex = 30;
            this.pre2.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // post2
            // 
            this.post2.Location = new System.Drawing.Point(255, 32);
            this.post2.Name = "post2";
            this.post2.Size = new System.Drawing.Size(37, 20);
            this.post2.TabIndex = 32;
            this.post2.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // post4
            // 
            this.post4.Location = new System.Drawing.Point(255, 86);
            this.post4.Name = "post4";
            this.post4.Size = new System.Drawing.Size(37, 20);
            this.post4.TabIndex = 38;
            this.post4.TextChanged += new System.EventHandler(this.rdb_textBoxRDPre_TextChanged);
            // 
            // cb5
            // 
            this.cb5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb5.FormattingEnabled = true;
            this.cb5.Location = new System.Drawing.Point(49, 113);
            this.cb5.Name = "cb5";
            this.cb5.Size = new System.Drawing.Size(200, 21);
            this.cb5.TabIndex = 43;
            // 
            // pre5
            // 
            this.pre5.Location = new System.Drawing.Point(6, 113);
            this.pre5.Name = "pre5";
            this.pre5.Size = new System.Drawing.Size(37, 20);
            this.pre5.TabIndex = 42;
            // 
            // post5
            // 
            this.post5.Location = new System.Drawing.Point(255, 113);
            this.post5.Name = "post5";
            this.post5.Size = new System.Drawing.Size(37, 20);
            this.post5.TabIndex = 44;
            // 
            // cb6
            // 
            this.cb6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb6.FormattingEnabled = true;
            this.cb6.Location = new System.Drawing.Point(49, 140);
            this.cb6.Name = "cb6";
            this.cb6.Size = new System.Drawing.Size(200, 21);
            this.cb6.TabIndex = 46;
            // 
            // pre6
            // 
            this.pre6.Location = new System.Drawing.Point(6, 140);
            this.pre6.Name = "pre6";
            this.pre6.Size = new System.Drawing.Size(37, 20);
            this.pre6.TabIndex = 45;
            // 
            // post6
            // 
            this.post6.Location = new System.Drawing.Point(255, 140);
            this.post6.Name = "post6";
            this.post6.Size = new System.Drawing.Size(37, 20);
            this.post6.TabIndex = 47;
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
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(9, 169);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(172, 17);
            this.checkBox1.TabIndex = 48;
            this.checkBox1.Text = "~OptionSuppressInheritedData";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // RefSelectUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb6);
            this.Controls.Add(this.pre6);
            this.Controls.Add(this.post6);
            this.Controls.Add(this.cb5);
            this.Controls.Add(this.pre5);
            this.Controls.Add(this.post5);
            this.Controls.Add(this.pre1);
            this.Controls.Add(this.cb1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.post3);
            this.Controls.Add(this.post1);
            this.Controls.Add(this.pre3);
            this.Controls.Add(this.textBoxExample);
            this.Controls.Add(this.cb4);
            this.Controls.Add(this.cb2);
            this.Controls.Add(this.cb3);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.pre4);
            this.Controls.Add(this.pre2);
            this.Controls.Add(this.post2);
            this.Controls.Add(this.post4);
            this.Name = "RefSelectUC";
            this.Size = new System.Drawing.Size(310, 266);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
