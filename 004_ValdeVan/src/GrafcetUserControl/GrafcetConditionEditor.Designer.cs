using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    partial class GrafcetConditionEditor
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(GrafcetConditionEditor));
            this.panelConditionEditor = new System.Windows.Forms.Panel();
            this.txtFormula = new System.Windows.Forms.TextBox();
            this.tlpFormulas = new System.Windows.Forms.TableLayoutPanel();
            this.ownerDrawButtonDelay = new OwnerDrawButton();
            this.ownerDrawButtonNot = new OwnerDrawButton();
            this.ownerDrawButtonOr = new OwnerDrawButton();
            this.ownerDrawButtonAnd = new OwnerDrawButton();
            this.ownerDrawButtonUp = new OwnerDrawButton();
            this.bBrowseVariable = new System.Windows.Forms.Button();
            this.ownerDrawButtonDown = new OwnerDrawButton();
            this.panelConditionEditor.SuspendLayout();
            this.tlpFormulas.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelConditionEditor
            // 
            this.panelConditionEditor.Controls.Add(this.txtFormula);
            this.panelConditionEditor.Controls.Add(this.tlpFormulas);
            this.panelConditionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConditionEditor.Location = new System.Drawing.Point(0, 0);
            this.panelConditionEditor.Margin = new System.Windows.Forms.Padding(2);
            this.panelConditionEditor.Name = "panelConditionEditor";
            this.panelConditionEditor.Size = new System.Drawing.Size(342, 75);
            this.panelConditionEditor.TabIndex = 10;
            // 
            // txtFormula
            // 
            this.txtFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormula.Location = new System.Drawing.Point(6, 48);
            this.txtFormula.Margin = new System.Windows.Forms.Padding(2);
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new System.Drawing.Size(330, 20);
            this.txtFormula.TabIndex = 7;
            this.txtFormula.TextChanged += new System.EventHandler(this.SilentlyTextChange);
            // 
            // tlpFormulas
            // 
            this.tlpFormulas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpFormulas.AutoSize = true;
            this.tlpFormulas.ColumnCount = 7;
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFormulas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFormulas.Controls.Add(this.ownerDrawButtonDelay, 6, 0);
            this.tlpFormulas.Controls.Add(this.ownerDrawButtonNot, 0, 0);
            this.tlpFormulas.Controls.Add(this.ownerDrawButtonOr, 4, 0);
            this.tlpFormulas.Controls.Add(this.ownerDrawButtonAnd, 3, 0);
            this.tlpFormulas.Controls.Add(this.ownerDrawButtonUp, 1, 0);
            this.tlpFormulas.Controls.Add(this.bBrowseVariable, 5, 0);
            this.tlpFormulas.Controls.Add(this.ownerDrawButtonDown, 2, 0);
            this.tlpFormulas.Location = new System.Drawing.Point(2, 2);
            this.tlpFormulas.Margin = new System.Windows.Forms.Padding(2);
            this.tlpFormulas.Name = "tlpFormulas";
            this.tlpFormulas.RowCount = 1;
            this.tlpFormulas.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFormulas.Size = new System.Drawing.Size(332, 42);
            this.tlpFormulas.TabIndex = 11;
            // 
            // ownerDrawButtonDelay
            // 
            this.ownerDrawButtonDelay.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ownerDrawButtonDelay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ownerDrawButtonDelay.BackgroundImage")));
            this.ownerDrawButtonDelay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ownerDrawButtonDelay.DrawText = OwnerDrawButtonText.Delay;
            this.ownerDrawButtonDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ownerDrawButtonDelay.Location = new System.Drawing.Point(284, 9);
            this.ownerDrawButtonDelay.Margin = new System.Windows.Forms.Padding(2);
            this.ownerDrawButtonDelay.Name = "ownerDrawButtonDelay";
            this.ownerDrawButtonDelay.Size = new System.Drawing.Size(45, 24);
            this.ownerDrawButtonDelay.TabIndex = 11;
            this.ownerDrawButtonDelay.UseVisualStyleBackColor = true;
            this.ownerDrawButtonDelay.Click += new System.EventHandler(this.ShowDelayDialog);
            // 
            // ownerDrawButtonNot
            // 
            this.ownerDrawButtonNot.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ownerDrawButtonNot.DrawText = OwnerDrawButtonText.Not;
            this.ownerDrawButtonNot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ownerDrawButtonNot.Location = new System.Drawing.Point(4, 9);
            this.ownerDrawButtonNot.Margin = new System.Windows.Forms.Padding(2);
            this.ownerDrawButtonNot.Name = "ownerDrawButtonNot";
            this.ownerDrawButtonNot.Size = new System.Drawing.Size(30, 24);
            this.ownerDrawButtonNot.TabIndex = 10;
            this.ownerDrawButtonNot.UseVisualStyleBackColor = true;
            this.ownerDrawButtonNot.Click += new System.EventHandler(this.AddNot);
            // 
            // ownerDrawButtonOr
            // 
            this.ownerDrawButtonOr.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ownerDrawButtonOr.DrawText = OwnerDrawButtonText.Or;
            this.ownerDrawButtonOr.Location = new System.Drawing.Point(160, 9);
            this.ownerDrawButtonOr.Margin = new System.Windows.Forms.Padding(2);
            this.ownerDrawButtonOr.Name = "ownerDrawButtonOr";
            this.ownerDrawButtonOr.Size = new System.Drawing.Size(30, 24);
            this.ownerDrawButtonOr.TabIndex = 12;
            this.ownerDrawButtonOr.UseVisualStyleBackColor = true;
            this.ownerDrawButtonOr.Click += new System.EventHandler(this.AddOr);
            // 
            // ownerDrawButtonAnd
            // 
            this.ownerDrawButtonAnd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ownerDrawButtonAnd.DrawText = OwnerDrawButtonText.And;
            this.ownerDrawButtonAnd.Location = new System.Drawing.Point(121, 9);
            this.ownerDrawButtonAnd.Margin = new System.Windows.Forms.Padding(2);
            this.ownerDrawButtonAnd.Name = "ownerDrawButtonAnd";
            this.ownerDrawButtonAnd.Size = new System.Drawing.Size(30, 24);
            this.ownerDrawButtonAnd.TabIndex = 11;
            this.ownerDrawButtonAnd.UseVisualStyleBackColor = true;
            this.ownerDrawButtonAnd.Click += new System.EventHandler(this.AddAnd);
            // 
            // ownerDrawButtonUp
            // 
            this.ownerDrawButtonUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ownerDrawButtonUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ownerDrawButtonUp.BackgroundImage")));
            this.ownerDrawButtonUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ownerDrawButtonUp.DrawText = OwnerDrawButtonText.Up;
            this.ownerDrawButtonUp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ownerDrawButtonUp.Location = new System.Drawing.Point(45, 9);
            this.ownerDrawButtonUp.Margin = new System.Windows.Forms.Padding(2);
            this.ownerDrawButtonUp.Name = "ownerDrawButtonUp";
            this.ownerDrawButtonUp.Size = new System.Drawing.Size(26, 24);
            this.ownerDrawButtonUp.TabIndex = 12;
            this.ownerDrawButtonUp.UseVisualStyleBackColor = true;
            this.ownerDrawButtonUp.Click += new System.EventHandler(this.AddRE);
            // 
            // bBrowseVariable
            // 
            this.bBrowseVariable.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.bBrowseVariable.Location = new System.Drawing.Point(197, 9);
            this.bBrowseVariable.Margin = new System.Windows.Forms.Padding(2);
            this.bBrowseVariable.Name = "bBrowseVariable";
            this.bBrowseVariable.Size = new System.Drawing.Size(82, 24);
            this.bBrowseVariable.TabIndex = 5;
            this.bBrowseVariable.Text = "~ButtonBrowseVariable";
            this.bBrowseVariable.UseVisualStyleBackColor = true;
            this.bBrowseVariable.Click += new System.EventHandler(this.BrowseVariable);
            // 
            // ownerDrawButtonDown
            // 
            this.ownerDrawButtonDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ownerDrawButtonDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ownerDrawButtonDown.BackgroundImage")));
            this.ownerDrawButtonDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ownerDrawButtonDown.DrawText = OwnerDrawButtonText.Down;
            this.ownerDrawButtonDown.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ownerDrawButtonDown.Location = new System.Drawing.Point(84, 9);
            this.ownerDrawButtonDown.Margin = new System.Windows.Forms.Padding(2);
            this.ownerDrawButtonDown.Name = "ownerDrawButtonDown";
            this.ownerDrawButtonDown.Size = new System.Drawing.Size(26, 24);
            this.ownerDrawButtonDown.TabIndex = 13;
            this.ownerDrawButtonDown.UseVisualStyleBackColor = true;
            this.ownerDrawButtonDown.Click += new System.EventHandler(this.AddFE);
            // 
            // GrafcetConditionEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panelConditionEditor);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GrafcetConditionEditor";
            this.Size = new System.Drawing.Size(342, 75);
            this.panelConditionEditor.ResumeLayout(false);
            this.panelConditionEditor.PerformLayout();
            this.tlpFormulas.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panelConditionEditor;
        private OwnerDrawButton ownerDrawButtonAnd;
        private OwnerDrawButton ownerDrawButtonOr;
        private OwnerDrawButton ownerDrawButtonNot;
        private Button bBrowseVariable;
        private TextBox txtFormula;
        private OwnerDrawButton ownerDrawButtonUp;
        private OwnerDrawButton ownerDrawButtonDown;
        private OwnerDrawButton ownerDrawButtonDelay;
        private TableLayoutPanel tlpFormulas;
    }
}
