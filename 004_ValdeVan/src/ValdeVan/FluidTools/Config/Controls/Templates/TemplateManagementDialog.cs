/*
 * Shows each TemplateTreeOption of a collection as its own page in an options control, lets the
 * user pick, edit or create templates, and imports or exports every option to files. The
 * constructor builds the layout in a fixed order: designer controls, then title and help button,
 * then position and template path, then the cell controller, a copy of the options, the generated
 * pages and the item services, then the import/export manager and the page-change handler. As each
 * tree cell is created, the nested controller wires it to this dialog's handlers and to
 * SelectNode. Selections are remembered in a static dictionary shared by every instance, keyed by
 * dialog title plus option or page idents, and are restored when the dialog is shown or the page
 * changes. Callers read Result, SelectedTemplate and FileName after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Controls.OptionsDialog;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.FlexList.Base;
using BrineVio;
using ValdeVan.Common;
using ValdeVan.FluidTools.Config.Base.IO;
using System.IO;
using System.Xml;
using System.Reflection;
using ImportExportManager = ValdeVan.FluidTools.Config.Base.IO.Settings;
using ConfigFileReader = ValdeVan.FluidTools.Config.Base.IO.XmlSettingsReader;
using ConfigFileWriter = ValdeVan.FluidTools.Config.Base.IO.XmlSettingsWriter;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    /// <summary>
    /// Allows for the presentation and management of templates within a given OptionsCollection.
    /// </summary>
    public partial class TemplateManagementDialog : Form
    {
        /// <summary>
        /// Collection of all options which are also of type TemplateTreeOption.
        /// </summary>
        protected List<TemplateTreeOption> m_TemplateTreeOptions;
        /// <summary>
        /// Stores the last item the user has selected inside any template management dialog (currently for each key/value
        /// combination stored).
        /// </summary>
        private static Dictionary<string, TemplateDialogLastSelectedItem> m_LastSelectedTemplateItems = new Dictionary<string, TemplateDialogLastSelectedItem>();

        /// <summary>
        /// Set by OptionsPageFormController.OptionCellCreated. Each new template cell overwrites
        /// it, so it points at the last created cell; it stays null until a cell exists, which is
        /// why every call checks it.
        /// </summary>
        private SelectNodeDelegate SelectNode;

        /// <summary>
        /// True when constructed as a selection dialog; only then does a double-click in a tree
        /// close the dialog with OK.
        /// </summary>
        private bool m_AssignColorMode = false;

        /// <summary>
        /// Raw value as assigned; TemplatePath validates it on every read.
        /// </summary>
        private string m_TemplatePath;

        private System.ComponentModel.IContainer components = null;
        private OptionsManagementControl optionsManager;
        private Button buttonExportToFile;
        private Button buttonImportFromFile;
        private Button buttonHelp;
        private Button buttonCancel;
        private Button buttonOK;

        /// <summary>
        /// Set by the edit and create handlers; the OK button leaves it untouched, so a plain OK
        /// keeps the default None.
        /// </summary>
        public enum SelectionResult
        {
            None,
            CreateNew,
            Edit
        }

        private delegate void SelectNodeDelegate(string fullPathWithinTree, string toolTipText);

        /// <summary>
        /// The constructor replaces any earlier value with a new instance; if a caller sets it to
        /// null, import and export return without doing anything.
        /// </summary>
        public ImportExportManager ImportExportManager { get; set; }

        public string VariantIdent { get; set; }

        /// <summary>
        /// Returns the collection held by the options control, which the constructor fills with
        /// templateTreeOptions.CreateCopy() and not with the passed collection itself.
        /// </summary>
        public OptionsCollection Options
        {
            get { return optionsManager.Options; }
            private set { optionsManager.Options = value; }
        }

        /// <summary>
        /// Directory of the templates; falls back to the directory of the executing assembly.
        /// </summary>
        public string TemplatePath
        {
            // The stored path is returned only if it is non-empty and names an existing directory;
            // an exception from that check is swallowed, and in every other case the directory of
            // the executing assembly is used.
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(m_TemplatePath) && Directory.Exists(m_TemplatePath))
                    {
                        return m_TemplatePath;
                    }
                }
                catch (Exception)
                {
                }
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            set
            {
                m_TemplatePath = value;
            }
        }

        public string FileName { get; set; }

        public SelectionResult Result { get; protected set; }

        public string SelectedTemplate { get; protected set; }

        /// <summary>
        /// Read only in the Shown handler; page changes restore the selection whatever this is set
        /// to.
        /// </summary>
        public bool RestoreSelection { get; set; }

        /// <summary>
        /// Null allows import; a delegate that returns false stops the import before the file
        /// dialog opens.
        /// </summary>
        public Func<bool> AllowedOnImportCheck { get; set; }

        /// <summary>
        /// Null allows export; a delegate that returns false stops the export before the file
        /// dialog opens.
        /// </summary>
        public Func<bool> AllowedOnExportCheck { get; set; }

        /// <summary>
        /// Consulted through IsUserAllowedToManageTemplates, which each tree cell receives.
        /// </summary>
        public Func<string, bool> TemplateManagementAllowed { get; set; }

        /// <summary>
        /// Management mode with no title override, so the designer title "~TitleManageTemplates"
        /// stays and double-clicks do not close the dialog.
        /// </summary>
        public TemplateManagementDialog(Point location, OptionsCollection templateTreeOptions, IFlexListObject rootObject, long currentCircuitID, string basePath) :
                                            this(location, templateTreeOptions, false, null, rootObject, currentCircuitID, basePath)
        {
        }

        /// <summary>
        /// Prefilled as the file name in the export dialog; an empty value leaves the name blank.
        /// </summary>
        public string DefaultFileName { get; set; } = "Templates";
        /// <summary>
        /// Drives the default extension and the first filter entry of both file dialogs; when
        /// empty, no filter is set.
        /// </summary>
        public string DefaultFileExt { get; set; } = ".fdtpl";
        /// <summary>
        /// Written into the reader or writer object on import and export.
        /// </summary>
        public string AppName { get; set; } = "FluidDraw Professional";

        /// <summary>
        /// Initializes this management dialog and the BrineVio control.
        /// </summary>
        /// <param name="location"></param>
        public TemplateManagementDialog(Point location, OptionsCollection templateTreeOptions, bool asSelectionDialog, string dialogTitle, IFlexListObject rootObject, long currentCircuitID, string basePath)
        {
            // Must run first: the later steps read button locations and use the options control it
            // creates.
            InitializeComponent();

            m_AssignColorMode = asSelectionDialog;

            // An explicit title wins; otherwise selection mode gets the select-template title, and
            // management mode keeps the designer text.
            if (!string.IsNullOrEmpty(dialogTitle)) { this.Text = GalriVia.SharedResources.TransProg(dialogTitle, true); }
            else if (asSelectionDialog) { this.Text = GalriVia.SharedResources.TransProg("~TitleSelectTemplate", true); }

            // Reads the import and export button locations that InitializeComponent set.
            ReplaceHelpButton();
            GalriVia.SharedResources.TranslateControls(this);

            {
                DoubleBuffered = true;
                CalculateAndSetComponentPositions(location);
                // Stored unchecked; an invalid path only makes the getter fall back to the
                // assembly directory.
                TemplatePath = basePath;

                // The controller receives OptionCellCreated for each cell and hooks it to this
                // dialog; it is assigned before the options and pages.
                optionsManager.Controller = new OptionsPageFormController(this);
                // Page cells refer to options by ident, and OptionCellCreated matches cell.Ident
                // against the options by ordinal comparison.
                optionsManager.Options = templateTreeOptions.CreateCopy();
                // Pages are generated from the passed collection, while the control holds the copy
                // made on the line above.
                optionsManager.Pages = CreateOptionsPages(templateTreeOptions);

                // Runs after Options is assigned because it iterates the control's copy.
                InitializeItemServices(rootObject, currentCircuitID);

                // With a single page, for example from TemplateSelectionDialog's one-element
                // collection, the page list is dropped and import/export are hidden.
                if (optionsManager.Pages.Count == 1)
                {
                    optionsManager.OnlyPage = true;
                    buttonImportFromFile.Visible = false;
                    buttonExportToFile.Visible = false;
                }

            }

            // Created last, overwriting anything set during construction.
            ImportExportManager = new ImportExportManager();
            RegisterOptionsManagerEvents();
        }

        /// <summary>
        /// Places the dialog at the given location, unless the location is unset.
        /// </summary>
        /// <param name="location"></param>
        private void CalculateAndSetComponentPositions(Point location)
        {
            // int.MinValue in either coordinate means "no location", so the designer's
            // CenterScreen start position remains.
            if (location.X != int.MinValue && location.Y != int.MinValue)
            {
                this.Location = location;
                this.StartPosition = FormStartPosition.Manual;
            }
        }

        /// <summary>
        /// Duplicates each option (of type TemplateTreeOption) into a separate page.
        /// </summary>
        private OptionsPageCollection CreateOptionsPages(OptionsCollection templateTreeOptions)
        {
            // Builds an options-page description as XML in memory and parses it: a root with
            // version 0.2, an option-dialog section with a default style of margin 3, and for each
            // TemplateTreeOption a one-column page whose single row takes the spare height and
            // holds one template-tree cell bound to the option's ident with a minimum height of
            // 150. Options of any other type get no page; a null collection yields a section with
            // styles only.
            OptionsPageCollection optionsPages = null;

            using (MemoryStream stream = new MemoryStream())
            {
                // Disposing the writer at the end of this block flushes it into the stream; a
                // writer created this way does not close the MemoryStream, so the stream can still
                // be rewound and read.
                using (XmlWriter xmlWriter = XmlWriter.Create(stream))
                {
                    // Write xml start element
                    xmlWriter.WriteStartDocument();

                    // Root element
                    xmlWriter.WriteStartElement("fluidtools-options");
                    xmlWriter.WriteAttributeString("version", "0.2");

                    // Add the first tag of the view
                    xmlWriter.WriteStartElement("section");
                    xmlWriter.WriteAttributeString("type", "option-dialog");

                    // add styles
                    xmlWriter.WriteStartElement("styles");
                    xmlWriter.WriteStartElement("style");
                    xmlWriter.WriteAttributeString("ident", "default");
                    xmlWriter.WriteAttributeString("margin", "3");
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();

                    // Add option's values
                    if (templateTreeOptions != null)
                    {
                        foreach (IOption option in templateTreeOptions)
                        {
                            var templateOption = option as TemplateTreeOption;
                            if (templateOption != null)
                            {
                                xmlWriter.WriteStartElement("page");
                                xmlWriter.WriteAttributeString("ident", option.Ident);
                                // The page caption is the translated display name of the option's
                                // root data.
                                xmlWriter.WriteAttributeString("display-name", GalriVia.SharedResources.TransProg(templateOption.Value.RootData.DisplayName));
                                xmlWriter.WriteAttributeString("columns", "1");

                                xmlWriter.WriteStartElement("row");
                                xmlWriter.WriteAttributeString("add-spare-height", "1");

                                xmlWriter.WriteStartElement("cell");
                                xmlWriter.WriteAttributeString("type", "template-tree");
                                xmlWriter.WriteAttributeString("option", option.Ident);
                                xmlWriter.WriteAttributeString("min-height", "150");
                                xmlWriter.WriteEndElement();

                                // Closes the row and then the page; the section and the root
                                // element stay open until WriteEndDocument closes them.
                                xmlWriter.WriteEndElement();
                                xmlWriter.WriteEndElement();
                            }
                        }
                    }

                    // write xml end element
                    xmlWriter.WriteEndDocument();
                }

                // Rewinds to the start because writing left the position at the end of the stream.
                stream.Seek(0, SeekOrigin.Begin);
                optionsPages = OptionsPageCollection.ReadFromStream(stream);
            }

            return optionsPages;
        }

        /// <summary>
        /// Assigns the services used by the template tree to each option.
        /// </summary>
        private void InitializeItemServices(IFlexListObject rootObject, Int64 currentCircuitID)
        {
            // Only options whose item service is a TemplateItemServiceForListDefinitions get the
            // root object, circuit ID and a translator; other options are left unchanged.
            foreach (var option in optionsManager.Options)
            {
                var templateOption = option as TemplateTreeOption;
                if (templateOption != null)
                {
                    TemplateItemServiceForListDefinitions serviceForListDefinitions = templateOption.Value.ItemService as TemplateItemServiceForListDefinitions;
                    if (serviceForListDefinitions != null)
                    {
                        serviceForListDefinitions.CurrentFlexListObject = rootObject;
                        serviceForListDefinitions.CurrentCircuitID = currentCircuitID;
                        // A root object with a wrapped object gets a translator from the shared
                        // factory; otherwise the local SimpleTextContentTranslator is used.
                        if (rootObject != null && rootObject.WrappedObject != null)
                        {
                            serviceForListDefinitions.Translator = GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator(rootObject.WrappedObject, currentCircuitID);
                        }
                        else
                        {
                            serviceForListDefinitions.Translator = new SimpleTextContentTranslator();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the positions of the import and export buttons while the help button is replaced.
        /// </summary>
        private void ReplaceHelpButton()
        {
            // The two locations are saved before the shared helper replaces the help button and
            // written back afterwards, so the import and export buttons end up at their designer
            // positions whatever the helper changes.
            Point importButtonOldLocation = buttonImportFromFile.Location;
            Point exportButtonOldLocation = buttonExportToFile.Location;
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new System.ComponentModel.CancelEventHandler(buttonHelp_Click));
            buttonImportFromFile.Location = importButtonOldLocation;
            buttonExportToFile.Location = exportButtonOldLocation;
        }

        /// <summary>
        /// Registers some events, mainly associaded with the BrineVio object, matched to events of this dialog.
        /// </summary>
        private void RegisterOptionsManagerEvents()
        {
            optionsManager.PageChanged += OptionsManagementControl_PageChanged;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Falls back to the general "tpl-overview" topic when the current page has no help
            // link of its own.
            string helpLinkRef = optionsManager.GetHelpLinkRefForCurrentPage();
            if (!string.IsNullOrEmpty(helpLinkRef))
            {

                GalriVia.SharedResources.OpenHelp(this, helpLinkRef);
            }
            else
            {
                GalriVia.SharedResources.OpenHelp(this, "tpl-overview");
            }
        }

        private void TemplateManagementDialog_Load(object sender, EventArgs e)
        {
            // Stores this window's handle in a shared global as the current dialog handle.
            GalriVia.SharedResources.global_dlg_handle = Handle;
        }

        private void TemplateManagementDialog_Shown(object sender, EventArgs e)
        {
            // The splitter is fitted only when the page list is shown; a single page runs in
            // OnlyPage mode.
            if (optionsManager.Pages.Count > 1)
            {
                optionsManager.FitSplitterDistanceToPageTitles();
            }

            // Show last selected template item:
            if (RestoreSelection)
            {
                // Uses the whole-dialog key (title plus all option idents), not a page key.
                RestoreLastSelectedTemplateItem(CreateDictionaryKeyForLastSelectedItem());
            }
        }

        /// <summary>
        /// Restores the last selected template item (node) stored under the given key.
        /// </summary>
        private void RestoreLastSelectedTemplateItem(string dictionaryKey)
        {
            // A stored entry first selects the page from its Page value and then the node by path
            // and tooltip; with no entry the tree goes to "<root-node>". Any exception is
            // swallowed, so a failed restore leaves the selection as it was.
            try
            {
                TemplateDialogLastSelectedItem lastSelectedTemplateItem = null;
                if (m_LastSelectedTemplateItems.TryGetValue(dictionaryKey, out lastSelectedTemplateItem))
                {
                    SelectPage(lastSelectedTemplateItem.Page);
                    if (SelectNode != null)
                    {
                        SelectNode.Invoke(lastSelectedTemplateItem.FullPathWithinTree, lastSelectedTemplateItem.ToolTipText);
                    }
                }
                else
                {
                    if (SelectNode != null)
                    {
                        SelectNode.Invoke("<root-node>", "");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape with no modifier cancels the dialog and reports the key as handled; every
            // other key takes the default route.
            if (Control.ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                CancelDialog_Callback(null, null);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog; Result keeps whatever value it already
            // had.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reached only through Escape; the Cancel button closes through its own DialogResult
        /// property.
        /// </summary>
        private void CancelDialog_Callback(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonImportFromFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (ImportExportManager == null)
                {
                    // Can't do anything without corresponding object
                    return;
                }

                // Both checks run before any file dialog opens.
                if (AllowedOnImportCheck != null && !AllowedOnImportCheck())
                {
                    return;
                }

                // Starts in the user's personal documents folder; RestoreDirectory puts the
                // process's current directory back after the dialog closes.
                OpenFileDialog ofd = new OpenFileDialog()
                {
                    Title = GalriVia.SharedResources.TransProg("~ButtonImport"),
                    AddExtension = true,
                    CheckFileExists = true,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    RestoreDirectory = true
                };

                if (!String.IsNullOrEmpty(DefaultFileExt))
                {
                    ofd.DefaultExt = DefaultFileExt;

                    string filter = GalriVia.SharedResources.TransProg("~FileTypeConfigurationFile");
                    // For ".fdtpl" this appends "(*.fdtpl)|*.fdtpl|" to the translated label,
                    // making a label/pattern pair followed by the all-files pair.
                    filter += String.Format("(*{0})|*{0}|", DefaultFileExt);
                    filter += GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*";
                    ofd.Filter = filter;
                }

                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Create the XML readable object:
                ConfigFileReader configFileObject = ImportExportManager.ReadFromXmlFile(ofd.FileName) as ConfigFileReader;
                // AppName is set only when the result really is an XmlSettingsReader.
                if (configFileObject != null)
                {
                    configFileObject.AppName = AppName;
                }

                // Finally, fill all (!) options with the values found in the xml object:
                if (!optionsManager.Options.LoadValues(configFileObject))
                {
                    // After a failed load the message is shown, but the trees are still refreshed
                    // below.
                    MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFailedToLoadFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Update the displayed templates (after import):
                foreach (var option in optionsManager.Options)
                {
                    var templateOption = option as TemplateTreeOption;
                    if (templateOption != null)
                    {
                        // Each tree reloads from the current template path after the import.
                        templateOption.Value.Refresh(TemplatePath, null);
                    }
                }

                optionsManager.InvalidateOnNextAfterHandled();
                // Redraws every page so the imported values appear; any exception during the
                // import is swallowed without a message.
                optionsManager.UpdateAll(false);
            }
            catch (Exception)
            {
            }
        }

        private void buttonExportToFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (ImportExportManager == null)
                {
                    // Can't do anything without corresponding object
                    return;
                }

                if (AllowedOnExportCheck != null && !AllowedOnExportCheck())
                {
                    return;
                }

                SaveFileDialog sfd = new SaveFileDialog()
                {
                    Title = GalriVia.SharedResources.TransProg("~ButtonExport"),
                    AddExtension = true,
                    CheckPathExists = true,
                    ValidateNames = true,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    RestoreDirectory = true
                };

                if (!String.IsNullOrEmpty(DefaultFileExt))
                {
                    sfd.DefaultExt = DefaultFileExt;

                    string filter = GalriVia.SharedResources.TransProg("~FileTypeConfigurationFile");
                    filter += String.Format("(*{0})|*{0}|", DefaultFileExt);
                    filter += GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*";
                    sfd.Filter = filter;
                }

                // "Templates" is prefilled by default; an empty name leaves the box blank.
                if (!String.IsNullOrEmpty(DefaultFileName))
                {
                    sfd.FileName = DefaultFileName;
                }

                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Create the XML writeable object:
                ConfigFileWriter configFileObject = ImportExportManager.WriteToXmlFile(sfd.FileName, GalriVia.Options.FTOptions.CompressFiles.Value) as ConfigFileWriter;
                // AppName and Domain are set only when the writer really is an XmlSettingsWriter.
                if (configFileObject != null)
                {
                    configFileObject.AppName = AppName;
                    // VariantIdent is written on export only (as the file's domain). Import does not check it.
                    configFileObject.Domain = VariantIdent;
                }
                // Finally, inform all options to write their values into the newly created configuration object:
                if (!optionsManager.Options.SaveValues(configFileObject))
                {
                    // Reports a failed save; exceptions anywhere in the export are swallowed
                    // without a message.
                    MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The user has changed the item selection in one of the template trees.
        /// </summary>
        public void SelectedTemplateChanged(object sender, TemplateTreeOptionControl.SelectedTemplateChangedEventArgs e)
        {
            // Stores the choice under two keys: the whole-dialog key (title plus all option
            // idents) and a page key (title plus e.SelectedTemplate). With title "T" and options
            // "a" and "b", selecting in "a" writes "Tab" and "Ta"; with only option "a", both keys
            // are "Ta" and the second write is skipped. A later page change finds the page entry
            // when the page ident equals that SelectedTemplate value.
            try
            {
                this.FileName = e.FileName;
                this.SelectedTemplate = e.SelectedTemplate;
                string dictionaryKey = CreateDictionaryKeyForLastSelectedItem();
                string pageKey = CreateDictionaryKeyForLastSelectedItem(e.SelectedTemplate);
                // Store last selected item's data for this dialog:
                m_LastSelectedTemplateItems[dictionaryKey] = new TemplateDialogLastSelectedItem(e.SelectedTemplate, e.FullPathWithinTree, e.ToolTipText);
                // Add it as well for the page key:
                if (!string.Equals(dictionaryKey, pageKey, StringComparison.Ordinal))
                {
                    m_LastSelectedTemplateItems[pageKey] = new TemplateDialogLastSelectedItem(e.SelectedTemplate, e.FullPathWithinTree, e.ToolTipText);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets Result before DialogResult, so it is in place once the dialog closes.
        /// </summary>
        public void EditTemplateButtonPressHandler(object sender, EventArgs e)
        {
            Result = SelectionResult.Edit;
            DialogResult = DialogResult.OK;
        }

        public void CreateNewTemplateButtonPressHandler(object sender, EventArgs e)
        {
            Result = SelectionResult.CreateNew;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// In management mode double-clicks are ignored here.
        /// </summary>
        public void GeneralDoubleclickHandler(object sender, EventArgs e)
        {
            if (m_AssignColorMode)
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Restores the selection stored under this page's key.
        /// </summary>
        private void OptionsManagementControl_PageChanged(string pageIdent)
        {
            RestoreLastSelectedTemplateItem(CreateDictionaryKeyForLastSelectedItem(pageIdent));
        }

        public void SelectPage(IOption optionToShowInDialog)
        {
            optionsManager.SelectPage(optionToShowInDialog);
        }

        public void SelectPage(string ident)
        {
            optionsManager.SelectPage(ident);
        }

        /// <summary>
        /// Stores the file name as the tooltip text with no page or path under the whole-dialog
        /// key, overwriting any earlier selection; a null or empty name is ignored.
        /// </summary>
        public void AddFileNameAndSelectedTemplate(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // Add for current default template group:
            string dictionaryKey = CreateDictionaryKeyForLastSelectedItem();
            if (m_LastSelectedTemplateItems != null)
            {
                m_LastSelectedTemplateItems[dictionaryKey] = new TemplateDialogLastSelectedItem(null, null, fileName);
            }
        }

        /// <summary>
        /// Hides and also disables the import and export buttons, so they cannot be triggered while
        /// hidden.
        /// </summary>
        public void HideUpdateClick()
        {
            buttonImportFromFile.Enabled = false;
            buttonImportFromFile.Visible = false;
            buttonExportToFile.Enabled = false;
            buttonExportToFile.Visible = false;
        }

        /// <summary>
        /// Concatenates the current title and every option ident in collection order with no
        /// separator: title "T" with idents "a" and "b" gives "Ta" followed by "b", that is "Tab".
        /// A change of title gives a different key.
        /// </summary>
        private string CreateDictionaryKeyForLastSelectedItem()
        {
            string key = this.Text;

            if (optionsManager.Options != null)
            {
                foreach (IOption option in optionsManager.Options)
                {
                    key += option.Ident;
                }
            }

            return key;
        }

        /// <summary>
        /// Title plus page ident; a null page ident leaves just the title.
        /// </summary>
        private string CreateDictionaryKeyForLastSelectedItem(string pageIdent)
        {
            return this.Text + pageIdent;
        }

        /// <summary>
        /// Wrapper for security check
        /// </summary>
        private bool IsUserAllowedToManageTemplates(string function)
        {
            // Returns the callback's answer; with no callback, or when it throws, access is
            // granted.
            try
            {
                if (TemplateManagementAllowed != null)
                {
                    return TemplateManagementAllowed(function);
                }
            }
            catch (Exception)
            {
            }

            // default:
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 984x562 client area, the options control filling 960x509 and anchored
        /// on all sides, and the buttons on a bottom row at y 527. Button and title texts are tilde
        /// keys of the kind passed to TransProg elsewhere; the Cancel button closes through its
        /// DialogResult property without a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonExportToFile = new Button();
            this.buttonImportFromFile = new Button();
            this.buttonHelp = new Button();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.optionsManager = new OptionsManagementControl();
            this.SuspendLayout();
            // 
            // buttonExportToFile
            // 
            this.buttonExportToFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonExportToFile.Location = new Point(143, 527);
            this.buttonExportToFile.Name = "buttonExportToFile";
            this.buttonExportToFile.Size = new Size(125, 23);
            this.buttonExportToFile.TabIndex = 12;
            this.buttonExportToFile.Text = "~ButtonExport";
            this.buttonExportToFile.UseVisualStyleBackColor = true;
            this.buttonExportToFile.Click += new EventHandler(this.buttonExportToFile_Click);
            // 
            // buttonImportFromFile
            // 
            this.buttonImportFromFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonImportFromFile.Location = new Point(12, 527);
            this.buttonImportFromFile.Name = "buttonImportFromFile";
            this.buttonImportFromFile.Size = new Size(125, 23);
            this.buttonImportFromFile.TabIndex = 11;
            this.buttonImportFromFile.Text = "~ButtonImport";
            this.buttonImportFromFile.UseVisualStyleBackColor = true;
            this.buttonImportFromFile.Click += new EventHandler(this.buttonImportFromFile_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonHelp.Location = new Point(897, 527);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(75, 23);
            this.buttonHelp.TabIndex = 10;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(816, 527);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(735, 527);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // optionsManager
            // 
            this.optionsManager.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.optionsManager.PageHeaderFont = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.optionsManager.PageListFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.optionsManager.CellFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.optionsManager.Location = new Point(12, 12);
            this.optionsManager.Name = "optionsManager";
            this.optionsManager.Size = new Size(960, 509);
            this.optionsManager.SplitterDistance = 223;
            this.optionsManager.TabIndex = 13;
            // 
            // TemplateManagementDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 562);
            this.Controls.Add(this.optionsManager);
            this.Controls.Add(this.buttonExportToFile);
            this.Controls.Add(this.buttonImportFromFile);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MinimumSize = new Size(500, 200);
            this.Name = "TemplateManagementDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "~TitleManageTemplates";
            this.Load += new EventHandler(this.TemplateManagementDialog_Load);
            this.Shown += new EventHandler(this.TemplateManagementDialog_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Connects the cells of the template trees with this dialog.
        /// </summary>
        private class OptionsPageFormController : IOptionsPageController
        {
            /// <summary>
            /// Receives cell events from the options control on the dialog's behalf; only
            /// OptionCellCreated does any work, and the other handlers are empty.
            /// </summary>
            private TemplateManagementDialog m_Dialog;

            public OptionCellFactory CellFactory { get; set; } = new ConfigOptionCellFactory();

            public OptionsPageFormController(TemplateManagementDialog templateManagementDialog)
            {
                m_Dialog = templateManagementDialog;
            }

            public void AfterOptionValueChanged(object sender, OptionsPageEventArgs eventArgs)
            {
            }

            /// <summary>
            /// Only TemplateTreeOptionCell instances are handled. The control is initialized with
            /// the option whose ident matches the cell, while the event, SelectNode and permission
            /// hooks are attached even when no option matches.
            /// </summary>
            public void OptionCellCreated(object sender, OptionsPageEventArgs eventArgs)
            {
                TemplateTreeOptionCell cell = sender as TemplateTreeOptionCell;
                if (cell != null)
                {
                    string ident = cell.Ident;
                    foreach (IOption option in eventArgs.Options)
                    {
                        TemplateTreeOption templateOption = option as TemplateTreeOption;
                        if (templateOption != null && string.Equals(option.Ident, ident, StringComparison.Ordinal))
                        {
                            cell.CellControl.Initialize(templateOption.Value, m_Dialog.TemplatePath, templateOption.Ident);
                        }
                    }
                    cell.CellControl.SelectedTemplateChanged += m_Dialog.SelectedTemplateChanged;
                    cell.CellControl.EditTemplateButtonPressHandler += m_Dialog.EditTemplateButtonPressHandler;
                    cell.CellControl.CreateNewTemplateButtonPressHandler += m_Dialog.CreateNewTemplateButtonPressHandler;
                    cell.CellControl.GeneralDoubleclickHandler += m_Dialog.GeneralDoubleclickHandler;
                    // Overwrites the dialog's delegate, so with several cells the last created one
                    // receives restore requests.
                    m_Dialog.SelectNode = new SelectNodeDelegate(cell.CellControl.SelectNode);
                    cell.CellControl.TemplateManagementAllowed = m_Dialog.IsUserAllowedToManageTemplates;
                }
            }

            public void OptionClicked(object sender, OptionsPageEventArgs eventArgs)
            {
            }

            public void BeforeOptionValueChanged(object sender, OptionsPageEventArgs eventArgs)
            {
            }

            public void BeforeOptionCellRemoved(object sender, OptionsPageEventArgs eventArgs)
            {
            }
        }

        /// <summary>
        /// Fallback translator used when there is no wrapped root object: it translates text with
        /// the program's shared translator, resolves no text IDs, and always reports itself as not
        /// ready.
        /// </summary>
        private class SimpleTextContentTranslator : IContentTranslator
        {
            public bool IsUserTranslator
            {
                get
                {
                    return false;
                }
            }

            public string CurrentLanguageKey
            {
                get
                {
                    return GalriVia.SharedResources.language_program;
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
            /// The explicit interface members forward to the public ones; LoadTranslationTableNow
            /// calls the empty Refresh.
            /// </summary>
            bool ValdeVan.Common.IContentTranslator.IsReady { get { return IsUserTranslator; } }
            string ValdeVan.Common.IContentTranslator.DkiLanguage { get { return CurrentLanguageKey; } }
            void ValdeVan.Common.IContentTranslator.LoadTranslationTableNow() { Refresh(); }

            public string ResolveTextId(string textId)
            {
                return null;
            }

            /// <summary>
            /// Null or empty text is returned unchanged; anything else is passed through TransProg.
            /// </summary>
            public string TranslateTildeText(string text)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    return GalriVia.SharedResources.TransProg(text, true);
                }
                return text;
            }

            public string Translate(string text)
            {
                return TranslateTildeText(text);
            }


            public void Refresh()
            {
            }
        }

        /// <summary>
        /// Data of the last selected template item.
        /// </summary>
        private class TemplateDialogLastSelectedItem
        {
            /// <summary>
            /// Filled with e.SelectedTemplate by SelectedTemplateChanged and passed to SelectPage
            /// on restore; null when stored by AddFileNameAndSelectedTemplate.
            /// </summary>
            public string Page { get; set; }

            public string FullPathWithinTree { get; set; }

            public string ToolTipText { get; set; }

            /// <summary>
            /// The name argument is stored as FullPathWithinTree.
            /// </summary>
            public TemplateDialogLastSelectedItem(string page, string name, string toolTipText)
            {
                Page = page;
                FullPathWithinTree = name;
                ToolTipText = toolTipText;
            }
        }
    }
}
