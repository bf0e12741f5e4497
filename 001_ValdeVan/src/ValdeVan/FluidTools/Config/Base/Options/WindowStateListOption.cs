/*
 * Holds a list of WindowState entries as one saveable option. Construction marks it saveable and
 * registers a type converter for List<WindowState>, so string conversion of the list can go
 * through TypeDescriptor. Copies are deep: each entry is duplicated through its own CreateCopy.
 * Equality walks both lists entry by entry before deferring to the base comparison. An empty
 * incoming string clears the list instead of being parsed.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class WindowStateListOption : GenericOption<List<WindowState>>
    {
        /// <summary>
        /// The type identifier to use with option formation and definition files.
        /// </summary>
        public static readonly string TypeIdent = "window-state-list";
        #region Construction
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="ident"></param>
        public WindowStateListOption(string ident) 
            :base(ident, new List<WindowState>(), new List<WindowState>())
        {
            Saveable = true;
            // TypeDescriptor.AddAttributes applies to the List<WindowState> type as a whole, not
            // to this instance. Every TypeDescriptor lookup of that type in the process therefore
            // sees WindowStateListTypeConverter, and the registration runs again on each
            // construction.
            TypeDescriptor.AddAttributes(typeof(List<WindowState>), new TypeConverterAttribute(typeof(WindowStateListTypeConverter)));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy"></param>
        protected WindowStateListOption(WindowStateListOption copy)
            : base(copy)
        {
        }
        #endregion
        #region IOption members
        public override IOption CreateCopy()
        {
            return new WindowStateListOption(this);
        }

        /// <summary>
        /// A null list stays null. Otherwise a new list is built holding each entry's CreateCopy
        /// result, so a two-entry list yields a new list of two copies.
        /// </summary>
        protected override List<WindowState> CreateCopyOf(List<WindowState> value)
        {
            if (value == null)
            {
                return null;
            }
            List<WindowState> result = new List<WindowState>();
            foreach(WindowState state in value)
            {
                result.Add(state.CreateCopy());
            }
            return result;
        }

        public override bool IsEqualTo(IOption other)
        {
            try
            {
                // Anything that is not a WindowStateListOption, including null, counts as unequal.
                WindowStateListOption thisOption = other as WindowStateListOption;
                if (thisOption == null)
                    return false;
                if (object.ReferenceEquals(thisOption, this))
                    return true;

                if (Value == null && thisOption.Value != null)
                    return false;
                else if (Value != null && thisOption.Value == null)
                    return false;

                // At this point either both lists are null or both are set. With both set,
                // differing counts end the comparison early, e.g. 2 entries against 3.
                if (Value != null && Value.Count != thisOption.Value.Count)
                {
                    return false;
                }
                if (Value != null && thisOption.Value != null)
                {
                    for (int i = 0; i < thisOption.Value.Count; i++)
                    {
                        // Entries are compared by position. Two nulls at the same index pass, a
                        // null against a non-null fails, and two non-null entries use
                        // WindowState.IsEqualTo.
                        if (Value[i] == null && thisOption.Value[i] != null)
                            return false;

                        if (Value[i] != null && !Value[i].IsEqualTo(thisOption.Value[i]))
                            return false;
                    }
                }
                // All entries matched, so the remaining state is left to the base comparison; an
                // exception anywhere yields false.
                return base.IsEqualTo(thisOption);
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override void Accept(IOptionVisitor visitor)
        {
            if (visitor is IOptionVisitor<WindowStateListOption>)
            {
                ((IOptionVisitor<WindowStateListOption>)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }

        /// <summary>
        /// Null or empty text means an empty list. The existing list is cleared in place and true
        /// is returned, without calling the base parser.
        /// </summary>
        public override bool SetNewValue(string valueString)
        {
            if (string.IsNullOrEmpty(valueString))
            {
                Value.Clear();
                return true;
            }
            return base.SetNewValue(valueString);
        }

        /// <summary>
        /// Returns the type identifier to use with option formation and definition files.
        /// </summary>
        /// <returns>The type identifier "window-state-list".</returns>
        public override string OptionTypeName()
        {
            return TypeIdent;
        }
        #endregion
    }
}
