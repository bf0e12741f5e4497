using System.Drawing;
using CompCtrls;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// The junction style picker of the TriConStylePage under the names the page sets: the four
    /// line directions of the junction (keypad digits of FTConnector.GetLineDirection: 4 west =
    /// diagonal, 6 east = diagonalReverse, 8 north = pipeline, 2 south = undefined), the change
    /// callback and the preview image.
    /// </summary>
    public class TriConStyleControl : JunctionStyleControl
    {
        public bool diagonal { get { return west; } set { west = value; } }
        public bool diagonalReverse { get { return east; } set { east = value; } }
        public bool pipeline { get { return north; } set { north = value; } }
        public bool undefined { get { return south; } set { south = value; } }
        public CallBackDelegate _callBackDelegate { get { return callBack; } set { callBack = value; } }

        /// <summary>Labels and channels are shown for electric connectors only; this picker has neither.</summary>
        public bool _show_label = true;
        public bool _show_channel = true;
        public bool _changesNotNeeded;

        public Bitmap GetImageForDialog() { return GetSelectedBitmap(); }
    }
}
