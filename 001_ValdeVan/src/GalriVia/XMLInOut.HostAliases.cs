using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Xml;

namespace GalriVia
{
    // The reader/writer under the names the host program's windows (part 004) call it by; each
    // forwards to the member that does the job.
    public partial class XMLInOut
    {
        // Drawings written to and read from a file (XMLInOut.WriteCircuit.cs, XMLInOut.WriteLayersAndProject.cs writer, XMLInOut.PreviewAndLookups.cs, XMLInOut.ReadCircuit.cs reader).
        public bool write_circ(string filename, FTCircuit circuit, string basePath, bool only_symbol_graphics, bool compress_file) { return WriteCircuitFile(filename, circuit, basePath, only_symbol_graphics, compress_file); }
        public bool SaveCircuitAs(string filename, FTCircuit circuit, string basePath, bool only_symbol_graphics, bool compress_file) { return WriteCircuitFile(filename, circuit, basePath, only_symbol_graphics, compress_file); }
        public bool WriteXMLFile(string filename, FTCircuit circuit, string basePath, bool only_symbol_graphics, bool compress_file) { return WriteCircuitFile(filename, circuit, basePath, only_symbol_graphics, compress_file); }
        public bool Write(string filename, FTCircuit circuit, string basePath, bool only_symbol_graphics, bool compress_file) { return WriteCircuitFile(filename, circuit, basePath, only_symbol_graphics, compress_file); }
        public FTCircuit read_circ(string filename, string base_path) { return ReadCircuitFile(filename, base_path); }
        public FTCircuit LoadCircuit(string filename, string base_path) { return ReadCircuitFile(filename, base_path); }
        public FTCircuit LoadCircuitFile(string filename, string base_path) { return ReadCircuitFile(filename, base_path); }
        public FTCircuit Read(string filename, string base_path) { return ReadCircuitFile(filename, base_path); }
        public FTCircuit XmlLoadCircuit(string filename, string tbn_folder_path, Dictionary<string, FTCircuit> sym_lib_graphics, bool sym_part_list_only, BackgroundWorker worker) { return ReadCircuitFile(filename, tbn_folder_path, sym_lib_graphics, sym_part_list_only, worker); }
        /// <summary>A project with its drawings (XMLInOut.WriteLayersAndProject.cs).</summary>
        public bool save(string filename, FTProject prj, bool compress_file, ProgressForm.SetProgressBarValueDelegate set_progress_val) { return WriteProjectFile(filename, prj, compress_file, set_progress_val); }
        public bool WriteProjectFile(string filename, FTProject prj, bool compress_file) { return WriteProjectFile(filename, prj, compress_file, null); }
        public Bitmap _f3c82_(string filename, int w, int h) { return MakeThumb(filename, w, h); }
        public Bitmap _f3c82_(string filename, Graphics g, int w, int h) { return MakeThumb(filename, g, w, h); }

        /// <summary>
        /// Reads a language table over the texts already in lang_list (a text of the file replaces
        /// the one held); the symbol string ids it holds that sym_string_ids lacks are added to it.
        /// </summary>
        public Dictionary<string, SharedResources.LanguageTexts> ReadLanguageTable(string filename, Dictionary<string, SharedResources.LanguageTexts> lang_list, List<string> sym_string_ids)
        {
            AdoDb.LanguageDef[] lang_defs;
            List<string> prog_ids, sym_ids, lang_ids;
            string[] prog_langs, sym_langs, lang_langs;
            Dictionary<string, SharedResources.LanguageTexts> result = ReadLanguageStrings(filename, lang_list ?? new Dictionary<string, SharedResources.LanguageTexts>(), out lang_defs, out prog_ids, out prog_langs, out sym_ids, out sym_langs, out lang_ids, out lang_langs, sym_string_ids != null, true, null);
            if (sym_string_ids != null && sym_ids != null)
            {
                foreach (string id in sym_ids)
                {
                    if (!sym_string_ids.Contains(id))
                        sym_string_ids.Add(id);
                }
            }
            return result;
        }

        // Data files (the .db/.lib/.sym files are gzip-packed XML, XMLInOut.TagNamesAndOpening.cs).
        /// <summary>Writes an XML text to a file, packed when compress is set.</summary>
        public static bool ReadWriteString(string xml_text, string filename, bool compress) { return SaveXmlText(xml_text, filename, compress); }
        /// <summary>Packs an XML file into a data file (e.g. .xml to .db); false when it is no XML.</summary>
        public static bool PackXmlFile(string xml_file, string packed_file)
        {
            try
            {
                return SaveXmlText(File.ReadAllText(xml_file), packed_file, true);
            }
            catch
            {
            }
            return false;
        }
        public static bool ConvertSymbolFile(string xml_file, string packed_file) { return PackXmlFile(xml_file, packed_file); }
        /// <summary>Unpacks a data file to plain XML (the same path may be given twice); false when it cannot be read.</summary>
        public static bool UnpackDataFile(string packed_file, string xml_file)
        {
            try
            {
                byte[] xml = ReadFileBytes(packed_file, null);
                if (xml == null)
                    return false;
                File.WriteAllBytes(xml_file, xml);
                return true;
            }
            catch
            {
            }
            return false;
        }
        public string ExtractPlainZipFile(string zip_file, string folder_path) { return extractPartsFromFTXMLZipFile(zip_file, folder_path); }

        /// <summary>Puts objects on the clipboard data object (XMLInOut.WriteLayersAndProject.cs).</summary>
        public bool CopyCircuitsToClipboard(System.Windows.Forms.DataObject DataObj, System.Collections.ArrayList items, bool write_plain_mode) { return PutOnDataObject(DataObj, items, write_plain_mode); }

        /// <summary>Objects of clipboard data given as text (XMLInOut.ReadProjectAndClipboard.cs).</summary>
        public Dictionary<string, FTCircuit.ComponentList<FTComponent>> _f4b00_(double new_basic_scale, string clip_data) { return XMLReadClipboardComponents(new_basic_scale, clip_data); }

        /// <summary>
        /// Writes a symbol string table (lang_sym.xml) as ReadLanguageStrings reads it back: one text
        /// element per id with one attribute per language (line breaks as the two characters \n).
        /// Returns false when the file cannot be written.
        /// </summary>
        public bool WriteSymbolStringTable(string filename, List<string> ids, string[] langs, Dictionary<string, SharedResources.LanguageTexts> texts)
        {
            if (filename == null || ids == null || langs == null)
                return false;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            try
            {
                using (output = XmlWriter.Create(filename, settings))
                {
                    output.WriteStartDocument();
                    OpenElement(TagFluidtools);
                    OpenElement(TagSymStrings);
                    WriteStringAttribute(TagLangIds, string.Join(",", langs));
                    foreach (string id in ids)
                    {
                        OpenElement(TagText);
                        WriteStringAttribute(TagIdent, id);
                        foreach (string lang in langs)
                        {
                            string text;
                            if (texts != null && texts.ContainsKey(lang) && texts[lang].TryGetValue(id, out text) && text != null)
                                WriteStringAttribute(lang, text.Replace("\n", "\\n"));
                        }
                        output.WriteEndElement();
                    }
                    output.WriteEndElement();
                    output.WriteEndElement();
                    output.WriteEndDocument();
                }
                return true;
            }
            catch
            {
            }
            finally
            {
                output = null;
            }
            return false;
        }

        /// <summary>The drawings of a folder tree as a project tree (XMLInOut.ReadProjectAndClipboard.cs).</summary>
        public FTTreeNode ReadFilesFromDirectory(string path, ProgressForm.SetProgressBarValueDelegate set_progress_val, int totalCount, ref int count, BackgroundWorker worker) { return ReadDirectoryTree(path, set_progress_val, totalCount, ref count, worker); }
        /// <summary>The format number of a drawing file (root element "fluidtools" + n), or -1.</summary>
        public static int FileVersion(string filename) { return ReadFormatVersion(filename); }

        // Previews of a drawing file (XMLInOut.ThumbnailsAndTypes.cs).
        public Bitmap CreatePreview(string filename, int w, int h) { return MakeThumb(filename, w, h); }
        public Bitmap CircToBitmap(string filename, int w, int h) { return MakeThumb(filename, w, h); }
        public Bitmap LoadGraficsFromXMLFileForPreview(string filename, int w, int h) { return MakeThumb(filename, w, h); }
        public Bitmap GetBitmapFromFile(string filename, Graphics g, int w, int h, bool force_width, BackgroundWorker bw) { return MakeThumb(filename, g, w, h, force_width, bw); }


        // Switches and callbacks of a read or write.
        public CancellationToken cancellationToken { get { return cancel; } set { cancel = value; } }
        public AskForPasswordDelegate AskForPassword { get { return _f488a_; } set { _f488a_ = value; } }
        /// <summary>Writing for the drawing frame editor: its name and version, symbol graphics only.</summary>
        public bool DrawingFrameOnly { get { return drawing_frame_only; } set { drawing_frame_only = value; } }
        public string Application { get { return AppDir; } set { AppDir = value; } }

        public partial class DkiDbStruct
        {
            // The search keys of an entry in upper case and compact form (upper case without '-'
            // and '/'), as the product search compares them, and the symbol of the chosen kind.
            /// <summary>The price of the quantity taken (list price times quantity); negative: on request.</summary>
            public double _f49c9_ { get { return value1 < 0 ? value1 : value1 * _f49c8_; } }
        }
    }
}
