/*
 * Holds a circuit's component list together with its page, frame and layer settings, plus the
 * queries and housekeeping run over that list. Most read-only properties walk Components and their
 * connectors and return true on the first match, treating any exception as false. Paired flags
 * track unsaved changes, and SetChangedFlag keeps the prior value so _f2f47_ can restore it. The
 * constructors either read a legacy circuit from a path or stream or build an empty page with a
 * default format, and each prepares layer 0 first because that layer holds the drawing frame. The
 * extent methods bound components and their connector lines, and SetDrawingFrameComponents,
 * _f2f5e_ and ParsePageFormat use that bound or the frame's XML to size the paper.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Linq;

namespace GalriVia
{
	public partial class FTCircuit
	{
		[NonSerialized] public string _f2da8_ = "";
		/// <summary>
		/// Each instance takes its own value from SharedResources.NewObjectId when it is
		/// constructed.
		/// </summary>
		public long ID = SharedResources.NewObjectId;
		public bool _f2db3_  = true;
		public bool _f2db6_ = true;
		public bool _f2db7_ = true;
		public FTCircuit._f2db8_ _f2db9_ = FTCircuit._f2db8_.Individual;
		public FTCircuit._f2db8_ _f2dba_ = FTCircuit._f2db8_.Individual;
		public DesignationFormat designation_format = new DesignationFormat();
		public bool _f2585_ = FTConst.PageDesignationFlag;
		public string _f1294_ = "";
		public bool _f2dd0_ = true;
		public string template = "";
		public List <FTCircuit.AutoAttributeDisplay> _f2dd9_ = new List <FTCircuit.AutoAttributeDisplay>();
		public bool _f2dda_ = true;
		public FTCircuit.DrawingLayerSet DrawingLayers = new FTCircuit.DrawingLayerSet();
		public FTCircuit.PageViewInfo page_view = new FTCircuit.PageViewInfo();
		public string _f2e30_ = "1";
		public DateTime _f2ed6_ = DateTime.UtcNow;
		public FTCircuit.PartsListConfiguration PartsListSettings = new FTCircuit.PartsListConfiguration();
		public FrameData drawing_frame = new FrameData();
		public PageDivisionData _f2edb_ = new PageDivisionData();
		public bool _f2ee1_ = true;
		public bool _f2ee7_ = true;
		/// <summary>
		/// True as soon as one component has ClassType _e16f_. A null Components or an exception
		/// during the scan gives false.
		/// </summary>
		public bool _f2f34_ {
			get {
				try {
					if (Components != null) {
						foreach (FTComponent com in Components) {
							if(com.ClassType == FTObject.ObjectType._e16f_) {
								return true;
							}
						}
					}
				} catch {
				}
				return false;
			}
		}
		public bool _f2f35_ {
			get {
				return false;
            }
        }
		/// <summary>
		/// Starts at 2 and raises the level to the highest file_version among the KB classes that
		/// kb._f3e2e_ matches to components. For example, classes at versions 1, 3 and 5 give 5,
		/// and a single class at version 1 still gives 2. A null kb or a KB without classes also
		/// gives 2.
		/// </summary>
		public int GetRequiredKBVersion(FTKB kb)
		{
			int level = 2;
			try {
				if(Components != null) {
					if((kb != null) && kb.HasClasses) {
						foreach(FTComponent comp in Components) {
							FTKB.KBClass kr = kb._f3e2e_(comp);
							if(kr != null) {
								if(kr.file_version > level) {
									level = kr.file_version;
								}
							}
						}
					}
				}
			} catch {
			}
			return level;
		}
		public bool _f2f37_ {
			get {
				return (_f2dd9_ != null && _f2dd9_.Count > 0);
			}
		}
		/// <summary>
		/// True on the first connector of type ElectricSinglePole found on any component.
		/// </summary>
		public bool _f2f38_ {
			get {
				try {
					if(Components != null) {
						foreach(FTComponent com in Components) {
							foreach(FTConnector conn in com.GetAllConnectors()) {
								if(conn.ConnectionType == FTObject.SymbolType.ElectricSinglePole) {
									return(true);
								}
							}
						}
					}
				} catch {
				}
				return(false);
			}
		}
		/// <summary>
		/// Same scan as _f2f38_, but it looks for ContactConnection connectors.
		/// </summary>
		public bool _f2f39_ {
			get {
				try {
					if(Components != null) {
						foreach(FTComponent com in Components) {
							foreach(FTConnector conn in com.GetAllConnectors()) {
								if(conn.ConnectionType == FTObject.SymbolType.ContactConnection) {
									return(true);
								}
							}
						}
					}
				} catch {
				}
				return(false);
			}
		}
		/// <summary>
		/// True when any connector's line has a non-null _f34d7_ with _f39ce_ set. Connectors
		/// without a line are skipped.
		/// </summary>
		public bool _f2f3a_ {
			get {
				try {
					if(Components != null) {
						foreach(FTComponent com in Components) {
							foreach(FTConnector conn in com.GetAllConnectors()) {
								if((conn.line != null) && (conn.line._f34d7_ != null)) {
									if(conn.line._f34d7_._f39ce_ == true) {
										return(true);
									}
								}
							}
						}
					}
				} catch {
				}
				return(false);
			}
		}
		/// <summary>
		/// True as soon as any component has Marked set.
		/// </summary>
		public bool _f2f3b_ {
			get {
				try {
					if(Components != null) {
						foreach(FTComponent com in Components) {
							if(com.Marked == true) {
								return(true);
							}
						}
					}
				} catch {
				}
				return(false);
			}
		}
		/// <summary>
		/// Reports whether ch appears in any component's text-box strings or attribute values. The
		/// inner try covers a single component, so an exception there skips only that component and
		/// the search goes on.
		/// </summary>
		public bool _f2f3c_(char ch)
		{
			try {
				if(Components != null) {
					foreach(FTComponent comp in Components) {
						try {
							if(comp.GraphProps.text_box != null) {
								// With IsLinkedText set, the strings in LinkNames are searched. Otherwise
								// the ones in TextLines are searched. Attribute values are searched
								// in both cases.
								if((comp.GraphProps.text_box.IsLinkedText == true) && (comp.GraphProps.text_box.LinkNames != null) && (comp.GraphProps.text_box.LinkNames.Length > 0)) {
									foreach(string s in comp.GraphProps.text_box.LinkNames) {
										if(!string.IsNullOrEmpty(s)) {
											if(s.Contains(ch)) {
												return true;
											}
										}
									}
								} else {
									if((comp.GraphProps.text_box.TextLines != null) && (comp.GraphProps.text_box.TextLines.Length > 0)) {
										foreach(string s in comp.GraphProps.text_box.TextLines) {
											if(!string.IsNullOrEmpty(s)) {
												if(s.Contains(ch)) {
													return true;
												}
											}
										}
									}
								}
							}
							// Attribute values are searched even when the component has no text
							// box.
							foreach(FTComponent.ComponentAttribute attr in comp.AllAttributes) {
								if(!string.IsNullOrEmpty(attr.value)) {
									if(attr.value.Contains(ch)) {
										return true;
									}
								}
							}
						} catch {
						}
					}
				}
			} catch {
			}
			return false;
		}
		public bool _f2f3d_ {
			get {
				return (_f2db1_ || _f2f31_ || _f2f2d_ || _f2f2c_ || _f2f2f_);
			}
		}
		/// <summary>
		/// True when a component of ClassType _e165_ carries a non-null _e165_ whose _f39ec_ is
		/// set.
		/// </summary>
		public bool _f2f3e_ {
			get {
				try {
					if(Components != null) {
						foreach(FTComponent com in Components) {
							if(com.ClassType == FTObject.ObjectType._e165_) {
								if(com._e165_ != null) {
									if(com._e165_._f39ec_ == true) {
										return(true);
									}
								}
							}
						}
					}
				} catch {
				}
				return(false);
			}
		}
		/// <summary>
		/// Scans only while _f2f43_ is true. Component highlights are checked first, then every
		/// connector and its line. The same conn_list is handed to each GetAllConnectors call.
		/// </summary>
		public bool HasAnimatedHighlight() {
			try {
				if(Components != null) {
					if(_f2f43_ == true) {
						foreach(FTComponent comp in Components) {
							if(comp.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted) == true) {
								return(true);
							}
						}
						List <FTConnector> conn_list = new List <FTConnector>();
						foreach(FTComponent comp in Components) {
							foreach(FTConnector conn in comp.GetAllConnectors(conn_list)) {
								if(conn.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted) == true) {
									return(true);
								}
								if(conn.line != null) {
									if(conn.line.GraphProps._f352d_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted) == true) {
										return(true);
									}
								}
							}
						}
					}
				}
			} catch {
			}
			return(false);
		}
		/// <summary>
		/// Takes one new value from SharedResources.NewConnectId and stamps it on every component
		/// as change_count, marking each one changed. It returns that value, or -1 when Components
		/// is null or any step throws.
		/// </summary>
		public long _f2f40_() {
			try {
				long modif_count = SharedResources.NewConnectId;
				foreach(FTComponent comp in Components) {
					comp.change_count = modif_count;
					comp.changed = true;
                }
				return modif_count;
            } catch {
			}
			return -1;
        }
		public bool _f2f43_ {
			get {
				// This is true while not fixed, or when fixed with animation enabled. HasAnimatedHighlight
				// checks highlights only in that case.
				return (_f2ee3_ == false) || (_f2f42_ == true);
			}
		}
		/// <summary>
		/// Always leaves _f2ee3_ set. enable_animated is stored only on the change from unset to
		/// set, so a second call keeps the earlier animation choice. The returned previous state
		/// tells the caller whether this call made the change.
		/// </summary>
		public bool _f2f44_(bool enable_animated = false)
		{
			bool was_fixed = _f2ee3_;
			_f2ee3_ = true;
			if(was_fixed == false) {
				_f2f42_ = enable_animated;
			}
			return was_fixed;
		}
		public bool _f2f45_ {
			get {
				return _f2ee3_;
			}
		}
		/// <summary>
		/// Clears both flags that _f2f44_ sets, so the next _f2f44_ call picks up its
		/// enable_animated argument again.
		/// </summary>
		public void _f2f46_()
		{
			_f2ee3_ = false;
			_f2f42_ = false;
		}
		public bool Changed {
			get {
				return(_f2edd_);
			}
		}
		/// <summary>
		/// Restores the value saved by the last SetChangedFlag. For example, false becomes true
		/// after SetChangedFlag and goes back to false here. Only one level is kept, so two
		/// SetChangedFlag calls in a row save true the second time.
		/// </summary>
		public void _f2f47_()
		{
			_f2edd_ = _f2ede_;
		}
		public void SetChangedFlag()
		{
			_f2ede_ = _f2edd_;
			_f2edd_ = true;
		}
		/// <summary>
		/// Clears the changed flag and two related flags, but leaves the value saved for _f2f47_
		/// untouched.
		/// </summary>
		public void ResetChangedFlag()
		{
			_f2edd_ = false;
			_f2ee0_ = false;
			_f1b3c_ = false;
		}
		/// <summary>
		/// Set from _f107e_ whenever _f2f49_ is assigned false.
		/// </summary>
		private int last_saved_index = -1;
		/// <summary>
		/// Bounds the finalizer's walk over undo_snapshots. At -1 that loop does nothing.
		/// </summary>
		private int temp_file_count = -1;
		private Dictionary <string, FTLine> DeletedLines = new Dictionary <string, FTLine>();
		public bool _f2f48_ {
			get {
				return(_f2edf_);
			}
			set {
				_f2edf_ = value;
			}
		}
		/// <summary>
		/// The setter does nothing at all when pageFormat has the WBT_NOSAVE bit. Otherwise it
		/// stores the value, records last_saved_index when the value is false, and always sets the
		/// flag behind _f2f48_.
		/// </summary>
		public bool _f2f49_ {
			get {
				return(_f2edc_);
			}
			set {
				if((_f26b1_.pageFormat & _f34b1_.WBT_NOSAVE) != 0) {
					return;
				}
				_f2edc_ = value;
				if(_f2edc_ == false) {
					last_saved_index = _f107e_;
				}
				_f2edf_ = true;
			}
		}
		public bool _fe65_ {
			get {
				return(_f2ee0_);
			}
		}
		public void _f2f4a_()
		{
			_f2ee0_ = true;
		}
		public void _f2f4b_()
		{
			_f2ee0_ = false;
		}
		/// <summary>
		/// Replaces layer 0 with a fresh non-editable layer. Layer 0 is the frame layer that
		/// RemoveComponentsOnLayer(0) and SetDrawingFrameComponents work on. The constructors call
		/// this before the reader receives DrawingLayers.Layers.
		/// </summary>
		private void InitFrameLayer()
		{
			DrawingLayers.Layers[0] = new DrawingLayer();
			DrawingLayers.Layers[0].editable = false;
			DrawingLayers.Layers[0].description = "~LabelDrawingFrame";
		}
		/// <summary>
		/// file_name is assigned inside the call argument, so it is set before the reader runs. The
		/// file's last write time is kept in _f1e62_ as a Windows file time. If the header has no
		/// descr1, the file name without its extension becomes the description.
		/// </summary>
		public FTCircuit(string ct_file_name, FTKB Kb)
		{
			_f132f_ = Kb;
			InitFrameLayer();
			if(ct_file_name != null) {
				LegacyCircuitReader.CircuitHeader ct_data;
				FTCircuit.PartsListConfiguration part_list_settings;
				Components = LegacyCircuitReader.ReadLegacyCircuit(file_name = ct_file_name, _f132f_, DrawingLayers.Layers, out ct_data, out _f26b1_, out part_list_settings, Kb != null ? Kb._f22ea_ : null);
				if(file_name != null && File.Exists(file_name)) {
					DateTime dtUTC = File.GetLastWriteTimeUtc(file_name);
					_f1e62_ = dtUTC.ToFileTime();
				}
				PartsListSettings = part_list_settings;
				if((ct_data.descr1 != null) && (ct_data.descr1.Length > 0)) {
					description = ct_data.descr1;
				} else {
					description = Path.GetFileNameWithoutExtension(file_name);
				}
				// The freshly loaded circuit reports Changed as true.
				_f2edd_ = true;
			}
			// A null file name, or a reader that returns null, still leaves an empty component
			// list.
			if(Components == null) {
				Components = new FTCircuit.ComponentList <FTComponent>(100, 1);
			}
		}
		/// <summary>
		/// Loads like the path constructor, with an optional packed source passed to the reader and
		/// no file timestamp taken.
		/// </summary>
		public FTCircuit(Stream fs, FTKB Kb, PackedBinary packed = null)
		{
			_f132f_ = Kb;
			InitFrameLayer();
			if(fs != null) {
				LegacyCircuitReader.CircuitHeader ct_data;
				FTCircuit.PartsListConfiguration part_list_settings;
				Components = LegacyCircuitReader.ReadLegacyCircuit(fs, _f132f_, DrawingLayers.Layers, out ct_data, out _f26b1_, out part_list_settings, Kb != null ? Kb._f22ea_ : null, packed);
				PartsListSettings = part_list_settings;
				if((ct_data.descr1 != null) && (ct_data.descr1.Length > 0)) {
					description = ct_data.descr1;
				} else {
					description = Path.GetFileNameWithoutExtension(file_name);
				}
				_f2edd_ = true;
			}
			if(Components == null) {
				Components = new FTCircuit.ComponentList <FTComponent>(1, 1);
			}
		}
		/// <summary>
		/// Builds an empty page: default page format, page-division scales reset to the default
		/// pixel size and orientation, and an empty file name.
		/// </summary>
		public FTCircuit(FTKB Kb)
		{
			_f132f_ = Kb;
			InitFrameLayer();
			_f26b1_.SetDefaults();
			_f2edb_.ResetScaleValues(_f26b1_.WidthPx, _f26b1_.HeightPx, _f26b1_.landscape);
			Components = new FTCircuit.ComponentList <FTComponent>(100, 1);
			file_name = "";
			bool id_counter = SharedResources._f346e_;
		}
		/// <summary>
		/// Like the empty-page constructor, but Components is the given list object itself.
		/// SetDrawingFrameComponents uses this to wrap frame_comps for Clone.
		/// </summary>
		public FTCircuit(FTKB Kb, FTCircuit.ComponentList <FTComponent> comps)
		{
			_f132f_ = Kb;
			InitFrameLayer();
			_f26b1_.SetDefaults();
			_f2edb_.ResetScaleValues(_f26b1_.WidthPx, _f26b1_.HeightPx, _f26b1_.landscape);
			Components = comps;
			file_name = "";
			bool id_counter = SharedResources._f346e_;
		}
		/// <summary>
		/// Disposes the cached page bitmap after clearing its reference. It then deletes the
		/// circuit and project temp files of the first temp_file_count undo snapshots, ignoring any
		/// delete failure.
		/// </summary>
		~FTCircuit()
		{
			if(page_view.bmp != null) {
				Bitmap bmp = page_view.bmp;
				page_view.bmp = null;
				bmp.Dispose();
			}
			if(undo_snapshots != null) {
				for(int i = 0;i < temp_file_count;i++) {
					if(undo_snapshots[i].circuit_temp_file != null && File.Exists(undo_snapshots[i].circuit_temp_file)) {
						try {
							File.Delete(undo_snapshots[i].circuit_temp_file);
						} catch {
						}
					}
					if(undo_snapshots[i].project_temp_file != null && File.Exists(undo_snapshots[i].project_temp_file)) {
						try {
							File.Delete(undo_snapshots[i].project_temp_file);
						} catch {
						}
					}
				}
			}
		}
		/// <summary>
		/// Removing layer 0 also drops the stored frame XML. Matches are collected first so
		/// Components is not changed while it is being enumerated. Returns true only if at least
		/// one component was removed.
		/// </summary>
		public bool RemoveComponentsOnLayer(int layer)
		{
			if(layer == 0) {
				drawing_frame.frame_data = null;
			}
			bool removed = false;
			if(Components != null) {
				if(Components.Count > 0) {
					List <FTComponent> list = new List <FTComponent>(Components.Count);
					foreach(FTComponent comp in Components) {
						if(comp.GraphProps.layer == layer) {
							list.Add(comp);
						}
					}
					if(list.Count > 0) {
						removed = true;
					}
					foreach(FTComponent comp in list) {
						Components.Remove(comp);
					}
				}
			}
			return removed;
		}
		public void Delete(FTComponent comp)
		{
			FTCircuit._f2f4f_(Components, comp);
		}
		/// <summary>
		/// Detaches comp from its group parent and unlinks each connected connector pair. The line
		/// on this connector is cleared if it has one, otherwise the partner's line is cleared, and
		/// then both connection references are nulled before comp leaves the list.
		/// </summary>
		public static void _f2f4f_(FTCircuit.ComponentList <FTComponent> comps, FTComponent comp)
		{
			FTComponent parent = comp.GroupParent;
			if(parent != null) {
				parent.group_members.Remove(comp);
			}
			foreach(FTConnector conn in comp.GetAllConnectors()) {
				if(conn.connection != null) {
					if(conn.line != null) {
						conn.line = null;
					} else {
						if(conn.connection.line != null) {
							conn.connection.line = null;
						}
					}
					conn.connection.connection = null;
					conn.connection = null;
				}
			}
			comps.Remove(comp);
		}
		public static bool _f2f50_(FTCircuit.ComponentList <FTComponent> comps, string from_text, string to_text)
		{
			return (false);
		}
		public bool _f2f50_(FTProject prj, Hashtable old_comp_designations, bool do_frame_designation)
		{
			return (false);
		}
		/// <summary>
		/// Returns a new list of Component-type entries with _f3a50_ above 0, leaving out those
		/// whose _f34d7_._f39ce_ is set while _f14d8_ is at least 1. A positive max_comps stops the
		/// scan once the added count exceeds it. The method returns null if the scan throws.
		/// </summary>
		public FTCircuit.ComponentList <FTComponent> _f2f58_(int max_comps = -1)
		{
			try {
				FTCircuit.ComponentList <FTComponent> comps = new FTCircuit.ComponentList <FTComponent>(Components.Count, basic_unit);
				int added = 0;
				foreach(FTComponent c in Components) {
					if(c.ClassType == FTObject.ObjectType.Component && c._f3a50_ > 0) {
						if(!c._f34d7_._f39ce_ || c._f34d7_._f14d8_ < 1) {
							comps.Add(c);
							if(max_comps > 0) {
								if(++added > max_comps) {
									break;
								}
							}
						}
					}
				}
				return comps;
			} catch {
			}
			return null;
		}
		/// <summary>
		/// Starts from inverted bounds and widens them for each component that passes _feca_, is
		/// visible and lacks NoScroll. For example, a single 30×40 component at (10,20) with no
		/// lines and the padding applied gives (10,20,36,46). Any exception yields an all-zero
		/// rectangle.
		/// </summary>
		public static RectangleD GetRealExtent(List <FTComponent> comps, long filter_id, FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options)
		{
			try {
				double left = 1e12;
				double top = 1e12;
				double right = -1e12;
				double bottom = -1e12;
				if(comps.Count > 0) {
					List <FTConnector> conn_list = new List <FTConnector>();
					foreach(FTComponent comp in comps) {
						if((_feca_(comp, filter_id) == true) && (comp.GraphProps.visible == true) && ((comp.GraphProps.styleFlags & FTComponent.ComponentGraphics.StyleFlags.NoScroll) == 0)) {
							RectangleD re = comp.GraphProps.GetRealExtent(options);
							// For components carrying _e16f_, the horizontal span is replaced by
							// the graphics width centred on the component's centre.
							if(comp._e16f_ != null) {
								double width = comp.GraphProps.extent.Width;
								PointD center = comp.GraphProps.center;
								re.Left = center.X - width / 2;
								re.Width = width;
							}
							left = Math.Min(left, re.X);
							top = Math.Min(top, re.Y);
							right = Math.Max(right, re.X + re.Width);
							bottom = Math.Max(bottom, re.Y + re.Height);
							foreach(FTConnector conn in comp.GetAllConnectors(conn_list)) {
								if(conn.line != null) {
									// Each segment is shifted to the connector origin plus 5 in
									// both axes before it widens the bounds.
									foreach(SegmentD seg in conn.line) {
										seg.Offset(conn.Origin);
										seg.Offset(5, 5);
										left = Math.Min(left, Math.Min(seg.p1.X, seg.p2.X));
										top = Math.Min(top, Math.Min(seg.p1.Y, seg.p2.Y));
										right = Math.Max(right, Math.Max(seg.p1.X, seg.p2.X));
										bottom = Math.Max(bottom, Math.Max(seg.p1.Y, seg.p2.Y));
									}
								}
							}
						}
					}
				}
				// Left still near 1e12 means no component qualified, so an empty rectangle at the
				// origin is returned.
				if(left >= 9.99999999999E11) {
					bottom = top = right = left = 0.0;
				}
				// The 6-unit right and bottom margin is skipped when _f37ca_ is set or
				// SharedResources._f346f_ is true.
				if(!options._f37ca_) {
					if(!SharedResources._f346f_) {
						right += 6;
						bottom += 6;
					}
				}
				return new RectangleD(left, top, right - left, bottom - top);
			} catch {
			}
			return new RectangleD(0.0, 0.0, 0.0, 0.0);
		}
		public RectangleD GetRealExtent(FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options)
		{
			return GetRealExtent(Components, -1, options);
		}
		public RectangleD GetRealExtent(long filter_id, FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options)
		{
			// With _f37da_ set, every component is measured. Otherwise only GetVisibleComponents
			// is used.
			if(options._f37da_) {
				return GetRealExtent(Components, filter_id, options);
			}
			return GetRealExtent(GetVisibleComponents(), filter_id, options);
		}
		/// <summary>
		/// Uses the all-true option set and filter_id -1, the same as the other overloads that take
		/// no options.
		/// </summary>
		public RectangleD GetRealExtent()
		{
			FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			return GetRealExtent(Components, -1, options);
		}
		public RectangleD GetRealExtent(long filter_id)
		{
			FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			return GetRealExtent(Components, filter_id, options);
		}
		public static RectangleD GetRealExtent(FTCircuit.ComponentList <FTComponent> comps)
		{
			FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			return GetRealExtent(comps, -1, options);
		}
		public static RectangleD GetRealExtent(long filter_id, FTCircuit.ComponentList <FTComponent> comps)
		{
			FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			return GetRealExtent(comps, filter_id, options);
		}
		/// <summary>
		/// Only layers above 0 are measured, so the frame on layer 0 is excluded.
		/// </summary>
		public RectangleD GetExtentWithoutFrame()
		{
			FTCircuit.ComponentList <FTComponent> comps = new FTCircuit.ComponentList <FTComponent>();
			foreach(FTComponent comp in Components) {
				if(comp.GraphProps.layer > 0) {
					comps.Add(comp);
				}
			}
			FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			return GetRealExtent(comps, -1, options);
		}
		public List <FTComponent> GetComponentsOnLayer(int layer)
		{
			List <FTComponent> comps = new List <FTComponent>(Components.Count);
			foreach(FTComponent comp in Components) {
				if(comp.GraphProps.layer == layer) {
					comps.Add(comp);
				}
			}
			return comps;
		}
		/// <summary>
		/// Moves every layer-0 component to layer 1. If anything moved, it sets _f2f49_ (ignored
		/// under WBT_NOSAVE) and SetChangedFlag.
		/// </summary>
		public bool _f2f5d_()
		{
			bool changed = false;
			try {
				foreach(FTComponent comp in Components) {
					if(comp.GraphProps.layer == 0) {
						comp.GraphProps.layer = 1;
						changed = true;
					}
				}
				if(changed) {
					_f2f49_ = true;
					SetChangedFlag();
				}
			} catch {
			}
			return changed;
		}
		/// <summary>
		/// Sizes the paper. The frame XML is tried first when _f348c_ is false, and a successful
		/// parse sets the unit, size and orientation and returns. Otherwise the layer-0 extent is
		/// measured without the margin.
		/// </summary>
		public void _f2f5e_()
		{
			try {
				SizeD size;
				FTUnitLength unit;
				bool landscape;
				if(drawing_frame.frame_data != null) {
					if(drawing_frame._f348c_ == false) {
						if(ParsePageFormat(drawing_frame.frame_data, out size, out unit, out landscape)) {
							_f26b1_.unit = unit;
							_f26b1_._f1da9_ = size.Width;
							_f26b1_._f34b3_ = size.Height;
							_f26b1_.landscape = landscape;
							return;
						}
					}
				}
				List <FTComponent> drawing_frame_comps = GetComponentsOnLayer(0);
				if(drawing_frame_comps != null) {
					if(drawing_frame_comps.Count > 0) {
						FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
						options._f37c9_ = true;
						options._f37ca_ = true;
						RectangleD extent = GetRealExtent(drawing_frame_comps, -1, options);
						// The right and bottom edges are scaled by 2.5/10. For example, 840 × 594
						// gives 210 × 148.5.
						_f26b1_.WidthValue = (extent.Left + extent.Width) * 2.5 / 10;
						_f26b1_.HeightValue = (extent.Top + extent.Height) * 2.5 / 10;
						// When _f1da9_ exceeds _f34b3_, landscape is set and the two values are
						// swapped, so _f1da9_ ends up holding the smaller.
						_f26b1_.landscape = _f26b1_._f1da9_ > _f26b1_._f34b3_;
						if(_f26b1_.landscape) {
							double tmp = _f26b1_._f1da9_;
							_f26b1_._f1da9_ = _f26b1_._f34b3_;
							_f26b1_._f34b3_ = tmp;
						}
					}
				}
			} catch {
			}
		}
		/// <summary>
		/// Replaces the frame. The old layer-0 components are removed, the frame XML is stored, and
		/// the division mode becomes _ecf_ only when there was no previous frame. The returned
		/// extent leaves out "$DIV_RULER_COMP" components.
		/// </summary>
		public RectangleD SetDrawingFrameComponents(FTCircuit.ComponentList <FTComponent> frame_comps, string frame_data)
		{
			RectangleD ret;
			ret = new RectangleD(0, 0, 0, 0);
			bool had_Layer0 = RemoveComponentsOnLayer(0);
			drawing_frame.frame_data = frame_data;
			try {
				if(!had_Layer0) {
					_f2edb_.divisionMode = PageDivisionData.DivisionMode._ecf_;
				}
				bool no_offset = !drawing_frame._f348c_;
				ComponentList <FTComponent> comps_no_ruler = new ComponentList <FTComponent>(frame_comps.Count, basic_unit);
                bool add_attr = false;
				foreach(FTComponent comp in frame_comps) {
					if(comp.GetAttributeValue("$DRAWINGFRAME_BORDER") != null) {
						add_attr = true;
					}
					if(comp.designation != "$DIV_RULER_COMP") {
						comps_no_ruler.Add(comp);
					}
				}
				if(frame_comps != null) {
					ret = GetRealExtent(comps_no_ruler);
					FTCircuit frame_circuit = new FTCircuit(_f132f_, frame_comps);
					List <FTConnector> clist = new List <FTConnector>();
					// The components added are those returned by Clone on a temporary circuit that
					// wraps frame_comps.
					foreach(FTComponent comp in frame_circuit.Clone(true, true, true)) {
						comp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
						if(!no_offset) {
							// With _f348c_ set, the frame is moved to the origin if it carries
							// "$DRAWINGFRAME_BORDER" or its top-left lies within the first
							// quarter. For example, left 20 and top 10 on an 800×560 extent give
							// 20<200 and 10<140, so it shifts by (−20,−10).
							if(add_attr || (ret.Left < (ret.Width / 4) && ret.Top < (ret.Height / 4))) {
								comp.GraphProps.origin.X -= ret.Left;
								comp.GraphProps.origin.Y -= ret.Top;
							}
						}
						comp.GraphProps.layer = 0;
						foreach(FTConnector conn in comp.GetAllConnectors(clist)) {
							if(conn.line != null) {
								conn.line.GraphProps.layer = 0;
								conn.line.GraphProps.state = FTLine.LineGraphics.State.Normal;
							}
						}
						Components.Add(comp);
					}
					DetachEmptyOperandTexts(Components);
				}
				// Paper size is recalculated from the new frame only when foldingMarks is set.
				if(_f26b1_.foldingMarks) {
					_f2f5e_();
				}
			} catch {
			}
			return ret;
		}
		/// <summary>
		/// Adds an empty user attribute for each name linked from a frame text box that has no
		/// attached object. Names already present or starting with "%" are skipped. The name set is
		/// updated as it goes, so a name shared by several components is added once.
		/// </summary>
		public void AddMissingFrameAttributes(ComponentList <FTComponent> frame_comps)
		{
			try {
				Dictionary <string, bool> attr_hash = new Dictionary <string, bool>();
				if(UserAttributes != null) {
					foreach(FTComponent.ComponentAttribute attr in UserAttributes) {
						if(!attr_hash.ContainsKey(attr.name)) {
							attr_hash.Add(attr.name, true);
						}
					}
				}
				foreach(FTComponent comp in frame_comps) {
					if(comp.GraphProps.text_box != null && true == comp.GraphProps.text_box.IsLinkedText && comp.attached_object == null) {
						foreach(string attr_name in comp.GraphProps.text_box.LinkNames) {
							if(!attr_hash.ContainsKey(attr_name)) {
								if(!attr_name.StartsWith("%")) {
									if(UserAttributes == null) {
										UserAttributes = new List <FTComponent.ComponentAttribute>();
									}
									UserAttributes.Add(new FTComponent.ComponentAttribute(attr_name, "", ""));
									attr_hash.Add(attr_name, true);
								}
							}
						}
					}
				}
			} catch {
			}
		}
		/// <summary>
		/// Copies the page division from pd but keeps the current divisionMode. Every scale entry
		/// is then shifted, so hScale {0,100} with offset_x 15 becomes {15,115}. Offsets are forced
		/// to 0 when fd is given with _f348c_ false, and a null pd changes nothing.
		/// </summary>
		public void _f2f64_(PageDivisionData pd, FrameData fd, double offset_x, double offset_y)
		{
			if(pd != null) {
				if(fd != null) {
					if(fd._f348c_ == false) {
						offset_x = offset_y = 0;
					}
				}
				PageDivisionData.DivisionMode div_lines_setting = _f2edb_.divisionMode;
				_f2edb_ = pd.Clone();
				_f2edb_.divisionMode = div_lines_setting;
				for(int i = 0;i < _f2edb_.hScale.Length;i++) {
					_f2edb_.hScale[i] += offset_x;
				}
				for(int i = 0;i < _f2edb_.vScale.Length;i++) {
					_f2edb_.vScale[i] += offset_y;
				}
			}
		}
		/// <summary>
		/// Passes text to the shared SharedResources._f1ba0_ delegate and casts its result to
		/// string.
		/// </summary>
		public static string _f1ba0_(string text)
		{
			return ((string)(SharedResources._f1ba0_.Invoke(text)));
		}
		/// <summary>
		/// fixed-number is one less than the tab count. The tab stops are joined with spaces in
		/// en-US format, so {0, 52.5, 105} gives "0 52.5 105" with fixed-number "2". first-item is
		/// the last description when the order is descending. An exception returns the element
		/// partly filled.
		/// </summary>
		static XmlElement CreateNumberingElement(XmlDocument xml, string elem_name, string height_text, string[] descriptions, bool IsDescendingOrder, double[] tabs)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			XmlElement election_list_elem = xml.CreateElement(elem_name);
			try {
				election_list_elem.SetAttribute("fixed-number", "" + (tabs.Length - 1));
				election_list_elem.SetAttribute("numbering-scheme", PageDivisionData.DetectModeName(descriptions));
				election_list_elem.SetAttribute("first-item", IsDescendingOrder ? descriptions[descriptions.Length - 1] : descriptions[0]);
				election_list_elem.SetAttribute("descending-order", IsDescendingOrder ? "true" : "false");
				StringBuilder sb_str = new StringBuilder();
				foreach(double d in tabs) {
					sb_str.Append(string.Format(nfi, "{0:G}", d) + " ");
                }
				election_list_elem.SetAttribute("tab-stops", sb_str.ToString().Trim());
				election_list_elem.SetAttribute("font", SharedResources.default_font);
				election_list_elem.SetAttribute("height", height_text);
			} catch {
			}
			return election_list_elem;
		}
		/// <summary>
		/// Copies the raw UTF-16 code units, two bytes per char, so "abc" gives 6 bytes. On an
		/// exception such as a null string, an empty array is returned.
		/// </summary>
		private static byte[] GetBytes(string str)
		{
			try {
				byte[] bytes = new byte[str.Length * sizeof(char)];
				System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
                return bytes;
			} catch {
			}
			return new byte[0];
		}
		/// <summary>
		/// Reads the first options element. A true add-outer-margin-to-drawingarea wins, and
		/// otherwise show-folding-marks decides. A missing element or an unparsable value yields
		/// false.
		/// </summary>
		public static bool ShowFoldingMarks(XmlDocument xml)
		{
			bool ret = false;
			try {
				System.Xml.XmlNodeList option_nodes = xml.GetElementsByTagName("options");
				string value = option_nodes[0].Attributes["add-outer-margin-to-drawingarea"]?.Value;
				if(!string.IsNullOrEmpty(value)) {
                    bool.TryParse(value, out ret);
				}
				if(!ret) {
					value = option_nodes[0].Attributes["show-folding-marks"]?.Value;
					if(!string.IsNullOrEmpty(value)) {
						bool.TryParse(value, out ret);
					}
				}
			} catch {
			}
			return ret;
		}
		/// <summary>
		/// Wraps the fragment in a root element so it loads as a document, then reads width, height
		/// and unit from the first drawing-size element using SharedResources._f138_. It returns
		/// false if either number fails to parse or the element or attribute is missing. A missing
		/// landscape attribute leaves landscape false.
		/// </summary>
		public static bool ParsePageFormat(string xml_fragment, out SizeD size, out FTUnitLength unit, out bool landscape)
		{
			size = new SizeD(0, 0);
			unit = FTUnitLength.Unit_mm;
			landscape = false;
			try {
				xml_fragment = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<fluidtools2>\n" + xml_fragment + "</fluidtools2>";
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.LoadXml(xml_fragment);
				System.Xml.XmlNodeList nodeList;
				nodeList = xmlDoc.GetElementsByTagName("drawing-size");
				string width_str = nodeList[0].Attributes["width"].Value;
				string height_str = nodeList[0].Attributes["height"].Value;
				string unit_str = nodeList[0].Attributes["unit"].Value;
				double dw;
				double dh;
				if(double.TryParse(width_str, System.Globalization.NumberStyles.Float, SharedResources._f138_, out dw) && double.TryParse(height_str, System.Globalization.NumberStyles.Float, SharedResources._f138_, out dh)) {
					size = new SizeD(dw, dh);
				} else {
					return false;
				}
				try {
                    bool.TryParse(nodeList[0].Attributes["landscape"].Value, out landscape);
				} catch {
					landscape = false;
				}
				unit = FTConvert.GetFTUnitLength(unit_str);
				return true;
            } catch {
			}
			return false;
		}
	}
}
