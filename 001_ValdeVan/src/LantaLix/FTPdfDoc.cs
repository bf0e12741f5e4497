using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text.RegularExpressions;

using PdfSharp.Pdf;
using PdfSharp.Fonts;
using PdfSharp.Drawing;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace LantaLix
{
    /// <summary>
    /// PDF document for high speed graphical output for documents.
    /// </summary>
    public class FTPdfDoc
    {
        private PdfDocument pdfSharpDoc;
        private PdfPage currentPage;
        private XPen currentPen;
        private XSolidBrush currentBrush;
        private XSolidBrush currentLinkBrush;
        
        private XFont currentFont;
        private XFont currentLinkFont;
        /// <summary>
        /// Every coordinate, width and size passed in is in units of this resolution. It is
        /// converted to points (1/72 inch) with 72 / OldDPI, so at 300 a value of 300 becomes 72
        /// pt, which is one inch.
        /// </summary>
        private double oldDPI = 300.0;
        
        private readonly double defaultHeight;
        private readonly double defaultWidth;
        
        private bool useLinkFontName = false;
        private bool useLinkFontSize = false;
        private bool useLinkFontBold = false;
        private bool useLinkFontItalic = false;
        private bool useLinkFontUnderline = false;
        private bool useLinkFontStrikeout = false;
        private bool useLinkFillColor = false;

        private bool createBookmarks = true;
        private Dictionary<string, PdfOutline> pages = new Dictionary<string, PdfOutline>();

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        /// <value>Number of pages.</value>
        public int PageCount => pdfSharpDoc?.PageCount ?? 0;

        private static bool isFontResolverSet = false;

        public static bool ValidateFontHelper(string file_name)
        {
            try
            {
                if (System.IO.File.Exists(file_name))
                {
                    using (var fs = new System.IO.FileStream(file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        using (var md5_instance = new System.Security.Cryptography.MD5CryptoServiceProvider())
                        {
                            // The hash is printed as uppercase hex without dashes before it is
                            // compared.
                            var md5 = BitConverter.ToString(md5_instance.ComputeHash(fs)).Replace("-", "").ToUpper();
                            if (md5 == GalriVia.FTConvert.Reverse("7812A02BA19EAC49E5EE7F9604A6512A")) return true;
                        }
                    }
                }
            }
            catch
            {
            }
            // A missing file, a read error or a different hash all give false.
            return false;
        }
        /// <summary>
        /// Gets the width of the current page in point (one point is 1/72 inch).
        /// </summary>
        /// <value>Width of current page in point. If currently no page is added, -1 will be returned.</value>
        public double CurrentPageWidth
        {
            get
            {
                // The field is copied into a local, so the null check and the read use the same
                // page.
                PdfPage page = currentPage;
                if (page == null)
                    return -1;
                return page.Width.Point;
            }
        }

        /// <summary>
        /// Gets the height of the current page in point (one point is 1/72 inch).
        /// </summary>
        /// <value>Height of current page in point. If currently no page is added, -1 will be returned.</value>
        public double CurrentPageHeight
        {
            get
            {
                PdfPage page = currentPage;
                if (page == null)
                    return -1;
                return page.Height.Point;
            }
        }

        /// <summary>
        /// Gets or sets the current transformation matrix.
        /// </summary>
        /// <value>Current transformation matrix.</value>
        public XMatrix CurrentMatrix { get; set; }

        /// <summary>
        /// Gets or sets the current font for text output.
        /// </summary>
        /// <value>Current font.</value>
        public XFont CurrentFont
        {
            get
            {
                if (currentFont == null)
                    currentFont = MakeDefaultFont();
                return currentFont;
            }
            set => currentFont = value;
        }

        /// <summary>
        /// Gets or sets the current font for linked text output.
        /// </summary>
        /// <value>Current font.</value>
        public XFont CurrentLinkFont
        {
            get
            {
                if (currentLinkFont == null)
                    currentLinkFont = MakeDefaultFont();
                return currentLinkFont;
            }
            set => currentLinkFont = value;
        }

        /// <summary>
        /// Gets or sets the brush fill/text color.
        /// </summary>
        /// <value>Color of the brush.</value>
        public XSolidBrush CurrentBrush
        {
            get
            {
                // The default fill is white. ResetGraphics sets it to black explicitly.
                if (currentBrush == null)
                    currentBrush = new XSolidBrush(XColors.White);

                // A fully transparent brush is returned as null, so shapes are drawn outline only
                // and text is drawn with a null brush.
                if(currentBrush.Color == XColors.Transparent)
                    return null;

                return currentBrush;
            }
            set
            {
                currentBrush = value;
            }
        }

        /// <summary>
        /// Gets or sets the link brush fill/text color.
        /// </summary>
        /// <value>Color of the brush.</value>
        public XSolidBrush CurrentLinkBrush
        {
            get
            {
                if (currentLinkBrush == null)
                    currentLinkBrush = new XSolidBrush((XColor)CurrentBrush.Color);

                if (currentLinkBrush.Color == XColors.Transparent)
                    return null;

                return currentLinkBrush;
            }
            set
            {
                currentLinkBrush = value;
            }
        }

        /// <summary>
        /// Gets or sets the current pen for framing.
        /// </summary>
        /// <value>Color of the pen.</value>
        public XPen CurrentPen
        {
            get
            {
                if (currentPen == null)
                    currentPen = new XPen(XColors.Black) ;
                return currentPen;
            }
            set
            {
                currentPen = value;
            }
        }

        /// <summary>
        /// Gets or sets the old DPI value for translation.
        /// </summary>
        public double OldDPI
        {
            get => oldDPI;
            set
            {
                // A zero DPI would make every 72 / OldDPI conversion divide by zero, so it is
                // replaced by 1. Negative values are stored as given.
                if (value == 0.0 || Math.Abs(value) < double.Epsilon)
                {
                    oldDPI = 1.00;
                    return;
                }
                oldDPI = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FTPdfDoc"/> class.
        /// </summary>
        /// <param name="widthInCm">Width of the document in centimeter.</param>
        /// <param name="heightInCm">Height of the document in centimeter.</param>
        /// <param name="creator">Creator of the document</param>
        /// <param name="title">Title of the document</param>
        public FTPdfDoc(double widthInCm,double heightInCm,
            bool create_bookmarks,
            string creator,
            string title, string font_dir = null)
        {
            // The font resolver is global to PDFsharp and can be set only once per process. Later
            // instances therefore ignore their font_dir.
            if (!isFontResolverSet)
            {
                GlobalFontSettings.FontResolver = new FontResolver(in font_dir);
                isFontResolverSet = true;
            }

            // Page sizes are checked here, but the document is only created further down. An
            // invalid size leaves the global resolver already set.
            if (heightInCm <= 0.0)
                throw new ArgumentOutOfRangeException(nameof(heightInCm), "Value must be greater than 0.");
            if (widthInCm <= 0.0)
                throw new ArgumentOutOfRangeException(nameof(widthInCm), "Value must be greater than 0.");
            pdfSharpDoc = new PdfDocument
            {
                Options =
                {
                    CompressContentStreams = true
                }
            };
            
            if (!string.IsNullOrEmpty(title))
                SetTitle(title);
            if (!string.IsNullOrEmpty(creator))
                SetCreator(creator);
            // These defaults are in centimetres and are used by AddPage when no size is given.
            defaultHeight = heightInCm;
            defaultWidth = widthInCm;
            createBookmarks = create_bookmarks;
        }

        /// <summary>
        /// Saves this document to the specified filename and optionally open it with the default application associated with pdf files.
        /// </summary>
        /// <param name="filename">Filename to write to.</param>
        /// <param name="openAfterSave">Wether or not to open the document after saving it.</param>
        /// <returns>true, if saved successfully, otherwise false.</returns>
        public bool Save(string filename, bool openAfterSave)
        {
            if (pdfSharpDoc == null)
                throw new NullReferenceException("No inner pdf sharp pdfDocument.");
            try
            {
                // Any failure during saving is returned as false. The missing-document case above
                // throws instead.
                pdfSharpDoc.Save(filename);
            }
            catch (Exception)
            {
                return false;
            }

            if (openAfterSave)
                Process.Start(filename);
            return true;
        }

        /// <summary>
        /// Adds a new page to this document with the default width and height.
        /// </summary>
        /// <returns>true, if a new page was successfully added, otherwise false.</returns>
        public bool AddPage(string[] title_tree = null)
        {
            return AddPage(defaultWidth, defaultHeight, title_tree);
        }

        /// <summary>
        /// Adds a new page to this document.
        /// </summary>
        /// <param name="widthInCm">Width of the page in centimeter.</param>
        /// <param name="heightInCm">Height of the page in centimeter.</param>
        /// <returns>true, if a new page was successfully added, otherwise false.</returns>
        public bool AddPage(double widthInCm, double heightInCm, string[] title_tree = null)
        {
            if (pdfSharpDoc == null)
                return false;
            if (heightInCm <= 0.0)
                throw new ArgumentOutOfRangeException(nameof(heightInCm), "Value must be greater than 0.");
            if (widthInCm <= 0.0)
                throw new ArgumentOutOfRangeException(nameof(widthInCm), "Value must be greater than 0.");
            // Every drawing method works on currentPage only, so content always goes to the page
            // that was added last.
            currentPage = pdfSharpDoc.AddPage();
            currentPage.Height = new XUnit(heightInCm, XGraphicsUnit.Centimeter);
            currentPage.Width = new XUnit(widthInCm, XGraphicsUnit.Centimeter);
            // Bookmarks point at currentPage, so they have to be added after the page itself.
            if (createBookmarks)
                AddBookmark(title_tree);
            return true;
        }

        /// <summary>
        /// Sets the author of the pdf document.
        /// </summary>
        /// <param name="author">Author of the document</param>
        /// <returns>true, if the author string was set successfully, otherwise false.</returns>
        public bool SetAuthor(string author)
        {
            if (pdfSharpDoc == null)
                return false;
            pdfSharpDoc.Info.Author = author;
            return true;
        }

        /// <summary>
        /// Set the producer of the pdf document.
        /// </summary>
        /// <param name="creator">Creator of the document</param>
        /// <returns>true, if the creator string was set successfully, otherwise false.</returns>
        public bool SetCreator(string creator)
        {
            if (pdfSharpDoc == null)
                return false;
            pdfSharpDoc.Info.Creator = creator;
            return true;
        }

        /// <summary>
        /// Sets the keywords of the pdf document.
        /// </summary>
        /// <param name="keywords">Keywords of the document</param>
        /// <returns>true, if the keyword string was set successfully, otherwise false.</returns>
        public bool SetKeywords(string keywords)
        {
            if (pdfSharpDoc == null)
                return false;
            pdfSharpDoc.Info.Keywords = keywords;
            return true;
        }

        /// <summary>
        /// Sets the subject of the pdf document.
        /// </summary>
        /// <param name="subject">Subject of the document</param>
        /// <returns>true, if the subject string was set successfully, otherwise false.</returns>
        public bool SetSubject(string subject)
        {
            if (pdfSharpDoc == null)
                return false;
            pdfSharpDoc.Info.Subject = subject;
            return true;
        }

        /// <summary>
        /// Sets the title of the pdf document.
        /// </summary>
        /// <param name="title">Title of the document</param>
        /// <returns>true, if the title string was set successfully, otherwise false.</returns>
        public bool SetTitle(string title)
        {
            if (pdfSharpDoc == null)
                return false;
            pdfSharpDoc.Info.Title = title;
            return true;
        }

        /// <summary>
        /// Sets the date stamp in the document information section.
        /// </summary>
        /// <param name="date">The document date.</param>
        /// <returns>Returns true if the date was successfully set, otherwise false.</returns>
        public bool SetCreationDate(DateTime date)
        {
            if (pdfSharpDoc == null)
                return false;
            pdfSharpDoc.Info.CreationDate = date;
            return true;
        }

        public bool SetCreationDate(double date)
        {
            if (pdfSharpDoc == null)
                return false;
            try
            {
                pdfSharpDoc.Info.CreationDate = DateTime.FromOADate(date);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the stroke (outline) color.
        /// </summary>
        /// <param name="r">RGB-Red value in range 0-255</param>
        /// <param name="g">RGB-green value in range 0-255</param>
        /// <param name="b">RGB-blue value in range 0-255</param>
        /// <param name="a">Alpha value between 0 and 1. For no transparency (filling) use 1, as fully transparency use 0 (e.g. clear the area)</param>
        public void SetStrokeColor(byte r, byte g, byte b, double a)
        {
            try
            {
                XColor c = CreateColor(r, g, b, a);
                CurrentPen.Color = c;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the stroke (outline) color.
        /// </summary>
        /// <param name="r">RGB color, red value. Value must lie between 0 and 1</param>
        /// <param name="g">RGB color, green value. Value must lie between 0 and 1</param>
        /// <param name="b">RGB color, blue value. Value must lie between 0 and 1</param>
        /// <param name="a">Alpha value between 0 and 1. For no transparency (filling) use 1, as fully transparency use 0 (e.g. clear the area)</param>
        public void SetStrokeColor(double r, double g, double b, double a)
        {
            try
            {
                XColor c = CreateColor(r, g, b, a);
                CurrentPen.Color = c;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the stroke (outline) color.
        /// </summary>
        /// <param name="color">Stroke color</param>
        public void SetStrokeColor(Color color)
        {
            CurrentPen.Color = XColor.FromArgb(color.ToArgb());
        }

        /// <summary>
        /// Sets the amount of transparency to use when filling or stroking shapes, text, or images.
        /// </summary>
        /// <param name="r">RGB-Red value in range 0-255</param>
        /// <param name="g">RGB-green value in range 0-255</param>
        /// <param name="b">RGB-blue value in range 0-255</param>
        /// <param name="a">Alpha value between 0 and 1. For no transparency (filling) use 1, as fully transparency use 0 (e.g. clear the area)</param>
        public void SetFillColor(byte r, byte g, byte b, double a)
        {
            SetFillColor(r, g, b, a, false);
        }

        /// <summary>
        /// Sets the amount of transparency to use when filling or stroking shapes, text, or images.
        /// </summary>
        /// <param name="r">RGB-Red value in range 0-255</param>
        /// <param name="g">RGB-green value in range 0-255</param>
        /// <param name="b">RGB-blue value in range 0-255</param>
        /// <param name="a">Alpha value between 0 and 1. For no transparency (filling) use 1, as fully transparency use 0 (e.g. clear the area)</param>
        /// <param name="useForLink">Use this value only for linked text or objects</param>
        public void SetFillColor(byte r, byte g, byte b, double a, bool useForLink)
        {
            // A negative alpha with useForLink switches the link colour off, so linked text goes
            // back to the normal brush.
            if (useForLink && a < 0.0)
            {
                useLinkFillColor = false;
                return;
            }
            try
            {
                XColor c = CreateColor(r, g, b, a);
                SetFillColor(Color.FromArgb((int)Math.Round(c.A * 255), c.R, c.G, c.B), useForLink);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the amount of transparency to use when filling or stroking shapes, text, or images.
        /// </summary>
        /// <param name="r">RGB color, red value. Value must lie between 0 and 1</param>
        /// <param name="g">RGB color, green value. Value must lie between 0 and 1</param>
        /// <param name="b">RGB color, blue value. Value must lie between 0 and 1</param>
        /// <param name="a">Alpha value between 0 and 1. For no transparency (filling) use 1, as fully transparency use 0 (e.g. clear the area)</param>
        public void SetFillColor(double r, double g, double b, double a)
        {
            SetFillColor(r, g, b, a, false);
        }

        /// <summary>
        /// Sets the amount of transparency to use when filling or stroking shapes, text, or images.
        /// </summary>
        /// <param name="r">RGB color, red value. Value must lie between 0 and 1</param>
        /// <param name="g">RGB color, green value. Value must lie between 0 and 1</param>
        /// <param name="b">RGB color, blue value. Value must lie between 0 and 1</param>
        /// <param name="a">Alpha value between 0 and 1. For no transparency (filling) use 1, as fully transparency use 0 (e.g. clear the area)</param>
        /// <param name="useForLink">Use this value only for linked text or objects</param>
        public void SetFillColor(double r, double g, double b, double a, bool useForLink)
        {
            if (useForLink)
            {
                // Any negative component turns off the link colour instead of throwing. Values
                // above 1 still throw in CreateColor.
                if (r < 0.0 || g < 0.0 || b < 0.0 || a < 0.0)
                {
                    useLinkFillColor = false;
                    return;
                }
            }
            try
            {
                XColor c = CreateColor(r, g, b, a);
                SetFillColor(Color.FromArgb((int)Math.Round(c.A * 255), c.R, c.G, c.B), useForLink);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the color used for filling shapes, for text, and for images.
        /// </summary>
        /// <param name="color">Fill color</param>
        public void SetFillColor(Color color)
        {
            SetFillColor(color, false);
        }

        /// <summary>
        /// Sets the color used for filling shapes, for text, and for images.
        /// </summary>
        /// <param name="color">Fill color</param>
        /// <param name="useForLink"><c>true</c> if for linked text, <c>false</c> otherwise</param>
        public void SetFillColor(Color color, bool useForLink)
        {
            SetCurrentBrushColor(color, useForLink);
        }

        private void SetCurrentBrushColor(Color color, bool useForLink)
        {
            if(useForLink)
            {
                // The link brush is created on first use, and after that only its colour changes.
                // Setting a link colour always enables it for linked text.
                if(currentLinkBrush == null)
                    currentLinkBrush = new XSolidBrush(XColor.FromArgb(color.ToArgb()));

                currentLinkBrush.Color = XColor.FromArgb(color.ToArgb());
                useLinkFillColor = true;
                return;
            }

            if (currentBrush == null)
                currentBrush = new XSolidBrush(XColor.FromArgb(color.ToArgb()));
            
            currentBrush.Color = XColor.FromArgb(color.ToArgb());
        }

        private XColor CreateColor(byte r, byte g, byte b, double a)
        {
            if (a < 0.0 || a > 1.0)
                throw new ArgumentOutOfRangeException(nameof (a), "The value can only be between 0 and 1.");
            // Alpha is scaled from 0..1 to 0..255 and truncated, so 0.5 becomes 127, not 128.
            return XColor.FromArgb((int) (a * byte.MaxValue), r, g, b);
        }

        private XColor CreateColor(double r, double g, double b, double a)
        {
            if (a < 0.0 || a > 1.0)
                throw new ArgumentOutOfRangeException(nameof (a), "The value can only be between 0 and 1.");
            if (r < 0.0 || r > 1.0)
                throw new ArgumentOutOfRangeException(nameof (r), "The value can only be between 0 and 1.");
            if (g < 0.0 || g > 1.0)
                throw new ArgumentOutOfRangeException(nameof (g), "The value can only be between 0 and 1.");
            if (b < 0.0 || b > 1.0)
                throw new ArgumentOutOfRangeException(nameof (b), "The value can only be between 0 and 1.");
            // Each channel is truncated the same way. For example, r = 0.999 gives 254, and only
            // exactly 1.0 gives 255.
            return XColor.FromArgb((int)(a*byte.MaxValue), (int)(r*byte.MaxValue), (int)(g * byte.MaxValue), (int)(b * byte.MaxValue));
        }

        /// <summary>
        /// Sets the line style.
        /// </summary>
        /// <param name="dashStyle">Dash style of the line</param>
        public void SetLineDash(DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case DashStyle.Dash:
                    CurrentPen.DashStyle = XDashStyle.Dash;
                    break;
                case DashStyle.DashDot:
                    CurrentPen.DashStyle = XDashStyle.DashDot;
                    break;
                case DashStyle.DashDotDot:
                    CurrentPen.DashStyle = XDashStyle.DashDotDot;
                    break;
                case DashStyle.Dot:
                    CurrentPen.DashStyle = XDashStyle.Dot;
                    break;
                case DashStyle.Solid:
                    CurrentPen.DashStyle = XDashStyle.Solid;
                    break;
                // Unknown styles, including Custom, fall back to solid, and the dash offset is
                // always reset to 0.
                default:
                    CurrentPen.DashStyle = XDashStyle.Solid;
                    break;
            }
            CurrentPen.DashOffset = 0;
        }

        /// <summary>
        /// Sets the type of ending for each end of each line.
        /// </summary>
        /// <param name="cap">Cap style to set</param>
        public void SetLineCap(LineCap cap)
        {
            switch (cap)
            {
                case LineCap.Square:
                    CurrentPen.LineCap = XLineCap.Square;
                    break;
                case LineCap.Round:
                    CurrentPen.LineCap = XLineCap.Round;
                    break;
                default:
                    CurrentPen.LineCap = XLineCap.Flat;
                    break;
            }
        }

        /// <summary>
        /// Sets the LineJoin value.
        /// </summary>
        /// <param name="join">Join style to set</param>
        public void SetLineJoin(LineJoin join)
        {
            // Join values not listed here leave the pen's join unchanged.
            switch (join)
            {
                case LineJoin.Miter:
                case LineJoin.MiterClipped:
                    CurrentPen.LineJoin = XLineJoin.Miter;
                    break;
                case LineJoin.Bevel:
                    CurrentPen.LineJoin = XLineJoin.Bevel;
                    break;
                case LineJoin.Round:
                    CurrentPen.LineJoin = XLineJoin.Round;
                    break;
            }
        }

        /// <summary>
        /// Sets a custom line dash pattern for lines and paths.
        /// </summary>
        /// <param name="dash">An array of floats that specify a line dash pattern</param>
        /// <param name="offset">A value from 0 to 1 that controsl the distance into the dash pattern at which to start the cycle</param>
        /// <returns>Returns true if the dash style and pattern were successfully set, otherwise false</returns>
        public bool SetCustomLineDash(double[] dash, double offset)
        {
            // Dash lengths are divided by the pen width, so the pattern is measured in multiples
            // of the width. A width of 0 would divide by zero, so it is refused.
            if (CurrentPen.Width == 0.0)
                return false;
            // The dash style is switched to Custom before the array is built. A null dash array
            // throws at that point with the style already changed.
            CurrentPen.DashStyle = XDashStyle.Custom;
            double[] numArray = new double[dash.Length];
            int num = 0;
            foreach (double d in dash)
            {
                // With a pen width of 2, dash lengths {6, 2} become {3, 1}.
                numArray[num] = d / CurrentPen.Width;
                ++num;
            }
            CurrentPen.DashPattern = numArray;
            CurrentPen.DashOffset = offset;
            return true;
        }

        /// <summary>
        /// Parses & sets a custom line dash pattern for lines and paths. The parameter should have the same syntax
        /// as caro's dash style in regular expression form (without single & double quotes):
        /// "^\[([+-]?(?:[0-9]+(?:/.[0-9]*)?|/..[0-9]+)(?:[ ][+-]?(?:[0-9]+(?:/\.[0-9]*)?|/\.[0-9]+))*)\]([ ]([+-]?(?:[0-9]+(?:/\.[0-9]*)?|/\.[0-9]+)))?$"
        /// </summary>
        /// <param name="dashStyle">A string that specifies a custom line dash pattern</param>
        /// <returns>Returns true if the dash style and pattern were successfully set, otherwise false</returns>
        public bool SetCustomLineDash(string dashStyle)
        {
            if (CurrentPen.Width == 0.0)
                return false;
            // The style is set to Custom before the string is parsed, so a string that does not
            // match returns false with the style already changed.
            CurrentPen.DashStyle = XDashStyle.Custom;
            // The pattern must be a bracketed list, then a single space, then an offset. For
            // example, "[4 2] 1" gives a pattern of "4 2" and an offset of 1.
            Match match1 = new Regex("\\[(?<pat>.*)\\] (?<offset>.*)", RegexOptions.Singleline).Match(dashStyle);
            string str1 = match1.Success ? match1.Groups["pat"].Value : "";
            if (!match1.Success)
                return false;
            // The pattern group never contains its brackets, so an empty pattern such as "[] 0"
            // resets the pen to solid lines.
            if (str1 == "")
            {
                SetLineDash(DashStyle.Solid);
            }
            else
            {
                // Pattern entries must be separated by single spaces. Repeated spaces produce
                // empty entries, and double.Parse throws on them.
                string[] strArray = str1.Split(' ');
                double[] dArray = new double[strArray.Length];
                for (int index = 0; index < dArray.Length; ++index)
                    dArray[index] = double.Parse(strArray[index], CultureInfo.InvariantCulture) / CurrentPen.Width;
                CurrentPen.DashPattern = dArray;
                CurrentPen.DashOffset = double.Parse(match1.Groups["offset"].Value, CultureInfo.InvariantCulture);
            }
            return true;
        }

        /// <summary>
        /// Sets the width of the line.
        /// </summary>
        /// <param name="width">Width of the line</param>
        public void SetLineWidth(double width)
        {
            // Widths come in at OldDPI units and are converted to points. At 300 DPI, a width of
            // 25 becomes 6 pt.
            width = width * 72.0 / OldDPI;
            // Values smaller than double.Epsilon are set to exactly 0. The custom dash setters
            // check for a width of 0 and refuse it.
            if (Math.Abs(width) < double.Epsilon)
            {
                CurrentPen.Width = 0.0;
            }
            else
            {
                CurrentPen.Width = width;
            }
        }

        /// <summary>
        /// Finds or creates the cached graphics object for the current page and saves its state. It
        /// then applies CurrentMatrix. Every caller must call Restore with the returned state, or
        /// the matrix stays applied for later drawing.
        /// </summary>
        private XGraphics getXGraphics(out XGraphicsState gs)
        {
            XGraphics graphics;
            // This requires currentPage to be non-null, which is why the public drawing methods
            // check it first.
            if (!graphicsContexts.TryGetValue(currentPage, out graphics))
            {
                graphics = XGraphics.FromPdfPage(currentPage);
                graphicsContexts.Add(currentPage, graphics);
            }
            gs = graphics.Save();

            graphics.MultiplyTransform(CurrentMatrix);
            return graphics;
        }

        /// <summary>
        /// Draws a line from one position to another.
        /// </summary>
        /// <param name="x1">X-axis of start position</param>
        /// <param name="y1">Y-axis of start position</param>
        /// <param name="x2">X-axis of end position</param>
        /// <param name="y2">Y-axis of end position</param>
        /// <returns>Returns true if the line was successfully drawn, otherwise false</returns>
        public bool DrawLine(double x1, double y1, double x2, double y2)
        {
            if (currentPage == null)
                return false;
            x1 *= 72.0 / OldDPI;
            x2 *= 72.0 / OldDPI;
            y1 *= 72.0 / OldDPI;
            y2 *= 72.0 / OldDPI;
            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                xGr.DrawLine(CurrentPen, x1, y1, x2, y2);
            }
            finally
            {
                xGr.Restore(gs);
            }

            return true;
        }

        /// <summary>
        /// Draws a sequence of connected lines.
        /// </summary>
        /// <param name="points">An array of points, where the value of X at index x is stored in the array at [2 * x] and Y is
        /// stored at index [2 * x + 1]</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool DrawPolyline(double[] points)
        {
            if (currentPage == null)
                return false;
            if (points == null)
                throw new ArgumentNullException(nameof (points));
            // At least two points are required. The first point is the start of the line and the
            // remaining coordinates go to DrawLines.
            if (points.Length % 2 != 0 || points.Length < 4)
                throw new ArgumentException("The number of elements has to be even and greater or equals 4", nameof (points));
            // The pts array holds the remaining coordinates flat, as x, y pairs, after conversion
            // to points.
            double[] pts = new double[points.Length - 2];
            double x = points[0] * 72.0 / OldDPI;
            double y = points[1] * 72.0 / OldDPI;
            for (int index = 2; index < points.Length; ++index)
                pts[index - 2] = points[index] * 72.0 / OldDPI;

            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                xGr.DrawLines(CurrentPen, x, y, pts);
            }
            finally
            {
                xGr.Restore(gs);
            }

            return true;
        }

        /// <summary>
        /// Draws a closed shape consisting of a sequence of lines.
        /// </summary>
        /// <param name="points">An array of points, where the value of X at index x is stored in the array at [2 * x] and Y is
        /// stored at index [2 * x + 1]</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool DrawPolygon(double[] points)
        {
            if (currentPage == null)
                return false;
            if (points == null)
                throw new ArgumentNullException(nameof (points));
            if (points.Length % 2 != 0 || points.Length < 4)
                throw new ArgumentException("The number of elements has to be even and greater or equals 4", nameof (points));
            XPoint[] pts = new XPoint[points.Length / 2];
            int index1 = 0;
            for (int index2 = 0; index2 < points.Length; index2 += 2)
            {
                pts[index1] = new XPoint(points[index2] * 72.0 / OldDPI, points[index2 + 1] * 72.0 / OldDPI);
                ++index1;
            }

            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                // The alternate fill mode leaves overlapping parts of a self-intersecting polygon
                // unfilled.
                xGr.DrawPolygon(CurrentPen, CurrentBrush, pts, XFillMode.Alternate);
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>
        /// Draws a circle with a given center and radius.
        /// </summary>
        /// <param name="centerX">X-axis of the circles center</param>
        /// <param name="centerY">Y-axis of the circles center</param>
        /// <param name="radius">Radius of the circle</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool DrawCircle(double centerX, double centerY, double radius)
        {
            if (currentPage == null)
                return false;

            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                // The circle is drawn in its bounding square. At 300 DPI, a radius of 150 at (300,
                // 300) gives a 72 pt square starting at (36, 36).
                xGr.DrawEllipse(CurrentPen, CurrentBrush, (centerX - radius) * 72.0 / OldDPI, (centerY - radius) * 72.0 / OldDPI, radius * 2.0 * 72.0 / OldDPI, radius * 2.0 * 72.0 / OldDPI);
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>
        /// Draws an ellipse specified by a bounding rectangle.
        /// </summary>
        /// <param name="x">X-axis of the top left corner of the bounding rectangle</param>
        /// <param name="y">Y-axis of the top left corner of the bounding rectangle</param>
        /// <param name="right">X-axis of the bottom right corner of the bounding rectangle</param>
        /// <param name="bottom">Y-axis of the bottom right corner of the bounding rectangle</param>
        /// <returns>Returns true of the ellipse was draw succesfully, otherwise false</returns>
        public bool DrawEllipse(double x, double y, double right, double bottom)
        {
            if (currentPage == null)
                return false;

            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                // Width and height come from right minus x and bottom minus y. If right is less
                // than x, the width is negative.
                xGr.DrawEllipse(CurrentPen, CurrentBrush, x * 72.0 / OldDPI, y * 72.0 / OldDPI, (right - x) * 72.0 / OldDPI, (bottom - y) * 72.0 / OldDPI);
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>
        /// Draws an arc representing a portion of an ellipse specified by a pair of coordinates, a width, and a height.
        /// </summary>
        /// <param name="x">X-axis of the top left corner of the bounding rectangle</param>
        /// <param name="y">Y-axis of the top left corner of the bounding rectangle</param>
        /// <param name="right">X-axis of the bottom right corner of the bounding rectangle</param>
        /// <param name="bottom">Y-axis of the bottom right corner of the bounding rectangle</param>
        /// <param name="start_ang">Angle in degrees measured clockwise from the x-axis to the starting point of the arc</param>
        /// <param name="end_ang">Angle in degrees measured clockwise from the x-axis to the ending point of the arc</param>
        /// <returns>Returns true if the arc was successfully drawn, otherwise false</returns>
        public bool DrawArc(double x, double y, double right, double bottom, double start_ang, double end_ang)
        {
            if (currentPage == null)
                return false;
            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                // The sweep is the end angle minus the start angle, since PDFsharp reads the last
                // argument as the sweep angle in degrees.
                xGr.DrawArc(CurrentPen, new XRect((float)(x * 72.0 / OldDPI),
                    (float)(y * 72.0 / OldDPI), (float)((right - x) * 72.0 / OldDPI), (float)((bottom - y) * 72.0 / OldDPI)), start_ang, end_ang - start_ang);
            }
            finally
            {
                xGr.Restore(gs);
            }

            return true;
        }

        /// <summary>
        /// Draws a string and can align it.
        /// </summary>
        /// <param name="x">Position of the vertical anchor point</param>
        /// <param name="y">Position of the horizontal anchor point</param>
        /// <param name="text">The string to write</param>
        /// <param name="vAlign">Vertical alignment: 0 = Top, 1 = Center, 2 = Bottom</param>
        /// <param name="hAlign">Horizontal alignment: 0 = Left, 1 = Center, 2 = Right</param>
        /// <returns>Returns true if the text was successfully drawn, otherwise false</returns>
        public bool DrawText(double x, double y, string text, int vAlign, int hAlign)
        {
            return DrawText(x, y, text, (VerticalAlignment)vAlign, (HorizontalAlignment)hAlign, false, -1);
        }

        /// <summary>
        /// Draws a linked string and can align it.
        /// </summary>
        /// <param name="x">Position of the vertical anchor point</param>
        /// <param name="y">Position of the horizontal anchor point</param>
        /// <param name="text">The string to write</param>
        /// <param name="vAlign">Vertical alignment: 0 = Top, 1 = Center, 2 = Bottom</param>
        /// <param name="hAlign">Horizontal alignment: 0 = Left, 1 = Center, 2 = Right</param>
        /// <param name="useAsLink"><c>true</c> if the text should be a link, <c>false</c> otherwise</param>
        /// <param name="destinationPage">The destination page if the text is a link</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool DrawText(double x, double y, string text, int vAlign, int hAlign, bool useAsLink, int destinationPage)
        {
            return DrawText(x, y, text, (VerticalAlignment)vAlign, (HorizontalAlignment)hAlign, useAsLink, destinationPage);
        }

        /// <summary>
        /// Draws a string and can align it.
        /// </summary>
        /// <param name="x">Position of the vertical anchor point</param>
        /// <param name="y">Position of the horizontal anchor point</param>
        /// <param name="text">The string to write</param>
        /// <param name="vAlign">Vertical alignment</param>
        /// <param name="hAlign">Horizontal alignment</param>
        /// <returns>Returns true if the text was successfully drawn, otherwise false</returns>
        public bool DrawText(double x, double y, string text, VerticalAlignment vAlign, HorizontalAlignment hAlign)
        {
            return DrawText(x, y, text, vAlign, hAlign, false, -1);
        }

        /// <summary>
        /// Draws a linked string and can align it.
        /// </summary>
        /// <param name="x">Position of the vertical anchor point</param>
        /// <param name="y">Position of the horizontal anchor point</param>
        /// <param name="text">The string to write</param>
        /// <param name="vAlign">Vertical alignment</param>
        /// <param name="hAlign">Horizontal alignment</param>
        /// <param name="useAsLink"><c>true</c> if the text should be a link, <c>false</c> otherwise</param>
        /// <param name="destinationPage">The destination page if the text is a link</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool DrawText(double x, double y, string text, VerticalAlignment vAlign,
          HorizontalAlignment hAlign, bool useAsLink, int destinationPage, string external_link=null)
        {
            XRect rect;
            x = x*72.0/OldDPI;
            y = y*72.0/OldDPI;
            XFont f = useAsLink ? CurrentLinkFont : CurrentFont;
            // check for glyphs - this is a shitty implementation, but there
            // is no way to directly measure a text without an actual
            // XGraphics instance, and there is no way to get a fallback font
            // from a XFont, which means we have to guess in the end.
            rect = new XRect();
            double width;
            width = 0;

            var style = (FontStyle)f.Style;
            var font = new Font(f.FontFamily.Name, (float)f.Size, style);
            // The GDI font handle from ToHfont is released by the guard when the block ends.
            // Without it, each call would leak one GDI object.
            using (var hFont = new RaiiGuard<nint>(font.ToHfont(), handle => { var result = Interop.DeleteObject(handle); })) {
                // If the requested font lacks any glyph of the text, a fallback font that has them
                // all is looked up. If none is found, the original font is kept and the text is
                // drawn as is.
                if (!Interop.FontHasAllGlyphs(text, hFont.Value)) {
                    var fallback_font = GetFallbackFont(text, f);
                    if (fallback_font != null) f = fallback_font;
                }
            }

            // The glyph check above runs before this page check, so it costs work even when no
            // page exists and the call returns false.
            if (currentPage == null) return false;
            XGraphics xGr;
            // One XGraphics is kept per page and reused. PDFsharp allows only one active graphics
            // object per page, so creating a new one each call would fail.
            if (!graphicsContexts.TryGetValue(currentPage, out xGr)) {
                xGr = XGraphics.FromPdfPage(currentPage);
                graphicsContexts.Add(currentPage, xGr);
            }
            try {
                var lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                foreach (var str in lines) {
                    // Each line is placed below the previous one by that line's measured height.
                    // The first line gets no shift because rect starts empty with height 0.
                    y += rect.Height;
                    // The destination page is passed as -1 here because the link annotation is
                    // added once for the whole block below, not once per line.
                    if (!DrawTextSingleLine(xGr, x, y, str, f, vAlign, hAlign, useAsLink, -1, out rect))
                        return false;
                    if (rect.Width > width)
                        width = rect.Width;
                }
                if (useAsLink) {
                    // The link area spans the widest line but uses the X, Y and height of the last
                    // line only.
                    rect = new XRect(rect.X, rect.Y, width, rect.Height);
                    // The rectangle is measured in world coordinates, after the current matrix. It
                    // is mapped back to default page space because annotation rectangles are
                    // placed in page coordinates.
                    XGraphicsState lgs = xGr.Save();
                    try {
                        xGr.MultiplyTransform(CurrentMatrix);
                        rect = xGr.Transformer.WorldToDefaultPage(rect);
                    }
                    finally {
                        xGr.Restore(lgs);
                    }
                        try {
                            if (external_link != null) {
                                var ll = external_link.ToUpper();
                                // Only these prefixes, compared without regard to case, create a
                                // web link. Any other non-null external_link is treated as a file
                                // path.
                                if (ll.StartsWith("HTTP:") || ll.StartsWith("HTTPS:") || ll.StartsWith("WWW:")) {
                                    currentPage.AddWebLink(new PdfRectangle(rect), external_link);
                                    return true;
                                }

                                try {
                                    // GetFullPath throws on a malformed path, and the inner catch
                                    // then turns that into a false return. A path that parses is
                                    // linked even if the file does not exist.
                                    var full_path = Path.GetFullPath(external_link);
                                    if (full_path != null) {
                                        currentPage.AddFileLink(new PdfRectangle(rect), external_link);
                                        return true;
                                    }
                                }
                                catch
                                {
                                }
                                
                                return false;
                            }
                        }
                        catch
                        {
                        }
                        // A document link is made only for page numbers of 1 or more, since pages
                        // are numbered from 1. External links return before reaching this point.
                        if (destinationPage > 0)
                            currentPage.AddDocumentLink(new PdfRectangle(rect), destinationPage);
                }
            }
            catch {
            }
            return true;
        }

        /// <summary>
        /// Draws one line of text
        /// </summary>
        /// <param name="useAsLink"><c>true</c> if it's a link text, <c>false</c> otherwise</param>
        /// <param name="rect">The text's bounding rectangle</param>
        public bool DrawTextSingleLine(XGraphics xGr, double x, double y, string text, XFont font, VerticalAlignment vAlign,
           HorizontalAlignment hAlign, bool useAsLink, int destinationPage, out XRect rect)
        {
            rect = new XRect();
            if (currentPage == null)
                return false;
            // Text is measured before the current matrix is applied, so the alignment offsets are
            // in the font's unscaled units.
            XSize xsize = xGr.MeasureString(text, font);
            XGraphicsState gs = xGr.Save();
            xGr.MultiplyTransform(CurrentMatrix);
            switch (hAlign)
            {
                case HorizontalAlignment.Left:
                    // The small offsets are fractions of the line height. For a 10 pt line height,
                    // Left moves right by 1.2 pt and Right moves further left by 1.1 pt.
                    x += xsize.Height * 0.12;
                    break;
                case HorizontalAlignment.Center:
                    x -= xsize.Width / 2.0;
                    break;
                case HorizontalAlignment.Right:
                    x -= xsize.Width;
                    x -= xsize.Height * 0.11;
                    break;
            }
            switch (vAlign)
            {
                case VerticalAlignment.Top:
                    // For a line height of 20 pt, Top lifts y by 0.68 pt, Center by 10 + 1.2 pt,
                    // and Bottom by 20 + 2.2 pt.
                    y -= 0.034 * xsize.Height;
                    break;
                case VerticalAlignment.Center:
                    y -= xsize.Height / 2.0;
                    y -= xsize.Height * 0.06;
                    break;
                case VerticalAlignment.Bottom:
                    y -= xsize.Height;
                    y -= xsize.Height * 0.11;
                    break;
            }

            // The returned rectangle is the drawn box after alignment. DrawText uses it to stack
            // lines and to place the link.
            rect = new XRect(x, y, xsize.Width, xsize.Height );

            // The link brush is used only after a link fill colour has been set. Otherwise linked
            // text uses the normal brush.
            if (useAsLink && useLinkFillColor)
                xGr.DrawString(text,font,CurrentLinkBrush, rect, XStringFormats.TopLeft );
            else
                xGr.DrawString(text, font, CurrentBrush, rect, XStringFormats.TopLeft);
            // The matrix is applied inside Save and Restore, so it does not build up on the shared
            // per-page graphics object.
            xGr.Restore(gs);

            return true;
        }

        /// <summary>
        /// Draws a .NET <see cref="System.Drawing.Image"/> to the pdf output
        /// </summary>
        /// <param name="image">The RGB image to draw</param>
        /// <param name="x">X position of top left corner of the output</param>
        /// <param name="y">Y position of top left corner of the output</param>
        /// <param name="width">Fixed image width in pdf output</param>
        /// <param name="height">Fixed image height in pdf output</param>
        /// <returns>Returns true on successfully load image and draw it</returns>
        public bool DrawImage(System.Drawing.Image image, double x, double y, double width, double height)
        {
            if (currentPage == null || image == null)
                return false;

            try
            {
                // A clone is drawn instead of the caller's image, so the caller keeps ownership of
                // the original.
                image = (System.Drawing.Image) image.Clone();
                using (XImage xImage = FromGdiPlusImage(image))
                    return DrawImage(xImage, x, y, width, height);
            }
            catch (Exception)
            {
                // wasn't a norm JPEG and wasn't a norm PNG, let's
                // try the legacy .NET methods...
            }

            try
            {
                using (var memory_stream = new System.IO.MemoryStream())
                {
                    // Second attempt: the clone is encoded again in its original format and loaded
                    // from a stream. Both failures give false.
                    image.Save(memory_stream, image.RawFormat);
                    memory_stream.Position = 0;
                    using (XImage xImage = XImage.FromStream(memory_stream))
                        return DrawImage(xImage, x, y, width, height);
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Draws an image from file to the pdf output
        /// </summary>
        /// <param name="filename">Path to image file</param>
        /// <param name="x">X position of top left corner of the output</param>
        /// <param name="y">Y position of top left corner of the output</param>
        /// <param name="width">Fixed image width in pdf output</param>
        /// <param name="height">Fixed image height in pdf output</param>
        /// <returns>Returns true on successfully load image and draw it</returns>
        public bool DrawImage(string filename, double x, double y, double width, double height)
        {
            return DrawImage(filename, x, y, width, height, false);
        }

        /// <summary>
        /// Draws an image from file to the pdf output
        /// </summary>
        /// <param name="filename">Path to image file</param>
        /// <param name="x">X position of top left corner of the output</param>
        /// <param name="y">Y position of top left corner of the output</param>
        /// <param name="width">Fixed image width in pdf output</param>
        /// <param name="height">Fixed image height in pdf output</param>
        /// <param name="useStream">If true, a stream will not lock the file image and saving is possible at after</param>
        /// <returns>Returns true on successfully load image and draw it</returns>
        public bool DrawImage(string filename, double x, double y, double width, double height, bool useStream)
        {
            if (!File.Exists(filename)) return false;
            try
            {
                if (useStream)
                {
                    // The stream path opens the file read-only and closes it once drawing is done.
                    using (FileStream image = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    using (var xImage = XImage.FromStream(image))
                        return DrawImage(xImage, x, y, width, height);
                }
                else
                {
                    using (var xImage = XImage.FromFile(filename))
                        return DrawImage(xImage, x, y, width, height);
                }
            }
            catch (Exception)
            {                
                return false;
            }
        }

        /// <summary>
        /// Private method to draw the image
        /// </summary>
        /// <param name="image">An <see cref="XImage"/> object</param>
        /// <param name="x">X position of top left corner of the output</param>
        /// <param name="y">Y position of top left corner of the output</param>
        /// <param name="width">Fixed image width in pdf output</param>
        /// <param name="height">Fixed image height in pdf output</param>
        /// <returns>Returns true on successfully load image and draw it</returns>
        private bool DrawImage(XImage image, double x, double y, double width, double height)
        {
            if (currentPage == null || image == null)
                return false;
            try
            {
                XGraphicsState gs;
                XGraphics xGr = getXGraphics(out gs);
                try
                {
                    // A width or height of 1 or less means natural size, which is the pixel count
                    // treated as OldDPI units. For example, 600 px at 300 DPI gives 144 pt.
                    if (width > 1.0 && height > 1.0)
                        xGr.DrawImage(image, x * 72.0 / OldDPI, y * 72.0 / OldDPI, width * 72.0 / OldDPI, height * 72.0 / OldDPI);
                    else
                        xGr.DrawImage(image, x * 72.0 / OldDPI, y * 72.0 / OldDPI, image.PixelWidth * 72 / OldDPI, image.PixelHeight * 72 / OldDPI);
                }
                finally
                {
                    xGr.Restore(gs);
                }
            }
            catch (Exception)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Draws a .NET image metafile to the pdf output.
        /// </summary>
        /// <param name="filename">Path to image file.</param>
        /// <param name="x">X position of top left corner of the output.</param>
        /// <param name="y">Y position of top left corner of the output.</param>
        /// <param name="scaleX">Scale factor for image (width).</param>
        /// <param name="scaleY">Scale factor for image (height).</param>
        /// <returns>false if the file name could not be found.</returns>
        public bool DrawMetafile(string filename, double x, double y, double scaleX, double scaleY)
        {
            if (currentPage == null)
                return false;
            if (!System.IO.File.Exists(filename))
                throw new System.IO.FileNotFoundException("A file with the given name does not exist.", filename);
            // The bitmap size is scaled from OldDPI units to points and then by the scale factors.
            // x and y are converted from OldDPI units to points as well.
            Bitmap bitmap = new Bitmap(Image.FromFile(filename));
            double num1 = (double) bitmap.Width * 72.0 / OldDPI * scaleX;
            double num2 = (double) bitmap.Height * 72.0 / OldDPI * scaleY;
            // The resolution is stamped on the bitmap so that its embedded size agrees with
            // OldDPI.
            bitmap.SetResolution((float)OldDPI, (float)OldDPI);

            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                using (XImage xImage = FromGdiPlusImage(bitmap))
                    xGr.DrawImage(xImage, x * 72.0 / OldDPI, y * 72.0 / OldDPI, num1, num2);
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>Sets a matrix for transformation on all subsequent objects drawn, such as text, paths, and images.</summary>
        /// <param name="matrix">
        /// Double array with 9 entries:
        /// Dimension 1: [a11, a12, a21, a22, x0, y0]
        /// Description of matrix
        /// [11 12 13]
        /// [x 21 22 23]
        /// [x x 31 32 33]
        /// where 
        /// 11 (a11) scale in x (usually 1)
        /// 22 (a22) scale in y (usually -1)
        /// 21 (a21) not used (no skewing in pdf)
        /// 12 (a12) not used
        /// 13 (x0) offset in x (usually 0)
        /// 23 (y0) offset in y (depends on image size)
        /// </param>
        public void SetTransformationMatrix(double[] matrix)
        {
            if (matrix == null)
                throw new ArgumentNullException(nameof (matrix));
            if (matrix.Length != 9)
                throw new ArgumentException("The array has to have a length of 9.");
            // Only entries 0, 1, 3, 4, 6 and 7 of the 3x3 array are used, in row-major order. The
            // offsets are converted from OldDPI units to points, while the scale and rotation
            // entries are kept as given.
            XMatrix xMatrix = new XMatrix(matrix[0], matrix[1], matrix[3], matrix[4], matrix[6] * 72.0 / OldDPI, matrix[7] * 72.0 / OldDPI);
            CurrentMatrix = xMatrix;
        }

        /// <summary>
        /// Resets the transformation matrix to identity.
        /// </summary>
        public void ResetTransformationMatrix()
        {
            CurrentMatrix = new XMatrix();
        }

        /// <summary>
        /// Moves graphics context to new origin (only works of transformation matrix is not identity)
        /// </summary>
        /// <param name="x">Move in x direction.</param>
        /// <param name="y">Move in y direction.</param>
        /// <returns>true, if successful</returns>
        public bool Translate(double x, double y)
        {
            if (currentPage == null)
                return false;
            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                // The transform is applied to the graphics object, which already holds
                // CurrentMatrix. The combined result is then copied back into CurrentMatrix.
                xGr.TranslateTransform(x * 72.0 / OldDPI, y * 72.0 / OldDPI);
                // The combined transform is read before Restore, because Restore would discard it.
                CurrentMatrix = xGr.Transform;
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>
        /// Scales objects subsequently drawn (only works of transformation matrix is not identity)
        /// </summary>
        /// <param name="scaleX">How much to scale x direction.</param>
        /// <param name="scaleY">How much to scale y direction.</param>
        public bool Scale(double scaleX, double scaleY)
        {
            if (currentPage == null)
                return false;
            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                xGr.ScaleTransform(scaleX, scaleY);
                CurrentMatrix = xGr.Transform;
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>
        /// Rotates graphics subsequently drawn with given angle in degrees (only works of transformation matrix is not identity)
        /// </summary>
        /// <param name="angleDegree">Angle to rotate in degrees.</param>
        public bool Rotate(double angleDegree)
        {
            if (currentPage == null)
                return false;
            XGraphicsState gs;
            XGraphics xGr = getXGraphics(out gs);
            try
            {
                xGr.RotateTransform(angleDegree);
                CurrentMatrix = xGr.Transform;
            }
            finally
            {
                xGr.Restore(gs);
            }
            return true;
        }

        /// <summary>
        /// This cache maps each page to its graphics object for the life of the document. Entries
        /// are never removed.
        /// </summary>
        private readonly Dictionary<PdfPage, XGraphics> graphicsContexts = new Dictionary<PdfPage, XGraphics>();

        /// <summary>
        /// Draws a string as link and can align it.
        /// </summary>
        /// <param name="x">Position of the vertical anchor point.</param>
        /// <param name="y">Position of the horizontal anchor point.</param>
        /// <param name="text">The string to write.</param>
        /// <param name="vAlign">Vertical alignment.</param>
        /// <param name="hAlign">Horizontal alignment</param>
        /// <param name="destinationPage">The target page where the link points to (index starts at 1).</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool DrawTextLink(double x, double y, string text, VerticalAlignment vAlign, HorizontalAlignment hAlign, int destinationPage,
            string external_link=null)
        {
            return DrawText(x, y, text, vAlign, hAlign, true, destinationPage, external_link);
        }

        /// <summary>
        /// Draws a string as a link and can align it.
        /// </summary>
        /// <param name="x">Position of the vertical anchor point.</param>
        /// <param name="y">Position of the horizontal anchor point.</param>
        /// <param name="text">The string to write.</param>
        /// <param name="vAlign">Vertical alignment: 0 = Top, 1 = Center, 2 = Bottom</param>
        /// <param name="hAlign">Horizontal alignment: 0 = Left, 1 = Center, 2 = Right</param>
        /// <param name="destinationPage">The target page where the link points to (index starts as 1)>.</param>
        public bool DrawTextLink(double x, double y, string text, int vAlign, int hAlign, int destinationPage)
        {
            return DrawTextLink(x, y, text, (VerticalAlignment)vAlign, (HorizontalAlignment)hAlign, destinationPage, null);
        }

        public bool DrawTextExternalLink(double x, double y, string text, int vAlign, int hAlign, string external_link)
        {
            // A destination page of 0 means no internal link. Only the external target is used.
            return DrawTextLink(x, y, text, (VerticalAlignment)vAlign, (HorizontalAlignment)hAlign, 0, external_link);
        }

        /// <summary>
        /// Defines the board font for link text
        /// </summary>
        /// <param name="fontname">Name of the font</param>
        /// <param name="fontsize">Size in points</param>
        /// <param name="bold">Bold, 1 = true, 0 = false</param>
        /// <param name="italic">Italic, 1 = true, 0 = false</param>
        /// <param name="underline">Underline, 1 = true, 0 = false</param>
        /// <param name="strikeout">Strikeout, 1 = true, 0 = false</param>
        public void UseLinkFont(string fontname, double fontsize, int bold, int italic, int underline, int strikeout)
        {
            UseFont(fontname, fontsize, bold, italic, underline, strikeout, true);
        }

        /// <summary>
        /// Add a new bookmark
        /// </summary>
        public void AddBookmark(string[] title_tree)
        {
            try
            {
                if (title_tree != null)
                {
                    PdfOutline parent = null;
                    foreach (var full_title in title_tree)
                    {
                        // Outline nodes are shared by their full key across pages. A title path
                        // that already exists keeps pointing at the first page that created it.
                        if (!pages.ContainsKey(full_title))
                        {
                            // Text after the last colon is dropped from the shown title, so keys
                            // such as "Intro:1" and "Intro:2" are distinct but both display as
                            // "Intro". A colon at index 0 is kept.
                            var index = full_title.LastIndexOf(':');
                            var title = index > 0 ? full_title.Substring(0, index) : full_title;
                            // The first element of the tree becomes a bold black top-level entry.
                            // Each later element is nested under the one before it.
                            if (parent == null)
                                pages[full_title] = pdfSharpDoc.Outlines.Add(title, currentPage, true,
                                    PdfOutlineStyle.Bold, XColors.Black);
                            else
                                pages[full_title] = parent.Outlines.Add(title, currentPage, true);
                        }
                        parent = pages[full_title];
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Defines the board font settings
        /// </summary>
        /// <param name="fontname">Name of the font</param>
        /// <param name="fontsize">Size in points</param>
        /// <param name="bold">Bold, 1 = true, 0 = false</param>
        /// <param name="italic">Italic, 1 = true, 0 = false</param>
        /// <param name="underline">Underline, 1 = true, 0 = false</param>
        /// <param name="strikeout">Strikeout, 1 = true, 0 = false</param>
        public void UseFont(string fontname, double fontsize, int bold, int italic, int underline, int strikeout)
        {
            UseFont(fontname, fontsize, bold, italic, underline, strikeout, false);
        }

        // Start off by enumerating all font families from the system
        // registry and building a global fallback dictionary
        private static Dictionary<string, List<string>> fontFallbackMap = new Dictionary<string, List<string>>();
        private static List<string> lastResortFontFallbacks = new List<string>();

        /// <summary>
        /// The fallback map is built once per process, so fonts installed later are not seen.
        /// </summary>
        static FTPdfDoc()
        {
            UpdateFontFallbackMap();
        }

        /// <summary>
        /// The default font is the system UI font, with Unicode encoding so that non-Latin text can
        /// be embedded.
        /// </summary>
        private static XImage FromGdiPlusImage(System.Drawing.Image image)
        {
            // PDFsharp's core build takes images as streams; a GDI+ image goes in as PNG.
            var stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        private static XFont MakeDefaultFont()
        {
            var font = SystemFonts.DefaultFont;
            var style = (XFontStyle)font.Style;
            return new XFont(font.FontFamily.Name, font.Size, style,
                new XPdfFontOptions(PdfFontEncoding.Unicode));
        }
        private static void UpdateFontFallbackMap()
        {
            // The values under this registry key list the linked fonts for each font. Each entry
            // is a file and face pair separated by commas.
            var root_key_path = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\FontLink\\SystemLink";

            // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\FontLink\SystemLink
            var temp_font_fallback_map = new Dictionary<string, List<string>>();
            try
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(root_key_path))
                {
                    foreach (var key_name in key.GetValueNames())
                    {
                        var fallback_list = new List<string>(key.ValueCount);
                        if (key.GetValueKind(key_name) == Microsoft.Win32.RegistryValueKind.MultiString)
                            foreach (var fallback in (string[])key.GetValue(key_name))
                                fallback_list.Add(fallback.Split(',')[1]); // This will throw if registry format changes
                        temp_font_fallback_map.Add(key_name, fallback_list);
                    }

                    // The map is replaced only after every value has been read, so a failure part
                    // way through never leaves it half built.
                    fontFallbackMap = temp_font_fallback_map;
                }
            }
            catch
            {
            }

            // Find fallbacks if per-font fallback map incomplete
            if (!fontFallbackMap.ContainsKey("Arial"))
            {
                var fallback_font_list = new List<string> { "Arial Unicode MS" };
                var target_fonts = new[] { FontFamily.GenericSansSerif.GetName(0), "Segoe UI", "Microsoft Sans Serif", "Tahoma" };
                foreach (var fontKey in target_fonts)
                {
                    if (fontFallbackMap.ContainsKey(fontKey))
                    {
                        fallback_font_list.AddRange(fontFallbackMap[fontKey]);
                        break;
                    }
                }

                fontFallbackMap.Add("Arial", fallback_font_list);
            }
            // This list is the same object as the Arial entry, not a copy.
            lastResortFontFallbacks = fontFallbackMap["Arial"];
        }
        /// <summary>
        /// Fonts are tried in list order, and the first one that covers every glyph of the text
        /// wins. It returns null if none does.
        /// </summary>
        private static XFont GetFallbackFont(in string text, in XFont wanted_font, in List<string> fallbacks)
        {
            foreach (var fallback in fallbacks)
            {
                var style = (FontStyle)wanted_font.Style;
                var font_fallback = new Font(fallback, (float)wanted_font.Size, style);
                using (var hFont = new RaiiGuard<nint>(font_fallback.ToHfont(), handle => { var result = Interop.DeleteObject(handle); }))
                {
                    if (Interop.FontHasAllGlyphs(text, hFont.Value))
                    {
                        try
                        {
                            // Some fallback fonts cannot be created in the requested style, so
                            // creation is retried in the regular style.
                            return new XFont(fallback, wanted_font.Size, wanted_font.Style,
                                new XPdfFontOptions(PdfFontEncoding.Unicode));
                        }
                        catch
                        {
                            return new XFont(fallback, wanted_font.Size, XFontStyle.Regular,
                                new XPdfFontOptions(PdfFontEncoding.Unicode));
                        }
                    }
                }
            }

            return null;
        }
        private XFont GetFallbackFont(string text, XFont wanted_font)
        {
            try
            {
                foreach (var font_key_value_pair in fontFallbackMap)
                {
                    // The font family name must match exactly. Only the first matching entry is
                    // used, and its result is returned even if it is null.
                    if (wanted_font.FontFamily.Name != font_key_value_pair.Key) continue;
                    var value_list = font_key_value_pair.Value;
                    return GetFallbackFont(in text, in wanted_font, in value_list);
                }
            }
            catch
            {
            }

            // OK, if we dont know the fallbacks, lets try the last resort (usually Arial)
            try
            {
                // This runs only when no entry matches the family or the lookup throws.
                return GetFallbackFont(in text, in wanted_font, in lastResortFontFallbacks);
            }
            catch
            {
            }
            
            return null;
        }

        /// <summary>
        /// Defines the board font settings
        /// </summary>
        /// <param name="fontname">Name of the font</param>
        /// <param name="fontsize">Size in points</param>
        /// <param name="bold">Bold, 1 = true, 0 = false</param>
        /// <param name="italic">Italic, 1 = true, 0 = false</param>
        /// <param name="underline">Underline, 1 = true, 0 = false</param>
        /// <param name="strikeout">Strikeout, 1 = true, 0 = false</param>
        /// <param name="useForLink"><c>true</c> if link font is used, <c>false</c> otherwise</param>
        public void UseFont(string fontname, double fontsize, int bold, int italic, int underline, int strikeout, bool useForLink)
        {
            if (useForLink)
            {
                // Negative or empty arguments mean "inherit from the current font". Their flags
                // are cleared so that later UseFont calls do not override the matching link
                // settings.
                useLinkFontName = useLinkFontSize = useLinkFontBold = useLinkFontItalic =
                    useLinkFontUnderline = useLinkFontStrikeout = true;
                if (string.IsNullOrEmpty(fontname))
                {
                    useLinkFontName = false;
                    fontname = CurrentFont.FontFamily.Name;
                }
                if (fontsize < 0.0)
                {
                    useLinkFontSize = false;
                    fontsize = CurrentFont.Size;
                }
                if (bold < 0)
                {
                    useLinkFontBold = false;
                    bold = (CurrentFont.Bold ? 1 : 0);
                }
                if (italic < 0)
                {
                    useLinkFontItalic = false;
                    italic = (CurrentFont.Italic ? 1 : 0);
                }
                if (underline < 0)
                {
                    useLinkFontUnderline = false;
                    underline = (CurrentFont.Underline ? 1 : 0);
                }
                if (strikeout < 0)
                {
                    useLinkFontStrikeout = false;
                    strikeout = (CurrentFont.Strikeout ? 1 : 0);
                }
            }
            XFontStyle fontStyle = XFontStyle.Regular;
            // Only a value of exactly 1 turns a style on. Any other non-negative value counts as
            // off.
            if (bold == 1)
                fontStyle |= XFontStyle.Bold;
            if (italic == 1)
                fontStyle |= XFontStyle.Italic;
            if (underline == 1)
                fontStyle |= XFontStyle.Underline;
            if (strikeout == 1)
                fontStyle |= XFontStyle.Strikeout;
            if (useForLink)
            {
                CurrentLinkFont = new XFont(fontname, (float)fontsize, fontStyle,
                    new XPdfFontOptions(PdfFontEncoding.Unicode));
                return;
            }
            // Setting the normal font also rebuilds the link font. Properties whose flag is set
            // keep the link value, and the rest follow the new normal font.
            CurrentFont = new XFont(fontname, (float)fontsize, fontStyle,
                new XPdfFontOptions(PdfFontEncoding.Unicode));
            // This reads the field directly. If the flag is set, the link font has already been
            // assigned, so the field is not null.
            string str = useLinkFontName ? currentLinkFont.FontFamily.Name : fontname;
            double fontsize1 = useLinkFontSize ? CurrentLinkFont.Size : fontsize;
            XFontStyle style = XFontStyle.Regular;
            // A set flag keeps the link style only when that style is on. A link that explicitly
            // turned bold off still becomes bold if the new normal font is bold.
            if (useLinkFontBold && CurrentLinkFont.Bold)
                style |= XFontStyle.Bold;
            else if (bold == 1)
                style |= XFontStyle.Bold;
            if (useLinkFontItalic && CurrentLinkFont.Italic)
                style |= XFontStyle.Italic;
            else if (italic == 1)
                style |= XFontStyle.Italic;
            if (useLinkFontUnderline && CurrentLinkFont.Underline)
                style |= XFontStyle.Underline;
            else if (underline == 1)
                style |= XFontStyle.Underline;
            if (useLinkFontStrikeout && CurrentLinkFont.Strikeout)
                style |= XFontStyle.Strikeout;
            else if (strikeout == 1)
                style |= XFontStyle.Strikeout;
            CurrentLinkFont = new XFont(str, (float)fontsize1, style,
                new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        /// <summary>
        /// Reset the current graphics states: Line style, line color, fill color, line width, transformation
        /// </summary>
        public void ResetGraphics()
        {
            // The fill is set to black here, unlike the white default of the lazy brush.
            SetLineDash(DashStyle.Solid);
            SetFillColor(Color.Black);
            SetStrokeColor(Color.Black);
            // The width of 1 is also in OldDPI units, so at 300 DPI the line becomes 0.24 pt.
            SetLineWidth(1.0);
            ResetTransformationMatrix();
        }
    }
}
