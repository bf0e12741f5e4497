/*
 * Wraps a boolean property value together with the object IDs and property name kept by the
 * generic base. It adds the boolean copy, its lower-case text form and the dispatch to filter
 * criteria.
 */
using System;


namespace ValdeVan.FluidTools.FlexList.Base
{
    
	internal class BooleanPropertyValue: GenericPropertyValue<bool>
    {
        public BooleanPropertyValue(bool value, long ftObjectID, string propertyName)
            : base(value, ftObjectID, propertyName)
        {
        }

        public BooleanPropertyValue(bool value, long[] ftObjectIDs, string propertyName)
            : base(value, ftObjectIDs, propertyName)
        {
        }

        protected BooleanPropertyValue(BooleanPropertyValue copy)
            : base(copy)
        {

        }

        public override IPropertyValue CreateCopy()
        {
            return new BooleanPropertyValue(this);
        }

        protected override bool CreateCopyOf(bool value)
        {
            return value;
        }

        public override string GetValue()
        {
            // bool.ToString yields "True" or "False", so lowering gives "true" or "false" whatever
            // the current culture.
            return this.Value.ToString().ToLowerInvariant();
        }


        /// <summary>
        /// A null criterion never matches; otherwise the criterion is called with this instance
        /// typed as BooleanPropertyValue, and overload binding uses that type.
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
