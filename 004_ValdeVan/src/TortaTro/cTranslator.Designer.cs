using System.Windows.Forms;
using System.Drawing;

namespace TortaTro
{
    public partial class cTranslator : Form
    {

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // cTranslator
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "cTranslator";
            this.ResumeLayout(false);
        }
    }
}
