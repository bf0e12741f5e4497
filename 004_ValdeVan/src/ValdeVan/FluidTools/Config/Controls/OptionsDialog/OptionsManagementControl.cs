/*
 * Hosts an options dialog with a page list on the left of a split container and a panel of option
 * cells on the right, both fed from an OptionsPageCollection tree and a shared OptionsCollection.
 * Assigning Pages extracts options and page visibility, then refills the list. Selecting a page
 * rebuilds the cells from that page's enhanced XML definition, together with per-page visibility,
 * enable and activation mappings. Cell events write values back into Options, re-evaluate those
 * mappings, and pass each notification from the current page up through its parents to the
 * Controller. m_currentPage and the mapping dictionaries are the state all handlers share.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.Common;
using BrineVio;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using GalriVia;
using OptionMapping = ValdeVan.FluidTools.Config.Base.OptionsPage.OptionTargetBooleanValueMapping;
using ControlOptionCell = BrineVio.ButtonCell;


namespace ValdeVan.FluidTools.Config.Controls.OptionsDialog
{
    #region Public interfaces/classes/structs/enums...
    public partial class OptionsManagementControl : OptionsPageControlBase, IOptionsManagement
    {
        /// <summary>
        /// Minimal IContentTranslator handed to OptionsPageEnhancement when the enhanced page
        /// definition is built. It reports no custom language, resolves no text ids, and sends
        /// every non-empty text through SharedResources.TransProg with the second argument true.
        /// </summary>
        private class SimpleDataTranslatorForOptionDialogs : IContentTranslator
        {
            /// <summary>
            /// Always false, and the explicit IsReady member below returns this same value.
            /// </summary>
            public bool UsesCustomLanguage
            {
                get
                {
                    return false;
                }
            }
            
            /// <summary>
            /// Language name reported to callers, also returned through the explicit DkiLanguage
            /// member.
            /// </summary>
            public string ProgramLanguage
            {
                get
                {
                    return SharedResources.language_program;
                }
            }
            
            public string CustomLanguage
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Explicit interface members forward to the public ones: IsReady is whatever
            /// UsesCustomLanguage returns (false here), and LoadTranslationTableNow calls Reload.
            /// </summary>
            bool ValdeVan.Common.IContentTranslator.IsReady { get { return UsesCustomLanguage; } }
            string ValdeVan.Common.IContentTranslator.DkiLanguage { get { return ProgramLanguage; } }
            void ValdeVan.Common.IContentTranslator.LoadTranslationTableNow() { Reload(); }

            /// <summary>
            /// Returns null for every id, so this translator resolves no text id.
            /// </summary>
            public string ResolveTextId(string textId)
            {
                return null;
            }
            
            /// <summary>
            /// Null and empty strings are returned unchanged; anything else goes to
            /// SharedResources.TransProg with its second argument set to true.
            /// </summary>
            public string TranslateTildeText(string text)
            {
                if (!string.IsNullOrEmpty(text))
                    return SharedResources.TransProg(text, true);
                else
                    return text;
            }
            
            /// <summary>
            /// Same result as TranslateTildeText, so both interface entry points share one path.
            /// </summary>
            public string Translate(string text)
            {
                return TranslateTildeText(text);
            }
            
            /// <summary>
            /// The class holds no fields, so there is nothing to reload.
            /// </summary>
            public void Reload()
            {
                // intentionally left empty
            }
        }
        
        /// <summary>
        /// Page tree shown in the list box; assigned through the Pages setter, which also refreshes
        /// the list.
        /// </summary>
        protected OptionsPageCollection m_Pages;

        /// <summary>
        /// Per page, maps a source option ident to the mappings whose target cells get Enabled from
        /// MeetsCriteria. DetermineOptionMappingForEnableDisable rebuilds it from the raw page
        /// definition; it is null when no page is current.
        /// </summary>
        private Dictionary<string, List<OptionMapping>> m_OptionMappingForEnabledProperty;
        /// <summary>
        /// Per page, maps a source option ident to the mappings whose target options get Visible
        /// from MeetsCriteria; DetermineOptionMappingForVisibility rebuilds it.
        /// </summary>
        private Dictionary<string, List<OptionMapping>> m_OptionMappingForVisibileProperty;
        /// <summary>
        /// Keyed by target cell ident, it holds the enable mapping for targets whose source option
        /// does not appear in the enhanced page definition. Such cells are evaluated when they
        /// themselves are created or updated. Null when no such case exists.
        /// </summary>
        private Dictionary<string, OptionMapping> m_InvisibleOptionMappingForEnabledProperty;
        /// <summary>
        /// Keyed by cell ident. For that cell's current value in lower case, it lists the option
        /// idents whose cells are enabled or disabled (see EnableDisableCells).
        /// </summary>
        private Dictionary<string, OptionsPageInfo.ActivationInfo> m_ActivationInfo;

        private IContainer components;
        /// <summary>
        /// Left-hand page selector, filled by PopulatePageListBox from m_Pages.
        /// </summary>
        private OptionsPageSelectionListBox m_pageListBox;
        /// <summary>
        /// Right-hand panel whose cells are rebuilt for each page and whose events drive this
        /// control.
        /// </summary>
        private OptionDialogControl m_optionDialogControl;
        private SplitContainer m_splitContainer;
        
        /// <summary>
        /// Browsable(false) hides the property from the designer's grid, and Hidden keeps the
        /// designer from serializing it. The same pair is used on the other runtime-only properties
        /// below.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionsPageCollection Pages
        {
            get
            {
                return m_Pages;
            }
            // Setting Pages runs in a fixed order. Options are extracted from the pages first,
            // page visibility is then computed from those options, and only afterwards is the list
            // rebuilt with the previous selection restored where possible. The cells are not
            // rebuilt here; UpdateAll does that. Because extraction happens only in this setter,
            // assign Options before Pages.
            set
            {
                // Set the new OptionsPageCollection ...
                m_Pages = value;

                // ... setup its visibility property ...
                if (m_Pages != null)
                {
                    if (Options != null)
                    {
                        Options.ExtractOptionsFromOptionPages(m_Pages);
                    }

                    m_Pages.UpdatePageVisibilityBasedOn(Options);
                }

                // ... and finally refresh the GUI.
                PopulatePageListBox(true);
            }
        }
        
        /// <summary>
        /// Node of the page whose cells are shown; null when the list is empty. It follows the list
        /// box only after PageListBox_SelectedIndexChanged accepts the switch, so during that check
        /// it still names the old page.
        /// </summary>
        private ISimpleTreeNode<OptionsDataMixin> m_currentPage;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionsDataMixin CurrentPage
        {
            // Null when no page is current.
            get
            {
                return m_currentPage?.Data;
            }
        }

        /// <summary>
        /// Starts as an empty collection; cells read and write their values here by ident.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionsCollection Options
        {
            get;
            set;
        } = new OptionsCollection();

        /// <summary>
        /// Factory passed to CreateControls each time the cells of a page are built.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionCellFactory OptionCellFactory
        {
            get;
            set;
        } = new ConfigOptionCellFactory();

        /// <summary>
        /// Last receiver of every cell notification, reached after the current page and all its
        /// parents. The default is EmptyOptionPageController, and the Notify methods skip a null
        /// value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOptionsPageController Controller
        {
            get;
            set;
        } = new EmptyOptionPageController();

        /// <summary>
        /// Builds the OptionsDataGridCellEventArgs passed along each notification chain, from the
        /// option ident, the option, the whole collection and this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionsStateProvider StateProvider
        {
            get;
            set;
        } = new OptionsStateProvider();

        /// <summary>
        /// Raised with the ident of the page shown after PageListBox_SelectedIndexChanged accepts a
        /// switch; the ident is null when the new page has no data.
        /// </summary>
        public event Action<string> PageChanged;
        
        /// <summary>
        /// Exceptions from subscribers are swallowed so a failing handler cannot break page
        /// switching. As with any multicast delegate, subscribers after a throwing one are not
        /// called.
        /// </summary>
        protected virtual void OnPageChanged(string pageIdent)
        {
            try
            {
                PageChanged?.Invoke(pageIdent);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raised with the option ident before OptionDialogControl_CellClicked does any work;
        /// CellClickEnd is raised after it, even when that work fails.
        /// </summary>
        public event Action<string> CellClickStart;
        
        /// <summary>
        /// A null argument raises the event with a null ident; subscriber exceptions are swallowed.
        /// </summary>
        protected virtual void OnCellClickedStart(OptionClickedEventArgs e)
        {
            try
            {
                CellClickStart?.Invoke(e?.Option);
            }
            catch (Exception)
            {
            }
        }

        public event Action<string> CellClickEnd;
        
        /// <summary>
        /// Pairs with OnCellClickedStart, with the same null and exception handling.
        /// </summary>
        protected virtual void OnCellClickedEnd(OptionClickedEventArgs e)
        {
            try
            {
                CellClickEnd?.Invoke(e?.Option);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Translator passed to OptionsPageEnhancement in GetPageDefinitionForCurrentPage.
        /// </summary>
        private IContentTranslator m_dataTranslatorForOptionDialogs = new SimpleDataTranslatorForOptionDialogs();

        /// <summary>
        /// Set by PopulatePageListBox while it fills and reselects the list, so during that time
        /// the selection handler neither prompts the user nor rebuilds the cells.
        /// </summary>
        private bool m_suppressPageListBoxChangeEvent;
        #endregion

        #region Additonal public properties
        /// <summary>
        /// Collapses the left panel of the split container, leaving the options panel the whole
        /// width.
        /// </summary>
        [Description("Hide the page selection?")]
        [Category("Page selection ListBox")]
        [DefaultValue(false)]
        public bool HidePageSelection
        {
            get
            {
                return m_splitContainer.Panel1Collapsed;
            }

            set
            {
                m_splitContainer.Panel1Collapsed = value;
            }
        }

        /// <summary>
        /// Pixels from the left edge to the splitter; FitSplitterDistanceToPageTitles overwrites it
        /// with the width the list box computes.
        /// </summary>
        [Description("Determines splitter distance in pixel from the left.")]
        [Category("Layout")]
        [DefaultValue(150)]
        public int SplitterDistance
        {
            get
            {
                return m_splitContainer.SplitterDistance;
            }

            set
            {
                m_splitContainer.SplitterDistance = value;
            }
        }

        [Description("Determines the thickness of the splitter")]
        [Category("Layout")]
        [DefaultValue(4)]
        public int SplitterWidth
        {
            get
            {
                return m_splitContainer.SplitterWidth;
            }

            set
            {
                m_splitContainer.SplitterWidth = value;
            }
        }
        
        /// <summary>
        /// Forwarded to the list box; InitializeComponent sets the same AliceBlue value given as
        /// DefaultValue.
        /// </summary>
        [Description("The background color of items the mouse currently hovers over.")]
        [Category("Page selection ListBox")]
        [DefaultValue(typeof(Color), "AliceBlue")]
        public Color HoverBackColor
        {
            get
            {
                return m_pageListBox.HoverBackColor;
            }
            set
            {
                m_pageListBox.HoverBackColor = value;
            }
        }

        [Description("The default font for the list box.")]
        [Category("Page selection ListBox")]
        public Font PageListFont
        {
            get
            {
                return m_pageListBox.Font;
            }
            set
            {
                m_pageListBox.Font = value;
            }
        }

        [Description("Background color of the page selection list box")]
        [Category("Page selection ListBox")]
        [DefaultValue(typeof(Color), "Window")]
        public Color PageListBackColor
        {
            get
            {
                return m_pageListBox.BackColor;
            }
            set
            {
                m_pageListBox.BackColor = value;
            }
        }

        /// <summary>
        /// The list box keeps separate fonts and paddings for two levels of titles; these
        /// properties pass values through to it unchanged.
        /// </summary>
        [Description("The font to use for the first level page titles in the list box.")]
        [Category("Page selection ListBox")]
        public Font FirstLevelFont
        {
            get
            {
                return m_pageListBox.FirstLevelFont;
            }
            set
            {
                m_pageListBox.FirstLevelFont = value;
            }
        }

        [Description("The padding to apply to the first level of items in the list box.")]
        [Category("Page selection ListBox")]
        [DefaultValue(typeof(Padding), "5, 5, 5, 5")]
        public Padding FirstLevelPadding
        {
            get
            {
                return m_pageListBox.FirstLevelPadding;
            }
            set
            {
                m_pageListBox.FirstLevelPadding = value;
            }
        }

        [Description("The font to use for the second level page titles in the list box.")]
        [Category("Page selection ListBox")]
        public Font SecondLevelFont
        {
            get
            {
                return m_pageListBox.SecondLevelFont;
            }
            set
            {
                m_pageListBox.SecondLevelFont = value;
            }
        }

        [Description("The padding to apply to the second level of items in the list box.")]
        [Category("Page selection ListBox")]
        [DefaultValue(typeof(Padding), "10, 5, 10, 5")]
        public Padding SecondLevelPadding
        {
            get
            {
                return m_pageListBox.SecondLevelPadding;
            }
            set
            {
                m_pageListBox.SecondLevelPadding = value;
            }
        }
        
        /// <summary>
        /// Forwarded to the options panel; InitializeComponent sets SystemColors.Window, matching
        /// the DefaultValue.
        /// </summary>
        [Description("Background color of the options dialog control")]
        [Category("Options dialog control")]
        [DefaultValue(typeof(Color), "Window")]
        public Color OptionDialogBackColor
        {
            get
            {
                return m_optionDialogControl.BackColor;
            }
            set
            {
                m_optionDialogControl.BackColor = value;
            }
        }
        
        [Description("Auto scroll margin of the options dialog control")]
        [Category("Options dialog control")]
        [DefaultValue(typeof(Color), "Window")]
        public Size OptionDialogAutoScrollMargin
        {
            get
            {
                return m_optionDialogControl.AutoScrollMargin;
            }
            set
            {
                m_optionDialogControl.AutoScrollMargin = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Wires the page list and the cell events here, but CellValueChanged is attached only in
        /// OnLoad, after the first build of the cells. The double-click handlers serve the
        /// clipboard export and the splitter fit.
        /// </summary>
        public OptionsManagementControl()
        {
            InitializeComponent();

            m_pageListBox.SelectedIndexChanged += PageListBox_SelectedIndexChanged;

            m_optionDialogControl.CellCreated += OptionDialogControl_CellCreated;
            m_optionDialogControl.CellClicked += OptionDialogControl_CellClicked;
            m_optionDialogControl.BeforeCellRemoved += OptionDialogControl_BeforeCellRemoved;

            m_pageListBox.MouseDoubleClick += PageListBox_MouseDoubleClick;
            m_splitContainer.MouseDoubleClick += SplitContainer_MouseDoubleClick;
        }
        
        /// <summary>
        /// Recomputes page visibility from the current option values; unlike the Pages setter, it
        /// neither extracts options nor refills the list.
        /// </summary>
        public void UpdatePageVisibility()
        {
            Pages?.UpdatePageVisibilityBasedOn(Options);
        }

        /// <summary>
        /// Returns true only when the file yields a collection, which then goes through the Pages
        /// setter. A null result or any exception gives false and leaves the current pages in
        /// place. The cells are not rebuilt here; call UpdateAll to show the new pages.
        /// </summary>
        public virtual bool LoadPagesDefinition(string fileName)
        {
            try
            {
                OptionsPageCollection ol = OptionsPageCollection.ReadFromFile(fileName);
                
                if (ol != null)
                {
                    Pages = ol;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        
        /// <summary>
        /// Same as the file overload, but reads from a stream; the stream is not closed here.
        /// </summary>
        public virtual bool LoadPagesDefinition(Stream stream)
        {
            try
            {
                OptionsPageCollection ol = OptionsPageCollection.ReadFromStream(stream);
                if (ol != null)
                {
                    Pages = ol;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        
        /// <summary>
        /// Refills the list, optionally fits the splitter to the titles, then builds the cells with
        /// useInvoke false, so they are created during this call instead of being posted to the
        /// message loop.
        /// </summary>
        public virtual void UpdateAll(bool optimizeSplitter)
        {
            PopulatePageListBox(true);

            if (optimizeSplitter)
                FitSplitterDistanceToPageTitles();

            CreateOptionsViewForCurrentPage(false, true, false);
        }

        /// <summary>
        /// Finds the first page containing the option and selects it only if its data is present
        /// and visible. The list box may not accept the node, so its CurrentPage is compared
        /// afterwards. m_currentPage is set only after the list has accepted the node, and any
        /// exception yields false.
        /// </summary>
        public virtual bool SelectPage(IOption optionToShowInDialog)
        {
            try
            {
                if (optionToShowInDialog == null)
                    return false;

                if (m_Pages == null)
                    return false;

                ISimpleTreeNode<OptionsDataMixin> node = m_Pages.FindFirstPageWith(optionToShowInDialog);

                if ((node.Data != null) && (node.Data.Visible))
                {
                    m_pageListBox.CurrentPage = node;
                    if (m_pageListBox.CurrentPage != node)
                        return false;
                    m_currentPage = node;

                    return true;
                }
            }
            catch (Exception)
            {
            }
            
            return false;
        }
        
        /// <summary>
        /// Same checks as the option overload, but the page is looked up by ident through the
        /// collection indexer. RestoreSelection relies on this to reselect the previous page after
        /// the list is refilled.
        /// </summary>
        public virtual bool SelectPage(string ident)
        {
            try
            {
                if (string.IsNullOrEmpty(ident))
                    return false;

                if (m_Pages == null)
                    return false;

                ISimpleTreeNode<OptionsDataMixin> node = m_Pages[ident];

                if ((node.Data != null) && (node.Data.Visible))
                {
                    m_pageListBox.CurrentPage = node;
                    if (m_pageListBox.CurrentPage != node)
                        return false;
                    m_currentPage = node;

                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string when no page or no page data is current.
        /// </summary>
        public virtual string GetHelpLinkRefForCurrentPage()
        {
            if (m_currentPage != null)
            {
                if (m_currentPage.Data != null)
                    return m_currentPage.Data.HelpLinkRef;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns true only when the page has an invalid cell and the user answers No, meaning the
        /// caller should stay. Valid pages and a Yes answer return false. The message is the
        /// translated dialogTitleText, then a blank line, then the invalid cell titles joined with
        /// commas, such as "Speed, Length".
        /// </summary>
        public virtual bool UserWantsToStayOnPageToCorrectInvalidValues(string dialogTitleText)
        {
            // If all cells on the page have valid input then do nothing..
            if (AreAllCellsOnTheCurrentPageValid())
                return false;

            // ...otherwise display an question messagebox and ask the user 
            // to correct the invalid values if he wants to stay on the current
            // page.

            // Retrieve the collection of cells with invalid input...
            List<string> invalidCells = GetInvalidCellTitles();

            string text = SharedResources.TransProg(dialogTitleText);

            if ((invalidCells != null) && (invalidCells.Count > 0))
            {
                text += Environment.NewLine + Environment.NewLine;
                text += string.Join(", ", invalidCells.ToArray());
            }

            // A No answer means stay on the page, and the caller restores the old selection.
            if (MessageBox.Show(text, SharedResources.TransProg("~TitleOptions"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Also true when the page has no cells.
        /// </summary>
        public virtual bool AreAllCellsOnTheCurrentPageValid()
        {
            foreach (OptionCell cell in m_optionDialogControl.GetOptionCells())
            {
                if (!cell.HasValidInput)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Collects a title for each cell with invalid input. It prefers the text of the companion
        /// label cell at ident plus ".Label" (cell "Speed" looks up "Speed.Label") and falls back
        /// to the cell's own text.
        /// </summary>
        private List<string> GetInvalidCellTitles()
        {
            List<string> emptyCellsList = new List<string>();

            foreach (OptionCell cell in m_optionDialogControl.GetOptionCells())
            {
                if (!cell.HasValidInput)
                {
                    OptionCell labelCell = m_optionDialogControl.GetOptionCell(cell.Ident + ".Label");
                    if (labelCell != null)
                    {
                        emptyCellsList.Add(labelCell.Text);
                    }
                    else
                    {
                        emptyCellsList.Add(cell.Text);
                    }
                }
            }

            return emptyCellsList;
        }
        
        /// <summary>
        /// Reuses the splitter double-click handler, which does not read its arguments, so null is
        /// passed for both.
        /// </summary>
        public virtual void FitSplitterDistanceToPageTitles()
        {
            SplitContainer_MouseDoubleClick(null, null);
        }

        /// <summary>
        /// Removes all cells; errors from the panel are swallowed.
        /// </summary>
        public void ClearOptionsPage()
        {
            try
            {
                m_optionDialogControl.Clear();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the first page synchronously after the base load, then attaches the value-changed
        /// handler, so that handler is not attached while this initial build runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            CreateOptionsViewForCurrentPage(false, true, false);

            m_optionDialogControl.CellValueChanged += OptionDialogControl_CellValueChanged;
        }
        
        /// <summary>
        /// Sets the splitter to the width the list box reports as optimal for its titles.
        /// </summary>
        private void SplitContainer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int dialogueOffset = m_pageListBox.CalculateOptimalWidth();

            m_splitContainer.SplitterDistance = dialogueOffset;
        }

        /// <summary>
        /// Runs when the list selection changes. It returns early while PopulatePageListBox is
        /// filling the list, and when the selection already equals m_currentPage. The second case
        /// also covers this handler putting the old page back after the user chooses to stay;
        /// without that check, the revert would prompt again.
        /// </summary>
        private void PageListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_suppressPageListBoxChangeEvent)
                    return;

                if (m_pageListBox.CurrentPage == m_currentPage)
                    return;

                // Check if the user wants to switch pages and lose his changes ...
                if (UserWantsToStayOnPageToCorrectInvalidValues("~MessageSwitchPageAndLoseChanges"))
                {
                    m_pageListBox.CurrentPage = m_currentPage;
                }
                else
                {
                    // Only now does the current page change; the cells are rebuilt synchronously
                    // before PageChanged is raised.
                    m_currentPage = m_pageListBox.CurrentPage;

                    CreateOptionsViewForCurrentPage(false, true, false);
                    OnPageChanged(m_currentPage?.Data?.Ident);
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Refills the list from m_Pages with selection events suppressed. With restoreSelection,
        /// the previous page is reselected by ident. If that fails or is not wanted, the first item
        /// is selected, and an empty list clears m_currentPage. The cells are not rebuilt here.
        /// Every exception is caught, so the flag is always cleared after the try.
        /// </summary>
        protected virtual void PopulatePageListBox(bool restoreSelection)
        {
            m_suppressPageListBoxChangeEvent = true;
            
            try
            {
                // First fill the page list box ...
                m_pageListBox.Populate(m_Pages);
                
                // ... and then restore the selection.
                bool initialSelectionRestored = false;
                if (restoreSelection)
                    initialSelectionRestored = RestoreSelection();

                if (!initialSelectionRestored)
                {
                    if (m_pageListBox.Items.Count > 0)
                    {
                        m_pageListBox.SelectedIndex = 0;
                        m_currentPage = m_pageListBox.CurrentPage;
                    }
                    else
                    {
                        m_currentPage = null;
                    }
                }
            }
            catch (Exception)
            {
            }
            
            m_suppressPageListBoxChangeEvent = false;
        }

        /// <summary>
        /// Returns false when there was no current page or it had no data. Otherwise it returns the
        /// result of SelectPage for the same ident in the new list, which is false when that page
        /// cannot be found or is hidden.
        /// </summary>
        private bool RestoreSelection()
        {
            if (m_currentPage == null)
                return false;

            if (m_currentPage.Data == null)
                return false;

            return SelectPage(m_currentPage.Data.Ident);
        }

        /// <summary>
        /// Runs for each cell the panel creates. A cell of ButtonCell type (aliased
        /// ControlOptionCell) shows the image of its StringOption if it has one. Every cell then
        /// gets its activation, enable mapping and invisible-source mapping applied before the
        /// created notification goes up the page chain. Empty idents are ignored and any exception
        /// is swallowed.
        /// </summary>
        private void OptionDialogControl_CellCreated(object sender, OptionClickedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.Option))
                    return;

                ControlOptionCell cell = sender as ControlOptionCell;

                if (cell != null)
                {
                    // (1) Set its image (if it has one)
                    StringOption so = Options[e.Option] as StringOption;
                    if ((so != null) && (cell.CellControl != null))
                    {
                        if (so.Image != null)
                            cell.CellControl.Image = so.Image;
                    }
                }

                // These three steps use the values in Options at creation time, so a cell starts
                // with its Enabled state already set instead of waiting for a value change.
                EnableDisableCells(e.Option, Options[e.Option]);
                EnableOrDisableCellsBasedOnOptionMapping(Options[e.Option]);
                ApplyInvisibleOptionMapping(sender as OptionCell);

                // Also notify potential controllers
                OptionsDataGridCellEventArgs eventArgs = StateProvider.Create(e.Option, Options[e.Option], Options, this);
                NotifyOptionCellCreated(m_currentPage, sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Walks from the given page up through its parents, calling OptionCellCreated on each
        /// page's data, and calls the Controller once, after the root page. With no current page,
        /// the Controller is called directly.
        /// </summary>
        private void NotifyOptionCellCreated(ISimpleTreeNode<OptionsDataMixin> page, object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // Check if we are still at the root page; otherwise the page or page group
            // should handle the event.
            if (page?.Data != null)
            {
                // Tell the page about this event
                page.Data.OptionCellCreated(sender, eventArgs);
            }

            // ... check if the parent page group should handle it ...
            if (page?.Parent != null)
            {
                NotifyOptionCellCreated(page.Parent, sender, eventArgs);
            }
            else
            {
                // ... else notify the controller at the end of the chain.
                if (Controller != null)
                {
                    Controller.OptionCellCreated(sender, eventArgs);
                }
            }
        }

        /// <summary>
        /// Writes an edited value back into its option. A dotted ident adds its last segment as a
        /// postfix, so option "Length.Max" with value "12" becomes "12||Max" before SetNewValue,
        /// whose result tells the cell whether the input is valid. The notification goes up the
        /// page chain before the view is refreshed, so the refresh shows any options those handlers
        /// change.
        /// </summary>
        private void OptionDialogControl_CellValueChanged(object sender, FSOptionEventArgs e)
        {
            try
            {
                string option = e.Option;
                string postfix = GetValuePostfix(option);

                string val = e.Value;

                if (!string.IsNullOrEmpty(postfix))
                {
                    val += string.Format("||{0}", postfix);
                }

                // Options is indexed by the full ident, postfix included.
                IOption opt = Options[e.Option];

                e.Valid = opt.SetNewValue(val);
                opt.Indeterminate = e.Indeterminate;

                // The count is taken before the notification, so the check below also catches
                // visibility changes that page or Controller handlers make to other options.
                int numVisibleOptions = Options.NumberOfVisibleOptions;

                // Notify potential controllers first
                OptionsDataGridCellEventArgs eventArgs = StateProvider.Create(e.Option, Options[e.Option], Options, this);
                NotifyAfterOptionValueChanged(m_currentPage, sender, eventArgs);

                // Only update the complete view if one option has been hidden/shown. This is necessary 
                // because after hiding/showing one option the surrounding cells might need to be aranged 
                // again.
                if (UpdateOptionVisibility(eventArgs.Option.Ident) || (numVisibleOptions != Options.NumberOfVisibleOptions))
                {
                    // A visibility change means cells must be added or removed, so the whole page
                    // is rebuilt, keeping the scroll position. The visibility mappings were just
                    // evaluated, so they are not run again, and the rebuild is posted through
                    // BeginInvoke, running after this handler returns.
                    CreateOptionsViewForCurrentPage(true, false);
                }
                else
                {
                    // Otherwise only the cells whose ident matches are refreshed, skipping the
                    // sender cell that already shows the new value, and the enable rules that
                    // depend on this option run again.
                    UpdateOptionsView(eventArgs?.Option?.Ident, true, sender);
                    EnableDisableCells(option, eventArgs.Option);
                    EnableOrDisableCellsBasedOnOptionMapping(eventArgs.Option);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same walk as NotifyOptionCellCreated, calling AfterOptionValueChanged on each page's
        /// data and finally on the Controller.
        /// </summary>
        private void NotifyAfterOptionValueChanged(ISimpleTreeNode<OptionsDataMixin> page, object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // Check if we are still at the root page; otherwise the page or page group
            // should handle the event.
            if (page?.Data != null)
            {
                // Tell the page about this event
                page.Data.AfterOptionValueChanged(sender, eventArgs);
            }

            // ... check if the parent page group should handle it ...
            if (page?.Parent != null)
            {
                NotifyAfterOptionValueChanged(page.Parent, sender, eventArgs);
            }
            else
            {
                // ... else notify the controller at the end of the chain.
                if (Controller != null)
                {
                    Controller.AfterOptionValueChanged(sender, eventArgs);
                }
            }
        }

        /// <summary>
        /// Handles a click on any cell. A PathOption opens a folder browser and a FileOption opens
        /// an open-file dialog; on OK the value is stored, its cells are refreshed and an
        /// after-value-changed notification is sent. A ClickableBoolOption flips its value, the
        /// Internal.ResetAll ident resets every option shown on the page, and an OptionClicked
        /// notification follows in all cases. CellClickStart and CellClickEnd bracket the whole
        /// work, and End is raised even if it throws.
        /// </summary>
        protected virtual void OptionDialogControl_CellClicked(object sender, OptionClickedEventArgs e)
        {
            OnCellClickedStart(e);

            try
            {
                // 1. check if it is a path option
                PathOption po = Options[e.Option] as PathOption;

                if (po != null)
                {
                    // this is a path option.. show dialog 
                    using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                    {
                        // The dialog opens at the current path, and its description is translated
                        // only when set.
                        dlg.SelectedPath = po.Value;

                        if (!string.IsNullOrEmpty(po.Description))
                        {
                            dlg.Description = GalriVia.SharedResources.TransProg(po.Description);
                        }

                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            po.Value = dlg.SelectedPath;
                            UpdateOptionsView(po.Ident);

                            // Notify potential controllers
                            OptionsDataGridCellEventArgs eventArgs = StateProvider.Create(e.Option, Options[e.Option], Options, this);
                            NotifyAfterOptionValueChanged(m_currentPage, sender, eventArgs);
                        }

                        // Brings the control forward again once the modal dialog has closed,
                        // whatever the result.
                        BringToFront();
                    }
                }

                // 1. check if it is a file option
                FileOption fo = Options[e.Option] as FileOption;

                if (fo != null)
                {
                    // this is a file option.. show dialog 
                    using (OpenFileDialog dlg = new OpenFileDialog())
                    {
                        if (!string.IsNullOrEmpty(fo.DialogTitle))
                        {
                            dlg.Title = GalriVia.SharedResources.TransProg(fo.DialogTitle);
                        }

                        if (!string.IsNullOrEmpty(fo.Filter))
                        {
                            // The filter goes through TransProg with its second argument true,
                            // like the translator used for page definitions.
                            dlg.Filter = GalriVia.SharedResources.TransProg(fo.Filter, true);
                        }

                        if (dlg.ShowDialog(this) == DialogResult.OK)                        {
                            fo.Value = dlg.FileName;
                            UpdateOptionsView(fo.Ident);

                            // Notify potential controllers
                            OptionsDataGridCellEventArgs eventArgs = StateProvider.Create(fo.Ident, fo, Options, this);
                            NotifyAfterOptionValueChanged(m_currentPage, sender, eventArgs);
                        }

                        BringToFront();
                    }
                }

                // 2. check if it is a clickable option.. this bool option does not have to be
                // edited with (additional) dialogues, but only need a click to switch the value
                // then..
                ClickableBoolOption ioc = Options[e.Option] as ClickableBoolOption;

                if (ioc != null)
                {
                    // Toggled without a dialog; only this option's cells are updated, and no
                    // value-changed notification is sent.
                    ioc.Value = !ioc.Value;
                    UpdateOptionsView(ioc.Ident);
                }

                if (string.Equals("Internal.ResetAll", e.Option))
                {
                    // Resets the option behind each cell currently on the page, then refreshes
                    // every cell once.
                    foreach (OptionCell c in m_optionDialogControl.GetOptionCells())
                    {
                        Options[c.Ident].Reset();
                    }

                    UpdateOptionsView();
                }

                // Notify potential controllers
                OptionsDataGridCellEventArgs clickEventArgs = StateProvider.Create(e.Option, Options[e.Option], Options, this);
                // Sent for every click, including path and file options that already sent
                // AfterOptionValueChanged, and dialogs that were cancelled.
                NotifyOptionClicked(m_currentPage, sender, clickEventArgs);

                // After any option whose ident ends with MaintainComponentLetterCodes is clicked,
                // the local CustomDesignations option is refreshed from
                // GalriVia.Options.GlobalOptions, once the click notifications have run.
                if (e.Option.EndsWith("MaintainComponentLetterCodes"))
                {
                    StringDictionaryOption _strToUpdate = Options["CustomDesignations"] as StringDictionaryOption;
                    if (_strToUpdate != null)
                    {
                        _strToUpdate.Value = GalriVia.Options.GlobalOptions.CustomDesignations.Value;
                    }
                }
            }
            catch (Exception)
            {
            }
            
            OnCellClickedEnd(e);
        }

        /// <summary>
        /// Same walk again, with OptionClicked.
        /// </summary>
        private void NotifyOptionClicked(ISimpleTreeNode<OptionsDataMixin> page, object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // Check if we are still at the root page; otherwise the page or page group
            // should handle the event.
            if (page?.Data != null)
            {
                // Tell the page about this event
                page.Data.OptionClicked(sender, eventArgs);
            }

            // ... check if the parent page group should handle it ...
            if (page?.Parent != null)
            {
                NotifyOptionClicked(page.Parent, sender, eventArgs);
            }
            else
            {
                // ... else notify the controller at the end of the chain.
                Controller?.OptionClicked(sender, eventArgs);
            }
        }

        /// <summary>
        /// Runs before the panel removes a cell and passes the event to the page chain and the
        /// Controller.
        /// </summary>
        private void OptionDialogControl_BeforeCellRemoved(object sender, OptionClickedEventArgs e)
        {
            try
            {
                // Notify potential controllers
                OptionsDataGridCellEventArgs eventArgs = StateProvider.Create(e.Option, Options[e.Option], Options, this);
                NotifyBeforeOptionCellRemoved(m_currentPage, sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same walk again, with BeforeOptionCellRemoved.
        /// </summary>
        private void NotifyBeforeOptionCellRemoved(ISimpleTreeNode<OptionsDataMixin> page, object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // Check if we are still at the root page; otherwise the page or page group
            // should handle the event.
            if (page?.Data != null)
            {
                // Tell the page about this event
                page.Data.BeforeOptionCellRemoved(sender, eventArgs);
            }

            // ... check if the parent page group should handle it ...
            if (page?.Parent != null)
            {
                NotifyBeforeOptionCellRemoved(page.Parent, sender, eventArgs);
            }
            else
            {
                // ... else notify the controller at the end of the chain.
                Controller?.BeforeOptionCellRemoved(sender, eventArgs);
            }
        }
        
        /// <summary>
        /// For debugging purposes: Copy the page definition for the current page to the clipboard
        /// when holding down control shift at the same time as double clicking with the mouse.
        /// </summary>
        private void PageListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Both Control and Shift must be held; ModifierKeys reads the keyboard state at
                // the time of the double click.
                if (((ModifierKeys & Keys.Control) == Keys.Control) && ((ModifierKeys & Keys.Shift) == Keys.Shift))
                {
                    XmlWriterSettings settings = new XmlWriterSettings
                    {
                        Indent = true,
                        Encoding = Encoding.UTF8
                    };

                    // Wraps the current page's enhanced definition in a fluidtools-options root
                    // with version 0.2 and a section of type option-dialog; with no current page,
                    // the section stays empty.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        XmlWriter writer = XmlWriter.Create(ms, settings);
                        
                        writer.WriteStartDocument();

                        writer.WriteStartElement("fluidtools-options");
                        writer.WriteAttributeString("version", "0.2");
                        writer.WriteStartElement("section");
                        writer.WriteAttributeString("type", "option-dialog");

                        XmlNode xmlOptionsPageInfo = GetPageDefinitionForCurrentPage();
                        if (xmlOptionsPageInfo != null)
                            xmlOptionsPageInfo.WriteTo(writer);

                        writer.WriteEndElement();
                        writer.WriteEndElement();

                        writer.WriteEndDocument();

                        writer.Flush();
                        // Closing the writer flushes it but leaves the MemoryStream open, since
                        // XmlWriterSettings.CloseOutput defaults to false, so the stream can be
                        // rewound and read back.
                        writer.Close();
                        
                        ms.Seek(0, SeekOrigin.Begin);
                        
                        using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
                        {
                            Clipboard.SetText(sr.ReadToEnd(), TextDataFormat.UnicodeText);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the text after the last dot, or an empty string for null, empty or undotted
        /// idents: "Length.Max" gives "Max", "A.B.C" gives "C", and "Speed" gives "". Used for the
        /// value suffix and for activation lookups; UpdateCell uses OptionsPageInfo.GetIdentPostfix
        /// instead.
        /// </summary>
        protected virtual string GetValuePostfix(string ident)
        {
            string postfix = "";

            if (!string.IsNullOrEmpty(ident))
            {
                if (ident.Contains("."))
                {
                    postfix = ident.Substring(ident.LastIndexOf('.') + 1);
                }
            }
            return postfix;
        }

        /// <summary>
        /// Copies the option's minimum and maximum onto cells that accept them. Both the cell and
        /// the option must implement the min/max interfaces. Each bound is copied on its own, only
        /// when its Test method succeeds, so a bound left empty in the definition keeps the cell's
        /// previous value.
        /// </summary>
        private void UpdateMinMaxValues(OptionCell cell, IOption option)
        {
            if (cell == null)
                return;

            if (option == null)
                return;

            try
            {
                IMinMaxCell maxValSupporter = cell as IMinMaxCell;

                if (maxValSupporter == null)
                    return;

                IMinMaxValueOption minMaxMessageSupporter = option as IMinMaxValueOption;

                if (minMaxMessageSupporter == null)
                    return;

                // Hint: minMaxMessageSupporter.TestMinValueForceBased and minMaxMessageSupporter.TestMaxValueForceBased
                // do test if the properties MinValueForceBased and MaxValueForceBased are actually used and 
                // whether the values are valid. This test is required because the properties in the option dialog XML
                // configuration could be empty.

                if (minMaxMessageSupporter.TestMinValueForceBased())
                    maxValSupporter.MinValue = minMaxMessageSupporter.GetMinValueForceBased();

                if (minMaxMessageSupporter.TestMaxValueForceBased())
                    maxValSupporter.MaxValue = minMaxMessageSupporter.GetMaxValueForceBased();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Re-evaluates every enable mapping whose source is this option. Each target cell on the
        /// page becomes enabled exactly when MeetsCriteria holds over the whole Options collection,
        /// and targets not on the page are skipped.
        /// </summary>
        protected virtual void EnableOrDisableCellsBasedOnOptionMapping(IOption sourceOption)
        {
            if (sourceOption == null)
                return;

            if (m_OptionMappingForEnabledProperty == null)
                return;

            if (!m_OptionMappingForEnabledProperty.ContainsKey(sourceOption.Ident))
                return;

            foreach (OptionMapping mapping in m_OptionMappingForEnabledProperty[sourceOption.Ident])
            {
                OptionCell targetCell = GetOptionCell(mapping.TargetIdent) as OptionCell;

                if (targetCell != null)
                {
                    targetCell.Enabled = mapping.MeetsCriteria(Options);
                }
            }
        }
        
        /// <summary>
        /// Applies the visibility mappings whose source is the given option to their target
        /// options. It returns true only when at least one target's Visible actually flipped, and
        /// false when no mapping exists. Only option flags change here; the cells follow when the
        /// page is rebuilt.
        /// </summary>
        private bool UpdateOptionVisibility(string option)
        {
            if (m_OptionMappingForVisibileProperty == null)
                return false;
            
            if (string.IsNullOrEmpty(option))
                return false;
            
            if (m_OptionMappingForVisibileProperty.TryGetValue(option, out List<OptionMapping> list))
            {
                bool updateRequired = false;
                
                foreach (OptionMapping mapping in list)
                {
                    IOption IOption = Options[mapping.TargetIdent];

                    bool meetsCriteria = mapping.MeetsCriteria(Options);
                    if (IOption.Visible != meetsCriteria)
                    {
                        IOption.Visible = meetsCriteria;
                        updateRequired = true;
                    }
                }

                return updateRequired;
            }

            return false;
        }
        
        /// <summary>
        /// Applies the activation rule stored for this cell ident. The option value for the ident's
        /// postfix is lower-cased and looked up. With value "On", the idents under "on" in
        /// OptionsToEnable are enabled, then those under "on" in OptionsToDisable are disabled, so
        /// an ident in both lists ends disabled. Each ident can address several cells. Missing info
        /// or an empty value changes nothing.
        /// </summary>
        protected virtual void EnableDisableCells(string cellIdent, IOption sourceOption)
        {
            if (string.IsNullOrEmpty(cellIdent))
                return;

            if (sourceOption == null)
                return;

            if (m_ActivationInfo == null)
                return;

            if (!m_ActivationInfo.TryGetValue(cellIdent, out OptionsPageInfo.ActivationInfo eInfo))
                return;

            string val = sourceOption.GetValue(GetValuePostfix(cellIdent));
            
            if (string.IsNullOrEmpty(val))
                return;

            val = val.ToLowerInvariant();
            
            if (eInfo.OptionsToEnable != null && eInfo.OptionsToEnable.TryGetValue(val, out List<string> eIdents))
            {
                foreach (string ident in eIdents)
                {
                    foreach (OptionCell cell in m_optionDialogControl.GetOptionCells(ident))
                    {
                        cell.Enabled = true;
                    }
                }
            }
            
            if (eInfo.OptionsToDisable != null && eInfo.OptionsToDisable.TryGetValue(val, out List<string> dIdents))
            {
                foreach (string ident in dIdents)
                {
                    foreach (OptionCell cell in m_optionDialogControl.GetOptionCells(ident))
                    {
                        cell.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the cells of the current page. Visibility mappings are collected first and, if
        /// asked, applied to Options, so the enhanced definition fetched next already reflects
        /// them. The enable mappings are then collected, with their sources checked against that
        /// definition. With useInvoke, cell creation is posted through BeginInvoke and runs later
        /// on the UI thread, which needs the control's handle; otherwise it runs at once. With no
        /// definition, the panel is cleared.
        /// </summary>
        protected virtual void CreateOptionsViewForCurrentPage(bool keepScrollPos, bool updateOptionsVisibility, bool useInvoke = true)
        {
            try
            {
                // If the page is changed we first need to create a mapping of options to be hidden/shown and 
                // disabled/enabled .. see also UpdateOptionsView.

                DetermineOptionMappingForVisibility();

                if (updateOptionsVisibility)
                {
                    UpdateOptionsMappingVisibility();
                }

                XmlNode pageDefinitionNode = GetPageDefinitionForCurrentPage();
                DetermineOptionMappingForEnableDisable(pageDefinitionNode);
                
                if (useInvoke)
                {
                    // The mapping fields are replaced before this delegate runs;
                    // pageDefinitionNode is captured, so the later call uses the definition built
                    // now.
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        if (pageDefinitionNode != null)
                        {
                            m_optionDialogControl.CreateControls(pageDefinitionNode, OptionCellFactory, keepScrollPos);
                        }
                        else
                        {
                            m_optionDialogControl.Clear();
                        }
                    }));
                }
                else
                {
                    if (pageDefinitionNode != null)
                    {
                        m_optionDialogControl.CreateControls(pageDefinitionNode, OptionCellFactory, keepScrollPos);
                    }
                    else
                    {
                        m_optionDialogControl.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Enhances the raw XML of the current page using the current Options and the simple
        /// translator. A missing page passes a null definition, and the callers here treat a null
        /// result as an empty page.
        /// </summary>
        protected virtual XmlNode GetPageDefinitionForCurrentPage()
        {
            return OptionsPageEnhancement.GetEnhancedPageDefinition(m_currentPage?.Data?.PageDefinition, Options, m_dataTranslatorForOptionDialogs);
        }
        
        /// <summary>
        /// Rebuilds the enable, invisible-source and activation mappings for the current page
        /// together, or sets all three to null when there is no page. The first and last come from
        /// the raw PageDefinition, while the invisible-source check uses the enhanced node passed
        /// in.
        /// </summary>
        protected virtual void DetermineOptionMappingForEnableDisable(XmlNode pageDefinitionNode)
        {
            if ((m_currentPage != null) && (m_currentPage.Data != null))
            {
                m_OptionMappingForEnabledProperty = OptionsPageInfo.CollectOptionMappingForEnabledProperty(m_currentPage.Data.PageDefinition);
                m_InvisibleOptionMappingForEnabledProperty = CollectAllTargetCellsWhoseSourceOptionsAreNotVisible(pageDefinitionNode, m_OptionMappingForEnabledProperty);
                m_ActivationInfo = OptionsPageInfo.DetermineActivationOptionMapping(m_currentPage.Data.PageDefinition);
            }
            else
            {
                m_OptionMappingForEnabledProperty = null;
                m_InvisibleOptionMappingForEnabledProperty = null;
                m_ActivationInfo = null;
            }
        }
        
        /// <summary>
        /// Null when there is no current page, which turns the visibility updates into no-ops.
        /// </summary>
        private void DetermineOptionMappingForVisibility()
        {
            if ((m_currentPage != null) && (m_currentPage.Data != null))
            {
                m_OptionMappingForVisibileProperty = OptionsPageInfo.CollectOptionMappingForVisibleProperty(m_currentPage.Data.PageDefinition);
            }
            else
            {
                m_OptionMappingForVisibileProperty = null;
            }
        }
        
        /// <summary>
        /// Evaluates the visibility mappings of every source option on the page; the individual
        /// change results are discarded because the page is rebuilt afterwards.
        /// </summary>
        private void UpdateOptionsMappingVisibility()
        {
            if (m_OptionMappingForVisibileProperty == null)
                return;

            foreach (string key in m_OptionMappingForVisibileProperty.Keys)
            {
                UpdateOptionVisibility(key);
            }
        }
        
        /// <summary>
        /// Collects the enable mappings whose source option is absent from the enhanced page
        /// definition, keyed by target ident. If two such sources target the same cell, the mapping
        /// met later in key order replaces the earlier one. Returns null when there is no
        /// definition, no mapping, or every source is on the page; an exception keeps what was
        /// collected so far.
        /// </summary>
        private Dictionary<string, OptionMapping> CollectAllTargetCellsWhoseSourceOptionsAreNotVisible(XmlNode pageDefinitionNode, Dictionary<string, List<OptionMapping>> optionMappingForEnabledProperty)
        {
            if (pageDefinitionNode == null)
                return null;

            if (optionMappingForEnabledProperty == null)
                return null;
            
            if (optionMappingForEnabledProperty.Count == 0)
                return null;

            Dictionary<string, OptionMapping> result = null;
            
            try
            {
                foreach (string sIdent in optionMappingForEnabledProperty.Keys)
                {
                    if (!OptionsPageInfo.Contains(pageDefinitionNode, sIdent))
                    {
                        if (result == null)
                            result = new Dictionary<string, OptionMapping>();
                        
                        foreach (OptionMapping m in optionMappingForEnabledProperty[sIdent])
                        {
                            result[m.TargetIdent] = m;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }
        
        /// <summary>
        /// Rounds the panel's required height up, so 412.3 becomes 413.
        /// </summary>
        public int GetRequiredHeight()
        {
            return (int)Math.Ceiling((double)m_optionDialogControl.RequiredHeight);
        }

        /// <summary>
        /// Returns the panel's cell for the ident, or null when the lookup throws.
        /// </summary>
        public virtual object GetOptionCell(string ident)
        {
            try
            {
                return m_optionDialogControl.GetOptionCell(ident);
            }
            catch (Exception)
            {
            }

            return null;
        }
        
        /// <summary>
        /// Refreshes every cell from its option and repaints once at the end.
        /// </summary>
        public virtual void UpdateOptionsView()
        {
            try
            {
                foreach (OptionCell cell in m_optionDialogControl.GetOptionCells())
                {
                    UpdateCell(cell);
                }

                m_optionDialogControl.Update();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Refreshes the cells matching cellIdent, as the three-argument overload decides, and
        /// repaints.
        /// </summary>
        public virtual void UpdateOptionsView(string cellIdent)
        {
            UpdateOptionsView(cellIdent, true, null);
        }
        
        /// <summary>
        /// Refreshes each ident without repainting and repaints once after the loop; a null or
        /// empty list does nothing.
        /// </summary>
        public virtual void UpdateOptionsView(List<string> cellIdentList)
        {
            if ((cellIdentList == null) || (cellIdentList.Count == 0))
                return;

            foreach (string cellIdent in cellIdentList)
            {
                UpdateOptionsView(cellIdent, false, null);
            }

            m_optionDialogControl.Update();
        }

        /// <summary>
        /// When OptionsPageInfo.GetIdentPostfix finds a postfix in cellIdent, only the cell with
        /// exactly that ident is refreshed. Otherwise every cell whose ident starts with cellIdent
        /// is refreshed, so "Bearing" reaches "Bearing", "Bearing.Inner" and also "BearingSize".
        /// Cells without an ident, and cellToIgnore, are skipped. Passing performUpdate false lets
        /// a caller batch several calls and repaint once.
        /// </summary>
        protected virtual void UpdateOptionsView(string cellIdent, bool performUpdate, object cellToIgnore)
        {
            // Hint: UpdateOptionsView can update a group of cells (multiple controls) by using wildcards.
            // This is necessary to be able to update z.B. all bearing options regardless of the type 
            // of beraing (all those cells are child choice controls).

            if (string.IsNullOrEmpty(cellIdent))
                return;

            try
            {
                bool isEndsWithComparison = false;

                // Check if the ident contains a wildcard implying that the ident is the first position 
                // of a set of idents to change and update
                if (!string.IsNullOrEmpty(OptionsPageInfo.GetIdentPostfix(cellIdent)))
                {
                    isEndsWithComparison = true;
                }

                foreach (OptionCell cell in m_optionDialogControl.GetOptionCells())
                {
                    // Hint: we do not have to pass "cellToIgnore" as parameter because the 
                    // the corresponding option is being updated in its OptionsUpdated event handler.
                    // In a first step we need to determine the option that should not be updated
                    // because this will cause the combobox to crash. The parameter cellToIgnore is 
                    // not null when the ComboBoxOptionCell is updated.
                    if (!string.IsNullOrEmpty(cell.Ident))
                    {
                        if ((cellToIgnore == null) || (cell != cellToIgnore))
                        {
                            if (!isEndsWithComparison || string.Equals(cellIdent, cell.Ident, StringComparison.Ordinal))
                            {
                                if (isEndsWithComparison || cell.Ident.StartsWith(cellIdent, StringComparison.Ordinal))
                                    UpdateCell(cell);
                            }
                        }
                    }
                }

                if (performUpdate)
                {
                    m_optionDialogControl.Update();
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Refreshes one cell. The invisible-source enable rule is applied first, even for
        /// click-value options, which return before their value is touched. For other options, the
        /// enable mappings sourced by this option and its activation rule run, then the value for
        /// the ident's postfix is written into the cell. The indeterminate state is set where the
        /// option reports it and the cell supports it, and the min/max bounds are copied last.
        /// </summary>
        protected virtual void UpdateCell(OptionCell cell)
        {
            ApplyInvisibleOptionMapping(cell);

            IOption option = Options[cell.Ident];

            if (option is OptionWithClickValue)
            {
                // dont' do anything here.. clickvalue cells are aldready updated on cell change
                return;
            }
            
            EnableOrDisableCellsBasedOnOptionMapping(option);

            EnableDisableCells(cell.Ident, option);

            string postfix = OptionsPageInfo.GetIdentPostfix(cell.Ident);
            string val = option.GetValue(postfix);
            
            cell.Value = val;

            if (option.Indeterminate)
            {
                // this is only possible for OptionCells that support this property..
                IIndeterminateCell boolsWithTwoCheckBoxes = cell as IIndeterminateCell;
                if (boolsWithTwoCheckBoxes != null)
                {
                    boolsWithTwoCheckBoxes.Indeterminate = true;
                }
            }

            UpdateMinMaxValues(cell, option);
        }

        /// <summary>
        /// Sets Enabled for a cell whose enabling option is not on the page, using the stored
        /// mapping for the cell's ident; cells without such a mapping are left unchanged.
        /// </summary>
        private void ApplyInvisibleOptionMapping(OptionCell cell)
        {
            if (m_InvisibleOptionMappingForEnabledProperty == null)
                return;

            if (m_InvisibleOptionMappingForEnabledProperty.Count == 0)
                return;

            if (m_InvisibleOptionMappingForEnabledProperty.TryGetValue(cell.Ident, out OptionMapping mapping))
            {
                cell.Enabled = mapping.MeetsCriteria(Options);
            }
        }

        /// <summary>
        /// Releases the designer container when one exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two child controls and docks each to fill its panel of the split container.
        /// It sets defaults that match the DefaultValue attributes above, such as a splitter
        /// distance of 150 and an AliceBlue hover color. Layout is suspended during setup and
        /// resumed at the end, and the list box is owner-drawn with variable item heights.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pageListBox = new OptionsPageSelectionListBox();
            this.m_optionDialogControl = new BrineVio.OptionDialogControl();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pageListBox
            // 
            this.m_pageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_pageListBox.FormattingEnabled = true;
            this.m_pageListBox.HoverBackColor = System.Drawing.Color.AliceBlue;
            this.m_pageListBox.IntegralHeight = false;
            this.m_pageListBox.Location = new System.Drawing.Point(0, 0);
            this.m_pageListBox.Margin = new System.Windows.Forms.Padding(0);
            this.m_pageListBox.Name = "m_pageListBox";
            this.m_pageListBox.Size = new System.Drawing.Size(150, 300);
            this.m_pageListBox.TabIndex = 0;
            // 
            // m_optionDialogControl
            // 
            this.m_optionDialogControl.AutoScroll = true;
            this.m_optionDialogControl.BackColor = System.Drawing.SystemColors.Window;
            this.m_optionDialogControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_optionDialogControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_optionDialogControl.Location = new System.Drawing.Point(0, 0);
            this.m_optionDialogControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_optionDialogControl.Name = "m_optionDialogControl";
            this.m_optionDialogControl.Size = new System.Drawing.Size(346, 300);
            this.m_optionDialogControl.TabIndex = 1;
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Panel1.Controls.Add(this.m_pageListBox);
            this.m_splitContainer.Panel2.Controls.Add(this.m_optionDialogControl);
            this.m_splitContainer.Size = new System.Drawing.Size(500, 300);
            this.m_splitContainer.SplitterDistance = 150;
            this.m_splitContainer.TabIndex = 2;
            // 
            // OptionsManagementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "OptionsManagementControl";
            this.Size = new System.Drawing.Size(500, 300);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
