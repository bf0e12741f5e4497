/*
 * Stores primitive arrays into a component's layers, clones the component's graphics, draws them
 * and computes their bounding rectangle on the canvas. Named insertion resolves a name to a layer
 * index and hands off to the index-based overload, which grows Layers and refuses to fill a layer
 * that already holds primitives. When text_box is set it takes the place of Layers in drawing,
 * cloning and extent; layers are used only otherwise. The basic_unit Draw overload sets fields on
 * the shared static LayerInfo._f37de_ options, draws, then resets them. Nested types hold variant,
 * padding and parameter-mapping data and the FTTextBox state, whose setters keep the draw cache
 * and link id arrays in step with the text and link names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using ValdeVan.Common;
using System.Linq;

namespace GalriVia
{
	public partial class FTComponent : FTObject, IEnumerable
	{
		/// <summary>
		/// The graphics for a component.
		/// </summary>
		public partial class ComponentGraphics
		{
			/// <summary>
			/// Null Layers or the name "default0" go to index 0, and the first layer with a
			/// matching name wins. When no name matches, _f3646_ is called with the name and the
			/// primitives go to index Layers.Length - 1, as read after that call.
			/// </summary>
			public bool _f37e5_(LayerInfo.LayerPrimitive[] prims, string _f2e46_, int add_count)
			{
				if (Layers == null || _f2e46_ == "default0") return _f37e5_(prims, 0, add_count);
				for (int count = 0; count < Layers.Length; count++)
				{
					if (Layers[count].name == _f2e46_) return _f37e5_(prims, count, add_count);
				}
				_f3646_(_f2e46_);
				return _f37e5_(prims, Layers.Length - 1, add_count);
			}

			/// <summary>
			/// Grows Layers to num + 1 entries, copying existing entries and leaving new slots
			/// null, and creates the LayerInfo if it is missing. Returns false without change when
			/// the layer already has primitives, so replacing a layer needs a clear first, as the
			/// _f37e4_ overloads do. An unnamed layer gets "default" plus its index: index 2
			/// becomes "default2", index 0 stays "default".
			/// </summary>
			public bool _f37e5_(LayerInfo.LayerPrimitive[] prims, int num, int add_count)
			{
				if (Layers == null) Layers = new LayerInfo[num + 1];
				if (Layers.Length < num + 1)
				{
					LayerInfo[] grown = new LayerInfo[num + 1];
					Layers.CopyTo(grown, 0);
					Layers = grown;
				}
				if (Layers[num] == null) Layers[num] = new LayerInfo();
				if (Layers[num].get_prim_count > 0) return false;
				if (Layers[num].name == null)
				{
					Layers[num].name = "default";
					if (num > 0) Layers[num].name += num;
				}
				// When add_count covers the whole array, the one-argument _f37e4_ receives it;
				// otherwise the count is passed with it.
				if (prims.Length == add_count)
				{
					return Layers[num]._f37e4_(prims);
				}
				return Layers[num]._f37e4_(prims, add_count);
			}

			public bool _f37e5_(LayerInfo.LayerPrimitive[] prims, int num)
			{
				return _f37e5_(prims, num, prims.Length);
			}

			/// <summary>
			/// Replacement path: _f37e3_ is called on a populated layer first. The store that
			/// follows succeeds only if that call leaves the primitive count at zero, because
			/// _f37e5_ returns false for any layer with primitives.
			/// </summary>
			public bool _f37e4_(LayerInfo.LayerPrimitive[] prims, int num)
			{
				if (Layers != null && Layers.Length > num && Layers[num] != null && Layers[num].get_prim_count > 0) Layers[num]._f37e3_();
				return _f37e5_(prims, num, prims.Length);
			}
			/// <summary>
			/// Each primitive is cloned, and the clone gets the given color and thickness, so the
			/// values reach the layer without assigning to the caller's primitives. The
			/// clear-then-store sequence is the same as in the overload above.
			/// </summary>
			public bool _f37e4_(LayerInfo.LayerPrimitive[] prims, int num, Color col, double thickness)
			{
				List<LayerInfo.LayerPrimitive> list = new List<LayerInfo.LayerPrimitive>(prims.Length);
				foreach (LayerInfo.LayerPrimitive prim in prims)
				{
					LayerInfo.LayerPrimitive copy = prim.Clone();
					copy.color = col;
					copy.thickness = thickness;
					list.Add(copy);
				}
				if (Layers != null && Layers.Length > num && Layers[num] != null && Layers[num].get_prim_count > 0) Layers[num]._f37e3_();
				return _f37e5_(list.ToArray(), num, prims.Length);
			}

			/// <summary>
			/// MemberwiseClone copies every field shallowly; parameterList and parent are then
			/// nulled so the copy is detached from any group or owner. With a text_box, only the
			/// text box is cloned and the copy keeps the same Layers array reference. Without one,
			/// each non-null layer is cloned and null slots stay null.
			/// </summary>
			public ComponentGraphics Clone(bool copy_primitives, bool new_ids)
			{
				ComponentGraphics componentGraphics = (ComponentGraphics)MemberwiseClone();
				componentGraphics.parameterList = null;
				componentGraphics.parent = null;
				if (text_box != null)
				{
					componentGraphics.text_box = text_box.Clone(copy_primitives);
				}
				else if (Layers != null)
				{
					componentGraphics.Layers = new LayerInfo[Layers.Length];
					for (int count = 0; count < Layers.Length; count++)
					{
						if (Layers[count] != null)
						{
							componentGraphics.Layers[count] = Layers[count].Clone(copy_primitives, new_ids);
						}
					}
				}
				if (_e16e_ != null)
				{
					componentGraphics._e16e_ = _e16e_.Clone(copy_primitives);
				}
				return componentGraphics;
			}

			/// <summary>
			/// Draws a single primitive in the given color by swapping prim._f334b_ to that color
			/// for the call and restoring it afterwards. With a text_box, the layer and primitive
			/// are ignored and the whole text box is drawn in the given color. Returns true once
			/// drawing completes.
			/// </summary>
			public bool DrawPrimitive(Graphics g, LayerInfo layer, LayerInfo.LayerPrimitive prim, Color color, double zoom, PointF screen_offset, LayerInfo.ExtentOptions options)
			{
				if (text_box != null)
				{
					this.text_box.Draw(g, origin, new SizeD(extent.Width, extent.Height), _f247_, _f248_, rotation, zoom, screen_offset, color,
						options._f37d6_, options._f37d7_);
				}
				else
				{
					Color color2 = prim._f334b_;
					prim._f334b_ = color;
					layer.Draw(g, prim, origin,
						new PointD(extent.Width / 2.0, extent.Height / 2.0),
						_f247_, _f248_, rotation, zoom, screen_offset, options);
					prim._f334b_ = color2;
				}
				return true;
			}

			/// <summary>
			/// Draws one layer in the component's own color, or the text box if there is one. Both
			/// paths pass half the extent as the center point for scaling and rotation.
			/// </summary>
			public bool DrawLayer(Graphics g, LayerInfo layer, double zoom, PointF screen_offset, LayerInfo.ExtentOptions options)
			{
				if (text_box != null)
				{
					this.text_box.Draw(g, origin,
						new SizeD(extent.Width, extent.Height),
						_f247_, _f248_, rotation, zoom, screen_offset, color, options._f37d6_, options._f37d7_);
				}
				else
				{
					layer.Draw(g, origin,
						new PointD(extent.Width / 2.0, extent.Height / 2.0),
						_f247_, _f248_, rotation, zoom, screen_offset, options, color, false);
				}
				return true;
			}

			/// <summary>
			/// Returns false when the component is not visible, and returns false when any
			/// exception is thrown inside, because the catch swallows it. Otherwise it returns
			/// whether Layers is non-null, so a text box component whose Layers is null draws and
			/// still returns false.
			/// </summary>
			public bool Draw(Graphics g, double zoom, PointF screen_offset, LayerInfo.ExtentOptions options)
			{
				if (!visible) return false;
				// With NoScroll set, the offset is zeroed so the component stays fixed on screen
				// while the view scrolls.
				if ((styleFlags & StyleFlags.NoScroll) != 0)
				{
					screen_offset = default(PointF);
				}
				// With NoZoom set, view zoom is ignored; only a DPI scale above 1.05 is applied,
				// for example 1.5 on a high-DPI display.
				if ((styleFlags & StyleFlags.NoZoom) != 0)
				{
					zoom = 1.0;
					if (SharedResources.dpi_scale > 1.05) zoom = SharedResources.dpi_scale;
				}
				try
				{
					Color color = this.color;
					// A parent whose color is not transparent overrides this component's color;
					// the value is read from _f360b_(), not from parent.color directly.
					if (parent != null &&
						!FTCompare.AreColorsSame(parent.color, Color.Transparent))
					{
						color = _f360b_().color;
					}


					// Text box path: the background shape is filled first when the _f2e82_ color
					// is not transparent, then the text is drawn over it.
					if (text_box != null)
					{
						if (!FTCompare.ColorIsTransparent(text_box._f2e82_))
						{
							SolidBrush brush = SharedResources.GetBrush(text_box._f2e82_);
							// The box is scaled about its center. With origin (10,20), extent
							// 40x10 and _f247_ = 2: X = 10 + 20 - 40 = -10 and width = 80, so the
							// center stays at x = 30. The result is multiplied by zoom, normalized
							// because negative scales give negative sizes, and then shifted by the
							// screen offset.
							RectangleD rectangleD = new RectangleD(
								origin.X + extent.Width / 2.0 - extent.Width / 2.0 * _f247_,
								origin.Y + extent.Height / 2.0 - extent.Height / 2.0 * _f248_,
								extent.Width * _f247_,
								extent.Height * _f248_) * zoom;
							rectangleD.Normalize();
							rectangleD.Offset(screen_offset.X, screen_offset.Y);
							// flag3 tells whether the box is at least as wide as it is tall. It
							// chooses between a stadium shape and the rounded-rectangle fallback
							// for _f369a_.
							bool flag3 = Math.Abs(rectangleD.Width) >= Math.Abs(rectangleD.Height);
							// Ellipse background: a direct fill when rotation is 0 or 180,
							// otherwise a polygon from FTMath.GetEllipsePoints.
							if (this.text_box._f3698_)
							{
								if (FTCompare._f3bf1_(rotation % 360.0, 0f) || FTCompare._f3bf1_(rotation, 180f))
								{
									LayerInfo.LayerPrimitive.FillEllipse(g, brush,
										rectangleD.X, rectangleD.Y,
										rectangleD.Width, rectangleD.Height);
								}
								else
								{
									PointD[] array = FTMath.GetEllipsePoints(zoom, rectangleD, _f247_, _f248_, rotation);
									LayerInfo.LayerPrimitive.FillPolygon(g, brush, array);
								}
							}
							else if (this.text_box._f3699_ || (this.text_box._f369a_ && !flag3))
							{
								RectangleD rectangleD2 = rectangleD;
								double num2 = Math.Min(rectangleD2.Width / 2.0, rectangleD2.Height / 2.0);
								if (this.text_box._f3699_)
								{
									num2 = Math.Min(num2, 8.0 * zoom);
								}
								// Unrotated: one quarter pie in each corner, with start angles
								// 180, 90, 270 and 0, plus two overlapping rectangles. One is the
								// full width minus the corner bands at top and bottom, the other
								// the full height minus the bands at the sides; together they
								// cover the interior.
								if (FTCompare._f3bf1_(rotation % 360.0, 0f) || FTCompare._f3bf1_(rotation, 180f))
								{
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										rectangleD2.X, rectangleD2.Y,
										2.0 * num2, 2.0 * num2,
										180.0, 90.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										rectangleD2.X, rectangleD2.Bottom - 2.0 * num2,
										2.0 * num2, 2.0 * num2,
										90.0, 90.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										rectangleD2.Right - 2.0 * num2, rectangleD2.Y,
										2.0 * num2, 2.0 * num2,
										270.0, 90.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										rectangleD2.Right - 2.0 * num2, rectangleD2.Bottom - 2.0 * num2,
										2.0 * num2, 2.0 * num2,
										0.0, 90.0);
									LayerInfo.LayerPrimitive.FillRectangle(g, brush,
										rectangleD2.X, rectangleD2.Y + num2,
										rectangleD2.Width, rectangleD2.Height - 2.0 * num2);
									LayerInfo.LayerPrimitive.FillRectangle(g, brush,
										rectangleD2.X + num2, rectangleD2.Y,
										rectangleD2.Width - 2.0 * num2, rectangleD2.Height);
								}
								else
								{
									// Rotated: GetRoundRectPoints returns the four arc centers at
									// indices 0 to 3 and two quads at 4 to 11. Each pie's start
									// angle is reduced by the rotation so the arcs turn with the
									// box.
									PointD[] array2 = FTMath.GetRoundRectPoints(rectangleD, rectangleD2, num2, rotation);
									double X = array2[0].X;
									double Y = array2[0].Y;
									double X2 = array2[1].X;
									double Y2 = array2[1].Y;
									double X3 = array2[2].X;
									double Y3 = array2[2].Y;
									double X4 = array2[3].X;
									double Y4 = array2[3].Y;
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										X - num2, Y - num2,
										2.0 * num2, 2.0 * num2,
										180.0 - rotation, 90.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										X2 - num2, Y2 - num2,
										2.0 * num2, 2.0 * num2,
										90.0 - rotation, 90.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										X3 - num2, Y3 - num2,
										2.0 * num2, 2.0 * num2,
										270.0 - rotation, 90.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										X4 - num2, Y4 - num2,
										2.0 * num2, 2.0 * num2,
										0.0 - rotation, 90.0);
									LayerInfo.LayerPrimitive.FillPolygon(g, brush,
										new PointD[]
										{
											array2[4],
											array2[5],
											array2[7],
											array2[6]
										});
									LayerInfo.LayerPrimitive.FillPolygon(g, brush, new PointD[]
										{
											array2[8],
											array2[9],
											array2[11],
											array2[10]
										});
								}
							}
							else if (this.text_box._f369a_ && flag3)
							{
								RectangleD rectangleD3 = rectangleD;
								double num3 = rectangleD3.Height / 2.0;
								if (FTCompare._f3bf1_(rotation % 360.0, 0f) || FTCompare._f3bf1_(rotation, 180f))
								{
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										rectangleD3.X, rectangleD3.Y,
										rectangleD3.Height, rectangleD3.Height,
										90.0, 180.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										rectangleD3.Right - 2.0 * num3, rectangleD3.Y,
										rectangleD3.Height, rectangleD3.Height,
										270.0, 180.0);
									LayerInfo.LayerPrimitive.FillRectangle(g, brush,
										rectangleD3.X + num3, rectangleD3.Y,
										rectangleD3.Width - 2.0 * num3, rectangleD3.Height);
								}
								else
								{
									// Rotated stadium: indices 0 and 1 are the half-disk centers
									// and 2 to 5 the middle quad, taken in the order 2, 3, 5, 4.
									PointD[] array3 = FTMath.GetStadiumPoints(rectangleD, rectangleD3, num3, rotation);
									double X5 = array3[0].X;
									double Y5 = array3[0].Y;
									double X6 = array3[1].X;
									double Y6 = array3[1].Y;
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										X5 - num3, Y5 - num3,
										2.0 * num3, 2.0 * num3,
										90.0 - rotation, 180.0);
									LayerInfo.LayerPrimitive.FillPie(g, brush,
										X6 - num3, Y6 - num3,
										2.0 * num3, 2.0 * num3,
										270.0 - rotation, 180.0);
									LayerInfo.LayerPrimitive.FillPolygon(g, brush,
										new PointD[]
										{
											array3[2],
											array3[3],
											array3[5],
											array3[4]
										});
								}
							}
							else if (FTCompare._f4083_(rotation) || FTCompare._f4082_(rotation, 180.0))
							{
								LayerInfo.LayerPrimitive.FillRectangle(g, brush, rectangleD);
							}
							else
							{
								PointD[] array4 = FTObject._f3599_(rectangleD, rectangleD.Center, rotation);
								LayerInfo.LayerPrimitive.FillPolygon(g, brush, array4);
							}
						}
						// Text color precedence: a non-transparent options._f22ee_ wins.
						// Otherwise, with _fed1_ set, black text is drawn white. Otherwise the
						// color chosen above is kept.
						if (!FTCompare.AreColorsSame(options._f22ee_, Color.Transparent))
						{
							color = options._f22ee_;
						}
						else if (options._fed1_ && FTCompare.AreColorsSame(text_box.color, Color.Black))
						{
							color = Color.White;
						}
						this.text_box.Draw(g, origin,
							new SizeD(extent.Width, extent.Height),
							_f247_, _f248_, rotation, zoom, screen_offset, color,
							options._f37d6_, options._f37d7_);
					}
					else if (Layers != null)
					{
						// Layers are drawn in index order, so higher indices paint over lower
						// ones; hidden and null layers are skipped.
						for (int i = 0; i < Layers.Length; i++)
						{
							LayerInfo current = Layers[i];
							if (current != null && current.visible)
							{
								double num4 = _f247_;
								double num5 = _f248_;
								double rotation = this.rotation;
								// options is shared across layers, so _c1b0_ is reset for every
								// layer: the mapping for this layer's name, or null, never a
								// leftover value.
								if (options.TextMappings != null)
								{
									if (options.TextMappings.ContainsKey(current.name))
									{
										options._c1b0_ = options.TextMappings[current.name];
									}
									else
									{
										options._c1b0_ = null;
									}
								}
								PointD pointD = origin;
								try
								{
									// A "CAM" layer with exactly three primitives is drawn
									// unscaled and unrotated. Its origin is moved by (|scale| - 1)
									// * reference; for example, reference_x 10 with _f247_ = -2
									// moves X by 10.
									if (current.name == "CAM" && current.get_prim_count == 3)
									{
										pointD.X += Math.Abs(num4) * current.reference_x - current.reference_x;
										pointD.Y += Math.Abs(num5) * current.reference_y - current.reference_y;
										num5 = (num4 = 1.0);
										rotation = 0.0;
									}
									// A Blockly layer with one primitive draws a light gray box of
									// the component's extent, with a bold centered "Blockly" label
									// 8 units below the top. It then returns true at once,
									// skipping any later layers.
									if (current.name == FTConst.Blockly && current.get_prim_count == 1)
									{
										g.FillRectangle(Brushes.LightGray, new RectangleD(pointD * zoom + screen_offset, extent * zoom)._f332a_());
										StringFormat format = new StringFormat();
										format.Alignment = StringAlignment.Center;
										g.DrawString("Blockly", SharedResources.GetFont(g, SharedResources.default_font, 16.0 * zoom, FontStyle.Bold), Brushes.DarkSlateBlue, new PointD(pointD.X * zoom + screen_offset.X + extent.Width * zoom / 2.0, (pointD.Y + 8.0) * zoom + screen_offset.Y)._f332a_(), format);
										return true;
									}
								}
								catch
								{
									pointD = origin;
								}
								current.Draw(g, pointD, new PointD(extent.Width / 2.0, extent.Height / 2.0), num4, num5, rotation, zoom, screen_offset, options, color, options._f37dc_);
							}
						}
					}
					return this.Layers != null;
				}
				catch
				{
				}
				return false;
			}
			/// <summary>
			/// Sets basic_unit and _f37db_ on the static LayerInfo._f37de_ options, draws with
			/// them, then resets basic_unit to 1.0, _f37db_ to true and _f37dd_ to false, so the
			/// next caller starts from those values after a normal return.
			/// </summary>
			public bool Draw(Graphics g, double zoom, PointF screen_offset, double basic_unit, bool _f37db_ = true)
			{
				try
				{
					if (flag4) LayerInfo._f37de_._f37dd_ = true;
					LayerInfo._f37de_.basic_unit = basic_unit;
					LayerInfo._f37de_._f37db_ = _f37db_;
					bool result = Draw(g, zoom, screen_offset, LayerInfo._f37de_);
					LayerInfo._f37de_.basic_unit = 1.0;
					LayerInfo._f37de_._f37db_ = true;
					LayerInfo._f37de_._f37dd_ = false;
					return result;
				}
				catch
				{
				}
				return false;
			}


			/// <summary>
			/// Collects bounds relative to the component's center, applies scale, rotation, the
			/// optional 25-unit adjustment and padding, and finally translates by origin plus half
			/// the extent.
			/// </summary>
			public RectangleD GetRealExtent(LayerInfo.ExtentOptions options)
			{
				RectangleD result = default(RectangleD);

				// The ±1e12 sentinels let the first real layer bounds replace them through Min and
				// Max. A still-huge left edge later means no layer contributed.
				double num = 1.0E+12;
				double num2 = 1.0E+12;
				double num3 = -1.0E+12;
				double num4 = -1.0E+12;
				// Grouped graphics return the union of their members' extents as is, with no
				// scale, rotation or padding of their own. The running result is replaced rather
				// than combined while it still has zero width and height, so empty leading members
				// do not anchor the union at (0,0).
				if (parameterList != null)
				{
					foreach (object obj in parameterList)
					{
						ComponentGraphics componentGraphics = (ComponentGraphics)obj;
						RectangleD realExtent = componentGraphics.GetRealExtent(options);
						if (FTCompare._f4083_(result.Width) && FTCompare._f4083_(result.Height))
						{
							result = realExtent;
						}
						else
						{
							result.Combine(realExtent);
						}
					}
					return result;
				}
				// The text box starts as its full extent centered on (0,0). With _f37c9_ set and a
				// non-zero _f247_, the text is measured with its height temporarily multiplied by
				// |_f248_|, then restored.
				if (text_box != null)
				{

					double width = extent.Width;
					double height = extent.Height;
					num = -width / 2.0;
					num2 = -height / 2.0;
					num3 = num + width;
					num4 = num2 + height;
					if (options._f37c9_ && !FTCompare._f4083_(_f247_))
					{
						double height2 = text_box.height;
						text_box.height *= Math.Abs(_f248_);
						RectangleD rectangleD = text_box._f369e_(new PointD(num, num2));
						text_box.height = height2;

						// Dividing by |_f247_| brings the measured width back to unscaled units. A
						// narrower text trims the box on the side its alignment leaves empty.
						// Example: width 100, text 60, centered: 20 comes off each side, giving
						// -30 to 30.
						rectangleD.Width /= Math.Abs(_f247_);
						if (rectangleD.Width < width)
						{
							if (text_box._f2ff8_ == TextAlignHor.Left)
							{
								num3 = num + rectangleD.Width;
							}
							else if (text_box._f2ff8_ == TextAlignHor.Right)
							{
								num = num3 - rectangleD.Width;
							}
							else if (text_box._f2ff8_ == TextAlignHor.Center)
							{
								double num5 = (width - rectangleD.Width) / 2.0;
								num += num5;
								num3 -= num5;
							}
						}
					}
				}
				else
				{
					if (Layers != null)
					{
						// When any layer has primitives, empty layers are skipped so they cannot
						// widen the bounds; empty layers count only when every layer is empty.
						// "CAM" layers count only with _f37c8_ set.
						var all_layers_include_face = false;
						for (int j = 0; j < Layers.Length; j++)
							if (Layers[j] != null && Layers[j].get_prim_count > 0)
							{
								all_layers_include_face = true;
								break;
							}
						for (int i = 0; i < Layers.Length; i++)
						{
							LayerInfo current = Layers[i];
							if (current != null && current.visible)
							{
								if (all_layers_include_face && current.get_prim_count == 0) continue;
								if (!options._f37c8_ && current.name == "CAM") continue;
								RectangleD realExtent2 = current.GetRealExtent(options);
								num = Math.Min(num, realExtent2.X);
								num2 = Math.Min(num2, realExtent2.Y);
								num3 = Math.Max(num3, realExtent2.X + realExtent2.Width);
								num4 = Math.Max(num4, realExtent2.Y + realExtent2.Height);
							}
						}
					}
					// No layer contributed, so the extent collapses to a zero-sized rectangle at
					// the component's center.
					if (num >= 9.99999999999E+11)
					{
						double height = 0.0;
						num4 = height;
						num2 = height;
						num3 = height;
						num = height;
					}
				}
				num *= _f247_;
				num2 *= _f248_;
				num3 *= _f247_;
				num4 *= _f248_;
				// Rotations under 0.01 degrees in magnitude count as none, since for example
				// (int)(0.005 * 100) is 0. Otherwise all four corners go through _f3595_, with 1
				// for the x results and 0 for the y results, and the axis-aligned box around them
				// is taken.
				if ((int)(rotation * 100.0) != 0)
				{
					double x = FTObject._f3595_(1, rotation, num, num2);
					double y = FTObject._f3595_(0, rotation, num, num2);
					double x2 = FTObject._f3595_(1, rotation, num3, num4);
					double y2 = FTObject._f3595_(0, rotation, num3, num4);
					double x3 = FTObject._f3595_(1, rotation, num3, num2);
					double y3 = FTObject._f3595_(0, rotation, num3, num2);
					double x4 = FTObject._f3595_(1, rotation, num, num4);
					double y4 = FTObject._f3595_(0, rotation, num, num4);
					num = Math.Min(Math.Min(x, x2), Math.Min(x3, x4));
					num3 = Math.Max(Math.Max(x, x2), Math.Max(x3, x4));
					num2 = Math.Min(Math.Min(y, y2), Math.Min(y3, y4));
					num4 = Math.Max(Math.Max(y, y2), Math.Max(y3, y4));
				}
				else if (_f247_ < 0.0 || _f248_ < 0.0)
				{
					double num6 = Math.Min(num, num3);
					num3 = Math.Max(num, num3);
					num = num6;
					double num7 = Math.Min(num2, num4);
					num4 = Math.Max(num2, num4);
					num2 = num7;
				}
				// With _f37d8_ set and _f3605_.X above double.MinValue, the top edge is raised by
				// 25 units.
				if (options._f37d8_ && this._f3605_.X > double.MinValue)
				{
					num2 -= 25.0;
				}
				if (options._f37cb_)
				{
					num -= padding_left;
					num3 += _f362c_;
					num2 -= _f362d_;
					num4 += _f362e_;
				}
				// Converts center-relative bounds to absolute ones: the component's center is
				// origin plus half its extent.
				return new RectangleD(num + origin.X + extent.Width / 2.0, num2 + origin.Y + extent.Height / 2.0, num3 - num, num4 - num2);
			}

			public RectangleD GetRealExtent()
			{
				// Builds options with all seven constructor flags set to true.
				LayerInfo.ExtentOptions options = new LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
				return GetRealExtent(options);
			}
			public RectangleD GetRealExtentWithPadding()
			{
				LayerInfo.ExtentOptions options = new LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
				// The same as GetRealExtent(), plus the padding_left to _f362e_ margins on each side.
				options._f37cb_ = true;
				return GetRealExtent(options);
			}
			/// <summary>
			/// Plain data for a symbol variant and its choices; variant_value starts as an empty
			/// string rather than null.
			/// </summary>
			public class SymbolVariant : object
			{
				public string id;
				public string descr;
				public VariantOption[] options;
				public string variant_value = "";

				public class VariantOption : object
				{
					public string id;
					public string descr;
					public string show_layers;
					public string hide_layers;
					public bool hide_others;

					/// <summary>
					/// Returns descr passed through SharedResources.TransProg.
					/// </summary>
					public override string ToString()
					{
						return SharedResources.TransProg(descr);
					}
				}
			}

			public class PaddingValues
			{
				internal bool _f3626_;
				internal double left;
				internal double top;
				internal double right;
				internal double bottom;
			}

			public class _c1ad_
			{
				public class _c1ae_
				{
					public bool _f3662_;
					public string _f3664_;
					public string _f3665_;
					public FTKB.KBClass.FTParameter _f3666_;
					public string _f3667_;
					public string _f3668_;
					public long _f3669_;
					public string _f3663_
					{
						get
						{
							return _f3664_ + "." + _f3665_;
						}
					}
					/// <summary>
					/// The constructor's parameters do not map in order: c_dsg goes to _f3664_,
					/// c_var to _f3665_, j_dsg to _f3667_ and s_var to _f3668_. _f3666_ is left
					/// unset. _f3663_ joins them as, for example, "K1.out".
					/// </summary>
					public _c1ae_(long s_id, string s_var, string j_dsg, string c_dsg, string
						c_var, bool input)
					{
						_f3669_ = s_id;
						_f3664_ = c_dsg;
						_f3665_ = c_var;
						_f3667_ = j_dsg;
						_f3668_ = s_var;
						_f3662_ = input;
					}
				}

				public class _c1af_
				{
					public string _f3663_;
					public string description;
					public string _f3668_;
					public bool display;

					/// <summary>
					/// sv goes to _f3668_ and fs to _f3663_; display starts true.
					/// </summary>
					public _c1af_(string sv, string fs, string descr)
					{
						_f3663_ = fs;
						_f3668_ = sv;
						description = descr;
						display = true;
					}
				}

				public class _c1b0_
				{
					public string _f3663_;
					public string _f3668_;
					public bool display;
					public int _f366a_;

					/// <summary>
					/// Same mapping as _c1af_, with dy stored in _f366a_; display starts true.
					/// </summary>
					public _c1b0_(string sv, string fs, int dy)
					{
						_f3663_ = fs;
						_f3668_ = sv;
						_f366a_ = dy;
						display = true;
					}
				}
				public class _c1b1_ : object
				{
					public Type type;
					public string description;
					public string _f3668_;
					public string _f35a2_;
					public string value;
					/// <summary>
					/// The type name is matched case-insensitively; any name other than boolean,
					/// real or integer gives String. The two trailing strings are appended only
					/// when both are non-empty: val "5" with "0" and "10" becomes "5:0:10".
					/// </summary>
					public _c1b1_(string sv, string _f3da1_, string descr, string style
						, string val, string _f3ef_, string _f3f0_)
					{
						type = Type.String;
						switch (_f3da1_.ToLower())
						{
							case "boolean":
								type = Type.Boolean;
								break;
							case "real":
								type = Type.Real;
								break;
							case "integer":
								type = Type.Integer;
								break;
						}
						_f3668_ = sv;
						description = descr;
						_f35a2_ = style;
						value = val;
						if (!string.IsNullOrEmpty(_f3ef_) && !string.IsNullOrEmpty(_f3f0_))
						{
							value = value + ":" + _f3ef_ + ":" + _f3f0_;
						}
					}

					public enum Type
					{
						Boolean, Integer, Real, String
					}
				}
			}
			public partial class FTTextBox
			{
				public bool autoWrap;
				public bool ellipsis;
				public string _f22fc_;
				public string[] _f367e_;
				string[] textLines;
				public string[] linkNames;
				public long[] linkIds;
				public long[][] linkIdLists;
				public string[] _f1b43_;
				public bool _f3686_;
				public FTCircuit.TableLinkInfo TableLink;
				public FTCircuit.PartsListConfiguration PartsListSettings;
				public FTCircuit.TerminalDiagramSettings TerminalAssignmentDiagram;
				public FTCircuit.CableMapSettings CableMap;
				public FTCircuit.CableListSettings CableList;
				public FTCircuit.ConnectionListSettings ConnectionList;
				public FTCircuit.SwitchingTableSettings SwitchingElementsTable;
				public FTCircuit.FlexListSettings FlexList;
				public RichTextRenderer rich_text_renderer;
				public string pdf_link_text;
				public int pdf_link_page;
				public FontStyle _f242_;
				public bool _f368c_;
				public TextType text_type;
				TextDrawCache drawCache;

				public void InvalidateCache()
				{
					drawCache._f2e54_ = false;
					// This marks the cached rendering stale and flags TableLink for update.
					if (TableLink != null) TableLink.update = true;
				}

				/// <summary>
				/// A cached rendering can be reused only when the validity flag is set and zoom,
				/// both scales, rotation and color all match the values recorded in _fea4_, using
				/// FTCompare's comparisons.
				/// </summary>
				public bool IsCacheValid(double zoom, double comp_scale_x, double comp_scale_y, double comp_rot, Color color)
				{
					return _fea4_ != null && this.drawCache._f2e54_ &&
						FTCompare._f3bf1_(_fea4_.zoom, zoom) &&
						FTCompare._f3bf1_(_fea4_.comp_scale_x, comp_scale_x) &&
						FTCompare._f3bf1_(_fea4_.comp_scale_y, comp_scale_y) &&
						FTCompare.AreColorsSame(_fea4_.color, color) &&
						FTCompare._f3bf1_(_fea4_.comp_rot, comp_rot);
				}

				/// <summary>
				/// Splits on separator with StringHelper.QuotedSplit and returns each cell as
				/// {leading pad, trimmed text, trailing pad}. The pads are rebuilt as spaces of the
				/// same length through format alignment, so tabs become spaces. Example: "  ab |c"
				/// with '|' gives {"  ","ab"," "} and {"","c",""}.
				/// </summary>
				public static string[][] _f367b_(string line, char separator)
				{
					try
					{
						if (line.Contains(separator))
						{
							List<string[]> list = new List<string[]>();
							foreach (string text in StringHelper.QuotedSplit(line, separator, StringSplitOptions.None))
							{
								string text2 = text.TrimStart();
								string arg = string.Format("{0," + (text.Length - text2.Length) + "}", "");
								string text3 = text2.TrimEnd();
								string arg2 = string.Format("{0," + (text2.Length - text3.Length) + "}", "");
								list.Add(new string[]
								{
									arg,
									text3,
									arg2
								});
							}
							return list.ToArray();
						}
						// Without a separator there is one cell, trimmed of spaces and tabs only,
						// with empty pads. Any exception returns the untrimmed line as one cell.
						return new string[][]
						{
							new string[]
							{
								"",
								line.Trim(" \t".ToCharArray()),
								""
							}
						};
					}
					catch
					{

					}
					return new string[][]
					{
						new string[]
						{
							"",
							line,
							""
						}
					};
				}

				public string[] TextLines
				{
					get
					{
						return textLines;
					}
					set
					{
						// Assigning the same single line again keeps the cache. Any other
						// assignment, including an identical multi-line array, disposes the cached
						// bitmap and marks the cache stale.
						if (textLines != null && value != null && textLines.Length == value.Length && textLines.Length == 1 && textLines[0] == value[0])
						{
							return;
						}
						textLines = value;
						if (drawCache.cacheBitmap != null)
						{
							drawCache.cacheBitmap.Dispose();
							drawCache.cacheBitmap = null;
						}
						drawCache._f2e54_ = false;
					}
				}
				public string[] LinkNames
				{
					get
					{
						return linkNames;
					}
					// Re-keys link ids by name. Maps from old names to LinkIds and to LinkIdLists
					// are built when the lengths match, and a duplicate old name keeps its later
					// entry. Each new name then takes its old id, or -1 (and {-1} in the lists) if
					// unknown. Example: old ["A","B"] with [5,7] becomes [7,-1] for ["B","C"].
					set
					{
						Dictionary<string, long> dictionary = null;
						try
						{
							if (LinkIds != null && linkNames != null && LinkIds.Length == linkNames.Length)
							{
								dictionary = new Dictionary<string, long>(LinkIds.Length);
								for (int i = 0; i < LinkIds.Length; i++)
								{
									dictionary[linkNames[i]] = LinkIds[i];
								}
							}
						}
						catch
						{

						}
						Dictionary<string, long[]> dictionary2 = null;
						try
						{
							if (LinkIdLists != null && linkNames != null && LinkIdLists.Length == linkNames.Length)
							{
								dictionary2 = new Dictionary<string, long[]>(LinkIdLists.Length);
								for (int j = 0; j < LinkIdLists.Length; j++)
								{
									dictionary2[linkNames[j]] = LinkIdLists[j];
								}
							}
						}
						catch
						{

						}
						linkNames = value;
						try
						{
							// A null or empty new name array leaves LinkIds and LinkIdLists
							// unchanged.
							if (linkNames != null && linkNames.Length != 0)
							{
								if (dictionary != null)
								{
									LinkIds = new long[linkNames.Length];
									for (int k = 0; k < linkNames.Length; k++)
									{
										string key = linkNames[k];
										if (key != null && dictionary.ContainsKey(key))
										{
											LinkIds[k] = dictionary[key];
										}
										else
										{
											LinkIds[k] = -1L;
										}
									}
								}
								else
								{
									LinkIds = null;
								}
								if (dictionary2 != null)
								{
									LinkIdLists = new long[linkNames.Length][];
									for (int l = 0; l < linkNames.Length; l++)
									{
										string key2 = linkNames[l];
										if (key2 != null && dictionary2.ContainsKey(key2))
										{
											LinkIdLists[l] = dictionary2[key2];
										}
										else
										{
											LinkIdLists[l] = new long[]
											{
												-1L
											};
										}
									}
								}
								else
								{
									LinkIdLists = null;
								}
							}
						}
						catch
						{
							LinkIds = null;
							LinkIdLists = null;
						}
					}
				}
				public long[] LinkIds
				{
					get
					{
						return linkIds;
					}
					set
					{
						linkIds = value;
					}
				}
				public long[][] LinkIdLists
				{
					get
					{
						// Built lazily as one-element arrays from LinkIds and then cached, so
						// later changes to LinkIds do not reach it until it is reset to null.
						if (linkIdLists == null && LinkIds != null)
						{
							linkIdLists = new long[LinkIds.Length][];
							for (int i = 0; i < LinkIds.Length; i++)
							{
								linkIdLists[i] = new long[]
								{
									LinkIds[i]
								};
							}
						}
						return linkIdLists;
					}
					set
					{
						linkIdLists = value;
					}
				}

				public bool IsRtf
				{
					get
					{
						// RTF is recognized only as a single line that starts with "{\rtf" and
						// ends with "}".
						try { return TextLines != null && TextLines.Length == 1 && TextLines[0] != null && TextLines[0].StartsWith("{\\rtf") && TextLines[0].EndsWith("}"); } catch { }
						return false;
					}
				}
				/// <summary>
				/// Every text type shares text_type, so setting one of these flags to false resets
				/// it to Normal even when a different type was active; setting IsFlexList = false
				/// on linked text makes it Normal.
				/// </summary>
				public bool IsLinkedText
				{
					get
					{
						return text_type == FTTextBox.TextType._e191_;
					}
					set
					{
						if (value)
						{
							text_type = FTTextBox.TextType._e191_;
							return;
						}
						text_type = FTTextBox.TextType.Normal;
					}
				}
				public bool _f368f_
				{
					get
					{
						return text_type == FTTextBox.TextType._ec8_;
					}
					set
					{
						if (value)
						{
							text_type = FTTextBox.TextType._ec8_;
							return;
						}
						text_type = FTTextBox.TextType.Normal;
					}
				}
				public bool IsTerminalAssignmentDiagram
				{
					get
					{
						return text_type == FTTextBox.TextType.TerminalAssignmentDiagram;
					}
					set
					{
						if (value)
						{
							text_type = FTTextBox.TextType.TerminalAssignmentDiagram;
							return;
						}
						text_type = FTTextBox.TextType.Normal;
					}
				}
				/// <summary>
				/// Same pattern as the other type flags: true selects FlexList, false falls back to
				/// Normal.
				/// </summary>
				public bool IsFlexList
				{
					get
					{
						return text_type == FTTextBox.TextType.FlexList;
					}
					set
					{
						if (value)
						{
							text_type = FTTextBox.TextType.FlexList;
							return;
						}
						text_type = FTTextBox.TextType.Normal;
					}
				}
			}
		}
	}

}
