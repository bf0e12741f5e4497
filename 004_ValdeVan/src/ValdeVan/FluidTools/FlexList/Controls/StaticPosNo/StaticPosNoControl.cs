/*
 * Shows and edits static position numbers, backed by a StaticPosNoProvider and an IFlexListObject
 * root. Callers set Provider and RootObject; the Load handler then builds the grid columns from
 * the provider, lets the provider bring the project's numbers into line, and fills one grid row
 * per cache entry through UpdateView. Button and checkbox handlers change the provider (numbering,
 * sorting, criteria, attribute name), write attribute values into project components and lines,
 * and refresh the view. Every attribute write or removal is logged per object ID in
 * m_EffectiveProjectChanges, which callers read with GetEffectiveProjectChanges. The
 * m_UpdatingView and m_InitializingGrid flags stop changes made by the code itself from being
 * written back into the provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Selection;
using GalriVia;
using GalriVia.ListAndTables;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Controls.StaticPositionNumbers;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using CheckBox = SourceGrid.Cells.CheckBox;

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
	public partial class StaticPosNoControl : UserControl
	{
        /// <summary>
        /// Hidden from the designer's property grid and never serialised into designer code. The
        /// setter keeps the result of value.CreateCopy() rather than the passed instance, so later
        /// changes to the caller's object do not reach this control. The getter returns that stored
        /// instance.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public StaticPosNoProvider Provider
        {
            get { return m_Provider; }
            set
            {
                if (value != null)
                {
                    m_Provider = value.CreateCopy();
                }
                else
                {
                    m_Provider = null;
                }
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public IFlexListObject RootObject
        {
            get { return m_RootObject; }
            set
            {
                m_RootObject = value;
                if (m_RootObject == null)
                {
                    m_Translator = null;
                    return;
                }

                // Each new root object gets a fresh translator. A null root clears it, and TextTranslator
                // then falls back to the program translator.
                m_Translator = ContentTranslatorFactory.GetTranslator( RootObject.WrappedObject, -1L );
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public IContentTranslator TextTranslator
        {
            // Falls back lazily: when no root-specific translator exists, the program translator
            // is stored in m_Translator and returned. Setting RootObject later replaces it.
            get { return m_Translator ?? (m_Translator = m_DefaultTranslator); }
        }
        /// <summary>
        /// Used directly, never through TextTranslator, for tooltips that always come from program
        /// texts.
        /// </summary>
        private IContentTranslator m_DefaultTranslator = new ProgramTranslator();
        #region Private fields
        /// <summary>
        /// Set while UpdateView assigns checkbox states, so that the CheckedChanged handlers do not
        /// push those values back into the provider.
        /// </summary>
        private bool m_UpdatingView;
        /// <summary>
        /// Set during InitializeGrid so that the column widths it assigns, including DPI-scaled
        /// ones, are not written back into Provider.Columns by Columns_ColumnWidthChanged.
        /// </summary>
        private bool m_InitializingGrid;
        private StaticPosNoProvider m_Provider;
        /// <summary>
        /// One string editor instance shared by every editable cell that FillRow creates.
        /// </summary>
        private SourceGrid.Cells.Editors.EditorBase m_TextEditor = SourceGrid.Cells.Editors.Factory.Create( typeof( String ) );
        /// <summary>
        /// Shared view that gives every non-editable data cell the system Control background.
        /// </summary>
        private SourceGrid.Cells.Views.ViewBase m_ReadOnlyView = new SourceGrid.Cells.Views.Cell()
        {
            BackColor = Color.FromKnownColor( KnownColor.Control )
        };
        /// <summary>
        /// Attached to row headers and to the user-defined column header so their ToolTipText is
        /// shown.
        /// </summary>
        public IController ToolTipController = new ToolTipText();
        /// <summary>
        /// Last settings chosen in the renumber dialog; each new RenumberDialog starts from them.
        /// </summary>
        private StaticPosNoProvider.RenumberSettings m_UpdateMode = new StaticPosNoProvider.RenumberSettings();
        /// <summary>
        /// Created on the first registered change; holds at most one entry per attribute name for
        /// each object ID.
        /// </summary>
        private Dictionary<long, List<StaticPosNoProvider.PosNoAttribute>> m_EffectiveProjectChanges;
        /// <summary>
        /// Used only for its Icon, drawn on the row headers of unified products.
        /// </summary>
        private ErrorProvider m_ErrorProvider = new ErrorProvider();
        /// <summary>
        /// Display strings of entries whose products were unified, filled by the Load handler;
        /// FillRow flags matching rows.
        /// </summary>
        private List<string> m_UnifiedProducts;
        /// <summary>
        /// Created once and added to the grid only on the first InitializeGrid call, so rebuilding
        /// the grid does not add it twice.
        /// </summary>
        private ControllerBase m_GridController;
        private IContentTranslator m_Translator;
        private IFlexListObject m_RootObject;
        #endregion
        /// <summary>
        /// Stored in grid column Tags by InitializeGrid and read by the Is...Column checks to
        /// choose each cell's kind and editability.
        /// </summary>
        private enum ColumnKind
        {
            PosNo = 0,
            UserDefinedFlag = 1,
            ProductCriterion = 2,
            Other = 3,
        }
        #region Methods
        /// <summary>
        /// Texts are translated here, before Load appends "..." to some button texts and the "* "
        /// prefix to the mandatory-field label.
        /// </summary>
        public StaticPosNoControl()
        {
            InitializeComponent();
            SharedResources.TranslateControls( this );
            DoubleBuffered = true;
            SetupEventHandlers();
        }
        private void SetupEventHandlers()
        {
            // Lets user resizing of a column be stored back into the provider's column widths.
            grid.Columns.ColumnWidthChanged += new ColumnInfoEventHandler( Columns_ColumnWidthChanged );
        }
        private void InitializeGrid()
        {
            try
            {
                // Without a provider the grid keeps its designer state and m_InitializingGrid is
                // never set.
                if (Provider == null)
                    return;
                m_InitializingGrid = true;
                grid.RowsCount = 1;
                // Grid column 0 holds row headers, so provider column i lives in grid column i +
                // 1; four provider columns give five grid columns.
                grid.ColumnsCount = Provider.Columns.Length + 1;
                grid.FixedRows = 1;
                grid.FixedColumns = 1;
                grid.EnableSort = false;
                grid[0, 0] = CreateFixableHeaderCell( "" );
                // posNoIndex: the hidden column of the user-defined flag; posNoSHeaderIndex: the
                // position-number column; userDefinedIndices: the product-criterion columns.
                int posNoIndex = Provider.GenerationExclusionIndicatorColumn;
                int posNoSHeaderIndex = Provider.PosNoAttributeColumn;
                List<int> userDefinedIndices = new List<int>( Provider.ProductCriterionColumns );
                for (int i = 0; i < Provider.Columns.Length; i++)
                {
                    ColumnHeader ch;
                    if (i == posNoIndex)
                    {
                        ch = CreateUserDefinedHeaderCell();
                    }
                    else
                    {
                        // Required product criteria get a "* " prefix, matched by the prefix the
                        // Load handler puts on labelMandatoryField.
                        string prefix = (Provider.IsRequiredProductCriterion( i ) ? "* " : "");
                        ch = CreateFixableHeaderCell( prefix + Provider.Columns[i].Heading );
                    }

                    // The column at _f6038_ gets the editable PosNo kind. The column at GenerationExclusionIndicatorColumn
                    // gets the user-defined flag kind and shows a user icon instead of a text
                    // heading. FillRow and the IsPosNoColumn/IsProductCriterionColumn/IsUserDefinedFlagColumn checks read these tags.
                    if (i == posNoSHeaderIndex)
                        grid.Columns[i + 1].Tag = ColumnKind.PosNo;
                    else if (i == posNoIndex)
                        grid.Columns[i + 1].Tag = ColumnKind.UserDefinedFlag;
                    else if (userDefinedIndices.Contains( i ))
                        grid.Columns[i + 1].Tag = ColumnKind.ProductCriterion;
                    else
                        grid.Columns[i + 1].Tag = ColumnKind.Other;

                    // Columns_ColumnWidthChanged reads this index back to find which provider
                    // column a resized grid column belongs to.
                    ch.Tag = i;
                    grid[0, i + 1] = ch;
                }
                // Set column widths
                grid.AutoSizeCells();
                // The row-header column gets a fixed width of 30 before any DPI scaling.
                grid.Columns[0].Width = 30; // RowHeader
                for (int i = 0; i < Provider.Columns.Length; i++)
                {
                    grid.Columns[i + 1].MinimalWidth = 0;
                    // The provider width is a double and is truncated here. A stored width of 0
                    // leaves MinimalWidth at 0, so the column stays collapsed; any positive width
                    // gets a minimum of 10.
                    grid.Columns[i + 1].Width = (int) Provider.Columns[i].Width;
                    if (Provider.Columns[i].Width > 0)
                    {
                        grid.Columns[i + 1].MinimalWidth = 10;
                    }
                }
                // Provider widths are kept unscaled and only scaled for display: at dpi_scale 1.5
                // a stored width of 100 is shown as 150. Header row heights are scaled the same
                // way.
                if (SharedResources.dpi_scale != 1)
                {
                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        grid.Columns[i].Width = (int) (grid.Columns[i].Width * SharedResources.dpi_scale);
                    }
                    for (int i = 0; i < grid.FixedRows; i++)
                    {
                        grid.Rows[i].Height = (int) (grid.Rows[i].Height * SharedResources.dpi_scale);
                    }
                }
                // Null only on the first call; later calls from attribute or criteria changes
                // reuse the controller already added.
                if (m_GridController == null)
                {
                    m_GridController = new StaticPosNoGridController( this );
                    grid.Controller.AddController( m_GridController );
                }
                InitializeSelection();
            }
            catch (Exception)
            {
            }

            // Runs after the try block, so the flag is cleared even when grid setup throws and the
            // exception is swallowed.
            m_InitializingGrid = false;
        }
        /// <summary>
        /// Headings pass through TextTranslator, so they follow the root object's language when one
        /// is set; the empty corner heading is translated too.
        /// </summary>
        private ColumnHeader CreateFixableHeaderCell( string text, int columnSpan = 1 )
        {
            return new ColumnHeader( TextTranslator.Translate( text ) )
            {
                ColumnSpan = columnSpan
            };
        }
        private ColumnHeader CreateUserDefinedHeaderCell()
        {
            // This header shows the User image instead of text, with a tooltip from the program
            // translator.
            ColumnHeader ch = new ColumnHeader()
            {
                Image = ValdeVan.FluidTools.FlexList.Controls.Properties.Resources.User,
                ToolTipText = m_DefaultTranslator.Translate( "~TabUserDefined" )
            };
            ch.AddController( ToolTipController );
            return ch;
        }
        private void InitializeSelection()
        {
            // Replaces the designer's cell selection with whole-row selection, so Remove works on
            // rows.
            grid.SelectionMode = GridSelectionMode.Row;
            if (grid.Selection is SelectionBase selection)
            {
                selection.Border = selection.Border.SetWidth( 1 );
                // Each selection change recomputes whether Remove can be enabled.
                selection.SelectionChanged += new RangeRegionChangedEventHandler( Selection_SelectionChanged );
            }
        }
        private void Selection_SelectionChanged( object sender, RangeRegionChangedEventArgs e )
        {
            try
            {
                UpdateButtonStates();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Columns must be tagged by InitializeGrid before UpdateView fills rows, because FillRow
        /// reads those Tags to decide each cell's kind.
        /// </summary>
        private void StaticPosNoControl_Load( object sender, EventArgs e )
        {
            buttonSort.Text = buttonSort.Text + "...";
            buttonSetNumbering.Text = buttonSetNumbering.Text + "...";
            buttonRenumber.Text = buttonRenumber.Text + "...";
            labelMandatoryField.Text = "* " + labelMandatoryField.Text;
            InitializeGrid();
            if (Provider != null && Provider.EvaluatePosNo)
            {
                // When position numbers are evaluated, _f6064_ runs first, then the changes needed
                // for consistent numbers are computed and written into the project objects.
                // m_UnifiedProducts is filled here for the warning icons in FillRow.
                Provider._f6064_( RootObject );
                Dictionary<long, StaticPosNoProvider.PosNoAttribute> updateInfo = Provider.IdentifyChangesNeededToReachConsistenPositionNumbers( RootObject, out m_UnifiedProducts );
                if (updateInfo != null && updateInfo.Count > 0)
                {
                    foreach (KeyValuePair<long, StaticPosNoProvider.PosNoAttribute> update in updateInfo)
                    {
                        // Each change goes through SetPosNoAttribute, so it is both applied to the
                        // object and logged in m_EffectiveProjectChanges.
                        SetPosNoAttribute( RootObject, update.Key, update.Value );
                    }
                }
            }
            UpdateView();
            // Holding only Shift while the control loads reveals the otherwise hidden details
            // button.
            if (ModifierKeys == Keys.Shift)
            {
                buttonEditDetails.Visible = true;
            }
        }
        private void Columns_ColumnWidthChanged( object sender, ColumnInfoEventArgs e )
        {
            if (m_InitializingGrid)
                return;
            if (Provider == null)
                return;
            try
            {
                // The header cell's int Tag maps the grid column back to its provider column.
                ColumnHeader ch = grid.GetCell( 0, e.Column.Index ) as ColumnHeader;
                if (ch != null)
                {
                    int idx = (int) ch.Tag;
                    double width = e.Column.Width;
                    if (SharedResources.dpi_scale != 1)
                    {
                        // Converts the displayed width back to an unscaled one: at dpi_scale 1.25
                        // a dragged width of 125 is stored as 100.
                        width /= SharedResources.dpi_scale;
                    }
                    Provider.Columns[idx].Width = width;
                }
            }
            catch (Exception)
            {
            }
        }
        private void checkBoxUseStaticPositionNumbers_CheckedChanged( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            // Ignores the change when UpdateView set Checked itself.
            if (m_UpdatingView)
                return;
            try
            {
                Provider.EvaluatePosNo = checkBoxUseStaticPositionNumbers.Checked;
                if (Provider.EvaluatePosNo)
                {
                    // Switching evaluation on runs _f6064_ with the root object before the view is
                    // rebuilt; switching it off only stores the flag.
                    Provider._f6064_( RootObject );
                }
                UpdateView();
            }
            catch (Exception)
            {
            }
        }
        private void buttonRenumber_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                // The dialog starts from the previous settings; they are kept only when the user
                // confirms.
                RenumberDialog dlg = new RenumberDialog( m_UpdateMode );
                if (dlg.ShowDialog( this ) == DialogResult.OK)
                {
                    m_UpdateMode = dlg.UpdateMode;
                    // Renumber returns a map from object ID to new attribute, and each one is
                    // written into the project and logged.
                    Dictionary<long, StaticPosNoProvider.PosNoAttribute> updateInfo = Provider.Renumber( RootObject, m_UpdateMode );
                    if (updateInfo != null && updateInfo.Count > 0)
                    {
                        foreach (KeyValuePair<long, StaticPosNoProvider.PosNoAttribute> update in updateInfo)
                        {
                            SetPosNoAttribute( RootObject, update.Key, update.Value );
                        }
                    }
                    UpdateView();
                }
            }
            catch (Exception)
            {
            }
        }
        private void buttonSort_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                FlexListView rootListView;
                // The returned list maps a column position in the sort dialog to a provider column
                // index.
                List<int> curPosToInitialColumnIndices = Provider.GetNonCriterionColumns( out rootListView );
                if (rootListView == null)
                    return;
                StaticPosNoSortingDialog sortDialog = new StaticPosNoSortingDialog( rootListView );
                sortDialog.Translator = TextTranslator;
                using (StaticPosNoSortingDialog dlg = sortDialog)
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        foreach (FlexListSortInfo vc in dlg.EditedSortCriteria)
                        {
                            // Indices are rewritten in place before the criteria are handed over:
                            // with a mapping of [0, 2, 5], a dialog index of 1 becomes provider
                            // column 2.
                            vc.ColumnIndex = curPosToInitialColumnIndices[vc.ColumnIndex];
                        }
                        Provider.SetSortCriteria( dlg.EditedSortCriteria.CreateCopy() );
                        Provider._f6064_( RootObject );
                    }
                }
                // The view is refreshed whether or not the dialog was confirmed.
                UpdateView();
            }
            catch (Exception)
            {
            }
        }
        private void buttonAdd_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                if (Provider.StaticPosNoCache != null)
                {
                    // A null return from _f6040_ means nothing was added, and the view is left as
                    // is.
                    StaticPosNoCacheEntry cacheEntry = Provider.StaticPosNoCache._f6040_();
                    if (cacheEntry == null)
                        return;
                    // Rebuilds the grid first, then searches it for the row whose entry has the
                    // same Row value and focuses its first data cell.
                    UpdateView();
                    for (int i = 0; i < grid.RowsCount; i++)
                    {
                        StaticPosNoCacheEntry entry = GetCacheEntry( i );
                        if (entry == null)
                            continue;
                        if (entry.Row == cacheEntry.Row)
                        {
                            grid.Selection.Focus( new Position( i, 1 ), true );
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        internal void buttonRemove_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            // Entries backed by project objects (UsesArtsObject) are skipped by CanRemove, so only
            // the other selected entries leave the cache.
            if (grid.Selection.IsEmpty())
                return;

            try
            {
                List<int> selectedRows = GetSelectedRows();
                if (selectedRows == null || selectedRows.Count == 0)
                    return;

                foreach (int idx in selectedRows)
                {
                    StaticPosNoCacheEntry entry = GetCacheEntry( idx );
                    if (entry == null)
                        continue;
                    if (!CanRemove( entry ))
                        continue;
                    Provider.StaticPosNoCache.Remove( entry );
                }
                UpdateView();
                // Refocuses the lowest selected row index, clamped to the last row: with rows [3,
                // 4] selected and four rows left (header included), row 3 is focused.
                grid.Selection.Focus( new Position( selectedRows[0] < grid.RowsCount - 1 ? selectedRows[0] : grid.RowsCount - 1, 1 ),
                    true );
            }
            catch (Exception)
            {
            }
        }
        private void buttonSetNumbering_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                // The dialog edits a copy of the numberer, so cancelling leaves the provider's
                // numberer untouched. UpdateView then refreshes the example text.
                NumberingDialog dlg = new NumberingDialog( Provider.PosNoNumberer.CreateCopy() );
                if (dlg.ShowDialog( this ) == DialogResult.OK)
                {
                    Provider.PosNoNumberer = dlg.PosNoNumberer;
                }
                UpdateView();
            }
            catch (Exception)
            {
            }
        }
        private void buttonEditAttributeProperties_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                ChangeAttributePropertiesDialog dlg = new ChangeAttributePropertiesDialog( Provider, RootObject )
                {
                    TextTranslator = TextTranslator
                };
                if (dlg.ShowDialog( this ) == DialogResult.OK)
                {
                    String newAttributeName = dlg.Provider.AttributeName;
                    // An ordinal comparison, so a change in letter case alone counts as a rename.
                    if (!String.Equals( newAttributeName, Provider.AttributeName, StringComparison.Ordinal ))
                    {
                        // Project attributes are moved to the new name before the provider takes
                        // it; the grid is then rebuilt and the provider re-evaluated under the new
                        // name.
                        RenameAttribute( Provider.AttributeName, newAttributeName );
                        Provider.AttributeName = newAttributeName;
                        InitializeGrid();
                        Provider._f6064_( RootObject );
                        UpdateView();
                    }
                    // Alignment and _f6057_ are copied on every confirmed dialog, whether or not
                    // the name changed.
                    Provider.TextAlignment = dlg.Provider.TextAlignment;
                    Provider._f6057_ = dlg.Provider._f6057_;
                }
            }
            catch (Exception)
            {
            }
        }
        private void buttonCriteriaForSameProducts_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                ProductCriteriaDialog dlg = new ProductCriteriaDialog( Provider, RootObject, TextTranslator );
                if (dlg.ShowDialog( this ) == DialogResult.OK)
                {
                    // The object IDs from _f6041_ are taken before the provider is replaced, so
                    // they can be compared with the IDs after re-evaluation.
                    List<long> originalStaticPosNoObjectLead = Provider.StaticPosNoCache._f6041_();
                    // Goes through the Provider setter, so the control keeps the result of
                    // CreateCopy of the dialog's criteria.
                    Provider = dlg.Criterions;
                    bool cachedAutomaticUpdate = Provider.AssignAutomatically;
                    // AssignAutomatically is switched off for the grid rebuild and _f6064_, then
                    // restored to its earlier value.
                    Provider.AssignAutomatically = false;
                    InitializeGrid();
                    Provider._f6064_( RootObject );
                    Provider.AssignAutomatically = cachedAutomaticUpdate;
                    List<long> newStaticPosNoObjectLead = Provider.StaticPosNoCache._f6041_();
                    foreach (long objID in originalStaticPosNoObjectLead)
                    {
                        // Objects that dropped out of the list lose their position-number
                        // attribute if they have a value; each removal is logged with a null
                        // value.
                        if (!newStaticPosNoObjectLead.Contains( objID ))
                        {
                            FTObject f = FindObject( objID, RootObject );
                            if (GetAttributeValue( f, Provider.AttributeName ) != null)
                            {
                                RemoveAttribute( f, Provider.AttributeName );
                            }
                        }
                    }
                    UpdateView();
                }
            }
            catch (Exception)
            {
            }
        }
        private void buttonEditDetails_Click( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            try
            {
                DetailedOptionsDialog dlg = new DetailedOptionsDialog( Provider );
                if (dlg.ShowDialog( this ) == DialogResult.OK)
                {
                    // Only the provider is replaced; the view is not refreshed here.
                    Provider = dlg.Provider;
                }
            }
            catch (Exception)
            {
            }
        }
        private void checkBoxDoDisplay_CheckedChanged( object sender, EventArgs e )
        {
            if (Provider == null)
                return;
            // Ignores the change when UpdateView set Checked itself.
            if (m_UpdatingView)
                return;
            try
            {
                Provider.DoDisplay = checkBoxDoDisplay.Checked;
            }
            catch (Exception)
            {
            }
        }

        public void UpdateView()
        {
            if (IsDisposed)
                return;
            // With no provider, m_UpdatingView is not set, but the CheckedChanged handler returns
            // early on a null provider, so unchecking does nothing further.
            if (Provider == null)
            {
                checkBoxUseStaticPositionNumbers.Checked = false;
                groupBoxStaticPositionNumbers.Enabled = false;
                textBoxAttribute.Text = null;
                return;
            }

            try
            {
                m_UpdatingView = true;
                checkBoxUseStaticPositionNumbers.Checked = Provider.EvaluatePosNo;
                groupBoxStaticPositionNumbers.Enabled = Provider.EvaluatePosNo;
                textBoxNumbering.Text = Provider.PosNoNumberer.Example();
                textBoxAttribute.Text = TextTranslator.Translate( Provider.AttributeName );
                checkBoxDoDisplay.Checked = Provider.DoDisplay;

                // The active cell is saved before UpdateGrid discards all rows and is focused
                // again afterwards, if there was one.
                Position pos = grid.Selection.ActivePosition;
                UpdateGrid();
                if (pos != Position.Empty)
                {
                    grid.Selection.Focus( pos, true );
                }
            }
            catch (Exception)
            {
            }
            // Runs after the try block, so the flag is cleared even when the update throws.
            m_UpdatingView = false;
        }
        private void UpdateGrid()
        {
            try
            {
                // Dropping back to the header rows first means every early return below leaves an
                // empty grid.
                grid.RowsCount = grid.FixedRows;
                if (Provider == null || Provider.StaticPosNoCache == null)
                    return;

                if (!Provider.EvaluatePosNo)
                    return;

                StaticPosNoCache psn = Provider.StaticPosNoCache;
                if (psn == null || psn.Count == 0)
                {
                    // Renumber is disabled only when the cache is empty; while evaluation is off,
                    // the method returns before reaching this and the button keeps its state.
                    buttonRenumber.Enabled = false;
                    return;
                }
                buttonRenumber.Enabled = true;

                grid.RowsCount += psn.Count;

                // Data rows start at 1, below the header row, and follow the cache's enumeration
                // order.
                int count = 1;
                foreach (StaticPosNoCacheEntry entry in psn)
                {
                    FillRow( count++, entry );
                }
                if (SharedResources.dpi_scale != 1)
                {
                    // Only data rows are scaled here; header row heights were scaled in
                    // InitializeGrid.
                    for (int i = grid.FixedRows; i < grid.Rows.Count; i++)
                    {
                        grid.Rows[i].Height = (int) (grid.Rows[i].Height * SharedResources.dpi_scale);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void FillRow( int row, StaticPosNoCacheEntry entry )
        {
            // GetCacheEntry later finds the row's cache entry through this Tag.
            RowHeader rh = new RowHeader()
            {
                Tag = entry
            };
            
            // Rows whose display string is in m_UnifiedProducts get the error icon and a tooltip.
            if (m_UnifiedProducts != null && m_UnifiedProducts.Contains( entry.GetDisplayString() ))
            {
                rh.Image = m_ErrorProvider.Icon.ToBitmap();
                rh.ToolTipText = m_DefaultTranslator.Translate( "~DifferentPositionNumbersForSameProductUnified" );
                rh.AddController( ToolTipController );
            }

            // RowHeader cells come with the Unselectable controller; removing it lets row headers
            // take part in selection.
            rh.RemoveController( Unselectable.Default );

            grid[row, 0] = rh;

            for (int col = grid.FixedColumns; col < grid.Columns.Count; col++)
            {
                SourceGrid.Cells.Cell cell;
                if (!IsUserDefinedFlagColumn( col, grid ))
                {
                    // The grid column is shifted back by the row-header column: grid column 3
                    // shows the value of provider column 2.
                    cell = new SourceGrid.Cells.Cell( entry.GetCellValue( col - grid.FixedColumns ) );

                    bool bEditable = false;

                    if (IsPosNoColumn( col, grid ))
                    {
                        // A position number can be edited only for user-defined entries or entries
                        // whose criteria are valid.
                        if (entry.UserDefined || entry.ContainsValidCriteria())
                        {
                            bEditable = true;
                        }
                    }
                    else if (IsProductCriterionColumn( col, grid ) && !entry.UsesArtsObject)
                    {
                        bEditable = true;
                    }

                    if (bEditable)
                    {
                        cell.Editor = m_TextEditor;
                    }
                    else
                    {
                        cell.View = m_ReadOnlyView;
                    }
                }
                else
                {
                    // The user-defined flag column shows the entry's UserDefined state as a
                    // checkbox.
                    cell = new CheckBox( "", entry.UserDefined );
                }

                grid[row, col] = cell;
            }
        }
        /// <summary>
        /// Takes a grid column index, row-header column included. Indices out of range and columns
        /// without a ColumnKind Tag, such as column 0, give false.
        /// </summary>
        internal bool IsPosNoColumn( int column, Grid grid )
        {
            if (grid == null) { return false; }
            if (column < 0 || column >= grid.ColumnsCount) { return false; }

            var tag = grid.Columns[column].Tag;
            if (tag is ColumnKind mode)
            {
                return mode == ColumnKind.PosNo;
            }
            return false;
        }
        /// <summary>
        /// Same checks as IsPosNoColumn, for the ProductCriterion kind.
        /// </summary>
        internal bool IsProductCriterionColumn( int column, Grid grid )
        {
            if (grid == null) { return false; }
            if (column < 0 || column >= grid.ColumnsCount) { return false; }

            var tag = grid.Columns[column].Tag;
            if (tag is ColumnKind mode)
            {
                return mode == ColumnKind.ProductCriterion;
            }
            return false;
        }
        /// <summary>
        /// Same checks as IsPosNoColumn, for the UserDefinedFlag kind.
        /// </summary>
        internal bool IsUserDefinedFlagColumn( int column, Grid grid )
        {
            if (grid == null) { return false; }
            if (column < 0 || column >= grid.ColumnsCount) { return false; }

            var tag = grid.Columns[column].Tag;
            if (tag is ColumnKind mode)
            {
                return mode == ColumnKind.UserDefinedFlag;
            }
            return false;
        }
        /// <summary>
        /// Remove is enabled as soon as one selected row holds an entry CanRemove accepts; header
        /// rows give no entry and are skipped.
        /// </summary>
        private void UpdateButtonStates()
        {
            try
            {
                List<int> selectedRows = GetSelectedRows();
                bool removeEnabled = false;
                if (selectedRows != null && selectedRows.Count > 0)
                {
                    foreach (int row in selectedRows)
                    {
                        StaticPosNoCacheEntry entry = GetCacheEntry( row );
                        if (entry == null)
                            continue;
                        if (!CanRemove( entry ))
                            continue;
                        removeEnabled = true;
                        break;
                    }
                }

                buttonRemove.Enabled = removeEnabled;
            }
            catch (Exception)
            {
            }
        }
        internal void AssignNewPositionNumber( StaticPosNoCacheEntry cacheEntry, string positionNumber )
        {
            if (cacheEntry == null)
                return;
            if (Provider == null)
                return;

            try
            {
                // A manually assigned number marks the entry as user-defined. Only entries backed
                // by project objects also write the number to every object ID from GetCellTags.
                cacheEntry.PosNo = positionNumber;
                cacheEntry.UserDefined = true;
                if (cacheEntry.UsesArtsObject)
                {
                    AssignPositionNumbers( cacheEntry.GetCellTags().ToArray(), positionNumber, RootObject );
                }
            }
            catch (Exception)
            {
            }
        }
        public Dictionary<long, List<StaticPosNoProvider.PosNoAttribute>> GetEffectiveProjectChanges()
        {
            // Returns the same dictionary the control keeps updating, or a new empty one when
            // nothing has been logged yet.
            return m_EffectiveProjectChanges ?? new Dictionary<long, List<StaticPosNoProvider.PosNoAttribute>>( 0 );
        }
        internal void ClearEffectiveProjectChanges()
        {
            if (m_EffectiveProjectChanges != null)
            {
                // Empties the log but keeps the instance, so a dictionary returned earlier is
                // emptied too.
                m_EffectiveProjectChanges.Clear();
            }
        }
        internal void AssignPositionNumbers( long[] newObjectIDs, string positionNumber, IFlexListObject rootObject )
        {
            if (newObjectIDs == null || newObjectIDs.Length == 0)
                return;
            if (rootObject == null)
                return;
            try
            {
                foreach (long id in newObjectIDs)
                {
                    // Each object gets the provider's current attribute name, and the comment from
                    // DefaultAlternativeName.
                    SetPosNoAttribute( rootObject, id,
                        new StaticPosNoProvider.PosNoAttribute( Provider.AttributeName, positionNumber, Provider.DefaultAlternativeName ) );
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// An unknown ID makes FindObject return null, and SetAttribute then neither writes nor
        /// logs anything.
        /// </summary>
        internal void SetPosNoAttribute(IFlexListObject rootObject, long objectID, StaticPosNoProvider.PosNoAttribute attribute)
        {
            FTObject ftObject = FindObject( objectID, rootObject );
            SetAttribute( ftObject, attribute );
        }

        /// <summary>
        /// For a project root, components are searched before lines; a circuit root is searched the
        /// same way. Any other wrapped object, or no match, gives null. The found circuit is not
        /// used.
        /// </summary>
        private static FTObject FindObject( long objectID, IFlexListObject rootObject )
        {
            if (rootObject == null)
            {
                return null;
            }

            FTProject project = rootObject.WrappedObject as FTProject;
            if (project != null)
            {
                FTComponent comp = project.FindComponent( objectID, out FTCircuit c );
                if (comp != null)
                    return comp;
                FTLine line = project._ff5a_( objectID, out FTCircuit c2 );
                if (line != null)
                    return line;
            }

            FTCircuit circuit = rootObject.WrappedObject as FTCircuit;
            if (circuit != null)
            {
                FTComponent comp = circuit.FindComponent( objectID );
                if (comp != null)
                    return comp;
                FTLine line = circuit._ff5a_( objectID );
                if (line != null)
                    return line;
            }
            return null;
        }
        /// <summary>
        /// Reads the value from a component or a line; any other object type, or a null object,
        /// gives null.
        /// </summary>
        private static string GetAttributeValue( FTObject ftObject, string attributeName )
        {
            if (ftObject == null)
            {
                return null;
            }

            FTComponent comp = ftObject as FTComponent;
            if (comp != null)
            {
                return comp.GetAttributeValue( attributeName );
            }

            FTLine line = ftObject as FTLine;
            if (line != null)
            {
                return line.GetAttributeValue( attributeName );
            }
            return null;
        }
        /// <summary>
        /// Returns what _f3519_ gives for the attribute on a component or line, and null otherwise.
        /// </summary>
        private static string GetAttributeComment( FTObject ftObject, string attributeName )
        {
            if (ftObject == null)
            {
                return null;
            }

            FTComponent comp = ftObject as FTComponent;
            if (comp != null)
            {
                return comp._f3519_( attributeName );
            }

            FTLine line = ftObject as FTLine;
            if (line != null)
            {
                return line._f3519_( attributeName );
            }
            return null;
        }
        private void SetAttribute( FTObject ftObject, StaticPosNoProvider.PosNoAttribute attribute )
        {
            if (ftObject == null)
            {
                return;
            }
            if (attribute == null)
            {
                return;
            }
            // Without an attribute name nothing is written or logged.
            if (String.IsNullOrEmpty( attribute.Name ))
            {
                return;
            }

            FTComponent comp = ftObject as FTComponent;
            if (comp != null)
            {
                comp.SetAttribute( attribute.Name, attribute.Value, attribute.Comment );
            }
            FTLine line = ftObject as FTLine;
            if (line != null)
            {
                line.SetAttribute( attribute.Name, attribute.Value, attribute.Comment );
            }
            // The change is logged for any non-null object, after writing it to a component or
            // line.
            RegisterChange( ftObject.ID, attribute );
        }
        private void RemoveAttribute( FTObject ftObject, string attributeName )
        {
            if (ftObject == null)
            {
                return;
            }
            if (String.IsNullOrEmpty( attributeName ))
            {
                return;
            }

            FTComponent comp = ftObject as FTComponent;
            if (comp != null)
            {
                // Removal is done by _f3516_ on components and lines and logged as a change with
                // null value and comment.
                comp._f3516_( attributeName );
            }
            FTLine line = ftObject as FTLine;
            if (line != null)
            {
                line._f3516_( attributeName );
            }
            RegisterRemoval( ftObject.ID, attributeName );
        }
        private void RenameAttribute( string oldAttributeName, string newAttributeName )
        {
            // Only entries backed by project objects are renamed; the others hold their numbers in
            // the cache.
            foreach (StaticPosNoCacheEntry entry in Provider.StaticPosNoCache)
            {
                if (entry.UsesArtsObject)
                {
                    foreach (long objID in entry.GetCellTags())
                    {
                        FTObject o = FindObject( objID, RootObject );
                        string value = GetAttributeValue( o, oldAttributeName );
                        string comment = GetAttributeComment( o, oldAttributeName );
                        if (value != null)
                        {
                            // The old attribute is removed only when its comment matches
                            // DefaultAlternativeName; with any other comment it stays and the
                            // value is also copied under the new name.
                            if (String.Equals( comment, Provider.DefaultAlternativeName, StringComparison.Ordinal ))
                            {
                                RemoveAttribute( o, oldAttributeName );
                            }
                            // An empty value is not carried over: an attribute with value "" and
                            // the default comment is removed and not recreated.
                            if (!String.IsNullOrEmpty( value ))
                            {
                                SetAttribute( o, new StaticPosNoProvider.PosNoAttribute( newAttributeName, value, comment ) );
                            }
                        }
                    }
                }
            }
        }
        private void RegisterChange( long objectID, StaticPosNoProvider.PosNoAttribute attribute )
        {
            if (m_EffectiveProjectChanges == null)
            {
                m_EffectiveProjectChanges = new Dictionary<long, List<StaticPosNoProvider.PosNoAttribute>>();
            }
            List<StaticPosNoProvider.PosNoAttribute> objectChanges;
            // Each object ID gets its own list on first use.
            if (!m_EffectiveProjectChanges.TryGetValue( objectID, out objectChanges ))
            {
                objectChanges = m_EffectiveProjectChanges[objectID] = new List<StaticPosNoProvider.PosNoAttribute>();
            }
            StaticPosNoProvider.PosNoAttribute existingAttribute = null;
            foreach (StaticPosNoProvider.PosNoAttribute a in objectChanges)
            {
                // Attribute names are matched ordinally, so one object keeps a single entry per
                // name.
                if (String.Equals( a.Name, attribute.Name, StringComparison.Ordinal ))
                {
                    existingAttribute = a;
                    break;
                }
            }
            if (existingAttribute != null)
            {
                // A later change to the same attribute overwrites the earlier entry: setting "10"
                // and then removing the attribute leaves one entry with a null value.
                existingAttribute.Value = attribute.Value;
                existingAttribute.Comment = attribute.Comment;
            }
            else
            {
                // Stores the result of CreateCopy, not the caller's instance.
                objectChanges.Add( attribute.CreateCopy() );
            }
        }
        private void RegisterRemoval( long objectID, string attributeName )
        {
            // A removal is logged as an attribute with null value and null comment.
            RegisterChange( objectID, new StaticPosNoProvider.PosNoAttribute( attributeName, null, null ) );
        }

        /// <summary>
        /// Get selected rows
        /// </summary>
        private List<int> GetSelectedRows()
        {
            int[] selRows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            if (selRows.Length == 0)
                return new List<int>( 0 );

            List<int> selectedRows = new List<int>();
            for (int i = 0; i < selRows.Length; i++)
            {
                selectedRows.Add( selRows[i] );
            }
            // Sorted ascending, so callers can treat the first element as the lowest selected row.
            selectedRows.Sort();
            return selectedRows;
        }
        /// <summary>
        /// Get static position number cache entry of specified row.
        /// </summary>
        private StaticPosNoCacheEntry GetCacheEntry( int row )
        {
            // Returns null for out-of-range rows, for the header row (whose column 0 is not a
            // RowHeader) and for rows whose header has no cache entry.
            if (row < 0 || row >= grid.RowsCount)
                return null;

            RowHeader rh = grid.GetCell( row, 0 ) as RowHeader;
            if (rh == null)
                return null;

            StaticPosNoCacheEntry entry = rh.Tag as StaticPosNoCacheEntry;
            if (entry == null)
                return null;
            return entry;
        }
        /// <summary>
        /// Checks whether a cached position number can be removed.
        /// </summary>
        private bool CanRemove( StaticPosNoCacheEntry cacheEntry )
        {
            if (cacheEntry == null)
                return false;
            // Entries backed by project objects are never removable; all others are.
            return !cacheEntry.UsesArtsObject;
        }
        #endregion
        #region Overrides
        protected override void Dispose( bool disposing )
        {
            // Disposes only the designer components container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        /// <summary>
        /// Used when no root object is set: translates through SharedResources.TransProg, reports
        /// IsReady as false, resolves no text IDs and loads nothing. The explicit interface members
        /// forward to the public ones.
        /// </summary>
        private class ProgramTranslator : IContentTranslator
        {
            public bool IsReady
            {
                get { return false; }
            }
            public string DkiLanguage
            {
                get { return SharedResources.language_program; }
            }
            public string CustomLanguage
            {
                get { return null; }
            }
            bool ValdeVan.Common.IContentTranslator.IsReady { get { return IsReady; } }
            string ValdeVan.Common.IContentTranslator.DkiLanguage { get { return DkiLanguage; } }
            void ValdeVan.Common.IContentTranslator.LoadTranslationTableNow() { LoadTranslationTableNow(); }

            public string ResolveTextId( string textId )
            {
                return null;
            }
            public virtual string Translate( string text )
            {
                return TranslateTildeText( text );
            }
            public string TranslateTildeText( string text )
            {
                return SharedResources.TransProg( text, true );
            }
            public void LoadTranslationTableNow()
            {
            }
        }
    }
}
