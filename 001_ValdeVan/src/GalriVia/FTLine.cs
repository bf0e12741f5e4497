/*
 * Models one connecting line in a circuit drawing. Its route is a list of points stored as offsets
 * from the owning connector's origin, and it also carries designation and end-name texts, catalog
 * (DKI) and user attributes, and the text components that display them. Route edits
 * (NormaliseRoute, SaveRoute and _f3584_, scaling and rotation) rewrite GraphProps.point in place.
 * InsertBranch, InsertFactoryBranch and SplitAtComponent cut the route at a segment, rewire the
 * connector.connection pairs, build a second line for the tail and normalise both. Draw turns the
 * points into screen coordinates and paints the line, jump arcs, end caps, Grafcet arrows and
 * highlights. Most members read connector, which Clone leaves null, and several need the
 * points_before_move snapshot that SaveRoute takes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;
using GalriVia;
using TBN48;


namespace GalriVia
{
    public partial class FTLine : FTObject, IEnumerable
    {
        /// <summary>
        /// Holds two end records and a reversed flag. _f34fe_ and _f34ff_ swap which record they
        /// return while reversed, so callers read the ends in the current orientation without the
        /// stored data moving.
        /// </summary>
        public class LineEndPair
        {
            /// <summary>
            /// Only Reverse and _f34f7_ change this flag, and it only changes which record each
            /// accessor returns.
            /// </summary>
            bool reversed;
            public bool _f28fd_ { get { return reversed; } }
            public void Reverse() { reversed = !reversed; }
            public void _f34f7_(bool val) { reversed = val; }

            /// <summary>
            /// Both records are created up front, so _f34fe_ and _f34ff_ never return null.
            /// </summary>
            LineEndInfo first_end = new LineEndInfo(), second_end = new LineEndInfo();
            public LineEndInfo _f34fe_ { get { return !reversed ? first_end : second_end; } }
            public LineEndInfo _f34ff_ { get { return !reversed ? second_end : first_end; } }

            public int position;

            /// <summary>
            /// MemberwiseClone copies reversed and position. The two end records are then replaced
            /// with their own clones, so editing an end of the copy leaves the original untouched.
            /// </summary>
            public LineEndPair Clone()
            {
                LineEndPair clone = (LineEndPair)MemberwiseClone();
                clone.first_end = first_end.Clone();
                clone.second_end = second_end.Clone();
                return clone;
            }
             
            /// <summary>
            /// Per-end data record. Strings and the _f110e_ value are copied as they are; only the
            /// _f34fb_ array needs separate duplication.
            /// </summary>
            public class LineEndInfo
            {
                public String target;
                public long _f110e_;
                public String _f34f8_, _f34f9_, _f34fa_;
                public long[] _f34fb_;

                public LineEndInfo Clone()
                {
                    LineEndInfo clone = (LineEndInfo)MemberwiseClone();
                    // A null array stays null in the clone; otherwise the clone gets its own array
                    // that can be edited independently.
                    if (_f34fb_ != null) clone._f34fb_ = (long[])_f34fb_.Clone();
                    return clone;
                }
            }
        }

        /// <summary>
        /// Set from the constructor's tlwl argument, which is forced to false unless the
        /// FluidDrawV7 check passes.
        /// </summary>
        public bool display_in_tube_or_wiring_lists;
        public bool _f127b_;

        /// <summary>
        /// Builds "O" plus ID, and, when model info with a non-empty MoName exists, appends "_" and
        /// the name with dots and plus signs turned into underscores. Example: ID 42 and MoName
        /// "A.B+C" give "O42_A_B_C".
        /// </summary>
        public string _f34cd_
        {
            get
            {
                if (_f34d1_ == null || String.IsNullOrEmpty(_f34d1_.MoName)) return "O" + this.ID;
                return "O" + this.ID + "_" + _f34d1_.MoName.Replace(".", "_").Replace("+", "_");
            }
        }

        /// <summary>
        /// Backing text for designation. While it is null, the designation getter rebuilds it from
        /// the two connector ends and caches the result here.
        /// </summary>
        private string designation_text;

        /// <summary>
        /// With no display circuit it defers to _f34d0_. When the detailed designation is active it
        /// composes the text for display_circ through _f34e5_. Otherwise, or if anything throws, it
        /// returns the plain designation.
        /// </summary>
        public string _f34cf_(FTCircuit src_circ, FTCircuit display_circ, FTProject prj)
        {
            try
            {
                if (display_circ == null) return _f34d0_(src_circ, prj);
                if (_f34d7_ != null && _f34d7_._f39ce_)
                {
                    bool tmp;
                    // The out flag from _f34e5_ is not needed here and is discarded.
                    return _f34e5_(true, src_circ, display_circ, prj, out tmp);
                }
            }
            catch { }
            return designation;
        }

        /// <summary>
        /// Builds a throwaway FTCircuit holding the detailed designation's three ids, so _f34e5_
        /// composes the text as if the line were shown in a circuit with exactly those ids.
        /// </summary>
        public string _f34d0_(FTCircuit src_circ, FTProject prj)
        {
            try
            {
                if (_f34d7_ != null && _f34d7_._f39ce_)
                {
                    FTCircuit sub = new FTCircuit(null);
                    sub._f1292_ = _f34d7_._f1292_;
                    sub._f1293_ = _f34d7_._f1293_;
                    sub._f1294_ = _f34d7_._f1294_;

                    bool tmp;
                    return _f34e5_(true, src_circ, sub, prj, out tmp);
                }
            }
            catch { }
            return designation;
        }



        /// <summary>
        /// End-name texts: first component, first connector, second component and second connector.
        /// StoreEndNames fills them and GetEndsText joins them; they start as empty strings and are
        /// never set to null.
        /// </summary>
        public string _f34d3_ = "", _f34d4_ = "", _f34d5_ = "", _f34d6_ = "";

        /// <summary>
        /// Created only if the FluidDrawV7 check passes when the line is built, otherwise null.
        /// Most callers test for null; _f3556_ relies on its try/catch instead.
        /// </summary>
        public FTComponent.DetailedDesignation _f34d7_ = SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) ? new FTComponent.DetailedDesignation() : null;

        /// <summary>
        /// Uses the connector's connection type, or Unknown when no connector is attached, which
        /// falls to the default branch below.
        /// </summary>
        public string _f34d8_()
        {
            return _f34d8_(connector != null ? connector.ConnectionType : SymbolType.Unknown);
        }

        /// <summary>
        /// Picks the option value configured for the line type, using the US variant when _f346e_
        /// is set; any other type gets "W" or "WP". When the EN 81346-2 option is off only the
        /// first character survives, so "WP" becomes "W".
        /// </summary>
        public static string _f34d8_(FTObject.SymbolType _f211d_)
        {
            string str = "W";
            try
            {
                switch (_f211d_)
                {
                    case FTObject.SymbolType.Pneumatic:
                        if (SharedResources._f346e_) str = GalriVia.Options.FTOptions.DefaultPneumaticLineDesignationUS.Value;
                        else str = GalriVia.Options.FTOptions.DefaultPneumaticLineDesignation.Value;
                        break;
                    case FTObject.SymbolType.Hydraulic:
                        if (SharedResources._f346e_) str = GalriVia.Options.FTOptions.DefaultHydraulicLineDesignationUS.Value;
                        else str = GalriVia.Options.FTOptions.DefaultHydraulicLineDesignation.Value;
                        break;
                    case FTObject.SymbolType.Electric:
                        if (SharedResources._f346e_) str = GalriVia.Options.FTOptions.DefaultElectricLineDesignationUS.Value;
                        else str = GalriVia.Options.FTOptions.DefaultElectricLineDesignation.Value;
                        break;
                    default:
                        if (SharedResources._f346e_) str = "W";
                        else str = "WP";
                        break;
                }

                // An empty or null option value makes Substring or the call throw. The catch keeps
                // str as it was, and the check below then turns a blank result into "W".
                if (!GalriVia.Options.FTOptions.ReferenceDesignationEN81346_2.Value) str = str.Substring(0, 1);
            }
            catch { }
            // Final guarantee: the prefix is never empty or whitespace.
            if (String.IsNullOrWhiteSpace(str)) str = "W";
            return str;
        }

        /// <summary>
        /// Stores the component and connector names for both ends, swapped when the line or wire is
        /// drawn reversed. changed_flag is set only if any stored text changed.
        /// </summary>
        public bool StoreEndNames(FTConnector src_con, FTConnector _f3097_, FTCircuit circ, FTProject prj, ref bool changed_flag)
        {
            try
            {
                // A null src_con throws on the next line; the catch then returns false and leaves
                // the four fields as they were.
                FTConnector con = src_con, connection = _f3097_;
                FTComponent c = con.component;
                // Names are stored only when the other end has a component. Otherwise the method
                // returns false and nothing changes.
                if (connection != null && connection.component != null)
                {
                    FTComponent c1 = c, c2 = connection.component;
                    // A move-packed component is replaced by whatever _f399d_ returns before its
                    // names are read.
                    c1 = c1.is_move_packed ? c1._f399d_() : c1;
                    c2 = c2.is_move_packed ? c2._f399d_() : c2;

                    FTCircuit displayed_circ_1 = circ, displayed_circ_2 = circ;
                    // Without a project both display circuits stay equal to circ; with one,
                    // FindComponent supplies the circuit each component is shown in.
                    if (prj != null)
                    {
                        prj.FindComponent(c1.ID, out displayed_circ_1);
                        prj.FindComponent(c2.ID, out displayed_circ_2);
                    }
                    bool dummy;
                    // If this line has a detailed designation and the component's own detailed
                    // designation is active, the composed text is used, with this line's _f3257_
                    // flag. Otherwise the component's plain designation is used.
                    string str_c1 = _f34d7_ != null && c1._f34d7_._f39ce_ ? c1._f34e5_(_f34d7_._f3257_, displayed_circ_1, circ, prj, out dummy) : c1.designation,
                    str_c2 = _f34d7_ != null && c2._f34d7_._f39ce_ ? c2._f34e5_(_f34d7_._f3257_, displayed_circ_2, circ, prj, out dummy) : c2.designation,
                    str_con = con.designation, str_connection = connection.designation;
                    // Components with _f35c2_ set show their PotentialDesignation attribute
                    // instead of a designation.
                    if (c1._f35c2_) str_c1 = c1.GetAttributeValue(FTConst.PotentialDesignation);
                    if (c2._f35c2_) str_c2 = c2.GetAttributeValue(FTConst.PotentialDesignation);

                    // The previous values are kept so that a change can be detected after the
                    // reassignment.
                    String str0 = _f34d3_, str1 = _f34d4_, str2 = _f34d5_, str3 = _f34d6_;
                    // When the drawing flag _f351f_ or the Wire pair's reversed flag is set, the
                    // two ends are stored swapped. Null texts become empty strings either way.
                    if (GraphProps._f351f_ || (Wire != null && Wire._f28fd_))
                    {
                        _f34d3_ = str_c2 ?? "";
                        _f34d4_ = str_connection ?? "";
                        _f34d5_ = str_c1 ?? "";
                        _f34d6_ = str_con ?? "";
                    }
                    else
                    {
                        _f34d3_ = str_c1 ?? "";
                        _f34d4_ = str_con ?? "";
                        _f34d5_ = str_c2 ?? "";
                        _f34d6_ = str_connection ?? "";
                    }

                    // The flag is only ever set here, never cleared, so a caller can pass the same
                    // variable through many lines and test it once at the end.
                    if (str0 != _f34d3_ || str1 != _f34d4_ || str2 != _f34d5_ || str3 != _f34d6_) changed_flag = true;
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns the line's own _f1292_ when the detailed designation is active and _f39cb_ is
        /// clear. In every other case, including an exception, it asks the reference circuit's
        /// _f2eff_.
        /// </summary>
        public string _f34e2_(FTCircuit ref_circ, FTProject prj)
        {
            try
            {
                if (_f34d7_ != null && _f34d7_._f39ce_ && !_f34d7_._f39cb_) return _f34d7_._f1292_;
            }
            catch { }
            return ref_circ._f2eff_(prj);
        }

        /// <summary>
        /// Same pattern as _f34e2_, but using _f1294_, the _f39cd_ flag and the circuit's _f2f00_
        /// fallback.
        /// </summary>
        public string _f34e3_(FTCircuit ref_circ, FTProject prj)
        {
            try
            {
                if (_f34d7_ != null && _f34d7_._f39ce_ && !_f34d7_._f39cd_) return _f34d7_._f1294_;
            }
            catch { }
            return ref_circ._f2f00_(prj);
        }

        /// <summary>
        /// Same pattern again, using _f1293_, the _f39cc_ flag and the circuit's _f2f01_ fallback.
        /// </summary>
        public string _f34e4_(FTCircuit ref_circ, FTProject prj)
        {
            try
            {
                if (_f34d7_ != null && _f34d7_._f39ce_ && !_f34d7_._f39cc_) return _f34d7_._f1293_;
            }
            catch { }
            return ref_circ._f2f01_(prj);
        }

        /// <summary>
        /// Passes the ids through to _f34d7_._f39cf_ with the designation's own _f3257_ flag and
        /// null as the last argument. The ref arguments are this method's parameter copies, so the
        /// caller's strings never change.
        /// </summary>
        public string _f34e5_(DesignationFormat _f3240_, string _f34e6_, string src_inherited_circ_id, string src_inherited_loc_id,
            string _f34e7_, string disp_inherited_circ_id, string disp_inherited_loc_id, string _f2e30_)
        {
            return _f34d7_._f39cf_(_f3240_, _f34d7_._f3257_, ref _f34e6_, ref src_inherited_circ_id,
                ref src_inherited_loc_id, _f34e7_, disp_inherited_circ_id, disp_inherited_loc_id, _f2e30_, null);
        }

        /// <summary>
        /// Supplies the same three ids for both the source and display positions. Without
        /// FluidDrawV7 it skips composition and returns designation.
        /// </summary>
        public string _f34e5_(DesignationFormat _f3240_, string _f2414_, string _f1163_, string _f1164_, string _f2e30_)
        {
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                return _f34e5_(_f3240_, _f2414_, _f1163_, _f1164_, _f2414_, _f1163_, _f1164_, _f2e30_);
            return designation;
        }
        
        /// <summary>
        /// Joins the end names as "comp:pin/comp:pin". The colon appears only when both the
        /// component text and the pin text are non-empty, and an empty pin drops its part. Example:
        /// "Q1", "2", "", "3" give "Q1:2/3".
        /// </summary>
        public string GetEndsText()
        {
            try
            {
                string first = _f34d3_;
                string first_pin = !String.IsNullOrEmpty(first) ? ":" + _f34d4_ : _f34d4_;
                if (String.IsNullOrEmpty(_f34d4_)) first_pin = "";
                string second = _f34d5_;
                string second_pin = !String.IsNullOrEmpty(second) ? ":" + _f34d6_ : _f34d6_;
                if (String.IsNullOrEmpty(_f34d6_)) second_pin = "";
                return first + first_pin + "/" + second + second_pin;
            }
            catch
            { }
            return designation;
        }

        /// <summary>
        /// Model info; its MoName feeds _f34cd_, and Clone copies it when copy_data is set.
        /// </summary>
        public FTComponent.ComponentModelInfo _f34d1_;

        public bool _f2fcb_;
        public bool _f34d2_;

        public bool _f34e9_(FTKB _f132f_)
        {
            return false;
        }

        /// <summary>
        /// For each attribute whose display component is visible, maps the text box's horizontal
        /// and vertical alignment to a compass position. Pairs not listed, such as Center/Center or
        /// Center/Top-less combinations, keep Default. Attributes with an id are keyed by id (flag
        /// false); otherwise by name (flag true).
        /// </summary>
        public List<FTCircuit.AutoAttributeDisplay> GetShownAttributes()
        {
            List<FTCircuit.AutoAttributeDisplay> list = new List<FTCircuit.AutoAttributeDisplay>();
            try
            {
                // AllAttributes lists DKI attributes first and user attributes second, so the
                // result follows that order.
                foreach (FTComponent.ComponentAttribute a in AllAttributes)
                    if (a._f3970_ != null && a._f3970_.GraphProps.visible)
                    {
                        FTComponent.ComponentGraphics.TextAlignHor h = a._f3970_.GraphProps.text_box._f2ff8_;
                        FTComponent.ComponentGraphics.TextAlignVer v = a._f3970_.GraphProps.text_box._f2ff7_;
                        DesignationPos pos = DesignationPos.Default;
                        // Each test checks a different alignment pair, so at most one of these
                        // assignments applies.
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Left && v == FTComponent.ComponentGraphics.TextAlignVer.Bottom) pos = DesignationPos.SW;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Left && v == FTComponent.ComponentGraphics.TextAlignVer.Top) pos = DesignationPos.NW;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Left && v == FTComponent.ComponentGraphics.TextAlignVer.Center) pos = DesignationPos.W;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Right && v == FTComponent.ComponentGraphics.TextAlignVer.Bottom) pos = DesignationPos.SE;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Right && v == FTComponent.ComponentGraphics.TextAlignVer.Top) pos = DesignationPos.NE;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Right && v == FTComponent.ComponentGraphics.TextAlignVer.Center) pos = DesignationPos.E;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Center && v == FTComponent.ComponentGraphics.TextAlignVer.Bottom) pos = DesignationPos.S;
                        if (h == FTComponent.ComponentGraphics.TextAlignHor.Center && v == FTComponent.ComponentGraphics.TextAlignVer.Top) pos = DesignationPos.N;
                        FTCircuit.AutoAttributeDisplay info = null;
                        if (a.id != null) info = new FTCircuit.AutoAttributeDisplay(true, a.id, false, a._f3970_.GraphProps.text_box._f2dd3_, pos);
                        else if (a.name != null)
                            info = new FTCircuit.AutoAttributeDisplay(true, a.name, true, a._f3970_.GraphProps.text_box._f2dd3_, pos);
                        list.Add(info);
                    }
            }
            catch { }
            return list;
        }

        /// <summary>
        /// Collects text styles for every visible display text. The line's own designation text is
        /// keyed by FTConst.ObjectID. Attributes are keyed by their _f3971_ flag's text followed by
        /// id or name, so a marked attribute named "X" gets the key "TrueX".
        /// </summary>
        public Dictionary<string, FTCircuit.TextStyleProperties> GetShownAttribsProps()
        {
            Dictionary<string, FTCircuit.TextStyleProperties> text_props = new Dictionary<string, FTCircuit.TextStyleProperties>();

            // Copies the text box fields into a new TextStyleProperties. Dictionary.Add throws on
            // a repeated key, and the helper's own catch drops that entry, so the first style
            // stored for a key is kept.
            Action<string, FTComponent.ComponentGraphics> set_attr_props = delegate(string key, FTComponent.ComponentGraphics def_text_graphics)
            {
                try
                {
                    FTComponent.ComponentGraphics.FTTextBox tb = def_text_graphics.text_box;
                    FTCircuit.TextStyleProperties p = new FTCircuit.TextStyleProperties();
                    p._f2ff8_ = tb._f2ff8_;
                    p._f2ff7_ = tb._f2ff7_;
                    p.font_name = tb.font_name;
                    p._f242_ = tb._f242_;
                    p._f2dd3_ = tb._f2dd3_;
                    p.height = tb.height;
                    p.color = tb.color;
                    p._f2e82_ = tb._f2e82_;
                    p.layer = def_text_graphics.layer;
                    text_props.Add(key, p);
                }
                catch { }
            };

            try
            {
                if (_f34ef_ != null && _f34ef_.GraphProps.visible) set_attr_props(FTConst.ObjectID, _f34ef_.GraphProps);
                foreach (FTComponent.ComponentAttribute a in AllAttributes)
                    if (a._f3970_ != null && a._f3970_.GraphProps.visible)
                        set_attr_props(a._f3971_.ToString() + (a.id != null ? a.id : a.name), a._f3970_.GraphProps);
            }
            catch
            { }
            return text_props;
        }

        /// <summary>
        /// pl and tlwl only take effect when the FluidDrawV7 check passes. designation_text starts
        /// as "?" plus ID, which _f3556_, InsertBranch and InsertFactoryBranch treat as not yet
        /// named.
        /// </summary>
        public FTLine(bool pl = false, bool tlwl = false)
        {
            if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                _f127b_ = pl = tlwl = false;
            _f127b_ = pl;
            display_in_tube_or_wiring_lists = tlwl;
            designation_text = "?" + ID;

            // Identifies this object as a line in the shared object model and gives it an empty
            // DKI container, so DKI is non-null after construction.
            ClassType = ObjectType.Line;
            DKI = new FTComponent.DkiInfo();
        }

        public override string ToString()
        {
            return designation;
        }
        /// <summary>
        /// Returns the cached text. If it is null and both ends are connected, it builds
        /// "comp.pin_comp.pin", using the connector designation or _f2e1f_ when that is empty, and
        /// caches it. Example: "A1" pin "1" to "B2" pin "" with _f2e1f_ "P" gives "A1.1_B2.P".
        /// </summary>
        public string designation
        {
            get
            {
                if (designation_text != null) return designation_text;
                else if (connector != null && connector.connection != null)
                {
                    FTConnector con = connector, connection = con.connection;
                    FTComponent c = con.component, c1 = connection.component;
                    String str = "", str1 = "";

                    if (con.designation != null && con.designation.Length > 0)
                        str = c.designation + "." + con.designation;
                    else
                        str = c.designation + "." + con._f2e1f_;

                    if (connection.designation != null && connection.designation.Length > 0)
                        str1 = c1.designation + "." + connection.designation;
                    else
                        str1 = c1.designation + "." + connection._f2e1f_;

                    return designation_text = str + "_" + str1;
                }
                // Null only when no text is cached and the line has no connected pair to build one
                // from.
                return null;
            }
            set
            {
                designation_text = value;
            }
        }

        /// <summary>
        /// Each Is… property below compares the start connector's ConnectionType with one type and
        /// is false when no connector is attached; the far end's type is not consulted.
        /// </summary>
        public bool IsElectric
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Electric;
            }
        }

        public bool IsElectricSinglePole
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.ElectricSinglePole;
            }
        }

        public bool IsPneumatic
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Pneumatic;
            }
        }

        public bool IsHydraulic
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Hydraulic;
            }
        }

        /// <summary>
        /// Covers pneumatic and hydraulic only; electric and the other types are not fluid.
        /// </summary>
        public bool IsFluid
        {
            get
            {
                return IsPneumatic || IsHydraulic;
            }
        }

        public bool IsDigital
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Digital;
            }
        }

        public bool IsGrafcet
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Grafcet;
            }
        }

        public bool IsRotational
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Rotational;
            }
        }

        public bool IsMechanical
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Mechanical;
            }
        }
        public bool IsMechanical1d
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.Mechanical1d;
            }
        }

        public bool IsContactConnection
        {
            get
            {
                return connector != null && connector.ConnectionType == SymbolType.ContactConnection;
            }
        }

        /// <summary>
        /// Depth-first search along connections for a component with _f35d0_ set. It passes through
        /// _e164_ components, the kind InsertBranch creates, by continuing from each of their other
        /// connectors. Returns false when no target is found or on any error.
        /// </summary>
        bool ReachesUpwardTarget(FTConnector con, Dictionary<long, bool> visited)
        {
            try
            {
                // The connector is marked before any recursion, so a loop of connections leads
                // back to a visited ID and stops.
                visited[con.ID] = true;
                if (con.component != null)
                {
                    if (con.component._f35d0_) return true;
                    if (con.connection != null && !visited.ContainsKey(con.connection.ID) && ReachesUpwardTarget(con.connection, visited)) return true;
                    if (con.component.ClassType == FTObject.ObjectType._e164_)
                    {
                        foreach (FTConnector c in con.component.GetAllConnectors())
                        {
                            if (c == con) continue;
                            if (c.connection != null && !visited.ContainsKey(c.connection.ID) && ReachesUpwardTarget(c.connection, visited)) return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }
        bool ReachesUpwardTarget(FTConnector con)
        {
            return ReachesUpwardTarget(con, new Dictionary<long, bool>());
        }

        /// <summary>
        /// Same walk as ReachesUpwardTarget, but the target is a component with _f35d2_ or _f35d3_
        /// set.
        /// </summary>
        bool ReachesDownwardTarget(FTConnector con, Dictionary<long, bool> visited)
        {
            try
            {
                visited[con.ID] = true;
                if (con.component != null)
                {
                    if (con.component._f35d2_ || con.component._f35d3_) return true;
                    if (con.connection != null && !visited.ContainsKey(con.connection.ID) && ReachesDownwardTarget(con.connection, visited)) return true;
                    if (con.component.ClassType == FTObject.ObjectType._e164_)
                    {
                        foreach (FTConnector c in con.component.GetAllConnectors())
                        {
                            if (c == con) continue;
                            if (c.connection != null && !visited.ContainsKey(c.connection.ID) && ReachesDownwardTarget(c.connection, visited)) return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }
        bool ReachesDownwardTarget(FTConnector con)
        {
            return ReachesDownwardTarget(con, new Dictionary<long, bool>());
        }

        /// <summary>
        /// True for a Grafcet line that qualifies as running downward. Both ends must exist, and
        /// neither may be an _e164_ with _f35c8_; the ends may not both be _f35d0_ or both _f35d2_.
        /// The start needs _f35c5_ or _e164_ and the far end _f35c6_ or _e164_. GetLineDirection
        /// must not be 2 at the start or 8 at the far end, unless that end is _e164_. The start
        /// centre needs a smaller Y, and the downward search must succeed.
        /// </summary>
        public bool _f350d_
        {
            get
            {
                try
                {
                    if (connector == null || connector.connection == null || connector.component == null)
                        return false;
                    if (connector.component.ClassType == FTObject.ObjectType._e164_ && connector.component._f35c8_) return false;
                    if (connector.connection.component.ClassType == FTObject.ObjectType._e164_ && connector.connection.component._f35c8_) return false;
                    if (connector.component._f35d0_ && connector.connection.component._f35d0_) return false;
                    if (connector.component._f35d2_ && connector.connection.component._f35d2_) return false;
                    bool a = (connector.ConnectionType == SymbolType.Grafcet && (connector.component._f35c5_ || connector.component.ClassType == FTObject.ObjectType._e164_));
                    bool b = (connector.connection.ConnectionType == SymbolType.Grafcet && (connector.connection.component._f35c6_ || connector.connection.component.ClassType == FTObject.ObjectType._e164_));
                    bool c = (connector.GetLineDirection() != 2 || connector.component.ClassType == FTObject.ObjectType._e164_), d = (connector.connection.GetLineDirection() != 8 || connector.connection.component.ClassType == FTObject.ObjectType._e164_);
                    return a && c && b && d && connector.component.GraphProps.center.Y < connector.connection.component.GraphProps.center.Y && ReachesDownwardTarget(connector);
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Mirror of _f350d_. The _f35c5_ and _f35c6_ roles swap, direction codes 8 and 2 are used,
        /// the start centre needs a larger Y, and the upward search must succeed. Draw uses both
        /// properties to choose arrow direction.
        /// </summary>
        public bool _f3512_
        {
            get
            {
                try
                {
                    if (connector == null || connector.connection == null || connector.component == null)
                        return false;
                    if (connector.component.ClassType == FTObject.ObjectType._e164_ && connector.component._f35c8_) return false;
                    if (connector.connection.component.ClassType == FTObject.ObjectType._e164_ && connector.connection.component._f35c8_) return false;
                    if (connector.component._f35d0_ && connector.connection.component._f35d0_) return false;
                    if (connector.component._f35d2_ && connector.connection.component._f35d2_) return false;
                    bool a = (connector.ConnectionType == SymbolType.Grafcet && (connector.component._f35c6_ || connector.component.ClassType == FTObject.ObjectType._e164_));
                    bool b = (connector.connection.ConnectionType == SymbolType.Grafcet && (connector.connection.component._f35c5_ || connector.connection.component.ClassType == FTObject.ObjectType._e164_));
                    bool c = (connector.GetLineDirection() != 8 || connector.component.ClassType == FTObject.ObjectType._e164_), d = (connector.connection.GetLineDirection() != 2 || connector.connection.component.ClassType == FTObject.ObjectType._e164_);
                    return a && c && b && d && connector.component.GraphProps.center.Y > connector.connection.component.GraphProps.center.Y && ReachesUpwardTarget(connector);
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Copies a catalog record into DKI attributes, labelled through _f343d_ in the given
        /// language. When part number, type or _f1f2a_ is non-empty, the same-named user attribute
        /// is removed, so _f34eb_, which checks user attributes first, finds the DKI value.
        /// </summary>
        public void WriteCatalogAttributes(XMLInOut.DkiDbStruct dbs, string lang, bool _f22fe_)
        {
            FTLine line = this;
            line.DKI._f1c96_ = dbs._f3a00_;
            line.DKI.part_nr = dbs.partno;
            line.DKI.SetAttribute(FTConst.DKIPartNumber, SharedResources._f343d_(FTConst.DKIPartNumber, lang, false), dbs.partno, "");
            if (!String.IsNullOrEmpty(dbs.partno)) line._f3516_(FTConst.DKIPartNumber);
            // A custom part number is written only when the record holds exactly one.
            if (dbs._f1733_ != null && dbs._f1733_.Count == 1)
                line.DKI.SetAttribute(FTConst.DKICustomPartNumber, SharedResources._f343d_(FTConst.DKICustomPartNumber, lang, false), dbs._f1733_[0].ToString(), "");
            // The item count is written unless _f1f26_ is set.
            if (!dbs._f1f26_)
                line.DKI.SetAttribute("~DKIAmountOfItems", SharedResources._f343d_("~DKIAmountOfItems", lang, false), dbs.count.ToString(), "");
            if (dbs.ident1 != null && dbs.ident1.Length > 0) line.DKI.SetAttribute(FTConst.DKIIdentCode1, SharedResources._f343d_(FTConst.DKIIdentCode1, lang, false), dbs.ident1, "");
            // The list price is written only when _f22fe_ is set; NumberText.Price receives the
            // localised "on request" text to use when needed.
            if (_f22fe_) line.DKI.SetAttribute(FTConst.DKIListPriceUnitEUR, SharedResources._f343d_(FTConst.DKIListPriceUnitEUR, lang, false), NumberText.Price(dbs.value1, SharedResources._f343d_("~DKIOnRequest", lang, false)), "");
            line.DKI.SetAttribute(FTConst.DKIType, SharedResources._f343d_(FTConst.DKIType, lang, false), dbs.type, "");
            if (!String.IsNullOrEmpty(dbs.type)) line._f3516_(FTConst.DKIType);

            line.DKI.SetAttribute(FTConst._f3fd1_, SharedResources._f343d_(FTConst._f3fd1_, lang, false), dbs._f1f2a_, "");
            if (!String.IsNullOrEmpty(dbs._f1f2a_)) line._f3516_(FTConst._f3fd1_);
            line.DKI.SetAttribute(FTConst.DKIOther, SharedResources._f343d_(FTConst.DKIOther, lang, false), dbs._f1f2b_, "");

            // _f1c96_ was just copied from dbs._f3a00_. When it is null, a fixed supplier name is
            // stored as a user attribute instead.
            if (line.DKI._f1c96_ == null) line.SetAttribute(FTConst.DKISupplier, "Zallevia", "");


            // Extra key/value pairs: entries with fewer than two strings are skipped, and each
            // pair has its own try, so one failure does not stop the rest.
            if (dbs._f1f2e_ != null && dbs._f1f2e_.Count > 0)
                foreach (string[] a in dbs._f1f2e_)
                    if (a != null && a.Length > 1)
                        try
                        {
                            // Keys that pass IsApplicationUri are stored as marked attributes, with their
                            // prefix removed if they have one.
                            if (!FTConst.IsApplicationUri(a[0]))
                                line.SetAttribute(a[0], a[1], "", a[0] != FTConst.DKISupplier && a[0] != FTConst.DKIDescription &&
                                    a[0] != FTConst.DKICableCrossSection && a[0] != FTConst.DKICableLength && a[0] != FTConst.DKICableType && a[0] != FTConst.DKITubeCrossSection && a[0] != FTConst.DKITubeLength);
                            else if (a[0].StartsWith(FTConst.UriPrefix))
                                line.SetAttribute(a[0].Substring(FTConst.UriPrefix.Length), a[1], FTConst.UriPrefixUpper, true);
                            else line.SetAttribute(a[0], a[1], FTConst.UriPrefixUpper, true);
                        }
                        catch { }
        }

        /// <summary>
        /// Created lazily by SetAttribute; null means no user attributes. All lookups scan it
        /// linearly by exact, case-sensitive name.
        /// </summary>
        public List<FTComponent.ComponentAttribute> UserAttributes;

        public FTComponent.DkiInfo DKI;

        /// <summary>
        /// Updates the value and comment of the first attribute with the same name, or appends a
        /// new one. An existing attribute's _f3971_ flag is left as it was.
        /// </summary>
        public FTComponent.ComponentAttribute SetAttribute(string name_str, string value_str, string comment_str)
        {
            if (UserAttributes == null)
                UserAttributes = new List<FTComponent.ComponentAttribute>(1);
            else
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str)
                    {
                        attr.value = value_str;
                        attr.comment = comment_str;
                        return attr;
                    }

            FTComponent.ComponentAttribute new_attr =
                new FTComponent.ComponentAttribute(name_str, value_str, comment_str);
            UserAttributes.Add(new_attr);
            return new_attr;
        }

        /// <summary>
        /// Sets _f3971_ on the returned attribute whether it was just created or already existed.
        /// </summary>
        public FTComponent.ComponentAttribute SetAttribute(string name_str, string value_str, string comment_str, bool _f3971_)
        {
            FTComponent.ComponentAttribute attr = SetAttribute(name_str, value_str, comment_str);
            if (attr != null) attr._f3971_ = _f3971_;
            return attr;
        }


        /// <summary>
        /// Removes the first user attribute with this name. Returning right after Remove avoids
        /// continuing the foreach over a modified List, which would throw.
        /// </summary>
        public bool _f3516_(string name_str)
        {
            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str)
                    {
                        UserAttributes.Remove(attr);
                        return true;
                    }
            return false;
        }

        /// <summary>
        /// Removes every marked attribute. Each removal breaks out and restarts the foreach,
        /// because the List enumerator fails after a change. Returns whether anything was removed.
        /// </summary>
        public bool _f3517_()
        {
            bool removed = false;
            if (UserAttributes != null)
            {
                bool loop;
                do
                {
                    loop = false;
                    foreach (FTComponent.ComponentAttribute a in UserAttributes)
                        if (a._f3971_)
                        {
                            UserAttributes.Remove(a);
                            removed = loop = true;
                            break;
                        }
                } while (loop);
            }
            return removed;
        }



        /// <summary>
        /// Looks only at user attributes and returns the first match's value; DKI attributes are
        /// not consulted. Null when absent.
        /// </summary>
        public string GetAttributeValue(string name_str)
        {
            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str) return attr.value;
            return null;
        }
        /// <summary>
        /// Same lookup as GetAttributeValue, returning the attribute's comment.
        /// </summary>
        public string _f3519_(string name_str)
        {
            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str) return attr.comment;
            return null;
        }

        /// <summary>
        /// Same lookup, returning the display component linked to the attribute, or null.
        /// </summary>
        public FTComponent _f351a_(string name_str)
        {
            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str) return attr._f3970_;
            return null;
        }

        /// <summary>
        /// Prefers a user attribute and falls back to DKI.GetAttribute. A null DKI throws inside
        /// the try, so the result is then null.
        /// </summary>
        public FTComponent.ComponentAttribute _f34eb_(string name_str)
        {
            try
            {
                FTComponent.ComponentAttribute attr = _f34ec_(name_str);
                if (attr == null) attr = DKI.GetAttribute(name_str);
                return attr;
            }
            catch { }
            return null;
        }

        public FTComponent.ComponentAttribute _f34ec_(string name_str)
        {
            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str) return attr;
            return null;
        }

        /// <summary>
        /// Links a display component to the named user attribute and points it back at this line.
        /// Returns false, linking nothing, when the attribute does not exist.
        /// </summary>
        public bool _f34ed_(string name_str, FTComponent text_comp)
        {
            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    if (attr.name == name_str)
                    {
                        attr._f3970_ = text_comp;
                        text_comp.attached_object = this; //parent link for Undo
                        return true;
                    }
            return false;
        }

        /// <summary>
        /// Searches DKI and user attributes, matching either name or id, and returns the
        /// attribute's ID. -1 means no match.
        /// </summary>
        public long _f351b_(string name_str)
        {
            foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                if (attr.name == name_str || (attr.id != null && attr.id == name_str)) return attr.ID;
            return -1;
        }

        /// <summary>
        /// Builds a new array on every call, DKI attributes first. Changing the array does not
        /// change the line's lists, but the attribute objects themselves are shared.
        /// </summary>
        public FTComponent.ComponentAttribute[] AllAttributes
        {
            get
            {
                List<FTComponent.ComponentAttribute> list = new List<FTComponent.ComponentAttribute>();
                if (DKI != null && DKI.Attributes != null)
                    foreach (FTComponent.ComponentAttribute attr in DKI.Attributes) list.Add(attr);
                if (UserAttributes != null)
                    foreach (FTComponent.ComponentAttribute attr in UserAttributes) list.Add(attr);
                return list.ToArray();
            }
        }

        /// <summary>
        /// Registers the line under ID and its circuit under -ID, so one id yields both. Example:
        /// ID 17 gives table[17] = line and table[-17] = circuit. Each attribute then registers
        /// itself with this line as owner.
        /// </summary>
        public void CollectObjectIDs(Hashtable object_table, FTCircuit containing_circ)
        {
            object_table[ID] = this;
            object_table[-ID] = containing_circ;

            if (DKI != null && DKI.Attributes != null)
                foreach (FTComponent.ComponentAttribute attr in DKI.Attributes)
                    attr.CollectObjectIDs(object_table, this);

            if (UserAttributes != null)
                foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                    attr.CollectObjectIDs(object_table, this);
        }

        /// <summary>
        /// Gives the same result as CollectObjectIDs, but walks AllAttributes, which already skips
        /// a missing DKI or attribute list.
        /// </summary>
        public void _f34ee_(Hashtable object_table, FTCircuit containing_circ)
        {
            object_table[ID] = this;
            object_table[-ID] = containing_circ;

            foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                attr.CollectObjectIDs(object_table, this);
        }

        /// <summary>
        /// Creates the designation text component, placed by _f353c_ on segment _f19bf_ (the
        /// longest segment when that index is invalid) at distance 1. Without create_text it
        /// returns a component that has only its origin set and is not added to the circuit. Any
        /// error returns null.
        /// </summary>
        public FTComponent _f34f1_(FTCircuit circ, bool _f10b9_, FTProject prj, bool create_text = true)
        {
            try 
            {
                FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle text_frame_style = circ._f3224_(_f10b9_, prj);
                FTComponent comp = new FTComponent(FTObject.ObjectType.Text, connector.component._f397e_, false);
                FTComponent.ComponentGraphics.TextAlignHor text_adj;
                double rotation;
                comp.GraphProps.origin = _f353c_(out text_adj, out rotation, GraphProps._f19bf_, 1);
                if (create_text) 
                {
                    // The alignment returned by _f353c_ is overridden; the designation text is
                    // always centred.
                    text_adj = FTComponent.ComponentGraphics.TextAlignHor.Center;
                    comp.GraphProps.extent.Width = 10;
                    comp.GraphProps.extent.Height = 10; //text height
                    // When _f2e4b_ is set on the circuit's layers, the text takes the line's
                    // layer; otherwise it takes the circuit's current layer.
                    comp.GraphProps.layer = circ.DrawingLayers._f2e4b_ ? GraphProps.layer : circ.DrawingLayers.currentLayer;
                    comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { designation + "." + FTConst.ObjectID },
                        FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e196_, 0, Color.Black, text_adj, FTComponent.ComponentGraphics.TextAlignVer.Top, 
                        FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                    comp.GraphProps.text_box._f2dd3_ = text_frame_style;
                    // The text box is linked to this line's ID, so it displays this line's
                    // ObjectID value.
                    comp.GraphProps.text_box.LinkIds = new long[] { ID };
                    comp.GraphProps.text_box.LinkIdLists = new long[][] { new long[] { ID } };

                    circ.Components.Add(comp);
                    _f34ef_ = comp;
                    comp.attached_object = this; //parent link for Undo
                    comp.GraphProps.rotation = rotation;
                }

                // Sets _f351f_ for a vertical label (rotation 90) when the connector's Y is more
                // than 1 less than the far end's Y. For a horizontal label it is set when the
                // connector's X is more than 1 greater than the far end's X. StoreEndNames swaps
                // the end names while this flag is set.
                if (create_text)
                {
                    if (rotation > 1)
                    {
                        if (connector.Center.Y < connector.connection.Center.Y - 1)
                            GraphProps._f351f_ = true;
                    }
                    else if (connector.Center.X > connector.connection.Center.X + 1)
                        GraphProps._f351f_ = true;
                }
                if (create_text) _f34f2_();

                return comp;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Decides whether the designation text sits on a horizontal or a vertical stretch of the
        /// line. If its rotation matches that stretch, it shifts the text across the line by its
        /// height minus 2 and switches it to bottom alignment. Reads the con field directly.
        /// </summary>
        public void _f34f2_()
        {
            try
            {
                if (_f34ef_ != null)
                {
                    bool horiz = false, vert = false;
                    // The whole line counts as horizontal when _f3bf1_ holds for the two end Ys,
                    // as vertical when it holds for the two Xs; only otherwise are individual
                    // segments scanned.
                    if (FTCompare._f3bf1_(con.Center.Y, con.connection.Center.Y)) 
                        horiz = true;
                    else if (FTCompare._f3bf1_(con.Center.X, con.connection.Center.X)) 
                        vert = true;
                    else
                    {
                        PointD tpo = _f34ef_.GraphProps.center;
                        // The first segment with a level run (difference under 1) whose span
                        // strictly contains the text centre, and which lies within 10 units of it,
                        // decides the orientation.
                        for (int line_segment = 1; line_segment < GraphProps.point.Count; line_segment++)
                        {
                            SegmentD seg = _f354b_(line_segment);
                            if (Math.Abs(seg.p1.Y - seg.p2.Y) < 1)
                            {
                                if (tpo.X > Math.Min(seg.p1.X, seg.p2.X) && tpo.X < Math.Max(seg.p1.X, seg.p2.X))
                                    if (Math.Abs(tpo.Y - seg.p1.Y) < 10)
                                    {
                                        horiz = true;
                                        break;
                                    }
                            }
                            if (Math.Abs(seg.p1.X - seg.p2.X) < 1)
                            {
                                if (tpo.Y > Math.Min(seg.p1.Y, seg.p2.Y) && tpo.Y < Math.Max(seg.p1.Y, seg.p2.Y))
                                    if (Math.Abs(tpo.X - seg.p1.X) < 10)
                                    {
                                        vert = true;
                                        break;
                                    }
                            }
                        }
                    }
                    if (horiz || vert)
                    {
                        double brot = _f34ef_.GraphProps.rotation;
                        // Example: a text height of 10 moves the origin up by 8 on a horizontal
                        // line, or left by 8 on a vertical one. A rotation that does not match the
                        // orientation only changes the alignment.
                        if (horiz && (FTCompare._f4083_(brot) || FTCompare._f3bf1_(brot, 180)))
                        {
                            _f34ef_.GraphProps.origin.Y -= (_f34ef_.GraphProps.extent.Height - 2);
                        }
                        else if (vert && (FTCompare._f3bf1_(brot, 90) || FTCompare._f3bf1_(brot, 270)))
                        {
                            _f34ef_.GraphProps.origin.X -= (_f34ef_.GraphProps.extent.Height - 2);
                        }
                        _f34ef_.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns every display component of the line: the designation text first, then the
        /// attribute texts in AllAttributes order.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f351d_()
        {
            FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
            try
            {
                if (_f34ef_ != null) list.Add(_f34ef_);
                foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                    if (attr._f3970_ != null) list.Add(attr._f3970_);
            }
            catch { }
            return list;
        }

        /// <summary>
        /// Marks _e164_ components lying in line with the given segment as selected, and follows
        /// straight runs through them into neighbouring lines. It returns the first component
        /// found, or null. tri_done records visited components: true means selected, false means
        /// reached at a corner.
        /// </summary>
        public FTComponent _f3534_(int line_segment, Dictionary<FTComponent, bool> tri_done)
        {
            try
            {
                // Segment indices start at 1; segment i runs from point i-1 to point i.
                if (line_segment < 1) return null;
                SegmentD segment = _f354b_(line_segment);
                bool phase = segment.IsHorizontal;
                List<FTConnector> done = new List<FTConnector>(2);
                // The start component counts only when the first segment is tested and the
                // component's centre lies within 4 units of that segment's line, measured in the
                // direction across the segment.
                if (connector.component.ClassType == FTObject.ObjectType._e164_ && line_segment == 1 && !tri_done.ContainsKey(connector.component))
                {
                    if (phase)
                    {
                        if (Math.Abs(connector.component.GraphProps.center.Y - _f354a_(line_segment - 1).Y) < 4)
                            done.Add(connector);
                    }
                    else if (!phase)
                    {
                        if (Math.Abs(connector.component.GraphProps.center.X - _f354a_(line_segment - 1).X) < 4)
                            done.Add(connector);
                    }
                }
                // Same test for the far component on the last segment. It compares against the
                // segment's start point, which shares the relevant coordinate on an axis-aligned
                // segment.
                if (connector.connection.component.ClassType == FTObject.ObjectType._e164_ && line_segment == GraphProps.point.Count - 1 && !tri_done.ContainsKey(connector.connection.component))
                {
                    if (phase)
                    {
                        if (Math.Abs(connector.connection.component.GraphProps.center.Y - _f354a_(line_segment - 1).Y) < 4)
                            done.Add(connector.connection);
                    }
                    else if (!phase)
                    {
                        if (Math.Abs(connector.connection.component.GraphProps.center.X - _f354a_(line_segment - 1).X) < 4)
                            done.Add(connector.connection);
                    }
                }
                if (done.Count > 0)
                {
                    foreach (FTConnector c in done)
                    {
                        FTComponent cm = c.component;
                        cm.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                        if (tri_done.ContainsKey(cm)) tri_done[cm] = true;
                        else tri_done.Add(cm, true);
                        // From each marked component, follows every connector that leads to
                        // another unvisited _e164_ component, to carry the selection onward.
                        foreach (FTConnector cn in cm.GetAllConnectors())
                        {
                            if (cn.connection != null && cn.connection.component.ClassType == FTObject.ObjectType._e164_ &&
                                !tri_done.ContainsKey(cn.connection.component))
                            {
                                SegmentD other_segment = default(SegmentD);
                                int line_segment_tmp = 0;
                                FTLine other_line;
                                // If the connector owns the line, that line starts here, so its
                                // first segment is used. Otherwise the far connector owns it and
                                // the line ends here, so its last segment is used.
                                if ((other_line = cn.line) != null) other_segment = other_line._f354b_(line_segment_tmp = 1);
                                if (other_line == null)
                                {
                                    other_line = cn.connection.line;
                                    other_segment = other_line._f354b_(line_segment_tmp = other_line.GraphProps.point.Count - 1);
                                }

                                FTLine line = other_line;
                                if (line != null && (line != this))
                                {
                                    bool other_horizontal = other_segment.IsHorizontal;
                                    // Continues only when the next line leaves in the same
                                    // orientation. A corner records the component as false, so it
                                    // is not visited again.
                                    if (phase == other_horizontal)
                                        line._f3534_(line_segment_tmp, tri_done);
                                    else
                                        tri_done.Add(cn.connection.component, false);
                                }
                            }
                        }
                    }
                    return done[0].component;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Sets the line's state and gives every display component Selected or Normal to match. The
        /// state setter also resets _f19bf_ to -1.
        /// </summary>
        public void _f353b_(LineGraphics.State new_state)
        {
            GraphProps.state = new_state;
            FTComponent.ComponentGraphics.DrawState comp_new_state;
            if (new_state == FTLine.LineGraphics.State.Selected) comp_new_state = FTComponent.ComponentGraphics.DrawState.Selected;
            else comp_new_state = FTComponent.ComponentGraphics.DrawState.Normal;

            if (_f34ef_ != null) _f34ef_.GraphProps.state = comp_new_state;
            foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                if (attr._f3970_ != null) attr._f3970_.GraphProps.state = comp_new_state;
        }

        /// <summary>
        /// Finds a label position. It uses segment _f19bf_ when valid, otherwise the longest
        /// segment, where the first of equal lengths wins. On a single-segment route the point is a
        /// quarter of the way along; otherwise it is the midpoint. Example: (0,0) to (40,0) gives
        /// (10,0). Without a positive-length segment it returns the connector origin with rotation
        /// 0.
        /// </summary>
        public PointD _f353c_(out FTComponent.ComponentGraphics.TextAlignHor adj, out double rotation, int _f19bf_, double distance)
        {
            SegmentD seg = default(SegmentD);
            double best_length = -1;
            int gap = 1;
            adj = FTComponent.ComponentGraphics.TextAlignHor.Center;
            rotation = 0;
            if (_f19bf_ > 0 && _f19bf_ < GraphProps.point.Count)
            {
                seg = _f354b_(_f19bf_);
                best_length = seg.Length;
            }
            else
                for (int i = 1; i < GraphProps.point.Count; i++)
                {
                    SegmentD line = _f354b_(i);
                    if (best_length < 0 || line.Length > best_length)
                    {
                        best_length = line.Length;
                        seg = line;
                    }
                }

            double x = connector.Origin.X, y = connector.Origin.Y;
            if (best_length > 0)
            {
                if (GraphProps.point.Count < 3)
                {
                    x = (seg.p1.X * 3 + seg.p2.X) / 4;
                    y = (seg.p1.Y * 3 + seg.p2.Y) / 4;
                }
                else
                {
                    x = (seg.p1.X + seg.p2.X) / 2;
                    y = (seg.p1.Y + seg.p2.Y) / 2;
                }

                // On a vertical segment the label is rotated 90 degrees, left-aligned and pushed
                // right by distance. It then steps past any existing display text whose extent
                // meets a 30 by 100 box at (x, y-50), one unit beyond that text.
                if (seg.IsVertical)
                {
                    rotation = 90;

                    adj = FTComponent.ComponentGraphics.TextAlignHor.Left;
                    x += distance;

                    // Repeats until a full pass finds no overlap, since stepping past one text can
                    // land on another.
                    for (bool done = false; !done; )
                    {
                        done = true;
                        if (_f34ef_ != null)
                        {
                            RectangleD r = _f34ef_.GraphProps.GetRealExtent();
                            if (r.IntersectsWith(new RectangleD(x, y - 50, 30, 100)))
                            {
                                x = r.X + r.Width + gap;
                                done = false;
                            }
                        }
                        foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                        {
                            if (attr._f3970_ != null)
                            {
                                RectangleD r = attr._f3970_.GraphProps.GetRealExtent();
                                if (r.IntersectsWith(new RectangleD(x, y - 50, 30, 100)))
                                {
                                    x = r.X + r.Width + gap;
                                    done = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On other segments the label is pushed down by distance and steps below any
                    // display text meeting a 100 by 30 box at (x-50, y).
                    y += distance;

                    for (bool done = false; !done; )
                    {
                        done = true;
                        if (_f34ef_ != null)
                        {
                            RectangleD r = _f34ef_.GraphProps.GetRealExtent();
                            if (r.IntersectsWith(new RectangleD(x - 50, y, 100, 30)))
                            {
                                y = r.Y + r.Height + gap;
                                done = false;
                            }
                        }
                        foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                        {
                            if (attr._f3970_ != null)
                            {
                                RectangleD r = attr._f3970_.GraphProps.GetRealExtent();
                                if (r.IntersectsWith(new RectangleD(x - 50, y, 100, 30)))
                                {
                                    y = r.Y + r.Height + gap;
                                    done = false;
                                }
                            }
                        }
                    }
                }
            }

            return new PointD(x, y);
        }

        /// <summary>
        /// Uses the state setter, so any highlighted segment index in _f19bf_ is reset.
        /// </summary>
        public void SelectObject()
        {
            GraphProps.state = LineGraphics.State.Selected;
        }

        /// <summary>
        /// Yields raw stored segments, relative to the connector origin rather than centred like
        /// _f354b_. A route with fewer than two points yields nothing.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (GraphProps.point != null && GraphProps.point.Count > 1)
                for (int i = 1; i < GraphProps.point.Count; i++)
                {
                    PointD p1 = Point(i - 1), p2 = Point(i);
                    yield return new SegmentD(p1, p2);
                }
        }

        /// <summary>
        /// True when the route has at least two points, meaning at least one segment.
        /// </summary>
        public bool _f353f_
        {
            get
            {
                try { return GraphProps.point != null && GraphProps.point.Count > 1; }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// The point count when at least two points exist, else 0, so loops of the form i &lt;
        /// _f3540_ skip a degenerate route.
        /// </summary>
        public int _f3540_
        {
            get
            {
                try { return GraphProps.point != null && GraphProps.point.Count > 1 ? GraphProps.point.Count : 0; }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// Raw stored offset, relative to the connector origin.
        /// </summary>
        public PointD Point(int index)
        {
            return GraphProps.point[index];
        }

        /// <summary>
        /// Raw point from the snapshot; it needs SaveRoute to have run first.
        /// </summary>
        public PointD _f3541_(int index)
        {
            return GraphProps.points_before_move[index];
        }

        /// <summary>
        /// Converts the whole snapshot to absolute, centred coordinates through _f354c_. Throws
        /// when no snapshot exists.
        /// </summary>
        public PointD[] _f3542_()
        {
            PointD[] points = new PointD[GraphProps.points_before_move.Length];
            for (int i = 0; i < points.Length; i++) points[i] = _f354c_(i);
            return points;
        }

        /// <summary>
        /// Finds the segment nearest to a point. Distance to the segment's line is used only for a
        /// vertical or horizontal segment whose span contains the point; otherwise the distance to
        /// the nearer endpoint is used. index is the segment's 1-based end index, and ties keep the
        /// earlier segment.
        /// </summary>
        public static SegmentD _f3543_(PointD obj_center, PointD[] points_array, out int index)
        {
            index = -1;
            try
            {
                if (points_array != null && points_array.Length > 1)
                {
                    SegmentD best = default(SegmentD);
                    double best_distance = -1;
                    for (int i = 1; i < points_array.Length; i++)
                    {
                        PointD p1 = points_array[i - 1], p2 = points_array[i];
                        SegmentD line = new SegmentD(p1, p2);
                        double distance;
                        if (line.IsVertical && obj_center.Y >= Math.Min(p1.Y, p2.Y) && obj_center.Y <= Math.Max(p1.Y, p2.Y))
                            distance = FTCompare.Distance(obj_center, line);
                        else if (line.IsHorizontal && obj_center.X >= Math.Min(p1.X, p2.X) && obj_center.X <= Math.Max(p1.X, p2.X))
                            distance = FTCompare.Distance(obj_center, line);
                        else distance = Math.Min(FTCompare.Distance(p1, obj_center), FTCompare.Distance(p2, obj_center));

                        if (best_distance < 0 || distance < best_distance)
                        {
                            best_distance = distance;
                            best = line;
                            index = i;
                        }
                    }
                    return best;
                }
            }
            catch { }
            // Fewer than two points or an error give the default segment with index -1.
            return default(SegmentD);
        }

        /// <summary>
        /// Averages segment positions weighted by squared length: the X of vertical segments for
        /// calc_x, the Y of horizontal ones otherwise. Example: vertical segments at X 0 (length
        /// 10) and X 30 (length 20) give (0 + 30*400) / 500 = 24.
        /// </summary>
        private double WeightedCenter(bool calc_x)
        {
            try
            {
                if (GraphProps.point != null && GraphProps.point.Count > 1)
                {
                    double sums = 0, sumt = 0;
                    for (int i = 1; i < GraphProps.point.Count; i++)
                    {
                        SegmentD ln = _f354b_(i);
                        if ((calc_x && ln.IsVertical) || (!calc_x && ln.IsHorizontal))
                        {
                            double length = ln.Length;
                            sums += length * length;
                            sumt += (calc_x ? ln.p1.X : ln.p1.Y) * length * length;
                        }
                    }
                    // With no segment of the needed orientation both sums stay 0, and the double
                    // division yields NaN rather than throwing.
                    return sumt / sums;
                }
                else if (connector != null) return calc_x ? connector.Center.X : connector.Center.Y;
            }
            catch { }
            return 0;
        }


        public double WeightedCenterX
        {
            get
            {
                return WeightedCenter(true);
            }
        }

        public double WeightedCenterY
        {
            get
            {
                return WeightedCenter(false);
            }
        }

        /// <summary>
        /// Absolute position of a stored point: the offset plus the connector origin.
        /// </summary>
        public PointD _f3549_(int index)
        {
            PointD p = GraphProps.point[index];
            p.Offset(connector.Origin);
            return p;
        }

        /// <summary>
        /// Like _f3549_, but also adds half the connector extent, which gives positions on the line
        /// through the connector's centre. Example: origin (100,50), extent 10 by 10, point (20,0)
        /// gives (125,55).
        /// </summary>
        public PointD _f354a_(int index)
        {
            PointD p = GraphProps.point[index];
            p.Offset(connector.Origin);
            p.Offset(connector.GraphProps.extent.Width / 2, connector.GraphProps.extent.Height / 2);
            return p;
        }

        /// <summary>
        /// Segment i in absolute, centred coordinates, from point i-1 to point i; valid for i from
        /// 1 to Count-1.
        /// </summary>
        public SegmentD _f354b_(int index)
        {
            PointD p1 = _f354a_(index - 1), p2 = _f354a_(index);
            return new SegmentD(p1, p2);
        }

        /// <summary>
        /// Same conversion as _f354a_ for the snapshot, using OriginBeforeMove so it reflects where
        /// the connector was when the snapshot was taken.
        /// </summary>
        public PointD _f354c_(int index)
        {
            PointD p = GraphProps.points_before_move[index];
            p.Offset(connector.OriginBeforeMove);
            p.Offset(connector.GraphProps.extent.Width / 2, connector.GraphProps.extent.Height / 2);
            return p;
        }

        /// <summary>
        /// True when some snapshot segment lies on the vertical line x, meaning both of its
        /// endpoints match. Also true when no snapshot exists.
        /// </summary>
        public bool _f354d_(double x)
        {
            if (GraphProps.points_before_move == null) return true;
            for (int i = 1; i < GraphProps.points_before_move.Length; i++)
            {
                PointD p1 = _f354c_(i - 1), p2 = _f354c_(i);
                if (FTCompare._f3bf1_(x, p1.X) && FTCompare._f3bf1_(x, p2.X))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Horizontal counterpart of _f354d_ for the line y.
        /// </summary>
        public bool _f354e_(double y)
        {
            if (GraphProps.points_before_move == null) return true;
            for (int i = 1; i < GraphProps.points_before_move.Length; i++)
            {
                PointD p1 = _f354c_(i - 1), p2 = _f354c_(i);
                if (FTCompare._f3bf1_(y, p1.Y) && FTCompare._f3bf1_(y, p2.Y))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Scales every stored offset per axis and replaces the list. Since offsets are relative to
        /// the connector origin, the route scales about that origin.
        /// </summary>
        public void _f354f_(double _f247_, double _f248_)
        {
            List<PointD> points = new List<PointD>(GraphProps.point.Count);
            foreach (PointD p in GraphProps.point)
                points.Add(new PointD(p.X * _f247_, p.Y * _f248_));
            GraphProps.point = points;
        }
        public void _f354f_(double scale)
        {
            _f354f_(scale, scale);
        }

        /// <summary>
        /// Performs the same per-axis multiplication as _f354f_.
        /// </summary>
        public void _f3551_(double _f10b3_, double _f731_)
        {
            List<PointD> points = new List<PointD>(GraphProps.point.Count);
            foreach (PointD p in GraphProps.point)
                points.Add(new PointD(p.X * _f10b3_, p.Y * _f731_));
            GraphProps.point = points;
        }

        /// <summary>
        /// Rotates each offset through FTObject._f3595_, whose first argument selects the x (1) or
        /// y (0) result.
        /// </summary>
        public void _f3552_(double deg)
        {
            List<PointD> points = new List<PointD>(GraphProps.point.Count);
            foreach (PointD p in GraphProps.point)
            {
                double x = FTObject._f3595_(1, deg, p.X, p.Y), y = FTObject._f3595_(0, deg, p.X, p.Y);
                points.Add(new PointD(x, y));
            }
            GraphProps.point = points;
        }

        public partial class LineGraphics
        {
            /// <summary>
            /// Line drawing state. The state setter below ties it to _f19bf_.
            /// </summary>
            public enum State { Normal, Selected, _f12e0_, _f12df_ }
            public State _f351e_;
            /// <summary>
            /// Every state change clears _f19bf_, the segment index that Draw highlights and that
            /// _f34f1_ prefers for label placement.
            /// </summary>
            public State state
            {
                get { return _f351e_; }
                set { _f351e_ = value; _f19bf_ = -1; }
            }
            public bool _f351f_;
            /// <summary>
            /// -1 means none; Draw and _f353c_ accept only values from 1 to Count-1.
            /// </summary>
            public int _f19bf_ = -1;
            public int _f3520_ = -1;
            public State _f3521_;

            public int layer = 1;
            /// <summary>
            /// When set, Draw draws just the straight line from the first to the last point,
            /// ignoring the points in between.
            /// </summary>
            public bool _f3525_;
            public LineStyle style = LineStyle.STY_STDLINE;
            public Color color = Color.Black;
            public double thickness = SharedResources.default_line_width;
            /// <summary>
            /// Caps for the start and end point; Draw paints them only when the FluidDrawV6 check
            /// passes.
            /// </summary>
            public LineEndCap _f3527_ = LineEndCap.CAP_NONE, _f3528_ = LineEndCap.CAP_NONE;
            /// <summary>
            /// Offsets from the connector origin; lines built by the split methods start with
            /// (0,0).
            /// </summary>
            public List<PointD> point;
            /// <summary>
            /// Snapshot taken by SaveRoute and null until then; _f3584_, _f3554_, _f354c_ and
            /// _f3542_ rely on it.
            /// </summary>
            public PointD[] points_before_move;
            /// <summary>
            /// Set together with _f352b_ by the three-argument _f352f_; -1 until then.
            /// </summary>
            public long _f352a_ = -1;

            /// <summary>
            /// Bit values combined in flags, so several states can hold at once.
            /// </summary>
            public enum SpecialState
            {
                None = 0,
                CompIntersect = 1,
                ConIntersect = 2,
                _f4095_ = 4,
                AnimatedHighlighted = 8,
                DigitalOutputsConnected = 16,
                DigitalLoop = 32,
                IncompatibleConnection = 64,
                _ec1_ = 128,
                Repaired = 256,
                IncorrectDefect = 512,
                DoubleIds = 1024,
            }

            int flags;

            /// <summary>
            /// The saved-points array is not shared. The clone has to call SaveRoute before it can be
            /// compared or restored.
            /// </summary>
            public LineGraphics Clone()
            {
                LineGraphics clone = (LineGraphics)MemberwiseClone();
                // The clone gets its own list, so adding or removing points on it leaves the
                // original's route alone.
                if (point != null) clone.point = new List<PointD>(point);
                clone.points_before_move = null;
                return clone;
            }
            /// <summary>
            /// True only when every bit of the given value is set; the array overload is true when
            /// any one of the listed states is set.
            /// </summary>
            public bool _f352d_(SpecialState state) { return (flags & (int)state) == (int)state; }
            public bool _f352d_(SpecialState[] states) { foreach (SpecialState s in states) if (_f352d_(s)) return true; return false; }
            public int _f352b_;
            /// <summary>
            /// True when no special state is set at all.
            /// </summary>
            public bool _f352e_ { get { return (flags == 0); } }
            public void _f352f_(SpecialState state) { flags |= (int)state; }
            /// <summary>
            /// Records the id and segment and sets the bit only for a non-zero id; a zero id leaves
            /// everything unchanged.
            /// </summary>
            public void _f352f_(SpecialState state, int line_segment, long _f30f1_)
            {
                if (_f30f1_ != 0)
                {
                    _f352a_ = _f30f1_;
                    _f352b_ = line_segment;
                    flags |= (int)state;
                }
            }
            public void _f3530_(SpecialState state) { flags &= ~(int)state; }
            /// <summary>
            /// Keeps only the bits present in the mask. Example: mask 3 keeps CompIntersect and
            /// ConIntersect and clears the rest.
            /// </summary>
            public void _f3531_(int _f1baf_) { flags &= _f1baf_; }
            public void _f3532_() { flags = 0; }
        }

        public LineGraphics GraphProps = new LineGraphics();

        /// <summary>
        /// type reports Wire for level values below 1 and _e163_ otherwise; the default level 1
        /// gives _e163_.
        /// </summary>
        public class LineLevel
        {
            public enum _f3538_ { _e163_, Wire }
            public bool _f3539_;
            public int level = 1;
            public _f3538_ type { get { return level < 1 ? _f3538_.Wire : _f3538_._e163_; } }
            public LineLevel Clone() { return (LineLevel)MemberwiseClone(); }
        }

        /// <summary>
        /// End pair; its reversed flag makes StoreEndNames store the end names swapped.
        /// </summary>
        public LineEndPair Wire = new LineEndPair();

        public LineLevel _f353a_;
        /// <summary>
        /// Backing field for connector; _f34f2_ and Draw read it directly.
        /// </summary>
        private FTConnector con;

        /// <summary>
        /// True when the line has no real name yet: an empty designation, or one starting with "?"
        /// as the constructor sets it. When the detailed designation is active, _f39c9_ is tested
        /// the same way instead. A null _f34d7_ throws into the catch, which gives false.
        /// </summary>
        public bool _f3556_
        {
            get
            {
                try
                {
                    if (!_f34d7_._f39ce_)
                    {
                        if (String.IsNullOrEmpty(designation) || designation.StartsWith("?")) return true;
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(_f34d7_._f39c9_) || _f34d7_._f39c9_.StartsWith("?")) return true;
                    }
                }
                catch { }
                return false;
            }
        }

        public FTConnector connector
        {
            get
            {
                return con;
            }
            set
            {
                con = value;
            }
        }

        public FTComponent _f34ef_ = null;

        /// <summary>
        /// Shallow copy with deep copies of the graphics, the detailed designation (when
        /// FluidDrawV7 applies), the end pair and the level. With copy_data it also copies DKI,
        /// model info and user attributes; without it, those stay shared with the original. The
        /// copy has no connector, and the two lines record each other in _f358d_.
        /// </summary>
        public FTLine Clone(bool new_ids, bool copy_data, bool keep_display_object)
        {
            FTLine line = (FTLine)MemberwiseClone();
            if (new_ids)
            {
                line.ID = SharedResources.NewObjectId;
                // The designation text link is dropped only together with a new ID; with the old
                // ID the copy still points at the same text component.
                if (!keep_display_object) line._f34ef_ = null;
            }
            line.GraphProps = GraphProps.Clone();
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && _f34d7_ != null)
                line._f34d7_ = _f34d7_.Clone();
            if (copy_data)
            {
                if (DKI != null)
                {
                    line.DKI = DKI.Clone(new_ids);
                    try
                    {
                        // Unless keep_display_object is set, the copied attributes lose their
                        // display components, so the copy does not share text objects with the
                        // original.
                        if (!keep_display_object && line.DKI != null && line.DKI.Attributes != null)
                            foreach (FTComponent.ComponentAttribute attr in line.DKI.Attributes) attr._f3970_ = null;
                    }
                    catch { }
                }
                if (_f34d1_ != null) line._f34d1_ = _f34d1_.Clone();
                if (UserAttributes != null)
                {
                    line.UserAttributes = new List<FTComponent.ComponentAttribute>(UserAttributes.Count);
                    foreach (FTComponent.ComponentAttribute attr in UserAttributes)
                        line.UserAttributes.Add(attr.Clone(new_ids));
                    try
                    {
                        if (!keep_display_object && line.UserAttributes != null)
                            foreach (FTComponent.ComponentAttribute attr in line.UserAttributes) attr._f3970_ = null;
                    }
                    catch { }
                }
            }
            // Every route method reads connector, so the caller must attach one before using the
            // copy.
            line.connector = null;
            if (_f353a_ != null) line._f353a_ = _f353a_.Clone();
            if (Wire != null) line.Wire = Wire.Clone();
            _f358d_ = line;
            line._f358d_ = this;
            return line;
        }

        /// <summary>
        /// Adds one rectangle per segment: the segment's bounding box padded by 2 on each side and
        /// offset by the connector origin plus 5. Example: origin (0,0), segment (0,0) to (20,0)
        /// gives (3, 3, 24, 4).
        /// </summary>
        public void _f3553_(List<RectangleD> _fecd_)
        {
            if (_fecd_ == null) return;
            double x = connector.Origin.X + 5, y = connector.Origin.Y + 5;
            for (int line_segment = 1; line_segment < GraphProps.point.Count; line_segment++)
            {
                PointD pn0 = Point(line_segment - 1), pn1 = Point(line_segment);
                double min_x = Math.Min(pn0.X, pn1.X), min_y = Math.Min(pn0.Y, pn1.Y), length_x = Math.Abs(pn0.X - pn1.X),
                    length_y = Math.Abs(pn0.Y - pn1.Y);
                _fecd_.Add(new RectangleD(x + min_x - 2, y + min_y - 2, length_x + 4, length_y + 4));
            }
        }

        /// <summary>
        /// True when the route differs from the snapshot in length or in any point; needs a
        /// snapshot to exist.
        /// </summary>
        public bool _f3554_()
        {
            if (GraphProps.point.Count != GraphProps.points_before_move.Length) return true;
            for (int line_segment = 0; line_segment < GraphProps.points_before_move.Length; line_segment++)
                if (!FTCompare._f3bf1_(Point(line_segment), GraphProps.points_before_move[line_segment])) return true;
            return false;
        }
        /// <summary>
        /// True when the first segment is vertical and the second horizontal, and each segment's
        /// line passes within 8 units of the other's span in either direction. NormaliseRoute then
        /// replaces everything between them with a single corner.
        /// </summary>
        bool SegmentsOverlap(PointD pn0, PointD pn1, PointD pm0, PointD pm1)
        {
            double tolerance = 8;
            if (FTCompare._f3bf1_(pn0.X, pn1.X) && FTCompare._f3bf1_(pm0.Y, pm1.Y))
                if ((pm0.X - tolerance <= pn0.X && pm1.X >= pn0.X - tolerance) || (pm0.X >= pn0.X - tolerance && pm1.X - tolerance <= pn0.X))
                    if ((pn0.Y - tolerance <= pm0.Y && pn1.Y >= pm0.Y - tolerance) || (pn0.Y >= pm0.Y - tolerance && pn1.Y - tolerance <= pm0.Y))
                        return true;
            return false;
        }

        /// <summary>
        /// Cleans the route in repeated passes, as described step by step below, until a pass
        /// changes nothing or more than 100 passes have run. Returns whether anything changed; an
        /// exception returns false even if earlier passes changed points.
        /// </summary>
        public bool NormaliseRoute()
        {
            bool changed = false;
            int repeats = 0;
            try
            {
                bool loop, removed, merged;
                do
                {
                    loop = false;
                    List<PointD> new_points = new List<PointD>(GraphProps.point.Count);
                    new_points.Add(GraphProps.point[0]);
                    for (int line_segment = 0; line_segment < GraphProps.point.Count - 1; line_segment++)
                    {
                        PointD line_segment_start = Point(line_segment), line_segment_end = Point(line_segment + 1);
                        // Each diagonal segment is straightened by moving its end along the
                        // smaller difference. Example: (0,0) to (3,40) becomes (0,0) to (0,40).
                        if (line_segment_start.X != line_segment_end.X && line_segment_start.Y != line_segment_end.Y)
                            if (Math.Abs(line_segment_start.X - line_segment_end.X) < Math.Abs(line_segment_start.Y - line_segment_end.Y))
                                line_segment_end.X = line_segment_start.X;
                            else line_segment_end.Y = line_segment_start.Y;
                        new_points.Add(line_segment_end);
                    }

                    // Working back from the end, coordinates that differ by less than 0.01 are
                    // made equal. The loop stops at the first pair that needs no change and never
                    // reaches points 0 and 1.
                    for (int line_segment = new_points.Count - 1; line_segment > 1; line_segment--)
                    {
                        if (new_points[line_segment].X != new_points[line_segment - 1].X && Math.Abs(new_points[line_segment].X - new_points[line_segment - 1].X) < 0.01)
                        { new_points[line_segment - 1] = new PointD(new_points[line_segment].X, new_points[line_segment - 1].Y); continue; }
                        if (new_points[line_segment].Y != new_points[line_segment - 1].Y && Math.Abs(new_points[line_segment].Y - new_points[line_segment - 1].Y) < 0.01)
                        { new_points[line_segment - 1] = new PointD(new_points[line_segment - 1].X, new_points[line_segment].Y); continue; }
                        break;
                    }

                    PointD p = new_points[new_points.Count - 1];
                    // If the last point does not land on the connected connector's centre, two
                    // points are added: one at the target's Y, then one at its X. Example: start
                    // centre (0,0), last point (10,20), target (30,50) adds (10,50) and (30,50);
                    // loop forces another pass.
                    if (connector.connection != null && !FTCompare._f3bf1_(connector.Center + new SizeD(p), connector.connection.Center)) //fix to EOL if nothing after .connection
                    {
                        double offset_y = connector.connection.Center.Y - connector.Center.Y;
                        new_points.Add(new PointD(p.X, offset_y));
                        new_points.Add(new PointD(connector.connection.Center.X - connector.Center.X, offset_y));
                        changed = loop = true;
                    }

                    GraphProps.point = new_points;
                    new_points = new List<PointD>(GraphProps.point.Count);
                    new_points.Add(GraphProps.point[0]);
                    PointD o = Point(0);
                    removed = false;
                    // Drops a middle point when it lies within 0.1 on the same vertical or
                    // horizontal line as both the last kept point and the next point. The first
                    // and last points are always kept.
                    for (int line_segment = 1; line_segment < GraphProps.point.Count - 1; line_segment++)
                    {
                        PointD line_segment_start = Point(line_segment), line_segment_end = Point(line_segment + 1);
                        if (Math.Abs(o.X - line_segment_start.X) < 0.1 && Math.Abs(line_segment_start.X - line_segment_end.X) < 0.1)
                            continue;
                        if (Math.Abs(o.Y - line_segment_start.Y) < 0.1 && Math.Abs(line_segment_start.Y - line_segment_end.Y) < 0.1)
                            continue;
                        new_points.Add(o = line_segment_start);
                    }
                    new_points.Add(GraphProps.point[GraphProps.point.Count - 1]);
                    if (GraphProps.point.Count != new_points.Count) changed = removed = true;
                    GraphProps.point = new_points;

                    merged = false;
                    // Compares segments at least two apart. When SegmentsOverlap holds, the points
                    // between them are replaced by one corner. Example:
                    // (0,0),(0,50),(40,50),(40,20),(-10,20) becomes (0,0),(0,20),(-10,20).
                    for (int line_segment = 1; line_segment < GraphProps.point.Count; line_segment++)
                        for (int line_segment_y = line_segment + 2; line_segment_y < GraphProps.point.Count; line_segment_y++)
                        {
                            PointD m0 = Point(line_segment - 1), m1 = Point(line_segment), n0 = Point(line_segment_y - 1), n1 = Point(line_segment_y);
                            if (SegmentsOverlap(m0, m1, n0, n1))
                            {
                                PointD mp = new PointD(m0.X, n0.Y);
                                GraphProps.point.RemoveRange(line_segment, line_segment_y - line_segment);
                                GraphProps.point.Insert(line_segment, mp);
                                changed = merged = true;
                            }
                            else if (SegmentsOverlap(n0, n1, m0, m1))
                            {
                                PointD np = new PointD(n0.X, m0.Y);
                                GraphProps.point.RemoveRange(line_segment, line_segment_y - line_segment);
                                GraphProps.point.Insert(line_segment, np);
                                changed = merged = true;
                            }
                        }

                    // _f3abc_ is called on both connectors after each pass, and its result is
                    // discarded here.
                    if (connector.connection != null)
                    {
                        connector._f3abc_();
                        connector.connection._f3abc_();
                    }
                    // The pass cap stops routes that keep changing, returning what has been
                    // changed so far.
                    if (repeats++ > 100) return changed;
                } while (removed || merged || loop);
            }
            catch
            {
                changed = false;
            }
            return changed;
        }

        /// <summary>
        /// Paints the route onto g, or into the global drawing cache when one exists. Each point
        /// becomes round((offset + p) * scale * zoom + screen_offset). Optional extras are end
        /// insets, jump arcs, end caps, Grafcet arrows and highlights. Always returns true.
        /// </summary>
        public bool Draw(Graphics g, Pen pen, SizeD offset, double scale_x, double scale_y, double zoom, double _f1cde_, SizeF screen_offset, int _fe11_,
            SolidBrush _ff06_, bool interrupt_first_line_segment, bool interrupt_last_line_segment, bool supprerss_flow_dir,
                Dictionary<int, List<Point>> line_intersection_points_px1, Dictionary<int, List<Point>> line_intersection_points_px2,
                Dictionary<int, List<Point>> line_intersection_points_py1, Dictionary<int, List<Point>> line_intersection_points_py2, HashSet<Point> DonePoints)
        {
            // _fe11_ is the segment to mark in light green; values outside 1 to Count-1 become -1,
            // meaning no mark.
            if (_fe11_ <= 0 || _fe11_ >= GraphProps.point.Count) _fe11_ = -1;
            PointF[] screen_point = new PointF[GraphProps.point.Count];
            int index = 0;
            double start_inset = 0, end_inset = 0;
            try
            {
                // Ends at circle-style _e164_ components are pulled back by a quarter of the
                // connector width plus 0.75 model units. Example: width 10 gives 3.25, multiplied
                // by scale and zoom on screen.
                if (con.component != null && con.component.ClassType == FTObject.ObjectType._e164_ &&
                    con.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.Circle)
                    start_inset = con.GraphProps.extent.Width / 4 + 0.75;
                if (con.connection != null && con.connection.component != null && con.connection.component.ClassType == FTObject.ObjectType._e164_ &&
                    con.connection.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.Circle)
                    end_inset = con.GraphProps.extent.Width / 4 + 0.75;
            }
            catch { }
            foreach (PointD point in GraphProps.point)
                screen_point[index++] = new PointF((float)Math.Round((offset.Width + point.X) * scale_x * zoom + screen_offset.Width),
                    (float)Math.Round((offset.Height + point.Y) * scale_y * zoom + screen_offset.Height));

            if (screen_point.Length > 1)
            {
                if (start_inset > 0)
                {
                    // The start point moves into the line along the first segment's direction, or
                    // along the whole chord in straight mode; the end point moves back along the
                    // last segment's direction in the same way.
                    double angle = GraphProps._f3525_ ? Math.Atan2(screen_point[screen_point.Length - 1].Y - screen_point[0].Y, screen_point[screen_point.Length - 1].X - screen_point[0].X) :
                        Math.Atan2(screen_point[1].Y - screen_point[0].Y, screen_point[1].X - screen_point[0].X);
                    double cos = Math.Cos(angle) * start_inset, sin = Math.Sin(angle) * start_inset;
                    screen_point[0].X += (float)Math.Round(cos * scale_x * zoom);
                    screen_point[0].Y += (float)Math.Round(sin * scale_y * zoom);
                }
                if (end_inset > 0)
                {
                    double angle = GraphProps._f3525_ ? Math.Atan2(-screen_point[0].Y + screen_point[screen_point.Length - 1].Y, -screen_point[0].X + screen_point[screen_point.Length - 1].X) :
                        Math.Atan2(screen_point[screen_point.Length - 1].Y - screen_point[screen_point.Length - 2].Y, screen_point[screen_point.Length - 1].X - screen_point[screen_point.Length - 2].X);
                    double cos = Math.Cos(angle) * end_inset, sin = Math.Sin(angle) * end_inset;
                    screen_point[screen_point.Length - 1].X -= (float)Math.Round(cos * scale_x * zoom);
                    screen_point[screen_point.Length - 1].Y -= (float)Math.Round(sin * scale_y * zoom);
                }
                // Adds jump arcs where this line crosses others. For horizontal segments the
                // lookup is keyed by rounded Y, then Y+1, then Y-1. px1 is used for segments
                // running toward increasing X and px2 otherwise; the py pair does the same by X
                // for vertical segments.
                if (line_intersection_points_px1 != null && line_intersection_points_px1.Count > 0)
                {
                    int px = 6, py = 6;
                    List<PointF> pp = new List<PointF>(screen_point.Length);
                    if (GraphProps._f3525_)
                    {
                        pp.Add(screen_point[0]);
                        pp.Add(screen_point[screen_point.Length - 1]);
                    }
                    else
                    {
                        for (int seg_index = 0; seg_index < screen_point.Length - 1; seg_index++)
                        {
                            pp.Add(screen_point[seg_index]);
                            List<Point> ints = null;
                            SegmentD l = new SegmentD(_f354a_(seg_index), _f354a_(seg_index + 1));
                            // Vertical segments only get arcs when DonePoints is supplied;
                            // horizontal ones always do.
                            if (l.IsHorizontal || DonePoints != null)
                            {
                                if (l.IsHorizontal)
                                {
                                    if (line_intersection_points_px1.ContainsKey((int)Math.Round(l.p1.Y)))
                                        ints = l.p1.X < l.p2.X ? line_intersection_points_px1[(int)Math.Round(l.p1.Y)] : line_intersection_points_px2[(int)Math.Round(l.p1.Y)];
                                    else if (line_intersection_points_px1.ContainsKey((int)Math.Round(l.p1.Y) + 1))
                                        ints = l.p1.X < l.p2.X ? line_intersection_points_px1[(int)Math.Round(l.p1.Y) + 1] : line_intersection_points_px2[(int)Math.Round(l.p1.Y) + 1];
                                    else if (line_intersection_points_px1.ContainsKey((int)Math.Round(l.p1.Y) - 1))
                                        ints = l.p1.X < l.p2.X ? line_intersection_points_px1[(int)Math.Round(l.p1.Y) - 1] : line_intersection_points_px2[(int)Math.Round(l.p1.Y) - 1];
                                }
                                else if (l.IsVertical)
                                {
                                    if (line_intersection_points_py1.ContainsKey((int)Math.Round(l.p1.X)))
                                        ints = l.p1.Y < l.p2.Y ? line_intersection_points_py1[(int)Math.Round(l.p1.X)] : line_intersection_points_py2[(int)Math.Round(l.p1.X)];
                                    else if (line_intersection_points_py1.ContainsKey((int)Math.Round(l.p1.X) + 1))
                                        ints = l.p1.Y < l.p2.Y ? line_intersection_points_py1[(int)Math.Round(l.p1.X) + 1] : line_intersection_points_py2[(int)Math.Round(l.p1.X) + 1];
                                    else if (line_intersection_points_py1.ContainsKey((int)Math.Round(l.p1.X) - 1))
                                        ints = l.p1.Y < l.p2.Y ? line_intersection_points_py1[(int)Math.Round(l.p1.X) - 1] : line_intersection_points_py2[(int)Math.Round(l.p1.X) - 1];
                                }
                                if (ints != null && ints.Count > 0)
                                {
                                    // The -1000 sentinel lets the first arc point in. After that,
                                    // a point is kept only if it moves further in the travel
                                    // direction, so rounding cannot make the polyline step back.
                                    double last_x = -1000,
                                        last_y = -1000;
                                    foreach (Point intp in ints)
                                    {
                                        if (FTCompare.SegmentDistance(new PointD(intp), l) < 2) //not 4 for whatever reason
                                        {
                                            // When DonePoints is supplied, each crossing gets an
                                            // arc only once.
                                            if (DonePoints != null)
                                            {
                                                if (DonePoints.Contains(intp)) continue;
                                                DonePoints.Add(intp);
                                            }
                                            PointD scr_intp = new PointD((float)Math.Round(intp.X * scale_x * zoom + screen_offset.Width), (float)Math.Round(intp.Y * scale_y * zoom + screen_offset.Height));
                                            List<PointF> ipp = new List<PointF>();
                                            if (l.IsHorizontal)
                                            {
                                                double shift_x = 0;
                                                // The arc has a half-width of 6. It is shifted along
                                                // the segment when it would extend past either end,
                                                // so it stays within the segment.
                                                if (intp.X - px < Math.Min(l.p1.X, l.p2.X))
                                                    shift_x = Math.Min(l.p1.X, l.p2.X) - (intp.X - px);
                                                if (intp.X + px > Math.Max(l.p1.X, l.p2.X))
                                                    shift_x = Math.Max(l.p1.X, l.p2.X) - (intp.X + px);
                                                double dir_x = l.p1.X > l.p2.X ? 1 : -1;
                                                // Steps of 1/zoom radians, with the last step
                                                // clamped to pi so the arc closes on the line.
                                                // Example: zoom 1 gives angles 0, 1, 2, 3 and pi,
                                                // which is five points.
                                                for (double p = 0; p < Math.PI + 0.999 / zoom; p += 1 / zoom)
                                                {
                                                    if (p > Math.PI) p = Math.PI;
                                                    double cos = dir_x * Math.Cos(p), sin = -Math.Sin(p);
                                                    var pnew = new PointD(scr_intp.X + (shift_x + cos * px) * scale_x * zoom, scr_intp.Y + sin * py * scale_y * zoom)._f332a_();
                                                    if (last_x < -100 || pnew.X * dir_x < last_x * dir_x)
                                                    {//curvature inversion prevention
                                                        ipp.Add(pnew);
                                                        last_x = pnew.X;
                                                    }
                                                }
                                                pp.AddRange(ipp);
                                            }
                                            else if (l.IsVertical)
                                            {
                                                double shift_y = 0;
                                                if (intp.Y - px < Math.Min(l.p1.Y, l.p2.Y))
                                                    shift_y = Math.Min(l.p1.Y, l.p2.Y) - (intp.Y - px);
                                                if (intp.Y + px > Math.Max(l.p1.Y, l.p2.Y))
                                                    shift_y = Math.Max(l.p1.Y, l.p2.Y) - (intp.Y + px);
                                                double dir_y = l.p1.Y > l.p2.Y ? 1 : -1;
                                                for (double p = Math.PI / 2; p < 3 * Math.PI / 2 + 0.999 / zoom; p += 1 / zoom)
                                                {
                                                    if (p > Math.PI * 3 / 2) p = Math.PI * 3 / 2;
                                                    double cos = Math.Cos(p), sin = dir_y * Math.Sin(p);
                                                    var pnew = new PointD(scr_intp.X + cos * py * scale_x * zoom, scr_intp.Y + (shift_y + sin * px) * scale_y * zoom)._f332a_();
                                                    if (last_y < -100 || pnew.Y * dir_y < last_y * dir_y)
                                                    {//curvature inversion prevention
                                                        ipp.Add(pnew);
                                                        last_y = pnew.Y;
                                                    }
                                                }
                                                pp.AddRange(ipp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        pp.Add(screen_point[screen_point.Length - 1]);
                    }
                    screen_point = pp.ToArray();
                }
                if (SharedResources.global_drawing_cache == null)
                    for (int j = 0; j < screen_point.Length; j++) screen_point[j] = new PointF(screen_point[j].X + 0f, screen_point[j].Y + 0f);
                // Straight mode draws only the chord, with an optional translucent band and caps
                // angled along the chord. It returns early, so Grafcet arrows and segment
                // highlights are skipped.
                if (GraphProps._f3525_)
                {
                    if (SharedResources.global_drawing_cache != null) SharedResources.global_drawing_cache.DrawLines(_fe11_ > 0 ? SharedResources._fee2_ : pen,
                        new PointF[] { screen_point[0], screen_point[screen_point.Length - 1] });
                    else try { g.DrawLines(_fe11_ > 0 ? SharedResources._fee2_ : pen, new PointF[] { screen_point[0], screen_point[screen_point.Length - 1] }); }
                        catch { }
                    if (_ff06_ != null)
                    {
                        // The band is half the line width in pixels plus 2 on each side.
                        int margin = (int)(GraphProps.thickness * zoom / 2) + 2;
                        Pen highlight_pen = SharedResources.GetPen(Color.FromArgb(120, 50, 105, 200), 2 * margin);
                        if (SharedResources.global_drawing_cache != null) SharedResources.global_drawing_cache.AddLine(highlight_pen, screen_point[0], screen_point[screen_point.Length - 1]);
                        else try { g.DrawLine(highlight_pen, screen_point[0], screen_point[screen_point.Length - 1]); } catch { }
                    }
                    if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                    {
                        if (screen_point.Length > 1)
                        {
                            if (GraphProps._f3527_ != LineEndCap.CAP_NONE)
                            {
                                int i2 = screen_point.Length - 1;
                                double angle_deg = -Math.Atan2(screen_point[0].Y - screen_point[i2].Y, screen_point[0].X - screen_point[i2].X) * 180 / Math.PI;
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLineEnd(g, pen, pen.Color, new PointD(screen_point[0]), GraphProps._f3527_, 1, 1, 1, 1,
                                       pen.Width, zoom, angle_deg, 0, 0, false, false, _f1cde_);
                            }
                            if (GraphProps._f3528_ != LineEndCap.CAP_NONE)
                            {
                                int i2 = screen_point.Length - 1;
                                double angle_deg = -Math.Atan2(screen_point[i2].Y - screen_point[0].Y, screen_point[i2].X - screen_point[0].X) * 180 / Math.PI;
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLineEnd(g, pen, pen.Color, new PointD(screen_point[i2]), GraphProps._f3528_, 1, 1, 1, 1,
                                       pen.Width, zoom, angle_deg, 0, 0, false, false, _f1cde_);
                            }
                        }
                    }
                    return true;
                }

                if (SharedResources.global_drawing_cache != null) SharedResources.global_drawing_cache.DrawLines(_fe11_ > 0 ? SharedResources._fee2_ : pen, screen_point);
                else try { g.DrawLines(_fe11_ > 0 ? SharedResources._fee2_ : pen, screen_point); }
                    catch { }
                // Resets the dash offset after drawing a custom dash pattern.
                try { if (pen.DashStyle == DashStyle.Custom) pen.DashOffset = 0.0f; }
                catch { }
                // When the Grafcet check passes and the line qualifies as up or down, a filled
                // triangle is drawn at the middle of each vertical segment that runs in that
                // direction. Its apex is at (x, y), its base 3s below and 2s wide. Example:
                // thickness 1 and zoom 1 give s = 5.
                if (SharedResources._f3369_(SharedResources._f3363_.Grafcet)) try
                    {
                        bool down = _f350d_, up = _f3512_;
                        if (down || up)
                        {
                            int dir = up ? 1 : -1;
                            SolidBrush brush = SharedResources.GetBrush(pen.Color);
                            int s = (int)((GraphProps.thickness + 3) * zoom) + 1;
                            for (index = 1; index < GraphProps.point.Count; index++)
                            {
                                PointD p_prev = Point(index - 1), p_cur = Point(index);
                                if (FTCompare._f3bf1_(p_prev.X, p_cur.X))
                                    if (p_prev.Y * dir > p_cur.Y * dir)
                                    {
                                        float x = (float)Math.Round(p_prev.X, 1);
                                        x = (float)((offset.Width + x) * scale_x * zoom + screen_offset.Width);
                                        float y = (float)Math.Round((p_prev.Y + p_cur.Y) / 2, 1);
                                        y = (float)((offset.Height + y) * scale_y * zoom + screen_offset.Height) - s;
                                        PointF[] p = {
								new PointF(x, y),
								new PointF(x - s, y + 3 * s),
								new PointF(x + s, y + 3 * s),
								new PointF(x, y)
								};
                                        if (SharedResources.global_drawing_cache != null) SharedResources.global_drawing_cache.FillPolygon(brush, p);
                                        else try { g.FillPolygon(brush, p); } catch { }
                                    }
                            }
                        }
                    }
                    catch { }
                // The cap angles come from the first and last screen segments, converted to
                // degrees and negated before being passed to DrawLineEnd.
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                {
                    if (screen_point.Length > 1)
                    {
                        if (GraphProps._f3527_ != LineEndCap.CAP_NONE)
                        {
                            double angle_deg = -Math.Atan2(screen_point[0].Y - screen_point[1].Y, screen_point[0].X - screen_point[1].X) * 180 / Math.PI;
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLineEnd(g, pen, pen.Color, new PointD(screen_point[0]), GraphProps._f3527_, 1, 1, 1, 1,
                                   pen.Width, zoom, angle_deg, 0, 0, false, false, _f1cde_);
                        }
                        if (GraphProps._f3528_ != LineEndCap.CAP_NONE)
                        {
                            int i2 = screen_point.Length - 1;
                            double angle_deg = -Math.Atan2(screen_point[i2].Y - screen_point[i2 - 1].Y, screen_point[i2].X - screen_point[i2 - 1].X) * 180 / Math.PI;
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLineEnd(g, pen, pen.Color, new PointD(screen_point[i2]), GraphProps._f3528_, 1, 1, 1, 1,
                                   pen.Width, zoom, angle_deg, 0, 0, false, false, _f1cde_);
                        }
                    }
                }
                // Fills one padded rectangle per segment with the highlight brush; the array has
                // one spare entry that stays empty. A valid _f19bf_ adds a translucent blue
                // rectangle over that segment.
                if (_ff06_ != null)
                {
                    Rectangle[] rects = new Rectangle[GraphProps.point.Count];
                    int margin = (int)(GraphProps.thickness * zoom / 2) + 2;
                    for (index = 1; index < GraphProps.point.Count; index++)
                    {
                        double x1 = Math.Min(screen_point[index - 1].X, screen_point[index].X);
                        double y1 = Math.Min(screen_point[index - 1].Y, screen_point[index].Y);
                        double length_x1 = Math.Abs(screen_point[index - 1].X - screen_point[index].X);
                        double length_y1 = Math.Abs(screen_point[index - 1].Y - screen_point[index].Y);
                        rects[index - 1] = new Rectangle((int)x1 - margin, (int)y1 - margin, (int)length_x1 + margin * 2, (int)length_y1 + margin * 2);
                    }
                    if (SharedResources.global_drawing_cache != null) foreach (Rectangle r in rects) SharedResources.global_drawing_cache.FillRectangle(_ff06_, r);
                    else g.FillRectangles(_ff06_, rects);
                    if (GraphProps._f19bf_ > 0 && GraphProps._f19bf_ < GraphProps.point.Count)
                    {
                        _ff06_ = SharedResources.GetBrush(Color.FromArgb(120, 50, 105, 200));
                        Rectangle r = new Rectangle();
                        var p0 = Point(GraphProps._f19bf_ - 1);
                        var p1 = Point(GraphProps._f19bf_);
                        double x1 = Math.Min(p0.X, p1.X);
                        double y1 = Math.Min(p0.Y, p1.Y);
                        double length_x1 = Math.Abs(p0.X - p1.X);
                        double length_y1 = Math.Abs(p0.Y - p1.Y);
                        r = new Rectangle((int)((offset.Width + x1) * scale_x * zoom + screen_offset.Width) - margin,
                            (int)((offset.Height + y1) * scale_y * zoom + screen_offset.Height) - margin,
                            (int)(length_x1 * scale_x * zoom) + margin * 2, (int)(length_y1 * scale_y * zoom) + margin * 2);
                        if (SharedResources.global_drawing_cache != null) SharedResources.global_drawing_cache.FillRectangle(_ff06_, r);
                        else
                            g.FillRectangle(_ff06_, r);
                    }
                }
                // The marked segment is drawn over in light green, between its two screen points.
                if (_fe11_ > 0)
                {
                    if (SharedResources.global_drawing_cache != null) SharedResources.global_drawing_cache.AddLine(
                        SharedResources.light_green_pen, screen_point[_fe11_ - 1], screen_point[_fe11_]);
                    else
                        try { g.DrawLine(SharedResources.light_green_pen, screen_point[_fe11_ - 1], screen_point[_fe11_]); } catch { }
                }
            }
            return true;
        }

        /// <summary>
        /// Shortens the first and/or last segment by up to 12 * zoom * dpi_scale pixels without
        /// passing the neighbouring point. The direction comes from the first coordinate that
        /// differs by more than 1. Example: points (0,0),(5,0), zoom 1, dpi 1 give start_p (5,0).
        /// </summary>
        public static void _f356d_(double zoom, bool interrupt_first_line_segment, bool interrupt_last_line_segment, 
            PointF[] screen_point, out PointF start_p, out PointF end_p)
        {
            start_p = screen_point[0];
            end_p = screen_point[screen_point.Length - 1];
            if (interrupt_first_line_segment && screen_point.Length > 1)
            {
                if (screen_point[0].X < screen_point[1].X - 1)
                    start_p.X = (float)Math.Min(screen_point[0].X + 12 * zoom * SharedResources.dpi_scale, screen_point[1].X);
                else if (screen_point[0].X > screen_point[1].X + 1)
                    start_p.X = (float)Math.Max(screen_point[0].X - 12 * zoom * SharedResources.dpi_scale, screen_point[1].X);
                else if (screen_point[0].Y < screen_point[1].Y - 1)
                    start_p.Y = (float)Math.Min(screen_point[0].Y + 12 * zoom * SharedResources.dpi_scale, screen_point[1].Y);
                else if (screen_point[0].Y > screen_point[1].Y + 1)
                    start_p.Y = (float)Math.Max(screen_point[0].Y - 12 * zoom * SharedResources.dpi_scale, screen_point[1].Y);
            }
            if (interrupt_last_line_segment && screen_point.Length > 1)
            {
                int i = screen_point.Length - 1;
                if (screen_point[i - 1].X < screen_point[i].X - 1)
                    end_p.X = (float)Math.Max(screen_point[i].X - 12 * zoom * SharedResources.dpi_scale, screen_point[i - 1].X);
                else if (screen_point[i - 1].X > screen_point[i].X + 1)
                    end_p.X = (float)Math.Min(screen_point[i].X + 12 * zoom * SharedResources.dpi_scale, screen_point[i - 1].X);
                else if (screen_point[i - 1].Y < screen_point[i].Y - 1)
                    end_p.Y = (float)Math.Max(screen_point[i].Y - 12 * zoom * SharedResources.dpi_scale, screen_point[i - 1].Y);
                else if (screen_point[i - 1].Y > screen_point[i].Y + 1)
                    end_p.Y = (float)Math.Min(screen_point[i].Y + 12 * zoom * SharedResources.dpi_scale, screen_point[i - 1].Y);
            }
        }

        /// <summary>
        /// Orders points along the start-to-end direction using only the signs of that direction.
        /// Example: start (0,0), end (10,-10) gives signs (1,-1); for a = (2,-2) and b = (5,-5)
        /// Compare returns -6, so a comes first.
        /// </summary>
        public class PointProjectionComparer : IComparer<Point>
        {
            int dir_x, dir_y;
            public PointProjectionComparer(PointF start, PointF end)
            {
                dir_x = start.X < end.X ? 1 : -1;
                dir_y = start.Y < end.Y ? 1 : -1;
            }
            public int Compare(Point a, Point b)
            {
                return a.X * dir_x - b.X * dir_x + (a.Y * dir_y - b.Y * dir_y);
            }
        }

        /// <summary>
        /// Splits the line at segment _fe11_ by inserting a new 12 by 12 _e164_ component with four
        /// connectors. This line ends at the new component, and a second line on con_2 takes over
        /// the old tail. Returns the new component, or null for rotational lines or on error.
        /// </summary>
        public FTComponent InsertBranch(FTCircuit _fdac_, int _fe11_, double x, double y, Color color, double thickness,
            LineStyle _f986_, FTComponent.ComponentGraphics.TriConStyle _f2ad9_, bool make_detailed_id)
        {
            try
            {
                if (IsRotational) return null;
                PointD p_before = Point(_fe11_ - 1), p_after = Point(_fe11_);
                // The segment counts as vertical when its Y extent exceeds its X extent.
                bool vertical = Math.Abs(p_before.X - p_after.X) < Math.Abs(p_before.Y - p_after.Y);
                FTConnector @this = connector, next_con = @this.connection;
                SymbolType line_type = @this.ConnectionType;
                // An Unknown type at this end falls back to the far connector's type, so the new
                // connectors get a concrete type.
                if (line_type == SymbolType.Unknown) line_type = next_con.ConnectionType;
                FTComponent triconnector = new FTComponent(FTObject.ObjectType._e164_, connector.component._f397e_, true);
                triconnector.GraphProps.layer = _fdac_.DrawingLayers._f2e4b_ ? GraphProps.layer : _fdac_.DrawingLayers.currentLayer;
                triconnector._f34d1_.MoName = FTObject._f3593_(triconnector.ClassType, line_type);
                triconnector._f127b_ = false;

                // With make_detailed_id and the distributor option, fluid branches get an active
                // detailed designation whose _f39c9_ ends up as the component's _f34d8_ prefix.
                if (make_detailed_id && GalriVia.Options.FTOptions.AutoDesignationEnumPneumaticDistributors.Value)
                {
                    if (line_type == SymbolType.Hydraulic || line_type == SymbolType.Pneumatic)
                    {
                        triconnector._f34d7_._f39ce_ = true;

                        triconnector._f34d7_._f39c9_ = triconnector.designation;
                        triconnector._f34d7_.designating_system = FTComponent.DesignatingSystem._e1a9_;
                        triconnector._f34d7_._f39c9_ = triconnector._f34d8_();
                    }
                }

                _fdac_.Components.Add(triconnector);
                // Along the segment the box is centred on the given coordinate; across it, the box
                // is placed at the connector origin plus the segment's offset minus 1.
                if (vertical)
                    triconnector.GraphProps.origin = new PointD(@this.Origin.X - 1 + p_before.X, y - 6);
                else
                    triconnector.GraphProps.origin = new PointD(x - 6, @this.Origin.Y - 1 + p_before.Y);
                triconnector.GraphProps.extent = new SizeD(12, 12);
                FTConnector con_1 = new FTConnector(line_type);
                FTConnector con_à = new FTConnector(line_type);
                FTConnector con_2 = new FTConnector(line_type);
                FTConnector con_á = new FTConnector(line_type);
                // A component without layers gets one, because all four connectors are added to
                // layer 0.
                if (triconnector.GraphProps.Layers.Length < 1)
                    triconnector.GraphProps._f3646_("connectors");
                triconnector.AddConnector(triconnector.GraphProps.Layers[0], con_1);
                triconnector.AddConnector(triconnector.GraphProps.Layers[0], con_à);
                triconnector.AddConnector(triconnector.GraphProps.Layers[0], con_2);
                triconnector.AddConnector(triconnector.GraphProps.Layers[0], con_á);

                // When the circuit has _f132f_, the connectors are named from _f2f25_ with indices
                // 0 to 3.
                if (_fdac_._f132f_ != null)
                {
                    con_1._f2e1f_ = _fdac_._f2f25_(line_type, 0);
                    con_à._f2e1f_ = _fdac_._f2f25_(line_type, 1);
                    con_2._f2e1f_ = _fdac_._f2f25_(line_type, 2);
                    con_á._f2e1f_ = _fdac_._f2f25_(line_type, 3);
                }

                // All four connectors get offset (0,0) and size 10 by 10. The route end computed
                // from con_1's origin therefore serves con_à, which is the connector actually
                // linked. con_á gets no connection here.
                con_1.GraphProps._f3a8a_ = con_à.GraphProps._f3a8a_ = con_2.GraphProps._f3a8a_ = con_á.GraphProps._f3a8a_ = new PointD(0, 0);
                con_1.GraphProps.extent = con_à.GraphProps.extent = con_2.GraphProps.extent = con_á.GraphProps.extent = new SizeD(10, 10);

                // The full route is copied before truncation. Example: five points and _fe11_ = 2
                // keep points 0 and 1 plus the new end, and the tail receives (0,0) followed by
                // old points 2, 3 and 4.
                PointD[] old_points = new PointD[GraphProps.point.Count];
                GraphProps.point.CopyTo(old_points);
                GraphProps.point.RemoveRange(_fe11_, GraphProps.point.Count - _fe11_);
                GraphProps.point.Add(new PointD(con_1.Origin.X - @this.Origin.X, con_1.Origin.Y - @this.Origin.Y));
                @this.connection = con_à;
                con_à.connection = @this;
                NormaliseRoute();
                // Under FluidDrawV7 the tail is a data-copying clone with new ids. Otherwise it is
                // a fresh line that copies layer, colour, thickness and style explicitly.
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                    con_2.line = Clone(true, true, false);
                else
                    con_2.line = new FTLine(false, false);
                con_2.line.connector = con_2;
                con_2.line.GraphProps.point = new List<PointD>(old_points.Length - _fe11_ + 1);
                con_2.line.GraphProps.point.Add(new PointD(0, 0));
                if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    con_2.line.GraphProps.layer = GraphProps.layer;
                    con_2.line.GraphProps.color = GraphProps.color;
                    con_2.line.GraphProps.thickness = GraphProps.thickness;
                    con_2.line.GraphProps.style = GraphProps.style;
                }
                // Re-bases the old points from this connector's origin to con_2's. Example:
                // origins (100,0) and (140,20) turn the old point (60,20) into (20,0).
                double offset_x = @this.Origin.X - con_2.Origin.X, offset_y = @this.Origin.Y - con_2.Origin.Y;
                for (int i = _fe11_; i < old_points.Length; i++)
                    con_2.line.GraphProps.point.Add(new PointD(old_points[i].X + offset_x, old_points[i].Y + offset_y));
                next_con.connection = con_2;
                con_2.connection = next_con;
                con_2.line.NormaliseRoute();
                triconnector.GraphProps._f22f3_ = _f2ad9_;
                // If a cable references this wire, the designation text is removed from the
                // circuit and unlinked.
                try { if (_f34ef_ != null && _fdac_.FindCablesByWire(ID) != null) { _fdac_.Components.Remove(_f34ef_); _f34ef_ = null; } }
                catch { }
                // The tail inherits the designation only when it is a real name, not a "?"
                // placeholder.
                if (!String.IsNullOrEmpty(designation) && !designation.StartsWith("?")) con_2.line.designation = designation;
                RelocateDisplayObjects(_fe11_);
                return triconnector;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Re-places display texts (the designation text and attribute texts) whose nearest segment
        /// of the current route is one of the given indices. Texts nearest other segments stay
        /// where they are. Each moved text is re-linked to its owner afterwards.
        /// </summary>
        void RelocateDisplayObjects(int first_segment, int second_segment = -1)
        {
            try
            {
                List<FTComponent> moved = new List<FTComponent>();
                Dictionary<FTComponent, object> propb = new Dictionary<FTComponent, object>();
                {
                    Dictionary<FTComponent, int> segment_of = new Dictionary<FTComponent, int>();
                    // Uses FTCompare.Distance against each segment. On an error the text counts as
                    // not near, so it is left alone.
                    bool IsNearSegment(FTComponent disp_obj)
                    {
                        try
                        {
                            int best = -1;
                            double p = double.MaxValue;
                            PointD disp_center = disp_obj.GraphProps.center;
                            for (int i = 1; i < _f3540_; i++)
                            {
                                var d = FTCompare.Distance(disp_center, _f354b_(i));
                                if (d < p)
                                {
                                    p = d;
                                    best = i;
                                }
                            }
                            if (best == first_segment || best == second_segment)
                            {
                                segment_of[disp_obj] = best;
                                return true;
                            }
                        }
                        catch { }

                        return false;
                    }

                    // Because the links are cleared first, _f353c_ does not treat the texts being
                    // moved as obstacles when it searches for free space.
                    if (_f34ef_ != null && IsNearSegment(_f34ef_)) { moved.Add(_f34ef_); propb.Add(_f34ef_, this); _f34ef_ = null; }
                    foreach (FTComponent.ComponentAttribute attr in AllAttributes)
                        if (attr._f3970_ != null && IsNearSegment(attr._f3970_))
                        {
                            moved.Add(attr._f3970_); propb.Add(attr._f3970_, attr); attr._f3970_ = null;
                        }

                    foreach (FTComponent comp in moved)
                    {
                        FTComponent.ComponentGraphics.TextAlignHor adj;
                        double rot;
                        comp.GraphProps.origin = _f353c_(out adj, out rot, segment_of[comp], 1);
                        comp.GraphProps.rotation = rot;
                        // Rotated texts are shifted by half the height minus half the width.
                        // Example: width 40 and height 10 move the text 15 units left.
                        if (FTCompare._f4082_(comp.GraphProps.rotation, 90) || FTCompare._f4082_(comp.GraphProps.rotation, 270))
                            comp.GraphProps.origin.Offset(-comp.GraphProps.extent.Width / 2 + comp.GraphProps.extent.Height / 2, 0);
                        object prop;
                        if (propb.TryGetValue(comp, out prop))
                        {
                            FTLine line = prop as FTLine;
                            if (line != null)
                            {
                                // The designation text goes back to the line, and _f34f2_
                                // re-aligns it to the segment it now sits on.
                                line._f34ef_ = comp;
                                line._f34f2_();
                            }
                            else
                            {
                                FTComponent.ComponentAttribute attr = prop as FTComponent.ComponentAttribute;
                                if (attr != null) attr._f3970_ = comp;
                            }
                        }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Like InsertBranch, but the branch component comes from the circuit factory, and only two of
        /// its connectors are used.
        /// </summary>
        public FTComponent InsertFactoryBranch(FTCircuit _fdac_, int _fe11_, double x, double y, Color color, double thickness, LineStyle style, FTComponent _f397c_)
        {
            try
            {
                bool shifted = false;
                PointD p_before, p_after;
                bool vertical;
                // When the chosen segment is shorter than 6 along its own direction, the
                // neighbouring segment is used instead: the previous one, or the next one for
                // segment 1. The coordinate moves 6 toward that segment's position, or onto it
                // when closer than 6. This happens at most once.
                while (true)
                {
                    p_before = Point(_fe11_ - 1);
                    p_after = Point(_fe11_);
                    vertical = Math.Abs(p_before.X - p_after.X) < Math.Abs(p_before.Y - p_after.Y);
                    if (shifted) break;
                    if (!vertical && Math.Abs(p_before.X - p_after.X) < 6 /*pin*/)
                    {
                        if (_fe11_ > 1) _fe11_--;
                        else _fe11_++;
                        double seg_x = _f354a_(_fe11_ - 1).X;
                        if (seg_x > x && seg_x - x > 6)
                            x += 6;
                        else if (seg_x < x && x - seg_x > 6)
                            x -= 6;
                        else x = seg_x;
                        shifted = true;
                    }
                    else if (vertical && Math.Abs(p_before.Y - p_after.Y) < 6)
                    {
                        if (_fe11_ > 1) _fe11_--;
                        else _fe11_++;
                        double seg_y = _f354a_(_fe11_ - 1).Y;
                        if (seg_y > y && seg_y - y > 6)
                            y += 6;
                        else if (seg_y < y && y - seg_y > 6)
                            y -= 6;
                        else y = seg_y;
                        shifted = true;
                    }
                    else break;
                }

                FTConnector @this = connector, next_con = @this.connection;
                SymbolType line_type = @this.ConnectionType;
                if (line_type == SymbolType.Unknown) line_type = next_con.ConnectionType;
                double rotation = 0, tri_x, tri_y;
                // A vertical segment gives rotation 0 with the pin placed at the line's X offset
                // plus 5. A horizontal one gives rotation 90 with the pin at the line's Y offset
                // minus 1.
                if (vertical)
                {
                    tri_x = @this.Origin.X - 1 + p_before.X + 6;
                    tri_y = y;
                }
                else
                {
                    tri_x = x + 6;
                    tri_y = @this.Origin.Y - 1 + p_before.Y;
                    rotation = 90;
                }

                FTComponent triconnector = _fdac_.AddTerminalPin(line_type, tri_x, tri_y, rotation, thickness, color, _f397c_);
                FTConnector con_1 = triconnector.GraphProps.Layers[0].LayerConnectors[0], con_2 = triconnector.GraphProps.Layers[0].LayerConnectors[1],
                    d1, d2;
                // d1 takes the route's end and d2 starts the tail. con_1 is used first when the
                // segment runs toward increasing X and Y; otherwise the order is swapped.
                if (p_before.X <= p_after.X && p_before.Y <= p_after.Y) { d1 = con_1; d2 = con_2; }
                else { d1 = con_2; d2 = con_1; }

                PointD[] old_points = GraphProps.point.ToArray();
                GraphProps.point.RemoveRange(_fe11_, GraphProps.point.Count - _fe11_);
                PointD destpoint = new PointD(d1.Origin.X - @this.Origin.X, d1.Origin.Y - @this.Origin.Y);
                GraphProps.point.Add(destpoint);
                // With more than three points, if the last leg runs against dir (from d1's _f3abc_
                // position) right after a level run, that run is moved to the pin's Y or X. The
                // final leg then collapses, and NormaliseRoute removes the leftover point.
                if (GraphProps.point.Count > 3)
                {
                    FTConnector.Pos pos = d1._f3abc_();
                    double dir = pos == FTConnector.Pos.Top || pos == FTConnector.Pos.Left ? 1 : -1;
                    int pi = GraphProps.point.Count - 1;
                    if (FTCompare._f3bf1_(GraphProps.point[pi].X, GraphProps.point[pi - 1].X) && dir * GraphProps.point[pi].Y < dir * GraphProps.point[pi - 1].Y
                        && GraphProps.point[pi - 1].Y == GraphProps.point[pi - 2].Y)
                    {
                        PointD p1 = GraphProps.point[pi - 1], p2 = GraphProps.point[pi - 2];
                        GraphProps.point.RemoveRange(pi - 2, 3);
                        p2.Y = p1.Y = destpoint.Y;
                        GraphProps.point.Add(p2);
                        GraphProps.point.Add(p1);
                        GraphProps.point.Add(destpoint);
                    }
                    if (FTCompare._f3bf1_(GraphProps.point[pi].Y, GraphProps.point[pi - 1].Y) && dir * GraphProps.point[pi].X < dir * GraphProps.point[pi - 1].X
                        && GraphProps.point[pi - 1].X == GraphProps.point[pi - 2].X)
                    {
                        PointD p1 = GraphProps.point[pi - 1], p2 = GraphProps.point[pi - 2];
                        GraphProps.point.RemoveRange(pi - 2, 3);
                        p2.X = p1.X = destpoint.X;
                        GraphProps.point.Add(p2);
                        GraphProps.point.Add(p1);
                        GraphProps.point.Add(destpoint);
                    }
                }
                @this.connection = d1;
                d1.connection = @this;
                NormaliseRoute();
                // The tail is always a fresh line copying colour, thickness and style; unlike
                // InsertBranch, the layer is not copied.
                d2.line = new FTLine(false, false);
                d2.line.connector = d2;
                d2.line.GraphProps.point = new List<PointD>(old_points.Length - _fe11_ + 1);
                d2.line.GraphProps.point.Add(new PointD(0, 0));
                d2.line.GraphProps.color = GraphProps.color;
                d2.line.GraphProps.thickness = GraphProps.thickness;
                d2.line.GraphProps.style = GraphProps.style;
                double off_x = @this.Origin.X - d2.Origin.X, off_y = @this.Origin.Y - d2.Origin.Y;
                for (int i = _fe11_; i < old_points.Length; i++)
                    d2.line.GraphProps.point.Add(new PointD(old_points[i].X + off_x, old_points[i].Y + off_y));
                // Applies the same correction at the tail's start. Because point 0 is (0,0), the
                // first run is moved to Y 0 or X 0.
                if (d2.line.GraphProps.point.Count > 3)
                {
                    FTConnector.Pos pos2 = d2._f3abc_();
                    double dir2 = pos2 == FTConnector.Pos.Top || pos2 == FTConnector.Pos.Left ? 1 : -1;
                    List<PointD> lp = d2.line.GraphProps.point;
                    if (FTCompare._f3bf1_(lp[0].X, lp[1].X) && dir2 * lp[0].Y < dir2 * lp[1].Y && lp[1].Y == lp[2].Y)
                    {
                        PointD p1 = lp[1], p2 = lp[2];
                        lp.RemoveRange(1, 2);
                        p2.Y = p1.Y = 0;
                        lp.Insert(1, p1);
                        lp.Insert(2, p2);
                    }
                    if (FTCompare._f3bf1_(lp[0].Y, lp[1].Y) && dir2 * lp[0].X < dir2 * lp[1].X && lp[1].X == lp[2].X)
                    {
                        PointD p1 = lp[1], p2 = lp[2];
                        lp.RemoveRange(1, 2);
                        p2.X = p1.X = 0;
                        lp.Insert(1, p1);
                        lp.Insert(2, p2);
                    }
                }
                next_con.connection = d2;
                d2.connection = next_con;
                d2.line.NormaliseRoute();
                // As in InsertBranch, the designation text is dropped when a cable references this
                // wire.
                try { if (_f34ef_ != null && _fdac_.FindCablesByWire(ID) != null) { _fdac_.Components.Remove(_f34ef_); _f34ef_ = null; } }
                catch { }
                if (!String.IsNullOrEmpty(designation) && !designation.StartsWith("?")) d2.line.designation = designation;
                return triconnector;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Cuts the line around a component placed on it. The route up to segment _f1083_ ends at
        /// con1, and a clone with new ids runs from con2 through the points from segment _ff7b_
        /// onward to the old far end. Points between the two segments are discarded. Returns false
        /// on any error.
        /// </summary>
        public bool SplitAtComponent(FTCircuit _fdac_, FTComponent comp, FTConnector con1, FTConnector con2,
            int _f1083_, int _ff7b_, Color color, double thickness, LineStyle style)
        {
            try
            {
                // Orders the two segments so that _f1083_ comes first, swapping the connectors
                // along with them.
                if (_f1083_ > _ff7b_)
                {
                    int i = _f1083_; _f1083_ = _ff7b_; _ff7b_ = i;
                    FTConnector t = con1; con1 = con2; con2 = t;
                }
                PointD p_before1 = Point(_f1083_ - 1), p1 = Point(_f1083_);
                bool vertical1 = Math.Abs(p_before1.X - p1.X) < Math.Abs(p_before1.Y - p1.Y);
                PointD p_before2 = Point(_ff7b_ - 1), p2 = Point(_ff7b_);
                bool vertical2 = Math.Abs(p_before2.X - p2.X) < Math.Abs(p_before2.Y - p2.Y);
                // When both segments run the same way, the connectors are swapped if needed, so
                // con1 is the one reached first when following the route. Mixed orientations leave
                // them as given.
                if (vertical1 && vertical2)
                {
                    if (p_before1.Y > p1.Y && con1.Origin.Y < con2.Origin.Y ||
                        p_before1.Y < p1.Y && con1.Origin.Y > con2.Origin.Y)
                    {
                        FTConnector t = con1; con1 = con2; con2 = t;
                    }
                }
                else if (!vertical1 && !vertical2)
                {
                    if (p_before1.X > p1.X && con1.Origin.X < con2.Origin.X ||
                        p_before1.X < p1.X && con1.Origin.X > con2.Origin.X)
                    {
                        FTConnector t = con1; con1 = con2; con2 = t;
                    }
                }

                FTConnector @this = connector, next_con = @this.connection;
                PointD[] old_points = new PointD[GraphProps.point.Count];
                GraphProps.point.CopyTo(old_points);
                GraphProps.point.RemoveRange(_f1083_, GraphProps.point.Count - _f1083_);
                GraphProps.point.Add(new PointD(con1.Origin.X - @this.Origin.X, con1.Origin.Y - @this.Origin.Y));
                @this.connection = con1;
                con1.connection = @this;
                NormaliseRoute();

                // Snapshots this line's new route. The clone starts without a snapshot and gets
                // its own from SaveRoute once its route is built.
                SaveRoute();
                con2.line = Clone(true, true, false);
                con2.line.connector = con2;
                con2.line.GraphProps.point = new List<PointD>(old_points.Length - _ff7b_ + 1);
                con2.line.GraphProps.point.Add(new PointD(0, 0));
                double off_x = @this.Origin.X - con2.Origin.X, off_y = @this.Origin.Y - con2.Origin.Y;
                for (int i = _ff7b_; i < old_points.Length; i++)
                    con2.line.GraphProps.point.Add(new PointD(old_points[i].X + off_x, old_points[i].Y + off_y));
                next_con.connection = con2;
                con2.connection = next_con;
                con2.line.NormaliseRoute();
                try { if (_f34ef_ != null && _fdac_.FindCablesByWire(ID) != null) { _fdac_.Components.Remove(_f34ef_); _f34ef_ = null; } }
                catch { }
                con2.line.SaveRoute();
                // Display texts near either cut segment are re-placed against this line's
                // shortened route.
                RelocateDisplayObjects(_f1083_, _ff7b_);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Restores the route from the snapshot and keeps the snapshot itself; false when no
        /// snapshot exists.
        /// </summary>
        public bool _f3584_()
        {
            if (GraphProps.points_before_move != null)
            {
                GraphProps.point.Clear();
                GraphProps.point.AddRange(GraphProps.points_before_move);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A one-point route is first doubled into two equal points, so it always has a segment.
        /// The snapshot array is reused when its length matches. Returns false only when there is
        /// no point list.
        /// </summary>
        public bool SaveRoute()
        {
            if (GraphProps.point != null)
            {
                if (GraphProps.point.Count == 1) GraphProps.point.Add(GraphProps.point[0]);
                if (GraphProps.points_before_move == null || GraphProps.points_before_move.Length != GraphProps.point.Count)
                    GraphProps.points_before_move = new PointD[GraphProps.point.Count];
                GraphProps.point.CopyTo(GraphProps.points_before_move);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the format flag for the line's kind: _f404_ for fluid, _f405_ for electric,
        /// _f1b46_ for any other type. False for a null format or on error.
        /// </summary>
        public bool _f3586_(DesignationFormat _f3240_)
        {
            try
            {
                if (_f3240_ != null)
                {
                    if (IsFluid) return _f3240_._f404_;
                    if (IsElectric) return _f3240_._f405_;
                    return _f3240_._f1b46_;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Takes the format from the source circuit. Source ids come from _f34e2_, _f34e3_ and
        /// _f34e4_, which prefer the line's own detailed ids; display ids come from display_circ,
        /// and _f2e30_ from the source. The out flag reports _f3586_ for that format.
        /// </summary>
        public string _f34e5_(bool _f3257_, FTCircuit src_circ, FTCircuit display_circ, FTProject prj, out bool _f127f_)
        {
            DesignationFormat format = src_circ.GetDesignationFormat(prj);
            string src_id = _f34e2_(src_circ, prj), src_circ_id = _f34e3_(src_circ, prj), src_loc_id = _f34e4_(src_circ, prj);
            _f127f_ = _f3586_(format);

            string disp_id = display_circ._f2eff_(prj), disp_inherited_loc_id = display_circ._f2f00_(prj),
                disp_loc_id = display_circ._f2f01_(prj), src_extra = src_circ._f2e30_;

            return _f34e5_(format, _f3257_, src_id, src_circ_id, src_loc_id, disp_id, disp_inherited_loc_id, disp_loc_id, src_extra);
        }

        /// <summary>
        /// Like the eight-string overload, except the caller supplies _f3257_ and the last argument
        /// passed to _f39cf_ is an empty string instead of null.
        /// </summary>
        public string _f34e5_(DesignationFormat _f3240_, bool _f3257_, string _f34e6_, string src_inherited_circ_id, string src_inherited_loc_id,
            string _f34e7_, string disp_inherited_circ_id, string disp_inherited_loc_id, string _f2e30_)
        {
            return _f34d7_._f39cf_(_f3240_, _f3257_, ref _f34e6_, ref src_inherited_circ_id,
                ref src_inherited_loc_id, _f34e7_, disp_inherited_circ_id, disp_inherited_loc_id, _f2e30_, "");
        }
    }
}
