/*
 * Builds the cable-bundle tab of the component properties dialog, with a wire-count field above a
 * grid that lists each cable of the bundle. The static factory builds the page only for a
 * cable-bundle component. The constructor declares the layout, creates the grid and fills it
 * through SetupCableBundle. When the options view creates its cells, OptionCellCreated puts the
 * page's grid into the custom cell and loads the wire count from the component.
 * AfterOptionValueChanged writes count edits back into the component's bundle, and ApplyValuesTo
 * later copies them to a target component. A click on a grid row passes that cable's ID to the
 * highlight callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

using GalriVia;
using Style = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Style;

// the context the component properties dialog hands its pages (the main window's services)
using ProjectOpenContext = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesContext;

// the options view a page is shown in
using OptionsPageControls = ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPageControlBase;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public class CablePropsPage
        : OptionsPage

    {
        /// <summary>
        /// Captured again on each cell creation; it is null while the constructor runs, so the view
        /// refresh in SetupCableBundle is skipped during construction.
        /// </summary>
        OptionsPageControls _optionsPageControls;
        /// <summary>
        /// Assigned by SetupCableBundle rather than the constructor, so it stays null until a
        /// non-null component has been set up.
        /// </summary>
        private FTComponent _component = null;
        private FTCircuit _parentCircuit;
        private FTProject _parentProject;
        private ProjectOpenContext _interactiveContext;
        /// <summary>
        /// Receives a cable ID, the Cable object type and whether the click hit a button cell; when
        /// it is null, grid clicks do nothing.
        /// </summary>
        private readonly Action<long, FTObject.ObjectType, bool> _highlightComponentCallback;


        /// <summary>
        /// Returns null for a null component, for a component whose base type is not CableBundle,
        /// and when construction throws, so callers must check the result before adding the page.
        /// </summary>
        public static CablePropsPage Create(List<Style> pageStyles, FTComponent component, FTCircuit circuit, FTProject project, ProjectOpenContext context, Action<long, FTObject.ObjectType, bool> highlightComponent, ComponentAttributeGridViews componentAttributeGridViews)
        {
            try
            {
                if (component == null)
                    return null;
                
                //Check if we have the correct component (type is cable bundle)

                if (component.Base_Type != FTObject.ObjectType.CableBundle)
                    return null;

                var page = new CablePropsPage(pageStyles, component, circuit, project, context, highlightComponent, componentAttributeGridViews);
                return page;



            }
            catch (Exception)
            {
                return null;

            }

        }

        

        /// <summary>
        /// Created with the arguments 4, 1 and 100; SetupCableBundle and OptionCellCreated
        /// overwrite its value from the bundle's nofWires.
        /// </summary>
        public IntegerOption NumberOfWires { get; private set; } = new IntegerOption("NumberOfWires", 4, 1, 100);

        /// <summary>
        /// Receives each accepted wire-count change; may be null, in which case only the bundle is
        /// updated.
        /// </summary>
        protected ComponentAttributeGridViews _componentAttributeGridViews;
        /// <summary>
        /// Created once by InitializeGrid and handed to the custom cell as an external control.
        /// </summary>
        DataGridView _dataGridViewCables;

        /// <summary>
        /// The order matters: the layout is declared first, and the grid must exist before
        /// SetupCableBundle fills it, because SetupCableBundle uses the grid directly and any
        /// exception there is swallowed and gives 0.
        /// </summary>
        protected CablePropsPage(List<Style> pageStyles, FTComponent component, FTCircuit circuit, FTProject project, ProjectOpenContext context, Action<long, FTObject.ObjectType, bool> highlightComponent, ComponentAttributeGridViews componentAttributeGridViews)
            : base("cable")
        {
            // set members

            _parentCircuit = circuit;
            _parentProject = project;
            _interactiveContext = context;
            _highlightComponentCallback = highlightComponent;
            _componentAttributeGridViews = componentAttributeGridViews;


            DisplayName = "~TabElectricCable";
            Placeholder = "dialog-cable-props";

            // Declares only the layout; the options view later raises OptionCellCreated for the
            // cells declared there.
            CreatePageXml(pageStyles);

            // create controls

            InitializeGrid();

            // set variables initial values

            SetupCableBundle(component);

        }


        /// <summary>
        /// Declares an eight-column layout with a header, a row holding the wire-count label,
        /// integer field and read-only min/max line, and a row holding the custom cell that
        /// receives the grid. The idents used here must match the ones OptionCellCreated checks.
        /// </summary>
        private void CreatePageXml(List<Style> pageStyles)
        {

            // create options page builder
            var page = new Page(Ident)
            {
                DisplayName = DisplayName,
                Placeholder = Placeholder,
                Columns = 8
            };

            // add styles
            if (pageStyles != null)
                foreach (var style in pageStyles)
                    page.AddStyle(style);

            // add cell contents

            // header

            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            var r = page.Body.AddRow();
            {
                // The label and min/max idents are built from the option's ident, so they stay
                // tied to that option.
                var n = r.AddLabel(NumberOfWires.Ident + ".Label", "~LabelNumberOfWires");
                n.Style.ContentAlignment = ContentAlignment.MiddleRight;

                var n2 = r.AddInteger(NumberOfWires.Ident);
                n2.ColSpan = 1;

                var n3 = r.AddEditLine(NumberOfWires.Ident + ".MinMax");
                n3.ReadOnly = true;
                n3.ColSpan = 1;

            }

            // Only the ident is declared here; OptionCellCreated attaches the actual grid by
            // matching this name.
            page.Body.AddRow().AddControl("DataGridViewCables");

            // create options page

            Xml = page.CreateXmlNode(false);
        }

        /// <summary>
        /// A second call returns at once, so the grid and its click handler are created only once.
        /// </summary>
        private void InitializeGrid()
        {
            if (_dataGridViewCables != null)
                return;

            DataGridViewCellStyle cellStyleButton = new DataGridViewCellStyle();
            cellStyleButton.BackColor = System.Drawing.SystemColors.ControlLight;

            var column1 = new DataGridViewTextBoxColumn
            {
                DefaultCellStyle = cellStyleButton,
                HeaderText = "~ColumnHeaderPosition",
                ReadOnly = true,
                Width = 146
            };

            var column2 = new DataGridViewTextBoxColumn
            {
                HeaderText = "~ObjectID",
                Width = 81
            };



            var column3 = new DataGridViewTextBoxColumn
            {
                HeaderText = "~LabelNumberOfWires",
                Width = 140
            };

            var column4 = new DataGridViewTextBoxColumn
            {
                HeaderText = "~MenuItemCircuitPage",
                Width = 140
            };


            DataGridViewCellStyle cellStyleConnections = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter, BackColor = System.Drawing.SystemColors.Control };


            var columnButton = new DataGridViewButtonColumn
            {
                DefaultCellStyle = cellStyleConnections,
                FlatStyle = FlatStyle.Flat,
                HeaderText = "~ColumnHeaderFindTarget",
                ReadOnly = true,
                Text = "~ButtonFindTarget",
                Width = 141
            };

            _dataGridViewCables = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                BackgroundColor = System.Drawing.SystemColors.Window,
                BorderStyle = BorderStyle.None,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            };
            // The column order must match the order in which SetupCableBundle adds cells to each
            // row: position, connected wire texts, linked wire count, circuit page name, find
            // button.
            _dataGridViewCables.Columns.AddRange(new DataGridViewColumn[] { column1, column2, column3, column4, columnButton });
            SharedResources.TransProg(_dataGridViewCables.Columns);
            _dataGridViewCables.CellClick += new DataGridViewCellEventHandler(dataGridViewCables_CellClick);


        }

        #region Overrides of OptionsPage

        /// <summary>
        /// Runs for every created cell, but acts only on the grid's custom cell and on the
        /// wire-count number cell, each matched by ident.
        /// </summary>
        public override void OptionCellCreated(object sender, Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            _optionsPageControls = eventArgs.OptionsPageControls;

            BrineVio.CustomCell cell = sender as BrineVio.CustomCell;
            if (cell != null && cell.Ident == "DataGridViewCables")
            {
                // Hands the page's own grid to the cell instead of letting the cell create a
                // control.
                cell.CellControl = _dataGridViewCables;
                cell.CellControlExtern = true;
            }
            BrineVio.NumberCell c = sender as BrineVio.NumberCell;
            if (c != null && c.Ident == NumberOfWires.Ident)
            {
                // When a bundle exists, its current nofWires takes priority over the option's
                // stored value, so the cell shows the component's state.
                if (_component?.CableBundle != null)
                    NumberOfWires.Value = _component.CableBundle.nofWires;
                c.Value = NumberOfWires.GetValue();
            }

        }

        

        /// <summary>
        /// Writes the new count straight into the component's bundle, then forwards it to the
        /// attribute grids. ApplyValuesTo later copies this bundle value to the target.
        /// </summary>
        public override void AfterOptionValueChanged(object sender, Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.AfterOptionValueChanged(sender, eventArgs);

            if (eventArgs.Option == NumberOfWires)
            {
                if (_component?.CableBundle != null)
                    _component.CableBundle.nofWires = NumberOfWires.Value;
                _componentAttributeGridViews?.UpdateNumberOfWires(NumberOfWires?.GetValue());
            }

        }

        #endregion

        class cab
        {
            public long id;
            public string designation;

            public cab(long Id, string Designation)
            {
                id = Id;
                designation = Designation;

            }

            /// <summary>
            /// Returns only the designation, so the display text leaves out the ID.
            /// </summary>
            public override string ToString()
            {
                return designation;
            }
        }



        /// <summary>
        /// Rebuilds the grid from the bundle's cables and returns the total of connected wires. It
        /// returns 0 for a null component, a missing bundle or cable list, or any exception.
        /// Selected rows are remembered by their cable-ID tag and selected again after the rebuild.
        /// Example: two found cables whose wires have connectId 5, 0 and 7, 3 give rows "1" and "2"
        /// and a return value of 3.
        /// </summary>
        public int SetupCableBundle(FTComponent component)
        {
            if (component == null)
                return 0;
            // Stored before the bundle check, so later wire-count edits target this component even
            // when no rows are built.
            _component = component;

            List<long> selectedCableIDs;
            FTComponent.HarnessInfo cb;

            try
            {
                _dataGridViewCables.SuspendLayout();
                selectedCableIDs = new List<long>();
                // Only rows tagged with a long cable ID are remembered; rows for cables that were
                // not found have no tag and cannot be selected again.
                if (_dataGridViewCables.SelectedRows != null && _dataGridViewCables.SelectedRows.Count > 0)
                {
                    foreach (var row in _dataGridViewCables.SelectedRows)
                    {
                        if (row is DataGridViewRow dataGridViewRow)
                        {
                            if (dataGridViewRow.Tag is long)
                            {
                                selectedCableIDs.Add((long)dataGridViewRow.Tag);
                            }
                        }
                    }
                }
                // The grid is cleared before the bundle check, so a component without cables
                // leaves an empty grid.
                _dataGridViewCables.Rows.Clear();

                cb = _component?.CableBundle;
                if (cb == null || cb.cables == null)
                    return 0;

                int CountWires = 0;

                // Called once per rebuild, before any row is read; when no context exists, null is
                // passed instead of its _f132f_ member.
                FTCircuit.UpdateTextLinks(_parentCircuit, _parentProject, _interactiveContext?._f132f_);

                DataGridViewCellStyle cellStyleForEmptyCells = new DataGridViewCellStyle();
                cellStyleForEmptyCells.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                // z counts only cables with an ID of 1 or more, so positions stay consecutive when
                // entries are skipped: IDs 4, 0 and 9 give positions 1 and 2.
                int z = 0;
                foreach (var cable in cb.cables)
                {
                    if (cable.Id < 1)
                        continue;

                    // A cable that throws while its row is built is left out of the grid, and the
                    // loop continues with the next cable.
                    try
                    {
                        //position
                        z++;
                        DataGridViewTextBoxCell dgTbxCellPos = new DataGridViewTextBoxCell();
                        dgTbxCellPos.Value = z.ToString();
                        dgTbxCellPos.Tag = (z);

                        
                        DataGridViewTextBoxCell dgTbxCellWireInfo = new DataGridViewTextBoxCell();
                        // Searches the parent circuit first and then the whole project, which also
                        // reports the circuit holding the cable; after a local hit, linkCable
                        // stays the parent circuit.
                        FTCircuit linkCable = _parentCircuit;
                        FTComponent CableComp = _parentCircuit.FindComponent(cable.Id);
                        if (CableComp == null && _parentProject != null)
                            CableComp = _parentProject.FindComponent(cable.Id, out linkCable);

                        int wLinkCount = 0;
                        if (CableComp != null && CableComp.Cable != null && CableComp.Cable.wires != null)
                        {
                            string s = "";
                            // Only wires with a positive connectId are counted. Their text_cid
                            // values are joined with trailing spaces, for example "A1 B2 ", and
                            // each one adds to both this cable's count and the total that is
                            // returned.
                            foreach (var cableWire in CableComp.Cable.wires)
                            {
                                if (cableWire.connectId > 0)
                                {
                                    s += cableWire.text_cid + " ";
                                    CountWires++;
                                    wLinkCount++;
                                }
                            }
                            dgTbxCellWireInfo.Value = s;
                        }

                        //Wire(s) linkt to
                        DataGridViewTextBoxCell dgTbxCellWireLinkCount = new DataGridViewTextBoxCell();
                        // Left empty, rather than showing 0, when the cable component or its wire
                        // list is missing.
                        if (CableComp != null && CableComp.Cable != null && CableComp.Cable.wires != null)
                        {
                            dgTbxCellWireLinkCount.Value = wLinkCount.ToString();

                        }

                        //Link To Page
                        DataGridViewTextBoxCell dgTbxCellLinkToPage = new DataGridViewTextBoxCell();
                        if (linkCable != null)
                        {
                            dgTbxCellLinkToPage.Value = linkCable.Name;
                        }



                        //Button for FindComponent
                        DataGridViewRow row = new DataGridViewRow();
                        DataGridViewButtonCell dgBtnFind = new DataGridViewButtonCell();
                        // Only a found cable component gets a button caption and tags. The row tag
                        // holds the bundle's cable ID, which the click handler and the reselection
                        // use; the button tag holds the found component's ID.
                        if (CableComp != null)
                        {
                            dgBtnFind.Value = SharedResources.TransProg("~ButtonFind");
                            dgBtnFind.Tag = CableComp.ID;
                            row.Tag = cable.Id;
                        }




                        row.Cells.Add(dgTbxCellPos);
                        row.Cells.Add(dgTbxCellWireInfo);
                        row.Cells.Add(dgTbxCellWireLinkCount);
                        row.Cells.Add(dgTbxCellLinkToPage);
                        row.Cells.Add(dgBtnFind);
                        _dataGridViewCables.Rows.Add(row);
                        // The selection is set after the row has joined the grid.
                        row.Selected = selectedCableIDs.Contains(cable.Id);

                        if (dgTbxCellWireInfo.Tag == null)
                        {
                            dgTbxCellWireInfo.ReadOnly = true;
                            dgTbxCellWireInfo.Style = cellStyleForEmptyCells;
                        }
                        if (dgTbxCellWireLinkCount.Tag == null)
                        {
                            dgTbxCellWireLinkCount.ReadOnly = true;
                            dgTbxCellWireLinkCount.Style = cellStyleForEmptyCells;
                        }
                        if (dgTbxCellLinkToPage.Tag == null)
                        {
                            dgTbxCellLinkToPage.ReadOnly = true;
                            dgTbxCellLinkToPage.Style = cellStyleForEmptyCells;
                        }
                        // A button without a tag belongs to an unresolved cable and is shown flat,
                        // read-only and in the empty-cell style.
                        if (dgBtnFind.Tag == null)
                        {
                            dgBtnFind.ReadOnly = true;
                            dgBtnFind.FlatStyle = FlatStyle.Flat;
                            dgBtnFind.Style = cellStyleForEmptyCells;
                        }
                    }
                    catch
                    {
                    }
                }
                _dataGridViewCables.ResumeLayout();

                // Resyncs the wire-count option from the bundle and asks the view to redraw that
                // cell, which happens only once a view has been captured.
                NumberOfWires.Value = _component.CableBundle.nofWires;
                _optionsPageControls?.UpdateOptionsView(NumberOfWires.Ident);

                return CountWires;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Copies the edited wire count to the target component, stores it as the number-of-wires attribute
        /// and marks the circuit as changed in the project.
        /// </summary>
        public void ApplyValuesTo(FTComponent c , FTCircuit circuit, FTProject project)
        {
            // When this page's component has no bundle, the target keeps its own nofWires, and
            // that value is still stored as the attribute below.
            if (_component?.CableBundle != null)
                c.CableBundle.nofWires = _component.CableBundle.nofWires;
            c.SetAttribute(FTConst.LabelNumberOfWires, c.CableBundle.nofWires.ToString(), c._f3519_(FTConst.LabelNumberOfWires));
            if (project != null)
            {
                // Flags only the given circuit as changed, and only when a project is passed.
                project.SetChangedFlag(circuit);
            }
        }

        /// <summary>
        /// Any click on a tagged row reports that row's cable ID, and the last argument tells the
        /// callback whether the clicked cell was the find button. Header clicks (negative indices)
        /// and untagged rows are ignored.
        /// </summary>
        private void dataGridViewCables_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (_highlightComponentCallback == null)
                    return;
                var rowIndex = e.RowIndex;
                var columnIndex = e.ColumnIndex;
                if (rowIndex < 0 || columnIndex < 0)
                    return;
                var row = _dataGridViewCables.Rows[rowIndex];
                if (row.Tag == null || row.IsNewRow)
                    return;

                var id = (long)row.Tag;
                var isButtonCell = _dataGridViewCables.Rows[rowIndex].Cells[columnIndex] is DataGridViewButtonCell;
                _highlightComponentCallback(id, FTObject.ObjectType.Cable, isButtonCell);
            }
            catch (Exception)
            {
            }
        }
    }
}
