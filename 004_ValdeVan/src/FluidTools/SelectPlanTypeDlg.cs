using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace SelectPlanTypeDlg
{
	/// <summary>
	/// Chooses the plan types (symbol domains, e.g. "MFS") of the symbols assembled for a part (the insert dialog's
	/// SelectPlanTypes): the domains the symbols have, in the order of the allowed types given. <see cref="Options"/>
	/// is how many there are to choose from (below 2 the caller takes <see cref="selectedTypes"/> without asking); with
	/// "first available" only the first is preset.
	/// </summary>
	public class SelectSymbolTypeDlg : Form
	{
		private readonly CheckedListBox types = new CheckedListBox { CheckOnClick = true };

		/// <summary>The chosen plan types.</summary>
		public List<string> selectedTypes = new List<string>();

		/// <summary>Number of plan types to choose from.</summary>
		public int Options { get { return types.Items.Count; } }

		public SelectSymbolTypeDlg(FTKB kb, IEnumerable<string> allowed_types, bool first_available, FTCircuit.ComponentList<FTComponent> symbols)
		{
			Text = "~TitleSelectSymbolType";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 200);
			List<string> found = new List<string>();
			foreach (FTComponent c in symbols)
				if (c.DKI != null && !string.IsNullOrEmpty(c.DKI.domain) && !found.Contains(c.DKI.domain))
					found.Add(c.DKI.domain);
			List<string> ordered = new List<string>();
			if (allowed_types != null)
				foreach (string t in allowed_types)
					if (found.Contains(t) && !ordered.Contains(t)) ordered.Add(t);
			if (allowed_types == null) ordered = found;
			for (int i = 0; i < ordered.Count; i++)
				types.Items.Add(ordered[i], !first_available || i == 0);
			if (types.Items.Count < 2)
				selectedTypes.AddRange(ordered);
			types.SetBounds(12, 12, 236, 144);
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(92, 166), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 166), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { types, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				selectedTypes.Clear();
				foreach (object t in types.CheckedItems)
					selectedTypes.Add((string)t);
				// At least one type stays chosen.
				if (selectedTypes.Count == 0 && types.Items.Count > 0) e.Cancel = true;
			}
			base.OnFormClosing(e);
		}
	}
}
