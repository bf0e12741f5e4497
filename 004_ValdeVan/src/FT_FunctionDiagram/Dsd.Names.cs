using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using GalriVia;

namespace FT_FunctionDiagram
{
    // The names under which the diagram's nodes, lines and the editor window call the members of
    // Dsd (the function diagram), and the names the texts, signals and rows call it by.
    partial class Dsd
    {

















        /// <summary>The default text font (DefaultFont).</summary>
        public static Font default_font { get => DefaultFont; set => DefaultFont = value; }












        /// <summary>The diagram from the tokens of the older file format (FromTokens).</summary>
        public static Dsd _f5615_(string[] tokens) => FromTokens(tokens);



        /// <summary>The colour of marked objects; translucent, so that what lies under a mark stays visible.</summary>
        public static Color _f5576_ = Color.FromArgb(MARKER_FILL_ALPHA, SystemColors.Highlight);


        // The defaults of new diagrams.

        // This diagram's settings.
        public int _f55c9_() => GetMaxSteps();
        public double _f55cc_() => GetStepWidth();
        public void _f55cd_(double w) => SetStepWidth(w);
        public int _f55cf_() => GetNumOfDescriptionColumns();
        public void _f55d0_(int n) => SetNumOfDescriptionColumns(n);
        public double _f55d1_() => GetDescriptionWidth();
        public void _f55f0_() => UpdateFromRows();

        // The names under which the texts, signals and rows call the diagram.
        public static void SetCursor(int mode) => SetCursorMode(mode);
        public static void SetCursorId(int mode) => SetCursorMode(mode);
        public static int GetCursor() => GetCursorMode();
        public static int GetDrawId() => GetMode();
        public static DsdSignalLine GetActiveSignalLine() => GetSingleLine();
        public static void SetActiveSignalLine(DsdSignalLine line, bool append) => SetSingleLine(line, append);
        /// <summary>Records a change as an undo step (SaveUndoCopy), as every edit of the diagram ends.</summary>
        public static void RefreshView() => SaveUndoCopy();
        public static void UpdateView2() => SaveUndoCopy();
        public static Color MarkColor => _f5576_;
        public static Color MarkedColor => _f5576_;
        /// <summary>The font of the small labels of the signal symbols.</summary>
        public static Font TextFont => DescriptionFont;
        public static Color DefaultTextColor => DefaultFontColor;
        public static HorizontalAlignment DefaultHAlign => DefaultHorizontalAlignment;
        public static VerticalAlignment DefaultVAlign => DefaultVerticalAlignment;
        public static bool DefaultNegate => DefaultTextWrap;
        /// <summary>What the text dialog needs of the editor: its help.</summary>
        public static FunctionDiagramGUI.OpenHelp DialogSettings => openHelp;

        // The format the format brush (mode 16) transfers onto texts.
        public Font FormatFont => currentFont;
        public Color FormatColor => currentFontColor;
        public bool FormatFrame => currentFormatTexts;
        public HorizontalAlignment FormatHAlign => currentHorizontalAlignment;
        public VerticalAlignment FormatVAlign => currentVerticalAlignment;
        public bool FormatNegate => currentTextWrap;

        public int GetColumnCount() => GetNumOfDescriptionColumns();
        public int GetNumberOfTextBoxes() => GetNumOfDescriptionColumns();
        public int GetRowCount() => GetNumOfRows();
        public double DeltaY() => GetRowHeight();
        public int GetRowIndex(double y) => GetRowAt(y);
        public double GetDiagramWidth() => GetTimelineWidth();
        /// <summary>The width of the description part (SetDescriptionWidth).</summary>
        public void SetDiagramWidth(double w) => SetDescriptionWidth(w);
        public void UpdateLayout() => UpdateFromRows();
        public void OnRowsChanged() => UpdateFromRows();
        /// <summary>Removes what lies inside the row at y and moves what lies below it up (DeleteObjectsInRow).</summary>
        public void ShiftRows(double y, double deltaY) => DeleteObjectsInRow(y, deltaY);
        public void XYAbs2Rel(double x, double y, ref double stepX, ref double stepY) => ToStepCoordinates(x, y, ref stepX, ref stepY);
        public void XYRel2Abs(double stepX, double stepY, ref double x, ref double y) => FromStepCoordinates(stepX, stepY, ref x, ref y);

        /// <summary>
        /// The row whose description cells a new or changed row takes its cell widths from: the last row whose
        /// cells are all laid out (one cell with a width for every description column); null when there is none.
        /// </summary>
        public DsdRow GetLastRow()
        {
            int n = GetNumOfDescriptionColumns();
            for (int i = GetNumOfRows() - 1; i >= 0; i--)
            {
                DsdDescriptionColumn column = GetRow(i)?.GetDescriptionColumn();
                bool laidOut = column != null && n > 0;
                for (int k = 0; laidOut && k < n; k++)
                {
                    laidOut = column.GetTextBox(k) != null && column.GetTextBox(k).GetWidth() > 0;
                }
                if (laidOut)
                {
                    return GetRow(i);
                }
            }
            return null;
        }
    }
}
