/*
 * Holds one product criterion: an attribute name, a column width that defaults to 100, a required
 * flag and a default-value formula. The field stores a formula only when it differs from the
 * accessor formula generated from Attribute. Otherwise the field stays null and the getter
 * rebuilds the formula on each read. IsSimpleAttributeAccessor therefore reports whether a custom
 * formula is set.
 */
using System;
using System.Xml.Serialization;
using ValdeVan.FluidTools.Table.Base;


namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    public class ProductCriterion
    {
        private string m_DefaultValueFormula;
        public double ColumnWidth { get; set; } = 100;
        public string Attribute { get; set; }
        public string DefaultValueFormula
        {
            get
            {
                if (!String.IsNullOrEmpty(m_DefaultValueFormula))
                {
                    return m_DefaultValueFormula;
                }
                else
                {
                    // The formula is rebuilt from the current Attribute, so a simple accessor
                    // follows later renames of the attribute.
                    return GenerateSimpleAttributeAccessorFormula();
                }
            }
            set
            {
                // A value equal to the generated formula is stored as null. For Attribute "X",
                // assigning "combine(user-attribute[X];dki-attribute[X])" keeps the criterion a
                // simple accessor. An empty string is stored but still reads as unset.
                if (String.Equals(value, GenerateSimpleAttributeAccessorFormula(), StringComparison.Ordinal))
                {
                    m_DefaultValueFormula = null;
                }
                else
                {
                    m_DefaultValueFormula = value;
                }
            }
        }
        public bool IsSimpleAttributeAccessor
        { 
            get
            {
                return String.IsNullOrEmpty(m_DefaultValueFormula);
            }
        }
        public bool Required { get; set; }

        // Checks whether this object contains the same data as another. If ignoreRequiredness is true, ignores diferrences concerning required status.
        public bool IsEqualTo(ProductCriterion other, bool ignoreRequiredness)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                if (!String.Equals(Attribute, other.Attribute, StringComparison.Ordinal))
                {
                    return false;
                }

                // Compares through the getter, so an unset formula equals an explicitly assigned
                // generated formula for the same attribute.
                if (!String.Equals(DefaultValueFormula, other.DefaultValueFormula, StringComparison.Ordinal))
                {
                    return false;
                }

                // Required only matters when ignoreRequiredness is false.
                if (!ignoreRequiredness && Required != other.Required)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method falls through to report the criteria as
                // unequal.
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return false;
        }

        public override string ToString()
        {
            return Attribute;
        }

        private string GenerateSimpleAttributeAccessorFormula()
        {
            // A null Attribute formats as empty brackets, giving
            // "combine(user-attribute[];dki-attribute[])".
            return String.Format("combine(user-attribute[{0}];dki-attribute[{0}])", Attribute);
        }
    }
}
