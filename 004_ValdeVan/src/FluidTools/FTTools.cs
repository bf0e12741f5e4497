/*
 * Splits one circuit drawing into several circuits by columns of components, and holds the helpers
 * that job needs. SplitObjects is the entry point. It picks the selected components that share one
 * global object, groups them into column clusters by their horizontal extents, and shows a preview
 * dialog. Its local UpdateCircuits then clones the circuit through SplitCircuit, keeps one cluster
 * per clone and shifts it left. Where a connection now spans two circuits, it reconnects the line
 * or inserts interruption points. A temporary "$tmp_ID$" attribute on each selected component
 * carries the original ID into the clones, and ParentInCluster and the clone maps read it before
 * it is removed at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Static-only helper class. ComVisible(true) exposes its public members to COM clients. It has
	/// no instance state apart from the shared random generator used for file names.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FTTools
	{
		/// <summary>
		/// One cluster set chosen in the preview dialog. Calc_move_comps_lst walks Clusters in list
		/// order and gives each inner list its own horizontal offset.
		/// </summary>
		public class _Clusters
		{
			public GalriVia.RectangleD Bounding;			/**!< Zusammengefasstes Rechteck der Cluster. */
			/// <summary>
			/// Each inner list is one column cluster. Its position in the outer list decides its
			/// offset: index k gets k times the cluster offset passed to Calc_move_comps_lst.
			/// </summary>
			public List<List<FTComponent>> Clusters = new List<List<FTComponent>>();
		}

		/// <summary>
		/// Shared generator with a fixed seed, so the random starting counters in
		/// MakeFilenameUnique repeat in the same order from run to run.
		/// </summary>
		private static System.Random rndEPlus = new System.Random(SharedResources._RANDOM_SEED);

		/// <summary>
		/// Builds prefix + counter + "." + extension, optionally inside dir, and raises the counter
		/// until the name is free. Free means it is not in reserved_file_names (compared
		/// case-insensitively) and, when dir is given, no such file exists. Example: prefix
		/// "plan_", ext "circ", reserved holding dir/PLAN_1.circ gives dir/plan_2.circ. The loop
		/// has no upper bound; it ends at the first free counter.
		/// </summary>
		public static string MakeFilenameUnique(
			string prefix,
			string ext,
			string dir,
			bool random_filename,
			List<string> reserved_file_names
		)
		{
			// The counter starts at 1 unless a random start is requested.
			int i = 1;
			if (random_filename)
			{
				// The upper bound of Next is exclusive, so the random start lies between 1 and
				// 9999998.
				i = rndEPlus.Next(1, 9999999);
			}
			string filename;
			while (true)
			{
				// TrimStart removes any leading dots, so "circ" and ".circ" both give exactly one
				// dot before the extension.
				filename = prefix + i.ToString() + "." + ext.TrimStart('.');
				// The reserved check runs on the combined path, so when dir is given the reserved
				// list must hold full paths to match.
				if (!String.IsNullOrEmpty(dir))
					filename = Path.Combine(dir, filename);
				// A null reserved list skips this check, and only the file-system test below can
				// force a new counter.
				if (reserved_file_names != null && reserved_file_names.Contains(filename, StringComparer.OrdinalIgnoreCase))
				{
					i++;
				}
				else
				{
					// The disk is only checked when a directory is given. Without one, a name is
					// accepted as soon as it is not reserved.
					if (!String.IsNullOrEmpty(dir) && File.Exists(filename))
						i++;
					else
						break;
				}
			}
			return filename;
		}


		/// <summary>
		/// Checks whether the component, its text parent or one of its group members
		/// belongs to the given cluster (looked up by the temporary ID attribute).
		/// </summary>
		public static bool ParentInCluster(
			FTComponent comp,
			Dictionary<Int64, FTComponent> cluster_comps
		)
		{
			// Any exception in the lookup makes the method return false rather than propagate.
			try
			{
				// For a text with a parent, the answer comes only from the parent: a component
				// parent directly, or the component owning a connector parent. The text's own
				// temporary ID is not consulted.
				if (comp.FTObjectType == FTObject.ObjectType.Text && comp.parent != null)
				{
					try
					{
						if (comp.parent is FTComponent && ParentInCluster((FTComponent)comp.parent, cluster_comps))
							return true;
						if (comp.parent is FTConnector && ParentInCluster(((FTConnector)comp.parent).component, cluster_comps))
							return true;
					}
					catch { }
				}
				else
				{
					// For groups, one member found in the cluster is enough. Members are checked
					// recursively before the group's own ID.
					if (comp.GroupMembers != null && comp.GroupMembers.Count > 0)
					{
						foreach (FTComponent subcomp in comp.GroupMembers)
						{
							if (ParentInCluster(subcomp, cluster_comps))
								return true;
						}
					}

					// SplitObjects writes the original component ID into this attribute before the
					// circuit is cloned, so a clone resolves to its original's key even though its
					// own ID differs.
					string s = comp.GetAttributeValue("$tmp_ID$");
					if (String.IsNullOrEmpty(s))
						return false;
					// A missing or non-numeric attribute means the component is treated as outside
					// the cluster.
					Int64 ll;
					if (Int64.TryParse(s, out ll) == false)
						return false;
					if (cluster_comps.ContainsKey(ll))
						return true;
				}
			}
			catch { }
			// no component parent in cluster
			return false;
		}


		/// <summary>
		/// Makes a line end at the connector its start connector is connected to. Nothing changes
		/// when the last point already coincides with that connector's center. For lines with more
		/// than two points whose last two segments form a right-angle bend, the last two points are
		/// moved so the bend stays orthogonal. Point coordinates are stored relative to the start
		/// connector's center. Example: conn1 at (100,50) and conn2 at (180,90) give a new end
		/// point of (80,40). Any failure is swallowed, and the inner try lets Update still run if
		/// the adjustment throws.
		/// </summary>
		public static void AdjustLine(FTLine line)
		{
			try
			{
				FTConnector conn1 = line.connector;
				FTConnector conn2 = conn1.connection;
				// PointAbs gives the absolute position of the last point, for comparison with the
				// absolute connector center.
				GalriVia.PointD P2 = line.PointAbs(line.no_of_points - 1);
				if (FTCompare.PointsIdentical(conn2.Center, P2))
				{
					return;
				}
				// the last two points are adjusted so that the line ends at the connected connector
				try
				{
					// Two-point lines have no bend to preserve and are only refreshed by Update.
					if (line.no_of_points > 2)
					{
						LineOrientation or1 = line.LineOrientation(line.no_of_points - 1);
						LineOrientation or2 = line.LineOrientation(line.no_of_points - 2);
						// Vertical last segment after a horizontal one: the bend point takes the
						// target X and keeps its Y, so the final segment stays vertical.
						if (or1.IsVertical && or2.IsHorizontal)
						{
							line.GraphProps.point[line.no_of_points - 2] = new GalriVia.PointD(
								conn2.Center.X - conn1.Center.X,
								line.GraphProps.point[line.no_of_points - 2].Y);
							line.GraphProps.point[line.no_of_points - 1] = new GalriVia.PointD(
								conn2.Center.X - conn1.Center.X,
								conn2.Center.Y - conn1.Center.Y);
						}
						// Horizontal last segment after a vertical one: the bend point keeps its X
						// and takes the target Y, so the final segment stays horizontal.
						if (or1.IsHorizontal && or2.IsVertical)
						{
							line.GraphProps.point[line.no_of_points - 2] = new GalriVia.PointD(
								line.GraphProps.point[line.no_of_points - 2].X,
								conn2.Center.Y - conn1.Center.Y);
							line.GraphProps.point[line.no_of_points - 1] = new GalriVia.PointD(
								conn2.Center.X - conn1.Center.X,
								conn2.Center.Y - conn1.Center.Y);
						}
					}
				}
				catch { }


				// Update runs whenever the bend test was reached, even if neither orientation case
				// matched.
				line.Update();
				return;
			}
			catch { }
		}


		/// <summary>
		/// Places an attribute text relative to the bounding box of the Component-type objects in
		/// the list. An ident code keeps its Y and is centred horizontally over the box. Other text
		/// is placed with its right edge 8 units left of the box and its bottom on the box top.
		/// Example: box left 20 and text width 30 give X = 20 - 30 - 8 = -18, which the clamp below
		/// raises to max(48, 20) = 48.
		/// </summary>
		public static void InsertAttributLink(FTComponent attrib_text, FTCircuit.Components_t<FTComponent> move_comps_lst, bool is_ident_code)
		{
			try
			{
				// GetClusterExtents ignores texts and lines, so only real components decide the
				// placement.
				RectangleD r = GetClusterExtents(move_comps_lst);

				// The text is set to the normal draw state before it is moved.
				attrib_text.GraphProps.state = FTComponent.ComponentGraphics.DRAW_STATE.Normal;
				// ident code is centered above the cluster, other text is placed left above it
				if (is_ident_code)
				{
					attrib_text.GraphProps.origin = new GalriVia.PointD(r.Center.X - attrib_text.GraphProps.extent.Width / 2.0, attrib_text.GraphProps.origin.Y);
				}
				else
				{
					attrib_text.GraphProps.origin = new GalriVia.PointD(r.Left - attrib_text.GraphProps.extent.Width - 8.0, r.Top - attrib_text.GraphProps.extent.Height);
				}
				// keep a minimum distance to the left border
				if (attrib_text.GraphProps.origin.X < 48.0)
				{
					// When the cluster itself starts right of 48, the text is moved to the
					// cluster's left edge instead of to 48.
					attrib_text.GraphProps.origin.X = Math.Max(48.0, r.Left);
				}
			}
			catch  { }
		}

		/// <summary>
		/// Adds a clone of an ident text to a cluster of a new circuit. The clone is renamed to "O"
		/// plus its ID, centred above the cluster, attached to the first cluster member with
		/// AddButton and added to the circuit. An empty list makes the index access throw after
		/// placement; the catch then leaves the clone out of the circuit.
		/// </summary>
		public static void CopyIdentTextToCluster(FTComponent text, FTCircuit circ, FTCircuit.Components_t<FTComponent> move_comps_lst)
		{
			try
			{
				FTComponent termin_designation_4clip = text.Clone(true, true, true);
				termin_designation_4clip.designation = "O" + termin_designation_4clip.ID; // avoid designation collision and mark as not required
				// Placement runs on the clone, so the source text keeps its position.
				InsertAttributLink(termin_designation_4clip, move_comps_lst, true);
				move_comps_lst[0].AddButton(termin_designation_4clip);
				circ.Components.Add(termin_designation_4clip);
			}
			catch { }
        }

        /// <summary>
        /// Same steps as CopyIdentTextToCluster, but the clone is placed left above the cluster
        /// because it is passed as non-ident text.
        /// </summary>
        public static void CopyDesignationTextToCluster(FTComponent designation_text, FTCircuit circ, FTCircuit.Components_t<FTComponent> move_comps_lst)
        {
            try
            {
                FTComponent TF_designation_4clip = designation_text.Clone(true, true, true);
                TF_designation_4clip.designation = "O" + TF_designation_4clip.ID; // avoid designation collision and mark as not required
                InsertAttributLink(TF_designation_4clip, move_comps_lst, false);
                move_comps_lst[0].AddButton(TF_designation_4clip);
                circ.Components.Add(TF_designation_4clip);
            }
            catch { }
        }


        /// <summary>
        /// Creates an interruption-point symbol next to a connector and ties it to a guid. The side
        /// comes from the connector's position in its component; for Symbol components, the
        /// rotation codes tested below replace it. Left and right are always handled, top and
        /// bottom only when also_vertical is set. The symbol is placed 24 units from the connector,
        /// connected to it by a short line, given the guid in its INT_POINT_ID attribute, and
        /// labelled by a linked text. Returns null when no side applies or something fails. is_left
        /// becomes true only for the left side, set before the symbol is created.
        /// </summary>
        public static FTComponent AddInterruptionPoint(FTCircuit circ, FTConnector con, string guid, bool also_vertical, Int64 project_id, out bool is_left)
		{
			FTComponent ip_comp = null;
			is_left = false;
			try
			{
				// This is the position used for connectors whose component is not a Symbol, or
				// whose rotation matches none of the codes below.
				FTConnector.Pos p = con.ConnectorPosInComp();
				if (con.component.FTObjectType == FTObject.ObjectType.Symbol)
				{
					int rot = con.component.getRotation();
					if (rot == 4)
					{
						p = FTConnector.Pos.Left;
					}
					if (rot == 6)
					{
						p = FTConnector.Pos.Right;
					}
					if (rot == 8)
					{
						p = FTConnector.Pos.Top;
					}
					if (rot == 2)
					{
						p = FTConnector.Pos.Bottom;
					}
				}
				if (p == FTConnector.Pos.Left)
				{
					is_left = true;
					// The project component lookup gives addComp its context. Callers here pass
					// -1.
					ip_comp = circ.addComp(con.Medium, new PointD(con.Center.X - 24.0, con.Center.Y), FTComponent.ComponentGraphics.TriConStyle.INTL, true, circ.FindComponent(project_id));
				}
				else if (p == FTConnector.Pos.Right)
				{
					ip_comp = circ.addComp(con.Medium, new PointD(con.Center.X + 24.0, con.Center.Y), FTComponent.ComponentGraphics.TriConStyle.INTR, true, circ.FindComponent(project_id));
				}
				else if (also_vertical && p == FTConnector.Pos.Bottom)
				{
					ip_comp = circ.addComp(con.Medium, new PointD(con.Center.X, con.Center.Y + 24.0), FTComponent.ComponentGraphics.TriConStyle.INTB, true, circ.FindComponent(project_id));
				}
				else if (also_vertical && p == FTConnector.Pos.Top)
				{
					ip_comp = circ.addComp(con.Medium, new PointD(con.Center.X, con.Center.Y - 24.0), FTComponent.ComponentGraphics.TriConStyle.INTT, true, circ.FindComponent(project_id));
				}
				// With no qualifying side, ip_comp stays null and none of the linking below runs.
				if (ip_comp != null)
				{
					// The symbol takes the layer of the connector's component, so it moves with
					// that layer's objects when components are filtered by layer.
					ip_comp.is_int_point = true;
					ip_comp.GraphProps.layer = con.component.GraphProps.layer;
					FTConnector new_con = ip_comp.GetInterruptionPointConnector();
					// The connecting line gets a start point (0,0) and an end point equal to the
					// vector from con to the new connector.
					new_con.Connect(con, new PointD[2] { new PointD(0, 0), new_con.Center - con.Center }, true, false);
					// The same guid is written on both ends of a split connection, which is how
					// the two halves are matched.
					ip_comp.SetAttribute(FTConst.INT_POINT_ID, "<?>", guid);


                    // The attribute ID is read after SetAttribute so it refers to the attribute
                    // just written; the label's symIds point to it.
                    Int64 attrib_id = ip_comp.Attribute(FTConst.INT_POINT_ID);

					// guid now gets its own label
					FTComponent c4 = new FTComponent(FTObject.ObjectType.Text, ip_comp.symId, false);
					FTComponent.ComponentGraphics.DESIGPOS dp;
					FTComponent.ComponentGraphics.DESIGVPOS ds;
					// The label sits on the same side as the connection: east for right, north for
					// top, south for bottom, west otherwise. dp and ds receive the text alignment
					// for that side.
					if (p == FTConnector.Pos.Right)
					{
						c4.GraphProps.origin = ip_comp.GetPosRelativeToComp(GalriVia.DesignationPos.E, out dp, out ds);
					}
					else if (p == FTConnector.Pos.Top)
					{
						c4.GraphProps.origin = ip_comp.GetPosRelativeToComp(GalriVia.DesignationPos.N, out dp, out ds);
					}
					else if (p == FTConnector.Pos.Bottom)
					{
						c4.GraphProps.origin = ip_comp.GetPosRelativeToComp(GalriVia.DesignationPos.S, out dp, out ds);
					}
					else
					{
						c4.GraphProps.origin = ip_comp.GetPosRelativeToComp(GalriVia.DesignationPos.W, out dp, out ds);
					}
					// A fixed 10 by 10 extent is given to the new text.
					c4.GraphProps.extent.Width = 10.0;
					c4.GraphProps.extent.Height = 10.0;
					c4.GraphProps.layer = ip_comp.GraphProps.layer;
					// The text is the symbol's designation plus the attribute separator, and
					// symIds binds it to the attribute by ID.
					c4.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
						new string[] { ip_comp.designation + FTConst.ATTRIBUTE_SEPARATOR },
						FTComponent.ComponentGraphics.FTTextBox.XSrc.BOUNDARY,
						0,
						Color.Black,
						dp,
						ds,
						FTComponent.ComponentGraphics.FTTextBox.TextType.TYPE_STDTEXT
					);
					c4.GraphProps.text_box.symIds = new Int64[] { attrib_id };
					circ.Components.Add(c4);
					// Linking after the text is added registers it as the visible text of the
					// INT_POINT_ID attribute.
					ip_comp.LinkAttributeText(FTConst.INT_POINT_ID, c4);
				}
			}
			catch { }
			return ip_comp;
		}


        /// <summary>
        /// find cuboid for objects collection
        /// </summary>
        /// <param name="comps">objects collection</param>
        /// <returns></returns>
        public static RectangleD GetClusterExtents(FTCircuit.Components_t<FTComponent> comps)
		{
			// Only Component-type entries count; texts, lines and other objects in the collection
			// are skipped.
			try
			{
				// The extremes start at opposite ends of the double range. If no Component-type
				// entry exists, the rectangle is built from these start values unchanged.
				double min_x = Double.MaxValue;
				double max_x = Double.MinValue;
				double min_y = Double.MaxValue;
				double max_y = Double.MinValue;
				
				foreach (FTComponent comp in comps)
				{
					if (comp.FTObjectType == FTObject.ObjectType.Component)
					{
						RectangleD b = comp.GraphProps.GetDrawingExtent();
						if (b.Left < min_x)
							min_x = b.Left;
						if (b.Top < min_y)
							min_y = b.Top;
						if (b.Right > max_x)
							max_x = b.Right;
						if (b.Bottom > max_y)
							max_y = b.Bottom;
					}
				}
				// Width and height are the spans between the collected extremes.
				return new RectangleD(min_x, min_y, max_x - min_x, max_y - min_y);
			}
			catch { }
			// An exception yields an empty default rectangle.
			return new RectangleD();
		}


		/// <summary>
		/// Wraps the top-level parents of a cluster in a new group object so the cluster can be
		/// selected and moved as one. A group is made only when the members have more than one
		/// distinct top-level parent; otherwise null is returned. The group is added to the
		/// circuit, the circuit is stably sorted, and only then is UpdateGroup called.
		/// </summary>
		public static FTComponent GroupClipClusterObject(
			FTCircuit.Components_t<FTComponent> move_comps,
			FTCircuit circ,
			Int64 project_id)
		{
			try
			{
				HashSet<FTComponent> distinct_parents = new HashSet<FTComponent>();
				foreach (FTComponent subcomp in move_comps)
				{
					// Objects on layer 0 or below are left out of the group.
					if (subcomp.GraphProps.layer > 0)
					{
						// The HashSet collapses members that share a top-level parent into one
						// group entry.
						distinct_parents.Add(subcomp.GetTopLevelParent());
					}
				}
				if (distinct_parents.Count > 1)
				{
					FTComponent comp = new FTComponent(FTObject.ObjectType.Group, circ.FindComponent(project_id), true);
					comp.GroupMembers = new FTCircuit.Components_t<FTComponent>(distinct_parents);
					comp.MarkUnselect(FTComponent.ComponentGraphics.DRAW_STATE.Selected);
					circ.Components.Add(comp);
					// Sorting follows the Add so the new group takes its sorted place before
					// UpdateGroup runs.
					FTCircuit.StableSortComponents(circ.Components);
					comp.UpdateGroup();
					return comp;
				}
			}
			catch { }
			return null;
		}

		/// <summary>
		/// Dictionary overload used for the clusters left in the original circuit. It keeps every
		/// entry except attribute texts whose parent is a component and which belong to no group,
		/// then delegates to the list overload.
		/// </summary>
		public static FTComponent GroupClipClusterObject(
			Dictionary<Int64, FTComponent> move_comps_dic,
			FTCircuit circ,
			Int64 project_id)
		{
			try
			{
				FTCircuit.Components_t<FTComponent> lst = new FTCircuit.Components_t<FTComponent>();
				foreach (FTComponent subcomp in move_comps_dic.Values)
				{
					// The order of the tests matters: the parent null check and the connector test
					// run before text_box is read, so only texts with a component parent reach the
					// attribute test.
					if (subcomp.FTObjectType != FTObject.ObjectType.Text
						||
						subcomp.parent == null
						||
						(subcomp.parent is FTConnector)
						||
						(subcomp.GroupParent != null)
						||
						!subcomp.GraphProps.text_box.is_attribute
						)
					{
						lst.Add(subcomp);
					}
				}
				return GroupClipClusterObject(lst, circ, project_id);
			}
			catch { }
			return null;
		}


		/// <summary>
		/// Fills move_comps with every object that moves for the given cluster set, and comp_offset
		/// with each object's horizontal shift. Both maps are cleared first. For each cluster
		/// component, the component, every GroupParent above it and each of their direct children
		/// are recorded with the current cluster's offset. The offset grows by cl_offset per inner
		/// cluster: with cl_offset 300, the first cluster gets 0, the second 300 and the third 600.
		/// An object reached from two clusters keeps the later offset.
		/// </summary>
		public static void Calc_move_comps_lst(
			Dictionary<Int64, FTComponent> comp_IDs,
			_Clusters clusters,
			Dictionary<Int64, FTComponent> move_comps,
			Dictionary<Int64, double> comp_offset,
			double cl_offset
			)
		{
			try
			{

				move_comps.Clear();
				comp_offset.Clear();
				double cluster_offset = 0;
				// calculate moving stuff
				foreach (var cluster in clusters.Clusters)
				{
					foreach (FTComponent comp in cluster)
					{
						// The indexer throws for IDs missing from comp_IDs. The catch then ends
						// the whole run and leaves the maps partly filled.
						var move_comp = comp_IDs[comp.ID];
						if (move_comp != null)
						{
							// Walking up GroupParent moves enclosing groups with their member, so
							// a group is not left behind when one of its members moves.
							for (FTComponent look4parent = move_comp; look4parent != null; look4parent = look4parent.GroupParent)
							{
								move_comps[look4parent.ID] = look4parent;
								comp_offset[look4parent.ID] = cluster_offset;
								List<FTComponent> childs = look4parent.GetChildren(false);
								if (childs != null)
								{
									foreach (FTComponent child in childs)
									{
										move_comps[child.ID] = child;
										comp_offset[child.ID] = cluster_offset;
									}
								}
							}
						}
					}
					// The offset is raised after each inner cluster, so every member of one
					// cluster shares one value.
					cluster_offset += (cl_offset);

				}
			}
			catch { }
		}

		/// <summary>
		/// Records one connection that will be cut by the split, and marks it for interruption. It
		/// stores the partner connector, the line and its child display objects under the ID of
		/// whichever connector owns the line, and marks the line's text. It creates a fresh guid
		/// and stores it under both connector IDs and with the line. Neither con nor its partner
		/// owning a line makes found_con.line null and the call throws to the caller; callers only
		/// pass pairs where one side has a line.
		/// </summary>
		public static void HandleInterruptionOfConnectedObjects(
            Dictionary<Int64, FTLine> connected_lines,
			Dictionary<Int64, List<FTComponent>> line_display_objects,			
			HashSet<Int64> is_line_id_display_object,
			Dictionary<Int64, FTConnector> connected_connectors,
            Dictionary<Int64, string> interruption_guids_to_external_connectors,
            Dictionary<Int64, string> interruption_guids_of_external_connectors,
            Dictionary<string, FTLine> guids_of_splitted_lines,
            FTConnector con,
            FTConnector c_con)
        {
            // Keyed by con's ID, so a later call for the same connector replaces the partner.
            connected_connectors[con.ID] = c_con;
			FTConnector found_con;
			if (con.line != null)
			{
				found_con = con;
			}
			else
			{
				// The partner is taken as the line owner when con itself has no line.
				found_con = con.connection;
            }
			connected_lines[found_con.ID] = found_con.line;
			// Children of the line are remembered so they can be re-added and shifted when the
			// line is restored in another circuit.
			line_display_objects[found_con.ID] = found_con.line.GetChildren();
			if (found_con.line.text != null)
			{
				is_line_id_display_object.Add(found_con.line.text.ID);
			}
			// CreateInterruptionPoint marks con; later, connectors with Interruption set receive
			// interruption-point symbols.
			con.CreateInterruptionPoint();
            Guid guid = Guid.NewGuid();
            string strUUID = guid.ToString();
			// One guid serves both ends: "of external" is keyed by the partner, "to external" by
			// con, and guids_of_splitted_lines lets the line's properties be copied onto new
			// lines.
			interruption_guids_of_external_connectors[c_con.ID] = strUUID;
            interruption_guids_to_external_connectors[con.ID] = strUUID;
            guids_of_splitted_lines[strUUID] = connected_lines[found_con.ID];
        }


		/// <summary>
		/// Returns count independent copies of circ, made by writing it once to a temporary XML
		/// file and reading that file back count times. With duplicate_global_objects, objects that
		/// circ references in the source project's global circuit are cloned into dest_prj's global
		/// circuit first, and the copies are rewired to those clones. Each copy gets fresh
		/// interruption-point guids, and new terminal strip and cable bundle names that avoid names
		/// already used in dest_prj. circ's file name, IDs, description and changed flag are
		/// restored after writing. Returns null if anything outside the inner catches fails; the
		/// temporary file is deleted in every case.
		/// </summary>
		public static FTCircuit[] SplitCircuit(FTCircuit circ, FTProject src_prj, FTProject dest_prj, int count,
			bool duplicate_global_objects = false, Dictionary<string, Int64> global_refs = null,
			Dictionary<Int64, Int64> new_glob_syms_or_attribs = null,
			HashSet<FTComponent> glob_comps = null,
			Dictionary<string, string> guid_mapping = null,
			GalriVia.ProgressIndicator.SetProgressBarValueDelegate set_progress_val = null
		)
		{
			string tmp_file = "";
			try
			{
				// Maps the designation of a source global object to its clone, so terminals and
				// cables can be bound to the clone instead of the source object.
				Dictionary<string, FTComponent> glob_comps_clone = new Dictionary<string, FTComponent>();
				if (duplicate_global_objects)
				{
					try
					{
						// Missing dictionaries are replaced locally. Caller-supplied ones are
						// filled in place, so several calls can share the clones already made.
						if (global_refs == null)
						{
							global_refs = new Dictionary<string, Int64>();
						}
						if (new_glob_syms_or_attribs == null)
						{
                            new_glob_syms_or_attribs = new Dictionary<Int64, Int64>();
						}
						if (glob_comps == null)
						{
							glob_comps = new HashSet<FTComponent>();
						}
						foreach (FTComponent comp in circ.Components)
						{
							// Four reference kinds are collected: structural function by IDEnt,
							// structural attribute by StructId, cable by name, and terminal by
							// strip name. Each one is kept only when its target lies in a global
							// circuit of the source project. global_refs maps the global key or
							// name to the source object's ID.
							if (comp.strukt_function)
							{
								FTCircuit src_circ;
								FTComponent src_comp = src_prj.FindComponent(comp.structfunc.IDEnt, out src_circ);
								if (src_comp != null && src_circ != null)
								{
									if (src_circ.is_global_circuit && !String.IsNullOrEmpty(comp.structfunc.IDGlob))
									{
										global_refs[comp.structfunc.IDGlob] = src_comp.ID;
                                        glob_comps.Add(src_comp);
                                    }
								}
							}
							else if (comp.strukt_attrib)
							{
								FTCircuit src_circ;
								FTComponent src_component = src_prj.FindComponent(comp.StructId, out src_circ);
								if (src_component != null && src_circ != null)
								{
									if (src_circ.is_global_circuit && !String.IsNullOrEmpty(comp.IDGlob))
									{
										global_refs[comp.IDGlob] = src_component.ID;
                                        glob_comps.Add(src_component);
                                    }
								}
							}
							else if (comp.FTObjectType == FTObject.ObjectType.Cable)
							{
								if (comp.Cable != null && !String.IsNullOrEmpty(comp.Cable.Name))
								{
									FTCircuit src_circ;
									FTComponent src_comp = src_prj.FindCable(comp.Cable.Name, out src_circ);
									if (src_comp != null && src_circ != null)
									{
										if (src_circ.is_global_circuit)
										{
											global_refs[comp.Cable.Name] = src_comp.ID;
                                            glob_comps.Add(src_comp);
                                        }
									}
								}
							}
							else if (comp.FTObjectType == FTObject.ObjectType.Terminal && comp.terminal != null)
							{
								if (!String.IsNullOrEmpty(comp.terminal.strip_name))
								{
									FTCircuit src_circ;
									FTComponent src_comp = src_prj.FindTerminalStrip(comp.terminal.strip_name, out src_circ);
									if (src_comp != null && src_circ != null)
									{
										if (src_circ.is_global_circuit)
										{
											global_refs[comp.terminal.strip_name] = src_comp.ID;
                                            glob_comps.Add(src_comp);
                                        }
									}
								}
							}
							// check for global attributes
							if (comp.is_attribute && comp.GraphProps.text_box.symIds != null && comp.GraphProps.text_box.symIds.Length > 0)
							{
								FTCircuit src_circ;
								FTComponent src_comp = src_prj.FindComponent(comp.GraphProps.text_box.symIds[0], out src_circ);
								if (src_comp != null && src_circ != null && src_circ.is_global_circuit && !String.IsNullOrEmpty(comp.GraphProps.text_box.fixed_txt[0]))
								{
									global_refs[comp.GraphProps.text_box.fixed_txt[0]] = src_comp.ID;
                                    glob_comps.Add(src_comp);
								}
								else
								{
									FTObject o;
									FTComponent.ComponentAttribute u1 = src_prj.GetAttributeAndAttributeCircuit(comp.GraphProps.text_box.symIds[0], out o, out src_circ);
									if (u1 != null && o is FTComponent && src_circ != null)
									{
										if (src_circ.is_global_circuit)
										{
											glob_comps.Add((FTComponent)o);
											global_refs[comp.GraphProps.text_box.fixed_txt[0]] = u1.ID;
                                        }
                                    }
								}
							}
						}
						if (glob_comps.Count > 0)
						{
							// Passing true to GetGlobalCircuit creates the destination global
							// circuit if needed, so the clones below have a home.
							FTCircuit global_circ = dest_prj.GetGlobalCircuit(true);
							Dictionary<string, FTComponent> existing_comps_lookup = new Dictionary<string, FTComponent>();
							foreach (FTComponent lookup_comp in global_circ.Components)
							{
								existing_comps_lookup[lookup_comp.designation] = lookup_comp;
							}
							{
								// step one: collect new syms and attribs
								FTCircuit.Components_t<FTComponent> new_glob = new FTCircuit.Components_t<FTComponent>();
								foreach (FTComponent comp in glob_comps)
								{
									// Objects already cloned in an earlier call sharing this map
									// are skipped, so repeated calls do not duplicate global
									// objects.
									if (!new_glob_syms_or_attribs.ContainsKey(comp.ID))
									{
										FTComponent new_sym = null;
										new_sym = comp.Clone(true, true, true);
										glob_comps_clone[comp.designation] = new_sym;
										new_glob.Add(new_sym);
										// reset term/cblBdl ID (they are stored as attributes and have to be updated afterwards)
										if (new_sym.TerminalStrip != null)
										{
											foreach (FTComponent.TerminalStripInfo.TerminalEnt term in new_sym.TerminalStrip.terminals)
											{
												term.comp_id = -1;
												term.comp = null;
												term.designation_locked = true;
											}
										}
										if (new_sym.cable_bundle != null)
										{
											new_sym.cable_bundle.cables.Clear();
										}
										// Maps the old object ID to the clone's ID, and each
										// attribute ID to its linked attribute's ID, or to its own
										// ID when none is linked. The rewiring step further down
										// reads these maps.
										new_glob_syms_or_attribs[comp.ID] = new_sym.ID;
										foreach (FTComponent.ComponentAttribute att in comp.Attributes)
										{
											new_glob_syms_or_attribs[att.ID] = att.attribute != null ? att.attribute.ID : att.ID;
										}
									}
								}
								// step two: place these newly collected syms into
								// the global circuit
								if (new_glob.Count > 0)
								{
									// Both calls receive the same list of new objects: first
									// Components_AddList with its options, then a direct AddRange
									// into the component list.
									global_circ.Components_AddList(new_glob, false, true, true, true, true, dest_prj, false, false);
									global_circ.Components.AddRange(new_glob);
								}
							}
						}
					}
					catch { }
				}

				// A caller-supplied guid map carries over between calls, so the same old guid gets
				// the same new guid in every copy and every call.
				if (guid_mapping == null)
				{
					guid_mapping = new Dictionary<string, string>();
				}

				XMLInOut xml_writer = new XMLInOut(null);
				// These values are saved because the write below runs with a temporary
				// description; the saved values are written back after the write.
				string save_file_name = circ.file_name;
				long save_project_id = circ.project_unique_id;
				long save_parent_id = circ.parent_circut_id;
				string save_file_comment = circ.description;
				string curr_circ_description = circ.description;
                if (dest_prj != null)
				{
					try
					{
						// Tries the description, then description_1, description_2 and so on,
						// until no circuit in dest_prj has it. Example: with "Main" and "Main_1"
						// taken, "Main_2" is used. Circuits with no clash keep their description.
						int ss = 1;
						while (true)
						{
							bool fnd = true;
							foreach (FTCircuit dest_circ in dest_prj.circuits)
							{
								if (dest_circ.description == curr_circ_description)
								{
									fnd = false;
									break;
								}
							}
							if (fnd)
							{
								circ.description = curr_circ_description;
								break;
							}
							else
							{
								curr_circ_description = circ.description + "_" + ss;
								ss++;
							}
						}
					}
					catch { }
				}

                tmp_file = SharedResources.GetTempFileName();
				bool save_graph_changed_flag = circ.graph_changed;
                // The single written file is the template for every copy, so all copies start
                // identical.
                xml_writer.write_circ(tmp_file, circ, src_prj == null ? null : src_prj.file_name, false, false);

                // The saved values are put back after the write, so circ ends up with its own file
                // name, project and parent IDs, description and changed flag.
                circ.graph_changed = save_graph_changed_flag;
				circ.file_name = save_file_name;
				circ.project_unique_id = save_project_id;
				circ.parent_circut_id = save_parent_id;
				circ.description = save_file_comment;

				Dictionary<string, bool> dest_blocked_terminal_strip_names = null;
				Dictionary<string, bool> dest_blocked_cable_bundle_names = null;
                if (dest_prj != null)
				{
					// Names already used in the destination project; the renaming loops below add
					// suffixes until a name is not among them.
					dest_blocked_terminal_strip_names = dest_prj.GetTerminalStripDesignations();
					dest_blocked_cable_bundle_names = dest_prj.GetCableBundleDesignations();
				}

				// count 0 returns an empty array without reading the file.
				FTCircuit[] circs_return = new FTCircuit[count];
				for (int i = 0; i < circs_return.Length; i++)
				{
					// update the progress indicator window
					try
					{
						if (set_progress_val != null)
						{
							// Integer percent: count 4 reports 0, 25, 50 and 75. Callback errors
							// are ignored so the split continues.
							set_progress_val(i * 100 / count);
						}
					}
					catch { }
					// Each read produces a separate circuit object with its own components, read
					// against the destination project's file.
					FTCircuit new_ori_circ = xml_writer.read_circ(tmp_file, dest_prj == null ? null : dest_prj.file_name);
					circs_return[i] = new_ori_circ;
					new_ori_circ.graph_changed = true;

					// Text links are refreshed right after the read, before designations and guids
					// are changed below.
					FTCircuit.UpdateTextLinks(new_ori_circ, (FTProject)null, (FTKB)null);
					foreach (FTComponent comp in new_ori_circ.Components)
					{
						if (comp.FTObjectType != FTObject.ObjectType.Component)
						{
							// Non-Component objects with a fixed designation get "?" plus their
							// ID, and so does a manual free-text structural designation.
							if (comp.designation_fix)
							{
								comp.designation = "?" + comp.ID;
								if (comp.structfunc.manual_freetext)
								{
									comp.structfunc.manual_TFDesignation = "?" + comp.ID;
								}
							}
						}

						// Interruption points get a new guid per old guid, so the copies do not
						// share interruption IDs with the source.
						if (comp.FTObjectType == FTObject.ObjectType.Symbol && comp.is_int_point == true)
						{
							string guid = comp.GetAttributeText(FTConst.INT_POINT_ID);
							if (!String.IsNullOrEmpty(guid))
							{
								if (!guid_mapping.ContainsKey(guid))
								{
									guid_mapping[guid] = Guid.NewGuid().ToString();
								}
								comp.SetAttribute(FTConst.INT_POINT_ID, "<?>", guid_mapping[guid]);
                            }
						}

						if (dest_blocked_terminal_strip_names != null && comp.FTObjectType == FTObject.ObjectType.TerminalStrip)
						{
							// find free unique terminal strip names
							if (comp.structfunc.manual_freetext)
							{
								// Example: with "X1" and "X1_1" taken, the loop stops at "X1_2".
								// The manual free-text designation is renamed when it is in use;
								// otherwise the plain designation is.
								string temp1 = comp.structfunc.manual_TFDesignation;
								int tmp1 = 1;
								while (dest_blocked_terminal_strip_names.ContainsKey(temp1))
								{
									temp1 = comp.structfunc.manual_TFDesignation + "_" + tmp1;
									tmp1++;
								}
								comp.structfunc.manual_TFDesignation = temp1;
							}
							else
							{
								string temp1 = comp.designation;
								int tmp1 = 1;
								while (dest_blocked_terminal_strip_names.ContainsKey(temp1))
								{
									temp1 = comp.designation + "_" + tmp1;
									tmp1++;
								}
								comp.designation = temp1;
							}
						}
						if (dest_blocked_cable_bundle_names != null && comp.FTObjectType == FTObject.ObjectType.CableBundle)
						{
							// find free unique cable bundle names
							if (comp.structfunc.manual_freetext)
							{
								// Same renaming rule as for terminal strips, applied to cable
								// bundles.
								string temp1 = comp.structfunc.manual_TFDesignation;
								int tmp1 = 1;
								while (dest_blocked_cable_bundle_names.ContainsKey(temp1))
								{
									temp1 = comp.structfunc.manual_TFDesignation + "_" + tmp1;
									tmp1++;
								}
								comp.structfunc.manual_TFDesignation = temp1;
							}
							else
							{
								string temp1 = comp.designation;
								int tmp1 = 1;
								while (dest_blocked_cable_bundle_names.ContainsKey(temp1))
								{
									temp1 = comp.designation + "_" + tmp1;
									tmp1++;
								}
								comp.designation = temp1;
							}
						}
					}

					// update global stuff; this simple mod only works for complete duplication
					if (duplicate_global_objects && global_refs.Count > 0)
					{
						// The components are sorted for the rewiring and restored with
						// ResortCompsByLayer when the loop ends.
						new_ori_circ.SortCompsByMainObjDetect(false);
						foreach (FTComponent comp in new_ori_circ.Components)
						{
							try
							{
								if (!string.IsNullOrEmpty(comp.structfunc.IDGlob) && global_refs.ContainsKey(comp.structfunc.IDGlob))
								{
									// Two lookups turn a global ID first into the source object's
									// ID and then into its clone's ID. A missing key throws, and
									// the per-component catch skips that component.
									comp.structfunc.IDEnt = new_glob_syms_or_attribs[global_refs[comp.structfunc.IDGlob]];
								}
								if (!String.IsNullOrEmpty(comp.IDGlob))
								{
									comp.StructId = new_glob_syms_or_attribs[global_refs[comp.IDGlob]];
								}
								// A terminal is bound to its entry in the destination global
								// strip, or in that strip's clone when one was made. The entry's
								// comp_id is set, and the terminal takes the entry's designation
								// and 1-based position (index 0 gives position 1). The entry is
								// unlocked again.
								if (comp.terminal != null)
								{
									FTCircuit strip_circ;
									FTComponent strip = dest_prj.FindTerminalStrip(comp.terminal.strip_name, out strip_circ);
									if (strip != null && strip_circ.is_global_circuit)
									{
										if (glob_comps_clone.ContainsKey(strip.designation))
										{
											strip = glob_comps_clone[strip.designation];
										}
										int term_index = strip.TerminalStrip.FindTerminal(comp.terminal);
										if (term_index >= 0)
										{
											FTComponent.TerminalStripInfo.TerminalEnt term = strip.TerminalStrip.terminals[term_index];
											term.comp_id = comp.ID;
											comp.terminal.designation = term.designation;
											comp.terminal.position = term_index + 1;
											comp.SetAttribute(FTConst.TERMINAL_ID, comp.terminal.attribute_value, "");
											term.designation_locked = false;
										}
									}
								}
								// A cable takes the clone's designation as its name. Its entry
								// from the original bundle is added to the clone's bundle, whose
								// list was cleared when the clone was made.
								if (comp.Cable != null)
								{
									FTCircuit src_circ;
                                    FTComponent cbl = dest_prj.FindCable(comp.Cable.Name, out src_circ);
									if (cbl != null && src_circ.is_global_circuit)
									{
										FTComponent src_cbl = cbl;
										if (glob_comps_clone.ContainsKey(cbl.designation))
										{
											cbl = glob_comps_clone[cbl.designation];
										}
										comp.Cable.Name = cbl.designation;
										foreach (FTComponent.CableBundleInfo.CableEnt cable in src_cbl.cable_bundle.cables)
										{
											if (cable.comp_id == comp.ID)
											{
												if (!cbl.cable_bundle.cables.Contains(cable))
													cbl.cable_bundle.cables.Add(cable);
												break;
											}
										}
									}
								}
								// Attribute texts keyed by their first fixed text are pointed at
								// the cloned object or attribute ID.
								if (comp.is_attribute && comp.GraphProps.text_box.fixed_txt != null && comp.GraphProps.text_box.fixed_txt.Length > 0)
								{
									string global_ref_attr_name = comp.GraphProps.text_box.fixed_txt[0];
									if (global_refs.ContainsKey(global_ref_attr_name) && new_glob_syms_or_attribs.ContainsKey(global_refs[global_ref_attr_name]))
									{
										comp.GraphProps.text_box.symIds = new Int64[1] { new_glob_syms_or_attribs[global_refs[global_ref_attr_name]] };
                                    }
								}
							}
							catch { }
						}
						new_ori_circ.ResortCompsByLayer();
					}
					// A second refresh so text links reflect the renamed and rewired objects.
					FTCircuit.UpdateTextLinks(new_ori_circ, (FTProject)null, (FTKB)null);
				}
				return circs_return;
			}
			catch { }
			finally
			{
				try
				{
					// Runs on success and on failure. The catch also covers an empty name when the
					// temporary file was never created.
					System.IO.File.Delete(tmp_file);
				}
				catch { }
			}
			return null;
		}


		/// <summary>
		/// Entry point for the split. It returns true only when the dialog ran, the circuits were
		/// updated and the regular circuits were renumbered. Every early exit returns false, and
		/// any failure after the checks calls Undo on the original circuit.
		/// </summary>
		public static bool SplitObjects(FTCircuit ori_circ, FTProject prj, FTKB kb)
		{
			bool ret_value = false;

			try
			{
				// Without the license, nothing is changed.
				if (!SharedResources.IsFluidDrawLicensed(SharedResources.LicensedFunction.FluidDrawV6))
				{
					return false;
				}
				bool save_changed_flag = false;
				if (ori_circ != null && prj != null)
				{
					FTTreeNode node = prj.findTreeNode(ori_circ);

					if (node != null)
					{
						try
						{
							// The flag reports the circuit's sort state before this call; the
							// finally block restores layer order when it is false.
							save_changed_flag = ori_circ.SortCompsByMainObjDetect(false);

							// All later steps work only on this component list.
							List<FTComponent> sel_comps = ori_circ.GetComponentsWithTMPIds(-1);
							List<FTComponent> ret_sel_comps = new List<FTComponent>(sel_comps.Count);

							Dictionary<Int64, FTComponent> comp_IDs = new Dictionary<long, FTComponent>();

							Dictionary<Int64, RectangleD> comp_bounds = new Dictionary<long, RectangleD>();

							// These two margins are subtracted from the frame size to give the
							// usable width per circuit. fCharHeight is also the left margin used
							// when clones are shifted into place.
							double fCharHeight = 96;
                            double scale_factor = 64;

							FTComponent global_object = null;


							// Without a global circuit, there is no shared object to split by, and
							// the method stops.
							FTCircuit global_circuit = prj.GetGlobalCircuit(false);
							if (global_circuit == null)
							{
								return false;
							}
							bool save_changed = global_circuit.SortCompsByMainObjDetect(false);
							{
								try
								{
									if (global_circuit != null)
									{
										// Every selected component whose IDEnt resolves in the
										// global circuit must resolve to the same object. A
										// second, different one stops the split.
										foreach (FTComponent sel_comp in sel_comps)
										{
											if (sel_comp.structfunc.IDEnt > 0)
											{
												FTComponent test_comp = global_circuit.FindComponent(sel_comp.structfunc.IDEnt);
												if (test_comp != null)
												{
													if (global_object != null && global_object != test_comp)
													{
														// different global objects not allowed
														return false;
													}
													global_object = test_comp;
												}
											}
										}
									}
								}
								catch { }
								finally
								{
									// The global circuit is re-sorted by layer only if it was not
									// already in the sorted state before.
									if (!save_changed)
									{
										global_circuit.ResortCompsByLayer();
									}
								}
							}
                            // At least one selected component must refer to the global object.
                            if (global_object == null)
							{
								return false;
							}

							// adopt strucural function from terminals
							foreach (FTComponent comp in sel_comps)
							{
								// Components without their own manual structural function may
								// adopt one from their pins. All pins must resolve within the
								// selection. If the manual functions found on the pins' components
								// agree, that IDEnt is taken: pins to components with IDEnt 7 and
								// 7 give 7. Disagreement such as 7 and 9 resets the result to 0,
								// and the component stays unchanged.
								if (!comp.structfunc.manual_freetext || comp.structfunc.IDEnt < 1)
								{
									if (comp.PinCount > 0)
									{
										FTConnector[] terminal_pins = comp.GetPins(sel_comps);
										if (terminal_pins != null && terminal_pins.Length == comp.PinCount)
										{
											// look for other structural functions with same id
											Int64 id = 0;
											foreach (FTConnector pin in terminal_pins)
											{
												FTComponent test_pin = pin.component;
												if (pin != null && test_pin != null)
												{
													if (test_pin.structfunc.manual_freetext && test_pin.structfunc.IDEnt > 0)
													{
														if (id > 0 && id != test_pin.structfunc.IDEnt)
														{
															id = 0;
															break;
														}
														id = test_pin.structfunc.IDEnt;
													}
												}
											}
											if (id > 0)
											{
												comp.structfunc.manual_freetext = true;
												comp.structfunc.IDEnt = id;
											}
										}
									}
								}
							}

							foreach (FTComponent comp in sel_comps)
							{
								// Only standard-reference Components with a structural function
								// become clustering candidates. Their real extent is narrowed in
								// two steps, and the second width test sees the result of the
								// first.
								if (comp.FTObjectType == FTObject.ObjectType.Component && comp.stdref && comp.structfunc.IDEnt > 0)
								{
									RectangleD bounds = comp.GraphProps.GetRealExtent();

									if (bounds.Width > 6.0)
									{
										bounds.Inflate(-2.0, 0.0);
									}
									if (bounds.Width > 100.0)
									{
										bounds.Inflate(-8.0, 0.0);
									}
									comp_bounds[comp.ID] = bounds;
									ret_sel_comps.Add(comp);
									comp_IDs[comp.ID] = comp;
								}
							}

							foreach (FTComponent comp in comp_IDs.Values)
							{
                                // This applies to components whose structural function points to
                                // another candidate. Each candidate connected to such a component
                                // through its pins gets this component's bounds combined into its
                                // own, so connected objects tend to fall into the same column.
                                if (comp_bounds.ContainsKey(comp.structfunc.IDEnt))
								{
									try
									{
										FTConnector[] cons = comp.GetPins(comp_IDs.Values.ToList<FTComponent>());
										if (cons != null && cons.Length > 0)
										{
											foreach (FTConnector conn in cons)
											{
												if (conn.component != null && comp_bounds.ContainsKey(conn.component.ID))
												{
													RectangleD bounds = comp_bounds[conn.component.ID];
													bounds.Combine(comp_bounds[comp.ID]);
													comp_bounds[conn.component.ID] = bounds;
												}
											}
										}
                                    }
									catch { }
								}
							}

							// Fewer than two candidates leave nothing to split.
							if (ret_sel_comps.Count < 2)
							{
								return false;
							}

							List<List<FTComponent>> vertical_cluster = new List<List<FTComponent>>();
							// Column clustering. Take the smallest right edge among the remaining
							// boxes. While any box starts left of that edge and ends right of it,
							// extend the edge to that box's right, and repeat until stable. Every
							// box ending at or before the edge forms one cluster. Example:
							// A[0,50], B[40,90] and C[100,150] give the edge 50, extended to 90 by
							// B, so {A,B} is one cluster and {C} the next. The box with the
							// smallest right edge always joins, so the loop ends.
							while (ret_sel_comps.Count > 0)
							{
								double max_right = double.MaxValue;
								foreach (FTComponent comp in ret_sel_comps)
								{
									if (comp_bounds[comp.ID].Right < max_right)
									{
										max_right = comp_bounds[comp.ID].Right;
									}
								}
								{
									bool hor_test_ok = false;
									while (!hor_test_ok)
									{
										hor_test_ok = true;
										foreach (FTComponent comp2 in ret_sel_comps)
										{
											if (comp_bounds[comp2.ID].Left < max_right)
											{
												if (comp_bounds[comp2.ID].Right > max_right)
												{
													max_right = comp_bounds[comp2.ID].Right;
													hor_test_ok = false;
												}
											}
										}
									}
									List<FTComponent> cluster = new List<FTComponent>();
									foreach (FTComponent comp3 in ret_sel_comps)
									{
                                        if (comp_bounds[comp3.ID].Right <= max_right)
										{
											cluster.Add(comp3);
										}
									}

									foreach (FTComponent comp3 in cluster)
									{
										ret_sel_comps.Remove(comp3);
									}
									vertical_cluster.Add(cluster);
								}
							}

							// Everything in one column means there is nothing to split.
							if (vertical_cluster.Count < 2)
							{
								return false;
							}


							// Interruption connectors are indexed by their position rounded to
							// whole units. A position holding exactly two connectors is later
							// treated as the two halves of one interrupted pneumatic link.
							Dictionary<Int64, Point> con_pos = new Dictionary<long, Point>();
							Dictionary<Point, List<FTConnector>> con_stacking_list = new Dictionary<Point, List<FTConnector>>();

							foreach (List<FTComponent> cluster in vertical_cluster)
							{
								foreach (FTComponent comp2 in cluster)
								{
									foreach (FTConnector cons in comp2.GetAllConnectors())
									{
										if (cons.Interruption)
                                        {
											PointD tmp_p = cons.Center;

                                            Point tmp_p2 = new Point((int)Math.Round(tmp_p.X), (int)Math.Round(tmp_p.Y)); // avoid close but not same points
                                            con_pos[cons.ID] = tmp_p2;
											if (!con_stacking_list.ContainsKey(tmp_p2))
											{
												con_stacking_list[tmp_p2] = new List<FTConnector>();
											}
											con_stacking_list[tmp_p2].Add(cons);
										}
									}
								}
							}

							try
							{
								// When the frame has a sheet table, its border margins are added
								// to the two margins, which narrows the usable width.
								if (ori_circ.GrpFrameProps != null && ori_circ.GrpFrameProps.sheet_table != null)
								{
									var rl4_header_margin = ori_circ.GrpFrameProps.CalcBorderMargin();
									var margin_for_contuniation_of_multipage_circuit_sh4_table = rl4_header_margin.Item1;
									var margin_for_contuniation_of_multipage_circuit_sh4_bottom = rl4_header_margin.Item2;
									fCharHeight = fCharHeight + margin_for_contuniation_of_multipage_circuit_sh4_table;
									scale_factor = scale_factor + margin_for_contuniation_of_multipage_circuit_sh4_bottom;
                                }
							}
							catch { }


							// The preview dialog gets the columns, their bounds, millimetre units,
							// the drawing area and the usable width. The width uses the frame's
							// scaled height when the frame is defined as portrait, else its scaled
							// width.
							SplitCircuitPreview SplitF = new SplitCircuitPreview(kb, vertical_cluster, comp_bounds, 
								FTUnitLength.Unit_mm,
								ori_circ.drawing_area_size,
								(ori_circ.grpFrameProps.definedSizePortrait ? ori_circ.grpFrameProps.scaled_height : ori_circ.grpFrameProps.scaled_width) - fCharHeight - scale_factor);

							// The same usable width is kept for dividing x coordinates into page
							// columns below.
							double frame_content_width = ((ori_circ.grpFrameProps.definedSizePortrait) ? ori_circ.grpFrameProps.scaled_height : ori_circ.grpFrameProps.scaled_width) - fCharHeight - scale_factor;
							// Runs after the dialog and does all the changes, using the dialog's
							// UserClusters. It records the connections that will be cut, tags and
							// clones the circuit, and keeps one cluster per circuit. It then
							// handles pneumatic interruptions, moves display objects, reconnects
							// or interrupts lines, and finalises the new circuits.
							void UpdateCircuits()
							{
                                // Bookkeeping filled by HandleInterruptionOfConnectedObjects,
                                // keyed by connector ID, plus maps from outside objects to the
                                // selected components they connect to and to their display
                                // offsets.
                                Dictionary<Int64, FTLine> connected_lines = new Dictionary<long, FTLine>();
                                Dictionary<Int64, List<FTComponent>> line_display_objects = new Dictionary<Int64, List<FTComponent>>();
								HashSet<Int64> is_line_id_display_object = new HashSet<Int64>();
                                Dictionary<Int64, FTConnector> connected_connectors = new Dictionary<long, FTConnector>();
                                Dictionary<Int64, string> interruption_guids_to_external_connectors = new Dictionary<Int64, string>();
                                Dictionary<Int64, string> interruption_guids_of_external_connectors = new Dictionary<Int64, string>();
                                Dictionary<string, FTLine> guids_of_splitted_lines = new Dictionary<string, FTLine>();
                                Dictionary<Int64, HashSet<Int64>> glob_cluster_comp_lines = new Dictionary<Int64, HashSet<Int64>>();
								Dictionary<FTComponent, double> display_objects_offset = new Dictionary<FTComponent, double>();
								List<FTComponent> moved_display_objects = new List<FTComponent>();
								FTComponent new_designation_tf_to_move = null;
								try
								{
									try
									{
										// Selected attribute texts for pin, terminal strip or
										// cable IDs are moved with the clusters. The structural
										// name text that refers to the global object becomes the
										// designation copied into each new circuit; if several
										// match, the last one is used.
										if (global_object != null)
										{
											foreach (FTComponent comp2 in sel_comps)
											{
												if (comp2.FTObjectType == FTObject.ObjectType.Text && comp2.is_attribute)
												{
													if (comp2.GraphProps.text_box.fixed_txt[0].EndsWith(FTConst.ATTRIB_PIN_ID)
														||
														comp2.GraphProps.text_box.fixed_txt[0].EndsWith(FTConst.ATTRIB_TERMSTRIP_ID)
														||
														comp2.GraphProps.text_box.fixed_txt[0].EndsWith(FTConst.ATTRIB_CABLE_ID)
													)
													{
														moved_display_objects.Add(comp2);
													}
													if (comp2.GraphProps.text_box.fixed_txt[0].EndsWith(FTConst.STRUCT_NAME) && comp2.GraphProps.text_box.symIds[0] == global_object.ID)
													{
														new_designation_tf_to_move = comp2;
													}
												}
											}
										}
									}
									catch { }
									// Connections between two unselected objects are cut too, when
									// the right edges of their bounds fall into different page
									// columns. Example: with a usable width of 1000, right edges
									// at 950 and 1020 give columns 0 and 1, so the link is
									// interrupted. Only links carrying a line on either side
									// count.
									foreach (FTComponent comp in ori_circ.Components)
									{
										if (!sel_comps.Contains(comp))
										{
											foreach (FTConnector comp_con in comp.GetAllConnectors())
											{
												if (comp_con.connection != null)
												{
													if (comp_con.line != null || comp_con.connection.line != null)
													{
														FTConnector other_comp_con = comp_con.connection;
														if (other_comp_con.component != null && !sel_comps.Contains(other_comp_con.component))
														{
															FTComponent other_component_junction = other_comp_con.component.GetTopLevelParent();
															if (!sel_comps.Contains(other_component_junction))
															{
																RectangleD comp_bond = comp.GraphProps.GetBounds();
																int rl4_column_start = (int)Math.Floor(comp_bond.Right / frame_content_width);
																comp_bond = other_comp_con.component.GraphProps.GetBounds();
																int rl6_column_end = (int)Math.Floor(comp_bond.Right / frame_content_width);
																if (rl4_column_start != rl6_column_end)
																{
																	HandleInterruptionOfConnectedObjects(connected_lines, line_display_objects, is_line_id_display_object, connected_connectors, 
																		interruption_guids_to_external_connectors, interruption_guids_of_external_connectors, guids_of_splitted_lines, comp_con, other_comp_con);
																}
															}
														}
													}
												}
											}
										}
									}
									foreach (FTComponent sel_comp in sel_comps)
									{
										// Tagging must happen before SplitCircuit below, so every
										// copy carries the original IDs that ParentInCluster and
										// the clone matching read.
										sel_comp.SetAttribute("$tmp_ID$", sel_comp.ID.ToString(), "$fd_temp$");
										foreach (FTConnector con in sel_comp.GetAllConnectors())
										{
											if (con.connection != null)
											{
												if (con.line != null || con.connection.line != null)
												{
													FTConnector other_comp_con = con.connection;
													if (other_comp_con.component != null)
													{
														FTComponent other_component_junction = other_comp_con.component.GetTopLevelParent();
														// The top-level parent of each outside partner maps
														// to the selected components linked to it; display
														// objects are moved along these links later.
														if (!glob_cluster_comp_lines.ContainsKey(other_component_junction.ID))
														{
															glob_cluster_comp_lines[other_component_junction.ID] = new HashSet<long>();
														}
														glob_cluster_comp_lines[other_component_junction.ID].Add(sel_comp.ID);

														// Every line-carrying connection of a selected
														// component is recorded as a possible cut, whichever
														// side its partner ends up on.
														HandleInterruptionOfConnectedObjects(connected_lines, line_display_objects, is_line_id_display_object, connected_connectors,
															interruption_guids_to_external_connectors, interruption_guids_of_external_connectors, guids_of_splitted_lines, con, other_comp_con);
													}
												}
											}
										}
									}
								}
								catch { }
								Dictionary<FTCircuit, FTTreeNode> mem =
									new Dictionary<FTCircuit, FTTreeNode>();
								Int32 maxRefNumber = prj.getMaxRefNumber();
								int show_line_no = 0;
								// File names handed out during this split are reserved, because
								// the new circuits are not yet on disk when later names are
								// chosen.
								List<string> reserved = new List<string>(SplitF.UserClusters.Count);
								Dictionary<long, FTComponent> current_move_comps_lst = new Dictionary<long, FTComponent>();
								Dictionary<Int64, double> current_comp_offset = new Dictionary<long, double>();
								Dictionary<Int64, FTComponent> clone_of_original = new Dictionary<long, FTComponent>();
								Dictionary<Int64, FTComponent> original_of_clone = new Dictionary<long, FTComponent>();
								Dictionary<FTConnector, FTConnector> original_to_clone_connector = new Dictionary<FTConnector, FTConnector>();
								Dictionary<FTConnector, FTConnector> clone_to_original_connector = new Dictionary<FTConnector, FTConnector>();
								Dictionary<Int64, FTComponent> globals = new Dictionary<long, FTComponent>();
								Dictionary<Int64, List<FTComponent>> moved_children = new Dictionary<long, List<FTComponent>>();

								Int64 gl_circ_prj_id_copy = ori_circ.gl_circ_prj_id;
								// Copies are made without duplicating globals. The first user
								// cluster stays in the original circuit, and later clusters take
								// copies from the front of the array in order.
								FTCircuit[] new_circs = SplitCircuit(ori_circ, prj, prj, SplitF.UserClusters.Count, false);

								int split_anz = 0;
								foreach (_Clusters s in SplitF.UserClusters)
								{
									// The first user cluster stays in ori_circ. Its objects on
									// layers other than 0 are shifted by their cluster offset.
									if (show_line_no++ == 0)
									{
										Calc_move_comps_lst(comp_IDs, s, current_move_comps_lst, current_comp_offset, SplitF.CompOffset);

										foreach (FTComponent comp in current_move_comps_lst.Values)
										{
											if (comp.GraphProps.layer != 0)
											{
												double offset = current_comp_offset[comp.ID];
												comp.GraphProps.origin.Offset(offset, 0);

                                                foreach (FTConnector con in comp.GetAllConnectors())
                                                {
													// For each shifted connector with a recorded outside
													// partner, the smallest shift is kept for that
													// partner's top-level parent. Its children are
													// saved, and they are dropped from the link map so
													// they are not treated again as top-level parents.
													if (connected_connectors.ContainsKey(con.ID))
													{
                                                        FTComponent conn_comp = connected_connectors[con.ID].component.GetTopLevelParent();
                                                        if (glob_cluster_comp_lines.ContainsKey(conn_comp.ID))
                                                        {
															if (!display_objects_offset.ContainsKey(conn_comp) || display_objects_offset[conn_comp] > offset)
															{
                                                                display_objects_offset[conn_comp] = offset;
															}
															List<FTComponent> children = conn_comp.GetChilds();
															moved_children[conn_comp.ID] = children;
															foreach (FTComponent child in children)
															{
																glob_cluster_comp_lines.Remove(child.ID);
															}
                                                        }
                                                    }
                                                }
                                            }
										}
										// The group and the display-object placement for the
										// original circuit are done here, and the rest of the loop
										// is skipped.
										globals[ori_circ.ID] = GroupClipClusterObject(current_move_comps_lst, ori_circ, -1);
										foreach (FTComponent display_object in moved_display_objects)
										{
											InsertAttributLink(display_object, new FTCircuit.Components_t<FTComponent>(current_move_comps_lst.Values), true);
										}
										continue;
									}

									FTCircuit circ2 = new_circs[split_anz++];
									// The two DB save calls run with an empty component list, and
									// the copied components are put back afterwards.
									FTCircuit.Components_t<FTComponent> lstSave = circ2.Components;
									circ2.Components = new FTCircuit.Components_t<FTComponent>();
									circ2.SaveDB_global_circuit_components(true);
									circ2.Components_SaveDBAction("~ActionDistributeObjects", true, false, gl_circ_prj_id_copy, true, false);
									circ2.Components = lstSave;

									if (circ2 != null)
									{
										// Name is the original base name plus "_" and a counter,
										// with extension "circ", in the project directory. It
										// skips names reserved earlier in this split.
										circ2.file_name = MakeFilenameUnique(Path.GetFileNameWithoutExtension(ori_circ.file_name) + "_", "circ",
											Path.GetDirectoryName(prj.file_name), false, reserved);
										reserved.Add(circ2.file_name);
										// show_line_no was already incremented, so the second user
										// cluster gets " (2)".
										circ2.description = ori_circ.description + " (" + show_line_no + ")";
										// A provisional number; GetNextLayerNo replaces it at the
										// end, and the project-wide renumbering after the dialog
										// overwrites it again.
										circ2.layer_no = (maxRefNumber++).ToString();
										mem.Add(circ2, node);
										List<FTComponent> move_comps_list_clone = new List<FTComponent>(circ2.Components.Count);
										// The maps are recomputed for this user cluster, replacing
										// those of the previous one.
										Calc_move_comps_lst(comp_IDs, s, current_move_comps_lst, current_comp_offset, SplitF.CompOffset);
										// remove cloned objects that do not belong to this cluster
										foreach (FTComponent save_r in circ2.Components)
										{
											// Layer-0 objects stay in every copy. Everything else
											// not belonging to this cluster is removed from the
											// copy.
											if (save_r.GraphProps.layer != 0 && !ParentInCluster(save_r, current_move_comps_lst))
											{
												move_comps_list_clone.Add(save_r);
											}
										}
										foreach (FTComponent delme in move_comps_list_clone)
										{
											circ2.Components.Remove(delme);
										}
										// This cluster's originals leave ori_circ, so each object
										// ends up in exactly one circuit.
										foreach (FTComponent delme in current_move_comps_lst.Values)
										{
											ori_circ.Components.Remove(delme);
										}

										FTCircuit.Components_t<FTComponent> cloned_comps = new FTCircuit.Components_t<FTComponent>();
										List<FTConnector> clone_connectors = new List<FTConnector>();
										List<FTConnector> original_connectors = new List<FTConnector>();
										List<FTConnector> stdref_connectors = new List<FTConnector>();
										// Clones are matched to originals through the tagged ID.
										// Connectors are paired by index only when both components
										// report the same number, so the pairing relies on
										// GetAllConnectors returning them in the same order for
										// clone and original.
										foreach (FTComponent clone_comp in circ2.Components)
										{
											string s_id = clone_comp.GetAttributeValue("$tmp_ID$");
											Int64 ii;
											if (!String.IsNullOrEmpty(s_id) && Int64.TryParse(s_id, out ii) && current_move_comps_lst.ContainsKey(ii))
											{
												cloned_comps.Add(clone_comp);
												original_of_clone[clone_comp.ID] = current_move_comps_lst[ii];
												clone_of_original[ii] = clone_comp;
												FTConnector[] clone_cons = clone_comp.GetAllConnectors(clone_connectors);
												FTConnector[] orig_cons = current_move_comps_lst[ii].GetAllConnectors(original_connectors);
												if (clone_cons != null && orig_cons != null && clone_cons.Length == orig_cons.Length)
												{
													for (int k = 0; k < clone_cons.Length; k++)
													{
														FTConnector clone_con = clone_cons[k];
														FTConnector orig_con = orig_cons[k];
														clone_to_original_connector[clone_con] = orig_con;
														original_to_clone_connector[orig_con] = clone_con;
													}
												}
											}
										}

										// min_left is the leftmost extent of the clones. min_con_x
										// is the leftmost connector of a standard-reference clone;
										// it is used for grid alignment.
										double min_left = double.MaxValue;
										double min_con_x = double.MaxValue;
										foreach (FTComponent clone_comp in cloned_comps)
										{
											RectangleD ext = clone_comp.GraphProps.GetRealExtent();
											if (ext.Left < min_left)
											{
												min_left = ext.Left;
											}
											if (clone_comp.stdref)
											{
												foreach (FTConnector clone_con in clone_comp.GetAllConnectors(stdref_connectors))
												{
													if (clone_con.Center.X < min_con_x)
													{
														min_con_x = clone_con.Center.X;
													}
												}
											}
										}
										// align the connectors to the grid
										double grid = 12.0;
										// Rounds the shifted leftmost connector up to a multiple
										// of 12. Example: -min_left + min_con_x + fCharHeight =
										// 130 gives ceil(130/12)*12 = 132, so the correction is 2.
										// The connector then lands at 132 for the first inner
										// cluster, whose offset is 0.
										double grid_correction = Math.Ceiling((-min_left + min_con_x + fCharHeight) / grid) * grid - (-min_left + min_con_x + fCharHeight);
										foreach (FTComponent clone_comp in cloned_comps)
										{
											if (clone_comp.GraphProps.layer != 0)
											{
												// Normalize runs before the shift so the offset
												// applies to normalised coordinates.
												clone_comp.GraphProps.Normalize();
												double clone_offset = -min_left + current_comp_offset[original_of_clone[clone_comp.ID].ID] + fCharHeight + grid_correction;
												clone_comp.GraphProps.origin.Offset(clone_offset, 0);
												// Children that were not cloned themselves get the
												// same shift, so they stay with their parent.
												foreach (FTComponent child in clone_comp.GetChildren(false))
												{
													if (!cloned_comps.Contains(child))
													{
														child.GraphProps.origin.Offset(clone_offset, 0);
													}
												}
											}
										}
										// globals maps each circuit's ID to its group, or to null
										// when no group was needed; the interruption step reads
										// it.
										globals[circ2.ID] = GroupClipClusterObject(cloned_comps, circ2, -1);
										foreach (FTComponent display_object in moved_display_objects)
										{
											CopyIdentTextToCluster(display_object, circ2, cloned_comps);
										}
										if (new_designation_tf_to_move != null)
										{
											CopyDesignationTextToCluster(new_designation_tf_to_move, circ2, cloned_comps);
										}
									}
								}

								// All circuits touched by the split, including the original, are
								// processed alike from here on.
								List<FTCircuit> local_circuit_list = new List<FTCircuit>(mem.Keys);
								local_circuit_list.Add(ori_circ);

								if (SplitF.CreatePnInterruptions)
								{
									bool collective = SplitF.UseCollectiveInterruptions;
									Dictionary<Point, string> guid_of_pos = new Dictionary<Point, string>();
									foreach (FTCircuit circuit in local_circuit_list)
									{
										Dictionary<Int64, FTComponent> circuit_comps = new Dictionary<long, FTComponent>();
										FTComponent group_obj = globals[circuit.ID];
										foreach (FTComponent circuit_comp in circuit.Components)
										{
											circuit_comps[circuit_comp.ID] = circuit_comp;
										}
										FTComponent[] top_int_points = new FTComponent[2];
										Dictionary<int, List<FTConnector>> open_connectors = new Dictionary<int, List<FTConnector>>();
										foreach (FTComponent circuit_comp in circuit_comps.Values)
										{
											foreach (FTConnector con in circuit_comp.GetAllConnectors())
											{
												// Only pneumatic connectors are handled here. Clone
												// connectors are mapped to their original ID so the
												// position index can be used.
												if (con.Medium == FTObject.MediumType.Pneumatic)
												{
													Int64 con_id = con.ID;
													if (!con_pos.ContainsKey(con_id) && clone_to_original_connector.ContainsKey(con))
													{
														con_id = clone_to_original_connector[con].ID;
													}
													if (con_pos.ContainsKey(con_id))
													{
														List<FTConnector> stack = con_stacking_list[con_pos[con_id]];
														// When both halves of a stacked pair end up in the
														// same circuit, they are connected directly if more
														// than 1 unit apart; otherwise nothing is done.
														if (stack.Count == 2)
														{
															FTConnector partner = stack[0].ID == con_id ? stack[1] : stack[0];
															if (original_to_clone_connector.ContainsKey(partner))
															{
																partner = original_to_clone_connector[partner];
															}
															if (circuit_comps.ContainsKey(partner.component.ID))
															{
																if (FTCompare.Distance(con.Center, partner.Center) > 1.0)
																{
																	con.Connect(partner, new PointD[] { new PointD(0, 0), partner.Center - con.Center }, true, false);
																}
															}
															else if (!collective)
															{
																string guid;
																if (guid_of_pos.ContainsKey(con_pos[con_id]))
																{
																	guid = guid_of_pos[con_pos[con_id]];
																}
																else
																{
																	guid = Guid.NewGuid().ToString();
																	guid_of_pos.Add(con_pos[con_id], guid);
																}
																bool is_left;
																FTComponent ip = AddInterruptionPoint(circuit, con, guid, false, -1, out is_left);
																if (ip != null)
																{
																	// The topmost point per side, meaning the smallest
																	// origin Y, is remembered for labelling: index 0 for
																	// left, 1 for right.
																	if (is_left)
																	{
																		if (top_int_points[0] == null || top_int_points[0].GraphProps.origin.Y > ip.GraphProps.origin.Y)
																		{
																			top_int_points[0] = ip;
																		}
																	}
																	else if (top_int_points[1] == null || top_int_points[1].GraphProps.origin.Y > ip.GraphProps.origin.Y)
																	{
																		top_int_points[1] = ip;
																	}
																}
															}
															else
															{
																// Collective mode groups the open halves by rounded
																// X coordinate, to be served by one bus and one
																// interruption point per column.
																int x = con.Center.ToPoint().X;
																if (!open_connectors.ContainsKey(x))
																{
																	open_connectors[x] = new List<FTConnector>();
																}
																open_connectors[x].Add(con);
															}
														}
													}
												}
											}
										}
										if (collective)
										{
											foreach (int x in open_connectors.Keys)
											{
												double min_y = double.MaxValue;
												double max_y = double.MinValue;
												bool has_left = false;
												bool has_right = false;
												FTConnector top_con = null;
												foreach (FTConnector open_con in open_connectors[x])
												{
													if (open_con.Center.Y < min_y)
													{
														min_y = open_con.Center.Y;
														top_con = open_con;
													}
													if (open_con.Center.Y > max_y)
													{
														max_y = open_con.Center.Y;
													}
													if (open_con.ConnectorPosInComp() == FTConnector.Pos.Left)
													{
														has_left = true;
													}
													if (open_con.ConnectorPosInComp() == FTConnector.Pos.Right)
													{
														has_right = true;
													}
												}
												// Connectors at neither the left nor the right of
												// their component are left without an interruption
												// point in collective mode.
												if (has_right | has_left)
												{
													FTComponent bus = null;
													FTComponent ip = null;
													FTConnector bus_con = top_con;
													double ip_y = bus_con.Center.Y;
													// With several connectors, a vertical bus 12 wide is
													// built, spanning from 6 above the topmost to 6
													// below the lowest connector. It is placed 12 units
													// to the left when any connector is on the left,
													// otherwise 12 to the right. Each connector gets a
													// bus pin at its Y. Example: connectors at Y 100 and
													// 160 give a height of 72, a top at 94 and pin
													// offsets of -30 and +30 from the bus middle.
													if (open_connectors[x].Count > 1)
													{
														// collect the connectors by a vertical bus line
														double bus_width = 12.0;
														double bus_height = max_y - min_y + 12.0;
														bus = new FTComponent(FTObject.ObjectType.Component);
														FTComponent.ComponentGraphics.Section section = bus.GraphProps.AddSection("default");
														FTComponent.ComponentGraphics.Section.Shape shape = new FTComponent.ComponentGraphics.Section.Shape();
														shape.AddLine(0, -bus_height / 2.0, 0, bus_height / 2.0, SharedResources.DefaultLineWidth, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
														section.SetShapes(new FTComponent.ComponentGraphics.Section.Shape[] { shape });
														double bus_top = min_y - 6.0;
														double x_shift = has_left ? -12 : 12;
														bus.GraphProps.origin = new PointD(x + x_shift - bus_width / 2.0, bus_top);
														bus.GraphProps.extent = new SizeD(bus_width, bus_height);
														bus.show_designation = false;
														circuit.Components.Add(bus);
														if (group_obj != null)
														{
															group_obj.GroupMembers.Add(bus);
															bus.GroupParent = group_obj;
														}
														foreach (FTConnector open_con in open_connectors[x])
														{
															FTConnector bus_pin = new FTConnector(open_con.Medium);
															bus_pin.GraphProps.offset = new PointD(0.0, open_con.Center.Y - bus_top - bus_height / 2.0);
															bus_pin.GraphProps.extent = new SizeD(10.0, 10.0);
															bus.AddConnector(section, bus_pin);
															open_con.Connect(bus_pin, new PointD[] { new PointD(0, 0), bus_pin.Center - open_con.Center }, true, false);
														}
														// An extra bus connector sticks out 12 units further
														// on the same side, with a stub line to it; the
														// interruption point attaches there.
														bus_con = new FTConnector(top_con.Medium);
														bus_con.GraphProps.extent = new SizeD(10.0, 10.0);
														bus.AddConnector(section, bus_con);
														if (has_left)
														{
															bus_con.GraphProps.offset = new PointD(-12.0, 0.0);
															shape.AddLine(-12.0, 0, 0, 0, SharedResources.DefaultLineWidth, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
														}
														else
														{
															bus_con.GraphProps.offset = new PointD(12.0, 0.0);
															shape.AddLine(12.0, 0, 0, 0, SharedResources.DefaultLineWidth, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
														}
														section.AddShapes(new FTComponent.ComponentGraphics.Section.Shape[] { shape });
														ip_y = bus.GraphProps.center.Y;
													}
													// The interruption point goes 36 units from the top
													// connector's X, at the bus's center Y, or at the
													// top connector's Y when there is no bus.
													if (has_left)
													{
														ip = circuit.addComp(top_con.Medium, new PointD(top_con.Center.X - 36.0, ip_y), FTComponent.ComponentGraphics.TriConStyle.INTL, true, circuit.FindComponent(-1));
													}
													else
													{
														ip = circuit.addComp(top_con.Medium, new PointD(top_con.Center.X + 36.0, ip_y), FTComponent.ComponentGraphics.TriConStyle.INTR, true, circuit.FindComponent(-1));
													}
													if (ip != null)
													{
														ip.is_int_point = true;
														ip.GraphProps.layer = top_con.component.GraphProps.layer;
														FTConnector ip_con = ip.GetInterruptionPointConnector();
														ip_con.Connect(bus_con, new PointD[] { new PointD(0, 0), ip_con.Center - bus_con.Center }, true, false);
														// The guid is looked up by the top connector's
														// original position, so matching points in different
														// circuits share it.
														Int64 top_id = top_con.ID;
														if (!con_pos.ContainsKey(top_id) && clone_to_original_connector.ContainsKey(top_con))
														{
															top_id = clone_to_original_connector[top_con].ID;
														}
														string guid;
														if (guid_of_pos.ContainsKey(con_pos[top_id]))
														{
															guid = guid_of_pos[con_pos[top_id]];
														}
														else
														{
															guid = Guid.NewGuid().ToString();
															guid_of_pos.Add(con_pos[top_id], guid);
														}
														ip.SetAttribute(FTConst.INT_POINT_ID, "<?>", guid);
														if (has_left)
														{
															if (top_int_points[0] == null || top_int_points[0].GraphProps.origin.Y > ip.GraphProps.origin.Y)
															{
																top_int_points[0] = ip;
															}
														}
														else if (top_int_points[1] == null || top_int_points[1].GraphProps.origin.Y > ip.GraphProps.origin.Y)
														{
															top_int_points[1] = ip;
														}
													}
												}
											}
										}
										// label the topmost interruption point of each side
										for (int side = 0; side <= 1; side++)
										{
											FTComponent top_ip = top_int_points[side];
											if (top_ip != null)
											{
												bool left_side = side == 0;
												Int64 attrib_id = top_ip.Attribute(FTConst.INT_POINT_ID);
												FTComponent label = new FTComponent(FTObject.ObjectType.Text, top_ip.symId, false);
												FTComponent.ComponentGraphics.DESIGPOS hpos = FTComponent.ComponentGraphics.DESIGPOS.Left;
												FTComponent.ComponentGraphics.DESIGVPOS vpos = FTComponent.ComponentGraphics.DESIGVPOS.Top;
												if (left_side)
												{
													hpos = FTComponent.ComponentGraphics.DESIGPOS.Right;
												}
												// The label is positioned with fixed arguments to
												// GetPosRelativeToComp. For left-side points, its
												// horizontal alignment is Right instead of Left.
												label.GraphProps.origin = top_ip.GetPosRelativeToComp(0.0, -1.0, 0.0, -10.0, 0, -1);
												label.GraphProps.extent.Width = 10.0;
												label.GraphProps.extent.Height = 10.0;
												label.GraphProps.layer = top_ip.GraphProps.layer;
												label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
													new string[] { top_ip.designation + FTConst.ATTRIBUTE_SEPARATOR },
													FTComponent.ComponentGraphics.FTTextBox.XSrc.BOUNDARY,
													0,
													Color.Black,
													hpos,
													vpos,
													FTComponent.ComponentGraphics.FTTextBox.TextType.TYPE_STDTEXT
												);
												label.GraphProps.text_box.symIds = new Int64[] { attrib_id };
												circuit.Components.Add(label);
												top_ip.LinkAttributeText(FTConst.INT_POINT_ID, label);
											}
										}
										// Components were added, so the circuit is re-sorted
										// before the group recalculates its extent.
										if (group_obj != null)
										{
											FTCircuit.StableSortComponents(circuit.Components);
											group_obj.UpdateGroup();
										}
									}
								}

								// move display objects of connected objects to the circuit of their connections
								try
								{
									List<FTComponent> moved_objects = new List<FTComponent>();
									// Handles outside objects left in the original whose linked
									// selected components have all left it. Their children are
									// moved into the first circuit that holds a clone of one of
									// those components.
									foreach (FTComponent ori_comp in ori_circ.Components)
									{
										FTComponent top_parent = ori_comp.GetTopLevelParent();
										if (glob_cluster_comp_lines.ContainsKey(top_parent.ID))
										{
											HashSet<Int64> linked_ids = glob_cluster_comp_lines[top_parent.ID];
											bool found = false;
											foreach (Int64 linked_id in linked_ids)
											{
												if (ori_circ.FindComponent(linked_id) != null)
												{
													found = true;
													break;
												}
											}
											if (!found)
											{
												foreach (FTCircuit circuit in local_circuit_list)
												{
													foreach (Int64 linked_id in linked_ids)
													{
														if (clone_of_original.ContainsKey(linked_id) && circuit.FindComponent(clone_of_original[linked_id].ID) != null)
														{
															List<FTComponent> children = top_parent.GetChilds();
															moved_children[top_parent.ID] = children;
															circuit.Components.AddRange(children);
															moved_objects.AddRange(children);
															foreach (FTComponent child in children)
															{
																glob_cluster_comp_lines.Remove(child.ID);
															}
															found = true;
															break;
														}
													}
													if (found)
													{
														break;
													}
												}
											}
										}
									}
									// Removal happens after the scan, so ori_circ.Components is
									// not changed while it is enumerated.
									foreach (FTComponent moved_object in moved_objects)
									{
										ori_circ.Components.Remove(moved_object);
									}
								}
								catch { }

								// reconnect lines and create interruption points
								try
								{
									List<FTLine> reconnected_lines = new List<FTLine>();
									foreach (FTCircuit circuit in local_circuit_list)
									{
										// A snapshot is iterated, because restoring lines adds
										// display objects to circuit.Components.
										foreach (FTComponent circuit_comp in new List<FTComponent>(circuit.Components))
										{
											foreach (FTConnector con in circuit_comp.GetAllConnectors())
											{
												Int64 con_id = con.ID;
												if (!con_pos.ContainsKey(con_id) && clone_to_original_connector.ContainsKey(con))
												{
													con_id = clone_to_original_connector[con].ID;
												}
												if (connected_connectors.ContainsKey(con_id))
												{
													FTConnector other_con = connected_connectors[con_id];
													FTConnector line_con = null;
													FTLine line = null;
													List<FTComponent> line_objects = null;
													// The line is looked up under whichever side owned
													// it when the cut was recorded.
													if (connected_lines.ContainsKey(con_id))
													{
														line_con = con;
														line = connected_lines[con_id];
														if (line_display_objects.ContainsKey(con_id))
														{
															line_objects = line_display_objects[con_id];
														}
													}
													else if (connected_lines.ContainsKey(other_con.ID))
													{
														line_con = other_con;
														line = connected_lines[other_con.ID];
														if (line_display_objects.ContainsKey(other_con.ID))
														{
															line_objects = line_display_objects[other_con.ID];
														}
													}
													if (line != null)
													{
														// If the partner is not in this circuit but has a
														// clone, the clone is used; partners that now share
														// the circuit get their link and line back.
														if (!circuit.Components.Contains(other_con.component) && original_to_clone_connector.ContainsKey(other_con))
														{
															other_con = original_to_clone_connector[other_con];
														}
														if (other_con != null && circuit.Components.Contains(other_con.component))
														{
															line_con.line = line;
															line.connector = line_con;
															con.connection = other_con;
															other_con.connection = con;
															reconnected_lines.Add(line);
															// dx is how far this component moved in the split.
															// The line's display objects are shifted by it, and
															// the smallest dx per partner's top-level parent is
															// kept.
															double dx = circuit_comp.GraphProps.origin.X - circuit_comp.GraphProps.old_origin.X;
															FTComponent other_top = other_con.component.GetTopLevelParent();
															if (!display_objects_offset.ContainsKey(other_top) || display_objects_offset[other_top] > dx)
															{
																display_objects_offset[other_top] = dx;
															}
															if (line_objects != null)
															{
																circuit.Components.AddRange(line_objects);
																foreach (FTComponent line_object in line_objects)
																{
																	line_object.GroupParent = null;
																	line_object.Move(dx, 0);
																	// Re-parenting to the line, and restoring line.text,
																	// relink the display objects that were detached when
																	// the line was cut.
																	line_object.parent = line;
																	if (is_line_id_display_object.Contains(line_object.ID))
																	{
																		line.text = line_object;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
									foreach (FTComponent top_parent in display_objects_offset.Keys)
									{
										// Saved children of outside parents are shifted once, by
										// the smallest recorded offset; zero offsets are skipped.
										if (moved_children.ContainsKey(top_parent.ID) && !FTCompare.IsZero(display_objects_offset[top_parent]))
										{
											foreach (FTComponent child in moved_children[top_parent.ID])
											{
												child.GraphProps.origin.Offset(display_objects_offset[top_parent], 0);
											}
										}
									}
									foreach (FTLine line in reconnected_lines)
									{
										// Reconnected lines still end at the old partner position,
										// so AdjustLine bends them onto the partner connector.
										AdjustLine(line);
									}
									foreach (FTCircuit circuit in local_circuit_list)
									{
										foreach (FTComponent circuit_comp in new List<FTComponent>(circuit.Components))
										{
											foreach (FTConnector con in circuit_comp.GetAllConnectors())
											{
												Int64 con_id = con.ID;
												if (!con_pos.ContainsKey(con_id) && clone_to_original_connector.ContainsKey(con))
												{
													con_id = clone_to_original_connector[con].ID;
												}
												if (con.Interruption)
												{
													FTComponent ip = null;
													FTLine line = null;
													connected_lines.TryGetValue(con_id, out line);
													string guid = null;
													bool is_left;
													// Connectors marked by
													// HandleInterruptionOfConnectedObjects get
													// interruption points, top and bottom included. The
													// guid on the connector's own side is preferred over
													// the partner's.
													if (interruption_guids_to_external_connectors.ContainsKey(con_id))
													{
														ip = AddInterruptionPoint(circuit, con, guid = interruption_guids_to_external_connectors[con_id], true, -1, out is_left);
													}
													else if (interruption_guids_of_external_connectors.ContainsKey(con_id))
													{
														ip = AddInterruptionPoint(circuit, con, guid = interruption_guids_of_external_connectors[con_id], true, -1, out is_left);
													}
													if (ip != null)
													{
														// When the cut line belongs to this connector, the
														// original line is kept: it takes the new line's
														// points and connector, and its designation text is
														// recreated with the old orientation, colour and
														// font.
														if (line != null)
														{
															foreach (FTConnector ip_con in ip.GetAllConnectors())
															{
																if (ip_con.line != null)
																{
																	line.GraphProps.point = ip_con.line.GraphProps.point;
																	line.connector = ip_con;
																	ip_con.line = line;
																	try
																	{
																		if (line.text != null)
																		{
																			FTComponent old_text = line.text;
																			FTComponent new_text = line.CreateDesignationText(circuit, old_text.GraphProps.text_box.orientation != 0, prj, true);
																			new_text.GraphProps.text_box.orientation = old_text.GraphProps.text_box.orientation;
																			new_text.GraphProps.text_box.color = old_text.GraphProps.text_box.color;
																			new_text.GraphProps.text_box.font = old_text.GraphProps.text_box.font;
																		}
																		break;
																	}
																	catch
																	{
																		break;
																	}
																}
															}
														}
														else if (guid != null && guids_of_splitted_lines.ContainsKey(guid))
														{
															FTLine splitted_line = guids_of_splitted_lines[guid];
															if (splitted_line != null)
															{
																foreach (FTConnector ip_con in ip.GetAllConnectors())
																{
																	if (ip_con.line != null)
																	{
																		FTLine new_line = ip_con.line;
																		new_line.structfunc = splitted_line.structfunc.Clone();
																		new_line.designation = splitted_line.designation;
																		new_line.GraphProps.color = splitted_line.GraphProps.color;
																		new_line.GraphProps.thickness = splitted_line.GraphProps.thickness;
																		new_line.GraphProps.style = splitted_line.GraphProps.style;
																		try
																		{
																			if (splitted_line.text != null)
																			{
																				FTComponent old_text = splitted_line.text;
																				FTComponent new_text = new_line.CreateDesignationText(circuit, old_text.GraphProps.text_box.orientation != 0, prj, true);
																				new_text.GraphProps.text_box.orientation = old_text.GraphProps.text_box.orientation;
																				new_text.GraphProps.text_box.color = old_text.GraphProps.text_box.color;
																				new_text.GraphProps.text_box.font = old_text.GraphProps.text_box.font;
																			}
																			break;
																		}
																		catch
																		{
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
								catch { }

								foreach (FTCircuit circuit in mem.Keys)
								{
									// New circuits are marked modified, lose the temporary
									// attribute and get their final layer number before their tree
									// node reloads them.
									circuit.modified = true;
									foreach (FTComponent circuit_comp in circuit.Components)
									{
										circuit_comp.RemoveAttribute("$tmp_ID$");
										circuit_comp.modified = true;
									}
									circuit.layer_no = prj.GetNextLayerNo(node, circuit.layer_no);
									mem[circuit].reload_from_project(circuit);
								}
								foreach (FTComponent comp in ori_circ.Components)
								{
									// The temporary tag is removed from the original too, so it
									// does not remain once the split is done.
									comp.RemoveAttribute("$tmp_ID$");
								}
								Dictionary<Int64, FTComponent> new_display_objects_to_move = new Dictionary<Int64, FTComponent>();
								foreach (FTComponent move_disp_obj in moved_display_objects)
								{
									new_display_objects_to_move[move_disp_obj.ID] = move_disp_obj.Clone(false, false, false);
								}
								foreach (FTComponent tf_display_object in moved_display_objects)
								{
									try
									{
										// Each moved display object gets back the Y of the clone
										// taken just above, when text and format match.
										if (new_display_objects_to_move[tf_display_object.ID].GraphProps.text_box.txt == tf_display_object.GraphProps.text_box.txt && new_display_objects_to_move[tf_display_object.ID].GraphProps.text_box.txt_format == tf_display_object.GraphProps.text_box.txt_format)
										{
											tf_display_object.GraphProps.origin.Y = new_display_objects_to_move[tf_display_object.ID].GraphProps.origin.Y;
										}
									}
									catch { }
								}
								ori_circ.SetChangedFlag();
							}
							// The dialog runs first. The undo step is saved before UpdateCircuits
							// changes anything, so the Undo in the catch can restore the original.
							SplitF.RunDialog();
                            ori_circ.SaveUndoStep();
                            UpdateCircuits();
                            {
								// Regular circuits, neither global nor on-page, are renumbered 1,
								// 2, 3 in project order; this replaces the numbers given to the
								// new circuits.
								int s2 = 1;
								foreach (FTCircuit circ2 in prj.circuits)
								{
									if (circ2.is_global_circuit == false && circ2.is_onpage_circuit == false)
									{
										circ2.layer_no = (s2++).ToString();
									}
								}
								ret_value = true;
							}
						}
						catch
						{
							// Any failure during the split reverts the original circuit to the
							// saved undo step; new circuits already created are not touched here.
							ori_circ.Undo();
						}
						finally
						{
                            if (!save_changed_flag)
                            {
                                // The original circuit is re-sorted by layer only when it was not
                                // already in the sorted state before the split.
                                ori_circ.ResortCompsByLayer();
                            }
                        }
					}
				}
			}
			catch { }
			return ret_value;
		}
	}
}
