/*
 * Wraps an integer property value, adding to the generic base an invariant text form, a plain
 * value copy and the dispatch to filter criteria typed as IntegerPropertyValue.
 */
using System.Globalization;


namespace ValdeVan.FluidTools.FlexList.Base
{
	internal class IntegerPropertyValue: GenericPropertyValue<int>
    {
        public IntegerPropertyValue(int value, long ftObjectID, string propertyName)
            : base(value, ftObjectID, propertyName)
        {
        }

        public IntegerPropertyValue(int value, long[] ftObjectIDs, string propertyName)
            : base(value, ftObjectIDs, propertyName)
        {
        }

        protected IntegerPropertyValue(IntegerPropertyValue copy)
            : base(copy)
        {

        }

        public override IPropertyValue CreateCopy()
        {
            return new IntegerPropertyValue(this);
        }
        protected override int CreateCopyOf(int value)
        {
            return value;
        }

        public override string GetValue()
        {
            // Invariant formatting keeps the minus sign and digits the same regardless of the
            // current culture.
            return this.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null criteria never match; otherwise the criterion is called with IntegerPropertyValue
        /// as the bound argument type.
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
