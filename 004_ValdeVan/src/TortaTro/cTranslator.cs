/*
 * Translates a Windows Forms user interface from an XML word list. LoadLanguage reads language.xml
 * from the application folder, or from an embedded resource when that file is absent.
 * GetXMLTranslations then fills a dictionary that maps each text id to its text in the chosen
 * language. Translate walks a form's control tree. The first time it meets a control it stores the
 * original text in the Tag, then replaces the text with GetMessageText of that Tag, which falls
 * back to the id itself. Because the id stays in the Tag, calling ChangeLanguage and then
 * Translate again re-translates the same controls.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Data;

namespace TortaTro
{
    public partial class cTranslator:Form
    {
        /// <summary>
        /// Looked up first in Application.StartupPath, then as an embedded resource name.
        /// </summary>
        const String LanguageFileName = "language.xml";

        /// <summary>
        /// Maps text ids such as ~ProgressLabel to translated text. The instance shares this
        /// dictionary by reference when one is passed to the dictionary constructor.
        /// </summary>
        private Dictionary<String, String> m_dicTranslations = new Dictionary<String, String>();
        /// <summary>
        /// Set by GetXMLTranslations to the language actually read, and set to null when reading
        /// fails.
        /// </summary>
        public String LanguageCode { get; set; }

        /// <summary>
        /// Dispatches on the run-time type of obj. The branches are tried top to bottom and the
        /// first match wins, because each test also accepts subclasses. Container branches call
        /// Translate again on their children, so one call on a form covers its whole control tree.
        /// toolTip may be null; it is used only for buttons that show an image.
        /// </summary>
        public void Translate(object obj, ToolTip toolTip)
        {
            // Form
            if (((obj.GetType() == typeof(Form)))
                || (obj.GetType().IsSubclassOf(typeof(Form))))  // + Types of inherited forms
            {
                Form form = (Form)obj;	// Cast object to Form

                // The first call stores the design-time text as the id, and later calls reuse it,
                // so already translated text is never looked up as an id. A Tag that is already
                // non-empty is used as the id instead of Text.
                if (IsTagEmpty(form.Tag))
                {
                    form.Tag = form.Text;
                }

                form.Text = GetMessageText(form.Tag.ToString());


                // Dive deep down into the child controls
                foreach (Control control in form.Controls)
                {
                    // Only form.Controls is walked, so components that are not controls, such as a
                    // NotifyIcon, need their own call.
                    Translate(control, toolTip);
                }
            }

            // Button
            else if ((obj.GetType() == typeof(Button))
                    || (obj.GetType().IsSubclassOf(typeof(Button))))  // + Types of inherited forms
            {
                Button button = (Button)obj;	// Cast object to Button

                if (IsTagEmpty(button.Tag))
                {
                    button.Tag = button.Text;
                }

                button.Text = GetMessageText(button.Tag.ToString());


                // If a Image is present, the Button-caption transforms into a ToolTip.
                if (toolTip != null && button.Image != null)
                {
                    toolTip.SetToolTip(button, GetMessageText(button.Tag.ToString()));
                }

            }

            // Label
            else if ((obj.GetType() == typeof(Label))
                    || (obj.GetType().IsSubclassOf(typeof(Label))))  // + Types of inherited forms
            {
                Label label = (Label)obj;	// Cast object to Label

                if (IsTagEmpty(label.Tag))
                {
                    label.Tag = label.Text;
                }

                String text = GetMessageText(label.Tag.ToString());
                // The pattern matches a literal backslash followed by n. A text written as
                // First\nSecond in the XML therefore shows as two lines.
                text = Regex.Replace(text, @"\\n", Environment.NewLine);	// Replace '\n' inside text
                label.Text = text;
            }

            // RichTextBox
            else if ((obj.GetType() == typeof(RichTextBox))
                    || (obj.GetType().IsSubclassOf(typeof(RichTextBox))))  //+ Types of inherited forms
            {
                RichTextBox richTextBox = (RichTextBox)obj;	// Cast object to RichTextBox

                if (IsTagEmpty(richTextBox.Tag))
                {
                    richTextBox.Tag = richTextBox.Text;
                }

                richTextBox.Text = GetMessageText(richTextBox.Tag.ToString());
            }

            // GroupBox
            else if ((obj.GetType() == typeof(GroupBox))
                    || (obj.GetType().IsSubclassOf(typeof(GroupBox))))  // + Types of inherited forms
            {
                GroupBox groupBox = (GroupBox)obj;	// Cast object to GroupBox

                if (IsTagEmpty(groupBox.Tag))
                {
                    groupBox.Tag = groupBox.Text;
                }

                groupBox.Text = GetMessageText(groupBox.Tag.ToString());

                // Dive deep down into the Groupbox object
                foreach (Control control in groupBox.Controls)
                {
                    Translate(control, toolTip);
                }
            }

            // Panel
            else if ((obj.GetType() == typeof(Panel))
                    || (obj.GetType().IsSubclassOf(typeof(Panel))))  // + Types of inherited forms
            {
                // Panels carry no text of their own, so only their children are translated. Panel
                // subclasses such as FlowLayoutPanel and TableLayoutPanel also land here.
                Panel panel = (Panel)obj;		// Cast object to Panel

                // Dive deep down into the Panel object
                foreach (Control control in panel.Controls)
                {
                    Translate(control, toolTip);
                }
            }

            // Toolstrip
            else if ((obj.GetType() == typeof(ToolStrip))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStrip))))  // + Types of inherited forms
            {
                // ContextMenuStrip derives from ToolStrip, so context menus, including a
                // ListView's, are handled by this branch and not by the ContextMenuStrip branch
                // further down.
                ToolStrip toolStrip = (ToolStrip)obj;	// Cast object to ToolStrip

                // Text
                if (IsTagEmpty(toolStrip.Tag))
                {
                    toolStrip.Tag = toolStrip.Text;
                }

                toolStrip.Text = GetMessageText(toolStrip.Tag.ToString());


                // Control der ToolStrip-Elemente
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    // Separators are skipped by an exact type test.
                    if (!(item.GetType() == typeof(ToolStripSeparator)))
                    {
                        Translate(item, toolTip);
                    }
                }
            }

            // ToolStripButton
            else if ((obj.GetType() == typeof(ToolStripButton))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripButton))))  // + Types of inherited forms
            {
                ToolStripButton toolStripButton = (ToolStripButton)obj;	// Cast object to ToolStripButton

                if (IsTagEmpty(toolStripButton.Tag))
                {
                    toolStripButton.Tag = toolStripButton.Text;
                }

                toolStripButton.Text = GetMessageText(toolStripButton.Tag.ToString());
            }

            // ToolStripLabel
            else if ((obj.GetType() == typeof(ToolStripLabel))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripLabel))))  // + Types of inherited forms
            {
                ToolStripLabel toolStripLabel = (ToolStripLabel)obj;	// Cast object to ToolStripLabel

                if (IsTagEmpty(toolStripLabel.Tag))
                {
                    toolStripLabel.Tag = toolStripLabel.Text;
                }

                toolStripLabel.Text = GetMessageText(toolStripLabel.Tag.ToString());
            }

            // ComboBox
            else if ((obj.GetType() == typeof(ComboBox))
                    || (obj.GetType().IsSubclassOf(typeof(ComboBox))))  // + Types of inherited forms
            {
                ComboBox comboBox = (ComboBox)obj;	// Cast object to ComboBox

                // Only translate not databound comboboxes.
                if (!(String.IsNullOrEmpty((comboBox.ValueMember))))
                {
                    return;
                }

                // Each item is passed to Translate, and DataRowView items fall into the skip list
                // further down.
                foreach (object item in comboBox.Items)
                {
                    Translate(item, toolTip);
                }
            }

            // ToolStripDropDownButton
            else if ((obj.GetType() == typeof(ToolStripDropDownButton))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripDropDownButton))))  // + Types of inherited forms
            {
                // This is tested before ToolStripDropDownItem, its base class, so drop-down
                // buttons get this branch.
                ToolStripDropDownButton dropDownButton = (ToolStripDropDownButton)obj; // Cast object to ToolStripDropDownButton

                if (IsTagEmpty(dropDownButton.Tag))
                {
                    dropDownButton.Tag = dropDownButton.Text;
                }

                dropDownButton.Text = GetMessageText(dropDownButton.Tag.ToString());


                // Loop through all the ToolstripItems
                foreach (object item in dropDownButton.DropDownItems)
                {
                    if (!((item.GetType() == typeof(ToolStripSeparator)))) // Separator?
                    {
                        Translate(item, toolTip);
                    }
                }
            }

            // ToolStripDropDownItem
            else if ((obj.GetType() == typeof(ToolStripDropDownItem))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripDropDownItem))))  // + Types of inherited forms
            {
                // ToolStripMenuItem derives from ToolStripDropDownItem, so menu items are handled
                // here together with their sub-menus, one recursion level per nested menu.
                ToolStripDropDownItem dropDownItem = (ToolStripDropDownItem)obj;	// Cast object to ToolStripDropDownItem

                if (IsTagEmpty(dropDownItem.Tag))
                {
                    dropDownItem.Tag = dropDownItem.Text;
                }
                dropDownItem.Text = GetMessageText(dropDownItem.Tag.ToString());

                // Loop through all the sub items
                foreach (object item in dropDownItem.DropDownItems)
                {
                    if (!((item.GetType() == typeof(ToolStripSeparator)))) // Separator?
                    {
                        Translate(item, toolTip);
                    }
                }
            }

            // ToolStripMenuItem
            else if ((obj.GetType() == typeof(ToolStripMenuItem))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripMenuItem))))  // + Types of inherited forms
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)obj;		// Cast object to ToolStripMenuItem

                if (IsTagEmpty(menuItem.Tag))
                {
                    menuItem.Tag = menuItem.Text;
                }

                menuItem.Text = GetMessageText(menuItem.Tag.ToString());
            }

            // ContextMenuStrip
            else if ((obj.GetType() == typeof(ContextMenuStrip))
                    || (obj.GetType().IsSubclassOf(typeof(ContextMenuStrip))))  // + Types of inherited forms
            {
                ContextMenuStrip contextMenuStrip = (ContextMenuStrip)obj;	// Cast object to ContextMenuStrip

                if (IsTagEmpty(contextMenuStrip.Tag))
                {
                    contextMenuStrip.Tag = contextMenuStrip.Text;
                }

                contextMenuStrip.Text = GetMessageText(contextMenuStrip.Tag.ToString());


                // Alle ToolstripItems durchlaufen
                foreach (ToolStripMenuItem menuItem in contextMenuStrip.Items)
                {
                    Translate(menuItem, toolTip);
                }
            }

            // NotifyIcon
            else if ((obj.GetType() == typeof(NotifyIcon))
                    || (obj.GetType().IsSubclassOf(typeof(NotifyIcon))))  // + Types of inherited forms
            {
                // NotifyIcon is a component, not a control, so it is reached only when passed in
                // directly.
                NotifyIcon notifyIcon = (NotifyIcon)obj;	// Cast object to NotifyIcon

                if (IsTagEmpty(notifyIcon.Tag))
                {
                    notifyIcon.Tag = notifyIcon.Text;
                }

                notifyIcon.Text = GetMessageText(notifyIcon.Tag.ToString());

                // Alle ToolstripItems durchlaufen
                if (notifyIcon.ContextMenuStrip != null)
                {
                    foreach (Object menuItem in notifyIcon.ContextMenuStrip.Items)
                    {
                        // Only menu items of the tray icon's menu are translated; separators and
                        // other item kinds are passed over.
                        if (menuItem is ToolStripMenuItem)
                        {
                            Translate(menuItem, toolTip);
                        }
                    }
                }
            }

            // DataGridView
            else if ((obj.GetType() == typeof(DataGridView))
                    || (obj.GetType().IsSubclassOf(typeof(DataGridView))))  // + Types of inherited forms
            {
                DataGridView dataGridView = (DataGridView)obj;	// Cast object to DataGridView

                // Alle Spalten durchlaufen
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    // Each column goes to the DataGridViewColumn branch, which also matches typed
                    // columns such as DataGridViewTextBoxColumn.
                    Translate(column, toolTip);
                }
            }

            // DataGridViewColumn
            else if ((obj.GetType() == typeof(DataGridViewColumn))
                    || (obj.GetType().IsSubclassOf(typeof(DataGridViewColumn))))  // + Types of inherited forms
            {
                DataGridViewColumn column = (DataGridViewColumn)obj;	// Cast object to DataGridViewColumn

                if (IsTagEmpty(column.Tag))
                {
                    // Columns keep their id in the Tag like controls do, but take it from
                    // HeaderText.
                    column.Tag = column.HeaderText;
                }

                String text = GetMessageText(column.Tag.ToString());
                text = Regex.Replace(text, @"\\n", Environment.NewLine);	// Replace '\n' in Text
                column.HeaderText = text;
            }

            // CheckBox
            else if ((obj.GetType() == typeof(CheckBox))
                    || (obj.GetType().IsSubclassOf(typeof(CheckBox))))  // + Types of inherited forms
            {
                CheckBox checkBox = (CheckBox)obj;	// Cast object to CheckBox

                if (IsTagEmpty(checkBox.Tag))
                {
                    checkBox.Tag = checkBox.Text;
                }

                checkBox.Text = GetMessageText(checkBox.Tag.ToString());
            }

            // ListView
            else if ((obj.GetType() == typeof(ListView))
                    || (obj.GetType().IsSubclassOf(typeof(ListView))))  // + Types of inherited forms
            {
                ListView listView = (ListView)obj;	// Cast object to ListView

                // Alle Spalten durchlaufen
                for(Int32 i = 0; i < listView.Columns.Count; i++)
                {
                    // Ersetze Text
                    if (IsTagEmpty(listView.Columns[i].Tag))
                    {
                        listView.Columns[i].Tag = listView.Columns[i].Text;
                    }

                    String text = GetMessageText(listView.Columns[i].Tag.ToString());
                    text = Regex.Replace(text, @"\\n", Environment.NewLine);	// Ersetze \n im Text
                    listView.Columns[i].Text = text;
                }

                // ContextmenuStrip
                if (listView.ContextMenuStrip != null)
                {
                    // The menu goes to the ToolStrip branch, because ContextMenuStrip derives from
                    // ToolStrip.
                    Translate(listView.ContextMenuStrip, toolTip);
                }
            }

            // TabControl
            else if ((obj.GetType() == typeof(TabControl))
                    || (obj.GetType().IsSubclassOf(typeof(TabControl))))  // + Types of inherited forms
            {
                TabControl tabControl = (TabControl)obj;	// Cast object to TabControl

                // Each page gets its own title translated and its controls walked, so controls on
                // pages that are not showing are covered too.
                foreach (TabPage tabPage in tabControl.TabPages)
                {
                    // Tag
                    if (IsTagEmpty(tabPage.Tag))
                    {
                        tabPage.Tag = tabPage.Text;
                    }

                    tabPage.Text = GetMessageText(tabPage.Tag.ToString());

                    foreach (Control control in tabPage.Controls)
                    {
                        Translate(control, toolTip);
                    }
                }
            }


            // Folgende Werte sind nicht übersetzbar.
            else if ((obj.GetType() == typeof(WebBrowser))
                    || (obj.GetType().IsSubclassOf(typeof(WebBrowser)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(DateTimePicker))
                    || (obj.GetType().IsSubclassOf(typeof(DateTimePicker)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(ListBox))
                    || (obj.GetType().IsSubclassOf(typeof(ListBox)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(CheckedListBox))
                    || (obj.GetType().IsSubclassOf(typeof(CheckedListBox)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(ToolStripSeparator))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripSeparator)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(ToolStripComboBox))
                    || (obj.GetType().IsSubclassOf(typeof(ToolStripComboBox)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(DataRowView))
                    || (obj.GetType().IsSubclassOf(typeof(DataRowView)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(TextBox))
                    || (obj.GetType().IsSubclassOf(typeof(TextBox)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(TreeView))
                    || (obj.GetType().IsSubclassOf(typeof(TreeView)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(ProgressBar))
                    || (obj.GetType().IsSubclassOf(typeof(ProgressBar)))  // + Types of inherited forms
                    || (obj.GetType() == typeof(PictureBox))
                    || (obj.GetType().IsSubclassOf(typeof(PictureBox)))  // + Types of inherited forms
            )
            {
                // These types are known and left unchanged, so they never reach the AlroVor.ERROR
                // report below.
                return;
            }
            else
            {
                // Folgende Daten konnten nicht Übersetzt werden
                AlroVor.ERROR("No translation object type found: " + obj.ToString());
            }
        }
        /// <summary>
        /// True for a null Tag or for one whose ToString is empty. If ToString throws, the Tag
        /// counts as not empty.
        /// </summary>
        private bool IsTagEmpty(object tag)
        {
            try
            {
                return ((tag == null) || (String.IsNullOrEmpty(tag.ToString())));
            }
            catch
            {
                return false;
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor of the translator.
        /// </summary>
        /// <param name="langIsoCode">Sets the language shortcut according ISO 639-1 (eg. DE, EN)</param>
        public cTranslator(String langIsoCode)
        {
            // A null or empty code selects the first language listed in the file.
            LoadLanguage(langIsoCode);
        }

        /// <summary>
        /// Uses the given dictionary as it is, without reading any file. Because the instance
        /// shares it, a later ChangeLanguage clears the caller's dictionary as well. Languages
        /// stays null and LanguageCode stays unset.
        /// </summary>
        public cTranslator(Dictionary<string, string> dicTranslations)
        {
            m_dicTranslations = dicTranslations;
        }
        #endregion

        public Hashtable Table = new Hashtable();


        /// <summary>
        /// Load a new language. Used in options screen.
        /// </summary>
        /// <param name="langIsoCode"></param>
        public void ChangeLanguage(String langIsoCode)
        {
            // Clearing first matters because GetXMLTranslations adds only ids not yet present, so
            // without it the old language's entries would win over the new ones.
            m_dicTranslations.Clear();
            LoadLanguage(langIsoCode);
        }

        /// <summary>
        /// Reload the translations with the first language defined in the translation file.
        /// </summary>
        public void ChangeLanguage()
        {
            // A null code makes GetXMLTranslations pick the first entry of the languages
            // attribute.
            String lang = null;
            m_dicTranslations.Clear();
            LoadLanguage(lang);
        }

        private void LoadLanguage(String langIsoCode)
        {
            try
            {
                XmlReader reader = null;
                string langFile = Path.Combine(Application.StartupPath, LanguageFileName);
                // A file next to the executable takes precedence over the copy built into the
                // assembly, so the word list can be replaced without rebuilding.
                if (File.Exists(langFile))
                {
                    reader = XmlReader.Create(langFile, new XmlReaderSettings());
                }
                else
                {
                    // The resource name is the file name after a fixed namespace prefix. If no
                    // such resource exists, the null stream makes XmlReader.Create throw, and the
                    // catch below reports it.
                    reader = XmlReader.Create(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ZalleviaRepair." + LanguageFileName));
                }

                // Languages is rebuilt on every load, so codes from an earlier load are dropped.
                Languages = new List<String>();
                GetXMLTranslations(reader, m_dicTranslations, langIsoCode);
            }
            catch (Exception ex)
            {
                // This covers errors opening the file or resource; parse errors are caught inside
                // GetXMLTranslations. Neither is rethrown, so the translator stays usable and
                // GetMessageText returns the id for anything missing.
                MessageBox.Show(ex.Message, "TranslatorInitialisation", MessageBoxButtons.OK);
                AlroVor.ERROR("cTranslator: " + ex.Message);
            }
        }

        /// <summary>
        /// GetMessageText (Similar to Resource manager)
        /// </summary>
        /// <param name="tildeVariable">Text id to translate</param>
        /// <returns>Returns the translated text from id 'tildeVariable'</returns>
        public string GetMessageText(String tildeVariable)
        {
            // Translation available
            if ((m_dicTranslations != null) && m_dicTranslations.ContainsKey(tildeVariable))
            {
                // An entry holds null when its text element lacks the chosen language attribute,
                // and this assertion flags that case.
                AlroVor.ASSERT(m_dicTranslations[tildeVariable] != null, "GetMessageText: KeyValue is null");
                return m_dicTranslations[tildeVariable].ToString();
            }

            // A missing id is not an error: an untranslated control simply shows its design-time
            // text, such as ~ProgressLabel.
            return tildeVariable;	// Return the original text
        }

        /// <summary>
        /// Filled from the languages attribute during a file load; it stays null until the first
        /// such load.
        /// </summary>
        public List<String> Languages { get; set; }

        /// <summary>
        /// The number of ids currently loaded, which is zero when nothing was read.
        /// </summary>
        public int Count { get { return m_dicTranslations.Count; } }

        /// <summary>
        /// Reads with one shared XmlReader, using one recursion level per nested element. Each
        /// level consumes nodes until it meets an end tag and then returns true, and its caller
        /// keeps reading from where that level stopped. languageShortCut is local to each level and
        /// is passed down, so a code chosen at a translation element applies to everything inside
        /// it.
        /// </summary>
        private bool GetXMLTranslations(XmlReader reader, Dictionary<String, String> dicTranslations, String languageShortCut)
        {
            try
            {
                // On the first call the reader sits before any node, so this test only ends a
                // recursive call whose element is self-closing, such as <translation
                // languages="DE,EN"/>, with nothing read.
                if (reader.IsEmptyElement)
                {
                    return false; // Exit function - nothing to read
                }

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // read text
                            if (reader.Name == "text")
                            {
                                String ident = reader.GetAttribute("ident");
                                // Each text element carries its id in the ident attribute and one
                                // attribute per language code, so the chosen code is read as an
                                // attribute name; a missing attribute gives null.
                                String translation = reader.GetAttribute(languageShortCut);

                                AlroVor.ASSERT((!String.IsNullOrEmpty(ident)) && (translation != null), "GetXMLTranslation: Tildetext or translation is null or empty");
                                AlroVor.ASSERT(!dicTranslations.ContainsKey(translation), "Double definition for translation: " + ident);

                                // The first definition of an id wins, and later duplicates are
                                // ignored.
                                if (! dicTranslations.ContainsKey(ident))
                                {
                                    dicTranslations.Add(ident, translation);
                                }
                            }
                            // read worldlist definitions
                            else if (reader.Name == "translation")
                            {
                                // A list such as DE,EN gives DE and EN. Items are not trimmed, so
                                // DE, EN would give a code with a leading space. A missing
                                // attribute makes Split throw, which the catch below reports.
                                String[] languages = reader.GetAttribute("languages").Split(',');
                                if (languages != null)
                                {
                                    Languages.AddRange(languages);
                                }

                                // Without a requested code, the first listed language is used for
                                // this level and every level below it.
                                if (String.IsNullOrEmpty(languageShortCut))
                                {
                                    if (Languages.Count > 0)
                                    {
                                        languageShortCut = Languages[0];
                                    }
                                    else
                                    {
                                        throw new Exception("No wordbooks was defined in translation file.");
                                    }
                                }

                                // Reads the children of the translation element with the chosen
                                // code.
                                GetXMLTranslations(reader, dicTranslations, languageShortCut);
                            }
                            else
                            {
                                // Other elements, such as an enclosing root, are descended into,
                                // so text and translation elements nested inside them are still
                                // found.
                                GetXMLTranslations(reader, dicTranslations, languageShortCut);
                            }

                            break;
                        case XmlNodeType.EndElement:
                            // we have successfully read the translations. Remember code for future process.
                            LanguageCode = languageShortCut;
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse error is shown and logged. Entries added before the error stay in the
                // dictionary, and LanguageCode is cleared.
                MessageBox.Show(ex.Message, "Reading translations", MessageBoxButtons.OK);
                AlroVor.ERROR("GetXMLTranslations: " + ex.Message);

                LanguageCode = null;
                return false;
            }

            // Reached when the reader runs out of nodes before this level meets an end tag, as
            // happens at the outermost level.
            return true;
        }
    }
}
