using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalriVia
{
    /// <summary>
    /// Internal RichTextBox class used in the span management and rendering
    /// </summary>
    internal class SpanRichTextBox : TransparentRichTextBox
    {
        #region Fields

        /// <summary>
        /// Current height of the text
        /// </summary>
        public int textHeight;
        public int newTextHeight;

        /// <summary>
        /// Paint message after which the frames are drawn
        /// </summary>
        private const int WM_PAINT = 15;

        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONDBLCLK = 0x203;

        /// <summary>
        /// Sets or gets a value whether to draw borders to the control's frame
        /// </summary>
        public bool DrawRectangles
        {
            set { drawRectangles = value; }
            get { return drawRectangles; }
        }
        private bool drawRectangles = false;

        #endregion

        #region Наименования структур

        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        private struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        };

        private struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public SpanRichTextBox.RECT rc;
            public SpanRichTextBox.RECT rcPage;
            public SpanRichTextBox.CHARRANGE chrg;
        }
        #endregion

        #region Константы

        const int WM_USER = 0x0400;

        /// <summary>
        /// Message that formats a range of text for a device
        /// </summary>
        const int EM_FORMATRANGE = 0x0400 + 57;

        const int LeftMargin = 1;
        const int RightMargin = -2;

        /// <summary>
        /// Additional space below the formatted area
        /// </summary>
        const int BottomMargin = 20;
        #endregion

        #region DLLImports

        /// <summary>
        /// Hides the caret of a window
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// Sends a message to a window
        /// </summary>
        /// <param name="hWnd">
        /// System handle of the processed window
        /// </param>
        /// <param name="msg">
        /// Message to send
        /// </param>
        /// <param name="wParam">
        /// First message parameter
        /// </param>
        /// <param name="lParam">
        /// Second message parameter
        /// </param>
        /// <returns>
        /// Result of the message processing
        /// </returns>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam,
            IntPtr lParam);
        #endregion

        /// <summary>
        /// SpanRichTextBox class constructor creating a transparent box
        /// </summary>
        public SpanRichTextBox()
            : this(true)
        {
        }

        public List<TextLink> links = new List<TextLink>();

        /// <summary>
        /// SpanRichTextBox class constructor
        /// </summary>
        /// <param name="transparent">
        /// Indicates whether the RichTextBox will have a transparent background
        /// </param>
        public SpanRichTextBox(bool transparent)
            : base(transparent)
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = System.Drawing.Color.Transparent;
        }

        protected override void WndProc(ref Message m)
        {
            // The frames are drawn after the base paint finishes, so that they appear on top of
            // the text.
            base.WndProc(ref m);

            if (DrawRectangles)
            {
                if (m.Msg == WM_PAINT)
                {
                    using (Graphics _g = CreateGraphics())
                    {
                        try
                        {
                            OnPaint(new PaintEventArgs(_g, ClientRectangle));
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics _g = e.Graphics;
            if (_g == null)
                return;

            using (Pen pen = new Pen(Color.Red, 1))
            {
                foreach (TextLink _link in links)
                {
                    System.Drawing.Rectangle rect = _link.GetRectangle();
                    _g.DrawRectangle(pen, rect);
                }
            }

            // The light green rectangle marks the measured text height and the dark green one
            // marks the zoom target height.
            using (Pen pen = new Pen(Brushes.LightGreen, 1))
            {
                _g.DrawRectangle(pen, new Rectangle(1, 1,
                    this.ClientRectangle.Width - 2, textHeight));
            }

            using (Pen pen = new Pen(Brushes.DarkGreen, 1))
            {
                _g.DrawRectangle(pen, new Rectangle(1, 1,
                    this.ClientRectangle.Width - 2, newTextHeight));
            }
        }

        /// <summary>
        /// Draws currently displayed outer content onto the passed graphic object
        /// </summary>
        /// <param name="g">
        ///  Reference to the Graphic object(printer or bitmap),
        ///  used in the displaying/drawing/printing process
        /// </param>
        /// <param name="width">
        /// Width of the drawing area
        /// </param>
        /// <param name="heigth">
        /// Height of the drawing area
        /// </param>
        /// <param name="recalculateOffset">
        /// Indicates whether the text's offset coordinates must be recalculated
        /// for the printing operation; used when device's DPI is differ from
        /// that one of the monitor
        /// </param>
        /// <returns>
        /// Index of the last drawn character or -1 on failure
        /// </returns>
        public int Render(Graphics g, int width, int heigth, bool recalculateOffset)
        {
            return Render(g, width, heigth, 0, 0, false, recalculateOffset);
        }

        /// <summary>
        /// Draws currently displayed outer content onto the passed graphic object
        /// </summary>
        /// <param name="g">
        ///  Reference to the Graphic object(printer or bitmap),
        ///  used in the displaying/drawing/printing process
        /// </param>
        /// <param name="width">
        /// Width of the drawing area
        /// </param>
        /// <param name="heigth">
        /// Height of the drawing area
        /// </param>
        /// <param name="printermode">
        /// Indicates whether the method was called from the printing method
        /// </param>
        /// <param name="recalculateOffset">
        /// Indicates whether the text's offset coordinates must be recalculated
        /// for the printing operation; used when device's DPI is differ from
        /// that one of the monitor
        /// </param>
        /// <returns>
        /// Index of the last drawn character or -1 on failure
        /// </returns>
        public int Render(Graphics g, int width, int heigth, int x, int y, bool printermode,
            bool recalculateOffset)
        {
            if (g == null)
                return -1;

            try
            {
                if (InvokeRequired)
                    return -1;

                float dpiX = g.DpiX;
                float dpiY = g.DpiY;

                if (recalculateOffset)
                {
                    using (Graphics _g = CreateGraphics())
                    {
                        x = (int)(x * g.DpiX / _g.DpiX);
                        y = (int)(y * g.DpiY / _g.DpiY);
                    }
                }

                IntPtr hdc = g.GetHdc();
                CHARRANGE printign;
                printign.cpMin = 0;
                // cpMax -1 formats from the first character to the end of the text.
                printign.cpMax = -1;
                RECT rect;
                // EM_FORMATRANGE takes rectangles in twips, so pixels are converted with ToTwips.
                // BottomMargin adds 20 px of extra room below the area.
                rect.top = ToTwips(y, dpiY);
                rect.bottom = ToTwips(heigth + BottomMargin + y, dpiY);
                rect.left = ToTwips(1 + x, dpiX);
                // In printer mode the right edge is pulled in by a further 0x0101 twips.
                rect.right = ToTwips(width + RightMargin + x, dpiX) - (printermode ? WM_KEYUP : 0);
                FORMATRANGE range;
                range.hdc = hdc;
                range.hdcTarget = hdc;
                range.rc = rect;
                range.rcPage = rect;
                range.chrg = printign;
                // wParam 1 makes the control draw as well as measure.
                int wParam = 1;
                // FORMATRANGE is copied to unmanaged memory for the message and freed before the
                // HDC is released.
                IntPtr lParam = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(
                    System.Runtime.InteropServices.Marshal.SizeOf(range));
                System.Runtime.InteropServices.Marshal.StructureToPtr(range, lParam, false);

                int t_res = SendMessage(Handle, EM_FORMATRANGE, wParam, lParam);

                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(lParam);
                g.ReleaseHdc(hdc);
                return t_res;
            }
            catch
            {
            }
            return -1;
        }

        private int ToTwips(int n, float dpi)
        {
            // Twips are 1/1440 inch. For example, 96 px at 96 DPI gives 1440.
            return (int)(((float)n / dpi) * 1440f);
        }

        /// <summary>
        /// Releases the cached formatting information of the control
        /// </summary>
        public void EndRender()
        {
            try
            {
                if (InvokeRequired)
                    return;

                IntPtr test = new IntPtr(0);
                // EM_FORMATRANGE with a zero lParam frees the cached formatting data.
                SendMessage(this.Handle, EM_FORMATRANGE, 0, test);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Class based on the RichTextBox(Form's container), used in the span management 
    /// </summary> 
    public class TransparentRichTextBox : RichTextBox
    {
        #region public property

        public static bool UseRichEdit50
        {
            set
            {
                useRichEdit50 = value;
            }
            get { return useRichEdit50; }
        }
        #endregion

        #region private property

        static private IntPtr richEditModule = IntPtr.Zero;

        static private bool useRichEdit50;

        bool transparent;

        const int RTB_FORCE = 16;

        [System.Runtime.InteropServices.DllImport("kernel32.dll",
            SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern IntPtr LoadLibrary(string path);
        #endregion

        /// <summary>
        /// TransparentRichTextBox class constructor
        /// </summary>
        /// <param name="transparent">
        /// Indicates whether the RichTextBox will have a transparent background
        /// </param>
        public TransparentRichTextBox(bool transparent)
        {
            this.transparent = transparent;
        }

        /// <summary>
        /// Sets the window class and styles of the RichTextBox control
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                if (useRichEdit50)
                {
                    // msftedit.dll is loaded once per process and must be loaded before a
                    // RichEdit50W window can be created. A handle below 32 is treated as a load
                    // failure.
                    if (richEditModule == IntPtr.Zero)
                    {
                        richEditModule = LoadLibrary("msftedit.dll");
                        if (richEditModule.ToInt64() < 32)
                        {
                            throw new System.ComponentModel.Win32Exception(
                                System.Runtime.InteropServices.Marshal.GetLastWin32Error(),
                                "Unable to load msftedit.dll");
                        }
                    }

                    var cp = base.CreateParams;
                    cp.ClassName = "RichEdit50W";

                    // The scroll bar and border styles are rebuilt here because switching the
                    // class name bypasses the styles RichTextBox would set for its own class.
                    if (Multiline)
                    {
                        if ((ScrollBars & RichTextBoxScrollBars.Horizontal) != 0
                            && !WordWrap)
                        {
                            cp.Style |= 0x100000; // WS_HSCROLL
                            if (((int)ScrollBars & RTB_FORCE) != 0)
                                cp.Style |= 0x2000; // ES_DISABLENOSCROLL
                        }
                        if ((ScrollBars & RichTextBoxScrollBars.Vertical) != 0)
                        {
                            cp.Style |= 0x200000; // WS_VSCROLL
                            if (((int)ScrollBars & RTB_FORCE) != 0)
                                cp.Style |= 0x2000; // ES_DISABLENOSCROLL
                        }
                    }

                    if (BorderStyle.FixedSingle == BorderStyle
                        && (cp.Style & 0x00800000) != 0)
                    {
                        // WS_BORDER = 0x00800000;
                        cp.Style &= ~0x00800000; // Turn off WS_BORDER
                        cp.ExStyle |= 0x00000200; // Turn on WS_EX_CLIENTEDGE
                    }

                    return cp;
                }
                else
                {
                    var cp = base.CreateParams;

                    // WS_EX_TRANSPARENT is applied only for the default class and not for
                    // RichEdit50W.
                    if (transparent)
                    {
                        cp.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
                    }

                    return cp;
                }
            }
        }
    }
}
