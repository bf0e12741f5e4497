/*
 * Loads option values from a key below HKEY_CURRENT_USER by visiting each option in a collection.
 * LoadValuesInto calls Accept on every option, and the option calls back the Visit overload for
 * its own type. Scalar options are read through GetRegistryValue, which reopens the root key for
 * each lookup. Composite options are rebuilt from several suffixed values into one comma-joined
 * string handed to SetNewValue. List and dictionary options are read from a subkey named after the
 * option's ident, with entries numbered from one. Each Visit swallows its own exceptions, so a
 * missing value leaves the option as it was, except that lists and dictionaries are emptied first.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;

using ValdeVan.FluidTools.Config.Base.Options;


namespace ValdeVan.FluidTools.Config.Base.IO
{
	public class RegistrySettingsReader : RegistrySettingsIOBase  ,
	    IOptionTypeVisitor,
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
		/// <summary>
		/// Path of the root key relative to HKEY_CURRENT_USER. A null or empty path makes
		/// LoadValuesInto return false without visiting any option.
		/// </summary>
		protected string							m_RegistryPathWithinHKCU;


		protected internal RegistrySettingsReader(string registryPathWithinHKCU)
		{
			m_RegistryPathWithinHKCU = registryPathWithinHKCU;
		}

		public string AppName
		{
		    get; set;
		}

		/// <summary>
		/// Returns true once every option has been visited. Each Visit catches its own exceptions,
		/// so false comes only from an empty path or from an exception raised outside those
		/// handlers, such as during enumeration.
		/// </summary>
		public virtual bool LoadValuesInto(OptionsCollection options)
		{
			try
			{
                if (String.IsNullOrEmpty(m_RegistryPathWithinHKCU))
					return false;

				foreach (IOption option in options)
					option.Accept(this);
                
				return true;
			}
			catch(Exception)
			{}
			
			return false;
		}

		/// <summary>
		/// Joins the root path and the subkey with exactly one backslash, so "A\B" and "Windows"
		/// give "A\B\Windows", and opens the result for reading. It returns null when the key does
		/// not exist, and the list visitors then leave their list empty.
		/// </summary>
		protected virtual RegistryKey OpenSubKeyForReading(string registryPathWithinHKCU, string subKey)
		{
            string path = registryPathWithinHKCU;
                        if (!path.EndsWith(@"\"))
				path += @"\";
			path += subKey;

			return Registry.CurrentUser.OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree);
		}
		/// <summary>
		/// Looks a value up under the root key given to the constructor.
		/// </summary>
		protected virtual object GetRegistryValue(string name)
		{
            return GetRegistryValue(m_RegistryPathWithinHKCU, name);
		}
        /// <summary>
        /// Opens the key, reads one value and disposes the key on every call, so reading four
        /// values opens the key four times. A missing key, a missing value or any exception gives
        /// null, which callers treat as "not stored".
        /// </summary>
        public virtual object GetRegistryValue(string registryPathWithinHKCU, string name)
        {
            try
            {
                using (RegistryKey root = Registry.CurrentUser.OpenSubKey(registryPathWithinHKCU))
                {
                    if (root != null)
                    {
                        object value = root.GetValue(name);

                        return value;
                    }
                }
            }
            catch (Exception)
            { }

            return null;
        }


    /// <summary>
    /// Passes the text form of the stored value to SetNewValue, so an int stored as a DWord arrives
    /// as its decimal string: 42 becomes "42". When nothing is stored, the option keeps its current
    /// value.
    /// </summary>
    public virtual void Visit<T>(GenericOption<T> option)
    {
      try
      {
        object value = GetRegistryValue(option.Ident);

        if (value != null)
          option.SetNewValue(value.ToString());
      }
      catch (Exception)
      { }
    }

	    /// <summary>
	    /// Reuses the unconstrained overload by casting. The cast selects
	    /// Visit&lt;T&gt;(GenericOption&lt;T&gt;), so this method does not call itself.
	    /// </summary>
	    public virtual void Visit<T>(ConstrainedGenericOption<T> option) where T : IComparable<T>
	    {
	        Visit((GenericOption<T>)option);
	    }

		/// <summary>
		/// The unit and the number are separate values and are applied independently, unit first.
		/// Either one may be missing, and the other is still applied.
		/// </summary>
		public virtual void Visit(MeasureOption option)
		{
			try
			{
				object objUnit = GetRegistryValue(option.Ident + UnitPostfix);
				if (objUnit != null)
					option.SetNewValue(objUnit.ToString());

				object objValue = GetRegistryValue(option.Ident + ValuePostfix);
				if (objValue != null)
					option.SetNewValue(objValue.ToString());
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Applies only when both coordinates exist, as "X,Y": 10 and 20 give "10,20". A single
		/// coordinate on its own is ignored.
		/// </summary>
		public virtual void Visit(PointOption option)
		{
			try
			{
				object objX = GetRegistryValue(option.Ident + PointXPostfix);
				object objY = GetRegistryValue(option.Ident + PointYPostfix);

				if (objX != null && objY != null)
					option.SetNewValue(objX.ToString() + "," + objY.ToString());
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Works like the point case: width 800 and height 600 give "800,600", and both values must
		/// be present.
		/// </summary>
		public virtual void Visit(SizeOption option)
		{
			try
			{
				object objWidth  = GetRegistryValue(option.Ident + SizeWidthPostfix);
				object objHeight = GetRegistryValue(option.Ident + SizeHeigntPostfix);

				if (objWidth != null && objHeight != null)
					option.SetNewValue(objWidth.ToString() + "," + objHeight.ToString());
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Uses the point and size suffixes under one ident and needs all four values, for example
		/// "0,0,800,600". If any value is missing, the option is not changed.
		/// </summary>
		public virtual void Visit(RectangleOption option)
		{
			try
			{
				object objX = GetRegistryValue(option.Ident + PointXPostfix);
				object objY = GetRegistryValue(option.Ident + PointYPostfix);
				object objWidth  = GetRegistryValue(option.Ident + SizeWidthPostfix);
				object objHeight = GetRegistryValue(option.Ident + SizeHeigntPostfix);

				if (objX != null && objY != null && objWidth != null && objHeight != null)
					option.SetNewValue(objX.ToString() + "," + objY.ToString() + "," + objWidth.ToString() + "," + objHeight.ToString());
			}
			catch(Exception)
			{}
		}

        /// <summary>
        /// Rebuilds the list from numbered values Window1, Window2 and so on. Each has suffixed
        /// companion values for location, size, scroll position, state flags, zoom and index.
        /// </summary>
        public virtual void Visit(WindowStateListOption option)
        {
            try
            {
                // The list is emptied before reading. If the subkey is missing, the list ends up
                // empty rather than null or holding old entries.
                if (option.Value == null)
                    option.Value = new List<WindowState>();
                else
                    option.Value.Clear();

                using (RegistryKey windowStates = OpenSubKeyForReading(m_RegistryPathWithinHKCU, option.Ident))
                {
                    if (windowStates == null)
                        return;

                    // ValueCount only bounds the search. Each window written by the settings
                    // writer takes eleven values, so with two windows the loop tries Window1 to
                    // Window22. It skips every index whose file name value is missing.
                    for (int i = 0; i < windowStates.ValueCount; i++)
                    {
                        WindowState windowState = new WindowState();

                        string objIdent = WindowStatePrefix + (i + 1).ToString();

                        object objFileName = windowStates.GetValue(objIdent);
                        // A window is added only if its file name value exists. Its other parts
                        // are optional and keep the defaults of a new WindowState when absent.
                        if (objFileName != null)
                        {
                            windowState.FileName = objFileName.ToString();

                            object objX = windowStates.GetValue(objIdent + PointXPostfix);
                            object objY = windowStates.GetValue(objIdent + PointYPostfix);

                            // The int casts expect DWord values, which is how the writer stores
                            // ints. A value of another kind throws, ending the whole read but
                            // keeping the windows already added.
                            if (objX != null && objY != null)
                                windowState.Location = new System.Drawing.Point((int)objX, (int)objY);


                            object objWidth = windowStates.GetValue(objIdent + SizeWidthPostfix);
                            object objHeight = windowStates.GetValue(objIdent + SizeHeigntPostfix);

                            if (objWidth != null && objHeight != null)
                                windowState.Size = new System.Drawing.Size((int)objWidth, (int)objHeight);


                            object objScrollX = windowStates.GetValue(objIdent + ScrollXPostfix);
                            object objScrollY = windowStates.GetValue(objIdent + ScrollYPostfix);

                            if (objScrollX != null && objScrollY != null)
                                windowState.ScrollPosition = new System.Drawing.Point((int)objScrollX, (int)objScrollY);

                            object objMinimized = windowStates.GetValue(objIdent + MinimizedPostfix);
                            bool minimized;
                            // The writer stores booleans as the strings "True" and "False", so
                            // they are parsed rather than cast. A value that fails to parse leaves
                            // the flag at its default.
                            if ((objMinimized != null) && bool.TryParse(objMinimized.ToString(), out minimized))
                                windowState.Minimized = minimized;

                            object objMaximized = windowStates.GetValue(objIdent + MaximizedPostfix);
                            bool maximized;
                            if ((objMaximized != null) && bool.TryParse(objMaximized.ToString(), out maximized))
                                windowState.Maximized = maximized;

                            object objZoom = windowStates.GetValue(objIdent + ZoomPostfix);
                            if (objZoom != null)
                                windowState.Zoom = (int)objZoom;

                            object objShowIndex = windowStates.GetValue(objIdent + ShowIndexPostfix);
                            if (objShowIndex != null)
                                windowState.ShowIndex = (int)objShowIndex;

                            option.Value.Add(windowState);
                        }
                    }
                }

            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Each library state lives in its own subkey, Tab1, Tab2 and so on. The subkey holds a
        /// FileName value plus numbered ExpandedFolder values, which are collected into Filter.
        /// </summary>
        public virtual void Visit(ComponentLibraryStateListOption option)
        {
            try
            {
                if (option.Value == null)
                    option.Value = new List<ComponentLibraryState>();
                else
                    option.Value.Clear();

                using (RegistryKey windowStates = OpenSubKeyForReading(m_RegistryPathWithinHKCU, option.Ident))
                {
                    if (windowStates == null)
                        return;

                    // Opens Tab1 up to TabN, where N is the number of subkeys under the option's
                    // key.
                    for (int i = 0; i < windowStates.SubKeyCount; i++)
                    {
                        ComponentLibraryState clState = new ComponentLibraryState();

                        string objIdent = Tab(i);

                        using (RegistryKey objSubKey = windowStates.OpenSubKey(objIdent, RegistryKeyPermissionCheck.ReadSubTree))
                        {
                            object objFileName = objSubKey.GetValue(FileName);
                            if (objFileName != null)
                            {
                                clState.FileName = objFileName.ToString();
                            }

                            // ValueCount includes the FileName value, so the loop tries one index
                            // more than there are folders. Two folders give three values, and
                            // ExpandedFolder3 is simply not found.
                            for (int j = 0; j < objSubKey.ValueCount; j++)
                            {
                                object o = objSubKey.GetValue(ExpandedFolder(j));
                                if (o != null)
                                {
                                    clState.Filter.Add(o.ToString());
                                }
                            }

                            option.Value.Add(clState);
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Database entries are plain numbered values Database1, Database2 and so on, each holding
        /// only a file name. Indices with no value are skipped.
        /// </summary>
        public virtual void Visit(DatabaseStateListOption option)
        {
            try
            {
                if (option.Value == null)
                    option.Value = new List<DatabaseState>();
                else
                    option.Value.Clear();

                using (RegistryKey dbStates = OpenSubKeyForReading(m_RegistryPathWithinHKCU, option.Ident))
                {
                    if (dbStates == null)
                        return;

                    // Each entry takes one value, so ValueCount equals the number of entries the
                    // writer stored.
                    for (int i = 0; i < dbStates.ValueCount; i++)
                    {
                        DatabaseState dbState = new DatabaseState();

                        string objIdent = DatabaseStatePrefix + (i + 1).ToString();

                        object objFileName = dbStates.GetValue(objIdent);
                        if (objFileName != null)
                        {
                            dbState.FileName = objFileName.ToString();
                            option.Value.Add(dbState);
                        }

                    }
                }

            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Reads numbered TransTable values with the same layout and rules as the database list.
        /// </summary>
        public virtual void Visit(TranslationTableStateListOption option)
        {
            try
            {
                if (option.Value == null)
                    option.Value = new List<TranslationTableState>();
                else
                    option.Value.Clear();

                using (RegistryKey tableStates = OpenSubKeyForReading(m_RegistryPathWithinHKCU, option.Ident))
                {
                    if (tableStates == null)
                        return;

                    for (int i = 0; i < tableStates.ValueCount; i++)
                    {
                        TranslationTableState tableState = new TranslationTableState();

                        string objIdent = TranslationTableStatePrefix + (i + 1).ToString();

                        object objFileName = tableStates.GetValue(objIdent);
                        if (objFileName != null)
                        {
                            tableState.FileName = objFileName.ToString();
                            option.Value.Add(tableState);
                        }

                    }
                }

            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Pairs are stored as the values "1Key"/"1Value", "2Key"/"2Value" and so on. Each pair
        /// takes two values, so the loop bound is twice the pair count and the extra indices find
        /// nothing.
        /// </summary>
        public void Visit(StringDictionaryOption option)
        {
            try
            {
                if (option.Value == null)
                    option.Value = new Dictionary<string, string>();
                else
                    option.Value.Clear();

                using (RegistryKey dictionaryItems = OpenSubKeyForReading(m_RegistryPathWithinHKCU, option.Ident))
                {
                    if (dictionaryItems == null)
                        return;

                    for (int i = 0; i < dictionaryItems.ValueCount; i++)
                    {
                        String objIdent = String.Format("{0}{1}", i + 1, KeyPostfix);
                        String valIdent = String.Format("{0}{1}", i + 1, ValuePostfix);

                        object objKey = dictionaryItems.GetValue(objIdent);
                        if (objKey != null)
                        {
                            object objVal = dictionaryItems.GetValue(valIdent);
                            // A pair needs both halves. An empty key is dropped, and for a
                            // repeated key the first pair read wins, so Add never receives a
                            // duplicate.
                            if (objVal != null)
                            {
                                // The casts expect string values. A value of any other kind throws
                                // and stops the read, keeping the pairs added so far.
                                string key = (string)objKey;
                                if(!String.IsNullOrEmpty(key))
                                 if(!option.Value.ContainsKey(key))
                                    option.Value.Add(key, (string)objVal);
                            }
                        }
                    }
                }

            }
            catch (Exception)
            { }
        }
	}
}
