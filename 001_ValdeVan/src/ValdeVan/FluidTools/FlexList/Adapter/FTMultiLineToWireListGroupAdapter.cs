/*
 * Presents a group of line adapters as one signal-path object for FlexList queries. In
 * GetPropertyValue, the display flags are true when any line has them set. Text-like properties
 * are merged from every line into one comma-separated list with combined object IDs. Everything
 * else is delegated to the first line, with source and target names exchanged when
 * SwapSourceTarget is set. Sub-object and supported-property queries are answered from the same
 * line list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalriVia;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
	/// Adapter für eine Gruppe von Leitungen als Signalpfad zu FlexList (List&lt;FTLineToWireListAdapter&gt; -> Signalpfad).
	/// </summary>
    public class FTMultiLineToWireListGroupAdapter : FlexListAdapterBase
    {
        public override FlexListObjectClass ObjectClass => DefaultObjectClasses.SignalPath;
        public override object WrappedObject => SLines;
        /// <summary>
        /// Holds the very list passed to the constructor, so later changes made to that list by its
        /// owner show up here; its first element serves as the representative line for delegated
        /// properties and for SourceComponent and TargetComponent.
        /// </summary>
        public List<FTLineToWireListAdapter> SLines { get; private set; }
        /// <summary>
        /// Taken from the first line's connectors only, and not exchanged by SwapSourceTarget; null
        /// when the list is null or empty, or when the first line or its connector is missing.
        /// </summary>
        public FTComponent SourceComponent => SLines != null && SLines.Count > 0 ? SLines[0]?.SourceConnector?.component : null;
        public FTComponent TargetComponent => SLines != null && SLines.Count > 0 ? SLines[0]?.TargetConnector?.component : null;

        /// <summary>
        /// When true, GetPropertyValue renames source and target property requests before
        /// delegating, so the group answers as if traversed in the opposite direction.
        /// </summary>
        public bool SwapSourceTarget { get; set; }

        public FTMultiLineToWireListGroupAdapter(FTProject parentProject, List<FTLineToWireListAdapter> lines, EvaluationCache cache)
        {
            SLines = lines;
        }

        /// <summary>
        /// Every exception inside is caught and turned into PropertyNotFound, so callers never see
        /// a throw from this method.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                propertyName = NormalizePropertyName(propertyName);

                if (String.IsNullOrEmpty(propertyName))
                    return FlexListPropertyValue.Empty;

                if (SLines == null || SLines.Count == 0)
                    return FlexListPropertyValue.PropertyNotFound;

                if (propertyName.StartsWith(Properties.DisplayInWireList.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // In this case, we return any(this.Line.display_in_wirelist)
                    foreach (var line in SLines)
                    {
                        // Only lines wrapping an FTLine count; the first one with the flag set
                        // decides the result and supplies the single object ID returned with it.
                        var innerLine = line.WrappedObject as GalriVia.FTLine;
                        if (innerLine != null && innerLine.display_in_tube_or_wiring_lists)
                        {
                            return FlexListPropertyValue.Create(true, innerLine.ID);
                        }
                    }
                    return FlexListPropertyValue.Create(false);
                }
                else if (propertyName.StartsWith(Properties.DisplayInPartsList.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // In this case, we return any(this.Line.display_in_partslist)
                    foreach (var line in SLines)
                    {
                        var innerLine = line.WrappedObject as GalriVia.FTLine;
                        // Same any-line rule as for the wire-list flag, read here from the _f127b_
                        // field.
                        if (innerLine != null && innerLine._f127b_)
                        {
                            return FlexListPropertyValue.Create(true, innerLine.ID);
                        }
                    }
                    return FlexListPropertyValue.Create(false);
                }
                else if (propertyName.StartsWith(Properties.Designation.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.Description.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.Page.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.DrawingLayer.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.RefInstallation.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.RefLocation.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.RefCircuit.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.DkiAttribute.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.UserAttribute.Name, StringComparison.OrdinalIgnoreCase) ||
                    propertyName.StartsWith(Properties.Link.Name, StringComparison.OrdinalIgnoreCase)
                    )
                {
                    // Both lists keep first-seen order and drop duplicates, e.g. lines answering
                    // W1, W1 and W2 give "W1, W2", with each distinct object ID listed once.
                    var propertyIdList = new List<Int64>();
                    var designations = new List<String>();
                    foreach (var line in SLines)
                    {
                        var value = line.GetPropertyValue(propertyName, dkiLanguage);
                        foreach (Int64 id in value.ObjectIDs)
                        {
                            if (!propertyIdList.Contains(id))
                                propertyIdList.Add(id);
                        }
                        // IDs are collected before this point, so a line whose value is blank or
                        // skipped still contributes its object IDs.
                        var designation = value.GetValue();
                        if (!String.IsNullOrWhiteSpace(designation))
                        {
                            if(propertyName.StartsWith(Properties.Designation.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                var curr = line.WrappedObject as GalriVia.FTLine;
                                // For Designation only, a line whose own designation starts with ?
                                // contributes its IDs but not its text.
                                if (curr != null && !String.IsNullOrWhiteSpace(curr.designation) && curr.designation.StartsWith("?"))
                                    continue;
                            }
                            if (!designations.Contains(designation))
                                designations.Add(designation);
                        }
                    }
                    if (designations.Count > 0)
                    {
                        // In this case, we return a comma-separated list of the text representations, without any duplicates
                        return FlexListPropertyValue.Create(String.Join(", ", designations), propertyIdList.ToArray());
                    }
                    else
                    {
                        // With no usable text the value is null, yet the collected IDs are still
                        // returned.
                        return FlexListPropertyValue.Create((string)null, propertyIdList.ToArray());
                    }
                }
                else if (propertyName.StartsWith(Properties.SourceConnector.Name, StringComparison.OrdinalIgnoreCase) && SwapSourceTarget)
                {
                    // Replace swaps every occurrence of the name, not only the prefix, and the
                    // renamed property is then answered by the first line below; without
                    // SwapSourceTarget none of these branches match and the name passes through
                    // unchanged.
                    propertyName = propertyName.Replace(Properties.SourceConnector.Name, Properties.TargetConnector.Name);
                }
                else if (propertyName.StartsWith(Properties.SourceComponent.Name, StringComparison.OrdinalIgnoreCase) && SwapSourceTarget)
                {
                    propertyName = propertyName.Replace(Properties.SourceComponent.Name, Properties.TargetComponent.Name);
                }
                else if (propertyName.StartsWith(Properties.TargetConnector.Name, StringComparison.OrdinalIgnoreCase) && SwapSourceTarget)
                {
                    propertyName = propertyName.Replace(Properties.TargetConnector.Name, Properties.SourceConnector.Name);
                }
                else if (propertyName.StartsWith(Properties.TargetComponent.Name, StringComparison.OrdinalIgnoreCase) && SwapSourceTarget)
                {
                    propertyName = propertyName.Replace(Properties.TargetComponent.Name, Properties.SourceComponent.Name);
                }
                else if (propertyName.StartsWith(Properties.TargetIdFrom.Name, StringComparison.OrdinalIgnoreCase) && SwapSourceTarget)
                {
                    // TargetIdFrom and TargetIdTo are exchanged both ways, in the same manner as
                    // the connector and component names.
                    propertyName = propertyName.Replace(Properties.TargetIdFrom.Name, Properties.TargetIdTo.Name);
                }
                else if (propertyName.StartsWith(Properties.TargetIdTo.Name, StringComparison.OrdinalIgnoreCase) && SwapSourceTarget)
                {
                    propertyName = propertyName.Replace(Properties.TargetIdTo.Name, Properties.TargetIdFrom.Name);
                }

                // Reached for every property not handled above, including the renamed ones; the
                // other lines of the group are not consulted.
                return SLines[0].GetPropertyValue(propertyName, dkiLanguage);
            }
            catch (Exception)
            {
            }
            return FlexListPropertyValue.PropertyNotFound;
        }

        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParameter selectParam)
        {
            // Only the ElectricalLine class yields anything, namely the group's non-null lines;
            // any other class, a null list or a missing class name gives an empty sequence.
            if (SLines != null && selectParam != null && !String.IsNullOrEmpty(selectParam.ObjectClass))
            {
                if (selectParam.ObjectClass.Equals(DefaultObjectClasses.ElectricalLine.Name, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (FlexListAdapterBase l in SLines)
                    {
                        if (l != null) yield return l;
                    }
                }
            }
        }

        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // Other properties will be provided by the wrapped objects

            if (SLines == null || SLines.Count == 0)
            {
                // With no lines, a dummy electrical line supplies the property set so the object
                // still advertises the line properties.
                var e = DefaultObjectClasses.ElectricalLine.CreateDummyObject();
                foreach (var p in e.GetSupportedProperties())
                {
                    yield return p;
                }
            }
            else
            {
                // Properties are concatenated line by line without removing duplicates, so a
                // property shared by three lines appears three times.
                foreach (var l in SLines)
                {
                    foreach (var p in l.GetSupportedProperties())
                    {
                        yield return p;
                    }
                }
            }
        }

        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            // ElectricalLine is the only sub-class reported, matching the one class
            // GetAllSubObjectsOf answers.
            yield return DefaultObjectClasses.ElectricalLine;
        }
    }
}
