using System;
using System.Drawing;
using System.Windows.Forms;
using TriConStyle = GalriVia.FTComponent.ComponentGraphics.TriConStyle;

namespace FluidTools
{
	/// <summary>
	/// The box of the connection line dialog (DefineConnectionDialog) that shows the junction style of a line end and
	/// lets it be chosen: a click opens the list of the styles with their pictures. <see cref="style"/> is what the
	/// dialog sets and reads back, <see cref="selected"/> draws the box highlighted.
	/// </summary>
	public class ConBox : UserControl
	{
		private static readonly CompCtrls.TriConDrawImageList pictures = new CompCtrls.TriConDrawImageList();
		private TriConStyle _style = TriConStyle.None;
		private bool _selected;

		public ConBox()
		{
			DoubleBuffered = true;
			BorderStyle = BorderStyle.FixedSingle;
			BackColor = SystemColors.Window;
		}

		public TriConStyle style
		{
			get { return _style; }
			set { _style = value; Invalidate(); }
		}

		public bool selected
		{
			get { return _selected; }
			set { _selected = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_selected)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, ClientRectangle);
			Bitmap bmp = pictures.GetBitmap(_style);
			if (bmp != null)
				e.Graphics.DrawImage(bmp, (ClientSize.Width - bmp.Width) / 2, (ClientSize.Height - bmp.Height) / 2);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (!Enabled) return;
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (TriConStyle s in Enum.GetValues(typeof(TriConStyle)))
			{
				Bitmap bmp = pictures.GetBitmap(s);
				if (bmp == null && s != TriConStyle.None) continue;
				TriConStyle chosen = s;
				ToolStripMenuItem item = new ToolStripMenuItem(s.ToString(), bmp, (o, a) => style = chosen);
				item.Checked = s == _style;
				menu.Items.Add(item);
			}
			menu.Show(this, new Point(0, Height));
		}
	}
}
