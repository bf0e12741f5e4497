/*
 * Builds and edits the parts of a circuit that carry attributes and grafcet data. It creates a
 * component with four connectors, writes user-attribute and auto-attribute edits from a
 * DataGridView back onto a component or line (creating, reusing, hiding or removing text label
 * components), collects step, group and variable names, and dissolves groups. The grid appliers
 * read each row in turn, keep IDs of earlier attributes where they can, and then remove labels of
 * attributes that no row kept. The name collectors call _f2f44_(false) before their scan and
 * _f2f46_ after it, catch exceptions, and return what they gathered so far. GetVariableMap and
 * GetVariableNames get a controller ID from FindGrafcetControllerId and pass it to
 * CollectParameterVariables, for every page in the project tree when prj._f2e71_ accepts this
 * circuit, or else for this circuit alone.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
namespace GalriVia
{
	/// <summary>
	/// 1つ以上の回路図表現を持つクラスです。
	/// </summary>
	public partial class FTCircuit
	{
		/// <summary>
		/// Creates a component of type _e164_ with the given style, sets its _f34d1_.MoName from
		/// its class type and objectKind, and adds it to Components. Its box is 12 by 12 around
		/// (cx, cy): a centre of (100, 50) gives origin (94, 44). Four connectors of objectKind are
		/// then added to layer 0. Each gets _f3a8a_ (0, 0) and a 10 by 10 extent. The new component
		/// is returned.
		/// </summary>
		public FTComponent CreateTriConComp(FTObject.SymbolType objectKind, double cx, double cy, FTComponent.ComponentGraphics.TriConStyle style, bool withMarker, FTComponent parentComponent)
		{
		    FTComponent tricomp = new FTComponent(FTObject.ObjectType._e164_, parentComponent, true);
		    tricomp.GraphProps._f22f3_ = style;
		    // withMarker adds an empty PotentialDesignation attribute and sets _f35c2_; without it
		    // neither is touched here.
		    if (withMarker)
		    {
		        tricomp.SetAttribute(FTConst.PotentialDesignation, "", "");
		        tricomp._f35c2_ = true;
		    }
		    tricomp._f34d1_.MoName = FTObject._f3593_(tricomp.ClassType, objectKind);
		    tricomp._f127b_ = false;
		    this.Components.Add(tricomp);
		    tricomp.GraphProps.origin = new PointD(cx - 6, cy - 6);
		    tricomp.GraphProps.extent = new SizeD(12, 12);
		    FTConnector connector1 = new FTConnector(objectKind);
		    FTConnector connector2 = new FTConnector(objectKind);
		    FTConnector connector3 = new FTConnector(objectKind);
		    FTConnector connector4 = new FTConnector(objectKind);
		    // The AddConnector calls below index Layers[0], so a component with no layers first
		    // gets a "connectors" layer.
		    if (tricomp.GraphProps.Layers.Length < 1)
		    {
		        tricomp.GraphProps._f3646_("connectors");
		    }
		    tricomp.AddConnector(tricomp.GraphProps.Layers[0], connector1);
		    tricomp.AddConnector(tricomp.GraphProps.Layers[0], connector2);
		    tricomp.AddConnector(tricomp.GraphProps.Layers[0], connector3);
		    tricomp.AddConnector(tricomp.GraphProps.Layers[0], connector4);
		    // Connectors are bound to indexes 0 to 3 through _f2f25_ only when _f132f_ is set;
		    // otherwise _f2e1f_ is left as the constructor made it.
		    if (this._f132f_ != null)
		    {
		        connector1._f2e1f_ = this._f2f25_(objectKind, 0); // fixe connecteur à un terminal de la DKI
		        connector2._f2e1f_ = this._f2f25_(objectKind, 1);
		        connector3._f2e1f_ = this._f2f25_(objectKind, 2);
		        connector4._f2e1f_ = this._f2f25_(objectKind, 3);
		    }
		    connector1.GraphProps._f3a8a_ = connector2.GraphProps._f3a8a_ = connector3.GraphProps._f3a8a_ = connector4.GraphProps._f3a8a_ = new PointD(0, 0);
		    connector1.GraphProps.extent = connector2.GraphProps.extent = connector3.GraphProps.extent = connector4.GraphProps.extent = new SizeD(10, 10);
		    return tricomp;
		}

		/// <summary>
		/// Overload that takes the centre as a PointD and passes its X and Y to the overload above.
		/// </summary>
		public FTComponent CreateTriConComp(FTObject.SymbolType objectKind, PointD center, FTComponent.ComponentGraphics.TriConStyle style, bool withMarker, FTComponent parentComponent)
		{
			return CreateTriConComp(objectKind, center.X, center.Y, style, withMarker, parentComponent);
		}

		/// <summary>
		/// Returns the first attribute whose name equals name by ordinary string equality. It
		/// returns null for a null or empty list or when nothing matches. Any exception raised
		/// during the scan also ends in null.
		/// </summary>
		private FTComponent.ComponentAttribute FindAttributeByName(string name, FTComponent.ComponentAttribute[] list)
		{
			try
			{
				if (list != null && list.Length > 0)
				{
					foreach(FTComponent.ComponentAttribute attribute in list)
					{
						if (attribute.name == name)
						{
							return attribute;
						}
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the UserAttributes of a component or line from the grid. Column 0 holds the
		/// name and column 1 the value. Column 2 is either a display checkbox followed by a
		/// position in column 3, or the position itself. Each row with a name becomes a new
		/// ComponentAttribute that takes the ID of a matching earlier attribute when it can. It
		/// then shows, hides, reuses or creates that attribute's label component. At the end,
		/// labels of old attributes whose IDs no row kept are removed from Components.
		/// </summary>
		public void ApplyUserAttributes(FTObject obj, DataGridView grid, int placement, FTProject prj)
		{
			// Any object other than an FTComponent or FTLine leaves the method at the final else,
			// without changes.
			if (obj == null || grid == null || grid.Rows == null) return;

			FTCircuit circuit = this;
			FTComponent comp = null;
			FTLine line = null;
			List<FTComponent.ComponentAttribute> attrs = null;

			int attr_layer = 0;
			string address = null;
			if (obj is FTComponent)
			{
				comp = (FTComponent)obj;
				attrs = comp.UserAttributes;
				address = comp.designation;
				attr_layer = comp.GraphProps.layer;
			}
			else if (obj is FTLine)
			{
				line = (FTLine)obj;
				attrs = line.UserAttributes;
				address = line.designation;
				attr_layer = line.GraphProps.layer;
			}
			else
			{
				return;
			}

			// The old list is copied before Clear because attrs may be the same list object as
			// UserAttributes. The copy is used both for name lookup and for the final removal
			// pass.
			FTComponent.ComponentAttribute[] old_atlist = null;
			if (attrs == null)
			{
				attrs = new List<FTComponent.ComponentAttribute>(grid.Rows.Count);
			}
			else
			{
				old_atlist = attrs.ToArray();
				attrs.Clear();
			}

			// ats holds every ID given out to a row so far. It lets an old ID be reused by at most
			// one row and tells the final pass which old attributes survived.
			List<long> ats = new List<long>(grid.Rows.Count);
			foreach (DataGridViewRow row in grid.Rows)
			{
				try
				{
					if (row.Cells[0].Value != null)
					{
						string r_name = row.Cells[0].Value.ToString();
						// The name comes from cell 0's value, is replaced by a string Tag on that
						// cell, and is finally replaced by the row Tag's name when cell 0 is
						// read-only and the row has a tag.
						if (row.Cells[0].Tag != null && row.Cells[0].Tag is string)
						{
							r_name = (string)row.Cells[0].Tag; // より信頼性の高い属性名
						}
						// A row Tag that is not a ComponentAttribute throws here, and the catch
						// below drops the whole row.
						FTComponent.ComponentAttribute r_tag = (FTComponent.ComponentAttribute)row.Tag;
						if (row.Cells[0].ReadOnly && r_tag != null)
						{
							r_name = r_tag.name;
						}
						string r_value = null;
						// A null value cell gives an empty string. A string Tag on cell 1 replaces
						// either result.
						if (row.Cells[1].Value == null)
						{
							r_value = "";
						}
						else
						{
							r_value = row.Cells[1].Value.ToString();
						}
						if (row.Cells[1].Tag != null && row.Cells[1].Tag is string) r_value = (string)row.Cells[1].Tag; // より信頼性の高い属性値
						bool r_display = false;
						string r_pos = "";
						if (row.Cells[2] is DataGridViewCheckBoxCell)
						{
							// A checkbox cell whose value is null counts as not displayed.
							r_display = row.Cells[2].Value != null && (bool)row.Cells[2].Value;
							r_pos = row.Cells[3].Value == null ? "" : row.Cells[3].Value.ToString();
						}
						else
						{
							r_pos = row.Cells[2].Value == null ? "" : row.Cells[2].Value.ToString();
						}

						FTComponent.ComponentAttribute new_attr = new FTComponent.ComponentAttribute(r_name, r_value, r_pos);
						// A row with no attribute of its own falls back to the first old attribute
						// with the same name.
						if (r_tag == null)
						{
							r_tag = FindAttributeByName(r_name, old_atlist);
						}
						if (r_tag != null)
						{
							// Example: two rows both resolve to old attribute ID 7. The first row
							// takes 7, and the second keeps the ID its new attribute was
							// constructed with.
							if (!ats.Contains(r_tag.ID))
							{
								new_attr.ID = r_tag.ID; // 同一属性の再利用
							}
						}
						ats.Add(new_attr.ID);

						bool create_display = false;
						// For a known attribute, _f3971_ is copied over. A label that still exists
						// is shown again and relinked to the new ID when display is wanted, or
						// kept but hidden otherwise. A label that can no longer be found leads to
						// a new one only when display is wanted.
						if (r_tag != null)
						{
							new_attr._f3971_ = r_tag._f3971_;
							if (r_display)
							{
								// 表示オブジェクトを作成する必要がある
								if (r_tag._f3970_ != null)
								{
									FTComponent shown = circuit.FindComponent(r_tag._f3970_.ID);
									if (shown != null)
									{
										shown.GraphProps.visible = true; // 再表示
										new_attr._f3970_ = shown;
										// Relinking is needed because new_attr may carry a
										// different ID and name from the attribute the label was
										// made for.
										shown.GraphProps.text_box.LinkNames = new string[]{address + "." + r_name};
										shown.GraphProps.text_box.LinkIds = new long[]{new_attr.ID};
									}
									else
									{
										create_display = true;
									}
								}
								else
								{
									create_display = true;
								}
							}
							else
							{
								// 非表示はそのまま保持
								if (r_tag._f3970_ != null)
								{
									FTComponent hidden = circuit.FindComponent(r_tag._f3970_.ID);
									if (hidden != null)
									{
										new_attr._f3970_ = hidden;
										hidden.GraphProps.visible = false;
									}
								}
							}
						}
						else if (r_display)
						{
							// 新規の表示要求
							create_display = true;
						}

						// A new label is a Text component under the owner's _f397e_ (for a line,
						// the _f397e_ of the component its connector belongs to). It is placed by
						// the line or component geometry and filled with the attribute link.
						if (create_display)
						{
							FTCircuit.AutoAttributeDisplay auto_display = null;
							// Automatic placement is looked up only for rows tied to an earlier
							// attribute whose name matches a user-attribute (IsUserAttribute) entry.
							foreach (FTCircuit.AutoAttributeDisplay candidate in circuit.FindCircuitAutoAttributeDisplay(prj))
							{
								if (r_tag != null && candidate._f2e_ == r_tag.name && candidate.IsUserAttribute)
								{
									auto_display = candidate;
									break;
								}
							}

							FTComponent top = null;
							if (comp != null)
							{
								top = comp._f397e_;
							}
							else if (line != null)
							{
								top = line.connector.component._f397e_;
							}

							FTComponent label = new FTComponent(FTObject.ObjectType.Text, top, false);
							FTComponent.ComponentGraphics.TextAlignHor align_h = FTComponent.ComponentGraphics.TextAlignHor.Center;
							FTComponent.ComponentGraphics.TextAlignVer align_v = FTComponent.ComponentGraphics.TextAlignVer.Top;
							// For a line, _f353c_ with placement and 10 gives both the origin and
							// the rotation angle. The horizontal alignment it returns is not used,
							// so the label keeps Center/Top.
							if (line != null)
							{
								// 配線
								FTComponent.ComponentGraphics.TextAlignHor line_align;
								double angle;
								label.GraphProps.origin = line._f353c_(out line_align, out angle, placement, 10);
								label.GraphProps.rotation = angle;
							}
							else if (comp != null)
							{
								// has_motor components take priority over auto display. Names
								// ending in "label1" use _f353c_(0.5, 0, 0, -10, 0, -1) with
								// Left/Bottom alignment. Every other name uses _f353c_(0.5, 1, 0,
								// 0, 0, 1) with Left/Top.
								if (comp.has_motor)
								{
									// グループ
									if (r_name.EndsWith("label1"))
									{
										label.GraphProps.origin = comp._f353c_(0.5, 0f, 0f, -10, 0, -1);
										align_h = FTComponent.ComponentGraphics.TextAlignHor.Left;
										align_v = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
									}
									else
									{
										label.GraphProps.origin = comp._f353c_(0.5, 1, 0f, 0f, 0, 1);
										align_h = FTComponent.ComponentGraphics.TextAlignHor.Left;
										align_v = FTComponent.ComponentGraphics.TextAlignVer.Top;
									}
								}
								else if (auto_display != null)
								{
									// Position 0 uses the point from _f391b_ with Center/Top
									// alignment. It switches to Bottom when that point's Y is less
									// than the Top of the component's rectangle. Any other pos
									// lets _f353c_ choose both the origin and the alignment.
									if (auto_display.pos == 0)
									{
										// 中
										align_h = FTComponent.ComponentGraphics.TextAlignHor.Center;
										align_v = FTComponent.ComponentGraphics.TextAlignVer.Top;
										label.GraphProps.origin = comp._f391b_();
										if (label.GraphProps.origin.Y < comp.GraphProps.GetRect().Top)
										{
											align_v = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
										}
									}
									else
									{
										label.GraphProps.origin = comp._f353c_(auto_display.pos, out align_h, out align_v);
									}
								}
								else
								{
									label.GraphProps.origin = comp._f353c_();
								}
							}

							// Labels follow the owner's layer when _f2e4b_ is set. Otherwise they
							// go on the fixed attribute layer currentLayer.
							label.GraphProps.layer = circuit.DrawingLayers._f2e4b_ ? attr_layer : circuit.DrawingLayers.currentLayer;
							label._f127b_ = false;
							// The first text line is the link name address + "." + name, such as
							// "K1.Color", tied to the attribute by its ID. A non-empty value then
							// replaces that line as the shown text.
							label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[]{address + "." + r_name}, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, align_h, align_v, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
							label.GraphProps.text_box.LinkIds = new long[]{new_attr.ID};
							if (!string.IsNullOrEmpty(new_attr.value))
							{
								label.GraphProps.text_box.TextLines[0] = new_attr.value;
							}
							// A frame style is copied only when it differs from Default. A label
							// without an auto display entry gets a fixed 10 by 10 extent instead.
							if (auto_display != null)
							{
								if (auto_display._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
								{
									label.GraphProps.text_box._f2dd3_ = auto_display._f2dd3_;
								}
							}
							else
							{
								label.GraphProps.extent.Width = 10;
								label.GraphProps.extent.Height = 10;
							}
							// The label is added to the circuit, stored as the attribute's _f3970_
							// and pointed back at obj through attached_object before _f3641_ is
							// called.
							circuit.Components.Add(label);
							new_attr._f3970_ = label;
							label.attached_object = obj;
							label.GraphProps._f3641_();
						}
						// A row that throws before this point is missing from attrs, even when its
						// ID already went into ats.
						attrs.Add(new_attr);
					}
				}
				catch
				{
				}
			}
			// The rebuilt list is stored back even when it was a new list because UserAttributes
			// was null.
			if (comp != null)
			{
				comp.UserAttributes = attrs;
			}
			else if (line != null)
			{
				line.UserAttributes = attrs;
			}
			try
			{
				// タグが残っていて、グリッドに登場しなかった属性の削除 (手動削除用)
				if (old_atlist != null)
				{
					foreach(FTComponent.ComponentAttribute old_attr in old_atlist)
					{
						// Remove is called with the label object held by the old attribute,
						// whether or not FindComponent could still find it.
						if (!ats.Contains(old_attr.ID) && old_attr._f3970_ != null)
						{
							circuit.Components.Remove(old_attr._f3970_);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Updates attributes already held in the object's DKI from the grid, instead of rebuilding
		/// a list. A row is handled only if it has a name, a ComponentAttribute row Tag, and
		/// _f3971_ false. Each handled row records the Tag's id in ats, sets the matching DKI
		/// attribute's value, and shows, hides or creates its label as ApplyUserAttributes does.
		/// Afterwards every DKI attribute whose id is not in ats loses its label and is removed
		/// through _f3a06_, together with the ids already in _f3a02_.
		/// </summary>
		public void ApplyAutoAttributes(FTObject obj, DataGridView grid, int placement, FTProject prj)
		{
			if (obj == null || grid == null || grid.Rows == null) return;

			FTCircuit circuit = this;
			FTComponent comp = null;
			FTLine line = null;
			FTComponent.DkiInfo autoAutr = null;

			int attr_layer = 0;
			string address = null;
			if (obj is FTComponent)
			{
				comp = (FTComponent)obj;
				autoAutr = comp.DKI;
				address = comp.designation;
				attr_layer = comp.GraphProps.layer;
			}
			else if (obj is FTLine)
			{
				line = (FTLine)obj;
				autoAutr = line.DKI;
				address = line.designation;
				attr_layer = line.GraphProps.layer;
			}
			else
			{
				return;
			}

			List<string> ats = new List<string>(grid.Rows.Count);
			foreach (DataGridViewRow row in grid.Rows)
			{
				try
				{
					if (row.Cells[0].Value != null && row.Tag != null)
					{
						FTComponent.ComponentAttribute row_attr = row.Tag as FTComponent.ComponentAttribute;
						// Rows whose attribute has _f3971_ set are neither updated nor recorded in
						// ats.
						if (row_attr != null && !row_attr._f3971_)
						{
							string r_name = row.Cells[0].Value.ToString();
							string r_id = row_attr.id;
							ats.Add(r_id);

							string r_value = row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString();
							// Lookup is by id first (_f3a08_) and by the shown name second
							// (_f3a07_).
							FTComponent.ComponentAttribute attribute = autoAutr._f3a08_(r_id);
							if (attribute == null)
							{
								attribute = autoAutr._f3a07_(r_name);
							}

							bool r_display;
							// The display column is optional. A missing or null cell means hidden,
							// and a non-bool value throws and drops the row.
							if (row.Cells.Count > 2 && row.Cells[2].Value != null)
							{
								r_display = (bool)row.Cells[2].Value;
							}
							else
							{
								r_display = false;
							}

							bool create_display = false;
							// Unlike the user-attribute path, a reshown label gets new LinkNames
							// but keeps its LinkIds, and a hidden label is not stored again on the
							// attribute.
							if (attribute != null)
							{
								attribute.value = r_value;
								if (r_display)
								{
									// 表示オブジェクトを作成する必要がある
									if (attribute._f3970_ != null)
									{
										FTComponent shown = circuit.FindComponent(attribute._f3970_.ID);
										if (shown != null)
										{
											shown.GraphProps.visible = true; // 再表示
											// The link name uses the attribute id when it has one,
											// else the row name. For example, designation "M1"
											// with id "speed" gives "M1.speed".
											if (r_id != null && r_id.Length > 0)
											{
												shown.GraphProps.text_box.LinkNames = new string[]{address + "." + r_id};
											}
											else
											{
												shown.GraphProps.text_box.LinkNames = new string[]{address + "." + r_name};
											}
										}
										else
										{
											create_display = true;
										}
									}
									else
									{
										create_display = true;
									}
								}
								else
								{
									// 非表示はそのまま保持
									if (attribute._f3970_ != null)
									{
										FTComponent hidden = circuit.FindComponent(attribute._f3970_.ID);
										if (hidden != null)
										{
											hidden.GraphProps.visible = false;
										}
									}
								}
							}
							else if (r_display)
							{
								// 新規の表示要求
								create_display = true;
							}

							if (create_display)
							{
								FTCircuit.AutoAttributeDisplay auto_display = null;
								if (attribute != null)
								{
									foreach (FTCircuit.AutoAttributeDisplay candidate in circuit.FindCircuitAutoAttributeDisplay(prj))
									{
										// Automatic placement here matches by attribute id and
										// only among non-user (IsUserAttribute false) entries.
										if (candidate._f2e_ == attribute.id && !candidate.IsUserAttribute)
										{
											auto_display = candidate;
											break;
										}
									}
								}
								FTComponent top = null;
								if (comp != null)
								{
									top = comp._f397e_;
								}
								else if (line != null)
								{
									top = line.connector.component._f397e_;
								}
								FTComponent label = new FTComponent(FTObject.ObjectType.Text, top, false);
								FTComponent.ComponentGraphics.TextAlignHor align_h = FTComponent.ComponentGraphics.TextAlignHor.Center;
								FTComponent.ComponentGraphics.TextAlignVer align_v = FTComponent.ComponentGraphics.TextAlignVer.Top;
								if (line != null)
								{
									// 配線
									FTComponent.ComponentGraphics.TextAlignHor line_align;
									double angle;
									label.GraphProps.origin = line._f353c_(out line_align, out angle, placement, 10);
									label.GraphProps.rotation = angle;
								}
								else if (comp != null)
								{
									// There is no has_motor case here. Components use the auto
									// display position when one matched and _f353c_() otherwise.
									if (auto_display != null)
									{
										if (auto_display.pos == 0)
										{
											// 中
											align_h = FTComponent.ComponentGraphics.TextAlignHor.Center;
											align_v = FTComponent.ComponentGraphics.TextAlignVer.Top;
											label.GraphProps.origin = comp._f391b_();
											double origin_y = label.GraphProps.origin.Y;
											RectangleD bounds = comp.GraphProps.GetRect();
											if (origin_y < bounds.Top)
											{
												align_v = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
											}
										}
										else
										{
											label.GraphProps.origin = comp._f353c_(auto_display.pos, out align_h, out align_v);
										}
									}
									else
									{
										label.GraphProps.origin = comp._f353c_();
									}
								}

								label.GraphProps.layer = circuit.DrawingLayers._f2e4b_ ? attr_layer : circuit.DrawingLayers.currentLayer;

								if (r_id != null && r_id.Length > 0)
								{
									label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[]{address + "." + r_id}, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, align_h, align_v, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
								}
								else
								{
									label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[]{address + "." + r_name}, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, align_h, align_v, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
								}
								label.GraphProps.text_box.LinkIds = new long[]{attribute.ID};
								if (!string.IsNullOrEmpty(attribute.value))
								{
									label.GraphProps.text_box.TextLines[0] = attribute.value;
								}
								if (auto_display != null)
								{
									if (auto_display._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
									{
										label.GraphProps.text_box._f2dd3_ = auto_display._f2dd3_;
									}
								}
								else
								{
									label.GraphProps.extent.Width = 10;
									label.GraphProps.extent.Height = 10;
								}
								circuit.Components.Add(label);
								attribute._f3970_ = label;
								label.attached_object = obj;
								label.GraphProps._f3641_();
							}
						}
					}
				}
				catch
				{
				}
			}

			try
			{
				// The removal list starts as a copy of _f3a02_. DKI attributes whose id no handled
				// row listed are appended, and their labels are removed from Components. All
				// listed ids are then passed to _f3a06_ in a second loop, after the Attributes
				// enumeration has finished.
				List<string> list = new List<string>(autoAutr._f3a02_);
				if (autoAutr.Attributes != null)
				{
					foreach(FTComponent.ComponentAttribute existing in autoAutr.Attributes)
					{
						if (!ats.Contains(existing.id))
						{
							list.Add(existing.id);
							if (existing._f3970_ != null)
							{
								circuit.Components.Remove(existing._f3970_);
							}
						}
					}
				}
				foreach(string id in list)
				{
					autoAutr._f3a06_(id);
				}
			}
			catch
			{
			}
		}

        /// <summary>
        /// Returns the distinct "name" parameter values of components with _f35d4_, in Components
        /// order. Null and empty names are not filtered here, so each can appear once.
        /// </summary>
        public List<string> GetGroupNames()
        {
            FTCircuit circuit = this;
            List<string> list = new List<string>();
            try
            {
                if (circuit != null)
                {
                    // The inner catch lets _f2f46_ still run when the scan throws after
                    // _f2f44_(false) has been called.
                    circuit._f2f44_(false);
                    try
                    {
                        foreach (FTComponent component in circuit.Components)
                        {
                            if (component._f35d4_)
                            {
                                string name = component._f34d1_.GetStringParameter("name");
                                if (!list.Contains(name))
                                {
                                    list.Add(name);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    circuit._f2f46_();
                }
            }
            catch
            {
            }
            return list;
        }

        /// <summary>
        /// Returns a map of variable names that can be used in this circuit, with each key mapped
        /// to itself for steps, actions and groups. Parameter variables are then added with display
        /// text as key and variable name as value. Step names get "X" and, when inside a group, a
        /// "G&lt;group&gt;." prefix. Action "var" values are used as they are, and groups add "XG"
        /// + name.
        /// </summary>
        public Dictionary<string, string> GetVariableMap(FTProject prj, bool extended, bool verbose_output)
        {
            FTCircuit circuit = this;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            try
            {
                if (circuit != null)
                {
                    circuit._f2f44_(false);
                    try
                    {
                        // Only the first group with a given non-empty name is recorded, with its
                        // rectangle, for the containment tests below.
                        Dictionary<string, System.Drawing.Rectangle> group_bounds = new Dictionary<string, System.Drawing.Rectangle>();
                        try
                        {
                            foreach (FTComponent group in circuit.Components)
                            {
                                if (group._f35d4_)
                                {
                                    string group_name = group._f34d1_.GetStringParameter("name");
                                    if (!string.IsNullOrEmpty(group_name) && !group_bounds.ContainsKey(group_name))
                                    {
                                        group_bounds.Add(group_name, group.GraphProps.GetRectangle());
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // The checks run in the order _f35d0_, is_grafcet_action, _f35d4_, so a
                        // component that matches more than one is counted only under the first.
                        foreach (FTComponent component in circuit.Components)
                        {
                            if (component._f35d0_)
                            {
                                string step_name = component._f34d1_.GetStringParameter("name");
                                if (!string.IsNullOrEmpty(step_name))
                                {
                                    step_name = "X" + step_name;
                                    string text = null;
                                    foreach (string group_name in group_bounds.Keys)
                                    {
                                        // A step belongs to the first recorded group whose
                                        // rectangle fully contains its own. For example, step "3"
                                        // inside group "Main" gives "GMain.X3", and outside any
                                        // group it gives "X3".
                                        if (group_bounds[group_name].Contains(component.GraphProps.GetRectangle()))
                                        {
                                            text = group_name;
                                            break;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(text))
                                    {
                                        step_name = "G" + text + "." + step_name;
                                    }
                                    if (!dictionary.ContainsKey(step_name))
                                    {
                                        dictionary.Add(step_name, step_name);
                                    }
                                }
                            }
                            else if (component.is_grafcet_action)
                            {
                                string variable = component._f34d1_.GetStringParameter("var");
                                if (!string.IsNullOrEmpty(variable) && !dictionary.ContainsKey(variable))
                                {
                                    dictionary.Add(variable, variable);
                                }
                            }
                            else if (component._f35d4_)
                            {
                                string group_name = component._f34d1_.GetStringParameter("name");
                                if (!string.IsNullOrEmpty(group_name))
                                {
                                    group_name = "XG" + group_name;
                                    if (!dictionary.ContainsKey(group_name))
                                    {
                                        dictionary.Add(group_name, group_name);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    circuit._f2f46_();
                }
            }
            catch
            {
            }
            try
            {
                // Project-wide mode searches every page in circuit_tree for the controller and
                // then collects parameters from each page with that ID. Otherwise only this
                // circuit is searched and collected.
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(circuit))
                {
                    List<FTCircuit> list = new List<FTCircuit>();
                    foreach (FTCircuit projectCircuit in (IEnumerable)prj.circuit_tree)
                    {
                        list.Add(projectCircuit);
                    }
                    long requestUidFrom = this.FindGrafcetControllerId(list);
                    foreach (object obj in (IEnumerable)prj.circuit_tree)
                    {
                        FTCircuit pageCircuit = (FTCircuit)obj;
                        FTCircuit.CollectParameterVariables(pageCircuit, dictionary, false, requestUidFrom, extended, verbose_output);
                    }
                }
                else
                {
                    long requestUidFrom2 = this.FindGrafcetControllerId(new List<FTCircuit>
                    {
                        circuit
                    });
                    FTCircuit.CollectParameterVariables(circuit, dictionary, false, requestUidFrom2, extended, verbose_output);
                }
            }
            catch
            {
            }
            return dictionary;
        }

        /// <summary>
        /// Returns the distinct action "var" values of this circuit followed by the variable names
        /// from CollectParameterVariables with only_parameters true. Step and group names are not
        /// included, unlike GetVariableMap.
        /// </summary>
        public List<string> GetVariableNames(FTProject prj, bool extended, bool verbose_output)
        {
            FTCircuit circuit = this;
            List<string> list = new List<string>();
            try
            {
                if (circuit != null)
                {
                    circuit._f2f44_(false);
                    try
                    {
                        foreach (FTComponent component in circuit.Components)
                        {
                            if (component.is_grafcet_action)
                            {
                                string variable = component._f34d1_.GetStringParameter("var");
                                if (!string.IsNullOrEmpty(variable) && !list.Contains(variable))
                                {
                                    list.Add(variable);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    circuit._f2f46_();
                }
            }
            catch
            {
            }
            // The parameter collection runs even when the action scan above failed, because the
            // two are in separate try blocks.
            if (circuit != null)
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                try
                {
                    if (prj != null && prj.circuit_tree != null && prj._f2e71_(circuit))
                    {
                        List<FTCircuit> circuits = new List<FTCircuit>();
                        foreach (FTCircuit projectCircuit in (IEnumerable)prj.circuit_tree)
                        {
                            circuits.Add(projectCircuit);
                        }
                        long requestUidFrom = this.FindGrafcetControllerId(circuits);
                        foreach (object obj in (IEnumerable)prj.circuit_tree)
                        {
                            FTCircuit pageCircuit = (FTCircuit)obj;
                            FTCircuit.CollectParameterVariables(pageCircuit, parameters, true, requestUidFrom, extended, verbose_output);
                        }
                    }
                    else
                    {
                        long requestUidFrom2 = this.FindGrafcetControllerId(new List<FTCircuit>
                    {
                        circuit
                    });
                        FTCircuit.CollectParameterVariables(circuit, parameters, true, requestUidFrom2, extended, verbose_output);
                    }
                    if (parameters.Count > 0)
                    {
                        // The dictionary values are the variable keys, so the display strings only
                        // serve to dedupe. Two display strings that share a key still give one
                        // list entry because of the Contains check.
                        foreach (string parameter in parameters.Values)
                        {
                            if (!list.Contains(parameter))
                            {
                                list.Add(parameter);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return list;
        }

	    /// <summary>
	    /// Adds an entry to variables for each parameter of the selected components that passes the
	    /// kind and order filters. The key is its display text and the value is the variable name,
	    /// and a display already present is never overwritten. A parameter takes its display_name
	    /// as a fixed name when it has one. Otherwise a "mode" parameter whose _f66e_ is "state"
	    /// takes the component designation, if that is non-empty and does not start with "?".
	    /// Without a fixed name, the variable is _f66e_ alone when a controller ID is given, or
	    /// designation + "." + _f66e_ otherwise, such as "K1.state".
	    /// </summary>
	    private static void CollectParameterVariables(FTCircuit circuit, Dictionary<string, string> variables, bool only_parameters, long requestUidFrom, bool extended, bool verbose_output)
	    {
	        int layer = 1;
	        if (extended)
	            layer = 2;
	        circuit._f2f44_(false);
	        try
	        {
	            foreach (FTComponent component in circuit.Components)
	            {
	                // With no controller (requestUidFrom <= 0), components whose designation
	                // starts with "?" are skipped unless is_grafcet_io is set. With a controller, only
	                // the component with that ID is read.
	                if ((requestUidFrom >= 1L || !component.designation.StartsWith("?") || component.is_grafcet_io) && (requestUidFrom <= 0L || component.ID == requestUidFrom))
	                {
	                    if (component._f34d1_ != null && component._f34d1_.Parameter != null)
	                    {
	                        foreach (FTKB.KBClass.FTParameter dkb in component._f34d1_.Parameter.Values)
	                        {
	                            // The controller itself may contribute both _e1e5_ and State
	                            // entries when only parameters are wanted. Other components may
	                            // contribute only _e1e5_, or only State when is_grafcet_io is set.
	                            if (component.ID == requestUidFrom)
	                            {
	                                if (only_parameters && dkb._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind._e1e5_ && dkb._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.State)
	                                    continue;
	                            }
	                            else if ((!component.is_grafcet_io && only_parameters && dkb._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind._e1e5_) || (component.is_grafcet_io && only_parameters && dkb._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.State))
	                                continue;
	                            // Entries with no _f66e_ or with order outside 1..layer are
	                            // skipped. With layer 1 only level-1 entries pass, and extended
	                            // raises the limit to 2.
	                            if (!string.IsNullOrEmpty(dkb._f66e_) && dkb.order > 0 && dkb.order <= layer)
	                            {
	                                string fixedName = dkb.display_name;
	                                // Example: designation "S1", name "mode", _f66e_ "state" and
	                                // no display_name give key "S1". Designation "?S1" gives no
	                                // fixed name.
	                                if (string.IsNullOrEmpty(fixedName) && dkb.name == "mode" && (dkb._f66e_ == "state" && !string.IsNullOrEmpty(component.designation)) && !component.designation.StartsWith("?"))
	                                    fixedName = component.designation;
	                                string key;
	                                string display;
	                                if (!string.IsNullOrEmpty(fixedName))
	                                {
	                                    key = fixedName;
	                                    display = key;
	                                    // With verbose_output and a display_name, the display
	                                    // becomes the key followed by the translated display_name
	                                    // in parentheses. The key itself is unchanged.
	                                    if (verbose_output && !string.IsNullOrEmpty(dkb.display_name))
	                                        display = display + " (" + SharedResources.TransProg(dkb.display_name, true) + ")";
	                                }
	                                else
	                                {
	                                    // A is_grafcet_io component contributes only entries that end up
	                                    // with a fixed name.
	                                    if (component.is_grafcet_io)
	                                        continue;
	                                    if (requestUidFrom > 0L)
	                                    {
	                                        key = dkb._f66e_;
	                                        display = dkb._f66e_;
	                                    }
	                                    else
	                                    {
	                                        key = component.designation + "." + dkb._f66e_;
	                                        if (verbose_output)
	                                        {
	                                            // Verbose display is tab-separated: _f2ed1_, then
	                                            // the designation with the DKI description in
	                                            // parentheses when it has one, then _f66e_.
	                                            display = circuit._f2ed1_ + "\t" + component.designation;
	                                            if (!string.IsNullOrEmpty(component.DKI.description))
	                                                display = display + " (" + component.DKI.description + ")";
	                                            display = display + "\t" + dkb._f66e_;
	                                        }
	                                        else
	                                            display = key;
	                                    }
	                                    if (verbose_output && !string.IsNullOrEmpty(dkb.display_name))
	                                        display = display + " (" + SharedResources.TransProg(dkb.display_name, true) + ")";
	                                }
	                                // The first entry with a given display wins, so a later
	                                // component producing the same display text is dropped.
	                                if (!variables.ContainsKey(display))
	                                    variables.Add(display, key);
	                            }
	                        }
	                    }
	                }
	            }
	        }
	        catch
	        {
	        }
	        circuit._f2f46_();
	    }

	    /// <summary>
	    /// Returns the distinct names of steps that belong to the same group as a reference. When
	    /// is_action is false, the reference is the component componentId: parent becomes the first
	    /// group whose rectangle contains it, or keeps the caller's value when no group does. If
	    /// that component is not found, the list is empty. When is_action is true, parent is used
	    /// as given.
	    /// </summary>
	    public List<string> GetStepNames(long componentId, string parent, bool is_action)
		{
			FTCircuit circuit = this;
			List<string> list = new List<string>();
			try
			{
				if (circuit != null)
				{
					circuit._f2f44_(false);
					try
					{
						Dictionary<string, System.Drawing.Rectangle> dictionary = new Dictionary<string, System.Drawing.Rectangle>();
						try
						{
							foreach (FTComponent group in circuit.Components)
							{
								if (group._f35d4_)
								{
									string group_name = group._f34d1_.GetStringParameter("name");
									if (!string.IsNullOrEmpty(group_name) && !dictionary.ContainsKey(group_name))
									{
										dictionary.Add(group_name, group.GraphProps.GetRectangle());
									}
								}
							}
						}
						catch
						{
						}
						if (!is_action)
						{
							FTComponent fTComponent = circuit.FindComponent(componentId);
							if (fTComponent == null)
							{
								// This return calls _f2f46_ itself, as the other exits do.
								circuit._f2f46_();
								return list;
							}
							foreach (string group_name in dictionary.Keys)
							{
								if (dictionary[group_name].Contains(fTComponent.GraphProps.GetRectangle()))
								{
									parent = group_name;
									break;
								}
							}
						}
						foreach (FTComponent step in circuit.Components)
						{
							if (step._f35d0_)
							{
								string step_name = step._f34d1_.GetStringParameter("name");
								if (!string.IsNullOrEmpty(step_name))
								{
									string step_group = null;
									foreach (string group_name in dictionary.Keys)
									{
										if (dictionary[group_name].Contains(step.GraphProps.GetRectangle()))
										{
											step_group = group_name;
											break;
										}
									}
									// With a null or empty parent, only steps inside no group are
									// listed. Otherwise a step is listed only when the first group
									// containing it has exactly the parent name.
									if (string.IsNullOrEmpty(step_group) && string.IsNullOrEmpty(parent))
									{
										if (!list.Contains(step_name))
										{
											list.Add(step_name);
										}
									}
									else if (step_group == parent && !list.Contains(step_name))
									{
										list.Add(step_name);
									}
								}
							}
						}
					}
					catch
					{
					}
					circuit._f2f46_();
				}
			}
			catch
			{
			}
			return list;
		}

		/// <summary>
		/// Looks through the circuits in order for components whose MoName starts with
		/// "ET.PLC.GrafcetPLC_". A controller with a non-empty "related_grafcet_pages" list matches
		/// when one of its items split on comma, space or semicolon equals this circuit's _f2e30_.
		/// For example, "P1;P2" gives the items P1 and P2. A controller with no list matches only
		/// if it sits on this circuit. The first match's ID is returned. 0 means no controller,
		/// which CollectParameterVariables treats as reading every component.
		/// </summary>
		private long FindGrafcetControllerId(List<FTCircuit> prj_circs)
		{
		    foreach (FTCircuit cir in prj_circs)
		    {
		        foreach (FTComponent comp in cir.Components)
		        {
		            if (comp._f34d1_ != null && comp._f34d1_.MoName != null &&
		                comp._f34d1_.MoName.StartsWith("ET.PLC.GrafcetPLC_"))
		            {
		                string text = comp._f34d1_.GetStringParameter("related_grafcet_pages");
		                if (!string.IsNullOrEmpty(text))
		                {
		                    string[] array = text.Split(", ;".ToCharArray());
		                    foreach (string item in array)
		                    {
		                        if (item == this._f2e30_) 
		                            return comp.ID;
		                    }
		                }
		                else if (cir == this)
		                    return comp.ID;
		            }
		        }
		    }
		    return 0;
		}

		/// <summary>
		/// Dissolves each group from _f3315_ that has members and _f3997_ false, then deletes the
		/// group. For a cross-reference group, the first element-bearing component and the target
		/// component get their plain first text line turned into a linked "Reference" or "Target"
		/// attribute, plus a "Label" attribute from _f35c0_ when they have none. Members are
		/// detached from the group and from their graphics parent.
		/// </summary>
		public void UngroupGroups()
		{
		    try
			{
				List<FTComponent> list = _f3315_();
				if (list.Count > 0)
				{
					foreach (FTComponent group in list)
					{
						if (group.group_members != null && group.group_members.Count > 0 && !group._f3997_)
						{
							if (group.is_cross_reference_object)
							{
								FTComponent reference = group.GetFirstComponentHavingElement();
								FTComponent target = group.GetComponentHavingTarget();
								if (reference != null)
								{
									if (!reference.GraphProps.text_box.IsLinkedText)
									{
										// An empty or missing text box gives an empty attribute
										// value.
										string text = (reference.GraphProps.text_box != null && reference.GraphProps.text_box.TextLines != null && reference.GraphProps.text_box.TextLines.Length != 0) ? reference.GraphProps.text_box.TextLines[0] : "";
										reference.SetAttribute("Reference", text, "");
										reference.GraphProps.text_box.LinkNames = new string[]{"Reference"};
										reference.GraphProps.text_box.IsLinkedText = true;
									}
									if (reference.GetAttributeValue("Label") == null)
									{
										reference.SetAttribute("Label", group._f35c0_, "");
									}
								}
								if (target != null)
								{
									if (!target.GraphProps.text_box.IsLinkedText)
									{
										string text = (target.GraphProps.text_box != null && target.GraphProps.text_box.TextLines != null && target.GraphProps.text_box.TextLines.Length != 0) ? target.GraphProps.text_box.TextLines[0] : "";
										target.SetAttribute("Target", text, "");
										target.GraphProps.text_box.LinkNames = new string[]{"Target"};
										target.GraphProps.text_box.IsLinkedText = true;
									}
									if (target.GetAttributeValue("Label") == null)
									{
										target.SetAttribute("Label", group._f35c0_, "");
									}
								}
							}
							foreach (FTComponent member in group.group_members)
							{
								member.GroupParent = null;
								member.GraphProps.parent = null;
								if (group.is_cross_reference_object && member.GraphProps.text_box != null && member.GraphProps.text_box.IsLinkedText)
								{
									string reference_value = member.GetAttributeValue("Reference");
									string target_value = member.GetAttributeValue("Target");
									// Only an empty value is replaced with the translated default
									// text. Null means the member has no such attribute, so
									// nothing is added.
									if (reference_value != null && reference_value.Length == 0)
									{
										member.SetAttribute("Reference", SharedResources.TransProg("~LabelText"), "Text");
									}
									if (target_value != null && target_value.Length == 0)
									{
										member.SetAttribute("Target", SharedResources.TransProg("~LabelTargetText"), "Target Text");
									}
								}
							}
							if (group.DKI != null)
							{
								try
								{
									// Only the first DKI attribute whose label has a text box is
									// handled. That label is detached from the attribute and takes
									// the group's DKI, UserAttributes, _f127b_ and designation. A
									// single link name becomes designation + DotObjectID. Every
									// _f39a1_ component gets _f127b_ false, and the loop stops
									// there whether or not that inner loop throws.
									foreach (FTComponent.ComponentAttribute attribute in (IEnumerable)group.DKI)
									{
										if (attribute != null && attribute._f3970_ != null)
										{
											FTComponent fTComponent = attribute._f3970_;
											if (fTComponent.GraphProps.text_box != null)
											{
												attribute._f3970_ = null;
												fTComponent.DKI = group.DKI;
												fTComponent.UserAttributes = group.UserAttributes;
												fTComponent._f127b_ = group._f127b_;
												fTComponent.designation = group.designation;
												if (fTComponent.GraphProps.text_box.LinkNames.Length == 1)
												{
													fTComponent.GraphProps.text_box.LinkNames[0] = fTComponent.designation + FTConst.DotObjectID;
												}
												fTComponent.attached_object = null;
												try
												{
													foreach (FTComponent fTComponent2 in group._f39a1_)
													{
														fTComponent2._f127b_ = false;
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
								catch
								{
								}
							}
							// Delete runs only after members are detached and the attribute label
							// has been handed over.
							Delete(group);
						}
					}
				}
			}
			catch
			{
			}
		}

        /// <summary>
        /// Passes a new empty set to _f3324_ and returns whatever it returns.
        /// </summary>
        public HashSet<long> CollectIds()
        {
            var hashSet = new HashSet<long>();
            return _f3324_(hashSet);
        }
    }
}
