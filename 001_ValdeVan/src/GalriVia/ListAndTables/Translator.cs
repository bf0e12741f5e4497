using System;
using System.Text.RegularExpressions;


namespace GalriVia.ListAndTables
{
    /// <summary>
    /// Base class for Translator classes - for either project files or fan project files.
    /// </summary>
    public abstract class BaseFluidToolsTranslator : ValdeVan.Common.IContentTranslator
    {
        /// <summary>
        /// Indicates if this translator is ready (i.e. if the translation
        /// file has been loaded).
        /// </summary>
        public bool IsReady { get; protected set; }

        /// <summary>
        /// The currently loaded translation table.
        /// </summary>
        protected SharedResources.LanguageTable m_TranslationTable;

        /// <summary>
        /// The Try Name in PRG file.
        /// </summary>
        protected string m_DkiLanguage;

        /// <summary>
        /// The Try Name in PRG file.
        /// </summary>
        public string DkiLanguage
        {
            get { return m_DkiLanguage; }
        }

        /// <summary>
        /// Specifies the current language specified by the language parameter of the translation table element.
        /// </summary>
        public string CustomLanguage
        {
            get { return m_TranslationTable?.lang; }
        }

        /// <summary>
        /// Load the file containing the translation table (if any).
        /// </summary>
        protected abstract void LoadTranslationTable();

        #region IContentTranslator implementation

        /// <summary>
        /// Returns null when not ready, for a null id, without a table or map, for an unknown id,
        /// or for an entry marked untranslated.
        /// </summary>
        public virtual string ResolveTextId(string textId)
        {
            if (!IsReady)
            {
                return null; // No translator is available
            }

            if (textId == null)
            {
                return null;
            }

            try
            {
                if (m_TranslationTable != null)
                {
                    // Find id "Name" or "Name\t" in table
                    if (m_TranslationTable.map != null && m_TranslationTable.map.ContainsKey(textId))
                    {
                        string translation = m_TranslationTable.map[textId];

                        // In the case when text ids are marked with \t the text is none-translated
                        if (translation != null && translation.EndsWith("\t") && translation == textId + "\t")
                        {
                            return null;
                        }
                        else
                        {
                            return translation;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        // This method is made public to avoid code duplication in the ReferenceWithQuotedTextResolver class
        public virtual string TranslateTildeText(string text)
        {
            // The text within tildes is a single word without spaces;
            // it may be surrounded by brackets, tabs or spaces.
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    // Without a language the text is returned unchanged; exceptions also return
                    // the original text.
                    if (!string.IsNullOrEmpty(m_DkiLanguage))
                    {
                        // The neighbour groups are optional, so a ~word also matches inside text;
                        // one tab, space or bracket on each side is kept around the translated
                        // ~word, e.g. "(~Open)" keeps both brackets.
                        string translation = Regex.Replace(text,
                                                           @"(?<l>[\t \(]{0,1})(?<m>~\w+)(?<r>[\t \)]{0,1})",
                                                           ((m) => m.Groups["l"].Value + SharedResources._f343d_(m.Groups["m"].Value, m_DkiLanguage, false) + m.Groups["r"].Value));

                        return translation;
                    }
                }
            }
            catch (Exception)
            {
            }

            return text;
        }

        /// <summary>
        /// The table lookup wins; a null or empty lookup result falls back to tilde translation of
        /// the same text.
        /// </summary>
        public string Translate(string text)
        {
            string translation = ResolveTextId(text);
            if (!string.IsNullOrEmpty(translation))
            {
                return translation;
            }

            return TranslateTildeText(text);
        }

        /// <summary>
        /// Loads the translation table on demand.
        /// </summary>
        public void LoadTranslationTableNow()
        {
            LoadTranslationTable();
        }

        #endregion

        public override string ToString()
        {
            string s = string.Format("DKI-Lang: '{0}'", m_DkiLanguage ?? "");

            if (m_TranslationTable != null)
            {
                s += string.Format(" Custom-Lang: '{0}' ({1})", m_TranslationTable.lang ?? "null",
                                   m_TranslationTable.file ?? "no file path");
            }
            else
            {
                s += " No translation table";
            }

            return s;
        }
    }

    /// <summary>
    /// Translator class for translating FluidTools circuit content.
    /// </summary>
    public class CircuitContentTranslator : BaseFluidToolsTranslator
    {
        /// <summary>
        /// The parent project of the circuit. May be null.
        /// </summary>
        protected FTProject m_ParentProject;

        /// <summary>
        /// The circuit to perform the translation on.
        /// </summary>
        protected FTCircuit m_Circuit;

        /// <summary>
        /// Constructor specifying the circuit and its parent project.
        /// </summary>
        /// <param name="circuit">The circuit to use.</param>
        /// <param name="parentProject">The parent project of the circuit. May be null.</param>
        public CircuitContentTranslator(FTCircuit circuit, FTProject parentProject)
        {
            m_Circuit = circuit;
            m_ParentProject = parentProject;
            // Both steps swallow their errors; a failed language lookup leaves m_DkiLanguage null,
            // which disables tilde translation.
            LoadTranslationTable();
            DetermineDkiLanguage();
        }

        protected override void LoadTranslationTable()
        {
            try
            {
                // IsReady is reset at the beginning of each call so that
                // a failed load leaves the translator not ready.
                IsReady = false;

                if (m_Circuit != null)
                {
                    SharedResources.LanguageTable table = SharedResources.GetTranslationTable(m_Circuit, m_ParentProject);

                    if (table != null)
                    {
                        // Located Translation Table
                        IsReady = true;
                        m_TranslationTable = table;
                    }
                    else
                    {
                        // Ready without a table: ResolveTextId then always returns null and only
                        // tilde translation applies.
                        if (SharedResources.GetTranslationIdList(m_Circuit, m_ParentProject) != null)
                        {
                            // Table not located but directory exists:
                            IsReady = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void DetermineDkiLanguage()
        {
            try
            {
                if (m_Circuit == null)
                {
                    m_DkiLanguage = SharedResources._f3422_;
                }
                else
                {
                    m_DkiLanguage = m_Circuit._f2efb_(m_ParentProject);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Translator class for translating FluidTools Project element contents.
    /// </summary>
    public class ProjectContentTranslator : BaseFluidToolsTranslator
    {
        protected FTProject m_Project;

        public ProjectContentTranslator(FTProject project)
            : base()
        {
            m_Project = project;

            LoadTranslationTable();

            DetermineDkiLanguage();
        }

        protected override void LoadTranslationTable()
        {
            try
            {
                // IsReady is reset at the beginning of each call so that
                // a failed load leaves the translator not ready.
                IsReady = false;

                if (m_Project != null)
                {
                    // The project's table and language are those of its root tree node.
                    SharedResources.LanguageTable table = SharedResources.GetTranslationTable(m_Project.circuit_tree, m_Project);

                    if (table != null)
                    {
                        // Located Translation Table
                        IsReady = true;
                        m_TranslationTable = table;
                    }
                    else
                    {
                        if (SharedResources.GetTranslationIdList(m_Project.circuit_tree, m_Project) != null)
                        {
                            // Table not located but directory exists:
                            IsReady = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void DetermineDkiLanguage()
        {
            try
            {
                if (m_Project == null)
                {
                    m_DkiLanguage = SharedResources._f3422_;
                }
                else
                {
                    // A project without a tree throws here and is caught, leaving the language null.
                    m_DkiLanguage = m_Project.circuit_tree._f4349_();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
