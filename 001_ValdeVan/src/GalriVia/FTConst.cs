/*
 * Holds the shared text markers, placeholders, file-format values and lookup tables that project,
 * simulation and text files use, most of them tilde-prefixed tokens. Nearly all are public static
 * fields rather than const, so any code can reassign them at run time. Fields built from other
 * fields, such as OptimizedLibraryModelFile or ConcatString, get their value once, when the type
 * is initialized, and do not follow later changes. IsApplicationUri is the only method: it tests a
 * string against the literal "~DKIWeb" and the current UriPrefix.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
namespace GalriVia
{
    /// <summary>
    /// textual constants for project/simulation/text files
    /// </summary>
    public static partial class FTConst
    {
        /// <summary>
        /// Declared as float, so using it in double or decimal arithmetic converts it. As a const,
        /// its value is copied into every compiled caller.
        /// </summary>
        public const float Zero = 0;            // zero value


        //---------textual constants for project/simulation/text files

        public const double BinaryFileVersion = 1.016;       // binary file format version
        /// <summary>
        /// A mutable static, unlike the const topic ids below. QuickSearchTitle repeats this word
        /// in its own literal rather than being built from this field.
        /// </summary>
        public static string Zallevia = "Zallevia";
        /// <summary>
        /// Static initializers run in textual order, so this field must stay above the two file
        /// names built from it. With "aslib6" they become "aslib6.mo" and "aslib6.enc". Reassigning
        /// this field at run time leaves both file names unchanged.
        /// </summary>
        public static string OptimizedLibraryName = "aslib6";   // filename component of optimized library file
        public static string OptimizedLibraryModelFile = OptimizedLibraryName + ".mo";
        public static string OptimizedLibraryEncryptedFile = OptimizedLibraryName + ".enc";
        public static string UpdateDateKey = "update-date";  // library update check
        /// <summary>
        /// Appends an equals sign and an opening double quote to the key, giving update-date=" so
        /// that a quoted value can follow directly.
        /// </summary>
        public static string UpdateDateAttribute = UpdateDateKey + @"=""";

        /// <summary>
        /// The topic identifiers are const, so their text is compiled into each caller, and a
        /// change here reaches a caller only when that caller is rebuilt.
        /// </summary>
        public const string TopicWelcome = "welcome";
        public const string TopicInstallation = "fluidsim-installation";
        public const string TopicLicenseManager = "license-manager";
        public const string TopicTutorialPneumatics = "tutorial-pneu";
        public const string TopicTutorialHydraulics = "tutorial-hyd";
        public const string TopicTutorialElectrics = "tutorial-et";
        public const string TopicDidacticPneumatics = "dida-pneu";
        public const string TopicDidacticHydraulics = "dida-hyd";
        public const string TopicDidacticAutomationLs3 = "dida-auto-ls3";
        public const string TopicDidacticHydraulicsTransVideos = "dida-hyd-trans-videos";
        public const string TopicComponentLibraryPneumatics = "comp-lib-pneu";
        public const string TopicComponentLibraryHydraulics = "comp-lib-hyd";
        public const string TopicComponentLibraryElectrics = "comp-lib-et";
        public const string TopicComponentLibraryAll = "comp-lib-all";
        public const string TopicMeclab = "mdida-meclab";



        /// <summary>
        /// Is it a Zallevia application URI, i.e. an URI that starts with a Zallevia application ContentProtocol, e.g. ~DKIWeb, ?
        /// </summary>
        public static bool IsApplicationUri(string uri)
        {
            // The try only matters if UriPrefix has been set to null. StartsWith then throws and
            // the method falls through to false.
            try
            {
                // Both prefix tests are case-sensitive. "uri::x" and "~DKIWebCAD" (any of the
                // DKIWeb* markers below) return true, while "URI::x", the UriPrefixUpper form,
                // returns false. Null or empty input is rejected before StartsWith is called.
                return (string.IsNullOrEmpty(uri) == false && (uri.StartsWith("~DKIWeb") || uri.StartsWith(UriPrefix)));
            }
            catch { }

            // Reached for null or empty input, for a string with neither prefix, and when an
            // exception was caught.
            return false;
        }



        /// <summary>
        /// ConcatString is built from this character once, at type initialization, so reassigning
        /// ConcatChar later does not update it.
        /// </summary>
        public static char ConcatChar = '&';       // component concatenation character
        public static string ConcatString = ConcatChar.ToString();// component concatenation character

        // text in ~Param components
        // format: ~FTParam=parameter,unit,tag,optional_name

        public static string NameValueSeparator = "^#";            // name / value separator
        public static string ParamMarker = "~FTParam";      // marker text for parameter element
        public static string ParamUnit = "~FTPUnit";      // replace ParamUnit by unit, e.g. bar, rpm ...
        public static string ParamName = "~FTPName";      // replace ParamName by component optional_name in letter case state as provided in optional_name
        public static string ParamVariable = "~FTPVar";       // identifier for variable reference

        // text in ~User component
        public static string KeyNone = "~KeyNone";
        public static string KeyControl = "~KeyControl";
        public static string KeyShift = "~KeyShift";
        public static string Words = "~Words";

        public static string TextID = "~TextID";
        public static string PosNo = "~PosNo";

        // DKI attributes
        public static string DKISupplier = "~DKISupplier";  // DKI Supplier
        public static string Products = "~Products";  // DKI products
        public static string DKISymbolName = "~DKISymbolName";  // DKI part symbol name, e.g. distributor, cylinder...
        public static string DKIPartNumber = "~DKIPartNumber";  // DKI part number
        public static string DKICustomPartNumber = "~DKICustomPartNumber";  // DKI custom part number
        public static string DKIType = "~DKIType";  // DKI type
        public static string DKIProductName = "~DKIProductName";  // DKI product name
        public static string DKIRemark = "~DKIRemark";  // DKI remark
        public static string DKIDescription = "~DKIDescription";  // DKI description
        public static string LabelNumberOfWires = "~LabelNumberOfWires";  // e.g. number of wires of a cable
        public static string DKIPackagingUnit = "~DKIPackagingUnit";  // DKI packaging unit
        public static string DKIArticleDesignation = "~DKIArticleDesignation";  // DKI article designation
        public static string DKIOther = "~DKIOther";  // DKI additional details
        public static string DKIUnit = "~DKIUnit";  // DKI article unit
        public static string DKIIdentCode1 = "~DKIIdentCode1";  // DKI identification code 1
        public static string DKIIdentCode2 = "~DKIIdentCode2";  // DKI identification code 2
        public static string DKIxStroke = "~DKIxStroke";  // xnn_mm components e.g. DKIxstroke
        /// <summary>
        /// All DKIWeb* markers start with ~DKIWeb, so IsApplicationUri returns true for each of
        /// them and for any text that begins with one.
        /// </summary>
        public static string DKIWebDocuments = "~DKIWebDocuments";  // documents
        public static string DKIWebDataSheet = "~DKIWebDataSheet";  // datasheet
        public static string DKIWebAccessories = "~DKIWebAccessories";  // accessories
        public static string DKIWebCAD = "~DKIWebCAD";  // cad
        public static string DKIWebPartImagePhoto = "~DKIWebPartImagePhoto";  // part image - photo
        public static string DKIWebPartImageSymbol = "~DKIWebPartImageSymbol";  // part image - part symbol
        public static string DKIWebPartImageLineDraw = "~DKIWebPartImageLineDraw";  // part image - line drawing
        public static string DKIWebSpareParts = "~DKIWebSpareParts";  // spare parts

        /// <summary>
        /// IsApplicationUri matches this prefix case-sensitively and does not consult
        /// UriPrefixUpper.
        /// </summary>
        public static string UriPrefix = "uri::";
        public static string UriPrefixUpper = "URI::";
        public static string SvgAnimation = "$SVG_ANIMATION$";		// text block within a frame file to be replaced by animated component image references
        public static string Blockly = "$BLOCKLY$";		        // replaced by $BLOCKLY_WORKSPACE$ => added to top of circ file
        public static string BlocklyWorkspace = "$BLOCKLY_WORKSPACE$";	// placeholder in html for blockly_workspace.xml file name

        /// <summary>
        /// A sequence of square-bracketed segments, each wrapping a %..% placeholder.
        /// DesignationFormat and ProjectDesignationFormat start with this same string. Strings are
        /// immutable, so reassigning either one later leaves this default and the other field
        /// untouched, and assigning the default back restores the starting text.
        /// </summary>
        public static string DefaultDesignationFormat = "[=%IN%][+%LC%][-%CM%][:%CN%]";
        public static string DesignationFormat = DefaultDesignationFormat;
        public static string ProjectDesignationFormat = DefaultDesignationFormat;
        public static bool DesignationFlagA = false;
        public static bool DesignationFlagB = false;
        public static bool DesignationFlagC = false;
        public static bool DesignationFlagD = false;

        public static string ColumnHeaderFindTarget = "~ColumnHeaderFindTarget";
        public static string TitleLocation = "~TitleLocation";
        public static string TabConnectionLabels = "~TabConnectionLabels";
        public static string ColumnHeaderNumberOfItems = "~ColumnHeaderNumberOfItems";
        public static string ColumnHeaderLineSourceComponent = "~ColumnHeaderLineSourceComponent";
        public static string ColumnHeaderLineSourceConnector = "~ColumnHeaderLineSourceConnector";
        public static string ColumnHeaderLineTargetComponent = "~ColumnHeaderLineTargetComponent";
        public static string ColumnHeaderLineTargetConnector = "~ColumnHeaderLineTargetConnector";

        public static string TargetIDFrom = "~TargetIDFrom";
        public static string TargetIDTo = "~TargetIDTo";
        public static string ColumnHeaderItemPos = "~ColumnHeaderItemPos";
        public static string SupplierName = "SupplierName";

        public static string DKIListPriceUnitEUR = "~DKIListPriceUnitEUR";
        public static string DKICableType = "~DKICableType";
        public static string DKICableCrossSection = "~DKICableCrossSection";
        public static string DKICableLength = "~DKICableLength";
        public static string DKITubeCrossSection = "~DKITubeCrossSection";
        public static string DKITubeLength = "~DKITubeLength";
        public static string QuickSearchTitle = "Zallevia Quick Search";

        /// <summary>
        /// StateReady and StateReadyDefault start with the same text. Because they are separate
        /// mutable fields, StateReady can be reassigned while StateReadyDefault keeps the starting
        /// value.
        /// </summary>
        public static string StateChangeover = "changeover";
        public static string StateReady = "ready";
        public static string StateReadyDefault = "ready";

        public static bool PageDesignationFlag = false;
        /// <summary>
        /// Uses the same bracket and %..% placeholder style as the designation formats.
        /// PageDesignationFlag is held separately from this format string.
        /// </summary>
        public static string PageDesignationFormat = "[/%PN%][.%RW%][%CL%]";




        /// <summary>
        /// Each Dot* field repeats its neighbour's text with a leading period as its own literal,
        /// not built from the neighbour. Renaming a marker therefore means editing both fields.
        /// </summary>
        public static string ObjectID = "~ObjectID";
        public static string DotObjectID = ".~ObjectID";
        public static string _ObjectsToBePlaced = "~ObjectsToBePlaced";
        public static string VirtualObjects = "~VirtualObjects";
        public static string RefLocation = "~RefLocation";
        public static string DotRefLocation = ".~RefLocation";
        public static string RefDescription = "~RefDescription";
        public static string DotRefDescription = ".~RefDescription";
        public static string TerminalDesignation = "~TerminalDesignation";
        public static string DotTerminalDesignation = ".~TerminalDesignation";
        public static string TerminalStripDesignation = "~TerminalStripDesignation";
        public static string DotTerminalStripDesignation = ".~TerminalStripDesignation";
        public static string TerminalLevel = "~TerminalLevel";
        public static string DotTerminalLevel = ".~TerminalLevel";
        public static string CableBundleDesignation = "~CableBundleDesignation";
        public static string DotCableBundleDesignation = ".~CableBundleDesignation";
        public static string PotentialDesignation = "~PotentialDesignation";
        public static string DotPotentialDesignation = ".~PotentialDesignation";
        public static string PotentialTarget = "~PotentialTarget";
        public static string DotPotentialTarget = ".~PotentialTarget";


        /// <summary>
        /// These placeholders start with a single % and have no closing %, unlike the tokens in the
        /// designation formats. For example, %PageFileDate is a prefix of %PageFileDateTime, so a
        /// plain text replace of the shorter one would also hit the longer one unless the longer
        /// one is replaced first.
        /// </summary>
        public static string PlaceholderPageNumber = "%PageNumber";
        public static string PlaceholderPageDescription = "%PageDescription";
        public static string PlaceholderPageCircuit = "%PageCircuit";
        public static string PlaceholderPageLocation = "%PageLocation";
        public static string PlaceholderPageInstallation = "%PageInstallation";
        public static string PlaceholderPageFileDateTime = "%PageFileDateTime";
        public static string PlaceholderPageFileName = "%PageFileName";
        public static string PlaceholderPageFullFilePath = "%PageFullFilePath";
        public static string PlaceholderProjectFullFilePath = "%ProjectFullFilePath";
        public static string PlaceholderPageFileDate = "%PageFileDate";
        public static string PlaceholderPageFileTime = "%PageFileTime";
        public static string PlaceholderTotalPages = "%TotalPages";
        public static string PlaceholderParentDescription = "%ParentDescription";
        public static string PlaceholderProjectDescription = "%ProjectDescription";
        public static string PlaceholderUserName = "%UserName";




        /// <summary>
        /// Keys must be unique, because a duplicate key in this collection initializer throws
        /// during type initialization and makes every member of FTConst unusable. Lookups use the
        /// default case-sensitive comparer, so "amechl3a" does not find "AMECHL3a". Some values
        /// join two tilde tokens with " / " (for example APNEUEML), so a consumer that resolves
        /// tokens must expect more than one token in a value. The field is public and mutable, so
        /// entries can be added or replaced at run time.
        /// </summary>
        public static Dictionary<string, string> confLayerMapping = new Dictionary<string,string>()
        { 
            {"CT_S_0", "~CylinderTypeRodless"},
            {"CT_S_1", "~CylinderTypePistonRod"},
            {"CT_S_2", "~CylinderTypeThroughPistonRod"},
            {"CT_T_1", "~CylinderTypeTwinCylinder"},
            {"CT_T_2_1", "~CylinderTypeTwinCylinder / ~CylinderTypeThroughPistonRod"},
            {"CT_T_2_2", "~CylinderTypeTwinCylinderWithEndPlates"},
            {"PS_1", "~PistonTypeWithoutSensing"},
            {"PS_2", "~PistonTypeWithMagnetForSensing"},
            {"PS_3", "~PistonTypeWithMagneticForceTransmission"},
            {"PS_4", "~PistonTypeWithSlideWithoutSensing"},
            {"PS_5", "~PistonTypeWithSlideWithSensing"},
            {"PS_6", "~PistonTypeWithMagneticSlideWithSensing"},
            {"PRS_1", "~PistonRodTypeStandard"},
            {"PRS_2", "~PistonRodTypeHollow"},
            {"PRS_3", "~PistonRodTypeEndPositionLockingRetracted"},
            {"PRS_4", "~PistonRodTypeEndPositionLockingExtended"},
            {"PRS_5", "~PistonRodTypeClampingCartridge"},
            {"PRS_6", "~PistonRodTypeEndPositionLockingBothEnds"},
            {"PRS_7", "~PistonRodTypeGuideRail"},
            {"AMANL1", "~ValveActuationManualOverride"},
            {"AMANL2", "~ValveActuationManualOverrideWithDetent"},
            {"AMANL3", "~ValveActuationManualOverridePushbutton"},
            {"AMANL4", "~ValveActuationManualOverridePushbuttonWithDetent"},
            {"AMANL5", "~ValveActuationManualOverrideLever"},
            {"AMANL6", "~ValveActuationManualOverrideLeverWithDetent"},
            {"AMANL7", "~ValveActuationManualOverridePedal"},
            {"AMANL8", "~ValveActuationManualOverridePedalWithDetent"},
            {"AMANL9", "~ValveActuationManualOverridePedal"},
            {"AMANL10", "~ValveActuationManualOverridePedalWithDetent"},
            {"AMECHL1", "~ValveActuationMechanicallyByStem"},
            {"AMECHL2", "~ValveActuationMechanicallyByRollerPlunger"},
            {"AMECHL3", "~ValveActuationMechanicallyByRollerLever"},
            {"AMECHL3a", "~ValveActuationMechanicallyByRollerLeverExtended"},
            {"AMECHL3b", "~ValveActuationMechanicallyByRollerLeverRetracted"},
            {"AMECHL4", "~ValveActuationMechanicallyGeneral"},
            {"AMECHL5", "~ValveActuationMechanicallyByMagnet"},
            {"AMECHL6", "~ValveActuationPiezoresistive"},
            {"APNEUL", "~ValveActuationPneumatically"},
            {"AEML", "~ValveActuationElectrically"},
            {"APNEUEML", "~ValveActuationPneumatically / ~ValveActuationElectrically"},
            {"AHYDL", "~ValveActuationHydraulically"},
            {"AHYDEML", "~ValveActuationHydraulically / ~ValveActuationElectrically"}
        };
    }
}
