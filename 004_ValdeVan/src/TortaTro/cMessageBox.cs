/*
 * Small fixed dialog that shows a caption and two message lines exactly as given, without
 * translation; OK closes it.
 */
using System;
using System.Windows.Forms;

namespace TortaTro
{
    public partial class cMessageBox : Form
    {
        public cMessageBox(string formText, string msg1, string msg2)
        {
            InitializeComponent();

            this.Text = formText;
            lblMsg1.Text = msg1;
            lblMsg2.Text = msg2;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
