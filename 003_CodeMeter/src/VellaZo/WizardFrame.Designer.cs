using System.ComponentModel;

namespace VellaZo
{
    partial class WizardFrame
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        public System.ComponentModel.BackgroundWorker findServersWorkerNonStatic;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardFrame));
            this.findServersWorkerNonStatic = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // findServersWorkerNonStatic
            // 
            this.findServersWorkerNonStatic.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FindServersWorker_DoWork);
            // 
            // WizardFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(784, 405);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "* Wizard Frame *";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.WizardFrame_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardFrame_FormClosing);
            this.Load += new System.EventHandler(this.WizardFrame_Load);
            this.VisibleChanged += new System.EventHandler(this.WizardFrame_VisibleChanged);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
