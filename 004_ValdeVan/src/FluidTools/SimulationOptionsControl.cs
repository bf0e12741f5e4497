/*
 * Lays out a panel of simulation settings with no logic of its own. It holds a slow-motion factor
 * box with a redraw-sync checkbox, and four tabs of colour pickers for pneumatic, hydraulic,
 * electric and digital line states. It also has a pair of electric colour-mode radio buttons, an
 * ideal-lines checkbox and a reset button. The controls are public fields, so the host fills them
 * with the current settings and reads them back. The only behaviour is the reset button's
 * visibility.
 */
using System.Windows.Forms;
using MeasurementUnits;
using System.Drawing;
using LineCtrls;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using FluidTools.Properties;

namespace FluidTools {
    public class SimulationOptionsControl : UserControl {

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Label labelSlowMotionPrefix;
        private TabControl tabControlLineColors;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPageElectric;
        private TabPage tabPageDigital;
        private Label labelHydraulicVaporPressure;
        private Label label3;
        private Label label1;
        private Label labelPneumaticVacuum;
        private Label labelPneumaticUnderPressure;
        private Label labelPneumaticPressureless;
        private Label labelElectricUnderCurrent;
        private Label labelElectricCurrentless;
        private Label labelDigitalHi;
        private Label labelDigitalLo;
        /// <summary>
        /// The label in front reads "1 :", so the entry is the second term of that ratio; nothing
        /// here parses or checks it.
        /// </summary>
        public TextBox textBoxSlowMotionFactor;
        public CheckBox checkBoxSyncWithRedraw;
        public GroupBox groupBoxSlowMotion;
        public Button buttonReset;
        /// <summary>
        /// Every colour picker starts as Black in InitializeComponent until the host assigns real
        /// colours.
        /// </summary>
        public LineCtrls.ColorControl colorHydraulicPressureless;
        public LineCtrls.ColorControl colorHydraulicVaporPressure;
        public LineCtrls.ColorControl colorHydraulicUnderPressure;
        /// <summary>
        /// Both radio buttons sit on the electric tab, so they form one group and checking one
        /// clears the other.
        /// </summary>
        public RadioButton radioElectricByPotential;
        public RadioButton radioElectricByCurrent;
        public LineCtrls.ColorControl colorPneumaticVacuum;
        public LineCtrls.ColorControl colorPneumaticUnderPressure;
        public LineCtrls.ColorControl colorPneumaticPressureless;
        public LineCtrls.ColorControl colorElectricUnderCurrent;
        public LineCtrls.ColorControl colorElectricCurrentless;
        public LineCtrls.ColorControl colorDigitalHi;
        public LineCtrls.ColorControl colorDigitalLo;
        public CheckBox checkBoxIdealFluidicLines;

        /// <summary>
        /// Write-only, and the only way to show the reset button again after the constructor hides
        /// it.
        /// </summary>
        public bool ResetButtonVisible { set { buttonReset.Visible = value; } }

        public SimulationOptionsControl() {
            InitializeComponent();

            // Overrides the default of visible set by InitializeComponent, so the button stays
            // hidden unless a host sets ResetButtonVisible to true.
            buttonReset.Visible = false;
        }

        //------------------------------------------------------------------------
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //------------------------------------------------------------------------
        private void InitializeComponent() {
            groupBox1 = new GroupBox();
            tabControlLineColors = new TabControl();
            tabPage2 = new TabPage();
            labelPneumaticVacuum = new Label();
            labelPneumaticUnderPressure = new Label();
            labelPneumaticPressureless = new Label();
            colorPneumaticVacuum = new LineCtrls.ColorControl();
            colorPneumaticUnderPressure = new LineCtrls.ColorControl();
            colorPneumaticPressureless = new LineCtrls.ColorControl();
            tabPage1 = new TabPage();
            labelHydraulicVaporPressure = new Label();
            label3 = new Label();
            label1 = new Label();
            colorHydraulicVaporPressure = new LineCtrls.ColorControl();
            colorHydraulicUnderPressure = new LineCtrls.ColorControl();
            colorHydraulicPressureless = new LineCtrls.ColorControl();
            tabPageElectric = new TabPage();
            labelElectricUnderCurrent = new Label();
            labelElectricCurrentless = new Label();
            colorElectricUnderCurrent = new LineCtrls.ColorControl();
            colorElectricCurrentless = new LineCtrls.ColorControl();
            radioElectricByPotential = new RadioButton();
            radioElectricByCurrent = new RadioButton();
            tabPageDigital = new TabPage();
            labelDigitalHi = new Label();
            labelDigitalLo = new Label();
            colorDigitalHi = new LineCtrls.ColorControl();
            colorDigitalLo = new LineCtrls.ColorControl();
            groupBoxSlowMotion = new GroupBox();
            textBoxSlowMotionFactor = new TextBox();
            labelSlowMotionPrefix = new Label();
            checkBoxSyncWithRedraw = new CheckBox();
            buttonReset = new Button();
            checkBoxIdealFluidicLines = new CheckBox();
            groupBox1.SuspendLayout();
            tabControlLineColors.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPageElectric.SuspendLayout();
            tabPageDigital.SuspendLayout();
            groupBoxSlowMotion.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(tabControlLineColors);
            groupBox1.Location = new System.Drawing.Point(3, 55);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(464, 159);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "~LabelSimulationLineColors";
            // 
            // tabControlLineColors
            // 
            tabControlLineColors.Controls.Add(tabPage2);
            tabControlLineColors.Controls.Add(tabPage1);
            tabControlLineColors.Controls.Add(tabPageElectric);
            tabControlLineColors.Controls.Add(tabPageDigital);
            tabControlLineColors.Location = new System.Drawing.Point(6, 19);
            tabControlLineColors.Name = "tabControlLineColors";
            tabControlLineColors.SelectedIndex = 0;
            tabControlLineColors.Size = new System.Drawing.Size(450, 135);
            tabControlLineColors.TabIndex = 9;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(labelPneumaticVacuum);
            tabPage2.Controls.Add(labelPneumaticUnderPressure);
            tabPage2.Controls.Add(labelPneumaticPressureless);
            tabPage2.Controls.Add(colorPneumaticVacuum);
            tabPage2.Controls.Add(colorPneumaticUnderPressure);
            tabPage2.Controls.Add(colorPneumaticPressureless);
            tabPage2.Location = new System.Drawing.Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new System.Drawing.Size(442, 109);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "~OptionPneumaticLine";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // labelPneumaticVacuum
            // 
            labelPneumaticVacuum.AutoSize = true;
            labelPneumaticVacuum.Location = new System.Drawing.Point(3, 68);
            labelPneumaticVacuum.Name = "labelPneumaticVacuum";
            labelPneumaticVacuum.Size = new System.Drawing.Size(155, 13);
            labelPneumaticVacuum.TabIndex = 10;
            labelPneumaticVacuum.Text = "~ColorPneumaticLineIsVacuum";
            // 
            // labelPneumaticUnderPressure
            // 
            labelPneumaticUnderPressure.AutoSize = true;
            labelPneumaticUnderPressure.Location = new System.Drawing.Point(3, 41);
            labelPneumaticUnderPressure.Name = "labelPneumaticUnderPressure";
            labelPneumaticUnderPressure.Size = new System.Drawing.Size(186, 13);
            labelPneumaticUnderPressure.TabIndex = 9;
            labelPneumaticUnderPressure.Text = "~ColorPneumaticLineIsUnderPressure";
            // 
            // labelPneumaticPressureless
            // 
            labelPneumaticPressureless.AutoSize = true;
            labelPneumaticPressureless.Location = new System.Drawing.Point(3, 14);
            labelPneumaticPressureless.Name = "labelPneumaticPressureless";
            labelPneumaticPressureless.Size = new System.Drawing.Size(175, 13);
            labelPneumaticPressureless.TabIndex = 8;
            labelPneumaticPressureless.Text = "~ColorPneumaticLineIsPressureless";
            // 
            // colorPneumaticVacuum
            // 
            colorPneumaticVacuum.color = System.Drawing.Color.Black;
            colorPneumaticVacuum.Location = new System.Drawing.Point(223, 60);
            colorPneumaticVacuum.Name = "colorPneumaticVacuum";
            colorPneumaticVacuum.Size = new System.Drawing.Size(140, 21);
            colorPneumaticVacuum.TabIndex = 5;
            // 
            // colorPneumaticUnderPressure
            // 
            colorPneumaticUnderPressure.color = System.Drawing.Color.Black;
            colorPneumaticUnderPressure.Location = new System.Drawing.Point(223, 33);
            colorPneumaticUnderPressure.Name = "colorPneumaticUnderPressure";
            colorPneumaticUnderPressure.Size = new System.Drawing.Size(140, 21);
            colorPneumaticUnderPressure.TabIndex = 6;
            // 
            // colorPneumaticPressureless
            // 
            colorPneumaticPressureless.color = System.Drawing.Color.Black;
            colorPneumaticPressureless.Location = new System.Drawing.Point(223, 6);
            colorPneumaticPressureless.Name = "colorPneumaticPressureless";
            colorPneumaticPressureless.Size = new System.Drawing.Size(140, 21);
            colorPneumaticPressureless.TabIndex = 7;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(labelHydraulicVaporPressure);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(colorHydraulicVaporPressure);
            tabPage1.Controls.Add(colorHydraulicUnderPressure);
            tabPage1.Controls.Add(colorHydraulicPressureless);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new System.Drawing.Size(369, 109);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "~OptionHydraulicLine";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // labelHydraulicVaporPressure
            // 
            labelHydraulicVaporPressure.AutoSize = true;
            labelHydraulicVaporPressure.Location = new System.Drawing.Point(3, 68);
            labelHydraulicVaporPressure.Name = "labelHydraulicVaporPressure";
            labelHydraulicVaporPressure.Size = new System.Drawing.Size(179, 13);
            labelHydraulicVaporPressure.TabIndex = 4;
            labelHydraulicVaporPressure.Text = "~ColorHydraulicLineIsVaporPressure";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 41);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(180, 13);
            label3.TabIndex = 3;
            label3.Text = "~ColorHydraulicLineIsUnderPressure";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(169, 13);
            label1.TabIndex = 2;
            label1.Text = "~ColorHydraulicLineIsPressureless";
            // 
            // colorHydraulicVaporPressure
            // 
            colorHydraulicVaporPressure.color = System.Drawing.Color.Black;
            colorHydraulicVaporPressure.Location = new System.Drawing.Point(223, 60);
            colorHydraulicVaporPressure.Name = "colorHydraulicVaporPressure";
            colorHydraulicVaporPressure.Size = new System.Drawing.Size(140, 21);
            colorHydraulicVaporPressure.TabIndex = 1;
            // 
            // colorHydraulicUnderPressure
            // 
            colorHydraulicUnderPressure.color = System.Drawing.Color.Black;
            colorHydraulicUnderPressure.Location = new System.Drawing.Point(223, 33);
            colorHydraulicUnderPressure.Name = "colorHydraulicUnderPressure";
            colorHydraulicUnderPressure.Size = new System.Drawing.Size(140, 21);
            colorHydraulicUnderPressure.TabIndex = 1;
            // 
            // colorHydraulicPressureless
            // 
            colorHydraulicPressureless.color = System.Drawing.Color.Black;
            colorHydraulicPressureless.Location = new System.Drawing.Point(223, 6);
            colorHydraulicPressureless.Name = "colorHydraulicPressureless";
            colorHydraulicPressureless.Size = new System.Drawing.Size(140, 21);
            colorHydraulicPressureless.TabIndex = 1;
            // 
            // tabPageElectric
            // 
            tabPageElectric.Controls.Add(labelElectricUnderCurrent);
            tabPageElectric.Controls.Add(labelElectricCurrentless);
            tabPageElectric.Controls.Add(colorElectricUnderCurrent);
            tabPageElectric.Controls.Add(colorElectricCurrentless);
            tabPageElectric.Controls.Add(radioElectricByPotential);
            tabPageElectric.Controls.Add(radioElectricByCurrent);
            tabPageElectric.Location = new System.Drawing.Point(4, 22);
            tabPageElectric.Name = "tabPageElectric";
            tabPageElectric.Padding = new Padding(3);
            tabPageElectric.Size = new System.Drawing.Size(369, 109);
            tabPageElectric.TabIndex = 2;
            tabPageElectric.Text = "~OptionElectricLine";
            tabPageElectric.UseVisualStyleBackColor = true;
            // 
            // labelElectricUnderCurrent
            // 
            labelElectricUnderCurrent.AutoSize = true;
            labelElectricUnderCurrent.Location = new System.Drawing.Point(3, 41);
            labelElectricUnderCurrent.Name = "labelElectricUnderCurrent";
            labelElectricUnderCurrent.Size = new System.Drawing.Size(156, 13);
            labelElectricUnderCurrent.TabIndex = 17;
            labelElectricUnderCurrent.Text = "~ColorElectricLineUnderCurrent";
            // 
            // labelElectricCurrentless
            // 
            labelElectricCurrentless.AutoSize = true;
            labelElectricCurrentless.Location = new System.Drawing.Point(3, 14);
            labelElectricCurrentless.Name = "labelElectricCurrentless";
            labelElectricCurrentless.Size = new System.Drawing.Size(153, 13);
            labelElectricCurrentless.TabIndex = 16;
            labelElectricCurrentless.Text = "~ColorElectricLineIsCurrentless";
            // 
            // colorElectricUnderCurrent
            // 
            colorElectricUnderCurrent.color = System.Drawing.Color.Black;
            colorElectricUnderCurrent.Location = new System.Drawing.Point(223, 33);
            colorElectricUnderCurrent.Name = "colorElectricUnderCurrent";
            colorElectricUnderCurrent.Size = new System.Drawing.Size(140, 21);
            colorElectricUnderCurrent.TabIndex = 14;
            // 
            // colorElectricCurrentless
            // 
            colorElectricCurrentless.color = System.Drawing.Color.Black;
            colorElectricCurrentless.Location = new System.Drawing.Point(223, 6);
            colorElectricCurrentless.Name = "colorElectricCurrentless";
            colorElectricCurrentless.Size = new System.Drawing.Size(140, 21);
            colorElectricCurrentless.TabIndex = 15;
            // 
            // radioElectricByPotential
            // 
            radioElectricByPotential.AutoSize = true;
            radioElectricByPotential.Location = new System.Drawing.Point(6, 83);
            radioElectricByPotential.Name = "radioElectricByPotential";
            radioElectricByPotential.Size = new System.Drawing.Size(227, 17);
            radioElectricByPotential.TabIndex = 12;
            radioElectricByPotential.TabStop = true;
            radioElectricByPotential.Text = "~OptionElectricLineColorBasedOnPotential";
            radioElectricByPotential.UseVisualStyleBackColor = true;
            // 
            // radioElectricByCurrent
            // 
            radioElectricByCurrent.AutoSize = true;
            radioElectricByCurrent.Location = new System.Drawing.Point(6, 60);
            radioElectricByCurrent.Name = "radioElectricByCurrent";
            radioElectricByCurrent.Size = new System.Drawing.Size(220, 17);
            radioElectricByCurrent.TabIndex = 11;
            radioElectricByCurrent.TabStop = true;
            radioElectricByCurrent.Text = "~OptionElectricLineColorBasedOnCurrent";
            radioElectricByCurrent.UseVisualStyleBackColor = true;
            // 
            // tabPageDigital
            // 
            tabPageDigital.Controls.Add(labelDigitalHi);
            tabPageDigital.Controls.Add(labelDigitalLo);
            tabPageDigital.Controls.Add(colorDigitalHi);
            tabPageDigital.Controls.Add(colorDigitalLo);
            tabPageDigital.Location = new System.Drawing.Point(4, 22);
            tabPageDigital.Name = "tabPageDigital";
            tabPageDigital.Padding = new Padding(3);
            tabPageDigital.Size = new System.Drawing.Size(369, 109);
            tabPageDigital.TabIndex = 3;
            tabPageDigital.Text = "~OptionDigitalLine";
            tabPageDigital.UseVisualStyleBackColor = true;
            // 
            // labelDigitalHi
            // 
            labelDigitalHi.AutoSize = true;
            labelDigitalHi.Location = new System.Drawing.Point(3, 41);
            labelDigitalHi.Name = "labelDigitalHi";
            labelDigitalHi.Size = new System.Drawing.Size(97, 13);
            labelDigitalHi.TabIndex = 9;
            labelDigitalHi.Text = "~ColorDigitalLineHi";
            // 
            // labelDigitalLo
            // 
            labelDigitalLo.AutoSize = true;
            labelDigitalLo.Location = new System.Drawing.Point(3, 14);
            labelDigitalLo.Name = "labelDigitalLo";
            labelDigitalLo.Size = new System.Drawing.Size(99, 13);
            labelDigitalLo.TabIndex = 8;
            labelDigitalLo.Text = "~ColorDigitalLineLo";
            // 
            // colorDigitalHi
            // 
            colorDigitalHi.color = System.Drawing.Color.Black;
            colorDigitalHi.Location = new System.Drawing.Point(223, 33);
            colorDigitalHi.Name = "colorDigitalHi";
            colorDigitalHi.Size = new System.Drawing.Size(140, 21);
            colorDigitalHi.TabIndex = 6;
            // 
            // colorDigitalLo
            // 
            colorDigitalLo.color = System.Drawing.Color.Black;
            colorDigitalLo.Location = new System.Drawing.Point(223, 6);
            colorDigitalLo.Name = "colorDigitalLo";
            colorDigitalLo.Size = new System.Drawing.Size(140, 21);
            colorDigitalLo.TabIndex = 7;
            // 
            // groupBoxSlowMotion
            // 
            groupBoxSlowMotion.Controls.Add(textBoxSlowMotionFactor);
            groupBoxSlowMotion.Controls.Add(labelSlowMotionPrefix);
            groupBoxSlowMotion.Controls.Add(checkBoxSyncWithRedraw);
            groupBoxSlowMotion.Location = new System.Drawing.Point(3, 3);
            groupBoxSlowMotion.Name = "groupBoxSlowMotion";
            groupBoxSlowMotion.Size = new System.Drawing.Size(464, 46);
            groupBoxSlowMotion.TabIndex = 8;
            groupBoxSlowMotion.TabStop = false;
            groupBoxSlowMotion.Text = "~LabelSimulationSlowMotionFactor";
            // 
            // textBoxSlowMotionFactor
            // 
            textBoxSlowMotionFactor.Location = new System.Drawing.Point(30, 19);
            textBoxSlowMotionFactor.Name = "textBoxSlowMotionFactor";
            textBoxSlowMotionFactor.Size = new System.Drawing.Size(57, 20);
            textBoxSlowMotionFactor.TabIndex = 1;
            // 
            // labelSlowMotionPrefix
            // 
            labelSlowMotionPrefix.AutoSize = true;
            labelSlowMotionPrefix.Location = new System.Drawing.Point(5, 22);
            labelSlowMotionPrefix.Name = "labelSlowMotionPrefix";
            labelSlowMotionPrefix.Size = new System.Drawing.Size(19, 13);
            labelSlowMotionPrefix.TabIndex = 0;
            labelSlowMotionPrefix.Text = "1 :";
            // 
            // checkBoxSyncWithRedraw
            // 
            checkBoxSyncWithRedraw.AutoSize = true;
            checkBoxSyncWithRedraw.Location = new System.Drawing.Point(200, 18);
            checkBoxSyncWithRedraw.Name = "checkBoxSyncWithRedraw";
            checkBoxSyncWithRedraw.Size = new System.Drawing.Size(198, 17);
            checkBoxSyncWithRedraw.TabIndex = 8;
            checkBoxSyncWithRedraw.Text = "~SyncSimulationWithScreenRedraw";
            checkBoxSyncWithRedraw.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            buttonReset.Location = new System.Drawing.Point(398, 233);
            buttonReset.Name = "buttonReset";
            buttonReset.Size = new System.Drawing.Size(96, 23);
            buttonReset.TabIndex = 9;
            buttonReset.Text = "~ButtonReset";
            buttonReset.UseVisualStyleBackColor = true;
            // 
            // checkBoxIdealFluidicLines
            // 
            checkBoxIdealFluidicLines.AutoSize = true;
            checkBoxIdealFluidicLines.Location = new System.Drawing.Point(13, 220);
            checkBoxIdealFluidicLines.Name = "checkBoxIdealFluidicLines";
            checkBoxIdealFluidicLines.Size = new System.Drawing.Size(179, 17);
            checkBoxIdealFluidicLines.TabIndex = 10;
            checkBoxIdealFluidicLines.Text = "~OptionTreatFluidicLinesAsIdeal";
            checkBoxIdealFluidicLines.UseVisualStyleBackColor = true;
            // 
            // SimulationOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(checkBoxIdealFluidicLines);
            Controls.Add(buttonReset);
            Controls.Add(groupBoxSlowMotion);
            Controls.Add(groupBox1);
            Name = "SimulationOptionsControl";
            Size = new System.Drawing.Size(497, 259);
            groupBox1.ResumeLayout(false);
            tabControlLineColors.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPageElectric.ResumeLayout(false);
            tabPageElectric.PerformLayout();
            tabPageDigital.ResumeLayout(false);
            tabPageDigital.PerformLayout();
            groupBoxSlowMotion.ResumeLayout(false);
            groupBoxSlowMotion.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
