/*
 * Splits one schematic into several pages. After a few gate checks it takes the current selection
 * and keeps the components that have connections and a positive _f34d7_._f14d8_ value. It widens
 * their extents across linked partners and sweeps them from left to right into column clusters
 * whose extents overlap. With checkOnly it stops once a second cluster exists. Otherwise
 * DistributePagesDialog lets the user arrange the clusters, and a cancellable progress task does
 * the work: it keeps the first cluster in the original circuit, fills new circuits from _f20cf_
 * with the rest, rebuilds page transitions, wires, labels and cross-circuit links, and adds the
 * new circuits to the project tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.Common.Controls;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools
{
public partial class MainFrame : Form
{
    /// <summary>
    /// Splits the active schematic into multiple pages by clustering its components column-wise and moving each further cluster into a new page
    /// </summary>
    /// <param name="checkOnly">only check whether the schematic can be split into at least two clusters</param>
    public bool SplitObjects(bool checkOnly)
	{
		// Everything runs under a catch-all that falls through to the final return false. A caller
		// therefore gets true only from the checkOnly shortcut or from a completed split. Any
		// exception that escapes the inner handlers ends as false.
		try
		{
			// The gate asks SharedResources._f3369_ about the FluidDrawV6 value. A false answer
			// ends the method before any circuit is read or changed.
			if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
			{
				return false;
			}
			// With no active MDI child form the method returns false straight away, again without
			// touching a circuit.
			if (base.ActiveMdiChild == null)
			{
				return false;
			}
			bool flag = false;
			// Three lookups must all succeed: the circuit from _f1aca_._fdac_, its project through
			// _f1456_, and the project tree node holding that circuit. A null at any step skips
			// straight to the final return false. The node found here is later the parent under
			// which every new circuit is added.
			FTCircuit ori_circ = _f1aca_._fdac_;
			if (ori_circ != null)
			{
				FTProject prj = _f1456_(ori_circ);
				if (prj != null)
				{
					FTTreeNode node = prj.FindNodeOfCircuit(ori_circ);
					if (node != null)
					{
                        SharedResources.DebugLog("SplitObjects", true);
						try
						{
							// The value returned by ori_circ._f2f44_(false) is kept in flag. The
							// finally block at the end of this try calls ori_circ._f2f46_() only
							// when it was false. This pairing covers every exit from the try,
							// including the early returns below.
							flag = ori_circ._f2f44_(false);
                            // This list is the working set for every later pass, both the checks
                            // and the distribution task. Its Count also presizes the candidate
                            // list and the list of transported texts.
                            List<FTComponent> sel_comps = ori_circ._f3318_(-1);
							List<FTComponent> sel_comps_list = new List<FTComponent>(sel_comps.Count);
							Dictionary<long, FTComponent> comp_IDs = new Dictionary<long, FTComponent>();
							Dictionary<long, RectangleD> comp_extent = new Dictionary<long, RectangleD>();
							// These margins start at 96 and 64 and grow with the inner and outer
							// margins read from the drawing frame XML. Both are subtracted from
							// the page width to get holding_x. margin_left also sets where the
							// left edge of each moved cluster lands on its new page.
							double margin_left = 96.0;
							double margin_right = 64.0;
							DistributePagesDialog Dlg = null;
                            FTComponent global_object = null;
							// prj_circ is used only to look up global objects by ID. Without it
							// the method returns false, before anything has been changed.
							FTCircuit prj_circ = prj._f43b6_(false);
							if (prj_circ == null)
							{
								return false;
							}
							// This has the same bracketing as flag, but for prj_circ: _f2f46_ is
							// called on it in the finally block only when _f2f44_ returned false.
							bool pj_modified = prj_circ._f2f44_(false);
							try
							{
								if (prj_circ != null)
								{
									// This scan collects at most one global object. Each selected
									// component with a positive _f34d7_._f14d8_ looks up that ID
									// in prj_circ, and the first hit becomes global_object. For
									// example, two components that both point to a found ID 12
									// keep going. IDs 12 and 15, both found, return false.
									foreach (FTComponent comp in sel_comps)
									{
										// A component that is not in a group, has no group_members and
										// has AnyConnections set stops the whole split.
										if (comp.group_members == null && comp.AnyConnections && comp.GroupParent == null)
										{
											return false;
										}
                                        if (comp._f34d7_._f14d8_ > 0)
                                        {
                                            // "special" global object
                                            FTComponent linked_comp = prj_circ.FindComponent(comp._f34d7_._f14d8_);
                                            if (linked_comp != null)
                                            {
                                                if (global_object != null && global_object != linked_comp)
                                                {
                                                    return false; // do not allow for moving two global objects at once
                                                }
                                                global_object = linked_comp;
                                            }
                                        }
									}
								}
							}
							catch
							{
							}
							finally
							{
								// The finally block runs for the return false statements inside
								// the loop as well. An exception during the scan is swallowed by
								// the empty catch, and global_object keeps whatever was found
								// before it.
								if (!pj_modified)
								{
									prj_circ._f2f46_();
								}
							}
							if (global_object == null) {
								// a global object is required
								return false;
							}
							// These two maps are filled from the connectors of selected components
							// with a positive _f3a50_. comp_link_targets maps a connector's
							// _f3a98_._f3a7c_ value to the component that prj.FindComponent finds
							// for it. link_target_circuit maps that component's ID to its circuit.
							// The last step of the task uses both to point these components at the
							// moved copies.
							Dictionary<long, FTComponent> comp_link_targets = new Dictionary<long, FTComponent>();
							Dictionary<long, FTCircuit> link_target_circuit = new Dictionary<long, FTCircuit>();
							foreach (FTComponent comp2 in sel_comps)
							{
								try
								{
									if (comp2._f3a50_ <= 0)
									{
										continue;
									}
									FTConnector[] all_conns = comp2.GetAllConnectors();
									foreach (FTConnector conn in all_conns)
									{
                                        try {
                                            if (conn._f3a98_ != null && conn._f3a98_._f3a7c_ > 0) {
                                                FTCircuit outCircuit;
                                                // A second connector with the same _f3a7c_ value
                                                // makes Dictionary.Add throw. The catch around each
                                                // connector swallows this, so the first target found
                                                // for a value is kept and the remaining connectors
                                                // are still scanned.
                                                FTComponent comp_to = prj.FindComponent(conn._f3a98_._f3a7c_, out outCircuit);
                                                if (comp_to != null) {
                                                    comp_link_targets.Add(conn._f3a98_._f3a7c_, comp_to);
                                                    link_target_circuit[comp_to.ID] = outCircuit;
                                                }
                                            }
                                        } catch { }
									}
								}
								catch
								{
								}
							}
							// This pass copies a link value onto components that lack one. A
							// component qualifies when it does not already have _f39ce_ set
							// together with _f14d8_ of at least 1, and has a positive _f3a50_.
							// GetMatchingConnectorsInComponentList must also return exactly
							// _f3a50_ connectors against the selection.
							foreach (FTComponent sel_comp in sel_comps)
							{
								if (!sel_comp._f34d7_._f39ce_ || sel_comp._f34d7_._f14d8_ < 1)
								{
									if (sel_comp._f3a50_ <= 0)
									{
										continue;
									}
									FTConnector[] constr_list = sel_comp.GetMatchingConnectorsInComponentList(sel_comps);
									if (constr_list != null && constr_list.Length == sel_comp._f3a50_)
                                    {
										long constrTo = 0L;
										FTConnector[] array2 = constr_list;
										// The components behind the matched connectors are polled,
										// and only those with _f39ce_ set and a positive _f14d8_
										// take part. If they all agree, for example 7 and 7,
										// constrTo ends as 7. If two differ, for example 7 and 9,
										// it is reset to 0 and nothing is copied.
										foreach (FTConnector conn2 in array2)
										{
											FTComponent comp2 = conn2.component;
											if (conn2 != null && comp2 != null && comp2._f34d7_._f39ce_ && comp2._f34d7_._f14d8_ > 0)
											{
												if (constrTo > 0 && constrTo != comp2._f34d7_._f14d8_)
												{
													constrTo = 0;
													break;
												}
												constrTo = comp2._f34d7_._f14d8_;
											}
										}
										if (constrTo > 0)
										{
											// These writes change the selected components' _f34d7_
											// in place. They also happen when checkOnly is true,
											// and they stay even if a later check returns false.
											sel_comp._f34d7_._f39ce_ = true;
											sel_comp._f34d7_._f14d8_ = constrTo;
										}
									}
								}
							}
							// Only components of ClassType Component that have connections and an
							// _f14d8_ of at least 1 become candidates. Each candidate gets an
							// extent in comp_extent, an entry in sel_comps_list and one in
							// comp_IDs, all keyed by its own ID.
							foreach (FTComponent comp3 in sel_comps)
							{
								if (comp3.ClassType != FTObject.ObjectType.Component || !comp3.AnyConnections || comp3._f34d7_._f14d8_ < 1)
								{
									continue;
								}
                                // The real extent is narrowed horizontally before clustering. A
                                // width above 6 is narrowed once. The second test sees the already
                                // narrowed width, so a clearly wide part, such as one 120 wide, is
                                // narrowed twice. Parts 6 wide or less keep their full width.
                                RectangleD rect = comp3.GraphProps.GetRealExtent();
                                if (rect.Width > 6.0)
                                {
                                    rect.Inflate(-2.0, 0.0);
                                }
                                if (rect.Width > 100.0)
                                {
                                    rect.Inflate(-8.0, 0.0);
                                }
                                comp_extent[comp3.ID] = rect;
								sel_comps_list.Add(comp3);
								comp_IDs[comp3.ID] = comp3;
							}
							// A candidate takes part here only when its _f14d8_ equals the ID of
							// another candidate, that is, when it points at a key of comp_extent.
							// Its extent is then combined into the stored extent of every
							// candidate behind its matching connectors. The dictionary is updated
							// in place, so an extent already combined earlier in this loop carries
							// that growth forward.
							foreach (FTComponent comp_sel in comp_IDs.Values)
							{
								if (!comp_extent.ContainsKey(comp_sel._f34d7_._f14d8_))
								{
									continue;
								}
								try
								{
									FTConnector[] constr_connectors_0_1 = comp_sel.GetMatchingConnectorsInComponentList(comp_IDs.Values.ToList());
									if (constr_connectors_0_1 != null && constr_connectors_0_1.Length > 0)
									{
										FTConnector[] array4 = constr_connectors_0_1;
										foreach (FTConnector constr_connector_0_1 in array4)
										{
											if (constr_connector_0_1.component != null && comp_extent.ContainsKey(constr_connector_0_1.component.ID))
											{
												RectangleD rect_2 = comp_extent[constr_connector_0_1.component.ID];
												rect_2.Combine(comp_extent[comp_sel.ID]);
												comp_extent[constr_connector_0_1.component.ID] = rect_2;
											}
										}
									}
								}
								catch
								{
								}
							}
							// At least two candidates are needed before the sweep below can
							// produce two clusters.
							if (sel_comps_list.Count < 2)
							{
								return false;
							}
							// The sweep builds clusters from left to right. Take extents A
							// [0,100], B [80,150] and C [200,300]. PosX starts at the smallest
							// right edge, 100. B starts left of 100 and ends right of it, so PosX
							// grows to 150 and the check repeats until nothing straddles PosX. A
							// and B (right edge ≤ 150) form the first cluster, and C alone forms
							// the second on the next pass.
							List<List<FTComponent>> cluster_list = new List<List<FTComponent>>();
							while (sel_comps_list.Count > 0)
							{
								// PosX begins as the smallest right edge among the components that
								// are left. That component always ends up in the cluster, so each
								// pass removes at least one component and the outer loop ends.
								double PosX = double.MaxValue;
								foreach (FTComponent comp4 in sel_comps_list)
								{
									RectangleD rect_3 = comp_extent[comp4.ID];
									if (rect_3.Right < PosX)
									{
										rect_3 = comp_extent[comp4.ID];
										PosX = rect_3.Right;
									}
								}
								bool b_ok;
								// PosX only moves right, to the right edge of a component that
								// straddles it. The loop repeats until one full scan finds no
								// component with Left < PosX < Right, so no component is cut by
								// the cluster boundary.
								do
								{
									b_ok = true;
									foreach (FTComponent sel_comps_list_comp in sel_comps_list)
									{
										RectangleD rect_4 = comp_extent[sel_comps_list_comp.ID];
										if (rect_4.Left < PosX)
										{
											rect_4 = comp_extent[sel_comps_list_comp.ID];
											if (rect_4.Right > PosX)
											{
												rect_4 = comp_extent[sel_comps_list_comp.ID];
												PosX = rect_4.Right;
												b_ok = false;
											}
										}
									}
								}
								while (!b_ok);
								// The cluster takes every remaining component whose right edge
								// lies at or left of the final PosX. These components are then
								// removed from sel_comps_list before the next pass.
								List<FTComponent> cluster = new List<FTComponent>();
								foreach (FTComponent sel_comps_list_comp2 in sel_comps_list)
								{
									RectangleD rect_5 = comp_extent[sel_comps_list_comp2.ID];
									if (rect_5.Right <= PosX)
									{
										cluster.Add(sel_comps_list_comp2);
									}
								}
								foreach (FTComponent comp5 in cluster)
								{
									sel_comps_list.Remove(comp5);
								}
								cluster_list.Add(cluster);
								// In check mode, finding a second cluster is enough to answer
								// true. The remaining components are not clustered, and the
								// dialogs never open.
								if (checkOnly && cluster_list.Count > 1)
								{
									return true;
								}
							}
							// Reaching this point with one cluster means every candidate
							// overlapped into a single column, so there is nothing to split.
							if (cluster_list.Count < 2)
							{
								return false;
							}
							// Every unattached connector is recorded before anything moves.
							// con_pos maps its ID to its center rounded to whole numbers.
							// con_stacking_list groups the connectors by that rounded point. For
							// example, centers (100.4, 200.6) and (99.6, 201.2) both round to
							// (100, 201) and share one list. A list of exactly two is later
							// treated as the two halves of one connection.
							Dictionary<long, Point> con_pos = new Dictionary<long, Point>();
							Dictionary<Point, List<FTConnector>> con_stacking_list = new Dictionary<Point, List<FTConnector>>();
							foreach (List<FTComponent> cluster2 in cluster_list)
							{
								foreach (FTComponent comp6 in cluster2) {
                                    foreach (FTConnector conn3 in comp6.GetAllConnectors()) {
                                        if (conn3.is_unattached) {
                                            PointD conn_center = conn3.Center;
                                            Point conn_center_P = new Point((int)Math.Round(conn_center.X), (int)Math.Round(conn_center.Y));
                                            con_pos[conn3.ID] = conn_center_P;
                                            if (!con_stacking_list.ContainsKey(conn_center_P)) {
                                                con_stacking_list[conn_center_P] = new List<FTConnector>();
                                            }
                                            con_stacking_list[conn_center_P].Add(conn3);
                                        }
                                    }
								}
							}
							_f1aca_._f10e3_();
							ori_circ._f2fb2_();
                            // The frame data is wrapped in a root element so that it parses as one
                            // XML document, and the first outer-margin and inner-margin elements
                            // are read. A missing element or attribute, or a value that will not
                            // parse, throws into the empty catch. Any margin additions already
                            // made before the failure stay.
                            try {
                                if (ori_circ.drawing_frame != null && ori_circ.drawing_frame.frame_data != null) {
                                    string xml_str = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<evvivan2>\n" + ori_circ.drawing_frame.frame_data + "</evvivan2>";
                                    XmlDocument xml = new XmlDocument();
                                    xml.LoadXml(xml_str);
                                    XmlNodeList xml_outer_margin_list = xml.GetElementsByTagName("outer-margin");
                                    string outer_margin_left = xml_outer_margin_list[0].Attributes["left"].Value;
                                    string outer_margin_right = xml_outer_margin_list[0].Attributes["right"].Value;
                                    string outer_margin_unit = xml_outer_margin_list[0].Attributes["unit"].Value;
                                    XmlNodeList xml_inner_margin_list = xml.GetElementsByTagName("inner-margin");
                                    string inner_margin_left = xml_inner_margin_list[0].Attributes["left"].Value;
                                    string inner_margin_right = xml_inner_margin_list[0].Attributes["right"].Value;
                                    string inner_margin_unit = xml_inner_margin_list[0].Attributes["unit"].Value;
                                    // The inner left margin always counts. The outer left margin
                                    // counts only when folding marks are shown. On the right,
                                    // inner and outer margins both count. For example, with inner
                                    // left 20 px and outer left 15 px, margin_left is 131 with
                                    // folding marks and 116 without. All values pass through
                                    // Value2PX with the unit read from each element.
                                    bool show_fold_marks = FTCircuit.ShowFoldingMarks(xml);
                                    double fm_inner_margin_left_px = FTConvert.Value2PX(double.Parse(inner_margin_left, SharedResources._f138_), FTConvert.GetFTUnitLength(inner_margin_unit));
                                    margin_left += fm_inner_margin_left_px;
                                    if (show_fold_marks) {
                                        double fm_outer_margin_left_px = FTConvert.Value2PX(double.Parse(outer_margin_left, SharedResources._f138_), FTConvert.GetFTUnitLength(outer_margin_unit));
                                        margin_left += fm_outer_margin_left_px;
                                    }
                                    double fm_inner_margin_right_px = FTConvert.Value2PX(double.Parse(inner_margin_right, SharedResources._f138_), FTConvert.GetFTUnitLength(inner_margin_unit));
                                    double fm_outer_margin_right_px = FTConvert.Value2PX(double.Parse(outer_margin_right, SharedResources._f138_), FTConvert.GetFTUnitLength(outer_margin_unit));
                                    margin_right += fm_inner_margin_right_px + fm_outer_margin_right_px;
                                }
                            }
                            catch { }
							// This is the usable width of one page. One of two page dimensions is
							// chosen by the landscape flag, and both margins are subtracted.
							// Example: 1200 minus (96 + 64) leaves 1040 when no margin XML is
							// present.
							double holding_x = ori_circ._f26b1_.landscape ? ori_circ._f26b1_.HeightPx : ori_circ._f26b1_.WidthPx;
							holding_x -= margin_left + margin_right;
							// The dialog receives the clusters, their widened extents and
							// holding_x. UserClusters, BlockDistance, DrawConnectionLines and
							// InsertSingleInterruptions, read from it after OK, control everything
							// the task below does.
							Dlg = new DistributePagesDialog(_f132f_, cluster_list, comp_extent, _f1aa9_._f2301_, ori_circ.basic_unit, holding_x);
							Dlg.InitializeDialog();
							// If the dialog is not confirmed, the else branch calls
							// ori_circ._f3012_() and returns false. Nothing below runs in that
							// case.
							if (Dlg.ShowDialog() == DialogResult.OK)
							{
								ori_circ.ResetAllCompPositions(); // must be after "holding_x" is calculated
								// Selected objects are ungrouped here, before the task starts, so
								// the task works on the components themselves.
								_f1aca_.UngroupSelectedObjects(false, false);
                                
                                // The task body runs synchronously inside the progress dialog and
                                // returns Task.CompletedTask. The token is checked only after
                                // _f20cf_ and once at the very end, so a cancellation in between
                                // is noticed only at the end, after all the changes have been
                                // made.
                                Func<CancellableProgressDialog, CancellationToken, Task> DistributeTaskAction = (dlg, token) =>
                                {
                                    // These maps are filled by
                                    // HandleInterruptionOfConnectedObjects and read by the later
                                    // passes. Lines_Asscociated maps a connector ID to its former
                                    // partner connector, and Dict_Connectors maps a connector ID
                                    // to its line. comp_lines maps a connector ID to the
                                    // components that belong to that line. ProcessedLines holds
                                    // the IDs of the components that become the line's _f34ef_
                                    // again when the line is rebuilt.
                                    var Dict_Connectors = new Dictionary<long, FTLine>();
                                    var comp_lines = new Dictionary<long, List<FTComponent>>();
                                    var ProcessedLines = new HashSet<long>();
                                    var Lines_Asscociated = new Dictionary<long, FTConnector>();
                                    var dict_wireRef = new Dictionary<long, string>();     // wire reference by connection ID
                                    var dict_wirePlugRef = new Dictionary<long, string>(); // wire plug references by connection ID
                                    var dict_labels = new Dictionary<string, FTLine>();    // wire label texts
                                    // CompCorresponding maps the top component (_f399d_) on the
                                    // far side of a connection from a selected component to the
                                    // IDs of the selected components connected to it.
                                    // Post_Proc_cmp keeps, per component, the smallest horizontal
                                    // shift recorded for it. Its dependents are moved by that
                                    // amount later.
                                    var CompCorresponding = new Dictionary<long, HashSet<long>>();
                                    var Post_Proc_cmp = new Dictionary<FTComponent, double>();
                                    var global_objects_to_transport = new List<FTComponent>(sel_comps.Count);
                                    FTComponent src_component = null;

                                    try {
                                        try {
                                            // global_object cannot be null here, because the
                                            // method returned earlier without one. Linked texts
                                            // whose first link name ends with one of the three DKI
                                            // codes are copied to every page. The linked text
                                            // whose first link ID is the global object becomes
                                            // src_component.
                                            if (global_object != null) {
                                                foreach (FTComponent comp in sel_comps) {
                                                    if (comp.ClassType == FTObject.ObjectType.Text && comp.IsLinkedText) {
                                                        if (comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.DKIIdentCode1) || comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.DKIIdentCode2) || comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.DKIType)) {
                                                            global_objects_to_transport.Add(comp);
                                                        }
                                                        // a comment referring to the global object
                                                        if (comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.ObjectID) && comp.GraphProps.text_box.LinkIds[0] == global_object.ID) {
                                                            src_component = comp;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch {
                                        }
                                        // The first pass looks at connections between unselected
                                        // components. Each must have a line on either end, and
                                        // neither end may be selected. It is split only when the
                                        // two sides fall into different page columns, floor(Right
                                        // / holding_x). With holding_x 1040, right edges of 900
                                        // and 1500 give columns 0 and 1, so that connection is
                                        // cut.
                                        foreach (FTComponent comp in ori_circ.Components) {
                                            if (!sel_comps.Contains(comp)) {
                                                foreach (FTConnector conn in comp.GetAllConnectors()) {
                                                    if (conn.connection != null) {
                                                        if (conn.line != null || conn.connection.line != null) {
                                                            var other_conn = conn.connection;
                                                            if (other_conn.component != null && !sel_comps.Contains(other_conn.component)) {
                                                                var other_comp = other_conn.component._f399d_();
                                                                if (!sel_comps.Contains(other_comp)) {
                                                                    // only connections between components that end up on different pages
                                                                    if ((int)Math.Floor(comp.GraphProps.GetRealRect().Right / holding_x) != (int)Math.Floor(other_conn.component.GraphProps.GetRealRect().Right / holding_x)) {
                                                                        DistributePagesHelpers.HandleInterruptionOfConnectedObjects(Dict_Connectors, comp_lines, ProcessedLines, Lines_Asscociated, dict_wireRef, dict_wirePlugRef, dict_labels, conn, other_conn);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Every connected, line-carrying connector of a selected
                                        // component is cut, whatever its page column. Each
                                        // selected component first gets its own ID in $tmp_ID$,
                                        // and its partner's top component records this component's
                                        // ID in CompCorresponding.
                                        foreach (FTComponent comp in sel_comps) {
                                            comp.SetAttribute("$tmp_ID$", comp.ID.ToString(), "$fd_temp$");
                                            foreach (FTConnector sel_comp_conn in comp.GetAllConnectors()) {
                                                if (sel_comp_conn.connection != null) {
                                                    if (sel_comp_conn.line != null || sel_comp_conn.connection.line != null) {
                                                        var other_conn = sel_comp_conn.connection;
                                                        if (other_conn.component != null) {
                                                            var other_comp = other_conn.component._f399d_();
                                                            if (!CompCorresponding.ContainsKey(other_comp.ID)) {
                                                                CompCorresponding[other_comp.ID] = new HashSet<long>();
                                                            }
                                                            CompCorresponding[other_comp.ID].Add(comp.ID);
                                                            DistributePagesHelpers.HandleInterruptionOfConnectedObjects(Dict_Connectors, comp_lines, ProcessedLines, Lines_Asscociated, dict_wireRef, dict_wirePlugRef, dict_labels, sel_comp_conn, other_conn);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch {

                                    }
                                    // Every component of the original gets $tmp_add_ID$ outside
                                    // the try, so the attribute is always written. Both temporary
                                    // attributes must exist before _f20cf_, because the components
                                    // of the circuits it returns are matched back to their
                                    // originals by reading these values.
                                    foreach (FTComponent comp in ori_circ.Components) comp.SetAttribute("$tmp_add_ID$", comp.ID.ToString(), "$fd_temp$");
                                    var circuit_to_node = new Dictionary<FTCircuit, FTTreeNode>();
                                    // New circuit numbers count upward from the highest number in
                                    // the project. They are provisional and are replaced by
                                    // GetNextCircuitNumber when each circuit is added to the tree.
                                    int circuit_numer_cnt = prj.GetHighestCircuitNumber();
                                    int cnt = 0;
                                    // File names already handed out in this run are collected here
                                    // and passed to GenerateFileName, which keeps the names of the
                                    // new circuits from repeating one another.
                                    var distributed_files = new List<string>(Dlg.UserClusters.Count);

                                    var out_ClMove_Components = new Dictionary<long, FTComponent>(); // components of the current cluster by their original ID
                                    var out_ClMove_Components_Dist = new Dictionary<long, double>(); // the distance each of these components is moved by
                                    var out_ClMove_Components_orgs = new Dictionary<long, FTComponent>(); // the copy in the new page by the original component ID
                                    var orig_components = new Dictionary<long, FTComponent>(); // the original component by the ID of its copy in the new page
                                    var second_to_first_conns = new Dictionary<FTConnector, FTConnector>(); // original connector -> connector in the new page
                                    var first_to_second_conns = new Dictionary<FTConnector, FTConnector>(); // connector in the new page -> original connector
                                    var group_parents = new Dictionary<long, FTComponent>(); // group parent by circuit ID
                                    var comp_dependents = new Dictionary<long, List<FTComponent>>(); // dependent components by their parent component ID

                                    // The original circuit's _f3005_ is passed to _f3009_ for each
                                    // new circuit and for each circuit whose links are changed at
                                    // the end.
                                    long ori_circ_ID = ori_circ._f3005_;
                                    // _f20cf_ is asked for one circuit per user cluster. Its
                                    // entries are taken in order from index 0, starting with the
                                    // second cluster. Its progress callback is clamped so the
                                    // dialog never shows more than 100.
                                    FTCircuit[] first_clusters_list = _f20cf_(ori_circ, prj, prj, Dlg.UserClusters.Count, token, false, null, null, null, null, n2 =>
                                    {
                                        dlg.ProgressPosition = Math.Min(100, n2);
                                    });
                                    // This cancellation point comes before _f3009_ is called on
                                    // the original and before any component is shifted or moved.
                                    token.ThrowIfCancellationRequested();

                                    ori_circ._f3009_("~ActionDistributeObjects", true, !Options.FTOptions.CommonUndoStack.Value, -1L, false, false);

                                    int first_clusters_list_ins = 0;
                                    // cnt counts the clusters from 1. Only cnt 1 is handled in
                                    // place. Every later cluster consumes the next circuit from
                                    // first_clusters_list.
                                    foreach (DistributePagesHelpers.PageClusters cluster in Dlg.UserClusters) {
                                        cnt++;
                                        if (cnt == 1) {
                                            // the content of the first cluster stays in the original circuit
                                            DistributePagesHelpers.Calc_move_comps_lst(comp_IDs, cluster, out_ClMove_Components, out_ClMove_Components_Dist, Dlg.BlockDistance);

                                            // The first cluster is shifted inside the original
                                            // circuit, and components on layer 0 stay where they
                                            // are. When a shifted connector was cut, the partner's
                                            // top component records the shift in Post_Proc_cmp if
                                            // it is smaller than what is already there. For
                                            // example, shifts of 40 then 25 leave 25. Its
                                            // dependents from _f3a69_ are stored and removed from
                                            // CompCorresponding.
                                            foreach (FTComponent comp in out_ClMove_Components.Values) {
                                                if (comp.GraphProps.layer != 0) {
                                                    double comp_dist = out_ClMove_Components_Dist[comp.ID];
                                                    comp.GraphProps.origin.Offset(comp_dist, 0.0);
                                                    foreach (FTConnector comp_conn in comp.GetAllConnectors()) {
                                                        if (Lines_Asscociated.ContainsKey(comp_conn.ID)) {
                                                            FTComponent comp_cluster = Lines_Asscociated[comp_conn.ID].component._f399d_();
                                                            if (CompCorresponding.ContainsKey(comp_cluster.ID)) {
                                                                if (!Post_Proc_cmp.ContainsKey(comp_cluster) || Post_Proc_cmp[comp_cluster] > comp_dist)
                                                                    Post_Proc_cmp[comp_cluster] = comp_dist;
                                                                var comp_corresponding = comp_cluster._f3a69_();
                                                                comp_dependents[comp_cluster.ID] = comp_corresponding;
                                                                foreach (FTComponent comp_correspnding_comp in comp_corresponding) {
                                                                    CompCorresponding.Remove(comp_correspnding_comp.ID);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // The group parent made for each circuit is stored
                                            // under that circuit's ID. The transition step reads
                                            // it back for every circuit it changes.
                                            group_parents[ori_circ.ID] = DistributePagesHelpers.GroupClipClusterObject(out_ClMove_Components, ori_circ, _f1aca_._fdd4_);

                                            // The transported texts are linked to the components
                                            // of the first cluster. Later clusters get copies of
                                            // these texts through CopyIdentTextToCluster instead.
                                            foreach (FTComponent comp in global_objects_to_transport) {
                                                DistributePagesHelpers.InsertAttributLink(comp, new FTCircuit.ComponentList<FTComponent>(out_ClMove_Components.Values), true);
                                            }

                                            // The first cluster skips the copy-matching below. Its
                                            // components never get entries in
                                            // out_ClMove_Components_orgs or orig_components.
                                            continue;
                                        }

                                        FTCircuit newCircuit = first_clusters_list[first_clusters_list_ins++];
                                        // the undo entry of the new circuit is created on an empty component list
                                        var pr = newCircuit.Components;
                                        newCircuit.Components = new FTCircuit.ComponentList<FTComponent>();
                                        newCircuit._f2fb2_(true);
                                        newCircuit._f3009_("~ActionDistributeObjects", true, false, ori_circ_ID, true, false);
                                        // The original component list is put back right after the
                                        // undo entry is made. The filtering below therefore works
                                        // on the circuit's full component set.
                                        newCircuit.Components = pr;
                                        if (newCircuit != null) {
                                            // The file name is built from the original name plus
                                            // an underscore, in the project's folder. The
                                            // description appends the cluster number; for example,
                                            // "Main" becomes "Main (2)" for the second cluster.
                                            newCircuit.file_name = GenerateFileName(Path.GetFileNameWithoutExtension(ori_circ.file_name) + "_", "circ", Path.GetDirectoryName(prj.file_name), false, distributed_files);
                                            distributed_files.Add(newCircuit.file_name);
                                            newCircuit.description = ori_circ.description + " (" + cnt.ToString() + ")";
                                            newCircuit._f2e30_ = (circuit_numer_cnt++).ToString();
                                            circuit_to_node.Add(newCircuit, node); // the new circuit is added later to the same node as the original circuit

                                            List<FTComponent> cl_components = new List<FTComponent>(newCircuit.Components.Count);
                                            // This computes the current cluster's components and
                                            // their shift distances into the same two dictionaries
                                            // used for the first cluster.
                                            DistributePagesHelpers.Calc_move_comps_lst(comp_IDs, cluster, out_ClMove_Components, out_ClMove_Components_Dist, Dlg.BlockDistance);
                                            HashSet<long> undelayed_comps = new HashSet<long>();

                                            // add components whose parent lies within the cluster's range
                                            foreach (FTComponent comp in ori_circ.Components) {
                                                // Only components on layer 1 or higher are looked
                                                // at. A component is considered through its top
                                                // component from _f399d_, and is skipped when that
                                                // component is already being moved.
                                                if (comp.GraphProps.layer < 1)
                                                    continue;
                                                try {
                                                    FTComponent comp_parent = comp._f399d_();
                                                    RectangleD parent_comp_extent = comp_parent.GraphProps.GetRealExtent();
                                                    if (out_ClMove_Components.ContainsKey(comp_parent.ID))
                                                        continue; // already selected for being moved
                                                    PointD parent_comp_center = parent_comp_extent.Center;
                                                    // The top component's center must lie strictly
                                                    // between the cluster's left and right bounds. A
                                                    // center exactly on a bound does not count.
                                                    if (parent_comp_center.X <= cluster.Bounding.Left || parent_comp_center.X >= cluster.Bounding.Right)
                                                        continue;
                                                    List<FTComponent> parent_comp_list = new List<FTComponent>() { comp_parent };
                                                    if (comp_parent.group_members != null) {
                                                        foreach (FTComponent pc in comp_parent._f39a1_)
                                                            parent_comp_list.Add(pc);
                                                    }
                                                    // The top component and its group members move only
                                                    // if none of them, and none of their attached
                                                    // objects, is still listed in CompCorresponding.
                                                    // When they move, they get the dialog's
                                                    // BlockDistance and are marked as undelayed.
                                                    bool is_undelayed_comp = true;
                                                    foreach (FTComponent pc in parent_comp_list) {
                                                        if (CompCorresponding.ContainsKey(pc.ID) || pc.attached_object != null && CompCorresponding.ContainsKey(pc.attached_object.ID)) {
                                                            is_undelayed_comp = false;
                                                        }
                                                    }
                                                    if (is_undelayed_comp) {
                                                        foreach (FTComponent pc in parent_comp_list) {
                                                            undelayed_comps.Add(pc.ID);
                                                            out_ClMove_Components[pc.ID] = pc;
                                                            out_ClMove_Components_Dist[pc.ID] = Dlg.BlockDistance;
                                                        }
                                                    }
                                                }
                                                catch {
                                                }
                                            }
                                            HashSet<FTComponent> second_x_components_0_conn = new HashSet<FTComponent>();
                                            // On the new page, every component off layer 0 whose
                                            // parent is outside the cluster is removed. The
                                            // exception is a component where it or a group member
                                            // maps through $tmp_add_ID$ to an undelayed component.
                                            // Layer 0 components are never removed here.
                                            foreach (FTComponent comp_part_of_current_cluster in newCircuit.Components) {
                                                if (comp_part_of_current_cluster.GraphProps.layer != 0 && !DistributePagesHelpers.ParentInCluster(comp_part_of_current_cluster, out_ClMove_Components)) {
                                                    bool decline = true;
                                                    try {
                                                        List<FTComponent> safe_comp_list = new List<FTComponent>() { comp_part_of_current_cluster };
                                                        if (comp_part_of_current_cluster.group_members != null) {
                                                            foreach (FTComponent pc in comp_part_of_current_cluster._f39a1_)
                                                                safe_comp_list.Add(pc);
                                                        }
                                                        foreach (FTComponent safe_comp in safe_comp_list) {
                                                            var safe_comp_ID_orig_str = safe_comp.GetAttributeValue("$tmp_add_ID$");
                                                            long safe_comp_ID_orig = 0;
                                                            // Undelayed components come from the whole original
                                                            // circuit, not only the selection, so they may lack
                                                            // $tmp_ID$. That is why they are matched through
                                                            // $tmp_add_ID$ and collected for a separate shift.
                                                            if (!string.IsNullOrEmpty(safe_comp_ID_orig_str) && long.TryParse(safe_comp_ID_orig_str, out safe_comp_ID_orig) && out_ClMove_Components.ContainsKey(safe_comp_ID_orig) && undelayed_comps.Contains(safe_comp_ID_orig)) {
                                                                second_x_components_0_conn.Add(safe_comp);
                                                                decline = false;
                                                            }
                                                        }
                                                    }
                                                    catch {
                                                    }
                                                    if (decline) {
                                                        cl_components.Add(comp_part_of_current_cluster); // not part of this cluster
                                                    }
                                                }
                                            }
                                            foreach (FTComponent comp in cl_components) {
                                                newCircuit.Components.Remove(comp);
                                            }
                                            // Once the copies are kept, the originals of this
                                            // cluster are taken out of the original circuit.
                                            foreach (FTComponent comp in out_ClMove_Components.Values) {
                                                ori_circ.Components.Remove(comp);
                                            }
                                            FTCircuit.ComponentList<FTComponent> new_cluster_clist = new FTCircuit.ComponentList<FTComponent>();
                                            List<FTConnector> tmp_conns = new List<FTConnector>();
                                            List<FTConnector> tmp2_conns = new List<FTConnector>();
                                            List<FTConnector> tmp3_conns = new List<FTConnector>();
                                            // Copies carrying a $tmp_ID$ of a moved component form
                                            // new_cluster_clist. orig_components and
                                            // out_ClMove_Components_orgs link each copy and its
                                            // original in both directions.
                                            foreach (FTComponent cl_comp in newCircuit.Components) {
                                                var orig_ID_str = cl_comp.GetAttributeValue("$tmp_ID$");
                                                long orig_ID = 0;
                                                if (!string.IsNullOrEmpty(orig_ID_str) && long.TryParse(orig_ID_str, out orig_ID) && out_ClMove_Components.ContainsKey(orig_ID)) {
                                                    new_cluster_clist.Add(cl_comp);
                                                    orig_components[cl_comp.ID] = out_ClMove_Components[orig_ID];
                                                    out_ClMove_Components_orgs[orig_ID] = cl_comp;
                                                    FTConnector[] cl_comp_conns = cl_comp.GetAllConnectors(tmp_conns);
                                                    FTConnector[] cl_comp_conns_orignals = out_ClMove_Components[orig_ID].GetAllConnectors(tmp2_conns);
                                                    // Connectors are paired by their position in the two
                                                    // arrays. This happens only when both arrays are
                                                    // non-null and of equal length. Otherwise the
                                                    // component has no connector mapping, and the later
                                                    // lookups by connector fall back to its own ID.
                                                    if (cl_comp_conns != null && cl_comp_conns_orignals != null && cl_comp_conns.Length == cl_comp_conns_orignals.Length) {
                                                        for (int i = 0; i < cl_comp_conns.Length; i++) {
                                                            var sConn = cl_comp_conns[i];
                                                            var tConn = cl_comp_conns_orignals[i];
                                                            first_to_second_conns[sConn] = tConn;
                                                            second_to_first_conns[tConn] = sConn;
                                                        }
                                                    }
                                                }
                                            }

                                            // now calculate the cl_comps' x positions
                                            double comps_rect_min_x = double.MaxValue;
                                            // comps_rect_min_x is the leftmost extent edge of the
                                            // kept copies. comps_min_cp_x is the leftmost
                                            // connector center among those that have connections.
                                            // Both feed the snapping correction below.
                                            double comps_min_cp_x = double.MaxValue;
                                            foreach (FTComponent comp_cluster in new_cluster_clist) {
                                                var cl_rect = comp_cluster.GraphProps.GetRealExtent();
                                                if (cl_rect.Left < comps_rect_min_x)
                                                    comps_rect_min_x = cl_rect.Left;
                                                if (comp_cluster.AnyConnections) {
                                                    foreach (FTConnector cl_con in comp_cluster.GetAllConnectors(tmp3_conns)) {
                                                        if (cl_con.Center.X < comps_min_cp_x)
                                                            comps_min_cp_x = cl_con.Center.X;
                                                    }
                                                }
                                            }

                                            // "offset_additional_x" is used to round the holding positions to the next snapping point
                                            double sub_sheet_snap = _f1aa9_.GridSpacing(newCircuit.basic_unit);
                                            // For example, a left edge of 40, a connector at 50,
                                            // margin_left 96 and a grid of 10 give 106. That is
                                            // rounded up to 110, so the offset is 4. The leftmost
                                            // connector then lands on a grid line whenever the
                                            // cluster's shift distance is a multiple of the grid.
                                            double offset_additional_x = Math.Ceiling((-comps_rect_min_x + comps_min_cp_x + margin_left) / sub_sheet_snap) * sub_sheet_snap - (-comps_rect_min_x + comps_min_cp_x + margin_left);

                                            foreach (FTComponent cl_comp in new_cluster_clist) {
                                                try {
                                                    if (cl_comp.GraphProps.layer == 0)
                                                        continue;
                                                    cl_comp.GraphProps.SaveStateBeforeMove();
                                                    // The offset puts the cluster's left edge at
                                                    // margin_left plus the component's shift distance
                                                    // plus the snap correction. For example, an edge of
                                                    // 400, distance 24, margin 131 and correction 4 give
                                                    // -241, so the edge moves to 159. Components
                                                    // returned by _f351d_(false) that are not in the
                                                    // cluster move by the same amount.
                                                    double offset_x = -comps_rect_min_x + out_ClMove_Components_Dist[orig_components[cl_comp.ID].ID] + margin_left + offset_additional_x;
                                                    cl_comp.GraphProps.origin.Offset(offset_x, 0);
                                                    foreach (FTComponent cl_comp_cosnt_gc in cl_comp._f351d_(false)) {
                                                        if (!new_cluster_clist.Contains(cl_comp_cosnt_gc)) {
                                                            cl_comp_cosnt_gc.GraphProps.origin.Offset(offset_x, 0);
                                                        }
                                                    }
                                                    // The set is cleared after the first component that
                                                    // gets this far. The undelayed components therefore
                                                    // move once, by that component's offset_x.
                                                    foreach (FTComponent cl_comp_cosnt_f in second_x_components_0_conn) {
                                                        cl_comp_cosnt_f.GraphProps.SaveStateBeforeMove();
                                                        cl_comp_cosnt_f.GraphProps.origin.Offset(offset_x, 0);
                                                    }
                                                    second_x_components_0_conn.Clear();
                                                }
                                                catch {
                                                }
                                            }

                                            // The cluster is grouped in its new circuit. The ident
                                            // texts and, if present, the designation text of the
                                            // global object are then copied into the new page next
                                            // to this cluster.
                                            group_parents[newCircuit.ID] = DistributePagesHelpers.GroupClipClusterObject(new_cluster_clist, newCircuit, _f1aca_._fdd4_);

                                            foreach (FTComponent comp in global_objects_to_transport) {
                                                DistributePagesHelpers.CopyIdentTextToCluster(comp, newCircuit, new_cluster_clist);
                                            }
                                            if (src_component != null) {
                                                DistributePagesHelpers.CopyDesignationTextToCluster(src_component, newCircuit, new_cluster_clist);
                                            }
                                        }
                                    }
                                    // ManipCircuits holds the new circuits plus the original. The
                                    // transition, dependent, wire and label passes below all run
                                    // over this list.
                                    List<FTCircuit> ManipCircuits = new List<FTCircuit>(circuit_to_node.Keys);
                                    ManipCircuits.Add(ori_circ);
                                    // create the page transitions of stacked connector pairs
                                    if (Dlg.DrawConnectionLines) {
                                        // With InsertSingleInterruptions set, cut pneumatic
                                        // connectors are gathered by column and joined through one
                                        // bar and one transition per column. Otherwise each
                                        // connector gets its own interruption point.
                                        bool vertical_align = Dlg.InsertSingleInterruptions;
                                        // Labels are kept per stacked point across all circuits.
                                        // Both halves of one cut, even on different pages, get the
                                        // same generated GUID label.
                                        var stack_labels = new Dictionary<Point, string>();
                                        foreach (var distributed_circuit in ManipCircuits) {
                                            var circuit_comps = new Dictionary<long, FTComponent>();
                                            FTComponent group_parent = group_parents[distributed_circuit.ID];
                                            foreach (var comp in distributed_circuit.Components) {
                                                circuit_comps[comp.ID] = comp;
                                            }
                                            FTComponent[] inserted = new FTComponent[2];
                                            Dictionary<int, List<FTConnector>> dict_StackedP = new Dictionary<int, List<FTConnector>>();
                                            foreach (FTComponent comp in circuit_comps.Values) {
                                                foreach (FTConnector con in comp.GetAllConnectors()) {
                                                    // Only pneumatic connectors are handled here. A copy
                                                    // is looked up by its original's ID, because con_pos
                                                    // holds only IDs from before the split.
                                                    if (con.ConnectionType == FTObject.SymbolType.Pneumatic) {
                                                        long check_con_id = con.ID;
                                                        if (!con_pos.ContainsKey(check_con_id) && first_to_second_conns.ContainsKey(con)) { // connector moved into a new circuit
                                                            check_con_id = first_to_second_conns[con].ID;
                                                        }
                                                        if (con_pos.ContainsKey(check_con_id)) {
                                                            List<FTConnector> stackedConsList = con_stacking_list[con_pos[check_con_id]];
                                                            // A stacked point with exactly two connectors is one
                                                            // split connection. The opposite half is swapped for
                                                            // its copy when it has one.
                                                            if (stackedConsList.Count == 2) {
                                                                var opposite_conn = stackedConsList[0].ID == check_con_id ? stackedConsList[1] : stackedConsList[0];
                                                                if (second_to_first_conns.ContainsKey(opposite_conn)) {
                                                                    opposite_conn = second_to_first_conns[opposite_conn];
                                                                }
                                                                if (circuit_comps.ContainsKey(opposite_conn.component.ID)) {
                                                                    // If both halves ended up in the same circuit, they
                                                                    // are reconnected directly. This is done only when
                                                                    // their centers are more than 1 apart.
                                                                    if (FTCompare.Distance(con.Center, opposite_conn.Center) > 1) {
                                                                        var offsetPS = new PointD[] { default(PointD), opposite_conn.Center - con.Center };
                                                                        con.Connect(opposite_conn, offsetPS, true, false);
                                                                    }
                                                                }
                                                                else if (!vertical_align) {
                                                                    string label_str;
                                                                    if (stack_labels.ContainsKey(con_pos[check_con_id])) {
                                                                        label_str = stack_labels[con_pos[check_con_id]];
                                                                    }
                                                                    else {
                                                                        label_str = Guid.NewGuid().ToString();
                                                                        stack_labels.Add(con_pos[check_con_id], label_str);
                                                                    }
                                                                    bool x_set;
                                                                    var comp_multi_stub = DistributePagesHelpers.AddInterruptionPoint(distributed_circuit, con, label_str, false, _f1aca_._fdd4_, out x_set);
                                                                    if (comp_multi_stub != null) {
                                                                        // inserted keeps the topmost transition for each
                                                                        // side, the one with the smallest origin Y. Slot 0
                                                                        // is used when AddInterruptionPoint reports x_set,
                                                                        // and slot 1 otherwise.
                                                                        if (x_set) {
                                                                            if (inserted[0] == null || inserted[0].GraphProps.origin.Y > comp_multi_stub.GraphProps.origin.Y)
                                                                                inserted[0] = comp_multi_stub;
                                                                        }
                                                                        else {
                                                                            if (inserted[1] == null || inserted[1].GraphProps.origin.Y > comp_multi_stub.GraphProps.origin.Y)
                                                                                inserted[1] = comp_multi_stub;
                                                                        }
                                                                    }
                                                                }
                                                                else {
                                                                    // Connectors are grouped by the integer X taken from
                                                                    // _f3327_ on their center. Each group becomes one
                                                                    // column of stacked transitions.
                                                                    int center_round = con.Center._f3327_().X;
                                                                    if (!dict_StackedP.ContainsKey(center_round)) {
                                                                        dict_StackedP[center_round] = new List<FTConnector>();
                                                                    }
                                                                    dict_StackedP[center_round].Add(con);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (vertical_align) {
                                                foreach (var point in dict_StackedP.Keys) {
                                                    double minY = double.MaxValue;
                                                    double maxY = double.MinValue;
                                                    bool has_left_stand = false;
                                                    bool has_right_stand = false;
                                                    FTConnector minYConn = null;
                                                    foreach (var conn in dict_StackedP[point]) {
                                                        if (conn.Center.Y < minY) {
                                                            minY = conn.Center.Y;
                                                            minYConn = conn;
                                                        }
                                                        if (conn.Center.Y > maxY) {
                                                            maxY = conn.Center.Y;
                                                        }
                                                        if (conn._f3abc_() == FTConnector.Pos.Left) {
                                                            has_left_stand = true;
                                                        }
                                                        if (conn._f3abc_() == FTConnector.Pos.Right) {
                                                            has_right_stand = true;
                                                        }
                                                    }
                                                    // A column gets a transition only if at least one of
                                                    // its connectors reports Left or Right from _f3abc_.
                                                    // When both are reported, the left-hand layout wins
                                                    // for the bar offset and the transition style.
                                                    if (has_right_stand | has_left_stand) {
                                                        FTComponent comp_cable = null;
                                                        FTComponent comp_ms_cusp = null;
                                                        FTConnector conn_reference = minYConn;
                                                        double connect_y = conn_reference.Center.Y;
                                                        // With more than one connector in the column, a bar
                                                        // component with a vertical line is built. It spans
                                                        // from minY to maxY plus _fe55_, starts 6 above
                                                        // minY, and sits 12 left or right of the column. For
                                                        // example, a column at 500 on the left side puts the
                                                        // bar's origin X at 488 minus half of _fe55_.
                                                        if (dict_StackedP[point].Count > 1) {
                                                            double bar_width = _fe55_;
                                                            double bar_height = maxY - minY + _fe55_;

                                                            comp_cable = new FTComponent(FTObject.ObjectType.Component);
                                                            var grp = comp_cable.GraphProps._f3646_("default");
                                                            var gfxData = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
                                                            gfxData.AddLine(0, -bar_height / 2, 0, bar_height / 2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                            grp._f37e4_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gfxData });

                                                            double YTop = minY - 6;
                                                            double XOff = (has_left_stand ? -12 : 12);
                                                            comp_cable.GraphProps.origin = new PointD(point + XOff - bar_width / 2, YTop);
                                                            comp_cable.GraphProps.extent = new SizeD(bar_width, bar_height);
                                                            comp_cable._f127b_ = false;
                                                            distributed_circuit.Components.Add(comp_cable);
                                                            if (group_parent != null) {
                                                                group_parent.group_members.Add(comp_cable);
                                                                comp_cable.GroupParent = group_parent;
                                                            }

                                                            foreach (var conn in dict_StackedP[point]) {
                                                                FTConnector newNormalConn = new FTConnector(conn.ConnectionType);
                                                                // Each stacked connector gets a connector on the bar
                                                                // at its own Y, measured from the bar's vertical
                                                                // middle, and is connected to it. The bar's extra
                                                                // reference connector is placed 12 to the left, or
                                                                // _fe55_ to the right, with a short stub line drawn
                                                                // to it.
                                                                newNormalConn.GraphProps._f3a8a_ = new PointD(0, conn.Center.Y - YTop - bar_height / 2);
                                                                newNormalConn.GraphProps.extent = new SizeD(10, 10);
                                                                comp_cable.AddConnector(grp, newNormalConn);
                                                                conn.Connect(newNormalConn, new PointD[] { default(PointD), newNormalConn.Center - conn.Center }, true, false);
                                                            }

                                                            conn_reference = new FTConnector(minYConn.ConnectionType);
                                                            conn_reference.GraphProps.extent = new SizeD(10, 10);
                                                            comp_cable.AddConnector(grp, conn_reference);
                                                            if (has_left_stand) {
                                                                conn_reference.GraphProps._f3a8a_ = new PointD(-12, 0);
                                                                gfxData.AddLine(-12, 0, 0, 0, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                            }
                                                            else {
                                                                conn_reference.GraphProps._f3a8a_ = new PointD(_fe55_, 0);
                                                                gfxData.AddLine(_fe55_, 0, 0, 0, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                            }
                                                            grp._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gfxData });
                                                            // With a bar, the transition lines up with the bar's
                                                            // center. Without one, it lines up with the single
                                                            // connector's Y.
                                                            connect_y = comp_cable.GraphProps.center.Y;
                                                        }
                                                        // The transition component is placed 36 to the left
                                                        // or right of the topmost connector and takes that
                                                        // connector's layer. Its first marked connector is
                                                        // joined to the reference connector.
                                                        if (has_left_stand) {
                                                            comp_ms_cusp = distributed_circuit.CreateTriConComp(minYConn.ConnectionType, new PointD(minYConn.Center.X - 36, connect_y), FTComponent.ComponentGraphics.TriConStyle.INTL, true, distributed_circuit.FindComponent(_f1aca_._fdd4_));
                                                        }
                                                        else {
                                                            comp_ms_cusp = distributed_circuit.CreateTriConComp(minYConn.ConnectionType, new PointD(minYConn.Center.X + 36, connect_y), FTComponent.ComponentGraphics.TriConStyle.INTR, true, distributed_circuit.FindComponent(_f1aca_._fdd4_));
                                                        }
                                                        if (comp_ms_cusp != null) {
                                                            comp_ms_cusp._f35c2_ = true;
                                                            comp_ms_cusp.GraphProps.layer = minYConn.component.GraphProps.layer;
                                                            FTConnector cusp_conn = comp_ms_cusp.GetFirstMarkedConnector();
                                                            cusp_conn.Connect(conn_reference, new PointD[] { default(PointD), cusp_conn.Center - conn_reference.Center }, true, false);
                                                            long ref_con_id = minYConn.ID;
                                                            // The label lookup uses the original connector ID,
                                                            // so a transition on a new page shares the stacked
                                                            // point's label with its counterpart.
                                                            if (!con_pos.ContainsKey(ref_con_id) && first_to_second_conns.ContainsKey(minYConn)) {
                                                                ref_con_id = first_to_second_conns[minYConn].ID;
                                                            }
                                                            string cusp_label;
                                                            if (stack_labels.ContainsKey(con_pos[ref_con_id])) {
                                                                cusp_label = stack_labels[con_pos[ref_con_id]];
                                                            }
                                                            else {
                                                                cusp_label = Guid.NewGuid().ToString();
                                                                stack_labels.Add(con_pos[ref_con_id], cusp_label);
                                                            }
                                                            comp_ms_cusp.SetAttribute(FTConst.PotentialTarget, "<?>", cusp_label);
                                                            if (has_left_stand) {
                                                                if (inserted[0] == null || inserted[0].GraphProps.origin.Y > comp_ms_cusp.GraphProps.origin.Y)
                                                                    inserted[0] = comp_ms_cusp;
                                                            }
                                                            else {
                                                                if (inserted[1] == null || inserted[1].GraphProps.origin.Y > comp_ms_cusp.GraphProps.origin.Y)
                                                                    inserted[1] = comp_ms_cusp;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // add a reference text to the topmost transition of each side
                                            for (int i = 0; i <= 1; i++) {
                                                var targetComp = inserted[i];
                                                if (targetComp != null) {
                                                    // Slot 0 gets right-aligned text and slot 1
                                                    // left-aligned text. Each text shows the
                                                    // transition's designation plus DotPotentialTarget
                                                    // and is linked back through _f34ed_.
                                                    bool right = (i == 0);
                                                    long selConnID = targetComp._f351b_(FTConst.PotentialTarget);
                                                    var textComp = new FTComponent(FTObject.ObjectType.Text, targetComp._f397e_, false);
                                                    var halign = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                                    var valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                                    if (right) {
                                                        halign = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                                    }
                                                    textComp.GraphProps.origin = targetComp._f353c_(0.0, -1, 0, -10, 0, -1);
                                                    textComp.GraphProps.extent.Width = 10;
                                                    textComp.GraphProps.extent.Height = 10;
                                                    textComp.GraphProps.layer = targetComp.GraphProps.layer;
                                                    textComp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { targetComp.designation + FTConst.DotPotentialTarget }, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e19b_, 0, Color.Black, halign, valign, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                                    textComp.GraphProps.text_box.LinkIds = new long[] { selConnID };
                                                    distributed_circuit.Components.Add(textComp);
                                                    targetComp._f34ed_(FTConst.PotentialTarget, textComp);
                                                }
                                            }

                                            // Group links are repaired and the layer list
                                            // refreshed only for circuits that have a group
                                            // parent.
                                            if (group_parent != null) {
                                                FTCircuit.RepairGroupLinks(distributed_circuit.Components);
                                                group_parent.RefreshLayerList();
                                            }
                                        }
                                    }

                                    // Components still in the original whose top component waits
                                    // in CompCorresponding are moved when none of the IDs they
                                    // correspond to is still in the original. They go to the
                                    // circuit that holds the copy of one of those components. The
                                    // removal from the original is deferred until after the loop,
                                    // because the loop runs over that component list.
                                    try {
                                        List<FTComponent> multiCableLinkedList = new List<FTComponent>();
                                        foreach (var comp in ori_circ.Components) {
                                            var comp_parent = comp._f399d_();
                                            if (CompCorresponding.ContainsKey(comp_parent.ID)) {
                                                HashSet<long> corresponding_IDs = CompCorresponding[comp_parent.ID];
                                                bool found = false;
                                                foreach (long corresponding_ID in corresponding_IDs) {
                                                    if (ori_circ.FindComponent(corresponding_ID) != null) {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                                if (!found) {
                                                    // move the dependent components into the page that holds their counterpart
                                                    foreach (FTCircuit distCircuit in ManipCircuits) {
                                                        foreach (long corresponding_ID in corresponding_IDs) {
                                                            if (out_ClMove_Components_orgs.ContainsKey(corresponding_ID) && distCircuit.FindComponent(out_ClMove_Components_orgs[corresponding_ID].ID) != null) {
                                                                List<FTComponent> appendedComps = comp_parent._f3a69_();
                                                                comp_dependents[comp_parent.ID] = appendedComps;
                                                                distCircuit.Components.AddRange(appendedComps);
                                                                multiCableLinkedList.AddRange(appendedComps);
                                                                foreach (var tCp in appendedComps) {
                                                                    CompCorresponding.Remove(tCp.ID);
                                                                }
                                                                found = true;
                                                                break;
                                                            }
                                                        }
                                                        if (found) {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        foreach (var multiCableComp in multiCableLinkedList) {
                                            ori_circ.Components.Remove(multiCableComp);
                                        }
                                    }
                                    catch {

                                    }

                                    // Each connector, or the original behind a copy, that was cut
                                    // is relinked to its former partner. This happens only when
                                    // the partner, or the partner's copy, is in the same circuit.
                                    // The line is taken from the connector's own entry first, then
                                    // from the partner's entry.
                                    try {
                                        List<FTLine> inValidLines = new List<FTLine>();
                                        // reconnect the lines between the connectors on both sides of a page transition
                                        foreach (FTCircuit distCircuit in ManipCircuits) {
                                            foreach (var comp in new List<FTComponent>(distCircuit.Components)) {
                                                foreach (var conn in comp.GetAllConnectors()) {
                                                    long local_conn_ID = conn.ID;
                                                    if (!con_pos.ContainsKey(local_conn_ID) && first_to_second_conns.ContainsKey(conn)) { // connector moved into a new circuit
                                                        local_conn_ID = first_to_second_conns[conn].ID;
                                                    }
                                                    if (Lines_Asscociated.ContainsKey(local_conn_ID)) {
                                                        var assoc_conn = Lines_Asscociated[local_conn_ID];
                                                        FTConnector usedConn = null;
                                                        FTLine usedLine = null;
                                                        List<FTComponent> comps_line = null;
                                                        if (Dict_Connectors.ContainsKey(local_conn_ID)) {
                                                            usedConn = conn;
                                                            usedLine = Dict_Connectors[local_conn_ID];
                                                            if (comp_lines.ContainsKey(local_conn_ID)) {
                                                                comps_line = comp_lines[local_conn_ID]; // associated components of wire component
                                                            }
                                                        }
                                                        else if (Dict_Connectors.ContainsKey(assoc_conn.ID)) {
                                                            usedConn = assoc_conn;
                                                            usedLine = Dict_Connectors[assoc_conn.ID];
                                                            if (comp_lines.ContainsKey(assoc_conn.ID)) {
                                                                comps_line = comp_lines[assoc_conn.ID];
                                                            }
                                                        }
                                                        if (usedLine != null) {
                                                            if (!distCircuit.Components.Contains(assoc_conn.component) && second_to_first_conns.ContainsKey(assoc_conn))
                                                                assoc_conn = second_to_first_conns[assoc_conn];
                                                            if (assoc_conn != null && distCircuit.Components.Contains(assoc_conn.component)) {
                                                                usedConn.line = usedLine;
                                                                usedLine.connector = usedConn;
                                                                conn.connection = assoc_conn;
                                                                assoc_conn.connection = conn;
                                                                inValidLines.Add(usedLine);
                                                                // The shift is read from the component's current
                                                                // origin minus the value in _f3603_. Line components
                                                                // are moved by this shift, attached to the line, and
                                                                // freed from their group. The partner's top
                                                                // component keeps the smallest shift in
                                                                // Post_Proc_cmp.
                                                                double distance = comp.GraphProps.origin.X - comp.GraphProps._f3603_.X;
                                                                var parent_comp = assoc_conn.component._f399d_();
                                                                if (!Post_Proc_cmp.ContainsKey(parent_comp) || Post_Proc_cmp[parent_comp] > distance)
                                                                    Post_Proc_cmp[parent_comp] = distance;
                                                                if (comps_line != null) {
                                                                    distCircuit.Components.AddRange(comps_line);
                                                                    foreach (var comp_line in comps_line) {
                                                                        comp_line.GroupParent = null;
                                                                        comp_line.UpdatePosition(distance, 0);
                                                                        comp_line.attached_object = usedLine;
                                                                        if (ProcessedLines.Contains(comp_line.ID)) {
                                                                            usedLine._f34ef_ = comp_line;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Dependents recorded for a component are shifted by its
                                        // smallest recorded distance, unless FTCompare._f4083_
                                        // holds for that distance. The relinked lines are then
                                        // adjusted.
                                        foreach (var comp in Post_Proc_cmp.Keys) {
                                            if (comp_dependents.ContainsKey(comp.ID) && !FTCompare._f4083_(Post_Proc_cmp[comp])) {
                                                foreach (var wire_line_comp in comp_dependents[comp.ID]) {
                                                    wire_line_comp.GraphProps.origin.Offset(Post_Proc_cmp[comp], 0);
                                                }
                                            }
                                        }
                                        foreach (var compLine in inValidLines) {
                                            DistributePagesHelpers.AdjustLine(compLine);
                                        }
                                        // Connectors still unattached after relinking get an
                                        // interruption point when a wire or plug reference was
                                        // recorded for them. The wire reference is tried before
                                        // the plug reference.
                                        foreach (var distCircuit in ManipCircuits) {
                                            foreach (var comp in new List<FTComponent>(distCircuit.Components)) {
                                                foreach (FTConnector conn in comp.GetAllConnectors()) {
                                                    long local_conn_ID = conn.ID;
                                                    if (!con_pos.ContainsKey(local_conn_ID) && first_to_second_conns.ContainsKey(conn)) { // connector moved into a new circuit
                                                        local_conn_ID = first_to_second_conns[conn].ID;
                                                    }
                                                    if (conn.is_unattached)
                                                    {
                                                        FTComponent comp_wire = null;
                                                        FTLine wire_line = null;
                                                        Dict_Connectors.TryGetValue(local_conn_ID, out wire_line);
                                                        string wire_label = null;
                                                        bool stub_right;
                                                        if (dict_wireRef.ContainsKey(local_conn_ID)) {
                                                            comp_wire = DistributePagesHelpers.AddInterruptionPoint(distCircuit, conn, wire_label = dict_wireRef[local_conn_ID], true, _f1aca_._fdd4_, out stub_right);
                                                        }
                                                        else if (dict_wirePlugRef.ContainsKey(local_conn_ID)) {
                                                            comp_wire = DistributePagesHelpers.AddInterruptionPoint(distCircuit, conn, wire_label = dict_wirePlugRef[local_conn_ID], true, _f1aca_._fdd4_, out stub_right);
                                                        }
                                                        if (comp_wire != null) {
                                                            // With a stored line, the stub's line is replaced by
                                                            // it and takes over the stub's points. The line's
                                                            // label component is rebuilt and given the old
                                                            // label's settings. The catch and the normal path
                                                            // both stop after the first line found on the stub.
                                                            if (wire_line != null) {
                                                                foreach (FTConnector line_conn in comp_wire.GetAllConnectors()) {
                                                                    if (line_conn.line != null) {
                                                                        wire_line.GraphProps.point = line_conn.line.GraphProps.point;
                                                                        wire_line.connector = line_conn;
                                                                        line_conn.line = wire_line;
                                                                        try {
                                                                            if (wire_line._f34ef_ != null) {
                                                                                var move_comp = wire_line._f34ef_;
                                                                                FTComponent label_comp = wire_line._f34f1_(distCircuit, move_comp.GraphProps.text_box._f2dd3_ != 0, prj, true);
                                                                                label_comp.GraphProps.text_box._f2dd3_ = move_comp.GraphProps.text_box._f2dd3_;
                                                                                label_comp.GraphProps.text_box.color = move_comp.GraphProps.text_box.color;
                                                                                label_comp.GraphProps.text_box._f2e82_ = move_comp.GraphProps.text_box._f2e82_;
                                                                            }
                                                                            break;
                                                                        }
                                                                        catch {
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (wire_label != null && dict_labels.ContainsKey(wire_label)) {
                                                                var compAdj = dict_labels[wire_label];
                                                                if (compAdj != null) {
                                                                    foreach (var line_conn in comp_wire.GetAllConnectors()) {
                                                                        if (line_conn.line != null) {
                                                                            var line = line_conn.line;
                                                                            line._f34d7_ = compAdj._f34d7_.Clone();
                                                                            line.designation = compAdj.designation;
                                                                            line.GraphProps.color = compAdj.GraphProps.color;
                                                                            line.GraphProps.thickness = compAdj.GraphProps.thickness;
                                                                            line.GraphProps.style = compAdj.GraphProps.style;
                                                                            try {
                                                                                if (compAdj._f34ef_ != null) {
                                                                                    var move_comp = compAdj._f34ef_;
                                                                                    FTComponent label_comp = line._f34f1_(distCircuit, move_comp.GraphProps.text_box._f2dd3_ != 0, prj, true);
                                                                                    label_comp.GraphProps.text_box._f2dd3_ = move_comp.GraphProps.text_box._f2dd3_;
                                                                                    label_comp.GraphProps.text_box.color = move_comp.GraphProps.text_box.color;
                                                                                    label_comp.GraphProps.text_box._f2e82_ = move_comp.GraphProps.text_box._f2e82_;
                                                                                }
                                                                                break;
                                                                            }
                                                                            catch {
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch {

                                    }

                                    // The link targets found at the start are pointed at the
                                    // copies that moved to new pages. Each owning circuit is
                                    // marked once through _f2fb2_(true). The first-cluster
                                    // components have no copies, so their targets stay as they
                                    // are.
                                    try {
                                        HashSet<FTCircuit> dirtied_circuits = new HashSet<FTCircuit>();
                                        // let link targets in other circuits refer to the moved copies
                                        foreach (FTComponent dest_circuit_comp_global in comp_link_targets.Values) {
                                            FTComponent c_ind_conn_dest_comp;
                                            if (dest_circuit_comp_global._f34d7_._f14d8_ > 0 && out_ClMove_Components_orgs.TryGetValue(dest_circuit_comp_global._f34d7_._f14d8_, out c_ind_conn_dest_comp)) {
                                                if (dest_circuit_comp_global._f34d7_._f14d8_ != c_ind_conn_dest_comp.ID) {
                                                    var org_circuit = link_target_circuit[dest_circuit_comp_global.ID];
                                                    if (!dirtied_circuits.Contains(org_circuit)) {
                                                        dirtied_circuits.Add(org_circuit);
                                                        org_circuit._f2fb2_(true);
                                                    }
                                                    dest_circuit_comp_global._f34d7_._f14d8_ = c_ind_conn_dest_comp.ID;
                                                }
                                                // The _f3a98_ values move from the original's
                                                // connectors to the copy's connectors matched by
                                                // _f2e1f_ ident and type. Each original connector
                                                // that hands over its value is cleared.
                                                var cluster_comp = orig_components[c_ind_conn_dest_comp.ID];
                                                if (cluster_comp != null) {
                                                    foreach (var d_conn in cluster_comp.GetAllConnectors()) {
                                                        if (d_conn._f3a98_ != null) {
                                                            var dest_circuit_conn = c_ind_conn_dest_comp.FindConnectorByIdent(d_conn._f2e1f_);
                                                            if (dest_circuit_conn != null && d_conn.ConnectionType == dest_circuit_conn.ConnectionType) {
                                                                dest_circuit_conn._f3a98_ = d_conn._f3a98_;
                                                                d_conn._f3a98_ = null;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Every circuit whose links changed gets an _f3009_ call
                                        // carrying the original circuit's ID.
                                        foreach (var dirty_circuit in dirtied_circuits) {
                                            dirty_circuit._f3009_("~ActionDistributeObjects", true, false, ori_circ_ID, false, false);
                                        }
                                    }
                                    catch {
                                        
                                    }

                                    // New circuits drop both temporary attributes, get their final
                                    // number from GetNextCircuitNumber, and are added under the
                                    // original's tree node.
                                    foreach (FTCircuit new_circuit in circuit_to_node.Keys) {
                                        new_circuit._f2db0_ = true;
                                        foreach (FTComponent new_circuit_comp in new_circuit.Components) {
                                            new_circuit_comp._f3516_("$tmp_ID$");
                                            new_circuit_comp._f3516_("$tmp_add_ID$");
                                            new_circuit_comp._f3994_ = true;
                                        }
                                        new_circuit._f2e30_ = prj.GetNextCircuitNumber(node, new_circuit._f2e30_);
                                        circuit_to_node[new_circuit].AddCircuitToTree(new_circuit);
                                    }
                                    // The temporary attributes are removed from the original as
                                    // well. They are not removed from circuits whose link targets
                                    // were re-pointed.
                                    foreach (FTComponent comp in ori_circ.Components) {
                                        // delete the temporary attributes
                                        comp._f3516_("$tmp_ID$");
                                        comp._f3516_("$tmp_add_ID$");
                                    }
                                    // A clone of each transported text is taken. Its Y origin is
                                    // written back to the text when the clone's _f2ff8_ and
                                    // _f2ff7_ values match the text's own.
                                    Dictionary<long, FTComponent> dict_tmpComponentClone = new Dictionary<long, FTComponent>();
                                    foreach (FTComponent comp in global_objects_to_transport) {
                                        dict_tmpComponentClone[comp.ID] = comp.Clone(false, false, false);
                                    }
                                    foreach (FTComponent global_comp in global_objects_to_transport) {
                                        try {
                                            if (dict_tmpComponentClone[global_comp.ID].GraphProps.text_box._f2ff8_ == global_comp.GraphProps.text_box._f2ff8_ && dict_tmpComponentClone[global_comp.ID].GraphProps.text_box._f2ff7_ == global_comp.GraphProps.text_box._f2ff7_)
                                                global_comp.GraphProps.origin.Y = dict_tmpComponentClone[global_comp.ID].GraphProps.origin.Y;
                                        }
                                        catch {
                                            
                                        }
                                    }
                                    // The original is marked changed and the project's automatic
                                    // data is refreshed. Then comes the final cancellation check
                                    // before the task completes.
                                    ori_circ.SetChangedFlag();
                                    UpdateAutomaticData(prj, null);
                                    token.ThrowIfCancellationRequested();
                                    return Task.CompletedTask;
                                };
                                // The three members stopped here are restarted in the finally
                                // block, so they restart even when the progress dialog throws or
                                // is cancelled.
                                _f8fc_.Stop();
                                _f1b67_.Stop();
                                _f1b68_.Stop();
                                try
                                {
                                    using (CancellableProgressDialog progressDialogForm = new CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), DistributeTaskAction))
                                    {
                                        progressDialogForm.OperationName = SharedResources.TransProg("~MenuItemDistributeToMultiplePages");
                                        progressDialogForm.InfoText = SharedResources.TransProg("~TitlePleaseWait");
                                        // A result other than OK calls _f3012_ on the original and
                                        // returns false. All changes the task already made stay in
                                        // place. An exception from the dialog is swallowed, and
                                        // the method goes on as if it had succeeded.
                                        if (progressDialogForm.ShowDialog(this) != DialogResult.OK)
                                        {
                                            ori_circ._f3012_();
                                            return false;
                                        }
                                    }
                                }
                                catch {
                                    
                                }
                                finally
                                {
                                    _f8fc_.Start();
                                    _f1b67_.Start();
                                    _f1b68_.Start();
								}
								// All views are redrawn after the task, whether it finished or its
								// exception was swallowed.
								_f1aca_.InvalidateAllViews(false);
							}
							else
							{
								ori_circ._f3012_();
								return false;
							}
							// Each of the two members is given the project through _f1d74_ only
							// when it is not null. _f1aeb_ is then called, and the split reports
							// success.
							if (_f1a93_ != null)
							{
								_f1a93_._f1d74_(prj);
							}
							if (_f1a94_ != null)
							{
								_f1a94_._f1d74_(prj);
							}
							_f1aeb_();
							return true;
						}
						catch
						{
							// An exception anywhere in the main block calls _f3012_ on the
							// original. Control then falls through to the final return false.
							ori_circ._f3012_();
						}
						finally
						{
							// This is the closing half of the _f2f44_ and _f2f46_ pair set up at
							// the start. It runs on every exit, the successful one included.
							if (!flag)
							{
								ori_circ._f2f46_();
							}
						}
					}
				}
			}
		}
		catch
		{
		}
		// This is reached when a lookup fails or the main block catches an exception. Every other
		// failure and the checkOnly answers return from inside the block.
		return false;
	}
}
}
