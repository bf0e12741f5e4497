/*
 * Manages one drawing layer: an array of LayerPrimitive shapes and an array of FTConnector
 * objects, placed by the reference_x/reference_y position, the _fde8_/_fde9_ offsets, the
 * _f247_/_f248_ scales and a rotation. Many methods that change either array, or that scale,
 * rotate or move their contents, clear extent_valid so that GetRealExtent rebuilds its cached
 * bounds on the next call. Draw renders every shape with temporary color, thickness and style
 * overrides and restores them afterwards. It also fills or replays the layer's DrawingCache
 * (_fea4_), which is published through SharedResources.global_drawing_cache while the shapes draw.
 * Hit tests map a point, segment or rectangle to shapes or connectors, and Clone copies the layer,
 * relinking text shapes to the new IDs of the cloned connectors.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

namespace GalriVia
{
	/// <summary>
	/// FTComponent class
	/// </summary>
	public partial class FTComponent : FTObject, IEnumerable
	{
		public partial class ComponentGraphics
		{
			public partial class LayerInfo
			{
				/// <summary>
				/// Returns the layer's own array, not a copy, so callers that write into it change
				/// the layer directly.
				/// </summary>
				public LayerPrimitive[] _f37e1_ { get { return primitives; } }

				/// <summary>
				/// Swaps the first element that Equals prim with its next neighbour (dir &gt; 0) or
				/// previous neighbour (dir &lt; 0); dir 0 does nothing. For example [A,B,C] with B
				/// and dir 1 becomes [A,C,B]. The result is true in every case, whether or not
				/// anything moved.
				/// </summary>
				public bool ShiftPrimitiveOrder(LayerPrimitive prim, int dir)
				{
					if (dir > 0)
					{
						// The bound stops one short so primitives[i + 1] stays in range; a prim
						// that is already last is never matched and stays where it is.
						for (int i = 0; i < get_prim_count - 1; i++)
						{
							if (prim.Equals(primitives[i]))
							{
								primitives[i] = primitives[i + 1];
								primitives[i + 1] = prim;
								break;
							}
						}
					}
					else if (dir < 0)
					{
						// Starting at 1 keeps primitives[i - 1] in range; a prim that is already
						// first stays where it is.
						for (int i = 1; i < get_prim_count; i++)
						{
							if (prim.Equals(primitives[i]))
							{
								primitives[i] = primitives[i - 1];
								primitives[i - 1] = prim;
								break;
							}
						}
					}
					return true;
				}

				/// <summary>
				/// Drops all shapes and marks the cached bounds stale.
				/// </summary>
				public void _f37e3_()
				{
					primitives = null;
					extent_valid = false;
				}

				/// <summary>
				/// MemberwiseClone makes a shallow copy, so without copy_primitives the clone
				/// shares the primitives array, Hatching and _fea4_ with this layer. Connectors are
				/// cloned whenever there are any, whatever copy_primitives says.
				/// </summary>
				public LayerInfo Clone(bool copy_primitives, bool new_ids)
				{
					LayerInfo cs = (LayerInfo)this.MemberwiseClone();
					// Maps a connector ID taken from a Text shape's _f400_ to that shape's index.
					// It is only built when copy_primitives and new_ids are both set.
					Dictionary<long, int> con_dic = null;

					if (copy_primitives)
					{
						// The clone gets its own DrawingCache when image caching is on, so it
						// never replays this layer's cached image.
						cs._fea4_ = SharedResources.use_image_cache ? new DrawingCache() : null;
						if (primitives != null)
						{
							if (new_ids)
							{
								con_dic = new Dictionary<long, int>(primitives.Length);
							}
							cs.primitives = new LayerPrimitive[primitives.Length];
							for (int i = 0; i < primitives.Length; i++)
							{
								cs.primitives[i] = primitives[i].Clone();
								// Only the first Text shape with a given positive _f400_ is
								// recorded; later Text shapes with the same value keep the old ID
								// after cloning.
								if (con_dic != null && cs.primitives[i]._f400_ > 0 && !con_dic.ContainsKey(cs.primitives[i]._f400_) && cs.primitives[i]._f36d0_ == LayerPrimitive.PrimitiveType.Text)
								{
									con_dic.Add(cs.primitives[i]._f400_, i);
								}
							}
						}
						if (this.Hatching != null)
						{
							cs.Hatching = this.Hatching.Clone();
						}
					}

					if (LayerConnectors != null && LayerConnectors.Length > 0)
					{
						FTConnector[] cons = new FTConnector[LayerConnectors.Length];

						cs.LayerConnectors = cons;

						int index = 0;
						foreach (FTConnector con in LayerConnectors)
						{
							FTConnector p = con.Clone(new_ids);
							cons[index++] = p;
							p.layer = cs;
							// Looks up the source connector's ID and writes the clone's ID. For
							// example, a Text shape at index 3 with _f400_ 42, whose connector 42
							// is cloned as 77, ends with _f400_ 77. With new_ids false, con_dic is
							// null and the IDs stay as they are.
							if (con_dic != null && con_dic.ContainsKey(con.ID))
							{
								int con_index = con_dic[con.ID];
								cs.primitives[con_index]._f400_ = p.ID;
							}
						}
					}

					return cs;
				}

				/// <summary>
				/// Copies the first add_count entries of prims into the existing array and
				/// reallocates only when that array is missing or shorter. With an existing length
				/// of 5 and add_count 3, slots 3 and 4 keep their old shapes. prims must hold at
				/// least add_count entries.
				/// </summary>
				public bool _f37e4_(LayerPrimitive[] prims, int add_count)
				{
					if (primitives == null || primitives.Length < add_count)
					{
						primitives = new LayerPrimitive[add_count];
					}

					for (int i = 0; i < add_count; i++)
					{
						primitives[i] = prims[i];
					}

					extent_valid = false;

					return true;
				}


				/// <summary>
				/// Takes a shallow copy of the array, so the layer shares the shape objects but not
				/// the array itself. A null prims returns false and leaves primitives unchanged.
				/// </summary>
				public bool _f37e4_(LayerPrimitive[] prims)
				{
					if (prims != null && prims.Length >= 0)
					{
						primitives = (LayerPrimitive[])prims.Clone();
						extent_valid = false;
						return true;
					}

					return false;
				}

				/// <summary>
				/// Same as the array overload, but copies the list with ToArray; a null list
				/// returns false.
				/// </summary>
				public bool _f37e4_(List<LayerPrimitive> prim_list)
				{
					if (prim_list != null && prim_list.Count >= 0)
					{
						primitives = prim_list.ToArray();
						extent_valid = false;
						return true;
					}

					return false;
				}

				/// <summary>
				/// Appends prims after the current shapes, for example 2 + 3 gives a new array of
				/// 5. An empty or missing array is handed to _f37e4_ instead, which copies prims.
				/// </summary>
				public bool _f37e5_(LayerPrimitive[] prims)
				{
					if (primitives == null || primitives.Length < 1)
					{
						return _f37e4_(prims);
					}

					LayerPrimitive[] new_prims = new LayerPrimitive[primitives.Length + prims.Length];

					primitives.CopyTo(new_prims, 0);
					prims.CopyTo(new_prims, primitives.Length);

					primitives = new_prims;

					extent_valid = false;

					return true;
				}

				/// <summary>
				/// Appends a single shape through _f37e5_.
				/// </summary>
				public bool _f37e6_(LayerPrimitive prim)
				{
					return _f37e5_(new LayerPrimitive[] { prim });
				}

				/// <summary>
				/// Acts only on primitives[0], and only when its type is _e19c_. It inserts
				/// new_point after position index, so x values [0,10,20] with index 1 and X 15
				/// become [0,10,15,20]. An index outside the existing points does nothing, and
				/// exceptions are caught and ignored.
				/// </summary>
				public void InsertPolylinePoint(int index, PointD new_point)
				{
					try
					{
						if (primitives != null && primitives[0]._f36d0_ == LayerPrimitive.PrimitiveType._e19c_)
						{
							double[] px = primitives[0].x_values;
							double[] py = primitives[0].y_values;

							if (px != null && py != null && index >= 0 && index < px.Length)
							{
								// The new, longer arrays replace the old ones first, while px and
								// py still hold the old values for the copy loops.
								primitives[0].x_values = new double[px.Length + 1];
								primitives[0].y_values = new double[py.Length + 1];

								for (int i = 0; i <= index; i++)
								{
									primitives[0].x_values[i] = px[i];
									primitives[0].y_values[i] = py[i];
								}
								primitives[0].x_values[index + 1] = new_point.X;
								primitives[0].y_values[index + 1] = new_point.Y;
								// Points after index move one slot right to make room for the
								// inserted point.
								for (int i = index + 1; i < px.Length; i++)
								{
									primitives[0].x_values[i + 1] = px[i];
									primitives[0].y_values[i + 1] = py[i];
								}
							}
						}
					}
					catch { }
				}

				/// <summary>
				/// Removes the point at index from primitives[0] when it is of type _e19c_. It
				/// needs more than 2 points so at least 2 remain; [0,10,15,20] without index 2
				/// becomes [0,10,20]. It returns true only when a point was removed.
				/// </summary>
				public bool _f37e8_(int index)
				{
					try
					{
						if (primitives != null && primitives[0]._f36d0_ == LayerPrimitive.PrimitiveType._e19c_)
						{
							double[] px = primitives[0].x_values;
							double[] py = primitives[0].y_values;

							if (px != null && py != null && index >= 0 && index < px.Length && px.Length > 2)
							{
								primitives[0].x_values = new double[px.Length - 1];
								primitives[0].y_values = new double[py.Length - 1];

								for (int i = 0; i < index; i++)
								{
									primitives[0].x_values[i] = px[i];
									primitives[0].y_values[i] = py[i];
								}
								for (int i = index + 1; i < px.Length; i++)
								{
									primitives[0].x_values[i - 1] = px[i];
									primitives[0].y_values[i - 1] = py[i];
								}
								return true;
							}
						}
					}
					catch { }

					return false;
				}

				/// <summary>
				/// Removes con and detaches it from this layer. An empty list becomes null. If con
				/// is not found, it still returns true and clears extent_valid.
				/// </summary>
				public bool _f1050_(FTConnector con)
				{
					try
					{
						if (LayerConnectors != null)
						{
							foreach (FTConnector c in LayerConnectors)
							{
								if (con == c)
								{
									// The removed connector is detached from this layer before the
									// array is rebuilt without it.
									con.layer = null;
									List<FTConnector> l = new List<FTConnector>(LayerConnectors.Length);
									l.AddRange(LayerConnectors);
									l.Remove(con);
									if (l.Count == 0)
									{
										LayerConnectors = null;
									}
									else
									{
										LayerConnectors = new FTConnector[l.Count];
										l.CopyTo(LayerConnectors);
									}
									l = null;
									// A match returns here, before the extent_valid reset at the
									// end of the method.
									return true;
								}
							}
						}
					}
					catch { return false; }
					extent_valid = false;
					return true;
				}

				/// <summary>
				/// Grows the array by one and puts con last. Unlike AppendConnectors it sets only
				/// con.layer, not con.component, and leaves the component's connector caches alone.
				/// A null con throws at the first assignment, and the catch returns false.
				/// </summary>
				public bool AddConnector(FTConnector con)
				{
					try
					{
						con.layer = this;
						if (LayerConnectors == null)
						{
							LayerConnectors = new FTConnector[1];
						}
						else
						{
							FTConnector[] cons = new FTConnector[LayerConnectors.Length + 1];
							LayerConnectors.CopyTo(cons, 0);
							LayerConnectors = cons;
							cons = null;
						}

						LayerConnectors[LayerConnectors.Length - 1] = con;
					}
					catch { return false; }

					extent_valid = false;

					return true;
				}

				/// <summary>
				/// Appends cons and ties each one to this layer and to comp. comp's reference_connectors_cache and
				/// all_connectors_cache are cleared first.
				/// </summary>
				public bool AppendConnectors(FTConnector[] cons, FTComponent comp)
				{
					// The caches are cleared before the try, so they are reset even if the append
					// fails later.
					comp.reference_connectors_cache = null;
					comp.all_connectors_cache = null;

					try
					{
						foreach (FTConnector con in cons)
						{
							con.layer = this;
							con.component = comp;
						}

						if (LayerConnectors == null)
						{
							// With no connectors yet, the layer keeps a copy of cons, so later
							// writes to the caller's array do not reach it.
							LayerConnectors = (FTConnector[])cons.Clone();
						}
						else
						{
							FTConnector[] new_cons = new FTConnector[LayerConnectors.Length + cons.Length];
							LayerConnectors.CopyTo(new_cons, 0);
							LayerConnectors = new_cons;
							// LayerConnectors now points at the grown array, so the old length is the new
							// length minus cons.Length.
							cons.CopyTo(new_cons, LayerConnectors.Length - cons.Length);
							new_cons = null;
						}
					}
					catch { return false; }

					extent_valid = false;

					return true;
				}

				/// <summary>
				/// Adopts cons itself, not a copy, so the caller's later writes to that array show
				/// up in the layer. It sets component on every non-null entry but does not set
				/// their layer or clear the component caches. A null cons leaves the layer with no
				/// connectors.
				/// </summary>
				public bool ReplaceConnectors(FTConnector[] cons, FTComponent comp)
				{
					try
					{
						LayerConnectors = cons;
						if (LayerConnectors != null)
						{
							foreach (FTConnector c in LayerConnectors)
							{
								if (c != null)
								{
									c.component = comp;
								}
							}
						}
					}
					catch
					{
						return false;
					}

					extent_valid = false;

					return true;
				}

				public bool Draw(
						Graphics g, PointD ori_point, PointD ref_point,
						double scale_x, double scale_y, double c_rotation,
						double zoom, PointF offset, 
						ExtentOptions options, Color override_color, bool keep_rect_fill = false
					)
				{
					if (primitives != null)
					{
						// Records in options whether this layer has hatching, before any shape
						// draws.
						options._f37d9_ = this.Hatching != null;

						// The cache is rebuilt only when IsCacheValid returns false for the current
						// zoom, scales and rotation. Otherwise the shape loop is skipped and only
						// the cache below is drawn.
						if (!IsCacheValid(zoom, scale_x, scale_y, c_rotation))
						{
							// Clears the cache and stores the position, layer and component
							// scales, both rotations, the color and the zoom that this rebuild
							// uses.
							if (_fea4_ != null)
							{
								_fea4_.Clear(true);
								// The screen pixel of ori_point: ori.X 10, zoom 2 and offset 5
								// give 25.
								_fea4_.reference_x = (int)(ori_point.X * zoom + offset.X);
								_fea4_.reference_y = (int)(ori_point.Y * zoom + offset.Y);
								_fea4_.l_scale_x = _f247_;
								_fea4_.l_scale_y = _f248_;
								_fea4_.comp_scale_x = scale_x;
								_fea4_.comp_scale_y = scale_y;
								_fea4_.l_rot = rotation;
								_fea4_.comp_rot = c_rotation;
								_fea4_.color = override_color;
								_fea4_.zoom = zoom;
							}
								
							// The shared cache is only pointed at this layer when neither pdf_doc
							// nor SVG output is set.
							if (SharedResources.pdf_doc == null && SharedResources.SVG == null)
							{
								SharedResources.global_drawing_cache = SharedResources.use_image_cache ? _fea4_ : null;
							}

							// High-quality smoothing is used only when _f339d_ is set and
							// dpi_scale is below 1.5.
							if (SharedResources._f339d_ && SharedResources.dpi_scale < 1.5)
							{
								g.SmoothingMode = SmoothingMode.HighQuality;
							}

							bool all_drawn = true;

							double thickness_factor = options._f37d6_;
							LineStyle line_style_factor = options._f22ed_;

							// A non-transparent _f22ee_ in options replaces the override_color
							// argument.
							if (!FTCompare.AreColorsSame(options._f22ee_, Color.Transparent))
							{
								override_color = options._f22ee_;
							}

							int index;

							for (index = 0; index < primitives.Length; index++)
							{
								bool drawn = false;

								// Markers are skipped unless _f37d1_ is set.
								if (
									(options._f37d1_ || primitives[index]._f36d0_ != LayerPrimitive.PrimitiveType.Marker)
								)
								{
									// The override path runs when any override is active: a color,
									// a thickness of 0 or more, a line style, or _fed1_. Otherwise
									// each shape draws with its own properties.
									if (!FTCompare.AreColorsSame(override_color, Color.Transparent) ||
										(thickness_factor >= 0) ||
										line_style_factor != LineStyle.STY_NO_VALUE ||
										options._fed1_
									)
									{
										Color c = primitives[index].color;
										Color fill_color = primitives[index]._f2e82_;

										Color tcolor = c, tfill_color = fill_color;

										// _fed1_ turns black line and fill colors into white
										// before the override color is applied.
										if (options._fed1_)
										{
											if (FTCompare.AreColorsSame(c, Color.Black))
											{
												tcolor = Color.White;
											}

											if (FTCompare.AreColorsSame(fill_color, Color.Black))
											{
												tfill_color = Color.White;
											}
										}
										
										// The override color replaces the line color only when the
										// shape's own line color is not transparent, so invisible
										// outlines stay invisible.
										primitives[index].color = (!FTCompare.AreColorsSame(override_color, Color.Transparent) && !FTCompare.AreColorsSame(c, Color.Transparent)) ? override_color : tcolor;
										// The fill takes the override only when the fill is
										// neither transparent nor white and an override is set.
										// With keep_rect_fill, Rectangle shapes keep their fill: a
										// red rectangle stays red under a blue override, while a
										// red shape of another type turns blue.
										primitives[index]._f2e82_ = ((!keep_rect_fill || primitives[index]._f36d0_ != LayerPrimitive.PrimitiveType.Rectangle) && (!FTCompare.AreColorsSame(tfill_color, Color.Transparent) && !FTCompare.AreColorsSame(tfill_color, Color.White) && !FTCompare.AreColorsSame(override_color, Color.Transparent))) ? override_color : tfill_color;
										
										double o_thickn = primitives[index].thickness;
										LineStyle o_style = primitives[index].style;
										
										// A negative thickness_factor keeps each shape's own
										// thickness.
										primitives[index].thickness = thickness_factor >= 0 ? thickness_factor : o_thickn;
										if (line_style_factor != LineStyle.STY_NO_VALUE)
										{
											primitives[index].style = line_style_factor;
										}

										// _f37d0_ adds the _fde8_/_fde9_ offsets to the reference
										// point passed to the shape.
										if (options._f37d0_)
										{
											drawn = primitives[index].Draw
											(
												g, 
												new PointD(ori_point.X, ori_point.Y), 
												ref_point, 
												new PointD(reference_x + _fde8_, reference_y + _fde9_), 
												scale_x, _f247_, scale_y, _f248_, c_rotation, rotation, 
												zoom, offset,																								 
												options
											);
										}
										else
										{
											drawn = primitives[index].Draw
											(
												g,
												new PointD(ori_point.X, ori_point.Y), 
												ref_point,
												new PointD(reference_x, reference_y),
												scale_x, _f247_, scale_y, _f248_, c_rotation, rotation,
												zoom, offset, 
												options
											);
										}

										// The original values go back right after the draw, so the
										// overrides never remain on the shape objects.
										primitives[index].color = c;
										primitives[index]._f2e82_ = fill_color;
										primitives[index].thickness = o_thickn;
										primitives[index].style = o_style;
									}
									else
									{
										if (options._f37d0_)
										{
											drawn = primitives[index].Draw
											(
												g,
												new PointD(ori_point.X, ori_point.Y), ref_point, new PointD(reference_x + _fde8_, reference_y + _fde9_),
												scale_x, _f247_, scale_y, _f248_,
												c_rotation, rotation, zoom, offset, 	
												options
											);
										}
										else
										{
											drawn = primitives[index].Draw
											(
												g,
												new PointD(ori_point.X, ori_point.Y), 
												ref_point,
												new PointD(reference_x, reference_y),
												scale_x, _f247_, scale_y,
												_f248_, c_rotation, rotation,
												zoom, offset,												
												options
											);
										}
									}	
								}

								// drawn starts as false, so a skipped marker counts as not drawn,
								// just like a shape whose Draw returned false.
								if (!drawn)
								{
									all_drawn = false;
								}
							}

							if (SharedResources.pdf_doc == null && SharedResources.SVG == null)
							{
								if (!all_drawn)
								{
									// When any shape was skipped or failed, the cache's stored
									// zoom is set to 0.
									if (_fea4_ != null) { _fea4_.zoom = 0; }
								}
								// The global cache points at this layer's cache only during this
								// layer's shape loop.
								SharedResources.global_drawing_cache = null;
							}
							else if (SharedResources.global_drawing_cache != null)
							{
								SharedResources.global_drawing_cache.Draw(g, 0, 0, new RectangleD());
								SharedResources.global_drawing_cache.Clear(false);
							}
						}

						// On screen, the layer's cache is drawn on every call, whether or not it
						// was rebuilt above.
						if (_fea4_ != null && SharedResources.pdf_doc == null && SharedResources.SVG == null)
						{
							RectangleD ext = new RectangleD();

							// Without a positive clipRect, ext stays an empty RectangleD.
							if (clipRect.Width > 0 && clipRect.Height > 0)
							{
								ext = clipRect;
								// Turns the clip rectangle clipRect into screen pixels. For example,
								// ori 10, ref 0, reference_x 5, ext.X 2, scale_x 2, zoom 3, offset
								// 4 gives ((10 + 0 + 10 + 4) * 3) + 4 = 76.
								ext.Location = new PointD((ori_point.X + (ref_point.X + (reference_x * scale_x) + (ext.X * scale_x))) * zoom + offset.X, (ori_point.Y + (ref_point.Y + (reference_y * scale_y) + (ext.Y * scale_y))) * zoom + offset.Y);
								ext.Width = ext.Width * scale_x * zoom;
								ext.Height = ext.Height * scale_y * zoom;
								// Widens the clip by one pixel on every side.
								ext.Inflate(1, 1);
							}
							_fea4_.Draw(g, (int)(ori_point.X * zoom + offset.X), (int)(ori_point.Y * zoom + offset.Y), ext);
						}
					}

					// Reports whether the layer has shapes, not whether they all drew.
					return primitives != null;
				}

				/// <summary>
				/// Draws a single shape with the layer transform folded in: the reference point
				/// moves by reference_x/reference_y, the scales multiply and the rotations add.
				/// scale_x 2 with _f247_ 1.5 gives 3, and c_rotation 30 with rotation 15 gives 45.
				/// It returns true whatever the shape's Draw returns.
				/// </summary>
				public bool Draw(
					Graphics g, LayerPrimitive prim, PointD ori_point, PointD ref_point,
					double scale_x, double scale_y, double c_rotation,
					double zoom, PointF offset,
					ExtentOptions options)
				{
					if (options._f37d0_)
					{
						prim.Draw(g,
						new PointD(ori_point.X + _fde8_, ori_point.Y + _fde9_), 
						new PointD(ref_point.X + reference_x, ref_point.Y + reference_y), 
						scale_x * _f247_, 
						scale_y * _f248_,
						c_rotation + rotation, 
						zoom, 
						offset,						
						options);
					}
					else
					{
						prim.Draw(g, 
						new PointD(ori_point.X, ori_point.Y), 
						new PointD(ref_point.X + reference_x, ref_point.Y + reference_y), 
						scale_x * _f247_, 
						scale_y * _f248_,
						c_rotation + rotation, 
						zoom, 
						offset, 
						options);
					}

					return true;
				}

				/// <summary>
				/// Returns the layer's bounds in layer space, moved by reference_x/_fde8_ and
				/// reference_y/_fde9_. The raw extent is cached and only rebuilt when extent_valid is
				/// false or when the angle or scales differ from the values used last time.
				/// </summary>
				public RectangleD GetRealExtent(ExtentOptions options)
				{
					// When the options leave out rotation or scale, the angle is 0 and the scales
					// are 1.
					double angle = options._f37cf_ ? rotation : 0;
					double sx = options._f37ce_ ? _f247_ : 1;
					double sy = options._f37ce_ ? _f248_ : 1;
					
					if (angle != extent_rotation || sx != _f37c3_ || sy != _f37c4_)
					{
						extent_valid = false;
					}

					if (!extent_valid)
					{
						// These sentinels let the first included shape set the bounds. If shapes
						// exist but none pass the filter and no connectors are added, the width
						// ends at -2e+12.
						double
							min_x = 1e+12,
							min_y = 1e+12,
							max_x = -1e+12,
							max_y = -1e+12;

						if (primitives != null)
						{
							for (int i = 0; i < get_prim_count; i++)
							{
								// Unless _f3397_ is set, shapes with a positive _f400_ or with
								// is_flagged set are left out of the bounds.
								if (SharedResources._f3397_ || (primitives[i]._f400_ < 1 && !primitives[i].is_flagged))
								{
									RectangleD prim_ext = primitives[i].GetRealExtent(angle, sx, sy, this.Hatching != null);
									// With _f346f_, each shape box grows by the shape's thickness
									// on every side.
									if (SharedResources._f346f_)
									{
										prim_ext.Inflate(primitives[i].thickness, primitives[i].thickness);
									}
									min_x = Math.Min(min_x, prim_ext.X);
									min_y = Math.Min(min_y, prim_ext.Y);
									max_x = Math.Max(max_x, prim_ext.X + prim_ext.Width);
									max_y = Math.Max(max_y, prim_ext.Y + prim_ext.Height);
								}
							}
						}

						// With option _f37c7_, the bounds are clipped to clipRect. This is only done
						// when clipRect has a positive size.
						if (options._f37c7_ && clipRect.Width > 0 && clipRect.Height > 0)
						{
							if (min_x < clipRect.Left) min_x = clipRect.Left;
							if (max_x > clipRect.Right) max_x = clipRect.Right;
							if (min_y < clipRect.Top) min_y = clipRect.Top;
							if (max_y > clipRect.Bottom) max_y = clipRect.Bottom;
						}

						// Connectors count when _f3396_ is set or there are no shapes. Each one
						// adds a 10 by 10 box around _f3a8a_, so (20,30) covers 15 to 25 across
						// and 25 to 35 down.
						if (SharedResources._f3396_ || primitives == null)
						{
							if (LayerConnectors != null)
							{
								foreach (FTConnector con in LayerConnectors)
								{
									min_x = Math.Min(min_x, con.GraphProps._f3a8a_.X - 5);
									min_y = Math.Min(min_y, con.GraphProps._f3a8a_.Y - 5);
									max_x = Math.Max(max_x, con.GraphProps._f3a8a_.X + 5);
									max_y = Math.Max(max_y, con.GraphProps._f3a8a_.Y + 5);
								}
							}
						}

						// A layer with no shapes and no connectors gets a zero rectangle at the
						// origin.
						if (primitives == null && LayerConnectors == null)
						{
							max_y = min_y = max_x = min_x = 0;
						}

						// Stores the angle and scales used, so the next call can tell whether they
						// changed.
						extent_valid = true;
						extent_rotation = angle;
						_f37c3_ = sx;
						_f37c4_ = sy;

						extent = new RectangleD(min_x, min_y, max_x - min_x, max_y - min_y);

					}

					// The position and offsets are added on every return and are not cached, so
					// moving the layer does not need a rebuild.
					return new RectangleD(extent.X + reference_x + _fde8_, extent.Y + reference_y + _fde9_, extent.Width, extent.Height);
				}

				/// <summary>
				/// Uses options with every flag set to true.
				/// </summary>
				public RectangleD GetRealExtent()
				{
					ExtentOptions options = new ExtentOptions(true, true, true, true, true, true, true);
					return GetRealExtent(options);
				}

				/// <summary>
				/// Scales the reference point, its before-move copy, every shape, both connector
				/// points and, when asked, the connector lines. Nothing changes, and the result is
				/// false, when _f3bf1_ matches scale to 1. Otherwise it returns true only when
				/// there are shapes.
				/// </summary>
				public bool _f37ed_(double scale, bool scale_line_segments)
				{
					if (FTCompare._f3bf1_(scale, 1))
					{
						return false;
					}

					reference_x *= scale;
					reference_y *= scale;
					reference_x_before_move *= scale;
					reference_y_before_move *= scale;

					for (int i = 0; i < get_prim_count; i++)
					{
						primitives[i].ScaleShape(scale);
					}

					if (LayerConnectors != null)
					{
						foreach (FTConnector conn in LayerConnectors)
						{
							conn.GraphProps._f3a8a_.X *= scale;
							conn.GraphProps._f3a8a_.Y *= scale;

							conn.GraphProps._f3a8b_.X *= scale;
							conn.GraphProps._f3a8b_.Y *= scale;

							if (conn.line != null)
							{
								if (scale_line_segments && conn.line != null)
								{
									conn.line._f354f_(scale);
								}
							}
						}
					}

					extent_valid = false;

					return get_prim_count > 0;
				}

				/// <summary>
				/// Unlike the uniform overload, it scales the reference only with scale_reference,
				/// leaves reference_*_before_move and _f3a8b_ alone, and returns false only when
				/// both factors match 1.
				/// </summary>
				public bool _f37ed_(double scale_x, double scale_y, bool scale_reference, bool scale_line_segments)
				{
					if (FTCompare._f3bf1_(scale_x, 1) && FTCompare._f3bf1_(scale_y, 1))
					{
						return false;
					}

					if (scale_reference)
					{
						reference_x *= scale_x;
						reference_y *= scale_y;
					}

					for (int i = 0; i < get_prim_count; i++)
					{
						primitives[i].ScaleShape(scale_x, scale_y);
					}

					if (LayerConnectors != null)
					{
						foreach (FTConnector conn in LayerConnectors)
						{
							conn.GraphProps._f3a8a_.X *= scale_x;
							conn.GraphProps._f3a8a_.Y *= scale_y;
							if (scale_line_segments && conn.line != null)
							{
								conn.line._f354f_(scale_x, scale_y);
							}
						}
					}

					extent_valid = false;

					return get_prim_count > 0;
				}

				/// <summary>
				/// Returns false unchanged for a rotation matching 0 or 360; otherwise it rotates
				/// every shape and every connector's _f3a8a_.
				/// </summary>
				public bool _f37ee_(double rotation)
				{
					if (FTCompare._f3bf1_(rotation, 0f) || FTCompare._f3bf1_(rotation, 360f))
					{
						return false;
					}
					for (int i = 0; i < get_prim_count; i++)
					{
						primitives[i].RotateShape(rotation);
					}

					if (LayerConnectors != null)
					{
						foreach (FTConnector conn in LayerConnectors)
						{
							// Both coordinates are computed from the unrotated point before either
							// is assigned, so py uses the original X.
							double px = _f3595_(1, rotation, conn.GraphProps._f3a8a_.X, conn.GraphProps._f3a8a_.Y);
							double py = _f3595_(0, rotation, conn.GraphProps._f3a8a_.X, conn.GraphProps._f3a8a_.Y);

							conn.GraphProps._f3a8a_.X = px;
							conn.GraphProps._f3a8a_.Y = py;
						}
					}

					extent_valid = false;

					return get_prim_count > 0;
				}

				/// <summary>
				/// Moves every shape and connector point; reference_x and reference_y stay
				/// unchanged.
				/// </summary>
				public bool OffsetShape(double offset_x, double offset_y)
				{
					for (int i = 0; i < get_prim_count; i++)
					{
						primitives[i].OffsetShape(offset_x, offset_y);
					}

					if (LayerConnectors != null)
					{
						foreach (FTConnector conn in LayerConnectors)
						{
							conn.GraphProps._f3a8a_ += new SizeD(offset_x, offset_y);
						}
					}

					extent_valid = false;

					return get_prim_count > 0;
				}

				/// <summary>
				/// Returns the first connector whose ConnectionType equals type, or null when none
				/// does.
				/// </summary>
				public FTConnector FindConnectorByType(SymbolType type)
				{
					try
					{
						if (LayerConnectors != null)
						{
							foreach (FTConnector con in LayerConnectors)
							{
								if (con.ConnectionType == type)
								{
									return con;
								}
							}
						}
					}
					catch { }

					return null;
				}

				/// <summary>
				/// Saves the offset, rotation and scale fields, resets those that options leave
				/// out, and restores all of them before returning. With no match, hit_point still
				/// holds the center of the last connector tested.
				/// </summary>
				public FTConnector _ff5e_(PointD point, PointD o, out PointD hit_point, double tolerance, ExtentOptions options)
				{
					hit_point = new PointD();
					FTConnector hit_con = null;

					if (LayerConnectors != null && this.visible)
					{
						double c_rotation = rotation;
						double c_sx = _f247_;
						double c_sy = _f248_;
						double c_xoff = _fde8_;
						double c_yoff = _fde9_;
						
						if (!options._f37d0_) _fde8_ = _fde9_ = 0;
						if (!options._f37cf_) rotation = 0;
						if (!options._f37ce_) _f247_ = _f248_ = 1;

						foreach (FTConnector con in this.LayerConnectors)
						{
							hit_point = new PointD(con.Origin.X + con.GraphProps.extent.Width / 2, con.Origin.Y + con.GraphProps.extent.Height / 2);

							// The first connector whose extent center lies within tolerance of
							// point wins.
							if (FTCompare.SymbolDoublesNear(hit_point, point, tolerance))
							{
								hit_con = con;
								break;
							}
						}

						rotation = c_rotation;
						_f247_ = c_sx;
						_f248_ = c_sy;
						_fde8_ = c_xoff;
						_fde9_ = c_yoff;
					}

					return hit_con;
				}

				/// <summary>
				/// Collects every connector whose extent center lies inside rect, edges included: a
				/// center at (10,10) matches a rect at (0,0) sized 10 by 10. The fields are saved
				/// and restored as in _ff5e_.
				/// </summary>
				public List<FTConnector> _f37f5_(RectangleD rect, PointD o, ExtentOptions options)
				{
					List<FTConnector> list = new List<FTConnector>();

					if (LayerConnectors != null && this.visible)
					{
						double c_rotation = rotation;
						double c_sx = _f247_;
						double c_sy = _f248_;
						double c_xoff = _fde8_;
						double c_yoff = _fde9_;

						if (!options._f37d0_) _fde8_ = _fde9_ = 0;
						if (!options._f37cf_) rotation = 0;
						if (!options._f37ce_) _f247_ = _f248_ = 1;

						foreach (FTConnector con in this.LayerConnectors)
						{
							PointD pt = new PointD(con.Origin.X + con.GraphProps.extent.Width / 2, con.Origin.Y + con.GraphProps.extent.Height / 2);

							if (pt.X >= rect.X && pt.X <= rect.X + rect.Width && pt.Y >= rect.Y && pt.Y <= rect.Y + rect.Height)
							{
								list.Add(con);
							}
						}

						rotation = c_rotation;
						_f247_ = c_sx;
						_f248_ = c_sy;
						_fde8_ = c_xoff;
						_fde9_ = c_yoff;
					}
					return list;
				}

				/// <summary>
				/// Returns the first shape, in array order, that the segment hits. A miss returns a
				/// new LayerPrimitive, not null, with hit_point at the default and index 0.
				/// </summary>
				public LayerPrimitive FindHitPrimitive(SegmentD line, PointD o, out PointD hit_point, out int index, bool allow_line_crossing, int max_allowed_poly_intersections, double tolerance, ExtentOptions options)
				{
					if (primitives != null && this.visible)
					{
						foreach (LayerPrimitive prim in primitives)
						{
							if (prim._f376b_(line, new PointD(o.X + reference_x, o.Y + reference_y), this.rotation, _fde8_, _fde9_, _f247_, _f248_,
								out hit_point, out index, allow_line_crossing, max_allowed_poly_intersections, tolerance, options
							))
							{
								return prim;
							}
						}
					}

					hit_point = new PointD();
					index = 0;
					return new LayerPrimitive();
				}

				/// <summary>
				/// Tests only the given prim, and only when the layer has shapes and is visible. A
				/// miss returns a new LayerPrimitive.
				/// </summary>
				public LayerPrimitive _f37f6_(LayerPrimitive prim, PointD point, PointD o, out PointD hit_point, out int index, double tolerance, ExtentOptions options)
				{
					if (primitives != null && this.visible)
					{
						bool hit_inside;

						if (
							prim._f377b_(point, new PointD(o.X + reference_x, o.Y + reference_y), this.rotation, _fde8_, _fde9_, _f247_, _f248_,
								false, out hit_point, out hit_inside, out index, tolerance, options
						))
						{
							return prim;
						}
					}

					hit_point = new PointD();
					index = 0;
					return new LayerPrimitive();
				}

				/// <summary>
				/// Returns the first shape, in array order, that _f377b_ reports as hit at point; a
				/// miss returns a new LayerPrimitive.
				/// </summary>
				public LayerPrimitive FindHitPrimitive(PointD point, PointD o, out PointD hit_point, out int index, double tolerance, ExtentOptions options)
				{
					if (primitives != null && this.visible)
					{
						foreach (LayerPrimitive prim in primitives)
						{
							bool hit_inside;

							if (
									prim._f377b_(point, new PointD(o.X + reference_x, o.Y + reference_y), this.rotation, _fde8_, _fde9_, _f247_, _f248_,
									false, out hit_point, out hit_inside, out index, tolerance, options
								)
							)
							{
								return prim;
							}
						}
					}

					hit_point = new PointD();
					index = 0;
					return new LayerPrimitive();
				}

				/// <summary>
				/// Keeps the hit nearest to point; ties keep the earlier shape, and hits 1e+07 or
				/// farther away are ignored. With no hit, it returns a new LayerPrimitive and a
				/// default hit_point.
				/// </summary>
				public LayerPrimitive FindHitPrimitive(PointD point, PointD o, bool consider_bounding_box, out PointD hit_point, double tolerance, ExtentOptions options)
				{
					int index = 0;

					if (primitives != null && this.visible)
					{
						PointD best_hit_point = new PointD();
						double min_dist = 1e+07;
						LayerPrimitive prim_hit = new LayerPrimitive();

						foreach (LayerPrimitive prim in primitives)
						{
							bool hit_inside;
							if (
									prim._f377b_(point, new PointD(o.X + reference_x, o.Y + reference_y), this.rotation, _fde8_, _fde9_, _f247_, _f248_,
									consider_bounding_box, out hit_point, out hit_inside, out index, tolerance, options
								)
							)
							{
								double dist = FTCompare.Distance(point, hit_point);
								if (dist < min_dist)
								{
									min_dist = dist;
									prim_hit = prim;
									best_hit_point = hit_point;
								}
							}
						}
						hit_point = best_hit_point;
						return prim_hit;
					}

					hit_point = new PointD();
					return new LayerPrimitive();
				}

				/// <summary>
				/// Selects the shapes whose unrotated, unscaled extent intersects rect. The offsets
				/// are multiplied by 0 and reference_x is not added, so the test runs in the
				/// shapes' own coordinates.
				/// </summary>
				public List<LayerPrimitive> _f37f7_(Graphics g, RectangleD rect, PointD o, ExtentOptions options)
				{
					List<LayerPrimitive> list = new List<LayerPrimitive>();

					if (primitives != null && this.visible)
					{
						foreach (LayerPrimitive prim in this.primitives)
						{
							RectangleD ext = prim.GetRealExtent(0, 1, 1, this.Hatching != null);
							if (
									rect.IntersectsWith
									(
										new RectangleD(ext.X + _fde8_ * 0, ext.Y + _fde9_ * 0, ext.Width, ext.Height)
									)
								)
							{
								list.Add(prim);
							}
						}
					}

					return list;
				}
			}
		}
	}
}
