/*
 * Holds the nested settings, undo records, comparers and enums that FTCircuit uses for parts
 * lists, undo, sorting and drawing checks. PartsListConfiguration picks the pages a parts list
 * draws from: GetHeaders walks either the project's circuit tree or one reference circuit, filters
 * each export-table cell through IsAttribSelected, adds the fixed columns and reorders them with
 * SortHeaders, while GetChecksum combines per-page values over the same selection. The comparers
 * order table rows, points, connectors, rectangles and lines, mostly by rounded coordinate
 * differences. DesignCheckSettings builds one DesignCheck per drawing check and gathers them in
 * its all list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GalriVia
{
    public partial class FTCircuit
    {
        // The second view is named _ec8_ by XMLInOut.ReadCircuit.cs, XMLInOut.WriteCircuit.cs; 004 calls the two Standard and Layout, and the second one
        // also Schematic where a page opens in it (MainFrame.OpenDocuments.cs, the list view _e48_).
        public enum DefaultView { Circuit, _ec8_, HomeFunction = _ec8_, Standard = Circuit, Layout = _ec8_, Schematic = _ec8_ };

        public partial class PartsListConfiguration
        {
            /// <summary>
            /// Selects the pages used. With _ec2_ (DontShow), GetHeaders reads only the reference
            /// circuit and GetChecksum returns that circuit's value. With _ec3_ every circuit in
            /// the project tree is used, and with _ec4_ only those whose ID is in
            /// symbol_profile_id_list.
            /// </summary>
            public FTCircuit.PartsListConfiguration._f2e6b_ object_order;
            /// <summary>
            /// With None, every export cell of the chosen pages becomes a header. With
            /// ListSelectedAttribs, only cells that IsAttribSelected accepts by text or _f2d_ do.
            /// </summary>
            public FTCircuit.PartsListConfiguration._f2ea5_ connected_drawings;
            /// <summary>
            /// Only counted here, by SymbolCount.
            /// </summary>
            public List<string> symbol_list;
            /// <summary>
            /// IDs of the circuits picked for the _ec4_ page mode. Null behaves like an empty
            /// selection in IsSymbolProfileSelected and GetChecksum.
            /// </summary>
            public List<long> symbol_profile_id_list;
            /// <summary>
            /// Chosen attribute names. Their order sets the column order in SortHeaders, and a
            /// non-empty list also turns on the fixed columns and the sort in GetHeaders.
            /// </summary>
            public List<string> attrib_list;
            /// <summary>
            /// Only counted here, by ColumnWidthCount.
            /// </summary>
            public Dictionary<string, int> parts_list_column_width;
            public int[] column_sizes;
            public string title;
            public bool show_title;
            public FontStyle font_style;
            public double row_height;
            public double header_height;
            public bool show_header = true;
            public string[] header_texts;
            public bool wrap_text;
            public bool auto_width;
            public bool prepend_column;
            public bool natural_sort;
            public string sort_column;
            public int sort_direction;
            /// <summary>
            /// Starts from SharedResources.default_font, so a new configuration follows that shared
            /// default.
            /// </summary>
            public string font_name = SharedResources.default_font;
            public double font_size = 10.0;
            public Color font_color = Color.Black;
            public Color line_color = Color.Black;
            public Color header_bg_color = Color.LightGray;
            public bool show_grid = true;
            /// <summary>
            /// Starts at -1 until a table is assigned.
            /// </summary>
            public long table_id = -1L;
            public bool auto_update = true;
            /// <summary>
            /// When true, IsAttribSelected also accepts a name that equals the
            /// SharedResources._f343d_ result of a listed attribute in the requested language.
            /// </summary>
            public bool user_attribs_override_catalog_data = true;

            public PartsListConfiguration()
            {
            }

            /// <summary>
            /// MemberwiseClone copies every field shallowly. The two selection lists are then
            /// rebuilt, so later edits to attrib_list or symbol_profile_id_list on either copy stay
            /// separate. symbol_list, parts_list_column_width, column_sizes and header_texts still
            /// refer to the same objects as the source.
            /// </summary>
            public FTCircuit.PartsListConfiguration Clone()
            {
                FTCircuit.PartsListConfiguration autonumberProps = (FTCircuit.PartsListConfiguration)this.MemberwiseClone();
                if (this.attrib_list != null)
                    autonumberProps.attrib_list = new List<string>((IEnumerable<string>)this.attrib_list);
                if (this.symbol_profile_id_list != null)
                    autonumberProps.symbol_profile_id_list = new List<long>((IEnumerable<long>)this.symbol_profile_id_list);
                return autonumberProps;
            }

            /// <summary>
            /// The three count helpers treat a null collection as zero entries, so callers need no
            /// null check.
            /// </summary>
            public int SymbolCount() => this.symbol_list != null ? this.symbol_list.Count : 0;

            public int AttribCount() => this.attrib_list != null ? this.attrib_list.Count : 0;

            public int ColumnWidthCount() => this.parts_list_column_width != null ? this.parts_list_column_width.Count : 0;

            /// <summary>
            /// Returns true only when the ID list, the project and its circuit tree all exist and
            /// circ.ID is in the list. The project is only null-checked. Any exception, for example
            /// from a null circ, is swallowed and gives false.
            /// </summary>
            public bool IsSymbolProfileSelected(FTCircuit circ, FTProject prj)
            {
                try
                {
                    if (this.symbol_profile_id_list == null || prj == null || prj.circuit_tree == null)
                        return false;
                    if (this.symbol_profile_id_list.Contains(circ.ID))
                        return true;
                }
                catch
                {
                }
                return false;
            }

            /// <summary>
            /// Empties the list but keeps the same instance. A null list stays null.
            /// </summary>
            public void ClearSymbolProfiles()
            {
                if (this.symbol_profile_id_list == null)
                    return;
                this.symbol_profile_id_list.Clear();
            }

            /// <summary>
            /// Accepts a name first by exact match in attrib_list. Only when
            /// user_attribs_override_catalog_data is set does it then compare the name with each
            /// entry passed through SharedResources._f343d_ for lang. A null name or a null list
            /// gives false.
            /// </summary>
            public bool IsAttribSelected(string name, string lang)
            {
                if (name == null || this.attrib_list == null)
                    return false;
                if (this.attrib_list.Contains(name))
                    return true;
                if (this.user_attribs_override_catalog_data)
                {
                    foreach (string str in this.attrib_list)
                    {
                        if (SharedResources._f343d_(str, lang, false) == name)
                            return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Like ClearSymbolProfiles, this keeps the list instance and leaves null as null.
            /// </summary>
            public void ClearAttribs()
            {
                if (this.attrib_list == null)
                    return;
                this.attrib_list.Clear();
            }

            /// <summary>
            /// Builds the column headers of a parts list and returns, through circs, the circuits
            /// whose export tables were read. A circuit with no cells adds nothing to circs. When
            /// the multi-page branch is not taken, ref_circ must be non-null, because its
            /// export_table is read outside any try block.
            /// </summary>
            public List<string> GetHeaders(
                FTCircuit ref_circ,
                FTProject project,
                string lang,
                out List<FTCircuit> circs)
            {
                List<string> stringList = new List<string>();
                // The capacity is sized to the project's circuit count when a tree exists, and to
                // 1 otherwise.
                circs = new List<FTCircuit>(project == null || project.circuit_tree == null ? 1 : project.circuit_tree.AllCircuits.Count);
                // The project is walked only in the _ec3_ or _ec4_ modes and only when a circuit
                // tree exists. In _ec4_ mode without a tree, the code falls back to ref_circ.
                bool flag = (this.object_order == FTCircuit.PartsListConfiguration._f2e6b_._ec3_ || this.object_order == FTCircuit.PartsListConfiguration._f2e6b_._ec4_) && project != null && project.circuit_tree != null;
                // Records both names of every cell already used, so a later cell is dropped when
                // its chosen name matches either one. Example: cell A has _f2d_ "K" and text
                // "Key", so "K" is added and "K" and "Key" are both marked. Cell B has a null
                // _f2d_ and text "Key", so its name is "Key" and it is skipped.
                Hashtable hashtable = new Hashtable();
                if (flag)
                {
                    foreach (FTCircuit parts_list_component_profile in (IEnumerable)project.circuit_tree)
                    {
                        // _ec3_ takes every circuit. _ec4_ takes only the circuits listed by ID.
                        if (this.object_order == FTCircuit.PartsListConfiguration._f2e6b_._ec3_ || this.IsSymbolProfileSelected(parts_list_component_profile, project))
                        {
                            if (parts_list_component_profile.export_table.cells != null)
                            {
                                circs.Add(parts_list_component_profile);
                                foreach (FTCircuit.ExportCell text in parts_list_component_profile.export_table.cells)
                                {
                                    if (this.connected_drawings == FTCircuit.PartsListConfiguration._f2ea5_.None || this.IsAttribSelected(text.text, lang) || this.IsAttribSelected(text._f2d_, lang))
                                    {
                                        // The header prefers _f2d_ and falls back to text when
                                        // _f2d_ is null.
                                        string str = text._f2d_ != null ? text._f2d_ : text.text;
                                        if (!stringList.Contains(str) && !hashtable.ContainsKey((object)str))
                                        {
                                            stringList.Add(str);
                                            if (text._f2d_ != null)
                                                hashtable[(object)text._f2d_] = (object)true;
                                            if (text.text != null)
                                                hashtable[(object)text.text] = (object)true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (ref_circ.export_table.cells != null)
                {
                    circs.Add(ref_circ);
                    foreach (FTCircuit.ExportCell text in ref_circ.export_table.cells)
                    {
                        if (this.connected_drawings == FTCircuit.PartsListConfiguration._f2ea5_.None || this.IsAttribSelected(text.text, lang) || this.IsAttribSelected(text._f2d_, lang))
                        {
                            string str = text._f2d_ != null ? text._f2d_ : text.text;
                            if (!stringList.Contains(str) && !hashtable.ContainsKey((object)str))
                            {
                                stringList.Add(str);
                                if (text._f2d_ != null)
                                    hashtable[(object)text._f2d_] = (object)true;
                                if (text.text != null)
                                    hashtable[(object)text.text] = (object)true;
                            }
                        }
                    }
                }
                // The fixed columns are added only when some columns are listed: ColumnHeaderItemPos goes
                // first and ColumnHeaderFindTarget goes last. When prepend_column is set, ColumnHeaderNumberOfItems goes in front
                // of both.
                if (this.AttribCount() > 0 || this.connected_drawings == FTCircuit.PartsListConfiguration._f2ea5_.None)
                {
                    // Example with an empty attrib_list, None mode and prepend_column set. Headers
                    // [A, B] become [NumberOfItems, ItemPos, A, B, FindTarget], using the FTConst
                    // header constants.
                    stringList.Insert(0, FTConst.ColumnHeaderItemPos);
                    stringList.Add(FTConst.ColumnHeaderFindTarget);
                    if (this.prepend_column)
                        stringList.Insert(0, FTConst.ColumnHeaderNumberOfItems);
                    else if (stringList.Contains(FTConst.ColumnHeaderNumberOfItems))
                        stringList.Remove(FTConst.ColumnHeaderNumberOfItems);
                }
                // SortHeaders runs only with a non-empty attrib_list, so its null result never
                // reaches the caller from here. With list_all false, any header not named in
                // attrib_list is dropped, including the fixed columns added above.
                if (this.AttribCount() > 0)
                    stringList = this.SortHeaders(stringList, lang, this.connected_drawings == FTCircuit.PartsListConfiguration._f2ea5_.None);
                return stringList;
            }

            /// <summary>
            /// Rebuilds the headers in attrib_list order and removes each match from the caller's
            /// Headers list, so that list is changed in place. Example: attrib_list is [B, X],
            /// Headers is [P, A, B, F] and _f343d_ maps X to A. B is moved first, then A. With
            /// list_all set, the rest [P, F] follows, giving [B, A, P, F]. Returns null when
            /// attrib_list is null or empty.
            /// </summary>
            public List<string> SortHeaders(List<string> Headers, string lang, bool list_all)
            {
                if (this.attrib_list != null && this.attrib_list.Count > 0)
                {
                    List<string> stringList = new List<string>(Headers.Count);
                    foreach (string x in this.attrib_list)
                    {
                        if (Headers.Contains(x))
                        {
                            Headers.Remove(x);
                            stringList.Add(x);
                        }
                        else
                        {
                            // An entry that is not itself a header is tried again under its
                            // _f343d_ form for lang.
                            string str = SharedResources._f343d_(x, lang, false);
                            if (Headers.Contains(str))
                            {
                                stringList.Add(str);
                                Headers.Remove(str);
                            }
                        }
                    }
                    if (list_all)
                        stringList.AddRange((IEnumerable<string>)Headers);
                    return stringList;
                }
                return (List<string>)null;
            }

            /// <summary>
            /// Produces one value that changes when the selected pages change. _ec2_ returns the
            /// reference circuit's _f2ee4_ as it is. The other modes XOR _f2ee4_ over the selected
            /// circuits, for example 5 XOR 3 = 6, so the order of pages does not matter and two
            /// equal values cancel out. Returns 0 when there is no project tree, when nothing is
            /// selected, or when an exception occurs.
            /// </summary>
            public long GetChecksum(FTCircuit ref_circ, FTProject prj)
            {
                try
                {
                    if (this.object_order == FTCircuit.PartsListConfiguration._f2e6b_._ec2_)
                        return ref_circ._f2ee4_;
                    if (prj != null && prj.circuit_tree != null)
                    {
                        long num = 0;
                        foreach (FTCircuit parts_list_component_profile in (IEnumerable)prj.circuit_tree)
                        {
                            // For _ec4_, the ID list is checked directly here. A null list selects
                            // nothing.
                            if (this.object_order == FTCircuit.PartsListConfiguration._f2e6b_._ec3_ || this.symbol_profile_id_list != null && this.symbol_profile_id_list.Contains(parts_list_component_profile.ID))
                                num ^= parts_list_component_profile._f2ee4_;
                        }
                        return num;
                    }
                }
                catch
                {
                }
                return 0;
            }

            public enum _f2e6b_
            {
                _ec2_,
                _ec3_,
                _ec4_,
                // 004's parts-list dialog: this page only, all pages, the selected pages (as the reader sets them).
                DontShow = _ec2_, ShowAll = _ec3_, ShowSelected = _ec4_
            }

            /// <summary>
            /// ListSelectedAttribs is the only value that differs from None. Every other name is an
            /// alias of None.
            /// </summary>
            public enum _f2ea5_
            {
                None,
                ListSelectedAttribs,
                // None lists every attribute.
                ListAllAttribs = None, _ec4_ = None, _ec5_ = None
            }
        }

        public partial class UndoSnapshot
        {
            /// <summary>
            /// Undo state captured together with a component list: scale, position number, the sw
            /// flag, the layer flag and the undo level.
            /// </summary>
            public FTCircuit.ComponentList<FTComponent> components;
            public string description;
            public FTTreeNode project_node;
            public string position_no;
            public bool sw;
            public int level = -1;
            public double scale = 1.0;
            public bool preserve_layer = true;

            public UndoSnapshot(
                FTCircuit.ComponentList<FTComponent> comps,
                string description,
                FTProject prj,
                int level,
                double scale,
                string position_no,
                bool sw,
                bool preserve_layer)
            {
                this.components = comps;
                this.description = description;
                // Keeps the project's circuit tree node, or null when no project is given.
                this.project_node = prj != null ? prj.circuit_tree : null;
                this.level = level;
                this.scale = scale;
                this.position_no = position_no;
                this.sw = sw;
                this.preserve_layer = preserve_layer;
            }
        }

        private partial class PendingUndoData
        {
            /// <summary>
            /// Carries the same component and view data as UndoSnapshot but has no description,
            /// project node or level.
            /// </summary>
            public FTCircuit.ComponentList<FTComponent> components;
            public string position_no;
            public bool sw;
            public double scale = 1.0;
            public bool preserve_layer = true;

            public PendingUndoData(FTCircuit.ComponentList<FTComponent> comps, double scale, string position_no, bool sw, bool preserve_layer)
            {
                this.components = comps;
                this.scale = scale;
                this.position_no = position_no;
                this.sw = sw;
                this.preserve_layer = preserve_layer;
            }
        }

        public partial class TextStyleProperties
        {
            /// <summary>
            /// Plain auto-properties with no checks. Any height, layer or colour is accepted as
            /// given.
            /// </summary>
            public FTComponent.ComponentGraphics.TextAlignVer text_alignment
            {
                get;
                set;
            }

            public FTComponent.ComponentGraphics.TextAlignHor text_position
            {
                get;
                set;
            }

            public string font_name
            {
                get;
                set;
            }

            public FontStyle font_style
            {
                get;
                set;
            }

            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame_style
            {
                get;
                set;
            }

            public double height
            {
                get;
                set;
            }

            public Color color
            {
                get;
                set;
            }

            public Color background_color
            {
                get;
                set;
            }

            public int layer
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The level, root ID and circuit are fixed at construction, because the properties have no
        /// setters.
        /// </summary>
        public class UndoOperation
        {
            public int level { get; }
            public long root_id { get; }
            public FTCircuit circ { get; }

            public UndoOperation(int l, long rt, FTCircuit c)
            {
                this.level = l;
                this.root_id = rt;
                this.circ = c;
            }
        }

        public class TableRowComparer : IComparer<string[]>
        {
            private int idx;
            private bool descending;
            private bool natural;

            public TableRowComparer(int index, bool descending, bool natural_sort)
            {
                this.idx = index;
                this.descending = descending;
                this.natural = natural_sort;
            }

            /// <summary>
            /// Compares the cells at idx, so both rows need at least idx + 1 entries, or the
            /// indexing throws out of this method. With natural set, both cells pass through
            /// FTConvert._f418a_ first, and null cells count as empty strings.
            /// </summary>
            public int Compare(string[] x, string[] y)
            {
                string x1 = x[this.idx];
                string y1 = y[this.idx];
                if (this.natural)
                {
                    x1 = FTConvert._f418a_(x1);
                    y1 = FTConvert._f418a_(y1);
                }
                if (x1 == null)
                    x1 = "";
                if (y1 == null)
                    y1 = "";
                // On a tie, the last cell of each row, passed through _f418a_ whether or not
                // natural is set, decides the order instead.
                if (x1.Equals(y1))
                {
                    x1 = FTConvert._f418a_(x[x.Length - 1]);
                    y1 = FTConvert._f418a_(y[y.Length - 1]);
                }
                // Descending simply negates the culture-sensitive string.Compare result, so ties
                // stay at 0.
                if (this.descending)
                    return -string.Compare(x1, y1);
                return string.Compare(x1, y1);
            }
        }

        public class ExtentCenterComparer : IComparer<FTCircuit.HorizontalExtent>
        {
            /// <summary>
            /// Compares Right + Left, which is twice each extent's centre, and rounds the
            /// difference. Example: a spans 0 to 10 (sum 10) and b spans 4 to 7 (sum 11), so the
            /// result is -1 and a sorts first.
            /// </summary>
            public int Compare(FTCircuit.HorizontalExtent a, FTCircuit.HorizontalExtent b) => (int)Math.Round((double)(a.Right + a.Left) - (double)(b.Right + b.Left));
        }

        public partial class _c17d_
        {
            public int level;
            /// <summary>
            /// The keys are read back as int, so every key must be a boxed int or the loops below
            /// throw.
            /// </summary>
            public Hashtable keys = new Hashtable();

            public int MinKey
            {
                get
                {
                    // Starts at 100000, so an empty table, or one whose keys are all at least
                    // 100000, reports 100000.
                    int key = 100000;
                    foreach (int num in this.keys.Keys)
                    {
                        if (num < key)
                            key = num;
                    }
                    return key;
                }
            }

            public int MaxKey
            {
                get
                {
                    // Starts at 0, so an empty table, or one with only negative keys, reports 0.
                    int key = 0;
                    foreach (int num in this.keys.Keys)
                    {
                        if (num > key)
                            key = num;
                    }
                    return key;
                }
            }
        }

        public class TabRowComparer : IComparer<string>
        {
            private int col;

            public TabRowComparer(int c) => this.col = c;

            /// <summary>
            /// Orders tab-separated rows by the cell in column col. If a row has too few cells, or
            /// anything else throws, the outer catch falls back to comparing the whole row strings.
            /// </summary>
            public int Compare(string r1, string r2)
            {
                try
                {
                    string[] strArray1 = r1.Split('\t');
                    string input1 = strArray1[this.col];
                    try
                    {
                        // A cell that is exactly non-digits, digits, non-digits has its digit run
                        // passed through PadInteger before comparing. For example, "K12a" becomes "K"
                        // + PadInteger("12") + "a". A cell that does not fit this shape is compared
                        // as it is.
                        Match match = Regex.Match(input1, "^(?<pre>[^\\d]*)(?<d>\\d+)(?<post>[^\\d]*)$");
                        if (match.Groups.Count == 4)
                            input1 = match.Groups[1]?.ToString() + FTCircuit.PadInteger(match.Groups[2].ToString()) + match.Groups[3]?.ToString();
                    }
                    catch
                    {
                        // If the regex step throws, the raw cell is restored before the
                        // comparison.
                        input1 = strArray1[this.col];
                    }
                    string[] strArray2 = r2.Split('\t');
                    string input2 = strArray2[this.col];
                    try
                    {
                        Match match = Regex.Match(input2, "^(?<pre>[^\\d]*)(?<d>\\d+)(?<post>[^\\d]*)$");
                        if (match.Groups.Count == 4)
                            input2 = match.Groups[1]?.ToString() + FTCircuit.PadInteger(match.Groups[2].ToString()) + match.Groups[3]?.ToString();
                    }
                    catch
                    {
                        input2 = strArray2[this.col];
                    }
                    return string.Compare(input1, input2);
                }
                catch
                {
                }
                return string.Compare(r1, r2);
            }
        }

        internal class ConnectionPath
        {
            public FTConnector con1;
            public FTConnector con2;
            public PointD[] points;
        }

        public class RelatedTerminalComparer : IComparer<FTComponent>
        {
            /// <summary>
            /// Null a sorts first and is checked before b, so a null b sorts last. When either
            /// _e165_ is null, or anything throws, the pair counts as equal.
            /// </summary>
            public int Compare(FTComponent a, FTComponent b)
            {
                try
                {
                    if (a == null)
                        return -1;
                    if (b == null)
                        return 1;
                    if (a._e165_ != null && b._e165_ != null)
                    {
                        // When both have a positive position, the order is by position and then by
                        // level. Example: positions 3 and 3 with levels 2 and 1 give 1, so b comes
                        // first.
                        if (a._e165_.position > 0 && b._e165_.position > 0)
                        {
                            if (a._e165_.position == b._e165_.position)
                                return a._e165_.level - b._e165_.level;
                            return a._e165_.position - b._e165_.position;
                        }
                        // When neither has a position, designations shaped as three
                        // colon-separated parts with a numeric middle are compared with that
                        // middle padded to five digits. Example: "X:7:A" becomes "X:00007:A",
                        // which sorts before "X:00012:A". Otherwise the raw strings are compared,
                        // or the IDs when a designation is empty.
                        if (a._e165_.position < 1 && b._e165_.position < 1)
                        {
                            string des1 = a.designation;
                            string des2 = b.designation;
                            if (!string.IsNullOrEmpty(des1) && !string.IsNullOrEmpty(des2))
                            {
                                string[] strArray1 = des1.Split(':');
                                string[] strArray2 = des2.Split(':');
                                int result1;
                                int result2;
                                if (strArray1.Length == 3 && strArray2.Length == 3 && int.TryParse(strArray1[1], out result1) && int.TryParse(strArray2[1], out result2))
                                {
                                    des1 = strArray1[0] + ":" + result1.ToString("00000") + ":" + strArray1[2];
                                    des2 = strArray2[0] + ":" + result2.ToString("00000") + ":" + strArray2[2];
                                }
                                return string.Compare(des1, des2);
                            }
                            // The ID difference is cast from long to int for the result.
                            return (int)(a.ID - b.ID);
                        }
                        // Mixed case: the one with a positive position sorts before the one
                        // without.
                        return b._e165_.position - a._e165_.position;
                    }
                }
                catch
                {
                }
                return 0;
            }
        }

        private class PointXYComparer : IComparer<Point>
        {
            private int x_factor;
            private int y_factor;

            public PointXYComparer(int x, int y)
            {
                this.x_factor = x;
                this.y_factor = y;
            }

            /// <summary>
            /// Returns the weighted X difference plus the weighted Y difference, not a two-key
            /// order. With factors (1, 1), a (0, 5) against b (3, 0) gives -3 + 5 = 2, so a sorts
            /// after b. A factor of -1 reverses that axis.
            /// </summary>
            public int Compare(Point a, Point b) => a.X * this.x_factor - b.X * this.x_factor + (a.Y * this.y_factor - b.Y * this.y_factor);
        }

        private class PointYXComparer : IComparer<Point>
        {
            private int x_factor;
            private int y_factor;

            public PointYXComparer(int x, int y)
            {
                this.x_factor = x;
                this.y_factor = y;
            }

            /// <summary>
            /// Sums the same two terms as PointXYComparer, so the same factors give the same
            /// result.
            /// </summary>
            public int Compare(Point a, Point b) => a.Y * this.y_factor - b.Y * this.y_factor + (a.X * this.x_factor - b.X * this.x_factor);
        }

        public class AttachedConnectorYXComparer : IComparer<FTConnector>
        {
            /// <summary>
            /// Orders by rounded Y and then by rounded X. The pair counts as equal when either
            /// connector has no component. Differences under 0.5 round to 0 and count as equal on
            /// that axis.
            /// </summary>
            public int Compare(FTConnector c1, FTConnector c2)
            {
                if (c1.component == null || c2.component == null)
                    return 0;
                int num1 = (int)Math.Round(c1.Center.Y - c2.Center.Y);
                if (num1 != 0)
                    return num1;
                double num2 = c1.Center.X;
                double x = c2.Center.X;
                return (int)Math.Round(num2 - x);
            }
        }

        public class AttachedConnectorXYComparer : IComparer<FTConnector>
        {
            /// <summary>
            /// Same as AttachedConnectorYXComparer, with X compared before Y.
            /// </summary>
            public int Compare(FTConnector c1, FTConnector c2)
            {
                if (c1.component == null || c2.component == null)
                    return 0;
                int num1 = (int)Math.Round(c1.Center.X - c2.Center.X);
                if (num1 != 0)
                    return num1;
                double num2 = c1.Center.Y;
                double y = c2.Center.Y;
                return (int)Math.Round(num2 - y);
            }
        }

        public class ConnectorColumnComparer : IComparer<FTConnector>
        {
            /// <summary>
            /// Divides both X values by 24 before rounding the difference. X values of 10 and 30
            /// give -0.83, which rounds to -1, while 10 and 20 give -0.42, which rounds to 0, so
            /// the order falls to Y. When SharedResources._f334f_ is set, the X order is reversed,
            /// but the Y order is not.
            /// </summary>
            public int Compare(FTConnector c1, FTConnector c2)
            {
                if (c1.component == null || c2.component == null)
                    return 0;
                int num = (int)Math.Round(c1.Center.X / 24.0 - c2.Center.X / 24.0);
                if (num != 0)
                    return !SharedResources._f334f_ ? num : -num;
                double num2 = c1.Center.Y;
                double y = c2.Center.Y;
                return (int)Math.Round(num2 - y);
            }
        }

        public class ConnectorYXComparer : IComparer<FTConnector>
        {
            /// <summary>
            /// Like AttachedConnectorYXComparer but without the component check, so both connectors
            /// must be non-null.
            /// </summary>
            public int Compare(FTConnector c1, FTConnector c2)
            {
                int num1 = (int)Math.Round(c1.Center.Y - c2.Center.Y);
                if (num1 != 0)
                    return num1;
                double num2 = c1.Center.X;
                double x = c2.Center.X;
                return (int)Math.Round(num2 - x);
            }
        }

        public class ConnectorXComparer : IComparer<FTConnector>
        {
            /// <summary>
            /// Each of these single-axis comparers rounds one coordinate difference, so values less
            /// than 0.5 apart count as equal.
            /// </summary>
            public int Compare(FTConnector c1, FTConnector c2) => (int)Math.Round(c1.Center.X - c2.Center.X);
        }

        public class ConnectorYComparer : IComparer<FTConnector>
        {
            public int Compare(FTConnector c1, FTConnector c2) => (int)Math.Round(c1.Center.Y - c2.Center.Y);
        }

        public class RectLeftComparer : IComparer<RectangleD>
        {
            /// <summary>
            /// Ascending by left edge.
            /// </summary>
            public int Compare(RectangleD r1, RectangleD r2) => (int)Math.Round(r1.Left - r2.Left);
        }

        public class RectRightDescendingComparer : IComparer<RectangleD>
        {
            /// <summary>
            /// RectRightDescendingComparer and RectBottomDescendingComparer put r2 first, so rectangles sort by decreasing
            /// right or bottom edge.
            /// </summary>
            public int Compare(RectangleD r1, RectangleD r2) => (int)Math.Round(r2.Right - r1.Right);
        }

        public class RectTopComparer : IComparer<RectangleD>
        {
            /// <summary>
            /// Ascending by top edge.
            /// </summary>
            public int Compare(RectangleD r1, RectangleD r2) => (int)Math.Round(r1.Top - r2.Top);
        }

        public class RectBottomDescendingComparer : IComparer<RectangleD>
        {
            public int Compare(RectangleD r1, RectangleD r2) => (int)Math.Round(r2.Bottom - r1.Bottom);
        }

        public class LinePositionComparer : IComparer<FTLine>
        {
            private bool horizontal;

            public LinePositionComparer(bool hor) => this.horizontal = hor;

            /// <summary>
            /// The first argument is bound to l2. For horizontal lines it takes the minimum and
            /// maximum Y over each line's points, or X otherwise, and returns whichever of
            /// first-minus-second minimum or maximum is smaller in magnitude, with ties going to
            /// the maximum. Example: first spans 0 to 10 and second spans 2 to 20, giving d1 = -2
            /// and d2 = -10, so the result is -2. Each line needs at least one point.
            /// </summary>
            public int CompareExtents(FTLine l2, FTLine l1)
            {
                if (this.horizontal)
                {
                    PointD pointD = l1._f3549_(0);
                    double num1 = pointD.Y;
                    pointD = l1._f3549_(0);
                    double num2 = pointD.Y;
                    for (int index = 1; index < l1.GraphProps.point.Count; ++index)
                    {
                        PointD point = l1._f3549_(index);
                        if (point.Y < num1)
                            num1 = point.Y;
                        if (point.Y > num2)
                            num2 = point.Y;
                    }
                    pointD = l2._f3549_(0);
                    double num3 = pointD.Y;
                    pointD = l2._f3549_(0);
                    double num4 = pointD.Y;
                    for (int index = 1; index < l2.GraphProps.point.Count; ++index)
                    {
                        PointD point = l2._f3549_(index);
                        if (point.Y < num3)
                            num3 = point.Y;
                        if (point.Y > num4)
                            num4 = point.Y;
                    }
                    double d1 = num3 - num1;
                    double d2 = num4 - num2;
                    return (int)Math.Round(Math.Abs(d1) < Math.Abs(d2) ? d1 : d2);
                }
                PointD pointD1 = l1._f3549_(0);
                double num5 = pointD1.X;
                pointD1 = l1._f3549_(0);
                double num6 = pointD1.X;
                for (int index = 1; index < l1.GraphProps.point.Count; ++index)
                {
                    PointD point = l1._f3549_(index);
                    if (point.X < num5)
                        num5 = point.X;
                    if (point.X > num6)
                        num6 = point.X;
                }
                PointD pointD2 = l2._f3549_(0);
                double num7 = pointD2.X;
                pointD2 = l2._f3549_(0);
                double num8 = pointD2.X;
                for (int index = 1; index < l2.GraphProps.point.Count; ++index)
                {
                    PointD point = l2._f3549_(index);
                    if (point.X < num7)
                        num7 = point.X;
                    if (point.X > num8)
                        num8 = point.X;
                }
                double d1_1 = num7 - num5;
                double d2_1 = num8 - num6;
                return (int)Math.Round(Math.Abs(d1_1) < Math.Abs(d2_1) ? d1_1 : d2_1);
            }

            /// <summary>
            /// For horizontal lines, sorts by WeightedCenterY, otherwise by WeightedCenterX. The difference is
            /// rounded to an int.
            /// </summary>
            public int Compare(FTLine l2, FTLine l1)
            {
                if (this.horizontal)
                    return (int)Math.Round(l2.WeightedCenterY - l1.WeightedCenterY);
                return (int)Math.Round(l2.WeightedCenterX - l1.WeightedCenterX);
            }
        }

        public partial class DesignCheck
        {
            /// <summary>
            /// count is not set anywhere in these constructors.
            /// </summary>
            public bool enabled;
            public int count;
            public string text;
            public FTComponent.ComponentGraphics.SpecialState comp_state;
            public FTConnector.ConnectorGraphics.SpecialState con_state;
            public FTLine.LineGraphics.SpecialState line_state;

            /// <summary>
            /// Returns the text passed through SharedResources.TransProg, so list controls show the
            /// translated message rather than the key.
            /// </summary>
            public override string ToString() => SharedResources.TransProg(this.text);

            public DesignCheck(
                bool check,
                string text,
                FTComponent.ComponentGraphics.SpecialState comp_state,
                FTConnector.ConnectorGraphics.SpecialState con_state,
                FTLine.LineGraphics.SpecialState line_state)
            {
                this.enabled = check;
                this.text = text;
                this.comp_state = comp_state;
                this.con_state = con_state;
                this.line_state = line_state;
            }

            /// <summary>
            /// The short form sets only the component state. con_state and line_state keep their
            /// enum zero value.
            /// </summary>
            public DesignCheck(bool check, string text, FTComponent.ComponentGraphics.SpecialState comp_state)
            {
                this.enabled = check;
                this.text = text;
                this.comp_state = comp_state;
            }
        }

        public partial class DesignCheckSettings
        {
            /// <summary>
            /// Each check pairs a message key beginning with "~", later passed to TransProg by
            /// ToString, with the special states to mark on components, connectors and lines.
            /// </summary>
            public FTCircuit.DesignCheck duplicated_ids = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningDuplicatedIdentificationLabels", FTComponent.ComponentGraphics.SpecialState.DoubleIds, FTConnector.ConnectorGraphics.SpecialState.DoubleIds, FTLine.LineGraphics.SpecialState.DoubleIds);
            public FTCircuit.DesignCheck duplicated_cross_references = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningDuplicatedCrossReferenceLabels", FTComponent.ComponentGraphics.SpecialState.DoubleReferenceLabels);
            public FTCircuit.DesignCheck unresolved_links = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningUnresolvedObjectLinks", FTComponent.ComponentGraphics.SpecialState.LostLink);
            public FTCircuit.DesignCheck superimposed_objects = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningSuperimposedObjects", FTComponent.ComponentGraphics.SpecialState.Intersect, FTConnector.ConnectorGraphics.SpecialState.ConIntersect, FTLine.LineGraphics.SpecialState.CompIntersect);
            public FTCircuit.DesignCheck superimposed_lines = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningSuperimposedLines", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState.None, FTLine.LineGraphics.SpecialState._f4095_);
            public FTCircuit.DesignCheck lines_through_connectors = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningLinesThroughConnectors", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState._f4095_, FTLine.LineGraphics.SpecialState.ConIntersect);
            public FTCircuit.DesignCheck open_pneumatic_connectors = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningOpenPneumaticConnectors", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState.OpenPneumatic, FTLine.LineGraphics.SpecialState.None);
            public FTCircuit.DesignCheck open_hydraulic_connectors = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningOpenHydraulicConnectors", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState.OpenHydraulic, FTLine.LineGraphics.SpecialState.None);
            /// <summary>
            /// Open electric and open digital connector checks start disabled. All other checks
            /// start enabled.
            /// </summary>
            public FTCircuit.DesignCheck open_electric_connectors = new FTCircuit.DesignCheck(false, "~MessageDrawingWarningOpenElectricConnectors", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState.OpenElectric, FTLine.LineGraphics.SpecialState.None);
            public FTCircuit.DesignCheck open_digital_connectors = new FTCircuit.DesignCheck(false, "~MessageDrawingWarningOpenDigitalConnectors", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState.OpenDigital, FTLine.LineGraphics.SpecialState.None);
            public FTCircuit.DesignCheck objects_outside = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningObjectsOutsideDrawingArea", FTComponent.ComponentGraphics.SpecialState.Outside);
            public FTCircuit.DesignCheck cyclic_references = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningCyclicObjectReferences", FTComponent.ComponentGraphics.SpecialState.CyclicObjectReferences);
            public FTCircuit.DesignCheck incompatible_connections = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningIncompatibleConnections", FTComponent.ComponentGraphics.SpecialState.None, FTConnector.ConnectorGraphics.SpecialState.IncompatibleConnection, FTLine.LineGraphics.SpecialState.IncompatibleConnection);
            public FTCircuit.DesignCheck ambiguous_terminal_references = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningAmbiguousTerminalStripReferences", FTComponent.ComponentGraphics.SpecialState.DoubleTerminalReferences);
            public FTCircuit.DesignCheck unassigned_terminals = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningUnassignedTerminals", FTComponent.ComponentGraphics.SpecialState.UnassignedTerminal);
            public FTCircuit.DesignCheck unassigned_cables = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningUnassignedCables", FTComponent.ComponentGraphics.SpecialState.UnassignedCable);
            public FTCircuit.DesignCheck missing_translations = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningMissingTranslationTexts", FTComponent.ComponentGraphics.SpecialState.MissingTranslation);
            public FTCircuit.DesignCheck translated_numbers = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningTranslatedNumbers", FTComponent.ComponentGraphics.SpecialState.TranslatedNumbers);
            public FTCircuit.DesignCheck ambiguous_label_links = new FTCircuit.DesignCheck(true, "~MessageDrawingWarningAmbiguousLabelLinks", FTComponent.ComponentGraphics.SpecialState.DoubleObjectReferences, FTConnector.ConnectorGraphics.SpecialState.DoubleObjectReferences, FTLine.LineGraphics.SpecialState.None);
            public List<FTCircuit.DesignCheck> all = new List<FTCircuit.DesignCheck>();

            /// <summary>
            /// The order of the adds sets the order of the entries in all.
            /// </summary>
            public DesignCheckSettings()
            {
                this.all.Add(this.duplicated_ids);
                this.all.Add(this.duplicated_cross_references);
                this.all.Add(this.unresolved_links);
                this.all.Add(this.superimposed_objects);
                this.all.Add(this.superimposed_lines);
                this.all.Add(this.lines_through_connectors);
                this.all.Add(this.open_pneumatic_connectors);
                this.all.Add(this.open_hydraulic_connectors);
                this.all.Add(this.open_electric_connectors);
                this.all.Add(this.objects_outside);
                this.all.Add(this.cyclic_references);
                this.all.Add(this.incompatible_connections);
                this.all.Add(this.ambiguous_terminal_references);
                this.all.Add(this.unassigned_terminals);
                this.all.Add(this.unassigned_cables);
                this.all.Add(this.missing_translations);
                this.all.Add(this.translated_numbers);
                this.all.Add(this.ambiguous_label_links);
            }
        }

        public class ConnectorDistance
        {
            /// <summary>
            /// Pairs a connector with a distance value set by the caller.
            /// </summary>
            public FTConnector con;
            public double dist;

            public ConnectorDistance(FTConnector c, double d)
            {
                this.con = c;
                this.dist = d;
            }
        }

        public enum _f2db8_
        {
            None,
            Individual,
            All
        }

        public enum _f2dbb_
        {
            Individual,
            Description,
            Designation,
            /// <summary>
            /// _e9e_ is an alias of Designation.
            /// </summary>
            _e9e_ = Designation
        }

        /// <summary>
        /// The values are distinct powers of two, so modes can be combined with bitwise OR even
        /// though the enum has no Flags attribute.
        /// </summary>
        public enum SnapMode
        {
            None = 0,
            Grid = 1,
            EndPoint = 2,
            MidPoint = 4,
            Center = 8,
            Intersection = 16, // 0x00000010
            Connector = 32, // 0x00000020
        }

        /// <summary>
        /// Each filter is a single bit. All sets the low 28 bits, which covers every listed bit up
        /// to TablesAndReports.
        /// </summary>
        public enum SelectionFilterTypes
        {
            None = 0,
            MainComponents = 1,
            SecondaryComponents = 2,
            SubComponents = 4,
            AuxiliaryComponents = 8,
            Terminals = 16, // 0x00000010
            Cables = 32, // 0x00000020
            Interruptions = 64, // 0x00000040
            CrossReferences = 128, // 0x00000080
            Connectors = 256, // 0x00000100
            ConnectionLines = 512, // 0x00000200
            Tubes = 1024, // 0x00000400
            Wires = 2048, // 0x00000800
            ComponentDesignations = 4096, // 0x00001000
            ConnectorDesignations = 8192, // 0x00002000
            LineDesignations = 16384, // 0x00004000
            AttributeLinks = 32768, // 0x00008000
            TextBoxes = 65536, // 0x00010000
            CADLines = 131072, // 0x00020000
            CADRectangles = 262144, // 0x00040000
            CADEllipses = 524288, // 0x00080000
            CADPolylines = 1048576, // 0x00100000
            CADArcs = 2097152, // 0x00200000
            CableDesignations = 4194304, // 0x00400000
            Bitmaps = 8388608, // 0x00800000
            TablesAndReports = 16777216, // 0x01000000
            All = 268435455, // 0x0FFFFFFF
            /// <summary>
            /// _e16c_ is an alias of CADArcs, not a separate bit.
            /// </summary>
            _e16c_ = CADArcs,
        }

        public enum StepType
        {
            None,
            Start,
            Transition,
            Step,
            Branch,
            Stop,
            Reset,
            Error,
            Jump,
        }

        public enum _f2ee5_
        {
            None,
            Arc,
            /// <summary>No crossing marks (the drawing window skips the crossing points then, as the page's own drawing does for None).</summary>
            Library = None,
        }

        /// <summary>
        /// Flags enum, so the categories combine by OR and are tested by bitwise AND.
        /// </summary>
        [Flags]
        public enum _f2ff1_
        {
            None = 0,
            Designation_props = 1,
            Report_flags = 2,
            DKI_attribs = 4,
            User_attribs = 8,
            Geom_props = 16, // 0x00000010
            Attrib_texts = 32, // 0x00000020
        }

        public partial struct ObjectRow
        {
            /// <summary>
            /// One table row: the object it describes, its cell texts and whether it is selected.
            /// </summary>
            public FTObject obj;
            public string[] columns;
            public bool selected;
        }

        public struct LineRow
        {
            public FTLine line;
            public string[] columns;
        }

        /// <summary>
        /// A header's shown text, its key and a used marker.
        /// </summary>
        public struct HeaderText
        {
            public string text;
            public string key;
            public bool used;
        }

        public struct LineTable
        {
            /// <summary>
            /// valid marks the table as filled. In a default-initialised LineTable it is false
            /// and both arrays are null.
            /// </summary>
            public bool valid;
            public FTCircuit.HeaderText[] headers;
            public FTCircuit.LineRow[] lines;
        }
    }
}
