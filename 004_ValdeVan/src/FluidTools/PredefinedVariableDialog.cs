using System;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The choice of a predefined variable (page number, description, file name, dates ... of the page or project) for
	/// a text of the component properties window ("~ButtonPredefinedVariable"): the chosen placeholder is in
	/// <see cref="str"/> after OK and is linked to the page by the caller.
	/// </summary>
	public class PredefinedVariableDialog : Form
	{
		public string str;

		private ListBox list;

		public PredefinedVariableDialog()
		{
			Text = SharedResources.TransProg("~ButtonPredefinedVariable");
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 260);
			list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
			foreach (string placeholder in new[] {
				FTConst.PlaceholderPageNumber, FTConst.PlaceholderPageDescription, FTConst.PlaceholderPageCircuit, FTConst.PlaceholderPageLocation, FTConst.PlaceholderPageInstallation, FTConst.PlaceholderPageFileDateTime, FTConst.PlaceholderPageFileName,
				FTConst.PlaceholderPageFullFilePath, FTConst.PlaceholderProjectFullFilePath, FTConst.PlaceholderPageFileDate, FTConst.PlaceholderPageFileTime, FTConst.PlaceholderTotalPages, FTConst.PlaceholderParentDescription, FTConst.PlaceholderProjectDescription, FTConst.PlaceholderUserName })
			{
				if (!string.IsNullOrEmpty(placeholder)) list.Items.Add(placeholder);
			}
			list.DoubleClick += (s, e) => Choose();
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
			Button ok = new Button { Text = "~ButtonOK", Location = new Point(132, 6), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 6), Size = new Size(75, 23) };
			ok.Click += (s, e) => Choose();
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			Controls.Add(list);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		private void Choose()
		{
			if (list.SelectedItem == null) return;
			str = (string)list.SelectedItem;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
