namespace FluidTools
{
    partial class SoundOptionsControl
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
            this.soundGroupBox = new System.Windows.Forms.GroupBox();
            this.buzzerSoundButton = new System.Windows.Forms.CheckBox();
            this.buzzerSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.cylinderSoundButton = new System.Windows.Forms.CheckBox();
            this.cylinderSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.valveSoundButton = new System.Windows.Forms.CheckBox();
            this.valveSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.relaySoundButton = new System.Windows.Forms.CheckBox();
            this.relaySoundCheckBox = new System.Windows.Forms.CheckBox();
            this.switchSoundButton = new System.Windows.Forms.CheckBox();
            this.switchSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.enableSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.soundGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // soundGroupBox
            // 
            this.soundGroupBox.Controls.Add(this.buzzerSoundButton);
            this.soundGroupBox.Controls.Add(this.buzzerSoundCheckBox);
            this.soundGroupBox.Controls.Add(this.cylinderSoundButton);
            this.soundGroupBox.Controls.Add(this.cylinderSoundCheckBox);
            this.soundGroupBox.Controls.Add(this.valveSoundButton);
            this.soundGroupBox.Controls.Add(this.valveSoundCheckBox);
            this.soundGroupBox.Controls.Add(this.relaySoundButton);
            this.soundGroupBox.Controls.Add(this.relaySoundCheckBox);
            this.soundGroupBox.Controls.Add(this.switchSoundButton);
            this.soundGroupBox.Controls.Add(this.switchSoundCheckBox);
            this.soundGroupBox.Location = new System.Drawing.Point(3, 26);
            this.soundGroupBox.Name = "soundGroupBox";
            this.soundGroupBox.Size = new System.Drawing.Size(322, 216);
            this.soundGroupBox.TabIndex = 0;
            this.soundGroupBox.TabStop = false;
            // 
            // buzzerSoundButton
            // 
            this.buzzerSoundButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.buzzerSoundButton.AutoSize = true;
            this.buzzerSoundButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buzzerSoundButton.Image = global::FluidTools.Properties.Resources.snd_buz;
            this.buzzerSoundButton.Location = new System.Drawing.Point(6, 175);
            this.buzzerSoundButton.Name = "buzzerSoundButton";
            this.buzzerSoundButton.Size = new System.Drawing.Size(64, 33);
            this.buzzerSoundButton.TabIndex = 10;
            this.buzzerSoundButton.UseVisualStyleBackColor = true;
            this.buzzerSoundButton.CheckedChanged += new System.EventHandler(this.ImageButtonCheckedChanged);
            // 
            // buzzerSoundCheckBox
            // 
            this.buzzerSoundCheckBox.AutoSize = true;
            this.buzzerSoundCheckBox.Location = new System.Drawing.Point(76, 184);
            this.buzzerSoundCheckBox.Name = "buzzerSoundCheckBox";
            this.buzzerSoundCheckBox.Size = new System.Drawing.Size(127, 17);
            this.buzzerSoundCheckBox.TabIndex = 9;
            this.buzzerSoundCheckBox.Text = "~OptionSoundBuzzer";
            this.buzzerSoundCheckBox.UseVisualStyleBackColor = true;
            this.buzzerSoundCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckedChanged);
            // 
            // cylinderSoundButton
            // 
            this.cylinderSoundButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.cylinderSoundButton.AutoSize = true;
            this.cylinderSoundButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cylinderSoundButton.Image = global::FluidTools.Properties.Resources.snd_cyl;
            this.cylinderSoundButton.Location = new System.Drawing.Point(6, 136);
            this.cylinderSoundButton.Name = "cylinderSoundButton";
            this.cylinderSoundButton.Size = new System.Drawing.Size(64, 33);
            this.cylinderSoundButton.TabIndex = 8;
            this.cylinderSoundButton.UseVisualStyleBackColor = true;
            this.cylinderSoundButton.CheckedChanged += new System.EventHandler(this.ImageButtonCheckedChanged);
            // 
            // cylinderSoundCheckBox
            // 
            this.cylinderSoundCheckBox.AutoSize = true;
            this.cylinderSoundCheckBox.Location = new System.Drawing.Point(76, 145);
            this.cylinderSoundCheckBox.Name = "cylinderSoundCheckBox";
            this.cylinderSoundCheckBox.Size = new System.Drawing.Size(132, 17);
            this.cylinderSoundCheckBox.TabIndex = 7;
            this.cylinderSoundCheckBox.Text = "~OptionSoundCylinder";
            this.cylinderSoundCheckBox.UseVisualStyleBackColor = true;
            this.cylinderSoundCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckedChanged);
            // 
            // valveSoundButton
            // 
            this.valveSoundButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.valveSoundButton.AutoSize = true;
            this.valveSoundButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.valveSoundButton.Image = global::FluidTools.Properties.Resources.snd_val;
            this.valveSoundButton.Location = new System.Drawing.Point(6, 97);
            this.valveSoundButton.Name = "valveSoundButton";
            this.valveSoundButton.Size = new System.Drawing.Size(64, 33);
            this.valveSoundButton.TabIndex = 6;
            this.valveSoundButton.UseVisualStyleBackColor = true;
            this.valveSoundButton.CheckedChanged += new System.EventHandler(this.ImageButtonCheckedChanged);
            // 
            // valveSoundCheckBox
            // 
            this.valveSoundCheckBox.AutoSize = true;
            this.valveSoundCheckBox.Location = new System.Drawing.Point(76, 106);
            this.valveSoundCheckBox.Name = "valveSoundCheckBox";
            this.valveSoundCheckBox.Size = new System.Drawing.Size(122, 17);
            this.valveSoundCheckBox.TabIndex = 5;
            this.valveSoundCheckBox.Text = "~OptionSoundValve";
            this.valveSoundCheckBox.UseVisualStyleBackColor = true;
            this.valveSoundCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckedChanged);
            // 
            // relaySoundButton
            // 
            this.relaySoundButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.relaySoundButton.AutoSize = true;
            this.relaySoundButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.relaySoundButton.Image = global::FluidTools.Properties.Resources.snd_rel;
            this.relaySoundButton.Location = new System.Drawing.Point(6, 58);
            this.relaySoundButton.Name = "relaySoundButton";
            this.relaySoundButton.Size = new System.Drawing.Size(64, 33);
            this.relaySoundButton.TabIndex = 4;
            this.relaySoundButton.UseVisualStyleBackColor = true;
            this.relaySoundButton.CheckedChanged += new System.EventHandler(this.ImageButtonCheckedChanged);
            // 
            // relaySoundCheckBox
            // 
            this.relaySoundCheckBox.AutoSize = true;
            this.relaySoundCheckBox.Location = new System.Drawing.Point(76, 67);
            this.relaySoundCheckBox.Name = "relaySoundCheckBox";
            this.relaySoundCheckBox.Size = new System.Drawing.Size(122, 17);
            this.relaySoundCheckBox.TabIndex = 3;
            this.relaySoundCheckBox.Text = "~OptionSoundRelay";
            this.relaySoundCheckBox.UseVisualStyleBackColor = true;
            this.relaySoundCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckedChanged);
            // 
            // switchSoundButton
            // 
            this.switchSoundButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.switchSoundButton.AutoSize = true;
            this.switchSoundButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.switchSoundButton.Image = global::FluidTools.Properties.Resources.snd_sw;
            this.switchSoundButton.Location = new System.Drawing.Point(6, 19);
            this.switchSoundButton.Name = "switchSoundButton";
            this.switchSoundButton.Size = new System.Drawing.Size(64, 33);
            this.switchSoundButton.TabIndex = 2;
            this.switchSoundButton.UseVisualStyleBackColor = true;
            this.switchSoundButton.CheckedChanged += new System.EventHandler(this.ImageButtonCheckedChanged);
            // 
            // switchSoundCheckBox
            // 
            this.switchSoundCheckBox.AutoSize = true;
            this.switchSoundCheckBox.Location = new System.Drawing.Point(76, 28);
            this.switchSoundCheckBox.Name = "switchSoundCheckBox";
            this.switchSoundCheckBox.Size = new System.Drawing.Size(175, 17);
            this.switchSoundCheckBox.TabIndex = 0;
            this.switchSoundCheckBox.Text = "~OptionSoundSwitchOrContact";
            this.switchSoundCheckBox.UseVisualStyleBackColor = true;
            this.switchSoundCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckedChanged);
            // 
            // enableSoundCheckBox
            // 
            this.enableSoundCheckBox.AutoSize = true;
            this.enableSoundCheckBox.Location = new System.Drawing.Point(9, 3);
            this.enableSoundCheckBox.Name = "enableSoundCheckBox";
            this.enableSoundCheckBox.Size = new System.Drawing.Size(128, 17);
            this.enableSoundCheckBox.TabIndex = 11;
            this.enableSoundCheckBox.Text = "~OptionEnableSound";
            this.enableSoundCheckBox.UseVisualStyleBackColor = true;
            this.enableSoundCheckBox.CheckedChanged += new System.EventHandler(this.EnableSoundCheckedChanged);
            // 
            // SoundOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.enableSoundCheckBox);
            this.Controls.Add(this.soundGroupBox);
            this.Name = "SoundOptionsControl";
            this.Size = new System.Drawing.Size(325, 252);
            this.soundGroupBox.ResumeLayout(false);
            this.soundGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox soundGroupBox;
        private System.Windows.Forms.CheckBox switchSoundButton;
        private System.Windows.Forms.CheckBox buzzerSoundButton;
        private System.Windows.Forms.CheckBox cylinderSoundButton;
        private System.Windows.Forms.CheckBox valveSoundButton;
        private System.Windows.Forms.CheckBox relaySoundButton;
        public System.Windows.Forms.CheckBox switchSoundCheckBox;
        public System.Windows.Forms.CheckBox buzzerSoundCheckBox;
        public System.Windows.Forms.CheckBox cylinderSoundCheckBox;
        public System.Windows.Forms.CheckBox valveSoundCheckBox;
        public System.Windows.Forms.CheckBox relaySoundCheckBox;
        public System.Windows.Forms.CheckBox enableSoundCheckBox;
    }
}
