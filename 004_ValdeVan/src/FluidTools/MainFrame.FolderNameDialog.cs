using System;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	// A nested type of the main window that no file held, written from its caller: FolderNameDialog (MainFrame.ProjectTree.cs AddFolder: asks for
	// the new folder's name). (_ce5_ and _ce9_ are MainFrame.HelperClasses.cs's StringEventArgs and LayerItem: aliases in their callers.)
	public partial class MainFrame
	{
		public class FolderNameDialog : Form
		{
			private readonly TextBox text_box = new TextBox();
			public FolderNameDialog(string default_name)
			{
				Text = GalriVia.SharedResources.TransProg("~Folder");
				FormBorderStyle = FormBorderStyle.FixedDialog;
				StartPosition = FormStartPosition.CenterParent;
				MinimizeBox = MaximizeBox = ShowInTaskbar = false;
				ClientSize = new Size(320, 76);
				text_box.SetBounds(12, 12, 296, 20);
				text_box.Text = default_name ?? "";
				Button ok = new Button { Text = GalriVia.SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK };
				Button cancel = new Button { Text = GalriVia.SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel };
				ok.SetBounds(152, 44, 75, 23);
				cancel.SetBounds(233, 44, 75, 23);
				Controls.AddRange(new Control[] { text_box, ok, cancel });
				AcceptButton = ok;
				CancelButton = cancel;
			}
			/// <summary>The folder name entered.</summary>
			public string _f243b_ { get { return text_box.Text.Trim(); } }
		}
	}
}
