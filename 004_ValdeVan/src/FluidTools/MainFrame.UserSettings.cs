using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using A = GalriVia.FTConst;
using M = GalriVia.SharedResources;
using GalriVia;
using Options = GalriVia.Options;
using OS = GalriVia.OS;

namespace FluidTools {
  public partial class MainFrame : Form {

    // Form user settings - class for controlling Windows registry entries
    public partial class UserOptions {

      #region private methods

      /// <summary>
      /// Get the integer value of an appearance option
      /// </summary>
      /// <param name="regKey">The registry key to query</param>
      /// <param name="RegString">The registry entry</param>
      /// <param name="default_value">The default value to return if no setting for the registry key was found</param>
      /// <returns></returns>
      private int _f25dd_ ( Microsoft.Win32.RegistryKey regKey, string RegString, int default_value ) {
        // Keys listed below are read from the shared option store when M._f3369_ reports
        // FluidDrawV6. Any other key, or any key when that check is false, is read from the
        // registry. The key string must match exactly, because the comparison is ordinal and
        // case-sensitive, so "show_a" would not match "Show_a" and would fall through to the
        // registry.
        try {
          if (M._f3369_(M._f3363_.FluidDrawV6)) {
            if (RegString == RegStringAutoInsertMaxCount) {
              return Options.FTOptions.AutoInsertMaxCount.Value;
              }
            else if (RegString == RegStringAutomaticUpdates) {
              return Options.FTOptions.AutomaticUpdates.Value;
              }
            else if (RegString == RegStringAutoScaleMinSize) {
              return Options.FTOptions.AutoScaleMinSize.Value;
              }
            else if (RegString == "ComponentLibrarySelectedTab") {
              return Options.FTOptions.ComponentLibrarySelectedTab.Value;
              }
            else if (RegString == RegStringComponentLibrarySymbolSize) {
              return Options.FTOptions.ComponentLibrarySymbolSize.Value;
              }
            else if (RegString == RegStringDimensionDecimals) {
              return Options.FTOptions.DimensionDecimals.Value;
              }
            else if (RegString == RegStringDimensionDefaultLayer) {
              return Options.FTOptions.DimensionDefaultLayer.Value;
              }
            else if (RegString == "GrafcetMode") {
              return Options.FTOptions.SimGrafcetMode.Value;
              }
            else if (RegString == RegStringIDC) {
              return Options.FTOptions.IDC.Value;
              }
            else if (RegString == RegStringLeftDockActiveTab) {
              return Options.FTOptions.LeftDockActiveTab.Value;
              }
            else if (RegString == RegStringLeftDockWidth) {
              return Options.FTOptions.LeftDockWidth.Value;
              }
            else if (RegString == "NumberOfDecimals") {
              return Options.FTOptions.NumberOfDecimals.Value;
              }
            else if (RegString == RegStringPrinterMarginBottom) {
              return Options.FTOptions.PrinterMarginBottom.Value;
              }
            else if (RegString == RegStringPrinterMarginLeft) {
              return Options.FTOptions.PrinterMarginLeft.Value;
              }
            else if (RegString == RegStringPrinterMarginRight) {
              return Options.FTOptions.PrinterMarginRight.Value;
              }
            else if (RegString == RegStringPrinterMarginTop) {
              return Options.FTOptions.PrinterMarginTop.Value;
              }
            else if (RegString == RegStringProductSubSet) {
              return Options.FTOptions.ProductSubSet.Value;
              }
            else if (RegString == RegStringRightDockActiveTab) {
              return Options.FTOptions.RightDockActiveTab.Value;
              }
            else if (RegString == RegStringRightDockWidth) {
              return Options.FTOptions.RightDockWidth.Value;
              }
            else if (RegString == "Show_a") {
              return Options.FTOptions.Show_a.Value;
              }
            else if (RegString == "Show_D") {
              return Options.FTOptions.Show_D.Value;
              }
            else if (RegString == "Show_F") {
              return Options.FTOptions.Show_F.Value;
              }
            else if (RegString == "Show_I") {
              return Options.FTOptions.Show_I.Value;
              }
            else if (RegString == "Show_O") {
              return Options.FTOptions.Show_O.Value;
              }
            else if (RegString == "Show_p") {
              return Options.FTOptions.Show_p.Value;
              }
            else if (RegString == "Show_q") {
              return Options.FTOptions.Show_q.Value;
              }
            else if (RegString == "Show_U") {
              return Options.FTOptions.Show_U.Value;
              }
            else if (RegString == "Show_v") {
              return Options.FTOptions.Show_v.Value;
              }
            }
          // The registry value is cast straight to int. A value stored as a string or a QWORD
          // throws here, and so does a null regKey; both are caught below and give default_value.
          // A missing entry returns default_value without an exception.
          return (int)regKey.GetValue(RegString, default_value);
          }
        catch (Exception) {
          }
        // Reached only after an exception, so a failed lookup behaves the same as an absent one.
        // The caller cannot tell a stored value that equals the default from a failed read.
        return default_value;
        }

      /// <summary>
      /// Get the string value of an appearance option
      /// </summary>
      /// <param name="regKey"></param>
      /// <param name="RegString"></param>
      /// <param name="default_value"></param>
      /// <returns></returns>
      private string _f25de_ ( Microsoft.Win32.RegistryKey regKey, string RegString, string default_value ) {
        // Same layout as the integer reader: option-store keys first when FluidDrawV6 applies,
        // registry otherwise. Keys not listed here, including those handled by the integer and
        // double readers, always go to the registry.
        try {
          if (M._f3369_(M._f3363_.FluidDrawV6)) {
            if (RegString == RegStringAutoInsertAttribute) {
              return Options.FTOptions.AutoInsertAttribute.Value;
              }
            else if (RegString == RegStringComponentLibraryDock) {
              return Options.FTOptions.ComponentLibraryDock.Value;
              }
            else if (RegString == RegStringDDEServerName) {
              return Options.FTOptions.DDEServerName.Value;
              }
            else if (RegString == "Default_a_unit") {
              return Options.FTOptions.Default_a_unit.Value;
              }
            else if (RegString == "Default_F_unit") {
              return Options.FTOptions.Default_F_unit.Value;
              }
            else if (RegString == "Default_I_unit") {
              return Options.FTOptions.Default_I_unit.Value;
              }
            else if (RegString == "Default_m_unit") {
              return Options.FTOptions.Default_m_unit.Value;
              }
            else if (RegString == "Default_p_unit") {
              return Options.FTOptions.Default_p_unit.Value;
              }
            else if (RegString == "Default_Per_unit") {
              return Options.FTOptions.Default_Per_unit.Value;
              }
            else if (RegString == "Default_q_hyd_unit") {
              return Options.FTOptions.Default_q_hyd_unit.Value;
              }
            else if (RegString == "Default_q_pneu_unit") {
              return Options.FTOptions.Default_q_pneu_unit.Value;
              }
            else if (RegString == "Default_rpm_unit") {
              return Options.FTOptions.Default_rpm_unit.Value;
              }
            else if (RegString == "Default_U_unit") {
              return Options.FTOptions.Default_U_unit.Value;
              }
            else if (RegString == "Default_v_unit") {
              return Options.FTOptions.Default_v_unit.Value;
              }
            else if (RegString == "Default_Vol_unit") {
              return Options.FTOptions.Default_Vol_unit.Value;
              }
            else if (RegString == RegStringDesignationFormatStringElectric) {
              // The designation and reference format strings are read through GetValue() rather
              // than Value, unlike the other entries. Keep that when adding similar format
              // options.
              return Options.FTOptions.DesignationFormatStringElectric.GetValue();
              }
            else if (RegString == RegStringDesignationFormatStringFluidic) {
              return Options.FTOptions.DesignationFormatStringFluidic.GetValue();
              }
            else if (RegString == RegStringDesignationFormatStringUserDefined) {
              return Options.FTOptions.DesignationFormatStringUserDefined.GetValue();
              }
            else if (RegString == "DimensionAngleUnit") {
              return Options.FTOptions.DimensionAngleUnit.Value;
              }
            else if (RegString == RegStringDimensionUnit) {
              return Options.FTOptions.DimensionUnit.Value;
              }
            else if (RegString == RegStringGridStyle) {
              return Options.FTOptions.GridStyle.Value;
              }
            else if (RegString == RegStringGridUnit) {
              return Options.FTOptions.GridUnit.Value;
              }
            else if (RegString == RegStringLanguageCustom) {
              return Options.FTOptions.LanguageCustom.Value;
              }
            else if (RegString == RegStringLanguageProductCatalogue) {
              return Options.FTOptions.LanguageProductCatalogue.Value;
              }
            else if (RegString == RegStringLanguageProgram) {
              return Options.FTOptions.LanguageProgram.Value;
              }
            else if (RegString == "LastSelectedDataBase") {
              return Options.FTOptions.LastSelectedDataBase.Value;
              }
            else if (RegString == "LastSelectedTranslationTable") {
              return Options.FTOptions.LastSelectedTranslationTable.Value;
              }
            else if (RegString == RegStringPartsListExportDelimiter) {
              return Options.FTOptions.PartsListExportDelimiter.Value;
              }
            else if (RegString == RegStringProjectTreeDock) {
              return Options.FTOptions.ProjectTreeDock.Value;
              }
            else if (RegString == RegStringReferenceFormatString) {
              return Options.FTOptions.ReferenceFormatString.GetValue();
              }
            else if (RegString == _f4d58_) {
              return Options.FTOptions.TranslationTable.Value;
              }
            else if (RegString == RegStringZoomKey) {
              return Options.FTOptions.ZoomKey.Value;
              }
            else if (RegString == RegStringFolderLocationCircuits) {
              return Options.FTOptions.FolderLocationCircuits.Value;
              }
            else if (RegString == RegStringFolderLocationCustomDataBases) {
              return Options.FTOptions.FolderLocationCustomDataBases.Value;
              }
            else if (RegString == RegStringFolderLocationCustomTranslationTables) {
              return Options.FTOptions.FolderLocationCustomTranslationTables.Value;
              }
            else if (RegString == RegStringFolderLocationDida) {
              return Options.FTOptions.FolderLocationDida.Value;
              }
            else if (RegString == RegStringFolderLocationDrawingFrames) {
              return Options.FTOptions.FolderLocationDrawingFrames.Value;
              }
            else if (RegString == RegStringFolderLocationLibraries) {
              return Options.FTOptions.FolderLocationLibraries.Value;
              }
            else if (RegString == RegStringFolderLocationListsAndTables) {
              return Options.FTOptions.FolderLocationListsAndTables.Value;
              }
            else if (RegString == RegStringFolderLocationPresentations) {
              return Options.FTOptions.FolderLocationPresentations.Value;
              }
            else if (RegString == RegStringFolderLocationProjects) {
              return Options.FTOptions.FolderLocationProjects.Value;
              }
            else if (RegString == RegStringFolderLocationProjectTemplates) {
              return Options.FTOptions.FolderLocationProjectTemplates.Value;
              }
            }
          // A registry value that is not a string, such as a DWORD, makes this cast throw. The
          // catch then returns default_value. A missing entry returns default_value without an
          // exception.
          return (string)regKey.GetValue(RegString, default_value);
          }
        catch (Exception) {
          }
        return default_value;
        }

      /// <summary>
      /// Get the double value of an appearance option
      /// </summary>
      /// <param name="regKey"></param>
      /// <param name="RegString"></param>
      /// <param name="default_value"></param>
      /// <returns></returns>
      private double _f25df_ ( Microsoft.Win32.RegistryKey regKey, string RegString, double default_value ) {
        // Registry fallback for doubles goes through the string reader, so the option-store string
        // keys are checked too. A double key must therefore not share a name with a string key, or
        // the string option would be parsed instead.
        try {
          if (M._f3369_(M._f3363_.FluidDrawV6)) {
            if (RegString == RegStringAutoInsertFontSize) {
              return Options.FTOptions.AutoInsertFontSize.Value;
              }
            else if (RegString == RegStringCableListFontSize) {
              return Options.FTOptions.CableListFontSize.Value;
              }
            else if (RegString == RegStringCableMapFontSize) {
              return Options.FTOptions.CableMapFontSize.Value;
              }
            else if (RegString == RegStringComponentIDFontSize) {
              return Options.FTOptions.ComponentIDFontSize.Value;
              }
            else if (RegString == RegStringConnectorIDFontSize) {
              return Options.FTOptions.ConnectorIDFontSize.Value;
              }
            else if (RegString == RegStringContactImageFontSize) {
              return Options.FTOptions.ContactImageFontSize.Value;
              }
            else if (RegString == RegStringCrossReferenceFontSize) {
              return Options.FTOptions.CrossReferenceFontSize.Value;
              }
            else if (RegString == RegStringDefaultTextFontSize) {
              return Options.FTOptions.DefaultTextFontSize.Value;
              }
            else if (RegString == RegStringDimensionFontSize) {
              return Options.FTOptions.DimensionFontSize.Value;
              }
            else if (RegString == RegStringDimensionScale) {
              return Options.FTOptions.DimensionScale.Value;
              }
            else if (RegString == RegStringGridWidth) {
              return Options.FTOptions.GridWidth.Value;
              }
            else if (RegString == RegStringLineIDFontSize) {
              return Options.FTOptions.LineIDFontSize.Value;
              }
            else if (RegString == RegStringPartsListFontSize) {
              return Options.FTOptions.PartsListFontSize.Value;
              }
            else if (RegString == RegStringScreenResolution) {
              return Options.FTOptions.ScreenResolution.Value;
              }
            else if (RegString == "SimOutputInterval") {
              return Options.FTOptions.SimOutputInterval.Value;
              }
            else if (RegString == "SimSlowMotionFactor") {
              // The stored option is a slow-motion factor; callers get its reciprocal. For
              // example, a factor of 4 returns 0.25 and a factor of 0.5 returns 2. A factor of 0
              // does not throw: double division yields PositiveInfinity, which is returned as is
              // and never becomes default_value.
              double tmp = Options.FTOptions.SimSlowMotionFactor.Value; // get value from options, convert factor to z parameter
              return 1d / tmp;
              }
            else if (RegString == RegStringTerminalAssignmentDiagFontSize) {
              return Options.FTOptions.TerminalAssignmentDiagFontSize.Value;
              }
            else if (RegString == RegStringTerminalIDFontSize) {
              return Options.FTOptions.TerminalIDFontSize.Value;
              }
            else if (RegString == RegStringTubeListFontSize) {
              return Options.FTOptions.TubeListFontSize.Value;
              }
            else if (RegString == RegStringWiringListFontSize) {
              return Options.FTOptions.WiringListFontSize.Value;
              }
            }
          // The value is read as text, commas are replaced with dots, and the result is parsed
          // with M._f138_. This lets "2,5" written under a comma-decimal culture read back as 2.5.
          // The default is turned into text with the current culture, so it goes through the same
          // replacement. Thousands separators are not handled: "1,234.5" becomes "1.234.5",
          // parsing fails, and default_value is returned.
          return double.Parse(_f25de_(regKey, RegString, default_value.ToString()).Replace(",", "."), M._f138_);
          }
        catch (Exception) {
          }
        // Returned for any parse or lookup failure, including a non-string registry value that
        // made the string reader fall back.
        return default_value;
        }

      #endregion private methods

      #region display

      public bool _f257b_ = true;

      /// <summary>
      /// Zoomfaktor beim Einlesen der Zeichnung
      /// </summary>
      public double _f22ec_ = M.default_line_width;

      /// <summary>
      /// Linientyp FluidDraw
      /// </summary>
      public LineStyle _f22ed_ = LineStyle.STY_STDLINE;

      /// <summary>
      /// Linienfarbe FluidDraw
      /// </summary>
      public Color _f22ee_ = Color.Black;

      /// <summary>
      /// Schriftfarbe FluidDraw
      /// </summary>
      public string _f22ef_ = M.default_font;

      /// <summary>
      /// Schriftgröße FluidDraw
      /// </summary>
      public double _f2356_ = 12;

      /// <summary>
      /// Linienabschluss FluidDraw Start
      /// </summary>
      public LineEndCap _f22f1_ = LineEndCap.CAP_NONE;

      /// <summary>
      /// Linienabschluss FluidDraw Ende
      /// </summary>
      public LineEndCap _f22f2_ = LineEndCap.CAP_NONE;

      /// <summary>
      /// Stufenschalten (Takt in 1/100 Sekunden)
      /// </summary>
      public int _ff51_ = 15;

      /// <summary>
      /// String für Schriftart
      /// </summary>
      private string _f22f4_ = A.DesignationFormat;

      /// <summary>
      /// String für Schriftart
      /// </summary>
      public string _f22f6_ = A.DefaultDesignationFormat;

      /// <summary>
      /// String für Schriftart Parameter
      /// </summary>
      public string _f22f7_ = A.ProjectDesignationFormat;

      /// <summary>
      /// Ausdruckslupe
      /// </summary>
      public bool _f10a7_ = true;

      /// <summary>
      /// markerpunkte anzeigen-Parameter
      /// </summary>
      public bool _f22f8_ = true;

      /// <summary>
      /// Anzeige-Parameter Schaltkreis
      /// </summary>
      public FTCircuit.DrawingLayerSet _f2584_ = new FTCircuit.DrawingLayerSet ();

      /// <summary>
      /// Zustandsinspektor
      /// </summary>
      public string _f22f9_ = A.PageDesignationFormat;

      public bool _f2585_ = A.PageDesignationFlag;

      /// <summary>
      /// The language fields start as "DE". Empty strings below mean no custom value is set.
      /// </summary>
      public string language_program = "DE";
      public string _f22fa_ = "DE";
      public string _f22fb_ = "DE";
      public string _f22fc_ = "";
      public string _f22fd_ = "";

      /// <summary>
      /// Starts empty. Lookups on a key that is absent throw with the indexer, so use TryGetValue
      /// or ContainsKey.
      /// </summary>
      public Dictionary<string, string> custom_designations = new Dictionary<string, string>();

      public ToolStripRenderMode _f22ff_ = ToolStripRenderMode.System;

      /// <summary>
      /// Parameters for simulation (3D objects)
      /// </summary>
      public FTCircuit.DesignCheckSettings _f1753_ = new FTCircuit.DesignCheckSettings ();

      public bool _f2300_ = true;

      public bool _fef3_ = true;

      /// <summary>
      /// Zylindergeschwindigkeit - Zeitfaktor
      /// </summary>
      public double _f1198_ = 3d;

      /// <summary>
      /// override line colors and line groups?
      /// </summary>
      public GalriVia.LDataType _f2302_ = GalriVia.LDataType.Line;

      public double _f2303_ = 2.5d;

      public int _f2588_ = 128;

      // Toleranz des Fangradius der Tools
      public bool _fe44_ = true;

      public bool _fe46_ = true;

      public bool _fe47_ = true;

      /// <summary>
      /// Schaltzeitoptimierung
      /// </summary>
      public bool _f258a_ = true;

      public bool _f22c7_ = true;

      /// <summary>
      /// 1.0 means no DPI scaling. For example, 1.5 corresponds to 144 DPI against the 96 DPI base.
      /// </summary>
      public double dpi_scale = 1.0;

      /// <summary>
      /// Positionsbestätigung Fixpunktrechtecke (für FluidSIM DP)
      /// </summary>
      public bool _f516_ = true;

      /// <summary>
      /// Ausrichtung von Symbolen
      /// </summary>
      public bool _f2591_ = true;

      /// <summary>
      /// Optionen für das Wiederherstellen von Symbolgrößen
      /// </summary>
      public FTCircuit.SnapMode _f2309_ = FTCircuit.SnapMode.None;

      public string _f2594_ = A.KeyControl;

      public bool _f2311_ = true;

      public bool _f2313_ = true;

      public bool _f2598_ = true;

      public bool _f259a_ = true;

      public bool _f259b_ = true;

      public bool _f259c_ = true;

      public bool _f259d_ = true;

      public bool _f259e_ = true;

      public bool _f2315_ = true;

      public double _f2317_ = 1;

      /// <summary>
      /// -1 is kept as a value separate from any real width, which is always zero or more.
      /// </summary>
      public bool _f2318_ = true;

      /// <summary>
      /// Breite der Zwischenlinien
      /// </summary>
      public int _f2319_ = -1;

      /// <summary>
      /// Grafcetmodus des Simulationsmoduls bei Neustart
      /// </summary>
      public string _f231a_ = M.folder_circuits;

      /// <summary>
      /// IDC-Schalter des Simulationsmoduls bei Neustart
      /// </summary>
      public string _f231b_ = M.folder_projects;

      /// <summary>
      /// Anzeige des Eingangsplans (Präsentation)
      /// </summary>
      public string _f25a0_ = M.folder_project_templates;

      /// <summary>
      /// Grafcetmodus des Simulationsmoduls (akutell im Simulationsmodul)
      /// </summary>
      public string _f231c_ = M.folder_libraries;

      /// <summary>
      /// IDC-Schalter des Simulationsmoduls (akutell im Simulationsmodul)
      /// </summary>
      public string _f231d_ = M.folder_drawing_frames;

      /// <summary>
      /// Anzeige des Ausgangsplans (Präsentation)
      /// </summary>
      public string _f25a1_ = M.folder_lists_and_tables;

      public string _f231e_ = M.folder_custom_databases;

      public string _f231f_ = M.folder_custom_translation_tables;

      /// <summary>
      /// full screen mode
      /// </summary>
      public bool _f2320_ = true;

      /// <summary>
      /// use split drawing windows at program start up
      /// </summary>
      public bool _f2321_ = true;

      /// <summary>
      /// use split drawing windows for opened and new circuits
      /// </summary>
      public bool _f25a4_ = true;

      /// <summary>
      /// keep view port (position of task bar in amin frame) when starting new circuit
      /// </summary>
      public bool _f25a5_ = true;

      public bool _f2322_ = true;

      public bool _f25a6_ = true;

      /// <summary>
      /// Fensterposition (Teil der Programmoptionen)
      /// </summary>
      public Point _f2324_ = new Point (0, 0);

      /// <summary>
      /// Fenstergröße (Teil der Programmoptionen)
      /// </summary>
      public Size _f2325_ = new Size (1000, 700);

      /// <summary>
      /// jezt bei neuer Zeichung Dialog anzeigen - ex "k"; FP "!started_before"
      /// </summary>
      public bool _f25a7_ = true;

      public bool special_printer_props_dialog = true;

      public bool _f147e_ = true;

      /// <summary>
      /// -65535 is used for both coordinates as a marker value that can be told apart from a real
      /// stored position. Checks against this marker must test the same number.
      /// </summary>
      public Point _f2329_ = new Point (-65535, -65535);

      public Size _f232a_ = new Size (-65535, -65535);

      /// <summary>
      /// Keyed by name with integer values. Like the other dictionaries here, each one starts empty
      /// and is filled per key.
      /// </summary>
      public Dictionary<string, int> _f232d_ = new Dictionary<string, int> ();

      public Dictionary<string, int> _f232e_ = new Dictionary<string, int> ();

      public Dictionary<string, int> _f232f_ = new Dictionary<string, int> ();

      public Dictionary<string, int> _f2330_ = new Dictionary<string, int> ();

      /// <summary>
      /// automatic update (download of language update files)
      /// </summary>
      public List<string> _f2331_ = new List<string> () { A.DKIPartNumber, A.DKIType, A._f3fd1_ };

      public Point _f2332_ = new Point (-65535, -65535);

      public Size _f2333_ = new Size (-65535, -65535);

      public Dictionary<string, int> _f2336_ = new Dictionary<string, int> ();

      public Dictionary<string, int> _f2337_ = new Dictionary<string, int> ();

      /// <summary>
      /// DateTime.MinValue serves as the "never set" value for this timestamp and the one below.
      /// </summary>
      public DateTime _f25ab_ = DateTime.MinValue;

      public DateTime _f25ac_ = DateTime.MinValue;

      public Dictionary<string, int> insert_list_window_column_width = new Dictionary<string, int> ();

      public Dictionary<string, int> insert_list_window_column_index = new Dictionary<string, int> ();

      /// <summary>
      /// Unlike the neighbouring positions, this one uses int.MinValue rather than -65535. A check
      /// written for -65535 does not recognise this default.
      /// </summary>
      public Point _f25ad_ = new Point (int.MinValue, int.MinValue);

      public Size _f25ae_ = new Size (-65535, -65535);

      public Point _f2338_ = new Point (-65535, -65535);

      public Size _f2339_ = new Size (-65535, -65535);

      /// <summary>
      /// left dock area (tool window) display flags (0x1 - visible, 0x02 - auto hide, (0x2000 auto hide width, not used anymore)
      /// </summary>
      public _c105_ _f25b4_ = new _c105_ () {
        _f25af_ = true,
        _f25b0_ = false
        };

      /// <summary>
      /// right dock area (tool window) display flags (0x1 - visible, 0x02 - auto hide, (0x2000 auto hide width, not used anymore)
      /// </summary>
      public _c105_ _f25b5_ = new _c105_ () {
        _f25af_ = false,
        _f25b0_ = true
        };

      /// <summary>
      /// bottom dock area (tool window) display flags (0x1 - visible, 0x02 - auto hide, (0x2000 auto hide width, not used anymore)
      /// </summary>
      public _c105_ _f25b6_ = new _c105_ () {
        _f25af_ = false,
        _f25b0_ = true
        };

      /// <summary>
      /// The whole-number defaults in this block are plain initial values; nothing in this class
      /// limits their range.
      /// </summary>
      public int _f2340_ = 64;

      /// <summary>
      /// width of left dock area (tool window)
      /// </summary>
      public int _f2345_ = 290;

      /// <summary>
      /// width of right dock area (tool window)
      /// </summary>
      public int _f2346_ = 180;

      /// <summary>
      /// The font sizes in this group all default to 8 points.
      /// </summary>
      public double _f2351_ = 8d;

      public double _f2352_ = 8d;

      public double _f2353_ = 8d;

      public double _f2354_ = 8d;

      public double _f25be_ = 8d;

      public double _f25bf_ = 8d;

      public double _f2355_ = 8d;

      /// <summary>
      /// Autoscale Parameter
      /// </summary>
      public bool _f25cd_ = true;

      public bool _f2357_ = true;

      public string _f2358_ = A.DKIIdentCode2;

      public int _f2359_ = 10;

      public bool _f25ce_ = true;

      private bool _f25cf_ = A.DesignationFlagA;

      private bool _f25d0_ = A.DesignationFlagB;

      private bool _f25d1_ = A.DesignationFlagC;

      private bool _f25d2_ = A.DesignationFlagD;

      #endregion display

      public bool _f235c_ = true;

      /// <summary>
      /// 180-360 0 or 1 - Aufrufmanager
      /// </summary>
      public bool _f235d_ = true;

      /// <summary>
      /// This character is the default separator for exported lists. A value that also appears
      /// inside exported fields would break column splitting.
      /// </summary>
      public char _f235e_ = ';';

      /// <summary>
      /// IDC Format electric 0
      /// </summary>
      public int _f235f_ = 1;

      /// <summary>
      /// LDkz Format electric 0
      /// </summary>
      public int _f2360_ = 1;

      /// <summary>
      /// KompIDZ Format electric 0
      /// </summary>
      public int _f2361_ = 1;

      /// <summary>
      /// KomIDZ2 Format electric 0
      /// </summary>
      public int _f2362_ = 2;

      /// <summary>
      /// KonID Format electric 0
      /// </summary>
      public int _f2363_ = 1;

      /// <summary>
      /// KonIDZ Format electric 0
      /// </summary>
      public int _f2364_ = 3;

      /// <summary>
      /// KlID Format electric 0
      /// </summary>
      public int _f2365_ = 1;

      /// <summary>
      /// KlIDZ Format electric 0
      /// </summary>
      public int _f2366_ = 5;

      /// <summary>
      /// LineID Format electric 0
      /// </summary>
      public int _f2367_ = 1;

      /// <summary>
      /// LineIDZ Format electric 0
      /// </summary>
      public int _f2368_ = 1;

      /// <summary>
      /// pi neiher zero Format electric 0
      /// </summary>
      public int _f2369_ = 2;

      /// <summary>
      /// pi Format electric 0
      /// </summary>
      public int _f236a_ = 2;

      /// <summary>
      /// Komp 1 Format electric 0
      /// </summary>
      public int _f236b_ = 2;

      /// <summary>
      /// Komp Format electric 0
      /// </summary>
      public int _f236c_ = 3;

      /// <summary>
      /// Lin Format electric 0
      /// </summary>
      public int _f236d_ = 2;

      /// <summary>
      /// LinZ Format electric 0
      /// </summary>
      public int _f25d5_ = 5;

      /// <summary>
      /// p1 Format electric 0
      /// </summary>
      public int _f25d6_ = 2;

      /// <summary>
      /// p Format electric 0
      /// </summary>
      public int _f236e_ = 4;

      /// <summary>
      /// IDC Printformat
      /// </summary>
      public int _f236f_ = 2;

      public int _f25d7_ = 1;

      public int _f25d8_ = 1;

      public int _f25d9_ = 1;

      public int _f25da_ = 3;

      /// <summary>
      /// 0 default, 1 win11
      /// </summary>
      public OS.FileDialogExViewMode _f2370_ = OS.FileDialogExViewMode.Default;

      public bool _f25db_ = true;

      /// <summary>
      /// updates available
      /// </summary>
      private BackgroundWorker _f25e8_ = new BackgroundWorker ();

      #region construct

      /// <summary>
      /// The constructor does nothing itself. Every default comes from the field initializers
      /// above, which run before this body.
      /// </summary>
      public UserOptions () {
        }

      #endregion construct

      }

    }

  }
