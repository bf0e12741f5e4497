/*
 * Scans a list of component attributes for the first one with a given id and a non-empty value,
 * and returns that value through an out parameter.
 */
using System.Collections.Generic;
using static GalriVia.FTComponent;

namespace FluidTools
{
    public partial class MainFrame
    {
        private bool TryGetAttributeValue(List<ComponentAttribute> attribs, string attributeId, out string value)
        {
            value = null;
            try
            {
                foreach (var attribute in attribs)
                {
                    // A matching id whose value is null or empty is skipped, so a later duplicate
                    // with text wins.
                    if (attribute.id == attributeId && !string.IsNullOrEmpty(attribute.value))
                    {
                        value = attribute.value;
                        return true;
                    }
                }
            }
            catch { }
            // Also reached after any exception while scanning, such as a null list, with value
            // still null.
            return false;
        }
    }
}
