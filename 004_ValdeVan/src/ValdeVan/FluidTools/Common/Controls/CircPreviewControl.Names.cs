using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Common.Controls
{
    // The preview's properties under the names the drawing frame editor and its preview form use.
    public partial class CircPreviewControl
    {
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap BackgroundBitmap { get { return CircPreviewBitmap; } set { CircPreviewBitmap = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Padding ImageMargin { get { return CircPreviewMargin; } set { CircPreviewMargin = value; } }

        /// <summary>
        /// Column splitter positions (the column division tab stops).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[] UserColumnSplitters { get { return HorizontalPageSettings; } set { HorizontalPageSettings = value; } }

        /// <summary>
        /// Labels of the columns between the column splitters.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] NumUserVerticalSplitters { get { return HorizontalPageTexts; } set { HorizontalPageTexts = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[] UserRowSplitters { get { return VerticalPageSettings; } set { VerticalPageSettings = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] NumUserHorizontalSplitters { get { return VerticalPageTexts; } set { VerticalPageTexts = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowDistances { get { return ShowDimensions; } set { ShowDimensions = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowSplitters { get { return ShowPageSplitters; } set { ShowPageSplitters = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserHorizDistances { get { return CircPreviewDimWidthText; } set { CircPreviewDimWidthText = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserVertDistances { get { return CircPreviewDimHeightText; } set { CircPreviewDimHeightText = value; } }

        /// <summary>
        /// The image is fitted to the window, keeping its aspect ratio.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool KeepAspectRatio { get { return AutoFit; } set { AutoFit = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap CircuitBitmap { get { return CircPreviewBitmap; } set { CircPreviewBitmap = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Padding PreviewMargin { get { return CircPreviewMargin; } set { CircPreviewMargin = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[] ColumnSplitters { get { return HorizontalPageSettings; } set { HorizontalPageSettings = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] ColumnTexts { get { return HorizontalPageTexts; } set { HorizontalPageTexts = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[] RowSplitters { get { return VerticalPageSettings; } set { VerticalPageSettings = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] RowTexts { get { return VerticalPageTexts; } set { VerticalPageTexts = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PageSplittersShown { get { return ShowPageSplitters; } set { ShowPageSplitters = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DimensionWidthText { get { return CircPreviewDimWidthText; } set { CircPreviewDimWidthText = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DimensionHeightText { get { return CircPreviewDimHeightText; } set { CircPreviewDimHeightText = value; } }
    }
}
