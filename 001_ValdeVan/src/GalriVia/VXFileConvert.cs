using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace GalriVia
{
    public partial class VXFileConvert
    {
        /// <summary>
        /// Returns the loaded components, or null when the stream is null, no header marker is
        /// found, a simulation record cannot be resolved, or an exception escapes the local
        /// handlers. The out parameters are assigned before the lock is taken, so callers always
        /// receive usable objects even when null is returned. The layers array is written at
        /// indices 1 to 8, so it needs at least nine slots. When binaries is given, it supplies
        /// replacement contents for embedded .swf payloads whose names it contains.
        /// </summary>
        public static FTCircuit.circuit_hashtable<FTComponent> LoadVX1(Stream fs, FTKB Kb, FTCircuit.FTLayerProperties[] layers, out CircuitProperties circ_props,
                                        out FTLayoutOptions lo_options, out FTCircuit.FTPartsListOptions parts_list_options,
                                        Dictionary<string, FTComponent> mo_user_defined_components,
                                        PackedBinary binaries = null)
        {
            // circ_props is only written by DESCR1 to DESCR3 records, so a file without them
            // returns the default value with all three descriptions unset.
            circ_props = default(CircuitProperties);
            // Both option objects are created before any early return so that every exit path,
            // including the null ones, hands back objects the caller can read. parts_list_options
            // is later replaced by the settings of a parts-list text box and finally cloned.
            lo_options = new FTLayoutOptions();
            parts_list_options = new FTCircuit.FTPartsListOptions();
            // Everything below runs while FTSyncLock is held, so two loads that take this lock
            // never interleave their work on shared state.
            lock (FTSyncLock)
            {
                // This outermost catch turns any exception raised while preparing formats,
                // encodings or the knowledge base into a null result instead of letting it reach
                // the caller.
                try
                {
                    // nfi is an en-US number format without user overrides and with a point as
                    // decimal separator. Only the TryParse calls that pass it use it; the plain
                    // double.Parse calls elsewhere in this method use the current culture.
                    NumberFormatInfo nfi = (new CultureInfo("en-US", false)).NumberFormat;
                    nfi.NumberDecimalSeparator = ".";

                    // A missing knowledge base is replaced with a new FTKB, so the many
                    // GetMathObject and GetMathObjectBySymbol calls below can always be made
                    // without a null check.
                    if (Kb == null)
                        Kb = new FTKB();

                    // These defaults stand until a PAPER_SIZE record overwrites them, and when a
                    // WBT value is set the final pass recomputes width and height from the loaded
                    // geometry anyway.
                    lo_options.ClearLayoutOptions();
                    lo_options.page_width = 841;
                    lo_options.page_height = 1189;
                    lo_options.unit = FTUnitLength.Unit_mm;

                    // file_compressed records that the buffer reader was already switched by
                    // COMPRESS or BEGINSYM, so BEGINSYM does not switch it a second time.
                    // parts_list_simple is set by a no_item_num attribute and later decides
                    // whether the item-ID column is seeded when the selected-attribute list is
                    // first created.
                    bool file_compressed = false, parts_list_simple = false;

                    // Ordinary records are decoded with enc, chosen from the program language with
                    // ENC_ANSI passed as second argument; the preview end markers and embedded
                    // file names are decoded with ENC_ANSI directly, whatever enc is.
                    Encoding enc = FTConvert.GetEncoding(SharedResources.language_program, ENC_ANSI);

                    // Baseline pen width: layer pens below it are raised to it, and every
                    // generated outline, line, marker and volume mark uses it.
                    double standard_line_width = SharedResources.default_pen_width;

                    try
                    {
                        // Returning here still happens inside the lock and with all out parameters
                        // already assigned.
                        if (fs == null)
                            return null;

                        // Scratch buffer of graphics objects that every geometry-building step
                        // writes into before passing a slice to SetGraphicsObjects. Symbol blocks
                        // fill slots 0 to next_section-1, while single-shape edits and generated
                        // outlines reuse slots 0 and 1, so the contents are only meaningful right
                        // after they are written and handed on; they are overwritten for the next
                        // component.
                        FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] sym_objects = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[20000];

                        // Parsing state; each record is interpreted according to it. Keyword
                        // records such as EXT, BEGINSYM, BEGINDSD, BEGINBIN, PREVIEW and the
                        // simulation marker switch it, and object records seen outside the object
                        // section also enter it.
                        BufferState state = BufferState.Header;
                        // Result collection. Only components are added here; connectors live in
                        // the object index table and reach a component through AddConnector when a
                        // simulation gate record names both.
                        FTCircuit.circuit_hashtable<FTComponent> circuit_components = new FTCircuit.circuit_hashtable<FTComponent>();

                        // Maps a symbol index, given by a component's dxf_prim_list attribute, to
                        // that component; a later SYM record with the same index routes its
                        // drawing primitives into it. Slots stay null when no component claimed
                        // that index, and the table grows on demand.
                        FTComponent[] dxf_prim_list = new FTComponent[100];
                        // Eighteen extra index tables, one per numeric suffix of a dxf_prim_listN
                        // attribute. The SYM lookup scans tables 1 to 17 and derives the layer
                        // name from the table number. A suffix of 18 or more indexes past this
                        // array and the resulting exception ends the load with null.
                        FTComponent[][] addtional_prim_list = new FTComponent[18][];
                        // Maps a DSD index to its component, so a later DSD block can store its
                        // records there; filled by dsd_prim_list attributes and grown like
                        // dxf_prim_list.
                        FTComponent[] dsd_prim_list = new FTComponent[100];

                        Dictionary<string, List<FTComponent>> bitmap_dir = new Dictionary<string, List<FTComponent>>();
                        // Bitmap components in the order their file_name attributes appear.
                        // EXT_LINK removes those that load from an external file, so the ones
                        // still listed are paired, in order, with BINFILE payloads through
                        // ext_link_components_ctr.
                        List<FTComponent> ext_link_components = new List<FTComponent>();
                        // File name per bitmap component, looked up when an EXT_LINK record asks
                        // for the external file to be loaded.
                        Dictionary<FTComponent, string> ext_link_files = new Dictionary<FTComponent, string>();
                        // Position in ext_link_components of the next bitmap to receive a BINFILE
                        // payload; it only ever increases.
                        int ext_link_components_ctr = 0;
                        //keep note of already loaded ole objects (important if there more than one link to the same ole object)
                        Hashtable ole_objects = new Hashtable();

                        // Component to label text. It is filled from label attributes of unlocked
                        // components and l1 attributes of amplifiers, and after loading every
                        // relay-like component gets an empty entry if it has none. Its keys decide
                        // which components receive an electric connector, switch-ID linking and a
                        // text label. Dictionary.Add throws on a second entry for the same
                        // component during parsing, which ends the load with null.
                        Dictionary<FTComponent, string> tri_connections = new Dictionary<FTComponent, string>();
                        // Second-channel label (l2) of two-channel amplifiers, used as the
                        // designation of their B connector after loading.
                        Dictionary<FTComponent, string> tri_connections_2 = new Dictionary<FTComponent, string>();

                        // Every object record, component or connector, is stored here in file
                        // order, so its position is the index that G, D, C, DG, gate and CON
                        // records refer to. Components generated for cross-reference groups take
                        // no slot. The array doubles when full.
                        FTObject[] objects = new FTObject[100];

                        // Horizontal label offsets per connector, keyed "componentID.ident", read
                        // from F con_descr records; dy_list holds the vertical ones. AddGateOffset
                        // adds knowledge-base offsets keyed by gate mapping, and the connector
                        // label pass reads both lists.
                        Dictionary<string, int> dx_list = new Dictionary<string, int>();
                        Dictionary<string, int> dy_list = new Dictionary<string, int>();
                        int objects_ctr = 0;

                        // Line thickness per diagram from its THICKNESS attribute, applied to
                        // every column entry of that diagram when DG records are read later.
                        Dictionary<FTCircuit.FTDiagram, double> diag_thickness = new Dictionary<FTCircuit.FTDiagram, double>();

                        // Unlike the two outer handlers, this catch closes the stream before
                        // returning null.
                        try
                        {
                            // stream_reader wraps fs directly; both are closed explicitly, either
                            // after the record loop or on the header failure below.
                            BinaryReader stream_reader = new BinaryReader(fs);
                            // Each marker search starts at position 0. The last marker is a prefix
                            // of the first two, so the more specific markers are tried first and
                            // the short one only catches files that have neither.
                            if (!FindStart(stream_reader, "Schaltkreis4", false))
                            {
                                fs.Position = 0;
                                if (!FindStart(stream_reader, "Schaltkreis2", false))
                                {
                                    fs.Position = 0;
                                    if (!FindStart(stream_reader, "Schaltkreis", false))
                                    {
                                        // No marker at all: close reader and stream and give up
                                        // with null.
                                        stream_reader.Close();
                                        fs.Close();
                                        return null;
                                    }
                                }
                            }

                            // Rewind so the record loop starts at the beginning of the file,
                            // including the header records.
                            fs.Seek(0, SeekOrigin.Begin);

                            // Cursor state shared across records. comp and con are the current
                            // targets of attribute records; creating one clears the other, so
                            // attributes after a connector record never land on the previous
                            // component.
                            FTComponent comp = null;
                            FTConnector con = null;
                            // func is the knowledge-base class of the current component; F records
                            // need it to turn a connector number into an ident.
                            FTKB.KBClass func = null;
                            // Holds the name half of a parts-list A record pair until the number
                            // half arrives; reset after every number record.
                            string c_attrname = null;
                            // The line found by the last CON record; a following Style attribute
                            // in the simulation section restyles it.
                            FTLine line = null;
                            // next_section counts graphics objects collected for the current SYM
                            // block; color_idx selects the layer name that block is stored under.
                            int next_section = 0, color_idx = 0;
                            // Four-port valve values, -1 meaning not read yet. They are reset for
                            // every new component and passed together to Set4PortValve each time
                            // one of them changes.
                            double pv_a = -1, pv_b = -1, pv_spring_right = -1, pv_spring_left = -1;

                            // buffer_reader yields one record per BReadFile call; the flag
                            // argument selects between text records and raw byte runs.
                            VXBufferReader buffer_reader = new VXBufferReader();
                            // Record buffer of five times the stream length. Text records are read
                            // with a limit of 100000 bytes and treated as NUL-terminated.
                            byte[] binary = new byte[stream_reader.BaseStream.Length * 5];
                            // With the text flag set, each call reads one record into binary; the
                            // loop ends when the call returns zero or less.
                            while (buffer_reader.BReadFile(binary, 100000, stream_reader, true) > 0)
                            {
                                // Keeps at least 100 free slots for symbol primitives: at
                                // next_section 19900 of 20000 the buffer grows to 24900 and the
                                // old contents are copied over, so the current block keeps what it
                                // has collected.
                                if (next_section >= sym_objects.Length - 100)
                                {
                                    FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] sym_objects_tmp = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[next_section + 5000];
                                    sym_objects.CopyTo(sym_objects_tmp, 0);
                                    sym_objects = sym_objects_tmp;
                                }

                                // len becomes the index of the first NUL, which ends the record
                                // text.
                                int len = 0;
                                while (binary[len] != '\0') len++;

                                // Decode with the program-language encoding; empty records are
                                // skipped without touching state.
                                string s = enc.GetString(binary, 0, len);
                                if (s.Length < 1)
                                    continue;

                                // Tokens split on single spaces. Attribute records begin with a
                                // space, so " S layer I 3" gives "", "S", "layer", "I", "3": index
                                // 1 is the record kind, 2 the name, 3 the type letter and 4 the
                                // value. Keyword branches change state or header values and then
                                // fall through to the state handling unless they continue. DESCR1
                                // to DESCR3 take the text after their seven-character prefix; a
                                // bare six-character keyword makes Substring throw, ending the
                                // load with null.
                                string[] s_arr = s.Split(' ');
                                // COMPRESS carries no data; it switches the reader with a call
                                // that passes no buffer and marks the file as compressed for the
                                // BEGINSYM check.
                                if (s_arr[0] == "COMPRESS")
                                {
                                    file_compressed = true;
                                    buffer_reader.BReadFile(null, 0, stream_reader, false);
                                    continue;
                                }
                                else if (s_arr[0] == "PREVIEW")
                                {
                                    // PREVIEW carries a byte count. With a positive count four
                                    // bytes are skipped, the preview bytes are read and discarded,
                                    // and the next text record is checked for the end marker that
                                    // moves the state to Objects. With a count of zero the record
                                    // falls through while the state stays Preview.
                                    state = BufferState.Preview;
                                    int l1 = int.Parse(s_arr[1]);
                                    if (l1 > 0)
                                    {
                                        buffer_reader.BReadFile(binary, 4, stream_reader, false);
                                        byte[] binary1 = new byte[l1];
                                        buffer_reader.BReadFile(binary1, l1, stream_reader, false);
                                        // Reads the record right after the preview bytes, which is
                                        // expected to be the end marker.
                                        buffer_reader.BReadFile(binary, 4000, stream_reader, true);
                                        len = 0;
                                        while (binary[len] != '\0') len++;

                                        // Compared in ENC_ANSI, whatever the program encoding is.
                                        s = ENC_ANSI.GetString(binary, 0, len);
                                        if (s == "ENDPREVIEW")
                                            state = BufferState.Objects;
                                        continue;
                                    }
                                }
                                else if (s_arr[0] == "COPREVIEW")
                                {
                                    // Same layout as PREVIEW, with its own end marker; the image
                                    // bytes are again discarded.
                                    state = BufferState.Preview;
                                    int l2 = int.Parse(s_arr[1]);
                                    if (l2 > 0)
                                    {
                                        buffer_reader.BReadFile(binary, 4, stream_reader, false);
                                        byte[] binary2 = new byte[l2];
                                        buffer_reader.BReadFile(binary2, l2, stream_reader, false);
                                        buffer_reader.BReadFile(binary, 4000, stream_reader, true);
                                        len = 0;
                                        while (binary[len] != '\0') len++;

                                        s = ENC_ANSI.GetString(binary, 0, len);
                                        if (s == "ENDCOPREVIEW")
                                            state = BufferState.Objects;
                                        continue;
                                    }
                                }
                                else if (s_arr[0] == "DESCR1")
                                    circ_props.descr1 = s.Substring(7);
                                else if (s_arr[0] == "DESCR2")
                                    circ_props.descr2 = s.Substring(7);
                                else if (s_arr[0] == "DESCR3")
                                    circ_props.descr3 = s.Substring(7);
                                else if (s_arr[0] == "WBT")
                                {
                                    // Any integer is cast to FT_WBT without range checks; only a
                                    // parse failure gives WBT_NONE. A value other than none later
                                    // moves plain texts to the foreground, limits background
                                    // bitmaps to large ones and recomputes the page size from the
                                    // geometry.
                                    if (s_arr.Length > 1)
                                    {
                                        try
                                        {
                                            lo_options.wbt = (FT_WBT)int.Parse(s_arr[1]);
                                        }
                                        catch
                                        {
                                            lo_options.wbt = FT_WBT.WBT_NONE;
                                        }
                                    }
                                }
                                else if (s_arr[0] == "PAPER_SIZE")
                                {
                                    // PAPER_SIZE needs six tokens: index 2 is the orientation
                                    // flag, 3 and 4 the width and height, 5 the unit. Unit 0 means
                                    // inches given in tenths, so 85 becomes 8.5; any other unit
                                    // keeps the millimetre default. Non-numeric values throw and
                                    // end the load with null.
                                    if (s_arr.Length > 5)
                                    {
                                        lo_options.sheet_orientation_0 = int.Parse(s_arr[2]) != 0;
                                        lo_options.page_width = double.Parse(s_arr[3]);
                                        lo_options.page_height = double.Parse(s_arr[4]);
                                        if (int.Parse(s_arr[5]) == 0)
                                        {
                                            lo_options.unit = FTUnitLength.Unit_in;
                                            lo_options.page_width /= 10;
                                            lo_options.page_height /= 10;
                                        }
                                    }
                                }
                                else if (s_arr[0] == "EXT")
                                {
                                    // EXT starts the object section and clears the current targets
                                    // so no attribute can land on an object from an earlier
                                    // section.
                                    state = BufferState.Objects;
                                    comp = null;
                                    func = null;
                                    con = null;
                                }
                                else if (s_arr[0] == "LAYER" && s_arr.Length > 2)
                                {
                                    try
                                    {
                                        // File layers are zero-based and map to layers[1..8];
                                        // indices outside 0..7 and parse errors are silently
                                        // ignored. The description is the rest of the record,
                                        // rejoined with single spaces.
                                        int idx = int.Parse(s_arr[1]) + 1;
                                        if (idx > 0 && idx <= 8)
                                        {
                                            string desc = s_arr[2];
                                            for (int i = 3; i < s_arr.Length; i++)
                                                desc += " " + s_arr[i];

                                            // A fresh FTLayerProperties replaces any earlier one
                                            // at this index, so visibility and pen settings from a
                                            // LAYERFLAGS or LAYERPENS record read before it are
                                            // lost for that layer.
                                            layers[idx] = new FTCircuit.FTLayerProperties();
                                            layers[idx].description = desc;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (s_arr[0] == "LAYERFLAGS" && s_arr.Length > 2)
                                {
                                    // Two bitmasks, bit i-1 for layer i: a visible mask of 5 makes
                                    // layers 1 and 3 visible and the other six hidden. Missing
                                    // layers are created. A non-numeric mask throws and ends the
                                    // load with null.
                                    int i1 = int.Parse(s_arr[1]);
                                    int i2 = int.Parse(s_arr[2]);

                                    for (int i = 1; i <= 8; i++)
                                    {
                                        if (layers[i] == null)
                                            layers[i] = new FTCircuit.FTLayerProperties();

                                        layers[i].visible = (i1 & (1 << (i - 1))) != 0;
                                        layers[i].editable = (i2 & (1 << (i - 1))) != 0;
                                    }
                                }
                                else if (s_arr[0] == "LAYERPENS" && s_arr.Length > 1)
                                {
                                    // LAYERPENS lists eight '*'-separated widths; any other count
                                    // is ignored. Each width is halved and raised to
                                    // standard_line_width, so 4 becomes 2 unless the standard
                                    // width is larger.
                                    string[] i1 = s_arr[1].Split('*');
                                    if (i1.Length == 8)
                                    {
                                        for (int i = 1; i <= 8; i++)
                                        {
                                            if (layers[i] == null)
                                                layers[i] = new FTCircuit.FTLayerProperties();

                                            layers[i]._default_thickness = int.Parse(i1[i - 1]) / 2f;

                                            if (layers[i]._default_thickness < standard_line_width)
                                                layers[i]._default_thickness = standard_line_width;
                                        }
                                    }
                                }
                                else if (s_arr[0] == "BEGINSYM")
                                {
                                    // Symbol sections need the reader switched; it is switched
                                    // here unless COMPRESS already did it or __load_from is 1.
                                    if (!file_compressed && __load_from != 1)
                                    {
                                        buffer_reader.BReadFile(null, 0, stream_reader, false);
                                        file_compressed = true;
                                    }
                                    // Following SYM blocks route primitives into components found
                                    // through the prim lists; the current targets are cleared so
                                    // nothing from the object section is reused.
                                    state = BufferState.Symbols;
                                    comp = null;
                                    func = null;
                                    con = null;
                                }
                                else if (s_arr[0] == "BEGINDSD")
                                {
                                    // DSD blocks copy their records as text into components found
                                    // through dsd_prim_list.
                                    state = BufferState.DSD;
                                    comp = null;
                                    func = null;
                                    con = null;
                                }
                                else if (s_arr[0] == "BEGINBIN")
                                {
                                    // BINFILE records are only recognised in this state.
                                    state = BufferState.Binary;
                                    comp = null;
                                    func = null;
                                    con = null;
                                }
                                else if (s.StartsWith("0 0 0 # 0 0"))
                                {
                                    // The simulation marker record; gate, CON and line Style
                                    // records follow. The same record text appears in the preamble
                                    // written into DSD blocks.
                                    state = BufferState.Simulation;
                                    comp = null;
                                    func = null;
                                    con = null;
                                }
                                else if (state != BufferState.Objects && s.StartsWith("DXF") && s_arr.Length > 8 && s_arr[1].StartsWith("O"))
                                {
                                    // A DXF object record seen outside the object section starts
                                    // it, so files without an EXT record still load their objects;
                                    // the record itself is then handled as an object record below.
                                    state = BufferState.Objects;
                                    comp = null;
                                    func = null;
                                    con = null;
                                }

                                // Object section: attribute records, object records, L line
                                // segments and DG diagram columns. Keyword records also reach this
                                // point but match none of the branches.
                                if (state == BufferState.Objects)
                                {
                                    // Attribute-style records start with a space; s_arr[0] is then
                                    // empty and s_arr[1] gives the kind: S setting, G group
                                    // member, D macro root, A user attribute, C caption owner, F
                                    // label offset.
                                    if (s[0] == ' ')
                                    {
                                        // S records need name, type and value tokens; shorter ones
                                        // fall to the other kinds and then do nothing.
                                        if (s_arr[1] == "S" && s_arr.Length >= 5)
                                        {
                                            // Component attributes. Every per-type handler below
                                            // ends with continue, so control reaches the connector
                                            // branch only when comp is null.
                                            if (comp != null)
                                            {
                                                string attr = s_arr[2];
                                                //General macro properties
                                                if (attr.Equals("layer"))
                                                {
                                                    // The layer attribute ends processing of the record
                                                    // on success and on failure alike; negative values
                                                    // are clamped to 0.
                                                    try
                                                    {
                                                        int n = int.Parse(s_arr[4]);
                                                        if (n < 0) n = 0;
                                                        comp.GraphProps.layer = n;
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }
                                                    continue;
                                                }
                                                // Graphics flags are only ever set by a T value,
                                                // never cleared. These branches and the snap,
                                                // topmost and HREF ones do not continue, so the same
                                                // record is also checked by the per-type handlers
                                                // below.
                                                if (attr.StartsWith("IS_STATIC") && s_arr[3].Equals("B")) { if (s_arr[4].Equals("T")) comp.GraphProps.misc |= FTComponent.ComponentGraphics.MiscOptions.Static; }
                                                else if (attr.StartsWith("NO_ZOOM") && s_arr[3].Equals("B")) { if (s_arr[4].Equals("T")) comp.GraphProps.misc |= FTComponent.ComponentGraphics.MiscOptions.NoZoom; }
                                                else if (attr.StartsWith("NO_SCROLL") && s_arr[3].Equals("B")) { if (s_arr[4].Equals("T")) comp.GraphProps.misc |= FTComponent.ComponentGraphics.MiscOptions.NoScroll; }
                                                else if (attr.StartsWith("SNAP_LEFT") && s_arr[3].Equals("I")) { try { comp.GraphProps.snap_left = int.Parse(s_arr[4]); } catch { comp.GraphProps.snap_left = -1; } }
                                                else if (attr.StartsWith("SNAP_TOP") && s_arr[3].Equals("I")) { try { comp.GraphProps.snap_top = int.Parse(s_arr[4]); } catch { comp.GraphProps.snap_top = -1; } }
                                                else if (attr.StartsWith("SNAP_RIGHT") && s_arr[3].Equals("I")) { try { comp.GraphProps.snap_right = int.Parse(s_arr[4]); } catch { comp.GraphProps.snap_right = -1; } }
                                                else if (attr.StartsWith("SNAP_BOTTOM") && s_arr[3].Equals("I")) { try { comp.GraphProps.snap_bottom = int.Parse(s_arr[4]); } catch { comp.GraphProps.snap_bottom = -1; } }
                                                else if (attr.StartsWith("TOPMOST") && s_arr[3].Equals("B")) { if (s_arr[4].Equals("T")) comp.GraphProps.zlocation = FTComponent.ComponentGraphics.ZLocation.Topmost; }
                                                else if (attr.StartsWith("HREF") && s_arr[3].Equals("S"))
                                                {
                                                    // The value is everything after the ten-character
                                                    // prefix, so it may contain spaces; only values
                                                    // beginning with goto become OnClick page-jump
                                                    // handlers, others are dropped.
                                                    string href = s.Substring(" S HREF S ".ToString().Length);
                                                    if (href.StartsWith("goto"))
                                                    {
                                                        if (comp.event_handlers == null)
                                                            comp.event_handlers = new List<FTComponent.EventHandler>();

                                                        FTComponent.EventHandler e = new FTComponent.EventHandler(FTComponent.EventHandler.trigger.OnClick, href, FTComponent.EventHandler.event_type.goto_page);
                                                        comp.event_handlers.Add(e);
                                                    }
                                                }

                                                // Components, DSD blocks and groups share this
                                                // handler; every record reaching it ends with the
                                                // continue at its end, whether or not a branch
                                                // matched.
                                                if (comp.objecttype == FTObject.ObjectType.Component || comp.objecttype == FTObject.ObjectType.DSD || comp.objecttype == FTObject.ObjectType.Group)
                                                {
                                                    if (comp.objecttype == FTObject.ObjectType.Group)
                                                        comp.is_group = true;

                                                    // Registers the component for SYM blocks with this
                                                    // index. When the index does not fit, the table
                                                    // grows to twice its length plus the index: length
                                                    // 100 and index 150 give 350.
                                                    if (s_arr[2] == "dxf_prim_list") //macro component
                                                    {
                                                        int idx = int.Parse(s_arr[4]);
                                                        if (idx >= dxf_prim_list.Length)
                                                        {
                                                            FTComponent[] dxf_prim_list_new = new FTComponent[dxf_prim_list.Length * 2 + idx];
                                                            dxf_prim_list.CopyTo(dxf_prim_list_new, 0);
                                                            dxf_prim_list = dxf_prim_list_new;
                                                        }
                                                        dxf_prim_list[idx] = comp;
                                                    }
                                                    else if (s_arr[2].StartsWith("dxf_prim_list"))
                                                    {
                                                        int tab_idx = int.Parse(s_arr[4]);
                                                        // The digits after the 13 characters of
                                                        // dxf_prim_list name the extra table. A new table
                                                        // gets room for the index plus 100; a full one grows
                                                        // to twice its length plus the index, like the main
                                                        // table.
                                                        int id_idx = int.Parse(s_arr[2].Substring(13));
                                                        if (addtional_prim_list[id_idx] == null)
                                                        {
                                                            addtional_prim_list[id_idx] = new FTComponent[tab_idx + 100];
                                                        }
                                                        else if (tab_idx >= addtional_prim_list[id_idx].Length)
                                                        {
                                                            FTComponent[] prim_list_new = new FTComponent[addtional_prim_list[id_idx].Length * 2 + tab_idx];
                                                            addtional_prim_list[id_idx].CopyTo(prim_list_new, 0);
                                                            addtional_prim_list[id_idx] = prim_list_new;
                                                        }
                                                        addtional_prim_list[id_idx][tab_idx] = comp;
                                                    }
                                                    else if (s_arr[2].Equals("part_nr"))
                                                    {
                                                        // Only non-empty part numbers are kept, both in DKI
                                                        // and as an attribute named by the base-language
                                                        // translation of the part-number attribute.
                                                        string attr_value = s_arr[4];
                                                        if (attr_value.Length > 0)
                                                        {
                                                            comp.DKI.part_nr = attr_value;
                                                            comp.SetAttribute(SharedResources.GetTranslation(FTConst.ATTR_PART_NR, SharedResources.language_base, false), attr_value, "");
                                                        }
                                                    }
                                                    else if (s_arr[2].Equals("dsd_prim_list"))
                                                    {
                                                        int idx = int.Parse(s_arr[4]);
                                                        if (idx >= dsd_prim_list.Length)
                                                        {
                                                            FTComponent[] dsd_prim_list_new = new FTComponent[dsd_prim_list.Length * 2 + idx];
                                                            dsd_prim_list.CopyTo(dsd_prim_list_new, 0);
                                                            dsd_prim_list = dsd_prim_list_new;
                                                        }
                                                        dsd_prim_list[idx] = comp;

                                                        // A component mapped to a DSD block becomes a DSD
                                                        // object regardless of the class name of its record.
                                                        comp.objecttype = FTObject.ObjectType.DSD;
                                                    }
                                                    else if (s_arr[2].Equals("sym_name")) //User defined user blocks/system elements
                                                    {
                                                        string attr_value = s_arr[4];

                                                        comp.DKI.sym_name = attr_value;
                                                    }
                                                    else if (s_arr[2].Equals("description")) //User defined user blocks/system elements
                                                    {
                                                        // The value is everything after the 17-character
                                                        // prefix, so spaces survive; VX2_TransDef then
                                                        // translates it for the program language.
                                                        string attr_value = s.Substring(17);
                                                        attr_value = VX2_TransDef(attr_value, SharedResources.language_program);
                                                        comp.DKI.description = attr_value;
                                                    }
                                                    else if (s_arr[2].Equals("enum")) //circuit component
                                                    {
                                                        if (s.Length > 10)
                                                        {
                                                            // The designation is the text after the
                                                            // ten-character prefix. Locked components keep
                                                            // theirs, and records of ten characters or fewer are
                                                            // ignored.
                                                            string attr_value = s.Substring(10);
                                                            if (attr_value.Length > 0 && !comp.locked_size && !comp.locked_appearance)
                                                                comp.designation = attr_value;
                                                        }
                                                    }
                                                    else if (s_arr[2].Equals("not_in_partslist"))
                                                    {
                                                        // T excludes the component from the parts list; any
                                                        // other value includes it again.
                                                        comp._include_in_part_list = !s_arr[4].Equals("T");
                                                    }
                                                    else if (s_arr[2].Equals("SWITCH_TYPE"))
                                                    {
                                                        int switch_type;
                                                        if (int.TryParse(s_arr[4], out switch_type))
                                                            comp.model.Set("switch-type", switch_type);
                                                    }
                                                    else if (s_arr[2].Equals("label"))
                                                    {
                                                        // Cross-reference components (REF1, REF2) store the
                                                        // label on their group and show it in the group's
                                                        // third member, the grey text added when the group
                                                        // is built. Other unlocked components register the
                                                        // label as their contact designation in
                                                        // tri_connections.
                                                        if (comp._relative_descr != null)
                                                        {
                                                            if (comp._relative_descr == "REF1" || comp._relative_descr == "REF2")
                                                            {
                                                                //circular reference
                                                                if (comp.GroupParent != null)
                                                                {
                                                                    comp.GroupParent.cross_reference_label_1 = s_arr[4];
                                                                    FTComponent text_to_change = comp.GroupParent.group[2];
                                                                    if (text_to_change.objecttype == FTObject.ObjectType.Text && text_to_change.GraphProps.text_box != null)
                                                                        text_to_change.GraphProps.text_box.text = new string[] { s_arr[4] };
                                                                }
                                                            }
                                                            else if (!comp.locked_appearance && !comp.locked_size)
                                                                tri_connections.Add(comp, s_arr[4]);
                                                        }
                                                    }
                                                    else if (s_arr[2].Equals("l1"))
                                                    {
                                                        // Amplifier labels: l1 of one- and two-channel
                                                        // amplifiers goes to tri_connections, l2 of
                                                        // two-channel ones to tri_connections_2; both become
                                                        // connector designations after loading.
                                                        if (comp._relative_descr != null)
                                                            if (comp._relative_descr == "PropAmplifier1Ch" || comp._relative_descr == "PropAmplifier2Ch")
                                                                tri_connections.Add(comp, s_arr[4]);
                                                    }
                                                    else if (s_arr[2].Equals("l2"))
                                                    {
                                                        if (comp._relative_descr != null)
                                                            if (comp._relative_descr == "PropAmplifier2Ch")
                                                                tri_connections_2.Add(comp, s_arr[4]);
                                                    }
                                                    else if (s_arr[2].Equals("REF_TEXT"))
                                                    {
                                                        // REF_TEXT joins all value tokens into the group's
                                                        // second member, the first text added when the group
                                                        // is built.
                                                        if (comp._relative_descr != null)
                                                            if (comp._relative_descr == "REF1" || comp._relative_descr == "REF2")
                                                            {
                                                                if (comp.GroupParent != null)
                                                                {
                                                                    FTComponent text_to_change = comp.GroupParent.group[1];
                                                                    if (text_to_change.objecttype == FTObject.ObjectType.Text && text_to_change.GraphProps.text_box != null)
                                                                    {
                                                                        string txt = s_arr[4];
                                                                        for (int i = 5; i < s_arr.Length; i++)
                                                                            txt += " " + s_arr[i];

                                                                        text_to_change.GraphProps.text_box.text = new string[] { txt };
                                                                    }
                                                                }
                                                            }
                                                    }
                                                    else if (s_arr[2].Equals("SHOW_BACK_REF") && s_arr[4] == "T" && comp._relative_descr != null)
                                                    {
                                                        // Marks the cross-reference group so its insider is
                                                        // shown; only a T value on a REF1 or REF2 symbol
                                                        // inside a group has an effect.
                                                        if (comp._relative_descr == "REF1" || comp._relative_descr == "REF2")
                                                        {
                                                            //for circular references only
                                                            if (comp.GroupParent != null)
                                                            {
                                                                comp.GroupParent.insider_is_visible = true;
                                                            }
                                                        }
                                                    }

                                                    // An empty name cannot be a model parameter or a
                                                    // slot key, so the record ends here.
                                                    if (String.IsNullOrEmpty(attr))
                                                        continue;

                                                    // The model parameter named like the attribute
                                                    // decides the typed conversion; without one the
                                                    // record goes to the four-port, class-name and slot
                                                    // cases further down.
                                                    FTKB.KBClass.FTParameter p = comp.model.GetParameter(attr);
                                                    if (p != null)
                                                    {
                                                        if (p is FTKB.KBClass.FTParameterReal)
                                                        {
                                                            double val;
                                                            // Real values use nfi so a point is always the
                                                            // decimal separator; an unparsable value is skipped.
                                                            // si_factor then converts file units: 50 with factor
                                                            // 0.001 stores 0.05.
                                                            if (!double.TryParse(s_arr[4], NumberStyles.Float, nfi, out val))
                                                                continue;

                                                            if (p.si_factor != 1) val *= p.si_factor;

                                                            p.SetValue(val, (string)null);
                                                        }
                                                        else if (p is FTKB.KBClass.FTParameterInt)
                                                        {
                                                            // A value mapping on the parameter translates
                                                            // symbolic file values before numeric parsing is
                                                            // tried; a mapped value ends the record.
                                                            if (p.mo_value_mapping != null && p.mo_value_mapping.ContainsKey(s_arr[4]))
                                                            {
                                                                p.SetValue(p.mo_value_mapping[s_arr[4]], (string)null);
                                                                continue;
                                                            }
                                                            int val;
                                                            if (!int.TryParse(s_arr[4], out val))
                                                                continue;

                                                            // Grafcet action flags: bits 4096 and 8192 switch on
                                                            // the condition and allocation descriptions, then
                                                            // the first set bit among 1, 2, 4, 8 and 64 picks
                                                            // the stored value 6, 2, 3, 5 or 1, otherwise 0. So
                                                            // 4097 turns on the condition description and stores
                                                            // 6.
                                                            if (attr == "mod_flag" && comp.is_grafcet_action)
                                                            {
                                                                if ((val & 4096) == 4096) comp.model.Set("show-cond-descr", true);
                                                                if ((val & 8192) == 8192) comp.model.Set("show-alloc-descr", true);

                                                                if ((val & 1) != 0) val = 6;
                                                                else if ((val & 2) != 0) val = 2;
                                                                else if ((val & 4) != 0) val = 3;
                                                                else if ((val & 8) != 0) val = 5;
                                                                else if ((val & 64) != 0) val = 1;
                                                                else val = 0;
                                                            }

                                                            p.SetValue(val, (string)null);
                                                        }
                                                        else if (p is FTKB.KBClass.FTParameterBool)
                                                        {
                                                            if (attr == "mod_flag")
                                                            {
                                                                if (comp.is_grafcet_transition)
                                                                {
                                                                    int val;
                                                                    if (int.TryParse(s_arr[4], out val))
                                                                        p.SetValue((val & 4096) == 4096);
                                                                }
                                                            }
                                                            else if (s_arr[3].ToUpper() == "I")
                                                            {
                                                                p.SetValue(s_arr[4] != "0");
                                                            }
                                                            else
                                                            {
                                                                p.SetValue(s_arr[4].ToUpper().StartsWith("T"));
                                                            }
                                                        }
                                                        else if (p is FTKB.KBClass.FTParameterString)
                                                        {
                                                            string attr_value_new = "";

                                                            // String values may contain spaces, so all value
                                                            // tokens are rejoined before any conversion.
                                                            string attr_value = s_arr[4];
                                                            for (int i = 5; i < s_arr.Length; i++)
                                                            {
                                                                attr_value += " " + s_arr[i];
                                                            }

                                                            // Force profile: ';'-separated "a b" pairs become a
                                                            // brace list with every number divided by 100, so
                                                            // "100 200;300 400" becomes "{1,2,3,4}". Pairs
                                                            // without exactly two numbers are dropped.
                                                            if (p.name == "F_var_ex")
                                                            {
                                                                // s_arr is reused for the pair list; the record's
                                                                // own tokens are not read again after this point.
                                                                s_arr = attr_value.Split(';');
                                                                attr_value = "{";
                                                                for (int i = 0; i < s_arr.Length; i++)
                                                                {
                                                                    string[] s_arr_inner = s_arr[i].Split(' ');
                                                                    if (s_arr_inner.Length != 2) continue;

                                                                    double d1, d2;
                                                                    if (!double.TryParse(s_arr_inner[0], NumberStyles.Float, nfi, out d1)) continue;
                                                                    if (!double.TryParse(s_arr_inner[1], NumberStyles.Float, nfi, out d2)) continue;

                                                                    attr_value += (d1 / 100).ToString(nfi) + "," + (d2 / 100).ToString(nfi) + ",";
                                                                }
                                                                attr_value = attr_value.TrimEnd(',') + '}';
                                                            }
                                                            else if (p.name == "profile_x")
                                                            {
                                                                // Same pair format, split into two lists: first
                                                                // numbers into profile_x, second into profile_y, so
                                                                // "0 0;100 50" gives "{0,1}" and "{0,0.5}".
                                                                s_arr = attr_value.Split(';');
                                                                attr_value = "{";
                                                                attr_value_new = "{";
                                                                for (int i = 0; i < s_arr.Length; i++)
                                                                {
                                                                    string[] s_arr_inner = s_arr[i].Split(' ');
                                                                    if (s_arr_inner.Length != 2) continue;

                                                                    double d1, d2;
                                                                    if (!double.TryParse(s_arr_inner[0], NumberStyles.Float, nfi, out d1)) continue;
                                                                    if (!double.TryParse(s_arr_inner[1], NumberStyles.Float, nfi, out d2)) continue;

                                                                    attr_value += (d1 / 100).ToString(nfi) + ",";
                                                                    attr_value_new += (d2 / 100).ToString(nfi) + ",";
                                                                }
                                                                attr_value = attr_value.TrimEnd(',') + '}';
                                                                attr_value_new = attr_value_new.TrimEnd(',') + '}';
                                                            }
                                                            else if (attr == "mod_flag" && comp.is_grafcet_step)
                                                            {
                                                                // Grafcet step flags become space-separated
                                                                // keywords: 17 gives "initial enclosing". The
                                                                // grafcet pass after loading shows step layers whose
                                                                // names appear in these flags. A non-numeric value
                                                                // is stored unchanged.
                                                                int val;
                                                                if (int.TryParse(attr_value, out val))
                                                                {
                                                                    attr_value = "";
                                                                    if ((val & 1) != 0) attr_value += "initial ";
                                                                    if ((val & 16) != 0) attr_value += "enclosing ";
                                                                    if ((val & 32) != 0) attr_value += "macro ";
                                                                    if ((val & 256) != 0) attr_value += "mentry ";
                                                                    if ((val & 512) != 0) attr_value += "mexit ";
                                                                    if ((val & 1024) != 0) attr_value += "alink ";
                                                                    attr_value = attr_value.TrimEnd();
                                                                }
                                                            }

                                                            p.SetValue(attr_value);

                                                            // The return profile gets the same brace list as the
                                                            // extend profile.
                                                            if (p.name == "F_var_ex")
                                                                comp.model.Set("F_var_re", attr_value);

                                                            // Only profile_x goes on to set profile_y; every
                                                            // other string parameter leaves here.
                                                            if (p.name != "profile_x")
                                                                continue;

                                                            comp.model.Set("profile_y", attr_value_new);
                                                        }
                                                    }
                                                    else if (attr == "A_R")
                                                    {
                                                        // Four-port valve values arrive in separate records;
                                                        // each one stores its number and calls Set4PortValve
                                                        // with all four current values, where -1 marks those
                                                        // not read yet. The argument order is the A_K value,
                                                        // the A_R value, the right spring, then the left
                                                        // one.
                                                        double pv_r;
                                                        if (!double.TryParse(s_arr[4], NumberStyles.Float, nfi, out pv_r))
                                                            continue;

                                                        pv_a = pv_r;
                                                        Set4PortValve(comp, pv_b, pv_a, pv_spring_right, pv_spring_left);
                                                    }
                                                    else if (attr == "A_K")
                                                    {
                                                        double pv_k;
                                                        if (!double.TryParse(s_arr[4], NumberStyles.Float, nfi, out pv_k))
                                                            continue;

                                                        pv_b = pv_k;
                                                        Set4PortValve(comp, pv_b, pv_a, pv_spring_right, pv_spring_left);
                                                    }
                                                    else if (attr == "A_K_RIGHT")
                                                    {
                                                        double pv_k;
                                                        if (!double.TryParse(s_arr[4], NumberStyles.Float, nfi, out pv_k))
                                                            continue;

                                                        pv_spring_right = pv_k;
                                                        Set4PortValve(comp, pv_b, pv_a, pv_spring_right, pv_spring_left);
                                                    }
                                                    else if (attr == "A_R_LEFT")
                                                    {
                                                        double pv_r;
                                                        if (!double.TryParse(s_arr[4], NumberStyles.Float, nfi, out pv_r))
                                                            continue;

                                                        pv_spring_left = pv_r;
                                                        Set4PortValve(comp, pv_b, pv_a, pv_spring_right, pv_spring_left);
                                                    }
                                                    else if (attr == "MoName")
                                                    {
                                                        string attr_value = s_arr[4];

                                                        // Legacy cylinder classes map to the configurable
                                                        // cylinder with connector flags: single-acting
                                                        // variants keep one connector side, double-acting
                                                        // keep both. Pneumatic names also match when written
                                                        // with FS4 in place of Actuator.
                                                        if (attr_value == "Hyd.Actuator.CylinderSA_SR")
                                                        {
                                                            comp.model.Set("connector_left", true);
                                                            comp.model.Set("connector_right", false);
                                                            attr_value = "Hyd.Actuator.CYL_CONF";
                                                        }
                                                        else if (attr_value == "Hyd.Actuator.CylinderSA_SE")
                                                        {
                                                            comp.model.Set("connector_left", false);
                                                            comp.model.Set("connector_right", true);
                                                            attr_value = "Hyd.Actuator.CYL_CONF";
                                                        }
                                                        else if (attr_value == "Hyd.Actuator.CylinderDA")
                                                        {
                                                            comp.model.Set("connector_left", true);
                                                            comp.model.Set("connector_right", true);
                                                            attr_value = "Hyd.Actuator.CYL_CONF";
                                                        }
                                                        else if (attr_value.Replace("FS4", "Actuator") == "Pneu.Actuator.CylinderSA_SR")
                                                        {
                                                            comp.model.Set("connector_left", true);
                                                            comp.model.Set("connector_right", false);
                                                            attr_value = "Pneu.Actuator.CYL_CONF";
                                                        }
                                                        else if (attr_value.Replace("FS4", "Actuator") == "Pneu.Actuator.CylinderSA_SE")
                                                        {
                                                            comp.model.Set("connector_left", false);
                                                            comp.model.Set("connector_right", true);
                                                            attr_value = "Pneu.Actuator.CYL_CONF";
                                                        }
                                                        else if (attr_value.Replace("FS4", "Actuator") == "Pneu.Actuator.CylinderDA")
                                                        {
                                                            comp.model.Set("connector_left", true);
                                                            comp.model.Set("connector_right", true);
                                                            attr_value = "Pneu.Actuator.CYL_CONF";
                                                        }

                                                        // A class name unknown to the knowledge base leaves
                                                        // the model class unchanged, even after the cylinder
                                                        // flags above were set.
                                                        if (Kb.GetMathObject(attr_value) == null)
                                                            continue;

                                                        comp.model.MoName = attr_value;
                                                    }
                                                    else
                                                    {
                                                        // Unmapped attributes are kept as raw text in Slots;
                                                        // the first record for a name wins and later
                                                        // duplicates are ignored.
                                                        if (comp.Slots == null)
                                                            comp.Slots = new Dictionary<string, string>();

                                                        if (!comp.Slots.ContainsKey(attr))
                                                        {
                                                            string attr_value = s_arr[4];
                                                            for (int i = 5; i < s_arr.Length; i++)
                                                            {
                                                                attr_value += " " + s_arr[i];
                                                            }

                                                            comp.Slots.Add(attr, attr_value);
                                                        }

                                                        // graph_type draws a default symbol from the extent:
                                                        // 3 is a centred cross, 4 a top and bottom line,
                                                        // anything else a rectangle outline. It then appends
                                                        // "_N" to the symbol name, so symbol X with type 4
                                                        // becomes X_4, and reloads the model from the class
                                                        // registered for that name.
                                                        if (attr == "graph_type" && (s_arr[3]) == "I")
                                                        {
                                                            int graph_type = int.Parse(s_arr[4]);
                                                            if (graph_type == 3)
                                                            {
                                                                sym_objects[0] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                                                sym_objects[0].AddLine(new PointD(0, -comp.GraphProps.extent.Height / 2), new PointD(0, comp.GraphProps.extent.Height / 2), standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                                sym_objects[1] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                                                sym_objects[1].AddLine(new PointD(-comp.GraphProps.extent.Width / 2, 0), new PointD(comp.GraphProps.extent.Width / 2, 0), standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                                comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 2);
                                                            }
                                                            else if (graph_type == 4)
                                                            {
                                                                sym_objects[0] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                                                sym_objects[0].AddLine(new PointD(-comp.GraphProps.extent.Width / 2, comp.GraphProps.extent.Height / 2), new PointD(comp.GraphProps.extent.Width / 2, comp.GraphProps.extent.Height / 2), standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                                sym_objects[1] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                                                sym_objects[1].AddLine(new PointD(-comp.GraphProps.extent.Width / 2, -comp.GraphProps.extent.Height / 2), new PointD(comp.GraphProps.extent.Width / 2, -comp.GraphProps.extent.Height / 2), standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                                comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 2);
                                                            }
                                                            else
                                                            {
                                                                sym_objects[0] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                                                sym_objects[0].SetRect(new PointD(-comp.GraphProps.extent.Width / 2, -comp.GraphProps.extent.Height / 2), comp.GraphProps.extent, standard_line_width, Color.Black, Color.Transparent, Color.Transparent, LineStyle.STY_STDLINE, FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject.GratientDirection.None);
                                                                comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                            }

                                                            comp._relative_descr += "_" + graph_type.ToString();
                                                            func = Kb.GetMathObjectBySymbol(comp._relative_descr);
                                                            // Without a class for the suffixed name the
                                                            // component keeps its new drawing and its previous
                                                            // model, and func becomes null for the following F
                                                            // records.
                                                            if (func == null)
                                                                continue;

                                                            comp.model.MoName = func.mo_name;
                                                            comp.model.Parameter = func.CopyParamList();
                                                        }
                                                    }
                                                    continue;
                                                }

                                                // Text attributes; the text box is created on first
                                                // use with vertical centring, and simulator output
                                                // is switched on for every text that has attributes.
                                                if (comp.objecttype == FTObject.ObjectType.Text)
                                                {
                                                    try
                                                    {
                                                        if (comp.GraphProps.text_box == null)
                                                        {
                                                            comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
                                                            comp.GraphProps.text_box.VerticalAlignment = FTComponent.ComponentGraphics.VerticalAlignment.Center;
                                                        }

                                                        comp.GraphProps.text_box.no_simulator_output = false;

                                                        if (s_arr[2].StartsWith("text") && s_arr[3].Equals("S"))
                                                        {
                                                            // RTF texts keep the whole value as one line; plain
                                                            // texts split on '|' into lines, so "A|B" gives two
                                                            // lines.
                                                            if (comp._relative_descr == "RTF_TEXT")
                                                            {
                                                                comp.GraphProps.text_box.text = new string[] { s.Substring(" S text S ".ToString().Length) };
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    comp.GraphProps.text_box.text = s.Substring(" S text S ".ToString().Length).Split('|');
                                                                }
                                                                catch
                                                                {
                                                                    comp.GraphProps.text_box.text = new string[] { "?" };
                                                                }

                                                                // With a WBT set, plain texts are drawn in the
                                                                // foreground.
                                                                if (lo_options.wbt != FT_WBT.WBT_NONE)
                                                                    comp.GraphProps.zlocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                                                            }
                                                        }
                                                        else if (s_arr[2].StartsWith("height") && s_arr[3].Equals("I"))
                                                        {
                                                            try
                                                            {
                                                                // Height is scaled by 0.625 * 0.96 = 0.6 and
                                                                // truncated: 20 becomes 12. An unparsable height
                                                                // gives 10.
                                                                comp.GraphProps.text_box.height = (int)(double.Parse(s_arr[4]) * 0.625 * 0.96);
                                                            }
                                                            catch
                                                            {
                                                                comp.GraphProps.text_box.height = 10;
                                                            }
                                                        }
                                                        else if (s_arr[2].StartsWith("alignment") && s_arr[3].Equals("I"))
                                                        {
                                                            try
                                                            {
                                                                comp.GraphProps.text_box.SetAlignment((ADJUSTMENTTYPE)int.Parse(s_arr[4]));
                                                            }
                                                            catch
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        else if (s_arr[2].StartsWith("color") && s_arr[3].Equals("I"))
                                                        {
                                                            try
                                                            {
                                                                // Color codes go through VXColorToColor; bad values
                                                                // leave the color unchanged.
                                                                comp.GraphProps.text_box.color = VXColorToColor(int.Parse(s_arr[4]));
                                                            }
                                                            catch
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        else if (s_arr[2].Equals("text_frame"))
                                                        {
                                                            // T draws a rounded frame; any other value removes
                                                            // the frame.
                                                            comp.GraphProps.text_box.text_frame_style = s_arr[4].Equals("T") ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.RoundRect : FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                                                        }
                                                        else if (s_arr[2].Equals("not_in_partslist"))
                                                        {
                                                            comp._include_in_part_list = !s_arr[4].Equals("T");
                                                        }
                                                        else if (s_arr[2].Equals("font_name"))
                                                        {
                                                            try
                                                            {
                                                                // The font name is everything after the 15-character
                                                                // prefix, so names with spaces survive.
                                                                comp.GraphProps.text_box.font_name = s.Substring(" S font_name S ".Length);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        else if (s_arr[2].Equals("style"))
                                                        {
                                                            try
                                                            {
                                                                // Style bits are added to the existing style: 2
                                                                // bold, 4 italic, 8 underline, 16 strikeout, so 6
                                                                // adds bold and italic.
                                                                int style = int.Parse(s_arr[4]);
                                                                if ((style & 2) == 2) comp.GraphProps.text_box.font_style |= FontStyle.Bold;
                                                                if ((style & 4) == 4) comp.GraphProps.text_box.font_style |= FontStyle.Italic;
                                                                if ((style & 8) == 8) comp.GraphProps.text_box.font_style |= FontStyle.Underline;
                                                                if ((style & 16) == 16) comp.GraphProps.text_box.font_style |= FontStyle.Strikeout;
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }

                                                    // Text records always end here, whether or not a
                                                    // branch matched.
                                                    continue;
                                                }


                                                if (comp.objecttype == FTObject.ObjectType.Bitmap)
                                                {
                                                    if (s_arr[2].StartsWith("file_name") && s_arr[3].Equals("S"))
                                                    {
                                                        // File names may contain spaces, so all value tokens
                                                        // are rejoined.
                                                        string fn = s_arr[4];
                                                        for (int i = 5; i < s_arr.Length; i++)
                                                            fn += " " + s_arr[i];

                                                        // Registers the bitmap for an EXT_LINK record or for
                                                        // pairing with a later BINFILE payload. A second
                                                        // file_name record for the same component makes
                                                        // Dictionary.Add throw, ending the load with null.
                                                        ext_link_components.Add(comp);
                                                        ext_link_files.Add(comp, fn);

                                                        if (!bitmap_dir.ContainsKey(fn))
                                                            bitmap_dir.Add(fn, new List<FTComponent> { comp });
                                                        else
                                                        {
                                                            List<FTComponent> l1 = bitmap_dir[fn];
                                                            if (!l1.Contains(comp)) l1.Add(comp);
                                                        }
                                                    }
                                                    else if (s_arr[2].StartsWith("BACKGROUND") && s_arr[3].Equals("B"))
                                                    {
                                                        // Background placement needs a T value and either no
                                                        // WBT or an extent larger than 30 in some direction;
                                                        // small bitmaps stay in the foreground when a WBT is
                                                        // set.
                                                        if (s_arr[4].Equals("T") && ((lo_options.wbt == FT_WBT.WBT_NONE) || comp.GraphProps.extent.Width > 30 || comp.GraphProps.extent.Height > 30))
                                                            comp.GraphProps.zlocation = FTComponent.ComponentGraphics.ZLocation.Background;
                                                    }
                                                    else if (s_arr[2].StartsWith("EXT_LINK") && s_arr[3].Equals("B"))
                                                    {
                                                        // Linked bitmaps load from the named file now and
                                                        // leave the pending list, so BINFILE payloads pair
                                                        // only with embedded ones. EXT_LINK only takes
                                                        // effect when it follows the file_name record of the
                                                        // same bitmap.
                                                        if (s_arr[4].Equals("T") && ext_link_components.Contains(comp) && ext_link_files.ContainsKey(comp))
                                                        {
                                                            VX1_OLELoad1(ext_link_files[comp], comp, null);
                                                            ext_link_components.Remove(comp);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (comp.Slots == null)
                                                            comp.Slots = new Dictionary<string, string>();

                                                        // First value per name wins; later duplicates are
                                                        // dropped.
                                                        if (comp.Slots.ContainsKey(attr))
                                                            continue;

                                                        string attr_value = s_arr[4];
                                                        for (int i = 5; i < s_arr.Length; i++)
                                                        {
                                                            attr_value += " " + s_arr[i];
                                                        }

                                                        comp.Slots.Add(attr, attr_value);
                                                    }
                                                    continue;
                                                }

                                                if (comp.objecttype == FTObject.ObjectType.CAD_RECT)
                                                {
                                                    // Thickness records are ignored for rectangles.
                                                    if (s_arr[2].StartsWith("thickness") && s_arr[3].Equals("I"))
                                                    {
                                                        continue;
                                                    }
                                                    else if (s_arr[2] == "COLOR" && s_arr[3] == "I")
                                                    {
                                                        // The shape is copied out of layer 0 into the
                                                        // scratch slot, edited and written back through
                                                        // SetGraphicsObjects. Slots of these arrays are used
                                                        // without being constructed, so the graphics object
                                                        // is a value type and editing the copy alone would
                                                        // change nothing.
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        sym_objects[0].color = VXColorToColor(int.Parse(s_arr[4]));
                                                        comp.GraphProps.Layers[0].RecalculateExtent();
                                                        comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                    }
                                                    else if (s_arr[2] == "Style" && s_arr[3] == "I") //cad_style
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        sym_objects[0].style = (LineStyle)int.Parse(s_arr[4]);
                                                        comp.GraphProps.Layers[0].RecalculateExtent();
                                                        comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                    }
                                                    else if (s_arr[2] == "filled" && s_arr[3] == "B" && s_arr[4] == "T")
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        // A filled T fills with the current outline color,
                                                        // so a COLOR record must come first for the fill to
                                                        // match it.
                                                        sym_objects[0].fill_color = sym_objects[0].color;
                                                        comp.GraphProps.Layers[0].RecalculateExtent();
                                                        comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                    }
                                                    // Rectangle records always end here.
                                                    continue;
                                                }

                                                if (comp.objecttype == FTObject.ObjectType.CAD_ELLIPSE)
                                                {
                                                    if (s_arr[2].StartsWith("thickness") && s_arr[3].Equals("I"))
                                                    {
                                                        continue;
                                                    }
                                                    else if (s_arr[2] == "COLOR" && s_arr[3] == "I")
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        sym_objects[0].color = VXColorToColor(int.Parse(s_arr[4]));
                                                        comp.GraphProps.Layers[0].RecalculateExtent();
                                                        comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                    }
                                                    else if (s_arr[2] == "Style" && s_arr[3] == "I") //cad_style
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        sym_objects[0].style = (LineStyle)int.Parse(s_arr[4]);
                                                        comp.GraphProps.Layers[0].RecalculateExtent();
                                                        comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                    }
                                                    else if (s_arr[2] == "filled" && s_arr[3] == "B" && s_arr[4] == "T")
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        sym_objects[0].fill_color = sym_objects[0].color;
                                                        comp.GraphProps.Layers[0].RecalculateExtent();
                                                        comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                    }
                                                    else if (s_arr[2] == "b_ang" && s_arr[3] == "F")
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        // File angles are shifted by -90 and wrapped into
                                                        // 0..360, so 30 becomes 300. A non-zero start
                                                        // rebuilds the shape as an arc or partial ellipse
                                                        // starting there with end 0; the end angle record
                                                        // then completes it.
                                                        sym_objects[0].begin = double.Parse(s_arr[4]) - 90;
                                                        if (sym_objects[0].begin < 0)
                                                            sym_objects[0].begin += 360;

                                                        if (!FTCompare.DoubleZero(sym_objects[0].begin))
                                                        {
                                                            if (sym_objects[0].m_type == FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject.T_GraphicsObject.Circle)
                                                                sym_objects[0].SetCircle(new PointD(sym_objects[0].x1, sym_objects[0].y1), sym_objects[0].r1, sym_objects[0].begin, 0, sym_objects[0].thickness, sym_objects[0].line_color, sym_objects[0].fill_color, sym_objects[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                                            else
                                                                sym_objects[0].SetEllipse(new PointD(sym_objects[0].x1, sym_objects[0].y1), sym_objects[0].r1, sym_objects[0].r2, sym_objects[0].begin, 0, 0, sym_objects[0].thickness, sym_objects[0].line_color, sym_objects[0].fill_color, sym_objects[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                                            comp.GraphProps.Layers[0].RecalculateExtent();
                                                            comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                        }
                                                    }
                                                    else if (s_arr[2] == "e_ang" && s_arr[3] == "F")
                                                    {
                                                        sym_objects[0] = comp.GraphProps.Layers[0].graphics_objects[0];
                                                        // The end angle is shifted the same way. Distinct
                                                        // start and end rebuild the arc; equal angles
                                                        // rebuild a full circle or ellipse.
                                                        sym_objects[0].end = double.Parse(s_arr[4]) - 90;
                                                        if (sym_objects[0].end < 0)
                                                            sym_objects[0].end += 360;

                                                        if (!FTCompare.DoubleEquals(sym_objects[0].begin, sym_objects[0].end))
                                                        {
                                                            if (sym_objects[0].m_type == FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject.T_GraphicsObject.Arc)
                                                                sym_objects[0].SetCircle(new PointD(sym_objects[0].x1, sym_objects[0].y1), sym_objects[0].r1, sym_objects[0].begin, sym_objects[0].end, sym_objects[0].thickness, sym_objects[0].line_color, sym_objects[0].fill_color, sym_objects[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                                            else
                                                                sym_objects[0].SetEllipse(new PointD(sym_objects[0].x1, sym_objects[0].y1), sym_objects[0].r1, sym_objects[0].r2, sym_objects[0].begin, sym_objects[0].end, 0, sym_objects[0].thickness, sym_objects[0].line_color, sym_objects[0].fill_color, sym_objects[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                                            comp.GraphProps.Layers[0].RecalculateExtent();
                                                            comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                        }
                                                        else
                                                        {
                                                            if (sym_objects[0].m_type == FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject.T_GraphicsObject.Arc)
                                                                sym_objects[0].SetCircle(new PointD(sym_objects[0].x1, sym_objects[0].y1), sym_objects[0].r1, sym_objects[0].thickness, sym_objects[0].line_color, sym_objects[0].fill_color, sym_objects[0].style, true);
                                                            else
                                                                sym_objects[0].SetEllipse(new PointD(sym_objects[0].x1, sym_objects[0].y1), sym_objects[0].r1, sym_objects[0].r2, 0, sym_objects[0].thickness, sym_objects[0].line_color, sym_objects[0].fill_color, sym_objects[0].style, true);
                                                            comp.GraphProps.Layers[0].RecalculateExtent();
                                                            comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                                        }
                                                    }
                                                    // Ellipse records always end here.
                                                    continue;
                                                }

                                                if (comp.objecttype == FTObject.ObjectType.PART_LIST)
                                                {
                                                    // A parts-list object without a text box gets a
                                                    // default one titled Parts List, Arial 12, aligned
                                                    // top left.
                                                    if (comp.GraphProps.text_box == null)
                                                    {
                                                        comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new[] { "Parts List" }, "Arial", 12, FontStyle.Regular, 0, Color.Black,
                                                                        FTComponent.ComponentGraphics.HorizontalAlignment.Left, FTComponent.ComponentGraphics.VerticalAlignment.Top, FTComponent.ComponentGraphics.FTTextBox.TextType.PART_LIST);
                                                    }

                                                    // Later parts-list records edit parts_list_options,
                                                    // now taken from this text box; the value is cloned
                                                    // once loading ends.
                                                    parts_list_options = comp.GraphProps.text_box.PartsListSettings;

                                                    // The StartsWith checks run in order: sort_mode and
                                                    // sort_col come before the shorter sort prefix,
                                                    // which would match them too.
                                                    if (s_arr[2].StartsWith("no_item_num") && s_arr[3].Equals("B"))
                                                    {
                                                        // no_item_num T removes the item-ID column if
                                                        // present and stops it from being seeded when the
                                                        // list is created later.
                                                        if (!s_arr[4].Equals("T")) continue;
                                                        //no item number column
                                                        parts_list_simple = true;
                                                        if (parts_list_options.sel_attribs == null || !parts_list_options.sel_attribs.Contains(FTConst.PART_LIST_ITEM_ID))
                                                            continue;

                                                        parts_list_options.sel_attribs.Remove(FTConst.PART_LIST_ITEM_ID);
                                                    }
                                                    else if (s_arr[2].StartsWith("sum_list") && s_arr[3].Equals("B"))
                                                    {
                                                        if (!s_arr[4].Equals("T")) continue;
                                                        parts_list_options.use_total_counter = true;
                                                    }
                                                    else if (s_arr[2].StartsWith("sort_mode") && s_arr[3].Equals("I"))
                                                    {
                                                        if (!s_arr[4].Contains("1")) continue;
                                                        parts_list_options.sort_mode_col_name = true;
                                                    }
                                                    else if (s_arr[2].StartsWith("sort_col") && s_arr[3].Equals("S"))
                                                    {
                                                        try
                                                        {
                                                            // sort_col names a column by number; the column
                                                            // taken is at that number plus one in the selected
                                                            // list, and numbers out of range are ignored.
                                                            parts_list_options.sort_mode_col = parts_list_options.sel_attribs[int.Parse(s_arr[4]) + 1];
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else if (s_arr[2].StartsWith("sort") && s_arr[3].Equals("I"))
                                                    {
                                                        if (!s_arr[4].Contains("2")) continue;
                                                        parts_list_options.sort_mode_cols = true;
                                                    }
                                                    else if (s_arr[2].StartsWith("height") && s_arr[3].Equals("I"))
                                                    {
                                                        try
                                                        {
                                                            // Table font height is 0.55 of the file height: 20
                                                            // gives 11.
                                                            parts_list_options.font_height = double.Parse(s_arr[4]) * 0.55;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else if (s_arr[2].StartsWith("PL_FIX_POS") && s_arr[3].Equals("I"))
                                                    {
                                                        // 1 fixes column widths, 2 the table width, 3 both;
                                                        // other values change nothing.
                                                        if (s_arr[4] == "1") { parts_list_options.fixed_col_widths = true; continue; }
                                                        if (s_arr[4] == "2") { parts_list_options.fixed_table_width = true; continue; }
                                                        if (s_arr[4] == "3") { parts_list_options.fixed_col_widths = parts_list_options.fixed_table_width = true; continue; }
                                                    }
                                                    else if (s_arr[2].StartsWith("all_prj_files") && s_arr[3].Equals("B"))
                                                    {
                                                        if (s_arr[4].Equals("T"))
                                                            parts_list_options.parts_list_tree_view = FTCircuit.FTPartsListOptions.PartsListTreeView.ExtendedNode;

                                                        continue;
                                                    }

                                                    // Unmatched parts-list records end here.
                                                    continue;
                                                }

                                                if (comp.objecttype == FTObject.ObjectType.DIAGRAM)
                                                {
                                                    if (s_arr[2].StartsWith("COLOR") && s_arr[3].Equals("I"))
                                                    {
                                                        try
                                                        {
                                                            // When the fill color is already set, it follows the
                                                            // outline color, both in the diagram and in its
                                                            // outline object.
                                                            comp.GraphProps.diagram.color = VXColorToColor(int.Parse(s_arr[4]));
                                                            if (!FTCompare.IsEmpty(comp.GraphProps.diagram.fill_color))
                                                            {
                                                                comp.GraphProps.diagram.fill_color = comp.GraphProps.diagram.color;
                                                                comp.GraphProps.Layers[0].graphics_objects[0].fill_color = comp.GraphProps.diagram.fill_color;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("filled") && s_arr[3].Equals("B"))
                                                    {
                                                        // The value is not inspected: any B-typed filled
                                                        // record fills with the current color.
                                                        comp.GraphProps.diagram.fill_color = comp.GraphProps.diagram.color;
                                                        comp.GraphProps.Layers[0].graphics_objects[0].fill_color = comp.GraphProps.diagram.fill_color;
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("THICKNESS") && s_arr[3].Equals("I"))
                                                    {
                                                        try
                                                        {
                                                            // The first THICKNESS wins; a second one for the
                                                            // same diagram makes Add throw, which is ignored.
                                                            diag_thickness.Add(comp.GraphProps.diagram, int.Parse(s_arr[4]));
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_out_file") && s_arr[3].Equals("S"))
                                                    {
                                                        comp.GraphProps.diagram.diag_file = s_arr[4];
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_scroll_mode") && s_arr[3].Equals("B"))
                                                    {
                                                        comp.GraphProps.diagram.scroll_mode = s_arr[4].Equals("T");
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_do_skip") && s_arr[3].Equals("B"))
                                                    {
                                                        comp.GraphProps.diagram.skip_steady_state = s_arr[4].Equals("T");
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_scroll_range") && s_arr[3].Equals("F"))
                                                    {
                                                        try
                                                        {
                                                            comp.GraphProps.diagram.scroll_range = double.Parse(s_arr[4]);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_start") && s_arr[3].Equals("F"))
                                                    {
                                                        try
                                                        {
                                                            comp.GraphProps.diagram.start = double.Parse(s_arr[4]);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_out_step") && s_arr[3].Equals("F"))
                                                    {
                                                        try
                                                        {
                                                            comp.GraphProps.diagram.out_step = double.Parse(s_arr[4]);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("diag_end") && s_arr[3].Equals("F"))
                                                    {
                                                        try
                                                        {
                                                            comp.GraphProps.diagram.end = double.Parse(s_arr[4]);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        continue;
                                                    }
                                                    if (s_arr[2].StartsWith("COLUMNS") && s_arr[3].Equals("I"))
                                                    {
                                                        try
                                                        {
                                                            int val = int.Parse(s_arr[4]);

                                                            // Bits: 1 horizontal baselines, 2 grid, 4 vertical
                                                            // baselines; 5 turns on both baselines without grid.
                                                            comp.GraphProps.diagram.hori_bl = ((val & 1) == 1);
                                                            comp.GraphProps.diagram.grid = ((val & 2) == 2);
                                                            comp.GraphProps.diagram.ver_bl = ((val & 4) == 4);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        continue;
                                                    }
                                                }
                                                // Component records that no handler matched stop
                                                // here, including those for objects of type NA.
                                                continue;
                                            }

                                            // Connector attributes. Later records overwrite
                                            // earlier port types, so the last of R_H, ex_type and
                                            // closed wins.
                                            if (con != null)
                                            {
                                                if (s_arr[2] == "R_H" && s_arr[3] == "F") //pneu_component
                                                {
                                                    // Any R_H value other than "0" closes the port.
                                                    if (s_arr[4] != "0")
                                                        con.port_type = FTConnector.PortType.Closed;
                                                }
                                                else if (s_arr[2] == "ex_type" && s_arr[3] == "S")
                                                {
                                                    // EX1 to EX4 select blind plug, closed, exhaust and
                                                    // silencer ports; other codes leave the port type as
                                                    // it is.
                                                    string attr_value = s_arr[4];
                                                    if (attr_value == "EX1") //pneu_component
                                                        con.port_type = FTConnector.PortType.BlindPlug;
                                                    else if (attr_value == "EX2")
                                                        con.port_type = FTConnector.PortType.Closed;
                                                    else if (attr_value == "EX3")
                                                        con.port_type = FTConnector.PortType.Exhaust;
                                                    else if (attr_value == "EX4")
                                                        con.port_type = FTConnector.PortType.Silencer;
                                                }
                                                else if (s_arr[2] == "closed" && s_arr[3] == "B")
                                                {
                                                    if (s_arr[4] == "T")
                                                        con.port_type = FTConnector.PortType.BlindPlug;
                                                }
                                                else if (s_arr[2] == "displayP" && s_arr[3] == "B")
                                                {
                                                    if (s_arr[4] == "T")
                                                        con.show_p = true;
                                                }
                                                else if (s_arr[2] == "displayQ" && s_arr[3] == "B")
                                                {
                                                    if (s_arr[4] == "T")
                                                        con.show_q = true;
                                                }
                                                else if (s_arr[2] == "displayU" && s_arr[3] == "B")
                                                {
                                                    if (s_arr[4] == "T")
                                                        con.show_u = true;
                                                }
                                                else if (s_arr[2] == "displayI" && s_arr[3] == "B")
                                                {
                                                    if (s_arr[4] == "T")
                                                        con.show_i = true;
                                                }
                                                else if (s_arr[2] == "displayDS" && s_arr[3] == "B")
                                                {
                                                    if (s_arr[4] == "T")
                                                        con.show_v = true;
                                                }
                                                else if (s_arr[2] == "label" && s_arr[3] == "S")
                                                {

                                                    // "_" stands for an empty value.
                                                    string attr_value = s_arr[4] != "_" ? s_arr[4] : "";

                                                    // Label connectors show their label as designation
                                                    // and leave the label field empty; other connectors
                                                    // store it as label.
                                                    switch (con.connector_type)
                                                    {
                                                        case FTObject.ConnectorType.ElectricLabel:
                                                        case FTObject.ConnectorType.MechanicalLabel:
                                                        case FTObject.ConnectorType.DigitalLabel:
                                                        case FTObject.ConnectorType.PropElectricLabel:
                                                            con.designation = attr_value;
                                                            continue;
                                                    }

                                                    con.label = attr_value;
                                                }
                                                else if (s_arr[2] == "description" && s_arr[3] == "S")
                                                {
                                                    string attr_value = s_arr[4] != "_" ? s_arr[4] : "";
                                                    con.designation = attr_value;
                                                }
                                                else if (s_arr[2] == "state" && s_arr[3] == "I" && int.Parse(s_arr[4]) == 4)
                                                {
                                                    // State 4 hides the connector; a non-numeric state
                                                    // throws and ends the load with null.
                                                    con.GraphProps.visible = false;
                                                }
                                                // Connector records end here; S records with neither
                                                // comp nor con fall through and do nothing.
                                                continue;
                                            }
                                        } // handling attributes
                                        else if (s_arr[1] == "G" && s_arr.Length >= 1)
                                        {
                                            if (comp != null)
                                            {
                                                // Group member by object index; indices out of range
                                                // are ignored, but an index naming a connector fails
                                                // the cast and ends the load with null.
                                                int idx = int.Parse(s_arr[2]);
                                                if (idx >= 0 && idx < objects_ctr)
                                                {
                                                    if (comp.group == null) comp.group = new FTCircuit.circuit_hashtable<FTComponent>();
                                                    comp.group.Add((FTComponent)objects[idx]);
                                                }
                                            }
                                        }
                                        else if (s_arr[1] == "D" && s_arr.Length >= 1)
                                        {
                                            if (comp != null)
                                            {
                                                // D links the component to a standard macro root
                                                // given by object index: it becomes one of the
                                                // root's insiders and gets location 1. Indices
                                                // naming other objects are ignored.
                                                int idx = int.Parse(s_arr[2]);
                                                if (idx >= 0 && idx < objects_ctr)
                                                    if (objects[idx] is FTComponent && ((FTComponent)objects[idx])._standard_macro)
                                                    {
                                                        comp._system_macro_root_elem = (FTComponent)objects[idx];
                                                        comp.model.Set("location", 1);
                                                        if (comp._system_macro_root_elem._insiders == null)
                                                            comp._system_macro_root_elem._insiders = new List<FTComponent>();

                                                        comp._system_macro_root_elem._insiders.Add(comp);
                                                    }
                                            }
                                        }
                                        else if (s_arr[1] == "A" && s_arr.Length >= 1)
                                        {
                                            if (comp != null)
                                            {
                                                // User attributes come as pairs of A records: the
                                                // first creates an attribute with that name and an
                                                // empty value, the second fills the value. " A
                                                // Color" then " A red" gives Color = red; an empty
                                                // second record removes the attribute. Substring(3)
                                                // drops the " A " prefix.
                                                if (comp.objecttype != FTObject.ObjectType.PART_LIST)
                                                {
                                                    //user defined attribute
                                                    if (comp.UserAttributes == null)
                                                        comp.UserAttributes = new List<FTComponent.ComponentAttribute>(8);

                                                    FTComponent.ComponentAttribute attr = null;
                                                    if (comp.UserAttributes.Count > 0)
                                                        attr = comp.UserAttributes[comp.UserAttributes.Count - 1];

                                                    if (attr != null && attr.value.Length < 1)
                                                    {
                                                        attr.value = s.Substring(3);
                                                        if (attr.value.Length >= 1)
                                                            continue;

                                                        comp.UserAttributes.Remove(attr);
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        FTComponent.ComponentAttribute a = new FTComponent.ComponentAttribute(s.Substring(3), "", "");
                                                        comp.UserAttributes.Add(a);
                                                    }
                                                }
                                                else if (s.Length > 3)
                                                {
                                                    // Parts-list columns also come in pairs: a name
                                                    // record, then a number; only a non-negative number
                                                    // selects the column.
                                                    if (c_attrname == null)
                                                    {
                                                        c_attrname = s.Substring(3);
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            int res = int.Parse(s.Substring(3));
                                                            if (res >= 0)
                                                            {
                                                                // The first selected column seeds the list with item
                                                                // ID (unless no_item_num was set), designation,
                                                                // description and part number, and switches the
                                                                // table to show selected attributes only.
                                                                if (parts_list_options.sel_attribs == null)
                                                                {
                                                                    parts_list_options.sel_attribs = new List<string>(8);
                                                                    if (!parts_list_simple)
                                                                        parts_list_options.sel_attribs.Add(FTConst.PART_LIST_ITEM_ID);

                                                                    parts_list_options.sel_attribs.Add(FTConst.PART_LIST_DESIGNATION);
                                                                    parts_list_options.sel_attribs.Add(FTConst.PART_LIST_DESCRIPTION);
                                                                    parts_list_options.sel_attribs.Add(FTConst.PART_LIST_PART_NR);
                                                                    parts_list_options.table_selection = FTCircuit.FTPartsListOptions.TableSelection.ListSelectedAttribs;
                                                                }

                                                                // Names known to VX2_TransAttr are stored
                                                                // translated; a name already in the list is not
                                                                // added twice.
                                                                string attr_name = VX2_TransAttr(c_attrname);
                                                                if (attr_name != null) c_attrname = attr_name;

                                                                if (!parts_list_options.sel_attribs.Contains(c_attrname))
                                                                    parts_list_options.sel_attribs.Add(c_attrname);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // The pair is reset even when the number did not
                                                        // parse, so the next record is read as a name again.
                                                        c_attrname = null;
                                                    }
                                                }
                                            }
                                        }
                                        else if (s_arr[1] == "C" && s_arr.Length >= 1)
                                        {
                                            //title description like "Resistor 1"
                                            try
                                            {
                                                // Caption texts of at most one line become the
                                                // designation label of the object at the given
                                                // index, showing its designation instead of literal
                                                // text. A text without a text box throws, which the
                                                // local catch ignores.
                                                if (comp != null && comp.GraphProps.text_box.text.Length < 2)
                                                {
                                                    int parent_idx = int.Parse(s_arr[2]);
                                                    if (parent_idx >= 0 && parent_idx < objects_ctr)
                                                    {
                                                        FTComponent objparent = (FTComponent)objects[parent_idx];
                                                        comp.label_owner = objparent;
                                                        objparent.label_component = comp;
                                                        comp.GraphProps.text_box.use_name = true;
                                                        comp.GraphProps.text_box.comp_attrs = new string[] { objparent.designation + "." + FTConst.PART_LIST_DESIGNATION };
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        else if (s_arr[1] == "F")
                                        {
                                            if (comp != null && comp.objecttype != FTObject.ObjectType.TriConnector && func != null && s_arr[2].StartsWith("con_descr") && s_arr[3].Substring(1) == "_offset" && s_arr[4] == "I")
                                            {
                                                int number = 0;
                                                if (int.TryParse(s_arr[2].Substring("con_descr".Length), out number))
                                                {
                                                    if (number > 0)
                                                    {
                                                        int factor = 0;
                                                        if (int.TryParse(s_arr[5], out factor))
                                                        {
                                                            // Values of magnitude 50 or more are scaled by 1024
                                                            // with integer division: 2048 becomes 2, 40 stays
                                                            // 40.
                                                            if (Math.Abs(factor) >= 50) factor /= 1024;

                                                            bool pvwpv_hack = false;
                                                            // On PVWPV_DXF symbols, con_descr10 stands for the
                                                            // fifth connector and replaces any offset already
                                                            // stored for it.
                                                            if (number == 10 && comp._relative_descr == "PVWPV_DXF")
                                                            {
                                                                pvwpv_hack = true;
                                                                number = 5;
                                                            }

                                                            // N picks the connector ident from the class's ident
                                                            // list at N-1; the key is "componentID.ident",
                                                            // matching the keys AddGateOffset builds from gate
                                                            // mappings.
                                                            string ident = func.GetListEntry("ident", number - 1);
                                                            if (!String.IsNullOrEmpty(ident))
                                                            {
                                                                string key = comp.ID.ToString() + "." + ident;

                                                                if (pvwpv_hack && s_arr[3][0] == 'x' && dx_list.ContainsKey(key))
                                                                    dx_list.Remove(key);
                                                                else if (pvwpv_hack && s_arr[3][0] == 'y' && dy_list.ContainsKey(key))
                                                                    dy_list.Remove(key);

                                                                // Apart from the PVWPV_DXF case, the first offset
                                                                // stored for a key wins.
                                                                if (s_arr[3][0] == 'x')
                                                                {
                                                                    if (!dx_list.ContainsKey(key))
                                                                        dx_list.Add(key, factor);
                                                                }
                                                                else if (s_arr[3][0] == 'y')
                                                                {
                                                                    if (!dy_list.ContainsKey(key))
                                                                        dy_list.Add(key, factor);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    } // object attributes
                                    else if (s_arr.Length > 8 && s_arr[1].StartsWith("O"))
                                    {
                                        //Individual object properties
                                        int objectIdx = int.Parse(s_arr[1].Substring(1));

                                        // Object record: class name, O plus index, the two corner
                                        // points scaled by 1024, then rotation. The class name
                                        // picks the object type; the checks run in order, so
                                        // Triconnection (after the first character) is matched
                                        // before any name containing Connection, and unmatched
                                        // names become components.
                                        FTObject.ObjectType objecttype = FTObject.ObjectType.NA;
                                        if (s_arr[0].Substring(1).StartsWith("Triconnection"))
                                            objecttype = FTObject.ObjectType.TriConnector;
                                        else if (s_arr[0].Contains("Connection"))
                                            objecttype = FTObject.ObjectType.Connector;
                                        else if (s_arr[0] == "group")
                                            objecttype = FTObject.ObjectType.Group;
                                        else if (s_arr[0].StartsWith("TEXT") || s_arr[0].StartsWith("text"))
                                            objecttype = FTObject.ObjectType.Text;
                                        else if (s_arr[0].StartsWith("CAD_RECT"))
                                            objecttype = FTObject.ObjectType.CAD_RECT;
                                        else if (s_arr[0].StartsWith("CAD_ELLIPSE"))
                                            objecttype = FTObject.ObjectType.CAD_ELLIPSE;
                                        else if (s_arr[0].StartsWith("PART_LIST"))
                                            objecttype = FTObject.ObjectType.PART_LIST;
                                        else if (s_arr[0].StartsWith("BITMAP"))
                                            objecttype = FTObject.ObjectType.Bitmap;
                                        else if (s_arr[0].StartsWith("RTF_TEXT"))
                                            objecttype = FTObject.ObjectType.Text;
                                        else if (s_arr[0].StartsWith("DIAGRAM"))
                                            objecttype = FTObject.ObjectType.DIAGRAM;
                                        else
                                            objecttype = FTObject.ObjectType.Component;

                                        // Grows the index table by doubling before storing, so
                                        // indices stay equal to file order.
                                        if (objects_ctr >= objects.Length)
                                        {
                                            FTObject[] objects_new = new FTObject[objects.Length * 2];
                                            objects.CopyTo(objects_new, 0);
                                            objects = objects_new;
                                        }

                                        if (objecttype == FTObject.ObjectType.Connector)
                                        {
                                            // Connector type by exact class name; the U-prefixed
                                            // label classes all map to label types, and unknown
                                            // names give NA.
                                            FTObject.ConnectorType cType = FTObject.ConnectorType.NA;
                                            if (s_arr[0] == "PConnection")
                                                cType = FTObject.ConnectorType.Pneumatic;
                                            if (s_arr[0] == "HConnection")
                                                cType = FTObject.ConnectorType.Hydraulic;
                                            if (s_arr[0] == "EConnection")
                                                cType = FTObject.ConnectorType.Electric;
                                            if (s_arr[0] == "DConnection")
                                                cType = FTObject.ConnectorType.Digital;
                                            if (s_arr[0] == "GConnection")
                                                cType = FTObject.ConnectorType.Grafcet;

                                            if (s_arr[0] == "UEConnection") //independent electric label
                                                cType = FTObject.ConnectorType.ElectricLabel;
                                            if (s_arr[0] == "UMConnection") //independent mechanical label
                                                cType = FTObject.ConnectorType.MechanicalLabel;
                                            if (s_arr[0] == "UPEConnection")
                                                cType = FTObject.ConnectorType.ElectricLabel;
                                            if (s_arr[0] == "UPAConnection")
                                                cType = FTObject.ConnectorType.ElectricLabel;

                                            // A connector becomes the current target; comp and
                                            // func are cleared so following attributes go to it.
                                            FTConnector connector = new FTConnector(cType);
                                            connector._relative_descr = s_arr[0];
                                            comp = null;
                                            func = null;

                                            con = connector;
                                            // Corners are in 1/1024 units and the extent is the
                                            // second corner minus the first: corners 10240,10240
                                            // and 20480,30720 give position (10,10) and extent
                                            // (10,20).
                                            connector.GraphProps.position = new PointD(long.Parse(s_arr[2]) / 1024f, long.Parse(s_arr[3]) / 1024f);
                                            connector.GraphProps.extent = new SizeD(long.Parse(s_arr[4]) / 1024f, long.Parse(s_arr[5]) / 1024f) - new SizeD(connector.GraphProps.position);

                                            // Connectors are only stored in the index table; the
                                            // simulation gate records attach them to components
                                            // later.
                                            objects[objects_ctr++] = connector;

                                            continue;
                                        }

                                        // Components take their model from the class registered
                                        // for the symbol name, if any, and a description from the
                                        // program-language display name, else the title name, else
                                        // the class description.
                                        FTComponent circ_elem = new FTComponent(objecttype);
                                        circ_elem._relative_descr = s_arr[0];
                                        func = Kb.GetMathObjectBySymbol(circ_elem._relative_descr);
                                        if (func != null)
                                        {
                                            circ_elem.model.MoName = func.mo_name;
                                            circ_elem.model.Parameter = func.CopyParamList();

                                            // Locked components switch use_F_const off.
                                            if (circ_elem.locked_appearance || circ_elem.locked_size)
                                                circ_elem.model.Set("use_F_const", false);

                                            if (func.display_names.ContainsKey(SharedResources.language_program))
                                                circ_elem.DKI.description = func.display_names[SharedResources.language_program];
                                            else if (func.display_names.ContainsKey("title"))
                                            {
                                                string s1 = func.display_names["title"];
                                                if (s1 != null)
                                                    circ_elem.DKI.description = SharedResources.TransProg(s1);
                                            }
                                            else if (!string.IsNullOrEmpty(func.description))
                                                circ_elem.DKI.description = SharedResources.TransProg(func.description);
                                        }

                                        // The new component is the current target, and the
                                        // four-port valve values start unread again.
                                        circuit_components.Add(circ_elem);
                                        con = null;
                                        comp = circ_elem;
                                        pv_a = pv_b = pv_spring_left = pv_spring_right = -1;

                                        circ_elem.GraphProps.rotation = double.Parse(s_arr[6]);
                                        circ_elem.GraphProps.origin = new PointD(long.Parse(s_arr[2]) / 1024f, long.Parse(s_arr[3]) / 1024f);
                                        circ_elem.GraphProps.extent = new SizeD(long.Parse(s_arr[4]) / 1024f, long.Parse(s_arr[5]) / 1024f) - new SizeD(circ_elem.GraphProps.origin);

                                        // A zero width or height becomes 0.5, so later halving and
                                        // drawing always get a non-empty box.
                                        if (FTCompare.DoubleZero(circ_elem.GraphProps.extent.Width)) circ_elem.GraphProps.extent.Width = 0.5;
                                        if (FTCompare.DoubleZero(circ_elem.GraphProps.extent.Height)) circ_elem.GraphProps.extent.Height = 0.5;


                                        //Swap width and height and adjust origin/offset accordingly
                                        if (FTCompare.DoubleEquals(circ_elem.GraphProps.rotation, 90f) || FTCompare.DoubleEquals(circ_elem.GraphProps.rotation, 270f))
                                        {
                                            double x = circ_elem.GraphProps.origin.X + circ_elem.GraphProps.extent.Width / 2;
                                            double y = circ_elem.GraphProps.origin.Y + circ_elem.GraphProps.extent.Height / 2;
                                            double w = circ_elem.GraphProps.extent.Width;
                                            circ_elem.GraphProps.extent.Width = circ_elem.GraphProps.extent.Height;
                                            circ_elem.GraphProps.extent.Height = w;
                                            circ_elem.GraphProps.origin.X = x - circ_elem.GraphProps.extent.Width / 2;
                                            circ_elem.GraphProps.origin.Y = y - circ_elem.GraphProps.extent.Height / 2;
                                        }

                                        // Cross-reference symbols are wrapped in a group of three:
                                        // the symbol, a text for REF_TEXT, and a grey text for the
                                        // label. The label and REF_TEXT handlers rely on this
                                        // order, reading group members 2 and 1.
                                        if (circ_elem._relative_descr == "REF1" || circ_elem._relative_descr == "REF2")
                                        {
                                            FTComponent g1 = new FTComponent(FTObject.ObjectType.Group);
                                            g1.is_group = true;
                                            g1.group = new FTCircuit.circuit_hashtable<FTComponent>(3, 1.0);
                                            g1.group.Add(circ_elem);
                                            circ_elem.GroupParent = g1;
                                            g1.GraphProps.extent = circ_elem.GraphProps.extent;
                                            g1.GraphProps.origin = circ_elem.GraphProps.origin;
                                            g1.is_cross_reference_object = true;

                                            FTComponent t2 = new FTComponent(FTObject.ObjectType.Text);

                                            t2.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
                                            t2.GraphProps.text_box.text = new string[] { "" };
                                            t2.GraphProps.text_box.use_name = false;
                                            t2.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Center;
                                            t2.GraphProps.text_box.VerticalAlignment = FTComponent.ComponentGraphics.VerticalAlignment.Bottom;
                                            // Height 7, centred horizontally and aligned to the
                                            // bottom, starting empty until attributes fill it.
                                            t2.GraphProps.text_box.height = 7;

                                            g1.group.Add(t2);
                                            t2.GroupParent = g1;

                                            t2.GraphProps.extent = circ_elem.GraphProps.extent;
                                            // Each text takes the symbol's width and half its
                                            // height; the first is moved 5 down, the second down
                                            // by that half height.
                                            t2.GraphProps.extent.Height = t2.GraphProps.extent.Height / 2;
                                            t2.GraphProps.origin = circ_elem.GraphProps.origin;
                                            t2.GraphProps.origin.Y += 5;

                                            circuit_components.Add(t2);

                                            FTComponent t3 = new FTComponent(FTObject.ObjectType.Text);

                                            t3.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
                                            t3.GraphProps.text_box.text = new string[] { "" };
                                            t3.GraphProps.text_box.use_name = false;
                                            t3.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Center;
                                            t3.GraphProps.text_box.VerticalAlignment = FTComponent.ComponentGraphics.VerticalAlignment.Bottom;
                                            t3.GraphProps.text_box.height = 7;
                                            t3.GraphProps.text_box.color = Color.DarkGray;

                                            g1.group.Add(t3);
                                            t3.GroupParent = g1;

                                            t3.GraphProps.extent = circ_elem.GraphProps.extent;
                                            t3.GraphProps.extent.Height = t3.GraphProps.extent.Height / 2;
                                            t3.GraphProps.origin = circ_elem.GraphProps.origin;
                                            t3.GraphProps.origin.Y += t2.GraphProps.extent.Height;

                                            circuit_components.Add(t3);

                                            // The group itself is added after its members.
                                            circuit_components.Add(g1);
                                        }

                                        // Only the symbol takes an index in the object table; the
                                        // generated texts and group do not, so file indices stay
                                        // aligned.
                                        objects[objects_ctr++] = circ_elem;

                                        // Rectangle outline centred on the component's local
                                        // origin, black with no fill; COLOR, Style and filled
                                        // records edit it later.
                                        if (objecttype == FTObject.ObjectType.CAD_RECT)
                                        {
                                            double d1 = -comp.GraphProps.extent.Width / 2;
                                            double d2 = -comp.GraphProps.extent.Height / 2;
                                            sym_objects[0] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            sym_objects[0].SetRect(new PointD(d1, d2), comp.GraphProps.extent, standard_line_width, Color.Black, Color.Transparent, Color.Transparent, LineStyle.STY_STDLINE, FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject.GratientDirection.None);
                                            comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                        }
                                        else if (objecttype == FTObject.ObjectType.CAD_ELLIPSE)
                                        {
                                            double radius_x = comp.GraphProps.extent.Width / 2;
                                            double radius_y = comp.GraphProps.extent.Height / 2;
                                            sym_objects[0] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            // Equal radii give a circle, otherwise an ellipse,
                                            // both centred at the local origin.
                                            if (FTCompare.DoubleEquals(radius_x, radius_y))
                                                sym_objects[0].SetCircle(new PointD(0, 0), radius_x, standard_line_width, Color.Black, Color.Transparent, LineStyle.STY_STDLINE, true);
                                            else
                                                sym_objects[0].SetEllipse(new PointD(0, 0), radius_x, radius_y, 0, standard_line_width, Color.Black, Color.Transparent, LineStyle.STY_STDLINE, true);
                                            comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);
                                        }

                                        if (objecttype == FTObject.ObjectType.Bitmap)
                                        {
                                            // Bitmaps start in the foreground; a BACKGROUND
                                            // attribute may move them back.
                                            comp.GraphProps.zlocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                                        }

                                        if (objecttype == FTObject.ObjectType.DIAGRAM)
                                        {
                                            // Diagrams drop rotation: for 90 and 270 degrees the
                                            // box is swapped around its centre, then rotation and
                                            // scale are reset, so the diagram is always drawn
                                            // upright.
                                            if (FTCompare.DoubleEquals(comp.GraphProps.rotation, 90f) || FTCompare.DoubleEquals(comp.GraphProps.rotation, 270f))
                                            {
                                                double w = comp.GraphProps.extent.Width;
                                                double h = comp.GraphProps.extent.Height;
                                                double nx = comp.GraphProps.origin.X + w / 2 - h / 2;
                                                double ny = comp.GraphProps.origin.Y + h / 2 - w / 2;
                                                comp.GraphProps.extent.Width = h;
                                                comp.GraphProps.extent.Height = w;
                                                comp.GraphProps.origin = new PointD(nx, ny);
                                            }

                                            comp.GraphProps.rotation = 0;
                                            comp.GraphProps.m_x_scale = comp.GraphProps.m_y_scale = 1;

                                            //outline
                                            double d1 = -comp.GraphProps.extent.Width / 2;
                                            double d2 = -comp.GraphProps.extent.Height / 2;
                                            sym_objects[0] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            sym_objects[0].SetRect(new PointD(d1, d2), comp.GraphProps.extent, standard_line_width, Color.Black, Color.Transparent, Color.Transparent, LineStyle.STY_STDLINE, FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject.GratientDirection.None);
                                            comp.GraphProps.SetGraphicsObjects(sym_objects, 0, 1);

                                            // A fresh diagram receives the following diagram
                                            // attributes and DG columns.
                                            comp.GraphProps.diagram = new FTCircuit.FTDiagram();
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        // L records add a segment to the current connector's line,
                                        // in 1/1024 units. The start is moved by -5 and the end by
                                        // +5 in both axes, so "L 10240 10240 20480 10240" gives
                                        // (5,5) to (25,15).
                                        if (s_arr[0] == "L" && con != null)
                                        {
                                            if (con.line == null)
                                            {
                                                con.line = new FTLine(false, false);
                                                con.line.connector = con;
                                                con.line.GraphProps.thickness = standard_line_width;
                                            }

                                            double d1 = double.Parse(s_arr[1]) / 1024.0 - 5;
                                            double d2 = double.Parse(s_arr[2]) / 1024.0 - 5;
                                            double d3 = double.Parse(s_arr[3]) / 1024.0 + 5;
                                            double d4 = double.Parse(s_arr[4]) / 1024.0 + 5;

                                            // Only the first segment contributes its start point;
                                            // later segments only add their end.
                                            if (con.line.GraphProps.point == null)
                                            {
                                                con.line.GraphProps.point = new List<PointD>();
                                                con.line.GraphProps.point.Add(new PointD(d1, d2));
                                            }

                                            // An end equal to the last point adds nothing.
                                            if (con.line.GraphProps.point[con.line.GraphProps.point.Count - 1].X == d3 && con.line.GraphProps.point[con.line.GraphProps.point.Count - 1].Y == d4)
                                            {
                                                //points equal...
                                            }
                                            else //points unequal
                                            {
                                                // Collinear merging: if the last two points and the
                                                // new end lie on one vertical or horizontal line
                                                // moving the same way, the middle point is dropped.
                                                // Points (0,0),(0,10) plus (0,20) give (0,0),(0,20).
                                                if (con.line.GraphProps.point.Count >= 2) //preposition: N points for a horizontal or a vertical separate section
                                                {
                                                    bool removeLast = false;
                                                    int last_idx = con.line.GraphProps.point.Count;
                                                    PointD pt_end = con.line.Point(last_idx - 1);
                                                    PointD pt_mid = con.line.Point(last_idx - 2);
                                                    if (pt_mid.X == d3 && pt_end.X == d3 && pt_mid.Y < pt_end.Y && pt_end.Y < d4) //vertical, increasing
                                                        removeLast = true;
                                                    if (pt_mid.X == d3 && pt_end.X == d3 && pt_mid.Y > pt_end.Y && pt_end.Y > d4) //vertical, decreasing
                                                        removeLast = true;
                                                    if (pt_mid.Y == d4 && pt_end.Y == d4 && pt_mid.X < pt_end.X && pt_end.X < d3) //horizontal, increasing
                                                        removeLast = true;
                                                    if (pt_mid.Y == d4 && pt_end.Y == d4 && pt_mid.X > pt_end.X && pt_end.X > d3) //horizontal, decreasing
                                                        removeLast = true;

                                                    if (removeLast)
                                                        con.line.GraphProps.point.RemoveAt(last_idx - 1);
                                                }

                                                con.line.GraphProps.point.Add(new PointD(d3, d4));
                                            }

                                            // A line with a single point gets it duplicated, so it
                                            // always has at least two points.
                                            if (con.line.GraphProps.point.Count == 1)
                                                con.line.GraphProps.point.Add(con.line.GraphProps.point[0]);
                                            continue;
                                        }
                                        // DG adds a column to the diagram at the first index, fed
                                        // by the object at the second. Up to four entries take
                                        // color and active flag from token pairs starting at index
                                        // 4; entries without tokens are black and only the first
                                        // is active. Any failure drops the column.
                                        if (s_arr[0] == "DG")
                                        {
                                            try
                                            {
                                                FTComponent d_comp = (FTComponent)(objects[int.Parse(s_arr[1])]);
                                                if (d_comp != null && d_comp.GraphProps.diagram != null)
                                                {
                                                    FTComponent source_comp = (FTComponent)(objects[int.Parse(s_arr[2])]);
                                                    if (source_comp != null)
                                                    {
                                                        FTCircuit.FTDiagram.Column2 col = new FTCircuit.FTDiagram.Column2();
                                                        col.entries = new FTCircuit.FTDiagram.Column2.Entry2[4];
                                                        // The column refers to its source by the source
                                                        // component's ID.
                                                        col.output_file = source_comp.ID;

                                                        for (int i = 0; i < 4; i++)
                                                        {
                                                            col.entries[i] = new FTCircuit.FTDiagram.Column2.Entry2();
                                                            if (s_arr.Length >= i * 2 + 5)
                                                            {
                                                                col.entries[i].color = VXColorToColor(int.Parse(s_arr[i * 2 + 4]));
                                                                col.entries[i].active = (int.Parse(s_arr[i * 2 + 5]) != 0);
                                                            }
                                                            else
                                                            {
                                                                col.entries[i].color = Color.Black;
                                                                col.entries[i].active = i == 0;
                                                            }
                                                            // Each entry takes the diagram's THICKNESS if one
                                                            // was read.
                                                            if (diag_thickness.ContainsKey(d_comp.GraphProps.diagram))
                                                                col.entries[i].thickness = diag_thickness[d_comp.GraphProps.diagram];
                                                        }

                                                        d_comp.GraphProps.diagram.components.Add(col);
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }

                                // Simulation section: gate records attach connectors, CON records
                                // join them, and Style records restyle the last joined line.
                                if (state == BufferState.Simulation)
                                {
                                    // Failures in gate and CON records end the whole load with
                                    // null, unlike most attribute errors.
                                    if (s_arr[0].StartsWith("gate") && s_arr.Length >= 4)
                                    {
                                        try
                                        {
                                            FTComponent up = (FTComponent)objects[int.Parse(s_arr[2])];
                                            FTConnector scon = (FTConnector)objects[int.Parse(s_arr[3])];
                                            // Components without layers get a default one. The
                                            // connector goes to layer 0 unless a class slot named
                                            // PLCtrl or PRCtrl has matrix flags equal to this gate
                                            // keyword, in which case a new layer with that slot
                                            // name receives it.
                                            if (up.GraphProps.Layers.Length < 1)
                                                up.GraphProps.AddLayer("default");

                                            FTComponent.ComponentGraphics.FTGraphicsLayer l = up.GraphProps.Layers[0];

                                            FTKB.KBClass func1 = Kb.GetMathObjectBySymbol(up._relative_descr);
                                            if (func1 != null)
                                            {
                                                string arg0 = "PLCtrl";
                                                if (func1.Slot != null && func1.Slot.ContainsKey(arg0) && func1.Slot[arg0].matrix_flags == s_arr[0])
                                                    l = up.GraphProps.AddLayer(arg0);

                                                arg0 = "PRCtrl";
                                                if (func1.Slot != null && func1.Slot.ContainsKey(arg0) && func1.Slot[arg0].matrix_flags == s_arr[0])
                                                    l = up.GraphProps.AddLayer(arg0);
                                            }

                                            if (l.name == null) l.name = "default";

                                            // Connector positions become relative to the component
                                            // centre, measured to the connector centre: origin
                                            // (100,50) and extent (40,20) have centre (120,60), so
                                            // a connector at (110,55) with extent (10,10) ends at
                                            // (-5,0).
                                            scon.GraphProps.position.X -= up.GraphProps.origin.X + up.GraphProps.extent.Width / 2 - scon.GraphProps.extent.Width / 2;
                                            scon.GraphProps.position.Y -= up.GraphProps.origin.Y + up.GraphProps.extent.Height / 2 - scon.GraphProps.extent.Height / 2;
                                            up.AddConnector(l, scon);

                                            if (func1 != null)
                                            {
                                                // The nth connector attached takes the nth ident of
                                                // the class.
                                                string connector_ident = func1.GetListEntry("ident", up.ConnectorCount - 1);
                                                if (connector_ident != null)
                                                    scon.ident = connector_ident;
                                            }

                                            // For rotated components the position is rotated by
                                            // 360 minus the rotation, undoing it so the connector
                                            // is stored in unrotated component coordinates; as
                                            // used here the first argument of rotate_point selects
                                            // X (1) or Y (0).
                                            if (!FTCompare.DoubleEquals(up.GraphProps.rotation, 0f))
                                            {
                                                double c_x = scon.GraphProps.position.X;
                                                double c_y = scon.GraphProps.position.Y;
                                                scon.GraphProps.position.X = FTObject.rotate_point(1, 360 - up.GraphProps.rotation, c_x, c_y);
                                                scon.GraphProps.position.Y = FTObject.rotate_point(0, 360 - up.GraphProps.rotation, c_x, c_y);
                                            }
                                        }
                                        catch
                                        {
                                            return null;
                                        }
                                        continue;
                                    }
                                    else if (s_arr[0] == "CON" && s_arr.Length >= 4)
                                    {
                                        try
                                        {
                                            FTConnector from = (FTConnector)objects[int.Parse(s_arr[2])];
                                            FTConnector to = (FTConnector)objects[int.Parse(s_arr[3])];

                                            // CON joins two connectors both ways; the line, taken
                                            // from whichever side has one, receives a following
                                            // Style record.
                                            from.connection = to;
                                            to.connection = from;

                                            line = from.line != null ? from.line : to.line;
                                        }
                                        catch
                                        {
                                            return null;
                                        }
                                        continue;
                                    }
                                    else if (s[0] == ' ' && line != null && s_arr[1] == "S" && s_arr.Length >= 5)
                                    {
                                        if (s_arr[2] == "Style" && s_arr[3].Equals("I"))
                                        {
                                            try
                                            {
                                                line.GraphProps.style = (LineStyle)(int.Parse(s_arr[4]));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                else if (state == BufferState.Symbols)
                                {
                                    if (s_arr[0].Length > 0) //SYM or group
                                    {
                                        DXFMapping dxf_cmd;
                                        // Only the first character is checked for a digit; records
                                        // starting with a digit are primitive command codes, all
                                        // others get code 0.
                                        if (s_arr[0].IndexOfAny("0123456789".ToCharArray(), 0, 1) >= 0)
                                            dxf_cmd = (DXFMapping)(int.Parse(s_arr[0]));
                                        else
                                            dxf_cmd = 0;

                                        // SYM n closes the previous block, storing its primitives
                                        // in the layer "default" plus color_idx, and starts one
                                        // for the component at symbol index n. The main table is
                                        // tried first, then extra tables 1 to 17; table k sets
                                        // color_idx to k-1, so table 3 gives default2 while the
                                        // main table and table 1 both give default0.
                                        if (s_arr.Length == 2 && s_arr[0] == "SYM")
                                        {
                                            if (comp != null)
                                                comp.GraphProps.SetGraphicsObjects(sym_objects, "default" + color_idx.ToString(), next_section);

                                            next_section = 0;
                                            color_idx = 0;

                                            int dxf_dest = int.Parse(s_arr[1]);
                                            comp = (dxf_dest < dxf_prim_list.Length) ? dxf_prim_list[dxf_dest] : null;

                                            if (comp == null)
                                            {
                                                for (int i = 1; i < 18; i++)
                                                {
                                                    if (addtional_prim_list[i] == null)
                                                        continue;

                                                    if (dxf_dest >= addtional_prim_list[i].Length)
                                                        continue;

                                                    comp = addtional_prim_list[i][dxf_dest];
                                                    if (comp == null) continue;

                                                    color_idx = i - 1;
                                                    break;
                                                }
                                            }

                                            // No mapped component shows a message and leaves comp
                                            // null.
                                            if (comp == null)
                                                MessageBox.Show("dxf_mapping");
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_LINE && s_arr.Length >= 4)
                                        {
                                            // Primitive coordinates are in 1/1024 units and
                                            // shifted by half the extent, so they become relative
                                            // to the component centre; plain lines are rounded to
                                            // three decimals and drawn black at standard width.
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;

                                            PointD point1 = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            PointD point2 = new PointD(long.Parse(s_arr[3]) / 1024f - width, long.Parse(s_arr[4]) / 1024f - height);

                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            sym_objects[next_section++].AddLine(point1.Round(3), point2.Round(3), standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_EXTLINE && s_arr.Length >= 8)
                                        {
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;

                                            PointD point1 = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            PointD point2 = new PointD(long.Parse(s_arr[3]) / 1024f - width, long.Parse(s_arr[4]) / 1024f - height);
                                            double thick = double.Parse(s_arr[5]);
                                            // Thickness below the minimum pen width uses the
                                            // standard width, and values of 1024 or more are
                                            // scaled down by 1024. Dashed lines shorter than 18
                                            // are drawn dotted.
                                            if (thick < SharedResources.min_pen_width) thick = standard_line_width;
                                            if (thick >= 1024) thick /= 1024;

                                            int color = int.Parse(s_arr[6]);
                                            LineStyle style = (LineStyle)int.Parse(s_arr[7]);
                                            if (style == LineStyle.STY_DASH && FTCompare.distance(point1, point2) < 18)
                                                style = LineStyle.STY_DOT;

                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            sym_objects[next_section++].AddLine(point1, point2, thick, VXColorToColor(color), style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_SOLID && s_arr.Length >= 9)
                                        {
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;
                                            PointD point1 = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            PointD point2 = new PointD(long.Parse(s_arr[3]) / 1024f - width, long.Parse(s_arr[4]) / 1024f - height);
                                            PointD point3 = new PointD(long.Parse(s_arr[5]) / 1024f - width, long.Parse(s_arr[6]) / 1024f - height);
                                            PointD point4 = new PointD(long.Parse(s_arr[7]) / 1024f - width, long.Parse(s_arr[8]) / 1024f - height);

                                            Color d_color = Color.Black;
                                            if (s_arr.Length >= 10)
                                                d_color = VXColorToColor(int.Parse(s_arr[9]));

                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            // Solids are filled polygons in one color; equal third
                                            // and fourth corners make a triangle.
                                            if (FTCompare.DoubleEquals(point3, point4))
                                                sym_objects[next_section++].SetPath(new PointD[] { point1, point2, point3 }, standard_line_width, d_color, d_color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                            else
                                                sym_objects[next_section++].SetPath(new PointD[] { point1, point2, point3, point4 }, standard_line_width, d_color, d_color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_CIRCLE && s_arr.Length >= 6)
                                        {
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;
                                            PointD point = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            double radius = (double.Parse(s_arr[3]) / 1024.0);
                                            int color = int.Parse(s_arr[4]);
                                            LineStyle style = (LineStyle)int.Parse(s_arr[5]);
                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);

                                            // The color value 12632256 draws a black outline with
                                            // black fill; every other value draws an unfilled
                                            // outline in that color.
                                            if (color != 12632256)
                                                sym_objects[next_section++].SetCircle(point, radius, standard_line_width, VXColorToColor(color), Color.Transparent, style, true);
                                            else
                                                sym_objects[next_section++].SetCircle(point, radius, standard_line_width, Color.Black, Color.Black, style, true);
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_FCIRCLE && s_arr.Length >= 6)
                                        {
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;
                                            PointD point = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            double radius = (double.Parse(s_arr[3]) / 1024.0);
                                            int color = int.Parse(s_arr[4]);
                                            LineStyle style = (LineStyle)int.Parse(s_arr[5]);
                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            // Filled circles use the same color for outline and
                                            // fill.
                                            sym_objects[next_section++].SetCircle(point, radius, standard_line_width, VXColorToColor(color), VXColorToColor(color), style, true);
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_ARC && s_arr.Length >= 9)
                                        {
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;
                                            PointD point = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            double radius = (double.Parse(s_arr[3]) / 1024.0);
                                            // Angles are divided by 1024 like coordinates;
                                            // thickness follows the same rules as extended lines,
                                            // except that a value equal to the minimum also falls
                                            // back to the standard width.
                                            double begin = (double.Parse(s_arr[4]) / 1024.0);
                                            double end = (double.Parse(s_arr[5]) / 1024.0);
                                            double thick = int.Parse(s_arr[6]);
                                            if (thick <= SharedResources.min_pen_width) thick = standard_line_width;
                                            if (thick >= 1024) thick /= 1024;
                                            int color = int.Parse(s_arr[7]);
                                            LineStyle style = (LineStyle)int.Parse(s_arr[8]);
                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
                                            string flipped = comp._relative_descr_attr("FLIPPED");
                                            // FLIPPED 1 or 3 mirrors the arc horizontally: each
                                            // angle a becomes 180-a and start and end swap, so 0
                                            // to 90 becomes 90 to 180.
                                            if (flipped == "1" || flipped == "3")
                                            {
                                                end = 180 - end;
                                                begin = 180 - begin;
                                                double t = end;
                                                end = begin;
                                                begin = t;
                                            }

                                            sym_objects[next_section++].SetCircle(point, radius, begin, end, thick, VXColorToColor(color), Color.Transparent, style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                        }
                                        else if (dxf_cmd == DXFMapping.DXF_TEXT && s_arr.Length >= 9)
                                        {
                                            double width = comp.GraphProps.extent.Width / 2;
                                            double height = comp.GraphProps.extent.Height / 2;
                                            PointD point = new PointD(long.Parse(s_arr[1]) / 1024f - width, long.Parse(s_arr[2]) / 1024f - height);
                                            // Font height is 0.55 of the file value, rounded down:
                                            // 20 gives 11.
                                            double fnt_height = Math.Floor(double.Parse(s_arr[3]) * 0.55);
                                            ADJUSTMENTTYPE halign = ADJUSTMENTTYPE.ADJ_NONE;
                                            ADJUSTMENTTYPE valign = ADJUSTMENTTYPE.ADJ_NONE;

                                            int i;
                                            int font_color;

                                            int align = int.Parse(s_arr[4]);
                                            // Horizontal codes: 0 left, 2 right, 1, 3, 4 and 5
                                            // centre; other codes leave no alignment.
                                            switch (align)
                                            {
                                                case 0: halign = ADJUSTMENTTYPE.ADJ_LEFT; break;
                                                case 1:
                                                case 3:
                                                case 4:
                                                case 5: halign = ADJUSTMENTTYPE.ADJ_CENTER; break;
                                                case 2: halign = ADJUSTMENTTYPE.ADJ_RIGHT; break;
                                            }

                                            align = int.Parse(s_arr[5]);
                                            switch (align)
                                            {
                                                // Vertical code 0 aligns to the bottom and moves the
                                                // anchor down a third of the font height; 1 bottom,
                                                // 2 centre, 3 top.
                                                case 0: valign = ADJUSTMENTTYPE.ADJ_BOTTOM; point.Y += fnt_height / 3; break;
                                                case 1: valign = ADJUSTMENTTYPE.ADJ_BOTTOM; break;
                                                case 2: valign = ADJUSTMENTTYPE.ADJ_CENTER; break;
                                                case 3: valign = ADJUSTMENTTYPE.ADJ_TOP; break;
                                            }

                                            font_color = int.Parse(s_arr[6]);

                                            double angle = double.Parse(s_arr[7]);

                                            // Angles above 1024 are scaled down by 1024.
                                            if (angle > 1024)
                                                angle /= 1024;

                                            // The text is everything from token 8 on, rejoined
                                            // with spaces, stored as one line.
                                            string t_str = s_arr[8];
                                            for (i = 9; i < s_arr.Length; i++)
                                                t_str += " " + s_arr[i];
                                            string[] texPP = new string[] { t_str };

                                            sym_objects[next_section] = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);

                                            // Left-aligned texts in components with a class move 2
                                            // units left.
                                            if (comp.model != null && !string.IsNullOrEmpty(comp.model.MoName) && halign == ADJUSTMENTTYPE.ADJ_LEFT)
                                                point.Offset(-2, 0);

                                            sym_objects[next_section++].AddText(point, "Arial", FontStyle.Regular, fnt_height, halign, valign, angle, VXColorToColor(font_color), Color.Transparent, texPP);
                                        }
                                        else if (s_arr.Length == 1 && s_arr[0] == "ENDSYM")
                                        {
                                            // ENDSYM stores the last block and clears the current
                                            // component.
                                            if (comp != null)
                                                comp.GraphProps.SetGraphicsObjects(sym_objects, "default" + color_idx.ToString(), next_section);

                                            next_section = 0;
                                            comp = null;
                                            func = null;
                                        }
                                    }
                                }
                                else if (state == BufferState.DSD)
                                {
                                    if (s_arr[0].Length > 0)
                                    {
                                        // DSD n starts a block for the component at that DSD
                                        // index. The stored text begins with a fixed preamble of
                                        // records that makes it a small circuit of its own,
                                        // followed by every record of the block up to and
                                        // including ENDDSD. An index beyond the table throws and
                                        // ends the load with null.
                                        if (s_arr.Length == 2 && s_arr[0] == "DSD")
                                        {
                                            comp = dsd_prim_list[int.Parse(s_arr[1])];

                                            if (comp == null)
                                            {
                                                MessageBox.Show("dsd_mapping");
                                            }
                                            else
                                            {
                                                comp.GraphProps.dsd_content = new List<string>();
                                                comp.GraphProps.dsd_content.Add("FluidSIM Schaltkreis2 20. 9.2007 15: 4:38");
                                                comp.GraphProps.dsd_content.Add("OBJ DXF");
                                                comp.GraphProps.dsd_content.Add("DXF O00 10240 10240 1786880 172032 0 0 0");
                                                comp.GraphProps.dsd_content.Add(" S dxf_prim_list V 0");
                                                comp.GraphProps.dsd_content.Add(" S dsd_prim_list V 0");
                                                comp.GraphProps.dsd_content.Add("0 0 0 # 0 0 0 0 0 0");
                                                comp.GraphProps.dsd_content.Add("ENDCT");
                                                comp.GraphProps.dsd_content.Add("BEGINDSD");
                                                comp.GraphProps.dsd_content.Add("DSD 0");
                                            }
                                        }
                                        else
                                        {
                                            if (comp != null)
                                                comp.GraphProps.dsd_content.Add(s);

                                            if (s_arr.Length == 1 && s_arr[0] == "ENDDSD")
                                            {
                                                comp = null;
                                                func = null;
                                            }
                                        }
                                    }
                                }
                                else if (state == BufferState.Binary && s_arr[0] == "BINFILE")
                                {
                                    // BINFILE n: the next text record names the file, then n raw
                                    // bytes follow; a count of zero reads nothing.
                                    int bin_len = int.Parse(s_arr[1]);

                                    if (bin_len > 0)
                                    {
                                        buffer_reader.BReadFile(binary, 4000, stream_reader, true);
                                        len = 0;
                                        while (binary[len] != '\0') len++;
                                        string fn_tmp = ENC_ANSI.GetString(binary, 0, len);
                                        byte[] bin_tmp = new byte[bin_len];
                                        buffer_reader.BReadFile(bin_tmp, bin_len, stream_reader, false);

                                        // For .swf files present in binaries, the packed contents
                                        // replace the bytes read from the stream.
                                        if (binaries != null && fn_tmp.ToLower().EndsWith(".swf") && binaries.Contains(fn_tmp))
                                        {
                                            //fallback
                                            bin_tmp = binaries.GetFileContents(fn_tmp);
                                        }

                                        // Payloads pair in order with bitmaps still pending after
                                        // EXT_LINK; more payloads than pending bitmaps throw here,
                                        // outside the local catch, and end the load with null.
                                        FTComponent defobj = ext_link_components[ext_link_components_ctr++];

                                        try
                                        {
                                            //load from server cache
                                            string fn = null;
                                            // Identical payloads loaded earlier in this call reuse
                                            // the same file. The keys are byte arrays, which a
                                            // Hashtable compares by reference, so the contents are
                                            // compared one entry at a time instead of looking the
                                            // array up.
                                            foreach (byte[] hash in ole_objects.Keys)
                                            {
                                                if (!FTCompare.BinaryEquals(hash, bin_tmp)) continue;

                                                fn = (string)ole_objects[hash];
                                                break;
                                            }

                                            if (fn == null) //not already loaded
                                            {
                                                // Otherwise the local cache is asked for a file with
                                                // these contents, and only on a miss are the bytes
                                                // written to a new temp file and remembered for this
                                                // load.
                                                SharedResources.FileCacheEntry cr = SharedResources.LocalCacheFetch(bin_tmp);
                                                if (cr != null)
                                                {
                                                    fn = cr.file_name;
                                                }
                                                else
                                                {
                                                    fn = SharedResources.GetTempFileName();
                                                    File.WriteAllBytes(fn, bin_tmp);
                                                    ole_objects.Add(bin_tmp, fn);
                                                }
                                            }

                                            // The bitmap loads using the original name and the
                                            // file on disk; failures leave it unloaded without
                                            // stopping the load.
                                            VX1_OLELoad1(fn_tmp, defobj, fn);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }

                            // The record loop is done; all passes below work on the collected
                            // objects only.
                            stream_reader.Close();
                            fs.Close();

                            //adjust attribute labels
                            foreach (FTComponent go in circuit_components)
                            {
                                // User attributes known to VX2_TransAttr move into DKI under their
                                // translated name; removal waits until enumeration ends, since the
                                // list cannot change while enumerated.
                                if (go.UserAttributes != null)
                                {
                                    ArrayList remove_attribs = new ArrayList();
                                    foreach (FTComponent.ComponentAttribute ca in go.UserAttributes)
                                    {
                                        string vx2_attr = VX2_TransAttr(ca.name);
                                        if (vx2_attr != null)
                                        {
                                            remove_attribs.Add(ca);
                                            go.DKI.SetAttribute(vx2_attr, ca.name, ca.value, ca.comment);
                                        }
                                    }

                                    foreach (FTComponent.ComponentAttribute ca in remove_attribs)
                                        go.UserAttributes.Remove(ca);

                                }

                                // Excluded from the parts list: every TriConnector, and components
                                // with no attributes at all and no description (&& binds before
                                // ||).
                                if (go.objecttype == FTObject.ObjectType.TriConnector || go.attribute_count + go.DKI.attribute_count < 1 && string.IsNullOrEmpty(go.DKI.description))
                                    go._include_in_part_list = false;
                            }

                            // Cloning detaches the returned options from the parts-list text box
                            // they were taken from.
                            parts_list_options = parts_list_options.Clone();

                            // Circuit-wide passes in fixed order; attribute transformation runs
                            // again after macro binding, which is skipped in LIGHT_MODE.
                            FTCircuit.UpdateGroups(circuit_components);
                            FTCircuit.OptimizeCircularReferences(circuit_components);
                            FTCircuit.OptimizeAttributeTransformation(circuit_components);
                            FTCircuit.AdjustRootConnections(circuit_components);

                            if (!LIGHT_MODE)
                                FTCircuit.BindToMacroObjectProperties(circuit_components, null, false);

                            FTCircuit.OptimizeAttributeTransformation(circuit_components);

                            foreach (FTComponent go in circuit_components)
                            {
                                try
                                {
                                    // Layers named default followed by more characters that hold
                                    // no connectors are hidden, except on MPYE proportional
                                    // valves; layer errors skip the component.
                                    if (go.model.MoName == null || go.model.MoName != "Pneu.Proportional.MPYE")
                                    {
                                        foreach (FTComponent.ComponentGraphics.FTGraphicsLayer gl in go.GraphProps.Layers)
                                        {
                                            if (gl.name != "default" && gl.name.StartsWith("default") && gl.UsedConnectorCount < 1)
                                                gl.visible = false;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            #region flipping/rotation
                            //correct component rotation
                            foreach (FTComponent go in circuit_components)
                            {
                                try
                                {
                                    // FLIPPED 1 mirrors X, 2 mirrors Y, 3 both. Components with a
                                    // picture negate the scale and move their connectors to the
                                    // mirrored side; others negate the scale and, unless bitmaps,
                                    // scale their layers' local points whenever a scale differs
                                    // from 1.
                                    if (!string.IsNullOrEmpty(go.model.Get<string>("picture")))
                                    {
                                        string flipped_rotated_info = go._relative_descr_attr("FLIPPED");
                                        if (flipped_rotated_info == "1" || flipped_rotated_info == "3")
                                        {
                                            //invert connector x positions
                                            foreach (FTConnector cn in go.GetAllConnectors())
                                                cn.GraphProps.position.X = -cn.GraphProps.position.X;

                                            go.GraphProps.m_x_scale = -go.GraphProps.m_x_scale;
                                        }

                                        if (flipped_rotated_info == "2" || flipped_rotated_info == "3")
                                        {
                                            //invert connector y positions
                                            foreach (FTConnector cn in go.GetAllConnectors())
                                                cn.GraphProps.position.Y = -cn.GraphProps.position.Y;

                                            go.GraphProps.m_y_scale = -go.GraphProps.m_y_scale;
                                        }

                                    }
                                    else
                                    {
                                        string flipped_rotated_info = go._relative_descr_attr("FLIPPED");
                                        if (flipped_rotated_info == "1" || flipped_rotated_info == "3")
                                            go.GraphProps.m_x_scale = -go.GraphProps.m_x_scale;

                                        if (flipped_rotated_info == "2" || flipped_rotated_info == "3")
                                            go.GraphProps.m_y_scale = -go.GraphProps.m_y_scale;


                                        if (go.objecttype != FTObject.ObjectType.Bitmap)
                                            if (!FTCompare.DoubleEquals(go.GraphProps.m_x_scale, 1f) || !FTCompare.DoubleEquals(go.GraphProps.m_y_scale, 1f))
                                                foreach (FTComponent.ComponentGraphics.FTGraphicsLayer l in go.GraphProps.Layers)
                                                    //apply scale for local points only
                                                    l.Scale(go.GraphProps.m_x_scale, go.GraphProps.m_y_scale, true, false);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            foreach (FTComponent go in circuit_components)
                            {
                                // TriConnectors with fewer than four connectors get one more at
                                // the centre, typed like their first connector; only one is added
                                // per component.
                                if (go.objecttype == FTObject.ObjectType.TriConnector && go.ConnectorCount < 4)
                                {
                                    foreach (FTConnector cn in go.GetAllConnectors())
                                    {
                                        if (cn != null)
                                        {
                                            FTConnector added_con = new FTConnector(cn.connector_type);
                                            go.AddConnector(go.GraphProps.Layers[0], added_con);
                                            added_con.GraphProps.position = new PointD(0, 0);
                                            added_con.GraphProps.extent = new SizeD(10, 10);
                                            break;
                                        }
                                    }
                                }
                            }

                            //grafcet elements
                            foreach (FTComponent go in circuit_components)
                            {
                                // Grafcet transitions with fewer than three connectors get a
                                // hidden GC_T_A connector at the centre, typed like the first one.
                                if (go.is_grafcet_transition)
                                {
                                    if (go.ConnectorCount < 3)
                                    {
                                        foreach (FTConnector cn in go.GetAllConnectors())
                                        {
                                            if (cn != null)
                                            {
                                                FTConnector added_con = new FTConnector(cn.connector_type);
                                                go.AddConnector(go.GraphProps.Layers[0], added_con);
                                                added_con.GraphProps.position = new PointD(0, 0);
                                                added_con.GraphProps.extent = new SizeD(10, 10);
                                                added_con.ident = "GC_T_A";
                                                added_con.GraphProps.visible = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (go.is_grafcet_step)
                                {
                                    // Grafcet steps keep their drawing as StaticLayer and get the
                                    // GS layers of the shared electric icon. Template layers with
                                    // connections set the scale from the extent ratio; those
                                    // without are cloned, renamed without GS, aligned by their
                                    // reference point and scaled. A clone is shown only if its
                                    // name contains no initial and appears in the step's flags, so
                                    // GSMacro shows as Macro when the flags contain "macro".
                                    string flags = go.model.Get<string>("flags");
                                    List<FTComponent.ComponentGraphics.FTGraphicsLayer> step_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();
                                    go.GraphProps.Layers[0].name = "StaticLayer";
                                    step_layers.Add(go.GraphProps.Layers[0]);
                                    RectangleD own_extent = go.GraphProps.Layers[0].GetRealExtent();
                                    double scale_x = 1, scale_y = 1;
                                    try
                                    {
                                        foreach (FTComponent.ComponentGraphics.FTGraphicsLayer tl in SharedResources.COMP_ICON_ELEC.GraphProps.Layers)
                                        {
                                            if (tl.name.StartsWith("GSStatic") && tl.Connections != null)
                                            {
                                                scale_x = own_extent.Width / tl.GetRealExtent().Width;
                                                scale_y = own_extent.Height / tl.GetRealExtent().Height;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    foreach (FTComponent.ComponentGraphics.FTGraphicsLayer tl in SharedResources.COMP_ICON_ELEC.GraphProps.Layers)
                                    {
                                        if (tl.name.StartsWith("GS") && tl.Connections == null)
                                        {
                                            FTComponent.ComponentGraphics.FTGraphicsLayer l_clone = tl.Clone(true, true);
                                            l_clone.name = l_clone.name.Substring(2);
                                            l_clone.SetOffset(-l_clone.reference_x, -l_clone.reference_y);
                                            l_clone.Scale(scale_x, scale_y, true, false);
                                            step_layers.Add(l_clone);
                                            l_clone.visible = !l_clone.name.ToLower().Contains("initial") && flags.Contains(l_clone.name.ToLower());
                                        }
                                    }
                                    go.GraphProps.Layers = step_layers.ToArray();
                                }
                                else if (go.is_grafcet_action)
                                {
                                    int action_type;
                                    go.model.TryGetValue("actionType", out action_type);
                                    List<FTComponent.ComponentGraphics.FTGraphicsLayer> action_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();
                                    // Actions follow the same scheme with GA layers; the
                                    // activation, deactivation, conditional, event and
                                    // forced-order layers start hidden.
                                    go.GraphProps.Layers[0].name = "StaticLayer";
                                    action_layers.Add(go.GraphProps.Layers[0]);
                                    RectangleD own_extent = go.GraphProps.Layers[0].GetRealExtent();
                                    double scale_x = 1, scale_y = 1;
                                    try
                                    {
                                        foreach (FTComponent.ComponentGraphics.FTGraphicsLayer tl in SharedResources.COMP_ICON_ELEC.GraphProps.Layers)
                                        {
                                            if (tl.name.StartsWith("GAStatic") && tl.Connections != null)
                                            {
                                                scale_x = own_extent.Width / tl.GetRealExtent().Width;
                                                scale_y = own_extent.Height / tl.GetRealExtent().Height;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    foreach (FTComponent.ComponentGraphics.FTGraphicsLayer tl in SharedResources.COMP_ICON_ELEC.GraphProps.Layers)
                                    {
                                        if (tl.name.StartsWith("GA") && tl.Connections == null)
                                        {
                                            FTComponent.ComponentGraphics.FTGraphicsLayer l_clone = tl.Clone(true, true);
                                            l_clone.name = l_clone.name.Substring(2);
                                            l_clone.SetOffset(-l_clone.reference_x, -l_clone.reference_y);
                                            l_clone.Scale(scale_x, scale_y, true, false);
                                            if (l_clone.name == "OnActivation" || l_clone.name == "OnDeactivation" || l_clone.name == "Conditional" || l_clone.name == "OnEvent" || l_clone.name == "ForcedControlOrder")
                                                l_clone.visible = false;
                                            action_layers.Add(l_clone);
                                        }
                                    }
                                    go.GraphProps.Layers = action_layers.ToArray();
                                }
                            }

                            foreach (FTComponent inpGO in circuit_components)
                            {
                                // All origins move by (1,1) before bounds are recomputed.
                                inpGO.GraphProps.origin.Offset(1, 1);
                                inpGO.GraphProps.UpdateBounds();
                            }

                            //create org positions for connectors
                            Dictionary<long, PointD> org_pos = new Dictionary<long, PointD>();
                            // Records each connected connector's centre after its line is
                            // refreshed; the line pass at the end compares against these to find
                            // connectors that moved in between.
                            foreach (FTComponent inpGO in circuit_components)
                            {
                                foreach (FTConnector tmpCon in inpGO.GetAllConnectors())
                                {
                                    if (tmpCon.line != null)
                                        tmpCon.line.updateConnectedLine();

                                    if (tmpCon.connection != null)
                                        org_pos.Add(tmpCon.ID, tmpCon.Center);
                                }
                            }

                            // Set when connectors are added to legacy valves, so
                            // AdjustRootConnections runs once more after this pass.
                            bool adjust_root_connections = false;
                            foreach (FTComponent go in circuit_components.ToArray())
                            {
                                try
                                {
                                    // Owner component of each connector on layer 0, needed by
                                    // TransformConnectorVariables at the end of this pass.
                                    Dictionary<FTConnector, FTComponent> owners = new Dictionary<FTConnector, FTComponent>();
                                    if (go.GraphProps.Layers != null && go.GraphProps.Layers.Length > 0 && go.GraphProps.Layers[0].UsedConnectorCount > 0)
                                    {
                                        foreach (FTConnector x in go.GraphProps.Layers[0].Connections)
                                        {
                                            FTComponent conn_obj = x.owner(circuit_components);
                                            if (conn_obj != null)
                                                owners.Add(x, conn_obj);
                                        }
                                    }

                                    // Class name for the picture-based fixes: the current class, a
                                    // new configurable cylinder class, or a new directional valve
                                    // class; null skips those fixes.
                                    string valve_new_mo_name = go.model.MoName;

                                    try
                                    {
                                        if (go._relative_descr != null)
                                        {
                                            // Legacy cylinders listed in the pneumatic or
                                            // hydraulic tables become configurable cylinders; PAL1
                                            // to PAL3 add their own connector, damping, rod and
                                            // sensing settings.
                                            if ((go._pneumatic_component && OldPneuCylinders.ContainsKey(go._relative_descr)) || (go._hydraulic_component && OldHydCylinders.ContainsKey(go._relative_descr)))
                                            {
                                                string[] tokens = null;
                                                if (go._hydraulic_component)
                                                {
                                                    valve_new_mo_name = "Hyd.Actuator.CYL_CONF";
                                                    tokens = OldHydCylinders[go._relative_descr].Split(' ');
                                                }
                                                else
                                                {
                                                    valve_new_mo_name = "Pneu.Actuator.CYL_CONF";
                                                    tokens = OldPneuCylinders[go._relative_descr].Split(' ');
                                                }

                                                go.model.MoName = valve_new_mo_name;

                                                // Parameters come from the new class only when the
                                                // component has none yet.
                                                if (go.model.Parameter == null)
                                                {
                                                    FTKB.KBClass mo = Kb.GetMathObject(valve_new_mo_name);
                                                    if (mo != null)
                                                        go.model.Parameter = mo.CopyParamList();
                                                }

                                                if (go._relative_descr == "PAL1")
                                                {
                                                    go.model.Set("connector_left", true);
                                                    go.model.Set("connector_right", false);
                                                    go.model.Set("spring_right", true);
                                                }

                                                if (go._relative_descr == "PAL2")
                                                {
                                                    go.model.Set("damping_left", true);
                                                    go.model.Set("damping_right", true);
                                                    go._set_relative_descr_attr("DAMPING_ADJ_L", "T");
                                                }

                                                if (go._relative_descr == "PAL3")
                                                {
                                                    go.model.Set("damping_left", true);
                                                    go.model.Set("damping_right", true);
                                                    go.model.Set("rod_left", false);
                                                    go.model.Set("rod_right", false);
                                                    go.model.Set("cylNumber", 0);
                                                    go._set_relative_descr_attr("COUPLING", "T");
                                                    go._set_relative_descr_attr("SENSING", "T");
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    //handling special valves
                                    try
                                    {
                                        if (valve_new_mo_name == null && go._relative_descr != null)
                                        {
                                            // Legacy valves, only for components without a class,
                                            // are rebuilt as directional valves from their table
                                            // entry: a token B2 to B8 picks pin count, body map,
                                            // class suffix and new symbol name, so a hydraulic B4
                                            // entry gives Hyd.DirectionalValve.FourPins and symbol
                                            // HWV_4.
                                            if ((go._pneumatic_component && OldPneuValves.ContainsKey(go._relative_descr)) || (go._hydraulic_component && OldHydValves.ContainsKey(go._relative_descr)))
                                            {
                                                bool hyd_valve = go._hydraulic_component;
                                                string[] tokens = null;
                                                string prefix = "";
                                                if (hyd_valve)
                                                {
                                                    valve_new_mo_name = "Hyd.DirectionalValve";
                                                    tokens = OldHydValves[go._relative_descr].Split(' ');
                                                    prefix = "H";
                                                }
                                                else
                                                {
                                                    valve_new_mo_name = "Pneu.DirectionalValve";
                                                    tokens = OldPneuValves[go._relative_descr].Split(' ');
                                                }

                                                string valueclass = "";

                                                int valveNumber = 0;
                                                Dictionary<string, string> valve_map = null;

                                                foreach (string idx_desc in tokens)
                                                {
                                                    if (idx_desc.StartsWith("B2"))
                                                    {
                                                        valve_map = v2bodies;
                                                        valve_new_mo_name += ".TwoPins";
                                                        go._relative_descr = prefix + "WV_2";
                                                        valveNumber = 2;
                                                        break;
                                                    }
                                                    if (idx_desc.StartsWith("B3"))
                                                    {
                                                        valve_map = v3bodies;
                                                        valve_new_mo_name += ".ThreePins";
                                                        go._relative_descr = prefix + "WV_3";
                                                        valveNumber = 3;
                                                        break;
                                                    }
                                                    if (idx_desc.StartsWith("B4"))
                                                    {
                                                        valve_map = v4bodies;
                                                        valve_new_mo_name += ".FourPins";
                                                        go._relative_descr = prefix + "WV_4";
                                                        valveNumber = 4;
                                                        break;
                                                    }
                                                    if (idx_desc.StartsWith("B5"))
                                                    {
                                                        valve_map = v5bodies;
                                                        valve_new_mo_name += ".FivePins";
                                                        go._relative_descr = prefix + "WV_5";
                                                        valveNumber = 5;
                                                        break;
                                                    }
                                                    if (idx_desc.StartsWith("B6"))
                                                    {
                                                        valve_map = v6bodies;
                                                        valve_new_mo_name += ".SixPins";
                                                        go._relative_descr = prefix + "WV_6";
                                                        valveNumber = 6;
                                                        break;
                                                    }
                                                    if (idx_desc.StartsWith("B8"))
                                                    {
                                                        valve_map = v8bodies;
                                                        valve_new_mo_name += ".EightPins";
                                                        go._relative_descr = prefix + "WV_8";
                                                        valveNumber = 8;
                                                        break;
                                                    }
                                                }

                                                go.model.MoName = valve_new_mo_name;

                                                // Parameters are replaced by the new class's list
                                                // whenever the class is known.
                                                FTKB.KBClass mo = Kb.GetMathObject(valve_new_mo_name);
                                                if (mo != null)
                                                    go.model.Parameter = mo.CopyParamList();

                                                int cx = 1;
                                                if (go.Slots == null)
                                                    go.Slots = new Dictionary<string, string>();

                                                // Each token found among the body map's values adds
                                                // "(k<tab>key) " to VALUECLASS, numbered from 1.
                                                // Actuation, pilot and spring tokens fill Slots and
                                                // model flags; a duplicate slot makes Add throw, and
                                                // the catch then drops the picture-based fixes.
                                                foreach (string idx_desc in tokens)
                                                {
                                                    string element = "";
                                                    if (valve_map != null)
                                                    {
                                                        foreach (string s1 in valve_map.Keys)
                                                        {
                                                            if (valve_map[s1] == idx_desc)
                                                            {
                                                                element = s1;
                                                                valueclass += "(" + cx.ToString() + "\t" + element + ") ";
                                                                cx++;
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    // A left mechanical 3b actuation is stored as 3a
                                                    // when DIR is L->R; the right one likewise for R->L.
                                                    if (idx_desc.StartsWith("AMECHL")) { go.Slots.Add("ACTUATION_L_ME", idx_desc == "AMECHL3b" && go.Slots.ContainsKey("DIR") && go.Slots["DIR"] == "L->R" ? "AMECHL3a" : idx_desc); continue; }
                                                    if (idx_desc.StartsWith("AMANL")) { go.Slots.Add("ACTUATION_L_MA", idx_desc); continue; }
                                                    if (idx_desc.StartsWith("AEML")) { go.Slots.Add("ACTUATION_L_EL_PN", idx_desc); continue; }
                                                    if (idx_desc.StartsWith("APNEUL")) { go.Slots.Add("ACTUATION_L_EL_PN", idx_desc); continue; }
                                                    if (idx_desc.StartsWith("AMECHR")) { go.Slots.Add("ACTUATION_R_ME", idx_desc == "AMECHR3b" && go.Slots.ContainsKey("DIR") && go.Slots["DIR"] == "R->L" ? "AMECHR3a" : idx_desc); continue; }
                                                    if (idx_desc.StartsWith("AMANR")) { go.Slots.Add("ACTUATION_R_MA", idx_desc); continue; }
                                                    if (idx_desc.StartsWith("AEMR")) { go.Slots.Add("ACTUATION_R_EL_PN", idx_desc); continue; }
                                                    if (idx_desc.StartsWith("APNEUR")) { go.Slots.Add("ACTUATION_R_EL_PN", idx_desc); continue; }

                                                    if (idx_desc.StartsWith("PLTL")) { go.Slots.Add("PILOT_L", "T"); continue; }
                                                    if (idx_desc.StartsWith("PLTR")) { go.Slots.Add("PILOT_R", "T"); continue; }

                                                    if (idx_desc.StartsWith("SPR")) { go.model.Set("springR", true); continue; }
                                                    if (idx_desc.StartsWith("SPL")) { go.model.Set("springL", true); continue; }
                                                }

                                                // POS_RESET: missing or any value other than BLOCKED
                                                // becomes "(2", BLOCKED becomes "(1".
                                                if (!go.Slots.ContainsKey("POS_RESET"))
                                                    go.Slots.Add("POS_RESET", "(2");
                                                else
                                                    if (go.Slots["POS_RESET"] == "BLOCKED") go.Slots["POS_RESET"] = "(1";
                                                    else go.Slots["POS_RESET"] = "(2";

                                                go.Slots.Add("VALUECLASS", valueclass.Trim(' '));

                                                // Counts pneumatic ports more than 12 off the centre
                                                // line and finds their lowest and highest Y and
                                                // rightmost X; connectors nearer the centre are
                                                // pilots.
                                                int cx2 = 0;

                                                double min = 0;
                                                double max = -1000;

                                                double max_x = -1000;

                                                foreach (FTConnector cn in go.GraphProps.Layers[0].Connections)
                                                {
                                                    if (cn.connector_type == FTObject.ConnectorType.Pneumatic)
                                                    {
                                                        if (Math.Abs(Math.Round(cn.GraphProps.position.Y)) <= 12)
                                                            continue;

                                                        cx2++;

                                                        if (cn.GraphProps.position.Y < min)
                                                            min = cn.GraphProps.position.Y;

                                                        if (cn.GraphProps.position.Y > max)
                                                            max = cn.GraphProps.position.Y;

                                                        if (cn.GraphProps.position.X > max_x)
                                                            max_x = cn.GraphProps.position.X;
                                                    }
                                                }

                                                // A three-way valve with fewer than three such ports
                                                // gets an exhaust 12 right of the rightmost port on
                                                // the bottom row.
                                                if (valveNumber == 3 && cx2 < valveNumber)
                                                {
                                                    FTConnector x2 = new FTConnector(FTObject.ConnectorType.Pneumatic);
                                                    x2.GraphProps.extent = new SizeD(10, 10);
                                                    x2.GraphProps.position = new PointD(max_x + 12, max);
                                                    go.AddConnector(go.GraphProps.Layers[0], x2);
                                                    x2.port_type = FTConnector.PortType.Exhaust;
                                                    adjust_root_connections = true;
                                                }

                                                // A five-way valve gets two exhausts on the bottom
                                                // row, 12 left of and at the rightmost port X. The
                                                // first is swapped into slot 2 so port order
                                                // matches, and the old slot-2 connector takes its
                                                // place at the end.
                                                if (valveNumber == 5 && cx2 < valveNumber)
                                                {
                                                    FTConnector x2 = new FTConnector(FTObject.ConnectorType.Pneumatic);
                                                    x2.GraphProps.extent = new SizeD(10, 10);
                                                    x2.GraphProps.position = new PointD(max_x - 12, max);
                                                    go.AddConnector(go.GraphProps.Layers[0], x2);
                                                    x2.port_type = FTConnector.PortType.Exhaust;

                                                    FTConnector r = go.GraphProps.Layers[0].connector_array[2];
                                                    go.GraphProps.Layers[0].connector_array[2] = x2;
                                                    go.GraphProps.Layers[0].connector_array[go.GraphProps.Layers[0].UsedConnectorCount - 1] = r;

                                                    FTConnector x3 = new FTConnector(FTObject.ConnectorType.Pneumatic);
                                                    x3.GraphProps.extent = new SizeD(10, 10);
                                                    x3.GraphProps.position = new PointD(max_x, max);
                                                    go.AddConnector(go.GraphProps.Layers[0], x3);
                                                    x3.port_type = FTConnector.PortType.Exhaust;

                                                    adjust_root_connections = true;
                                                }

                                                int cx3 = 1;
                                                // Every connector shifts so the bottom port row sits
                                                // at Y = 18 (a bottom row at 30 moves everything up
                                                // 12). Ports are then named C1, C2 and so on in
                                                // array order, pilots PL or PR by side, mechanical
                                                // and electric labels ML/MR and EL/ER.
                                                double adjust_y = 18 - max;
                                                foreach (FTConnector cn in go.GraphProps.Layers[0].Connections)
                                                {
                                                    cn.GraphProps.position.Y += adjust_y;

                                                    if (cn.connector_type == FTObject.ConnectorType.Pneumatic || cn.connector_type == FTObject.ConnectorType.Hydraulic)
                                                    {
                                                        if (Math.Abs(Math.Round(cn.GraphProps.position.Y)) > 12)
                                                        {
                                                            cn.ident = "C" + (cx3++).ToString();
                                                        }
                                                        else
                                                        {
                                                            if (cn.GraphProps.position.X < 0)
                                                                cn.ident = "PL";
                                                            else
                                                                cn.ident = "PR";
                                                        }
                                                    }

                                                    if (cn.connector_type == FTObject.ConnectorType.MechanicalLabel)
                                                    {
                                                        if (cn.GraphProps.position.X < 0)
                                                            cn.ident = "ML";
                                                        else
                                                            cn.ident = "MR";
                                                    }

                                                    if (cn.connector_type == FTObject.ConnectorType.ElectricLabel)
                                                    {
                                                        if (cn.GraphProps.position.X < 0)
                                                            cn.ident = "EL";
                                                        else
                                                            cn.ident = "ER";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // Any failure leaves valve_new_mo_name null, which skips
                                        // the picture-based fixes for this component.
                                        valve_new_mo_name = null;
                                    }

                                    // Five-pin legacy valves get a fixed port layout measured from
                                    // C1's X and C3's Y.
                                    if (go.is_legacy_valve && go.model.MoName.Contains("FivePins"))
                                    {
                                        FTConnector c1 = go.GetConnector("C1");
                                        FTConnector c2 = go.GetConnector("C2");
                                        FTConnector c3 = go.GetConnector("C3");
                                        FTConnector c4 = go.GetConnector("C4");
                                        FTConnector c5 = go.GetConnector("C5");

                                        double x = c1.GraphProps.position.X;
                                        double y = c3.GraphProps.position.Y;
                                        c1.GraphProps.position.Y = y - 36; //2 * (R3/4'')
                                        c2.GraphProps.position.Y = y - 36;
                                        c2.GraphProps.position.X = x + 24; //2 * (R1/2'')
                                        c3.GraphProps.position.X = x;
                                        c4.GraphProps.position.X = x + 12; //R1/2''
                                        c5.GraphProps.position.X = x + 24; //2 * (R1/2'')
                                    }

                                    // Picture-based fixes need the shared icons; each class family
                                    // replaces connector labels or moves its solenoid connector,
                                    // and every connector is then transformed with the owners map.
                                    if (SharedResources.COMP_ICON_PNEU_AN_PIC != null && SharedResources.COMP_ICON_PNEU_DIR_PIC != null && SharedResources.COMP_ICON_HYDR_DIR_PIC != null && valve_new_mo_name != null)
                                    {
                                        FTKB.KBClass m = Kb.GetMathObject(valve_new_mo_name);

                                        if (valve_new_mo_name.StartsWith("Pneu.Actuator.CYL_CONF"))
                                        {
                                            ReplaceConnectorLabels(go, SharedResources.COMP_ICON_PNEU_AN_PIC, circuit_components);

                                            int cylNumber;
                                            double d_piston, d_rod;

                                            // pneumatic cable cylinder
                                            if (go.model.TryGetValue("cylNumber", out cylNumber) && cylNumber > 1 && go.model.TryGetValue("d_piston", out d_piston) && go.model.TryGetValue("d_rod", out d_rod))
                                            {
                                                // Multi-cylinder units divide piston and rod
                                                // diameters by the square root of the count, keeping
                                                // the total area: four cylinders of 40 become 20
                                                // each.
                                                d_piston /= Math.Sqrt(cylNumber);
                                                d_rod /= Math.Sqrt(cylNumber);
                                                go.model.Set("d_piston", d_piston);
                                                go.model.Set("d_rod", d_rod);
                                            }
                                        }
                                        else if (valve_new_mo_name.StartsWith("Hyd.Actuator.CYL_CONF"))
                                        {
                                            string attr_value = go.model.Get<string>("F_var_ex");
                                            // Without a force profile, or with "{0, 0}", the
                                            // constant force is used.
                                            if (string.IsNullOrEmpty(attr_value) || attr_value == "{0, 0}")
                                                go.model.Set("use_F_const", true);

                                            ReplaceConnectorLabels(go, SharedResources.COMP_ICON_HYDR_AN_PIC, circuit_components);

                                            int cylNumber;
                                            double d_piston, d_rod;

                                            // hydraulic cable cylinder
                                            if (go.model.TryGetValue("cylNumber", out cylNumber) && cylNumber > 1 && go.model.TryGetValue("d_piston", out d_piston) && go.model.TryGetValue("d_rod", out d_rod))
                                            {
                                                d_piston /= Math.Sqrt(cylNumber);
                                                d_rod /= Math.Sqrt(cylNumber);
                                                go.model.Set("d_piston", d_piston);
                                                go.model.Set("d_rod", d_rod);
                                            }
                                        }
                                        else if (valve_new_mo_name.StartsWith("Pneu.DirectionalValve"))
                                        {
                                            ReplaceValveConnectorLabels(go, SharedResources.COMP_ICON_PNEU_DIR_PIC, circuit_components);
                                        }
                                        else if (valve_new_mo_name.StartsWith("Hyd.DirectionalValve"))
                                        {
                                            ReplaceValveConnectorLabels(go, SharedResources.COMP_ICON_HYDR_DIR_PIC, circuit_components);
                                        }
                                        else if (valve_new_mo_name.StartsWith("Pneu.Proportional.MPYE"))
                                        {
                                            if (go.electr == null)
                                                go.electr = new FTComponent.electr_component();

                                            go.electr._esymbol = "proportional-valve";

                                            // special connector for PNEU -> Proportional.MPYE
                                            FTConnector CE = go.GetConnector("S");
                                            // The S connector of an MPYE valve, if electric, gets
                                            // its attributes and moves to layer 1, which becomes a
                                            // visible Slide animated by PIC_DV_x times 36.
                                            if (CE != null && (CE.connector_type == FTObject.ConnectorType.PropElectricLabel || CE.connector_type == FTObject.ConnectorType.ElectricLabel))
                                            {
                                                if (CE.electr_connection == null) CE.electr_connection = new FTConnector.ElectrConnection();
                                                SetProportionalValveAttribs(go, m, CE);

                                                if (go.GraphProps.Layers.Length > 1)
                                                {
                                                    go.GraphProps.Layers[0].RemoveConnector(CE);
                                                    go.GraphProps.Layers[1].AddConnector(CE);

                                                    go.GraphProps.Layers[1].name = "Slide";
                                                    go.GraphProps.Layers[1].visible = true;
                                                    go.GraphProps.Layers[1].Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                                    go.GraphProps.Layers[1].Animations.position.source = "PIC_DV_x";
                                                    go.GraphProps.Layers[1].Animations.position.Multiplier = 36;
                                                }
                                            }
                                        }
                                        else if (valve_new_mo_name.StartsWith("Hyd.Proportional.PressureReliefValve") || valve_new_mo_name.StartsWith("Hyd.Proportional.PressureReducingValvePiloted") || valve_new_mo_name.StartsWith("Hyd.Supply.PumpProportional"))
                                        {
                                            if (go.electr == null)
                                                go.electr = new FTComponent.electr_component();

                                            go.electr._esymbol = "proportional-valve";

                                            FTConnector CE = go.GetConnector("S");
                                            if (CE != null && (CE.connector_type == FTObject.ConnectorType.PropElectricLabel || CE.connector_type == FTObject.ConnectorType.ElectricLabel))
                                            {
                                                SetProportionalValveAttribs(go, m, CE);
                                                // These proportional pressure valves and pumps get a
                                                // default prop-solenoid target for the moved
                                                // connector but no slide animation.
                                                if (CE.electr_connection == null)
                                                {
                                                    CE.electr_connection = new FTConnector.ElectrConnection();
                                                    CE.electr_connection.target_types = "prop-solenoid-valve-coil-target";
                                                    CE.electr_connection.description = "~ElectricPropValveActuation";
                                                }

                                                if (go.GraphProps.Layers.Length > 1)
                                                {
                                                    go.GraphProps.Layers[0].RemoveConnector(CE);
                                                    go.GraphProps.Layers[1].AddConnector(CE);
                                                }
                                            }
                                        }

                                        else if (valve_new_mo_name.StartsWith("Hyd.Proportional.ThrottleValve"))
                                        {
                                            if (go.electr == null)
                                                go.electr = new FTComponent.electr_component();

                                            go.electr._esymbol = "proportional-valve";

                                            FTConnector CE = go.GetConnector("S");
                                            if (CE != null && (CE.connector_type == FTObject.ConnectorType.PropElectricLabel || CE.connector_type == FTObject.ConnectorType.ElectricLabel))
                                            {
                                                SetProportionalValveAttribs(go, m, CE);

                                                if (CE.electr_connection == null)
                                                {
                                                    CE.electr_connection = new FTConnector.ElectrConnection();
                                                    CE.electr_connection.target_types = "prop-solenoid-valve-coil-target";
                                                    CE.electr_connection.description = "~ElectricPropValveActuation";
                                                }

                                                if (go.GraphProps.Layers.Length > 1)
                                                {
                                                    go.GraphProps.Layers[0].RemoveConnector(CE);
                                                    go.GraphProps.Layers[1].AddConnector(CE);

                                                    go.GraphProps.Layers[1].name = "Slide";
                                                    go.GraphProps.Layers[1].visible = true;

                                                    go.GraphProps.Layers[1].Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                                    // The throttle valve's slide moves with PIC_x times
                                                    // 24.
                                                    go.GraphProps.Layers[1].Animations.position.source = "PIC_x";
                                                    go.GraphProps.Layers[1].Animations.position.Multiplier = 24;
                                                }
                                            }
                                        }

                                        else if (valve_new_mo_name.StartsWith("Hyd.Proportional.DirectionalValve43_02"))
                                        {
                                            if (go.electr == null)
                                                go.electr = new FTComponent.electr_component();

                                            go.electr._esymbol = "proportional-valve";

                                            FTConnector CE = go.GetConnector("S");

                                            if (CE != null && (CE.connector_type == FTObject.ConnectorType.PropElectricLabel || CE.connector_type == FTObject.ConnectorType.ElectricLabel))
                                            {
                                                SetProportionalValveAttribs(go, m, CE);

                                                if (CE.electr_connection == null)
                                                {
                                                    CE.electr_connection = new FTConnector.ElectrConnection();
                                                    // The 43_02 valve targets a position-controlled
                                                    // solenoid coil.
                                                    CE.electr_connection.target_types = "solenoid-coil-clpc-target";
                                                    CE.electr_connection.description = "~ProportionalValveSolenoidPositionControlled";
                                                }

                                                if (go.GraphProps.Layers.Length > 1)
                                                {
                                                    go.GraphProps.Layers[0].RemoveConnector(CE);
                                                    go.GraphProps.Layers[1].AddConnector(CE);

                                                    go.GraphProps.Layers[1].name = "Slide";
                                                    go.GraphProps.Layers[1].visible = true;
                                                    go.GraphProps.Layers[1].Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                                    go.GraphProps.Layers[1].Animations.position.source = "PIC_x";
                                                    go.GraphProps.Layers[1].Animations.position.Multiplier = 24;
                                                }
                                            }
                                        }
                                        else if (valve_new_mo_name.StartsWith("Hyd.Proportional.DirectionalValve43_01"))
                                        {
                                            if (go.electr == null)
                                                go.electr = new FTComponent.electr_component();

                                            go.electr._esymbol = "proportional-valve";

                                            // The 43_01 valve has two solenoids, Y1 and Y2; both
                                            // need to exist, and both move to the Slide layer.
                                            FTConnector CE = go.GetConnector("Y1");
                                            FTConnector CE2 = go.GetConnector("Y2");

                                            if (CE != null && CE2 != null && (CE.connector_type == FTObject.ConnectorType.PropElectricLabel || CE.connector_type == FTObject.ConnectorType.ElectricLabel))
                                            {
                                                SetProportionalValveAttribs(go, m, CE);

                                                if (CE.electr_connection == null)
                                                {
                                                    CE.electr_connection = new FTConnector.ElectrConnection();
                                                    CE.electr_connection.target_types = "prop-solenoid-valve-coil-target";
                                                    CE.electr_connection.description = "~ElectricPropValveActuation";
                                                }

                                                SetProportionalValveAttribs(go, m, CE2);

                                                if (CE2.electr_connection == null)
                                                {
                                                    CE2.electr_connection = new FTConnector.ElectrConnection();
                                                    CE2.electr_connection.target_types = "prop-solenoid-valve-coil-target";
                                                    CE2.electr_connection.description = "~ElectricPropValveActuation";
                                                }

                                                if (go.GraphProps.Layers.Length > 1)
                                                {
                                                    go.GraphProps.Layers[0].RemoveConnector(CE);
                                                    go.GraphProps.Layers[0].RemoveConnector(CE2);

                                                    go.GraphProps.Layers[1].AddConnector(CE);
                                                    go.GraphProps.Layers[1].AddConnector(CE2);

                                                    go.GraphProps.Layers[1].name = "Slide";
                                                    go.GraphProps.Layers[1].visible = true;
                                                    go.GraphProps.Layers[1].Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                                    go.GraphProps.Layers[1].Animations.position.source = "PIC_x";
                                                    go.GraphProps.Layers[1].Animations.position.Multiplier = 24;
                                                }
                                            }
                                        }

                                        //set connector coordinates
                                        foreach (FTConnector cn in go.GetAllConnectors())
                                            TransformConnectorVariables(cn, owners);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Second root adjustment after valves gained connectors.
                            if (adjust_root_connections)
                                FTCircuit.AdjustRootConnections(circuit_components);

                            foreach (FTComponent su in circuit_components)
                            {
                                try
                                {
                                    if (su._relative_descr != null)
                                    {
                                        if (su._relative_descr == "TimerOpenP")
                                        {
                                            List<FTComponent.ComponentGraphics.FTGraphicsLayer> added_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();
                                            added_layers.AddRange(su.GraphProps.Layers);

                                            // TimerOpenP moves its third connector from layer 0 to
                                            // a new layer named con.
                                            FTConnector e = su.GraphProps.Layers[0].Connections[2];
                                            su.GraphProps.Layers[0].RemoveConnector(e);

                                            FTComponent.ComponentGraphics.FTGraphicsLayer l = new FTComponent.ComponentGraphics.FTGraphicsLayer();
                                            added_layers.Add(l);
                                            l.name = "con";
                                            l.AddConnector(e);
                                            su.GraphProps.Layers = added_layers.ToArray();
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            foreach (FTComponent su in circuit_components)
                            {
                                try
                                {
                                    if (su._relative_descr != null)
                                    {
                                        if (su._relative_descr == "PVWPV_DXF")
                                        {
                                            // PVWPV_DXF: hidden connectors are removed, layer 1
                                            // becomes StaticLayer and takes the first three
                                            // connectors, graphics object 4 moves to layer 0 while
                                            // object 3 is dropped, and layer 0 becomes BODY
                                            // animated by PIC_x times 24. Connectors d and e are
                                            // read before a, b and c leave, so the indices refer
                                            // to the original order.
                                            List<FTConnector> remove_items = new List<FTConnector>();
                                            foreach (FTConnector conn in su.GetAllConnectors())
                                                if (!conn.GraphProps.visible)
                                                    remove_items.Add(conn);

                                            foreach (FTConnector conn in remove_items)
                                                su.GraphProps.Layers[0].RemoveConnector(conn);

                                            List<FTComponent.ComponentGraphics.FTGraphicsLayer> added_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();

                                            FTComponent.ComponentGraphics.FTGraphicsLayer main = su.GraphProps.Layers[1];
                                            main.name = "StaticLayer";

                                            FTConnector a = su.GraphProps.Layers[0].Connections[0];
                                            FTConnector b = su.GraphProps.Layers[0].Connections[1];
                                            FTConnector c = su.GraphProps.Layers[0].Connections[2];
                                            FTConnector d = su.GraphProps.Layers[0].Connections[3];
                                            FTConnector e = su.GraphProps.Layers[0].Connections[4];

                                            su.GraphProps.Layers[0].RemoveConnector(a);
                                            su.GraphProps.Layers[0].RemoveConnector(b);
                                            su.GraphProps.Layers[0].RemoveConnector(c);

                                            FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject g1_g = main.graphics_objects[3];
                                            FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject g2_g = main.graphics_objects[4];

                                            main.RemoveGraphicsObject(g1_g);
                                            main.RemoveGraphicsObject(g2_g);

                                            List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject> go1 = new List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject>(su.GraphProps.Layers[0].graphics_objects);
                                            go1.Add(g2_g);

                                            su.GraphProps.Layers[0].SetGraphicsObjects(go1.ToArray());

                                            main.AddConnector(a);
                                            main.AddConnector(b);
                                            main.AddConnector(c);

                                            a.ident = "C1";
                                            b.ident = "C2";
                                            c.ident = "C3";
                                            d.ident = "PL";
                                            e.ident = "SEL";

                                            su.GraphProps.Layers[0].name = "BODY";
                                            su.GraphProps.Layers[0].Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                            su.GraphProps.Layers[0].Animations.position.source = "PIC_x";
                                            su.GraphProps.Layers[0].Animations.position.Multiplier = 24;
                                            added_layers.AddRange(su.GraphProps.Layers);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            //adds the dynamic parts of statics of macro objects
                            foreach (FTComponent main in circuit_components)
                            {
                                if (!string.IsNullOrEmpty(main.model.MoName))
                                {
                                    // CylADVUP: objects 10 to 14 of layer 1 become PistonRod1,
                                    // animated by PIC_x1 times 22.5, and 15 to 18 PistonRod2,
                                    // animated by PIC_x times 45. The layer list becomes
                                    // StaticLayer plus these two.
                                    if (main._relative_descr != null && main._relative_descr.Contains("CylADVUP"))
                                    {
                                        List<FTComponent.ComponentGraphics.FTGraphicsLayer> added_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();

                                        main.GraphProps.Layers[0].name = "StaticLayer";
                                        added_layers.Add(main.GraphProps.Layers[0]);

                                        FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] old_go_arr = main.GraphProps.Layers[1].graphics_objects;

                                        FTComponent.ComponentGraphics.FTGraphicsLayer l1 = new FTComponent.ComponentGraphics.FTGraphicsLayer();
                                        FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] new_go_arr1 = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[5];
                                        new_go_arr1[0] = old_go_arr[10];
                                        new_go_arr1[1] = old_go_arr[11];
                                        new_go_arr1[2] = old_go_arr[12];
                                        new_go_arr1[3] = old_go_arr[13];
                                        new_go_arr1[4] = old_go_arr[14];
                                        l1.name = "PistonRod1";
                                        l1.Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                        l1.Animations.position.source = "PIC_x1";
                                        l1.Animations.position.Multiplier = 22.5;
                                        l1.reference_x = -1.5;
                                        l1.ReplaceGraphicsObjects(new_go_arr1);
                                        added_layers.Add(l1);

                                        FTComponent.ComponentGraphics.FTGraphicsLayer l2 = new FTComponent.ComponentGraphics.FTGraphicsLayer();
                                        FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] new_go_arr2 = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[4];
                                        new_go_arr2[0] = old_go_arr[15];
                                        new_go_arr2[1] = old_go_arr[16];
                                        new_go_arr2[2] = old_go_arr[17];
                                        new_go_arr2[3] = old_go_arr[18];
                                        l2.name = "PistonRod2";
                                        l2.Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                        l2.Animations.position.source = "PIC_x";
                                        l2.Animations.position.Multiplier = 45;
                                        l2.reference_x = -4;

                                        double max;
                                        double start1;
                                        double start2;
                                        if (main.model.TryGetValue("xMax", out max) &&
                                            main.model.TryGetValue("xStart1", out start1) &&
                                            main.model.TryGetValue("xStart", out start2)
                                           )
                                        {
                                            // Start offsets use the 45 multiplier for both rods:
                                            // xMax 0.2 and xStart1 0.1 give 22.5.
                                            l1.si_factor = l2.Animations.position.Multiplier * start1 / max;
                                            l2.si_factor = l2.Animations.position.Multiplier * start2 / max;
                                        }

                                        l2.ReplaceGraphicsObjects(new_go_arr2);
                                        added_layers.Add(l2);

                                        main.GraphProps.Layers = added_layers.ToArray();
                                    }
                                }
                            }

                            //semi rotary motors and position indicators
                            List<FTComponent> indicator_labels = new List<FTComponent>();
                            foreach (FTComponent go in circuit_components)
                            {
                                if (string.IsNullOrEmpty(go.model.MoName))
                                    continue;

                                double x_start, x_max;
                                // Semi-rotary motors starting above 0.9 start at xMax instead,
                                // with x21 and x22 set to match.
                                if (go.model.MoName.Contains("Actuator.SemiRotaryMotor") && go.model.TryGetValue("xStart", out x_start) && x_start > 0.9 && go.model.TryGetValue("xMax", out x_max))
                                {
                                    go.model.Set("xStart", x_max);
                                    go.model.Set("x21", x_max);
                                    go.model.Set("x22", x_max);
                                }

                                if (!go.has_indicator)
                                    continue;

                                // Indicator labels are collected and added after the loop, since
                                // the collection cannot change while enumerated.
                                FTComponent label1 = CreateLabelText(go, "label1");
                                if (label1 != null)
                                    indicator_labels.Add(label1);

                                FTComponent label2 = CreateLabelText(go, "label2");
                                if (label2 != null)
                                    indicator_labels.Add(label2);

                                // Indicator components keep only layer 0 and get a hidden
                                // Indicator layer: a dot at (0,-15), rotated by PIC_x times -180
                                // around reference -4.
                                List<FTComponent.ComponentGraphics.FTGraphicsLayer> indicator_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();
                                indicator_layers.Add(go.GraphProps.Layers[0]);

                                FTComponent.ComponentGraphics.FTGraphicsLayer indicator = new FTComponent.ComponentGraphics.FTGraphicsLayer();
                                indicator.name = "Indicator";
                                indicator.Animations = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTLayerAnimations();
                                indicator.Animations.Rotation.source = "PIC_x";
                                indicator.Animations.Rotation.Multiplier = -180;
                                indicator.visible = false;
                                indicator.reference_x = -4;

                                FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] indicator_objects = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[1];
                                indicator_objects[0].SetCircle(new PointD(0, -15), 3, standard_line_width, Color.Black, Color.Black, LineStyle.STY_STDLINE, true);
                                indicator.ReplaceGraphicsObjects(indicator_objects);
                                indicator_layers.Add(indicator);

                                // Hydraulic indicators add two chevrons 18 apart as a StaticLayer.
                                if (go.model.MoName.Contains("Hyd."))
                                {
                                    FTComponent.ComponentGraphics.FTGraphicsLayer static_layer = new FTComponent.ComponentGraphics.FTGraphicsLayer();
                                    static_layer.name = "StaticLayer";
                                    FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] arrows = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[2];
                                    PointD p1 = new PointD(-4.5, -14);
                                    PointD p2 = new PointD(1.5, -9);
                                    PointD p3 = new PointD(-4.5, -4);
                                    arrows[0].SetPath(new PointD[] { p1, p2, p3 }, standard_line_width, Color.Transparent, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                    p1.Offset(0, 18);
                                    p2.Offset(0, 18);
                                    p3.Offset(0, 18);
                                    arrows[1].SetPath(new PointD[] { p1, p2, p3 }, standard_line_width, Color.Transparent, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                    static_layer.ReplaceGraphicsObjects(arrows);
                                    indicator_layers.Add(static_layer);
                                }

                                go.GraphProps.Layers = indicator_layers.ToArray();
                            }
                            circuit_components.AddRange(indicator_labels);

                            //misc optimisations
                            foreach (FTComponent c in circuit_components)
                            {
                                if (!string.IsNullOrEmpty(c.model.MoName))
                                {
                                    //binary switches
                                    if (c.model.MoName == "Digital.Logo.Switch")
                                    {
                                        // LOGO switches and outputs get a con_line layer: a line
                                        // from connector A to X = -12 for switches, +12 for
                                        // outputs, hidden when the connector has a label.
                                        FTConnector x = c.GetConnector("A");
                                        c.GraphProps.AddLayer("con_line");
                                        FTComponent.ComponentGraphics.FTGraphicsLayer l = c.GraphProps.GetLayer("con_line");

                                        FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] connection_line_objects = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[1];
                                        double center_x = x.GraphProps.position.X;
                                        double center_y = x.GraphProps.position.Y;
                                        connection_line_objects[0].AddLine(center_x, center_y, -12, center_y, standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                        l.SetGraphicsObjects(connection_line_objects);

                                        if (!string.IsNullOrEmpty(x.label))
                                            l.visible = false;
                                    }

                                    //binary outputs
                                    if (c.model.MoName == "Digital.Logo.OutputQ")
                                    {
                                        FTConnector x = c.GetConnector("A");
                                        c.GraphProps.AddLayer("con_line");
                                        FTComponent.ComponentGraphics.FTGraphicsLayer l = c.GraphProps.GetLayer("con_line");

                                        FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[] connection_line_objects = new FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject[1];
                                        double center_x = x.GraphProps.position.X;
                                        double center_y = x.GraphProps.position.Y;
                                        connection_line_objects[0].AddLine(center_x, center_y, 12, center_y, standard_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                        l.SetGraphicsObjects(connection_line_objects);

                                        if (!string.IsNullOrEmpty(x.label))
                                            l.visible = false;
                                    }
                                }
                            }

                            foreach (FTComponent c in circuit_components)
                            {
                                if (!string.IsNullOrEmpty(c.model.MoName))
                                    if (c.model.MoName == "ET.IO.DDEOut" || c.model.MoName == "ET.IO.DDEIn" ||
                                        c.model.MoName == "ET.IO.FluidsimInAnalog" || c.model.MoName == "ET.IO.FluidsimOutAnalog")
                                    {
                                        // PositionComponent runs for the four IO interface
                                        // classes.
                                        PositionComponent(c);
                                    }
                            }

                            //correct potvs
                            foreach (FTComponent c in circuit_components)
                            {
                                if (!string.IsNullOrEmpty(c.model.MoName))
                                {
                                    if (c.model.MoName == "ET.Source.Pot24V_ladder")
                                    {
                                        // Ladder potentials keep only two graphics objects on each
                                        // layer: 0 and 3 for 24V, 0 and 1 for 0V.
                                        foreach (FTComponent.ComponentGraphics.FTGraphicsLayer l in c.GraphProps.Layers)
                                        {
                                            int i = 0;
                                            List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject> new_graphics_objects = new List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject>();
                                            foreach (FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject obj in l.graphics_objects)
                                            {
                                                if (i == 0 || i == 3)
                                                    new_graphics_objects.Add(obj);
                                                i++;
                                            }

                                            l.SetGraphicsObjects(new_graphics_objects);
                                        }
                                    }

                                    if (c.model.MoName == "ET.Source.Pot0V_ladder")
                                    {
                                        foreach (FTComponent.ComponentGraphics.FTGraphicsLayer l in c.GraphProps.Layers)
                                        {
                                            int i = 0;
                                            List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject> new_graphics_objects = new List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject>();
                                            foreach (FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject obj in l.graphics_objects)
                                            {
                                                if (i == 0 || i == 1)
                                                    new_graphics_objects.Add(obj);
                                                i++;
                                            }

                                            l.SetGraphicsObjects(new_graphics_objects);
                                        }
                                    }
                                }
                            }

                            foreach (FTComponent c in circuit_components)
                            {
                                if (!string.IsNullOrEmpty(c.model.MoName) && c.is_signal_source)
                                {
                                    foreach (FTComponent.ComponentGraphics.FTGraphicsLayer l in c.GraphProps.Layers)
                                    {
                                        // Signal-source layers default to default4 are renamed
                                        // after their wave forms.
                                        if (l.name == "default") l.name = "AC_square";
                                        else if (l.name == "default1") l.name = "AC_sinusoid";
                                        else if (l.name == "default2") l.name = "AC_triangular";
                                        else if (l.name == "default3") l.name = "DC";
                                        else if (l.name == "default4") l.name = "Profile";
                                    }

                                    // With fewer than four layers, the DC and Profile layers are
                                    // cloned from the shared icon, aligned by their reference
                                    // point and hidden.
                                    if (c.GraphProps.Layers.Length < 4)
                                    {
                                        List<FTComponent.ComponentGraphics.FTGraphicsLayer> new_layers = new List<FTComponent.ComponentGraphics.FTGraphicsLayer>();
                                        new_layers.AddRange(c.GraphProps.Layers);

                                        FTComponent mo_sample = SharedResources.COMP_ICON_ELEC;
                                        foreach (FTComponent.ComponentGraphics.FTGraphicsLayer l in mo_sample.GraphProps.Layers)
                                        {
                                            if (l.name.StartsWith("DC") || l.name.StartsWith("Profile"))
                                            {
                                                FTComponent.ComponentGraphics.FTGraphicsLayer l_clone = l.Clone(true, true);
                                                l_clone.SetOffset(-l_clone.reference_x, -l_clone.reference_y);
                                                new_layers.Add(l_clone);
                                                l_clone.visible = false;
                                            }
                                        }

                                        c.GraphProps.Layers = new_layers.ToArray();
                                    }

                                    int wave_form;
                                    // Stored wave form numbers are shifted by one: 0 becomes 1.
                                    if (c.model.TryGetValue("waveForm", out wave_form))
                                        c.model.Set("waveForm", wave_form + 1);
                                }
                            }

                            foreach (FTComponent c in circuit_components)
                            {
                                try
                                {
                                    // Adjusts symbols at scale 1; auxiliary components leave the
                                    // parts list; errors skip the component.
                                    c.AdjustSymbols(Kb, 1.0, false);
                                    if (c.is_auxiliary)
                                        c._include_in_part_list = false;
                                }
                                catch
                                {
                                }
                            }

                            //connector designations, label offsets and connector labels
                            FTCircuit.circuit_hashtable<FTComponent> connector_labels = new FTCircuit.circuit_hashtable<FTComponent>();
                            foreach (FTComponent go in circuit_components)
                            {
                                try
                                {
                                    if (go.model.MoName != null)
                                    {
                                        FTKB.KBClass mo = Kb.GetMathObject(go.model.MoName);
                                        if (mo != null)
                                        {
                                            foreach (FTConnector cn in go.GetAllConnectors())
                                            {
                                                // Connectors without designation get a default one,
                                                // and knowledge-base gate offsets are added to the
                                                // offset lists.
                                                if (cn.designation == null)
                                                    SetDefaultDesignation(mo, cn);

                                                AddGateOffset(mo.GetSlot("offset-x", false), go, cn, dx_list);
                                                AddGateOffset(mo.GetSlot("offset-y", false), go, cn, dy_list);
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                // Labels are created per component, then centred and placed by
                                // offset.
                                FTComponent[] labels = go.CreateConnectorLabels(true, 1.0, Kb, null);
                                if (labels == null)
                                    continue;

                                foreach (FTComponent lbl in labels)
                                {
                                    lbl.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Center;
                                    lbl.GraphProps.text_box.VerticalAlignment = FTComponent.ComponentGraphics.VerticalAlignment.Center;

                                    FTConnector owner = lbl.label_owner as FTConnector;
                                    if (owner == null)
                                        continue;

                                    // Offsets are keyed by component ID and gate mapping.
                                    string key = owner.component.ID.ToString() + "." + owner.MoGateMapping.ToString();
                                    int dx = 0;
                                    int dy = 0;
                                    if (dx_list.ContainsKey(key)) dx = dx_list[key];
                                    if (dy_list.ContainsKey(key)) dy = dy_list[key];

                                    // Without a stored offset the label goes beside the connector:
                                    // top and bottom ones move it 6 up or down and half the label
                                    // width plus 2 sideways (left when X <= 0 or the component has
                                    // one connector); left and right ones move it 6 up and
                                    // outward. Width 20 at a top connector with X = -5 gives
                                    // (-12,-6), right-aligned.
                                    if (dx == 0 && dy == 0)
                                    {
                                        FTConnector.Pos pos = owner.GetPosition();
                                        int half_width = (int)(lbl.GraphProps.extent.Width / 2 + 2);
                                        if (pos == FTConnector.Pos.Top || pos == FTConnector.Pos.Bottom)
                                        {
                                            dy += pos == FTConnector.Pos.Top ? -6 : 6;
                                            if (owner.GraphProps.position.X <= 0 || owner.component.ConnectorCount < 2)
                                            {
                                                dx -= half_width;
                                                lbl.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Right;
                                            }
                                            else
                                            {
                                                dx += half_width;
                                                lbl.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Left;
                                            }
                                        }
                                        if (pos == FTConnector.Pos.Left)
                                        {
                                            dy -= 6;
                                            dx -= half_width;
                                            lbl.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Right;
                                        }
                                        if (pos == FTConnector.Pos.Right)
                                        {
                                            dy -= 6;
                                            dx += half_width;
                                            lbl.GraphProps.text_box.HorizontalAlignment = FTComponent.ComponentGraphics.HorizontalAlignment.Left;
                                        }
                                    }

                                    double rotation = (int)Math.Round(go.GraphProps.rotation);
                                    if (dx != 0 || dy != 0)
                                    {
                                        // Offsets of 1024 or more in magnitude are scaled down by
                                        // 1024, mirrored components flip them, and the result is
                                        // rotated with the component.
                                        dx = (int)(Math.Abs(dx) < 1024 ? dx : dx / 1024f);
                                        dy = (int)(Math.Abs(dy) < 1024 ? dy : dy / 1024f);
                                        if (go.GraphProps.m_x_scale < 0) dx = -dx;
                                        if (go.GraphProps.m_y_scale < 0) dy = -dy;

                                        double offset_x = FTObject.rotate_point(1, rotation, dx, dy);
                                        double offset_y = FTObject.rotate_point(0, rotation, dx, dy);
                                        lbl.GraphProps.origin.Offset(offset_x, offset_y);
                                    }

                                    // Mechanical labels get a rectangular frame; labels of
                                    // rotating connectors follow the component rotation.
                                    if (owner.connector_type == FTObject.ConnectorType.MechanicalLabel)
                                        lbl.GraphProps.text_box.text_frame_style = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;

                                    if (owner.follows_rotation)
                                        lbl.GraphProps.rotation = go.NormalizeRotation(go.GraphProps.rotation);
                                }
                                connector_labels.AddRange(labels);
                            }
                            // Labels join the result after all components have been processed.
                            circuit_components.AddRange(connector_labels);

                            // Groups connectors by switch identity via RegisterSwitchId; valve
                            // solenoid connectors are registered first.
                            Dictionary<string, List<FTConnector>> uniq_switch_IDs = new Dictionary<string, List<FTConnector>>();
                            foreach (FTComponent c in circuit_components)
                            {
                                if (c.electr == null)
                                    continue;

                                if (c.electr._esymbol == "directional-valve" || c.electr._esymbol == "proportional-valve")
                                {
                                    foreach (FTConnector cn in c.GetAllConnectors())
                                    {
                                        if (cn.connector_type == FTObject.ConnectorType.ElectricLabel || cn.connector_type == FTObject.ConnectorType.PropElectricLabel)
                                        {
                                            if (cn.electr_connection != null && !cn.electr_connection.is_contact)
                                                RegisterSwitchId(uniq_switch_IDs, cn);
                                        }
                                    }
                                }
                            }

                            //replace legacy flowmeters and cartridge valves
                            foreach (FTComponent c in circuit_components)
                            {
                                if (c.model == null || c.model.MoName == null)
                                    continue;

                                double a_b;
                                // Cartridge opener 01 with A_B below 1e-05 becomes opener 02:
                                // layer 0 hidden, layer 2 shown, A_B removed.
                                if (c.model.MoName == "Hyd.PressureValve.CartridgeValveOpener01" && c.model.TryGetValue("A_B", out a_b) && a_b < 1e-05)
                                {
                                    c.model.MoName = "Hyd.PressureValve.CartridgeValveOpener02";
                                    c._relative_descr = "CartridgeValveOpenerH2";
                                    c.GraphProps.Layers[0].visible = false;
                                    c.GraphProps.Layers[2].visible = true;
                                    c.model.Parameter.Remove("A_B");
                                }

                                // Legacy flowmeters are converted by ConvertFlowmeter.
                                if (c.model.MoName == "Hyd.Sensor.Flowmeter")
                                    ConvertFlowmeter(c, "Hyd.Sensor.Flowmeter03", "FlowmeterH3", standard_line_width);

                                if (c.model.MoName == "Pneu.Sensor.Flowmeter")
                                    ConvertFlowmeter(c, "Pneu.Sensor.Flowmeter03", "FlowmeterP3", standard_line_width);
                            }

                            foreach (FTComponent c in circuit_components)
                            {
                                // Auxiliary components with pos0 to pos5 slots: the slot value,
                                // comma read as point, pins x(i+1)1 and x(i+1)2 when it lies
                                // outside them. pos2 "0,05" with x31 = 0.1 sets both x31 and x32
                                // to 0.05.
                                if (!c.is_auxiliary || c.Slots == null)
                                    continue;

                                for (int i = 0; i < 6; i++)
                                {
                                    string pos_key = "pos" + i.ToString();
                                    double pos_value;
                                    if (!c.Slots.ContainsKey(pos_key) || !double.TryParse(c.Slots[pos_key].Replace(",", "."), NumberStyles.Float, nfi, out pos_value))
                                        continue;

                                    string lower_name = "x" + (i + 1).ToString() + "1";
                                    string upper_name = "x" + (i + 1).ToString() + "2";
                                    double lower, upper;
                                    c.model.TryGetValue(lower_name, out lower);
                                    c.model.TryGetValue(upper_name, out upper);
                                    if (pos_value < lower || pos_value > upper)
                                    {
                                        c.model.Set(lower_name, pos_value);
                                        c.model.Set(upper_name, pos_value);
                                    }
                                }
                            }

                            //add relay contact symbols
                            foreach (FTComponent c in circuit_components)
                            {
                                if (string.IsNullOrEmpty(c.model.MoName))
                                    continue;

                                // Relay-like components join tri_connections with an empty
                                // designation unless already present: contacts from the knowledge
                                // base plus relays, solenoids, amplifiers, switches and comparator
                                // cards by class.
                                FTKB.KBClass mo = Kb.GetMathObjectBySymbol(c._relative_descr);
                                bool relay_like = (mo != null && !string.IsNullOrEmpty(mo._esymbol) && mo.is_contact)
                                    || c.model.MoName.StartsWith("ET.Relay.Relay")
                                    || c.model.MoName.StartsWith("ET.Relay.ValveSolenoid")
                                    || c.model.MoName.StartsWith("ET.Relay.ValveContSolenoid")
                                    || c.model.MoName.StartsWith("ET.Controller.PropAmplifier")
                                    || c.model.MoName.StartsWith("ET.Switch")
                                    || c.model.MoName.StartsWith("ET.Controller.ComparatorCard");

                                if (relay_like && !tri_connections.ContainsKey(c))
                                    tri_connections.Add(c, "");
                            }

                            //add relay-like switches
                            foreach (FTComponent rc in tri_connections.Keys)
                            {
                                if (rc.model.MoName != null && rc.model.MoName.StartsWith("ET.Controller.PropAmplifier1Ch"))
                                {
                                    // One-channel amplifiers get an electric connector A on the
                                    // right edge with the l1 designation.
                                    FTConnector el_con = new FTConnector(FTObject.ConnectorType.ElectricLabel);
                                    el_con.designation = tri_connections[rc];
                                    el_con.GraphProps.position = new PointD(rc.GraphProps.extent.Width / 2, 0);
                                    el_con.electr_connection = new FTConnector.ElectrConnection();
                                    el_con.electr_connection.description = "~ElectricPropValveActuation";
                                    el_con.electr_connection.target_types = "prop-solenoid-coil";

                                    el_con.ident = "A";

                                    rc.AddConnector(rc.GraphProps.Layers[0], el_con);
                                }
                                else if (rc.model.MoName != null && rc.model.MoName.StartsWith("ET.Controller.PropAmplifier2Ch"))
                                {
                                    // Two-channel amplifiers get prop-electric connectors A and B
                                    // on the right edge, 16 above and below the centre, with the
                                    // l1 and l2 designations.
                                    FTConnector el_con = new FTConnector(FTObject.ConnectorType.PropElectricLabel);
                                    if (tri_connections.ContainsKey(rc))
                                        el_con.designation = tri_connections[rc];
                                    el_con.GraphProps.position = new PointD(rc.GraphProps.extent.Width / 2, -16);
                                    el_con.electr_connection = new FTConnector.ElectrConnection();
                                    el_con.electr_connection.description = "~ElectricPropValveActuation";
                                    el_con.electr_connection.target_types = "prop-solenoid-coil";

                                    el_con.ident = "A";

                                    rc.AddConnector(rc.GraphProps.Layers[0], el_con);

                                    FTConnector el_con2 = new FTConnector(FTObject.ConnectorType.PropElectricLabel);
                                    if (tri_connections_2.ContainsKey(rc))
                                        el_con2.designation = tri_connections_2[rc];
                                    el_con2.GraphProps.position = new PointD(rc.GraphProps.extent.Width / 2, 16);
                                    el_con2.electr_connection = new FTConnector.ElectrConnection();
                                    el_con2.electr_connection.description = "~ElectricPropValveActuation";
                                    el_con2.electr_connection.target_types = "prop-solenoid-coil";

                                    el_con2.ident = "B";

                                    rc.AddConnector(rc.GraphProps.Layers[0], el_con2);

                                }
                                else if (rc.model.MoName != null && rc.GetFirstConnector() == null)
                                {
                                    // Other listed components without a connector get a hidden
                                    // contact connector at the centre. Its ident is the class
                                    // ident at the current connector count, and its type comes
                                    // from the class con-type entry "ident:type" matching that
                                    // ident, else electric label.
                                    FTObject.ConnectorType ct = FTObject.ConnectorType.ElectricLabel;

                                    FTKB.KBClass mo = Kb.GetMathObjectBySymbol(rc._relative_descr);
                                    string con_label = null;
                                    if (mo != null)
                                    {
                                        con_label = mo.GetListEntry("ident", rc.GraphProps.Layers[0].Connections.Length);

                                        if (!string.IsNullOrEmpty(mo._esymbol))
                                            for (int j = 0; ; j++)
                                            {
                                                string tmp = mo.GetListEntry("con-type", j);
                                                if (tmp == null)
                                                    break;

                                                string[] tmp2 = tmp.Split(':');
                                                if (tmp2.Length != 2)
                                                    continue;

                                                if (tmp2[0] == con_label)
                                                {
                                                    ct = XMLInOut.ConnectorType_FromStr(tmp2[1]);
                                                    break;
                                                }
                                            }
                                    }

                                    FTConnector el_con = new FTConnector(ct);
                                    // The designation goes on both component and connector.
                                    rc.designation = el_con.designation = tri_connections[rc];
                                    el_con.GraphProps.position = new PointD(0, 0);
                                    el_con.electr_connection = new FTConnector.ElectrConnection();
                                    el_con.electr_connection.is_contact = true;
                                    el_con.electr_connection.description = "~ElectricContact";
                                    rc.AddConnector(rc.GraphProps.Layers[0], el_con);

                                    if (con_label != null)
                                        el_con.ident = con_label;

                                    // The class electric symbol and switch-master flag are copied,
                                    // and masters register their connector; other known classes
                                    // get fixed symbols or register as switches.
                                    if (mo != null && !string.IsNullOrEmpty(mo._esymbol))
                                    {
                                        if (rc.electr == null)
                                            rc.electr = new FTComponent.electr_component();

                                        rc.electr._esymbol = mo._esymbol;
                                        rc.is_switch_master = mo.is_switch_master;
                                        if (rc.is_switch_master)
                                            RegisterSwitchId(uniq_switch_IDs, el_con);
                                    }
                                    else if (rc.model.MoName == "ET.Relay.ValveSolenoid")
                                    {
                                        if (rc.electr == null)
                                            rc.electr = new FTComponent.electr_component();

                                        rc.electr._esymbol = "solenoid-valve-coil";
                                    }
                                    else if (rc.model.MoName.StartsWith("ET.Relay.Relay"))
                                    {
                                        if (rc.electr == null)
                                            rc.electr = new FTComponent.electr_component();

                                        rc.electr._esymbol = "solenoid-coil";
                                    }
                                    else if (rc.model.MoName == "ET.Switch.PressureSwitch")
                                    {
                                        rc.is_switch_master = true;
                                        RegisterSwitchId(uniq_switch_IDs, el_con);
                                    }
                                    else if (rc.model.MoName == "ET.Sensor.PressureSensor")
                                    {
                                        if (rc.electr == null)
                                            rc.electr = new FTComponent.electr_component();

                                        rc.electr._esymbol = "make-contact";
                                        rc.is_switch_master = true;
                                        RegisterSwitchId(uniq_switch_IDs, el_con);
                                    }
                                    else if (rc.model.MoName == "ET.Switch.MakeSwitch" || rc.model.MoName == "ET.Switch.BreakSwitch" || rc.model.MoName == "ET.Switch.ChangeoverSwitch")
                                    {
                                        RegisterSwitchId(uniq_switch_IDs, el_con);
                                    }

                                    el_con.GraphProps.visible = false;
                                }
                            }


                            // Every component that is not a switch master links all connectors
                            // registered under its designation, except its own first one, to that
                            // first connector.
                            foreach (FTComponent rc in tri_connections.Keys)
                            {
                                if (!rc.is_switch_master)
                                {
                                    FTConnector first = rc.GetFirstConnector();
                                    if (first != null && uniq_switch_IDs.ContainsKey(rc.designation))
                                        foreach (FTConnector t2 in uniq_switch_IDs[rc.designation])
                                        {
                                            if (t2.ID != first.ID)
                                            {
                                                if (t2.electr_connection == null)
                                                    t2.electr_connection = new FTConnector.ElectrConnection();

                                                t2.electr_connection.target_id = first.ID;
                                                t2.electr_connection.source_component_id = first.component.ID;
                                            }
                                        }
                                }
                            }

                            //addTextLabels
                            foreach (FTComponent rc in tri_connections.Keys)
                            {
                                FTConnector electrLabel = rc.GetFirstConnector();
                                if (electrLabel != null)
                                {
                                    // Each listed component gets a text for its first connector's
                                    // designation, built against a temporary circuit.
                                    FTComponent h8 = FTComponent.GetConnectorTextComponent(new FTCircuit(Kb), electrLabel, electrLabel.designation, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None, true, true, false, 10);
                                    if (h8 != null)
                                        circuit_components.Add(h8);
                                }
                            }


                            foreach (FTComponent co in circuit_components)
                            {
                                try
                                {
                                    // Components with trigger_conn_pos copy LabelIn0 to LabelIn7
                                    // and LabelOut0 to LabelOut7 texts into the descriptions of
                                    // in0..7 and out0..7.
                                    if (co.trigger_conn_pos)
                                    {
                                        for (int i = 0; i < 8; i++)
                                        {
                                            string labeli = "LabelIn" + i.ToString();
                                            if (co.model.GetAttributeClass(labeli) != null)
                                            {
                                                FTKB.KBClass.FTParameter yii = co.model.GetAttributeClass("in" + i.ToString());
                                                if (yii != null)
                                                    yii.description = co.model.Get<string>(labeli);
                                            }
                                        }

                                        for (int i = 0; i < 8; i++)
                                        {
                                            string labeli = "LabelOut" + i.ToString();
                                            if (co.model.GetAttributeClass(labeli) != null)
                                            {
                                                FTKB.KBClass.FTParameter yii = co.model.GetAttributeClass("out" + i.ToString());
                                                if (yii != null)
                                                    yii.description = co.model.Get<string>(labeli);
                                            }
                                        }

                                    }
                                }
                                catch
                                {
                                }
                            }

                            foreach (FTComponent finderLogo in circuit_components)
                            {
                                try
                                {
                                    // LOGO Hi blocks rename connector A to Q.
                                    if (finderLogo.model != null && finderLogo.model.MoName == "Digital.Logo.Hi")
                                    {
                                        FTConnector x5 = finderLogo.GetConnector("A");
                                        if (x5 != null)
                                            x5.ident = "Q";
                                    }
                                }
                                catch
                                {
                                }
                            }

                            //correct line coordinates
                            foreach (FTComponent go in circuit_components)
                            {
                                foreach (FTConnector cn in go.GetAllConnectors())
                                {
                                    if (cn.line != null)
                                    {
                                        FTConnector org_con = cn.connection;
                                        // For connectors with a line whose both ends have original
                                        // positions, a moved connector is offset by the distance
                                        // moved, and the line is recalculated when either end
                                        // moved. A connector only has an entry if it was connected
                                        // when org_pos was built.
                                        if (org_pos.ContainsKey(cn.ID) && org_pos.ContainsKey(org_con.ID))
                                        {
                                            PointD o1 = org_pos[cn.ID];
                                            PointD o2 = org_pos[org_con.ID];

                                            if (!FTCompare.DoubleEquals(cn.Center, o1))
                                                cn.Offset(cn, cn.Center.X - o1.X, cn.Center.Y - o1.Y);

                                            if (!FTCompare.DoubleEquals(cn.Center, o1) || !FTCompare.DoubleEquals(org_con.Center, o2))
                                                cn.line.Recalculate();
                                        }
                                    }
                                }
                            }

                            #region paper sizes
                            // With a WBT set, the page becomes twice the converted right and
                            // bottom extent, in millimetres.
                            if (lo_options.wbt != FT_WBT.WBT_NONE)
                            {
                                RectangleD bnds = FTCircuit.GetRealExtent(circuit_components);
                                lo_options.page_width = FTConvert.ConvertLength(bnds.Width + bnds.Left, FTUnitLength.Unit_mm) * 2;
                                lo_options.page_height = FTConvert.ConvertLength(bnds.Height + bnds.Top, FTUnitLength.Unit_mm) * 2;
                                lo_options.unit = FTUnitLength.Unit_mm;
                            }
                            #endregion

                            return circuit_components;
                        }
                        catch
                        {
                            // Any failure in reading or post-processing closes the stream and
                            // returns null.
                            fs.Close();
                            return null;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets a connector's port letter from its ident; the label pass calls it only for
        /// connectors without one. Directional valves and four pressure valves use fixed tables, so
        /// FourPins C3 becomes P; other classes use the first matching "ident:designation" entry of
        /// their default-id slot. Unmatched idents stay without designation.
        /// </summary>
        private static void SetDefaultDesignation(FTKB.KBClass mo, FTConnector cn)
        {
            if (mo.name == "Hyd.DirectionalValve.TwoPins")
            {
                if (cn.ident == "C1") cn.designation = "A";
                else if (cn.ident == "C2") cn.designation = "P";
            }
            else if (mo.name == "Hyd.DirectionalValve.ThreePins")
            {
                if (cn.ident == "C1") cn.designation = "A";
                else if (cn.ident == "C2") cn.designation = "P";
                else if (cn.ident == "C3") cn.designation = "T";
            }
            else if (mo.name == "Hyd.DirectionalValve.FourPins")
            {
                if (cn.ident == "C1") cn.designation = "A";
                else if (cn.ident == "C2") cn.designation = "B";
                else if (cn.ident == "C3") cn.designation = "P";
                else if (cn.ident == "C4") cn.designation = "T";
            }
            else if (mo.name == "Hyd.DirectionalValve.FivePins")
            {
                if (cn.ident == "C1") cn.designation = "B";
                else if (cn.ident == "C2") cn.designation = "C";
                else if (cn.ident == "C3") cn.designation = "D";
                else if (cn.ident == "C4") cn.designation = "A";
                else if (cn.ident == "C5") cn.designation = "E";
            }
            else if (mo.name == "Hyd.DirectionalValve.SixPins")
            {
                if (cn.ident == "C1") cn.designation = "B";
                else if (cn.ident == "C2") cn.designation = "C";
                else if (cn.ident == "C3") cn.designation = "D";
                else if (cn.ident == "C4") cn.designation = "E";
                else if (cn.ident == "C5") cn.designation = "A";
                else if (cn.ident == "C6") cn.designation = "F";
            }
            else if (mo.name == "Hyd.DirectionalValve.EightPins")
            {
                if (cn.ident == "C1") cn.designation = "B";
                else if (cn.ident == "C2") cn.designation = "C";
                else if (cn.ident == "C3") cn.designation = "D";
                else if (cn.ident == "C4") cn.designation = "E";
                else if (cn.ident == "C5") cn.designation = "F";
                else if (cn.ident == "C6") cn.designation = "A";
                else if (cn.ident == "C7") cn.designation = "G";
                else if (cn.ident == "C8") cn.designation = "H";
            }
            else if (mo.name == "Hyd.PressureValve.PressureRegulator3Way")
            {
                if (cn.ident == "A" || cn.ident == "P" || cn.ident == "T") cn.designation = cn.ident;
            }
            else if (mo.name == "Hyd.PressureValve.PressureSequenceValve02")
            {
                if (cn.ident == "P" || cn.ident == "X" || cn.ident == "A") cn.designation = cn.ident;
            }
            else if (mo.name == "Hyd.PressureValve.PressureReliefValvePiloted01")
            {
                if (cn.ident == "A" || cn.ident == "B") cn.designation = cn.ident;
            }
            else if (mo.name == "Hyd.PressureValve.PressureReliefValve01")
            {
                if (cn.ident == "P" || cn.ident == "T") cn.designation = cn.ident;
            }
            else
            {
                // Entries that are not strings or lack exactly one ':' are skipped.
                FTKB.KBClass.SlotValue defaults = mo.GetSlot("default-id", false);
                if (defaults == null || defaults.values.Count < 1)
                    return;

                for (int i = 0; i < defaults.values.Count; i++)
                {
                    string entry = defaults.values[i] as string;
                    if (entry == null)
                        continue;

                    string[] parts = entry.Split(':');
                    if (parts.Length == 2 && cn.ident == parts[0])
                    {
                        cn.designation = parts[1];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the first "gate:offset" entry of a knowledge-base offset slot matching the
        /// connector's gate mapping and stores the offset under "componentID.gate". A new key takes
        /// the offset; an existing key, set from the file, is increased only for connectors that
        /// follow rotation, so 2 plus 4 gives 6. A non-numeric offset throws to the caller's catch.
        /// </summary>
        private static void AddGateOffset(FTKB.KBClass.SlotValue offsets, FTComponent go, FTConnector cn, Dictionary<string, int> offset_list)
        {
            if (offsets == null || offsets.values.Count < 1)
                return;

            for (int i = 0; i < offsets.values.Count; i++)
            {
                string entry = offsets.values[i] as string;
                if (entry == null)
                    continue;

                string[] parts = entry.Split(':');
                if (parts.Length != 2 || cn.MoGateMapping != parts[0])
                    continue;

                string key = go.ID.ToString() + "." + cn.MoGateMapping;
                int offset = int.Parse(parts[1]);
                if (offset_list.ContainsKey(key))
                {
                    if (cn.follows_rotation)
                        offset_list[key] = offset_list[key] + offset;
                }
                else
                {
                    offset_list.Add(key, offset);
                }
                break;
            }
        }

        /// <summary>
        /// Drops layer 1 of every legacy flowmeter that has more than one layer; only those with
        /// MEASURE_VOL T switch to the given class and symbol name and get a five-point volume
        /// mark, 10 wide and 8 high around the origin, appended to layer 0's objects.
        /// </summary>
        private static void ConvertFlowmeter(FTComponent c, string mo_name, string relative_descr, double line_width)
        {
            if (c.GraphProps.Layers.Length > 1)
                c.GraphProps.RemoveLayer(c.GraphProps.Layers[1]);

            if (c.Slots == null || !c.Slots.ContainsKey("MEASURE_VOL") || c.Slots["MEASURE_VOL"] != "T")
                return;

            c.model.MoName = mo_name;
            c._relative_descr = relative_descr;

            List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject> objs = new List<FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject>();
            foreach (FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject obj in c.GraphProps.Layers[0].graphics_objects)
                objs.Add(obj);

            FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject volume_mark = default(FTComponent.ComponentGraphics.FTGraphicsLayer.FTGraphicsObject);
            PointD[] points = new PointD[]
            {
                new PointD(-5, 4),
                new PointD(-5, -4),
                new PointD(0, 0),
                new PointD(5, -4),
                new PointD(5, 4)
            };
            volume_mark.SetPath(points, line_width, Color.Black, Color.Transparent, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
            objs.Add(volume_mark);
            c.GraphProps.Layers[0].SetGraphicsObjects(objs);
        }
    }
}
