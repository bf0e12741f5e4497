/*
 * Holds a single true/false setting. The one value given is passed for both value arguments of the
 * generic base, and Reset and HasDefaultValue both work against the base's DefaultValue. Values
 * are written as lowercase invariant strings. GetValue can also return the negated value when its
 * detail string asks for it, so page criteria and cell attributes can test the opposite of a flag
 * without a second option.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class BoolOption : GenericOption<Boolean>
    {
        // Definition type identifier.
        public static readonly string TypeIdent = "bool";
        public static readonly string Xml_option_type = TypeIdent;

        #region Construction
        public BoolOption(string ident, Boolean value) 
            : base(ident, value, value)
        {
        }

        /// <summary>
        /// Constructs a non initialized option.
        /// </summary>
        /// <param name="ident">The unique ident of the option.</param>
        internal BoolOption(string ident)
            : this(ident, false)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy"></param>
        protected BoolOption(BoolOption copy)
            : base(copy)
        {
        }
        #endregion
        #region IOption members
        public override IOption CreateCopy()
        {
            return new BoolOption(this);
        }

        protected override bool CreateCopyOf(bool value)
        {
            return value;
        }

        /// <summary>
        /// A null or empty detail returns the plain value. Any detail containing "Negate" returns
        /// the inverted value, so a true option yields "false". Any other detail yields an empty
        /// string.
        /// </summary>
        public override string GetValue(string detail)
        {
            if(string.IsNullOrEmpty(detail))
            {
                return GetValue();
            }
            else if(detail.Contains("Negate"))
            {
                return ConvertToInvariantString(!Value);
            }
            return string.Empty;
        }

        public override bool HasDefaultValue()
        {
            return Value == DefaultValue;
        }

        public override void Reset()
        {
            Value = DefaultValue;
        }

        public override string GetPositionInGeneralOptions()
        {
            return "bool";
        }
        #endregion
        #region Base class overrides
        /// <summary>
        /// Lowercases whatever the base conversion produces, so a base result of "True" becomes
        /// "true".
        /// </summary>
        protected override string ConvertToInvariantString(bool valueToConvert)
        {
            return base.ConvertToInvariantString(valueToConvert).ToLowerInvariant();
        }
        #endregion
    }
}
