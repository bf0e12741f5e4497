namespace DsgnCtrl
{
    partial class DesignControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgvDesign;
        private System.Windows.Forms.CheckBox cbHideCommon;
        private System.Windows.Forms.CheckBox cbFrame;
        private System.Windows.Forms.DataGridViewComboBoxColumn colAspectAlt;
        private System.Windows.Forms.DataGridViewComboBoxColumn colNumberingAlt;
        private GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn colVariableAlt;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrefix;
        private System.Windows.Forms.DataGridViewComboBoxColumn colAspect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPostfix;
        private System.Windows.Forms.DataGridViewComboBoxColumn colNumbering;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn colVariable;
        private System.Windows.Forms.CheckBox cbSuppressPrefixPostfix;
        private System.Windows.Forms.CheckBox cbShortForm;
        private System.Windows.Forms.TextBox tbExample;
        private System.Windows.Forms.Label label1;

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
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            dgvDesign = new System.Windows.Forms.DataGridView();
            colPrefix = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colAspect = new System.Windows.Forms.DataGridViewComboBoxColumn();
            colPostfix = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colNumbering = new System.Windows.Forms.DataGridViewComboBoxColumn();
            colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colVariable = new GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn();
            cbHideCommon = new System.Windows.Forms.CheckBox();
            cbFrame = new System.Windows.Forms.CheckBox();
            colAspectAlt = new System.Windows.Forms.DataGridViewComboBoxColumn();
            colNumberingAlt = new System.Windows.Forms.DataGridViewComboBoxColumn();
            colVariableAlt = new GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn();
            cbSuppressPrefixPostfix = new System.Windows.Forms.CheckBox();
            cbShortForm = new System.Windows.Forms.CheckBox();
            tbExample = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)dgvDesign).BeginInit();
            SuspendLayout();
            // 
            // dgvDesign
            // 
            dgvDesign.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dgvDesign.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgvDesign.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvDesign.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { colPrefix, colAspect, colPostfix, colNumbering, colValue, colVariable });
            dgvDesign.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            dgvDesign.Location = new System.Drawing.Point(0, 0);
            dgvDesign.MultiSelect = false;
            dgvDesign.Name = "dgvDesign";
            dgvDesign.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvDesign.Size = new System.Drawing.Size(571, 229);
            dgvDesign.TabIndex = 0;
            dgvDesign.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(dgvDesign_CellValidating);
            dgvDesign.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(dgvDesign_DataError);
            dgvDesign.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dgvDesign_EditingControlShowing);
            dgvDesign.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(dgvDesign_RowsAdded);
            // 
            // colPrefix
            // 
            colPrefix.FillWeight = 50F;
            colPrefix.HeaderText = "Prefix";
            colPrefix.Name = "colPrefix";
            // 
            // colAspect
            // 
            colAspect.HeaderText = "Aspect";
            colAspect.Name = "colAspect";
            // 
            // colPostfix
            // 
            colPostfix.FillWeight = 50F;
            colPostfix.HeaderText = "Postfix";
            colPostfix.Name = "colPostfix";
            // 
            // colNumbering
            // 
            colNumbering.HeaderText = "Nummerierung";
            colNumbering.Name = "colNumbering";
            // 
            // colValue
            // 
            colValue.HeaderText = "Wert";
            colValue.Name = "colValue";
            colValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colVariable
            // 
            colVariable.FillWeight = 50F;
            colVariable.HeaderText = "Variabel";
            colVariable.Name = "colVariable";
            // 
            // cbHideCommon
            // 
            cbHideCommon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbHideCommon.AutoSize = true;
            cbHideCommon.Location = new System.Drawing.Point(3, 305);
            cbHideCommon.Name = "cbHideCommon";
            cbHideCommon.Size = new System.Drawing.Size(206, 17);
            cbHideCommon.TabIndex = 1;
            cbHideCommon.Text = "Gemeinsame Bestandteile ausblenden";
            cbHideCommon.UseVisualStyleBackColor = true;
            // 
            // cbFrame
            // 
            cbFrame.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbFrame.AutoSize = true;
            cbFrame.Location = new System.Drawing.Point(3, 351);
            cbFrame.Name = "cbFrame";
            cbFrame.Size = new System.Drawing.Size(154, 17);
            cbFrame.TabIndex = 2;
            cbFrame.Text = "Kennzeichnung Umrahmen";
            cbFrame.UseVisualStyleBackColor = true;
            // 
            // colAspectAlt
            // 
            colAspectAlt.HeaderText = "Aspect";
            colAspectAlt.Name = "colAspectAlt";
            colAspectAlt.Width = 117;
            // 
            // colNumberingAlt
            // 
            colNumberingAlt.HeaderText = "Nummerierung";
            colNumberingAlt.Name = "colNumberingAlt";
            colNumberingAlt.Width = 117;
            // 
            // colVariableAlt
            // 
            colVariableAlt.FillWeight = 50F;
            colVariableAlt.HeaderText = "Variabel";
            colVariableAlt.Name = "colVariableAlt";
            colVariableAlt.Width = 59;
            // 
            // cbSuppressPrefixPostfix
            // 
            cbSuppressPrefixPostfix.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbSuppressPrefixPostfix.AutoSize = true;
            cbSuppressPrefixPostfix.Location = new System.Drawing.Point(3, 282);
            cbSuppressPrefixPostfix.Name = "cbSuppressPrefixPostfix";
            cbSuppressPrefixPostfix.Size = new System.Drawing.Size(249, 17);
            cbSuppressPrefixPostfix.TabIndex = 3;
            cbSuppressPrefixPostfix.Text = "Prefix/Postfix bei fehlendem Wert unterdrücken";
            cbSuppressPrefixPostfix.UseVisualStyleBackColor = true;
            // 
            // cbShortForm
            // 
            cbShortForm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbShortForm.AutoSize = true;
            cbShortForm.Location = new System.Drawing.Point(3, 328);
            cbShortForm.Name = "cbShortForm";
            cbShortForm.Size = new System.Drawing.Size(127, 17);
            cbShortForm.TabIndex = 4;
            cbShortForm.Text = "Verkürzte Darstellung";
            cbShortForm.UseVisualStyleBackColor = true;
            // 
            // tbExample
            // 
            tbExample.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbExample.Location = new System.Drawing.Point(106, 246);
            tbExample.Name = "tbExample";
            tbExample.ReadOnly = true;
            tbExample.Size = new System.Drawing.Size(462, 20);
            tbExample.TabIndex = 5;
            tbExample.Text = "=AM1+UC2-AB3:4.6";
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 249);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(43, 13);
            label1.TabIndex = 6;
            label1.Text = "Beispiel";
            // 
            // DesignControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(tbExample);
            Controls.Add(cbShortForm);
            Controls.Add(cbSuppressPrefixPostfix);
            Controls.Add(cbFrame);
            Controls.Add(cbHideCommon);
            Controls.Add(dgvDesign);
            Name = "DesignControl";
            Size = new System.Drawing.Size(571, 372);
            Load += new System.EventHandler(DesignControl_Load);
            ((System.ComponentModel.ISupportInitialize)dgvDesign).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
