using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using TelriBex;

namespace FluidTools
{
	/// <summary>
	/// One step of renumbering the designations (drawing window, "renumber designations"): shows the element's old
	/// designation and the proposed new one, which the user may edit. The result tells the caller how to go on:
	/// OK = take it and go to the next element (or back one, when <see cref="goBack"/> is set by "back"),
	/// Ignore = keep the old designation of this element, Abort = take it and stop (keeping what was done),
	/// Cancel = stop and undo the whole run.
	/// </summary>
	public class RenumberStepDialog : Form
	{
		/// <summary>"Back" was chosen: the caller steps back to the element before.</summary>
		public bool goBack;

		private readonly Label oldLabel = new Label { Location = new Point(130, 15), Size = new Size(218, 20), AutoEllipsis = true };
		private readonly TextBox newBox = new TextBox { Location = new Point(130, 42), Size = new Size(218, 20) };
		private FTComponent comp;
		private FTLine line;

		public RenumberStepDialog(string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(360, 110);
			Controls.Add(new Label { Text = "~LabelOldDesignation", Location = new Point(12, 15), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelNewDesignation", Location = new Point(12, 45), AutoSize = true });
			Button back = new Button { Text = "~ButtonBack", DialogResult = DialogResult.OK, Location = new Point(12, 78), Size = new Size(62, 23) };
			back.Click += (s, e) => goBack = true;
			Button next = new Button { Text = "~ButtonNext", DialogResult = DialogResult.OK, Location = new Point(80, 78), Size = new Size(62, 23) };
			next.Click += (s, e) => goBack = false;
			Button skip = new Button { Text = "~ButtonSkip", DialogResult = DialogResult.Ignore, Location = new Point(148, 78), Size = new Size(62, 23) };
			Button finish = new Button { Text = "~ButtonFinish", DialogResult = DialogResult.Abort, Location = new Point(216, 78), Size = new Size(62, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(284, 78), Size = new Size(64, 23) };
			Controls.AddRange(new Control[] { oldLabel, newBox, back, next, skip, finish, cancel });
			AcceptButton = next;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		/// <summary>Shows a component: its old designation and the one proposed for it.</summary>
		public void Setup(string old_designation, FTComponent c, FTCircuit circ, FTProject prj, ConnectionRules kb, bool fluidic_text, bool electric_text)
		{
			comp = c;
			line = null;
			Fill(old_designation, c.designation);
		}

		/// <summary>Shows a line: its old designation and the one proposed for it.</summary>
		public void Setup(string old_designation, FTLine l, FTCircuit circ, FTProject prj, ConnectionRules kb, bool fluidic_text, bool electric_text)
		{
			comp = null;
			line = l;
			Fill(old_designation, l.designation);
		}

		private void Fill(string old_designation, string proposed)
		{
			oldLabel.Text = old_designation ?? "";
			newBox.Text = proposed ?? "";
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			newBox.Focus();
			newBox.SelectAll();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// An edited proposal is what the element takes when the step goes on (next, back or finish).
			if (DialogResult == DialogResult.OK || DialogResult == DialogResult.Abort)
			{
				if (comp != null && comp.designation != newBox.Text) comp.designation = newBox.Text;
				if (line != null && line.designation != newBox.Text) line.designation = newBox.Text;
			}
			base.OnFormClosing(e);
		}
	}
}
