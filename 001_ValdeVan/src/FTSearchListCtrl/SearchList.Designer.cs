using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace FTSearchListCtrl
{
    partial class SearchList
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSelect;
        private SearchListForFTDB searchListCtrl;
        private Button buttonEditTB;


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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.searchListCtrl = new SearchListForFTDB();
            this.buttonEditTB = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(276, 346);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(195, 346);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSelect.Location = new System.Drawing.Point(104, 346);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(85, 23);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "~ButtonSelect";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // searchListCtrl
            // 
            this.searchListCtrl.Anchor = ((AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchListCtrl.BackColor = System.Drawing.Color.Transparent;
            this.searchListCtrl.ColHeaderBackColor = System.Drawing.SystemColors.Control;
            this.searchListCtrl.ColTitles = null;
            this.searchListCtrl.Error = null;
            this.searchListCtrl.Location = new System.Drawing.Point(0, 0);
            this.searchListCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.searchListCtrl.MinimumSize = new System.Drawing.Size(10, 10);
            this.searchListCtrl.MultiSelect = false;
            this.searchListCtrl.Name = "searchListCtrl";
            this.searchListCtrl.readOnly = true;
            this.searchListCtrl.ShowingSearchOptions = false;
            this.searchListCtrl.Size = new System.Drawing.Size(363, 314);
            this.searchListCtrl.TabIndex = 0;
            this.searchListCtrl.LabelTitle = "Type in your search:";
            this.searchListCtrl.AutoHideOptionsAndFilterLabels = true;
            this.searchListCtrl.ShowOptionsHidden = true;
            // 
            // buttonEditTB
            // 
            this.buttonEditTB.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEditTB.Location = new System.Drawing.Point(12, 317);
            this.buttonEditTB.Name = "buttonEditTB";
            this.buttonEditTB.Size = new System.Drawing.Size(258, 23);
            this.buttonEditTB.TabIndex = 4;
            this.buttonEditTB.Text = "~ButtonEditTranslationTable";
            this.buttonEditTB.UseVisualStyleBackColor = true;
            this.buttonEditTB.Click += new System.EventHandler(this.buttonEditTB_Click);
            // 
            // SearchList
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(363, 381);
            this.Controls.Add(this.buttonEditTB);
            this.Controls.Add(this.searchListCtrl);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelect);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 300);
            this.Name = "SearchList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~LabelTranslationTable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchList_FormClosing);
            this.Load += new System.EventHandler(this.SearchList_Load);
            this.Resize += new System.EventHandler(this.SearchList_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
