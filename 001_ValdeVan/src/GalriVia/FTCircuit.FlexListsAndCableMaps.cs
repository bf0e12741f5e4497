/*
 * Turns list and cable-map text boxes on a circuit sheet into circuit content for the current
 * page, whose zero-based index is read from `ref_circ._fc94_`. EvaluateFlexList evaluates a
 * component's flex list and finds the page count and this page's first row. It exports those rows
 * through a memory stream that XMLInOut reads back as a circuit, then hands that circuit to
 * `_f3054_`. BuildCableMaps collects one tab-separated entry per wire of each referenced harness
 * cable, then sorts and pages the entries. It fills the `cable-map.xml` template with them,
 * renders it with TableRenderer, reads it back and appends the resulting components. Smaller
 * helpers choose a column label from page division data, zero-pad digit runs so designations sort
 * by number, and sort ids by designation; most steps swallow exceptions and fall back to false, an
 * empty string or the unchanged input.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

using System.Text.RegularExpressions;
using System.Collections.Generic;
using GalriVia.ListAndTables;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base;
using FTTable;


namespace GalriVia
{
	/// <summary>
	/// Circuit sheet.
	/// </summary>
	public partial class FTCircuit
	{
        /// <summary>
        /// Evaluates the list in the component's text box, sets the page count, and places this
        /// page's rows into comp_list. Returns false when evaluation fails, nothing could be placed,
        /// or an exception is raised.
        /// </summary>
        public static bool EvaluateFlexList(FTCircuit ref_circ, FTProject prj, Dictionary<string, List<XMLInOut.DkiDbStruct>> _f15d0_, FTComponent comp, double basic_unit, ComponentList<FTComponent> comp_list, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory, out ValdeVan.FluidTools.FlexList.Base.FlexListResult flr)
        {
            // The out parameter is assigned first so it has a value even when an exception is
            // raised before evaluation finishes.
            flr = null;
            try
            {
                FTCircuit list_circ = null;
                // A null result means evaluation failed; the method then skips everything below
                // and returns false.
                flr = comp.GraphProps.text_box.FlexList._f2e66_(ref_circ, prj, _f15d0_, flexListAdapterFactory);
                if (flr != null)
                {
                    // Only the absolute values of `_f247_` and `_f248_` are used; they are passed
                    // on to `_f3054_` with the list circuit, so their signs never reach placement.
                    double echelon = Math.Abs(comp.GraphProps._f247_);
                    double band = Math.Abs(comp.GraphProps._f248_);

                    ToCircExportParams config = new ValdeVan.FluidTools.Table.Base.ToCircExportParams();
                    // Rows per page from the list definition; zero or less means no paging, so the
                    // page index becomes 0 and `config.StartRow` keeps the value the constructor
                    // gave it.
                    int rows_pp = comp.GraphProps.text_box.FlexList.definition._f5f1e_.NumberOfRows;
                    if (rows_pp > 0)
                    {
                        try
                        {
                            // start_rows holds the first row of each page, so its length is the
                            // page count.
                            int[] start_rows = flr.CalculateStartRowsForExportOf(rows_pp);
                            // `_fc94_` is used as the zero-based page index. For example, with 3
                            // pages, page index 1 starts at start_rows[1], while page index 3 gets
                            // int.MaxValue and exports nothing.
                            if (ref_circ._fc94_ < start_rows.Length)
                            {
                                config.StartRow = start_rows[ref_circ._fc94_];
                            }
                            else
                            {
                                // int.MaxValue marks a page beyond the list; the check before
                                // ToCirc then skips the export.
                                config.StartRow = int.MaxValue;
                            }
                            // The list's index is set to the last page index, which is the page
                            // count minus one; for example, 3 start rows give 2. A failure in this
                            // block leaves both index and StartRow unchanged.
                            comp.GraphProps.text_box.FlexList.index = start_rows.Length - 1;
                        }
                        catch { }
                    }
                    else
                    {
                        comp.GraphProps.text_box.FlexList.index = 0;
                    }

                    // With no target list the call only updates the page bookkeeping above and
                    // reports success without exporting rows.
                    if (comp_list == null)
                    {
                        return true;
                    }

                    if (config.StartRow < int.MaxValue)
                    {
                        // config is passed by ref, and its NumberOfExportedRows is read afterwards
                        // for the empty-page check.
                        MemoryStream ms = flr.ToCirc(ref config);
                        if (ms != null)
                        {
                            XMLInOut xmlInOt = new XMLInOut(null);
                            // `_f4886_` is set before the stream is opened; BuildCableMaps sets it
                            // the same way before reading its rendered table.
                            xmlInOt._f4886_ = true;
                            if (xmlInOt.OpenInputFromData(ms))
                            {
                                // Both path arguments are null because the circuit is read from
                                // the in-memory stream, not from a file.
                                list_circ = xmlInOt.ReadCircuitFile((string)null, (string)null);
                            }
                        }
                    }

                    // A continuation page with no rows still gets a circuit from CreateTableGroup, so the
                    // page is not left without content.
                    if (ref_circ._fc94_ > 0 && config.NumberOfExportedRows < 1)
                    {
                        // This replaces any circuit read above. On the first page (index 0) with
                        // no rows, list_circ stays as read and may be null, which makes the method
                        // return false.
                        list_circ = CreateTableGroup(ref_circ);
                    }
                    
                    if (list_circ != null)
                    {
                        // The final argument is true here, while BuildCableMaps passes false when
                        // it places its cable map.
                        _f3054_(ref_circ, comp_list, comp, echelon, band, list_circ, true);
                        return true;
                    }
                }
            }
            catch { }
            // Reached when evaluation returns null, when no circuit could be built, or when any
            // step throws.
            return false;
        }

        /// <summary>
        /// Fills evaluation parameters from the definition, list_circ's `_f2efc_` value and an
        /// adapter chosen by whether a project is given. With a project, the project adapter and
        /// the project-aware translator are used; otherwise the circuit adapter is used with a null
        /// second argument. An exception returns the parameters filled up to the failing step.
        /// </summary>
        private static ValdeVan.FluidTools.FlexList.Base.FlexListEvaluationParams CreateFlexListEvaluationParams(ValdeVan.FluidTools.FlexList.Base.FlexListDefinition fdata, FTProject prj, FTCircuit list_circ, Dictionary<string, List<XMLInOut.DkiDbStruct>> dkiData, long[] circuitIds, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory)
        {
            ValdeVan.FluidTools.FlexList.Base.FlexListEvaluationParams flexParams = new ValdeVan.FluidTools.FlexList.Base.FlexListEvaluationParams();
            try
            {
                flexParams.ListDefinition = fdata;
                // The same `_f2efc_(prj)` value is what BuildCableMaps uses as domainName when
                // replacing `~` tokens in its template.
                flexParams.ObjectDataBase = list_circ._f2efc_(prj);
                ValdeVan.FluidTools.FlexList.Base.IFlexListObject flo;
                if (prj != null)
                {
                    // The project adapter receives the project, the circuit and the dki data, so
                    // project-wide objects can be reached from the root object.
                    flo = flexListAdapterFactory.CreateProjectAdapter(prj, list_circ, dkiData);
                    flexParams.TextTranslator = GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator(list_circ, prj);
                }
                else
                {
                    // Without a project, the adapter is built from the circuit alone; the second
                    // argument is passed as null.
                    flo = flexListAdapterFactory.CreateCircuitAdapter(list_circ, null, dkiData);
                    flexParams.TextTranslator = GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator(list_circ);
                }
                flexParams.RootObject = flo;
                // circuitIDs is only set for a non-null array, so otherwise it keeps the value the
                // constructor gave it.
                if (circuitIds != null)
                {
                    flexParams.circuitIDs = circuitIds;
                }
            }
            catch { }
            return flexParams;
        }

        /// <summary>
        /// Returns the label of the column whose horizontal span holds the component's centre X.
        /// hScale holds column edges and hDesc[i-1] labels the span from hScale[i-1] to hScale[i].
        /// Example: hScale {0,100,200}, origin.X 90 and width 40 give centre 110, which matches at
        /// i=2 and returns hDesc[1].
        /// </summary>
        public static string GetColumnDivisionLabel(FTComponent comp, PageDivisionData divider)
        {
            if (divider != null)
            {
                try
                {
                    double px = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2.0;

                    // The first matching span wins, so a centre exactly on a shared edge takes the
                    // left column's label.
                    for (int i = 1; i < divider.hScale.Length; i++)
                    {
                        if (px >= divider.hScale[i - 1] && px <= divider.hScale[i])
                        {
                            return divider.hDesc[i - 1];
                        }
                    }
                }
                catch { }
            }
            // An empty string covers a null divider, a centre outside every span, and any
            // exception such as hDesc being shorter than hScale requires.
            return "";
        }

        /// <summary>
        /// Zero-pads a whole number to eight digits so that ordinal string sorting follows numeric
        /// order; for example, "7" becomes "00000007" and "0012" becomes "00000012". Text that does
        /// not parse as an int, such as a digit run too large for Int32, is returned unchanged, and
        /// numbers longer than eight digits keep their length.
        /// </summary>
        private static string PadInteger(string str)
        {
            int ival;
            if (Int32.TryParse(str, out ival))
            {
                str = String.Format("{0:D8}", ival);
            }
            return str;
        }

        /// <summary>
        /// For each component whose text box has `_f3693_` set and a CableMap, builds a cable-map
        /// table for the current page and places it through `_f3054_`. The caller's list is
        /// returned with the new components appended. Null is returned if the worker asks for
        /// cancellation, and a failure in one component only skips that component.
        /// </summary>
        private static ComponentList<FTComponent> BuildCableMaps(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, Hashtable objectTable, SharedResources.LanguageTable translations, BackgroundWorker worker)
        {
            try
            {
                // The colour is converted to ARGB once; it is used to fill the wire-number cell
                // when the page has more wire entries than the cable's count.
                System.Drawing.Color color = SharedResources._fee3_.Color;
                int iColor = color.ToArgb();
                // New components are gathered here and added after the loop, so comps is not
                // changed while it is being enumerated.
                ComponentList<FTComponent> addComps = new ComponentList<FTComponent>();
                foreach (FTComponent comp in comps)
                {

                    try
                    {
                        if (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f3693_ && comp.GraphProps.text_box.CableMap != null)
                        {
                            // Cancellation is checked once per cable-map component; returning null
                            // discards everything built so far.
                            if (worker != null)
                            {
                                if (worker.CancellationPending)
                                {
                                    return null;
                                }
                            }
                            CableMapSettings cm = comp.GraphProps.text_box.CableMap;
                            // These header values stay 0 or empty when the map has no positive
                            // componentID or the id does not resolve to a component.
                            int cn = 0;
                            string ct = "";
                            string co = "";
                            string cl = "";
                            string cla = "";
                            List<String> links = new List<string>();
                            FTComponent cc = null;
                            if (comp.GraphProps.text_box.CableMap.componentID > 0)
                            {
                                // objectTable is keyed by id: components and connectors by their
                                // ID, and block circuits by the negated ID of their component, as
                                // the lookups further down show.
                                object comp_ = objectTable[comp.GraphProps.text_box.CableMap.componentID];
                                if (comp_ != null && comp_ is FTComponent)
                                {
                                    cc = (FTComponent)comp_;
                                    // The cable's designation overwrites cm.text; the template
                                    // later writes that text into the cable-ident cell.
                                    cm.text = cc.designation; 
                                    // cn is the count from the cable's `_e16b_` data; it fills the
                                    // wire-number cell and is compared with the page's entry count
                                    // when that cell is highlighted.
                                    cn = cc._e16b_.Count;
                                    ct = cc.GetAttributeValueOrDefault(FTConst.DKICableType); 
                                    co = cc.DKI.GetDescription(translations);
                                    cl = cc.GetAttributeValueOrDefault(FTConst.DKICableLength); 
                                    cla = cc.GetAttributeValueOrDefault(FTConst.DKICableCrossSection);

                                    // Each harness cable id is resolved to a component, and every
                                    // wire of that component's Cable adds exactly one entry to
                                    // links.
                                    foreach (FTComponent.HarnessInfo.HarnessCable ci in cc._e16b_.cables)
                                    {
                                        long id = ci._fd4a_;
                                        if (objectTable.ContainsKey(id))
                                        {
                                            object cavv = objectTable[id];
                                            if (cavv is FTComponent)
                                            {
                                                foreach (FTComponent.CableInfo.CableWireEntry cav in ((FTComponent)cavv).Cable.wires)
                                                {
                                                    //INFO - Line keres
                                                    FTCircuit ref_circuit = ref_circ;
                                                    // The line is looked up in ref_circ first and then
                                                    // across the project. The project search also
                                                    // returns the owning circuit in ref_circuit, which
                                                    // the connector lookups below then use.
                                                    FTLine cavw = ref_circ._ff5a_(cav._f19be_);
                                                    if (cavw == null && prj != null)
                                                    {
                                                        cavw = prj._ff5a_(cav._f19be_, out ref_circuit);
                                                    }
                                                    if (cavw != null)
                                                    {
                                                        string block_descr = ref_circuit._f2e30_;
                                                        if (string.IsNullOrEmpty(block_descr))
                                                        {
                                                            block_descr = ref_circuit.description;
                                                        }

                                                        if (string.IsNullOrEmpty(block_descr))
                                                        {
                                                            block_descr = "";
                                                        }

                                                        string int_cid = "";
                                                        string int_cdescr = "";
                                                        string int_path = "";
                                                        string block_desginator = "";
                                                        string connector_loc = "";

                                                        bool int_found = false;
                                                        // The default internal end is the line's own
                                                        // connector when `_f28fd_` is set, otherwise the
                                                        // connector it connects to.
                                                        FTConnector int_c2 = cavw.Wire._f28fd_ ? cavw.connector : cavw.connector.connection;
                                                        // Only when `_f110e_` appears in the `_f34fb_` list
                                                        // is the connector resolved by that id instead. The
                                                        // owning circuit is searched first and objectTable
                                                        // second, and a failed lookup leaves int_c2 null.
                                                        if (cavw.Wire._f34fe_._f34fb_ != null)
                                                        {
                                                            foreach (long refid in cavw.Wire._f34fe_._f34fb_)
                                                            {
                                                                if (cavw.Wire._f34fe_._f110e_ == refid)
                                                                {
                                                                    int_found = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        if (int_found)
                                                        {
                                                            int_c2 = ref_circuit._ff5e_(cavw.Wire._f34fe_._f110e_);
                                                            if (int_c2 == null && objectTable.ContainsKey(cavw.Wire._f34fe_._f110e_) && objectTable[cavw.Wire._f34fe_._f110e_] is FTConnector)
                                                            {
                                                                int_c2 = (FTConnector)objectTable[cavw.Wire._f34fe_._f110e_];
                                                            }
                                                        }
                                                        if (int_c2 != null)
                                                        {
                                                            FTComponent int_c = int_c2.component;
                                                            // When the component belongs to a block circuit, the
                                                            // block's `_f2ed2_` plus a dot becomes the
                                                            // designator prefix, and the text before the first
                                                            // tab in `_f2f1_` becomes the location. For example,
                                                            // "A1" and "X3\tside" give "A1." and "X3"; an empty
                                                            // `_f2ed2_` gives no prefix.
                                                            if (objectTable.ContainsKey(-int_c.ID) && objectTable[-int_c.ID] is FTCircuit)
                                                            {
                                                                try
                                                                {
                                                                    FTCircuit bc = (FTCircuit)objectTable[-int_c.ID];
                                                                    block_desginator = bc._f2ed2_ + ".";
                                                                    if (string.IsNullOrEmpty(bc._f2ed2_))
                                                                    {
                                                                        block_desginator = "";
                                                                    }
                                                                    if (int_c._f2f1_ != null && int_c._f2f1_.Contains("\t"))
                                                                    {
                                                                        connector_loc = int_c._f2f1_.Split("\t".ToCharArray())[0];
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                            if (int_c != null)
                                                            {
                                                                // For a move-packed component, the component
                                                                // returned by `_f399d_` replaces it before its id
                                                                // and description are read.
                                                                if (int_c.is_move_packed)
                                                                {
                                                                    int_c = int_c._f399d_();
                                                                }
                                                                int_cid = int_c._f399c_(); 
                                                                int_path = GetComponentDescription(int_c, objectTable, translations); 
                                                                int_cdescr = cavw.Wire._f34fe_.target;
                                                            }
                                                        }

                                                        string ext_cid = "";
                                                        string ext_cdescr = "";
                                                        string ext_path = "";
                                                        string ext_block_desginator = "";
                                                        string ext_connector_loc = "";

                                                        bool ext_found = false;
                                                        // A null internal end leaves the external end null
                                                        // unless it is resolved by id below.
                                                        FTConnector ext_c2 = int_c2?.connection;
                                                        // Same id-based override as for the internal end,
                                                        // using the `_f34ff_` side of the wire.
                                                        if (cavw.Wire._f34ff_._f34fb_ != null)
                                                        {
                                                            foreach (long refid in cavw.Wire._f34ff_._f34fb_)
                                                            {
                                                                if (cavw.Wire._f34ff_._f110e_ == refid)
                                                                {
                                                                    ext_found = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        if (ext_found)
                                                        {
                                                            ext_c2 = ref_circuit._ff5e_(cavw.Wire._f34ff_._f110e_);
                                                            if (ext_c2 == null && objectTable.ContainsKey(cavw.Wire._f34ff_._f110e_) && objectTable[cavw.Wire._f34ff_._f110e_] is FTConnector)
                                                            {
                                                                ext_c2 = (FTConnector)objectTable[cavw.Wire._f34ff_._f110e_];
                                                            }
                                                        }
                                                        if (ext_c2 != null)
                                                        {
                                                            // Same block prefix and location rule as for the
                                                            // internal end, applied to the external component.
                                                            FTComponent ext_c = ext_c2.component;
                                                            if (objectTable.ContainsKey(-ext_c.ID) && objectTable[-ext_c.ID] is FTCircuit)
                                                            {
                                                                try
                                                                {
                                                                    FTCircuit bc = (FTCircuit)objectTable[-ext_c.ID];
                                                                    ext_block_desginator = bc._f2ed2_ + ".";
                                                                    if (string.IsNullOrEmpty(bc._f2ed2_))
                                                                    {
                                                                        ext_block_desginator = "";
                                                                    }
                                                                    if (ext_c._f2f1_ != null && ext_c._f2f1_.Contains("\t"))
                                                                    {
                                                                        ext_connector_loc = ext_c._f2f1_.Split("\t".ToCharArray())[0];
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                            if (ext_c != null)
                                                            {
                                                                // As with the internal end, a move-packed external
                                                                // component is swapped for the `_f399d_` result
                                                                // first.
                                                                if (ext_c.is_move_packed)
                                                                {
                                                                    ext_c = ext_c._f399d_();
                                                                }
                                                                ext_cid = ext_c._f399c_();
                                                                ext_path = GetComponentDescription(ext_c, objectTable, translations);
                                                                ext_cdescr = cavw.Wire._f34ff_.target;
                                                            }
                                                        }

                                                        if (cavw.designation != null)
                                                        {
                                                            string scav = cavw.designation;
                                                            try
                                                            {
                                                                // The pattern matches designations made of a
                                                                // non-digit prefix, one digit run and a non-digit
                                                                // suffix. The digit run is padded, so "W12a" becomes
                                                                // "W00000012a" and W2 sorts before W10; designations
                                                                // with several digit runs keep their text as the
                                                                // sort key.
                                                                Match mav = Regex.Match(cavw.designation, @"^(?<pre>[^\d]*)(?<d>\d+)(?<post>[^\d]*)$");
                                                                if (mav.Groups.Count == 4)
                                                                {
                                                                    scav = mav.Groups[1]?.ToString() + PadInteger(mav.Groups[2].ToString()) + mav.Groups[3]?.ToString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                scav = cavw.designation;
                                                            }
                                                            // Each entry has ten tab-separated fields, indexed 0
                                                            // to 9 by the row filler: 0 is the sort key and 1
                                                            // the designation. Fields 2 to 5 are the internal
                                                            // target, id, description and
                                                            // designator-plus-location, and fields 6 to 9 are
                                                            // the same for the external end.
                                                            links.Add(scav + "\t" + TrimTabs(cavw.designation) + "\t" + TrimTabs(int_cdescr) + "\t" + TrimTabs(int_cid) + "\t" + TrimTabs(int_path) + "\t" + TrimTabs(block_desginator) + TrimTabs(connector_loc) + "\t" + TrimTabs(ext_cdescr) + "\t" + TrimTabs(ext_cid) + "\t" + TrimTabs(ext_path) + "\t" + TrimTabs(ext_block_desginator) + TrimTabs(ext_connector_loc));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string s1 = "-";
                                                        // A wire whose line cannot be found gets a two-field
                                                        // entry with a "zz" key and the maximal eight-digit
                                                        // number. In the table it shows "-" as its conductor
                                                        // ident and empty internal and external cells.
                                                        links.Add(string.Format("zz{0:D8}", 99999999) + "\t" + s1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Sorting uses the padded keys in field 0, so the table rows follow
                            // designation order with numbers compared by value.
                            links.Sort();

                            bool paged = false;
                            // The total entry count is stored before paging removes anything.
                            comp.GraphProps.text_box.CableMap._f2e63_ = links.Count;
                            // `_f1227_` is the number of entries per page; zero or less disables
                            // paging and all entries go on one map.
                            if (comp.GraphProps.text_box.CableMap._f1227_ > 0)
                            {
                                if (ref_circ._fc94_ > 0)
                                {
                                    // Entries of earlier pages are dropped. Example: 20 per page,
                                    // page index 2 and 45 entries give s=40, leaving 5; if s is
                                    // larger than the count, the list is simply cleared.
                                    int s = ref_circ._fc94_ * comp.GraphProps.text_box.CableMap._f1227_;
                                    if (s > links.Count)
                                    {
                                        links.Clear();
                                    }
                                    else
                                    {
                                        links.RemoveRange(0, s);
                                    }
                                    // paged marks a continuation page; together with an empty list
                                    // it triggers the placeholder content below.
                                    paged = true;
                                }
                                // The current page is cut to at most `_f1227_` entries.
                                if (links.Count > comp.GraphProps.text_box.CableMap._f1227_)
                                {
                                    links.RemoveRange(comp.GraphProps.text_box.CableMap._f1227_, links.Count - comp.GraphProps.text_box.CableMap._f1227_);
                                }
                            }


                            double echelon = Math.Abs(comp.GraphProps._f247_);
                            double band = Math.Abs(comp.GraphProps._f248_);
                            string file = Path.Combine(SharedResources.tpl_path, "cable-map.xml");
                            FTCircuit cableMapCirc = null;
                            
                            {
                                string domainName = ref_circ._f2efc_(prj);
                                // n is the template line just before the repeated row, i is the
                                // current template line, and j is the current entry index or -1
                                // outside the repeated row.
                                int n = -1;
                                int i = 0;
                                int j = -1;

                                string[] lines = SharedResources.ReadInstallFileLines(file);
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    using (StreamWriter sw = new StreamWriter(ms))
                                    {
                                        // The template's own styles section is skipped line by
                                        // line, including its closing tag; generated styles are
                                        // written in its place.
                                        bool in_style_sec = false; 
                                        while (true)
                                        {
                                            string line = lines[i];
                                            if (in_style_sec && line.Contains("</section>"))
                                            {
                                                in_style_sec = false;
                                                i++;
                                                continue;
                                            }
                                            else if (in_style_sec || line.Contains("<section type=\"styles\""))
                                            {
                                                in_style_sec = true;
                                                i++;
                                                continue;
                                            }
                                            // Only the first `~word` token found in a line is
                                            // resolved through `_f343d_` with the domain name, but
                                            // every occurrence of that same token in the line is
                                            // replaced.
                                            if (line.Contains("~"))
                                            {
                                                Match domains = Regex.Match(line, "(~\\w*)");
                                                if (domains.Success && domains.Groups.Count > 1)
                                                {
                                                    line = line.Replace(domains.Groups[1].ToString(), SharedResources._f343d_(domains.Groups[1].ToString(), domainName, false));
                                                }
                                            }

                                            // The generated styles section is written just before
                                            // the tables section. "head" carries a fill colour;
                                            // "default" does not. Both use a fixed height of 8.
                                            if (line.Contains("<section type=\"tables\""))
                                            {
                                                //inserting styles
                                                sw.WriteLine("<section type=\"styles\">");

                                                StringBuilder sb = new StringBuilder();
                                                sw.Write("<style name=\"head\" "); 
                                                sb.Append("font=\"" + cm.font_name + "\" ");
                                                sb.Append("height=\"8\" ");
                                                sb.Append("style=\"" + XMLInOut.FontStyleToString(cm._f242_) + "\" ");
                                                // Colours are written as eight hex ARGB digits;
                                                // opaque black, for example, becomes #FF000000.
                                                sb.Append("color=\"" + String.Format("#{0:X8}", cm._f243_.ToArgb()) + "\" ");
                                                sb.Append("fill-color=\"" + String.Format("#{0:X8}", cm.header_bg_color.ToArgb()) + "\" ");
                                                sb.Append("grid-color=\"" + String.Format("#{0:X8}", cm._f263a_.ToArgb()) + "\" ");
                                                sb.Append("auto-wrap=\"true\" ");
                                                sw.Write(sb);
                                                sw.WriteLine("/>");

                                                sb = new StringBuilder();
                                                sw.Write("<style name=\"default\" "); 
                                                sb.Append("font=\"" + cm.font_name + "\" ");
                                                sb.Append("height=\"8\" ");
                                                sb.Append("style=\"" + XMLInOut.FontStyleToString(cm._f242_) + "\" ");
                                                sb.Append("color=\"" + String.Format("#{0:X8}", cm._f243_.ToArgb()) + "\" ");
                                                sb.Append("grid-color=\"" + String.Format("#{0:X8}", cm._f263a_.ToArgb()) + "\" ");
                                                sb.Append("auto-wrap=\"true\" ");
                                                sw.Write(sb);
                                                sw.WriteLine("/>");
                                                sw.WriteLine("</section>");
                                                sw.WriteLine(line);

                                                i++;
                                                continue;
                                            }
                                            else if (line.Contains("<table "))
                                            {
                                                // fontSize is `_f241_` relative to the fixed style
                                                // height of 8, so the scales grow with it. Example:
                                                // `_f241_` 4 gives 0.5, and an echelon of 2 then
                                                // gives exp-scale-x 1; cell and line spacing are
                                                // `_f2639_` and `_f2638_` times `_f241_`.
                                                SizeF sizef = new SizeF((float)cm._f241_, (float)cm._f241_);
                                                double wx = cm._f2639_ * sizef.Width;
                                                double wy = cm._f2638_ * sizef.Height;
                                                double fontSize = (double)cm._f241_ / 8.0;
                                                // `SharedResources._f138_` is passed as the format
                                                // provider for the inserted numbers.
                                                line = line.Replace("<table ", "<table " + String.Format(SharedResources._f138_, "exp-scale-x=\"{0}\" exp-scale-y=\"{1}\" line-space=\"{2}\" cell-space=\"{3}\" ", echelon * fontSize, band * fontSize, wy, wx));
                                                sw.WriteLine(line);

                                                i++;
                                                continue;
                                            }
                                            // The first line marked template="cable-map" starts
                                            // row repetition, and only when there are entries. n
                                            // is set one line back because, at each row end, i is
                                            // set to n and then incremented, so reading resumes at
                                            // the template line.
                                            if (n < 0 && line.Contains("template=\"cable-map\"") && links != null && links.Count > 0)
                                            {
                                                j = 0;
                                                n = i - 1;
                                            }
                                            // At each row end the next entry is taken, and reading
                                            // jumps back to repeat the row. Example: with 3
                                            // entries the row is written for j=0, 1 and 2; at the
                                            // third row end j becomes 3, is reset to -1, and
                                            // reading continues past the row.
                                            if (j >= 0 && line.Contains("</row"))
                                            {
                                                j++;
                                                if (j >= links.Count)
                                                {
                                                    j = -1;
                                                }
                                                else
                                                {
                                                    i = n;
                                                }
                                            }

                                            if (j >= 0)
                                            {
                                                string[] links_each = links[j].Split(new char[] { '\t' });
                                                if (links_each.Length > 1)
                                                {
                                                    // var_name is the placeholder text to replace in the
                                                    // line; it comes from the line's var attribute, or
                                                    // "#" when there is none.
                                                    string var_name = "#";
                                                    if (line.Contains("var=\""))
                                                    {
                                                        Match var_name_m = Regex.Match(line, @"var\s*=\s*""(.*?)""");
                                                        if (var_name_m.Success && var_name_m.Groups.Count > 1)
                                                        {
                                                            var_name = var_name_m.Groups[1].ToString();
                                                        }
                                                    }

                                                    if (line.Contains("content=\""))
                                                    {
                                                        // The conductor ident uses field 1, which even the
                                                        // two-field entry for an unresolved wire has.
                                                        if (line.Contains("content=\"wire-conductor-ident\""))
                                                        {
                                                            line = line.Replace(var_name, links_each[1]);
                                                        }

                                                        // Only full ten-field entries fill the other cells;
                                                        // shorter entries blank them.
                                                        if (links_each.Length > 9)
                                                        {
                                                            if (line.Contains("content=\"int-con-ident\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[2]);
                                                            }
                                                            else if (line.Contains("content=\"int-comp-ident\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[3]);
                                                            }
                                                            else if (line.Contains("content=\"int-comp-descr\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[4]);
                                                            }
                                                            else if (line.Contains("content=\"int-page-path\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[5]);
                                                            }
                                                            else if (line.Contains("content=\"ext-con-ident\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[6]);
                                                            }
                                                            else if (line.Contains("content=\"ext-comp-ident\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[7]);
                                                            }
                                                            else if (line.Contains("content=\"ext-comp-descr\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[8]);
                                                            }
                                                            else if (line.Contains("content=\"ext-page-path\""))
                                                            {
                                                                line = line.Replace(var_name, links_each[9]);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            line = line.Replace(var_name, "");
                                                        }
                                                        // The var attribute is removed after substitution,
                                                        // so it does not reach the rendered output.
                                                        line = Regex.Replace(line, @"var\s*=\s*"".*?""", "");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Outside the repeated row, header cells are filled
                                                // from the cable data gathered above, using the same
                                                // var placeholder rule.
                                                string var_name = "#";
                                                if (line.Contains("var=\""))
                                                {
                                                    Match var_name_m = Regex.Match(line, @"var\s*=\s*""(.*?)""");
                                                    if (var_name_m.Success && var_name_m.Groups.Count > 1)
                                                    {
                                                        var_name = var_name_m.Groups[1].ToString();
                                                    }
                                                }
                                                if (line.Contains("content=\""))
                                                {
                                                    if (line.Contains("content=\"cable-ident\""))
                                                    {
                                                        line = line.Replace(var_name, cm.text);
                                                    }
                                                    if (line.Contains("content=\"cable-type\""))
                                                    {
                                                        line = line.Replace(var_name, ct);
                                                    }
                                                    if (line.Contains("content=\"comp-descr\""))
                                                    {
                                                        line = line.Replace(var_name, co);
                                                    }
                                                    if (line.Contains("content=\"cross-section\""))
                                                    {
                                                        line = line.Replace(var_name, cla);
                                                    }
                                                    if (line.Contains("content=\"cable-len\""))
                                                    {
                                                        line = line.Replace(var_name, cl);
                                                    }
                                                    if (line.Contains("content=\"wire-number\""))
                                                    {
                                                        line = line.Replace(var_name, cn.ToString());
                                                        // The wire-number cell is filled with the highlight
                                                        // colour when this page holds more entries than the
                                                        // cable's count.
                                                        if (cc != null && cc._e16b_.Count < links.Count)
                                                        {
                                                            line = line.Replace(@"<text ", String.Format(@"<text fill-color=""#{0:X8}"" ", iColor));
                                                        }
                                                    }
                                                    line = Regex.Replace(line, @"var\s*=\s*"".*?""", "");
                                                }
                                            }
                                            sw.WriteLine(line);

                                            i++;
                                            if (i >= lines.Length)
                                            {
                                                break;
                                            }
                                        }

                                        // The writer is flushed and the stream rewound before
                                        // rendering, so the renderer reads the complete text from
                                        // its start.
                                        sw.Flush();
                                        ms.Position = 0;
                                        TableRenderer tr = new TableRenderer();
                                        // A null render result leaves cableMapCirc null, and
                                        // nothing is added for this component.
                                        MemoryStream ms2 = tr._f6754_(ms, false);
                                        if (ms2 != null)
                                        {
                                            XMLInOut xmlInOt = new XMLInOut(null);
                                            xmlInOt._f4886_ = true;
                                            if (xmlInOt.OpenInputFromData(ms2))
                                            {
                                                cableMapCirc = xmlInOt.ReadCircuitFile((string)null, (string)null);
                                            }
                                        }
                                    }
                                }

                                if (cableMapCirc != null)
                                {
                                    // On a continuation page with no entries, the rendered
                                    // components are replaced by two: a new `_e166_` group with
                                    // `_f3993_` set, and one empty component that is its only
                                    // member.
                                    if (paged && links.Count < 1)
                                    {
                                        FTComponent grp = new FTComponent(FTObject.ObjectType._e166_);
                                        grp._f3993_ = true;
                                        FTComponent frm = new FTComponent(FTObject.ObjectType.Component); 
                                        grp.group_members = new ComponentList<GalriVia.FTComponent>(1, comps.basic_unit);
                                        grp.group_members.Add(frm);
                                        frm.GroupParent = grp;

                                        cableMapCirc.Components = new ComponentList<GalriVia.FTComponent>(2, comps.basic_unit);
                                        cableMapCirc.Components.Add(frm);
                                        cableMapCirc.Components.Add(grp);
                                    }

                                    // The final argument is false here, unlike EvaluateFlexList,
                                    // and the placed components go into addComps rather than
                                    // comps.
                                    _f3054_(ref_circ, addComps, comp, echelon, band, cableMapCirc, false);
                                }
                            }

                        }
                    }
                    catch { }
                }

                if (addComps.Count > 0)
                {
                    comps.AddRange(addComps);
                }
            }
            catch { }
            // The list is returned even after an exception in the outer block; components
            // collected but not yet appended are then lost.
            return comps;
        }

        /// <summary>
        /// Sorts ids in place by a key per id: padded designations for components and raw
        /// designations for lines. Array.Sort reorders ids to match the sorted keys, and the same
        /// array is returned. Ids missing from the table or of other types keep a null key, which
        /// sorts before every string.
        /// </summary>
        private static long[] SortIdsByDesignation(long[] ids, Hashtable objectTable)
        {
            try
            {
                string[] primsort = new string[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                {
                    if (objectTable.ContainsKey(ids[i]))
                    {
                        if (objectTable[ids[i]] is FTComponent)
                        {
                            FTComponent comp = (FTComponent)objectTable[ids[i]];

                            string s = comp.designation;
                            try
                            {
                                // Same single-digit-run padding as the cable-map entries, so
                                // component ids sort with numbers compared by value.
                                Match m1 = Regex.Match(comp.designation, @"^(?<pre>[^\d]*)(?<d>\d+)(?<post>[^\d]*)$");
                                if (m1.Groups.Count == 4)
                                {
                                    s = m1.Groups[1]?.ToString() + PadInteger(m1.Groups[2].ToString()) + m1.Groups[3]?.ToString();
                                }
                            }
                            catch
                            {
                                s = comp.designation;
                            }

                            primsort[i] = s;
                        }
                        else if (objectTable[ids[i]] is FTLine)
                        {
                            //Don't sort lines now.
                            string s = ((FTLine)objectTable[ids[i]]).designation;
                            primsort[i] = s;
                        }
                    }
                }
                // If sorting throws, the catch returns ids as they stand.
                Array.Sort<string, long>(primsort, ids);
            }
            catch { }
            return ids;
        }
	}
}
