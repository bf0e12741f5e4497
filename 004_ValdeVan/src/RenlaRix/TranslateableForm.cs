using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace RenlaRix
{
    /// <summary>
    /// Translation supporting form: A Form that does keep track of all its controls, that are populated with a translation tilde, and can provide that information to you via
    /// the <see cref="GetLangXMLExcerpt"/> to put into a language file, that can then be loaded via the <see cref="TranslateForm(Dictionary{string, Dictionary{string, string}}, string)"/> method. That method allows for multiple languages to be held in memory
    /// at once, so one can easily switch languages with the <see cref="TranslateForm(string)"/> method savely accessing the other language. This also means, that each translation is mapped to a specific language
    /// key, so that one can use the <see cref="this[string]"/> accessor to retrieve a translation to a specific language, without displaying that translation. This is useful, if you e.g. want to retrieve a specific translation
    /// to put it into an Errorlog.
    /// This form is very versatile, in addition to the methods already mentioned above, you can access all translated texts via the <see cref="TranslateString(string, string, out string)"/> methods
    /// </summary>
    public class TranslateableForm : Form
    {
        /// <summary>
        /// "Default1" is the key before any language is loaded. TranslateForm(Dictionary) always
        /// picks the first free "DefaultN" key.
        /// </summary>
        public string CurrentLanguageKey { get; private set; } = "Default1";
        private Dictionary<Control, string> controlDic = new Dictionary<Control, string>();
        private Dictionary<ToolStripItem, string> menuItemDic = new Dictionary<ToolStripItem, string>();
        protected Dictionary<string, Dictionary<string, string>> translationDictionary = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// This runs during base construction, so only controls that exist at this point are
        /// registered. Controls added later by derived forms need FillControlDic or
        /// AddContextMenuStrip.
        /// </summary>
        public TranslateableForm() : base()
        {
            InitializeComponent();
            FillControlDic(this);
        }

        /// <summary>
        /// Accessor for a specific translation, depending on the <paramref name="languageKey"/>, that is passed to the method.
        /// Returns <see cref="null"/> on invalid calls
        /// </summary>
        public Dictionary<string, string> this[string languageKey]
        {
            // Null for blank or unknown keys. The setter ignores null or empty keys but accepts a
            // null table, which then reads back as null.
            get
            {
                if (languageKey != null && !string.IsNullOrWhiteSpace(languageKey) && translationDictionary.TryGetValue(languageKey, out Dictionary<string, string> translations))
                {
                    return translations;
                }
                return null;
            }

            set
            {
                if (string.IsNullOrEmpty(languageKey))
                {
                    return;
                }
                translationDictionary[languageKey] = value;
            }
        }

        /// <summary>
        /// Applies the current language to this form again.
        /// Does not affect any other forms, only applies to this one using this translation.
        /// </summary>
        /// <returns>Returns false if there is no language that can be picked for the current language key</returns>
        public bool TranslateForm()
        {
            return TranslateForm(CurrentLanguageKey);
        }

        /// <summary>
        /// Stores the table under a new key and leaves existing languages in place. Example: with
        /// Default1 and Default2 present, the table becomes Default3. Returns null for a null table
        /// or on any exception.
        /// </summary>
        public string TranslateForm(Dictionary<string, string> translationTable)
        {
            try
            {
                if(translationTable == null)
                {
                    return null;
                }

                int i = 1;
                string prefix = "Default";
                while (translationDictionary.ContainsKey(prefix + i.ToString()))
                {
                    i++;
                }

                CurrentLanguageKey = prefix + i.ToString();
                this[CurrentLanguageKey] = translationTable;
                TranslateForm(CurrentLanguageKey);

                return CurrentLanguageKey;
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Sets the language to the one indicated by the languageKey that is passed to it.
        /// </summary>
        /// <returns>Returns false if there is no language that can be picked for that language key</returns>
        public virtual bool TranslateForm(string languageKey)
        {
            try
            {
                if(languageKey == null)
                {
                    return false;
                }

                var translationTable = this[languageKey];
                if (translationTable != null)
                {
                    CurrentLanguageKey = languageKey;
                    foreach (var pair in controlDic)
                    {
                        if (pair.Value != null && translationTable.ContainsKey(pair.Value))
                        {
                            pair.Key.Text = translationTable[pair.Value];
                        }
                    }
                    foreach (var pair in menuItemDic)
                    {
                        if (pair.Value != null && translationTable.ContainsKey(pair.Value))
                        {
                            pair.Key.Text = translationTable[pair.Value];
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Loads translations from a translationDic-Object: Loads the relevant translations specified for that language, using the languageKey
        /// Also assings the passed translationDic-Object as field value.
        /// Notice: this will override all previous translations contained in the instance
        /// </summary>
        public void TranslateForm(Dictionary<string, Dictionary<string, string>> translationDic, string languageKey)
        {
            if (string.IsNullOrWhiteSpace(languageKey) || translationDic == null)
            {
                return;
            }

            // Keeps the caller's dictionary object itself, so later changes made through either
            // side are visible to both.
            translationDictionary = translationDic;

            TranslateForm(languageKey);
        }

        /// <summary>
        /// Expects &lt;text ident="..." DE="..." ENUS="..."/&gt; elements. Every attribute other
        /// than ident becomes a language key. The ident attribute may appear in any position;
        /// elements without it are skipped.
        /// </summary>
        public void TranslateForm(string langXML, string languageKey)
        {
            if (string.IsNullOrWhiteSpace(languageKey) || string.IsNullOrWhiteSpace(langXML))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(langXML);
            }
            catch (Exception)
            {
                // A parse failure returns before the clear, so the previous translations stay
                // loaded.
                return;
            }
            translationDictionary.Clear();
            foreach (var node in doc.SelectNodes("//text"))
            {
                if (node is XmlElement elem)
                {
                    string ident = elem.HasAttribute("ident") ? elem.GetAttribute("ident") : null;
                    if (ident == null)
                    {
                        continue;
                    }
                    foreach (XmlAttribute attr in elem.Attributes)
                    {
                        if (attr.Name == "ident")
                        {
                            ident = attr.Value;
                            continue;
                        }

                        if (!translationDictionary.ContainsKey(attr.Name))
                        {
                            translationDictionary[attr.Name] = new Dictionary<string, string>();
                        }
                        // A later <text> with the same ident overwrites the earlier value for that
                        // language.
                        translationDictionary[attr.Name][ident] = attr.Value;
                    }
                }
            }
            TranslateForm(languageKey);
        }

        /// <summary>
        /// Updates the passed out translation to the current language if the tilde is found inside the object
        /// </summary>
        public bool TranslateString(string tilde, string fallback, out string translation)
        {
            return TranslateString(tilde, CurrentLanguageKey, fallback, out translation);
        }

        public bool TranslateString(string tilde, out string translation)
        {
            return TranslateString(tilde, CurrentLanguageKey, null, out translation);
        }

        /// <summary>
        /// translation starts as fallback, or as the tilde when fallback is null or empty, and it
        /// keeps that value whenever false is returned.
        /// </summary>
        public bool TranslateString(string tilde, string languageKey, string fallback, out string translation)
        {
            if (!string.IsNullOrEmpty(fallback))
            {
                translation = fallback;
            }
            else
            {
                translation = tilde;
            }

            if (languageKey == null || tilde == null)
            {
                return false;
            }

            if (translationDictionary.TryGetValue(languageKey, out Dictionary<string, string> dic))
            {
                bool TranslationRetrieved = dic.TryGetValue(tilde, out var translateResult);
                if (TranslationRetrieved)
                {
                    translation = translateResult;
                }
                return TranslationRetrieved;
            }

            return false;
        }

        /// <summary>
        /// Must run while texts still hold their tildes: once a control is translated, its text no
        /// longer starts with "~" and it would not be registered. Only the top-level items of a
        /// MenuButton menu are collected.
        /// </summary>
        protected virtual void FillControlDic(Control c)
        {
            if (c.Text.StartsWith("~"))
            {
                controlDic[c] = c.Text;
            }

            //buttonMenus (MenuButtons)
            if (c is MenuButton mBtn)
            {
                var cms = mBtn.Menu;
                if (cms != null)
                {
                    foreach (var item in cms.Items)
                    {
                        if (item is ToolStripMenuItem menuItem && menuItem.Text.StartsWith("~"))
                        {
                            menuItemDic[menuItem] = menuItem.Text;
                        }
                    }
                }
            }

            foreach (Control child in c.Controls)
            {
                FillControlDic(child);
            }
        }

        /// <summary>
        /// Registers only top-level items, then applies the current language at once so the new
        /// items show translated text.
        /// </summary>
        protected void AddContextMenuStrip(ContextMenuStrip cms)
        {
            foreach (var item in cms.Items)
            {
                if (item is ToolStripMenuItem menuItems && menuItems.Text.StartsWith("~"))
                {
                    menuItemDic[menuItems] = menuItems.Text;
                }
            }
            TranslateForm();
        }

        public virtual string GetLangXMLExcerpt()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            builder.AppendLine("<fluidtools>");
            //exporting ENUS, ENGB and DE languages by default
            builder.AppendLine("<prog-strings lang-ids=\"ENUS,ENGB,DE\" lang-ids-p=\"ENUS,ENGB,DE\" lang-ids-s=\"ENUS,ENGB,DE\" lang-ids-fs=\"ENUS,ENGB,DE\">");
            // The tildes are sorted so that repeated exports list them in the same order. Each one
            // gets an empty DE, ENUS and ENGB value from langEntry.
            var tildes = GetLangXMLExcerptInternal();
            if (tildes != null && tildes.Count > 0)
            {
                string[] results = new string[tildes.Count];
                tildes.CopyTo(results);
                List<string> sorted = new List<string>(results);
                sorted.Sort();
                foreach (var tilde in sorted)
                {
                    builder.AppendLine(string.Format(langEntry, tilde));
                }
            }
            builder.AppendLine("</prog-strings>");
            builder.Append("</fluidtools>");

            return builder.ToString();
        }

        /// <summary>
        /// Returns all Tildes this form shows
        /// </summary>
        /// <returns></returns>
        internal virtual HashSet<string> GetLangXMLExcerptInternal()
        {
            HashSet<string> tildes = new HashSet<string>();
            foreach(var pair in controlDic)
            {
                if(!tildes.Contains(pair.Value))
                {
                    tildes.Add(pair.Value);
                }
            }
            foreach (var pair in menuItemDic)
            {
                if (!tildes.Contains(pair.Value))
                {
                    tildes.Add(pair.Value);
                }
            }
            return tildes;
        }

        /// <summary>
        /// AutoSize is turned on first so each Width fits its text. All buttons then take the
        /// widest width. Example: widths 75, 90 and 0 give 90 for all. If no width is positive, the
        /// buttons are left auto-sized.
        /// </summary>
        public static void SizeButtonsEqually(params Button[] buttons)
        {
            foreach (var item in buttons)
            {
                item.AutoSize = true;
            }
            int maxWidth = int.MinValue;
            foreach (var item in buttons)
            {
                if (item.Width > 0 && item.Width > maxWidth)
                {
                    maxWidth = item.Width;
                }
            }
            if (maxWidth > 0)
            {
                foreach (var item in buttons)
                {
                    item.AutoSize = false;
                    item.Width = maxWidth;
                }
            }
        }
        #region Form setup
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Text = "TranslateableForm";
		}
		#endregion
        /// <summary>
        /// ident comes first so that TranslateForm(string, string) can read the exported file back.
        /// </summary>
        private static string langEntry = "<text ident=\"{0}\"\r\nDE=\"\"\r\nENUS=\"\"\r\nENGB=\"\"\r\n/>";
        /// <summary>
        /// the container used for subcomponents of this form
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }

}
