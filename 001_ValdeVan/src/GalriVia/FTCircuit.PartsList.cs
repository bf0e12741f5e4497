/*
 * Turns circuit data into text for a component's text box, both by resolving attribute and
 * reference placeholders and by building tab-separated parts list tables from the components of
 * selected circuits. UpdatePartsLists first reconciles each parts-list text box's circuit ID list
 * with its string list. It then builds header columns from the setting titles, calls
 * AppendPartsListRows once per listed circuit, and repeats the whole pass whenever a new column
 * conflict turns up, before sorting, paging and writing the result to TextLines. Only the
 * conflict_columns dictionary is carried between passes; the row table, grouping map and set of
 * added component IDs are rebuilt each pass. Smaller helpers look up user attributes by name, map
 * catalog column ids to catalog fields, apply catalog data and translations, and set terminal
 * positions from their terminal strips.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Text;
using static GalriVia.XMLInOut;

namespace GalriVia
{
    public partial class FTCircuit      
    {
        #region RESOLVE TEXT REFERENCES
        /// <summary>
        /// Resolves every entry of text to a display string. It tries in turn a precomputed entry
        /// of values, the object in comp.attached_object, the reference dictionary and comp's own
        /// attributes. The array is returned only when every non-blank entry resolved; then
        /// source_ids receives the chosen id per entry and source_id_lists one id per split part.
        /// Otherwise the result is null and the two ref arguments are not reassigned, although
        /// entries of source_ids can still be overwritten in place by the ".~Frm" lookup.
        /// </summary>
        private static string[] _f3014_(string prefix, string alternative_prefix, FTObject.ReferenceDictionary references, FTComponent comp,
            string[] text, string[] values, DesignationFormat format, string format_arg1, string format_arg2, string format_arg3,
            string circuit_prefix, FTProject prj, long preferred_id, FTCircuit circ, char separator,
            ref long[] source_ids, ref long[][] source_id_lists)
        {
            // Any exception ends resolution and falls through to the null return, so callers
            // cannot tell a failure from an unresolved reference.
            try
            {
                // With no references or no text the method returns null, not an empty array.
                if (references != null && references.Count > 0 && text != null && text.Length != 0)
                {
                    // all_resolved turns false at the first part that no lookup resolves, but the
                    // loop goes on, so later entries are still computed before everything is
                    // discarded.
                    bool all_resolved = true;
                    // ids, id_lists and result run parallel to text; a blank entry leaves its
                    // result null and its id 0 and does not count as unresolved.
                    long[] ids = new long[text.Length];
                    List<long>[] id_lists = new List<long>[text.Length];
                    string[] result = new string[text.Length];
                    for (int index = 0; index < text.Length; index++)
                    {
                        id_lists[index] = new List<long>();
                        bool use_values = true;
                        // An entry containing the separator is treated as compound: its
                        // precomputed value is ignored unless prefix is set and the text box's
                        // first link name starts with it, so its parts are resolved one by one
                        // below.
                        if (text[index].Contains(separator))
                        {
                            if (prefix == null || !comp.GraphProps.text_box.LinkNames[0].StartsWith(prefix))
                            {
                                use_values = false;
                            }
                        }

                        // Because && binds tighter than ||, an attribute matches when its non-null
                        // name or its non-null id ends the text; the first matching circuit
                        // attribute supplies the source id of this entry.
                        if (comp.GraphProps.layer < 1 && text[index].Contains(".~Frm") && circ.UserAttributes != null)
                        {
                            foreach (FTComponent.ComponentAttribute atr in circ.UserAttributes)
                            {
                                if (atr.name != null && text[index].EndsWith(atr.name) || atr.id != null && text[index].EndsWith(atr.id))
                                {
                                    source_ids[index] = atr.ID;
                                    break;
                                }
                            }
                        }

                        // The precomputed value is taken as it is, together with the entry's
                        // incoming source id, when values has a non-null entry here, use_values
                        // survived the separator check, the text box has LinkIds and source_ids is
                        // long enough.
                        if (values != null && values.Length > index && values[index] != null && use_values && comp.GraphProps.text_box.LinkIds != null && source_ids.Length > index)
                        {
                            ids[index] = source_ids[index];
                            result[index] = values[index];
                            id_lists[index].Add(source_ids[index]);
                        }
                        else if (!string.IsNullOrWhiteSpace(text[index]))
                        {
                            string key = text[index];
                            bool found = false;
                            // The attached object is tried before the references, and only three
                            // of its types are handled; any other type leaves found false.
                            if (comp.attached_object != null)
                            {
                                if (comp.attached_object is FTComponent)
                                {
                                    FTComponent parent = (FTComponent)comp.attached_object;
                                    // A key ending in FTConst.DotObjectID resolves to the parent's
                                    // designation rather than to one of its attributes.
                                    if (key.EndsWith(FTConst.DotObjectID))
                                    {
                                        FTCircuit owner;
                                        // circuit_prefix is a parameter, so replacing it with the
                                        // owning circuit's _f2e30_ here also changes the prefix
                                        // used by every later entry of this call.
                                        if (comp._f9de_ > 0 && prj != null && prj.FindComponent(comp._f9de_, out owner) != null && owner != null)
                                        {
                                            circuit_prefix = owner._f2e30_;
                                        }
                                        // When parent._f34d7_._f39ce_ is true the designation is
                                        // built by _f34e5_ from the three format arguments and the
                                        // circuit prefix; otherwise the stored designation is
                                        // used.
                                        if (parent._f34d7_._f39ce_)
                                        {
                                            result[index] = parent._f34e5_(format, format_arg1, format_arg2, format_arg3, circuit_prefix);
                                        }
                                        else
                                        {
                                            result[index] = parent.designation;
                                        }
                                        ids[index] = parent.ID;
                                        found = true;
                                    }
                                    else
                                    {
                                        // An attribute matches when the key ends in a dot followed
                                        // by its name, or by its id when that id is not blank; the
                                        // first match in AllAttributes decides.
                                        foreach (FTComponent.ComponentAttribute atr in parent.AllAttributes)
                                        {
                                            if (key.EndsWith("." + atr.name) || !string.IsNullOrWhiteSpace(atr.id) && key.EndsWith("." + atr.id))
                                            {
                                                // An empty attribute value gives way to the
                                                // reference dictionary when that holds an entry for
                                                // the full key. The break leaves found false, so the
                                                // split lookup below runs instead; with no such
                                                // entry the empty value is used and counts as
                                                // resolved.
                                                if ((atr.value == null || atr.value.Length <= 0) && references.GetValue(key) != null)
                                                {
                                                    break;
                                                }
                                                result[index] = atr.value;
                                                ids[index] = atr.ID;
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (comp.attached_object is FTConnector)
                                {
                                    FTConnector connector = (FTConnector)comp.attached_object;
                                    // A connector resolves only the object-ID key, and only when
                                    // its component is set; attribute keys are left to the lookups
                                    // below.
                                    if (connector.component != null && key.EndsWith(FTConst.DotObjectID))
                                    {
                                        result[index] = connector.DesignationUnique;
                                        ids[index] = connector.ID;
                                        found = true;
                                    }
                                }
                                else if (comp.attached_object is FTLine)
                                {
                                    FTLine line = (FTLine)comp.attached_object;
                                    if (key.EndsWith(FTConst.DotObjectID))
                                    {
                                        // Same choice as for a parent component, except that a
                                        // null _f34d7_ falls back to the stored designation.
                                        if (line._f34d7_ != null && line._f34d7_._f39ce_)
                                        {
                                            result[index] = line._f34e5_(format, format_arg1, format_arg2, format_arg3, circuit_prefix);
                                        }
                                        else
                                        {
                                            result[index] = line.designation;
                                        }
                                        ids[index] = line.ID;
                                        found = true;
                                    }
                                    else
                                    {
                                        // Attribute matching and the empty-value rule are the same
                                        // as for a parent component.
                                        foreach (FTComponent.ComponentAttribute atr in line.AllAttributes)
                                        {
                                            if (key.EndsWith("." + atr.name) || !string.IsNullOrWhiteSpace(atr.id) && key.EndsWith("." + atr.id))
                                            {
                                                if ((atr.value == null || atr.value.Length <= 0) && references.GetValue(key) != null)
                                                {
                                                    break;
                                                }
                                                result[index] = atr.value;
                                                ids[index] = atr.ID;
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (!found)
                            {
                                // The entry is rebuilt from an empty string as the concatenation
                                // of its resolved parts.
                                result[index] = "";
                                string[][] parts;
                                // Keys that start with prefix are passed '\0' as the split
                                // character instead of separator.
                                if (prefix != null && key.StartsWith(prefix))
                                {
                                    parts = FTComponent.ComponentGraphics.FTTextBox._f367b_(key, '\0');
                                }
                                else
                                {
                                    parts = FTComponent.ComponentGraphics.FTTextBox._f367b_(key, separator);
                                }

                                // Each part is a triple of leading text, key and trailing text;
                                // the leading text is appended before the lookup whether or not
                                // the key resolves.
                                foreach (string[] part in parts)
                                {
                                    long part_id = -1;
                                    found = false;
                                    string leading = part[0];
                                    key = part[1];
                                    string trailing = part[2];
                                    result[index] += leading;

                                    // The dictionary is tried with the bare key, then with
                                    // alternative_prefix in front and then with prefix in front; a
                                    // null prefix concatenates as an empty string, so that last
                                    // try repeats the bare key.
                                    Dictionary<long, string> refvalues = references.GetValue(key);
                                    if (refvalues == null)
                                    {
                                        refvalues = references.GetValue(alternative_prefix + key);
                                    }
                                    if (refvalues == null)
                                    {
                                        refvalues = references.GetValue(prefix + key);
                                    }
                                    if (refvalues != null && refvalues.Count > 0)
                                    {
                                        // The entry's own source id wins, then preferred_id, then
                                        // the first key the dictionary enumerates. For example
                                        // with values {5: "A", 9: "B"}, a source id of -1 and
                                        // preferred_id 9, the part becomes "B" and ids[index]
                                        // becomes 9; a preferred_id of 3 falls through to the
                                        // first key.
                                        long ref_id = -1;
                                        if (source_ids != null && source_ids.Length > index && source_ids[index] >= 0 && refvalues.ContainsKey(source_ids[index]))
                                        {
                                            ref_id = source_ids[index];
                                        }
                                        if (ref_id < 0 && refvalues.ContainsKey(preferred_id))
                                        {
                                            ref_id = preferred_id;
                                        }
                                        if (ref_id < 0)
                                        {
                                            ref_id = refvalues.Keys.First();
                                        }
                                        string refvalue = refvalues[ref_id];
                                        // A null value under the chosen id counts as unresolved,
                                        // even when another id holds a value.
                                        if (refvalue != null)
                                        {
                                            result[index] += refvalue;
                                            ids[index] = ref_id;
                                            part_id = ref_id;
                                            found = true;
                                        }
                                    }

                                    // Falls back to comp's own attributes. A key matches by exact
                                    // name, by id when it starts with "~", or by id after dropping
                                    // the dot when it starts with ".~"; for example ".~X" matches
                                    // an attribute whose id is "~X".
                                    if (!found)
                                    {
                                        foreach (FTComponent.ComponentAttribute atr in comp.AllAttributes)
                                        {
                                            if (atr.name == key || (key.StartsWith("~") && atr.id == key || key.StartsWith(".~") && atr.id == key.Substring(1)))
                                            {
                                                result[index] += atr.value;
                                                ids[index] = atr.ID;
                                                part_id = atr.ID;
                                                found = true;
                                                break;
                                            }
                                        }
                                    }

                                    // When SharedResources._f3369_ returns true for FluidDrawV6, a
                                    // key wrapped in double quotes is a literal and resolves to
                                    // itself without the quotes. ids[index] is set to -1 in this
                                    // branch even when the literal resolves.
                                    if (!found && SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                                    {
                                        if (key.StartsWith("\"") && key.EndsWith("\""))
                                        {
                                            found = true;
                                            result[index] += key.Trim('"');
                                        }
                                        ids[index] = -1;
                                    }

                                    // The separator is appended after every part, the last
                                    // included. For example parts ("", "a", "") and ("x", "b", "")
                                    // resolving to "1" and "2" with separator ';' give "1;x2;".
                                    result[index] += trailing + separator;
                                    // One id is kept per part, -1 for a part resolved as a literal
                                    // or not at all, so source_id_lists entries line up with the
                                    // parts.
                                    id_lists[index].Add(part_id);
                                    if (!found)
                                    {
                                        all_resolved = false;
                                    }
                                }

                                // Since every part appends the separator, the result is only empty
                                // when the split produced no parts, and that case is stored as
                                // null.
                                if (string.IsNullOrEmpty(result[index]))
                                {
                                    result[index] = null;
                                }
                            }
                        }
                        else
                        {
                            // A blank entry still gets a single -1 so that every entry has a
                            // non-empty id list.
                            id_lists[index].Add(-1);
                        }
                    }

                    // The out arrays and the result are handed back only when nothing failed; a
                    // single unresolved part discards the whole array.
                    if (all_resolved)
                    {
                        source_ids = ids;
                        source_id_lists = new long[id_lists.Length][];
                        for (int i = 0; i < source_id_lists.Length; i++)
                        {
                            source_id_lists[i] = id_lists[i].ToArray();
                        }
                        return result;
                    }
                }
            }
            catch { }
            return null;
        }
        #endregion

        #region PARTS LIST COMPATIBILITY IF

        #region GET USER ATTRIBUTE
        /// <summary>
        /// Returns the value of the first user attribute whose name equals name exactly, compared
        /// case-sensitively. A missing attribute and an attribute with a null value both give null;
        /// HasAttribute tells them apart.
        /// </summary>
        public string GetAttributeValue(string name)
        {
            if (this.UserAttributes!= null)
            {
                foreach (FTComponent.ComponentAttribute atr in this.UserAttributes)
                {
                    if (atr.name == name)
                    {
                        return atr.value;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reports whether any user attribute has exactly this name, with the same comparison as
        /// GetAttributeValue; false when UserAttributes is null.
        /// </summary>
        public bool HasAttribute(string name)
        {
            if (this.UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute atr in this.UserAttributes)
                {
                    if (atr.name == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion


        #region PARTS LIST COMPATIBILITY FUNCTIONS
        /// <summary>
        /// Looks up part_nr in part_nr_mapping and returns the catalog field that belongs to the
        /// column id; only four column ids are recognized. An unknown id, a missing part number, a
        /// null mapping or any exception gives null, which AppendPartsListRows treats as no catalog
        /// value.
        /// </summary>
        public static string GetCatalogColumnValue(string id, string part_nr, Dictionary<string, DkiDbStruct> part_nr_mapping)
        {
            try
            {
                if (part_nr_mapping != null && part_nr != null && part_nr_mapping.ContainsKey(part_nr))
                {
                    DkiDbStruct dki = part_nr_mapping[part_nr];
                    if (id == FTConst.DKIType)
                    {
                        return dki.type;
                    }
                    else if (id == FTConst._f3fd1_)
                    {
                        return dki._f1f2a_;
                    }
                    else if (id == FTConst.DKIOther)
                    {
                        return dki._f1f2b_;
                    }
                    else if (id == FTConst.DKIUnit)
                    {
                        return dki._f1f2d_;
                    }
                }
            }
            catch { }
            return null;
        }
        
        /// <summary>
        /// Appends one row per eligible component of circ to table. With grouping on, rows with the
        /// same key are merged instead. It returns false only when a cell conflict flags a column
        /// not flagged before and abort_on_double_entries is set. Exceptions are swallowed and
        /// reported as true.
        /// </summary>
        private static bool AppendPartsListRows(FTCircuit circ, int header_count, 
            Dictionary<string, int> column_indices, Hashtable unique_rows, List<string[]> table, 
            List<DkiDbStruct> catalog, string lang,
            bool group_parts, bool user_attribs_override_catalog_data, 
            SharedResources.LanguageTable translations, bool abort_on_double_entries, 
            Dictionary<string, bool> conflict_columns, bool include_all_components,
            HashSet<long> added_components)
        {
            try
            {
                // A circuit with no export table lines adds nothing and reports success.
                if (circ.export_table.lines != null)
                {
                    // The catalog is indexed by part number once per call; for duplicate part
                    // numbers the first entry is kept.
                    Dictionary<string, DkiDbStruct> dkicache = null;
                    if (catalog != null)
                    {
                        dkicache = new Dictionary<string, DkiDbStruct>(catalog.Count);
                        foreach (DkiDbStruct dki in catalog)
                        {
                            if (!dkicache.ContainsKey(dki.partno))
                            {
                                dkicache.Add(dki.partno, dki);
                            }
                        }
                    }

                    // custom_atr maps the display form of each column key, as produced by _f343d_
                    // for lang, to its column. This lets a source column whose header text equals
                    // that form be placed even when neither its text nor its id is a column key.
                    Dictionary<string, int> custom_atr = new Dictionary<string, int>();
                    if (user_attribs_override_catalog_data)
                    {
                        foreach (string key in column_indices.Keys)
                        {
                            custom_atr[SharedResources._f343d_(key, lang, false)] = column_indices[key];
                        }
                    }

                    #region PARTS_LISTS
                    foreach (ObjectRow component in circ.export_table.lines)
                    {
                        if (include_all_components || !component.selected) //only add component if user wants to
                        {
                            // added_components is shared by all circuits of one pass, so a
                            // component reached through several circuits appears only once in the
                            // list.
                            if (added_components.Contains(component.obj.ID))
                            {
                                continue;
                            }
                            added_components.Add(component.obj.ID);

                            // The extra slot at header_count holds the component ID, set with the
                            // first non-empty cell; UpdatePartsLists drops it before printing.
                            string[] tmprow = new string[header_count + 1];
                            int source_column = 0;
                            int title_column = -1;
                            int titlelocation_column = -1;
                            int titlelocation_column_count = 0;
                            // alreadyappended holds, per target column, the text that goes into
                            // the grouping key.
                            string[] alreadyappended = new string[column_indices.Count];
                            foreach (string value in component.columns)
                            {
                                int currenttarget = -1;
                                // A source column is placed by its header text and then by its id,
                                // so when both are column keys the id decides.
                                string id = circ.export_table.cells[source_column]._f2d_;
                                string text = circ.export_table.cells[source_column].text;
                                if (text != null && column_indices.ContainsKey(text))
                                {
                                    currenttarget = column_indices[text];
                                }
                                if (id != null && column_indices.ContainsKey(id))
                                {
                                    currenttarget = column_indices[id];
                                }

                                // In override mode an unplaced column is retried with its header
                                // text translated through the language table and looked up in
                                // custom_atr.
                                if (user_attribs_override_catalog_data && currenttarget < 0 && text != null)
                                { 
                                    if (translations != null && translations.id_texts.ContainsKey(text))
                                    {
                                        text = translations.id_texts[text].Trim('\t');
                                    }

                                    if (custom_atr.ContainsKey(text))
                                    {
                                        currenttarget = custom_atr[text];
                                    }
                                }

                                // Only targets inside the header range are written, so the ID slot
                                // at header_count can never receive a cell value.
                                if (currenttarget >= 0 && currenttarget >= 0 && currenttarget < header_count)
                                {
                                    // Each raw value carries a leading marker character that is
                                    // dropped here before trimming; for example "-Brass " becomes
                                    // "Brass". Cells left empty after this are skipped and never
                                    // overwrite an earlier value.
                                    string cleanvalue = string.IsNullOrEmpty(value) ? "" : value.Substring(1);
                                    cleanvalue = cleanvalue.Trim(" \t\n\r".ToCharArray());
                                    if (!string.IsNullOrEmpty(cleanvalue))
                                    {
                                        // cachedstring keeps what an earlier source column wrote
                                        // to the same target, so a differing value can be detected
                                        // as a conflict.
                                        string cachedstring = tmprow[currenttarget];
                                        tmprow[currenttarget] = cleanvalue;
                                        if (tmprow[header_count] == null)
                                        {
                                            tmprow[header_count] = component.obj.ID.ToString();
                                        }

                                        if (value != null && value.Length > 0)
                                        {
                                            if (translations != null)
                                            {
                                                // Ordinary values are replaced by their translation
                                                // when the language table has one; values marked
                                                // with '-' in a column that has an id are handled as
                                                // catalog data below.
                                                if (id == null || !value.StartsWith("-"))
                                                {
                                                    if (translations.id_texts.ContainsKey(cleanvalue))
                                                    {
                                                        tmprow[currenttarget] = translations.id_texts[cleanvalue].Trim('\t');
                                                    }
                                                }
                                            }
                                            // For a '-' value the catalog is consulted only when
                                            // the object's DKI._f1c96_ is null. A catalog hit
                                            // replaces the cell; otherwise the cell falls back to
                                            // its translation.
                                            if (id != null && value.StartsWith("-"))
                                            {
                                                string part_nr = "";
                                                string dkival = null;
                                                if (component.obj is FTComponent)
                                                {
                                                    part_nr = ((FTComponent)component.obj).DKI.part_nr;
                                                    if (((FTComponent)component.obj).DKI._f1c96_ == null)
                                                    {
                                                        dkival = GetCatalogColumnValue(id, part_nr, dkicache);
                                                    }
                                                }
                                                else if (component.obj is FTLine)
                                                {
                                                    part_nr = ((FTLine)component.obj).DKI.part_nr;
                                                    if (((FTLine)component.obj).DKI._f1c96_ == null)
                                                    {
                                                        dkival = GetCatalogColumnValue(id, part_nr, dkicache);
                                                    }
                                                }

                                                if (dkival != null)
                                                {
                                                    tmprow[currenttarget] = dkival;
                                                }
                                                else if (translations != null)
                                                {
                                                    if (translations.id_texts.ContainsKey(cleanvalue))
                                                    {
                                                        tmprow[currenttarget] = translations.id_texts[cleanvalue].Trim('\t');
                                                    }
                                                }
                                            }

                                            // When a later column writes to a cell that already
                                            // holds a different value, every key mapped to that
                                            // cell is flagged as a conflict. The caller uses these
                                            // flags to split the columns on the next pass; a
                                            // conflict whose keys were all flagged already cannot
                                            // be split further and does not abort again.
                                            if (!user_attribs_override_catalog_data && !string.IsNullOrEmpty(cachedstring))
                                            {
                                                if (cachedstring != tmprow[currenttarget])
                                                {
                                                    bool new_conflict = false;
                                                    foreach (string key in column_indices.Keys)
                                                    {
                                                        if (column_indices[key] == currenttarget)
                                                        {
                                                            new_conflict |= !conflict_columns.ContainsKey(key);
                                                            conflict_columns[key] = true;
                                                        }
                                                    }

                                                    if (abort_on_double_entries && new_conflict)
                                                    {
                                                        return false; // kill the entire parts list and give the warning message
                                                    }
                                                    // For a header cell the first value is kept. The
                                                    // column counter is advanced here because continue
                                                    // skips the increment at the end of the loop, and
                                                    // this cell also contributes nothing to the cell
                                                    // count or the grouping key.
                                                    if (circ.export_table.cells[source_column].isHeader)
                                                    {
                                                        tmprow[currenttarget] = cachedstring; // stick with first value
                                                        source_column++;
                                                        continue;
                                                    }
                                                }
                                            }

                                            // titlelocation_column_count counts the cells that
                                            // were written; a row with none is only added when the
                                            // FindTarget column exists.
                                            titlelocation_column_count++;
                                            // With grouping on, the object-ID and "~TitleLocation"
                                            // columns are only remembered, not keyed, so parts
                                            // that differ only in title or location merge into one
                                            // row. Every other written cell adds its column key
                                            // and raw value to the key, with "~" keys translated
                                            // first.
                                            if (group_parts) //if order, quantity and title location should be extracted
                                            {
                                                string txt = id != null ? id : text;
                                                if (txt != null)
                                                {
                                                    if (txt == FTConst.ObjectID) // for title concatenation
                                                    {
                                                        title_column = source_column;
                                                    }
                                                    else if (txt == "~TitleLocation") // for title location concatenation
                                                    {
                                                        titlelocation_column = source_column;
                                                    }
                                                    else if (txt.StartsWith("~"))
                                                    {
                                                        alreadyappended[currenttarget] = SharedResources._f343d_(txt, lang, false) + value;
                                                    }
                                                    else
                                                    {
                                                        alreadyappended[currenttarget] = txt + value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                source_column++;
                            }
                            // Columns that added nothing stay null and join as empty text, so each
                            // position keeps its place; for example entries "aX", null and "bY"
                            // give the key "aX++bY".
                            string current_part_nr = String.Join("+", alreadyappended);
                            // A repeated key merges into the first row with that key: its quantity
                            // goes up by one, for example from "2" to "3", and titles and
                            // locations are appended after ", " without their marker character.
                            // The new row is discarded.
                            if (group_parts && unique_rows.ContainsKey(current_part_nr))
                            {
                                string[] row = (string[])unique_rows[current_part_nr];
                                {
                                    if (column_indices.ContainsKey(FTConst.ColumnHeaderNumberOfItems))
                                    {
                                        int idx = column_indices[FTConst.ColumnHeaderNumberOfItems];
                                        if (idx >= 0 && idx < header_count)
                                        {
                                            row[idx] = "" + (int.Parse(row[idx]) + 1);
                                        }
                                    }
                                }
                                {
                                    if (column_indices.ContainsKey(FTConst.ObjectID))// combine titles by appending the title
                                    {                                        
                                        int idx = column_indices[FTConst.ObjectID];
                                        if (idx >= 0 && idx < header_count)
                                        {
                                            if (title_column >= 0 && title_column < component.columns.Length)
                                            {
                                                string titleappend = component.columns[title_column];
                                                row[idx] += (titleappend == null || titleappend.Length < 1) ? "" : (", " + titleappend.Substring(1));
                                            }
                                        }
                                    }
                                }
                                {
                                    if (column_indices.ContainsKey("~TitleLocation"))// combine title locations by appending the title location
                                    {                                        
                                        int idx = column_indices["~TitleLocation"];
                                        if (idx >= 0 && idx < header_count)
                                        {
                                            if (titlelocation_column >= 0 && titlelocation_column < component.columns.Length)
                                            {
                                                string locationappend = component.columns[titlelocation_column];
                                                row[idx] += (locationappend == null || locationappend.Length < 1) ? "" : (", " + locationappend.Substring(1));
                                            }
                                        }
                                    }
                                }
                            }
                            else if(titlelocation_column_count > 0 || column_indices.ContainsKey(FTConst.ColumnHeaderFindTarget))
                            {
                                if (column_indices.ContainsKey(FTConst.ColumnHeaderNumberOfItems))
                                {
                                    int idx = column_indices[FTConst.ColumnHeaderNumberOfItems];
                                    if (idx >= 0 && idx < header_count)
                                    {
                                        tmprow[idx] = "1";
                                    }
                                }
                                table.Add(tmprow);
                                unique_rows[current_part_nr] = tmprow;

                                if (column_indices.ContainsKey(FTConst.ColumnHeaderItemPos))
                                {
                                    int idx = column_indices[FTConst.ColumnHeaderItemPos];
                                    if (idx >= 0 && idx < header_count)
                                    {
                                        tmprow[idx] = "" + table.Count;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Applies catalog data through _f2f05_ and, when SharedResources._f3369_ returns true for
        /// CustomLanguages, translations to the components and to ref_circ. The steps are joined
        /// with | rather than ||, so every step runs even after an earlier one reported a change,
        /// and change ends up true if any step did. Cancellation is checked only once, before the
        /// first step, and comps is returned as passed in.
        /// </summary>
        public static ComponentList<FTComponent> ApplyCatalogDataAndTranslations(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj,
            string _f3e_, List<DkiDbStruct> _f18a5_, SharedResources.LanguageTable translations, out bool change,
            BackgroundWorker background_worker)
        {
            change = false;
            if (comps != null && !(background_worker != null && background_worker.CancellationPending))
            {
                change = _f2f05_(comps, _f18a5_, _f3e_, background_worker);

                if (SharedResources._f3369_(SharedResources._f3363_.CustomLanguages))
                {
                    change = change | _f2f05_(comps, ref_circ, prj, translations, background_worker);

                    if (ref_circ != null)
                    {
                        change = change | ref_circ.UpdateTranslation(translations, prj);
                    }
                }
            }
            return comps;
        }


        public static ComponentList<FTComponent> _f302b_(ComponentList<FTComponent> comps, FTCircuit circ, FTKB FtKb, BackgroundWorker background_worker)
        {
            return comps;
        }
        public static double[] _f3031_(ComponentList<FTComponent> comps, FTCircuit circ, BackgroundWorker background_worker)
        {
            return null;
        }

        #endregion

        #region RUN PARTS LIST GENERATION NOW!
        /// <summary>
        /// Rebuilds the text of every component whose text box has _f368f_ set and parts-list
        /// settings, one component at a time. A cancellation returns null rather than comps, and an
        /// exception skips only the component that raised it. Components already processed keep
        /// their new text when a later one fails or is cancelled.
        /// </summary>
        public static ComponentList<FTComponent> UpdatePartsLists(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, 
            List<DkiDbStruct> _f18a5_, SharedResources.LanguageTable translations,
            string _f3e_, BackgroundWorker background_worker)
        {
            foreach (FTComponent comp in comps)
            {
                try
                {
                    if (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f368f_ && comp.GraphProps.text_box.PartsListSettings != null)
                    {
                        if (background_worker != null && background_worker.CancellationPending)
                        {
                            return null;
                        }

                        // The settings keep the circuit selection twice, as circuit IDs in _f2e6d_
                        // and as strings in _f2e6e_. When IDs exist they win and the strings are
                        // rebuilt from them through circuit_tree._f4358_; otherwise the IDs are
                        // rebuilt from strings that match _f4358_ or _f4359_ of a circuit.
                        if (comp.GraphProps.text_box.PartsListSettings._f2e6d_ != null)
                        {
                            if (comp.GraphProps.text_box.PartsListSettings._f2e6e_ == null)
                            {
                                comp.GraphProps.text_box.PartsListSettings._f2e6e_ = new List<string>();
                            }
                            else
                            {
                                comp.GraphProps.text_box.PartsListSettings._f2e6e_.Clear();
                            }

                            if (prj != null && prj.circuit_tree != null)
                            {
                                foreach (FTCircuit circ in prj.circuit_tree)
                                {
                                    // A failure on one circuit is skipped so the rest of the tree
                                    // is still matched.
                                    try
                                    {
                                        if (comp.GraphProps.text_box.PartsListSettings._f2e6d_.Contains(circ.ID))
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f2e6e_.Add(prj.circuit_tree._f4358_(circ));
                                        }
                                    }
                                    catch { }
                                }
                            }
                            try
                            {
                                // ref_circ is added separately when there is no project or tree,
                                // or when prj._f2e71_ returns false for it.
                                if (prj == null || prj.circuit_tree == null || !prj._f2e71_(ref_circ))
                                {
                                    if (comp.GraphProps.text_box.PartsListSettings._f2e6d_.Contains(ref_circ.ID))
                                    {
                                        comp.GraphProps.text_box.PartsListSettings._f2e6e_.Add(ref_circ._f2ed1_);
                                    }
                                }
                            }
                            catch { }
                        }
                        else if (comp.GraphProps.text_box.PartsListSettings._f2e6e_ != null)
                        {
                            comp.GraphProps.text_box.PartsListSettings._f2e6d_ = new List<long>();

                            if (prj != null && prj.circuit_tree != null)
                            {
                                foreach (FTCircuit circ in prj.circuit_tree)
                                {
                                    try
                                    {
                                        if (comp.GraphProps.text_box.PartsListSettings._f2e6e_.Contains(prj.circuit_tree._f4358_(circ)))
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f2e6d_.Add(circ.ID);
                                        }
                                        else if (comp.GraphProps.text_box.PartsListSettings._f2e6e_.Contains(prj.circuit_tree._f4359_(circ)))
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f2e6d_.Add(circ.ID);
                                        }
                                    }
                                    catch { }
                                }
                            }

                            try
                            {
                                // In this direction ref_circ is matched by either _f2ed1_ or
                                // description, and only when a project tree exists and prj._f2e71_
                                // returns false for ref_circ.
                                if (prj != null && prj.circuit_tree != null && !prj._f2e71_(ref_circ))
                                {
                                    if (comp.GraphProps.text_box.PartsListSettings._f2e6e_.Contains(ref_circ._f2ed1_) || 
                                        comp.GraphProps.text_box.PartsListSettings._f2e6e_.Contains(ref_circ.description))
                                    {
                                        comp.GraphProps.text_box.PartsListSettings._f2e6d_.Add(ref_circ.ID);
                                    }
                                }
                            }
                            catch { }
                        }
                        
                        #region GENERATE PARTS LIST
                        {
                            // container_layout is true and never changed here, so titles with the
                            // same display text share one column and a failed pass always triggers
                            // a rebuild.
                            bool container_layout = true;
                            {
                                string localization = ref_circ._f2efc_(prj);
                                {
                                    List<FTCircuit> circuitlist;
                                    // _f2eb4_ supplies both the column titles and, through
                                    // circuitlist, the circuits whose components are listed; the
                                    // FindTarget title is then taken out so it never gets a column
                                    // of its own.
                                    List<string> titles = comp.GraphProps.text_box.PartsListSettings._f2eb4_(ref_circ, prj, ref_circ._f2efc_(prj), out circuitlist);
                                    titles.Remove(FTConst.ColumnHeaderFindTarget);// remove full exclusion flag

                                    // conflict_columns outlives the passes. Each aborted pass adds
                                    // at least one key drawn from column_indices, whose keys come
                                    // from titles, so the number of passes is bounded by the title
                                    // count and the loop ends.
                                    Dictionary<string, bool> conflict_columns = new Dictionary<string, bool>();
                                    bool rebuild = true;
                                    while (rebuild)
                                    {
                                        rebuild = false;
                                        List<string> table = new List<string>();
                                        StringBuilder headerrow = new StringBuilder();
                                        List<int> columnwidths = new List<int>(titles.Count);
                                        int header_count = 0;
                                        Dictionary<string, int> column_indices = new Dictionary<string, int>(titles.Count);
                                        Dictionary<string, int> translated_indices = new Dictionary<string, int>(titles.Count);
                                        // A title's display text comes from _f343d_ for the
                                        // circuit's localization, replaced by the language table
                                        // entry when one exists. A title whose display text
                                        // already has a column joins that column unless either is
                                        // in conflict_columns. For example titles A and B both
                                        // shown as "Length" share column 0 in the first pass; if
                                        // one part writes "10" through A and "12" through B, both
                                        // are flagged, the pass aborts, and the next pass gives B
                                        // its own column 1.
                                        foreach (string title in titles)
                                        {
                                            if (!column_indices.ContainsKey(title))
                                            {
                                                string order = SharedResources._f343d_(title, localization, false);
                                                if (translations != null && translations.id_texts.ContainsKey(title))
                                                {
                                                    order = translations.id_texts[title].Trim('\t');
                                                }
                                     
                                                if (container_layout && translated_indices.ContainsKey(order) && !conflict_columns.ContainsKey(title) && !conflict_columns.ContainsKey(order))
                                                {
                                                    /*for now lets include all translations of combine columns
                                                     * the sorting, grouping and processing code seems to function in
                                                     * original language, i guess i should solve this in there instead
                                                     * this is slight de-project of the design after all
                                                     */
                                                    column_indices[title] = translated_indices[order];
                                                    continue;
                                                }

                                                if (container_layout && translated_indices.ContainsKey(order) && !conflict_columns.ContainsKey(title) && !conflict_columns.ContainsKey(order))
                                                {
                                                    column_indices[order] = header_count;
                                                }
                                                if (container_layout)
                                                {
                                                    // translated_indices remembers the latest column for
                                                    // each display text; later titles with the same
                                                    // display text join it.
                                                    translated_indices[order] = header_count;
                                                }

                                                // Each new column gets a width from
                                                // parts_list_column_width keyed by title; a missing
                                                // entry yields 0 because TryGetValue sets the out
                                                // value to its default.
                                                column_indices[title] = header_count++;
                                                try
                                                {
                                                    int col_width = 0;
                                                    if (comp.GraphProps.text_box.PartsListSettings.parts_list_column_width != null)
                                                    {
                                                        comp.GraphProps.text_box.PartsListSettings.parts_list_column_width.TryGetValue(title, out col_width);
                                                    }
                                                    columnwidths.Add(col_width);
                                                }
                                                catch { }
                                                headerrow.Append(order + "\t");
                                            }
                                        }
                                        // column_sizes is overwritten on every pass, so the pass
                                        // that completes sets it.
                                        comp.GraphProps.text_box.PartsListSettings.column_sizes = columnwidths.ToArray();
                                        table.Add(headerrow.ToString().TrimEnd('\t')); // add header line now
                                        Hashtable uniquemap = new Hashtable();
                                        List<string[]> lines = new List<string[]>();
                                        {
                                            // The set of added components, the grouping map and
                                            // the row list are new for every pass, so an aborted
                                            // pass leaves no rows behind.
                                            HashSet<long> added_components = new HashSet<long>();
                                            foreach (FTCircuit circuit in circuitlist)//go through all circuit diagrams (NON RECURSIVE) now
                                            {
                                                // Conflicts are checked with abort enabled, so any
                                                // new conflict stops this pass at the current
                                                // circuit and starts the next one.
                                                if (!AppendPartsListRows(circuit, header_count, column_indices, uniquemap, lines, _f18a5_, _f3e_, comp.GraphProps.text_box.PartsListSettings.group_components, comp.GraphProps.text_box.PartsListSettings.user_attribs_override_catalog_data,
                                                    translations, true, conflict_columns, comp.GraphProps.text_box.PartsListSettings.visible, added_components) && container_layout)
                                                {
                                                    rebuild = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (rebuild)
                                        {
                                            // The interrupted pass is dropped whole and rebuilt
                                            // from the titles with the extended conflict set.
                                            continue;
                                        }

                                        // perform reordering by column if needed
                                        if (comp.GraphProps.text_box.PartsListSettings.sort_column != null && column_indices.ContainsKey(comp.GraphProps.text_box.PartsListSettings.sort_column))
                                        {
                                            try
                                            {
                                                IComparer<string[]> comparer = new TableRowComparer(column_indices[comp.GraphProps.text_box.PartsListSettings.sort_column], comp.GraphProps.text_box.PartsListSettings.descending, comp.GraphProps.text_box.PartsListSettings.natural_sort);
                                                lines.Sort(comparer);
                                            }
                                            catch { }

                                            // ALSO RENUMBER IN LINE NUMBER
                                            try
                                            {
                                                if (column_indices.ContainsKey(FTConst.ColumnHeaderItemPos))
                                                {
                                                    int idx = column_indices[FTConst.ColumnHeaderItemPos];
                                                    if (idx >= 0)
                                                    {
                                                        int line_number = 1;
                                                        foreach (string[] line in lines)
                                                        {
                                                            line[idx] = "" + line_number;
                                                            line_number++;
                                                        }
                                                    }
                                                }
                                            }
                                            catch { }
                                        }

                                        bool removed_rows = false;
                                        // _f2e63_ records the row count before paging.
                                        comp.GraphProps.text_box.PartsListSettings._f2e63_ = lines.Count;
                                        // When _f1227_ is positive, the first ref_circ._fc94_
                                        // times _f1227_ rows are skipped and at most _f1227_ rows
                                        // are kept. For example with _f1227_ 10 and _fc94_ 2, 25
                                        // rows leave rows 21 to 25 and 15 rows leave none.
                                        if (comp.GraphProps.text_box.PartsListSettings._f1227_ > 0)
                                        {
                                            if (ref_circ._fc94_ > 0)
                                            {
                                                int range = ref_circ._fc94_ * comp.GraphProps.text_box.PartsListSettings._f1227_;
                                                if (range > lines.Count)
                                                {
                                                    lines.Clear();
                                                }
                                                else
                                                {
                                                    lines.RemoveRange(0, range);
                                                }
                                                removed_rows = true;
                                            }
                                            if (lines.Count > comp.GraphProps.text_box.PartsListSettings._f1227_)
                                            {
                                                lines.RemoveRange(comp.GraphProps.text_box.PartsListSettings._f1227_, lines.Count - comp.GraphProps.text_box.PartsListSettings._f1227_);
                                            }
                                        }

                                        foreach (string[] line in lines)
                                        {
                                            // The last slot, which holds the component ID, is left
                                            // out of the printed row.
                                            string[] printstring = new string[line.Length - 1];
                                            int i;
                                            for (i = 0; i < printstring.Length; i++)
                                            {
                                                printstring[i] = line[i];
                                            }

                                            // A row without line breaks becomes one tab-separated
                                            // line, and trailing empty cells vanish through
                                            // TrimEnd.
                                            string txt = String.Join("\t", printstring).TrimEnd('\t');
                                            if (!txt.Contains("\n"))
                                            {
                                                table.Add(txt);
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // A row with multi-line cells becomes several text
                                                    // lines: line k holds the k-th line of each
                                                    // multi-line cell, single-line cells appear only in
                                                    // the first, and later lines start with "¶".
                                                    // only_empty is set true when some cell still has a
                                                    // k-th line, and the loop stops at the first k where
                                                    // none has. For example cells "A" and "x\ny" give
                                                    // "A\tx" and then "¶\ty".
                                                    int xml_attr_linebreakmax = 0;
                                                    while (true)
                                                    {
                                                        string txtx = xml_attr_linebreakmax > 0 ? "¶" : "";
                                                        bool only_empty = false;
                                                        foreach (string multilinedtxt in printstring)
                                                        {
                                                            if (multilinedtxt != null && multilinedtxt.Contains("\n"))
                                                            {
                                                                string[] mlsplit = multilinedtxt.Split('\n');
                                                                if (mlsplit.Length > xml_attr_linebreakmax)
                                                                {
                                                                    txtx += mlsplit[xml_attr_linebreakmax] + "\t";
                                                                    only_empty = true;
                                                                }
                                                                else
                                                                {
                                                                    txtx += "\t";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                txtx += xml_attr_linebreakmax < 1 ? multilinedtxt + "\t" : "\t";
                                                            }
                                                        }
                                                        if (!only_empty)
                                                        {
                                                            break;
                                                        }
                                                        xml_attr_linebreakmax++;
                                                        table.Add(txtx.TrimEnd('\t'));
                                                    }
                                                }
                                                catch
                                                {
                                                    // If expanding fails, the row is added as a single
                                                    // tab-joined line that keeps its raw line breaks.
                                                    table.Add(txt);
                                                }
                                            }
                                        }


                                        // When paging skipped rows and nothing is left, the text
                                        // box is cleared entirely, header included; an unpaged
                                        // empty list still shows its header.
                                        if (removed_rows && lines.Count < 1)
                                        {
                                            comp.GraphProps.text_box.TextLines = null;
                                        }
                                        else
                                        {
                                            comp.GraphProps.text_box.TextLines = table.ToArray();
                                        }
                                        // Font name, _f242_, height and color are copied from the
                                        // settings on every rebuild.
                                        comp.GraphProps.text_box.font_name = comp.GraphProps.text_box.PartsListSettings.font_name;
                                        comp.GraphProps.text_box._f242_ = comp.GraphProps.text_box.PartsListSettings._f242_;
                                        comp.GraphProps.text_box.height = comp.GraphProps.text_box.PartsListSettings._f241_;
                                        comp.GraphProps.text_box.color = comp.GraphProps.text_box.PartsListSettings._f243_;

                                        // The alignment from the settings is in force only while
                                        // GraphProps._f3641_ runs; afterwards the text box goes
                                        // back to left and top alignment.
                                        comp.GraphProps.text_box._f2ff8_ = comp.GraphProps.text_box.PartsListSettings._f245_ ? FTComponent.ComponentGraphics.TextAlignHor.Center : FTComponent.ComponentGraphics.TextAlignHor.Left; ;
                                        comp.GraphProps.text_box._f2ff7_ = comp.GraphProps.text_box.PartsListSettings._f246_ ? FTComponent.ComponentGraphics.TextAlignVer.Center : FTComponent.ComponentGraphics.TextAlignVer.Top;
                                        comp.GraphProps._f3641_();
                                        comp.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                        comp.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                    }
                                }
                            }
                        }
                        #endregion

                    }
                }
                catch { }
            }
            return comps;
        }
        #endregion

        #region RENUMBER TERMINAL STRIP
        /// <summary>
        /// Sets the position of each component of type _e165_ from its terminal strip, holding a
        /// lock on circ throughout. The strip is looked up in circ first, and in the whole project
        /// only when prj._f2e71_ returns true for circ. A found strip with terminals gives the
        /// component's terminal number, or 0 when GetTerminalNumber returns 0 or less, and no strip
        /// gives 0. A strip without terminals leaves the position unchanged, and cancellation
        /// returns with the components already visited keeping their new positions.
        /// </summary>
        public static void UpdateTerminalStripPositions(FTComponent[] comps, FTCircuit circ, FTProject prj, BackgroundWorker background_worker)
        {
            lock (circ)
            {
                foreach (FTComponent comp in comps)
                {
                    if (background_worker != null && background_worker.CancellationPending)
                    {
                        return;
                    }

                    if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null)
                    {
                        FTCircuit overcirc = circ;
                        FTComponent strip = circ.FindTerminalStrip(comp._e165_._f1080_, prj);
                        if (strip == null && prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                        {
                            // The project search also reports the strip's circuit through
                            // overcirc, which must be non-null for the position to be taken from
                            // the strip.
                            strip = prj.FindTerminalStrip(comp._e165_._f1080_, out overcirc);
                        }
                        if (strip !=null && overcirc != null)
                        {
                            if (strip.TerminalStrip != null && strip.TerminalStrip.terminals != null)
                            {
                                int num = strip.TerminalStrip.GetTerminalNumber(comp.ID);
                                if (num > 0)
                                {
                                    comp._e165_.position = num;
                                }
                                else
                                {
                                    comp._e165_.position = 0;
                                }
                            }
                        }
                        else
                        {
                            comp._e165_.position = 0;
                        }
                    }
                }
            }
        }
        #endregion
 
        #endregion
    }
}
