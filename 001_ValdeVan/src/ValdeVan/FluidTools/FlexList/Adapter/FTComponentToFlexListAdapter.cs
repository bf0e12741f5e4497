/*
 * Exposes one FTComponent to FlexList as named property values and as connector sub-objects. A
 * requested property name is matched by case-insensitive prefix against a fixed sequence of
 * checks. Its value comes from the component, from its DKI data, from the catalogue held by the
 * EvaluationCache, or from a circuit adapter for page properties. The parent circuit is looked up
 * once through the project and then reused by value lookups and by the connector adapters this
 * class creates. GetSupportedProperties lists the names callers may request, including
 * per-attribute and per-link names, and GetAllSubObjectsOf yields visible connectors wrapped with
 * the same project, circuit and cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class FTComponentToFlexListAdapter : FlexListAdapterBase
    {
        /// <summary>
        /// The parent circuit may be passed as null. In that case ParentCircuit finds it later from
        /// the project by component ID, so a caller without the circuit at hand can still build the
        /// adapter.
        /// </summary>
        public FTComponentToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
        {
            Component = component;
            ParentProject = parentProject;
            mParentCircuit = parentCircuit;
            Cache = cache;
        }

        public override FlexListObjectClass ObjectClass
        {
            get { return DefaultObjectClasses.Component; }
        }
        public override object WrappedObject
        {
            get { return Component; }
        }
        public FTComponent Component { get; private set; }

        /// <summary>
        /// Get the parent FTCircuit object
        /// </summary>
        private FTCircuit mParentCircuit = null;
        /// <summary>
        /// Resolved lazily. When no circuit was given and a project exists, the first read asks the
        /// project which circuit holds the component's ID and stores the answer. If that lookup
        /// yields null, the stored field stays null and the lookup runs again on the next read.
        /// </summary>
        public override FTCircuit ParentCircuit
        {
            get
            {
                if (mParentCircuit == null && ParentProject != null)
                {
                    FTCircuit parentCircuit;
                    ParentProject.FindComponent(Component.ID, out parentCircuit);
                    mParentCircuit = parentCircuit;
                }

                return mParentCircuit;
            }
        }

        /// <summary>
        /// Each branch tests the normalized name with a case-insensitive StartsWith, so a name that
        /// fits several prefixes takes the first branch it reaches. A branch whose extra condition
        /// fails lets matching continue, and a name matching nothing gives PropertyNotFound. Any
        /// exception thrown while building a value is caught and also reported as PropertyNotFound,
        /// never rethrown. An empty name after normalization gives Empty instead.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                propertyName = NormalizePropertyName(propertyName);
                if (string.IsNullOrEmpty(propertyName))
                {
                    return FlexListPropertyValue.Empty;
                }

                if (Component == null)
                {
                    return FlexListPropertyValue.PropertyNotFound;
                }

                // Check if the spacial flexlist propeties are requested
                if (propertyName.StartsWith(Properties.ShortDesignation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Both circuit arguments are ParentCircuit here. AdjustedDesignation differs
                    // only in taking the cache's reference circuit as the second argument when one
                    // is set. Both results are labelled with the Designation name, not their own.
                    return FlexListPropertyValue.Create(Component.getFullDesignationSimple(ParentCircuit, ParentCircuit, ParentProject), Component.ID, Properties.Designation.Name);
                }

                if (propertyName.StartsWith(Properties.AdjustedDesignation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Component.getFullDesignationSimple(ParentCircuit, Cache?.ReferenceCircuit ?? ParentCircuit, ParentProject), Component.ID, Properties.Designation.Name);
                }

                if (propertyName.StartsWith(Properties.Designation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Component.designation, Component.ID, Properties.Designation.Name);
                }

                if (propertyName.StartsWith(Properties.Description.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // A non-empty text attribute stored on the component takes precedence. The
                    // description from the component's DKI data is used only when that attribute
                    // is null or empty.
                    string description = Component.GetAttributeValue(FTConst.CATTR_TEXT_OPT1);
                    if (string.IsNullOrEmpty(description))
                    {
                        description = Component.DKI.description;
                    }
                    return FlexListPropertyValue.Create(description, Component.ID, Properties.Description.Name);
                }

                if (propertyName.StartsWith(Properties.DisplayInPartsList.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Component._f127b_, Component.ID);
                }

                if (propertyName.StartsWith(Properties.Location.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(FTCircuit.GetComponentLocation(ParentProject, ParentCircuit, Component, false, null), Component.ID);
                }

                if (propertyName.StartsWith(Properties.DkiAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The attribute name is extracted from the requested property name. The result
                    // is labelled in the form "Name[attribute]" built from the DkiAttribute
                    // property name, and a value missing from both sources becomes an empty
                    // string.
                    var attributeName = FlexListAdapterBase.GetAttributeName(propertyName);
                    string attributeValue = null;

                    // The catalogue answers first; the component's own DKI data is the fallback.
                    if (Cache != null)
                    {
                        // The part number comes from DKI through a null-conditional, so a
                        // component without DKI data passes null as the part number to the
                        // catalogue lookup.
                        attributeValue = Cache.GetAttributeValueFromZalleviaCatalog(attributeName, Component.DKI?.part_nr, dkiLanguage);
                    }

                    if (string.IsNullOrEmpty(attributeValue))
                    {
                        attributeValue = Component.DKI.GetAttributeValue(attributeName);
                    }
                    return FlexListPropertyValue.Create(attributeValue ?? string.Empty, Component.ID, string.Format("{0}[{1}]", Properties.DkiAttribute.Name, attributeName));
                }

                if (propertyName.StartsWith(Properties.UserAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var attributeName = GetAttributeName(propertyName);
                    var attributeValue = Component.GetAttributeValue(attributeName);
                    return FlexListPropertyValue.Create(attributeValue ?? string.Empty, Component.ID, string.Format("{0}[{1}]", Properties.UserAttribute.Name, attributeName));
                }

                if (propertyName.StartsWith(Properties.Link.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var linkName = GetAttributeName(propertyName);
                    // The link name itself is the value, not its target. It counts as present when
                    // the user set the attribute, or when it is a part link on an Zallevia product.
                    // If neither holds, matching goes on to the later branches.
                    if (!string.IsNullOrWhiteSpace(Component.GetAttributeValue(linkName))
                        || (IsPartLink(linkName) && IsZalleviaProduct(Component.DKI, Component.GetAttributeValue(FTConst.CATTR_WIREBUSID))))
                    {
                        // On a match the returned label uses the UserAttribute property name with
                        // the link name in brackets.
                        return FlexListPropertyValue.Create(linkName ?? string.Empty, Component.ID, string.Format("{0}[{1}]", Properties.UserAttribute.Name, linkName));
                    }
                }

                if (propertyName.StartsWith(Properties.TextObject.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Get all attributes that are linked to the category "Text" and are visible
                    if (Component?.GraphProps?.text_box?.link_texts != null && Cache != null && Cache.AttributeResolver != null)
                    {
                        var visibleValues = new List<string>(Component.GraphProps.text_box.link_texts.Length);

                        // link_texts and link_ids are read at the same index i, so each text is
                        // resolved against the ID at its own position. For example, three links
                        // whose second resolves to null join as "a", "", "c", which leaves an
                        // empty middle line and keeps positions aligned.
                        for (var i = 0; i < Component.GraphProps.text_box.link_texts.Length; i++)
                        {
                            var textbox = Component.GraphProps.text_box.link_texts[i];
                            var actualValue = Component.GraphProps.text_box.link_ids[i];
                            var attributeValue = Cache.AttributeResolver.ResolveAttributeLink(textbox, new long[] { actualValue }, out _) ?? string.Empty;
                            // just append text, even if it's empty. This enables people to clear the text field to overwrite DKI-Field or a part link attribute
                            visibleValues.Add(attributeValue);
                    }
                        return FlexListPropertyValue.Create(string.Join(Environment.NewLine, visibleValues.ToArray()), Component.ID, Properties.TextObject.Name);
                    }
                    else if (Component?.GraphProps?.text_box?.lines != null)
                    {
                        return FlexListPropertyValue.Create(string.Join(Environment.NewLine, Component.GraphProps.text_box.lines), Component.ID, Properties.TextObject.Name);
                    }
                    else if (Component?.GraphProps?.text_box?.raw_lines != null)
                    {
                        return FlexListPropertyValue.Create(string.Join(Environment.NewLine, Component.GraphProps.text_box.raw_lines), Component.ID, Properties.TextObject.Name);
                    }
                }

                if (propertyName.StartsWith(Properties.Page.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The bare Page name asks the circuit adapter for its FullDescription. Any
                    // text after the Page prefix is passed to that adapter as its own property
                    // name, so a request made of the Page name followed by "Number" asks the
                    // circuit for "Number". A new adapter is built for each request.
                    if (propertyName.Length == Properties.Page.Name.Length)
                    {
                        var circuitAdapter = new FTCircuitToFlexListAdapter(ParentProject, ParentCircuit, Cache);
                        return circuitAdapter.GetPropertyValue(Properties.FullDescription.Name, dkiLanguage);
                    }
                    else
                    {
                        var attributeName = propertyName.Substring(Properties.Page.Name.Length);
                        var circuitAdapter = new FTCircuitToFlexListAdapter(ParentProject, ParentCircuit, Cache);
                        return circuitAdapter.GetPropertyValue(attributeName, dkiLanguage);
                    }
                }

                if (propertyName.StartsWith(Properties.ConnectionLabels.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var connectorNames = "";
                    var designationList = new List<string>();

                    // A connector is listed only if it has a connection. Its connected component
                    // must also not have the class type _e164_. A connection with no component
                    // gives a null class type through the null-conditional, which is not equal to
                    // _e164_, so that connector is kept.
                    foreach (var connector in Component.GetAllConnectors())
                    {
                        if (connector.connection != null && connector.connection.component?.ClassType != FTObject.ObjectType._e164_)
                        {
                            designationList.Add(connector.designation);
                        }
                    }

                    // Designations are joined with ", " in connector order, so connected
                    // connectors X1 and X2 give "X1, X2". With none listed the value stays an
                    // empty string rather than PropertyNotFound.
                    if (designationList.Count > 0)
                    {
                        connectorNames = string.Join(", ", designationList.ToArray());
                    }

                    return FlexListPropertyValue.Create(connectorNames, Component.ID);
                }

                // This check and the SymbolName check below also require GraphProps or DKI to be
                // present. Without them the name falls through to the Ref checks and, failing
                // those, to PropertyNotFound.
                if (propertyName.StartsWith(Properties.DrawingLayer.Name, StringComparison.OrdinalIgnoreCase) && Component.GraphProps != null)
                {
                    return FlexListPropertyValue.Create(Component.GraphProps.layer, Component.ID);
                }

                if (propertyName.StartsWith(Properties.SymbolName.Name, StringComparison.OrdinalIgnoreCase) && Component.DKI != null)
                {
                    return FlexListPropertyValue.Create(Component.DKI.sym_name, Component.ID);
                }

                if (propertyName.StartsWith(Properties.RefInstallation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Component.getFunctionName(ParentCircuit, ParentProject), Component.ID);
                }

                if (propertyName.StartsWith(Properties.RefLocation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Component.getLocationName(ParentCircuit, ParentProject), Component.ID);
                }

                if (propertyName.StartsWith(Properties.RefCircuit.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Component.getArticleName(ParentCircuit, ParentProject), Component.ID);
                }
            }
            catch (Exception)
            {
                return FlexListPropertyValue.PropertyNotFound;
            }

            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Get a list of all supported properties
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            yield return Properties.Designation;
            yield return Properties.ShortDesignation;
            yield return Properties.AdjustedDesignation;
            yield return Properties.Description;
            yield return Properties.DisplayInPartsList;
            yield return Properties.Location;

            yield return Properties.Page;

            yield return Properties.DrawingLayer;
            yield return Properties.ConnectionLabels;
            yield return Properties.SymbolName;
            yield return Properties.TextObject;
            yield return Properties.RefInstallation;
            yield return Properties.RefLocation;
            yield return Properties.RefCircuit;

            // Yield all user defined attributes
            if (Component?.UserAttributes != null)
            {
                foreach (var attribute in Component.UserAttributes)
                {
                    // User attributes are tested by name, DKI attributes below by id, and the
                    // final flag tells IsInternalAttribute which kind it is checking. Each dynamic
                    // property is keyed by id, falling back to name when id is null.
                    if (!IsInternalAttribute(attribute.name, attribute.comment, false))
                    {
                        yield return CreateDynamicProperty(Properties.UserAttribute, attribute.id ?? attribute.name);
                    }
                }
            }

            // Yield all attributes from the DKI-File
            if (Component?.DKI?.Attributes != null)
            {
                foreach (var attribute in Component.DKI.Attributes)
                {
                    if (!IsInternalAttribute(attribute.id, attribute.comment, true))
                    {
                        yield return CreateDynamicProperty(Properties.DkiAttribute, attribute.id ?? attribute.name);
                    }
                }
            }

            if (Component != null)
            {
                // If this is a zallevia product then yield all link properties
                if (IsZalleviaProduct(Component.DKI, Component.GetAttributeValue(FTConst.CATTR_WIREBUSID)))
                {
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_SWAP);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_DATASHEET);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_CAD);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_IMAGE);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_PRODUCT);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_ACCESSORIES);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_MANUAL);
                    yield return CreateDynamicProperty(Properties.Link, FTConst.CATTR_LINK_CONFIGURATOR);
                    yield break;
                }

                // Yield all custom links
                if (Component.UserAttributes != null)
                {
                    foreach (var attribute in Component.UserAttributes)
                    {
                        // Only user attributes whose comment equals the custom-link marker,
                        // ignoring case, count as links. All other user attributes were already
                        // listed above as user attributes.
                        if (!string.Equals(attribute.comment, FTConst.COMMENT_customLink, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        yield return CreateDynamicProperty(Properties.Link, attribute.id ?? attribute.name);
                    }
                }
            }
        }

        /// <summary>
        /// Enumerate all sub objects of this component
        /// </summary>
        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSubObjectSelector selectParam)
        {
            if (Component == null)
            {
                yield break;
            }

            if (selectParam == null)
            {
                yield break;
            }

            if (string.IsNullOrEmpty(selectParam.ObjectClass))
            {
                yield break;
            }

            // Check if the currently selected subobject-class is connector
            if (!selectParam.ObjectClass.Equals(DefaultObjectClasses.Connector.Name, StringComparison.OrdinalIgnoreCase))
            {
                yield break;
            }

            if (Component.ClassType == FTObject.ObjectType.ComponentGroup)
            {
                yield break; // Let's go with this for now; maybe not even required.
            }

            // Reading ParentCircuit here may trigger its lazy lookup. Each connector adapter then
            // receives the same project, circuit and cache as this one, so its values are
            // evaluated in the same context.
            var allConnectors = Component.GetAllConnectors();

            // Return all instances of connector
            foreach (var connector in allConnectors)
            {
                // Connectors without graphic properties, or whose graphic properties are not
                // visible, are left out and never wrapped.
                if (connector.GraphProps == null || !connector.GraphProps.visible)
                {
                    continue;
                }

                yield return new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, connector, Cache);
            }
        }

        /// <summary>
        /// Get all sub object classes that are supported
        /// </summary>
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            yield return DefaultObjectClasses.Connector;
        }
    }
}
