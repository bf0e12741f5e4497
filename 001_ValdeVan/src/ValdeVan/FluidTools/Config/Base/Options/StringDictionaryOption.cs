/*
 * Holds a string-to-string dictionary as one editable configuration option. The constructor
 * registers a type converter for the dictionary type. Copies duplicate every key and value into a
 * new dictionary. Equality needs the same count and, for every key of the other dictionary, an
 * ordinally equal value here, followed by the base comparison. An empty or null string passed to
 * SetNewValue clears the dictionary in place; any other string goes to the base class.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;
using System.Collections.Generic;
using ComponentModelTypeDescriptor = System.ComponentModel.TypeDescriptor;
using ComponentModelTypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class StringDictionaryOption : GenericOption<Dictionary<string, string>>
  {
    public static readonly string TYPE_NAME = "string-dictionary";

    public StringDictionaryOption(string ident)
      : base(ident, new Dictionary<string, string>(), new Dictionary<string, string>())
    {
        Editable = true;
        // The converter is attached to the Dictionary<string, string> type, so every
        // TypeDescriptor lookup for that type sees ConfOptions.DictionaryTypeConverter. The
        // registration is repeated on every construction.
        ComponentModelTypeDescriptor.AddAttributes(typeof(Dictionary<string, string>), new Attribute[] { new ComponentModelTypeConverterAttribute(typeof(ConfOptions.DictionaryTypeConverter)) });
    }

    protected StringDictionaryOption(StringDictionaryOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new StringDictionaryOption(this);
    }

    protected override Dictionary<string, string> CreateCopyOf(Dictionary<string, string> value)
    {
      if (value == null)
        return null;
      // The copy uses the default comparer for string keys, and editing it leaves the source
      // dictionary unchanged.
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      foreach (KeyValuePair<string, string> keyValuePair in value)
        dictionary.Add(keyValuePair.Key, keyValuePair.Value);
      return dictionary;
    }

    public override bool IsEqualTo(IOption other)
    {
      try
      {
        StringDictionaryOption asStringDictionary = other as StringDictionaryOption;
        if (asStringDictionary == null)
          return false;
        if (object.ReferenceEquals((object) asStringDictionary, (object) this))
          return true;
        if (Value == null && asStringDictionary.Value != null)
          return false;
        if (Value != null && asStringDictionary.Value == null)
          return false;
        if (Value != null && Value.Count != asStringDictionary.Value.Count)
          return false;
        if (Value != null && asStringDictionary.Value != null)
        {
          // After the counts match, each key of the other dictionary is looked up here. A key
          // missing here throws KeyNotFoundException, which the catch turns into false. Values
          // compare ordinally, so "A" and "a" differ.
          foreach (string key in asStringDictionary.Value.Keys)
          {
            if (!string.Equals(Value[key], asStringDictionary.Value[key], StringComparison.Ordinal))
              return false;
          }
        }
        return base.IsEqualTo(asStringDictionary);
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<StringDictionaryOption> asStringDictionary)
        asStringDictionary.Visit(this);
      else
        base.Accept(visitor);
    }

    public override bool SetNewValue(string newValue)
    {
      if (string.IsNullOrEmpty(newValue))
      {
        // Empties the existing dictionary instead of assigning a new one, and reports success.
        Value.Clear();
        return true;
      }
      return base.SetNewValue(newValue);
    }

    public override string OptionTypeName()
    {
      return TYPE_NAME;
    }
  }
}
