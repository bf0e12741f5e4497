/*
 * Saves option values under a key below HKEY_CURRENT_USER, using the value names the settings
 * reader looks for. SaveValuesFrom opens or creates the root key and keeps it in m_OutputRootNode
 * while each option's Accept calls back the Visit overload for its type. It then disposes the key
 * and clears the field. Every Visit returns early while that field is null, so writing happens
 * only during a SaveValuesFrom call. Scalars become single values and composites become several
 * suffixed values. Lists and dictionaries are rewritten as a freshly created subkey named after
 * the option's ident, with entries numbered from one.
 */
using System;

using Microsoft.Win32;

using ValdeVan.FluidTools.Config.Base.Options;


namespace ValdeVan.FluidTools.Config.Base.IO
{
    public class RegistrySettingsWriter : RegistrySettingsIOBase,
        IOptionTypeWriterVisitor,
        IStringOptionVisitor<DoubleOption>,
        IOptionVisitor<MeasureOption>,
        IOptionVisitor<PointOption>,
        IOptionVisitor<SizeOption>,
        IOptionVisitor<RectangleOption>,
        IOptionVisitor<WindowStateListOption>,
        IOptionVisitor<ComponentLibraryStateListOption>,
        IOptionVisitor<DatabaseStateListOption>,
        IOptionVisitor<TranslationTableStateListOption>,
        IOptionVisitor<StringDictionaryOption>
    {
        public bool WriteCreatorInformations
        {
            get; set;
        }

        /// <summary>
        /// Root path relative to HKEY_CURRENT_USER. A null or empty path makes SaveValuesFrom
        /// return false without writing anything.
        /// </summary>
        protected string m_RegistryPathWithinHKCU;

        /// <summary>
        /// The open root key, which every Visit method writes through. It is non-null only while
        /// SaveValuesFrom runs.
        /// </summary>
        protected RegistryKey m_OutputRootNode;

        protected internal RegistrySettingsWriter(string registryPathWithinHKCU)
        {
            m_RegistryPathWithinHKCU = registryPathWithinHKCU;
        }

        public string AppName
        {
            get; set;
        }

        /// <summary>
        /// The tool comment of a data file; the registry holds no comment, so it is not written.
        /// </summary>
        public string ToolCommentInDataFile { get; set; }

        public string CreatorVersion
        {
            get; set;
        }

        /// <summary>
        /// Reads and writes CreatorVersion, so both names share one stored value.
        /// </summary>
        public string _f1a2e_ { get { return CreatorVersion; } set { CreatorVersion = value; } }

        public bool SaveOnlyOptionsWithoutDefaultValue
        {
            get; set;
        }


        /// <summary>
        /// Returns true once every option has been visited. Failures inside a single Visit are
        /// swallowed there and do not change the result. A failure to open the key, or an exception
        /// outside the visitors, returns false. The finally block clears the field after the using
        /// block has disposed the key, so a later Visit returns early instead of using the disposed
        /// key.
        /// </summary>
        public virtual bool SaveValuesFrom(System.Collections.Generic.IEnumerable<IOption> options)
        {
            try
            {
                if (String.IsNullOrEmpty(m_RegistryPathWithinHKCU))
                    return false;

                // CreateSubKey opens the key if it exists and otherwise creates the whole path,
                // with write access to its subtree.
                using (m_OutputRootNode = Registry.CurrentUser.CreateSubKey(m_RegistryPathWithinHKCU, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    foreach (IOption option in options)
                        option.Accept(this);
                }

                return true;
            }
            catch (Exception)
            { }
            finally
            {
                m_OutputRootNode = null;
            }

            return false;
        }

        public virtual void Visit<T>(GenericOption<T> option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // Stores the text from GetValue as a string value, which the reader passes back to
                // SetNewValue as it stands.
                m_OutputRootNode.SetValue(option.Ident, option.GetValue(), RegistryValueKind.String);
            }
            catch (Exception)
            { }
        }


        public virtual void Visit<T>(ConstrainedGenericOption<T> option) where T : IComparable<T>
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                m_OutputRootNode.SetValue(option.Ident, option.GetValue(), RegistryValueKind.String);
            }
            catch (Exception)
            { }
        }




        /// <summary>
        /// Stored as a DWord. SetValue converts the value to a 32-bit int; if it cannot, it throws
        /// and this option is skipped.
        /// </summary>
        public virtual void Visit(IntegerOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                m_OutputRootNode.SetValue(option.Ident, option.GetValue(), RegistryValueKind.DWord);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Doubles are kept as string values, so the stored text is exactly what GetValue gives,
        /// with no DWord conversion.
        /// </summary>
        public virtual void Visit(DoubleOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                m_OutputRootNode.SetValue(option.Ident, option.GetValue(), RegistryValueKind.String);
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(MeasureOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // The number is formatted with the invariant culture, so 2.5 is stored as "2.5"
                // under any regional setting. The unit goes into a separate value, and the reader
                // applies the two independently.
                m_OutputRootNode.SetValue(option.Ident + ValuePostfix, option.Value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.String);
                m_OutputRootNode.SetValue(option.Ident + UnitPostfix, option.Value.Unit, RegistryValueKind.String);
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(PointOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // Coordinates are formatted as invariant text and stored with DWord kind, so
                // SetValue converts them back to ints. The reader then reads the ints and rebuilds
                // "X,Y".
                m_OutputRootNode.SetValue(option.Ident + PointXPostfix, option.Value.X.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
                m_OutputRootNode.SetValue(option.Ident + PointYPostfix, option.Value.Y.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(SizeOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // Uses the same scheme as points, under the Width and Height suffixes.
                m_OutputRootNode.SetValue(option.Ident + SizeWidthPostfix, option.Value.Width.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
                m_OutputRootNode.SetValue(option.Ident + SizeHeigntPostfix, option.Value.Height.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(RectangleOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // A rectangle uses the point and size suffixes under its own ident, giving four
                // DWord values in all.
                m_OutputRootNode.SetValue(option.Ident + PointXPostfix, option.Value.X.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
                m_OutputRootNode.SetValue(option.Ident + PointYPostfix, option.Value.Y.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
                m_OutputRootNode.SetValue(option.Ident + SizeWidthPostfix, option.Value.Width.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
                m_OutputRootNode.SetValue(option.Ident + SizeHeigntPostfix, option.Value.Height.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.DWord);
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(WindowStateListOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // Deleting the old subtree first keeps stale entries out. With three windows saved
                // before and two now, Window3 would otherwise survive and be read back as a third
                // window.
                if (m_OutputRootNode.OpenSubKey(option.Ident) != null)
                    m_OutputRootNode.DeleteSubKeyTree(option.Ident);

                RegistryKey valueListNode = m_OutputRootNode.CreateSubKey(option.Ident);

                for (int i = 0; i < option.Value.Count; i++)
                {
                    WindowState windowState = option.Value[i];

                    string objIdent = WindowStatePrefix + (i + 1).ToString();

                    // Entries are numbered from one, matching the reader's WindowStatePrefix plus
                    // i + 1.
                    valueListNode.SetValue(objIdent, windowState.FileName);

                    // Int parts go through SetValue(string, object), which stores an int as a
                    // DWord, matching the reader's int casts.
                    valueListNode.SetValue(objIdent + PointXPostfix, windowState.Location.X);
                    valueListNode.SetValue(objIdent + PointYPostfix, windowState.Location.Y);
                    valueListNode.SetValue(objIdent + SizeWidthPostfix, windowState.Size.Width);
                    valueListNode.SetValue(objIdent + SizeHeigntPostfix, windowState.Size.Height);
                    valueListNode.SetValue(objIdent + ScrollXPostfix, windowState.ScrollPosition.X);
                    valueListNode.SetValue(objIdent + ScrollYPostfix, windowState.ScrollPosition.Y);
                    // Booleans are stored as the strings "True" or "False", which the reader
                    // parses with bool.TryParse.
                    valueListNode.SetValue(objIdent + MinimizedPostfix, windowState.Minimized);
                    valueListNode.SetValue(objIdent + MaximizedPostfix, windowState.Maximized);
                    valueListNode.SetValue(objIdent + ZoomPostfix, windowState.Zoom);
                    valueListNode.SetValue(objIdent + ShowIndexPostfix, windowState.ShowIndex);
                }
            }
            catch (Exception)
            { }
        }


        public virtual void Visit(ComponentLibraryStateListOption option)
        {
            // The null check here sits inside the try, unlike in the other visitors, but the
            // effect is the same early return.
            try
            {
                if (m_OutputRootNode == null)
                    return;

                if (m_OutputRootNode.OpenSubKey(option.Ident) != null)
                    m_OutputRootNode.DeleteSubKeyTree(option.Ident);

                RegistryKey stateListNode = m_OutputRootNode.CreateSubKey(option.Ident);

                for (int i = 0; i < option.Value.Count; i++)
                {
                    ComponentLibraryState clState = option.Value[i];

                    string objIdent = Tab(i);

                    // Each state gets its own subkey, Tab1, Tab2 and so on, because it carries a
                    // variable number of folder values beside its file name.
                    RegistryKey stateNode = stateListNode.CreateSubKey(objIdent);

                    // A null file name is stored as an empty string, since SetValue does not
                    // accept a null value.
                    stateNode.SetValue(FileName, clState.FileName ?? "");

                    if (clState.Filter != null)
                    {
                        // A separate counter keeps folder numbers contiguous when empty entries
                        // are skipped. A filter of "a", "" and "b" gives ExpandedFolder1 = "a" and
                        // ExpandedFolder2 = "b".
                        int numberOfFolders = 0;
                        foreach (var folder in clState.Filter)
                        {
                            if (String.IsNullOrEmpty(folder))
                                continue;

                            stateNode.SetValue(ExpandedFolder(numberOfFolders), folder.ToString());
                            ++numberOfFolders;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(DatabaseStateListOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // Old entries are removed first, so a shorter list leaves no higher-numbered
                // values behind.
                if (m_OutputRootNode.OpenSubKey(option.Ident) != null)
                    m_OutputRootNode.DeleteSubKeyTree(option.Ident);

                RegistryKey valueListNode = m_OutputRootNode.CreateSubKey(option.Ident);

                for (int i = 0; i < option.Value.Count; i++)
                {
                    DatabaseState dbState = option.Value[i];

                    // Only the file name is stored, under Database1, Database2 and so on.
                    string objIdent = DatabaseStatePrefix + (i + 1).ToString();

                    valueListNode.SetValue(objIdent, dbState.FileName);
                }
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(TranslationTableStateListOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                if (m_OutputRootNode.OpenSubKey(option.Ident) != null)
                    m_OutputRootNode.DeleteSubKeyTree(option.Ident);

                RegistryKey valueListNode = m_OutputRootNode.CreateSubKey(option.Ident);

                for (int i = 0; i < option.Value.Count; i++)
                {
                    TranslationTableState tableState = option.Value[i];

                    // Writes numbered TransTable values, with the same layout as the database
                    // list.
                    string objIdent = TranslationTableStatePrefix + (i + 1).ToString();

                    valueListNode.SetValue(objIdent, tableState.FileName);
                }
            }
            catch (Exception)
            { }
        }

        public void Visit(StringDictionaryOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                if (m_OutputRootNode.OpenSubKey(option.Ident) != null)
                    m_OutputRootNode.DeleteSubKeyTree(option.Ident);

                RegistryKey valueListNode = m_OutputRootNode.CreateSubKey(option.Ident);

                // Pairs are numbered from 1 in enumeration order, so the first pair goes to "1Key"
                // and "1Value". The reader rebuilds the dictionary from these names.
                int i = 1;
                foreach (var item in option.Value)
                {
                    String objIdent = String.Format("{0}{1}", i, KeyPostfix);
                    String valIdent = String.Format("{0}{1}", i, ValuePostfix);

                    valueListNode.SetValue(objIdent, item.Key);
                    valueListNode.SetValue(valIdent, item.Value);

                    ++i;
                }
            }
            catch (Exception)
            { }
        }

        public virtual void Visit(PathOption option)
        {
            if (m_OutputRootNode == null)
                return;

            try
            {
                // Saves the path through the GetValue overload that takes "Variable", not the
                // parameterless one used by the other visitors.
                m_OutputRootNode.SetValue(option.Ident, option.GetValue("Variable"), RegistryValueKind.String);
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// Deletes a subkey below the root key. Any failure, such as a missing subkey or no open
        /// root key, is ignored.
        /// </summary>
        protected virtual void TryDeleteSubKeyTree(string subKey)
        {
            try
            {
                m_OutputRootNode.DeleteSubKeyTree(subKey);
            }
            catch (Exception)
            { }
        }
    }
}
