/*
 * Models one drawable element of a circuit, holding its designation, catalog data in DKI, user
 * attributes, graphics in GraphProps and its place in a group chain through GroupParent.
 * Visibility and listing properties combine these flags, the class type and the layer, and _f35a6_
 * also walks up to three group levels, memoizing each ancestor's IsUserComponent in
 * TerminatorGroupCache. Connector-based methods go through GetAllConnectors or
 * GetConnectedConnectors and their connection partners to test adjacency, count signed
 * connections, merge two line routes into one, or spread a TriConStyle across connected and
 * same-target components. The spreading methods share a visited dictionary and a circuit
 * dictionary, so each component is styled once and each foreign circuit is marked changed once per
 * run. Most members catch every exception and fall back to false, 0 or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        /// <summary>
        /// Backing store for changed; the _f2f1_ setter sets it when its value actually changes,
        /// and nothing shown here clears it.
        /// </summary>
        public bool _f359b_;
        /// <summary>
        /// Backing store for _f2f1_, written through its setter so that changed tracks edits.
        /// </summary>
        private string _f359c_;
        public string _f35c0_;
        public bool _f35c1_;
        public bool _f35c2_;
        public FTComponent.OwnerInfo _f35df_;
        /// <summary>
        /// Splits the listing properties: _f35ab_ needs it below 1 and _f35ac_ needs it above 0, so
        /// a component never satisfies both.
        /// </summary>
        public long _f9de_;
        public string _f1d2c_;
        public string _f35fd_;
        public List<FTComponent.EventHandlerItem> event_handlers;
        public FTCircuit.ComponentList<FTComponent> group_members;
        /// <summary>
        /// Parent in a group chain; _f35a6_ inspects this parent and up to two further ancestors
        /// reached through it.
        /// </summary>
        public FTComponent GroupParent;
        public FTComponent _f3978_;
        /// <summary>
        /// Components registered by _f35ae_; the list is created on the first registration, so it
        /// stays null until then.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3979_;
        /// <summary>
        /// Set by _f35ae_ to the registering component's ID; any value of 1 or more makes _f35a6_
        /// return false.
        /// </summary>
        public long _f397a_;
        public List<FTComponent> _f397b_;
        /// <summary>
        /// Filled from the component argument of the second constructor.
        /// </summary>
        private FTComponent _f397c_;
        /// <summary>
        /// Counts as a qualifying type in _f35a9_ and as one of the alternatives in the type gate
        /// of _f35a6_.
        /// </summary>
        public bool _f3993_;
        public bool _f3994_;
        /// <summary>
        /// When set, _f35a9_ returns false whatever the other flags say.
        /// </summary>
        public bool is_cross_reference_object;
        public bool _f3996_;
        public bool _f3997_;
        /// <summary>
        /// A non-null value keeps the component out of _f35a9_ and out of the columns built by
        /// CollectComponentsInColumn.
        /// </summary>
        public FTObject attached_object;
        private string _f34ce_;
        public FTComponent.MeasuringChannelInfo _e16f_;
        public FTComponent.SymbolData _f3a3c_;
        public Dictionary<string, string> Slots;
        public FTComponent.DkiInfo DKI;
        public FTComponent.TerminalInfo _e165_;
        public FTComponent.TerminalStripInfo TerminalStrip;
        public FTComponent.HarnessInfo _e16b_;
        public FTComponent.SwitchingTableInfo _f3a45_;
        public FTComponent.CableInfo Cable;
        public FTComponent._c1c4_ _f3a46_;
        public List<FTComponent.ComponentAttribute> UserAttributes;
        private FTConnector[] reference_connectors_cache;
        private FTConnector[] all_connectors_cache;
        internal string _f3a49_;
        public FTComponent _f34ef_;
        public List<FTComponent> _f3a4a_;

        // Constructor 1
        public FTComponent(FTObject.ObjectType _f240a_)
        {
            // Placeholder designation built from the ID, for example ID 42 gives "?42".
            ClassType = _f240a_;
            designation = "?" + ID.ToString();
            // A fresh component starts with a DKI; CopyCatalogDataFrom can later set it to null
            // when the source component has none.
            DKI = new FTComponent.DkiInfo();
        }

        // Constructor 2
        public FTComponent(FTObject.ObjectType _f240a_, FTComponent _f4529_, bool display_in_lists = true)
        {
            ClassType = _f240a_;
            // The new object sits in the same box (_f397e_) as the object it is made for.
            _f397c_ = _f4529_;
            _f127b_ = display_in_lists;
            designation = "?" + ID.ToString();
            DKI = new FTComponent.DkiInfo();
        }

        // ============================================================
        // PROPERTIES
        // ============================================================

        public bool changed
        {
            // Plain flag with no side effects; the _f2f1_ setter raises it, and callers can reset
            // it by assigning false.
            get { return _f359b_; }
            set { _f359b_ = value; }
        }

        /// <summary>
        /// The setter compares before writing, so assigning an equal string, or null over null,
        /// leaves changed untouched, while a different value sets changed to true and is stored.
        /// </summary>
        public string _f2f1_
        {
            get { return _f359c_; }
            set
            {
                if (_f359c_ != value)
                {
                    changed = true;
                    _f359c_ = value;
                }
            }
        }

        // DetailedDesignation
        public long change_count = -1L;
        /// <summary>
        /// Its _f14d8_ and _f39ce_ drive _f35a6_, _f35ab_ and _f35ad_; CopyCatalogDataFrom copies
        /// designating_system and _f39ce_ into it from another component.
        /// </summary>
        public FTComponent.DetailedDesignation _f34d7_ = new FTComponent.DetailedDesignation();

        private bool _f39e6_ = true;
        /// <summary>
        /// Created with the object and read without null checks by the visibility, column and
        /// rotation code, so those members rely on it staying non-null.
        /// </summary>
        public FTComponent.ComponentGraphics GraphProps = new FTComponent.ComponentGraphics();
        /// <summary>
        /// Its MoName prefix decides the Grafcet, relay, logo and oscilloscope tests below; those
        /// tests check MoName for null before comparing.
        /// </summary>
        public FTComponent.ComponentModelInfo _f34d1_ = new FTComponent.ComponentModelInfo();

        // DesignationPos
        public DesignationPos designation_pos = DesignationPos.NW;

        /// <summary>
        /// Starts from "O" and the ID, then appends _f358e_ if set, otherwise MoName, with every
        /// "." and "+" turned into "_". For ID 7, no _f358e_ and MoName "ET.Relay.K+1" the result
        /// is "O7_ET_Relay_K_1"; with neither set it is just "O7".
        /// </summary>
        public string _f34cd_
        {
            get
            {
                if (!string.IsNullOrEmpty(_f358e_))
                    return "O" + ID.ToString() + "_" + _f358e_.Replace(".", "_").Replace("+", "_");
                if (!string.IsNullOrEmpty(_f34d1_.MoName))
                    return "O" + ID.ToString() + "_" + _f34d1_.MoName.Replace(".", "_").Replace("+", "_");
                return "O" + ID.ToString();
            }
        }

        /// <summary>
        /// Decides in stages: early exits for a layer of 0 or less, an owner recorded in _f397a_,
        /// move-packing, a non-local DKI with a domain, and IsSymbol900001; then a lookup of
        /// IsUserComponent up the group chain; finally a type gate, a depth gate and a designation
        /// gate must all pass. Any exception during these steps yields false.
        /// </summary>
        public bool _f35a6_
        {
            get
            {
                try
                {
                    if (GraphProps.layer <= 0)
                        return false;
                    if (_f397a_ >= 1L)
                        return false;
                    if (is_move_packed)
                        return false;
                    if (DKI != null && !DKI.IsLocal && !string.IsNullOrEmpty(DKI.domain))
                        return false;
                    if (IsSymbol900001)
                        return false;
                    // b holds the parent's IsUserComponent and c the grandparent's, which the
                    // great-grandparent's replaces when one exists.
                    bool b = false;
                    bool c = false;

                    if (GroupParent != null)
                    {
                        // TerminatorGroupCache keys on the ancestor object and a cached value is
                        // reused as is on later calls, so IsUserComponent is evaluated at most
                        // once per ancestor while its entry stays.
                        if (TerminatorGroupCache.ContainsKey(GroupParent))
                            b = TerminatorGroupCache[GroupParent];
                        else
                        {
                            b = GroupParent.IsUserComponent;
                            TerminatorGroupCache[GroupParent] = b;
                        }
                        if (GroupParent.GroupParent != null)
                        {
                            if (TerminatorGroupCache.ContainsKey(GroupParent.GroupParent))
                                c = TerminatorGroupCache[GroupParent.GroupParent];
                            else
                            {
                                c = GroupParent.GroupParent.IsUserComponent;
                                TerminatorGroupCache[GroupParent.GroupParent] = c;
                            }
                            // Ancestors above the great-grandparent are never consulted.
                            if (GroupParent.GroupParent.GroupParent != null)
                            {
                                if (TerminatorGroupCache.ContainsKey(GroupParent.GroupParent.GroupParent))
                                    c = TerminatorGroupCache[GroupParent.GroupParent.GroupParent];
                                else
                                {
                                    c = GroupParent.GroupParent.GroupParent.IsUserComponent;
                                    TerminatorGroupCache[GroupParent.GroupParent.GroupParent] = c;
                                }
                            }
                        }
                    }
                    // Type gate: the component must be listable by _f35a9_, carry _f3993_, or be
                    // of the Cable, _e165_, _e164_ or Text class.
                    if (_f35a9_ || _f3993_ || ClassType == FTObject.ObjectType.Cable || ClassType == FTObject.ObjectType._e165_ || ClassType == FTObject.ObjectType._e164_ || ClassType == FTObject.ObjectType.Text)
                    {
                        // Depth gate: passes when the chain has fewer than three ancestors, or
                        // when _f39ba_ is set and either b or c is true.
                        if (GroupParent == null || GroupParent.GroupParent == null || GroupParent.GroupParent.GroupParent == null || (_f39ba_ && (b || c)))
                        {
                            // Designation gate. Example: an ungrouped Text on layer 1 with _f397a_
                            // below 1, not move-packed, not IsSymbol900001 and with a local DKI
                            // passes the depth gate because GroupParent is null and passes here
                            // for the same reason, so the property is true.
                            if (_f34d7_._f14d8_ < 1L || _f39ba_ || GroupParent == null || b || DKI.IsLocal)
                                return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Visibility for lists: top-level, visible, on a positive layer, not a cross-reference and
        /// not hidden by the other flags. The _f127b_ flag (display_in_lists) overrides IsLinkedText.
        /// </summary>
        public bool _f35a9_
        {
            get
            {
                if (attached_object == null && GraphProps.visible && GraphProps.layer > 0 && !_f35c2_ && !_f3997_)
                {
                    // Qualifying types: Component, Text, _e164_, the shape types covered by
                    // _f35aa_, or any component with _f3993_ set.
                    if (ClassType == FTObject.ObjectType.Component || _f3993_ || ClassType == FTObject.ObjectType.Text || ClassType == FTObject.ObjectType._e164_ || _f35aa_)
                    {
                        if (!IsLinkedText || _f127b_)
                        {
                            // Even after every earlier test passes, a move-packed component is
                            // left out.
                            if (!is_cross_reference_object)
                                return !is_move_packed;
                        }
                    }
                    return false;
                }
                return false;
            }
        }

        public bool _f35aa_
        {
            get
            {
                // Five class types grouped together; _f35a9_ accepts them as listable alongside
                // its other types.
                return ClassType == FTObject.ObjectType._e169_ ||
                       ClassType == FTObject.ObjectType._e16a_ ||
                       ClassType == FTObject.ObjectType._e168_ ||
                       ClassType == FTObject.ObjectType._e167_ ||
                       ClassType == FTObject.ObjectType.Bitmap;
            }
        }

        /// <summary>
        /// With _f9de_ below 1 and _f35a9_ true, exactly one of this and _f35ad_ holds: this one
        /// when _f39ce_ is unset or _f14d8_ is below 1, _f35ad_ when _f39ce_ is set and _f14d8_ is
        /// 1 or more. Example: _f39ce_ set and _f14d8_ 3 give false here and true in _f35ad_.
        /// </summary>
        public bool _f35ab_
        {
            get
            {
                if (_f9de_ < 1L)
                {
                    if (!_f34d7_._f39ce_ || _f34d7_._f14d8_ < 1L)
                        return _f35a9_;
                }
                return false;
            }
        }

        /// <summary>
        /// Needs _f9de_ above 0, which _f35ab_ rules out, together with _f35fc_ and listability.
        /// </summary>
        public bool _f35ac_
        {
            get
            {
                return _f35a9_ && _f35fc_ && _f9de_ > 0L;
            }
        }

        public bool _f35ad_
        {
            get
            {
                // Does not look at _f9de_, so it can hold at the same time as _f35ac_.
                return _f35a9_ && _f34d7_._f39ce_ && _f34d7_._f14d8_ > 0L;
            }
        }

        // ============================================================
        // METHODS
        // ============================================================

        public void _f35ae_(FTComponent obj)
        {
            // The registry is created on first use and an object already in it is not added again;
            // the back-link in obj._f397a_ is written every time, even for a repeat, and once it
            // is 1 or more obj's _f35a6_ returns false.
            if (_f3979_ == null)
                _f3979_ = new FTCircuit.ComponentList<FTComponent> { obj };
            else if (!_f3979_.Contains(obj))
                _f3979_.Add(obj);
            obj._f397a_ = ID;
        }

        /// <summary>
        /// Compares every connector of this component with every connector of comp by reference,
        /// returning true when one of this component's connectors has one of comp's as its
        /// connection. Only this side's connection field is read. A null comp or any other
        /// exception gives false.
        /// </summary>
        public bool IsDirectlyConnectedTo(FTComponent comp)
        {
            try
            {
                foreach (FTConnector fTConnector in GetAllConnectors())
                    foreach (FTConnector fTConnector2 in comp.GetAllConnectors())
                        if (fTConnector.connection == fTConnector2)
                            return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Sums over this component's electric connectors whose partner belongs to an _e165_-class
        /// component, limited to partners directly connected to comp when comp is given; each adds
        /// -1 when the partner's _e165_._f28fd_ is set, else +1. Example: three such partners with
        /// one flagged give 1 + 1 - 1 = 1. The partners' _e165_._f1080_ values go into a set, and
        /// the out value takes the set's element whenever the set holds exactly one value after a
        /// connector is processed. On exception the result is 0.
        /// </summary>
        public int _f35b0_(FTComponent comp, out string _f1080_)
        {
            // Starts as null so callers see null when no matching partner was found.
            _f1080_ = null;
            try
            {
                int num = 0;
                HashSet<string> hashSet = new HashSet<string>();
                FTConnector[] allConnectors = GetAllConnectors();
                int len = allConnectors.Length;
                int i = 0;
                while (i < len)
                {
                    FTConnector fTConnector = allConnectors[i];
                    if (fTConnector.ConnectionType == FTObject.SymbolType.Electric && fTConnector.connection != null)
                    {
                        FTComponent component = fTConnector.connection.component;
                        FTComponent fTComponent = component;
                        if (component != null && fTComponent.ClassType == FTObject.ObjectType._e165_)
                            if (comp == null || comp.IsDirectlyConnectedTo(fTComponent))
                            {
                                hashSet.Add(fTComponent._e165_._f1080_);
                                if (fTComponent._e165_._f28fd_)
                                    num--;
                                else
                                    num++;
                            }
                    }
                    if (hashSet.Count == 1)
                        _f1080_ = hashSet.ElementAt(0);
                    i++;
                }
                return num;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts connected connectors: all of them when comp is null, otherwise only those whose
        /// partner belongs to comp. A connector counts -1 when its own line's wire has _f28fd_ set
        /// or the partner's line's wire has it unset, and +1 otherwise, which includes the case
        /// where neither side has a line with a wire. Example: own line's wire unflagged and a
        /// partner without a line give +1. Exceptions give 0.
        /// </summary>
        public int _f35b2_(FTComponent comp)
        {
            int result;
            try
            {
                int num = 0;
                foreach (FTConnector fTConnector in GetAllConnectors())
                {
                    if (fTConnector.connection != null)
                    {
                        if (comp == null || fTConnector.connection.component == comp)
                        {
                            if ((fTConnector.line != null && fTConnector.line.Wire != null && fTConnector.line.Wire._f28fd_) ||
                                (fTConnector.connection.line != null && fTConnector.connection.line.Wire != null && !fTConnector.connection.line.Wire._f28fd_))
                                num--;
                            else
                                num++;
                        }
                    }
                }
                result = num;
            }
            catch
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Only the first connected connector's ConnectionType is checked, and it must be Electric.
        /// After that, a symbol with _f3966_, a MoName starting "ET.Relay." or the _e165_ class
        /// return true at once. Otherwise connectors are scanned for line directions 8 and 2, and
        /// finding both returns true; for the _e164_ class one suffices, direction 2 when _f302c_
        /// is false and direction 8 when it is true. A null or empty list or an exception gives
        /// false.
        /// </summary>
        public bool _f35b3_(bool _f302c_)
        {
            try
            {
                FTComponent fTComponent = this;
                bool result = false;
                List<FTConnector> list = fTComponent.GetConnectedConnectors();
                if (list != null && list.Count > 0 && list[0].ConnectionType == FTObject.SymbolType.Electric)
                {
                    if ((fTComponent._f3a3c_ != null && fTComponent._f3a3c_._f3966_) ||
                        ((fTComponent._f34d1_ != null && fTComponent._f34d1_.MoName != null) && fTComponent._f34d1_.MoName.StartsWith("ET.Relay.")))
                        return true;
                    if (fTComponent.ClassType == FTObject.ObjectType._e165_)
                        return true;
                    bool flag = false;
                    bool flag2 = false;
                    foreach (FTConnector fTConnector in list)
                    {
                        // The two flags persist across iterations, so directions 8 and 2 may come
                        // from different connectors.
                        if (fTConnector.GetLineDirection() == 8)
                            flag = true;
                        if (fTConnector.GetLineDirection() == 2)
                            flag2 = true;
                        if (flag && flag2)
                        {
                            result = true;
                            break;
                        }
                        if (fTComponent.ClassType == FTObject.ObjectType._e164_)
                        {
                            if ((!_f302c_ && flag2) || (_f302c_ && flag))
                            {
                                return true;
                            }
                        }
                    }
                }
                return result;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Adds this component's _f399d_() result first, without a duplicate check, then the
        /// _f399d_() result of every unattached circuit component whose center X lies strictly
        /// inside this component's horizontal span, skipping results already in comps. Example:
        /// origin X 100 and width 50 accept centers between 100 and 150, both ends excluded. An
        /// exception stops the scan but keeps what was added, and the method returns true in every
        /// case.
        /// </summary>
        public bool CollectComponentsInColumn(FTCircuit circ, List<FTComponent> comps)
        {
            comps.Add(_f399d_());
            try
            {
                foreach (FTComponent fTComponent in circ.Components)
                {
                    if (fTComponent.attached_object == null)
                        if (fTComponent.GraphProps.center.X > GraphProps.origin.X)
                            if (fTComponent.GraphProps.center.X < GraphProps.origin.X + GraphProps.extent.Width)
                                if (!comps.Contains(fTComponent._f399d_()))
                                    comps.Add(fTComponent._f399d_());
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Joins the two line routes attached at con1 and con2 into one line running between their
        /// partners, then detaches con1 and con2. Each route may be stored on either connector of
        /// its pair; flag marks the first route as stored on con1 and flag2 marks the second as
        /// stored on con2's partner, and each triggers a reversal so the merged points run from
        /// con1's partner through the con1 end and the con2 end to con2's partner. Returns true
        /// only when both routes had point lists and were merged.
        /// </summary>
        public bool _f3304_(FTConnector con1, FTConnector con2)
        {
            bool flag = false;
            bool flag2 = false;
            FTConnector fTConnector = con1.connection;
            FTConnector fTConnector2 = con2.connection;

            if (fTConnector != null && fTConnector2 != null)
            {
                // Template for the merged line: the partner's line if it has one, else con1's; it
                // switches to the second route's line when the first route's designation is empty
                // or starts with "?".
                FTLine fTLine = (fTConnector.line != null) ? fTConnector.line : con1.line;
                FTConnector fTConnector3 = null;
                FTConnector fTConnector4 = null;
                string text = null;

                if (con1.line != null && con1.line.GraphProps.point != null)
                {
                    fTConnector3 = con1;
                    flag = true;
                }
                else if (fTConnector.line != null && fTConnector.line.GraphProps.point != null)
                    fTConnector3 = fTConnector;
                // Both sides need a line with a point list; otherwise nothing is changed and false
                // is returned.
                if (fTConnector3 == null)
                    return false;
                text = fTConnector3.line.designation;
                if (con2.line != null && con2.line.GraphProps.point != null)
                    fTConnector4 = con2;
                else if (fTConnector2.line != null && fTConnector2.line.GraphProps.point != null)
                {
                    fTConnector4 = fTConnector2;
                    flag2 = true;
                }
                if (fTConnector4 == null)
                    return false;
                if (string.IsNullOrEmpty(text) || text.StartsWith("?"))
                {
                    text = fTConnector4.line.designation;
                    fTLine = fTConnector4.line;
                }
                FTLine line = fTConnector3.line;
                FTLine line2 = fTConnector4.line;
                PointD origin;
                if (line != null && line.GraphProps.point != null && line2 != null && line2.GraphProps.point != null)
                {
                    List<PointD> list = new List<PointD>(line.GraphProps.point.Count + line2.GraphProps.point.Count);
                    // x and y are the origin of con1's partner, the frame every merged point is
                    // expressed in; each route's points are shifted by their owner's origin minus
                    // this one. Example: owner origin (30,10), partner origin (10,10) and point
                    // (5,0) give (25,0).
                    origin = fTConnector.Origin;
                    double x = origin.X;
                    origin = fTConnector.Origin;
                    double y = origin.Y;
                    origin = fTConnector3.Origin;
                    double x2 = origin.X;
                    origin = fTConnector3.Origin;
                    double y2 = origin.Y;
                    foreach (PointD pointD in line.GraphProps.point)
                    {
                        list.Add(new PointD(pointD.X + x2 - x, pointD.Y + y2 - y));
                    }
                    if (flag)
                    {
                        list.Reverse();
                    }
                    PointD item = list[list.Count - 1];
                    PointD item2 = flag2 ? line2.GraphProps.point[line2.GraphProps.point.Count - 1] : line2.GraphProps.point[0];
                    item2.Offset(fTConnector4.Origin);
                    item2.Offset(-x, -y);
                    // When the end of the first route and the start of the second differ in both X
                    // and Y, a corner point is inserted between them: (item.X, item2.Y) when the
                    // last segment has equal X at both ends, else (item2.X, item.Y). Example: a
                    // route ending (0,0) then (10,0) and joining (20,30) gets the corner (20,0).
                    if (!FTCompare._f3bf1_(item.X, item2.X) && !FTCompare._f3bf1_(item.Y, item2.Y))
                    {
                        if (list.Count > 1)
                        {
                            PointD pointD2 = list[list.Count - 2];
                            if (FTCompare._f3bf1_(pointD2.X, item.X))
                            {
                                list.Add(new PointD(item.X, item2.Y));
                            }
                            else
                            {
                                list.Add(new PointD(item2.X, item.Y));
                            }
                        }
                        else
                        {
                            list.Add(new PointD(item2.X, item.Y));
                        }
                    }
                    origin = fTConnector4.Origin;
                    double x3 = origin.X;
                    origin = fTConnector4.Origin;
                    double y3 = origin.Y;
                    foreach (PointD pointD3 in line2.GraphProps.point)
                    {
                        list.Add(new PointD(pointD3.X + x3 - x, pointD3.Y + y3 - y));
                    }
                    if (flag2)
                    {
                        // Only the appended tail taken from the second route is reversed; the
                        // first route's order is kept as built.
                        list.Reverse(list.Count - line2.GraphProps.point.Count, line2.GraphProps.point.Count);
                    }
                    // Both old connections and all four line references are cleared before the
                    // clone is attached, so con1's partner alone owns the merged line and the two
                    // partners end up connected to each other.
                    con1.connection = null;
                    con2.connection = null;
                    con1.line = null;
                    con2.line = null;
                    fTConnector.line = null;
                    fTConnector2.line = null;
                    fTConnector.line = fTLine.Clone(true, true, true);
                    fTConnector.line.GraphProps.point = list;
                    fTConnector.line.connector = fTConnector;
                    fTConnector.connection = fTConnector2;
                    fTConnector2.connection = fTConnector;
                    // Runs last, on the complete merged point list.
                    fTConnector.line.NormaliseRoute();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When do_lock is true, comp is not in circ and prj is given, comp's circuit is looked up;
        /// if it is another circuit not yet in _f239c_, it is recorded there and gets
        /// _f2f44_(false), SetChangedFlag and _f2f49_, so each foreign circuit is handled once per
        /// run. The result is do_lock itself, so callers pass whether a value will change and use
        /// the result as the go-ahead; lookup failures are swallowed without altering it.
        /// </summary>
        private bool _f35b7_(bool do_lock, FTComponent comp, Dictionary<FTCircuit, bool> _f239c_, FTCircuit circ, FTProject prj)
        {
            try
            {
                if (do_lock && !circ.Components.Contains(comp) && prj != null)
                {
                    FTCircuit circ2;
                    if (prj.FindComponent(comp.ID, out circ2) != null && circ2 != null && circ2 != circ && !_f239c_.ContainsKey(circ2))
                    {
                        _f239c_[circ2] = true;
                        circ2._f2f44_(false);
                        circ2.SetChangedFlag();
                        circ2._f2f49_ = true;
                    }
                }
            }
            catch { }
            return do_lock;
        }

        /// <summary>
        /// Acts only when con's line direction equals line_dir. If this component's style equals
        /// _f2ad9_, the line's direction flag becomes true exactly when the line is stored on the
        /// partner con2; if it equals tri_style_r, exactly when it is stored on con. The circuit
        /// owning the line's component is marked through _f35b7_ before the write, and only when
        /// the new value differs from the stored one.
        /// </summary>
        private void _f35b8_(Dictionary<FTCircuit, bool> _f239c_, FTCircuit circ, FTProject prj, FTConnector con, FTConnector con2, FTConnector line_con, int line_dir, FTComponent.ComponentGraphics.TriConStyle _f2ad9_, FTComponent.ComponentGraphics.TriConStyle tri_style_r)
        {
            try
            {
                if (con.GetLineDirection() == line_dir)
                {
                    if (GraphProps._f22f3_ == _f2ad9_)
                    {
                        bool flag = con2 == line_con;
                        if (line_con.line.IsFluid)
                        {
                            _f35b7_(!(line_con.line.GraphProps._f351f_ == flag), line_con.component, _f239c_, circ, prj);
                            line_con.line.GraphProps._f351f_ = flag;
                        }
                        else
                        {
                            _f35b7_(!(line_con.line.Wire._f28fd_ == flag), line_con.component, _f239c_, circ, prj);
                            // Wires take the direction through _f34f7_. Lines with IsFluid set
                            // store it in their graphics instead.
                            line_con.line.Wire._f34f7_(flag);
                        }
                    }
                    if (GraphProps._f22f3_ == tri_style_r)
                    {
                        bool flag2 = con == line_con;
                        if (line_con.line.IsFluid)
                        {
                            _f35b7_(!(line_con.line.GraphProps._f351f_ == flag2), line_con.component, _f239c_, circ, prj);
                            line_con.line.GraphProps._f351f_ = flag2;
                        }
                        else
                        {
                            _f35b7_(!(line_con.line.Wire._f28fd_ == flag2), line_con.component, _f239c_, circ, prj);
                            line_con.line.Wire._f34f7_(flag2);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Spreads this component's TriConStyle to connected partners and to components with the
        /// same potential target, recursing into each that changes. The visited entry is written
        /// before any work so cycles end, and components without _f35c2_ are recorded as visited
        /// but otherwise left alone.
        /// </summary>
        public void SpreadTriConStyle(FTComponent[] all_pots, Dictionary<FTComponent, bool> visited_pots, Dictionary<FTCircuit, bool> _f239c_, FTCircuit circ, FTProject prj)
        {
            try
            {
                if (visited_pots.ContainsKey(this))
                    return;
                visited_pots[this] = true;
                if (_f35c2_)
                {
                    foreach (FTConnector fTConnector in GetAllConnectors())
                    {
                        if (fTConnector.connection != null)
                        {
                            FTConnector fTConnector2 = fTConnector.connection;
                            // line_con is whichever end of the pair stores the line, this side
                            // being preferred.
                            FTConnector fTConnector3 = (fTConnector.line != null) ? fTConnector : fTConnector2;
                            if (fTConnector3.line != null)
                            {
                                // Directions 4 and 6 are paired with INTL and INTR, and 8 and 2
                                // with INTT and INTB, with the two styles swapped between the
                                // calls of each pair, so each style gives opposite directions
                                // opposite flag values.
                                _f35b8_(_f239c_, circ, prj, fTConnector, fTConnector2, fTConnector3, 4, FTComponent.ComponentGraphics.TriConStyle.INTL, FTComponent.ComponentGraphics.TriConStyle.INTR);
                                _f35b8_(_f239c_, circ, prj, fTConnector, fTConnector2, fTConnector3, 6, FTComponent.ComponentGraphics.TriConStyle.INTR, FTComponent.ComponentGraphics.TriConStyle.INTL);
                                _f35b8_(_f239c_, circ, prj, fTConnector, fTConnector2, fTConnector3, 8, FTComponent.ComponentGraphics.TriConStyle.INTT, FTComponent.ComponentGraphics.TriConStyle.INTB);
                                _f35b8_(_f239c_, circ, prj, fTConnector, fTConnector2, fTConnector3, 2, FTComponent.ComponentGraphics.TriConStyle.INTB, FTComponent.ComponentGraphics.TriConStyle.INTT);
                                // The style is copied to the partner only within the same axis
                                // family, both in INTL/INTR or both in INTT/INTB. Example: this
                                // INTL with a partner at INTR makes the partner INTL, while a
                                // partner at INTT is left alone.
                                bool flag = false;
                                if (GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL || GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                    if (fTConnector2.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL || fTConnector2.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                        flag = true;
                                if (GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT || GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                    if (fTConnector2.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT || fTConnector2.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                        flag = true;
                                // Because _f35b7_ returns its first argument, the copy, the
                                // recursion and the changed flag happen only when the partner's
                                // style differs.
                                if (flag && _f35b7_(!(fTConnector2.component.GraphProps._f22f3_ == GraphProps._f22f3_), fTConnector2.component, _f239c_, circ, prj))
                                {
                                    fTConnector2.component.GraphProps._f22f3_ = GraphProps._f22f3_;
                                    fTConnector2.component.SpreadTriConStyle(all_pots, visited_pots, _f239c_, circ, prj);
                                    circ.SetChangedFlag();
                                }
                            }
                        }
                    }
                    if (GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL || GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR ||
                        GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT || GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                    {
                        // Components in all_pots whose _f3519_ value for FTConst.PotentialTarget
                        // matches this one's non-empty value get the style under the same axis
                        // rule and recurse even without a connector between them; circ is not
                        // flagged changed on this path.
                        string text = _f3519_(FTConst.PotentialTarget);
                        if (!string.IsNullOrEmpty(text))
                            foreach (FTComponent fTComponent in all_pots)
                                if (fTComponent != this && text == fTComponent._f3519_(FTConst.PotentialTarget))
                                {
                                    bool flag2 = false;
                                    if (GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL || GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                        if (fTComponent.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL || fTComponent.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                            flag2 = true;
                                    if (GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT || GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                        if (fTComponent.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT || fTComponent.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                            flag2 = true;
                                    if (flag2 && _f35b7_(!(fTComponent.GraphProps._f22f3_ == GraphProps._f22f3_), fTComponent, _f239c_, circ, prj))
                                    {
                                        fTComponent.GraphProps._f22f3_ = GraphProps._f22f3_;
                                        fTComponent.SpreadTriConStyle(all_pots, visited_pots, _f239c_, circ, prj);
                                    }
                                }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true when anything was copied or changed, and false when nothing differed or
        /// when an exception was caught, including after partial copying. A target without DKI gets
        /// a clone of the source's; an existing DKI has part_nr, description and _f2ed4_ copied and
        /// its attributes merged; a source without DKI sets the target's DKI to null.
        /// </summary>
        public bool CopyCatalogDataFrom(FTComponent src_comp, bool copy_link_attribs = false)
        {
            FTComponent fTComponent = this;
            bool result = false;
            try
            {
                // Attribute copying is skipped when both components match in the attribute with id
                // FTConst.DKISymbolName. The designation settings below are still compared.
                if (!FTCompare.FTComponentEqual(fTComponent, src_comp, FTConst.DKISymbolName))
                {
                    result = true;
                    if (src_comp.DKI != null)
                    {
                        if (fTComponent.DKI == null)
                            fTComponent.DKI = src_comp.DKI.Clone(true);
                        else
                        {
                            fTComponent.DKI.part_nr = src_comp.DKI.part_nr;
                            fTComponent.DKI.description = src_comp.DKI.description;
                            fTComponent.DKI._f2ed4_ = src_comp.DKI._f2ed4_;
                            if (src_comp.DKI.Attributes != null)
                            {
                                if (fTComponent.DKI.Attributes == null)
                                {
                                    // With no target list, every source attribute is cloned, the
                                    // DKISymbolName one included.
                                    fTComponent.DKI.Attributes = new List<FTComponent.ComponentAttribute>(src_comp.DKI.Attributes.Count);
                                    foreach (FTComponent.ComponentAttribute attribute in src_comp.DKI.Attributes)
                                        fTComponent.DKI.Attributes.Add(attribute.Clone(true));
                                }
                                else
                                {
                                    // Merge by id. The attribute with id FTConst.DKISymbolName is never
                                    // overwritten here and never removed below.
                                    HashSet<string> hashSet = new HashSet<string>();
                                    foreach (FTComponent.ComponentAttribute attribute in src_comp.DKI.Attributes)
                                    {
                                        hashSet.Add(attribute.id);
                                        if (attribute.id != FTConst.DKISymbolName)
                                        {
                                            fTComponent.DKI.SetAttribute(attribute.id, attribute.name, attribute.value, attribute.comment);
                                        }
                                    }
                                    // The removal pass runs only when the counts differ. Example:
                                    // source ids {A, B} and target {A, B, C, S} with S the
                                    // DKISymbolName id give counts 2 and 4, so C is removed and S
                                    // kept.
                                    if (src_comp.DKI.Attributes.Count != fTComponent.DKI.Attributes.Count)
                                    {
                                        // Ids are copied to a separate list first so the loop does
                                        // not enumerate Attributes while entries are removed from
                                        // it.
                                        List<string> list = new List<string>(fTComponent.DKI.Attributes.Count);
                                        foreach (FTComponent.ComponentAttribute componentAttribute in fTComponent.DKI.Attributes)
                                        {
                                            list.Add(componentAttribute.id);
                                        }
                                        foreach (string text in list)
                                        {
                                            if (!hashSet.Contains(text) && text != FTConst.DKISymbolName)
                                            {
                                                fTComponent.DKI._f3a06_(text);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                                fTComponent.DKI.Attributes = null;
                        }
                    }
                    else
                        fTComponent.DKI = null;
                    // User attributes merge by name rather than id and have no protected entry; a
                    // null source list clears the target's list.
                    if (src_comp.UserAttributes != null)
                    {
                        if (fTComponent.UserAttributes == null)
                        {
                            fTComponent.UserAttributes = new List<FTComponent.ComponentAttribute>(src_comp.UserAttributes.Count);
                            foreach (FTComponent.ComponentAttribute attribute2 in src_comp.UserAttributes)
                                fTComponent.UserAttributes.Add(attribute2.Clone(true));
                        }
                        else
                        {
                            HashSet<string> hashSet = new HashSet<string>();
                            foreach (FTComponent.ComponentAttribute attribute in src_comp.UserAttributes)
                            {
                                hashSet.Add(attribute.name);
                                fTComponent.SetAttribute(attribute.name, attribute.value, attribute.comment);
                            }
                            if (src_comp.UserAttributes.Count != fTComponent.UserAttributes.Count)
                            {
                                List<string> list = new List<string>(fTComponent.UserAttributes.Count);
                                foreach (FTComponent.ComponentAttribute componentAttribute2 in fTComponent.UserAttributes)
                                {
                                    list.Add(componentAttribute2.name);
                                }
                                foreach (string key in list)
                                {
                                    if (!hashSet.Contains(key))
                                    {
                                        fTComponent._f3516_(key);
                                    }
                                }
                            }
                        }
                    }
                    else
                        fTComponent.UserAttributes = null;
                }
                if (fTComponent._f34d7_.designating_system != src_comp._f34d7_.designating_system ||
                    fTComponent._f34d7_._f39ce_ != src_comp._f34d7_._f39ce_)
                {
                    result = true;
                    fTComponent._f34d7_.designating_system = src_comp._f34d7_.designating_system;
                    fTComponent._f34d7_._f39ce_ = src_comp._f34d7_._f39ce_;
                }
                // change_count is copied unconditionally and never affects the result.
                fTComponent.change_count = src_comp.change_count;
                // Connectors are paired by _f2e1f_ through FindConnectorByIdent; a source
                // connector with _f3a98_ set has it cloned onto its match when FTConnectorEqual
                // reports a difference. The inner catch keeps a failure here from discarding the
                // result gathered above.
                if (copy_link_attribs)
                {
                    try
                    {
                        FTConnector[] allConnectors = src_comp.GetAllConnectors();
                        foreach (FTConnector fTConnector in allConnectors)
                        {
                            FTConnector fTConnector2 = fTComponent.FindConnectorByIdent(fTConnector._f2e1f_);
                            if (fTConnector2 != null && fTConnector._f3a98_ != null && !FTCompare.FTConnectorEqual(fTConnector2, fTConnector))
                            {
                                result = true;
                                fTConnector2._f3a98_ = fTConnector._f3a98_.Clone();
                            }
                        }
                    }
                    catch { }
                }
                return result;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Maps nine class types to fixed key strings and gives null for every other type.
        /// </summary>
        public string _f35bf_()
        {
            FTComponent fTComponent = this;
            if (fTComponent.ClassType == FTObject.ObjectType.Table) return "compTerminalDiagram";
            if (fTComponent.ClassType == FTObject.ObjectType._e16e_) return "compSimDiagram";
            if (fTComponent.ClassType == FTObject.ObjectType._e16d_) return "compFunctionalDiagram";
            if (fTComponent.ClassType == FTObject.ObjectType._ec8_) return "compPartsList";
            if (fTComponent.ClassType == FTObject.ObjectType._e167_) return "compRectangle";
            if (fTComponent.ClassType == FTObject.ObjectType._e169_) return "compEllipse";
            if (fTComponent.ClassType == FTObject.ObjectType.Text) return "compText";
            if (fTComponent.ClassType == FTObject.ObjectType.Bitmap) return "compBitmap";
            if (fTComponent.ClassType == FTObject.ObjectType._e168_) return "dlg-polyline";
            return null;
        }

        public bool is_logo_box
        {
            get
            {
                // Exact match, unlike the prefix tests that follow.
                return _f34d1_.MoName != null && _f34d1_.MoName == "Digital.Logo.Logobox";
            }
        }

        public bool is_grafcet_plc
        {
            get
            {
                return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Grafcet.GrafcetPLC_");
            }
        }

        public bool is_grafcet_io
        {
            get
            {
                return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("ET.PLC.GrafcetIO_");
            }
        }

        public bool _f35c4_
        {
            get
            {
                return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Grafcet.");
            }
        }

        public bool _f35c5_
        {
            get
            {
                return _f35d0_ || _f35d2_;
            }
        }

        public bool _f35c6_
        {
            get
            {
                // Superset of _f35c5_, adding _f35d3_.
                return _f35d0_ || _f35d2_ || _f35d3_;
            }
        }

        public bool is_oscilloscope
        {
            get
            {
                return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("ET.Sensor.Oscilloscope");
            }
        }

        /// <summary>
        /// True when any connector's partner component has is_grafcet_action set. An exception, such as an
        /// unconnected connector, gives false.
        /// </summary>
        public bool _f35c8_
        {
            get
            {
                try
                {
                    foreach (FTConnector fTConnector in GetConnectedConnectors())
                    {
                        if (fTConnector.connection.component != null && fTConnector.connection.component.is_grafcet_action)
                            return true;
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Stops at the first connected connector with IsLineConnector set; when no exception
        /// occurs it agrees with _f35ca_ being above zero.
        /// </summary>
        public bool _f35c9_
        {
            get
            {
                try
                {
                    foreach (FTConnector fTConnector in GetConnectedConnectors())
                    {
                        if (fTConnector.IsLineConnector)
                            return true;
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Counts connectors with IsLineConnector set. If an exception occurs, the count reached so far is
        /// returned.
        /// </summary>
        public int _f35ca_
        {
            get
            {
                int result = 0;
                try
                {
                    foreach (FTConnector fTConnector in GetConnectedConnectors())
                    {
                        if (fTConnector.IsLineConnector)
                            result++;
                    }
                }
                catch
                {
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Negative rotation is made positive by adding 360, then a range is picked: 45 to 135, 135
        /// to 225, 225 to 315, or the rest. Each range names a pair of line directions, and the
        /// sign of _f248_ (first and third ranges) or _f247_ (second and fourth) picks one; the
        /// result is true when a connected connector with IsLineConnector set has that direction.
        /// Example: rotation -90 becomes 270, and with _f248_ at 0 or more direction 8 is needed.
        /// </summary>
        public bool _f35cb_
        {
            get
            {
                try
                {
                    foreach (FTConnector fTConnector in GetConnectedConnectors())
                    {
                        double num = GraphProps.rotation;
                        while (num < 0.0)
                            num += 360.0;
                        if (num > 45.0 && num < 135.0)
                        {
                            if (GraphProps._f248_ >= 0.0)
                            {
                                if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 2)
                                    return true;
                            }
                            else
                            {
                                if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 8)
                                    return true;
                            }
                        }
                        else
                        {
                            if (num >= 135.0 && num < 225.0)
                            {
                                if (GraphProps._f247_ >= 0.0)
                                {
                                    if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 6)
                                        return true;
                                }
                                else
                                {
                                    if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 4)
                                        return true;
                                }
                            }
                            else
                            {
                                if (num >= 225.0 && num < 315.0)
                                {
                                    if (GraphProps._f248_ >= 0.0)
                                    {
                                        if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 8)
                                            return true;
                                    }
                                    else
                                    {
                                        if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 2)
                                            return true;
                                    }
                                }
                                else
                                {
                                    if (GraphProps._f247_ >= 0.0)
                                    {
                                        if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 4)
                                            return true;
                                    }
                                    else
                                    {
                                        if (fTConnector.IsLineConnector && fTConnector.GetLineDirection() == 6)
                                            return true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// True when a connector with IsLineConnector set leads out of this chain: either the owner lacks
        /// _f3965_, or a component further along returns true. IDs are recorded so a loop cannot
        /// recurse forever, and a component reached twice returns false.
        /// </summary>
        public bool _f35cc_(HashSet<long> visited_comps = null)
        {
            // Example: A and B both have _f3965_ and are linked only to each other; A recurses
            // into B, B's call back to A finds A's ID already recorded and returns false, so A's
            // result is false.
            try
            {
                if (visited_comps == null)
                    visited_comps = new HashSet<long>();
                else if (visited_comps.Contains(ID))
                    return false;
                visited_comps.Add(ID);
                foreach (FTConnector fTConnector in GetConnectedConnectors())
                {
                    if (fTConnector.IsLineConnector && (!fTConnector.component._f3965_ || fTConnector.connection.component._f35cc_(visited_comps)))
                        return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Collects this component and everything reached through connectors with IsLineConnector set. A
        /// component already visited returns null, and callers skip nulls. Exceptions also return
        /// null.
        /// </summary>
        public FTComponent[] _f35cd_(HashSet<long> visited_comps = null)
        {
            try
            {
                List<FTComponent> list = new List<FTComponent>();
                if (visited_comps == null)
                    visited_comps = new HashSet<long>();
                else if (visited_comps.Contains(ID))
                    return null;
                visited_comps.Add(ID);
                // This component is listed before its neighbours, so the array starts with the
                // queried component in depth-first order. Example: a chain A, B, C queried from A
                // gives A, B, C, and B's link back to A returns null and adds nothing.
                list.Add(this);
                foreach (FTConnector fTConnector in GetConnectedConnectors())
                {
                    if (fTConnector.IsLineConnector)
                    {
                        FTComponent[] array = fTConnector.connection.component._f35cd_(visited_comps);
                        if (array != null)
                            list.AddRange(array);
                    }
                }
                return list.ToArray();
            }
            catch { }
            return null;
        }

        public bool _f35ce_
        {
            get
            {
                // True only when _f3978_ is set, a text box exists and that text box's own _f35ce_
                // is true.
                return _f3978_ != null && GraphProps.text_box != null && GraphProps.text_box._f35ce_;
            }
        }

        public bool _f35cf_
        {
            get
            {
                // Uses the same "Grafcet." prefix as _f35c4_ but excludes the _e164_ class.
                return ClassType != FTObject.ObjectType._e164_ && (_f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Grafcet."));
            }
        }
    }
}
