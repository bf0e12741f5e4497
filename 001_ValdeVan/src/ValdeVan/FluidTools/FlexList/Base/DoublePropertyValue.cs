/*
 * Wraps a double property value for the flex list. The generic base holds the object IDs and
 * property name; this class adds the copy, the invariant text form and the dispatch to filter
 * criteria.
 */
using System.Globalization;



namespace ValdeVan.FluidTools.FlexList.Base
{
	internal class DoublePropertyValue: GenericPropertyValue<double>
    {
        public DoublePropertyValue(double value, long ftObjectID, string propertyName)
            : base(value, ftObjectID, propertyName)
        {
        }

        public DoublePropertyValue(double value, long[] ftObjectIDs, string propertyName)
            : base(value, ftObjectIDs, propertyName)
        {
        }

        protected DoublePropertyValue(DoublePropertyValue copy)
            : base(copy)
        {

        }

        public override IPropertyValue CreateCopy()
        {
            return new DoublePropertyValue(this);
        }
        protected override double CreateCopyOf(double value)
        {
            return value;
        }

        public override string GetValue()
        {
            // Invariant culture keeps the decimal separator a period, so 2.5 is written "2.5" even
            // where the current culture would write "2,5".
            return this.Value.ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Null criteria never match; otherwise the criterion is called with DoublePropertyValue as
        /// the bound argument type.
        /// </summary>
        public override bool MeetsCriteria(FlexListFilterCriterion flexListFilterCriterion)
        {
            if (null == flexListFilterCriterion)
            {
                return false;
            }
            return flexListFilterCriterion.MeetsCriteria(this);
        }
    }
}
