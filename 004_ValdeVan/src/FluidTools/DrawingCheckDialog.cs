using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The warnings of the drawing check (MainFrame, after the check found some): each kind found, with its count; the
	/// checked kinds (<see cref="FTCircuit.DesignCheck.enabled"/>) are the ones the caller marks in the drawing after OK.
	/// </summary>
	public class DrawingCheckDialog : Form
	{
		private readonly CheckedListBox warnings = new CheckedListBox { CheckOnClick = true };
		private readonly List<FTCircuit.DesignCheck> shown = new List<FTCircuit.DesignCheck>();

		public DrawingCheckDialog(FTCircuit.DesignCheckSettings results)
		{
			Text = "~TitleDrawingCheck";
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 300);
			warnings.SetBounds(12, 12, 436, 246);
			warnings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			foreach (FTCircuit.DesignCheck ws in results._f3289_)
				if (ws.count > 0)
				{
					shown.Add(ws);
					warnings.Items.Add(ws.ToString() + " (" + ws.count + ")", ws.enabled);
				}
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(292, 268), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(373, 268), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Controls.AddRange(new Control[] { warnings, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				for (int i = 0; i < shown.Count; i++)
					shown[i].enabled = warnings.GetItemChecked(i);
			base.OnFormClosing(e);
		}
	}
}
