namespace GalriVia
{
    // The licence and feature questions under the names the program's dialogs and controls ask
    // them by (names of other versions of the same questions). Each enum holds only the features
    // asked for, with the values of _f3363_. The licence questions (modules licensed, licensed
    // functions) ask _f336c_: "not licensed" unless the licence runtime grants the feature (see
    // LicenseRuntime in SharedResources.Features.cs); the feature questions ask the edition's table _f3369_.
    public static partial class SharedResources
    {
        public enum Features : long
        {
            AdvancedPhysicalProperties = _f3363_.AdvancedPhysicalProperties,
            BasicUnitLength = _f3363_.BasicUnitLength,
            CrossReferences = _f3363_.CrossReferences,
            CustomLanguages = _f3363_.CustomLanguages,
            DetailedDesignation = _f3363_.DetailedDesignation,
            Encryption = _f3363_.Encryption,
            FluidDrawV6 = _f3363_.FluidDrawV6,
            PageDivider = _f3363_.PageDivider,
        }

        public enum ExtendedFeature : long
        {
            DetailedDesignation = _f3363_.DetailedDesignation,
        }

        public enum FluiDrawTool : long
        {
            FluidDrawV6 = _f3363_.FluidDrawV6,
        }

        public enum LicensedFunctions : long
        {
            ProductCatalog = _f3363_.ProductCatalog,
        }

        public enum Modules : long
        {
            FluidDrawV7 = _f3363_.FluidDrawV7,
            ProductCatalog = _f3363_.ProductCatalog,
        }

        public enum OptionFeatures : long
        {
            FixedPosNumbers = _f3363_.FixedPosNumbers,
            FluidDrawV7 = _f3363_.FluidDrawV7,
        }

        public enum OptionFlags : long
        {
            CustomLanguages = _f3363_.CustomLanguages,
        }

        public enum Options : long
        {
            DetailedDesignation = _f3363_.DetailedDesignation,
        }

        public enum ReleasedProducts : long
        {
            FluidDrawV7 = _f3363_.FluidDrawV7,
        }

        public static bool IsSupportedFeature(Features f) { return _f3369_((_f3363_)(long)f); }
        public static bool FeatureAvailable(ExtendedFeature f) { return _f3369_((_f3363_)(long)f); }
        public static bool ToolVersion(FluiDrawTool f) { return _f3369_((_f3363_)(long)f); }
        public static bool Allowed(LicensedFunctions f) { return _f336c_((_f3363_)(long)f); }
        public static bool HasModuleLicensed(Modules f) { return _f336c_((_f3363_)(long)f); }
        public static bool HasOption(OptionFeatures f) { return _f3369_((_f3363_)(long)f); }
        public static bool HasOption(Options f) { return _f3369_((_f3363_)(long)f); }
        public static bool IsOptionSet(OptionFlags f) { return _f3369_((_f3363_)(long)f); }
        public static bool isProductReleased(ReleasedProducts f) { return _f3369_((_f3363_)(long)f); }

        /// <summary>Whether the licence dialog lists every licence entry, not only the program's (off).</summary>
        public static bool QueryAllLicenseInfo = false;

        /// <summary>Whether the licence dialog shows licence ids in full rather than shortened (off).</summary>
        public static bool ShowFullLicenseId = false;

        /// <summary>
        /// The culture numbers are read and written with where a '.' decimal separator is wanted
        /// (en-US; the same number format as _f138_).
        /// </summary>
        public static readonly System.Globalization.CultureInfo CultureInfo = new System.Globalization.CultureInfo("en-US", false);
        public static System.Globalization.CultureInfo culture_info { get { return CultureInfo; } }
        public static System.Globalization.CultureInfo MyCultureInfo { get { return CultureInfo; } }

        /// <summary>The program's icon for its windows: the one the start stores in _f33a3_, null before.</summary>
        public static System.Drawing.Icon AppIcon { get { return _f33a3_; } set { _f33a3_ = value; } }
        public static System.Drawing.Icon app_icon { get { return _f33a3_; } set { _f33a3_ = value; } }

        /// <summary>The folder of the html help and documents (_f341c_).</summary>
        public static string HtmlDirectory { get { return _f341c_; } }

        /// <summary>The default text font (default_font).</summary>
        public static string DefaultFontName { get { return default_font; } }

        /// <summary>The default line thickness (default_line_width).</summary>
        public static double c_default_line_thickness { get { return default_line_width; } }

        // Program settings under the names the main window's options reader sets them by (its
        // writer names the same settings by these fields).
        public static string DefaultFont { get { return default_font; } set { default_font = value; } }
        public static double DefaultPenWidth { get { return default_line_width; } set { default_line_width = value; } }
        public static bool ValveActPosCompat { get { return _f3399_; } set { _f3399_ = value; } }
        public static string DesignationFormatStringFluidic { get { return _f22f5_; } set { _f22f5_ = value; } }
        public static string DesignationFormatStringElectric { get { return _f22f6_; } set { _f22f6_ = value; } }
        public static string DesignationFormatStringUserDefined { get { return _f22f7_; } set { _f22f7_ = value; } }
        public static string ReferenceFormatString { get { return _f22f9_; } set { _f22f9_ = value; } }
        public static bool ReferenceSuppressInherited { get { return _f2585_; } set { _f2585_ = value; } }
        public static bool EnableZalleviaOnlineServices { get { return _f25a6_; } set { _f25a6_ = value; } }
        public static bool SetTypeAttribAsIdentCode { get { return _f257b_; } set { _f257b_ = value; } }
        public static int IDC { get { return _f338b_; } set { _f338b_ = value; } }
        /// <summary>Imperial region and units (the option RegionAndUnits is 1).</summary>
        public static bool ImperialUnits { get { return _f346e_; } set { _f346e_ = value; } }
        /// <summary>The language of the product catalogue (_f3420_).</summary>
        public static string LanguageProductCatalogue { get { return _f3420_; } set { _f3420_ = value; } }
        /// <summary>The default custom language and translation table of drawings (_f3422_, _f3423_).</summary>
        public static string LanguageCustom { get { return _f3422_; } set { _f3422_ = value; } }
        // The text of a language key in the given language (TranslateText, _f343d_), under other names the dialogs call it by.
        public static string TranslateSamely(string text, string lang, bool translate_plain_text = false) { return _f343d_(text, lang, translate_plain_text); }
        public static string TransValue(string text, string lang, bool translate_plain_text = false) { return _f343d_(text, lang, translate_plain_text); }

        /// <summary>The buffered values of all attributes (offered when no attribute is chosen).</summary>
        public static System.Collections.Generic.List<string> TextBufferAttribValueDefault { get { return _f3452_; } }
        /// <summary>Puts a text at the front of a text buffer (_f3456_).</summary>
        public static void PutStringInTextBuffers(System.Collections.Generic.List<string> buffer, string text) { _f3456_(buffer, text); }

        /// <summary>The print layer override (_f3391_); null: each page prints with its own layer settings.</summary>
        public static bool[] PrintPageSettings { get { return _f3391_; } set { _f3391_ = value; } }
        /// <summary>The catalogue (DKI) language of drawings without a page or project (as Translator.cs takes it).</summary>
        public static string DefaultDKILanguage { get { return _f3422_; } set { _f3422_ = value; } }
        public static string TranslationTable { get { return _f3423_; } set { _f3423_ = value; } }
        /// <summary>The number format values are read and written with ('.' decimals, _f138_).</summary>
        public static System.IFormatProvider FormatProvider { get { return _f138_; } }

        public enum LaunchHost : long
        {
            FluidDrawV6 = _f3363_.FluidDrawV6,
        }
        /// <summary>An edition question (the feature table _f3369_).</summary>
        public static bool IsLaunchedFrom(LaunchHost host) { return _f3369_((_f3363_)(long)host); }

        /// <summary>The folder of the native libraries, the licence library among them: the bin folder (bin_path).</summary>
        public static string LicenseDllPath { get { return bin_path; } }

        /// <summary>
        /// Session flag of the start's licence search (004 MainFrame.FormLoad.cs, MainFrame.LicenseSearchAndRecovery.cs): set once the full
        /// search for a licence has run or the licence information file has been written, so
        /// both happen at most once; the technology dialog then hides its licence diagnosis
        /// button. A plain state flag that 004 sets; it answers no licence question.
        /// </summary>
        public static bool _f341f_;

        // Another version's names for members SharedResources has, as 004's windows use them.

        /// <summary>The user's per-program folder (application data + product folder: the menu and window layout files).</summary>
        public static string UserFluidDrawAppDataFolder { get { return user_data_path; } }
        /// <summary>The installation folder (inst_path).</summary>
        public static string InstallDir { get { return inst_path; } }
        /// <summary>The text translated into the language (TranslateText).</summary>
        public static string TransLang(string text, string lang) { return TranslateText(text, lang); }
        /// <summary>The lock XML reads are serialised on (_f334c_).</summary>
        public static object xmldoc_lock { get { return _f334c_; } }
        /// <summary>The debug log (DebugLog, which writes nothing in this program).</summary>
        public static void DebugOutput(string text, bool delete_file) { DebugLog(text, delete_file); }
        /// <summary>
        /// The imperial (English) region: the status bar shows a module length in inches then,
        /// as the tooltips choose by _f346e_ for the same case (004 DrawingView.4/.6.cs).
        /// </summary>
        public static bool IsEnglishVersion { get { return _f346e_; } }

        // Edition questions under other names: the feature table _f3369_, as IsLaunchedFrom.
        public enum Component : long { FluidDrawV6 = _f3363_.FluidDrawV6 }
        public static bool IsComponentInstalled(Component c) { return _f3369_((_f3363_)(long)c); }
        public enum FTVersion : long { FluidDrawV6 = _f3363_.FluidDrawV6, FluidDrawV7 = _f3363_.FluidDrawV7 }
        public static bool FinalVersion(FTVersion v) { return _f3369_((_f3363_)(long)v); }
        public enum UserProgram : long { FluidDrawV7 = _f3363_.FluidDrawV7 }
        public static bool IsUserProgram(UserProgram p) { return _f3369_((_f3363_)(long)p); }
        public enum FeatureId : long { FluidDrawV6 = _f3363_.FluidDrawV6 }
        public static bool IsFeatureEnabled(FeatureId f) { return _f3369_((_f3363_)(long)f); }
        public enum FeatureIDs : long { CustomLanguages = _f3363_.CustomLanguages }
        public static bool Have(FeatureIDs f) { return _f3369_((_f3363_)(long)f); }

        // Licence questions under other names ("check licences", "usage right", "activation
        // enabled"): like checkLicense and GetLic they ask the licence runtime first (_f336c_),
        // so with the runtime unset or refusing the answer is "not licensed".
        public enum EnumModules : long { FluidDrawV7 = _f3363_.FluidDrawV7 }
        public static bool check_licences(EnumModules m) { return _f336c_((_f3363_)(long)m); }
        public enum UsageRight : long { FixedPosNumbers = _f3363_.FixedPosNumbers }
        public static bool CheckUsageRight(UsageRight r) { return _f336c_((_f3363_)(long)r); }
        public enum Product : long { FluidDrawV7 = _f3363_.FluidDrawV7 }
        public static bool _IsActEnabled(Product p) { return _f336c_((_f3363_)(long)p); }
    }
}
