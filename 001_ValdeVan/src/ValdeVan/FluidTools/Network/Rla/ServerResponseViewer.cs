using System;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network.Rla
{
    /// <summary>
    /// Shows the page a server answered an unexpected request with, below the error message.
    /// </summary>
    public class ServerResponseViewer : Form
    {
        public ServerResponseViewer(string responseHtml, string title, string message, Action<Form> translateControls, Func<string, string> translateText)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(640, 480);
            WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill, AllowNavigation = false, ScriptErrorsSuppressed = true, DocumentText = responseHtml ?? string.Empty };
            Label labelMessage = new Label { Dock = DockStyle.Top, Height = 40, Text = message };
            Button buttonClose = new Button { Dock = DockStyle.Bottom, Text = "~ButtonClose", DialogResult = DialogResult.OK };
            Controls.Add(browser);
            Controls.Add(labelMessage);
            Controls.Add(buttonClose);
            AcceptButton = buttonClose;
            translateControls?.Invoke(this);
        }
    }
}
