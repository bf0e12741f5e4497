/*
 * Renders a project's circuits to PDF, SVG, DXF, WMF or raster image files, and runs the same
 * export from command-line arguments. ExportCircuits walks the circuit list: for circuit views it
 * steps through each page index and hands every page to _f22d6_, and for other views it draws the
 * parts list page by page onto a bitmap; at the end it saves the shared PDF or SVG and can join
 * single-page TIFF files into one multi-page file. Much state is passed through static
 * SharedResources fields (the PDF document, SVG builder, drawing cache, link-counting flag and
 * page counter), so each is set just before a draw and cleared after it. ExportParams holds the
 * user's size, scale, resolution and format choices and derives the dependent sizes from whichever
 * one is given. ExportFromCommandLine parses arguments, locates data files, loads a project or
 * circuit and passes it to ExportCircuits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalriVia;
using System.IO;

using System.Windows.Forms;
using System.Threading;
using FTDataBase;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using ValdeVan.FluidTools.Config.Base.IO;
using Options = GalriVia.Options;

namespace VeldeVio
{
    public partial class GraphicsExporter
    {
        /// <summary>
        /// Export settings key: it sits under the version-7 root when the _f3369_ check on the V7
        /// flag passes, and under the version-6 root otherwise. The DXF converter is given both
        /// this key and the import key below.
        /// </summary>
        internal string DxfExportRegKey => (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) ? RegKeyRoot7 : RegKeyRoot6) + @"\Settings\Export";
        internal string DxfImportRegKey => (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) ? RegKeyRoot7 : RegKeyRoot6) + @"\Settings\Import";

        /// <summary>
        /// The two versioned roots feed the DXF keys above. The unversioned root and its
        /// WOW6432Node twin are only read by ExportFromCommandLine, which looks up the install
        /// directory there.
        /// </summary>
        internal const string RegKeyRoot7 = @"SOFTWARE\ValdeVan\FluidDraw7";
        internal const string RegKeyRoot6 = @"SOFTWARE\ValdeVan\FluidDraw6";
        internal const string RegKeyRoot = @"SOFTWARE\ValdeVan\FluidDraw";
        /// <summary>
        /// WOW6432Node is the registry view through which a 64-bit process sees keys written by
        /// 32-bit installers, so it is tried after the native key.
        /// </summary>
        internal const string RegKeyRootWow = @"SOFTWARE\WOW6432Node\ValdeVan\FluidDraw";

        /// <summary>
        /// Static folder under the roaming application data directory, computed once when the type
        /// is first used; LoadFTGlobalOptionsFromXml reads SettingsFileName from it.
        /// </summary>
        public static string SettingsFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), SharedResources._f346c_);

        public static string SettingsFileName = "Settings.xml";

        /// <summary>
        /// Reader used only to parse the settings XML in LoadFTGlobalOptionsFromXml; it is typed as
        /// the base Settings class but created through the options factory.
        /// </summary>
        private static ValdeVan.FluidTools.Config.Base.IO.Settings settingsReader = new Options.FTSettingsReaderWriterFactory();     // Set to the base class

        /// <summary>
        /// One export's choices. RecalculateSizes treats one value as given and derives the rest
        /// from it, res and the reference size: setAbsMillimeter wins over setAbsPixel, and when
        /// neither is set the scale percentage is the input. The exporter keeps a reference to the
        /// caller's instance and recalculates it for every page, so its size fields change during
        /// an export.
        /// </summary>
        public class ExportParams
        {
            public int absPixelWidth = 0;
            public int absPixelHeight = 0;
            public int absMillimeterWidth = 0;
            public int absMillimeterHeight = 0;
            public bool aspect = true;
            /// <summary>
            /// Percentage applied to the reference size. From the formulas in RecalculateSizes a
            /// reference pixel is 1/100 inch: at scale 100 and res 300, a reference width of 1000
            /// gives 3000 pixels and 254 mm.
            /// </summary>
            public int scale = 100;
            public bool setScalePercent = true;
            public bool setAbsPixel = false;
            public bool setAbsMillimeter = false;
            /// <summary>
            /// Only honoured for TIF or TIFF output that wrote more than one page file; the page
            /// files are then merged and deleted.
            /// </summary>
            public bool createMultiPageTiff = false;

            public string filename;

            /// <summary>
            /// Together with a PDF format and a passing feature check, this turns on the two-pass
            /// export in ExportCircuits.
            /// </summary>
            public bool exportCrossReferenceLinks = true;
            public bool transparentBackground = false;
            public bool printGrid = false;
            public bool encodeUnicodeCharacters = false;

            /// <summary>
            /// When true, linkColor becomes the PDF fill colour set as the document is created;
            /// otherwise the fill is set transparent.
            /// </summary>
            public bool overrideLinkColor = true;
            public Color linkColor = Color.MediumBlue;

            /// <summary>
            /// Turns on combined output: the pages of all circuits are scaled down and tiled onto
            /// shared sheets, and parts-list views are skipped.
            /// </summary>
            public bool printOverviewPage = false;

            /// <summary>
            /// 16 selects a 16-bit RGB555 bitmap when drawing; values below 16 make SaveBitmap
            /// reduce the colour depth before saving; anything else draws at 24 bits.
            /// </summary>
            public int colorDepth = 24;

            /// <summary>
            /// When false, or when the format is not PDF, every page goes to its own numbered file
            /// and a PDF is saved after each page.
            /// </summary>
            public bool singlePdfFile = true;
            /// <summary>
            /// Output resolution in dots per inch; the command line clamps it to 50..2400.
            /// </summary>
            public int res = 300;

            /// <summary>
            /// Upper-case name compared literally throughout: PDF, SVG, DXF and WMF take their own
            /// paths, and TIF, TIFF, PNG, BMP, GIF and JPG are raster formats.
            /// </summary>
            public string format = "TIF";

            /// <summary>
            /// reference width of circuit in pixel
            /// </summary>
            public int referenceWidth = 0;
            /// <summary>
            /// reference height of circuit in pixel
            /// </summary>
            public int referenceHeight = 0;

            /// <summary>
            /// When true, PDF bookmarks and titles use the circuit's path in the project tree
            /// instead of a single name.
            /// </summary>
            public bool useProjectTree = false;

            public ExportParams()
            {
            }

            /// <summary>
            /// Sets only the reference size; the callers follow up with RecalculateSizes.
            /// </summary>
            public ExportParams(int ref_w, int ref_h)
            {
                referenceWidth = ref_w;
                referenceHeight = ref_h;
            }

            /// <summary>
            /// Replaces the reference size with a newly measured extent and recalculates;
            /// ExportCircuits calls this once per page.
            /// </summary>
            public void RecalculateSizes(int w, int h)
            {
                referenceWidth = w;
                referenceHeight = h;
                RecalculateSizes();
            }

            /// <summary>
            /// referenceWidth = width of circ in  px (pixel)
            /// referenceHeight = height of circ in px (pixel)
            /// </summary>
            public void RecalculateSizes()
            {
                // Millimetre width is the input. With 254 mm, res 300 and referenceWidth 1000:
                // scale = 254 * 10000 / 25.4 / 1000 = 100, and the pixel width = 254 * 300 / 25.4
                // = 3000.
                if (setAbsMillimeter)
                {
                    // With aspect set, the height follows the reference ratio. The operands are
                    // ints, so a zero referenceWidth throws DivideByZeroException here.
                    if (aspect)
                        absMillimeterHeight = (int)(absMillimeterWidth * referenceHeight / referenceWidth + 0.5);

                    // Scale that maps the reference width onto the requested millimetres, using
                    // 25.4 mm per inch and reference pixels of 1/100 inch.
                    scale = (int)(absMillimeterWidth * 10000 / 25.4 / referenceWidth + 0.5);

                    absPixelWidth = (int)(absMillimeterWidth * res / 25.4 + 0.5); // width (mm) -> width (px)
                    absPixelHeight = (int)(absMillimeterHeight * res / 25.4 + 0.5); // height (mm) -> height (px)
                }
                else if (setAbsPixel)
                {
                    // Pixel width is the input. With 3000 px, res 300 and referenceWidth 1000:
                    // scale = 3000 * 10000 / 300 / 1000 = 100, and the millimetre width = 3000 *
                    // 25.4 / 300 = 254.
                    if (aspect)
                        absPixelHeight = (int)(absPixelWidth * referenceHeight / referenceWidth + 0.5);

                    scale = (int)(absPixelWidth * 10000 / res / referenceWidth + 0.5);

                    absMillimeterWidth = (int)(absPixelWidth * 25.4 / res + 0.5); // absPixelWidth = width (px) * 25 / res = width (mm)
                    absMillimeterHeight = (int)(absPixelHeight * 25.4 / res + 0.5); // absPixelHeight = height (px) * 25 / res = height (mm)
                }
                else
                {
                    // Scale is the input, so the scale flag is forced on in case neither absolute
                    // flag was set.
                    setScalePercent = true;

                    // Scale 50, res 300, referenceWidth 1000 gives 50 * 300 * 1000 / 10000 = 1500
                    // px and 127 mm. The pixel product is computed in int, so scale * res * width
                    // must stay below int.MaxValue (scale 100 at res 2400 allows widths up to
                    // about 8900).
                    absPixelWidth = (int)(scale * res * referenceWidth / 10000 + 0.5);
                    absPixelHeight = (int)(scale * res * referenceHeight / 10000 + 0.5);

                    absMillimeterWidth = (int)(scale * 25.4 * referenceWidth / 10000.0 + 0.5);
                    absMillimeterHeight = (int)(scale * 25.4 * referenceHeight / 10000.0 + 0.5);
                }
            }
        }

        /// <summary>
        /// Called per page to get the simulation properties handed to DrawPage;
        /// ExportFromCommandLine passes null, so calls go through ?.Invoke.
        /// </summary>
        public delegate object GetSimPropsDelegate(GalriVia.FTCircuit circ);

        /// <summary>
        /// Called after each circuit is exported, with force_refresh true, so open views redraw the
        /// circuit once its page index is restored.
        /// </summary>
        public delegate void InvalidateAllViewsDelegate(FTCircuit circ, bool force_refresh);

        /// <summary>
        /// Checked before each circuit in ExportCircuits; a circuit that has started is finished
        /// before a cancellation takes effect. A default token never signals.
        /// </summary>
        public CancellationToken _f2b95_;

        /// <summary>
        /// Created on the first PDF page by CreatePdfPage and copied into SharedResources.pdf_doc
        /// for each draw. It is saved at the end of ExportCircuits, or after every page when pages
        /// are separate files, and set to null once saved or after a failure.
        /// </summary>
        private LantaLix.FTPdfDoc pdfDoc;
        public string _f1a7e_;

        private ExportParams exportParams;
        private GalriVia.FTProject Project;
        /// <summary>
        /// Parts database lists keyed by the string circuit._f2efc_ returns; the dictionary itself
        /// may be null, and a missing key leaves the list null for that circuit.
        /// </summary>
        private Dictionary<string, System.Collections.Generic.List<GalriVia.XMLInOut.DkiDbStruct>> dkiDbLists;
        /// <summary>
        /// Reference form: its graphics is the device for vector drawing and cache replay, and
        /// Update is called on its own thread between pages.
        /// </summary>
        private Form referenceForm;
        private GetSimPropsDelegate getSimProps;
        private string AppName;
        private string appVersion;

        /// <summary>
        /// Grid settings used by PrintGrid, DrawGrid and GridSpacing; gridWidth is read in
        /// gridUnit.
        /// </summary>
        private GalriVia.LDataType gridStyle;
        private double gridWidth;
        private FTUnitLength gridUnit;

        /// <summary>
        /// Converts the grid width to inches. For Unit_Modul the width is taken as millimetres
        /// scaled by moduleFactor and 1.5: 2.5 with factor 1 gives 2.5 / 25.4 * 1.5 ≈ 0.148 in. Any
        /// other unit is treated as inches.
        /// </summary>
        private double GridWidthInInches(double moduleFactor)
        {
            if (gridUnit == FTUnitLength.Unit_in)
                return gridWidth;
            else if (gridUnit == FTUnitLength.Unit_cm)
                return gridWidth / 2.54;
            else if (gridUnit == FTUnitLength.Unit_mm)
                return gridWidth / 25.4;
            else if (gridUnit == FTUnitLength.Unit_Modul)
                return gridWidth / 25.4 * moduleFactor * 1.5;
            return gridWidth;
        }

        /// <summary>
        /// Converts back to millimetres and multiplies by 4, rounded to four places; a 5 mm grid
        /// gives 20, and so does 0.5 cm.
        /// </summary>
        public double GridSpacing(double basic_unit)
        {
            return Math.Round(GridWidthInInches(basic_unit) * 25.4 * 4, 4);
        }

        /// <summary>
        /// Stores the arguments without copying them; ep is the caller's object and is changed
        /// during the export.
        /// </summary>
        public GraphicsExporter(ExportParams ep, GalriVia.FTProject prj, Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> dbl, GalriVia.LDataType gs, double gw, FTUnitLength gu, System.Windows.Forms.Form rf,
            string app_name, string app_version, GetSimPropsDelegate gsp)
        {
            exportParams = ep;

            Project = prj;
            dkiDbLists = dbl;

            gridStyle = gs;
            gridWidth = gw;
            gridUnit = gu;
            referenceForm = rf;

            AppName = app_name;
            appVersion = app_version;
            getSimProps = gsp;
        }

        private bool ProcessEvents(ref PleaseWaitForm wait_box)
        {
            return true;
        }

        /// <summary>
        /// Exports every item of circs to file_name, or to numbered files beside it, in
        /// exportParams.format. Returns true only when all pages were written and nothing was
        /// cancelled; any exception, a cancellation, a failed page, or an existing output file that
        /// cannot be deleted gives false. rect and draw_options are overwritten for each page.
        /// SharedResources.print_project is null on every exit.
        /// </summary>
        public bool ExportCircuits(List<FTCircuit.CircuitModuleItem> circs, FTComponent.ComponentGraphics.LayerInfo.ExtentOptions draw_options, RectangleD rect, string file_name, bool onlyCountPrinted, InvalidateAllViewsDelegate InvalidateAllViews,
            ProgressForm.SetProgressBarValueDelegateEx _fd01_)
        {
            try
            {
                // Every name handed to a page export, in order; with one PDF file the same name
                // repeats. The multi-page TIFF step reads these files back.
                List<string> writtenFiles = new List<string>();
                bool isPdf = exportParams.format == "PDF";
                int fileIndex = 1;
                string currentFile = file_name;
                try
                {
                    // A stale output file is removed first; if that fails the export stops before
                    // any progress is reported.
                    if (File.Exists(currentFile))
                        File.Delete(currentFile);
                }
                catch
                {
                    return false;
                }
                // Indexing the last item throws on an empty list, which the outer catch turns into
                // a false result.
                FTCircuit.CircuitModuleItem lastCirc = circs[circs.Count - 1];

                if (_fd01_ != null)
                    _fd01_(0, null);

                int progress = 0;
                int circCount = circs.Count;

                int passes = 1;
                bool stopped = false;

                // The link-counting flag, page counter and link colour are static, so they are
                // reset here and do not carry over from an earlier export.
                GalriVia.SharedResources._f337e_ = false;
                SharedResources._f337f_ = 0;
                SharedResources._f3380_ = Color.Transparent;
                // Cross-reference links need target page numbers before pages are drawn. So there
                // are two passes: in the first, _f337e_ is true, document creation and new pages
                // only increment _f337f_, and PDFObjectRefPages collects page numbers by object
                // ID; the second pass draws with that dictionary filled.
                if (SharedResources._f3369_(SharedResources._f3363_._f500a_) && exportParams.format == "PDF" && circCount > 0 && exportParams.exportCrossReferenceLinks)
                {
                    passes = 2;
                    GalriVia.SharedResources._f337e_ = true;
                    SharedResources.PDFObjectRefPages = new Dictionary<long, int>();
                    if (exportParams.overrideLinkColor)
                        SharedResources._f3380_ = exportParams.linkColor;
                }

                // Page total used only to size the tiling: one per circuit, plus each circuit's
                // _f2e03_ value when pages are combined.
                int pageCount = circs.Count;
                var combinePages = exportParams.printOverviewPage;
                if (combinePages)
                    foreach (FTCircuit.CircuitModuleItem c in circs)
                        pageCount += c.circ._f2e03_();

                // The offsets, scale, first-page flag and file numbering are reset on each pass,
                // so both passes lay out tiles and name files the same way.
                for (int pass = 0; pass < passes; pass++)
                {
                    bool firstPage = true;
                    double xoffs = 0;
                    double yoffs = 0;
                    double scale = 1d;
                    // A negative width marks that no base sheet has been measured yet; the first
                    // circuit view sets it.
                    SizeD sbb = new SizeD(-1, -1);
                    fileIndex = 1;
                    currentFile = file_name;

                    foreach (FTCircuit.CircuitModuleItem circ in circs)
                    {
                        // Cancellation leaves the pass loop too, since stopped breaks both loops.
                        if (_f2b95_.IsCancellationRequested)
                        {
                            stopped = true;
                            break;
                        }

                        bool[] savedLayers = null;

                        FTCircuit circuit = circ.circ;

                        try
                        {
                            // Timestamp of the item, passed to every extent and draw call for this
                            // circuit.
                            long timestamp = circ._fc96_;

                            List<GalriVia.XMLInOut.DkiDbStruct> dkiList = null;
                            SharedResources.LanguageTable contactPoints = null;

                            string dbKey = circuit._f2efc_(Project);

                            if (dkiDbLists != null && dkiDbLists.ContainsKey(dbKey))
                                dkiList = dkiDbLists[dbKey];

                            contactPoints = SharedResources.GetTranslationTable(circuit, Project);

                            // Circuit views export each page through _f22d6_; any other view is
                            // drawn as a parts list, which happens only when pages are not
                            // combined.
                            if (circuit._f2ed9_ == FTCircuit.DefaultView.Circuit)
                            {
                                // Picks the smallest grid with tiles² ≥ pageCount and scales every
                                // tile by 1/tiles. For 5 pages: 1 → 5 > 1, 2 → 1.25 > 1, 3 → 0.56,
                                // so a 3×3 grid at scale 1/3. The base sheet is the first
                                // circuit's size, swapped for landscape.
                                if (combinePages && sbb.Width < 0)
                                {
                                    sbb = circuit._f26b1_.landscape ? new SizeD(circuit._f26b1_.HeightPx, circuit._f26b1_.WidthPx) : new SizeD(circuit._f26b1_.WidthPx, circuit._f26b1_.HeightPx);
                                    int tiles = 1;
                                    while (pageCount / (double)(tiles * tiles) > 1)
                                        tiles++;
                                    scale = 1d / tiles;
                                }

                                if (SharedResources._f3391_ != null)
                                {
                                    // When a global mask of 256 layer flags exists, each layer's
                                    // visibility is saved (true for a missing layer) and then
                                    // forced to match the mask; a missing layer is created only
                                    // when it must be hidden. The saved values are restored after
                                    // the circuit, even when it failed.
                                    savedLayers = new bool[256];
                                    for (int i = 0; i < 256; i++)
                                    {
                                        savedLayers[i] = true;
                                        if (circuit.DrawingLayers.Layers[i] != null)
                                            savedLayers[i] = circuit.DrawingLayers.Layers[i].visible;

                                        if (!SharedResources._f3391_[i])
                                        {
                                            if (circuit.DrawingLayers.Layers[i] == null)
                                                circuit.DrawingLayers.Layers[i] = new GalriVia.FTCircuit.DrawingLayer();

                                            circuit.DrawingLayers.Layers[i].visible = false;
                                        }
                                        else if (circuit.DrawingLayers.Layers[i] != null)
                                            circuit.DrawingLayers.Layers[i].visible = true;
                                    }
                                }

                                // The page index is stepped from 0 up to and including _f2e03_(),
                                // which is read again on every round.
                                int savedPage = circuit._fc94_;
                                circuit._fc94_ = 0;
                                while (circuit._fc94_ <= circuit._f2e03_())
                                {
                                    {
                                        // Parts lists, generation steps and text links are updated
                                        // before the extent is measured, so the extent covers the
                                        // page as it will be drawn.
                                        GalriVia.FTCircuit.UpdatePartsLists(circuit.Components, circuit, Project, dkiList, contactPoints, dbKey, null);
                                        bool changed;
                                        GalriVia.FTCircuit.RunGenerationSteps(circuit.Components, circuit, Project, null, out changed, dkiDbLists, contactPoints, null, Options.FTOptions.ContactImageFontSize.Value, null, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory());

                                        GalriVia.FTCircuit.UpdateTextLinks(circuit, Project, circuit._f132f_);

                                        draw_options._f37d8_ = circuit._f2db5_;
                                        rect = circuit.GetRealExtent(timestamp, draw_options);
                                        // Same margin of 4 that _f22d6_ adds to its own extent.
                                        rect.Inflate(4, 4);

                                        // In scale mode the pixel size follows this page's extent;
                                        // in the absolute modes the width stays fixed and the
                                        // scale is recalculated, so every page fits the requested
                                        // width.
                                        exportParams.RecalculateSizes((int)rect.Width, (int)rect.Height);

                                        // Invoke runs Update on the form's thread and blocks until
                                        // it has run.
                                        if (referenceForm.InvokeRequired)
                                            referenceForm.Invoke(new System.Action(() => referenceForm.Update()));
                                        else
                                            referenceForm.Update();

                                        // The lock keeps the shared pdf_doc slot for this page
                                        // only, among code holding the same lock; it is cleared
                                        // before the lock is released.
                                        lock (SharedResources._f3392_)
                                        {
                                            SharedResources.pdf_doc = pdfDoc;

                                            double sc = scale;
                                            // A tile whose sheet is larger than the base sheet
                                            // shrinks further by the smaller ratio. Base 1000×700,
                                            // sheet 1400×1000 at scale 1/3: hsc 0.714, vsc 0.7, so
                                            // sc = 0.333 × 0.7 ≈ 0.233. Any error falls back to
                                            // the plain tile scale.
                                            if (combinePages)
                                            {
                                                try
                                                {
                                                    SizeD sba = circuit._f26b1_.landscape ? new SizeD(circuit._f26b1_.HeightPx, circuit._f26b1_.WidthPx) : new SizeD(circuit._f26b1_.WidthPx, circuit._f26b1_.HeightPx);
                                                    if (sba.Width > sbb.Width || sba.Height > sbb.Height)
                                                    {
                                                        double hsc = sbb.Width / sba.Width;
                                                        double vsc = sbb.Height / sba.Height;
                                                        if (hsc < vsc)
                                                            sc *= hsc;
                                                        else
                                                            sc *= vsc;
                                                    }
                                                }
                                                catch
                                                {
                                                    sc = scale;
                                                }
                                            }
                                            // firstPage stays true unless pages are combined, so
                                            // every page starts a new PDF page in normal mode. A
                                            // false result ends the whole export.
                                            if (!_f22d6_(circuit, timestamp, currentFile, exportParams.useProjectTree ? Project.GetCircuitPath(circuit) : new string[] { circuit._f2ed1_ }, circCount == 1, firstPage, xoffs, yoffs, sc))
                                            {
                                                stopped = true;
                                                break;
                                            }
                                            writtenFiles.Add(currentFile);
                                            // Tiles are placed left to right and wrap once the
                                            // next tile would pass the sheet width, with 1 unit of
                                            // slack. Width 1000 at scale 1/3: offsets 0, 333.3 and
                                            // 666.7 fit; after that 1000 + 333.3 − 1 > 1000, so
                                            // the next tile starts a new row.
                                            if (combinePages)
                                            {
                                                firstPage = false;
                                                xoffs += sbb.Width * scale;

                                                if (((xoffs + sbb.Width * scale) - 1) > sbb.Width)
                                                {
                                                    xoffs = 0;
                                                    yoffs += sbb.Height * scale;
                                                }
                                            }
                                            // Cleared after each page so nothing drawn outside
                                            // this section writes into the document.
                                            SharedResources.pdf_doc = null;
                                        }

                                        // Next page file is numbered: out.png is followed by
                                        // out_2.png, out_3.png and so on. fileIndex starts at 1,
                                        // so the first file keeps the plain name.
                                        if (!exportParams.singlePdfFile || exportParams.format != "PDF")
                                        {
                                            fileIndex++;
                                            currentFile = Path.GetFileNameWithoutExtension(file_name) + "_" + fileIndex;
                                            currentFile = Path.Combine(Path.GetDirectoryName(file_name), currentFile + Path.GetExtension(file_name));
                                        }
                                    }
                                    circuit._fc94_++;
                                }
                                // The page index is put back after the last page, or after the
                                // page that failed.
                                circuit._fc94_ = savedPage;

                                // After the page index is restored, _f2e58_ is called and the
                                // circuit is marked changed so views show the original page again.
                                circuit._f2e58_();
                                circuit.SetChangedFlag();
                                if (InvalidateAllViews != null)
                                    InvalidateAllViews(circuit, true);
                            }
                            else if (!combinePages)
                            {
                                // Parts-list views are drawn by a PartsListControl set up from the
                                // circuit's own parts-list settings.
                                var partsList = new PartsListCtrl.PartsListControl();
                                partsList.Setup(circuit.PartsListSettings, circuit, Project, dkiList, contactPoints);
                                // The PDF path changes the working directory; it is restored after
                                // this block, including after an error.
                                var currentDir = Directory.GetCurrentDirectory();

                                try
                                {
                                    // res is taken from exportParams.res, so the ratio here is 1
                                    // and the bitmap has the page size in pixels.
                                    int res = exportParams.res;
                                    rect = new RectangleD(new GalriVia.PointD(0, 0), circuit._f26b1_.GetPageSize());
                                    int wi = (int)(rect.Width * res / exportParams.res);
                                    int hgt = (int)(rect.Height * res / exportParams.res);
                                    using (var bmp = new Bitmap(wi, hgt))
                                    {
                                        bmp.SetResolution(res, res);
                                        int row = 0;
                                        int column = 0;

                                        rect.Inflate(4, 4);

                                        // Fit zoom; rect was inflated after the bitmap was sized,
                                        // so this is just under 1. For PDF it is replaced below.
                                        double zoom = Math.Min(bmp.Width / rect.Width, bmp.Height / rect.Height);

                                        Rectangle bounds = rect.ToRectangle();
                                        using (Graphics gx = Graphics.FromImage(bmp))
                                        {
                                            // For PDF, drawing goes through the global drawing
                                            // cache, which is created if missing and replayed onto
                                            // the reference graphics below.
                                            bool oldCaching = SharedResources.use_image_cache;
                                            if (isPdf)
                                            {
                                                SharedResources.use_image_cache = true;
                                                if (SharedResources.global_drawing_cache == null)
                                                    SharedResources.global_drawing_cache = new DrawingCache();
                                            }

                                            bool morePages;
                                            // _f2ebf_ draws the next page of the list from row and
                                            // column, which it advances by ref, and returns
                                            // whether rows remain; each page reuses the same
                                            // bitmap after clearing it.
                                            do
                                            {
                                                gx.Clear(Color.White);

                                                SharedResources.pdf_doc = pdfDoc;
                                                if (isPdf)
                                                {
                                                    int oldRes = exportParams.res;
                                                    exportParams.res = res;
                                                    // Adds a PDF page, or creates the document on the
                                                    // first call. CreatePdfPage restores the working
                                                    // directory, so it is switched to the binary or
                                                    // install path again for the draw.
                                                    CreatePdfPage(circuit, exportParams.res, exportParams.useProjectTree ? Project.GetCircuitPath(circuit) : new string[] { circuit.description });
                                                    if (Directory.Exists(SharedResources.bin_path))
                                                        Directory.SetCurrentDirectory(SharedResources.bin_path);
                                                    else
                                                        Directory.SetCurrentDirectory(SharedResources.inst_path);
                                                    // PDF zoom is res/100 times the scale fraction: 300
                                                    // dpi at 100 % gives 3.
                                                    double scl = exportParams.scale / 100f;
                                                    zoom = (exportParams.res / 100.0) * scl;
                                                    exportParams.res = oldRes;
                                                }

                                                morePages = partsList._f2ebf_(circuit.PartsListSettings, circuit._f2ed1_, gx, ref row, ref column, bounds, zoom, false);

                                                if (isPdf)
                                                {
                                                    // In the counting pass the current page number is
                                                    // recorded under the circuit's ID.
                                                    if (SharedResources._f337e_ && SharedResources.PDFObjectRefPages != null && SharedResources.pdf_doc != null)
                                                        SharedResources.PDFObjectRefPages[circuit.ID] = SharedResources._f337f_;
                                                    circuit._f2e58_();
                                                    // The cached drawing is replayed once onto a
                                                    // graphics of the reference form at unit component
                                                    // scale, then the cache is cleared for the next
                                                    // page.
                                                    SharedResources.global_drawing_cache.comp_scale_x = SharedResources.global_drawing_cache.comp_scale_y = 1;
                                                    SharedResources._f3383_ = res;
                                                    using (Graphics g = referenceForm.CreateGraphics())
                                                        SharedResources.global_drawing_cache.Draw(g, 0, 0, new RectangleD());
                                                    SharedResources.global_drawing_cache.Clear(true);
                                                }

                                                // The bitmap is saved only when ImageUtils
                                                // recognises the format name; otherwise nothing is
                                                // written but paging continues.
                                                var format = ImageFormat.Png;
                                                if (ImageUtils.TryGetImageFormat(exportParams.format, out format))
                                                    bmp.Save(currentFile, format);

                                                SharedResources.pdf_doc = null;
                                                if (!exportParams.singlePdfFile || exportParams.format != "PDF")
                                                {
                                                    fileIndex++;
                                                    currentFile = Path.GetFileNameWithoutExtension(file_name) + "_" + fileIndex;
                                                    currentFile = Path.Combine(Path.GetDirectoryName(file_name), currentFile + Path.GetExtension(file_name));
                                                }

                                            } while (morePages);

                                            // Cache state is put back only on the PDF path, which
                                            // is the only one that changed it.
                                            if (isPdf)
                                            {
                                                SharedResources.use_image_cache = oldCaching;
                                                SharedResources.global_drawing_cache = null;
                                            }
                                        }
                                    }
                                }
                                catch { stopped = true; }
                                Directory.SetCurrentDirectory(currentDir);

                                circuit._f2e58_();
                                circuit.SetChangedFlag();
                                if (InvalidateAllViews != null)
                                    InvalidateAllViews(circuit, true);
                            }

                            // Reported value counts circuits already done across both passes. With
                            // 4 circuits and 2 passes: 0, 12, 25, 37 in the first pass and 50, 62,
                            // 75, 87 in the second, by integer division; 100 is sent at the end.
                            if (circCount > 0 && _fd01_ != null)
                                _fd01_(progress++ * 100 / circCount / passes, circuit._f2ed1_);
                        }
                        catch { stopped = true; }

                        if (savedLayers != null && SharedResources._f3391_ != null)
                            for (int i = 0; i < 256; i++)
                                if (circuit.DrawingLayers.Layers[i] != null)
                                    circuit.DrawingLayers.Layers[i].visible = savedLayers[i];

                        savedLayers = null;
                        if (stopped)
                            break;
                    }
                    if (stopped)
                        break;
                    // Counting mode ends after the first pass, so the second pass draws real
                    // pages.
                    SharedResources._f337e_ = false;
                }

                // One-file PDF is saved here once; in per-page mode _f22d6_ has already saved each
                // page and nulled pdfDoc. A failed save throws into the outer catch, giving false.
                if (!stopped && pdfDoc != null)
                {
                    SharedResources.pdf_doc = pdfDoc;
                    if (!SavePdf(file_name))
                        throw new Exception();
                }

                // Reached only if an SVG builder is still open; _f22d6_ normally closes one per
                // page.
                if (!stopped && SharedResources.SVG != null)
                {
                    if (EndSvg(file_name) == null)
                        throw new Exception();
                }

                if (!stopped && (exportParams.format == "TIF" || exportParams.format == "TIFF"))
                {
                    if (exportParams.createMultiPageTiff && writtenFiles.Count > 1)
                    {
                        var saveFlag = System.Drawing.Imaging.Encoder.SaveFlag;

                        // First throws if no TIFF encoder is installed; that lands in the outer
                        // catch and the export returns false.
                        ImageCodecInfo tiffCodec = ImageCodecInfo.GetImageEncoders().First(i => i.MimeType == "image/tiff");
                        EncoderParameters encoderParams = new EncoderParameters(1);
                        // GDI+ multi-frame protocol: the first frame is saved with MultiFrame,
                        // later frames are added with FrameDimensionPage, and a Flush closes the
                        // file.
                        encoderParams.Param[0] = new EncoderParameter(saveFlag, (long)EncoderValue.MultiFrame);

                        // Target is exportParams.filename, not file_name. Pages are collected in a
                        // .tmp file beside it and moved over only after the page files are
                        // deleted, so when the target equals the first page file's name the name
                        // is free by then.
                        var targetFile = exportParams.filename;
                        var tempFile = Path.ChangeExtension(targetFile, "tmp");

                        try
                        {
                            Bitmap multiPage = null;
                            foreach (var file in writtenFiles)
                            {
                                // Stops at the first missing page file; later pages are not added.
                                if (!File.Exists(file))
                                    break;

                                // The file is read into memory so the image does not hold the file
                                // open, and the page files can be deleted afterwards.
                                var bytes = File.ReadAllBytes(file);
                                using (MemoryStream tiffStream = new MemoryStream())
                                using (MemoryStream sourceStream = new MemoryStream(bytes))
                                {
                                    // Each page is re-encoded as TIFF in memory, so every frame is
                                    // TIFF whatever the page file's format was.
                                    Image image = Image.FromStream(sourceStream);

                                    image.Save(tiffStream, ImageFormat.Tiff);

                                    if (multiPage == null)
                                    {
                                        multiPage = (Bitmap)Image.FromStream(tiffStream);
                                        multiPage.Save(tempFile, tiffCodec, encoderParams);
                                        encoderParams.Param[0] = new EncoderParameter(saveFlag, (long)EncoderValue.FrameDimensionPage);
                                    }
                                    else
                                    {
                                        var frame = (Bitmap)Image.FromStream(tiffStream);
                                        multiPage.SaveAdd(frame, encoderParams);
                                    }
                                }
                            }

                            encoderParams.Param[0] = new EncoderParameter(saveFlag, (long)EncoderValue.Flush);
                            multiPage.SaveAdd(encoderParams);
                            foreach (var file in writtenFiles)
                            {
                                File.Delete(file);
                            }

                            File.Move(tempFile, targetFile);
                        }
                        catch (NotImplementedException)
                        {
                            // Mono's GDI+ has no multi-frame encoder (SaveAdd): the TIFF library joins the pages.
                            SaveTiffPages(writtenFiles, targetFile, tempFile);
                        }
                        catch { stopped = true; }

                        // A leftover temp file is removed, but not once the page files are being
                        // deleted (the first goes first): then it holds the only copy of the pages.
                        try
                        {
                            if (File.Exists(tempFile) && File.Exists(writtenFiles[0]))
                                File.Delete(tempFile);
                        }
                        catch { }
                    }
                }

                if (_fd01_ != null)
                    _fd01_(100, null);
                // True only if no page failed and nothing was cancelled.
                return !stopped;
            }
            catch
            {
            }
            finally
            {
                // Runs on every exit, including the early false returns.
                SharedResources.print_project = null;
            }
            return false;
        }
        #region Import / Export to PDF

        /// <summary>
        /// Only when the _f3369_ check on _f500a_ passes, creates the document with the given page
        /// size, the bookmark option, the app name and version as creator, and a title taken from
        /// the project tree root or else the first title entry. In counting mode the document is
        /// created without a page and only the page counter advances. Errors are swallowed; the
        /// result is true whenever a document exists, even one from an earlier call.
        /// </summary>
        private bool FTPDFcreatePDF(int dpi, double pageWidth, double pageHeight, string[] title_tree)
        {
            if (SharedResources._f3369_(SharedResources._f3363_._f500a_))
            {
                try
                {
                    string title = null;
                    if (Project != null && Project.circuit_tree != null)
                        title = Project.circuit_tree.text;
                    if (string.IsNullOrEmpty(title) && title_tree != null && title_tree.Length > 0)
                        title = title_tree[0];
                    this.pdfDoc = new LantaLix.FTPdfDoc(pageWidth, pageHeight, Options.FTOptions.ExportPDFBookmarks.Value, AppName + " " + appVersion, title, null);
                    this.pdfDoc.OldDPI = dpi;

                    this.pdfDoc.SetLineCap(System.Drawing.Drawing2D.LineCap.Round);

                    // Fill colour is the link colour chosen in ExportCircuits, or all -1
                    // components for a transparent fill.
                    if (SharedResources._f3380_ != Color.Transparent)
                        this.pdfDoc.SetFillColor(SharedResources._f3380_, true);
                    else
                        this.pdfDoc.SetFillColor(-1, -1, -1, -1, true); //create transparent PDF
                    if (SharedResources._f337e_)
                        SharedResources._f337f_++;
                    else
                        this.pdfDoc.AddPage(title_tree);
                }
                catch
                {
                }
            }

            return this.pdfDoc != null;
        }

        /// <summary>
        /// Works on SharedResources.pdf_doc rather than the instance field, so callers must set
        /// that first; ExportCircuits does so before each page. In counting mode only _f337f_ is
        /// incremented and no page is added.
        /// </summary>
        private static void FTPDFnewPage(int dpi, double pageWidth, double pageHeight, string[] title_tree = null)
        {
            if (SharedResources._f3369_(SharedResources._f3363_._f500a_))
            {
                if (SharedResources._f337e_)
                {
                    SharedResources._f337f_++;
                    return;

                }
                if (SharedResources.pdf_doc != null)
                {
                    SharedResources.pdf_doc.AddPage(pageWidth, pageHeight, title_tree);
                }
            }
        }

        /// <summary>
        /// Only drops the shared reference; the instance field is left to the caller.
        /// </summary>
        private static void FTPDFdeletePDF()
        {
            if (SharedResources._f3369_(SharedResources._f3363_._f500a_) && SharedResources.pdf_doc != null)
            {
                SharedResources.pdf_doc = null;
            }
        }

        /// <summary>
        /// Returns the document's Save result; false when the feature check fails or no shared
        /// document is set.
        /// </summary>
        private static bool FTPDFsavePDF(string filename, int openPdf)
        {
            if (SharedResources._f3369_(SharedResources._f3363_._f500a_))
            {
                if (SharedResources.pdf_doc != null)
                    return SharedResources.pdf_doc.Save(filename, openPdf != 0);
                else
                    filename = Path.ChangeExtension(filename, ".old.pdf");
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Exports one circuit page to file_name in exportParams.format. PDF output uses
        /// new_pdf_page to start a page, and the offsets and pdf_zoom to place a tile on a combined
        /// sheet; other formats ignore them. Returns false on any failure.
        /// </summary>
        public bool _f22d6_(FTCircuit circ, long _fdd4_, string file_name, string[] title_tree, bool _f1ff1_, bool new_pdf_page, double pdf_offset_x, double pdf_offset_y, double pdf_zoom)
        {
            // The incoming flag is overwritten with false, so the raster path below always calls
            // SaveBitmap.
            _f1ff1_ = false;
            FTComponent.ComponentGraphics.LayerInfo.ExtentOptions draw_options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
            draw_options._f37d4_ = true;
            draw_options._f37c9_ = true;
            draw_options.basic_unit = circ.basic_unit;
            draw_options._f37d8_ = circ._f2db5_;
            RectangleD extent = circ.GetRealExtent(_fdd4_, draw_options);

            // Margin of 4 around the measured extent, matching ExportCircuits.
            extent.Inflate(4d, 4d);

            double scl = exportParams.scale / 100f;

            // POT-Seiten, ggfs. angepasst
            double wi = Math.Abs(exportParams.absPixelWidth);
            double hgt = Math.Abs(exportParams.absPixelHeight);

            // Device zoom: dpi/100 times the scale fraction; 300 dpi at 100 % gives 3.
            double res = exportParams.res / 100d * scl;
            if (exportParams.format == "DXF")
            {
                // DXF output uses only the resolution and draw options; the pixel sizes are not
                // used.
                var ff = new DxfConverter(DxfExportRegKey, DxfImportRegKey);
                if (!ff.ExportDxf(file_name, circ, res, draw_options, _fdd4_, this.exportParams.encodeUnicodeCharacters))
                    return false;
                return true;
            }
            else if (exportParams.format == "SVG")
            {
                try
                {
                    // SVG drawing runs at ten times the zoom while BeginSvg is told to scale by
                    // 1/10: at 100 % the cache zoom is 10 and svg_scale 0.1, so the header size
                    // comes out as the extent's right and bottom edges plus 10.
                    double ch = 10;
                    scl *= ch;
                    res = scl;
                    BeginSvg(circ, res, circ._f2ed1_, 1 / ch);
                    // Drawing goes into the shared cache, switched on here and dropped afterwards,
                    // so the old caching flag is kept and put back.
                    bool oldCaching = SharedResources.use_image_cache;
                    SharedResources.use_image_cache = true;
                    if (SharedResources.global_drawing_cache == null)
                        SharedResources.global_drawing_cache = new DrawingCache();

                    using (Graphics g = referenceForm.CreateGraphics())
                    {
                        circ._f2e58_();
                        SharedResources.global_drawing_cache.comp_scale_x = SharedResources.global_drawing_cache.comp_scale_y = 1;
                        // In this branch _f3384_ is res / scl, which equals 1 because res was set
                        // to scl above.
                        SharedResources._f3383_ = 100;
                        SharedResources._f3384_ = res / scl;
                        SharedResources.global_drawing_cache.zoom = res;
                        if (exportParams.printGrid)
                            PrintGrid(circ, scl);
                        circ.DrawPage(g, _fdd4_, new SizeD(0, 0), SharedResources.global_drawing_cache.zoom, false, true, Project, getSimProps?.Invoke(circ), null);
                        if (SharedResources.global_drawing_cache != null)
                            SharedResources.global_drawing_cache.Clear(true);
                    }
                    SharedResources.use_image_cache = oldCaching;
                    SharedResources.global_drawing_cache = null;
                    // EndSvg writes the file and closes the builder; a null result means failure.
                    if (EndSvg(file_name) == null)
                        return false;
                }
                catch
                {
                    return false;
                }
                return true;
            }
            else if (exportParams.format == "PDF")
            {
                var currentDir = Directory.GetCurrentDirectory();

                try
                {
                    // Only a new page calls CreatePdfPage; combined tiles after the first draw
                    // onto the same page. With overview pages only the first title entry (or null)
                    // becomes the bookmark.
                    if (new_pdf_page)
                    {
                        CreatePdfPage(circ, exportParams.res, exportParams.printOverviewPage ? new string[] { title_tree != null ? title_tree[0] : null } : title_tree);
                        SharedResources.pdf_doc = pdfDoc;
                    }

                    if (Directory.Exists(SharedResources.bin_path))
                        Directory.SetCurrentDirectory(SharedResources.bin_path);
                    else
                        Directory.SetCurrentDirectory(SharedResources.inst_path);

                    bool oldCaching = SharedResources.use_image_cache;
                    SharedResources.use_image_cache = true;
                    if (SharedResources.global_drawing_cache == null)
                        SharedResources.global_drawing_cache = new DrawingCache();

                    using (Graphics g = referenceForm.CreateGraphics())
                    {
                        circ._f2e58_();
                        SharedResources.global_drawing_cache.comp_scale_x = SharedResources.global_drawing_cache.comp_scale_y = 1;
                        SharedResources._f3383_ = exportParams.res;
                        // _f3384_ gets res / scl, which is exportParams.res / 100: 3 at 300 dpi.
                        SharedResources._f3384_ = res / scl;
                        SharedResources.global_drawing_cache.zoom = res * 0.9999 / 1.016; // tweak factor: zoom in: actual value 1.015999999, zoom out: actual value 1.016
                        // Tile offsets are negated and divided by the tile zoom: xoffs 333.3 at
                        // pdf_zoom 1/3 gives −1000 in the page's own units.
                        SizeD offset = new SizeD(-pdf_offset_x / pdf_zoom, -pdf_offset_y / pdf_zoom);
                        // Grid marks go into the cache before DrawPage adds the page content.
                        if (exportParams.printGrid)
                            PrintGrid(circ, res);
                        circ.DrawPage(g, _fdd4_, offset, SharedResources.global_drawing_cache.zoom * pdf_zoom, false, true, Project, getSimProps?.Invoke(circ), null);
                        if (SharedResources.global_drawing_cache != null)
                            SharedResources.global_drawing_cache.Clear(true);
                    }
                    SharedResources.use_image_cache = oldCaching;
                    SharedResources.global_drawing_cache = null;

                    // When each page is its own file, the document is saved now rather than by the
                    // caller, and dropped so the next page starts a new one. The counting pass
                    // saves nothing.
                    if (!exportParams.singlePdfFile && !SharedResources._f337e_)
                    {
                        if (!SavePdf(file_name))
                            throw new Exception();
                        pdfDoc = null;
                    }
                }
                catch
                {
                    // After a failure both the shared and the instance document are dropped, so
                    // ExportCircuits finds no document to save.
                    SharedResources.pdf_doc = null;
                    pdfDoc = null;
                    return false;
                }
                Directory.SetCurrentDirectory(currentDir);
                return true;
            }
            else
            {
                try
                {
                    Bitmap bmp = null;
                    System.Drawing.Imaging.Metafile mf = null;
                    Graphics g = null;

                    int partHeight = 1;
                    List<MemoryStream> pngStrems = null;

                    // WMF records into a metafile created at file_name against the reference
                    // form's device context; it is disposed after drawing.
                    if (exportParams.format == "WMF")
                    {
                        using (Graphics g1 = referenceForm.CreateGraphics())
                        {
                            mf = new Metafile(file_name, g1.GetHdc());
                            g1.ReleaseHdc();
                        }
                        g = Graphics.FromImage(mf);
                    }
                    else
                    {
                        // Raster bitmaps use 24 bits unless 16 is chosen; colour depths below 16
                        // are reduced later, in SaveBitmap.
                        var pxf = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                        if (exportParams.colorDepth == 16)
                            pxf = System.Drawing.Imaging.PixelFormat.Format16bppRgb555;

                        // Allocation loop: a 32-bit process asked for more than 100 million pixels
                        // switches straight to bands of hgt/64 rows, and any allocation failure
                        // multiplies the band count by 64 again, while it stays below hgt*16.
                        // Example: 12000×10000 px in 32 bits makes 64 bands of 156 rows. If no
                        // bitmap can be made, bmp stays null and the failure below returns false.
                        while (true)
                        {
                            try
                            {
                                if ((!Environment.Is64BitProcess) && (partHeight < 2 && (wi * hgt) > 100000000))
                                {
                                    pxf = System.Drawing.Imaging.PixelFormat.Format24bppRgb;

                                    partHeight *= 64;
                                    if (partHeight < (hgt * 16))
                                        continue;
                                }

                                bmp = new Bitmap((int)wi, (int)hgt / partHeight, pxf);
                                break;
                            }
                            catch
                            {
                                pxf = System.Drawing.Imaging.PixelFormat.Format24bppRgb;

                                partHeight *= 64;
                                if (partHeight < (hgt * 16))
                                    continue;
                                break;
                            }
                        }
                        g = Graphics.FromImage(bmp);
                    }

                    g.Clear(Color.White);

                    // Same zoom as the PDF path, 2.9524 at res 3.
                    double zoom = res * 0.9999 / 1.016;
                    double xoff = extent.Left;
                    double yoff = extent.Top; // Puffer zum oberen und linken Rand
                    // Banded rendering: each round clears the band, draws with yoff moved down by
                    // the band's height converted back through the zoom (156 px at res 3 ≈ 52.84
                    // units), and keeps a PNG copy in memory. part runs from 0 to partHeight, so
                    // partHeight + 1 bands are drawn.
                    if (bmp != null && partHeight > 1)
                    {
                        int part = 0;
                        pngStrems = new List<MemoryStream>();
                        while (part++ <= partHeight)
                        {
                            g.Clear(Color.White);
                            if (exportParams.printGrid)
                            {
                                // Grid origin is the circuit origin in bitmap pixels, so grid
                                // marks line up with the drawing offset.
                                PointD origin = new PointD(-xoff * zoom, -yoff * zoom);
                                Point gridOrigin = origin._f3327_();
                                DrawGrid(g, circ, zoom, GridSpacing(circ.basic_unit), gridStyle, gridOrigin, true, false, new Rectangle(0, 0, bmp.Width, bmp.Height));
                            }

                            circ.DrawPage(g, _fdd4_, new SizeD(xoff, yoff), zoom, false, false, null, getSimProps?.Invoke(circ), null);
                            MemoryStream stream = new MemoryStream();
                            bmp.Save(stream, ImageFormat.Png);
                            pngStrems.Add(stream);
                            yoff = yoff + bmp.Height / res / 0.9999 * 1.016;
                        }
                        g.Dispose();
                        g = null;
                    }
                    else
                    {
                        if (exportParams.printGrid)
                        {
                            PointD origin = new PointD(-xoff * zoom, -yoff * zoom);
                            Point gridOrigin = origin._f3327_();
                            DrawGrid(g, circ, zoom, GridSpacing(circ.basic_unit), gridStyle, gridOrigin, true, false, new Rectangle(0, 0, (int)wi, (int)hgt));
                        }

                        circ.DrawPage(g, _fdd4_, new SizeD(xoff, yoff), zoom, false, false, null, getSimProps?.Invoke(circ), null);
                        g.Dispose();
                        g = null;
                        // MakeTransparent without a colour uses the bottom-left pixel's colour,
                        // which is the white background unless something was drawn there.
                        if (exportParams.format == "PNG" && exportParams.transparentBackground)
                        {
                            try
                            {
                                bmp.MakeTransparent();
                            }
                            catch
                            { }
                        }
                    }

                    if (mf != null)
                        mf.Dispose();

                    if (bmp != null)
                    {
                        // Only the DPI metadata is set; the pixel size is unchanged.
                        bmp.SetResolution(exportParams.res, exportParams.res);

                        System.ComponentModel.BackgroundWorker worker = null;
                        // worker is null, so SaveBitmap never treats the save as cancelled.
                        if (!_f1ff1_)
                            bmp = SaveBitmap(file_name, exportParams.format, bmp, pngStrems, (int)hgt, exportParams.colorDepth, exportParams.transparentBackground, worker);

                        // SaveBitmap may return a different bitmap, which is disposed here; null
                        // means the file was not written.
                        if (bmp != null)
                            bmp.Dispose();
                        else
                            return false;
                    }
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds grid marks to the drawing cache for vector output, covering the extent scaled by
        /// scale. Spacing comes from GridSpacing multiplied by the cache zoom. Errors are ignored, so a
        /// failed grid never stops the export.
        /// </summary>
        private void PrintGrid(FTCircuit circ, double scale)
        {
            try
            {
                Point origin = new Point(0, 0);

                RectangleD extent = circ.GetRealExtent();

                // Loop bounds: w = 1000, zoom 3 and spacing 20 give 1000 / 3 / 20 = 16.7, so 17
                // columns at x = 0, 60, …, 960.
                double delta = GridSpacing(circ.basic_unit);
                double zoom = SharedResources.global_drawing_cache.zoom;
                double w = extent.Width * scale;
                double h = extent.Height * scale;
                double gY = h + origin.Y;
                double gX = w + origin.X;
                // Dot style adds a small 2.5-unit square at every grid point through the cache's
                // _f36e0_.
                if (gridStyle == LDataType.Dot)
                {
                    for (int gx = 0; gx <= w / zoom / delta; gx++)
                    {
                        double x = delta * gx * zoom + origin.X;
                        if (x >= 0)
                        {
                            for (int gy = 0; gy <= h / zoom / delta; gy++)
                            {
                                double y = delta * gy * zoom + origin.Y;
                                if (y >= 0)
                                    SharedResources.global_drawing_cache._f36e0_(SharedResources.GetPen(Color.LightGray, 2), new RectangleD(x - 1, y - 1, 2.5, 2.5).ToRectangle());
                            }
                        }
                    }
                }
                else if (gridStyle == LDataType.Cross)
                {
                    // Cross style adds two 6-unit strokes centred on each grid point.
                    for (int gx = 0; gx <= w / zoom / delta; gx++)
                    {
                        double x = delta * gx * zoom + origin.X;
                        if (x >= 0)
                        {
                            for (int gy = 0; gy <= h / zoom / delta; gy++)
                            {
                                double y = delta * gy * zoom + origin.Y;
                                if (y >= 0)
                                {
                                    SharedResources.global_drawing_cache.AddLine(SharedResources.GetPen(Color.LightGray, 1), x, y - 3, x, y + 3);
                                    SharedResources.global_drawing_cache.AddLine(SharedResources.GetPen(Color.LightGray, 1), x - 3, y, x + 3, y);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other style draws full-length lines: verticals down to gY, then
                    // horizontals across to gX.
                    for (int gx = 0; gx <= w / zoom / delta; gx++)
                    {
                        double x = delta * gx * zoom + origin.X;
                        if (x >= 0)
                        {
                            SharedResources.global_drawing_cache.AddLine(SharedResources.GetPen(Color.LightGray, 1), (float)x, (float)origin.Y, (float)x, (float)gY);
                        }
                    }
                    for (int gy = 0; gy <= h / zoom / delta; gy++)
                    {
                        double y = delta * gy * zoom + origin.Y;
                        if (y >= 0)
                        {
                            SharedResources.global_drawing_cache.AddLine(SharedResources.GetPen(Color.LightGray, 1), (float)origin.X, (float)y, (float)gX, (float)y);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds a page to the open document, or creates the document when none exists; the page
        /// size is the sheet value divided by 10, swapped for landscape, so WidthValue 2100 and
        /// HeightValue 2970 give a 297 by 210 page in landscape. The working directory is switched
        /// to the binary or install path during the call and restored afterwards, even after an
        /// error.
        /// </summary>
        private void CreatePdfPage(FTCircuit circ, int res, string[] title_tree)
        {
            var currentDir = Directory.GetCurrentDirectory();

            if (Directory.Exists(SharedResources.bin_path))
                Directory.SetCurrentDirectory(SharedResources.bin_path);
            else
                Directory.SetCurrentDirectory(SharedResources.inst_path);
            try
            {
                if (pdfDoc != null)
                {
                    if (circ._f26b1_.landscape)
                        FTPDFnewPage(res, circ._f26b1_.HeightValue / 10.0, circ._f26b1_.WidthValue / 10.0, title_tree);
                    else
                        FTPDFnewPage(res, circ._f26b1_.WidthValue / 10.0, circ._f26b1_.HeightValue / 10.0, title_tree);
                }
                else
                {
                    if (circ._f26b1_.landscape)
                        FTPDFcreatePDF(res, circ._f26b1_.HeightValue / 10.0, circ._f26b1_.WidthValue / 10.0, title_tree);
                    else
                        FTPDFcreatePDF(res, circ._f26b1_.WidthValue / 10.0, circ._f26b1_.HeightValue / 10.0, title_tree);
                }
            }
            catch
            { }
            Directory.SetCurrentDirectory(currentDir);
        }

        /// <summary>
        /// Static, so it saves SharedResources.pdf_doc, not pdfDoc; callers set that first. The
        /// shared reference is cleared whether or not the save worked, and a failed save returns
        /// false.
        /// </summary>
        private static bool SavePdf(string file_name)
        {
            try
            {
                bool ok = FTPDFsavePDF(file_name, 0);
                FTPDFdeletePDF();
                SharedResources.pdf_doc = null;
                if (!ok)
                    throw new Exception(file_name);

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Starts a fresh SVG builder in SharedResources.SVG and sets svg_scale, which later
        /// drawing reads. The header is the XML declaration, a creator comment, an optional
        /// description comment and the open svg tag, formatted with the _f138_ culture. Errors are
        /// ignored, leaving whatever was set before the failure.
        /// </summary>
        private void BeginSvg(GalriVia.FTCircuit circ, double scale, string description, double svgScale = 1)
        {
            try
            {
                RectangleD extent = circ.GetRealExtent();

#pragma warning disable CA1305, 1062
                SharedResources.SVG = new StringBuilder();
                SharedResources.svg_scale = svgScale;

                SharedResources.SVG.AppendLine("<?xml version=\"1.0\" standalone=\"no\" ?>");
                SharedResources.SVG.AppendLine("<!-- Creator: " + AppName + " " + appVersion + " -->");
                if (!string.IsNullOrEmpty(description))
                    SharedResources.SVG.AppendLine("<!-- Description: " + description + " -->");

                // Size is the extent's right and bottom edges times scale and svgScale, plus 10: X
                // 10, width 500, scale 30, svgScale 0.1 gives 510 × 3 + 10 = 1540.
                SharedResources.SVG.AppendLine(string.Format(SharedResources._f138_, "<svg width=\"{0:G}\" height=\"{1:G}\" version=\"1.1\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\">", (int)((extent.X + extent.Width) * scale * SharedResources.svg_scale + 10), (int)((extent.Y + extent.Height) * scale * SharedResources.svg_scale + 10)));
#pragma warning restore
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes the svg element, writes the text to file_name when a name is given, and returns
        /// the text. On any error, such as no open builder, it returns null. Both paths leave SVG
        /// null and svg_scale 1.
        /// </summary>
        private static string EndSvg(string file_name)
        {
            SharedResources.svg_scale = 1;
            try
            {
                SharedResources.SVG.AppendLine("</svg>");
                string svg = SharedResources.SVG.ToString();
                SharedResources.SVG = null;
                if (!string.IsNullOrEmpty(file_name))
                    File.WriteAllText(file_name, svg);
                return svg.ToString();
            }
            catch
            {
            }
            SharedResources.SVG = null;
            return null;
        }

        /// <summary>
        /// Saves banded PNG streams through WriteBandsAsImage, or saves one bitmap in the named format.
        /// Depths below 16 bits are reduced first. The returned bitmap may be a new instance, and
        /// the caller disposes it; null means the file could not be written. An unknown format
        /// writes nothing.
        /// </summary>
        private static Bitmap SaveBitmap(string file_name, string format, Bitmap bmp, List<MemoryStream> pngStreams, int totalHeight, int colorDepth, bool transparent, System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                if (pngStreams != null)
                {
                    // Bands are joined by WriteBandsAsImage; the bitmap is only read for its
                    // vertical resolution.
                    WriteBandsAsImage(file_name, pngStreams, totalHeight, (int)bmp.VerticalResolution, colorDepth, format, transparent, worker);

                    if (worker != null && worker.CancellationPending)
                        File.Delete(file_name);
                }
                else if (bmp != null)
                {
                    if (colorDepth < 16)
                    {
                        try
                        {
                            Bitmap reduced = ImageUtils.ReduceColorDepth(bmp, colorDepth);
                            // The original is disposed only when a different bitmap comes back,
                            // and its DPI is copied to the new one; a failed reduction keeps the
                            // original.
                            if (reduced != null && reduced != bmp)
                            {
                                reduced.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
                                bmp.Dispose();
                                bmp = reduced;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // No file is written when the worker is cancelling.
                    if (worker == null || !worker.CancellationPending)
                    {
                        if (format == "BMP")
                            bmp.Save(file_name, ImageFormat.Bmp);
                        else if (format == "GIF")
                            bmp.Save(file_name, ImageFormat.Gif);
                        else if (format == "PNG")
                            bmp.Save(file_name, ImageFormat.Png);
                        else if (format == "TIFF" || format == "TIF")
                            bmp.Save(file_name, ImageFormat.Tiff);
                        else if (format == "JPG")
                            bmp.Save(file_name, ImageFormat.Jpeg);
                    }
                }
            }
            catch
            {
                return null;
            }

            return bmp;
        }

        /// <summary>
        /// Draws the background grid onto g at screen_offset, covering the sheet size times zoom, swapped
        /// by orientation. _fe44_ adds a red frame. Spacing below 2 px is drawn as a solid grey
        /// fill instead.
        /// </summary>
        public static void DrawGrid(Graphics g, FTCircuit _fdac_, double zoom, double _f1198_, LDataType style, Point screen_offset, bool _fe45_, bool _fe44_, Rectangle clipRect)
        {
            // Sheet size in screen pixels, with width and height swapped for landscape below.
            double width = _fdac_._f26b1_.WidthPx * zoom;
            double height = _fdac_._f26b1_.HeightPx * zoom;

            double w = _fdac_._f26b1_.landscape ? height : width;
            double h = _fdac_._f26b1_.landscape ? width : height;

            // _fe45_ turns the grid on; when it is false only the optional frame is drawn.
            if (_fe45_)
            {
                if (_f1198_ * zoom >= 2)
                {
                    if (style == LDataType.Dot)
                    {
                        // Dot and cross grids are drawn once into a tile of about 1/8 of the sheet
                        // and stamped 8×8 times. The stride is columns × spacing, so the pattern
                        // keeps its step across tiles: for an 800 px sheet at zoom 1 and spacing
                        // 10 the tile is 102 px wide with 11 dot columns, stamped every 110 px.
                        double gy = w / zoom / _f1198_ / 8;
                        double gx = h / zoom / _f1198_ / 8;
                        using (var iii = new Bitmap((int)(w / 8 + 2), (int)(h / 8 + 2)))
                        {
                            using (var ggg = Graphics.FromImage(iii))
                            {
                                ggg.Clear(Color.Transparent);
                                List<RectangleF> pointsA = new List<RectangleF>();
                                int columns = 0;
                                int rows = 0;
                                for (int a = 0; a <= gy; a++)
                                {
                                    double x = _f1198_ * a * zoom;
                                    rows = 0;
                                    for (int b = 0; b <= gx; b++)
                                    {
                                        double y = _f1198_ * b * zoom;
                                        // Dots are 0.2-unit rectangles drawn with a black pen, so
                                        // each shows as a single pixel.
                                        pointsA.Add(new RectangleF((float)Math.Round(x - 0.1), (float)Math.Round(y - 0.1), 0.2f, 0.2f));
                                        rows++;
                                    }
                                    columns++;
                                }
                                ggg.DrawRectangles(Pens.Black, pointsA.ToArray());

                                // The stamped tiles overrun the sheet, so drawing is clipped to
                                // the sheet. The clip is then set to clipRect when it is not empty.
                                g.SetClip(new RectangleF((float)screen_offset.X, (float)screen_offset.Y, (float)w, (float)h));

                                for (int x = 0; x < 8; x++)
                                {
                                    for (int y = 0; y < 8; y++)
                                    {
                                        g.DrawImage(iii, (int)Math.Round(_f1198_ * x * columns * zoom + screen_offset.X), (int)Math.Round(_f1198_ * y * rows * zoom + screen_offset.Y));
                                    }
                                }
                            }
                        }
                        if (clipRect.Width > 0 && clipRect.Height > 0)
                            g.SetClip(clipRect);
                    }
                    else if (style == LDataType.Cross)
                    {
                        double gy = w / zoom / _f1198_ / 8;
                        double gx = h / zoom / _f1198_ / 8;
                        using (var iii = new Bitmap((int)(w / 8 + 2), (int)(h / 8 + 2)))
                        {
                            using (var ggg = Graphics.FromImage(iii))
                            {
                                ggg.Clear(Color.Transparent);
                                int columns = 0;
                                int rows = 0;
                                for (int a = 0; a <= gy; a++)
                                {
                                    double x = _f1198_ * a * zoom;
                                    rows = 0;
                                    for (int b = 0; b <= gx; b++)
                                    {
                                        double y = _f1198_ * b * zoom;
                                        // Cross strokes are drawn 1 px inside the tile so arms at
                                        // the edge are not cut; the stamps below are shifted by −1
                                        // to cancel this.
                                        ggg.DrawLine(Pens.DarkGray, 1 + (int)Math.Round(x) - 1, 1 + (int)Math.Round(y), 1 + (int)Math.Round(x) + 1, 1 + (int)Math.Round(y));
                                        ggg.DrawLine(Pens.DarkGray, 1 + (int)Math.Round(x), 1 + (int)Math.Round(y) - 1, 1 + (int)Math.Round(x), 1 + (int)Math.Round(y) + 1);
                                        rows++;
                                    }
                                    columns++;
                                }

                                g.SetClip(new RectangleF((float)screen_offset.X, (float)screen_offset.Y, (float)w, (float)h));

                                for (int x = 0; x < 8; x++)
                                {
                                    for (int y = 0; y < 8; y++)
                                    {
                                        g.DrawImage(iii, (int)Math.Round(_f1198_ * x * columns * zoom + screen_offset.X) - 1, (int)Math.Round(_f1198_ * y * rows * zoom + screen_offset.Y) - 1);
                                    }
                                }
                            }
                        }

                        if (clipRect.Width > 0 && clipRect.Height > 0)
                            g.SetClip(clipRect);
                    }
                    else
                    {
                        // Line style draws straight onto g; lines at negative positions are
                        // skipped.
                        double y1 = h + screen_offset.Y;
                        for (int gx = 0; gx <= w / zoom / _f1198_; gx++)
                        {
                            double x = _f1198_ * gx * zoom + screen_offset.X;
                            if (x >= 0)
                            {
                                g.DrawLine(Pens.LightGray, (float)x, (float)screen_offset.Y, (float)x, (float)y1);
                            }
                        }
                        double x1 = w + screen_offset.X;
                        for (int gy = 0; gy <= h / zoom / _f1198_; gy++)
                        {
                            double y = _f1198_ * gy * zoom + screen_offset.Y;
                            if (y >= 0)
                            {
                                g.DrawLine(Pens.LightGray, (float)screen_offset.X, (float)y, (float)x1, (float)y);
                            }
                        }
                    }
                }
                else
                    g.FillRectangle(Brushes.LightGray, (float)screen_offset.X, (float)screen_offset.Y, (float)w, (float)h);
            }
            if (_fe44_)
                g.DrawRectangle(Pens.Red, (float)screen_offset.X, (float)screen_offset.Y, (float)w, (float)h);
        }
        /// <summary>
        /// Loads global options from Settings.xml in SettingsFolder. Returns false when the file is
        /// missing, when LoadValues rejects the values, or when reading throws.
        /// </summary>
        public static bool LoadFTGlobalOptionsFromXml()
        {
            try
            {
                string filename = Path.Combine(SettingsFolder, SettingsFileName);
                if (!File.Exists(filename))
                    return false;

                if (!Options.FTOptions.All.LoadValues(settingsReader.ReadFromXmlFile(filename)))
                    return false;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Handles -in=, -out=, -format= and -res= arguments, ignoring any others. Returns false
        /// with message null for bad arguments, and false with a message for missing files. A
        /// directory given as input is exported file by file.
        /// </summary>
        public static bool ExportFromCommandLine(string[] args, string langDb, string compatKb, string AppName, string _f1a2e_, out string message)
        {
            string inFile = null;
            string outFile = null;
            string format = null;
            bool multiTiff = false;
            int res = 300;
            message = null;
            try
            {
                foreach (string arg in args)
                {
                    string t;
                    if (arg.StartsWith(t = "-in="))
                    {
                        // Trim strips # and " from both ends, so quoted paths work.
                        inFile = arg.Substring(t.Length).Trim("#\"".ToCharArray());
                    }
                    else if (arg.StartsWith(t = "-out="))
                    {
                        outFile = arg.Substring(t.Length).Trim("#\"".ToCharArray());
                    }
                    else if (arg.StartsWith(t = "-format="))
                    {
                        format = arg.Substring(t.Length).ToUpper();
                    }
                    else if (arg.StartsWith(t = "-res="))
                    {
                        // Clamped to 50..2400: -res=10 gives 50 and -res=5000 gives 2400. A value
                        // that is not a number makes int.Parse throw, and the method returns
                        // false.
                        res = int.Parse(arg.Substring(t.Length));
                        res = Math.Max(res, 50);
                        res = Math.Min(res, 2400);
                    }
                }
            }
            catch
            {
                return false;
            }

            // MTIF and MTIFF mean TIF and TIFF with the pages merged into one multi-page file.
            if (format == "MTIF" || format == "MTIFF")
            {
                format = format.Substring(1);
                multiTiff = true;
            }

            // Without -out the output is the input path with the format's extension; formats not
            // listed here leave it empty, and the method then returns false.
            if (string.IsNullOrEmpty(outFile) && !string.IsNullOrEmpty(inFile))
            {
                if (format == "DXF")
                    outFile = Path.ChangeExtension(inFile, "dxf");
                else if (format == "PDF")
                    outFile = Path.ChangeExtension(inFile, "pdf");
                else if (format == "PNG")
                    outFile = Path.ChangeExtension(inFile, "png");
                else if (format == "TIFF" || format == "TIF")
                    outFile = Path.ChangeExtension(inFile, "tif");
                else if (format == "SVG")
                    outFile = Path.ChangeExtension(inFile, "svg");
            }
            if (string.IsNullOrEmpty(inFile) || string.IsNullOrEmpty(outFile) || string.IsNullOrEmpty(format))
                return false;

            if (format != "PDF" && format != "DXF" && format != "TIFF" && format != "TIF" && format != "SVG" && format != "PNG")
                return false;

            // A relative input is tried against the current directory. A directory is searched
            // recursively for *.circ files, each exported to the same path with the format as its
            // extension. The recursive calls get only in, out and format, so they use 300 dpi, and
            // their results are ignored: the directory case always returns true.
            if (!File.Exists(inFile))
            {
                if (!Directory.Exists(inFile))
                    inFile = Path.Combine(Directory.GetCurrentDirectory(), inFile);

                if (Directory.Exists(inFile))
                {
                    var files = Directory.GetFiles(inFile, "*.circ", SearchOption.AllDirectories);
                    foreach (var p in files)
                    {
                        args = new string[] { "-in=\"" + p + "\"", "-out=\"" + Path.ChangeExtension(p, format) + "\"", "-format=" + format };
                        ExportFromCommandLine(args, langDb, compatKb, AppName, _f1a2e_, out message);
                    }
                    return true;
                }
                else
                {
                    message = "File " + inFile + " not found";
                    return false;
                }
            }

            // Global reference device and install path are set before any data file is looked for.
            SharedResources.reference_device = new System.Windows.Forms.ScrollableControl();
            XMLInOut langReader = new XMLInOut(null);

            AdoDb.LanguageDef[] languages = null;
            SharedResources.inst_path = Directory.GetCurrentDirectory();

            var picKb = Path.Combine(SharedResources.bin_path, "pic.kb");

            if (!File.Exists(picKb))
            {
                // When pic.kb is not found under the current directory, InstallDirP6 is read from
                // the native registry key, then from the WOW6432Node key; picKb is recomputed
                // after each change of inst_path. The temp folder is the last fallback.
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeyRoot);
                if (key != null)
                {
                    string tmp = (string)key.GetValue("InstallDirP6");
                    key.Close();
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        SharedResources.inst_path = tmp;
                        picKb = Path.Combine(SharedResources.bin_path, "pic.kb");
                    }
                }
            }

            if (!File.Exists(picKb))
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeyRootWow);
                if (key != null)
                {
                    string tmp = (string)key.GetValue("InstallDirP6");
                    key.Close();
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        SharedResources.inst_path = tmp;
                        picKb = Path.Combine(SharedResources.bin_path, "pic.kb");
                    }
                }
            }

            if (!File.Exists(picKb))
            {
                SharedResources.inst_path = System.IO.Path.GetTempPath();
            }

            // compat.kb and lang.db fall back to the binary and database folders when not given or
            // missing; if still missing the export fails with a message.
            if (compatKb == null || !File.Exists(compatKb))
                compatKb = Path.Combine(SharedResources.bin_path, "compat.kb");

            if (compatKb == null || !File.Exists(compatKb))
            {
                message = "File 'compat.kb' not found";
                return false;
            }

            if (langDb == null || !File.Exists(langDb))
                langDb = Path.Combine(SharedResources.db_path, "lang.db");

            if (langDb == null || !File.Exists(langDb))
            {
                message = "File 'lang.db' not found";
                return false;
            }

            SharedResources.language_list = langReader.ReadLanguageTable(langDb, out languages);

            XMLInOut reader = new XMLInOut(null);

            FTCircuit firstCirc = null;
            FTProject project;
            // The extension test is case-insensitive: .PRJ and .FDPRJ are read as projects, and
            // anything else as a single circuit wrapped in a new project.
            if (Path.GetExtension(inFile).ToUpper() == ".PRJ" || Path.GetExtension(inFile).ToUpper() == ".FDPRJ")
                project = reader.XMLReadProject(inFile, new FTCircuit[] { });
            else
            {
                firstCirc = reader.ReadCircuitFile(inFile, (string)null);

                project = new FTProject(new FTTreeNode(null));
                project.AddCircuitToTree(firstCirc);
            }
            List<FTCircuit.CircuitModuleItem> circuits = new List<FTCircuit.CircuitModuleItem>();

            try
            {
                FTKB kb = reader.InputXMLDB(compatKb);

                Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> dbLists = new Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>>();
                FTDataBase.DataBaseReader database = new FTDataBase.DataBaseReader(AppName, _f1a2e_, "0", false);

                // Circuits flagged by _f2db1_ or _f2daf_ are left out. In project mode the first
                // included circuit sets the reference extent.
                foreach (FTCircuit circ in project.circuit_tree)
                {
                    if (circ._f2db1_ || circ._f2daf_)
                        continue;

                    if (firstCirc == null)
                        firstCirc = circ;

                    circuits.Add(new GalriVia.FTCircuit.CircuitModuleItem(circ, null));
                    string dbKey = circ._f2efc_(project);

                    // Each database key is read once. A null result leaves the key absent, so a
                    // later circuit with the same key tries again.
                    if (!dbLists.ContainsKey(dbKey))
                    {
                        var dkiList = database.ReadDkiDb(dbKey);
                        if (dkiList != null)
                        {
                            lock (dbLists)
                            {
                                if (!dbLists.ContainsKey(dbKey))
                                    dbLists.Add(dbKey, dkiList);
                            }
                        }
                    }
                }

                // Automatic project data is updated once for the whole project before any page is
                // drawn.
                project.UpdateAutomaticData(kb, dbLists, false, null, null, default(CancellationToken), null, null);

                FTComponent.ComponentGraphics.LayerInfo.ExtentOptions drawOptions = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                drawOptions._f37d4_ = true;
                drawOptions._f37c9_ = true;
                // firstCirc is null when every circuit was skipped; the exception lands in the
                // catch and the method returns false.
                RectangleD extent = firstCirc.GetRealExtent(drawOptions);
                extent.Inflate(4d, 4d);

                // The first exported circuit's extent sets the starting reference size. ExportCircuits
                // resets it per page.
                GraphicsExporter.ExportParams ep = new GraphicsExporter.ExportParams((int)extent.Width, (int)extent.Height);
                ep.format = format;
                ep.createMultiPageTiff = multiTiff;
                ep.res = res;
                ep.useProjectTree = true;
                ep.res = res;
                ep.filename = outFile;
                ep.RecalculateSizes();

                using (Form form = new DummyForm())
                {
                    // Options must be loaded before the constructor arguments are read, since the
                    // grid style, width and unit come from them.
                    LoadFTGlobalOptionsFromXml();

                    GraphicsExporter exporter = new GraphicsExporter(ep, project, dbLists, FTConvert.GetLDataType(Options.FTOptions.GridStyle.Value), Options.FTOptions.GridWidth.Value, FTConvert.GetFTUnitLength( Options.FTOptions.GridUnit.Value), form, AppName, _f1a2e_, null);

                    // No progress callback or view refresh is needed without a user interface, so
                    // both are null.
                    if (!exporter.ExportCircuits(circuits, drawOptions, extent, outFile, false, null, null))
                    {
                        message = "Failed to write file " + outFile;
                        return false;
                    }
                }

                return true;
            }
            catch { }
            return false;
        }
    }
}
