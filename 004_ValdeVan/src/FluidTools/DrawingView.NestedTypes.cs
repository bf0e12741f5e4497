namespace FluidTools
{
    using OS = GalriVia.OS;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Localization;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Layout;
    using FluidTools.Properties;
    using GalriVia;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Win32;
    using Opc.Ua;
    using Opc.Ua.Client;
    using Opc.Ua.Configuration;
    using PluginInterface;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.IO.Compression;
    using System.Messaging;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using TBN48;

    public partial class DrawingView : Form
    {
        /// <summary>
        /// Fixed en-US number format with user overrides off, so formatted numbers do not depend on
        /// the machine's regional settings.
        /// </summary>
        private static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;
        public static bool _fe96_ = false;

        private static int _fe8a_ = 0;
        static object _f114b_ = new object();
        static bool OnlyUndesignated = false;
        static bool OnlyInPartsLists = false;
        static bool FirstPrimary = true;
        static string filter = null;
        static bool FreeInput = true;
        static bool IncludeFluidics = true;
        static bool IncludeElectric = true;
        static bool IncludeUserDefined = true;
        static bool RenumberComponents = true;
        static bool RenumberLines = false;

        /// <summary>
        /// Sorts string-array rows by the column in _fe8a_. The value is a 1-based column index and
        /// its sign gives the direction: 3 compares element 2 ascending, -3 compares element 2
        /// descending, and 0 leaves every pair equal.
        /// </summary>
        public class RowColumnComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                if (_fe8a_ == 0)
                    return 0;

                string[] a = (string[])x;
                string[] b = (string[])y;

                if (_fe8a_ > 0)
                    return (new CaseInsensitiveComparer()).Compare(a[_fe8a_ - 1], b[_fe8a_ - 1]);

                // For a negative _fe8a_ the arguments are swapped, which reverses the order
                // without negating the result.
                return (new CaseInsensitiveComparer()).Compare(b[-_fe8a_ - 1], a[-_fe8a_ - 1]);
            }
        }




        public class Attrib
        {
            private String A;
            private String B;
            public Attrib(String a, String b) { A = a; B = b; }
        }



        public enum EditMode
        {
            NormalMode,
            _ef_,
            _e10_,
            _e11_,
            _e12_,
            _e13_,
            _e14_,
            _e15_,
            _e16_,
            _e17_,
            _e18_,
            _e19_,
            _e1a_,
            _e1b_,
            _e1c_,
            _e1d_,
            _e1e_,
            _e1f_,
            DrawPolyLine,
            DrawRectangle,
            DrawCircle,
            DrawEllipse,
            DrawText,
            _e20_,
            _e21_,
            _e22_,
            _e23_,
            _e24_,
            _e25_,
            _e26_,
            DrawImage,
            _e27_,
            _e28_,
            _e29_,
            _e2a_,
            _e2b_,
            _e2c_,
            _e2d_,
            _e2e_,
            _e2f_,
            _e30_,
            _e31_,
            _e32_,
            _e33_,
            _e34_,
            _e35_,
            _e36_,
            _e37_,
            _e38_,
            _e39_,
            _e3a_,
            _e3b_,
            _e3c_,
            _e3d_,
            // The names other pieces give the mode with no tool.
            Default = NormalMode,
            Disabled = NormalMode,
            SelectArea = NormalMode,
        }
        public enum _fdc1_
        {
            NormalMode,
            _e3e_,
            _e3f_,
            _e40_,
            _e41_,
            _e42_,
            _e43_,
            _e44_,
            _e45_,
            _e46_,
        }
        public enum ViewKind
        {
            _e47_,
            _e48_,
            // the drawing view (_e47_) under the names its callers use (rulers and page list, delete, the open window of a page)
            RenderAlphaEllipseCache = _e47_,
            _f23d5_ = _e47_,
            _cb6_ = _e47_,
        }
        enum _ff46_
        {
            _e49_,
            _e4a_,
            _e4b_,
            _e4c_,
            _e4d_,
            _e4e_,
            None = _e49_,
        };

        /// <summary>
        /// Regions touched by the mouse.
        /// </summary>
        public enum _f10f4_
        {
            None,
            Left,
            Right,
            Top,
            Bottom,
            _e4f_,
            _e50_
        }
        struct ZoomState
        {
            public double zoom;
            public PointD screen_offset;
        }



        public enum SymbolMappingKind
        {
            Parent,
            Secondary,
            _e3_
        }

        /// <summary>
        /// Finds a component registered under str, or under the part after its last dot ("A.B.C"
        /// also tries "C"). Only a candidate whose obj_index entry is greater than c's is accepted,
        /// and the first one found wins. Both c and each candidate must have an obj_index entry.
        /// </summary>
        internal static bool adp(FTComponent c, string str, Dictionary<string, List<FTComponent>> new_glob_obj, Dictionary<FTComponent, int> obj_index, out FTComponent _f44df_)
        {
            _f44df_ = null;
            List<FTComponent> matches;
            // With no dot, LastIndexOf returns -1, so the fallback lookup uses the whole string
            // again.
            if (new_glob_obj.TryGetValue(str, out matches) || new_glob_obj.TryGetValue(str.Substring(str.LastIndexOf(".") + 1), out matches))
            {
                foreach (FTComponent candidate in matches)
                    if (obj_index[candidate] > obj_index[c])
                    {
                        _f44df_ = candidate; return true;
                    }
            }
            return false;
        }

        public class DrawingPanel : Panel
        {
            private const int WM_MOUSEHWHEEL = 0x020E;
            private const int WM_POINTERUPDATE = 0x0245;
            private const int WM_POINTERUP = 0x0247;
            private const int WHEEL_DELTA = 120;

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                // The default handling runs first. The branches below only add panning and pointer
                // forwarding and then override m.Result.
                base.WndProc(ref m);
                try
                {
                    // Messages for a different window handle are ignored. If the handle cannot be
                    // read, processing continues.
                    if (m.HWnd != this.Handle)
                        return;
                }
                catch
                {

                }
                try
                {
                    switch (m.Msg)
                    {

                        // http://support.microsoft.com/kb/74665
                        case WM_MOUSEHWHEEL:
                            {
                                int zDelta = (Int16)OS.Win32Interop.HIWORD(m.WParam);        // distance the wheel was tilted
                                short fwKeys = OS.Win32Interop._f4608_(m.WParam);     // indicates which virtual keys are down
                                int xPos = OS.Win32Interop._f4608_(m.LParam);             // x-coordinate relative to the upper-left corner of the screen
                                int yPos = OS.Win32Interop.HIWORD(m.LParam);             // y-coordinate relative to the upper-left corner of the screen
                                // Only a tilt of at least one full notch (120) pans the view.
                                // Smaller partial deltas are dropped, not accumulated.
                                if (zDelta <= -WHEEL_DELTA || zDelta >= WHEEL_DELTA)
                                {
                                    DrawingView fdx = (DrawingView)this.Parent;
                                    // Mode _e2c_ turns off panning and pointer forwarding.
                                    if (fdx._fdbf_ != EditMode._e2c_)
                                    {
                                        int lineMove = SystemInformation.MouseWheelScrollDelta;
                                        // The shift is scaled by the system wheel setting. With
                                        // zDelta 240 and a scroll delta of 120, that is 240 * 120
                                        // / 120 = 240 units. The current offset is passed negated,
                                        // with the shift added to X only.
                                        fdx._fe60_ = new PointD(-fdx._fe60_.X + zDelta * lineMove / WHEEL_DELTA, -fdx._fe60_.Y);
                                    }
                                }
                                m.Result = new IntPtr(1);                                   // prevent the message going to DefWindowProc
                            }
                            break;

                        case WM_POINTERUPDATE:
                            {
                                int xPos = OS.Win32Interop._f4608_(m.LParam);             // x-coordinate relative to the upper-left corner of the screen
                                int yPos = OS.Win32Interop.HIWORD(m.LParam);             // y-coordinate relative to the upper-left corner of the screen
                                {
                                    DrawingView fdx = (DrawingView)this.Parent;
                                    if (fdx._fdbf_ != EditMode._e2c_)
                                    {
                                        // Pointer coordinates arrive in screen space and are
                                        // converted to DrawPanel client space before being passed
                                        // on as a synthetic left-button move.
                                        Point p = fdx.DrawPanel.PointToClient(new Point(xPos, yPos));
                                        fdx._f1052_(this, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                                        ((DrawingView)(Parent)).ParentWnd._f1aa1_ = true;
                                    }

                                }
                                m.Result = new IntPtr(1);                                   // prevent the message going to DefWindowProc
                            }
                            break;
                        case WM_POINTERUP:
                            {
                                int xPos = OS.Win32Interop._f4608_(m.LParam);             // x-coordinate relative to the upper-left corner of the screen
                                int yPos = OS.Win32Interop.HIWORD(m.LParam);             // y-coordinate relative to the upper-left corner of the screen
                                
                                {
                                    DrawingView fdx = (DrawingView)this.Parent;
                                    if (fdx._fdbf_ != EditMode._e2c_)
                                    {
                                        Point p = fdx.DrawPanel.PointToClient(new Point(xPos, yPos));
                                        // Pointer release is forwarded as a left-button event so
                                        // pen or touch input ends a drag like a mouse would.
                                        fdx._f1073_(this, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                                    }

                                }
                                m.Result = new IntPtr(1);
                            }
                            break;
                    }

                }
                catch
                {

                }




            }
            protected override void OnPaintBackground(PaintEventArgs e)
            {
                // Background painting is suppressed.
            }

            /// <summary>
            /// ParentWnd gets the wheel event first. A true return means it consumed the event and
            /// the default scrolling is skipped. If that call throws, the default handling still
            /// runs.
            /// </summary>
            public void _fe7b_(MouseEventArgs e)
            {
                try
                {
                    if (((DrawingView)Parent).ParentWnd.ZoomChildFormOnMouseWheel(e))
                        return;
                }
                catch
                {

                }
                base.OnMouseWheel(e);
            }

       

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                _fe7b_(e);
            }
        }
        class TableCellTag
        {
            public long tableId;
            public Point cellCenter;
            public TableCellTag(long to, Point loc)
            {
                tableId = to; cellCenter = loc;
            }
        }
        /// <summary>
        /// Orders menu items by text. Items whose text starts with "[" always come after
        /// unbracketed ones. Among items of the same kind, the text up to the first "]" is removed
        /// before comparing, so "[x]Pump" and "[y]Pump" compare on "Pump".
        /// </summary>
        public class MenuItemTextComparer : IComparer<ToolStripItem>
        {
            public int Compare(ToolStripItem x, ToolStripItem y)
            {
                try
                {
                    if (x != null && y != null)
                    {
                        string a = x.Text, b = y.Text;


                        if (a.StartsWith("[") && !b.StartsWith("["))
                        {
                            return 1;
                        }
                        else if (b.StartsWith("[") && !a.StartsWith("["))
                        {
                            return -1;
                        }

                        {
                            // Unbracketed text with no "]" gets IndexOf -1, so Substring(0) keeps
                            // it whole.
                            a = a.Substring(a.IndexOf(']') + 1);
                            b = b.Substring(b.IndexOf(']') + 1);

                            
                        }


                        int result = string.Compare(FTCompare.CreateUniqueLabel(a), FTCompare.CreateUniqueLabel(b));
                        // When the normalized keys are equal, the full original text breaks the
                        // tie so the order stays stable.
                        if (result == 0) return string.Compare(
                            x.Text, y.Text);
                        return result;
                    }
                }
                catch
                {

                }
                // Null items, or a failure while comparing, count as equal.
                return 0;
            }
        }

        /// <summary>
        /// Shorter designations sort first, so "P9" comes before "P10". Only designations of equal
        /// length are compared as strings.
        /// </summary>
        public class DesignationLengthComparer : IComparer<FTComponent>
        {
            public int Compare(FTComponent x, FTComponent y)
            {
                try
                {
                    if (x != null && y != null)
                    {
                        int xd = x.designation.Length;
                        int yd = y.designation.Length;
                        if (xd == yd)
                        {
                            return string.Compare(x.designation, y.designation);
                        }
                        // Lengths are small, so the subtraction cannot overflow.
                        return xd - yd;
                    }
                }
                catch
                {

                }
                return 0;
            }
        }
        /// <summary>
        /// Orders components left to right by origin X. The difference is truncated to int, so
        /// origins less than 1 apart compare as equal.
        /// </summary>
        class OriginXComparer : IComparer<FTComponent>
        {
            public int Compare(FTComponent a, FTComponent b)
            {
                return (int)(a.GraphProps.origin.X - b.GraphProps.origin.X);
            }

        }
    }


    internal class ChromiumWebControl : ValdeVan.FluidTools.Network.IWebControl
    {
        FTHtmlBrowserLib.ChromiumBrowser webBrowser;
        public Control Control
        {
            get
            {
                return webBrowser;
            }
        }

        public event EventHandler<ValdeVan.FluidTools.Network.DocumentCompletedEventArgs> DocumentCompleted;

        /// <summary>
        /// Browser creation errors are swallowed. webBrowser, and with it Control, can then be
        /// null.
        /// </summary>
        public ChromiumWebControl()
        {
            try
            {
                webBrowser = FTHtmlBrowserLib.ChromiumBrowser.CreateBrowserControl();
                if (webBrowser != null)
                {
                    webBrowser.FrameLoadEnd += WebBrowser_FrameLoadEnd;
                    webBrowser.Navigating += WebBrowser_Navigating;
                }
            }
            catch
            {

            }
        }
        string url_;
        /// <summary>
        /// Any navigation to a URL other than the one last passed to Navigate is cancelled. Only
        /// http and https targets are handed to the system browser, and other schemes are dropped.
        /// </summary>
        private void WebBrowser_Navigating(object sender, FTHtmlBrowserLib.NavigatingEventArgs e)
        {
            if (e.URL != url_)
            {
                e.Cancel = true;
                if (e.URL.StartsWith("http"))
                {
                    Process.Start(e.URL);
                }
            }
        }

        private void WebBrowser_FrameLoadEnd(object sender, FTHtmlBrowserLib.FrameLoadEndEventArgs e)
        {
            DocumentCompleted?.Invoke(sender, new ValdeVan.FluidTools.Network.DocumentCompletedEventArgs(e.URL));
        }

        public void Navigate(string url, byte[] postData, string contentType)
        {
            // Recorded before loading so the navigation that Navigate starts itself is not
            // cancelled.
            url_ = url;
            if (postData == null)
            {
                webBrowser.LoadUrl(url);
                return;
            }

            // A non-null postData, even an empty one, makes this a POST with the given content
            // type.
            webBrowser.LoadUrlWithPostData(url, postData, contentType);
        }
    }
}
