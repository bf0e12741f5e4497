using ValdeVan.Common.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// Keyed, enumerable set of options. Every member swallows exceptions and reports failure by
    /// returning false, an empty option or doing nothing, so callers never see a throw.
    /// </summary>
    public class OptionsCollection : IEnumerable<IOption>
    {
        /// <summary>
        /// Keyed by option ident with ordinal, case-sensitive comparison. A later option with the
        /// same ident replaces the earlier one.
        /// </summary>
        private Dictionary<string, IOption> _options = new Dictionary<string, IOption>();

        #region Construction
        /// <summary>
        /// Default constructor. Constructs an empty options collection.
        /// </summary>
        public OptionsCollection()
        {
        }

        /// <summary>
        /// Constructs an initialized options collection.
        /// </summary>
        public OptionsCollection(IEnumerable<IOption> options)
        {
            // A failure partway leaves the options added so far in place. Null items and items
            // with an empty ident are skipped by Add.
            try
            {
                if (options != null)
                {
                    foreach (IOption option in options)
                    {
                        Add(option);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy"></param>
        protected OptionsCollection(OptionsCollection copy)
        {
            // Deep copy: each option is cloned through CreateCopy, so editing the copy leaves this
            // collection unchanged.
            if(copy._options != null)
            {
                foreach(var currentCopy in copy._options)
                {
                    _options.Add(currentCopy.Key, currentCopy.Value.CreateCopy());
                }
            }
        }
        #endregion
        #region Public functions
        /// <summary>
        /// Creates a copy of the collection.
        /// </summary>
        /// <returns>Clone of the options collection.</returns>
        public virtual OptionsCollection CreateCopy()
        {
            return new OptionsCollection(this);
        }

        /// <summary>
        /// Compares this options collection with another.
        /// </summary>
        /// <param name="other">The other collection to compare this collection to.</param>
        /// <returns>True if both collections are equal, otherwise false.</returns>
        public virtual bool IsEqualTo(OptionsCollection other)
        {
            try
            {
                if(other == null)
                {
                    return false;
                }
                if(object.ReferenceEquals(other, this))
                {
                    return true;
                }
                // The count check together with the per-ident lookup makes the comparison
                // order-independent. An ident missing here yields the empty option, which is
                // expected to compare unequal.
                if(Count != other.Count)
                {
                    return false;
                }
                // Iterate over any options in other and compare them to any present option.
                foreach(var otherOption in other)
                {
                    if(!otherOption.IsEqualTo(this[otherOption.Ident]))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Loads an option definition file.
        /// </summary>
        /// <param name="fileName">Definition file path.</param>
        public bool LoadDefinition(string fileName, UnitConverterCollection unitConverterCollection)
        {
            try
            {
                using(var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Call the LoadDefinition stream overload.
                    return LoadDefinition(fileStream, unitConverterCollection);
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Loads an option definition file.
        /// </summary>
        /// <param name="stream">Definition file stream.</param>
        public bool LoadDefinition(Stream stream, UnitConverterCollection unitConverterCollection)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                bool additionalInfo;
                // Load here is the two-argument extension from the imported namespaces, not
                // XmlDocument.Load. It reports failure by its return value, and the extra out flag
                // is ignored.
                if(!doc.Load(stream, out additionalInfo))
                {
                    return false;
                }
                else
                {
                    // The XmlDocument overload is private, so the file and stream overloads are
                    // the only public ways in.
                    return LoadDefinition(doc, unitConverterCollection);
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Loads an option productformation file.
        /// </summary>
        /// <param name="fileName">Productformation file path.</param>
        public bool LoadProductformation(string fileName)
        {
            try
            {
                using(var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Call the LoadProductformation stream overload.
                    return LoadProductformation(fileStream);
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Loads an option productformation file.
        /// </summary>
        /// <param name="stream">Productformation file stream.</param>
        public bool LoadProductformation(Stream stream)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                bool additionalInfo;
                // Saveable flags are applied before product defaults. A failure in the first step
                // skips the defaults entirely.
                if(!doc.Load(stream, out additionalInfo))
                {
                    return false;
                }
                if(!LoadSaveableInformation(doc))
                {
                    return false;
                }
                if(!LoadProductSpecificDefaultValues(doc))
                {
                    return false;
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Loads option values from an settings reader.
        /// </summary>
        /// <param name="settingsReader"></param>
        /// <returns>True if no errors occured otherwise false.</returns>
        public bool LoadValues(Base.IO.IOptionsReader settingsReader)
        {
            if (settingsReader == null)
            {
                return false;
            }
            try
            {
                // The reader pushes values into this collection itself, so options it does not
                // know keep their current values.
                return settingsReader.LoadValuesInto(this);
            }
            catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Saves the option values via an settings writer.
        /// </summary>
        /// <param name="settingsWriter"></param>
        /// <returns>True if no errors occured otherwise false.</returns>
        public bool SaveValues(Base.IO.IOptionsWriter settingsWriter, bool saveOnlyOptionsWithoutDefaultValue)
        {
            if (settingsWriter == null)
            {
                return false;
            }
            try
            {
                // The writer is told about the filter as well, because it may need the flag while
                // writing.
                settingsWriter.SaveOnlyOptionsWithoutDefaultValue = saveOnlyOptionsWithoutDefaultValue;
                IEnumerable<IOption> iterator = new OptionsEnumeration(this);
                if(saveOnlyOptionsWithoutDefaultValue)
                {
                    // Wraps the full enumeration so that only options whose value differs from the
                    // default are passed to the writer.
                    iterator = new OptionsWithoutDefaultValueEnumeration(iterator);
                }
                return settingsWriter.SaveValuesFrom(iterator);
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Saves the option values via an settings writer. Every option in the collection will be saved.
        /// </summary>
        /// <param name="settingsWriter"></param>
        /// <returns>True if no errors occured otherwise false.</returns>
        public bool SaveValues(Base.IO.IOptionsWriter settingsWriter)
        {
            return SaveValues(settingsWriter, false);
        }

        /// <summary>
        /// Applies the new option values of 3rd party collection with new values.
        /// </summary>
        /// <param name="collectionWithNewValues">The collection with new values.</param>
        public void ApplyNewValues(OptionsCollection collectionWithNewValues)
        {
            try
            {
                // An empty target has nothing to update, because no options are added here.
                if(_options == null || _options.Count == 0)
                {
                    return;
                }
                if(collectionWithNewValues == null || collectionWithNewValues.Count == 0)
                {
                    return;
                }
                foreach(var newValue in collectionWithNewValues)
                {
                    // An unknown ident resolves to the shared empty option (or to a container by
                    // dotted prefix), so the value is written there rather than added.
                    IOption option = this[newValue.Ident];
                    // The value goes through its invariant string form and is parsed back by the
                    // target option.
                    option.SetNewValue(newValue.GetValue());
                    option.Visible = newValue.Visible;
                }
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Resets the values of all options in the collection.
        /// </summary>
        public void Reset()
        {
            try
            {
                if(_options == null || _options.Count == 0)
                {
                    return;
                }
                foreach(var current in _options)
                {
                    current.Value.Reset();
                }
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Extracts options from a options page collection.
        /// </summary>
        /// <param name="pages">Options page collection to extract the options from.</param>
        public void ExtractOptionsFromOptionPages(OptionsPageCollection pages)
        {
            if(pages == null)
            {
                return;
            }
            try
            {
                // Iterate over all pages.
                foreach(var pageNode in pages)
                {
                    var pageData = pageNode.Data;
                    if (pageData == null)
                    {
                        continue;
                    }

                    // Iterate over all properties of the page
                    foreach(var propertyInfo in pageData.GetType().GetProperties())
                    {
                        // Skips properties that hold a whole collection; only properties that are
                        // single IOption instances are collected.
                        if(propertyInfo.PropertyType == typeof(OptionsCollection))
                        {
                            continue;
                        }
                        IOption option = propertyInfo.GetValue(pageData) as IOption;
                        // Existing entries win: an option whose ident is already present is not
                        // replaced by the page's instance.
                        if(option != null && !string.IsNullOrEmpty(option.Ident) && !_options.ContainsKey(option.Ident))
                        {
                            Add(option);
                        }
                    }
                }
            }
            catch(Exception) { }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the number of options contained in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _options.Count;
            }
        }

        /// <summary>
        /// Gets the number of visible options contained in the collection.
        /// </summary>
        public int NumberOfVisibleOptions => VisibleCount;

        public int VisibleCount
        {
            get
            {
                int visibleCount = 0;
                // Null entries are not counted.
                if(_options != null)
                {
                    foreach(var current in _options.Values)
                    {
                        if(current != null && current.Visible)
                        {
                            visibleCount++;
                        }
                    }
                }
                return visibleCount;
            }
        }

        /// <summary>
        /// Gets an option by a given identifier. It returns an empty option if the identifier is unknown.
        /// </summary>
        /// <param name="ident">The identifier of the option to obtain.</param>
        /// <returns>The option with the given identifier.</returns>
        public IOption this[string ident]
        {
            get
            {
                if(string.IsNullOrEmpty(ident))
                {
                    // Callers rely on never getting null; the shared empty option stands in for
                    // unknown idents.
                    return GenericOption<object>.Empty;
                }
                try
                {
                    IOption foundOption;
                    if(_options.TryGetValue(ident, out foundOption))
                    {
                        return foundOption;
                    }
                    // There is no option with this ident.
                    // Try to find a container option recursively.
                    if(ident.Contains("."))
                    {
                        // Strips the last dotted segment and retries. For example "A.B.C" falls
                        // back to "A.B", then "A", then the empty option, so a detail ident
                        // resolves to its container.
                        return this[ident.Substring(0, ident.LastIndexOf('.'))];
                    }
                }
                catch(Exception) { }
                return GenericOption<object>.Empty;
            }
        }
        #endregion
        #region Private functions
        /// <summary>
        /// Adds an option to the collection.
        /// </summary>
        /// <param name="option">The option to add.</param>
        /// <returns>True if the give option is valid and could be added, otherwise false.</returns>
        public bool Add(IOption option)
        {
            if(option == null)
            {
                return false;
            }
            try
            {
                if(string.IsNullOrEmpty(option.Ident))
                {
                    return false;
                }
                _options[option.Ident] = option;
                return true;
            }
            catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Loads an option definition xml document.
        /// </summary>
        /// <param name="doc">The definition xml document.</param>
        /// <returns>True if no errors occured otherwise false.</returns>
        private bool LoadDefinition(XmlDocument doc, UnitConverterCollection unitConverterCollection)
        {
            if(doc == null)
            {
                return false;
            }
            try
            {
                // Select all option definitions in the xml file.
                string xpath = string.Format("//{0}[@{1}='{2}']/{3}",
                    XmlTags.Section,
                    XmlTags.Type,
                    XmlTags.OptionDefinition,
                    XmlTags.Option);

                // Now create the option objects from the xml nodes.
                foreach(XmlNode node in doc.SelectNodes(xpath))
                {
                    // A null result from the factory is ignored by Add.
                    IOption option = OptionFactory.CreateFromXmlDefinition(node, unitConverterCollection);
                    Add(option);
                }

                return true;
            }
            catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Loads the saveable information from the option productformation xml document.
        /// </summary>
        /// <param name="doc">The productformation xml document.</param>
        /// <returns>True if no errors occured otherwise false.</returns>
        private bool LoadSaveableInformation(XmlDocument doc)
        {
            if(doc == null)
            {
                return false;
            }
            try
            {
                // Select all saveable information in the xml file.
                string xpath = string.Format("//{0}[@{1}='{2}']//*[@{3}]",
                    XmlTags.Section,
                    XmlTags.Type,
                    XmlTags.OptionDialog,
                    XmlTags.Option);

                // Now set the saveable information of the options.
                foreach(XmlNode node in doc.SelectNodes(xpath))
                {
                    string ident = node.GetAttributeAsString(XmlTags.Option, string.Empty);
                    // An unknown ident sets the flag on the shared empty option or on a container,
                    // not on a new entry.
                    this[ident].Saveable = true;
                }

                // Second form: option elements that name their target in an ident attribute.
                xpath = string.Format("//{0}[@{1}='{2}']//{3}[@{4}]",
                    XmlTags.Section,
                    XmlTags.Type,
                    XmlTags.OptionDialog,
                    XmlTags.Option,
                    XmlTags.Ident);

                // Now set the saveable information of the options.
                foreach(XmlNode node in doc.SelectNodes(xpath))
                {
                    string ident = node.GetAttributeAsString(XmlTags.Ident, string.Empty);
                    this[ident].Saveable = true;
                }

                // No errors occured.
                return true;
            }
            catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Loads the product specific default values from the option productformation xml document.
        /// </summary>
        /// <param name="doc">The productformation xml document.</param>
        /// <returns>True if no errors occured otherwise false.</returns>
        private bool LoadProductSpecificDefaultValues(XmlDocument doc)
        {
            try
            {
                // Select all saveable information in the xml file.
                string xpath = string.Format("//{0}[@{1}='{2}']/{3}",
                    XmlTags.Section,
                    XmlTags.Type,
                    XmlTags.ProductOptionValues,
                    XmlTags.Option);

                // Now set the saveable information of the options.
                foreach(XmlNode node in doc.SelectNodes(xpath))
                {
                    string ident = node.GetAttributeAsString(XmlTags.Ident, string.Empty);
                    // Each option parses its own default from the node. If any node throws, the
                    // nodes already applied stay set, but the method returns false.
                    this[ident].SetProductSpecificDefaultValue(node);
                }

                return true;
            }
            catch(Exception) { }
            return false;
        }
        #endregion
        #region Generic enumerator members
        /// <summary>
        /// Gets an enumerator for the options.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<IOption> GetEnumerator()
        {
            if(_options != null)
            {
                // The early break and the null check both yield an empty sequence and never throw.
                if (_options.Count == 0)
                    yield break;

                // Enumerates the dictionary's values directly, so adding or replacing options
                // while iterating throws.
                foreach (IOption option in _options.Values)
                {
                    yield return option;
                }
            }
        }

        /// <summary>
        /// IEnumerable members.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
        #region Nested type: XmlTags
        /// <summary>
        /// Defines the tags used in xml option definition or productformation files.
        /// </summary>
        static class XmlTags
        {
            public static string Section = "section";
            public static string Type = "type";
            public static string OptionDefinition = "option-definition";
            public static string OptionDialog = "option-dialog";
            public static string ProductOptionValues = "option-values";
            public static string Version = "version";
            public static string Option = "option";
            public static string Ident = "ident";
        }
        #endregion
    }
}
