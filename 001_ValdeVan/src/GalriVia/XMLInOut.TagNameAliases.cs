namespace GalriVia
{
    // The names the graphics reader (XMLInOut.AttributeReadersAndLayers.cs) reads elements, attributes and values under.
    // Each is the name the writer uses for the same data (XMLInOut.AttributeWritersAndReaders.cs value writers, XMLInOut.WriteConnectorsAndShapes.cs
    // shapes and connectors, XMLInOut.WriteCircuit.cs binaries, XMLInOut.WriteLayersAndProject.cs layers), so that what is written reads back.
    public partial class XMLInOut
    {
        private static string ELEM_NAME_LAYER { get { return TagSymbolLayer; } }
        private static string ELEM_ATTR_NAME_NAME { get { return TagIdent; } }
        private static string ATTR_NAME_NAME { get { return TagIdent; } }
        private static string ATTR_NAME_DESCRIPTION { get { return TagDescription; } }
        private static string ATTR_NAME_X { get { return TagRefX; } }
        private static string ATTR_NAME_Y { get { return TagRefY; } }
        private static string ATTR_NAME_SCALEX { get { return TagScaleX; } }
        private static string ATTR_NAME_SCALEY { get { return TagScaleY; } }
        private static string ATTR_NAME_VISIBLE { get { return TagVisible; } }
        private static string ATTR_NAME_SELECTED { get { return TagSelected; } }
        private static string ATTR_NAME_LOCK { get { return TagTerminator; } }
        private static string ELEM_NAME_HATCHING { get { return TagHatching; } }
        private static string ELEM_NAME_HATCHING_ATTR_ANGLE { get { return TagHatchAngle; } }
        private static string ELEM_NAME_HATCHING_ATTR_COLOR { get { return TagHatchColor; } }
        private static string ELEM_NAME_HATCHING_ATTR_SPACING { get { return TagHatchSpacing; } }
        private static string ELEM_NAME_HATCHING_ATTR_STYLE { get { return TagHatchStyle; } }
        private static string ELEM_NAME_HATCHING_ATTR_THICKNESS { get { return TagHatchThickness; } }
        private static string ELEM_NAME_HATCHING_ATTR_USE_GRAY { get { return TagHatchScaleInvariant; } }
        private static string ELEM_NAME_HATCHING_ATTR_USE_BW { get { return TagHatchRotationInvariant; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE { get { return TagHatching2; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_THICKNESS { get { return TagHatch2Angle; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_COLOR { get { return TagHatch2Color; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_GAP { get { return TagHatch2Spacing; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_STYLE { get { return TagHatch2Style; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_SPACING { get { return TagHatch2Thickness; } }
        private static string ELEM_NAME_LINE { get { return TagLine; } }
        private static string ATTR_NAME_X1 { get { return TagX1; } }
        private static string ATTR_NAME_Y1 { get { return TagY1; } }
        private static string ATTR_NAME_X2 { get { return TagX2; } }
        private static string ATTR_NAME_Y2 { get { return TagY2; } }
        private static string ATTR_NAME_THICKNESS { get { return TagPenWidth; } }
        private static string ATTR_NAME_COLOR { get { return TagColor; } }
        private static string ATTR_NAME_STYLE { get { return TagStyle; } }
        private static string ATTR_NAME_BEGARCCAP { get { return TagStartCap; } }
        private static string ATTR_NAME_ENDARCCAP { get { return TagEndCap; } }
        private static string ELEM_NAME_LINE_ATTR_JUNCTION { get { return TagIsHatchLine; } }
        private static string ELEM_NAME_RECTANGLE { get { return TagRect; } }
        private static string ATTR_NAME_W { get { return TagWidth; } }
        private static string ATTR_NAME_H { get { return TagHeight; } }
        private static string ATTR_NAME_FILLCOLOR { get { return TagFillColor; } }
        private static string ATTR_NAME_SECCOLOR { get { return TagFillColor2; } }
        private static string ATTR_NAME_DIRECTION { get { return TagGradientAngle; } }
        private static string ELEM_NAME_IMAGELINK { get { return TagImg; } }
        private static string ATTR_NAME_FILENAME { get { return TagSrc; } }
        private static string ATTR_NAME_FILEID { get { return TagBinaryRef; } }
        private static string ATTR_NAME_IMGLINKID { get { return TagOrigin; } }
        private static string ELEM_NAME_CIRCLE { get { return TagCircle; } }
        private static string ATTR_NAME_CENTERX { get { return TagCx; } }
        private static string ATTR_NAME_CENTERY { get { return TagCy; } }
        private static string ATTR_NAME_RADIUS { get { return TagR; } }
        private static string ATTR_NAME_ELEMINCLINE { get { return TagFilledPie; } }
        private static string ELEM_NAME_ARC { get { return TagArc; } }
        private static string ATTR_NAME_STARTANGLE { get { return TagStart; } }
        private static string ATTR_NAME_ENDANGLE { get { return TagEnd; } }
        private static string ELEM_NAME_ELLIPSE { get { return TagEllipse; } }
        private static string ATTR_NAME_RADIUSX { get { return TagRx; } }
        private static string ATTR_NAME_RADIUSY { get { return TagRy; } }
        private static string ATTR_NAME_ANGLE { get { return TagRotation; } }
        private static string ELEM_NAME_ELLIPSEARC { get { return TagEllipseArc; } }
        private static string ELEM_NAME_POLYLINE { get { return TagPolyline; } }
        private static string ATTR_NAME_COORDINATES { get { return TagPoints; } }
        private static string ATTR_NAME_POINTCOUNT { get { return TagCount; } }
        private static string ELEM_NAME_RASTERBLOCK { get { return TagMarker; } }
        private static string ATTR_NAME_DATA { get { return TagComment; } }
        private static string ELEM_NAME_TEXT { get { return TagText; } }
        private static string ATTR_NAME_TEXT { get { return TagText; } }
        private static string ATTR_NAME_TXTID { get { return TagConRef; } }
        private static string ATTR_NAME_SCREENORIENTED { get { return TagIsDesignation; } }
        private static string ATTR_NAME_HORZALIGNMENT { get { return TagHalign; } }
        private static string ATTR_NAME_VERTALIGNMENT { get { return TagValign; } }
        private static string ATTR_NAME_WORDSPACE { get { return TagStretch; } }
        private static string ATTR_NAME_LINESPACE { get { return TagLineStretch; } }
        private static string ELEM_NAME_CONNECTOR { get { return TagConnector; } }
        private static string ATTR_NAME_TYPE { get { return TagType; } }
        private static string ATTR_NAME_ELECTRIC_CONNTYPE { get { return TagPole; } }
        private static string ATTR_VALUE_ELECTRIC_CONNECTION_SINGLE { get { return TagSingle; } }
        private static string ATTR_NAME_LABEL { get { return TagLabel; } }
        private static string ATTR_NAME_DESIGNATION { get { return TagDesignation; } }
        private static string ATTR_NAME_AREATYPE { get { return TagTextAlignment; } }
        private static string ATTR_NAME_AREAX { get { return TagTextPosX; } }
        private static string ATTR_NAME_AREAY { get { return TagTextPosY; } }
        private static string ATTR_NAME_CONNECTEDTO { get { return TagDisplayRef; } }
        private static string ATTR_NAME_SYMBOLREF { get { return TagLinkType; } }
        private static string ATTR_NAME_PNEUMATIC_AUTOCONNECT { get { return TagConnectorPin; } }
        private static string ATTR_NAME_CONNECTORID { get { return TagInternalID; } }
        private static string ATTR_NAME_BINARYTEXT_LENGTH { get { return TagSize; } }
        private static string ATTR_VALUE_BINARYTEXT_ENCODING_BASE64 { get { return TagBase64; } }
        private static string ATTR_VALUE_BINARYTEXT_ENCODING_BINHEX { get { return TagBinhex; } }
        private static string ATTR_VALUE_BOOLEAN_TRUE { get { return TagTrue; } }
        private static string DESIGNATION_POS_DEFAULT { get { return TagDefault; } }
        private static string ATTR_VALUE_REPAIR_MODE_NONE { get { return TagNone; } }
        private static string ATTR_VALUE_CAP_ARROW1 { get { return TagArrow1; } }
        private static string ATTR_VALUE_CAP_ARROW2 { get { return TagArrow2; } }
        private static string ATTR_VALUE_CAP_ARROW3 { get { return TagArrow3; } }
        private static string ATTR_VALUE_CAP_ARROW1R { get { return TagArrow1r; } }
        private static string ATTR_VALUE_CAP_ARROW2R { get { return TagArrow2r; } }
        private static string ATTR_VALUE_CAP_ARROW3R { get { return TagArrow3r; } }
        private static string ATTR_VALUE_CAP_BLIND_PLUG0 { get { return TagOrtho0; } }
        private static string ATTR_VALUE_CAP_BLIND_PLUG1 { get { return TagOrtho1; } }
        private static string ATTR_VALUE_CAP_BLIND_PLUG2 { get { return TagOrtho2; } }
        private static string ATTR_VALUE_ZLOCATION_FOREGROUND { get { return TagForeground; } }
        private static string ATTR_VALUE_ZLOCATION_SYMBOL { get { return TagSymbols; } }
        private static string ATTR_VALUE_ZLOCATION_BACKGROUND { get { return TagBackground; } }
        private static string ATTR_VALUE_TEXT_HORZ_ALIGNMENT_LEFT { get { return TagLeft; } }
        private static string ATTR_VALUE_TEXT_HORZ_ALIGNMENT_CENTER { get { return TagCenter; } }
        private static string ATTR_VALUE_TEXT_HORZ_ALIGNMENT_RIGHT { get { return TagRight; } }
        private static string ATTR_VALUE_TEXT_VERT_ALIGNMENT_TOP { get { return TagTop; } }
        private static string ATTR_VALUE_TEXT_VERT_ALIGNMENT_BASELINE { get { return TagBaseline; } }
        private static string ATTR_VALUE_TEXT_VERT_ALIGNMENT_BOTTOM { get { return TagBottom; } }
        private static string ATTR_VALUE_FONTSTYLE_BOLD { get { return TagBold; } }
        private static string ATTR_VALUE_FONTSTYLE_ITALIC { get { return TagItalic; } }
        private static string ATTR_VALUE_FONTSTYLE_STRIKEOUT { get { return TagStrikeout; } }
        private static string ATTR_VALUE_FONTSTYLE_UNDERLINE { get { return TagUnderline; } }
        private string ATTR_VALUE_REPAIR_MODE_MIXED { get { return TagEntireComponent; } }
        private string ATTR_VALUE_REPAIR_MODE_BROWN { get { return TagSpecificFailure; } }
        /// <summary>The line width the writer leaves out (default_line_width), so a missing width reads as it.</summary>
        private double DEF_LINE_THICKNESS { get { return default_line_width; } }
        private const string DEF_TEXT = "";
    }
}
