/*
 * Exposes a cross-reference component as flex list property values: Designation, ReferenceLabel
 * and TargetLocation are answered here, and every other name goes to the base component adapter.
 * The label comes from the component's own Label attribute or, failing that, from its group
 * members, and TargetLocation resolves only when that label is non-blank. FindTargetComponent
 * finds the other end of the reference by a shared _f35c0_ value, by the name text of a jump
 * object, or by a cable's own ID. The Location of that target is read through a new plain
 * component adapter that shares this adapter's cache. Failures inside the lookups are swallowed
 * and surface as Empty, PropertyNotFound or a null target.
 */
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class CrossReferenceToFlexListAdapter : FTComponentToFlexListAdapter
    {
        #region Properties

        /// <summary>
        /// Ties this adapter to the CrossReference object class rather than the base component
        /// class.
        /// </summary>
        public override FlexListObjectClass ObjectClass { get { return FlexListAdapterBase.DefaultObjectClasses.CrossReference; } }
        #endregion

        #region Constructor
        public CrossReferenceToFlexListAdapter(GalriVia.FTProject parentProject, GalriVia.FTCircuit parentCircuit, FTComponent component, EvaluationCache cache) : base(parentProject, parentCircuit, component, cache)
        { }

        /// <summary>
        /// Names are normalized, then matched by case-insensitive prefix in the order Designation,
        /// ReferenceLabel, TargetLocation, so a name beginning with an earlier prefix never reaches
        /// a later branch; any exception ends in PropertyNotFound.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string name, string dkiLanguage)
        {
            try
            {
                name = FlexListAdapterBase.NormalizePropertyName(name);
                // An empty normalized name gives Empty, while a missing component gives
                // PropertyNotFound, so a blank request and an unreadable object produce different
                // results.
                if (String.IsNullOrEmpty(name))
                {
                    return FlexListPropertyValue.Empty;
                }

                if (Component == null)
                {
                    return FlexListPropertyValue.PropertyNotFound;
                }

                if (name.StartsWith(FlexListAdapterBase.Properties.Designation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The designation is the first text line of the component returned by
                    // GetFirstComponentHavingElement, not of this component; no such component, no
                    // text box or no lines gives Empty.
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
                    // Components with a blank label get Empty without any target search, and this
                    // includes every component not marked as a cross-reference object.
                    if (string.IsNullOrWhiteSpace(GetCrossReferenceLabel(Component)))
                        return FlexListPropertyValue.Empty;
                    GalriVia.FTComponent targetComponent = FindTargetComponent(Component);
                    if (targetComponent != null)
                    {
                        // The target adapter receives the circuit only when there is no project;
                        // when a project is present it receives null for the circuit, along with
                        // the shared Cache.
                        GalriVia.FTCircuit circuit = ParentProject == null ? ParentCircuit : null;
                        FTComponentToFlexListAdapter adapter = new FTComponentToFlexListAdapter(ParentProject, circuit, targetComponent, Cache);
                        // The same language is passed on, so TargetLocation reports whatever the
                        // plain component adapter reports as the target's Location.
                        return adapter.GetPropertyValue(FlexListAdapterBase.Properties.Location.Name, dkiLanguage);
                    }
                    else
                    {
                        return FlexListPropertyValue.Empty;
                    }
                }
                // Names that match none of the prefixes above fall through to the component
                // adapter.
                return base.GetPropertyValue(name, dkiLanguage);
            }
            catch (Exception)
            { }
            return FlexListPropertyValue.PropertyNotFound;
        }
        /// <summary>
        /// Yields exactly these four properties; nothing from base.GetSupportedProperties is added.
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
            // Cross references have no sub-classes, so the sequence is always empty.
            yield break;
        }

        /// <summary>
        /// Returns String.Empty for a null or non-cross-reference component. Otherwise it returns
        /// the component's own Label, or else the first non-blank Label among group_members. If all
        /// are blank, the last value read is returned and may be null or whitespace. Example: own
        /// Label "" and members with "" and "X1" gives "X1".
        /// </summary>
        private string GetCrossReferenceLabel(GalriVia.FTComponent crossReferenceComponent)
        {
            if (crossReferenceComponent == null)
                return String.Empty;
            if (!crossReferenceComponent.is_cross_reference_object)
                return String.Empty;

            string value = crossReferenceComponent.GetAttributeValue("Label"); // try to find the first cross reference label in the symbol which is not empty

            if (String.IsNullOrWhiteSpace(value) && crossReferenceComponent.group_members != null)
            {
                foreach (FTComponent attribute in crossReferenceComponent.group_members)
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
        /// Search order: a shared cross-reference label, then a cross-reference jump object, then a
        /// cable. Any failure ends as null.
        /// </summary>
        private FTComponent FindTargetComponent(GalriVia.FTComponent c)
        {
            FTComponent[] allComponents;
            try
            {
                // When a label is set this branch is final: it returns either a match or
                // null, and the other searches are never tried.
                if (!String.IsNullOrEmpty(c._f35c0_))
                {
                    //We search at first for a component with the same label
                    try
                    {
                        // allComponents stays null when there is neither a project nor a circuit,
                        // and in that case the search is skipped.
                        allComponents = null;
                        if (ParentProject != null)
                            allComponents = ParentProject._f43a8_().ToArray();
                        else if (ParentCircuit != null)
                            allComponents = ParentCircuit.Components.ToArray();
                        // At least two components are needed because a match must be a different
                        // object from c; the check below uses reference inequality, so c's own
                        // entry is skipped.
                        if (allComponents != null && allComponents.Length > 1)
                        {
                            string compID = c._f35c0_;

                            foreach (GalriVia.FTComponent component in allComponents)
                            {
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
                // Both stay null unless set below. The original component only feeds the search
                // name, while the jump object decides whether a name search happens at all.
                GalriVia.FTComponent Cross_Reference_original_component = null;
                GalriVia.FTComponent Cross_Reference_Jump_object = null;

                // Two or more child objects mark a cross-reference symbol with its own origin and
                // target; otherwise an object with a text box is treated as its own jump object.
                if (c.group_members != null && c.group_members.Count >= 2)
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
                    // The search name starts empty and is refined in two steps, each of which can
                    // overwrite the previous one.
                    string forSearchName = "";
                    if (Cross_Reference_original_component != null)
                    {
                        // The Reference attribute is the default. When the origin's text box is
                        // not linked, its first text line replaces it, or "" when the text box has
                        // no lines.
                        forSearchName = Cross_Reference_original_component.GetAttributeValue("Reference");

                        if (!Cross_Reference_original_component.GraphProps.text_box.IsLinkedText)
                            forSearchName = Cross_Reference_original_component.GraphProps.text_box != null &&
                                            Cross_Reference_original_component.GraphProps.text_box.lines != null &&
                                            Cross_Reference_original_component.GraphProps.text_box.lines.Length > 0 ?
                                            Cross_Reference_original_component.GraphProps.text_box.lines[0]
                                          : "";
                    }

                    try // extract the object name by removing the suffix in the text_content. It overwrite the name given by the attribute "reference".
                    {
                        if (
                            Cross_Reference_Jump_object != null &&
                            Cross_Reference_Jump_object.GraphProps.text_box != null &&
                            Cross_Reference_Jump_object.GraphProps.text_box.raw_lines != null &&
                            Cross_Reference_Jump_object.GraphProps.text_box.raw_lines.Length > 0 &&
                            !string.IsNullOrEmpty(Cross_Reference_Jump_object.GraphProps.text_box.raw_lines[0])
                            )
                        {
                            string orgXRef = Cross_Reference_Jump_object.GraphProps.text_box.raw_lines[0];
                            // Only one suffix is stripped, tested in the order right target, left
                            // target, plain target; if none matches, the name from the origin
                            // component is kept. Example: a raw first line made of "M2" followed
                            // by the right-target constant becomes "M2".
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
                    // Resolution receives both the circuit and the project, and an empty search
                    // name is passed on unchanged.
                    targetcomponents = GalriVia.FTCircuit.ResolveComponents(forSearchName, ParentCircuit, proj);

                    if (targetcomponents != null)
                    {
                        // The first resolved component that is neither null nor c itself wins; if
                        // none qualifies, control reaches the final return null.
                        foreach (GalriVia.FTComponent component in targetcomponents)
                        {
                            if (component != null && c != component)
                            {
                                return component;
                            }
                        }
                    }
                }
                //3rd case: the object is a cable
                else if (c._type == FTObject.ObjectType.Cable && c.Cable != null)
                {
                    try
                    {
                        GalriVia.FTCircuit foundObjectCircuit = ParentCircuit;
                        // The lookup key is c's own ID, so the result is whatever component the
                        // circuit, or the project as a fallback, holds under that ID.
                        GalriVia.FTComponent foundObject = ParentCircuit.FindComponent(c.ID);
                        // The current circuit is searched first and the whole project only as a
                        // fallback.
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
            }
            catch (Exception)
            { }
            // Reached when no branch returns a component or when any step throws.
            return null;
        }
        #endregion

        #region Code
        #endregion

    }
}
