/*
 * Converts, inspects and rewrites System.Drawing bitmaps. Raw pixels are copied in and out with
 * LockBits. The class picks a format from a file extension, traces outline polygons from runs of
 * non-white pixels, reduces 24bpp images to indexed formats, makes grayscale copies, swaps exact
 * colors and shrinks image files to JPEG in place. The hatch path runs GetHatchPolygons, then
 * FindNextHatchPoint with VisitedMap, ConnectUncoveredSegment, MergePolygons and SimplifyPolygon
 * in that order. Static state links some calls: color_map exists only while ReduceColorDepth runs,
 * and value and bitCount carry a partly packed output byte from one pixel to the next.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace GalriVia
{
	public static partial class ImageUtils
	{
		/// <summary>
		/// Cache from a color's ARGB value to a palette index, read and filled by
		/// GetNearestPaletteIndex. ReduceColorDepth creates it on entry and sets it to null before
		/// returning, so it is non-null only during that call.
		/// </summary>
		private static Dictionary<int,byte> color_map;
		/// <summary>
		/// Number of bits already packed into value, from 0 to 8. Every path that writes value out
		/// resets it to 0. Because the field is static, every caller of ReduceColorDepth or
		/// SetIndexedPixel shares it.
		/// </summary>
		private static int bitCount = 0;
		/// <summary>
		/// The output byte being assembled. Each new index is shifted in at the low end, so the
		/// earliest pixel ends up in the highest bits.
		/// </summary>
		private static byte value = 0;

		/// <summary>
		/// Matches the extension without regard to case by upper-casing it first, so a leading dot
		/// (".png") matches nothing and returns false. The out value is preset to Bmp and keeps
		/// that value on every false return. A null ext throws inside the try and also ends in
		/// false.
		/// </summary>
		public static bool TryGetImageFormat(string ext, out ImageFormat format)
		{
			format = ImageFormat.Bmp;
			try
			{
				ext = ext.ToUpper();
				if (ext == "BMP")
				{
					format = ImageFormat.Bmp;
				}
				else if (ext == "GIF")
				{
					format = ImageFormat.Gif;
				}
				else if (ext == "PNG")
				{
					format = ImageFormat.Png;
				}
				else if (ext == "TIF" || ext == "TIFF")
				{
					format = ImageFormat.Tiff;
				}
				else if (ext == "JPG" || ext == "JPEG")
				{
					format = ImageFormat.Jpeg;
				}
				else if (ext == "WMF")
				{
					format = ImageFormat.Wmf;
				}
				else
				{
					return false;
				}

				return true;
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// Copies the whole locked bitmap, row padding included, so the result is Stride * Height
		/// bytes. For example, a 10x5 24bpp image has 30 bytes of pixels per row but a stride of
		/// 32, giving 160 bytes. The caller's buffer is reused only when its length is exactly that
		/// size; otherwise a new array is returned. Any exception yields null.
		/// </summary>
		public static byte[] GetPixelData(Bitmap srcImage, byte[] buffer)
		{
			try
			{
				int w = srcImage.Width;
				int h = srcImage.Height;
				BitmapData bmpData = srcImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, srcImage.PixelFormat);
				int length = bmpData.Stride * h;
				// Rebuilds the same address as Scan0 through a 64-bit or 32-bit conversion that
				// matches the process size.
				IntPtr ptr = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
				if (buffer == null || buffer.Length != length)
				{
					buffer = new byte[length];
				}
				System.Runtime.InteropServices.Marshal.Copy(ptr, buffer, 0, length);
				srcImage.UnlockBits(bmpData);
				return buffer;
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Same copy as the overload above, but it always allocates a fresh Stride * Height array
		/// and returns null on any exception.
		/// </summary>
		public static byte[] GetPixelData(Bitmap srcImage)
		{
			try
			{
				int w = srcImage.Width;
				int h = srcImage.Height;
				BitmapData bmpData = srcImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, srcImage.PixelFormat);
				int length = bmpData.Stride * h;
				IntPtr ptr = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
				byte[] values = new byte[length];
				System.Runtime.InteropServices.Marshal.Copy(ptr, values, 0, length);
				srcImage.UnlockBits(bmpData);
				return values;
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Builds a bitmap from tightly packed pixel data with no row padding. The data's bit
		/// length must equal width * height * bits per pixel, or null is returned. Each source row
		/// (data.Length / height bytes) is copied to its own destination row at row * Stride. For
		/// example, 10x5 24bpp data is 150 bytes, and rows of 30 bytes land at offsets 0, 32, 64
		/// and so on. A null data array throws inside the try and returns null.
		/// </summary>
		public static Bitmap GetBitmap(byte[] data, int width, int height, System.Drawing.Imaging.PixelFormat pixel_format)
		{
			try
			{
				if ((data.Length * 8) == width * height * SharedResources.PixelFormatToBits(pixel_format))
				{
					System.Drawing.Bitmap img = new System.Drawing.Bitmap(width, height, pixel_format);
					BitmapData bmpData = img.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, img.PixelFormat);
					IntPtr ptr = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
					int rowBytes = data.Length / height;
					for (int row = 0; row < height; row++)
					{
						System.Runtime.InteropServices.Marshal.Copy(data, row * rowBytes, IntPtr.Add(ptr, row * bmpData.Stride), rowBytes);
					}
					img.UnlockBits(bmpData);
					return img;
				}
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Needs a 24bpp layout, because each pixel is read as 3 bytes in B, G, R order at y*stride
		/// + x*3. The method returns null for a null image or fewer than two runs. Otherwise the
		/// result mixes simplified outline polygons with two-point hatch segments.
		/// </summary>
		public static System.Drawing.Point[][] GetHatchPolygons(Bitmap srcImage)
		{
			if (srcImage == null) return null;

			int i, j, k;
			int x, y;

			List<Line> lines1 = new List<Line>();

			List<List<System.Drawing.Point>> shape_polygons = new List<List<System.Drawing.Point>>();

			int w = srcImage.Width;
			int h = srcImage.Height;
			BitmapData bmpData = srcImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, srcImage.PixelFormat);
			int length = bmpData.Stride * h;
			IntPtr ptr = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
			int stride = bmpData.Stride;
			int total = bmpData.Stride * h;
			byte[] pixels = new byte[total];
			System.Runtime.InteropServices.Marshal.Copy(ptr, pixels, 0, total);
			srcImage.UnlockBits(bmpData);

			// Per-row run counts, used later to size each row's array exactly.
			int[] lines = new int[h];

			for (i = 0; i < h; i++)
			{
				y = i;
				System.Drawing.Point start_pt = new System.Drawing.Point(0, y);
				System.Drawing.Color prev_col = Color.White;
				for (j = 0; j < w; j++)
				{
					x = j;

					// A run opens at the first non-white pixel after a white one (or at the row
					// start, since prev_col starts white). It closes at the first white pixel,
					// which becomes p2, so p2 lies one past the run. A run that reaches the last
					// column never meets a white pixel and is not recorded.
					k = (y * stride) + (x * 3);
					byte r = pixels[k + 2];
					byte g = pixels[k + 1];
					byte b = pixels[k];
					Color col = System.Drawing.Color.FromArgb(r, g, b);

					if (col.ToArgb() != Color.White.ToArgb())
					{
						if (prev_col.ToArgb() == Color.White.ToArgb()) start_pt = new Point(x, y);
					}
					else
					{
						if (prev_col.ToArgb() != Color.White.ToArgb())
						{
							Line ln = new Line(start_pt, new Point(x, y));
							lines1.Add(ln);
							lines[y]++;
						}
					}

					prev_col = col;
				}
			}


			int total_lines = lines1.Count;


			if (lines1.Count < 2)
			{
				return null;
			}

			// Groups runs by row so FindNextHatchPoint can scan only the rows above, at and below
			// a point. Each row is filled by scanning the full run list.
			Line[][] hatch_line_list = new Line[h][];

			for (y = 0; y < h; y++)
			{
				hatch_line_list[y] = new Line[lines[y]];
				int c = 0;
				foreach (Line line in lines1)
				{
					if (line.p1.Y == y)
					{
						hatch_line_list[y][c++] = line;
					}
				}
			}


			List<System.Drawing.Point> cur_polygon;
			{
				// Marks run endpoints that already belong to a polygon; it is indexed [Y, X], so
				// every endpoint must lie inside the image.
				VisitedMap done = new VisitedMap(h, w);
				{
					cur_polygon = new List<System.Drawing.Point>();

					bool left = true;
					int next_line = 0;
					Line cur_line = lines1[0];
					System.Drawing.Point cur_pt = cur_line.p1;

					done.Add(cur_pt);
					// The first polygon starts at the first run's right end and then its left end.
					// Tracing then moves along left ends (left = true).
					cur_polygon.Add(cur_line.p2);
					cur_polygon.Add(cur_pt);

					while (true)
					{
						// A negative next_line means the last polygon has closed. In that case the
						// first run with an unvisited endpoint starts the next polygon, with its
						// left end preferred. If every endpoint is visited, the trace ends.
						if (next_line < 0)
						{
							for (i = 0; i < total_lines; i++)
							{
								if (!done.ContainsKey(lines1[i].p1))
								{
									next_line = i;
									cur_line = lines1[i];
									cur_pt = cur_line.p1;
									left = true;

									cur_polygon.Add(cur_line.p1);

									done.Add(cur_pt);
									break;
								}
								else if (!done.ContainsKey(lines1[i].p2))
								{
									next_line = i;
									cur_line = lines1[i];
									cur_pt = cur_line.p2;
									left = false;

									cur_polygon.Add(cur_line.p2);

									done.Add(cur_pt);
									break;
								}
							}

							if (next_line < 0)
							{
								if (cur_polygon.Count > 1)
								{
									shape_polygons.Add(cur_polygon);
								}
								break;
							}
						}

						// The trace first looks for a point on the same side within 8 pixels
						// horizontally. If that fails, it switches sides and allows only 4. For
						// example, a left end at x=10 on row 5 followed by one at x=12 on row 6 is
						// 2 apart and is taken at once. When both tries fail, the polygon is kept
						// if it has at least two points.
						if (false == FindNextHatchPoint(hatch_line_list, 8, total_lines, done, cur_polygon, left, ref next_line, ref cur_line, ref cur_pt))
						{
							left = !left;
							if (false == FindNextHatchPoint(hatch_line_list, 4, total_lines, done, cur_polygon, left, ref next_line, ref cur_line, ref cur_pt))
							{
								next_line = -1;

								if (cur_polygon.Count > 1) shape_polygons.Add(cur_polygon);
								cur_polygon = new List<System.Drawing.Point>();
							}
						}
					}


					// Looks at the row above (-1) and below (+1) each run and attaches any stretch
					// of the run not covered by the neighbour row to nearby polygon ends.
					for (i = 0; i < total_lines; i++)
					{
						Line ln = lines1[i];
						ConnectUncoveredSegment(lines1, total_lines, -1, ln, shape_polygons);
						ConnectUncoveredSegment(lines1, total_lines, 1, ln, shape_polygons);
					}


					// Each MergePolygons call joins at most one pair and then stops, because it
					// changes the list it is iterating. Repeating it until it returns false joins
					// every chain of touching ends.
					while (MergePolygons(shape_polygons)) { }


					{
						List<System.Drawing.Point[]> polygons_final = new List<System.Drawing.Point[]>();
						foreach (List<System.Drawing.Point> v in shape_polygons)
						{
							List<System.Drawing.Point> pts = SimplifyPolygon(v);
							if (pts.Count > 1) polygons_final.Add(pts.ToArray());

						}

						// Every run on a row divisible by 8 (rows 0, 8, 16, and so on) is also
						// emitted as a two-point segment, which thins the fill into hatch lines.
						foreach (Line ln in lines1)
						{
							if (ln.p1.Y % 8 == 0)
							{
								System.Drawing.Point[] pts = new System.Drawing.Point[2];
								pts[0] = ln.p1;
								pts[1] = ln.p2;
								polygons_final.Add(pts);
							}
						}

						return polygons_final.ToArray();
					}
				}
			}
		}


		/// <summary>
		/// Phase one walks the points in non-overlapping triples. It keeps the outer two and drops
		/// the middle point if it repeats the last kept point, shares an X or a Y line with both
		/// neighbours, or sits at their integer midpoint. For example, (0,0),(1,1),(2,2) loses
		/// (1,1). Points left over after the last full triple are copied unchanged. Passes repeat
		/// until the count stops shrinking.
		/// </summary>
		private static List<System.Drawing.Point> SimplifyPolygon(List<System.Drawing.Point> points)
		{
			List<System.Drawing.Point> filtered_points_2 = points;
			while (true)
			{
				int count = points.Count;

				filtered_points_2 = new List<System.Drawing.Point>();

				int i2;
				int last = -1;
				System.Drawing.Point prev2 = new System.Drawing.Point(-1, -1);
				for (i2 = 0; i2 < count - 2; i2 += 3)
				{
					System.Drawing.Point pt1 = points[i2];
					if (prev2 != pt1) filtered_points_2.Add(prev2 = pt1);

					System.Drawing.Point pt2 = points[i2 + 1];
					System.Drawing.Point pt3 = points[i2 + 2];

					if (prev2 != pt2)
					{
						if (pt1.X != pt2.X || pt2.X != pt3.X)
						{
							if (pt1.Y != pt2.Y || pt2.Y != pt3.Y)
							{
								System.Drawing.Point mid = new System.Drawing.Point((pt1.X + pt3.X) / 2, (pt1.Y + pt3.Y) / 2);
								if (mid.X != pt2.X || mid.Y != pt2.Y)
								{
									filtered_points_2.Add(prev2 = pt2);
								}
							}
						}
					}

					if (prev2 != pt3) filtered_points_2.Add(prev2 = pt3);
					last = i2 + 2;
				}

				for (int j = last + 1; j < count; j++)
				{
					filtered_points_2.Add(points[j]);
				}

				if (filtered_points_2.Count == points.Count) break;
				points = filtered_points_2;
			}

			// Phase two slides over every consecutive triple, which also catches triples that
			// straddle phase one's groups. It removes a middle point that lies on a straight
			// vertical or horizontal line between its neighbours, such as (5,3) in
			// (5,0),(5,3),(5,7). A backtrack like (5,0),(5,7),(5,3) is kept. The scan restarts
			// after each removal.
			bool removed = true;
			while (removed)
			{
				removed = false;
				int count = filtered_points_2.Count;
				for (int i2 = 0; i2 < count - 2; i2++)
				{
					System.Drawing.Point pt1 = filtered_points_2[i2];
					System.Drawing.Point pt2 = filtered_points_2[i2 + 1];
					System.Drawing.Point pt3 = filtered_points_2[i2 + 2];

					if (pt1.X == pt2.X && pt2.X == pt3.X)
					{
						if (pt1.Y >= pt2.Y && pt2.Y >= pt3.Y || pt1.Y <= pt2.Y && pt2.Y <= pt3.Y)
						{
							filtered_points_2.RemoveAt(i2 + 1);
							removed = true;
							break;
						}
					}
					else if (pt1.Y == pt2.Y && pt2.Y == pt3.Y)
					{
						if (pt1.X >= pt2.X && pt2.X >= pt3.X || pt1.X <= pt2.X && pt2.X <= pt3.X)
						{
							filtered_points_2.RemoveAt(i2 + 1);
							removed = true;
							break;
						}
					}
				}
			}

			return filtered_points_2;
		}

		/// <summary>
		/// Tries each polygon v against the others in four ways. If another polygon's end touches
		/// v's start, v is appended to it. If another's start touches v's start, that polygon is
		/// reversed and v appended. If another's end touches v's end, that polygon is reversed and
		/// appended to v. If another's start touches v's end, it is appended as is. The absorbed
		/// list is removed, and the method returns at once after a merge because the list has
		/// changed.
		/// </summary>
		private static bool MergePolygons(List<List<System.Drawing.Point>> shape_polygons)
		{
			bool success = false;
			foreach (List<System.Drawing.Point> v in shape_polygons)
			{
				System.Drawing.Point first_pt = v[0];
				List<System.Drawing.Point> p2 = FindPolygonByLastPoint(first_pt, shape_polygons, v);
				if (p2 != null)
				{
					p2.AddRange(v);
					shape_polygons.Remove(v);
					success = true;
					break;
				}

				p2 = FindPolygonByFirstPoint(first_pt, shape_polygons, v);
				if (p2 != null)
				{
					// List.Reverse works in place, so the polygon that stays in the list now runs
					// the other way.
					p2.Reverse();
					p2.AddRange(v);
					shape_polygons.Remove(v);
					success = true;
					break;
				}

				System.Drawing.Point last_pt = v[v.Count - 1];
				p2 = FindPolygonByLastPoint(last_pt, shape_polygons, v);
				if (p2 != null)
				{
					p2.Reverse();
					v.AddRange(p2);
					shape_polygons.Remove(p2);
					success = true;
					break;
				}

				p2 = FindPolygonByFirstPoint(last_pt, shape_polygons, v);
				if (p2 != null)
				{
					v.AddRange(p2);
					shape_polygons.Remove(p2);
					success = true;
					break;
				}
			}

			return success;
		}

		/// <summary>
		/// "Touching" means within one pixel on both axes, diagonals included (|dx| &lt; 2 and |dy|
		/// &lt; 2). The first match in list order wins. Skip is compared by reference, and a null
		/// skip excludes nothing.
		/// </summary>
		private static List<System.Drawing.Point> FindPolygonByFirstPoint(System.Drawing.Point p, List<List<System.Drawing.Point>> shape_polygons, List<System.Drawing.Point> skip)
		{
			foreach (List<System.Drawing.Point> lp2 in shape_polygons)
			{
				if (lp2 == skip) continue;

				System.Drawing.Point first_pt2 = lp2[0];
				if (Math.Abs(first_pt2.X - p.X) < 2 && Math.Abs(first_pt2.Y - p.Y) < 2)
				{
					return lp2;
				}
			}

			return null;
		}

		/// <summary>
		/// Same one-pixel test as FindPolygonByFirstPoint, applied to each polygon's last point.
		/// </summary>
		private static List<System.Drawing.Point> FindPolygonByLastPoint(System.Drawing.Point p, List<List<System.Drawing.Point>> shape_polygons, List<System.Drawing.Point> skip)
		{
			foreach (List<System.Drawing.Point> lp2 in shape_polygons)
			{
				if (lp2 == skip) continue;

				System.Drawing.Point last_pt2 = lp2[lp2.Count - 1];
				if (Math.Abs(last_pt2.X - p.X) < 2 && Math.Abs(last_pt2.Y - p.Y) < 2)
				{
					return lp2;
				}
			}

			return null;
		}

		/// <summary>
		/// Clips the span start..end of line against the runs on row line.Y + dir. If one run
		/// covers the span, nothing is done. Overlaps at the left or right trim the span, so a span
		/// of 10..30 against a neighbour at 21..40 becomes 10..20. A neighbour run lying strictly
		/// inside splits the span into two parts, each handled recursively, and the call returns
		/// true. Callers ignore the return value.
		/// </summary>
		private static bool ConnectUncoveredSegment(List<Line> lines1, int i_max, int dir, Line line, List<List<System.Drawing.Point>> shape_polygons)
		{
			int start = line.p1.X;
			int end = line.p2.X;
			for (int i = 0; i < i_max; i++)
			{
				Line ln = lines1[i];

				if (line.p1.Y + dir == ln.p1.Y)
				{
					if (start >= ln.p1.X && end <= ln.p2.X)
					{
						return false;
					}
					else if (start < ln.p1.X && end > ln.p1.X && end <= ln.p2.X)
					{
						end = ln.p1.X - 1;
					}
					else if (end > ln.p2.X && start < ln.p2.X && start >= ln.p1.X)
					{
						start = ln.p2.X + 1;
					}
					else if (start < ln.p1.X && end > ln.p2.X)
					{
						Line ln_1 = new Line(new System.Drawing.Point(start, line.p1.Y), new System.Drawing.Point(ln.p1.X - 1, line.p2.Y));
						ConnectUncoveredSegment(lines1, i_max, dir, ln_1, shape_polygons);
						Line ln_2 = new Line(new System.Drawing.Point(ln.p2.X + 1, line.p1.Y), new System.Drawing.Point(end, line.p2.Y));
						ConnectUncoveredSegment(lines1, i_max, dir, ln_2, shape_polygons);
						return true;
					}
				}
			}

			// Only spans wider than two pixels after clipping are attached. Each of the four
			// checks can fire independently, so one span may extend several polygons.
			if ((end - start) > 1)
			{
				System.Drawing.Point pt1 = new System.Drawing.Point(start, line.p1.Y);
				System.Drawing.Point pt2 = new System.Drawing.Point(end, line.p2.Y);

				//connect new point to closest endpoint
				List<System.Drawing.Point> v = FindPolygonByLastPoint(pt1, shape_polygons, null);
				if (v != null)
				{
					// The pair is appended near-end first, and only when pt2 lies farther than pt1
					// from the polygon's second-to-last point, so the path keeps moving away from
					// the point it came from. This needs at least two points, which every stored
					// polygon has.
					if (FTCompare.Distance(v[v.Count - 2], pt2) > FTCompare.Distance(v[v.Count - 2], pt1))
					{
						v.Add(pt1);
						v.Add(pt2);
					}
				}

				v = FindPolygonByFirstPoint(pt1, shape_polygons, null);
				if (v != null)
				{
					if (FTCompare.Distance(v[1], pt2) > FTCompare.Distance(v[1], pt1))
					{
						v.Insert(0, pt1);
						v.Insert(0, pt2);
					}
				}

				v = FindPolygonByLastPoint(pt2, shape_polygons, null);
				if (v != null)
				{
					if (FTCompare.Distance(v[v.Count - 2], pt1) > FTCompare.Distance(v[v.Count - 2], pt2))
					{
						v.Add(pt2);
						v.Add(pt1);
					}
				}

				v = FindPolygonByFirstPoint(pt2, shape_polygons, null);
				if (v != null)
				{
					if (FTCompare.Distance(v[1], pt1) > FTCompare.Distance(v[1], pt2))
					{
						v.Insert(0, pt2);
						v.Insert(0, pt1);
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Looks in the rows just above, at and below curPoint for an unvisited left end (or right
		/// end when left is false). It picks the one with the smallest horizontal distance only,
		/// and ties keep the first found. Within a row the search stops early once a candidate is
		/// under 2 pixels away. The move succeeds only if that distance is below dist; min_dist
		/// starts at 100, so farther candidates are never taken.
		/// </summary>
		private static bool FindNextHatchPoint(Line[][] hatch_line_list, int dist, int i_max, VisitedMap done, List<System.Drawing.Point> poly, bool left, ref int lineIndex, ref Line curLine, ref System.Drawing.Point curPoint)
		{
			int min_dist = 100;
			int index = 0;
			int y2 = 0;
			for (int i2 = curPoint.Y - 1; i2 <= curPoint.Y + 1; i2++)
			{
				if (i2 < 0 || i2 >= hatch_line_list.Length) continue;

				for (int i = 0; i < hatch_line_list[i2].Length; i++)
				{
					Line ln = hatch_line_list[i2][i];
					if (left && !done.ContainsKey(ln.p1) || !left && !done.ContainsKey(ln.p2))
					{
						System.Drawing.Point pt2 = (left) ? ln.p1 : ln.p2;
						if (pt2 != curPoint)
						{
							int d = Math.Abs(pt2.X - curPoint.X);
							if (d < min_dist)
							{
								min_dist = d;
								index = i;
								y2 = i2;
								if (d < 2) break;
							}
						}
					}
				}
			}

			if (min_dist < dist)
			{
				Line ln = hatch_line_list[y2][index];
				System.Drawing.Point pt = (left) ? ln.p1 : ln.p2;

				poly.Add(curPoint = pt);
				curLine = ln;

				done.Add(pt);

				// This is the index within row y2's array, not within lines1. The caller only
				// tests it for being negative.
				lineIndex = index;

				return true;
			}

			return false;
		}

		/// <summary>
		/// A per-pixel flag grid sized to the image. An out-of-range point throws rather than being
		/// ignored.
		/// </summary>
		class VisitedMap
		{
			bool[,] done;
			public VisitedMap(int height, int width)
			{
				done = new bool[height, width];
			}

			public void Add(System.Drawing.Point p)
			{
				done[p.Y, p.X] = true;
			}

			public bool ContainsKey(System.Drawing.Point p)
			{
				return done[p.Y, p.X];
			}
		}


		public static unsafe Bitmap ReduceColorDepth(Bitmap srcImage, int destDepth)
		{
			if (srcImage == null) return null;
			// Only 24bpp sources with a target depth of 8 or less are converted. Anything else
			// comes back as a clone.
			if (destDepth > 8 || srcImage.PixelFormat != PixelFormat.Format24bppRgb)
			{
				return srcImage.Clone() as Bitmap;
			}
			else
			{
				color_map = new Dictionary<int, byte>();

				PixelFormat destFormat = PixelFormat.Format1bppIndexed;
				// Depths 5-8 map to 8bpp, 2-4 to 4bpp, and 1 or less to 1bpp. The bits packed
				// per pixel follow destFormat.
				if (destDepth > 4) destFormat = PixelFormat.Format8bppIndexed;
				else if (destDepth > 1) destFormat = PixelFormat.Format4bppIndexed;
				// packBits is 1, 4 or 8, taken from the chosen indexed format.
				int packBits = Image.GetPixelFormatSize(destFormat);

				var w = srcImage.Width;
				var h = srcImage.Height;

				var destImage = new Bitmap(w, h, destFormat);
				BitmapData bmpData = destImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, destImage.PixelFormat);
				IntPtr ptr1 = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
				IntPtr pt1 = ptr1;

				var pal = destImage.Palette;

				// The index used for dark pixels in 1bpp output: 0 when palette entry 0 is black,
				// otherwise 1.
				byte dark_index = (Color.Black.ToArgb() != pal.Entries[0].ToArgb()) ? (byte)1u : (byte)0u;

				var stride1 = bmpData.Stride;

				BitmapData bmpData2 = srcImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, srcImage.PixelFormat);
				IntPtr ptr2 = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData2.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData2.Scan0.ToInt32()));
				IntPtr pt2 = ptr2;
				var stride2 = bmpData2.Stride;

				// srcBuffer addresses the destination's indexed bits (stride1), and dstBuffer
				// addresses the 24bpp source (stride2), read as B, G, R.
				var srcBuffer = (byte*)pt1.ToPointer();
				var dstBuffer = (IntPtr*)pt2.ToPointer();

				for (int y = 0; y < h; y++)
				{
					int offset = y * stride2;
					byte* p = (byte*)(dstBuffer) + offset;

					for (int x = 0; x < w; x++)
					{
						var b = *(p++);
						var g = *(p++);
						Color color = Color.FromArgb(*(p++), g, b);
						// Depths above 1 use the nearest palette entry, cached in color_map. Depth
						// 1 uses a luminance threshold instead.
						byte index = (destDepth > 1) ? GetNearestPaletteIndex(pal, color) : GetMonochromeIndex(dark_index, color);

						double numPixelsPerByte = packBits / 8.0;
						// Indices are shifted in until a byte is full or the row ends. The byte is
						// then left-aligned and written at y*stride1 + floor(x*packBits/8). At
						// 4bpp, indices 3 and 5 give 0x35 at byte 0. With a width of 3, the lone
						// index at x=2 is shifted into the high nibble of byte 1.
						value = (byte)((value << packBits) | index);
						bitCount += packBits;
						if (bitCount == 8 || x == (w - 1))
						{
							value = (byte)(value << (8 - bitCount));
							srcBuffer[((y * stride1) + ((int)(x * numPixelsPerByte)))] = value;
							bitCount = 0;
							value = 0;
						}
					}
				}

				srcImage.UnlockBits(bmpData2);
				destImage.UnlockBits(bmpData);

				// Dropping the cache here means a later call starts with an empty map against a
				// possibly different palette.
				color_map.Clear();
				color_map = null;

				return destImage;
			}
		}

		/// <summary>
		/// Each output channel becomes .3R + .59G + .11B of the source, while alpha passes through
		/// the fourth row. Pure red (255,0,0), for example, gives about 76 on every channel. The
		/// new bitmap uses the Bitmap constructor's default pixel format, not the original's.
		/// </summary>
		public static Bitmap MakeGrayscale(Bitmap original)
		{
			// Create a blank bitmap the same size as original
			Bitmap newBitmap = new Bitmap(original.Width, original.Height);

			// Get a graphics object from the new image
			using (Graphics g = Graphics.FromImage(newBitmap))
			{

				// Create the grayscale ColorMatrix
				System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(
					new float[][]
					{
					new float[] {.3f, .3f, .3f, 0, 0},
					new float[] {.59f, .59f, .59f, 0, 0},
					new float[] {.11f, .11f, .11f, 0, 0},
					new float[] {0, 0, 0, 1, 0},
					new float[] {0, 0, 0, 0, 1}
					});

				System.Drawing.Imaging.ImageAttributes att = new System.Drawing.Imaging.ImageAttributes();

				//... Set the color matrix attribute
				att.SetColorMatrix(colorMatrix);

				g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, att);
			}

			return newBitmap;
		}


		/// <summary>
		/// Applies a chain of exact color swaps. Each call returns a new bitmap, and the next call
		/// matches against that output. Sources other than 24bpp or 32bpp ARGB come back as clones
		/// at every step.
		/// </summary>
		public static Bitmap RecolorTheme(Bitmap bmp)
		{
			Bitmap result = ReplaceColor(bmp, Color.FromArgb(255, 255, 255, 153), Color.FromArgb(255, 206, 229, 241));
			result = ReplaceColor(result, Color.FromArgb(255, 255, 204, 102), Color.FromArgb(255, 145, 204, 235));
			result = ReplaceColor(result, Color.FromArgb(255, 204, 153, 51), Color.FromArgb(255, 0, 145, 220));
			result = ReplaceColor(result, Color.FromArgb(255, 255, 204, 51), Color.FromArgb(255, 206, 229, 241));
			result = ReplaceColor(result, Color.FromArgb(255, 255, 204, 102), Color.FromArgb(255, 206, 229, 241));
			result = ReplaceColor(result, Color.FromArgb(255, 204, 204, 51), Color.FromArgb(255, 145, 204, 235));
			result = ReplaceColor(result, Color.FromArgb(255, 204, 204, 102), Color.FromArgb(255, 0, 153, 204));
			result = ReplaceColor(result, Color.FromArgb(255, 204, 153, 0), Color.FromArgb(255, 0, 145, 220));
			result = ReplaceColor(result, Color.FromArgb(255, 204, 153, 51), Color.FromArgb(255, 0, 145, 220));
			result = ReplaceColor(result, Color.FromArgb(255, 153, 102, 0), Color.FromArgb(255, 0, 120, 215));
			result = ReplaceColor(result, Color.FromArgb(255, 153, 102, 51), Color.FromArgb(255, 0, 120, 215));
			return ReplaceColor(result, Color.FromArgb(255, 153, 102, 102), Color.FromArgb(255, 0, 153, 204));
		}
		/// <summary>
		/// Replaces each channel with the integer mean of R, G and B, so (255,0,0) becomes 85. Only
		/// 24bpp input is converted; other formats return a clone. Source and destination share a
		/// format and width, so the source stride is used to index both buffers, and padding bytes
		/// stay zero.
		/// </summary>
		public static Bitmap ToGrayscale24(Bitmap srcImage)
		{
			if (srcImage == null) return null;
			if (srcImage.PixelFormat != PixelFormat.Format24bppRgb)
			{
				return srcImage.Clone() as Bitmap;
			}
			else
			{
				PixelFormat destFormat = PixelFormat.Format24bppRgb;

				var w = srcImage.Width;
				var h = srcImage.Height;

				var destImage = new Bitmap(w, h, destFormat);
				BitmapData bmpData = destImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, destImage.PixelFormat);
				IntPtr ptr1 = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
				var result = new byte[bmpData.Stride * h];

				BitmapData bmpData2 = srcImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, srcImage.PixelFormat);
				IntPtr ptr2 = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData2.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData2.Scan0.ToInt32()));
				var stride2 = bmpData2.Stride;
				var total = bmpData2.Stride * h;
				byte[] pixels = new byte[total];
				System.Runtime.InteropServices.Marshal.Copy(ptr2, pixels, 0, total);
				srcImage.UnlockBits(bmpData2);

				for (int y = 0; y < h; y++)
				{
					for (int x = 0; x < w; x++)
					{
						var j = (y * stride2) + (x * 3);
						byte r = pixels[j + 2];
						byte g = pixels[j + 1];
						byte b = pixels[j];
						result[j + 2] = result[j + 1] = result[j] = (byte)((r + g + b) / 3);
					}
				}

				System.Runtime.InteropServices.Marshal.Copy(result, 0, ptr1, result.Length);
				destImage.UnlockBits(bmpData);

				return destImage;
			}
		}


		public static unsafe Bitmap ReplaceColor(Bitmap srcImage, Color col1, Color col2)
		{
			if (srcImage == null) return null;
			// When FTCompare.AreColorsSame reports col1 and col2 as the same, the result is an
			// unchanged clone. The same happens for any format other than 24bpp or 32bpp ARGB.
			if (FTCompare.AreColorsSame(col1, col2))
			{
				return srcImage.Clone() as Bitmap;
			}
			else if (srcImage.PixelFormat != PixelFormat.Format24bppRgb && srcImage.PixelFormat != PixelFormat.Format32bppArgb)
			{
				return srcImage.Clone() as Bitmap;
			}

			PixelFormat destFormat = srcImage.PixelFormat;
			var w = srcImage.Width;
			var h = srcImage.Height;

			Byte c1_alpha = col1.A;
			Byte c1_red = col1.R;
			Byte c1_green = col1.G;
			Byte c1_blue = col1.B;

			Byte c2_alpha = col2.A;
			Byte c2_red = col2.R;
			Byte c2_green = col2.G;
			Byte c2_blue = col2.B;

			var destImage = new Bitmap(w, h, destFormat);
			BitmapData bmpData = destImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, destImage.PixelFormat);
			IntPtr ptr1 = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData.Scan0.ToInt32()));
			IntPtr pt1 = ptr1;
			BitmapData bmpData2 = srcImage.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, srcImage.PixelFormat);
			IntPtr ptr2 = (System.Environment.Is64BitProcess) ? new IntPtr(Convert.ToInt64(bmpData2.Scan0.ToInt64())) : new IntPtr(Convert.ToInt32(bmpData2.Scan0.ToInt32()));
			IntPtr pt2 = ptr2;
			var stride2 = bmpData2.Stride;
			byte* pixels_in = (byte*)pt2.ToPointer();
			byte* pixels_out = (byte*)pt1.ToPointer();

			if (srcImage.PixelFormat == PixelFormat.Format32bppArgb)
			{
				for (int y = 0; y < h; y++)
				{
					for (int x = 0; x < w; x++)
					{
						var j = (y * stride2) + (x * 4);
						byte a = pixels_in[j + 3];
						byte r = pixels_in[j + 2];
						byte g = pixels_in[j + 1];
						byte b = pixels_in[j];
						// In 32bpp images, when col1 has alpha 0, every fully transparent pixel
						// matches whatever its RGB. Otherwise all four channels must match
						// exactly. Output reuses the source stride, which is valid because the
						// format and width are the same.
						if ((a == 0 && c1_alpha == 0) || (r == c1_red && g == c1_green && b == c1_blue && a == c1_alpha))
						{
							pixels_out[j + 3] = c2_alpha;
							pixels_out[j + 2] = c2_red;
							pixels_out[j + 1] = c2_green;
							pixels_out[j] = c2_blue;
						}
						else
						{
							pixels_out[j + 3] = a;
							pixels_out[j + 2] = r;
							pixels_out[j + 1] = g;
							pixels_out[j] = b;
						}
					}
				}
			}
			else
			{
				for (int y = 0; y < h; y++)
				{
					for (int x = 0; x < w; x++)
					{
						var j = (y * stride2) + (x * 3);
						byte r = pixels_in[j + 2];
						byte g = pixels_in[j + 1];
						byte b = pixels_in[j];
						// 24bpp pixels have no alpha, so only RGB is compared and col2's alpha is
						// dropped.
						if (r == c1_red && g == c1_green && b == c1_blue)
						{
							pixels_out[j + 2] = c2_red;
							pixels_out[j + 1] = c2_green;
							pixels_out[j] = c2_blue;
						}
						else
						{
							pixels_out[j + 2] = r;
							pixels_out[j + 1] = g;
							pixels_out[j] = b;
						}
					}
				}
			}

			srcImage.UnlockBits(bmpData2);
			destImage.UnlockBits(bmpData);

			return destImage;
		}
		/// <summary>
		/// Uses luminance weights .299/.587/.114 truncated to a byte; a value of 127 or below
		/// counts as dark. For example, (100,100,100) gives 100 and takes darkIndex, while
		/// (200,200,200) takes the other index. A color whose ARGB equals Color.Transparent always
		/// takes the light index.
		/// </summary>
		private static byte GetMonochromeIndex(byte darkIndex, Color color)
		{
			uint index;
			if ((byte)((0.299 * color.R) + (0.587 * color.G) + (0.114 * color.B)) <= 127 && color.ToArgb() != Color.Transparent.ToArgb())
			{
				index = darkIndex;
			}
			else
			{
				index = 1U - darkIndex;
			}
			return (byte)index;
		}

		/// <summary>
		/// Chooses the entry with the smallest squared RGB distance, ignoring alpha, and stops
		/// early on an exact match. A tie goes to the smaller largest-channel difference, and a
		/// full tie keeps the earlier entry. For example, (10,10,10) is equally close to (0,0,0)
		/// and (20,20,20), so the first of them wins. This needs color_map to be non-null, which
		/// holds only inside ReduceColorDepth.
		/// </summary>
		private static byte GetNearestPaletteIndex(ColorPalette palette, Color color)
		{
			var col = color.ToArgb();
			if (color_map.ContainsKey(col))
			{
				return color_map[col];
			}

			var last_diff = int.MaxValue;
			var dist = int.MaxValue;

			byte best_index = 0;
			for (int i = 0; i < palette.Entries.Length; i++)
			{
				var d = SquaredDistance(color, palette.Entries[i]);
				if (d < last_diff)
				{
					last_diff = d;
					dist = MaxChannelDistance(color, palette.Entries[i]);
					best_index = (byte)i;
					if (d == 0) break;
				}
				else if (d == last_diff)
				{
					var tdist = MaxChannelDistance(color, palette.Entries[i]);
					if (tdist < dist)
					{
						last_diff = d;
						dist = tdist;
						best_index = (byte)i;
					}
				}
			}

			color_map.Add(col, best_index);

			return best_index;
		}

		/// <summary>
		/// Largest absolute difference among R, G and B, from 0 to 255, so the byte conversion
		/// cannot overflow.
		/// </summary>
		private static int MaxChannelDistance(Color a, Color b)
		{
			var rdiff = Convert.ToByte(Math.Abs(a.R - b.R));
			var gdiff = Convert.ToByte(Math.Abs(a.G - b.G));
			var bdiff = Convert.ToByte(Math.Abs(a.B - b.B));
			return Math.Max(rdiff, Math.Max(bdiff, gdiff));
		}

		/// <summary>
		/// Sum of squared RGB differences, at most 3 * 255² = 195075, well within int.
		/// </summary>
		private static int SquaredDistance(Color a, Color b)
		{
			var rdif = a.R - b.R;
			var gdif = a.G - b.G;
			var bdif = a.B - b.B;
			return (rdif * rdif) + (bdif * bdif) + (gdif * gdif);
		}

		/// <summary>
		/// Same packing as the loop in ReduceColorDepth, using the shared static value and
		/// bitCount, so calls for one row must come in increasing x order.
		/// </summary>
		private static unsafe void SetIndexedPixel(int x, int y, byte index, byte* data, int stride, int width, int pixelSize)
		{
			double numPixelsPerByte = pixelSize / 8.0;

			value = (byte)((value << pixelSize) | index);
			bitCount += pixelSize;
			if (bitCount == 8 || x == (width - 1))
			{
				value = (byte)(value << (8 - bitCount));
				data[((y * stride) + ((int)(x * numPixelsPerByte)))] = value;
				bitCount = 0;
				value = 0;
			}
		}


		/// <summary>
		/// Searches the installed decoders for one whose FormatID equals the format's Guid and
		/// returns null if none matches. ShrinkImages passes the result to Save as the JPEG
		/// encoder.
		/// </summary>
		private static ImageCodecInfo GetCodecInfo(ImageFormat format)
		{
			ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
			foreach (ImageCodecInfo c in codecs)
			{
				if (c.FormatID == format.Guid)
				{
					return c;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns false only when cancellation is seen before a file is processed, and true
		/// otherwise. Errors in any one file are swallowed, and the loop moves on to the next file.
		/// </summary>
		public static bool ShrinkImages(string[] files, float ww, float hh, ProgressForm.SetProgressBarValueDelegate set_progress_val, CancellationToken cancellationToken)
		{
			int i = 0;
			foreach (string imageLocation in files)
			{
				try
				{
					// Reports the share of files started so far, so 4 files report 0, 25, 50 and
					// 75.
					if (set_progress_val != null) set_progress_val(((int)((i) * 100) / files.Length));

					var tmp_img_loc = (string)null;
					if (cancellationToken.IsCancellationRequested) return false;

					using (Bitmap myBitmap = new Bitmap(imageLocation))
					{
						if (myBitmap != null)
						{
							float wf = ww;
							float hf = hh;
							// Fits the image inside ww x hh while keeping its aspect ratio:
							// whichever side overshoots more sets the scale. For example,
							// 4000x3000 into 800x800 gives 800x600.
							if ((myBitmap.Width / (wf)) > (myBitmap.Height / (hf)))
							{
								hf = ((float)myBitmap.Height) * wf / ((float)myBitmap.Width);
							}
							else
							{
								wf = ((float)myBitmap.Width) * hf / ((float)myBitmap.Height);
							}

							// Images already within the box are skipped without writing anything.
							if (wf < myBitmap.Width || hf < myBitmap.Height)
							{
								// The re-encoded copy goes to the temp folder under the source's
								// base name with a .jpg extension, replacing any file already
								// there.
								tmp_img_loc = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(imageLocation) + ".jpg");
								using (Bitmap resized = new Bitmap(myBitmap, (int)wf, (int)hf))
								{
									// Drawing onto a 24bpp target removes alpha before JPEG
									// encoding.
									using (Bitmap target = new Bitmap((int)wf, (int)hf, PixelFormat.Format24bppRgb))
									{
										using (Graphics graphics = Graphics.FromImage(target))
										{
											graphics.DrawImage(resized, 0, 0);
										}

										ImageCodecInfo imageCodecInfo = GetCodecInfo(ImageFormat.Jpeg);
										// Create an Encoder object based on the GUID

										// for the Quality parameter category.
										System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

										// Create an EncoderParameters object.
										// An EncoderParameters object has an array of EncoderParameter
										// objects. In this case, there is only one
										// EncoderParameter object in the array.
										EncoderParameters myEncoderParameters = new EncoderParameters(1);

										// JPEG quality 50 on the encoder's 0–100 scale.
										EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 50L);
										myEncoderParameters.Param[0] = myEncoderParameter;
										target.Save(tmp_img_loc, imageCodecInfo, myEncoderParameters);
									}
								}
							}
							else continue;
						}
					}

					if (tmp_img_loc != null)
					{
						var fi_orig = new FileInfo(imageLocation);
						var fi_new = new FileInfo(tmp_img_loc);

						// The original is overwritten only if the re-encoded file is smaller;
						// otherwise the temp file is deleted.
						if (fi_orig.Length > fi_new.Length)
						{
							File.Copy(tmp_img_loc, imageLocation, true);
						}
						else
						{
							File.Delete(tmp_img_loc);
						}
					}
				}
				catch
				{
				}

				// Stops after roughly 100000 processed files.
				if (i++ > 100000) break;
			}

			return true;
		}
	}
}
