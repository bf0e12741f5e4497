/*
 * Empty 800 by 450 Windows Forms window titled DummyForm, holding only the designer-style setup
 * and disposal of its component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VeldeVio {
    public class DummyForm : Form {
        private IContainer components = null;

        public DummyForm() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = (IContainer)new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Text = "DummyForm";
        }
    }
}
