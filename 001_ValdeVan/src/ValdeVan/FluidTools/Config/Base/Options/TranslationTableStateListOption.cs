/*
 * Holds an ordered list of TranslationTableState entries as one editable configuration option. The
 * constructor registers a type converter for the list type. Copies are deep, because each entry is
 * copied through its own CreateCopy. Equality compares the two lists index by index and then
 * defers to the base comparison. SetNewValue with an empty or null string empties the current list
 * in place, and any other string goes to the base class.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;
using System.Collections.Generic;
using ComponentModelTypeDescriptor = System.ComponentModel.TypeDescriptor;
using ComponentModelTypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class TranslationTableStateListOption : GenericOption<List<TranslationTableState>>
  {
    public static readonly string TYPE_NAME = "translation-table-state-list";

    public TranslationTableStateListOption(string ident)
      : base(ident, new List<TranslationTableState>(), new List<TranslationTableState>())
    {
        Editable = true;
        // AddAttributes attaches the converter to the List<TranslationTableState> type itself, not
        // to this option. Every TypeDescriptor lookup for that list type then finds
        // ConfOptions.TranslationTableStateListTypeConverter. The registration is repeated on each
        // construction.
        ComponentModelTypeDescriptor.AddAttributes(typeof(List<TranslationTableState>), new Attribute[] { new ComponentModelTypeConverterAttribute(typeof(ConfOptions.TranslationTableStateListTypeConverter)) });
    }

    protected TranslationTableStateListOption(TranslationTableStateListOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new TranslationTableStateListOption(this);
    }

    protected override List<TranslationTableState> CreateCopyOf(List<TranslationTableState> value)
    {
      if (value == null)
        return null;
      // Builds a new list with a copy of each entry, so changing an entry of the copy leaves the
      // source list untouched.
      List<TranslationTableState> tranlationTableStateList = new List<TranslationTableState>();
      foreach (TranslationTableState translationTableState in value)
        tranlationTableStateList.Add(translationTableState.CreateCopy());
      return tranlationTableStateList;
    }

    public override bool IsEqualTo(IOption other)
    {
      // Any exception raised during the comparison, including one from an entry's own IsEqualTo,
      // is swallowed and the method returns false.
      try
      {
        TranslationTableStateListOption asTranslationTableStateList = other as TranslationTableStateListOption;
        if (asTranslationTableStateList == null)
          return false;
        if (object.ReferenceEquals((object) asTranslationTableStateList, (object) this))
          return true;
        if (Value == null && asTranslationTableStateList.Value != null)
          return false;
        if (Value != null && asTranslationTableStateList.Value == null)
          return false;
        // Reached only when both lists are null or both are non-null, so a count mismatch settles
        // inequality before the per-index loop.
        if (Value != null && Value.Count != asTranslationTableStateList.Value.Count)
          return false;
        if (Value != null && asTranslationTableStateList.Value != null)
        {
          // Order matters, so the same entries in another order compare unequal. Two null entries
          // at the same index count as equal.
          for (int index = 0; index < asTranslationTableStateList.Value.Count; ++index)
          {
            if (Value[index] == null && asTranslationTableStateList.Value[index] != null)
              return false;
            if (Value[index] != null && !Value[index].IsEqualTo(asTranslationTableStateList.Value[index]))
              return false;
          }
        }
        return base.IsEqualTo(asTranslationTableStateList);
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<TranslationTableStateListOption> asTranslationTableStateList)
        asTranslationTableStateList.Visit(this);
      else
        base.Accept(visitor);
    }

    public override bool SetNewValue(string newValue)
    {
      if (string.IsNullOrEmpty(newValue))
      {
        // Empties the existing list instead of assigning a new one, and reports success.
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
