using System.Windows.Forms;

namespace GrafcetUserControl
{
    /// <summary>
    /// Stellt ein Fenster dar das eine Liste anzeigt, die man selektieren
    /// kann um den ausgewählten Wert zurückzugeben.
    /// </summary>
    partial class GrafcetListWindow
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox variableListBox;
        private Button cancelButton;
        private Button applyButton;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Designerunterstützung - Ändern Sie nicht die Inhalte
        /// dieser Methode mit dem Quelltext-Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.variableListBox = new System.Windows.Forms.ListBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // variableListBox
            // 
            this.variableListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.variableListBox.FormattingEnabled = true;
            this.variableListBox.Location = new System.Drawing.Point(12, 12);
            this.variableListBox.Name = "variableListBox";
            this.variableListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.variableListBox.Size = new System.Drawing.Size(335, 225);
            this.variableListBox.TabIndex = 0;
            this.variableListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.variableListBox_MouseDoubleClick);
            this.variableListBox.SelectedIndexChanged += new System.EventHandler(this.variableListBox_SelectedIndexChanged);
            this.variableListBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.variableListBox_Format);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(272, 246);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "~ButtonCancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Enabled = false;
            this.applyButton.Location = new System.Drawing.Point(176, 246);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(90, 23);
            this.applyButton.TabIndex = 2;
            this.applyButton.Text = "~ButtonApply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // GrafcetListWindow
            // 
            this.AcceptButton = this.applyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(359, 278);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.variableListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(150, 150);
            this.Name = "GrafcetListWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "~GrafcetListWindow";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
