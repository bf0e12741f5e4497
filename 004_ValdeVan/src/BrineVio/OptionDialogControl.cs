using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace BrineVio {
	/// <summary>
	/// Option-Dialog Control
	/// </summary>
	public partial class OptionDialogControl : UserControl {
		/// <summary>
		/// Fires, if the value of a cell has changed.
		/// </summary>
		public event EventHandler<FSOptionEventArgs> CellValueChanged;
		/// <summary>
		/// Raises the <see cref="BrineVio.OptionDialogControl.CellValueChanged"/> event.
		/// </summary>
		/// <param name="sender">The cell that raises the event.</param>
		/// <param name="e">An <see cref="BrineVio.FSOptionEventArgs"/> that contains the event data. </param>
		public virtual void OnCellValueChanged(object sender, FSOptionEventArgs e) {
			// Copied to a local so a handler removed between the check and the call cannot cause a
			// null call.
			var ev = this.CellValueChanged;
			if (ev != null) ev(sender, e);
		}

		/// <summary>
		/// Fires, if a cell has been clicked.
		/// </summary>
		public event EventHandler<OptionClickedEventArgs> CellClicked;
		/// <summary>
		/// Raises the <see cref="BrineVio.OptionDialogControl.CellClicked"/> event.
		/// </summary>
		/// <param name="sender">The cell that raises the event.</param>
		/// <param name="e">An <see cref="BrineVio.OptionClickedEventArgs"/> that contains the event data. </param>
		public virtual void OnCellClicked(object sender, OptionClickedEventArgs e) {
			var ev = this.CellClicked;
			if (ev != null) ev(sender, e);
		}

		/// <summary>
		/// Fires, if a new cell has been created.
		/// </summary>
		public event EventHandler<OptionClickedEventArgs> CellCreated;
		/// <summary>
		/// Raises the <see cref="BrineVio.OptionDialogControl.CellCreated"/> event.
		/// </summary>
		/// <param name="sender">The cell that raises the event.</param>
		/// <param name="e">An <see cref="BrineVio.OptionClickedEventArgs"/> that contains the event data. </param>
		protected virtual void OnCellCreated(OptionCell sender, OptionClickedEventArgs e) {
			var ev = this.CellCreated;
			if (ev != null) ev(sender, e);
		}

		/// <summary>
		/// Fires, before a cell is disposed, or its control is removed from its parent.
		/// </summary>
		public event EventHandler<OptionClickedEventArgs> BeforeCellRemoved;
		/// <summary>
		/// Raises the <see cref="BrineVio.OptionDialogControl.BeforeCellRemoved"/> event.
		/// </summary>
		/// <param name="sender">The cell that raises the event.</param>
		/// <param name="e">An <see cref="BrineVio.OptionClickedEventArgs"/> that contains the event data. </param>
		protected virtual void OnBeforeCellRemoved(OptionCell sender, OptionClickedEventArgs e) {
			var ev = this.BeforeCellRemoved;
			if (ev != null) ev(sender, e);
		}

		/// <summary>
		///  Allows to load controls after something.
		/// </summary>
		public bool AllowControlLoading { set { OptionTable.AllowControlLoading = value; } }


		/// <summary>
		/// Get the full height of all regions (header, body and footer)
		/// </summary>
		public float FullHeight {
			get {
				float h = 0;

				// Sum of the regions present, e.g. header 30, body 400, footer 20 gives 450.
				if (this._header != null) h += this._header.FullHeight;
				if (this.table != null) h += this.table.FullHeight;
				if (this._footer != null) h += this._footer.FullHeight;

				return h;
			}
		}

		/// <summary>
		/// Gets or sets the padding region around the content area.
		/// </summary>
		public new Padding Padding {
			// Applied to the inner layout panel that holds all three regions.
			get { return this._tableLayoutPanel.Padding; }
			set { this._tableLayoutPanel.Padding = value; }
		}

		/// Gets or sets the location of the automatic scroll position.
		public Point AutoScrollPosition {
			get { return this._scrollPanel.AutoScrollPosition; }
			set { this._scrollPanel.AutoScrollPosition = value; }
		}

		/// Gets or sets the automatic scroll margin.
		public Size AutoScrollMargin {
			get { return this._scrollPanel.AutoScrollMargin; }
			set { this._scrollPanel.AutoScrollMargin = value; }
		}

		// Private ==============================
		/// Event mask saved while drawing is locked
		IntPtr handleRedraw = IntPtr.Zero;

		private const int WM_SETREDRAW = 0xB;
		private const int WM_USER = 0x400;
		private const int EM_GETEVENTMASK = WM_USER + 59;
		private const int EM_SETEVENTMASK = WM_USER + 69;

		[DllImport("user32", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

		int lockLayout = 0;
		/// <summary>
		/// Deactivates control drawing
		/// </summary>
		public void LockDrawing() {
			// Locks nest: only the outermost LockDrawing stops painting and only the matching last
			// UnlockDrawing resumes it. CalcLayout locks again inside CreateControls, taking the
			// count to 2. Every lock needs exactly one unlock.
			if (this.lockLayout == 0) {
				SendMessage(this.Handle, WM_SETREDRAW, 0, IntPtr.Zero);

				// The event mask saved here is restored when the outermost lock is released.
				this.handleRedraw = SendMessage(this.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
			}

			this.lockLayout++;
		}

		/// <summary>
		/// Reactivates control drawing
		/// </summary>
		public void UnlockDrawing() {
			this.lockLayout--;
			if (this.lockLayout == 0) {
				SendMessage(this.Handle, EM_SETEVENTMASK, 0, this.handleRedraw);
				SendMessage(this.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
				// Painting was suppressed, so children are invalidated too to repaint everything
				// that changed meanwhile.
				this.Invalidate(true);
			}
		}


		readonly ScrollTablePanel _scrollPanel;
		readonly ScrollTablePanel _sectionMiddle;
		readonly ScrollTablePanel _sectionBottom;
		OptionTable _header;
		OptionTable table;
		OptionTable _footer;

		/// <summary>
		/// Initializes a new instance of the OptionDialogControl class.
		/// </summary>
		public OptionDialogControl() {
			InitializeComponent();

			this._sectionMiddle = new ScrollTablePanel { IsMiddleRegion = true };
			this._scrollPanel = new ScrollTablePanel { AutoScroll = true };
			this._sectionBottom = new ScrollTablePanel { IsMiddleRegion = true };

			// Row 0 is the header, row 1 the scrollable body, row 2 the footer. CalcLayout and
			// DeleteOptionCells address RowStyles by these indexes.
			this._tableLayoutPanel.Controls.Add(this._sectionMiddle, 0, 0);
			this._tableLayoutPanel.Controls.Add(this._scrollPanel, 0, 1);
			this._tableLayoutPanel.Controls.Add(this._sectionBottom, 0, 2);
		}

		/// <summary>
		/// Creates the controls of the OptionDialog.
		/// </summary>
		/// <param name="xmlString">The XML string with the option dialog definition.</param>
		/// <param name="keepScrollPos">If set to <c>true</c> keeps scroll position.</param>
		/// <returns><c>true</c>, if options are successfully created; otherwise, <c>false</c>.</returns>
		public bool CreateControls(string xmlString, bool keepScrollPos) {
			return this.CreateControls(xmlString, null, keepScrollPos);
		}

		/// <summary>
		/// Creates the controls of the OptionDialog.
		/// </summary>
		/// <param name="xmlString">The XML string with the option dialog definition.</param>
		/// <param name="cellFactory">A class to create additional cell classes.</param>
		/// <param name="keepScrollPos">If set to <c>true</c> keeps scroll position.</param>
		/// <returns><c>true</c>, if options are successfully created; otherwise, <c>false</c>.</returns>
		public bool CreateControls(string xmlString, OptionCellFactory cellFactory, bool keepScrollPos) {
			var o = new XmlDocument();
			// With no resolver, DTDs and external entities referenced by the string are not
			// fetched.
			o.XmlResolver = null;
			o.LoadXml(xmlString);

			return this.CreateControls(o.DocumentElement, cellFactory, keepScrollPos);
		}

		/// <summary>
		/// Creates the controls of the OptionDialog.
		/// </summary>
		/// <param name="node">The node with the option dialog definition.</param>
		/// <param name="keepScrollPos">If set to <c>true</c> keeps scroll position.</param>
		/// <returns><c>true</c>, if options are successfully created; otherwise, <c>false</c>.</returns>
		public bool CreateControls(XmlNode node, bool keepScrollPos) {
			return this.CreateControls(node, null, keepScrollPos);
		}

		/// <summary>
		/// Creates the controls of the OptionDialog.
		/// </summary>
		/// <param name="node">The node with the option dialog definition.</param>
		/// <param name="cellFactory">A class to create additional cell classes.</param>
		/// <param name="keepScrollPos">If set to <c>true</c> keeps scroll position.</param>
		/// <returns><c>true</c>, if options are successfully created; otherwise, <c>false</c>.</returns>
		public bool CreateControls(XmlNode node, OptionCellFactory cellFactory, bool keepScrollPos) {
			if (node == null) return false;

			// Taken before the cells are deleted because the rebuild resets the scroll. The getter
			// reports negative offsets, e.g. (0,-120) after scrolling down 120 pixels; CalcLayout
			// negates them for the setter.
			var position = this._scrollPanel.AutoScrollPosition;			

			LockDrawing();
			try {
				// Unhooks and disposes the previous tables first, so the handlers below are
				// attached to fresh tables only and fire once per event.
				this.DeleteOptionCells();

				CreateSection("page-header", node, cellFactory);
				CreateSection("page-body", node, cellFactory);
				CreateSection("page-footer", node, cellFactory);
				
				// Header and footer alone do not count; a body table is required.
				if (this.table == null) return false;

				// CellCreated is raised for header, body and footer cells in that order, before
				// the value and click handlers are wired and before layout.
				foreach (var cell in this.AllCells) {
					this.OnCellCreated(cell, new OptionClickedEventArgs(cell.Ident));
				}
			
				if (this._header != null) {
					this._header.CellValueChanged += this.cell_ValueChanged;
					this._header.CellClicked += this.cell_Clicked;
				}
				
				this.table.CellValueChanged += this.cell_ValueChanged;
				this.table.CellClicked += this.cell_Clicked;

				if (this._footer != null) {
					this._footer.CellValueChanged += this.cell_ValueChanged;
					this._footer.CellClicked += this.cell_Clicked;
				}
				
				this.CalcLayout(keepScrollPos, position);
			}
			catch (Exception) { return false; }
			finally { UnlockDrawing(); }
			
			return true;
		}

		/// <summary>
		/// Creates a new option section.
		/// </summary>
		/// <param name="region">The XML node that describes the new option section.</param>
		/// <param name="node">The XML node.</param>
		/// <param name="cellFactory">A class to create additional cell classes.</param>
		/// <exception cref="System.Exception">The exception that is thrown in the event of a fatal application error.</exception>
		private void CreateSection(string region, XmlNode node, OptionCellFactory cellFactory) {
			var headerPath = ".//" + region;
			
			// The region is searched at any depth. Without a page-body element the whole node
			// becomes the body, while a missing header or footer is just skipped.
			if (node.SelectSingleNode(headerPath) == null) {
				if (region == "page-header" || region == "page-footer") return;
				
				this.table = OptionTable.Create(node as XmlElement, cellFactory);
				this._scrollPanel.OptionTable = this.table;
				return;
			}

			// Works on a deep clone so the caller's node stays intact and the next region can be
			// cut from the same source.
			var headerNode = node.CloneNode(true);
			// Drops the groups that are siblings of the region, so only the region's own content
			// stays. Other sibling elements and groups elsewhere in the tree are kept.
			var removePath = ".//" + region + "/following-sibling::group | .//" + region + "/preceding-sibling::group";

			foreach (XmlNode origin in headerNode.SelectNodes(removePath))
				origin.ParentNode.RemoveChild(origin);
			
			// The replace is textual: every occurrence of the region name inside the clone,
			// including attribute values and text, becomes "group", so OptionTable reads the
			// region as an ordinary group.
			headerNode.InnerXml = headerNode.InnerXml.Replace(region, "group");
			
			if (region == "page-header") {
				this._header = OptionTable.Create(headerNode as XmlElement, cellFactory);
				this._sectionMiddle.OptionTable = this._header;
				return;
			}
			if (region == "page-body") {
				this.table = OptionTable.Create(headerNode as XmlElement, cellFactory);
				this._scrollPanel.OptionTable = this.table;
				return;
			}
			if (region == "page-footer") {
				this._footer = OptionTable.Create(headerNode as XmlElement, cellFactory);
				this._sectionBottom.OptionTable = this._footer;
			}
		}
		
		/// <summary>
		/// Deletes all option cells.
		/// </summary>
		public void DeleteOptionCells() {
			foreach (var cell in this.AllCells) {
				// Listeners are told before the control leaves its parent, so they still see the
				// cell as it was.
				this.OnBeforeCellRemoved(cell, new OptionClickedEventArgs(cell.Ident));

				var cell2 = cell as ControlCell;
				// Only controls of ControlCells marked as belonging to the dialog are detached;
				// other cell controls stay where they are.
				if (cell2 != null && cell2.BelongsToOptionsDialog && cell.CellControl != null) {
					var parent = cell.CellControl.Parent;
					parent?.Controls.Remove(cell.CellControl);
				}
			}

			if (this._header != null) {
				this._header.CellValueChanged -= this.cell_ValueChanged;
				this._header.CellClicked -= this.cell_Clicked;
				this._header.Dispose();
				this._header = null;

				this._sectionMiddle.OptionTable = null;
				// An absolute height of 0 collapses the header row; the body row keeps its 100
				// percent.
				this._tableLayoutPanel.RowStyles[0].Height = 0;
				this._sectionMiddle.Invalidate();
			}
			
			if (this.table != null) {
				this.table.CellValueChanged -= this.cell_ValueChanged;
				this.table.CellClicked -= this.cell_Clicked;
				this.table.Dispose();
				this.table = null;

				this._scrollPanel.OptionTable = null;
				this._scrollPanel.Invalidate();
			}

			if (this._footer != null) {
				this._footer.CellValueChanged -= this.cell_ValueChanged;
				this._footer.CellClicked -= this.cell_Clicked;
				this._footer.Dispose();
				this._footer = null;

				this._sectionBottom.OptionTable = null;
				this._tableLayoutPanel.RowStyles[2].Height = 0;
				this._sectionBottom.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets an option cell for a ident.
		/// </summary>
		/// <param name="ident">The ident of the cell.</param>
		/// <returns>The option cell or <c>null</c> if ident could not be found.</returns>
		public OptionCell GetOptionCell(string ident) {
			return GetOptionCell(ident, false);
		}
		
		/// <summary>
		/// Gets an option cell for a ident.
		/// </summary>
		/// <param name="ident">The ident of the cell.</param>
		/// <param name="getDescriptionCell">if set to <c>true</c> it returns the corresponding description cell.</param>
		/// <returns>The option cell or <c>null</c> if ident could not be found.</returns>
		public OptionCell GetOptionCell(string ident, bool getDescriptionCell) {
			OptionCell cell = null;
			
			try {
				// Body, then header, then footer: for a duplicate ident the first match wins. Any
				// exception from a table indexer leaves the result null.
				if (this.table != null)
					cell = this.table[ident, getDescriptionCell];
				
				if (cell == null && this._header != null)
					cell = this._header[ident, getDescriptionCell];
			
				if (cell == null && this._footer != null)
					cell = this._footer[ident, getDescriptionCell];
			}
			catch (Exception) {}
			
			return cell;
		}
		
		/// <summary>
		/// Gets all option cells.
		/// </summary>
		/// <returns>An option cell enumerator.</returns>
		public IEnumerable<OptionCell> GetAllOptionCells() {
			foreach (var cell in this.AllCells) {
				// Cells without an ident are not reported.
				if (!string.IsNullOrEmpty(cell.Ident)) yield return cell;
			}
		}

		/// <summary>
		/// Gets all option cells for ident.
		/// </summary>
		/// <returns>An option cell enumerator.</returns>
		public IEnumerable<OptionCell> GetOptionCellsForIdent(string ident) {
			if (string.IsNullOrEmpty(ident)) yield break;

			foreach (var cell in this.AllCells) {
				if (string.IsNullOrEmpty(cell.Ident)) continue;

				// An ident without a dot matches cells whose ident starts with it (case-sensitive)
				// or equals it ignoring case. With a dot only the case-insensitive equality
				// counts. "size" matches "size", "sizeX" and "SIZE"; "size.w" matches only
				// "size.w" and "SIZE.W".
				if ((ident.Contains(".") || !cell.Ident.StartsWith(ident))
					&& !string.Equals(cell.Ident, ident, StringComparison.OrdinalIgnoreCase))
					continue;

				yield return cell;
			}
		}

		IEnumerable<OptionCell> AllCells {
			get {
				if (this._header != null) foreach (var cell in this._header.Cells) yield return cell;
				if (this.table != null) foreach (var cell in this.table.Cells) yield return cell;
				if (this._footer != null) foreach (var cell in this._footer.Cells) yield return cell;
			}
		}

		// Control-Events
		private void cell_Clicked(object sender, OptionClickedEventArgs e) {
			this.OnCellClicked(sender, e);
		}

		private void cell_ValueChanged(object sender, FSOptionEventArgs e) {
			this.OnCellValueChanged(sender, e);
		}

		// Layout
		private void CalcLayout(bool restoreLastScrollPos, Point position) {
			// Without a body table nothing is laid out, even if a header or footer exists.
			if (this.table != null) {
				this.LockDrawing();
				try {
				if (this._header != null) {
					this._header.CalcLayout();
					// FullHeight is truncated, e.g. 48.7 gives a 48-pixel row.
					this._tableLayoutPanel.RowStyles[0].Height = (int)this._header.FullHeight;
				}
				this.table.CalcLayout();
				
				// Applied after the body layout, so the restored offset refers to the new content
				// size.
				if (restoreLastScrollPos)
					this._scrollPanel.AutoScrollPosition = new Point(-position.X, -position.Y);

				if (this._footer != null) {
					this._footer.CalcLayout();
					this._tableLayoutPanel.RowStyles[2].Height = (int)this._footer.FullHeight;
				}
				} finally { this.UnlockDrawing(); }
			}
		}

		// system events
		/// <summary>
		/// Raises the Resize event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// A resize recomputes layout but does not restore a saved scroll position.
			this.CalcLayout(false, Point.Empty);
		}

		/// <summary>
		/// Raises the CreateControl method.
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();

			if (this.ParentForm != null) {
				// Lets listeners receive BeforeCellRemoved when the hosting form closes.
				this.ParentForm.FormClosing += this.ParentForm_FormClosing;
			}
		}

		private void ParentForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Only notifies; the cells and their controls are not removed here.
			foreach (var cell in this.AllCells) {
				this.OnBeforeCellRemoved(cell, new OptionClickedEventArgs(cell.Ident));
			}
		}

		/// <summary>
		/// Immediately moves the specified point into view.
		/// </summary>
		/// <param name="point">The location to scroll to viewable region.</param>
		public void ScrollControlIntoView(Point point) {
			// The setter takes positive offsets, the opposite sign of what the getter reports.
			this._scrollPanel.AutoScrollPosition = point;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
			this._tableLayoutPanel = new TableLayoutPanel();
			this.SuspendLayout();
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.ColumnCount = 1;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._tableLayoutPanel.Dock = DockStyle.Fill;
			this._tableLayoutPanel.Location = new Point(0, 0);
			this._tableLayoutPanel.Margin = new Padding(0);
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.RowCount = 3;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
			this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
			this._tableLayoutPanel.Size = new Size(144, 144);
			this._tableLayoutPanel.TabIndex = 0;
			// 
			// OptionDialogControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this._tableLayoutPanel);
			this.DoubleBuffered = true;
			this.Name = "OptionDialogControl";
			this.ResumeLayout(false);

		}
		private TableLayoutPanel _tableLayoutPanel;
		#endregion
	}
}
