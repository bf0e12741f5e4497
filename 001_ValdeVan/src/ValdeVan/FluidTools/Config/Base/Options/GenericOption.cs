/*
 * Abstract base for typed configuration options: it keeps an identifier, a current and a default
 * value, an optional list of allowed values with display names, and flags for visibility and
 * state. Text from XML or the user enters through SetNewValue, which converts it with the type's
 * TypeConverter in the invariant culture and, if an allowed-value list exists, accepts only
 * members of it. LoadDefinition reads that list from attributes and must run before
 * LoadDefaultValue, which sets Value from the node text and then copies it into DefaultValue.
 * Subclasses supply CreateCopyOf so that copies and defaults do not share mutable values.
 */
using ValdeVan.Common.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{  
    public abstract class GenericOption<T> : IOption, IValueRangeProvider
    {
                
        public abstract IOption CreateCopy();
        
        /// <summary>
        /// Called from the copy constructor and LoadDefaultValue. Value types can return the
        /// argument; reference types must return an independent instance.
        /// </summary>
        protected abstract T CreateCopyOf(T value);

        /// <summary>
        /// Attribute names read by LoadDefinition from an option's definition node.
        /// </summary>
        static protected class XmlTags
        {            
            static public string ValueRange = "value-range";
            static public string ValueNames = "value-names";
        }

        /// <summary>
        /// Because this is a static field of a generic class, each closed type
        /// GenericOption&lt;T&gt; holds its own NullOption instance.
        /// </summary>
        static public readonly NullOption Empty = new NullOption();

        public string Ident { get; protected set; }

        public virtual bool CanHaveRange { get; set; }

        public virtual bool Visible { get; set; }   // true if the option should be visible (to the user)

        public virtual T Value { get; set; }
        
        public virtual T DefaultValue { get; set; }

        /// <summary>
        /// When non-empty, SetNewValue rejects any converted value that this list does not contain.
        /// </summary>
        public List<T> ValueRange { get; set; }

        public List<string> ValueNames { get; set; }

        public bool Indeterminate { get; set; }

        public bool Modified { get; set; }

        public bool Saveable { get; set; }

        /// <summary>
        /// True where the user may add and remove entries (list and table options).
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Assigns DefaultValue before Value through the virtual setters, so overriding setters run
        /// before the subclass constructor body has set its own fields. Modified, Saveable and
        /// Editable stay false.
        /// </summary>
        public GenericOption(string ident, T value,  T defValue)
        {
            this.Ident = ident;            
            this.DefaultValue = defValue;
            this.Value = value;
            this.CanHaveRange = false;
            this.Visible = true;
            this.Indeterminate = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected GenericOption(GenericOption<T> copy)
        {
            this.Ident = copy.Ident;
            // Value, default and range entries pass through CreateCopyOf, while ValueNames strings
            // go into a new list. Modified, Saveable and Editable are not copied.
            this.Value = CreateCopyOf(copy.Value);
            this.DefaultValue = CreateCopyOf(copy.DefaultValue);
            this.CanHaveRange = copy.CanHaveRange;
            this.Visible = copy.Visible;
            this.Indeterminate = copy.Indeterminate;
            if (copy.ValueRange != null)
            {
                this.ValueRange = new List<T>();
                foreach (T item in copy.ValueRange)
                {
                    this.ValueRange.Add(CreateCopyOf(item));
                }
            }
            if (copy.ValueNames != null)
            {
                this.ValueNames = new List<string>();
                foreach (string item in copy.ValueNames)
                {
                    this.ValueNames.Add(item);
                }
            }
            
        }

        #region Comparison
        /// <summary>
        /// Returns true only for another GenericOption&lt;T&gt; with the same ident (ordinal),
        /// flags, value and default texts, and element-wise equal ValueRange and ValueNames.
        /// Modified, Saveable and Editable are not compared, and any exception yields false.
        /// </summary>
        public virtual bool IsEqualTo(IOption other)
        {
            try
            {
                GenericOption<T> genericOpt = other as GenericOption<T>;
                if (genericOpt == null)
                {
                    // not of the same type, exit here
                    return false;
                }

                if (genericOpt == this)
                {
                    return true;
                }

                // other is used for the interface members and genericOpt for the typed ones; both
                // refer to the same object here.
                if (!String.Equals(this.Ident,other.Ident, StringComparison.Ordinal))
                {
                    return false;
                }

                if (this.CanHaveRange != other.CanHaveRange)
                {
                    return false;
                }

                if (this.Visible != other.Visible)
                {
                    return false;
                }

                if (Indeterminate != other.Indeterminate)
                {
                    return false;
                }
                // For value types T these null tests are always false, so the comparison comes
                // down to the invariant texts.
                if (this.Value == null && genericOpt.Value != null)
                {
                    return false;
                }
                // Values are compared by their invariant texts, so two values that print the same
                // count as equal.
                if (this.Value != null && !String.Equals(this.GetValue(), genericOpt.GetValue()))
                {
                    return false;
                }

                if (this.DefaultValue == null && genericOpt.DefaultValue != null)
                {
                    return false;
                }
                if (this.DefaultValue != null && !String.Equals(this.GetDefaultValue(), genericOpt.GetDefaultValue()))
                {
                    return false;
                }

                if (this.ValueRange == null && genericOpt.ValueRange != null)
                {
                    return false;
                }
                if (this.ValueRange != null && genericOpt.ValueRange == null)
                {
                    return false;
                }

                // Counts must match before the loop, because the loop indexes both lists by the
                // other option's count.
                if (this.ValueRange != null && this.ValueRange.Count != genericOpt.ValueRange.Count)
                {
                    return false;
                }
                if (this.ValueRange != null && genericOpt.ValueRange != null)
                {
                    for (int i = 0; i < genericOpt.ValueRange.Count; i++)
                    {
                        if (this.ValueRange[i] == null && genericOpt.ValueRange[i] != null)
                        {
                            return false;
                        }
                        if (this.ValueRange[i] != null)
                        {
                            if (!this.ValueRange[i].Equals(genericOpt.ValueRange[i]))
                            {
                                return false;
                            }
                        }
                    }
                }

                if (this.ValueNames == null && genericOpt.ValueNames != null)
                {
                    return false;
                }
                if (this.ValueNames != null && genericOpt.ValueNames == null)
                {
                    return false;
                }

                if (this.ValueNames != null && this.ValueNames.Count != genericOpt.ValueNames.Count)
                {
                    return false;
                }
                if (this.ValueNames != null && genericOpt.ValueNames != null)
                {
                    for (int i = 0; i < genericOpt.ValueNames.Count; i++)
                    {
                        if (this.ValueNames[i] == null && genericOpt.ValueNames[i] != null)
                        {
                            return false;
                        }
                        else if (this.ValueNames[i] != null && !this.ValueNames[i].Equals(genericOpt.ValueNames[i]))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        #endregion

                    
        #region Value handling

        /// <summary>
        /// Only visitors implementing IGenericOptionVisitor are served; any other visitor is
        /// ignored here.
        /// </summary>
        public virtual void Accept(IOptionVisitor visitor)
        {
            if (visitor is IGenericOptionVisitor)
            {
                ((IGenericOptionVisitor)visitor).Visit<T>(this);
            }
        }

        public virtual void LoadDefaultValue(XmlNode xmlNode)
        {            
            // Value may not be set or may be changed later, so make sure we have a copy here
            string defValueAsStr = xmlNode.InnerText;             
            // If the text fails conversion or lies outside a non-empty ValueRange, Value stays as
            // it was and that older value becomes the default. For example, with value-range
            // "1,2,3" and text "5", the default is the prior Value.
            SetNewValue(defValueAsStr);
            // make sure a copy is setup here
            DefaultValue = CreateCopyOf(Value);
        }

        public virtual void LoadDefinition(XmlNode xmlNode)
        {
            // A missing or empty attribute leaves any existing list untouched; a present one
            // replaces its contents.
            string valRangeStr = xmlNode.GetAttributeAsString(XmlTags.ValueRange);
            if (!string.IsNullOrEmpty(valRangeStr))
            {
                if (ValueRange != null)
                {
                    ValueRange.Clear();
                }
                else
                {
                    ValueRange = new List<T>();
                }
                // Empty entries are dropped and entries are not trimmed, so "a,,b" gives two items
                // and " b" keeps its space.
                string[] values = valRangeStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string val in values)
                {
                    T tValue;
                    // The current Value serves as the type reference; entries that fail conversion
                    // are skipped without error.
                    if (ConvertFromInvariantString(val, Value, out tValue))
                        ValueRange.Add(tValue);
                }
            }

            string valNameStr = xmlNode.GetAttributeAsString(XmlTags.ValueNames);
            if (!string.IsNullOrEmpty(valNameStr))
            {
                if (ValueNames != null)
                {
                    ValueNames.Clear();
                }
                else
                {
                    ValueNames = new List<string>();
                }
                ValueNames.AddRange(valNameStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Returns false for null or empty text, for text the converter rejects, for a value
        /// missing from a non-empty ValueRange, and on any exception. Value has changed only when
        /// it returns true.
        /// </summary>
        public virtual bool SetNewValue(string newValueInStr)
        {
            try
            {
                T valueInT;
                if (!ConvertFromInvariantString(newValueInStr, Value, out valueInT))
                {
                    return false;
                }
                if ((ValueRange != null) && (ValueRange.Count > 0))
                {
                    // Membership uses T's Equals, so range entries must convert to values equal to
                    // the parsed one.
                    if (ValueRange.Contains(valueInT))
                    {
                        Value = valueInT;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Value = valueInT;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;

        }

        public virtual string GetValue()
        {
            return  ConvertToInvariantString (Value);
        }
        public virtual string GetValue(string detail)
        {
            // The base class knows no detail keys: any non-empty detail yields an empty string,
            // and subclasses add their own.
            return string.IsNullOrEmpty(detail) ? GetValue() : string.Empty;
        }

        public virtual string GetDefaultValue()
        {
            return ConvertToInvariantString(DefaultValue);
        }

        public virtual string GetDefaultValue(string detail)
        {
            return string.IsNullOrEmpty(detail) ? GetDefaultValue() : string.Empty;
        }

        /// <summary>
        /// Checks if the option's current value is equal to the default value
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValueDefault()
        {
            // Ordinal comparison of the invariant texts, so only the converter's output decides
            // equality.
            return string.Equals(GetValue(), GetDefaultValue(), StringComparison.Ordinal);
        }
        /// <summary>
        /// Resets the option's current value to the default
        /// </summary>
        public virtual void Reset()
        {
            if (!IsValueDefault())
            {
                // Goes through SetNewValue, so a default that no longer converts or lies outside
                // ValueRange leaves Value unchanged.
                SetNewValue(GetDefaultValue());
            }
        }

        public virtual string GetOptionType()
        {
            // Gives the full type name, for example "System.Double" when T is double.
            return string.Format("{0}", (typeof(T).ToString()));
        }

        /// <summary>
        /// Falls back in order: the explicit ValueRange, then the names of an enum T, then the
        /// range an IExtendedOptionValue value reports. Otherwise, or after any exception, it
        /// returns an empty list.
        /// </summary>
        public virtual List<string> GetValueRange()
        {
            try
            {
                if (ValueRange != null && ValueRange.Count > 0)
                {
                    return new List<string>(Array.ConvertAll(ValueRange.ToArray(), item => ConvertToInvariantString(item)));
                }
                else if (typeof(T).BaseType == typeof(Enum))
                {
                    return new List<string>(Enum.GetNames(typeof(T)));
                }
                else if (Value is IExtendedOptionValue)
                {
                    return ((IExtendedOptionValue)Value).GetValueRange();
                }
            }
            catch (Exception)
            {
            }
            return new List<string>();
        }
        /// <summary>
        /// Uses the same fallback order as GetValueRange, joined by commas without spaces, and
        /// returns an empty string otherwise or on any exception.
        /// </summary>
        public virtual string GetValueRangeAsCommaSeparatedString()
        {
            try
            {
                if (ValueRange != null && ValueRange.Count > 0)
                {
                    return string.Join(",", Array.ConvertAll(ValueRange.ToArray(), item => ConvertToInvariantString(item)));
                }
                else if (typeof(T).BaseType == typeof(Enum))
                {
                    return string.Join(",", Enum.GetNames(typeof(T)));
                }
                else if (Value is IExtendedOptionValue)
                {
                    return ((IExtendedOptionValue)Value).GetValueRangeAsCommaSeparatedString();
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
        /// <summary>
        /// There is no try block here, so exceptions from an IExtendedOptionValue reach the caller.
        /// </summary>
        public virtual List<string> GetValueNames()
        {

            if (ValueNames != null && ValueNames.Count > 0)
            {
                // Returns a new list, so callers can change it without touching ValueNames.
                return new List<string>(ValueNames);
            }
            else if (Value is IExtendedOptionValue)
            {
                return ((IExtendedOptionValue)Value).GetValueNames();
            }
            return new List<string>();
        }
        public virtual string GetValueNamesAsCommaSeparatedString()
        {
            try
            {
                if (ValueNames != null && ValueNames.Count > 0)
                {
                    return string.Join(",", ValueNames.ToArray());
                }
                else if (Value is IExtendedOptionValue)
                {
                    return ((IExtendedOptionValue)Value).GetValueNamesAsCommaSeparatedString();
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Reads the value stored as the node's text.
        /// </summary>
        public virtual void LoadValue(XmlNode xmlNode)
        {
            if (xmlNode != null)
            {
                // The result of SetNewValue is dropped, so rejected text leaves the current value
                // in place.
                SetNewValue(xmlNode.InnerText);
            }
        }

        /// <summary>
        /// The product's own default replaces the option's default, and the value with it.
        /// </summary>
        public virtual void SetProductSpecificDefaultValue(XmlNode xmlNode)
        {
            if (xmlNode != null)
            {
                // A null node leaves both value and default unchanged.
                LoadDefaultValue(xmlNode);
            }
        }

        public virtual string GetDefaultValueAsString(string detail)
        {
            return GetDefaultValue(detail);
        }

        public virtual bool IsDefault()
        {
            // IsDefault, IsDefaultValue and HasDefaultValue all end in IsValueDefault unless a
            // subclass overrides one of them.
            return IsDefaultValue();
        }

        /// <summary>
        /// The typed options compare their values here; by default the invariant texts are compared.
        /// </summary>
        public virtual bool IsDefaultValue()
        {
            return IsValueDefault();
        }

        public virtual bool HasDefaultValue()
        {
            return IsDefaultValue();
        }

        public virtual string GetDescription()
        {
            return ToString();
        }

        /// <summary>
        /// The type name the options file gives this option; the typed options return their own.
        /// </summary>
        public virtual string OptionTypeName()
        {
            return GetOptionType();
        }

        /// <summary>
        /// Both the persistence keyword and GetPositionInGeneralOptions resolve to the option type
        /// name unless overridden.
        /// </summary>
        public virtual string PersistenceKeyWord()
        {
            return OptionTypeName();
        }

        public virtual string GetPositionInGeneralOptions()
        {
            return OptionTypeName();
        }

        #region Debug Overrides
        public override string ToString()
        {
            return GetOptionType() + ", Value:'" + GetValue() + "'";
        }
        #endregion

        #region Scope Helpers
        /// <summary>
        /// Converts a given value of typeof(T) to an invariant string using its TypeConverter
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <returns></returns>
        protected virtual string ConvertToInvariantString(T valueToConvert)
        {
            try
            {
                // A null value, or a converter that throws, gives an empty string.
                if (valueToConvert != null)
                {
                    TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
                    return tc.ConvertToInvariantString(valueToConvert);
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;

        }
        protected virtual bool ConvertFromInvariantString(string valueToConvert, T typeRef, out T valueInT)
        {
            // On failure the out value is default(T) and false is returned; null or empty text
            // never reaches the converter.
            valueInT = default(T);
            try
            {
                if (!string.IsNullOrEmpty(valueToConvert))
                {
                    TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
                    // OptionContext carries typeRef as its Instance, so a converter that reads the
                    // context can build on the existing value.
                    valueInT = (T)tc.ConvertFromInvariantString(new OptionContext<T>(typeRef), valueToConvert);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion
    }
}
