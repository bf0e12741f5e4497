/*
 * Holds process-wide state for the application in one static class: feature and menu flags, folder
 * paths built from inst_path and the per-user data folder, translation lookups, GDI+ object
 * caches, id counters and temp-file bookkeeping. Feature tests through _f3369_ gate the custom
 * translation tables. Those tables are parsed from XML data sets into TranslationFiles, and
 * FileSystemWatcher events drop them again so the next lookup reloads them. The control
 * translators share language_list with TranslateText and keep each control's untranslated key in
 * its Tag, so the same UI can be translated again after a language change. Pens, brushes and fonts
 * handed out by the caches stay owned by the caches until ClearResourceCache disposes them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalriVia;
using GalriVia.Export;
using LantaLix;
using GalriVia.Options;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Drawing.Imaging;

namespace GalriVia
{
    public static partial class SharedResources
    {
        /// <summary>
        /// Lock object held around the DataSet.ReadXml call in LoadTranslationTableFile, so only
        /// one translation file is parsed at a time; any other code that locks this object waits on
        /// that parse as well.
        /// </summary>
        public static object _f334c_ = new object();
        public static bool _f334e_ = false;
        public static bool _f334f_ = false;

        /// <summary>
        /// Each named member is a distinct power of two, so features combine with | and are tested
        /// with &amp;. The long base type is needed because the members from Diagnosis (2^32)
        /// upward do not fit in 32 bits. All sets the low 44 bits, which cover every named flag.
        /// </summary>
        public enum _f3363_ : long
        {
            None = 0,
            ProductCatalog = 1,
            CustomProductDataBase = 2,
            CustomLanguages = 4,
            Dimensioning = 8,
            Terminals = 16,
            PageDivider = 32,
            PolyLines = 64,
            DetailedDesignation = 128,
            Tables = 256,
            Cables = 512,
            AutoConnectComponents = 1024,
            CrossReferences = 2048,
            SwitchingElementsTable = 4096,
            Potentials = 8192,
            Snap = 16384,
            Encryption = 32768,
            BasicUnitLength = 65536,
            _f1808_ = 131072,
            TextSizes = 262144,
            _f3289_ = 524288,
            Simulation = 1048576,
            Didactics = 2097152,
            DefineAndDeleteConnector = 4194304,
            ExpertModeSwitch = 8388608,
            AdvancedPhysicalProperties = 16777216,
            CurrentPathDisplay = 33554432,
            DebugMenu = 67108864,
            AutoDrawingFrameBorders = 134217728,
            NewFunctionalDiagramEditor =268435456,
            _f500a_ = 536870912,
            DrawingFrameEditor = 1073741824,
            Grafcet = 2147483648,
            Diagnosis = 4294967296,

            ExtendedPartNumberMapping = 8589934592,
            RenumberProjectDesignations = 17179869184,
            ObjectBrowser = 34359738368,
            FlexList = 68719476736,
            Automotive = 137438953472,
            FluidDrawV6 = 274877906944,
            FixedPosNumbers = 549755813888,
            FluidDrawV7 = 1099511627776,
            WebLibraryView = 2199023255552,
            AmericanDesignation = 4398046511104,

            All = 0xFFFFFFFFFFF,

        }

        /// <summary>
        /// The default feature set that _f3369_ consults for every flag it does not decide itself:
        /// All without the five features listed. For example, Simulation and DebugMenu test as off,
        /// while Tables, CustomLanguages and FluidDrawV7 test as on.
        /// </summary>
        public const _f3363_ _f336f_ = _f3363_.All & ~(_f3363_.Automotive | _f3363_.Diagnosis | _f3363_.AutoDrawingFrameBorders | _f3363_.DebugMenu | _f3363_.Simulation);

        /// <summary>
        /// Menu and toolbar group bits, combined and tested in the same way as _f3363_; All sets
        /// the low 24 bits, which cover every named group.
        /// </summary>
        public enum _f3364_ : int
        {
            None        = 0,
            FileEdit    = 1,
            AlignTransform = 2,
            View        = 4,
            Help        = 8,
            Draw        = 16,
            PenBrush    = 32,
            Snap        = 64,
            Dimension   = 128,
            Simulate    = 256,
            Layer       = 512,
            Diagnosis   = 1024,

            All         = 0x00FFFFFF,
        }

        /// <summary>
        /// Colour values in OLE order, with red in the lowest byte and blue in the third, so
        /// CO_LIGHTRED is 0x0000FF and CO_LIGHTBLUE is 0xFF0000. CO_TRANSPARENT and CO_BACKGROUND
        /// lie above bit 23, so neither can equal a 24-bit colour value.
        /// </summary>
        private enum OleColor : int
        {
            CO_BLACK        = 0x000000,
            CO_WHITE        = 0xFFFFFF,
            CO_DARKGRAY     = 0x808080,
            CO_LIGHTGRAY    = 0xC0C0C0,
            CO_DARKRED      = 0x000080,
            CO_LIGHTRED     = 0x0000FF,
            CO_DARKORANGE    = 0x000080,
            CO_LIGHTORANGE = 0x008080,
            CO_DARKYELLOW    = 0x008080,
            CO_LIGHTYELLOW = 0x00FFFF,
            CO_DARKGREEN      = 0x008000,
            CO_LIGHTGREEN      = 0x00FF00,
            CO_DARKBLUE    = 0x800000,
            CO_LIGHTBLUE    = 0xFF0000,
            CO_DARKVIOLET  = 0x800080,     
            CO_LIGHTVIOLET = 0xA000A0,     
            
            CO_MINT          = 0xFFFF00,    
            CO_PINK          = 0xFF00FF,    
            CO_BLUEGREEN     = 0x808000,
            
            CO_TRANSPARENT  = 0x1000000,
            CO_BACKGROUND   = 0x2000000,
        }

        public const MessageBoxIcon _f334d_ = MessageBoxIcon.Exclamation; 
        public static string _f3351_ = null; 
        public static System.Drawing.Color _f3350_ = System.Drawing.Color.FromArgb(128, 192, 192, 192);
        public static CreateDrawingFrameBordersDelegate _f1ba0_ = null;
        /// <summary>
        /// Line-width override for GetPen: while it is above zero, every pen width becomes _f3352_
        /// times the zoom and is no longer taken from the requested width. The default of -1 leaves
        /// the override off.
        /// </summary>
        public static double _f3352_ = -1;
        /// <summary>
        /// While true, GetPen returns the shared System.Drawing.Pens for thin solid lines in a few
        /// colours instead of creating and caching its own pens.
        /// </summary>
        public static bool _f3353_ = true;

        public static bool _f3354_ = false;
        public static bool _f3355_ = false;

        public static byte[] _f18e7_ = null;
        public static string _f289e_ = null;

        public static bool _f3365_ = false;
        public static bool exportCrossReferenceLinks = false;

        public static int _f338b_ = 0;

        /// <summary>
        /// Starts as every group in _f3364_ except Diagnosis; _f336e_ does not read it.
        /// </summary>
        public static _f3364_ _f3370_ = _f3364_.All & ~_f3364_.Diagnosis;
        public static void _f3356_(string str) {
        }

        public static Dictionary<string, bool> symbols_missing = new Dictionary<string, bool>();
        public static Dictionary<string, bool> connectors_missing = new Dictionary<string, bool>();

        public const string PDFDebugOut = null;

        public static double dpi_scale = 1;

        /// <summary>
        /// While true, ReplaceHelpButton moves a dialog's own help button into the caption bar and
        /// shifts the remaining buttons to close the gap.
        /// </summary>
        public static bool _f3371_ = true;
        /// <summary>
        /// When false, ReplaceHelpButton also gives dialogs a fixed dialog border, hides their
        /// taskbar entry and icon while they are not yet visible, and removes an apply button.
        /// </summary>
        public static bool ModelessDialogs = true;
        public static int _f1ac0_ = 8774;
        /// <summary>
        /// Read only through _f3373_, which maps its characters before handing the result out.
        /// </summary>
        private static string app_id_encoded = "000000004000040000400004000000000000";

        public static bool _f3376_ = false;
        public static bool use_image_cache = false;
        public static FTProject print_project = null;
        public static LantaLix.FTPdfDoc pdf_doc = null;
        public static StringBuilder SVG = null;
        public static double svg_scale = 1;
        public static double _f337b_ = 1;
        public static Dictionary<long, int> PDFObjectRefPages = null;
        public static int current_pdf_link_page = 0;
        public static string current_pdf_link_text = null;
        public static bool _f337e_ = false;
        public static int _f337f_ = 0;
        public static System.Drawing.Color _f3380_ = System.Drawing.Color.Transparent;

        public const double _f339a_ = 1.0;
        public const double _f339b_ = 1.64;
        public const double _f339c_ = 1.31;

        /// <summary>
        /// Builds the help file name in GetHelpFileName and is one of the two per-user folder names
        /// that _f346c_ can return.
        /// </summary>
        public const string ApplicationName = "FluidDraw";

        public static string _f33ea_;
        public static string folder_circuits;
        public static string folder_libraries;
        public static string folder_projects;
        public static string folder_drawing_frames;
        public static string folder_lists_and_tables;
        public static string folder_custom_databases;
        public static string folder_custom_translation_tables;
        public static string folder_project_templates;

        private static string log_file_path = Path.Combine(Path.GetTempPath(), "fluiddraw7.log");
        private static bool log_enabled = false;
        /// <summary>
        /// Names handed out by GetTempFileName. The list is locked while names are handed out and
        /// while files are deleted; the capacity of 1000 only presizes it.
        /// </summary>
        private static List<string> created_temp_files = new List<string>(1000);

        /// <summary>
        /// Builds a fresh map from fixed keys to texts in the program language. Three keys are
        /// looked up under other translation ids: "~UserName" takes the text of "~LabelUserName",
        /// and "~Password" takes the text of "~LabelPassword".
        /// </summary>
        public static Dictionary<string, string> GetCredentialsTranstations()
        {
            return new Dictionary<string, string> { 
                    { "~MessagePleaseEnterYourProxyCredentials", TransProg("~MessagePleaseEnterYourProxyCredentials")},
                    { "~ProxyCredentials", TransProg("~ProxyCredentials") },
                    { "~UserName", TransProg("~LabelUserName") },
                    { "~Password", TransProg("~LabelPassword") },
                    { "~RememberCredentials", TransProg("~RememberCredentials") },
                    { "~ButtonOK", TransProg("~ButtonOK") },
                    { "~ButtonCancel", TransProg("~ButtonCancel") }
                };
        }

        /// <summary>
        /// Takes the first component whose _f3a50_ is above zero and returns a clone of it that is
        /// upright and has one connector labelled "A". Null comes back when the circuit is null or
        /// empty, when no component qualifies, or when any step throws.
        /// </summary>
        public static FTComponent _f3357_(FTCircuit term_circ)
        {
            try
            {
                if (term_circ != null && term_circ.Components != null && term_circ.Components.Count > 0)
                {
                    foreach (FTComponent comp in term_circ.Components)
                        if (comp._f3a50_ > 0)
                        {
                            FTComponent tc = (FTComponent)comp.Clone(true, true, true);

                            double cw = tc.GraphProps.extent.Width;
                            double ch = tc.GraphProps.extent.Height;
                            // Wide symbols are turned upright. For example, an extent of 40 wide
                            // by 10 high gets layer 0 rotated by 270 degrees, and the extent is
                            // then stored as 10 wide by 40 high. Only the first layer is rotated
                            // here.
                            if (cw > ch)
                            {
                                tc.GraphProps.Layers[0]._f37ee_(270.0);
                                tc.GraphProps.extent.Width = ch;
                                tc.GraphProps.extent.Height = cw;
                            }
                            // -- anchor something to the left

                            MarkLeftmostConnector(tc);

                            // The clone is forced to the plain component type, whatever class type
                            // the source component had.
                            tc.ClassType = FTObject.ObjectType.Component;
                            return tc;
                        }
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Builds one component per entry of the circuit's _f2e48_. Each one is assembled from
        /// layers of a clone of the first component whose _f3a50_ is above zero. When _f2e48_ is
        /// null, no array is built for any component, and the loop ends with a null result.
        /// </summary>
        public static FTComponent[] _f3358_(FTCircuit term_circ)
        {
            try
            {
                if (term_circ != null && term_circ.Components != null && term_circ.Components.Count > 0)
                {
                    foreach (FTComponent comp in term_circ.Components)
                        if (comp._f3a50_ > 0)
                        {
                            List<FTComponent> term_comps = new List<FTComponent>();

                            FTComponent tc = (FTComponent)comp.Clone(true, true, true);

                            // With _f2e48_ present, the method returns an array for the first
                            // qualifying component. The array may be empty when every variant
                            // fails.
                            if (term_circ._f2e48_ != null)
                            {
                                foreach (FTCircuit.PageSetup vari in term_circ._f2e48_)
                                {
                                    try
                                    {
                                        // Each variant starts as an empty component. Its symbol
                                        // name is the variant description, and its graphics are
                                        // made only of the layers picked by its stamps, in stamp
                                        // order.
                                        FTComponent new_tc = new FTComponent(FTObject.ObjectType.Component);

                                        new_tc.DKI.sym_name = vari.description;

                                        List<FTComponent.ComponentGraphics.LayerInfo> layers = new List<FTComponent.ComponentGraphics.LayerInfo>();

                                        foreach (FTCircuit.PageSetup.PageStamp field in vari.stamps)
                                        {
                                            // A stamp whose GetLayer lookup gives null adds
                                            // nothing, so a variant can end up with fewer layers
                                            // than it has stamps.
                                            FTComponent.ComponentGraphics.LayerInfo layer = tc.GraphProps.GetLayer(field._f2e46_);
                                            if (layer != null)
                                            {
                                                var nl = (FTComponent.ComponentGraphics.LayerInfo)layer.Clone(true, true);
                                                // The copied layer is made visible, then _f37ed_,
                                                // the stamp rotation and the stamp offset are
                                                // applied to it in that order.
                                                nl.visible = true;
                                                layers.Add(nl);
                                                nl._f37ed_(field._f247_, field._f248_, false, true);
                                                nl._f37ee_(field.rotation);
                                                nl.OffsetShape(field._fde8_, field._fde9_);
                                            }
                                        }

                                        new_tc.GraphProps.Layers = layers.ToArray();

                                        // The extent is taken from the real bounds of the placed
                                        // layers, so it reflects the rotations and offsets above
                                        // rather than the source component's extent.
                                        RectangleD room = new_tc.GraphProps.GetRealExtent();
                                        new_tc.GraphProps.extent = new SizeD(room.Width, room.Height);

                                        MarkLeftmostConnector(new_tc);
                                        term_comps.Add(new_tc);
                                    }
                                    catch
                                    {
                                    }
                                }

                                return term_comps.ToArray();
                            }
                        }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The leftmost pneumatic connector by X is labelled "A". When there is no pneumatic
        /// connector, the fallback connector from GetFirstMarkedConnector gets the label instead.
        /// </summary>
        private static void MarkLeftmostConnector(FTComponent term_comp)
        {
            try
            {
                double minx = double.MaxValue;
                FTConnector conn = null;
                foreach (var z in term_comp.GetAllConnectors())
                {
                    if (z.ConnectionType == FTObject.SymbolType.Pneumatic)
                    {
                        double x = z.GraphProps._f3a8a_.X;
                        // The strict comparison keeps the first connector found when two share the
                        // smallest X.
                        if (x < minx)
                        {
                            minx = x;
                            conn = z;
                        }
                    }
                }
                // If GetFirstMarkedConnector gives null, the assignment throws and the catch
                // leaves the component without an "A" label.
                if (conn != null)
                    conn._f2e1f_ = "A";
                else
                    term_comp.GetFirstMarkedConnector()._f2e1f_ = "A";
            }
            catch
            {
            }
        }

        /// <summary>
        /// The edition's feature table (no licence is consulted here; the licence questions are
        /// in SharedResources.Features.cs). AmericanDesignation is always reported as off.
        /// DrawingFrameEditor, NewFunctionalDiagramEditor, RenumberProjectDesignations, FlexList,
        /// ObjectBrowser and FluidDrawV6 are always on. Every other flag is tested against the
        /// default set _f336f_.
        /// </summary>
        public static bool _f3369_(_f3363_ f)
        {
            // Each test (f & X) == f holds when f equals X, and it also holds when f is None, so
            // _f3369_(None) returns false at this first test. A combination such as FlexList |
            // Tables matches none of the single-flag tests and is judged against _f336f_ as a
            // whole.
            if ((f & _f3363_.AmericanDesignation) == f)
                return false;

            if ((f & _f3363_.DrawingFrameEditor) == f)
                return true;
                
            if ((f & _f3363_.NewFunctionalDiagramEditor) == f)
                return true;
            
            if ((f & _f3363_.RenumberProjectDesignations) == f)
                return true;

            if ((f & _f3363_.FlexList) == f)
                return true;            

            if ((f & _f3363_.ObjectBrowser) == f)
                return true;

            if ((f & _f3363_.FluidDrawV6) == f)
                return true;

            // Every bit of f must lie in the default set. For example, Tables | Simulation returns
            // false because Simulation is excluded from _f336f_.
            return (_f336f_ & f) == f;
        }
        /// <summary>
        /// Answers false for every flag, whatever the default feature set contains.
        /// </summary>
        public static bool _f336a_(_f3363_ f)
        {
            return false;
        }

        /// <summary>
        /// Answers true for every menu group; the _f3370_ field is not consulted.
        /// </summary>
        public static bool _f336e_(_f3364_ f)
        {
            return true;
        }

        /// <summary>
        /// The replacements run in the order written. Each '4' becomes '-', then 'q' becomes '4',
        /// 't' becomes '5' and 'w' becomes 'b'. A '4' produced from 'q' is therefore not turned
        /// into '-'.
        /// </summary>
        public static string _f3373_
        {
            get
            {
                return app_id_encoded.Replace('4', '-').Replace('q', '4').Replace('t', '5').Replace('w', 'b');
            }
        }

        /// <summary>
        /// True when either _f2da9_ or _f2daa_ is set; these are the same two flags that make
        /// _f33c0_ and _f33c1_ insert _f33be_.
        /// </summary>
        public static bool _f33bd_
        {
            get
            {
                return _f2da9_ || _f2daa_;
            }
        }

        /// <summary>
        /// Builds a 15-character string from XMLInOut.stat_str. For i from 1 to 15 it takes the
        /// second character of entry i * 13 (entries 13, 26 and so on up to 195). When _f2da9_ is
        /// set, the whole _f33be_ text goes in at position 9 instead.
        /// </summary>
        public static string _f33c0_
        {
            get
            {
                string res = "";
                for (int i = 1; i < 16; i++)
                {
                    if (i == 9 && _f2da9_)
                    {
                        res += _f33be_;
                    }
                    else
                        res += XMLInOut.stat_str[i * 13].Substring(1, 1);
                }
                return res;
            }
        }

        /// <summary>
        /// Same scheme as _f33c0_, but it takes the first character of entry i * 7 + 2 (entries 9,
        /// 16 and so on up to 107), and the _f33be_ insertion at position 9 depends on _f2daa_.
        /// </summary>
        public static string _f33c1_
        {
            get
            {
                string res = "";
                for (int i = 1; i < 16; i++)
                {
                    if (i == 9 && _f2daa_)
                    {
                        res += _f33be_;
                    }
                    else
                        res += XMLInOut.stat_str[i * 7 + 2].Substring(0, 1);
                }
                return res;
            }
        }

        public static string inst_path;

        public static string _f33e6_;

        /// <summary>
        /// The per-user root below application data. Its last part comes from _f346c_, so it
        /// changes with the FluidDrawV7 feature test.
        /// </summary>
        public static string user_data_path
        {
            get
            {
                return Path.Combine(app_data_path, _f346c_);
            }
        }

        public static string dida_net_HKCU_path;

        public const double _f33f8_ = 0.0;
        public const double _f33f9_ = 0.0;
        public const double _f33fa_ = 0.5;
        public const double _f33fb_ = 0.5;
        public const double _f33fc_ = 3;
        public const double _f33fd_ = 0.25;
        public const double _f33fe_ = -2;

        public static string _f33f7_
        {
            get { return "fluiddraw7_files.json"; }
        }
        /// <summary>
        /// Built from sym_path, so it moves to the per-user symbol folder whenever sym_path does.
        /// </summary>
        public static string variant_circs_lib_path
        {
            get { return Path.Combine(sym_path, "x_variant_circs.lib"); }
        }
        public static string bin_path
        {
            get { return Path.Combine(inst_path, "bin"); }
        }
        public static string enhance_path
        {
            get { return Path.Combine(inst_path, "Enhance"); }
        }
        public static string ppv_path
        {
            get { return Path.Combine(bin_path, "ppv"); }
        }
        public static string img_path
        {
            get { return Path.Combine(inst_path, "img"); }
        }
        public static string inst_db_path
        {
            get { return Path.Combine(inst_path, "db"); }
        }
        public static string db_path
        {
            // The per-user database folder under application data is preferred while prefer_user_folders is
            // set and the folder exists. Otherwise the installation db folder is used.
            get { return prefer_user_folders  && Directory.Exists(user_db_path) ? user_db_path : Path.Combine(inst_path, "db"); }
        }
        public static string doc_path
        {
            get { return Path.Combine(inst_path, "doc"); }
        }
        /// <summary>
        /// Always the installation db folder, unlike db_path, which may switch to the per-user
        /// folder.
        /// </summary>
        public static string _f340a_
        {
            get { return Path.Combine(inst_path, "db"); }
        }
        public static string ppx_path
        {
            get { return Path.Combine(inst_path, "ppx"); }
        }
        public static string shw_path
        {
            get { return Path.Combine(inst_path, "shw"); }
        }
        public static string _f340c_
        {
            get { return "circ"; }
        }
        public static string _f340d_
        {
            get { return "circ_tp"; }
        }
        /// <summary>
        /// The circuit folder name; circ_path combines it with inst_path.
        /// </summary>
        public static string _f340e_
        {
            get { return _f340c_; }
        }
        public static string circ_path
        {
            get { return Path.Combine(inst_path, _f340e_); }
        }
        public static string tpl_path
        {
            get { return Path.Combine(inst_path, "tpl"); }
        }
        public static string kb_path
        {
            get { return Path.Combine(inst_path, "kb"); }
        }
        public static string options_path
        {
            get { return Path.Combine(inst_path, "options"); }
        }
        public static string snd_path
        {
            get { return Path.Combine(inst_path, "snd"); }
        }
        public static string sym_path
        {
            // As with the database folder, the per-user symbol folder wins only while prefer_user_folders is
            // set and the folder exists.
            get { return prefer_user_folders && Directory.Exists(user_sym_path) ? user_sym_path : Path.Combine(inst_path, "sym"); }
        }
        public static string user_sym_path
        {
            get { return Path.Combine(user_data_path, "sym"); }
        }
        public static string user_db_path
        {
            get { return Path.Combine(user_data_path, "db"); }
        }
        /// <summary>
        /// Always under the per-user db folder, even when db_path has fallen back to the
        /// installation folder.
        /// </summary>
        public static string pic_db_file
        {
            get { return Path.Combine(user_db_path, "pic.db"); }
        }
        /// <summary>
        /// Under the per-user data root, so it follows the folder name chosen by _f346c_.
        /// </summary>
        public static string update_path
        {
            get { return Path.Combine(user_data_path, "update"); }
        }
        public static string extensions_path
        {
            get { return Path.Combine(inst_path, "Extensions"); }
        }
        public static string cpf_path
        {
            get { return Path.Combine(inst_path, "cpf"); }
        }

        public static string blockly_path
        {
            get { return Path.Combine(inst_path, "blockly"); }
        }

        /// <summary>
        /// FluidDrawV7 is in the default feature set, so the html_fd7 folder is tried first. The
        /// generic html folder is used when the preferred folder does not exist.
        /// </summary>
        public static string _f341c_
        {
            get
            {
                if (_f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    string html_fd7_path = Path.Combine(inst_path, "html_fd7");
                    if (Directory.Exists(html_fd7_path))
                        return html_fd7_path;
                }
                else
                {
                    string html_fd_path = Path.Combine(inst_path, "html_fd");
                    if (Directory.Exists(html_fd_path))
                        return html_fd_path;
                }
                return Path.Combine(inst_path, "html");
            }
        }
        /// <summary>
        /// Same folder as _f341c_, evaluated again on every read.
        /// </summary>
        public static string _f1726_
        {
            get { return _f341c_; }
        }

        /// <summary>
        /// Reads and writes language_secondary, which starts as "DE".
        /// </summary>
        public static string _f3420_
        {
            get { return language_secondary; }
            set { language_secondary = value; }
        }

        /// <summary>
        /// Only the exact upper-case code "AR" counts; TranslateControls uses this to switch tool
        /// strip items to right-to-left.
        /// </summary>
        public static bool IsArabic(string lang)
        {
            return lang == "AR";
        }

        /// <summary>
        /// Upper-cases the label only while _f33a1_ is set; otherwise the label passes through
        /// unchanged.
        /// </summary>
        public static string AdjustLabelCase(string label)
        {
            if (_f33a1_)
                return label.ToUpper();
            return label;
        }

        /// <summary>
        /// A file on disk wins. Otherwise the path below inst_path is turned into an embedded
        /// resource name, with separators replaced by dots and "GalriVia" as a prefix. For example,
        /// inst_path\tpl\a.txt becomes "GalriVia.tpl.a.txt". The result is null if no such resource
        /// exists.
        /// </summary>
        public static Stream OpenInstallFile(string file_name)
        {
            // A file that exists on disk is opened read-only and is never looked up as a resource.
            if (File.Exists(file_name))
                return new FileStream(file_name, FileMode.Open, FileAccess.Read);

            try
            {
                // This assumes file_name begins with inst_path. A shorter name makes Substring
                // throw, and the catch returns null.
                string res_path = file_name.Substring(inst_path.Length);
                if (!res_path.StartsWith(Path.DirectorySeparatorChar.ToString()))
                    res_path = Path.DirectorySeparatorChar.ToString() + res_path;
                // GetManifestResourceStream returns null when no resource has the computed name,
                // so a missing resource also ends in null.
                return System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("GalriVia" + res_path.Replace(Path.DirectorySeparatorChar, '.'));
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Like OpenInstallFile, but the embedded fallback is the resource with ".db" appended, and it is
        /// read through gzip decompression.
        /// </summary>
        public static Stream OpenPackedInstallFile(string file_name)
        {
            if (File.Exists(file_name))
                return new FileStream(file_name, FileMode.Open, FileAccess.Read);

            try
            {
                // ".db" is appended before the separators become dots. For example,
                // inst_path\tpl\a.txt becomes the resource "GalriVia.tpl.a.txt.db".
                string res_path = file_name.Substring(inst_path.Length) + ".db";
                if (!res_path.StartsWith(Path.DirectorySeparatorChar.ToString()))
                    res_path = Path.DirectorySeparatorChar.ToString() + res_path;
                // A missing resource passes null to the GZipStream constructor, which throws, and
                // the catch returns null. Decompression only happens as the stream is read, so
                // content that is not gzip data fails in the reader, not here.
                return new System.IO.Compression.GZipStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("GalriVia" + res_path.Replace(Path.DirectorySeparatorChar, '.')), System.IO.Compression.CompressionMode.Decompress);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the file as lines: from TemplateFiles when cached, from disk when the file
        /// exists, otherwise from the packed embedded resource. Null comes back for an empty name
        /// or when nothing can be read.
        /// </summary>
        public static string[] ReadInstallFileLines(string file_name)
        {
            if (string.IsNullOrEmpty(file_name))
                return null;

            // TemplateFiles doubles as the lock, so the cache check and the later Add run as one
            // step, and two threads cannot add the same key.
            lock (TemplateFiles)
            {
                string path = file_name;
                // The cache key is lower-cased, so lookups that differ only in letter case share
                // one entry; the original spelling is kept for the disk check below.
                file_name = file_name.ToLower();
                if (TemplateFiles.ContainsKey(file_name))
                    return TemplateFiles[file_name];

                // Lines read from disk are not cached, so edits to the file are seen on the next
                // call.
                if (File.Exists(path))
                    return File.ReadAllLines(path);

                try
                {
                    using (Stream stream = OpenPackedInstallFile(file_name))
                    {
                        if (stream != null)
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                List<string> lines = new List<string>();
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                    lines.Add(line);
                                reader.Close();
                                stream.Close();
                                string[] res = lines.ToArray();
                                // Only resource content is cached. The key was checked above under
                                // the same lock, so this Add cannot meet a duplicate key.
                                TemplateFiles.Add(file_name, res);
                                return res;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the raw bytes from disk, or else from the packed resource; nothing is cached.
        /// The TemplateFiles lock is taken only so that reads are serialised with
        /// ReadInstallFileLines.
        /// </summary>
        public static byte[] ReadInstallFileBytes(string file_name)
        {
            if (string.IsNullOrEmpty(file_name))
                return null;

            lock (TemplateFiles)
            {
                if (File.Exists(file_name))
                    return File.ReadAllBytes(file_name);

                try
                {
                    using (Stream stream = OpenPackedInstallFile(file_name))
                    {
                        if (stream != null)
                        {
                            using (BinaryReader reader = new BinaryReader(stream))
                            {
                                // ReadBytes stops at the end of the stream, so smaller content
                                // comes back at its real length; at most 2,000,000 bytes are
                                // returned.
                                return reader.ReadBytes(2000000);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// The file is read as an XML DataSet. The table named FTConst.Words must have a key
        /// column named FTConst.TextID, and every other column is one language whose column name
        /// is the language code.
        /// </summary>
        private static Dictionary<string, LanguageTable> LoadTranslationTableFile(string file_name)
        {
            // Custom languages are on in the default feature set. If _f3369_ rejected them, every
            // translation table method here would return null.
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            Dictionary<string, LanguageTable> tables = null;
            try
            {
                if (!string.IsNullOrEmpty(file_name) && File.Exists(file_name))
                {
                    System.Data.DataSet ds = new System.Data.DataSet();
                    lock (_f334c_)
                    {
                        System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                        // DTDs are skipped and no external resolver is set, so the file is read
                        // without fetching anything it refers to.
                        settings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                        settings.XmlResolver = null;
                        using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(file_name, settings))
                            ds.ReadXml(reader, System.Data.XmlReadMode.Auto);
                    }
                    System.Data.DataTable table = ds.Tables[FTConst.Words];
                    // One dictionary entry per language column; the key column is not counted.
                    tables = new Dictionary<string, LanguageTable>(table.Columns.Count - 1);
                    if (table != null && table.Columns.Contains(FTConst.TextID))
                    {
                        int key_column = -1;
                        int[] lang_columns = new int[table.Columns.Count - 1];
                        int n = 0;
                        foreach (System.Data.DataColumn col in table.Columns)
                        {
                            if (col.ColumnName == FTConst.TextID)
                                key_column = col.Ordinal;
                            else
                            {
                                // Language tables are keyed by column name, and each records the
                                // source file and its language code.
                                lang_columns[n++] = col.Ordinal;
                                tables[col.ColumnName] = new LanguageTable(table.Rows.Count);
                                tables[col.ColumnName].lang_file = file_name;
                                tables[col.ColumnName].lang = col.ColumnName;
                            }
                        }
                        if (key_column < 0)
                            return null;

                        for (int i = 0; i < lang_columns.Length; i++)
                        {
                            int index = lang_columns[i];
                            string lang = table.Columns[index].ToString();
                            LanguageTable trans = tables[lang];
                            foreach (System.Data.DataRow row in table.Rows)
                            {
                                // An empty cell is stored as the key plus a tab. For example, a
                                // row with key "~ButtonOK" and an empty FR cell stores
                                // "~ButtonOK\t" for FR, so every key has some text in every
                                // language.
                                string text = row[index].ToString();
                                if (string.IsNullOrEmpty(text))
                                    text = row[key_column].ToString() + "\t";
                                // Rows that repeat a key overwrite the text stored earlier, so the
                                // last such row wins.
                                trans.id_texts[row[key_column].ToString()] = text;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any read or parse failure, including a file without the Words table, makes the
                // whole file yield null.
                tables = null;
            }
            return tables;
        }

        /// <summary>
        /// Raised by the FileSystemWatcher, off the UI thread, hence the lock. Dropping the entry
        /// makes the next GetTranslationTableFile call reload the file. The entry only goes away
        /// when its key equals the lower-cased full path in the event.
        /// </summary>
        private static void OnTranslationFileChanged(object sender, FileSystemEventArgs e)
        {
            lock (TranslationFiles)
            {
                try
                {
                    string key = e.FullPath.ToLower();
                    if (TranslationFiles.ContainsKey(key))
                        TranslationFiles.Remove(key);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns all language tables of one translation file, cached by the lower-cased path. The
        /// CustomLanguages test and an empty name both give null before any file access.
        /// </summary>
        private static Dictionary<string, LanguageTable> GetTranslationTableFile(string table_file, string local_path)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;
            if (string.IsNullOrEmpty(table_file))
                return null;

            Dictionary<string, LanguageTable> tables = null;
            lock (TranslationFiles)
            {
                try
                {
                    string key = table_file.ToLower();
                    if (TranslationFiles.ContainsKey(key))
                        tables = TranslationFiles[key];
                    else
                    {
                        // A file that is not found at its stored path is looked for by name next
                        // to local_path. For example, C:\A\words.xml with local_path D:\P\x
                        // becomes D:\P\words.xml.
                        if (local_path != null && !File.Exists(table_file))
                        {
                            table_file = Path.Combine(Path.GetDirectoryName(local_path), Path.GetFileName(table_file));
                            key = table_file.ToLower();
                        }

                        // The fallback path has its own key, so a file found next to the circuit
                        // or project may already be cached under it.
                        if (TranslationFiles.ContainsKey(key))
                            tables = TranslationFiles[key];
                        else
                        {
                            tables = LoadTranslationTableFile(table_file);
                            // Only a successful load is cached, so a missing or broken file is
                            // tried again on every call.
                            if (tables != null)
                                TranslationFiles[key] = tables;

                            if (File.Exists(table_file))
                            {
                                string dir = Path.GetDirectoryName(table_file).ToLower();
                                string filter = "*" + Path.GetExtension(table_file).ToLower();
                                string watch_key = Path.Combine(dir, filter);
                                // One watcher per directory and extension, keyed like
                                // "d:\p\*.xml". fwatchers keeps a reference to each watcher, so it
                                // keeps raising events for as long as the process runs.
                                if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir) && !fwatchers.ContainsKey(watch_key))
                                {
                                    FileSystemWatcher watcher = new FileSystemWatcher(dir, filter);
                                    // Only LastWrite changes are reported, so renaming or deleting
                                    // a file does not drop its cached tables.
                                    watcher.NotifyFilter = NotifyFilters.LastWrite;
                                    watcher.Changed += OnTranslationFileChanged;
                                    watcher.EnableRaisingEvents = true;
                                    fwatchers.Add(watch_key, watcher);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    tables = null;
                }
            }
            return tables;
        }

        public static string[] GetTranslationLanguages(string table_file)
        {
            return GetTranslationLanguages(table_file, null);
        }

        /// <summary>
        /// The language codes are the file's column names other than the key column, in the
        /// dictionary's key order.
        /// </summary>
        public static string[] GetTranslationLanguages(string table_file, string lacal_path)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                Dictionary<string, LanguageTable> tables = GetTranslationTableFile(table_file, lacal_path);
                if (tables != null && tables.Keys.Count > 0)
                {
                    string[] langs = new string[tables.Keys.Count];
                    tables.Keys.CopyTo(langs, 0);
                    return langs;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Builds the language picker entries for a translation file. The first entry stands for
        /// the key column itself, followed by one entry per language, with an ident taken from
        /// idents when it has a matching name_id. Null comes back when the file has no languages or
        /// the feature is off.
        /// </summary>
        public static AdoDb.LanguageDef[] _f3430_(string table_file, AdoDb.LanguageDef[] idents)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                List<AdoDb.LanguageDef> list = new List<AdoDb.LanguageDef>();
                string[] langs = GetTranslationLanguages(table_file);
                if (langs != null && langs.Length != 0)
                {
                    Dictionary<string, string> ident_map = new Dictionary<string, string>(idents != null ? idents.Length : 0);
                    if (idents != null)
                    {
                        foreach (AdoDb.LanguageDef item in idents)
                            ident_map[item.name_id] = item.ident;
                    }

                    AdoDb.LanguageDef key_entry = default(AdoDb.LanguageDef);
                    key_entry.name_id = key_entry.ident = FTConst.TextID;
                    key_entry.display_text = TransProg(FTConst.TextID);
                    list.Add(key_entry);

                    foreach (string lang in langs)
                    {
                        AdoDb.LanguageDef entry = default(AdoDb.LanguageDef);
                        entry.name_id = lang;
                        // A language without a matching ident uses its own code as the ident.
                        entry.ident = ident_map.ContainsKey(lang) ? ident_map[lang] : lang;
                        string prog_text = TransProg(entry.name_id);
                        string own_text = _f343d_(entry.name_id, entry.ident, false);
                        // Both lookups pass translate_plain_text as false, so a column name
                        // without a leading "~" comes back unchanged from both, and display_text
                        // is just the name. Only names that begin with "~" can produce the joined
                        // "program text - own text" form.
                        if (prog_text == own_text)
                            entry.display_text = prog_text;
                        else
                            entry.display_text = prog_text + " - " + own_text;
                        list.Add(entry);
                    }
                    return list.ToArray();
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Resolves the circuit's table file and language through the project. The component's text
        /// box language, when set, overrides the circuit's language.
        /// </summary>
        public static LanguageTable GetTranslationTable(FTComponent comp, FTCircuit circ, FTProject prj)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                string table_file = circ._f2efa_(prj);
                string lang = circ._f2efb_(prj);
                if (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f22fc_ != null)
                    lang = comp.GraphProps.text_box._f22fc_;
                string local_path = circ.file_name;
                // When the project has a circuit tree, _f1e63_ is set and _f2e71_ accepts the
                // circuit, the project file replaces the circuit file as the base for the fallback
                // lookup of the table file.
                if (prj != null && prj.circuit_tree != null && prj._f1e63_ && prj._f2e71_(circ))
                    local_path = prj.file_name;
                return GetTranslationTable(table_file, lang, local_path);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same as the component overload, but without a text box override of the language.
        /// </summary>
        public static LanguageTable GetTranslationTable(FTCircuit circ, FTProject prj)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                string table_file = circ._f2efa_(prj);
                string lang = circ._f2efb_(prj);
                string local_path = circ.file_name;
                if (prj != null && prj.circuit_tree != null && prj._f1e63_ && prj._f2e71_(circ))
                    local_path = prj.file_name;
                return GetTranslationTable(table_file, lang, local_path);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// For tree nodes, the project file is the fallback base whenever the project has a circuit
        /// tree; no further project tests are made.
        /// </summary>
        public static LanguageTable GetTranslationTable(FTTreeNode node, FTProject prj)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                string table_file = node._f4348_();
                string lang = node._f4349_();
                string local_path = node.file_name;
                if (prj != null && prj.circuit_tree != null)
                    local_path = prj.file_name;
                return GetTranslationTable(table_file, lang, local_path);
            }
            catch
            {
            }
            return null;
        }

        public static LanguageTable GetTranslationTable(string table_file, string lang, string local_path)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            LanguageTable res = null;
            if (!string.IsNullOrEmpty(table_file) && !string.IsNullOrEmpty(lang))
            {
                try
                {
                    Dictionary<string, LanguageTable> tables = GetTranslationTableFile(table_file, local_path);
                    // A language that is not a column of the file gives null, as does an empty
                    // file name or an empty language.
                    if (tables != null && tables.ContainsKey(lang))
                        res = tables[lang];
                }
                catch
                {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Builds the id list for the circuit's table file, with the same project-file rule for
        /// local_path as the translation table lookup.
        /// </summary>
        public static TranslationIdList GetTranslationIdList(FTCircuit circ, FTProject prj)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                string table_file = circ._f2efa_(prj);
                string local_path = circ.file_name;
                if (prj != null && prj.circuit_tree != null && prj._f1e63_ && prj._f2e71_(circ))
                    local_path = prj.file_name;
                return GetTranslationIdList(table_file, local_path);
            }
            catch
            {
            }
            return null;
        }

        public static TranslationIdList GetTranslationIdList(FTTreeNode node, FTProject prj)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            try
            {
                string table_file = node._f4348_();
                string local_path = node.file_name;
                if (prj != null && prj.circuit_tree != null)
                    local_path = prj.file_name;
                return GetTranslationIdList(table_file, local_path);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Lists the text ids of a translation file, or null when the file cannot be loaded or has
        /// no languages.
        /// </summary>
        public static TranslationIdList GetTranslationIdList(string table_file, string local_path)
        {
            if (!_f3369_(SharedResources._f3363_.CustomLanguages))
                return null;

            TranslationIdList res = null;
            if (!string.IsNullOrEmpty(table_file))
            {
                try
                {
                    Dictionary<string, LanguageTable> tables = GetTranslationTableFile(table_file, local_path);
                    if (tables != null && tables.Count > 0)
                    {
                        res = new TranslationIdList();
                        foreach (string lang in tables.Keys)
                        {
                            res.lang_file = tables[lang].lang_file;
                            foreach (string id in tables[lang].id_texts.Keys)
                                res.ids.Add(id);
                            // Only the first language is read. LoadTranslationTableFile fills
                            // every language from the same rows, so every language holds the same
                            // ids.
                            break;
                        }
                    }
                }
                catch
                {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Opens the compiled help file for the program language, or a fixed fallback help file in
        /// bin_path when that file is missing.
        /// </summary>
        private static void OpenHelp(Control owner, int id, string anchor)
        {
            try
            {
                string chm_name = GetHelpFileName();
                string chm_path = Path.Combine(bin_path, chm_name);
                if (!File.Exists(chm_path))
                    chm_path = Path.Combine(bin_path, "FluidDrawENGB.chm");

                bool copy_local = false;
                try
                {
                    // A UNC path or a network drive makes the help open from a local copy in the
                    // temp folder. If the check itself throws, the copy is made as well.
                    if (bin_path.StartsWith(Path.DirectorySeparatorChar.ToString()) && new Uri(bin_path).IsUnc)
                        copy_local = true;
                    if (!copy_local && new DriveInfo(Directory.GetDirectoryRoot(bin_path)).DriveType == DriveType.Network)
                        copy_local = true;
                }
                catch
                {
                    copy_local = true;
                }

                if (copy_local)
                {
                    string local_chm = Path.Combine(Path.GetTempPath(), chm_name);
                    try
                    {
                        File.Copy(chm_path, local_chm, true);
                    }
                    catch
                    {
                    }
                    // A failed copy is ignored, and the temp path is used anyway.
                    chm_path = local_chm;
                }

                // 0 opens the contents, -1 the index and -2 the search page. Any other id opens
                // topic "fd_<id>.htm"; for example, 123 opens "fd_123.htm".
                if (id == 0)
                    Help.ShowHelp(owner, chm_path, HelpNavigator.TableOfContents);
                else if (id == -1)
                    Help.ShowHelp(owner, chm_path, HelpNavigator.Index);
                else if (id == -2)
                    Help.ShowHelp(owner, chm_path, HelpNavigator.Find, string.Empty);
                else
                    Help.ShowHelp(owner, chm_path, "fd_" + id.ToString() + ".htm");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hands the request to the _f1fb8_ delegate. False comes back when no delegate is set,
        /// when it returns false or when it throws.
        /// </summary>
        public static bool OpenHelp(Form owner, string key, string anchor, bool open_default)
        {
            try
            {
                if (_f1fb8_ != null && _f1fb8_(owner, key, anchor, open_default))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// True only when _f1719_ exists and contains the key; exceptions count as false.
        /// </summary>
        public static bool _f3436_(string key)
        {
            try
            {
                if (_f1719_ != null && _f1719_.ContainsKey(key))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        public static bool OpenHelp(Form owner, string key)
        {
            return OpenHelp(owner, key, null, true);
        }

        public static void OpenHelp(Control owner, int id)
        {
            OpenHelp(owner, id, null);
        }

        public static bool _f2da9_ = false;
        public static bool _f2daa_ = false;
        public static int _f33bb_ = 0;
        public static int _f33bc_ = DateTime.Now.Year - 1965;
        /// <summary>
        /// Inserted whole at position 9 of _f33c0_ or _f33c1_ while _f2da9_ or _f2daa_ is set.
        /// </summary>
        public static string _f33be_ = "Saving";
        public static string _f33bf_ = "ADJJ87EN-256";
        public static bool _f3396_ = false;
        public static bool _f3397_ = false;
        public static bool _f257b_ = true;

        public static ScrollableControl reference_device = null;
        public static Image measure_bitmap = null;

        public static int curve_resolution = 8;

        /// <summary>
        /// The en-US number format with user overrides disabled, so numbers written with it always
        /// use "." as the decimal separator, whatever the machine's settings.
        /// </summary>
        public static System.Globalization.NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;

        public static double _f3398_ = 1.0;
        public static bool _f3343_ = true;
        public static bool _f3399_ = false;
        public static bool _f339d_ = true;

        public static string default_font = "Segoe UI";
        public static string default_semibold_font = "Segoe UI Semibold";
        public static double default_line_width = 0.6;

        public static double min_pen_width = 0.24;

        /// <summary>
        /// Makes AdjustLabelCase upper-case labels while set.
        /// </summary>
        public static bool _f33a1_ = false;

        /// <summary>
        /// Handle of the latest dialog passed to ReplaceHelpButton or TranslateControls(Form).
        /// </summary>
        public static IntPtr global_dlg_handle = IntPtr.Zero;
        public static string _f1bb0_ = "";
        /// <summary>
        /// Handle of the first TabControl among the direct children of the latest form given to
        /// TranslateControls(Form).
        /// </summary>
        public static IntPtr _f33a2_ = IntPtr.Zero;

        /// <summary>
        /// When set, TranslateControls(Form) assigns this icon to each form it translates.
        /// </summary>
        public static Icon _f33a3_ = null;

        public static byte[] _f33a4_ = { 70, 84, 69, 78, 67, 0, 0, 0 }; // FTENC\0\0\0

        public static string creator_app = null;

        public static FTComponent _f33a6_ = null;
        public static FTComponent _f33a7_ = null;
        public static FTComponent _f33a8_ = null;
        public static FTComponent _f33a9_ = null;
        public static FTComponent _f33aa_ = null;
        public static FTComponent _f33ab_ = null;
        public static FTComponent _f33ac_ = null;
        public static FTComponent _f33ad_ = null;
        public static FTComponent Fitting = null;
        public static FTComponent _f33ae_ = null;
        public static FTComponent _f33af_ = null;
        public static FTProject _f33b0_ = null;
        public static FTProject StandardSymbolTree  = null;
        public static FTProject FullSymbolTree = null;

        public partial class PartNoRemap {
            public partial class PartNoRemapEntry {
                public string SymbolName;
                public string Designation;
                public bool Export_x;
                public string ObjectID;
                /// <summary>
                /// ObjectID_Value and ParentID_Value hold the first run of digits in the id
                /// strings; AddEntry orders entries by SortOrder and then by ObjectID_Value.
                /// </summary>
                public int ObjectID_Value;
                public string ParentID;
                public int ParentID_Value;
                public int SortOrder;
                public string Domain;
                public bool Standard;
                public bool Selected;

                // Hilfsmethode zur Extraktion einer Zahl
                private int ExtractNumber(string input)
                {
                    // Returns the first run of digits. For example, "M12-3" gives 12, a string
                    // without digits gives 0, and a run too large for int, such as "99999999999",
                    // fails TryParse and also gives 0.
                    var match = System.Text.RegularExpressions.Regex.Match(input, @"\d+");
                    int number;
                    return match.Success && int.TryParse(match.Value, out number)
                        ? number
                        : 0;
                }

                /// <summary>
                /// Initialisiert ein neues Mapping-Objekt
                /// </summary>
                /// <param name="sym_name">Der ursprüngliche Symbol-Name</param>
                /// <param name="designation">Die Designation/Zuordnung für das Symol</param>
                /// <param name="export">Ob dieses Symbol im Export berücksichtigt werden soll (true/false)</param>
                /// <param name="object_id">Die Objekt-ID des Symbols</param>
                /// <param name="parent_id">Die Parent-ID des Symbols (Bezug zur Modul-ID)</param>
                public PartNoRemapEntry(string sym_name, string designation, bool export, string object_id, string parent_id, string sort_order, string domain, bool standard = false)
                {
                    SymbolName = sym_name;
                    Designation = designation;
                    Export_x = export;
                    ObjectID = object_id;
                    ObjectID_Value = ExtractNumber(object_id);
                    ParentID = parent_id;
                    ParentID_Value = ExtractNumber(parent_id);
                    Domain = domain;
                    // For the one symbol name compared here, the constructor stops before
                    // SortOrder and Standard are set, so they keep their defaults of 0 and false,
                    // even when the standard argument is true.
                    if (sym_name == "00991473")
                        return;
                    // A sort order that does not parse leaves SortOrder at 0. For example, "abc"
                    // gives 0, and the next line then marks the entry as standard.
                    int.TryParse(sort_order, out SortOrder);
                    Standard = standard || SortOrder == 0;
                }

                public PartNoRemapEntry Clone()
                {
                    // A member-wise copy. Every field is a string, int or bool, so changing a
                    // field of the copy leaves the original's fields as they are.
                    return (PartNoRemapEntry)this.MemberwiseClone();
                }
                public override string ToString()
                {
                    return SymbolName == null ? "" : SymbolName;
                }
            }
            public string SymbolName;

            /// <summary>
            /// Stays null until the first AddEntry, which is why HasEntries and Entries both check
            /// for null.
            /// </summary>
            List<PartNoRemapEntry> list;
            public bool HasEntries {
                get
                {
                    return list != null && list.Count > 0;
                }
            }
            /// <summary>
            /// Yields nothing when no entry has been added yet.
            /// </summary>
            public IEnumerable<PartNoRemapEntry> Entries {
                get
                {
                    if (list != null)
                    {
                        foreach (PartNoRemapEntry item in list)
                            yield return item;
                    }
                }
            }
            /// <summary>
            /// Keeps the list sorted by SortOrder and then by ObjectID_Value. A new entry goes
            /// before the first existing entry that is greater than or equal to it, so among equal
            /// keys the newest comes first.
            /// </summary>
            public void AddEntry(PartNoRemapEntry mapping)
            {
                try
                {
                    if (list == null)
                    {
                        list = new List<PartNoRemapEntry>();
                    }
                    else
                    {
                        int pos = 0;
                        foreach (PartNoRemapEntry item in Entries)
                        {
                            // For example, with sort orders [1, 3], a new entry with 2 stops at
                            // index 1 and the list becomes [1, 2, 3]. A new 3 whose ObjectID_Value
                            // is not above the existing 3's goes in front of it.
                            if ((mapping.SortOrder < item.SortOrder || 
                                (mapping.SortOrder == item.SortOrder && mapping.ObjectID_Value <= item.ObjectID_Value)) )
                            {
                                // The insert is followed straight away by a return, so the
                                // enumeration over the modified list does not continue.
                                list.Insert(pos, mapping);
                                return;
                            }
                            pos++;
                        }
                    }

                    // Reached for the first entry and for an entry larger than all existing ones.
                    list.Add(mapping);
                }
                catch
                {
                }
            }
            public PartNoRemap(string sym_name)
            {
                SymbolName = sym_name;
            }
        }
        
        /// <summary>
        /// Part-number remappings keyed by symbol name.
        /// </summary>
        public static Dictionary<string, PartNoRemap> PartNoRemapping = new Dictionary<string, PartNoRemap>();

        public static bool _f33ba_ = false;

        public static bool VerifyFileWrite = true;

        public static int _f33e5_ = 0;
        public static long _f33e3_ = 0;
        public static long _f33e4_ = 0;

        public static bool _f33e7_ = true;
        public static Dictionary<string, string> dida_net_HKLM_path = new Dictionary<string, string>();

        public static string _f1ab1_ = "";
        public static string _f1ab2_ = "";

        /// <summary>
        /// The roaming application data folder; user_data_path and every per-user folder below it
        /// are built from this.
        /// </summary>
        public static string app_data_path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string _f22f5_ = FTConst.DesignationFormat;
        public static string _f22f6_ = FTConst.DefaultDesignationFormat;
        public static string _f22f7_ = FTConst.ProjectDesignationFormat;
        public static string _f22f9_ = FTConst.PageDesignationFormat;
        public static bool _f2585_ = FTConst.PageDesignationFlag;
        public static bool _f404_ = FTConst.DesignationFlagA;
        public static bool _f405_ = FTConst.DesignationFlagB;
        public static bool _f235a_ = FTConst.DesignationFlagC;
        public static bool _f235b_ = FTConst.DesignationFlagD;
        public static bool _f25d4_ = false;
        public static FTCircuit.DrawingLayerSet _f2584_ = new FTCircuit.DrawingLayerSet();
        /// <summary>
        /// Fallback language for TranslateText and FindTranslationKey when a "~" key is missing in
        /// the requested language.
        /// </summary>
        public static string _f3400_ = "ENUS";
        /// <summary>
        /// The language used by TransProg, GetHelpFileName and the public control translators.
        /// </summary>
        public static string language_program = "DE";
        private static string language_secondary = "DE";
        public static string _f3422_ = "";
        public static string _f3423_ = "";
        public static System.Collections.Generic.List<XMLInOut.DkiDbStruct> DKIAccessoryDB = null;
        public static object _f3401_ = new object();

        public static bool _f25a6_ = true;
        public static bool create_symbol_folder_requested = false;
        public static string create_symbol_folder = null;
        /// <summary>
        /// Lets db_path and sym_path switch to the per-user folders when those exist.
        /// </summary>
        public static bool prefer_user_folders = true;
        public static Dictionary<string, bool> MissingText = new Dictionary<string, bool>();
        public static MemoryStream _f3428_ = null;

        /// <summary>
        /// Lines read by ReadInstallFileLines, keyed by lower-cased file name. The dictionary is
        /// also used as that method's lock.
        /// </summary>
        public static Dictionary<string, string[]> TemplateFiles = new Dictionary<string, string[]>();
        /// <summary>
        /// Translation tables per file, keyed by lower-cased path. Entries are removed by
        /// OnTranslationFileChanged and refilled by GetTranslationTableFile.
        /// </summary>
        public static Dictionary<string, Dictionary<string, LanguageTable>> TranslationFiles = new Dictionary<string, Dictionary<string, LanguageTable>>();
        /// <summary>
        /// Active watchers keyed by directory plus extension filter, so each pair is watched only
        /// once.
        /// </summary>
        private static Dictionary<string, FileSystemWatcher> fwatchers = new Dictionary<string, FileSystemWatcher>();

        public static Dictionary<string, SymbolSpec> SymbolSpecification = null;

        /// <summary>
        /// UI texts per language code. Every translator returns early when the language has no
        /// entry here or its entry is null.
        /// </summary>
        public static Dictionary<string, LanguageTexts> language_list = null;

        /// <summary>
        /// Keys looked up by _f3436_.
        /// </summary>
        public static Dictionary<string, string> _f1719_ = null;

        public static Dictionary<string, string> help_anchor_mapping = new Dictionary<string, string>();

        /// <summary>
        /// Signature of the help handler stored in _f1fb8_; it returns true when it opened help.
        /// </summary>
        public delegate bool OpenBrowserHelpDelegate(Form owner, string key, string anchor, bool open_default);
        public static OpenBrowserHelpDelegate _f1fb8_ = null;

        /// <summary>
        /// A text table for one language, mapping keys, usually starting with "~", to translated
        /// texts.
        /// </summary>
        public class LanguageTexts : Dictionary<string, string>
        {
            public bool HasTranslation(string key)
            {
                // A key only counts as translated when its text is neither null nor empty, so
                // blank entries leave the original text in place.
                return key != null && Keys.Contains<string>(key) && this[key] != null && this[key].Length > 0;
            }

            /// <summary>
            /// Returns the input itself when there is no usable translation.
            /// </summary>
            public string Translate(string text)
            {
                if (HasTranslation(text))
                    text = this[text];
                return text;
            }
        }

        /// <summary>
        /// One language column of a translation file. id_texts maps text ids to texts, with empty
        /// cells already replaced by the id plus a tab.
        /// </summary>
        public class LanguageTable
        {
            public string lang_file;
            public string lang;

            public Dictionary<string, string> id_texts;

            // The names the translators and list controls use for the file and the id -> text map.
            public string file { get { return lang_file; } }
            public string Filename { get { return lang_file; } }
            public Dictionary<string, string> map { get { return id_texts; } }
            public Dictionary<string, string> Entries { get { return id_texts; } }
            public Dictionary<string, string> ReverseLookup { get { return id_texts; } }
            public Dictionary<string, string> ids_names { get { return id_texts; } }
            public string name { get { return lang_file; } }

            public LanguageTable()
            {
                id_texts = new Dictionary<string, string>();
            }

            /// <summary>
            /// Presizes the map; LoadTranslationTableFile passes the row count.
            /// </summary>
            public LanguageTable(int count)
            {
                id_texts = new Dictionary<string, string>(count);
            }
        }
        /// <summary>
        /// The text ids of a translation file together with the file they came from.
        /// </summary>
        public class TranslationIdList
        {
            public string lang_file;
            public List<string> ids;
            public string Filename { get { return lang_file; } }
            public string name { get { return lang_file; } }
            public TranslationIdList()
            {
                ids = new List<string>();
            }
            public TranslationIdList(int count)
            {
                ids = new List<string>(count);
            }
        }

        /// <summary>
        /// Read from the options on each access, so a change to the option is seen at once.
        /// </summary>
        public static bool _f1f1a_
        {
            get { return GalriVia.Options.FTOptions.EnableSymbolService.Value; }
        }

        /// <summary>
        /// Adapts a dialog's button row. The help handler is registered under the form's Name, so
        /// two forms with the same Name share one entry, and the later registration wins. The
        /// form's handle is recorded at the end even when a step above throws.
        /// </summary>
        public static void ReplaceHelpButton(Form form, Button help_button, CancelEventHandler HelpButtonClicked)
        {
            try
            {
                if (_f3371_)
                {
                    // Tool windows are changed to a fixed single border before the caption help
                    // button is enabled.
                    if (form.FormBorderStyle == FormBorderStyle.FixedToolWindow)
                        form.FormBorderStyle = FormBorderStyle.FixedSingle;

                    // Windows Forms shows the caption help button only when both the minimize and
                    // maximize boxes are off.
                    form.MinimizeBox =
                    form.MaximizeBox = false;

                    form.HelpButton = true;

                    HelpButtonHandler[form.Name] = HelpButtonClicked;
                    form.HelpButtonClicked += OnHelpButtonClicked;

                    // The hidden button's width plus its left and right margins. For example, 75 +
                    // 3 + 3 moves each button on the same row that is not anchored left by 81
                    // pixels to the right.
                    int spacing = help_button.Width + help_button.Margin.Left + help_button.Margin.Right;

                    help_button.Visible = false;
                    foreach (Control ctrl in help_button.Parent.Controls)
                    {
                        if (ctrl is Button && ctrl.Top == help_button.Top && ((ctrl.Anchor & AnchorStyles.Left) != AnchorStyles.Left ))
                        {
                            ctrl.Left += spacing; 
                        }
                    }
                }

                if (!ModelessDialogs)
                {
                    if (form.FormBorderStyle == FormBorderStyle.FixedToolWindow ||
                        form.FormBorderStyle == FormBorderStyle.FixedSingle)
                    {
                        form.FormBorderStyle = FormBorderStyle.FixedDialog;
                    }

                    // Taskbar and icon are only changed while the form is not yet shown.
                    if (!form.Visible)
                    {
                        form.ShowInTaskbar =
                        form.ShowIcon = false;
                    }

                    Button apply_button = null;
                    foreach( Control _ctrl in help_button.Parent.Controls)
                    {
                        if( _ctrl is Button && _ctrl.Top == help_button.Top)
                        {
                            // The apply button is found by its key text or by a Tag holding the
                            // key. The Tag test still finds it after TranslateControls has
                            // replaced the text, because that translator stores the original key
                            // in Tag.
                            if( _ctrl.Text == "~ButtonApply" || (_ctrl.Tag is string && (string)_ctrl.Tag == "~ButtonApply"))
                            {
                                apply_button = (Button)_ctrl;
                            }
                        }
                    }
                    if( apply_button != null )
                    {
                        int spacing = apply_button.Width + apply_button.Margin.Left + apply_button.Margin.Right;
                        apply_button.Visible = false;
                        foreach (Control ctrl in apply_button.Parent.Controls)
                        {
                            // The help button is excluded because it was already hidden and the
                            // other buttons were already shifted for it.
                            if( ctrl != help_button && ctrl is Button && ctrl.Top == apply_button.Top)
                            {
                                ctrl.Left += spacing;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Reading Handle creates the window handle if the form has none yet.
            global_dlg_handle = form.Handle;
        }

        /// <summary>
        /// Help handlers keyed by form Name, filled by ReplaceHelpButton.
        /// </summary>
        private static Dictionary<string, CancelEventHandler> HelpButtonHandler = new Dictionary<string, CancelEventHandler>();

        private static void OnHelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                if( sender is Form && HelpButtonHandler.ContainsKey(((Form)sender).Name))
                {
                    // Cancelling stops Windows Forms from switching into its question-mark pointer
                    // mode, so only the registered handler responds.
                    e.Cancel = true;
                    HelpButtonHandler[((Form)sender).Name].Invoke(sender, e);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Counts other than 1, 4, 8, 16, 24 and 32 give PixelFormat.Undefined; 16 bits always
        /// means the RGB 565 layout.
        /// </summary>
        public static PixelFormat BitsToPixelFormat(int bits)
        {
            if (bits == 1)
                return PixelFormat.Format1bppIndexed;
            if (bits == 4)
                return PixelFormat.Format4bppIndexed;
            if (bits == 8)
                return PixelFormat.Format8bppIndexed;
            if (bits == 16)
                return PixelFormat.Format16bppRgb565;
            if (bits == 24)
                return PixelFormat.Format24bppRgb;
            if (bits == 32)
                return PixelFormat.Format32bppArgb;
            return PixelFormat.Undefined;
        }

        /// <summary>
        /// Formats not listed here, such as the 48 and 64 bpp formats or 16 bpp formats other than
        /// RGB 565, give 0.
        /// </summary>
        public static int PixelFormatToBits(PixelFormat format)
        {
            if (format == PixelFormat.Format1bppIndexed)
                return 1;
            if (format == PixelFormat.Format4bppIndexed)
                return 4;
            if (format == PixelFormat.Format8bppIndexed)
                return 8;
            if (format == PixelFormat.Format16bppRgb565)
                return 16;
            if (format == PixelFormat.Format24bppRgb)
                return 24;
            // Both 32 bpp formats give 32. The reverse mapping, BitsToPixelFormat, always picks
            // Format32bppArgb for 32 bits.
            if (format == PixelFormat.Format32bppRgb)
                return 32;
            if (format == PixelFormat.Format32bppArgb)
                return 32;
            return 0;
        }

        /// <summary>
        /// Replaces a grid column header with its translation. A header without a translation is
        /// left unchanged, and no key is kept for a later pass.
        /// </summary>
        private static void TranslateControls(DataGridViewColumn col, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (dic.HasTranslation(col.HeaderText))
                {
                    col.HeaderText = dic.Translate(col.HeaderText);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates every header in the collection.
        /// </summary>
        private static void TranslateControls(DataGridViewColumnCollection columns, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                if (language_list[lang] == null)
                    return;

                foreach (DataGridViewColumn col in columns)
                    TranslateControls(col, lang);
            }
            catch
            {
            }
        }

        private static void TranslateControls(ColumnHeader col, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (dic.HasTranslation(col.Text))
                {
                    col.Text = dic.Translate(col.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates the header of every list view column in the collection.
        /// </summary>
        private static void TranslateControls(ListView.ColumnHeaderCollection collection, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                foreach (ColumnHeader col in collection)
                {
                    TranslateControls(col, lang);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates list view headers into the program language.
        /// </summary>
        public static void TransProg(ListView.ColumnHeaderCollection columns)
        {
            TranslateControls(columns, language_program);
        }

        /// <summary>
        /// Prefers the key kept in Tag. On the first pass the original text is stored in Tag before
        /// it is replaced, so a later pass in another language still translates from the key. For
        /// example, "~ButtonOK" moves to Tag, and Text becomes its translation.
        /// </summary>
        private static void TranslateControls(ToolStripMenuItem item, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (item.Tag != null && item.Tag is string && dic.HasTranslation((string)item.Tag))
                {
                    item.Text = dic.Translate((string)item.Tag);
                }
                else 
                    if (dic.HasTranslation(item.Text))
                {
                    if (item.Tag == null)
                        item.Tag = item.Text;
                    item.Text = dic.Translate(item.Text);
                }

                // Sub-menus are walked recursively, so the whole menu tree is translated.
                foreach (var ddi in item.DropDownItems)
                    if (ddi is ToolStripMenuItem)
                        TranslateControls((ToolStripMenuItem)ddi, language_program);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same Tag-first scheme as the menu item overload, without sub-items.
        /// </summary>
        private static void TranslateControls(ToolStripButton item, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (item.Tag != null && item.Tag is string && dic.HasTranslation((string)item.Tag))
                {
                    item.Text = dic.Translate((string)item.Tag);
                }
                else 
                    if (dic.HasTranslation(item.Text))
                {
                    if (item.Tag == null)
                        item.Tag = item.Text;
                    item.Text = dic.Translate(item.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same Tag-first scheme for split buttons; their drop-down items are not walked here.
        /// </summary>
        private static void TranslateControls(ToolStripSplitButton item, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (item.Tag != null && item.Tag is string && dic.HasTranslation((string)item.Tag))
                {
                    item.Text = dic.Translate((string)item.Tag);
                }
                else
                    if (dic.HasTranslation(item.Text))
                {
                    if (item.Tag == null)
                        item.Tag = item.Text;
                    item.Text = dic.Translate(item.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same Tag-first scheme for drop-down buttons.
        /// </summary>
        private static void TranslateControls(ToolStripDropDownButton item, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (item.Tag != null && item.Tag is string && dic.HasTranslation((string)item.Tag))
                {
                    item.Text = dic.Translate((string)item.Tag);
                }
                else
                    if (dic.HasTranslation(item.Text))
                {
                    if (item.Tag == null)
                        item.Tag = item.Text;
                    item.Text = dic.Translate(item.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same Tag-first scheme for tool strip labels.
        /// </summary>
        private static void TranslateControls(ToolStripLabel item, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (item.Tag != null && item.Tag is string && dic.HasTranslation((string)item.Tag))
                {
                    item.Text = dic.Translate((string)item.Tag);
                }
                else if (dic.HasTranslation(item.Text))
                {
                    if (item.Tag == null)
                        item.Tag = item.Text;
                    item.Text = dic.Translate(item.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates every item of a menu or tool strip into the program language and sets the
        /// item's reading direction from it. Nothing changes when the program language has no text
        /// table.
        /// </summary>
        public static void TranslateControls(ToolStripItemCollection menu_items)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(language_program))
                    return;

                LanguageTexts dic = language_list[language_program];
                if (dic == null)
                    return;

                foreach (ToolStripItem item in menu_items)
                {
                    // Arabic makes every item right-to-left, and any other language sets it back
                    // to left-to-right, so switching languages resets the direction.
                    if (IsArabic(language_program))
                    {
                        item.RightToLeft = RightToLeft.Yes;
                    }
                    else
                        item.RightToLeft = RightToLeft.No;

                    if (item is ToolStripMenuItem)
                        TranslateControls((ToolStripMenuItem)item, language_program);
                    if (item is ToolStripButton)
                        TranslateControls((ToolStripButton)item, language_program);
                    if (item is ToolStripSplitButton)
                        TranslateControls((ToolStripSplitButton)item, language_program);
                    if (item is ToolStripDropDownButton)
                        TranslateControls((ToolStripDropDownButton)item, language_program);
                    if (item is ToolStripLabel)
                        TranslateControls((ToolStripLabel)item, language_program);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces each string item with its program-language translation and restores the
        /// selected index afterwards, so the same position stays selected.
        /// </summary>
        public static void TranslateComboItems(ComboBox combo)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(language_program))
                    return;

                LanguageTexts dic = language_list[language_program];
                if (dic == null)
                    return;

                int sel = combo.SelectedIndex;
                List<string> l = new List<string>();
                foreach (object o in combo.Items)
                    if (o is string)
                        l.Add(TransProg((string)o));
                combo.Items.Clear();
                combo.Items.AddRange(l.ToArray());
                combo.SelectedIndex = sel;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates grid column headers into the program language.
        /// </summary>
        public static void TransProg(DataGridViewColumnCollection columns)
        {
            TranslateControls(columns, language_program);
        }

        /// <summary>
        /// Translates grid column headers into the given language.
        /// </summary>
        public static void _f343c_(DataGridViewColumnCollection columns, string lang)
        {
            TranslateControls(columns, lang);
        }

        /// <summary>
        /// Same as _f343c_ for a column collection.
        /// </summary>
        public static void _f343d_(DataGridViewColumnCollection columns, string lang)
        {
            TranslateControls(columns, lang);
        }

        /// <summary>
        /// Translates a control and all its descendants recursively. Only controls for which no
        /// direct translation is found fall through to the "~" key lookup in the program language.
        /// </summary>
        private static void TranslateControls(Control parent, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                // A combo box's own text is left alone, and only its child controls are walked.
                if (!(parent is ComboBox))
                {
                    // The first translation moves the original key into Tag. After that, Text
                    // holds the translated text, and the next branch takes the key from Tag
                    // instead.
                    if (dic.HasTranslation(parent.Text))
                    {
                        if (parent.Tag == null)
                            parent.Tag = parent.Text;
                        parent.Text = dic.Translate(parent.Text);
                    }
                    else if (parent.Tag != null && parent.Tag is string && dic.HasTranslation((string)parent.Tag))
                    {
                        // For example, a control first translated to German later shows English
                        // here, because its German text is not a key while the Tag "~ButtonOK" is.
                        parent.Text = dic.Translate((string)parent.Tag);
                    }
                    else if (parent.Text.StartsWith("~"))
                        parent.Text = TransProg(parent.Text);
                }


                foreach (Control control in parent.Controls)
                    TranslateControls(control, lang);
            }
            catch
            {
            }
        }

        public static void TranslateControls(Control parent)
        {
            TranslateControls(parent, language_program);
        }

        /// <summary>
        /// Only the caption is translated here, and no key is stored in Tag for it; child controls
        /// go through the Control overload, which keeps their keys in Tag.
        /// </summary>
        private static void TranslateControls(Form form, string lang)
        {
            try
            {
                if (language_list == null || !language_list.ContainsKey(lang))
                    return;

                LanguageTexts dic = language_list[lang];
                if (dic == null)
                    return;

                if (dic.HasTranslation(form.Text))
                {
                    form.Text = dic.Translate(form.Text);
                }

                foreach (Control control in form.Controls)
                    TranslateControls(control, lang);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prepares a dialog: it sets the shared icon, translates the form into the program
        /// language and records its handle and its first tab control.
        /// </summary>
        public static void TranslateControls(Form form)
        {
            try
            {
                if (_f33a3_ != null)
                    form.Icon = _f33a3_;
            }
            catch
            {
            }
            // RightToLeftLayout only mirrors the form while RightToLeft is Yes, so setting it on
            // every form leaves left-to-right forms unchanged.
            form.RightToLeftLayout = true;
            TranslateControls(form, language_program);
            global_dlg_handle = form.Handle;
            // Only direct children are searched, so a tab control nested in a panel is not
            // recorded.
            foreach (Control control in form.Controls)
                if (control is TabControl)
                {
                    _f33a2_ = control.Handle;
                    break;
                }
        }

        /// <summary>
        /// Keys starting with "~" are looked up directly, and plain text only when
        /// translate_plain_text is set. A "~" key missing in lang is retried once in _f3400_; that
        /// call's lang equals _f3400_, so the retry does not repeat. Null, empty, unknown languages
        /// and misses return the text unchanged.
        /// </summary>
        public static string TranslateText(string text, string lang, bool translate_plain_text = false)
        {
            try
            {
                if (!string.IsNullOrEmpty(text) && language_list != null && lang != null && language_list.ContainsKey(lang))
                {
                    LanguageTexts dic = language_list[lang];
                    if (dic != null )
                    {
                        if (text.StartsWith("~")  && dic.HasTranslation(text))
                        {
                            return dic[text];
                        }

                        if (translate_plain_text && dic.HasTranslation(text))
                        {
                            return dic[text];
                        }

                        try
                        {
                            // For example, with lang "DE" and _f3400_ "ENUS", a key missing in the
                            // DE table returns the ENUS text, or the key itself when ENUS lacks it
                            // too.
                            if (text.StartsWith("~") && _f3400_ != null && lang != _f3400_)
                            {
                                text = TranslateText(text, _f3400_);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            return text;
        }

        /// <summary>
        /// The reverse of TranslateText: it walks the keys in reverse enumeration order and returns
        /// the first "~" key whose text equals the given text. When no key matches, the text itself
        /// is returned.
        /// </summary>
        public static string FindTranslationKey(string text, string lang)
        {
            try
            {
                if (language_list != null && lang != null && language_list.ContainsKey(lang))
                {
                    LanguageTexts dic = language_list[lang];
                    if (dic != null)
                    {
                        foreach (string k in System.Linq.Enumerable.Reverse(dic.Keys))
                        {
                            if (k.StartsWith("~"))
                            {
                                if (dic[k] == text)
                                    return k;
                            }
                        }
                        try
                        {
                            // The retry in _f3400_ only happens when the text itself starts with
                            // "~".
                            if (text.StartsWith("~") && _f3400_ != null && lang != _f3400_)
                            {
                                text = FindTranslationKey(text, _f3400_);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            return text;
        }

        /// <summary>
        /// Codes are compared without regard to case: "pneu", "hyd" and "et" map to translated
        /// technology names. Any other code, and null, comes back unchanged.
        /// </summary>
        public static string TranslateTechnology(string technology)
        {
            try
            {
                string res = technology.ToUpper();

                if (res == "PNEU")
                    return TransProg("~TechnologyPneumatics");
                if (res == "HYD")
                    return TransProg("~TechnologyHydraulics");
                if (res == "ET")
                    return TransProg("~TechnologyElectricsElectronics");
            }
            catch
            {
            }
            return technology;
        }

        public static string TransProg(string text)
        {
            return TranslateText(text, language_program);
        }

        /// <summary>
        /// Translates each element into a new array. A null array makes the loop throw, and the
        /// catch returns the input as it was.
        /// </summary>
        public static String[] TransProg(String[] texts, bool part_string)
        {
            try
            {
                String[] res = new String[texts.Length];
                for (int i = 0; i < texts.Length; i++)
                {
                    if (part_string)
                        res[i] = TranslatePartString(texts[i]);
                    else
                        res[i] = TranslateText(texts[i], language_program);
                }
                return res;
            }
            catch
            {
            }
            return texts;
        }

        /// <summary>
        /// With part_string set, a non-empty text has its embedded "~" keys translated one by one;
        /// otherwise the whole text is treated as a single key.
        /// </summary>
        public static String TransProg(String text, bool part_string)
        {
            try
            {
                if (part_string && !String.IsNullOrEmpty(text))
                    return TranslatePartString(text);
            }
            catch
            {
            }
            return TranslateText(text, language_program);
        }

        /// <summary>
        /// Same as the two-argument overload, but for the given language instead of the program
        /// language.
        /// </summary>
        public static String TransProg(String text, String lang, bool part_string)
        {
            try
            {
                if (part_string && !String.IsNullOrEmpty(text))
                    return TranslatePartString(text, lang);
            }
            catch
            {
            }
            return TranslateText(text, lang);
        }
        /// <summary>
        /// Each "~word" token is replaced by its translation. One optional tab, space, parenthesis
        /// or quote on either side is kept. For example, "Press (~ButtonOK) now" becomes "Press ("
        /// plus the translation plus ") now". \w+ ends the key at the first character that is not a
        /// letter, digit or underscore.
        /// </summary>
        private static string TranslatePartString(string text)
        {
            try
            {
                // Evaluate with RegEx 
                return System.Text.RegularExpressions.Regex.Replace(text, "(?<l>[\\t \\(\']{0,1})(?<m>~\\w+)(?<r>[\\t \\)\']{0,1})", m => m.Groups["l"].Value + TranslateText(m.Groups["m"].Value, language_program) + m.Groups["r"].Value);
            }
            catch
            {
            }
            return TranslateText(text, language_program);
        }

        private static string TranslatePartString(string text, string lang)
        {
            try
            {
                // Evaluate with RegEx 
                return System.Text.RegularExpressions.Regex.Replace(text, "(?<l>[\\t \\(\']{0,1})(?<m>~\\w+)(?<r>[\\t \\)\']{0,1})", m => m.Groups["l"].Value + TranslateText(m.Groups["m"].Value, lang) + m.Groups["r"].Value);
            }
            catch
            {
            }
            return TranslateText(text, lang);
        }

        /// <summary>
        /// Translates one text into the program language, the same as TransProg(string).
        /// </summary>
        public static string _f3442_(string text)
        {
            string res = TranslateText(text, language_program);
            return res;
        }

        /// <summary>
        /// For example, with program language "DE" this gives ApplicationName + "DE.chm"; OpenHelp
        /// falls back to a fixed file when that one is missing in bin_path.
        /// </summary>
        public static string GetHelpFileName()
        {
            return ApplicationName + language_program + ".chm";
        }

        public static string _f343c_(string text, string lang)
        {
            return TranslateText(text, lang);
        }

        public static string _f343d_(string text, string lang, bool translate_plain_text = false)
        {
            return TranslateText(text, lang, translate_plain_text);
        }

        /// <summary>
        /// Guards next_id; each id counter below has its own lock object, so the counters never
        /// block one another.
        /// </summary>
        private static object id_lock = new object();
        /// <summary>
        /// Object ids start at 0x10, so values below 16 are never handed out by NewObjectId. Each
        /// counter has its own lock and increments after reading.
        /// </summary>
        private static long next_id = 0x10;
        public static long NewObjectId
        {
            get
            {
                lock (id_lock)
                {
                    return next_id++;
                }
            }
        }

        private static object connect_lock = new object();
        private static long next_connect_id = 0;
        /// <summary>
        /// Starts at 0 and has its own counter, so connect ids and object ids can share values.
        /// </summary>
        public static long NewConnectId
        {
            get
            {
                lock (connect_lock)
                {
                    return next_connect_id++;
                }
            }
        }
        /// <summary>
        /// Holds connect_lock while drawing a new id and stamping it, so every component in the
        /// list gets the same value before another caller can draw one. The lock is re-entrant, so
        /// NewConnectId taking the same lock inside does not block.
        /// </summary>
        public static long StampConnectId(FTCircuit.ComponentList<FTComponent> Components)
        {
            lock (connect_lock)
            {
                long connecting_component = NewConnectId;

                foreach (FTComponent comp in Components)
                    comp.change_count = connecting_component;

                return connecting_component;
            }
        }

        private static object serial_lock = new object();
        private static long next_serial = 1;
        /// <summary>
        /// Starts at 1, so a serial of 0 is never handed out.
        /// </summary>
        public static long NewSerial
        {
            get
            {
                lock (serial_lock)
                {
                    return next_serial++;
                }
            }
        }

        /// <summary>
        /// Recently entered texts, newest first, filled through _f3457_ and _f3456_.
        /// </summary>
        public static List<string> text_buffer = new List<string>();
        /// <summary>
        /// The distinct values from all attributes in TextBufferAttribValue, in no particular
        /// order; a new list is built on each read.
        /// </summary>
        public static List<string> _f3452_
        {
            get
            {
                HashSet<string> hs = new HashSet<string>();

                try
                {
                    foreach (KeyValuePair<string, List<string>> kv in TextBufferAttribValue)
                        foreach (string v in kv.Value)
                            hs.Add(v);
                }
                catch
                {
                }

                return hs.ToList();
            }
        }
        /// <summary>
        /// Remembered values per lower-cased attribute name.
        /// </summary>
        public static Dictionary<string, List<string>> TextBufferAttribValue = new Dictionary<string, List<string>>();
        /// <summary>
        /// The distinct comments from all attributes, built the same way as _f3452_.
        /// </summary>
        public static List<string> _f3453_
        {
            get
            {
                HashSet<string> hs = new HashSet<string>();

                try
                {
                    foreach (KeyValuePair<string, List<string>> kv in TextBufferAttribComment)
                        foreach (string v in kv.Value)
                            hs.Add(v);
                }
                catch
                {
                }

                return hs.ToList();
            }
        }
        public static Dictionary<string, List<string>> TextBufferAttribComment = new Dictionary<string, List<string>>();
        
        /// <summary>
        /// Empties the text buffer and both attribute buffers.
        /// </summary>
        public static void _f3454_()
        {
            text_buffer.Clear();
            TextBufferAttribValue.Clear();
            TextBufferAttribComment.Clear();
        }

        /// <summary>
        /// The most recent text goes first, and the buffer keeps at most 64 entries. Texts starting
        /// with "~" or FTConst.NameValueSeparator, empty texts and duplicates are not added.
        /// </summary>
        private static void AddToBuffer(List<string> buffer, string str)
        {
            try
            {
                if (str == null)
                    return;

                str = str.Trim();
                if (string.IsNullOrEmpty(str))
                    return;

                if (str != null && !str.StartsWith("~") && !str.StartsWith(FTConst.NameValueSeparator) && !string.IsNullOrEmpty(str) && !buffer.Contains(str))
                    buffer.Insert(0, str);
                // Each call adds at most one text, so removing the single entry at index 64 keeps
                // the limit. With 64 entries and a new text, the oldest one, now at index 64, is
                // dropped.
                if (buffer.Count > 64)
                    buffer.RemoveRange(64, 1);
            }
            catch
            {
            }
        }

        private static void AddToBuffer(Dictionary<string, List<string>> buffer, string attrib, string val)
        {
            try
            {
                if (attrib == null || val == null)
                    return;
                // Names are trimmed and lower-cased, so "Pressure " and "pressure" share one value
                // list; values are only trimmed.
                attrib = attrib.Trim().ToLower();
                val = val.Trim();
                if (string.IsNullOrEmpty(attrib) || string.IsNullOrEmpty(val) || attrib.StartsWith(FTConst.NameValueSeparator) || string.IsNullOrEmpty(attrib) || val.StartsWith("~") || val.StartsWith(FTConst.NameValueSeparator))
                    return;
                List<string> values;
                // New values go to the end of the attribute's list, without a size limit; repeated
                // values are not added again.
                if (buffer.TryGetValue(attrib, out values))
                {
                    if (!values.Contains(val))
                        values.Add(val);
                }
                else
                    buffer.Add(attrib, new List<string>() { val });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every copy is removed first, so the text comes back once at the front. A text that
        /// AddToBuffer rejects, such as one starting with "~", ends up only removed.
        /// </summary>
        public static void _f3456_(List<string> buffer, string Text)
        {
            try
            {
                while (buffer.Contains(Text))
                    buffer.Remove(Text);
                AddToBuffer(buffer, Text);
            }
            catch
            {
            }
        }
        public static void _f3457_(string str)
        {
            AddToBuffer(text_buffer, str);
        }

        public static void _f3458_(string attrib, string val)
        {
            AddToBuffer(TextBufferAttribValue, attrib, val);
        }

        public static void _f3459_(string attrib, string comment)
        {
            AddToBuffer(TextBufferAttribComment, attrib, comment);
        }

        /// <summary>
        /// Records the attribute's name as a recent text and its value and comment under that name;
        /// empty parts are skipped, and a null attribute throws into the catch.
        /// </summary>
        public static void _f345a_(FTComponent.ComponentAttribute attrib)
        {
            try
            {
                if (!string.IsNullOrEmpty(attrib.name))
                    _f3457_(attrib.name);
                
                if (!string.IsNullOrEmpty(attrib.value))
                    _f3458_(attrib.name, attrib.value);
                
                if (!string.IsNullOrEmpty(attrib.comment))
                    _f3459_(attrib.name, attrib.comment);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs a placeholder token with the translation key of its description.
        /// </summary>
        public struct PlaceholderInfo
        {
            public string var;
            public string descr;
            public PlaceholderInfo(string v, string d)
            {
                var = v;
                descr = d;
            }
        }

        /// <summary>
        /// Fifteen page and project placeholders with the "~" keys used to describe them.
        /// </summary>
        public static List<PlaceholderInfo> Placeholders = new List<PlaceholderInfo>{
                new PlaceholderInfo(FTConst.PlaceholderPageNumber, "~PageNumber"),
                new PlaceholderInfo(FTConst.PlaceholderPageDescription, "~DKIDescription"),
                new PlaceholderInfo(FTConst.PlaceholderPageInstallation, "~TitleInstallation"),
                new PlaceholderInfo(FTConst.PlaceholderPageCircuit, "~TitleCircuit"),
                new PlaceholderInfo(FTConst.PlaceholderPageLocation, "~TitleLocation"),
                new PlaceholderInfo(FTConst.PlaceholderPageFileName, "~LabelFileName"),
                new PlaceholderInfo(FTConst.PlaceholderPageFullFilePath, "~FullFilePath"),
                new PlaceholderInfo(FTConst.PlaceholderProjectFullFilePath, "~FullProjectPath"),
                new PlaceholderInfo(FTConst.PlaceholderPageFileDateTime, "~FileDateAndTime"),
                new PlaceholderInfo(FTConst.PlaceholderPageFileDate, "~FileDate"),
                new PlaceholderInfo(FTConst.PlaceholderPageFileTime, "~FileTime"),
                new PlaceholderInfo(FTConst.PlaceholderTotalPages, "~TotalPages"),
                new PlaceholderInfo(FTConst.PlaceholderProjectDescription, "~ProjectDescription"),
                new PlaceholderInfo(FTConst.PlaceholderParentDescription, "~ParentDescription"),
                new PlaceholderInfo(FTConst.PlaceholderUserName, "~LabelUserName")
            };

        public static bool _f346d_ {
            get;
            internal set;
        }

        public static bool _f346e_ {
            get;
            set;
        }

        public static bool _f346f_ {
            get;
            set;
        }

        public static bool _f3470_ {
            get;
            set;
        }

        /// <summary>
        /// Fonts handed out by GetFont. They stay owned by this cache until ClearResourceCache
        /// disposes them, so callers must not dispose them.
        /// </summary>
        private static List<FontEntry> font_cache = new List<FontEntry>();
        public static Font GetFont(Graphics g, String font_name, double height, FontStyle style)
        {
            lock (font_cache)
            {
                // Heights are converted from device pixels using the graphics DPI. For example, 12
                // at 96 DPI gives 12.5 and at 144 DPI gives about 8.33; without a Graphics the
                // height is used as given. DpiX is the fallback when DpiY is not positive.
                double hei = g == null ? height : height * 100 / (g.DpiY > 0 ? g.DpiY : g.DpiX);

                foreach (FontEntry entry in font_cache)
                {
                    // Cache hits compare name, style and the converted height through
                    // FTCompare._f3bf1_.
                    if (entry.name == font_name && entry.style == style && FTCompare._f3bf1_(entry.height, hei))
                    {
                        return entry.font;
                    }
                }

                try
                {
                    Font font = new Font(font_name, (float)hei, style);
                    FontEntry stx;
                    stx.font = font;
                    stx.style = style;
                    stx.name = font_name;
                    stx.height = hei;
                    font_cache.Add(stx);
                    return font;

                }
                catch
                {
                    // A Font constructor failure, such as a size of zero, gives null and adds
                    // nothing to the cache.
                    return null;
                }
            }
        }
        /// <summary>
        /// Color equality also compares whether a colour is a named known colour, so
        /// Color.FromArgb(255, 0, 0, 0) is not == Color.Black. Returning the named colour for
        /// black, white, red and transparent lets the == tests in GetPen and GetBrush match such
        /// values.
        /// </summary>
        public static System.Drawing.Color NormalizeColor(System.Drawing.Color color)
        {
            if (color.ToArgb() == System.Drawing.Color.Black.ToArgb())
                return System.Drawing.Color.Black;
            if (color.ToArgb() == System.Drawing.Color.White.ToArgb())
                return System.Drawing.Color.White;
            if (color.ToArgb() == System.Drawing.Color.Red.ToArgb())
                return System.Drawing.Color.Red;
            if (color.ToArgb() == System.Drawing.Color.Transparent.ToArgb())
                return System.Drawing.Color.Transparent;

            return color;
        }

        /// <summary>
        /// A new array on each call, so callers may change it. Every base thickness is multiplied
        /// by 6; for example, 0.25 becomes 1.5, and the list runs from 0 to 6.
        /// </summary>
        public static double[] thickness_list()
        {
            double[] thick = { 00, 0.04, 0.05, 0.1, 0.15, 0.2, _f33fd_, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0 };
            for (int i = 0; i < thick.Length; i++)
                thick[i] *= 6;
            return thick;
        }

        /// <summary>
        /// Gives the same values as thickness_list, again in a new array.
        /// </summary>
        public static double[] _f3464_()
        {
            double[] thick = { 00, 0.04, 0.05, 0.1, 0.15, 0.2, _f33fd_, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0 };
            for (int i = 0; i < thick.Length; i++)
                thick[i] *= 6;
            return thick;
        }

        /// <summary>
        /// A new array of 17 palette colours on each call.
        /// </summary>
        public static System.Drawing.Color[] _f3465_()
        {
            System.Drawing.Color[] color = { System.Drawing.Color.FromArgb(128, 0, 0),
                                               System.Drawing.Color.FromArgb(0, 128, 0),
                                               System.Drawing.Color.FromArgb(0, 0, 128),
                                               System.Drawing.Color.FromArgb(128, 128, 0),
                                               System.Drawing.Color.FromArgb(128, 0, 128),
                                               System.Drawing.Color.FromArgb(0, 128, 128),
                                               System.Drawing.Color.FromArgb(128, 128, 128),
                                               System.Drawing.Color.FromArgb(192, 192, 192),
                                               System.Drawing.Color.FromArgb(255, 0, 0),
                                               System.Drawing.Color.FromArgb(0, 255, 0),
                                               System.Drawing.Color.FromArgb(0, 0, 255),
                                               System.Drawing.Color.FromArgb(255, 255, 0),
                                               System.Drawing.Color.FromArgb(255, 128, 0),
                                               System.Drawing.Color.FromArgb(255, 0, 255),
                                               System.Drawing.Color.FromArgb(0, 255, 255),
                                               System.Drawing.Color.FromArgb(255, 255, 255),
                                               System.Drawing.Color.FromArgb(0, 0, 0)
                                             };
            return color;
        }

        private static List<PenEntry> pen_cache = new List<PenEntry>();
        /// <summary>
        /// Returns a pen owned by the cache or by System.Drawing.Pens, so callers must not dispose
        /// it. The style's end and join flags are read before the mask strips them, and the
        /// unmasked style stays part of the cache key.
        /// </summary>
        public static System.Drawing.Pen GetPen(double zoom, System.Drawing.Color color, double line_width, LineStyle style)
        {
            LineStyle orig_style = style;

            bool flat = (style & LineStyle.STY_FLAT_END) == LineStyle.STY_FLAT_END;
            bool flat_join = (style & LineStyle.STY_FLAT_JOIN) == LineStyle.STY_FLAT_JOIN;

            style = style & LineStyle.STY_BITMASK;

            float width = (float)line_width;
            // With the override on, the width is _f3352_ times zoom; for example, 2 at zoom 1.5
            // gives 3 whatever line_width was. The result is then raised to at least 0.1.
            if (_f3352_ > 0)
                width = (float)(_f3352_ * zoom);
            if (width < 0.1)
                width = 0.1f;

            // Thin solid pens in a few named colours come from System.Drawing.Pens. These are
            // shared system pens, so they are never added to pen_cache and never disposed by
            // ClearResourceCache.
            if (width <= 1 && style == LineStyle.STY_STDLINE && _f3353_)
            {
                if (color == System.Drawing.Color.Black)
                    return System.Drawing.Pens.Black;
                if (color == System.Drawing.Color.White)
                    return System.Drawing.Pens.White;
                if (color == System.Drawing.Color.DarkGray)
                    return System.Drawing.Pens.DarkGray;
                if (color == System.Drawing.Color.DarkRed)
                    return System.Drawing.Pens.DarkRed;
                if (color == System.Drawing.Color.Red)
                    return System.Drawing.Pens.Red;
                if (color == System.Drawing.Color.Orange)
                    return System.Drawing.Pens.Orange;
                if (color == System.Drawing.Color.Black)
                    return System.Drawing.Pens.Black;
            }

            // The cache is searched on every call. Each entry also records the width override and
            // the requested width, so pens made under different overrides or dash scales are kept apart.
            if( pen_cache.Count > 0)
            foreach (PenEntry q in pen_cache)
                if (q.color == color && q.width == (int)(width * 100) && q.style == orig_style && q.width_q == (int)(_f3352_ * 100) && q.line_w == (int)(line_width * 100) )
                    return q.pen;

            // Reached only on a cache miss; the new pen is added to pen_cache at the end of the
            // method.
            System.Drawing.Pen pen = new System.Drawing.Pen(color, width);

            // Caps and joins only matter for pens wider than one unit; thinner pens keep the GDI+
            // defaults.
            if (width > 1)
            {
                if (!_f3343_)
                {
                    pen.LineJoin = System.Drawing.Drawing2D.LineJoin.MiterClipped;
                    pen.MiterLimit = 1.5f;
                    pen.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.Custom;

                    // Without _f3343_, both ends get a custom cap built from a short path, with
                    // flat stroke caps, instead of the round or flat caps below.
                    System.Drawing.Drawing2D.GraphicsPath cap_path = new System.Drawing.Drawing2D.GraphicsPath();
                    cap_path.AddLine(new System.Drawing.PointF(0f, 0f), new System.Drawing.PointF(0f, 0.33f));
                    System.Drawing.Drawing2D.CustomLineCap cap = new System.Drawing.Drawing2D.CustomLineCap(null, cap_path);
                    cap.SetStrokeCaps(System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.Flat); ;
                    pen.CustomEndCap = cap;
                    pen.CustomStartCap = cap;
                }
                else
                {
                    // The flat join and flat end flags stripped from the style choose mitred joins
                    // and flat caps; otherwise joins and caps are round.
                    if (!flat_join)
                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                    else
                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.MiterClipped;
                    if (!flat)
                    {
                        pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    }
                    else
                    {
                        pen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                        pen.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                    }
                }
            }

            // GDI+ scales dash lengths by the pen width. The patterns below are given in those
            // width units.
            if (style != LineStyle.STY_STDLINE)
            {
                float[] dashes = null;
                switch (style)
                {
                    case LineStyle.STY_DOT:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                        dashes = new float[] { 3, 3 };
                        break;

                    case LineStyle.STY_DASH:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                        dashes = new float[] { 12, 3 };
                        break;

                    case LineStyle.STY_DASHDOT:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                        dashes = new float[] { 24, 3, 3, 3 };
                        break;

                    case LineStyle.STY_DIAGONAL:
                        PointD p1 = new PointD(00, 00);
                        PointD p2 = new PointD(10, 10);
                        System.Drawing.Drawing2D.LinearGradientBrush dashbrush = new System.Drawing.Drawing2D.LinearGradientBrush(p1._f332a_(), p2._f332a_(), color, System.Drawing.Color.LightGray);
                        pen.Brush = dashbrush;
                        break;
                }
                if (dashes != null)
                {
                    // For pens thinner than 1 the pattern is scaled by the width as well. For
                    // example, STY_DOT at width 0.5 becomes {1.5, 1.5}.
                    if (width < 1)
                    {
                        try
                        {
                            for (int i = 0; i < dashes.Length; i++)
                                dashes[i] *= width;
                        }
                        catch
                        {
                        }
                    }

                    // With the override on, the pattern is divided by the ratio of actual to
                    // requested width. For example, _f3352_ 2 at zoom 1 with line_width 0.5 gives
                    // width 2, a ratio of 4, and STY_DASH becomes {3, 0.75}.
                    if (_f3352_ > 0 && line_width > 0)
                    {
                        try
                        {
                            for (int i = 0; i < dashes.Length; i++)
                                dashes[i] /= (float)(width / line_width);
                    }
                        catch
                        {
                        }
                    }
                    pen.DashPattern = dashes;
                }
            }
            PenEntry q_;
            q_.pen = pen;
            q_.color = color;
            // Widths are stored as int hundredths, so values that truncate alike share a pen. For
            // example, 0.601 and 0.609 both become 60, and the second request gets the first pen.
            q_.width = (int)(width * 100);
            q_.width_q = (int)(_f3352_ * 100);
            q_.line_w = (int)(line_width * 100);
            q_.style = orig_style;
            pen_cache.Add(q_);

            return pen;
        }

        /// <summary>
        /// Zoom 1 and a requested width of 0, which is raised to 0.1. For the named colours the
        /// shared system pen is returned while _f3353_ is set.
        /// </summary>
        public static System.Drawing.Pen GetPen(System.Drawing.Color color)
        {
            return GetPen(1, color, 0, LineStyle.STY_STDLINE);
        }

        /// <summary>
        /// Zoom 1 with the given width and style.
        /// </summary>
        public static System.Drawing.Pen GetPen(System.Drawing.Color color, double width, LineStyle style)
        {
            return GetPen(1, color, width, style);
        }

        /// <summary>
        /// Zoom 1, solid line.
        /// </summary>
        public static System.Drawing.Pen GetPen(System.Drawing.Color color, double width)
        {
            return GetPen(1, color, width, LineStyle.STY_STDLINE);
        }

        /// <summary>
        /// Zoom 1 and width 0, raised to the 0.1 minimum, with the given style.
        /// </summary>
        public static System.Drawing.Pen GetPen(System.Drawing.Color color, LineStyle style)
        {
            return GetPen(1, color, 0, style);
        }

        private static List<BrushEntry> brush_cache = new List<BrushEntry>();   
        /// <summary>
        /// Black and white come from System.Drawing.Brushes. Every other colour gets one cached
        /// brush per colour value, owned by the cache until ClearResourceCache.
        /// </summary>
        public static System.Drawing.SolidBrush GetBrush(System.Drawing.Color color)
        {
            if (color == System.Drawing.Color.Black)
                return (System.Drawing.SolidBrush)(System.Drawing.Brushes.Black);
            if (color == System.Drawing.Color.White)
                return (System.Drawing.SolidBrush)(System.Drawing.Brushes.White);

            foreach (BrushEntry q in brush_cache)
                if (q.color == color)
                    return q.brush;

            System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color);
            BrushEntry q_;
            q_.brush = brush;
            q_.color = color;
            brush_cache.Add(q_);

            return brush;
        }


        /// <summary>
        /// This disposes every cached pen, brush and font and clears the image buffer table. Any
        /// Pen, Brush or Font obtained earlier from GetPen, GetBrush or GetFont is invalid after
        /// this call. The shared system pens and brushes are untouched.
        /// </summary>
        public static void ClearResourceCache()
        {
            foreach (PenEntry q in pen_cache)
            {
                q.pen.Dispose();
            }
            pen_cache.Clear();

            foreach (BrushEntry q in brush_cache)
            {
                q.brush.Dispose();
            }
            brush_cache.Clear();

            foreach (FontEntry q in font_cache)
            {
                q.font.Dispose();
            }
            font_cache.Clear();

            ImageBufferList.Clear();

            GC.Collect();
        }

        /// <summary>
        /// One of two fixed per-user folder names; since FluidDrawV7 is in the default feature set,
        /// the first name is chosen.
        /// </summary>
        public static string _f346c_
        {
            get
            {
                return SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) ? "FluidDraw7" : ApplicationName;
            }
        }

        /// <summary>
        /// Image buffers keyed by the exact path they were requested with.
        /// </summary>
        private static Dictionary<string, ImageBuffer> ImageBufferList = new Dictionary<string, ImageBuffer>();
        /// <summary>
        /// The same buffers grouped by file length, so a content comparison is only made against
        /// files of equal size.
        /// </summary>
        private static Dictionary<long, List<ImageBuffer>> ImageBufferCache = new Dictionary<long, List<ImageBuffer>>();

        /// <summary>
        /// Buffers are looked up first by exact path and then by file length. Files of the same
        /// length are compared with FTCompare.FileArrayEqual against existing buffers, so identical
        /// content under another path reuses the same buffer.
        /// </summary>
        public static ImageBuffer GetImageBuffer(string file_name, bool create)
        {
            lock (ImageBufferList)
            {
                try
                {
                    if (ImageBufferList.ContainsKey(file_name))
                        return ImageBufferList[file_name];

                    // Paths of 512 characters or more, and missing files, are not looked up
                    // further and give null.
                    if (file_name.Length < 512 && File.Exists(file_name))
                    {
                        FileInfo fi = new FileInfo(file_name);
                        if (ImageBufferCache.ContainsKey(fi.Length))
                        {
                            foreach (ImageBuffer buf in ImageBufferCache[fi.Length])
                                if (FTCompare.FileArrayEqual(file_name, buf.file_name))
                                    return buf;
                        }

                        // With create false, the lookup never adds a buffer and returns null on a
                        // miss.
                        if (!create)
                            return null;

                        // A new buffer is entered in both tables, so later requests find it by
                        // path and by length.
                        ImageBuffer new_buf = new ImageBuffer(file_name, fi.Length);
                        ImageBufferList[file_name] = new_buf;
                        if (ImageBufferCache.ContainsKey(new_buf._f3471_))
                            ImageBufferCache[new_buf._f3471_].Add(new_buf);
                        else
                            ImageBufferCache[new_buf._f3471_] = new List<ImageBuffer>() { new_buf };
                        return new_buf;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Finds an existing buffer whose file holds exactly these bytes; this overload never
        /// creates one and returns null on a miss.
        /// </summary>
        public static ImageBuffer GetImageBuffer(byte[] bytes)
        {
            lock (ImageBufferList)
            {
                try
                {
                    if (ImageBufferCache.ContainsKey(bytes.Length))
                    {
                        foreach (ImageBuffer buf in ImageBufferCache[bytes.Length])
                            if (bytes.Length == buf._f3471_ && FTCompare.ArrayFileEqual(bytes, buf.file_name))
                                return buf;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        public static void DebugLog(string str, bool delete_file = false)
        {
        }

        /// <summary>
        /// Every name handed out is recorded so that DeleteTempFiles can delete it later. Before the new
        /// name is added, one recorded entry whose file no longer exists is dropped, which keeps
        /// the list from growing without bound.
        /// </summary>
        public static string GetTempFileName()
        {
            lock (created_temp_files)
            {
                string file_name = null;
                try
                {
                    foreach (string f in created_temp_files)
                    {
                        if (!File.Exists(f))
                        {
                            created_temp_files.Remove(f);
                            break;
                        }
                    }
                    // Path.GetTempFileName creates an empty file under that name. It throws when
                    // no unique name is left, and the GUID fallback below then names a file
                    // without creating it.
                    file_name = Path.GetTempFileName();
                    created_temp_files.Add(file_name);
                    return file_name;
                }
                catch
                {
                }

                string temp_path = Path.GetTempPath();
                do
                {
                    file_name = Path.Combine(temp_path, Guid.NewGuid().ToString());
                } while (File.Exists(file_name));
                created_temp_files.Add(file_name);
                return file_name;
            }
        }

        /// <summary>
        /// Deletes each recorded file that still exists, ignoring failures per file. The names stay
        /// in the list afterwards, and GetTempFileName drops them one per call.
        /// </summary>
        public static void DeleteTempFiles()
        {
            lock (created_temp_files)
            {
                try
                {
                    foreach (string f in created_temp_files)
                    {
                        try
                        {
                            if (File.Exists(f))
                                File.Delete(f);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Records an image file and its length for GetImageBuffer; _f3471_ holds the length used
        /// to group buffers.
        /// </summary>
        public class ImageBuffer
        {
            public string file_name;
            public long _f3471_;

            public ImageBuffer(string file, long len)
            {
                file_name = file;
                _f3471_ = len;
            }

            /// <summary>
            /// When the buffer is finalized, its path entry is removed, and its file is deleted
            /// only if it lies under the temp folder, so an image in a user's own folder stays in
            /// place.
            /// </summary>
            ~ImageBuffer()
            {
                try
                {
                    SharedResources.ImageBufferList.Remove(file_name);
                    if (file_name.Length < 512 && File.Exists(file_name) && file_name.StartsWith(Path.GetTempPath()))
                        File.Delete(file_name);
                }
                catch
                {
                }
            }
        }

        public const bool _f3473_ = false;

        /// <summary>
        /// One text draw item: font, text, position, colour and horizontal and vertical alignment.
        /// </summary>
        public struct _s24_
        {
            public Font font;
            public string text;
            public int x;
            public int y;
            public System.Drawing.Color color;
            public FTComponent.ComponentGraphics.TextAlignHor _f345c_;
            public FTComponent.ComponentGraphics.TextAlignVer _f345d_;
        }

        /// <summary>
        /// Cache record for GetFont; height is the DPI-converted size.
        /// </summary>
        private struct FontEntry
        {
            public Font font;
            public string name;
            public double height;
            public FontStyle style;
        }

        /// <summary>
        /// Render hooks that start as null; they are assigned outside this class.
        /// </summary>
        public static RenderLineCacheDelegate RenderLineCache = null;
        public static RenderLinesCacheDelegate RenderLinesCache = null;
        public static RenderFillTriangleCacheDelegate RenderFillTriangleCache = null;
        public static RenderRectangleCacheDelegate RenderRectangleCache = null;
        public static RenderFillRectangleCacheDelegate RenderFillRectangleCache = null;
        public static RenderAlphaRectangleCacheDelegate RenderAlphaRectangleCache = null;
        public static RenderFillPolygonCacheDelegate RenderFillPolygonCache = null;
        public static RenderEllipseCacheDelegate RenderEllipseCache = null;
        public static RenderFillEllipseCacheDelegate RenderFillEllipseCache = null;
        public static RenderAlphaEllipseCacheDelegate RenderAlphaEllipseCache = null;
        public static RenderTexteCacheDelegate RenderTextCache = null;
        public static RenderBitmapCacheDelegate RenderBitmapCache = null;
        public static DisposeTextureDelegate DisposeTexture = null;

        public static DrawingCache global_drawing_cache = null;

        public static Point _f3382_;
        public static int _f3383_ = 100;
        public static double _f3384_ = 1.0;

        /// <summary>
        /// Shared fixed pens and brushes; ClearResourceCache does not touch them, so they live for
        /// the whole process.
        /// </summary>
        public static Pen black_pen = new Pen(Color.Black, 1);
        public static Pen red_pen = new Pen(Color.Red, 1);
        public static Pen green_pen = new Pen(Color.Green, 1);
        public static Pen dark_gray_pen = new Pen(Color.DarkGray, 1);
        public static Pen _f3385_ = new Pen(Color.FromArgb(234, 234, 234), 1);
        public static Pen dark_orange_pen = new Pen(Color.DarkOrange, 1);
        public static Pen light_green_pen = new Pen(Color.LightGreen, 1);
        public static Pen blue_pen = new Pen(Color.Blue, 1);
        public static Pen _fee2_ = new Pen(Color.FromArgb(50, 105, 200), 1);

        public static SolidBrush white_brush = new SolidBrush(Color.White);
        public static SolidBrush black_brush = new SolidBrush(Color.Black);
        public static SolidBrush blue_brush = new SolidBrush(Color.Blue);
        public static SolidBrush red_brush = new SolidBrush(Color.Red);
        public static SolidBrush light_green_brush = new SolidBrush(Color.LightGreen);
        public static SolidBrush dark_gray_brush = new SolidBrush(Color.DarkGray);
        public static SolidBrush _fee1_ = new SolidBrush(Color.FromArgb(70, 50, 105, 200));
        public static SolidBrush _f3388_ = new SolidBrush(Color.FromArgb(128, 255, 192, 0));
        public static SolidBrush dark_orange_brush = new SolidBrush(Color.DarkOrange);
        public static SolidBrush yellow_brush = new SolidBrush(Color.Yellow);
        public static SolidBrush _f338a_ = new SolidBrush(Color.FromArgb(255, 255, 127));
        public static SolidBrush _f1402_ = new SolidBrush(Color.FromArgb(216, 220, 225));
        public static SolidBrush _f1403_ = new SolidBrush(Color.FromArgb(220, 235, 246));

        public static Pen _fee4_ = new Pen(Color.FromArgb(219, 102, 13), 1);
        public static SolidBrush _fee3_ = new SolidBrush(Color.FromArgb(50, 249, 96, 11));
        public static Pen _f338c_ = new Pen(Color.FromArgb(96, 96, 96), 1);
        public static SolidBrush _f338d_ = new SolidBrush(Color.FromArgb(50, 128, 128, 128));
        public static SolidBrush _f338e_ = new SolidBrush(Color.FromArgb(255, 244, 191));
        public static SolidBrush _f338f_ = new SolidBrush(Color.FromArgb(220, 235, 246));
        public static Pen _f3390_ = new Pen(Color.FromArgb(174, 199, 233));

        public static bool[] _f3391_ = null;

        public static Pen _fee6_ = new Pen(Color.FromArgb(0, 145, 220), 1);
        public static SolidBrush _fee5_ = new SolidBrush(Color.FromArgb(50, 180, 235, 246));
        public static SolidBrush _f1406_ = new SolidBrush(Color.FromArgb(220, 255, 255, 255));

        public static object _f3392_ = new object();
        public static object _f3393_ = new object();

        /// <summary>
        /// Cache record for GetPen. width, width_q and line_w hold the actual width, the override
        /// and the requested width in int hundredths, and style is the unmasked style.
        /// </summary>
        private struct PenEntry
        {
            public Pen pen;
            public System.Drawing.Color color;
            public int width;
            public int width_q;
            public int line_w;
            public LineStyle style;
        }

        /// <summary>
        /// Cache record for GetBrush; each colour value has at most one entry.
        /// </summary>
        private struct BrushEntry
        {
            public SolidBrush brush;
            public System.Drawing.Color color;
        }

    }
}
