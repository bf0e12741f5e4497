/*
 * Holds a component library entry, a file name plus an ordered list of filter strings, and
 * converts lists of entries to and from one string. ConvertTo writes each entry as its file name,
 * a ';', then its filters joined by ';', and joins the entries with '|', using DelimitedString's
 * escaping at both levels. ConvertFrom splits on '|' first and then on ';'. IsEqualTo compares
 * file names and filters in order and case-sensitively.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base
{
    public class ComponentLibraryState
    {
        public string FileName { get; set; }

        public List<string> Filter { get; set; }

        public ComponentLibraryState()
        {
            Filter = new List<string>();
        }

        /// <summary>
        /// Copies the filter list into a new list, so editing the copy leaves the original alone. A
        /// null Filter stays null in the copy.
        /// </summary>
        protected ComponentLibraryState(ComponentLibraryState copy)
        {
            FileName = copy.FileName;
            if (copy.Filter != null)
            {
                Filter = new List<string>(copy.Filter);
            }
        }

        public ComponentLibraryState CreateCopy()
        {
            return new ComponentLibraryState(this);
        }

        /// <summary>
        /// Two states are equal when their file names match exactly and both filter lists are null
        /// or hold the same strings in the same order. Any exception gives false.
        /// </summary>
        public bool IsEqualTo(ComponentLibraryState other)
        {
            try
            {
                if (other == null) return false;
                if (other == this) return true;

                // Compare the FileName properties
                if (!string.Equals(FileName, other.FileName, StringComparison.Ordinal))
                    return false;

                // Handle null cases for Filters
                if (Filter == null && other.Filter != null) return false;
                if (Filter != null && other.Filter == null) return false;

                // Compare the Filters
                if (Filter != null)
                {
                    if (Filter.Count != other.Filter.Count) return false;

                    for (int i = 0; i < other.Filter.Count; i++)
                    {
                        if (!string.Equals(Filter[i], other.Filter[i], StringComparison.Ordinal))
                            return false;
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }
    }

    public class ComponentLibraryStateListTypeConverter : TypeConverter
    {
        private static char SeparatorLevel1 = ';';
        private static char SeparatorLevel0 = '|';

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            String text = value as String;
            if (text == null) return base.ConvertFrom(context, culture, value);

            List<ComponentLibraryState> workingSettings = new List<ComponentLibraryState>();
            // Empty entries and empty filter parts are dropped. The trailing ';' written for an
            // entry without filters therefore reads back as no filter.
            foreach (String stanza in DelimitedString.Split(text, SeparatorLevel0, StringSplitOptions.RemoveEmptyEntries))
            {
                ComponentLibraryState wSetting = new ComponentLibraryState();
                String[] parts = DelimitedString.Split(stanza, SeparatorLevel1, StringSplitOptions.None);
                // Example: lib.xml;a;b|other.xml; gives lib.xml with filters a and b, and
                // other.xml with no filters. An empty text gives an empty list.
                wSetting.FileName = parts[0];
                if (parts.Length > 1) { for (int i = 1; i < parts.Length; i++) { if (parts[i].Length > 0) wSetting.Filter.Add(parts[i]); } }
                workingSettings.Add(wSetting);
            }
            return workingSettings;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            List<ComponentLibraryState> workingSettings = value as List<ComponentLibraryState>;
            if (destinationType != typeof(String) || workingSettings == null) return base.ConvertTo(context, culture, value, destinationType);

            List<String> stanzas = new List<String>(workingSettings.Count);
            foreach (ComponentLibraryState workingSetting in workingSettings)
            {
                // A null FileName is written as empty, and the ';' is added even with no filters.
                // So lib.xml with filters a and b becomes lib.xml;a;b, and lib.xml alone becomes
                // lib.xml;.
                String stanza = workingSetting.FileName ?? "";
                stanza += SeparatorLevel1;
                stanza += DelimitedString.Join(SeparatorLevel1, workingSetting.Filter.ToArray());
                stanzas.Add(stanza);
            }

            // The outer join escapes any '|' and doubles the backslashes inside the stanzas, so
            // the escaped filter separators come back intact from the outer split.
            return DelimitedString.Join(SeparatorLevel0, stanzas.ToArray());
        }
    }
}
