/*
 * Wraps a StaticPosNoControl in a modal form and decides how the form closes. The control holds
 * the provider, the root object and the edited numbers, and the dialog's properties read them back
 * from it. The constructor runs in a fixed order: designer layout, help button replacement,
 * translation, then handing the provider and root object to the control. OK and the insert-report
 * button share one closing path, which may warn about effective project changes before setting
 * DialogResult.OK. Cancel and Escape close without that prompt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GalriVia;

using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
    /// <summary>
    /// Modal editor for fixed position numbers. The provider and root object live on posNoControl,
    /// and the properties below read them back from it.
    /// </summary>
    public partial class StaticPosNoDialog : Form
    {
        private System.ComponentModel.IContainer components;

        #region WinDesigner

        /// <summary>
        /// posNoControl holds all editing state. Apart from the two flags below, the dialog keeps
        /// none of its own.
        /// </summary>
        private StaticPosNoControl posNoControl;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonHelp;
        private Button buttonInsertPosNoReport;

        #endregion

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider PosNoProvider
        {
            get
            {
                return posNoControl.Provider;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ValdeVan.FluidTools.FlexList.Base.IFlexListObject RootObject
        {
            get
            {
                return posNoControl.RootObject;
            }
        }

        /// <summary>
        /// Set only by the insert-report button, and never reset. Callers read it after the dialog
        /// closes with OK.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InsertPosNoReport
        {
            get;
            private set;
        }

        /// <summary>
        /// Read only in Load. It must be set before the dialog is shown, because the button starts
        /// disabled in the designer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EnableInsertPosNoReport
        {
            get;
            set;
        }

        /// <summary>
        /// When there are changes, buttonOK_Click reads EvaluatePosNo from the provider given here,
        /// as returned by posNoControl.Provider.
        /// </summary>
        public StaticPosNoDialog(ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider posNoProvider, ValdeVan.FluidTools.FlexList.Base.IFlexListObject rootObject)
        {
            InitializeComponent();

            // Whatever ReplaceHelpButton does to the layout, the insert-report button is put back
            // at its designer location saved here.
            var location = buttonInsertPosNoReport.Location;
            ReplaceHelpButton();
            buttonInsertPosNoReport.Location = location;

            // Runs after InitializeComponent, so the "~" keyed texts set by the designer are in
            // place when controls are translated.
            SharedResources.TranslateControls(this);

            posNoControl.Provider = posNoProvider;
            posNoControl.RootObject = rootObject;
        }

        /// <summary>
        /// The designer attaches no Click handler to buttonHelp, so buttonHelp_Click is wired here
        /// through SharedResources.
        /// </summary>
        private void ReplaceHelpButton()
        {
            SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);
        }
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            #region closing warning & project changes

            // The prompt appears only when there are effective changes and PosNoProvider.EvaluatePosNo
            // is false. Cancel keeps the dialog open. Yes calls ClearEffectiveProjectChanges and then closes with OK.
            // No closes with OK without calling it. No is the default button.
            if (GetEffectiveProjectChanges().Count > 0 && !PosNoProvider.EvaluatePosNo)
            {
                // The caption reuses the form's Text, which the constructor has already translated
                // from its "~" key.
                var result = System.Windows.Forms.MessageBox.Show(SharedResources.TransProg("~QuestionDiscardChanges?"), Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    posNoControl.ClearEffectiveProjectChanges();
                }
            }

            #endregion

            // Assigning DialogResult closes the modal form.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without the changes prompt. posNoControl.ClearEffectiveProjectChanges is not
            // called on this path.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void buttonInsertPosNoReport_Click(object sender, EventArgs e)
        {
            // Set before the OK path runs. If the prompt is cancelled, the dialog stays open with
            // the flag still true.
            InsertPosNoReport = true;
            // buttonOK_Click does not read its arguments, so null is passed for both.
            buttonOK_Click(null, null);
        }

        private void StaticPosNoDialog_Load(object sender, EventArgs e)
        {
            try
            {
                if (EnableInsertPosNoReport)
                {
                    // Nothing in this form disables the button again, so false leaves the designer
                    // default of disabled.
                    buttonInsertPosNoReport.Enabled = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help topic key is fixed for this dialog.
                SharedResources.OpenHelp(this, "static-position-numbers");
            }
            catch (Exception ex)
            {
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape without modifiers closes the form directly and skips the changes prompt.
            // Close on a modal form yields DialogResult.Cancel.
            if (Control.ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            // Other keys, including Escape pressed with a modifier, get the default dialog-key
            // handling.
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The result is keyed by long, and each value is a list of PosNoAttribute entries.
        /// buttonOK_Click uses only its Count, so one key is enough to raise the prompt.
        /// </summary>
        public Dictionary<long, List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute>> GetEffectiveProjectChanges()
        {
            return posNoControl.GetEffectiveProjectChanges();
        }

        /// <summary>
        /// Control.Dispose in the base class also disposes the child controls, including
        /// posNoControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "~" texts are resource keys that TranslateControls replaces after this runs.
        /// posNoControl is anchored on all four sides, so it grows with the form, while its
        /// MinimumSize keeps it from shrinking below 514×256. The OK, Cancel and Help buttons stay
        /// bottom-right and the insert-report button stays bottom-left. Tab order runs from the
        /// control (0) through OK, Cancel and Help to the insert-report button (4).
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonInsertPosNoReport = new System.Windows.Forms.Button();
            this.posNoControl = new ValdeVan.FluidTools.FlexList.Controls.StaticPosNo.StaticPosNoControl();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(704, 525);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(785, 525);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(866, 525);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            // 
            // buttonInsertPosNoReport
            // 
            this.buttonInsertPosNoReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInsertPosNoReport.Enabled = false;
            this.buttonInsertPosNoReport.Location = new System.Drawing.Point(13, 525);
            this.buttonInsertPosNoReport.Name = "buttonInsertPosNoReport";
            this.buttonInsertPosNoReport.Size = new System.Drawing.Size(223, 23);
            this.buttonInsertPosNoReport.TabIndex = 4;
            this.buttonInsertPosNoReport.Text = "~ButtonInsertPosNoReport";
            this.buttonInsertPosNoReport.UseVisualStyleBackColor = true;
            this.buttonInsertPosNoReport.Click += new System.EventHandler(this.buttonInsertPosNoReport_Click);
            // 
            // posNoControl
            // 
            this.posNoControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.posNoControl.Location = new System.Drawing.Point(13, 13);
            this.posNoControl.MinimumSize = new System.Drawing.Size(514, 256);
            this.posNoControl.Name = "posNoControl";
            this.posNoControl.Size = new System.Drawing.Size(928, 506);
            this.posNoControl.TabIndex = 0;
            // 
            // StaticPosNoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 561);
            this.Controls.Add(this.buttonInsertPosNoReport);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.posNoControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 350);
            this.Name = "StaticPosNoDialog";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitlePositionNumbers";
            this.Load += new System.EventHandler(this.StaticPosNoDialog_Load);
            this.ResumeLayout(false);

        }
    }
}
