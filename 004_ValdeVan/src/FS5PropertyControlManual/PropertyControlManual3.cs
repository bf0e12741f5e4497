#pragma warning disable 1591
using HeaderNames = FS5PropertyControlManual.ColumnLabels;
using PropertyCell = FS5PropertyControlManual.ParameterCell;

namespace FS5PropertyControlManual {
    
    /// <summary>
    /// Represents a class which stores all additional information about the attributes of an
    /// existing table.
    /// </summary>
    internal class TableAttributeInfo {

        #region Fields

        private int heightMax;

        private int heightMin;

        private int descriptionMax;

        private int descriptionMin;

        private int valueMin;

        private int valueMax;

        private int minMaxMax;

        private int minMaxMin;

        private int unitMin;

        private int unitMax;

        private int showMax;

        private int showMin;

        private int buttonMax;

        private int buttonMin;

        #endregion

        #region Properties

        public int MinMaxMax { get => minMaxMax; set => minMaxMax = value; }

        public int MinMaxMin { get => minMaxMin; set => minMaxMin = value; }

        public int ValueMax { get => valueMax; set => valueMax = value; }

        public int UnitMin { get => unitMin; set => unitMin = value; }

        public int UnitMax { get => unitMax; set => unitMax = value; }

        public int ShowMin { get => showMin; set => showMin = value; }

        public int ShowMax { get => showMax; set => showMax = value; }

        public int ButtonMin { get => buttonMin; set => buttonMin = value; }

        public int ButtonMax { get => buttonMax; set => buttonMax = value; }

        public int ValueMin { get => valueMin; set => valueMin = value; }

        public int DescriptionMax { get => descriptionMax; set => descriptionMax = value; }

        public int DescriptionMin { get => descriptionMin; set => descriptionMin = value; }

        public int HeightMax { get => heightMax; set => heightMax = value; }

        public int HeightMin { get => heightMin; set => heightMin = value; }

        // The names the table builder uses for these bounds.
        public int _f83d_ => ValueMin;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new table property object container that reads data from the specified XML
        /// attribute collection.
        /// </summary>
        /// <param name="attCol">An XML attribute collection.</param>
        public TableAttributeInfo(System.Xml.XmlAttributeCollection attCol) {
            // -1 marks a bound that no attribute has supplied. IsEmpty compares every field
            // against this value, so any new field must be given the same initial value here and
            // be checked there too.
            heightMax = heightMin = descriptionMax = descriptionMin = valueMin = valueMax = minMaxMax = minMaxMin = unitMin = unitMax = showMax = showMin = buttonMax = buttonMin = -1;

            // A null collection leaves every bound at -1, so the object reports itself as empty.
            if (attCol == null) return;

            foreach (System.Xml.XmlAttribute att in attCol) {
                // Names must match exactly, including case. Unknown attributes are ignored, and if
                // a name appears more than once, the last occurrence wins.
                switch (att.Name) {
                case "height-min":
                    // int.TryParse writes 0 into the field when the text is not a valid integer,
                    // so a malformed single-bound attribute replaces the -1 "unset" marker with 0,
                    // and IsEmpty then reports false.
                    int.TryParse(att.Value, out heightMin);
                    break;
                case "height-max":
                    int.TryParse(att.Value, out heightMax);
                    break;
                case "description-max":
                    int.TryParse(att.Value, out descriptionMax);
                    break;
                case "description-min":
                    int.TryParse(att.Value, out descriptionMin);
                    break;
                case "value-min":
                    int.TryParse(att.Value, out valueMin);
                    break;
                case "value-max":
                    int.TryParse(att.Value, out valueMax);
                    break;
                case "min-max-max":
                    int.TryParse(att.Value, out minMaxMax);
                    break;
                case "min-max-min":
                    int.TryParse(att.Value, out minMaxMin);
                    break;
                case "unit-min":
                    int.TryParse(att.Value, out unitMin);
                    break;
                case "unit-max":
                    int.TryParse(att.Value, out unitMax);
                    break;
                case "show-max":
                    int.TryParse(att.Value, out showMax);
                    break;
                case "show-min":
                    int.TryParse(att.Value, out showMin);
                    break;
                case "button-max":
                    int.TryParse(att.Value, out buttonMax);
                    break;
                case "button-min":
                    int.TryParse(att.Value, out buttonMin);
                    break;
                case "value-width":
                    // The paired "-width" forms set both bounds to the same number, for example
                    // value-width="80" gives valueMin = valueMax = 80. If parsing fails, the break
                    // leaves both bounds as they were, unlike the single-bound cases. Attributes
                    // are applied in document order, so a later value-min or value-max overrides
                    // one side of an earlier value-width, and a later value-width overrides both.
                    if (!int.TryParse(att.Value, out int width)) break;
                    valueMin = valueMax = width;
                    break;
                case "unit-width":
                    if (!int.TryParse(att.Value, out width)) break;
                    unitMin = unitMax = width;
                    break;
                case "description-max-width":
                    if (!int.TryParse(att.Value, out width)) break;
                    descriptionMin = descriptionMax = width;
                    break;
                case "min-max-width":
                    if (!int.TryParse(att.Value, out width)) break;
                    minMaxMax = minMaxMin = width;
                    break;
                // Same effect as the other "-width" cases: both button bounds change only when the
                // value parses.
                case "button-max-width":
                    if (int.TryParse(att.Value, out width)) {
                        buttonMin = buttonMax = width;
                    }
                    break;
                }
            }

        }

        #endregion


        public bool IsEmpty() {
            // Returns false as soon as any of the fourteen bounds differs from -1, including a
            // bound set to 0 by a failed parse.
            if (heightMax != -1) return false;
            if (heightMin != -1) return false;
            if (descriptionMax != -1) return false;
            if (descriptionMin != -1) return false;
            if (valueMin != -1) return false;
            if (valueMax != -1) return false;
            if (minMaxMax != -1) return false;
            if (minMaxMin != -1) return false;
            if (unitMin != -1) return false;
            if (unitMax != -1) return false;
            if (showMax != -1) return false;
            if (showMin != -1) return false;
            if (buttonMax != -1) return false;
            if (buttonMin != -1) return false;
            return true;
        }
    }

    /// <summary>
    /// Represents a property object container which stores all relevant column data of an already
    /// existing table.
    /// </summary>
    public class ColumnLabels {

        #region Fields

        private string description;

        private string value;

        private string minMax;

        private string unit;

        private string show;

        private string button;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the description column label.
        /// </summary>
        public string Description { get => description; set => description = value; }

        /// <summary>
        /// Gets or sets the value column label.
        /// </summary>
        public string Value { get => value; set => this.value = value; }

        /// <summary>
        /// Gets or sets the min/max column label.
        /// </summary>
        public string MinMax { get => minMax; set => minMax = value; }

        /// <summary>
        /// Gets or sets the unit column label.
        /// </summary>
        public string Unit { get => unit; set => unit = value; }

        /// <summary>
        /// Gets or sets the shown/hide column label.
        /// </summary>
        public string Show { get => show; set => show = value; }

        /// <summary>
        /// Gets or sets the button column label.
        /// </summary>
        public string Button { get => button; set => button = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new column label property object container that stores the specified XML
        /// attribute objects.
        /// </summary>
        /// <param name="description">The attribute containing the description value.</param>
        /// <param name="value">The attribute containing the value.</param>
        /// <param name="minMax">The attribute containing the min/max value.</param>
        /// <param name="unit">The attribute containing the unit value.</param>
        /// <param name="show">The attribute containing the shown/hide value.</param>
        /// <param name="button">The attribute containing the button value.</param>
        public ColumnLabels(System.Xml.XmlAttribute description, System.Xml.XmlAttribute value, System.Xml.XmlAttribute minMax, System.Xml.XmlAttribute unit, System.Xml.XmlAttribute show, System.Xml.XmlAttribute button) : this() {
            // The chained parameterless constructor has already filled in the default captions, so
            // a null attribute keeps its default caption instead of leaving the label null.
            if (description != null) this.description = description.Value;
            if (value != null) this.value = value.Value;
            if (minMax != null) this.minMax = minMax.Value;
            if (unit != null) this.unit = unit.Value;
            if (show != null) this.show = show.Value;
            if (button != null) this.button = button.Value;
        }

        /// <summary>
        /// Creates a new column label property object container that stores the specified strings.
        /// </summary>
        /// <param name="description">The description string value.</param>
        /// <param name="value">The value string value.</param>
        /// <param name="minMax">The min/max string value.</param>
        /// <param name="unit">The unit string value.</param>
        /// <param name="show">The shown/hide string value.</param>
        /// <param name="button">The button string value.</param>
        public ColumnLabels(string description, string value, string minMax, string unit, string show, string button) {
            // This overload does not chain to the defaults, so a null argument is stored as a null
            // label.
            this.description = description;
            this.value = value;
            this.minMax = minMax;
            this.unit = unit;
            this.show = show;
            this.button = button;
        }

        /// <summary>
        /// Creates a new column label property object container that stores default strings.
        /// </summary>
        public ColumnLabels() {
            // Default German captions, used when no caption is configured.
            description = "Beschreibung";
            value = "Wert";
            minMax = "Min/Max";
            unit = "Einheit";
            show = "Anzeigen";
            button = "Button";
        }

        #endregion

    }

    /// <summary>
    /// Holds one row's index, its offset and the cells that belong to it.
    /// </summary>
    internal class RowInfo {

        #region Fields

        private int rowIndex;

        private int offset;

        internal System.Collections.Generic.List<PropertyCell> Cells;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the row index of the property.
        /// </summary>
        public int RowIndex { get => rowIndex; set => rowIndex = value; }

        /// <summary>
        /// Gets or sets the offset relative to other rows.
        /// </summary>
        public int Offset { get => offset; set => offset = value; }

        /// <summary>
        /// The row's height (the offset of the next row) under the name the table's measuring uses.
        /// </summary>
        public int MaxHeight { get => offset; set => offset = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new row property object container that represents a property description.
        /// </summary>
        /// <param name="index">The row index of the property description.</param>
        public RowInfo(int index) {
            rowIndex = index;
            // The cell list always starts empty and is never null after construction. Callers add
            // cells to it directly.
            Cells = new System.Collections.Generic.List<PropertyCell>();
            // A new row starts with no offset relative to the other rows.
            offset = 0;
        }

        #endregion
    }

    /// <summary>
    /// Column counterpart of RowInfo, holding the column index, offset and cell list.
    /// </summary>
    internal class ColumnInfo {

        #region Fields

        private int columnIndex;

        private int offset;

        internal System.Collections.Generic.List<PropertyCell> Cells;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the column index of the property.
        /// </summary>
        public int ColumnIndex { get => columnIndex; set => columnIndex = value; }

        /// <summary>
        /// Gets or sets the offset relative to other columns.
        /// </summary>
        public int Offset { get => offset; set => offset = value; }

        /// <summary>
        /// The column's width (the offset of the next column) under the name the table's measuring uses.
        /// </summary>
        public int MaxWidth { get => offset; set => offset = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new column property object container that represents a property description.
        /// </summary>
        /// <param name="index">The column index of the property description.</param>
        public ColumnInfo(int index) {
            columnIndex = index;
            // The cell list always starts empty and is never null after construction.
            Cells = new System.Collections.Generic.List<PropertyCell>();
            // A new column starts with no offset relative to the other columns.
            offset = 0;
        }

        #endregion

    }
}
