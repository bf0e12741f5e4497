/*
 * Hosts a diagram canvas with time and voltage parameter rows; ticking the loop box redraws the
 * diagram's image sections.
 */
using System;
using System.Windows.Forms;


namespace CompCtrls
{
    public partial class SignalEditorControl : UserControl
    {
        public SignalEditorControl()
        {
            InitializeComponent();
        }

        private void loopCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            diagram.UpdateImageSections();
        }
    }
}
