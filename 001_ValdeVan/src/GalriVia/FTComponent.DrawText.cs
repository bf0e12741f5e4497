/*
 * Lays out, draws and measures text for a layer primitive with System.Drawing. _f3730_ optionally
 * breaks each line into pieces that fit the box width, splits every line on tabs into table cells
 * and sizes each column by its widest cell. It then draws an optional background strip, lattice
 * lines and each cell through _f36fe_ and _f3704_, storing the measurements in the caller's
 * TextDrawCache and marking it with the box size and font height. DrawString is a single aligned
 * draw call. _f373a_ measures the instance's TextLines under syncRoot and returns a box placed
 * around a point according to alignment and the signs of text_stretch and text_height.
 */
using System;
using System.Collections.Generic;

namespace GalriVia
{
	//Class that represents a component object
	public partial class FTComponent : FTObject, System.Collections.IEnumerable
	{
		public partial class ComponentGraphics
		{
			/**** Structs ****/
			public partial class LayerInfo 
			{
				public partial struct LayerPrimitive
				{
					public static void _f3730_(System.Drawing.Graphics e, System.Drawing.Drawing2D.Matrix myMatrix,
					System.Drawing.SolidBrush brush, double x1, double y1, double w, double h, string font_name, double height, TextAlignHor hAlign, TextAlignVer vAlign,
					System.Drawing.FontStyle attribs, string[] text, ref FTTextBox.TextDrawCache draw_cache, bool do_stretch, bool ldots, bool do_wrap, double offsetX, double offsetY,
					System.Drawing.Color latticeColor, System.Drawing.Color backColor, double lattice_thickness, int[] fixedWidths)
					{
						// A null or empty line array leaves the graphics untouched.
						if (text == null || text.Length < 1) return;
						// If the _f3bf1_ check of height, w or h against zero holds, nothing is
						// drawn.
						if (FTCompare._f3bf1_(height, 0f) || FTCompare._f3bf1_(w, 0f) || FTCompare._f3bf1_(h, 0f)) return;

						// Wrapping builds a new line array in temp; if anything throws before the
						// end, the empty catch leaves the original text in use.
						if (do_wrap)
						{
							try
							{
								System.Drawing.StringFormat format = new System.Drawing.StringFormat();
								System.Drawing.Font font = null;

								format.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;

								//get font
								font = SharedResources.GetFont(e, font_name, Math.Abs(height), attribs);
								List<string> temp = new List<string>();
								//list of lines to draw
								foreach (string line in text)
								{
									if (TextDirection.IsAnyCharacterRightToLeft(line))
									{
										format.FormatFlags |= System.Drawing.StringFormatFlags.DirectionRightToLeft;
									}
									else
									{
										format.FormatFlags &= ~System.Drawing.StringFormatFlags.DirectionRightToLeft;
									}


									// Width is compared with |w| because a negative w only mirrors
									// the box; a line narrower than that is kept whole.
									if (e.MeasureString(line, font).Width < Math.Abs(w))
									{
										temp.Add(line);
									}
									else
									{
										// Greedy break: each piece starts with one character and
										// grows by one character until it measures at least |w| or
										// the input runs out.
										string line_rest = line;
										while (line_rest.Length > 0)
										{
											string lt = line_rest.Substring(0, 1);
											line_rest = line_rest.Substring(1);
											// last_space ends up as the index of the latest space
											// inside lt, because new_count counts the characters
											// appended after the first one; a space in the first
											// position is never tracked.
											int last_space = -1;
											int new_count = 0;

											while (true)
											{
												// With no space to break at, the piece keeps the
												// character that made it too wide, so a piece can be
												// at least |w| wide.
												if (e.MeasureString(lt, font).Width >= Math.Abs(w) || line_rest.Length < 1)
												{
													if (last_space > 0 && line_rest.Length > 0) //If there is a space and its not the last character
													{
														// Example: lt "ab cd" too wide with last_space 2
														// gives piece "ab" and puts "cd" back in front of
														// line_rest; the space itself is dropped.
														line_rest = lt.Substring(last_space + 1) + line_rest;
														lt = lt.Substring(0, last_space);
														last_space = -1;
													}
													temp.Add(lt);
													break;
												}
												else
												{
													string nc = line_rest.Substring(0, 1);
													lt += nc;
													line_rest = line_rest.Substring(1);
													new_count++;
													if (nc == " ") last_space = new_count;
												}
											}
										}
									}
								}
								text = temp.ToArray();
							}
							catch { }
						}

						//Do this if zoom level is negative, since we need to mirror the text we draw
						float mirror = 1;
						// A negative height is turned positive and mirror becomes -1, which later
						// flips the Y direction of rows and of the transform.
						if (height < 0)
						{
							height = -height;
							mirror = -1;
						}

						//cache invalid?
						draw_cache._f2e54_ = draw_cache._f2e54_ && draw_cache.w == w && draw_cache.h == h && draw_cache.height == height;
						// On a mismatch the cached bitmap is disposed and released.
						if (!draw_cache._f2e54_ && draw_cache.cacheBitmap != null)
						{
							draw_cache.cacheBitmap.Dispose();
							draw_cache.cacheBitmap = null;
						}
						// Because the flag is cleared here, every later check of it in this call
						// sees false, so widths, sizes and scales are measured again and written
						// into draw_cache.
						draw_cache._f2e54_ = false;

						try
						{
							//get font
							System.Drawing.StringFormat format = new System.Drawing.StringFormat();
							System.Drawing.Font font = null;
							if (hAlign == TextAlignHor.Left) format.Alignment = System.Drawing.StringAlignment.Near;
							else if (hAlign == TextAlignHor.Right) format.Alignment = System.Drawing.StringAlignment.Far;
							else format.Alignment = System.Drawing.StringAlignment.Center;

							//number of lines
							int lineCount = text.Length;

							// LineAlignment is set only for a single line; with several lines it
							// keeps its default and rows are placed by textY instead.
							if (lineCount == 1)
							{
								if (vAlign == TextAlignVer.Top) format.LineAlignment = System.Drawing.StringAlignment.Near;
								else if (vAlign == TextAlignVer.Bottom) format.LineAlignment = System.Drawing.StringAlignment.Far;
								else format.LineAlignment = System.Drawing.StringAlignment.Center;
							}

							//number of tab columns
							int columnCount = 0;

							//now tokenize by tabs
							List<string[]> cells = new List<string[]>(lineCount);

							string[] columns;
							// A null line becomes one empty cell, and columnCount becomes the
							// largest number of tab cells on any line.
							for (int line = 0; line < lineCount; line++)
							{
								if (text[line] == null)
									columns = new string[] { "" };
								else
								{
									columns = text[line].Split('\t');
								}

								cells.Add(columns);
								if (columns.Length > columnCount) columnCount = columns.Length;
							}

							//since now we are arranging in a table, we might need to extend
							//the width of the table overflowing the boxes width.
							//so, keep a list of the max width for each column
							float[] columnWidths = new float[columnCount];

							format.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;

							// The layout area passed to _f36fe_ is ten times the box in each
							// direction.
							System.Drawing.SizeF layoutSize = new System.Drawing.SizeF((float)Math.Abs(w) * 10, (float)Math.Abs(h) * 10);

							/**** Read avg sizes ****/
							if (!draw_cache._f2e54_)
							{
								font = SharedResources.GetFont(e, font_name, height, attribs);

								// Each column width is the widest measured cell in that column at
								// the positive font height.
								foreach (string[] cols in cells)
								{
									for (int col = 0; col < cols.Length; col++)
									{
										System.Drawing.SizeF size = e.MeasureString(cols[col], font);
										if (size.Width > columnWidths[col]) columnWidths[col] = size.Width;
									}
								}
							}
							//If LDOTS is TRUE check the width array and alter the column widths to 
							//make the shape draw normally instead of cutting off the text.
							try
							{
								{
									// With ldots and one fixed width per column, each positive
									// entry replaces the measured width; zero or negative entries
									// keep the measured one.
									if (ldots && fixedWidths != null && fixedWidths.Length == columnCount)
									{
										for (int col = 0; col < columnCount; col++)
										{
											if (fixedWidths[col] > 0)
												columnWidths[col] = fixedWidths[col];
										}
									}
								}
							}
							catch { }
							/**** avg size ****/
							System.Drawing.SizeF totalSize;
							if (!draw_cache._f2e54_)
							{
								//sum of avg widths
								totalSize = new System.Drawing.SizeF(0, 0);
								// Only the width is summed; for example column widths 30 and 50
								// give a total of 80, and the height stays 0.
								for (int col = 0; col < columnCount; col++) totalSize.Width += columnWidths[col];

								//store in cache
								draw_cache.total_size = totalSize;
							}
							else
								totalSize = draw_cache.total_size;

							//matrix, to be used
							System.Drawing.Drawing2D.GraphicsState save_state = null;
							bool ownMatrix = false;
							// sx is -1 when w and the total width have opposite signs, so a
							// negative box width mirrors the text horizontally.
							double sx = Math.Sign(w / totalSize.Width);
							// A transform is built only when the _f3bf1_ checks say sx or mirror
							// differs from 1.
							if (!FTCompare._f3bf1_(sx, 1f) || !FTCompare._f3bf1_(mirror, 1f))
							{
								System.Drawing.Drawing2D.Matrix matrix = null;

								// Without a caller matrix a new identity matrix is used and the
								// graphics state is saved; otherwise a clone of myMatrix is
								// changed, and the finally block puts myMatrix back.
								if (myMatrix == null) { matrix = new System.Drawing.Drawing2D.Matrix(); ownMatrix = true; }
								else matrix = myMatrix.Clone();

								// With Prepend order, points are first moved by (-x1, -y1), then
								// scaled, then moved back, so the flip is about (x1, y1): with sx
								// -1 a point at x1+10 lands at x1-10.
								matrix.Translate((float)x1, (float)y1, System.Drawing.Drawing2D.MatrixOrder.Prepend);
								matrix.Scale((float)sx, mirror, System.Drawing.Drawing2D.MatrixOrder.Prepend);
								matrix.Translate((float)-x1, (float)-y1, System.Drawing.Drawing2D.MatrixOrder.Prepend);

								//apply matrix
								if (ownMatrix)
									save_state = e.Save();
								e.Transform = matrix;
							}

							try
							{
								/**** Fill background ****/
								if (!FTCompare.AreColorsSame(backColor, System.Drawing.Color.Transparent))
								{
									// Only one strip, |w| wide and one row tall, is filled at the
									// top, and only when the row height is under four times the
									// font height; for example h 100 over 5 lines needs a height
									// above 5.
									if (Math.Abs(h / lineCount) < height * 4)
									{ //draw only for small fonts, otherwise skip stripes
										System.Drawing.SolidBrush backBrush = SharedResources.GetBrush(backColor);
										double fillX = x1, fillY = y1;
										if (hAlign == TextAlignHor.Center) fillX -= w / 2;
										if (hAlign == TextAlignHor.Right) fillX -= w;
										FillRectangle(e, backBrush, (float)fillX, (float)fillY, (float)Math.Abs(w), (float)Math.Abs(h / lineCount));
									}
								}


								/**** Draw lattice ****/
								if (!FTCompare.AreColorsSame(latticeColor, System.Drawing.Color.Transparent))
								{
									System.Drawing.Pen latticePen = SharedResources.GetPen(latticeColor, lattice_thickness);
									// A horizontal line is drawn at each row boundary after the
									// first row, stepping by one row height in the mirrored Y
									// direction; the line above a row whose text starts with ¶ is
									// skipped.
									double lineY = y1 + mirror * (h / lineCount);
									for (int line = 1; line < lineCount; line++)
									{
										//Do not draw a line through any rows containing a page break
										if (text[line] == null || !text[line].StartsWith("¶"))
											DrawLine(e, latticePen, (float)x1, (float)lineY, (float)(x1 + Math.Abs(w)), (float)lineY);
										lineY += mirror * (h / lineCount);
									}

									// Column boundaries are placed in proportion to column widths:
									// widths 30 and 50 in a box 160 wide put the single divider at
									// x1 + 60.
									double columnX = x1 + (columnWidths[0] / totalSize.Width) * Math.Abs(w);
									for (int col = 1; col < columnCount; col++)
									{
										DrawLine(e, latticePen, (float)columnX, (float)y1, (float)columnX, (float)(y1 + Math.Abs(h)));
										columnX += (columnWidths[col] / totalSize.Width) * Math.Abs(w);
									}
								}


								/**** Delta text pos for rotation ****/
								if (!FTCompare._f4083_(offsetX) || !FTCompare._f4083_(offsetY))
								{
									// Offsets become multiples of half the measured "Wg" size: an
									// offsetX of 1 with "Wg" 20 wide moves the text by 10.
									System.Drawing.SizeF charSize = e.MeasureString("Wg", font);

									offsetX *= charSize.Width / 2;
									offsetY *= charSize.Height / 2;
								}

								/**** Draw text pieces ****/
								double columnOffset = 0;
								for (int col = 0; col < columnCount; col++)
								{
									// Column width in box units keeps the sign of w; with the
									// numbers above, 30 / 80 × 160 gives 60.
									double columnWidth = columnWidths[col] / totalSize.Width * w; //new column width

									double[][] charWidths;
									double[] scales;
									if (draw_cache._f2e54_)
									{
										charWidths = draw_cache.char_widths;
										scales = draw_cache.scale;
									}
									else
									{
										if (font == null) font = SharedResources.GetFont(e, font_name, height, attribs);

										charWidths = new double[lineCount][];
										scales = new double[lineCount];

										for (int line = 0; line < lineCount; line++)
										{
											// Only non-empty cells get widths and a scale; other
											// rows keep a null width array and a scale of 0.
											if (cells[line].Length > col && cells[line][col].Length > 0)
											{
												double[] widths;
												// Without do_stretch a scale from _f36fe_ above 1 is
												// capped at 1, so text can shrink to fit but never
												// grows.
												scales[line] = _f36fe_(e, columnWidth, hAlign, cells[line][col], font, format, layoutSize, sx, out widths);
												if (!do_stretch && scales[line] > 1)
												{
													scales[line] = 1;
												}
												charWidths[line] = widths;
											}
										}

										//cache now
										draw_cache.char_widths = charWidths;
										// These fields are overwritten for every column, so after
										// the loop the cache holds the arrays of the last column.
										draw_cache.scale = scales;
									}

									if (!draw_cache._f2e54_ || draw_cache.cacheBitmap == null)
									{
										//font
										if (font == null)
											font = SharedResources.GetFont(e, font_name, height, attribs);

										// A single line starts at the top, at mirror × h for
										// Bottom or half of that for Center; several lines always
										// start at y1.
										double textY = y1;
										if (lineCount == 1)
										{
											if (vAlign == TextAlignVer.Bottom) textY += mirror * h;
											else if (vAlign == TextAlignVer.Center) textY += (mirror * h) / 2;
										}

										//print from top to bottom
										double textX = x1 + columnOffset;
										for (int line = 0; line < lineCount; line++)
										{
											if (cells[line].Length > col && cells[line][col].Length > 0)
											{
												string cellText = cells[line][col];
												// A cell holding only one character has a ¶ drawn as
												// a space.
												if (cellText.Length == 1)
												{
													// Replace pilcrow (¶) with space if its a column
													cellText = cellText.Replace("¶", " ");
												}
												// The cell's natural width is the sum of its
												// per-character widths from _f36fe_.
												double textWidth = charWidths[line][0];
												for (int i = 1; i < cellText.Length; i++) textWidth += charWidths[line][i];

												//if cutoff, put three dots
												if (ldots)
												{
													try
													{
														// Cutting starts only above 10% over the column
														// width. Example: column 50, eight characters 10
														// wide each; the loop first exceeds 50 at i 6, so
														// with visible text the cell becomes its first four
														// characters plus "..." and is measured again.
														if (cellText.Length > 1 && textWidth > columnWidth * 1.1)
														{
															textWidth = charWidths[line][0];
															for (int i = 1; i < cellText.Length; i++)
															{
																if (textWidth > Math.Abs(columnWidth))
																{
																	// The cut is made at the first character past the
																	// column width. HasVisibleText decides whether the last two
																	// characters are replaced with dots or the text is
																	// simply cut. The cell is then measured again so
																	// that the widths match the shortened text.
																	if (i > 2 && HasVisibleText(cellText))
																		cellText = cellText.Substring(0, i - 2) + "...";
																	else
																		cellText = cellText.Substring(0, i);

																	scales[line] = _f36fe_(e, columnWidth, hAlign, cellText, font,
																	format, layoutSize, sx, out charWidths[line]);
																	break;
																}
																textWidth += charWidths[line][i];
															}
														}
													}
													catch { }
												}

												// For right-to-left cells Near and Far are swapped,
												// so a left-aligned cell is anchored with Far under
												// the right-to-left flag.
												if (TextDirection.IsAnyCharacterRightToLeft(cellText))
												{
													format.FormatFlags |= System.Drawing.StringFormatFlags.DirectionRightToLeft;
													if (hAlign == TextAlignHor.Left) format.Alignment = System.Drawing.StringAlignment.Far;
													else if (hAlign == TextAlignHor.Right) format.Alignment = System.Drawing.StringAlignment.Near;
													else format.Alignment = System.Drawing.StringAlignment.Center;
												}
												else
												{
													format.FormatFlags &= ~System.Drawing.StringFormatFlags.DirectionRightToLeft;
													if (hAlign == TextAlignHor.Left) format.Alignment = System.Drawing.StringAlignment.Near;
													else if (hAlign == TextAlignHor.Right) format.Alignment = System.Drawing.StringAlignment.Far;
													else format.Alignment = System.Drawing.StringAlignment.Center;
												}

												// Every cell in a column starts at the same textX;
												// the drawn width passed is the natural width times
												// the row scale.
												_f3704_(e, brush, textX + offsetX, textY + offsetY, w, //NOT columnWidth
												textWidth * scales[line],
												hAlign, cellText, font, format, charWidths[line], scales[line]);
											}

											// Rows advance by one row height, upward when
											// mirrored, including rows with empty cells.
											textY += mirror * (h / lineCount);
										}

										// Columns always advance by the absolute width; a negative
										// w is handled by the flipping transform rather than by
										// moving left.
										columnOffset += Math.Abs(columnWidth);
									}
								}

							}
							finally
							{
								//restore state
								if (save_state != null) e.Restore(save_state);
								else if (myMatrix != null)
									e.Transform = myMatrix;
							}

							// Only a run that did not throw records w, h and the positive height
							// for the comparison at the start of the next call.
							draw_cache._f2e54_ = true;
							draw_cache.w = w;
							draw_cache.h = h;
							draw_cache.height = height;

						}
						catch { }
					}

					public static void DrawString(System.Drawing.Graphics e, System.Drawing.Brush brush, double x, double y, string font_name, double height,
					TextAlignHor hAlign, TextAlignVer vAlign, System.Drawing.FontStyle attribs, string text)
					{
						// When _f3376_ is set the call draws nothing.
						if (_f3376_) return;
						try
						{
							System.Drawing.Font font = SharedResources.GetFont(e, font_name, height, attribs);
							System.Drawing.StringFormat format = new System.Drawing.StringFormat();

							if (hAlign == TextAlignHor.Left) format.Alignment = System.Drawing.StringAlignment.Near;
							else if (hAlign == TextAlignHor.Right) format.Alignment = System.Drawing.StringAlignment.Far;
							else format.Alignment = System.Drawing.StringAlignment.Center;

							if (vAlign == TextAlignVer.Top) format.LineAlignment = System.Drawing.StringAlignment.Near;
							else if (vAlign == TextAlignVer.Bottom) format.LineAlignment = System.Drawing.StringAlignment.Far;
							else format.LineAlignment = System.Drawing.StringAlignment.Center;

							// Alignment is relative to the single point (x, y), since no layout
							// rectangle is given.
							e.DrawString(text, font, brush, (float)x, (float)y, format);
						}
						catch { }
					}

					public RectangleD _f373a_(PointD point)
					{
						// Without lines an empty rectangle is returned and no fields are changed.
						if (TextLines == null) return new RectangleD();

						// The lock guards the instance fields w, h, x1, y1 and _f987_, which this
						// method overwrites.
						lock (syncRoot)
						{
							try
							{
								// Without a reference device, a shared 1000 × 100 bitmap is
								// created once and reused as the measuring surface.
								if (SharedResources.reference_device == null && SharedResources.measure_bitmap == null)
								{
									SharedResources.measure_bitmap = new System.Drawing.Bitmap(1000, 100);
								}

								// The measuring Graphics is disposed after use; the shared bitmap
								// or device is kept.
								using (System.Drawing.Graphics graphics = SharedResources.reference_device == null ?
									System.Drawing.Graphics.FromImage(SharedResources.measure_bitmap)
									: SharedResources.reference_device.CreateGraphics())
								{
									// The font uses |text_height|, because the sign of text_height
									// only affects vertical anchoring below.
									System.Drawing.Font font = SharedResources.GetFont(graphics, font_name, Math.Abs(text_height), _f242_);
									// Size is reset before measuring, so if no font is found the
									// result has zero size at the previous x1 and y1.
									w = 0;
									h = 0;

									if (font != null)
									{
										//get string format
										System.Drawing.StringFormat format = new System.Drawing.StringFormat();
										if (_f2ff8_ == TextAlignHor.Left) format.Alignment = System.Drawing.StringAlignment.Near;
										else if (_f2ff8_ == TextAlignHor.Right) format.Alignment = System.Drawing.StringAlignment.Far;
										else format.Alignment = System.Drawing.StringAlignment.Center;

										if (_f2ff7_ == TextAlignVer.Top) format.LineAlignment = System.Drawing.StringAlignment.Near;
										else if (_f2ff7_ == TextAlignVer.Center) format.LineAlignment = System.Drawing.StringAlignment.Center;
										else if (_f2ff7_ == TextAlignVer.Bottom) format.LineAlignment = System.Drawing.StringAlignment.Far;

										//calculate size of bounding box, add it to original rectangle, update
										int lineCount = TextLines.Length;
										// _f987_ receives one stretched width per line, and w
										// becomes the widest of them.
										_f987_ = new double[lineCount];

										for (int i = 0; i < lineCount; i++)
										{
											System.Drawing.SizeF sf = graphics.MeasureString(TextLines[i], font);
											// Line widths are multiplied by |text_stretch|, so a
											// negative value only flips the alignment below and
											// never gives a negative width.
											_f987_[i] = sf.Width * Math.Abs(text_stretch);

											if (_f987_[i] > w) w = _f987_[i];
											h += sf.Height;
											// Between lines, extra spacing of (line_stretch - 1) × 0.4
											// × the line height is added. A value of 1 adds
											// nothing, and values below 1 pull the lines closer
											// together.
											if (i < lineCount - 1) h += (line_stretch - 1) * sf.Height * 0.4;
										}

										double px = point.X;
										double py = point.Y;

										//apply justify and alignment
										if (text_stretch >= 0 && _f2ff8_ == TextAlignHor.Left
											|| text_stretch < 0 && _f2ff8_ == TextAlignHor.Right) x1 = px;
										else if (text_stretch >= 0 && _f2ff8_ == TextAlignHor.Right
											|| text_stretch < 0 && _f2ff8_ == TextAlignHor.Left) x1 = px - w;
										else x1 = px - w / 2;

										// In the same way, a negative text_height swaps the top
										// and bottom anchoring of y1.
										if (text_height >= 0 && _f2ff7_ == TextAlignVer.Top
											|| text_height < 0 && _f2ff7_ == TextAlignVer.Bottom) y1 = py;
										else if (text_height >= 0 && _f2ff7_ == TextAlignVer.Bottom
											|| text_height < 0 && _f2ff7_ == TextAlignVer.Top) y1 = py - h;
										else y1 = py - h / 2;
									}

									return new RectangleD(x1, y1, w, h);
								}
							}
							catch { }
						}

						// Reached when measuring throws; an empty rectangle is returned.
						return new RectangleD();
					}

					public bool Draw(System.Drawing.Graphics g, PointD ori_point, PointD ref_point,
					double factorX, double factorY, double rotation, double zoom, System.Drawing.PointF offset, ExtentOptions options)
					{
						// Forwards to the longer Draw overload, filling its extra arguments with
						// new PointD(), 1, 1 and 0.
						return Draw(g, ori_point, ref_point, new PointD(), 1, factorX, 1, factorY, 0, rotation, zoom, offset, options);
					}
				}
			}
		}
	}
}
