/*
 * Edits a terminal strip component's list of terminals in a properties page, showing one grid row
 * per terminal with position, description, mounting level, external and internal targets, and a
 * Find button. SetupTerminalStrip reads the strip and the linked terminal components into the
 * grid. The toolbar, the grid handlers and the terminal count option then reorder, blank, add or
 * trim rows while keeping the position column and the count's lower limit in step. ApplyValuesTo
 * writes the rows back into the strip's entry array and into each terminal component, and deletes
 * the terminal components whose ids no longer appear. The grid always has a trailing new row, so
 * the number of real terminals is Rows.Count - 1 throughout.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using OptionsPageBuilder = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.Properties;
using GalriVia;
using GalriVia.Brandings;

// the context the component properties dialog hands its pages (the main window's services)
using FluidDrawPresenter = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesContext;
// the options view a page is shown in
using OptionsPageView = ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPageControlBase;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public class TerminalStripPropsPage : OptionsPage
    {
        /// <summary>
        /// Captured from the first OptionCellCreated call and used to refresh the displayed
        /// terminal count after the code changes it; it stays null until then, so every use is
        /// null-conditional.
        /// </summary>
        private OptionsPageView _optionsPageView;
        /// <summary>
        /// The strip being edited, replaced on each SetupTerminalStrip call and reused by the
        /// reverse buttons to rebuild the grid.
        /// </summary>
        private FTComponent _component;
        private readonly FTCircuit _circuit;
        private readonly FTProject _project;
        private readonly FluidDrawPresenter _fluidDrawPresenter;

        /// <summary>
        /// Invoked by the reverse buttons right after toggling terminals, with the button's own
        /// sender and event args.
        /// </summary>
        private readonly EventHandler _buttonApplyClick;
        /// <summary>
        /// Receives the clicked row's component id, the Terminal object type and whether the click
        /// was on the Find button.
        /// </summary>
        private readonly Action<long, FTObject.ObjectType, bool> _highlightComponentCallback;
        /// <summary>
        /// Invoked with the owning circuit before each change to a terminal component; the string
        /// is an action name or null.
        /// </summary>
        private readonly Action<FTCircuit, string> _saveChangedAndUndoCallback;

        protected ComponentAttributeGridViews _attributeGridViews;
        private DataGridView _gridTerminals;
        private Panel _toolStripPanel;
        private ToolStrip toolStrip3;
        private ToolStripButton toolStripButtonTerminalDelete;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButtonTerminalRowsUp;
        private ToolStripButton toolStripButtonTerminalRowsDown;
        /// <summary>
        /// Scroll position saved by ApplyValuesTo and restored by the next SetupTerminalStrip, so
        /// rebuilding the grid does not jump back to the top.
        /// </summary>
        private int _firstDisplayedRowIndex;
        /// <summary>
        /// Counts down the rows of one multi-row delete so the position column is renumbered once,
        /// after the last row is gone.
        /// </summary>
        private int _rowsToDelete;

        /// <summary>
        /// Returns null instead of a page when the component is null, is not a terminal strip, or
        /// the constructor throws, so callers must check the result.
        /// </summary>
        public static TerminalStripPropsPage Create(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent component, FTCircuit circuit, FTProject project, FluidDrawPresenter context, Action<long, FTObject.ObjectType, bool> highlightComponent, Action<FTCircuit, string> saveChangedAndUndo, EventHandler buttonApplyClick)
        {
            try
            {
                if (component is null) { return null; }
                if (component.Type != FTObject.ObjectType.TerminalStrip) { return null; }

                var page = new TerminalStripPropsPage(pageStyles, component, circuit, project, context, highlightComponent, saveChangedAndUndo, buttonApplyClick);
                return page;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Mirrors the grid's real row count; its MinValue is raised to the last row still bound to
        /// a terminal component, so the count cannot be lowered below existing terminals.
        /// </summary>
        public IntegerOption TerminalCount { get; set; } = new IntegerOption("TerminalCount", 8, 1, 1000);

        /// <summary>
        /// Order matters: CreatePageXml reads DisplayName and _dialogIdent, and SetupTerminalStrip
        /// fills the grid that InitializeGrid creates.
        /// </summary>
        protected TerminalStripPropsPage(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent component, FTCircuit circuit, FTProject project, FluidDrawPresenter context, Action<long, FTObject.ObjectType, bool> highlightComponent, Action<FTCircuit, string> saveChangedAndUndo, EventHandler buttonApplyClick) : base("terminal-strip")
        {
            _circuit = circuit;
            _project = project;
            _fluidDrawPresenter = context;

            _highlightComponentCallback = highlightComponent;
            _saveChangedAndUndoCallback = saveChangedAndUndo;
            _buttonApplyClick = buttonApplyClick;

            DisplayName = "~TabTerminals";
            _dialogIdent = "dialog-terminal-strip-props";

            CreatePageXml(pageStyles);
            InitializeGrid();
            SetupTerminalStrip(component);
        }

        /// <summary>
        /// Builds a 10-column page layout: a first row with the toolbar cell, the count label, the
        /// count option and its min/max, and a second row holding the grid.
        /// </summary>
        private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles)
        {
            Base.OptionsPageBuilder.Page page = new Base.OptionsPageBuilder.Page(Ident)
            {
                DisplayName = DisplayName,
                DialogIdent = _dialogIdent,
                Columns = 10
            };

            // A null style list is allowed and just leaves the page without extra styles.
            if (pageStyles is not null)
            {
                foreach (var style in pageStyles)
                {
                    page.AddStyle(style);
                }
            }

            // Header
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            // First row
            Base.OptionsPageBuilder.Row row = page.Body.AddRow();
            // The idents "Terminals.ToolStrip" and "Terminals.Grid" are matched by string in
            // OptionCellCreated, so renaming one here needs the same change there.
            row.AddControlCell("Terminals.ToolStrip").ColSpan = 6;

            row.AddLabel(TerminalCount.Ident + ".Label", "~LabelNumberOfTerminals").Style.ContentAlignment = ContentAlignment.MiddleRight;
            row.AddOption(TerminalCount.Ident ).ColSpan = 1;
            // The min/max display is read-only; the limits change only through
            // TerminalCount.MinValue in code.
            row.AddMinMax(TerminalCount.Ident + ".MinMax").ReadOnly = true;

            // Second row
            row = page.Body.AddRow();
            // The grid row takes a 0.8 height factor so the grid gets most of the page height.
            row.HeightFactor = 0.8;

            row.AddControlCell("Terminals.Grid").Style.ContentAlignment = ContentAlignment.TopLeft;

            // The page is only described as XML here; the actual cells and their controls arrive
            // later through OptionCellCreated.
            _pageXml = page.CreateXmlNode(false);
        }

        /// <summary>
        /// Creates the grid once; the early return keeps a second call from discarding rows and
        /// handlers.
        /// </summary>
        private void InitializeGrid()
        {
            if (_gridTerminals != null) { return; }

            var PositionColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = "~ColumnHeaderPosition",
                ReadOnly = true,
                Width = 146
            };
            var DescriptionColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = "~LabelDescription",
                Width = 118
            };
            var MountingLevelComboBoxColumn = new DataGridViewComboBoxColumn
            {
                HeaderText = "~LabelLevel",
                Width = 72
            };
            var ExternalTargetComboBoxColumn = new DataGridViewComboBoxColumn
            {
                HeaderText = "~ColumnHeaderExternalTarget",
                Width = 159
            };
            var InternalTargetComboBoxColumn = new DataGridViewComboBoxColumn
            {
                HeaderText = "~ColumnHeaderInternalTarget",
                Width = 156
            };

            DataGridViewCellStyle centerAlignStyle = new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                BackColor = SystemColors.Control
            };
            var FindButtonColumn = new DataGridViewButtonColumn
            {
                DefaultCellStyle = centerAlignStyle,
                FlatStyle = FlatStyle.Flat,
                HeaderText = "~ColumnHeaderFindTarget",
                ReadOnly = true,
                Width = 141,
                Text = "~ButtonFindTarget",
            };

            _gridTerminals = new DataGridView
            {
                AllowUserToResizeRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                EditMode = DataGridViewEditMode.EditOnEnter,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            };

            // The column order fixes the cell indices used everywhere else: 0 position, 1
            // description, 2 level, 3 external target, 4 internal target, 5 Find button.
            _gridTerminals.Columns.AddRange(new DataGridViewColumn[] { PositionColumn, DescriptionColumn, 
                MountingLevelComboBoxColumn, ExternalTargetComboBoxColumn, InternalTargetComboBoxColumn, FindButtonColumn });
            // Column headers are given as "~" keys and passed through SharedResources.TransProg
            // before display.
            SharedResources.TransProg(_gridTerminals.Columns);

            _gridTerminals.CellClick += gridTerminals_CellClick;

            // Sorting by the position or description column goes through the numeric-aware
            // comparer below instead of plain text order.
            _gridTerminals.SortCompare += gridTerminals_SortCompare;
            // Added and deleted rows both end in RenumberTerminalPos so positions stay 1..n
            // without gaps.
            _gridTerminals.UserAddedRow += gridTerminals_UserAddedRow;
            _gridTerminals.UserDeletedRow += gridTerminals_UserDeletedRow;
            _gridTerminals.UserDeletingRow += gridTerminals_UserDeletingRow;
        }

        /// <summary>
        /// Places the prebuilt grid and toolbar into the option cells whose idents match the layout
        /// from CreatePageXml.
        /// </summary>
        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);
            _optionsPageView = eventArgs.OptionsPageView;

            // Any CustomCell passes this test; the ident check decides which control it receives.
            if (sender is BrineVio.CustomCell gridViewOptionCell)
            {
                if (gridViewOptionCell.Ident == "Terminals.Grid")
                {
                    gridViewOptionCell.CellControl = _gridTerminals;
                    // The grid cell takes RowSpan -1 and no row merging; the layout reserved the
                    // whole second row for it.
                    gridViewOptionCell.RowSpan = -1;
                    gridViewOptionCell.PreventRowMerge = true;
                }
            }

            if (sender is BrineVio.CustomCell toolStripOptionCell)
            {
                if (toolStripOptionCell.Ident == "Terminals.ToolStrip")
                {
                    // The toolbar panel is built only on the first call and reused for later ones,
                    // so its buttons keep their single Click subscriptions.
                    if (_toolStripPanel == null)
                    {
                        ToolStripButton reverseSelectedTerminalsDirectionButtons = new ToolStripButton
                        {
                            Text = "~ButtonReverseCableDirection"
                        };
                        reverseSelectedTerminalsDirectionButtons.Click += buttonReverseSelectedTerminalDirections_Click;

                        ToolStripButton reverseAllTerminalsDirectionButtons = new ToolStripButton
                        {
                            Text = "~ButtonReverseAllCableDirections"
                        };
                        reverseAllTerminalsDirectionButtons.Click += buttonReverseTerminalDirection_Click;

                        toolStripButtonTerminalDelete = new ToolStripButton
                        {
                            DisplayStyle = ToolStripItemDisplayStyle.Image,
                            Image = Resources.Delete,
                            ImageTransparentColor = Color.Magenta,
                            Text = "~MenuItemDelete"
                        };
                        toolStripButtonTerminalDelete.Click += toolStripButtonTerminalDelete_Click;

                        toolStripSeparator6 = new ToolStripSeparator();
                        toolStripButtonTerminalRowsUp = new ToolStripButton
                        {
                            DisplayStyle = ToolStripItemDisplayStyle.Image,
                            Image = Resources.MoveRowUp,
                            ImageTransparentColor = Color.Magenta,
                            Text = "~ItemRowUp"
                        };
                        toolStripButtonTerminalRowsUp.Click += toolStripButtonTerminalRowsUp_Click;
                        toolStripButtonTerminalRowsDown = new ToolStripButton
                        {
                            DisplayStyle = ToolStripItemDisplayStyle.Image,
                            Image = Resources.MoveRowDown,
                            ImageTransparentColor = Color.Magenta,
                            Text = "~ItemRowDown"
                        };
                        toolStripButtonTerminalRowsDown.Click += toolStripButtonTerminalRowsDown_Click;
                        toolStrip3 = new ToolStrip
                        {
                            Dock = DockStyle.Fill,
                            GripStyle = ToolStripGripStyle.Hidden,
                            RenderMode = ToolStripRenderMode.System
                        };
                        // Button order on the toolbar: delete, move up, move down, reverse
                        // selected, reverse all, with separators between the groups.
                        toolStrip3.Items.AddRange(new ToolStripItem[] { 
                            toolStripButtonTerminalDelete, 
                            toolStripSeparator6, 
                            toolStripButtonTerminalRowsUp, 
                            toolStripButtonTerminalRowsDown, 
                            new ToolStripSeparator(), 
                            reverseSelectedTerminalsDirectionButtons, 
                            new ToolStripSeparator(), 
                            reverseAllTerminalsDirectionButtons
                        });
                        // Item texts are "~" keys translated in one pass after the items are
                        // added.
                        SharedResources.TranslateControls(toolStrip3.Items);

                        // The AutoSize panel wraps the docked ToolStrip so the option cell gets a
                        // single control.
                        _toolStripPanel = new Panel
                        {
                            AutoSize = true,
                        };
                        _toolStripPanel.Controls.Add(toolStrip3);
                    }
                    // Assigned on every call, including ones after the first, so a recreated cell
                    // still gets the existing panel.
                    toolStripOptionCell.CellControl = _toolStripPanel;
                    toolStripOptionCell.PreventRowMerge = true;
                }
            }
        }

        public override void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionClicked(sender, eventArgs);
        }

        /// <summary>
        /// Only changes to the terminal count option reach the grid; other options are left to the
        /// base class.
        /// </summary>
        public override void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.AfterOptionValueChanged(sender, eventArgs);

            if (eventArgs.Ident == TerminalCount.Ident)
            {
                numericUpDownTerminalCount_ValueChanged(sender, eventArgs);
            }
        }

        /// <summary>
        /// Trims or extends the grid to match TerminalCount.Value. diff is the wanted count minus
        /// the real rows (Rows.Count - 1). With 8 real rows plus the new row (Rows.Count 9) and a
        /// count of 10, diff is 2 and two rows are added; with a count of 5, diff is -4.
        /// </summary>
        private void numericUpDownTerminalCount_ValueChanged(object sender, EventArgs e)
        {
            _gridTerminals.SuspendLayout();
            try
            {
                var diff = TerminalCount.Value - _gridTerminals.Rows.Count + 1;
                // Shrinking keeps the first TerminalCount.Value rows, clears the grid and adds
                // them back, so only rows from the end are dropped; MinValue keeps those from
                // being bound rows.
                if (diff < 0)
                {
                    // References to the kept rows are copied before Rows.Clear so they can be
                    // re-added afterwards.
                    var rows = new DataGridViewRow[TerminalCount.Value];
                    for (var i = 0; i < rows.Length; i++)
                    {
                        rows[i] = _gridTerminals.Rows[i];
                    }
                    _gridTerminals.Rows.Clear();
                    _gridTerminals.Rows.AddRange(rows);
                }

                DataGridViewCellStyle LightGrayBackground = new DataGridViewCellStyle();
                LightGrayBackground.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                // Appended rows carry no Tag, so they stay unbound to any component and
                // ApplyValuesTo writes them as name-only entries.
                if (diff > 0)
                {
                    List<DataGridViewRow> newRows = new List<DataGridViewRow>(diff);
                    // Rows.Count includes the new row, so i starts at the next free position: with
                    // 8 real rows the first added row gets position 9.
                    var i = _gridTerminals.Rows.Count;
                    for (var j = 0; j < diff; j++)
                    {
                        DataGridViewRow row = new DataGridViewRow();
                        newRows.Add(row);

                        DataGridViewTextBoxCell PosTextCell = new DataGridViewTextBoxCell();
                        DataGridViewTextBoxCell DescTextCell = new DataGridViewTextBoxCell();
                        DataGridViewComboBoxCell MountingLevelCell = new DataGridViewComboBoxCell();
                        DataGridViewComboBoxCell ExternalTargetCell = new DataGridViewComboBoxCell();
                        DataGridViewComboBoxCell InternalTargetCell = new DataGridViewComboBoxCell();
                        DataGridViewButtonCell FindButtonCell = new DataGridViewButtonCell();

                        row.Cells.AddRange(new DataGridViewCell[] { PosTextCell, DescTextCell, 
                            MountingLevelCell, ExternalTargetCell, InternalTargetCell, FindButtonCell });

                        PosTextCell.Value = i;
                        // Position and description both get the same number, then i moves to the
                        // next row.
                        DescTextCell.Value = i++;

                        // Level, target and Find cells of added rows are read-only and greyed,
                        // because there is no terminal component yet to fill them from.
                        MountingLevelCell.ReadOnly = true;
                        MountingLevelCell.Style = LightGrayBackground;

                        ExternalTargetCell.ReadOnly = true;
                        ExternalTargetCell.Style = LightGrayBackground;

                        InternalTargetCell.ReadOnly = true;
                        InternalTargetCell.Style = LightGrayBackground;

                        FindButtonCell.ReadOnly = true;
                        FindButtonCell.FlatStyle = FlatStyle.Flat;
                        FindButtonCell.Style = LightGrayBackground;
                    }
                    // All new rows are added in one AddRange call inside the suspended layout.
                    _gridTerminals.Rows.AddRange(newRows.ToArray());
                }
            }
            catch (Exception) { }
            _gridTerminals.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds the whole grid from the strip c: one row per terminal entry, keeping the
        /// selection by component id, then sets the count option's value and lower limit from the
        /// rebuilt rows. A null c leaves everything unchanged.
        /// </summary>
        public void SetupTerminalStrip(FTComponent c)
        {
            if (c is null) { return; }
            _component = c;
            try
            {
                _gridTerminals.SuspendLayout();

                // Selection is remembered by the component id in each row's Tag, because the rows
                // themselves are replaced below.
                List<long> selected = new List<long>();
                if (_gridTerminals.SelectedRows != null && _gridTerminals.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in _gridTerminals.SelectedRows)
                    {
                        if (row.Tag is long tag)
                        {
                            selected.Add(tag);
                        }
                    }
                }
                _gridTerminals.Rows.Clear();

                FTComponent.TerminalStripInfo terminalStrip = _component.TerminalStrip;
                // A strip without a terminal array ends the rebuild with an empty grid.
                if (terminalStrip is null || terminalStrip.terminals is null) { return; }

                // Every circuit that holds one of the strip's terminals is put in update mode once
                // and ended once after the loop.
                HashSet<FTCircuit> ChangedCircuits = new HashSet<FTCircuit>();

                FTCircuit.UpdateTextLinks(_circuit, _project, _fluidDrawPresenter?._f132f_);

                DataGridViewCellStyle LightGrayBackground = new DataGridViewCellStyle();
                LightGrayBackground.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                // i is the 1-based position of the current entry; terminalCount ends as the
                // position of the last row bound to a terminal component.
                int i = 0;
                int terminalCount = 0;
                List<DataGridViewRow> newRows = new List<DataGridViewRow>(terminalStrip.terminals.Length);
                foreach (var term in terminalStrip.terminals)
                {
                    // Each entry is built inside its own try, so a failing entry is skipped and
                    // the rest are still listed.
                    try
                    {
                        i++;
                        // DataGridViewCell cellt has no tag, so adding a new one containing i.
                        // Main purpose for the tag is to have consistence value with numeric sorting
                        DataGridViewTextBoxCell cellt = new DataGridViewTextBoxCell();
                        cellt.Value = i.ToString();
                        cellt.Tag = i;

                        // Find terminal component
                        DataGridViewTextBoxCell celld = new DataGridViewTextBoxCell();
                        // A terminal is looked up in the edited circuit first, then across the
                        // project, which also reports the circuit it lives in through circuit.
                        FTCircuit circuit = _circuit;
                        FTComponent terminal = _circuit.FindComponent(term.ComponentId);
                        if (terminal is null && _project is not null)
                        {
                            terminal = _project.FindComponent(term.ComponentId, out circuit);
                        }
                        if (circuit is not null)
                        {
                            circuit.BeginUpdate(false);
                            ChangedCircuits.Add(circuit);
                        }
                        // The terminal component's designation wins over the name stored in the
                        // strip entry; the entry name is used only when the component or its
                        // designation is missing.
                        if (terminal is not null && terminal.Terminal is not null && terminal.Terminal.designation is not null)
                        {
                            celld.Value = terminal.Terminal.designation;
                        }
                        else if (term.Name is not null)
                        {
                            celld.Value = term.Name;
                        }

                        // Level choices are the fixed values 1 to 4, and the cell's value is the
                        // component's level as text; rows without a terminal component get an
                        // empty combo.
                        DataGridViewComboBoxCell cellml = new DataGridViewComboBoxCell();
                        if (terminal is not null && terminal.Terminal is not null)
                        {
                            cellml.Items.Add("1");
                            cellml.Items.Add("2");
                            cellml.Items.Add("3");
                            cellml.Items.Add("4");
                            cellml.Value = terminal.Terminal.level.ToString();
                        }

                        // External targets are listed from the terminal's connector ids, each
                        // shown as component designation plus " : " and connector designation; the
                        // list of ConnectorItem values is kept in the cell's Tag for
                        // ApplyValuesTo.
                        DataGridViewComboBoxCell cellxt = new DataGridViewComboBoxCell();
                        List<ConnectorItem> celxlist = new List<ConnectorItem>();
                        if (terminal is not null && terminal.Terminal is not null && terminal.Terminal.External.ConnectorIds is not null)
                        {
                            // With more than one candidate, a blank " " choice with id -1 comes
                            // first, which ApplyValuesTo treats as clearing the target.
                            if (terminal.Terminal.External.ConnectorIds.Length > 1)
                            {
                                string tstr = " ";
                                cellxt.Items.Add(tstr);
                                celxlist.Add(new ConnectorItem(-1, tstr));
                            }
                            foreach (long cid in terminal.Terminal.External.ConnectorIds)
                            {
                                FTConnector con = circuit.FindConnector(cid);
                                if (con is null && _project is not null) { con = _project.FindConnector(cid); }
                                if (con is not null)
                                {
                                    FTComponent compi = con.component;
                                    // Connectors of a component inside an invisible group are
                                    // labelled with the group parent's designation.
                                    if (con.component.invisible_group_parent != null) { compi = con.component.invisible_group_parent; }
                                    string tstr = con.designation is null ? compi.designation : compi.designation + " : " + con.designation;
                                    // For text links, the link name replaces the
                                    // component/connector label.
                                    // (text-link components, which show their link name here, do not exist in this model)
                                    if (tstr is null) { tstr = ""; }
                                    cellxt.Items.Add(tstr);
                                    celxlist.Add(new ConnectorItem(con.ID, tstr));
                                    // The entry matching the terminal's current connector id
                                    // becomes the cell's value, so the combo opens on the present
                                    // target.
                                    if (cid == terminal.Terminal.External.ConnectorId)
                                    {
                                        cellxt.Value = tstr;
                                    }
                                }
                            }
                            cellxt.Tag = celxlist;
                            // With fewer than two choices there is nothing to pick, so the
                            // dropdown arrow is hidden.
                            if (celxlist.Count < 2) { cellxt.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing; }
                        }
                        else
                        {
                            cellxt.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        }

                        // Internal targets are built exactly like the external ones, from the
                        // terminal's internal connector ids.
                        DataGridViewComboBoxCell cellct = new DataGridViewComboBoxCell();
                        List<ConnectorItem> celclist = new List<ConnectorItem>();
                        if (terminal is not null && terminal.Terminal is not null && terminal.Terminal.Internal.ConnectorIds is not null)
                        {
                            if (terminal.Terminal.Internal.ConnectorIds.Length > 1)
                            {
                                string tstr = " ";
                                cellct.Items.Add(tstr);
                                celclist.Add(new ConnectorItem(-1, tstr));
                            }
                            foreach (long cid in terminal.Terminal.Internal.ConnectorIds)
                            {
                                FTConnector con = circuit.FindConnector(cid);
                                if (con is null && _project is not null) { con = _project.FindConnector(cid); }
                                if (con is not null)
                                {
                                    FTComponent compi = con.component;
                                    if (con.component.invisible_group_parent != null) { compi = con.component.invisible_group_parent; }
                                    string tstr = con.designation is null ? compi.designation : compi.designation + " : " + con.designation;
                                    // (text-link components, which show their link name here, do not exist in this model)
                                    if (tstr is null) { tstr = ""; }
                                    cellct.Items.Add(tstr);
                                    celclist.Add(new ConnectorItem(con.ID, tstr));
                                    if (cid == terminal.Terminal.Internal.ConnectorId)
                                    {
                                        cellct.Value = tstr;
                                    }
                                }
                            }
                            cellct.Tag = celclist;
                            if (celclist.Count < 2) { cellct.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing; }
                        }
                        else
                        {
                            cellct.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        }

                        DataGridViewRow row = new DataGridViewRow();
                        DataGridViewButtonCell buttFind = new DataGridViewButtonCell();
                        // Only rows whose component exists and is a Terminal get the Find button,
                        // the component id in row.Tag and a say in terminalCount; other rows keep
                        // a null Tag.
                        if ((terminal is not null) && (terminal.Type == FTObject.ObjectType.Terminal) && (terminal.Terminal is not null))
                        {
                            buttFind.Value = SharedResources.TransProg("~ButtonFind");
                            buttFind.Tag = terminal.ID;
                            row.Tag = term.ComponentId;
                            terminalCount = i;
                        }
                        row.Cells.AddRange(new DataGridViewCell[] { cellt, celld, cellml, cellxt, cellct, buttFind });
                        newRows.Add(row);

                        // Target cells without choices are made read-only and greyed, matching the
                        // hidden dropdown set above.
                        if (cellxt.Tag is null || cellxt.Items.Count < 2)
                        {
                            cellxt.ReadOnly = true;
                            cellxt.Style = LightGrayBackground;
                        }

                        if (cellct.Tag is null || cellct.Items.Count < 2)
                        {
                            cellct.ReadOnly = true;
                            cellct.Style = LightGrayBackground;
                        }

                        // A Find button without a component id is disabled and greyed so it cannot
                        // trigger highlighting.
                        if (buttFind.Tag is null)
                        {
                            buttFind.ReadOnly = true;
                            buttFind.FlatStyle = FlatStyle.Flat;
                            buttFind.Style = LightGrayBackground;
                        }
                    }
                    catch { }
                }

                // Update mode ends for each collected circuit only once, after all entries have
                // been read.
                foreach (var circ in ChangedCircuits)
                {
                    circ.EndUpdate();
                }
                _gridTerminals.Rows.AddRange(newRows.ToArray());

                // Rows whose component id was selected before the rebuild are selected again.
                foreach (DataGridViewRow row in _gridTerminals.Rows)
                {
                    if (row.Tag is not null && row.Tag is long)
                    {
                        row.Selected = selected.Contains((long)row.Tag);
                    }
                }

                // Bound rows are at most at position terminalCount, so the count can never drop
                // below them; with bound terminals at positions 1 to 6 and two name-only rows
                // after, the minimum is 6.
                TerminalCount.MinValue = terminalCount;
                _gridTerminals.ResumeLayout();
                // The saved scroll index can be out of range after the rebuild, so a failure to
                // set it is ignored.
                try { _gridTerminals.FirstDisplayedScrollingRowIndex = _firstDisplayedRowIndex; } catch { }
                // The count option takes the rebuilt real row count, excluding the new row, and
                // the view is refreshed to show it.
                TerminalCount.Value = _gridTerminals.Rows.Count - 1;
                _optionsPageView?.UpdateOptionsView(TerminalCount.Ident);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the grid back into c's strip and its terminal components. The entry array is
        /// rebuilt from the rows in grid order; bound Terminal rows also update designation, level
        /// and both targets; old entries whose component id is gone delete their terminal
        /// component.
        /// </summary>
        public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj)
        {
            if (c.TerminalStrip is not null)
            {
                // A copy of the old entries is kept to find removed terminals after the array is
                // replaced.
                var terminalStripTerms = new List<FTComponent.TerminalStripInfo.TerminalEntry>(c.TerminalStrip.terminals);

                // The scroll position is stored here so the next SetupTerminalStrip can return to
                // it.
                try { _firstDisplayedRowIndex = _gridTerminals.FirstDisplayedScrollingRowIndex; } catch { }
                int i = 0;
                // One entry per real row; the new row is skipped below, so i fills the array
                // exactly.
                c.TerminalStrip.terminals = new FTComponent.TerminalStripInfo.TerminalEntry[_gridTerminals.Rows.Count - 1];
                foreach (DataGridViewRow row in _gridTerminals.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        // The description column (cell 1), not the position column, supplies both
                        // the entry name and the terminal designation.
                        DataGridViewTextBoxCell cellt = (DataGridViewTextBoxCell)row.Cells[1];
                        FTComponent.TerminalStripInfo.TerminalEntry term = new FTComponent.TerminalStripInfo.TerminalEntry();
                        c.TerminalStrip.terminals[i++] = term;
                        if (cellt.Value is not null) { term.Name = cellt.Value.ToString(); }
                        if (row.Tag is not null)
                        {
                            term.ComponentId = (long)row.Tag;
                            FTCircuit circd = circ;
                            // Same lookup order as in SetupTerminalStrip: the given circuit first,
                            // then the project, which reports the owning circuit in circd.
                            FTComponent compd = circ.FindComponent(term.ComponentId);
                            if (compd is null && prj is not null) { compd = prj.FindComponent(term.ComponentId, out circd); }
                            if (compd is not null)
                            {
                                if (compd.Type == FTObject.ObjectType.Terminal)
                                {
                                    // The designation is written only when the text differs, and
                                    // the undo callback gets the owning circuit and action name
                                    // before the component changes.
                                    if (cellt.Value is not null && cellt.Value.ToString() != compd.Terminal.designation)
                                    {
                                        _saveChangedAndUndoCallback?.Invoke(circd, "~ActionEditComponentProperties");
                                        compd.Terminal.designation = cellt.Value.ToString();
                                        compd.SetAttribute(FTConst.TerminalDesignation, compd.Terminal.FullDesignation, "");
                                    }
                                    // When the terminal's strip differs from this strip's
                                    // designation, only the undo callback is invoked, with a null
                                    // action.
                                    if (compd.Terminal.strip != c.designation) // Checking whether the terminal block is the same, 'compd' is the terminal
                                    {
                                        _saveChangedAndUndoCallback?.Invoke(circd, null);
                                    }

                                    DataGridViewComboBoxCell cellml = (DataGridViewComboBoxCell)row.Cells[2];
                                    if (cellml.Value is not null)
                                    {
                                        try
                                        {
                                            // The level text comes from the fixed choices 1 to 4;
                                            // text that does not parse is skipped by the catch,
                                            // leaving the level unchanged.
                                            int nlevel = Int32.Parse(cellml.Value.ToString());
                                            if (nlevel != compd.Terminal.level)
                                            {
                                                _saveChangedAndUndoCallback?.Invoke(circd, null);
                                                compd.Terminal.level = nlevel;
                                                compd.SetAttribute(FTConst.TerminalLevel, nlevel.ToString(), "");
                                                // The full designation attribute is rewritten after
                                                // a level change as well as after a designation
                                                // change.
                                                compd.SetAttribute(FTConst.TerminalDesignation, compd.Terminal.FullDesignation, "");
                                            }
                                        }
                                        catch { }
                                    }

                                    DataGridViewComboBoxCell cellxt = (DataGridViewComboBoxCell)row.Cells[3];
                                    if (cellxt.Value is not null && cellxt.Tag is not null)
                                    {
                                        // The chosen item is found by matching its display text,
                                        // so when two connectors show the same text the first one
                                        // in the list is used.
                                        foreach (ConnectorItem cab in (List<ConnectorItem>)cellxt.Tag)
                                        {
                                            if (cab.ToString() == cellxt.Value.ToString() && compd.Terminal.External.ConnectorId != cab.id)
                                            {
                                                _saveChangedAndUndoCallback?.Invoke(circd, null);
                                                // A positive id sets the connector, its target text
                                                // and its target path; the blank choice (id -1)
                                                // clears all three.
                                                if (cab.id > 0)
                                                {
                                                    compd.Terminal.External.ConnectorId = cab.id;
                                                    compd.Terminal.External.target = cab.designation;
                                                    FTConnector confr = circd.FindConnector(cab.id);
                                                    // A connector not found in the terminal's own
                                                    // circuit is looked up across the project and given
                                                    // a cross-page reference built from its circuit.
                                                    if (confr is null && prj is not null)
                                                    {
                                                        FTCircuit circr = circd;
                                                        confr = prj.FindConnector(cab.id, out circr);
                                                        compd.Terminal.External.TargetPath = FTCircuit.BuildCrossPageReference(prj, confr, circr);
                                                    }
                                                    else if (confr is not null)
                                                    {
                                                        // A connector in the same circuit gets a local path
                                                        // of "O", the component id, ".", and the connector's
                                                        // local id.
                                                        compd.Terminal.External.TargetPath = "O" + confr.component.ID.ToString() + "." + confr.LocalId;
                                                    }
                                                }
                                                else
                                                {
                                                    compd.Terminal.External.ConnectorId = 0;
                                                    compd.Terminal.External.target = null;
                                                    compd.Terminal.External.TargetPath = null;
                                                }
                                                // Only the first match is handled for each cell.
                                                break;
                                            }
                                        }
                                    }

                                    DataGridViewComboBoxCell cellct = (DataGridViewComboBoxCell)row.Cells[4];
                                    if (cellct.Value is not null && cellct.Tag is not null)
                                    {
                                        // Internal targets are written back with the same rules as
                                        // the external ones.
                                        foreach (ConnectorItem cab in (List<ConnectorItem>)cellct.Tag)
                                        {
                                            if (cab.ToString() == cellct.Value.ToString() && compd.Terminal.Internal.ConnectorId != cab.id)
                                            {
                                                _saveChangedAndUndoCallback?.Invoke(circd, null);
                                                if (cab.id > 0)
                                                {
                                                    compd.Terminal.Internal.ConnectorId = cab.id;
                                                    compd.Terminal.Internal.target = cab.designation;
                                                    FTConnector confr = circd.FindConnector(cab.id);
                                                    if (confr is null && prj is not null)
                                                    {
                                                        FTCircuit circr = circd;
                                                        confr = prj.FindConnector(cab.id, out circr);
                                                        compd.Terminal.Internal.TargetPath = FTCircuit.BuildCrossPageReference(prj, confr, circr);
                                                    }
                                                    else if (confr is not null)
                                                    {
                                                        compd.Terminal.Internal.TargetPath = "O" + confr.component.ID.ToString() + "." + confr.LocalId;
                                                    }
                                                }
                                                else
                                                {
                                                    compd.Terminal.Internal.ConnectorId = 0;
                                                    compd.Terminal.Internal.target = null;
                                                    compd.Terminal.Internal.TargetPath = null;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Each old entry whose component id appears in no new entry has been removed from
                // the grid or blanked by the delete button, so its terminal component is deleted
                // from the circuit that owns it.
                foreach (var term in terminalStripTerms)
                {
                    bool present = false;
                    foreach (var nterm in c.TerminalStrip.terminals)
                    {
                        if (term.ComponentId == nterm.ComponentId)
                        {
                            present = true;
                            break;
                        }
                    }
                    if (!present)
                    {
                        // This terminal has been deleted... if it was real and not new - delete the component
                        FTCircuit circd = circ;
                        FTComponent compd = circ.FindComponent(term.ComponentId);
                        if (compd is null && prj is not null) { compd = prj.FindComponent(term.ComponentId, out circd); }
                        // Only components of type Terminal are deleted; entries without a found
                        // component are just dropped from the strip.
                        if ((compd is not null) && (compd.Type == FTObject.ObjectType.Terminal))
                        {
                            _saveChangedAndUndoCallback?.Invoke(circd, "~ActionDeleteObjects");
                            circd.DeleteComponent(compd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards a click on a bound row to the highlight callback with the row's component id;
        /// nothing happens without a callback, on header cells or on rows with a null Tag.
        /// </summary>
        private void gridTerminals_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int dex = e.RowIndex;
                int dedex = e.ColumnIndex;
                if (_highlightComponentCallback is null) { return; }
                if ((dex < 0) || (dedex < 0)) { return; } // if it is table header getting out
                DataGridViewRow row = _gridTerminals.Rows[dex];
                if ((row.Tag is not null) && (!row.IsNewRow))
                {
                    long cid = (long)row.Tag;
                    // If it is the find button, change the menu selection there
                    bool tobutton = _gridTerminals.Rows[dex].Cells[dedex] is DataGridViewButtonCell;
                    _highlightComponentCallback.Invoke(cid, FTObject.ObjectType.Terminal, tobutton);
                }
            }
            catch (Exception) { }
        }

        private void gridTerminals_UserAddedRow(object sender, DataGridViewRowEventArgs e) // Added new element
        {
            RenumberTerminalPos(); // Only renumbers first column
        }

        private void gridTerminals_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) // Deleting multiple lines
        {
            // Only the first deleting event of a batch sets the counter, taking the number of rows
            // selected at that moment.
            if (_rowsToDelete == 0) { _rowsToDelete = _gridTerminals.SelectedRows.Count; }
        }

        private void gridTerminals_UserDeletedRow(object sender, DataGridViewRowEventArgs e) // deleted an element
        {
            // Each deleted row counts down; renumbering runs once the counter reaches zero, so
            // deleting 3 rows renumbers once, after the third.
            if (--_rowsToDelete < 1) { RenumberTerminalPos(); } // upon deletion renumbers only first column
        }

        /// <summary>
        /// Position and description are compared by their FTConvert.ToNumericSortKey keys with
        /// string.Compare; other columns keep the grid's default comparison, and a failing
        /// comparison falls back to it too.
        /// </summary>
        private void gridTerminals_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index == 0 || e.Column.Index == 1)
            {
                // Numeric-aware sorting for position and description
                try
                {
                    string cellv1 = (e.CellValue1 is null ? "" : e.CellValue1.ToString());
                    string cellv2 = (e.CellValue2 is null ? "" : e.CellValue2.ToString());
                    cellv1 = GalriVia.FTConvert.ToNumericSortKey(cellv1);
                    cellv2 = GalriVia.FTConvert.ToNumericSortKey(cellv2);
                    e.SortResult = string.Compare(cellv1, cellv2);
                    e.Handled = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Moves every selected row up by one. Each selected row swaps into the previous slot of
        /// the new order, so rows A, B, C with B and C selected become B, C, A. Nothing happens
        /// when the first row is selected or there is only the new row.
        /// </summary>
        private void toolStripButtonTerminalRowsUp_Click(object sender, EventArgs e)
        {
            try
            {
                if ((_gridTerminals.Rows.Count > 1) && (!_gridTerminals.Rows[0].Selected))
                {
                    int yd = _gridTerminals.FirstDisplayedScrollingRowIndex;
                    // The new order holds only real rows; the loop stops before the trailing new
                    // row.
                    DataGridViewRow[] newRows = new DataGridViewRow[_gridTerminals.Rows.Count - 1];
                    var selectedRows = new List<DataGridViewRow>(_gridTerminals.SelectedRows.Count);
                    int i = 0;
                    foreach (DataGridViewRow row in _gridTerminals.Rows)
                    {
                        if (_gridTerminals.SelectedRows.Contains(row))
                        {
                            // Safe because row 0 is never selected here, so i - 1 is at least 0
                            // whenever this branch runs.
                            newRows[i] = newRows[i - 1];
                            newRows[i - 1] = row;
                            selectedRows.Add(row);
                        }
                        else
                        {
                            newRows[i] = row;
                        }
                        if (++i >= newRows.Length) break;
                    }

                    _gridTerminals.SuspendLayout();
                    _gridTerminals.Rows.Clear();
                    try
                    {
                        // Positions are renumbered 1..n in the new order before the rows go back
                        // into the grid.
                        for (int i2 = 0; i2 < newRows.Length; i2++)
                        {
                            newRows[i2].Cells[0].Value = (i2 + 1).ToString();
                        }
                        _gridTerminals.Rows.AddRange(newRows);
                        // Row 0's selection is cleared so only the moved rows end up selected.
                        _gridTerminals.Rows[0].Selected = false;
                        foreach (var row in selectedRows)
                        {
                            row.Selected = true;
                        }
                    }
                    catch {}
                    // The earlier scroll position is restored after the rows are replaced.
                    _gridTerminals.FirstDisplayedScrollingRowIndex = yd;
                    _gridTerminals.ResumeLayout();
                }
            }
            catch {}
        }

        /// <summary>
        /// Mirror of the move-up handler, walking from the last real row (count - 2) to the first:
        /// rows A, B, C with A and B selected become C, A, B. Nothing happens when the last real
        /// row is selected.
        /// </summary>
        private void toolStripButtonTerminalRowsDown_Click(object sender, EventArgs e)
        {
            try
            {
                var count = _gridTerminals.Rows.Count;
                if ((count > 1) && (!_gridTerminals.Rows[count - 2].Selected))
                {
                    int yd = _gridTerminals.FirstDisplayedScrollingRowIndex;
                    DataGridViewRow[] newRows = new DataGridViewRow[count - 1];
                    var selectedRows = new List<DataGridViewRow>(_gridTerminals.SelectedRows.Count);
                    for (int i = count - 2; i >= 0; i--)
                    {
                        var row = _gridTerminals.Rows[i];
                        if (_gridTerminals.SelectedRows.Contains(row))
                        {
                            // The last real row is never selected here, so i + 1 stays inside the
                            // array whenever this branch runs.
                            newRows[i] = newRows[i + 1];
                            newRows[i + 1] = row;
                            selectedRows.Add(row);
                        }
                        else
                        {
                            newRows[i] = row;
                        }
                    }

                    _gridTerminals.SuspendLayout();
                    _gridTerminals.Rows.Clear();
                    try
                    {
                        for (int i = 0; i < newRows.Length; i++)
                        {
                            newRows[i].Cells[0].Value = (i + 1).ToString();
                        }
                        _gridTerminals.Rows.AddRange(newRows);
                        _gridTerminals.Rows[0].Selected = false;
                        foreach (var row in selectedRows)
                        {
                            row.Selected = true;
                        }
                    }
                    catch {}
                    _gridTerminals.FirstDisplayedScrollingRowIndex = yd;
                    _gridTerminals.ResumeLayout();
                }
            }
            catch {}
        }

        /// <summary>
        /// Blanks the selected bound rows instead of removing them: the Tag becomes 0 and the
        /// level, target and Find cells are emptied and greyed. The position and description stay,
        /// so the rows are written back as name-only entries and ApplyValuesTo deletes the old
        /// terminal components.
        /// </summary>
        private void toolStripButtonTerminalDelete_Click(object sender, EventArgs e)
        {
            // Deletes any terminal strip
            try
            {
                // not deleting entirely just renew all row cells to empty status
                _gridTerminals.SuspendLayout();

                DataGridViewCellStyle lightGrayBackground = new DataGridViewCellStyle();
                lightGrayBackground.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                // Rows with a null Tag are not bound to a component and are left as they are, as
                // is the new row.
                foreach (DataGridViewRow c in _gridTerminals.SelectedRows)
                {
                    if ((c.Tag is not null) && (!c.IsNewRow)) // Tag for a new element has not yet been added a null value
                    {
                        // Tag is set to 0 rather than null, so the row still yields an entry but
                        // with component id 0.
                        c.Tag = (long)0;

                        DataGridViewComboBoxCell cellml = (DataGridViewComboBoxCell)c.Cells[2];
                        cellml.Value = null;
                        cellml.Items.Clear();
                        cellml.Tag = null;
                        cellml.ReadOnly = true;
                        cellml.Style = lightGrayBackground;

                        DataGridViewComboBoxCell cellxt = (DataGridViewComboBoxCell)c.Cells[3];
                        cellxt.Value = null;
                        cellxt.Items.Clear();
                        cellxt.Tag = null;
                        cellxt.ReadOnly = true;
                        cellxt.Style = lightGrayBackground;

                        DataGridViewComboBoxCell cellct = (DataGridViewComboBoxCell)c.Cells[4];
                        cellct.Value = null;
                        cellct.Items.Clear();
                        cellct.Tag = null;
                        cellct.ReadOnly = true;
                        cellct.Style = lightGrayBackground;

                        DataGridViewButtonCell buttFind = (DataGridViewButtonCell)c.Cells[5];
                        buttFind.Value = null;
                        buttFind.Tag = null;
                        buttFind.ReadOnly = true;
                        buttFind.FlatStyle = FlatStyle.Flat;
                        buttFind.Style = lightGrayBackground;
                    }
                }

                // Sets the minimum number of terminals to the last row which still refers to an existing component
                int minterm = 0;
                int i = 1;
                // i counts 1-based positions; minterm ends as the last position whose Find button
                // still has a component id, or 0 when none does.
                foreach (DataGridViewRow c in _gridTerminals.Rows)
                {
                    if ((!c.IsNewRow) && (c.Cells[5].Tag != null)) { minterm = i; }
                    i++;
                }
                TerminalCount.MinValue = minterm;
                _gridTerminals.ResumeLayout();
                _optionsPageView?.UpdateOptionsView(TerminalCount.Ident);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Toggles the terminals of the selected rows inside one circuit update, then runs the
        /// apply callback, asks the presenter to redraw the project and rebuilds the grid from the
        /// strip.
        /// </summary>
        private void buttonReverseSelectedTerminalDirections_Click(object sender, EventArgs e)
        {
            try
            {
                if ((_gridTerminals.SelectedRows.Count > 0) && (_component.TerminalStrip is not null))
                {
                    _circuit.BeginUpdate(false);
                    foreach (DataGridViewRow row in _gridTerminals.SelectedRows)
                    {
                        ReverseTerminalDirection(row);
                    }
                    _circuit.EndUpdate();

                    _buttonApplyClick?.Invoke(sender, e); // Button "Apply"
                    _fluidDrawPresenter?.CallRedrawLaters?.Invoke(_project);

                    // The rebuild shows the terminal values as they are after the toggle and the
                    // apply callback.
                    this.SetupTerminalStrip(_component); // Call 'SetupTerminalStrip' again to reset the properties view for the new direction
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same as the selected-rows version, but for every row in the grid, including unbound
        /// ones, which ReverseTerminalDirection skips.
        /// </summary>
        private void buttonReverseTerminalDirection_Click(object sender, EventArgs e)
        {
            try
            {
                if (_component.TerminalStrip is not null)
                {
                    _circuit.BeginUpdate(false);
                    foreach (DataGridViewRow row in _gridTerminals.Rows)
                    {
                        ReverseTerminalDirection(row);
                    }
                    _circuit.EndUpdate();

                    _buttonApplyClick?.Invoke(sender, e); // Button "Apply"
                    _fluidDrawPresenter?.CallRedrawLaters?.Invoke(_project);
                    this.SetupTerminalStrip(_component); // Call 'SetupTerminalStrip' again to reset the properties view for the new direction
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Flips the _f28fd_ flag of the terminal component bound to one row; the new row, rows
        /// with a null or non-long Tag, and rows blanked to 0 are skipped.
        /// </summary>
        private void ReverseTerminalDirection(DataGridViewRow row)
        {
            if(row is null) { return; }

            if(row.IsNewRow) { return; }

            object tag = row.Tag;
            if(tag is not null)
            {
                // A Tag that is not a long is treated as 0 and skipped by the next check.
                long terminalId = (tag is long)? (long)tag : 0;
                if(terminalId > 0)
                {
                    try
                    {
                        FTCircuit circ = _circuit;
                        // Same lookup order as elsewhere: the edited circuit first, then the
                        // project, which reports the owning circuit in circ.
                        FTComponent terminalObject = _circuit.FindComponent(terminalId);
                        if (terminalObject is null && _project != null)
                        {
                            terminalObject = _project.FindComponent(terminalId, out circ);
                        }
                        if ((terminalObject is not null) && (terminalObject.Type == FTObject.ObjectType.Terminal) && (terminalObject.Terminal is not null))
                        {
                            // The undo callback gets the terminal's own circuit, which may differ
                            // from _circuit, before the flag is flipped.
                            _saveChangedAndUndoCallback?.Invoke(circ, null);
                            terminalObject.Terminal._f28fd_ = !terminalObject.Terminal._f28fd_;
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Holds a connector id with its display text so a combo can list it and ApplyValuesTo can
        /// map the chosen text back to an id.
        /// </summary>
        private class ConnectorItem // Object to allow assigning 'long' as the value of a combo ( class FTConnector is not )
        {
            public long id;
            public string designation;

            public ConnectorItem(long Id, string Designation)
            {
                id = Id;
                designation = Designation;
            }

            /// <summary>
            /// The combo items and cell values are the designation strings, and ApplyValuesTo
            /// compares them with this text, so it must stay the designation.
            /// </summary>
            public override string ToString()
            {
                return designation;
            }
        }

        /// <summary>
        /// Rebuilds the row order as-is to renumber positions 1..n, keeping the selection and
        /// scroll position, then sets the count option's lower limit and value from the result.
        /// </summary>
        private void RenumberTerminalPos()
        {
            try
            {
                int yd = _gridTerminals.FirstDisplayedScrollingRowIndex;
                int minterm = 0;

                // With only the new row left there is nothing to renumber, but the count and its
                // limit below are still updated.
                if ((_gridTerminals.Rows.Count > 1))
                {
                    List<DataGridViewRow> notNewRows = new List<DataGridViewRow>(_gridTerminals.Rows.Count);
                    List<DataGridViewRow> selRows = new List<DataGridViewRow>(_gridTerminals.SelectedRows.Count);
                    foreach (DataGridViewRow row in _gridTerminals.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            notNewRows.Add(row);
                        }
                    }
                    // Selected real rows are remembered before Rows.Clear drops the selection.
                    foreach (DataGridViewRow row in _gridTerminals.SelectedRows)
                    {
                        if (!row.IsNewRow)
                        {
                            selRows.Add(row);
                        }
                    }

                    _gridTerminals.Rows.Clear();
                    int i = 1;
                    foreach (DataGridViewRow row in notNewRows)
                    {
                        // Bound rows are the ones whose Find button cell carries a component id;
                        // the last one sets the lower limit, as in SetupTerminalStrip.
                        if ((!row.IsNewRow) && (row.Cells[5].Tag != null)) { minterm = i; }
                        row.Cells[0].Value = (i++).ToString();
                    }
                    _gridTerminals.Rows.AddRange(notNewRows.ToArray());
                    try
                    {
                        // Row 0's selection is cleared so only the previously selected rows end up
                        // selected again.
                        _gridTerminals.Rows[0].Selected = false;
                        foreach (DataGridViewRow row in selRows)
                        {
                            row.Selected = true;
                        }
                    }
                    catch {}
                }
                _gridTerminals.FirstDisplayedScrollingRowIndex = yd;
                // Number of terminals should not go under "existing" terminals
                TerminalCount.MinValue = minterm;
                // The count follows the real rows, excluding the new row, so adding or deleting
                // rows in the grid updates the displayed count.
                TerminalCount.Value = _gridTerminals.Rows.Count - 1;
                _optionsPageView?.UpdateOptionsView(TerminalCount.Ident);
            }
            catch (Exception) { }
        }
    }
}
