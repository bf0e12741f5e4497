using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.DrawingFrame.Base;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    /// <summary>
    /// Lets the user pick a title block template, built in or from a file, in the template page
    /// of the frame editor shown as a dialog. FileName is the chosen file after OK.
    /// </summary>
    public class TitleBlockTemplateSelectionDialog : Form
    {
        private readonly TabTitleBlockTemplateControl templateControl;

        public TitleBlockTemplateSelectionDialog()
        {
            Text = SharedResources.TransProg("~TitleSelectTitleBlockTemplate");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(700, 500);

            templateControl = new TabTitleBlockTemplateControl { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(3) };
            var buttonCancel = new Button { Text = SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            Controls.Add(templateControl);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Shown += (s, e) => templateControl.UpdateView();
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) templateControl.UpdateData(); };
        }

        public DrawingFrameAttributeCollection TitleBlockAttributes
        {
            get { return templateControl.DrawingFrameAttributes; }
            set { templateControl.DrawingFrameAttributes = value; }
        }

        public Keys ZoomKey
        {
            get { return templateControl.ZoomKey; }
            set { templateControl.ZoomKey = value; }
        }

        public string DefaultPath
        {
            get { return templateControl.DefaultPath; }
            set { templateControl.DefaultPath = value; }
        }

        /// <summary>
        /// The chosen template file: the built-in one or the user's own.
        /// </summary>
        public string FileName => templateControl.UseBuiltInTitleBlockTemplate ? templateControl.BuiltInTitleBlockFileName : templateControl.CustomTitleBlockFileName;

        public void DefineBuiltInTitleBlockTemplates(List<TitleBlockTemplate> templates, TitleBlockTemplate defaultSelection)
        {
            templateControl.DefineBuiltInTitleBlockTemplates(templates, defaultSelection);
        }
    }

    /// <summary>
    /// Tab control of a wizard: with ShowTabHeaders off the tab row is hidden and the pages are
    /// changed by code (Back/Next).
    /// </summary>
    public class WizardTabControl : TabControl
    {
        private const int TCM_ADJUSTRECT = 0x1328;
        private bool showTabHeaders = true;

        public bool ShowTabHeaders
        {
            get { return showTabHeaders; }
            set { showTabHeaders = value; RecreateHandle(); }
        }

        protected override void WndProc(ref Message m)
        {
            // Reporting the whole control as the page area leaves no room for the tab row.
            if (m.Msg == TCM_ADJUSTRECT && !showTabHeaders && !DesignMode)
            {
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
