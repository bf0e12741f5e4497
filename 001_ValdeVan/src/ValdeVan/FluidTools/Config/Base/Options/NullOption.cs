/*
 * A placeholder option with an empty ident that holds nothing. It is never visible, never has a
 * range, accepts every value text without storing it, ignores visitors and default loading, and
 * reports empty texts and the type name "null". OptionFactory returns the shared
 * GenericOption<object>.Empty instance of it when a type attribute is not recognised.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class NullOption : GenericOption<string>
    {
        /// <summary>
        /// Not Visible by default, visible can be written but always returns false.
        /// </summary>
        public override bool Visible { get => false; set { } }

        /// <summary>
        /// don't create xml for this element.
        /// </summary>
        public override bool CanHaveRange { get => false; set { } }

        public NullOption() : base(String.Empty, String.Empty, String.Empty)
        {
            // The overridden setter discards this, so the assignment has no effect.
            Visible = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected NullOption(NullOption copy) : base(copy)
        {
        }

        public override IOption CreateCopy()
        {
            // Returns a fresh NullOption instead of calling the copy constructor, so no ValueRange
            // or ValueNames are carried over.
            return new NullOption();
        }

        protected override string CreateCopyOf(string value)
        {
            return value;
        }
        public override void Accept(IOptionVisitor visitor)
        {
        }

        public override bool SetNewValue(string newValueInStr)
        {
            // Returns true so callers treat any text as accepted, while Value stays as it is.
            return true;
        }
        public override void LoadDefaultValue(XmlNode xmlNode)
        {
        }
        public override string GetValue()
        {
            return string.Empty;
        }
        public override string GetDefaultValue()
        {
            return string.Empty;
        }
        public override string GetOptionType()
        {
            return "null";
        }

        protected override string ConvertToInvariantString(string valueToConvert)
        {
            return string.Empty;
        }

        protected override bool ConvertFromInvariantString(string valueToConvert, string typeRef, out string valueInT)
        {
            valueInT = string.Empty;
            return true;
        }
    }
}
