/*
 * Hosts a web configurator page in a modal form and turns the XML it hands back into a
 * CamosResult. The constructor connects a web control, either the supplied one or a default, to
 * the request's hook URL and to a close callback. On Load the form posts the request XML to the
 * configurator. When the control calls back, CloseDialogWithOK parses the XML on the UI thread and
 * closes the form with OK.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ValdeVan.FluidTools.Network
{
	public class CamosHostDialog : Form
	{
		public	CamosResult	CamosResult => camosResult;

		private CamosRequest camosRequest;
		private CamosResult camosResult;

		private ICamosWebControl	webBrowser;

		private System.ComponentModel.IContainer components = null;

		public CamosHostDialog(CamosRequest camosRequest, ICamosWebControl webBrowserControl, string caption)
		{
			InitializeComponent();

			Text = caption;

			this.camosRequest = camosRequest;

			// A supplied control is used only when it exposes a Windows Forms control to embed;
			// otherwise a CamosIeWebControl is created.
			if (webBrowserControl?.Control != null)
			{
				webBrowser = webBrowserControl;
			}
			else
			{
				webBrowser = new CamosIeWebControl();
			}

			webBrowser.HookUrl = camosRequest.HookUrl;
			webBrowser.CloseParentDialog = CloseDialogWithOK;

			var webBrowserControlCtrl = webBrowser.Control;

			webBrowserControlCtrl.Dock = DockStyle.Fill;

			Controls.Add(webBrowserControlCtrl);
		}

		private void CamosHostDialog_Load(object sender, EventArgs e)
		{
			try
			{
				// Sent as a form-encoded body with a single callxml field. The escaping leaves
				// only ASCII characters, so converting to ASCII bytes loses none of them.
				var dataAsString = "callxml=" + Uri.EscapeDataString(camosRequest.CreateRequestXML());

				var postData = System.Text.Encoding.ASCII.GetBytes(dataAsString);

				var contentType = "application/x-www-form-urlencoded";

				webBrowser.Navigate(camosRequest.Url, postData, contentType);
			}
			catch (Exception)
			{
			}
		}

		private void CloseDialogWithOK(string xmlParamString)
		{
			// The callback may arrive off the UI thread, so the result and DialogResult are set
			// through BeginInvoke; setting DialogResult closes a modally shown form.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)(() => 
				{
					camosResult = ExtractResult(xmlParamString);
					DialogResult = DialogResult.OK;
				}));
			}
			else
			{
				camosResult = ExtractResult(xmlParamString);
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Returns null for blank or unparsable XML, yet the dialog still closes with OK, so
		/// CamosResult can be null. Each XPath takes the first match; a missing node leaves that
		/// field null.
		/// </summary>
		private CamosResult ExtractResult(string xmlParamString)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(xmlParamString))
				{
					var resultDoc = new XmlDocument();
					// With no resolver, external resources referenced by the returned XML are not
					// loaded.
					resultDoc.XmlResolver = null;
					resultDoc.LoadXml(xmlParamString);

					string partNumber = null;
					var partNumberXPath = "//Items/Item_Zallevia/MatNo";
					var	partNumberNode = resultDoc.SelectSingleNode(partNumberXPath);
					if (partNumberNode != null)
					{
						partNumber = partNumberNode.InnerText;
					}

					string identCode1 = null;
					var identCode1XPath = "//Items/Item_Zallevia/SAP_Configuration/OrderCode_01";
					var identCode1Node = resultDoc.SelectSingleNode(identCode1XPath);
					if (identCode1Node != null)
					{
						identCode1 = identCode1Node.InnerText;
					}

					string identCode2 = null;
					var identCode2XPath = "//Items/Item_Zallevia/SAP_Configuration/OrderCode_02";
					var identCode2Node = resultDoc.SelectSingleNode(identCode2XPath);
					if (identCode2Node != null)
					{
						identCode2 = identCode2Node.InnerText;
					}

					return new CamosResult(partNumber, identCode1, identCode2);
				}
			}
			catch (Exception)
			{
			}

			return null;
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
			SuspendLayout();

			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1084, 761);
			MinimumSize = new System.Drawing.Size(300, 300);
			Name = "CamosHostDialog";
			ShowIcon = false;
			Load += new EventHandler(CamosHostDialog_Load);

			ResumeLayout(false);
		}
	}
}
