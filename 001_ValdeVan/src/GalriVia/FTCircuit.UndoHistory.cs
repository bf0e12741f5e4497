/*
 * Keeps the circuit's undo and redo history and the bookkeeping around deleted lines. _f3009_
 * pushes the prepared pending_undo_data into a fixed-size snapshot array written at _f107e_,
 * dropping the oldest slot when full and discarding later redo slots. UndoToLevel and RedoToLevel
 * save the live state into the current slot before swapping in another, loading from history files
 * when a slot holds no components. _f2fff_ disconnects selected lines and parks each in
 * DeletedLines under an endpoint key from GetDeletedLineKey, so RestoreDeletedLine can hand that
 * line object back when a line with the same key is passed in. Static template members hold a line
 * cloned by SetLineTemplate, and two geometry helpers compute arrow and marker polygons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace GalriVia
{
	public partial class FTCircuit
	{
		/// <summary>
		/// Set together with TemplateShownAttribsProps by SetLineTemplate from a line that has a
		/// connector; static, so shared by all circuits.
		/// </summary>
		public static List<FTCircuit.AutoAttributeDisplay> TemplateShownAttribs { get; set; }
		/// <summary>
		/// Keyed as GetTemplateAttributeProps builds its key: the attribute's _f3971_ text followed
		/// by its id, or by its name when id is null.
		/// </summary>
		public static Dictionary<string, FTCircuit.TextStyleProperties> TemplateShownAttribsProps { get; set; }

		/// <summary>
		/// Returns true with both arrays filled when _f2dba_ is All, or when it is Individual and
		/// the component's _e165_._f1285_ flag is set; otherwise, or on any exception, both outputs
		/// are null and it returns false.
		/// </summary>
		public bool _f2feb_(FTComponent comp, double scale, double offset_x, double offset_y, double grid_size, out PointF[] arrow_head_points, out PointF[] draw_arrow_points)
		{
			try
			{
				// Example: grid_size 12 gives 12 / 1.2 - 0.5 = 9.5, widening each side of the head
				// beyond arrow_spread.
				double half_width = grid_size / 1.2 - 0.5;
				if(  comp._e165_._f1285_ && _f2dba_ == _f2db8_.Individual || _f2dba_ == _f2db8_.All)
				{
					bool correspond_to_logic_0 = comp._e165_._f28fd_;
					// A negative _f248_ flips the arrow direction, so the same logic state points
					// the other way.
					if( comp.GraphProps._f248_ < 0)
					{
						correspond_to_logic_0 = !correspond_to_logic_0;
					}
					// The sign only picks direction; the magnitude 8 and the spread 2 are scaled
					// by basic_unit here and by scale when the head is offset.
					double arrow_height = correspond_to_logic_0 ? -8 : 8;
					double arrow_spread = 2.0;
					arrow_height *= basic_unit;
					arrow_spread *= basic_unit;
					System.Drawing.Rectangle rect = comp.GraphProps.GetRectangle(offset_x, offset_y, scale);
					RectangleD bounds = new RectangleD(rect);
					// Shrinks the rectangle vertically by 5 * scale before its rotated corners are
					// taken, so the shaft stops short of the component's edges.
					bounds.Inflate(0 * scale, -5 * scale);
					PointD[] corners = FTObject._f3599_(bounds, comp.GraphProps.rotation);

					// arrow points
					int id1 = 2;
					int id2 = 3;
					// The shaft runs between corners 2 and 3 of the rotated rectangle, or between
					// corners 1 and 0 when _f247_ is negative.
					if( comp.GraphProps._f247_ < 0)
					{
						id1 = 1;
						id2 = 0;
					}
					draw_arrow_points = new PointF[2];
					draw_arrow_points[0] = corners[id1]._f332a_();
					draw_arrow_points[1] = corners[id2]._f332a_();

					// Grows the rectangle by 2 * scale and recomputes the corners, so the tip sits
					// slightly beyond the shaft end.
					bounds.Inflate(0, 2 * scale);
					corners = FTObject._f3599_(bounds, comp.GraphProps.rotation);
					// The tip is at corner id1 for logic 0 and at id2 otherwise.
					PointD tip =  new PointD(correspond_to_logic_0 ? corners[id1] : corners[id2]);
					PointD[] head = new PointD[3];
					head[0] = head[1] = head[2] = tip;
					// head[0] and head[2] are the base corners, offset left and right of the tip
					// by (spread + half_width) * scale and along the axis by 0.8 of the scaled
					// height, each vector rotated with the component; head[1] stays at the tip.
					head[0].Offset(FTObject._f3597_(comp.GraphProps.rotation, new PointD(-(arrow_spread + half_width) * scale, arrow_height * scale * 0.8)));
					head[2].Offset(FTObject._f3597_(comp.GraphProps.rotation, new PointD((arrow_spread + half_width) * scale, arrow_height * scale * 0.8)));
					arrow_head_points = new PointF[4];
					arrow_head_points[0] = head[0]._f332a_();
					arrow_head_points[1] = head[1]._f332a_();
					arrow_head_points[2] = head[2]._f332a_();
					// Repeating the first point closes the triangle for polygon drawing.
					arrow_head_points[3] = arrow_head_points[0];
					return true;
				}
			}
			catch
			{
			}
			arrow_head_points = null;
			draw_arrow_points = null;
			return false;
		}

		/// <summary>
		/// Returns the four corners of a rotated rectangle for the given bit slot and value; on an
		/// exception the array keeps the points already filled, with unset ones at PointF's default
		/// of (0, 0).
		/// </summary>
		public PointF[] _f2fef_(FTComponent comp, int bit, double value, double amplitude, double scale, double offset_x, double offset_y)
		{
			PointF[] points = new PointF[4];
			try
			{
				double left = 6 * comp.GraphProps._f247_;
				// The width spans from -left to right around the center: with amplitude 1 and
				// _f247_ 1, left is 6 and right is 12 - 6 = 6, giving a centred rectangle 12 units
				// wide; amplitude 2 stretches right to 18.
				double right = 12 * amplitude * comp.GraphProps._f247_ - left;
				double half_height = 6 * comp.GraphProps._f248_;
				half_height *= basic_unit * scale;
				left *= basic_unit * scale;
				right *= basic_unit * scale;
				System.Drawing.Rectangle rect = comp.GraphProps.GetRectangle(offset_x, offset_y, scale);
				// Width and Height are ints, so the halves are integer divisions and the center
				// can be half a pixel off for odd sizes.
				PointD center = new PointD(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));
				PointD[] corners = new PointD[4];
				corners[0] = corners[1] = corners[2] = corners[3] = center;
				{
					// Slots are 18 units apart, centred at 18 * bit - 63: bit 0 gives -63, bit 3
					// gives -9, bit 4 gives 9 and bit 7 gives 63, so eight bits sit symmetric
					// about the center.
					double bit_offset = (double)(18 * bit - 72 + 9) * scale * comp.GraphProps._f247_ * basic_unit;
					{
						// Shifts the rectangle along the other axis by 15 units per unit of value,
						// signed by _f248_.
						double value_offset = 15.0 * value * scale * comp.GraphProps._f248_ * basic_unit;
						// Before rotation the corners run (-left, +h), (-left, -h), (right, -h),
						// (right, +h), giving a closed outline when drawn in order.
						corners[0].Offset(FTObject._f3597_(comp.GraphProps.rotation, new PointD(-left + bit_offset, half_height + value_offset)));
						corners[1].Offset(FTObject._f3597_(comp.GraphProps.rotation, new PointD(-left + bit_offset, -half_height + value_offset)));
						corners[2].Offset(FTObject._f3597_(comp.GraphProps.rotation, new PointD(right + bit_offset, -half_height + value_offset)));
						corners[3].Offset(FTObject._f3597_(comp.GraphProps.rotation, new PointD(right + bit_offset, half_height + value_offset)));
						points[0] = corners[0]._f332a_();
						points[1] = corners[1]._f332a_();
						points[2] = corners[2]._f332a_();
						points[3] = corners[3]._f332a_();
					}
				}
			}
			catch
			{
			}
			return points;
		}

		/// <summary>
		/// With a connector, records its domain, a clone, the given flags and its shown attributes
		/// as the static template; without one, clears the template line and domain but leaves the
		/// flags and attribute lists as they were.
		/// </summary>
		public static void SetLineTemplate(FTLine line, FTCircuit._f2ff1_ props)
		{
			if( line.connector != null)
			{
				TemplateLineDomain = line.connector.ConnectionType;
				TemplateLine = line.Clone( true, true, false);
				HasTemplateLine = true;
				_f88a_ = props;
				TemplateShownAttribs = line.GetShownAttributes();
				TemplateShownAttribsProps = line.GetShownAttribsProps();
			}
			else
			{
				TemplateLineDomain = FTObject.SymbolType.NA;
				HasTemplateLine = false;
				TemplateLine = null;
			}
		} 

		/// <summary>
		/// Returns null when no template props are stored, the key is absent, or building the key
		/// throws.
		/// </summary>
		public static FTCircuit.TextStyleProperties GetTemplateAttributeProps(FTComponent.ComponentAttribute attrib)
		{
			try
			{
				string ID = attrib._f3971_.ToString() + ( attrib.id != null ? attrib.id : attrib.name );
				if( TemplateShownAttribsProps != null && TemplateShownAttribsProps.ContainsKey(ID))
				{
					return TemplateShownAttribsProps[ID];
				}
			}
			catch
			{
			}
			return null;
		}

		public static bool HasTemplateFlag(FTCircuit._f2ff1_ flag)
		{
			// True only when every bit of flag is set in _f88a_; a flag of zero is always true.
			return (_f88a_ & flag ) == flag;
		}

		public void ClearDeletedLines()
		{
			DeletedLines.Clear();
		}

		/// <summary>
		/// A line matches when its current endpoints produce a key stored by _f2fff_; a line
		/// without a connected connector gives a null key and returns false.
		/// </summary>
		public bool IsDeletedLine(FTLine line)
		{
			try
			{
				string ID = GetDeletedLineKey(line);
				if( ID != null && DeletedLines.ContainsKey(ID))
				{
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Hands back the stored line in place of the given one, moving the given line's ID,
		/// points, connector and _f34ef_ onto it and pointing the connector back at it; returns the
		/// given line unchanged when nothing is stored or anything throws.
		/// </summary>
		public FTLine RestoreDeletedLine(FTLine line)
		{
			try
			{
				string ID = GetDeletedLineKey(line);
				if( ID != null && DeletedLines.ContainsKey(ID))
				{
					FTLine restored = DeletedLines[ID];
					// When parked by _f2fff_ the stored line had its connector nulled and its
					// points cleared, so all positional data comes from the given line.
					restored.ID = line.ID;
					restored.GraphProps.point = line.GraphProps.point;
					restored.connector = line.connector;
					restored._f34ef_ = line._f34ef_;
					if( restored._f34ef_ != null)
					{
						// Re-aims the moved _f34ef_ at the restored line and detaches it from the
						// given one, so only one line holds it.
						restored._f34ef_.attached_object = restored;
					}
					line._f34ef_ = null;
					line.connector.line = restored;
					// The entry stays in DeletedLines, so the same key can be restored again
					// later.
					return restored;
				}
			}
			catch
			{
			}
			return line;
		}

		/// <summary>
		/// With check_only, returns true at the first selected, unconnected connector that has
		/// _f3a9d_ set or an attached fitting, changing nothing; otherwise removes those flow
		/// markers and fittings and returns whether anything changed.
		/// </summary>
		public bool RemoveSelectedEndFittings(bool check_only)
		{
			bool result = false;
			try
			{
				HashSet<FTComponent> to_delete = new HashSet<FTComponent>();
				List<FTConnector> connectors = new List<FTConnector>();
				Dictionary<int, List<FTConnector>> connector_map = new Dictionary<int, List<FTConnector>>();
				Dictionary<FTConnector, PointD> connector_positions = new Dictionary<FTConnector, PointD>();
				// Builds the connector lookups once so _f3ab0_ can find the component attached at
				// each connector without rescanning.
				_f2ef2_( Components, ref connector_map, ref connector_positions);
				foreach( FTComponent comp in Components)
				{
					foreach( FTConnector connector in comp.GetAllConnectors(connectors ))
					{
						if( connector == null || connector.GraphProps.state != FTConnector.ConnectorGraphics.State.Selected || connector.connection != null)
						{
							continue;
						}
						if( connector._f3a9d_ == true)
						{
							if( check_only == true)
							{
								return true;
							}
							else
							{
								connector.RemoveFlowMarker();
								result = true;
							}
						}
						FTComponent attached = connector._f3ab0_(Components, connector_map, connector_positions);
						if( attached == null)
						{
							continue;
						}
						if( check_only == true)
						{
							return true;
						}
						// Drops the fitting from the owner's group; a group left with fewer than
						// two members is deleted too and the owner is ungrouped.
						if( connector.component.GroupParent != null && connector.component.GroupParent.group_members.Contains( attached ))
						{
							connector.component.GroupParent.group_members.Remove( attached );
							if( connector.component.GroupParent.group_members.Count < 2)
							{
								to_delete.Add( connector.component.GroupParent );
								connector.component.GroupParent = null;
								connector.component.GraphProps.parent = null;
							}
						}
						// Deletions are gathered in a set, so a fitting or group reached from two
						// connectors is deleted once, after the loops stop iterating Components.
						to_delete.Add( attached );
						connector._f3a9c_ = FTConnector.FittingType.None;
						result = true;
					}
				}
				// Reaching here in check mode means nothing removable was found.
				if( check_only == true)
				{
					return false;
				}
				foreach( FTComponent item in to_delete)
				{
					Delete( item );
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Disconnects every selected connection and every connection whose line is selected,
		/// parking each removed line in DeletedLines; check_only returns true at the first
		/// candidate without changing anything.
		/// </summary>
		public bool _f2fff_(bool check_only)
		{
			bool result = false;
			try
			{
				List<FTComponent> to_remove = new List<FTComponent>(2);
				List<FTConnector> connectors = new List<FTConnector>();
				foreach( FTComponent comp in Components)
				{
					foreach( FTConnector connector in comp.GetAllConnectors(connectors ))
					{
						FTConnector conn = connector;
						if( conn != null)
						{
							// A selected LineEnd redirects to its connected connector, the first
							// in layer 0 if it has a connection and the second otherwise, which is
							// then marked selected so the test below picks it up.
							if( conn.component.ClassType == FTObject.ObjectType.LineEnd && conn.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected)
							{
								if( check_only == true)
								{
									return true;
								}
								FTConnector first = conn.component.GraphProps.Layers[0].LayerConnectors[0];
								FTConnector second = conn.component.GraphProps.Layers[0].LayerConnectors[1];
								conn = (first.connection != null ? first : second);
								conn.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
							}
							if( (conn.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected && conn.connection != null) || 
								(conn.line != null && conn.line.GraphProps.state == FTLine.LineGraphics.State.Selected ))
							{
								if( check_only == true)
								{
									return true;
								}
								FTConnector o = conn;
								// When this side holds no line, the line is held by the connector
								// at the other end.
								if( o.connection != null && o.line == null)
								{
									o = o.connection;
								}
								if( o.line != null)
								{
									try
									{
										// The key is computed before the connector is nulled
										// below, since GetDeletedLineKey needs the connector and
										// its connection.
										string sig = GetDeletedLineKey(o.line);
										if( sig != null)
										{
											// The stored line is detached from its connector and
											// its points cleared; they are restored from the
											// replacement line in RestoreDeletedLine.
											o.line.connector = null;
											if( o.line.GraphProps.point != null)
											{
												o.line.GraphProps.point.Clear();
											}
											// Bounds the cache: with more than 32 entries it is
											// emptied before adding, so it holds at most 33 lines.
											if( DeletedLines.Count > 32)
											{
												DeletedLines.Clear();
											}
											DeletedLines[sig] = o.line;
										}
									}
									catch{}
									FTComponent comp1 = o.component;
									FTComponent comp2 = null;
									if( o.connection != null)
									{
										comp2 = o.connection.component;
										try
										{
											// Hides a GC_T_A connector on a component whose
											// _f35d2_ flag is set once it loses its connection.
											if(comp1._f35d2_ && o.MoGateMapping == "GC_T_A")
											{
												o.GraphProps.visible = false;
											}
											if(comp2._f35d2_ && o.connection.MoGateMapping == "GC_T_A")
											{
												o.connection.GraphProps.visible = false;
											}
										}
										catch{}// component may not have the GC_T_A connector
										o.connection.connection = null;
									}
									try
									{
										// Records the line's ID and each of its attribute IDs in
										// Components.RemovedIDs.
										Components.RemovedIDs.Add(o.line.ID);
										foreach(FTComponent.ComponentAttribute att in o.line.AllAttributes)
										{
											Components.RemovedIDs.Add(att.ID);
										}
									}
									catch{}
									// Clearing this side after the far side's connection reference
									// breaks the link in both directions.
									o.connection = null;
									o.line = null;
									result = true;
									// A component of type _e164_ left with no connections, not
									// flagged is_move_packed and not grouped is removed once the loop
									// ends, so the collection being iterated is not changed.
									if( comp1 != null && comp1.ClassType == FTObject.ObjectType._e164_ && comp1.GetConnectedConnectors().Count < 1 && !comp1.is_move_packed && comp1.GroupParent == null )
									{
										to_remove.Add(comp1);
									}
									if( comp2 != null && comp2.ClassType == FTObject.ObjectType._e164_ && comp2.GetConnectedConnectors().Count < 1 && !comp2.is_move_packed && comp2.GroupParent == null )
									{
										to_remove.Add(comp2);
									}
								}
							}
						}
					}
				}
				// In check mode, reaching here means no selected connection or line was found.
				if( check_only == true)
				{
					return false;
				}
				foreach( FTComponent comp in to_remove )
				{
					Components.Remove( comp );
				}
			}
			catch
			{
			}
			return result;
		}
		
		/// <summary>
		/// Builds an order-independent key from the two ends, so the same pair gives the same key
		/// whichever side owns the line: ends 17 and 5 both yield "5_17". An end on a component of
		/// type _e164_ uses that component's ID instead of the connector's ID; null when there is
		/// no connected connector.
		/// </summary>
		public static string GetDeletedLineKey(FTLine line)
		{
			try
			{
				if( line != null && line.connector != null  && line.connector.connection != null)
				{
					long from = line.connector.component.ClassType == FTObject.ObjectType._e164_ ? line.connector.component.ID : line.connector.ID;
					long to = line.connector.connection.component.ClassType == FTObject.ObjectType._e164_ ? line.connector.connection.component.ID : line.connector.connection.ID;
					string key;
					if( from < to)
					{
						key = from.ToString() + "_" + to.ToString();
					}
					else
					{
						key = to.ToString() + "_" + from.ToString();
					}
					return key;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Stores prj on the snapshot just below _f107e_ when that slot has components, returning
		/// whether it did.
		/// </summary>
		public bool AttachProjectToLastUndo( FTProject prj, bool set_modified )
		{
			int level = _f107e_ - 1;
			if( undo_snapshots[ level ].Components != null)
			{
				undo_snapshots[ level ].project = prj;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns -1 when there is no history or the level lies outside the array.
		/// </summary>
		public long GetUndoTimestamp( int level )
		{
			try
			{
				if( undo_snapshots != null && undo_snapshots.Length > 0 && level >= 0 && level < undo_snapshots.Length)
				{
					return undo_snapshots[ level ].timestamp;
				}
			}
			catch{}
			return -1L;
		}

		/// <summary>
		/// Timestamp of the slot just below _f107e_, or -1 when _f107e_ is 0 or out of range.
		/// </summary>
		public long _f3005_
		{
			get 
			{
				try
				{
					if( undo_snapshots != null && undo_snapshots.Length > 0 && _f107e_ > 0 && _f107e_ < undo_snapshots.Length )
					{
						return undo_snapshots[ _f107e_ - 1 ].timestamp;
					}
				}
				catch{}
				return -1L;
			}
		}

		/// <summary>
		/// Reads file_timestamp from slot _f107e_ itself, unlike the property above, which reads
		/// the slot below it.
		/// </summary>
		public long _f3006_
		{
			get 
			{
				try
				{
					if( undo_snapshots != null && undo_snapshots.Length > 0 && _f107e_ >= 0 && _f107e_ < undo_snapshots.Length )
					{
						return undo_snapshots[ _f107e_].file_timestamp;
					}
				}
				catch{}
				return -1L;
			}
		}

		/// <summary>
		/// Walks down from _f2f1c_ - 1 while timestamps are at least the given one and returns the
		/// lowest such index, relying on timestamps rising with index: with [10, 20, 30], _f2f1c_ 3
		/// and 15, it stops at 10 and returns 1; -1 if none qualify.
		/// </summary>
		public int FindFirstUndoLevelSince( long timestamp )
		{
			try
			{
				if( undo_snapshots != null && undo_snapshots.Length > 0 && _f2f1c_ > 0)
				{
					int result = -1;
					for( int i = _f2f1c_ - 1; i >= 0; i--)
					{
						if( undo_snapshots[ i ].timestamp >= timestamp)
						{
							result = i;
						}
						else
						{
							return result;
						}
					}
					return result;
				}
			}
			catch{}
			return -1;
		}

		/// <summary>
		/// Counts the leading entries below _f2f1d_ that are older than the timestamp: with [10,
		/// 20, 30] and 25 it returns 2, and with 5 it returns 0; -1 only when there is no history.
		/// </summary>
		public int CountUndoEntriesBefore( long timestamp )
		{
			try
			{
				if( undo_snapshots != null && undo_snapshots.Length > 0)
				{
					int result = -1;
					for( int i = 0; i < _f2f1d_; i++)
					{
						if( undo_snapshots[ i ].timestamp < timestamp)
						{
							result = i;
						}
						else
						{
							return result + 1;
						}
					}
					return result + 1;
				}
			}
			catch{}
			return -1;
		}

		/// <summary>
		/// Pushes pending_undo_data as a new snapshot at _f107e_ and returns the new level, or -1
		/// when not in File mode, the index is out of range or nothing is pending; on an exception
		/// it returns _f2f1b_.
		/// </summary>
		public int _f3009_( string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false)
		{
			if( _f2dcc_ != _f2dcb_.File)
			{
				return -1;
			}
			try
			{
				if( undo_snapshots == null)
				{
					undo_snapshots = new FTCircuit.CircuitSnapshot[ _f2eca_];
				}
				if( _f107e_ < 0 || _f107e_ >= undo_snapshots.Length || pending_undo_data == null)
				{
					return -1;
				}
				// When the write slot is the last one, the oldest snapshot is dropped: its temp
				// files are deleted, entries shift down by one and the write slot moves back. With
				// five slots and _f107e_ 4, the snapshot goes to slot 3 and the level returns to
				// 4.
				if( _f107e_ == undo_snapshots.Length - 1)
				{
					if( undo_snapshots[ 0 ].circuit_temp_file != null && File.Exists( undo_snapshots[ 0 ].circuit_temp_file ))
					{
						File.Delete( undo_snapshots[ 0 ].circuit_temp_file );
					}
					if( undo_snapshots[ 0 ].project_temp_file != null && File.Exists( undo_snapshots[ 0 ].project_temp_file ))
					{
						File.Delete( undo_snapshots[ 0 ].project_temp_file );
					}
					for( int i = 1; i < undo_snapshots.Length; i++)
					{
						undo_snapshots[ i - 1 ] = undo_snapshots[ i ];
					}
					_f107e_--;
				}
				undo_snapshots[ _f107e_ ].timestamp = SharedResources.NewSerial;
				undo_snapshots[ _f107e_ ].file_timestamp = orig_timestamp;
				undo_snapshots[ _f107e_ ].Components = pending_undo_data.components;
				undo_snapshots[ _f107e_ ].basic_unit = pending_undo_data.basic_unit;
				undo_snapshots[ _f107e_ ]._f2ee8_ = pending_undo_data._f2ee8_;
				undo_snapshots[ _f107e_ ]._f2f18_ = pending_undo_data._f2f18_;
				undo_snapshots[ _f107e_ ]._f2e4b_ = pending_undo_data._f2e4b_;
				undo_snapshots[ _f107e_ ]._f2f15_ = operation;
				// Stores _f2f49_ as it stood before set_modified is applied below.
				undo_snapshots[ _f107e_ ]._f20d4_ = _f2f49_;
				undo_snapshots[ _f107e_ ]._f1cf1_ = sec_selection_state;
				undo_snapshots[ _f107e_ ]._f1cf2_ = undo_flag;
				undo_snapshots[ _f107e_ ]._f2f16_ = redo_flag;
				// Pending data is consumed, so each prepared state can be pushed once.
				pending_undo_data = null;
				if( set_modified)
				{
					_f2f49_ = true;
				}
				// Deletes temp files from the written slot onward and resets every later slot,
				// discarding any redo entries that followed the current level.
				for( int i = _f107e_; i < _f2eca_; i++)
				{
					if( undo_snapshots[ i ].circuit_temp_file != null && File.Exists( undo_snapshots[ i ].circuit_temp_file ))
					{
						File.Delete( undo_snapshots[ i ].circuit_temp_file );
					}
					if( undo_snapshots[ i ].project_temp_file != null && File.Exists( undo_snapshots[ i ].project_temp_file ))
					{
						File.Delete( undo_snapshots[ i ].project_temp_file );
					}
					if( i > _f107e_)
					{
						undo_snapshots[ i ].Components = null;
						undo_snapshots[ i ]._f2f15_ = null;
						undo_snapshots[ i ].circuit_temp_file = null;
						undo_snapshots[ i ].project_temp_file = null;
						undo_snapshots[ i ]._f20d4_ = false;
						undo_snapshots[ i ]._f2ee8_ = null;
						undo_snapshots[ i ]._f2f18_ = false;
						undo_snapshots[ i ]._f2e4b_ = true;
					}
				}
				_f107e_++;
				// _f2f1b_ matches the new level, so RedoToLevel has nothing to redo until an undo.
				_f2f1b_ = _f107e_;
				return _f107e_;
			}
			catch
			{
			}
			return _f2f1b_;
		}

		public string GetUndoOperation( int i )
		{
			try
			{
				// Only slots below _f2f1b_ report an operation; others return null.
				if( undo_snapshots == null || i < 0 || i >= undo_snapshots.Length || i >= _f2f1b_)
				{
					return null;
				}
				return undo_snapshots[ i ]._f2f15_;
			}
			catch
			{
			}
			return null;
		}

		public string GetUndoOperationText( int i )
		{
			try
			{
				string op = GetUndoOperation( i);
				if( op != null)
				{
					// Trailing periods are trimmed from the translated text, so a translated
					// "Delete..." becomes "Delete".
					return SharedResources.TransProg( op).TrimEnd( new char[]{'.'} );
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Adds up to count entries walking down from _f2f1c_ - 1, keyed by timestamp so an equal
		/// timestamp overwrites; a count of zero or less adds nothing.
		/// </summary>
		public void CollectUndoOperations( Dictionary<long, FTCircuit.UndoOperation> operations, int count )
		{
			try
			{
				int num = _f2f1c_ - 1;
				while( num >= 0 && count-- > 0)
				{
					operations[ undo_snapshots[ num ].timestamp ] = new FTCircuit.UndoOperation( num, undo_snapshots[ num ].file_timestamp, this);
					num--;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Timestamp of slot 0, the oldest kept snapshot; -1 when there is no history.
		/// </summary>
		public long FirstUndoTimestamp
		{
			get
			{
				try
				{
					if( undo_snapshots != null &&  undo_snapshots.Length > 0)
					{
						return undo_snapshots[ 0 ].timestamp;
					}
				}
				catch
				{
				}
				return -1L;
			}
		}

		/// <summary>
		/// Walks up from _f2f1c_ while below _f2f1d_; count is decremented for every slot examined,
		/// including slots skipped for being older than min_timestamp.
		/// </summary>
		public void CollectRedoOperations( Dictionary<long, FTCircuit.UndoOperation> operations, long min_timestamp, int count )
		{
			try
			{
				int num = _f2f1c_;
				while( num < _f2f1d_ && count-- > 0)
				{
					if( undo_snapshots[ num ].timestamp >= min_timestamp)
					{
						operations[ undo_snapshots[ num ].timestamp ] = new FTCircuit.UndoOperation( num, undo_snapshots[ num ].file_timestamp, this);
					}
					num++;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets _f2f1b_ to the current level, limiting GetUndoOperation to slots below it and
		/// making RedoToLevel return -1 until _f2f1b_ rises again.
		/// </summary>
		public void _f300f_()
		{
			_f2f1b_ = _f107e_;
		}

		/// <summary>
		/// Scans from slot 0 while timestamps strictly rise and returns the last value before the
		/// first drop or repeat: [10, 20, 30, 0, 0] gives 30, and all-zero slots give 0.
		/// </summary>
		public long MaxUndoTimestamp
		{
			get
			{
				try
				{
					if( undo_snapshots != null && undo_snapshots.Length > 0)
					{
						long timestamp = 0L;
						for( int i = 0; i < undo_snapshots.Length; i++)
						{
							if( undo_snapshots[ i ].timestamp > timestamp)
							{
								timestamp = undo_snapshots[ i ].timestamp;
							}
							else
							{
								return timestamp;
							}
						}
						return timestamp;
					}
				}
				catch
				{
				}
				return -1L;
			}
		}

		/// <summary>
		/// Same result as _f3005_: the timestamp of the slot below _f107e_, or -1.
		/// </summary>
		public long _f3011_
		{
			get
			{
				try
				{
					if( undo_snapshots != null && undo_snapshots.Length > 0 && _f107e_ > 0 && _f107e_ < undo_snapshots.Length)
					{
						return undo_snapshots[ _f107e_ - 1 ].timestamp;
					}
				}
				catch
				{
				}
				return -1L;
			}
		}

		/// <summary>
		/// Saves the live state into slot _f107e_ so it can be returned to, then switches to
		/// new_level and returns it; returns -1 without history or when _f107e_ is below 1, and on
		/// an exception restores the previous components.
		/// </summary>
		public int UndoToLevel( int new_level, string history_path, ref FTProject project, out bool sec_selection_state, out bool undo_flag)
		{
			sec_selection_state = false;
			undo_flag = false;
			if( undo_snapshots == null || _f107e_ < 1)
			{
				return -1;
			}

			// Locks this circuit so the swap of Components and level does not interleave with
			// other code locking the same object.
			lock ( this)
			{
				FTCircuit.ComponentList<FTComponent> previous_components = Components;
				try
				{
					undo_snapshots[ _f107e_ ].Components = Components;
					undo_snapshots[ _f107e_ ].basic_unit = basic_unit;
					undo_snapshots[ _f107e_ ]._f20d4_ = _f2f49_;
					undo_snapshots[ _f107e_ ].project = project;
					undo_snapshots[ _f107e_ ]._f2ee8_ = _f2ee8_;
					undo_snapshots[ _f107e_ ]._f2f18_ = _f2db2_;
					undo_snapshots[ _f107e_ ]._f2e4b_ = DrawingLayers._f2e4b_;
					// The assignment inside the index moves _f107e_ to new_level before the slot
					// is read.
					Components = undo_snapshots[ _f107e_ = new_level ].Components;
					_f2ee8_ = undo_snapshots[ _f107e_ ]._f2ee8_;
					_f2db2_ = undo_snapshots[ _f107e_ ]._f2f18_;
					_f2db3_ = undo_snapshots[ _f107e_ ]._f2e4b_;
					sec_selection_state = undo_snapshots[ _f107e_ ]._f1cf1_;
					undo_flag = undo_snapshots[ _f107e_ ]._f1cf2_;
					project = undo_snapshots[ _f107e_ ].project;
					// Slots whose project or components are not held in memory are loaded back
					// from the history temp files.
					if( project == null && undo_snapshots[ _f107e_ ].project_temp_file != null)
					{
						project = _f2f24_( _f107e_, history_path);// load circuit from history
					}
					if( Components == null)
					{
						Components = _f2f23_( _f107e_);// load components from history
					}
					// If loading fails as well, the previous components stay live so the circuit
					// keeps a list.
					if( Components == null)
					{
						Components = previous_components;
					}
					SharedResources.StampConnectId( Components );
					basic_unit = undo_snapshots[ new_level ].basic_unit;
					// The circuit counts as modified unless the new level equals _f2f1a_.
					_f2f49_ = !(_f107e_ == _f2f1a_);
					_f2ee1_ = true;
					// Components is reassigned from _f1ba0_, which receives the restored list and
					// this circuit.
					Components = _f1ba0_( Components, this );
					SetChangedFlag();
					return _f107e_;
				}
				catch
				{
					Components = previous_components;
				}
			}
			return _f107e_;
		}
	
		/// <summary>
		/// Passes no history path and discards the project and flags.
		/// </summary>
		public int UndoToLevel( int new_level)
		{
			bool sec_selection_state;
			bool undo_flag;
			FTProject project = null;
			return UndoToLevel( new_level, null, ref project, out sec_selection_state, out undo_flag);
		}

		/// <summary>
		/// Makes the pending data live without pushing a snapshot and clears it; returns null when
		/// nothing is pending.
		/// </summary>
		public FTCircuit.ComponentList<FTComponent> _f3012_()
		{
			if( pending_undo_data != null)
			{
				Components = pending_undo_data.components;
				basic_unit = pending_undo_data.basic_unit;
				pending_undo_data = null;
				return Components;
			}
			return null;
		}
	
		/// <summary>
		/// Discards prepared data, so a following _f3009_ returns -1.
		/// </summary>
		public void _f3013_()
		{
			pending_undo_data = null;
		}

		/// <summary>
		/// Mirrors UndoToLevel but requires _f107e_ below _f2f1b_ and a different new_level,
		/// returning -1 otherwise.
		/// </summary>
		public int RedoToLevel( int new_level, string history_path, ref FTProject project, out bool sec_selection_state, out bool redo_flag )
		{
			sec_selection_state = false;
			redo_flag = false;
			if( undo_snapshots == null || _f107e_ >= _f2f1b_ || new_level == _f107e_)
			{
				return -1;
			}
			
			lock ( this)
			{
				FTCircuit.ComponentList<FTComponent> previous_components = Components;
				try
				{
					undo_snapshots[ _f107e_ ].Components = Components;
					undo_snapshots[ _f107e_ ].basic_unit = basic_unit;
					undo_snapshots[ _f107e_ ]._f20d4_ = _f2f49_;
					undo_snapshots[ _f107e_ ].project = project;
					undo_snapshots[ _f107e_ ]._f2ee8_ = _f2ee8_;
					undo_snapshots[ _f107e_ ]._f2f18_ = _f2db2_;
					undo_snapshots[ _f107e_ ]._f2e4b_ = DrawingLayers._f2e4b_;
					// redo_flag is read from the slot being left, whereas UndoToLevel reads
					// undo_flag from the slot being entered.
					redo_flag = undo_snapshots[ _f107e_ ]._f2f16_;
					Components = undo_snapshots[ _f107e_ = new_level ].Components;
					_f2ee8_ = undo_snapshots[ _f107e_ ]._f2ee8_;
					_f2db2_ = undo_snapshots[ _f107e_ ]._f2f18_;
					_f2db3_ = undo_snapshots[ _f107e_ ]._f2e4b_;
					sec_selection_state = undo_snapshots[ _f107e_ ]._f1cf1_;
					project = undo_snapshots[ _f107e_ ].project;
					if( project == null && undo_snapshots[ _f107e_ ].project_temp_file != null)
					{
						project = _f2f24_( _f107e_, history_path);// load circuit from history
					}
					if( Components == null)
					{
						Components = _f2f23_( _f107e_);// load components from history
					}
					if( Components == null)
					{
						Components = previous_components;
					}
					SharedResources.StampConnectId( Components );
					basic_unit = undo_snapshots[ new_level ].basic_unit;
					_f2f49_ = !(_f107e_ == _f2f1a_);
					_f2ee1_ = true;
					Components = _f1ba0_( Components, this );
					SetChangedFlag();
					return _f107e_;
				}
				catch
				{
					Components = previous_components;
				}
			}
			return _f107e_;
		}

		/// <summary>
		/// Passes no history path and discards the project and flags.
		/// </summary>
		public int RedoToLevel( int new_level )
		{
			bool sec_selection_state, redo_flag;
			FTProject project = null;
			return RedoToLevel( new_level, null, ref project, out sec_selection_state, out redo_flag );
		}
	}
}
