using System;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The library window's tooltip: a small borderless window that shows a text (one line per line of the text) beside
	/// the mouse pointer without taking the focus.
	/// </summary>
	public class ToolTipWnd : Form
	{
		private Control owner;
		private Label label = new Label();

		/// <param name="owner">The window whose pointer the tip follows.</param>
		/// <param name="flat">The flat look (FluidDrawV7): no border line.</param>
		public ToolTipWnd(Control owner, bool flat)
		{
			this.owner = owner;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackColor = SystemColors.Info;
			label.AutoSize = true;
			label.ForeColor = SystemColors.InfoText;
			label.Location = new Point(3, 3);
			if (!flat)
				Paint += (s, e) => e.Graphics.DrawRectangle(SystemPens.InfoText, 0, 0, Width - 1, Height - 1);
			Controls.Add(label);
		}

		protected override bool ShowWithoutActivation { get { return true; } }

		/// <summary>Whether the window has shown a text (a window for a text in the other reading direction is made anew).</summary>
		public bool HasShownText { get; private set; }

		/// <summary>Shows the text beside the mouse pointer.</summary>
		public void ShowText(string text)
		{
			if (IsDisposed || string.IsNullOrEmpty(text))
				return;
			label.RightToLeft = RightToLeft;
			label.Text = text;
			Size = new Size(label.PreferredWidth + 6, label.PreferredHeight + 6);
			Point p = Cursor.Position;
			Location = new Point(p.X + 12, p.Y + 20);
			if (!Visible)
			{
				if (owner != null && owner.FindForm() != null)
					Owner = owner.FindForm().TopLevelControl as Form;
				Show();
			}
			HasShownText = true;
		}

		/// <summary>Hides the tip.</summary>
		public void HideTip()
		{
			if (!IsDisposed && Visible)
				Hide();
		}
	}
}
