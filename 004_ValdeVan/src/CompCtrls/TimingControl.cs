/*
 * Edits a component's on-time, off-time and repetition-time real parameters, and three flag bits
 * of its BITMASK parameter. Setup loads clones of the parameters into the editors and the bits
 * into the check boxes. GetValues writes the edited clones, the settings objects and a rebuilt
 * mask back to the component, so Setup must run first. The check boxes form a chain: clearing
 * on-time clears and disables off-time and repeat, and clearing off-time clears and disables
 * repeat. Each button raises ButtonClicked with its row's parameter and settings object.
 */
using System;
using System.Windows.Forms;

namespace CompCtrls {
    public class TimingControl : UserControl {

        /// <summary>
        /// Holds the parameter shown by the clicked row's editor and that row's settings object.
        /// </summary>
        public class ParameterButtonEventArgs : EventArgs {
            public GalriVia.FTKB.KBClass.FTParameterReal param;
            public GalriVia.FTKB.KBClass.FTParameter.ControllerBinding settings;
        }

        private System.ComponentModel.IContainer components;
        private _c5a_ onTimeEditor;
        private _c5a_ offTimeEditor;
        private _c5a_ repetitionEditor;
        private CheckBox onTimeCheckBox;
        private CheckBox offTimeCheckBox;
        private CheckBox repeatCheckBox;
        private Button button1;
        private Button button2;
        private Button button3;

        public event EventHandler<ParameterButtonEventArgs> ButtonClicked;
        /// <summary>
        /// One settings object per row, kept for the control's lifetime; these are the objects
        /// handed to ButtonClicked and stored on the component in GetValues.
        /// </summary>
        GalriVia.FTKB.KBClass.FTParameter.ControllerBinding onTimeSettings = new GalriVia.FTKB.KBClass.FTParameter.ControllerBinding();
        GalriVia.FTKB.KBClass.FTParameter.ControllerBinding offTimeSettings = new GalriVia.FTKB.KBClass.FTParameter.ControllerBinding();
        GalriVia.FTKB.KBClass.FTParameter.ControllerBinding repetitionSettings = new GalriVia.FTKB.KBClass.FTParameter.ControllerBinding();
        public TimingControl() {
            InitializeComponent();
        }
        public void Setup(GalriVia.FTComponent c) {
            try {
                // The editors get clones, so the component's parameters change only when GetValues
                // copies them back. An exception at any step skips every later step of Setup.
                onTimeEditor.Parameter = (GalriVia.FTKB.KBClass.FTParameterReal)c._f34d1_._f1641_("onTime").Clone();
                offTimeEditor.Parameter = (GalriVia.FTKB.KBClass.FTParameterReal)c._f34d1_._f1641_("offTime").Clone();
                repetitionEditor.Parameter = (GalriVia.FTKB.KBClass.FTParameterReal)c._f34d1_._f1641_("repetitionTime").Clone();
                button1.Text = onTimeEditor.Parameter._f66e_ + "...";
                button2.Text = offTimeEditor.Parameter._f66e_ + "...";
                button3.Text = repetitionEditor.Parameter._f66e_ + "...";
                int BITMASK;
                if (c._f34d1_.TryGetIntParameter("BITMASK", out BITMASK)) {
                    // Repeat is set first and on-time last so the chain handlers end in a
                    // consistent state; all boxes start checked, so only a cleared bit fires
                    // CheckedChanged. A mask of 5 (on-time and repeat) ends with only on-time
                    // checked, because clearing off-time also clears repeat.
                    repeatCheckBox.Checked = (BITMASK & 0x4) != 0;
                    offTimeCheckBox.Checked = (BITMASK & 0x2) != 0;
                    onTimeCheckBox.Checked = (BITMASK & 0x1) != 0;
                }
                // Each settings object starts from its parameter's display_name and is written to the
                // parameter's _f3dab_ in GetValues.
                onTimeSettings._f3dba_ = onTimeEditor.Parameter.display_name;
                offTimeSettings._f3dba_ = offTimeEditor.Parameter.display_name;
                repetitionSettings._f3dba_ = repetitionEditor.Parameter.display_name;
            }
            catch { }
        }
        public void GetValues(GalriVia.FTComponent c) {
            try {
                c._f34d1_._f1641_("onTime").SetValue(onTimeEditor.Parameter);
                c._f34d1_._f1641_("offTime").SetValue(offTimeEditor.Parameter);
                c._f34d1_._f1641_("repetitionTime").SetValue(repetitionEditor.Parameter);
                c._f34d1_._f1641_("onTime")._f3dab_ = onTimeSettings;
                c._f34d1_._f1641_("offTime")._f3dab_ = offTimeSettings;
                c._f34d1_._f1641_("repetitionTime")._f3dab_ = repetitionSettings;
                int BITMASK = 0;
                // Bits are 0x1 on-time, 0x2 off-time and 0x4 repeat, so all three checked gives 7
                // and on-time alone gives 1.
                if (onTimeCheckBox.Checked) BITMASK |= 0x1;
                if (offTimeCheckBox.Checked) BITMASK |= 0x2;
                if (repeatCheckBox.Checked) BITMASK |= 0x4;
                c._f34d1_.SetParameterValue("BITMASK", BITMASK);
            }
            catch { }
        }
        private void OnTimeCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Clearing offTimeCheckBox fires that box's own handler, which in turn clears repeat.
            // Re-checking enables only the off-time box, not its editor or repeat; those wait for
            // their own boxes to be ticked.
            if (!onTimeCheckBox.Checked) {
                onTimeEditor.Enabled = false;
                button1.Enabled = false;
                offTimeCheckBox.Checked = false;
                offTimeCheckBox.Enabled = false;
                repeatCheckBox.Checked = false;
                repeatCheckBox.Enabled = false;
            } else {
                onTimeEditor.Enabled = true;
                button1.Enabled = true;
                offTimeCheckBox.Enabled = true;
            }
        }
        private void OffTimeCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Re-checking enables the repeat box but leaves it unchecked, so the repetition editor
            // stays disabled until repeat is ticked as well.
            if (!offTimeCheckBox.Checked) {
                offTimeEditor.Enabled = false;
                button2.Enabled = false;
                repeatCheckBox.Checked = false;
                repeatCheckBox.Enabled = false;
            } else {
                offTimeEditor.Enabled = true;
                button2.Enabled = true;
                repeatCheckBox.Enabled = true;
            }
        }
        private void RepeatCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (!repeatCheckBox.Checked) {
                repetitionEditor.Enabled = false;
                button3.Enabled = false;
            } else {
                repetitionEditor.Enabled = true;
                button3.Enabled = true;
            }
        }
        private void Button1_Click(object sender, EventArgs e) {
            // Nothing is raised without a subscriber, and sender is the clicked button, not this
            // control.
            if (ButtonClicked != null) {
                ParameterButtonEventArgs data = new ParameterButtonEventArgs();
                data.param = onTimeEditor.Parameter;
                data.settings = onTimeSettings;
                ButtonClicked(sender, data);
            }
        }
        private void Button2_Click(object sender, EventArgs e) {
            if (ButtonClicked != null) {
                ParameterButtonEventArgs data = new ParameterButtonEventArgs();
                data.param = offTimeEditor.Parameter;
                data.settings = offTimeSettings;
                ButtonClicked(sender, data);
            }
        }
        private void Button3_Click(object sender, EventArgs e) {
            if (ButtonClicked != null) {
                ParameterButtonEventArgs data = new ParameterButtonEventArgs();
                data.param = repetitionEditor.Parameter;
                data.settings = repetitionSettings;
                ButtonClicked(sender, data);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three check boxes start checked, with editors and buttons enabled; Setup relies on
        /// this state, since it only has to clear bits.
        /// </summary>
        private void InitializeComponent() {
            this.onTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.offTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.repeatCheckBox = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.repetitionEditor = new _c5a_();
            this.offTimeEditor = new _c5a_();
            this.onTimeEditor = new _c5a_();
            this.SuspendLayout();
            // 
            // onTimeCheckBox
            // 
            this.onTimeCheckBox.AutoSize = true;
            this.onTimeCheckBox.Checked = true;
            this.onTimeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.onTimeCheckBox.Location = new System.Drawing.Point(27, 18);
            this.onTimeCheckBox.Name = "onTimeCheckBox";
            this.onTimeCheckBox.Size = new System.Drawing.Size(70, 17);
            this.onTimeCheckBox.TabIndex = 1;
            this.onTimeCheckBox.Text = "~OnTime";
            this.onTimeCheckBox.UseVisualStyleBackColor = true;
            this.onTimeCheckBox.CheckedChanged += new System.EventHandler(this.OnTimeCheckBox_CheckedChanged);
            // 
            // offTimeCheckBox
            // 
            this.offTimeCheckBox.AutoSize = true;
            this.offTimeCheckBox.Checked = true;
            this.offTimeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.offTimeCheckBox.Location = new System.Drawing.Point(27, 47);
            this.offTimeCheckBox.Name = "offTimeCheckBox";
            this.offTimeCheckBox.Size = new System.Drawing.Size(70, 17);
            this.offTimeCheckBox.TabIndex = 3;
            this.offTimeCheckBox.Text = "~OffTime";
            this.offTimeCheckBox.UseVisualStyleBackColor = true;
            this.offTimeCheckBox.CheckedChanged += new System.EventHandler(this.OffTimeCheckBox_CheckedChanged);
            // 
            // repeatCheckBox
            // 
            this.repeatCheckBox.AutoSize = true;
            this.repeatCheckBox.Checked = true;
            this.repeatCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.repeatCheckBox.Location = new System.Drawing.Point(27, 76);
            this.repeatCheckBox.Name = "repeatCheckBox";
            this.repeatCheckBox.Size = new System.Drawing.Size(137, 17);
            this.repeatCheckBox.TabIndex = 7;
            this.repeatCheckBox.Text = "~RepeatEverySeconds";
            this.repeatCheckBox.UseVisualStyleBackColor = true;
            this.repeatCheckBox.CheckedChanged += new System.EventHandler(this.RepeatCheckBox_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button1.Location = new System.Drawing.Point(409, 14);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button2.Location = new System.Drawing.Point(409, 43);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(87, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // button3
            // 
            this.button3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button3.Location = new System.Drawing.Point(409, 72);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(87, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // repetitionEditor
            // 
            this.repetitionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.repetitionEditor.AutoSize = true;
            this.repetitionEditor.Label = "";
            this.repetitionEditor._f901_ = false;
            this.repetitionEditor.Location = new System.Drawing.Point(41, 73);
            this.repetitionEditor.Margin = new System.Windows.Forms.Padding(0);
            this.repetitionEditor.Name = "repetitionEditor";
            this.repetitionEditor.Parameter = null;
            this.repetitionEditor.Size = new System.Drawing.Size(361, 24);
            this.repetitionEditor.TabIndex = 2;
            this.repetitionEditor._f903_ = true;
            this.repetitionEditor._f902_ = true;
            // 
            // offTimeEditor
            // 
            this.offTimeEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.offTimeEditor.AutoSize = true;
            this.offTimeEditor.Label = "";
            this.offTimeEditor._f901_ = false;
            this.offTimeEditor.Location = new System.Drawing.Point(41, 44);
            this.offTimeEditor.Margin = new System.Windows.Forms.Padding(0);
            this.offTimeEditor.Name = "offTimeEditor";
            this.offTimeEditor.Parameter = null;
            this.offTimeEditor.Size = new System.Drawing.Size(361, 24);
            this.offTimeEditor.TabIndex = 4;
            this.offTimeEditor._f903_ = true;
            this.offTimeEditor._f902_ = true;
            // 
            // onTimeEditor
            // 
            this.onTimeEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.onTimeEditor.AutoSize = true;
            this.onTimeEditor.Label = "";
            this.onTimeEditor._f901_ = false;
            this.onTimeEditor.Location = new System.Drawing.Point(41, 15);
            this.onTimeEditor.Margin = new System.Windows.Forms.Padding(0);
            this.onTimeEditor.Name = "onTimeEditor";
            this.onTimeEditor.Parameter = null;
            this.onTimeEditor.Size = new System.Drawing.Size(361, 24);
            this.onTimeEditor.TabIndex = 0;
            this.onTimeEditor._f903_ = true;
            this.onTimeEditor._f902_ = true;
            // 
            // TimingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.repeatCheckBox);
            this.Controls.Add(this.offTimeCheckBox);
            this.Controls.Add(this.onTimeCheckBox);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.repetitionEditor);
            this.Controls.Add(this.offTimeEditor);
            this.Controls.Add(this.onTimeEditor);
            this.Name = "TimingControl";
            this.Size = new System.Drawing.Size(515, 136);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
