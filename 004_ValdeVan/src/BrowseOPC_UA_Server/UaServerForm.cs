using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace BrowseOPC_UA_Server
{
    /// <summary>
    /// The OPC UA server of a link: server name, the server's URL and the path of the node (variable) on it. The
    /// values handed in are shown and can be edited; OK returns them. (Stand-in: no OPC UA client is available
    /// here to browse a server's address space, so the node is entered by hand.)
    /// </summary>
    public class UaServerForm : Form
    {
        private readonly TextBox textBoxServer = new TextBox();
        private readonly TextBox textBoxUrl = new TextBox();
        private readonly TextBox textBoxNode = new TextBox();

        public UaServerForm(string serverName, string url, string nodePath)
        {
            Text = "OPC UA";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 130);

            AddRow("OPC Server", textBoxServer, serverName, 12);
            AddRow("URL", textBoxUrl, url, 40);
            AddRow("OPC Variable", textBoxNode, nodePath, 68);

            var ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(252, 98), Size = new Size(75, 23) };
            var cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 98), Size = new Size(75, 23) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            SharedResources.TranslateControls(this);
        }

        private void AddRow(string label, TextBox box, string value, int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, y + 3), AutoSize = true });
            box.Location = new Point(110, y);
            box.Size = new Size(298, 20);
            box.Text = value ?? string.Empty;
            Controls.Add(box);
        }

        public string ServerName { get { return textBoxServer.Text; } }
        public string URL { get { return textBoxUrl.Text; } }
        public string NodePath { get { return textBoxNode.Text; } }
    }
}
