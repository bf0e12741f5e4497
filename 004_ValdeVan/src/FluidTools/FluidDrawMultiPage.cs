/*
 * Paints a library browser page. A recursive walk over an FTTreeNode hierarchy draws each node as
 * a header row with tree lines, an expand glyph and a label, then lays out the node's circuits as
 * a wrapping grid of thumbnail bitmaps with captions. The vertical position is passed through
 * every recursive call by the ref yOffset, and the indentation by the ref depth. Most steps have
 * two visual styles, switched by whether WebLibraryView is active. Thumbnails are rendered once,
 * cached on circuit.circuit_popupMenuStrip.bmp and drawn only where they meet the clip rectangle
 * R, and each cell's screen rectangle is written back to draw_rect in the select modes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;

namespace FluidTools
{
	public partial class FluidDrawMultiPage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Draws one node and its subtree starting at yOffset and advances yOffset past everything
		/// drawn, so the caller's next node lands below it; depth is raised around each child call
		/// and restored afterwards, so it is back at its entry value on return.
		/// </summary>
		private void DrawTree( GalriVia.FTTreeNode tree,
			Graphics g,
			System.Drawing.Rectangle R,
			Point offset,
			bool show_default_designations,
			ref int yOffset,
			ref int depth
			)
		{
			// Holds the instance lock for the whole walk. Monitor locks are reentrant, so the
			// recursive calls below do not block on it. Any exception is swallowed by the catch at
			// the end and drawing simply stops for this branch.
			lock (this)
			{
			try
			{
				// When the browser background is black, freshly rendered thumbnails get their
				// black pixels turned white further down so the drawing stays visible.
				bool MakeBlack = GalriVia.FTCompare.IsEqualTo(_f3cd_.BackColor, System.Drawing.Color.Black);

				// Scale factor for the web view's label font and text box height, and part of the
				// extra row spacing used there.
				Double SYMBOL_ZOOM = 1.15;
				Pen mouse_over_pen = GalriVia.SharedResources.selected_pen;
				Pen mouse_over_pen_thick = GalriVia.SharedResources.selected_pen_thick;
				Pen mouse_over_pen_hightlight = GalriVia.SharedResources.selected_pen_hightlight;
				Pen t_pen = GalriVia.SharedResources.t_pen;
				Pen t_pen_hightlight = GalriVia.SharedResources.t_pen_hightlight;
				SolidBrush folder_brush = GalriVia.SharedResources.folder_brush;
				SolidBrush part_brush = GalriVia.SharedResources.part_brush;

				SolidBrush font_brush = GalriVia.SharedResources.font_brush;

				SolidBrush font_brush_hightlight = GalriVia.SharedResources.font_brush_hightlight;

				SolidBrush blue_sky_brush = GalriVia.SharedResources.blue_sky_brush;
				Pen technical_line_p = GalriVia.SharedResources.technical_line_p;
				SolidBrush highlight_brush = GalriVia.SharedResources.highlight_brush;
				Pen selection_pen = GalriVia.SharedResources.selection_pen;
				SolidBrush box_brush = GalriVia.SharedResources.box_brush;

				Pen technical_line_p_hightlight = GalriVia.SharedResources.technical_line_p_hightlight;

				SolidBrush topright_frame_brush = GalriVia.SharedResources.topright_frame_brush;

				if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView))
				{
					t_pen = GalriVia.SharedResources.opposite_technical_line_p;
				}

				SolidBrush paper_brush = GalriVia.SharedResources.paper_brush;

				// Every pixel size below is multiplied by this factor; the worked examples assume
				// 1.0.
				double dpi_scale = _f12f0_;

				// Gray pens from darker to lighter, used for the web view's drop shadow: the
				// darker ones sit nearest the thumbnail.
				Pen[] colors2 = new Pen[]
				  {
					GalriVia.SharedResources.GetPen(Color.FromArgb(236,236,236), 2.0 * dpi_scale),
					GalriVia.SharedResources.GetPen(Color.FromArgb(239,239,239), 2.0 * dpi_scale),
					GalriVia.SharedResources.GetPen(Color.FromArgb(242,242,242), 2.0 * dpi_scale),
					GalriVia.SharedResources.GetPen(Color.FromArgb(245,245,245), 2.0 * dpi_scale),
					GalriVia.SharedResources.GetPen(Color.FromArgb(248,248,248), 2.0 * dpi_scale),
					GalriVia.SharedResources.GetPen(Color.FromArgb(251,251,251), 2.0 * dpi_scale)
				  };

				// Counts the circuits whose drawing was attempted for this node; a non-zero count
				// makes the code after the loop advance yOffset past the last thumbnail row.
				int iii = 0;
				// Gap between thumbnail cells: 2 px, or 14 px in the web view.
				int hmargin = (int)(2 * dpi_scale);
				if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView))
				{
					hmargin += (int)(12 * dpi_scale);
				}
				// Target size of the symbol inside a cell, which is the cell size _f12f1_ minus
				// the gap; with _f12f1_ = 80 and a gap of 2 this is 78.
				int pic_size = (int)(_f12f1_ * dpi_scale) - hmargin;
				int vmargin = (int)(16 * dpi_scale);
				// Indent of this row's glyph and label, one vmargin (16 px) per level: depth 3 at
				// a scale of 1.5 gives 3 × 24 = 72.
				int _x_of_component = depth * vmargin;

				// Unless _f12d9_ or _f12da_ is set, component nodes and symbols_and_templates
				// nodes are not drawn at all; the next line hides component nodes whenever _f12d9_
				// is off.
				if (tree == null || (!_f12d9_ && !_f12da_ && (tree.is_component || tree.node_type == GalriVia.FTTreeNode.eNodeType.symbols_and_templates)))
					return;

				if (!_f12d9_ && tree.is_component) return;

				// With a search term entered, a node is skipped when
				// Check_Whether_Component_Contains_Text returns true for it.
				if (!string.IsNullOrWhiteSpace(textBoxSearch.Text) && Check_Whether_Component_Contains_Text(tree)) return;

				if (!tree.visible) return;

				Rectangle draw_rect;
				int jj;

				if (
					tree.text != null && tree.Parent != null && !tree.not_component
					)
				{
					// Only nodes that have text, have a parent and are not marked not_component
					// get a header row. The root, which has no parent, draws none, and its
					// children start directly at yOffset. The row spans the full client width and
					// is 21 px high.
					tree.draw_rect = new System.Drawing.Rectangle(offset.X, yOffset + offset.Y, _f3cd_.ClientSize.Width - 1, (int)(21 * dpi_scale));

					if (!SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView))
					{
						// The row background is left unfilled while the node is being dragged in
						// delete mode; in every other case it is filled with the folder or part
						// brush and then overlaid with the highlight brush when the node equals
						// _f12ec_.
						if (_fdbf_ != EditMode.delete || dragNode != tree)
						{
							if (tree.is_folder == true)
							{
								g.FillRectangle(folder_brush, tree.draw_rect);
							}
							else
							{
								g.FillRectangle(part_brush, tree.draw_rect);
							}

							if (_f12ec_ == tree)
							{
								g.FillRectangle(highlight_brush, tree.draw_rect);
							}

						}

						g.DrawRectangle(t_pen, tree.draw_rect);
						// Draws one vertical guide per ancestor level at x = 9 + level × 16. At
						// depth 2 these are at x = 9 and x = 25, and the horizontal connector then
						// runs from 26 to 35 at the row's mid height of 10.
						if (depth > 0)
						{
							for (jj = 0; jj < depth; ++jj)
							{
								g.DrawLine(t_pen,
									(new GalriVia.PointD((4 * dpi_scale) + jj * vmargin + (5 * dpi_scale) + offset.X, yOffset + (2 * dpi_scale) + offset.Y))._GetPoint(),
									(new GalriVia.PointD((4 * dpi_scale) + jj * vmargin + (5 * dpi_scale) + offset.X, yOffset + (2 * dpi_scale) + (17 * dpi_scale) + offset.Y))._GetPoint());
							}
							g.DrawLine(t_pen,
								(new GalriVia.PointD((4 * dpi_scale) + _x_of_component - vmargin + (6 * dpi_scale) + offset.X, yOffset + (5 * dpi_scale) + (5 * dpi_scale) + offset.Y))._GetPoint(),
								(new GalriVia.PointD((4 * dpi_scale) + _x_of_component - vmargin + (6 * dpi_scale) + (9 * dpi_scale) + offset.X, yOffset + (5 * dpi_scale) + (5 * dpi_scale) + offset.Y))._GetPoint());
						}


					}

					// Font height scales with the row: a 21 px row gives a font of about 8.1.
					var ww = tree.draw_rect.Height / 2.6;
					var text_string = tree.text;
					// Labels starting with "~" are passed through TransProg when
					// showTranslationIdents is set; other labels are shown as stored.
					if (showTranslationIdents)
					{
						if (text_string.StartsWith("~"))
						{
							text_string = SharedResources.TransProg(text_string);
						}
							
					}

					// The first branch, chosen for a left-to-right program language with no
					// right-to-left characters in the label, passes TextAlign.Right; the other
					// branch passes TextAlign.Left. Both start the text 18 px past the indent.
					if (SharedResources.IsLeftToRightLanguage(SharedResources.language_program) && !GalriVia.FTString.IsAnyCharacterRightToLeft(text_string))
					{
						if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == false)
						{
							GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g, null, font_brush, (18 * dpi_scale) + _x_of_component + offset.X, (double)(yOffset + offset.Y), tree.draw_rect.Width - _x_of_component - (18 * dpi_scale), tree.draw_rect.Height, GalriVia.SharedResources._FontName, ww, TextAlign.Right, TextVerticalAlign.Center, tree.is_folder == true ? FontStyle.Regular : FontStyle.Bold, text_string, true, true);
						}
						else
						{
							// Web-view labels ignore the shared font brush: folders are dark gray
							// and other nodes blue, in Tahoma at 1.15 times the size and shifted
							// up by 4 px.
							var web_brush = new SolidBrush(tree.is_folder == true ? Color.FromArgb(51, 51, 51) : Color.FromArgb(0, 145, 220));
							GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g, null, web_brush, (18 * dpi_scale) + _x_of_component + offset.X, (double)(yOffset + offset.Y - (4 * dpi_scale)), tree.draw_rect.Width - _x_of_component - (18 * dpi_scale), tree.draw_rect.Height * SYMBOL_ZOOM, GalriVia.SharedResources._FontName_Tahoma, (ww * SYMBOL_ZOOM), TextAlign.Right, TextVerticalAlign.Center, FontStyle.Regular, text_string, true, true);
						}
					}
					else
					{
						if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == false)
						{
							GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g, null, font_brush, (18 * dpi_scale) + _x_of_component + offset.X, (double)(yOffset + offset.Y), tree.draw_rect.Width - _x_of_component - (18 * dpi_scale), tree.draw_rect.Height, GalriVia.SharedResources._FontName, ww, TextAlign.Left, TextVerticalAlign.Center, tree.is_folder == true ? FontStyle.Regular : FontStyle.Bold, text_string, true, true);
						}
						else
						{
							var web_brush = new SolidBrush(tree.is_folder == true ? Color.FromArgb(51, 51, 51) : Color.FromArgb(0, 145, 220));
							GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g, null, web_brush, (18 * dpi_scale) + _x_of_component + offset.X, (double)(yOffset + offset.Y - (4 * dpi_scale)), tree.draw_rect.Width - _x_of_component - (18 * dpi_scale), tree.draw_rect.Height * SYMBOL_ZOOM, GalriVia.SharedResources._FontName_Tahoma, (ww * SYMBOL_ZOOM), TextAlign.Left, TextVerticalAlign.Center, FontStyle.Regular, text_string, true, true);
						}
					}

					// Classic view draws a 10 px box with a minus sign at the indent; folders also
					// get the vertical stroke, which turns it into a plus.
					if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == false)
					{
						GalriVia.RectangleD rd = new GalriVia.RectangleD((4 * dpi_scale) + _x_of_component + offset.X, yOffset + (5 * dpi_scale) + offset.Y, 10 * dpi_scale, 10 * dpi_scale);
						Rectangle r = rd.ToRectangle();
						g.FillRectangle(box_brush, r);
						g.DrawRectangle(t_pen, r);
						g.DrawLine(mouse_over_pen,
							(new GalriVia.PointD((4 * dpi_scale) + _x_of_component + (2 * dpi_scale) + offset.X, yOffset + (5 * dpi_scale) + (5 * dpi_scale) + offset.Y))._GetPoint(),
							(new GalriVia.PointD((4 * dpi_scale) + _x_of_component + (2 * dpi_scale) + (6 * dpi_scale) + offset.X, yOffset + (5 * dpi_scale) + (5 * dpi_scale) + offset.Y))._GetPoint());
						// The plus stroke is drawn only for folders.
						if (tree.is_folder == true)
						{
							g.DrawLine(mouse_over_pen,
							(new GalriVia.PointD((4 * dpi_scale) + _x_of_component + (5 * dpi_scale) + offset.X, yOffset + (5 * dpi_scale) + (2 * dpi_scale) + offset.Y))._GetPoint(),
							(new GalriVia.PointD((4 * dpi_scale) + _x_of_component + (5 * dpi_scale) + offset.X, yOffset + (5 * dpi_scale) + (2 * dpi_scale) + (6 * dpi_scale) + offset.Y))._GetPoint());
						}
					}
					else
					{
						// Web view draws a chevron instead of a box. At x = 0 the glyph spans
						// q_left = 4 to q_right = 14 and q_top ≈ 2.3 to q_bottom ≈ 12.3. Folders
						// get a right-pointing shape made of two strokes that meet at the center.
						Pen web_pen = SharedResources.GetPen(tree.is_folder == true ? Color.FromArgb(51, 51, 51) : Color.FromArgb(0, 145, 220), 2.0);
						double q_left = (4 * dpi_scale) + _x_of_component + (2 * dpi_scale) + offset.X - (2 * dpi_scale);
						double q_top = yOffset + (2 * SYMBOL_ZOOM * dpi_scale) + (2 * dpi_scale) + offset.Y - (2 * dpi_scale);
						double q_right = (4 * dpi_scale) + _x_of_component + (2 * dpi_scale) + (6 * dpi_scale) + offset.X + (2 * dpi_scale);
						double q_bottom = yOffset + (2 * SYMBOL_ZOOM * dpi_scale) + (2 * dpi_scale) + (6 * dpi_scale) + offset.Y + (2 * dpi_scale);
						if (tree.is_folder == true)
						{
							g.DrawLine(web_pen,
							(new GalriVia.PointD(q_left, q_top))._GetPoint(),
							(new GalriVia.PointD((q_left + q_right) / 2, (q_top + q_bottom) / 2))._GetPoint());
							
							g.DrawLine(web_pen,
							(new GalriVia.PointD(q_left, q_bottom))._GetPoint(),
							(new GalriVia.PointD((q_left + q_right) / 2, (q_top + q_bottom) / 2))._GetPoint());
						}
						else
						{
							// Non-folders get a downward V, moved left by a quarter of the width:
							// Math.Round(2.5) gives 2 under banker's rounding, so the V spans 2 to
							// 12.
							int q_hh = (int)Math.Round((q_right - q_left) / 4.0);
							q_left -= q_hh;
							q_right -= q_hh;
							g.DrawLine(web_pen,
							(new GalriVia.PointD(q_left, (q_top + q_bottom) / 2))._GetPoint(),
							(new GalriVia.PointD((q_left + q_right) / 2, q_bottom))._GetPoint());

							g.DrawLine(web_pen,
							(new GalriVia.PointD(q_right, (q_top + q_bottom) / 2))._GetPoint(),
							(new GalriVia.PointD((q_left + q_right) / 2, q_bottom))._GetPoint());
						}
					}

					// In the web view, a non-folder that has circuits gets a blue underline.
					// yOffset is advanced 6 px, the line is drawn 21 px below that, and yOffset is
					// advanced another 6 px, which also moves the checkbox drawn next down by
					// those first 6 px.
					if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == true && tree.is_folder == false && tree.Circuits  != null && tree.Circuits.Count > 0)
					{						
						yOffset += (int)(6 * dpi_scale);
						draw_rect = new System.Drawing.Rectangle(offset.X, yOffset + offset.Y, _f3cd_.ClientSize.Width - 1, (int)(21 * dpi_scale));
						Pen pen = SharedResources.GetPen(Color.FromArgb(0, 145, 220));
						g.DrawLine(pen, new Point(tree.draw_rect.Left, draw_rect.Bottom), new Point(tree.draw_rect.Right, draw_rect.Bottom));

						yOffset += (int)(6 * dpi_scale);
					}

					// In _f12d9_ mode a square checkbox sits at the right edge of the row.
					// symbols_and_templates nodes show a cross, select_file_tree nodes show a
					// tick, and all other nodes show a filled square.
					if (_f12d9_)
					{
						var dw = tree.draw_rect.Height - 2 * (double)dpi_scale;
						GalriVia.RectangleD rd = new GalriVia.RectangleD(tree.draw_rect.Width - dw - (2 * dpi_scale) + offset.X, yOffset + (1 * dpi_scale) + offset.Y, dw, dw);
						Rectangle r = rd.ToRectangle();

						g.FillRectangle(box_brush, r);
						g.DrawRectangle(t_pen, r);

						if (tree.node_type == GalriVia.FTTreeNode.eNodeType.symbols_and_templates)
						{
							r.Inflate(new GalriVia.Size(-4 * dpi_scale, -4 * dpi_scale)._GetSize());

							g.DrawLine(_f12d6_, r.Left, r.Top, r.Right, r.Bottom);
							g.DrawLine(_f12d6_, r.Right, r.Top, r.Left, r.Bottom);
						}
						else
							if (tree.node_type == GalriVia.FTTreeNode.eNodeType.select_file_tree)
						{
							r.Inflate(new GalriVia.Size(-4 * dpi_scale, -4 * dpi_scale)._GetSize());

							g.DrawLine(_f12d7_, r.Left, r.Top + r.Height / 2, r.Left + r.Width / 2, r.Bottom);
							g.DrawLine(_f12d7_, r.Left + r.Width / 2, r.Bottom, r.Right, r.Top);
						}
						else
						{
							r.Inflate(new GalriVia.Size(-4 * dpi_scale, -4 * dpi_scale)._GetSize());

							g.FillRectangle(_f12d8_, r);
						}
					}
					// A header row always takes 26 px of vertical space, 5 px more than the 21 px
					// rectangle it fills.
					yOffset += (int)(26 * dpi_scale);
					
				}
				
				// Circuits and child nodes are both handled inside this branch, so a node whose
				// is_folder is true stops after its header row.
				if (tree.is_folder != true)
				{
					if (tree.Circuits != null && tree.Circuits.Count > 0)
					{
						// Cells are laid out left to right starting at the gap, and each cell is
						// _f12f1_ square.
						int x = hmargin;
						foreach (GalriVia.FTCircuit circuit in tree.Circuits)
						{
							// A circuit is shown when _f12d9_ or _f12da_ is set or its
							// UltraContextMenu_1 flag is clear, and only if UltraContextMenu_2 is
							// clear and it has a Components list.
							if (_f12d9_ || _f12da_ || !circuit.circuit_popupMenuStrip.UltraContextMenu_1)
							{
								if (!circuit.circuit_popupMenuStrip.UltraContextMenu_2 && circuit.Components != null)
								{
									// Wraps to a new row when the cell plus its gap would pass the
									// client width. With 80 px cells, a gap of 2 and a width of
									// 300, cells go at 2, 84 and 166, and the next one at 248
									// would end at 330, so it moves to x = 2 one row lower. The
									// web view adds room for the two-line caption.
									if (x + _f12f1_ * dpi_scale + (hmargin) > _f3cd_.ClientSize.Width)
									{
										yOffset += (int)(_f12f1_ * dpi_scale) + (hmargin);
										if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == true)
										{
											yOffset += (int)(18 * SYMBOL_ZOOM * dpi_scale);

										}
										x = hmargin;
									}

									// over-ride circuit bounds with actual page-browser rectangle
									Rectangle rect = new System.Drawing.Rectangle(x + offset.X, yOffset + offset.Y, (int)(_f12f1_ * dpi_scale), (int)(_f12f1_ * dpi_scale));
									try
									{
										// Counted before drawing, so a circuit whose drawing
										// throws still makes the row height advance after the
										// loop.
										++iii;

										// Hit rectangles are stored only in no-edit mode (0) or
										// select mode, so other edit modes keep the rectangles
										// from the last such paint.
										if (_fdbf_ == 0 || _fdbf_ == EditMode.select)
										{
											circuit.circuit_popupMenuStrip.draw_rect = rect;
										}

										GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.ComponentGraphicsBounds b = new GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.ComponentGraphicsBounds(true, true, true, true, true, true, true);

										GalriVia.RectangleD b_try = circuit.GetRealExtent(b);

										// Ratio of the target symbol size to the larger side of
										// the circuit's real extent; it only decides which last
										// argument goes to ToBitmap.
										double scale_fac = pic_size / Math.Max(b_try.Width, b_try.Height);

										// In the web view the caption is drawn below the cell, so
										// the visibility test uses a rectangle twice the cell
										// height to catch a caption that is on screen while its
										// thumbnail is not.
										Rectangle rZoomDetection = rect;

										if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == true)
										{
											rZoomDetection.Height *= 2;
										}
										if (R.IntersectsWith(rZoomDetection) == true && circuit.circuit_popupMenuStrip.visible)
										{
											// The thumbnail is rendered only when no cached bitmap
											// exists; later paints reuse it until it is set back
											// to null.
											if (circuit.circuit_popupMenuStrip.bmp == null)
											{
												// Passes 0 as the last argument when the symbol must
												// shrink below the current dpi scale to fit, and the
												// dpi scale otherwise.
												circuit.circuit_popupMenuStrip.bmp = circuit.ToBitmap(g, (int)(_f12f1_ * dpi_scale), (int)(_f12f1_ * dpi_scale), scale_fac < SharedResources.dpi_scale ? 0d : SharedResources.dpi_scale);

												if (circuit.circuit_popupMenuStrip.bmp != null)
												{
													// White becomes transparent so the bitmap blends
													// with whatever background is behind it.
													circuit.circuit_popupMenuStrip.bmp.MakeTransparent(System.Drawing.Color.White);
													// Swaps black for white in a new bitmap and disposes
													// the old one only if the swap produced a result; if
													// it fails or returns null, the transparent original
													// stays cached.
													if (MakeBlack)
													{
														try
														{
															Bitmap tempClone = GalriVia.BitmapTools.ReplaceColor(circuit.circuit_popupMenuStrip.bmp, Color.Black, Color.White);
															if(tempClone != null)
															{
																circuit.circuit_popupMenuStrip.bmp.Dispose();
																circuit.circuit_popupMenuStrip.bmp = tempClone;
															}
														}
														catch {}
													}
												}
											}
											// If drawing the cached bitmap throws, the cache is
											// cleared so the next paint renders it again.
											try
											{
												if (circuit.circuit_popupMenuStrip.bmp != null)
												{
													g.DrawImage(circuit.circuit_popupMenuStrip.bmp, rect);
												}										
											}
											catch { circuit.circuit_popupMenuStrip.bmp = null; }

											try
											{
												if (show_default_designations && !string.IsNullOrEmpty(circuit.file_name))
												{
													// Integer division happens before scaling: a cell 80
													// px high gives 80 / 8 = 10, times the dpi scale.
													double font_height = (rect.Height / 8) * dpi_scale;
													string sg_string = "";
													SolidBrush font_brush_temp = font_brush;
													FontStyle fontStyle_temp = FontStyle.Regular;

													// The designation is drawn whenever
													// ShowAllDesignations is on, and otherwise only when
													// the symbol's designation differs from its
													// reference name.
													bool is_modified = ParentWnd.LibraryOptions.ShowAllDesignations;

													if (SharedResources.SymbolSpecification != null)
													{
														// Tries the bare file name first, then retries with
														// every underscore-digits group removed, so
														// "relay_12" is looked up as "relay".
														var temp_file_name = Path.GetFileNameWithoutExtension(circuit.file_name);
														if(!SharedResources.SymbolSpecification.ContainsKey(temp_file_name))
														{
															temp_file_name = Regex.Replace(temp_file_name, @"_\d+", "");
														}
														if (SharedResources.SymbolSpecification.ContainsKey(temp_file_name))
														{
															GalriVia._SymbolFileSpecificationInformation spec = SharedResources.SymbolSpecification[temp_file_name];
															
															// With the German flag set and an OSEKName present,
															// only OSEKName is compared and the else-if is
															// skipped. Otherwise designation_2 is compared when
															// the EN81346_2 option is on, and designation_1 when
															// it is off.
															bool bool_symbolNameIsEqualReferenceDesignation = true;
															if (SharedResources.IsGermanFlag && !string.IsNullOrEmpty(spec.OSEKName))
															{
																 if (spec.designation != spec.OSEKName)
																{
																	bool_symbolNameIsEqualReferenceDesignation = false;
																}
															}
																
															else if (GalriVia.Options.ProgramOptions.ReferenceDesignationEN81346_2.Value 
															         && spec.designation != spec.designation_2 
															         || !GalriVia.Options.ProgramOptions.ReferenceDesignationEN81346_2.Value 
															         && spec.designation != spec.designation_1)
															{
																bool_symbolNameIsEqualReferenceDesignation = false;
															}
															
															// A differing designation is drawn bold in the
															// highlight brush and forces the overlay on.
															if (!bool_symbolNameIsEqualReferenceDesignation)
															{
																font_brush_temp = font_brush_hightlight;
																fontStyle_temp = FontStyle.Bold;
																is_modified = true;
															}
															sg_string = spec.designation;
														}
													}

													// With ShowAllDesignations on but no matching
													// specification, sg_string is still empty, so an
													// empty string is drawn.
													if (is_modified)										
													{											
														GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g,
															null, font_brush_temp, x + offset.X - (2 * dpi_scale), (double)(yOffset + offset.Y),
															(_f12f1_ * dpi_scale), 20 * dpi_scale, GalriVia.SharedResources._FontName,
															font_height, TextAlign.Right, TextVerticalAlign.Top,
															fontStyle_temp,
															sg_string,
															true, true);
													}
												}
											}
											catch { } // If drawing superimposed page text fails, skip it.

											// fill the comment box with white, as graphics background may not be completely white.
											if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == false)
											{
												// Covers the bottom 12 px of the cell, a height that
												// is not dpi-scaled, before the caption is drawn
												// there.
												g.FillRectangle(paper_brush, new System.Drawing.Rectangle(rect.X, rect.Y + rect.Height - 12, rect.Width, 12));
											}
											// Selected circuits, and circuits in state _f12df_,
											// get the highlight fill and selection frame drawn
											// over their thumbnail.
											if (circuit.circuit_popupMenuStrip.state == Selected || circuit.circuit_popupMenuStrip.state == _f12df_)
											{
												g.FillRectangle(highlight_brush, rect);
												g.DrawRectangle(selection_pen, rect);
											}

											// The corner box measures _f12d5_ px. It shows a cross
											// when UltraContextMenu_1 is set and a tick otherwise,
											// mirroring the filter on UltraContextMenu_1 above.
											// The 4 px inset is not scaled.
											if (_f12d9_)
											{
												int min_w = _f12d5_;

												RectangleD wrd = new GalriVia.RectangleD(rect.Right - min_w, rect.Top, min_w, min_w);
												Rectangle wr = wrd.ToRectangle();

												g.FillRectangle(box_brush, wr);
												g.DrawRectangle(t_pen, wr);

												if (circuit.circuit_popupMenuStrip.UltraContextMenu_1)
												{
													wr.Inflate(-4, -4);
													g.DrawLine(_f12d6_, wr.X, wr.Y, wr.Right, wr.Bottom);
													g.DrawLine(_f12d6_, wr.X, wr.Bottom, wr.Right, wr.Top);
												}
												else
												{
													wr.Inflate(-4, -4);
													g.DrawLine(_f12d7_, wr.X, wr.Y + wr.Height / 2, wr.Left + wr.Width / 2, wr.Bottom);
													g.DrawLine(_f12d7_, wr.Left + wr.Width / 2, wr.Bottom, wr.Right, wr.Top);
												}
											}

											// Falls back to the file name with its extension when
											// the description is null or empty.
											string default_designation_string = circuit.description;
											if (default_designation_string is null || default_designation_string.Length < 1)
											{
												default_designation_string = Path.GetFileName(circuit.file_name);
											}

											if (showTranslationIdents)
											{
												if (default_designation_string.StartsWith("~"))
												{
													default_designation_string = SharedResources.TransProg(default_designation_string);
												}
													
											}											

											// The classic caption is centered across the cell 15
											// px above the bottom of the symbol area; the web
											// caption is 1.3 times larger, about 8.7.
											double ff = 6.7 * dpi_scale;

											if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == false)
											{

												GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g,
													null, font_brush, x - hmargin + offset.X + (2 * dpi_scale), yOffset + pic_size - 15 * dpi_scale + offset.Y,
													(_f12f1_ * dpi_scale), 20 * dpi_scale, GalriVia.SharedResources._FontName,
													ff, TextAlign.Center, TextVerticalAlign.Center,
													FontStyle.Regular,
													default_designation_string,
													true, true);
											}
											else
											{
												
												ff = ff * 1.3;

												// Caption width is the cell plus 4 scaled px minus 2
												// unscaled px, so with 80 px cells at a scale of 1
												// it is 82.
												double maxW = (_f12f1_ * dpi_scale) + (4 * dpi_scale) - 2;
												var strV = default_designation_string.Split(" ".ToCharArray());
												if (strV.Length != 0)
												{
													Font font_name = SharedResources.GetFont(g, GalriVia.SharedResources._FontName, ff, FontStyle.Regular);
													var defaultSymbolSize = new SizeF((float)Math.Abs(maxW) * 10, (float)Math.Abs(ff) * 10);
													StringFormat string_format = new StringFormat();
													string_format.Alignment = StringAlignment.Near;
													string first_line = "";
													string test_str = "";

													// split the text and continue on a second line once the first one is full
													foreach (string word in strV)
													{
														// The measuring box is ten times the allowed width
														// and font height so the measurement is not wrapped
														// or clipped by GDI+.
														SizeF line_size = g.MeasureString(first_line + " " + word, font_name, defaultSymbolSize, string_format);
														// Words join the first line while it still fits, and
														// the first word always does. After the first word
														// that overflows, every later word goes to the
														// second line, even a short one. Each line keeps a
														// leading space from the concatenation.
														if (test_str.Length < 1 && (first_line.Length < 1 || line_size.Width < maxW))
														{
															first_line = first_line + " " + word;
														}
														else
														{
															test_str = test_str + " " + word;
														}
													}

													GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g,
													null, font_brush, x + offset.X, yOffset + pic_size + hmargin + offset.Y + (2 * dpi_scale),
													maxW, 40 * dpi_scale, GalriVia.SharedResources._FontName_Tahoma,
													ff, TextAlign.Left, TextVerticalAlign.Top,
													FontStyle.Regular,
													first_line,
													true, true);
													// A second line is drawn only when some word
													// overflowed, placed one font height plus 5 px below
													// the first line.
													if (test_str.Length > 0)
													{
														GalriVia.FTComponent.ComponentGraphics.ComponentGraphics.TextPainter.DrawString(g,
														null, font_brush, x + offset.X, yOffset + pic_size + ff + (5 * dpi_scale) + hmargin + offset.Y + (2 * dpi_scale),
														maxW, 40 * dpi_scale, GalriVia.SharedResources._FontName_Tahoma,
														ff, TextAlign.Left, TextVerticalAlign.Top,
														FontStyle.Regular,
														test_str,
														true, true);
													}
												}
											}
										}
									}
									catch { }


									// This test uses the plain cell rectangle, without the doubled
									// height used for the thumbnail test.
									if (R.IntersectsWith(rect))
									{
										if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == true)
										{
											
											var temp_x = rect.Left;
											var temp_right = rect.Right;
											var temp_y = rect.Top;
											var temp_bottom = rect.Bottom;

											g.DrawLine(colors2[2], (new GalriVia.PointD(temp_x, temp_y))._GetPointF(),
												(new GalriVia.PointD(temp_x, temp_bottom))._GetPointF());

											g.DrawLine(colors2[2], (new GalriVia.PointD(temp_x, temp_y))._GetPointF(),
												(new GalriVia.PointD(temp_right, temp_y))._GetPointF());

											// The shadow is five one-pixel steps down and right,
											// from colors2[0] at 236 nearest the cell out to
											// colors2[4] at 248, and it fades toward the
											// background.
											for (int jjw = 1; jjw < 6; jjw++)
											{
												g.DrawLine(colors2[jjw - 1], (new GalriVia.PointD(temp_right + jjw * dpi_scale, temp_y + jjw * dpi_scale))._GetPointF(),
												(new GalriVia.PointD(temp_right + jjw * dpi_scale, temp_bottom + jjw * dpi_scale))._GetPointF());

												g.DrawLine(colors2[jjw - 1], (new GalriVia.PointD(temp_x + jjw * dpi_scale, temp_bottom + jjw * dpi_scale))._GetPointF(),
												(new GalriVia.PointD(temp_right + jjw * dpi_scale, temp_bottom + jjw * dpi_scale))._GetPointF());
											}
										}

										g.DrawRectangle(t_pen, rect);
									}
									x += (int)(_f12f1_ * dpi_scale) + (hmargin);
								}
							}
						}// end foreach circuit


						// Moves below the last thumbnail row, with 2 px more than the row step
						// used when wrapping; in the web view it also leaves room for the caption.
						if (iii > 0)
						{
							yOffset += ((int)(_f12f1_ * dpi_scale) + (hmargin) + 2);
							if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == true) 
							{
								yOffset += (int)(14 * SYMBOL_ZOOM * dpi_scale);
							}

						}

						// In the web view a blue separator is drawn 6 px below the grid and
						// followed by another 6 px gap. It appears only for nodes that have
						// circuits, because it sits inside that branch.
						if (SharedResources.IsViewMode(SharedResources.ViewMode.WebLibraryView) == true && tree.is_folder == false)
						{
							yOffset += (int)(6 * dpi_scale);
							draw_rect = new System.Drawing.Rectangle(offset.X, yOffset + offset.Y, _f3cd_.ClientSize.Width - 1, (int)(21 * dpi_scale));
							Pen pen = SharedResources.GetPen(Color.FromArgb(0, 145, 220));
							g.DrawLine(pen, new Point(tree.draw_rect.Left, draw_rect.Top), new Point(tree.draw_rect.Right, draw_rect.Top));

							yOffset += (int)(6 * dpi_scale);
						}
					
					}
					// Children are drawn one level deeper, each starting at the yOffset the
					// previous sibling left behind.
					if (tree.TreeNodes != null)
					{
						foreach (GalriVia.FTTreeNode subnode in tree.TreeNodes)
						{
							++depth;
							DrawTree(subnode, g, R, offset, show_default_designations, ref yOffset, ref depth);
							--depth;
						}
					}
				}

			}
			catch
			{
			}
			}
		}// end drawtree
												  
		/// <summary>
		/// Nothing is painted here and the base implementation is not called, so no background fill
		/// runs before the form's own paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}
	}

} // end namespace FluidTools
