/*
 * Presents a link as a string property value without object IDs. Its displayed text is the
 * property name rather than the stored link, and its content info skips translation and ID
 * formatting.
 */
using System;

namespace ValdeVan.FluidTools.FlexList.Base
{
	internal class LinkPropertyValue: StringPropertyValue
    {
        public LinkPropertyValue(string link, string propertyName)
            : base(link, null, propertyName)
        {
        }

        public override string GetValue()
        {
            return this.PropertyName;
        }
        public override string CreateContentInfo(ValdeVan.Common.IContentTranslator translator)
        {
            try
            {
                return this.GetValue();   
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
