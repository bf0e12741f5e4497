using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The library window's members that its other pieces (designer, mouse and tab code, SymForm.cs, FluidDrawForm.cs) and
	/// the main window call and no file held: layout and painting of the library tiles, the mouse, key, tab, menu and
	/// drag-and-drop handlers, opening/saving libraries and the symbol update packages.
	/// </summary>
	public partial class LibraryWindow
	{
		const FTComponent.ComponentGraphics.DrawState Normal = FTComponent.ComponentGraphics.DrawState.Normal;
		const FTComponent.ComponentGraphics.DrawState Selected = FTComponent.ComponentGraphics.DrawState.Selected;
		/// <summary>Frame-selection states: a Normal circuit inside the frame, a Selected circuit inside the frame.</summary>
		const FTComponent.ComponentGraphics.DrawState _f12df_ = FTComponent.ComponentGraphics.DrawState._f12df_;
		const FTComponent.ComponentGraphics.DrawState _f12e0_ = FTComponent.ComponentGraphics.DrawState._f12e0_;
		/// <summary>Width of the customize check box; the undocked window goes right of the main window when its parent sits left of it.</summary>
		const int _f12e3_ = 80;

		/// <summary>Whether the top right corner of a tile toggles the circuit's mark (invalid).</summary>
		private bool _f12d9_ = true;
		/// <summary>"Show all symbols": also the circuits hidden with "show symbols" are drawn.</summary>
		public bool _f12dc_;
		/// <summary>The full symbol library (FluidDrawV7) and its tab, which is kept out of the tab control.</summary>
		private FTProject _f12eb_;
		private TabPage zalleviaTab;
		/// <summary>Tile size of a symbol (menu: large/medium/small) and the display scale it is multiplied with.</summary>
		private int _f12f0_ = 64;
		private double _f12f1_ = SharedResources.dpi_scale;
		/// <summary>"Show translations" (MenuItemShowTranslations_Click).</summary>
		private bool showTranslationIdents;
		/// <summary>The filter row is part of the layout (_f1499_).</summary>
		private bool _f134d_ = true;
		/// <summary>Part numbers whose ident code could not be resolved now and may be later (FluidDrawForm.cs).</summary>
		private HashSet<string> _f13dc_ = new HashSet<string>();
		private string[] _f12e4_;
		private bool _f12e5_;
		private int _f12e7_;

		/// <summary>The scroll position of each open library (SymForm.cs keeps it as TreeScrollPositions).</summary>
		private Dictionary<FTProject, Point> _fe61_ { get { return TreeScrollPositions; } }

		/// <summary>The search box has the keyboard (the main window then leaves the keys to it).</summary>
		public bool _f12dd_ { get { return textBoxSearch.Focused; } }

		static Font node_font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
		static Font tile_font = new Font("Microsoft Sans Serif", 7f);

		// ---------------------------------------------------------------- layout and painting

		int RowHeight { get { return (int)(20 * SharedResources.dpi_scale); } }
		int TileSize { get { return (int)(_f12f1_ * _f12f0_); } }
		int TileHeight { get { return TileSize + (int)(14 * SharedResources.dpi_scale); } }

		bool IsShown(FTCircuit circ)
		{
			return !circ.page_view.rendering && (circ.page_view.visible || _f12dc_);
		}

		/// <summary>
		/// Lays out the current library (folder rows, symbol tiles in rows as wide as the view) in unzoomed content
		/// coordinates, sets the scroll size and repaints.
		/// </summary>
		public void LayoutLibrary()
		{
			try
			{
				if (currentLibrary == null || currentLibrary.circuit_tree == null)
				{
					_f3cd_.Invalidate();
					return;
				}
				int width = Math.Max(TileSize, (int)((_f3cd_.ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / zoom));
				int y = 0;
				LayoutNode(currentLibrary.circuit_tree, 0, width, ref y, true);
				_f3cd_.AutoScrollMinSize = new Size(0, (int)((y + RowHeight) * zoom));
				_f3cd_.Invalidate();
			}
			catch { }
		}

		void LayoutNode(FTTreeNode node, int indent, int width, ref int y, bool root)
		{
			if (!root)
			{
				node.draw_rect = new Rectangle(indent, y, Math.Max(1, width - indent), RowHeight);
				y += RowHeight;
				if (node._f431d_)
				{
					HideNode(node);
					return;
				}
				indent += RowHeight / 2;
			}
			else
				node.draw_rect = Rectangle.Empty;
			int x = indent;
			if (node.Circuits != null)
			{
				foreach (FTCircuit circ in node.Circuits)
				{
					if (!IsShown(circ))
					{
						circ.page_view.draw_rect = Rectangle.Empty;
						continue;
					}
					if (x + TileSize > width && x > indent)
					{
						x = indent;
						y += TileHeight;
					}
					circ.page_view.draw_rect = new Rectangle(x, y, TileSize, TileSize);
					x += TileSize;
				}
				if (x > indent)
					y += TileHeight;
			}
			if (node.TreeNodes != null)
			{
				foreach (FTTreeNode sub in node.TreeNodes)
					if (sub.visible || _f12dc_)
						LayoutNode(sub, indent, width, ref y, false);
					else
						HideNode(sub, true);
			}
		}

		/// <summary>The symbols and subfolders of a closed or hidden folder get no place (nothing hits or draws them).</summary>
		static void HideNode(FTTreeNode node, bool with_row = false)
		{
			foreach (FTCircuit circ in node)
				circ.page_view.draw_rect = Rectangle.Empty;
			foreach (FTTreeNode sub in AllNodes(node))
				if (with_row || !object.ReferenceEquals(sub, node))
					sub.draw_rect = Rectangle.Empty;
		}

		Rectangle ToScreen(Rectangle r)
		{
			Point scroll = _f3cd_.AutoScrollPosition;
			return new Rectangle((int)(r.X * zoom) + scroll.X, (int)(r.Y * zoom) + scroll.Y, (int)(r.Width * zoom), (int)(r.Height * zoom));
		}

		private void _f141c_(object sender, PaintEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;
				g.Clear(_f3cd_.BackColor);
				if (currentLibrary == null || currentLibrary.circuit_tree == null)
					return;
				PaintNode(g, e.ClipRectangle, currentLibrary.circuit_tree, true);
				// The frame of a frame selection and the height of a dragged folder.
				if (_fdbf_ == EditMode._e15_ || _fdbf_ == EditMode._e59_)
				{
					Rectangle frame = _f12ee_;
					frame.Offset(_f3cd_.AutoScrollPosition);
					if (_fdbf_ == EditMode._e59_)
						frame = new Rectangle(0, frame.Y + frame.Height, _f3cd_.ClientSize.Width, 2);
					if (frame.Width < 0) { frame.X += frame.Width; frame.Width = -frame.Width; }
					if (frame.Height < 0) { frame.Y += frame.Height; frame.Height = -frame.Height; }
					using (Pen pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
						g.DrawRectangle(pen, frame);
				}
				// Circuits dragged in from a drawing window follow the mouse.
				if (_fdbf_ == EditMode._e13_ && _f12ed_ != null)
					foreach (FTCircuit circ in _f12ed_)
						if (!SelectedCircuits.Contains(circ))
							PaintTile(g, circ);
			}
			catch { }
		}

		void PaintNode(Graphics g, Rectangle clip, FTTreeNode node, bool root)
		{
			if (!root)
			{
				if (node.draw_rect.IsEmpty)
					return;
				Rectangle r = ToScreen(node.draw_rect);
				if (r.IntersectsWith(clip))
				{
					bool owner = object.ReferenceEquals(node, _f12ec_) && (_fdbf_ == EditMode._e13_ || _fdbf_ == EditMode._e59_);
					using (Brush back = new SolidBrush(owner ? SystemColors.Highlight : SystemColors.Control))
						g.FillRectangle(back, r);
					string sign = node._f431d_ ? "+ " : "- ";
					TextRenderer.DrawText(g, sign + SharedResources.TransProg(node.text ?? ""), node_font, r,
						owner ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
				}
				if (node._f431d_)
					return;
			}
			if (node.Circuits != null)
				foreach (FTCircuit circ in node.Circuits)
					if (!circ.page_view.draw_rect.IsEmpty && ToScreen(circ.page_view.draw_rect).IntersectsWith(clip))
						PaintTile(g, circ);
			if (node.TreeNodes != null)
				foreach (FTTreeNode sub in node.TreeNodes)
					PaintNode(g, clip, sub, false);
		}

		void PaintTile(Graphics g, FTCircuit circ)
		{
			Rectangle r = ToScreen(circ.page_view.draw_rect);
			int pad = Math.Max(2, r.Width / 12);
			Rectangle image_rect = new Rectangle(r.X + pad, r.Y + pad, r.Width - 2 * pad, r.Height - 2 * pad);
			FTComponent.ComponentGraphics.DrawState state = circ.page_view.state;
			if (state == Selected || state == _f12df_)
				g.FillRectangle(SystemBrushes.Highlight, r);
			if (image_rect.Width > 2 && image_rect.Height > 2)
			{
				Bitmap bmp = circ.page_view.bmp;
				if (bmp == null || bmp.Width != image_rect.Width || bmp.Height != image_rect.Height)
				{
					try
					{
						if (bmp != null)
							bmp.Dispose();
						bmp = circ.GetBitmap(null, image_rect.Width, image_rect.Height, 0.0, false, 0, null);
					}
					catch { bmp = null; }
					circ.page_view.bmp = bmp;
				}
				if (bmp != null)
				{
					g.FillRectangle(Brushes.White, image_rect);
					g.DrawImage(bmp, image_rect);
				}
				else if (circ.Components == null || circ.Components.Count < 1)
					g.DrawLine(MissingIconPen, image_rect.Left, image_rect.Top, image_rect.Right, image_rect.Bottom);
			}
			if (!circ.page_view.visible)
				g.DrawRectangle(TranslationMissingIconPen, image_rect);
			if (_f12d9_ && circ.page_view.invalid)
				g.FillEllipse(NormalIconBrush, r.Right - IconSize, r.Top, IconSize - 2, IconSize - 2);
			string text = circ.description;
			if (string.IsNullOrEmpty(text) && circ.file_name != null)
				text = Path.GetFileNameWithoutExtension(circ.file_name);
			Rectangle text_rect = new Rectangle(r.X, r.Bottom, r.Width, (int)((TileHeight - TileSize) * zoom));
			TextRenderer.DrawText(g, text ?? "", tile_font, text_rect, SystemColors.WindowText, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}

		// ---------------------------------------------------------------- hit tests

		/// <summary>The shown circuit whose tile holds the point (view coordinates).</summary>
		private FTCircuit _f137d_(Point point, FTTreeNode tree)
		{
			if (tree == null)
				return null;
			if (tree.Circuits != null)
				foreach (FTCircuit circ in tree.Circuits)
					if (!circ.page_view.draw_rect.IsEmpty && ToScreen(circ.page_view.draw_rect).Contains(point))
						return circ;
			if (tree.TreeNodes != null)
				foreach (FTTreeNode sub in tree.TreeNodes)
					if (!sub._f431d_)
					{
						FTCircuit circ = _f137d_(point, sub);
						if (circ != null)
							return circ;
					}
			return null;
		}

		/// <summary>The folder row that holds the point (view coordinates); the root has no row.</summary>
		private FTTreeNode FindHitNode(Point point, FTTreeNode tree)
		{
			if (tree == null)
				return null;
			if (!tree.draw_rect.IsEmpty && ToScreen(tree.draw_rect).Contains(point))
				return tree;
			if (!tree._f431d_ && tree.TreeNodes != null)
				foreach (FTTreeNode sub in tree.TreeNodes)
				{
					FTTreeNode ret = FindHitNode(point, sub);
					if (ret != null)
						return ret;
				}
			return null;
		}

		/// <summary>The deepest open folder whose row lies above the point: a drop there goes into that folder.</summary>
		private FTTreeNode FindOwnerNode(Point point, FTTreeNode tree)
		{
			if (tree == null)
				return null;
			FTTreeNode found = tree.Parent == null || !tree.draw_rect.IsEmpty && ToScreen(tree.draw_rect).Top <= point.Y ? tree : null;
			if (found == null || tree._f431d_ || tree.TreeNodes == null)
				return found;
			foreach (FTTreeNode sub in tree.TreeNodes)
			{
				if (sub.draw_rect.IsEmpty)
					continue;
				FTTreeNode ret = FindOwnerNode(point, sub);
				if (ret != null)
					found = ret;
			}
			return found;
		}

		/// <summary>The point lies in the mark corner (top right) of the circuit's tile.</summary>
		private bool _f1420_(Point point, FTCircuit circ)
		{
			Rectangle r = ToScreen(circ.page_view.draw_rect);
			return r.Contains(point) && point.X >= r.Right - IconSize && point.Y <= r.Top + IconSize;
		}

		/// <summary>A circuit's mark was toggled: the library counts as changed and is redrawn.</summary>
		private void _f1423_(FTCircuit circ, FTTreeNode tree)
		{
			if (currentLibrary != null && !currentLibrary._f14_)
				currentLibrary._f2f49_ = true;
			_f3cd_.Invalidate();
		}

		// ---------------------------------------------------------------- mouse

		private void _f1378_(object sender, MouseEventArgs e)
		{
			try
			{
				ParentWnd._f1aa0_ = false;
				if (currentLibrary == null)
					return;
				if (_fdbf_ == EditMode._e15_)
					_f1376_(currentLibrary.circuit_tree);
				else if (_fdbf_ == EditMode._e13_ && !currentLibrary._f14_ && _f12ed_.Count > 0)
				{
					// Circuits dropped on another folder of an unlocked library move into it; circuits dragged in from
					// a drawing window are added there.
					FTTreeNode owner = FindOwnerNode(e.Location, currentLibrary.circuit_tree);
					if (owner != null)
						foreach (FTCircuit circ in _f12ed_)
						{
							FTTreeNode from = currentLibrary.circuit_tree.FindNodeOfCircuit(circ);
							if (from == null && !currentLibrary._f4375_)
							{
								owner.AddCircuitToTree(circ);
								currentLibrary._f2f49_ = true;
							}
							else if (from != null && !object.ReferenceEquals(from, owner))
							{
								from.Circuits.Remove(circ);
								owner.AddCircuitToTree(circ);
								currentLibrary._f2f49_ = true;
							}
						}
				}
				else if (_fdbf_ == EditMode._e59_ && dragNode != null && !currentLibrary._f14_)
				{
					// A folder dropped on another open folder becomes its last subfolder.
					FTTreeNode owner = FindOwnerNode(e.Location, currentLibrary.circuit_tree);
					if (owner != null && !object.ReferenceEquals(owner, dragNode) && !owner.IsDescendantOf(dragNode) && dragNode.Parent != null
						&& !object.ReferenceEquals(owner, dragNode.Parent))
					{
						dragNode.Parent.TreeNodes.Remove(dragNode);
						if (owner.TreeNodes == null)
							owner.TreeNodes = new List<FTTreeNode>();
						owner.TreeNodes.Add(dragNode);
						dragNode.Parent = owner;
						currentLibrary._f2f49_ = true;
					}
				}
			}
			catch { }
			_fdbf_ = EditMode.NormalMode;
			_fdb7_ = false;
			_f12ec_ = null;
			_f12ee_.Width = _f12ee_.Height = 0;
			LayoutLibrary();
			EnableMenuItems(false);
		}

		private void _f1421_(object sender, MouseEventArgs e)
		{
			if (currentLibrary == null || e.Button != MouseButtons.Left)
				return;
			FTTreeNode node = FindHitNode(e.Location, currentLibrary.circuit_tree);
			if (node != null && node.Parent != null)
			{
				// A click on a folder row opens or closes the folder.
				node._f431d_ = !node._f431d_;
				LayoutLibrary();
			}
		}

		private void _f1427_(object sender, MouseEventArgs e)
		{
			if (currentLibrary == null || e.Button != MouseButtons.Left)
				return;
			// A double click on a symbol drops it into the active drawing window.
			FTCircuit hit = _f137d_(e.Location, currentLibrary.circuit_tree);
			DrawingView view = ParentWnd._f1aca_;
			if (hit == null || view == null || view._fdac_ == null)
				return;
			FTCircuit.ComponentList<FTComponent> components = CollectSelectedComponents();
			if (components.Count < 1)
				return;
			ParentWnd.AddMissingStandardAttributes(components, view._fdac_);
			ParentWnd._f1a9f_ = !currentLibrary._f14_;
			view._fe6e_(components, new Point(0, 0), 1d, currentLibrary._f4375_, object.ReferenceEquals(currentLibrary, StandardSymbolTree));
		}

		private void _f1434_(object sender, EventArgs e)
		{
			if (toolTipWnd != null)
				toolTipWnd.HideTip();
			_f1370_ = null;
			_f1371_ = null;
			mainFrame._f1c9f_("");
		}

		private void _f1433_(object sender, EventArgs e)
		{
			if (!_f12dd_ && ContainsFocus)
				_f3cd_.Focus();
		}

		/// <summary>Mouse wheel over the library: scrolls by the option's step; Ctrl zooms the tiles.</summary>
		public bool _fe7b_(MouseEventArgs e)
		{
			if (Control.ModifierKeys == Keys.Control)
			{
				zoom = Math.Max(0.5, Math.Min(3.0, zoom * (e.Delta > 0 ? 1.1 : 1 / 1.1)));
				LayoutLibrary();
				return true;
			}
			Point scroll = _f3cd_.AutoScrollPosition;
			int step = scroll_amount > 0 ? scroll_amount : 64;
			_f3cd_.AutoScrollPosition = new Point(-scroll.X, Math.Max(0, -scroll.Y - Math.Sign(e.Delta) * step));
			if (currentLibrary != null)
				_fe61_[currentLibrary] = _f3cd_.AutoScrollPosition;
			_f3cd_.Invalidate();
			return true;
		}

		/// <summary>Enables the edit commands of the main window for the library's selection.</summary>
		private void EnableMenuItems(bool enable)
		{
			try
			{
				mainFrame._f1aeb_();
			}
			catch { }
		}

		// ---------------------------------------------------------------- form, resize, keys

		private void _f134e_(object sender, EventArgs e)
		{
			try
			{
				toolTipWnd = new ToolTipWnd(this, SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7));
				checkBoxCustomize.Visible = false;
				MenuItemShowTranslations.Checked = showTranslationIdents;
				TabPage standard_page = new TabPage();
				tabControlLibraries.SetTabTitle(standard_page, SharedResources.TransProg("~TabStandardSymbols"), false);
				standard_page.Tag = StandardSymbolTree;
				standard_page.ToolTipText = Path.Combine(SharedResources.inst_path, "sym\\sym.lib");
				if (StandardSymbolTree != null && StandardSymbolTree._f14_)
					standard_page.ImageIndex = 0;
				// Libraries the main window opened before the window was first shown keep their tabs.
				tabControlLibraries.TabPages.Insert(0, standard_page);
				if (StandardSymbolTree != null)
					_fe61_[StandardSymbolTree] = new Point(0, 0);
				if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && FullSymbolTree != null && FullSymbolTree.circuit_tree != null)
				{
					// The full library is searched and listed, but it has no tab of its own.
					_f12eb_ = FullSymbolTree;
					zalleviaTab = new TabPage();
					tabControlLibraries.SetTabTitle(zalleviaTab, "Zallevia", false);
					zalleviaTab.Tag = _f12eb_;
					zalleviaTab.ImageIndex = 0;
				}
				tabControlLibraries.SelectedTab = standard_page;
				currentLibrary = StandardSymbolTree;
				LayoutLibrary();
			}
			catch { }
		}

		private void _f1432_(object sender, EventArgs e)
		{
			EnableMenuItems(false);
		}

		/// <summary>Closing by the user only hides the window; the main window closes it for real.</summary>
		private void _f143c_(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && !_f12e5_)
			{
				e.Cancel = true;
				Hide();
				mainFrame._f1aeb_();
			}
		}

		private void _f13f9_(object sender, EventArgs e)
		{
			_f12e7_ = _f3cd_.ClientSize.Width;
		}

		private void _f13fb_(object sender, EventArgs e)
		{
			if (_f12e7_ != _f3cd_.ClientSize.Width)
				LayoutLibrary();
		}

		private void _f13fc_(object sender, EventArgs e)
		{
			LayoutLibrary();
		}

		private void _f142e_(object sender, KeyEventArgs e)
		{
			if (_f12dd_)
				return;
			if (e.KeyCode == Keys.Delete)
				MenuItemDelete_Click(sender, e);
			else if (e.Control && e.KeyCode == Keys.C)
				MenuItemCopy_Click(sender, e);
			else if (e.Control && e.KeyCode == Keys.V)
				MenuItemPaste_Click(sender, e);
			else if (e.Control && e.KeyCode == Keys.A && currentLibrary != null)
			{
				foreach (FTCircuit circ in currentLibrary.circuit_tree)
					if (!circ.page_view.draw_rect.IsEmpty)
					{
						circ.page_view.state = Selected;
						if (!SelectedCircuits.Contains(circ))
							SelectedCircuits.Add(circ);
					}
				_f3cd_.Invalidate();
			}
			else if (e.KeyCode == Keys.Escape)
				_f1490_(false);
			else
				return;
			e.Handled = true;
		}

		/// <summary>A typed character starts a search: it goes into the search box.</summary>
		private void _f142f_(object sender, KeyPressEventArgs e)
		{
			if (_f12dd_ || char.IsControl(e.KeyChar))
				return;
			textBoxSearch.Focus();
			textBoxSearch.Text += e.KeyChar;
			textBoxSearch.SelectionStart = textBoxSearch.Text.Length;
			e.Handled = true;
		}

		private void tabControlLibraries_KeyPress(object sender, KeyPressEventArgs e)
		{
			_f142f_(sender, e);
		}

		// ---------------------------------------------------------------- tabs

		private void tabControlLibraries_TabCloseClicked(object sender, TabControlX.TabCloseClickedEventArgs e)
		{
			if (e.Index >= 0 && e.Index < tabControlLibraries.TabCount)
			{
				tabControlLibraries.SelectedIndex = e.Index;
				CloseSelectedLibrary(false);
				mainFrame._f1aeb_();
			}
		}

		private void tabControlLibraries_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;
			for (int i = 0; i < tabControlLibraries.TabCount; i++)
				if (tabControlLibraries.GetTabRect(i).Contains(e.Location))
				{
					tabControlLibraries.SelectedIndex = i;
					break;
				}
		}

		private void contextMenuStripTabs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MenuItemCloseFile.Enabled = CloseSelectedLibrary(true);
			MenuItemEdit.Enabled = _f1366_(true);
			MenuItemUnlockFile.Enabled = _f1367_(true);
			MenuItemSave.Enabled = _f1365_(true);
			MenuItemRenameLibraryFile.Enabled = currentLibrary != null && !currentLibrary._f14_ && !string.IsNullOrEmpty(currentLibrary.file_name) && File.Exists(currentLibrary.file_name);
		}

		private void _f1460_(object sender, EventArgs e)
		{
			CloseSelectedLibrary(false);
			mainFrame._f1aeb_();
		}

		/// <summary>Renames the library of the tab: its file and its title.</summary>
		private void MenuItemRenameLibraryFile_Click(object sender, EventArgs e)
		{
			try
			{
				FTProject prj = GetSelectedLibrary();
				if (prj == null || prj._f14_ || string.IsNullOrEmpty(prj.file_name) || !File.Exists(prj.file_name))
					return;
				string name = AskName(Path.GetFileNameWithoutExtension(prj.file_name));
				if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
					return;
				string new_file = Path.Combine(Path.GetDirectoryName(prj.file_name), name + Path.GetExtension(prj.file_name));
				if (File.Exists(new_file))
					return;
				File.Move(prj.file_name, new_file);
				prj.file_name = new_file;
				if (prj.circuit_tree != null)
					prj.circuit_tree.text = name;
				tabControlLibraries.SetTabTitle(tabControlLibraries.SelectedTab, name, true);
				tabControlLibraries.SelectedTab.ToolTipText = new_file;
			}
			catch { }
		}

		/// <summary>A one-line text dialog; null when cancelled.</summary>
		string AskName(string text)
		{
			return AskName(this, "FluidDraw Professional", text);
		}

		/// <summary>A one-line text dialog with the given title (the library and the project window ask names with it); null when cancelled.</summary>
		internal static string AskName(IWin32Window owner, string title, string text)
		{
			using (Form dlg = new Form())
			using (TextBox box = new TextBox())
			using (Button ok = new Button())
			using (Button cancel = new Button())
			{
				dlg.Text = title;
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.MinimizeBox = dlg.MaximizeBox = false;
				dlg.ShowInTaskbar = false;
				dlg.ClientSize = new Size(300, 70);
				box.SetBounds(8, 8, 284, 20);
				box.Text = text ?? "";
				ok.SetBounds(136, 40, 75, 23);
				ok.Text = SharedResources.TransProg("~ButtonOK");
				ok.DialogResult = DialogResult.OK;
				cancel.SetBounds(217, 40, 75, 23);
				cancel.Text = SharedResources.TransProg("~ButtonCancel");
				cancel.DialogResult = DialogResult.Cancel;
				dlg.Controls.AddRange(new Control[] { box, ok, cancel });
				dlg.AcceptButton = ok;
				dlg.CancelButton = cancel;
				return dlg.ShowDialog(owner) == DialogResult.OK ? box.Text.Trim() : null;
			}
		}

		// ---------------------------------------------------------------- context menu

		private void _f1441_(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool editable = currentLibrary != null && !currentLibrary._f14_;
			bool any = SelectedCircuits.Count > 0;
			FTTreeNode node = currentLibrary == null ? null : FindHitNode(_f3cd_.PointToClient(Cursor.Position), currentLibrary.circuit_tree);
			_f12e4_ = null;
			MenuItemCopy.Enabled = any;
			MenuItemPaste.Enabled = editable && Clipboard.ContainsText();
			MenuItemDelete.Enabled = editable && any;
			MenuItemRenameFile.Enabled = editable && SelectedCircuits.Count == 1 && SelectedCircuits[0].file_name != null;
			MenuItemComponentDescription.Enabled = editable && SelectedCircuits.Count == 1;
			MenuItemOpenTargetPage.Enabled = currentLibrary != null && currentLibrary._f4375_ && SelectedCircuits.Count == 1;
			MenuItemShowSymbols.Enabled = any || node != null;
			MenuItemShowAllSymbols.Checked = _f12dc_;
			MenuItemShowDefaultDesignation.Checked = ParentWnd._f1aa9_._f259d_;
			MenuItemAssignReferenceID.Enabled = editable && SelectedCircuits.Count == 1;
			MenuItemAddExistingSymbolFiles.Enabled = editable;
			MenuItemCreateNewSubFolder.Enabled = editable;
			MenuItemRemoveSubFolder.Enabled = editable && node != null;
			MenuItemRenameSubFolder.Enabled = editable && node != null;
			MenuItemWindowAlwaysOnTop.Checked = TopMost;
			MenuItemCopyToOtherLibrary.Visible = _f14c2_.Visible = MenuItemImport.Visible = MenuItemExport.Visible = _f14c5_.Visible = MenuItemCustomize.Visible = _f14c6_.Visible = false;
			_f1373_ = node;
		}

		private void _f145f_(object sender, ToolStripDropDownClosingEventArgs e)
		{
		}

		/// <summary>Copies the selected symbols (as the drawing window's clipboard text).</summary>
		private void MenuItemCopy_Click(object sender, EventArgs e)
		{
			try
			{
				FTCircuit.ComponentList<FTComponent> comps = CollectSelectedComponents();
				if (comps.Count > 0)
					ParentWnd._f1d12_(null, comps, null, 1d, false, false, -1L);
			}
			catch { }
		}

		/// <summary>Pastes the clipboard's objects as a new symbol into the folder under the mouse.</summary>
		private void MenuItemPaste_Click(object sender, EventArgs e)
		{
			try
			{
				if (currentLibrary == null || currentLibrary._f14_ || !Clipboard.ContainsText())
					return;
				XMLInOut io = new XMLInOut(knowledgeBase);
				io.creator_app = "FluidDraw Professional";
				var data = io._f4b00_(1, Clipboard.GetText());
				if (data == null)
					return;
				FTTreeNode target = _f1373_ ?? currentLibrary.circuit_tree;
				foreach (FTCircuit.ComponentList<FTComponent> comps in data.Values)
				{
					if (comps == null || comps.Count < 1)
						continue;
					FTCircuit circ = new FTCircuit(knowledgeBase, comps);
					circ.ChangeBasicUnit(1d, false);
					target.AddCircuitToTree(circ);
				}
				currentLibrary._f2f49_ = true;
				LayoutLibrary();
			}
			catch { }
		}

		/// <summary>Deletes the selected symbols of an unlocked library.</summary>
		private void MenuItemDelete_Click(object sender, EventArgs e)
		{
			try
			{
				if (currentLibrary == null || currentLibrary._f14_ || SelectedCircuits.Count < 1)
					return;
				foreach (FTCircuit circ in SelectedCircuits.ToArray())
					currentLibrary.circuit_tree.RemoveCircuitFromTree(circ);
				SelectedCircuits.Clear();
				currentLibrary._f2f49_ = true;
				LayoutLibrary();
				EnableMenuItems(false);
			}
			catch { }
		}

		/// <summary>Renames the file of the selected symbol (a folder library's .ct file or the stored name).</summary>
		private void MenuItemRenameFile_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedCircuits.Count != 1 || currentLibrary == null || currentLibrary._f14_)
					return;
				FTCircuit circ = SelectedCircuits[0];
				string name = AskName(Path.GetFileNameWithoutExtension(circ.file_name));
				if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
					return;
				string new_file = Path.Combine(Path.GetDirectoryName(circ.file_name) ?? "", name + Path.GetExtension(circ.file_name));
				if (File.Exists(circ.file_name))
					File.Move(circ.file_name, new_file);
				circ.file_name = new_file;
				currentLibrary._f2f49_ = true;
				_f3cd_.Invalidate();
			}
			catch { }
		}

		/// <summary>Edits the description (tooltip text) of the selected symbol.</summary>
		private void MenuItemComponentDescription_Click(object sender, EventArgs e)
		{
			if (SelectedCircuits.Count != 1 || currentLibrary == null || currentLibrary._f14_)
				return;
			string text = AskName(SelectedCircuits[0].description);
			if (text == null)
				return;
			SelectedCircuits[0].description = text;
			currentLibrary._f2f49_ = true;
			_f3cd_.Invalidate();
		}

		/// <summary>Opens the page that the selected connector symbol of an object list refers to.</summary>
		private void MenuItemOpenTargetPage_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedCircuits.Count != 1 || currentLibrary == null || currentLibrary.circuit_tree == null || currentLibrary.circuit_tree.Parent == null)
					return;
				foreach (FTCircuit circ in currentLibrary.circuit_tree.Parent)
				{
					FTComponent comp = circ.FindComponent(SelectedCircuits[0].object_ref_id);
					if (comp != null)
					{
						mainFrame._f2dc_(comp, circ, null);
						return;
					}
				}
			}
			catch { }
		}

		void SetTileSize(int size)
		{
			_f12f0_ = size;
			foreach (FTCircuit circ in currentLibrary == null ? Enumerable.Empty<FTCircuit>() : currentLibrary.circuit_tree.Cast<FTCircuit>())
				circ.page_view.bmp = null;
			LayoutLibrary();
		}

		private void MenuItemSymbolSizeLarge_Click(object sender, EventArgs e) { SetTileSize(96); }
		private void MenuItemSymbolSizeMedium_Click(object sender, EventArgs e) { SetTileSize(64); }
		private void MenuItemSymbolSizeSmall_Click(object sender, EventArgs e) { SetTileSize(40); }

		/// <summary>Shows or hides the selected symbols (or the folder under the mouse).</summary>
		private void MenuItemShowSymbols_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null)
				return;
			if (SelectedCircuits.Count > 0)
				foreach (FTCircuit circ in SelectedCircuits)
					circ.page_view.visible = !circ.page_view.visible;
			else if (_f1373_ != null)
				_f1373_.visible = !_f1373_.visible;
			LayoutLibrary();
		}

		private void _f1467_(object sender, EventArgs e)
		{
			_f12dc_ = !_f12dc_;
			MenuItemShowAllSymbols.Checked = _f12dc_;
			LayoutLibrary();
		}

		/// <summary>Gives the selected symbol of an unlocked library a new reference id (its circuit id).</summary>
		private void MenuItemAssignReferenceID_Click(object sender, EventArgs e)
		{
			if (SelectedCircuits.Count != 1 || currentLibrary == null || currentLibrary._f14_)
				return;
			string text = AskName(SelectedCircuits[0].object_ref_id.ToString());
			long id;
			if (text != null && long.TryParse(text, out id))
			{
				SelectedCircuits[0].object_ref_id = id;
				currentLibrary._f2f49_ = true;
			}
		}

		/// <summary>Adds symbol files (.ct, .circ, .sym) to the folder under the mouse.</summary>
		private void MenuItemAddExistingSymbolFiles_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null || currentLibrary._f14_)
				return;
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Multiselect = true;
				dlg.Filter = SharedResources.TransProg("~FileTypeAllFiles") + "|*.ct;*.circ;*.sym";
				if (dlg.ShowDialog(this) == DialogResult.OK)
					AddSymbolFiles(dlg.FileNames, _f1373_ ?? currentLibrary.circuit_tree);
			}
		}

		void AddSymbolFiles(IEnumerable<string> files, FTTreeNode target)
		{
			XMLInOut io = new XMLInOut(knowledgeBase);
			foreach (string file in files)
			{
				try
				{
					FTCircuit circ = io.ReadCircuitFile(file, null);
					if (circ == null)
						continue;
					circ.ChangeBasicUnit(1, false);
					target.AddCircuitToTree(circ);
					currentLibrary._f2f49_ = true;
				}
				catch { }
			}
			LayoutLibrary();
		}

		private void MenuItemCreateNewSubFolder_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null || currentLibrary._f14_)
				return;
			// adds a new subfolder (named by the user) to the folder under the mouse, else to the library's own node
			FTTreeNode node = _f1373_ ?? currentLibrary.circuit_tree;
			string name = AskName("");
			if (string.IsNullOrEmpty(name))
				return;
			FTTreeNode sub = new FTTreeNode(node);
			sub.text = name;
			sub.Parent = node;
			sub._f431d_ = false;
			if (node.TreeNodes == null)
				node.TreeNodes = new List<FTTreeNode>();
			if (!node.TreeNodes.Contains(sub))
				node.TreeNodes.Add(sub);
			if (sub.Circuits == null)
				sub.Circuits = new List<FTCircuit>();
			currentLibrary._f2f49_ = true;
			LayoutLibrary();
		}

		/// <summary>
		/// Renames a node of the unlocked library (named by the user); the library's own node (the rename command,
		/// _f1364_) is its title, shown on its tab.
		/// </summary>
		private void RenameNode(FTTreeNode node)
		{
			string name = AskName(node.text);
			if (string.IsNullOrEmpty(name))
				return;
			node.text = name;
			if (object.ReferenceEquals(node, currentLibrary.circuit_tree))
				tabControlLibraries.SetTabTitle(tabControlLibraries.SelectedTab, name, true);
			currentLibrary._f2f49_ = true;
		}

		private void MenuItemRemoveSubFolder_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null || currentLibrary._f14_ || _f1373_ == null || _f1373_.Parent == null)
				return;
			_f1373_.Parent.TreeNodes.Remove(_f1373_);
			_f1373_ = null;
			currentLibrary._f2f49_ = true;
			LayoutLibrary();
		}

		private void MenuItemRenameSubFolder_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null || currentLibrary._f14_ || _f1373_ == null)
				return;
			string name = AskName(_f1373_.text);
			if (string.IsNullOrEmpty(name))
				return;
			_f1373_.text = name;
			currentLibrary._f2f49_ = true;
			_f3cd_.Invalidate();
		}

		private void MenuItemExpandAllTreeViewNodes_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null)
				return;
			currentLibrary.circuit_tree._f4357_(false);
			LayoutLibrary();
		}

		private void MenuItemCollapseAllTreeViewNodes_Click(object sender, EventArgs e)
		{
			if (currentLibrary == null)
				return;
			currentLibrary.circuit_tree._f4357_(true);
			currentLibrary.circuit_tree._f431d_ = false;
			LayoutLibrary();
		}

		private void MenuItemWindowAlwaysOnTop_Click(object sender, EventArgs e)
		{
			TopMost = !TopMost;
			MenuItemWindowAlwaysOnTop.Checked = TopMost;
		}

		// ---------------------------------------------------------------- drag and drop of files

		private void _f1454_(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void _f1459_(object sender, DragEventArgs e)
		{
			_f1454_(sender, e);
		}

		/// <summary>Dropped libraries (.lib, folders) open as tabs; dropped symbol files go into the folder under the mouse.</summary>
		private void _f1458_(object sender, DragEventArgs e)
		{
			try
			{
				string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
				if (files == null)
					return;
				List<string> symbols = new List<string>();
				foreach (string file in files)
				{
					if (Directory.Exists(file) || string.Compare(Path.GetExtension(file), ".lib", true) == 0)
						AddLibraryTab(file);
					else
						symbols.Add(file);
				}
				if (symbols.Count > 0 && currentLibrary != null && !currentLibrary._f14_)
					AddSymbolFiles(symbols, FindOwnerNode(_f3cd_.PointToClient(new Point(e.X, e.Y)), currentLibrary.circuit_tree) ?? currentLibrary.circuit_tree);
			}
			catch { }
		}

		// ---------------------------------------------------------------- called by the main window

		/// <summary>The libraries of all tabs.</summary>
		public FTProject[] _f1351_()
		{
			List<FTProject> projects = new List<FTProject>();
			foreach (TabPage page in tabControlLibraries.TabPages)
				if (page != null && page.Tag is FTProject)
					projects.Add((FTProject)page.Tag);
			return projects.ToArray();
		}

		/// <summary>Shows a folder of a project (or a symbol tree) as a library tab.</summary>
		public FTProject AddLibraryTab(FTTreeNode sym_node, string tooltip_text, bool _f4375_, bool activate_new_tab = true)
		{
			try
			{
				FTProject prj = new FTProject(sym_node);
				prj._f4375_ = _f4375_;
				TabPage tab = new TabPage();
				tabControlLibraries.SetTabTitle(tab, SharedResources.TransProg(sym_node.text ?? ""), true);
				tab.Tag = prj;
				tab.ToolTipText = tooltip_text;
				tabControlLibraries.TabPages.Add(tab);
				_fe61_[prj] = new Point(0, 0);
				if (activate_new_tab)
				{
					tabControlLibraries.SelectedTab = tab;
					currentLibrary = prj;
				}
				sym_node._f431d_ = false;
				if (_f4375_)
					foreach (FTProject p in mainFrame.Projects)
						if (object.ReferenceEquals(sym_node.Parent, p.circuit_tree))
						{
							p._f1ecc_ = true;
							break;
						}
				LayoutLibrary();
				return prj;
			}
			catch { }
			return null;
		}

		/// <summary>Opens a library file (.lib) or a folder of symbol files as a tab; an open one is replaced.</summary>
		public FTProject AddLibraryTab(string file_name)
		{
			try
			{
				if (string.IsNullOrEmpty(file_name))
					return null;
				FileSystemWatcher watcher = null;
				FTProject prj;
				if (Directory.Exists(file_name))
				{
					prj = ReadFolderLibrary(file_name, true, null, default(CancellationToken), null);
					if (prj == null)
						return null;
					prj._f14_ = true;
					watcher = new FileSystemWatcher(file_name) { IncludeSubdirectories = true };
				}
				else
				{
					if (!File.Exists(file_name))
						return null;
					prj = LoadDoc(file_name, true);
					if (prj == null || prj.circuit_tree == null)
						return null;
					prj.file_name = file_name;
					prj._f2f49_ = false;
					if (prj._f4389_)
						_f1340_(prj, SharedResources.SymbolSpecification);
					try
					{
						if ((File.GetAttributes(file_name) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							prj._f14_ = true;
					}
					catch { prj._f14_ = true; }
					if (GalriVia.Options.FTOptions.OpenCommonLibraryWarning.Value && !prj._f14_)
						prj._f14_ = !mainFrame._f2160_(file_name, false);
					watcher = new FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(file_name)), Path.GetFileName(file_name));
				}
				foreach (TabPage old in tabControlLibraries.TabPages.Cast<TabPage>().ToArray())
				{
					FTProject other = old.Tag as FTProject;
					if (other != null && other.file_name != null && string.Compare(other.file_name, file_name, true) == 0)
					{
						tabControlLibraries.TabPages.Remove(old);
						_fe61_.Remove(other);
						if (fwatchers.ContainsKey(old))
						{
							fwatchers[old].Dispose();
							fwatchers.Remove(old);
						}
					}
				}
				TranslateTexts(showTranslationIdents ? language_program : null, prj, false);
				_f1436_(mainFrame.GetStoredEntries(file_name), prj.circuit_tree);
				_f1438_(mainFrame.GetStoredAltEntries(file_name), prj.circuit_tree);
				TabPage tab = new TabPage();
				tabControlLibraries.SetTabTitle(tab, prj.circuit_tree.text ?? Path.GetFileNameWithoutExtension(file_name), true);
				tab.Tag = prj;
				tab.ToolTipText = file_name;
				if (prj._f14_)
					tab.ImageIndex = 0;
				if (watcher != null)
				{
					watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
					watcher.SynchronizingObject = this;
					watcher.Changed += (s, a) => ReloadLibs.Add(file_name);
					watcher.Created += (s, a) => ReloadLibs.Add(file_name);
					watcher.Deleted += (s, a) => ReloadLibs.Add(file_name);
					watcher.Renamed += (s, a) => ReloadLibs.Add(file_name);
					watcher.EnableRaisingEvents = true;
					fwatchers[tab] = watcher;
				}
				tabControlLibraries.TabPages.Add(tab);
				_fe61_[prj] = new Point(0, 0);
				tabControlLibraries.SelectedTab = tab;
				currentLibrary = prj;
				sym_lib_graphics.Clear();
				LayoutLibrary();
				return prj;
			}
			catch { }
			return null;
		}

		/// <summary>Reads a folder of symbol files (.ct, .circ, .sym; dirinfo.ct names the folder) into a library.</summary>
		private FTProject ReadFolderLibrary(string path, bool validate_symbols, System.ComponentModel.BackgroundWorker worker, CancellationToken token, ProgressForm.SetProgressBarValueDelegate set_progress_val)
		{
			FTTreeNode node = ReadFolderNode(path, new XMLInOut(knowledgeBase), token);
			if (node == null)
				return null;
			FTProject prj = new FTProject(node);
			prj.file_name = path;
			node._f431d_ = false;
			foreach (FTCircuit circ in node)
				circ.ChangeBasicUnit(1, false);
			if (validate_symbols)
				_f137a_(node);
			return prj;
		}

		FTTreeNode ReadFolderNode(string path, XMLInOut io, CancellationToken token)
		{
			if (!Directory.Exists(path) || token.IsCancellationRequested)
				return null;
			FTTreeNode node = new FTTreeNode(null);
			node.text = Path.GetFileName(path.TrimEnd('\\', '/'));
			node.Circuits = new List<FTCircuit>();
			foreach (string file in Directory.GetFiles(path, "*.*").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (ext != ".ct" && ext != ".circ" && ext != ".sym")
					continue;
				FTCircuit circ = null;
				try { circ = io.ReadCircuitFile(file, null); } catch { }
				if (circ == null)
					continue;
				if (string.Compare(Path.GetFileName(file), "dirinfo.ct", true) == 0)
				{
					if (!string.IsNullOrEmpty(circ.description))
						node.text = circ.description;
				}
				else
					node.AddCircuitToTree(circ);
			}
			node.TreeNodes = new List<FTTreeNode>();
			foreach (string dir in Directory.GetDirectories(path))
			{
				FTTreeNode sub = ReadFolderNode(dir, io, token);
				if (sub != null)
				{
					sub.Parent = node;
					sub._f431d_ = true;
					node.TreeNodes.Add(sub);
				}
			}
			return node;
		}

		/// <summary>Reads a library from its bytes (read before by XMLInOut.ReadFileBytes).</summary>
		private FTProject ReadLibraryFromBytes(string file_name, byte[] data, bool validate_symbols, bool advance_progress_box, bool translate, CancellationToken token, ProgressForm.SetProgressBarValueDelegate set_progress_val, int file_count)
		{
			return LoadDocument(file_name, data, validate_symbols, advance_progress_box, translate, token, set_progress_val, file_count, 0, null);
		}

		/// <summary>
		/// Saves a library that has changed (auto_save: without asking). A folder library or a locked one is not saved.
		/// </summary>
		public bool SaveLibrary(FTProject prj, bool auto_save)
		{
			try
			{
				if (prj == null || prj.circuit_tree == null || string.IsNullOrEmpty(prj.file_name) || Directory.Exists(prj.file_name))
					return false;
				if (!prj._f2f49_)
					return true;
				if (prj._f14_ && !object.ReferenceEquals(prj, StandardSymbolTree))
					return false;
				if (!auto_save && MessageBox.Show(SharedResources.TransProg("~QuestionSaveChanges") + Environment.NewLine + prj.file_name,
					"FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return false;
				XMLInOut io = new XMLInOut(knowledgeBase);
				if (!io.WriteProjectFile(prj.file_name, prj, ParentWnd._f1aa9_._f2320_))
					return false;
				prj._f2f49_ = false;
				return true;
			}
			catch { }
			return false;
		}

		/// <summary>The first changed library that the auto save should write (locked and folder libraries are left out).</summary>
		public FTProject FindLibraryToAutoSave()
		{
			foreach (FTProject prj in _f1351_())
				if (prj != null && prj._f2f49_ && !prj._f14_ && !prj._f4375_ && !string.IsNullOrEmpty(prj.file_name) && File.Exists(prj.file_name))
					return prj;
			return null;
		}

		/// <summary>At the end: the file watchers stop.</summary>
		public void StopFileWatchers()
		{
			foreach (FileSystemWatcher watcher in fwatchers.Values)
			{
				try
				{
					watcher.EnableRaisingEvents = false;
					watcher.Dispose();
				}
				catch { }
			}
			fwatchers.Clear();
		}

		/// <summary>At the end: the window closes for real.</summary>
		public void CloseFinally()
		{
			_f12e5_ = true;
			if (toolTipWnd != null)
				toolTipWnd.HideTip();
		}

		/// <summary>Clears the selection of all open libraries (the drawing window's selection changed).</summary>
		public void _f1430_()
		{
			foreach (FTProject prj in _f1351_())
				if (prj != null && prj.circuit_tree != null)
					_ff61_(prj.circuit_tree);
			_f3cd_.Invalidate();
		}

		/// <summary>Shows or hides the filter row.</summary>
		public void ShowFilterRow(bool show)
		{
			_f134d_ = show;
			panelSearch.Visible = show;
			if (!show)
				textBoxSearch.Text = string.Empty;
			_f1499_(this, EventArgs.Empty);
			LayoutLibrary();
		}

		/// <summary>Whether the library has checked (selected) symbols to delete.</summary>
		public bool HasSymbolsToDelete()
		{
			return SelectedCircuits.Count > 0 && currentLibrary != null && !currentLibrary._f14_;
		}

		/// <summary>New circuits of an object list page go into its library node (the tab shows them).</summary>
		public void AddObjectListCircuits(List<FTCircuit> circuits, FTTreeNode node)
		{
			if (circuits == null || node == null)
				return;
			foreach (FTCircuit circ in circuits)
				if (!node._f2e71_(circ))
					node.AddCircuitToTree(circ);
			LayoutLibrary();
		}

		/// <summary>Hides (delete: removes) the logo objects of the symbols of the full library.</summary>
		public void _f130d_(bool delete)
		{
			foreach (FTProject prj in new FTProject[] { FullSymbolTree, StandardSymbolTree, _f12eb_ })
			{
				if (prj == null || prj.circuit_tree == null)
					continue;
				foreach (FTCircuit circ in prj.circuit_tree)
				{
					if (circ.Components == null)
						continue;
					foreach (FTComponent comp in circ.Components.ToArray())
						if (comp.DKI != null && comp.DKI.sym_name != null && comp.DKI.sym_name.ToLowerInvariant().Contains("logo"))
						{
							if (delete)
								circ.Components.Remove(comp);
							else
								comp.GraphProps.visible = false;
						}
					circ.page_view.bmp = null;
				}
			}
			_f3cd_.Invalidate();
		}

		/// <summary>Writes the symbol info (size and connectors of each symbol) that the ident code generator reads.</summary>
		public void WriteSymbolInfo(string xml_output)
		{
			try
			{
				File.WriteAllText(xml_output, GetSymbolInfoXml());
			}
			catch { }
		}

		public string GetSymbolInfoXml()
		{
			StringBuilder str = new StringBuilder();
			str.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			str.AppendLine("<symbol-infos>");
			HashSet<FTProject> done = new HashSet<FTProject>();
			foreach (FTProject prj in new FTProject[] { FullSymbolTree ?? StandardSymbolTree, _f12eb_ }.Concat(_f1351_()))
				if (prj != null && prj.circuit_tree != null && done.Add(prj))
					SymbolInfo(prj.circuit_tree, str);
			str.AppendLine("</symbol-infos>");
			return str.ToString();
		}

		static void SymbolInfo(FTTreeNode tree, StringBuilder str)
		{
			FTComponent.ComponentGraphics.LayerInfo.ExtentOptions extent_options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			foreach (FTCircuit circ in tree)
			{
				try
				{
					if (circ.file_name == null || circ.Components == null)
						continue;
					string name = Path.GetFileNameWithoutExtension(circ.file_name).ToLower();
					Rectangle extent = circ.GetRealExtent(extent_options).ToRectangle();
					str.AppendLine(string.Format("<symbol-info name=\"{0}\" width=\"{1}\" height=\"{2}\">", System.Security.SecurityElement.Escape(name), extent.Width, extent.Height));
					foreach (FTComponent comp in circ.Components)
						if (comp._f397e_ == null)
							foreach (FTConnector conn in comp.GetAllConnectors())
								str.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<connector ident=\"{0}\" x=\"{1}\" y=\"{2}\"/>",
									System.Security.SecurityElement.Escape(conn._id_string ?? ""), conn.Center.X - extent.X, conn.Center.Y - extent.Y));
					str.AppendLine("</symbol-info>");
				}
				catch { }
			}
		}

		// ---------------------------------------------------------------- expanded and hidden folders (saved per tab)

		static string NodePath(FTTreeNode node)
		{
			List<string> parts = new List<string>();
			for (FTTreeNode n = node; n != null && n.Parent != null; n = n.Parent)
				parts.Insert(0, n.text ?? "");
			return string.Join("\\", parts);
		}

		static IEnumerable<FTTreeNode> AllNodes(FTTreeNode node)
		{
			yield return node;
			if (node.TreeNodes != null)
				foreach (FTTreeNode sub in node.TreeNodes)
					foreach (FTTreeNode n in AllNodes(sub))
						yield return n;
		}

		/// <summary>The paths of the open folders of a library.</summary>
		public List<string> GetOpenFolderPaths(FTProject prj)
		{
			List<string> list = new List<string>();
			if (prj != null && prj.circuit_tree != null)
				foreach (FTTreeNode node in AllNodes(prj.circuit_tree))
					if (node.Parent != null && !node._f431d_)
						list.Add(NodePath(node));
			return list;
		}

		/// <summary>Opens the folders of the list (and closes the others).</summary>
		private void _f1436_(List<string> open, FTTreeNode tree)
		{
			if (open == null || tree == null)
				return;
			HashSet<string> set = new HashSet<string>(open, StringComparer.OrdinalIgnoreCase);
			foreach (FTTreeNode node in AllNodes(tree))
				if (node.Parent != null)
					node._f431d_ = !set.Contains(NodePath(node));
		}

		/// <summary>The paths of the hidden folders and symbols of a library (a symbol's path ends with its file name).</summary>
		public List<string> GetHiddenPaths(FTProject prj)
		{
			List<string> list = new List<string>();
			if (prj == null || prj.circuit_tree == null)
				return list;
			foreach (FTTreeNode node in AllNodes(prj.circuit_tree))
			{
				if (node.Parent != null && !node.visible)
					list.Add(NodePath(node));
				if (node.Circuits != null)
					foreach (FTCircuit circ in node.Circuits)
						if (!circ.page_view.visible && circ.file_name != null)
							list.Add(NodePath(node) + "|" + Path.GetFileName(circ.file_name));
			}
			return list;
		}

		private void _f1438_(List<string> hidden, FTTreeNode tree)
		{
			if (hidden == null || tree == null)
				return;
			HashSet<string> set = new HashSet<string>(hidden, StringComparer.OrdinalIgnoreCase);
			foreach (FTTreeNode node in AllNodes(tree))
			{
				if (node.Parent != null)
					node.visible = !set.Contains(NodePath(node));
				if (node.Circuits != null)
					foreach (FTCircuit circ in node.Circuits)
						if (circ.file_name != null)
							circ.page_view.visible = !set.Contains(NodePath(node) + "|" + Path.GetFileName(circ.file_name));
			}
		}

		// ---------------------------------------------------------------- symbols of the libraries

		/// <summary>The symbol of the tree whose file is named so (exact case first).</summary>
		public FTCircuit GetSymbolBySymName(string name, FTTreeNode tree, bool exact_case_first = true)
		{
			if (string.IsNullOrEmpty(name) || tree == null)
				return null;
			FTCircuit ignore_case = null;
			foreach (FTCircuit circ in tree)
			{
				if (circ.file_name == null)
					continue;
				string file = Path.GetFileNameWithoutExtension(circ.file_name);
				if (file == name)
					return circ;
				if (ignore_case == null && string.Compare(file, name, true) == 0)
					ignore_case = circ;
			}
			return ignore_case;
		}

		/// <summary>Loads a prototype symbol file of the program folder (the special valves and cylinders) when it is missing there.</summary>
		private void _f1315_(string name)
		{
			try
			{
				string file = Path.Combine(SharedResources.sym_path, name + ".sym");
				if (File.Exists(file))
					return;
				string installed = Path.Combine(SharedResources.inst_path, "sym", name + ".sym");
				if (File.Exists(installed))
				{
					Directory.CreateDirectory(SharedResources.sym_path);
					File.Copy(installed, file, false);
				}
			}
			catch { }
		}

		/// <summary>Progress of the loading box.</summary>
		private void _fd01_(int val)
		{
			try
			{
				if (progressDialog != null)
				{
					if (progressDialog.InvokeRequired)
						progressDialog.BeginInvoke(new Action(() => progressDialog.SetValue(val)));
					else
						progressDialog.SetValue(val);
				}
				else
					Program._fd01_(val);
			}
			catch { }
		}

		/// <summary>Marks symbols that have no graphics (drawn crossed out) and gives each symbol its description.</summary>
		private void _f137a_(FTTreeNode tree)
		{
			foreach (FTCircuit circ in tree)
			{
				if (circ.file_name == null)
					continue;
				string name = Path.GetFileNameWithoutExtension(circ.file_name);
				if (circ.Components == null || circ.Components.Count < 1)
					MissingSymbolNames.Add(name);
				if (string.IsNullOrEmpty(circ.description))
					circ.description = name;
			}
		}

		/// <summary>The text links of the symbols, with the program's link options.</summary>
		private void UpdateTextLinks(FTTreeNode tree)
		{
			if (tree == null)
				return;
			foreach (FTCircuit circ in tree)
			{
				try
				{
					FTCircuit.UpdateTextLinks(circ, new FTProject(""), knowledgeBase);
				}
				catch { }
			}
		}

		/// <summary>A library taken from the settings starts with no symbol marked (invalid).</summary>
		private void _f1426_(FTTreeNode tree, bool mark)
		{
			foreach (FTCircuit circ in tree)
				circ.page_view.invalid = false;
		}

		/// <summary>The background load of a library file (LoadDoc of SymForm.cs) runs in projectLoader too.</summary>
		private void _f1346_(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			Background_Document_Loader_DoWork(sender, e);
		}

		private void _f1347_(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			Background_Document_Loader_RunWorkerCompleted(sender, e);
		}

		/// <summary>
		/// The texts of the symbols in a language (null: their own texts): each symbol's description and its folders'
		/// texts come from the symbol specification's translations when the language has them.
		/// </summary>
		public void TranslateTexts(string lang)
		{
			TranslateTexts(lang, StandardSymbolTree, true);
			TranslateTexts(lang, FullSymbolTree, true);
		}

		public void TranslateTexts(string lang, FTProject prj, bool set_filename_as_circ_description)
		{
			if (prj == null || prj.circuit_tree == null)
				return;
			TranslateNode(prj.circuit_tree, lang, set_filename_as_circ_description);
		}

		/// <summary>The texts as loaded, kept while a language is shown.</summary>
		private Dictionary<object, string> original_texts = new Dictionary<object, string>();

		string Translate(string key, string lang)
		{
			return SharedResources.TranslateText(key, lang) ?? key;
		}

		void TranslateNode(FTTreeNode tree, string lang, bool set_filename_as_circ_description)
		{
			if (tree.Circuits != null)
				foreach (FTCircuit circ in tree.Circuits)
				{
					string original;
					if (!original_texts.TryGetValue(circ, out original))
						original_texts[circ] = original = circ.description;
					if (lang == null)
					{
						circ.description = original;
						continue;
					}
					string text = null;
					if (set_filename_as_circ_description && !string.IsNullOrEmpty(circ.file_name))
					{
						// The symbol's text key is "~" and the file name (at most 8 characters, else the part before '_').
						string name = Path.GetFileNameWithoutExtension(circ.file_name);
						text = Translate("~" + (name.Length > 8 ? name.Substring(0, 8) : name), lang);
						if (text.StartsWith("~") && name.IndexOf('_') > 0)
							text = Translate("~" + name.Substring(0, name.IndexOf('_')), lang);
					}
					if (text == null || text.StartsWith("~"))
					{
						text = string.IsNullOrEmpty(original) ? null : Translate(original.Trim(), lang);
						if (text != null && text.StartsWith("~"))
							MissingTranslationNames.Add(Path.GetFileNameWithoutExtension(circ.file_name ?? ""));
					}
					circ.description = text ?? original;
				}
			string node_text;
			if (!original_texts.TryGetValue(tree, out node_text))
				original_texts[tree] = node_text = tree.text;
			if (lang == null || string.IsNullOrEmpty(node_text))
				tree.text = node_text;
			else
			{
				string text = node_text.Trim();
				if (!text.StartsWith("~"))
				{
					string val = Translate("~" + text, lang);
					if (!val.StartsWith("~"))
						text = val;
				}
				tree.text = Translate(text, lang);
			}
			if (tree.TreeNodes != null)
				foreach (FTTreeNode sub in tree.TreeNodes)
					TranslateNode(sub, lang, set_filename_as_circ_description);
		}

		// ---------------------------------------------------------------- symbol specifications and update packages

		/// <summary>The symbol update packages applied to the libraries (ApplySymbolUpdates of SymForm.cs).</summary>
		private static void _f1338_(FTProject[] projects, Dictionary<string, SymbolSpec> specs)
		{
			ApplySymbolUpdates(projects, specs);
		}

		/// <summary>
		/// Applies the updates of a folder: sym5.xml merges into the specifications; each .fdupd package (from 2020-05 on,
		/// in name order) either merges its specifications (specs given) or removes, replaces and adds the symbols of the
		/// projects' trees. With languages given, the packages' texts are collected there.
		/// </summary>
		private static void _f1338_(string upd_path, FTProject[] projects, Dictionary<string, SymbolSpec> specs, Dictionary<string, Dictionary<string, string>> languages)
		{
			try
			{
				string sym5 = Path.Combine(upd_path, "sym5.xml");
				if (File.Exists(sym5))
				{
					Dictionary<string, SymbolSpec> updates = new XMLInOut(null).XMLReadSymUpdates(sym5, new Dictionary<string, string>(), languages);
					if (specs != null && updates != null)
						foreach (SymbolSpec spec in updates.Values)
							specs[spec.name] = spec;
				}
			}
			catch { }
			try
			{
				if (!Directory.Exists(upd_path))
					return;
				string[] files = Directory.GetFiles(upd_path, "*.fdupd");
				Array.Sort(files, StringComparer.OrdinalIgnoreCase);
				XMLInOut io = new XMLInOut(null);
				string tmp_path = Path.Combine(Path.GetTempPath(), "fdupd" + Guid.NewGuid().ToString("N"));
				foreach (string file in files)
				{
					int date;
					string stem = Path.GetFileNameWithoutExtension(file);
					if (stem.Length >= 6 && int.TryParse(stem.Substring(0, 6), out date) && date < 202005)
						continue;
					try
					{
						string dir = io.ExtractPlainZipFile(file, tmp_path);
						if (dir == null)
							continue;
						string[] xml_files = Directory.GetFiles(dir, "*.xml");
						Array.Sort(xml_files, StringComparer.OrdinalIgnoreCase);
						foreach (string xml_file in xml_files)
						{
							Dictionary<string, string> ids = new Dictionary<string, string>();
							Dictionary<string, SymbolSpec> updates = new XMLInOut(null).XMLReadSymUpdates(xml_file, ids, languages);
							if (specs != null)
							{
								if (updates != null)
									foreach (SymbolSpec spec in updates.Values)
										specs[spec.name] = spec;
								continue;
							}
							if (projects == null)
								continue;
							// Every REMOVE before any REPLACE, every REPLACE before any ADD.
							foreach (string kind in new string[] { "REMOVE:", "REPLACE:", "ADD:" })
								foreach (KeyValuePair<string, string> id in ids)
								{
									if (!id.Key.StartsWith(kind))
										continue;
									string name = id.Key.Substring(kind.Length);
									FTCircuit circ = null;
									if (kind != "REMOVE:")
									{
										circ = io.LoadCircuitFile(Path.ChangeExtension(Path.Combine(dir, name), ".circ"), null);
										if (circ == null)
											continue;
										circ.file_name = Path.GetFileName(circ.file_name ?? name + ".circ");
										circ.ChangeBasicUnit(1, false);
									}
									foreach (FTProject prj in projects)
									{
										if (prj == null || prj.circuit_tree == null)
											continue;
										FTTreeNode node = kind == "ADD:" ? FindNodeByPath(prj.circuit_tree, id.Value) : null;
										foreach (FTTreeNode n in AllNodes(prj.circuit_tree))
										{
											if (n.Circuits == null)
												continue;
											FTCircuit old = n.Circuits.FirstOrDefault(c => c.file_name != null && string.Compare(Path.GetFileNameWithoutExtension(c.file_name), name, true) == 0);
											if (old == null || kind == "ADD:" && !object.ReferenceEquals(n, node))
												continue;
											int index = n.Circuits.IndexOf(old);
											n.Circuits.RemoveAt(index);
											if (kind == "REPLACE:")
												n.Circuits.Insert(index, circ);
										}
										if (kind == "ADD:" && node != null)
											node.AddCircuitToTree(circ);
									}
								}
						}
						Directory.Delete(dir, true);
					}
					catch { }
				}
				if (Directory.Exists(tmp_path))
					Directory.Delete(tmp_path, true);
			}
			catch { }
		}

		/// <summary>The folder at the path (folder texts joined with '\', without the root's text); null when missing.</summary>
		static FTTreeNode FindNodeByPath(FTTreeNode root, string path)
		{
			FTTreeNode node = root;
			if (string.IsNullOrEmpty(path))
				return node;
			foreach (string part in path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (node.TreeNodes == null)
					return null;
				node = node.TreeNodes.FirstOrDefault(n => string.Compare(n.text, part, true) == 0);
				if (node == null)
					return null;
			}
			return node;
		}

		/// <summary>
		/// Gives the symbols of a library their specification: the symbol name (the file name without a "_n" suffix when
		/// only that has a specification) and the configuration of the main component.
		/// </summary>
		private static void _f1340_(FTProject prj, Dictionary<string, SymbolSpec> specs)
		{
			if (prj == null || prj.circuit_tree == null || specs == null)
				return;
			foreach (FTCircuit circ in prj.circuit_tree)
			{
				try
				{
					if (circ.file_name == null || circ.Components == null)
						continue;
					string name = Path.GetFileNameWithoutExtension(circ.file_name);
					if (!specs.ContainsKey(name))
						name = System.Text.RegularExpressions.Regex.Replace(name, @"_\d+", "");
					SymbolSpec spec;
					if (!specs.TryGetValue(name, out spec))
						continue;
					foreach (FTComponent comp in circ.Components)
					{
						if (comp._f397e_ != null || comp.DKI == null)
							continue;
						if (string.IsNullOrEmpty(comp.DKI.sym_name))
							comp.DKI.sym_name = name;
						if (!string.IsNullOrEmpty(spec.config_params))
						{
							if (comp._f3a3c_ == null)
								comp._f3a3c_ = new FTComponent.SymbolData();
							comp._f3a3c_._f52a_ = spec.config_params;
						}
					}
				}
				catch { }
			}
		}

		// ---------------------------------------------------------------- ident codes

		/// <summary>The symbols of an ident code (the assembler over the open libraries and the product list of the symbol library setting).</summary>
		public FTCircuit.ComponentList<FTComponent> AssembleIdentCode(string ident_code, bool call_symbol_service, bool set_used_layer_debug, double basic_unit, string domain, out string message, bool show_errors)
		{
			message = null;
			try
			{
				PritaToCode assembler = CreateIdentCodeAssembler() ?? new PritaToCode(knowledgeBase, new List<FTProject>(_f1351_()), null, false);
				FTCircuit.ComponentList<FTComponent> comps = assembler.Assemble(ident_code, basic_unit, out message);
				if (comps == null && show_errors && !string.IsNullOrEmpty(message))
					mainFrame._f1bbe_(message);
				return comps;
			}
			catch { }
			return null;
		}

		/// <summary>
		/// The symbols of a part by its ident codes, keyed by plan type (the IMX generator first, then the assembler).
		/// </summary>
		public bool _f13ed_(string types, string ident1, string ident2, string part_no, List<XMLInOut.DkiDbStruct.CustomPartNumberEntry> orderings, double basic_unit, string key, bool show_errors, out string circuit_name, out Dictionary<string, FTCircuit.ComponentList<FTComponent>> assembled, out bool cancelled)
		{
			circuit_name = null;
			assembled = null;
			cancelled = false;
			try
			{
				bool retry;
				FTCircuit.ComponentList<FTComponent>[] imx = AssembleIdentCodesIMX(SharedResources.language_program, new string[] { ident1 }, new string[] { ident2 }, new string[] { part_no }, out retry, out cancelled);
				FTCircuit.ComponentList<FTComponent> comps = imx != null && imx.Length > 0 ? imx[0] : null;
				if (cancelled)
					return false;
				string message;
				if (comps == null || comps.Count < 1)
					comps = AssembleIdentCode(string.IsNullOrEmpty(ident1) ? ident2 : ident1, false, false, basic_unit, null, out message, show_errors);
				if (comps == null || comps.Count < 1)
					return false;
				if (basic_unit > 0 && basic_unit != 1d && imx != null && imx.Length > 0 && imx[0] != null)
					FTCircuit.ChangeBasicUnit(comps, basic_unit, false);
				string type = string.IsNullOrEmpty(types) ? PritaToCode.AssembledSymbolType : types.Split(';')[0];
				assembled = new Dictionary<string, FTCircuit.ComponentList<FTComponent>> { { type, comps } };
				circuit_name = string.IsNullOrEmpty(ident1) ? ident2 : ident1;
				return true;
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Whether the texts are a part's ident codes (a part of the product lists has them); part_no becomes that part's number.
		/// </summary>
		public bool _f13f5_(string ident1, string ident2, ref string part_no)
		{
			if (string.IsNullOrWhiteSpace(ident1) && string.IsNullOrWhiteSpace(ident2))
				return false;
			try
			{
				foreach (List<XMLInOut.DkiDbStruct> list in mainFrame._f229d_.Values)
					foreach (XMLInOut.DkiDbStruct part in list)
						if (!string.IsNullOrEmpty(part.ident1) && string.Compare(part.ident1, ident1, true) == 0 && (string.IsNullOrEmpty(ident2) || string.Compare(part.ident2 ?? "", ident2, true) == 0)
							|| !string.IsNullOrEmpty(ident2) && string.Compare(part.ident2 ?? "", ident2, true) == 0 && string.IsNullOrEmpty(ident1))
						{
							part_no = part.partno;
							return true;
						}
			}
			catch { }
			return false;
		}

		/// <summary>The plan types (symbol types) that symbols of parts can be assembled for.</summary>
		public List<string> _f13eb_()
		{
			List<string> types = new List<string> { PritaToCode.AssembledSymbolType };
			if (!types.Contains("MF0"))
				types.Add("MF0");
			return types;
		}

		/// <summary>
		/// Stand-in for the maker's online symbol service (not part of this code): every request fails with a reason, so
		/// the callers report the ident code as unresolved.
		/// </summary>
		private System.Threading.Tasks.Task<(bool success, string failure_reason, Dictionary<string, FTCircuit.ComponentList<FTComponent>> comps, string save_filename, bool cancelled)>
			GetSymbolsFromSymbolServiceAsync(string type, string ident1, string ident2, string part_no, string domain, double timeout, string lang, bool debug, CancellationToken token, bool save)
		{
			return System.Threading.Tasks.Task.FromResult((false, SharedResources.TransProg("~MessageNoInternetConnectionAvailable"), (Dictionary<string, FTCircuit.ComponentList<FTComponent>>)null, (string)null, token.IsCancellationRequested));
		}

		private FTTreeNode _f1373_;
	}

}
