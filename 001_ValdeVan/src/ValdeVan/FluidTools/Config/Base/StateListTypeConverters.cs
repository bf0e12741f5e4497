using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base
{
    /// <summary>
    /// Converts a list of database states to and from text: the file names joined by '|', as
    /// ComponentLibraryStateListTypeConverter joins its entries.
    /// </summary>
    public class DatabaseStateListTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);

            List<DatabaseState> states = new List<DatabaseState>();
            foreach (string fileName in DelimitedString.Split(text, '|', StringSplitOptions.RemoveEmptyEntries))
            {
                states.Add(new DatabaseState { FileName = fileName });
            }
            return states;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            List<DatabaseState> states = value as List<DatabaseState>;
            if (destinationType != typeof(string) || states == null) return base.ConvertTo(context, culture, value, destinationType);

            return DelimitedString.Join('|', states.ConvertAll(state => state.FileName ?? "").ToArray());
        }
    }

    /// <summary>
    /// Converts a list of translation table states to and from text: the file names joined by '|'.
    /// </summary>
    public class TranslationTableStateListTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);

            List<TranslationTableState> states = new List<TranslationTableState>();
            foreach (string fileName in DelimitedString.Split(text, '|', StringSplitOptions.RemoveEmptyEntries))
            {
                states.Add(new TranslationTableState { FileName = fileName });
            }
            return states;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            List<TranslationTableState> states = value as List<TranslationTableState>;
            if (destinationType != typeof(string) || states == null) return base.ConvertTo(context, culture, value, destinationType);

            return DelimitedString.Join('|', states.ConvertAll(state => state.FileName ?? "").ToArray());
        }
    }

    /// <summary>
    /// Converts a string dictionary to and from text: "key;value" entries joined by '|', e.g.
    /// { a: 1, b: 2 } gives "a;1|b;2". A later entry with the same key replaces the earlier one.
    /// </summary>
    public class DictionaryTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (string entry in DelimitedString.Split(text, '|', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = DelimitedString.Split(entry, ';');
                if (parts.Length > 0 && !string.IsNullOrEmpty(parts[0]))
                {
                    dictionary[parts[0]] = parts.Length > 1 ? parts[1] : "";
                }
            }
            return dictionary;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Dictionary<string, string> dictionary = value as Dictionary<string, string>;
            if (destinationType != typeof(string) || dictionary == null) return base.ConvertTo(context, culture, value, destinationType);

            List<string> entries = new List<string>(dictionary.Count);
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                entries.Add(DelimitedString.Join(';', pair.Key, pair.Value ?? ""));
            }
            return DelimitedString.Join('|', entries.ToArray());
        }
    }
}
