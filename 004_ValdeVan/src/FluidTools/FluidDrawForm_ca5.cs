/*
 * Finishes a pending drag or drop on the library tree when the mouse event arrives, then provides
 * recursive helpers that walk FTTreeNode trees. Depending on the edit mode, the handler does one
 * of three things: it moves a tree node, inserts a copied worksheet selection as a new named
 * symbol circuit, or rearranges the selected circuits. It finishes by refreshing the tree view,
 * resetting the mode and repainting. The handler and the point-search helpers share
 * currentLibrary, _f12ed_, SelectedCircuits, dragNode, _fdbf_, _fdb7_ and several ParentWnd
 * fields. The static helpers build symbol-info XML and index nodes by path or by symbol name. They
 * also add, remove, replace or look up symbol circuits by their lowercase file base name.
 */
namespace FluidTools
{
	using System;
	using System.IO;
	using System.Text;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Generic;

	using DevExpress.Data;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid.Views.Grid;

	using GalriVia;
	using TBN;
	using GalriVia.FTTools;
	using GalriVia.FTTools.FTMap;

	public partial class FluidDrawForm : Form
	{
		/// <summary>
		/// Does work only while ParentWnd._is_main_form_menu_active is true, and clears that flag
		/// at once, so a second event is ignored until something sets it again. In
		/// EditSymbolCopyright mode the event only returns to NormalMode, skipping the tree refresh
		/// and repaint at the end.
		/// </summary>
		private void MainFormMouseDown(object sender,MouseEventArgs e)
		{
			if(ParentWnd._is_main_form_menu_active==false)
				return;
			ParentWnd._is_main_form_menu_active = false;

			if(_fdbf_==EditMode.EditSymbolCopyright)
			{
				_fdbf_ = EditMode.NormalMode;
				return;
			}

			if(!this.Focused)
				this.Focus();

			// Everything inside is wrapped in a catch-all. A failure part way through can leave
			// the tree partly edited, but _fdb7_ is still cleared and the resets at the end still
			// run.
			if(_fdb7_)
			{
				try
				{
					// In _EditMove mode, dragNode is placed just before the node hit at the
					// pointer, as its sibling. If no other node is hit, it is appended as a child
					// of the node that owns the pointer location.
					if(_fdbf_==EditMode._EditMove)
					{
						if(dragNode!=null)
						{
							FTTreeNode dest_node;
							dest_node = FindHitNode(e.Location,currentLibrary._top_node);
							if(dest_node!=null && dest_node!=dragNode)
							{
								// Dropping onto the top node does nothing here, because it has no
								// parent list to insert into, and the owner-node fallback is not
								// tried.
								if(dest_node!=currentLibrary._top_node)
								{
									dragNode.Parent.TreeNodes.Remove(dragNode);
									FTTreeNode parent_node = dest_node.Parent;
									// The index is read after dragNode has left its old list. For
									// a drag inside one parent from index 1 onto the node at index
									// 3, removal shifts the target to index 2, and dragNode lands
									// at 2, directly before it.
									parent_node.TreeNodes.Insert(parent_node.TreeNodes.IndexOf(dest_node),dragNode);
									dragNode.Parent = parent_node;
									currentLibrary._changed = true;
								}
							}
							else
							{
								dest_node = FindOwnerNode(e.Location,currentLibrary._top_node);
								if(dest_node!=null && dest_node!=dragNode && dest_node!=dragNode.Parent)
								{
									dragNode.Parent.TreeNodes.Remove(dragNode);
									if(dest_node.TreeNodes==null)
										dest_node.TreeNodes = new List<FTTreeNode>(1);
									dest_node.TreeNodes.Add(dragNode);
									// Dropping a node into its own subtree would form a cycle.
									// dest_node is therefore moved up to dragNode's old parent,
									// which dragNode.Parent still holds until it is reassigned
									// below.
									if(dest_node._IsDescendantOf(dragNode))
									{
										dragNode.Parent.TreeNodes.Add(dest_node);
										dest_node.Parent.TreeNodes.Remove(dest_node);
										dest_node.Parent = dragNode.Parent;
									}
									dragNode.Parent = dest_node;
									// The point-search helpers below skip nodes with
									// _is_prepopulated set, so clearing it makes this node
									// searchable again.
									dest_node._is_prepopulated = false;
									currentLibrary._changed = true;
								}
							}
						}
						// dragNode and the mode are reset whether or not a valid target was found.
						dragNode = null;
						_fdbf_ = EditMode.NormalMode;
					}

					// The first circuit in _f12ed_ becomes the circuit that is inserted when a
					// copied selection exists.
					if(_f12ed_!=null && _f12ed_.Count>0 && _fdbf_ != EditMode.EditTransform)
					{
						// With no library, or with a report book, control goes to the else branch.
						// That branch discards _f12ed_ and the copied selection without inserting
						// anything.
						if(currentLibrary != null && !currentLibrary.is_report_book)
						{
							if(ParentWnd._copied_sel_comp!=null && ParentWnd._copied_sel_comp._cliptext!=null)
							{
								FTCircuit dest_circ = _f12ed_[0];
								if(ParentWnd._copied_circ!=null && ParentWnd._compdb!=null)
								{
									var proj = ParentWnd._compdb;
									// If _compdb holds a table named by the copied circuit's clip
									// text, that circuit's components are appended to the circuit
									// being inserted.
									if(proj!=null && proj._DoesTableExist(ParentWnd._copied_circ._cliptext))
									{
										FTCircuit copy = proj._FindSymbolCircuitByName(ParentWnd._copied_circ._cliptext,dest_circ.Components);
										if(copy!=null)
											dest_circ.Components.AddRange(copy.Components);
									}
								}

								// The clip text is cleared before placement, so a copied selection
								// is inserted only once.
								_f12ed_.Clear();
								SelectedCircuits.Clear();
								ParentWnd._copied_sel_comp._cliptext._Clear();

								// When the drop lands inside an existing circuit's draw_rect, that
								// node's circuit list is rebuilt so the new circuit sits directly
								// before the hit circuit. For example, [A,B,C] dropped on B
								// becomes [A,new,B,C].
								FTCircuit target_cct = _FindObjectCircuitByPoint(e.Location,currentLibrary._top_node);
								if(target_cct!=null)
								{
									FTTreeNode target;
									target = currentLibrary._top_node._FindNode(target_cct);
									if(target!=null)
									{
										target._is_prepopulated = false;
										List<FTCircuit> cl = target.Circuits;
										if(cl!=null)
										{
											currentLibrary._changed = true;
											target.Circuits = new List<FTCircuit>();
											foreach(FTCircuit c in cl)
											{
												if(c==target_cct)
													target._AddCircuit(dest_circ);
												target._AddCircuit(c);
											}
										}
									}
								}
								else
								{
									// Otherwise the target is the node hit at the pointer, then
									// the owner node, then the top node as the last fallback, and
									// the circuit is appended to it.
									currentLibrary._changed = true;

									FTTreeNode target;
									target = FindHitNode(e.Location,currentLibrary._top_node);
									if(target==null)
										target = FindOwnerNode(e.Location,currentLibrary._top_node);
									if(target==null)
										target = currentLibrary._top_node;
									target._AddCircuit(dest_circ);
									target._is_prepopulated = false;
								}

								_UpdateTextLinksinFullTree(currentLibrary._top_node);

								dest_circ.GraphProps.state = FTComponent.ComponentGraphics.ObjState.Selected;	// no unselecting at later time
								SelectedCircuits.Add(dest_circ);
								ParentWnd._copied_sel_comp.FullDupObjRecursion();
								ParentWnd._copied_sel_comp = null;
								_f12ee_.Height = _f12ee_.Width = 0;

								_f3cd_.Invalidate();
								// The repaint is requested before the modal name dialog below
								// blocks the thread.
								this.Update();

								// Query for project symbol names:
								string switch_text = "";
								// In a symbol project, the name comes from the description when
								// comp_count is above zero. Otherwise it comes from the
								// designation of the single component with no connector and no
								// group parent, and a second such component clears the name. One
								// free component "V1" gives "V1", while two give "".
								if(currentLibrary._is_symbol_project)
								{
									if(dest_circ.comp_count>0)
										switch_text = dest_circ.description;
									else
										foreach(FTComponent c in dest_circ.Components)
										{
											if(c._conn==null && c.GroupParent==null)
											{
												if(switch_text.Length>0)
												{
													dest_circ.description = switch_text = "";
													break;
												}
												dest_circ.description = switch_text = c.designation;
											}
										}
								}
								// Parse out unique symbol name if none was found:
								string target_file_name = "";
								// A second pass looks only at components wider and taller than 20
								// units. It collects one DKI description and one sym_name. A
								// second value of either kind, or any grouped candidate, clears
								// both, so the name generation below falls back to "$sym".
								if(switch_text.Length < 1)
								{
									foreach(FTComponent c in dest_circ.Components)
									{
										if(c._conn==null && c._objtype==FTObject.ObjectType.Component && c.GraphProps.extent.Width > 20 && c.GraphProps.extent.Height > 20)
										{
											if(c.DKI!=null)
											{
												if(!string.IsNullOrEmpty(c.DKI.description))
												{
													if(!string.IsNullOrEmpty(switch_text))
													{
														target_file_name = switch_text = "";
														break;
													}
													switch_text = c.DKI.description;
												}
												if(!string.IsNullOrEmpty(c.DKI.sym_name))
												{
													if(!string.IsNullOrEmpty(target_file_name))
													{
														target_file_name = switch_text = "";
														break;
													}
													target_file_name = c.DKI.sym_name;
												}
											}
											if(c.GroupParent!=null)
											{
												target_file_name = switch_text = "";
												break;
											}
										}
									}

									// Create unique name for the new symbol:
									try
									{
										// With no sym_name, the base becomes "$sym" and the first
										// try is "$sym_1". With sym_name "pump", the first try is
										// "pump" itself, then "pump_1", "pump_2" and so on, until
										// _DoesTableExist reports no such table.
										string name_preamble = target_file_name;
										int counter = 1;
										if(string.IsNullOrEmpty(target_file_name))
											target_file_name = (name_preamble = "$sym") + "_" + counter++.ToString();
										while(currentLibrary._DoesTableExist(target_file_name,false))
											target_file_name = name_preamble + "_" + counter++.ToString();
									}
									catch{}

									// Display Insert symbol window and query for descriptive text and symbol name
									SymbolNameDialog name_dlg = (new SymbolNameDialog());
									name_dlg.descrTextBox.Text = switch_text;
									if(currentLibrary._is_symbol_project)
									{
										// Symbol projects ask only for the description, and the
										// loop below breaks after the first OK.
										name_dlg.SymbolNameLabel.Visible = name_dlg.SymbolNameTextBox.Visible = false;
									}
									else
										name_dlg.SymbolNameTextBox.Text = target_file_name;
									// Get input:
									DialogResult res = DialogResult.Cancel;
									// The dialog is shown again after OK until a name is accepted.
									// An empty name shows a message and loops, and an existing
									// name asks whether to overwrite it. Yes deletes the old
									// circuit and continues, while No shows the dialog again.
									while((res=name_dlg.ShowDialog())==DialogResult.OK)
									{
										if(name_dlg.descrTextBox.Text!=null && name_dlg.descrTextBox.Text.Length>0)
											dest_circ.description = name_dlg.descrTextBox.Text;
										if(currentLibrary._is_symbol_project)
											break;
										// Add to project
										if(string.IsNullOrEmpty(name_dlg.SymbolNameTextBox.Text))
										{
											MessageBox.Show(SharedResources.TransProg("~MessagePleaseEnterText").Replace("%TITLE%",SharedResources.TransProg("~DKISymbolName")),"FluidDraw Professional",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
										}
										else
										{
											if(currentLibrary._DoesTableExist(name_dlg.SymbolNameTextBox.Text,false))
											{
												if(MessageBox.Show(SharedResources.TransProg("~QuestionDataBaseOverrideSymbolName").Replace("#SymbolName#",name_dlg.SymbolNameTextBox.Text),"FluidDraw Professional",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation)==DialogResult.Yes)
													currentLibrary._DeleteCircuit(currentLibrary._top_node._FindSymbolCircuitByName(name_dlg.SymbolNameTextBox.Text));
												else
													continue;
											}
											dest_circ.file_name = name_dlg.SymbolNameTextBox.Text;
											_FormatSymKBTableAttributes(dest_circ);
											break;
										}
									}
									// Cancel deletes the circuit that was just inserted, which
									// undoes the drop.
									if(res!=DialogResult.OK)
									{
										currentLibrary._DeleteCircuit(dest_circ);
									}
								} // if project symbol name not found
								// Ensure project symbols are real symbols:
								if(currentLibrary._is_symbol_project)
								{
									// A symbol-project drop is saved at once. Each circuit without
									// a file name first gets a unique "unplaced" name in the
									// project's directory, then the project file is saved and the
									// navigation grid is refreshed.
									FTProject dest_proj = ParentWnd._GetTabTableProject(currentLibrary._top_node);
									if(dest_proj!=null)
									{
										dest_proj._changed = true;
										// Make sure every circuit has a name by now:
										foreach(FTCircuit cct in currentLibrary._top_node)
											if(cct.file_name==null || cct.file_name.Length<1)
											{
												cct.file_name = ParentWnd._GetUniqueTableName("unplaced",Path.GetDirectoryName(dest_proj.file_name));
												cct._changed = true;
											}

										ParentWnd._SaveSymbolProjectFile(dest_proj);
										ParentWnd._copied_circ._RefreshNavigationGridView();
									}
								}
							} // if copied from worksheet
							else // if not copied from worksheet
							{
								// When the drop hits a circuit not in _f12ed_, every selected
								// circuit is deleted from the library. They are then reinserted
								// together, in SelectedCircuits order, directly before the hit
								// circuit in its node.
								FTCircuit selcirc = _FindConnectorCircuitByPoint(e.Location,currentLibrary._top_node);
								if(selcirc!=null) // first drag & drop from one circuit to another
								{
									foreach(FTCircuit cct in SelectedCircuits)
										currentLibrary._DeleteCircuit(cct);
									FTTreeNode target;
									target = currentLibrary._top_node._FindNode(selcirc);
									if(target!=null)
									{
										currentLibrary._changed = true;
										target._is_prepopulated = false;
										List<FTCircuit> cl = target.Circuits;
										if(cl!=null)
										{
											target.Circuits = new List<FTCircuit>();
											foreach(FTCircuit c in cl)
											{
												if(c==selcirc)
												{
													if(target.Circuits==null)
														target.Circuits = new List<FTCircuit>(SelectedCircuits.Count);
													target.Circuits.AddRange(SelectedCircuits);
												}
												target._AddCircuit(c);
											}
										}
									}
								}
								else
								{
									// When the pointer is in no circuit's bounding rectangle, the
									// selected circuits move to the end of the owner node, or of
									// the top node. When the pointer is inside a bounding
									// rectangle but not a connector-circuit hit, nothing moves.
									selcirc = _FindCircuitClusterByPoint(e.Location,currentLibrary._top_node);
									if(selcirc==null) // last drag & drop onto empty space
									{
										currentLibrary._changed = true;
										foreach(FTCircuit cct in SelectedCircuits)
											currentLibrary._DeleteCircuit(cct);
										FTTreeNode target;
										target = this.FindOwnerNode(e.Location,currentLibrary._top_node);
										if(target==null)
											target = currentLibrary._top_node;
										if(target!=null)
										{
											target._is_prepopulated = false;
											if(target.Circuits==null)
												target.Circuits = new List<FTCircuit> (SelectedCircuits.Count);
											target.Circuits.AddRange(SelectedCircuits);
										}
									}
								}
							} // re-arrange circuits
						}
						else
						{
							// Cancels the drop: the pending circuits and the copied selection are
							// discarded.
							_f12ed_.Clear();
							if(ParentWnd._copied_sel_comp!=null)
							{
								ParentWnd._copied_sel_comp._cliptext._Clear();
								ParentWnd._copied_sel_comp.FullDupObjRecursion();
								ParentWnd._copied_sel_comp = null;
							}
						}
					}
					else
						_LoadTreeToTreeView(currentLibrary._top_node);
				}
				catch // it's ok, just catch the runtime exception, if any
				{
				}
				_fdb7_ = false;
			} // is_move pending

			// These resets run for every event that gets past the early returns, whether or not a
			// move was pending.
			_UpdateTreeView(currentLibrary._top_node,false);
			_f12ee_.Height = _f12ee_.Width = 0;
			_fdbf_ = EditMode.NormalMode;
			_f3cd_.Invalidate();
			ParentWnd._NewMenuItemStates();
			_SetSingleDragAndDrop(false);
		}

		/// <summary>
		/// Walks the tree depth-first and recomputes each circuit's text links against
		/// knowledgeBase. Before each recompute, the link ends are blanked. Each circuit gets a
		/// fresh empty FTProject that carries the multi-line text option and the first character of
		/// the line delimiter setting, so that setting must not be empty.
		/// </summary>
		private void UpdateTextLinks(FTTreeNode tree)
		{
			if(tree!=null && tree.Circuits!=null)
				foreach(FTCircuit c in tree.Circuits)
				{
					var proj = new FTProject("");
					proj._is_multi_linetext = GalriVia.Options.Settings.OptionAllowMultiAttributeTextLines.Value;
					proj._line_token_delimiter = GalriVia.Options.Settings.LineTokenDelimiter.Value[0];
					c._text_link_from = "";
					c._text_link_to = "";
					FTCircuit.UpdateTextLinks(c,proj,knowledgeBase);
				}
			if(tree!=null && tree.TreeNodes!=null)
				foreach(FTTreeNode t in tree.TreeNodes)
					UpdateTextLinks(t);
		}
		/// <summary>
		/// Turns off SG display for every component of every circuit that the node's own enumerator
		/// yields.
		/// </summary>
		private void _FormatSGKBTables(FTTreeNode tree)
		{
			if(tree==null)
				return;
			// Format SGKB Tables
			foreach(FTCircuit cct in tree)
			{
				foreach(FTComponent comp in cct.Components)
				{
					if(comp._sg_graphics!=null)
						comp._sg_graphics.show_sg = false;
				}
			}
		}
		/// <summary>
		/// Sets the text box height of each component whose _conn is an FTConnector to the
		/// configured connector ID font size. Components without a text box are left unchanged.
		/// </summary>
		private void _FormatIDFontSize(FTTreeNode tree)
		{
			if(tree==null)
				return;
			foreach(FTCircuit cct in tree)
			{
				foreach(FTComponent comp in cct.Components)
				{
					if(comp._conn!=null && comp._conn is FTConnector)
						if(comp.GraphProps.text_box!=null)
							comp.GraphProps.text_box.height = GalriVia.Options.Settings.ConnectorIDFontSize.Value;
				}
			}
		}

		
		/// <summary>
		/// Returns the first circuit whose draw_rect contains the point. Each node's own circuits
		/// are checked before its children, in list order. The root's circuits are always checked,
		/// but no prepopulated node is descended into. tree must not be null.
		/// </summary>
		private FTCircuit _FindObjectCircuitByPoint(Point point,FTTreeNode tree)
		{
			if(tree.Circuits!=null)
				foreach(FTCircuit cct in tree.Circuits)
					if(cct.GraphProps.draw_rect.Contains(point))
						return cct;
			if(!tree._is_prepopulated && tree.TreeNodes!=null)
				foreach(FTTreeNode t in tree.TreeNodes)
					if(!t._is_prepopulated)
					{
						FTCircuit cct = _FindObjectCircuitByPoint(point,t);
						if(cct!=null)
							return cct;
			}
			return null;
		}
		/// <summary>
		/// Same search, but it skips circuits in _f12ed_, so a drop never targets one of the
		/// circuits being dragged.
		/// </summary>
		private FTCircuit _FindConnectorCircuitByPoint(Point point,FTTreeNode tree)
		{
			if(tree.Circuits!=null)
				foreach(FTCircuit cct in tree.Circuits)
					if(cct.GraphProps.draw_rect.Contains(point) && !_f12ed_.Contains(cct))
						return cct;
			if(!tree._is_prepopulated && tree.TreeNodes!=null)
				foreach(FTTreeNode t in tree.TreeNodes)
					if(!t._is_prepopulated)
					{
						FTCircuit cct = _FindConnectorCircuitByPoint(point,t);
						if(cct!=null)
							return cct;
					}
			return null;
		}
		/// <summary>
		/// Same search, using each circuit's _draw_bounding_rect instead of draw_rect, so it hits a
		/// wider area around the circuit.
		/// </summary>
		private FTCircuit _FindCircuitClusterByPoint(Point point,FTTreeNode tree)
		{
			if(tree.Circuits!=null)
				foreach(FTCircuit cct in tree.Circuits)
					if(cct.GraphProps._draw_bounding_rect.Contains(point))
						return cct;
			if(!tree._is_prepopulated && tree.TreeNodes!=null)
				foreach(FTTreeNode t in tree.TreeNodes)
					if(!t._is_prepopulated)
					{
						FTCircuit cct = _FindCircuitClusterByPoint(point,t);
						if(cct!=null)
							return cct;
					}
			return null;
		}
		/// <summary>
		/// Collects selected circuits in pre-order, a node's own circuits before its children's.
		/// Like the point searches, it skips prepopulated children.
		/// </summary>
		private List<FTCircuit> _RetrieveSelectedCircuits(FTTreeNode tree)
		{
			List<FTCircuit> selected = new List<FTCircuit>();
			if(tree.Circuits!=null)
				foreach(FTCircuit cct in tree.Circuits)
					if(cct.GraphProps.state == FTComponent.ComponentGraphics.ObjState.Selected)
						selected.Add(cct);
			if(!tree._is_prepopulated && tree.TreeNodes!=null)
				foreach(FTTreeNode t in tree.TreeNodes)
					if(!t._is_prepopulated)
						selected.AddRange(_RetrieveSelectedCircuits(t));
			return selected;
		}
		
		/// <summary>
		/// For each qualifying component, writes a symbol-info element with the lowercase circuit
		/// name, the integer bounding size, and one connector child per connector at its scaled
		/// centre. Errors are swallowed per circuit, so one bad circuit does not stop the rest. The
		/// walk reaches every child node, including prepopulated ones.
		/// </summary>
		private static void _GenerateSymbolInfoXML(FTTreeNode tree ,StringBuilder str)
		{
			try
			{
				if(tree.Circuits!=null)
					foreach(FTCircuit cct in tree.Circuits)
					{
						try
						{
							if(cct.file_name==null)
								continue;
							// Circuit names with an invalid file-name character after the first
							// position are skipped.
							string cct_name = Path.GetFileNameWithoutExtension(cct.file_name).ToLower();
							if(cct_name.IndexOfAny(Path.GetInvalidFileNameChars()) > 0)
								continue;
							foreach(FTComponent comp in cct.Components)
							{
								// Find valid symbol candidates
								if(comp._is_active && comp._conn==null && !comp._is_ignored && comp._objtype!=FTObject.ObjectType.Table && !comp._is_exclude_active_check)
								{
									// Skip symbols that are part of a group unless they are the symbol itself
									if(comp.GroupParent==null || (comp.DKI!=null && comp.DKI.sym_name==cct_name))
									{
										RectangleD extent = comp.GraphProps.ComponentBoundingRect();
										str.AppendLine(string.Format("<symbol-info name=\"{0}\" width=\"{1}\" height=\"{2}\">",cct_name,extent.ToRectangle().Width,extent.ToRectangle().Height));
										foreach(FTConnector conn in comp.GetAllConnectors())
										{
											str.AppendLine(string.Format("<connector ident=\"{0}\" type=\"{1}\" x=\"{2}\" y=\"{3}\"/>",conn._id_string,conn.driver_type.ToString(),conn.Center._Scaled().X,conn.Center._Scaled().Y));
										}
										str.AppendLine("</symbol-info>");
									}
								}
							} // foreach(FTComponent comp in cct.Components)
						}
						catch{}
					} // foreach(FTCircuit cct in tree.Circuits)
				if(tree.TreeNodes != null)
					foreach(FTTreeNode t in tree.TreeNodes)
						_GenerateSymbolInfoXML(t,str);
			}
			catch{}
		}
		/// <summary>
		/// Builds the whole document in a set order: the full symbol tree, or the standard tree if
		/// there is none, then the V7 symbol project _f12eb_, then library tabs other than those
		/// trees and symbol projects. A name found in several sources is written more than once.
		/// Any exception makes the result null.
		/// </summary>
		public string _GenerateSymbolInfoXMLStr()
		{
			try
			{
				StringBuilder str = new StringBuilder();
				str.AppendLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
				str.AppendLine("<symbol-infos>");
				// Always output elements from the standard symbols project:
				if(FullSymbolTree!=null)
					_GenerateSymbolInfoXML(FullSymbolTree._top_node,str);
				else
					_GenerateSymbolInfoXML(StandardSymbolTree._top_node,str);
				// Add symbol project treenodes:
				if(SharedResources._IsActEnabled(SharedResources.Product.FluidDrawV7) && _f12eb_!=null)
					_GenerateSymbolInfoXML(_f12eb_._top_node,str);
				// Add tabpage treenodes:
				foreach(TabPage t in tabControlLibraries.TabPages)
				{
					if(t.Tag!=null)
					{
						FTProject proj = t.Tag as FTProject;
						if(proj!=null && proj._is_library_project && proj!=StandardSymbolTree && proj!=FullSymbolTree && !proj._is_symbol_project && proj._top_node!=null)
							_GenerateSymbolInfoXML(proj._top_node,str);
					}
				}
				str.AppendLine("</symbol-infos>");
				return str.ToString();
			}
			catch{}
			return null;
		}
		/// <summary>
		/// Errors from building or writing the file are swallowed, so the caller gets no sign of
		/// failure.
		/// </summary>
		public void _GenerateSymbolInfoXML(string xml_output)
		{
			try
			{
				File.WriteAllText(xml_output,_GenerateSymbolInfoXMLStr());
			}
			catch{}
		}
	    /// <summary>
		/// Create a dictionary of tree node paths, used to retrieve a specific symbol project tree node from the entire tree project.
		/// </summary>
		private static Dictionary<string,FTTreeNode> GetNodePaths(FTTreeNode tree,string parent=null,Dictionary<string,FTTreeNode> dict=null)
		{
			// Keys are uppercase node texts joined by backslashes from the given root. Root "Lib"
			// with child "Valves" gives "LIB" and "LIB\VALVES". A duplicate path throws inside
			// that call, so that node and its subtree are left out while its siblings continue.
			if(dict==null)
				dict = new Dictionary<string, FTTreeNode>();
			try
			{
				string node_path = tree.text.ToUpper(); // make case insensitive compares
				if(parent!=null)
					node_path = parent + @"\" + node_path;
				dict.Add(node_path,tree);
				if(tree.TreeNodes!=null && tree.TreeNodes.Count>0)
					foreach(FTTreeNode t in tree.TreeNodes)
						GetNodePaths(t,node_path,dict);
			}
			catch{}
			return dict;
		}


		/// <summary>
		/// Create a dictionary of symbol names and the tree nodes that hold them.
		/// </summary>
		private static Dictionary<string,List<FTTreeNode>> GetNodeSymbolNames(FTTreeNode tree,Dictionary<string,List<FTTreeNode>> dict=null)
		{
			// Maps each lowercase file base name to every node holding a circuit of that name, in
			// walk order. A null file_name throws and stops the scan of that node and its subtree.
			if(dict==null)
				dict = new Dictionary<string,List<FTTreeNode>>();
			try
			{
				// Add each symbol project and its corresponding tree node to a dictionary:
				if(tree.Circuits!=null && tree.Circuits.Count>0)
					foreach(FTCircuit cct in tree.Circuits)
					{
						string cct_name = Path.GetFileNameWithoutExtension(cct.file_name).ToLower();
						if(dict.ContainsKey(cct_name))
							dict[cct_name].Add(tree);
						else
							dict.Add(cct_name,new List<FTTreeNode>(){tree});
					}

				if(tree.TreeNodes!=null && tree.TreeNodes.Count>0)
					foreach(FTTreeNode t in tree.TreeNodes)
						GetNodeSymbolNames(t,dict);
			}
			catch{}
			return dict;
		}
		/// <summary>
		/// Removes the indicated circuit from the tree node found at the indicated node path.
		/// </summary>
		private static bool _RemoveSymbolCircuitFromTreeNodeByCircuitPath(string _cct_name,FTTreeNode tree,string node_path)
		{
			// An empty path purges the name from the whole tree through the name-based remover.
			// Otherwise the first segment must match this node's text, ignoring case. The first
			// circuit here with that base name is removed, or else the children are searched with
			// the rest of the path. Example: "LIB\VALVES" at root "Lib" passes "VALVES" to the
			// children.
			bool found;
			try
			{
				// Get the parent node
				if(string.IsNullOrEmpty(node_path))
				{
					// The search starts with the tree, so no additional
					// parent; all searching with be done recursively.
					found = _RemoveSymbolCircuitFromTreeNodeBySymbolName(_cct_name,tree,null);
					return found;
				}
				else
				{
					// Ensure the indicated parent path exists:
					if(node_path==null || node_path.Length<1)
						found = false;
					else
					{
						string[] all_cct_nodes = node_path.Split(Path.DirectorySeparatorChar);
						string tree_name = all_cct_nodes[0]; // parent is the name of the root tree
						if(tree_name.ToUpper()==tree.text.ToUpper())
						{
							if(tree.Circuits!=null)
								foreach(FTCircuit cct in tree.Circuits)
									if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower()==_cct_name.ToLower())
									{
										// Returning right after Remove keeps the loop from
										// advancing over the changed list.
										found = tree.Circuits.Remove(cct); // remove symbol from parent tree node
										return found;
									}
							// On a single-segment path with no match here, Substring throws and
							// the catch returns false.
							if(tree.TreeNodes!=null)
								foreach(FTTreeNode t in tree.TreeNodes)
									if(_RemoveSymbolCircuitFromTreeNodeByCircuitPath(_cct_name,t,node_path.Substring(tree_name.Length+1)))
									{
										found = true;
										return found;
									}
						}
					}
				}
			}
			catch{}
			return false;
		}
		/// <summary>
		/// Looks the name up uppercased, matching GetNodePaths keys, and returns false if no such
		/// path exists. Otherwise it removes the first circuit there with the same lowercase base
		/// name and adds sym_cct, or a deep clone of it when make_copy is true.
		/// </summary>
		private static bool _AddSymbolCircuitToTreeNodeByCircuitPath(FTCircuit sym_cct,string _cct_name,Dictionary<string,FTTreeNode> node_paths,bool make_copy)
		{
			if(_cct_name==null || _cct_name.Length<1)
				return false;
			bool found = false;
			try
			{
				if(sym_cct==null || sym_cct.Components==null || string.IsNullOrEmpty(sym_cct.file_name))
					return false;

				// Use case insensitive compares:
				_cct_name = _cct_name.ToUpper(); 
				string sym_cct_name = Path.GetFileNameWithoutExtension(sym_cct.file_name).ToLower();

				// Look to see if a table node exists in the project that equals the node_path keyname
				if(node_paths.ContainsKey(_cct_name))
				{
					FTTreeNode target = node_paths[_cct_name];
					// Remove old symbol version first:
					try
					{
						if(target.Circuits!=null)
							foreach(FTCircuit cct in target.Circuits)
								if(cct.file_name!=null && cct.file_name.IndexOfAny(Path.GetInvalidFileNameChars())<=0)
									if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower()==sym_cct_name)
										if(target.Circuits.Remove(cct))
											break;
					}
					catch{}
					if(make_copy)
						sym_cct = new FTCircuit((FTKB)null) {file_name = sym_cct.file_name, Components = sym_cct.Clone(true,true,true)};
					found = target._AddCircuit(sym_cct);
					return found;
				}
			}
			catch{}
			return false;
		}
		/// <summary>
		/// Walks the path one segment per level and adds sym_cct itself, not a copy, to the node
		/// where the path ends. Before adding, it removes an older circuit with the same base name
		/// from that node.
		/// </summary>
		private static  bool _AddSymbolCircuitToTreeNodeByCircuitPath(FTCircuit sym_cct,FTTreeNode tree,string node_path)
		{
			if(node_path==null || node_path.Length<1)
				return false;
			bool found;
			try
			{
				if(sym_cct==null || sym_cct.Components==null || string.IsNullOrEmpty(sym_cct.file_name))
					return false;
				string sym_cct_name = Path.GetFileNameWithoutExtension(sym_cct.file_name).ToLower();
				string[] all_node_paths = node_path.Split(Path.DirectorySeparatorChar);
				string tree_name = all_node_paths[0];
				if(tree_name.ToUpper()==tree.text.ToUpper())
				{
					if(all_node_paths.Length==1) // this is the node_path we are after, find/add symbol to list
					{
						// Remove old symbol from treenode first:
						try
						{
							if(tree.Circuits!=null)
								foreach(FTCircuit cct in tree.Circuits)
									if(cct.file_name!=null && cct.file_name.IndexOfAny(Path.GetInvalidFileNameChars())<=0)
										if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower()==sym_cct_name)
											if(tree.Circuits.Remove(cct))
												break;
						}
						catch{}
						found = tree._AddCircuit(sym_cct);
						return found;
					}
					if(tree.TreeNodes!=null)
						foreach(FTTreeNode t in tree.TreeNodes)
							if(_AddSymbolCircuitToTreeNodeByCircuitPath(sym_cct,t,node_path.Substring(tree_name.Length+1)))
							{
								found = true;
								return found;
							}
				}
			}
			catch{}
			return false;
		}
		/// <summary>
		/// Visits the nodes that node_names lists for sym_cct's own name. In each, it removes the
		/// first circuit named _cct_name and adds sym_cct, cloned again for each node when
		/// make_copy is true. Returns true if any node was changed.
		/// </summary>
		private static bool _ReplaceSymbolCircuitInTreeNodesBySymbolName(string _cct_name,FTCircuit sym_cct,Dictionary<string,List<FTTreeNode>> node_names,bool make_copy)
		{
			if(_cct_name==null || _cct_name.Length<1)
				return false;
			bool found = false;
			try
			{
				_cct_name = _cct_name.ToLower();
				string sym_cct_name = Path.GetFileNameWithoutExtension(sym_cct.file_name).ToLower();
				if(node_names.ContainsKey(sym_cct_name))
					foreach(FTTreeNode tree in node_names[sym_cct_name])
					{
						if(tree.Circuits!=null)
							foreach(FTCircuit cct in tree.Circuits)
							{
								try
								{
									if(cct.file_name==null || cct.file_name.IndexOfAny(Path.GetInvalidFileNameChars())>0)
										continue;
									if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower()==_cct_name && tree.Circuits.Remove(cct))
									{
										if(sym_cct!=null && make_copy)
											sym_cct = new FTCircuit((FTKB)null) {file_name = sym_cct.file_name, Components = sym_cct.Clone(true,true,true)};
										if(sym_cct==null || tree._AddCircuit(sym_cct)) // if its null, were just purging it from the tree.
										{
											found = true;
											break;
										}
									}
								}
								catch{}
							}
					}
			}
			catch{}
			return found;
		}
		/// <summary>
		/// Searches the whole subtree. In every node, the first circuit with the name is removed,
		/// and the same sym_cct instance is added in its place unless sym_cct is null. Returns true
		/// if any node matched.
		/// </summary>
		private static bool _RemoveSymbolCircuitFromTreeNodeBySymbolName(string _cct_name,FTTreeNode tree,FTCircuit sym_cct)
		{
			if(_cct_name==null || _cct_name.Length <1)
				return false;
			bool found = false;
			try
			{
				if(tree.Circuits!=null)
					foreach(FTCircuit cct in tree.Circuits)
					{
						try
						{
							if(cct.file_name==null || cct.file_name.IndexOfAny(Path.GetInvalidFileNameChars())>0)
								continue;
							if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower()==_cct_name.ToLower())
								if(tree.Circuits.Remove(cct))
								{
									if(sym_cct==null || tree._AddCircuit(sym_cct)) // if its null, were just purging it from the tree.
									{
										found = true;
										break;
									}
								}
						}
						catch{}
					}
				if(tree.TreeNodes!=null)
					foreach(FTTreeNode t in tree.TreeNodes)
						if(_RemoveSymbolCircuitFromTreeNodeBySymbolName(_cct_name,t,sym_cct))
							found = true;
			}
			catch{}
			return found;
		}

		/// <summary>
		/// Finds the symbol circuit with the given name in the standard symbol tree.
		/// </summary>
		public FTCircuit _ReturnSymbolByName(string _cct_name)
		{
			// Searches only the standard symbol tree, not currentLibrary.
			return _ReturnSymbolByName(_cct_name,StandardSymbolTree._top_node);
		}
		/// <summary>
		/// Finds the symbol circuit with the given name in the indicated tree.
		/// </summary>
		public FTCircuit _ReturnSymbolByName(string _cct_name,FTTreeNode tree)
		{
			// A null tree falls back to currentLibrary's top node. The exact and case-insensitive
			// tests run together for each circuit, so the first circuit in order that matches
			// either one is returned. An exact match later in the list does not take priority.
			if(_cct_name==null || _cct_name.Length <1)
				return null;
			try
			{
				if(tree==null)
					tree = currentLibrary._top_node;
				if(tree.Circuits!=null)
					foreach(FTCircuit cct in tree.Circuits)
					{
						if(Path.GetFileNameWithoutExtension(cct.file_name) == _cct_name)
							return cct;
						if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower() == _cct_name.ToLower())
							return cct;
					}
				if(tree.TreeNodes!=null)
					foreach(FTTreeNode t in tree.TreeNodes)
					{
						FTCircuit cct = _ReturnSymbolByName(_cct_name,t);
						if(cct!=null)
							return cct;
					}
			}
			catch{}
			return null;
		}
		/// <summary>
		/// Same lookup as _ReturnSymbolByName, but with no null-tree fallback. A null tree throws
		/// inside the try and returns null.
		/// </summary>
		private FTCircuit _FindCircuitByName(string cct_name,FTTreeNode tree)
		{
			if(cct_name==null || cct_name.Length <1)
				return null;
			try
			{
				if(tree.Circuits!=null)
					foreach(FTCircuit cct in tree.Circuits)
					{
						if(Path.GetFileNameWithoutExtension(cct.file_name) == cct_name)
							return cct;
						if(Path.GetFileNameWithoutExtension(cct.file_name).ToLower() == cct_name.ToLower())
							return cct;
					}
				if(tree.TreeNodes!=null)
					foreach(FTTreeNode t in tree.TreeNodes)
					{
						FTCircuit cct = _FindCircuitByName(cct_name,t);
						if(cct!=null)
							return cct;
					}
			}
			catch{}
			return null;
		}
	}
}
