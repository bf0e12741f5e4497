/*
 * Represents one cell of a parameter table. It keeps the cell's string value, its kind and role,
 * its grid position and span, its DPI-scaled paddings and size limits, and the WinForms control
 * that shows it. Setting Type builds the matching control and wires its events. Setting Value
 * pushes the string into that control, and the control's change events write back into the value
 * and raise CellEvent unless the table control reports UpdatingControls. Layout runs in two steps:
 * GetNeededSize measures the content and stores the needed width and height, then PlaceControl
 * sizes and positions the control inside the rectangle it is given. ValueRange and ValueNames feed
 * radio buttons and combo box items, and the shared "..." value button of text box cells is
 * coordinated through the owner table's ActiveButton.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HeaderNames = FS5PropertyControlManual.ColumnLabels;
using PropertyCell = FS5PropertyControlManual.ParameterCell;

namespace FS5PropertyControlManual{
	/// <summary>
	/// one Cell of FX5 TableLayoutPanel
	/// </summary>
	internal class ParameterCell {
        /// <summary>
        /// Sum of the already DPI-scaled left and right padding; GetNeededSize adds it to measured
        /// widths and PlaceControl subtracts it from the control size.
        /// </summary>
        public int HorizontalPadding {
            get {
                return paddingLeft + paddingRight;
            }
        }
        /// <summary>
        /// Sum of the already DPI-scaled top and bottom padding, used the same way as
        /// HorizontalPadding for heights.
        /// </summary>
        public int VerticalPadding {
            get {
                return paddingTop + paddingBottom;
            }
        }
        /// <summary>
        /// The stored value is the given pixel count scaled by the vertical DPI of the owner
        /// table's control, relative to 96 DPI; at 144 DPI a value of 4 becomes 6. If the owner
        /// table or its control is missing, or creating graphics throws, the unscaled value is
        /// kept.
        /// </summary>
        public int PaddingBottom {
			get {
				return paddingBottom;
			}
			set
			{
				paddingBottom = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						paddingBottom = (int)(paddingBottom * (g.DpiY / 96f));
					}
				} catch (Exception) { }
			}
		}
		/// <summary>
		/// Scaled by vertical DPI like PaddingBottom; the getter returns the scaled value, not the
		/// value that was set.
		/// </summary>
		public int PaddingTop {
			get {
				return paddingTop;
			}
			set
			{
				paddingTop = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						paddingTop = (int)(paddingTop * (g.DpiY / 96f));
					}
				} catch (Exception) { }
			}
		}
		/// <summary>
		/// Scaled by horizontal DPI; at 120 DPI a value of 5 becomes 6, because the cast truncates
		/// 6.25.
		/// </summary>
		public int PaddingLeft {
			get {
				return paddingLeft;
			}
			set
			{
				paddingLeft = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						paddingLeft = (int)(paddingLeft * (g.DpiX / 96f));
					}
				} catch { }
			}
		}
		/// <summary>
		/// Same horizontal scaling as PaddingLeft; any error while getting the graphics leaves the
		/// raw value in place.
		/// </summary>
		public int PaddingRight {
			get {
				return paddingRight;
			}
			set
			{
				paddingRight = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						paddingRight = (int)(paddingRight * (g.DpiX / 96f));
					}
				} catch (Exception) { }
			}
		}

        /// <summary>
        /// Table this cell belongs to, set only by the constructor; many members read its
        /// TableControl, ActiveButton and flags through it.
        /// </summary>
        internal MultiParamTable OwnerTable {
            get {
                return ownerTable;
            }
        }

        /// <summary>
        /// SetEnabled only touches the control when the role is ValueCell, and SetShowValueButton
        /// only acts for that role.
        /// </summary>
        public CellRole Role {
            get {
                return role;
            }
            set {
                role = value;
            }
        }

        public string Ident {
			get {
				return ident;
			}
			set {
				ident = value;
			}
		}

        /// <summary>
        /// Display names that pair by index with ValueRange. They are used only when both lists
        /// have the same count; otherwise the raw range values are shown.
        /// </summary>
        public List<string> ValueNames {
            get {
                // A caller gets the live list and may edit it in place; the snapshot taken on each
                // read lets RebuildValueNames later tell whether such edits happened.
                valueNamesBkp = new List<string>(valueNames);
                return valueNames;
            }
            set {
                // A list whose elements are all equal to the current ones is ignored, so assigning
                // the same contents does not rebuild any controls.
                if (vgl(valueNames, value)) {
                    return;
                }
                valueNames = value;
                // The rebuild runs before the snapshot is refreshed, so it compares the new list
                // with the snapshot from the last read or write.
                RebuildValueNames();
                valueNamesBkp = new List<string>(valueNames);
            }
        }

        /// <summary>
        /// The allowed values of the cell; radio button cells make one button per entry and combo
        /// box cells one item per entry.
        /// </summary>
        public List<string> ValueRange {
            get {
                // Snapshot for RebuildValueRange, taken the same way as for ValueNames.
                valueRangeBkp = new List<string>(valueRange);
                return valueRange;
            }
            set {
                if (vgl(valueRange, value)) {
                    return;
                }
                valueRange = value;
                RebuildValueRange();
                valueRangeBkp = new List<string>(valueRange);
            }
        }

        /// <summary>
        /// Type of cell content
        /// </summary>
        public CellKind Type {
			get {
				return type;
			}
			set {
				// Setting the kind replaces the control with a new one of the matching type;
				// AttachToParent has to be called afterwards to put the new control into
				// ParentControl.
				type = value;
				switch (type) {
					// A nested group panel hands its own paddings to the cell; each goes through
					// the padding setters and is therefore DPI-scaled.
					case CellKind.PropertyPanel: {
							this.control = new NestedGroupPanel(this);
                            NestedGroupPanel pp = this.control as NestedGroupPanel;
                            pp.LocationChanged += pp_LocationChanged;
                            if (ownerTable != null) {
                                pp.PaintGroupBorder = ownerTable._f82b_;
                            }
							PaddingBottom = pp.PaddingBottom;
							PaddingLeft = pp.PaddingLeft;
							PaddingRight = pp.PaddingRight;
							PaddingTop = pp.PaddingTop;
							Visible = true;
						}
						break;
					case CellKind.PanelCell: {
							this.control = new CellPanel(this);
							if (ownerTable != null) {
								(control as CellPanel).PaintGroupBorder = ownerTable._f82b_;
							}
							Visible = true;
						}
						break;
					case CellKind.MultiCell:
                        // A covered cell takes no space; GetNeededSize also returns zero for it.
                        neededHeight = neededWidth = 0;
						break;
					case CellKind.LabelCell: {
							this.control = new Label();
							Visible = true;
						}
						break;
					// A transparent panel holds a borderless text box and a hidden "..." value
					// button. The button's Tag points at the text box so its handlers can resize
					// and focus it.
					case CellKind.TextBoxCell: {
							this.control = new Panel();
							this.control.BackColor = Color.Transparent;
							TextBox t = new TextBox();
							t.Anchor = AnchorStyles.None;
							// The text box starts with the current value when one is set.
							if (this.value != null)
                                t.Text = this.value;
                            t.BorderStyle = BorderStyle.None;
                            // Typing writes the text into value through t_CellChanged; getting
                            // focus may show the value button through t_GotFocus.
                            t.TextChanged += t_CellChanged;
							t.GotFocus += t_GotFocus;
                            control.Controls.Add(t);
                            Button valueButton = new Button();
							valueButton.Anchor = AnchorStyles.None;
							// The button starts hidden; t_GotFocus shows it only for an editable
							// text box when valueButtonShown is set.
							valueButton.Visible = false;
							valueButton.Text = valueButtonText;
							valueButton.FlatStyle = FlatStyle.System;
							valueButton.Tag = t;
							valueButton.VisibleChanged += valueButton_VisibleChanged;
							valueButton.Click += valueButton_Click;
							control.Controls.Add(valueButton);
						}
						break;
					// A click counts as a change: t_CellChanged leaves value unchanged for buttons
					// and only raises CellEvent.
					case CellKind.ButtonCell: {
							this.control = new Button();
							(control as Button).Click += t_CellChanged;
							control.GotFocus += control_GotEnter;
						}
						break;
					case CellKind.RadioButtonCell: {
							// With an empty ValueRange no control is made here, so a fresh cell
							// keeps a null control; RebuildValueRange creates the panel once a
							// range arrives.
							if (ValueRange.Count == 0)
								break;
							this.control = new CellPanel();
							control.BackColor = MultiParamTable.ENCOLOR;
                            // When names and range differ in count, each button shows the raw
                            // range value and has no Tag; otherwise it shows the name and carries
                            // the range value in Tag. Example: range {"0","1"} with names
                            // {"Off","On"} gives buttons labelled Off and On, tagged 0 and 1.
                            if (ValueNames.Count != ValueRange.Count) {
                                foreach (string s in ValueRange) {
                                    RadioButton rb = new RadioButton();
                                    rb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                                    rb.Text = s;
                                    rb.GotFocus += control_GotEnter;
                                    this.control.Controls.Add(rb);
                                    // The button that matches the current value starts checked;
                                    // the CheckedChanged handler is attached after that, so this
                                    // initial check raises no CellEvent.
                                    if (s == this.value) {
                                        rb.Checked = true;
                                    }
                                    rb.CheckedChanged += t_CellChanged;
                                }
                            }
                            else {
                                for (int i = 0; i < ValueRange.Count; i++) {
                                    RadioButton rb = new RadioButton();
                                    rb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                                    rb.Text = ValueNames[i];
                                    rb.GotFocus += control_GotEnter;
                                    rb.Tag = ValueRange[i];
                                    this.control.Controls.Add(rb);
                                    if (ValueRange[i] == this.value) {
                                        rb.Checked = true;
                                    }
                                    rb.CheckedChanged += t_CellChanged;
                                }
                            }
						}
						break;
					case CellKind.ComboBoxCell: {
							this.control = new CellComboBox();
							// These paddings are written to the fields directly, so they stay at 2
							// pixels and are not DPI-scaled.
							paddingLeft = paddingTop = 2;
							var cb = control as CellComboBox;
                            control.GotFocus += control_GotEnter;
                            cb.BackColor = MultiParamTable.ENCOLOR;
							// cb_Format shows the display name for each raw range item when the
							// name list matches the range.
							cb.Format += cb_Format;
							cb.FormattingEnabled = true;
							cb.DropDownStyle = ComboBoxStyle.DropDownList;
                            cb.Items.AddRange(ValueRange.ToArray());
							// SelectedItem is set before SelectedIndexChanged is hooked, so the
							// initial selection raises no CellEvent.
							cb.SelectedItem = this.value;
							cb.SelectedIndexChanged += t_CellChanged;
						}
						break;
					case CellKind.CheckBoxCell: {
							// The check state is taken from value later, in PlaceControl, which
							// parses it as a Boolean.
							this.control = new CheckBox();
							control.GotFocus += control_GotEnter;
							control.BackColor = MultiParamTable.ENCOLOR;
							(control as CheckBox).CheckedChanged += t_CellChanged;
						}
						break;
					case CellKind.HeaderCell: {
							// Header cells get a label but start hidden; Visible must be set to
							// true before they show or take any size.
							this.control = new Label();
							Visible = false;
						}
						break;
                    // No control is created; the cell only reserves a 10 by 10 area in
                    // GetNeededSize.
                    case CellKind.GroupCornerCell:
                        Visible = true;
                        break;
                }
			}
		}

        void pp_LocationChanged(object sender, EventArgs e) {
        }

		/// <summary>
		/// Control that the cell's control is placed into; PlaceControl uses its location to turn
		/// table coordinates into parent coordinates.
		/// </summary>
		public Control ParentControl {
			get {
				return parentControl;
			}
			set {
				parentControl = value;
			}
		}

        /// <summary>
        /// value of Cell; content to render
        /// </summary>
        public string Value {
            get {
                return value;
            }
            set {
                // Equal strings return early, so assigning the same value neither clears the table
                // flag nor touches the control.
                if (this.value == value) {
                    return;
                }
                this.value = value;
                // Clears the owner table's _f81e_ flag whenever the value really changes.
                ownerTable._f81e_ = false;
                // Without a control only the string is stored; the Type setter and PlaceControl
                // pick it up later.
                if (control == null)
                    return;

                // UpdatingControls is set while the control is updated, so the change events it
                // fires are swallowed in OnCellEvent and are not reported as user edits.
                if (ownerTable != null && ownerTable.TableControl != null)
                    ownerTable.TableControl.UpdatingControls = true;

                switch (type) {
                    case CellKind.PropertyPanel:
                    case CellKind.LabelCell:
                    case CellKind.ButtonCell:
                    case CellKind.HeaderCell:
                    {
                        control.Text = value;
                    }
                    break;
                    case CellKind.TextBoxCell:
                        foreach (Control cc in control.Controls) {
                            if (cc is TextBox) {
                                cc.Text = value;
                            }
                        }
                        break;
                    case CellKind.RadioButtonCell:
                        // A value outside ValueRange leaves the radio selection unchanged;
                        // otherwise the button is matched by its Tag when it has one, else by its
                        // text.
                        if (ValueRange.Contains(value)) {
                            foreach (RadioButton rb in control.Controls) {
                                if ((rb.Tag != null ? rb.Tag.ToString() : rb.Text) == value) {
                                    rb.Checked = true;
                                    break;
                                }
                            }
                        }
                        break;
                    case CellKind.ComboBoxCell:
                        // A value outside ValueRange leaves the current combo box selection
                        // unchanged.
                        if (ValueRange.Contains(value)) {
                            (control as ComboBox).SelectedItem = value;
                        }
                        break;
                    case CellKind.CheckBoxCell: {
                            bool b;
                            // Boolean.TryParse accepts "True" and "False" in any letter case; any
                            // other text leaves the check box as it is.
                            if (Boolean.TryParse(value, out b)) {
                                (control as CheckBox).Checked = b;
                            }
                        }
                        break;
                    case CellKind.PanelCell:
                        break;
                    default:
                        break;
                }
                if (ownerTable != null && ownerTable.TableControl != null)
                    ownerTable.TableControl.UpdatingControls = false;
            }
		}

		/// <summary>
		/// Only stored; unlike ColumnSpan it marks no covered cells.
		/// </summary>
		public int RowSpan {
			get {
				return rowSpan;
			}
			set {
				rowSpan = value;
			}
		}

		public int ColumnSpan {
			get {
				return columnSpan;
			}
			set {
				columnSpan = value;
				// Without an owner table the span is only stored.
				if (ownerTable == null)
					return;
                // Marks the cells covered by the span so they measure as zero size. Example:
                // columnIndex 2 with span 5 marks columns 3 to 6.
                for (int i = columnIndex + 1; i < (columnIndex + value); i++) {
					// Positions with no cell are skipped.
					if (ownerTable[rowIndex, i] != null) {
						ownerTable[rowIndex, i].Type = CellKind.MultiCell;
                    }
				}
			}
		}

		/// <summary>
		/// Column position in the owner table; ColumnSpan counts covered cells from here.
		/// </summary>
		public int ColumnIndex {
			get {
				return columnIndex;
			}
			set {
				columnIndex = value;
			}
		}

		public int RowIndex {
			get {
				return rowIndex;
			}
			set {
				rowIndex = value;
			}
		}

		/// <summary>
		/// Last height worked out by GetNeededSize; PlaceControl uses it and NeededWidth to centre
		/// controls that are smaller than their cell.
		/// </summary>
		public int NeededHeight {
			get {
				return neededHeight;
			}
			set {
				neededHeight = value;
			}
		}

		public int NeededWidth {
			get {
				return neededWidth;
			}
			set {
				neededWidth = value;
			}
		}

		public Control Control {
			get {
				return control;
			}
			set {
				control = value;
			}
		}

		/// <summary>
		/// Scaled by vertical DPI like the paddings, and any negative result becomes -1, which
		/// means no limit. GetNeededSize applies the minimum only after it has stored the needed
		/// height.
		/// </summary>
		public int MinHeight {
			get {
				return minHeight;
			}
			set {
				minHeight = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						minHeight = (int)(minHeight * (g.DpiY / 96f));
					}
					if (minHeight < 0) {
						minHeight = -1;
					}
				} catch (Exception) { }
			}
		}

		/// <summary>
		/// -1 means no limit; a value of 0 is kept as a real limit and clamps the height to zero.
		/// </summary>
		public int MaxHeight {
			get {
				return maxHeight;
			}
			set {
				maxHeight = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						maxHeight = (int)(maxHeight * (g.DpiY / 96f));
					}
					if (maxHeight < 0) {
						maxHeight = -1;
					}
				} catch (Exception) { }
			}
		}

		/// <summary>
		/// GetNeededSize applies it to the text width before extras and paddings are added, so the
		/// final width is at least MinWidth plus those, unless MaxWidth clamps it.
		/// </summary>
		public int MinWidth {
			get {
				return minWidth;
			}
			set {
				minWidth = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						minWidth = (int)(minWidth * (g.DpiX / 96f));
					}
					if (minWidth < 0) {
						minWidth = -1;
					}
				} catch (Exception) { }
			}
		}

		/// <summary>
		/// GetNeededSize checks it with "&gt; -1", which for the -1 default has the same effect as
		/// "!= -1".
		/// </summary>
		public int MaxWidth {
			get {
				return maxWidth;
			}
			set {
				maxWidth = value;
				try {
					using (Graphics g = ownerTable.TableControl.CreateGraphics()) {
						maxWidth = (int)(maxWidth * (g.DpiX / 96f));
					}
					if (maxWidth < 0) {
						maxWidth = -1;
					}
				} catch (Exception) { }
			}
		}

		public bool Visible {
			get {
				return visible;
			}
			set {
                // Returns early only when both the flag and the control already match; without a
                // control only the flag is stored.
                if (visible == value && control != null && control.Visible == value)
					return;
				visible = value;
				if (control != null && control.Visible != value) {
					control.Visible = value;
				}
			}
		}

		/// <summary>
		/// Default paddings of 2 pixels at 96 DPI; the constructor scales them to the screen DPI.
		/// </summary>
		int paddingRight = 2;
		int paddingLeft = 2; //left
		int paddingTop = 2; //top
		int paddingBottom = 2; // bottom
		/// <summary>
		/// Text of the value button in text box cells; PlaceControl sizes the button to fit it.
		/// </summary>
		string valueButtonText = "...";
        List<string> valueRange = new List<string>();//List of ValueRange
        List<string> valueNames = new List<string>();//List of ValueNames
        /// <summary>
        /// -1 in each of these four limits means no limit.
        /// </summary>
        int maxWidth = -1;
		int minWidth = -1;
		int maxHeight = -1;
		int minHeight = -1;
		/// <summary>
		/// A span of 1 means the cell covers only itself.
		/// </summary>
		int rowSpan = 1;
		int columnSpan = 1;
		/// <summary>
		/// -1 until the constructor sets the grid position.
		/// </summary>
		int rowIndex = -1;
		int columnIndex = -1;
		/// <summary>
		/// Last position that PlaceControl gave to the control.
		/// </summary>
		Point location;
		MultiParamTable ownerTable;
		CellRole role = CellRole.Nothing;
		CellKind type;
		/// <summary>
		/// null until set; a null value matches no radio button and no combo item.
		/// </summary>
		string value = null;
		string ident;
		bool visible = false;
        /// <summary>
        /// Last state passed to SetEnabled.
        /// </summary>
        internal bool enabled = true;
        /// <summary>
        /// Last state passed to SetEnabledNew.
        /// </summary>
        internal bool enabledNew = true;

        /// <summary>
        /// Shared by all cells: an auto-sized label whose Size gives the text extent for label and
        /// header cells, with the panel only as its parent.
        /// </summary>
        private static Label measureLabel = new Label();
		private static Panel measurePanel = new Panel();
		private static bool measureInitialized = false;
        

        /// <summary>
        /// Ties the cell to its table and grid position and scales the default paddings by the
        /// table control's DPI; if the graphics cannot be created the paddings stay at 2. The
        /// control is made later, when Type is set.
        /// </summary>
        public ParameterCell(int row, int col, MultiParamTable tab) {
			if (measureInitialized == false) {
				measureLabel.AutoSize = true;
				measurePanel.Controls.Add(measureLabel);
			}
			ownerTable = tab;
            rowIndex = row;
			columnIndex = col;
            try {
                using (Graphics g = tab.TableControl.CreateGraphics()) {
                    paddingBottom = (int)(paddingBottom * (g.DpiY / 96f));
                    paddingLeft = (int)(paddingLeft * (g.DpiX / 96f));
                    paddingRight = (int)(paddingRight * (g.DpiX / 96f));
                    paddingTop = (int)(paddingTop * (g.DpiY / 96f));
                }
            } catch {
            }

        }
        Control parentControl = null;

        /// <summary>
        /// Written by GetNeededSize and by the MultiCell case of the Type setter; read by
        /// PlaceControl.
        /// </summary>
        int neededWidth;
        int neededHeight;
        Control control;
        /// <summary>
        /// Measures the space the cell needs in pixels, paddings included, and for most kinds
        /// stores it in neededWidth and neededHeight for PlaceControl. Invisible cells need no
        /// space. Label and header cells measure with the shared label; text-based kinds use
        /// g.MeasureString on the value, the range entries and the names, plus a fixed extra per
        /// kind.
        /// </summary>
        public Size GetNeededSize(Graphics g) {
            if (Visible == false)
                return new Size(0, 0);
            Font f = null;
            Size size = new Size();
            int pdx = 0;
            int pdy = 0;
			switch (type) {
                case CellKind.PropertyPanel:
                case CellKind.PanelCell:
                    // Panels need only their padding sums, plus 10 by 5 for PropertyPanel; the
                    // result is scaled by DPI and clamped by the maxima but not stored.
                    size.Height = ((type == CellKind.PanelCell) ? 0 : 10) + PaddingBottom + PaddingTop;
                    size.Width = ((type == CellKind.PanelCell) ? 0 : 5) + PaddingBottom + PaddingTop;
                    size.Height = (int)(size.Height * (g.DpiY / 96f));
                    size.Width = (int)(size.Width * (g.DpiX / 96f));
                    if (maxHeight != -1 && size.Height > maxHeight) {
                        size.Height = maxHeight;
                    }
                    if (maxWidth > -1 && size.Width > maxWidth) {
                        size.Width = maxWidth;
                    }
                    return size;
                case CellKind.GroupCornerCell:
                    // Fixed 10 by 10 corner, clamped before DPI scaling; at 144 DPI it becomes 15
                    // by 15.
                    size = new Size(10, 10);
                    if (maxHeight != -1 && size.Height > maxHeight) {
                        size.Height = maxHeight;
                    }
                    if (maxWidth > -1 && size.Width > maxWidth) {
                        size.Width = maxWidth;
                    }
                    size.Height = (int)(size.Height * (g.DpiY / 96f));
                    size.Width = (int)(size.Width * (g.DpiX / 96f));
                    return size;
                // None and covered cells take no space.
                case CellKind.None:
                case CellKind.MultiCell:
					return new Size(0, 0);
                case CellKind.LabelCell:
                case CellKind.HeaderCell:
                    {
                        // The shared auto-size label gives the text extent in the cell's font,
                        // then paddings and maxima are applied. It reads control.Font, so Type
                        // must have been set first to create the label.
                        measureLabel.Text = value;
                        measureLabel.Font = control.Font;
                        Size tmp = measureLabel.Size;
                        tmp.Height += VerticalPadding;
                        tmp.Width += HorizontalPadding;
                        if (maxHeight != -1 && tmp.Height > maxHeight) {
                            tmp.Height = maxHeight;
                        }
                        if (maxWidth > -1 && tmp.Width > maxWidth) {
                            tmp.Width = maxWidth;
                        }
                        neededHeight = tmp.Height;
                        neededWidth = tmp.Width;
                        return tmp;
                    }
                case CellKind.TextBoxCell:
                    {
                        f = Control.DefaultFont;
                        // An empty text box needs a fixed 23 by 13 at 96 DPI; otherwise the text
                        // width gets 23 pixels extra at 96 DPI, scaled by DPI.
                        if (value == "") {
                            neededWidth = (int)(23f * (g.DpiX / 96f));
                            neededHeight = (int)(13f * (g.DpiY / 96f));
                            return new Size(neededWidth, neededHeight);
                        }
                        pdx = (int)(23f * (g.DpiX / 96f));
                        pdy = 0;
                        break;
                    }
                case CellKind.ButtonCell:
                    {
                        f = Control.DefaultFont;
                        // Buttons get 13 extra width and 10 extra height at 96 DPI.
                        pdx = (int)(13f * (g.DpiX / 96f));
                        pdy = (int)(10f * (g.DpiY / 96f));
                        break;
                    }
                case CellKind.RadioButtonCell:
                    {
                        f = Control.DefaultFont;
                        // Each radio button adds 6 to the height and the group 22 to the width at
                        // 96 DPI; the height is later multiplied by the number of buttons.
                        pdy = (int)(6f * (g.DpiY / 96f));
                        pdx = (int)(22f * (g.DpiX / 96f));
                        break;
                    }
                case CellKind.ComboBoxCell:
                    {
                        f = Control.DefaultFont;
                        // Combo boxes get 8 extra height and 20 extra width at 96 DPI.
                        pdy = (int)(8f * (g.DpiY / 96f));
                        pdx = (int)(20f * (g.DpiX / 96f));
                        break;
                    }
                case CellKind.CheckBoxCell: {
						// A fixed 15-pixel box plus top and bottom padding is used for both sides,
						// clamped before DPI scaling; with paddings of 2 at 96 DPI it is 19 by 19.
						size.Height = size.Width = 15 + PaddingTop + PaddingBottom;
						if (maxHeight != -1 && size.Height > maxHeight) {
							size.Height = maxHeight;
						}
						if (maxWidth > -1 && size.Width > maxWidth) {
							size.Width = maxWidth;
						}
						size.Height = (int)(size.Height * (g.DpiY / 96f));
						size.Width = (int)(size.Width * (g.DpiX / 96f));
						neededHeight = size.Height;
						neededWidth = size.Width;
						return size;
					}
                default:
                    {
                        // Other kinds measure text with the default font and no extra.
                        f = Control.DefaultFont;
                        break;
                    }
            }
            {
                // The widest and tallest of the value, the range entries and the names set the
                // base size, so a combo box or radio group fits its longest choice.
                SizeF sf = g.MeasureString(value, f);
                size = sf.ToSize();
                {
                    // An empty button keeps the height of one line of text but no width.
                    if (type == CellKind.ButtonCell && value == "") {
                        sf = g.MeasureString("X", f);
                        size = sf.ToSize();
                        size = new Size(0, size.Height);
                    }
                    foreach (string s in ValueRange) {
                        sf = g.MeasureString(s, f);
                        Size temp = sf.ToSize();
                        if (temp.Width > size.Width) {
                            size.Width = temp.Width;
                        }
                        if (temp.Height > size.Height) {
                            size.Height = temp.Height;
                        }
                    }

                    foreach (string s in ValueNames) {
                        sf = g.MeasureString(s, f);
                        Size temp = sf.ToSize();
                        if (temp.Width > size.Width) {
                            size.Width = temp.Width;
                        }
                        if (temp.Height > size.Height) {
                            size.Height = temp.Height;
                        }
                    }

                    // A cell spanning more columns takes only its extra and padding as width, and
                    // it returns without applying the limits or storing the needed size.
                    if (columnSpan > 1) {
                        size.Width = pdx + HorizontalPadding;
                        size.Height += pdy + VerticalPadding;
                        if (type == CellKind.RadioButtonCell) {
                            size.Height *= ValueRange.Count;
                            return size;
                        }
                        return size;
                    }
                    // MinWidth raises only the text part, before the extras and paddings are
                    // added.
                    if (minWidth != -1 && size.Width < minWidth) {
                        size.Width = minWidth;
                    }
                    size.Height += pdy;
                    // Height per button is the text height plus the extra, and paddings are added
                    // once for the whole group. Example at 96 DPI: text 13, extra 6, 3 buttons and
                    // paddings of 2 and 2 give (13 + 6) * 3 + 4 = 61.
                    if (type == CellKind.RadioButtonCell) {
                        size.Height *= ValueRange.Count;
                    }
                    size.Height += VerticalPadding;
                    size.Width += pdx;
                    size.Width += HorizontalPadding;
                    if (maxHeight != -1 && size.Height > maxHeight) {
                        size.Height = maxHeight;
                    }
                    if (maxWidth > -1 && size.Width > maxWidth) {
                        size.Width = maxWidth;
                    }
                    // The size is stored before MinHeight is applied, so PlaceControl centres by
                    // the unraised height while the returned size respects the minimum.
                    neededHeight = size.Height;
                    neededWidth = size.Width;
                    if (size.Height < minHeight) {
                        size.Height = minHeight;
                    }
                    return size;
                }
            }
        }

        /// <summary>
        /// Places and sizes the control inside the given cell rectangle, shifted by the scroll
        /// offsets; it relies on GetNeededSize having stored the needed size.
        /// </summary>
        internal void PlaceControl(System.Drawing.Rectangle rect, int offsetX, int offsetY) {
            if (control == null)
                return;
            // x and y are the width and height of the cell rectangle.
            int x = rect.Width;
            int y = rect.Height;
            int left = rect.Location.X;
            int top = rect.Location.Y;
            int pdx = 0;
            int pdy = 0;

            Size neededSize;
            Size box = new Size(control.Size.Width, control.Size.Height);

            switch (type) {
                case CellKind.PropertyPanel:
                case CellKind.PanelCell:
                case CellKind.TextBoxCell:
                case CellKind.RadioButtonCell:
                    // Panels, text boxes and radio groups fill the whole cell.
                    neededSize = new Size(x, y);
                    break;
                default:
                    // Smaller kinds keep their needed width and are centred when the cell is
                    // wider. The + 0.6 acts on an integer half, so the offset is exactly that
                    // half: a cell 100 wide with 60 needed gives an offset of 20. Button and combo
                    // box cells always take the full width.
                    if (x >= neededWidth && type != CellKind.TextBoxCell && type != CellKind.ButtonCell && type != CellKind.ComboBoxCell) {
                        box.Width = neededWidth;
                        pdx = (int)(((x - neededWidth) / 2) + 0.6);
                    }
                    else {
                        box.Width = x;
                    }
                    // Height works the same way; combo boxes and buttons fill the full height.
                    if (y >= neededHeight && type != CellKind.ButtonCell && type != CellKind.ComboBoxCell) {
                        box.Height = neededHeight;
                        pdy = (int)(((y - neededHeight) / 2) + 0.6);
                    }
                    else {
                        box.Height = y;
                    }
                    neededSize = new Size(box.Width, box.Height);
                    break;
            }

            // Paddings are taken off the box, so the control sits inside the padding.
            neededSize.Width -= HorizontalPadding;
            neededSize.Height -= VerticalPadding;
            
            // Size and location are assigned only when they differ, which avoids needless layout
            // work on the control.
            if (control.Size.Width != neededSize.Width || control.Size.Height != neededSize.Height)
                control.Size = neededSize;
            
            Point temp = new Point();
            // Without a parent control the location stays at (0, 0).
            if (parentControl != null) {
                // When the parent is not a ParameterTable, the rectangle is taken relative to the
                // parent's location; the scroll offsets are subtracted in both cases. Only check
                // box cells get the horizontal centring offset, while the vertical one applies to
                // every kind.
                if (parentControl.GetType() != typeof(ParameterTable)) {
                    temp = new Point(left - parentControl.Location.X + PaddingLeft + ((type == CellKind.CheckBoxCell) ? pdx : 0) - offsetX, top - parentControl.Location.Y + PaddingTop + pdy - offsetY);
                }
                else {
                    temp = new Point(left + PaddingLeft + ((type == CellKind.CheckBoxCell) ? pdx : 0) - offsetX, top + PaddingTop + pdy - offsetY);
                }
            }
            if (temp != control.Location)
                control.Location = temp;
            location = temp;

            Button activeButton = null;
            switch (type) {
                case CellKind.TextBoxCell:
                    {
                        // The text box spans the panel width and is centred vertically; its full
                        // width is kept in Tag so valueButton_VisibleChanged can narrow it by the
                        // button width and widen it back.
                        foreach (Control cc in control.Controls) {
                            if (cc is TextBox) {
                                if (cc.Size.Width != control.Width)
                                   cc.Size = new Size(control.Width, cc.Size.Height);

                                cc.Tag = cc.Width;
                                if (cc.Location != new Point(0, (control.Height - cc.Size.Height) / 2))
                                    cc.Location = new Point(0, (control.Height - cc.Size.Height) / 2);
                                if (cc.Text != value) {
                                    cc.Text = value;
                                }
                            }
                            else if (cc is Button) {
                                // The value button is as wide as its text plus the horizontal
                                // padding, as tall as the panel, and sits at its right edge.
                                using (Graphics g = control.CreateGraphics()) {
                                    cc.Size = new Size((int)(g.MeasureString(valueButtonText, cc.Font).Width + HorizontalPadding), control.Height);
                                    cc.Location = new Point(control.Width - cc.Size.Width, 0);
                                    // If this cell's button is the table's active one, t_GotFocus
                                    // is called with the text box to show it again; the same call
                                    // repeats after the loop once every child has been placed.
                                    if (ownerTable.ActiveButton == cc) {
                                        t_GotFocus(cc.Tag, null);
                                        activeButton = cc as Button;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case CellKind.PropertyPanel:
                case CellKind.LabelCell:
                case CellKind.ButtonCell:
                case CellKind.HeaderCell:
                    {
                        // Label-like cells take their text from value on every placement.
                        if (control.Text != value) {
                            control.Text = value;
                        }
                    }
                    break;
                case CellKind.RadioButtonCell:
                    {
                        // Each radio button gets an equal slice of the height; an empty group has
                        // no buttons to place.
                        int deltaTop = control.Controls.Count == 0 ? 0 : control.Size.Height / control.Controls.Count;
                        foreach (RadioButton rb in control.Controls) {
                            int index = control.Controls.IndexOf(rb);
                            // Buttons stack from the top in child order, indented by the left
                            // padding and 3 pixels narrower than the panel.
                            if (rb.Location != new Point(PaddingLeft, index * deltaTop)) {
                                rb.Location = new Point(PaddingLeft, index * deltaTop);
                            }
                            rb.Width = control.Width - 3;
                        }
                        break;
                    }
                case CellKind.CheckBoxCell: {
						// Syncs the check box from value; text that is not a Boolean leaves it
						// unchanged.
						bool b;
						if (Boolean.TryParse(value, out b)) {
							if ((control as CheckBox).Checked!=b) {
								(control as CheckBox).Checked = b;
							}
						}
					}
					break;
				default:
					break;
			}
            if (activeButton != null) {
                t_GotFocus(activeButton.Tag, null);
            }
		}

        /// <summary>
        /// Moves the control into ParentControl when it is not already there; nothing happens while
        /// either one is null.
        /// </summary>
        internal void AttachToParent() {
            if (control != null && parentControl != null && control.Parent != parentControl)
                control.Parent = parentControl;
        }

        /// <summary>
        /// Handles user edits in the child controls: it copies the new state into the value field
        /// directly, bypassing the Value setter and its control update, and then raises CellEvent.
        /// A radio button that becomes unchecked is ignored, so switching within a group reports
        /// only the newly checked button.
        /// </summary>
        void t_CellChanged(object sender, EventArgs e) {
            if (sender is RadioButton) {
                if (!(sender as RadioButton).Checked)
                    return;
                if ((sender as RadioButton).Tag != null) {
                    value = (sender as RadioButton).Tag.ToString();
                }
                else {
                    value = (sender as RadioButton).Text;
                }
            }
            else if (sender is TextBox) {
                value = (sender as TextBox).Text;
            }
            else if (sender is CellComboBox) {
                // SelectedItem is the raw range entry, not its display name.
                value = (sender as CellComboBox).SelectedItem.ToString();
            }
            else if (sender is CheckBox) {
                // Booleans are stored as "True" or "False", which the Value setter and
                // PlaceControl parse back.
                value = (sender as CheckBox).Checked.ToString();
            }
            OnCellEvent(sender, new CellValueChangedEventArgs(this));
        }

		#region CellEvent
		/// <summary>
		/// Raised for user changes of the cell; the arguments carry this cell and, for a value
		/// button click, a second argument of true.
		/// </summary>
		public event EventHandler<CellValueChangedEventArgs> CellEvent;
		protected virtual void OnCellEvent(object sender, CellValueChangedEventArgs e) {
            // Events are suppressed while the table control has UpdatingControls set, which keeps
            // updates made by Value and the rebuild methods silent.
            if (ownerTable != null && ownerTable.TableControl != null && ownerTable.TableControl.UpdatingControls) {
                return;
            }
            if (CellEvent != null) {
                CellEvent(sender, e);
            }
		}
		#endregion

		/// <summary>
		/// Colours the text red for an invalid value and resets it to the default colour
		/// (Color.Empty) for a valid one; for text box cells the inner text box is coloured as well
		/// as the panel.
		/// </summary>
		internal void ShowValid(bool valid) {
			if (valid == true && control != null) {
				if (type == CellKind.TextBoxCell) {
					foreach (Control cc in control.Controls) {
						if (cc is TextBox) {
                            cc.ForeColor = Color.Empty;
						}
					}
				}
				control.ForeColor = Color.Empty;
			}
			else if (control != null) {
				if (type == CellKind.TextBoxCell) {
					foreach (Control cc in control.Controls) {
						if (cc is TextBox) {
                            cc.ForeColor = Color.Red;
							break;
						}
					}
				}
				control.ForeColor = Color.Red;
			}
		}

        /// <summary>
        /// Snapshots taken on each read or write of ValueRange and ValueNames; while one is null
        /// the matching rebuild always runs.
        /// </summary>
        List<string> valueRangeBkp;
        List<string> valueNamesBkp = null;

        /// <summary>
        /// Orange-red marks a corrected value and false restores the default colour; it writes the
        /// same ForeColor as ShowValid, so whichever of the two runs last decides the colour.
        /// </summary>
        internal void ShowCorrected(bool corrected) {
			if (!corrected && control != null) {
				if (type == CellKind.TextBoxCell) {
					foreach (Control cc in control.Controls) {
						if (cc is TextBox) {
                            cc.ForeColor = Color.Empty;
						}
					}
				}
                control.ForeColor = Color.Empty;
			}
			else if (control != null) {
				if (type == CellKind.TextBoxCell) {
					foreach (Control cc in control.Controls) {
						if (cc is TextBox) {
							cc.ForeColor = Color.OrangeRed;
							break;
						}
					}
				}
				control.ForeColor = Color.OrangeRed;
			}
        }

        /// <summary>
        /// Only value cells react. A text box is made read-only instead of disabled, while other
        /// kinds have Enabled set. Disabling a text box cell whose value button is the active one
        /// hides that button through control_GotEnter.
        /// </summary>
        internal void SetEnabled(bool enabled) {
            this.enabled = enabled;
            switch (role) {
                case CellRole.ValueCell:
                    if (control != null) {
                        if (type == CellKind.TextBoxCell) {
                            foreach (Control cc in control.Controls) {
                                if (cc is TextBox) {
                                    ((TextBox)cc).ReadOnly = !enabled;
                                }
                                if (!enabled && (cc is Button) && ownerTable.ActiveButton == cc) {
                                    control_GotEnter(null, null);
                                }
                            }
                        }
                        else {
                            control.Enabled = enabled;
                        }
                    }
                    break;
                case CellRole.DescriptionCell:
                    break;
                case CellRole.MinMaxCell:
                    break;
                case CellRole.UnitCell:
                    break;
                case CellRole.ShowCell:
                    break;
                case CellRole.PanelCell:
                    break;
                case CellRole.Nothing:
                    break;
                default:
                    break;
            }
            // Outside of table building the parent is repainted so the change shows.
            if (!ownerTable.IsBuilding && parentControl != null) {
                parentControl.Invalidate();
            }
        }

        /// <summary>
        /// Sets Enabled on the control regardless of role; for text box and radio cells the child
        /// controls are switched too. PropertyPanel, GroupCornerCell, MultiCell and None cells are
        /// left as they are.
        /// </summary>
        internal void SetEnabledNew(bool enabledNew) {
            this.enabledNew = enabledNew;
            if (control == null)
                return;
                switch (type) {
                    case CellKind.TextBoxCell:
                    case CellKind.RadioButtonCell:
                        control.Enabled = enabledNew;
                        foreach (var c in control.Controls) {
                            ((Control)c).Enabled = enabledNew;
                        }
                        break;
                    case CellKind.LabelCell:
                    case CellKind.ButtonCell:
                    case CellKind.ComboBoxCell:
                    case CellKind.CheckBoxCell:
                    case CellKind.HeaderCell:
                    case CellKind.PanelCell:
                        control.Enabled = enabledNew;
                        break;
                    default:
                        break;
                }
        }

        internal bool valueButtonShown;
        /// <summary>
        /// The flag changes only for text box value cells; t_GotFocus reads it to decide whether
        /// the "..." button may appear.
        /// </summary>
        internal void SetShowValueButton(bool showValueButton) {
            if (Role == CellRole.ValueCell && Type == CellKind.TextBoxCell)
                valueButtonShown = showValueButton ;
        }

        /// <summary>
        /// Turns a raw range item into its display name when names and range have the same count.
        /// Example: range {"a","b"} with names {"Alpha","Beta"} shows Beta for item b.
        /// </summary>
        void cb_Format(object sender, ListControlConvertEventArgs e) {
            if (ValueRange.Count == ValueNames.Count && ValueRange.Count > 0) {
                e.Value = ValueNames[ValueRange.IndexOf(e.ListItem.ToString())];
            }
            else {
                e.Value = e.ListItem;
            }
        }

        /// <summary>
        /// Keeps the text box and button side by side: the full width that PlaceControl stored in
        /// the text box Tag is reduced by the button width while the button is visible and restored
        /// when it hides.
        /// </summary>
        void valueButton_VisibleChanged(object sender, EventArgs e) {
            Button b = sender as Button;
            if (b == null || b.Tag == null)
                return;
            TextBox t = b.Tag as TextBox;
            if (t != null) {
                if (b.Visible == true) {
                    t.Size = new Size((int)t.Tag - b.Width, t.Height);
                }
                else {
                    t.Size = new Size((int)t.Tag, t.Height);
                }
            }
        }

        /// <summary>
        /// Focusing another cell control hides the table's active value button, and t_GotFocus
        /// hides the old one before showing a new one, so only one "..." button shows at a time.
        /// </summary>
        void control_GotEnter(object sender, EventArgs e) {
            Button vB = ownerTable.ActiveButton;
            if (vB != null) {
                vB.Visible = false;
            }
        }

        /// <summary>
        /// Raises CellEvent with the flag that marks a value button click, then returns focus to
        /// the text box in the same panel; value itself is not changed here.
        /// </summary>
        void valueButton_Click(object sender, EventArgs e) {
            Button b = sender as Button;
            OnCellEvent(b, new CellValueChangedEventArgs(this, true));
            foreach (Control c in b.Parent.Controls) {
                if (c is TextBox) {
                    c.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Hides the previously active value button, then, for an editable text box in a cell
        /// allowed to show it, shows this panel's button and makes it the table's active one.
        /// PlaceControl also calls this with the text box taken from the button's Tag.
        /// </summary>
        void t_GotFocus(object sender, EventArgs e) {
            Button vB = ownerTable.ActiveButton;
            if (vB != null) {
                vB.Visible = false;
            }
            TextBox t = sender as TextBox;
            if (t.ReadOnly == false && valueButtonShown) {
                foreach (Control c in t.Parent.Controls) {
                    if (c is Button) {
                        c.Visible = true;
                        ownerTable.ActiveButton = c as Button;
                    }
                }
            }
        }

        /// <summary>
        /// Compares two lists element by element with Equals; a null list on either side counts as
        /// different, so it always leads to a rebuild. Example: {"a","b"} and {"a","b"} are equal,
        /// {"a"} and {"a","b"} are not.
        /// </summary>
        private bool vgl<T>(List<T> list1, List<T> list2) {
            if (list1 == null || list2 == null) {
                return false;
            }
            if (list1.Count == list2.Count) {
                for (int i = 0; i < list1.Count; i++) {
                    if (!list1[i].Equals(list2[i])) {
                        return false;
                    }
                }
                return true;
            }
            else {
                return false;
            }
        }
        /// <summary>
        /// Refreshes the combo items or radio buttons from ValueRange unless the list still equals
        /// the snapshot from the last read or write. The controls are rebuilt with UpdatingControls
        /// set, and the earlier flag value is restored afterwards, so a caller that had already set
        /// it keeps it.
        /// </summary>
        internal void RebuildValueRange() {
            if (valueRangeBkp != null && vgl(valueRange, valueRangeBkp)) {
                return;
            }
            ownerTable._f81e_ = false;
            bool oldFormChanged = false;
            if (ownerTable != null && ownerTable.TableControl != null) {
                oldFormChanged = ownerTable.TableControl.UpdatingControls;
                ownerTable.TableControl.UpdatingControls = true;
            }
            // The items are replaced, and the selection is set again only if value is still among
            // the new entries.
            if (type == CellKind.ComboBoxCell) {
                CellComboBox cb = (control as CellComboBox);
                cb.Items.Clear();
                cb.ClearSelection();
                cb.Items.AddRange(ValueRange.ToArray());
                if (ValueRange.Contains(value)) {
                    cb.SelectedItem = value;
                }
            }
            else if (type == CellKind.RadioButtonCell) {
                // A radio cell that was typed with an empty range has no panel yet, so one is made
                // here; it is not parented, and AttachToParent has to place it.
                CellPanel p = control as CellPanel;
                if (p == null) {
                    control = new CellPanel();
                    control.BackColor = MultiParamTable.ENCOLOR;
                    p = control as CellPanel;
                }
                // Handlers come off the old buttons before they are removed, so those buttons no
                // longer write into this cell.
                foreach (RadioButton rb in p.Controls) {
                    rb.CheckedChanged -= t_CellChanged;
                }
                p.Controls.Clear();
                // Same two layouts as in the Type setter; PlaceControl positions the new buttons
                // on the next layout pass.
                if (ValueNames.Count != ValueRange.Count) {
                    foreach (string s in ValueRange) {
                        RadioButton rb = new RadioButton();
                        rb.Text = s;
                        control.Controls.Add(rb);
                        if (s == value) {
                            rb.Checked = true;
                        }
                        rb.CheckedChanged += t_CellChanged;
                    }
                }
                else {
                    for (int i = 0; i < ValueRange.Count; i++) {
                        RadioButton rb = new RadioButton();
                        rb.Text = ValueNames[i];
                        rb.Tag = ValueRange[i];
                        control.Controls.Add(rb);
                        if (ValueRange[i] == value) {
                            rb.Checked = true;
                        }
                        rb.CheckedChanged += t_CellChanged;
                    }
                }
            }
            if (ownerTable != null && ownerTable.TableControl != null) {
                ownerTable.TableControl.UpdatingControls = oldFormChanged;
            }
        }

        /// <summary>
        /// Applies changed display names: radio buttons are rebuilt with the new labels, and for
        /// combo boxes FormattingEnabled is switched off and on so the items are shown again
        /// through cb_Format.
        /// </summary>
        internal void RebuildValueNames() {
            if (valueNamesBkp != null && vgl(valueNames, valueNamesBkp)) {
                return;
            }
            ownerTable._f81e_ = false;
            bool oldFormChanged = false;
            if (ownerTable != null && ownerTable.TableControl != null) {
                oldFormChanged = ownerTable.TableControl.UpdatingControls;
                ownerTable.TableControl.UpdatingControls = true;
            }
            if (type == CellKind.RadioButtonCell) {
                CellPanel p = control as CellPanel;
                // Unlike RebuildValueRange this does not create the radio panel, so the cell's
                // control must already be a CellPanel.
                foreach (RadioButton rb in p.Controls) {
                    rb.CheckedChanged -= t_CellChanged;
                }
                p.Controls.Clear();
                if (ValueNames.Count != ValueRange.Count) {
                    foreach (string s in ValueRange) {
                        RadioButton rb = new RadioButton();
                        rb.Text = s;
                        control.Controls.Add(rb);
                        if (s == value) {
                            rb.Checked = true;
                        }
                        rb.CheckedChanged += t_CellChanged;
                    }
                }
                else {
                    for (int i = 0; i < ValueRange.Count; i++) {
                        RadioButton rb = new RadioButton();
                        rb.Text = ValueNames[i];
                        rb.Tag = ValueRange[i];
                        control.Controls.Add(rb);
                        if (ValueRange[i] == value) {
                            rb.Checked = true;
                        }
                        rb.CheckedChanged += t_CellChanged;
                    }
                }
            }
            else if (type == CellKind.ComboBoxCell) {
                ComboBox cb = control as CellComboBox;
                cb.FormattingEnabled = false;
                cb.FormattingEnabled = true;
            }
            if (ownerTable != null && ownerTable.TableControl != null) {
                ownerTable.TableControl.UpdatingControls = oldFormChanged;
            }
        }
    }
}
