using System;
using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Provides FlexList access to a collection of cable wire components as a FlexList source
    /// </summary>
    public class CableConnectedComponentsToFlexListAdapter : FlexListAdapterBase
    {
        /// <summary>
        /// See: IFlexListObject.ObjectClass
        /// </summary>
        public override FlexListObjectClass ObjectClass => DefaultObjectClasses.CableConnectedComponent;
        /// <summary>
        /// See: IFlexListObject.WrappedObject
        /// </summary>
        public override Object WrappedObject => wireList;
        
        /// <summary>
        /// The same list instance is exposed as WrappedObject, and it is not copied.
        /// </summary>
        public List<IFlexListObject> wireList { get; private set; }

        /// <summary>
        /// Creates a new adapter for the given list of cable wire objects.
        /// </summary>
        /// <param name="wireList"></param>
        public CableConnectedComponentsToFlexListAdapter(List<IFlexListObject> wireList)
        {
            this.wireList = wireList;
        }

        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                propertyName = NormalizePropertyName(propertyName);

                if (string.IsNullOrEmpty(propertyName))
                    return FlexListPropertyValue.Empty;

                // With no wires the result is Empty rather than PropertyNotFound, so the property
                // still counts as supported.
                if (wireList == null || wireList.Count == 0)
                    return FlexListPropertyValue.Empty;

                IPropertyValue wireCompPropertyValue = null;
                // This is a prefix match, so every designation variant of the source or target
                // component reaches the wires. Other names fall through to PropertyNotFound.
                if (propertyName.StartsWith(Properties.SourceComponent.Name, StringComparison.OrdinalIgnoreCase) || propertyName.StartsWith(Properties.TargetComponent.Name, StringComparison.OrdinalIgnoreCase))
                {
                    List<Int64> conductorIds = new List<long>();
                    // get all conductor ids and remove duplicates
                    foreach (var item in wireList)
                    {
                        wireCompPropertyValue = item.GetPropertyValue(propertyName, dkiLanguage);

                        // Each wire's PropertyValue must enumerate as longs. Any other content
                        // throws here and ends in PropertyNotFound.
                        foreach (long conductorId in wireCompPropertyValue.ObjectIDs)
                        {
                            // Deduplication keeps first-seen order. For example, wires returning
                            // {1, 2} and {2, 3} give {1, 2, 3}.
                            if (!conductorIds.Contains(conductorId))
                                conductorIds.Add(conductorId);
                        }
                    }

                    // This holds the value object returned for the last wire, reused as the
                    // container for the merged array. Other fields on that object come from the
                    // last wire only.
                    if(wireCompPropertyValue != null)
                    {
                        wireCompPropertyValue.ObjectIDs = conductorIds.ToArray();
                        return wireCompPropertyValue;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception raised above also ends here, so callers cannot tell it apart from an
            // unsupported property.
            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Static list of supported properties. Used by the table manager.
        /// Should be kept in sync with the return value from GetPropertyValue.
        /// Items should be unique and not null (results are undefined if there are duplicate or null entries).
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // This list should stay in step with the Source/Target prefix check in
            // GetPropertyValue.
            yield return Properties.SourceComponentDesignation;
            yield return Properties.ShortSourceComponentDesignation;
            yield return Properties.AdjustedSourceComponentDesignation;
            yield return Properties.TargetComponentDesignation;
            yield return Properties.ShortTargetComponentDesignation;
            yield return Properties.AdjustedTargetComponentDesignation;
        }

        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParam selectParam)
        {
            if (wireList == null)
                yield break;
            if (selectParam == null)
                yield break;
            if (string.IsNullOrEmpty(selectParam.ObjectClass))
                yield break;
            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.CableWire.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Only entries of the cable wire adapter type are returned; other adapter types
                // are skipped.
                foreach (CableWireToFlexListAdapter item in wireList.OfType<CableWireToFlexListAdapter>())
                {
                    yield return item;
                }
            }
            // This check is independent of the cable-wire one, and a class name can match at most
            // one of them.
            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.SinglePoleCableWire.Name, StringComparison.OrdinalIgnoreCase))
            {
                foreach (SinglePoleCableWireToFlexListAdapter item in wireList.OfType<SinglePoleCableWireToFlexListAdapter>())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Get flexlist format strings (class names).
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            yield return DefaultObjectClasses.CableWire;
            yield return DefaultObjectClasses.SinglePoleCableWire;
        }
    }
}
