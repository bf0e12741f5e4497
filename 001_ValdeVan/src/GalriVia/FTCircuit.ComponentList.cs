/*
 * Holds the nested data types of FTCircuit together with a few helpers that walk a circuit's
 * components. ComponentList keeps a list of components and an ID-keyed dictionary in step through
 * its own Add, AddRange, Remove and RemoveRange, and logs the IDs of removed components,
 * attributes and connectors in RemovedIDs. FollowStackedConnector starts at a connector and
 * follows the other connectors of its component toward a target component, recursing with one
 * shared visited set. CollectSelectedObjectIDs and ProcessUserAttributes walk Components and the
 * lines reached through their connectors. The remaining nested classes are settings and view
 * records, mostly saved under short XML names. Many of them offer a Clone that starts from
 * MemberwiseClone and then replaces some nested arrays, lists or settings objects with copies.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalriVia;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base;
using System.IO;
using System.Xml.Schema;

namespace GalriVia
{
	public partial class FTCircuit
	{
        [XmlType(TypeName = "C")]
        [Serializable]
        public partial class ComponentList<T> : List<FTComponent>
        {
            /// <summary>
            /// Index from component ID to component object, kept in step with the list only by this
            /// class's Add, AddRange, Remove and RemoveRange. Calls made through a
            /// List&lt;FTComponent&gt; or IList reference, and Insert, change the list without
            /// touching this dictionary. A later component with an ID already in use replaces the
            /// earlier one here, while both stay in the list.
            /// </summary>
            public Dictionary<long, FTComponent> ComponentDic = new Dictionary<long, FTComponent>();
            
            /// <summary>
            /// Scale carried with the list: the capacity constructor sets it, and the copy
            /// constructor takes it over from a ComponentList source.
            /// </summary>
            public double Scale = 1;

            /// <summary>
            /// Log of IDs taken out by Remove and RemoveRange. Remove also logs attribute and
            /// connector IDs, and it empties the log once it holds more than 100000 entries, so the
            /// log is never a complete history.
            /// </summary>
            public List<long> RemovedIDs = new List<long>();
            
            public ComponentList(int capacity, double bs) : base(capacity)
            {
                Scale = bs;
            }
            public ComponentList()
            {
            }
            public ComponentList(System.Collections.Generic.IEnumerable<FTComponent> collection)
                : base(collection)
            {
                // Only a ComponentList<FTComponent> source passes on its Scale and has its items
                // indexed in ComponentDic. For any other sequence the base constructor copies the
                // items, but ComponentDic stays empty.
                if (collection is ComponentList<FTComponent>)
                {
                    this.Scale = (collection as ComponentList<FTComponent>).Scale;
                    foreach (FTComponent fTComponent in collection)
                    {
                        this.ComponentDic[fTComponent.ID] = fTComponent;
                    }
                }
            }
            public void Add(FTComponent comp)
            {
                base.Add(comp);
                this.ComponentDic[comp.ID] = comp;
            }
            public bool Contains(FTComponent comp)
            {
                if (comp == null)
                {
                    return false;
                }
                FTComponent fTComponent;
                // Both the ID lookup and a reference check must pass, so a different object that
                // only shares a stored component's ID gives false. The lookup is a dictionary hit
                // rather than a list scan.
                return this.ComponentDic.TryGetValue(comp.ID, out fTComponent) && object.ReferenceEquals(comp, fTComponent);
            }
            /// <summary>
            /// comps is enumerated twice, once by the base AddRange and once by the loop below, so
            /// the sequence must yield the same items both times.
            /// </summary>
            public void AddRange(System.Collections.Generic.IEnumerable<FTComponent> comps)
            {
                base.AddRange(comps);
                foreach (FTComponent fTComponent in comps)
                {
                    this.ComponentDic[fTComponent.ID] = fTComponent;
                }
            }
            public new bool Remove(FTComponent item)
            {
                if (item == null)
                {
                    return false;
                }
                try
                {
                    // Clearing before adding keeps the log bounded: with 100001 entries, the next
                    // Remove clears the log and then starts over with that component's IDs.
                    if (RemovedIDs.Count > 100000)
                    {
                        RemovedIDs.Clear();
                    }

                    FTComponent fTComponent = item;
                    // The dictionary entry is dropped by ID alone. If another object with the same
                    // ID had replaced this one in ComponentDic, that entry is dropped too.
                    this.ComponentDic.Remove(fTComponent.ID);
                    RemovedIDs.Add(fTComponent.ID);
                    // Attribute and connector IDs are logged next to the component's own ID, so a
                    // reader of RemovedIDs sees every part of the component. An exception in these
                    // loops is swallowed, and the item is still taken out of the list below.
                    foreach (FTComponent.ComponentAttribute fTComponent_ComponentAttribute in fTComponent.AllAttributes)
                    {
                        RemovedIDs.Add(fTComponent_ComponentAttribute.ID);
                    }
                    foreach (FTConnector fTConnector in fTComponent.GetAllConnectors())
                    {
                        RemovedIDs.Add(fTConnector.ID);
                    }
                }
                catch
                {
                }
                // Runs whether or not the bookkeeping above succeeded. The result comes from the
                // base list, so false means the item was not in the list, even if its IDs were
                // already logged.
                return base.Remove(item);
            }
            public new void RemoveRange(int index, int count)
            {
                // ComponentDic and the log are updated only for a range that lies wholly inside
                // the list. Unlike Remove, this logs only component IDs and skips the size check
                // on RemovedIDs.
                if (index >= 0 && index < base.Count && (index + count) <= base.Count)
                {
                    for (int i = index; i < index + count; i++)
                    {
                        this.ComponentDic.Remove(this[i].ID);
                        RemovedIDs.Add(this[i].ID);
                    }
                }
                // The base call runs for any range, and List<T>.RemoveRange throws for a negative
                // index or count or for a range past the end.
                base.RemoveRange(index, count);
            }
        }

		private static bool staticFlag = false;

        [XmlIgnore]
        public static FTLine CurrentLine
        {
            // Only code inside FTCircuit can set the current line; it starts null and is shared by
            // all circuits.
            get;
            private set;
        } = null;

        /// <summary>
        /// Static kind marker shared by all circuits, starting at SymbolType.NA.
        /// </summary>
        public static FTObject.SymbolType CurrentObjectKind = FTObject.SymbolType.NA;

        public static bool GlobalFlag = false;

        /// <summary>
        /// Static flag set shared by all circuits; it starts with six flags combined.
        /// </summary>
        [XmlIgnore]
        public static FTCircuit._f2ff1_ TransferProperties
        {
            get;
            set;
        } = _f2ff1_.Designation_props | _f2ff1_.Report_flags | _f2ff1_.DKI_attribs | _f2ff1_.User_attribs | _f2ff1_.Geom_props | _f2ff1_.Attrib_texts;

        /// <summary>
        /// Seven static component slots, each starting null.
        /// </summary>
        private static FTComponent cachedComponent1 = null;

        private static FTComponent cachedComponent2 = null;

        private static FTComponent cachedComponent3 = null;

        private static FTComponent cachedComponent4 = null;

        private static FTComponent cachedComponent5 = null;

        private static FTComponent cachedComponent6 = null;

        private static FTComponent cachedComponent7 = null;

        /// <summary>
        /// Adds to the caller's set the ID of each selected component and of each selected line
        /// reached through any component's connector, then returns that same set, so several calls
        /// can fill one set. A line reached from both of its ends is stored once because the target
        /// is a set. An exception ends the walk quietly and keeps the IDs added so far.
        /// </summary>
        public HashSet<long> CollectSelectedObjectIDs(HashSet<long> AllSelectedObjectIDs)
        {
            try
            {
                foreach (FTComponent c in Components)
                {
                    if (c.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        AllSelectedObjectIDs.Add(c.ID);
                    }
                    foreach (FTConnector con in c.GetAllConnectors())
                    {
                        // Lines are reached only through connectors, so a selected line that no
                        // component's connector points at is not collected here.
                        if (con.line != null && con.line.GraphProps.state == FTLine.LineGraphics.State.Selected)
                        {
                            AllSelectedObjectIDs.Add(con.line.ID);
                        }
                    }
                }
            }
            catch
            {
            }
            return AllSelectedObjectIDs;
        }

        /// <summary>
        /// Returns the connector at which the chain of stacked components starting at con ends. It
        /// returns con itself when con's component fails the checks below, when con was already
        /// visited, when no other connector leads to the target, or when an exception occurs.
        /// pot_comps and prj are optional: without pot_comps the _f320a_ step is skipped, and
        /// without prj only comps is searched for stacking connectors.
        /// </summary>
        public static FTConnector FollowStackedConnector(FTCircuit.ComponentList<FTComponent> comps, FTConnector con, Dictionary<string, List<FTComponent>> pot_comps, FTProject prj, HashSet<long> visited = null)
        {
            // Returns the first connector in cons whose component matches componentID, either by
            // its ID or by its _f9de_ value. A null or empty list gives null, and so does any
            // exception raised while reading a candidate.
            FTConnector FindStackingConnector(long componentID, List<FTConnector> cons)
            {
                try
                {
                    if (cons != null && cons.Count > 0)
                    {
                        foreach (FTConnector candidate in cons)
                        {
                            if (candidate.component.ID == componentID || candidate.component._f9de_ == componentID)
                            {
                                return candidate;
                            }
                        }
                    }
                }
                catch
                {
                }
                return null;
            }

            try
            {
                FTComponent comp = con.component;
                // Only a component that passes all these checks, with _f3a50_ equal to 2, has a
                // target to follow; any other component ends the chain at con.
                if (comp._f3a3c_ != null && comp._f3a3c_._f3964_ && comp._f34d7_._f39ce_ && comp._f34d7_._f14d8_ > 0L && comp._f3a50_ == 2)
                {
                    // The first call creates the visited set, and every recursive call shares it.
                    // A connector seen before is returned as it is, which stops the walk from
                    // looping between components that lead back to each other.
                    if (visited == null)
                    {
                        visited = new HashSet<long>();
                    }
                    else if (visited.Contains(con.ID))
                    {
                        return con;
                    }
                    visited.Add(con.ID);

                    // The target is a component ID. The remaining connectors are tried in order,
                    // and the first one that leads to the target decides the result. Example: con
                    // sits on component A, whose target is 7, and another connector of A is wired
                    // to connector c of component 7. The call recurses on c and ends there, unless
                    // component 7 in turn passes the checks.
                    long targetID = comp._f34d7_._f14d8_;
                    foreach (FTConnector other in comp.GetAllConnectors())
                    {
                        // con is skipped by reference because it is the connector the walk started
                        // from at this level.
                        if (object.ReferenceEquals(other, con))
                        {
                            continue;
                        }
                        // A wired connector is followed only through its connection. That happens
                        // directly, or after _f320a_ resolves it when the connected component has
                        // _f35c2_ set. A wired connector never reaches the stacking search below.
                        if (other.connection != null)
                        {
                            if (other.connection.component.ID == targetID)
                            {
                                return FollowStackedConnector(comps, other.connection, pot_comps, prj, visited);
                            }
                            if (other.connection.component._f35c2_ && pot_comps != null)
                            {
                                FTConnector resolved = _f320a_(comps, pot_comps, other.connection, prj);
                                if (resolved.component.ID == targetID)
                                {
                                    return FollowStackedConnector(comps, resolved, pot_comps, prj, visited);
                                }
                            }
                            continue;
                        }

                        // An unwired connector is looked up among the connectors stacked on it,
                        // first within comps and then within another circuit that prj finds for
                        // it.
                        List<FTConnector> stacked = other._f3aab_(comps);
                        FTConnector found = FindStackingConnector(targetID, stacked);
                        if (found != null)
                        {
                            return FollowStackedConnector(comps, found, pot_comps, prj, visited);
                        }
                        FTCircuit otherCircuit;
                        // The other circuit is searched only when prj is given and _ff5e_ returns
                        // non-null with a circuit in the out parameter.
                        if (prj != null && prj._ff5e_(other.ID, out otherCircuit) != null && otherCircuit != null)
                        {
                            stacked = other._f3aab_(otherCircuit.Components);
                            found = FindStackingConnector(targetID, stacked);
                            if (found != null)
                            {
                                return FollowStackedConnector(comps, found, pot_comps, prj, visited);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return con;
        }

        /// <summary>
        /// Hands every user attribute of each qualifying component, and of the lines attached to
        /// its connectors, to SharedResources._f345a_. A component's lines are reached only after
        /// the component qualifies and has non-null UserAttributes. A line on connectors of two
        /// qualifying components is handed over twice. Any exception ends the whole walk, leaving
        /// later components unprocessed.
        /// </summary>
        public void ProcessUserAttributes()
        {
            try
            {
                foreach (FTComponent c in Components)
                {
                    // Layer 0 is the non-editable drawing frame layer set up in DrawingLayerSet, so
                    // components on it, or with a negative layer, are left out.
                    if (c.GraphProps.layer <= 0)
                    {
                        continue;
                    }
                    // Objects whose ClassType is not Component still qualify when _f3993_ or
                    // _f35aa_ is set.
                    if (c.ClassType != FTObject.ObjectType.Component && !c._f3993_ && !c._f35aa_)
                    {
                        continue;
                    }
                    // Skipping here also skips this component's connector lines, even when those
                    // lines carry user attributes.
                    if (c.UserAttributes == null)
                    {
                        continue;
                    }
                    foreach (FTComponent.ComponentAttribute attrib in c.UserAttributes)
                    {
                        SharedResources._f345a_(attrib);
                    }
                    foreach (FTConnector con in c.GetAllConnectors())
                    {
                        if (con.line != null && con.line.UserAttributes != null)
                        {
                            foreach (FTComponent.ComponentAttribute attrib in con.line.UserAttributes)
                            {
                                SharedResources._f345a_(attrib);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }


        [Serializable]
        public partial class CircuitModuleItem
        {
            public FTCircuit circ;
            
            public string ModuleDesignation;

            /// <summary>
            /// Starts at -1. ToString treats it like any ID of 0 or below and shows the circuit
            /// alone.
            /// </summary>
            public long ModuleID = -1;
            /// <summary>
            /// A null comp leaves ModuleID at -1 and ModuleDesignation null.
            /// </summary>
            public CircuitModuleItem(FTCircuit c, FTComponent comp)
            {
                this.circ = c;
                if (comp != null)
                {
                    this.ModuleID = comp.ID;
                    this.ModuleDesignation = comp.designation;
                }
            }
            /// <summary>
            /// logo is stored as ModuleID exactly as given, so a value of 0 or below shows no
            /// module part in ToString.
            /// </summary>
            public CircuitModuleItem(FTCircuit c, long logo, string designation)
            {
                this.circ = c;
                this.ModuleID = logo;
                this.ModuleDesignation = designation;
            }
            /// <summary>
            /// Example: a circuit whose ToString gives "Main", with ModuleID 12 and designation
            /// "K1", yields "Main [Digital-Modul: K1]". With an empty designation it yields "Main
            /// [Digital-Modul]".
            /// </summary>
            public override string ToString()
            {
                string text = this.circ.ToString();
                if (this.ModuleID > 0L)
                {
                    text += " [Digital-Modul";
                    if (!string.IsNullOrEmpty(ModuleDesignation))
                    {
                        text = text + ": " + this.ModuleDesignation;
                    }
                    text += "]";
                }
                return text;
            }
        }


        [Serializable]
        public partial class AutoAttributeDisplay
        {
            public bool show;

            public string AttributeName;

            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle FrameStyle;

            public bool IsUserAttribute;

            /// <summary>
            /// The parameterless and two-argument constructors leave show false, FrameStyle at its
            /// zero value and pos at S. IsDefault counts that combination as a default.
            /// </summary>
            public DesignationPos pos = DesignationPos.S;
            /// <summary>
            /// Returns a fresh list with the same first two entries as GetDefaults, so callers may
            /// change it without affecting other lists.
            /// </summary>
            public static List<FTCircuit.AutoAttributeDisplay> CreateDefaultList()
            {
                return new List<FTCircuit.AutoAttributeDisplay>
			    {
				    new FTCircuit.AutoAttributeDisplay(true, FTConst.ObjectID, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default, DesignationPos.Default),
				    new FTCircuit.AutoAttributeDisplay(true, FTConst.DKIType, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None, DesignationPos.Default)
			    };
            }
            /// <summary>
            /// Compares all five settings, with AttributeName compared as an exact, case-sensitive
            /// string; null gives false.
            /// </summary>
            public bool EqualsSettings(FTCircuit.AutoAttributeDisplay obj)
            {
                if (obj != null)
                {
                    FTCircuit.AutoAttributeDisplay c = obj;
                    return this.show == c.show && this.AttributeName == c.AttributeName && this.FrameStyle == c.FrameStyle && this.IsUserAttribute == c.IsUserAttribute && this.pos == c.pos;
                }
                return false;
            }
            public AutoAttributeDisplay()
            {
                this.AttributeName = string.Empty;
            }
            public override string ToString()
            {
                return this.AttributeName + "|" + this.pos.ToString();
            }

            public AutoAttributeDisplay Clone()
            {
                return this.MemberwiseClone() as AutoAttributeDisplay;
            }

            /// <summary>
            /// show stays false, so the entry is hidden until changed.
            /// </summary>
            public AutoAttributeDisplay(string _attrib_name, bool _is_user_attrib)
            {
                this.AttributeName = _attrib_name;
                this.IsUserAttribute = _is_user_attrib;
            }
            public AutoAttributeDisplay(bool _show, string _attrib_name, bool _is_user_attrib, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _frame_style, DesignationPos _pos)
            {
                this.show = _show;
                this.IsUserAttribute = _is_user_attrib;
                this.AttributeName = _attrib_name;
                this.FrameStyle = _frame_style;
                this.pos = _pos;
            }

            /// <summary>
            /// True when the settings match a same-named entry of GetDefaults, or when the entry is
            /// hidden with FrameStyle 0 and pos S. Example: PosNo shown as a user attribute with
            /// StadiumShape at SW is a default. The same entry moved to S is not a default, because
            /// it is shown and no longer matches.
            /// </summary>
            public bool IsDefault
            {
                get
                {
                    foreach (var def in GetDefaults())
                    {
                        if (def.AttributeName == this.AttributeName && EqualsSettings(def))
                        {
                            return true;
                        }
                    }
                    return !this.show && this.FrameStyle == 0 && this.pos == DesignationPos.S;
                }
            }

            /// <summary>
            /// Builds a new array on each call, so IsDefault allocates on every read. The first two
            /// entries match CreateDefaultList, and PosNo is the only other shown entry. The cable
            /// length and type names appear twice, once as plain and once as user attributes, so
            /// both forms count as defaults.
            /// </summary>
            public static AutoAttributeDisplay[] GetDefaults()
            {
                return new FTCircuit.AutoAttributeDisplay[]
                {
                    new FTCircuit.AutoAttributeDisplay(true, FTConst.ObjectID, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default, DesignationPos.Default),
                    new FTCircuit.AutoAttributeDisplay(true, FTConst.DKIType, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None, DesignationPos.Default),
                    new FTCircuit.AutoAttributeDisplay(FTConst._f3fd1_, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKICableCrossSection, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKICableLength, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKICableType, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKICustomPartNumber, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKIDescription, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKIIdentCode1, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKIIdentCode2, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKIPartNumber, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKIRemark, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKISupplier, false),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKISymbolName, false),
                    new FTCircuit.AutoAttributeDisplay(true, FTConst.PosNo, true, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape, DesignationPos.SW),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKICableLength, true),
                    new FTCircuit.AutoAttributeDisplay(FTConst.DKICableType, true)
                };
            }
        }


        [Serializable]
        public partial class DrawingLayer
        {
            public string description;
            /// <summary>
            /// Copies every field in one step; the description string is shared, and strings cannot
            /// be changed in place.
            /// </summary>
            public FTCircuit.DrawingLayer Clone()
            {
                return this.MemberwiseClone() as FTCircuit.DrawingLayer;
            }

            /// <summary>
            /// A new layer starts visible and editable, with LineStyle.STY_NO_VALUE, lineWidth -1
            /// and a transparent color.
            /// </summary>
            public LineStyle lineStyle = LineStyle.STY_NO_VALUE;

            public double lineWidth = -1;

            public Color color = Color.Transparent;

            public bool visible = true;

            public bool editable = true;
        }


        [Serializable]
        public class CircuitNameComparer : IComparer<FTCircuit>
        {
            /// <summary>
            /// Orders circuits by their ToString text, ignoring case. "page 2" and "Page 2" compare
            /// equal, and "Page 10" sorts before "Page 2" because the comparison goes character by
            /// character rather than by number.
            /// </summary>
            public int Compare(FTCircuit a, FTCircuit b)
            {
                return string.Compare(a.ToString(), b.ToString(), true);
            }
        }


        [XmlType(TypeName = "pg")]
        [Serializable]
        public partial class PageSetup
        {
            /// <summary>
            /// description, paperName and portrait are XmlIgnore, so they are not written with the
            /// page setup; comment is written as an element.
            /// </summary>
            [XmlIgnore]
            public string description = "";

            public string comment = "";

            [XmlIgnore]
            public string paperName = "";

            [XmlIgnore]
            public bool portrait = true;

            /// <summary>
            /// XmlSerializer leaves out an attribute whose value equals its DefaultValue. A missing
            /// attribute leaves the field at its initializer on reading, so each initializer must
            /// stay equal to its DefaultValue for the number to read back unchanged. width and
            /// height default to 0.
            /// </summary>
            [XmlAttribute(AttributeName = "wd")]
            [DefaultValue(0)]
            public double width;

            [XmlAttribute(AttributeName = "hg")]
            [DefaultValue(0)]
            public double height;

            [XmlAttribute(AttributeName = "ml")]
            [DefaultValue(0.5)]
            public double marginLeft = 0.5;

            [XmlAttribute(AttributeName = "mt")]
            [DefaultValue(0.5)]
            public double marginTop = 0.5;

            [XmlAttribute(AttributeName = "mr")]
            [DefaultValue(3)]
            public double marginRight = 3.0;

            [XmlAttribute(AttributeName = "mb")]
            [DefaultValue(0.25)]
            public double marginBottom = 0.25;

            [XmlAttribute(AttributeName = "ho")]
            [DefaultValue(-2)]
            public double headerOffset = -2.0;

            /// <summary>
            /// Saved as one sbs element holding one sb element per stamp.
            /// </summary>
            [XmlArray(ElementName = "sbs")]
            [XmlArrayItem(ElementName = "sb")]
            public PageStamp[] stamps;
            /// <summary>
            /// Only the description is set; sizes, margins and headerOffset keep their initial
            /// values.
            /// </summary>
            public PageSetup(string descr)
            {
                description = descr;
            }
            public override string ToString()
            {
                return description;
            }

            public FTCircuit.PageSetup Clone()
            {
                // Stamps are cloned one by one, so editing a stamp in the copy leaves the
                // original's stamps unchanged; a null stamps array stays null.
                var ret = MemberwiseClone() as FTCircuit.PageSetup;
                if (stamps != null)
                {
                    var ss = new PageStamp[stamps.Length];
                    for (int i = 0; i < stamps.Length; i++)
                    {
                        ss[i] = stamps[i].Clone();
                    }
                    ret.stamps = ss;
                }
                return ret;
            }

            [Serializable]
            public partial class PageStamp
            {
                [XmlAttribute(AttributeName = "n")]
                public string name;
                [XmlAttribute(AttributeName = "x")]
                public double x;
                [XmlAttribute(AttributeName = "y")]
                public double y;
                [XmlAttribute(AttributeName = "r")]
                public double rotation;
                [XmlAttribute(AttributeName = "w")]
                public double width;
                [XmlAttribute(AttributeName = "h")]
                public double height;
                public Dictionary<string, string> values;
                public PageStamp Clone()
                {
                    // Copies the values dictionary key by key into a new dictionary with the
                    // default key comparer. Keys and values are strings, so later edits to either
                    // dictionary do not reach the other.
                    var ret = MemberwiseClone() as PageStamp;
                    if (values != null)
                    {
                        var kvs = new Dictionary<string, string>(values.Count);
                        foreach (var item in values.Keys)
                        {
                            kvs.Add(item, values[item]);
                        }
                        ret.values = kvs;
                    }
                    return ret;
                }
            }
        }


        [Serializable]
        public partial class DrawingLayerSet
        {
            /// <summary>
            /// MaxLayers equals the 256 slots created for Layers. Slot 0 is the drawing frame and
            /// slots 1 to 255 are ordinary layers.
            /// </summary>
            public const int MaxLayers = 256;

            public FTCircuit.DrawingLayer[] Layers = new FTCircuit.DrawingLayer[256];

            /// <summary>
            /// Starts at 1, the first layer that stays editable.
            /// </summary>
            public int currentLayer = 1;

            public bool showLayers = true;

            public bool useLayerColors = true;

            /// <summary>
            /// NonSerialized affects only runtime binary serialization; XmlSerializer ignores it
            /// and still writes public fields.
            /// </summary>
            [NonSerialized]
            public bool modified;
            /// <summary>
            /// Every slot gets its own layer object, so no slot is null after construction. Slot 0
            /// is made read-only and given its frame label.
            /// </summary>
            public DrawingLayerSet()
            {
                this.Layers[0] = new FTCircuit.DrawingLayer();
                this.Layers[0].editable = false;
                this.Layers[0].description = "~LabelDrawingFrame";
                for (int i = 1; i < this.Layers.Length; i++)
                {
                    this.Layers[i] = new FTCircuit.DrawingLayer();
                }
            }
            public FTCircuit.DrawingLayerSet Clone()
            {
                // Each non-null layer is cloned into a new array of the same length, so layer
                // edits on the copy do not reach the original; null slots stay null.
                FTCircuit.DrawingLayerSet _c = this.MemberwiseClone() as FTCircuit.DrawingLayerSet;
                if (this.Layers != null)
                {
                    _c.Layers = new FTCircuit.DrawingLayer[this.Layers.Length];
                    for (int i = 0; i < this.Layers.Length; i++)
                    {
                        if (this.Layers[i] != null)
                        {
                            _c.Layers[i] = this.Layers[i].Clone();
                        }
                    }
                }
                return _c;
            }
        }


        public partial class PageViewInfo
        {
            /// <summary>
            /// draw_rect and visible are the only fields not marked NonSerialized; the screen
            /// rectangle, state, bitmap and render flags belong to the live view.
            /// </summary>
            public System.Drawing.Rectangle draw_rect;

            [NonSerialized]
            public System.Drawing.Rectangle screen_rect;

            [NonSerialized]
            public FTComponent.ComponentGraphics.DrawState state;

            public bool visible = true;

            [NonSerialized]
            public Bitmap bmp;

            [NonSerialized]
            public bool invalid;

            [NonSerialized]
            public bool rendering;
            public PageViewInfo()
            {
            }
            /// <summary>
            /// The bitmap is cloned so each copy owns its own image. If cloning throws, the copy is
            /// still returned, sharing the original's bitmap.
            /// </summary>
            public FTCircuit.PageViewInfo Clone()
            {
                FTCircuit.PageViewInfo _c = this.MemberwiseClone() as FTCircuit.PageViewInfo;
                try
                {
                    if (this.bmp != null)
                    {
                        _c.bmp = this.bmp.Clone() as Bitmap;
                    }
                    return _c;
                }
                catch
                {
                }
                return _c;
            }
        }


        [XmlType(TypeName = "C")]
        [Serializable]
        public partial struct ExportCell
        {
            [XmlAttribute("t")]
            public string text;

            [XmlAttribute("s")]
            public string displayText;

            public bool isHeader;
            public override string ToString()
            {
                // displayText wins whenever it has text. Example: text "12.5" with an empty
                // displayText prints 12.5.
                if (string.IsNullOrEmpty(this.displayText))
                {
                    return this.text;
                }
                return this.displayText;
            }
        }
        [XmlType(TypeName = "C")]
        [Serializable]
        public partial struct ExportTableData
        {
            [XmlAttribute]
            public bool isVisible;

            [XmlArray("col")]
            [XmlArrayItem("cell")]
            public FTCircuit.ExportCell[] cells;

            [XmlIgnore]
            public FTCircuit.ObjectRow[] lines;

            /// <summary>
            /// Only the presence of the key counts; the bool stored under it is not read.
            /// </summary>
            public static bool IsHeaderAdded(Dictionary<string, bool> added_headers, string text)
            {
                return added_headers.ContainsKey(text);
            }
        }

        public partial struct LineIndex
        {
            public FTLine line;
            public int index;
            public LineIndex(FTLine l, int index)
            {
                this.line = l;
                this.index = index;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class TableLinkInfo
        {
            [XmlAttribute("n")]
            public int number;

            /// <summary>
            /// Not saved, so a freshly loaded link always starts with update true.
            /// </summary>
            [XmlIgnore]
            public bool update = true;

            [XmlElement(IsNullable = false, ElementName = "tb")]
            public ValdeVan.FluidTools.Table.Base.Table2D table;

            public bool autoSize = true;

            public bool frame;

            public bool frame2;

            public int spacing;

            public int rows;
            public TableLinkInfo()
            {
            }
            /// <summary>
            /// The table is copied through CreateCopy so the copy gets its own table, which
            /// requires table to be non-null. The remaining fields are values that MemberwiseClone
            /// already copies.
            /// </summary>
            public FTCircuit.TableLinkInfo Clone()
            {
                var ret = MemberwiseClone() as FTCircuit.TableLinkInfo;
                ret.table = table.CreateCopy();
                return ret;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class FlexListSettings
        {
            [XmlElement(IsNullable = false, ElementName = "fl")]
            public ValdeVan.FluidTools.FlexList.Base.FlexListDefinition definition;

            /// <summary>
            /// Not saved, so it is 0 after loading until set again.
            /// </summary>
            [XmlIgnore]
            public int index;

            public FTCircuit.ListScope scope = new FTCircuit.ListScope();
            /// <summary>
            /// definition must be non-null here; a null scope stays null in the copy.
            /// </summary>
            public FTCircuit.FlexListSettings Clone()
            {
                var ret = MemberwiseClone() as FTCircuit.FlexListSettings;
                ret.definition = definition.CreateCopy();
                if (this.scope != null)
                {
                    ret.scope = scope.Clone();
                }
                return ret;
            }
            /// <summary>
            /// Builds the parameters with CreateEvaluationParams and runs FlexListEvaluator on
            /// them. Any exception from either step gives null, so callers must check the result
            /// for null.
            /// </summary>
            public ValdeVan.FluidTools.FlexList.Base.FlexListResult Evaluate(FTCircuit ref_circ, FTProject prj, Dictionary<string, List<XMLInOut.DkiDbStruct>> dkiDb, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory)
            {
                try
                {
                    return ValdeVan.FluidTools.FlexList.Base.FlexListEvaluator.Evaluate(CreateEvaluationParams(ref_circ, prj, dkiDb, flexListAdapterFactory));
                }
                catch
                {
                }
                return null;
            }
            public ValdeVan.FluidTools.FlexList.Base.FlexListEvaluationParams CreateEvaluationParams(FTCircuit ref_circ, FTProject prj, Dictionary<string, List<XMLInOut.DkiDbStruct>> dkiDb, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory)
            {
                ValdeVan.FluidTools.FlexList.Base.FlexListEvaluationParams ret = null;
                // scope decides the circuit ID list passed on. _ec2_ passes only ref_circ's ID and
                // _ec3_ passes null. Any other type, including _ec4_, passes scope.circuitIDs,
                // which must then be non-null.
                if (scope.type == ListScope._f2e6b_._ec2_)
                {
                    ret = FTCircuit.CreateFlexListEvaluationParams(definition, prj, ref_circ, dkiDb, new long[] { ref_circ.ID }, flexListAdapterFactory);
                }
                else if (scope.type == ListScope._f2e6b_._ec3_)
                {
                    ret = FTCircuit.CreateFlexListEvaluationParams(definition, prj, ref_circ, dkiDb, null, flexListAdapterFactory);
                }
                else
                {
                    ret = FTCircuit.CreateFlexListEvaluationParams(definition, prj, ref_circ, dkiDb, scope.circuitIDs.ToArray(), flexListAdapterFactory);
                }
                return ret;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class TerminalDiagramSettings
        {
            [XmlElement(IsNullable = false, ElementName = "ts")]
            public string text;

            /// <summary>
            /// Not saved; it must be set again after loading.
            /// </summary>
            [XmlIgnore]
            public long componentID;

            public string template;

            [XmlAttribute("fn")]
            public string font_name = SharedResources.default_font;

            [XmlAttribute("fs")]
            public double font_size = 10.0;

            [XmlAttribute("fst")]
            public System.Drawing.FontStyle font_style;

            [XmlAttribute("fc")]
            public Color font_color = Color.Black;

            [XmlAttribute("fch")]
            public System.Drawing.Color header_font_color = Color.Black;

            [XmlAttribute("hbg")]
            public System.Drawing.Color header_bg_color = Color.LightGray;

            [XmlAttribute("showhead")]
            public bool show_header = true;

            [XmlAttribute("x")]
            public double x;

            [XmlAttribute("y")]
            public double y;

            [XmlAttribute("fm")]
            public bool frame;

            [XmlAttribute("fm2")]
            public bool frame2;

            [XmlAttribute("fs")]
            public int spacing;

            [XmlAttribute("rw")]
            public int rows;
            public TerminalDiagramSettings()
            {
            }
            /// <summary>
            /// MemberwiseClone suffices here because every field holds a string, number, flag or
            /// color.
            /// </summary>
            public FTCircuit.TerminalDiagramSettings Clone()
            {
                return this.MemberwiseClone() as FTCircuit.TerminalDiagramSettings;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class CableMapSettings
        {
            [XmlElement(IsNullable = false, ElementName = "ts")]
            public string text;

            /// <summary>
            /// Not saved; it must be set again after loading.
            /// </summary>
            [XmlIgnore]
            public long componentID;

            [XmlAttribute("fn")]
            public string font_name = SharedResources.default_font;

            [XmlAttribute("fs")]
            public double font_size = 10.0;

            [XmlAttribute("fst")]
            public System.Drawing.FontStyle font_style;

            [XmlAttribute("fc")]
            public Color font_color = Color.Black;

            [XmlAttribute("fch")]
            public System.Drawing.Color header_font_color = Color.Black;

            [XmlAttribute("hbg")]
            public System.Drawing.Color header_bg_color = Color.LightGray;

            [XmlAttribute("showhead")]
            public bool show_header = true;

            [XmlAttribute("x")]
            public double x;

            [XmlAttribute("y")]
            public double y;

            [XmlAttribute("fm")]
            public bool frame;

            [XmlAttribute("fm2")]
            public bool frame2;

            [XmlAttribute("fs")]
            public int spacing;

            [XmlAttribute("rw")]
            public int rows;
            public CableMapSettings()
            {
            }
            /// <summary>
            /// MemberwiseClone suffices here because every field holds a string, number, flag or
            /// color.
            /// </summary>
            public FTCircuit.CableMapSettings Clone()
            {
                return this.MemberwiseClone() as FTCircuit.CableMapSettings;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class ListScope
        {
            /// <summary>
            /// Stored in XML under the names A, Sl and Se. Renaming the members keeps saved files
            /// readable, but changing the XmlEnum names does not.
            /// </summary>
            [XmlType(TypeName = "T")]
            public enum _f2e6b_
            {
                [XmlEnum(Name = "A")]
                _ec2_,
                [XmlEnum(Name = "Sl")]
                _ec3_,
                [XmlEnum(Name = "Se")]
                _ec4_
            }

            [XmlAttribute(AttributeName = "T")]
            public FTCircuit.ListScope._f2e6b_ type;

            /// <summary>
            /// XmlElement without an array wrapper writes each ID as its own S element directly
            /// inside the scope.
            /// </summary>
            [XmlElement("S")]
            public List<long> circuitIDs;

            [XmlElement("DSN")]
            public List<string> designations;
            /// <summary>
            /// Both lists are copied, so adding or removing IDs or designations in the copy leaves
            /// the original unchanged.
            /// </summary>
            public FTCircuit.ListScope Clone()
            {
                FTCircuit.ListScope ret = this.MemberwiseClone() as FTCircuit.ListScope;
                if (this.circuitIDs != null)
                {
                    ret.circuitIDs = new List<long>(this.circuitIDs);
                }
                if (this.designations != null)
                {
                    ret.designations = new List<string>(this.designations);
                }
                return ret;
            }
            /// <summary>
            /// Empties both lists in place and keeps the list objects and type. Anyone else holding
            /// these lists sees them empty too.
            /// </summary>
            public void Clear()
            {
                if (this.circuitIDs != null)
                {
                    this.circuitIDs.Clear();
                }
                if (this.designations != null)
                {
                    this.designations.Clear();
                }
            }
            /// <summary>
            /// A null list counts as zero designations.
            /// </summary>
            public int DesignationCount()
            {
                if (this.designations != null)
                {
                    return this.designations.Count;
                }
                return 0;
            }
            /// <summary>
            /// This returns false whenever the project or its circuit_tree is missing, even if the
            /// circuit ID is listed. A null circ is caught and also gives false.
            /// </summary>
            public bool ContainsCircuit(FTCircuit circ, FTProject prj)
            {
                try
                {
                    if (this.circuitIDs == null || prj == null || prj.circuit_tree == null)
                    {
                        return false;
                    }
                    // Membership is a linear scan of circuitIDs by ID; the project is used only in
                    // the null checks above.
                    if (this.circuitIDs.Contains(circ.ID))
                    {
                        return true;
                    }
                }
                catch
                {
                }
                return false;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class StateDiagramData
        {
            [XmlType(TypeName = "c")]
            [Serializable]
            public partial class DiagramComponent
            {
                [Serializable]
                public partial class DiagramParameter
                {
                    [XmlAttribute(AttributeName = "si")]
                    public bool active;


                    /// <summary>
                    /// Not saved, so after loading param is null and ParamType returns null until
                    /// param is set again.
                    /// </summary>
                    [XmlIgnore]
                    public FTKB.KBClass.FTParameter param;

                    [XmlIgnore]
                    public FTKB.KBClass.FTParameter.ValueRecorder ParamType
                    {
                        get
                        {
                            if (param != null)
                            {
                                return param.Recorder;
                            }
                            return null;
                        }
                    }

                    [XmlAttribute(AttributeName = "n")]
                    public string key;

                    [XmlElement(IsNullable = false, ElementName = "s")]
                    public string unit;

                    [XmlElement(IsNullable = false, ElementName = "d")]
                    public string name;

                    [XmlElement(IsNullable = false, ElementName = "dn")]
                    public string display_name;

                    [XmlAttribute(AttributeName = "dft")]
                    public double offset;

                    [XmlElement(IsNullable = false, ElementName = "dr")]
                    public System.Drawing.Color color = Color.Black;

                    [XmlAttribute(AttributeName = "th")]
                    public double thickness = 3.0;

                    [XmlAttribute(AttributeName = "ls")]
                    public LineStyle style = LineStyle.STY_STDLINE;

                    [XmlAttribute(AttributeName = "df")]
                    public bool autoScale = true;

                    /// <summary>
                    /// The value range starts from -10 to 10.
                    /// </summary>
                    [XmlAttribute(AttributeName = "dx")]
                    public double minValue = -10.0;

                    [XmlAttribute(AttributeName = "xr")]
                    public double maxValue = 10.0;

                    [XmlElement(IsNullable = false, ElementName = "br")]
                    public RectangleD bounds;

                    [XmlAttribute(AttributeName = "fa")]
                    public double factor;

                    [XmlAttribute(AttributeName = "km")]
                    public double scaleMin;

                    [XmlAttribute(AttributeName = "ko")]
                    public double scaleOffset;

                    [XmlAttribute(AttributeName = "ymi")]
                    public double yMin;

                    [XmlAttribute(AttributeName = "ymx")]
                    public double yMax;

                    [XmlAttribute(AttributeName = "did")]
                    public double displayID;

                    [XmlAttribute(AttributeName = "dw")]
                    public double displayWidth = 1.0;

                    /// <summary>
                    /// points and rects start as empty lists rather than null, which Clone(true)
                    /// needs when it copies them.
                    /// </summary>
                    [XmlElement(IsNullable = false, ElementName = "tk")]
                    public List<PointD> points = new List<PointD>();

                    [XmlElement(IsNullable = false, ElementName = "rc")]
                    public List<RectangleD> rects = new List<RectangleD>();

                    public DiagramParameter()
                    {
                    }
                    /// <summary>
                    /// With copy_primitives true, the copy gets its own points and rects lists.
                    /// With false, both objects share the same lists, so adding a point through one
                    /// shows in the other.
                    /// </summary>
                    public DiagramParameter Clone(bool copy_primitives)
                    {
                        var ret = MemberwiseClone() as DiagramParameter;
                        if (copy_primitives)
                        {
                            ret.points = new List<PointD>(points);
                            ret.rects = new List<RectangleD>(rects);
                        }
                        return ret;
                    }
                }


                [XmlAttribute(AttributeName = "c")]
                public long componentID;

                [XmlElement(IsNullable = false, ElementName = "ds")]
                public string designation;

                [XmlElement(IsNullable = false, ElementName = "dc")]
                public string description;

                [XmlElement(IsNullable = false, ElementName = "arg")]
                public string argument;

                [XmlElement(IsNullable = false, ElementName = "e")]
                public FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter[] entries;
                /// <summary>
                /// Always builds a new entries array and clones each parameter with the same
                /// copy_primitives choice. Null slots stay null, so positions match the original.
                /// </summary>
                public FTCircuit.StateDiagramData.DiagramComponent Clone(bool copy_primitives)
                {
                    var ret = MemberwiseClone() as FTCircuit.StateDiagramData.DiagramComponent;
                    if (entries != null)
                    {
                        ret.entries = new DiagramParameter[entries.Length];
                        for (int i = 0; i < entries.Length; i++)
                        {
                            if (entries[i] != null)
                            {
                                ret.entries[i] = entries[i].Clone(copy_primitives);
                            }
                        }
                    }
                    return ret;
                }
            }

            [NonSerialized]
            public bool dirty = true;


            /// <summary>
            /// The range starts from 0 to 100 with step 10.
            /// </summary>
            [XmlAttribute(AttributeName = "s")]
            public double start;

            [XmlAttribute(AttributeName = "e")]
            public double end = 100.0;


            [XmlAttribute(AttributeName = "st")]
            public double step = 10.0;

            [XmlAttribute(AttributeName = "ni")]
            public double interval;

            [XmlAttribute(AttributeName = "ie")]
            public bool isExternal;

            [XmlAttribute(AttributeName = "si")]
            public string simInfo;

            /// <summary>
            /// Private and not saved; the finalizer flushes and closes it, and Clone clears it in
            /// the copy.
            /// </summary>
            private TextWriter logWriter;

            [XmlAttribute(AttributeName = "xs")]
            public double xScale = 0.01;

            [XmlAttribute(AttributeName = "mi")]
            public double minimum = -100.0;

            [XmlElement(IsNullable = false, ElementName = "fc")]
            public System.Drawing.Color fillColor = Color.Transparent;

            [XmlElement(IsNullable = false, ElementName = "sc")]
            public System.Drawing.Color color = Color.Blue;


            [XmlAttribute(AttributeName = "thv")]
            public bool showValues;

            [XmlAttribute(AttributeName = "r")]
            public bool running;

            [XmlAttribute(AttributeName = "us")]
            public bool useScale;

            [XmlAttribute(AttributeName = "a")]
            public bool autoScale = true;

            [XmlAttribute(AttributeName = "z")]
            public double zoom;

            [XmlAttribute(AttributeName = "dx")]
            public double dx;

            [XmlAttribute(AttributeName = "dy")]
            public double dy;

            [XmlArray(ElementName = "o")]
            public List<System.Drawing.Point> offsets = new List<Point>();

            /// <summary>
            /// Written as a namespace-qualified attribute and left out of the XML when the value
            /// equals its DefaultValue.
            /// </summary>
            [XmlAttribute(AttributeName = "x", Form = XmlSchemaForm.Qualified)]
            [DefaultValue(typeof(DateTime), "1970-01-01T00:00:00Z")]
            public DateTime timestamp;

            [XmlAttribute(AttributeName = "ld")]
            public double lastDuration;

            /// <summary>
            /// Starts at -1 until a key is assigned.
            /// </summary>
            [XmlAttribute(AttributeName = "ki")]
            public long keyID = -1;

            [XmlArray(ElementName = "ls")]
            public List<FTCircuit.StateDiagramData.DiagramComponent> components = new List<FTCircuit.StateDiagramData.DiagramComponent>();
            public StateDiagramData()
            {
            }
            /// <summary>
            /// logWriter is cleared in the copy, so only the original's finalizer flushes and
            /// closes that writer. With copy_primitives true, the copy also starts with zoom 0 and
            /// no offsets; with false it shares the offsets list. Components are cloned one by one
            /// and null entries are dropped, so the copy's list can be shorter than the original's.
            /// </summary>
            public FTCircuit.StateDiagramData Clone(bool copy_primitives)
            {
                FTCircuit.StateDiagramData _c = this.MemberwiseClone() as FTCircuit.StateDiagramData;
                _c.logWriter = null;
                if (copy_primitives)
                {
                    _c.zoom = 0.0;
                    _c.offsets = new List<Point>();
                }
                _c.components = new List<DiagramComponent>(this.components.Count);
                foreach (var x in this.components)
                {
                    if (x != null)
                    {
                        _c.components.Add(x.Clone(copy_primitives));
                    }
                }

                return _c;
            }
            /// <summary>
            /// Runs on the finalizer thread. It flushes and closes logWriter if one is set and
            /// swallows any exception, because an exception escaping a finalizer would end the
            /// process.
            /// </summary>
            ~StateDiagramData()
            {
                try
                {
                    if (this.logWriter != null)
                    {
                        this.logWriter.Flush();
                        this.logWriter.Close();
                        this.logWriter = null;
                    }
                    return;
                }
                catch
                {
                    return;
                }
            }

            /// <summary>
            /// Returns the diagram entry for comp, creating it from comp's parameters if none
            /// exists yet. Null comes back when comp, _f34d1_ or its Parameter is null, when no
            /// parameter has an order in range, or when an exception occurs.
            /// </summary>
            public DiagramComponent GetOrAddComponent(FTComponent comp, bool auto_activate)
            {
                try
                {
                    if (comp != null && comp._f34d1_ != null && comp._f34d1_.Parameter != null)
                    {
                        foreach (var stim in this.components)
                        {
                            if (stim.componentID == comp.ID)
                            {
                                if (auto_activate && !stim.entries.Any(x => x != null && x.active))
                                {
                                    foreach (var x in stim.entries)
                                    {
                                        if (x != null && !string.IsNullOrEmpty(x.name))
                                        {
                                            x.active = true;
                                        }
                                    }
                                }
                                return stim;
                            }
                        }

                        // ret is created on the first parameter that matches, so a component with
                        // no parameter in range adds nothing to components.
                        DiagramComponent ret = null;
                        List<FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter> list = new List<FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter>();
                        // Parameters are taken in ascending order order from 0 up to the number
                        // of parameters minus one. A parameter whose order lies outside that range
                        // is never added, and parameters sharing an order keep their dictionary
                        // order. For example, with 3 parameters ordered 2, 0 and 5, the entries
                        // come out in the order 0 then 2, and the parameter with order 5 is left
                        // out.
                        for (int order = 0; order < comp._f34d1_.Parameter.Values.Count; order++)
                        {
                            foreach (FTKB.KBClass.FTParameter xx in comp._f34d1_.Parameter.Values)
                            {
                                if (xx.order != order)
                                {
                                    continue;
                                }
                                if (ret == null)
                                {
                                    ret = new FTCircuit.StateDiagramData.DiagramComponent();
                                    ret.componentID = comp.ID;
                                    ret.designation = comp.designation;
                                    ret.description = comp.DKI.description;
                                }
                                // key and name both take the parameter's name, and each new entry
                                // starts active.
                                list.Add(new FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter
                                {
                                    active = true,
                                    name = xx.name,
                                    display_name = xx.display_name,
                                    key = xx.name,
                                    unit = xx.unit.GetUnitString()
                                });
                            }
                        }
                        if (ret != null)
                        {
                            ret.entries = list.ToArray();
                            // The new entry is kept in components, so the next call for the same
                            // component finds it in the loop above instead of building another.
                            this.components.Add(ret);
                        }
                        return ret;
                    }
                }
                catch
                {
                }
                return null;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class CableListSettings
        {
            [XmlAttribute("fn")]
            public string font_name = SharedResources.default_font;

            [XmlAttribute("fs")]
            public double font_size = 10.0;

            [XmlAttribute("fst")]
            public System.Drawing.FontStyle font_style;

            [XmlAttribute("fc")]
            public Color font_color = Color.Black;

            [XmlAttribute("fch")]
            public System.Drawing.Color header_font_color = Color.Black;

            [XmlAttribute("hbg")]
            public System.Drawing.Color header_bg_color = Color.LightGray;

            [XmlAttribute("showhead")]
            public bool show_header = true;

            [XmlAttribute("x")]
            public double x;

            [XmlAttribute("y")]
            public double y;

            [XmlAttribute("fm")]
            public bool frame;

            [XmlAttribute("fm2")]
            public bool frame2;

            [XmlAttribute("fs")]
            public int spacing;

            [XmlAttribute("rw")]
            public int rows;

            /// <summary>
            /// Saved as the ar element, so each cable list carries its own scope.
            /// </summary>
            [XmlElement(IsNullable = false, ElementName = "ar")]
            public FTCircuit.ListScope scope = new FTCircuit.ListScope();
            public CableListSettings()
            {
            }
            /// <summary>
            /// scope is cloned so the copy's circuit and designation lists can change without
            /// affecting the original.
            /// </summary>
            public FTCircuit.CableListSettings Clone()
            {
                var ret = MemberwiseClone() as FTCircuit.CableListSettings;
                if (this.scope != null)
                {
                    ret.scope = scope.Clone();
                }
                return ret;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class ConnectionListSettings
        {
            [XmlElement(IsNullable = false, ElementName = "ts")]
            public string template;

            [XmlElement(IsNullable = false, ElementName = "ar")]
            public FTCircuit.ListScope scope = new FTCircuit.ListScope();

            [XmlAttribute("fn")]
            public string font_name = SharedResources.default_font;

            [XmlAttribute("fs")]
            public double font_size = 10.0;

            [XmlAttribute("fst")]
            public System.Drawing.FontStyle font_style;

            [XmlAttribute("fc")]
            public Color font_color = Color.Black;

            [XmlAttribute("fch")]
            public System.Drawing.Color header_font_color = Color.Black;

            [XmlAttribute("hbg")]
            public System.Drawing.Color header_bg_color = Color.LightGray;

            [XmlAttribute("showhead")]
            public bool show_header = true;

            [XmlAttribute("x")]
            public double x;

            [XmlAttribute("y")]
            public double y;

            [XmlAttribute("fm")]
            public bool frame;

            [XmlAttribute("fm2")]
            public bool frame2;

            [XmlAttribute("fs")]
            public int spacing;

            [XmlAttribute("rw")]
            public int rows;
            public ConnectionListSettings()
            {
            }
            /// <summary>
            /// scope is cloned so the copy's circuit and designation lists can change without
            /// affecting the original; template is a shared string.
            /// </summary>
            public FTCircuit.ConnectionListSettings Clone()
            {
                var ret = MemberwiseClone() as FTCircuit.ConnectionListSettings;
                if (this.scope != null)
                {
                    ret.scope = scope.Clone();
                }
                return ret;
            }
        }


        [XmlType(TypeName = "L")]
        [Serializable]
        public partial class SwitchingTableSettings
        {
            [XmlElement(IsNullable = false, ElementName = "r")]
            public string relay;

            [XmlIgnore]
            public long componentID;

            [XmlAttribute("fn")]
            public string font_name = SharedResources.default_font;

            /// <summary>
            /// Switching tables start with an 8-point font, smaller than the 10-point default of
            /// the other list settings.
            /// </summary>
            [XmlAttribute("fs")]
            public double font_size = 8.0;

            [XmlAttribute("fst")]
            public System.Drawing.FontStyle font_style;

            [XmlAttribute("fc")]
            public Color font_color = Color.Black;

            [XmlAttribute("bc")]
            public System.Drawing.Color border_color = Color.Black;

            [XmlAttribute("fm")]
            public bool frame;

            [XmlAttribute("fm2")]
            public bool frame2;
            public SwitchingTableSettings()
            {
            }
            /// <summary>
            /// MemberwiseClone suffices because every field holds a string, number, flag or color.
            /// </summary>
            public FTCircuit.SwitchingTableSettings Clone()
            {
                return this.MemberwiseClone() as FTCircuit.SwitchingTableSettings;
            }
        }
	}
}
