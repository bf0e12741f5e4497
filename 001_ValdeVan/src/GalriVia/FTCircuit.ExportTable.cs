/*
 * Builds a spreadsheet-like export table from a circuit's components and the lines reached through
 * their connectors, and provides list-wide passes that fix group links, set port fitting types,
 * add closure parts and draw pin marks. BuildExportTable first gathers its objects, adding clones
 * from other circuits when a circuit map is given. It then makes four filtered passes that collect
 * header columns and the components and lines that will get rows. After that it freezes the header
 * into t.cells, maps column keys to indexes, and fills one row per component and then one per
 * line. MarkPortClosures writes a fitting type onto connectors, and AddClosureParts reads that
 * type to create a terminator at each open port, so the first must run before the second for parts
 * to appear. The reference parts that MarkPortClosures compares against live in static fields
 * shared by every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO.Compression;
using System.Runtime.Caching;

namespace GalriVia
{
    public partial class FTCircuit
    {
        #region Export
        /// <summary>
        /// Returns the table with _f2e54_ false whenever it stops early: _f2e54_ is set false
        /// before the first cancellation check and true only after the last row is stored. A
        /// cancelled call can therefore return a table with cells or lines still unassigned, or
        /// with the lines array only partly filled. The references and ref_tree parameters are read
        /// only to decide whether to collect them. _f240d_ may be filled inside the method, but the
        /// caller's variable is never updated.
        /// </summary>
        public static ExportTableData BuildExportTable(ComponentList<FTComponent> circ_comps, FTCircuit ref_circ, FTProject prj, FTObject.ReferenceDictionary references, FTProject.ReferenceTree ref_tree, Dictionary<long, FTCircuit> _f240d_, DrawingLayer[] Layers, bool _f211a_, BackgroundWorker background_worker)
        {
            ExportTableData t = new ExportTableData();
            // This early return happens before any field of t is set in this method, so the caller
            // gets the ExportTableData exactly as its constructor left it.
            if (ref_circ._f2daf_ || ref_circ._f2db1_) return t;
            ComponentList<FTComponent> objects = circ_comps;
            HashSet<long> objectclones = new HashSet<long>();
            // References are collected here only when the caller passed none and the project has
            // circuit_tree set. The results go into the local copies of the parameters.
            if (references == null && prj != null && prj.circuit_tree != null)
            {
                // Because ref_tree and references are value parameters, whatever CollectReferences
                // returns through them stays local to this call.
                prj.CollectReferences(ref_circ, out ref_tree, out references, true, true, true, true, true, false, false, true, false);
            }

            // Any exception while cloning is swallowed, so objects may end up with only some of
            // the clones, or none, and the export still continues.
            try
            {
                if (_f240d_ != null)
                {
                    // objects becomes a separate list built from circ_comps, so the clones added
                    // below go into it and not into the caller's list.
                    objects = new ComponentList<FTComponent>(circ_comps);
                    FTCircuit circuit;
                    FTComponent clonedcomponent;
                    foreach (FTComponent c in circ_comps)
                    {
                        // A component is followed only when _f39ce_ is set, its _f14d8_ key is
                        // positive, and that key is not already in objectclones.
                        if(c._f34d7_._f39ce_ && c._f34d7_._f14d8_ > 0 && !objectclones.Contains(c._f34d7_._f14d8_))
                        {
                            if (_f240d_.ContainsKey(c._f34d7_._f14d8_))
                            {
                                circuit = _f240d_[c._f34d7_._f14d8_];
                                // The target circuit must have _f2db1_ set. That is the same flag
                                // that makes this method return an empty table when ref_circ
                                // itself carries it.
                                if (circuit != null && circuit._f2db1_)
                                {
                                    clonedcomponent = circuit.FindComponent(c._f34d7_._f14d8_);
                                    if (clonedcomponent != null && clonedcomponent._f127b_)
                                    {
                                        // The clone's ID is recorded so its row can be marked
                                        // later as coming from a clone (selected).
                                        objects.Add(clonedcomponent.Clone(false, false, true));
                                        objectclones.Add(clonedcomponent.ID);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            SharedResources.GetTranslationTable(ref_circ, prj);

            t._f2e54_ = false;

            int i;
            // The capacity of 100 is only a starting size; the list grows if more columns are
            // found.
            List<ExportCell> header = new List<ExportCell>(100);

            // comps takes the same basic_unit value as objects, so added rows use the same setting as
            // the source list.
            ComponentList<FTComponent> comps = new ComponentList<FTComponent>(objects.Count, objects.basic_unit);
            List<FTLine> templines = new List<FTLine>(objects.Count);

            // This dictionary goes to _f32c6_ with every header cell. Before each attribute column
            // is added, ExportTableData._f2e56_ checks the column's key against it, so a key that
            // passes that check is not offered again.
            Dictionary<string, bool> eplan_user_polderCollection = new Dictionary<string, bool>();
            // The fixed columns always come first in t.cells, in this order. Of the eight made by
            // MakeExportCell, the four DKI columns have isHeader false and the other four have it
            // true.
            _f32c6_(new ExportCell() { text = FTConst.ObjectID, _f2d_ = FTConst.ObjectID, isHeader = true }, header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.DKIDescription, false), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.DKISupplier, false), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.DKIPartNumber, false), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.DKIType, false), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.TitleLocation, true), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.TabConnectionLabels, true), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.TargetIDFrom, true), header, eplan_user_polderCollection);
            _f32c6_(MakeExportCell(FTConst.TargetIDTo, true), header, eplan_user_polderCollection);
            // First pass: a component qualifies only if it passes every nested test. When Layers
            // is null, any layer passes. Otherwise the layer must lie in 1..255 and one of three
            // things must hold: _f211a_ is set, that slot has no DrawingLayer, or the slot's layer
            // is visible. For example, layer 0 is rejected whenever Layers is given. Hidden
            // components still qualify only when they are TerminalStrip or _e16b_.
            foreach (FTComponent comp in objects)
            {
                int layer;
                if (comp._f127b_ && !comp.is_move_packed && !comp.is_named_root_obj && !comp._f35c2_ && !comp._f35c4_)
                {
                    layer = comp.GraphProps.layer;
                    if (Layers == null || (layer > 0 && layer <= 255 && layer >= 1 && (_f211a_ || Layers[layer] == null || Layers[layer].visible)))
                    {
                        if (!comp.is_cross_reference_object && comp.ClassType != FTObject.ObjectType._e16d_ && comp.ClassType != FTObject.ObjectType.LineEnd)
                        {
                            if (comp.GraphProps.visible || comp.ClassType == FTObject.ObjectType.TerminalStrip || comp.ClassType == FTObject.ObjectType._e16b_)
                            {
                                if (!comp.is_position_sensor)
                                {
                                    // Stopping here leaves _f2e54_ false, with t.cells and t.lines
                                    // not yet assigned by this method.
                                    if (background_worker != null && background_worker.CancellationPending) return t;
                                    // A component gets a row if it has a designation and no
                                    // attached_object. It also gets one if it carries DKI or user
                                    // attributes; the Contains checks keep that to one row.
                                    if (comp.attached_object == null && comp.designation != null && !comp.is_named_root_obj)
                                    {
                                        comps.Add(comp);
                                    }
                                    // A component with a positive DKI._f3a02_ is added even
                                    // without a designation. Each DKI entry with a non-empty value
                                    // can add a column keyed by its id, with no display text.
                                    if (comp.DKI._f3a02_ > 0)
                                    {
                                        if (!comps.Contains(comp)) comps.Add(comp);
                                        foreach (FTComponent.ComponentAttribute item in comp.DKI)
                                        {
                                            if (!string.IsNullOrEmpty(item.value) && !ExportTableData._f2e56_(eplan_user_polderCollection, item.id))
                                            {
                                                ExportCell header_item = new ExportCell();
                                                string name = item.name;
                                                header_item._f2d_ = item.id;
                                                header_item.isHeader = true;
                                                _f32c6_(header_item, header, eplan_user_polderCollection);
                                            }
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
            }
            // The second pass uses the same filter, but it runs only after the first pass has
            // finished. As a result, every component DKI column comes before any component
            // user-attribute column in t.cells.
            foreach (FTComponent comp in objects)
            {
                int layer;
                if (comp._f127b_ && !comp.is_move_packed && !comp.is_named_root_obj && !comp._f35c2_ && !comp._f35c4_)
                {
                    layer = comp.GraphProps.layer;
                    if (Layers == null || (layer > 0 && layer <= 255 && layer >= 1 && (_f211a_ || Layers[layer] == null || Layers[layer].visible)))
                    {
                        if (!comp.is_cross_reference_object && comp.ClassType != FTObject.ObjectType._e16d_ && comp.ClassType != FTObject.ObjectType.LineEnd)
                        {
                            if (comp.GraphProps.visible || comp.ClassType == FTObject.ObjectType.TerminalStrip || comp.ClassType == FTObject.ObjectType._e16b_)
                            {
                                if (!comp.is_position_sensor)
                                {
                                    if (background_worker != null && background_worker.CancellationPending) return t;
                                    if (comp.UserAttributes != null && comp.UserAttributes.Count > 0)
                                    {
                                        if (!comps.Contains(comp)) comps.Add(comp);
                                        foreach (FTComponent.ComponentAttribute attr in comp.UserAttributes)
                                        {
                                            // Attributes with _f3972_ set never create a column.
                                            // If a column with the same name already exists, their
                                            // values can still be written when the rows are
                                            // filled.
                                            if (!attr._f3972_)
                                            {
                                                string text = attr.name;
                                                if (!ExportTableData._f2e56_(eplan_user_polderCollection, text))
                                                {
                                                    // User-attribute columns carry only display text.
                                                    // They get no _f2d_ id and no isHeader flag, so
                                                    // columnIndex finds them by name.
                                                    _f32c6_(new ExportCell() { text = text }, header, eplan_user_polderCollection);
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
            // The same list2 instance is passed to every GetAllConnectors call in the two line
            // passes.
            List<FTConnector> list2 = new List<FTConnector>();
            foreach (FTComponent comp in objects)
            {
                if (background_worker != null && background_worker.CancellationPending) return t;
                // No component filter applies in this pass. A line is taken from the connectors of
                // any object in objects as long as the line itself passes the layer test, even
                // when its owning component got no row.
                foreach (FTConnector item in comp.GetAllConnectors(list2))
                {
                    if (item.line != null && item.line._f127b_)
                    {
                        FTLine line;
                        int layer;
                        line = item.line;
                        layer = line.GraphProps.layer;
                        if (Layers == null || (layer > 0 && layer <= 255 && layer >= 1 && (_f211a_ || Layers[layer] == null || Layers[layer].visible)))
                        {
                            // A line reached from more than one connector is listed only once, so
                            // it gets a single row.
                            if (!templines.Contains(line))
                            {
                                templines.Add(line);
                            }
                            foreach (FTComponent.ComponentAttribute attr in item.line.DKI)
                            {
                                if (!string.IsNullOrEmpty(attr.value) && !ExportTableData._f2e56_(eplan_user_polderCollection, attr.id))
                                {
                                    _f32c6_(new ExportCell() { _f2d_ = attr.id, isHeader = true }, header, eplan_user_polderCollection);
                                }
                            }
                        }

                    }
                }
            }
            // The fourth pass runs after every line DKI column has been collected, so line
            // user-attribute columns come last in t.cells.
            foreach (FTComponent comp in objects)
            {
                if (background_worker != null && background_worker.CancellationPending) return t;
                foreach (FTConnector item in comp.GetAllConnectors(list2))
                {
                    // Lines without user attributes are skipped here, but they may already be in
                    // templines from the previous pass.
                    if (item.line != null && item.line._f127b_ && item.line.UserAttributes != null && item.line.UserAttributes.Count > 0)
                    {
                        FTLine line;
                        int layer;
                        line = item.line;
                        layer = line.GraphProps.layer;
                        if (Layers == null || (layer > 0 && layer <= 255 && layer >= 1 && (_f211a_ || Layers[layer] == null || Layers[layer].visible)))
                        {
                            if (!templines.Contains(line))
                            {
                                templines.Add(line);
                            }
                            foreach (FTComponent.ComponentAttribute attr in line.UserAttributes)
                            {
                                if (!attr._f3972_)
                                {
                                    string text = attr.name;
                                    if (!ExportTableData._f2e56_(eplan_user_polderCollection, text))
                                    {
                                        _f32c6_(new ExportCell() { text = text }, header, eplan_user_polderCollection);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            // The column set is fixed from this point. Every row array gets exactly t.cells.Length
            // entries, and entries that no step writes stay null.
            t.cells = new ExportCell[header.Count];
            header.CopyTo(t.cells);
            header = null;
            // There is one slot per component in comps and one per line in templines. Components
            // fill the slots first and lines follow, with i as the shared write position.
            t.lines = new ObjectRow[(comps.Count + templines.Count)];
            i = 0;
            Dictionary<string, int> columnIndex = new Dictionary<string, int>();
            // Both the display text and the id of a column are keys to its index, and a later
            // column overwrites an earlier one with the same key. Fixed columns use one string for
            // both. If a user attribute's name equals a DKI id, the key points at the later
            // user-attribute column.
            for (int n = 0; n < t.cells.Length; n++) { if (!string.IsNullOrEmpty(t.cells[n].text)) columnIndex[t.cells[n].text] = n; if (!string.IsNullOrEmpty(t.cells[n]._f2d_)) columnIndex[t.cells[n]._f2d_] = n; }
            // The component-circuit map is loaded here only when the caller gave none and
            // prj._f2e71_ accepts ref_circ. The map is then passed to _f3241_ for every
            // title-location cell.
            if (_f240d_ == null && prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
            {
                _f240d_ = prj.GetComponentCircuits();
            }
            foreach (FTComponent comp in comps)
            {
                if (background_worker != null && background_worker.CancellationPending) return t;
                ObjectRow row = new ObjectRow();
                row.columns = new string[t.cells.Length];
                row.obj = comp;
                row.selected = objectclones.Contains(comp.ID);
                // The designation is written with a "+" prefix, while derived values below get
                // "-". For example, designation K1 becomes "+K1".
                if (columnIndex.ContainsKey(FTConst.ObjectID)) row.columns[columnIndex[FTConst.ObjectID]] = "+" + comp.designation;
                // columnIndex points at the last column for a key. When _f2da7_ is set, this scan
                // also writes the first column whose id matches, then stops at that first match.
                if (_f2da7_)
                {
                    for (int n = 0; n < t.cells.Length; n++)
                    {
                        if (t.cells[n]._f2d_ == FTConst.ObjectID)
                        {
                            if (row.columns[n] != "+" + comp.designation)
                            {
                                row.columns[n] = "+" + comp.designation;
                            }
                            break;
                        }
                    }
                }
                if (columnIndex.ContainsKey(FTConst.TitleLocation))
                {
                    string silvertext = _f3241_(prj, ref_circ, comp, false, _f240d_);
                    // The placeholder "<?>" becomes empty, so such a row shows only "-".
                    if (silvertext == "<?>") silvertext = "";
                    // "\\n" in C# is a backslash followed by n, not a newline. For example, A\nB
                    // (as literal text) becomes "A B" and is stored as "-A B".
                    if (!string.IsNullOrEmpty(silvertext) && silvertext.Contains("\\n")) silvertext = silvertext.Replace("\\n", " ");
                    row.columns[columnIndex[FTConst.TitleLocation]] = "-" + silvertext;
                }
                if (_f2da7_)
                {
                    for (int n = 0; n < t.cells.Length; n++)
                    {
                        if (t.cells[n]._f2d_ == FTConst.TitleLocation)
                        {
                            string silvertext = _f3241_(prj, ref_circ, comp, false, _f240d_);
                            if (silvertext == "<?>") silvertext = "";
                            if (!string.IsNullOrEmpty(silvertext) && silvertext.Contains("\\n")) silvertext = silvertext.Replace("\\n", " ");
                            if (row.columns[n] != "-" + silvertext)
                            {
                                row.columns[n] = "-" + silvertext;
                            }
                            break;
                        }
                    }
                }
                // JoinConnectorDesignations is called again for each comparison and each write in the branch below,
                // so it must give the same result for the same component every time.
                if (columnIndex.ContainsKey(FTConst.TabConnectionLabels)) row.columns[columnIndex[FTConst.TabConnectionLabels]] = "-" + JoinConnectorDesignations(comp);
                if (_f2da7_)
                {
                    for (int n = 0; n < t.cells.Length; n++)
                    {
                        if (t.cells[n]._f2d_ == FTConst.TabConnectionLabels)
                        {
                            if (row.columns[n] != "-" + JoinConnectorDesignations(comp))
                            {
                                row.columns[n] = "-" + JoinConnectorDesignations(comp);
                            }
                            break;
                        }
                    }
                }
                // A null DKI value is written as "-". So for components, an empty value still
                // fills its column whenever a column for that id exists.
                foreach (FTComponent.ComponentAttribute item in comp.DKI)
                {
                    string attrvalue = item.value;
                    if (attrvalue == null) attrvalue = "";
                    if (columnIndex.ContainsKey(item.id))
                    {
                        row.columns[columnIndex[item.id]] = "-" + attrvalue;
                    }
                    if (_f2da7_)
                    {
                        for (int n = 0; n < t.cells.Length; n++)
                        {
                            if (t.cells[n]._f2d_ == item.id)
                            {
                                if (row.columns[n] != "-" + attrvalue)
                                {
                                    row.columns[n] = "-" + attrvalue;
                                }
                                break;
                            }
                        }
                    }
                }
                // Entries missing a value or a name are skipped. The prefix comes from _f3971_:
                // set gives "-" + value, unset gives "+" + value.
                if (comp.UserAttributes != null)
                {
                    foreach (FTComponent.ComponentAttribute item in comp.UserAttributes)
                    {
                        if (!string.IsNullOrEmpty(item.value) && !string.IsNullOrEmpty(item.name))
                        {
                            string colname = item.name;
                            if (columnIndex.ContainsKey(colname))
                            {
                                row.columns[columnIndex[colname]] = (item._f3971_ ? "-" : "+") + item.value;
                            }
                            if (_f2da7_)
                            {
                                for (int n = 0; n < t.cells.Length; n++)
                                {
                                    // The column matches on display text. For names starting with
                                    // "~", it can also match a column whose id equals the name.
                                    if (t.cells[n].text == colname || (colname.StartsWith("~") && t.cells[n]._f2d_ != null && t.cells[n]._f2d_ == colname))
                                    {
                                        if (row.columns[n] != (item._f3971_ ? "-" : "+") + item.value)
                                        {
                                            row.columns[n] = (item._f3971_ ? "-" : "+") + item.value;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                t.lines[i++] = row;
            }
            // Line rows follow the component rows, and ObjectRow.selected is never set for them
            // here.
            foreach (FTLine line in templines)
            {
                if (background_worker != null && background_worker.CancellationPending) return t;
                ObjectRow row = new ObjectRow();
                row.columns = new string[t.cells.Length];
                row.obj = line;
                if (columnIndex.ContainsKey(FTConst.ObjectID)) row.columns[columnIndex[FTConst.ObjectID]] = "+" + line.designation;
                // The four ColumnHeaderLine keys are not among the fixed columns added above. They
                // are filled only when an attribute column carries the same key.
                if (columnIndex.ContainsKey(FTConst.ColumnHeaderLineSourceComponent)) row.columns[columnIndex[FTConst.ColumnHeaderLineSourceComponent]] = "-" + line._f34d3_;
                if (columnIndex.ContainsKey(FTConst.ColumnHeaderLineSourceConnector)) row.columns[columnIndex[FTConst.ColumnHeaderLineSourceConnector]] = "-" + line._f34d4_;
                if (columnIndex.ContainsKey(FTConst.ColumnHeaderLineTargetComponent)) row.columns[columnIndex[FTConst.ColumnHeaderLineTargetComponent]] = "-" + line._f34d5_;
                if (columnIndex.ContainsKey(FTConst.ColumnHeaderLineTargetConnector)) row.columns[columnIndex[FTConst.ColumnHeaderLineTargetConnector]] = "-" + line._f34d6_;
                // The values are joined with a colon only when _f34d4_ is non-empty. For example,
                // _f34d3_ V1 with _f34d4_ 2 gives "-V1:2", and with an empty _f34d4_ the result is
                // "-V1".
                if (columnIndex.ContainsKey(FTConst.TargetIDFrom)) row.columns[columnIndex[FTConst.TargetIDFrom]] = "-" + line._f34d3_ + (string.IsNullOrEmpty(line._f34d4_) ? "" : ":" + line._f34d4_);
                if (columnIndex.ContainsKey(FTConst.TargetIDTo)) row.columns[columnIndex[FTConst.TargetIDTo]] = "-" + line._f34d5_ + (string.IsNullOrEmpty(line._f34d6_) ? "" : ":" + line._f34d6_);


                // Unlike the component branch, this scan has no break. Every column whose id
                // matches one of these keys is written.
                if (_f2da7_)
                {
                    for (int n = 0; n < t.cells.Length; n++)
                    {
                        if (t.cells[n]._f2d_ == FTConst.ObjectID)
                        {
                            row.columns[n] = "+" + line.designation;
                        }
                        else if (t.cells[n]._f2d_ == FTConst.ColumnHeaderLineSourceComponent)
                        {
                            row.columns[n] = "-" + line._f34d3_;
                        }
                        else if (t.cells[n]._f2d_ == FTConst.ColumnHeaderLineSourceConnector)
                        {
                            row.columns[n] = "-" + line._f34d4_;
                        }
                        else if (t.cells[n]._f2d_ == FTConst.ColumnHeaderLineTargetComponent)
                        {
                            row.columns[n] = "-" + line._f34d5_;
                        }
                        else if (t.cells[n]._f2d_ == FTConst.ColumnHeaderLineTargetConnector)
                        {
                            row.columns[n] = "-" + line._f34d6_;
                        }
                        else if (t.cells[n]._f2d_ == FTConst.TargetIDFrom)
                        {
                            row.columns[n] = "-" + line._f34d3_ + (string.IsNullOrEmpty(line._f34d4_) ? "" : ":" + line._f34d4_);
                        }
                        else if (t.cells[n]._f2d_ == FTConst.TargetIDTo)
                        {
                            row.columns[n] = "-" + line._f34d5_ + (string.IsNullOrEmpty(line._f34d6_) ? "" : ":" + line._f34d6_);
                        }
                    }
                }
                foreach (FTComponent.ComponentAttribute item in line.DKI)
                {
                    // For lines, DKI entries with empty values are skipped, so the column stays
                    // null. A component writes "-" in the same case.
                    if (!string.IsNullOrEmpty(item.value))
                    {
                        if (columnIndex.ContainsKey(item.id))
                        {
                            row.columns[columnIndex[item.id]] = "-" + item.value;
                        }
                        if (_f2da7_)
                        {
                            for (int n = 0; n < t.cells.Length; n++)
                            {
                                if (t.cells[n]._f2d_ == item.id)
                                {
                                    if (row.columns[n] != "-" + item.value)
                                    {
                                        row.columns[n] = "-" + item.value;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                if (line.UserAttributes != null)
                {
                    foreach (FTComponent.ComponentAttribute item in line.UserAttributes)
                    {
                        if (!string.IsNullOrEmpty(item.value) && !string.IsNullOrEmpty(item.name))
                        {
                            if (columnIndex.ContainsKey(item.name)) row.columns[columnIndex[item.name]] = (item._f3971_ ? "-" : "+") + item.value;
                            if (_f2da7_)
                            {
                                for (int n = 0; n < t.cells.Length; n++)
                                {
                                    string colName = item.name;
                                    if (t.cells[n].text == colName || (colName.StartsWith("~") && t.cells[n]._f2d_ != null && t.cells[n]._f2d_ == colName))
                                    {
                                        if (row.columns[n] != (item._f3971_ ? "-" : "+") + item.value)
                                        {
                                            row.columns[n] = (item._f3971_ ? "-" : "+") + item.value;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                t.lines[i++] = row;
            }
            // Set only here, after every row slot has been filled, so true means the table is
            // complete.
            t._f2e54_ = true;
            return t;
        }

        /// <summary>
        /// Makes a column whose display text and id are the same string. _f14_ sets isHeader.
        /// </summary>
        private static ExportCell MakeExportCell(string _f303c_, bool _f14_)
        {
            return new ExportCell
            {
                text = _f303c_,
                _f2d_ = _f303c_,
                isHeader = _f14_
            };
        }

        /// <summary>
        /// Makes parent–member links agree in both directions across the list. It first prunes the
        /// group lists and calls each _e166_ component's own repair. It then makes every entry in a
        /// component's group_members, and every entry in its _f3979_, point back to that component.
        /// A null list leaves everything unchanged.
        /// </summary>
        public static void RepairGroupLinks(ComponentList<FTComponent> component_list)
        {
            if (component_list == null) return;
            PruneGroupLists(component_list);
            // This map is filled completely in the first loop, before the _f3979_ repair reads it.
            // If two components share an ID, the later one in the list wins.
            Dictionary<long, FTComponent> comp_col = new Dictionary<long, FTComponent>();
            foreach (FTComponent f1 in component_list)
            {
                comp_col[f1.ID] = f1;
                if (f1.ClassType == FTObject.ObjectType._e166_)
                {
                    f1.RepairGroupLinks();
                }
            }

            foreach (FTComponent f1 in new ComponentList<FTComponent>())
            {
                if (f1.ClassType == FTObject.ObjectType._e166_)
                {
                    f1.RepairGroupLinks();
                }
            }

            // For example, take f1 with members [a, b] where a.GroupParent is g. Here a is removed
            // from g.group_members and from g's parameterList, then its parent is set to f1. A
            // second scan finds both members pointing at f1 and ends.
            foreach (FTComponent f1 in component_list)
            {
                if (f1.group_members != null)
                {
                    bool restart = true;
                    while (restart)
                    {
                        restart = false;
                        // The scan starts over after each reassignment. Each fix sets that
                        // member's GroupParent to f1, so a member never triggers twice, and the
                        // loop ends after at most one pass more than the number of members.
                        foreach (FTComponent f2 in f1.group_members)
                        {
                            if (f2.GroupParent != f1)
                            {
                                if (f2.GroupParent != null)
                                {
                                    f2.GroupParent.group_members.Remove(f2);
                                    if (f2.GroupParent.GraphProps.parameterList != null) f2.GroupParent.GraphProps.parameterList.Remove(f2.GraphProps);
                                }
                                f2.GraphProps.parent = f1.GraphProps;
                                f2.GroupParent = f1;
                                restart = true;
                                break;
                            }
                        }
                    }
                }
                if (f1._f3979_ != null)
                {
                    bool restart = true;
                    while (restart)
                    {
                        restart = false;
                        foreach (FTComponent f2 in f1._f3979_)
                        {
                            // When the old owner ID belongs to a component in the list, the member
                            // is taken out of that owner's _f3979_ first. An ID that is not in
                            // comp_col is simply overwritten with f1.ID.
                            if (f2._f397a_ != f1.ID)
                            {
                                if (comp_col.ContainsKey(f2._f397a_))
                                {
                                    FTComponent f3 = comp_col[f2._f397a_];
                                    if (f3._f3979_ != null)
                                        f3._f3979_.Remove(f2);
                                }
                                f2._f397a_ = f1.ID;
                                restart = true;
                                break;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Sets the fitting type of ports on Component and LineEnd objects. It looks at the part
        /// connected to each port and compares it with reference terminators. It returns null when
        /// cancelled and the same list otherwise, including after an exception that stops the pass
        /// partway.
        /// </summary>
        public static ComponentList<FTComponent> MarkPortClosures(ComponentList<FTComponent> component_list, double basic_unit, BackgroundWorker background_worker)
        {
            try
            {
                // The reference parts are stored in static fields and built once, using the basic_unit
                // from the first call. A part that fails to build stays null, and its type is then
                // never matched.
                if (_f32cb_ == null) _f32cb_ = CreateTerminator(1, FTConnector.FittingType.BlindPlug, FTObject.SymbolType.NA, basic_unit, false);
                if (_f32cc_ == null) _f32cc_ = CreateTerminator(1, FTConnector.FittingType._e1cf_, FTObject.SymbolType.NA, basic_unit, false);
                if (_f32cd_ == null) _f32cd_ = CreateTerminator(1, FTConnector.FittingType.Silencer, FTObject.SymbolType.NA, basic_unit, false);
                if (_f32ce_ == null) _f32ce_ = CreateTerminator(1, FTConnector.FittingType._e1d0_, FTObject.SymbolType.NA, basic_unit, false);
                if (_f32cf_ == null) _f32cf_ = CreateTerminator(1, FTConnector.FittingType._e1d1_, FTObject.SymbolType.NA, basic_unit, false);
                if (_f32d0_ == null) _f32d0_ = CreateTerminator(1, FTConnector.FittingType.Fitting, FTObject.SymbolType.NA, basic_unit, false);
                if (_f32d1_ == null) _f32d1_ = CreateTerminator(1, FTConnector.FittingType._f33ae_, FTObject.SymbolType.NA, basic_unit, false);
            }
            catch { }
            try
            {
                List<FTConnector> tmpConnectors = new List<FTConnector>();
                Dictionary<int, List<FTConnector>> traceConnections = new Dictionary<int, List<FTConnector>>();
                Dictionary<FTConnector, PointD> connections = new Dictionary<FTConnector, PointD>();
                // The trace tables are filled once, and every _f3ab0_ lookup below reuses them.
                _f2ef2_(component_list, ref traceConnections, ref connections);

                foreach (FTComponent f1 in component_list)
                {
                    // The null here differs from a normal finish, which hands back component_list.
                    // Ports already visited keep the types written to them so far.
                    if (background_worker != null && background_worker.CancellationPending) return null;
                    if (f1.ClassType == FTObject.ObjectType.Component || f1.ClassType == FTObject.ObjectType.LineEnd)
                    {
                        foreach (FTConnector f3 in f1.GetAllConnectors(tmpConnectors))
                        {
                            FTComponent other = f3._f3ab0_(component_list, traceConnections, connections);
                            if (other != null)
                            {
                                // Only ports still set to None are classified, so a type that is
                                // already set is kept. The first matching test decides the type.
                                // For example, a part whose label matches both _f32cd_ and _f32cf_
                                // becomes Silencer.
                                if (f3._f3a9c_ == FTConnector.FittingType.None)
                                {
                                    if (_f32cc_ != null && FTCompare.LabelEqual(other, _f32cc_))
                                        f3._f3a9c_ = FTConnector.FittingType._e1cf_;
                                    else if (_f32cd_ != null && FTCompare.LabelEqual(other, _f32cd_))
                                        f3._f3a9c_ = FTConnector.FittingType.Silencer;
                                    else if (_f32ce_ != null && FTCompare.LabelEqual(other, _f32ce_))
                                        f3._f3a9c_ = FTConnector.FittingType._e1d0_;
                                    else if (_f32cf_ != null && FTCompare.LabelEqual(other, _f32cf_))
                                        f3._f3a9c_ = FTConnector.FittingType._e1d1_;
                                    else if (_f32d0_ != null && FTCompare.LabelEqual(other, _f32d0_))
                                        f3._f3a9c_ = FTConnector.FittingType.Fitting;
                                    else if (other._f34d1_.MoName != null && other._f34d1_.MoName.Contains("Silencer"))
                                        f3._f3a9c_ = FTConnector.FittingType.Silencer;
                                    else if (string.IsNullOrEmpty(other._f34d1_.MoName))
                                        f3._f3a9c_ = FTConnector.FittingType.BlindPlug;
                                }
                            }
                            else
                                f3._f3a9c_ = FTConnector.FittingType.None;
                        }
                    }
                }
            }
            catch { }
            return component_list;
        }

        /// <summary>
        /// Adds a terminator part to each open port of every Component object. A port counts as
        /// open when it has no connection and _f3aab_ finds nothing attached. The part's kind comes
        /// from the port's _f3a9c_ fitting type, so ports still set to None get nothing. Any
        /// exception ends the pass silently, and parts gathered before the failure are not
        /// appended.
        /// </summary>
        public static void AddClosureParts(ComponentList<FTComponent> component_list)
        {
            try
            {
                // New parts are gathered here and appended only after the loop over component_list
                // finishes, so the list being enumerated is not changed during the loop.
                ComponentList<FTComponent> addedComponents = new ComponentList<FTComponent>();
                List<FTConnector> tmpConnectors = new List<FTConnector>();
                foreach (FTComponent f1 in component_list)
                {
                    if (f1.ClassType == FTObject.ObjectType.Component)
                    {
                        foreach (FTConnector f3 in f1.GetAllConnectors(tmpConnectors))
                        {
                            if (f3.connection == null)
                            {

                                List<FTConnector> attached = f3._f3aab_(component_list);
                                if (attached == null || attached.Count <= 0)
                                {
                                    // This inner catch means a failure on one port skips only that
                                    // port. The loop then moves on to the remaining ports.
                                    try
                                    {
                                        if (f3._f3a9c_ != FTConnector.FittingType.None)
                                        {
                                            // The new part goes on the owner's layer and uses the
                                            // port's medium and the list's basic_unit.
                                            FTComponent f4 = CreateTerminator(f1.GraphProps.layer, f3._f3a9c_, f3.ConnectionType, component_list.basic_unit, false);
                                            if (f4 != null)
                                            {
                                                // The part is attached to the port first, and then
                                                // _f3ab2_ is given the collection, the part and the
                                                // port's unrotated side.
                                                f3._f3aa7_(f4, component_list, false, null, null);
                                                f3._f3ab2_(addedComponents, f4, f3.GetUnrotatedPosition(true));
                                            }
                                        }
                                    }
                                    catch { }

                                }
                            }
                        }
                        // The group parent's layer list is refreshed after each Component is
                        // processed, whether or not a part was added.
                        if (f1.GroupParent != null)
                        {
                            f1.GroupParent.RefreshLayerList();
                        }
                    }
                }
                if (addedComponents.Count > 0)
                {
                    component_list.AddRange(addedComponents);
                }
            }
            catch { }
        }

        /// <summary>
        /// Draws a short stub line at each qualifying connector of components whose _f358e_ starts
        /// with WV_ or equals PVWPV_DXF. The stubs are handed as one array to the "pins" entry
        /// obtained through _f3646_. Any exception ends the pass silently.
        /// </summary>
        public static void AddPinMarks(ComponentList<FTComponent> component_list)
        {
            try
            {
                List<FTConnector> tmpConnectors = new List<FTConnector>();
                foreach (FTComponent f1 in component_list)
                {

                    if (f1._f358e_ != null && f1._f358e_.StartsWith("WV_") || f1._f358e_ == "PVWPV_DXF")
                    {
                        // A fresh list is built for each matching component, so the array passed
                        // on contains only this component's stubs. When no connector qualifies,
                        // the array is empty.
                        List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> list = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
                        foreach (FTConnector f3 in f1.GetAllConnectors(tmpConnectors))
                        {
                            if ((f3.GraphProps.visible && f3.ConnectionType == FTObject.SymbolType.Pneumatic || f3.ConnectionType == FTObject.SymbolType.Hydraulic))
                            {
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive graphic = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();

                                double add_x = 0, add_y = 0;

                                FTConnector.Pos pos = f3.GetUnrotatedPosition(false);
                                // The stub runs 6 units from the connector point toward the body:
                                // down from Top, right from Left, left from Right, otherwise up.
                                // For example, a Left connector at (10, 20) gives a line to (16,
                                // 20).
                                if (pos == FTConnector.Pos.Top) { add_y = 6; }
                                else if (pos == FTConnector.Pos.Left) { add_x = 6; }
                                else if (pos == FTConnector.Pos.Right) { add_x = -6; }
                                else { add_y = -6; }


                                Color color = f1.GraphProps.color;
                                // A transparent component colour is replaced with black so the
                                // stub is drawn in a visible colour.
                                if (FTCompare.AreColorsSame(color, Color.Transparent))
                                {
                                    color = Color.Black;
                                }


                                graphic.AddLine(f3.GraphProps._f3a8a_.X, f3.GraphProps._f3a8a_.Y, f3.GraphProps._f3a8a_.X + add_x, f3.GraphProps._f3a8a_.Y + add_y, SharedResources.default_line_width, color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                list.Add(graphic);

                            }
                        }

                        f1.GraphProps._f3646_("pins")._f37e5_(list.ToArray());
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
