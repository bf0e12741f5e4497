/*
 * Bundles the per-instance settings and state of an XML input and output helper with a large table
 * of static text accessors. The public fields are bools, strings, a string array, a callback
 * delegate and a cancellation token, read and set directly with no accessor logic. The private
 * fields hold an XmlWriter, an XmlReader and an FTKB reference, and all three start as null. The
 * 399 static properties each return stat_str at one fixed index, 0 through 398 in declaration
 * order, so they need no instance and read one lookup table shared by every XMLInOut object.
 * Because each index is hard-coded, the position of an entry in stat_str is all that decides which
 * property returns it.
 */
using System.Xml;
using System.Windows.Forms;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using Task = System.Threading.Tasks.Task;
using TBN;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Both constants are internal, so only code in this assembly can name them, and const, so
        /// the compiler copies their literal text into each place that uses them. They belong to
        /// the type rather than to any XMLInOut object and cannot change at run time; an edit to a
        /// literal reaches a use site only when that code is recompiled.
        /// </summary>
        internal const string string_inherit_from_current_paths = "inherit-from-current-paths";
        internal const string FTClipBoardDataFormat = "EvviVanXML";
        /// <summary>
        /// This flag and the three after it start false. Being public fields, setting one from
        /// outside runs no code, so any reaction to a change has to come from code that reads them
        /// later.
        /// </summary>
        public bool claims_bitmaps = false;
        public bool saved_claims_bitmaps = false;
        public bool is_saved_claims_bitmap_checked = false;
        public bool changes_me = false;
        /// <summary>
        /// dest_folder is set to null explicitly, while closed_text and in_file_path get null
        /// implicitly as reference-type fields. All three start in the same state, so one null
        /// check covers the unset case for each.
        /// </summary>
        public string dest_folder = null;
        public string closed_text;
        public string in_file_path;
        /// <summary>
        /// include_data starts false; encrypt, declared without an initializer, also starts false
        /// as the bool default, and password starts null. The fields are independent: nothing in
        /// the type forces password to be set when encrypt is true.
        /// </summary>
        public bool include_data = false;
        public bool encrypt;
        public string password;
        public bool is_assurance = false;    // doing an assurance check
        public bool is_validation = false;   // doing a validation check
        /// <summary>
        /// is_positional and is_SO_ID start false like the two check flags above. All four are
        /// separate bools, so nothing in the type stops more than one from being true at the same
        /// time; any rule that they exclude each other has to be kept by the code that sets them.
        /// </summary>
        public bool is_positional = false;
        public bool is_SO_ID = false;

        /// <summary>
        /// Starts as null rather than an empty array, so code that reads it must tell an unset
        /// value apart from a set value with no messages, and must check for null before taking
        /// Length or indexing.
        /// </summary>
        public string[] sts_output_validation_mesgs = null;

        public bool ignore_validation_failures = false;

        /// <summary>
        /// A public delegate field rather than an event, so any holder of the object can replace or
        /// clear it as well as call it. It starts null, and calling a null delegate throws
        /// NullReferenceException, so every call site needs a null check or the ?.Invoke form.
        /// </summary>
        public ShowValidationMessagesDelegate ShowValidationMessages = null;
        /// <summary>
        /// These three flags start false, so an instance made without touching them has each of
        /// these options off; as with the other public fields, they are read and written directly
        /// with no validation.
        /// </summary>
        public bool write_mode = false;
        public bool only_write_missing_or_empty_PathforImage = false;
        public bool is_recovering = false;
        /// <summary>
        /// Left unassigned, this holds default(CancellationToken), which can never be cancelled, so
        /// IsCancellationRequested stays false and ThrowIfCancellationRequested never throws.
        /// Cancellation works only after a token from a CancellationTokenSource is stored here;
        /// since CancellationToken is a struct, assigning it copies the token, and the source it
        /// came from still controls the copy.
        /// </summary>
        public System.Threading.CancellationToken cancel;
        /// <summary>
        /// The writer and reader are private and start null, so each XMLInOut object holds at most
        /// one of each at a time and outside code cannot reach them directly. Any use before they
        /// are assigned throws on a null reference.
        /// </summary>
        private XmlWriter output = null;
        private XmlReader input = null;
        /// <summary>
        /// Holds an FTKB reference for this instance; it is private and starts null, like the
        /// writer and reader.
        /// </summary>
        private FTKB sn_ftkb = null;

        /// <summary>
        /// Each static property from here down returns stat_str at one fixed index, starting here
        /// at 0 and rising by one per property to 398. The getters evaluate stat_str on every call
        /// and cache nothing, so they reflect whatever the table holds at the moment of the read.
        /// Reading any of them throws if stat_str is null, and a property whose index lies past the
        /// table's end throws on read, so the table needs at least 399 entries for all of them to
        /// work.
        /// </summary>
        public static string str_TotalProjectSecs { get { return stat_str[0]; } }
        /// <summary>
        /// Being static, these properties are read through the class name, for example
        /// XMLInOut.str_PercentageOnRoad returns stat_str[1]; the instance fields above have no
        /// effect on their values.
        /// </summary>
        public static string str_PercentageOnRoad { get { return stat_str[1]; } }
        public static string str_TotalTime { get { return stat_str[2]; } }
        public static string str_Seconds { get { return stat_str[3]; } }
        public static string str_PercentageOffRoad { get { return stat_str[4]; } }
        public static string str_TypeOfQuestion { get { return stat_str[5]; } }
        public static string str_CorrectOrCompleted { get { return stat_str[6]; } }
        public static string str_UserResponse { get { return stat_str[7]; } }
        public static string str_Priority { get { return stat_str[8]; } }
        public static string str_MiscellaneousAnalytics { get { return stat_str[9]; } }
        public static string str_None { get { return stat_str[10]; } }
        public static string str_LeaveUnchanged { get { return stat_str[11]; } }
        public static string str_HidePublicly { get { return stat_str[12]; } }
        public static string str_UsePathOverride { get { return stat_str[13]; } }
        public static string str_ShowPubliclyAsNews { get { return stat_str[14]; } }
        public static string str_ShowPubliclyAsPrecisionNews { get { return stat_str[15]; } }
        public static string str_CheckForUpdate { get { return stat_str[16]; } }
        public static string str_OffRoad { get { return stat_str[17]; } }
        public static string str_OnRoad { get { return stat_str[18]; } }
        public static string str_Emergency { get { return stat_str[19]; } }
        public static string str_GPS { get { return stat_str[20]; } }
        public static string str_GPX { get { return stat_str[21]; } }
        public static string str_PublicFacility { get { return stat_str[22]; } }
        public static string str_AnyHospital { get { return stat_str[23]; } }
        public static string str_Location { get { return stat_str[24]; } }
        public static string str_Reason { get { return stat_str[25]; } }
        public static string str_Hospital { get { return stat_str[26]; } }
        public static string str_Preparation { get { return stat_str[27]; } }
        public static string str_Dependencies { get { return stat_str[28]; } }
        public static string str_ImageResource { get { return stat_str[29]; } }
        public static string str_LastLocation { get { return stat_str[30]; } }
        public static string str_NotOnRoad { get { return stat_str[31]; } }
        public static string str_PreFromNotOnRoad { get { return stat_str[32]; } }
        public static string str_FurnishNotOnRoad { get { return stat_str[33]; } }
        public static string str_CheckNotOnRoad { get { return stat_str[34]; } }
        public static string str_Important { get { return stat_str[35]; } }
        public static string str_AlsoOnRoad { get { return stat_str[36]; } }
        public static string str_NotOnRoadYet { get { return stat_str[37]; } }
        public static string str_QuestionsCount { get { return stat_str[38]; } }
        public static string str_CorrectUserResponse { get { return stat_str[39]; } }
        public static string str_Score { get { return stat_str[40]; } }
        public static string str_AnalyticsData { get { return stat_str[41]; } }
        public static string str_CorrectAnslerUserResponse { get { return stat_str[42]; } }
        public static string str_CorrectProtocolUserResponse { get { return stat_str[43]; } }
        public static string str_CorrectOutcomeUserResponse { get { return stat_str[44]; } }
        /// <summary>
        /// Properties sharing a name prefix are not grouped by index: str_CodesImageResource reads
        /// 45, while str_CodesCannedWordsLocation reads 144 and str_CodesReleaseNotes reads 151.
        /// Look up each property's own index rather than assuming that a prefix marks a contiguous
        /// range.
        /// </summary>
        public static string str_CodesImageResource { get { return stat_str[45]; } }
        public static string str_NotOnRoadEmergency { get { return stat_str[46]; } }
        public static string str_NotOnRoadYetEmergency { get { return stat_str[47]; } }
        public static string str_NotOnRoadCAN { get { return stat_str[48]; } }
        public static string str_NotOnRoadYetCAN { get { return stat_str[49]; } }
        public static string str_NotOnRoadPRE { get { return stat_str[50]; } }
        public static string str_NotOnRoadYetPRE { get { return stat_str[51]; } }
        public static string str_Contributed { get { return stat_str[52]; } }
        public static string str_CodesLocationProtocol { get { return stat_str[53]; } }
        public static string str_NotOnRoadPT { get { return stat_str[54]; } }
        /// <summary>
        /// Because every index is a literal, inserting a new entry into stat_str at index 55 would
        /// push the current entry 55 to 56. str_NotOnRoadPA, which reads 56, would then return the
        /// text str_NotOnRoadRA returned before, and str_NotOnRoadRA would return the new entry,
        /// unless every index from 55 upward were raised by one. Appending at the end of the table
        /// avoids renumbering.
        /// </summary>
        public static string str_NotOnRoadRA { get { return stat_str[55]; } }
        public static string str_NotOnRoadPA { get { return stat_str[56]; } }
        public static string str_CodesAssessmentProtocol { get { return stat_str[57]; } }
        public static string str_NotOnRoadOR { get { return stat_str[58]; } }
        public static string str_NotOnRoadRD { get { return stat_str[59]; } }
        public static string str_NotOnRoadYetRD { get { return stat_str[60]; } }
        public static string str_NotOnRoadAC { get { return stat_str[61]; } }
        public static string str_NotOnRoadOC { get { return stat_str[62]; } }
        public static string str_NotOnRoadStrokeSevere { get { return stat_str[63]; } }
        public static string str_NotOnRoadMechanicalCirculatoryAssist { get { return stat_str[64]; } }
        public static string str_NotOnRoadInotrope { get { return stat_str[65]; } }
        public static string str_NotOnRoadAdvancedHF { get { return stat_str[66]; } }
        public static string str_NotOnRoadCHFLowEF { get { return stat_str[67]; } }
        public static string str_NotOnRoadSyncope { get { return stat_str[68]; } }
        public static string str_CodesTarget { get { return stat_str[69]; } }
        public static string str_CodesLocation { get { return stat_str[70]; } }
        public static string str_CodesAssessmentOutcome { get { return stat_str[71]; } }
        public static string str_CodesPreparation { get { return stat_str[72]; } }
        public static string str_CodesAssessment { get { return stat_str[73]; } }
        public static string str_CodesMonitoringOutcome { get { return stat_str[74]; } }
        public static string str_ExactlyApplies { get { return stat_str[75]; } }
        public static string str_Applies { get { return stat_str[76]; } }
        public static string str_CodesOutcome { get { return stat_str[77]; } }
        public static string str_OffRoadFromCement { get { return stat_str[78]; } }
        public static string str_OffRoadAssessment { get { return stat_str[79]; } }
        /// <summary>
        /// str_EMS reads index 80, and str_EMS1 further down reads index 156. They are two distinct
        /// slots, so they return whatever text each slot holds, and changing one entry leaves the
        /// other property's result unchanged.
        /// </summary>
        public static string str_EMS { get { return stat_str[80]; } }
        public static string str_SafetyMessage { get { return stat_str[81]; } }
        public static string str_CodesReason { get { return stat_str[82]; } }
        public static string str_CodesReasonRelative { get { return stat_str[83]; } }
        public static string str_OffRoadAssurance { get { return stat_str[84]; } }
        public static string str_OffRoadStats { get { return stat_str[85]; } }
        public static string str_ReplacementsFromProperties { get { return stat_str[86]; } }
        public static string str_FluidMedical { get { return stat_str[87]; } }
        public static string str_PropertyReplacements { get { return stat_str[88]; } }
        public static string str_Facility { get { return stat_str[89]; } }
        public static string str_Override { get { return stat_str[90]; } }
        public static string str_Plugin { get { return stat_str[91]; } }
        public static string str_DefaultPath { get { return stat_str[92]; } }
        public static string str_Removed { get { return stat_str[93]; } }
        public static string str_EvviVanOptions { get { return stat_str[94]; } }
        public static string str_FontShift { get { return stat_str[95]; } }
        public static string str_SmallMap { get { return stat_str[96]; } }
        public static string str_Asynchronous { get { return stat_str[97]; } }
        public static string str_CacheResults { get { return stat_str[98]; } }
        public static string str_FollowFDAuthorization { get { return stat_str[99]; } }
        public static string str_AllowEditAssurance { get { return stat_str[100]; } }
        public static string str_HideHospitalList { get { return stat_str[101]; } }
        public static string str_SelectPoiForMap { get { return stat_str[102]; } }
        public static string str_Speed { get { return stat_str[103]; } }
        public static string str_TargetPriority { get { return stat_str[104]; } }
        public static string str_SkipPublicFacilities { get { return stat_str[105]; } }
        public static string str_DefaultSearchRadiusMeters { get { return stat_str[106]; } }
        public static string str_DoCaseVansGenerate { get { return stat_str[107]; } }
        public static string str_DoNotAnnotateAtLocationAndMap { get { return stat_str[108]; } }
        public static string str_DoNotAnnotateAtLocation { get { return stat_str[109]; } }
        public static string str_ConstellationKey { get { return stat_str[110]; } }
        public static string str_StartUpMode { get { return stat_str[111]; } }
        public static string str_Analytics { get { return stat_str[112]; } }
        public static string str_ShowText { get { return stat_str[113]; } }
        public static string str_ShowOptions { get { return stat_str[114]; } }
        public static string str_GenerateSnapshot { get { return stat_str[115]; } }
        public static string str_KeyStartCoords { get { return stat_str[116]; } }
        public static string str_SpecifiedLatitude { get { return stat_str[117]; } }
        public static string str_SpecifiedLongitude { get { return stat_str[118]; } }
        public static string str_BeepOnRoadOperation { get { return stat_str[119]; } }
        public static string str_AutomatedAssurances { get { return stat_str[120]; } }
        public static string str_ExpireMonths { get { return stat_str[121]; } }
        public static string str_CachedResources { get { return stat_str[122]; } }
        public static string str_CannedWords { get { return stat_str[123]; } }
        public static string str_CannedWordsSynonyms { get { return stat_str[124]; } }
        public static string str_ProductDataTable { get { return stat_str[125]; } }
        public static string str_NominalDataRows { get { return stat_str[126]; } }
        public static string str_Count { get { return stat_str[127]; } }
        public static string str_Hide { get { return stat_str[128]; } }
        public static string str_Title { get { return stat_str[129]; } }
        public static string str_ApiReference { get { return stat_str[130]; } }
        public static string str_ApiLink { get { return stat_str[131]; } }
        public static string str_CloseUpImagePath { get { return stat_str[132]; } }
        public static string str_LargeImagePath { get { return stat_str[133]; } }
        public static string str_FarAwayImagePath { get { return stat_str[134]; } }
        public static string str_CarrierInfoImagePath { get { return stat_str[135]; } }
        public static string str_MiscellaneousImagePath { get { return stat_str[136]; } }
        public static string str_DataTableFile { get { return stat_str[137]; } }
        public static string str_DataTableKey { get { return stat_str[138]; } }
        public static string str_DataTableXpath { get { return stat_str[139]; } }
        public static string str_ResourceBundle { get { return stat_str[140]; } }
        /// <summary>
        /// Each property's index equals its position in declaration order counted from zero:
        /// str_TotalProjectSecs is first at 0, so str_Version, the 142nd property, reads index 141,
        /// and str_Permission next to it reads 142.
        /// </summary>
        public static string str_Version { get { return stat_str[141]; } }
        public static string str_Permission { get { return stat_str[142]; } }
        public static string str_Created { get { return stat_str[143]; } }
        public static string str_CodesCannedWordsLocation { get { return stat_str[144]; } }
        public static string str_ContextUsage { get { return stat_str[145]; } }
        public static string str_QuestionnaireAssessment { get { return stat_str[146]; } }
        public static string str_CodesFluidical { get { return stat_str[147]; } }
        public static string str_CodesTargetFluidical { get { return stat_str[148]; } }
        public static string str_CodesOperations { get { return stat_str[149]; } }
        public static string str_CodesTargetOperations { get { return stat_str[150]; } }
        public static string str_CodesReleaseNotes { get { return stat_str[151]; } }
        public static string str_Format { get { return stat_str[152]; } }
        public static string str_Fluid { get { return stat_str[153]; } }
        public static string str_CodedFluid { get { return stat_str[154]; } }
        public static string str_DoNotUseAssignedTargetAsCaption { get { return stat_str[155]; } }
        public static string str_EMS1 { get { return stat_str[156]; } }
        public static string str_HSP { get { return stat_str[157]; } }
        public static string str_CES { get { return stat_str[158]; } }
        public static string str_FDAssurance { get { return stat_str[159]; } }
        public static string str_OR { get { return stat_str[160]; } }
        public static string str_Replacements { get { return stat_str[161]; } }
        public static string str_ItemType { get { return stat_str[162]; } }
        public static string str_FocusPlugIn { get { return stat_str[163]; } }
        public static string str_FrequentedPlugIns { get { return stat_str[164]; } }
        public static string str_HashKey { get { return stat_str[165]; } }
        public static string str_FluidDemo { get { return stat_str[166]; } }
        public static string str_PanelFullName { get { return stat_str[167]; } }
        public static string str_Ansler { get { return stat_str[168]; } }
        public static string str_Carriers { get { return stat_str[169]; } }
        public static string str_Site { get { return stat_str[170]; } }
        public static string str_LastModified { get { return stat_str[171]; } }
        public static string str_AllocatedTimeSpan { get { return stat_str[172]; } }
        public static string str_Since38Years { get { return stat_str[173]; } }
        public static string str_ThisFacility { get { return stat_str[174]; } }
        public static string str_HidePublicFacilitiesButton { get { return stat_str[175]; } }
        public static string str_HidePublicAmbulancesButton { get { return stat_str[176]; } }
        public static string str_HidePublicCaseVansButton { get { return stat_str[177]; } }
        public static string str_HideAllHospitalsButton { get { return stat_str[178]; } }
        public static string str_DisableLocationUpdating { get { return stat_str[179]; } }
        public static string str_HideContinuousButton { get { return stat_str[180]; } }
        public static string str_HideBlindButton { get { return stat_str[181]; } }
        public static string str_AutoStopLocationAfterSend { get { return stat_str[182]; } }
        public static string str_TransportOperation { get { return stat_str[183]; } }
        public static string str_PublicFacilityOperation { get { return stat_str[184]; } }
        public static string str_AmbulanceOperation { get { return stat_str[185]; } }
        public static string str_CaseVanOperation { get { return stat_str[186]; } }
        public static string str_OverviewMap { get { return stat_str[187]; } }
        public static string str_SetSmallMap { get { return stat_str[188]; } }
        public static string str_RemoveSmallMap { get { return stat_str[189]; } }
        public static string str_BitmapsInBaseDirOnly { get { return stat_str[190]; } }
        public static string str_NoInjunctions { get { return stat_str[191]; } }
        public static string str_Authorizations { get { return stat_str[192]; } }
        public static string str_HideApplicationRole { get { return stat_str[193]; } }
        public static string str_ForceApplicationRole { get { return stat_str[194]; } }
        public static string str_DoNotShareFacilityLocation { get { return stat_str[195]; } }
        public static string str_ShareFacilityLocation { get { return stat_str[196]; } }
        public static string str_ShareFacilityLocationWhileEnrouteToAmbulance { get { return stat_str[197]; } }
        /// <summary>
        /// The six HandleUpdatesButton properties use six consecutive indices, 198 through 203, in
        /// the order declared here. Swapping two of these entries in stat_str would swap the text
        /// the two properties return with no error, since these getters do no check that a slot's
        /// content fits its property name.
        /// </summary>
        public static string str_HandleUpdatesButtonHandleFromActiveFacility { get { return stat_str[198]; } }
        public static string str_HandleUpdatesButtonShowFromTranportVehicleResponders { get { return stat_str[199]; } }
        public static string str_HandleUpdatesButtonShowFromFacilitiesAsWell { get { return stat_str[200]; } }
        public static string str_HandleUpdatesButtonHideButtonAndHandledLocations { get { return stat_str[201]; } }
        public static string str_HandleUpdatesButtonHandleFromAllFacilitiesActive { get { return stat_str[202]; } }
        public static string str_HandleUpdatesButtonNoneActive { get { return stat_str[203]; } }
        public static string str_OperationalStatus { get { return stat_str[204]; } }
        public static string str_UsePerimeters { get { return stat_str[205]; } }
        public static string str_SendRouteTravelMetrics { get { return stat_str[206]; } }
        public static string str_UpdateOffRoadDynamicContexts { get { return stat_str[207]; } }
        public static string str_RouteToHospitalSecs { get { return stat_str[208]; } }
        public static string str_ProximateHospitalMeters { get { return stat_str[209]; } }
        public static string str_ProximateHospitalTotalSecs { get { return stat_str[210]; } }
        public static string str_FrequentTravelRouteSwitching { get { return stat_str[211]; } }
        public static string str_FluidBioSurveilance { get { return stat_str[212]; } }
        public static string str_UsePlaneOrSurfacePerimeters { get { return stat_str[213]; } }
        public static string str_DualCoordinates { get { return stat_str[214]; } }
        public static string str_UserPlaneOrSurfaceForCaseVans { get { return stat_str[215]; } }
        public static string str_OverviewMapCurrentSynthesizedAncestors { get { return stat_str[216]; } }
        public static string str_OverviewMapOriginalSpecifiedAncestors { get { return stat_str[217]; } }
        public static string str_DatedAncestors { get { return stat_str[218]; } }
        public static string str_ModList { get { return stat_str[219]; } }
        public static string str_ModListSynthesizedAncestors { get { return stat_str[220]; } }
        public static string str_NationalAmbulatoryUsageAutomatedSurveys { get { return stat_str[221]; } }
        public static string str_ShowingNationalUsageExpiredNoticeImage { get { return stat_str[222]; } }
        public static string str_ShowingNationalUsageNotificationImage { get { return stat_str[223]; } }
        public static string str_ShowingNarrowMiscNotificationImage { get { return stat_str[224]; } }
        public static string str_FluidClientDisposition { get { return stat_str[225]; } }
        public static string str_FluidRecipientLimitedDisposition { get { return stat_str[226]; } }
        public static string str_FluidicalExpireNow { get { return stat_str[227]; } }
        public static string str_UsingTemporalExpression { get { return stat_str[228]; } }
        public static string str_NoResponseNeeded { get { return stat_str[229]; } }
        public static string str_Rights { get { return stat_str[230]; } }
        public static string str_Read { get { return stat_str[231]; } }
        public static string str_Write { get { return stat_str[232]; } }
        public static string str_DoesNotRequireReview { get { return stat_str[233]; } }
        public static string str_RequiresReview { get { return stat_str[234]; } }
        public static string str_RequiresPublication { get { return stat_str[235]; } }
        public static string str_FluidGainAccess { get { return stat_str[236]; } }
        public static string str_ApplicationGrId { get { return stat_str[237]; } }
        public static string str_ApplicationName { get { return stat_str[238]; } }
        public static string str_ApplicationVersion { get { return stat_str[239]; } }
        public static string str_ApplicationInstance { get { return stat_str[240]; } }
        public static string str_OK { get { return stat_str[241]; } }
        public static string str_SendGrId { get { return stat_str[242]; } }
        public static string str_SendName { get { return stat_str[243]; } }
        public static string str_ReceiveGrId { get { return stat_str[244]; } }
        public static string str_ReceiveName { get { return stat_str[245]; } }
        public static string str_NotRestThanOutboundHeader { get { return stat_str[246]; } }
        public static string str_Header { get { return stat_str[247]; } }
        public static string str_OutboundHeader { get { return stat_str[248]; } }
        public static string str_ApplicationInstanceFluTPath { get { return stat_str[249]; } }
        public static string str_ApplicationInstanceInstancePath { get { return stat_str[250]; } }
        public static string str_Message { get { return stat_str[251]; } }
        public static string str_Msg_Type { get { return stat_str[252]; } }
        public static string str_Log_Types { get { return stat_str[253]; } }
        public static string str_Log_Type_Req { get { return stat_str[254]; } }
        public static string str_Log_Subjects { get { return stat_str[255]; } }
        public static string str_Log_Subject_Req { get { return stat_str[256]; } }
        public static string str_Web_Services { get { return stat_str[257]; } }
        public static string str_ApplicationGrIdName { get { return stat_str[258]; } }
        public static string str_FluidFileUnsetUpdatesNotRest { get { return stat_str[259]; } }
        public static string str_NotImplemented { get { return stat_str[260]; } }
        public static string str_MessagePath { get { return stat_str[261]; } }
        public static string str_ApplicationGrIdNameSpace { get { return stat_str[262]; } }
        public static string str_NameExtr { get { return stat_str[263]; } }
        public static string str_EncExtr { get { return stat_str[264]; } }
        public static string str_EncId { get { return stat_str[265]; } }
        public static string str_LogType { get { return stat_str[266]; } }
        public static string str_ApplicationInstancePublish { get { return stat_str[267]; } }
        public static string str_SyncOrderId { get { return stat_str[268]; } }
        public static string str_Processes { get { return stat_str[269]; } }
        public static string str_Process { get { return stat_str[270]; } }
        public static string str_SearchNeighborhood { get { return stat_str[271]; } }
        public static string str_HospitalsUpdatesOnly { get { return stat_str[272]; } }
        public static string str_ArrangeRelativeTransports { get { return stat_str[273]; } }
        public static string str_GroupByIndication { get { return stat_str[274]; } }
        public static string str_GroupByPriority { get { return stat_str[275]; } }
        public static string str_IncludePreferredDestination { get { return stat_str[276]; } }
        public static string str_PoisUpdatesOnly { get { return stat_str[277]; } }
        /// <summary>
        /// The three ApplicationInstance path properties are not adjacent:
        /// str_ApplicationInstanceFluTPath reads 249, str_ApplicationInstanceInstancePath reads
        /// 250, and this one reads 278.
        /// </summary>
        public static string str_ApplicationInstanceUserDataPath { get { return stat_str[278]; } }
        public static string str_FluidControlLocation { get { return stat_str[279]; } }
        public static string str_Offering { get { return stat_str[280]; } }
        public static string str_WSDL { get { return stat_str[281]; } }
        public static string str_Public { get { return stat_str[282]; } }
        public static string str_FluidControlTimeout { get { return stat_str[283]; } }
        public static string str_FocusOnApplicationInstance { get { return stat_str[284]; } }
        public static string str_IngressPassword { get { return stat_str[285]; } }
        public static string str_ApplicationRoleForcedToHidden { get { return stat_str[286]; } }
        public static string str_ApplicationRoleShown { get { return stat_str[287]; } }
        public static string str_SameAnselmAssigment { get { return stat_str[288]; } }
        public static string str_PrecedersExpireSecs { get { return stat_str[289]; } }
        public static string str_NotesPreferAssurance { get { return stat_str[290]; } }
        public static string str_ForcingCommunicationWhenAlone { get { return stat_str[291]; } }
        public static string str_AppendMapUpdateSkipProductAssignedTarget { get { return stat_str[292]; } }
        public static string str_EmergencyAssignedTarget { get { return stat_str[293]; } }
        public static string str_BioSurveilanceAssignedTarget { get { return stat_str[294]; } }
        /// <summary>
        /// str_CAN reads 295 and str_PT reads 296, separate from str_NotOnRoadCAN at 48 and
        /// str_NotOnRoadPT at 54; in the same way str_OR reads 160 while str_NotOnRoadOR reads 58.
        /// A shared suffix in the name does not mean a shared slot.
        /// </summary>
        public static string str_CAN { get { return stat_str[295]; } }
        public static string str_PT { get { return stat_str[296]; } }
        public static string str_Contexts { get { return stat_str[297]; } }
        public static string str_CurrentPriority { get { return stat_str[298]; } }
        public static string str_PriorPriority { get { return stat_str[299]; } }
        /// <summary>
        /// The five PER properties use the consecutive indices 300 to 304 while their name suffixes
        /// run 1, 3, 5, 7 and 9, so the suffix is not an index: str_PER_5 reads stat_str[302], not
        /// stat_str[5].
        /// </summary>
        public static string str_PER_1 { get { return stat_str[300]; } }
        public static string str_PER_3 { get { return stat_str[301]; } }
        public static string str_PER_5 { get { return stat_str[302]; } }
        public static string str_PER_7 { get { return stat_str[303]; } }
        public static string str_PER_9 { get { return stat_str[304]; } }
        public static string str_Mission { get { return stat_str[305]; } }
        public static string str_Patient { get { return stat_str[306]; } }
        public static string str_Presentation { get { return stat_str[307]; } }
        public static string str_Indication { get { return stat_str[308]; } }
        public static string str_ApiAuthenticationMethod { get { return stat_str[309]; } }
        public static string str_ChAuth { get { return stat_str[310]; } }
        public static string str_ChAPIKey { get { return stat_str[311]; } }
        public static string str_ChAppToken { get { return stat_str[312]; } }
        public static string str_MiscellaneousHidden { get { return stat_str[313]; } }
        public static string str_Lattitude { get { return stat_str[314]; } }
        public static string str_Longitude { get { return stat_str[315]; } }
        public static string str_SpeedUnknown { get { return stat_str[316]; } }
        public static string str_BearingUnknown { get { return stat_str[317]; } }
        public static string str_AltitudeUnknown { get { return stat_str[318]; } }
        public static string str_Accuracy { get { return stat_str[319]; } }
        /// <summary>
        /// str_Latitude reads index 320, while str_Lattitude, spelled with a double t, reads index
        /// 314. They are separate slots, and str_Longitude, at 315, sits next to str_Lattitude, not
        /// next to this one.
        /// </summary>
        public static string str_Latitude { get { return stat_str[320]; } }
        public static string str_Bearing { get { return stat_str[321]; } }
        public static string str_Altitude { get { return stat_str[322]; } }
        public static string str_LocationTime { get { return stat_str[323]; } }
        public static string str_ApproxInternetDistSiChange { get { return stat_str[324]; } }
        public static string str_Treatment { get { return stat_str[325]; } }
        /// <summary>
        /// str_Hospitals reads index 326, and the singular str_Hospital reads index 26; the two are
        /// 300 slots apart in the table.
        /// </summary>
        public static string str_Hospitals { get { return stat_str[326]; } }
        public static string str_ResultCandidates { get { return stat_str[327]; } }
        public static string str_ThisCaseDistance { get { return stat_str[328]; } }
        public static string str_Impalpable { get { return stat_str[329]; } }
        public static string str_BetterChoiceExists { get { return stat_str[330]; } }
        public static string str_DataSelection { get { return stat_str[331]; } }
        public static string str_ApplicationInstanceGrId { get { return stat_str[332]; } }
        public static string str_FluidClient { get { return stat_str[333]; } }
        public static string str_TargetTime { get { return stat_str[334]; } }
        public static string str_LastSent { get { return stat_str[335]; } }
        public static string str_NotLast { get { return stat_str[336]; } }
        public static string str_Request { get { return stat_str[337]; } }
        /// <summary>
        /// str_LOG_TYPE_REQ reads index 338, distinct from str_Log_Type_Req at 254. The two names
        /// differ only in letter case, and C# treats them as different identifiers, so choosing the
        /// wrong one at a call site still compiles yet returns the other slot's text.
        /// </summary>
        public static string str_LOG_TYPE_REQ { get { return stat_str[338]; } }
        public static string str_Inbound { get { return stat_str[339]; } }
        public static string str_SpecifiedDateTimeToFirst { get { return stat_str[340]; } }
        public static string str_SpecifiedDateTimeToLast { get { return stat_str[341]; } }
        public static string str_SpecifiedDateToFirst { get { return stat_str[342]; } }
        public static string str_SpecifiedDateToLast { get { return stat_str[343]; } }
        public static string str_Match { get { return stat_str[344]; } }
        public static string str_NominalID { get { return stat_str[345]; } }
        public static string str_SpecifiedMilliSecs { get { return stat_str[346]; } }
        public static string str_SpecifiedSecs { get { return stat_str[347]; } }
        public static string str_SpecifiedContext { get { return stat_str[348]; } }
        public static string str_FluidBufferedLoggingRequest { get { return stat_str[349]; } }
        /// <summary>
        /// str_LOCATION reads index 350 and str_Location reads index 24; as with the other names
        /// that differ only in case, both compile and each returns its own slot.
        /// </summary>
        public static string str_LOCATION { get { return stat_str[350]; } }
        public static string str_FluidLocationGeometrySpecifiedChange { get { return stat_str[351]; } }
        public static string str_FluWebLoginRequest { get { return stat_str[352]; } }
        public static string str_FluWebLoginResult { get { return stat_str[353]; } }
        public static string str_FluidNetMesgAckWebRequest { get { return stat_str[354]; } }
        public static string str_FluidNetMesgAckWebResponse { get { return stat_str[355]; } }
        public static string str_RemedyCall { get { return stat_str[356]; } }
        public static string str_Authorizing { get { return stat_str[357]; } }
        public static string str_NetAtDegreesTreatmentId { get { return stat_str[358]; } }
        public static string str_ProductId { get { return stat_str[359]; } }
        public static string str_UnitId { get { return stat_str[360]; } }
        public static string str_OriginationId { get { return stat_str[361]; } }
        public static string str_DestinationId { get { return stat_str[362]; } }
        public static string str_FacOperStatusData { get { return stat_str[363]; } }
        public static string str_FluidWeb_OperationalStatusKeys { get { return stat_str[364]; } }
        public static string str_FluidWeb_OperationalStatusKey { get { return stat_str[365]; } }
        public static string str_FluidWeb_ForceOutOfService { get { return stat_str[366]; } }
        public static string str_FluidWeb_FacilityOperationalStatus { get { return stat_str[367]; } }
        public static string str_FluidWeb_KeepOperationalStatus { get { return stat_str[368]; } }
        public static string str_FluExpireUtcTime { get { return stat_str[369]; } }
        public static string str_OrigLastModUtcTime { get { return stat_str[370]; } }
        public static string str_FluLastModUtcTime { get { return stat_str[371]; } }
        public static string str_Scope { get { return stat_str[372]; } }
        public static string str_NVPair { get { return stat_str[373]; } }
        public static string str_HospitalsForcedUptoTo { get { return stat_str[374]; } }
        public static string str_MsgKeys { get { return stat_str[375]; } }
        public static string str_singleMsgKey { get { return stat_str[376]; } }
        public static string str_DoNotApproximate { get { return stat_str[377]; } }
        public static string str_istClosingFluControlTimeout { get { return stat_str[378]; } }
        public static string str_Instance { get { return stat_str[379]; } }
        public static string str_Assurances { get { return stat_str[380]; } }
        public static string str_ChassurL_match { get { return stat_str[381]; } }
        public static string str_ChassurR_match { get { return stat_str[382]; } }
        /// <summary>
        /// str_Mes_type reads 383 and str_Mes_subject reads 384, apart from str_Msg_Type at 252 and
        /// str_Log_Subjects at 255.
        /// </summary>
        public static string str_Mes_type { get { return stat_str[383]; } }
        public static string str_Mes_subject { get { return stat_str[384]; } }
        public static string str_ParseFail { get { return stat_str[385]; } }
        public static string str_FluWebInRequest { get { return stat_str[386]; } }
        public static string str_ApplicationGrIdNameForIng { get { return stat_str[387]; } }
        public static string str_FluidNetQueueRequest { get { return stat_str[388]; } }
        public static string str_AAALaunched { get { return stat_str[389]; } }
        public static string str_Prim { get { return stat_str[390]; } }
        public static string str_Act { get { return stat_str[391]; } }
        public static string str_Bio { get { return stat_str[392]; } }
        /// <summary>
        /// str_Bio at 392 and str_BIO at 393 are adjacent slots whose names differ only in case; an
        /// entry inserted between them in stat_str would shift str_BIO and every property after it.
        /// </summary>
        public static string str_BIO { get { return stat_str[393]; } }
        public static string str_Undecodable { get { return stat_str[394]; } }
        public static string str_Problems { get { return stat_str[395]; } }
        public static string str_Assigned_Fluid_Target { get { return stat_str[396]; } }
        public static string str_NotAssignedFluidTarget { get { return stat_str[397]; } }
        /// <summary>
        /// str_Reserved reads index 398, the highest one used, so stat_str must hold at least 399
        /// entries for every property here to read without throwing. A new property appended after
        /// it would read 399 and needs the table grown to 400 entries.
        /// </summary>
        public static string str_Reserved { get { return stat_str[398]; } }
    }
}
