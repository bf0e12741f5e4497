using GalriVia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FluidTools
{
	// 20250605 - specialized TreeView class to enhance the display of the project tree.
	public partial class ProjectTreeView : TreeView, IEnumerable
	{
		/// <summary>
		/// After the base handling, a horizontal wheel message (0x020E) has its result set to 1
		/// whatever the base class returned; all other messages keep the base result.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == 0x020E)
			{ // WM_MOUSEHWHEEL
				m.Result = (IntPtr)1;
			}
		}

		// 20250715
		ImageList _image_list = null;
		/// <summary>
		/// The list is only stored here; Refill assigns it to ImageList before rebuilding, and
		/// BuildTreeNodes uses its presence to decide whether group nodes get icons 0 and 1 and
		/// other nodes reuse their icon when selected.
		/// </summary>
		public void SetImageList(ImageList imgage_list)
		{
			_image_list = imgage_list;
		}

		// 20250624 - flatten the tree for enumeration
		private void Flatten(TreeNode tree, List<TreeNode> list)
		{
			// Pre-order: a node is added before its children, so parents always come before their
			// descendants in the list; Refill's expansion pass depends on that order.
			list.Add(tree);
			if (tree.Nodes != null)
			{
				foreach (TreeNode child in tree.Nodes)
				{
					Flatten(child, list);
				}
			}
		}

		// 20250718
		IEnumerator IEnumerable.GetEnumerator()
		{
			// The whole flattened list is built before anything is yielded, so every node is
			// visited in pre-order, collapsed ones included, and nodes added or removed while the
			// caller loops are not seen. This is what foreach over this walks in Refill.
			if (Nodes != null)
			{
				List<TreeNode> list = new List<TreeNode>();
				foreach (TreeNode top in Nodes)
				{
					Flatten(top, list);
				}
				foreach (TreeNode item in list)
				{
					yield return item;
				}
			}
		}

		// 20250718
		public GalriVia.FTTreeNode SelectedProjectNode
		{ // return the selected project or folder node
			get
			{
				// The checks use exact types, so tags of types derived from FTProject or
				// FTTreeNode fall through to null. In a tree built by Refill only the root carries
				// the project, so selecting the root returns the project's circuit_tree and other
				// nodes give null.
				TreeNode selected = SelectedNode;
				if (selected != null)
				{
					if (selected.Tag != null)
					{
						if (selected.Tag.GetType() == typeof(GalriVia.FTProject))
						{
							return ((GalriVia.FTProject)selected.Tag).circuit_tree;
						}
						else if (selected.Tag.GetType() == typeof(GalriVia.FTTreeNode))
						{
							return (GalriVia.FTTreeNode)selected.Tag;
						}
					}
				}
				return null;
			}
		}

		// 20250519 - return selected circuit(page)
		public GalriVia.FTCircuit SelectedCircuit
		{
			get
			{
				TreeNode tree_node = SelectedNode;
				if (tree_node != null && tree_node.Tag != null)
				{
					// A node tagged with a bare long ID is resolved through its parent node
					// instead.
					if (tree_node.Tag is long && tree_node.Parent != null)
					{
						tree_node = tree_node.Parent;
					}
					if (tree_node.Tag != null && tree_node.Tag.GetType() == typeof(TreeItem))
					{
						TreeItem item = (TreeItem)tree_node.Tag;
						// Group nodes carry negative IDs, so ID > 0 excludes them. The circuit is
						// looked up by the item's ID in the project held by the first root node,
						// and null comes back when no page has that ID.
						if (item.ID > 0 && Nodes[0].Tag != null && Nodes[0].Tag is GalriVia.FTProject)
						{
							GalriVia.FTCircuit circ = ((GalriVia.FTProject)Nodes[0].Tag).FindCircuit(item.ID);
							if (circ != null)
							{
								return circ;
							}
						}
					}
				}
				return null;
			}
		}

		// 20250527 - helper to return currently selected object node in project tree
		public GalriVia.FTObject SelectedObject
		{
			get
			{
				TreeNode tree_node = SelectedNode;
				if (tree_node != null && tree_node.Tag != null)
				{
					if (tree_node.Tag is long && tree_node.Parent != null)
					{
						tree_node = tree_node.Parent;
					}
					if (tree_node.Tag != null && tree_node.Tag.GetType() == typeof(TreeItem))
					{
						TreeItem item = (TreeItem)tree_node.Tag;
						if (item.ID > 0 && Nodes[0].Tag != null && Nodes[0].Tag is GalriVia.FTProject)
						{
							GalriVia.FTCircuit circ = null;
							// _f2fe1_ also reports the page on which the object was found, and the
							// object is returned only when both the object and that page are
							// non-null.
							GalriVia.FTObject obj = ((GalriVia.FTProject)Nodes[0].Tag)._f2fe1_(item.ID, out circ); // A-456 - we need to know the page on which we found the component - don't simply assume it's the current page!
							if (obj != null && circ != null)
							{
								return obj;
							}
						}
					}
				}
				return null;
			}
		}

		// 20250715 - currently selected object is a component?
		public GalriVia.FTComponent SelectedComponent
		{
			get
			{
				GalriVia.FTObject obj = SelectedObject;
				// This is a type filter over SelectedObject: is also accepts subclasses, and any
				// other object type or no selection yields null.
				if (obj != null && obj is GalriVia.FTComponent)
				{
					return (GalriVia.FTComponent)obj;
				}
				return null;
			}
		}

		// 20250715 - currently selected object is a connector?
		public GalriVia.FTConnector SelectedConnector
		{
			get
			{
				GalriVia.FTObject obj = SelectedObject;
				// Same pattern as SelectedComponent, for connectors.
				if (obj != null && obj is GalriVia.FTConnector)
				{
					return (GalriVia.FTConnector)obj;
				}
				return null;
			}
		}

		// 20250715 - currently selected object is a line?
		public GalriVia.FTLine SelectedLine
		{
			get
			{
				GalriVia.FTObject obj = SelectedObject;
				// Same pattern again, for lines.
				if (obj != null && obj is GalriVia.FTLine)
				{
					return (GalriVia.FTLine)obj;
				}
				return null;
			}
		}

		// 20250623 - disabled helper, always returns -1
		public long SelectedObjectID
		{
			get
			{
				return -1;
			}
		}

		// 20250716
		public void SelectCircuit(GalriVia.FTCircuit circ)
		{
			try
			{
				// Searches from the first root node by file name, matching either a node tagged
				// with that FTCircuit or a page node whose tool tip holds the file name. An empty
				// tree or a null circ throws and is swallowed, leaving the selection unchanged.
				TreeNode found = FindCircuitNode(Nodes[0], circ.file_name);
				if (found != null)
				{
					SelectedNode = found;
				}
			}
			catch { }
		}
		public void SelectObject(long id)
		{
			try
			{
				// The search is depth-first pre-order. The same ID can occur in several places,
				// for example a component under the main components and again under a line, and
				// the first one reached is selected.
				TreeNode found = FindNodeByID(Nodes[0], id);
				if (found != null)
				{
					SelectedNode = found;
				}
			}
			catch { }
		}
		private TreeNode FindNodeByID(TreeNode tree, long id)
		{
			// TreeItem tags match by their ID and bare long tags by value; other tag types never
			// match.
			if ((tree.Tag is TreeItem && ((TreeItem)tree.Tag).ID == id) || (tree.Tag is long && (long)tree.Tag == id))
			{
				return tree;
			}
			foreach (TreeNode node in tree.Nodes)
			{
				TreeNode query = FindNodeByID(node, id);
				if (query != null)
				{
					return query;
				}
			}
			return null;
		}
		private TreeNode FindNodeByTag(TreeNode tree, object tag)
		{
			// Reference equality is tried first, then Equals; for TreeItem tags Equals compares
			// the Tag path strings, so a TreeItem kept from an old tree finds its counterpart in a
			// rebuilt one. A node with a null Tag throws on Equals, and the catch then returns
			// null without searching that node's children.
			try
			{
				// 20250716 - suport find page (circuit) node as well...
				if (tree.Tag == tag || tree.Tag.Equals(tag))
				{
					return tree;
				}
				foreach (TreeNode node in tree.Nodes)
				{
					TreeNode query = FindNodeByTag(node, tag);
					if (query != null)
					{
						return query;
					}
				}
			}
			catch { }
			return null;
		}

		// 20250716 - search for page(s)
		private TreeNode FindCircuitNode(TreeNode tree, string file_name)
		{
			try
			{
				// Page nodes made by AddPageNode carry the circuit's file_name as their tool tip,
				// which is what the TreeItem branch matches.
				if (tree.Tag != null && ((tree.Tag is GalriVia.FTCircuit && ((GalriVia.FTCircuit)tree.Tag).file_name == file_name) || (tree.Tag is TreeItem && ((TreeItem)tree.Tag).tool_tip == file_name)))
				{
					return tree;
				}
				foreach (TreeNode node in tree.Nodes)
				{
					TreeNode query = FindCircuitNode(node, file_name);
					if (query != null)
					{
						return query;
					}
				}
			}
			catch { }
			return null;
		}

		// true if a component node refers to a component no longer present on its page
		public bool HasStaleNodes(TreeNode tree)
		{
			try
			{
				// Only nodes tagged with a bare long ID whose parent is tagged with an FTCircuit
				// are checked, and each such ID must still be found by FindComponent on that
				// circuit. Trees built by BuildTreeNodes tag their nodes with the project or with
				// TreeItem objects, so they report false. Any exception also ends in false.
				foreach (TreeNode node in tree.Nodes)
				{
					if (node.Tag != null && node.Tag is long && node.Parent != null && node.Parent.Tag != null && node.Parent.Tag is GalriVia.FTCircuit)
					{
						GalriVia.FTCircuit circ = (GalriVia.FTCircuit)node.Parent.Tag;
						long id = (long)node.Tag;
						if (circ.FindComponent(id) != null)
						{
							continue;
						}
						return true;
					}
					if (HasStaleNodes(node))
					{
						return true;
					}
				}
			}
			catch { }
			return false;
		}

		// 20260116 - A-773
		private TreeNode[] BuildTreeNodes(List<TreeItem> Tree, string file_name)
		{
			// Converts the TreeItem model bottom-up: children are built first so each node can be
			// created with its child array. A null list gives null, and an empty list gives an
			// empty array.
			if (Tree == null) { return null; }
			try
			{
				List<TreeNode> list = new List<TreeNode>();
				if (Tree != null && Tree.Count > 0)
				{
					foreach (TreeItem node in Tree)
					{
						if (node != null)
						{
							// A failure deeper down returns null from that call, so the affected
							// node is shown without children rather than the whole build failing.
							TreeNode[] child_nodes = BuildTreeNodes(node.Nodes, file_name);

							string title;
							TreeNode n;
							try
							{
								title = node.text; // Child node tags managed deeper down the call stack.
								// Nodes with children keep their text as it is, while leaves go
								// through TransProg again; texts starting with ~ were already
								// translated in the TreeItem constructor.
								if (child_nodes != null)
								{
									n = new TreeNode(title, child_nodes);
								}
								else
								{
									n = new TreeNode(GalriVia.SharedResources.TransProg(title));
								}

								// A tool tip containing .circ, checked case-insensitively through
								// ToLower, marks a page node with icon 2 before the object type is
								// looked at.
								if (!string.IsNullOrEmpty(node.tool_tip) && node.tool_tip.ToLower().Contains(".circ"))
								{
									n.ImageIndex = 2; // Circuit
								}
								else
								{
									// Iconify
									if (node.object_type == GalriVia.FTObject.ObjectType.Connector)
									{
										n.ImageIndex = 8; // connector
									}
									else if (node.object_type == GalriVia.FTObject.ObjectType.Line)
									{
										n.ImageIndex = 9; // connection
									}
									else if (node.object_type == GalriVia.FTObject.ObjectType._e165_)
									{
										n.ImageIndex = 10; // terminal
									}
									else
									{
										n.ImageIndex = 6; // normal components
									}
								}
							}
							catch
							{
								// If setting the text or icon throws, the node is still created
								// with its children but keeps the default icon.
								n = new TreeNode(node.text, child_nodes);
							}

							// 20250715
							if (_image_list != null)
							{
								// Negative IDs belong to the group nodes created in Refill, which
								// show icon 0, and icon 1 while selected; other nodes show the
								// same icon whether selected or not.
								if (node.ID < 0) // 20250712 - A-444 final
								{
									n.ImageIndex = 0;
									n.SelectedImageIndex = 1;
								}
								else
								{
									n.SelectedImageIndex = n.ImageIndex;
								}
							}

							n.ToolTipText = node.tool_tip;

							// Tag auf das Node-Objekt setzen, NICHT auf ID.
							n.Tag = node;

							list.Add(n);
						}
					}
				}
				return list.ToArray();
			}
			catch
			{
			}
			return null;
		}

		// 20250527
		private bool IndexNodes(TreeNode tree, Dictionary<string, TreeNode> index)
		{
			try
			{
				// Keys come from Tag.ToString(): the tab-separated ID path for TreeItem tags and
				// the project's ToString for the root. Nodes with equal keys, such as a line
				// reached from two connectors, leave only the last one in the index. A null Tag
				// throws, and the false result makes Refill rebuild completely.
				index[tree.Tag.ToString()] = tree;
				foreach (TreeNode node in tree.Nodes)
				{
					if (!IndexNodes(node, index)) return false;
				}
			}
			catch { return false; }
			return true;
		}
		private TreeNode LookupNode(TreeNode tree, string hash, Dictionary<string, TreeNode> index)
		{
			try
			{
				if (index.ContainsKey(hash)) return index[hash];
			}
			catch { }
			return null;
		}
		private bool MergeNodes(TreeNode t1, TreeNode t2, Dictionary<string, TreeNode> index, List<TreeNode> missing)
		{
			try
			{
				// A-649
				// search t1 (old) in t2 and if not present, collect it...
				// if found, update required things as text and tooltip for t1
				TreeNode node = LookupNode(t2, t1.Tag.ToString(), index);
				if (node != null)
				{
					// update node...
					if (t1.Text != node.Text)
					{
						t1.Text = node.Text;
					}
					if (t1.ToolTipText != node.ToolTipText)
					{
						t1.ToolTipText = node.ToolTipText;
					}
					foreach (TreeNode nd in t1.Nodes)
					{
						if (!MergeNodes(nd, t2, index, missing)) return false;
					}
				}
				else
				{
					// A-649 - collect nodes to remove later (not in enumeration!)
					missing.Add(t1);
				}
			}
			catch { return false; }
			return true;
		}

		// 20250527
		static private void CollectObjects(GalriVia.FTCircuit circ, Dictionary<long, long> terminal_strip_refs, Dictionary<long, long> cable_bundle_refs,
			Dictionary<long, List<long>> sub_comp_refs, Dictionary<long, List<long>> sec_comp_refs,
			Dictionary<long, GalriVia.FTComponent> main_comps, Dictionary<long, GalriVia.FTComponent> sec_comps, Dictionary<long, GalriVia.FTComponent> sub_comps,
			Dictionary<long, GalriVia.FTComponent> terminal_strips, Dictionary<long, GalriVia.FTComponent> terminals, Dictionary<long, GalriVia.FTComponent> cable_bundles,
			Dictionary<long, GalriVia.FTComponent> cables, Dictionary<long, GalriVia.FTComponent> cross_ref_comps, Dictionary<long, GalriVia.FTComponent> pot_comps,
			Dictionary<long, GalriVia.FTComponent> attribute_labels,
			Dictionary<long, GalriVia.FTConnector> connectors, Dictionary<long, GalriVia.FTLine> lines,
			Dictionary<long, GalriVia.FTCircuit> pages, Dictionary<string, List<long>> cross_ref_label_comps, Dictionary<string, List<long>> guids)
		{
			try
			{
				// A component is skipped when invisible unless circ._f2db1_ is set, and always
				// when _f3997_ is set. Skipped components get no page entry and land in no
				// dictionary.
				bool allPages = circ._f2db1_;
				List<GalriVia.FTConnector> connector_buffer = new List<GalriVia.FTConnector>();
				foreach (GalriVia.FTComponent comp in circ.Components)
				{
					// Each component has its own try, so one that throws is skipped and the rest
					// of the page is still collected; entries already written for it stay.
					try
					{
						// 20250616 - A-452 - allow ignoring invisible components/connectors/wires
						if (!allPages && !comp.GraphProps.visible) continue;

						// 20250610
						if (comp._f3997_) continue;

						// 20250527
						pages[comp.ID] = circ;

						// 20250529 - add all connectors and used lines
						var comp_connectors = comp.GetAllConnectors(connector_buffer);
						// Every kept component already has its pages entry at this point. Only
						// visible connectors are recorded: they go into connectors unless the
						// owning component is of class _e164_, while the line of any visible
						// connector goes into lines in both cases.
						foreach (GalriVia.FTConnector con in comp_connectors)
						{
							if (con.GraphProps.visible)
							{
								if (comp.ClassType != GalriVia.FTObject.ObjectType._e164_)
								{
									connectors[con.ID] = con;
								}
								if (con.line != null)
								{
									lines[con.line.ID] = con.line;
								}
							}
						}

						// 20250527
						if (comp._f35a9_)
						{
							// With the enclosing if-else chain, each component falls into at most
							// one category and the first match wins. Secondary components are
							// listed under the ID in _f9de_ and sub components under
							// _f34d7_._f14d8_, and AddComponent later looks both lists up by the
							// main component's ID.
							if (comp._f35ab_)
							{
								main_comps[comp.ID] = comp;
							}
							else if (comp._f35ac_)
							{
								sec_comps[comp.ID] = comp;
								if (!sec_comp_refs.ContainsKey(comp._f9de_))
								{
									sec_comp_refs[comp._f9de_] = new List<long>();
								}
								sec_comp_refs[comp._f9de_].Add(comp.ID);
							}
							else if (comp._f35ad_)
							{
								sub_comps[comp.ID] = comp;
								if (!sub_comp_refs.ContainsKey(comp._f34d7_._f14d8_))
								{
									sub_comp_refs[comp._f34d7_._f14d8_] = new List<long>();
								}
								sub_comp_refs[comp._f34d7_._f14d8_].Add(comp.ID);
							}
						}
						else if (comp.ClassType == GalriVia.FTObject.ObjectType.TerminalStrip)
						{
							terminal_strips[comp.ID] = comp;
							foreach (GalriVia.FTComponent.TerminalStripInfo.TerminalEntry terminal in comp.TerminalStrip.terminals)
							{
								// Each terminal entry with an ID above zero maps back to its
								// strip. Entries with zero or negative IDs are skipped, and a
								// terminal listed in two strips keeps the strip seen last.
								if (terminal._fd4a_ > 0)
								{
									terminal_strip_refs[terminal._fd4a_] = comp.ID;
								}
							}
						}
						else if (comp.ClassType == GalriVia.FTObject.ObjectType._e165_)
						{
							// 20250709 - A-357
							terminals[comp.ID] = comp;
						}
						else if (comp.ClassType == GalriVia.FTObject.ObjectType._e16b_)
						{
							cable_bundles[comp.ID] = comp;
							foreach (GalriVia.FTComponent.HarnessInfo.HarnessCable cable in comp._e16b_.cables)
							{
								// Same mapping for the cables of a bundle, with the same rules for
								// IDs of zero or below and for duplicates.
								if (cable._fd4a_ > 0)
								{
									cable_bundle_refs[cable._fd4a_] = comp.ID;
								}
							}
						}
						else if (comp.ClassType == GalriVia.FTObject.ObjectType.Cable)
						{
							cables[comp.ID] = comp;
						}
						else if (comp.ClassType == GalriVia.FTObject.ObjectType.Text && comp.IsLinkedText)
						{
							attribute_labels[comp.ID] = comp;
						}
						else if (comp.is_cross_reference_object || !string.IsNullOrEmpty(comp._f35c0_))
						{
							cross_ref_comps[comp.ID] = comp;

							// update cross ref list...
							if (!string.IsNullOrEmpty(comp._f35c0_))
							{
								// Components sharing one _f35c0_ value are gathered in a single
								// list, which Refill uses to link cross references to each other
								// without resolving any text.
								if (!cross_ref_label_comps.ContainsKey(comp._f35c0_))
								{
									cross_ref_label_comps[comp._f35c0_] = new List<long>();
								}
								cross_ref_label_comps[comp._f35c0_].Add(comp.ID);
							}
						}
						else if (comp._f35c2_)
						{
							pot_comps[comp.ID] = comp;

							// update potential group list..
							string guid = comp._f3519_(GalriVia.FTConst.PotentialTarget);
							// Potentials with the same non-empty _f3519_ value for PotentialTarget
							// are grouped here; the interruptions branch later links each member
							// to the others in its group.
							if (!string.IsNullOrEmpty(guid))
							{
								if (!guids.ContainsKey(guid))
								{
									guids.Add(guid, new List<long>());
								}
								guids[guid].Add(comp.ID);
							}
						}
					}//try
					catch { }
				}
			}
			catch { }
		}

		// 20250527 - core helper to add a component and all its sub and secondary components (add connectors on request also).
		static private TreeItem AddComponent(TreeItem parent_node, GalriVia.ComponentKinds types, string filter, ObjectBrowserForm.SearchFlags search_options,
			Dictionary<object, bool> matched_nodes, Dictionary<long, List<long>> sub_comp_refs, Dictionary<long, List<long>> sec_comp_refs,
			Dictionary<long, GalriVia.FTComponent> sec_comps, Dictionary<long, GalriVia.FTComponent> sub_comps,
			Dictionary<long, GalriVia.FTCircuit> pages, Dictionary<long, bool> done_components, GalriVia.FTComponent comp)
		{
			try
			{
				// 20250527
				done_components[comp.ID] = true;
				// The component is marked done before anything else, so the secondary and sub
				// lists below cannot add it again, even if references lead back to it. pages must
				// hold its ID; otherwise the lookup throws, the catch returns null and the
				// component is left out.
				GalriVia.FTCircuit circ = pages[comp.ID];

				// add component
				TreeItem node = new TreeItem(null, comp.ID, comp.designation, comp.DKI.description, GalriVia.FTObject.ObjectType.Component);
				// The component node starts detached and is attached to parent_node at the end
				// only if it, or something below it, matches the filter, so filtering can drop
				// whole branches. The connectors group (-8) appears only when connectors are
				// requested and _f3a50_ is positive, and it lists only visible connectors.
				if ((types & GalriVia.ComponentKinds.Connectors) == GalriVia.ComponentKinds.Connectors && comp._f3a50_ > 0)
				{
					// connectors root node
					TreeItem group_root = new TreeItem(node, -8, "~MenuItemSelectionConnectors", "", GalriVia.FTObject.ObjectType.NA);
					foreach (GalriVia.FTConnector con in comp.GetAllConnectors()) // all visible and invisible connectors
					{
						if (con.GraphProps.visible)
						{
							TreeItem n = new TreeItem(group_root, con.ID, GalriVia.SharedResources.TransProg("~ObjectTypeConnector") + ": " + con.designation, con.ConnectionType.ToString(), GalriVia.FTObject.ObjectType.Connector);
						}
					}
				}
				// secondary symbols
				if ((types & GalriVia.ComponentKinds.SecondarySymbols) == GalriVia.ComponentKinds.SecondarySymbols && sec_comp_refs.ContainsKey(comp.ID))
				{
					// secondary symbols root node
					TreeItem group_root = new TreeItem(node, -256, "~MenuItemSelectionSecondarySymbols", "", GalriVia.FTObject.ObjectType.NA);
					// Components already marked done are skipped, but the group node is created
					// anyway and can stay empty. The group is attached to the still detached
					// component node, so its Tag path is fixed as -256 followed by the component's
					// ID alone.
					foreach (long sec_id in sec_comp_refs[comp.ID])
					{
						if (!done_components.ContainsKey(sec_id))
						{
							GalriVia.FTComponent sec_comp = sec_comps[sec_id];
							AddComponent(group_root, types, filter, search_options, matched_nodes, sub_comp_refs, sec_comp_refs, sec_comps, sub_comps, pages, done_components, sec_comp);
						}
					}
				}
				// sub comp symbols
				if ((types & GalriVia.ComponentKinds.SubComponents) == GalriVia.ComponentKinds.SubComponents && sub_comp_refs.ContainsKey(comp.ID))
				{
					// sub components root node
					TreeItem group_root = new TreeItem(node, -32, "~MenuItemSelectionSubComponents", "", GalriVia.FTObject.ObjectType.NA);
					foreach (long sub_id in sub_comp_refs[comp.ID])
					{
						if (!done_components.ContainsKey(sub_id))
						{
							GalriVia.FTComponent sub_comp = sub_comps[sub_id];
							AddComponent(group_root, types, filter, search_options, matched_nodes, sub_comp_refs, sec_comp_refs, sec_comps, sub_comps, pages, done_components, sub_comp);
						}
					}
				}

				// 20250610
				AddPageNode(node, circ);
				// 20250710 - check if item matches filter, if so add
				if (node.Matches(filter, search_options))
				{
					// Matches also looks at all children, so a component is kept when only its
					// page or a connector below it matches. matched_nodes records the node's Tag
					// path after attaching, and only when a filter is set; Refill expands those
					// nodes afterwards.
					parent_node.AddChild(node);
					if (!string.IsNullOrEmpty(filter))
					{
						matched_nodes[node.Tag] = true;
					}
				}
				// The node is returned even when it was filtered out and never attached.
				return node;
			}
			catch { }
			return null;
		}

		// 20250525
		public bool Refill(GalriVia.FTProject project, GalriVia.ComponentKinds types, string filter, ObjectBrowserForm.SearchFlags search_options)
		{ // refills main graph tree
			try
			{
				// Nothing is done and false is returned when the project has no file name or
				// circuit tree; any exception below also ends in false.
				if (project.file_name != null && project.circuit_tree != null)
				{
					// 20250717
					object selectedObject = SelectedNode == null ? null : SelectedNode.Tag;
					// The tags of the selected and top nodes are kept so that the same entries can
					// be found again by TreeItem equality after a full rebuild.
					object topObject = TopNode == null ? null : TopNode.Tag;

					// remember nodes in expanded state, so we can restore this later...
					Hashtable expanded_nodes = new Hashtable();

					// 20250715
					Dictionary<object, bool> matched_nodes = new Dictionary<object, bool>();

					// 20250718
					foreach (TreeNode node in this)
					{
						// For TreeItem nodes the Tag path string is remembered rather than the
						// object, so expansion can be restored on new items whose paths match.
						// Other tags, such as the project on the root, are stored as they are.
						if (node.Tag != null && node.IsExpanded)
						{
							if (node.Tag is TreeItem)
							{
								expanded_nodes[((TreeItem)node.Tag).Tag] = true;
							}
							else
							{
								expanded_nodes[node.Tag] = true;
							}
						}
					}

					// 20250527 - A-424 - setup here later before we clear the tree below...
					if (_image_list != null)
					{
						// BuildTreeNodes chooses icons by _image_list, so the list is applied here
						// before any nodes are replaced.
						ImageList = _image_list;
					}

					// 20250527
					Dictionary<long, long> terminal_strip_refs = new Dictionary<long, long>(); // any terminal of a terminal strip and its strip refers by ID
					Dictionary<long, long> cable_bundle_refs = new Dictionary<long, long>(); // any cable of a cable bundle and its bundle refers by ID
					Dictionary<long, List<long>> sub_comp_refs = new Dictionary<long, List<long>>(); // any main component who has sub comp(s). link holds ID of main comp in ID - holds list of associated sub comps
					Dictionary<long, List<long>> sec_comp_refs = new Dictionary<long, List<long>>(); // any main component who has secondary comp(s). link holds ID of main comp in ID - holds list of associated secondary comps
					Dictionary<long, GalriVia.FTComponent> main_comps = new Dictionary<long, GalriVia.FTComponent>(); // all main components
					Dictionary<long, GalriVia.FTComponent> sec_comps = new Dictionary<long, GalriVia.FTComponent>(); // all secondary symbols
					Dictionary<long, GalriVia.FTComponent> sub_comps = new Dictionary<long, GalriVia.FTComponent>(); // all sub components
					Dictionary<long, GalriVia.FTComponent> terminal_strips = new Dictionary<long, GalriVia.FTComponent>(); // all terminals strips
					Dictionary<long, GalriVia.FTComponent> terminals = new Dictionary<long, GalriVia.FTComponent>(); // all terminals
					Dictionary<long, GalriVia.FTComponent> cable_bundles = new Dictionary<long, GalriVia.FTComponent>(); // all cable bundles
					Dictionary<long, GalriVia.FTComponent> cables = new Dictionary<long, GalriVia.FTComponent>(); // all cables
					Dictionary<long, GalriVia.FTComponent> cross_ref_comps = new Dictionary<long, GalriVia.FTComponent>(); // all cross references
					Dictionary<long, GalriVia.FTComponent> pot_comps = new Dictionary<long, GalriVia.FTComponent>(); // all potentials
					Dictionary<long, GalriVia.FTComponent> attribute_labels = new Dictionary<long, GalriVia.FTComponent>(); // all attribute linked labels
					Dictionary<long, GalriVia.FTConnector> connectors = new Dictionary<long, GalriVia.FTConnector>(); // all conectors of all visible components
					Dictionary<long, GalriVia.FTLine> lines = new Dictionary<long, GalriVia.FTLine>(); // all lines (conectors)
					Dictionary<long, GalriVia.FTCircuit> pages = new Dictionary<long, GalriVia.FTCircuit>(); // mapping components on circuit/page for easy access
					Dictionary<string, List<long>> cross_ref_label_comps = new Dictionary<string, List<long>>(); // mapping cross reference target to component id's
					Dictionary<string, List<long>> guids = new Dictionary<string, List<long>>(); // mapping guid potentials to component id's
					// The root has no parent, so its Tag path is just the circuit tree's ID, and
					// each group node is attached when it is created. Example: with root ID 5, the
					// main components group is -1\t5 and component 42 added to it becomes
					// 42\t-1\t5. Its connectors group was attached while the component was still
					// detached, so it stays -8\t42, because AddChild does not update existing
					// descendants.
					TreeItem root = new TreeItem(null, project.circuit_tree.ID, project.circuit_tree.text, project.file_name, GalriVia.FTObject.ObjectType.NA);
					// Deleted pages (_f2daf_) are not collected, so their components have no pages
					// entry.
					foreach (GalriVia.FTCircuit circ in project.circuit_tree)
					{
						// explore all
						if (!circ._f2daf_) // ignore deleted pages
						{
							CollectObjects(circ, terminal_strip_refs, cable_bundle_refs, sub_comp_refs, sec_comp_refs, main_comps, sec_comps, sub_comps, terminal_strips, terminals,
								cable_bundles, cables, cross_ref_comps, pot_comps, attribute_labels, connectors, lines, pages, cross_ref_label_comps, guids);
						}
					}

					// helper to know if already created...
					Dictionary<long, bool> done_components = new Dictionary<long, bool>();

					// A-777
					if ((types & GalriVia.ComponentKinds.MainComponents) == GalriVia.ComponentKinds.MainComponents)
					{
						// Only main components are walked here; secondary and sub components
						// appear through the reference lists of the component they belong to.
						TreeItem group_root = new TreeItem(root, -1, "~MenuItemSelectionMainComponents", "", GalriVia.FTObject.ObjectType.NA);

						foreach (GalriVia.FTComponent main_comp in main_comps.Values)
						{
							_ = AddComponent(group_root, types, filter, search_options, matched_nodes,
								sub_comp_refs, sec_comp_refs, sec_comps, sub_comps, pages, done_components, main_comp);
						}
					}

					// 20250709 - Terminal im Baum aufnehmen...
					if ((types & GalriVia.ComponentKinds._f122c_) == GalriVia.ComponentKinds._f122c_)
					{
						// terminal strips root node
						TreeItem group_root = new TreeItem(root, -4, "~MenuItemSelectionTerminalStrips", "", GalriVia.FTObject.ObjectType.NA);

						foreach (GalriVia.FTComponent comp in terminal_strips.Values)
						{
							GalriVia.FTCircuit circ_temp = pages[comp.ID];
							// The strip node is built detached and joins the group only if it, or
							// a child, matches the filter. A terminal entry is shown only when it
							// points to a collected terminal component; it is labelled with the
							// entry's Label and gets its page.
							TreeItem terminal_strip_node = new TreeItem(null, comp.ID, comp.designation, comp.DKI.description, GalriVia.FTObject.ObjectType.TerminalStrip);
							if ((types & GalriVia.ComponentKinds.Terminals) == GalriVia.ComponentKinds.Terminals)
							{
								TreeItem terminals_node = new TreeItem(terminal_strip_node, -2, "~MenuItemSelectionTerminals", "", GalriVia.FTObject.ObjectType.NA);

								foreach (GalriVia.FTComponent.TerminalStripInfo.TerminalEntry temp_terminal in comp.TerminalStrip.terminals)
								{
									if (temp_terminal._fd4a_ > 0 && terminals.ContainsKey(temp_terminal._fd4a_))
									{
										TreeItem terminal_node = new TreeItem(terminals_node, temp_terminal._fd4a_,
											GalriVia.SharedResources.TransProg("~TitleElectricalTerminal") + ": " + temp_terminal.Label, temp_terminal.Name, GalriVia.FTObject.ObjectType._e165_);

										if (pages.ContainsKey(temp_terminal._fd4a_))
										{
											AddPageNode(terminal_node, pages[temp_terminal._fd4a_]);
										}
									}
								}
							}

							if (terminal_strip_node.Matches(filter, search_options))
							{
								group_root.AddChild(terminal_strip_node);
								if (!string.IsNullOrEmpty(filter))
								{
									matched_nodes[terminal_strip_node.Tag] = true;
								}
							}
						}
					}

					// 20250715
					if ((types & GalriVia.ComponentKinds.CableBundles) == GalriVia.ComponentKinds.CableBundles)
					{
						// cables root node
						TreeItem group_root = new TreeItem(root, -512, "~MenuItemSelectionCables", "", GalriVia.FTObject.ObjectType.NA);

						foreach (GalriVia.FTComponent comp in cable_bundles.Values)
						{
							GalriVia.FTCircuit circ_temp = pages[comp.ID];
							// Each cable node shows how many wires the referenced cable component
							// lists, or 0 when it has no cable data. The wires group (-4096)
							// appears only when wires are requested and that count is above zero.
							TreeItem cable_strip_node = new TreeItem(null, comp.ID, comp.designation, comp.DKI.description, GalriVia.FTObject.ObjectType._e16b_);
							foreach (GalriVia.FTComponent.HarnessInfo.HarnessCable temp_cable in comp._e16b_.cables)
							{
								if (temp_cable._fd4a_ > 0 && cables.ContainsKey(temp_cable._fd4a_))
								{
									GalriVia.FTComponent subCable = cables[temp_cable._fd4a_];
									int wire_count = 0;

									if (subCable != null && subCable.Cable != null && subCable.Cable.wires != null)
									{
										wire_count = subCable.Cable.wires.Count;
									}
									TreeItem cable_node = new TreeItem(cable_strip_node, temp_cable._fd4a_,
										GalriVia.SharedResources.TransProg("~ElectricCableSymbol") + ": " + wire_count.ToString() + " wires", temp_cable.Name, GalriVia.FTObject.ObjectType.Cable);

									// 20250719 add parsing cable/wire
									if ((types & GalriVia.ComponentKinds.Wires) == GalriVia.ComponentKinds.Wires && wire_count > 0)
									{
										TreeItem wires_node = new TreeItem(cable_node, -4096, "~ElectricWires", "", GalriVia.FTObject.ObjectType.NA);
										foreach (GalriVia.FTComponent.CableInfo.CableWireEntry temp_wire in subCable.Cable.wires)
										{
											// A wire entry is shown only when its ID is a
											// collected line with wire data. The source and target
											// connectors are taken from the wire's two ends only
											// when the end's connector ID is a recorded connector
											// and also appears in that end's ID list.
											if (lines.ContainsKey(temp_wire._f19be_))
											{
												GalriVia.FTLine temp_line = lines[temp_wire._f19be_];
												if (temp_line != null && temp_line.Wire != null)
												{
													GalriVia.FTConnector source_con = null;
													GalriVia.FTConnector target_con = null;

													if (temp_line.Wire._f34ff_._f34fb_ != null && connectors.ContainsKey(temp_line.Wire._f34ff_._f110e_))
													{
														foreach (long con_id in temp_line.Wire._f34ff_._f34fb_)
														{
															if (temp_line.Wire._f34ff_._f110e_ == con_id)
															{
																source_con = connectors[temp_line.Wire._f34ff_._f110e_];
																break;
															}
														}
													}
													if (temp_line.Wire._f34fe_._f34fb_ != null && connectors.ContainsKey(temp_line.Wire._f34fe_._f110e_))
													{
														foreach (long con_id in temp_line.Wire._f34fe_._f34fb_)
														{
															if (temp_line.Wire._f34fe_._f110e_ == con_id)
															{
																target_con = connectors[temp_line.Wire._f34fe_._f110e_];
																break;
															}
														}
													}

													// Each end reads component : connector. For
													// component K1 and connector 13 the source is K1 :
													// 13; a missing component designation gives just the
													// part after it, and a missing connector leaves the
													// label empty. The wire text is the translated
													// title, the line designation with two spaces, then
													// source --> target.
													string source_label = "";
													if (source_con != null)
													{
														if (source_con.component != null && source_con.component.designation != null)
														{
															source_label = source_con.component.designation;
														}
														if (source_con.designation != null)
														{
															source_label = source_label + " : " + source_con.designation;
														}
													}

													string target_label = "";
													if (target_con != null)
													{
														if (target_con.component != null && target_con.component.designation != null)
														{
															target_label = target_con.component.designation;
														}
														if (target_con.designation != null)
														{
															target_label = target_label + " : " + target_con.designation;
														}
													}

													string wire_info = "";
													if (temp_line.designation != null)
													{
														wire_info = temp_line.designation + "  ";
													}

													TreeItem wire_node = new TreeItem(wires_node, temp_wire._f19be_,
														GalriVia.SharedResources.TransProg("~CableWire") + ": " + wire_info + source_label + " --> " + target_label, temp_wire.Name, GalriVia.FTObject.ObjectType.Line);
												}
											}
										}
									}

									if (pages.ContainsKey(temp_cable._fd4a_))
									{
										AddPageNode(cable_node, pages[temp_cable._fd4a_]);
									}
								}
							}
							if (cable_strip_node.Matches(filter, search_options))
							{
								group_root.AddChild(cable_strip_node);
								if (!string.IsNullOrEmpty(filter))
								{
									matched_nodes[cable_strip_node.Tag] = true;
								}
							}
						}
					}

					// interruptions (potentials linked by guid)...
					if ((types & GalriVia.ComponentKinds.Interruptions) == GalriVia.ComponentKinds.Interruptions)
					{
						// interruptions root node
						TreeItem group_root = new TreeItem(root, -64, "~MenuItemSelectionInterruptions", "", GalriVia.FTObject.ObjectType.NA);
						foreach (GalriVia.FTComponent pot_comp in pot_comps.Values)
						{
							GalriVia.FTCircuit pot_circ = pages[pot_comp.ID];
							string guid = pot_comp._f3519_(GalriVia.FTConst.PotentialTarget);
							TreeItem node = new TreeItem(null, pot_comp.ID, pot_comp.GetAttributeValue(GalriVia.FTConst.PotentialDesignation), pot_comp.GetAttributeValue(GalriVia.FTConst.PotentialTarget), GalriVia.FTObject.ObjectType.NA);
							// Each potential with a non-empty target value gets every other member
							// of its group as a child, each with its page. Example: three
							// potentials sharing a value each list the other two, so every pair is
							// shown in both directions.
							if (!string.IsNullOrEmpty(guid) && guids.ContainsKey(guid))
							{
								foreach (long linked_id in guids[guid])
								{
									if (linked_id != pot_comp.ID)
									{
										// guids only ever receives IDs that are also stored in
										// pot_comps, so this lookup finds its key.
										GalriVia.FTComponent linked_comp = pot_comps[linked_id];
										TreeItem child = new TreeItem(node, linked_comp.ID, GalriVia.SharedResources.TransProg("~LabelTarget") + ": " + linked_comp.GetAttributeValue(GalriVia.FTConst.PotentialDesignation), linked_comp.GetAttributeValue(GalriVia.FTConst.PotentialTarget), GalriVia.FTObject.ObjectType.TerminalStrip);
										if (pages.ContainsKey(child.ID))
										{
											AddPageNode(child, pages[child.ID]);
										}
									}
								}
							}
							AddPageNode(node, pot_circ);
							if (node.Matches(filter, search_options))
							{
								group_root.AddChild(node);
								if (!string.IsNullOrEmpty(filter))
								{
									matched_nodes[node.Tag] = true;
								}
							}
						}
					}

					// 20250714
					if ((types & GalriVia.ComponentKinds.CrossReferences) == GalriVia.ComponentKinds.CrossReferences)
					{
						// cross references root node
						TreeItem group_root = new TreeItem(root, -128, "~MenuItemSelectionCrossReferences", "", GalriVia.FTObject.ObjectType.NA);
						foreach (GalriVia.FTComponent temp_strip_comp in cross_ref_comps.Values)
						{
							GalriVia.FTCircuit temp_circ = pages[temp_strip_comp.ID];
							GalriVia.FTComponent ref_comp = temp_strip_comp;
							// For a group of two or more members, the attributes are read from
							// GetFirstComponentHavingElement instead of from the group itself.
							if (temp_strip_comp.group_members != null && temp_strip_comp.group_members.Count >= 2)
							{
								ref_comp = temp_strip_comp.GetFirstComponentHavingElement(); // A-433 - use up to 3rd text (if present)
							}

							string reference = "";
							string label = "";
							if (ref_comp != null)
							{
								reference = ref_comp.GetAttributeValue("Reference");
								label = ref_comp.GetAttributeValue("Label");
								// Falls back to the first text line when the attribute is empty or
								// the text box is not flagged; a missing text box keeps the
								// attribute value.
								if (string.IsNullOrEmpty(reference) || (ref_comp.GraphProps.text_box != null && !ref_comp.GraphProps.text_box.IsLinkedText))
								{
									reference = ref_comp.GraphProps.text_box != null && ref_comp.GraphProps.text_box.TextLines != null && ref_comp.GraphProps.text_box.TextLines.Length > 0 ? ref_comp.GraphProps.text_box.TextLines[0] : "";
								}
							}

							TreeItem node = new TreeItem(null, temp_strip_comp.ID, reference, label, GalriVia.FTObject.ObjectType.NA);
							GalriVia.FTComponent[] refd_comps = null;
							// Components sharing this one's _f35c0_ value are used directly as
							// targets. Only when there are none is the reference resolved, from
							// the text box link IDs or, lacking those, from the reference text; a
							// null ref_comp makes that throw inside the try and leaves no targets.
							if (!string.IsNullOrEmpty(temp_strip_comp._f35c0_) && cross_ref_label_comps.ContainsKey(temp_strip_comp._f35c0_))
							{
								int len = cross_ref_label_comps[temp_strip_comp._f35c0_].Count;
								refd_comps = new GalriVia.FTComponent[len];
								for (int i = 0; i < len; i++)
								{
									refd_comps[i] = cross_ref_comps[cross_ref_label_comps[temp_strip_comp._f35c0_][i]];
								}
							}

							if (refd_comps == null)
							{
								// mmm, resolve on our own...
								//&ref!&
								//&ref!(1)&
								//&ref!(undefined3)&
								//&ref!(xxx)&
								try
								{
									// 20250715 - prefer text props [A-426]
									if (ref_comp.GraphProps.text_box != null && ref_comp.GraphProps.text_box.LinkIds != null)
									{
										refd_comps = GalriVia.FTCircuit.ResolveComponents(ref_comp.GraphProps.text_box.LinkIds, temp_circ, project);
									}
									else
									{
										refd_comps = GalriVia.FTCircuit.ResolveComponents(reference, temp_circ, project);
									}
								}
								catch
								{
								}
							}

							if (refd_comps != null)
							{
								foreach (GalriVia.FTComponent refd_comp in refd_comps)
								{
									// The target list can contain this component itself, and the
									// identity check drops it. Child texts reuse this node's
									// reference and label, not the target's own.
									if (refd_comp != null && temp_strip_comp != refd_comp) // A-304 avoid self-loop
									{
										TreeItem child = new TreeItem(node, refd_comp.ID, GalriVia.SharedResources.TransProg("~LabelTarget") + ": " + reference, label, GalriVia.FTObject.ObjectType.TerminalStrip);
										if (pages.ContainsKey(child.ID))
										{
											AddPageNode(child, pages[child.ID]);
										}
									}
								}
							}
							AddPageNode(node, temp_circ);

							if (node.Matches(filter, search_options))
							{
								group_root.AddChild(node);
								if (!string.IsNullOrEmpty(filter))
								{
									matched_nodes[node.Tag] = true;
								}
							}
						}
					}

					// lines [ 20250715 - same logic as in Find]
					// 20250529 - lines and all connectors needed ...
					if ((types & GalriVia.ComponentKinds.Lines) == GalriVia.ComponentKinds.Lines)
					{
						// connection lines root node
						TreeItem group_root = new TreeItem(root, -16, "~MenuItemSelectionConnectionLines", "", GalriVia.FTObject.ObjectType.NA);
						// Unlike the collection step, this walks every page, deleted ones
						// included, and every connector regardless of visibility. Each connector
						// with a line adds its own node, so a line reached from several connectors
						// appears once per connector, with the same Tag path each time.
						foreach (GalriVia.FTCircuit circ in project.circuit_tree)
						{
							foreach (GalriVia.FTComponent comp in circ.Components)
							{
								foreach (GalriVia.FTConnector con in comp.GetAllConnectors())
								{
									if (con.line != null)
									{
										GalriVia.FTLine temp_line = con.line;
										TreeItem node = new TreeItem(null, temp_line.ID, temp_line.designation, temp_line.DKI.description, GalriVia.FTObject.ObjectType.Line);
										if ((types & GalriVia.ComponentKinds.Connectors) == GalriVia.ComponentKinds.Connectors)
										{
											TreeItem connectors_node = new TreeItem(node, -8, "~MenuItemSelectionConnectors", "", GalriVia.FTObject.ObjectType.NA);
											// One nested expression builds the connector under the
											// connectors group, its owning component under that
											// connector and the page under the component. The
											// connected connector and its component follow as
											// siblings under the same group.
											AddPageNode(new TreeItem(new TreeItem(connectors_node, con.ID, GalriVia.SharedResources.TransProg("~ObjectTypeConnector") + ": " + con.designation, con.ConnectionType.ToString(), GalriVia.FTObject.ObjectType.Connector),
												comp.ID, GalriVia.SharedResources.TransProg("~TitleComponent") + ": " + comp.designation, comp.DKI.description, GalriVia.FTObject.ObjectType.Component), circ);
											GalriVia.FTConnector con_to = con.connection;
											if (con_to != null)
											{
												TreeItem con_to_node = new TreeItem(connectors_node, con_to.ID, GalriVia.SharedResources.TransProg("~ObjectTypeConnector") + ": " + con_to.designation, con_to.ConnectionType.ToString(), GalriVia.FTObject.ObjectType.Connector);
												GalriVia.FTComponent comp_to = con_to.component;
												if (comp_to != null)
												{
													TreeItem comp_to_node = new TreeItem(con_to_node, comp_to.ID, GalriVia.SharedResources.TransProg("~TitleComponent") + ": " + comp_to.designation, comp_to.DKI.description, GalriVia.FTObject.ObjectType.Component);
													if (pages.ContainsKey(comp_to.ID))
													{
														AddPageNode(comp_to_node, pages[comp_to.ID]);
													}
												}
											}
										}
										AddPageNode(node, circ);
										if (node.Matches(filter, search_options))
										{
											group_root.AddChild(node);
											if (!string.IsNullOrEmpty(filter))
											{
												matched_nodes[node.Tag] = true;
											}
										}
									}
								}
							}
						}
					}

					// lines/tubes...
					if ((types & GalriVia.ComponentKinds.Tubes) == GalriVia.ComponentKinds.Tubes)
					{
						// tubes root node
						TreeItem group_root = new TreeItem(root, -2048, "~MenuItemSelectionTubes", "", GalriVia.FTObject.ObjectType.NA);
						foreach (GalriVia.FTCircuit circ in project.circuit_tree)
						{
							foreach (GalriVia.FTComponent comp in circ.Components)
							{
								foreach (GalriVia.FTConnector con in comp.GetAllConnectors())
								{
									// Only lines flagged for tube or wiring lists that report
									// IsFluid are shown. Their connectors hang directly under the
									// line node, without a connectors group, whether or not the
									// connector kind is requested.
									if (con.line != null && con.line.display_in_tube_or_wiring_lists && con.line.IsFluid)
									{
										GalriVia.FTLine temp_line = con.line;
										TreeItem node = new TreeItem(null, temp_line.ID, temp_line.designation, temp_line.DKI.description, GalriVia.FTObject.ObjectType.Line);
										AddPageNode(new TreeItem(new TreeItem(node, con.ID, GalriVia.SharedResources.TransProg("~ObjectTypeConnector") + ": " + con.designation, con.ConnectionType.ToString(), GalriVia.FTObject.ObjectType.Connector),
											comp.ID, GalriVia.SharedResources.TransProg("~TitleComponent") + ": " + comp.designation, comp.DKI.description, GalriVia.FTObject.ObjectType.Component), circ);
										GalriVia.FTConnector con_to = con.connection;
										if (con_to != null)
										{
											TreeItem con_to_node = new TreeItem(node, con_to.ID, GalriVia.SharedResources.TransProg("~ObjectTypeConnector") + ": " + con_to.designation, con_to.ConnectionType.ToString(), GalriVia.FTObject.ObjectType.Connector);
											GalriVia.FTComponent comp_to = con_to.component;
											if (comp_to != null)
											{
												TreeItem comp_to_node = new TreeItem(con_to_node, comp_to.ID, GalriVia.SharedResources.TransProg("~TitleComponent") + ": " + comp_to.designation, comp_to.DKI.description, GalriVia.FTObject.ObjectType.Component);
												if (pages.ContainsKey(comp_to.ID))
												{
													AddPageNode(comp_to_node, pages[comp_to.ID]);
												}
											}
										}
										if (node.Matches(filter, search_options))
										{
											group_root.AddChild(node);
											if (!string.IsNullOrEmpty(filter))
											{
												matched_nodes[node.Tag] = true;
											}
										}
									}
								}
							}
						}
					}

					// A-333 - Attribute links...
					if ((types & GalriVia.ComponentKinds.AttributeLinks) == GalriVia.ComponentKinds.AttributeLinks)
					{
						// attribute links root node
						TreeItem group_root = new TreeItem(root, -8192, "~MenuItemSelectionAttributeLinks", "", GalriVia.FTObject.ObjectType.NA);
						foreach (GalriVia.FTComponent comp in attribute_labels.Values)
						{
							try
							{
								// A label without a text box or page entry throws and is skipped
								// by the try. The node text is its lines joined with a bar, and
								// the tool tip is its link names, one per line.
								GalriVia.FTCircuit circ = pages[comp.ID];
								if (comp.GraphProps.text_box.TextLines != null)
								{
									TreeItem node = new TreeItem(null, comp.ID, string.Join(" | ", comp.GraphProps.text_box.TextLines), string.Join(Environment.NewLine, comp.GraphProps.text_box.LinkNames),
										GalriVia.FTObject.ObjectType.Text);
									AddPageNode(node, circ);
									if (node.Matches(filter, search_options))
									{
										group_root.AddChild(node);
										if (!string.IsNullOrEmpty(filter))
										{
											matched_nodes[node.Tag] = true;
										}
									}
								}
							}
							catch { }
						}
					}
					if (root.Nodes != null)
					{
						// Each group's contents are sorted recursively, while the groups
						// themselves keep the order in which they were created above.
						foreach (var match in root.Nodes) match.SortNodes(true);
					}

					bool update_started = false;
					bool patched = false;
					// 20260116 - A-773
					TreeNode n;
					// This loop runs at most twice. The first pass may return early when nothing
					// changed or patch the displayed tree in place; if patching fails, the tree is
					// cleared, and the next pass finds it empty and breaks straight to the full
					// rebuild. A fresh TreeNode set is built on every pass.
					while (true)
					{
						// Knoten erstellen
						TreeNode[] query = BuildTreeNodes(root.Nodes, project.file_name);
						// The root shows _f3023_ when it is non-empty and the project's file name
						// otherwise.
						string title = project.circuit_tree._f3023_ != null && project.circuit_tree._f3023_.Length > 0 ? project.circuit_tree._f3023_ : Path.GetFileName(project.file_name);
						if (query != null)
						{
							n = new TreeNode(title, query);
						}
						else
						{
							n = new TreeNode(title); // 2026-01
						}
						if (_image_list != null)
						{
							n.ImageIndex = 0;
							if (query != null)
							{
								n.SelectedImageIndex = 1;
							}
						}
						n.ToolTipText = project._f4383_;

						n.Tag = project; // 20250715

						// nothing changed, keep the displayed tree as it is
						if (Nodes.Count >= 1 && GalriVia.FTCompare.ProjectTreeEqual(Nodes[0], n, true))
						{
							// This return comes before BeginUpdate, so no update is left open, and
							// SetChangedFlag is not called on this path.
							return true;
						}
						if (!update_started)
						{
							update_started = true;
							this.SuspendLayout();
							BeginUpdate();
						}
						// Nur wenn parent bereits exisitiert vergleichen u. aktualisieren
						if (Nodes.Count <= 0 || Nodes[0].Nodes == null || Nodes[0].Nodes.Count != n.Nodes.Count)
						{
							// Patching is tried only when a tree is displayed and its root has the
							// same number of groups as the new one; otherwise patched stays false
							// and the full rebuild below runs.
							break;
						}
						// Versuch: Restlicher Baum vergleichen und patchen..
						try
						{
							bool merged = false;
							Dictionary<string, TreeNode> old_index = new Dictionary<string, TreeNode>();
							Dictionary<string, TreeNode> new_index = new Dictionary<string, TreeNode>();
							if (IndexNodes(Nodes[0], old_index) && IndexNodes(n, new_index))
							{
								// A-649
								List<TreeNode> removed = new List<TreeNode>();
								// The first pass updates the texts of old nodes from the new tree
								// and collects old nodes missing from it, which are removed after
								// the walk so no collection changes while MergeNodes enumerates
								// it. The second pass, against the old index built before removal,
								// collects new nodes that have no old counterpart.
								if (MergeNodes(Nodes[0], n, new_index, removed))
								{
									// A-649 - remove all old which are not present in the new one
									if (removed.Count > 0)
									{
										foreach (var nd in removed)
										{
											Nodes.Remove(nd);
										}
									}
									// A-649 - if not all new are contained in the old tree, insert those
									List<TreeNode> added = new List<TreeNode>();
									if (MergeNodes(n, Nodes[0], old_index, added))
									{
										merged = true;
										foreach (var noi in added)
										{
											// An added node goes under the old counterpart of its
											// new parent, right after the old counterpart of its
											// previous sibling, or first when it has none.
											// Example: new children A, B, C against old A, C give
											// B the index of A plus one, so the old list becomes
											// A, B, C.
											var parent = old_index[noi.Parent.Tag.ToString()];
											if (parent != null)
											{
												int idx = 0;
												if (noi.PrevNode != null)
												{
													if (!old_index.ContainsKey(noi.PrevNode.Tag.ToString()))
													{
														// When the previous sibling has no old counterpart,
														// for instance because it is new as well, its
														// position can't be mapped and the patch is given
														// up.
														merged = false; // can't remap properly -> reload the whole thing
														break;
													}
													// restore ordering...
													idx = old_index[noi.PrevNode.Tag.ToString()].Index + 1;
												}
												parent.Nodes.Insert(idx, noi);
											}
										}
									}
								}
							}
							// A merge that was given up, or failed, clears the tree and loops
							// again; the next pass finds it empty and breaks to the full rebuild.
							if (!merged)
							{
								Nodes.Clear();
								continue;
							}
							// Only filter matches are expanded here, together with all their
							// ancestors; selection, top node and other expansion stay as they were
							// on the kept old nodes.
							foreach (TreeNode node in this)
							{
								if (node.Tag is TreeItem && matched_nodes.ContainsKey(((TreeItem)node.Tag).Tag)) // filter matched?
								{
									for (TreeNode expand_node = node; expand_node != null; expand_node = expand_node.Parent)
									{ // expand all from matched towards root
										expand_node.Expand();
									}
								}
							}
							patched = true;
							break;
						}
						catch
						{
							// Falls das Delta-Update fehlschlägt, clearen!
							Nodes.Clear();
						}
					}

					if (!patched)
					{
						// On a full rebuild the new root replaces everything. The selection is
						// then found again by TreeItem equality, then by page file name, and
						// otherwise the root is selected.
						Nodes.Clear();

						Nodes.Add(n);
						// 20250625 - be careful if pointer is null when comparing to zeros...
						TreeNode nq = FindNodeByTag(Nodes[0], selectedObject);
						if (nq != null)
						{
							SelectedNode = nq;
						}
						else
						{
							if (selectedObject is GalriVia.FTCircuit)
							{
								nq = FindCircuitNode(Nodes[0], ((GalriVia.FTCircuit)selectedObject).file_name);
							}

							if (nq != null)
							{
								SelectedNode = nq;
							}
							else
							{
								SelectedNode = Nodes[0]; // root selected
							}
						}

						// 20250720 - select matched if present..
						if (expanded_nodes.Count < 1 && matched_nodes.Count < 1)
						{
							// With nothing expanded before and no filter match, only the root is
							// left open.
							CollapseAll();
							Nodes[0].Expand();
						}
						else
						{
							// restore expanded nodes, so everything stays stable...
							// 20250718 - A-177 - expand selected node, remenber not all nodes are visible up from here...
							foreach (TreeNode node in this)
							{
								// The walk is pre-order, so an ancestor collapsed by the last
								// branch is opened again when a matched descendant comes later.
								// Selected nodes, and nodes whose tag or Tag path was expanded
								// before, are opened; all others are collapsed.
								if (node.Tag is TreeItem && matched_nodes.ContainsKey(((TreeItem)node.Tag).Tag)) // filter matched?
								{
									for (TreeNode expand_node = node; expand_node != null; expand_node = expand_node.Parent)
									{ // expand all from matched towards root
										expand_node.Expand();
									}
								}
								else if (node == SelectedNode || node.Tag != null &&
									(expanded_nodes.ContainsKey(node.Tag) || node.Tag is TreeItem && expanded_nodes.ContainsKey(((TreeItem)node.Tag).Tag)))
								{
									node.Expand();
								}
								else
								{
									node.Collapse(); // do not leave this as expanded
								}
								// restore top node is not done here, since the tree not yet displayed...
							}
						}

						// The first visible node is restored the same way as the selection: by
						// tag, then by page file name, then the root.
						nq = FindNodeByTag(Nodes[0], topObject);
						if (nq != null)
						{
							TopNode = nq;
						}
						else
						{
							if (topObject is GalriVia.FTCircuit)
							{
								nq = FindCircuitNode(Nodes[0], ((GalriVia.FTCircuit)topObject).file_name);
							}

							if (nq != null)
							{
								TopNode = nq;
							}
							else
							{
								TopNode = Nodes[0]; // root selected
							}
						}
					}

					if (update_started)
					{
						// This ends the update opened before patching or rebuilding; the project's
						// changed flag is then reset after both the patched and the full path.
						EndUpdate();
						this.ResumeLayout();
						update_started = false;
					}
					update_started = false;
					project.SetChangedFlag(null);
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		static private void AddPageNode(TreeItem node, GalriVia.FTCircuit circ)
		{
			// No page node is added when the circuit has _f2db1_ set. The page node's tool tip is
			// the circuit's file name, which FindCircuitNode and SelectPage match on.
			if (!circ._f2db1_)
			{
				new TreeItem(node, circ.ID, GalriVia.SharedResources.TransProg("~TitlePage") + ": " + circ._f2ed1_, circ.file_name, GalriVia.FTObject.ObjectType.NA);
			}
		}

		static private void AddSubComponents(Dictionary<long, List<long>> sub_comp_refs, Dictionary<long, GalriVia.FTComponent> sub_comps, Dictionary<long, GalriVia.FTCircuit> pages, Dictionary<long, bool> done_components, GalriVia.FTComponent comp, TreeItem node)
		{
			// Each sub component listed for comp becomes a child with its page, and then its own
			// sub components are added below it by the same call.
			if (sub_comp_refs.ContainsKey(comp.ID))
			{
				foreach (long refID in sub_comp_refs[comp.ID])
				{
					GalriVia.FTComponent refd_comp = sub_comps[refID];
					TreeItem child = new TreeItem(node, refd_comp.ID, GalriVia.SharedResources.TransProg("~SubSymbol") + ": " + refd_comp.designation, refd_comp.DKI.description, GalriVia.FTObject.ObjectType.Component);
					if (pages.ContainsKey(refd_comp.ID)) // 20250625 - navigate circuit..
					{
						AddPageNode(child, pages[refd_comp.ID]);
					}
					AddSubComponents(sub_comp_refs, sub_comps, pages, done_components, refd_comp, child);
				}
			}
		}

		// 20250527
		public bool SelectPage(string text)
		{
			// The tree needs at least one root node: unlike SelectCircuit, nothing is caught here,
			// so an empty tree throws. When no page matches, false is returned and the selection
			// is left as it is.
			TreeNode found = FindCircuitNode(Nodes[0], text);
			if (found != null)
			{
				SelectedNode = found;
				return true;
			}
			return false;
		}


		// 20250528 - specialized tree item class to hold FTObject specific info while keeping the tree self referencing clean...
		public partial class TreeItem
		{
			public long ID;
			public GalriVia.FTObject.ObjectType object_type; // 20250607 - object type, used for the icon
			public string Tag; // string holds ID's separated by \t, from the object itself up to the root
			public string text;
			public string upper_text; // A-283 UPPER of orig text
			public string sort_text; // A-373 only lookup for text
			public string tool_tip;

			public List<TreeItem> Nodes;

			public TreeItem(TreeItem parent, long _ID, string _text, string _tool_tip, GalriVia.FTObject.ObjectType ot)
			{
				ID = _ID;
				// Tag starts as the ID alone and grows only when the item is attached through
				// AddChild.
				Tag = ID.ToString();
				text = _text;
				// Empty text becomes ?, so text is never null or empty; texts beginning with ~ are
				// resource keys and go through TransProg.
				if (string.IsNullOrEmpty(text)) { text = "?"; }
				if (text.StartsWith("~"))
				{ // translate...
					text = GalriVia.SharedResources.TransProg(text);
				}
				upper_text = text.ToUpper();
				// upper_text serves case-insensitive matching, and sort_text, derived from it by
				// FTCompare.CreateUniqueLabel, is what LabelComparer orders by.
				sort_text = GalriVia.FTCompare.CreateUniqueLabel(upper_text);
				tool_tip = _tool_tip;
				if (string.IsNullOrEmpty(tool_tip)) { tool_tip = ""; }
				object_type = ot;
				if (parent != null)
				{
					// Attaching through the parent's AddChild appends the parent's path as it is
					// at this moment; if the parent is attached somewhere later, this item's path
					// does not change.
					parent.AddChild(this);
				}
			}

			// 20250527 - add a node, while building the compound Tag...
			public TreeItem AddChild(TreeItem child)
			{
				try
				{
					if (Nodes == null)
					{
						Nodes = new List<TreeItem>();
					}
					Nodes.Add(child);
					// The child's Tag becomes its own path followed by the parent's. Adding the
					// same child twice lists it twice and appends the path twice.
					child.Tag = child.Tag + "\t" + Tag;
					return child;
				}
				catch { }
				return null;
			}
			public bool Matches(string filter, ObjectBrowserForm.SearchFlags search_options)
			{
				try
				{
					bool case_sensitive = (search_options & ObjectBrowserForm.SearchFlags.MatchCase) == ObjectBrowserForm.SearchFlags.MatchCase;
					bool whole_only = (search_options & ObjectBrowserForm.SearchFlags.WholeWord) == ObjectBrowserForm.SearchFlags.WholeWord;
					bool use_regex = (search_options & ObjectBrowserForm.SearchFlags.RegEx) == ObjectBrowserForm.SearchFlags.RegEx;
					// This check comes before any text test, so with no filter every item matches
					// and filtering drops nothing.
					if (string.IsNullOrEmpty(filter)) { return true; } // empty filter always matches...

					// 20250817 - add regex support
					if (use_regex)
					{
						// first convert filter to regex...
						string pattern = filter;
						// In this mode the filter is a wildcard pattern, not a full regular
						// expression, since all other regex characters are escaped. A bare ?
						// becomes . and a bare * becomes .*?, while \? and \* are parked on
						// control characters during Regex.Escape and come back as literal ? and *.
						// Example: K?* turns into K..*?, and a\?b stays a literal a?b.
						pattern = pattern.Replace("\\?", new string('\x01', 1));
						pattern = pattern.Replace("\\*", new string('\x02', 1));
						pattern = Regex.Escape(pattern);

						// now apply the switcheroo...
						pattern = pattern.Replace("\\?", ".");
						pattern = pattern.Replace("\\*", ".*?");
						pattern = pattern.Replace(new string('\x01', 1), "\\?");
						pattern = pattern.Replace(new string('\x02', 1), "\\*");

						if (whole_only)
						{
							// Whole-word mode accepts a match covering the whole text or one
							// bounded by word boundaries.
							if (case_sensitive)
							{
								if (Regex.IsMatch(text, @"^" + pattern + "$")) { return true; } // exact full
								if (Regex.IsMatch(text, @"\b" + pattern + @"\b")) { return true; } // word-delimited
							}
							else
							{
								if (Regex.IsMatch(text, @"^" + pattern + "$", RegexOptions.IgnoreCase)) { return true; } // exact full
								if (Regex.IsMatch(text, @"\b" + pattern + @"\b", RegexOptions.IgnoreCase)) { return true; } // word-delimited
							}
						}
						else
						{
							if (case_sensitive)
							{
								if (Regex.IsMatch(text, pattern)) { return true; }
							}
							else
							{
								if (Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase)) { return true; }
							}

						}
					}
					else
					{
						// A-283
						if (!case_sensitive) { filter = filter.ToUpper(); }

						// Without case sensitivity the filter is upper-cased and searched in
						// upper_text, and the whole-word checks then run on the original text with
						// IgnoreCase. The upper-cased filter is also what the child checks below
						// receive.
						if (case_sensitive && text.Contains(filter))
						{
							if (!whole_only) { return true; } // partly found is good enough
							if (Regex.IsMatch(text, @"^" + Regex.Escape(filter) + "$")) { return true; } // exact full
							if (Regex.IsMatch(text, @"\b" + Regex.Escape(filter) + @"\b")) { return true; } // word-delimited
						}

						if (!case_sensitive && upper_text.Contains(filter))
						{ // A-283
							if (!whole_only) { return true; } // partly found is good enough
							if (Regex.IsMatch(text, @"^" + Regex.Escape(filter) + "$", RegexOptions.IgnoreCase)) { return true; } // exact full
							if (Regex.IsMatch(text, @"\b" + Regex.Escape(filter) + @"\b", RegexOptions.IgnoreCase)) { return true; } // word-delimited
						}
					}
					// check children...
					if (Nodes != null)
					{
						// An item also matches when any descendant does, so a component is kept
						// when only its page or a connector below it matches.
						foreach (TreeItem node in Nodes)
						{
							if (node.Matches(filter, search_options)) { return true; }
						}
					}
				}
				catch
				{
				}
				// An exception counts as no match.
				return false;
			}

			public void SortNodes(bool recursive) // sorts the sub nodes of a specific node
			{
				if (Nodes != null)
				{
					if (Nodes.Count > 1)
					{
						// Only lists with two or more items are sorted, while the recursion
						// continues into every child either way.
						Nodes.Sort(new LabelComparer());
					}
					if (recursive && Nodes.Count > 0)
					{
						foreach (TreeItem node in Nodes)
						{
							node.SortNodes(recursive);
						}
					}
				}
			}

			public override string ToString()
			{
				// The Tag path returned here is what IndexNodes and MergeNodes use as their keys.
				return Tag.ToString();
			}
			public override bool Equals(object obj)
			{
				try
				{
					if (obj is TreeItem)
					{
						// Equality and the hash depend only on the Tag path string, so two items
						// built separately for the same object under the same parents are equal;
						// FindNodeByTag relies on this after a rebuild.
						return Tag == ((TreeItem)obj).Tag;
					}
				}
				catch { }
				return false;
			}
			public override int GetHashCode()
			{
				return Tag.GetHashCode();
			}
			// 20250525 - compare label of tree elements...
			public class LabelComparer : IComparer<TreeItem>
			{
				public int Compare(TreeItem r1, TreeItem r2)
				{
					// == is reference equality here, since TreeItem does not overload the
					// operator.
					if (r1 == r2)
					{
						return 0;
					}
					// Equal labels fall back to comparing Tag paths as strings, which begin with
					// the IDs; as text, 12 sorts before 3.
					if (r1.sort_text == r2.sort_text)
					{
						// should list to same order as typically serialized, so use the orig order of ID's as found...
						return string.Compare(r1.Tag, r2.Tag);
					}
					// For different labels, items with children come before leaves, and only then
					// does the label order decide.
					if (r1.Nodes != null && r2.Nodes == null) { return -1; }
					if (r2.Nodes != null && r1.Nodes == null) { return 1; }
					return string.Compare(r1.sort_text, r2.sort_text);
				}
			}
		}
	}
}
