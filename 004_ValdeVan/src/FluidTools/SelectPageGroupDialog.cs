using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Chooses the group of pages of a project that are handled together (MainFrame.ChooseCircuitGroup): the project's pages
	/// (no templates or mountings) with the current group checked; <see cref="selectedPages"/> is the checked pages after
	/// OK, <see cref="AskEachTime"/> whether the dialog is asked again next time.
	/// </summary>
	public class SelectPageGroupDialog : Form
	{
		private readonly CheckedListBox pages = new CheckedListBox { CheckOnClick = true };
		private readonly CheckBox ask = new CheckBox { Text = "~OptionAskEachTime" };
		private readonly List<FTCircuit> circuits = new List<FTCircuit>();

		public bool AskEachTime { get { return ask.Checked; } }
		public List<FTCircuit> selectedPages = new List<FTCircuit>();

		public SelectPageGroupDialog(FTProject prj, List<FTCircuit> group, bool ask_again)
		{
			Text = "~TitleSelectPages";
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 320);
			pages.SetBounds(12, 12, 336, 240);
			pages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ask.SetBounds(12, 258, 336, 20);
			ask.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			ask.Checked = ask_again;
			if (prj != null && prj.circuit_tree != null)
				foreach (FTCircuit c in prj.circuit_tree)
				{
					if (c._f2daf_ || c._f2db1_) continue;
					circuits.Add(c);
					string name = !string.IsNullOrEmpty(c.description) ? c.description : Path.GetFileNameWithoutExtension(c.file_name ?? "");
					pages.Items.Add(name, group != null && group.Contains(c));
				}
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(192, 288), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 288), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Controls.AddRange(new Control[] { pages, ask, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				selectedPages.Clear();
				foreach (int i in pages.CheckedIndices)
					selectedPages.Add(circuits[i]);
			}
			base.OnFormClosing(e);
		}
	}
}
