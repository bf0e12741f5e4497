/*
 * Shows selectable thumbnails of circuit symbols, pictures and IMX-assembled variants for a part
 * in a FlowLayoutPanel, and turns the user's checks into lists of PartSymbol entries. It works in
 * two modes. The list-mode constructor builds one preview per entry of a PartWithSymbols list at
 * once. The other constructor stores lookup delegates and mapping filters, and LoadSymbols later
 * fills the panel from a DkiDbStruct. Every preview goes through AddPreview, which creates a panel
 * with a checkbox and picture box and records the checkbox's components in checkBoxSymbols, the
 * dictionary that the selection, domain, sync and scale methods all read. Clicks, the context menu
 * and the Select methods change checkboxes and raise SelectionChanged, while SetScale clears and
 * rebuilds all previews at the shared PreviewScale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using GalriVia;
using FluidTools.Properties;
using System.Runtime.Caching;

namespace FluidTools
{
    /// <summary>
    /// Exceptions during loading, selection and layout are mostly caught and dropped, so a failure
    /// shows up as a missing preview or a shorter list rather than as an error.
    /// </summary>
    public class SymbolPreviewControl : UserControl
    {
        /// <summary>
        /// Static, so a size chosen in one control's context menu applies to every instance and to
        /// controls created later. Preview sizes are the base size times this value, rounded: 160
        /// by 138 at 0.75 gives 120 by 104, because Math.Round takes 103.5 to the even 104.
        /// </summary>
        public static double PreviewScale = 1.0;

        /// <summary>
        /// Set only by the list constructor. It makes pictureBox_Click clear listCheckBoxes instead
        /// of checkBoxSymbols, enables GetListSelection, and makes SetScale rebuild from list
        /// instead of calling LoadSymbols.
        /// </summary>
        private bool isListMode;
        /// <summary>
        /// Packed picture index read by GetPicture. When imageZip is not null it takes precedence,
        /// and its value is only tested for null, since GetPictureFromZip reads
        /// SharedResources._f289e_.
        /// </summary>
        private byte[] imageDb;
        private string imageZip;
        /// <summary>
        /// Pixel size of each thumbnail, recomputed from baseWidth and baseHeight whenever SetScale
        /// changes PreviewScale.
        /// </summary>
        private int previewWidth;
        private int previewHeight;
        private FlowLayoutPanel flowPanel;
        /// <summary>
        /// When set, LoadSymbols keeps only entries whose symbol name equals it. AddPreview then
        /// disables every checkbox, so pictureBox_Click ignores clicks too.
        /// </summary>
        private string sym_name;
        /// <summary>
        /// Together with mappingFirst and mappingSecond these choose which remapping entries
        /// LoadSymbols shows; insertC also hides the part picture.
        /// </summary>
        private bool insertP = false;
        private bool insertC = false;
        private GalriVia.FTKB kb;

        /// <summary>
        /// Supplied by the second constructor; the list constructor leaves all four null.
        /// </summary>
        private GetSymbolBySymNameDelegate GetSymbolBySymName;
        private AssembleIdentCodeDelegate AssembleIdentCode;
        private AssembleIdentCodeIMXBgDelegate AssembleIdentCodeIMXBg;
        private AssembleIdentCodesIMXDelegate AssembleIdentCodesIMX;

        /// <summary>
        /// The struct most recently passed to LoadSymbols. SyncMappedSymbols reads its partno,
        /// AddPreview assigns its reference designation to picture components, and SetScale reloads
        /// from it.
        /// </summary>
        private XMLInOut.DkiDbStruct dbStruct;

        /// <summary>
        /// Raised after picture clicks, checkbox clicks, SelectAll and SelectDomain, each time with
        /// the list from the parameterless GetSelection, not GetListSelection.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        /// <summary>
        /// Raised from a background IMX task's continuation when the task returns true. It carries
        /// the struct saved in bg_tasks when the task started, not the current dbStruct.
        /// </summary>
        public event EventHandler<DbStructEventArgs> BackgroundSymbolsLoaded;

        /// <summary>
        /// Index i of listCheckBoxes was created for list.Symbols[i], so each checked box maps back
        /// to its source entry by position. Outside list mode the result is empty.
        /// </summary>
        public List<XMLInOut.PartWithSymbols.PartSymbol> GetListSelection()
        {
            var res = new List<XMLInOut.PartWithSymbols.PartSymbol>();
            if (isListMode)
            {
                for (int i = 0; i < listCheckBoxes.Count; ++i)
                    if (listCheckBoxes[i].Checked)
                        res.Add(new XMLInOut.PartWithSymbols.PartSymbol(list.Symbols[i].PartNoRemapEntry, list.Symbols[i]._f49cd_));
            }
            return res;
        }

        /// <summary>
        /// Collects checked previews that carry a remapping tag, writing every tagged checkbox's
        /// state, checked or not, back into its tag's Selected flag. Checked entries are then
        /// ordered by DomainRank, so domains MFS, PFS and EFS come out as MFS, EFS, PFS.
        /// </summary>
        public List<XMLInOut.PartWithSymbols.PartSymbol> GetSelection()
        {
            var res = new List<XMLInOut.PartWithSymbols.PartSymbol>();
            try
            {
                foreach (CheckBox chk in checkBoxSymbols.Keys)
                    if (chk.Tag is SharedResources.PartNoRemap.PartNoRemapEntry)
                    {
                        SharedResources.PartNoRemap.PartNoRemapEntry tag = (SharedResources.PartNoRemap.PartNoRemapEntry)chk.Tag;
                        tag.Selected = chk.Checked;
                        if (chk.Checked)
                        {
                            res.Add(new XMLInOut.PartWithSymbols.PartSymbol(tag, checkBoxSymbols[chk]));
                        }
                    }
                if (res.Count > 0)
                {
                    // The comparison returns the rank difference. Ranks lie between 10 and 100, so
                    // the subtraction cannot overflow. List.Sort is not stable, so entries of
                    // equal rank may change their relative order.
                    res.Sort(delegate (XMLInOut.PartWithSymbols.PartSymbol a, XMLInOut.PartWithSymbols.PartSymbol b) { return DomainRank(a) - DomainRank(b); });

                    // Each Insert(0) goes before the entries inserted earlier, so these front
                    // entries end up in the reverse of the dictionary's enumeration order.
                    foreach (CheckBox chk in checkBoxSymbols.Keys)
                        if (chk.Tag is SharedResources.PartNoRemap.PartNoRemapEntry)
                        {
                            SharedResources.PartNoRemap.PartNoRemapEntry tag = (SharedResources.PartNoRemap.PartNoRemapEntry)chk.Tag;
                            // Entries with sort order 0 or flag Standard are put in front whether
                            // checked or not, so they are always part of a non-empty selection. A
                            // checked one appears twice.
                            if (tag.SortOrder == 0 || tag.Standard)
                                res.Insert(0, new XMLInOut.PartWithSymbols.PartSymbol(tag, checkBoxSymbols[chk]));
                        }
                }
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// Ranks by the first character of the domain: M 10, E 20, P 30, 9 40, any other character
        /// 50, empty 90, no remapping entry 100. For example domain EFS ranks 20 and sorts after
        /// MFS at 10. An exception also yields 50.
        /// </summary>
        private int DomainRank(XMLInOut.PartWithSymbols.PartSymbol a)
        {
            try
            {
                if (a.PartNoRemapEntry == null)
                    return 100;
                if (string.IsNullOrEmpty(a.PartNoRemapEntry.Domain))
                    return 90;
                if (a.PartNoRemapEntry.Domain.StartsWith("M"))
                    return 10;
                if (a.PartNoRemapEntry.Domain.StartsWith("E"))
                    return 20;
                if (a.PartNoRemapEntry.Domain.StartsWith("P"))
                    return 30;
                if (a.PartNoRemapEntry.Domain.StartsWith("9"))
                    return 40;
            }
            catch
            {
            }
            return 50;
        }

        /// <summary>
        /// Rebuilds a selection from an earlier list and collapses IMX domain previews back into
        /// one entry each. A preview added with all_pnx and all_sym maps through selected_all_px to
        /// a shared merged entry. The first such entry is added once with the full circuit from
        /// selected_all_symbols, and later ones only append their domain. Example: entries for MFS
        /// then EFS that share merged entry P give one result whose P.Domain ends as MFS;EFS. All
        /// other entries are copied as given.
        /// </summary>
        public List<XMLInOut.PartWithSymbols.PartSymbol> GetSelection(List<XMLInOut.PartWithSymbols.PartSymbol> dbs)
        {
            var res = new List<XMLInOut.PartWithSymbols.PartSymbol>();
            try
            {
                // Merged entries already emitted in this call. The first entry resets their Domain
                // before any append, so repeated calls don't keep lengthening it.
                var added_px = new HashSet<SharedResources.PartNoRemap.PartNoRemapEntry>();
                foreach (XMLInOut.PartWithSymbols.PartSymbol entry in dbs)
                {
                    SharedResources.PartNoRemap.PartNoRemapEntry pnx = entry.PartNoRemapEntry;
                    if (dbs != null)
                    {
                        try
                        {
                            // Previews made without all_sym have a null value in selected_all_px,
                            // and entries this control never made have no key, so both take the
                            // else branch and are kept unchanged.
                            if (selected_all_symbols.ContainsKey(pnx) && selected_all_px.ContainsKey(pnx) && selected_all_px[pnx] != null)
                            {
                                if (added_px.Contains(selected_all_px[pnx]))
                                {
                                    //add additional domain to merged px
                                    var mpx = selected_all_px[pnx];
                                    mpx.Domain = mpx.Domain + ";" + pnx.Domain;
                                }
                                else
                                {
                                    selected_all_px[pnx].Domain = pnx.Domain;
                                    added_px.Add(selected_all_px[pnx]);
                                    res.Add(new XMLInOut.PartWithSymbols.PartSymbol(selected_all_px[pnx], selected_all_symbols[pnx]));
                                }
                            }
                            else res.Add(new XMLInOut.PartWithSymbols.PartSymbol(pnx, entry._f49cd_));
                        }
                        catch
                        {
                        }
                    }
                }
                // The front insertion works as in the parameterless overload but is taken from all
                // current checkboxes, not from dbs, and it happens without the rank sort.
                if (res.Count > 0)
                {
                    foreach (CheckBox chk in checkBoxSymbols.Keys)
                        if (chk.Tag is SharedResources.PartNoRemap.PartNoRemapEntry)
                        {
                            SharedResources.PartNoRemap.PartNoRemapEntry tag = (SharedResources.PartNoRemap.PartNoRemapEntry)chk.Tag;
                            if (tag.SortOrder == 0 || tag.Standard)
                                res.Insert(0, new XMLInOut.PartWithSymbols.PartSymbol(tag, checkBoxSymbols[chk]));
                        }
                }
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// With a set, each tagged checkbox is checked when any ';'-separated part of its Domain is
        /// in the set and unchecked otherwise; tags with a null Domain keep their state. Example:
        /// Domain MFS;EFS with set {EFS} gets checked. With null and the SymbolTypeFirstAvailable
        /// option on, only the first tagged checkbox is looked at: it is checked unless its sort
        /// order is 99, and the method returns at once.
        /// </summary>
        public void SelectDomains(HashSet<string> domains)
        {
            bool found = false;
            foreach (CheckBox chk in checkBoxSymbols.Keys)
            {
                SharedResources.PartNoRemap.PartNoRemapEntry tag = chk.Tag as SharedResources.PartNoRemap.PartNoRemapEntry;
                if (tag != null)
                {
                    if (domains == null)
                    {
                        if (GalriVia.Options.FTOptions.SymbolTypeFirstAvailable.Value && tag.SortOrder != 99)
                            chk.Checked = true;
                        return;
                    }
                    if (tag.Domain != null)
                    {
                        bool match = false;
                        foreach (string domain in tag.Domain.Split(';'))
                        {
                            if (domains.Contains(domain))
                            {
                                match = true;
                                found = true;
                            }
                        }
                        chk.Checked = match;
                    }
                }
            }
            // Falls back to the null branch when no checkbox matched, so with the option on the
            // first tagged preview may be checked instead of none.
            if (domains != null && !found && GalriVia.Options.FTOptions.SymbolTypeFirstAvailable.Value)
                SelectDomains(null);
        }

        /// <summary>
        /// With names, each tagged checkbox is checked exactly when its name is in the set. A tag
        /// with an empty SymbolName and a non-empty Domain is matched by its Domain instead.
        /// Without names, the first tagged checkbox whose sort order is not 99 is checked only if
        /// selectFirst is true, and then every checkbox goes through SyncMappedSymbols. The result
        /// is false on every path.
        /// </summary>
        public bool SelectSymbols(bool selectFirst, HashSet<string> sel_sym_names)
        {
            try
            {
                if (sel_sym_names != null)
                {
                    foreach (CheckBox chk in checkBoxSymbols.Keys)
                    {
                        SharedResources.PartNoRemap.PartNoRemapEntry tag = chk.Tag as SharedResources.PartNoRemap.PartNoRemapEntry;
                        if (tag != null)
                        {
                            if (tag.SymbolName == "" && !string.IsNullOrEmpty(tag.Domain))
                                chk.Checked = sel_sym_names.Contains(tag.Domain);
                            else
                                chk.Checked = sel_sym_names.Contains(tag.SymbolName);
                        }
                    }
                }
                else
                {
                    CheckBox first = null;
                    foreach (CheckBox chk in checkBoxSymbols.Keys)
                    {
                        SharedResources.PartNoRemap.PartNoRemapEntry tag = chk.Tag as SharedResources.PartNoRemap.PartNoRemapEntry;
                        if (tag != null && first == null && tag.SortOrder != 99)
                            first = chk;
                    }
                    if (selectFirst && first != null)
                        first.Checked = true;
                    foreach (CheckBox chk in checkBoxSymbols.Keys)
                        SyncMappedSymbols(chk);
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Maps each checkbox AddPreview created since the last Clear or LoadSymbols to the
        /// components of its preview; its keys are the set of previews that the selection methods
        /// walk. Image previews get a one-component list holding a Bitmap component.
        /// </summary>
        private Dictionary<CheckBox, FTCircuit.ComponentList<FTComponent>> checkBoxSymbols = new Dictionary<CheckBox, FTCircuit.ComponentList<FTComponent>>();
        /// <summary>
        /// Both keyed by a preview's own tag: the full all-domain circuit and the merged entry the
        /// preview belongs to, null for previews added without them. GetSelection(dbs) merges
        /// domain previews through these. Neither Clear nor LoadSymbols empties them, so entries
        /// from earlier loads remain.
        /// </summary>
        private Dictionary<SharedResources.PartNoRemap.PartNoRemapEntry, FTCircuit.ComponentList<FTComponent>> selected_all_symbols = new Dictionary<SharedResources.PartNoRemap.PartNoRemapEntry, FTCircuit.ComponentList<FTComponent>>();
        private Dictionary<SharedResources.PartNoRemap.PartNoRemapEntry, SharedResources.PartNoRemap.PartNoRemapEntry> selected_all_px = new Dictionary<SharedResources.PartNoRemap.PartNoRemapEntry, SharedResources.PartNoRemap.PartNoRemapEntry>();
        /// <summary>
        /// Every box, checkbox and panel that AddPreview made, so Clear can dispose them and their
        /// pictures after removing them from the flow panel.
        /// </summary>
        private List<Control> createdControls = new List<Control>();
        /// <summary>
        /// Source for list mode; listCheckBoxes follows the order of its Symbols.
        /// </summary>
        private GalriVia.XMLInOut.PartWithSymbols list;
        /// <summary>
        /// Values the View menu passes to SetScale. scaleMedium is also the threshold for the
        /// menu's check marks.
        /// </summary>
        private double scaleMedium = 1.0;
        private double scaleLarge = 2.0;
        private double scaleSmall = 0.75;
        /// <summary>
        /// Unscaled preview size from the constructor; SetScale multiplies it by PreviewScale.
        /// </summary>
        private int baseWidth = 160;
        private int baseHeight = 138;
        /// <summary>
        /// Passed through to AssembleIdentCode as its call_symbol_service argument.
        /// </summary>
        private bool callSymbolService = true;
        /// <summary>
        /// ObjectID_Value and ParentID_Value of the mapping given to the second constructor. A
        /// mappingFirst of -1 means no mapping and lets every remapping entry through the filter in
        /// LoadSymbols.
        /// </summary>
        private int mappingFirst = -1;
        private int mappingSecond = -1;
        /// <summary>
        /// When false, SyncMappedSymbols does nothing, so checking one remapping entry leaves other
        /// entries of equal sort order alone.
        /// </summary>
        private bool syncSymbols = true;
        /// <summary>
        /// Centres a label horizontally and anchors it at its bottom edge. Only the second
        /// constructor sets these alignments; in list mode the StringFormat defaults apply.
        /// </summary>
        private StringFormat labelFormat = new StringFormat();
        /// <summary>
        /// Cleared when an IMX call reports failure; after that, LoadSymbols on this control skips
        /// IMX assembly.
        /// </summary>
        private bool imxAvailable = true;
        /// <summary>
        /// Background IMX requests by ident key. This code adds keys and doesn't remove them, so
        /// each key starts at most one task per control, and the continuation reads the struct
        /// saved here.
        /// </summary>
        private Dictionary<string, XMLInOut.DkiDbStruct> bg_tasks = new Dictionary<string, XMLInOut.DkiDbStruct>();
        private List<CheckBox> listCheckBoxes = new List<CheckBox>();

        /// <summary>
        /// Builds all previews at once from lst and checks the first preselectCount of them.
        /// Example: with preselectCount 2 and four symbols the first two are checked, since count++
        /// compares before it increments. The lookup delegates, dbStruct and mapping fields stay
        /// unset in this mode.
        /// </summary>
        public SymbolPreviewControl(FlowLayoutPanel panel, bool call_symbol_service, XMLInOut.PartWithSymbols lst, int w, int h, int preselectCount)
        {
            this.flowPanel = panel;
            this.callSymbolService = call_symbol_service;
            this.InitializeComponent();
            // Both constructors translate the context menu texts right after InitializeComponent
            // creates the items.
            SharedResources.TranslateControls(contextMenuStripPic.Items);
            baseWidth = w;
            baseHeight = h;
            previewWidth = (int)Math.Round(w * PreviewScale);
            previewHeight = (int)Math.Round(h * PreviewScale);

            isListMode = true;
            this.list = lst;
            int x = 3;
            int y = 3;
            int count = 0;
            foreach (XMLInOut.PartWithSymbols.PartSymbol nameSrc in list.Symbols)
            {
                var circuit = new GalriVia.FTCircuit(null, nameSrc._f49cd_);
                var cb = AddPreview(flowPanel, nameSrc.PartNoRemapEntry, circuit, null, ref x, ref y, w, h);
                listCheckBoxes.Add(cb);

                if (count++ < preselectCount)
                    cb.Checked = true;
            }
        }

        //list call with remapping
        public SymbolPreviewControl(FlowLayoutPanel panel, bool call_symbol_service, string symName, SharedResources.PartNoRemap.PartNoRemapEntry mapping, bool ins_p, bool ins_c, bool sync_symbols, byte[] bdb, string bzip, GetSymbolBySymNameDelegate get_sym, AssembleIdentCodeDelegate assemble_id, AssembleIdentCodeIMXBgDelegate assemble_imx_id_bg, AssembleIdentCodesIMXDelegate assemble_imx_id, GalriVia.FTKB kb, int w, int h)
        {
            // Only stores settings; no preview exists until LoadSymbols is called. A null mapping
            // leaves mappingFirst and mappingSecond at -1.
            this.flowPanel = panel;
            this.callSymbolService = call_symbol_service;
            this.InitializeComponent();

            SharedResources.TranslateControls(contextMenuStripPic.Items);

            baseWidth = w;
            baseHeight = h;
            previewWidth = (int)Math.Round(w * PreviewScale);
            previewHeight = (int)Math.Round(h * PreviewScale);

            imageDb = bdb;
            imageZip = bzip;
            sym_name = symName;
            if (mapping != null)
            {
                mappingFirst = mapping.ObjectID_Value;
                mappingSecond = mapping.ParentID_Value;
            }
            insertP = ins_p;
            insertC = ins_c;
            syncSymbols = sync_symbols;
            GetSymbolBySymName = get_sym;
            AssembleIdentCode = assemble_id;
            AssembleIdentCodesIMX = assemble_imx_id;
            AssembleIdentCodeIMXBg = assemble_imx_id_bg;
            this.kb = kb;

            labelFormat.Alignment = StringAlignment.Center;
            labelFormat.LineAlignment = StringAlignment.Far;
        }

        /// <summary>
        /// Looks up a picture by name, ignoring case and extension. With imageZip set, the zip path
        /// is used. Otherwise imageDb is scanned as an index of two version bytes, a 32-bit size,
        /// and then records of name, start and length, read while the stream position is below that
        /// size. Example: pic_name valve matches a record named Valve.png, because both become
        /// VALVE. A record whose start or length is not above zero, a short read, or any exception
        /// gives null.
        /// </summary>
        private Bitmap GetPicture(string pic_name)
        {
            try
            {
                if (imageDb == null && imageZip == null || string.IsNullOrEmpty(pic_name))
                    return null;

                pic_name = pic_name.ToUpper();

                byte[] fbytes = null;
                if (imageZip != null)
                {
                    return GetPictureFromZip(pic_name);
                }
                else if (imageDb != null)
                {
                    using (MemoryStream ms = new MemoryStream(imageDb))
                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        reader.ReadBytes(2); // file version
                        int fileSize = reader.ReadInt32(); // file size
                        while (ms.Position < fileSize)
                        {
                            string name = reader.ReadString(); // name of image
                            int start = reader.ReadInt32(); // start of data in original data
                            int length = reader.ReadInt32(); // length of data
                            if (Path.GetFileNameWithoutExtension(name.ToUpper()) == pic_name)
                            {
                                if (start <= 0 || length <= 0)
                                    break;
                                // Seeking to the data ends the index scan, so the loop is left
                                // right after by break or return.
                                ms.Position = start;
                                fbytes = new byte[length];
                                if (ms.Read(fbytes, 0, length) == length)
                                    break;
                                return null;
                            }
                        }
                        if (fbytes != null)
                        {
                            using (MemoryStream imageStream = new MemoryStream(fbytes))
                                return new Bitmap(imageStream);
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Removes the previews from the flow panel before disposing them and their pictures.
        /// listCheckBoxes and the selected_all dictionaries are left as they are; SetScale clears
        /// listCheckBoxes itself before rebuilding.
        /// </summary>
        public void Clear()
        {
            checkBoxSymbols.Clear();
            flowPanel.Controls.Clear();
            foreach (Control c in createdControls)
            {
                if (c is PictureBox && ((PictureBox)c).Image != null)
                    ((PictureBox)c).Image.Dispose();
                c.Dispose();
            }
            createdControls.Clear();
        }

        /// <summary>
        /// Sends all structs in one AssembleIdentCodesIMX call as three parallel arrays, where
        /// index i of each comes from db_structs[i].
        /// </summary>
        public void ProcessDbStructs(List<XMLInOut.DkiDbStruct> db_structs, List<HashSet<string>> sel_sym_names)
        {
            var ident1 = new List<string>();
            var ident2 = new List<string>();
            var partno = new List<string>();
            for (int i = 0; i < db_structs.Count; ++i)
            {
                ident1.Add(db_structs[i].ident1);
                ident2.Add(db_structs[i].ident2);
                partno.Add(db_structs[i].partno);
            }
            bool b1, b2;
            AssembleIdentCodesIMX(SharedResources.language_program, ident1.ToArray(), ident2.ToArray(), partno.ToArray(), out b1, out b2);
        }

        /// <summary>
        /// Builds the preview set for one part in this order: remapping entries or
        /// semicolon-separated symbol names, X_VARIANTS assemblies, legacy or IMX assemblies, the
        /// part picture, then attached images. Previews are appended to the flow panel, whose
        /// existing children aren't removed here; SetScale calls Clear before reloading. Afterwards
        /// SelectSymbols applies sel_sym_names or, without them, runs the sync pass. The result is
        /// false on every path; results arrive through checkBoxSymbols and, for background loads,
        /// through BackgroundSymbolsLoaded.
        /// </summary>
        public bool LoadSymbols(XMLInOut.DkiDbStruct db, HashSet<string> sel_sym_names = null, bool background = false)
        {
            dbStruct = db;
            // Only the checkbox map is reset, and it happens before the null check so that a null
            // struct leaves GetSelection with nothing stale to report.
            checkBoxSymbols.Clear();
            if (db == null)
                return false;
            try
            {
                bool firstPass = true;
                bool retried = false;
                bool variantsAdded = false;
                var visited = new HashSet<string>();
                // Runs at most twice. The first pass uses dbStruct.sym and the second
                // dbStruct.AltSym. Pictures, IMX variants and attached images are added only on
                // the second pass, so they come after the first-pass symbols.
                while (true)
                {
                    string s = (firstPass ? dbStruct.sym : dbStruct.AltSym);
                    if (visited.Contains(s))
                        break;
                    int x = 3;
                    int y = 3;
                    int w = previewWidth;
                    int h = previewHeight;
                    int count = checkBoxSymbols.Count;
                    x += w * count;

                    try
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            // The remapping table is used when _f3a00_ is empty and the part
                            // number has entries. In that case the first pass is cut short by
                            // continue, before the picture steps, and the entries are listed on
                            // the second pass. Since s must be non-empty on that pass, remapping
                            // entries appear only when AltSym is not empty.
                            if (string.IsNullOrEmpty(dbStruct._f3a00_) && SharedResources.PartNoRemapping.ContainsKey(dbStruct.partno))
                            {
                                if (SharedResources.PartNoRemapping[dbStruct.partno].HasEntries)
                                {
                                    if (firstPass)
                                    {
                                        firstPass = false;
                                        continue;
                                    }

                                    visited.Add(s);
                                    foreach (var px in SharedResources.PartNoRemapping[dbStruct.partno].Entries)
                                    {
                                        if (!string.IsNullOrEmpty(px.SymbolName))
                                        {
                                            string t = px.SymbolName;
                                            if (sym_name != null && sym_name != t)
                                                continue;
                                            // Filters on the constructor's mapping. With
                                            // mappingFirst below zero every entry passes. With
                                            // only mappingFirst set, ObjectID_Value must equal it.
                                            // With both set, no insert flag needs ObjectID_Value
                                            // equal to mappingFirst, insertP alone needs it equal
                                            // to mappingSecond, insertC alone needs ParentID_Value
                                            // equal to mappingFirst, and both flags let every
                                            // entry pass.
                                            if (mappingSecond >= 0 || mappingFirst < 0 || px.ObjectID_Value == mappingFirst)
                                                if (insertC || insertP || mappingSecond < 0 || mappingFirst < 0 || px.ObjectID_Value == mappingFirst)
                                                    if (insertC || !insertP || mappingSecond < 0 || mappingFirst < 0 || px.ObjectID_Value == mappingSecond)
                                                        if (insertP || !insertC || mappingSecond < 0 || mappingFirst < 0 || px.ParentID_Value == mappingFirst)
                                                        {
                                                            if (t != "X_VARIANTS")
                                                            {
                                                                // Called with the name only; the old-remapping path
                                                                // below also passes _f3a00_ as source.
                                                                var syms = GetSymbolBySymName(t);
                                                                if (syms == null)
                                                                {
                                                                    // Entries with sort order 0 or flag Standard keep a
                                                                    // thumbnail even when no symbol exists, using an
                                                                    // empty circuit. That lets them be inserted by
                                                                    // GetSelection.
                                                                    if (px.SortOrder == 0 || px.Standard)
                                                                        syms = new FTCircuit(kb);
                                                                }
                                                                if (syms != null)
                                                                    AddPreview(flowPanel, px, syms, null, ref x, ref y, w, h);
                                                            }
                                                            else if (!string.IsNullOrEmpty(dbStruct.type) && string.IsNullOrEmpty(dbStruct.ident2))
                                                            {
                                                                if (string.IsNullOrEmpty(dbStruct.ident1) || dbStruct.ident1 == dbStruct.type)
                                                                {
                                                                    var syms = (FTCircuit.ComponentList<FTComponent>)null;
                                                                    if (SharedResources._f1f1a_) //external symbol DB available
                                                                        syms = LoadExternalSymbol(dbStruct.partno + ".circ");
                                                                    string warnings;
                                                                    if (syms == null)
                                                                        syms = AssembleIdentCode(dbStruct.type, callSymbolService, false, 1.0, null /*domain*/, out warnings);
                                                                    if (syms != null && syms.Count > 0)
                                                                    {
                                                                        // The last component receives the struct's reference
                                                                        // designation when _f3993_ is set, so the label that
                                                                        // AddPreview draws from that component can show it.
                                                                        if (syms[syms.Count - 1]._f3993_)
                                                                            syms[syms.Count - 1].AssignReferenceDesignation(dbStruct);
                                                                        AddPreview(flowPanel, px, new FTCircuit(kb, syms), null, ref x, ref y, w, h);
                                                                        variantsAdded = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                        }
                                    }
                                }
                            }
                            else //old remapping
                            {
                                // Empty parts between semicolons are dropped, and a non-empty
                                // sym_name keeps only the matching name.
                                foreach (string t in s.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                                    if (string.IsNullOrEmpty(sym_name) || sym_name == t)
                                    {
                                        var syms = GetSymbolBySymName(t, dbStruct._f3a00_);
                                        if (syms != null)
                                        {
                                            string symName = t;
                                            // (this version's symbol specification holds no other display name for the symbol: it keeps its name)
                                            AddPreview(flowPanel, new SharedResources.PartNoRemap.PartNoRemapEntry(t, symName, false, "1", "0", "90", "PIM"), syms, null, ref x, ref y, w, h);
                                        }
                                    }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Legacy and IMX assembly run only on the second pass and only when the
                        // FluidDrawV7 check passes. The loop makes a second round only when IMX
                        // asks for a retry. Trace with the legacy option off: round one skips
                        // legacy, IMX returns retry without results, and retried becomes true.
                        // Round two tries legacy from ident1, then ident2, and if that adds
                        // nothing calls IMX once more and stops.
                        if (!firstPass && SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                        {
                            bool legacyAdded = false;

                            double scale = 1;
                            while (!variantsAdded)
                            {
                                if (retried || GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value)
                                {
                                    if (AssembleIdentCode != null)
                                    {
                                        if (!string.IsNullOrEmpty(dbStruct.ident1) || !string.IsNullOrEmpty(dbStruct.ident2))
                                        {
                                            string warnings;
                                            FTCircuit.ComponentList<FTComponent> syms = null;
                                            if (!string.IsNullOrEmpty(dbStruct.ident1))
                                                syms = AssembleIdentCode(dbStruct.ident1, callSymbolService, false, scale, null, out warnings, false);
                                            if (syms == null && !string.IsNullOrEmpty(dbStruct.ident2))
                                                syms = AssembleIdentCode(dbStruct.ident2, callSymbolService, false, scale, null, out warnings, false);

                                            if (syms != null)
                                            {
                                                legacyAdded = true;
                                                string _temp_postfix = "PIM";
                                                AddPreview(flowPanel, new SharedResources.PartNoRemap.PartNoRemapEntry("", "", false, "1", "0", "10", _temp_postfix), new FTCircuit(kb, syms), null, ref x, ref y, w, h);
                                            }
                                        }
                                    }
                                }
                                // Stops when a legacy symbol was added, IMX failed earlier or
                                // isn't supplied, both idents are empty, or partno is empty. &&
                                // binds tighter than ||, so the two ident checks form one term.
                                if (legacyAdded || !imxAvailable || AssembleIdentCodesIMX == null || string.IsNullOrEmpty(dbStruct.ident1) && string.IsNullOrEmpty(dbStruct.ident2) || string.IsNullOrEmpty(dbStruct.partno))
                                    break;

                                if (background && AssembleIdentCodeIMXBg != null)
                                {
                                    // The key is ident1, else ident2, else the empty string. A key
                                    // already in bg_tasks returns at once, so a repeated request
                                    // adds nothing and skips SelectSymbols.
                                    string key = !string.IsNullOrEmpty(dbStruct.ident1) ? dbStruct.ident1 : dbStruct.ident2 ?? "";
                                    if (bg_tasks.ContainsKey(key))
                                        return false;
                                    bg_tasks.Add(key, dbStruct);

                                    // OnCompleted resumes on the captured synchronization context,
                                    // if there is one. LoadSymbols returns false before the task
                                    // ends, so the part picture and attached images are not added
                                    // on this path.
                                    var task = AssembleIdentCodeIMXBg(dbStruct.ident1, dbStruct.ident2, dbStruct.partno);
                                    var awaiter = task.GetAwaiter();
                                    awaiter.OnCompleted(() =>
                                    {
                                        // A task failure ends the continuation without raising
                                        // the event.
                                        try { awaiter.GetResult(); } catch { return; }

                                        // Reads bg_tasks[key] rather than dbStruct, which a later
                                        // LoadSymbols may have replaced.
                                        if (BackgroundSymbolsLoaded != null && task.Result)
                                            BackgroundSymbolsLoaded(this, new DbStructEventArgs(bg_tasks[key]));
                                    });
                                    return false;
                                }

                                bool retry, failed;
                                // A one-element request, so only results[0] is read. failed turns
                                // IMX off for this control through imxAvailable.
                                var results = AssembleIdentCodesIMX(SharedResources.language_program, new string[] { dbStruct.ident1 }, new string[] { dbStruct.ident2 }, new string[] { dbStruct.partno }, out retry, out failed);
                                var firstSyms = (results != null && results.Length > 0 ? results[0] : null);
                                if (failed)
                                    imxAvailable = false;
                                if (!failed && firstSyms != null)
                                {
                                    // Collects each distinct non-empty domain of the first result.
                                    // The merged entry px lists them joined by ';' and allCircuit
                                    // holds every component, so GetSelection(dbs) can turn any
                                    // domain preview back into the whole assembly.
                                    var domains = new HashSet<string>();
                                    foreach (FTComponent comp in firstSyms)
                                    {
                                        if (comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.domain))
                                            domains.Add(comp.DKI.domain);
                                    }
                                    FTCircuit allCircuit = new FTCircuit(kb, firstSyms);
                                    SharedResources.PartNoRemap.PartNoRemapEntry px = new SharedResources.PartNoRemap.PartNoRemapEntry("", "", false, "1", "0", "10", string.Join(";", domains.ToArray()));

                                    // Domains come in the HashSet's enumeration order, reversed
                                    // when there is more than one and the first isn't MFS.
                                    // Example: EFS, MFS becomes MFS, EFS.
                                    var insertOrder = domains.ToList();
                                    if (insertOrder.Count > 1 && insertOrder[0] != "MFS")
                                        insertOrder.Reverse();

                                    foreach (var domain in insertOrder)
                                    {
                                        bool b1, b2;
                                        // Fetched again for each domain. The components whose
                                        // visibility changes belong to this fresh result, not to
                                        // firstSyms. Components of other non-empty domains are
                                        // hidden, while components without a domain stay visible.
                                        var x2 = AssembleIdentCodesIMX(SharedResources.language_program, new string[] { dbStruct.ident1 }, new string[] { dbStruct.ident2 }, new string[] { dbStruct.partno }, out b1, out b2);
                                        var syms = x2[0];
                                        foreach (var comp in syms)
                                        {
                                            if (comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.domain) && comp.DKI.domain != domain)
                                                comp.GraphProps.visible = false;
                                        }
                                        AddPreview(flowPanel, new SharedResources.PartNoRemap.PartNoRemapEntry("", "", false, "1", "0", "10", domain), new FTCircuit(kb, syms), null, ref x, ref y, w, h, px, allCircuit);
                                    }
                                    // Building domain previews ends the loop even when retry was
                                    // set.
                                    break;
                                }
                                if (!retry || retried)
                                    break;

                                retried = true;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The part picture is shown unless insertC is set, or unless mappingSecond
                        // is above zero without insertP. It also needs the second pass and an
                        // empty _f3a00_.
                        bool showImage = !insertC;
                        if (mappingSecond > 0 && !insertP)
                            showImage = false;
                        if (!firstPass && string.IsNullOrEmpty(dbStruct._f3a00_) && showImage)
                        {
                            Bitmap preview = null;
                            using (Bitmap bitmap = GetPicture(dbStruct.image))
                            {
                                if (bitmap != null)
                                {
                                    const float maxWidth = 180f;
                                    const float maxHeight = 120f;
                                    float width = maxWidth;
                                    float height = maxHeight;
                                    // Fits within 180 by 120 while keeping the aspect ratio; the
                                    // side that is larger relative to its bound sets the scale.
                                    // Example: 360 by 120 has ratios 2 and 1, so the width stays
                                    // 180 and the height becomes 120*180/360 = 60.
                                    if (bitmap.Width / maxWidth > bitmap.Height / maxHeight)
                                        height = bitmap.Height * maxWidth / bitmap.Width;
                                    else
                                        width = bitmap.Width * maxHeight / bitmap.Height;
                                    // Drawing onto a new white bitmap makes a separate picture, so
                                    // the source from GetPicture can be disposed at the end of its
                                    // using block.
                                    preview = new Bitmap((int)width, (int)height);
                                    using (Graphics g = Graphics.FromImage(preview))
                                    {
                                        g.Clear(Color.White);
                                        g.DrawImage(bitmap, 0, 0, width, height);
                                    }
                                    string order = "0";
                                    if (insertC && mappingFirst > 0)
                                        order = mappingFirst.ToString();
                                    AddPreview(flowPanel, new SharedResources.PartNoRemap.PartNoRemapEntry(null, null, false, "1", order, "99", "99"), null, preview, ref x, ref y, w, h);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Each item is a string array whose second element is a file path. Items with
                    // fewer than two elements, an empty path or a missing file are skipped, and a
                    // file that fails to load is skipped by the inner catch.
                    var with = db._f1f2e_;
                    if (!firstPass && with != null)
                    {
                        foreach (string[] image in with)
                        {
                            if (image.Length > 1 && !string.IsNullOrEmpty(image[1]))
                                try
                                {
                                    if (File.Exists(image[1]))
                                    {
                                        Bitmap preview = null;
                                        using (Bitmap bitmap = new Bitmap(image[1]))
                                        {
                                            if (bitmap != null)
                                            {
                                                // The bounds are 400 pixels or the picture's own
                                                // size, whichever is smaller, so pictures are shrunk
                                                // but never enlarged. Example: 800 by 200 gives
                                                // bounds 400 and 200 and ratios 2 and 1, so the
                                                // preview is 400 by 100.
                                                const int maxSize = 400;
                                                float maxWidth = Math.Min(bitmap.Width, maxSize);
                                                float maxHeight = Math.Min(bitmap.Height, maxSize);
                                                float width = maxWidth;
                                                float height = maxHeight;
                                                if (bitmap.Width / maxWidth > bitmap.Height / maxHeight)
                                                    height = bitmap.Height * maxWidth / bitmap.Width;
                                                else
                                                    width = bitmap.Width * maxHeight / bitmap.Height;
                                                preview = new Bitmap((int)width, (int)height);
                                                using (Graphics g = Graphics.FromImage(preview))
                                                {
                                                    g.Clear(Color.White);
                                                    g.DrawImage(bitmap, 0, 0, width, height);
                                                }
                                                string order = "0";
                                                AddPreview(flowPanel, new SharedResources.PartNoRemap.PartNoRemapEntry(null, null, false, "1", order, "99", "99"), null, preview, ref x, ref y, w, h);
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                        }
                    }
                    if (!firstPass)
                        break;
                    firstPass = false;
                }
                // Runs after both passes so that it sees every preview. selectFirst is false, so
                // without names only the sync pass runs.
                SelectSymbols(false, sel_sym_names);
                return false;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// When UnpackDataFile reports success, the temp file is read instead of zipFile. The temp file is
        /// always deleted afterwards.
        /// </summary>
        private static bool ExtractFromZip(string zipFile, string filename, string targetPath)
        {
            // The entry is looked up by its lowercased name first and then by the name as given,
            // since ZipArchive.GetEntry matches names exactly. ExtractToFile overwrites the
            // target. Any exception returns false.
            string tempFile = Path.GetTempFileName();
            try
            {
                if (XMLInOut.UnpackDataFile(zipFile, tempFile))
                    zipFile = tempFile;

                using (ZipArchive archive = ZipFile.OpenRead(zipFile))
                {
                    var entry = archive.GetEntry(filename.ToLower());
                    if (entry == null)
                        entry = archive.GetEntry(filename);
                    if (entry == null)
                        return false;
                    entry.ExtractToFile(targetPath, true);
                    return true;
                }
            }
            catch
            {
            }
            finally
            {
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
            }
            return false;
        }

        /// <summary>
        /// Extracts the named entry from SharedResources.variant_circs_lib_path into a temp file,
        /// reads it as a circuit with _f4882_ set, and returns its components. The temp file is
        /// deleted after a successful read. A missing entry or any error gives null, and
        /// LoadSymbols then falls back to AssembleIdentCode.
        /// </summary>
        private FTCircuit.ComponentList<FTComponent> LoadExternalSymbol(string partno)
        {
            try
            {
                var fileName = SharedResources.GetTempFileName();

                if (ExtractFromZip(SharedResources.variant_circs_lib_path, partno, fileName))
                {
                    var circ2 = new XMLInOut(kb) { _f4882_ = true };
                    var syms2 = circ2.ReadCircuitFile(fileName, null);
                    try { File.Delete(fileName); } catch { }
                    return syms2.Components;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Returns the picture as a bitmap, or null. The file is read into memory so it can be
        /// deleted right away. The MemoryStream is left open, because GDI+ needs a bitmap's source
        /// stream for the bitmap's lifetime.
        /// </summary>
        private Bitmap GetPictureFromZip(string picName)
        {
            try
            {
                var fileName = SharedResources.GetTempFileName();

                // GetPicture passes an upper-cased name, so VALVE looks for valve.jpg first and
                // then VALVE.jpg.
                if (ExtractFromZip(SharedResources._f289e_, picName + ".jpg", fileName))
                {
                    var bmp2 = new Bitmap(new MemoryStream(File.ReadAllBytes(fileName)));
                    try { File.Delete(fileName); } catch { }
                    return bmp2;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Creates one preview: an auto-sized panel holding the checkbox at (6,6) and a picture box
        /// at the origin, added to the flow panel, which arranges the panels itself. Other methods
        /// rely on this wiring: the checkbox is the panel's first child, the picture box's Tag is
        /// the checkbox, the panel's Tag is the picture box, and the checkbox's Tag is pnx. Returns
        /// the checkbox, or null if an exception occurs.
        /// </summary>
        private CheckBox AddPreview(FlowLayoutPanel panel, SharedResources.PartNoRemap.PartNoRemapEntry pnx, FTCircuit sym_preview, Bitmap bmp_preview, ref int x, ref int y, int w, int h, SharedResources.PartNoRemap.PartNoRemapEntry all_pnx = null, FTCircuit all_sym = null)
        {
            try
            {
                if (x + w >= panel.Width - 6)
                {
                    x = 3;
                    y = y + h;
                }
                // The flow panel positions each preview panel, so coordinates inside the panel
                // start at zero.
                x = 0;
                y = 0;

                var pnx_panel = new Panel
                {
                    Padding = new Padding(1),
                    Margin = new Padding(1),
                    Location = new Point(),
                    BorderStyle = BorderStyle.None,
                    AutoSize = true,
                };

                CheckBox chk = new CheckBox() { Padding = new Padding(0), Margin = new Padding(0), AutoSize = true, Location = new Point(x + 6, y + 6), Size = new Size(15, 14), UseVisualStyleBackColor = true };
                chk.Click += new EventHandler(checkBox_Click);
                chk.Tag = pnx;
                pnx_panel.Controls.Add(chk);
                // A fixed symbol name disables every checkbox, and pictureBox_Click then ignores
                // clicks on the picture as well.
                if (sym_name != null)
                    chk.Enabled = false;

                PictureBox box = new PictureBox();
                {
                    box.BorderStyle = BorderStyle.FixedSingle;
                    box.Padding = new Padding(0);
                    box.Margin = new Padding(0);
                    box.ContextMenuStrip = contextMenuStripPic;
                    box.Location = new Point(x, y);
                    box.Size = new Size(w, h);
                    box.SizeMode = PictureBoxSizeMode.Zoom;
                    box.BackColor = Color.White;
                    box.TabStop = false;
                    box.Tag = chk;
                    box.Click += new EventHandler(pictureBox_Click);
                    pnx_panel.Tag = box;
                    pnx_panel.Controls.Add(box);
                }

                panel.Controls.Add(pnx_panel);

                x = x + w;

                if (bmp_preview != null)
                {
                    box.Image = bmp_preview;
                    // create bitmap component and add as symbol
                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive link = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
                    FTComponent comp = new FTComponent(FTObject.ObjectType.Bitmap);
                    comp.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                    comp.GraphProps._f3646_("default");
                    comp.AssignReferenceDesignation(dbStruct);

                    // The extent equals the pixel size; an empty size falls back to 20 by 20.
                    Size size = bmp_preview.Size;
                    if (size.Width > 0 && size.Height > 0)
                        comp.GraphProps.extent = new SizeD(size);
                    else
                        comp.GraphProps.extent = new SizeD(20, 20);
                    // The picture is saved to a temp file because AddImageLink takes a file path.
                    string tempFile = SharedResources.GetTempFileName();
                    bmp_preview.Save(tempFile);
                    // The link's top-left corner is minus half the extent, which centres the
                    // picture on the component origin: 180 by 60 gives (-90, -30).
                    link.AddImageLink(tempFile, new PointD(-comp.GraphProps.extent.Width / 2, -comp.GraphProps.extent.Height / 2), comp.GraphProps.extent, false);
                    comp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { link }, 0);
                    // Image previews don't go into selected_all_symbols or selected_all_px.
                    checkBoxSymbols[chk] = new FTCircuit.ComponentList<FTComponent>(1, 1.0);
                    checkBoxSymbols[chk].Add(comp);
                }
                else if (sym_preview != null)
                {
                    // The symbol is rendered into the box's client area minus 18 pixels times
                    // dpi_scale at the bottom, which leaves room for the label; at scale 1.5 that
                    // is 27 pixels.
                    using (Graphics boxGraphics = box.CreateGraphics())
                    using (var bmp = sym_preview.GetBitmap(boxGraphics, box.ClientSize.Width, box.ClientSize.Height - (int)Math.Round(18 * SharedResources.dpi_scale), 0, true))
                    {
                        if (bmp != null)
                        {
                            Bitmap bmp2 = new Bitmap(box.ClientSize.Width, box.ClientSize.Height);
                            string label = pnx.SymbolName;
                            if (label == null || label.Contains("X_VARIANTS"))
                                label = "";

                            // The designation comes from _f2f58_(2) when it yields exactly one
                            // item; otherwise it comes from the last component, when _f3993_ is
                            // set and its designation doesn't start with ?. A remapping
                            // designation overrides both. The label becomes designation [name], or
                            // whichever of the two is not empty. Example: designation 1V1 and name
                            // Valve, without Export_x or the EN 81346-2 option, give 1 [Valve].
                            var dis_pn_c = sym_preview._f2f58_(2);
                            try
                            {
                                string cur_dis_pn = "";
                                if (dis_pn_c != null && dis_pn_c.Count == 1)
                                    cur_dis_pn = dis_pn_c[0].designation;
                                else if (sym_preview.Components.Count > 0 && sym_preview.Components[sym_preview.Components.Count - 1]._f3993_ && !sym_preview.Components[sym_preview.Components.Count - 1].designation.StartsWith("?"))
                                    cur_dis_pn = sym_preview.Components[sym_preview.Components.Count - 1].designation;
                                if (pnx.Designation != null)
                                {
                                    // Only the first letter of the designation is shown unless
                                    // Export_x is set, the EN 81346-2 option is on, or the
                                    // designation is one character long.
                                    if (pnx.Export_x || pnx.Designation.Length < 2 || GalriVia.Options.FTOptions.ReferenceDesignationEN81346_2.Value)
                                        cur_dis_pn = pnx.Designation;
                                    else
                                        cur_dis_pn = pnx.Designation.Substring(0, 1);
                                }
                                if (!string.IsNullOrEmpty(cur_dis_pn))
                                    label = string.IsNullOrEmpty(label) ? cur_dis_pn : (cur_dis_pn + " [" + label + "]");
                            }
                            catch { }

                            if (sym_preview.Components.Count > 0)
                            {
                                using (Graphics graph = Graphics.FromImage(bmp2))
                                {
                                    graph.Clear(Color.White);
                                    graph.DrawImage(bmp, 0, 0);

                                    // One-character labels aren't drawn. The label is centred on
                                    // the bottom edge through labelFormat, over a white rectangle
                                    // two pixels larger than the text so the symbol lines don't
                                    // run through it.
                                    if (!string.IsNullOrEmpty(label) && label.Length > 1)
                                    {
                                        Font font = SharedResources.GetFont(graph, SharedResources.default_font, (int)Math.Round(8 * SharedResources.dpi_scale), FontStyle.Bold);
                                        SizeF size = graph.MeasureString(label, font);
                                        graph.FillRectangle(Brushes.White, bmp2.Width / 2 - size.Width / 2 - 1, bmp2.Height - size.Height - 1, size.Width + 2, size.Height + 2);
                                        graph.DrawString(label, font, Brushes.Black, new PointD(bmp2.Width / 2, bmp2.Height - 1 * SharedResources.dpi_scale)._f3327_(), labelFormat);
                                    }
                                }
                                box.Image = bmp2;
                            }
                            else
                                panel.Controls.Remove(pnx_panel);
                        }
                        else
                            panel.Controls.Remove(pnx_panel);
                    }

                    // selected_all_symbols and selected_all_px are keyed by pnx, so two previews
                    // sharing one tag overwrite each other's entries.
                    checkBoxSymbols[chk] = sym_preview.Clone(true, true, true);
                    if (selected_all_symbols != null)
                    {
                        selected_all_symbols[pnx] = (all_sym == null ? null : all_sym.Clone(true, true, true));
                        selected_all_px[pnx] = all_pnx;
                    }
                }
                createdControls.Add(box);
                createdControls.Add(chk);
                createdControls.Add(pnx_panel);

                return chk;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// A plain click makes this preview the only checked one, clearing listCheckBoxes in list
        /// mode and checkBoxSymbols otherwise; a click with Ctrl alone toggles it. ModifierKeys is
        /// compared for equality, so Ctrl with another modifier counts as a plain click. Layout is
        /// suspended while several checkboxes change, then the clicked box is synced and
        /// SelectionChanged is raised.
        /// </summary>
        private void pictureBox_Click(object sender, EventArgs e)
        {
            try
            {
                PictureBox box = sender as PictureBox;
                if (box != null)
                {
                    CheckBox chk = (CheckBox)box.Tag;
                    if (chk != null)
                    {
                        if (!chk.Enabled)
                            return;
                        flowPanel.SuspendLayout();
                        if (ModifierKeys == Keys.Control)
                            chk.Checked = !chk.Checked;
                        else
                        {
                            if (isListMode)
                                foreach (CheckBox other in listCheckBoxes)
                                {
                                    if (other != chk)
                                        other.Checked = false;
                                }
                            else
                            {
                                foreach (CheckBox other in checkBoxSymbols.Keys)
                                {
                                    if (other != chk)
                                        other.Checked = false;
                                }
                            }
                            chk.Checked = true;
                        }
                        flowPanel.ResumeLayout();

                        SyncMappedSymbols(chk);

                        if (SelectionChanged != null)
                            SelectionChanged(this, new SelectionChangedEventArgs(GetSelection()));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The checkbox has already toggled itself when Click fires, so only the sync and the event
        /// remain.
        /// </summary>
        private void checkBox_Click(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk != null)
            {
                SyncMappedSymbols(chk);

                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs(GetSelection()));
            }
        }

        /// <summary>
        /// Copies the clicked checkbox's state to every other checkbox whose tag is a remapping
        /// entry of the current part with the same SortOrder. Example: entries A and B both have
        /// sort order 2, so checking A checks B and unchecking A unchecks B. Nothing changes for
        /// tags without a symbol name, when dbStruct is null, or when syncSymbols is false.
        /// </summary>
        private void SyncMappedSymbols(CheckBox chk)
        {
            if (!syncSymbols)
                return;
            SharedResources.PartNoRemap.PartNoRemapEntry pnx = chk.Tag as SharedResources.PartNoRemap.PartNoRemapEntry;
            if (pnx != null && !string.IsNullOrEmpty(pnx.SymbolName))
            {
                if (dbStruct != null)
                {
                    if (SharedResources.PartNoRemapping.ContainsKey(dbStruct.partno) && SharedResources.PartNoRemapping[dbStruct.partno].HasEntries)
                        foreach (SharedResources.PartNoRemap.PartNoRemapEntry pnx2 in SharedResources.PartNoRemapping[dbStruct.partno].Entries)
                        {
                            if (pnx2.SortOrder == pnx.SortOrder)
                            {
                                foreach (CheckBox other in checkBoxSymbols.Keys)
                                {
                                    if (chk != other)
                                    {
                                        SharedResources.PartNoRemap.PartNoRemapEntry tag = other.Tag as SharedResources.PartNoRemap.PartNoRemapEntry;
                                        if (tag != null && tag == pnx2)
                                            other.Checked = chk.Checked;
                                    }
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Hit-tests the flow panel's direct children at the mouse position and returns the picture
        /// of the preview panel found there, through the panel's Tag set by AddPreview.
        /// </summary>
        private Image GetImageUnderMouse()
        {
            try
            {
                Point pt = flowPanel.PointToClient(Control.MousePosition);
                Panel panel_image = flowPanel.GetChildAtPoint(pt) as Panel;
                if (panel_image != null)
                {
                    PictureBox pictureBoxPreview = panel_image.Tag as PictureBox;
                    if (pictureBoxPreview != null)
                        return pictureBoxPreview.Image;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The same hit test, but it returns a circuit built from checkBoxSymbols, and only for
        /// symbol previews. It relies on the checkbox being the panel's first child. A tag whose
        /// SymbolName is null gives null, so the Opening handler falls back to the picture.
        /// </summary>
        private FTCircuit GetCircuitUnderMouse()
        {
            try
            {
                Point pt = flowPanel.PointToClient(Control.MousePosition);
                Panel panel_image = flowPanel.GetChildAtPoint(pt) as Panel;
                if (panel_image != null)
                {
                    PictureBox pictureBoxPreview = panel_image.Tag as PictureBox;
                    if (pictureBoxPreview != null && panel_image.Controls.Count > 0)
                    {
                        CheckBox chk = panel_image.Controls[0] as CheckBox;
                        if (chk != null && ((SharedResources.PartNoRemap.PartNoRemapEntry)chk.Tag).SymbolName != null)
                            return new FTCircuit(kb, checkBoxSymbols[chk]);
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Copies whatever the Opening handler stored in the menu's Tag. A circuit goes on the data
        /// object through XMLInOut.PutOnDataObject, with Shift passed as its flag, together with a
        /// 320 by 240 rendering as an image; a picture is copied as an image only. The clipboard is
        /// cleared first, so an exception leaves it empty. SetDataObject with copy true keeps the
        /// data after the program exits.
        /// </summary>
        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                DataObject data = new DataObject();
                System.Windows.Forms.Clipboard.Clear();
                FTCircuit circuit = contextMenuStripPic.Tag as FTCircuit;
                if (circuit != null)
                {
                    try
                    {
                        System.Collections.ArrayList items = new System.Collections.ArrayList(1);
                        items.Add(circuit);
                        (new XMLInOut(null)
                        {
                            creator_app = "FluidDraw Professional"
                        }).PutOnDataObject(data, items, (ModifierKeys & Keys.Shift) == Keys.Shift);
                    }
                    catch
                    {
                    }
                    using (Graphics graph = this.CreateGraphics())
                    {
                        var bmp = circuit.GetBitmap(graph, 320, 240, 0, true);
                        data.SetImage(bmp);
                    }
                }
                {
                    Image bmp = contextMenuStripPic.Tag as Image;
                    if (bmp != null)
                        data.SetImage(bmp);

                    System.Windows.Forms.Clipboard.SetDataObject(data, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the size check marks from the shared PreviewScale: small below 1.0, large above it,
        /// and medium through FTCompare._f3bf1_. The circuit under the mouse, or else the picture,
        /// goes into the menu's Tag, and the method returns so the menu opens.
        /// </summary>
        private void contextMenuStripPic_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                menuItemSizeSmall.Checked = (PreviewScale < scaleMedium);
                menuItemSizeMedium.Checked = FTCompare._f3bf1_(PreviewScale, scaleMedium);
                menuItemSizeLarge.Checked = (PreviewScale > scaleMedium);

                try
                {
                    FTCircuit circuit = GetCircuitUnderMouse();
                    if (circuit != null)
                    {
                        contextMenuStripPic.Tag = circuit;
                        contextMenuStripPic.Enabled = true;
                        return;
                    }
                }
                catch
                {
                }
                try
                {
                    Image image = GetImageUnderMouse();
                    if (image != null)
                    {
                        contextMenuStripPic.Tag = image;
                        contextMenuStripPic.Enabled = true;
                        return;
                    }
                }
                catch
                {
                }
                contextMenuStripPic.Tag = null;
                contextMenuStripPic.Enabled = false;
            }
            catch
            {
                contextMenuStripPic.Enabled = false;
            }
            // Reached only when nothing was found under the mouse or an error occurred, because
            // both success paths return first; the menu then doesn't open.
            e.Cancel = true;
        }

        private void menuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Checks every preview without running SyncMappedSymbols, then raises SelectionChanged
        /// once; layout is suspended while the boxes change.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                flowPanel.SuspendLayout();
                foreach (CheckBox chk in checkBoxSymbols.Keys)
                {
                    chk.Checked = true;
                }
                flowPanel.ResumeLayout();

                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs(GetSelection()));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks exactly the previews whose Domain equals domain and unchecks all others,
        /// including those without a tag. The whole string is compared, so a merged Domain such as
        /// MFS;EFS doesn't match MFS, whereas SelectDomains splits on ';'.
        /// </summary>
        public void SelectDomain(string domain)
        {
            try
            {
                flowPanel.SuspendLayout();
                foreach (CheckBox chk in checkBoxSymbols.Keys)
                {
                    SharedResources.PartNoRemap.PartNoRemapEntry tag = chk.Tag as SharedResources.PartNoRemap.PartNoRemapEntry;
                    if (tag != null && tag.Domain == domain)
                        chk.Checked = true;
                    else
                        chk.Checked = false;
                }

                flowPanel.ResumeLayout();

                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs(GetSelection()));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds all previews at a new size and restores the checks. Remapping tags are objects
        /// from SharedResources.PartNoRemapping, so the HashSet finds them again. Image tags are
        /// created anew on each load, so one checked image re-checks every image through
        /// imageSelected. In list mode the checks are restored by position.
        /// </summary>
        private void SetScale(double scale)
        {
            try
            {
                var selected = new HashSet<SharedResources.PartNoRemap.PartNoRemapEntry>();
                bool imageSelected = false;
                foreach (CheckBox chk in checkBoxSymbols.Keys)
                {
                    var tag = (SharedResources.PartNoRemap.PartNoRemapEntry)chk.Tag;
                    if (tag != null && chk.Checked)
                    {
                        selected.Add(tag);
                        if (tag.SymbolName == null)
                            imageSelected = true;
                    }
                }

                // States are captured by index before Clear, so the rebuilt boxes, made in the
                // same list order, can take them back.
                var listChecked = listCheckBoxes.Select(c => c != null && c.Checked).ToList();
                Clear();
                PreviewScale = scale;
                this.previewWidth = (int)Math.Round(this.baseWidth * PreviewScale);
                this.previewHeight = (int)Math.Round(this.baseHeight * PreviewScale);
                if (isListMode)
                {
                    listCheckBoxes.Clear();
                    int lx = 3;
                    int ly = 3;
                    int i = 0;
                    foreach (XMLInOut.PartWithSymbols.PartSymbol nameSrc in list.Symbols)
                    {
                        var cb = AddPreview(flowPanel, nameSrc.PartNoRemapEntry, new GalriVia.FTCircuit(null, nameSrc._f49cd_), null, ref lx, ref ly, previewWidth, previewHeight);
                        listCheckBoxes.Add(cb);
                        if (cb != null && i < listChecked.Count && listChecked[i])
                            cb.Checked = true;
                        ++i;
                    }
                    return;
                }
                // Reloads in the foreground with no names, so no background IMX task starts and
                // nothing is preselected before the saved checks are applied.
                this.LoadSymbols(this.dbStruct, null);

                foreach (CheckBox chk in checkBoxSymbols.Keys)
                {
                    var tag = (SharedResources.PartNoRemap.PartNoRemapEntry)chk.Tag;
                    if (tag != null)
                        chk.Checked = selected.Contains(tag) || (tag.SymbolName == null && imageSelected);
                }
            }
            catch
            {
            }
        }

        private void menuItemSizeLarge_Click(object sender, EventArgs e)
        {
            SetScale(scaleLarge);
        }

        private void menuItemSizeMedium_Click(object sender, EventArgs e)
        {
            SetScale(scaleMedium);
        }

        private void menuItemSizeSmall_Click(object sender, EventArgs e)
        {
            SetScale(scaleSmall);
        }

        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStripPic;
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemSelectAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem menuItemSizeLarge;
        private ToolStripMenuItem menuItemSizeMedium;
        private ToolStripMenuItem menuItemSizeSmall;

        /// <summary>
        /// Disposes the designer container that owns the context menu, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the picture context menu with Select all, Copy, and a View submenu of large,
        /// medium and small sizes, each wired to its handler, plus the Opening handler that decides
        /// whether the menu shows. Both constructors pass these items to
        /// SharedResources.TranslateControls afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripPic = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSizeLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSizeMedium = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSizeSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPic.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripPic
            // 
            this.contextMenuStripPic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSelectAll,
            this.toolStripSeparator1,
            this.menuItemCopy,
            this.toolStripSeparator2,
            this.toolStripMenuItem1});
            this.contextMenuStripPic.Name = "contextMenuStripPic";
            this.contextMenuStripPic.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStripPic.Size = new System.Drawing.Size(183, 104);
            this.contextMenuStripPic.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPic_Opening);
            // 
            // menuItemSelectAll
            // 
            this.menuItemSelectAll.Name = "menuItemSelectAll";
            this.menuItemSelectAll.Size = new System.Drawing.Size(182, 22);
            this.menuItemSelectAll.Text = "~MenuItemSelectAll";
            this.menuItemSelectAll.Click += new System.EventHandler(this.menuItemSelectAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(179, 6);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Image = Properties.Resources.MenuItemCopy_Image;
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.Size = new System.Drawing.Size(182, 22);
            this.menuItemCopy.Text = "~MenuItemCopy";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSizeLarge,
            this.menuItemSizeMedium,
            this.menuItemSizeSmall});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.toolStripMenuItem1.Text = "~MenuItemView";
            // 
            // menuItemSizeLarge
            // 
            this.menuItemSizeLarge.Name = "menuItemSizeLarge";
            this.menuItemSizeLarge.Size = new System.Drawing.Size(242, 22);
            this.menuItemSizeLarge.Text = "~MenuItemSymbolSizeLarge";
            this.menuItemSizeLarge.Click += new System.EventHandler(this.menuItemSizeLarge_Click);
            // 
            // menuItemSizeMedium
            // 
            this.menuItemSizeMedium.Name = "menuItemSizeMedium";
            this.menuItemSizeMedium.Size = new System.Drawing.Size(242, 22);
            this.menuItemSizeMedium.Text = "~MenuItemSymbolSizeMedium";
            this.menuItemSizeMedium.Click += new System.EventHandler(this.menuItemSizeMedium_Click);
            // 
            // menuItemSizeSmall
            // 
            this.menuItemSizeSmall.Name = "menuItemSizeSmall";
            this.menuItemSizeSmall.Size = new System.Drawing.Size(242, 22);
            this.menuItemSizeSmall.Text = "~MenuItemSymbolSizeSmall";
            this.menuItemSizeSmall.Click += new System.EventHandler(this.menuItemSizeSmall_Click);
            // 
            // SymbolPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SymbolPreviewControl";
            this.Size = new System.Drawing.Size(429, 176);
            this.contextMenuStripPic.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Carries the list GetSelection built when the event was raised.
        /// </summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            public List<XMLInOut.PartWithSymbols.PartSymbol> SelectedList;

            public SelectionChangedEventArgs(List<XMLInOut.PartWithSymbols.PartSymbol> list)
            {
                SelectedList = list;
            }
        }

        /// <summary>
        /// Carries the struct that was saved when a background IMX task started.
        /// </summary>
        public class DbStructEventArgs : EventArgs
        {
            public XMLInOut.DkiDbStruct DbStruct;

            public DbStructEventArgs(XMLInOut.DkiDbStruct dbStruct)
            {
                DbStruct = dbStruct;
            }
        }

        /// <summary>
        /// Assembles components from one ident code. LoadSymbols passes a scale of 1 and a null
        /// domain.
        /// </summary>
        public delegate FTCircuit.ComponentList<FTComponent> AssembleIdentCodeDelegate(string identCode, bool call_symbol_service, bool set_used_layer_debug, double scale, string domain, out string warnings, bool flag = true);
        /// <summary>
        /// Starts a background IMX assembly for one part; LoadSymbols raises
        /// BackgroundSymbolsLoaded when the task's result is true.
        /// </summary>
        public delegate Task<bool> AssembleIdentCodeIMXBgDelegate(string ident1, string ident2, string partno);
        /// <summary>
        /// Batch form taking parallel arrays. retry and failed steer LoadSymbols' retry loop and
        /// imxAvailable, and for a one-element request LoadSymbols reads element 0.
        /// </summary>
        public delegate FTCircuit.ComponentList<FTComponent>[] AssembleIdentCodesIMXDelegate(string lang, string[] ident1, string[] ident2, string[] partno, out bool retry, out bool failed);
        /// <summary>
        /// source is passed only by the old-remapping path, with _f3a00_.
        /// </summary>
        public delegate FTCircuit GetSymbolBySymNameDelegate(string symName, string source = null);

      // the names the insert dialogs use for these members
      public List<XMLInOut.PartWithSymbols.PartSymbol> _f1380_() { return GetSelection(); }
      /// <summary>
      /// Forwards to LoadSymbols with the same three arguments.
      /// </summary>
      public bool _f1920_(XMLInOut.DkiDbStruct db, HashSet<string> sel_sym_names, bool background) { return LoadSymbols(db, sel_sym_names, background); }
    }
}
