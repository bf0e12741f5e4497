/*
 * Holds a free-text setting whose invariant string form is the value itself, so reading and
 * writing it as text needs no parsing. The ident-only constructor starts from an empty string.
 * Copies share the same string instance, which is harmless because strings are immutable.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class StringOption : GenericOption<String>
    {
        // Definition type identifier.
        public static readonly string TypeIdent = "string";
        public static readonly string Xml_option_type = TypeIdent;

        /// <summary>
        /// An image shown on the option's button cell; null shows none.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        #region Construction
        /// <summary>
        /// The given text is passed for both value arguments of the base.
        /// </summary>
        public StringOption(string ident, String value) 
            : base(ident, value, value)
        {
        }

        public StringOption(string ident) 
            : this(ident, string.Empty)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy"></param>
        protected StringOption(StringOption copy)
            : base(copy)
        {
        }
        #endregion
        #region IOption members
        public override IOption CreateCopy()
        {
            return new StringOption(this);
        }

        protected override string CreateCopyOf(string value)
        {
            return value;
        }

        public override string GetPositionInGeneralOptions()
        {
            return "string";
        }
        #endregion
        #region Base class overrides
        protected override string ConvertToInvariantString(string valueToConvert)
        {
            return valueToConvert;
        }
        /// <summary>
        /// Every input is accepted unchanged and the value type is ignored, so this conversion
        /// never reports failure; a null input becomes a null value.
        /// </summary>
        protected override bool ConvertFromInvariantString(string valueToConvert, string valueType, out string valueInT)
        {
            valueInT = valueToConvert;
            return true;
        }
        #endregion
    }
}
