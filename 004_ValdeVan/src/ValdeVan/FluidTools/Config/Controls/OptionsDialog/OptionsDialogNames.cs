using System;
using System.Drawing;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Controls.OptionsDialog
{
    // Members of the options dialogs under the names the main window uses.
    public partial class OptionsDialog
    {
        /// <summary>
        /// Version of the program that shows the dialog.
        /// </summary>
        public string AppVersion { get; set; }

        public string _f1a2e_ { get { return AppVersion; } set { AppVersion = value; } }

        public Action<OptionsCollection> CustomizeCallback { get { return OpenCustomizedOptionPage; } set { OpenCustomizedOptionPage = value; } }
    }

    internal partial class OptionsPageSelectionListBox
    {
        public Color HoverBackColor { get { return SelectionColor; } set { SelectionColor = value; } }
        public Font FirstLevelFont { get { return Level1Font; } set { Level1Font = value; } }
        public System.Windows.Forms.Padding FirstLevelPadding { get { return Level1Margins; } set { Level1Margins = value; } }
        public Font SecondLevelFont { get { return Level2Font; } set { Level2Font = value; } }
        public System.Windows.Forms.Padding SecondLevelPadding { get { return Level2Margins; } set { Level2Margins = value; } }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ValdeVan.Common.ISimpleTreeNode<ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsDataMixin> CurrentPage
        {
            get { return SelectedPage; }
            set { SelectedPage = value; }
        }

        public void Populate(ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPageCollection pages) { SetContents(pages); }
    }

    public partial class OptionsManagementControl
    {
        public Font PageSelectionFont { get { return PageListFont; } set { PageListFont = value; } }
        public Font HeadingFont { get { return FirstLevelFont; } set { FirstLevelFont = value; } }
        public Font SubHeadingFont { get { return SecondLevelFont; } set { SecondLevelFont = value; } }

        // Names the component properties dialog uses.
        /// <summary>The page list (tree) is hidden (HidePageSelection).</summary>
        public bool PageSelectionHidden { get { return HidePageSelection; } set { HidePageSelection = value; } }
        /// <summary>The page shown (CurrentPage).</summary>
        public ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsDataMixin ShownPage { get { return CurrentPage; } }
        /// <summary>The auto-scroll margin of the page area (OptionDialogAutoScrollMargin).</summary>
        public Size PageAutoScrollMargin { get { return OptionDialogAutoScrollMargin; } set { OptionDialogAutoScrollMargin = value; } }
        /// <summary>The height the current page needs (GetRequiredHeight).</summary>
        public int CalculateRequiredHeight() { return GetRequiredHeight(); }
        /// <summary>Rebuilds pages and cells, keeping the splitter where it is (UpdateAll).</summary>
        public void RebuildAll() { UpdateAll(false); }

        // Names the template management dialog uses.
        /// <summary>Only the page is shown, without the page list (HidePageSelection).</summary>
        public bool OnlyPage { get { return HidePageSelection; } set { HidePageSelection = value; } }
        /// <summary>The font of the page list's headings (the first level).</summary>
        public Font PageHeaderFont { get { return FirstLevelFont; } set { FirstLevelFont = value; } }
        /// <summary>The font of the cells of the page shown.</summary>
        public Font CellFont { get { return m_optionDialogControl.Font; } set { m_optionDialogControl.Font = value; } }
        /// <summary>The values changed behind the view (import): the whole control is drawn again.</summary>
        public void InvalidateOnNextAfterHandled() { Invalidate(true); }

        // Names the options dialog uses.
        public Font Level1Font { get { return FirstLevelFont; } set { FirstLevelFont = value; } }
        public Font Level2Font { get { return SecondLevelFont; } set { SecondLevelFont = value; } }
        public Font ListFont { get { return PageListFont; } set { PageListFont = value; } }

        /// <summary>
        /// Smallest size of the area that shows the current page.
        /// </summary>
        public Size MinimumPageSize
        {
            get { return m_splitContainer.Panel2.MinimumSize; }
            set { m_splitContainer.Panel2.MinimumSize = value; }
        }

        /// <summary>
        /// The page shown.
        /// </summary>
        public ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsDataMixin CurrentlySelectedPage
        {
            get { return m_currentPage?.Data; }
        }

        /// <summary>
        /// Shows the options' current values in the cells of the page.
        /// </summary>
        public void RefreshOptionsControl()
        {
            UpdateOptionsView();
        }
    }
}

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    public partial class TemplateManagementDialog
    {
        /// <summary>
        /// Version of the program that shows the dialog.
        /// </summary>
        public string AppVersion { get; set; }

        public string _f1a2e_ { get { return AppVersion; } set { AppVersion = value; } }

        public SelectionResult UserSelection { get { return Result; } }

        public SelectionResult selection { get { return Result; } }

        public string TemplateOptionIdent { get { return SelectedTemplate; } }

        public void AddFileName(string fileName) { AddFileNameAndSelectedTemplate(fileName); }
    }
}
