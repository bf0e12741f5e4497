namespace CompCtrls
{
    using System.Windows.Forms;
    using System.Drawing;
    public partial class SetPointCardControl
    {
        private System.ComponentModel.IContainer components;
        Label label1;
        TextBox textBoxW1;
        Label label2;
        CheckBox checkBoxW1;
        GroupBox groupBox1;
        GroupBox groupBoxRamps;
        Label label3;
        TextBox textBoxR1;
        Label labelR1Range;
        GroupBox groupBoxMode;
        RadioButton radioButtonExternal;
        RadioButton radioButtonAdvance;
        TextBox textBoxSwitchingTime;
        Label labelSwitchingTimeRange;
        RadioButton radioButton1;
        CheckBox checkBoxW8;
        Label labelW8;
        TextBox textBoxW8;
        Label labelW8Range;
        CheckBox checkBoxW7;
        Label labelW7;
        TextBox textBoxW7;
        Label labelW7Range;
        CheckBox checkBoxW6;
        Label labelW6;
        TextBox textBoxW6;
        Label labelW6Range;
        CheckBox checkBoxW5;
        Label labelW5;
        TextBox textBoxW5;
        Label labelW5Range;
        CheckBox checkBoxW4;
        Label labelW4;
        TextBox textBoxW4;
        Label labelW4Range;
        CheckBox checkBoxW3;
        Label labelW3;
        TextBox textBoxW3;
        Label labelW3Range;
        CheckBox checkBoxW2;
        Label labelW2;
        TextBox textBoxW2;
        Label labelW2Range;
        Label labelR4;
        TextBox textBoxR4;
        Label labelR4Range;
        Label labelR3;
        TextBox textBoxR3;
        Label labelR3Range;
        Label labelR2;
        TextBox textBoxR2;
        Label labelR2Range;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxW1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxW1 = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxW8 = new System.Windows.Forms.CheckBox();
			this.labelW8 = new System.Windows.Forms.Label();
			this.textBoxW8 = new System.Windows.Forms.TextBox();
			this.labelW8Range = new System.Windows.Forms.Label();
			this.checkBoxW7 = new System.Windows.Forms.CheckBox();
			this.labelW7 = new System.Windows.Forms.Label();
			this.textBoxW7 = new System.Windows.Forms.TextBox();
			this.labelW7Range = new System.Windows.Forms.Label();
			this.checkBoxW6 = new System.Windows.Forms.CheckBox();
			this.labelW6 = new System.Windows.Forms.Label();
			this.textBoxW6 = new System.Windows.Forms.TextBox();
			this.labelW6Range = new System.Windows.Forms.Label();
			this.checkBoxW5 = new System.Windows.Forms.CheckBox();
			this.labelW5 = new System.Windows.Forms.Label();
			this.textBoxW5 = new System.Windows.Forms.TextBox();
			this.labelW5Range = new System.Windows.Forms.Label();
			this.checkBoxW4 = new System.Windows.Forms.CheckBox();
			this.labelW4 = new System.Windows.Forms.Label();
			this.textBoxW4 = new System.Windows.Forms.TextBox();
			this.labelW4Range = new System.Windows.Forms.Label();
			this.checkBoxW3 = new System.Windows.Forms.CheckBox();
			this.labelW3 = new System.Windows.Forms.Label();
			this.textBoxW3 = new System.Windows.Forms.TextBox();
			this.labelW3Range = new System.Windows.Forms.Label();
			this.checkBoxW2 = new System.Windows.Forms.CheckBox();
			this.labelW2 = new System.Windows.Forms.Label();
			this.textBoxW2 = new System.Windows.Forms.TextBox();
			this.labelW2Range = new System.Windows.Forms.Label();
			this.groupBoxRamps = new System.Windows.Forms.GroupBox();
			this.labelR4 = new System.Windows.Forms.Label();
			this.textBoxR4 = new System.Windows.Forms.TextBox();
			this.labelR4Range = new System.Windows.Forms.Label();
			this.labelR3 = new System.Windows.Forms.Label();
			this.textBoxR3 = new System.Windows.Forms.TextBox();
			this.labelR3Range = new System.Windows.Forms.Label();
			this.labelR2 = new System.Windows.Forms.Label();
			this.textBoxR2 = new System.Windows.Forms.TextBox();
			this.labelR2Range = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxR1 = new System.Windows.Forms.TextBox();
			this.labelR1Range = new System.Windows.Forms.Label();
			this.groupBoxMode = new System.Windows.Forms.GroupBox();
			this.radioButtonExternal = new System.Windows.Forms.RadioButton();
			this.radioButtonAdvance = new System.Windows.Forms.RadioButton();
			this.textBoxSwitchingTime = new System.Windows.Forms.TextBox();
			this.labelSwitchingTimeRange = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBoxRamps.SuspendLayout();
			this.groupBoxMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "W1";
			// 
			// textBoxW1
			// 
			this.textBoxW1.Location = new System.Drawing.Point(36, 19);
			this.textBoxW1.Name = "textBoxW1";
			this.textBoxW1.Size = new System.Drawing.Size(113, 20);
			this.textBoxW1.TabIndex = 1;
			this.textBoxW1.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(155, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW1
			// 
			this.checkBoxW1.AutoSize = true;
			this.checkBoxW1.Location = new System.Drawing.Point(223, 22);
			this.checkBoxW1.Name = "checkBoxW1";
			this.checkBoxW1.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW1.TabIndex = 3;
			this.checkBoxW1.UseVisualStyleBackColor = true;
			this.checkBoxW1.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxW8);
			this.groupBox1.Controls.Add(this.labelW8);
			this.groupBox1.Controls.Add(this.textBoxW8);
			this.groupBox1.Controls.Add(this.labelW8Range);
			this.groupBox1.Controls.Add(this.checkBoxW7);
			this.groupBox1.Controls.Add(this.labelW7);
			this.groupBox1.Controls.Add(this.textBoxW7);
			this.groupBox1.Controls.Add(this.labelW7Range);
			this.groupBox1.Controls.Add(this.checkBoxW6);
			this.groupBox1.Controls.Add(this.labelW6);
			this.groupBox1.Controls.Add(this.textBoxW6);
			this.groupBox1.Controls.Add(this.labelW6Range);
			this.groupBox1.Controls.Add(this.checkBoxW5);
			this.groupBox1.Controls.Add(this.labelW5);
			this.groupBox1.Controls.Add(this.textBoxW5);
			this.groupBox1.Controls.Add(this.labelW5Range);
			this.groupBox1.Controls.Add(this.checkBoxW4);
			this.groupBox1.Controls.Add(this.labelW4);
			this.groupBox1.Controls.Add(this.textBoxW4);
			this.groupBox1.Controls.Add(this.labelW4Range);
			this.groupBox1.Controls.Add(this.checkBoxW3);
			this.groupBox1.Controls.Add(this.labelW3);
			this.groupBox1.Controls.Add(this.textBoxW3);
			this.groupBox1.Controls.Add(this.labelW3Range);
			this.groupBox1.Controls.Add(this.checkBoxW2);
			this.groupBox1.Controls.Add(this.labelW2);
			this.groupBox1.Controls.Add(this.textBoxW2);
			this.groupBox1.Controls.Add(this.labelW2Range);
			this.groupBox1.Controls.Add(this.checkBoxW1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxW1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 262);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~SetPointCardPoints";
			// 
			// checkBoxW8
			// 
			this.checkBoxW8.AutoSize = true;
			this.checkBoxW8.Location = new System.Drawing.Point(223, 237);
			this.checkBoxW8.Name = "checkBoxW8";
			this.checkBoxW8.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW8.TabIndex = 31;
			this.checkBoxW8.UseVisualStyleBackColor = true;
			this.checkBoxW8.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW8
			// 
			this.labelW8.AutoSize = true;
			this.labelW8.Location = new System.Drawing.Point(6, 237);
			this.labelW8.Name = "labelW8";
			this.labelW8.Size = new System.Drawing.Size(24, 13);
			this.labelW8.TabIndex = 21;
			this.labelW8.Text = "W8";
			// 
			// textBoxW8
			// 
			this.textBoxW8.Location = new System.Drawing.Point(36, 234);
			this.textBoxW8.Name = "textBoxW8";
			this.textBoxW8.Size = new System.Drawing.Size(113, 20);
			this.textBoxW8.TabIndex = 22;
			this.textBoxW8.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW8Range
			// 
			this.labelW8Range.AutoSize = true;
			this.labelW8Range.Location = new System.Drawing.Point(155, 237);
			this.labelW8Range.Name = "labelW8Range";
			this.labelW8Range.Size = new System.Drawing.Size(62, 13);
			this.labelW8Range.TabIndex = 23;
			this.labelW8Range.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW7
			// 
			this.checkBoxW7.AutoSize = true;
			this.checkBoxW7.Location = new System.Drawing.Point(223, 208);
			this.checkBoxW7.Name = "checkBoxW7";
			this.checkBoxW7.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW7.TabIndex = 27;
			this.checkBoxW7.UseVisualStyleBackColor = true;
			this.checkBoxW7.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW7
			// 
			this.labelW7.AutoSize = true;
			this.labelW7.Location = new System.Drawing.Point(6, 208);
			this.labelW7.Name = "labelW7";
			this.labelW7.Size = new System.Drawing.Size(24, 13);
			this.labelW7.TabIndex = 18;
			this.labelW7.Text = "W7";
			// 
			// textBoxW7
			// 
			this.textBoxW7.Location = new System.Drawing.Point(36, 205);
			this.textBoxW7.Name = "textBoxW7";
			this.textBoxW7.Size = new System.Drawing.Size(113, 20);
			this.textBoxW7.TabIndex = 19;
			this.textBoxW7.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW7Range
			// 
			this.labelW7Range.AutoSize = true;
			this.labelW7Range.Location = new System.Drawing.Point(155, 208);
			this.labelW7Range.Name = "labelW7Range";
			this.labelW7Range.Size = new System.Drawing.Size(62, 13);
			this.labelW7Range.TabIndex = 20;
			this.labelW7Range.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW6
			// 
			this.checkBoxW6.AutoSize = true;
			this.checkBoxW6.Location = new System.Drawing.Point(223, 177);
			this.checkBoxW6.Name = "checkBoxW6";
			this.checkBoxW6.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW6.TabIndex = 23;
			this.checkBoxW6.UseVisualStyleBackColor = true;
			this.checkBoxW6.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW6
			// 
			this.labelW6.AutoSize = true;
			this.labelW6.Location = new System.Drawing.Point(6, 177);
			this.labelW6.Name = "labelW6";
			this.labelW6.Size = new System.Drawing.Size(24, 13);
			this.labelW6.TabIndex = 15;
			this.labelW6.Text = "W6";
			// 
			// textBoxW6
			// 
			this.textBoxW6.Location = new System.Drawing.Point(36, 174);
			this.textBoxW6.Name = "textBoxW6";
			this.textBoxW6.Size = new System.Drawing.Size(113, 20);
			this.textBoxW6.TabIndex = 16;
			this.textBoxW6.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW6Range
			// 
			this.labelW6Range.AutoSize = true;
			this.labelW6Range.Location = new System.Drawing.Point(155, 177);
			this.labelW6Range.Name = "labelW6Range";
			this.labelW6Range.Size = new System.Drawing.Size(62, 13);
			this.labelW6Range.TabIndex = 17;
			this.labelW6Range.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW5
			// 
			this.checkBoxW5.AutoSize = true;
			this.checkBoxW5.Location = new System.Drawing.Point(223, 146);
			this.checkBoxW5.Name = "checkBoxW5";
			this.checkBoxW5.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW5.TabIndex = 19;
			this.checkBoxW5.UseVisualStyleBackColor = true;
			this.checkBoxW5.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW5
			// 
			this.labelW5.AutoSize = true;
			this.labelW5.Location = new System.Drawing.Point(6, 146);
			this.labelW5.Name = "labelW5";
			this.labelW5.Size = new System.Drawing.Size(24, 13);
			this.labelW5.TabIndex = 12;
			this.labelW5.Text = "W5";
			// 
			// textBoxW5
			// 
			this.textBoxW5.Location = new System.Drawing.Point(36, 143);
			this.textBoxW5.Name = "textBoxW5";
			this.textBoxW5.Size = new System.Drawing.Size(113, 20);
			this.textBoxW5.TabIndex = 13;
			this.textBoxW5.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW5Range
			// 
			this.labelW5Range.AutoSize = true;
			this.labelW5Range.Location = new System.Drawing.Point(155, 146);
			this.labelW5Range.Name = "labelW5Range";
			this.labelW5Range.Size = new System.Drawing.Size(62, 13);
			this.labelW5Range.TabIndex = 14;
			this.labelW5Range.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW4
			// 
			this.checkBoxW4.AutoSize = true;
			this.checkBoxW4.Location = new System.Drawing.Point(223, 115);
			this.checkBoxW4.Name = "checkBoxW4";
			this.checkBoxW4.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW4.TabIndex = 15;
			this.checkBoxW4.UseVisualStyleBackColor = true;
			this.checkBoxW4.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW4
			// 
			this.labelW4.AutoSize = true;
			this.labelW4.Location = new System.Drawing.Point(6, 115);
			this.labelW4.Name = "labelW4";
			this.labelW4.Size = new System.Drawing.Size(24, 13);
			this.labelW4.TabIndex = 9;
			this.labelW4.Text = "W4";
			// 
			// textBoxW4
			// 
			this.textBoxW4.Location = new System.Drawing.Point(36, 112);
			this.textBoxW4.Name = "textBoxW4";
			this.textBoxW4.Size = new System.Drawing.Size(113, 20);
			this.textBoxW4.TabIndex = 10;
			this.textBoxW4.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW4Range
			// 
			this.labelW4Range.AutoSize = true;
			this.labelW4Range.Location = new System.Drawing.Point(155, 115);
			this.labelW4Range.Name = "labelW4Range";
			this.labelW4Range.Size = new System.Drawing.Size(62, 13);
			this.labelW4Range.TabIndex = 11;
			this.labelW4Range.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW3
			// 
			this.checkBoxW3.AutoSize = true;
			this.checkBoxW3.Location = new System.Drawing.Point(223, 85);
			this.checkBoxW3.Name = "checkBoxW3";
			this.checkBoxW3.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW3.TabIndex = 11;
			this.checkBoxW3.UseVisualStyleBackColor = true;
			this.checkBoxW3.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW3
			// 
			this.labelW3.AutoSize = true;
			this.labelW3.Location = new System.Drawing.Point(6, 85);
			this.labelW3.Name = "labelW3";
			this.labelW3.Size = new System.Drawing.Size(24, 13);
			this.labelW3.TabIndex = 6;
			this.labelW3.Text = "W3";
			// 
			// textBoxW3
			// 
			this.textBoxW3.Location = new System.Drawing.Point(36, 81);
			this.textBoxW3.Name = "textBoxW3";
			this.textBoxW3.Size = new System.Drawing.Size(113, 20);
			this.textBoxW3.TabIndex = 7;
			this.textBoxW3.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW3Range
			// 
			this.labelW3Range.AutoSize = true;
			this.labelW3Range.Location = new System.Drawing.Point(155, 85);
			this.labelW3Range.Name = "labelW3Range";
			this.labelW3Range.Size = new System.Drawing.Size(62, 13);
			this.labelW3Range.TabIndex = 8;
			this.labelW3Range.Text = "(-10 .. 10 V)";
			// 
			// checkBoxW2
			// 
			this.checkBoxW2.AutoSize = true;
			this.checkBoxW2.Location = new System.Drawing.Point(223, 53);
			this.checkBoxW2.Name = "checkBoxW2";
			this.checkBoxW2.Size = new System.Drawing.Size(15, 14);
			this.checkBoxW2.TabIndex = 7;
			this.checkBoxW2.UseVisualStyleBackColor = true;
			this.checkBoxW2.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelW2
			// 
			this.labelW2.AutoSize = true;
			this.labelW2.Location = new System.Drawing.Point(6, 53);
			this.labelW2.Name = "labelW2";
			this.labelW2.Size = new System.Drawing.Size(24, 13);
			this.labelW2.TabIndex = 3;
			this.labelW2.Text = "W2";
			// 
			// textBoxW2
			// 
			this.textBoxW2.Location = new System.Drawing.Point(36, 50);
			this.textBoxW2.Name = "textBoxW2";
			this.textBoxW2.Size = new System.Drawing.Size(113, 20);
			this.textBoxW2.TabIndex = 4;
			this.textBoxW2.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelW2Range
			// 
			this.labelW2Range.AutoSize = true;
			this.labelW2Range.Location = new System.Drawing.Point(155, 53);
			this.labelW2Range.Name = "labelW2Range";
			this.labelW2Range.Size = new System.Drawing.Size(62, 13);
			this.labelW2Range.TabIndex = 5;
			this.labelW2Range.Text = "(-10 .. 10 V)";
			// 
			// groupBoxRamps
			// 
			this.groupBoxRamps.Controls.Add(this.labelR4);
			this.groupBoxRamps.Controls.Add(this.textBoxR4);
			this.groupBoxRamps.Controls.Add(this.labelR4Range);
			this.groupBoxRamps.Controls.Add(this.labelR3);
			this.groupBoxRamps.Controls.Add(this.textBoxR3);
			this.groupBoxRamps.Controls.Add(this.labelR3Range);
			this.groupBoxRamps.Controls.Add(this.labelR2);
			this.groupBoxRamps.Controls.Add(this.textBoxR2);
			this.groupBoxRamps.Controls.Add(this.labelR2Range);
			this.groupBoxRamps.Controls.Add(this.label3);
			this.groupBoxRamps.Controls.Add(this.textBoxR1);
			this.groupBoxRamps.Controls.Add(this.labelR1Range);
			this.groupBoxRamps.Location = new System.Drawing.Point(261, 3);
			this.groupBoxRamps.Name = "groupBoxRamps";
			this.groupBoxRamps.Size = new System.Drawing.Size(230, 138);
			this.groupBoxRamps.TabIndex = 1;
			this.groupBoxRamps.TabStop = false;
			this.groupBoxRamps.Text = "~SetPointCardRamps";
			// 
			// labelR4
			// 
			this.labelR4.AutoSize = true;
			this.labelR4.Location = new System.Drawing.Point(6, 115);
			this.labelR4.Name = "labelR4";
			this.labelR4.Size = new System.Drawing.Size(21, 13);
			this.labelR4.TabIndex = 9;
			this.labelR4.Text = "R4";
			// 
			// textBoxR4
			// 
			this.textBoxR4.Location = new System.Drawing.Point(33, 112);
			this.textBoxR4.Name = "textBoxR4";
			this.textBoxR4.Size = new System.Drawing.Size(113, 20);
			this.textBoxR4.TabIndex = 10;
			this.textBoxR4.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelR4Range
			// 
			this.labelR4Range.AutoSize = true;
			this.labelR4Range.Location = new System.Drawing.Point(152, 115);
			this.labelR4Range.Name = "labelR4Range";
			this.labelR4Range.Size = new System.Drawing.Size(69, 13);
			this.labelR4Range.TabIndex = 11;
			this.labelR4Range.Text = "(0 .. 10 s / V)";
			// 
			// labelR3
			// 
			this.labelR3.AutoSize = true;
			this.labelR3.Location = new System.Drawing.Point(6, 84);
			this.labelR3.Name = "labelR3";
			this.labelR3.Size = new System.Drawing.Size(21, 13);
			this.labelR3.TabIndex = 6;
			this.labelR3.Text = "R3";
			// 
			// textBoxR3
			// 
			this.textBoxR3.Location = new System.Drawing.Point(33, 81);
			this.textBoxR3.Name = "textBoxR3";
			this.textBoxR3.Size = new System.Drawing.Size(113, 20);
			this.textBoxR3.TabIndex = 7;
			this.textBoxR3.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelR3Range
			// 
			this.labelR3Range.AutoSize = true;
			this.labelR3Range.Location = new System.Drawing.Point(152, 84);
			this.labelR3Range.Name = "labelR3Range";
			this.labelR3Range.Size = new System.Drawing.Size(69, 13);
			this.labelR3Range.TabIndex = 8;
			this.labelR3Range.Text = "(0 .. 10 s / V)";
			// 
			// labelR2
			// 
			this.labelR2.AutoSize = true;
			this.labelR2.Location = new System.Drawing.Point(6, 53);
			this.labelR2.Name = "labelR2";
			this.labelR2.Size = new System.Drawing.Size(21, 13);
			this.labelR2.TabIndex = 3;
			this.labelR2.Text = "R2";
			// 
			// textBoxR2
			// 
			this.textBoxR2.Location = new System.Drawing.Point(33, 50);
			this.textBoxR2.Name = "textBoxR2";
			this.textBoxR2.Size = new System.Drawing.Size(113, 20);
			this.textBoxR2.TabIndex = 4;
			this.textBoxR2.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelR2Range
			// 
			this.labelR2Range.AutoSize = true;
			this.labelR2Range.Location = new System.Drawing.Point(152, 53);
			this.labelR2Range.Name = "labelR2Range";
			this.labelR2Range.Size = new System.Drawing.Size(69, 13);
			this.labelR2Range.TabIndex = 5;
			this.labelR2Range.Text = "(0 .. 10 s / V)";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(21, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "R1";
			// 
			// textBoxR1
			// 
			this.textBoxR1.Location = new System.Drawing.Point(33, 19);
			this.textBoxR1.Name = "textBoxR1";
			this.textBoxR1.Size = new System.Drawing.Size(113, 20);
			this.textBoxR1.TabIndex = 1;
			this.textBoxR1.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelR1Range
			// 
			this.labelR1Range.AutoSize = true;
			this.labelR1Range.Location = new System.Drawing.Point(152, 22);
			this.labelR1Range.Name = "labelR1Range";
			this.labelR1Range.Size = new System.Drawing.Size(69, 13);
			this.labelR1Range.TabIndex = 2;
			this.labelR1Range.Text = "(0 .. 10 s / V)";
			// 
			// groupBoxMode
			// 
			this.groupBoxMode.Controls.Add(this.radioButtonExternal);
			this.groupBoxMode.Controls.Add(this.radioButtonAdvance);
			this.groupBoxMode.Controls.Add(this.textBoxSwitchingTime);
			this.groupBoxMode.Controls.Add(this.labelSwitchingTimeRange);
			this.groupBoxMode.Controls.Add(this.radioButton1);
			this.groupBoxMode.Location = new System.Drawing.Point(261, 147);
			this.groupBoxMode.Name = "groupBoxMode";
			this.groupBoxMode.Size = new System.Drawing.Size(230, 118);
			this.groupBoxMode.TabIndex = 2;
			this.groupBoxMode.TabStop = false;
			this.groupBoxMode.Text = "~SetPointCardOperatingMode";
			// 
			// radioButtonExternal
			// 
			this.radioButtonExternal.AutoSize = true;
			this.radioButtonExternal.Location = new System.Drawing.Point(6, 91);
			this.radioButtonExternal.Name = "radioButtonExternal";
			this.radioButtonExternal.Size = new System.Drawing.Size(165, 17);
			this.radioButtonExternal.TabIndex = 4;
			this.radioButtonExternal.TabStop = true;
			this.radioButtonExternal.Text = "~SetPointCardExternalControl";
			this.radioButtonExternal.UseVisualStyleBackColor = true;
			// 
			// radioButtonAdvance
			// 
			this.radioButtonAdvance.AutoSize = true;
			this.radioButtonAdvance.Location = new System.Drawing.Point(6, 68);
			this.radioButtonAdvance.Name = "radioButtonAdvance";
			this.radioButtonAdvance.Size = new System.Drawing.Size(181, 17);
			this.radioButtonAdvance.TabIndex = 3;
			this.radioButtonAdvance.TabStop = true;
			this.radioButtonAdvance.Text = "~SetPointCardAdvanceSetpoints";
			this.radioButtonAdvance.UseVisualStyleBackColor = true;
			// 
			// textBoxSwitchingTime
			// 
			this.textBoxSwitchingTime.Location = new System.Drawing.Point(23, 42);
			this.textBoxSwitchingTime.Name = "textBoxSwitchingTime";
			this.textBoxSwitchingTime.Size = new System.Drawing.Size(100, 20);
			this.textBoxSwitchingTime.TabIndex = 1;
			this.textBoxSwitchingTime.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelSwitchingTimeRange
			// 
			this.labelSwitchingTimeRange.AutoSize = true;
			this.labelSwitchingTimeRange.Location = new System.Drawing.Point(129, 45);
			this.labelSwitchingTimeRange.Name = "labelSwitchingTimeRange";
			this.labelSwitchingTimeRange.Size = new System.Drawing.Size(72, 13);
			this.labelSwitchingTimeRange.TabIndex = 2;
			this.labelSwitchingTimeRange.Text = "(0.01 .. 100 s)";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(6, 19);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(200, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "~SetPointCardWaitForSwitchingTime";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// SetPointCardControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxMode);
			this.Controls.Add(this.groupBoxRamps);
			this.Controls.Add(this.groupBox1);
			this.Name = "SetPointCardControl";
			this.Size = new System.Drawing.Size(498, 272);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxRamps.ResumeLayout(false);
			this.groupBoxRamps.PerformLayout();
			this.groupBoxMode.ResumeLayout(false);
			this.groupBoxMode.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
