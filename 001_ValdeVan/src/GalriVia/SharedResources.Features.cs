using System;

namespace GalriVia
{
    public static partial class SharedResources
    {
        /// <summary>
        /// The licence runtime's answer to "is this feature licensed?". The host program, which
        /// talks to the licence runtime, hands it in at start. While it is not set, and whenever it
        /// refuses or fails, every licence question (_f336c_ and the names below that ask it)
        /// answers "not licensed".
        /// </summary>
        public static Func<_f3363_, bool> LicenseRuntime = null;

        private static bool _f336b_(_f3363_ f)
        {
            try
            {
                Func<_f3363_, bool> runtime = LicenseRuntime;
                return runtime != null && runtime(f);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A licence question: the feature is licensed only when the licence runtime grants it and
        /// the edition has it (_f3369_).
        /// </summary>
        public static bool _f336c_(_f3363_ f)
        {
            return _f336b_(f) && _f3369_(f);
        }

        // Feature questions under other callers' names: the edition's feature table.
        public static bool IsFeatureEnabled(_f3363_ f) { return _f3369_(f); }
        public static bool Has(_f3363_ f) { return _f3369_(f); }

        /// <summary>Features under the names the command-line converter and the database dialogs ask by (values of _f3363_).</summary>
        public enum Feature : long
        {
            PdfExport = _f3363_._f500a_,
            ExtendedPartNumberMapping = _f3363_.ExtendedPartNumberMapping,
            CustomProductDataBase = _f3363_.CustomProductDataBase,
            DetailedDesignation = _f3363_.DetailedDesignation,
        }
        public static bool IsFeatureEnabled(Feature f) { return _f3369_((_f3363_)(long)f); }

        // Licence questions under other callers' names.
        public static bool checkLicense(_f3363_ f) { return _f336c_(f); }

        // The PDF export state under the names the command-line converter uses.
        public static LantaLix.FTPdfDoc PdfDocument { get { return pdf_doc; } set { pdf_doc = value; } }
        public static System.Drawing.Color PdfFillColor { get { return _f3380_; } set { _f3380_ = value; } }
        /// <summary>The counting pass of a multi-page export: no page is added, only the page count is raised.</summary>
        public static bool PdfMultiPage { get { return _f337e_; } set { _f337e_ = value; } }
        public static int PdfPageCount { get { return _f337f_; } set { _f337f_ = value; } }

        /// <summary>Folder of the native simulation core; native lookups run with it as the current directory.</summary>
        public static string ASdir { get { return bin_path; } }

        /// <summary>The default factor of export scales and line thickness (1.0).</summary>
        public const double DefaultFactor = _f339a_;

        /// <summary>The user's own data folder (application data plus the product folder), where
        /// the template trees look for the user's frames, reports and project templates.</summary>
        public static string UserDataSubDirEnglish { get { return user_data_path; } }

        /// <summary>A pen of the standard line style, scaled by the zoom.</summary>
        public static System.Drawing.Pen GetPen(double zoom, System.Drawing.Color color, double line_width)
        {
            return GetPen(zoom, color, line_width, LineStyle.STY_STDLINE);
        }

        /// <summary>
        /// The viewer a drawing is rendered for when it is rendered for the cloud (web) viewer;
        /// null in the program itself. Lists use smaller header fonts when it is set.
        /// </summary>
        public static object fromCloud = null;

        /// <summary>The folder of the product databases (xdki_*.db, xdkiacc.db): db_path.</summary>
        public static string ProgramDataPath { get { return db_path; } }
        public static string DatabaseFolder { get { return db_path; } }

        /// <summary>The process id the program was started from (stored by the start).</summary>
        public static int callers_process_id = 0;

        /// <summary>Licence features under the name the start asks with; the values are those of _f3363_.</summary>
        public enum _lic : long
        {
            FluidDrawV7 = _f3363_.FluidDrawV7,
        }

        /// <summary>A licence question (_f336c_): "not licensed" unless the licence runtime grants it.</summary>
        public static bool GetLic(_lic feature) { return _f336c_((_f3363_)(long)feature); }

        /// <summary>The translations of a circuit (the other version's "PLC designation info"): GetTranslationTable.</summary>
        public static LanguageTable GetPLCDesignationInfo(FTCircuit circ, FTProject prj) { return GetTranslationTable(circ, prj); }
        public static LanguageTable GetPLCDesignationInfo(FTComponent comp, FTCircuit circ, FTProject prj) { return GetTranslationTable(comp, circ, prj); }

        private static long change_counter = 0;
        /// <summary>A new, larger stamp on every read, for marking when an object was last changed.</summary>
        public static long ChangeCounter { get { return System.Threading.Interlocked.Increment(ref change_counter); } }

        /// <summary>Width of thin auxiliary lines (the stubs of junctions): the thinnest pen width.</summary>
        public static double LineWidthThin { get { return min_pen_width; } }

        /// <summary>The lines of a text file or resource (table templates): ReadInstallFileLines.</summary>
        public static string[] readXML(string file_name) { return ReadInstallFileLines(file_name); }

        /// <summary>Curve resolution: the point count factor of tessellated ellipses and arcs (curve_resolution).</summary>
        public static double Resolution { get { return curve_resolution; } }

        /// <summary>Symbol specifications are used once the main window has loaded them.</summary>
        public static bool UseSymbolSpecification { get { return SymbolSpecification != null; } }

        public partial class PartNoRemap
        {
            public partial class PartNoRemapEntry
            {
            }
        }
    }
}
