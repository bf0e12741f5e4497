/*
 * Holds the settings of a drawing frame (sheet format, basic length, row and column page division,
 * two borders, two margins, title block, display flags and user attributes), reads and writes them
 * as XML, and renders them into drawable symbols and components. Loading goes from a file name or
 * stream to an XmlDocument and then to Load(XmlDocument), which fills each part in a fixed order
 * and finally merges the title block's link cells into Attributes. Saving runs CreateCircFile,
 * which writes a drawing-frame-data section and a properties section, then symbol-graphics and
 * circuit-objects sections filled by the Append methods; SaveXmlDocument writes the result plain
 * or gzip-compressed. All geometry derives from Width, Height and the two margins through the four
 * border corner properties. The page division tab stops have to be recomputed from these values
 * before the rulers are written or drawn.
 */
namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Xml;
    using ValdeVan.Common.Extensions;

    using Common;
    using GalriVia;
    using Table.Base;

    public partial class FTDrawingFrame : NotifyPropertyChangedBase
    {
        #region Enums
        
        // XML
        private class XmlTags
        {
            /// <summary>
            /// Element and attribute names shared by the load and save paths. Changing a value here
            /// changes both what is written and what is searched for on reading, so files written
            /// with the old value would no longer be found. This one is the root element name,
            /// which IsValidDrawingFrame combines with the creator attribute.
            /// </summary>
            public const string fluidtools            = "fluidtools2";                      // root node
            public const string creator               = "creator";
            public const string version               = "version";
            public const string CreatorString        = "FluidTools Drawing Frame Editor";  // Not internationalized because of file format
            /// <summary>
            /// Written into the root element by XmlTag_CreateRootElement; IsValidDrawingFrame
            /// compares only the root name and the creator attribute, not this value.
            /// </summary>
            public const string VersionString        = "2.0";                              // New data section based on title block
            public const string file_id               = "file-id";

            public const string section               = "section";
            public const string type                  = "type";
            public const string drawing_frame_data    = "drawing-frame-data";

            public const string properties            = "properties";
            public const string symbol_graphics       = "symbol-graphics";
            public const string circuit_objects       = "circuit-objects";

            public const string page_division         = "page-division";
            public const string rows                  = "rows";
            public const string columns               = "columns";

            public const string outer_border          = "outer-border";
            public const string inner_border          = "inner-border";

            public const string outer_margin          = "outer-margin";
            public const string inner_margin          = "inner-margin";

            public const string symbol                = "symbol";
            public const string ident                 = "ident";
            public const string width                 = "width";
            public const string height                = "height";
            public const string symbol_layer          = "symbol-layer";

            public const string line                  = "line";
            public const string x1                    = "x1";
            public const string y1                    = "y1";
            public const string x2                    = "x2";
            public const string y2                    = "y2";
            public const string pen_width             = "pen-width";
            public const string style                 = "style";
            public const string color                 = "color";

            public const string component             = "component";  // root node
            public const string symbol_ref            = "symbol-ref";
            public const string layer_ref             = "layer-ref";
            public const string rotation              = "rotation";

            public const string text                 = "text";

            public const string font                  = "font";
            public const string valign                = "valign";
            public const string halign                = "halign";

            public const string text_box              = "text-box";  //container

            public const string rect                  = "rect";

            public const string name                  = "name";

            public const string user_data             = "user-data";
            public const string attribute             = "attribute";

            public const string title_block           = "title-block";
            public const string binary_data           = "binary-data";
            public const string options               = "options";
            public const string show_page_division    = "show-page-division";
            public const string show_centering_marks  = "show-centering-marks";
            public const string show_edge_marks       = "show-edge-marks";
            public const string show_folding_marks    = "show-folding-marks";

            public const string row_tab_stops         = "row-tab-stops";
            public const string col_tab_stops         = "col-tab-stops";

            public const string margins               = "margins";
            public const string row_descriptions      = "row-descriptions";
            public const string col_descriptions      = "col-descriptions";

            public const string DkiData = "dki-data";
            public const string Designation = "designation";
            public const string Value = "value";
            public const string Description = "description";

            /// <summary>
            /// Attribute on the page-division element of both sections, written only when
            /// SkipIOinPageDivision is true.
            /// </summary>
            public const string SkipIOinPageDivision = "skip-i-o";

            /// <summary>
            /// Attribute on the options element, also written only when true; LoadOptions reads it
            /// with a default of false, so the absent attribute and false mean the same.
            /// </summary>
            public const string AddOuterMarginToDrawingArea = "add-outer-margin-to-drawingarea";
        }

        #endregion
        #region Fields

        private static Bitmap _thumbnail = new Bitmap(1, 1);        

        /// <summary>
        /// Backing fields of the display flags. Their properties assign them through SetField of
        /// the base class, while the part properties below are plain auto-properties.
        /// </summary>
        private bool _showPageDivision;
        private bool _showCenteringMarks;
        private bool _showEdgeMarks;
        private bool _showFoldingMarks;
        private bool _addOuterMarginToDrawingArea;
        private bool _skipIOinPageDivision;
        #endregion
        #region Properties

        /// <summary>
        /// Always written as the name attribute of the drawing-frame-data section, and of the
        /// properties section only when non-empty; Load reads it back from drawing-frame-data only.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Sheet format; Width and Height further down swap its sides when IsLandscape is set, and
        /// the folding marks come from it.
        /// </summary>
        public FTDrawingSize FormatSize { get; set; }

        public FTBasicLength BasicLength { get; set; }

        /// <summary>
        /// Each ruler holds its own tab stops, numbering scheme, first item and font. Its tab stops
        /// match the current margins only after UpdateRowDivisionTabStops or
        /// UpdateColumnDivisionTabStops has run.
        /// </summary>
        public FTPageDivision RowPageDivision { get; set; }

        public FTPageDivision ColumnPageDivision { get; set; }

        /// <summary>
        /// Border pens: thickness, style and color. When IsVisible is false, AppendBorderlines
        /// still emits the rectangle but with zero thickness and a transparent color. The inner
        /// border's thickness and style are also reused for the ruler ticks and the centering
        /// marks.
        /// </summary>
        public FTBorder OuterBorder { get; set; }

        public FTBorder InnerBorder { get; set; }

        /// <summary>
        /// OuterMargin is the gap from the page edge to the outer border, InnerMargin the gap from
        /// the outer border to the inner border; the inner margin band is where the ruler ticks and
        /// labels are drawn.
        /// </summary>
        public FTMargin OuterMargin { get; set; }

        public FTMargin InnerMargin { get; set; }

        /// <summary>
        /// Its link cells feed Attributes in RestoreAttributesFromTitleBlock, and its alignment
        /// places it inside the inner border via CalculateTitleBlockRectangle.
        /// </summary>
        public FTTitleBlock TitleBlock { get; set; }

        public bool ShowPageDivision
        {
            get { return _showPageDivision; }
            set { SetField(ref _showPageDivision, value); }
        }

        public bool ShowCenteringMarks
        {
            get { return _showCenteringMarks; }
            set { SetField(ref _showCenteringMarks, value); }
        }

        public bool ShowEdgeMarks
        {
            get { return _showEdgeMarks; }
            set { SetField(ref _showEdgeMarks, value); }
        }

        public bool ShowFoldingMarks
        {
            get { return _showFoldingMarks; }
            set { SetField(ref _showFoldingMarks, value); }
        }

        public bool AddOuterMarginToDrawingArea
        {
            get { return _addOuterMarginToDrawingArea; }
            set { SetField(ref _addOuterMarginToDrawingArea, value); }
        }

        public bool SkipIOinPageDivision
        {
            get { return _skipIOinPageDivision; }
            set { SetField(ref _skipIOinPageDivision, value); }
        }

        #region Xml Attributes.

        /// <summary>
        /// Length of each centering mark, and the inward offset of the probe points that decide
        /// whether a mark would run into the title block.
        /// </summary>
        private int AreaBetweenBordersAndTitleblock = 20;

        /// <summary>
        /// Half the side of each square edge mark symbol, so at 20 the symbol is 40 by 40.
        /// </summary>
        private int AreaBetweenOuterBorderAndPageEdge = 20;

        /// <summary>
        /// User attributes written to the properties section's user-data element. Load replaces
        /// them from the file and then adds any title block link names still missing.
        /// </summary>
        public DrawingFrameAttributeCollection Attributes { get; set; }
        #endregion

        /// <summary>
        /// Sheet width and height, considering the orientation.
        /// </summary>
        public double Width => this.FormatSize.IsLandscape ? this.FormatSize.Height : this.FormatSize.Width;
        /// <summary>
        /// Example: a format of 210 by 297 with IsLandscape set gives Width 297 and Height 210. The
        /// corner properties build on these values: with Width 297, outer margins of 15 left and 5
        /// right and inner margins of 5 on both sides, the outer border spans x 15 to 292 and the
        /// inner border spans x 20 to 287.
        /// </summary>
        public double Height => this.FormatSize.IsLandscape ? this.FormatSize.Width : this.FormatSize.Height;

        /// <summary>
        /// Upper-left corner of the outer border, including the outer margin, and excluding the page edges
        /// </summary>
        private GalriVia.PointD OuterBorderTopLeft => new GalriVia.PointD(this.OuterMargin.Left, this.OuterMargin.Top);

        /// <summary>
        /// Lower-right corner of the outer border, including the outer margin, but excluding the outer page edges
        /// </summary>
        private GalriVia.PointD OuterBorderBottomRight => new GalriVia.PointD(this.Width - this.OuterMargin.Right, this.Height - this.OuterMargin.Bottom);

        /// <summary>
        /// Upper-left corner of Inner Borders, NOT including the margins, but including the outer margins and excluding the page edges
        /// </summary>
        private GalriVia.PointD InnerBorderTopLeft => this.OuterBorderTopLeft + new GalriVia.PointD(this.InnerMargin.Left, this.InnerMargin.Top);

        /// <summary>
        /// Lower-right corner of Inner Borders, NOT including the margins, but including the outer margins and excluding the page edges
        /// </summary>
        private GalriVia.PointD InnerBorderBottomRight => this.OuterBorderBottomRight - new GalriVia.PointD(this.InnerMargin.Right, this.InnerMargin.Bottom);
        #endregion
        #region Constructors and Init

        /// <summary>
        /// Every part object is created before Clear, because Clear calls into each of them and a
        /// null part would throw there. An exception anywhere is only printed, so a partly built
        /// frame can still be returned.
        /// </summary>
        public FTDrawingFrame()
        {
            try
            {
                this.FormatSize = new FTDrawingSize();
                this.BasicLength = new FTBasicLength();
                this.RowPageDivision = new FTPageDivision();
                this.ColumnPageDivision = new FTPageDivision();
                this.OuterBorder = new FTBorder();
                this.InnerBorder = new FTBorder();
                this.OuterMargin = new FTMargin();
                this.InnerMargin = new FTMargin();
                this.TitleBlock = new FTTitleBlock();
                this.Attributes = new DrawingFrameAttributeCollection();

                this.Clear();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Clears all properties and sets them to default.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Resets each part in place rather than replacing it, so references to the part
                // objects held elsewhere stay valid.
                this.FormatSize.Clear();
                this.BasicLength.Clear();
                
                // Rows get the LetterUpper scheme starting at A and columns the Number scheme
                // starting at 1. Both get a 50 mm value, the Arial font and a 66% size string; the
                // two calls differ only in scheme, first item and the 6 or 8 passed as third
                // argument.
                this.RowPageDivision.Set(50.0, GalriVia.FTUnitLength.Unit_mm,
                                                 6,
                                                 GalriVia.PageDivisionData.DividerCountMode.LetterUpper,
                                                 "A",
                                                 false,
                                                 null,
                                                 "Arial",
                                                 "66%");
                this.ColumnPageDivision.Set(50.0, GalriVia.FTUnitLength.Unit_mm,
                                                    8,
                                                    GalriVia.PageDivisionData.DividerCountMode.Number,
                                                    "1",
                                                    false,
                                                    null,
                                                    "Arial",
                                                    "66%");

                this.OuterBorder.Clear();
                this.InnerBorder.Clear();
                // The outer margin default has one side at 15 and the other three at 5, while the
                // inner margin is 5 on all sides; the side order of the arguments is defined by
                // FTMargin.SetMargins.
                this.OuterMargin.SetMargins(15, 5, 5, 5, GalriVia.FTUnitLength.Unit_mm);
                this.InnerMargin.SetMargins(5, 5, 5, 5, GalriVia.FTUnitLength.Unit_mm);

                this.TitleBlock.Clear();

                // These flag defaults are the same values LoadOptions and LoadPageDivision reset
                // to before reading, so a cleared frame and a frame loaded from a file without
                // options agree.
                this.ShowPageDivision = true;
                this.ShowCenteringMarks = false;
                this.ShowEdgeMarks = false;
                this.SkipIOinPageDivision = false;
                this.ShowFoldingMarks = false;
                this.AddOuterMarginToDrawingArea = false;
                this.Attributes.Clear();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        #region Methods for opening and saving drawing frame files

        /// <summary>
        /// Tests if the file name specified specifies a valid drawing frame file.
        /// </summary>
        /// <param name="fileName">Full path and filename to the drawing frame file.</param>
        /// <returns>True, if the drawing frame file is valid.</returns>
        public static bool IsValidDrawingFrame(string fileName)
        {
            // The cheap checks run before the file is opened, so an empty name, a name containing
            // a pipe or a missing file returns false without reading anything. Any exception from
            // opening or parsing is printed and also yields false.
            try
            {
                // ---------------------------------------------------
                // Check filename
                // ---------------------------------------------------
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                // Prevent IO exceptions
                if (fileName.Contains("|"))
                {
                    return false;
                }

                // Check file existance
                if (!File.Exists(fileName))
                {
                    return false;
                }

                // ---------------------------------------------------
                // Check file content
                // ---------------------------------------------------
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // The using block closes the file as soon as the content check returns, so the
                    // file is not held open after the call.
                    return IsValidDrawingFrame(fs);
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Tests if the specified stream specifies a valid drawing frame file.
        /// </summary>
        /// <param name="stream">File stream that points to a drawing frame file.</param>
        /// <returns>True, if the drawing frame file is valid.</returns>
        public static bool IsValidDrawingFrame(Stream stream)
        {
            try
            {
                if (stream == null)
                {
                    return false;
                }

                // The Load call with an out flag is an extension taking a stream; the flag, which
                // Rename uses as the compression setting, is discarded here. A parse failure
                // returns false before any XPath is run.
                XmlDocument doc = new XmlDocument();

                if (!doc.Load(stream, out _))
                {
                    return false;
                }

                // check Start node for matching name and version no.
                string startNodeEntry = XmlTags.fluidtools + @"[@" + XmlTags.creator + @"='" + XmlTags.CreatorString + @"']";

                XmlNode n = doc.SelectSingleNode(startNodeEntry);
                // Both nodes are required: the root and creator identify the file format, and the
                // drawing-frame-data section, found at any depth because of //, marks the file as
                // a frame and not some other document with the same root.
                XmlNode frameDataSectionNode = doc.SelectSingleNode("//section[@type='drawing-frame-data']");
                if (n != null && frameDataSectionNode != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Renames a drawing frame file without needing to open it.
        /// Implemented to support the new XML file format with a unicode description.
        /// </summary>
        /// <param name="oldFileName">Full path and existing file name</param>
        /// <param name="newFileName">Full path and name to save the file under.</param>
        /// <returns></returns>
        public static bool Rename(string oldFileName, string newFileName, string newDescription)
        {
            try
            {
                // The file is parsed and checked before anything is written, so a missing or
                // invalid source returns false with the file system untouched.
                if (string.IsNullOrEmpty(oldFileName))
                {
                    return false;
                }
                if (!File.Exists(oldFileName))
                {
                    return false;
                }

                XmlDocument doc;
                bool useCompression;
                using (var fileStream = new FileStream(oldFileName, FileMode.Open, FileAccess.Read))
                {                    
                    if (!IsValidDrawingFrame(fileStream))
                    {
                        return false; // Doesn't change anything on the file system
                    }

                    doc = new XmlDocument();
                    // useCompression records whether the source was compressed and is handed to
                    // SaveXmlDocument below, so the written file keeps the same format as the
                    // source.
                    if (!doc.Load(fileStream, out useCompression))
                    {
                        return false; // Doesn't change anything on the file system
                    }
                }

                // Change name
                XmlNode node = doc.SelectSingleNode("//section[@type='drawing-frame-data']");
                // Any existing name attribute is removed first and a new one appended only for a
                // non-empty description, so an empty or null description leaves the section with
                // no name at all.
                if (node != null)
                {
                    node.Attributes.RemoveNamedItem("name");
                    if (!String.IsNullOrEmpty(newDescription))
                    {
                        node.Attributes.Append(FTXMLHelper.CreateAttribute(doc, "name", newDescription));
                    }
                }
                // The properties section also carries the name, and gets the same treatment so
                // both copies stay the same.
                node = doc.SelectSingleNode("//section[@type='properties']");
                if (node != null)
                {
                    node.Attributes.RemoveNamedItem("name");
                    if(!String.IsNullOrEmpty(newDescription))
                    {
                        node.Attributes.Append(FTXMLHelper.CreateAttribute(doc, "name", newDescription));
                    }
                }


                // Only newFileName is written; oldFileName is not deleted here. When both names
                // are the same, the file is overwritten in place through FileMode.Create in
                // SaveXmlDocument.
                if (!SaveXmlDocument(doc, newFileName, useCompression))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renders the page division frame output to a CircFile, represented as an XML string.
        /// Needed by preview in FluidDraw. Doesn't render the title block.
        /// </summary>
        /// <param name="inputXml">XML string, containing the drawing frame, in CircFile format.</param>
        /// <returns></returns>
        public string RenderPageDivision(string inputXml)
        {
            // The input is loaded into this instance, so this frame's settings are replaced by
            // those in inputXml as a side effect. A failed Load or any exception gives an empty
            // string.
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(inputXml);

                if (this.Load(doc))
                {
                    var previewDoc = new XmlDocument();

                    // The preview document gets only the root, the two drawing sections and the
                    // ruler component: no data or properties section, borders, marks or title
                    // block. This method does not recompute tab stops, so the ruler is drawn from
                    // whatever tab stops the page divisions hold after Load.
                    XmlElement root = XmlTag_CreateRootElement(previewDoc);

                    // Symbols
                    XmlElement symGraph = FTCircFileXMLHelper.CreateSymbolGraphicsSection(previewDoc);
                    root.AppendChild(symGraph);

                    XmlElement circObjSec = FTCircFileXMLHelper.CreateCircuitObjectsSection(previewDoc);
                    root.AppendChild(circObjSec);

                    this.AppendPageDivisionAsOneComponent(previewDoc, symGraph, circObjSec);

                    return previewDoc.OuterXml;
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                return "";
            }
            return "";
        }

        /// <summary>
        /// Allows users to use a drag&amp;drop like approach, and
        /// automatically insert all editable user data fields directly to the "properties" section.
        /// </summary>
        public void RestoreAttributesFromTitleBlock()
        {
            try
            {
                // Returns without change when there is no title block or table; a null Attributes
                // collection is replaced by an empty one so the loop can add to it.
                if (this.TitleBlock == null || this.TitleBlock.Table == null)
                {
                    return;
                }

                if (this.Attributes == null)
                {
                    this.Attributes = new DrawingFrameAttributeCollection();
                }

                // Each link cell whose Content is a non-empty string contributes one attribute
                // named after that string. Content that is not a string becomes null through the
                // as cast and is skipped.
                foreach (var cell in this.TitleBlock.Table.Cells)
                {
                    // The user-editable cells of a title block are its attribute-link cells.
                    if (cell.IsLink)
                    {
                        string attributeName = cell.Content as string;
                        if (!String.IsNullOrEmpty(attributeName))
                        {
                            // Only write user-editable cells once
                            if (!this.Attributes.Contains(attributeName))
                            {
                                // The name is passed as both the first and the second argument.
                                // Names already present are skipped, so attributes loaded from the
                                // file keep their stored values when Load calls this afterwards,
                                // and a name used by two cells is added once.
                                this.Attributes.Add(attributeName, attributeName, "", true, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Loads a drawing frame file (= CircFile with drawing frame data).
        /// </summary>
        /// <param name="fileName">Full path and filename to a drawing frame file.</param>
        /// <returns>
        /// True, if the file was opened correctly.
        /// </returns>
        public bool Load(string fileName)
        {
            try
            {
                // An empty name returns false. A missing or unreadable file throws when the stream
                // is opened; the exception is printed and also gives false. Otherwise the result
                // is that of Load(Stream).
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    return Load(fs);
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads a drawing frame description from a file stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns>
        /// True, if the drawing frame description was read succesfully.
        /// </returns>
        public bool Load(Stream stream)
        {
            try
            {
                // The out flag of the loading extension is ignored here, since loading needs only
                // the parsed document and not the compression setting.
                XmlDocument doc = new XmlDocument();
                if (!doc.Load(stream, out _))  // ignore compression
                {
                    return false;
                }

                return Load(doc);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads a complete drawing frame from an own xml document.
        /// </summary>
        /// <param name="circDoc"></param>
        /// <returns></returns>
        public bool Load(XmlDocument circDoc)
        {
            try
            {
                // Parts are read in a fixed order, and the first part that reports failure ends
                // the load with false. Parts read before that point keep their new values, so a
                // failed load can leave the frame mixing file and earlier settings. A document
                // without a drawing-frame-data section returns false with nothing changed.
                if (circDoc == null)
                {
                    return false;
                }

                XmlNode drawingFrameDataNode = circDoc.SelectSingleNode("//section[@type='drawing-frame-data']");
                if (drawingFrameDataNode != null)
                {
                    // The name is taken from the drawing-frame-data section, not from the
                    // properties section that also carries a copy.
                    this.Name = FTXMLHelper.GetAttribute(drawingFrameDataNode, XmlTags.name);
                    if (!this.FormatSize.Load(drawingFrameDataNode))
                    {
                        return false;
                    }

                    if (!this.BasicLength.Load(drawingFrameDataNode))
                    {
                        return false;
                    }

                    // get options
                    if (!this.LoadOptions(drawingFrameDataNode))
                    {
                        return false;
                    }

                    // LoadPageDivision also reads SkipIOinPageDivision from the page-division
                    // element before the two rulers.
                    if (!LoadPageDivision(drawingFrameDataNode))
                    {
                        return false;
                    }

                    if (!this.OuterBorder.Load(drawingFrameDataNode, XmlTags.outer_border))
                    {
                        return false;
                    }

                    if (!this.InnerBorder.Load(drawingFrameDataNode, XmlTags.inner_border))
                    {
                        return false;
                    }

                    if (!this.OuterMargin.Load(drawingFrameDataNode, XmlTags.outer_margin))
                    {
                        return false;
                    }

                    if (!this.InnerMargin.Load(drawingFrameDataNode, XmlTags.inner_margin))
                    {
                        return false;
                    }

                    if (!this.TitleBlock.Load(drawingFrameDataNode))
                    {
                        return false;
                    }

                    // Asset Management Attributes.
                    if (!LoadAttributes(circDoc))
                    {
                        return false;
                    }
                    // Runs after LoadAttributes, which clears the collection first. This way, link
                    // cells of the just-loaded title block are merged on top of the file's user
                    // data instead of being lost or overwriting it.
                    RestoreAttributesFromTitleBlock();

                    return true;
                }
            }
            catch (Exception exception)
            {
                Debug.Print(exception.Message);
            }
            return false;
        }

        /// <summary>
        /// Saves the properties of the drawing frame in a CircFile.
        /// </summary>
        /// <param name="fileName">Full path and filename.</param>
        /// <param name="useGzip">True, if the file should be compressed.</param>
        /// <returns>True, if the file was saved correctly</returns>
        public bool Save(string fileName, bool useGzip = false)
        {
            try
            {
                // The document is built without preview extras, so it has no invisible sheet
                // rectangle or outer margin rectangles. CreateCircFile always returns a document,
                // so an error while building shows only as missing content in the saved file.
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                XmlDocument circDoc = CreateCircFile(false);
                return SaveXmlDocument(circDoc, fileName, useGzip);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// A null document returns false before the file is opened, and FileMode.Create truncates
        /// an existing file. With useGzip, the GZipStream wraps the file stream and is disposed
        /// first, which writes the remaining compressed data before the file is closed. Without it,
        /// the XML goes to the file stream as is.
        /// </summary>
        private static bool SaveXmlDocument(XmlDocument xmlDocument, string fileName, bool useGzip)
        {
            try
            {
                if (xmlDocument != null)
                {
                    using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        if (useGzip)
                        {
                            using (var comp = new GZipStream(fs, CompressionMode.Compress))
                            {
                                xmlDocument.Save(comp);
                            }
                        }
                        else
                        {
                            xmlDocument.Save(fs);
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Creates a CircFile from a drawing frame definition.
        /// </summary>
        /// <returns>XmlDocument, containing the CircFile.</returns>
        public XmlDocument CreateCircFile(bool previewCircFile)
        {
            // Created outside the try so that it is returned even when a step throws. Everything
            // appended before the exception stays in it, and the rest is missing.
            XmlDocument circDoc = new XmlDocument();
            try
            {
                XmlElement root = XmlTag_CreateRootElement(circDoc);

                // Tab stops are recomputed from the current sheet size and margins before anything
                // is written, because both the page division in the data section and the ruler
                // component drawn below read them.
                this.UpdateRowDivisionTabStops();
                this.UpdateColumnDivisionTabStops();

                // Save settings first, because symbol graphics will need it, e.g. when exporting
                XmlElement drawingFrameData = XmlTag_CreateDrawingFrameDataElement(circDoc);
                root.AppendChild(drawingFrameData);

                // Create other sections
                XmlElement propertiesSec = CreatePropertiesSection(circDoc);
                root.AppendChild(propertiesSec);

                // This has to follow appending drawingFrameData to root, because the XPath search
                // starts at the document and finds only attached nodes. AppendChild on a node that
                // already has a parent moves it, so the binary-data section becomes a direct child
                // of the root and is no longer inside the title block.
                this.MoveBinaryDataSectionFromDrawingFrameDataToRoot(circDoc, root);

                // Create symbol graphics and circuit objects second, so that a newly added title block can properly create user data attributes.
                // (symbol graphic also must be before title block)
                // Symbols
                XmlElement symGraph = FTCircFileXMLHelper.CreateSymbolGraphicsSection(circDoc);
                root.AppendChild(symGraph);
                XmlElement circObjSec = FTCircFileXMLHelper.CreateCircuitObjectsSection(circDoc);
                root.AppendChild(circObjSec);


                // Component order: borders, ruler, centering marks, edge marks, folding marks,
                // then title block. The middle four check their own display flags or data; borders
                // and title block are always added.
                this.AppendBorderlines(circDoc, symGraph, circObjSec);
                this.AppendPageDivisionAsOneComponent(circDoc, symGraph, circObjSec);
                this.AppendCenteringMarks(circDoc, symGraph, circObjSec);
                this.AppendEdgeMarks(circDoc, symGraph, circObjSec);
                this.AppendFoldingMarks(circDoc, symGraph, circObjSec);
                this.AppendTitleBlock(circDoc, symGraph, circObjSec);

                // ONLY FOR RENDERING
                if (previewCircFile)
                {
                    // used for size calculation of whole sheet. 
                    // Don't include inside CircWriter, as otherwise the basic length couldn't be changed and the complete component would grow.
                    this.AppendInvisibleOuterSheetRectangle(circDoc, symGraph, circObjSec);

                    // Add outer margin rectangles.
                    if (!this.ShowFoldingMarks && !this.AddOuterMarginToDrawingArea)
                    {
                        this.AppendOuterMarginRectangles(circDoc, symGraph, circObjSec);
                    }

                }

            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return circDoc;
        }
        #endregion

        /// <summary>
        /// Build an array of enumeration strings for the rows.
        /// </summary>
        /// <param name="count">Number of description required</param>
        /// <returns></returns>
        public string[] GetRowDescriptions(int count)
        {
            // Both label lists come from PageDivisionData.MakeEnumStrings with the division's
            // first item, numbering scheme and descending flag; the frame's single
            // SkipIOinPageDivision flag applies to rows and columns alike. Callers pass the tab
            // stop count minus one, that is one label per gap between neighbouring stops, e.g. 7
            // stops give 6 labels.
            return PageDivisionData.MakeEnumStrings(count, this.RowPageDivision.FirstItem, this.RowPageDivision.NumberingScheme, this.RowPageDivision.IsDescendingOrder, this.SkipIOinPageDivision);
        }

        /// <summary>
        /// Build an array of enumeration string for the columns.
        /// </summary>
        /// <param name="count">Number of descriptions required</param>
        /// <returns></returns>
        public string[] GetColumnDescriptions(int count)
        {
            return PageDivisionData.MakeEnumStrings(count, this.ColumnPageDivision.FirstItem, this.ColumnPageDivision.NumberingScheme, this.ColumnPageDivision.IsDescendingOrder, this.SkipIOinPageDivision);
        }

        /// <summary>
        /// Recalculates the location of the tab stops for the column page division
        /// </summary>
        public void UpdateColumnDivisionTabStops()
        {
            try
            {
                if (this.ColumnPageDivision == null)
                {
                    return;
                }

                // The range runs from the inner border's left edge to its right edge in sheet
                // coordinates, since InnerMargin.Left + OuterMargin.Left equals
                // InnerBorderTopLeft.X. Example: Width 297, outer margins 15 left and 5 right,
                // inner margins 5 and 5: start is 5 + 15 = 20, end is 5 + (287 - 20) + 15 = 287.
                this.ColumnPageDivision.UpdateTabStops(this.InnerMargin.Left + this.OuterMargin.Left, this.InnerMargin.Left + this.InnerBorderBottomRight.X - this.InnerBorderTopLeft.X + this.OuterMargin.Left);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Recalculates the location of the tab stops for the row page division
        /// </summary>
        public void UpdateRowDivisionTabStops()
        {
            try
            {
                if (this.RowPageDivision == null)
                {
                    return;
                }

                // The same construction vertically. Example: Height 210 with outer and inner
                // margins of 5 at top and bottom gives an inner border from y 10 to 200, so start
                // is 5 + 5 = 10 and end is 5 + (200 - 10) + 5 = 200.
                this.RowPageDivision.UpdateTabStops(this.InnerMargin.Top + this.OuterMargin.Top, this.InnerMargin.Top + this.InnerBorderBottomRight.Y - this.InnerBorderTopLeft.Y + this.OuterMargin.Top);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Checks if the drawing frame is equal to another one.
        /// </summary>
        /// <param name="otherFrame">Other drawing frame object, which should be compared.</param>
        /// <returns></returns>
        public bool IsEqualTo(FTDrawingFrame otherFrame)
        {
            try  //catch unhandled exception
            {
                // Reference identity returns true before the null check. Each part then delegates
                // to its own IsEqualTo, and the six flags are compared directly. Name and
                // Attributes take no part, so frames differing only in name or user attributes
                // compare equal. Any exception, e.g. from a null part, yields false.
                if (object.ReferenceEquals(otherFrame, this))
                {
                    return true;
                }
                if (otherFrame == null)
                {
                    return false;
                }

                if (!this.FormatSize.IsEqualTo(otherFrame.FormatSize))
                {
                    return false;
                }

                if (!this.BasicLength.IsEqualTo(otherFrame.BasicLength))
                {
                    return false;
                }

                if (!this.RowPageDivision.IsEqualTo(otherFrame.RowPageDivision))
                {
                    return false;
                }

                if (!this.ColumnPageDivision.IsEqualTo(otherFrame.ColumnPageDivision))
                {
                    return false;
                }

                if (!this.OuterBorder.IsEqualTo(otherFrame.OuterBorder))
                {
                    return false;
                }

                if (!this.InnerBorder.IsEqualTo(otherFrame.InnerBorder))
                {
                    return false;
                }

                if (!this.OuterMargin.IsEqualTo(otherFrame.OuterMargin))
                {
                    return false;
                }

                if (!this.InnerMargin.IsEqualTo(otherFrame.InnerMargin))
                {
                    return false;
                }

                if (!this.TitleBlock.IsEqualTo(otherFrame.TitleBlock))
                {
                    return false;
                }

                if (this.ShowPageDivision != otherFrame.ShowPageDivision)
                {
                    return false;
                }

                if (this.ShowCenteringMarks != otherFrame.ShowCenteringMarks)
                {
                    return false;
                }

                if (this.ShowEdgeMarks != otherFrame.ShowEdgeMarks)
                {
                    return false;
                }

                if (this.SkipIOinPageDivision != otherFrame.SkipIOinPageDivision)
                {
                    return false;
                }

                if (this.ShowFoldingMarks != otherFrame.ShowFoldingMarks)
                {
                    return false;
                }

                if (this.AddOuterMarginToDrawingArea != otherFrame.AddOuterMarginToDrawingArea)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        #region Xml Access Methods

        private static XmlElement XmlTag_CreateRootElement(XmlDocument circDoc)
        {
            // The declaration is appended before the root element. XmlDocument accepts only one
            // root element, so this only works on an empty document; both callers pass a freshly
            // created one.
            XmlDeclaration xmldecl = circDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            circDoc.AppendChild(xmldecl);

            var root = FTCircFileXMLHelper.CreateRootElement(circDoc, XmlTags.CreatorString, XmlTags.VersionString);
            circDoc.AppendChild(root);

            return root;
        }

        /// <summary>
        /// Moves the CircFile binary-data from the drawing-frame-data subsection to the root node directly.
        /// </summary>
        /// <param name="circDoc"></param>
        /// <param name="root"></param>
        private void MoveBinaryDataSectionFromDrawingFrameDataToRoot(XmlDocument circDoc, XmlElement root)
        {
            try
            {
                if (circDoc == null)
                {
                    return;
                }
                if (root == null)
                {
                    return;
                }
                // Only a binary-data section directly under a title-block element is searched for;
                // when the title block wrote none, nothing moves.
                string xPath = @"//title-block/section[@type='binary-data']";
                XmlNode binaryDataSec = circDoc.SelectSingleNode(xPath);

                if (binaryDataSec != null)
                {
                    root.AppendChild(binaryDataSec);
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        private bool LoadAttributes(XmlDocument circDoc)
        {
            try
            {
                // The collection is emptied even when the document has no user data, so attributes
                // of a previously loaded frame never carry over. Only attribute elements under
                // user-data of a properties section are read, each into a new
                // DrawingFrameAttribute added in document order.
                this.Attributes.Clear();
                XmlNodeList attributeNodeList = circDoc.SelectNodes("//section[@type='properties']/" + XmlTags.user_data + @"/" + XmlTags.attribute);
                if (attributeNodeList != null && attributeNodeList.Count > 0)
                {
                    foreach (XmlNode node in attributeNodeList)
                    {
                        var att = new DrawingFrameAttribute();
                        att.Load(node);
                        this.Attributes.Add(att, true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads display options which will be used when generating the drawing frame.
        /// </summary>
        /// <param name="drawingFrameDataNode"></param>
        /// <returns></returns>
        private bool LoadOptions(XmlNode drawingFrameDataNode)
        {
            try
            {
                // The flags are reset to their defaults first. A missing options element, or
                // single missing attributes, therefore leave defaults instead of the previous
                // frame's values. Each show flag is applied only when GetAttribute reports it was
                // found, and a missing options element still returns true.
                this.ShowPageDivision = true;
                this.ShowCenteringMarks = false;
                this.ShowEdgeMarks = false;
                this.ShowFoldingMarks = false;
                this.AddOuterMarginToDrawingArea = false;

                const string xPath = XmlTags.options;

                XmlNode options = drawingFrameDataNode.SelectSingleNode(xPath);
                if (options != null)
                {
                    bool val;
                    if (FTXMLHelper.GetAttribute(options, XmlTags.show_page_division, out val))
                    {
                        this.ShowPageDivision = val;
                    }
                    if (FTXMLHelper.GetAttribute(options, XmlTags.show_centering_marks, out val))
                    {
                        this.ShowCenteringMarks = val;
                    }
                    if (FTXMLHelper.GetAttribute(options, XmlTags.show_edge_marks, out val))
                    {
                        this.ShowEdgeMarks = val;
                    }
                    if (FTXMLHelper.GetAttribute(options, XmlTags.show_folding_marks, out val))
                    {
                        this.ShowFoldingMarks = val;
                    }

                    // Read with a default of false, which matches SaveOptions writing this
                    // attribute only when it is true.
                    this.AddOuterMarginToDrawingArea = options.GetAttributeAsBool(XmlTags.AddOuterMarginToDrawingArea, false);
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        private bool LoadPageDivision(XmlNode drawingFrameDataNode)
        {
            try
            {
                XmlNode pageDivisionNode = drawingFrameDataNode.SelectSingleNode(XmlTags.page_division);

                // Skip I / O option
                bool val;
                this.SkipIOinPageDivision = false;
                if (pageDivisionNode != null)
                {
                    // The attribute is written only when true. When it is absent, the value
                    // stays false.
                    if (FTXMLHelper.GetAttribute(pageDivisionNode, XmlTags.SkipIOinPageDivision, out val))
                    {
                        this.SkipIOinPageDivision = val;
                    }
                }

                // The rulers are located by paths relative to the drawing-frame-data node, e.g.
                // page-division/rows, independently of pageDivisionNode above. A failure of either
                // ruler makes the whole Load fail.
                if (!this.RowPageDivision.Load(drawingFrameDataNode, XmlTags.page_division + @"/" + XmlTags.rows))
                {
                    return false;
                }

                if (!this.ColumnPageDivision.Load(drawingFrameDataNode, XmlTags.page_division + @"/" + XmlTags.columns))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Creates an XML element which represents the drawing frame description in CircFile format.
        /// </summary>
        /// <param name="doc">XmlDocument used for generating values.</param>
        /// <returns>XmlNode of the drawing frame data subsection</returns>
        private XmlElement XmlTag_CreateDrawingFrameDataElement(XmlDocument doc)
        {
            // Children are written in the order format size, basic length, options, page-division
            // (holding rows and columns), outer and inner border, outer and inner margin, title
            // block. The element is created outside the try and returned even after an exception,
            // with whatever children were added before it.
            XmlElement node = doc.CreateElement(XmlTags.section);
            try
            {
                node.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.type, XmlTags.drawing_frame_data));
                // The name attribute is always set here, unlike CreatePropertiesSection, which
                // leaves it out for an empty name.
                node.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.name, this.Name));

                XmlElement childNode = this.FormatSize.Save(doc);
                node.AppendChild(childNode);

                childNode = this.BasicLength.Save(doc);
                node.AppendChild(childNode);

                childNode = this.SaveOptions(doc);
                node.AppendChild(childNode);

                XmlElement pageDivisionNode = doc.CreateElement(XmlTags.page_division);

                // Written only when true; LoadPageDivision resets the flag to false and reads it
                // only when the attribute is present.
                if (this.SkipIOinPageDivision)
                {
                    pageDivisionNode.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.SkipIOinPageDivision, this.SkipIOinPageDivision));
                }
                node.AppendChild(pageDivisionNode);

                childNode = this.RowPageDivision.Save(doc, XmlTags.rows);
                pageDivisionNode.AppendChild(childNode);

                childNode = this.ColumnPageDivision.Save(doc, XmlTags.columns);
                pageDivisionNode.AppendChild(childNode);

                // The borders are given the parent node and append their own element to it, unlike
                // the other parts, whose Save returns an element for this method to append.
                this.OuterBorder.Save(node, XmlTags.outer_border);

                this.InnerBorder.Save(node, XmlTags.inner_border);

                childNode = this.OuterMargin.Save(doc, XmlTags.outer_margin);
                node.AppendChild(childNode);

                childNode = this.InnerMargin.Save(doc, XmlTags.inner_margin);
                node.AppendChild(childNode);

                // When the title block returns null, the section is left without a title block
                // element.
                XmlElement titleDataNode = this.TitleBlock.Save(doc);
                if (titleDataNode != null)
                {
                    node.AppendChild(titleDataNode);
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return node;
        }

        private XmlElement SaveOptions(XmlDocument doc)
        {
            XmlElement optionsNode = doc.CreateElement(XmlTags.options);
            try
            {
                // The four show flags are written on every save, whatever their value, so
                // LoadOptions finds them all in files written here.
                optionsNode.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.show_page_division, this.ShowPageDivision));
                optionsNode.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.show_centering_marks, this.ShowCenteringMarks));
                optionsNode.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.show_edge_marks, this.ShowEdgeMarks));
                optionsNode.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.show_folding_marks, this.ShowFoldingMarks));

                if (this.AddOuterMarginToDrawingArea == true)
                {
                    optionsNode.SetAttributeNode(FTXMLHelper.CreateAttribute(doc, XmlTags.AddOuterMarginToDrawingArea, this.AddOuterMarginToDrawingArea));
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return optionsNode;
        }

        private XmlElement CreatePropertiesSection(XmlDocument circDoc)
        {
            // A second, summarised description of the frame: format size, the outer margin under
            // the tag margins, basic length, a page-division element with tab stops and labels,
            // and the user-data attributes. Of this section, Load reads only the user-data
            // attributes; every other setting comes from drawing-frame-data.
            XmlElement node = circDoc.CreateElement(XmlTags.section);
            try
            {
                node.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.properties));
                if (!String.IsNullOrEmpty(this.Name))
                {
                    node.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.name, this.Name));
                }

                XmlElement childNode = this.FormatSize.Save(circDoc);
                node.AppendChild(childNode);

                childNode = this.OuterMargin.Save(circDoc, XmlTags.margins);
                node.AppendChild(childNode);

                childNode = this.BasicLength.Save(circDoc);
                node.AppendChild(childNode);

                var childElement = this.CreatePageDivision(circDoc);
                node.AppendChild(childElement);

                childElement = this.CreateUserData(circDoc);
                node.AppendChild(childElement);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return node;
        }

        private XmlElement CreatePageDivision(XmlDocument circDoc)
        {
            XmlElement node = circDoc.CreateElement(XmlTags.page_division);
            try
            {
                // Refreshing here ties the written stops to the current margins regardless of what
                // ran before; when nothing changed since the refresh in CreateCircFile, the result
                // is identical.
                this.UpdateRowDivisionTabStops();
                this.UpdateColumnDivisionTabStops();

                // add tab stops and skipI/O
                string rowTabStops = this.RowPageDivision.GetTabStopsInSpaceDelimitedString(0.0);
                string colTabStops = this.ColumnPageDivision.GetTabStopsInSpaceDelimitedString(0.0);

                node.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.row_tab_stops, rowTabStops));
                node.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.col_tab_stops, colTabStops));

                if (this.SkipIOinPageDivision)
                {
                    node.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.SkipIOinPageDivision, this.SkipIOinPageDivision));
                }

                // The row and column description elements are always written, but get text only
                // with at least two tab stops, that is at least one gap to label. The labels are
                // joined with Environment.NewLine, e.g. four stops give three labels on three
                // lines.
                XmlElement childNode = circDoc.CreateElement(XmlTags.row_descriptions);
                node.AppendChild(childNode);
                if (this.RowPageDivision.TabStops != null)
                {
                    if (this.RowPageDivision.TabStops.Length > 1)
                    {
                        string[] listValues = this.GetRowDescriptions(this.RowPageDivision.TabStops.Length - 1);
                        childNode.AppendChild(circDoc.CreateTextNode(string.Join(Environment.NewLine, listValues)));
                    }
                }

                childNode = circDoc.CreateElement(XmlTags.col_descriptions);
                node.AppendChild(childNode);
                if (this.ColumnPageDivision.TabStops != null)
                {
                    if (this.ColumnPageDivision.TabStops.Length > 1)
                    {
                        string[] listValues = this.GetColumnDescriptions(this.ColumnPageDivision.TabStops.Length - 1);
                        childNode.AppendChild(circDoc.CreateTextNode(string.Join(Environment.NewLine, listValues)));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return node;
        }

        private XmlElement CreateUserData(XmlDocument circDoc)
        {
            // Each attribute writes its own element through Save, in collection order; with a null
            // collection the user-data element stays empty.
            XmlElement node = circDoc.CreateElement(XmlTags.user_data);
            try
            {
                if (this.Attributes != null)
                {
                    foreach (var att in this.Attributes)
                    {
                        // Add the attribute data                 
                        XmlElement attributeNode = att.Save(circDoc);
                        node.AppendChild(attributeNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return node;
        }

        #endregion

        #region Internal Creation of Drawing Elements
        private void AppendBorderlines(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            // Both border rectangles are always added, even for a hidden border, which gets
            // thickness 0 and a transparent color so the rectangle still exists in the output.
            // Each is tagged with $DRAWINGFRAME_BORDER set to OUTER or INNER through
            // circObjSec.LastChild, which relies on AppendRect appending its component last.
            if (circDoc == null || symGraph == null || circObjSec == null)
            {
                return;
            }

            try
            {
                // Outer border
                double borderThickness = 0.0;
                var borderStyle = LineStyle.STY_STDLINE;
                var borderColor = Color.Transparent;

                if (this.OuterBorder.IsVisible)
                {
                    borderThickness = this.OuterBorder.Thickness;
                    borderStyle = this.OuterBorder.Style;
                    borderColor = this.OuterBorder.Color;
                }

                // Position and size come from the border corners. With the earlier example, the
                // outer rectangle starts at x 15 and is 292 - 15 = 277 wide.
                FTCircFileXMLHelper.AppendRect(
                    circDoc,
                    symGraph,
                    circObjSec,
                    this.OuterBorderTopLeft.X,
                    this.OuterBorderTopLeft.Y,
                    this.OuterBorderBottomRight.X - this.OuterBorderTopLeft.X,
                    this.OuterBorderBottomRight.Y - this.OuterBorderTopLeft.Y,
                    borderThickness,
                    borderStyle,
                    borderColor,
                    Color.Empty
                    );
                FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_BORDER", "OUTER", null, null);

                // Inner border
                borderThickness = 0.0;
                borderStyle = LineStyle.STY_STDLINE;
                borderColor = Color.Transparent;

                if (this.InnerBorder.IsVisible)
                {
                    borderThickness = this.InnerBorder.Thickness;
                    borderStyle = this.InnerBorder.Style;
                    borderColor = this.InnerBorder.Color;
                }

                FTCircFileXMLHelper.AppendRect(circDoc,
                                               symGraph,
                                               circObjSec,
                                               this.InnerBorderTopLeft.X,
                                               this.InnerBorderTopLeft.Y,
                                               this.InnerBorderBottomRight.X - this.InnerBorderTopLeft.X,
                                               this.InnerBorderBottomRight.Y - this.InnerBorderTopLeft.Y,
                                               borderThickness,
                                               borderStyle,
                                               borderColor,
                                               Color.Empty
                                              );
                FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_BORDER", "INNER", null, null);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        private void AppendPageDivisionAsOneComponent(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            // All ruler ticks and labels go into one symbol the size of the outer border, on the
            // $DIV_RULER layer, placed by a single component at the outer border's top-left.
            // Nothing is added when ShowPageDivision is off.
            if (circDoc == null || symGraph == null || circObjSec == null) { return; }

            if (!this.ShowPageDivision) { return; }

            try
            {
                // The symbol spans the outer border, e.g. 277 by 200 with the earlier margins on a
                // 297 by 210 sheet.
                double width = this.OuterBorderBottomRight.X - this.OuterBorderTopLeft.X, height = this.OuterBorderBottomRight.Y - this.OuterBorderTopLeft.Y;

                string symId;
                XmlElement symNode = FTCircFileXMLHelper.CreateSymbol(circDoc, width, height, out symId);
                symGraph.AppendChild(symNode);

                var layerNode = FTCircFileXMLHelper.CreateSymbolLayer(circDoc, "$DIV_RULER");
                symNode.AppendChild(layerNode);

                // Symbol coordinates are centred, so x and y are the symbol's top-left corner. Tab
                // stops are sheet coordinates and are shifted by the outer margin into the symbol.
                // Example: height 200, OuterMargin.Top 5 and a stop at 60 give y = -100 and a tick
                // at -100 + 60 - 5 = -45, 55 below the symbol's top edge.
                double x = -width / 2, y = -height / 2;
                // Labels are drawn only in a margin wider than this value, so a margin of 6 or
                // less keeps its ticks but gets no text.
                double descrOffset = 6.0; // distance between border and text

                // Collects every row tab stop, then every row label, then the same for columns,
                // each followed by an underscore. It ends up in the dki-data description and in a
                // user attribute of the component.
                string description = ""; // for DKI information

                double[] tabStops;
                string[] labels;

                // The row part needs at least two tab stops, i.e. one gap; with fewer, no row
                // ticks or labels are made.
                if (this.RowPageDivision.TabStops != null && this.RowPageDivision.TabStops.Length > 1)
                {
                    // row descriptions
                    tabStops = this.RowPageDivision.TabStops;
                    labels = this.GetRowDescriptions(tabStops.Length - 1);
                    GalriVia.PointD[] rowDescrPositions = this.CalculateRowDescriptionPlacement(tabStops, labels);

                    // The available text height is half of one row band, e.g. an inner border 190
                    // high with 7 stops gives 190 / 6 / 2 ≈ 15.8. For each side, the smaller of
                    // this and that side's margin goes to GetFontHeightInPoint together with 6.0.
                    double texth = (this.InnerBorderBottomRight.Y - this.InnerBorderTopLeft.Y) / (tabStops.Length - 1) / 2;
                    double fontHeightLeft = this.RowPageDivision.GetFontHeightInPoint(Math.Min(texth, this.InnerMargin.Left), 6.0);
                    double fontHeightRight = this.RowPageDivision.GetFontHeightInPoint(Math.Min(texth, this.InnerMargin.Right), 6.0);

                    for (int i = 0; i < tabStops.Length; i++)
                    {
                        // Only interior stops get ticks; the first and last are left out, while
                        // every stop still goes into the description.
                        if (i > 0 && i < tabStops.Length - 1)
                        {
                            // Lines
                            if (this.InnerMargin.Left > 0)
                            {
                                // Each tick crosses the left margin band from the symbol's left
                                // edge to the inner border, using the inner border's thickness and
                                // style but always black; a zero margin gets no tick.
                                XmlElement lineNode = FTCircFileXMLHelper.CreateLine(circDoc,
                                                                                     x + 0.0,
                                                                                     y + tabStops[i] - this.OuterMargin.Top,
                                                                                     x + this.InnerMargin.Left,
                                                                                     y + tabStops[i] - this.OuterMargin.Top,
                                                                                     this.InnerBorder.Thickness,
                                                                                     this.InnerBorder.Style,
                                                                                     Color.Black
                                                                                    );
                                layerNode.AppendChild(lineNode);
                            }

                            // The right tick runs from the inner border's right edge, width -
                            // InnerMargin.Right, to the symbol's right edge, x + width.
                            if (this.InnerMargin.Right > 0)
                            {
                                XmlElement lineNode = FTCircFileXMLHelper.CreateLine(circDoc,
                                                                                     x + width - this.InnerMargin.Right,
                                                                                     y + tabStops[i] - this.OuterMargin.Top,
                                                                                     x + width,
                                                                                     y + tabStops[i] - this.OuterMargin.Top,
                                                                                     this.InnerBorder.Thickness,
                                                                                     this.InnerBorder.Style,
                                                                                     Color.Black
                                                                                    );
                                layerNode.AppendChild(lineNode);
                            }
                        }

                        // DKI data
                        description += tabStops[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + "_";

                    }

                    // Labels
                    for (int i = 0; i < rowDescrPositions.Length; i++)
                    {
                        // Row labels are centred horizontally at half the margin width from the
                        // symbol's left or right edge. Vertically they sit at the midpoint between
                        // two stops from CalculateRowDescriptionPlacement, shifted by the outer
                        // margin like the ticks.
                        if (this.InnerMargin.Left > descrOffset)
                        {
                            XmlElement textNode = FTCircFileXMLHelper.CreateText(circDoc,
                                                                                 labels[i],
                                                                                 this.InnerMargin.Left / 2.0 + x,
                                                                                 rowDescrPositions[i].Y + y - this.OuterMargin.Top,
                                                                                 this.RowPageDivision.FontFamily,
                                                                                 fontHeightLeft,
                                                                                 "center",
                                                                                 null,
                                                                                 Color.Black
                                                                                );
                            layerNode.AppendChild(textNode);
                        }
                        if (this.InnerMargin.Right > descrOffset)
                        {
                            XmlElement textNode = FTCircFileXMLHelper.CreateText(circDoc,
                                                                                 labels[i],
                                                                                 width - this.InnerMargin.Right / 2.0 + x,
                                                                                 rowDescrPositions[i].Y + y - this.OuterMargin.Top,
                                                                                 this.RowPageDivision.FontFamily,
                                                                                 fontHeightRight,
                                                                                 "center",
                                                                                 null,
                                                                                 Color.Black
                                                                                );
                            layerNode.AppendChild(textNode);
                        }

                        // DKI data
                        description += labels[i] + "_";

                    }
                }

                // Mirrors the row part with x and y swapped: ticks at each interior stop across
                // the top and bottom margin bands, and labels centred in those bands between
                // stops. Its entries are appended to the same description after the row entries.
                if (this.ColumnPageDivision.TabStops != null && this.ColumnPageDivision.TabStops.Length > 1)
                {
                    // column descriptions
                    tabStops = this.ColumnPageDivision.TabStops;
                    labels = this.GetColumnDescriptions(tabStops.Length - 1);
                    GalriVia.PointD[] colDescrPositions = this.CalculateColumnDescriptionPlacement(tabStops, labels);

                    // Example: an inner border 267 wide with 9 stops gives 267 / 8 / 2 ≈ 16.7 as
                    // the available label size for the top and bottom rows of labels.
                    double textw = (this.InnerBorderBottomRight.X - this.InnerBorderTopLeft.X) / (tabStops.Length - 1) / 2;
                    double fontHeightTop = this.ColumnPageDivision.GetFontHeightInPoint(Math.Min(textw, this.InnerMargin.Top), 6.0);
                    double fontHeightBottom = this.ColumnPageDivision.GetFontHeightInPoint(Math.Min(textw, this.InnerMargin.Bottom), 6.0);

                    for (int i = 0; i < tabStops.Length; i++)
                    {
                        if (i > 0 && i < tabStops.Length - 1)
                        {
                            // Lines
                            if (this.InnerMargin.Top > 0)
                            {
                                // Top ticks run from the symbol's top edge down through
                                // InnerMargin.Top; bottom ticks run from height -
                                // InnerMargin.Bottom to the bottom edge. The x value is shifted by
                                // OuterMargin.Left into symbol coordinates.
                                XmlElement lineNode = FTCircFileXMLHelper.CreateLine(circDoc,
                                                                                     tabStops[i] + x - this.OuterMargin.Left,
                                                                                     0.0 + y,
                                                                                     tabStops[i] + x - this.OuterMargin.Left,
                                                                                     this.InnerMargin.Top + y,
                                                                                     this.InnerBorder.Thickness,
                                                                                     this.InnerBorder.Style,
                                                                                     Color.Black
                                                                                    );
                                layerNode.AppendChild(lineNode);
                            }
                            if (this.InnerMargin.Bottom > 0)
                            {
                                XmlElement lineNode = FTCircFileXMLHelper.CreateLine(circDoc,
                                                                                     tabStops[i] + x - this.OuterMargin.Left,
                                                                                     height - this.InnerMargin.Bottom + y,
                                                                                     tabStops[i] + x - this.OuterMargin.Left,
                                                                                     height + y,
                                                                                     this.InnerBorder.Thickness,
                                                                                     this.InnerBorder.Style,
                                                                                     Color.Black
                                                                                    );
                                layerNode.AppendChild(lineNode);
                            }
                        }

                        // DKI data
                        description += tabStops[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + "_";
                    }

                    // Labels
                    for (int i = 0; i < colDescrPositions.Length; i++)
                    {
                        // Column labels sit at half the top or bottom margin height from the
                        // symbol edge, at the X midpoint from CalculateColumnDescriptionPlacement.
                        if (this.InnerMargin.Top > descrOffset)
                        {
                            XmlElement textNode = FTCircFileXMLHelper.CreateText(circDoc,
                                                                                 labels[i],
                                                                                 colDescrPositions[i].X + x - this.OuterMargin.Left,
                                                                                 this.InnerMargin.Top / 2.0 + y,
                                                                                 this.ColumnPageDivision.FontFamily,
                                                                                 fontHeightTop,
                                                                                 "center",
                                                                                 null,
                                                                                 Color.Black
                                                                                );
                            layerNode.AppendChild(textNode);
                        }
                        if (this.InnerMargin.Bottom > descrOffset)
                        {
                            XmlElement textNode = FTCircFileXMLHelper.CreateText(circDoc,
                                                                                 labels[i],
                                                                                 colDescrPositions[i].X + x - this.OuterMargin.Left,
                                                                                 height - this.InnerMargin.Bottom / 2.0 + y,
                                                                                 this.ColumnPageDivision.FontFamily,
                                                                                 fontHeightBottom,
                                                                                 "center",
                                                                                 null,
                                                                                 Color.Black
                                                                                );
                            layerNode.AppendChild(textNode);
                        }

                        description += labels[i] + "_";
                    }
                }

                string useSym;
                // The component is placed at OuterMargin.Left and OuterMargin.Top, the outer
                // border's top-left, with the symbol's own size and no rotation; the string "1" is
                // passed where the other Append methods pass null.
                XmlElement compNode = FTCircFileXMLHelper.CreateComponent(circDoc,
                                                                          this.OuterMargin.Left,
                                                                          this.OuterMargin.Top,
                                                                          width,
                                                                          height,
                                                                          symId,
                                                                          0.0,
                                                                          "1",
                                                                          out useSym
                                                                         );
                circObjSec.AppendChild(compNode);

                // The dki-data element gets the fixed designation $DIV_RULER_COMP and the
                // collected description, e.g. row stops 10 and 200 with a single label L and no
                // column stops give 10_200_L_.
                XmlElement dkiData = circDoc.CreateElement(XmlTags.DkiData);
                compNode.AppendChild(dkiData);

                XmlElement designationNode = circDoc.CreateElement(XmlTags.Designation);
                designationNode.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.Value, "$DIV_RULER_COMP"));
                dkiData.AppendChild(designationNode);

                XmlElement descriptionNode = circDoc.CreateElement(XmlTags.Description);
                descriptionNode.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.Value, description));
                // The four pd- attributes that follow record each margin band as a start:end pair
                // in symbol coordinates from the top-left. For example, height 200 and
                // InnerMargin.Bottom 5 give pd-bottom 200:195, and InnerMargin.Top 5 gives pd-top
                // 0:5. Numbers use the invariant culture, so the decimal separator is always a
                // dot.
                dkiData.AppendChild(descriptionNode);

                //top 
                FTCircFileXMLHelper.AddUserDataAttribute(compNode,
                                                         "pd-top",
                                                         "0:" + this.InnerMargin.Top.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                         null,
                                                         null
                                                        );
                //left 
                FTCircFileXMLHelper.AddUserDataAttribute(compNode,
                                                         "pd-left",
                                                         "0:" + this.InnerMargin.Left.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                         null,
                                                         null
                                                        );
                //bottom 
                FTCircFileXMLHelper.AddUserDataAttribute(compNode,
                                                         "pd-bottom",
                                                         height.ToString(System.Globalization.CultureInfo.InvariantCulture) + ":" + (height - this.InnerMargin.Bottom).ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                         null,
                                                         null
                                                        );
                //right 
                FTCircFileXMLHelper.AddUserDataAttribute(compNode,
                                                         "pd-right",
                                                         width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ":" + (width - this.InnerMargin.Right).ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                         null,
                                                         null
                                                        );
                //description 
                FTCircFileXMLHelper.AddUserDataAttribute(compNode,
                                                         "Beschreibung",
                                                         description,
                                                         null,
                                                         "~DKIDescription"
                                                        );
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Calculates the placement of position descriptions.
        /// </summary>
        /// <param name="rowTabStops">List of tab stops, in millimeters.</param>
        /// <param name="descriptions">List of descriptions.</param>
        /// <returns>List of points with one point for each description, placed in the
        /// center between two neighbouring tab stops, in top-down order.
        /// </returns>
        private GalriVia.PointD[] CalculateRowDescriptionPlacement(double[] rowTabStops, string[] descriptions)
        {
            // Returns one point per gap between neighbouring stops, at the gap's midpoint with X
            // fixed at 0, e.g. stops 10, 60 and 110 give Y values 35 and 85. A null argument or an
            // exception gives an empty array, and the label loop then draws nothing. The point
            // count comes from the tab stops, and descriptions is only checked for null.
            try
            {
                if (rowTabStops != null && descriptions != null)
                {
                    var labelCenters = new List<GalriVia.PointD>();

                    double fontSize = this.RowPageDivision.GetFontHeightInPoint(this.InnerBorderTopLeft.Y - this.OuterBorderTopLeft.Y, 6.0);
                    using (Font font = new Font(this.RowPageDivision.FontFamily, (float)fontSize, GraphicsUnit.Pixel))
                    {
                        for (int i = 0; i < rowTabStops.Length - 1; i++)
                        {
                            // Description between i and i + 1
                            double posY = rowTabStops[i] + (rowTabStops[i + 1] - rowTabStops[i]) / 2.0; // center
                            var pos = new GalriVia.PointD(0.0, posY);
                            labelCenters.Add(pos);
                        }
                    }

                    return labelCenters.ToArray();
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return new GalriVia.PointD[0];
        }

        private GalriVia.PointD[] CalculateColumnDescriptionPlacement(double[] colTabStops, string[] descriptions)
        {
            // Column version: the midpoints go into X and Y stays 0, e.g. stops 20 and 60 give X
            // 40.
            try
            {
                if (colTabStops != null && descriptions != null)
                {
                    var labelCenters = new List<GalriVia.PointD>();

                    double fontSize = this.ColumnPageDivision.GetFontHeightInPoint(this.InnerBorderTopLeft.Y - this.OuterBorderTopLeft.Y, 6.0);
                    using (Font font = new Font(this.ColumnPageDivision.FontFamily, (float)fontSize, GraphicsUnit.Pixel))
                    {
                        for (int i = 0; i < colTabStops.Length - 1; i++)
                        {
                            // Description between i and i + 1
                            double posX = colTabStops[i] + (colTabStops[i + 1] - colTabStops[i]) / 2.0; // center
                            var pos = new GalriVia.PointD(posX, 0.0);
                            labelCenters.Add(pos);
                        }
                    }

                    return labelCenters.ToArray();
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return new GalriVia.PointD[0];
        }

        private void AppendCenteringMarks(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            if (circDoc == null || symGraph == null || circObjSec == null)
            {
                return;
            }
            if (!this.ShowCenteringMarks)
            {
                return;
            }

            try
            {
                // The marks sit at the middle of each inner border edge, e.g. an inner border from
                // x 20 to 287 gives x = 20 + 267 / 2 = 153.5.
                double x = this.InnerBorderTopLeft.X + (this.InnerBorderBottomRight.X - this.InnerBorderTopLeft.X) / 2;
                double y = this.InnerBorderTopLeft.Y + (this.InnerBorderBottomRight.Y - this.InnerBorderTopLeft.Y) / 2;

                var tbRect = this.CalculateTitleBlockRectangle();

                // Each probe is the inner end of its mark: OuterBorderTopLeft.Y + InnerMargin.Top
                // equals InnerBorderTopLeft.Y, so the top probe lies 20 below the inner border's
                // top edge. A mark is left out only when the title block rectangle contains that
                // end point.
                bool hasTop = tbRect.Contains(new GalriVia.PointD(x, this.OuterBorderTopLeft.Y + this.InnerMargin.Top + AreaBetweenBordersAndTitleblock));
                bool hasBot = tbRect.Contains(new GalriVia.PointD(x, this.OuterBorderBottomRight.Y - this.InnerMargin.Bottom - AreaBetweenBordersAndTitleblock));
                bool hasLeft = tbRect.Contains(new GalriVia.PointD(this.OuterBorderTopLeft.X + this.InnerMargin.Left + AreaBetweenBordersAndTitleblock, y));
                bool hasRight = tbRect.Contains(new GalriVia.PointD(this.OuterBorderBottomRight.X - this.InnerMargin.Right - AreaBetweenBordersAndTitleblock, y));

                if (!hasTop)
                {
                    FTCircFileXMLHelper.AppendLine(
                    circDoc,
                    symGraph,
                    circObjSec,
                    x,
                    this.InnerBorderTopLeft.Y,
                    x,
                    this.InnerBorderTopLeft.Y + this.AreaBetweenBordersAndTitleblock,
                    this.InnerBorder.Thickness,
                    this.InnerBorder.Style,
                    this.InnerBorder.Color
                    );
                    // Tagging through LastChild relies on AppendLine having appended its component
                    // as the last child of circObjSec.
                    FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_FIXED", "true", null, null);
                }
                if (!hasBot)
                {
                    FTCircFileXMLHelper.AppendLine(
                    circDoc,
                    symGraph,
                    circObjSec,
                    x,
                    this.InnerBorderBottomRight.Y - AreaBetweenBordersAndTitleblock,
                    x,
                    this.InnerBorderBottomRight.Y,
                    this.InnerBorder.Thickness,
                    this.InnerBorder.Style,
                    this.InnerBorder.Color
                    );
                    FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_FIXED", "true", null, null);
                }
                if (!hasLeft)
                {
                    FTCircFileXMLHelper.AppendLine(
                    circDoc,
                    symGraph,
                    circObjSec,
                    this.InnerBorderTopLeft.X,
                    y,
                    this.InnerBorderTopLeft.X + AreaBetweenBordersAndTitleblock,
                    y,
                    this.InnerBorder.Thickness,
                    this.InnerBorder.Style,
                    this.InnerBorder.Color
                    );
                    FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_FIXED", "true", null, null);
                }
                if (!hasRight)
                {
                    FTCircFileXMLHelper.AppendLine(
                    circDoc,
                    symGraph,
                    circObjSec,
                    this.InnerBorderBottomRight.X - AreaBetweenBordersAndTitleblock,
                    y,
                    this.InnerBorderBottomRight.X,
                    y,
                    this.InnerBorder.Thickness,
                    this.InnerBorder.Style,
                    this.InnerBorder.Color
                    );
                    FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_FIXED", "true", null, null);
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        private void AppendEdgeMarks(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            if (circDoc == null || symGraph == null || circObjSec == null)
            {
                return;
            }
            if (!this.ShowEdgeMarks)
            {
                return;
            }

            try
            {
                // One symbol and one component per corner. The symbol has the same shape each
                // time, and the component's rotation of 0, 90, 180 or 270 for i from 0 to 3 turns
                // it toward its corner.
                for (int i = 0; i < 4; i++)
                {
                    double symWidth = this.AreaBetweenOuterBorderAndPageEdge * 2.0,
                            symHeight = this.AreaBetweenOuterBorderAndPageEdge * 2.0;
                    string symId;
                    XmlElement symNode = FTCircFileXMLHelper.CreateSymbol(circDoc, symWidth, symHeight, out symId);
                    var layerNode = FTCircFileXMLHelper.CreateSymbolLayer(circDoc, "default");
                    symNode.AppendChild(layerNode);

                    // Two filled rectangles without outline in the outer border color, in centred
                    // symbol coordinates given as position then size. At the default value, the
                    // first covers the left half (x -20, y -20, 20 by 40) and the second the
                    // upper-right quarter (x 0, y -20, 20 by 20), leaving the lower-right quarter
                    // open.
                    XmlElement rectNode = FTCircFileXMLHelper.CreateRect(circDoc,
                                                                         -this.AreaBetweenOuterBorderAndPageEdge,
                                                                         -this.AreaBetweenOuterBorderAndPageEdge,
                                                                         this.AreaBetweenOuterBorderAndPageEdge,
                                                                         this.AreaBetweenOuterBorderAndPageEdge * 2.0,
                                                                         1.0,
                                                                         LineStyle.STY_NOLINE,
                                                                         this.OuterBorder.Color,
                                                                         this.OuterBorder.Color
                                                                        );
                    XmlElement rectNode2 = FTCircFileXMLHelper.CreateRect(circDoc,
                                                                          0.0,
                                                                          -this.AreaBetweenOuterBorderAndPageEdge,
                                                                          this.AreaBetweenOuterBorderAndPageEdge,
                                                                          this.AreaBetweenOuterBorderAndPageEdge,
                                                                          1.0,
                                                                          LineStyle.STY_NOLINE,
                                                                          this.OuterBorder.Color,
                                                                          this.OuterBorder.Color
                                                                         );

                    layerNode.AppendChild(rectNode);
                    layerNode.AppendChild(rectNode2);

                    symGraph.AppendChild(symNode);

                    double rotation = i * 90.0;

                    GalriVia.PointD compPt;
                    // Corner positions: 0 is the outer border's top-left, 1 bottom-left, 2
                    // bottom-right and 3 top-right. The symbol size is subtracted on the bottom
                    // and right so the square stays inside the outer border.
                    switch (i)
                    {
                        case 0:
                            compPt = new GalriVia.PointD(this.OuterBorderTopLeft.X, this.OuterBorderTopLeft.Y);
                            break;
                        case 1:
                            compPt = new GalriVia.PointD(this.OuterBorderTopLeft.X, this.OuterBorderBottomRight.Y - symHeight);
                            break;
                        case 2:
                            compPt = new GalriVia.PointD(this.OuterBorderBottomRight.X - symWidth, this.OuterBorderBottomRight.Y - symHeight);
                            break;
                        case 3:
                            compPt = new GalriVia.PointD(this.OuterBorderBottomRight.X - symWidth, this.OuterBorderTopLeft.Y);
                            break;
                        default:
                            compPt = new GalriVia.PointD(0.0, 0.0);
                            break;
                    }

                    // A mark gets a component only when both coordinates of its position are
                    // non-zero. This excludes the default branch's origin and also any corner
                    // lying at X 0 or Y 0, e.g. with an outer left margin of 0.
                    if (compPt.X != 0.0 && compPt.Y != 0.0)
                    {
                        string useSym;
                        XmlElement compNode = FTCircFileXMLHelper.CreateComponent(circDoc,
                                                                                  compPt.X,
                                                                                  compPt.Y,
                                                                                  symWidth,
                                                                                  symHeight,
                                                                                  symId,
                                                                                  rotation,
                                                                                  null,
                                                                                  out useSym);
                        circObjSec.AppendChild(compNode);
                        FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_FIXED", "true", null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        private void AppendFoldingMarks(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            if (circDoc == null || symGraph == null || circObjSec == null)
            {
                return;
            }
            if (!this.ShowFoldingMarks)
            {
                return;
            }

            // Folding mark lines come from the format size and are used unchanged in a symbol
            // covering the whole sheet, placed at 0,0, so they are sheet coordinates drawn with
            // the outer border's pen. A null list adds nothing.
            IList<FTDrawingSize.FoldingMark> foldMarks = this.FormatSize.GetFoldingMarks();

            if (foldMarks == null)
            {
                return;
            }

            try
            {
                string symId;
                XmlElement symNode = FTCircFileXMLHelper.CreateSymbol(circDoc, this.Width, this.Height, out symId);
                XmlElement layerNode = FTCircFileXMLHelper.CreateSymbolLayer(circDoc, "default");
                symNode.AppendChild(layerNode);

                foreach (FTDrawingSize.FoldingMark fold in foldMarks)
                {
                    XmlElement lineNode = FTCircFileXMLHelper.CreateLine(circDoc,
                                                                         fold.X1,
                                                                         fold.Y1,
                                                                         fold.X2,
                                                                         fold.Y2,
                                                                         this.OuterBorder.Thickness,
                                                                         this.OuterBorder.Style,
                                                                         this.OuterBorder.Color
                                                                        );

                    layerNode.AppendChild(lineNode);
                }

                symGraph.AppendChild(symNode);

                string useSym;
                XmlElement compNode = FTCircFileXMLHelper.CreateComponent(circDoc,
                                                                          0.0,
                                                                          0.0,
                                                                          this.Width,
                                                                          this.Height,
                                                                          symId,
                                                                          0.0,
                                                                          null,
                                                                          out useSym);
                circObjSec.AppendChild(compNode);
                FTCircFileXMLHelper.AddUserDataAttribute(circObjSec.LastChild, "$DRAWINGFRAME_FIXED", "true", null, null);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        private void AppendTitleBlock(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            if (circDoc == null || symGraph == null || circObjSec == null)
            {
                return;
            }

            try
            {
                // The title block appends its own symbols and components; this method only
                // supplies the top-left corner from CalculateTitleBlockRectangle.
                GalriVia.RectangleD tableRect = this.CalculateTitleBlockRectangle();
                GalriVia.PointD tlPt = tableRect.Origin;

                this.TitleBlock.AppendToCircFile(circDoc, symGraph, circObjSec, tlPt);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Calculates the rectangle of the title block (in millimeter), considering also the alignment.
        /// </summary>
        /// <returns></returns>
        private GalriVia.RectangleD CalculateTitleBlockRectangle()
        {
            try
            {
                // The inner border's start and end on each axis and the table's width or height go
                // to the alignment objects, which return the top-left coordinate; the rectangle
                // keeps the table's own size. After an exception, a default RectangleD is
                // returned.
                GalriVia.PointD tlPt = new PointD();

                tlPt.X = this.TitleBlock.HAlign.CalcTopLeftX(this.InnerBorderTopLeft.X, this.InnerBorderBottomRight.X, this.TitleBlock.Table.Width);
                tlPt.Y = this.TitleBlock.VAlign.CalcTopLeftY(this.InnerBorderTopLeft.Y, this.InnerBorderBottomRight.Y, this.TitleBlock.Table.Height);

                return new GalriVia.RectangleD(tlPt.X, tlPt.Y, this.TitleBlock.Table.Width, this.TitleBlock.Table.Height);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
            return new GalriVia.RectangleD();
        }

        private void AppendInvisibleOuterSheetRectangle(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            try
            {
                // used for size calculation of whole sheet. Don't include inside CircWriter, as otherwise the basic length couldn't
                // be changed and the complete component would grow.
                FTCircFileXMLHelper.AppendRect(circDoc,
                                               symGraph,
                                               circObjSec,
                                               0.0,
                                               0.0,
                                               this.Width,
                                               this.Height,
                                               0.60,
                                               LineStyle.STY_STDLINE,
                                               Color.Empty,
                                               Color.Empty
                                              );
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        private void AppendOuterMarginRectangles(XmlDocument circDoc, XmlElement symGraph, XmlElement circObjSec)
        {
            // Covers the outer margin with four light grey filled rectangles. The left and right
            // strips span the full sheet height; the top and bottom strips fill only the width
            // between them, so the corners are not covered twice. Example: Width 297, Left 15 and
            // Right 5 give a right strip at x 292, and top and bottom strips starting at x 15 and
            // 277 wide.
            var outerMarginColor = Color.LightGray;

            FTCircFileXMLHelper.AppendRect(circDoc, symGraph, circObjSec, 0.0, 0.0,
                                           this.OuterMargin.Left, this.Height,
                                           0.6, LineStyle.STY_STDLINE, outerMarginColor, outerMarginColor);

            FTCircFileXMLHelper.AppendRect(circDoc, symGraph, circObjSec, this.Width - this.OuterMargin.Right, 0.0,
                                           this.OuterMargin.Right, this.Height,
                                           0.6, LineStyle.STY_STDLINE, outerMarginColor, outerMarginColor);

            FTCircFileXMLHelper.AppendRect(circDoc, symGraph, circObjSec, this.OuterMargin.Left, 0.0,
                                           this.Width - this.OuterMargin.Left - this.OuterMargin.Right, this.OuterMargin.Top,
                                           0.6, LineStyle.STY_STDLINE, outerMarginColor, outerMarginColor);

            FTCircFileXMLHelper.AppendRect(circDoc, symGraph, circObjSec, this.OuterMargin.Left, this.Height - this.OuterMargin.Bottom,
                                           this.Width - this.OuterMargin.Left - this.OuterMargin.Right, this.OuterMargin.Bottom,
                                           0.6, LineStyle.STY_STDLINE, outerMarginColor, outerMarginColor);
        }
        #endregion
    }
}
