/*
 * Holds an ordered list of DatabaseState entries as one editable configuration option.
 * Construction registers a type converter for the list type. Copies duplicate every entry through
 * its CreateCopy, and equality walks both lists index by index before asking the base class.
 * SetNewValue with an empty or null string clears the list in place; other strings go to the base
 * implementation.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;
using System.Collections.Generic;
using ComponentModelTypeDescriptor = System.ComponentModel.TypeDescriptor;
using ComponentModelTypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class DatabaseStateListOption : GenericOption<List<DatabaseState>>
  {
    public static readonly string TYPE_NAME = "database-state-list";

    public DatabaseStateListOption(string ident)
      : base(ident, new List<DatabaseState>(), new List<DatabaseState>())
    {
        Editable = true;
        // The converter is attached to the List<DatabaseState> type, not to this instance, so
        // every TypeDescriptor lookup for that type sees
        // ConfOptions.DatabaseStateListTypeConverter. The registration is repeated on every
        // construction.
        ComponentModelTypeDescriptor.AddAttributes(typeof(List<DatabaseState>), new Attribute[] { new ComponentModelTypeConverterAttribute(typeof(ConfOptions.DatabaseStateListTypeConverter)) });
    }

    protected DatabaseStateListOption(DatabaseStateListOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new DatabaseStateListOption(this);
    }

    protected override List<DatabaseState> CreateCopyOf(List<DatabaseState> value)
    {
      if (value == null)
        return null;
      // A new list holding copies of every entry, so the copy and the source share no
      // DatabaseState objects.
      List<DatabaseState> databaseStateList = new List<DatabaseState>();
      foreach (DatabaseState databaseState in value)
        databaseStateList.Add(databaseState.CreateCopy());
      return databaseStateList;
    }

    public override bool IsEqualTo(IOption other)
    {
      // An exception anywhere in the comparison is swallowed and turns into false.
      try
      {
        DatabaseStateListOption asDatabaseStateList = other as DatabaseStateListOption;
        if (asDatabaseStateList == null)
          return false;
        if (object.ReferenceEquals((object) asDatabaseStateList, (object) this))
          return true;
        if (Value == null && asDatabaseStateList.Value != null)
          return false;
        if (Value != null && asDatabaseStateList.Value == null)
          return false;
        // Both lists are known to be null or both non-null at this point, so differing counts mean
        // inequality.
        if (Value != null && Value.Count != asDatabaseStateList.Value.Count)
          return false;
        if (Value != null && asDatabaseStateList.Value != null)
        {
          // Entries are compared by position, so a reordered list is unequal. Null at the same
          // index on both sides counts as a match.
          for (int index = 0; index < asDatabaseStateList.Value.Count; ++index)
          {
            if (Value[index] == null && asDatabaseStateList.Value[index] != null)
              return false;
            if (Value[index] != null && !Value[index].IsEqualTo(asDatabaseStateList.Value[index]))
              return false;
          }
        }
        return base.IsEqualTo(asDatabaseStateList);
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<DatabaseStateListOption> asDatabaseStateList)
        asDatabaseStateList.Visit(this);
      else
        base.Accept(visitor);
    }

    public override bool SetNewValue(string newValue)
    {
      if (string.IsNullOrEmpty(newValue))
      {
        // Clears the existing list rather than replacing it, and reports success.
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
