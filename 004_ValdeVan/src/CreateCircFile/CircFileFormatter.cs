using System;
using System.Xml;

using Drawing = System.Drawing;
using XmlAttributeHelper = CreateCircFile.XmlHelper;
using LineStyle = CreateCircFile.CircLineStyle;


namespace CreateCircFile
{
    /// <summary>
    /// Enthält Funktionen zur Formatierung von Circ-Dateien.
    /// </summary>
    public static class CircFileFormatter
    {
        /// <summary>
        /// The counters are static and are never reset. Idents keep rising across every document
        /// built in the same process, so they are unique per process run, not per file.
        /// </summary>
        private static int symbolCounter;
        private static int objectCounter;
        private static int connectorCounter;

        /// <summary>
        /// Erstellt einen XML-Declaration-Node.
        /// </summary>
        /// <param name="circDoc">XML-Circ-Dokument.</param>
        /// <returns>XmlDeclaration-Objekt.</returns>
        public static XmlDeclaration CreateXMLDeclaration(XmlDocument circDoc)
        {
            try
            {
                // Version 1.0, utf-8 encoding, and no standalone attribute.
                return circDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Fügt einen XML-Declaration-Node in das Circ-Dokument ein.
        /// </summary>
        /// <param name="circDoc">XML-Circ-Dokument.</param>
        /// <returns>True, wenn der Node eingefügt werden konnte.</returns>
        public static bool AddXMLDeclaration(XmlDocument circDoc)
        {
            try
            {
                // XmlDocument accepts a declaration only as its first node. The declaration must
                // therefore be added before the root element, or the append throws and false is
                // returned.
                circDoc.AppendChild(CreateXMLDeclaration(circDoc));
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Root-Node mit Attributen in einem XML-Dokument.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="creator">Beschreibung des Circ-Datei-erstellenden Programms.</param>
        /// <param name="version">Programm-Version.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateRootElement(XmlDocument circDoc, string creator, string version)
        {
            if (circDoc == null) return null;

            try
            {
                // The root element name and the creator and version attributes identify the file
                // format to the reading program.
                XmlElement RootElement = circDoc.CreateElement(XmlTags.evvivan);
                RootElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.creator, creator));
                RootElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.version, version));

                return RootElement;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt einen Root-Node mit Attributen in einem XML-Dokument.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="creator">Beschreibung des Circ-Datei-erstellenden Programms.</param>
        /// <param name="version">Programm-Version.</param>
        /// <param name="append">True, wenn der Root-Node der Circ-Datei als Child-Node hinzugefügt werden soll.</param>
        /// <param name="root">Referenz des Root-Nodes</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und ggf. hinzugefügt werden konnte</returns>
        public static bool AddRootElement(XmlDocument circDoc, string creator, string version, bool append, out XmlElement root)
        {
            root = CreateRootElement(circDoc, creator, version);
            // With append false, the root is only built and returned, and the caller decides where
            // to insert it.
            if (root != null & append)
            {
                try
                {
                    // A document accepts only one root element. Appending a second one throws,
                    // which is reported as false.
                    circDoc.AppendChild(root);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Erstellt standardmässig einen Properties-Abschnitt mit den Defaultwerten A4 width=210, height=297
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateDefaultPropertiesSection(XmlDocument circDoc)
        {
            if (circDoc == null) return null;

            try
            {
                // The section kind is carried by the type attribute, not by the element name. All
                // sections share the element name "section".
                XmlElement PropertiesSection = circDoc.CreateElement(XmlTags.section);

                PropertiesSection.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.properties));

                XmlElement DrawingSize = circDoc.CreateElement(XmlTags.drawingSize);
                // These are the A4 portrait defaults in millimetres: width 210, height 297.
                DrawingSize.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.width, 210));
                DrawingSize.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.height, 297));
                DrawingSize.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.unit, "mm"));
                PropertiesSection.AppendChild(DrawingSize);

                XmlElement BasicLength = circDoc.CreateElement(XmlTags.basicLength);
                // The basic length is written as the string "1.5" rather than a number. Its text
                // therefore does not depend on how numeric values are formatted.
                BasicLength.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.m, "1.5"));
                BasicLength.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.unit, "mm"));
                PropertiesSection.AppendChild(BasicLength);

                return PropertiesSection;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt standardmässig einen Properties-Abschnitt und hängt ihn an den übergebenen Node an
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="propertiesSectionNode">Referenz des Properties-Sektion-Nodes.</param>
        /// <returns>True, wenn der Abschnitt erfolgreich angehängt werden konnte.</returns>
        public static bool AddDefaultPropertiesSection(XmlElement parentNode, out XmlElement propertiesSectionNode)
        {
            propertiesSectionNode = null;
            if (parentNode == null) return false;

            // The new section uses the parent's owner document, because nodes from another
            // document cannot be appended.
            propertiesSectionNode = CreateDefaultPropertiesSection(parentNode.OwnerDocument);

            try
            {
                parentNode.AppendChild(propertiesSectionNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Section-Node für Symbolgrafiken.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateSymbolGraphicsSection(XmlDocument circDoc)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement SymbolGraphicsSection = circDoc.CreateElement(XmlTags.section);
                // Like the properties section, this one is distinguished only by its type
                // attribute.
                SymbolGraphicsSection.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.symbolGraphics));

                return SymbolGraphicsSection;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Section-Node für Symbolgrafiken und hängt ihn an den Parentnode an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="symbolGraphicsSectionNode">Referenz des Section-Nodes</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddSymbolGraphicsSection(XmlElement parentNode, out XmlElement symbolGraphicsSectionNode)
        {
            symbolGraphicsSectionNode = null;
            if (parentNode == null) return false;

            symbolGraphicsSectionNode = CreateSymbolGraphicsSection(parentNode.OwnerDocument);

            try
            {
                parentNode.AppendChild(symbolGraphicsSectionNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Section-Node für Schaltungsobjekte.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateCircuitObjectsSection(XmlDocument circDoc)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement CircuitObjectsSection = circDoc.CreateElement(XmlTags.section);
                // The circuit-objects section is only created here. Adding it to a parent is left
                // to the caller.
                CircuitObjectsSection.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.type, XmlTags.circuitObjects));

                return CircuitObjectsSection;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt einen Symbol-Node im Symbol-Section-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="width">Breite des Symbols.</param>
        /// <param name="height">Höhe des Symbols.</param>
        /// <param name="symbolId">Identifizierer des Symbols.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateSymbol(XmlDocument circDoc, double width, double height, out string symbolId)
        {
            // The ident is drawn before the document check, so a null document still uses up a
            // symbol number.
            symbolId = CreateSymbolIdent();

            if (circDoc == null) return null;

            try
            {
                XmlElement Symbol = circDoc.CreateElement(XmlTags.symbol);
                // The ident written here is the one other objects refer to through symbol-ref.
                Symbol.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.ident, symbolId));
                Symbol.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.width, width));
                Symbol.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.height, height));

                return Symbol;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Symbol-Node und hängt ihn an den Parent-Node an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="width">Breite des Symbols.</param>
        /// <param name="height">Höhe des Symbols.</param>
        /// <param name="symbolId">Identifizierer des Symbols.</param>
        /// <param name="symbolNode">Referenz des Symbol-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddSymbol(XmlElement parentNode, double width, double height, out string symbolId, out XmlElement symbolNode)
        {
            symbolId = null;
            symbolNode = null;
            if (parentNode == null) return false;

            // The symbol's ident is returned through symbolId even when the later append fails.
            symbolNode = CreateSymbol(parentNode.OwnerDocument, width, height, out symbolId);

            try
            {
                parentNode.AppendChild(symbolNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Symbol-Layer-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="layerId">Identifizierer des Layers.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateSymbolLayer(XmlDocument circDoc, string layerId)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement SymbolLayer = circDoc.CreateElement(XmlTags.symbolLayer);
                // The layer ident is written as given. Unlike symbols and objects, the ident is
                // not generated here.
                SymbolLayer.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.ident, layerId));

                return SymbolLayer;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt einen Symbol-Layer-Node und hängt ihn an den übergebenen Symbol-Node an.
        /// </summary>
        /// <param name="symbolNode">XML-Element.</param>
        /// <param name="layerId">Identifizierer des Layers.</param>
        /// <param name="symbolLayerNode">Referenz des Symbol-Layer-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddSymbolLayer(XmlElement symbolNode, string layerId, out XmlElement symbolLayerNode)
        {
            symbolLayerNode = null;
            if (symbolNode == null) return false;

            // The layer is created in the symbol's own document and appended under that symbol.
            symbolLayerNode = CreateSymbolLayer(symbolNode.OwnerDocument, layerId);

            try
            {
                symbolNode.AppendChild(symbolLayerNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Line-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="x2">Endpunkt X-Koordinate.</param>
        /// <param name="y2">Endpunkt Y-Koordinate.</param>
        /// <param name="thickness">Dicke der Linie.</param>
        /// <param name="style">Art der Linie, i.E. durchgezogen, gestrichelt usw.</param>
        /// <param name="color">Farbe der Linie.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateLine(XmlDocument circDoc, double x1, double y1, double x2, double y2, double thickness, LineStyle style, Drawing.Color color)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement Line = circDoc.CreateElement(XmlTags.line);
                Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                // End coordinates are written only when they differ from the start. A vertical
                // line from (5, 0) to (5, 10) carries x1, y1 and y2 but no x2, and a line from (5,
                // 0) to (5, 0) carries only x1 and y1.
                if (x1 != x2) Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.x2, x2));
                if (y1 != y2) Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.y2, y2));
                // Defaults are left out of the file: a thickness of 0, a solid style and black
                // produce no attribute.
                if (thickness != 0) Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                if (style != LineStyle.solid) Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.style, style));
                if (color != Drawing.Color.Black) Line.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.color, color));

                return Line;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Line-Node und hängt ihn an den Parent-Node an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="x2">Endpunkt X-Koordinate.</param>
        /// <param name="y2">Endpunkt Y-Koordinate.</param>
        /// <param name="thickness">Dicke der Linie.</param>
        /// <param name="style">Art der Linie, i.E. durchgezogen, gestrichelt usw.</param>
        /// <param name="color">Farbe der Linie.</param>
        /// <param name="lineNode">Referenz des Line-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddLine(XmlElement parentNode, double x1, double y1, double x2, double y2, double thickness, LineStyle style, Drawing.Color color, out XmlElement lineNode)
        {
            lineNode = null;
            if (parentNode == null) return false;

            // The line is created in the parent's owner document so it can be appended without
            // being imported.
            lineNode = CreateLine(parentNode.OwnerDocument, x1, y1, x2, y2, thickness, style, color);

            try
            {
                parentNode.AppendChild(lineNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen eindeutigen Konnektor-Node und gibt ihn zurück.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateConnector(XmlDocument circDoc, double cx, double cy, double r, string conType, out string connectorId)
        {
            // The counter advances even if the document is null and no node is built, so a number
            // can be used up without appearing in the file.
            connectorId = CreateConnectorIdent();

            return CreateConnector(circDoc, cx, cy, r, conType, connectorId);
        }

        /// <summary>
        /// Erstellt einen Konnektor-Node mit dem übergebenen Identifizierer und gibt ihn zurück.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateConnector(XmlDocument circDoc, double cx, double cy, double r, string conType, string connectorId)
        {
            // An empty or null ident is refused, because the ident attribute is what connections
            // refer to.
            if (circDoc == null || string.IsNullOrEmpty(connectorId)) return null;

            try
            {
                XmlElement Connector = circDoc.CreateElement(XmlTags.connector);
                Connector.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.ident, connectorId));
                Connector.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.type, conType));
                Connector.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.cx, cx));
                Connector.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.cy, cy));
                Connector.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.r, r));

                return Connector;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Konnektor-Node und hängt ihn an den Parent-Node an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <param name="connectorNode">Referenz des Konnektor-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddConnector(XmlElement parentNode, double cx, double cy, double r, string conType, out string connectorId, out XmlElement connectorNode)
        {
            // The ident is drawn before the parent is checked. A call with a null parent still
            // advances the connector counter.
            connectorId = CreateConnectorIdent();

            XmlElement connectorNameNode;

            return AddConnector(parentNode, cx, cy, r, conType, string.Empty, "", "", connectorId, false, out connectorNode, out connectorNameNode);
        }

        /// <summary>
        /// Erstellt einen Konnektor-Node und hängt ihn an den Parent-Node an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <param name="connectorNode">Referenz des Konnektor-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddConnector(XmlElement parentNode, double cx, double cy, double r, string conType, string connectorId, out XmlElement connectorNode)
        {
            XmlElement connectorNameNode;

            return AddConnector(parentNode, cx, cy, r, conType, string.Empty, "", "", connectorId, false, out connectorNode, out connectorNameNode);
        }

        /// <summary>
        /// Erstellt einen Konnektor-Node eines bestimmten Typs und hängt ihn an den Parent-Node an.
        /// Es wird ein Konnektor mit dem übergebenen Identifizierer erstellt und angehängt.
        /// Falls ein Konnektor-Name übergeben wird, wird dieser, zusammen mit der entsprechenden Positionierung an
        /// die Parent-Node angehängt.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="conName">Name des Konnektors (optional)</param>
        /// <param name="hAlign">Horizontaler Alignment (links, zentriert, rechts)</param>
        /// <param name="vAlign">Vertikaler Alignment (oben, mittig, unten)</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <param name="connectorNode">Referenz des Konnektor-Nodes.</param>
        /// <param name="connectorNameNode">Referenz des Konnektor-Name-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddConnector(XmlElement parentNode, double cx, double cy, double r, string conType, string conName, string hAlign, string vAlign, string connectorId, out XmlElement connectorNode, out XmlElement connectorNameNode)
        {
            return AddConnector(parentNode, cx, cy, r, conType, conName, hAlign, vAlign, connectorId, false, out connectorNode, out connectorNameNode);
        }

        /// <summary>
        /// Erstellt einen Konnektor-Node eines bestimmten Typs und hängt ihn an den Parent-Node an.
        /// Falls ein Konnektor-Name übergeben wird, wird dieser, zusammen mit der entsprechenden Positionierung an
        /// die Parent-Node angehängt.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="conName">Name des Konnektors (optional)</param>
        /// <param name="hAlign">Horizontaler Alignment (links, zentriert, rechts)</param>
        /// <param name="vAlign">Vertikaler Alignment (oben, mittig, unten)</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <param name="connectorNode">Referenz des Konnektor-Nodes.</param>
        /// <param name="connectorNameNode">Referenz des Konnektor-Name-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddConnector(XmlElement parentNode, double cx, double cy, double r, string conType, string conName, string hAlign, string vAlign, out string connectorId, out XmlElement connectorNode, out XmlElement connectorNameNode)
        {
            // As above, the ident is generated first, and the caller gets it back even when the
            // append fails.
            connectorId = CreateConnectorIdent();

            return AddConnector(parentNode, cx, cy, r, conType, conName, hAlign, vAlign, connectorId, false, out connectorNode, out connectorNameNode);
        }

        /// <summary>
        /// Erstellt einen Konnektor-Node eines bestimmten Typs und hängt ihn an den Parent-Node an.
        /// Falls ein Konnektor-Name übergeben wird, wird dieser, zusammen mit der entsprechenden Positionierung an
        /// die Parent-Node angehängt.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="conType">Konnektor-Typ bezogen auf die Energieform.</param>
        /// <param name="conName">Name des Konnektors (optional)</param>
        /// <param name="hAlign">Horizontaler Alignment (links, zentriert, rechts)</param>
        /// <param name="vAlign">Vertikaler Alignment (oben, mittig, unten)</param>
        /// <param name="connectorId">Eindeutiger Identifizierer.</param>
        /// <param name="createIdent">True, falls ein neuer Identifizierer erstellt werden soll.</param>
        /// <param name="connectorNode">Referenz des Konnektor-Nodes.</param>
        /// <param name="connectorNameNode">Referenz des Konnektor-Name-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        private static bool AddConnector(XmlElement parentNode, double cx, double cy, double r, string conType, string conName, string hAlign, string vAlign, string connectorId, bool createIdent, out XmlElement connectorNode, out XmlElement connectorNameNode)
        {
            connectorNode = null;
            connectorNameNode = null;
            if (parentNode == null) return false;

            // Every public overload passes false here. The ident is either supplied by the caller
            // or generated before the call, so the caller's out value and the written attribute
            // match.
            if (createIdent)
            {
                connectorNode = CreateConnector(parentNode.OwnerDocument, cx, cy, r, conType, out connectorId);
            }
            else
            {
                connectorNode = CreateConnector(parentNode.OwnerDocument, cx, cy, r, conType, connectorId);
            }

            // A connector without a usable ident, or in a null document, yields null here. The
            // method then stops before appending anything, so no label is left without its
            // connector.
            if (connectorNode == null) return false;

            if (!string.IsNullOrEmpty(conName))
            {
                double x;
                string hAlignement;

                // X - Koordinate und Text-Alignment in Parent-Position Ermittlen (Halb links oder Halb rechts)
                switch (hAlign)
                {
                    case HAlign.center:
                        x = cx; // Mittelpunkt Konnektor
                        hAlignement = hAlign;
                        break;

                    case HAlign.right:
                        x = cx + r; // Anfang rechter Halb-Kreis
                        hAlignement = HAlign.left;
                        break;

                    default:
                        x = cx - r; // Anfang linker Halb-Kreis
                        hAlignement = HAlign.right;
                        break;
                }

                double y;
                string vAlignement;

                // Y-Koordinate und Text-Alignment in Parent-Position ermitteln (Halb oben oder Halb unten)
                switch (vAlign)
                {
                    case VAlign.center:
                        y = cy; // Mittelpunkt Konnektor
                        vAlignement = vAlign;
                        break;

                    case VAlign.bottom:
                        y = cy + r; // Anfang unterer Halb-Kreis
                        vAlignement = VAlign.top;
                        break;

                    default:
                        y = cy - r; // Anfang oberer Halb-Kreis
                        vAlignement = VAlign.bottom;
                        break;
                }

                // Connector labels always use a fixed font (Arial, height 6), no style and black.
                // Black means no color attribute is written.
                connectorNameNode = CreateText(parentNode.OwnerDocument, conName, x, y, "Arial", 6, hAlignement, vAlignement, string.Empty, Drawing.Color.Black);
            }

            try
            {
                // The label is appended as a sibling right after the connector in the same parent,
                // not as a child of the connector. Readers that pair a label with its connector
                // depend on this order.
                parentNode.AppendChild(connectorNode);

                // A label node exists only when conName is non-empty. An unnamed connector adds a
                // single node.
                if (connectorNameNode != null)
                {
                    parentNode.AppendChild(connectorNameNode);
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Rect-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite des Rechts.</param>
        /// <param name="height">Höhe des Rechtecks.</param>
        /// <param name="thickness">Dicke der Rechtecksbegrenzung.</param>
        /// <param name="style">Art der Linie.</param>
        /// <param name="color">Farbe der Begrenzungslinie.</param>
        /// <param name="fillColor">Füllfarbe.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateRect(XmlDocument circDoc, double x1, double y1, double width, double height, double thickness, LineStyle style, Drawing.Color color, Drawing.Color fillColor)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement Rect = circDoc.CreateElement(XmlTags.rect);
                // Position and size are always written, including zero values.
                Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.width, width));
                Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.height, height));
                // As with lines, a zero thickness, a solid style and a black outline are omitted.
                if (thickness != 0) Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                if (style != LineStyle.solid) Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.style, style));
                if (color != Drawing.Color.Black) Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.color, color));
                // A black fill is treated as the default and produces no fill-color attribute, the
                // same as a black outline.
                if (fillColor != Drawing.Color.Black) Rect.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.fillColor, fillColor));

                return Rect;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Rect-Node und hängt ihn an den übergebenen Parent-Node an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite des Rechts.</param>
        /// <param name="height">Höhe des Rechtecks.</param>
        /// <param name="thickness">Dicke der Rechtecksbegrenzung.</param>
        /// <param name="style">Art der Linie.</param>
        /// <param name="color">Farbe der Begrenzungslinie.</param>
        /// <param name="fillColor">Füllfarbe.</param>
        /// <param name="rectNode">Referenz des Rect-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddRect(XmlElement parentNode, double x1, double y1, double width, double height, double thickness, LineStyle style, Drawing.Color color, Drawing.Color fillColor, out XmlElement rectNode)
        {
            rectNode = null;
            if (parentNode == null) return false;

            // The rectangle node is returned through rectNode whether or not the append succeeds.
            rectNode = CreateRect(parentNode.OwnerDocument, x1, y1, width, height, thickness, style, color, fillColor);

            try
            {
                parentNode.AppendChild(rectNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Circle-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="cx">Mittelpunkt X-Koordinate.</param>
        /// <param name="cy">Mittelpunkt Y-Koordinate.</param>
        /// <param name="r">Radius.</param>
        /// <param name="thickness">Dicke der Begrenzungslinie.</param>
        /// <param name="style">Art der Linie, i.E. durchgezogen, gestrichelt usw.</param>
        /// <param name="color">Farbe der Begrenzungslinie.</param>
        /// <param name="fillColor">Füllfarbe.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateCircle(XmlDocument circDoc, double cx, double cy, double r, double thickness, LineStyle style, Drawing.Color color, Drawing.Color fillColor)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement Circle = circDoc.CreateElement(XmlTags.circle);
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.cx, cx));
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.cy, cy));
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.r, r));
                // Unlike lines and rectangles, circles always write thickness, style, outline
                // color and fill color, even when they hold default values.
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.style, style));
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.color, color));
                Circle.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.fillColor, fillColor));

                return Circle;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Builds a polyline from a caller-formatted point list. The string is stored as given, and
        /// no check is made on its contents.
        /// </summary>
        public static XmlElement CreatePolyline(XmlDocument circDoc, string points, double thickness, LineStyle style, Drawing.Color color, Drawing.Color fillColor)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement Polyline = circDoc.CreateElement(XmlTags.polyline);
                Polyline.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.points, points));
                // As with circles, every style attribute is written regardless of its value.
                Polyline.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.penWidth, thickness));
                Polyline.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.style, style));
                Polyline.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.color, color));
                Polyline.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.fillColor, fillColor));

                return Polyline;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt einen Text-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="content">Textinhalt.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="font">Schriftart.</param>
        /// <param name="height">Schrifthoehe.</param>
        /// <param name="halign">Horizontale Ausrichtung, i.E. links, zentriert, rechts.</param>
        /// <param name="valign">Vertikale Ausrichtung, i.E. oben, mittig, unten.</param>
        /// <param name="style">Attribut bezüglich der Schrift (kursiv | fett | unterstrichen).</param>
        /// <param name="color">Schriftfarbe.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateText(XmlDocument circDoc, string content, double x1, double y1, string font, double height, string halign, string valign, string style, Drawing.Color color)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement Text = circDoc.CreateElement(XmlTags.text);
                Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.font, font));
                Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.height, height));
                // Alignment values are written as given. The HAlign and VAlign constants list the
                // expected words.
                Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.halign, halign));
                Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.valign, valign));

                // Only the empty string omits the style attribute. A null style is passed on to
                // the attribute helper unchanged.
                if (style != "")
                {
                    Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.style, style));
                }

                // Black text gets no color attribute.
                if (color != Drawing.Color.Black)
                {
                    Text.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.color, color));
                }

                // The content is written as a child text node, so XML special characters in it are
                // escaped on output rather than read as markup.
                XmlText TextNode = circDoc.CreateTextNode(content);
                Text.AppendChild(TextNode);

                return Text;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Textnode und hängt ihn an den übergebenen Parent-Node an.
        /// </summary>
        /// <param name="parentNode">XML-Element.</param>
        /// <param name="content">Textinhalt.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="font">Schriftart.</param>
        /// <param name="height">Schrifthoehe.</param>
        /// <param name="halign">Horizontale Ausrichtung, i.E. links, zentriert, rechts.</param>
        /// <param name="valign">Vertikale Ausrichtung, i.E. oben, mittig, unten.</param>
        /// <param name="style">Attribut bezüglich der Schrift (kursiv | fett | unterstrichen).</param>
        /// <param name="color">Schriftfarbe.</param>
        /// <param name="textNode">Referenz des Text-Nodes.</param>
        /// <returns>True, wenn der XML-Tag erfolgreich erstellt und angehängt werden konnte.</returns>
        public static bool AddText(XmlElement parentNode, string content, double x1, double y1, string font, double height, string halign, string valign, string style, Drawing.Color color, out XmlElement textNode)
        {
            textNode = null;
            if (parentNode == null) return false;

            // Creation and append are separate steps; the created node is also returned through
            // textNode.
            textNode = CreateText(parentNode.OwnerDocument, content, x1, y1, font, height, halign, valign, style, color);

            try
            {
                parentNode.AppendChild(textNode);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Erstellt einen Component-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite der Komponente.</param>
        /// <param name="height">Höhe der Komponente.</param>
        /// <param name="symbolRef">Zeiger auf ein Symbol.</param>
        /// <param name="rotation">Drehwinkel.</param>
        /// <param name="layer">Layer-Zugehörikeit (electic-components | electric-labels | pneumatic-components | pneumatic-labels etc.).</param>
        /// <param name="objectId">Eindeutiger Identifizierer für die Komponente.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateComponent(XmlDocument circDoc, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                // The builder writes its own ident into the node and returns it through objectId.
                return CreateCircuitObjectsElement(circDoc, XmlTags.component, x1, y1, width, height, symbolRef, rotation, layer, out objectId);
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt einen Func-Diag-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite der Komponente.</param>
        /// <param name="height">Höhe der Komponente.</param>
        /// <param name="symbolRef">Zeiger auf ein Symbol.</param>
        /// <param name="rotation">Drehwinkel.</param>
        /// <param name="layer">Layer-Zugehörikeit (electic-components | electric-labels | pneumatic-components | pneumatic-labels etc.).</param>
        /// <param name="objectId">Eindeutiger Identifizierer für die Komponente.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateFuncDiag(XmlDocument circDoc, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                XmlElement FuncDiag = CreateCircuitObjectsElement(circDoc, XmlTags.funcDiag, x1, y1, width, height, symbolRef, rotation, layer, out objectId);
                // Function diagrams are always placed in the background layer order. The attribute
                // name is a literal here, not an XmlTags entry.
                FuncDiag.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, "z-location", "background"));

                return FuncDiag;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt den Node, der die eigentlichen Zeichendaten einer Komponente beinhaltet.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="diagramData">Node-Inhalt.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateDiagramDataElement(XmlDocument circDoc, string diagramData)
        {
            if (circDoc == null) return null;

            try
            {
                XmlElement DiagramData = circDoc.CreateElement(XmlTags.diagramData);
                // The diagram data is wrapped in a CDATA section, so its characters are written
                // without entity escaping.
                XmlCDataSection CDataSection = circDoc.CreateCDataSection(diagramData);
                DiagramData.AppendChild(CDataSection);

                return DiagramData;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt einen Macro-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite der Komponente.</param>
        /// <param name="height">Höhe der Komponente.</param>
        /// <param name="layer">Layer-Zugehörikeit (electic-components | electric-labels | pneumatic-components | pneumatic-labels etc.).</param>
        /// <param name="objectId">Eindeutiger Identifizierer für das Macro.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateMacro(XmlDocument circDoc, double x1, double y1, double width, double height, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                // Macros carry no symbol reference and no rotation. Null and 0 make the shared
                // builder skip both attributes.
                return CreateCircuitObjectsElement(circDoc, XmlTags.macro, x1, y1, width, height, null, 0, layer, out objectId);
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Setzt die Referenzpunkt-Koordinaten des Symbols.
        /// </summary>
        /// <param name="symbolLayerNode">XML-Element, welches das Symbol enthält.</param>
        /// <param name="refX">Referenz-X-Koordinate.</param>
        /// <param name="refY">Referenz-Y-Koordinate.</param>
        /// <returns>False, wenn der Node nicht gesetzt werden konnte.</returns>
        public static bool SetReferencePoint(XmlElement symbolLayerNode, double refX, double refY)
        {
            if (symbolLayerNode == null) return false;

            try
            {
                // Sets the reference point as attributes on the given symbol layer. SetAttribute
                // updates existing values instead of adding duplicates only if the helper does so;
                // that behavior is defined there.
                XmlAttributeHelper.SetAttribute(symbolLayerNode, XmlTags.refX, refX);
                XmlAttributeHelper.SetAttribute(symbolLayerNode, XmlTags.refY, refY);
            }
            catch (Exception ex)
            {
            }

            return true;
        }


        /// <summary>
        /// Setzt das Sichtbarkeits-Attribut einer FuncDiag.
        /// </summary>
        /// <param name="node">XML-Element, welches die FuncDiag enthält.</param>
        /// <param name="val">False | True</param>
        /// <returns>False, wenn der Node nicht gesetzt werden konnte.</returns>
        public static bool SetVisible(XmlElement node, bool val)
        {
            if (node == null) return false;

            // The result comes directly from the attribute helper, so this returns false only for
            // a null node or whatever the helper reports.
            return XmlAttributeHelper.SetAttribute(node, XmlTags.visible, val);
        }


        /// <summary>
        /// Erstellt einen Textbox-Node.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite der Textbox.</param>
        /// <param name="height">Höhe der Textbox.</param>
        /// <param name="symbolRef">Zeiger auf ein Symbol.</param>
        /// <param name="rotation">Drehwinkel der Textbox.</param>
        /// <param name="layer">Layer-Zugehörikeit.</param>
        /// <param name="objectId">Eindeutiger Identifizierer.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateTextBox(XmlDocument circDoc, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                return CreateCircuitObjectsElement(circDoc, XmlTags.text_box, x1, y1, width, height, symbolRef, rotation, layer, out objectId);
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Textbox-Node mit Autosize.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite der Textbox.</param>
        /// <param name="height">Höhe der Textbox.</param>
        /// <param name="autoSize">Automatische Grössenanpassung für die Textbox.</param>
        /// <param name="symbolRef">Zeiger auf ein Symbol.</param>
        /// <param name="rotation">Drehwinkel der Textbox.</param>
        /// <param name="layer">Layer-Zugehörikeit.</param>
        /// <param name="objectId">Eindeutiger Identifizierer.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateTextBox(XmlDocument circDoc, double x1, double y1, double width, double height, bool autoSize, string symbolRef, double rotation, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                XmlElement TextBox = CreateCircuitObjectsElement(circDoc, XmlTags.text_box, x1, y1, width, height, symbolRef, rotation, layer, out objectId);
                // The auto-size flag is written through the helper's bool overload. How true and
                // false are written as text is decided by that helper.
                TextBox.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, "auto-size", autoSize));

                return TextBox;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt einen Textbox-Node mit Autosize.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite der Textbox.</param>
        /// <param name="height">Höhe der Textbox.</param>
        /// <param name="autoSize">Automatische Grössenanpassung für die Textbox.</param>
        /// <param name="background">Wenn true, Textbox im Hintergrund, wenn false, Textbox im Vordergrund.</param>
        /// <param name="symbolRef">Zeiger auf ein Symbol.</param>
        /// <param name="rotation">Drehwinkel der Textbox.</param>
        /// <param name="layer">Layer-Zugehörikeit.</param>
        /// <param name="objectId">Eindeutiger Identifizierer.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateTextBox(XmlDocument circDoc, double x1, double y1, double width, double height, bool autoSize, bool background, string symbolRef, double rotation, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                XmlElement TextBox = CreateCircuitObjectsElement(circDoc, XmlTags.text_box, x1, y1, width, height, symbolRef, rotation, layer, out objectId);
                TextBox.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, "auto-size", autoSize));
                // Choosing between the two z-location values lets a text box sit behind or in
                // front of other objects.
                TextBox.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, "z-location", background ? "background" : "foreground"));

                return TextBox;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Erstellt Elemente, die von der CircuitObjects-Section benutzt werden.
        /// </summary>
        /// <param name="circDoc">XML-Dokument.</param>
        /// <param name="element">Element.</param>
        /// <param name="x1">Startpunkt X-Koordinate.</param>
        /// <param name="y1">Startpunkt Y-Koordinate.</param>
        /// <param name="width">Breite.</param>
        /// <param name="height">Hoehe.</param>
        /// <param name="symbolRef">Zeiger auf ein Symbol.</param>
        /// <param name="rotation">Drehwinkel.</param>
        /// <param name="layer">Layer-Zugehörikeit.</param>
        /// <param name="objectId">Eindeutiger Identifizierer.</param>
        /// <returns>XML-Element.</returns>
        public static XmlElement CreateCircuitObjectsElement(XmlDocument circDoc, string element, double x1, double y1, double width, double height, string symbolRef, double rotation, string layer, out string objectId)
        {
            objectId = CreateObjectIdent();
            if (circDoc == null) return null;

            try
            {
                XmlElement CircuitObjectsElement = circDoc.CreateElement(element);
                // The ident is written first, then position and size. Those four are always
                // present.
                CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.ident, objectId));
                CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.x1, x1));
                CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.y1, y1));
                CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.width, width));
                CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.height, height));

                // A rotation of 0 is the default and is left out of the file.
                if (rotation != 0)
                {
                    CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.rotation, rotation));
                }

                // A null or empty symbolRef produces no symbol-ref attribute, which is how macros
                // are built.
                if (!string.IsNullOrEmpty(symbolRef))
                {
                    CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.symbolRef, symbolRef));
                }

                // A missing layer falls back to layer-ref "1", so every circuit object always
                // carries a layer reference.
                if (string.IsNullOrEmpty(layer))
                {
                    CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.layerRef, "1"));
                }
                else
                {
                    CircuitObjectsElement.SetAttributeNode(XmlAttributeHelper.CreateAttribute(circDoc, XmlTags.layerRef, layer));
                }

                return CircuitObjectsElement;
            }
            catch (Exception ex)
            {
            }

            return null;
        }


        /// <summary>
        /// Erstellt und Liefert einen eindeutigen Symbol-Rerefenzierer.
        /// </summary>
        /// <returns>String</returns>
        private static string CreateSymbolIdent()
        {
            // Produces "sym1", "sym2", and so on, with no padding.
            symbolCounter++;

            return "sym" + symbolCounter.ToString();
        }

        /// <summary>
        /// Erstellt und Liefert einen eindeutigen Objekt-Rerefenzierer.
        /// </summary>
        /// <returns>String</returns>
        private static string CreateObjectIdent()
        {
            objectCounter++;

            // Pads to five digits: counter 7 gives "O00007". From 100000 onward the number simply
            // grows wider ("O100000").
            return "O" + objectCounter.ToString("00000");
        }

        /// <summary>
        /// Erstellt und Liefert einen eindeutigen Konnektoren-Rerefenzierer.
        /// </summary>
        /// <returns>String</returns>
        private static string CreateConnectorIdent()
        {
            connectorCounter++;

            // Connector idents are bare numbers ("1", "2", ...). They share no prefix with symbol
            // or object idents.
            return connectorCounter.ToString();
        }


        /// <summary>
        /// Alignment von Text in horizontaler Richtung.
        /// </summary>
        public static class HAlign
        {
            /// <summary>
            /// Links
            /// </summary>
            public const string left = "left";

            /// <summary>
            /// Zentriert
            /// </summary>
            public const string center = "center";

            /// <summary>
            /// Rechts
            /// </summary>
            public const string right = "right";
        }

        /// <summary>
        /// Alignment von Text in vertikaler Richtung.
        /// </summary>
        public static class VAlign
        {
            /// <summary>
            /// Oben
            /// </summary>
            public const string top = "top";

            /// <summary>
            /// Zentriert
            /// </summary>
            public const string center = "center";

            /// <summary>
            /// Unten
            /// </summary>
            public const string bottom = "bottom";
        }


        /// <summary>
        /// Namen der XML-Tags und -Attribute
        /// </summary>
        private static class XmlTags 
        {
            /// <summary>
            /// The root element name is the format's fixed tag and must match what the reading
            /// program expects.
            /// </summary>
            public const string evvivan = "evvivan2";
            public const string creator = "creator";
            public const string version = "version";
            public const string fileId = "file-id";

            public const string section = "section";
            public const string type = "type";

            public const string drawingFrameData = "drawing-frame-data";

            public const string properties = "properties";

            public const string symbolGraphics = "symbol-graphics";
            public const string circuitObjects = "circuit-objects";

            public const string symbol = "symbol";
            public const string ident = "ident";
            public const string width = "width";
            public const string height = "height";

            public const string symbolLayer = "symbol-layer";

            public const string line = "line";
            public const string x1 = "x1";
            public const string y1 = "y1";
            public const string x2 = "x2";
            public const string y2 = "y2";
            public const string penWidth = "pen-width";
            public const string style = "style";
            public const string color = "color";
            public const string fillColor = "fill-color";

            public const string component = "component";
            public const string symbolRef = "symbol-ref";
            public const string layerRef = "layer-ref";
            public const string rotation = "rotation";

            public const string text = "text";
            public const string font = "font";
            public const string valign = "valign";
            public const string halign = "halign";

            public const string text_box = "text-box";

            public const string rect = "rect";

            public const string drawingSize = "drawing-size";
            public const string unit = "unit";
            public const string basicLength = "basic-length";
            /// <summary>
            /// The basic-length attribute name is an upper-case "M".
            /// </summary>
            public const string m = "M";

            public const string cx = "cx";
            public const string cy = "cy";
            public const string r = "r";

            public const string circle = "circle";

            public const string polyline = "polyline";
            public const string points = "points";

            public const string funcDiag = "func-diag";
            public const string diagramData = "diagram-data";
            public const string macro = "macro";

            public const string connector = "connector";

            public const string refX = "ref-x";
            public const string refY = "ref-y";

            public const string visible = "visible";
        }


        /// <summary>
        /// Energietypen und Layer von Konnektoren.
        /// </summary>
        public static class EnergyType
        {
            /// <summary>
            /// Energietyp "Elektrisch"
            /// </summary>
            public const string electric = "electric";

            /// <summary>
            /// Energietyp "Pneumatisch"
            /// </summary>
            public const string pneumatic = "pneumatic";

            /// <summary>
            /// Energietyp "Hydraulisch"
            /// </summary>
            public const string hydraulic = "hydraulic";

            /// <summary>
            /// Layer "Mechanischer Label"
            /// </summary>
            public const string mechanical = "mechanical-label";

            /// <summary>
            /// Layer "Elektrischer Label"
            /// </summary>
            public const string electricLabel = "electric-label";

        }

    }

}
