/*
 * Shows the drawing layers in a checked list and, on OK, writes each item's checked state back
 * into the layer array given to the constructor. That array is the caller's own, so the caller
 * sees the result. A page-settings checkbox locks the layer controls and mirrors its state into
 * ApplyPageSettings. Both help routes open the same help topic.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace PrintDialogs
{
    public partial class DrawingLayersDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Item i matches layers[i] because the constructor adds the items in array order. Cancel
        /// never runs this, so the array stays unchanged.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < layers.Length; ++i)
            {
                layers[i].active = checkedListBoxDrawingLayers.GetItemChecked(i);
            }
        }

        private void buttonSelectAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < checkedListBoxDrawingLayers.Items.Count; ++i)
            {
                checkedListBoxDrawingLayers.SetItemChecked(i, true);
            }
        }

        private void buttonInvertSelection_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < checkedListBoxDrawingLayers.Items.Count; ++i)
            {
                checkedListBoxDrawingLayers.SetItemChecked(i, !checkedListBoxDrawingLayers.GetItemChecked(i));
            }
        }

        /// <summary>
        /// The constructor sets Checked to true when no print page settings exist, which raises
        /// this handler and starts the dialog with the layer controls disabled. When Checked stays
        /// false, no event fires and the defaults already agree.
        /// </summary>
        private void checkBoxApplyPageSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxApplyPageSettings.Checked)
            {
                checkedListBoxDrawingLayers.Enabled = false;
                buttonInvertSelection.Enabled = false;
                buttonSelectAll.Enabled = false;
            }
            else
            {
                checkedListBoxDrawingLayers.Enabled = true;
                buttonInvertSelection.Enabled = true;
                buttonSelectAll.Enabled = true;
            }
            ApplyPageSettings = checkBoxApplyPageSettings.Checked;
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dialog-print");
        }

        /// <summary>
        /// Cancelling stops the default help behaviour, so the help request opens the same topic as
        /// the Help button.
        /// </summary>
        private void helpButton_Clicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new System.EventArgs());
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            checkedListBoxDrawingLayers = new System.Windows.Forms.CheckedListBox();
            buttonHelp = new System.Windows.Forms.Button();
            ButtonCancel = new System.Windows.Forms.Button();
            ButtonOK = new System.Windows.Forms.Button();
            buttonInvertSelection = new System.Windows.Forms.Button();
            buttonSelectAll = new System.Windows.Forms.Button();
            checkBoxApplyPageSettings = new System.Windows.Forms.CheckBox();
            SuspendLayout();
            // 
            // checkedListBoxDrawingLayers
            // 
            checkedListBoxDrawingLayers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            checkedListBoxDrawingLayers.CheckOnClick = true;
            checkedListBoxDrawingLayers.FormattingEnabled = true;
            checkedListBoxDrawingLayers.HorizontalScrollbar = true;
            checkedListBoxDrawingLayers.Location = new System.Drawing.Point(12, 42);
            checkedListBoxDrawingLayers.Name = "checkedListBoxDrawingLayers";
            checkedListBoxDrawingLayers.Size = new System.Drawing.Size(410, 274);
            checkedListBoxDrawingLayers.TabIndex = 0;
            // 
            // buttonHelp
            // 
            buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonHelp.Location = new System.Drawing.Point(347, 377);
            buttonHelp.Name = "buttonHelp";
            buttonHelp.Size = new System.Drawing.Size(75, 23);
            buttonHelp.TabIndex = 3;
            buttonHelp.Text = "~ButtonHelp";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += buttonHelp_Click;
            // 
            // buttonCancel
            // 
            ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ButtonCancel.Location = new System.Drawing.Point(266, 377);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new System.Drawing.Size(75, 23);
            ButtonCancel.TabIndex = 2;
            ButtonCancel.Text = "~ButtonCancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            ButtonOK.Location = new System.Drawing.Point(185, 377);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new System.Drawing.Size(75, 23);
            ButtonOK.TabIndex = 1;
            ButtonOK.Text = "~ButtonOK";
            ButtonOK.UseVisualStyleBackColor = true;
            ButtonOK.Click += buttonOK_Click;
            // 
            // buttonInvertSelection
            // 
            buttonInvertSelection.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonInvertSelection.Location = new System.Drawing.Point(278, 335);
            buttonInvertSelection.Name = "buttonInvertSelection";
            buttonInvertSelection.Size = new System.Drawing.Size(144, 23);
            buttonInvertSelection.TabIndex = 5;
            buttonInvertSelection.Text = "~ButtonInvertSelection";
            buttonInvertSelection.UseVisualStyleBackColor = true;
            buttonInvertSelection.Click += buttonInvertSelection_Click;
            // 
            // buttonSelectAll
            // 
            buttonSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonSelectAll.Location = new System.Drawing.Point(128, 335);
            buttonSelectAll.Name = "buttonSelectAll";
            buttonSelectAll.Size = new System.Drawing.Size(144, 23);
            buttonSelectAll.TabIndex = 4;
            buttonSelectAll.Text = "~ButtonSelectAll";
            buttonSelectAll.UseVisualStyleBackColor = true;
            buttonSelectAll.Click += buttonSelectAll_Click;
            // 
            // checkBoxApplyPageSettings
            // 
            checkBoxApplyPageSettings.AutoSize = true;
            checkBoxApplyPageSettings.Location = new System.Drawing.Point(12, 12);
            checkBoxApplyPageSettings.Name = "checkBoxApplyPageSettings";
            checkBoxApplyPageSettings.Size = new System.Drawing.Size(153, 17);
            checkBoxApplyPageSettings.TabIndex = 6;
            checkBoxApplyPageSettings.Text = "~OptionApplyPageSettings";
            checkBoxApplyPageSettings.UseVisualStyleBackColor = true;
            checkBoxApplyPageSettings.CheckedChanged += checkBoxApplyPageSettings_CheckedChanged;
            // 
            // DrawingLayersDialog
            // 
            AcceptButton = ButtonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = ButtonCancel;
            ClientSize = new System.Drawing.Size(434, 412);
            Controls.Add(checkBoxApplyPageSettings);
            Controls.Add(buttonInvertSelection);
            Controls.Add(buttonSelectAll);
            Controls.Add(buttonHelp);
            Controls.Add(ButtonCancel);
            Controls.Add(ButtonOK);
            Controls.Add(checkedListBoxDrawingLayers);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(400, 300);
            Name = "DrawingLayersDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "~TitleDrawingLayers";
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        private System.Windows.Forms.CheckedListBox checkedListBoxDrawingLayers;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button buttonInvertSelection;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.CheckBox checkBoxApplyPageSettings;
    }
}
