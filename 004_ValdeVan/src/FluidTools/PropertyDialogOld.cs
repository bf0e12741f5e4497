/*
 * Holds the dialog's shared state: the options that the page XML binds to, the value ranges and
 * presets read by the custom cells, the counters and catalogue lists filled while sampling, and
 * the two-way string maps between enum values and option strings. The constructor fills these
 * fields, the pages edit the options, and ButtonOK_Click reads them back. The helper methods fill
 * combo ranges, merge attribute display states, classify terminators and sort the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;

namespace FluidTools
{
    public partial class PropertyDialog
    {
        /// <summary>
        /// prj is set by the constructor from the parent frame and may be null. Project-wide
        /// lookups elsewhere check it first.
        /// </summary>
        public FTProject prj;
        private FTObject[] objs;
        private GalriVia.AdoDb.LanguageDef[] dki_lngs;
        private bool error = false;
        private bool update = false;
        private bool update_terminator = false;
        private bool update_dist = false;
        private bool update_bridge = false;

        /// <summary>
        /// These controls are public fields assigned outside the code shown here. ButtonOK_Click
        /// applies tricon_ctrl, designation_ctrl and terminator_ctrl only when they are non-null.
        /// </summary>
        public CompCtrls._c59_ tricon_ctrl;
        public DsgnCtrl.DetailedDesignationControl designation_ctrl;
        public SymCtrl.SymbolComboBox terminator_ctrl;
        public CheckedListBox option_list;
        internal List<PropertyDialogController.AttributeListItem> display_attrib_list;
        /// <summary>
        /// These are the preset values for the identification cell, assigned only when the sampled
        /// values are uniform. DesignatingSystemDefined tells whether DesignatingSystemValue holds
        /// such a value.
        /// </summary>
        public FTComponent.DesignatingSystem DesignatingSystemValue;
        public bool DesignatingSystemDefined;
        public string FreeArea_x;
        public string FreeArea_y;
        public string DesignationTag_X;
        public string DesignationTag_Y;
        public string DesignationTag_Z;
        /// <summary>
        /// The counters are filled during sampling and decide which groups and pages appear.
        /// numberOfOtherConnectors above 0 suppresses the terminator page.
        /// </summary>
        public int numberOfSelectedComponents;
        public int numberOfTopLevelComponents;
        public int numberOfTriConnectors;
        public int numberOfElectricTriConnectors;
        public int numberOfTriConnectorsMarked;
        public int numberOfDimensions;
        public int numberOfLines;
        public int numberOfTubeLines;
        public int numberOfCableLines;
        public int numberOfConnectors;
        public int numberOfOtherConnectors;
        /// <summary>
        /// The template terminators are created on first use from the circuit's basic unit.
        /// GetTerminatorType compares real terminators against them.
        /// </summary>
        private Dictionary<FTConnector.FittingType, FTComponent> pneu_terms;
        private FTComponent term2a;
        private Dictionary<FTConnector.FittingType, FTComponent> hyd_terms;
        public Dictionary<FTConnector.FittingType, FTComponent> CommonTerms;
        /// <summary>
        /// Catalogue selections for terminators, tubes, cables and tri-connectors stay null until
        /// chosen. Each is written to objects only when it is non-null.
        /// </summary>
        public GalriVia.XMLInOut.DkiDbStruct TerminatorDki;
        public GalriVia.XMLInOut.DkiDbStruct TubeDki;
        public GalriVia.XMLInOut.DkiDbStruct CableDki;
        public GalriVia.XMLInOut.DkiDbStruct TriconnectorDki;

        public void UpdateControls()
        {
            options_control.UpdateOptionsView();
        }

        public MainFrame ParentFrame { get; }
        public GalriVia.FTCircuit circ { get; }

        /// <summary>
        /// An indeterminate option maps to -1, a ticked one to 1 and an unticked one to 0. This is
        /// the tri-state that AssignTerminalToStrip takes for its display settings.
        /// </summary>
        private static int CheckState2Int(BooleanOption opt)
        {
            if (opt.Indeterminate) return -1;
            if (opt.Value) return 1; else return 0;
        }

        /// <summary>
        /// The terminator type is found by label comparison. The pneumatic templates are tried
        /// first, then the extra term2a template as _e1cf_, then the hydraulic templates. NA is
        /// returned when nothing matches, when c_term is null, or when comparison throws. The
        /// templates exist only if a connector of that kind was sampled.
        /// </summary>
        public FTConnector.FittingType GetTerminatorType(FTComponent c_term)
        {
            try
            {
                if (c_term != null)
                {
                    if (pneu_terms != null)
                    {
                        foreach (FTConnector.FittingType type in pneu_terms.Keys)
                        {
                            if (FTCompare.LabelEqual(pneu_terms[type], c_term))
                            {
                                return type;
                            }
                        }
                        if (FTCompare.LabelEqual(term2a, c_term))
                        {
                            return FTConnector.FittingType._e1cf_;
                        }
                    }
                    if (hyd_terms != null)
                    {
                        foreach (FTConnector.FittingType type in hyd_terms.Keys)
                        {
                            if (FTCompare.LabelEqual(hyd_terms[type], c_term))
                            {
                                return type;
                            }
                        }
                    }
                }
            }
            catch { }
            return FTConnector.FittingType.NA;
        }

        /// <summary>
        /// Fills the layer combo with entries for layers 1 to 255. Each range value is the number
        /// as text, and each name is the number plus the layer's description. Any failure is
        /// swallowed, which leaves a partial list.
        /// </summary>
        private void PopulateLayerList()
        {
            try
            {
                LayerNames.Clear();
                LabelLayer.ValueRange = new List<string>();
                LabelLayer.ValueNames = new List<string>();
                for (int i = 1; i < 256; ++i)
                {
                    // A missing layer slot is filled with a new DrawingLayer, so building the list
                    // also modifies circ.DrawingLayers.
                    if (circ.DrawingLayers.Layers[i] == null) circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
                    string descr = (circ.DrawingLayers.Layers[i].description != null) ? circ.DrawingLayers.Layers[i].description : "";
                    LayerNames.Add(i, i.ToString() + " " + descr);
                    LabelLayer.ValueRange.Add(i.ToString());
                    LabelLayer.ValueNames.Add(i.ToString() + " " + descr);
                }
            }
            catch { }
        }
        public void UpdateTitleTerminalStrip()
        {
            // The strip list is rebuilt from the designations known to the project and circuit.
            // When none exist, a single "" entry keeps the combo's range non-empty so its row
            // still renders.
            TerminalStripNames.Clear();
            TitleTerminalStrip.ValueRange = new List<string>();
            TitleTerminalStrip.ValueNames = new List<string>();
            List<string> terminal_strip_designations = new List<string>();
            FTCircuit.GetTerminalStripDesignations(prj, circ, "", -1, terminal_strip_designations);
            if (terminal_strip_designations.Count > 0)
            {
                foreach (string desig in terminal_strip_designations)
                {
                    TerminalStripNames.Add(desig);
                    TitleTerminalStrip.ValueRange.Add(desig);
                    TitleTerminalStrip.ValueNames.Add(desig);
                }
            }
            else
            {
                TerminalStripNames.Add("");
                TitleTerminalStrip.ValueRange.Add("");
                TitleTerminalStrip.ValueNames.Add("");
            }
        }
        /// <summary>
        /// Merges one object's attributes into a tri-state map. The first sighting stores 1 for a
        /// visible value label and 0 otherwise, and a later differing state turns the entry into
        /// -1. For example, shown then hidden gives -1, while two hidden give 0.
        /// </summary>
        private static void AddAttributesToQueried(List<FTComponent.ComponentAttribute> all_attribs, Dictionary<string, int> AllAttribs)
        {
            try
            {
                if (all_attribs != null && all_attribs.Count > 0)
                {
                    foreach (FTComponent.ComponentAttribute attrib in all_attribs)
                    {
                        // Unnamed attributes, the cable bundle designation and names starting with
                        // the name-value separator are excluded from the display list.
                        if (!string.IsNullOrEmpty(attrib.name) && attrib.name != FTConst.CableBundleDesignation &&
                            !attrib.name.StartsWith(FTConst.NameValueSeparator))
                        {
                            int checked_state = 0;
                            FTComponent valueObj = attrib._f3970_;
                            if (valueObj != null && valueObj.GraphProps.visible)
                            {
                                checked_state = 1;
                            }
                            // The attribute id is the key when present, otherwise the name. Two
                            // objects therefore merge when they share an id even if their names
                            // differ.
                            String name = (!string.IsNullOrEmpty(attrib.id)) ? attrib.id : attrib.name;
                            if (!AllAttribs.ContainsKey(name))
                            {
                                AllAttribs[name] = checked_state;
                            }
                            else
                            {
                                if (AllAttribs[name] != checked_state)
                                {
                                    AllAttribs[name] = -1;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public List<FTCircuit> changed_parents = new List<FTCircuit>(); // parents with changed objects

        private Int64 selected_id = -1;

        /// <summary>
        /// LabelLayer has no ranges until PopulateLayerList assigns them in the constructor.
        /// </summary>
        public StringOption LabelLayer = new StringOption("LabelLayer");

        /// <summary>
        /// Option values are the strings from AdjH2String, and the captions are translation keys.
        /// ButtonOK_Click applies a value only if String2AdjH contains it.
        /// </summary>
        public StringOption HorizontalAlignment { get; set; } = new StringOption("HorizontalAlignment", AdjH2String[FTComponent.ComponentGraphics.TextAlignHor.Left])
        {
            ValueRange = new List<string>() { AdjH2String[FTComponent.ComponentGraphics.TextAlignHor.Left], AdjH2String[FTComponent.ComponentGraphics.TextAlignHor.Center], AdjH2String[FTComponent.ComponentGraphics.TextAlignHor.Right] },
            ValueNames = new List<string>() { "~LeftAlignment", "~CenterAlignmentHorizontal", "~RightAlignment" }
        };
        public StringOption VerticalAlignment { get; set; } = new StringOption("VerticalAlignment", AdjV2String[FTComponent.ComponentGraphics.TextAlignVer.Top])
        {
            ValueRange = new List<string>() { AdjV2String[FTComponent.ComponentGraphics.TextAlignVer.Top], AdjV2String[FTComponent.ComponentGraphics.TextAlignVer.Center], AdjV2String[FTComponent.ComponentGraphics.TextAlignVer.Bottom] },
            ValueNames = new List<string>() { "~TopAlignment", "~CenterAlignmentVertical", "~BottomAlignment" }
        };
        public ColorOption TextColor = new ColorOption("TextColor", Color.Black);
        public ColorOption TextBackgroundColor = new ColorOption("TextBackgroundColor", Color.Transparent);
        public BooleanOption OptionTextBackground { get; } = new BooleanOption("LabelBackgroundColor", false);
        public ColorOption ObjectColor = new ColorOption("ObjectColor", Color.Black);
        public ColorOption BackgroundColor = new ColorOption("BackgroundColor", Color.Black);
        public StringOption TextFrameStyle { get; } = new StringOption("LabelGridStyle");
        public BooleanOption OptionFrameText { get; } = new BooleanOption("OptionFrameText", false);
        public BooleanOption OptionFixedTextWidth = new BooleanOption("OptionFixedTextWidth", false);
        public BooleanOption DoOverrideColor = new BooleanOption("DoOverrideColor", false);
        public BooleanOption OptionTransformObjectsIndividually = new BooleanOption("OptionTransformObjectsIndividually", false);
        /// <summary>
        /// Both scale options share one default of 1. Their idents contain a space and end in " x"
        /// and " y", and those idents also serve as translation keys with a "~" prefix.
        /// </summary>
        public DoubleOption ScaleX = new DoubleOption("LabelScaleFactor x", 1, -100, 100, 5);
        public DoubleOption ScaleY = new DoubleOption("LabelScaleFactor y", 1, -100, 100, 5);
        public DoubleOption Rotation = new DoubleOption("LabelRotation", 0, -360, 360, 5);
        public DoubleOption ArcStartingAngle = new DoubleOption("ArcStartingAngle", 0, 0, 360, 5);
        public DoubleOption ArcEndingAngle = new DoubleOption("ArcEndingAngle", 0, 0, 360, 5);
        public LookupOption<LineEndCap> LabelLineStartCap { get; set; } = new LookupOption<LineEndCap>("LabelLineStartCap", LineEndCap.CAP_NO_VALUE);
        public LookupOption<LineEndCap> LabelLineEndCap { get; set; } = new LookupOption<LineEndCap>("LabelLineEndCap", LineEndCap.CAP_NO_VALUE);
        public LookupOption<LineStyle> LabelLineStyle { get; set; } = new LookupOption<LineStyle>("LabelLineStyle", LineStyle.STY_NO_VALUE);
        public DoubleOption LabelLineWidth = new DoubleOption("LabelLineWidth", 0.6);
        /// <summary>
        /// The default is Background. ButtonOK_Click applies the value only to components that were
        /// Undefined or Foreground.
        /// </summary>
        public StringOption ZLocation { get; set; } = new StringOption("ZLocation", ZLocation2String[FTComponent.ComponentGraphics.ZLocation.Background])
        {
            ValueRange = new List<string>() { ZLocation2String[FTComponent.ComponentGraphics.ZLocation.Background], ZLocation2String[FTComponent.ComponentGraphics.ZLocation.Foreground] },
            ValueNames = new List<string>() { "~OptionImageLocationBackground", "~OptionImageLocationForeground" }
        };
        public BooleanOption FillAreaWithColor = new BooleanOption("FillAreaWithColor", false);
        public StringOption TitleTerminalStrip { get; } = new StringOption("TitleTerminalStrip");
        public BooleanOption DisplayTermStripDesignation = new BooleanOption("DisplayTermStripDesignation", false);
        public BooleanOption DisplayTermDesignation = new BooleanOption("DisplayTermDesignation", false);
        public BooleanOption DisplayTermLevel = new BooleanOption("DisplayTermLevel", false);
        public BooleanOption OptionShowDirectionArrow = new BooleanOption("OptionShowDirectionArrow", false);
        /// <summary>
        /// The terminal level range 1 to 4 matches the levels the constructor records, and levels
        /// outside it are not presented.
        /// </summary>
        public StringOption TerminalLevel { get; set; } = new StringOption("LabelLevel", "1")
        {
            ValueRange = new List<string>() { "1", "2", "3", "4" },
            ValueNames = new List<string>() { "1", "2", "3", "4" }
        };
        /// <summary>
        /// The value strings "TL", "BR" and "Reverse" are the ones ButtonOK_Click compares against.
        /// The captions are empty for the first two, and "Reverse" gets a translated text with "#"
        /// replaced by "&lt;--&gt;".
        /// </summary>
        public StringOption LabelDirection { get; set; } = new StringOption("LabelDirection", "Top Left")
        {
            ValueRange = new List<string>() { "TL", "BR", "Reverse" },
            ValueNames = new List<string>() { "", "", SharedResources.TransProg("~ButtonReverseInternalExternal").Replace("#", "<-->") }
        };
        public StringOption ObjectID = new StringOption("ObjectID");
        /// <summary>
        /// The list and ID options default to true, so a fresh option, before any preset, reads as
        /// displayed.
        /// </summary>
        public BooleanOption OptionDisplayObjectID = new BooleanOption("OptionDisplayObjectID", true);
        public BooleanOption OptionDoDisplayInPartsLists = new BooleanOption("OptionDoDisplayInPartsLists", true);
        public BooleanOption OptionDoDisplayInTubeLists = new BooleanOption("OptionDoDisplayInTubeLists", true);
        public BooleanOption OptionDoDisplayInWiringLists = new BooleanOption("OptionDoDisplayInWiringLists", true);
        public BooleanOption OptionEnumerateLinesByConnectedComponents = new BooleanOption("OptionEnumerateLinesByConnectedComponents", false);
        public BooleanOption OptionReverseCableDirection = new BooleanOption("ButtonReverseCableDirection", false);
        public BooleanOption OptionDisplayTermObjectID = new BooleanOption("OptionDisplayTermObjectID", true);
        public BooleanOption OptionDoDisplayTermInPartsLists = new BooleanOption("OptionDoDisplayTermInPartsLists", true);
        public BooleanOption OptionSkipFittingsForLineDesignation = new BooleanOption("OptionSkipFittingsForLineDesignation", false);
        public StringOption LabelLanguage { get; } = new StringOption("LabelLanguage");
        public BooleanOption OptionInheritFromCircuit { get; } = new BooleanOption("OptionInheritFromCircuit", true);
        public LookupOption<FTConnector.FittingType> ConnectionTerminator { get; set; } = new LookupOption<FTConnector.FittingType>("ConnectionTerminator", FTConnector.FittingType.NA);
        public LookupOption<FillModeValue> TitleFillMode = new LookupOption<FillModeValue>("TitleFillMode", FillModeValue.False);
        public BooleanOption TitleHatching = new BooleanOption("TitleHatching", false);
        public GalriVia.Options.HatchingCtrlOption HatchingCtrl = new GalriVia.Options.HatchingCtrlOption("HatchingCtrl");
        public BooleanOption OptionScaleAndRotateHatching = new BooleanOption("OptionScaleAndRotateHatching", true);
        public BrineVio.Option_Cell_Grid TriconCell = new BrineVio.Option_Cell_Grid("TriconCell");
        public FTComponent.ComponentGraphics.TriConStyle TriConStyle = FTComponent.ComponentGraphics.TriConStyle.Undefined;
        public BrineVio.Option_Cell_Grid DisplayAttribsCell = new BrineVio.Option_Cell_Grid("DisplayAttribsCell");
        /// <summary>
        /// These tri-state maps are filled by AddAttributesToQueried, where -1 means mixed, and are
        /// read by the display-attributes cell.
        /// </summary>
        public Dictionary<string, int> AllUserAttribs = new Dictionary<string, int>();
        public Dictionary<string, int> AllDKIAttribs = new Dictionary<string, int>();
        public BrineVio.Option_Cell_Grid DetailedIDCell = new BrineVio.Option_Cell_Grid("DetailedIDCell");
        /// <summary>
        /// -1 marks a mixed or unsampled value for the identification cell. Uniform values
        /// overwrite it with 1 or 0 when the page is built.
        /// </summary>
        public int FreeArea_c = -1;
        public int DesignationA_c = -1;
        public int AutoTag_X_c = -1;
        public int AutoTag_Y_c = -1;
        public int AutoTag_Z_c = -1;
        public BrineVio.Option_Cell_Grid TerminatorCell = new BrineVio.Option_Cell_Grid("TerminatorCell");
        /// <summary>
        /// Auto dimensioning defaults to true, and ButtonOK_Click reads its Value without checking
        /// Indeterminate.
        /// </summary>
        public BooleanOption OptionAutoDimensioning = new BooleanOption("OptionAutoDimensioning", true);
        public BooleanOption OptionShowDimensionUnit = new BooleanOption("OptionShowDimensionUnit", true);
        public StringOption OptionDimensionLengthUnit = new StringOption("OptionDimensionLengthUnit");
        public StringOption OptionDimensionAngularUnit = new StringOption("OptionDimensionAngularUnit");
        public IntegerOption LabelNumberOfDecimals = new IntegerOption("LabelNumberOfDecimals", 3);
        public DoubleOption LabelDimensionFactor = new DoubleOption("LabelDimensionFactor", 1, -1e+08, 1e+08, 3);
        public StringOption TubeLength = new StringOption("DKITubeLength");
        public StringOption TubeCrossSection = new StringOption("DKITubeCrossSection");
        public StringOption CableLength = new StringOption("DKICableLength");
        public StringOption CableCrossSection = new StringOption("DKICableCrossSection");
        public StringOption CableType = new StringOption("DKICableType");
        public BooleanOption OptionStraightConnectionLine = new BooleanOption("OptionStraightConnectionLine", false);
        public BooleanOption OptionLineIsBridge = new BooleanOption("OptionLineIsBridge", false);
        /// <summary>
        /// Bridge types map to "s" and "w" through BridgeType2String. ButtonOK_Click maps them back
        /// with String2BridgeType, where "w" sets the level to 0.
        /// </summary>
        public StringOption ElectricBridgeType { get; set; } = new StringOption("LabelElectricBridge", BridgeType2String[FTLine.LineLevel._f3538_.Wire])
        {
            ValueRange = new List<string>() { BridgeType2String[FTLine.LineLevel._f3538_._e163_], BridgeType2String[FTLine.LineLevel._f3538_.Wire] },
            ValueNames = new List<string>() { "~OptionElectricalLinkPlug", "~OptionElectricalLinkCable" }
        };
        public StringOption BridgeLevel { get; set; } = new StringOption("LabelLevel", "1")
        {
            ValueRange = new List<string>() { "1", "2", "3", "4" },
            ValueNames = new List<string>() { "1", "2", "3", "4" }
        };
        /// <summary>
        /// The part-number sets come in pairs for tubes, cables and tri-connectors, filled during
        /// sampling. terminator_part_nrs has no "used" counterpart.
        /// </summary>
        public HashSet<string> terminator_part_nrs = new HashSet<string>();
        public HashSet<string> tube_part_nrs = new HashSet<string>();
        public HashSet<string> cable_part_nrs = new HashSet<string>();
        public HashSet<string> tricon_part_nrs = new HashSet<string>();
        public HashSet<string> tricon_part_nrs_used = new HashSet<string>();
        public HashSet<string> tube_part_nrs_used = new HashSet<string>();
        public HashSet<string> cable_part_nrs_used = new HashSet<string>();
        public HashSet<string> tube_length_values = new HashSet<string>();
        public HashSet<string> tube_cross_section_values = new HashSet<string>();
        public HashSet<string> cable_length_values = new HashSet<string>();
        public HashSet<string> cable_cross_section_values = new HashSet<string>();
        public HashSet<string> cable_type_values = new HashSet<string>();
        private Dictionary<int, string> LayerNames = new Dictionary<int, string>();
        private List<string> TerminalStripNames = new List<string>();

        /// <summary>
        /// The en-US number format makes the dot the decimal separator whatever the user's culture.
        /// This is why the code replaces commas with dots before parsing with nfi.
        /// </summary>
        public static NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Each lookup table and its reverse must list the same pairs. Presets use the
        /// enum-to-string side and ButtonOK_Click the string-to-enum side, so a missing entry
        /// breaks the round trip.
        /// </summary>
        private static Dictionary<FTComponent.ComponentGraphics.TextAlignHor, string> AdjH2String = new Dictionary<FTComponent.ComponentGraphics.TextAlignHor, string>()
        {
            { FTComponent.ComponentGraphics.TextAlignHor.Left, "left" },
            { FTComponent.ComponentGraphics.TextAlignHor.Center, "center" },
            { FTComponent.ComponentGraphics.TextAlignHor.Right, "right" }
        };
        private static Dictionary<string, FTComponent.ComponentGraphics.TextAlignHor> String2AdjH = new Dictionary<string, FTComponent.ComponentGraphics.TextAlignHor>()
        {
            { "left", FTComponent.ComponentGraphics.TextAlignHor.Left },
            { "center", FTComponent.ComponentGraphics.TextAlignHor.Center },
            { "right", FTComponent.ComponentGraphics.TextAlignHor.Right }
        };
        private static Dictionary<FTComponent.ComponentGraphics.TextAlignVer, string> AdjV2String = new Dictionary<FTComponent.ComponentGraphics.TextAlignVer, string>()
        {
            { FTComponent.ComponentGraphics.TextAlignVer.Top, "top" },
            { FTComponent.ComponentGraphics.TextAlignVer.Center, "center" },
            { FTComponent.ComponentGraphics.TextAlignVer.Bottom, "bottom" }
        };
        private static Dictionary<string, FTComponent.ComponentGraphics.TextAlignVer> String2AdjV = new Dictionary<string, FTComponent.ComponentGraphics.TextAlignVer>()
        {
            { "top", FTComponent.ComponentGraphics.TextAlignVer.Top },
            { "center", FTComponent.ComponentGraphics.TextAlignVer.Center },
            { "bottom", FTComponent.ComponentGraphics.TextAlignVer.Bottom }
        };
        /// <summary>
        /// Only Foreground and Background have strings, and Undefined has no entry in either
        /// direction.
        /// </summary>
        private static Dictionary<FTComponent.ComponentGraphics.ZLocation, string> ZLocation2String = new Dictionary<FTComponent.ComponentGraphics.ZLocation, string>()
        {
            { FTComponent.ComponentGraphics.ZLocation.Foreground, "fg" },
            { FTComponent.ComponentGraphics.ZLocation.Background, "bg" }
        };
        private static Dictionary<string, FTComponent.ComponentGraphics.ZLocation> String2ZLocation = new Dictionary<string, FTComponent.ComponentGraphics.ZLocation>()
        {
            { "fg", FTComponent.ComponentGraphics.ZLocation.Foreground },
            { "bg", FTComponent.ComponentGraphics.ZLocation.Background }
        };
        private static Dictionary<FTLine.LineLevel._f3538_, string> BridgeType2String = new Dictionary<FTLine.LineLevel._f3538_, string>()
        {
            { FTLine.LineLevel._f3538_._e163_, "s" },
            { FTLine.LineLevel._f3538_.Wire, "w" }
        };
        private static Dictionary<string, FTLine.LineLevel._f3538_> String2BridgeType = new Dictionary<string, FTLine.LineLevel._f3538_>()
        {
            { "s", FTLine.LineLevel._f3538_._e163_ },
            { "w", FTLine.LineLevel._f3538_.Wire }
        };

        /// <summary>
        /// Orders objects into rows by position. Components use their origin, connectors their
        /// centre and lines the point from _f354a_(0). Other objects, and any failure, count as
        /// position 0,0 or as equal.
        /// </summary>
        private class PositionComparer : IComparer<FTObject>
        {
            public int Compare(FTObject a, FTObject b)
            {
                try
                {
                    double ax = 0.0d;
                    double ay = 0.0d;
                    double bx = 0.0d;
                    double by = 0.0d;
                    FTComponent comp_a = a as FTComponent;
                    if (comp_a != null)
                    {
                        ax = comp_a.GraphProps.origin.X;
                        ay = comp_a.GraphProps.origin.Y;
                    }
                    else
                    {
                        FTConnector con_a = a as FTConnector;
                        if (con_a != null)
                        {
                            ax = con_a.Center.X;
                            ay = con_a.Center.Y;
                        }
                        else
                        {
                            FTLine line_a = a as FTLine;
                            if (line_a != null)
                            {
                                ax = line_a._f354a_(0).X;
                                ay = line_a._f354a_(0).Y;
                            }
                        }
                    }
                    FTComponent comp_b = b as FTComponent;
                    if (comp_b != null)
                    {
                        bx = comp_b.GraphProps.origin.X;
                        by = comp_b.GraphProps.origin.Y;
                    }
                    else
                    {
                        FTConnector con_b = b as FTConnector;
                        if (con_b != null)
                        {
                            bx = con_b.Center.X;
                            by = con_b.Center.Y;
                        }
                        else
                        {
                            FTLine line_b = b as FTLine;
                            if (line_b != null)
                            {
                                bx = line_b._f354a_(0).X;
                                by = line_b._f354a_(0).Y;
                            }
                        }
                    }
                    // Objects whose Y values differ by less than 5 share a row and are ordered by
                    // X. For example, a at (10, 100) and b at (30, 103) give (int)(10 - 30) = -20,
                    // so a comes first. The int cast truncates, so differences below 1 compare as
                    // equal.
                    if (Math.Abs(ay - by) < 5.0d)
                    {
                        return (int)(ax - bx);
                    }
                    return (int)(ay - by);
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// This two-valued enum backs the TitleFillMode radio group. ButtonOK_Click treats True as
        /// filled and everything else as unfilled.
        /// </summary>
        public enum FillModeValue
        {
            False = 0,
            True = 1,
        }
    }
}
