using GalriVia;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    // The drawing frame's parts under the names the frame editor and its pages use.
    public partial class FTDrawingFrame
    {
        /// <summary>Sheet size and orientation.</summary>
        public FTDrawingSize DrawingSize => FormatSize;
        public FTDrawingSize RectangleLine => FormatSize;
        public FTDrawingSize PaperDimensions => FormatSize;
        public FTDrawingSize PaperFormat => FormatSize;
        public FTDrawingSize PaperSize => FormatSize;

        /// <summary>Row division (the letters at the left and right edges).</summary>
        public FTPageDivision DividerInfoRows => RowPageDivision;
        public FTPageDivision RowDividers => RowPageDivision;
        public FTPageDivision ROWItemline => RowPageDivision;

        /// <summary>Column division (the numbers at the top and bottom edges).</summary>
        public FTPageDivision DividerInfoColumns => ColumnPageDivision;
        public FTPageDivision ColumnDividers => ColumnPageDivision;
        public FTPageDivision COLItemline => ColumnPageDivision;

        /// <summary>Title block with its place on the sheet (HAlign, VAlign).</summary>
        public FTTitleBlock TitleBlockLocation => TitleBlock;

        /// <summary>Sheet width and height in pixels, considering the orientation.</summary>
        public double PageWidth => FormatSize.IsLandscape ? FormatSize.HeightPX : FormatSize.WidthPX;
        public double PageHeight => FormatSize.IsLandscape ? FormatSize.WidthPX : FormatSize.HeightPX;

        /// <summary>Size in pixels of the frame's preview image (the sheet).</summary>
        public double ImageWidth => PageWidth;
        public double ImageHeight => PageHeight;

        /// <summary>Labels of the given number of columns.</summary>
        public string[] GetNumberOfColumnDivisions(int count) { return GetColumnDescriptions(count); }

        /// <summary>Labels of the given number of rows.</summary>
        public string[] GetNumberOfRowDivisions(int count) { return GetRowDescriptions(count); }
    }

    public partial class FTDrawingSize
    {
        /// <summary>Stored width and height, before the orientation is applied.</summary>
        public double BaseWidth => Width;
        public double BaseHeight => Height;

        public bool CanShowFoldingMarks => FoldingMarksAvailable;
        public bool SupportsFoldingMarks => FoldingMarksAvailable;

        /// <summary>Sets one of the standard paper sizes.</summary>
        public void SetStandardSize(double width, double height, FTUnitLength unit) { SetSize(width, height, unit); }

        public void SetBasicSize(double width, double height, FTUnitLength unit) { SetSize(width, height, unit); }
    }

    public partial class FTPageDivision
    {
        /// <summary>
        /// Converts the division size to another unit. FillWithDefaultNumber drops the tab stops,
        /// so they are laid out again evenly for the fixed number of divisions.
        /// </summary>
        public void ConvertDimensionToNewUnit(FTUnitLength newUnit, bool roundNewValues, FTColumnProps.ModifyFixedTabstops modifyTabStops)
        {
            ConvertDimensionToNewUnit(newUnit, roundNewValues, 2);
            if (modifyTabStops == FTColumnProps.ModifyFixedTabstops.FillWithDefaultNumber)
                TabStops = null;
        }
    }

    public static class FTColumnProps
    {
        /// <summary>What happens to the tab stops of a page division when its unit changes.</summary>
        public enum ModifyFixedTabstops
        {
            FillWithDefaultNumber,
        }
    }
}
