using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;
using System.IO;

namespace GalriVia
{
    /// <summary>
    /// Control based on the RichTextBox class that displays text with inner links
    /// </summary>
    public class LinkedTextControl : UserControl
    {
        List<TextLink> links = null;
        bool editMode = false, useRichEdit50 = false;
        bool drawFrames = false;
        string originalRtf = "";
        Size originalSize = new Size(0, 0);
        Point originalLocation = new Point(0, 0);

        /// <summary>
        /// Current height of the text on the canvas
        /// </summary>
        private int textHeight;
        private int newTextHeight;

        public Bitmap cachedBitmap;
        public int counter;
        private SpanRichTextBox renderBox;
        private double lastFactor;
        private int lastLineIndex;
        private bool lastPrint = true;
        public double zoomFactor = 1d;
        private System.ComponentModel.IContainer components;
        private SpanRichTextBox text;
        private static object syncRoot = new object();

        /// <summary>
        /// RTF control words whose numeric argument is a size, scaled proportionally by ScaleRtf.
        /// </summary>
        List<string> scaledKeywords = new List<String>() {
            "\\fs",
            "\\tx-",
            "\\tx",
            "\\li",
            "\\sa",
            "\\sb",
            "\\sl",
            "\\fi",
            "\\fi-",
            "\\cellx"
        };

        /// <summary>
        /// Indicates whether the device resolution is taken into account
        /// when the control is zoomed
        /// </summary>
        private bool dPIaware = true;

        /// <summary>
        /// Gets or sets the drawing rectangles inside of the control
        /// </summary>
        public bool DrawRectangles
        {
            get { return text.DrawRectangles; }
            set { text.DrawRectangles = renderBox.DrawRectangles = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the element is in edit mode,
        /// mode view or preview
        /// </summary>
        public bool EditMode
        {
            get
            {
                return editMode;
            }

            set
            {
                editMode = value;
                this.Visible = editMode;
                span_offset();
            }
        }

        /// <summary>
        /// Gets or sets a list of <see cref="TextLink"/> that represents all the
        /// existing links in the markup field
        /// </summary>
        public List<TextLink> Links
        {
            get { return links; }
            set { links = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control has frames
        /// </summary>
        public bool DrawFrames
        {
            get { return drawFrames; }
            set { drawFrames = value; }
        }

        /// <summary>
        /// Returns a string that represents the control text
        /// </summary>
        public override string ToString()
        {
            return text.Text;
        }

        /// <summary>
        /// Occurs when a link has been clicked with the mouse
        /// </summary>
        public event EventHandler<LinkClickEventArgs> LinkClicked;
        protected virtual void OnLinkClicked(LinkClickEventArgs e)
        {
            EventHandler<LinkClickEventArgs> handler = LinkClicked;
            // The null check reads the event field, but the copy held in handler is what gets
            // invoked.
            if (LinkClicked != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when the mouse pointer enters a link
        /// </summary>
        public event EventHandler<LinkEnterEventArgs> LinkEnter;
        protected virtual void OnLinkEnter(LinkEnterEventArgs e)
        {
            EventHandler<LinkEnterEventArgs> handler = LinkEnter;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when the mouse pointer leaves the link it has entered
        /// </summary>
        public event EventHandler LinkLeave;
        protected virtual void OnLinkLeave()
        {
            EventHandler handler = LinkLeave;
            if (handler != null)
                handler(this, null);
        }

        /// <summary>
        /// Handler for the control's RichTextBox MouseClick event
        /// </summary>
        private void text_MouseClick(object sender, MouseEventArgs e)
        {
            foreach (TextLink _link in links)
            {
                if (_link.Contains(e.Location))
                {
                    OnLinkClicked(new LinkClickEventArgs(_link.target));
                    break;
                }
            }
        }

        /// <summary>
        /// Handler for the control's RichTextBox MouseMove event
        /// </summary>
        private void text_MouseMove(object sender, MouseEventArgs e)
        {
            foreach (TextLink _link in links)
            {
                if (_link.Contains(e.Location))
                {
                    OnLinkEnter(new LinkEnterEventArgs(_link.target));
                    // Only the first matching link is reported. LinkLeave fires on every move that
                    // is outside all links.
                    return;
                }
            }
            OnLinkLeave();
        }

        /// <summary>
        /// Handler for the control's RichTextBox TextChanged event
        /// </summary>
        private void text_TextChanged(object sender, EventArgs e)
        {
            span_offset();
        }

        /// <summary>
        /// Handler for the control's SizeChanged event
        /// </summary>
        private void LinkedTextControl_SizeChanged(object sender, EventArgs e)
        {
            span_offset();
            text.Refresh();
            renderBox.Size = this.Size;
            renderBox.Refresh();
        }

        /// <summary>
        /// LinkedTextControl class constructor
        /// </summary>
        /// <param name="width">
        /// <para>
        /// Width of the <see cref="LinkedTextControl"/>
        /// </para>
        /// </param>
        /// <param name="height">
        /// <para>
        /// Height of the <see cref="LinkedTextControl"/>
        /// </para>
        /// </param>
        /// <param name="useRichEdit50">
        /// <para>
        /// Indicates whether the RichEdit 5.0 window class is used
        /// </para>
        /// </param>
        public LinkedTextControl(int width, int height, bool useRichEdit50)
            : this(useRichEdit50)
        {
            // A zero dimension is raised to 1 so that later scaling never divides a zero size or
            // produces an empty control.
            if (height == 0)
                height++;
            this.Height = height;

            if (width == 0)
                width++;
            this.Width = width;

            originalSize = new Size(this.Size.Width, this.Size.Height);
        }

        public LinkedTextControl(bool useRichEdit50)
        {
            renderBox = new SpanRichTextBox(false);
            // UseRichEdit50 is static and is read while the child box is created in
            // InitializeComponent, so setting it and creating the box are done under one lock.
            lock (syncRoot)
            {
                TransparentRichTextBox.UseRichEdit50 = useRichEdit50;
                InitializeComponent();
            }
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = System.Drawing.Color.Transparent;

            span_offset();
            text.ScrollBars = RichTextBoxScrollBars.None;
            originalSize = new Size(this.Size.Width, this.Size.Height);
            // EditMode false hides the control. By default it serves as an off-screen source for
            // rendering.
            EditMode = false;
            this.useRichEdit50 = useRichEdit50;
        }

        public static LinkedTextControl Create(Control parent, int x, int y, int width, int height, bool useRichEdit50)
        {
            LinkedTextControl m = new LinkedTextControl(width, height, useRichEdit50);
            m.Parent = parent;
            m.Location = new Point(x, y);
            m.originalLocation = new Point(x, y);
            m.EditMode = false;
            m.DrawRectangles = false;
            return m;
        }

        /// <summary>
        /// Sets the control text in RichTextBox markup with inner links support
        /// </summary>
        /// <param name="rtf">
        /// <para>New text in special inner RichTextBox markup</para>
        /// </param>
        public void SetRtf(string rtf)
        {
            using (Graphics _g = CreateGraphics())
            {
                try
                {
                    originalRtf = rtf;
                    // The markup is first normalised from the screen DPI to 96 DPI, and the result
                    // replaces originalRtf. All later zooms scale from this normalised markup.
                    text.Rtf = originalRtf = renderBox.Rtf = ScaleRtf(96.0f / _g.DpiY);
                    span_offset();
                }
                catch
                {
                    // Invalid markup leaves the control empty rather than throwing.
                    text.Rtf = originalRtf = renderBox.Rtf = "";
                }
            }
        }

        public void LoadRtf(string filename)
        {
            if (File.Exists(filename))
            {
                using (Graphics _g = CreateGraphics())
                {
                    try
                    {
                        string s = File.ReadAllText(filename);
                        // Same normalisation as SetRtf. A missing file is ignored and leaves the
                        // current content unchanged.
                        originalRtf = s;
                        text.Rtf = renderBox.Rtf = originalRtf = ScaleRtf(96.0f / _g.DpiY);
                        span_offset();
                    }
                    catch
                    {
                        text.Rtf = renderBox.Rtf = originalRtf = "";
                    }
                }
            }
        }

        /// <summary>
        /// Updates the links found in the markup and the text height
        /// </summary>
        public void span_offset()
        {
            // Link areas are pixel positions from the current layout, so they must be recomputed
            // after any text or size change.
            links = TextLink.FindLinks(text);
            text.links = renderBox.links = links;

            CalculateTextHeight();
        }

        public double zoom(double factor)
        {
            return zoom(factor, false);
        }

        /// <summary>
        /// <para>
        /// Changes the displayed factor and recalculates the control's size
        /// </para>
        /// </summary>
        /// <param name="factor">
        /// <para>
        /// Factor of enlargement/scaling actually shown,
        /// a value of 1 corresponds to the actual size
        /// </para>
        /// </param>
        /// <param name="print">
        /// <para>
        /// Indicates whether the device resolution is applied to the size
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Factor saved in the module, but differing from that one,
        /// which was requested. When the module displays
        /// text and images, and the requested factor is too small,
        /// then a different factor may be saved
        /// </para>
        /// </returns>
        public double zoom(double factor, bool print)
        {
            try
            {
                if (InvokeRequired)
                    return factor;

                // If the factor and print mode are the same as the last call, nothing is done.
                // Because lastFactor starts at 0, a first call with factor 0 is also skipped.
                if (Math.Abs(lastFactor - factor) < 0.00001 && print == lastPrint)
                    return factor;

                // Any cached rendering belongs to the old factor and is dropped.
                if (cachedBitmap != null)
                    cachedBitmap.Dispose();
                cachedBitmap = null;

                lastFactor = factor;
                lastPrint = print;
                counter = 0;
                factor = Math.Abs(factor);
                // The control is hidden during rescaling so that intermediate states are not
                // painted. Every return path restores the saved visibility.
                bool v = this.Visible;
                if (v)
                    this.Visible = false;
                zoomFactor = factor;

                // Every zoom starts from the unscaled markup, size and location, so the factors
                // are absolute rather than cumulative.
                RestoreOriginal();
                // This is the line count measured for the restored markup. When it is zero, the
                // search below is skipped.
                int lineCount = lastLineIndex;

                Graphics _g = null;
                if (dPIaware)
                    _g = CreateGraphics();
                else print = false;

                // This is the target height: text height times the DPI ratio (print only) times
                // the factor. For example, 200 px at 144 DPI and factor 1.5 gives (int)(200 * 1.5
                // * 1.5) = 450.
                newTextHeight = text.newTextHeight = renderBox.newTextHeight =
                    (int)(textHeight * (print ? _g.DpiX / 96.0f : 1.0f) * factor);

                // The control size is scaled the same way as the text height, each axis with its
                // own DPI ratio, and truncated to an int.
                this.Size = new System.Drawing.Size((int)(originalSize.Width * (print
                    ? _g.DpiX / 96.0f : 1.0f) * factor), (int)(originalSize.Height *
                    (print ? _g.DpiY / 96.0f : 1.0f) * factor));

                //Предотвращение AO-исключения
                if (this.Size.Width == 0)
                    this.Size = new Size(1, this.Size.Height);
                else if (this.Size.Width > 32232)
                    this.Size = new Size(32232, this.Size.Height);
                if (this.Size.Height == 0)
                    this.Size = new Size(this.Size.Width, 1);

                // The location is multiplied by the factor as well. RestoreOriginal has just reset
                // it to originalLocation, so repeated zooms do not compound.
                this.Location = new Point((int)(this.Location.X * factor),
                    (int)(this.Location.Y * factor));
                if (dPIaware && _g != null)
                    _g.Dispose();

                // With the RichEdit 5.0 class, the font sizes are scaled directly and no height
                // fitting is done.
                if (useRichEdit50)
                {
                    ScaleRtf(zoomFactor);
                    // Setting Visible to true and then to v forces a show cycle before the
                    // original visibility is restored.
                    this.Visible = true;
                    this.Visible = v;
                    return zoomFactor;
                }

                if (lastLineIndex == 0 || lineCount == 0)
                {
                    ScaleRtf(zoomFactor);
                    this.Visible = true;
                    this.Visible = v;
                    return zoomFactor;
                }
                else
                {
                    // A target height of zero cannot be fitted, so 0 is reported.
                    if (newTextHeight == 0)
                    {
                        this.Visible = true;
                        this.Visible = v;
                        return 0.0;
                    }

                    // Factors at or below 0.1 are clamped to 0.1, which is the lower bound used
                    // throughout the search.
                    if (factor <= 0.1)
                    {
                        ScaleRtf(0.1);
                        this.Visible = true;
                        this.Visible = v;
                        return 0.1;
                    }

                    double secondOffset = 1;
                    // start is the height error at the unscaled markup. Its sign tells whether the
                    // text is too tall (positive) or too short (negative).
                    int start = textHeight - newTextHeight;
                    if (start == 0)
                    {
                        this.Visible = true;
                        this.Visible = v;
                        return 1;
                    }

                    int startSize = GetMaxFontSize();
                    double new_factor = factor;
                    int xN, fin;

                    // The factor is stepped by 1.3 in the direction that reduces the error until
                    // the error changes sign. The loop also stops when the largest font size
                    // reaches 1 or the factor drops to 0.1 or below. As an example, start > 0 with
                    // factor 1 tries 0.769, then 0.592, and so on.
                    do
                    {
                        new_factor = start > 0 ? new_factor / 1.3 : new_factor * 1.3;
                        ScaleRtf(new_factor);
                        xN = textHeight - newTextHeight;
                        fin = GetMaxFontSize();
                    }
                    while (xN * start > 0 && fin != 1 && new_factor > 0.1);

                    if (xN == 0 || fin == 1)
                    {
                        this.Visible = true;
                        this.Visible = v;
                        return new_factor;
                    }

                    // The swap orders the bracket so that start holds the smaller (negative-side)
                    // error and xN the larger, with their factors and max font sizes moved along
                    // with them.
                    if (start > xN)
                    {
                        int tmp = start;
                        start = xN;
                        xN = tmp;

                        var tmpSecondOffset = secondOffset;
                        secondOffset = new_factor;
                        new_factor = tmpSecondOffset;

                        var tmpTextSize = startSize;
                        startSize = fin;
                        fin = tmpTextSize;
                    }

                    double new_new_factor;
                    int endSize, end;

                    // Secant / regula falsi step: the new factor is where the straight line
                    // through (factor, error) pairs crosses zero. For example, errors -10 at 1.0
                    // and +30 at 0.8 give (1.0*30 - 0.8*(-10)) / 40 = 0.95.
                    do
                    {
                        new_new_factor = (secondOffset * xN - new_factor *
                            start) / (xN - start);
                        if (new_new_factor <= 0.1)
                        {
                            ScaleRtf(0.1);
                            this.Visible = true;
                            this.Visible = v;
                            return 0.1;
                        }
                        ScaleRtf(new_new_factor);
                        endSize = GetMaxFontSize();
                        end = textHeight - newTextHeight;
                        if (end == 0)
                        {
                            secondOffset = new_new_factor;
                            break;
                        }

                        // The endpoint whose error has the same sign as the new error is replaced,
                        // so the bracket keeps one negative and one positive error.
                        if (end < 0)
                        {
                            secondOffset = new_new_factor;
                            start = end;
                            startSize = endSize;
                        }
                        else if (end > 0)
                        {
                            new_factor = new_new_factor;
                            xN = end;
                            fin = endSize;
                        }

                        // Font sizes are integers, so once both ends differ by at most one \fs
                        // step, no further factor changes the layout and the loop stops.
                        if (Math.Abs(Math.Abs(startSize) - Math.Abs(fin)) <= 1
                            && start < 0 && xN > 0)
                            break;

                    } while (xN - start != 0);

                    // secondOffset is the factor on the negative-error side, where the text does
                    // not exceed the target height. It is reapplied when the last trial was on the
                    // positive side.
                    if (xN == end)
                        ScaleRtf(secondOffset);
                    this.Visible = true;
                    this.Visible = v;
                    return secondOffset;
                }
            }
            catch
            {
                return factor;
            }
        }

        /// <summary>
        /// Restores the original RichTextBox text
        /// and control size after changing the zoom factor
        /// </summary>
        private void RestoreOriginal()
        {
            this.Size = renderBox.Size = originalSize;
            this.Location = originalLocation;
            text.Rtf = renderBox.Rtf = originalRtf;
        }

        /// <summary>
        /// Returns a link under the cursor
        /// </summary>
        /// <param name="x">
        /// Cursor position relative to the left edge of the element
        /// </param>
        /// <param name="y">
        /// Cursor position relative to the top edge of the element
        /// </param>
        /// <returns>
        /// <para>
        /// Value of the link under the mouse cursor
        /// </para>
        /// </returns>
        public string GetLinkAt(int x, int y)
        {
            return GetLinkAt(new Point(x, y));
        }

        /// <summary>
        /// Returns a link under the cursor
        /// </summary>
        /// <param name="p">
        /// Point on the mouse cursor position
        /// </param>
        /// <returns>
        /// <para>
        /// Value of the link under the mouse cursor
        /// </para>
        /// </returns>
        public string GetLinkAt(Point p)
        {
            // Проверим, находится ли курсор мыши над какой-либо из ссылок
            foreach (TextLink _link in links)
            {
                if (_link.Contains(p))
                {
                    return _link.target;
                }
            }
            return null;
        }

        /// <summary>
        /// Scales outer text in RichTextBox markup according to the requested factor
        /// </summary>
        /// <param name="facNew">Factor of enlargement/scaling</param>
        /// <returns>
        /// RichTextBox formatted markup with modified outer text
        /// </returns>
        string ScaleRtf(double facNew)
        {
            counter++;
            // The keyword is escaped once more for the regex, so "\\fs" matches the literal \fs
            // followed by digits. Each number is multiplied and rounded half up, with a minimum of
            // 1. For example, \fs24 at 0.5 becomes \fs12, and \fs1 at 0.2 stays \fs1.
            string str = "{0}(?<number>\\d+)";

            string number = "";

            int num = 0;
            // Scaling always starts from originalRtf, so repeated calls do not accumulate
            // rounding.
            string rtf = originalRtf;

            foreach (string patt in scaledKeywords)
            {
                string s = String.Format(str, "\\" + patt);
                rtf = Regex.Replace(rtf, s,
                  delegate(Match m)
                  {
                      number = m.Groups["number"].Value;
                      num = (int)(double.Parse(number) * facNew + 0.5);
                      num = num == 0 ? 1 : num;

                      return patt + num.ToString();
                  });
            }
            text.Rtf = renderBox.Rtf = rtf;
            text.Refresh();
            renderBox.Refresh();
            return rtf;
        }

        int GetMaxFontSize()
        {
            string str = "\\\\fs(?<number>\\d+)";
            MatchCollection matches = Regex.Matches(text.Rtf, str);
            // Returns at least 1 even when the markup has no \fs words. Callers treat 1 as the
            // smallest reachable font size.
            int max = 1;
            foreach (Match m in matches)
            {
                Int32.TryParse(m.Groups["number"].Value, out int n);
                if (n > max) max = n;
            }
            return max;
        }

        /// <summary>
        /// Saves currently displayed outer content on the Bitmap in memory
        /// </summary>
        /// <returns>
        /// <para>Bitmap in memory with currently shown outer content</para>
        /// </returns>
        public Bitmap ToBitmap()
        {
            using (Graphics g = CreateGraphics())
            {
                try
                {
                    return ToBitmap(g.DpiX, g.DpiY);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Saves currently displayed outer content on the Bitmap in memory
        /// </summary>
        /// <param name="dpiX">
        /// Horizontal resolution of the saved content
        /// </param>
        /// <param name="dpiY">
        /// Vertical resolution of the saved content
        /// </param>
        /// <returns>
        /// <para>Bitmap in memory with currently shown outer content</para>
        /// </returns>
        public Bitmap ToBitmap(float dpiX, float dpiY)
        {
            using (System.Drawing.Graphics _g = CreateGraphics())
            {
                try
                {
                    // создадим битмап под нужный размер
                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(
                        (int)(renderBox.Size.Width * (dpiX / _g.DpiX)),
                        (int)(renderBox.Size.Height * (dpiY / _g.DpiY)));
                    bmp.SetResolution(dpiX, dpiY);
                    // нарисуем на нем содержимое
                    Render(bmp);
                    // EM_FORMATRANGE caches device information, so the cache is released after
                    // each render.
                    EndRender(true);
                    return bmp;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Draws currently displayed outer content onto the passed graphic object
        /// </summary>
        /// <param name="g">
        ///  Reference to the Graphic object, used in the drawing process
        /// </param>
        /// <param name="x">
        /// Horizontal position of the drawn content
        /// </param>
        /// <param name="y">
        /// Vertical position of the drawn content
        /// </param>
        /// <param name="printerMode">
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
        public int print(Graphics g, int x, int y,
            bool printerMode, bool recalculateOffset)
        {
            if (g == null)
                return -1;

            using (Graphics _g = CreateGraphics())
            {
                try
                {
                    // The client size is converted from screen pixels to target-device pixels
                    // before it is passed on.
                    int returnValue = Render(g, (int)(text.ClientRectangle.Width *
                        g.DpiX / _g.DpiX),
                        (int)(text.ClientRectangle.Height * g.DpiY / _g.DpiY),
                        x, y, printerMode, recalculateOffset, false);
                    EndRender(false);
                    return returnValue;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Sets the height and width of the control
        /// </summary>
        /// <param name="width">
        /// Calculated width of the object
        /// </param>
        /// <param name="height">
        /// Calculated height of the object
        /// </param>
        public void SetSize(int width, int height)
        {
            try
            {
                this.Size = renderBox.Size = new System.Drawing.Size(width, height);
                originalSize = new Size(width, height);
            }
            catch
            {
                this.Size = renderBox.Size = originalSize;
            }
        }
        #region Rendering

        /// <summary>
        /// Moves the control to the given position
        /// </summary>
        /// <param name="x">
        /// Abscissa of the control
        /// </param>
        /// <param name="y">
        /// Ordinate of the control
        /// </param>
        public void move(int x, int y)
        {
            try
            {
                this.Location = new System.Drawing.Point(x, y);
            }
            catch
            {
                this.Location = new System.Drawing.Point(0, 0);
            }
        }

        /// <summary>
        /// Recalculates the number of lines and the text height
        /// </summary>
        private void CalculateTextHeight()
        {
            // This is the index of the last line, so the loop sums the distance between each pair
            // of consecutive line tops and excludes the height of the last line itself.
            lastLineIndex = text.GetLineFromCharIndex(text.TextLength);
            textHeight = 0;
            // определение положения границ
            for (int i = 0; i < lastLineIndex; i++)
            {
                textHeight += text.GetPositionFromCharIndex(text.GetFirstCharIndexFromLine(i + 1)).Y -
                    text.GetPositionFromCharIndex(text.GetFirstCharIndexFromLine(i)).Y;
            }
            text.textHeight = renderBox.textHeight = textHeight;
        }

        /// <summary>
        /// Saves the current content of the canvas onto the bitmap
        /// </summary>
        /// <param name="bmp">
        /// Referense to the bitmap to write drawn content to
        /// </param>
        /// <returns>
        /// Index of the last drawn character or -1 on failure
        /// </returns>
        private int Render(Bitmap bmp)
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                try
                {
                    return Render(g, bmp.Width, bmp.Height, false, false, true);
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Saves the current content of the canvas onto the graphic object
        /// </summary>
        /// <param name="g">
        /// Referense to the graphic object to write drawn content to
        /// </param>
        /// <param name="width">
        /// Bitmap width to draw to
        /// </param>
        /// <param name="height">
        /// Bitmap height to draw to
        /// </param>
        /// <returns>
        /// Index of the last drawn character or -1 on failure
        /// </returns>
        private int Render(Graphics g, int width, int height, bool printerMode,
            bool recalculateOffset, bool useRenderBox)
        {
            if (g == null)
                return -1;
            return Render(g, width, height, 0, 0, printerMode,
                recalculateOffset, useRenderBox);
        }

        /// <summary>
        /// Saves the current content of the canvas onto the graphic object
        /// </summary>
        /// <param name="g">
        /// Referense to the graphic object to write drawn content to
        /// </param>
        /// <param name="width">
        /// Bitmap width to draw to
        /// </param>
        /// <param name="height">
        /// Bitmap height to draw to
        /// </param>
        /// <param name="x">
        /// Indent from left
        /// </param>
        /// <param name="y">
        /// Indent from top
        /// </param>
        /// <returns>
        /// Index of the last drawn character or -1 on failure
        /// </returns>
        private int Render(Graphics g, int width, int height, int x, int y, bool printerMode,
            bool recalculateOffset, bool useRenderBox)
        {
            if (g == null)
                return -1;

            int occupiedWidth;
            if (useRenderBox)
                occupiedWidth = renderBox.Render(g, width, height, x, y,
                    printerMode, recalculateOffset);
            else
                occupiedWidth = text.Render(g, width, height, x, y,
                    printerMode, recalculateOffset);

            if (drawFrames)
            {
                Rectangle rect = new Rectangle();
                rect.X = x;
                rect.Y = y;
                // In printer mode the frame uses the zoomed original size, since the on-screen
                // client size may be clamped.
                rect.Width = (printerMode ? (int)(originalSize.Width * zoomFactor) : this.ClientRectangle.Width) - 1;
                rect.Height = (printerMode ? (int)(originalSize.Height * zoomFactor) : this.ClientRectangle.Height) - 1;
                g.DrawRectangle(Pens.Black, rect);
            }
            return occupiedWidth;
        }

        /// <summary>
        /// Releases the cached formatting of the rendering box
        /// </summary>
        private void EndRender(bool useRenderBox)
        {
            if (useRenderBox)
                renderBox.EndRender();
            else
                text.EndRender();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.text = new SpanRichTextBox();
            this.SuspendLayout();
            // 
            // text
            // 
            this.text.BackColor = System.Drawing.Color.White;
            this.text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.text.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.text.DetectUrls = false;
            this.text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text.DrawRectangles = true;
            this.text.Location = new System.Drawing.Point(0, 0);
            this.text.Name = "text";
            this.text.Size = new System.Drawing.Size(150, 150);
            this.text.TabIndex = 0;
            this.text.Text = "";
            this.text.MouseClick += new System.Windows.Forms.MouseEventHandler(this.text_MouseClick);
            this.text.TextChanged += new System.EventHandler(this.text_TextChanged);
            this.text.MouseMove += new System.Windows.Forms.MouseEventHandler(this.text_MouseMove);
            // 
            // LinkedTextControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.text);
            this.Name = "LinkedTextControl";
            this.SizeChanged += new System.EventHandler(this.LinkedTextControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
