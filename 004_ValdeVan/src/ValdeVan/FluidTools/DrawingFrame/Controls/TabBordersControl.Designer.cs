namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    partial class TabBordersControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBoxOuterBorder;
        private LineCtrls.ColorControl colorControlInnerBorder;
        private System.Windows.Forms.CheckBox checkBoxInnerBorder;
        private LineCtrls.ThicknessControl controlInnerBorderThickness;
        private LineCtrls.LineStyleControl controlInnerBorderLineStyle;
        private System.Windows.Forms.GroupBox groupBoxInnerBorder;
        private System.Windows.Forms.CheckBox checkBoxOuterBorder;
        private LineCtrls.ThicknessControl controlOuterBorderThickness;
        private LineCtrls.LineStyleControl controlOuterBorderLineStyle;
        private LineCtrls.ColorControl colorControlOuterBorder;
        private System.Windows.Forms.GroupBox groupBoxInnerMargins;
        private System.Windows.Forms.ComboBox comboBoxInnerMarginUnit;
        private System.Windows.Forms.NumericUpDown inner_bottom;
        private System.Windows.Forms.NumericUpDown inner_top;
        private System.Windows.Forms.NumericUpDown inner_right;
        private System.Windows.Forms.NumericUpDown inner_left;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBoxOuterMargins;
        private System.Windows.Forms.ComboBox comboBoxOuterMarginUnit;
        private System.Windows.Forms.NumericUpDown outter_bottom;
        private System.Windows.Forms.NumericUpDown outter_top;
        private System.Windows.Forms.NumericUpDown outter_right;
        private System.Windows.Forms.NumericUpDown outter_left;
        private System.Windows.Forms.Label labelBottom;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelLeft;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.GroupBox groupBoxFrameStyle;
        private System.Windows.Forms.CheckBox checkBoxEdgeMarks;
        private System.Windows.Forms.CheckBox checkBoxCenteringMarks;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelOuterBorder;
        private System.Windows.Forms.Panel panelInnerBorder;
        private System.Windows.Forms.CheckBox checkBoxFoldingMarks;
        private System.Windows.Forms.CheckBox checkBoxAddOuterMarginToDrawingArea;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxOuterBorder = new System.Windows.Forms.GroupBox();
            this.panelOuterBorder = new System.Windows.Forms.Panel();
            this.controlOuterBorderThickness = new LineCtrls.ThicknessControl();
            this.colorControlInnerBorder = new LineCtrls.ColorControl();
            this.controlOuterBorderLineStyle = new LineCtrls.LineStyleControl();
            this.checkBoxInnerBorder = new System.Windows.Forms.CheckBox();
            this.groupBoxInnerBorder = new System.Windows.Forms.GroupBox();
            this.panelInnerBorder = new System.Windows.Forms.Panel();
            this.colorControlOuterBorder = new LineCtrls.ColorControl();
            this.controlInnerBorderLineStyle = new LineCtrls.LineStyleControl();
            this.controlInnerBorderThickness = new LineCtrls.ThicknessControl();
            this.checkBoxOuterBorder = new System.Windows.Forms.CheckBox();
            this.groupBoxInnerMargins = new System.Windows.Forms.GroupBox();
            this.comboBoxInnerMarginUnit = new System.Windows.Forms.ComboBox();
            this.inner_bottom = new System.Windows.Forms.NumericUpDown();
            this.inner_top = new System.Windows.Forms.NumericUpDown();
            this.inner_right = new System.Windows.Forms.NumericUpDown();
            this.inner_left = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxOuterMargins = new System.Windows.Forms.GroupBox();
            this.checkBoxAddOuterMarginToDrawingArea = new System.Windows.Forms.CheckBox();
            this.comboBoxOuterMarginUnit = new System.Windows.Forms.ComboBox();
            this.outter_bottom = new System.Windows.Forms.NumericUpDown();
            this.outter_top = new System.Windows.Forms.NumericUpDown();
            this.outter_right = new System.Windows.Forms.NumericUpDown();
            this.outter_left = new System.Windows.Forms.NumericUpDown();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.groupBoxFrameStyle = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxFoldingMarks = new System.Windows.Forms.CheckBox();
            this.checkBoxCenteringMarks = new System.Windows.Forms.CheckBox();
            this.checkBoxEdgeMarks = new System.Windows.Forms.CheckBox();
            this.groupBoxOuterBorder.SuspendLayout();
            this.panelOuterBorder.SuspendLayout();
            this.groupBoxInnerBorder.SuspendLayout();
            this.panelInnerBorder.SuspendLayout();
            this.groupBoxInnerMargins.SuspendLayout();
            this.groupBoxOuterMargins.SuspendLayout();
            this.groupBoxFrameStyle.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOuterBorder
            // 
            this.groupBoxOuterBorder.AutoSize = true;
            this.groupBoxOuterBorder.Controls.Add(this.panelOuterBorder);
            this.groupBoxOuterBorder.Controls.Add(this.checkBoxInnerBorder);
            this.groupBoxOuterBorder.Location = new System.Drawing.Point(3, 58);
            this.groupBoxOuterBorder.Name = "groupBoxOuterBorder";
            this.groupBoxOuterBorder.Size = new System.Drawing.Size(400, 46);
            this.groupBoxOuterBorder.TabIndex = 20;
            this.groupBoxOuterBorder.TabStop = false;
            // 
            // panelOuterBorder
            // 
            this.panelOuterBorder.Controls.Add(this.controlOuterBorderThickness);
            this.panelOuterBorder.Controls.Add(this.colorControlInnerBorder);
            this.panelOuterBorder.Controls.Add(this.controlOuterBorderLineStyle);
            this.panelOuterBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOuterBorder.Location = new System.Drawing.Point(3, 16);
            this.panelOuterBorder.Name = "panelOuterBorder";
            this.panelOuterBorder.Size = new System.Drawing.Size(394, 27);
            this.panelOuterBorder.TabIndex = 11;
            // 
            // controlOuterBorderThickness
            // 
            this.controlOuterBorderThickness.Location = new System.Drawing.Point(3, 3);
            this.controlOuterBorderThickness.Name = "controlOuterBorderThickness";
            this.controlOuterBorderThickness.Size = new System.Drawing.Size(118, 21);
            this.controlOuterBorderThickness.TabIndex = 9;
            this.controlOuterBorderThickness.thickness = 0D;
            // 
            // colorControlInnerBorder
            // 
            this.colorControlInnerBorder.color = System.Drawing.Color.Black;
            this.colorControlInnerBorder.Location = new System.Drawing.Point(251, 3);
            this.colorControlInnerBorder.Name = "colorControlInnerBorder";
            this.colorControlInnerBorder.Size = new System.Drawing.Size(128, 21);
            this.colorControlInnerBorder.TabIndex = 10;
            // 
            // controlOuterBorderLineStyle
            // 
            this.controlOuterBorderLineStyle.Location = new System.Drawing.Point(127, 3);
            this.controlOuterBorderLineStyle.Name = "controlOuterBorderLineStyle";
            this.controlOuterBorderLineStyle.Size = new System.Drawing.Size(118, 21);
            this.controlOuterBorderLineStyle.style = GalriVia.LineStyle.STY_STDLINE;
            this.controlOuterBorderLineStyle.TabIndex = 8;
            // 
            // checkBoxInnerBorder
            // 
            this.checkBoxInnerBorder.AutoSize = true;
            this.checkBoxInnerBorder.BackColor = System.Drawing.SystemColors.Window;
            this.checkBoxInnerBorder.Checked = true;
            this.checkBoxInnerBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxInnerBorder.Location = new System.Drawing.Point(6, -1);
            this.checkBoxInnerBorder.Name = "checkBoxInnerBorder";
            this.checkBoxInnerBorder.Size = new System.Drawing.Size(135, 17);
            this.checkBoxInnerBorder.TabIndex = 1;
            this.checkBoxInnerBorder.Text = "~OptionInnerBorderline";
            this.checkBoxInnerBorder.UseVisualStyleBackColor = false;
            // 
            // groupBoxInnerBorder
            // 
            this.groupBoxInnerBorder.AutoSize = true;
            this.groupBoxInnerBorder.Controls.Add(this.panelInnerBorder);
            this.groupBoxInnerBorder.Controls.Add(this.checkBoxOuterBorder);
            this.groupBoxInnerBorder.Location = new System.Drawing.Point(3, 6);
            this.groupBoxInnerBorder.Name = "groupBoxInnerBorder";
            this.groupBoxInnerBorder.Size = new System.Drawing.Size(400, 46);
            this.groupBoxInnerBorder.TabIndex = 19;
            this.groupBoxInnerBorder.TabStop = false;
            // 
            // panelInnerBorder
            // 
            this.panelInnerBorder.Controls.Add(this.colorControlOuterBorder);
            this.panelInnerBorder.Controls.Add(this.controlInnerBorderLineStyle);
            this.panelInnerBorder.Controls.Add(this.controlInnerBorderThickness);
            this.panelInnerBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInnerBorder.Location = new System.Drawing.Point(3, 16);
            this.panelInnerBorder.Name = "panelInnerBorder";
            this.panelInnerBorder.Size = new System.Drawing.Size(394, 27);
            this.panelInnerBorder.TabIndex = 8;
            // 
            // colorControlOuterBorder
            // 
            this.colorControlOuterBorder.color = System.Drawing.Color.Black;
            this.colorControlOuterBorder.Location = new System.Drawing.Point(251, 3);
            this.colorControlOuterBorder.Name = "colorControlOuterBorder";
            this.colorControlOuterBorder.Size = new System.Drawing.Size(128, 21);
            this.colorControlOuterBorder.TabIndex = 7;
            // 
            // controlInnerBorderLineStyle
            // 
            this.controlInnerBorderLineStyle.Location = new System.Drawing.Point(127, 3);
            this.controlInnerBorderLineStyle.Name = "controlInnerBorderLineStyle";
            this.controlInnerBorderLineStyle.Size = new System.Drawing.Size(118, 21);
            this.controlInnerBorderLineStyle.style = GalriVia.LineStyle.STY_STDLINE;
            this.controlInnerBorderLineStyle.TabIndex = 4;
            // 
            // controlInnerBorderThickness
            // 
            this.controlInnerBorderThickness.Location = new System.Drawing.Point(3, 3);
            this.controlInnerBorderThickness.Name = "controlInnerBorderThickness";
            this.controlInnerBorderThickness.Size = new System.Drawing.Size(118, 21);
            this.controlInnerBorderThickness.TabIndex = 5;
            this.controlInnerBorderThickness.thickness = 0D;
            // 
            // checkBoxOuterBorder
            // 
            this.checkBoxOuterBorder.AutoSize = true;
            this.checkBoxOuterBorder.BackColor = System.Drawing.SystemColors.Window;
            this.checkBoxOuterBorder.Checked = true;
            this.checkBoxOuterBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOuterBorder.Location = new System.Drawing.Point(6, 0);
            this.checkBoxOuterBorder.Name = "checkBoxOuterBorder";
            this.checkBoxOuterBorder.Size = new System.Drawing.Size(137, 17);
            this.checkBoxOuterBorder.TabIndex = 0;
            this.checkBoxOuterBorder.Text = "~OptionOuterBorderline";
            this.checkBoxOuterBorder.UseVisualStyleBackColor = false;
            // 
            // groupBoxInnerMargins
            // 
            this.groupBoxInnerMargins.AutoSize = true;
            this.groupBoxInnerMargins.Controls.Add(this.comboBoxInnerMarginUnit);
            this.groupBoxInnerMargins.Controls.Add(this.inner_bottom);
            this.groupBoxInnerMargins.Controls.Add(this.inner_top);
            this.groupBoxInnerMargins.Controls.Add(this.inner_right);
            this.groupBoxInnerMargins.Controls.Add(this.inner_left);
            this.groupBoxInnerMargins.Controls.Add(this.label1);
            this.groupBoxInnerMargins.Controls.Add(this.label2);
            this.groupBoxInnerMargins.Controls.Add(this.label3);
            this.groupBoxInnerMargins.Controls.Add(this.label4);
            this.groupBoxInnerMargins.Location = new System.Drawing.Point(3, 224);
            this.groupBoxInnerMargins.Name = "groupBoxInnerMargins";
            this.groupBoxInnerMargins.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.groupBoxInnerMargins.Size = new System.Drawing.Size(400, 88);
            this.groupBoxInnerMargins.TabIndex = 18;
            this.groupBoxInnerMargins.TabStop = false;
            this.groupBoxInnerMargins.Text = "~LabelInnerMargins";
            // 
            // comboBoxInnerMarginUnit
            // 
            this.comboBoxInnerMarginUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInnerMarginUnit.FormattingEnabled = true;
            this.comboBoxInnerMarginUnit.Location = new System.Drawing.Point(294, 36);
            this.comboBoxInnerMarginUnit.Name = "comboBoxInnerMarginUnit";
            this.comboBoxInnerMarginUnit.Size = new System.Drawing.Size(58, 21);
            this.comboBoxInnerMarginUnit.TabIndex = 12;
            // 
            // inner_bottom
            // 
            this.inner_bottom.DecimalPlaces = 2;
            this.inner_bottom.Location = new System.Drawing.Point(218, 52);
            this.inner_bottom.Name = "inner_bottom";
            this.inner_bottom.Size = new System.Drawing.Size(59, 20);
            this.inner_bottom.TabIndex = 7;
            this.inner_bottom.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // inner_top
            // 
            this.inner_top.DecimalPlaces = 2;
            this.inner_top.Location = new System.Drawing.Point(218, 25);
            this.inner_top.Name = "inner_top";
            this.inner_top.Size = new System.Drawing.Size(59, 20);
            this.inner_top.TabIndex = 6;
            this.inner_top.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // inner_right
            // 
            this.inner_right.DecimalPlaces = 2;
            this.inner_right.Location = new System.Drawing.Point(72, 52);
            this.inner_right.Name = "inner_right";
            this.inner_right.Size = new System.Drawing.Size(59, 20);
            this.inner_right.TabIndex = 5;
            this.inner_right.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // inner_left
            // 
            this.inner_left.DecimalPlaces = 2;
            this.inner_left.Location = new System.Drawing.Point(72, 25);
            this.inner_left.Name = "inner_left";
            this.inner_left.Size = new System.Drawing.Size(59, 20);
            this.inner_left.TabIndex = 4;
            this.inner_left.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(149, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "~LabelBottom";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(149, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "~LabelTop";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "~LabelRight";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "~LabelLeft";
            // 
            // groupBoxOuterMargins
            // 
            this.groupBoxOuterMargins.AutoSize = true;
            this.groupBoxOuterMargins.Controls.Add(this.checkBoxAddOuterMarginToDrawingArea);
            this.groupBoxOuterMargins.Controls.Add(this.comboBoxOuterMarginUnit);
            this.groupBoxOuterMargins.Controls.Add(this.outter_bottom);
            this.groupBoxOuterMargins.Controls.Add(this.outter_top);
            this.groupBoxOuterMargins.Controls.Add(this.outter_right);
            this.groupBoxOuterMargins.Controls.Add(this.outter_left);
            this.groupBoxOuterMargins.Controls.Add(this.labelBottom);
            this.groupBoxOuterMargins.Controls.Add(this.labelTop);
            this.groupBoxOuterMargins.Controls.Add(this.labelRight);
            this.groupBoxOuterMargins.Controls.Add(this.labelLeft);
            this.groupBoxOuterMargins.Location = new System.Drawing.Point(3, 110);
            this.groupBoxOuterMargins.Name = "groupBoxOuterMargins";
            this.groupBoxOuterMargins.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.groupBoxOuterMargins.Size = new System.Drawing.Size(400, 108);
            this.groupBoxOuterMargins.TabIndex = 17;
            this.groupBoxOuterMargins.TabStop = false;
            this.groupBoxOuterMargins.Text = "~LabelOuterMargins";
            // 
            // checkBoxAddOuterMarginToDrawingArea
            // 
            this.checkBoxAddOuterMarginToDrawingArea.AutoSize = true;
            this.checkBoxAddOuterMarginToDrawingArea.Location = new System.Drawing.Point(16, 78);
            this.checkBoxAddOuterMarginToDrawingArea.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.checkBoxAddOuterMarginToDrawingArea.Name = "checkBoxAddOuterMarginToDrawingArea";
            this.checkBoxAddOuterMarginToDrawingArea.Size = new System.Drawing.Size(215, 17);
            this.checkBoxAddOuterMarginToDrawingArea.TabIndex = 5;
            this.checkBoxAddOuterMarginToDrawingArea.Text = "~OptionAddOuterMarginToDrawingArea";
            this.checkBoxAddOuterMarginToDrawingArea.UseVisualStyleBackColor = true;
            // 
            // comboBoxOuterMarginUnit
            // 
            this.comboBoxOuterMarginUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOuterMarginUnit.FormattingEnabled = true;
            this.comboBoxOuterMarginUnit.Location = new System.Drawing.Point(294, 36);
            this.comboBoxOuterMarginUnit.Name = "comboBoxOuterMarginUnit";
            this.comboBoxOuterMarginUnit.Size = new System.Drawing.Size(58, 21);
            this.comboBoxOuterMarginUnit.TabIndex = 12;
            // 
            // outter_bottom
            // 
            this.outter_bottom.DecimalPlaces = 2;
            this.outter_bottom.Location = new System.Drawing.Point(218, 52);
            this.outter_bottom.Name = "outter_bottom";
            this.outter_bottom.Size = new System.Drawing.Size(59, 20);
            this.outter_bottom.TabIndex = 7;
            this.outter_bottom.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // outter_top
            // 
            this.outter_top.DecimalPlaces = 2;
            this.outter_top.Location = new System.Drawing.Point(218, 25);
            this.outter_top.Name = "outter_top";
            this.outter_top.Size = new System.Drawing.Size(59, 20);
            this.outter_top.TabIndex = 6;
            this.outter_top.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // outter_right
            // 
            this.outter_right.DecimalPlaces = 2;
            this.outter_right.Location = new System.Drawing.Point(72, 52);
            this.outter_right.Name = "outter_right";
            this.outter_right.Size = new System.Drawing.Size(59, 20);
            this.outter_right.TabIndex = 5;
            this.outter_right.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // outter_left
            // 
            this.outter_left.DecimalPlaces = 2;
            this.outter_left.Location = new System.Drawing.Point(72, 25);
            this.outter_left.Name = "outter_left";
            this.outter_left.Size = new System.Drawing.Size(59, 20);
            this.outter_left.TabIndex = 4;
            this.outter_left.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // labelBottom
            // 
            this.labelBottom.AutoSize = true;
            this.labelBottom.Location = new System.Drawing.Point(149, 54);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(73, 13);
            this.labelBottom.TabIndex = 3;
            this.labelBottom.Text = "~LabelBottom";
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(149, 27);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(59, 13);
            this.labelTop.TabIndex = 2;
            this.labelTop.Text = "~LabelTop";
            // 
            // labelRight
            // 
            this.labelRight.AutoSize = true;
            this.labelRight.Location = new System.Drawing.Point(13, 54);
            this.labelRight.Name = "labelRight";
            this.labelRight.Size = new System.Drawing.Size(65, 13);
            this.labelRight.TabIndex = 1;
            this.labelRight.Text = "~LabelRight";
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Location = new System.Drawing.Point(13, 27);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(58, 13);
            this.labelLeft.TabIndex = 0;
            this.labelLeft.Text = "~LabelLeft";
            // 
            // groupBoxFrameStyle
            // 
            this.groupBoxFrameStyle.AutoSize = true;
            this.groupBoxFrameStyle.Controls.Add(this.panel1);
            this.groupBoxFrameStyle.Location = new System.Drawing.Point(3, 318);
            this.groupBoxFrameStyle.Name = "groupBoxFrameStyle";
            this.groupBoxFrameStyle.Size = new System.Drawing.Size(400, 72);
            this.groupBoxFrameStyle.TabIndex = 16;
            this.groupBoxFrameStyle.TabStop = false;
            this.groupBoxFrameStyle.Text = "~LabelAdditionalDrawingFrameStyle";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.checkBoxFoldingMarks);
            this.panel1.Controls.Add(this.checkBoxCenteringMarks);
            this.panel1.Controls.Add(this.checkBoxEdgeMarks);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(394, 53);
            this.panel1.TabIndex = 5;
            // 
            // checkBoxFoldingMarks
            // 
            this.checkBoxFoldingMarks.AutoSize = true;
            this.checkBoxFoldingMarks.Location = new System.Drawing.Point(196, 6);
            this.checkBoxFoldingMarks.Name = "checkBoxFoldingMarks";
            this.checkBoxFoldingMarks.Size = new System.Drawing.Size(154, 17);
            this.checkBoxFoldingMarks.TabIndex = 4;
            this.checkBoxFoldingMarks.Text = "~OptionShowFoldingMarks";
            this.checkBoxFoldingMarks.UseVisualStyleBackColor = true;
            // 
            // checkBoxCenteringMarks
            // 
            this.checkBoxCenteringMarks.AutoSize = true;
            this.checkBoxCenteringMarks.Checked = true;
            this.checkBoxCenteringMarks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCenteringMarks.Location = new System.Drawing.Point(5, 6);
            this.checkBoxCenteringMarks.Name = "checkBoxCenteringMarks";
            this.checkBoxCenteringMarks.Size = new System.Drawing.Size(165, 17);
            this.checkBoxCenteringMarks.TabIndex = 2;
            this.checkBoxCenteringMarks.Text = "~OptionShowCenteringMarks";
            this.checkBoxCenteringMarks.UseVisualStyleBackColor = true;
            // 
            // checkBoxEdgeMarks
            // 
            this.checkBoxEdgeMarks.AutoSize = true;
            this.checkBoxEdgeMarks.Checked = true;
            this.checkBoxEdgeMarks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEdgeMarks.Location = new System.Drawing.Point(5, 28);
            this.checkBoxEdgeMarks.Name = "checkBoxEdgeMarks";
            this.checkBoxEdgeMarks.Size = new System.Drawing.Size(145, 17);
            this.checkBoxEdgeMarks.TabIndex = 3;
            this.checkBoxEdgeMarks.Text = "~OptionShowEdgeMarks";
            this.checkBoxEdgeMarks.UseVisualStyleBackColor = true;
            // 
            // TabBordersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxOuterBorder);
            this.Controls.Add(this.groupBoxInnerBorder);
            this.Controls.Add(this.groupBoxInnerMargins);
            this.Controls.Add(this.groupBoxOuterMargins);
            this.Controls.Add(this.groupBoxFrameStyle);
            this.Name = "TabBordersControl";
            this.Size = new System.Drawing.Size(407, 393);
            this.Load += new System.EventHandler(this.TabBordersControl_Load);
            this.groupBoxOuterBorder.ResumeLayout(false);
            this.groupBoxOuterBorder.PerformLayout();
            this.panelOuterBorder.ResumeLayout(false);
            this.groupBoxInnerBorder.ResumeLayout(false);
            this.groupBoxInnerBorder.PerformLayout();
            this.panelInnerBorder.ResumeLayout(false);
            this.groupBoxInnerMargins.ResumeLayout(false);
            this.groupBoxInnerMargins.PerformLayout();
            this.groupBoxOuterMargins.ResumeLayout(false);
            this.groupBoxOuterMargins.PerformLayout();
            this.groupBoxFrameStyle.ResumeLayout(false);
            this.groupBoxFrameStyle.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
