/*
 * Wraps a string property value, adding to the generic base the text returned unchanged, a
 * reference copy and the dispatch to filter criteria typed as StringPropertyValue.
 */
namespace ValdeVan.FluidTools.FlexList.Base
{
	internal class StringPropertyValue: GenericPropertyValue<string>
    {
        public StringPropertyValue(string value, long ftObjectID, string propertyName)
            : base(value, ftObjectID, propertyName)
        {
        }

        public StringPropertyValue(string value, long[] ftObjectIDs, string propertyName)
            : base(value, ftObjectIDs, propertyName)
        {
        }

        protected StringPropertyValue(StringPropertyValue copy)
            : base(copy)
        {

        }

        public override IPropertyValue CreateCopy()
        {
            return new StringPropertyValue(this);
        }

        protected override string CreateCopyOf(string value)
        {
            // Strings are immutable, so returning the same reference is enough for a copy.
            return value;
        }

        public override string GetValue()
        {
            // Returns the stored text as is, which is null when constructed with null.
            return this.Value;
        }

        /// <summary>
        /// Null criteria never match; the call binds StringPropertyValue as the argument type.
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
