using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Lets the user pick one of several link targets (the drawing window's NavigateToLink opens it when a link leads
	/// to more than one object): each target is shown with its picture, designation and description; SelectedTargetIndex is the
	/// index of the chosen one.
	/// </summary>
	public class SelectLinkTargetDialog : Form
	{
		/// <summary>One target: its picture (the caller disposes it), designation and description.</summary>
		public class LinkTarget
		{
			public Bitmap bmp;
			public string designation;
			public string description;

			public LinkTarget(Bitmap bmp, string designation, string description)
			{
				this.bmp = bmp;
				this.designation = designation;
				this.description = description;
			}
		}

		private ListView listView;
		private ImageList imageList;
		private Button buttonOK;
		private Button buttonCancel;

		public int SelectedTargetIndex { get; private set; }

		public SelectLinkTargetDialog(List<LinkTarget> items)
		{
			Text = SharedResources.TransProg("~TitleSelectObject");
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ClientSize = new Size(420, 320);
			imageList = new ImageList { ImageSize = new Size(64, 64), ColorDepth = ColorDepth.Depth32Bit };
			listView = new ListView { Dock = DockStyle.Fill, View = View.Tile, LargeImageList = imageList, MultiSelect = false, HideSelection = false, TileSize = new Size(380, 70) };
			listView.Columns.Add("");
			listView.Columns.Add("");
			for (int i = 0; i < items.Count; i++)
			{
				imageList.Images.Add(items[i].bmp ?? new Bitmap(64, 64));
				ListViewItem item = new ListViewItem(items[i].designation ?? "", i);
				item.SubItems.Add(items[i].description ?? "");
				listView.Items.Add(item);
			}
			if (listView.Items.Count > 0)
				listView.Items[0].Selected = true;
			listView.DoubleClick += (sender, e) => { if (listView.SelectedIndices.Count > 0) { DialogResult = DialogResult.OK; Close(); } };
			buttonOK = new Button { Text = SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			buttonCancel = new Button { Text = SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			buttonCancel.Location = new Point(buttons.Width - buttonCancel.Width - 8, 6);
			buttonOK.Location = new Point(buttonCancel.Left - buttonOK.Width - 8, 6);
			buttons.Controls.Add(buttonOK);
			buttons.Controls.Add(buttonCancel);
			Controls.Add(listView);
			Controls.Add(buttons);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			FormClosing += (sender, e) => { SelectedTargetIndex = listView.SelectedIndices.Count > 0 ? listView.SelectedIndices[0] : 0; };
		}

		protected override void Dispose(bool disposing)
		{
			// The pictures belong to the caller; only the list's copies are released.
			if (disposing)
				imageList.Dispose();
			base.Dispose(disposing);
		}
	}
}
