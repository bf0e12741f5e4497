/*
 * Holds an ordered list of ComponentLibraryState entries as one editable configuration option. The
 * constructor registers a type converter for the list type. Copies are deep, because each entry is
 * copied through its own CreateCopy. Equality compares the two lists index by index and then
 * defers to the base comparison. An empty or null string passed to SetNewValue empties the current
 * list in place, and any other string goes to the base class.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;
using System.Collections.Generic;
using ComponentModelTypeDescriptor = System.ComponentModel.TypeDescriptor;
using ComponentModelTypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class ComponentLibraryStateListOption : GenericOption<List<ComponentLibraryState>>
  {
    public static readonly string TYPE_NAME = "component-library-state-list";

    public ComponentLibraryStateListOption(string ident)
      : base(ident, new List<ComponentLibraryState>(), new List<ComponentLibraryState>())
    {
        Editable = true;
        // AddAttributes attaches the converter to the List<ComponentLibraryState> type itself, not
        // to this option. Every TypeDescriptor lookup for that list type then finds
        // ConfOptions.ComponentLibraryStateListTypeConverter. The registration is repeated on each
        // construction.
        ComponentModelTypeDescriptor.AddAttributes(typeof(List<ComponentLibraryState>), new Attribute[] { new ComponentModelTypeConverterAttribute(typeof(ConfOptions.ComponentLibraryStateListTypeConverter)) });
    }

    protected ComponentLibraryStateListOption(ComponentLibraryStateListOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new ComponentLibraryStateListOption(this);
    }

    protected override List<ComponentLibraryState> CreateCopyOf(List<ComponentLibraryState> value)
    {
      if (value == null)
        return null;
      // Builds a new list and fills it with a copy of each entry, so changing an entry of the copy
      // leaves the source list untouched.
      List<ComponentLibraryState> componentLibraryStateList = new List<ComponentLibraryState>();
      foreach (ComponentLibraryState componentLibraryState in value)
        componentLibraryStateList.Add(componentLibraryState.CreateCopy());
      return componentLibraryStateList;
    }

    public override bool IsEqualTo(IOption other)
    {
      // Any exception raised during the comparison, including one from an entry's own IsEqualTo,
      // is swallowed and the method returns false.
      try
      {
        ComponentLibraryStateListOption asComponentLibraryStateList = other as ComponentLibraryStateListOption;
        if (asComponentLibraryStateList == null)
          return false;
        if (object.ReferenceEquals((object) asComponentLibraryStateList, (object) this))
          return true;
        if (Value == null && asComponentLibraryStateList.Value != null)
          return false;
        if (Value != null && asComponentLibraryStateList.Value == null)
          return false;
        // This is reached only when both lists are null or both are non-null, so a count mismatch
        // settles inequality before the per-index loop runs.
        if (Value != null && Value.Count != asComponentLibraryStateList.Value.Count)
          return false;
        if (Value != null && asComponentLibraryStateList.Value != null)
        {
          // Order matters, so the same entries in a different order compare unequal. Two null
          // entries at the same index count as equal.
          for (int index = 0; index < asComponentLibraryStateList.Value.Count; ++index)
          {
            if (Value[index] == null && asComponentLibraryStateList.Value[index] != null)
              return false;
            if (Value[index] != null && !Value[index].IsEqualTo(asComponentLibraryStateList.Value[index]))
              return false;
          }
        }
        return base.IsEqualTo(asComponentLibraryStateList);
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<ComponentLibraryStateListOption> asComponentLibraryStateList)
        asComponentLibraryStateList.Visit(this);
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
