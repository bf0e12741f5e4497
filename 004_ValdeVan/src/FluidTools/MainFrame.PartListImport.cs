/*
 * Reads a part list file in one of several layouts and turns it into a list of StationStep items,
 * each enriched with attributes from the part database and from the catalogue files returned by
 * GetCustomDataBases. ReadPartList picks a text encoding and then passes the lines through a chain
 * of converters: XML, a header-based semicolon layout, keyword blocks, and two comma-separated
 * layouts. Each converter that recognises its layout rewrites the accepted rows into one semicolon
 * layout: number;part;count;customer
 * part;id1;id2;x-stroke;type;designation;symbol;description;attributes. A final pass parses that
 * layout, looks each part up with FindDbEntryByPartNumber and hands it to ApplyPartInfo, which
 * merges file and database fields into the step's attributes. It then scans the catalogues for
 * rows with the same part number and a supplier attribute; these may replace the item, become
 * extra result rows or be kept as alternatives.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using StationStep = FluidTools.MainFrame._sc_;
namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Merges one parsed file row (import_part) and its database row (dbs2, which may be null)
        /// into current_item. It rebuilds current_item._f1f2e_ from both attribute sources and
        /// appends one attribute per non-empty field to current_item.attribs, so attribs must
        /// already be a list. It returns the supplier found in the file's own attributes, not the
        /// database's; ReadPartList uses that value to decide how catalogue matches are handled.
        /// </summary>
        private string ApplyPartInfo(TestLoop import_part, GalriVia.XMLInOut.DkiDbStruct dbs2, ref StationStep current_item, List<StationStep> result_list, string lang)
        {
            // supplier is taken from the file's attribute string, and supplier2 from the database
            // row's attribute tuples.
            string supplier = "";
            string supplier2 = "";
            // This map is keyed by attribute name and makes the first value seen for a name win.
            // File attributes are read before database attributes, so a file value hides a
            // database value of the same name.
            Dictionary<string, GalriVia.FTComponent.ComponentAttribute> attribs = new Dictionary<string, GalriVia.FTComponent.ComponentAttribute>();
            // Any _f1f2e_ list already on the item is replaced, so calling this twice on one item
            // does not pile up attributes.
            current_item._f1f2e_ = new List<GalriVia.FTComponent.ComponentAttribute>();
            if (import_part._f1f2e_ != null)
            {
                // The string holds alternating names and values joined by '&'. For example,
                // "Colour&red&Size&4" splits into four entries that give the pairs Colour=red and
                // Size=4.
                string[] list = import_part._f1f2e_.Split("&".ToCharArray());
                // An odd number of pieces drops the whole string. For example, "a&1&b" gives three
                // pieces, so no file attribute is kept. A value that is empty in the middle, as in
                // "a&&b&2", still gives four pieces.
                if (list != null && list.Length % 2 == 0)
                {
                    for (int i = 0; i < list.Length / 2; i++)
                        try
                        {
                            string name = list[i * 2];
                            string value = list[i * 2 + 1];
                            // The supplier is recorded before the duplicate check. If the name
                            // appears twice, the later non-empty value becomes the supplier, even
                            // though only the first is stored as an attribute.
                            if (name == GalriVia.FTConst.DKISupplier && value.Length > 0)
                                supplier = value;
                            if (!attribs.ContainsKey(name))
                            {
                                // The three-argument form is used for these raw pairs. The named
                                // fields added further down use the four-argument form, which also
                                // carries the _f343d_ text for the name.
                                GalriVia.FTComponent.ComponentAttribute attribute = new GalriVia.FTComponent.ComponentAttribute(name, value, "");
                                current_item._f1f2e_.Add(attribute);
                                attribs[name] = attribute;
                            }
                        }
                        catch { }
                }
            }
            // Each database tuple is read as [name, value]. A tuple with fewer than two entries
            // throws, and the empty catch skips that tuple.
            if (dbs2 != null && dbs2._f1f2e_ != null)
            {
                foreach (string[] tuple in dbs2._f1f2e_)
                    try
                    {
                        string name = tuple[0];
                        string value = tuple[1];
                        // Both names are passed through SharedResources._f343d_ for lang before
                        // they are compared, so a database key counts as the supplier whenever it
                        // gives the same text as DKISupplier.
                        if (GalriVia.SharedResources._f343d_(name, lang, false) == GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKISupplier, lang, false) && value.Length > 0)
                            supplier2 = value;
                        // Names already taken from the file are skipped here, so the file's value
                        // is kept for shared names.
                        if (!attribs.ContainsKey(name))
                        {
                            GalriVia.FTComponent.ComponentAttribute attribute = new GalriVia.FTComponent.ComponentAttribute(name, value, "");
                            current_item._f1f2e_.Add(attribute);
                            attribs[name] = attribute;
                        }
                    }
                    catch { }
            }
            // An item with no attributes from either source gets null here, not an empty list.
            if (current_item._f1f2e_.Count < 1)
                current_item._f1f2e_ = null;
            // A blank designation in the file leaves the item's current designation in place.
            if (!string.IsNullOrEmpty(import_part.designation))
                current_item.designation = import_part.designation;
            
            // require exact match on supplier if info provided.
            if (dbs2 != null && (string.IsNullOrEmpty(supplier2) && (string.IsNullOrEmpty(supplier) || supplier.ToLower() == "zallevia") || supplier.ToLower() == supplier2.ToLower()))
            {
                // This block is reached only if a database row exists and the supplier rule holds.
                // Either the database gives no supplier and the file gives none or "zallevia", or
                // both suppliers are equal ignoring case. Traced: file "" with database "" passes;
                // file "Zallevia" with database "" passes; file "ACME" with database "acme"
                // passes; file "ACME" with database "" fails; file "" with database "acme" fails.
                // From here on, import_part refers to the object returned by Clone.
                import_part = import_part.Clone();
                // Fields left empty in the file are filled from the database row; fields with a
                // value in the file are kept.
                if (current_item.sym_name == null || current_item.sym_name.Length < 1)
                    current_item.sym_name = dbs2.sym;
                if (import_part.type == null || import_part.type.Length < 1)
                    import_part.type = dbs2.type;
                if (import_part._f1f2a_ == null || import_part._f1f2a_.Length < 1)
                    import_part._f1f2a_ = dbs2._f1f2a_;
                if (import_part._f1f2b_ == null || import_part._f1f2b_.Length < 1)
                    import_part._f1f2b_ = dbs2._f1f2b_;
                // Only a negative _f1f2c_ counts as missing. For example, -1 takes the database
                // value, while 0 is kept and is later skipped by the "> 0" check for the
                // packaging-unit attribute.
                if (import_part._f1f2c_ < 0.0)
                    import_part._f1f2c_ = dbs2._f1f2c_;
                if (import_part._f1f2d_ == null || import_part._f1f2d_.Length < 1)
                    import_part._f1f2d_ = dbs2._f1f2d_;
                // When the database row's _f1f26_ flag is false, the item's count is recorded as a
                // "~DKIAmountOfItems" attribute, and the item's own _f1f26_, which the caller sets
                // to true, is cleared.
                if (!dbs2._f1f26_)
                {
                    current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute("~DKIAmountOfItems", GalriVia.SharedResources._f343d_("~DKIAmountOfItems", lang, false), current_item.count.ToString(), ""));
                    current_item._f1f26_ = false;
                }
            }
            string value_text;
            // A customer part number from the file becomes both an attribute and the item's
            // _f1f25_. An empty one leaves both untouched.
            if (import_part._f1f25_ != null && import_part._f1f25_.Length > 0)
            {
                value_text = import_part._f1f25_;
                if (value_text != null && value_text.Length > 0)
                {
                    current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKICustomPartNumber, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKICustomPartNumber, lang, false), value_text, ""));
                    current_item._f1f25_ = value_text;
                }
            }
            // The type comes from the cloned row when the supplier rule matched, so a type filled
            // in from the database also gets an attribute.
            string type_text = import_part.type;
            value_text = type_text;
            if (type_text != null && value_text.Length > 0)
                current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIType, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIType, lang, false), value_text, ""));
            // The number is turned into text with the current culture, so 2.5 becomes "2,5" under
            // a culture that uses a decimal comma.
            if (import_part._f1f2c_ > 0.0)
            {
                string number_text = import_part._f1f2c_.ToString();
                value_text = number_text;
                if (number_text != null && value_text.Length > 0)
                    current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIPackagingUnit, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIPackagingUnit, lang, false), value_text, ""));
            }
            // _f1f2a_ is stored under the FTConst._f3fd1_ name.
            string first_text = import_part._f1f2a_;
            value_text = first_text;
            if (first_text != null && value_text.Length > 0)
                current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst._f3fd1_, GalriVia.SharedResources._f343d_(GalriVia.FTConst._f3fd1_, lang, false), value_text, ""));
            // _f1f2b_ is stored under the DKIOther name.
            string second_text = import_part._f1f2b_;
            value_text = second_text;
            if (second_text != null && value_text.Length > 0)
                current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIOther, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIOther, lang, false), value_text, ""));
            // _f1f2d_ is stored under the DKIUnit name.
            string third_text = import_part._f1f2d_;
            value_text = third_text;
            if (third_text != null && value_text.Length > 0)
                current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIUnit, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIUnit, lang, false), value_text, ""));
            // Identifier 1 is copied only when a database row was found and its _f3a00_ is null.
            // Without a database row, the item's ident fields are not touched by this method.
            if (dbs2 != null && dbs2._f3a00_ == null)
            {
                string ident1_text = import_part.ident1;
                value_text = ident1_text;
                if (ident1_text != null && value_text.Length > 0)
                {
                    current_item.ident1 = value_text;
                    current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIIdentCode1, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIIdentCode1, lang, false), value_text, ""));
                }
            }
            // Identifier 2 uses the same condition as identifier 1.
            if (dbs2 != null && dbs2._f3a00_ == null)
            {
                string ident2_text = import_part.ident2;
                value_text = ident2_text;
                if (ident2_text != null && value_text.Length > 0)
                {
                    current_item.ident2 = value_text;
                    current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIIdentCode2, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIIdentCode2, lang, false), value_text, ""));
                }
            }
            // The x-stroke value is always added when present, whether or not a database row was
            // found.
            string stroke_text = import_part._f1918_;
            value_text = stroke_text;
            if (stroke_text != null && value_text.Length > 0)
                current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIxStroke, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIxStroke, lang, false), value_text, ""));
            try
            {
                // This step runs only when _f1aa9_._f257b_ is set and the database row's _f3a00_
                // is null or empty. If the item still has no ident1, the type is copied into
                // ident1 and an ident attribute is added. Otherwise the existing ident1 is written
                // back into import_part.type, which does not change the type attribute already
                // added above.
                if (_f1aa9_._f257b_ && dbs2 != null && string.IsNullOrEmpty(dbs2._f3a00_))
                {
                    if (string.IsNullOrEmpty(current_item.ident1) && !string.IsNullOrEmpty(import_part.type))
                    {
                        current_item.ident1 = import_part.type;
                        current_item.attribs.Add(new GalriVia.FTComponent.ComponentAttribute(GalriVia.FTConst.DKIIdentCode1, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIIdentCode1, lang, false), import_part.type, ""));
                    }
                    else if (!string.IsNullOrEmpty(current_item.ident1))
                        import_part.type = current_item.ident1;
                }
            }
            catch { }
            // This returns the supplier from the file's attributes, or "" when there is none. It
            // never returns the database-side supplier.
            return supplier;
        }
        /// <summary>
        /// Convenience overload for callers that do not need the list name that the XML layout can
        /// provide.
        /// </summary>
        private List<StationStep> ReadPartList(string file_name)
        {
            string list_name;
            return this.ReadPartList(file_name, out list_name);
        }
        /// <summary>
        /// Returns null when the file does not exist, when its first line still contains a NUL
        /// character after both reads, or after too many row failures. It also returns null when an
        /// exception reaches the outer catch, for example when a converter leaves no lines.
        /// Otherwise it returns the parsed steps, which can be an empty list.
        /// </summary>
        private List<StationStep> ReadPartList(string file_name, out string list_name)
        {
            // list_name stays null unless an XML root node supplies a "name" attribute.
            list_name = null;
            try
            {
                if (File.Exists(file_name))
                {
                    // The language from _f1aa9_._f22fb_ is used both to load the catalogues and as
                    // the lang argument for every _f343d_ lookup below.
                    string lang = this._f1aa9_._f22fb_;
                    // The catalogues are loaded once per call and reused for every row in the
                    // alternatives scan.
                    GalriVia.XMLInOut.CatalogueFile[] databases = GetCustomDataBases(lang);
                    // This counter is shared by every stage below. Each check runs before the
                    // increment, so the 102nd counted failure in total makes the method return
                    // null.
                    int error_counter = 0;
                    // The file is read first with Encoding.Default, so single-byte text is decoded
                    // directly.
                    string[] lines = File.ReadAllLines(file_name, Encoding.Default);
                    // UTF-16 text without a byte order mark, when read as single bytes, puts a NUL
                    // after each ASCII character. For example, "PARTNO" reads as "P\0A\0...", so
                    // lines[0][1] is '\0' and the file is read again as Encoding.Unicode. An empty
                    // file or a first line shorter than two characters is also re-read.
                    if (lines.Length < 1 || (lines[0].Length < 2 || lines[0][1] == char.MinValue))
                        lines = File.ReadAllLines(file_name, Encoding.Unicode);
                    // If the first line still contains a NUL after the second read, nothing is
                    // parsed and the method returns null.
                    if (lines.Length != 0 && !lines[0].Contains("\0"))
                    {
                        List<StationStep> result = new List<StationStep>();
                        // For text layouts, the final pass strips quotes from both ends of each
                        // line, and quotes and whitespace from each value.
                        char[] charsToTrim = new char[2] { '"', '\'' };
                        char[] valueTrim = new char[4] { '"', '\'', ' ', '\t' };
                        // try to read data as XML file
                        if (lines.Length != 0 && lines[0].Contains("<?xml"))
                        {
                            // Values read from XML keep any quote characters; only spaces and tabs
                            // are trimmed from them in the final pass. These settings hold as soon
                            // as the first line contains "<?xml", even if loading the XML then
                            // fails.
                            charsToTrim = new char[0];
                            valueTrim = new char[2] { ' ', '\t' };
                            try
                            {
                                List<string> lines_list = new List<string>();
                                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                                // With no resolver, loading does not fetch any external resources
                                // the document refers to.
                                xmlDocument.XmlResolver = null;
                                // The document is loaded from the file path again; the lines read
                                // above are used only to detect the XML layout.
                                xmlDocument.Load(file_name);
                                // The second top-level node is taken as the list element. After a
                                // leading <?xml ...?> declaration, that node is the root element.
                                if (xmlDocument.ChildNodes != null && xmlDocument.ChildNodes.Count > 1)
                                {
                                    System.Xml.XmlNode rootNode = xmlDocument.ChildNodes[1];
                                    try
                                    {
                                        // A failure while reading the name leaves list_name null
                                        // and does not stop the import.
                                        list_name = GetAttributeValue(rootNode, "name");
                                    }
                                    catch { list_name = null; }
                                    // Each child of the root is treated as one part, with its own
                                    // child nodes as name/value attribute pairs.
                                    System.Xml.XmlNodeList partNodes = rootNode.ChildNodes;
                                    // entry_number advances only for accepted parts, so the rows
                                    // stay numbered 1, 2, 3 with no gaps.
                                    int entry_number = 1;
                                    for (int node_index = 0; node_index <= partNodes.Count - 1; ++node_index)
                                    {
                                        System.Xml.XmlNode partNode = partNodes[node_index];
                                        StringBuilder attributes = new StringBuilder();
                                        if (partNode.ChildNodes != null && partNode.ChildNodes.Count > 0)
                                        {
                                            foreach (System.Xml.XmlNode childNode in partNode.ChildNodes)
                                            {
                                                // Only child nodes that carry both a "name" and a
                                                // "value" attribute become part attributes; all
                                                // other child nodes are ignored.
                                                if (childNode.Attributes != null && childNode.Attributes.Count > 0 && (childNode.Attributes["name"] != null && childNode.Attributes["value"] != null))
                                                {
                                                    try
                                                    {
                                                        string attr_name = GetAttributeValue(childNode, "name");
                                                        // An attribute named "supplier" is renamed to
                                                        // DKISupplier, the name ApplyPartInfo looks for.
                                                        if (attr_name == "supplier")
                                                            attr_name = GalriVia.FTConst.DKISupplier;
                                                        string attr_value = GetAttributeValue(childNode, "value");
                                                        // Pairs containing ';', '&' or a tab are dropped
                                                        // because the final pass splits lines on ';' and
                                                        // tab, and ApplyPartInfo splits the attribute string
                                                        // on '&'.
                                                        if (!attr_name.Contains(";") && !attr_value.Contains(";") && (!attr_name.Contains("&") && !attr_value.Contains("&")) && (!attr_name.Contains("\t") && !attr_value.Contains("\t")))
                                                            attributes.Append(attr_name + "&" + attr_value + "&");
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                        // A part node without a "part-no" attribute is skipped
                                        // without counting an error.
                                        if (partNode.Attributes != null && partNode.Attributes.Count > 0 && partNode.Attributes["part-no"] != null)
                                        {
                                            try
                                            {
                                                string part_no = GetAttributeValue(partNode, "part-no");
                                                string cust_part_no = GetAttributeValue(partNode, "cust-part-no");
                                                string symbol = GetAttributeValue(partNode, "symbol");
                                                string type = GetAttributeValue(partNode, "type");
                                                string id1 = GetAttributeValue(partNode, "id1");
                                                string id2 = GetAttributeValue(partNode, "id2");
                                                string x_stroke = GetAttributeValue(partNode, "x-stroke");
                                                string designation = GetAttributeValue(partNode, "designation");
                                                string description = GetAttributeValue(partNode, "description");
                                                int quantity = 0;
                                                // Only quantities from 1 to 999 are accepted. A
                                                // missing or non-numeric quantity fails TryParse and
                                                // the part is skipped silently.
                                                if (int.TryParse(GetAttributeValue(partNode, "quantity"), out quantity) && quantity > 0 && quantity < 1000)
                                                {
                                                    // The attribute builder always ends with '&', so the
                                                    // trim turns "Colour&red&" into "Colour&red" before
                                                    // it becomes the twelfth field.
                                                    string entry = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", entry_number++, part_no, quantity, cust_part_no, id1, id2, x_stroke, type, designation, symbol, description, attributes.ToString().Trim(new char[1] { '&' }));
                                                    lines_list.Add(entry);
                                                }
                                            }
                                            catch
                                            {
                                                // A failure while reading the part's attributes is
                                                // counted, and the loop moves on to the next node.
                                                if (error_counter++ > 100)
                                                    return null;
                                                continue;
                                            }
                                        }
                                    }
                                    // The XML lines are replaced by the converted rows. If no part
                                    // was accepted, lines becomes empty and the lines[0] check
                                    // below throws, so the method returns null.
                                    lines = lines_list.ToArray();
                                    // A file with a .TMP extension, compared case-insensitively,
                                    // is deleted once it has been parsed.
                                    if (Path.GetExtension(file_name).ToUpper() == ".TMP")
                                        File.Delete(file_name);
                                }
                            }
                            catch { }
                        }
                        // try to read data as excim file
                        if (lines[0].Contains("part-no") && lines[0].Contains(";") && !lines[0].ToUpperInvariant().Contains("PARTNO"))
                        {
                            // This layout is chosen when the first line has a "part-no" header,
                            // uses ';' separators and has no "PARTNO" text, which belongs to the
                            // keyword layout below. The first row maps column names to positions,
                            // and every later row is converted through that map.
                            List<string> excim_lines = new List<string>();
                            // An index left at -1 means the header was absent; GetColumnValue then
                            // returns "" for that field.
                            int part_no_index = -1;
                            int cust_part_no_index = -1;
                            int symbol_index = -1;
                            int type_index = -1;
                            int id1_index = -1;
                            int id2_index = -1;
                            int x_stroke_index = -1;
                            int quantity_index = -1;
                            int designation_index = -1;
                            int description_index = -1;
                            // Maps column position to header name for every header outside the
                            // known set; these columns become name&value attributes.
                            Dictionary<int, string> extra_columns = new Dictionary<int, string>();
                            int excim_number = 1;
                            // row_index is used only to tell the header row (index 0) from the
                            // data rows.
                            int row_index = 0;
                            foreach (string line in lines)
                            {
                                if (row_index++ == 0)
                                {
                                    string[] headers = line.Split(new char[1] { ';' });
                                    if (headers.Length != 0)
                                    {
                                        for (int column = 0; column < headers.Length; ++column)
                                        {
                                            // Header names are compared exactly and are
                                            // case-sensitive after quote trimming. If a known
                                            // header appears twice, its last column wins.
                                            string header = headers[column].Trim(new char[2] { '"', '\'' });
                                            if (!string.IsNullOrEmpty(header))
                                            {
                                                if (header == "part-no")
                                                    part_no_index = column;
                                                else if (header == "cust-part-no")
                                                    cust_part_no_index = column;
                                                else if (header == "symbol")
                                                    symbol_index = column;
                                                else if (header == "type")
                                                    type_index = column;
                                                else if (header == "id1")
                                                    id1_index = column;
                                                else if (header == "id2")
                                                    id2_index = column;
                                                else if (header == "x-stroke")
                                                    x_stroke_index = column;
                                                else if (header == "designation")
                                                    designation_index = column;
                                                else if (header == "description")
                                                    description_index = column;
                                                else if (header == "quantity")
                                                    quantity_index = column;
                                                else
                                                    extra_columns.Add(column, header);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Rows with fewer than three values are skipped without
                                    // counting an error.
                                    string[] values = line.Split(new char[1] { ';' });
                                    // at least part_NO and count 3
                                    if (values.Length >= 3)
                                    {
                                        try
                                        {
                                            string part_no = "";
                                            string cust_part_no = "";
                                            string symbol = "";
                                            string type = "";
                                            string id1 = "";
                                            string id2 = "";
                                            string x_stroke = "";
                                            string designation = "";
                                            string description = "";
                                            int quantity = 1;
                                            StringBuilder row_attributes = new StringBuilder();
                                            part_no = GetColumnValue(part_no_index, values);
                                            cust_part_no = GetColumnValue(cust_part_no_index, values);
                                            symbol = GetColumnValue(symbol_index, values);
                                            type = GetColumnValue(type_index, values);
                                            id1 = GetColumnValue(id1_index, values);
                                            id2 = GetColumnValue(id2_index, values);
                                            x_stroke = GetColumnValue(x_stroke_index, values);
                                            designation = GetColumnValue(designation_index, values);
                                            description = GetColumnValue(description_index, values);
                                            // TryParse overwrites the initial 1 with 0 when the
                                            // text is not a number. A file without a "quantity"
                                            // column therefore gives quantity 0, and every row is
                                            // dropped by the range check below.
                                            int.TryParse(GetColumnValue(quantity_index, values), out quantity);
                                            if (extra_columns.Count > 0)
                                            {
                                                // Empty extra values are skipped, so a blank cell
                                                // adds no attribute.
                                                foreach (int key in extra_columns.Keys)
                                                {
                                                    try
                                                    {
                                                        string extra_value = GetColumnValue(key, values);
                                                        if (!string.IsNullOrEmpty(extra_value))
                                                        {
                                                            string extra_name = extra_columns[key];
                                                            // "supplier" is renamed to DKISupplier for the same
                                                            // reason as in the XML branch.
                                                            if (extra_name == "supplier")
                                                                extra_name = GalriVia.FTConst.DKISupplier;
                                                            if (!extra_name.Contains(";") && !extra_value.Contains(";") && (!extra_name.Contains("&") && !extra_value.Contains("&")) && (!extra_name.Contains("\t") && !extra_value.Contains("\t")))
                                                                row_attributes.Append(extra_name + "&" + extra_value + "&");
                                                        }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // Rows need a non-empty part number and a quantity
                                            // from 1 to 999.
                                            if (quantity > 0 && quantity < 1000 && !string.IsNullOrEmpty(part_no))
                                            {
                                                // This uses the same twelve-field layout as the XML
                                                // branch, with the extra columns joined into the
                                                // last field.
                                                string entry = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", excim_number++, part_no, quantity, cust_part_no, id1, id2, x_stroke, type, designation, symbol, description, row_attributes.ToString().Trim(new char[1] { '&' }));
                                                excim_lines.Add(entry);
                                            }
                                        }
                                        catch
                                        {
                                            // Any exception while reading a row is counted, and
                                            // the loop continues with the next row.
                                            if (error_counter++ > 100)
                                                return null;
                                        }
                                    }
                                }
                            }
                            // The rows are replaced even when none were accepted. A file with only
                            // a header row therefore leaves lines empty, the lines[0] check below
                            // throws, and the method returns null.
                            lines = excim_lines.ToArray();
                        }
                        if (lines[0].ToUpperInvariant().Contains("PARTNO"))
                        {
                            // The keyword layout also needs a second line containing "SYMBOLID" or
                            // "KTN". A file with a single line throws on lines[1], and the method
                            // returns null.
                            if (lines[1].ToUpperInvariant().Contains("SYMBOLID") || lines[1].ToUpperInvariant().Contains("KTN"))
                            {
                                // A ";;" line is appended so that its empty keyword flushes the
                                // last record, which would otherwise be lost.
                                lines = new List<string>(lines) { ";;" }.ToArray();
                                List<string> kw_lines = new List<string>();
                                string kw_part_no = "";
                                string kw_cust_part_no = "";
                                string kw_type = "";
                                string kw_id1 = "";
                                string kw_id2 = "";
                                string kw_x_stroke = "";
                                int kw_count = 0;
                                int kw_number = 1;
                                foreach (string entry in lines)
                                {
                                    // The quotes at both ends are trimmed, and a closing quote
                                    // before a comma has the comma turned into ';'. The line is
                                    // then split on ';'.
                                    string[] fields = entry.Trim(new char[2] { '"', '\'' }).Replace("\",", "\";").Replace("',", "';").Split(new char[1] { ';' });
                                    if (fields.Length >= 3)
                                    {
                                        try
                                        {
                                            string keyword = fields[0].ToUpperInvariant();
                                            // A short keyword, as in a blank separator line ";;",
                                            // ends the current record. For example,
                                            // "PARTNO;;R412", "KTN;;C-7", "MENGE;;2", ";;" gives
                                            // "1;R412;2;C-7;;;;".
                                            if (keyword.Length < 2)
                                            {
                                                // This writes the eight-field layout. Records with
                                                // an empty part number or a zero count are written
                                                // here too; the final pass drops them.
                                                string kw_line = string.Format("{0};{1};{2};{3};{4};{5};{6};{7}", kw_number, kw_part_no, kw_count, kw_cust_part_no, kw_id1, kw_id2, kw_x_stroke, kw_type);
                                                kw_lines.Add(kw_line);
                                                kw_x_stroke = kw_id2 = kw_id1 = kw_type = kw_cust_part_no = kw_part_no = "";
                                            }
                                            else if (keyword == "PARTNO")
                                                kw_part_no = fields[2].Trim(new char[1] { '"' });
                                            else if (keyword == "TYP")
                                                kw_type = fields[2].Trim(new char[1] { '"' });
                                            else if (keyword == "ID1")
                                                kw_id1 = fields[2].Trim(new char[1] { '"' });
                                            else if (keyword == "ID2")
                                                kw_id2 = fields[2].Trim(new char[1] { '"' });
                                            else if (keyword == "XHUB")
                                                kw_x_stroke = fields[2].Trim(new char[1] { '"' });
                                            else if (keyword == "KTN")
                                                kw_cust_part_no = fields[2].Trim(new char[1] { '"' });
                                            else if (keyword == "MENGE")
                                                kw_count = int.Parse(fields[2].Trim(new char[3] { ' ', '\t', '"' }));
                                        }
                                        catch
                                        {
                                            if (error_counter++ > 100)
                                                return null;
                                        }
                                    }
                                }
                                // Once the keyword layout is detected, only the flushed records
                                // move on to the next stages.
                                lines = kw_lines.ToArray();
                            }
                        }
                        // The appended ";;" line gives fewer than seven values here and fewer than
                        // seven components in the final pass, so it produces no row.
                        lines = new List<string>(lines) { ";;" }.ToArray();
                        List<string> csv_lines = new List<string>();
                        string csv_part_no = "";
                        string csv_cust_part_no = "";
                        string csv_type = "";
                        string csv_id1 = "";
                        string csv_id2 = "";
                        string csv_x_stroke = "";
                        int csv_count = 0;
                        int csv_number = 1;
                        foreach (string line in lines)
                        {
                            // Doubled quotes are first replaced with NUL. The line then goes
                            // through FTConvert._f4187_ with '"', ',' and '\r' and is split at
                            // commas. Any NUL or '\r' left in the built row is turned back into
                            // '"' or ','.
                            string[] values = GalriVia.FTConvert._f4187_(line.Replace("\"\"", "\0"), '"', ',', '\r').Split(new char[1] { ',' });
                            // Semicolon rows from the earlier stages usually have no commas. They
                            // give a single value here, fail this check and pass through
                            // unchanged.
                            if (values.Length >= 7)
                            {
                                try
                                {
                                    // The count is the third column and must be from 1 to 9999.
                                    // Counts over 1000 get through here, but the final pass sets
                                    // them to 0 and drops them.
                                    int.TryParse(values[2].Trim(new char[4] { ' ', '\t', '"', '\'' }), out csv_count);
                                    if (csv_count > 0 && csv_count <= 9999)
                                    {
                                        // Columns 1 and 3 to 6 are part number, customer part
                                        // number, id1, id2 and x-stroke. Column 0 and any column
                                        // after 6 are not read.
                                        csv_part_no = values[1].Trim(new char[1] { '"' });
                                        csv_cust_part_no = values[3].Trim(new char[1] { '"' });
                                        csv_id1 = values[4].Trim(new char[1] { '"' });
                                        csv_id2 = values[5].Trim(new char[1] { '"' });
                                        csv_x_stroke = values[6].Trim(new char[1] { '"' });
                                        // csv_type is never filled, so these rows carry an empty
                                        // type and have no designation, symbol, description or
                                        // attribute fields.
                                        string csv_line = string.Format("{0};{1};{2};{3};{4};{5};{6};{7}", csv_number++, csv_part_no, csv_count, csv_cust_part_no, csv_id1, csv_id2, csv_x_stroke, csv_type);
                                        csv_line = csv_line.Replace("\0", "\"");
                                        csv_line = csv_line.Replace("\r", ",");
                                        csv_lines.Add(csv_line);
                                    }
                                    // The fields are reset after every row with at least seven
                                    // columns, so values never carry over from one row to the
                                    // next.
                                    csv_x_stroke = csv_id2 = csv_id1 = csv_type = csv_cust_part_no = csv_part_no = "";
                                }
                                catch
                                {
                                    if (error_counter++ > 100)
                                        return null;
                                }
                            }
                        }
                        // The lines are replaced only when this layout produced rows. Otherwise
                        // the previous lines, including the appended ";;", go on unchanged.
                        if (csv_lines.Count > 0)
                            lines = csv_lines.ToArray();
                        lines = new List<string>(lines) { ";;" }.ToArray();
                        List<string> ext_lines = new List<string>();
                        string ext_part_no = "";
                        string ext_cust_part_no = "";
                        string ext_type = "";
                        string ext_id1 = "";
                        string ext_id2 = "";
                        string ext_x_stroke = "";
                        int ext_count = 0;
                        int ext_number = 1;
                        foreach (string s in lines)
                        {
                            string[] columns = GalriVia.FTConvert._f4187_(s.Replace("\"\"", "\0"), '"', ',', '\r').Split(new char[1] { ',' });
                            // In this layout, the count is in column 3, the customer part number
                            // in column 5, the identifiers in columns 6 and 7, and x-stroke in
                            // column 8. Columns 0, 2 and 4 are not read.
                            if (columns.Length >= 8)
                            {
                                try
                                {
                                    // The same 1 to 9999 range is used as in the previous layout,
                                    // with the count taken from column 3.
                                    int.TryParse(columns[3].Trim(new char[4] { ' ', '\t', '"', '\'' }), out ext_count);
                                    if (ext_count > 0 && ext_count <= 9999)
                                    {
                                        ext_part_no = columns[1].Trim(new char[1] { '"' });
                                        ext_cust_part_no = columns[5].Trim(new char[1] { '"' });
                                        ext_id1 = columns[6].Trim(new char[1] { '"' });
                                        ext_id2 = columns[7].Trim(new char[1] { '"' });
                                        ext_x_stroke = columns[8].Trim(new char[1] { '"' });
                                        string ext_line = string.Format("{0};{1};{2};{3};{4};{5};{6};{7}", ext_number++, ext_part_no, ext_count, ext_cust_part_no, ext_id1, ext_id2, ext_x_stroke, ext_type);
                                        ext_line = ext_line.Replace("\0", "\"");
                                        ext_line = ext_line.Replace("\r", ",");
                                        ext_lines.Add(ext_line);
                                    }
                                    // The fields are reset after each row, as in the previous
                                    // stage.
                                    ext_x_stroke = ext_id2 = ext_id1 = ext_type = ext_cust_part_no = ext_part_no = "";
                                }
                                catch
                                {
                                    if (error_counter++ > 100)
                                        return null;
                                }
                            }
                        }
                        // As before, lines are replaced only when this layout produced rows.
                        if (ext_lines.Count > 0)
                            lines = ext_lines.ToArray();
                        foreach (string line in lines)
                        {
                            // The line is split on both tab and ';', so tab-separated files are
                            // read directly. The leading number field is not read.
                            string[] components = line.Trim(charsToTrim).Replace("\",", "\";").Replace("',", "';").Split(new char[2] { '\t', ';' });
                            // Lines with fewer than seven components, such as the ";;" sentinels,
                            // are skipped.
                            if (components.Length >= 7)
                            {
                                try
                                {
                                    StationStep item = new StationStep();
                                    // _f1f26_ starts as true; ApplyPartInfo clears it when the
                                    // database row's own flag is false.
                                    item._f1f26_ = true;
                                    item.part_nr = components[1].Trim(valueTrim);
                                    // read count ensure range
                                    try
                                    {
                                        // Non-numeric or negative text makes uint.Parse throw. The
                                        // count then becomes 0, and the failure is counted.
                                        item.count = uint.Parse(components[2].Trim(valueTrim));
                                    }
                                    catch
                                    {
                                        item.count = 0U;
                                        if (error_counter++ > 100)
                                            return null;
                                    }
                                    // Counts above 1000 are set to 0. For example, "1500" becomes
                                    // 0 and the row is skipped by the next check.
                                    if (item.count > 1000U)
                                        item.count = 0U;
                                    if (item.count > 0U)
                                    {
                                        TestLoop import_part = new TestLoop();
                                        // Field 3 is the customer part number. Type, designation,
                                        // symbol, description and attributes are optional trailing
                                        // fields and default to "" when the row is short.
                                        import_part._f1f25_ = components[3].Trim(valueTrim);
                                        import_part.type = components.Length >= 8 ? components[7].Trim(valueTrim) : "";
                                        import_part.designation = components.Length >= 9 ? components[8].Trim(valueTrim) : "";
                                        import_part.sym_name = components.Length >= MaxLRUItems ? components[9].Trim(valueTrim) : "";
                                        import_part.description = components.Length >= 11 ? components[MaxLRUItems].Trim(valueTrim) : "";
                                        import_part._f1f2e_ = components.Length >= 12 ? components[11].Trim(valueTrim) : "";
                                        // An identifier containing "undefined" in any letter case
                                        // is treated as empty.
                                        import_part.ident1 = components[4].Trim(valueTrim);
                                        if (import_part.ident1.ToLower().Contains("undefined"))
                                            import_part.ident1 = "";
                                        import_part.ident2 = components[5].Trim(valueTrim);
                                        if (import_part.ident2.ToLower().Contains("undefined"))
                                            import_part.ident2 = "";
                                        import_part._f1918_ = components[6].Trim(valueTrim);
                                        item.sym_name = import_part.sym_name;
                                        item.description = import_part.description;
                                        // A fresh list is needed here because ApplyPartInfo adds
                                        // to attribs and does not create the list.
                                        item.attribs = new List<GalriVia.FTComponent.ComponentAttribute>();
                                        // The part is looked up once by part number; the result
                                        // may be null, and it decides which branches of
                                        // ApplyPartInfo run.
                                        GalriVia.XMLInOut.DkiDbStruct db_entry = FindDbEntryByPartNumber(item.part_nr);
                                        // This list collects the alternatives for this item only,
                                        // and it is stored on the item after each catalogue match.
                                        List<StationStep> alternatives = new List<StationStep>();
                                        // The returned supplier is the one from the file's own
                                        // attributes and controls the scan below.
                                        string supplier = this.ApplyPartInfo(import_part, db_entry, ref item, result, lang);
                                        try
                                        {
                                            if (databases != null && !string.IsNullOrEmpty(item.part_nr))
                                            {
                                                // The alternatives scan is skipped only when the
                                                // supplier is "zallevia" and a primary entry was
                                                // found. A missing supplier still triggers the scan.
                                                if (supplier.ToLower() != "zallevia" || db_entry == null)
                                                {
                                                    // Every catalogue row is checked; a row is
                                                    // considered only if it has an attribute list and a
                                                    // supplier key.
                                                    foreach (GalriVia.XMLInOut.CatalogueFile database in databases)
                                                    {
                                                        foreach (GalriVia.XMLInOut.DkiDbStruct db_item in database.list)
                                                        {
                                                            if (db_item._f1f2e_ != null)
                                                            {
                                                                foreach (string[] pair in db_item._f1f2e_)
                                                                {
                                                                    // The supplier key is recognised either as the raw
                                                                    // DKISupplier constant or as its _f343d_ text for
                                                                    // lang.
                                                                    if (pair[0] == GalriVia.FTConst.DKISupplier || pair[0] == GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKISupplier, lang, false))
                                                                    {
                                                                        // Part numbers are compared in upper case, so "r412"
                                                                        // matches a row whose PartNoUpper is "R412".
                                                                        if (db_item.PartNoUpper == item.part_nr.ToUpper())
                                                                        {
                                                                            // A row matches when either supplier is empty or
                                                                            // both are equal ignoring case. For example, file
                                                                            // "acme" matches catalogue "ACME" or "", but not
                                                                            // "other".
                                                                            if (string.IsNullOrEmpty(supplier) || string.IsNullOrEmpty(pair[1]) || pair[1].ToLower() == supplier.ToLower())
                                                                            {
                                                                                // The candidate copies the item's designation, part
                                                                                // number, customer part number and count, and then
                                                                                // gets its own attributes from the catalogue row.
                                                                                StationStep candidate = new StationStep();
                                                                                candidate._f1f26_ = true;
                                                                                candidate.attribs = new List<GalriVia.FTComponent.ComponentAttribute>();
                                                                                candidate.designation = item.designation;
                                                                                candidate.part_nr = item.part_nr;
                                                                                candidate._f1f25_ = item._f1f25_;
                                                                                candidate.count = item.count;
                                                                                // A symbol given in the file takes priority over the
                                                                                // catalogue row's symbol.
                                                                                if (!string.IsNullOrEmpty(import_part.sym_name))
                                                                                    candidate.sym_name = import_part.sym_name;
                                                                                else
                                                                                    candidate.sym_name = db_item.sym;
                                                                                // The supplier returned for the candidate is not
                                                                                // used; the item's supplier keeps deciding the
                                                                                // branches below.
                                                                                this.ApplyPartInfo(import_part, db_item, ref candidate, result, lang);
                                                                                // The candidate records the catalogue row's _f3a00_
                                                                                // value in _f1c96_.
                                                                                candidate._f1c96_ = db_item._f3a00_;
                                                                                // For a known supplier other than "zallevia", the
                                                                                // first matching database row replaces the item
                                                                                // outright. The `_f1f27_ == null` check stops later
                                                                                // matches from doing the same, since that field is
                                                                                // set after the first candidate.
                                                                                if (!string.IsNullOrEmpty(supplier) && supplier.ToLower() != "zallevia" && item._f1f27_ == null)
                                                                                    item = candidate;
                                                                                else
                                                                                {
                                                                                    // get the ids befor the overwrite
                                                                                    string candidate_id1 = candidate.ident1;
                                                                                    // Identifiers are gathered from attribs first and
                                                                                    // then from _f1f2e_, so a value in _f1f2e_ overrides
                                                                                    // one found in attribs.
                                                                                    string candidate_id2 = candidate.ident2;
                                                                                    if (candidate.attribs != null)
                                                                                    {
                                                                                        foreach (GalriVia.FTComponent.ComponentAttribute attribute in candidate.attribs)
                                                                                        {
                                                                                            if (attribute.name == GalriVia.FTConst.DKIIdentCode1)
                                                                                                candidate_id1 = attribute.value;
                                                                                            if (attribute.name == GalriVia.FTConst.DKIIdentCode2)
                                                                                                candidate_id2 = attribute.value;
                                                                                        }
                                                                                    }
                                                                                    if (candidate._f1f2e_ != null)
                                                                                    {
                                                                                        foreach (GalriVia.FTComponent.ComponentAttribute attribute in candidate._f1f2e_)
                                                                                        {
                                                                                            if (attribute.name == GalriVia.FTConst.DKIIdentCode1)
                                                                                                candidate_id1 = attribute.value;
                                                                                            if (attribute.name == GalriVia.FTConst.DKIIdentCode2)
                                                                                                candidate_id2 = attribute.value;
                                                                                        }
                                                                                    }
                                                                                    // When the item already has identifiers, a candidate
                                                                                    // is only added as a separate result row if its
                                                                                    // supplier is "zallevia" and both identifiers match,
                                                                                    // with empty counting as equal to empty. Other
                                                                                    // suppliers are dropped in this case.
                                                                                    if (item.ident1 != null || item.ident2 != null)
                                                                                    {
                                                                                        // only add an alternative if it excactly matches the ids
                                                                                        if (!string.IsNullOrEmpty(pair[1]) && pair[1].ToLower() == "zallevia")
                                                                                        {
                                                                                            // Empty and null count as equal here. For example,
                                                                                            // an item with ident1 "A" and no ident2 matches a
                                                                                            // candidate with id1 "A" and id2 null, but not one
                                                                                            // with id2 "B".
                                                                                            bool id1_match = string.IsNullOrEmpty(item.ident1) && string.IsNullOrEmpty(candidate_id1) || candidate_id1 == item.ident1;
                                                                                            bool id2_match = string.IsNullOrEmpty(item.ident2) && string.IsNullOrEmpty(candidate_id2) || candidate_id2 == item.ident2;
                                                                                            // Both sides of the & are always evaluated; the
                                                                                            // candidate is added as its own result row only when
                                                                                            // both identifiers match.
                                                                                            if (id1_match & id2_match)
                                                                                                result.Add(candidate);
                                                                                        }
                                                                                    }
                                                                                    else if ((item.ident1 ?? "") != (candidate_id1 ?? "") || (item.ident2 ?? "") != (candidate_id2 ?? ""))
                                                                                        result.Add(candidate);
                                                                                    else if (item._f1c96_ != null || (!string.IsNullOrEmpty(pair[1]) && pair[1].ToLower() == "zallevia"))
                                                                                        alternatives.Add(candidate);
                                                                                }
                                                                                // In the other branches, an item with no identifiers
                                                                                // gets a candidate added as its own result row when
                                                                                // either identifier differs, with null treated as
                                                                                // empty. A candidate with equal identifiers is kept
                                                                                // as an alternative only if item._f1c96_ is set or
                                                                                // the catalogue supplier is "zallevia"; otherwise it
                                                                                // is dropped. The list is stored on the item after
                                                                                // every match, even on an item that has just been
                                                                                // replaced, and the break stops checking this row's
                                                                                // other supplier pairs.
                                                                                item._f1f27_ = alternatives;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                        // The item is appended after any candidate rows added
                                        // during the scan, so those rows come before their item in
                                        // the result.
                                        if (item.part_nr != null && item.part_nr.Length > 0)
                                            result.Add(item);
                                    }
                                }
                                catch { }
                            }
                        }
                        // Rows that failed to parse were already skipped or counted, so the result
                        // holds only the accepted steps and can be empty.
                        return result;
                    }
                }
            }
            catch { }
            // Reached when the file is missing, when the first line contains NUL, or when an
            // exception reached the outer catch.
            return null;
        }

        /// <summary>
        /// Returns the trimmed value at index, or "" when the index is outside the row. For
        /// example, index -1 for an absent header, or index 5 in a three-value row, both give "".
        /// Single and double quotes are removed from both ends.
        /// </summary>
        static private string GetColumnValue(int index, string[] items)
        {
            try
            {
                if (index >= 0 && index < items.Length)
                    return items[index].Trim(new char[2] { '"', '\'' });
            }
            catch { }
            return "";
        }
    }
}
