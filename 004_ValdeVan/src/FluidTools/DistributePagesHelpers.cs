using System;
using System.Collections.Generic;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The helpers of "distribute the drawing over pages" (MainFrame, DistributePagesDialog): the user clusters of the
	/// dialog and the moving / grouping of a cluster's objects. FTTools.cs holds another version's copy of these
	/// helpers (same order: ParentInCluster, ..., InsertAttributLink, ..., GroupClipClusterObject, Calc_move_comps_lst);
	/// they are written here for this version's model.
	/// </summary>
	public static partial class DistributePagesHelpers
	{
		/// <summary>One page of the distribution: its clusters (each a list of objects) and their joint rectangle.</summary>
		public class PageClusters
		{
			public RectangleD Bounding;
			public List<List<FTComponent>> Clusters = new List<List<FTComponent>>();
		}

		/// <summary>
		/// Whether the object belongs to the cluster: a text by its owner, a group by any member, any other object by the
		/// "$tmp_ID$" attribute set before splitting.
		/// </summary>
		public static bool ParentInCluster(FTComponent comp, Dictionary<long, FTComponent> cluster_comps)
		{
			try
			{
				if (comp.ClassType == FTObject.ObjectType.Text && comp.parent != null)
				{
					if (comp.parent is FTComponent && ParentInCluster((FTComponent)comp.parent, cluster_comps))
						return true;
					if (comp.parent is FTConnector && ParentInCluster(((FTConnector)comp.parent).component, cluster_comps))
						return true;
				}
				else
				{
					if (comp.group_members != null)
						foreach (FTComponent member in comp.group_members)
							if (ParentInCluster(member, cluster_comps))
								return true;
					long id;
					string s = comp.GetAttributeValue("$tmp_ID$");
					if (!string.IsNullOrEmpty(s) && long.TryParse(s, out id) && cluster_comps.ContainsKey(id))
						return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>The joint rectangle of the components (not texts or lines) of a list.</summary>
		private static RectangleD ClusterExtent(IEnumerable<FTComponent> comps)
		{
			RectangleD r = new RectangleD();
			bool first = true;
			foreach (FTComponent comp in comps)
			{
				if (comp.ClassType != FTObject.ObjectType.Component) continue;
				RectangleD b = comp.GraphProps.GetRealExtent();
				if (first) { r = b; first = false; }
				else r.Combine(b);
			}
			return r;
		}

		/// <summary>
		/// Places an attribute text of a moved cluster: an ident code centred above the cluster, another text left above
		/// it, at least 48 units from the left edge.
		/// </summary>
		public static void InsertAttributLink(FTComponent attrib_text, FTCircuit.ComponentList<FTComponent> move_comps_lst, bool is_ident_code)
		{
			try
			{
				RectangleD r = ClusterExtent(move_comps_lst);
				attrib_text.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
				if (is_ident_code)
					attrib_text.GraphProps.origin = new PointD(r.Left + r.Width / 2.0 - attrib_text.GraphProps.extent.Width / 2.0, attrib_text.GraphProps.origin.Y);
				else
					attrib_text.GraphProps.origin = new PointD(r.Left - attrib_text.GraphProps.extent.Width - 8.0, r.Top - attrib_text.GraphProps.extent.Height);
				if (attrib_text.GraphProps.origin.X < 48.0)
					attrib_text.GraphProps.origin = new PointD(Math.Max(48.0, r.Left), attrib_text.GraphProps.origin.Y);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Groups the moved objects of a page (their top parents on layers above 0) so they stay together; returns the new
		/// group, or null when there are fewer than two.
		/// </summary>
		public static FTComponent GroupClipClusterObject(FTCircuit.ComponentList<FTComponent> move_comps, FTCircuit circ, long project_id)
		{
			try
			{
				HashSet<FTComponent> parents = new HashSet<FTComponent>();
				foreach (FTComponent comp in move_comps)
					if (comp.GraphProps.layer > 0)
						parents.Add(comp._f399d_());
				if (parents.Count > 1)
				{
					FTComponent group = new FTComponent(FTObject.ObjectType._e166_, circ.FindComponent(project_id), true);
					group.group_members = new FTCircuit.ComponentList<FTComponent>(parents);
					group.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
					circ.Components.Add(group);
					FTCircuit.RepairGroupLinks(circ.Components);
					group.RefreshLayerList();
					return group;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>As above for the moved objects by id; texts attached to an object are left out (they move with it).</summary>
		public static FTComponent GroupClipClusterObject(Dictionary<long, FTComponent> move_comps, FTCircuit circ, long project_id)
		{
			FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
			foreach (FTComponent comp in move_comps.Values)
				if (!(comp.ClassType == FTObject.ObjectType.Text && comp.parent != null && !(comp.parent is FTConnector) && comp.GroupParent == null))
					list.Add(comp);
			return GroupClipClusterObject(list, circ, project_id);
		}

		/// <summary>
		/// The objects to move for a page and by how much: every object of its clusters with its group parents and their
		/// children; the n-th cluster is shifted by n times <paramref name="cl_offset"/>.
		/// </summary>
		public static void Calc_move_comps_lst(Dictionary<long, FTComponent> comp_IDs, PageClusters clusters, Dictionary<long, FTComponent> move_comps, Dictionary<long, double> comp_offset, double cl_offset)
		{
			try
			{
				move_comps.Clear();
				comp_offset.Clear();
				double cluster_offset = 0;
				foreach (List<FTComponent> cluster in clusters.Clusters)
				{
					foreach (FTComponent comp in cluster)
					{
						FTComponent move_comp = comp_IDs[comp.ID];
						for (FTComponent parent = move_comp; parent != null; parent = parent.GroupParent)
						{
							move_comps[parent.ID] = parent;
							comp_offset[parent.ID] = cluster_offset;
							if (parent.group_members != null)
							{
								foreach (FTComponent child in parent.group_members)
								{
									move_comps[child.ID] = child;
									comp_offset[child.ID] = cluster_offset;
								}
							}
						}
					}
					cluster_offset += cl_offset;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Makes a line end at the connector it is connected to again after one end moved: the last two points are moved
		/// so that an orthogonal last bend stays orthogonal. Line points are relative to the start connector.
		/// </summary>
		public static void AdjustLine(FTLine line)
		{
			try
			{
				FTConnector conn1 = line.connector;
				FTConnector conn2 = conn1.connection;
				List<PointD> pt = line.GraphProps.point;
				int n = pt.Count;
				PointD end = new PointD(conn2.Center.X - conn1.Center.X, conn2.Center.Y - conn1.Center.Y);
				if (n < 1 || (FTCompare._f3bf1_(pt[n - 1].X, end.X) && FTCompare._f3bf1_(pt[n - 1].Y, end.Y)))
					return;
				if (n > 2)
				{
					bool last_vertical = FTCompare._f3bf1_(pt[n - 1].X, pt[n - 2].X);
					bool before_vertical = FTCompare._f3bf1_(pt[n - 2].X, pt[n - 3].X);
					if (last_vertical && !before_vertical)
						pt[n - 2] = new PointD(end.X, pt[n - 2].Y);
					else if (!last_vertical && before_vertical)
						pt[n - 2] = new PointD(pt[n - 2].X, end.Y);
				}
				pt[n - 1] = end;
			}
			catch
			{
			}
		}

		/// <summary>A copy of the ident code text of a cluster, placed above the cluster and attached to its first object.</summary>
		public static void CopyIdentTextToCluster(FTComponent text, FTCircuit circ, FTCircuit.ComponentList<FTComponent> move_comps_lst)
		{
			CopyTextToCluster(text, circ, move_comps_lst, true);
		}

		/// <summary>A copy of the designation text of a cluster, placed left above the cluster and attached to its first object.</summary>
		public static void CopyDesignationTextToCluster(FTComponent designation_text, FTCircuit circ, FTCircuit.ComponentList<FTComponent> move_comps_lst)
		{
			CopyTextToCluster(designation_text, circ, move_comps_lst, false);
		}

		private static void CopyTextToCluster(FTComponent text, FTCircuit circ, FTCircuit.ComponentList<FTComponent> move_comps_lst, bool is_ident_code)
		{
			try
			{
				FTComponent copy = text.Clone(true, true, true);
				// "O" and the id keep the copy's designation unique and mark it as not required.
				copy.designation = "O" + copy.ID;
				InsertAttributLink(copy, move_comps_lst, is_ident_code);
				copy.attached_object = move_comps_lst[0];
				circ.Components.Add(copy);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Puts an interruption point (a junction of the INTx style, 24 units outward on the open side of the connector)
		/// at a free connector where a line was cut at a page border, connects it and labels it (its designation). Top and
		/// bottom connectors get one only with also_vertical. is_left: the point lies left of the connector.
		/// </summary>
		public static FTComponent AddInterruptionPoint(FTCircuit circ, FTConnector con, string label, bool also_vertical, long project_id, out bool is_left)
		{
			FTComponent ip_comp = null;
			is_left = false;
			try
			{
				FTConnector.Pos p = con.GetPosition();
				PointD c = con.Center;
				FTComponent parent = circ.FindComponent(project_id);
				if (p == FTConnector.Pos.Left)
				{
					is_left = true;
					ip_comp = circ.CreateTriConComp(con.ConnectionType, c.X - 24.0, c.Y, FTComponent.ComponentGraphics.TriConStyle.INTL, false, parent);
				}
				else if (p == FTConnector.Pos.Right)
					ip_comp = circ.CreateTriConComp(con.ConnectionType, c.X + 24.0, c.Y, FTComponent.ComponentGraphics.TriConStyle.INTR, false, parent);
				else if (also_vertical && p == FTConnector.Pos.Bottom)
					ip_comp = circ.CreateTriConComp(con.ConnectionType, c.X, c.Y + 24.0, FTComponent.ComponentGraphics.TriConStyle.INTB, false, parent);
				else if (also_vertical && p == FTConnector.Pos.Top)
					ip_comp = circ.CreateTriConComp(con.ConnectionType, c.X, c.Y - 24.0, FTComponent.ComponentGraphics.TriConStyle.INTT, false, parent);
				if (ip_comp != null)
				{
					ip_comp.GraphProps.layer = con.component.GraphProps.layer;
					ip_comp.designation = label;
					FTConnector new_con = ip_comp.GetAllConnectors()[0];
					new_con.Connect(con, new PointD[] { new PointD(0, 0), new PointD(con.Center.X - new_con.Center.X, con.Center.Y - new_con.Center.Y) }, true, false);
				}
			}
			catch
			{
			}
			return ip_comp;
		}

		/// <summary>
		/// Cuts the connection of con (on the page being split) with c_con (ending up on another page): keeps the line
		/// and its texts by the connector holding it, the partner by con's id, and gives both ends the same new reference
		/// (a guid) under which the cut line is kept.
		/// </summary>
		public static void HandleInterruptionOfConnectedObjects(Dictionary<long, FTLine> connected_lines, Dictionary<long, List<FTComponent>> line_display_objects, HashSet<long> is_line_id_display_object, Dictionary<long, FTConnector> connected_connectors, Dictionary<long, string> interruption_guids_to_external_connectors, Dictionary<long, string> interruption_guids_of_external_connectors, Dictionary<string, FTLine> guids_of_splitted_lines, FTConnector con, FTConnector c_con)
		{
			connected_connectors[con.ID] = c_con;
			// The line belongs to whichever end holds it.
			FTConnector found_con = con.line != null ? con : con.connection;
			FTLine line = found_con.line;
			connected_lines[found_con.ID] = line;
			line_display_objects[found_con.ID] = new List<FTComponent>(line._f351d_());
			if (line._f34ef_ != null)
				is_line_id_display_object.Add(line._f34ef_.ID);
			con.Disconnect();
			string guid = Guid.NewGuid().ToString();
			interruption_guids_of_external_connectors[c_con.ID] = guid;
			interruption_guids_to_external_connectors[con.ID] = guid;
			guids_of_splitted_lines[guid] = line;
		}
	}
}
