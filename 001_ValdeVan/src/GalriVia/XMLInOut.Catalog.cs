using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace GalriVia
{
    // The part-number mapping and symbol specification readers and the symbol specification writer,
    // moved out of XMLInOut.PartsExportAndOptions.cs (the rest of that file, catalogue exporters and
    // readers of another version, stays out of the build: nothing calls them and they need types no
    // file has); the main window reads the mapping and the specifications at start.
    public partial class XMLInOut
    {
        public string extractPartsFromFTXMLZipFile(string zip_file, string folder_path)
        {
            try
            {
                // Extraction goes into a folder named after the archive, inside the given folder.
                // ExtractToDirectory throws if a file to be extracted already exists there, which
                // makes the method return null.
                string temp_folder = Path.Combine(folder_path, Path.GetFileNameWithoutExtension(zip_file));

                try
                {
                    ZipFile.ExtractToDirectory(zip_file, temp_folder);

                    // Only files directly in the target folder count. An archive containing
                    // nothing but subfolders returns null.
                    if (Directory.GetFiles(temp_folder).Length > 0) return temp_folder;
                }
                catch { }
            }
            catch { }

            return null;
        }

        public bool importXMLCatalogStatements(string file, bool clear_all)
        {
            try
            {
                if (file == null) return false;

                if (OpenInput(file))
                {
                    // The mapping is cleared before parsing starts. A file that fails part way
                    // leaves only the entries read before the error.
                    SharedResources.PartNoRemapping.Clear();

                    return importXMLCatalogStatements();
                }
            }
            catch { }

            return false;
        }

        private bool importXMLCatalogStatements()
        {
            bool success = true;
            try
            {
                while (input.Read())
                {
                    if (input.NodeType == XmlNodeType.Element)
                    {
                        if (input.Name == "X_PART_NUMBER_MAPPING" && !input.IsEmptyElement)
                        {
                            SharedResources.PartNoRemap part = null;
                            string part_no = null;
                            string mapped_part_no = null;
                            string desig_type = null;
                            bool fixed_desig = false;
                            bool global_object = false;
                            string object_id = "1";
                            string parent_id = "0";
                            string sortorder = "90";
                            string domain = "";

                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == "PART_NUMBER_")
                                    {
                                        if (!input.IsEmptyElement) part_no = input.ReadString();
                                    }
                                    else if (input.Name == "SYMBOL_NAME_")
                                    {
                                        if (!input.IsEmptyElement) mapped_part_no = input.ReadString();
                                    }
                                    else if (input.Name == "DESIGNATION_")
                                    {
                                        if (!input.IsEmptyElement) desig_type = input.ReadString();
                                    }
                                    else if (input.Name == "IS_FIX_DESIGNATION_")
                                    {
                                        if (!input.IsEmptyElement) fixed_desig = input.ReadString() == "1";
                                    }
                                    else if (input.Name == "OBJECT_ID_")
                                    {
                                        if (!input.IsEmptyElement) object_id = input.ReadString();
                                    }
                                    else if (input.Name == "PARENT_ID_")
                                    {
                                        if (!input.IsEmptyElement) parent_id = input.ReadString();
                                    }
                                    else if (input.Name == "SORTORDER_")
                                    {
                                        if (!input.IsEmptyElement) sortorder = input.ReadString();
                                    }
                                    else if (input.Name == "DOMAIN_")
                                    {
                                        if (!input.IsEmptyElement) domain = input.ReadString();
                                    }
                                    else if (input.Name == "GLOBAL_OBJECT_")
                                    {
                                        if (!input.IsEmptyElement) global_object = input.ReadString() == "1";
                                    }
                                    else
                                    {
                                        skipUnknownStatement();
                                    }
                                }
                                else if (input.NodeType == XmlNodeType.EndElement)
                                {
                                    // The end tag of the mapping element ends this entry. The
                                    // inner value elements are consumed by ReadString, so their
                                    // end tags do not reach this point.
                                    break;
                                }
                            }

                            // An entry with no part number or no symbol name is dropped. Its inner
                            // elements have still been consumed.
                            if (!string.IsNullOrEmpty(part_no) && !string.IsNullOrEmpty(mapped_part_no))
                            {
                                // Repeated entries for the same part number add variants to the
                                // first mapping created. The symbol name given to the constructor
                                // comes from the first entry only.
                                if (SharedResources.PartNoRemapping.ContainsKey(part_no))
                                    part = SharedResources.PartNoRemapping[part_no];
                                else
                                    SharedResources.PartNoRemapping[part_no] = part = new SharedResources.PartNoRemap(mapped_part_no);

                                // Ids, sort order and domain are upper-cased so later comparisons
                                // do not depend on case. Defaults apply when an element is
                                // missing: object 1, parent 0, sort order 90, empty domain.
                                SharedResources.PartNoRemap.PartNoRemapEntry variant = new SharedResources.PartNoRemap.PartNoRemapEntry(mapped_part_no, desig_type, fixed_desig, object_id.ToUpper(), parent_id.ToUpper(), sortorder.ToUpper(), domain.ToUpper(), global_object);
                                part.AddEntry(variant);
                            }
                        }
                    }
                    else if (input.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                }

                // select the variants sharing the first positive sort order of each part mapping

                foreach (var part_map in SharedResources.PartNoRemapping.Values)
                {
                    // -1 means no variant of this mapping has been selected yet.
                    int sortorder = -1;

                    if (part_map.HasEntries)
                    {
                        foreach (var variant in part_map.Entries)
                        {
                            // Only the first run of equal positive sort orders is selected. For
                            // sort orders 0, 90, 90, 10 the two 90 entries are selected and the
                            // loop stops at 10. Entries of zero or less are skipped only while
                            // nothing has been selected yet.
                            if (sortorder >= 0 && variant.SortOrder != sortorder) break;

                            if (variant.SortOrder > 0)
                            {
                                variant.Selected = true;
                                sortorder = variant.SortOrder;
                            }
                        }
                    }
                }
            }
            catch
            {
                success = false;
            }

            // The reader is closed and released on both success and failure, so the shared field
            // is null afterwards.
            input.Close();
            input = null;

            return success;
        }

        public Dictionary<string, SymbolFileSpec> XMLReadSymUpdates(string file, Dictionary<string, string> sym_updates, Dictionary<string, Dictionary<string, string>> baseplate_colors)
        {
            try
            {
                if (file == null) return null;

                // The file is opened read-only and may be read by others at the same time. Any
                // open or parse failure makes the method return null.
                using (System.IO.FileStream stream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    return XMLReadSymbolSpecs(stream, sym_updates, baseplate_colors);
                }
            }
            catch { }

            return null;
        }

        public Dictionary<string, SymbolFileSpec> XMLReadSymbolSpecs(Stream stream, Dictionary<string, string> sym_update, Dictionary<string, Dictionary<string, string>> baseplate_colors)
        {
            // A null stream returns null before the shared reader is touched.
            if (stream == null) return null;

            Dictionary<string, SymbolFileSpec> specs = new Dictionary<string, SymbolFileSpec>();

            try
            {
                if (stream != null)
                {
                    input = XmlReader.Create(stream);

                    if (input == null) return null;
                }

                try
                {
                    HashSet<string> symbols_cleared = new HashSet<string>();

                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element)
                        {
                            // Only a non-empty group element with attributes is read. Other groups
                            // at this level go to the final branch and are skipped.
                            if (input.Name == FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME && !input.IsEmptyElement && input.HasAttributes)
                            {
                                string format = GetStringAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, "");

                                if (format == FTCOMPONENT_SYMBOLS_NFPAX_FORMAT_ATTRIB_NAME)
                                {
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCOMPONENT_SYMBOLS_MAIN_ELEMENT_NAME)
                                            {
                                                if (input.HasAttributes)
                                                {
                                                    SymbolFileSpec spec = new SymbolFileSpec();
                                                    spec.name = GetStringAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, "").ToUpper();

                                                    string desig_sys = GetStringAttrib(FTCOMPONENT_DESIG_SYSTEM_ATTRIB_NAME, "");
                                                    // NFPA_and_LS is the default for a missing or
                                                    // unrecognised code. The writer omits the attribute
                                                    // for this value.
                                                    spec.designating_system = FTComponent.DesignatingSystem.NFPA_and_LS;
                                                    if (desig_sys == "E") spec.designating_system = FTComponent.DesignatingSystem.Electric;
                                                    if (desig_sys == "A") spec.designating_system = FTComponent.DesignatingSystem.UserDefined;

                                                    spec.config_params = GetStringAttrib(FTCOMPONENT_CONFIG_PARAMETERS_ATTRIB_NAME, "");
                                                    spec.designation = spec._designation_1 = GetStringAttrib(FTCOMPONENT_DESIGNATION_ATTRIB_NAME, "");
                                                    spec._designation_2 = GetStringAttrib("designation_us", "");

                                                    string map_str = GetStringAttrib("rule", "");
                                                    if (!string.IsNullOrEmpty(map_str))
                                                    {
                                                        spec.connector_mapping = new Dictionary<string, string>();

                                                        // The rule is a list of "from:to" pairs separated by
                                                        // semicolons, such as "1:A;2:B". Pieces without
                                                        // exactly one colon are ignored.
                                                        string[] maps = map_str.Split(";".ToCharArray());

                                                        foreach (string map in maps)
                                                        {
                                                            string[] parts = map.Split(":".ToCharArray());
                                                            if (parts.Length == 2) spec.connector_mapping[parts[0]] = parts[1];
                                                        }
                                                    }

                                                    spec.baseplate_dependent = GetBoolAttrib(FTCOMPONENT_BASEPLATE_DEPENDENT_ATTRIB_NAME, false);
                                                    spec.designation_position = GetDesigPosAttrib(FTCOMPONENT_DESIGNATION_POSITION_ATTRIB_NAME, DesignationPos.NW);

                                                    spec.connectors = GetStringAttrib("connectors", "");

                                                    // When a symbol name is repeated, the first
                                                    // definition is kept.
                                                    if (!specs.ContainsKey(spec.name))
                                                    {
                                                        specs.Add(spec.name, spec);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (format == FTCOMPONENT_RULES_NFPAX_FORMAT_ATTRIB_NAME)
                                {
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCOMPONENT_SYMBOLS_MAIN_ELEMENT_NAME)
                                            {
                                                if (input.HasAttributes)
                                                {
                                                    string symbol_name = GetStringAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, "").ToUpper();

                                                    // Rules for a symbol not yet read are skipped. This
                                                    // means the symbols group must come before the rules
                                                    // group in the file, which is the order
                                                    // exportNonFTCatalogStatements writes.
                                                    if (specs.ContainsKey(symbol_name))
                                                    {
                                                        SymbolFileSpec spec = specs[symbol_name];

                                                        if (!input.IsEmptyElement)
                                                        {
                                                            while (input.Read())
                                                            {
                                                                if (input.NodeType == XmlNodeType.Element)
                                                                {
                                                                    if (input.Name == FTCOMPONENT_COMPATIBLE_PRODUCT_TOP_ELEMENT_NAME)
                                                                    {
                                                                        if (input.HasAttributes)
                                                                        {
                                                                            if (spec.requirements == null)
                                                                            {
                                                                                spec.requirements = new List<Requirement>();
                                                                            }

                                                                            Requirement req = new Requirement();
                                                                            req.symbol = GetStringAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, "").ToUpper();
                                                                            req.connector = GetStringAttrib(FTCOMPONENT_CONNECTOR_ATTRIB_NAME, "").ToUpper();
                                                                            // A missing quantity means 1, which is why the
                                                                            // writer omits it for 1.
                                                                            req.count = GetIntAttrib(FTCOMPONENT_QUANTITY_ATTRIB_NAME, 1);
                                                                            // A missing side defaults to "L".
                                                                            req.side = GetStringAttrib(FTCOMPONENT_SIDE_ATTRIB_NAME, "L");

                                                                            spec.requirements.Add(req);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        skipUnknownStatement();
                                                                    }
                                                                }
                                                                else if (input.NodeType == XmlNodeType.EndElement)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        skipUnknownStatement();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (format == FTCOMPONENT_COLORS_NFPAX_FORMAT_ATTRIB_NAME)
                                {
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCOMPONENT_COLORS_TOP_ELEMENT_NAME)
                                            {
                                                if (input.HasAttributes)
                                                {
                                                    // Colour groups name their symbol through the format
                                                    // attribute. The writer emits it in lower case and
                                                    // it is upper-cased here to match the symbol keys.
                                                    string symbol_name = GetStringAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, "").ToUpper();

                                                    if (!input.IsEmptyElement)
                                                    {
                                                        SymbolFileSpec spec;

                                                        // A colour group for an unknown symbol creates a
                                                        // bare spec, so colours can exist without a symbols
                                                        // entry.
                                                        if (specs.ContainsKey(symbol_name))
                                                            spec = specs[symbol_name];
                                                        else
                                                        {
                                                            spec = new SymbolFileSpec();
                                                            spec.name = symbol_name;

                                                            specs.Add(symbol_name, spec);
                                                        }

                                                        while (input.Read())
                                                        {
                                                            if (input.NodeType == XmlNodeType.Element)
                                                            {
                                                                if (input.Name == FTCOMPONENT_COLORS_COLOR_TOP_ELEMENT_NAME)
                                                                {
                                                                    if (input.HasAttributes)
                                                                    {
                                                                        if (spec.baseplate_color_assignments == null)
                                                                        {
                                                                            spec.baseplate_color_assignments = new List<ColorAssignment>();
                                                                        }

                                                                        ColorAssignment ca = new ColorAssignment();
                                                                        ca.type = GetStringAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, "");
                                                                        ca.pin1 = GetStringAttrib(FTCOMPONENT_COLOR_PIN1_ATTRIB_NAME, "");
                                                                        ca.pin2 = GetStringAttrib(FTCOMPONENT_COLOR_PIN2_ATTRIB_NAME, "");
                                                                        ca.pin3 = GetStringAttrib(FTCOMPONENT_COLOR_PIN3_ATTRIB_NAME, "");

                                                                        spec.baseplate_color_assignments.Add(ca);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    skipUnknownStatement();
                                                                }
                                                            }
                                                            else if (input.NodeType == XmlNodeType.EndElement)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (format == "symbol-files" && sym_update != null)
                                {
                                    int depthSymbolFiles = 0;

                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCOMPONENT_SYMBOLS_MAIN_ELEMENT_NAME)
                                            {
                                                // Counts open symbol elements that have content.
                                                // Self-closing ones produce no end tag, so they must
                                                // not be counted.
                                                if (!input.IsEmptyElement) depthSymbolFiles++;

                                                if (input.HasAttributes)
                                                {
                                                    string symbol = GetStringAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, "").ToUpper();
                                                    string design_system = GetStringAttrib(FTCOMPONENT_DESIGN_SYSTEM_ATTRIB_NAME, "").ToUpper();
                                                    string path = GetStringAttrib("path", "").ToUpper();

                                                    if (!string.IsNullOrEmpty(symbol) && !string.IsNullOrEmpty(design_system))
                                                    {
                                                        // The key is design system and symbol name joined by
                                                        // a colon, both upper-cased, for example "E:VALVE".
                                                        // The first path seen for a key wins.
                                                        string key = design_system + ":" + symbol;

                                                        if (!sym_update.ContainsKey(key))
                                                        {
                                                            sym_update.Add(key, path);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            // The counter drops below zero only at the end tag of
                                            // the enclosing group. For two non-empty symbol
                                            // elements it goes 1, 0, 1, 0 and then -1 at the group
                                            // end, which stops the loop.
                                            if (--depthSymbolFiles < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (format == "part-number-mapping")
                                {
                                    int countMapping = 0;

                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == "mapping")
                                            {
                                                if (!input.IsEmptyElement) countMapping++;

                                                if (input.HasAttributes)
                                                {
                                                    string part_no = GetStringAttrib(FTCATALOG_ATTRIB_VALUE, "").ToUpper();
                                                    string symbol_name = GetStringAttrib(FTCATALOG_START_ATTRIB_VALUE, "").ToUpper();

                                                    if (!string.IsNullOrEmpty(part_no))
                                                    {
                                                        // The first occurrence of a part number in this file
                                                        // replaces any mapping already held in memory. Later
                                                        // occurrences in the same file only update the
                                                        // symbol name.
                                                        if (!symbols_cleared.Contains(part_no) && SharedResources.PartNoRemapping.ContainsKey(part_no))
                                                        {
                                                            SharedResources.PartNoRemapping.Remove(part_no);
                                                        }

                                                        // Recording the part number even when it has no
                                                        // symbol name still removes its old mapping, and
                                                        // stops any later occurrence from removing it again.
                                                        symbols_cleared.Add(part_no);

                                                        if (!string.IsNullOrEmpty(symbol_name))
                                                        {
                                                            if (SharedResources.PartNoRemapping.ContainsKey(part_no))
                                                                SharedResources.PartNoRemapping[part_no].SymbolName = symbol_name;
                                                            else
                                                                SharedResources.PartNoRemapping[part_no] = new SharedResources.PartNoRemap(symbol_name);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            // Same depth rule as for symbol files: only the
                                            // group's own end tag drives the counter below zero.
                                            if (--countMapping < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (format == FTCOMPONENT_SYMBOLCOLORS_FORMAT_ATTRIB_NAME && baseplate_colors != null)
                                {
                                    int countSymCols = 0;

                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCOMPONENT_SYMBOLCOLORS_CHOOSE_TOP_NAME)
                                            {
                                                if (!input.IsEmptyElement) countSymCols++;

                                                if (input.HasAttributes)
                                                {
                                                    string global_id = GetStringAttrib(FTCOMPONENT_SYMBOLCOLORS_GLOBALID_ATTRIB_NAME, "");
                                                    Dictionary<string, string> color_spec = new Dictionary<string, string>();

                                                    // A colour group read again for the same global id
                                                    // replaces the earlier group instead of merging with
                                                    // it.
                                                    if (baseplate_colors.ContainsKey(global_id))
                                                        baseplate_colors.Remove(global_id);

                                                    baseplate_colors.Add(global_id, color_spec);

                                                    // Every attribute except the global id becomes a
                                                    // name/value entry of the colour set.
                                                    input.MoveToFirstAttribute();

                                                    do
                                                    {
                                                        if (input.Name != FTCOMPONENT_SYMBOLCOLORS_GLOBALID_ATTRIB_NAME && !color_spec.ContainsKey(input.Name))
                                                            color_spec.Add(input.Name, input.Value);
                                                    }
                                                    while (input.MoveToNextAttribute());

                                                    // Moves back to the element so that the
                                                    // IsEmptyElement and Read calls that follow act on
                                                    // the element, not on an attribute.
                                                    input.MoveToElement();
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            // Same depth rule: the group ends when the counter
                                            // falls below zero.
                                            if (--countSymCols < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    skipUnknownStatement();
                                }

                            }
                        }
                        else if (input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }
                catch
                {
                    // On any parse error the result is null. Entries already added to sym_update,
                    // baseplate_colors or the part number mapping stay in place.
                    specs = null;
                }
            }
            catch
            {
                specs = null;
            }

            // The reader is closed on every path that gets past creating it, and the shared field
            // is released.
            input.Close();
            input = null;

            return specs;
        }

        public bool exportNonFTCatalogStatements(string filename)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                output = XmlWriter.Create(filename, settings);

                output.WriteStartDocument();

                output.WriteStartElement(FTCOMPONENT_NON_FTCATALOG_TOP_ELEMENT_NAME);

                output.WriteStartElement(FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME);
                WriteAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, FTCOMPONENT_SYMBOLS_NFPAX_FORMAT_ATTRIB_NAME);

                foreach (string key in SharedResources.SymbolSpecification.Keys)
                {
                    output.WriteStartElement(FTCOMPONENT_SYMBOLS_MAIN_ELEMENT_NAME);

                    SymbolFileSpec spec = SharedResources.SymbolSpecification[key];

                    WriteAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, key);

                    // NFPA_and_LS writes no attribute, which matches the reader's default.
                    if (spec.designating_system == FTComponent.DesignatingSystem.Electric)
                        WriteOptionalAttrib(FTCOMPONENT_DESIG_SYSTEM_ATTRIB_NAME, "E");
                    else if (spec.designating_system == FTComponent.DesignatingSystem.UserDefined)
                        WriteOptionalAttrib(FTCOMPONENT_DESIG_SYSTEM_ATTRIB_NAME, "A");

                    WriteOptionalAttrib(FTCOMPONENT_CONFIG_PARAMETERS_ATTRIB_NAME, spec.config_params);
                    WriteOptionalAttrib(FTCOMPONENT_DESIGNATION_ATTRIB_NAME, spec.designation);

                    // NW is the reader's default, so it is written only when different.
                    if (spec.designation_position != DesignationPos.NW)
                        WriteDesigPosAttrib(FTCOMPONENT_DESIGNATION_POSITION_ATTRIB_NAME, spec.designation_position);

                    WriteOptionalAttrib("connectors", spec.connectors);

                    // False is the reader's default, so the attribute is written only when true.
                    if (spec.baseplate_dependent)
                        WriteBoolAttrib(FTCOMPONENT_BASEPLATE_DEPENDENT_ATTRIB_NAME, spec.baseplate_dependent);

                    output.WriteEndElement();
                }

                output.WriteEndElement();


                {
                    // Rules are written after the symbols group because the reader ignores rules
                    // for symbols it has not yet seen.
                    output.WriteStartElement(FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME);
                    WriteAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, FTCOMPONENT_RULES_NFPAX_FORMAT_ATTRIB_NAME);

                    foreach (var key in SharedResources.SymbolSpecification.Keys)
                    {
                        SymbolFileSpec spec = SharedResources.SymbolSpecification[key];

                        if (spec.requirements != null && spec.requirements.Count > 0)
                        {
                            output.WriteStartElement(FTCOMPONENT_SYMBOLS_MAIN_ELEMENT_NAME);
                            WriteAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, key);

                            exportSymbolCompatibilities(spec.requirements);

                            output.WriteEndElement();
                        }
                    }

                    output.WriteEndElement();
                }


                {
                    output.WriteStartElement(FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME);
                    WriteAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, FTCOMPONENT_COLORS_NFPAX_FORMAT_ATTRIB_NAME);

                    foreach (var key in SharedResources.SymbolSpecification.Keys)
                    {
                        SymbolFileSpec spec = SharedResources.SymbolSpecification[key];

                        if (spec.baseplate_color_assignments != null && spec.baseplate_color_assignments.Count > 0)
                        {
                            output.WriteStartElement(FTCOMPONENT_COLORS_TOP_ELEMENT_NAME);
                            // The symbol name is lower-cased here and upper-cased again by the
                            // reader.
                            WriteAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, key.ToLower());

                            foreach (var color_spec in spec.baseplate_color_assignments)
                            {
                                output.WriteStartElement(FTCOMPONENT_COLORS_COLOR_TOP_ELEMENT_NAME);

                                WriteAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, color_spec.type);
                                WriteOptionalAttrib(FTCOMPONENT_COLOR_PIN1_ATTRIB_NAME, color_spec.pin1);
                                WriteOptionalAttrib(FTCOMPONENT_COLOR_PIN2_ATTRIB_NAME, color_spec.pin2);
                                WriteOptionalAttrib(FTCOMPONENT_COLOR_PIN3_ATTRIB_NAME, color_spec.pin3);

                                output.WriteEndElement();
                            }

                            output.WriteEndElement();
                        }
                    }

                    output.WriteEndElement();
                }

                {
                    // Only the symbol name of each mapping is written. Variants are not part of
                    // this group.
                    output.WriteStartElement(FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME);
                    WriteAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, "part-number-mapping");

                    foreach (string key in SharedResources.PartNoRemapping.Keys)
                    {
                        output.WriteStartElement("mapping");

                        WriteAttrib(FTCATALOG_ATTRIB_VALUE, key);
                        WriteOptionalAttrib(FTCATALOG_START_ATTRIB_VALUE, SharedResources.PartNoRemapping[key].SymbolName);

                        output.WriteEndElement();
                    }

                    output.WriteEndElement();
                }

                output.WriteEndElement();

                output.WriteEndDocument();

                output.Flush();
                output.Close();

                return true;
            }
            catch
            {
            }
            return false;
        }

        private void exportSymbolCompatibilities(List<Requirement> requirements)
        {
            try
            {
                if (requirements == null) return;

                foreach (Requirement req in requirements)
                {
                    output.WriteStartElement(FTCOMPONENT_COMPATIBLE_PRODUCT_TOP_ELEMENT_NAME);

                    WriteAttrib(FTCOMPONENT_CONFIG_PARAMETERS_ATTRIB_NAME, req.config_params);

                    WriteAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, req.symbol);
                    WriteAttrib(FTCOMPONENT_CONNECTOR_ATTRIB_NAME, req.connector);

                    // 1 is the reader's default, so it is written only for other counts.
                    if (req.count != 1)
                        WriteIntAttrib(FTCOMPONENT_QUANTITY_ATTRIB_NAME, req.count);

                    if (!string.IsNullOrEmpty(req.side))
                        WriteAttrib(FTCOMPONENT_SIDE_ATTRIB_NAME, req.side);

                    output.WriteEndElement();
                }
            }
            catch { }
        }

        // The attribute readers and writers under the names these readers and the writer use.
        private string GetStringAttrib(string internal_name, string default_value) { return ReadStringAttribute(internal_name, default_value); }
        private int GetIntAttrib(string internal_name, int default_value) { return ReadIntAttribute(internal_name, default_value); }
        private bool GetBoolAttrib(string internal_name, bool default_value) { return ReadBoolAttribute(internal_name, default_value); }
        private DesignationPos GetDesigPosAttrib(string internal_name, DesignationPos default_value) { return ReadPosAttribute(internal_name, default_value); }
        private void skipUnknownStatement() { SkipElement(); }
        private bool OpenInput(string filename) { return OpenInputFile(filename); }
        private bool WriteAttrib(string internal_name, string value) { return WriteStringAttribute(internal_name, value); }
        private bool WriteIntAttrib(string internal_name, int value) { return WriteIntAttribute(internal_name, value); }
        private bool WriteBoolAttrib(string internal_name, bool value) { return WriteBoolAttribute(internal_name, value); }
        private bool WriteOptionalAttrib(string internal_name, string value) { return WriteNonEmptyStringAttribute(internal_name, value); }
        private bool WriteDesigPosAttrib(string internal_name, DesignationPos value) { return WritePosAttribute(internal_name, value); }

        /// <summary>Reads the part-number mapping (X_PART_NUMBER_MAPPING.xml) into SharedResources.PartNoRemapping.</summary>
        public bool _f49d9_(string file, bool clear_all) { return importXMLCatalogStatements(file, clear_all); }

        // The names of the symbol specification document: the section per kind of data ("type"
        // tells the kind), the symbols with their designation data, the symbols each one needs,
        // the contact images per symbol and the part-number mapping. Taken from the format's
        // vocabulary (stat_str) where it names the same datum; the four it has no entry for are
        // spelled from their constant names.
        private static string FTCOMPONENT_NON_FTCATALOG_TOP_ELEMENT_NAME { get { return TagFluidtools; } }
        private static string FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME { get { return TagSection; } }
        private static string FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME { get { return TagType; } }
        private static string FTCOMPONENT_SYMBOLS_NFPAX_FORMAT_ATTRIB_NAME { get { return TagSymbolSpecification; } }
        private static string FTCOMPONENT_SYMBOLS_MAIN_ELEMENT_NAME { get { return TagSymbol; } }
        private static string FTCOMPONENT_NAME_ATTRIB_NAME { get { return TagName; } }
        private static string FTCOMPONENT_DESIG_SYSTEM_ATTRIB_NAME { get { return TagDesignatingSystem; } }
        private static string FTCOMPONENT_DESIGN_SYSTEM_ATTRIB_NAME { get { return TagDesignatingSystem; } }
        private static string FTCOMPONENT_CONFIG_PARAMETERS_ATTRIB_NAME { get { return TagCompType; } }
        private static string FTCOMPONENT_DESIGNATION_ATTRIB_NAME { get { return TagDesignation; } }
        private static string FTCOMPONENT_DESIGNATION_POSITION_ATTRIB_NAME { get { return TagDesignationPos; } }
        private static string FTCOMPONENT_RULES_NFPAX_FORMAT_ATTRIB_NAME { get { return TagUnplacedSymbolsMap; } }
        private static string FTCOMPONENT_COMPATIBLE_PRODUCT_TOP_ELEMENT_NAME { get { return TagRequiredSymbol; } }
        private static string FTCOMPONENT_CONNECTOR_ATTRIB_NAME { get { return TagConnector; } }
        private static string FTCOMPONENT_QUANTITY_ATTRIB_NAME { get { return TagQuantity; } }
        private static string FTCOMPONENT_SIDE_ATTRIB_NAME { get { return TagDialogColumn; } }
        private static string FTCOMPONENT_COLORS_NFPAX_FORMAT_ATTRIB_NAME { get { return TagContactImageMap; } }
        private static string FTCOMPONENT_COLORS_TOP_ELEMENT_NAME { get { return TagContactSymbol; } }
        private static string FTCOMPONENT_COLORS_COLOR_TOP_ELEMENT_NAME { get { return TagContact; } }
        private static string FTCOMPONENT_COLOR_PIN1_ATTRIB_NAME { get { return TagPin1; } }
        private static string FTCOMPONENT_COLOR_PIN2_ATTRIB_NAME { get { return TagPin2; } }
        private static string FTCOMPONENT_COLOR_PIN3_ATTRIB_NAME { get { return TagPin3; } }
        private static string FTCATALOG_ATTRIB_VALUE { get { return TagPartNumber; } }
        private static string FTCATALOG_START_ATTRIB_VALUE { get { return TagSymbolName; } }
        private const string FTCOMPONENT_BASEPLATE_DEPENDENT_ATTRIB_NAME = "baseplate-dependent";
        private const string FTCOMPONENT_SYMBOLCOLORS_FORMAT_ATTRIB_NAME = "symbol-colors";
        private const string FTCOMPONENT_SYMBOLCOLORS_CHOOSE_TOP_NAME = "symbol-color";
        private const string FTCOMPONENT_SYMBOLCOLORS_GLOBALID_ATTRIB_NAME = "global-id";
    }
}
