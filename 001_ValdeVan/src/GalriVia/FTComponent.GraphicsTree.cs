/*
 * Keeps the on-screen geometry of a component and answers queries about its connectors.
 * ComponentGraphics holds position, extent, rotation and padding. It snapshots these, with each
 * layer's reference point and the routes of attached lines, before a move, and writes them back on
 * restore. GetBounds refits the extent to a text box while keeping the aligned point in place.
 * Connectors live in the LayerConnectors arrays of the layers; GetAllConnectors and
 * GetReferenceConnectors flatten them into arrays cached on the component, and methods that add,
 * remove or create connectors clear those caches. Most lookups filter that cached array, and
 * CollectLinkedComponents walks connections, lines and groups with a visited map keyed by ID.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System;
using TelriBex;

using GalriVia;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        /// <summary>
        /// Static and keyed by component instance, so one dictionary is shared by all components,
        /// and an entry holds a reference to its key component for as long as it stays in the
        /// dictionary.
        /// </summary>
        public static Dictionary<FTComponent, bool> TerminatorGroupCache = new Dictionary<FTComponent, Boolean>();

        static TelriBex.LabelPositionRules idp = null;

        private static object idLock = new object();
        static Int64 idCounter = 0;

        /// <summary>
        /// Plain data holder with an id, one position value and the array of components in the
        /// group; it has no logic of its own.
        /// </summary>
        public class RulerGroup
        {
            public Int64 id;
            public double position;
            public FTComponent[] rulers;
        }

        public partial class ComponentGraphics
        {
            public const double kMinZoom = 0.01;
            public const double kMaxZoom = 100;
            public System.Collections.ArrayList parameterList;

            /// <summary>
            /// Parent in the graphics hierarchy; a null parent marks the root that GetRoot stops
            /// at.
            /// </summary>
            public FTComponent.ComponentGraphics parent;

            public PointD origin;
            /// <summary>
            /// The _before_move fields are snapshot slots written by SaveStateBeforeMove and read
            /// back by RestoreStateBeforeMove and center_before_move.
            /// </summary>
            public PointD origin_before_move;

            public SizeD extent;
            public SizeD extent_before_move;

            public List<FTComponent.ComponentGraphics.LayerInfo> animation_layers;
            public FTComponent.ComponentGraphics.SymbolVariant[] elements;

            RectangleD cachedBounds;
            public FTCircuit.StateDiagramData circuitData;
            public List<string> tags;

            public double rotation;
            public double rotation_before_move;

            public bool flag1;
            public bool flag2;
            public bool flag3;
            public bool flag4;

            public bool flag5;

            FTComponent.ComponentGraphics.DrawState stateValue;
            public FTComponent.ComponentGraphics.DrawState state_before_move;

            public const int kDefaultSize = 18;

            FTComponent.ComponentGraphics._f361f_ modeValue;
            public int sortIndex;





            public ADJUSTMENTTYPE dock;
            public int snap_left;
            public int snap_top;
            public int snap_right;
            public int snap_bottom;

            public FTComponent.ComponentGraphics.StyleFlags styleFlags;
            /// <summary>
            /// Created on first use by the padding setters; while it is null the padding getters
            /// report false or 0.
            /// </summary>
            public FTComponent.ComponentGraphics.PaddingValues padding;

            public TriConStyle triConStyle;



            public FTComponent.ComponentGraphics.LayerInfo[] Layers;

            public FTTextBox text_box;

            /// <summary>
            /// Pass-through to stateValue; unlike mode, setting it triggers nothing else.
            /// </summary>
            public FTComponent.ComponentGraphics.DrawState state
            {
                get
                {
                    return stateValue;
                }
                set
                {
                    stateValue = value;
                }
            }
            int revision;



            /// <summary>
            /// Setting the value it already has does nothing. Only a change into _e172_ calls
            /// InvalidateCache on each layer; a change to any other value, or a null or empty
            /// Layers array, leaves the layer caches as they are.
            /// </summary>
            public _f361f_ mode
            {
                get
                {
                    return modeValue;
                }
                set
                {
                    if (modeValue != value)
                    {
                        modeValue = value;
                        if (modeValue == _f361f_._e172_)
                        {
                            if (Layers != null && Layers.Length > 0)
                            {
                                foreach (LayerInfo layer in Layers)
                                {
                                    layer.InvalidateCache();
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Recurses up the parent chain and returns the first object whose parent is null, or
            /// this object itself when it has no parent; the chain has to end, since a parent loop
            /// would recurse without end.
            /// </summary>
            public FTComponent.ComponentGraphics GetRoot()
            {
                if (this.parent == null)
                {
                    return this;
                }

                return this.parent.GetRoot();
            }

            /// <summary>
            /// Reading never creates the padding object, but writing always does, even for false,
            /// so after setting false padding is non-null but disabled.
            /// </summary>
            public bool padding_enabled
            {
                get
                {
                    return padding != null && padding._f3626_;
                }
                set
                {
                    if (padding == null)
                    {
                        padding = new PaddingValues();
                    }

                    padding._f3626_ = value;
                }
            }

            /// <summary>
            /// A value of 0 is not stored: after setting 5 and then 0 the getter still returns 5. A
            /// non-zero value creates the padding object on first use. padding_top, padding_right
            /// and padding_bottom follow the same rule.
            /// </summary>
            public double padding_left
            {
                get
                {
                    return (padding != null) ? padding.left : 0;
                }
                set
                {
                    if (value != 0)
                    {
                        if (padding == null)
                        {
                            padding = new PaddingValues();
                        }

                        padding.left = value;
                    }
                }
            }

            public double padding_top
            {
                get
                {
                    return (padding != null) ? padding.top : 0;
                }
                set
                {
                    if (value != 0)
                    {
                        if (padding == null)
                        {
                            padding = new PaddingValues();
                        }

                        padding.top = value;
                    }
                }
            }

            public double padding_right
            {
                get
                {
                    return (padding != null) ? padding.right : 0;
                }
                set
                {
                    if (value != 0)
                    {
                        if (padding == null)
                        {
                            padding = new PaddingValues();
                        }

                        padding.right = value;
                    }
                }
            }

            public double padding_bottom
            {
                get
                {
                    return (padding != null) ? padding.bottom : 0;
                }

                set
                {
                    if (value != 0)
                    {
                        if (padding == null)
                        {
                            padding = new PaddingValues();
                        }

                        padding.bottom = value;
                    }
                }
            }

            /// <summary>
            /// Middle of the current box: origin (10, 20) with extent 40 x 10 gives (30, 25). It
            /// reads origin and extent as they stand, so a refit by GetBounds shows up here only
            /// after GetBounds has run.
            /// </summary>
            public PointD center
            {
                get
                {
                    return new PointD(this.origin.X + this.extent.Width / 2.0, this.origin.Y + this.extent.Height / 2.0);
                }
            }

            /// <summary>
            /// bottom and right are origin plus extent on each axis, so with origin (10, 20) and
            /// extent 40 x 10, right is 50 and bottom is 30.
            /// </summary>
            public double bottom
            {
                get
                {
                    return this.origin.Y + this.extent.Height;
                }
            }

            public double right
            {
                get
                {
                    return this.origin.X + this.extent.Width;
                }
            }

            /// <summary>
            /// Same arithmetic as center, applied to the snapshot values stored by
            /// SaveStateBeforeMove.
            /// </summary>
            public PointD center_before_move
            {
                get
                {
                    return new PointD(this.origin_before_move.X + this.extent_before_move.Width / 2.0, this.origin_before_move.Y + this.extent_before_move.Height / 2.0);
                }
            }

            /// <summary>
            /// Must run before a move so RestoreStateBeforeMove has values to go back to. Besides
            /// origin, extent, rotation and state, it keeps the _f247_/_f248_ pair in
            /// _f3611_/_f3612_, each layer's reference point and each connector's state in _f3521_.
            /// Layers must be non-null, as the loop has no null check.
            /// </summary>
            public void SaveStateBeforeMove()
            {
                this.origin_before_move = this.origin;
                this.extent_before_move = this.extent;
                _f3611_ = _f247_;
                _f3612_ = _f248_;

                state_before_move = state;
                rotation_before_move = this.rotation;

                foreach (FTComponent.ComponentGraphics.LayerInfo layer in Layers)
                {
                    layer.reference_x_before_move = layer.reference_x;
                    layer.reference_y_before_move = layer.reference_y;

                    if (layer.LayerConnectors != null)
                    {
                        foreach (FTConnector con in layer.LayerConnectors)
                        {
                            con.GraphProps._f3521_ = con.GraphProps.state;


                            // Only lines with a point set are snapshotted, with their _f19bf_,
                            // state and route; the same test in RestoreStateBeforeMove picks
                            // exactly these lines to call _f3584_ on.
                            if (con.line != null && con.line.GraphProps.point != null)
                            {
                                con.line.GraphProps._f3520_ = con.line.GraphProps._f19bf_;
                                con.line.GraphProps._f3521_ = con.line.GraphProps.state;
                                con.line.SaveRoute();
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes back origin, extent, _f247_/_f248_, rotation and each layer's reference point
            /// from the snapshot fields, then calls _f3584_ on each attached line that has points,
            /// the counterpart of SaveRoute in SaveStateBeforeMove. Layers must be non-null here
            /// too.
            /// </summary>
            public void RestoreStateBeforeMove()
            {
                this.extent = this.extent_before_move;
                this.origin = this.origin_before_move;
                _f247_ = _f3611_;
                _f248_ = _f3612_;

                this.rotation = this.rotation_before_move;

                foreach (ComponentGraphics.LayerInfo layer in this.Layers)
                {
                    layer.reference_x = layer.reference_x_before_move;
                    layer.reference_y = layer.reference_y_before_move;
                    if (layer.LayerConnectors != null)
                    {
                        foreach (FTConnector con in layer.LayerConnectors)
                        {
                            if (con.line != null && con.line.GraphProps.point != null)
                            {
                                con.line._f3584_();
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Folds rotation into the range [0, 360) without changing the stored value: -90 gives
            /// 270, 360 gives 0 and 725 gives 5. Each loop pass moves one full turn, so very large
            /// magnitudes take many passes, and NaN fails both tests and comes back unchanged.
            /// </summary>
            public double normalized_rotation
            {
                get
                {
                    double angle = rotation;
                    while (angle < 0.0)
                    {
                        angle = angle + 360.0;
                    }

                    while (angle >= 360.0)
                    {
                        angle = angle - 360.0;
                    }

                    return angle;
                }
            }


            /// <summary>
            /// Compares the text with the name of each defined FontStyle member, case-sensitive,
            /// and returns the first match. Anything else, including null, a lower-case name or a
            /// combined value such as "Bold, Italic" that is not itself a defined member, yields
            /// Regular.
            /// </summary>
            public static System.Drawing.FontStyle ParseFontStyle(string style_str)
            {
                foreach (System.Drawing.FontStyle fs in System.Enum.GetValues(typeof(System.Drawing.FontStyle)))
                {
                    if (fs.ToString() == style_str)
                        return fs;
                }

                return System.Drawing.FontStyle.Regular;
            }

            /// <summary>
            /// Same exact-name lookup over TextAlignHor, with None as the fallback;
            /// ParseVerticalAlignment does the same over TextAlignVer.
            /// </summary>
            public static FTComponent.ComponentGraphics.TextAlignHor ParseHorizontalAlignment(string adj_str)
            {
                foreach (TextAlignHor adj in System.Enum.GetValues(typeof(TextAlignHor)))
                {
                    if (adj.ToString() == adj_str)
                        return adj;
                }

                return TextAlignHor.None;
            }

            public static FTComponent.ComponentGraphics.TextAlignVer ParseVerticalAlignment(string adj_str)
            {
                foreach (TextAlignVer adj in System.Enum.GetValues(typeof(TextAlignVer)))
                {
                    if (adj.ToString() == adj_str)
                        return adj;
                }

                return TextAlignVer.None;
            }

            /// <summary>
            /// ADJ_LEFT, ADJ_RIGHT and ADJ_CENTER map to their counterparts; every other
            /// ADJUSTMENTTYPE, vertical ones included, keeps the Center default, so the ADJ_CENTER
            /// branch gives the same result as the default.
            /// </summary>
            static TextAlignHor ToHorizontalAlignment(ADJUSTMENTTYPE adj)
            {
                TextAlignHor res = TextAlignHor.Center;

                if (adj == ADJUSTMENTTYPE.ADJ_LEFT)
                {
                    res = TextAlignHor.Left;
                }

                if (adj == ADJUSTMENTTYPE.ADJ_RIGHT)
                {
                    res = TextAlignHor.Right;
                }

                if (adj == ADJUSTMENTTYPE.ADJ_CENTER)
                {
                    res = TextAlignHor.Center;
                }

                return res;
            }

            /// <summary>
            /// ADJ_TOP, ADJ_BASELINE and ADJ_BOTTOM map directly; any other value, ADJ_CENTER and
            /// the horizontal ones included, keeps the Center default.
            /// </summary>
            static TextAlignVer ToVerticalAlignment(ADJUSTMENTTYPE adj)
            {
                TextAlignVer res = TextAlignVer.Center;

                if (adj == ADJUSTMENTTYPE.ADJ_TOP)
                {
                    res = TextAlignVer.Top;
                }

                if (adj == ADJUSTMENTTYPE.ADJ_BASELINE)
                {
                    res = TextAlignVer.Baseline;
                }

                if (adj == ADJUSTMENTTYPE.ADJ_BOTTOM)
                {
                    res = TextAlignVer.Bottom;
                }

                return res;
            }

            /// <summary>
            /// Not a pure query: when a text box exists and its _f3677_ flag is set, this changes
            /// origin and extent before returning them. The box takes the size measured by
            /// text_box._f369e_(origin), and origin shifts so the point chosen by the text box
            /// alignment stays where it was. Otherwise, or when an exception is caught, the current
            /// origin and extent are returned unchanged.
            /// </summary>
            public RectangleD GetBounds()
            {
                if (this.text_box != null && this.text_box._f3677_ == true)
                {
                    try
                    {
                        if (this.text_box._f3677_ == false && this.text_box._f367e_ != null)
                        {
                            return (new RectangleD(this.origin, this.extent));
                        }

                        PointD anchor_point = this.origin;
                        double ang = this._f247_;
                        double zoom_y = this._f248_;

                        double anchor_x = this.origin.X;
                        double anchor_y = this.origin.Y;
                        double r_x = anchor_x + this.extent.Width / 2.0;
                        double r_y = anchor_y + this.extent.Height / 2.0;

                        // Only the width and height of boundRect are used; both centers are
                        // computed from anchor_x and anchor_y. r_x/r_y is the center of the old
                        // size and new_x/new_y the center of the new size at the same origin.
                        RectangleD boundRect = this.text_box._f369e_(anchor_point);
                        double new_x = anchor_x + boundRect.Width / 2.0;
                        double new_y = anchor_y + boundRect.Height / 2.0;

                        double fix_y = 0, fix_y2 = 0;
                        // Vertical anchor: Center pins the middle, Top and Bottom pin an edge
                        // scaled by _f248_, and anchor_y, added to both values, cancels out. With
                        // _f248_ 1, origin.Y 0, old height 10 and new height 30, Top gives 0 and
                        // 0, so no shift. Bottom gives 10 and 30, so origin.Y moves by -20 and the
                        // bottom stays at 10. Any other alignment leaves both at 0, so that axis
                        // does not shift.
                        if (this.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center)
                        {
                            fix_y = r_y;
                            fix_y2 = new_y;
                        }
                        else if (this.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top)
                        {
                            fix_y = anchor_y + r_y - this.extent.Height / 2.0 * zoom_y;
                            fix_y2 = anchor_y + new_y - boundRect.Height / 2.0 * zoom_y;
                        }
                        else if (this.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
                        {
                            fix_y = anchor_y + r_y + this.extent.Height / 2.0 * zoom_y;
                            fix_y2 = anchor_y + new_y + boundRect.Height / 2.0 * zoom_y;
                        }


                        // Same scheme horizontally, with _f247_ as the scale. Center example:
                        // origin.X 0, old width 40 and new width 60 give r_x 20 and new_x 30, so
                        // origin.X becomes -10 and the new box still centers on 20. For Right,
                        // fix_x 40 and fix_x2 60 move origin.X to -20, keeping the right edge at
                        // 40.
                        double fix_x = 0, fix_x2 = 0;
                        if (this.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Center)
                        {
                            fix_x = r_x;
                            fix_x2 = new_x;
                        }
                        else if (this.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Right)
                        {
                            fix_x = anchor_x + r_x + this.extent.Width / 2.0 * ang;
                            fix_x2 = anchor_x + new_x + boundRect.Width / 2.0 * ang;
                        }
                        else if (this.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Left)
                        {
                            fix_x = anchor_x + r_x - this.extent.Width / 2.0 * ang;
                            fix_x2 = anchor_x + new_x - boundRect.Width / 2.0 * ang;
                        }




                        // When FTCompare._f4083_ returns true for the rotation, the differences
                        // are applied directly. Otherwise each pinned point is first passed
                        // through FTObject._f3595_, relative to its own center, with 1 for the
                        // value assigned to X and 0 for the value assigned to Y, and the shift
                        // uses those results.
                        if (FTCompare._f4083_(this.rotation) == true)
                        {
                            this.origin.X = this.origin.X - (fix_x2 - fix_x);
                            this.origin.Y = this.origin.Y - (fix_y2 - fix_y);
                        }
                        else
                        {
                            double fix_x_new = FTObject._f3595_(1, this.rotation, fix_x - r_x, fix_y - r_y) + r_x;
                            double fix_y_new = FTObject._f3595_(0, this.rotation, fix_x - r_x, fix_y - r_y) + r_y;
                            double fix_x2_new = FTObject._f3595_(1, this.rotation, fix_x2 - new_x, fix_y2 - new_y) + new_x;
                            double fix_y2_new = FTObject._f3595_(0, this.rotation, fix_x2 - new_x, fix_y2 - new_y) + new_y;

                            this.origin.X = this.origin.X - (fix_x2_new - fix_x_new);
                            this.origin.Y = this.origin.Y - (fix_y2_new - fix_y_new);
                        }

                        // The extent is written only after origin has moved, because the shifts
                        // above are computed from the old extent.
                        if (this.extent.Height != boundRect.Height || this.extent.Width != boundRect.Width)
                        {
                            this.extent.Height = boundRect.Height;
                            this.extent.Width = boundRect.Width;
                        }
                    }
                    catch
                    {
                    }
                }

                return (new RectangleD(this.origin, this.extent));
            }
        }




        /// <summary>
        /// Both caches are cleared first, even when the add then fails. The connector goes in only
        /// if layer is, by reference, one of this component's layers and LayerInfo.AddConnector
        /// accepts it, and only then is con.component set. A foreign layer, a refused add or an
        /// exception gives false.
        /// </summary>
        public bool AddConnector(FTComponent.ComponentGraphics.LayerInfo layer, FTConnector con)
        {
            this.reference_connectors_cache = null;
            this.all_connectors_cache = null;
            try
            {
                foreach (FTComponent.ComponentGraphics.LayerInfo layer1 in this.GraphProps.Layers)
                {
                    if (layer1 == layer)
                    {
                        if (layer.AddConnector(con) == true)
                        {
                            con.component = this;

                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Clears both caches, unlinks con from its partner on both sides and rebuilds its layer's
        /// array without it; any exception gives false.
        /// </summary>
        public bool RemoveConnector(FTConnector con)
        {
            this.reference_connectors_cache = null;
            this.all_connectors_cache = null;

            try
            {
                FTComponent.ComponentGraphics.LayerInfo layer = con.layer;
                // The partner's link back is cleared before this connector's own, so neither side
                // keeps pointing at the other.
                if (con.connection != null)
                {
                    con.connection.connection = null;
                }

                if (layer.LayerConnectors != null)
                {
                    // The array is copied into a list, the connector is removed and the array is
                    // rebuilt. List.Remove drops only the first occurrence. An emptied layer gets
                    // null rather than a zero-length array, matching the null checks the loops in
                    // this file make before reading LayerConnectors.
                    List<FTConnector> cons = new List<FTConnector>(layer.LayerConnectors.Length);
                    cons.AddRange(layer.LayerConnectors);
                    cons.Remove(con);

                    if (cons.Count == 0)
                        layer.LayerConnectors = null;
                    else
                    {
                        layer.LayerConnectors = new FTConnector[cons.Count];
                        cons.CopyTo(layer.LayerConnectors);
                    }

                    cons = null;
                }

                con.connection = null;

                con.component = null;
            }
            catch
            {
                return false;
            }

            return true;
        }




        /// <summary>
        /// First connector, in cached order, with is_unattached set, or null; GetMarkedConnectors
        /// and GetMarkedConnectorIds use the same test.
        /// </summary>
        public FTConnector GetFirstMarkedConnector()
        {
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con.is_unattached == true)
                {
                    return con;
                }
            }

            return null;
        }





        /// <summary>
        /// The result is cached in all_connectors_cache and returned as is until the cache is cleared. When a
        /// cached array exists, the passed list is neither cleared nor filled. Callers must clear
        /// the cache after any connector is added or removed.
        /// </summary>
        public FTConnector[] GetAllConnectors(List<FTConnector> list)
        {
            if (this.all_connectors_cache != null)
            {
                return this.all_connectors_cache;
            }


            // A passed list is reused as scratch space: it is cleared and filled, and ends up
            // holding the same connectors as the returned array.
            if (list != null)
            {
                list.Clear();
            }
            else
            {
                list = new List<FTConnector>();
            }

            try
            {
                // Text objects get an empty array, which is cached too, so later calls skip the
                // layer scan.
                if (this.ClassType == FTObject.ObjectType.Text)
                {
                    this.all_connectors_cache = list.ToArray();
                    return this.all_connectors_cache;
                }

                if (this.GraphProps != null && this.GraphProps.Layers != null)
                {
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in this.GraphProps.Layers)
                    {
                        if (layer.LayerConnectors != null)
                        {
                            foreach (FTConnector con in layer.LayerConnectors)
                            {
                                list.Add(con);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // The array is cached even when the scan stopped on an exception, so a partial result
            // stays until the cache is cleared.
            this.all_connectors_cache = list.ToArray();
            return this.all_connectors_cache;
        }

        /// <summary>
        /// Same caching rule as GetAllConnectors, held in reference_connectors_cache and limited to connectors that
        /// carry reference data.
        /// </summary>
        public FTConnector[] GetReferenceConnectors(List<FTConnector> list)
        {
            if (this.reference_connectors_cache != null)
            {
                return this.reference_connectors_cache;
            }


            if (list != null)
            {
                list.Clear();
            }
            else
            {
                list = new List<FTConnector>();
            }

            try
            {
                if (this.ClassType == FTObject.ObjectType.Text)
                {
                    this.reference_connectors_cache = list.ToArray();
                    return this.reference_connectors_cache;
                }

                if (this.GraphProps != null && this.GraphProps.Layers != null)
                {
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in this.GraphProps.Layers)
                    {
                        if (layer.LayerConnectors != null)
                        {
                            foreach (FTConnector con in layer.LayerConnectors)
                            {
                                // The only difference from GetAllConnectors: a connector is kept
                                // only when its _f3a98_ is non-null.
                                if (con._f3a98_ != null)
                                {
                                    list.Add(con);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            this.reference_connectors_cache = list.ToArray();
            return this.reference_connectors_cache;
        }

        /// <summary>
        /// Nothing is cached here: on every call the list is cleared, or created, refilled from all
        /// layers and sorted with ConnectorColumnComparer. Text objects get an empty list. A passed
        /// list is the one returned, so a caller that keeps it sees it change on the next call.
        /// </summary>
        public List<FTConnector> GetSortedConnectors(List<FTConnector> list)
        {
            if (list != null)
            {
                list.Clear();
            }
            else
            {
                list = new List<FTConnector>();
            }

            try
            {
                if (this.ClassType == FTObject.ObjectType.Text)
                {
                    return list;
                }

                if (this.GraphProps != null && this.GraphProps.Layers != null)
                {

                    List<FTConnector> list_virtual = new List<FTConnector>();
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in this.GraphProps.Layers)
                    {
                        if (layer.LayerConnectors != null)
                        {
                            foreach (FTConnector con in layer.LayerConnectors)
                            {
                                list.Add(con);
                            }
                        }
                    }

                    if (list.Count > 0)
                    {
                        list.Sort(new FTCircuit.ConnectorColumnComparer());
                    }


                    if (list_virtual.Count > 0)
                    {
                        list_virtual.Sort(new FTCircuit.ConnectorColumnComparer());
                        list.AddRange(list_virtual);
                    }
                }
            }
            catch
            {
            }


            return list;
        }
        /// <summary>
        /// Returns the cached array itself, not a copy, so callers must not write into it; a cached
        /// array is returned without calling the overload.
        /// </summary>
        public FTConnector[] GetAllConnectors()
        {
            if (this.all_connectors_cache != null)
            {
                return this.all_connectors_cache;
            }
            return (this.GetAllConnectors(null));
        }


        /// <summary>
        /// The HashSet drops repeated IDs, so its count can be below that of GetMarkedConnectors
        /// when two marked connectors share an ID.
        /// </summary>
        public HashSet<Int64> GetMarkedConnectorIds()
        {
            HashSet<Int64> results = new HashSet<Int64>();
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con.is_unattached == true)
                {
                    results.Add(con.ID);
                }
            }

            return results;
        }

        public List<FTConnector> GetMarkedConnectors()
        {
            List<FTConnector> results = new List<FTConnector>();
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con.is_unattached == true)
                {
                    results.Add(con);
                }
            }

            return results;
        }




        /// <summary>
        /// Connectors whose connection field refers to a partner, in cached order.
        /// </summary>
        public List<FTConnector> GetConnectedConnectors()
        {
            List<FTConnector> results = new List<FTConnector>();
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con.connection != null)
                {
                    results.Add(con);
                }
            }

            return results;
        }

        /// <summary>
        /// Starts with the four direction codes 4, 6, 8 and 2 unclaimed and crosses out each one
        /// some connector reports through GetLineDirection. It returns the first code still
        /// unclaimed, checked in the order 6, 4, 2, 8, or 5 when all four are taken or an exception
        /// occurs. Example: connectors reporting 4 and 6 leave 2 and 8, so 2 is returned. With no
        /// connectors, 6 is returned.
        /// </summary>
        public int GetMissingConnectorKind()
        {
            try
            {
                bool V = true;
                bool L = true;
                bool X = true;
                bool E = true;


                FTConnector[] cons = this.GetAllConnectors();
                for (int i = 0; i < cons.Length; i++)
                {
                    FTConnector con = cons[i];

                    if (con.GetLineDirection() == 4)
                    {
                        V = false;
                    }

                    if (con.GetLineDirection() == 6)
                    {
                        L = false;
                    }

                    if (con.GetLineDirection() == 8)
                    {
                        X = false;
                    }

                    if (con.GetLineDirection() == 2)
                    {
                        E = false;
                    }
                }

                if (L == true)
                {
                    return 6;
                }
                else if (V == true)
                {
                    return 4;
                }
                else if (E == true)
                {
                    return 2;
                }
                else if (X == true)
                {
                    return 8;
                }

                else
                {
                    return 5;
                }
            }
            catch
            {
            }

            return 5;
        }


        /// <summary>
        /// Acts only when con has a MoGateMapping and belongs to this component; otherwise it
        /// returns an empty list. Without gal_cons it returns every connected connector. Otherwise
        /// each entry is a group of ids, and the first group containing con's mapping gives every
        /// connected connector mapped into that group, con itself included if connected. Example:
        /// group "1 2 3" and mapping "2" yield the connected connectors mapped 1, 2 or 3. No
        /// matching group gives an empty list.
        /// </summary>
        public List<FTConnector> GetGateConnectors(FTConnector con, List<string> gal_cons)
        {
            if (con.MoGateMapping != null && con.component == this)
            {
                if (gal_cons == null)
                {
                    return GetConnectedConnectors();
                }
                else
                {
                    foreach (string group in gal_cons)
                    {
                        // Ids are split on spaces and tabs without removing empty entries, so runs
                        // of separators put empty strings into CON_IDs.
                        List<string> CON_IDs = new List<string>(group.Split(" \t".ToCharArray()));
                        if (CON_IDs.Contains(con.MoGateMapping) == true)
                        {
                            List<FTConnector> conns = new List<FTConnector>();
                            foreach (FTConnector other in this.GetAllConnectors())
                            {
                                if (other.connection != null)
                                {
                                    if (other.MoGateMapping != null && CON_IDs.Contains(other.MoGateMapping) == true)
                                    {
                                        conns.Add(other);
                                    }
                                }
                            }

                            return conns;
                        }
                    }
                }
            }

            return new List<FTConnector>();
        }

        /// <summary>
        /// The loop returns on its first pass, so the result is the type of element 0, or NA for an
        /// empty array.
        /// </summary>
        public FTComponent.SymbolType GetFirstConnectorType()
        {
            FTConnector[] cons = this.GetAllConnectors();
            for (int i = 0; i < cons.Length; i++)
            {
                return (cons[i].ConnectionType);
            }

            return FTComponent.SymbolType.NA;
        }




        /// <summary>
        /// With normal_position set, rotation is set to 0 and _f247_/_f248_ to 1 while the
        /// connectors are filtered and sorted. The old values are put back after the try, so they
        /// return even when sorting throws. Connectors whose _f3a98_ has _f3a79_ set are left out
        /// unless list_also_virtual_inherited_cons is true. Sorting works on a copy, so the cached
        /// array keeps its order.
        /// </summary>
        public FTConnector[] GetConnectorsInOrder(bool list_also_virtual_inherited_cons, bool normal_position, bool american_standard = false)
        {
            double old_rotation = this.GraphProps.rotation;
            double old_zoom_x = this.GraphProps._f247_;
            double old_zoom_y = this.GraphProps._f248_;

            if (normal_position == true)
            {
                this.GraphProps.rotation = 0;
                this.GraphProps._f247_ = 1;
                this.GraphProps._f248_ = 1;
            }

            List<FTConnector> list = new List<FTConnector>();

            try
            {
                foreach (FTConnector con in this.GetAllConnectors())
                {
                    if (list_also_virtual_inherited_cons == true || con._f3a98_ == null || (con._f3a98_ != null && con._f3a98_._f3a79_ == false))
                    {
                        list.Add(con);
                    }
                }


                // The default sort uses AttachedConnectorYXComparer; american_standard switches to
                // AttachedConnectorXYComparer.
                if (!american_standard)
                {
                    list.Sort(new FTCircuit.AttachedConnectorYXComparer());
                }
                else
                {
                    list.Sort(new FTCircuit.AttachedConnectorXYComparer());
                }
            }
            catch
            {
            }

            if (normal_position == true)
            {
                this.GraphProps.rotation = old_rotation;
                this.GraphProps._f247_ = old_zoom_x;
                this.GraphProps._f248_ = old_zoom_y;
            }

            return (list.ToArray());
        }


        /// <summary>
        /// Depth-first walk that records this component under its ID before visiting anything else,
        /// so cycles end at the ContainsKey test. It follows each connector's partner component,
        /// the components of the connector's own line and of the partner's line from _f351d_, then
        /// GetAllRelatedComponents, _f3979_, group_members and GroupParent. Two components with the
        /// same ID count as one, and the first reached is kept. An exception stops the rest of that
        /// component's walk but keeps what was recorded.
        /// </summary>
        internal void CollectLinkedComponents(Dictionary<Int64, FTComponent> visited_comps)
        {
            try
            {
                if (visited_comps.ContainsKey(this.ID) == true) return;

                visited_comps[this.ID] = this;

                foreach (FTConnector con in this.GetAllConnectors())
                {
                    if (con.connection != null && con.connection.component != null)
                    {
                        con.connection.component.CollectLinkedComponents(visited_comps);
                    }

                    if (con.line != null)
                    {
                        FTCircuit.ComponentList<FTComponent> line_comps = con.line._f351d_();
                        if (line_comps != null)
                        {
                            foreach (FTComponent comp in line_comps)
                            {
                                comp.CollectLinkedComponents(visited_comps);
                            }
                        }
                    }
                    if (con.connection != null)
                    {
                        if (con.connection.line != null)
                        {
                            FTCircuit.ComponentList<FTComponent> line_comps = con.connection.line._f351d_();
                            if (line_comps != null)
                            {
                                foreach (FTComponent comp in line_comps)
                                {
                                    comp.CollectLinkedComponents(visited_comps);
                                }
                            }
                        }
                    }
                }




                FTCircuit.ComponentList<FTComponent> child_comps = this.GetAllRelatedComponents();

                if (child_comps != null)
                {
                    foreach (FTComponent comp in child_comps)
                    {
                        comp.CollectLinkedComponents(visited_comps);
                    }
                }

                if (this._f3979_ != null)
                {
                    foreach (FTComponent comp in this._f3979_)
                    {
                        comp.CollectLinkedComponents(visited_comps);
                    }
                }

                if (this.group_members != null)
                {
                    foreach (FTComponent comp in this.group_members)
                    {
                        comp.CollectLinkedComponents(visited_comps);
                    }
                }

                if (this.GroupParent != null)
                {
                    this.GroupParent.CollectLinkedComponents(visited_comps);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts the walk from this component with a fresh map and returns every component
        /// reached, this one included; the map is keyed by ID, so the list has no repeated IDs.
        /// </summary>
        public List<FTComponent> CollectLinkedComponents()
        {
            try
            {
                Dictionary<Int64, FTComponent> visited_comps = new Dictionary<Int64, FTComponent>();

                this.CollectLinkedComponents(visited_comps);

                return new List<FTComponent>(visited_comps.Values);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Expects exactly "layer.connector", and name must not be null. Any other number of
        /// dot-separated parts gives null. Both names are compared exactly, and the first matching
        /// layer that holds a matching connector wins. Unlike the other lookups it scans the layer
        /// arrays directly rather than the cache.
        /// </summary>
        public FTConnector FindConnectorByName(string name)
        {
            string[] names = name.Split(new char[] { '.' });
            if (names.Length == 2)
            {
                string layer_name = names[0];
                string con_name = names[1];
                foreach (ComponentGraphics.LayerInfo layer in this.GraphProps.Layers)
                {
                    if (layer.LayerConnectors != null && layer.name == layer_name)
                    {
                        foreach (FTConnector con in layer.LayerConnectors)
                        {
                            if (con.name == con_name)
                            {
                                return con;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Exact match on _f2e1f_; the contact connectors created in GetFreeContactConnector carry
        /// "M1" and "M2" here.
        /// </summary>
        public FTConnector FindConnectorByIdent(string con_ident)
        {
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con._f2e1f_ == con_ident)
                {
                    return con;
                }
            }

            return null;
        }

        /// <summary>
        /// First connector whose _f3a98_ has _f3a79_ set; GetFreeContactConnector and
        /// DisconnectContactConnectors do nothing without one.
        /// </summary>
        public FTConnector GetVirtualConnector()
        {
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con._f3a98_ != null && con._f3a98_._f3a79_ == true)
                {
                    return con;
                }
            }

            return null;
        }

        /// <summary>
        /// All three tests must hold: no _f3a98_, not visible, and type ElectricLabel.
        /// </summary>
        public FTConnector GetHiddenLabelConnector()
        {
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con._f3a98_ == null && con.GraphProps.visible == false && con.ConnectionType == FTComponent.SymbolType.ElectricLabel)
                {
                    return con;
                }
            }

            return null;
        }

        /// <summary>
        /// The null-conditional chain gives null for a connector without _f3a98_, so passing null
        /// returns the first such connector, or the first whose _f13f0_ is null.
        /// </summary>
        public FTConnector FindConnectorByReference(string reference)
        {
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con?._f3a98_?._f13f0_ == reference)
                {
                    return con;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when there is no virtual connector. dir chooses a side: dir &lt;= 0 prefers
        /// left, dir &gt; 0 right. It is negated once if _f247_ is negative and once more if
        /// rotation lies strictly between 90 and 270, so _f247_ -1 with rotation 180 leaves dir as
        /// given.
        /// </summary>
        public FTConnector GetFreeContactConnector(double dir)
        {
            try
            {

                if (this.GetVirtualConnector() == null) return null;

                if (this.GraphProps._f247_ < 0)
                {
                    dir = -dir;
                }

                if (this.GraphProps.rotation > 90 && this.GraphProps.rotation < 270)
                {
                    dir = -dir;
                }

                bool has_connected = false;

                FTConnector lhs_con = null;
                FTConnector rhs_con = null;


                // Hidden ContactConnection connectors count as left when _f3a8a_.X <= 0 and right
                // otherwise. A free one on the wanted side is returned at once. After the loop,
                // any free left one and then any free right one is returned. A connected one only
                // sets has_connected.
                foreach (FTConnector con in this.GetAllConnectors())
                {
                    if (con.ConnectionType == FTComponent.SymbolType.ContactConnection && con.GraphProps.visible == false)
                    {
                        if (con.connection == null)
                        {
                            if (con.GraphProps._f3a8a_.X <= 0)
                            {
                                lhs_con = con;
                            }
                            else
                            {
                                rhs_con = con;
                            }
                            if (lhs_con != null && dir <= 0)
                            {
                                return (lhs_con);
                            }
                            else if (dir > 0 && rhs_con != null)
                            {
                                return (rhs_con);
                            }
                        }
                        else
                        {
                            has_connected = true;
                        }
                    }
                }

                if (lhs_con != null)
                {
                    return (lhs_con);
                }

                if (rhs_con != null)
                {
                    return (rhs_con);
                }


                // New connectors are made only when the component has no hidden ContactConnection
                // connector at all. Two hidden 10 x 10 ones, M1 and M2, go into the layer that
                // holds the virtual connector, with both caches cleared first so the recursive
                // call sees them. If hidden contacts exist and all are connected, the result is
                // null.
                if (has_connected == false)
                {
                    FTConnector virtual_con = this.GetVirtualConnector();
                    ComponentGraphics.LayerInfo lay = this.GraphProps.GetLayer(virtual_con.ID);
                    if (lay != null)
                    {
                        this.reference_connectors_cache = null;
                        this.all_connectors_cache = null;
                        FTConnector c1 = new FTConnector(FTComponent.SymbolType.ContactConnection);
                        FTConnector c2 = new FTConnector(FTComponent.SymbolType.ContactConnection);
                        lay.AddConnector(c1);
                        lay.AddConnector(c2);

                        // With _f3a3c_._f3967_ set, M1 sits half the width left of the layer
                        // reference and M2 half right: width 40 and reference_x 0 give X -20
                        // (left) and 20 (right). Otherwise both share -reference_x, so with
                        // reference_x >= 0 both count as left.
                        if (this._f3a3c_ != null && this._f3a3c_._f3967_ == true)
                        {
                            c1.GraphProps._f3a8a_ = new PointD(-this.GraphProps.extent.Width / 2.0 - lay.reference_x, -lay.reference_y);
                            c2.GraphProps._f3a8a_ = new PointD(this.GraphProps.extent.Width / 2.0 - lay.reference_x, -lay.reference_y);
                        }
                        else
                        {
                            c1.GraphProps._f3a8a_ = c2.GraphProps._f3a8a_ = new PointD(-lay.reference_x, -lay.reference_y);
                        }

                        c1.component = c2.component = this;
                        c1.GraphProps.extent = c2.GraphProps.extent = new SizeD(10, 10);
                        c1.GraphProps.visible = c2.GraphProps.visible = false;
                        c1._f2e1f_ = "M1";
                        c2._f2e1f_ = "M2";

                        // dir is passed in its adjusted form and the call applies the same
                        // negations again; with only _f247_ negative, a dir of 1 arrives as -1 and
                        // is turned back to 1 inside.
                        return (this.GetFreeContactConnector(dir));
                    }
                }

            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Does nothing without a virtual connector; otherwise calls Disconnect on each hidden
        /// ContactConnection connector that has a partner.
        /// </summary>
        public void DisconnectContactConnectors()
        {
            if (this.GetVirtualConnector() == null) return;

            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con.ConnectionType == FTComponent.SymbolType.ContactConnection && con.connection != null && con.GraphProps.visible == false)
                {
                    con.Disconnect();
                }
            }
        }

        /// <summary>
        /// A connector qualifies when its _f3a98_ has a _f13f0_ value or has _f3a79_ set, and it is
        /// visible or has _f3a79_ set, so ones with _f3a79_ set are listed even when hidden.
        /// </summary>
        public List<FTConnector> GetVisibleReferenceConnectors()
        {
            List<FTConnector> list = new List<FTConnector>();

            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con._f3a98_ != null)
                {
                    if (con._f3a98_._f13f0_ != null || con._f3a98_._f3a79_ == true)
                    {
                        if (con.GraphProps.visible == true || con._f3a98_._f3a79_ == true)
                        {
                            list.Add(con);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same first two tests as GetVisibleReferenceConnectors without the visibility test, so
        /// this can return true while that list is empty.
        /// </summary>
        public bool HasReferenceConnectors()
        {
            foreach (FTConnector con in this.GetAllConnectors())
            {
                if (con._f3a98_ != null)
                {
                    if (con._f3a98_._f13f0_ != null || con._f3a98_._f3a79_ == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Only when _f35d2_ is set; looks up the connector whose _f2e1f_ is "GC_T_A", which can
        /// still be null.
        /// </summary>
        public FTConnector GetGroupTerminalConnector()
        {
            if (this._f35d2_)
            {
                return FindConnectorByIdent("GC_T_A");
            }

            return null;
        }



        /// <summary>
        /// Picks the configured default for the object type, taking the US option when
        /// SharedResources._f346e_ is set. _e16b_ and Cable share the cable options, and any type
        /// not listed uses the symbol group options.
        /// </summary>
        public static string GetDefaultDesignation(FTObject.ObjectType _f240a_)
        {
            string QPFText = "A";

            try
            {
                switch (_f240a_)
                {

                    case FTObject.ObjectType._e16b_:
                        if (SharedResources._f346e_ == true)
                        {
                            QPFText = Options.FTOptions.DefaultCableDesignationUS.Value;
                        }
                        else
                        {
                            QPFText = Options.FTOptions.DefaultCableDesignation.Value;
                        }
                        break;

                    case FTObject.ObjectType.Cable:
                        if (SharedResources._f346e_ == true)
                        {
                            QPFText = Options.FTOptions.DefaultCableDesignationUS.Value;
                        }
                        else
                        {
                            QPFText = Options.FTOptions.DefaultCableDesignation.Value;
                        }
                        break;

                    case FTObject.ObjectType.TerminalStrip:
                        if (SharedResources._f346e_ == true)
                        {
                            QPFText = Options.FTOptions.DefaultTerminalStripDesignationUS.Value;
                        }
                        else
                        {
                            QPFText = Options.FTOptions.DefaultTerminalStripDesignation.Value;
                        }
                        break;

                    case FTObject.ObjectType._e164_:
                        if (SharedResources._f346e_ == true)
                        {
                            QPFText = Options.FTOptions.DefaultPneumaticDistributorDesignationUS.Value;
                        }
                        else
                        {
                            QPFText = Options.FTOptions.DefaultPneumaticDistributorDesignation.Value;
                        }
                        break;
                    default:
                        if (SharedResources._f346e_ == true)
                        {
                            QPFText = Options.FTOptions.DefaultSymbolGroupDesignationUS.Value;
                        }
                        else
                        {
                            QPFText = Options.FTOptions.DefaultSymbolGroupDesignation.Value;
                        }
                        break;
                }

                // Unless ReferenceDesignationEN81346_2 is enabled, only the first character is
                // kept, so "ABC" becomes "A". An empty option makes Substring throw after QPFText
                // was already set to it, and a null one throws too; both end in the "A" fallback
                // below, as does a whitespace-only value.
                if (Options.FTOptions.ReferenceDesignationEN81346_2.Value == false)
                {
                    QPFText = QPFText.Substring(0, 1);
                }
            }
            catch
            {
            }

            if (String.IsNullOrWhiteSpace(QPFText))
            {
                QPFText = "A";
            }

            return QPFText;
        }


        /// <summary>
        /// Uses this component's ClassType; if that throws, falls back to the designation for the
        /// Component type.
        /// </summary>
        public string GetDefaultDesignation()
        {
            try
            {
                return GetDefaultDesignation(this.ClassType);
            }
            catch
            {
            }
            return GetDefaultDesignation(FTObject.ObjectType.Component);
        }


        /// <summary>
        /// One entry per connector that has a line, in cached order and without de-duplication, so
        /// a line attached at two connectors of this component appears twice. A passed list is
        /// cleared, reused and returned.
        /// </summary>
        public List<FTLine> GetAllLines(List<FTLine> list)
        {
            if (list != null)
            {
                list.Clear();
            }
            else
            {
                list = new List<FTLine>();
            }

            try
            {
                foreach (FTConnector con in this.GetAllConnectors())
                {
                    if (con.line != null)
                    {
                        list.Add(con.line);
                    }
                }
            }
            catch
            {
            }

            return list;
        }

        /// <summary>
        /// Only the full connector cache is cleared here. The reference-connector cache in reference_connectors_cache
        /// stays as it was.
        /// </summary>
        public void ResetConnectorCache()
        {
            this.all_connectors_cache = null;
        }

        /// <summary>
        /// User attributes take priority: DKI._f3a0c_ is asked only when no user attribute has this
        /// ID. Any exception, for example from a null DKI, gives null.
        /// </summary>
        public ComponentAttribute GetAttribute(Int64 id)
        {
            try
            {
                ComponentAttribute attr = this.GetUserAttribute(id);

                if (attr == null)
                {
                    attr = this.DKI._f3a0c_(id);
                }

                return attr;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Linear scan returning the first attribute with this ID; null when UserAttributes is null
        /// or has no match.
        /// </summary>
        ComponentAttribute GetUserAttribute(Int64 id)
        {
            if (this.UserAttributes != null)
            {
                foreach (ComponentAttribute attr in this.UserAttributes)
                {
                    if (attr.ID == id)
                    {
                        return attr;
                    }
                }
            }

            return null;
        }
    }
}
