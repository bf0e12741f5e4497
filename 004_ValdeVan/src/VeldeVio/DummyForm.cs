/*
 * An empty form with an 800x450 client area and no controls. Its constructor builds it through
 * InitializeComponent, and Dispose releases the components container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VeldeVio
{
    public class DummyForm : Form
    {
        private IContainer components;

        public DummyForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Text = @"DummyForm";
        }
    }
}
