/*
 * Shows a web control in a form, posts a request XML to a page when the form loads, and waits for
 * the control's callback with the result. The constructor uses the supplied control, or a
 * CamosIeWebControl when none is usable, and gives it the hook URL and a callback that closes this
 * dialog. The callback parses a material number and two order codes from the returned XML into
 * CamosResult. It then sets DialogResult to OK, which closes the form when it is shown modally.
 */
using System;
using System.Windows.Forms;

using System.Drawing;

using System.Net.Http;

using System.Xml;
using System.Text;

namespace ValdeVan.FluidTools.Network
{
    public class CamosHostDialog : Form
    {
        private CamosRequest camosRequest;
        private CamosResult camosResult;

        private ICamosWebControl webBrowser;

        private System.ComponentModel.IContainer components = null;

        public CamosResult CamosResult
        {
            get { return camosResult; }
        }

        /// <summary>
        /// A null control, or one whose Control is null, is replaced by a CamosIeWebControl.
        /// camosRequest must not be null because HookUrl is read from it here.
        /// </summary>
        public CamosHostDialog(CamosRequest camosRequest, ICamosWebControl webBrowserControl, string caption)
        {
            InitializeComponent();

            this.Text = caption;

            this.camosRequest = camosRequest;

            // select the default control
            if (webBrowserControl?.Control != null)
                webBrowser = webBrowserControl;
            else
                webBrowser = new CamosIeWebControl();

            webBrowser.HookUrl = camosRequest.HookUrl;

            //Do not close the "main" dialog, but send back a message to close it.
            webBrowser.CloseParentDialog = new Action<string>(CloseDialogWithOK);

            Control childControl = webBrowser.Control;
            childControl.Dock = DockStyle.Fill;
            this.Controls.Add(childControl);
        }

        /// <summary>
        /// Posts the request as a form field named callxml. Uri.EscapeDataString leaves only ASCII
        /// characters, so ASCII encoding loses nothing. Exceptions are swallowed, which leaves the
        /// dialog open without a loaded page.
        /// </summary>
        private void CamosHostDialog_Load(object sender, EventArgs e)
        {
            try
            {
                string postData = "callxml=" + Uri.EscapeDataString(camosRequest.CreateRequestXML());
                byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);
                string contentType = "application/x-www-form-urlencoded";

                webBrowser.Navigate(camosRequest.Url, data, contentType);

            }
            catch (Exception)
            {
            }
        }

        // called if CAMoS page call out the hook url for the user selected "OK" action.
        private void CloseDialogWithOK(string xmlParamString)
        {
            // The callback may arrive on another thread, so BeginInvoke moves the work to the
            // form's thread, where DialogResult must be set. The dialog closes with OK even when
            // ExtractResult returns null.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    camosResult = ExtractResult(xmlParamString);
                    this.DialogResult = DialogResult.OK;
                }));
            }
            else
            {
                camosResult = ExtractResult(xmlParamString);
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns null for blank or unparsable XML. Otherwise each of the three values is the
        /// inner text of the first node matching its path, or null when that path is missing.
        /// </summary>
        private CamosResult ExtractResult(string xmlParamString)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(xmlParamString))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(xmlParamString);

                    string matNo = null;
                    var matnoQuery = @"//Items/Item_Zallevia/MatNo";
                    var matnoNode = doc.SelectSingleNode(matnoQuery);

                    if(matnoNode != null)
                        matNo = matnoNode.InnerText;

                    string orderCode = null;
                    var orderCodeQuery = @"//Items/Item_Zallevia/SAP_Configuration/OrderCode_01";
                    var orderCodeNode = doc.SelectSingleNode(orderCodeQuery);

                    if(orderCodeNode != null)
                        orderCode = orderCodeNode.InnerText;

                    string followupCode = null;
                    var followupCodeQuery = @"//Items/Item_Zallevia/SAP_Configuration/OrderCode_02";
                    var followUpCodeNode = doc.SelectSingleNode(followupCodeQuery);

                    if(followUpCodeNode != null)
                        followupCode = followUpCodeNode.InnerText;

                    return new CamosResult(matNo, orderCode, followupCode);
                }
            }
            catch(Exception)
            {
            }


            return null;
        }

        /// <summary>
        /// Disposes the designer container when disposing; the base class then disposes the form
        /// and its child controls, including the web control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CamosHostDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 761);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "CamosHostDialog";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.CamosHostDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
