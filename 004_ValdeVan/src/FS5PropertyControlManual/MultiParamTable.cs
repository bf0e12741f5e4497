/*
 * Turns an XML description of grouped parameters into a grid of ParameterCell objects and keeps
 * that grid laid out inside a ParameterTable control. BuildFromXml first sizes the grid with
 * CountColumnsAndRows and fills every slot with a plain cell. BuildTree then replaces slots with
 * group frames, header rows and six-cell parameter rows, and Measure sizes the rows and columns
 * and places each cell's control. SetValuesFromXml later pushes new values into the TableParameter
 * objects found by ident and clears IsMeasured whenever something visible changes, so
 * Measure(false) redoes the layout only then. PaintGroupBorder and its two helpers draw a group's
 * inner grid lines from the row heights and column widths that Measure stored, so they rely on a
 * prior measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using HeaderNames = FS5PropertyControlManual.ColumnLabels;
using PropertyCell = FS5PropertyControlManual.ParameterCell;

namespace FS5PropertyControlManual {
    /// <summary>Repräsentiert die Parameter-Tabelle eines Controls</summary>
    internal class MultiParamTable {
        public static Brush ENBRUSH = SystemBrushes.Window; // Brush for normal cell background
        public static Brush DISBRUSH = SystemBrushes.Control; // Brush for readonly cell background
        public static Color ENCOLOR = SystemColors.Window; // Color for normal cell background
        public static Color DISCOLOR = SystemColors.Control; // Color for readonly cell background
        /// <summary>
        /// Also the target that each TableParameter's four events are forwarded to, and the control
        /// whose size and scroll offsets Measure uses; BuildTree fails for every parameter while it
        /// is null.
        /// </summary>
        public ParameterTable TableControl = null; // Control containing grid
        /// <summary>
        /// BuildFromXml sets rowCount and columnCount together with the cells array; both indexers
        /// and all build steps check positions against them.
        /// </summary>
        int rowCount = 0; // Number of rows
        int columnCount = 0; // Number of columns
        /// <summary>
        /// Captions of the six header columns; replaced by a header element in CountColumnsAndRows
        /// or SetValuesFromXml, read by BuildTree when it fills header rows and by SetHeaderNames
        /// when it rewrites them.
        /// </summary>
        private HeaderNames headerNames = new HeaderNames() { };
        /// <summary>
        /// One ColumnInfo per grid column, in column order; Measure stores each column's width in
        /// MaxWidth, and the border painters read it back.
        /// </summary>
        private List<FS5PropertyControlManual.ColumnInfo> columns = new List<FS5PropertyControlManual.ColumnInfo> { };
        /// <summary>
        /// One RowInfo per grid row, in row order; Measure stores each row's height in MaxHeight
        /// for placement and border painting.
        /// </summary>
        private List<FS5PropertyControlManual.RowInfo> rows = new List<FS5PropertyControlManual.RowInfo> { };
        /// <summary>
        /// Stays null until BuildFromXml allocates it with rowCount × columnCount slots and fills
        /// every slot; SetHeaderNames, SetValuesFromXml and Measure scan this whole array.
        /// </summary>
        private ParameterCell[,] cells = null; // Array with the cells
        /// <summary>
        /// Maps each parameter ident to the TableParameter bundling its six cells; filled only by
        /// BuildTree, where a repeated ident makes the build fail.
        /// </summary>
        private Dictionary<string, TableParameter> parameterProperties = new Dictionary<string, TableParameter>() { };
        internal Dictionary<string, TableParameter> ParameterProperties {
            get { return parameterProperties; }
            set { parameterProperties = value; }
        }
        private static List<string> valueTags = new List<string>() {
	    // Tags for value splitting
	    "description", "value", "unit", "show", "min-max", "button"
	};

        /// <summary>
        /// Cleared by any change that can alter a cell's needed size and set again only at the end
        /// of a successful Measure(Control).
        /// </summary>
        bool isMeasured = false;
        internal bool IsMeasured {
            get { return isMeasured; }
            set { isMeasured = value; }
        }
        internal HeaderNames HeaderNames {
            get { return headerNames; }
            set { headerNames = value; }
        }
        /// <summary>
        /// Setting ColumnCount or RowCount does not resize the cells array; the indexer and the
        /// build steps bound their checks by these counts.
        /// </summary>
        public int ColumnCount {
            get { return columnCount; }
            set { columnCount = value; }
        }
        public int RowCount {
            get { return rowCount; }
            set { rowCount = value; }
        }
        internal List<FS5PropertyControlManual.ColumnInfo> Columns {
            get { return columns; }
            set { columns = value; }
        }
        internal List<FS5PropertyControlManual.RowInfo> Rows {
            get { return rows; }
            set { rows = value; }
        }
        public ParameterCell this[int row, int col] {
            get {
                // Returns null instead of throwing for any position outside the grid, so callers
                // probing neighbours need no bounds checks of their own.
                if (row < 0 || row >= rowCount || col < 0 || col >= columnCount)
                    return null;
                return cells[row, col];
            }
        }
        public TableParameter this[string ident] {
            get {
                // Unknown idents yield null, which SetValuesFromXml uses to skip parameters the
                // current table does not contain.
                if (this.ParameterProperties.ContainsKey(ident))
                    return this.ParameterProperties[ident];
                return null;
            }
        }
        /// <summary>Konstruktor (Der Präfix mpt steht für MultiParamTableControl)    <param name="mpt"></param></summary>
        public MultiParamTable(ParameterTable mpt) {
            // Only stores the owner control; the grid stays empty and cells null until
            // BuildFromXml runs.
            TableControl = mpt;
        }

        /// <summary>
        /// Cleared on every rebuild, so no button from the previous grid is kept.
        /// </summary>
        internal Button ActiveButton = null;

        // The names the cells use for the table's members.
        /// <summary>The cells' sizes are measured (IsMeasured); a cell change clears it.</summary>
        internal bool _f81e_ { get => IsMeasured; set => IsMeasured = value; }
        /// <summary>Paints the border of a group cell (PaintGroupBorder), handed to the group panels.</summary>
        internal Func<ParameterCell, PaintEventArgs, bool> _f82b_ => PaintGroupBorder;
        /// <summary>
        /// True while BuildFromXml is running; that method resets it on each of its return paths.
        /// </summary>
        internal bool IsBuilding = false;

        /// <summary>Leert die Control und baut die Controls neu aus dem XML-Baum   <param name="xmlText"></param>  <param name="parent"></param>    <returns></returns></summary>
        public bool BuildFromXml(string xmlText, Control parent) {
IsBuilding = true;

            // Alle Member löschen und XMLText in Xml-Baum konvertieren
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // text.
            xmlDocument.XmlResolver = null;
            // Captions are reset before parsing, so even a failed parse leaves the default
            // captions in place; a header element met during counting replaces them again.
            this.HeaderNames = new HeaderNames();
            try {
                xmlDocument.LoadXml(xmlText);
            } catch {
// The flag is cleared on this early return too, and the previous grid is still intact at this
// point.
IsBuilding = false;
                return false; // Xml-Exception
            }
            // From here on the previous table is discarded: a later failure in BuildTree returns
            // false with the old lists cleared and the new cells array already in place.
            this.Columns.Clear();
            this.Rows.Clear();
            this.ParameterProperties.Clear();
            ActiveButton = null;

            // Anzahl der Column und der Rows im Xml-Baum prüfen
            int rows = 0;
            int columns = 0;
            // The counting pass walks the whole tree first so BuildTree can index cells directly;
            // a root holding one group with two parameters yields 5 rows (3 frame rows plus 2
            // parameter rows) and 8 columns.
            CountColumnsAndRows(xmlDocument.DocumentElement, ref columns, ref rows);

            // Neue details erstellen
            this.cells = new ParameterCell[rows, columns];
            this.rowCount = rows;
            this.columnCount = columns;
            // Every slot gets a default cell first, so later scans and BuildTree's upward header
            // search never meet null; BuildTree then overwrites only the slots it uses.
            for (int row = 0; row < this.rowCount; row++) {
                // RowInfo and ColumnInfo carry their index, which Measure compares against the
                // last column to tell the outer columns apart.
                this.Rows.Add(new FS5PropertyControlManual.RowInfo(row));
                for (int col = 0; col < this.columnCount; col++) {
                    this.cells[row, col] = new ParameterCell(row, col, this);
                }
            }

            for (int col = 0; col < this.columnCount; col++) {
                this.Columns.Add(new FS5PropertyControlManual.ColumnInfo(col));
            }

            // Xml-Tree bauen
            int c = 0;
            // Both cursors start at the top-left slot; BuildTree advances them by reference as it
            // places groups and parameter rows.
            int r = 0;
            if (!BuildTree(xmlDocument.DocumentElement, ref c, ref r, parent, null)) {
IsBuilding = false;
                return false;
            }

            // Control messen
            Measure(parent);
            // The build reports success even when Measure returns false, for example for a null
            // parent; IsMeasured then stays false for a later Measure(false).
            IsBuilding = false;
            return true;
        }


        /// <summary>Setzt neue XML-Werte in die Control   <param name="xmlText"></param>  <returns></returns></summary>
        public bool SetValuesFromXml(string xmlText, bool resetFlags) {

            // XML-String in XML-Tree konvertieren
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // Unlike BuildFromXml, a parse failure here changes nothing: the grid, the parameters
            // and the captions are all kept.
            try {
                xmlDocument.LoadXml(xmlText);
            } catch {
                return false; // Xml-Exception
            }

            // Paramter-Header-Namen finden
            XmlNodeList p = xmlDocument.SelectNodes("//header");
            // Captions are replaced only when exactly one header element exists; with none or
            // several, the current captions stay and are reapplied by SetHeaderNames at the end.
            if (p.Count == 1) {
                XmlNode node = p[0];
                headerNames = new HeaderNames(
                    node.Attributes["description-text"],
                    node.Attributes["value-text"],
                    node.Attributes["min-max-text"],
                    node.Attributes["unit-text"],
                    node.Attributes["show-text"],
                    node.Attributes["button-text"]);
            }

            // Parameter pro Parameter reinkopieren
            p = xmlDocument.SelectNodes("//parameter");
            // Parameters are matched by ident against the dictionary BuildTree filled; idents not
            // known from the last build are skipped, so this call never adds rows.
            foreach (XmlNode node in p) {
                TableParameter prop = this[node.Attributes["ident"].Value];
                if (prop != null) {

                    // Flags zurücksetzen
                    if (resetFlags) {
                        // With resetFlags, Valid, Enabled and EnabledNew are forced back to true
                        // before the attributes are read, so an enabled or enabledNew attribute in
                        // the same element still decides the final state.
                        if (!prop.Valid) {
                            prop.Valid = true;
                            this.IsMeasured = false;
                        }

                        if (!prop.Enabled) {
                            prop.Enabled = true;
                            this.IsMeasured = false;
                        }

                        if (!prop.EnabledNew) {
                            prop.EnabledNew = true;
                            this.IsMeasured = false;
                        }
                    }

                    // Each attribute is compared with the current value and written only when it
                    // differs; every real change clears IsMeasured, so resending unchanged XML
                    // causes no new layout. Attributes not listed below, such as ident or
                    // layout-style, are ignored here.
                    foreach (XmlAttribute attr in node.Attributes) {
                        switch (attr.Name) {
                            case "description":
                                if (prop.Description != attr.Value) {
                                    prop.Description = attr.Value;
                                    this.IsMeasured = false;
                                }
                                break;
                            case "value":
                                // Text attributes are compared as plain strings, so "1.0"
                                // replacing "1" counts as a change and marks the layout dirty.
                                if (prop.Value != attr.Value) {
                                    prop.Value = attr.Value;
                                    this.IsMeasured = false;
                                }
                                break;
                            case "value-range":
                                // List attributes are split on commas. The new list replaces the
                                // old when the counts differ or when an old entry is missing from
                                // the new list; only membership is tested, so old "a,b" and new
                                // "b,a" count as equal and keep the old order, as do "a,a,b" and
                                // "a,b,b".
                                List<string> vr = new List<string>();
                                vr.AddRange(attr.Value.Split(new char[] { ',' }));
                                if (prop.ValueRange.Count != vr.Count) {
                                    prop.ValueRange = vr;
                                    this.IsMeasured = false;
                                }
                                else {
                                    foreach (string vrelement in prop.ValueRange) {
                                        if (!vr.Contains(vrelement)) {
                                            prop.ValueRange = vr;
                                            this.IsMeasured = false;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "value-names":
                                List<string> vn = new List<string>();
                                // Same count-then-membership comparison as for value-range.
                                vn.AddRange(attr.Value.Split(new char[] { ',' }));
                                if (prop.ValueNames.Count != vn.Count) {
                                    prop.ValueNames = vn;
                                    this.IsMeasured = false;
                                }
                                else {
                                    foreach (string vnelement in prop.ValueNames) {
                                        if (!vn.Contains(vnelement)) {
                                            prop.ValueNames = vn;
                                            this.IsMeasured = false;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "min-max":
                                if (prop.MinMax != attr.Value) {
                                    prop.MinMax = attr.Value;
                                    this.IsMeasured = false;
                                }
                                break;
                            case "unit":
                                if (prop.Unit != attr.Value) {
                                    prop.Unit = attr.Value;
                                    this.IsMeasured = false;
                                }
                                break;
                            case "unit-range":
                                List<string> ur = new List<string>();
                                // Same count-then-membership comparison as for value-range.
                                ur.AddRange(attr.Value.Split(new char[] { ',' }));
                                if (prop.UnitRange.Count != ur.Count) {
                                    prop.UnitRange = ur;
                                    this.IsMeasured = false;
                                }
                                else {
                                    foreach (string urelement in prop.UnitRange) {
                                        if (!ur.Contains(urelement)) {
                                            prop.UnitRange = ur;
                                            this.IsMeasured = false;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "show":
                                bool show;
                                // An unparsable boolean is ignored and the flag keeps its value;
                                // enabled, enabledNew and visible below behave the same way.
                                if (bool.TryParse(attr.Value, out show)) {
                                    if (prop.Show != show) {
                                        prop.Show = show;
                                        this.IsMeasured = false;
                                    }
                                }
                                break;
                            case "button":
                                if (prop.Button != attr.Value) {
                                    prop.Button = attr.Value;
                                    this.IsMeasured = false;
                                }
                                break;
                            case "enabled":
                                bool enabled;
                                if (bool.TryParse(attr.Value, out enabled)) {
                                    if (prop.Enabled != enabled) {
                                        prop.Enabled = enabled;
                                        this.IsMeasured = false;
                                    }
                                }
                                break;
                            case "enabledNew":
                                bool usingautomaticvalue;
                                if (bool.TryParse(attr.Value, out usingautomaticvalue)) {
                                    if (prop.EnabledNew != usingautomaticvalue) {
                                        prop.EnabledNew = usingautomaticvalue;
                                        this.IsMeasured = false;
                                    }
                                }
                                break;
                            case "visible":
                                bool visible;
                                if (bool.TryParse(attr.Value, out visible)) {
                                    if (prop.Visible != visible) {
                                        prop.Visible = visible;
                                        this.IsMeasured = false;
                                    }
                                }
                                break;
                            case "value-span":
                                int valueColumnSpan;
                                // SetColumnSpan's result decides whether the layout becomes dirty;
                                // a non-numeric span is ignored.
                                if (int.TryParse(attr.Value, out valueColumnSpan)) {
                                    if (prop.SetColumnSpan(CellRole.ValueCell, valueColumnSpan)) {
                                        this.IsMeasured = false;
                                    }
                                }
                                break;
                        } //end switch
                    } //end foreach
                }
            }

            // Gruppennamen reinkopieren
            p = xmlDocument.SelectNodes("//group");
            // groupIndex counts only group elements that carry a description, and the n-th such
            // element, from 0, is paired with the n-th group-caption cell in row-major order.
            // BuildTree places every framed group at column 0 in document order, so row order
            // follows document order.
            int groupIndex = 0;
            int instance = 0;
            foreach (XmlNode node in p) {
                XmlAttribute descr;
                if ((descr = node.Attributes["description"]) != null) {
                    // instance counts down over matching cells until the wanted one is reached;
                    // for the second described group it starts at 1, skips the first group cell
                    // and updates the second.
                    instance = groupIndex;
                    bool found = false;
                    ParameterCell[,] arr;
                    // found ends the row loop and the inner break ends the column loop once the
                    // caption is written; with fewer group cells than described groups the scan
                    // ends without a change.
                    for (int r = 0; !found && r <= (arr = cells).GetUpperBound(0); r++) {
                        for (int c = arr.GetLowerBound(1); c <= arr.GetUpperBound(1); c++) {
                            ParameterCell cell;
                            if ((cell = arr[r, c]) != null && cell.Type == CellKind._c42d_) {
                                if (instance == 0) {
                                    if (cell.Value != descr.Value) {
                                        cell.Value = descr.Value;
                                        this.IsMeasured = false;
                                    }
                                    found = true;
                                    break;
                                }
                                instance--;
                            }
                        }
                    }
                    groupIndex++;
                }
            }

            // Den Parameter-Header korrekt beschriften   (description-text, value-text, min-max-text, ...)
            SetHeaderNames(headerNames);
            // Captions are applied first because they can also clear IsMeasured; Measure(false)
            // then redoes the layout only if some step above marked the table dirty.
            Measure(false);

            // Success only means the text parsed; it is returned even when no ident matched.
            return true;
        }


        /// <summary>Setzt die Namen der Parameter-Header   <param name="names"></param></summary>
        public void SetHeaderNames(HeaderNames names) {

            // The stored captions are what SetValuesFromXml passes back in on its next call when
            // no single header element is sent.
            this.headerNames = names;

            ParameterCell[,] arr;
            // Only header cells are touched, each getting the caption for its column role; a
            // changed caption clears IsMeasured, but this method does not measure, so new sizes
            // take effect at the next Measure.
            for (int r = 0; r <= (arr = this.cells).GetUpperBound(0); r++) {
                for (int c = arr.GetLowerBound(1); c <= arr.GetUpperBound(1); c++) {
                    ParameterCell cell;
                    if ((cell = arr[r, c]) != null && cell.Type == CellKind.HeaderCell) {
                        switch (cell.Role) {
                            case CellRole.Nothing: {
                                    break;
                                }
                            case CellRole.DescriptionCell: {
                                    if (cell.Value != names.Description) {
                                        cell.Value = names.Description;
                                        this.IsMeasured = false;
                                    }
                                    break;
                                }
                            case CellRole.ValueCell: {
                                    if (cell.Value != names.Value) {
                                        cell.Value = names.Value;
                                        this.IsMeasured = false;
                                    }
                                    break;
                                }
                            case CellRole.MinMaxCell: {
                                    if (cell.Value != names.MinMax) {
                                        cell.Value = names.MinMax;
                                        this.IsMeasured = false;
                                    }
                                    break;
                                }
                            case CellRole.UnitCell: {
                                    if (cell.Value != names.Unit) {
                                        cell.Value = names.Unit;
                                        this.IsMeasured = false;
                                    }
                                    break;
                                }
                            case CellRole.ShowCell: {
                                    if (cell.Value != names.Show) {
                                        cell.Value = names.Show;
                                        this.IsMeasured = false;
                                    }
                                    break;
                                }
                            case CellRole._c42a_: {
                                    if (cell.Value != names.Button) {
                                        cell.Value = names.Button;
                                        this.IsMeasured = false;
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>Rekursive Funktion zum finden der Anzahl der Rows und Column   <param name="node"></param>  <param name="cCount"></param>    <param name="rCount"></param></summary>
        private void CountColumnsAndRows(XmlNode node, ref int cCount, ref int rCount) {
            // Called first on the document element and then on every descendant, adding into the
            // shared counters.
            if (node == null) return;

            // A group without child groups becomes one framed block and reserves three rows:
            // title, column header and bottom border; a group holding other groups reserves
            // nothing itself, only its descendants do.
            if (node.Name == "group") {
                bool isLeaf = true;
                foreach (XmlNode item in node.ChildNodes) {
                    if (item.Name == "group") {
                        isLeaf = false;
                        break;
                    }
                }
                if (isLeaf) {
                    // leaf with parameters inside
                    rCount += 3;
                }
            }
            else if (node.Name == "parameter") {
                // Every parameter takes one row and six columns, and inside a group two more
                // columns are reserved for the frame at left and right. The width only moves from
                // 0 to 6 or 8: once it is 8 the check skips, and a top-level parameter seen later
                // cannot shrink it.
                int levelCols = 6; // All needed columns
                rCount = rCount + 1;
                if (cCount < levelCols + 2) {  // 2 abstandshalter
                    if (node.ParentNode != null && node.ParentNode.Name == "group")
                        cCount = levelCols + 2;
                    else
                        cCount = levelCols;
                }
            }
            else if (node.Name == "header") {
                // The header element is read during counting, so the captions exist before
                // BuildTree writes the header rows.
                this.HeaderNames = new HeaderNames(node.Attributes["description-text"], node.Attributes["value-text"], node.Attributes["min-max-text"], node.Attributes["unit-text"], node.Attributes["show-text"], node.Attributes["button-text"]);
            }

            // Recursion for child notes
            foreach (XmlNode child in node.ChildNodes) {
                // All children are visited after the node itself, so nested groups and parameters
                // are counted at any depth.
                CountColumnsAndRows(child, ref cCount, ref rCount);
            }
        }

        /// <summary>Rekursive Funktion zum bauen des Controls im Panel   <param name="node"></param>  <param name="col"></param> <param name="row"></param>   <param name="parent"></param>  <param name="sizeColl">Übergeordnetes Größen-Objekt - null wenn nicht exisiert</param>  <returns></returns></summary>
        private bool BuildTree(XmlNode node, ref int col, ref int row, Control parent, TableAttributeInfo sizeColl) {
            // Fails as soon as the cursor lies outside the grid sized by CountColumnsAndRows.
            if (node == null || row >= this.rowCount || col >= this.columnCount) {
                return false;
            }
            ParameterCell cell;


            // Konfiguration
            if (node.Name == "group") {
                // The group cell is anchored at the cursor and later spans the whole frame through
                // ColumnSpan and RowSpan.
                cells[row, col] = cell = new ParameterCell(row, col, this);
                ParameterCell groupCell = cell;

                // The flag is set when a child group exists, so only groups without child groups
                // take the framed branch below, matching the three rows counted for them.
                bool isLeaf = false;
                foreach (XmlNode item in node.ChildNodes) {
                    if (item.Name == "group") {
                        isLeaf = true;
                        break;
                    }
                }
                if (!isLeaf) {
                    // leaf with parameters inside
                    if (node.Attributes["description"] == null) {
                        // Without a description the group is a plain panel; with one, its text
                        // becomes the cell value and the cell gets the kind that SetValuesFromXml
                        // searches for group captions.
                        groupCell.Type = CellKind.PanelCell;
                    }
                    else {
                        groupCell.Value = node.Attributes["description"].Value;
                        groupCell.Type = CellKind._c42d_;
                    }
                    groupCell.ParentControl = parent; // Set the parent control where the child control has to be added to
                    // Eight columns: one outer column at the left, the six parameter columns and
                    // one at the right; the cursor column then moves onto the first parameter
                    // column.
                    groupCell.ColumnSpan = 8;

                    // Darstellung der Gruppoe im Parameterfenster
                    col = col + 1;

                    // 1. Reihe gestalten (Title)
                    for (int i = col; i < col + groupCell.ColumnSpan - 1; i++) {
                        // Title row: with the group at column 0 the cursor column is 1, so this
                        // loop fills columns 1 to 7 with multi-column cells and makes column 7 the
                        // corner; any slot outside the grid aborts.
                        if (row >= this.rowCount || i >= this.columnCount) {
                            return false;
                        }
                        this.cells[row, i] = new ParameterCell(row, i, this);
                        this.cells[row, i].Type = CellKind.MultiCell;
                        if (i == col + groupCell.ColumnSpan - 2)
                            this.cells[row, i].Type = CellKind.GroupCornerCell;
                    }

                    // 2. Reihe gestalten (Kopfzeile für die Parameter) `General`, `Value`, `Min - Max`, `Unit`, `Show` und `Button`
                    row = row + 1;
                    // Header row: in the same example columns 1 to 6 get the six captions,
                    // description first and button last, and are parented to the group's control
                    // instead of the outer parent.
                    for (int i = col; i < col + groupCell.ColumnSpan - 2; i++) {
                        if (row >= this.rowCount || i >= this.columnCount) {
                            return false;
                        }
                        this.cells[row, i] = new ParameterCell(row, i, this);
                        // i - col is the position within the six parameter columns, the same order
                        // BuildTree uses for a parameter's six cells.
                        switch (i - col) {
                            case 0:
                                cells[row, i].Value = this.HeaderNames.Description;
                                cells[row, i].Role = CellRole.DescriptionCell;
                                break;
                            case 1:
                                cells[row, i].Value = this.HeaderNames.Value;
                                cells[row, i].Role = CellRole.ValueCell;
                                break;
                            case 2:
                                cells[row, i].Value = this.HeaderNames.MinMax;
                                cells[row, i].Role = CellRole.MinMaxCell;
                                break;
                            case 3:
                                cells[row, i].Value = this.HeaderNames.Unit;
                                cells[row, i].Role = CellRole.UnitCell;
                                break;
                            case 4:
                                cells[row, i].Value = this.HeaderNames.Show;
                                cells[row, i].Role = CellRole.ShowCell;
                                break;
                            case 5:
                                cells[row, i].Value = this.HeaderNames.Button;
                                cells[row, i].Role = CellRole._c42a_;
                                break;
                        }
                        // A header cell becomes visible once any parameter below fills its column,
                        // through the upward search in the parameter branch.
                        this.cells[row, i].Type = CellKind.HeaderCell;
                        this.cells[row, i].ParentControl = groupCell.Control;
                    }

                    // Rekursion für die Kinder
                    TableAttributeInfo sC = new TableAttributeInfo(node.Attributes);
                    foreach (System.Xml.XmlNode child in node.ChildNodes) {
                        // Parameters inside this group use the group's control as parent and
                        // advance the row themselves; the results of these calls are not checked,
                        // so the frame is finished even if a child returns false.
                        BuildTree(child, ref col, ref row, groupCell.Control, sC.IsEmpty() ? sizeColl : sC);
                    }

                    // Back to the group's own column for the bottom border.
                    col = col - 1;

                    // row now points at the bottom border. With the header at row 1 and parameters
                    // at rows 2 and 3, row is 4 and RowSpan is 4 - 0 + 1 = 5.
                    row = row + 1;

                    groupCell.RowSpan = row - groupCell.RowIndex + 1;

                    // Letzte Reihe gestallten mit den Borders
                    for (int i = col; i < col + groupCell.ColumnSpan; i++) {
                        // The bottom row covers all eight columns, with corner cells at both ends.
                        if (row >= this.rowCount || i >= this.columnCount) {
                            return false;
                        }
                        this.cells[row, i] = new ParameterCell(row, i, this);
                        this.cells[row, i].Type = CellKind.MultiCell;
                        if (i == col + groupCell.ColumnSpan - 1 || i == col)
                            this.cells[row, i].Type = CellKind.GroupCornerCell;
                    }

                    // Leaves the cursor on the first free row after the frame.
                    row = row + 1;
                }
                else {
                    // A group with child groups adds no cells of its own; its children are built
                    // with the same parent and limits, stopping at the first failure.
                    foreach (XmlNode child in node.ChildNodes) {
                        if (!BuildTree(child, ref col, ref row, parent, sizeColl)) {
                            return false;
                        }
                    }
                }
            }
            else if (node.Name == "parameter") {

                // Paramter-Zeile erstellen
                bool inGroup = node.ParentNode != null && node.ParentNode.Name == "group";
                // Inside a group the row advances before the parameter, since the cursor still
                // sits on the header row or the previous parameter; at top level it advances
                // afterwards. Either way each parameter uses exactly one row.
                if (inGroup)
                    row = row + 1;

                // A parameter without ident fails the whole build.
                if (node.Attributes["ident"] == null) {
                    return false;
                }
                string ident = node.Attributes["ident"].Value;


                // Six cells, one per column role in the order of the group header, each replacing
                // the default cell; a role whose attribute is missing keeps a fresh cell with only
                // its parent and ident set.
                for (int i = 0; i < 6; i++) {
                    if (row >= this.rowCount || col + i >= this.columnCount) {
                        return false;
                    }
                    this.cells[row, col + i] = cell = new ParameterCell(row, col + i, this);
                    ParameterCell subCell = cell;

                    switch (i) {
                        case 0: {
                                XmlAttribute att;
                                if ((att = node.Attributes["description"]) != null) {
                                    subCell.Value = att.Value;
                                    subCell.Visible = true;
                                    // Walks up the same column to the nearest header cell and
                                    // makes it visible, so a caption shows only in a column that
                                    // some parameter uses; for a parameter outside any group there
                                    // may be no header above, and the search ends at row 0.
                                    for (int upFrom = row; upFrom >= 0; upFrom--) {
                                        if (cells[upFrom, subCell.ColumnIndex].Type == CellKind.HeaderCell) {
                                            cells[upFrom, subCell.ColumnIndex].Visible = true;
                                            break;
                                        }
                                    }
                                    // Group size limits, when present, bound this cell's height
                                    // and the description column's width.
                                    if (sizeColl != null) {
                                        subCell.MinHeight = sizeColl.HeightMin;
                                        subCell.MaxHeight = sizeColl.HeightMax;
                                        subCell.MinWidth = sizeColl.DescriptionMin;
                                        subCell.MaxWidth = sizeColl.DescriptionMax;
                                    }
                                    subCell.Type = CellKind.LabelCell;
                                    subCell.Role = CellRole.DescriptionCell;
                                }
                                break;
                            }
                        case 1: {
                                XmlAttribute att;
                                if ((att = node.Attributes["value"]) != null) {
                                    subCell.Value = att.Value;
                                    subCell.Visible = true;
                                    for (int upFrom = row; upFrom >= 0; upFrom--) {
                                        if (cells[upFrom, subCell.ColumnIndex].Type == CellKind.HeaderCell) {
                                            cells[upFrom, subCell.ColumnIndex].Visible = true;
                                            break;
                                        }
                                    }

                                    // A layout-style attribute selects a choice control whose
                                    // options come from value-range and value-names; RadioButton
                                    // and ComboBox are recognised, and any other style gets the
                                    // remaining kind. Without a style the value is a text box with
                                    // an optional value-button flag.
                                    if (node.Attributes["layout-style"] != null) {
                                        if ((att = node.Attributes["value-range"]) != null)
                                            subCell.ValueRange.AddRange(att.Value.Split(new char[] { ',' }));
                                        if ((att = node.Attributes["value-names"]) != null)
                                            subCell.ValueNames.AddRange(att.Value.Split(new char[] { ',' }));

                                        if (node.Attributes["layout-style"].Value == "RadioButton")
                                            subCell.Type = CellKind.RadioButtonCell;
                                        else if (node.Attributes["layout-style"].Value == "ComboBox")
                                            subCell.Type = CellKind.ComboBoxCell;
                                        else
                                            subCell.Type = CellKind._c42b_;
                                    }
                                    else {
                                        subCell.Type = CellKind.TextBoxCell;
                                        bool showButton;
                                        if ((att = node.Attributes["value-button"]) != null && bool.TryParse(att.Value, out showButton))
                                            subCell.valueButtonShown = showButton;
                                    }
                                    if (sizeColl != null) {
                                        subCell.MinHeight = sizeColl.HeightMin;
                                        subCell.MaxHeight = sizeColl.HeightMax;
                                        subCell.MinWidth = sizeColl._f83d_;
                                        subCell.MaxWidth = sizeColl.ValueMax;
                                    }
                                    subCell.Role = CellRole.ValueCell;

                                    bool enabled;
                                    // An unparsable enabled attribute is ignored and the cell
                                    // keeps its state.
                                    if ((att = node.Attributes["enabled"]) != null && (bool.TryParse(att.Value, out enabled))) {
                                        subCell.SetEnabled(enabled);
                                    }
                                }
                                break;
                            }
                        case 2: {
                                XmlAttribute att;
                                if ((att = node.Attributes["min-max"]) != null) {
                                    subCell.Value = att.Value;
                                    subCell.Visible = true;
                                    for (int upFrom = row; upFrom >= 0; upFrom--) {
                                        if (cells[upFrom, subCell.ColumnIndex].Type == CellKind.HeaderCell) {
                                            cells[upFrom, subCell.ColumnIndex].Visible = true;
                                            break;
                                        }
                                    }
                                    if (sizeColl != null) {
                                        subCell.MinHeight = sizeColl.HeightMin;
                                        subCell.MaxHeight = sizeColl.HeightMax;
                                        subCell.MinWidth = sizeColl.MinMaxMin;
                                        subCell.MaxWidth = sizeColl.MinMaxMax;
                                    }
                                    subCell.Type = CellKind.LabelCell;
                                    subCell.Role = CellRole.MinMaxCell;
                                }
                                break;
                            }
                        case 3: {
                                XmlAttribute att;
                                if ((att = node.Attributes["unit"]) != null) {
                                    subCell.Value = att.Value;
                                    subCell.Visible = true;
                                    for (int upFrom = row; upFrom >= 0; upFrom--) {
                                        if (cells[upFrom, subCell.ColumnIndex].Type == CellKind.HeaderCell) {
                                            cells[upFrom, subCell.ColumnIndex].Visible = true;
                                            break;
                                        }
                                    }
                                    // A unit-range with more than one non-empty entry makes the
                                    // unit a combo box; the options are split again keeping empty
                                    // entries, so "mm,,cm" passes with two entries and adds three
                                    // options. Without unit-range the kind is not set here.
                                    if ((att = node.Attributes["unit-range"]) != null) {
                                        if (att.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length > 1) {
                                            subCell.ValueRange.AddRange(att.Value.Split(new char[] { ',' }));
                                            subCell.Type = CellKind.ComboBoxCell;
                                        }
                                        else {
                                            subCell.Type = CellKind.LabelCell;
                                        }
                                    }
                                    if (sizeColl != null) {
                                        subCell.MinHeight = sizeColl.HeightMin;
                                        subCell.MaxHeight = sizeColl.HeightMax;
                                        subCell.MinWidth = sizeColl.UnitMin;
                                        subCell.MaxWidth = sizeColl.UnitMax;
                                    }
                                    subCell.Role = CellRole.UnitCell;
                                }
                                break;
                            }
                        case 4: {
                                XmlAttribute att;
                                if ((att = node.Attributes["show"]) != null) {
                                    subCell.Value = att.Value;
                                    subCell.Visible = true;
                                    for (int upFrom = row; upFrom >= 0; upFrom--) {
                                        if (cells[upFrom, subCell.ColumnIndex].Type == CellKind.HeaderCell) {
                                            cells[upFrom, subCell.ColumnIndex].Visible = true;
                                            break;
                                        }
                                    }
                                    if (sizeColl != null) {
                                        subCell.MinHeight = sizeColl.HeightMin;
                                        subCell.MaxHeight = sizeColl.HeightMax;
                                        subCell.MinWidth = sizeColl.ShowMin;
                                        subCell.MaxWidth = sizeColl.ShowMax;
                                    }
                                    subCell.Type = CellKind._c42b_; // checkbox
                                    subCell.Role = CellRole.ShowCell;
                                }
                                break;
                            }
                        case 5: {
                                XmlAttribute att;
                                if ((att = node.Attributes["button"]) != null) {
                                    subCell.Value = att.Value;
                                    subCell.Visible = true;
                                    for (int upFrom = row; upFrom >= 0; upFrom--) {
                                        if (cells[upFrom, subCell.ColumnIndex].Type == CellKind.HeaderCell) {
                                            cells[upFrom, subCell.ColumnIndex].Visible = true;
                                            break;
                                        }
                                    }
                                    if (sizeColl != null) {
                                        subCell.MinHeight = sizeColl.HeightMin;
                                        subCell.MaxHeight = sizeColl.HeightMax;
                                        subCell.MinWidth = sizeColl.ButtonMin;
                                        subCell.MaxWidth = sizeColl.ButtonMax;
                                    }
                                    subCell.Type = CellKind._c42a_; // Button
                                    subCell.Role = CellRole._c42a_;
                                }
                                break;
                            }
                    }
                    // Every one of the six cells, filled or not, gets the caller's parent control
                    // and the parameter's ident.
                    subCell.ParentControl = parent; // Set the parent control where the child control has to be added to

                    if (ident != null)
                        subCell.Ident = ident;
                }

                // Ein TableParameter-Objekt hinzufügen, das dann zum Update verwendet wird
                TableParameter prop = new TableParameter(
                    ident,
                    this.cells[row, col],
                    this.cells[row, col + 1],
                    this.cells[row, col + 2],
                    this.cells[row, col + 3],
                    this.cells[row, col + 4],
                    this.cells[row, col + 5]
                );
                // The six cells are bundled into the TableParameter that SetValuesFromXml and the
                // ident indexer work through; a missing TableControl fails the build because the
                // events below are routed to it.
                if (this.TableControl == null || prop == null) {
                    return false;
                }
                XmlAttribute boolatt;
                // enabled, visible and value-span are applied to the whole parameter once its
                // cells exist; enabled was already set on the value cell alone above.
                if ((boolatt = node.Attributes["enabled"]) != null && bool.TryParse(boolatt.Value, out bool en)) {
                    prop.Enabled = en;
                }
                if ((boolatt = node.Attributes["visible"]) != null && bool.TryParse(boolatt.Value, out bool vis)) {
                    prop.Visible = vis;
                }
                if ((boolatt = node.Attributes["value-span"]) != null && int.TryParse(boolatt.Value, out int valueColumnSpan)) {
                    prop.SetColumnSpan(CellRole.ValueCell, valueColumnSpan);
                }

                // Each parameter event is forwarded to the owning control's matching Raise method.
                prop.ButtonClicked += new EventHandler<ParameterButtonClickedEventArgs>(this.TableControl.RaiseButtonClicked);
                prop.ShowChecked += new EventHandler<ParameterShowChangedEventArgs>(this.TableControl.RaiseShowChecked);
                prop.UnitChanged += new EventHandler<ParameterUnitChangedEventArgs>(this.TableControl.RaiseUnitChanged);
                prop.ValueChanged += new EventHandler<ParameterValueChangedEventArgs>(this.TableControl.RaiseValueChanged);
                // Dictionary.Add throws for an ident already present, so a duplicate ident fails
                // the build here, after its cells are already placed.
                try {
                    ParameterProperties.Add(ident, prop);
                }
                catch {
                    return false;
                }
                // Top-level parameters advance the row after their cells are built, leaving the
                // cursor on the next free row.
                if (!inGroup)
                    row = row + 1;
            }
            else {
                // Any other element, such as the root or header, only passes through to its
                // children; nodes without children, such as text, succeed without effect.
                foreach (XmlNode child in node.ChildNodes) {
                    if (!BuildTree(child, ref col, ref row, parent, sizeColl)) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Passt die Größe des Control auf die enthaltenden Controls an</summary>   <param name="force">Erzwingt die aktualisierung</param>
        internal void Measure(bool force) {
            // Wenn was neu gepaintet wurde, dann ist das back-Bitmap nicht mehr gültig und das Control müsste neu gemessen werden
            if (!this.IsMeasured || force)
                this.Measure(parent: this.TableControl);
        }
        /// <summary>Misst die Größe des Control und passt es an   <param name="parent"></param>  <returns></returns></summary>
        internal bool Measure(Control parent) {
            // Without a parent there is nothing to create a Graphics from, so the layout is left
            // unchanged and IsMeasured keeps its value.
            if (parent == null) {
                return false;
            }

            // The Graphics object is used only for measuring and is disposed when the layout ends.
            using (Graphics g = parent.CreateGraphics()) {
                if (g == null) {
                    return false;
                }

                // Widths and heights restart at 0 on each call, so the table can shrink as well as
                // grow.
                foreach (FS5PropertyControlManual.ColumnInfo coli in this.Columns) {
                    coli.MaxWidth = 0;
                }

                foreach (FS5PropertyControlManual.RowInfo rowi in this.Rows) {
                    rowi.MaxHeight = 0;
                }

                {
                    ParameterCell[,] arr = this.cells;
                    for (int rIndex = 0; rIndex <= arr.GetUpperBound(0); rIndex++) {
                        for (int cIndex = arr.GetLowerBound(1); cIndex <= arr.GetUpperBound(1); cIndex++) {
                            ParameterCell cell = arr[rIndex, cIndex];
                            if (cell != null) {
                                // First pass: each row's height is the tallest needed size in it
                                // and each column's width the widest. A spanning cell, such as a
                                // group cell, charges its whole needed size to its own first row
                                // and column only.
                                Size size = cell.GetNeededSize(g);
                                if (cell.RowIndex >= this.rowCount || cell.ColumnIndex >= this.columnCount) {
                                    return false;
                                }
                                if (Rows[cell.RowIndex].MaxHeight < size.Height)
                                    Rows[cell.RowIndex].MaxHeight = size.Height;

                                if (Columns[cell.ColumnIndex].MaxWidth < size.Width)
                                    Columns[cell.ColumnIndex].MaxWidth = size.Width;
                            }
                        }
                    }

                    List<ParameterCell> cellList = new List<ParameterCell>();
                    int thisWidth = 0;
                    // Columns that have content and are neither the first nor the last grid column
                    // share the spare width; with 8 columns the first and last are the outer frame
                    // columns and keep their measured width.
                    int autoColumnCount = 0;
                    foreach (FS5PropertyControlManual.ColumnInfo item in this.Columns) {
                        thisWidth = thisWidth + item.MaxWidth;
                        if (item.MaxWidth != 0 && item.ColumnIndex != 0 && item.ColumnIndex != this.columns.Count - 1)
                            autoColumnCount++;
                    }

                    int viewHeight = 0;
                    foreach (FS5PropertyControlManual.RowInfo item in this.Rows) {
                        viewHeight = viewHeight + item.MaxHeight;
                    }

                    // Room for a vertical scroll bar is kept when one is shown or when the rows
                    // are at least as tall as the control, adding its width plus 3 pixels.
                    if (this.TableControl.VerticalScroll.Visible || this.TableControl.Size.Height <= viewHeight)
                        thisWidth += SystemInformation.VerticalScrollBarWidth + 3;

                    // Spare width is split evenly and truncated: parent width 600, measured total
                    // 400 and 5 sharing columns give (600 - 400 - 3) / 5 = 39.4, so 39 pixels
                    // each. A table wider than its parent gives a negative share, clamped to 0.
                    int autoColumnWidth = (int)((double)(parent.Size.Width - thisWidth - 3) / (double)autoColumnCount);
                    if (autoColumnWidth < 0)
                        autoColumnWidth = 0;

                    // Widths start at 0 and only grow, so the > 0 test picks exactly the columns
                    // counted above; with no such column the share is never applied.
                    foreach (FS5PropertyControlManual.ColumnInfo item in this.Columns) {
                        if (item.MaxWidth > 0 && item.ColumnIndex != 0 && item.ColumnIndex != this.columns.Count - 1)
                            item.MaxWidth += autoColumnWidth;
                    }

                    arr = this.cells;
                    for (int rIndex = 0; rIndex <= arr.GetUpperBound(0); rIndex++) {
                        for (int cIndex = arr.GetLowerBound(1); cIndex <= arr.GetUpperBound(1); cIndex++) {
                            ParameterCell cell = arr[rIndex, cIndex];
                            if (cell != null) {
                                // Second pass: a cell's rectangle starts after the rows above and
                                // the columns to its left and covers its spans. Row heights 20,
                                // 18, 22 and column widths 10, 120 put a single cell at row 2,
                                // column 1 at top 38, left 10, height 22, width 120.
                                int top = 0;
                                int height = 0;
                                int width = 0;
                                int left = 0;

                                // A span reaching past the grid aborts before IsMeasured is set,
                                // so a later Measure(false) tries again.
                                if (cell.RowIndex + cell.RowSpan - 1 >= this.rowCount || cell.ColumnIndex + cell.ColumnSpan - 1 >= this.columnCount) {
                                    return false;
                                }

                                for (int rowIndex = 0; rowIndex < cell.RowIndex; rowIndex++) {
                                    top = top + Rows[rowIndex].MaxHeight;
                                }
                                for (int columnIndex = 0; columnIndex < cell.ColumnIndex; columnIndex++) {
                                    left = left + Columns[columnIndex].MaxWidth;
                                }
                                for (int rowIndex = 0; rowIndex < cell.RowSpan; rowIndex++) {
                                    height = height + Rows[cell.RowIndex + rowIndex].MaxHeight;
                                }
                                for (int columnIndex = 0; columnIndex < cell.ColumnSpan; columnIndex++) {
                                    width = width + Columns[cell.ColumnIndex + columnIndex].MaxWidth;
                                }

                                // The rectangle is in unscrolled table coordinates; the current
                                // scroll offsets are passed along with it.
                                cell.PlaceControl(new Rectangle(left, top, width, height), this.TableControl.HorizontalScroll.Value, this.TableControl.VerticalScroll.Value);

                                // Group cells of both kinds are collected so their border painting
                                // is switched on after placement.
                                if (cell.Type == CellKind._c42d_ || cell.Type == CellKind.PanelCell) {
                                    cellList.Add(cell);
                                }

                            }
                        }
                    }

                    // Border vollenden
                    {
                        ParameterCell[,] arr2;
                        for (int cRow = 0; cRow <= (arr2 = cells).GetUpperBound(0); cRow++) {
                            for (int cCol = arr2.GetLowerBound(1); cCol <= arr2.GetUpperBound(1); cCol++) {
                                // Attaching runs only after every cell has been placed and indexes
                                // slots without a null check, relying on BuildFromXml having
                                // filled every slot.
                                arr2[cRow, cCol].AttachToParent();
                            }
                        }
                    }

                    // Paint the control backgrounds
                    foreach (ParameterCell groupCell in cellList) {
                        // Only group controls of the two panel types get IsBorderedGroup set;
                        // other control types are left alone.
                        if (groupCell.Control is NestedGroupPanel) {
                            // simple group, which is nested in a parent group
                            (groupCell.Control as NestedGroupPanel).IsBorderedGroup = true;
                        }
                        else if (groupCell.Control is CellPanel) {
                            // root group, which is the root element in the member's form
                            (groupCell.Control as CellPanel).IsBorderedGroup = true;
                        }
                    }


                    // Reaching the end marks the layout current; Measure(false) skips all work
                    // until a value change clears the flag.
                    this.IsMeasured = true;
                    return true;
                }
            }
        }

        /// <summary>Malt die Border einer Group   <param name="groupCell"></param>    <param name="e"></param>   <returns></returns></summary>
        internal bool PaintGroupBorder(ParameterCell groupCell, PaintEventArgs e) {
            Graphics g = e.Graphics;
            // Two pens give an etched look: the light pen draws first, shifted one pixel right and
            // down by the helpers, then the dark pen draws at the unshifted position.
            using (Pen p = new Pen(SystemBrushes.ControlDark, 1))
            using (Pen dp = new Pen(SystemBrushes.ControlLightLight)) {

                // A group whose span leaves the grid is not painted and false is returned.
                if (groupCell.RowIndex + groupCell.RowSpan - 1 >= this.rowCount || groupCell.ColumnIndex + groupCell.ColumnSpan - 1 >= this.columnCount) {
                    return false;
                }

                // Oben
                int leftBorderWidth = this.Columns[groupCell.ColumnIndex].MaxWidth - groupCell.PaddingLeft;
                // Lines start inside the frame: the left outer column's width minus the cell's
                // left padding gives x, and the title row's height minus its top padding gives y.
                int topBorderHeight = this.Rows[groupCell.RowIndex].MaxHeight - groupCell.PaddingTop;
                int top = 0;
                int left = 0;
                bool target = true;
                // Arguments map by position: leftBorderWidth becomes the helpers' left and
                // topBorderHeight their top; the third number, 0 here, lands in width or height,
                // which the helpers overwrite before use.
                PaintHorizontalBorders(groupCell, g, dp, leftBorderWidth, topBorderHeight, left, target);
                topBorderHeight = this.Rows[groupCell.RowIndex].MaxHeight - groupCell.PaddingTop;
                PaintVerticalBorders(groupCell, g, dp, leftBorderWidth, topBorderHeight, top, target);

                // Unten
                target = true;
                // The same start values are recomputed for the dark pass, and both passes draw the
                // outer top and left lines because target is true for each.
                leftBorderWidth = this.Columns[groupCell.ColumnIndex].MaxWidth - groupCell.PaddingLeft;
                topBorderHeight = this.Rows[groupCell.RowIndex].MaxHeight - groupCell.PaddingTop;
                top = 0;
                left = 0;
                PaintHorizontalBorders(groupCell, g, p, leftBorderWidth, topBorderHeight, left, target);
                topBorderHeight = this.Rows[groupCell.RowIndex].MaxHeight - groupCell.PaddingTop;
                PaintVerticalBorders(groupCell, g, p, leftBorderWidth, topBorderHeight, top, target);
            }
            return true;
        }

        /// <summary>Malt die vertikalen Borders   <param name="groupCell"></param>    <param name="graphics"></param> <param name="pen"></param>  <param name="left"></param> <param name="top"></param>  <param name="height"></param>   <param name="drawOuter"></param></summary>
        private void PaintVerticalBorders(ParameterCell groupCell, Graphics graphics, Pen pen, int left, int top, int height, bool drawOuter) {
            // vSpace keeps the starting y so each column's line restarts from the top of the inner
            // rows.
            int vSpace = top;
            int offset = 0;
            // The light pen is recognised by its colour, and its lines are drawn one pixel right
            // and down.
            if (((pen.Brush as SolidBrush).Color.ToArgb() == SystemColors.ControlLightLight.ToArgb()))
                offset = 1;
            // Only inner columns get a line at their right edge: for a group spanning columns 0 to
            // 7 these are columns 1 to 6, and the title and bottom rows are skipped in the same
            // way.
            for (int columnIndex = groupCell.ColumnIndex + 1; columnIndex < groupCell.ColumnIndex + groupCell.ColumnSpan - 1; columnIndex++) {
                height = 0;

                for (int rowIndex = groupCell.RowIndex + 1; rowIndex < groupCell.RowIndex + groupCell.RowSpan - 1; rowIndex++) {
                    ParameterCell subCell = groupCell.OwnerTable[rowIndex, columnIndex];
                    // The line breaks at a row whose cell spans several columns or is a frame
                    // cell: the part gathered so far is drawn and the next part starts below that
                    // row. With a value cell spanning two columns in the third inner row, the line
                    // right of the value column covers rows one and two, skips row three and
                    // resumes below it.
                    if (subCell.ColumnSpan != 1 || subCell.Type == CellKind.MultiCell) {
                        graphics.DrawLine(pen, left + this.Columns[columnIndex].MaxWidth + offset, top + offset, left + this.Columns[columnIndex].MaxWidth + offset, top + height + offset);
                        top = top + height + this.Rows[rowIndex].MaxHeight;
                        height = 0;
                    }
                    else {
                        height += this.Rows[rowIndex].MaxHeight;
                    }
                }

                // The outer left line is drawn with the first inner column only, since drawOuter
                // is cleared afterwards; it runs from the current top down to vSpace plus the
                // total height of the inner rows.
                if (drawOuter) {
                    int width = 0;
                    for (int rowIndex = groupCell.RowIndex + 1; rowIndex < groupCell.RowIndex + groupCell.RowSpan - 1; rowIndex++) {
                        width += this.Rows[rowIndex].MaxHeight;
                    }
                    graphics.DrawLine(pen, left + offset, top + offset, left + offset, vSpace + width + offset);
                    drawOuter = false;
                }

                // left moves to this column's right edge, where the rest of the line is drawn and
                // from where the next column is measured.
                left = left + this.Columns[columnIndex].MaxWidth;

                // Rows gathered since the last break are drawn here; a zero remainder draws
                // nothing.
                if (height != 0) {
                    graphics.DrawLine(pen, left + offset, top + offset, left + offset, top + height + offset);
                }

                // top is restored so the next column starts again at the first inner row.
                top = vSpace;
            }
        }

        /// <summary>Malt die horizontalen Border   <param name="groupCell"></param>    <param name="graphics"></param> <param name="pen"></param>  <param name="left"></param> <param name="top"></param>  <param name="width"></param>    <param name="drawOuter"></param></summary>
        private void PaintHorizontalBorders(ParameterCell groupCell, Graphics graphics, Pen pen, int left, int top, int width, bool drawOuter) {
            // As in the vertical pass, the light pen's lines are shifted one pixel.
            int vOffset = 0;
            if (((pen.Brush as SolidBrush).Color.ToArgb() == SystemColors.ControlLightLight.ToArgb()))
                vOffset = 1;
            // One line under each inner row, from the header row down to the last parameter row;
            // the width is the sum of the inner columns and is the same for every row.
            for (int rowIndex = groupCell.RowIndex + 1; rowIndex < groupCell.RowIndex + groupCell.RowSpan - 1; rowIndex++) {
                width = 0;
                for (int columnIndex = groupCell.ColumnIndex + 1; columnIndex < groupCell.ColumnIndex + groupCell.ColumnSpan - 1; columnIndex++) {
                    width += Columns[columnIndex].MaxWidth;
                }

                // The outer top line is drawn once, at the start y before any row height is added.
                if (drawOuter) {
                    graphics.DrawLine(pen, left + vOffset, top + vOffset, left + width + vOffset, top + vOffset);
                    drawOuter = false;
                }

                top = top + Rows[rowIndex].MaxHeight;
                // top is advanced first, so this line lies on the bottom edge of the current row.
                graphics.DrawLine(pen, left + vOffset, top + vOffset, left + width, top + vOffset);
            }
        }
    }
}
