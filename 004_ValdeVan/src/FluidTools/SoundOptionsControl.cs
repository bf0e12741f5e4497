using System;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class SoundOptionsControl : UserControl
    {
        public SoundOptionsControl()
        {
            InitializeComponent();
            // The master box starts unchecked and its handler runs only on a change, so the group
            // must start disabled here.
            soundGroupBox.Enabled = false;
        }

        private void EnableSoundCheckedChanged(object sender, EventArgs e)
        {
            soundGroupBox.Enabled = enableSoundCheckBox.Checked;
        }

        // Checking one of the Option check boxes will check similar image button
        private void OptionCheckedChanged(object sender, EventArgs e)
        {
            // Setting a button raises ImageButtonCheckedChanged only if its value changes, and
            // that copies the same values back, so the handlers stop after one round. All other
            // pairs must already match.
            buzzerSoundButton.Checked = buzzerSoundCheckBox.Checked; // Buzzer Snd
            cylinderSoundButton.Checked = cylinderSoundCheckBox.Checked; // Cylinder Snd
            relaySoundButton.Checked = relaySoundCheckBox.Checked; // Relay Snd
            switchSoundButton.Checked = switchSoundCheckBox.Checked; // Switch Snd
            valveSoundButton.Checked = valveSoundCheckBox.Checked; // Valve Snd

        }

        // Hitting one of the image buttons will check similar Option check box
        private void ImageButtonCheckedChanged(object sender, EventArgs e)
        {
            buzzerSoundCheckBox.Checked = buzzerSoundButton.Checked; // Buzzer
            cylinderSoundCheckBox.Checked = cylinderSoundButton.Checked; // Cylinder
            relaySoundCheckBox.Checked = relaySoundButton.Checked; // Relay 
            switchSoundCheckBox.Checked = switchSoundButton.Checked; // Switch
            valveSoundCheckBox.Checked = valveSoundButton.Checked; // Valve
        }

    }
}
