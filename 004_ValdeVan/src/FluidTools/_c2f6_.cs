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
	public static partial class _c2f6_
	{
		/// <summary>One page of the distribution: its clusters (each a list of objects) and their joint rectangle.</summary>
		public class _c2f7_
		{
			public RectangleD _f5403_;
			public List<List<FTComponent>> Clusters = new List<List<FTComponent>>();
		}

		/// <summary>
		/// Whether the object belongs to the cluster: a text by its owner, a group by any member, any other object by the
		/// "$tmp_ID$" attribute set before splitting.
		/// </summary>
		public static bool _f22c8_(FTComponent comp, Dictionary<long, FTComponent> cluster_comps)
		{
			try
			{
				if (comp._f358f_ == FTObject.ObjectType.Text && comp.parent != null)
				{
					if (comp.parent is FTComponent && _f22c8_((FTComponent)comp.parent, cluster_comps))
						return true;
					if (comp.parent is FTConnector && _f22c8_(((FTConnector)comp.parent).component, cluster_comps))
						return true;
				}
				else
				{
					if (comp._f3977_ != null)
						foreach (FTComponent member in comp._f3977_)
							if (_f22c8_(member, cluster_comps))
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
				if (comp._f358f_ != FTObject.ObjectType.Component) continue;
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
		public static void _f22cb_(FTComponent attrib_text, FTCircuit._c162_<FTComponent> move_comps_lst, bool is_ident_code)
		{
			try
			{
				RectangleD r = ClusterExtent(move_comps_lst);
				attrib_text.GraphProps.state = FTComponent.ComponentGraphics._f361c_.Normal;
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
		/// group, or null when there are fewer than two. Texts attached to an object are left out (they move with it).
		/// </summary>
		public static FTComponent _f22d1_(Dictionary<long, FTComponent> move_comps, FTCircuit circ, long project_id)
		{
			try
			{
				HashSet<FTComponent> parents = new HashSet<FTComponent>();
				foreach (FTComponent comp in move_comps.Values)
				{
					bool attached_text = comp._f358f_ == FTObject.ObjectType.Text && comp.parent != null && !(comp.parent is FTConnector) && comp.GroupParent == null;
					if (attached_text || comp.GraphProps.layer <= 0) continue;
					parents.Add(comp._f399d_());
				}
				if (parents.Count > 1)
				{
					FTComponent group = new FTComponent(FTObject.ObjectType._e166_, circ.FindComponent(project_id), true);
					group._f3977_ = new FTCircuit._c162_<FTComponent>(parents);
					group.GraphProps.state = FTComponent.ComponentGraphics._f361c_.Normal;
					circ.Components.Add(group);
					FTCircuit._f32ca_(circ.Components);
					group._f39ac_();
					return group;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// The objects to move for a page and by how much: every object of its clusters with its group parents and their
		/// children; the n-th cluster is shifted by n times <paramref name="cl_offset"/>.
		/// </summary>
		public static void _f22d2_(Dictionary<long, FTComponent> comp_IDs, _c2f7_ clusters, Dictionary<long, FTComponent> move_comps, Dictionary<long, double> comp_offset, double cl_offset)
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
							if (parent._f3977_ != null)
							{
								foreach (FTComponent child in parent._f3977_)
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
	}
}
