using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using GalriVia;

namespace FT_FunctionDiagram
{
    // The names under which the diagram's nodes, lines and the editor window call the members of
    // Dsd (the function diagram). Only names whose meaning is clear from both sides are here.
    partial class Dsd
    {
        /// <summary>The editing mode (GetMode).</summary>
        public static int _f5604_() => GetMode();

        /// <summary>Sets the editing mode (SetMode).</summary>
        public static int _f5602_(int m) => SetMode(m);

        /// <summary>Sets the cursor shown for the mode (SetCursorMode).</summary>
        public static void _f5605_(int value) => SetCursorMode(value);

        /// <summary>The diagram being edited (GetCurrent).</summary>
        public static Dsd _f5607_() => GetCurrent();

        /// <summary>The diagram being edited (the field current).</summary>
        public static Dsd _f55c1_ { get => current; set => current = value; }

        /// <summary>The signal line being drawn (GetSingleLine).</summary>
        public static _c322_ _f55ee_() => GetSingleLine();

        /// <summary>Sets the signal line being drawn (SetSingleLine).</summary>
        public static void _f55ef_(_c322_ line, bool append = true) => SetSingleLine(line, append);

        /// <summary>Converts diagram coordinates to step coordinates (ToStepCoordinates).</summary>
        public void _f5608_(double x, double y, ref double stepX, ref double stepY) => ToStepCoordinates(x, y, ref stepX, ref stepY);

        /// <summary>Converts step coordinates to diagram coordinates (FromStepCoordinates).</summary>
        public void _f5609_(double stepX, double stepY, ref double x, ref double y) => FromStepCoordinates(stepX, stepY, ref x, ref y);

        /// <summary>A length in mm or inch in pixels (ToPixels).</summary>
        public static int _f561d_(double len_mm_or_inch, bool is_mm) => ToPixels(len_mm_or_inch, is_mm);

        /// <summary>The diagram as XML (ToXml).</summary>
        public XElement _f560b_() => ToXml();

        /// <summary>Shows a message (ShowMessage).</summary>
        public static void _f556f_(string msg) => ShowMessage(msg);

        /// <summary>Records the diagram after a change as an undo step (SaveUndoCopy).</summary>
        public static void _f5617_() => SaveUndoCopy();

        /// <summary>An undo step is there (CanUndo).</summary>
        public static bool _f5618_() => CanUndo();

        /// <summary>A redo step is there (CanRedo).</summary>
        public static bool _f5619_() => CanRedo();

        /// <summary>Opens the help (the field openHelp).</summary>
        public static FunctionDiagramGUI.OpenHelp _f55c7_ { get => openHelp; set => openHelp = value; }

        /// <summary>Stay in the editing mode after an insertion (the field stayInEditMode).</summary>
        public static bool _f55c8_ { get => stayInEditMode; set => stayInEditMode = value; }

        /// <summary>The default text font (DefaultFont).</summary>
        public static Font _f339e_ { get => DefaultFont; set => DefaultFont = value; }

        /// <summary>The default text colour (DefaultFontColor).</summary>
        public static Color _f55b1_ { get => DefaultFontColor; set => DefaultFontColor = value; }

        /// <summary>The default horizontal text alignment (DefaultHorizontalAlignment).</summary>
        public static HorizontalAlignment _f55b3_ { get => DefaultHorizontalAlignment; set => DefaultHorizontalAlignment = value; }

        /// <summary>The default vertical text alignment (DefaultVerticalAlignment).</summary>
        public static VerticalAlignment _f55b4_ { get => DefaultVerticalAlignment; set => DefaultVerticalAlignment = value; }

        /// <summary>This diagram's text font (currentFont).</summary>
        public Font _f55b6_ { get => currentFont; set => currentFont = value; }

        /// <summary>This diagram's text colour (currentFontColor).</summary>
        public Color _f55b7_ { get => currentFontColor; set => currentFontColor = value; }

        /// <summary>This diagram's horizontal text alignment (currentHorizontalAlignment).</summary>
        public HorizontalAlignment _f55b9_ { get => currentHorizontalAlignment; set => currentHorizontalAlignment = value; }

        /// <summary>This diagram's vertical text alignment (currentVerticalAlignment).</summary>
        public VerticalAlignment _f55ba_ { get => currentVerticalAlignment; set => currentVerticalAlignment = value; }

        /// <summary>The number of rows (GetNumOfRows).</summary>
        public int _f55eb_() => GetNumOfRows();

        /// <summary>The selected row (GetSelectedRow).</summary>
        public DsdRow _f55ea_() => GetSelectedRow();
    }
}
