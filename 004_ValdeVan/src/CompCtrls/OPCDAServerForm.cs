/*
 * Hosts an OPCDAServerSearchControl filling a dialog for choosing an OPC DA server. The
 * constructor only stores the preselected server URL. Load attaches the error handler, maps the
 * form's Enter and Esc keys to the control's OK and Cancel buttons, passes the preselection on if
 * it is non-empty, and then starts the server search. On closing, the selected server's URL, or
 * null if none is selected, is copied into SelectedServerUrl for the caller.
 */
using Softing.OPCToolbox.Client;
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Test-Form for OPC-Server-Search-Control
/// </summary>
namespace CompCtrls
{
    public class OPCDAServerForm : Form
    {
        /// <summary>
        /// The ServerSearch-Control
        /// </summary>
        public OPCDAServerSearchControl.OPCDAServerSearchControl ServerSearchControl
        {
            // Returns the hosted control instance, which is created in InitializeComponent.
            get { return serverSearchControl; }
        }

        //URL to the selected server
        private string selectedServerUrl = null;
        /// <summary>
        /// Set during FormClosing; null when no server was selected.
        /// </summary>
        public string SelectedServerUrl
        {
            get { return selectedServerUrl; }
            set { selectedServerUrl = value; }
        }
        /// <summary>
        /// Kept until Load because the search control only receives it right before the search
        /// starts.
        /// </summary>
        private string m_preselectServerUrl = null;

        public OPCDAServerForm(string formText, string preselectedServer)
        {
            InitializeComponent();
            Text = formText;
            m_preselectServerUrl = preselectedServer;
        }

        private void OPCDAServerForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // EventError is static, so this handler is attached to the control class rather
                // than to this form's control instance.
                OPCDAServerSearchControl.OPCDAServerSearchControl.EventError += new EventHandler<OPCDAServerSearchControl.OPCDAServerSearchControl.ErrorEventArgs>(this.ServerSearchControl_EventError);

                // Enter and Esc on the form trigger the control's own OK and Cancel buttons.
                this.AcceptButton = serverSearchControl.ButtonOK;
                this.CancelButton = serverSearchControl.ButtonCancel;

                // A null or empty value leaves the control's own preselection unchanged.
                if (!String.IsNullOrEmpty(m_preselectServerUrl))
                {
                    serverSearchControl.m_preselectServerUrl = m_preselectServerUrl;
                }

                // Runs after the preselection is assigned, so the search starts with it in place.
                serverSearchControl.SearchServers();
            }
            catch (System.Exception ex)
            {
                ERROR(ex, "frmServerSearch_Load");
            }
        }

        private void ServerSearchControl_EventError(object sender, OPCDAServerSearchControl.OPCDAServerSearchControl.ErrorEventArgs e)
        {
            // Forwards errors raised by the search control, with the control's function name, to
            // the same sink as Load's own exceptions.
            ERROR(e.Error, e.FunctionName);
        }

        /// <summary>
        /// The body is empty, so errors passed here produce no output.
        /// </summary>
        public static void ERROR(System.Exception ex, string functionName)
        {
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OPCDAServerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // SelectedServer is checked for null before its URL is read, which makes null the
            // result when nothing was chosen.
            if (serverSearchControl.SelectedServer != null)
                selectedServerUrl = serverSearchControl.SelectedServer.URL;
            else
                selectedServerUrl = null;
        }

        #region Windows-Designer: frmServerSearch

        private OPCDAServerSearchControl.OPCDAServerSearchControl serverSearchControl;

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverSearchControl = new OPCDAServerSearchControl.OPCDAServerSearchControl();
            this.SuspendLayout();
            // 
            // serverSearchControl
            // 
            this.serverSearchControl.ShowOkButton = true;
            this.serverSearchControl.ShowCancelButton = true;
            this.serverSearchControl.Dock = DockStyle.Fill;
            this.serverSearchControl.Location = new System.Drawing.Point(0, 0);
            this.serverSearchControl.Name = "serverSearchControl";
            this.serverSearchControl.ServerFilter = OPCDAServerSearchControl.OPCDAServerSearchControl.ServerFilterMode.Available;
            this.serverSearchControl.Padding = new System.Windows.Forms.Padding(6);
            this.serverSearchControl.HostName = "";
            this.serverSearchControl.AdditionalHosts = null;
            this.serverSearchControl.Size = new System.Drawing.Size(543, 430);
            this.serverSearchControl.TabIndex = 2;
            // 
            // OPCDAServerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(543, 430);
            this.Controls.Add(this.serverSearchControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "OPCDAServerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test-Form: OPCDA - Server - SearchControl";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(OPCDAServerForm_FormClosing);
            this.Load += new System.EventHandler(OPCDAServerForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
