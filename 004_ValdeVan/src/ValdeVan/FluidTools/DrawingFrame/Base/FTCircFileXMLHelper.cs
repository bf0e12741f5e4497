/*
 * Builds the XML tree of a circuit drawing file: a root element, typed section elements, symbols
 * whose layers hold drawing primitives, and placed circuit objects that point back to a symbol by
 * its id. The Append methods tie these together. Each one creates a symbol sized to its shape,
 * with the geometry centred on the symbol's origin in a single "default" layer, adds it to a
 * diagram-data element, and then adds a component or text-box at the drawing position that refers
 * to that symbol. Symbol and object ids come from two static counters shared by every caller, and
 * CreateRootElement resets them, so it has to run first for each new document. Every Create method
 * returns null when the document is null or when any step throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.FluidTools.DrawingFrame.Base;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public static class FTCircFileXMLHelper
    {
        /// <summary>
        /// Holds the element and attribute names used in the file; each Create method looks its
        /// names up here rather than repeating string literals.
        /// </summary>
        private static class XmlTags
        {
            public static string fluidtools = "fluidtools2"; //lint !e591
            public static string creator = "creator"; //lint !e591
            public static string version = "version"; //lint !e591
            public static string fileId = "file-id"; //lint !e591
            public static string section = "section"; //lint !e591
            public static string type = "type"; //lint !e591
            public static string drawingFrameData = "drawing-frame-data"; //lint !e591
            public static string properties = "properties"; //lint !e591
            public static string symbolGraphics = "symbol-graphics"; //lint !e591
            public static string circuitObjects = "circuit-objects"; //lint !e591
            public static string symbol = "symbol"; //lint !e591
            public static string ident = "ident"; //lint !e591
            public static string width = "width"; //lint !e591
            public static string height = "height"; //lint !e591
            public static string symbolLayer = "symbol-layer"; //lint !e591
            public static string line = "line"; //lint !e591
            public static string x1 = "x1"; //lint !e591
            public static string y1 = "y1"; //lint !e591
            public static string x2 = "x2"; //lint !e591
            public static string y2 = "y2"; //lint !e591
            public static string penWidth = "pen-width"; //lint !e591
            public static string style = "style"; //lint !e591
            public static string color = "color"; //lint !e591
            public static string component = "component"; //lint !e591
            public static string symbolRef = "symbol-ref"; //lint !e591
            public static string layerRef = "layer-ref"; //lint !e591
            public static string rotation = "rotation"; //lint !e591
            public static string text = "text"; //lint !e591
            public static string font = "font"; //lint !e591
            public static string valign = "valign"; //lint !e591
            public static string halign = "halign"; //lint !e591
            public static string text_box = "text-box"; //lint !e591
            public static string rect = "rect"; //lint !e591
            public static string drawingSize = "drawing-size"; //lint !e591
            public static string unit = "unit"; //lint !e591
            public static string basicLength = "basic-length"; //lint !e591
            public static string m = "M"; //lint !e591
            public static string cx = "cx"; //lint !e591
            public static string cy = "cy"; //lint !e591
            public static string r = "r"; //lint !e591
            public static string circle = "circle"; //lint !e591
            public static string polyline = "polyline"; //lint !e591
            public static string points = "points"; //lint !e591
            public static string func_diag = "func-diag"; //lint !e591
            public static string diagramData = "diagram-data"; //lint !e591
            public static string frame = "frame"; //lint !e591
            public static string autoSize = "auto-size"; //lint !e591
            public static string fillColor = "fill-color"; //lint !e591
            public static string userData = "user-data"; //lint !e591
            public static string attribute = "attribute"; //lint !e591
            public static string name = "name"; //lint !e591
            public static string value = "value"; //lint !e591
            public static string comment = "comment"; //lint !e591
            public static string userIdent = "user-ident"; //lint !e591
        }

        /// <summary>
        /// Incremented by GetNextSymbolId before each use, so the first symbol after a reset is
        /// "sym1"; being public, callers can also read or change it.
        /// </summary>
        public static int symbolIndex = 0; // index for symbol identifiers
        /// <summary>
        /// Incremented by GetNextObjectId before each use, so ids start at "O00001" after a reset.
        /// </summary>
        private static int objectIndex = 0; // index for object identifiers

        /// <summary>
        /// Returns the root element unattached; the caller still has to add it to circDoc and hang
        /// the sections under it.
        /// </summary>
        public static XmlElement CreateRootElement(XmlDocument circDoc, string creator, string version)
        {
            if (circDoc == null) return null;
            try
            {
                // Resetting both counters here makes symbol and object ids restart for every new
                // document; symbols created before this call would share ids with the ones created
                // after it.
                symbolIndex = 0; // reset index 
                objectIndex = 0; // reset index 

                // The root uses the fluidtools tag, with the creator and version strings passed in
                // written as its attributes.
                XmlElement circRoot = circDoc.CreateElement(XmlTags.fluidtools);
                circRoot.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.creator, creator));
                circRoot.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.version, version));
                return circRoot;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Every section is the same section element, and the type attribute tells them apart; here
        /// it is "properties", holding the sheet size and the basic length.
        /// </summary>
        public static XmlElement CreateDefaultPropertiesSection(XmlDocument circDoc)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement propSection = circDoc.CreateElement(XmlTags.section);
                propSection.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.properties));

                // DRW SIZE
                XmlElement drwSize = circDoc.CreateElement(XmlTags.drawingSize);
                // Fixed sheet of 210 wide by 297 high, with its unit written as
                // GalriVia.FTUnitLength.Unit_mm in the attribute after this.
                drwSize.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.width, 210));
                drwSize.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.height, 297));
                drwSize.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.unit, GalriVia.FTUnitLength.Unit_mm));
                propSection.AppendChild(drwSize);

                // BASIC LENGTH
                XmlElement basLength = circDoc.CreateElement(XmlTags.basicLength);
                // The basic length M is written as the string "1.5" in the same unit as the sheet
                // size.
                basLength.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.m, "1.5"));
                basLength.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.unit, GalriVia.FTUnitLength.Unit_mm));
                propSection.AppendChild(basLength);

                return propSection;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Container for symbol definitions, marked by type "symbol-graphics"; it comes back empty
        /// and unattached.
        /// </summary>
        public static XmlElement CreateSymbolGraphicsSection(XmlDocument circDoc)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement symSection = circDoc.CreateElement(XmlTags.section);
                symSection.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.symbolGraphics));
                return symSection;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Container for placed objects, marked by type "circuit-objects"; the Append methods add
        /// components and text-boxes to an element like this.
        /// </summary>
        public static XmlElement CreateCircuitObjectsSection(XmlDocument circDoc)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement objSection = circDoc.CreateElement(XmlTags.section);
                objSection.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.circuitObjects));
                return objSection;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds an empty symbol element with its ident and size; layers are appended to it
        /// afterwards (see AppendLine).
        /// </summary>
        public static XmlElement CreateSymbol(XmlDocument circDoc, double width, double height, out string symbolId)
        {
            // The id is drawn before the null check, so the counter advances, and symbolId is set,
            // even when no element is returned.
            symbolId = GetNextSymbolId();
            if (circDoc == null) return null;
            try
            {
                XmlElement symbol = circDoc.CreateElement(XmlTags.symbol);
                symbol.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.ident, symbolId));
                symbol.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.width, width));
                symbol.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.height, height));
                return symbol;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// A symbol layer only carries an ident; the Append methods always pass "default" and put
        /// the shapes inside it.
        /// </summary>
        public static XmlElement CreateSymbolLayer(XmlDocument circDoc, string layerId)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement layer = circDoc.CreateElement(XmlTags.symbolLayer);
                layer.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.ident, layerId));
                return layer;
            }
            catch (Exception exc)
            {   
            }
            return null;
        }

        /// <summary>
        /// Writes the two endpoints every time, but pen width, style and color only when they
        /// differ from 0.6, STY_STDLINE and black, so a plain line has just four attributes.
        /// </summary>
        public static XmlElement CreateLine(XmlDocument circDoc, double x1, double y1, double x2, double y2, double thickness, GalriVia.LineStyle lineStyle, Color color)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement line = circDoc.CreateElement(XmlTags.line);
                line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.x2, x2));
                line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.y2, y2));
                // This is an exact double comparison, so only a thickness equal to the literal 0.6
                // leaves pen-width out; a computed 0.6000001 is written.
                if (thickness != 0.6) line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                if (lineStyle != GalriVia.LineStyle.STY_STDLINE) line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.style, lineStyle));
                // The colors are compared by ToArgb, so a color built from ARGB values 255,0,0,0
                // counts as black just as Color.Black does, even though the two Color values are
                // not equal.
                if (color.ToArgb() != Color.Black.ToArgb()) line.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.color, color));
                return line;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Same defaults as CreateLine for pen width, style and outline color, plus an optional
        /// fill color; x1 and y1 are one corner and width and height the extent.
        /// </summary>
        public static XmlElement CreateRect(XmlDocument circDoc, double x1, double y1, double width, double height, double thickness, GalriVia.LineStyle lineStyle, Color color, Color fillColor)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement rect = circDoc.CreateElement(XmlTags.rect);
                rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.width, width));
                rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.height, height));
                // An exact comparison against 0.6, as in CreateLine.
                if (thickness != 0.6) rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                if (lineStyle != GalriVia.LineStyle.STY_STDLINE) rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.style, lineStyle));
                if (color.ToArgb() != Color.Black.ToArgb()) rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.color, color));
                // Unlike the outline color, the fill is checked with the Color inequality operator
                // instead of ToArgb, so only Color.Empty itself leaves fill-color out; a
                // transparent color made with FromArgb is still written.
                if (fillColor != Color.Empty) rect.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.fillColor, fillColor));
                return rect;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Unlike line and rect, the circle always writes pen-width, style and color, even when
        /// they hold the default values.
        /// </summary>
        public static XmlElement CreateCircle(XmlDocument circDoc, double cx, double cy, double r, double thickness, GalriVia.LineStyle lineStyle, Color color)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement circle = circDoc.CreateElement(XmlTags.circle);
                circle.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.cx, cx));
                circle.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.cy, cy));
                circle.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.r, r));
                // The three style attributes are written without comparing them to any default.
                circle.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                circle.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.style, lineStyle));
                circle.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.color, color));
                return circle;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Takes the vertex list as one preformatted string and copies it unchanged into the points
        /// attribute, so the caller owns its format; pen width, style and color are always written.
        /// </summary>
        public static XmlElement CreatePolyline(XmlDocument circDoc, string points, double thickness, GalriVia.LineStyle lineStyle, Color color)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement polyline = circDoc.CreateElement(XmlTags.polyline);
                polyline.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.points, points));
                polyline.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                polyline.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.style, lineStyle));
                polyline.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.color, color));
                return polyline;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// The text content becomes a child text node, not an attribute, and height is written as
        /// the text size.
        /// </summary>
        public static XmlElement CreateText(XmlDocument circDoc, string content, double x1, double y1, string font, double height, string halign, string valign, Color color)
        {
            if (circDoc == null) return null;
            try
            {
                XmlElement text = circDoc.CreateElement(XmlTags.text);
                text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                // font, valign and halign are each left out when null or empty, so a caller can
                // skip any one of them by passing null.
                if (!string.IsNullOrEmpty(font)) text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.font, font));
                text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.height, height));
                if (!string.IsNullOrEmpty(valign)) text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.valign, valign));
                if (!string.IsNullOrEmpty(halign)) text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.halign, halign));
                // Black text gets no color attribute, in the same way as CreateLine.
                if (color.ToArgb() != Color.Black.ToArgb()) text.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.color, color));            
                // CreateTextNode escapes the markup characters in content when the document is
                // saved, so the text may contain angle brackets or ampersands.
                XmlText xmlText = circDoc.CreateTextNode(content);
                text.AppendChild(xmlText);
                return text;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Places a symbol on the drawing as a component element; all attributes are set in
        /// CreateCircuitObjectsElement, whose ident is the one returned through the out parameter.
        /// </summary>
        public static XmlElement CreateComponent(XmlDocument circDoc, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string ident)
        {
            ident = GetNextObjectId();
            if (circDoc == null) return null;
            try
            {
                return CreateCircuitObjectsElement(circDoc, XmlTags.component, x1, y1, width, height, symbolRef, rotation, layer, out ident);
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Same as CreateComponent but with the func-diag element name.
        /// </summary>
        public static XmlElement CreateFuncDiag(XmlDocument circDoc, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string ident)
        {
            ident = GetNextObjectId();
            if (circDoc == null) return null;
            try
            {
                return CreateCircuitObjectsElement(circDoc, XmlTags.func_diag, x1, y1, width, height, symbolRef, rotation, layer, out ident);
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds a text-box object and then adds the two flags, each only when it is not the value
        /// frame=false, autoSize=true; the defaults give no extra attributes.
        /// </summary>
        public static XmlElement CreateTextBox(XmlDocument circDoc, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, bool frame, bool autoSize, out string ident)
        {
            ident = GetNextObjectId();
            if (circDoc == null) return null;
            try
            {
                XmlElement textbox = CreateCircuitObjectsElement(circDoc, XmlTags.text_box, x1, y1, width, height, symbolRef, rotation, layer, out ident);
                // Written only when true, with the bool value handed to
                // FTXMLHelper.CreateAttribute.
                if (frame) textbox.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.frame, frame));
                // Written only when false, so the attribute appears as auto-size set to false.
                if (!autoSize) textbox.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.autoSize, autoSize));

                return textbox;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Creates the diagram data container element.
        /// </summary>
        public static XmlElement CreateDiagramDataElement(XmlDocument circDoc)
        {
            if (circDoc == null) return null;
            try
            {
                return circDoc.CreateElement(XmlTags.diagramData);
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Appends a text as a symbol (with one layer holding the text) to the diagram data element
        /// and a matching text-box referencing that symbol to the circuit objects section.
        /// </summary>
        public static void AppendText(XmlDocument circDoc, XmlElement diagramDataEl, XmlElement circuitObjectsSec,
            double x, double y, string content, double width, double height, string hAlign, string vAlign, bool frame, bool autoSize, string fontFamily, double fontSizeEm)
        {
            // A null content returns before anything is built, while an empty string still makes a
            // symbol and a text-box holding an empty text node.
            if (circDoc == null || diagramDataEl == null || circuitObjectsSec == null || content == null) return;
            try
            {
                string symbolId;
                // The symbol takes the box size, and its id is what ties the text-box created
                // below to this symbol.
                XmlElement symbol = CreateSymbol(circDoc, width, height, out symbolId);
                XmlElement symbolLayer = CreateSymbolLayer(circDoc, "default");
                symbol.AppendChild(symbolLayer);
                // The text sits at 0,0 inside the symbol layer, and fontSizeEm is passed as the
                // text height; it is always black, so no color attribute is written.
                XmlElement text = CreateText(circDoc, content, 0, 0, fontFamily, fontSizeEm, hAlign, vAlign, Color.Black);
                symbolLayer.AppendChild(text);
                // The symbol has to be in diagram-data and the text-box in the objects section;
                // the two appends happen in this order, so an exception on the second leaves the
                // symbol without an object.
                diagramDataEl.AppendChild(symbol);

                string ident;
                // Rotation 0 means no rotation attribute, and the text-box always uses layer-ref
                // "1".
                XmlElement textBox = CreateTextBox(circDoc, x, y, width, height, symbolId, 0, "1", frame, autoSize, out ident);
                circuitObjectsSec.AppendChild(textBox);
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Turns an arbitrary segment into a horizontal line symbol, and then a rotated component
        /// that is centred on the segment's midpoint.
        /// </summary>
        public static void AppendLine(XmlDocument circDoc, XmlElement diagramDataEl, XmlElement circuitObjectsSec, double x1, double y1, double x2, double y2, double thickness, GalriVia.LineStyle lineStyle, Color color)
        {
            if (circDoc == null || diagramDataEl == null || circuitObjectsSec == null) return;
            try
            {
                // Padding and height give the symbol a box around the line: it is 2 units longer
                // than the line and 4 units high. Example: endpoints (0,0) and (3,4) give length
                // 5, so the box is 7 by 4.
                double boundingBoxPadding = 2.0;
                double lineworkLen = CalculateLineLength(x1, y1, x2, y2);
                double boundingBoxWidth = lineworkLen + boundingBoxPadding;
                double boundingBoxHeight = 4;

                string symbolId;
                XmlElement symbol = CreateSymbol(circDoc, boundingBoxWidth, boundingBoxHeight, out symbolId);
                XmlElement symbolLayer = CreateSymbolLayer(circDoc, "default");
                symbol.AppendChild(symbolLayer);
                // The line is drawn horizontally and centred on the origin, from -length/2 to
                // +length/2 at y=0; with length 5 it runs from -2.5 to 2.5, and the component's
                // rotation turns it to the original direction.
                XmlElement lineFG = CreateLine(circDoc, -lineworkLen / 2, 0, lineworkLen / 2, 0, thickness, lineStyle, color);
                symbolLayer.AppendChild(lineFG);
                diagramDataEl.AppendChild(symbol);

                // The angle comes from the original endpoints, and the top-left corner comes from
                // their midpoint and the box size; these two values place the symbol on the
                // drawing.
                double rotation = CalculateRotationAngleForLine(x1, y1, x2, y2);
                GalriVia.PointD boundingBoxTopLeft;
                CalculateTopLeftCoordsForLine(x1, y1, x2, y2, boundingBoxWidth, boundingBoxHeight, out boundingBoxTopLeft);

                string ident;
                // Passing null as the layer makes CreateCircuitObjectsElement write layer-ref "1".
                XmlElement comp = FTCircFileXMLHelper.CreateComponent(circDoc, boundingBoxTopLeft.X, boundingBoxTopLeft.Y, boundingBoxWidth, boundingBoxHeight, symbolId, rotation, null, out ident);
                circuitObjectsSec.AppendChild(comp);
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Unlike AppendLine, this has no rotation and no padding, so the symbol has exactly the
        /// rectangle's size.
        /// </summary>
        public static void AppendRect(XmlDocument circDoc, XmlElement diagramDataEl, XmlElement circuitObjectsSec, double x1, double y1, double width, double height, double thickness, GalriVia.LineStyle lineStyle, Color color, Color fillColor)
        {
            if (circDoc == null || diagramDataEl == null || circuitObjectsSec == null) return;
            try
            {
                string symbolId;
                XmlElement symbol = CreateSymbol(circDoc, width, height, out symbolId);
                XmlElement symbolLayer = CreateSymbolLayer(circDoc, "default");
                symbol.AppendChild(symbolLayer);
                // The rectangle is shifted by half its size so that its centre is the symbol
                // origin. Example: 20 by 10 gives x1=-10 and y1=-5.
                XmlElement rectFG = CreateRect(circDoc, -width/2, -height/2, width, height, thickness, lineStyle, color, fillColor); 
                symbolLayer.AppendChild(rectFG);
                diagramDataEl.AppendChild(symbol);

                string ident;
                // x1 and y1 go straight through as the component position, with rotation 0 and the
                // default layer "1".
                XmlElement comp = FTCircFileXMLHelper.CreateComponent(circDoc,
                    x1, y1, width, height, symbolId, 0, null, out ident);
                circuitObjectsSec.AppendChild(comp);
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Adds one attribute entry under the node's user-data child, creating that child the first
        /// time; every call appends a new entry, so calling twice with the same name gives two
        /// entries.
        /// </summary>
        public static void AddUserDataAttribute(XmlNode xmlNode, string name, string value, string comment, string userIdent)
        {
            try
            {
                // The owner document is needed to create the new elements, so a node without one,
                // such as a bare XmlDocument, is skipped.
                if (xmlNode == null || xmlNode.OwnerDocument == null) return;

                // 1. Get Or Create the <user-data> container
                XmlNode userDataNode = xmlNode.SelectSingleNode(XmlTags.userData);
                // SelectSingleNode with the bare tag finds only a direct child named user-data,
                // and it reuses the first one found.
                if (userDataNode == null)
                {
                    userDataNode = xmlNode.OwnerDocument.CreateElement(XmlTags.userData);
                    xmlNode.AppendChild(userDataNode);
                }

                // 2. Create the <attribute> element
                XmlElement attribute = xmlNode.OwnerDocument.CreateElement(XmlTags.attribute);
                // The entry is appended before its attributes are set, so if nothing is set below
                // it stays as an empty attribute element.
                userDataNode.AppendChild(attribute);

                // 3. Set Attributes (user-ident, name, value, comment)
                if (!string.IsNullOrEmpty(userIdent))
                {
                    // Each of the four fields is written only when not null or empty, so an entry
                    // can carry any subset of them.
                    attribute.SetAttributeNode(FTXMLHelper.CreateAttribute(xmlNode.OwnerDocument, XmlTags.userIdent, userIdent));
                }

                if (!string.IsNullOrEmpty(name))
                {
                    attribute.SetAttributeNode(FTXMLHelper.CreateAttribute(xmlNode.OwnerDocument, XmlTags.name, name));
                }

                if (!string.IsNullOrEmpty(value))
                {
                    attribute.SetAttributeNode(FTXMLHelper.CreateAttribute(xmlNode.OwnerDocument, XmlTags.value, value));
                }

                if (!string.IsNullOrEmpty(comment))
                {
                    attribute.SetAttributeNode(FTXMLHelper.CreateAttribute(xmlNode.OwnerDocument, XmlTags.comment, comment));
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Shared builder for component, func-diag and text-box; the element name comes from the
        /// caller, and the rest of the attribute layout is the same for all three.
        /// </summary>
        public static XmlElement CreateCircuitObjectsElement(XmlDocument circDoc, string element, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string ident)
        {
            ident = GetNextObjectId();
            if (circDoc == null) return null;
            try
            {
                XmlElement circuitObject = circDoc.CreateElement(element);
                circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.ident, ident));
                circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.width, width));
                circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.height, height));
                // A rotation of exactly 0 is left out; any other angle, such as 180 for a
                // right-to-left line, is written.
                if (rotation != 0) circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.rotation, rotation));
                circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.symbolRef, symbolRef));
                // A null or empty layer falls back to layer-ref "1", so every object carries a
                // layer reference.
                if (string.IsNullOrEmpty(layer))
                {
                    circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.layerRef, "1"));
                }
                else
                {
                    circuitObject.SetAttributeNode(FTXMLHelper.CreateAttribute(circDoc, XmlTags.layerRef, layer));
                }
                return circuitObject;
            }
            catch (Exception exc)
            {
            }
            return null;
        }

        /// <summary>
        /// Produces "sym" plus the new counter value with no padding, for example sym1, sym2, ...
        /// sym10.
        /// </summary>
        static string GetNextSymbolId()
        {
            symbolIndex++;
            return "sym" + symbolIndex.ToString();
        }

        /// <summary>
        /// Produces "O" plus the counter padded to at least five digits: 7 gives "O00007"; after
        /// 99999 the number just grows longer, as in "O100000".
        /// </summary>
        static string GetNextObjectId()
        {
            objectIndex++;
            return "O" + objectIndex.ToString("00000");
        }

        /// <summary>
        /// Axis-aligned lines take the absolute difference directly, and all other lines use the
        /// Pythagorean distance; for (0,0) and (3,4) that is sqrt(9+16)=5.
        /// </summary>
        static double CalculateLineLength(double x1, double y1, double x2, double y2)
        {
            double len = 0;
            try
            {
                if (y1 == y2) len = Math.Abs(x2 - x1);
                else if (x1 == x2) len = Math.Abs(y2 - y1);
                else len = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            }
            catch (Exception exc)
            {
            }
            return len;
        }

        /// <summary>
        /// Gives the angle in degrees from 0 up to but not including 360. The y difference is taken
        /// as y1 - y2, so a segment whose y decreases toward its end point counts as pointing up,
        /// at a positive angle.
        /// </summary>
        public static double CalculateRotationAngleForLine(double x1, double y1, double x2, double y2)
        {
            double rotation= 0;
            try
            {
                // Horizontal: 0 when the line runs toward larger x, 180 when it runs toward
                // smaller x, and 0 for a zero-length line.
                if (y1 == y2)
                {
                    if (x2 < x1) rotation = 180;
                }
                else if (x1 == x2)
                {
                    // Vertical: a line toward larger y gets 270 and a line toward smaller y gets
                    // 90, matching the inverted y used below.
                    if (y2 > y1) rotation = 270;
                    else rotation = 90;
                }
                else
                {
                    // Calculate Degree using actual line coords (not bounding box),
                    // so the angle matches the geometry regardless of bounding box offset
                    double deltaX = x2 - x1;
                    // Inverting y here is what makes (0,0) to (10,-10) give deltaY=10 and an angle
                    // of 45.
                    double deltaY = (y1 - y2);
                    if (deltaY > 0)
                    {
                        // When deltaY is positive, Atan2 already lies in (0,180), so no adjustment
                        // is needed.
                        rotation = Math.Atan2(deltaY, deltaX) * 180.0 / Math.PI;
                    }
                    else
                    {
                        // Negative angles are shifted into the 180 to 360 range: (0,0) to (10,10)
                        // gives deltaY=-10 and Atan2 of -45, which becomes 315.
                        rotation = 360 + Math.Atan2(deltaY, deltaX) * 180.0 / Math.PI;
                    }
                }
            }
            catch (Exception exc)
            {
            }
            return rotation;
        }

        // CalculateTopLeftCoordsForLine
        // This function calculates the top left coordinates for a line bounding box
        static void CalculateTopLeftCoordsForLine(double x1, double y1, double x2, double y2, double width, double height, out GalriVia.PointD boundingBoxTopLeft)
        {

            // The start point is assigned first so the out parameter is set even if the steps
            // below throw.
            boundingBoxTopLeft = new GalriVia.PointD(x1, y1);

            try
            {
                // Calculate Middle Point
                boundingBoxTopLeft.X = x1 + (x2 - x1) / 2;
                // The midpoint of the segment is where the rotated symbol is centred, whatever the
                // line's direction.
                boundingBoxTopLeft.Y = y1 + (y2 - y1) / 2;
                // Calculate Top Left of bounding box
                boundingBoxTopLeft.X = boundingBoxTopLeft.X - width / 2;
                // Subtracting half the box size turns the centre into the corner. Example: (0,0)
                // to (3,4) with a 7 by 4 box gives midpoint (1.5,2) and top-left (-2,0).
                boundingBoxTopLeft.Y = boundingBoxTopLeft.Y - height / 2;
            }
            catch (Exception exc)
            {

            }
        }
    }
}
