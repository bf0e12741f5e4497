/*
 * Shows a fixed-size dialog for one failure model of a knowledge base. The constructor builds the
 * controls, translates them and installs a custom help handler. It then gets mo_class from the
 * knowledge base by passing a component named after the model, and sets the window title from the
 * model. Both help routes end in buttonHelp_Click. OK and Cancel close the dialog through their
 * DialogResult values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CompCtrls
{
    public class ErrorModelDialog : Form
    {
        private GalriVia.FTKB knowledgeBase;
        private GalriVia.ProjectSettings.FailureModels.FailureStandard.FailureModel model;
        private FS5PropertyControlManual.ParameterTable propertyControl;
        private GalriVia.FTKB.KBClass mo_class;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Panel panelContent;

        private static NumberFormatInfo numberFormat = new CultureInfo("en-US", false).NumberFormat;

        private GalriVia.FTComponent component = new GalriVia.FTComponent (GalriVia.FTObject.ObjectType.Component);
            
        public ErrorModelDialog(GalriVia.FTKB kb,
                                GalriVia.ProjectSettings.FailureModels.FailureStandard.FailureModel model)
        {
            // Must run first, because TranslateControls and ReplaceHelpButton work on the buttons
            // and panel created here.
            InitializeComponent();
            
            this.model = model;
            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp,
                new CancelEventHandler(OnHelpButtonClicked));
            
            knowledgeBase = kb;
            // The component's MoName is filled from the model before the component is handed to
            // _f3e2e_, so that call receives it already named.
            component._f34d1_.MoName = model._f1fc3_;
            mo_class = knowledgeBase._f3e2e_ (component);

            this.Text = model.Designation;
            // The title is assigned after TranslateControls, so the model text replaces
            // "~ErrorModel"; designation "A" with description "B" gives "A [B]", and an empty
            // description gives just "A".
            if (!string.IsNullOrEmpty(model.Description))
                this.Text += " [" + model.Description + "]";
        }
        
        /// <summary>
        /// Installed through ReplaceHelpButton; it cancels the default handling and sends the
        /// request to buttonHelp_Click, so the same help topic opens either way.
        /// </summary>
        private void OnHelpButtonClicked(object sender,
                                         CancelEventArgs e)
        {
            // Let the OS ignore it
            e.Cancel = true;

            // Let instead this program handle it
            buttonHelp_Click(sender, new EventArgs());
        }
        
        private void ErrorModelDialog_Load(object sender,
                                           EventArgs e)
        {
            
        }

        private void buttonHelp_Click(object sender,
                                      EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dlg-failure-configuration");
        }

        private void ButtonOK_Click(object sender,
                                    EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            buttonHelp = new System.Windows.Forms.Button();
            ButtonCancel = new System.Windows.Forms.Button();
            ButtonOK = new System.Windows.Forms.Button();
            panelContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            //
            // buttonHelp
            //
            buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonHelp.Location = new System.Drawing.Point(515, 206);
            buttonHelp.Name = "buttonHelp";
            buttonHelp.Size = new System.Drawing.Size(75, 23);
            buttonHelp.TabIndex = 12;
            buttonHelp.Text = "~ButtonHelp";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            //
            // ButtonCancel
            //
            ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ButtonCancel.Location = new System.Drawing.Point(434, 206);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new System.Drawing.Size(75, 23);
            ButtonCancel.TabIndex = 11;
            ButtonCancel.Text = "~ButtonCancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            //
            // ButtonOK
            //
            ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            ButtonOK.Location = new System.Drawing.Point(353, 206);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new System.Drawing.Size(75, 23);
            ButtonOK.TabIndex = 10;
            ButtonOK.Text = "~ButtonOK";
            ButtonOK.UseVisualStyleBackColor = true;
            ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            //
            // panelContent
            //
            panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            panelContent.Location = new System.Drawing.Point(12, 12);
            panelContent.Name = "panelContent";
            panelContent.Size = new System.Drawing.Size(578, 188);
            panelContent.TabIndex = 13;
            //
            // ErrorModelDialog
            //
            this.AcceptButton = ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = ButtonCancel;
            this.ClientSize = new System.Drawing.Size(602, 241);
            this.Controls.Add(panelContent);
            this.Controls.Add(buttonHelp);
            this.Controls.Add(ButtonCancel);
            this.Controls.Add(ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorModelDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~ErrorModel";
            this.Load += new System.EventHandler(this.ErrorModelDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
