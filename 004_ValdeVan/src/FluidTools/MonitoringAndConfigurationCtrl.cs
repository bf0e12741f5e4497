/*
 * A WinForms user control with three radio buttons for choosing a mode, a monitoring checkbox, and
 * color pickers for step, transition and action states and for monitoring failures. Two
 * CheckedChanged handlers keep the enabled states consistent. In edit mode, every color group and
 * every monitoring option is disabled. In view or control mode, the basic color groups and the
 * monitoring checkbox are enabled, while the failure color groups and the pause and sound options
 * follow the monitoring checkbox. The fields are public so a host can read and preset the choices.
 */
using System;
using System.Windows.Forms;


namespace FluidTools
{
    public class MonitoringAndConfigurationCtrl : UserControl
    {
        private System.ComponentModel.IContainer components;
        public GroupBox groupBox1;
        public RadioButton viewModeRadioButton;
        public RadioButton controlModeRadioButton;
        public RadioButton editModeRadioButton;
        public CheckBox monitoringModeCheckBox;
        public LineCtrls.ColorControl transitionEnabledColorControl;
        public LineCtrls.ColorControl stepActiveColorControl;
        public CheckBox playSoundCheckBox;
        public CheckBox pauseSimulationCheckBox;
        public LineCtrls.ColorControl actionFailedColorControl;
        public LineCtrls.ColorControl monitoringConditionFalseColorControl;
        public LineCtrls.ColorControl actionActiveColorControl;
        private GroupBox stepActiveGroupBox;
        private GroupBox transitionEnabledGroupBox;
        private GroupBox actionActiveGroupBox;
        private GroupBox monitoringConditionFalseGroupBox;
        private GroupBox actionFailedGroupBox;
        public Button resetButton;

        /// <summary>
        /// This property is write-only. A host uses it after construction to show the reset button,
        /// which starts hidden.
        /// </summary>
        public bool ResetButtonVisible { set { resetButton.Visible = value; } }

        public MonitoringAndConfigurationCtrl()
        {
            InitializeComponent();
            // The button stays hidden unless a host sets ResetButtonVisible to true.
            resetButton.Visible = false;
        }
        private void MonitoringAndConfigurationCtrl_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// All three radio buttons share this handler, so it fires for the button being unchecked
        /// as well as the one being checked. Only the branch for the button now checked takes
        /// effect, and if none is checked nothing changes.
        /// </summary>
        private void ModeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (editModeRadioButton.Checked)
            {
                stepActiveGroupBox.Enabled = transitionEnabledGroupBox.Enabled = actionActiveGroupBox.Enabled = false;
                monitoringConditionFalseGroupBox.Enabled = actionFailedGroupBox.Enabled = false;
                monitoringModeCheckBox.Enabled = false;
                pauseSimulationCheckBox.Enabled = false;
                playSoundCheckBox.Enabled = false;
            }
            else if (viewModeRadioButton.Checked)
            {
                stepActiveGroupBox.Enabled = transitionEnabledGroupBox.Enabled = actionActiveGroupBox.Enabled = true;
                monitoringModeCheckBox.Enabled = true;
                // These lines apply the same rule as MonitoringModeCheckBox_CheckedChanged, so a
                // mode switch leaves the options in step with the checkbox. For example, with
                // monitoring unchecked, pause, sound and both failure color groups end up
                // disabled.
                pauseSimulationCheckBox.Enabled = monitoringModeCheckBox.Checked;
                playSoundCheckBox.Enabled = monitoringModeCheckBox.Checked;
                monitoringConditionFalseGroupBox.Enabled = actionFailedGroupBox.Enabled = monitoringModeCheckBox.Checked;

            }
            else if (controlModeRadioButton.Checked)
            {
                stepActiveGroupBox.Enabled = transitionEnabledGroupBox.Enabled = actionActiveGroupBox.Enabled = true;
                monitoringModeCheckBox.Enabled = true;
                pauseSimulationCheckBox.Enabled = monitoringModeCheckBox.Checked;
                playSoundCheckBox.Enabled = monitoringModeCheckBox.Checked;
                monitoringConditionFalseGroupBox.Enabled = actionFailedGroupBox.Enabled = monitoringModeCheckBox.Checked;
            }
        }
        /// <summary>
        /// This handler does not consult the mode. It only switches the failure-related options on
        /// or off to match the checkbox.
        /// </summary>
        private void MonitoringModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (monitoringModeCheckBox.Checked)
            {
                monitoringConditionFalseGroupBox.Enabled = actionFailedGroupBox.Enabled = true;
                pauseSimulationCheckBox.Enabled = true;
                playSoundCheckBox.Enabled = true;
            }
            else
            {
                monitoringConditionFalseGroupBox.Enabled = actionFailedGroupBox.Enabled = false;
                pauseSimulationCheckBox.Enabled = false;
                playSoundCheckBox.Enabled = false;
            }
        }

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not on finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// The three radio buttons share groupBox1, so WinForms makes them mutually exclusive. No
        /// mode is checked here, so every control starts enabled until a host checks one.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.actionFailedGroupBox = new System.Windows.Forms.GroupBox();
            this.actionFailedColorControl = new LineCtrls.ColorControl();
            this.playSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.monitoringConditionFalseGroupBox = new System.Windows.Forms.GroupBox();
            this.monitoringConditionFalseColorControl = new LineCtrls.ColorControl();
            this.viewModeRadioButton = new System.Windows.Forms.RadioButton();
            this.pauseSimulationCheckBox = new System.Windows.Forms.CheckBox();
            this.controlModeRadioButton = new System.Windows.Forms.RadioButton();
            this.monitoringModeCheckBox = new System.Windows.Forms.CheckBox();
            this.editModeRadioButton = new System.Windows.Forms.RadioButton();
            this.actionActiveColorControl = new LineCtrls.ColorControl();
            this.transitionEnabledColorControl = new LineCtrls.ColorControl();
            this.stepActiveColorControl = new LineCtrls.ColorControl();
            this.stepActiveGroupBox = new System.Windows.Forms.GroupBox();
            this.transitionEnabledGroupBox = new System.Windows.Forms.GroupBox();
            this.actionActiveGroupBox = new System.Windows.Forms.GroupBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.actionFailedGroupBox.SuspendLayout();
            this.monitoringConditionFalseGroupBox.SuspendLayout();
            this.stepActiveGroupBox.SuspendLayout();
            this.transitionEnabledGroupBox.SuspendLayout();
            this.actionActiveGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.actionFailedGroupBox);
            this.groupBox1.Controls.Add(this.monitoringConditionFalseGroupBox);
            this.groupBox1.Controls.Add(this.viewModeRadioButton);
            this.groupBox1.Controls.Add(this.controlModeRadioButton);
            this.groupBox1.Controls.Add(this.monitoringModeCheckBox);
            this.groupBox1.Controls.Add(this.editModeRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(362, 260);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~GrafcetMode";
            // 
            // actionFailedGroupBox
            // 
            this.actionFailedGroupBox.Controls.Add(this.actionFailedColorControl);
            this.actionFailedGroupBox.Controls.Add(this.playSoundCheckBox);
            this.actionFailedGroupBox.Controls.Add(this.pauseSimulationCheckBox);
            this.actionFailedGroupBox.Location = new System.Drawing.Point(24, 162);
            this.actionFailedGroupBox.Name = "actionFailedGroupBox";
            this.actionFailedGroupBox.Size = new System.Drawing.Size(332, 91);
            this.actionFailedGroupBox.TabIndex = 6;
            this.actionFailedGroupBox.TabStop = false;
            this.actionFailedGroupBox.Text = "~ColorCrafcetActionFailed";
            // 
            // actionFailedColorControl
            // 
            this.actionFailedColorControl.color = System.Drawing.Color.Black;
            this.actionFailedColorControl.Location = new System.Drawing.Point(6, 65);
            this.actionFailedColorControl.Name = "actionFailedColorControl";
            this.actionFailedColorControl.Size = new System.Drawing.Size(150, 21);
            this.actionFailedColorControl.TabIndex = 9;
            // 
            // playSoundCheckBox
            // 
            this.playSoundCheckBox.AutoSize = true;
            this.playSoundCheckBox.Location = new System.Drawing.Point(6, 42);
            this.playSoundCheckBox.Name = "playSoundCheckBox";
            this.playSoundCheckBox.Size = new System.Drawing.Size(247, 17);
            this.playSoundCheckBox.TabIndex = 6;
            this.playSoundCheckBox.Text = "~OptionPlaySoundOnFalseMonitoringCondition";
            this.playSoundCheckBox.UseVisualStyleBackColor = true;
            // 
            // monitoringConditionFalseGroupBox
            // 
            this.monitoringConditionFalseGroupBox.Controls.Add(this.monitoringConditionFalseColorControl);
            this.monitoringConditionFalseGroupBox.Location = new System.Drawing.Point(24, 111);
            this.monitoringConditionFalseGroupBox.Name = "monitoringConditionFalseGroupBox";
            this.monitoringConditionFalseGroupBox.Size = new System.Drawing.Size(332, 45);
            this.monitoringConditionFalseGroupBox.TabIndex = 5;
            this.monitoringConditionFalseGroupBox.TabStop = false;
            this.monitoringConditionFalseGroupBox.Text = "~ColorCrafcetActionMonitoringConditionIsFalse";
            // 
            // monitoringConditionFalseColorControl
            // 
            this.monitoringConditionFalseColorControl.color = System.Drawing.Color.Black;
            this.monitoringConditionFalseColorControl.Location = new System.Drawing.Point(6, 19);
            this.monitoringConditionFalseColorControl.Name = "monitoringConditionFalseColorControl";
            this.monitoringConditionFalseColorControl.Size = new System.Drawing.Size(150, 21);
            this.monitoringConditionFalseColorControl.TabIndex = 7;
            // 
            // viewModeRadioButton
            // 
            this.viewModeRadioButton.AutoSize = true;
            this.viewModeRadioButton.Location = new System.Drawing.Point(6, 42);
            this.viewModeRadioButton.Name = "viewModeRadioButton";
            this.viewModeRadioButton.Size = new System.Drawing.Size(148, 17);
            this.viewModeRadioButton.TabIndex = 1;
            this.viewModeRadioButton.TabStop = true;
            this.viewModeRadioButton.Text = "~OptionGrafcetViewMode";
            this.viewModeRadioButton.UseVisualStyleBackColor = true;
            this.viewModeRadioButton.CheckedChanged += new System.EventHandler(this.ModeRadioButton_CheckedChanged);
            // 
            // pauseSimulationCheckBox
            // 
            this.pauseSimulationCheckBox.AutoSize = true;
            this.pauseSimulationCheckBox.Location = new System.Drawing.Point(6, 19);
            this.pauseSimulationCheckBox.Name = "pauseSimulationCheckBox";
            this.pauseSimulationCheckBox.Size = new System.Drawing.Size(326, 17);
            this.pauseSimulationCheckBox.TabIndex = 5;
            this.pauseSimulationCheckBox.Text = "~OptionEnterSimulationPauseModeOnFalseMonitoringCondition";
            this.pauseSimulationCheckBox.UseVisualStyleBackColor = true;
            // 
            // controlModeRadioButton
            // 
            this.controlModeRadioButton.AutoSize = true;
            this.controlModeRadioButton.Location = new System.Drawing.Point(6, 65);
            this.controlModeRadioButton.Name = "controlModeRadioButton";
            this.controlModeRadioButton.Size = new System.Drawing.Size(158, 17);
            this.controlModeRadioButton.TabIndex = 2;
            this.controlModeRadioButton.TabStop = true;
            this.controlModeRadioButton.Text = "~OptionGrafcetControlMode";
            this.controlModeRadioButton.UseVisualStyleBackColor = true;
            this.controlModeRadioButton.CheckedChanged += new System.EventHandler(this.ModeRadioButton_CheckedChanged);
            // 
            // monitoringModeCheckBox
            // 
            this.monitoringModeCheckBox.AutoSize = true;
            this.monitoringModeCheckBox.Location = new System.Drawing.Point(6, 88);
            this.monitoringModeCheckBox.Name = "monitoringModeCheckBox";
            this.monitoringModeCheckBox.Size = new System.Drawing.Size(172, 17);
            this.monitoringModeCheckBox.TabIndex = 0;
            this.monitoringModeCheckBox.Text = "~OptionGracetMonitoringMode";
            this.monitoringModeCheckBox.CheckedChanged += new System.EventHandler(this.MonitoringModeCheckBox_CheckedChanged);
            // 
            // editModeRadioButton
            // 
            this.editModeRadioButton.AutoSize = true;
            this.editModeRadioButton.Location = new System.Drawing.Point(6, 19);
            this.editModeRadioButton.Name = "editModeRadioButton";
            this.editModeRadioButton.Size = new System.Drawing.Size(143, 17);
            this.editModeRadioButton.TabIndex = 0;
            this.editModeRadioButton.TabStop = true;
            this.editModeRadioButton.Text = "~OptionGrafcetEditMode";
            this.editModeRadioButton.UseVisualStyleBackColor = true;
            this.editModeRadioButton.CheckedChanged += new System.EventHandler(this.ModeRadioButton_CheckedChanged);
            // 
            // actionActiveColorControl
            // 
            this.actionActiveColorControl.color = System.Drawing.Color.Black;
            this.actionActiveColorControl.Location = new System.Drawing.Point(6, 19);
            this.actionActiveColorControl.Name = "actionActiveColorControl";
            this.actionActiveColorControl.Size = new System.Drawing.Size(150, 21);
            this.actionActiveColorControl.TabIndex = 11;
            // 
            // transitionEnabledColorControl
            // 
            this.transitionEnabledColorControl.color = System.Drawing.Color.Black;
            this.transitionEnabledColorControl.Location = new System.Drawing.Point(6, 19);
            this.transitionEnabledColorControl.Name = "transitionEnabledColorControl";
            this.transitionEnabledColorControl.Size = new System.Drawing.Size(150, 21);
            this.transitionEnabledColorControl.TabIndex = 5;
            // 
            // stepActiveColorControl
            // 
            this.stepActiveColorControl.color = System.Drawing.Color.Black;
            this.stepActiveColorControl.Location = new System.Drawing.Point(6, 19);
            this.stepActiveColorControl.Name = "stepActiveColorControl";
            this.stepActiveColorControl.Size = new System.Drawing.Size(150, 21);
            this.stepActiveColorControl.TabIndex = 3;
            // 
            // stepActiveGroupBox
            // 
            this.stepActiveGroupBox.Controls.Add(this.stepActiveColorControl);
            this.stepActiveGroupBox.Location = new System.Drawing.Point(368, 3);
            this.stepActiveGroupBox.Name = "stepActiveGroupBox";
            this.stepActiveGroupBox.Size = new System.Drawing.Size(162, 45);
            this.stepActiveGroupBox.TabIndex = 2;
            this.stepActiveGroupBox.TabStop = false;
            this.stepActiveGroupBox.Text = "~ColorCrafcetStepIsActive";
            // 
            // transitionEnabledGroupBox
            // 
            this.transitionEnabledGroupBox.Controls.Add(this.transitionEnabledColorControl);
            this.transitionEnabledGroupBox.Location = new System.Drawing.Point(368, 54);
            this.transitionEnabledGroupBox.Name = "transitionEnabledGroupBox";
            this.transitionEnabledGroupBox.Size = new System.Drawing.Size(162, 45);
            this.transitionEnabledGroupBox.TabIndex = 3;
            this.transitionEnabledGroupBox.TabStop = false;
            this.transitionEnabledGroupBox.Text = "~ColorCrafcetTransitionIsEnabled";
            // 
            // actionActiveGroupBox
            // 
            this.actionActiveGroupBox.Controls.Add(this.actionActiveColorControl);
            this.actionActiveGroupBox.Location = new System.Drawing.Point(368, 105);
            this.actionActiveGroupBox.Name = "actionActiveGroupBox";
            this.actionActiveGroupBox.Size = new System.Drawing.Size(162, 45);
            this.actionActiveGroupBox.TabIndex = 4;
            this.actionActiveGroupBox.TabStop = false;
            this.actionActiveGroupBox.Text = "~ColorCrafcetActionIsActive";
            // 
            // resetButton
            // 
            this.resetButton.Location = new System.Drawing.Point(428, 230);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(96, 23);
            this.resetButton.TabIndex = 5;
            this.resetButton.Text = "~ButtonReset";
            this.resetButton.UseVisualStyleBackColor = true;
            // 
            // MonitoringAndConfigurationCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.actionActiveGroupBox);
            this.Controls.Add(this.transitionEnabledGroupBox);
            this.Controls.Add(this.stepActiveGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "MonitoringAndConfigurationCtrl";
            this.Size = new System.Drawing.Size(532, 263);
            this.Load += new System.EventHandler(this.MonitoringAndConfigurationCtrl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.actionFailedGroupBox.ResumeLayout(false);
            this.actionFailedGroupBox.PerformLayout();
            this.monitoringConditionFalseGroupBox.ResumeLayout(false);
            this.stepActiveGroupBox.ResumeLayout(false);
            this.transitionEnabledGroupBox.ResumeLayout(false);
            this.actionActiveGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
