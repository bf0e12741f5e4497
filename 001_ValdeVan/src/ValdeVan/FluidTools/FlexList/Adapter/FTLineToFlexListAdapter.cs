/*
 * Wraps a single GalriVia.FTLine so FlexList evaluation can read its values by property name.
 * GetPropertyValue normalizes the requested name, tests it against a fixed sequence of name
 * prefixes and answers from the first branch that returns. Names about the line's end components,
 * end connectors or page are handled by building FTComponentToFlexListAdapter,
 * FTConnectorToFlexListAdapter or FTCircuitToFlexListAdapter instances and passing them the rest
 * of the name. The two end connectors are resolved lazily once per adapter and shared by
 * GetPropertyValue and GetAllSubObjectsOf. GetSupportedProperties lists fixed properties plus
 * dynamic ones built from the line's user and DKI attributes.
 */
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class FTLineToFlexListAdapter : FlexListAdapterBase
    {
        /// <summary>
        /// Cached result of resolving the line's own connector; it is only meaningful once
        /// m_SourceConnectorSearched is true, because null is also a valid resolved result.
        /// </summary>
        protected GalriVia.FTConnector m_SourceConnector;
        /// <summary>
        /// Separates "not yet searched" from "searched and found nothing", so a null result is not
        /// searched again on every access.
        /// </summary>
        protected bool m_SourceConnectorSearched = false;
        /// <summary>
        /// Cached result of resolving the connector that the line's connector is connected to; it
        /// is valid only after m_TargetConnectorSearched is set.
        /// </summary>
        protected GalriVia.FTConnector m_TargetConnector;
        /// <summary>
        /// Set after the first TargetConnector access, so a null result is cached like any other.
        /// </summary>
        protected bool m_TargetConnectorSearched = false;

        #region Public Interface

        /// <summary>
        /// Always reports the conduction-line class, whatever line is wrapped.
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            get { return DefaultObjectClasses.ConductionLine; }
        }

        /// <summary>
        /// Exposes the wrapped line itself, which may be null if the constructor received null.
        /// </summary>
        public override object WrappedObject
        {
            get { return Line; }
        }

        /// <summary>
        /// Set only by the constructor; the public members that use it test it for null before
        /// reading through it.
        /// </summary>
        public GalriVia.FTLine Line { get; private set; }

        public virtual GalriVia.FTConnector SourceConnector
        {
            get
            {
                // Resolution happens on first access and is reused afterwards, so later changes to
                // the line's connectors are not seen by this adapter instance.
                if (!m_SourceConnectorSearched)
                {
                    // TargetConnector resolves the other end the same way.
                    m_SourceConnector = FindRealTargetConnector(Line.connector);
                    m_SourceConnectorSearched = true;
                }
                return m_SourceConnector;
            }
        }

        /// <summary>
        /// Resolves the opposite end by starting from the connection of the line's connector rather
        /// than from the connector itself.
        /// </summary>
        public virtual GalriVia.FTConnector TargetConnector
        {
            get
            {
                if (!m_TargetConnectorSearched)
                {
                    // Line and Line.connector must be non-null here; callers reach this only after
                    // checking Line, and any exception inside GetPropertyValue is turned into
                    // PropertyNotFound.
                    m_TargetConnector = FindRealTargetConnector(Line.connector.connection);
                    m_TargetConnectorSearched = true;
                }
                return m_TargetConnector;
            }
        }

        /// <summary>
        /// Stores the arguments without validation; a null line is tolerated and makes
        /// GetPropertyValue return PropertyNotFound and the enumerators yield nothing.
        /// </summary>
        public FTLineToFlexListAdapter(GalriVia.FTProject parentProject, GalriVia.FTCircuit parentCircuit, GalriVia.FTLine line, EvaluationCache cache)
        {
            Line = line;
            ParentProject = parentProject;
            ParentCircuit = parentCircuit;
            Cache = cache;
        }

        /// <summary>
        /// Evaluates the given property for the wrapped Line and returns its value.
        /// </summary>
        /// <param name="propertyName">The property name</param>
        /// <returns>A IFlexListPropertyValue object with all information about the evaluated property.</returns>
        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            // Every exception thrown while evaluating is swallowed, and the method then returns
            // PropertyNotFound, so callers never see an exception from here.
            try
            {
                // Normalization runs first so that every prefix test below sees the cleaned name.
                propertyName = NormalizePropertyName(propertyName);

                if (string.IsNullOrEmpty(propertyName))
                    return FlexListPropertyValue.Empty;

                if (Line == null)
                {
                    return FlexListPropertyValue.PropertyNotFound;
                }

                // Matching is by case-insensitive prefix and the first branch that returns wins,
                // so the order of these checks decides which branch gets a name that starts with
                // several property names.
                if (propertyName.StartsWith(Properties.ShortDesignation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Line._f34cf_(ParentCircuit, ParentCircuit, ParentProject), Line.ID, Properties.Designation.Name);
                }

                if (propertyName.StartsWith(Properties.AdjustedDesignation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Differs from the short designation only in the second argument: the cache's
                    // reference circuit when one exists, otherwise the parent circuit. With no
                    // cache or no reference circuit both branches give the same result.
                    return FlexListPropertyValue.Create(Line._f34cf_(ParentCircuit, Cache?.ReferenceCircuit ?? ParentCircuit, ParentProject), Line.ID, Properties.Designation.Name);
                }

                if (propertyName.StartsWith(Properties.Designation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Line.designation, Line.ID, Properties.Designation.Name);
                }

                if (propertyName.StartsWith(Properties.Description.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Description falls back in three steps: the line's own overwrite attribute,
                    // then the same attribute on its DKI, then the DKI description.
                    string strDescription = Line.GetAttributeValue(GalriVia.FTConst.AttributeNameOverwriteDescription);
                    if (string.IsNullOrEmpty(strDescription))
                    {
                        strDescription = Line.DKI.GetAttributeValue(GalriVia.FTConst.AttributeNameOverwriteDescription);
                    }
                    if (string.IsNullOrEmpty(strDescription))
                    {
                        strDescription = Line.DKI.description;
                    }

                    return FlexListPropertyValue.Create(strDescription, Line.ID, Properties.Description.Name);
                }

                if (propertyName.StartsWith(Properties.DisplayInPartsList.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Line._f127b_, Line.ID);
                }

                if (propertyName.StartsWith(Properties.LineType.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Checked in this order, so a line that reports more than one kind gets the
                    // first match; a line of none of these kinds yields Empty.
                    if (Line.IsPneumatic)
                        return FlexListPropertyValue.Create("~Pneumatic", Line.ID);

                    if (Line.IsHydraulic)
                        return FlexListPropertyValue.Create("~Hydraulic", Line.ID);

                    if (Line.IsElectric)
                        return FlexListPropertyValue.Create("~Electric", Line.ID);

                    return FlexListPropertyValue.Empty;
                }

                if (propertyName.StartsWith(Properties.DkiAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The attribute name is taken from the requested property name, and the
                    // returned property name is rebuilt from it as the DKI attribute name followed
                    // by it in square brackets.
                    string attributeName = GetAttributeName(propertyName);
                    string strRetVal = null;
                    if (Cache != null)
                    {
                        // The catalog lookup through the cache, using the DKI part number and
                        // language, is tried first; the DKI's own attribute is used only when
                        // there is no cache or the lookup gives null or empty.
                        strRetVal = Cache.GetAttributeValueFromZalleviaCatalog(attributeName, Line.DKI.part_nr, dkiLanguage);
                    }
                    if (string.IsNullOrEmpty(strRetVal))
                    {
                        strRetVal = Line.DKI.GetAttributeValue(attributeName);
                    }
                    return FlexListPropertyValue.Create(strRetVal ?? "", Line.ID, propertyName: $"{Properties.DkiAttribute.Name}[{attributeName}]");
                }

                if (propertyName.StartsWith(Properties.UserAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    string attributeName = GetAttributeName(propertyName);
                    // A missing user attribute gives an empty string rather than PropertyNotFound.
                    return FlexListPropertyValue.Create(Line.GetAttributeValue(attributeName) ?? "", Line.ID, propertyName: $"{Properties.UserAttribute.Name}[{attributeName}]");
                }

                if (propertyName.StartsWith(Properties.Link.Name, StringComparison.OrdinalIgnoreCase))
                {
                    string attributeName = GetAttributeName(propertyName);
                    // The branch matches if the line has a non-blank value for the attribute, or
                    // if the name is a special link property on a configurator line. Otherwise
                    // control falls through to the later checks.
                    if (!string.IsNullOrWhiteSpace(Line.GetAttributeValue(attributeName)) ||
                        (IsSpecialLinkProperty(attributeName) && IsZalleviaConfigurator(Line.DKI, Line.GetAttributeValue(GalriVia.FTConst.AttributeNameMacUserTag))))
                    {
                        // The value returned is the attribute name, not the attribute's stored
                        // value, and it is reported under the user-attribute property name.
                        return FlexListPropertyValue.Create(attributeName ?? "", Line.ID, propertyName: $"{Properties.UserAttribute.Name}[{attributeName}]");
                    }
                }

                if (propertyName.StartsWith(Properties.SourceComponent.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // When either end is missing, control falls through to the later prefix checks
                    // rather than returning at once.
                    if (SourceConnector != null && SourceConnector.component != null)
                    {
                        long objID;
                        // An exact match returns the component's designation together with its ID.
                        // A longer name, for example the source-component name followed by a
                        // component property name, sends the suffix to a component adapter.
                        if (propertyName.Length == Properties.SourceComponent.Name.Length)
                        {
                            return FlexListPropertyValue.Create(SourceConnector.component.GetDesignationAndID(out objID), objID);
                        }
                        else
                        {
                            var propName = propertyName.Substring(Properties.SourceComponent.Name.Length);
                            // The circuit is passed on only when there is no project; with a
                            // project the component adapter gets a null circuit.
                            GalriVia.FTCircuit ParentCircuitDependentOnProject = (ParentProject == null) ? ParentCircuit : null;
                            return new FTComponentToFlexListAdapter(ParentProject, ParentCircuitDependentOnProject, SourceConnector.component, Cache).GetPropertyValue(propName, dkiLanguage);
                        }
                    }
                }

                if (propertyName.StartsWith(Properties.TargetComponent.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Mirrors the source-component branch for the other end of the line.
                    if (TargetConnector != null && TargetConnector.component != null)
                    {
                        long objID;
                        if (propertyName.Length == Properties.TargetComponent.Name.Length)
                        {
                            return FlexListPropertyValue.Create(TargetConnector.component.GetDesignationAndID(out objID), objID);
                        }
                        else
                        {
                            var propName = propertyName.Substring(Properties.TargetComponent.Name.Length);
                            GalriVia.FTCircuit ParentCircuitDependentOnProject = (ParentProject == null) ? ParentCircuit : null;
                            return new FTComponentToFlexListAdapter(ParentProject, ParentCircuitDependentOnProject, TargetConnector.component, Cache).GetPropertyValue(propName, dkiLanguage);
                        }
                    }
                }

                if (propertyName.StartsWith(Properties.SourceConnector.Name, StringComparison.OrdinalIgnoreCase))
                {
                    if (SourceConnector != null)
                    {
                        long objID;
                        // The bare name gives the designation reported by the connector together
                        // with its object ID; a suffix is evaluated by a connector adapter for the
                        // same end.
                        if (propertyName.Length == Properties.SourceConnector.Name.Length)
                        {
                            return FlexListPropertyValue.Create(SourceConnector.GetComponentDesignation(out objID), objID);
                        }
                        else
                        {
                            var propName = propertyName.Substring(Properties.SourceConnector.Name.Length);
                            return new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, SourceConnector, Cache).GetPropertyValue(propName, dkiLanguage);
                        }
                    }
                }

                if (propertyName.StartsWith(Properties.TargetConnector.Name, StringComparison.OrdinalIgnoreCase))
                {
                    if (TargetConnector != null)
                    {
                        long objID;
                        if (propertyName.Length == Properties.TargetConnector.Name.Length)
                        {
                            return FlexListPropertyValue.Create(TargetConnector.GetComponentDesignation(out objID), objID);
                        }
                        else
                        {
                            var propName = propertyName.Substring(Properties.TargetConnector.Name.Length);
                            return new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, TargetConnector, Cache).GetPropertyValue(propName, dkiLanguage);
                        }
                    }
                }

                if (propertyName.StartsWith(Properties.Location.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Joins the two end locations with a hyphen only when the source part is
                    // non-empty. Source "A" and target "B" give "A-B"; no source connector and
                    // target "B" give "B".
                    string strRetVal = "";
                    if (SourceConnector != null)
                    {
                        strRetVal = new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, SourceConnector, Cache).GetPropertyValue(Properties.Location.Name, dkiLanguage).GetValue();
                    }
                    if (TargetConnector != null)
                    {
                        var targetValue = new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, TargetConnector, Cache).GetPropertyValue(Properties.Location.Name, dkiLanguage);
                        if (!string.IsNullOrEmpty(strRetVal))
                        {
                            strRetVal += "-";
                        }
                        strRetVal += targetValue.GetValue();
                    }
                    return FlexListPropertyValue.Create(strRetVal, Line.ID);
                }

                if (propertyName.StartsWith(Properties.TargetIdFrom.Name, StringComparison.OrdinalIgnoreCase))
                {
                    string strRetVal = "";
                    // Reuses this method on the bare source names. A component "K1" with connector
                    // value "2" gives "K1:2", with the component's first object ID or 0 when it
                    // has none.
                    var value1 = GetPropertyValue(Properties.SourceComponent.Name, dkiLanguage);
                    var value2 = GetPropertyValue(Properties.SourceConnector.Name, dkiLanguage);
                    strRetVal = value1.GetValue();
                    if (!string.IsNullOrEmpty(value2.GetValue()))
                    {
                        strRetVal += ":" + value2.GetValue();
                    }
                    return FlexListPropertyValue.Create(strRetVal, (value1.ObjectIDs.Length > 0 ? value1.ObjectIDs[0] : 0));
                }

                if (propertyName.StartsWith(Properties.TargetIdTo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    string strRetVal = "";
                    // Same composition as TargetIdFrom, built from the target component and target
                    // connector values.
                    var value1 = GetPropertyValue(Properties.TargetComponent.Name, dkiLanguage);
                    var value2 = GetPropertyValue(Properties.TargetConnector.Name, dkiLanguage);
                    strRetVal = value1.GetValue();
                    if (!string.IsNullOrEmpty(value2.GetValue()))
                    {
                        strRetVal += ":" + value2.GetValue();
                    }
                    return FlexListPropertyValue.Create(strRetVal, (value1.ObjectIDs.Length > 0 ? value1.ObjectIDs[0] : 0));
                }

                if (propertyName.StartsWith(Properties.Page.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The bare page name returns the circuit's full description; any suffix is
                    // evaluated as a circuit property by a circuit adapter.
                    if (propertyName.Length == Properties.Page.Name.Length)
                    {
                        return new FTCircuitToFlexListAdapter(ParentProject, ParentCircuit, Cache).GetPropertyValue(Properties.FullDescription.Name, dkiLanguage);
                    }
                    else
                    {
                        var propName = propertyName.Substring(Properties.Page.Name.Length);
                        return new FTCircuitToFlexListAdapter(ParentProject, ParentCircuit, Cache).GetPropertyValue(propName, dkiLanguage);
                    }
                }

                if (propertyName.StartsWith(Properties.DrawingLayer.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Lines without graphic properties fall through to the remaining checks.
                    if (Line.GraphProps != null)
                    {
                        return FlexListPropertyValue.Create(Line.GraphProps.layer, Line.ID);
                    }
                }

                // These three properties are evaluated only under this license check;
                // GetSupportedProperties applies the same check, so the listed and evaluated sets
                // agree.
                if (GalriVia.SharedResources.checkLicense(GalriVia.SharedResources._f3363_.FluidDrawV7))
                {
                    if (propertyName.StartsWith(Properties.RefInstallation.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return FlexListPropertyValue.Create(Line._f34e2_(ParentCircuit, ParentProject), Line.ID);
                    }
                    if (propertyName.StartsWith(Properties.RefLocation.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return FlexListPropertyValue.Create(Line._f34e3_(ParentCircuit, ParentProject), Line.ID);
                    }
                    if (propertyName.StartsWith(Properties.RefCircuit.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return FlexListPropertyValue.Create(Line._f34e4_(ParentCircuit, ParentProject), Line.ID);
                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }
            // Reached when no branch returned, including matched branches whose conditions failed
            // and any caught exception.
            return FlexListPropertyValue.PropertyNotFound;
        }
        
    
        /// <summary>
        /// Returns all properties that are provided by this object.
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // The static properties come first in a fixed order; because this is an iterator, the
            // license check and the attribute scans below run only when enumeration reaches them.
            yield return Properties.Designation;
            yield return Properties.ShortDesignation;
            yield return Properties.AdjustedDesignation;
            yield return Properties.Description;
            yield return Properties.DisplayInPartsList;
            yield return Properties.Location;
            yield return Properties.Page;
            yield return Properties.DrawingLayer;
            yield return Properties.LineType;
            yield return Properties.SourceComponentDesignation;
            yield return Properties.ShortSourceComponentDesignation;
            yield return Properties.AdjustedSourceComponentDesignation;
            yield return Properties.SourceConnector;
            yield return Properties.TargetIdFrom;
            yield return Properties.TargetComponentDesignation;
            yield return Properties.ShortTargetComponentDesignation;
            yield return Properties.AdjustedTargetComponentDesignation;
            yield return Properties.TargetConnector;
            yield return Properties.TargetIdTo;
            if (GalriVia.SharedResources.checkLicense(GalriVia.SharedResources._f3363_.FluidDrawV7))
            {
                yield return Properties.RefInstallation;
                yield return Properties.RefLocation;
                yield return Properties.RefCircuit;
            }
            // Each user attribute not judged internal becomes a dynamic property, keyed by its id
            // or by its name when the id is null.
            if (Line != null && Line.UserAttributes != null)
            {
                foreach (var attr in Line.UserAttributes)
                {
                    if (IsInternalAttribute(attr.name, attr.comment))
                        continue;
                    yield return CreateDynamicProperty(Properties.UserAttribute, attr.id ?? attr.name);
                }
            }
            if (Line != null && Line.DKI != null && Line.DKI.attributes != null)
            {
                foreach (var attr in Line.DKI.attributes)
                {
                    // DKI attributes are filtered by their id with the extra flag set, whereas
                    // user attributes above are filtered by name.
                    if (IsInternalAttribute(attr.id, attr.comment, true))
                        continue;
                    yield return CreateDynamicProperty(Properties.DkiAttribute, attr.id ?? attr.name);
                }
            }
            if (Line != null)
            {
                // Configurator lines get a fixed set of eight link properties; other lines get a
                // link property for each user attribute whose comment matches the view-only
                // marker, compared case-insensitively.
                if (IsZalleviaConfigurator(Line.DKI, Line.GetAttributeValue(GalriVia.FTConst.AttributeNameMacUserTag)))
                {
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameMacMarkingGroup);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameMacMarkingNumber);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameMacMarkingText);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameMacMarkingComhandle);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameLinkExtension);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameLinkPrint);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameLinkFile);
                    yield return CreateDynamicProperty(Properties.Link, GalriVia.FTConst.AttributeNameLinkMarkingStyle);
                }
                else
                {
                    if (Line.UserAttributes != null)
                    {
                        foreach (var attr in Line.UserAttributes)
                        {
                            if (string.Equals(attr.comment, GalriVia.FTConst.AttributeViewOnlyInVertexgraphic, StringComparison.OrdinalIgnoreCase))
                            {
                                yield return CreateDynamicProperty(Properties.Link, attr.id ?? attr.name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all sub objects of the lines that can be filtered by a select parameter.
        /// </summary>
        /// <param name="selectParam">A selection parameter specifying the type of object that should be returned.</param>
        /// <returns>All objects that match the given selection parameter.</returns>
        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParam selectParam)
        {
            // Yields nothing for a null line, a null parameter or an empty object class; only the
            // connector class gives results.
            if (Line == null)
                yield break;
            if (selectParam == null)
                yield break;
            if (string.IsNullOrEmpty(selectParam.ObjectClass))
                yield break;

            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.Connector.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Yields at most two adapters, source then target, and builds new adapter
                // instances on each enumeration, while the resolved connectors come from this
                // adapter's cache.
                if (SourceConnector != null)
                {
                    yield return new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, SourceConnector, Cache);
                }
                if (TargetConnector != null)
                {
                    yield return new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, TargetConnector, Cache);
                }
            }
        }

        /// <summary>
        /// Returns all sub object classes of the line that are supported by this adapter.
        /// </summary>
        /// <returns>All supported child objects of the adapted Line</returns>
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            // Connectors are the only child class, matching what GetAllSubObjectsOf can return.
            yield return DefaultObjectClasses.Connector;
        }
        
        #endregion Public Interface
    }
}
