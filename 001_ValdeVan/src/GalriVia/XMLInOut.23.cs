namespace GalriVia
{
    // The names the graphics reader (XMLInOut.4.cs) reads elements, attributes and values under.
    // Each is the name the writer uses for the same data (XMLInOut.3.cs value writers, .13.cs
    // shapes and connectors, .16.cs binaries, .17.cs layers), so that what is written reads back.
    public partial class XMLInOut
    {
        private static string ELEM_NAME_LAYER { get { return _f46b3_; } }
        private static string ELEM_ATTR_NAME_NAME { get { return _f46f6_; } }
        private static string ATTR_NAME_NAME { get { return _f46f6_; } }
        private static string ATTR_NAME_DESCRIPTION { get { return _f4739_; } }
        private static string ATTR_NAME_X { get { return _f46ad_; } }
        private static string ATTR_NAME_Y { get { return _f46ae_; } }
        private static string ATTR_NAME_SCALEX { get { return _f46af_; } }
        private static string ATTR_NAME_SCALEY { get { return _f46b0_; } }
        private static string ATTR_NAME_VISIBLE { get { return _f4756_; } }
        private static string ATTR_NAME_SELECTED { get { return _f4757_; } }
        private static string ATTR_NAME_LOCK { get { return _f478a_; } }
        private static string ELEM_NAME_HATCHING { get { return _f4804_; } }
        private static string ELEM_NAME_HATCHING_ATTR_ANGLE { get { return _f4805_; } }
        private static string ELEM_NAME_HATCHING_ATTR_COLOR { get { return _f4806_; } }
        private static string ELEM_NAME_HATCHING_ATTR_SPACING { get { return _f4807_; } }
        private static string ELEM_NAME_HATCHING_ATTR_STYLE { get { return _f4808_; } }
        private static string ELEM_NAME_HATCHING_ATTR_THICKNESS { get { return _f4809_; } }
        private static string ELEM_NAME_HATCHING_ATTR_USE_GRAY { get { return _f4845_; } }
        private static string ELEM_NAME_HATCHING_ATTR_USE_BW { get { return _f4846_; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE { get { return _f483f_; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_THICKNESS { get { return _f4840_; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_COLOR { get { return _f4841_; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_GAP { get { return _f4842_; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_STYLE { get { return _f4843_; } }
        private static string ELEM_NAME_HATCHING_ATTR_OUTLINE_SPACING { get { return _f4844_; } }
        private static string ELEM_NAME_LINE { get { return _f4668_; } }
        private static string ATTR_NAME_X1 { get { return _f466a_; } }
        private static string ATTR_NAME_Y1 { get { return _f466b_; } }
        private static string ATTR_NAME_X2 { get { return _f466c_; } }
        private static string ATTR_NAME_Y2 { get { return _f466d_; } }
        private static string ATTR_NAME_THICKNESS { get { return _f466e_; } }
        private static string ATTR_NAME_COLOR { get { return _f466f_; } }
        private static string ATTR_NAME_STYLE { get { return _f4677_; } }
        private static string ATTR_NAME_BEGARCCAP { get { return _f4678_; } }
        private static string ATTR_NAME_ENDARCCAP { get { return _f4679_; } }
        private static string ELEM_NAME_LINE_ATTR_JUNCTION { get { return _f4803_; } }
        private static string ELEM_NAME_RECTANGLE { get { return _f467a_; } }
        private static string ATTR_NAME_W { get { return _f467b_; } }
        private static string ATTR_NAME_H { get { return _f467c_; } }
        private static string ATTR_NAME_FILLCOLOR { get { return _f467d_; } }
        private static string ATTR_NAME_SECCOLOR { get { return _f4823_; } }
        private static string ATTR_NAME_DIRECTION { get { return _f4821_; } }
        private static string ELEM_NAME_IMAGELINK { get { return _f46c3_; } }
        private static string ATTR_NAME_FILENAME { get { return _f46c4_; } }
        private static string ATTR_NAME_FILEID { get { return _f47a4_; } }
        private static string ATTR_NAME_IMGLINKID { get { return _f4848_; } }
        private static string ELEM_NAME_CIRCLE { get { return _f4680_; } }
        private static string ATTR_NAME_CENTERX { get { return _f4682_; } }
        private static string ATTR_NAME_CENTERY { get { return _f4683_; } }
        private static string ATTR_NAME_RADIUS { get { return _f4684_; } }
        private static string ATTR_NAME_ELEMINCLINE { get { return _f480a_; } }
        private static string ELEM_NAME_ARC { get { return _f4685_; } }
        private static string ATTR_NAME_STARTANGLE { get { return _f4686_; } }
        private static string ATTR_NAME_ENDANGLE { get { return _f4687_; } }
        private static string ELEM_NAME_ELLIPSE { get { return _f4688_; } }
        private static string ATTR_NAME_RADIUSX { get { return _f4689_; } }
        private static string ATTR_NAME_RADIUSY { get { return _f468a_; } }
        private static string ATTR_NAME_ANGLE { get { return _f468b_; } }
        private static string ELEM_NAME_ELLIPSEARC { get { return _f468c_; } }
        private static string ELEM_NAME_POLYLINE { get { return _f468d_; } }
        private static string ATTR_NAME_COORDINATES { get { return _f468e_; } }
        private static string ATTR_NAME_POINTCOUNT { get { return _f473e_; } }
        private static string ELEM_NAME_RASTERBLOCK { get { return _f4681_; } }
        private static string ATTR_NAME_DATA { get { return _f474b_; } }
        private static string ELEM_NAME_TEXT { get { return _f468f_; } }
        private static string ATTR_NAME_TEXT { get { return _f468f_; } }
        private static string ATTR_NAME_TXTID { get { return _f46fb_; } }
        private static string ATTR_NAME_SCREENORIENTED { get { return _f4815_; } }
        private static string ATTR_NAME_HORZALIGNMENT { get { return _f4693_; } }
        private static string ATTR_NAME_VERTALIGNMENT { get { return _f4694_; } }
        private static string ATTR_NAME_WORDSPACE { get { return _f4695_; } }
        private static string ATTR_NAME_LINESPACE { get { return _f482b_; } }
        private static string ELEM_NAME_CONNECTOR { get { return _f4696_; } }
        private static string ATTR_NAME_TYPE { get { return _f469d_; } }
        private static string ATTR_NAME_ELECTRIC_CONNTYPE { get { return _f484f_; } }
        private static string ATTR_VALUE_ELECTRIC_CONNECTION_SINGLE { get { return _f4850_; } }
        private static string ATTR_NAME_LABEL { get { return _f46ab_; } }
        private static string ATTR_NAME_DESIGNATION { get { return _f4725_; } }
        private static string ATTR_NAME_AREATYPE { get { return _f485c_; } }
        private static string ATTR_NAME_AREAX { get { return _f485d_; } }
        private static string ATTR_NAME_AREAY { get { return _f485e_; } }
        private static string ATTR_NAME_CONNECTEDTO { get { return _f46fa_; } }
        private static string ATTR_NAME_SYMBOLREF { get { return _f471c_; } }
        private static string ATTR_NAME_PNEUMATIC_AUTOCONNECT { get { return _f4819_; } }
        private static string ATTR_NAME_CONNECTORID { get { return _f46f7_; } }
        private static string ATTR_NAME_BINARYTEXT_LENGTH { get { return _f47a8_; } }
        private static string ATTR_VALUE_BINARYTEXT_ENCODING_BASE64 { get { return _f47a9_; } }
        private static string ATTR_VALUE_BINARYTEXT_ENCODING_BINHEX { get { return _f47aa_; } }
        private static string ATTR_VALUE_BOOLEAN_TRUE { get { return _f463d_; } }
        private static string DESIGNATION_POS_DEFAULT { get { return _f46ac_; } }
        private static string ATTR_VALUE_REPAIR_MODE_NONE { get { return _f465e_; } }
        private static string ATTR_VALUE_CAP_ARROW1 { get { return _f4662_; } }
        private static string ATTR_VALUE_CAP_ARROW2 { get { return _f4663_; } }
        private static string ATTR_VALUE_CAP_ARROW3 { get { return _f4664_; } }
        private static string ATTR_VALUE_CAP_ARROW1R { get { return _f4836_; } }
        private static string ATTR_VALUE_CAP_ARROW2R { get { return _f4837_; } }
        private static string ATTR_VALUE_CAP_ARROW3R { get { return _f4838_; } }
        private static string ATTR_VALUE_CAP_BLIND_PLUG0 { get { return _f4665_; } }
        private static string ATTR_VALUE_CAP_BLIND_PLUG1 { get { return _f4666_; } }
        private static string ATTR_VALUE_CAP_BLIND_PLUG2 { get { return _f4667_; } }
        private static string ATTR_VALUE_ZLOCATION_FOREGROUND { get { return _f47c1_; } }
        private static string ATTR_VALUE_ZLOCATION_SYMBOL { get { return _f47c3_; } }
        private static string ATTR_VALUE_ZLOCATION_BACKGROUND { get { return _f47c2_; } }
        private static string ATTR_VALUE_TEXT_HORZ_ALIGNMENT_LEFT { get { return _f464a_; } }
        private static string ATTR_VALUE_TEXT_HORZ_ALIGNMENT_CENTER { get { return _f464b_; } }
        private static string ATTR_VALUE_TEXT_HORZ_ALIGNMENT_RIGHT { get { return _f464c_; } }
        private static string ATTR_VALUE_TEXT_VERT_ALIGNMENT_TOP { get { return _f464d_; } }
        private static string ATTR_VALUE_TEXT_VERT_ALIGNMENT_BASELINE { get { return _f464e_; } }
        private static string ATTR_VALUE_TEXT_VERT_ALIGNMENT_BOTTOM { get { return _f464f_; } }
        private static string ATTR_VALUE_FONTSTYLE_BOLD { get { return _f4644_; } }
        private static string ATTR_VALUE_FONTSTYLE_ITALIC { get { return _f4645_; } }
        private static string ATTR_VALUE_FONTSTYLE_STRIKEOUT { get { return _f4646_; } }
        private static string ATTR_VALUE_FONTSTYLE_UNDERLINE { get { return _f4647_; } }
        private string ATTR_VALUE_REPAIR_MODE_MIXED { get { return _f490a_; } }
        private string ATTR_VALUE_REPAIR_MODE_BROWN { get { return _f490b_; } }
        /// <summary>The line width the writer leaves out (_f33a0_), so a missing width reads as it.</summary>
        private double DEF_LINE_THICKNESS { get { return _f33a0_; } }
        private const string DEF_TEXT = "";
    }
}
