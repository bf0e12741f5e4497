using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Adapter for cross-reference objects; it answers designation, reference label and target
    /// location itself and hands every other property to the component adapter.
    /// </summary>
    public class CrossReferenceToFlexListAdapter : FTComponentToFlexListAdapter
    {
        #region Properties

        public override FlexListObjectClass ObjectClass { get { return FlexListAdapterBase.DefaultObjectClasses.CrossReference; } }
        #endregion

        #region Constructor
        public CrossReferenceToFlexListAdapter(GalriVia.FTProject parentProject, GalriVia.FTCircuit parentCircuit, FTComponent component, EvaluationCache cache) : base(parentProject, parentCircuit, component, cache)
        { }

        /// <summary>
        /// Any exception thrown while resolving a property is swallowed and reported as
        /// PropertyNotFound, so an export never aborts on a single bad object.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string name, string dkiLanguage)
        {
            try
            {
                name = FlexListAdapterBase.NormalizePropertyName(name);
                if (String.IsNullOrEmpty(name))
                {
                    return FlexListPropertyValue.Empty;
                }

                if (Component == null)
                {
                    return FlexListPropertyValue.PropertyNotFound;
                }

                // Names are matched by prefix, ignoring case, so a name that only begins with the
                // designation name still lands here.
                if (name.StartsWith(FlexListAdapterBase.Properties.Designation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The designation is taken from the first text line of the origin symbol, not
                    // from the cross-reference itself; a missing or empty text box gives Empty.
                    GalriVia.FTComponent originComponent = this.Component.GetFirstComponentHavingElement();
                    if (originComponent?.GraphProps?.text_box?.lines != null &&
                        originComponent.GraphProps.text_box.lines.Length > 0)
                    {
                        return FlexListPropertyValue.Create(originComponent.GraphProps.text_box.lines[0], Component.ID);
                    }
                    return FlexListPropertyValue.Empty;
                }
                else if (name.StartsWith(FlexListAdapterBase.Properties.ReferenceLabel.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(GetCrossReferenceLabel(Component), Component.ID);
                }
                else if (name.StartsWith(FlexListAdapterBase.Properties.TargetLocation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Without a label there is nothing to jump to, so the target search is skipped
                    // and Empty is returned.
                    if (string.IsNullOrWhiteSpace(GetCrossReferenceLabel(Component)))
                        return FlexListPropertyValue.Empty;
                    GalriVia.FTComponent targetComponent = FindTargetComponent(Component);
                    if (targetComponent != null)
                    {
                        // With a project the target adapter gets a null circuit and resolves
                        // through the project; the circuit is passed on only when no project
                        // exists.
                        GalriVia.FTCircuit circuit = ParentProject == null ? ParentCircuit : null;
                        FTComponentToFlexListAdapter adapter = new FTComponentToFlexListAdapter(ParentProject, circuit, targetComponent, Cache);
                        // The location comes from an adapter built for the target object, so it
                        // reports where the referenced object sits, not where the cross-reference
                        // sits.
                        return adapter.GetPropertyValue(FlexListAdapterBase.Properties.Location.Name, dkiLanguage);
                    }
                    else
                    {
                        return FlexListPropertyValue.Empty;
                    }
                }
                return base.GetPropertyValue(name, dkiLanguage);
            }
            catch (Exception)
            { }
            return FlexListPropertyValue.PropertyNotFound;
        }
        /// <summary>
        /// Designation and TargetLocation are answered by GetPropertyValue but are not listed here;
        /// only these four are offered as selectable columns.
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            yield return FlexListAdapterBase.Properties.ReferenceLabel;
            yield return FlexListAdapterBase.Properties.Page;
            yield return FlexListAdapterBase.Properties.Location;
            yield return FlexListAdapterBase.Properties.DrawingLayer;
        }
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            yield break;
        }

        /// <summary>
        /// Returns an empty string for null input and for objects that are not cross-reference
        /// objects, so callers can test the result with IsNullOrWhiteSpace alone.
        /// </summary>
        private string GetCrossReferenceLabel(GalriVia.FTComponent crossReferenceComponent)
        {
            if (crossReferenceComponent == null)
                return String.Empty;
            if (!crossReferenceComponent.is_cross_reference_object)
                return String.Empty;

            string value = crossReferenceComponent.GetAttributeValue("Label"); // try to find the first cross reference label in the symbol which is not empty

            // The attribute loop runs only when the symbol's own label is blank; it returns the
            // first non-blank label and otherwise falls through with the last value read.
            if (String.IsNullOrWhiteSpace(value) && crossReferenceComponent._f3977_ != null)
            {
                foreach (FTComponent attribute in crossReferenceComponent._f3977_)
                {
                    value = attribute.GetAttributeValue("Label");
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        return value;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Search order: a shared _component_id, then a cross-reference jump object, then a
        /// positioned component, a cable, a device mark, and last a connector. Any failure ends as
        /// null.
        /// </summary>
        private FTComponent FindTargetComponent(GalriVia.FTComponent c)
        {
            FTComponent[] allComponents;
            try
            {
                // When a _component_id is set this branch is final: it returns either a match or
                // null, and the other searches are never tried.
                if (!String.IsNullOrEmpty(c._f35c0_))
                {
                    //We search at first for a component with the same _component_id
                    try
                    {
                        allComponents = null;
                        if (ParentProject != null)
                            allComponents = ParentProject._f43a8_().ToArray();
                        else if (ParentCircuit != null)
                            allComponents = ParentCircuit.Components.ToArray();
                        // With one component or fewer there can be no second object sharing the
                        // id, so the scan is skipped.
                        if (allComponents != null && allComponents.Length > 1)
                        {
                            string compID = c._f35c0_;

                            foreach (GalriVia.FTComponent component in allComponents)
                            {
                                // The object itself is excluded, so the first other component with
                                // the same id wins.
                                if (c != component && component._f35c0_ == compID)
                                {
                                    return component;
                                }
                            }
                        }
                    }
                    catch
                    { }
                    return null;
                }
                GalriVia.FTComponent Cross_Reference_original_component = null;
                GalriVia.FTComponent Cross_Reference_Jump_object = null;

                // Two or more attributes mark a cross-reference symbol with its own origin and
                // target; otherwise an object with a text box is treated as its own jump object.
                if (c._f3977_ != null && c._f3977_.Count >= 2)
                {
                    Cross_Reference_original_component = c.GetFirstComponentHavingElement();
                    Cross_Reference_Jump_object = c.GetComponentHavingTarget();
                }
                else if (c.GraphProps.text_box != null)
                {
                    Cross_Reference_Jump_object = c;
                }
                GalriVia.FTProject proj = ParentProject;
                if (Cross_Reference_Jump_object != null)
                {
                    string forSearchName = "";
                    if (Cross_Reference_original_component != null)
                    {
                        forSearchName = Cross_Reference_original_component.GetAttributeValue("Reference");

                        // When the origin text box does not show an attribute value, its first
                        // text line replaces the Reference attribute as the search name.
                        if (!Cross_Reference_original_component.GraphProps.text_box._f368e_)
                            forSearchName = Cross_Reference_original_component.GraphProps.text_box != null &&
                                            Cross_Reference_original_component.GraphProps.text_box.lines != null &&
                                            Cross_Reference_original_component.GraphProps.text_box.lines.Length > 0 ?
                                            Cross_Reference_original_component.GraphProps.text_box.lines[0]
                                          : "";
                    }

                    try // extract the object name by removing the suffix in the text_content. It overwrite the name given by the attribute "reference".
                    {
                        // The jump object's original text, with a known target suffix removed,
                        // overrides the search name found above. For example, "K1" followed by the
                        // right-target suffix gives "K1".
                        if (
                            Cross_Reference_Jump_object != null &&
                            Cross_Reference_Jump_object.GraphProps.text_box != null &&
                            Cross_Reference_Jump_object.GraphProps.text_box.raw_lines != null &&
                            Cross_Reference_Jump_object.GraphProps.text_box.raw_lines.Length > 0 &&
                            !string.IsNullOrEmpty(Cross_Reference_Jump_object.GraphProps.text_box.raw_lines[0])
                            )
                        {
                            string orgXRef = Cross_Reference_Jump_object.GraphProps.text_box.raw_lines[0];
                            if (orgXRef.EndsWith(FTConst.FTOBJECTCROSSREFRIGHTTARGET))
                                forSearchName = orgXRef.Substring(0, orgXRef.Length - FTConst.FTOBJECTCROSSREFRIGHTTARGET.Length);
                            else if (orgXRef.EndsWith(FTConst.FTOBJECTCROSSREFLEFTTARGET))
                                forSearchName = orgXRef.Substring(0, orgXRef.Length - FTConst.FTOBJECTCROSSREFLEFTTARGET.Length);
                            else if (orgXRef.EndsWith(FTConst.FTOBJECTCROSSREFTARGET))
                                forSearchName = orgXRef.Substring(0, orgXRef.Length - FTConst.FTOBJECTCROSSREFTARGET.Length);
                        }
                    }
                    catch
                    { }

                    FTComponent[] targetcomponents = null;
                    // An explicit _attr_ref takes precedence over the derived search name when
                    // looking up remote components.
                    if (c.GraphProps.text_box != null && c.GraphProps.text_box._attr_ref != null)
                    {
                        targetcomponents = GalriVia.FTCircuit.ResolveComponents(c.GraphProps.text_box._attr_ref, ParentCircuit, proj); // GetRemoteComponentsBySheet must be call before GetComponentBySheet if _attr_ref contain an external file and if the symbol use the content of _att_ref
                    }
                    else
                    {
                        targetcomponents = GalriVia.FTCircuit.ResolveComponents(forSearchName, ParentCircuit, proj);
                    }

                    if (targetcomponents != null)
                    {
                        foreach (GalriVia.FTComponent component in targetcomponents)
                        {
                            // The first non-null component other than the cross-reference itself
                            // is taken as the target.
                            if (component != null && c != component)
                            {
                                return component;
                            }
                        }
                    }
                }
                else
                //2nd case: it is not a cross reference
                if (c._type == FTObject.ObjectType.Component && c._target_position)
                {
                    try
                    {
                        // A positioned component without a title cannot be matched, so the search
                        // stops here.
                        string refName = c.GetAttributeValue(FTConst.ATTR_NAME_TITLE);
                        if (String.IsNullOrEmpty(refName))
                        {
                            return null;
                        }

                        GalriVia.FTComponent[] targetcomponents = ParentCircuit.GetComponentsByPositionReference(FTObject.ClassesFilter.NA, false, c.ID, proj);
                        if (targetcomponents != null)
                        {
                            foreach (GalriVia.FTComponent component in targetcomponents)
                            {
                                string compRestName = component.GetAttributeValue(FTConst.ATTR_NAME_TITLE);
                                // Among components linked by position reference, only one with an
                                // identical, non-empty title counts as the target.
                                if (!String.IsNullOrEmpty(compRestName) && refName == compRestName)
                                {
                                    return component;
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
                //3rd case: the object is a cable
                else if (c._type == FTObject.ObjectType.Cable && c.Cable != null)
                {
                    try
                    {
                        GalriVia.FTCircuit foundObjectCircuit = ParentCircuit;
                        GalriVia.FTComponent foundObject = ParentCircuit.FindComponent(c.ID);
                        // The current circuit is searched first and the whole project only as a
                        // fallback. The same order is used for device marks below.
                        if (foundObject == null && proj != null)
                        {
                            foundObject = proj.FindComponent(c.ID, out foundObjectCircuit);
                        }
                        if (foundObject != null)
                        {
                            return foundObject;
                        }
                    }
                    catch { }
                }
                //4rd case: the object is a device mark
                else if (c._type == FTObject.ObjectType.DeviceMark && c.DeviceMark != null)
                {
                    try
                    {
                        GalriVia.FTCircuit foundObjectCircuit = ParentCircuit;
                        GalriVia.FTComponent foundObject = ParentCircuit.GetDeviceMarkByID(c.ID);
                        if (foundObject == null && proj != null)
                        {
                            foundObject = proj.GetDeviceMarkByID(c.ID, out foundObjectCircuit);
                        }
                        if (foundObject != null)
                        {
                            return foundObject;
                        }
                    }
                    catch { }
                }
                //5th case: the object is a connector
                else
                {
                    GalriVia.FTConnector srcCntr = c.GetSourceConnector();
                    if (srcCntr != null)
                    {
                        GalriVia.FTCircuit foundObjectCircuit = ParentCircuit;

                        GalriVia.FTConnector targetCntr = null;
                        if (proj != null)
                        {
                            GalriVia.FTObject foundObject = null;
                            // A target connector is resolved through its linker id. A source
                            // connector is resolved by connector id, and only a unique match is
                            // accepted.
                            if (c._isTarget)
                            {
                                if (srcCntr._linker != null)
                                {
                                    foundObject = proj.GetLinkerObjectByID(
                                                    srcCntr._linker._link_id, out foundObjectCircuit);
                                }
                            }
                            else
                            {
                                FTConnector[] connectors = proj._f2fe0_(srcCntr.ID, out foundObjectCircuit);
                                if (connectors != null && connectors.Length == 1)
                                {
                                    foundObject = connectors[0];
                                }
                                else if (connectors != null && connectors.Length > 1 && c._arrow_node != null)
                                {
                                    var lineIns = foundObjectCircuit.GetLinks(1, false);
                                    if (lineIns != null && lineIns.Count == 1 && lineIns[0].source_frupoin == srcCntr)
                                    {
                                        return lineIns[0];
                                    }
                                }
                            }
                            if (foundObject != null && foundObject is FTConnector)
                                targetCntr = (FTConnector)foundObject;
                        }
                        else if (c._isTarget)
                        {
                            if (srcCntr._linker != null)
                            {
                                targetCntr = ParentCircuit.GetLinkedConnectorByID(
                                                srcCntr._linker._link_id);
                            }
                        }
                        else
                        {
                            FTConnector[] connectors = ParentCircuit._f2fe0_(srcCntr.ID);
                            if (connectors != null && connectors.Length == 1)
                            {
                                targetCntr = connectors[0];
                            }
                            else if (connectors != null && connectors.Length > 1 && c._arrow_node != null)
                            {
                                var lineIns = ParentCircuit.GetLinks(1, false);
                                if (lineIns != null && lineIns.Count == 1 && lineIns[0].source_frupoin == srcCntr)
                                {
                                    return lineIns[0];
                                }
                            }
                        }

                        // The target is the component that owns the resolved connector; a
                        // connector without a component gives null.
                        if (targetCntr != null && targetCntr.component != null)
                        {
                            return targetCntr.component;
                        }
                    }
                }
            }
            catch (Exception)
            { }
            return null;
        }
        #endregion

        #region Code
        #endregion

    }
}
