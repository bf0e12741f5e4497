/*
 * Owner-drawn tab control that draws a close button on each closable tab and raises
 * TabCloseClicked when that button is clicked on the selected tab. Closability per page lives in
 * tab_can_close and is also encoded in the tab text: "___" is appended for closable pages and a
 * single "_" for others, and drawing trims trailing underscores before rendering. Mouse handlers
 * track the hovered tab, which gets the full-color close image, and the tab rectangle under the
 * cursor, so a click only counts if the tabs have not shifted. Selection changes record the
 * previous tab so that removing the selected page can return to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using GalriVia;

namespace FluidTools
{
	public partial class TabControlX : TabControl
	{
		/// <summary>
		/// Appended to closable tab text; DrawItem trims all trailing underscores, so a title that
		/// itself ends in "_" loses those characters on screen.
		/// </summary>
		const string close_str = "___";

		Bitmap closeImage;
		Bitmap closeImageInactive;

		public Image CloseButtonImage { get; set; }

		#region TabCloseClicked
		public event TabCloseClickedEventHandler TabCloseClicked;
		public delegate void TabCloseClickedEventHandler(object sender, TabCloseClickedEventArgs e);
		public class TabCloseClickedEventArgs : EventArgs
		{
			public int Index;
			public TabCloseClickedEventArgs(int index)
			{
				Index = index;
			}
		}
		/// <summary>
		/// Exceptions thrown by subscribers are swallowed here.
		/// </summary>
		protected virtual void OnTabCloseClicked(int index)
		{
			try
			{
				if (TabCloseClicked != null)
					TabCloseClicked(this, new TabCloseClickedEventArgs(index));
			}
			catch { }
		}

		/// <summary>
		/// Pages never passed to SetTabTitle count as closable.
		/// </summary>
		protected virtual bool OnTabCanClose(TabPage tp)
		{
			try
			{
				if (tab_can_close.ContainsKey(tp))
					return tab_can_close[tp];
			}
			catch { }
			return true;
		}


		Dictionary<TabPage, bool> tab_can_close = new Dictionary<TabPage, bool>();
		#endregion

		private System.ComponentModel.IContainer components = null;

		public TabControlX()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		/// <summary>
		/// Closability is recorded before the text is set, so the TextChanged handler already sees
		/// the new state; SetTabTitle(tp, "Doc") gives "Doc___", and the handler then finds the
		/// suffix and adds nothing.
		/// </summary>
		public void SetTabTitle(TabPage tp, string title, bool canClose = true)
		{
			try
			{
				tab_can_close[tp] = canClose;
				if (canClose)
				{
					if (title + close_str != tp.Text)
						tp.Text = title + close_str;
				}
				else
				{
					tp.Text = title + "_";
				}
			}
			catch { }
		}

		private void TabControlX_DrawItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				// Scaling is attempted once: the flag is set after this try even if it throws.
				// With dpi_scale 1.5, sz is 24, so each image is redrawn at 24x24.
				if (!have_scaled_images && GalriVia.SharedResources.dpi_scale > 1)
				{
					ImageList newlist = new ImageList();
					var sz = (int)(16 * GalriVia.SharedResources.dpi_scale);
					foreach (Bitmap img in this.ImageList.Images)
					{
						Bitmap img2 = new Bitmap(img, sz, sz);
						newlist.Images.Add(img2);
					}
					newlist.ImageSize = new Size(sz, sz);
					ImageList = newlist;
				}
			}
			catch { }
			have_scaled_images = true;

			try
			{
				// Close bitmaps are built lazily on first paint at half the tab height; with
				// ItemSize.Height 22 they are 11x11. With no CloseButtonImage, a blank bitmap of
				// tab height is used, and a grayscale copy serves as the inactive image.
				if (closeImageInactive == null)
				{
					var tth = ItemSize.Height;
					if (CloseButtonImage == null)
					{
						CloseButtonImage = new Bitmap(tth, tth);
					}
					if (CloseButtonImage != null)
					{
						closeImage = new Bitmap(CloseButtonImage, tth / 2, tth / 2);
						using (var btmp = new Bitmap(closeImage.Width, closeImage.Height))
						{
							using (var g1 = Graphics.FromImage(btmp))
							{
								g1.DrawImage(closeImage, 0, 0);
								closeImageInactive = GalriVia.ImageUtils.MakeGrayscale(btmp);
							}
						}
					}
				}

				var rc = e.Bounds;
				var rc2 = GetTabRect(e.Index);

				if (e.State == DrawItemState.Selected)
					e.Graphics.FillRectangle( SharedResources._f338f_, rc);
				else
					e.Graphics.FillRectangle(SharedResources.GetBrush(Color.FromKnownColor(KnownColor.Control)), rc);

				var f = e.Font;
				// Only the selected or hovered tab gets the full-color close image; every other
				// tab gets the gray one.
				var bmp = (e.State == DrawItemState.Selected || TabPages[e.Index] == hoverTab)
						? closeImage : closeImageInactive;
				int bmp_width = bmp.Width;
				// Non-closable tabs reserve no width for the button.
				if (!OnTabCanClose(TabPages[e.Index]))
					bmp_width = 0;
				int image_width = 0;
				if (ImageList != null && TabPages[e.Index].ImageIndex >= 0)
				{
					ImageList.Draw(e.Graphics, (new PointD( rc2.X + 2* SharedResources.dpi_scale, rc.Y + 2 * SharedResources.dpi_scale).ToPoint()), TabPages[e.Index].ImageIndex);
					var size = ImageList.ImageSize;
					image_width = (int)(size.Width+2* SharedResources.dpi_scale);
				}
				// Trimming every trailing underscore removes both the "___" and the "_" suffix.
				var str =TabPages[e.Index].Text.TrimEnd("_".ToCharArray());
				var rcText = rc2;
				rcText.X = (int)(rc2.X + image_width +  2 * SharedResources.dpi_scale);
				rcText.Y = (int)( rc.Y + 5 * SharedResources.dpi_scale);
				// The text box shrinks by the button width, 4 scaled pixels and the icon width, so
				// the ellipsis cuts before the button; with width 100, button 11, no icon and
				// scale 1, it becomes 85.
				rcText.Width -= (int)(bmp_width + 4 * SharedResources.dpi_scale) + image_width;
				TextRenderer.DrawText(e.Graphics, str, f, rcText, Color.Black, TextFormatFlags.EndEllipsis);

				if (bmp_width > 0)
					e.Graphics.DrawImage(bmp, (new PointD((rc2.X + image_width) + (rc2.Width - image_width - bmp_width  - 4 * SharedResources.dpi_scale), rc.Y +  7 * SharedResources.dpi_scale)).ToPointF());
			}
			catch (Exception)
			{
			}
		}
		bool have_scaled_images = false;

		/// <summary>
		/// Returns null when no tab contains the point; GetTabIndexAt returns -1 in that case.
		/// </summary>
		TabPage GetTabAt(Point pt)
		{
			TabPage r = null;
			try
			{
				for (var q = 0; q < TabPages.Count; q++)
				{
					var rc = GetTabRect(q);
					if (rc.Contains(pt))
					{
						r = TabPages[q];
						break;
					}
				}
			}
			catch { }
			return r;
		}

		int GetTabIndexAt(Point pt)
		{
			try
			{
				for (var q = 0; q < TabPages.Count; q++)
				{
					var rc = GetTabRect(q);
					if (rc.Contains(pt))
					{
						return q;
					}
				}
			}
			catch { }
			return -1;
		}

		TabPage hoverTab;
		TabPage mouseDownTab;
		TabPage currentTab;
		TabPage previousTab;
		bool mouseIsDown = false;
		private void TabControlX_MouseDown(object sender, MouseEventArgs e)
		{
			mouseIsDown = true;
			// mouseIsDown stops MouseMove from replacing trackedTabRect until the click completes.
			mouseDownTab = GetTabAt(new Point(e.Location.X, e.Location.Y));
		}
		bool selectionChanged = false;
		Rectangle trackedTabRect;
		private void TabControlX_MouseUp(object sender, MouseEventArgs e)
		{
			selectionChanged = false;
			mouseDownTab = null;
		}

		private void TabControlX_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				mouseIsDown = false;
				var tc = (TabControl)sender;

				var p3 = new Point(e.Location.X, e.Location.Y);

				// When this press also changed the selection, the close fires only if press and
				// release land on the same tab.
				if (selectionChanged)
				{
					if (mouseDownTab != GetTabAt(e.Location))	// the tab the mouse was down on, is not the tab the mouse is up on
						return;
				}

				var zz = GetTabIndexAt(p3);
				var rc = GetTabRect(zz);
				// A click is ignored if the tab under it now has a different rectangle from the
				// one tracked while the mouse was up, for example after tabs reflow.
				if (rc != trackedTabRect)
					return;	// the rectangle we're tracking has moved
				// Builds the close-button hit box: the size of the close image, placed at the
				// tab's right edge less the image width and 4 scaled pixels, matching the x used
				// when drawing.
				rc.Offset(new PointD(rc.Width - closeImage.Width - 4 * SharedResources.dpi_scale, rc.Y + 6 * SharedResources.dpi_scale).ToPoint());
				rc.Size = new Size(closeImage.Width, closeImage.Height);
				if (zz >= 0 && zz == tc.SelectedIndex && rc.Contains(p3))
				{
					OnTabCloseClicked(zz);
				}
			}
			catch { }
		}

		private void TabControlX_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				var tc = (TabControl)sender;
				Point p3 = new Point(e.Location.X, e.Location.Y);

				int zz = GetTabIndexAt(p3);
				if (zz >= 0)
				{
					var rc = GetTabRect(zz);

					// Only updated while the button is up, so MouseClick compares against the
					// rectangle seen before the press.
					if (!mouseIsDown)
						trackedTabRect = rc;	// we're tracking this tab until the mouse moves off

					rc.Offset(new PointD (rc.Width - closeImage.Width - 4 * SharedResources.dpi_scale, rc.Y + 6 * SharedResources.dpi_scale).ToPoint());
					rc.Size = new Size(closeImage.Width, closeImage.Height);

					// Hover is set only for non-selected tabs whose close area is under the
					// cursor; Invalidate plus Update repaints just that area at once.
					if (zz >= 0 && zz != tc.SelectedIndex && rc.Contains(p3))
					{
						if (hoverTab != TabPages[zz])
						{
							hoverTab = TabPages[zz];
							Invalidate(rc);
							Update();
						}
					}
					else
					{
						if (hoverTab != null)
						{
							hoverTab = null;
							Invalidate(rc);
							Update();
						}
					}
				}
			}
			catch { }
		}

		private void TabControlX_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				if (hoverTab != null)
				{
					hoverTab = null;
					// Repaints the whole control, since the tab that lost hover is no longer known
					// by its area.
					Invalidate();
					Update();
				}
			}
			catch { }
		}

		/// <summary>
		/// A new page gets its suffix from tab_can_close, so an unregistered page is treated as
		/// closable and gets "___"; the subscription makes later plain Text assignments regain the
		/// suffix.
		/// </summary>
		private void TabControlX_ControlAdded(object sender, ControlEventArgs e)
		{
			try
			{
				if (e.Control is TabPage)
				{
					TabPage tp = (TabPage)e.Control;
					if (OnTabCanClose(tp))
						tp.Text = tp.Text + close_str;
					else
						tp.Text = tp.Text + "_";
					tp.TextChanged += tp_TextChanged;
				}
			}
			catch { }
		}

		/// <summary>
		/// Setting Text here raises TextChanged again, but the suffix check then passes, so the
		/// recursion stops after one step.
		/// </summary>
		private void tp_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender is TabPage)
				{
					TabPage tp = (TabPage)sender;
					if (OnTabCanClose(tp))
					{
						if (!tp.Text.EndsWith(close_str))
							tp.Text = tp.Text + close_str;
					}
					else 
					{
						if (!tp.Text.EndsWith("_"))
							tp.Text = tp.Text + "_";
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// If the removed page was the current one, selection jumps to the first tab; for pages
		/// registered by SetTabTitle it then moves to previousTab when that is a different page.
		/// </summary>
		private void TabControlX_ControlRemoved(object sender, ControlEventArgs e)
		{
			try
			{
				// this code is to prevent the abrupt swap of the active document when 
				// the active document tab is closed, and instead swap to the next document in the ordered set

				var currtab = previousTab;
				var keepTab = (currentTab != null && currentTab != e.Control) ? currentTab : null;

				if (keepTab == null)
					SelectedIndex = 0;

				// When the selected page is removed, only pages registered by SetTabTitle reselect
				// the earlier tab; for others the first tab stays selected.
				if (e.Control is TabPage && tab_can_close.ContainsKey((TabPage)e.Control))
					if (tab_can_close.Remove((TabPage)e.Control))
						if (keepTab == null && currtab != null && currtab != e.Control)
						{
							try
							{
								SelectedTab = currtab;
							}
							catch { }
						}
			}
			catch { }
		}

		/// <summary>
		/// previousTab shifts only when the selection actually differs; selectionChanged is set
		/// even if this throws, and MouseUp clears it.
		/// </summary>
		private void TabControlX_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (currentTab != SelectedTab)
				{
					previousTab = currentTab;
					currentTab = SelectedTab;
				}
			}
			catch { }
			selectionChanged = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TabControlX
			// 
			this.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.ItemSize = new System.Drawing.Size(10, 22);
			this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.TabControlX_DrawItem);
			this.SelectedIndexChanged += new System.EventHandler(this.TabControlX_SelectedIndexChanged);
			this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.TabControlX_ControlAdded);
			this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.TabControlX_ControlRemoved);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TabControlX_MouseClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabControlX_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TabControlX_MouseUp);
			this.MouseLeave += new System.EventHandler(this.TabControlX_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TabControlX_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
