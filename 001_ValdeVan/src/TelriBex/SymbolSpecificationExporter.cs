/*
 * Turns up to four flat XML tables into one "fluidtools" XML document made of typed "section"
 * elements: symbol data, unplaced-symbol requirements and a contact image map, with a rules table
 * used only as a lookup. The stream overload parses each non-null stream, passes the elements to
 * the XElement overload and serialises the result. The XElement overload first reads the rules
 * into a name-to-arguments table, which the symbol pass needs in order to resolve each symbol's
 * rule. It then groups unplaced-symbol and contact rows in dictionaries before writing them out.
 * Each table is read as rows of child elements whose element name selects the field and whose
 * whitespace-only values are ignored, and exceptions end in a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace TelriBex
{
    public class SymbolSpecificationExporter
    {
        public struct SymbolColumn
        {
            public SymbolColumn(string symbol, string column)
            {
                this.symbol = symbol;
                this.column = column;
            }

            public string symbol;
            public string column;
        }

        /// <summary>
        /// Returns a new stream positioned at 0 that holds the built document, or null if parsing,
        /// building or saving throws, or if the XElement overload returns null. Any argument may be
        /// null, and the table it stands for is then treated as absent.
        /// </summary>
        public static System.IO.MemoryStream CreateFluidToolsXml(System.IO.MemoryStream X_FDDATA, System.IO.MemoryStream X_UNPLACED_SYMBOLS,
            System.IO.MemoryStream X_CONTACT_IMAGE_MAP, System.IO.MemoryStream X_FDRULES)
        {
            try
            {
                XElement x_fd_data = null, x_unplaced_symbols = null, x_contact_image_map = null, x_fd_rules = null;

                if (X_FDDATA != null)
                    x_fd_data = XElement.Load(X_FDDATA);

                if (X_UNPLACED_SYMBOLS != null)
                    x_unplaced_symbols = XElement.Load(X_UNPLACED_SYMBOLS);

                if (X_CONTACT_IMAGE_MAP != null)
                    x_contact_image_map = XElement.Load(X_CONTACT_IMAGE_MAP);

                if (X_FDRULES != null)
                    x_fd_rules = XElement.Load(X_FDRULES);

                XElement x_src = CreateFluidToolsXml(x_fd_data, x_unplaced_symbols,
                                x_contact_image_map, x_fd_rules);

                if (x_src != null)
                {
                    // The caller owns the returned stream, and the input streams are not closed
                    // here.
                    MemoryStream ms = new MemoryStream();
                    x_src.Save(ms);
                    // Saving leaves the position at the end of the data, so it is rewound to let
                    // the caller read from the start.
                    ms.Position = 0;
                    return ms;
                }
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Builds the document in a fixed order: symbol specification, then the unplaced-symbols
        /// map, then the contact image map. It returns null if any unplaced row lacks a symbol name
        /// or required symbol, or if anything throws, for example a row that repeats a mapped
        /// field, which adds the same attribute twice. A contact row missing its type or symbol
        /// stops the build early and returns the document without the contact-image-map section.
        /// </summary>
        public static XElement CreateFluidToolsXml(XElement X_FDDATA, XElement X_UNPLACED_SYMBOLS,
            XElement X_CONTACT_IMAGE_MAP, XElement X_FDRULES)
        {
            XElement dest_root = null;

            Dictionary<string, string> true_false = new Dictionary<string, string>();
            Dictionary<string, List<RequiredSymbol>> fwd_unplaced = new Dictionary<string, List<RequiredSymbol>>();
            // Maps a rule name from the rules table to the argument text of its connector-text
            // function, and is filled before the symbol pass reads it.
            Dictionary<string, string> rule_names = new Dictionary<string, string>();

            try
            {
                if (X_FDRULES != null)
                {
                    foreach (XElement xe in X_FDRULES.Elements())
                    {
                        string rule_name = "";

                        // Fields are read in document order, so a "rule_" field must come before
                        // its "function_" field in the same row; otherwise the function is stored
                        // under the empty name.
                        foreach (XElement f in xe.Elements())
                        {
                            string fn = f.Name.ToString(), fv = f.Value.ToString();
                            if (!string.IsNullOrWhiteSpace(fv))
                            {
                                if (fn == "rule_")
                                {
                                    rule_name = fv;
                                }
                                else if (fn == "function_")
                                {
                                    // Only functions whose text contains the connector-text
                                    // keyword are kept, and a later row with the same rule name
                                    // overwrites the earlier one.
                                    if (fv.Contains("replaceconnectortexts"))
                                    {
                                        // Every occurrence of the keyword is removed, then all
                                        // leading '(' and trailing ')' characters are trimmed;
                                        // "replaceconnectortexts(A,B)" becomes "A,B".
                                        rule_names[rule_name] = fv.Replace("replaceconnectortexts", "").TrimStart(new char[] { '(' }).TrimEnd(new char[] { ')' });
                                    }
                                    // The name is cleared after any function field, so a second
                                    // function in the same row cannot reuse it.
                                    rule_name = "";
                                }
                            }
                        }
                    }
                }

                // The symbol-specification section is always added, even when no symbol table is
                // given, so the result never lacks it.
                dest_root = new XElement("fluidtools");
                {
                    XElement _x_section = new XElement("section");
                    _x_section.Add(new XAttribute("type", "symbol-specification"));
                    dest_root.Add(_x_section);

                    if (X_FDDATA != null)
                    {
                        foreach (XElement x_entry in X_FDDATA.Elements())
                        {
                            // A symbol element is added for every row, including rows with no
                            // usable fields, which give a bare element.
                            XElement _x_symbol = new XElement("symbol");
                            _x_section.Add(_x_symbol);

                            foreach (XElement x in x_entry.Elements())
                            {
                                string name = x.Name.ToString(), value = x.Value.ToString();
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    if (name == "symbol_name_")
                                    {
                                        // One leading '~' is dropped, so "~K1" and "K1" give the
                                        // same name; the empty check above keeps value[0] in
                                        // range.
                                        if (value[0] == '~') value = value.Substring(1);
                                        _x_symbol.Add(new XAttribute("name", value));
                                    }
                                    else if (name == "domain_")
                                        _x_symbol.Add(new XAttribute("domain", value));
                                    else if (name == "designation_")
                                        _x_symbol.Add(new XAttribute("designation", value));
                                    else if (name == "codeletter_us_")
                                        _x_symbol.Add(new XAttribute("designation_us", value));
                                    else if (name == "designation_pos_")
                                        _x_symbol.Add(new XAttribute("designation-pos", value));
                                    else if (name == "connectors_")
                                        _x_symbol.Add(new XAttribute("connectors", value));
                                    else if (name == "comp_type_")
                                    {
                                        if (!true_false.ContainsKey(value)) true_false.Add(value, value);
                                        _x_symbol.Add(new XAttribute("comp-type", value));
                                    }
                                    else if (name == "is_secondary_element_")
                                    {
                                        // Only "true" in any letter case or "1" sets the flag, and
                                        // any other value leaves the attribute out rather than
                                        // writing "false".
                                        if (string.Compare(value, @"true", true) == 0 || value == @"1")
                                            _x_symbol.Add(new XAttribute("is-secondary-element", "true"));
                                    }
                                    else if (name == "rule_")
                                    {
                                        // A rule with no entry in the rules table is dropped
                                        // silently; a known one is written as its extracted
                                        // argument text, not as its name.
                                        if (rule_names.ContainsKey(value))
                                            _x_symbol.Add(new XAttribute("rule", rule_names[value]));
                                    }
                                }
                            }
                        }
                    }
                }

                // This section is only added when the table is given, and it is added even when
                // the table has no rows.
                if (X_UNPLACED_SYMBOLS != null)
                {
                    string name_1 = null, required_symbol_1 = null;

                    foreach (XElement xe in X_UNPLACED_SYMBOLS.Elements())
                    {
                        // Both names are reset for each row so that a row missing a field cannot
                        // inherit the previous row's value.
                        name_1 = null;
                        required_symbol_1 = null;

                        string conn_2 = "", quantity_2 = "", dialog_column_2 = "";

                        foreach (XElement x in xe.Elements())
                        {
                            string field_name = x.Name.ToString();
                            string value = x.Value.ToString();
                            if (!string.IsNullOrWhiteSpace(value))
                            {
                                if (field_name == "symbol_name_")
                                {
                                    // The '~' prefix is stripped the same way as in the symbol
                                    // pass, so both sections use matching names.
                                    if (value[0] == '~') value = value.Substring(1);
                                    name_1 = value;
                                }
                                else if (field_name == "required_symbol_")
                                {
                                    if (value[0] == '~') value = value.Substring(1);
                                    required_symbol_1 = value;
                                }
                                else if (field_name == "connector_") conn_2 = value;
                                else if (field_name == "quantity_") quantity_2 = value;
                                else if (field_name == "dialog_column_") dialog_column_2 = value;
                            }
                        }

                        // One incomplete row makes the whole method return null, discarding the
                        // sections already built.
                        if (name_1 == null || required_symbol_1 == null) return null;

                        List<RequiredSymbol> kv_list;
                        // Rows with the same symbol name are collected under one key, so each
                        // symbol appears once with all its required symbols.
                        if (fwd_unplaced.TryGetValue(name_1, out kv_list))
                        {
                            kv_list.Add(new RequiredSymbol(required_symbol_1, conn_2, quantity_2, dialog_column_2));
                        }
                        else
                        {
                            kv_list = new List<RequiredSymbol>();
                            kv_list.Add(new RequiredSymbol(required_symbol_1, conn_2, quantity_2, dialog_column_2));
                            fwd_unplaced.Add(name_1, kv_list);
                        }
                    }

                    XElement _x_section = new XElement("section");
                    _x_section.Add(new XAttribute("type", "unplaced-symbols-map"));
                    dest_root.Add(_x_section);

                    foreach (KeyValuePair<string, List<RequiredSymbol>> kv in fwd_unplaced)
                    {
                        XElement _x_symbol_1 = new XElement("symbol");
                        _x_section.Add(_x_symbol_1);
                        _x_symbol_1.Add(new XAttribute("name", kv.Key));

                        foreach (RequiredSymbol entry in kv.Value)
                        {
                            XElement _x_required_symbol = new XElement("required-symbol");
                            _x_symbol_1.Add(_x_required_symbol);
                            _x_required_symbol.Add(new XAttribute("name", entry.name));
                            // Connector, quantity and dialog column default to "" when absent, and
                            // empty values are left out as attributes instead of being written
                            // empty.
                            if (entry.connector != null && entry.connector != "") _x_required_symbol.Add(new XAttribute("connector", entry.connector));
                            if (entry.quantity != null && entry.quantity != "") _x_required_symbol.Add(new XAttribute("quantity", entry.quantity));
                            if (entry.dialog_column != null && entry.dialog_column != "") _x_required_symbol.Add(new XAttribute("dialog-column", entry.dialog_column));
                        }
                    }
                }

                {
                    // Groups contact rows by contact type; each list is kept sorted by its order
                    // value.
                    Dictionary<string, List<ContactSymbol>> fwd_contact_images = new Dictionary<string, List<ContactSymbol>>();

                    string type = null, symbol = null;
                    string pin1 = "", pin2 = "", pin3 = "";
                    int order = 0;

                    if (X_CONTACT_IMAGE_MAP != null)
                    {
                        foreach (XElement xe in X_CONTACT_IMAGE_MAP.Elements())
                        {
                            // All fields are reset per row, so a missing pin or order becomes ""
                            // or 0 rather than the previous row's value.
                            type = null;
                            symbol = null;
                            pin1 = "";
                            pin2 = "";
                            pin3 = "";
                            order = 0;

                            foreach (XElement x in xe.Elements())
                            {
                                string field_name = x.Name.ToString();
                                string value = x.Value.ToString();
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    if (field_name == "contact_type_")
                                    {
                                        type = value;
                                    }
                                    else if (field_name == "contact_symbol_")
                                    {
                                        symbol = value;
                                    }
                                    else if (field_name == "pin1_") pin1 = value;
                                    else if (field_name == "pin2_") pin2 = value;
                                    else if (field_name == "pin3_") pin3 = value;
                                    else if (field_name == "order_")
                                    {
                                        // Unparsable text yields int.MinValue and negatives are
                                        // raised to 0, so "abc" and "-3" both sort as 0.
                                        order = ToInt(value);
                                        if (order < 0) order = 0;
                                    }
                                }
                            }

                            // Unlike the unplaced map, an incomplete row returns what has been
                            // built so far, without the contact-image-map section, which is only
                            // added after the loop.
                            if (type == null || symbol == null) return dest_root;

                            List<ContactSymbol> kv_list;
                            if (fwd_contact_images.TryGetValue(type, out kv_list))
                            {
                                kv_list.Add(new ContactSymbol(symbol, pin1, pin2, pin3, order));
                                // The list is re-sorted after each insert; List.Sort is not
                                // stable, so entries with equal order may not keep their input
                                // order.
                                kv_list.Sort(CompareByOrder);
                            }
                            else
                            {
                                kv_list = new List<ContactSymbol>();
                                kv_list.Add(new ContactSymbol(symbol, pin1, pin2, pin3, order));
                                kv_list.Sort(CompareByOrder);
                                fwd_contact_images.Add(type, kv_list);
                            }
                        }

                        // The section is added only when the contact table is given and every one
                        // of its rows is complete.
                        XElement _x_section = new XElement("section");
                        _x_section.Add(new XAttribute("type", "contact-image-map"));
                        dest_root.Add(_x_section);

                        foreach (KeyValuePair<string, List<ContactSymbol>> kv in fwd_contact_images)
                        {
                            XElement _x_contact = new XElement("contact");
                            _x_contact.Add(new XAttribute("type", kv.Key));
                            _x_section.Add(_x_contact);

                            foreach (ContactSymbol entry in kv.Value)
                            {
                                XElement _x_contact_symbol = new XElement("contact-symbol");
                                _x_contact.Add(_x_contact_symbol);
                                // The contact symbol name is written as "type", and the order
                                // value is not written; it only fixes the position of each entry.
                                _x_contact_symbol.Add(new XAttribute("type", entry.type));
                                if (entry.pin1 != null && entry.pin1 != "") _x_contact_symbol.Add(new XAttribute("pin1", entry.pin1));
                                if (entry.pin2 != null && entry.pin2 != "") _x_contact_symbol.Add(new XAttribute("pin2", entry.pin2));
                                if (entry.pin3 != null && entry.pin3 != "") _x_contact_symbol.Add(new XAttribute("pin3", entry.pin3));
                            }
                        }
                    }
                }
                // A document is returned even when all four inputs are null; it then holds only an
                // empty symbol-specification section.
                return dest_root;

            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Holds one required-symbol row of the unplaced table, with absent optional fields stored
        /// as "".
        /// </summary>
        private class RequiredSymbol
        {
            public RequiredSymbol(string n, string c, string q, string dc)
            {
                name = n;
                connector = c;
                quantity = q;
                dialog_column = dc;
            }

            public string name;
            public string connector;
            public string quantity;
            public string dialog_column;
        }

        /// <summary>
        /// Parses with int.TryParse under its default rules and returns int.MinValue for null or
        /// unparsable text, so "12" gives 12 and "x" gives int.MinValue.
        /// </summary>
        public static int ToInt(string str)
        {
            int result;
            if (!int.TryParse(str, out result))
                result = int.MinValue;
            return result;
        }

        /// <summary>
        /// Sorts ascending by order; because every stored order is 0 or more, the subtraction
        /// cannot overflow.
        /// </summary>
        private static int CompareByOrder(ContactSymbol x, ContactSymbol y)
        {
            return (x.order - y.order);
        }

        /// <summary>
        /// Holds one contact row: the contact symbol in "type", up to three pin texts, and a
        /// non-negative order used only for sorting.
        /// </summary>
        private class ContactSymbol
        {
            public ContactSymbol(string type, string pin1, string pin2, string pin3, int order)
            {
                this.type = type;
                this.pin1 = pin1;
                this.pin2 = pin2;
                this.pin3 = pin3;
                this.order = order;
            }

            public string type;
            public string pin1;
            public string pin2;
            public string pin3;
            public int order;
        }
    }
}
