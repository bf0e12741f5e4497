/*
 * Reads language string tables and a parts database from XML files, plain or gzip-compressed, and
 * writes the parts database back as gzip-compressed XML. ReadLanguageStrings merges texts into a
 * dictionary the caller owns. That dictionary is keyed by language code, and each value maps
 * string ids to texts; the method can also collect the ids and language lists it meets.
 * XMLReadDkiDb builds or updates a list of DkiDbStruct items keyed by part number. The two writers
 * serialize such a list and leave out values equal to the read defaults, so reading the file back
 * restores them. The readers parse through the shared input field and the writers use the shared
 * output field, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;


namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Merges the strings of one file into lang_list and returns that same dictionary, or null
        /// when the file is skipped, missing or fails to parse. Every language code named by a
        /// table gets an entry in lang_list, and each text element adds its id with the text for
        /// each listed language. When create_string_list is set, the out lists collect the ids seen
        /// per table kind and the out arrays hold the language codes of those tables; otherwise
        /// they stay null. A null filename skips opening and reads from whatever input already
        /// holds.
        /// </summary>
        private Dictionary<string, SharedResources.LanguageTexts> ReadLanguageStrings(string filename, Dictionary<string, SharedResources.LanguageTexts> lang_list, out AdoDb.LanguageDef[] lang_defs, out List<string> prog_string_ids, out string[] prog_string_langs, out List<string> sym_string_ids, out string[] sym_string_langs, out List<string> lang_string_ids, out string[] lang_string_langs, bool create_string_list, bool override_strings, string forced_langs, bool read_fs_sym_strings = false)
        {
            // lang_defs is filled by the first TagProgStrings table or by a "prog-langs" element,
            // which replaces any earlier list; it stays null when the file has neither.
            lang_defs = null;
            // The id lists exist only when create_string_list is set; every Add below checks the
            // same flag, so the null lists are never touched.
            if(create_string_list)
            {
                // 1000 is only the starting capacity; the lists grow as needed.
                prog_string_ids = new List<string>(1000);
                sym_string_ids = new List<string>(1000);
                lang_string_ids = new List<string>(1000);
            }
            else
            {
                prog_string_ids = null;
                sym_string_ids = null;
                lang_string_ids = null;
            }

            // The language arrays stay null unless create_string_list is set and a table of the
            // matching kind is found; with several tables of one kind the last one read decides.
            prog_string_langs = null;
            sym_string_langs = null;
            lang_string_langs = null;

            // sa holds the language codes of the table being read, and the text loops look up each
            // of these codes in lang_list.
            string[] sa = new string[0];
            // short_prefix is true while a TagProgStrings table is read and selects its attribute
            // name, the forced_langs override, the lang_defs list and the id list that gets
            // filled.
            bool short_prefix = false;
            string xml_lang_prefix = TagLangIds;
            // The TagProgStrings table and the "prog-langs" element read their language list from
            // the attribute named TagLangIds with "-p" appended; TagDkiLangStrings and the symbol
            // tables use TagLangIds itself.
            xml_lang_prefix = TagLangIds + "-p";
            // With neither create_string_list nor override_strings set, only file names ending in
            // ".db" (any case) are read; others return null at once and lang_list is left
            // unchanged. A null name passes this check.
            if(!create_string_list && !override_strings && filename != null && !filename.EndsWith(".db", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // A name that points to no file returns null instead of throwing; the caller still
            // holds lang_list, which nothing has changed yet.
            if(filename != null && !File.Exists(filename))
            {
                return null;
            }
            // The outer catch covers opening the file and the inner one parsing; either way the
            // method returns null, but entries already added to lang_list stay in the caller's
            // dictionary because it is the same object.
            try // parse errors ?
            {
                // When OpenInputFile returns false, the first line decides the format: a line starting
                // with "<?xml" is read as plain XML, any other content as a gzip stream.
                if(filename != null && !OpenInputFile(filename))
                {
                    // Only the first line is read to sniff the format. An empty file yields a null
                    // line, the StartsWith call then throws and the outer catch makes the result
                    // null.
                    string r = string.Empty;
                    using(StreamReader sr = new StreamReader(filename))
                    {
                        r = sr.ReadLine();
                    }
                    // The comparison ignores case, so "<?XML" also counts as plain XML.
                    if(r.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                    {
                        input = XmlReader.Create(filename);
                    }
                    else // zip stream !
                    {
                        GZipStream Gzip = null;
                        // The file is opened read-only with FileShare.Read, so other readers may
                        // have it open at the same time.
                        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                        Gzip = new GZipStream(fs, CompressionMode.Decompress);
                        XmlReaderSettings s = new XmlReaderSettings();
                        // CloseInput makes closing input at the end also close the gzip stream,
                        // and the gzip stream, created without leaveOpen, in turn closes the file
                        // stream.
                        s.CloseInput = true;
                        try
                        {
                            input = XmlReader.Create(Gzip, s);
                        }
                        catch
                        {
                            // When the reader cannot be created the file stream is closed here,
                            // because no reader exists that could close it later.
                            fs.Close();
                            return null;
                        }
                    }
                }

                try // parse errors ?
                {
                    // The top-level loop looks for the TagFluidtools element; an end element
                    // reached at this level stops the scan.
                    while(input.Read())
                    {
                        if(input.NodeType == XmlNodeType.Element && input.Name == TagFluidtools)
                        {
                            // This loop walks the children of TagFluidtools; an end element at
                            // this level closes it and ends the read.
                            while(input.Read())
                            {
                                if(input.NodeType == XmlNodeType.Element)
                                {
                                    // Both table kinds share one reader, and short_prefix records
                                    // which one is open: TagProgStrings sets it to true and
                                    // TagDkiLangStrings to false.
                                    if(input.Name == TagProgStrings || input.Name == TagDkiLangStrings)
                                    {
                                        short_prefix = input.Name == TagProgStrings;
                                        // An empty table element has no text children and is
                                        // passed over, so its languages are not added to lang_list
                                        // and no language array is set.
                                        if(input.IsEmptyElement == false)
                                        {
                                            // "ENUS,DE" is the fallback when the element has no
                                            // attributes, and it is passed as the default to
                                            // ReadStringAttribute otherwise.
                                            string langs = "ENUS,DE";
                                            if(input.HasAttributes)
                                            {
                                                if(short_prefix)
                                                {
                                                    langs = ReadStringAttribute(xml_lang_prefix, langs);
                                                }
                                                else
                                                {
                                                    langs = ReadStringAttribute(TagLangIds, langs);
                                                }
                                            }
                                            // A non-empty forced_langs replaces the language
                                            // attribute only for the TagProgStrings table, so that its
                                            // language list matches what the model list requires.
                                            if(short_prefix && !string.IsNullOrEmpty(forced_langs))
                                            {
                                                // override language list from information that model list must match
                                                langs = forced_langs;
                                            }

                                            // The codes are split on commas, semicolons, spaces
                                            // and tabs. Adjacent separators produce empty entries;
                                            // for example "ENUS, DE" gives "ENUS", "" and "DE".
                                            // The empty code is then added to lang_list and looked
                                            // up as an attribute like any other.
                                            sa = langs.Split(new char[] { ',', ';', ' ', '\t' });
                                            if(create_string_list)
                                            {
                                                if(short_prefix)
                                                {
                                                    // The TagProgStrings table fills lang_string_langs and the
                                                    // other table fills prog_string_langs.
                                                    lang_string_langs = sa; // workaround: module xml + string table in lang - supported langs are identical - store both string lists
                                                }
                                                else
                                                {
                                                    prog_string_langs = sa;
                                                }
                                            }
                                            // prepare language list as is defined
                                            foreach(string l in sa)
                                            {
                                                // Codes already present keep their texts, so calling
                                                // this method several times with one dictionary
                                                // merges several files.
                                                if(lang_list.ContainsKey(l) == false)
                                                {
                                                    lang_list.Add(l, new SharedResources.LanguageTexts());
                                                }
                                            }

                                            // read string table strings and all languages for this id
                                            if(short_prefix && lang_defs == null)
                                            {
                                                lang_defs = new AdoDb.LanguageDef[sa.Length];
                                                int next = 0;
                                                foreach(string l in sa)
                                                {
                                                    AdoDb.LanguageDef ld = new AdoDb.LanguageDef();
                                                    ld.ident = l;
                                                    // Each entry gets its code and a name id formed from
                                                    // the code; for example, code DE gives ident "DE"
                                                    // and name_id "~P_LANGUAGE_ISO_DE".
                                                    ld.name_id = "~P_LANGUAGE_ISO_" + l;
                                                    lang_defs[next++] = ld;
                                                }
                                            }

                                            // Reads the children of this table up to its closing
                                            // end element.
                                            while(input.Read())
                                            {
                                                if(input.NodeType == XmlNodeType.Element)
                                                {
                                                    // Only TagText elements hold strings; any other
                                                    // child is skipped with its whole content.
                                                    if(input.Name == TagText)
                                                    {
                                                        if(input.HasAttributes)
                                                        {
                                                            // read string id
                                                            string str_id_string = ReadStringAttribute(TagIdent, null);
                                                            // A text element without the TagIdent attribute is
                                                            // ignored entirely, in the id lists as well as in
                                                            // lang_list.
                                                            if(str_id_string != null)
                                                            {
                                                                // The id lists keep the order of first appearance
                                                                // without duplicates. List.Contains is a linear
                                                                // scan, so building them takes time that grows with
                                                                // the square of the id count.
                                                                if(create_string_list)
                                                                {
                                                                    if(short_prefix)
                                                                    {
                                                                        if(!lang_string_ids.Contains(str_id_string))
                                                                        {
                                                                            lang_string_ids.Add(str_id_string);
                                                                        }

                                                                    }
                                                                    else if(!prog_string_ids.Contains(str_id_string))
                                                                    {
                                                                        prog_string_ids.Add(str_id_string);
                                                                    }
                                                                }

                                                                // read language dependend string and store under language als string id
                                                                foreach(string l in sa)
                                                                {
                                                                    // The lookup cannot fail, because the loop above
                                                                    // added every code in sa to lang_list.
                                                                    SharedResources.LanguageTexts lsc = lang_list[l];
                                                                    // Each language's text is an attribute named by its
                                                                    // code, e.g. DE="..." on the text element; a missing
                                                                    // attribute leaves that language without this id.
                                                                    string str_text = ReadStringAttribute(l, null);
                                                                    if(str_text != null)
                                                                    {
                                                                        // Escaped line breaks are turned back before the
                                                                        // text is stored.
                                                                        str_text = UnescapeLineBreaks(str_text);
                                                                        // The first text stored for an id wins. A later one
                                                                        // replaces it only when override_strings is set and
                                                                        // the new text is non-empty and does not start with
                                                                        // "~". For example, an existing "Pump" survives a
                                                                        // new "" or "~ID" but is replaced by "Pumpe".
                                                                        if(!lsc.ContainsKey(str_id_string))
                                                                        {
                                                                            lsc.Add(str_id_string, str_text);
                                                                        }
                                                                        else if(override_strings)
                                                                        {
                                                                            if(str_text.Length > 0 && !str_text.StartsWith("~"))
                                                                            {
                                                                                lsc[str_id_string] = str_text;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Unknown elements inside a table are skipped whole,
                                                        // so their children cannot be mistaken for text
                                                        // entries.
                                                        SkipElement();
                                                    }
                                                }
                                                else if(input.NodeType == XmlNodeType.EndElement)
                                                {
                                                    // An end element named "text" closes a text element
                                                    // with content, and reading goes on; any other end
                                                    // element is taken as the end of the table.
                                                    if(input.Name == "text")
                                                    {
                                                        continue;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if(input.Name == TagSymStrings || input.Name == TagFsSymStrings && read_fs_sym_strings)
                                    {
                                        if(input.IsEmptyElement == false)
                                        {
                                            // Symbol tables default to "ENUS" alone when no
                                            // language attribute is given.
                                            string langs = "ENUS";
                                            if(input.HasAttributes)
                                            {
                                                langs = ReadStringAttribute(TagLangIds, langs);
                                            }
                                            sa = langs.Split(new char[] { ',', ';', ' ', '\t' });
                                            if(create_string_list)
                                            {
                                                // Both symbol table kinds store into
                                                // sym_string_langs, so the last symbol table read
                                                // decides its value.
                                                sym_string_langs = sa;
                                            }
                                            // prepare language list as is defined
                                            foreach(string l in sa)
                                            {
                                                if(lang_list.ContainsKey(l) == false)
                                                {
                                                    lang_list.Add(l, new SharedResources.LanguageTexts());
                                                }
                                            }

                                            // read string table strings and all languages for this id
                                            while(input.Read())
                                            {
                                                if(input.NodeType == XmlNodeType.Element)
                                                {
                                                    if(input.Name == TagText)
                                                    {
                                                        if(input.HasAttributes)
                                                        {
                                                            // read string id
                                                            bool has_lang_specific_sym_name = false;
                                                            // An TagIdent id marks a language-specific symbol
                                                            // name; without it the TagSrc value is used as the
                                                            // id.
                                                            string str_id_string = ReadStringAttribute(TagIdent, null);
                                                            if(str_id_string != null)
                                                            {
                                                                // The flag decides below whether the DE text is
                                                                // stored for this entry.
                                                                has_lang_specific_sym_name = true;
                                                            }
                                                            else
                                                            {
                                                                // Without either attribute, str_id_string stays null
                                                                // and the entry is ignored.
                                                                str_id_string = ReadStringAttribute(TagSrc, null);
                                                            }
                                                            if(str_id_string != null)
                                                            {
                                                                if(create_string_list)
                                                                {
                                                                    // Ids from TagIdent and from TagSrc go into the same
                                                                    // list, without duplicates.
                                                                    if(!sym_string_ids.Contains(str_id_string))
                                                                    {
                                                                        sym_string_ids.Add(str_id_string);
                                                                    }
                                                                }

                                                                // read language dependend string and store under language als string id
                                                                foreach(string l in sa)
                                                                {
                                                                    // When the id came from the TagSrc fallback instead
                                                                    // of TagIdent, the DE text is skipped and only the
                                                                    // other languages are stored under that id.
                                                                    if(has_lang_specific_sym_name || l != "DE")
                                                                    {
                                                                        SharedResources.LanguageTexts lsc = lang_list[l];
                                                                        // As in the other tables, a missing language
                                                                        // attribute just leaves that language without this
                                                                        // id.
                                                                        string str_text = ReadStringAttribute(l, null);
                                                                        if(str_text != null)
                                                                        {
                                                                            str_text = UnescapeLineBreaks(str_text);
                                                                            if(!lsc.ContainsKey(str_id_string))
                                                                            {
                                                                                lsc.Add(str_id_string, str_text);
                                                                            }
                                                                            else if(override_strings)
                                                                            {
                                                                                // The same override rule applies as for the string
                                                                                // tables: an empty text or one starting with "~"
                                                                                // never replaces a stored one.
                                                                                if(str_text.Length > 0 && !str_text.StartsWith("~"))
                                                                                {
                                                                                    lsc[str_id_string] = str_text;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SkipElement();
                                                    }
                                                }
                                                else if(input.NodeType == XmlNodeType.EndElement)
                                                {
                                                    if(input.Name == "text")
                                                    {
                                                        continue;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if(input.Name == "prog-langs")
                                    {
                                        if(input.HasAttributes)
                                        {
                                            // The default "ENUS" applies only when the attribute
                                            // itself is absent, since the element is read only
                                            // when it has attributes.
                                            string langs = "ENUS";
                                            langs = ReadStringAttribute(xml_lang_prefix, langs);
                                            sa = langs.Split(new char[] { ',', ';', ' ', '\t' });
                                            // read string table strings and all languages for this id
                                            lang_defs = new AdoDb.LanguageDef[sa.Length];
                                            int next = 0;
                                            foreach(string l in sa)
                                            {
                                                AdoDb.LanguageDef ld = new AdoDb.LanguageDef();
                                                ld.ident = l;
                                                ld.name_id = "~P_LANGUAGE_ISO_" + l;
                                                lang_defs[next++] = ld;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Other children of TagFluidtools are skipped with their
                                        // content.
                                        SkipElement();
                                    }
                                }
                                else if(input.NodeType == XmlNodeType.EndElement)
                                {
                                    break;
                                }
                            }
                        }
                        else if(input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }
                catch
                {
                    // A parse error discards the result and null is returned, while texts already
                    // merged stay in the caller's dictionary.
                    lang_list = null;
                }
            }
            catch
            {
                lang_list = null;
            }
            // Closing the reader also closes the gzip and file streams of a compressed file,
            // through CloseInput.
            if(input != null)
            {
                input.Close();
            }
            // Clearing input makes the next read open its own reader.
            input = null;
            // ensure sorting for binary search!
            if(lang_defs != null && lang_defs.Length > 1)
            {
                Array.Sort(lang_defs, AdoDb.LanguageDef.Compare);
            }
            return lang_list;
        }

        #region read_save_xml_files

        /// <summary>
        /// Reads parts into the given list, updating items whose part numbers it already holds and
        /// appending the others, and discards the version; worker allows cancellation.
        /// </summary>
        public System.Collections.Generic.List<XMLInOut.DkiDbStruct> XMLReadDkiDb(string filename, bool set_default_sub_id, bool force_same_version, System.Collections.Generic.List<XMLInOut.DkiDbStruct> dki_list, BackgroundWorker worker)
        {
            string dummy;
            return XMLReadDkiDb(filename, set_default_sub_id, force_same_version, out dummy, false, dki_list, worker);
        }

        /// <summary>
        /// Passes no list, so anything parsed besides the version is dropped. A header without
        /// attributes never reaches the version-only stop, so the parser reads through all items
        /// before "0" is returned.
        /// </summary>
        public string ReadDkiDbVersion(string filename)
        {
            string version;
            // Version-only read: returns the TagDbVersion attribute of the file header, or "0" when it
            // is absent or the file is not read.
            XMLReadDkiDb(filename, false, false, out version, true, null, null);
            return version;
        }


        /// <summary>
        /// Reads a parts file into list, or into a new list when list is null, and returns it. It
        /// returns null on a wrong name, a missing file, a failed open, a version mismatch,
        /// cancellation or a parse error. Items are matched by part number: a match is updated in
        /// place and keeps its position, and the others are appended in file order. With
        /// set_default_sub_id, items without subset ids get [0], ident1 may take the value of type,
        /// and mapped part numbers get AltSym afterwards.
        /// </summary>
        private List<DkiDbStruct> XMLReadDkiDb(string filename, bool set_default_sub_id, bool force_same_version, out string dki_version, bool get_only_dki_version, List<DkiDbStruct> list, BackgroundWorker worker)
        {
            // "0" is the version returned whenever the header gives none or the read stops before
            // the header.
            dki_version = "0";

            // With set_default_sub_id, "0" becomes the default subset id string, so items without
            // a TagSubsetId attribute get a list holding 0.
            string default_sub_part_id = set_default_sub_id ? "0" : null;
            // The map gives fast lookup of existing items by part number. If list holds a part
            // number twice, the later item wins and only that one is updated.
            Dictionary<string, DkiDbStruct> partno_map = null;
            if(list == null)
            {
                // 30000 is only a starting capacity.
                list = new List<DkiDbStruct>(30000);
            }
            else
            {
                partno_map = new Dictionary<string, DkiDbStruct>(list.Count);
                foreach(DkiDbStruct dq in list)
                {
                    partno_map[dq.partno] = dq;
                }
            }


            // Unlike the language reader, this method always requires a ".db" name (any case); a
            // null name skips the check and reads from the current input.
            if(filename != null && !filename.EndsWith(".db", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if(filename != null && !File.Exists(filename))
            {
                return null;
            }

            try // parse errors ?
            {
                // A false result from OpenInputFile ends the read with null.
                if(filename != null && !OpenInputFile(filename))
                {
                    return null;
                }

                try // parse errors ?
                {
                    // Scans top-level nodes for the TagXdki root; an end element at this level
                    // stops the scan.
                    while(input.Read())
                    {
                        if(input.NodeType == XmlNodeType.Element)
                        {
                            if(input.Name == TagXdki)
                            {
                                // An empty root element has no items, so the list comes back
                                // unchanged and the version stays "0".
                                if(input.IsEmptyElement == false)
                                {
                                    string db_version = null;
                                    if(input.HasAttributes)
                                    {
                                        // db_version is null when the header has no attributes or
                                        // no TagVersion attribute, and with force_same_version
                                        // that alone gives a null result.
                                        db_version = ReadStringAttribute(TagVersion, null);
                                        // The flag in SharedResources is set only when the TagCreator
                                        // attribute is not "HelpTool" and the file name starts
                                        // with db_path, compared case-insensitively.
                                        if(ReadStringAttribute(TagCreator, null) != "HelpTool" && filename.ToLower().StartsWith(SharedResources.db_path.ToLower()))
                                        {
                                            SharedResources._f346d_ = true;
                                        }

                                        // Stays "0" when the header has no attributes or no
                                        // TagDbVersion attribute.
                                        dki_version = ReadStringAttribute(TagDbVersion, "0");

                                        // For a version-only read the list is dropped and the scan
                                        // stops right after the header.
                                        if(get_only_dki_version)
                                        {
                                            list = null;
                                            break;
                                        }
                                    }
                                    // With force_same_version the parts are read only when the
                                    // file's TagVersion value equals creator_version; otherwise the result is
                                    // null.
                                    if(!force_same_version || (db_version != null && creator_version == db_version))
                                    {
                                        // This loop has no end element case: it runs until the
                                        // reader reaches the end of the document, and the closing
                                        // tag of the root is simply read past.
                                        while(input.Read())
                                        {

                                            // Cancellation is checked once per node. When it is
                                            // requested the method returns null at once, and items
                                            // of a passed-in list keep any values already updated.
                                            if(worker != null && worker.CancellationPending)
                                            {
                                                return null;
                                            }

                                            if(input.NodeType == XmlNodeType.Element)
                                            {
                                                if(input.Name == TagItem)
                                                {
                                                    if(input.HasAttributes)
                                                    {
                                                        // A missing part number becomes the empty string and
                                                        // is matched like any other key. New items are not
                                                        // put into the map, so a part number repeated within
                                                        // the file yields two items unless the passed-in
                                                        // list already holds it.
                                                        string partno = ReadStringAttribute(TagPartNumber, "");

                                                        bool new_data = false;
                                                        DkiDbStruct d;
                                                        // A matching item from the passed-in list is updated
                                                        // in place; new_data stays false, so the item is not
                                                        // added again.
                                                        if(partno_map != null && partno_map.ContainsKey(partno))
                                                        {
                                                            d = partno_map[partno];
                                                        }
                                                        else
                                                        {
                                                            // New items start from their Init values, which then
                                                            // act as the fallbacks for attributes read with the
                                                            // current value as default.
                                                            d = new DkiDbStruct();

                                                            d.Init();
                                                            d.partno = partno;
                                                            new_data = true;
                                                        }

                                                        // Most attributes fall back to the item's current
                                                        // value, so a merge keeps values the file leaves
                                                        // out. TagListPrice and TagUnit do not: an existing
                                                        // item with value1 12.5 read from an entry without
                                                        // TagListPrice ends with -1, and a missing unit
                                                        // becomes "STK".
                                                        d.sym = ReadStringAttribute(TagSymbolName, d.sym);
                                                        d.value1 = ReadDoubleAttribute(TagListPrice, -1d);
                                                        d._f49c7_ = ReadBoolAttribute(TagIsSymKit, d._f49c7_);
                                                        d.text2 = ReadStringAttribute(TagXName, d.text2);
                                                        d.value2 = ReadDoubleAttribute(TagXPrice, d.value2);
                                                        d.value3 = ReadDoubleAttribute(TagXMin, d.value3);
                                                        d._f49b3_ = ReadDoubleAttribute(TagXMax, d._f49b3_);
                                                        d.value5 = ReadDoubleAttribute(TagXStep, d.value5);
                                                        d.text3 = ReadStringAttribute(TagXUnit, d.text3);
                                                        d.type = ReadStringAttribute(TagType, d.type);
                                                        d._f1f2c_ = ReadDoubleAttribute(TagPackingUnit, d._f1f2c_);

                                                        d._f1f2a_ = ReadStringAttribute(TagDesignation, d._f1f2a_);
                                                        d._f1f2b_ = ReadStringAttribute(TagDescription, d._f1f2b_);
                                                        d._f1f2d_ = ReadStringAttribute(TagUnit, "STK");
                                                        d._f1f26_ = ReadBoolAttribute(TagIsPcs, d._f1f26_);
                                                        d.image = ReadStringAttribute(TagPicName, d.image);
                                                        d.ident1 = ReadStringAttribute(TagIdent, d.ident1);
                                                        // use type field if set but no ident
                                                        if(SharedResources._f257b_ && set_default_sub_id && string.IsNullOrEmpty(d.ident1) && !string.IsNullOrEmpty(d.type))
                                                        {
                                                            d.ident1 = d.type;
                                                        }

                                                        // The attribute holds ids separated by ';', and
                                                        // entries that do not parse as Int32 are dropped, so
                                                        // "1;x;3" gives [1, 3]. A missing attribute uses
                                                        // default_sub_part_id, which gives [0] with
                                                        // set_default_sub_id. Otherwise the default is null
                                                        // and _f49cb_ keeps its current value, as it also
                                                        // does for an empty attribute.
                                                        string default_sub_part_ids = ReadStringAttribute(TagSubsetId, default_sub_part_id);
                                                        if(default_sub_part_ids != null && default_sub_part_ids.Length > 0)
                                                        {
                                                            // A new list replaces any earlier one, so ids are
                                                            // not merged with those of an updated item.
                                                            d._f49cb_ = new List<int>();
                                                            string[] id = default_sub_part_ids.Split(new char[] { ';' });
                                                            foreach(string id_text in id)
                                                            {
                                                                try
                                                                {
                                                                    int id_value;
                                                                    if(Int32.TryParse(id_text, out id_value))
                                                                    {
                                                                        d._f49cb_.Add(id_value);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }

                                                        {
                                                            // Accessories are replaced only by a non-empty
                                                            // value, so a merge keeps the existing text when the
                                                            // file has none.
                                                            string accessories = ReadStringAttribute(TagAccessories, null);
                                                            if(!String.IsNullOrEmpty(accessories))
                                                            {
                                                                d.accessory_part_nos = accessories;
                                                            }

                                                            // _f49c8_ is set to 1 for every item read from the
                                                            // file, new or updated.
                                                            d._f49c8_ = 1;
                                                            // Child elements are read only for a non-empty item,
                                                            // and the loop ends at the item's closing end
                                                            // element.
                                                            if(input.IsEmptyElement == false)
                                                            {
                                                                while(input.Read())
                                                                {
                                                                    if(input.NodeType == XmlNodeType.Element)
                                                                    {
                                                                        if(input.Name == TagAttributes) // descriptions
                                                                        {
                                                                            if(input.IsEmptyElement == false)
                                                                            {
                                                                                // Collects name/value pairs into a fresh list for
                                                                                // this item.
                                                                                List<string[]> l = new List<string[]>();
                                                                                while(input.Read())
                                                                                {
                                                                                    if(input.NodeType == XmlNodeType.Element)
                                                                                    {
                                                                                        if(input.Name == TagAttribute)
                                                                                        {
                                                                                            if(input.HasAttributes)
                                                                                            {
                                                                                                // Description entries without the TagName attribute
                                                                                                // are dropped; the second value defaults to the
                                                                                                // empty string.
                                                                                                string txt_id = ReadStringAttribute(TagName, null);
                                                                                                string txt_str_id = ReadStringAttribute(TagValue, "");
                                                                                                if(txt_id != null)
                                                                                                {
                                                                                                    l.Add(new string[] { txt_id, txt_str_id });
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            SkipElement();
                                                                                        }
                                                                                    }
                                                                                    else if(input.NodeType == XmlNodeType.EndElement)
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                }
                                                                                // The pairs replace _f1f2e_ only when at least one
                                                                                // was read, so an empty block keeps the pairs of an
                                                                                // updated item.
                                                                                if(l.Count > 0)
                                                                                {
                                                                                    d._f1f2e_ = l;
                                                                                }
                                                                            }
                                                                        }
                                                                        else if(input.Name == TagCustomPartNumbers) // ident links
                                                                        {
                                                                            if(input.IsEmptyElement == false)
                                                                            {
                                                                                // Each TagPartNumber child with attributes adds one
                                                                                // entry, with null for every attribute it lacks.
                                                                                List<DkiDbStruct.CustomPartNumberEntry> l = new List<DkiDbStruct.CustomPartNumberEntry>();
                                                                                while(input.Read())
                                                                                {
                                                                                    if(input.NodeType == XmlNodeType.Element)
                                                                                    {
                                                                                        if(input.Name == TagPartNumber)
                                                                                        {
                                                                                            if(input.HasAttributes)
                                                                                            {
                                                                                                DkiDbStruct.CustomPartNumberEntry para = new DkiDbStruct.CustomPartNumberEntry();
                                                                                                para.code = ReadStringAttribute(TagZallevia, null);
                                                                                                para._f49a0_ = ReadStringAttribute(TagCustom, null);
                                                                                                para.ident1 = ReadStringAttribute(TagIdent, null);
                                                                                                para.ident2 = ReadStringAttribute("ident2", null);
                                                                                                l.Add(para);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            SkipElement();
                                                                                        }
                                                                                    }
                                                                                    else if(input.NodeType == XmlNodeType.EndElement)
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                }
                                                                                // As with the pairs, _f1733_ is replaced only by a
                                                                                // non-empty list.
                                                                                if(l.Count > 0)
                                                                                {
                                                                                    d._f1733_ = l;
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Other item children are skipped with their
                                                                            // content.
                                                                            SkipElement();
                                                                        }
                                                                    }
                                                                    else if(input.NodeType == XmlNodeType.EndElement)
                                                                    {
                                                                        // The item's end element ends this loop, so the next
                                                                        // node read belongs to the item loop again.
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // Only new items are appended; updated ones already
                                                            // sit in the list at their old position.
                                                            if(new_data)
                                                            {
                                                                list.Add(d);
                                                            }

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Elements other than items are skipped with their
                                                    // content.
                                                    SkipElement();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A version mismatch under force_same_version gives null,
                                        // and no items are read.
                                        list = null;
                                        break;
                                    }
                                }
                            }
                        }
                        else if(input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }
                catch
                {
                    // A parse error returns null, though items of a passed-in list may already
                    // have been changed.
                    list = null;

                }
            }
            catch
            {
                list = null;
            }
            // The reader is closed and cleared so that the next read opens its own.
            input.Close();
            input = null;

            try
            {


                // force remapping for modules
                if(list != null & set_default_sub_id)
                {
                    foreach(DkiDbStruct d in list)
                    {
                        // Each item whose part number is a key of SharedResources.PartNoRemapping
                        // gets the SymbolName of the mapped entry as AltSym; other items keep
                        // their AltSym.
                        if(SharedResources.PartNoRemapping.ContainsKey(d.partno))
                        {
                            var rem = SharedResources.PartNoRemapping[d.partno];
                            d.AltSym = rem.SymbolName;
                        }
                    }
                }
            }
            catch
            {
            }

            return list;
        }


        // SAVING
        public bool XMLWriteDkiDb(System.Collections.Generic.List<XMLInOut.DkiDbStruct> dki_list, string dki_version, string filename, bool save_lang_common_data = false)
        {
            if(save_lang_common_data)
            {
                // A name containing "_DE." also gets the XMLWriteSharedDkiDb copy under the "_xx." name, e.g.
                // "parts_DE.db" also writes "parts_xx.db"; its result is not used and only the
                // result of _f49d7_ is returned.
                if(filename.Contains("_DE."))
                {
                    XMLWriteSharedDkiDb(dki_list, dki_version, filename.Replace("_DE.", "_xx."));
                }
                return _f49d7_(dki_list, dki_version, filename);
            }

            // zip_archive is always true here, so only the gzip branches run.
            bool zip_archive = true;
            XmlWriterSettings s = new XmlWriterSettings();
            s.Indent = true;
            try
            {
                MemoryStream m = null;
                GZipStream Gzip = null;
                if(filename != null)
                {
                    if(zip_archive)
                    {
                        m = new MemoryStream();
                        // The third argument leaves m open when the gzip stream is closed, so its
                        // bytes can still be copied to the file after compression has finished.
                        Gzip = new GZipStream(m, CompressionMode.Compress, true);
                    }

                    if(zip_archive)
                    {
                        // The XML goes into the gzip stream in memory, and the target file is not
                        // touched until everything has been serialized, so a failure on the way
                        // leaves an existing file as it was.
                        output = XmlWriter.Create(Gzip, s);
                    }
                    else
                    {
                        output = XmlWriter.Create(filename, s);
                    }
                    output.WriteStartDocument();

                    // The root element is matched by the WriteEndElement after the item loop.
                    OpenElement(TagXdki);
                    {
                        // program settings
                        if(dki_list != null)
                        {
                            // header info
                            if(creator_app != null)
                            {
                                WriteStringAttribute(TagCreator, creator_app);
                            }
                            if(creator_version != null)
                            {
                                WriteStringAttribute(TagVersion, creator_version);
                            }
                            if(dki_version != null)
                            {
                                // Versions shorter than four characters are left out; for example,
                                // the reader's default "0" is not written, and reading the file
                                // back gives "0" again.
                                if(dki_version.Length >= 4)
                                {
                                    WriteStringAttribute(TagDbVersion, dki_version);
                                }
                            }

                            WriteFileStamp(filename);

                            // program data for part-nos
                            foreach(XMLInOut.DkiDbStruct d in dki_list)
                            {
                                OpenElement(TagItem);
                                // part-nums as key for all other data

                                WriteStringAttribute(TagPartNumber, d.partno);
                                if(d.sym != null && d.sym.Length > 0)
                                {
                                    WriteStringAttribute(TagSymbolName, d.sym);
                                }
                                // Attributes equal to the read defaults are left out to keep the
                                // file small: -1 here, 0 for the four values below, 1 for TagPackingUnit
                                // and "STK" for the unit.
                                if(d.value1 != -1)
                                {
                                    WriteDoubleAttribute(TagListPrice, d.value1);
                                }
                                // Only true is written for _f49c7_; when the attribute is missing,
                                // the reader keeps the item's current value.
                                if(d._f49c7_)
                                {
                                    WriteBoolAttribute(TagIsSymKit, d._f49c7_);
                                }
                                if(d.value2 != 0)
                                {
                                    WriteDoubleAttribute(TagXPrice, d.value2);
                                }
                                if(d.value3 != 0)
                                {
                                    WriteDoubleAttribute(TagXMin, d.value3);
                                }
                                if(d._f49b3_ != 0)
                                {
                                    WriteDoubleAttribute(TagXMax, d._f49b3_);
                                }
                                if(d.value5 != 0)
                                {
                                    WriteDoubleAttribute(TagXStep, d.value5);
                                }
                                if(d.text2 != null && d.text2.Length > 0)
                                {
                                    WriteStringAttribute(TagXName, d.text2);
                                }
                                if(d.text3 != null && d.text3.Length > 0)
                                {
                                    WriteStringAttribute(TagXUnit, d.text3);
                                }
                                if(d.type != null && d.type.Length > 0)
                                {
                                    WriteStringAttribute(TagType, d.type);
                                }
                                // ident1 is written whenever it is set, also when it was copied
                                // from type while reading.
                                if(d.ident1 != null && d.ident1.Length > 0)
                                {
                                    WriteStringAttribute(TagIdent, d.ident1);
                                }
                                if(d._f1f2c_ != 1)
                                {
                                    WriteDoubleAttribute(TagPackingUnit, d._f1f2c_);
                                }
                                if(d._f1f2a_ != null && d._f1f2a_.Length > 0)
                                {
                                    WriteStringAttribute(TagDesignation, d._f1f2a_);

                                }
                                if(d._f1f2b_ != null && d._f1f2b_.Length > 0)
                                {
                                    WriteStringAttribute(TagDescription, d._f1f2b_);

                                }
                                if(d._f1f2d_ != "STK")
                                {
                                    WriteStringAttribute(TagUnit, d._f1f2d_);
                                }
                                if(!string.IsNullOrEmpty(d.image))
                                {
                                    WriteStringAttribute(TagPicName, d.image);
                                }
                                // Only false is written for _f1f26_; when the attribute is
                                // missing, the reader keeps the item's current value.
                                if(!d._f1f26_)
                                {
                                    WriteBoolAttribute(TagIsPcs, d._f1f26_);
                                }
                                if(d._f49cb_ != null)
                                {
                                    // Subset ids are joined with ';', so [2, 5] gives "2;5". A
                                    // list that is empty or holds only 0 is left out, and the
                                    // reader turns that back into [0] when set_default_sub_id is
                                    // set.
                                    if((d._f49cb_.Count > 1) || (d._f49cb_.Count == 1 && d._f49cb_[0] != 0))
                                    {
                                        string[] n = new string[d._f49cb_.Count];
                                        int i = 0;
                                        foreach(int k in d._f49cb_)
                                        {
                                            n[i++] = k.ToString();
                                        }
                                        WriteStringAttribute(TagSubsetId, System.String.Join(";", n));
                                    }
                                }

                                if(!string.IsNullOrEmpty(d.accessory_part_nos))
                                {
                                    WriteStringAttribute(TagAccessories, d.accessory_part_nos);
                                }

                                // Pairs that are null or have fewer than two entries are skipped,
                                // and an exception while writing one pair is ignored so the loop
                                // goes on with the next.
                                if(d._f1f2e_ != null && d._f1f2e_.Count > 0)
                                {
                                    OpenElement(TagAttributes);
                                    foreach(string[] kv in d._f1f2e_)
                                    {
                                        try
                                        {
                                            if(kv != null && kv.Length > 1)
                                            {
                                                OpenElement(TagAttribute);
                                                WriteStringAttribute(TagName, kv[0]);
                                                WriteStringAttribute(TagValue, kv[1]);
                                                output.WriteEndElement();
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    output.WriteEndElement();
                                }
                                // Entries with an empty _f49a0_ are not written; for the entries
                                // that are written, the other three attributes appear only when
                                // non-empty.
                                if(d._f1733_ != null && d._f1733_.Count > 0)
                                {
                                    OpenElement(TagCustomPartNumbers);
                                    foreach(DkiDbStruct.CustomPartNumberEntry para in d._f1733_)
                                    {
                                        try
                                        {
                                            if(!string.IsNullOrEmpty(para._f49a0_))
                                            {
                                                OpenElement(TagPartNumber);
                                                if(!string.IsNullOrEmpty(para.code))
                                                {
                                                    WriteStringAttribute(TagZallevia, para.code);
                                                }
                                                WriteStringAttribute(TagCustom, para._f49a0_);
                                                if(!string.IsNullOrEmpty(para.ident1))
                                                {
                                                    WriteStringAttribute(TagIdent, para.ident1);
                                                }
                                                if(!string.IsNullOrEmpty(para.ident2))
                                                {
                                                    WriteStringAttribute("ident2", para.ident2);
                                                }
                                                output.WriteEndElement();
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    output.WriteEndElement();
                                }

                                // Closes the item element opened at the start of this iteration.
                                output.WriteEndElement();
                            }
                        }
                    }
                    // Closes the root element and ends the document.
                    output.WriteEndElement();
                    output.WriteEndDocument();

                    // Closing the writer does not close the gzip stream, because CloseOutput is
                    // false by default, so Gzip.Close below is what finishes the compressed data
                    // in m.
                    output.Flush();
                    output.Close();
                    if(zip_archive)
                    {
                        Gzip.Close();
                        // The file is created, replacing any existing one, only at this point, and
                        // WriteThrough asks the system to write through its caches. GetBuffer can
                        // be longer than the data, so exactly m.Length bytes are written.
                        FileStream fs = File.Create(filename, (int) m.Length, FileOptions.WriteThrough);
                        fs.Write(m.GetBuffer(), 0, (int) m.Length);
                        fs.Flush();
                        fs.Close();
                    }
                    // true is returned only after the file has been written; any exception above
                    // leads to false.
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the shared variant of the database: the same layout, but without the TagDesignation,
        /// TagDescription and unit attributes.
        /// </summary>
        public bool XMLWriteSharedDkiDb(System.Collections.Generic.List<XMLInOut.DkiDbStruct> dki_list, string dki_version, string filename)
        {
            // The same in-memory gzip scheme as in XMLWriteDkiDb is used, so nothing reaches the
            // file before all items are serialized.
            bool zip_archive = true;
            XmlWriterSettings s = new XmlWriterSettings();
            s.Indent = true;
            try
            {
                MemoryStream m = null;
                GZipStream Gzip = null;
                // A null filename returns false without writing anything.
                if(filename != null)
                {
                    if(zip_archive)
                    {
                        m = new MemoryStream();
                        Gzip = new GZipStream(m, CompressionMode.Compress, true);
                    }

                    if(zip_archive)
                    {
                        output = XmlWriter.Create(Gzip, s);
                    }
                    else
                    {
                        output = XmlWriter.Create(filename, s);
                    }
                    output.WriteStartDocument();

                    OpenElement(TagXdki);
                    {
                        // program settings
                        if(dki_list != null)
                        {
                            // header info
                            if(creator_app != null)
                            {
                                WriteStringAttribute(TagCreator, creator_app);
                            }
                            if(creator_version != null)
                            {
                                WriteStringAttribute(TagVersion, creator_version);
                            }

                            if(dki_version != null)
                            {
                                // As in XMLWriteDkiDb, versions shorter than four characters are
                                // left out of the header.
                                if(dki_version.Length >= 4)
                                {
                                    WriteStringAttribute(TagDbVersion, dki_version);
                                }
                            }

                            WriteFileStamp(filename);

                            // program data for part-nos
                            foreach(XMLInOut.DkiDbStruct d in dki_list)
                            {
                                // Item attributes follow XMLWriteDkiDb in the same order and leave
                                // out the same defaults, so a change to the item layout there
                                // needs the same change here for both files to read back alike.
                                OpenElement(TagItem);
                                // part-nums as key for all other data

                                WriteStringAttribute(TagPartNumber, d.partno);
                                if(d.sym != null && d.sym.Length > 0)
                                {
                                    WriteStringAttribute(TagSymbolName, d.sym);
                                }
                                if(d.value1 != -1)
                                {
                                    WriteDoubleAttribute(TagListPrice, d.value1);
                                }

                                if(d._f49c7_)
                                {
                                    WriteBoolAttribute(TagIsSymKit, d._f49c7_);
                                }
                                if(d.value2 != 0)
                                {
                                    WriteDoubleAttribute(TagXPrice, d.value2);
                                }

                                if(d.value3 != 0)
                                {
                                    WriteDoubleAttribute(TagXMin, d.value3);
                                }
                                if(d._f49b3_ != 0)
                                {
                                    WriteDoubleAttribute(TagXMax, d._f49b3_);
                                }
                                if(d.value5 != 0)
                                {
                                    WriteDoubleAttribute(TagXStep, d.value5);
                                }

                                if(d.text2 != null && d.text2.Length > 0)
                                {
                                    WriteStringAttribute(TagXName, d.text2);
                                }

                                if(d.text3 != null && d.text3.Length > 0)
                                {
                                    WriteStringAttribute(TagXUnit, d.text3);
                                }

                                if(d.type != null && d.type.Length > 0)
                                {
                                    WriteStringAttribute(TagType, d.type);
                                }

                                if(d.ident1 != null && d.ident1.Length > 0)
                                {
                                    WriteStringAttribute(TagIdent, d.ident1);
                                }
                                if(d._f1f2c_ != 1)
                                {
                                    WriteDoubleAttribute(TagPackingUnit, d._f1f2c_);
                                }
                                // Because TagUnit is not written, reading this file sets the unit
                                // of every item to "STK", while designation and description keep
                                // whatever the item held before.
                                if(!string.IsNullOrEmpty(d.image))
                                {
                                    WriteStringAttribute(TagPicName, d.image);
                                }
                                if(!d._f1f26_)
                                {
                                    WriteBoolAttribute(TagIsPcs, d._f1f26_);
                                }
                                if(d._f49cb_ != null)
                                {
                                    // Subset ids are written as in XMLWriteDkiDb: [0] is omitted
                                    // and [1, 3] becomes "1;3".
                                    if((d._f49cb_.Count > 1) || (d._f49cb_.Count == 1 && d._f49cb_[0] != 0))
                                    {
                                        string[] s1 = new string[d._f49cb_.Count];
                                        int i = 0;
                                        foreach(int n1 in d._f49cb_)
                                        {
                                            s1[i++] = n1.ToString();
                                        }

                                        WriteStringAttribute(TagSubsetId, System.String.Join(";", s1));
                                    }
                                }

                                if(!string.IsNullOrEmpty(d.accessory_part_nos))
                                {
                                    WriteStringAttribute(TagAccessories, d.accessory_part_nos);
                                }

                                if(d._f1f2e_ != null && d._f1f2e_.Count > 0)
                                {
                                    OpenElement(TagAttributes);
                                    foreach(string[] kv in d._f1f2e_)
                                    {
                                        try
                                        {
                                            if(kv != null && kv.Length > 1)
                                            {
                                                OpenElement(TagAttribute);
                                                WriteStringAttribute(TagName, kv[0]);
                                                WriteStringAttribute(TagValue, kv[1]);
                                                output.WriteEndElement();
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    output.WriteEndElement();
                                }
                                if(d._f1733_ != null && d._f1733_.Count > 0)
                                {
                                    OpenElement(TagCustomPartNumbers);
                                    foreach(DkiDbStruct.CustomPartNumberEntry para in d._f1733_)
                                    {
                                        try
                                        {
                                            // Only entries with a non-empty _f49a0_ are written,
                                            // the same filter as in XMLWriteDkiDb.
                                            if(!string.IsNullOrEmpty(para._f49a0_))
                                            {
                                                OpenElement(TagPartNumber);
                                                if(!string.IsNullOrEmpty(para.code))
                                                {
                                                    WriteStringAttribute(TagZallevia, para.code);
                                                }
                                                WriteStringAttribute(TagCustom, para._f49a0_);
                                                if(!string.IsNullOrEmpty(para.ident1))
                                                {
                                                    WriteStringAttribute(TagIdent, para.ident1);
                                                }
                                                if(!string.IsNullOrEmpty(para.ident2))
                                                {
                                                    WriteStringAttribute("ident2", para.ident2);
                                                }
                                                output.WriteEndElement();
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    output.WriteEndElement();
                                }

                                // Closes the item element opened at the start of this iteration.
                                output.WriteEndElement();
                            }
                        }
                    }
                    output.WriteEndElement();
                    output.WriteEndDocument();

                    output.Flush();
                    // As above, closing the writer leaves the gzip stream open, and Gzip.Close
                    // completes the compressed data before it is copied.
                    output.Close();
                    if(zip_archive)
                    {
                        Gzip.Close();
                        // The file is created only now, and exactly m.Length bytes of the buffer
                        // are written.
                        FileStream fs = File.Create(filename, (int) m.Length, FileOptions.WriteThrough);
                        fs.Write(m.GetBuffer(), 0, (int) m.Length);
                        fs.Flush();
                        fs.Close();
                    }
                    // true is returned only once the file has been written; exceptions in building
                    // or saving give false.
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        #endregion

    }


}
