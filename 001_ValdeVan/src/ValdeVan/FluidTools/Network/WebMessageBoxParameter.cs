/*
 * Input for WebMessageBox: a blank text leaves out its part of the dialog, a null browser control
 * selects the default one, and Uri is required.
 */
using System;
using System.Drawing;


namespace ValdeVan.FluidTools.Network
{
    public class WebMessageBoxParameter
    {
        public IWebControl WebBrowserControl { get; set; }
        public Uri Uri { get; set; }

        public string DialogTitle { get; set; }

        public Icon Icon { get; set; }
        public string TextAbove { get; set; }
        public string ActivityIndicatorText { get; set; }
        public string OkButtonText { get; set; }
        public string CancelButtonText { get; set; }
    }
}
