/*
 * Maps fixed slots of the shared stat_str table to named tag properties, and opens the program's
 * XML files whether they are plain text, gzip-compressed, or gzip data behind an encryption header
 * and a password-derived Rijndael cipher. Loading goes through ReadFileBytes, which buffers the
 * whole decompressed file into one byte array, then OpenInputFromData, which wraps those bytes in
 * an XmlReader stored in the instance field input; OpenInputFile falls back to streaming from the
 * file when buffering yields nothing. Encrypted files are recognised by SkipEncryptionHeader, and
 * CheckPassword accepts a password only when the decrypted bytes look like gzip data.
 * OpenXmlReader and TryBuiltInPasswords try the two passwords held in SharedResources in turn, and
 * SaveXmlText writes text back out, optionally gzip-compressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Data;
using FTDrawing;

using System.Threading.Tasks;

namespace GalriVia
{
    public partial class XMLInOut
    {        
        /// <summary>
        /// Each Tag property returns one fixed slot of stat_str, and the slots run consecutively
        /// from 0 here to 579 at TagYMax. Inserting, removing or reordering entries in stat_str
        /// therefore shifts every later tag and changes the names written to and expected from
        /// files. The properties are static and read-only, so every XMLInOut instance and every
        /// static helper sees the same strings. Only the index is fixed in this file; the text each
        /// slot holds comes from stat_str.
        /// </summary>
        public static string TagProgStrings { get { return stat_str[0]; } }
        public static string TagDkiLangStrings { get { return stat_str[1]; } }
        public static string TagSymStrings { get { return stat_str[2]; } }
        public static string TagFsSymStrings { get { return stat_str[3]; } }
        public static string TagLangIds { get { return stat_str[4]; } }
        public static string TagTrue { get { return stat_str[5]; } }
        public static string TagFalse { get { return stat_str[6]; } }
        public static string TagSolid { get { return stat_str[7]; } }
        public static string TagDot { get { return stat_str[8]; } }
        public static string TagDash { get { return stat_str[9]; } }
        public static string TagDashdot { get { return stat_str[10]; } }
        public static string TagRegular { get { return stat_str[11]; } }
        public static string TagBold { get { return stat_str[12]; } }
        public static string TagItalic { get { return stat_str[13]; } }
        public static string TagStrikeout { get { return stat_str[14]; } }
        public static string TagUnderline { get { return stat_str[15]; } }
        public static string TagAnchor { get { return stat_str[16]; } }
        public static string TagPosition { get { return stat_str[17]; } }
        public static string TagLeft { get { return stat_str[18]; } }
        public static string TagCenter { get { return stat_str[19]; } }
        public static string TagRight { get { return stat_str[20]; } }
        public static string TagTop { get { return stat_str[21]; } }
        public static string TagBaseline { get { return stat_str[22]; } }
        public static string TagBottom { get { return stat_str[23]; } }
        public static string TagPneumatic { get { return stat_str[24]; } }
        public static string TagHydraulic { get { return stat_str[25]; } }
        public static string TagFluidic { get { return stat_str[26]; } }
        public static string TagElectric { get { return stat_str[27]; } }
        public static string TagElectricLabel { get { return stat_str[28]; } }
        public static string TagPropElectricLabel { get { return stat_str[29]; } }
        public static string TagDigital { get { return stat_str[30]; } }
        public static string TagGrafcet { get { return stat_str[31]; } }
        public static string TagMechanical { get { return stat_str[32]; } }
        public static string TagMechanicalLabel { get { return stat_str[33]; } }
        public static string TagUserDefined { get { return stat_str[34]; } }
        public static string TagDesignationFormatStrings { get { return stat_str[35]; } }
        public static string TagCrossReference { get { return stat_str[36]; } }
        public static string TagFormatString { get { return stat_str[37]; } }
        public static string TagNone { get { return stat_str[38]; } }
        public static string TagIndividual { get { return stat_str[39]; } }
        public static string TagFormula { get { return stat_str[40]; } }
        public static string TagAll { get { return stat_str[41]; } }
        public static string TagArrow1 { get { return stat_str[42]; } }
        public static string TagArrow2 { get { return stat_str[43]; } }
        public static string TagArrow3 { get { return stat_str[44]; } }
        public static string TagOrtho0 { get { return stat_str[45]; } }
        public static string TagOrtho1 { get { return stat_str[46]; } }
        public static string TagOrtho2 { get { return stat_str[47]; } }
        public static string TagLine { get { return stat_str[48]; } }
        public static string TagSmall { get { return stat_str[49]; } }
        public static string TagX1 { get { return stat_str[50]; } }
        public static string TagY1 { get { return stat_str[51]; } }
        public static string TagX2 { get { return stat_str[52]; } }
        public static string TagY2 { get { return stat_str[53]; } }
        public static string TagPenWidth { get { return stat_str[54]; } }
        public static string TagColor { get { return stat_str[55]; } }
        public static string TagStep { get { return stat_str[56]; } }
        public static string TagRange { get { return stat_str[57]; } }
        public static string TagSkip { get { return stat_str[58]; } }
        public static string TagDisplayDescr { get { return stat_str[59]; } }
        public static string TagDisplayId { get { return stat_str[60]; } }
        public static string TagDisplayQv { get { return stat_str[61]; } }
        public static string TagGridColor { get { return stat_str[62]; } }
        public static string TagStyle { get { return stat_str[63]; } }
        public static string TagStartCap { get { return stat_str[64]; } }
        public static string TagEndCap { get { return stat_str[65]; } }
        public static string TagRect { get { return stat_str[66]; } }
        public static string TagWidth { get { return stat_str[67]; } }
        public static string TagHeight { get { return stat_str[68]; } }
        public static string TagFillColor { get { return stat_str[69]; } }
        public static string TagColorDepth { get { return stat_str[70]; } }
        public static string TagHeaderFillColor { get { return stat_str[71]; } }
        public static string TagCircle { get { return stat_str[72]; } }
        public static string TagMarker { get { return stat_str[73]; } }
        public static string TagCx { get { return stat_str[74]; } }
        public static string TagCy { get { return stat_str[75]; } }
        public static string TagR { get { return stat_str[76]; } }
        public static string TagArc { get { return stat_str[77]; } }
        public static string TagStart { get { return stat_str[78]; } }
        public static string TagEnd { get { return stat_str[79]; } }
        public static string TagEllipse { get { return stat_str[80]; } }
        public static string TagRx { get { return stat_str[81]; } }
        public static string TagRy { get { return stat_str[82]; } }
        public static string TagRotation { get { return stat_str[83]; } }
        public static string TagEllipseArc { get { return stat_str[84]; } }
        public static string TagPolyline { get { return stat_str[85]; } }
        public static string TagPoints { get { return stat_str[86]; } }
        public static string TagText { get { return stat_str[87]; } }
        public static string TagTextId { get { return stat_str[88]; } }
        public static string TagFont { get { return stat_str[89]; } }
        public static string TagArial { get { return stat_str[90]; } }
        public static string TagHalign { get { return stat_str[91]; } }
        public static string TagValign { get { return stat_str[92]; } }
        public static string TagStretch { get { return stat_str[93]; } }
        public static string TagConnector { get { return stat_str[94]; } }
        public static string TagComponent { get { return stat_str[95]; } }
        public static string TagQuantity { get { return stat_str[96]; } }
        public static string TagDialogColumn { get { return stat_str[97]; } }
        public static string TagTextBox { get { return stat_str[98]; } }
        public static string TagGroup { get { return stat_str[99]; } }
        public static string TagMacro { get { return stat_str[100]; } }
        public static string TagType { get { return stat_str[101]; } }
        public static string TagVars { get { return stat_str[102]; } }
        public static string TagSymbolSpecification { get { return stat_str[103]; } }
        public static string TagUnplacedSymbolsMap { get { return stat_str[104]; } }
        public static string TagRequiredSymbol { get { return stat_str[105]; } }
        public static string TagContactImageMap { get { return stat_str[106]; } }
        public static string TagContact { get { return stat_str[107]; } }
        public static string TagContactSymbol { get { return stat_str[108]; } }
        public static string TagPin1 { get { return stat_str[109]; } }
        public static string TagPin2 { get { return stat_str[110]; } }
        public static string TagPin3 { get { return stat_str[111]; } }
        public static string TagLevel { get { return stat_str[112]; } }
        public static string TagProcessId { get { return stat_str[113]; } }
        public static string TagPreviewImages { get { return stat_str[114]; } }
        public static string TagLabel { get { return stat_str[115]; } }
        public static string TagDefault { get { return stat_str[116]; } }
        public static string TagRefX { get { return stat_str[117]; } }
        public static string TagRefY { get { return stat_str[118]; } }
        public static string TagScaleX { get { return stat_str[119]; } }
        public static string TagScaleY { get { return stat_str[120]; } }
        public static string TagOffsetX { get { return stat_str[121]; } }
        public static string TagOffsetY { get { return stat_str[122]; } }
        public static string TagSymbolLayer { get { return stat_str[123]; } }
        public static string TagSymbolGraphics { get { return stat_str[124]; } }
        public static string TagSymbolRef { get { return stat_str[125]; } }
        public static string TagLineRef { get { return stat_str[126]; } }
        public static string TagLinkRefs { get { return stat_str[127]; } }
        public static string TagCircuitObjects { get { return stat_str[128]; } }
        public static string TagGlobalObjects { get { return stat_str[129]; } }
        /// <summary>
        /// IsFluidToolsRootElement compares the reader's current element name with this string, and
        /// with this string followed by a version number, so the content of slot 130 decides which
        /// root elements are accepted as files of this program.
        /// </summary>
        public static string TagFluidtools { get { return stat_str[130]; } }
        public static string TagFluidtools2 { get { return stat_str[131]; } }
        public static string TagFluidtools3 { get { return stat_str[132]; } }
        public static string TagCreator { get { return stat_str[133]; } }
        public static string TagVersion { get { return stat_str[134]; } }
        public static string TagDbVersion { get { return stat_str[135]; } }
        public static string TagFileId { get { return stat_str[136]; } }
        public static string TagSection { get { return stat_str[137]; } }
        public static string TagSymbol { get { return stat_str[138]; } }
        public static string TagImg { get { return stat_str[139]; } }
        public static string TagSrc { get { return stat_str[140]; } }
        public static string TagDest { get { return stat_str[141]; } }
        public static string TagSymbolIndex { get { return stat_str[142]; } }
        public static string TagLayerIndex { get { return stat_str[143]; } }
        public static string TagSingleSymbolIndex { get { return stat_str[144]; } }
        public static string TagSymbolKitIndex { get { return stat_str[145]; } }
        public static string TagLayerConfigurationIndex { get { return stat_str[146]; } }
        public static string TagExportConfigurationIndex { get { return stat_str[147]; } }
        public static string TagLayers { get { return stat_str[148]; } }
        public static string TagSingleSymbols { get { return stat_str[149]; } }
        public static string TagSymbolKits { get { return stat_str[150]; } }
        public static string TagKeywords { get { return stat_str[151]; } }
        public static string TagLink { get { return stat_str[152]; } }
        public static string TagCable { get { return stat_str[153]; } }
        public static string TagDbSrc { get { return stat_str[154]; } }
        public static string TagParentObject { get { return stat_str[155]; } }
        public static string TagParentRef { get { return stat_str[156]; } }
        public static string TagDisplayValues { get { return stat_str[157]; } }
        public static string TagPrimaryObject { get { return stat_str[158]; } }
        public static string TagPrimaryRef { get { return stat_str[159]; } }
        public static string TagUserLevel { get { return stat_str[160]; } }
        public static string TagLogoBoxRef { get { return stat_str[161]; } }
        public static string TagSimulationProperties { get { return stat_str[162]; } }
        public static string TagAutoStep { get { return stat_str[163]; } }
        public static string TagOutputInterval { get { return stat_str[164]; } }
        public static string TagSlowMotionFactor { get { return stat_str[165]; } }
        public static string TagSyncScreen { get { return stat_str[166]; } }
        public static string TagIdealLines { get { return stat_str[167]; } }
        public static string TagGrafcetProperties { get { return stat_str[168]; } }
        public static string TagGrafcetMode { get { return stat_str[169]; } }
        public static string TagGrafcetEnableMonitoring { get { return stat_str[170]; } }
        public static string TagGrafcetColorStepActive { get { return stat_str[171]; } }
        public static string TagGrafcetColorTransitionEnabled { get { return stat_str[172]; } }
        public static string TagGrafcetColorActionActive { get { return stat_str[173]; } }
        public static string TagGrafcetColorActionWaiting { get { return stat_str[174]; } }
        public static string TagGrafcetColorActionCondFalse { get { return stat_str[175]; } }
        public static string TagPhysicalEnvProperties { get { return stat_str[176]; } }
        public static string TagPhysicalFluidProperties { get { return stat_str[177]; } }
        public static string TagLineColorHydNoPress { get { return stat_str[178]; } }
        public static string TagLineColorHydPress { get { return stat_str[179]; } }
        public static string TagLineColorHydVapor { get { return stat_str[180]; } }
        public static string TagLineColorPneuNoPress { get { return stat_str[181]; } }
        public static string TagLineColorPneuPress { get { return stat_str[182]; } }
        public static string TagLineColorPneuVacuum { get { return stat_str[183]; } }
        public static string TagLineColorElNoCurrent { get { return stat_str[184]; } }
        public static string TagLineColorElCurrent { get { return stat_str[185]; } }
        public static string TagElLineColorBasedOnPot { get { return stat_str[186]; } }
        public static string TagLineColorDigiLo { get { return stat_str[187]; } }
        public static string TagLineColorDigiHi { get { return stat_str[188]; } }
        public static string TagClipboardData { get { return stat_str[189]; } }
        public static string TagIdent { get { return stat_str[190]; } }
        public static string TagInternalID { get { return stat_str[191]; } }
        public static string TagUserIdent { get { return stat_str[192]; } }
        public static string TagObjectRef { get { return stat_str[193]; } }
        public static string TagDisplayRef { get { return stat_str[194]; } }
        public static string TagConRef { get { return stat_str[195]; } }
        public static string TagConnect { get { return stat_str[196]; } }
        public static string TagCon1 { get { return stat_str[197]; } }
        public static string TagCon2 { get { return stat_str[198]; } }
        public static string TagLibraryClasses { get { return stat_str[199]; } }
        public static string TagClass { get { return stat_str[200]; } }
        public static string TagMoName { get { return stat_str[201]; } }
        public static string TagParameter { get { return stat_str[202]; } }
        public static string TagConst { get { return stat_str[203]; } }
        public static string TagStatic { get { return stat_str[204]; } }
        public static string TagAttribute { get { return stat_str[205]; } }
        public static string TagAttributes { get { return stat_str[206]; } }
        public static string TagValue { get { return stat_str[207]; } }
        public static string TagValueRef { get { return stat_str[208]; } }
        public static string TagDirection { get { return stat_str[209]; } }
        public static string TagMin { get { return stat_str[210]; } }
        public static string TagMax { get { return stat_str[211]; } }
        public static string TagMaxLines { get { return stat_str[212]; } }
        public static string TagState { get { return stat_str[213]; } }
        public static string TagOutput { get { return stat_str[214]; } }
        public static string TagDiscrete { get { return stat_str[215]; } }
        public static string TagAlias { get { return stat_str[216]; } }
        public static string TagControllerMin { get { return stat_str[217]; } }
        public static string TagControllerMax { get { return stat_str[218]; } }
        public static string TagSliderMin { get { return stat_str[219]; } }
        public static string TagSliderMax { get { return stat_str[220]; } }
        public static string TagName { get { return stat_str[221]; } }
        public static string TagLayer { get { return stat_str[222]; } }
        public static string TagDisplayName { get { return stat_str[223]; } }
        public static string TagGroupName { get { return stat_str[224]; } }
        public static string TagVarName { get { return stat_str[225]; } }
        public static string TagDomain { get { return stat_str[226]; } }
        public static string TagOutputType { get { return stat_str[227]; } }
        public static string TagLinkType { get { return stat_str[228]; } }
        public static string TagConType { get { return stat_str[229]; } }
        public static string TagLinkDescr { get { return stat_str[230]; } }
        public static string TagDefaultId { get { return stat_str[231]; } }
        public static string TagCompatOutputs { get { return stat_str[232]; } }
        public static string TagDkiData { get { return stat_str[233]; } }
        public static string TagUserData { get { return stat_str[234]; } }
        public static string TagPartNumber { get { return stat_str[235]; } }
        public static string TagSymbolName { get { return stat_str[236]; } }
        public static string TagDesignation { get { return stat_str[237]; } }
        public static string TagDiagramIndex { get { return stat_str[238]; } }
        public static string TagRefreshLatency { get { return stat_str[239]; } }
        public static string TagCompatFactor { get { return stat_str[240]; } }
        public static string TagSuppressInherited { get { return stat_str[241]; } }
        public static string TagDetailedDesignation { get { return stat_str[242]; } }
        public static string TagInstallationId { get { return stat_str[243]; } }
        public static string TagCircuitId { get { return stat_str[244]; } }
        public static string TagComponentId { get { return stat_str[245]; } }
        public static string TagLocationId { get { return stat_str[246]; } }
        public static string TagDesignatingSystem { get { return stat_str[247]; } }
        public static string TagPrefix { get { return stat_str[248]; } }
        public static string TagPostfix { get { return stat_str[249]; } }
        public static string TagClassificationData { get { return stat_str[250]; } }
        public static string TagIsSecondaryElement { get { return stat_str[251]; } }
        public static string TagIsContactActuator { get { return stat_str[252]; } }
        public static string TagDesignationPos { get { return stat_str[253]; } }
        public static string TagCompType { get { return stat_str[254]; } }
        public static string TagLinkProps { get { return stat_str[255]; } }
        public static string TagInheritDesignation { get { return stat_str[256]; } }
        public static string TagDescription { get { return stat_str[257]; } }
        public static string TagCircuits { get { return stat_str[258]; } }
        public static string TagFile { get { return stat_str[259]; } }
        public static string TagTemplate { get { return stat_str[260]; } }
        public static string TagFileRef { get { return stat_str[261]; } }
        public static string TagCount { get { return stat_str[262]; } }
        public static string TagTotalCount { get { return stat_str[263]; } }
        public static string TagDrawingFrame { get { return stat_str[264]; } }
        public static string TagPageDivision { get { return stat_str[265]; } }
        public static string TagColTabStops { get { return stat_str[266]; } }
        public static string TagColDescriptions { get { return stat_str[267]; } }
        public static string TagRowTabStops { get { return stat_str[268]; } }
        public static string TagRowDescriptions { get { return stat_str[269]; } }
        public static string TagProperties { get { return stat_str[270]; } }
        public static string TagIsLink { get { return stat_str[271]; } }
        public static string TagIsPcs { get { return stat_str[272]; } }
        public static string TagSubsetId { get { return stat_str[273]; } }
        public static string TagFrame { get { return stat_str[274]; } }
        public static string TagComment { get { return stat_str[275]; } }
        public static string TagReadOnly { get { return stat_str[276]; } }
        public static string TagInherit { get { return stat_str[277]; } }
        public static string TagFrameFluidic { get { return stat_str[278]; } }
        public static string TagFrameElectric { get { return stat_str[279]; } }
        public static string TagFrameUserDefined { get { return stat_str[280]; } }
        public static string TagFrameFreeInput { get { return stat_str[281]; } }
        public static string TagDrawingLayers { get { return stat_str[282]; } }
        public static string TagDrawingLayer { get { return stat_str[283]; } }
        public static string TagLayerRef { get { return stat_str[284]; } }
        public static string TagEditable { get { return stat_str[285]; } }
        public static string TagVisible { get { return stat_str[286]; } }
        public static string TagSelected { get { return stat_str[287]; } }
        public static string TagSelectedSegment { get { return stat_str[288]; } }
        public static string TagPreserveLayer { get { return stat_str[289]; } }
        public static string TagPropertySet { get { return stat_str[290]; } }
        public static string TagPropertySets { get { return stat_str[291]; } }
        public static string TagExportConfiguration { get { return stat_str[292]; } }
        public static string TagExportConfigurations { get { return stat_str[293]; } }
        public static string TagLayerConfigurations { get { return stat_str[294]; } }
        public static string TagDefaultTextArrangement { get { return stat_str[295]; } }
        public static string TagDxfXOffset { get { return stat_str[296]; } }
        public static string TagDxfYOffset { get { return stat_str[297]; } }
        public static string TagFixedXOffset { get { return stat_str[298]; } }
        public static string TagAddXOffset { get { return stat_str[299]; } }
        public static string TagFixedYOffset { get { return stat_str[300]; } }
        public static string TagRelYOffset { get { return stat_str[301]; } }
        public static string TagCellCorrection { get { return stat_str[302]; } }
        public static string TagConfiguration { get { return stat_str[303]; } }
        public static string TagSettings { get { return stat_str[304]; } }
        public static string TagTerminalAssignmentDiagram { get { return stat_str[305]; } }
        public static string TagSwitchingElementsTable { get { return stat_str[306]; } }
        public static string TagTextMapping { get { return stat_str[307]; } }
        public static string TagPartsList { get { return stat_str[308]; } }
        public static string TagTable { get { return stat_str[309]; } }
        public static string TagIsTable { get { return stat_str[310]; } }
        public static string TagListHidden { get { return stat_str[311]; } }
        public static string TagFuncDiag { get { return stat_str[312]; } }
        public static string TagStateDiag { get { return stat_str[313]; } }
        public static string TagDimension { get { return stat_str[314]; } }
        public static string TagTerminal { get { return stat_str[315]; } }
        public static string TagTermRef { get { return stat_str[316]; } }
        public static string TagTermStripRef { get { return stat_str[317]; } }
        public static string TagTerminalData { get { return stat_str[318]; } }
        public static string TagTerminalStrip { get { return stat_str[319]; } }
        public static string TagTerminalStripData { get { return stat_str[320]; } }
        public static string TagCableBundle { get { return stat_str[321]; } }
        public static string TagCableBundleData { get { return stat_str[322]; } }
        public static string TagCableRef { get { return stat_str[323]; } }
        public static string TagCableData { get { return stat_str[324]; } }
        public static string TagStateDiagData { get { return stat_str[325]; } }
        public static string TagCableMap { get { return stat_str[326]; } }
        public static string TagCableList { get { return stat_str[327]; } }
        public static string TagTubeList { get { return stat_str[328]; } }
        public static string TagWiringList { get { return stat_str[329]; } }
        public static string TagWire { get { return stat_str[330]; } }
        public static string TagWires { get { return stat_str[331]; } }
        public static string TagWireRef { get { return stat_str[332]; } }
        public static string TagWireData { get { return stat_str[333]; } }
        public static string TagMode { get { return stat_str[334]; } }
        public static string TagListAll { get { return stat_str[335]; } }
        public static string TagListSelected { get { return stat_str[336]; } }
        public static string TagListDesignation { get { return stat_str[337]; } }
        public static string TagTerminator { get { return stat_str[338]; } }
        public static string TagBlindPlug { get { return stat_str[339]; } }
        public static string TagExhaust { get { return stat_str[340]; } }
        public static string TagSilencer { get { return stat_str[341]; } }
        public static string TagDisplayOptions { get { return stat_str[342]; } }
        public static string TagDefaultView { get { return stat_str[343]; } }
        public static string TagEventHandlers { get { return stat_str[344]; } }
        public static string TagEvent { get { return stat_str[345]; } }
        public static string TagLeftMouseClick { get { return stat_str[346]; } }
        public static string TagLeftMouseDblClick { get { return stat_str[347]; } }
        public static string TagRightMouseClick { get { return stat_str[348]; } }
        public static string TagRightMouseDblClick { get { return stat_str[349]; } }
        public static string TagMouseOver { get { return stat_str[350]; } }
        public static string TagGotoObject { get { return stat_str[351]; } }
        public static string TagGotoPage { get { return stat_str[352]; } }
        public static string TagObjectProperties { get { return stat_str[353]; } }
        public static string TagPageProperties { get { return stat_str[354]; } }
        public static string TagDisplayToolTip { get { return stat_str[355]; } }
        public static string TagDisplaySwitchingElements { get { return stat_str[356]; } }
        public static string TagDisplayConnectorDescriptions { get { return stat_str[357]; } }
        public static string TagDisplayGrafcetDescriptions { get { return stat_str[358]; } }
        public static string TagPageRef { get { return stat_str[359]; } }
        public static string TagPageNumber { get { return stat_str[360]; } }
        public static string TagAction { get { return stat_str[361]; } }
        public static string TagDiagramData { get { return stat_str[362]; } }
        public static string TagBinaryData { get { return stat_str[363]; } }
        public static string TagBinaryRef { get { return stat_str[364]; } }
        public static string TagBinary { get { return stat_str[365]; } }
        public static string TagBinaryPng { get { return stat_str[366]; } }
        public static string TagBin { get { return stat_str[367]; } }
        public static string TagSize { get { return stat_str[368]; } }
        public static string TagBase64 { get { return stat_str[369]; } }
        public static string TagBinhex { get { return stat_str[370]; } }
        public static string TagDrawingSize { get { return stat_str[371]; } }
        public static string TagUnit { get { return stat_str[372]; } }
        public static string TagVariable { get { return stat_str[373]; } }
        public static string TagMoUnit { get { return stat_str[374]; } }
        public static string TagLandscape { get { return stat_str[375]; } }
        public static string TagAutoSize { get { return stat_str[376]; } }
        public static string TagAutoWrap { get { return stat_str[377]; } }
        public static string TagAutoScroll { get { return stat_str[378]; } }
        public static string TagListPrice { get { return stat_str[379]; } }
        public static string TagItem { get { return stat_str[380]; } }
        public static string TagPackingUnit { get { return stat_str[381]; } }
        public static string TagXdki { get { return stat_str[382]; } }
        public static string TagLanguage { get { return stat_str[383]; } }
        public static string TagCustomLanguage { get { return stat_str[384]; } }
        public static string TagTranslationTable { get { return stat_str[385]; } }
        public static string TagXPrice { get { return stat_str[386]; } }
        public static string TagXMin { get { return stat_str[387]; } }
        public static string TagXMax { get { return stat_str[388]; } }
        public static string TagXStep { get { return stat_str[389]; } }
        public static string TagXName { get { return stat_str[390]; } }
        public static string TagXUnit { get { return stat_str[391]; } }
        public static string TagZLocation { get { return stat_str[392]; } }
        public static string TagForeground { get { return stat_str[393]; } }
        public static string TagBackground { get { return stat_str[394]; } }
        public static string TagSymbols { get { return stat_str[395]; } }
        public static string TagAccumulatedList { get { return stat_str[396]; } }
        public static string TagSortMode { get { return stat_str[397]; } }
        public static string TagNumber { get { return stat_str[398]; } }
        public static string TagReferenceLabel { get { return stat_str[399]; } }
        public static string TagDisplayBackRef { get { return stat_str[400]; } }
        public static string TagDisplayRefLocation { get { return stat_str[401]; } }
        public static string TagSortedColumn { get { return stat_str[402]; } }
        public static string TagSortOrder { get { return stat_str[403]; } }
        public static string TagDescending { get { return stat_str[404]; } }
        public static string TagPicName { get { return stat_str[405]; } }
        public static string TagPageHeader { get { return stat_str[406]; } }
        public static string TagLineSpace { get { return stat_str[407]; } }
        public static string TagCellSpace { get { return stat_str[408]; } }
        public static string TagRepeatHeader { get { return stat_str[409]; } }
        public static string TagFixedWidth { get { return stat_str[410]; } }
        public static string TagBasicLength { get { return stat_str[411]; } }
        public static string TagBasicUnitScale { get { return stat_str[412]; } }
        public static string TagM { get { return stat_str[413]; } }
        public static string TagMaintainAspect { get { return stat_str[414]; } }
        public static string TagManualAspect { get { return stat_str[415]; } }
        public static string TagManualAspectW2h { get { return stat_str[416]; } }
        public static string TagScalePercent { get { return stat_str[417]; } }
        public static string TagScalePixel { get { return stat_str[418]; } }
        public static string TagScaleMm { get { return stat_str[419]; } }
        public static string TagStrainLineCaps { get { return stat_str[420]; } }
        public static string TagStrainText { get { return stat_str[421]; } }
        public static string TagRoundLineEnds { get { return stat_str[422]; } }
        public static string TagOverrideTextSettings { get { return stat_str[423]; } }
        public static string TagOverrideLineSettings { get { return stat_str[424]; } }
        public static string TagShortConnectorPins { get { return stat_str[425]; } }
        public static string TagTransparentBg { get { return stat_str[426]; } }
        public static string TagPixelW { get { return stat_str[427]; } }
        public static string TagPixelH { get { return stat_str[428]; } }
        public static string TagMmW { get { return stat_str[429]; } }
        public static string TagMmH { get { return stat_str[430]; } }
        public static string TagResolution { get { return stat_str[431]; } }
        public static string TagExportFormats { get { return stat_str[432]; } }
        public static string TagExportConD { get { return stat_str[433]; } }
        public static string TagExportConE { get { return stat_str[434]; } }
        public static string TagExportConP { get { return stat_str[435]; } }
        public static string TagExportConH { get { return stat_str[436]; } }
        public static string TagExportConM { get { return stat_str[437]; } }
        public static string TagExportConEl { get { return stat_str[438]; } }
        public static string TagSmartTextPlacement { get { return stat_str[439]; } }
        public static string TagIntTarget { get { return stat_str[440]; } }
        public static string TagExtTarget { get { return stat_str[441]; } }
        public static string TagTarget { get { return stat_str[442]; } }
        public static string TagCompRef { get { return stat_str[443]; } }
        public static string TagReverseOrientation { get { return stat_str[444]; } }
        public static string TagStraightLine { get { return stat_str[445]; } }
        public static string TagDisplayDirection { get { return stat_str[446]; } }
        public static string TagLength { get { return stat_str[447]; } }
        public static string TagCrossSection { get { return stat_str[448]; } }
        public static string TagIsWiring { get { return stat_str[449]; } }
        public static string TagLayoutFlags { get { return stat_str[450]; } }
        public static string TagAccessories { get { return stat_str[451]; } }
        public static string TagDisplayCurrentPaths { get { return stat_str[452]; } }
        public static string TagRotational { get { return stat_str[453]; } }
        public static string TagFluidtools4 { get { return stat_str[454]; } }
        public static string TagFluidtools5 { get { return stat_str[455]; } }
        /// <summary>
        /// Like its neighbours, _f47ff_ returns a single fixed slot of stat_str, number 456, and is
        /// reached only under this name.
        /// </summary>
        public static string _f47ff_ { get { return stat_str[456]; } }
        public static string TagCustomPartNumbers { get { return stat_str[457]; } }
        public static string TagZallevia { get { return stat_str[458]; } }
        public static string TagCustom { get { return stat_str[459]; } }
        public static string TagIsHatchLine { get { return stat_str[460]; } }
        public static string TagHatching { get { return stat_str[461]; } }
        public static string TagHatchAngle { get { return stat_str[462]; } }
        public static string TagHatchColor { get { return stat_str[463]; } }
        public static string TagHatchSpacing { get { return stat_str[464]; } }
        public static string TagHatchStyle { get { return stat_str[465]; } }
        public static string TagHatchThickness { get { return stat_str[466]; } }
        public static string TagFilledPie { get { return stat_str[467]; } }
        public static string TagFluidtools6 { get { return stat_str[468]; } }
        public static string TagIsSymKit { get { return stat_str[469]; } }
        public static string TagValid { get { return stat_str[470]; } }
        public static string TagFluidtools7 { get { return stat_str[471]; } }
        public static string TagRefLinks { get { return stat_str[472]; } }
        public static string TagAutoDesignation { get { return stat_str[473]; } }
        public static string TagConnectorsPos { get { return stat_str[474]; } }
        public static string TagMargins { get { return stat_str[475]; } }
        public static string TagDrawingFrameData { get { return stat_str[476]; } }
        public static string TagUserAttribsOverrideCatalogData { get { return stat_str[477]; } }
        public static string TagIsDesignation { get { return stat_str[478]; } }
        public static string TagModelRef { get { return stat_str[479]; } }
        public static string TagShowContactNumber { get { return stat_str[480]; } }
        public static string TagStepwiseControl { get { return stat_str[481]; } }
        public static string TagConnectorPin { get { return stat_str[482]; } }
        public static string TagEmbedded { get { return stat_str[483]; } }
        public static string TagModel { get { return stat_str[484]; } }
        public static string TagVirtualMeter { get { return stat_str[485]; } }
        public static string TagVirtualMeterData { get { return stat_str[486]; } }
        public static string TagDisplayUnit { get { return stat_str[487]; } }
        public static string TagDisplayVar { get { return stat_str[488]; } }
        public static string TagInterval { get { return stat_str[489]; } }
        public static string TagGradientAngle { get { return stat_str[490]; } }
        public static string TagRotationalLabel { get { return stat_str[491]; } }
        public static string TagFillColor2 { get { return stat_str[492]; } }
        public static string TagRegionalDecimalSeparator { get { return stat_str[493]; } }
        public static string TagListDefinitions { get { return stat_str[494]; } }
        public static string TagListDefinition { get { return stat_str[495]; } }
        public static string TagListRef { get { return stat_str[496]; } }
        public static string TagFlexList { get { return stat_str[497]; } }
        public static string TagFontScale { get { return stat_str[498]; } }
        public static string TagOld { get { return stat_str[499]; } }
        public static string TagLineStretch { get { return stat_str[500]; } }
        public static string TagAnchorRef { get { return stat_str[501]; } }
        public static string TagSkipIO { get { return stat_str[502]; } }
        public static string TagStaticTableDefinitions { get { return stat_str[503]; } }
        public static string TagStaticTable { get { return stat_str[504]; } }
        public static string TagTableDefinition { get { return stat_str[505]; } }
        public static string TagDisplayReferenceArrow { get { return stat_str[506]; } }
        public static string TagSnapLeft { get { return stat_str[507]; } }
        public static string TagSnapTop { get { return stat_str[508]; } }
        public static string TagSnapRight { get { return stat_str[509]; } }
        public static string TagSnapBottom { get { return stat_str[510]; } }
        public static string TagArrow1r { get { return stat_str[511]; } }
        public static string TagArrow2r { get { return stat_str[512]; } }
        public static string TagArrow3r { get { return stat_str[513]; } }
        public static string TagAutoFlowDirection { get { return stat_str[514]; } }
        public static string TagReverseFlowDirection { get { return stat_str[515]; } }
        public static string TagFluidtools8 { get { return stat_str[516]; } }
        public static string TagAbsFontSize { get { return stat_str[517]; } }
        public static string TagGrafcetPauseOnActionFailed { get { return stat_str[518]; } }
        public static string TagGrafcetSoundOnActionFailed { get { return stat_str[519]; } }
        public static string TagHatching2 { get { return stat_str[520]; } }
        public static string TagHatch2Angle { get { return stat_str[521]; } }
        public static string TagHatch2Color { get { return stat_str[522]; } }
        public static string TagHatch2Spacing { get { return stat_str[523]; } }
        public static string TagHatch2Style { get { return stat_str[524]; } }
        public static string TagHatch2Thickness { get { return stat_str[525]; } }
        public static string TagHatchScaleInvariant { get { return stat_str[526]; } }
        public static string TagHatchRotationInvariant { get { return stat_str[527]; } }
        public static string TagFluidtools9 { get { return stat_str[528]; } }
        public static string TagOrigin { get { return stat_str[529]; } }
        public static string TagLineJumpStyle { get { return stat_str[530]; } }
        public static string TagInheritLineJumpStyle { get { return stat_str[531]; } }
        public static string TagCreationDate { get { return stat_str[532]; } }
        public static string TagExcludeGlobalObjects { get { return stat_str[533]; } }
        public static string TagDisplayLevel { get { return stat_str[534]; } }
        public static string TagSuppressAllInherited { get { return stat_str[535]; } }
        public static string TagPole { get { return stat_str[536]; } }
        public static string TagSingle { get { return stat_str[537]; } }
        public static string TagExportConEsp { get { return stat_str[538]; } }
        public static string TagPositionNumbers { get { return stat_str[539]; } }
        public static string TagAutoAttribDisplay { get { return stat_str[540]; } }
        public static string TagShow { get { return stat_str[541]; } }
        public static string TagRoundedRect { get { return stat_str[542]; } }
        public static string TagStadium { get { return stat_str[543]; } }
        public static string TagFluidtoolsProfile { get { return stat_str[544]; } }
        public static string TagRibbon { get { return stat_str[545]; } }
        public static string TagOptions { get { return stat_str[546]; } }
        public static string TagCompLib { get { return stat_str[547]; } }
        public static string TagContactConnection { get { return stat_str[548]; } }
        public static string TagTextAlignment { get { return stat_str[549]; } }
        public static string TagTextPosX { get { return stat_str[550]; } }
        public static string TagTextPosY { get { return stat_str[551]; } }
        public static string TagMultiLinkRefs { get { return stat_str[552]; } }
        public static string TagLineTokenDelimiter { get { return stat_str[553]; } }
        public static string TagSimulateSinglePages { get { return stat_str[554]; } }
        public static string TagTemplateVersion { get { return stat_str[555]; } }
        public static string TagConnectTo { get { return stat_str[556]; } }
        public static string TagCustomValue { get { return stat_str[557]; } }
        public static string TagCustomUnit { get { return stat_str[558]; } }
        public static string TagZalleviaLib { get { return stat_str[559]; } }
        public static string TagEnumerateLinesByComponents { get { return stat_str[560]; } }
        public static string TagOpcDdeSettings { get { return stat_str[561]; } }
        public static string TagIntegerOpcNodeIds { get { return stat_str[562]; } }
        public static string TagVerboseOpcNodeIds { get { return stat_str[563]; } }
        public static string TagImxRequirements { get { return stat_str[564]; } }
        public static string TagMechanical1d { get { return stat_str[565]; } }
        public static string TagInheritVerboseVariable { get { return stat_str[566]; } }
        public static string TagVerboseVariable { get { return stat_str[567]; } }
        public static string TagDigitalPortStartNum { get { return stat_str[568]; } }
        public static string TagEasyPortDigitalStartNum { get { return stat_str[569]; } }
        public static string TagEasyPortAnalogStartNum { get { return stat_str[570]; } }
        public static string TagNumberBeforeComponent { get { return stat_str[571]; } }
        public static string TagCircuitsTp { get { return stat_str[572]; } }
        public static string TagSrcText { get { return stat_str[573]; } }
        public static string TagMacroScaleX { get { return stat_str[574]; } }
        public static string TagMacroScaleY { get { return stat_str[575]; } }
        public static string TagSkipForLineDesignation { get { return stat_str[576]; } }
        public static string TagAutoRange { get { return stat_str[577]; } }
        public static string TagYMin { get { return stat_str[578]; } }
        public static string TagYMax { get { return stat_str[579]; } }
        /// <summary>
        /// _f487b_ is a private, instance-level alias returning the same string as
        /// TagClipboardData, slot 189, so it follows any change to that slot.
        /// </summary>
        private string _f487b_ { get { return TagClipboardData; } }
        
        /// <summary>
        /// default_line_width and compress_output are per-instance settings with the initial values
        /// shown here; use_binhex is public, so a caller can change it on an instance before
        /// reading or writing.
        /// </summary>
        private double default_line_width = 0.6;
        private bool compress_output = true;
        public bool use_binhex = true;

        /// <summary>
        /// The four id maps belong to each XMLInOut instance and start empty, so ids gathered while
        /// processing one file are not shared with other instances. attrib_id_mapping and
        /// comp_id_mapping resolve a long id to an attribute or a component, link_mapping goes the
        /// other way from a component to an array of ids, and circuit_mapping pairs one long with
        /// another.
        /// </summary>
        private Dictionary<long, FTComponent.ComponentAttribute> attrib_id_mapping = new Dictionary<long, FTComponent.ComponentAttribute>();
        private Dictionary<long, FTComponent> comp_id_mapping = new Dictionary<long, FTComponent>();
        private Dictionary<FTComponent, long[]> link_mapping = new Dictionary<FTComponent, long[]>();
        private Dictionary<long, long> circuit_mapping = new Dictionary<long, long>();
        /// <summary>
        /// _f488a_ is a public delegate field that starts out pointing at TryBuiltInPasswords, so
        /// an instance obtains a password by trying the built-in ones unless a caller assigns a
        /// different handler.
        /// </summary>
        public XMLInOut.AskForPasswordDelegate _f488a_ = new XMLInOut.AskForPasswordDelegate(TryBuiltInPasswords);
        /// <summary>
        /// Tests SharedResources._f33c0_ first and _f33c1_ second, and returns the first one
        /// CheckPassword accepts. It returns null when the file has no encryption header, when
        /// neither candidate is accepted, or when anything throws, so callers must treat null as
        /// meaning no usable password was found. IsEncryptedFile reopens the file on each test, so
        /// the header is read up to twice, and CheckPassword opens it again for each candidate.
        /// </summary>
        private static string TryBuiltInPasswords(XMLInOut xml, string file_name) {
            try {
                // Checking for the header before each password means an unencrypted file returns
                // null without any decryption attempt.
                if (xml.IsEncryptedFile(file_name) && xml.CheckPassword(file_name, SharedResources._f33c0_))
                    return SharedResources._f33c0_;
                else if (xml.IsEncryptedFile(file_name) && xml.CheckPassword(file_name, SharedResources._f33c1_))
                    return SharedResources._f33c1_;
            } catch { }
            return null;
        }

        private List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> layer_primitives = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();

        /// <summary>
        /// These two tag names, like the block of literals further down, are written directly here
        /// instead of being taken from stat_str, so the slot order of that table does not affect
        /// them.
        /// </summary>
        private static string TagEntireComponent = "entire-component";
        private static string TagSpecificFailure = "specific-failure";

        /// <summary>
        /// Returns the label upper-cased when the shared flag SharedResources._f33a1_ is set, and
        /// unchanged otherwise. ToUpper uses the current culture, so the result can differ between
        /// locales. A null label is returned as null when the flag is clear, but throws when the
        /// flag is set.
        /// </summary>
        private static string AdjustLabelCase(string label) {
            if (SharedResources._f33a1_) return label.ToUpper();
            return label;
        }

        private List<AttributeLabel> attributeLabels = new List<AttributeLabel>();
        private List<DesignationLabel> designationLabels = new List<DesignationLabel>();
        /// <summary>
        /// direction_offset maps eight compass abbreviations to two-element int arrays made of 0
        /// and plus or minus 15; for example "S" gives {0, 15} and "NW" gives {-15, -15}. Keys are
        /// case-sensitive, so "n" or any other string finds no entry. A lookup returns the stored
        /// array itself, so changing one of its elements changes it for every later lookup on this
        /// instance.
        /// </summary>
        private Dictionary<string, int[]> direction_offset = new Dictionary<string,int[]>() {
            { "N", new int[] { 0, -15 } },
            { "S", new int[] { 0, 15 } },
            { "W", new int[] { -15, -15 } },
            { "E", new int[] { 15, -15 } },
            { "NW", new int[] { -15, -15 } },
            { "SW", new int[] { -15, 15 } },
            { "NE", new int[] { 15, -15 } },
            { "SE", new int[] { 15, 15 } }
        };

        /// <summary>
        /// These tag names are used as written here and do not depend on stat_str; all are
        /// lower-case, with hyphens between words.
        /// </summary>
        private static string TagPassword = "password";
        private static string TagAllowIntactSimulation = "allow-intact-simulation";
        private static string TagFailureConfiguration = "failure-configuration";
        private static string TagSuppressLineAnimation = "suppress-line-animation";
        private static string TagTitle = "title";
        private static string TagComponentFailure = "component-failure";
        private static string TagFailureCase = "failure-case";
        private static string TagIntactCol = "intact-col";
        private static string TagDefectCol = "defect-col";
        private static string TagRepairMode = "repair-mode";
        private static string TagDisplayRepairedDuration = "display-repaired-duration";
        private static string TagDisplayFalseDiagDuration = "display-false-diag-duration";
        private static string TagFailureModels = "failure-models";

        /// <summary>
        /// Stores kb in _f132f_, substituting a fresh FTKB when kb is null, so the field holds an
        /// object once the constructor returns. It then fills the shared _f487c_ table on first
        /// use. An entry 0 equal to zero marks the table as unfilled, and because Random.Next(1024,
        /// 32768) never returns a value below 1024, the test fails for every later constructor. The
        /// check runs inside a lock on the table, so two instances built at the same time cannot
        /// both fill it.
        /// </summary>
        public XMLInOut(FTKB kb) {
            _f132f_ = kb;
            if (_f132f_ == null) _f132f_ = new FTKB();

            lock (_f487c_) {
                if (_f487c_[0] == 0) {
                    // The fixed seed gives the same sequence of 256 values on every run on a given
                    // runtime, instead of a time-based sequence that would differ from one process
                    // to the next.
                    Random rand = new Random(13);
                    for (int i = 0; i < 256; i++) {
                        _f487c_[i] = rand.Next(1024, 32768);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the reader's current node name equals TagFluidtools, or TagFluidtools
        /// followed by a number from 2 to max_file_version. For example, if max_file_version were
        /// 5, the accepted names would be the base tag and the base tag with 2, 3, 4 or 5 appended.
        /// input must already be positioned on the element. The == comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private bool IsFluidToolsRootElement() {
            for (int i = 2; i <= max_file_version; i++) {
                if (input.Name == TagFluidtools + i.ToString())
                    return true;
            }
            return input.Name == TagFluidtools;
        }

        /// <summary>
        /// Compares the next bytes of the stream with SharedResources._f33a4_. On a match the
        /// stream is left just after those bytes, ready for decryption. On a mismatch or a short
        /// read the position is restored, so the caller can reread from where it started. Any
        /// exception yields false.
        /// </summary>
        private static bool SkipEncryptionHeader(FileStream stream) {
            try {
                long currentPosition = stream.Position;
                byte[] headerBytes = SharedResources._f33a4_;
                byte[] buf = new byte[headerBytes.Length];
                // A read that returns fewer bytes than the header length, for instance on a file
                // shorter than the header, counts as no match without any comparison.
                bool ok = (stream.Read(buf, 0, headerBytes.Length) == headerBytes.Length);
                if (ok) {
                    for (int i = 0; i < headerBytes.Length; i++) {
                        if (headerBytes[i] != buf[i]) {
                            ok = false;
                            break;
                        }
                    }
                }
                // Rewinding matters for ReadFileBytes, OpenXmlReader and OpenInputFile, which go
                // on to test the same stream for gzip data when this returns false.
                if (!ok) stream.Position = currentPosition;
                return ok;
            } catch { }
            return false;
        }

        /// <summary>
        /// Parses xml_text into an XmlDocument, makes sure it starts with an XML declaration, then
        /// writes it to filename either as plain XML or gzip-compressed. It returns false on any
        /// exception, including text that is not well-formed XML, an empty string, or a file that
        /// cannot be created.
        /// </summary>
        public static bool SaveXmlText(string xml_text, string filename, bool compress) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml_text);
                // An XmlDeclaration node's Name is "xml", so a document that already has a
                // declaration skips this step. The test is a case-insensitive substring match on
                // the first node's name. The inserted declaration gives version 1.0 and UTF-8, and
                // omits the standalone attribute because null is passed for it.
                if (!doc.ChildNodes[0].Name.ToLower().Contains("xml")) {
                    XmlDeclaration xdec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.InsertBefore(xdec, doc.ChildNodes[0]);
                }
                // XmlDocument.Save with a path replaces any existing file of that name.
                if (!compress) doc.Save(filename);
                else {
                    // FileMode.Create truncates an existing file. The inner using disposes the
                    // GZipStream before the FileStream closes, and that disposal is what writes
                    // the final compressed block and the gzip trailer into the still-open file.
                    using (FileStream fs = new FileStream(filename, FileMode.Create,
                        FileAccess.Write)) {
                        using (GZipStream gs = new GZipStream(fs, CompressionMode.Compress)) {
                            doc.Save(gs);
                        }
                    }
                }
                return true;
            } catch { }
            return false;
        }

        /// <summary>
        /// Opens the file for reading while still letting other readers open it, and reports
        /// whether it begins with the encryption header. A missing or unreadable file gives false
        /// instead of an exception, so false does not tell "not encrypted" apart from "cannot
        /// open".
        /// </summary>
        public bool IsEncryptedFile(string file_name) {
            try {
                using (FileStream fs = new FileStream(file_name, FileMode.Open,
                    FileAccess.Read, FileShare.Read)) {
                    return SkipEncryptionHeader(fs);
                }
            } catch { }
            return false;
        }

        /// <summary>
        /// Accepts a password only if the file has the encryption header and decrypting the rest
        /// yields data starting with the gzip signature 31, 139 followed by compression method 8,
        /// which is deflate. The first three bytes of each decrypted chunk are tested, so a match
        /// in any chunk sets ok. Any exception is caught and returns false, even if ok was already
        /// set.
        /// </summary>
        public bool CheckPassword(string file_name, string password) {
            bool ok = false;
            try {
                using (FileStream fs = new FileStream(file_name, FileMode.Open, FileAccess.Read, FileShare.Read, 1000000)) {
                    if (SkipEncryptionHeader(fs)) {
                        using (XMLInOut.AesCryptoStream cstream = CreateDecryptStream(fs, password)) {
                            byte[] buffer = new byte[1000000];
                            // The loop drives the decryptor through the whole file in chunks of up
                            // to 1,000,000 bytes, so the cost grows with file size. A padding
                            // error from a wrong password normally appears only when the final
                            // block is processed, which is why reading to the end lets such a
                            // password fail.
                            while (cstream.cs.Read(buffer, 0, buffer.Length) > 0) {
                                if (buffer[0] == 31 && buffer[1] == 139 && buffer[2] == 8) {
                                    ok = true;
                                }
                            }
                            return ok;
                        }
                    }
                }
            } catch { }
            // A file without the encryption header also ends up here, so a password check never
            // succeeds on an unencrypted file.
            return false;
        }

        /// <summary>
        /// Builds a Rijndael cipher whose 32-byte key and 16-byte IV are both derived from the
        /// password by PasswordDeriveBytes over a fixed salt. The same password therefore always
        /// gives the same key and IV, which is what lets files written with it be read back.
        /// RijndaelManaged keeps its default block size, mode and padding, and its default 128-bit
        /// block matches the 16-byte IV.
        /// </summary>
        private static RijndaelManaged CreateCipher(string password) {
            RijndaelManaged rmCrypto = new RijndaelManaged();
            byte[] salt = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);
            // The key must be drawn before the IV. Successive GetBytes calls continue one derived
            // stream, so swapping these two lines would produce different values, and files saved
            // earlier would no longer decrypt.
            rmCrypto.Key = pdb.GetBytes(32);
            rmCrypto.IV = pdb.GetBytes(16);
            return rmCrypto;
        }

        /// <summary>
        /// Wraps inputStream in an XMLInOut.AesCryptoStream in read mode, with a decryptor from the
        /// password-derived cipher; callers read the plaintext from its cs member. inputStream
        /// should already be positioned after the encryption header, as SkipEncryptionHeader leaves
        /// it, otherwise the header bytes would be fed to the decryptor.
        /// </summary>
        private static XMLInOut.AesCryptoStream CreateDecryptStream(Stream inputStream, string key_password) {
            RijndaelManaged rmCrypto = CreateCipher(key_password);
            ICryptoTransform decryptor = rmCrypto.CreateDecryptor(rmCrypto.Key, rmCrypto.IV);
            return new XMLInOut.AesCryptoStream(inputStream, decryptor, CryptoStreamMode.Read, rmCrypto);
        }
        /// <summary>
        /// Write-mode counterpart of CreateDecryptStream. It uses the key and IV that the same
        /// password yields when reading, which is what lets CheckPassword and ReadFileBytes open
        /// data written through it.
        /// </summary>
        private static XMLInOut.AesCryptoStream CreateEncryptStream(Stream outputStream, string key_password) {
            RijndaelManaged rmCrypto = CreateCipher(key_password);
            ICryptoTransform encryptor = rmCrypto.CreateEncryptor(rmCrypto.Key, rmCrypto.IV);
            return new XMLInOut.AesCryptoStream(outputStream, encryptor, CryptoStreamMode.Write, rmCrypto);
        }

        /// <summary>
        /// Static entry point that returns a ready XmlReader for filename. It returns null when the
        /// file is missing, is encrypted with neither built-in password, is empty, is not gzip
        /// data, or fails in any other way. A temporary XMLInOut serves only as a holder for input
        /// and password; creating it also runs the constructor and its one-time table setup. Unlike
        /// OpenInputFile, this method never buffers the whole file and always streams from disk.
        /// </summary>
        public static XmlReader OpenXmlReader(string filename, bool close_input) {
            try {
                XMLInOut xml = new XMLInOut(null);
                xml.input = null;
                xml.password = null;
                if (filename != null && File.Exists(filename)) {
                    if (xml.IsEncryptedFile(filename)) {
                        // Each CheckPassword call first assigns its candidate to xml.password, so
                        // after these tests the field holds the password that was accepted. A file
                        // with no encryption header skips this block and keeps password null.
                        if (!xml.CheckPassword(filename, xml.password = SharedResources._f33c0_)) {
                            if (!xml.CheckPassword(filename, xml.password = SharedResources._f33c1_))
                                return null;
                        }
                    }
                    try {
                        // Only the first text line is read to decide between plain XML and
                        // compressed data. A file whose first line starts with <?xml, in any
                        // letter case, is opened directly as text. An empty file gives a null
                        // line, so StartsWith throws, the inner catch leaves input null, and the
                        // method returns null.
                        string header_string = string.Empty;
                        using (StreamReader sr = new StreamReader(filename)) {
                            header_string = sr.ReadLine();
                        }
                        if (header_string.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase)) {
                            // XmlReader.Create with a path opens its own file stream and closes it
                            // when the reader is disposed, so plain XML leaves no separate stream
                            // to manage.
                            xml.input = XmlReader.Create(filename);
                        }
                        else {
                            GZipStream gzip = null;
                            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                            // An encrypted file is decrypted and then decompressed; anything else
                            // must be raw gzip. When the header check fails, SkipEncryptionHeader
                            // has rewound fs, so IsGZipStream sees the file from its first byte.
                            if (!string.IsNullOrEmpty(xml.password) && SkipEncryptionHeader(fs)) {
                                gzip = new GZipStream(CreateDecryptStream(fs, xml.password).cs, CompressionMode.Decompress);
                            }
                            else {
                                if (!IsGZipStream(fs)) {
                                    fs.Close();
                                    return null;
                                }
                                gzip = new GZipStream(fs, CompressionMode.Decompress);
                            }
                            XmlReaderSettings xsettings = new XmlReaderSettings();
                            // With close_input true, disposing the returned reader also closes the
                            // gzip and file streams beneath it. With false, those streams stay
                            // open after the reader is disposed.
                            xsettings.CloseInput = close_input;
                            try {
                                // If the reader cannot be created, the file stream is closed here
                                // and xml.input stays null, so the method returns null.
                                xml.input = XmlReader.Create(gzip, xsettings);
                            } catch { fs.Close(); }
                        }
                    } catch { }
                }
                return xml.input;
            } catch { }
            return null;
        }
        /// <summary>
        /// Overload for callers that do not need to know whether the file was written with maximum
        /// gzip compression; the flag is read into a local and dropped.
        /// </summary>
        public static byte[] ReadFileBytes(string filename, string key_password) {
            bool ignore_this;
            return ReadFileBytes(filename, key_password, out ignore_this);
        }
        /// <summary>
        /// Returns the complete contents of filename as one array. For a plain XML file these are
        /// the raw bytes; for a gzip file they are the decompressed bytes, decrypted first when
        /// key_password is given and the file has the encryption header. It returns null on low
        /// memory, a missing file, a short read, data in neither format, or any exception.
        /// best_compression is set only on the unencrypted gzip path, from the gzip header, and
        /// stays false otherwise.
        /// </summary>
        public static byte[] ReadFileBytes(string filename, string key_password, out bool best_compression) {
            FileStream fs = null;
            best_compression = false;
            try {
                // Whole-file buffering is skipped when MachineInfo.GetTotalPhysicalMemory reports
                // less than 1e9, unless the name ends with img.db in any letter case. The
                // resulting null makes OpenInputFile fall back to streaming. A null filename
                // throws on ToLower here and is caught by the outer handler, so the result is
                // null.
                if (MachineInfo.GetTotalPhysicalMemory() < 1e9 &&
                    !filename.ToLower().EndsWith("img.db"))
                    return null;
                if (filename != null && File.Exists(filename)) {
                    string header_string = string.Empty;
                    using (StreamReader sr = new StreamReader(filename)) {
                        header_string = sr.ReadLine();
                    }
                    // The FileStream uses a 1,000,000-byte buffer and FileShare.Read, so other
                    // readers can open the file at the same time. It is opened only after the
                    // StreamReader above has closed, and the using block disposes it at the end.
                    using (fs = new FileStream(filename, FileMode.Open,
                        FileAccess.Read, FileShare.Read, 1000000)) {
                        if (fs != null && fs.CanRead) {
                            if (header_string.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase)) {
                                int bytes_read = 0;
                                // Plain XML is read with a single Read call into an array sized to
                                // the file. If fewer bytes come back than the file length, the
                                // method falls through to null instead of returning a partial
                                // array.
                                byte[] all = new byte[fs.Length];
                                try {
                                    bytes_read = fs.Read(all, 0, all.Length);
                                } catch { bytes_read = 0; }
                                if (bytes_read == all.Length) {
                                    return all;
                                }
                            }
                            else {
                                long total_bytes = 0;
                                List<byte[]> all_bytes = new List<byte[]>();
                                byte[] last_block = null;
                                int _last_bytes_read = 0;

                                XMLInOut.AesCryptoStream cstream = null;
                                GZipStream gzip = null;
                                MemoryStream ms = null;
                                try {
                                    int _bsize = 1000000;
                                    long bsize = fs.Length;
                                    // The decryption path is taken only with a non-empty password
                                    // and a matching header. Otherwise SkipEncryptionHeader has
                                    // rewound the stream; the first nine bytes are peeked and the
                                    // position is reset to 0, so GZipStream starts at the gzip
                                    // header.
                                    if (key_password != null && key_password.Length > 0 && SkipEncryptionHeader(fs)) {
                                        cstream = CreateDecryptStream(fs, key_password);
                                        gzip = new GZipStream(cstream.cs, CompressionMode.Decompress);
                                    }
                                    else {
                                        byte[] initial = new byte[9];
                                        fs.Read(initial, 0, 9);
                                        fs.Position = 0;

                                        // BitConverter reads the first two bytes in the machine's
                                        // byte order. On a little-endian machine the gzip
                                        // signature bytes 31 and 139 give 139 × 256 + 31 = 35615.
                                        // Byte 8 of a gzip header is the extra-flags field, where
                                        // the value 2 marks maximum compression.
                                        ushort check = BitConverter.ToUInt16(initial, 0);
                                        if (check == 35615) {
                                            if (initial[8] == 2)
                                                best_compression = true;
                                            gzip = new GZipStream(fs, CompressionMode.Decompress);
                                        }
                                    }
                                    // gzip stays null when neither path applies, for example for
                                    // an encrypted file read without a password. total_bytes then
                                    // stays 0 and the method returns null.
                                    if (gzip != null) {
                                        // Each block is sized to the larger of the compressed file
                                        // length and 1,000,000 bytes. For a 300,000-byte file
                                        // bsize is 1,000,000, and a 2,500,000-byte decompressed
                                        // stream might arrive as reads of 1,000,000, 1,000,000 and
                                        // 500,000 bytes. GZipStream may return fewer bytes per
                                        // call than requested, so the number of blocks is not
                                        // fixed.
                                        if (bsize < _bsize) bsize = _bsize;
                                        int bytes_read = 0;
                                        byte[] block;
                                        do {
                                            block = new byte[bsize];
                                            bytes_read = gzip.Read(block, 0, block.Length);
                                            if (bytes_read > 0) {
                                                // Trimming each block to bytes_read means every
                                                // stored block holds exactly the data read, so
                                                // total_bytes equals the sum of the block lengths.
                                                if (bytes_read < block.Length) Array.Resize(ref block, bytes_read);
                                                total_bytes += bytes_read;
                                                all_bytes.Add(block);
                                                _last_bytes_read = bytes_read;
                                                last_block = block;
                                            }
                                        } while (bytes_read > 0);
                                    }
                                }
                                catch {
                                    // A failure partway through, such as corrupt gzip data or a
                                    // decryption error, discards everything read so far, so a
                                    // partial file is never returned.
                                    total_bytes = 0;
                                }
                                if (ms != null) {
                                    ms.Close();
                                    ms.Dispose();
                                }
                                // The streams are closed outside the try, so they are released
                                // whether decompression succeeded or not. Closing gzip also closes
                                // the stream it reads from, and the using block closes fs again at
                                // the end.
                                if (gzip != null) {
                                    gzip.Close();
                                    gzip.Dispose();
                                }
                                if (cstream != null) {
                                    cstream.Close();
                                    cstream.Dispose();
                                }

                                // Blocks are copied back to back into one array of total_bytes.
                                // With the reads in the example above, the copies land at offsets
                                // 0, 1,000,000 and 2,000,000 for a 2,500,000-byte result. The
                                // final block is recognised by reference, not by content, and is
                                // copied with _last_bytes_read, which equals its trimmed length.
                                // If allocating the result throws for a very large total, the
                                // exception is caught and the method returns null.
                                if (total_bytes > 0) {
                                    try {
                                        byte[] result = new byte[total_bytes];
                                        int move = 0;
                                        foreach (byte[] bytes in all_bytes) {
                                            if (bytes != last_block) {
                                                Buffer.BlockCopy(bytes, 0, result, move, bytes.Length);
                                                move += bytes.Length;
                                            }
                                            else {
                                                Buffer.BlockCopy(bytes, 0, result, move, _last_bytes_read);
                                            }
                                        }
                                        return result;
                                    } catch { }
                                }
                            }
                        }
                    }
                }
            } catch { }
            return null;
        }

        /// <summary>
        /// Wraps any readable stream in an XmlReader stored in input, with CloseInput set so that
        /// disposing the reader also closes ms. input is not reset first, so if XmlReader.Create
        /// throws, the return value reflects whatever reader input held before. OpenInputFile
        /// clears input before calling, so there the result shows whether this call succeeded.
        /// </summary>
        public bool OpenInputFromData(Stream ms) {
            if (ms != null) {
                XmlReaderSettings xsettings = new XmlReaderSettings();
                xsettings.CloseInput = true;
                try {
                    if (ms != null) {
                        input = XmlReader.Create(ms, xsettings);
                    }
                } catch { }
                return input != null;
            }
            return false;
        }

        /// <summary>
        /// Behaves like the Stream overload; a MemoryStream argument selects this overload at
        /// compile time.
        /// </summary>
        public bool OpenInputFromData(MemoryStream ms) {
            if (ms != null) {
                XmlReaderSettings xsettings = new XmlReaderSettings();
                xsettings.CloseInput = true;
                try {
                    input = XmlReader.Create(ms, xsettings);
                } catch { }
                return input != null;
            }
            return false;
        }

        /// <summary>
        /// Arrays beginning with the gzip signature 31, 139 are decompressed while they are read;
        /// any other array is read as XML text. Arrays of two bytes or fewer are refused. The
        /// MemoryStream is read-only over the caller's array, so the bytes are neither copied nor
        /// changed. Data returned by ReadFileBytes is already decompressed, so when called from
        /// OpenInputFile this normally takes the second branch.
        /// </summary>
        public bool OpenInputFromData(byte[] all) {
            if (all != null && all.Length > 2) {
                MemoryStream ms;
                if (all[0] == 31 && all[1] == 139) {
                    ms = new MemoryStream(all, 0, all.Length, false);
                    GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress);
                    return OpenInputFromData(gzip);
                }
                else {
                    ms = new MemoryStream(all, 0, all.Length, false);
                    return OpenInputFromData(ms);
                }
            }
            return false;
        }

        /// <summary>
        /// Opens filename into input. It first buffers the whole file through ReadFileBytes, using
        /// the instance password and recording file_best_compression. If that yields nothing, it
        /// streams from the file with the same format checks as OpenXmlReader. It returns true only
        /// when a reader was created; a missing file, a binary file that fails IsGZipStream, or any
        /// exception gives false. Clearing input first keeps a reader left over from an earlier
        /// file from counting as success.
        /// </summary>
        private bool OpenInputFile(string filename) {
            input = null;
            if (filename != null && File.Exists(filename)) {
                try {
                    byte[] all = ReadFileBytes(filename, password, out file_best_compression);
                    if (all != null && OpenInputFromData(all)) {
                        return true;
                    }
                    // The streaming path covers the cases where ReadFileBytes returned null, such
                    // as the low-memory check, and reads the first line again to choose between
                    // plain XML and compressed data.
                    string header_string = string.Empty;
                    using (StreamReader sr = new StreamReader(filename)) {
                        header_string = sr.ReadLine();
                    }
                    if (header_string.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase)) {
                        input = XmlReader.Create(filename);
                    }
                    else {
                        GZipStream gzip = null;
                        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                        // password is the instance field, so it must be set before this call for
                        // an encrypted file to be decrypted. Without it, the encrypted bytes go to
                        // the IsGZipStream test instead.
                        if (password != null && password.Length > 0 && SkipEncryptionHeader(fs)) {
                            gzip = new GZipStream(CreateDecryptStream(fs, password).cs, CompressionMode.Decompress);
                        }
                        else {
                            if (!IsGZipStream(fs)) {
                                fs.Close();
                                return false;
                            }
                            gzip = new GZipStream(fs, CompressionMode.Decompress);
                        }
                        XmlReaderSettings xsettings = new XmlReaderSettings();
                        // CloseInput is always true here, so disposing input closes the gzip
                        // stream and the file beneath it.
                        xsettings.CloseInput = true;
                        try {
                            input = XmlReader.Create(gzip, xsettings);
                        } catch { fs.Close(); }
                    }
                }
                catch { }
                if (input != null) return true;
            }
            return false;
        }

        /// <summary>
        /// circuit_tasks holds tasks that each produce an FTCircuit, and task_nodes maps a task to
        /// an FTTreeNode. Task does not override equality, so a task_nodes lookup succeeds only
        /// with the same Task object that was added.
        /// </summary>
        private List<System.Threading.Tasks.Task<FTCircuit>> circuit_tasks = new List<System.Threading.Tasks.Task<FTCircuit>>();
        private Dictionary<System.Threading.Tasks.Task<FTCircuit>, FTTreeNode> task_nodes = new Dictionary<System.Threading.Tasks.Task<FTCircuit>, FTTreeNode>();

        /// <summary>
        /// Converts an alignment code to a short letter code: 7, 8 and 9 give TL, T and TR; 4 and 6
        /// give L and R; 1, 2 and 3 give BL, B and BR. Any other value, including 5 and 0, gives an
        /// empty string. StringToAlignment reverses these eight codes, but AlignmentToString(5)
        /// gives an empty string, which StringToAlignment turns into 0.
        /// </summary>
        public static string AlignmentToString(int alignment) {
            switch (alignment) {
                case 4:
                    return "L";
                case 6:
                    return "R";
                case 8:
                    return "T";
                case 2:
                    return "B";
                case 7:
                    return "TL";
                case 9:
                    return "TR";
                case 1:
                    return "BL";
                case 3:
                    return "BR";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reverses AlignmentToString for the eight letter codes. Matching is exact and
        /// case-sensitive, so "l" or "tl" gives 0, as do an empty string and null, which falls to
        /// the default case.
        /// </summary>
        private static int StringToAlignment(string alignment) {
            switch (alignment) {
                case "L":
                    return 4;
                case "R":
                    return 6;
                case "T":
                    return 8;
                case "B":
                    return 2;
                case "TL":
                    return 7;
                case "TR":
                    return 9;
                case "BL":
                    return 1;
                case "BR":
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
