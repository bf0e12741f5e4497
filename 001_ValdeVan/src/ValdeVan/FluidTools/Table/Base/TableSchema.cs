/*
 * Holds the settings that control how a table is drawn and exported: drawing layer, scaling,
 * displacement, anchoring, rotation, paging and spacing factors. Several setters repair
 * out-of-range values, so every property read back is already usable without further checks.
 * Instances are duplicated through a protected copy constructor behind CreateCopy and compared
 * with IsEqualTo, which tolerates small floating-point differences. The static Default instance
 * holds the values set by the public constructor.
 */
using System;


namespace ValdeVan.FluidTools.Table.Base
{
    public class TableDisplayProperties
    {
        private int _storageLayer;
        private int _additionalCellSpacerPixels;
        private double _fontSizeFactor;
        private double _additionalLineSpaceFactor;
        private double _additionalCellSpaceFactor;

        public int DrawingLayer
        {
            // Both private fields and the range rules live in the setters, so every write path,
            // including both constructors, passes through the same checks.
            get => _storageLayer;
            // Out-of-range values are not clamped but reset to 1, the constructor's default. For
            // example, 300 and -5 both become 1, while 0 and 255 are kept.
            set => _storageLayer = value < 0 || value > 0xff ? 1 : value;
        }

        public bool AutomaticAdaptionForSVGExport { get; set; }
        public bool AddLinkingToExportedSVGImages { get; set; }

        public double ScaleX { get; set; }

        public double ScaleY { get; set; }

        public double DisplacementX { get; set; }

        public int AdditionalCellSpacerPixels
        {
            get => _additionalCellSpacerPixels;
            // Negative values become 0. For example, -3 is stored as 0 and 4 stays 4.
            set => _additionalCellSpacerPixels = value > 0 ? value : 0;
        }

        public double BaselineShift { get; set; }

        public bool AnchorRight { get; set; }

        public bool AnchorBottom { get; set; }

        public double Rotation { get; set; }

        /// <summary>
        /// Rows shown of the table; 0 shows all.
        /// </summary>
        public int NumberOfRows { get; set; }

        /// <summary>
        /// Row height used when the table is exported; 0 keeps the rows' own heights.
        /// </summary>
        public double RowHeigthForExport { get; set; }



        /// <summary>
        /// NumberOfRows is the number of lines a page of the table takes.
        /// </summary>
        public int NumberOfLinesPerPage { get { return NumberOfRows; } set { NumberOfRows = value; } }

        /// <summary>
        /// Header rows repeated at the top of each exported part of a split table.
        /// </summary>
        public int RepeatRows { get; set; }

        public int PageNumberOffset { get; set; }

        public double FontSizeFactor
        {
            get => _fontSizeFactor;
            // Clamped to the range 0.01 to 10, so the factor can never reach zero or go negative.
            // For example, 0 becomes 0.01, 2.5 is kept and 12 becomes 10.
            set =>
                        _fontSizeFactor = value <= 0.010000 ? 0.010000 : value <= 10 ? value : 10;
        }

        public double AdditionalLineSpaceFactor
        {
            get => _additionalLineSpaceFactor;
            // Clamped to the range 0 to 10. For example, -1 becomes 0 and 15 becomes 10; the cell
            // space factor below follows the same rule.
            set => _additionalLineSpaceFactor = value <= 0 ? 0 : value <= 10 ? value : 10;
        }

        public double AdditionalCellSpaceFactor
        {
            get => _additionalCellSpaceFactor;
            set => _additionalCellSpaceFactor = value <= 0 ? 0 : value <= 10 ? value : 10;
        }

        /// <summary>Constructor.</summary>
        public TableDisplayProperties()
        {
            // These assignments go through the property setters, so the clamping rules apply to
            // them as well. Properties not assigned here keep their type defaults: the anchors and
            // SVG flags are false, and NumberOfRows, RepeatRows, RowHeigthForExport and Rotation
            // are 0.
            DrawingLayer = 1;
            ScaleX = ScaleY = 1.000000;
            DisplacementX = BaselineShift = 0;
            AdditionalCellSpacerPixels = 0;
            PageNumberOffset = 0;
            AdditionalLineSpaceFactor = AdditionalCellSpaceFactor = 0;
            FontSizeFactor = 1;
            BaselineShift = 0;
        }

        /// <summary>
        /// Copying through the setters leaves the values unchanged, because the source's values
        /// have already passed the same range checks.
        /// </summary>
        protected TableDisplayProperties(TableDisplayProperties copy)
        {
            DrawingLayer = copy.DrawingLayer;
            AutomaticAdaptionForSVGExport = copy.AutomaticAdaptionForSVGExport;
            AddLinkingToExportedSVGImages = copy.AddLinkingToExportedSVGImages;
            ScaleX = copy.ScaleX;
            ScaleY = copy.ScaleY;
            DisplacementX = copy.DisplacementX;
            AdditionalCellSpacerPixels = copy.AdditionalCellSpacerPixels;
            PageNumberOffset = copy.PageNumberOffset;
            AdditionalLineSpaceFactor = copy.AdditionalLineSpaceFactor;
            AdditionalCellSpaceFactor = copy.AdditionalCellSpaceFactor;
            FontSizeFactor = copy.FontSizeFactor;
            BaselineShift = copy.BaselineShift;
            AnchorRight = copy.AnchorRight;
            AnchorBottom = copy.AnchorBottom;
            Rotation = copy.Rotation;
            NumberOfRows = copy.NumberOfRows;
            RowHeigthForExport = copy.RowHeigthForExport;
            RepeatRows = copy.RepeatRows;
        }

        public TableDisplayProperties CreateCopy()
        {
            // Every property holds a value type, so the copy shares no state with the source.
            return new TableDisplayProperties(this);
        }

        /// <summary>Returns true iff instance is equal to "other".</summary>
        /// <param name="other">other instance</param>
        public bool IsEqualTo(TableDisplayProperties other)
        {
            // Doubles are compared with a tolerance of 0.001, while integers and booleans must
            // match exactly. Any exception makes the result false.
            try
            {
                if (other == null) return false;
                if (ReferenceEquals(this, other)) return true;

                if (DrawingLayer != other.DrawingLayer) return false;
                if (AutomaticAdaptionForSVGExport != other.AutomaticAdaptionForSVGExport) return false;
                if (AddLinkingToExportedSVGImages != other.AddLinkingToExportedSVGImages) return false;
                if (Math.Abs(ScaleX - other.ScaleX) > 0.001) return false;
                if (Math.Abs(ScaleY - other.ScaleY) > 0.001) return false;
                if (Math.Abs(DisplacementX - other.DisplacementX) > 0.001) return false;
                if (AdditionalCellSpacerPixels != other.AdditionalCellSpacerPixels) return false;
                if (PageNumberOffset != other.PageNumberOffset) return false;
                if (Math.Abs(AdditionalLineSpaceFactor - other.AdditionalLineSpaceFactor) > 0.001) return false;
                if (Math.Abs(AdditionalCellSpaceFactor - other.AdditionalCellSpaceFactor) > 0.001) return false;
                if (Math.Abs(FontSizeFactor - other.FontSizeFactor) > 0.001) return false;
                if (Math.Abs(BaselineShift - other.BaselineShift) > 0.001) return false;
                if (AnchorRight != other.AnchorRight || AnchorBottom != other.AnchorBottom) return false;
                if (Math.Abs(Rotation - other.Rotation) > 0.001) return false;
                // NumberOfLinesPerPage is not compared separately, because it reads and writes
                // NumberOfRows.
                if (NumberOfRows != other.NumberOfRows || RepeatRows != other.RepeatRows) return false;
                if (Math.Abs(RowHeigthForExport - other.RowHeigthForExport) > 0.001) return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>Default table schema.</summary>
        public static readonly TableDisplayProperties Default = new TableDisplayProperties();
    }
}
