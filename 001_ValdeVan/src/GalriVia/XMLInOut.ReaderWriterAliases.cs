using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace GalriVia
{
    // Reader and writer helpers that the XMLInOut pieces call under one name and declare under
    // another (or not at all): lookups by XML id, the binary coordinate blocks, and the entry points
    // the host programs use.
    public partial class XMLInOut
    {
        // Objects and lines of a drawing by their XML id ("O" + number), or null (XMLInOut.PreviewAndLookups.cs).
        private FTComponent _f4a09_(Dictionary<string, FTComponent> components_by_xml_id, string xml_id) { return FindComponent(components_by_xml_id, xml_id); }
        private FTComponent _f4a09_(Dictionary<string, FTComponent> components_by_xml_id, long id) { return FindComponent(components_by_xml_id, id); }
        private static FTLine _f4a0a_(Dictionary<string, FTLine> lines_by_xml_ids, long id) { return FindLine(lines_by_xml_ids, id); }

        // The binary coordinate blocks of shapes (XMLInOut.ReadProjectAndClipboard.cs).

        private void _f4a0c_(FTConnector con, List<AttributeLabel> displays) { ReadConnectorAttributes(con, displays); }




        /// <summary>Texts of the language tables keep a line break as the two characters \n.</summary>
        private static string UnescapeLineBreaks(string text)
        {
            return text.Replace("\\n", "\n");
        }

        /// <summary>The language part of a catalogue that is split into a common and a language file: the full catalogue.</summary>
        private bool _f49d7_(List<DkiDbStruct> dki_list, string dki_version, string filename)
        {
            return XMLWriteDkiDb(dki_list, dki_version, filename, false);
        }

        /// <summary>Reads a language table (lang.db): texts per language code and string id, and the languages it holds.</summary>
        public Dictionary<string, SharedResources.LanguageTexts> ReadLanguageTable(string filename, out AdoDb.LanguageDef[] lang_defs)
        {
            List<string> prog_ids, sym_ids, lang_ids;
            string[] prog_langs, sym_langs, lang_langs;
            return ReadLanguageStrings(filename, new Dictionary<string, SharedResources.LanguageTexts>(), out lang_defs, out prog_ids, out prog_langs, out sym_ids, out sym_langs, out lang_ids, out lang_langs, false, false, null);
        }

        /// <summary>Same, also collecting the string ids and languages of each table of the file.</summary>
        public Dictionary<string, SharedResources.LanguageTexts> ReadLanguageTable(string filename, out List<string> prog_string_ids, out string[] prog_string_langs, out List<string> sym_string_ids, out string[] sym_string_langs, out List<string> lang_string_ids, out string[] lang_string_langs, string forced_langs, out AdoDb.LanguageDef[] lang_defs)
        {
            return ReadLanguageStrings(filename, new Dictionary<string, SharedResources.LanguageTexts>(), out lang_defs, out prog_string_ids, out prog_string_langs, out sym_string_ids, out sym_string_langs, out lang_string_ids, out lang_string_langs, true, false, forced_langs);
        }


        private bool OpenXMLDB(string filename) { return OpenInputFile(filename); }
        private bool OpenXMLDB(MemoryStream ms) { return OpenInputFromData(ms.ToArray()); }

        // The attribute helpers under the names the knowledge-base reader (XMLInOut.CompressionAndClassDb.cs) uses.
        private string GetStringAtr(string internal_name, string default_value) { return ReadStringAttribute(internal_name, default_value); }
        private int GetIntAtr(string internal_name, int default_value) { return ReadIntAttribute(internal_name, default_value); }
        private bool GetBoolAtr(string internal_name, bool default_value) { return ReadBoolAttribute(internal_name, default_value); }
        private double GetDoubleAtr(string internal_name, double default_value) { return ReadDoubleAttribute(internal_name, default_value); }
        private bool StartElement(string internal_name) { return OpenElement(internal_name); }
        private bool WriteAttribute(string internal_name, string value) { return WriteStringAttribute(internal_name, value); }
        private void UnknownTag() { SkipElement(); }

        /// <summary>The main circuit reader (ReadFromFile) under the names its callers use.</summary>
        public FTCircuit ReadCircuitFile(string filename, string tbn_folder_path, Dictionary<string, FTCircuit> sym_lib_graphics, bool sym_part_list_only, BackgroundWorker worker)
        {
            return ReadFromFile(filename, tbn_folder_path, sym_lib_graphics, sym_part_list_only, worker);
        }

        public FTCircuit ReadCircuit(string filename, string tbn_folder_path, Dictionary<string, FTCircuit> sym_lib_graphics, bool sym_part_list_only, BackgroundWorker worker)
        {
            return ReadFromFile(filename, tbn_folder_path, sym_lib_graphics, sym_part_list_only, worker);
        }

        public Bitmap ReadPreview(string filename) { return ReadEmbeddedPreview(filename); }

        // Points as text the way the writer stores coordinates: "x,y" in invariant form, and point
        // lists as such pairs separated by blanks. Text that does not parse gives the default.
        public static string PointFToString(PointF p)
        {
            return string.Format(nfi, "{0:G},{1:G}", p.X, p.Y);
        }

        public static PointF StringToPointF(string text, PointF default_value)
        {
            try
            {
                string[] xy = text.Split(',');
                if (xy.Length == 2)
                    return new PointF(float.Parse(xy[0], nfi), float.Parse(xy[1], nfi));
            }
            catch
            {
            }
            return default_value;
        }

        public static string PointFArrayToString(PointF[] points)
        {
            if (points == null)
                return string.Empty;
            string[] items = new string[points.Length];
            for (int i = 0; i < points.Length; i++)
                items[i] = PointFToString(points[i]);
            return string.Join(" ", items);
        }

        public static PointF[] StringToPointFArray(string text, PointF[] default_value)
        {
            try
            {
                string[] items = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                PointF[] points = new PointF[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    string[] xy = items[i].Split(',');
                    points[i] = new PointF(float.Parse(xy[0], nfi), float.Parse(xy[1], nfi));
                }
                return points;
            }
            catch
            {
            }
            return default_value;
        }

        public FTProject XMLReadProject(string filename) { return XMLReadProject(filename, (FTCircuit[])null); }

        /// <summary>The thumbnail entry points under the names and forms their callers use.</summary>
        public Bitmap MakeThumb(string filename, Graphics g, int w, int h, bool force_width, BackgroundWorker bw)
        {
            FTProject preview_prj;
            return MakeThumb(filename, g, w, h, force_width, out preview_prj, bw);
        }

        public Bitmap OpenXMLInProject(string filename, Graphics g, int w, int h, bool force_width, out FTProject preview_prj, BackgroundWorker bw, byte[] bytes)
        {
            return MakeThumb(filename, g, w, h, force_width, out preview_prj, bw, bytes);
        }

        /// <summary>Whether a buffer holds a drawing the readers take: XML text, or gzip-packed or encrypted XML.</summary>
        private static bool IsELStream(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 2)
                return false;
            if (bytes[0] == 0x1f && bytes[1] == 0x8b)
                return true;
            byte[] header = SharedResources._f33a4_;
            if (header != null && bytes.Length >= header.Length)
            {
                bool encrypted = true;
                for (int i = 0; i < header.Length && encrypted; i++)
                    encrypted = bytes[i] == header[i];
                if (encrypted)
                    return true;
            }
            string text = System.Text.Encoding.UTF8.GetString(bytes, 0, Math.Min(bytes.Length, 64)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            return text.StartsWith("<");
        }

        // The element names of the settings documents of a profile.
        private static string xml_menu_name { get { return TagRibbon; } }
        private static string xml_options_name { get { return TagOptions; } }
        private static string xml_comp_lib_name { get { return TagCompLib; } }
    }
}
