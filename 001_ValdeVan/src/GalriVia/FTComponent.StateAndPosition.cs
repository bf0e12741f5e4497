/*
 * Keeps a component's geometry, draw state and designation text consistent with the objects that
 * hang off it. Position and transform changes spread from a component to the components linked to
 * its connectors, its attribute layers, page_next, its group members and, for some calls, its
 * connections. RefreshLayerList measures the new group bounds against GraphProps.pre_edit_extent
 * and pre_edit_scale_x/y, then stores the new extent as the next baseline. Draw state moves down
 * the same tree of members, table and connections. Designations (function, location, article) are
 * resolved by following parent_id or detailed_designation.location_ref_id through the circuit and
 * then the project, with cycle checks that stop endless recursion.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml.Serialization;
using GalriVia;
using System.Security.Cryptography;
using System.Security.AccessControl;
using SymbolType = GalriVia.FTObject.SymbolType;
using FTSize = GalriVia.SizeD;


namespace GalriVia {
	//! component graphics
	/*! The component graphics are composed of a default library symbol plus attributes and connectors (just one connector for now) */
	/*!     This object is basically the one displayed in the circuit */
	public partial class FTComponent : FTObject, IEnumerable {

		/// <summary>
		/// Works only for a StructElement that has members. The group is un-rotated about its
		/// centre, its origin and extent are reset from GetRealExtent, first-layer connector
		/// offsets are scaled by new size over pre-edit size, and the rotation is applied again.
		/// Example: pre-edit 100x50 and new 200x50 turns offset.X 10 into 20, or into -20 if the
		/// signs of scale_x and pre_edit_scale_x differ.
		/// </summary>
		public void RefreshLayerList() {
			if (_ftObjType == ObjectType.StructElement && components != null && components.Count > 0) {
				// The centre is taken before any rotation, so the rotation back at the end turns
				// about the same point as the first one.
				double x = GraphProps.origin.X + GraphProps.extent.Width / 2;
				double y = GraphProps.origin.Y + GraphProps.extent.Height / 2;
				double a = GraphProps.rotation;
				// Rotating by -a first lets GetRealExtent measure bounds in the unrotated frame;
				// the matching Rotate(a, x, y, true) below restores the angle.
				if (!FTCompare.Equal(a,0)) {
					Rotate(-a, x, y, true);
				}
				ComponentGraphics.LayerInfo.ExtentOptions p;
				p = new ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
				RectangleD r = GraphProps.GetRealExtent(p);
				// From here on the group's origin and extent are the measured bounds, and the
				// connector ratios below divide by the old baseline gs.
				GraphProps.origin = new PointD(r.X, r.Y);
				GraphProps.extent = new FTSize(r.Width, r.Height);
				// Any exception while rescaling connectors is discarded, so the rotation restore
				// and the baseline update below still run.
				try {
					if (GraphProps.Layers != null && GraphProps.Layers.Length > 0) {
						FTSize gs = GraphProps.pre_edit_extent;
						// Both pre-edit dimensions are divisors in the ratios below, so rescaling
						// is skipped when FTCompare.EqualOrNull rejects either of them.
						if (!FTCompare.EqualOrNull(gs.Width) && !FTCompare.EqualOrNull(gs.Height) && GraphProps.Layers[0].connectors != null) {
							// Rescale only when the size changed or a mirror sign changed since
							// the baseline was stored; otherwise the offsets already fit.
							if (!FTCompare.Equal(GraphProps.pre_edit_extent, GraphProps.extent) || Math.Sign(GraphProps.scale_x) != Math.Sign(GraphProps.pre_edit_scale_x) || Math.Sign(GraphProps.scale_y) != Math.Sign(GraphProps.pre_edit_scale_y)) {

								foreach (FTConnector c in GraphProps.Layers[0].connectors) {
									// The factor is the width ratio times the product of the
									// current and stored X mirror signs. A flip since the last
									// baseline therefore negates the offset, and a double flip
									// leaves it unchanged.
									c.GraphProps.offset.X = c.GraphProps.offset.X * (r.Width / gs.Width) * Math.Sign(GraphProps.scale_x) * Math.Sign(GraphProps.pre_edit_scale_x);
									c.GraphProps.offset.Y = c.GraphProps.offset.Y * (r.Height / gs.Height) * Math.Sign(GraphProps.scale_y) * Math.Sign(GraphProps.pre_edit_scale_y);
								}
							}
						}
					}
				} catch { }
				if (!FTCompare.Equal(a, 0)) {
					Rotate(a, x, y, true);
				}

				// With c_flip_x the current scale is folded into flip_x/flip_y before scale is
				// reset to 1, so the mirroring is kept while the scale signs start clean for the
				// next comparison.
				if (c_flip_x) {
					GraphProps.flip_x *= GraphProps.scale_x;
					GraphProps.flip_y *= GraphProps.scale_y;
				}
				GraphProps.scale_x = GraphProps.scale_y = 1;
				// The new extent becomes the baseline that the next call compares against.
				GraphProps.pre_edit_extent = GraphProps.extent;
			}
		}

		/// <summary>
		/// Returns at once for Static selection mode. Otherwise it sets this component's state,
		/// resets connector state for Normal and _f12e0_, calls SetInternalState, and then recurses
		/// into members, the table and every connection. The nested calls do not pass
		/// select_objects_of_anchored, so below the top level it is false.
		/// </summary>
		public void SetState(ComponentGraphics.DrawState state, FTCircuit.SelectionFilterTypes sel_types, bool selection_active_layer_only, int selection_active_layer_pos, bool select_objects_of_anchored = false) {
			if ((GraphProps.selection_mode & ComponentGraphics.StyleFlags.Static) != 0) {
				return;
			}
				// Only when SharedResources has _f3363_.FluidDrawV6 can the selection filter
				// refuse the Selected and _f12di_ states; the refusal leaves the whole subtree
				// unchanged because it returns before any assignment.
				if (SharedResources.Has(SharedResources._f3363_.FluidDrawV6)) {
					if (state == ComponentGraphics.DrawState.Selected || state == ComponentGraphics.DrawState._f12df_) {

						if (!FTCircuit.IsComponentAllowedInSelectionResult(this, sel_types, false, 0)) {
							return;
						}
					}
				}

				GraphProps.state = state;
				if (state == ComponentGraphics.DrawState.Normal) {
					// Connector state is set only for Normal and _f12e0_; for other states the
					// connectors keep whatever state they had.
					foreach (FTConnector c in GetAllConnectors()) {
						c.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
					}
				}
				if (state == ComponentGraphics.DrawState._f12e0_) {
					foreach (FTConnector c in GetAllConnectors()) {
						c.GraphProps.state = FTConnector.ConnectorGraphics.State._f12e0_;
					}
				}
				
				// Runs after this component's own state and connectors are set, and before
				// members, table and connections are visited.
				SetInternalState(state, sel_types, selection_active_layer_only, selection_active_layer_pos, select_objects_of_anchored);
				if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						comp.SetState(state, sel_types, selection_active_layer_only, selection_active_layer_pos);
					}
				}
				else if (_ftObjType == ObjectType.Table && Table != null) {
					Table.SetState(state, sel_types, selection_active_layer_only, selection_active_layer_pos);
				}

				// Connections get the state whatever their object type, and each goes through the
				// full SetState with its own Static and filter checks.
				if (connections != null) {
					foreach (FTComponent comp in connections) {
						comp.SetState(state, sel_types, selection_active_layer_only, selection_active_layer_pos);
					}
				}

		}

		/*! set the highlight mode */
		public void SetStateNoRecursion(ComponentGraphics.DrawState state) {
			// Unlike SetState, there is no Static check, no selection filter and no
			// SetInternalState call. It still recurses through members and the table, and it
			// reaches connections through full SetState with filter All, but only when the state
			// is not Normal.
			GraphProps.state = state;
			if (_ftObjType == ObjectType.StructElement && components != null) {
				foreach (FTComponent comp in components) {
					comp.SetStateNoRecursion(state);
				}
			}
			else if (_ftObjType == ObjectType.Table && Table != null) {
				Table.SetStateNoRecursion(state);
			}
			if (connections != null && state != ComponentGraphics.DrawState.Normal) {
				foreach (FTComponent comp in connections) {
					comp.SetState(state, FTCircuit.SelectionFilterTypes.All, false, 0);
				}
			}
		}

		/// <summary>
		/// Applies one flip, rotation and locked-point transform to the dependents of this
		/// component: page_next, transformable components linked to connectors, attribute layers
		/// and Text connections. Each group has its own try, so a failure in one does not stop the
		/// others.
		/// </summary>
		public void UpdateComponentTransform(double new_x_flip, double new_y_flip, double new_rot, double new_locked_x, double new_locked_y, FTCircuit.ComponentList<FTComponent> comps) {
			if (page_next != null) {
				page_next.UpdateGroupTransform(this, new_x_flip, new_y_flip, new_rot, new_locked_x, new_locked_y, false, false);
			}
			try {
				foreach (FTConnector conn in GetAllConnectors()) {
					if (conn.linked_component != null) {
						FTComponent other_comp = conn.linked_component;
						// Linked components whose is_transformable is false keep their transform.
						if (other_comp.is_transformable) {
							other_comp.UpdateGroupTransform(this, new_x_flip, new_y_flip, new_rot, new_locked_x, new_locked_y, false, false);
						}
					}
				}
			} catch { }
			try {
				// _aAllAttributes builds a new array on each read, covering DKI attributes and
				// then user attributes.
				foreach (FTComponent.ComponentAttribute cat in _aAllAttributes) {
					if (cat.layer != null) { cat.layer.UpdateGroupTransform(this, new_x_flip, new_y_flip, new_rot, new_locked_x, new_locked_y, false, false); }
				}
			} catch { }
			try {
				if (connections != null) {
					foreach (FTComponent comp in connections) {
						// Only Text connections follow the transform here; other connection types
						// are left unchanged.
						if (comp._ftObjType == ObjectType.Text) {
							comp.UpdateGroupTransform(this, new_x_flip, new_y_flip, new_rot, new_locked_x, new_locked_y, false, false);
						}
					}
				}
			} catch { }
		}

		/// <summary>
		/// Each call restores the table and its members from m_rotation, m_origin and
		/// pre_edit_extent before rotating. Repeated calls therefore do not add up, and new_rot is
		/// measured from that stored state.
		/// </summary>
		public void UpdateChartTransform(double new_rot, double new_locked_x, double new_locked_y) {
			if (Table == null) {
				return;
			}
			Table.GraphProps.rotation = Table.GraphProps.m_rotation;
			foreach (FTComponent grandchild in Table.GroupMembers) {
				grandchild.GraphProps.rotation = grandchild.GraphProps.m_rotation;
				grandchild.GraphProps.origin = grandchild.GraphProps.m_origin;
				grandchild.GraphProps.extent = grandchild.GraphProps.pre_edit_extent;
			}
			// A zero new_rot leaves the restored state as the result.
			if (!FTCompare.EqualOrNull(new_rot)) {
				Table.Rotate(new_rot, new_locked_x, new_locked_y, false);
			}
		}

		/*! mirror a group after component transformation */
		public void UpdateChartTransform(double new_x_mirror, double new_y_mirror) {
			if (Table == null) {
				return;
			}
			// For each member whose scale differs from the requested mirror, the scale becomes
			// sign(pre_edit_scale) times the mirror. The member's offset from this component's
			// absolute origin is rotated by -rot, multiplied by the mirror, rotated back by rot,
			// and placed around GraphProps.center less half the member's extent.
			double rot = GraphProps.rotation;
			foreach (FTComponent grandchild in Table.GroupMembers) {
				if (!FTCompare.Equal(new_x_mirror, grandchild.GraphProps.scale_x) || !FTCompare.Equal(new_y_mirror, grandchild.GraphProps.scale_y)) {
					grandchild.GraphProps.scale_x = Math.Sign(grandchild.GraphProps.pre_edit_scale_x) * new_x_mirror;
					grandchild.GraphProps.scale_y = Math.Sign(grandchild.GraphProps.pre_edit_scale_y) * new_y_mirror;
					double grando = grandchild.GraphProps.absolute_origin.X;
					double gmo = GraphProps.absolute_origin.X;
					double rel_grand_origin_x = grando - gmo;
					double rel_grand_origin_y = grandchild.GraphProps.absolute_origin.Y - GraphProps.absolute_origin.Y;
					// RotateAndTranslate is called with 1 for the X result and 0 for the Y result;
					// the mirror factor is applied between the two rotations, in the unrotated
					// frame.
					double rigp_x = RotateAndTranslate(1, -rot, rel_grand_origin_x, rel_grand_origin_y) * new_x_mirror;		//rotationally invariant global position (so to speak)
					double rigp_y = RotateAndTranslate(0, -rot, rel_grand_origin_x, rel_grand_origin_y) * new_y_mirror;
					grandchild.GraphProps.origin.X = GraphProps.center.X + RotateAndTranslate(1, rot, rigp_x, rigp_y) - grandchild.GraphProps.extent.Width / 2;
					grandchild.GraphProps.origin.Y = GraphProps.center.Y + RotateAndTranslate(0, rot, rigp_x, rigp_y) - grandchild.GraphProps.extent.Height / 2;
					// The member's cached drawing no longer matches its new origin and scale.
					grandchild.InvalidateDrawCache();
				}
			}
			// Lets the table recompute its bounds and rescale its connectors from the moved
			// members; RefreshLayerList does this only for a StructElement with members.
			Table.RefreshLayerList();
		}

		/// <summary>
		/// Moves the dependents by the delta but not this component itself. One try covers all
		/// three steps, so an exception part way through leaves the later dependents unmoved.
		/// </summary>
		public void UpdatePositionOfAttributesAndConnections(double diff_x, double diff_y) {
			try {
				foreach (FTConnector c in GetAllConnectors()) {
					if (c.linked_component != null) {
						c.linked_component.GraphProps.MoveAbsolute(diff_x, diff_y);
					}
				}
				foreach (ComponentAttribute at in _aAllAttributes) {
					if (at.layer != null) {
						at.layer.GraphProps.MoveAbsolute(diff_x, diff_y);
					}
				}
				if(page_next!=null) {
					page_next.GraphProps.MoveAbsolute(diff_x, diff_y);
				}
			} catch { }
		}

		/*! updates all positions of connections and attributes */
		public void UpdatePosition(double diff_x, double diff_y) {
			// Moves the origin and the dependents by the same delta, then recurses into members
			// that have no anchor, are anchored to a component without group members, or are
			// anchored to a connector whose component has no group parent. Members anchored in any
			// other way are not moved by this call.
			GraphProps.origin.X += diff_x;
			GraphProps.origin.Y += diff_y;
			UpdatePositionOfAttributesAndConnections(diff_x, diff_y);
			if (components != null) {
				foreach (FTComponent subc in components) {
					if (subc.GroupAnchor == null || (subc.GroupAnchor is FTComponent && !((FTComponent)subc.GroupAnchor).HasGroupMembers) || (subc.GroupAnchor is FTConnector && ((FTConnector)subc.GroupAnchor).component.GroupParent == null)) {
						subc.UpdatePosition(diff_x, diff_y);
					}
				}
			}
		}

		/*! updates all transformation-based positions */
		public void UpdatePositionSel(double new_x_flip, double new_y_flip, double new_rot, FTCircuit.ComponentList<FTComponent> comps) {
			// The centre comes from m_origin, not origin, so all members transform about the
			// stored position. The loop reads components with no null check, so this needs a
			// non-null member list.
			double x = GraphProps.m_origin.X + GraphProps.extent.Width / 2;
			double y = GraphProps.m_origin.Y + GraphProps.extent.Height / 2;
			if (c_flip_x) {
				UpdateComponentTransform(new_x_flip, new_y_flip, new_rot, x, y, comps);
			}
			foreach (FTComponent comp in components) {
				// Only unanchored members ask UpdateGroupTransform to update their connections and
				// attributes as well; anchored members get false for both flags.
				bool update_connections = comp.GroupAnchor == null;
				comp.UpdateGroupTransform(this, new_x_flip, new_y_flip, new_rot, x, y, update_connections, update_connections);
				comp.UpdateComponentTransform(new_x_flip, new_y_flip, new_rot, x, y, comps);
			}
		}

		/// <summary>
		/// Requires both components to share the same _GroupParent. Returns true as soon as any
		/// visible connector of this component lies less than one unit from any visible connector
		/// of comp; otherwise it returns false.
		/// </summary>
		public bool CanParentTheseComponents(FTComponent comp, List<FTConnector> connectors) {
			if (_GroupParent == comp._GroupParent) {
				foreach (FTConnector sconn in GetAllConnectors(connectors)) {
					if (sconn.GraphProps.visible) {
						foreach (FTConnector cconn in comp.GetAllConnectors()) {
							if (cconn.GraphProps.visible) {
								if (FTCompare.Distance(sconn.Origin, cconn.Origin) < 1) {
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Collects GetMatchingConnectors results for each visible connector with no
		/// de-duplication, so a connector reached from two sources appears twice.
		/// </summary>
		public FTConnector[] GetMatchingConnectorsInComponentList(List<FTComponent> comps) {
			List<FTConnector> result = new List<FTConnector>();
			foreach (FTConnector sconn in GetAllConnectors()) {
				if (sconn.GraphProps.visible) {
					List<FTConnector> list = sconn.GetMatchingConnectors(comps);
					if (list != null) {
						result.AddRange(list);
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Each visible connector origin, except on Line objects, is turned into an integer Point.
		/// The first connector at a Point is remembered, and any later connector at that Point adds
		/// itself and the first one to the set. The result holds every connector that shares a
		/// Point with another, counted once thanks to the HashSet; an exception returns whatever
		/// was gathered so far.
		/// </summary>
		public static HashSet<FTConnector> GetMatchingConnectorsInComponentList(FTCircuit.ComponentList<FTComponent> comps) {
			HashSet<FTConnector> visited = new HashSet<FTConnector>();
			try {
				if (comps != null && comps.Count > 0) {
					List<FTConnector> connlist = new List<FTConnector>();
					Dictionary<FTConnector, System.Drawing.Point> localconnodict = new Dictionary<FTConnector, System.Drawing.Point>(comps.Count * 4);
					Dictionary<System.Drawing.Point, FTConnector> globalconnodict = new Dictionary<System.Drawing.Point, FTConnector>(comps.Count * 4);
					foreach (FTComponent comp in comps) {
						if (comp._ftObjType == ObjectType.Line) {
							continue;
						}
						foreach (FTConnector conn in comp.GetAllConnectors(connlist)) {
							if (!conn.GraphProps.visible) {
								continue;
							}
							System.Drawing.Point pnt = conn.Origin.ToPoint();
							localconnodict[conn] = pnt;
							// With three connectors at one Point, the second adds the first and
							// itself, and the third adds the first again (ignored) and itself,
							// giving all three.
							if (globalconnodict.ContainsKey(pnt)) {
								visited.Add(globalconnodict[pnt]);
								visited.Add(conn);
							}
							else {
								globalconnodict[pnt] = conn;
							}
						}
					}
				}
			}
			catch {
			}
			return visited;
		}

		/// <summary>
		/// Skips members whose DKI sym_name equals the one from SharedResources.Fitting. A
		/// remaining member counts when fewer siblings touch it than it has pneumatic connectors.
		/// Returns false once two members count, true if at most one does, and false for no members
		/// or on exception.
		/// </summary>
		public bool IsUserComponent {
			get {
				try {
					List<FTConnector> visited = new List<FTConnector>();
					if (components != null && components.Count > 0) {
						string name = SharedResources.Fitting?.DKI.sym_name;
						int second_user_comp_counter = 0;
						foreach (FTComponent c1 in components) {
							if (c1.DKI?.sym_name != name) {
								int similar = 0;
								foreach (FTComponent c2 in components) {
									// The break caps similar at 1, so a member with two pneumatic
									// connectors always counts, even when two siblings touch it.
									if (c1 != c2 && c1.CanParentTheseComponents(c2, visited)) {
										similar++;
										break;
									}
								}
								if (similar < c1.GetConnectorCount(SymbolType.Pneumatic)) {
									second_user_comp_counter++;
								}
								if (second_user_comp_counter > 1) {
									return false;
								}
							}
						}
						return true;
					}
				}
				catch { }
				return false;
			}
		}

		//!  recursive function, searches for at least one electric component in an group
		public bool HasElectricConnectors {
			get {
				// A non-StructElement with connectors checks its own connectors; a StructElement
				// checks only its members, recursively, and never its own connectors. Any other
				// case returns false. The sibling properties below follow the same pattern.
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.ElectricLabel || conn.symbol_type == SymbolType.PropElectricLabel) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasElectricConnectors) {
							return true;
						}
					}
				}
				return false;
			}
		}

		//!  recursive function, searches for at least one rotary component in an group
		public bool HasRotationalConnectors {
			get {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.RotationalLabel) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasRotationalConnectors) {
							return true;
						}
					}
				}
				return false;
			}
		}

		//!  recursive function, searches for at least one hydraulic component in an group
		public bool HasHydraulicConnectors {
			get {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.Hydraulic) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasHydraulicConnectors) {
							return true;
						}
					}
				}
				return false;
			}
		}

		//!  recursive function, searches for at least one pneumatic component in an group
		public bool HasPneumaticConnectors {
			get {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.Pneumatic) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasPneumaticConnectors) {
							return true;
						}
					}
				}
				return false;
			}
		}
		//!  recursive function, searches for only pneumatics and/or hydraulics in an group
		public bool HasPneumaticHydraulicConnectors {
			get {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.Pneumatic || conn.symbol_type == SymbolType.Hydraulic) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasPneumaticHydraulicConnectors) {
							return true;
						}
					}
				}
				return false;
			}
		}
		//! recursive function, searches for incorrect pneumatics and/or hydraulics in an group (not pneumatic or hydraulic)
		public bool HasOnlyPneumaticHydraulicComponents {
			get {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						// The logic is reversed here: the result is false as soon as one connector
						// is neither Pneumatic nor Hydraulic.
						if (conn.symbol_type != SymbolType.Pneumatic && conn.symbol_type != SymbolType.Hydraulic) {
							return false;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (!comp.HasOnlyPneumaticHydraulicComponents) {
							return false;
						}
					}
				}
				// True also for empty groups and for objects without connectors, because nothing
				// was found to disprove it.
				return true;
			}
		}

		//!  recursive function, searches for at least one digital component in an group
		public bool HasDigitalConnectors {
			get {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.Digital) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasDigitalConnectors) {
							return true;
						}
					}
				}
				return false;
			}
		}
		
		//!  recursive function, searches for at least one grafcet component in an group
		public bool HasGrafcetConnectors {
			get {
				try {
				if (_ftObjType != ObjectType.StructElement && HasConnectors > 0) {
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.symbol_type == SymbolType.Grafcet) {
							return true;
						}
					}
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasGrafcetConnectors) {
							return true;
						}
					}
				}
				} catch { }
				return false;
			}
		}
		//!  recursive function, searches for at least one connector in an group
		public bool HasConnectorsRecursive {
			get {
				try {
				// Unlike the type checks above, a StructElement's own HasConnectors counts here
				// before its members are searched.
				if (HasConnectors > 0) {
					return true;
				}
				else if (_ftObjType == ObjectType.StructElement && components != null) {
					foreach (FTComponent comp in components) {
						if (comp.HasConnectorsRecursive) {
							return true;
						}
					}
				}
				} catch { }
				return false;
			}
		}
		//!  checks whether any of its connectors is connected to anything
		public bool AnyConnections {
			get {
				try {
					// Looks only at this component's connectors; group members are not searched.
					foreach (FTConnector conn in GetAllConnectors()) {
						if (conn.connection != null) {
							return true;
						}
					}
				} catch { }
				return false;
			}
		}

		/*! update the component and sub-components back-structure of the graphics component object */
		public void UpdateBackStructure() {
			// Builds a new list each call, so members removed from components disappear. Each
			// member's GraphProps.component_object and GroupParent point back at this group.
			if (_ftObjType == ObjectType.StructElement) {
				GraphProps.components = new System.Collections.ArrayList();
				if (components != null) {
					foreach (FTComponent comp in components) {
						GraphProps.components.Add(comp.GraphProps);
						comp.GraphProps.component_object = GraphProps;
						comp.GroupParent = this;
					}
				}
			}
			else {
				GraphProps.components = null;
			}
		}

		/*! 
		The collection of all attributes, including those from the DKI/symbol_parameter 
		*/
		public ComponentAttribute[] _aAllAttributes {
			// DKI attributes come first, then UserAttributes, with no duplicate removal. The array
			// is new on each read, so loops that call this repeatedly rebuild it every time.
			get {
				List<ComponentAttribute> lArtAttributes = new List<ComponentAttribute>();
				if (DKI != null) {
					if (DKI.attributes != null) {
						foreach (ComponentAttribute at in DKI.attributes) {
							lArtAttributes.Add(at);
						}
					}
				}
				if (UserAttributes != null) {
					foreach (ComponentAttribute at in UserAttributes) {
						lArtAttributes.Add(at);
					}
				}
				return lArtAttributes.ToArray();
			}
		}

		////////////////////////////////////////////
		//! Get Designation methods
		////////////////////////////////////////////

		/*! "Dumb" resolution of designation (i.e.: no special formatting and no recursions) for quick display on the screen */
		public string getFullDesignationSimple(FTCircuit src_circ, FTCircuit display_circ, FTProject prj) {
			// With no display circuit only source names are used. IEC-detailed designations are
			// resolved against the display circuit. Everything else, and any exception, falls back
			// to the plain designation.
			try {
				if (display_circ == null) {
					return getFullDesignation(src_circ, prj);
				}
				else if (detailed_designation != null) {
					if (detailed_designation.is_IEC_detailed) {

						bool ret;
						return getFullDesignation(true, src_circ, display_circ, prj, out ret);
					}
				}
			} catch {
			}
			return designation;
		}

		/*! Get the full designation of the component using the source page */
		public string getFullDesignation(FTCircuit src_circ, FTProject prj) {
			try {
				if (detailed_designation != null) {
					if (detailed_designation.is_IEC_detailed) {

						// The temporary circuit only carries this component's own function, order
						// ID and location, so the display part of the designation resolves to
						// those values.
						FTCircuit t_circ = new FTCircuit((FTKB)null);		//! don't care about this one at all
						t_circ.c_function = detailed_designation.c_function;
						t_circ.order_id = detailed_designation.order_id;
						t_circ.location = detailed_designation.location;
						bool ret;
						return getFullDesignation(true, src_circ, t_circ, prj, out ret);
					}
				}
			} catch {
			}
			return designation;
		}

		//! recursion device
		private bool checkRecursionDeep(Dictionary<long, bool> visited, FTCircuit ref_circ, FTProject prj) {
			// Follows the location_ref_id chain; visited is seeded with the starting ID. Example:
			// A refers to B and B refers to A; B is added, B's reference A is already visited, so
			// the result is true. The chain ends with false at an ID of zero, an unresolved ID or
			// an exception.
			try {
				if (detailed_designation.location_ref_id > 0) {
					if (visited.ContainsKey(detailed_designation.location_ref_id)) {
						return true;
					}
					// The lookup tries ref_circ first, then the project; new_circ becomes the
					// circuit where the target was found, so the next step searches from there.
					FTCircuit new_circ = ref_circ;
					FTComponent anch_comp = ref_circ.FindComponent(detailed_designation.location_ref_id);
					if (anch_comp == null && prj != null) {
						anch_comp = prj.FindComponent(detailed_designation.location_ref_id, out new_circ);
					}
					if (anch_comp != null) {
						visited.Add(anch_comp.ID, true);
						return anch_comp.checkRecursionDeep(visited, new_circ, prj);
					}
				}
			} catch { }
			return false;
		}
		public bool checkRecursionDeep(FTCircuit ref_circ, FTProject prj) {
			Dictionary<long, bool> recur = new Dictionary<long, bool>();
			recur.Add(ID, true);
			return checkRecursionDeep(recur, ref_circ, prj);
		}
		//! recursion device
		private bool checkRecursionDeepCR(Dictionary<long, bool> visited, FTCircuit ref_circ, FTProject prj) {
			try {
				// Same walk as checkRecursionDeep, but along parent_id instead of location_ref_id.
				if (parent_id > 0) {
					if (visited.ContainsKey(parent_id)) {
						return true;
					}
					FTCircuit new_circ = ref_circ;
					FTComponent parent_location = ref_circ.FindComponent(parent_id);
					if (parent_location == null && prj != null) {
						parent_location = prj.FindComponent(parent_id, out new_circ);
					}
					if (parent_location != null) {
						visited.Add(parent_location.ID, true);
						return parent_location.checkRecursionDeepCR(visited, new_circ, prj);
					}
				}
			} catch { }
			return false;
		}
		public bool checkRecursionDeepCR(FTCircuit ref_circ, FTProject prj) {
			Dictionary<long, bool> recur = new Dictionary<long, bool>();
			recur.Add(ID, true);
			return checkRecursionDeepCR(recur, ref_circ, prj);
		}

		//! recursion device
		private bool checkRecursionDeepAny(Dictionary<long, bool> visited, FTCircuit ref_circ, FTProject prj) {
			// Checks the parent chain first, then the location reference chain, and returns true
			// on a cycle in either.
			try {
				if (parent_id > 0) {
					if (visited.ContainsKey(parent_id)) {
						return true;
					}
					FTCircuit new_circ = ref_circ;
					FTComponent parent_location = ref_circ.FindComponent(parent_id);
					if (parent_location == null && prj != null) {
						parent_location = prj.FindComponent(parent_id, out new_circ);
					}
					if (parent_location != null) {
						// The parent branch works on a copy, so IDs seen along the parent path do
						// not make the location branch below report a false cycle.
						Dictionary<long, bool> parent_path = new Dictionary<long, bool>(visited);
						parent_path.Add(parent_location.ID, true);
						if (parent_location.checkRecursionDeepAny(parent_path, new_circ, prj)) {
							return true;
						}
					}
				}
				// This branch adds to the shared visited dictionary and checks it against IDs from
				// this call chain only.
				if (detailed_designation.location_ref_id > 0) {
					if (visited.ContainsKey(detailed_designation.location_ref_id)) {
						return true;
					}
					FTCircuit new_circ = ref_circ;
					FTComponent anch_comp = ref_circ.FindComponent(detailed_designation.location_ref_id);
					if (anch_comp == null && prj != null) {
						anch_comp = prj.FindComponent(detailed_designation.location_ref_id, out new_circ);
					}
					if (anch_comp != null) {
						visited.Add(anch_comp.ID, true);
						if (anch_comp.checkRecursionDeepAny(visited, new_circ, prj)) {
							return true;
						}
					}
				}
			} catch { }
			return false;
		}
		public bool checkRecursionDeepAny(FTCircuit ref_circ, FTProject prj) {
			Dictionary<long, bool> recur = new Dictionary<long, bool>();
			recur.Add(ID, true);
			return checkRecursionDeepAny(recur, ref_circ, prj);
		}
		//! get function name for current component
		public string getFunctionName(FTCircuit ref_circ, FTProject prj) {
			// On a cycle this returns the component's own c_function instead of following
			// inheritance, which would never end.
			if (checkRecursionDeepAny(ref_circ, prj)) {
				return detailed_designation.c_function;
			}
			try {
				if (detailed_designation.is_IEC_detailed) {
					//! use own name
					if (!detailed_designation.function_inherited) {
						return detailed_designation.c_function;
					}
					// Inheritance follows parent_id when it is set, otherwise location_ref_id. A
					// self-reference, or a target that is not IEC detailed, falls through to the
					// circuit's function. getLocationName and getArticleName below resolve their
					// values the same way.
					long id = parent_id > 0 ? parent_id : detailed_designation.location_ref_id;
					if (id > 0 && id != ID) {
						FTCircuit new_circ = ref_circ;

						FTComponent parent_location = ref_circ.FindComponent(id);
						if(parent_location==null && prj != null) {
							parent_location = prj.FindComponent(id, out new_circ);
						}
						if (parent_location != null && parent_location.detailed_designation.is_IEC_detailed) {
							return parent_location.getFunctionName(new_circ, prj);
						}
					}
				}
			} catch { }
			// Also reached on exceptions and for components that are not IEC detailed.
			return ref_circ.GetComponentFunction(prj);
		}
		//! get location name for current component
		public string getLocationName(FTCircuit ref_circ, FTProject prj) {
			if (checkRecursionDeepAny(ref_circ, prj)) {
				return detailed_designation.location;
			}
			try {
				if (detailed_designation.is_IEC_detailed) {
					//! use own name
					if (!detailed_designation.location_inherited) {
						return detailed_designation.location;
					}
					long id = parent_id > 0 ? parent_id : detailed_designation.location_ref_id;
					if (id > 0 && id != ID) {
						FTCircuit new_circ = ref_circ;
						FTComponent parent_location = ref_circ.FindComponent(id);
						if (parent_location == null && prj != null) {
							parent_location = prj.FindComponent(id, out new_circ);
						}
						if (parent_location != null && parent_location.detailed_designation.is_IEC_detailed) {
							return parent_location.getLocationName(new_circ, prj);
						}
					}
				}
			} catch { }
			return ref_circ.GetComponentLocation(prj);
		}
		//! get artikel name for current component
		public string getArticleName(FTCircuit ref_circ, FTProject prj) {
			if (checkRecursionDeepAny(ref_circ, prj)) {
				return detailed_designation.order_id;
			}
			try {
				if (detailed_designation.is_IEC_detailed) {
					//! use own name
					if (!detailed_designation.order_id_inherited) {
						return detailed_designation.order_id;
					}
					long id = parent_id > 0 ? parent_id : detailed_designation.location_ref_id;
					if (id > 0 && id != ID) {
						FTCircuit new_circ = ref_circ;
						FTComponent parent_location = ref_circ.FindComponent(id);
						if (parent_location == null && prj != null) {
							parent_location = prj.FindComponent(id, out new_circ);
						}
						if (parent_location != null && parent_location.detailed_designation.is_IEC_detailed) {
							return parent_location.getArticleName(new_circ, prj);
						}
					}
				}
			} catch { }
			return ref_circ.GetComponentArticleID(prj);
		}

		/*! get the full designation of the component from the given names */
		public string getFullDesignation(DesignationFormat _df, bool show_full_designation, string src_function, string src_inherited_circ_id, string src_inherited_loc_id, string display_function, string disp_inherited_circ_id, string disp_inherited_loc_id, string src_sheet) {
			// The source names are passed by ref, so getDesignation may change them, but the
			// changes are not returned to the caller. prefix_location is passed along as well.
			return detailed_designation.getDesignation(_df, show_full_designation, ref src_function, ref src_inherited_circ_id, ref src_inherited_loc_id,
																	display_function, disp_inherited_circ_id, disp_inherited_loc_id, src_sheet, prefix_location);
		}
		/*! get the full designation of the component using the same names for source and display */
		public string getFullDesignation(DesignationFormat _df, string function, string inherited_circ_id, string inherited_loc_id, string src_sheet) {
			return getFullDesignation(_df, detailed_designation.show_full_designation, function, inherited_circ_id, inherited_loc_id, function, inherited_circ_id, inherited_loc_id, src_sheet);
		}
		/*! get the full designation of the component using the source and display pages */
		public string getFullDesignation(bool show_full_designation, FTCircuit src_circ, FTCircuit display_circ, FTProject prj, out bool has_hidden_location) {
			try {
				// Source names come from this component's inheritance chain, display names from
				// display_circ, and has_hidden_location from the active designation format.
				DesignationFormat _df = src_circ.GetActiveDesignationFormat(prj);
				string sddf = getFunctionName(src_circ, prj);
				string sddd_ref_id = getLocationName(src_circ, prj);
				string ff_ref_id = getArticleName(src_circ, prj);
				has_hidden_location = IsHiddenComponent(_df);

				string fddcircid = display_circ.GetComponentFunction(prj);
				string sfloc = display_circ.GetComponentLocation(prj);
				string ffcircid = display_circ.GetComponentArticleID(prj);

				// The sheet ID starts as the source circuit's source_id. It is replaced by the
				// parent's circuit when parent_id resolves in the project, and by
				// detailed_designation.source_id when cross-references are updated and the
				// designation is IEC detailed.
				string aus = src_circ.source_id;
				FTCircuit anch_comp_circ;		//! circuit of the parent component

				if (parent_id > 0 && prj != null && prj.FindComponent(parent_id, out anch_comp_circ) != null && anch_comp_circ != null) {
					aus = anch_comp_circ.source_id;
				}
				if (crossreferences_updated && detailed_designation.is_IEC_detailed) {
					aus = detailed_designation.source_id;
				}
				return getFullDesignation(_df, show_full_designation, sddf, sddd_ref_id, ff_ref_id, fddcircid, sfloc, ffcircid, aus);
			} catch {
			}
			// Reached only after an exception, which returns null with has_hidden_location false.
			has_hidden_location = false;
			return default(string);
		}

		/*! Get only the connection point of the symbol, used in reporting */
		public string getPinDesignation(bool show_only_con_designation, FTCircuit src_circ, FTCircuit display_circ, FTProject prj, out bool has_hidden_location) {
			// These lookups run outside any try, so their exceptions reach the caller.
			DesignationFormat demoddef = src_circ.GetActiveDesignationFormat(prj);

			string sddf = getFunctionName(src_circ, prj);
			string sddd_ref_id = getLocationName(src_circ, prj);
			string ff_ref_id = getArticleName(src_circ, prj);
			has_hidden_location = IsHiddenComponent(demoddef);
			string fddcircid = display_circ.GetComponentFunction(prj);
			string sfloc = display_circ.GetComponentLocation(prj);
			string ffcircid = display_circ.GetComponentArticleID(prj);

			// The location reference and c_location are cleared for the call so that the location
			// part drops out of the pin designation, and are restored afterwards.
			long saved_ref_id = detailed_designation.location_ref_id;
			string saved_location = detailed_designation.c_location;
			detailed_designation.location_ref_id = 0;
			detailed_designation.c_location = "";

			string pd = detailed_designation.name;
			FTComponent.DetailedDesignation oldddef = detailed_designation.detailed_designation;
			if (show_only_con_designation) {
				detailed_designation.detailed_designation = null;
			}
			try {
				// Null names are passed for both source and display. If the call throws, pd keeps
				// detailed_designation.name, and the restore below still runs.
				pd = (getFullDesignation(demoddef, true, null, null, null, null, null, null, src_circ.source_id));
			} catch { }
			detailed_designation.detailed_designation = oldddef;

			detailed_designation.location_ref_id = saved_ref_id;
			detailed_designation.c_location = saved_location;

			return pd;
		}
		public bool is_connected {
			get {
				return _connected;
			}
			set {
				_connected = value;
			}
		}
		public string designation {
			get {
				return m_designation;
			}
			set {
				m_designation = value;
			}
		}

		/*! returns true if any of the two href are not set */
		public bool MissesRefs {
			get {
				try {
					// Non-IEC components check designation and IEC components check
					// detailed_designation.name; an empty value or a leading "?" counts as
					// missing. Exceptions give false.
					if (!detailed_designation.is_IEC_detailed) {
						if (String.IsNullOrEmpty(designation) || designation.StartsWith("?")) {
							return true;
						}
					}
					if (detailed_designation.is_IEC_detailed) {
						if (String.IsNullOrEmpty(detailed_designation.name) || detailed_designation.name.StartsWith("?")) {
							return true;
						}
					}
				} catch {
				}
				return false;
			}
		}

		/*! get all components in struct_element */
		public FTCircuit.ComponentList<FTComponent> GetAllSubComponents() {
			// Depth-first, pre-order flattening: each member is followed by all of its own
			// descendants. Example: group {A{A1}, B} gives A, A1, B. An exception returns the list
			// built so far.
			FTCircuit.ComponentList<FTComponent> local_comps = new FTCircuit.ComponentList<FTComponent>();
			try {
				if (components != null) {
					foreach (FTComponent comp in components) {
						FTComponent c = comp;
						local_comps.Add(c);
						local_comps.AddRange(comp.GetAllSubComponents());
					}
				}
			} catch {
			}
			return local_comps;
		}
	}
}
