/*
 * Converts between component drawings and DXF text in both directions, with a separate laser-cut
 * export. ExportDxf and ExportLaserDxf set unitScale and the x_min/y_min/x_max/y_max extents, then
 * append DXF group-code chunks to the shared output list through the Write* and Add* helpers, and
 * finally write that list with File.WriteAllLines. ExportDxf writes blocks and inserts that keep
 * the drawing's structure. ExportLaserDxf instead turns every stroke, fill, cap and glyph into
 * closed polygons, merges them with DxfPolygonClipper and writes LWPOLYLINE outlines into a
 * template file. ImportDxf reads code/value line pairs and commits each finished entity through
 * AddEntity into DxfBlock lists; sections become blocks too. save_fluidsim_blocks and
 * CreateComponents then turn the ENTITIES block, recursing into inserted blocks, into components.
 * The output list, the extents, unitScale and the import scratch arrays are instance fields that
 * each call leaves filled for the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// Holds registry-tuned text settings read once in the constructor, plus state that each export
    /// or import run sets and reads. Exports append to output and depend on unitScale and the
    /// extent fields; imports fill blocks, cur_block and the scratch vertex and face arrays.
    /// </summary>
    public class DxfConverter
    {
		/// <summary>
		/// One parsed DXF entity as AddEntity stores it. Which arrays are allocated, and how flags
		/// and r are laid out, depend on obj, so readers such as CreateComponents must branch on
		/// obj before indexing them.
		/// </summary>
		private class DxfEntity
		{
			public DxfObjectType obj;

			/// <summary>
			/// Number of valid points in x and y. CreateComponents skips any entity where it is
			/// below 1, and for a closed POLYLINE it already includes the repeated first vertex.
			/// </summary>
			public int pointCount;

			/// <summary>
			/// Count of polyface face records. A face record is a VERTEX with flag 128 and without
			/// flag 64, and this count is the number of entries used in c1..c4.
			/// </summary>
			public int faceCount;

			/// <summary>
			/// Set to MaxPoints when a polyface POLYLINE allocates the shared face scratch arrays.
			/// </summary>
			public int faceCapacity;

			public double[] x;

			public double[] y;

			/// <summary>
			/// ARC start and end angles in degrees sit in [0] and [1], and CIRCLE stores 0 and 360
			/// there. TEXT and INSERT keep their rotation in [0].
			/// </summary>
			public double[] angle;

			/// <summary>
			/// Meaning depends on obj. For CIRCLE and ARC it holds the radius. For TEXT it holds
			/// group 40 height and group 41 width factor. For INSERT it holds groups 40, 41 and 42,
			/// with 41 and 42 as X and Y scale. For POLYLINE it holds one bulge per vertex.
			/// </summary>
			public double[] r;

			/// <summary>
			/// Group 40 width of POLYLINE or LWPOLYLINE, kept only while keepPolylineWidth is true.
			/// </summary>
			public double width;

			/// <summary>
			/// Group-code integers copied per type. [0] is group 70 for layers and polylines, TEXT
			/// keeps groups 70 to 73 in [0..3], and SOLID and INSERT keep group 230 in [5]. For
			/// LAYER, bit 1 of [0] marks a frozen layer, which CreateComponents skips.
			/// </summary>
			public int[] flags;

			/// <summary>
			/// Black, or Transparent when group 62 was negative and off layers are not imported.
			/// CreateComponents drops entities on a layer whose stored color is Transparent.
			/// </summary>
			public Color color;

			public string text;

			public string name;

			public string layer;

			/// <summary>
			/// 1-based vertex indices of each polyface face, taken from groups 71 to 74. A negative
			/// index hides the edge that follows it, and a zero means the face has fewer than four
			/// corners.
			/// </summary>
			public int[] c1;

			public int[] c2;

			public int[] c3;

			public int[] c4;

			public LineStyle lineStyle;

			public DxfTextStyle textStyle;

			public string styleName;

			/// <summary>
			/// Set when the entity's space, read from group 67, is excluded by importPaperSpace or
			/// importModelSpace. CreateComponents skips hidden entities.
			/// </summary>
			public bool hidden;

			public DxfEntity()
			{
			}
		}

		/// <summary>
		/// A named list of entities. A BLOCK entry creates one, and so does each SECTION, because
		/// ParseObjectType folds sections into blocks. That is why the TABLES and ENTITIES sections
		/// can be found with FindBlock like any ordinary block.
		/// </summary>
		private class DxfBlock
		{
			public string name;

			/// <summary>
			/// Base point from the BLOCK's groups 10 and 20. While the block is open, ImportDxf
			/// subtracts it from every coordinate it reads, so stored block geometry is relative to
			/// this point.
			/// </summary>
			public double x;

			public double y;

			public double angle;

			/// <summary>
			/// Incremented for every non-vertex entity AddEntity creates while this block is
			/// current, including kinds that are never stored, such as TABLE or ATTDEF, and the
			/// BLOCK entry that replaces it.
			/// </summary>
			public long entityCount;

			/// <summary>
			/// DxfEntity items in file order. VERTEX and SEQEND handling relies on the last item
			/// being the POLYLINE they belong to.
			/// </summary>
			public ArrayList entities = new ArrayList();

			public DxfBlock()
			{
			}
		}

		/// <summary>
		/// Binds the native init, update and poly entry points of FTGeom32.dll or FTGeom64.dll
		/// through delegates. CallPoly is a managed triangulation that WriteFilledPolygon uses for
		/// filled DXF polygons.
		/// </summary>
		public static class FTGeom
		{
			/// <summary>
			/// Each native function is imported twice, once per DLL, with the same entry point name
			/// and the cdecl calling convention. The delegate fields below choose which import a
			/// call reaches.
			/// </summary>
			[System.Runtime.InteropServices.DllImport("FTGeom32.dll", EntryPoint = "init", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
			public static extern int init_32(string x);

			[System.Runtime.InteropServices.DllImport("FTGeom32.dll", EntryPoint = "update", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
			public static extern double update_32(int a);

			[System.Runtime.InteropServices.DllImport("FTGeom32.dll", EntryPoint = "poly", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
			public static unsafe extern int poly_32(double* values, int n, double* output);

			[System.Runtime.InteropServices.DllImport("FTGeom64.dll", EntryPoint = "init", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
			public static extern int init_64(string x);

			[System.Runtime.InteropServices.DllImport("FTGeom64.dll", EntryPoint = "update", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
			public static extern double update_64(int a);

			[System.Runtime.InteropServices.DllImport("FTGeom64.dll", EntryPoint = "poly", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
			public static unsafe extern int poly_64(double* values, int n, double* output);

			/// <summary>
			/// All three delegates start bound to the 32-bit imports, and only _f3c16_ rebinds
			/// them. A call to _f3c15_ made before _f3c16_ therefore goes through the 32-bit DLL,
			/// even in a 64-bit process.
			/// </summary>
			private static init_delegate init = init_32;

			private static update_delegate update = update_32;

			private static unsafe poly_delegate poly = poly_32;

			/// <summary>
			/// Calls the native update with the current directory temporarily set to
			/// SharedResources.bin_path, so relative paths resolve against that folder while the
			/// call runs. The previous directory is restored afterwards.
			/// </summary>
			public static double _f3c15_(int value)
			{
				string currentDirectory = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(SharedResources.bin_path);
				double result = update(value);
				Directory.SetCurrentDirectory(currentDirectory);
				return result;
			}

			public static unsafe int _f3c16_(string path)
			{
				// Rebinds the delegates to the 64-bit imports in a 64-bit process. This has to
				// happen before any native call, since the fields otherwise stay on the 32-bit
				// DLL.
				if (Environment.Is64BitProcess)
				{
					init = init_64;
					update = update_64;
					poly = poly_64;
				}
				string currentDirectory = Directory.GetCurrentDirectory();
				// The check uses the 32-bit file name in either bitness. When that file is not in
				// the current directory, the directory is switched to the executable's folder for
				// the init call and then restored.
				if (!File.Exists("FTGeom32.dll"))
				{
					Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));
				}
				int result = init(path);
				Directory.SetCurrentDirectory(currentDirectory);
				return result;
			}

			/// <summary>
			/// Triangulates a simple polygon. It rejects fewer than three points, sums twice the
			/// signed area with the shoelace formula over consecutive pairs, and returns null when
			/// FTCompare._f4083_ holds for that sum. Otherwise it passes the points to
			/// FTTriangulate.Process and regroups the flat corner list into three-point arrays.
			/// </summary>
			public static List<PointD[]> CallPoly(List<PointD> points)
			{
				try
				{
					if (points == null || points.Count < 3)
					{
						return null;
					}
					double area = 0.0;
					// For the square (0,0), (1,0), (1,1), (0,1) the three pair terms are 0, 1 and
					// 1, so area is 2 and the winding is positive. The pair from the last point
					// back to the first is not part of this sum.
					for (int i = 0; i < points.Count - 1; i++)
					{
						area += points[i].X * points[i + 1].Y - points[i + 1].X * points[i].Y;
					}
					if (FTCompare._f4083_(area))
					{
						return null;
					}
					// A negative sum reverses the caller's own list in place, so the caller sees
					// the points reversed afterwards. FTTriangulate.Process therefore always
					// receives the positive-sum order.
					if (area < 0.0)
					{
						points.Reverse(0, points.Count);
					}
					List<PolygonPoint2D> vertices = new List<PolygonPoint2D>();
					for (int j = 0; j < points.Count; j++)
					{
						vertices.Add(new PolygonPoint2D(points[j].X, points[j].Y));
					}
					List<PolygonPoint2D> triangles = null;
					FTTriangulate.Process(vertices, out triangles);
					// Process returns corners three per triangle. Integer division drops any
					// trailing partial triple, and a result with zero triangles falls through to
					// the null return below.
					int triangleCount = triangles.Count / 3;
					if (triangleCount > 0)
					{
						List<PointD[]> result = new List<PointD[]>(triangleCount);
						for (int k = 0; k < triangleCount; k++)
						{
							PolygonPoint2D corner1 = triangles[k * 3];
							PolygonPoint2D corner2 = triangles[k * 3 + 1];
							PolygonPoint2D corner3 = triangles[k * 3 + 2];
							PointD[] item = new PointD[3]
							{
								new PointD(corner1._f45bd_(), corner1._f45be_()),
								new PointD(corner2._f45bd_(), corner2._f45be_()),
								new PointD(corner3._f45bd_(), corner3._f45be_())
							};
							result.Add(item);
						}
						return result;
					}
				}
				catch
				{
				}
				// Every exception lands here and returns null, including a null triangle list from
				// Process. WriteFilledPolygon treats null as nothing to draw.
				return null;
			}

			/// <summary>
			/// Delegate types that match the native signatures, so the fields above can point at
			/// either DLL's import.
			/// </summary>
			private delegate int init_delegate(string x);

			private unsafe delegate int poly_delegate(double* values, int n, double* output);

			private delegate double update_delegate(int a);
		}

		/// <summary>
		/// Entity kinds recognised by ParseObjectType. SECTION and ENDSEC arrive as OBJ_BLOCK and
		/// OBJ_ENDBLK. AddEntity ignores OBJ_OTHER, and creates OBJ_TABLE, OBJ_ATTDEF and OBJ_EOF
		/// entries without storing them.
		/// </summary>
		private enum DxfObjectType
		{
			OBJ_OTHER,
			OBJ_SECTION,
			OBJ_TEXT,
			OBJ_LINE,
			OBJ_CIRCLE,
			OBJ_ARC,
			OBJ_POLYLINE,
			OBJ_VERTEX,
			OBJ_LWPOLYLINE,
			OBJ_ATTRIB,
			OBJ_SEQEND,
			OBJ_SOLID,
			OBJ_BLOCK,
			OBJ_LAYER,
			OBJ_ENDBLK,
			OBJ_INSERT,
			OBJ_TABLE,
			OBJ_EOF,
			OBJ_ATTDEF
		}

		/// <summary>
		/// ParseTextStyle yields TEXT_NORMAL only for the style name TXT and TEXT_OTHER for
		/// anything else. ImportDxf starts each file at TEXT_NORMAL.
		/// </summary>
		private enum DxfTextStyle
		{
			TEXT_OTHER,
			TEXT_NORMAL,
			TEXT_BOLD
		}

		/// <summary>
		/// Export factor applied to every TEXT height in WriteText. The constructor multiplies it
		/// by the DXFTextScale percentage, so a value of 120 gives 0.9 × 1.2 = 1.08.
		/// </summary>
		private double textScale = 0.9;

		/// <summary>
		/// 10/9 is the reciprocal of the default export factor 0.9. When neither registry
		/// percentage is changed, a height exported as h × 0.9 imports back as h.
		/// </summary>
		private double importTextScale = 10.0 / 9.0;

		/// <summary>
		/// Written into group 41 as the TEXT width factor, multiplied by the primitive's own
		/// stretch, which is capped at 1.
		/// </summary>
		private double textWidthRatio = 0.75;

		/// <summary>
		/// Added to the insertion X of left-aligned text and subtracted from that of right-aligned
		/// text. WriteText ignores it for centred text.
		/// </summary>
		private double textOffsetX;

		/// <summary>
		/// Added for bottom-aligned text and subtracted for top-aligned text. Vertically centred
		/// text ignores it.
		/// </summary>
		private double textOffsetY;

		/// <summary>
		/// Imported text gets an X scale of 1 divided by this value, so the default 0.75 gives
		/// about 1.333.
		/// </summary>
		private double importTextWidthRatio = 0.75;

		/// <summary>
		/// Multiplier from drawing units to DXF units. Both exports set it to zoom / 4, so zoom 1
		/// keeps this default of 0.25 and 100 drawing units become 25.
		/// </summary>
		private double unitScale = 0.25;

		/// <summary>
		/// Layer for connector markers. WriteTables always defines it with a negative color, and in
		/// DXF a negative layer color means the layer is off.
		/// </summary>
		private string connectionsLayer = "CONNECTIONS";

		/// <summary>
		/// When not null, WriteText puts every TEXT entity on this layer. A blank registry value is
		/// turned into null, so entities keep their own layers.
		/// </summary>
		private string textLayer;

		/// <summary>
		/// DXF chunks in file order. A chunk may hold several group-code lines joined by \n, and
		/// File.WriteAllLines adds one line break after each chunk, so chunks carry no trailing
		/// newline.
		/// </summary>
		private List<string> output;

		/// <summary>
		/// When true, an INSERT whose absolute X and Y scales match also gets a group 43 Z scale.
		/// </summary>
		private bool insertBlockZScale;

		/// <summary>
		/// Drawing-space extents. ExportDxf uses y_max to flip Y; ExportLaserDxf recomputes all
		/// four from its generated polygons before writing.
		/// </summary>
		private double x_min = 0.0;

		private double y_min = 0.0;

		private double x_max = 0.0;

		private double y_max = 0.0;

		/// <summary>
		/// Enables the pass at the end of ExportDxf that strips color-7 groups from every chunk
		/// after the BLOCKS header.
		/// </summary>
		private bool removeDefaultPenInBlocks = true;

		/// <summary>
		/// Import filters. Entities in an excluded space are marked hidden, and importOffLayers
		/// keeps entities and layers with negative colors visible.
		/// </summary>
		private bool importPaperSpace = true;

		private bool importModelSpace = true;

		private bool importOffLayers;

		/// <summary>
		/// Shared cap on scratch vertices, polyface faces, LWPOLYLINE vertex counts and the number
		/// of blocks.
		/// </summary>
		private const int MaxPoints = 10000;

		/// <summary>
		/// Every DxfBlock created during import. It starts with an unnamed root block that holds
		/// entities read before the first SECTION.
		/// </summary>
		private ArrayList blocks;

		/// <summary>
		/// Block that AddEntity appends to. VERTEX and SEQEND read its last entity.
		/// </summary>
		private DxfBlock cur_block;

		private int blockCount;

		/// <summary>
		/// Running count of committed entities; a closed polyline adds one extra.
		/// </summary>
		private int entityCount;

		/// <summary>
		/// Scratch vertex buffers. A POLYLINE sizes them to MaxPoints and each VERTEX fills the
		/// next slot. A LWPOLYLINE group 90 replaces vertexX and vertexY with arrays of exactly its
		/// declared vertex count.
		/// </summary>
		private double[] vertexX;

		private double[] vertexY;

		private double[] vertexBulge;

		/// <summary>
		/// Scratch polyface face indices. A POLYLINE with flag 64 allocates them, and they are set
		/// back to null once SEQEND has copied them into the entity.
		/// </summary>
		private int[] faceV1;

		private int[] faceV2;

		private int[] faceV3;

		private int[] faceV4;

		/// <summary>
		/// Base point of the block being read, subtracted from every X and Y coordinate group.
		/// BLOCK sets it, and ENDBLK or ENDSEC resets it to 0.
		/// </summary>
		private double blockBaseX;

		private double blockBaseY;

		private bool optionFlag;

		/// <summary>
		/// en-US without user overrides, so numbers format and parse with a period as the decimal
		/// separator, whatever the machine culture.
		/// </summary>
		private static NumberFormatInfo numberFormat = new CultureInfo("en-US", useUserOverride: false).NumberFormat;

		/// <summary>
		/// When true, POLYLINE and LWPOLYLINE keep group 40 as their width.
		/// </summary>
		private bool keepPolylineWidth = true;

		/// <summary>
		/// Reads optional export and import tuning values from the two registry keys through
		/// RegistryHelper. Each value is read in its own try, so a missing or wrongly typed value
		/// keeps its default and the values after it are still read. A null key name skips its
		/// whole group.
		/// </summary>
		public DxfConverter(string exportRegKey, string importRegKey)
		{
			output = new List<string>();
			if (exportRegKey != null)
			{
				Microsoft.Win32.RegistryKey registryKey = RegistryHelper.OpenSubKey(exportRegKey);
				if (registryKey != null)
				{
					try
					{
						textLayer = (string)registryKey.GetValue("DXFTextLayer", textLayer);
					}
					catch
					{
					}
					try
					{
						// Percentages are stored as integers, and the (int) cast throws for any
						// other stored type, which the catch swallows. A value of 80 gives 0.9 ×
						// 0.8 = 0.72.
						textScale *= (int)registryKey.GetValue("DXFTextScale", 100) / 100f;
					}
					catch
					{
					}
					try
					{
						textWidthRatio *= (int)registryKey.GetValue("DXFTextWidthRatio", 100) / 100f;
					}
					catch
					{
					}
					try
					{
						// Offsets are stored as strings, and a comma becomes a period before
						// parsing, so "1,5" and "1.5" both give 1.5. If the X offset fails to
						// parse, the Y offset is not read.
						textOffsetX = double.Parse(((string)registryKey.GetValue("DXFTextInsertOffsetX", "0")).Replace(",", "."), numberFormat);
						textOffsetY = double.Parse(((string)registryKey.GetValue("DXFTextInsertOffsetY", "0")).Replace(",", "."), numberFormat);
					}
					catch
					{
					}
					try
					{
						bool result = default(bool);
						// Stored as text. A value that bool.TryParse cannot read leaves result
						// false, so the flag becomes false.
						bool.TryParse((string)registryKey.GetValue("DXFInsertBlockZScale", insertBlockZScale.ToString()), out result);
						insertBlockZScale = result;
					}
					catch
					{
					}
					registryKey.Close();
				}
				// Blank or whitespace-only names count as no override.
				if (string.IsNullOrWhiteSpace(textLayer))
				{
					textLayer = null;
				}
			}
			if (importRegKey != null)
			{
				Microsoft.Win32.RegistryKey registryKey2 = RegistryHelper.OpenSubKey(importRegKey);
				if (registryKey2 != null)
				{
					try
					{
						importTextScale *= (int)registryKey2.GetValue("DXFTextScale", 100) / 100f;
					}
					catch
					{
					}
					try
					{
						importTextWidthRatio *= (int)registryKey2.GetValue("DXFTextWidthRatio", 100) / 100f;
					}
					catch
					{
					}
					registryKey2.Close();
				}
			}
		}

		/// <summary>
		/// Rotates (x, y) counterclockwise about the origin by angle degrees. It returns the new X
		/// when which is 1 and the new Y for any other value, so callers call it twice per point.
		/// Example: angle 90 and (1, 0) give X = cos 90° ≈ 0 and Y = sin 90° = 1.
		/// </summary>
		public static double RotateCoordinate(int which, double angle, double x, double y)
		{
			double sin = Math.Sin(angle * Math.PI / 180.0);
			double cos = Math.Cos(angle * Math.PI / 180.0);
			if (which == 1)
			{
				return x * cos - y * sin;
			}
			return x * sin + y * cos;
		}

		/// <summary>
		/// Writes the HEADER section with LIMMIN fixed at 0,0, LIMMAX from the paper size and
		/// EXTMIN/EXTMAX from the passed extents. unitScale must already be set before this is
		/// called.
		/// </summary>
		private void WriteHeader(double xMin, double xMax, double yMin, double yMax, double paper_w, double paper_h)
		{
			// Header extents are in DXF units.
			string item = string.Format(numberFormat, "  0\nSECTION\n  2\nHEADER\n  9\n$LIMMIN\n 10\n0\n 20\n0\n  9\n$LIMMAX\n 10\n{0}\n 20\n{1}\n  9\n$EXTMIN\n 10\n{2}\n 20\n{3}\n  9\n$EXTMAX\n 10\n{4}\n 20\n{5}\n  0\nENDSEC", paper_w * unitScale, paper_h * unitScale, xMin * unitScale, yMin * unitScale, xMax * unitScale, yMax * unitScale);
			output.Add(item);
		}

		/// <summary>
		/// Writes the TABLES section. LTYPE defines CONTINUOUS, DASHED, DOT and DASHDOT, the same
		/// names the writers put in group 6. LAYER gets one entry per distinct non-null name using
		/// color pen, then the connections layer and the optional text layer with color -pen, so
		/// pen "7" becomes -7.
		/// </summary>
		private void WriteTables(string pen, string[] layers)
		{
			string text = string.Format(numberFormat, "  0\nSECTION\n  2\nTABLES\n  0\nTABLE\n  2\nLTYPE\n 70\n9\n  0\nLTYPE\n  2\nCONTINUOUS\n 70\n64\n  3\nSolid line\n 72\n65\n 73\n0\n 40\n0\n  0\nLTYPE\n  2\nDASHED\n 70\n64\n  3\n__ __ __ __ __ __ __ __ __\n 72\n65\n 73\n2\n 40\n0.75\n 49\n0.5\n 49\n-0.25\n  0\nLTYPE\n  2\nDOT\n 70\n64\n  3\n...........................\n 72\n65\n 73\n2\n 40\n0.25\n 49\n0\n 49\n-0.25\n  0\nLTYPE\n  2\nDASHDOT\n 70\n64\n  3\n__ . __ . __ . __ . __ . __ . \n 72\n65\n 73\n4\n 40\n1\n 49\n0.5\n 49\n-0.25\n 49\n0\n 49\n-0.25\n  0\nENDTAB\n  0\nTABLE\n  2\nLAYER\n 70\n10\n");
			List<string> list = new List<string>(layers.Length);
			foreach (string layer in layers)
			{
				// Null slots are layer indices that this page never uses. When two indices
				// sanitise to the same name, only the first entry is written.
				if (layer != null && !list.Contains(layer))
				{
					text = text + "  0\nLAYER\n  2\n" + layer + "\n 70\n0\n 62\n" + pen + "\n  6\nCONTINUOUS\n";
					list.Add(layer);
				}
			}
			// Written in any case, so INSERTs and markers on connectionsLayer always find a layer
			// entry.
			text = text + "  0\nLAYER\n  2\n" + connectionsLayer + "\n 70\n0\n 62\n-" + pen + "\n  6\nCONTINUOUS\n";
			if (textLayer != null)
			{
				text = text + "  0\nLAYER\n  2\n" + textLayer + "\n 70\n0\n 62\n-" + pen + "\n  6\nCONTINUOUS\n";
			}
			text += "  0\nENDTAB\n  0\nENDSEC";
			output.Add(text);
		}

		/// <summary>
		/// Builds an INSERT of one of the cap blocks that ExportDxf defines. It is placed at (x2,
		/// y2), or at (x1, y1) when reverse is set, and rotated to the direction from point 1 to
		/// point 2. Caps with no block here, such as CAP_NONE, give an empty string.
		/// </summary>
		private string GetLineCapInsert(LineEndCap cap, string layer, double offsetX, double offsetY, double x1, double y1, double x2, double y2, bool reverse)
		{
			string result = "";
			double angle = 0.0;
			// When the X values are nearly equal the angle is ±90 directly. Otherwise -Atan2(y1 -
			// y2, x2 - x1) gives the same angle as Atan2(y2 - y1, x2 - x1); for example, (0,0) to
			// (1,1) gives 45°.
			if (FTCompare._f3bf1_(x1, x2))
			{
				angle = ((y1 > y2) ? (-90) : 90);
			}
			else
			{
				angle = 0.0 - Math.Atan2(0.0 - y2 + y1, x2 - x1) * 180.0 / Math.PI;
			}
			// Blind plugs are symmetric, so both ends use the same block. Arrows at the start use
			// the R blocks, because both ends share one angle and the R blocks point the other
			// way.
			if (cap == LineEndCap.CAP_BLIND_PLUG0)
			{
				result = (reverse ? string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCBP0", x1 + offsetX, y1 - offsetY, angle) : string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCBP0", x2 + offsetX, y2 - offsetY, angle));
			}
			else if (cap == LineEndCap.CAP_BLIND_PLUG1)
			{
				result = (reverse ? string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCBP1", x1 + offsetX, y1 - offsetY, angle) : string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCBP1", x2 + offsetX, y2 - offsetY, angle));
			}
			else if (cap == LineEndCap.CAP_BLIND_PLUG2)
			{
				result = (reverse ? string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCBP2", x1 + offsetX, y1 - offsetY, angle) : string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCBP2", x2 + offsetX, y2 - offsetY, angle));
			}
			else if (cap == LineEndCap.CAP_ARROW1)
			{
				result = (reverse ? string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCA1R", x1 + offsetX, y1 - offsetY, angle) : string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCA1", x2 + offsetX, y2 - offsetY, angle));
			}
			else if (cap == LineEndCap.CAP_ARROW2)
			{
				result = (reverse ? string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCA2R", x1 + offsetX, y1 - offsetY, angle) : string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCA2", x2 + offsetX, y2 - offsetY, angle));
			}
			else if (cap == LineEndCap.CAP_ARROW3)
			{
				result = (reverse ? string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCA3R", x1 + offsetX, y1 - offsetY, angle) : string.Format(numberFormat, "  0\nINSERT\n  8\n" + layer + "\n  2\n{0}\n 10\n{1}\n 20\n{2}\n 50\n{3}", "LCA3", x2 + offsetX, y2 - offsetY, angle));
			}
			return result;
		}

		/// <summary>
		/// Identity hook around exported coordinates; it returns its argument unchanged.
		/// </summary>
		private double Coord(double x)
		{
			return x;
		}

		/// <summary>
		/// Writes one primitive into the current BLOCK in block-local DXF coordinates. Values are
		/// scaled by unitScale and Y is negated, since DXF Y points up; the layer reference point
		/// (ox, oy) is added in X and subtracted in the flipped Y. Outlines become LINE, CIRCLE,
		/// ARC or POLYLINE entities, fills become SOLIDs or triangulated polygons, and end caps
		/// become INSERTs. Primitives whose alpha is 0 are skipped.
		/// </summary>
		private void WritePrimitive(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim, LineStyle style, string layer, string pen, double ox, double oy, double sx, double sy, FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options, bool has_hatching)
		{
			Color color = prim.color;
			if (color.A < 1)
			{
				return;
			}
			double offsetX = ox * unitScale;
			double offsetY = oy * unitScale;
			// A prim._f2e82_ equal to Transparent or White counts as unfilled, so the shape is
			// written as an outline only.
			bool unfilled = FTCompare.AreColorsSame(prim._f2e82_, Color.Transparent) || FTCompare.AreColorsSame(prim._f2e82_, Color.White);
			switch (prim._f36d0_)
			{
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line:
			{
				double x1 = prim.x1 * unitScale;
				// Example with unitScale 0.25: prim.y1 = 40 gives y1 = -10.
				double y1 = (0.0 - prim.y1) * unitScale;
				double x2 = prim.x2 * unitScale;
				double y2 = (0.0 - prim.y2) * unitScale;
				// The style argument, not prim.style, chooses the DXF line type here. STY_STDLINE
				// and the other styles add no group 6.
				string item = "  0\nLINE\n  8\n" + layer + "\n 62\n" + pen;
				if (style == LineStyle.STY_DASH)
				{
					item += "\n  6\nDASHED";
				}
				else if (style == LineStyle.STY_DOT)
				{
					item += "\n  6\nDOT";
				}
				else if (style == LineStyle.STY_DASHDOT)
				{
					item += "\n  6\nDASHDOT";
				}
				item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", Coord(x1 + offsetX), Coord(y1 - offsetY), Coord(x2 + offsetX), Coord(y2 - offsetY));
				output.Add(item);
				// _f3528_ goes at the second point; _f3527_ goes at the first, with reverse set.
				if (prim._f3528_ != LineEndCap.CAP_NONE)
				{
					item = GetLineCapInsert(prim._f3528_, layer, offsetX, offsetY, x1, y1, x2, y2, reverse: false);
					output.Add(item);
				}
				if (prim._f3527_ != LineEndCap.CAP_NONE)
				{
					item = GetLineCapInsert(prim._f3527_, layer, offsetX, offsetY, x1, y1, x2, y2, reverse: true);
					output.Add(item);
				}
				break;
			}
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle:
			{
				// Corners stay in unscaled drawing units with the reference point added, because
				// WritePolyline and WriteSolid apply unitScale themselves.
				List<PointD> corners = new List<PointD>(5);
				double left = prim.x1 + ox;
				double top = prim.y1 + oy;
				PointD corner = new PointD(left, top);
				corners.Add(corner);
				corner = new PointD(left + prim.w, top);
				corners.Add(corner);
				corner = new PointD(left + prim.w, top + prim.h);
				corners.Add(corner);
				corner = new PointD(left, top + prim.h);
				corners.Add(corner);
				corner = corners[0];
				corners.Add(corner);
				if (unfilled)
				{
					// Passing y_max as oy cancels WritePolyline's (y_max - Y) term. With y_max
					// 100, Y 10 and unitScale 0.25, it writes 22.5 - 25 = -2.5, the same -Y ×
					// unitScale the other cases use.
					WritePolyline(corners, prim.style, layer, pen, 0.0, y_max);
					break;
				}
				// A scratch primitive carries the five corners so WriteSolid can index them. Since
				// ox and oy are already folded into the corners, the offsets passed are zero.
				FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive solid = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
				solid.x_values = new double[5]
				{
					corner.X,
					corners[1].X,
					corners[2].X,
					corners[3].X,
					corners[4].X
				};
				solid.y_values = new double[5]
				{
					corner.Y,
					corners[1].Y,
					corners[2].Y,
					corners[3].Y,
					corners[4].Y
				};
				// Two SOLIDs cover the rectangle; see WriteSolid for which corners each one
				// receives.
				WriteSolid(solid, layer, pen, 0.0, 0.0, 0, 1, 2);
				WriteSolid(solid, layer, pen, 0.0, 0.0, 2, 3, 0);
				break;
			}
			// Point-list primitive. Unfilled ones become a polyline scaled by sx and sy. Filled
			// ones become SOLIDs or a triangulated polygon built from points without those scales.
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_:
			{
				if (unfilled)
				{
					List<PointD> outline = new List<PointD>(prim.x_values.Length);
					for (int k = 0; k < prim.x_values.Length; k++)
					{
						outline.Add(new PointD(prim.x_values[k] * sx + ox, prim.y_values[k] * sy + oy));
					}
					WritePolyline(outline, prim.style, layer, pen, 0.0, y_max);
				}
				else
				{
					// Five values may describe a closed rectangle. Consecutive duplicates and the
					// closing copy are dropped first, so an axis-aligned rectangle reduces to four
					// points matching one of the two corner orders tested below.
					if (prim.x_values.Length == 5)
					{
						List<PointD> quad = new List<PointD>(prim.x_values.Length);
						for (int l = 0; l < prim.x_values.Length; l++)
						{
							PointD point = new PointD(prim.x_values[l] + ox, prim.y_values[l] + oy);
							if (l == 0 || !FTCompare._f3bf1_(point, quad[quad.Count - 1]))
							{
								quad.Add(point);
							}
						}
						if (FTCompare._f3bf1_(quad[0], quad[quad.Count - 1]))
						{
							quad.RemoveAt(quad.Count - 1);
						}
						// The first test matches a run that starts horizontally (points 0 and 1
						// share Y); the second matches one that starts vertically (points 0 and 1
						// share X).
						if (quad.Count == 4 && quad[0].X == quad[3].X && quad[1].X == quad[2].X && quad[0].Y == quad[1].Y && quad[2].Y == quad[3].Y)
						{
							// The SOLIDs read the raw x_values together with the scaled offsets,
							// not the deduplicated list.
							WriteSolid(prim, layer, pen, offsetX, offsetY, 0, 1, 2);
							WriteSolid(prim, layer, pen, offsetX, offsetY, 2, 3, 0);
							return;
						}
						if (quad.Count == 4 && quad[0].X == quad[1].X && quad[2].X == quad[3].X && quad[0].Y == quad[3].Y && quad[1].Y == quad[2].Y)
						{
							WriteSolid(prim, layer, pen, offsetX, offsetY, 0, 1, 2);
							WriteSolid(prim, layer, pen, offsetX, offsetY, 2, 3, 0);
							return;
						}
					}
					// More than four values are deduplicated and triangulated. Fewer than three
					// distinct points draw nothing, and the return also skips the end caps below.
					if (prim.x_values.Length > 4)
					{
						List<PointD> polygon = new List<PointD>(prim.x_values.Length);
						for (int i = 0; i < prim.x_values.Length; i++)
						{
							PointD point = new PointD(prim.x_values[i] + ox, prim.y_values[i] + oy);
							if (i == 0 || !FTCompare._f3bf1_(point, polygon[polygon.Count - 1]))
							{
								polygon.Add(point);
							}
						}
						if (FTCompare._f3bf1_(polygon[0], polygon[polygon.Count - 1]))
						{
							polygon.RemoveAt(polygon.Count - 1);
						}
						if (polygon.Count > 2)
						{
							WriteFilledPolygon(polygon, prim.style, layer, pen, 0.0, y_max);
						}
						return;
					}
					// Three or four values give one SOLID; with four, WriteSolid also picks up the
					// fourth point.
					if (prim.x_values.Length > 2)
					{
						WriteSolid(prim, layer, pen, offsetX, offsetY, 0, 1, 2);
					}
				}
				// Caps use the last two points for _f3528_ and the first two for _f3527_. They are
				// scaled and Y-negated like the other coordinates, but without sx and sy.
				if (prim.x_values.Length > 1)
				{
					if (prim._f3528_ != LineEndCap.CAP_NONE)
					{
						int last = prim.x_values.Length - 1;
						double px1 = prim.x_values[last - 1] * unitScale;
						double py1 = (0.0 - prim.y_values[last - 1]) * unitScale;
						double px2 = prim.x_values[last] * unitScale;
						double py2 = (0.0 - prim.y_values[last]) * unitScale;
						string capInsert = GetLineCapInsert(prim._f3528_, layer, offsetX, offsetY, px1, py1, px2, py2, reverse: false);
						output.Add(capInsert);
					}
					if (prim._f3527_ != LineEndCap.CAP_NONE)
					{
						double px1 = prim.x_values[0] * unitScale;
						double py1 = (0.0 - prim.y_values[0]) * unitScale;
						double px2 = prim.x_values[1] * unitScale;
						double py2 = (0.0 - prim.y_values[1]) * unitScale;
						string capInsert = GetLineCapInsert(prim._f3527_, layer, offsetX, offsetY, px1, py1, px2, py2, reverse: true);
						output.Add(capInsert);
					}
				}
				break;
			}
			// Centre and radius are scaled; the centre Y is negated.
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle:
			{
				double centerX = prim.x1 * unitScale;
				double centerY = (0.0 - prim.y1) * unitScale;
				double radius = prim.r1 * unitScale;
				if (unfilled)
				{
					string text = "  0\nCIRCLE\n  8\n" + layer + "\n 62\n" + pen;
					if (style == LineStyle.STY_DASH)
					{
						text += "\n  6\nDASHED";
					}
					else if (style == LineStyle.STY_DOT)
					{
						text += "\n  6\nDOT";
					}
					else if (style == LineStyle.STY_DASHDOT)
					{
						text += "\n  6\nDASHDOT";
					}
					text += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 40\n{2}", centerX + offsetX, centerY - offsetY, radius);
					output.Add(text);
				}
				else
				{
					// A filled circle becomes a closed POLYLINE of two half-circle segments (bulge
					// 1) on a path of radius r/2, with start and end width r, so it covers the
					// disc from the centre out to r. Example r = 4: vertices at cx - 2 and cx + 2,
					// width 4.
					string disc = "  0\nPOLYLINE\n  8\n" + layer + "\n 62\n" + pen;
					disc += string.Format(numberFormat, "\n 70\n1\n 66\n1\n 40\n{0}\n 41\n{1}\n  0\nVERTEX\n  8\n" + layer + "\n 10\n{2}\n 20\n{3}\n 42\n1\n  0\nVERTEX\n  8\n" + layer + "\n 10\n{4}\n 20\n{5}\n 42\n1\n  0\nSEQEND\n  8\n" + layer, radius, radius, centerX - radius / 2.0 + offsetX, centerY - offsetY, centerX + radius / 2.0 + offsetX, centerY - offsetY);
					output.Add(disc);
				}
				break;
			}
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc:
			{
				double centerX = prim.x1 * unitScale;
				double centerY = (0.0 - prim.y1) * unitScale;
				double radius = prim.r1 * unitScale;
				// Start and end angles pass through in degrees.
				double start = prim._f2f9c_;
				double end = prim.end;
				// Only unfilled arcs without hatching become a plain ARC. Other arcs are
				// tessellated; they are closed when filled or hatched and filled only when filled.
				// _f36d6_ selects chord closure instead of a pie through the centre.
				if (unfilled && !has_hatching)
				{
					string text = "  0\nARC\n  8\n" + layer + "\n 62\n" + pen;
					if (style == LineStyle.STY_DASH)
					{
						text += "\n  6\nDASHED";
					}
					else if (style == LineStyle.STY_DOT)
					{
						text += "\n  6\nDOT";
					}
					else if (style == LineStyle.STY_DASHDOT)
					{
						text += "\n  6\nDASHDOT";
					}
					text += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 40\n{2}\n 50\n{3}\n 51\n{4}", centerX + offsetX, centerY - offsetY, radius, start, end);
					output.Add(text);
				}
				else
				{
					WriteEllipseArc(centerX, centerY, radius, radius, start, end, 0.0, style, layer, pen, offsetX, offsetY, !unfilled || has_hatching, !unfilled, prim._f36d6_);
				}
				// The end cap sits at the end angle with reverse false, so the forward arrow
				// blocks apply.
				if (prim._f3528_ != LineEndCap.CAP_NONE)
				{
					double radiusX = prim.r1 * unitScale;
					double radiusY = prim.r2 * unitScale;
					// The cap direction uses the end angle and a point 1° further on. Note that Y
					// uses r2 as the radius.
					double px1 = centerX + Math.Cos(prim.end * Math.PI / 180.0) * radiusX;
					double py1 = centerY + Math.Sin(prim.end * Math.PI / 180.0) * radiusY;
					double px2 = centerX + Math.Cos((prim.end + 1.0) * Math.PI / 180.0) * radiusX;
					double py2 = centerY + Math.Sin((prim.end + 1.0) * Math.PI / 180.0) * radiusY;
					string capInsert = GetLineCapInsert(prim._f3528_, layer, offsetX, offsetY, px1, py1, px2, py2, reverse: false);
					output.Add(capInsert);
				}
				// The start cap mirrors the end cap, using the start angle with reverse set, so
				// the R arrow blocks are chosen.
				if (prim._f3527_ != LineEndCap.CAP_NONE)
				{
					double radiusX = prim.r1 * unitScale;
					double radiusY = prim.r2 * unitScale;
					double px1 = centerX + Math.Cos(prim._f2f9c_ * Math.PI / 180.0) * radiusX;
					double py1 = centerY + Math.Sin(prim._f2f9c_ * Math.PI / 180.0) * radiusY;
					double px2 = centerX + Math.Cos((prim._f2f9c_ + 1.0) * Math.PI / 180.0) * radiusX;
					double py2 = centerY + Math.Sin((prim._f2f9c_ + 1.0) * Math.PI / 180.0) * radiusY;
					string capInsert = GetLineCapInsert(prim._f3527_, layer, offsetX, offsetY, px1, py1, px2, py2, reverse: true);
					output.Add(capInsert);
				}
				break;
			}
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse:
			{
				double centerX = prim.x1 * unitScale;
				double centerY = (0.0 - prim.y1) * unitScale;
				double radiusX = prim.r1 * unitScale;
				double radiusY = prim.r2 * unitScale;
				// Full ellipses are always tessellated. close is false because a 360° span is
				// never closed explicitly, and fill sends the points to WriteFilledPolygon.
				WriteEllipseArc(centerX, centerY, radiusX, radiusY, 0.0, 360.0, 0.0, style, layer, pen, offsetX, offsetY, false, !unfilled, prim._f36d6_);
				break;
			}
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.SectorEllipse:
			{
				double centerX = prim.x1 * unitScale;
				double centerY = (0.0 - prim.y1) * unitScale;
				double radiusX = prim.r1 * unitScale;
				double radiusY = prim.r2 * unitScale;
				double start = prim._f2f9c_;
				double end = prim.end;
				double rotation = prim._f36d5_;
				WriteEllipseArc(centerX, centerY, radiusX, radiusY, start, end, rotation, style, layer, pen, offsetX, offsetY, !unfilled || has_hatching, !unfilled, prim._f36d6_);
				if (prim._f3528_ != LineEndCap.CAP_NONE)
				{
					// The cap direction runs from the end point given by EllipseAngles to the end
					// of a range widened by 0.1° on each side. When FTCompare._f4083_ does not
					// hold for rotation, both offsets are passed through FTObject._f3595_ with
					// -rotation.
					PointD angles = FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.EllipseAngles(radiusX, radiusY, start, end);
					PointD anglesWide = FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.EllipseAngles(radiusX, radiusY, start - 0.1, end + 0.1);
					double dx1 = Math.Cos(angles.Y) * radiusX;
					double dy1 = Math.Sin(angles.Y) * radiusY;
					double dx2 = Math.Cos(anglesWide.Y) * radiusX;
					double dy2 = Math.Sin(anglesWide.Y) * radiusY;
					if (!FTCompare._f4083_(rotation))
					{
						double tx = dx1;
						double ty = dy1;
						dx1 = FTObject._f3595_(1, 0.0 - rotation, tx, ty);
						dy1 = FTObject._f3595_(0, 0.0 - rotation, tx, ty);
						tx = dx2;
						ty = dy2;
						dx2 = FTObject._f3595_(1, 0.0 - rotation, tx, ty);
						dy2 = FTObject._f3595_(0, 0.0 - rotation, tx, ty);
					}
					double px1 = centerX + dx1;
					double py1 = centerY + dy1;
					double px2 = centerX + dx2;
					double py2 = centerY + dy2;
					string capInsert = GetLineCapInsert(prim._f3528_, layer, offsetX, offsetY, px1, py1, px2, py2, reverse: false);
					output.Add(capInsert);
				}
				if (prim._f3527_ != LineEndCap.CAP_NONE)
				{
					// For the start cap the order is reversed: from the widened start to the exact
					// start, so the direction leads into the start point.
					PointD anglesWide = FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.EllipseAngles(radiusX, radiusY, start - 0.1, end + 0.1);
					PointD angles = FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.EllipseAngles(radiusX, radiusY, start, end);
					double dx1 = Math.Cos(anglesWide.X) * radiusX;
					double dy1 = Math.Sin(anglesWide.X) * radiusY;
					double dx2 = Math.Cos(angles.X) * radiusX;
					double dy2 = Math.Sin(angles.X) * radiusY;
					if (!FTCompare._f4083_(rotation))
					{
						double tx = dx1;
						double ty = dy1;
						dx1 = FTObject._f3595_(1, 0.0 - rotation, tx, ty);
						dy1 = FTObject._f3595_(0, 0.0 - rotation, tx, ty);
						tx = dx2;
						ty = dy2;
						dx2 = FTObject._f3595_(1, 0.0 - rotation, tx, ty);
						dy2 = FTObject._f3595_(0, 0.0 - rotation, tx, ty);
					}
					double px1 = centerX + dx1;
					double py1 = centerY + dy1;
					double px2 = centerX + dx2;
					double py2 = centerY + dy2;
					string capInsert = GetLineCapInsert(prim._f3527_, layer, offsetX, offsetY, px1, py1, px2, py2, reverse: true);
					output.Add(capInsert);
				}
				break;
			}
			// Each text line becomes one TEXT entity with pen 7. A negative text_stretch mirrors
			// the text in X, and its magnitude, capped at 1, is the width factor.
			case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text:
			{
				double left = prim.x1 * unitScale;
				double top = (0.0 - prim.y1) * unitScale;
				double right = prim.x2 * unitScale;
				double bottom = (0.0 - prim.y2) * unitScale;
				double h = prim.text_height * unitScale;
				FTComponent.ComponentGraphics.TextAlignHor hAlign = prim._f2ff8_;
				FTComponent.ComponentGraphics.TextAlignVer vAlign = prim._f2ff7_;
				bool mirrorX = prim.text_stretch < 0.0;
				bool mirrorY = false;
				double widthFactor = Math.Abs(prim.text_stretch);
				RectangleD realExtent = prim.GetRealExtent(0.0, 1.0, 1.0, false);
				// Line pitch is the height of the primitive's real extent divided by the number of
				// lines.
				double lineHeight = realExtent.Height * unitScale / (double)prim.TextLines.Length;
				if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Center)
				{
					// Vertically centred block of lines. Example with 3 lines, pitch 2 and a
					// middle of 10: the start value is 14, decremented before each line, so the
					// lines sit at 12, 10 and 8 around 10.
					double lineY = (top + bottom) / 2.0 + (double)(prim.TextLines.Length - 1) * lineHeight / 2.0 + lineHeight;
					foreach (string line in prim.TextLines)
					{
						string text = line;
						// options._c1b0_ maps whole line texts to replacement texts. The exports
						// set it per graphics layer from options.TextMappings.
						if (options._c1b0_ != null && options._c1b0_.ContainsKey(text))
						{
							text = options._c1b0_[text];
						}
						lineY -= lineHeight;
						// Empty lines still advance the line position but produce no entity.
						if (text.Length > 0)
						{
							WriteText(layer, "7", left, right, lineY, h, prim._f36d5_, hAlign, vAlign, text, offsetX, offsetY, mirrorX, mirrorY, Math.Min(1.0, widthFactor));
						}
					}
				}
				else if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
				{
					// Bottom-aligned lines. Example with 3 lines, pitch 2 and bottom 0: the start
					// value is 6, so the lines sit at 4, 2 and 0, with the last line on the
					// bottom.
					double lineY = bottom + (double)prim.TextLines.Length * lineHeight;
					foreach (string line in prim.TextLines)
					{
						string text = line;
						if (options._c1b0_ != null && options._c1b0_.ContainsKey(text))
						{
							text = options._c1b0_[text];
						}
						lineY -= lineHeight;
						if (text.Length > 0)
						{
							WriteText(layer, "7", left, right, lineY, h, prim._f36d5_, hAlign, vAlign, text, offsetX, offsetY, mirrorX, mirrorY, Math.Min(1.0, widthFactor));
						}
					}
				}
				else
				{
					// Top-aligned lines: the first line sits at top, and each later line steps
					// down by one pitch after being written.
					double lineY = top;
					foreach (string line in prim.TextLines)
					{
						string text = line;
						if (options._c1b0_ != null && options._c1b0_.ContainsKey(text))
						{
							text = options._c1b0_[text];
						}
						if (text.Length > 0)
						{
							WriteText(layer, "7", left, right, lineY, h, prim._f36d5_, hAlign, vAlign, text, offsetX, offsetY, mirrorX, mirrorY, Math.Min(1.0, widthFactor));
						}
						lineY -= lineHeight;
					}
				}
				break;
			}
			}
		}

		/// <summary>
		/// Writes one SOLID from three indexed points of prim. When there are more than three
		/// values, the fourth DXF corner is always x_values[3], whatever i0..i2 are; otherwise it
		/// repeats i2. SOLID lists its third and fourth corners crossed, so group 12 gets that
		/// fourth point and group 13 gets i2. With five rectangle corners, (0,1,2) writes 0,1,3,2,
		/// the full quad, and (2,3,0) writes 2,3,3,0, a triangle inside it.
		/// </summary>
		private void WriteSolid(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim, string layer, string pen, double offsetX, double offsetY, int i0, int i1, int i2)
		{
			double x0 = prim.x_values[i0] * unitScale;
			double y0 = (0.0 - prim.y_values[i0]) * unitScale;
			double x1 = prim.x_values[i1] * unitScale;
			double y1 = (0.0 - prim.y_values[i1]) * unitScale;
			double x2 = prim.x_values[i2] * unitScale;
			double y2 = (0.0 - prim.y_values[i2]) * unitScale;
			double x3 = x2;
			double y3 = y2;
			if (prim.x_values.Length > 3)
			{
				x3 = prim.x_values[3] * unitScale;
				y3 = (0.0 - prim.y_values[3]) * unitScale;
			}
			string item = string.Format(numberFormat, "  0\nSOLID\n  8\n{0}\n 62\n{1}\n 10\n{2}\n 20\n{3}\n 11\n{4}\n 21\n{5}\n 12\n{6}\n 22\n{7}\n 13\n{8}\n 23\n{9}", layer, pen, x0 + offsetX, y0 - offsetY, x1 + offsetX, y1 - offsetY, x3 + offsetX, y3 - offsetY, x2 + offsetX, y2 - offsetY);
			output.Add(item);
		}

		/// <summary>
		/// Builds a TEXT entity. Height is multiplied by textScale, and line breaks become spaces
		/// because TEXT holds a single line. When justification groups 72 or 73 are set, DXF
		/// positions the text by the second point, so both 10/20 and 11/21 are written.
		/// Left-aligned, bottom text writes only 10/20.
		/// </summary>
		private void WriteText(string layer, string pen, double x1, double x2, double y2, double h, double rotation, FTComponent.ComponentGraphics.TextAlignHor hAlign, FTComponent.ComponentGraphics.TextAlignVer vAlign, string text, double ox, double oy, bool mirrorX, bool mirrorY, double widthFactor)
		{
			h *= textScale;
			if (textLayer != null)
			{
				layer = textLayer;
			}
			// The two-character pairs are replaced before the single characters, so each line
			// break turns into exactly one space.
			text = text.Replace("\n\r", " ");
			text = text.Replace("\r\n", " ");
			text = text.Replace("\n", " ");
			text = text.Replace("\r", " ");
			string entity = "  0\nTEXT\n  8\n" + layer + "\n 62\n" + pen + string.Format(numberFormat, "\n 40\n{0}\n 41\n{2}\n  1\n{1}\n  7\nSTANDARD", h, text, textWidthRatio * widthFactor);
			double insertX = x1 + ox + textOffsetX;
			double insertY = y2 - oy + h / 2.0 + textOffsetY;
			// Group 71 generation flags: 2 mirrors in X, 4 turns the text upside down, and 6 does
			// both.
			if (mirrorX && mirrorY)
			{
				entity += "\n 71\n6";
			}
			else if (mirrorX)
			{
				entity += "\n 71\n2";
			}
			else if (mirrorY)
			{
				entity += "\n 71\n4";
			}
			// With X mirrored, left and right alignment swap before the insertion point is chosen.
			if (mirrorX)
			{
				if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Left)
				{
					hAlign = FTComponent.ComponentGraphics.TextAlignHor.Right;
				}
				else if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Right)
				{
					hAlign = FTComponent.ComponentGraphics.TextAlignHor.Left;
				}
			}
			// Centred text sits midway between x1 and x2 and ignores textOffsetX; right-aligned
			// text sits at x2 minus the offset.
			if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Center)
			{
				entity += "\n 72\n1";
				insertX = x1 + (x2 - x1) / 2.0 + ox;
			}
			else if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Right)
			{
				entity += "\n 72\n2";
				insertX = x2 + ox - textOffsetX;
			}
			// Top alignment gives y2 - oy - h/4 - textOffsetY, centre gives y2 - oy, and bottom
			// keeps y2 - oy + h/2 + textOffsetY. With h = 4 and no offsets, these are 1 below,
			// exactly at, and 2 above y2 - oy.
			if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Top)
			{
				entity += "\n 73\n3";
				insertY = y2 - oy - h / 4.0 - textOffsetY;
			}
			else if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Center)
			{
				entity += "\n 73\n2";
				insertY = y2 - oy;
			}
			// Group 50 rotation is written only when FTCompare._f4083_ does not hold for rotation.
			if (!FTCompare._f4083_(rotation))
			{
				entity += string.Format(numberFormat, "\n 50\n{0}", rotation);
			}
			if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Left && vAlign == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
			{
				entity += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}", insertX, insertY);
			}
			else
			{
				entity += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", insertX, insertY, insertX, insertY);
			}
			output.Add(entity);
		}

		/// <summary>
		/// Tessellates an elliptic arc. It writes an open POLYLINE of straight segments, or, when
		/// fill is set, sends the same points to WriteFilledPolygon instead. EllipseAngles turns
		/// the start and end degrees into parameter angles in radians for Cos and Sin, and rotation
		/// is applied through FTObject._f3595_. x1 and y1 are already in output units; ox is added
		/// and oy subtracted.
		/// </summary>
		private void WriteEllipseArc(double x1, double y1, double rx, double ry, double start, double end, double rotation, LineStyle style, string layer, string pen, double ox, double oy, bool close, bool fill, bool chord)
		{
			string text = "  0\nPOLYLINE\n  8\n" + layer + "\n 62\n" + pen;
			switch (style)
			{
			case LineStyle.STY_DASH:
				text = text + "\n  6\nDASHED";
				break;
			case LineStyle.STY_DOT:
				text = text + "\n  6\nDOT";
				break;
			case LineStyle.STY_DASHDOT:
				text = text + "\n  6\nDASHDOT";
				break;
			}
			text += "\n 70\n0\n 66\n1\n 40\n0\n 41\n0";
			PointD angles = FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.EllipseAngles(rx, ry, start, end);
			double startAngle = angles.X;
			double endAngle = angles.Y;
			// Span in degrees wraps through 360 when start is not below end: 270 to 90 gives 180,
			// and equal start and end give a full 360.
			double span = ((start < end) ? (end - start) : (360.0 + (end - start)));
			// Roughly one vertex per 3°, clamped to 4..800. Examples: 90° gives 30 vertices, 5°
			// gives 4, and 360° gives 120.
			int segments = (int)span / 3;
			if (segments < 4)
			{
				segments = 4;
			}
			if (segments > 800)
			{
				segments = 800;
			}
			// Dividing by segments - 1 makes the last vertex land exactly on the end angle. A
			// negative step means the parameter range wraps, so 2π is added to it.
			double step = (endAngle - startAngle) / (double)(segments - 1);
			if (step < 0.0)
			{
				step = (Math.PI * 2.0 + (endAngle - startAngle)) / (double)(segments - 1);
			}
			double angle = startAngle;
			double firstX = 0.0;
			double firstY = 0.0;
			List<PointD> list = new List<PointD>(segments + 2);
			for (int i = 0; i < segments; i++)
			{
				double dx = Math.Cos(angle) * rx;
				double dy = Math.Sin(angle) * ry;
				if (!FTCompare._f4083_(rotation))
				{
					double tx = dx;
					double ty = dy;
					dx = FTObject._f3595_(1, 0.0 - rotation, tx, ty);
					dy = FTObject._f3595_(0, 0.0 - rotation, tx, ty);
				}
				if (i == 0)
				{
					firstX = dx;
					firstY = dy;
				}
				// Every VERTEX has bulge 0, so the arc is approximated by straight pieces.
				text += string.Format(numberFormat, "\n  0\nVERTEX\n  8\n{0}\n 10\n{1}\n 20\n{2}\n 42\n{3}\n 70\n2\n 50\n90", layer, x1 + dx + ox, y1 + dy - oy, 0);
				angle += step;
				// The same point is also kept in drawing units with Y negated back.
				// WriteFilledPolygon, called with oy = y_max, maps it to exactly this output
				// position again.
				list.Add(new PointD((x1 + dx + ox) / unitScale, (0.0 - (y1 + dy - oy)) / unitScale));
			}
			// Only partial arcs are closed. A pie adds the centre first; a chord returns straight
			// to the first point.
			if (close && span < 360.0)
			{
				if (!chord)
				{
					text += string.Format(numberFormat, "\n  0\nVERTEX\n  8\n{0}\n 10\n{1}\n 20\n{2}\n 42\n{3}\n 70\n2\n 50\n90", layer, x1 + ox, y1 - oy, 0);
					list.Add(new PointD((x1 + ox) / unitScale, (0.0 - (y1 - oy)) / unitScale));
				}
				text += string.Format(numberFormat, "\n  0\nVERTEX\n  8\n{0}\n 10\n{1}\n 20\n{2}\n 42\n{3}\n 70\n2\n 50\n90", layer, x1 + firstX + ox, y1 + firstY - oy, 0);
				list.Add(new PointD((x1 + firstX + ox) / unitScale, (0.0 - (y1 + firstY - oy)) / unitScale));
			}
			text = text + "\n  0\nSEQEND\n  8\n" + layer;
			// A filled arc writes only triangles, and the POLYLINE text built above is discarded.
			if (fill)
			{
				WriteFilledPolygon(list, style, layer, pen, 0.0, y_max);
			}
			else
			{
				output.Add(text);
			}
		}

		/// <summary>
		/// Splits a GraphicsPath into one point array per figure. Closed figures get their start
		/// point appended, so each array is explicitly closed. If an exception occurs, the figures
		/// collected so far are returned.
		/// </summary>
		private static List<System.Drawing.PointF[]> GetPathPointsOfAllSubPaths(GraphicsPath graphicsPath)
		{
			List<System.Drawing.PointF[]> list = new List<System.Drawing.PointF[]>();
			try
			{
				if (graphicsPath != null)
				{
					System.Drawing.PointF[] pathPoints = graphicsPath.PathPoints;
					GraphicsPathIterator graphicsPathIterator = new GraphicsPathIterator(graphicsPath);
					for (int i = 0; i < graphicsPathIterator.SubpathCount; i++)
					{
						int startIndex;
						int endIndex;
						bool isClosed;
						graphicsPathIterator.NextSubpath(out startIndex, out endIndex, out isClosed);
						List<System.Drawing.PointF> list2 = new List<System.Drawing.PointF>();
						for (int j = startIndex; j <= endIndex; j++)
						{
							list2.Add(pathPoints[j]);
						}
						if (isClosed)
						{
							list2.Add(pathPoints[startIndex]);
						}
						list.Add(list2.ToArray());
					}
				}
				return list;
			}
			catch (Exception)
			{
			}
			return list;
		}

		/// <summary>
		/// Outlines of a single character laid out by GDI+. Any exception, for example from the
		/// font or the layout, yields an empty list.
		/// </summary>
		private static List<System.Drawing.PointF[]> GetPathPointsForCharacter(char singleChar, FontFamily fontFamily, int fontStyle, float emSize, System.Drawing.PointF origin, StringFormat format)
		{
			try
			{
				using (GraphicsPath graphicsPath = new GraphicsPath())
				{
					graphicsPath.AddString(singleChar.ToString(), fontFamily, fontStyle, emSize, origin, format);
					return GetPathPointsOfAllSubPaths(graphicsPath);
				}
			}
			catch (Exception)
			{
			}
			return new List<System.Drawing.PointF[]>();
		}

		/// <summary>
		/// Outlines of a whole string, with the same failure rule. ExportLaserDxf calls this once
		/// per text line.
		/// </summary>
		private static List<System.Drawing.PointF[]> GetPathPointsForString(string text, FontFamily fontFamily, int fontStyle, float emSize, System.Drawing.PointF origin, StringFormat format)
		{
			try
			{
				using (GraphicsPath graphicsPath = new GraphicsPath())
				{
					graphicsPath.AddString(text, fontFamily, fontStyle, emSize, origin, format);
					return GetPathPointsOfAllSubPaths(graphicsPath);
				}
			}
			catch (Exception)
			{
			}
			return new List<System.Drawing.PointF[]>();
		}

		/// <summary>
		/// List overload that forwards to the array version.
		/// </summary>
		private List<PointD> ThickenPolyline(List<PointD> ori_pts, double width)
		{
			return ThickenPolyline(ori_pts.ToArray(), width);
		}

		/// <summary>
		/// Absolute tolerance of 1e-8, used for the vertical and horizontal offset-line checks and
		/// for the equal-radii test.
		/// </summary>
		private static bool AreEqual(double x, double y)
		{
			return Math.Abs(x - y) < 1E-08;
		}

		/// <summary>
		/// Turns an open polyline into a closed outline of the given total width; it needs at least
		/// two points. It walks the points out and back, offsetting each segment by half the width
		/// to the same side of its direction. On the way back that side is the opposite side of the
		/// line, so the two passes together enclose the stroke.
		/// </summary>
		private List<PointD> ThickenPolyline(PointD[] ori_pts, double width)
		{
			width /= 2.0;
			List<PointD> points = new List<PointD>(ori_pts);
			PointD second = points[1];
			// Example: A, B, C becomes the walk B, A, B, C, B, A, B. The copies of B at both ends
			// let A be handled as an interior vertex. The reversals at A and at C produce the
			// square ends.
			points.Insert(0, new PointD(second.X, second.Y));
			List<PointD> path = new List<PointD>();
			path.AddRange(points);
			points.Reverse();
			points.RemoveAt(0);
			path.AddRange(points);
			List<PointD> result = new List<PointD>();
			// Each interior vertex of the walk gets one offset per neighbouring segment, (w sin a,
			// -w cos a), where w is the halved width and a the segment angle.
			for (int i = 1; i < path.Count - 1; i++)
			{
				SegmentD line = new SegmentD(path[i - 1], path[i]);
				SegmentD line2 = new SegmentD(path[i], path[i + 1]);
				double px = path[i].X;
				double py = path[i].Y;
				double a = Math.Atan2(line.p2.Y - line.p1.Y, line.p2.X - line.p1.X) * 180.0 / Math.PI;
				double dx1 = RotateCoordinate(1, a, 0.0, 0.0 - width);
				double dy1 = RotateCoordinate(0, a, 0.0, 0.0 - width);
				double a2 = Math.Atan2(line2.p2.Y - line2.p1.Y, line2.p2.X - line2.p1.X) * 180.0 / Math.PI;
				double dx2 = RotateCoordinate(1, a2, 0.0, 0.0 - width);
				double dy2 = RotateCoordinate(0, a2, 0.0, 0.0 - width);
				SegmentD offsetLine = new SegmentD(new PointD(path[i - 1].X + dx1, path[i - 1].Y + dy1), new PointD(px + dx1, py + dy1));
				SegmentD offsetLine2 = new SegmentD(new PointD(px + dx2, py + dy2), new PointD(path[i + 1].X + dx2, path[i + 1].Y + dy2));
				PointD intersection = FTMath._f391d_(offsetLine, offsetLine2);
				bool useCorners = true;
				// The turnaround vertices always keep both offset points as a square end. These
				// are the first A, the last A, and the far end C in the middle of the walk.
				if (i != 1 && i != path.Count - 2 && i != (path.Count - 1) / 2)
				{
					bool bothVertical = AreEqual(offsetLine.p2.X, offsetLine.p1.X) && AreEqual(offsetLine2.p2.X, offsetLine2.p1.X);
					bool bothHorizontal = AreEqual(offsetLine.p2.Y, offsetLine.p1.Y) && AreEqual(offsetLine2.p2.Y, offsetLine2.p1.Y);
					// A miter is tried only when the two offset lines are not both vertical or
					// both horizontal and their intersection lies on both within 0.001. Otherwise
					// both offset points are kept as a bevel.
					if (!bothVertical && !bothHorizontal && offsetLine.Contains(intersection, 0.001) && offsetLine2.Contains(intersection, 0.001))
					{
						useCorners = false;
					}
				}
				if (useCorners)
				{
					result.Add(new PointD(px + dx1, py + dy1));
					result.Add(new PointD(px + dx2, py + dy2));
					continue;
				}
				// A miter point closer to the vertex than 1.2·√2·w is used directly; with w = 1
				// that allows distances up to about 1.70.
				if (FTCompare.Distance(path[i], intersection) < width * Math.Sqrt(2.0) * 1.2)
				{
					result.Add(intersection);
					continue;
				}
				// Longer miters fall back to two cut points, where each offset line meets the
				// other segment's centre line. Each cut point is clamped to at most w along the
				// offset line it lies on.
				SegmentD centerLine = new SegmentD(new PointD(path[i - 1].X, path[i - 1].Y), new PointD(px, py));
				SegmentD centerLine2 = new SegmentD(new PointD(px, py), new PointD(path[i + 1].X, path[i + 1].Y));
				PointD cut = FTMath._f391d_(centerLine, offsetLine2);
				PointD cut2 = FTMath._f391d_(offsetLine, centerLine2);
				// The cut points are used only when both lie nearer their outer neighbours than
				// the miter point does; otherwise the miter point is kept however long it is.
				if (FTCompare.Distance(cut, path[i - 1]) < FTCompare.Distance(intersection, path[i - 1]) && FTCompare.Distance(cut2, path[i + 1]) < FTCompare.Distance(intersection, path[i + 1]))
				{
					double u = RotateCoordinate(1, 0.0 - a, cut2.X - px, cut2.Y - py);
					double v = RotateCoordinate(0, 0.0 - a, cut2.X - px, cut2.Y - py);
					if (Math.Abs(u) > width)
					{
						u = (double)Math.Sign(u) * width;
						cut2.X = RotateCoordinate(1, a, u, v) + px;
						cut2.Y = RotateCoordinate(0, a, u, v) + py;
					}
					double u2 = RotateCoordinate(1, 0.0 - a2, cut.X - px, cut.Y - py);
					double v2 = RotateCoordinate(0, 0.0 - a2, cut.X - px, cut.Y - py);
					if (Math.Abs(u2) > width)
					{
						u2 = (double)Math.Sign(u2) * width;
						cut.X = RotateCoordinate(1, a2, u2, v2) + px;
						cut.Y = RotateCoordinate(0, a2, u2, v2) + py;
					}
					result.Add(cut2);
					result.Add(cut);
				}
				else
				{
					result.Add(intersection);
				}
			}
			// The last walk vertex repeats the first, so its two offset points equal the first
			// two. Dropping the final one leaves the outline ending on its starting point.
			result.RemoveAt(result.Count - 1);
			return result;
		}

		/// <summary>
		/// Writes a LWPOLYLINE with a running handle n, fixed layer EBENE_1 and color 250. Points
		/// are shifted so x_min and y_min map to 0, Y is negated, and the result is multiplied by
		/// factor. Example: factor 2, x_min 10, y_min 5 and point (12, 8) become (4, -6). Each
		/// vertex is written as its own chunk.
		/// </summary>
		private void WriteLwPolyline(List<PointD> points, double factor, ref int n)
		{
			string pen = "250";
			string item = "  0\nLWPOLYLINE\n  5\n" + (n++) + "\n100\nAcDbEntity\n  8\nEBENE_1\n 62\n" + pen + "\n100\nAcDbPolyline" + "\n 66\n1\n 90\n" + points.Count;
			output.Add(item);
			foreach (PointD point in points)
			{
				double x = (point.X - x_min) * factor;
				double y = (y_min - point.Y) * factor;
				item = string.Format(numberFormat, " 10\n{0}\n 20\n{1}", x, y);
				output.Add(item);
			}
		}

		/// <summary>
		/// Copies a template DXF and, after each template line starting with ENTITIES, inserts the
		/// whole page as closed LWPOLYLINE outlines. Strokes are thickened, fills and caps become
		/// polygons, and text becomes glyph outlines; all of them are simplified together by
		/// DxfPolygonClipper so overlapping shapes merge into single contours. Any exception,
		/// including an unreadable template, returns false.
		/// </summary>
		public bool ExportLaserDxf(string filename, FTCircuit circuit, string laser_template, double zoom, FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options, long pageId, double maxWidth, double maxHeight, double line_cap_scal_x, double line_cap_scal_y, bool reverseOrientation, bool clean_polys)
		{
			try
			{
				unitScale = zoom / 4.0;
				FTCircuit.RepairGroupLinks(circuit.Components);
				RectangleD realExtent = circuit.GetRealExtent();
				x_min = realExtent.Left;
				y_min = realExtent.Top;
				x_max = realExtent.Left + realExtent.Width;
				y_max = realExtent.Top + realExtent.Height;
				int handle = 1000;
				string[] templateLines = File.ReadAllLines(laser_template);
				foreach (string templateLine in templateLines)
				{
					output.Add(templateLine);
					if (!templateLine.StartsWith("ENTITIES"))
					{
						continue;
					}
					List<List<PointD>> outlinePolygons = new List<List<PointD>>();
					List<List<PointD>> filledPolygons = new List<List<PointD>>();
					List<List<PointD>> textPolygons = new List<List<PointD>>();
					foreach (FTComponent component in circuit.Components)
					{
						if (component.GraphProps.Layers.Length == 0)
						{
							continue;
						}
						PointD center = component.GraphProps.center;
						// Each component is shifted by its centre relative to the horizontal
						// middle of the extents, and vertically by centre.Y + y_min - height - 20.
						// These offsets apply to the unscaled drawing coordinates used below.
						double offsetX = center.X - x_min - (x_max - x_min) / 2.0;
						double offsetY = center.Y + y_min - (y_max - y_min) - 20.0;
						foreach (FTComponent.ComponentGraphics.LayerInfo graphicsLayer in component.GraphProps.Layers)
						{
							if (!graphicsLayer.visible || graphicsLayer._f37e1_ == null || graphicsLayer._f37e1_.Length == 0)
							{
								continue;
							}
							if (options.TextMappings != null)
							{
								if (options.TextMappings.ContainsKey(graphicsLayer.name))
								{
									options._c1b0_ = options.TextMappings[graphicsLayer.name];
								}
								else
								{
									options._c1b0_ = null;
								}
							}
							double reference_x = graphicsLayer.reference_x;
							double reference_y = graphicsLayer.reference_y;
							double scal_x = graphicsLayer._f247_;
							double scal_y = graphicsLayer._f248_;
							foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in graphicsLayer._f37e1_)
							{
								// Stroke width is a third of prim.thickness × unitScale, or a
								// third of options._f37d6_ × unitScale when that is positive, and
								// never below 0.01.
								double thickness = prim.thickness * unitScale / 3.0;
								if (options._f37d6_ > 0.0)
								{
									thickness = options._f37d6_ * unitScale / 3.0;
								}
								thickness = Math.Max(thickness, 0.01);
								double capScale = Math.Max(line_cap_scal_x, line_cap_scal_y);
								// Arrow sizes, e.g. with basic_unit 1, capScale 1 and thickness
								// 0.1: arrow1 length (5 + 0.6) × 1.4 + 0.1 = 7.94 and width (0.5 +
								// 0.6) × 1.4 + 0.1 = 1.64.
								double arrow1Length = (5.0 * options.basic_unit + 0.6) * capScale * 1.4 + thickness;
								double arrow1Width = (0.5 * options.basic_unit + 0.6) * capScale * 1.4 + thickness;
								double arrow2Length = (6.0 * options.basic_unit + 0.6) * capScale * 1.4 + thickness;
								double arrow2Width = (1.5 * options.basic_unit + 0.6) * capScale * 1.4 + thickness;
								double arrow3Length = (8.0 * options.basic_unit + 0.6) * capScale * 1.4 + thickness;
								double arrow3Width = (4.0 * options.basic_unit + 0.6) * capScale * 1.4 + thickness;
								switch (prim._f36d0_)
								{
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line:
								{
									// These scaled, Y-up coordinates serve only for the cap angle
									// and cap points, which AddLineCap converts back. The stroke
									// itself uses drawing coordinates with the layer scales
									// applied.
									double x1 = (offsetX + reference_x + prim.x1) * unitScale;
									double y1 = (y_max - reference_y - offsetY - prim.y1) * unitScale;
									double x2 = (offsetX + reference_x + prim.x2) * unitScale;
									double y2 = (y_max - reference_y - offsetY - prim.y2) * unitScale;
									List<PointD> linePoints = new List<PointD>(2);
									linePoints.Add(new PointD(prim.x1 * scal_x + reference_x + offsetX, prim.y1 * scal_y + reference_y + offsetY));
									linePoints.Add(new PointD(prim.x2 * scal_x + reference_x + offsetX, prim.y2 * scal_y + reference_y + offsetY));
									AddThickLine(filledPolygons, thickness, linePoints, prim.style, capScale);
									double angle = 0.0 - Math.Atan2(0.0 - y2 + y1, x2 - x1) * 180.0 / Math.PI;
									if (prim._f3527_ != LineEndCap.CAP_NONE)
									{
										AddLineCap(false, capScale, outlinePolygons, filledPolygons, prim._f3527_, thickness, x1, y1, arrow1Length, arrow1Width, arrow2Length, arrow2Width, arrow3Length, arrow3Width, angle, true);
									}
									if (prim._f3528_ != LineEndCap.CAP_NONE)
									{
										AddLineCap(false, capScale, outlinePolygons, filledPolygons, prim._f3528_, thickness, x2, y2, arrow1Length, arrow1Width, arrow2Length, arrow2Width, arrow3Length, arrow3Width, angle, false);
									}
									break;
								}
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle:
								{
									// Filled unless the value is Transparent or White, the same
									// rule WritePrimitive uses.
									bool filled = !prim._f2e82_.Equals(Color.Transparent) && !prim._f2e82_.Equals(Color.White);
									RectangleD rect = new RectangleD(prim.x1, prim.y1, prim.w, prim.h);
									if (filled)
									{
										// A filled rectangle grows by half the stroke width on
										// every side, the same reach as the outer edge of a
										// stroked outline.
										rect.Inflate(thickness / 2.0, thickness / 2.0);
									}
									List<PointD> corners = new List<PointD>(5);
									double left = rect.X + reference_x + offsetX;
									double top = rect.Y + reference_y + offsetY;
									PointD corner = new PointD(left, top);
									corners.Add(corner);
									corner = new PointD(left + rect.Width, top);
									corners.Add(corner);
									corner = new PointD(left + rect.Width, top + rect.Height);
									corners.Add(corner);
									corner = new PointD(left, top + rect.Height);
									corners.Add(corner);
									corner = corners[0];
									corners.Add(corner);
									if (!filled)
									{
										AddThickLine(outlinePolygons, thickness, corners, prim.style, capScale);
										break;
									}
									filledPolygons.Add(corners);
									break;
								}
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle:
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse:
								{
									bool filled = !prim._f2e82_.Equals(Color.Transparent) && !prim._f2e82_.Equals(Color.White);
									double centerX = prim.x1 + reference_x + offsetX;
									double centerY = prim.y1 + reference_y + offsetY;
									double radiusX = prim.r1;
									double radiusY = prim.r2;
									// Segment count grows with size: curve_resolution plus 8 per
									// unit of rx + ry, so radii of 5 and 5 add 80.
									int segments = SharedResources.curve_resolution + (int)(radiusX * 8.0 + radiusY * 8.0);
									double angle = 0.0;
									double step = 6.440264939859075 / (double)segments;
									if (filled)
									{
										// Filled circles and ellipses grow by the full thickness.
										radiusX += thickness;
										radiusY += thickness;
									}
									List<PointD> ellipse = new List<PointD>(segments);
									for (int n = 0; n < segments; n++)
									{
										ellipse.Add(new PointD(centerX + radiusX * Math.Cos(angle), centerY + radiusY * Math.Sin(angle)));
										angle += step;
									}
									// The list is reversed and closed with its first point.
									// Orientation is normalised again later in ToIntPolygons.
									ellipse.Reverse();
									ellipse.Add(ellipse[0]);
									if (!filled)
									{
										AddThickLine(outlinePolygons, thickness, ellipse, prim.style, capScale);
										break;
									}
									filledPolygons.Add(ellipse);
									break;
								}
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc:
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.SectorEllipse:
								{
									bool filled = !prim._f2e82_.Equals(Color.Transparent) && !prim._f2e82_.Equals(Color.White);
									double centerX = prim.x1 + reference_x + offsetX;
									double centerY = prim.y1 + reference_y + offsetY;
									double radiusX = prim.r1;
									double radiusY = prim.r2;
									if (filled)
									{
										radiusX += thickness;
										radiusY += thickness;
									}
									double start = prim._f2f9c_;
									double end = prim.end;
									double originalStart = start;
									double originalEnd = end;
									// A negative X radius mirrors the arc across the vertical
									// axis, turning the angles into 180 minus the swapped end and
									// start. A positive Y radius mirrors them across the
									// horizontal axis, so 30..90 becomes 270..330; a negative Y
									// radius keeps them as they are.
									if (radiusX < 0.0)
									{
										radiusX = 0.0 - radiusX;
										start = 180.0 - originalEnd;
										end = 180.0 - originalStart;
										originalStart = start;
										originalEnd = end;
									}
									if (radiusY < 0.0)
									{
										originalStart = start;
										originalEnd = end;
										radiusY = 0.0 - radiusY;
									}
									else
									{
										start = 360.0 - originalEnd;
										end = 360.0 - originalStart;
									}
									double span = ((start < end) ? (end - start) : (360.0 + (end - start)));
									int segments = SharedResources.curve_resolution + (int)(radiusX * 6.0 + radiusY * 6.0);
									double angle;
									double step;
									// Circles step the angle directly in radians over the span.
									// Ellipses use EllipseAngles and wrap negative steps, as
									// WriteEllipseArc does.
									if (AreEqual(radiusX, radiusY))
									{
										angle = start * Math.PI / 180.0;
										step = span * Math.PI / 180.0 / (double)(segments - 1);
									}
									else
									{
										PointD angles = FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.EllipseAngles(radiusX, radiusY, start, end);
										double startAngle = angles.X;
										double endAngle = angles.Y;
										angle = startAngle;
										step = (endAngle - startAngle) / (double)(segments - 1);
										if (step < 0.0)
										{
											step = (Math.PI * 2.0 + (endAngle - startAngle)) / (double)(segments - 1);
										}
									}
									List<PointD> arc = new List<PointD>(segments);
									for (int n = 0; n < segments; n++)
									{
										arc.Add(new PointD(centerX + radiusX * Math.Cos(angle), centerY + radiusY * Math.Sin(angle)));
										angle += step;
									}
									arc.Reverse();
									// Caps come from the reversed point list: its first two points
									// give the start cap and its last two the end cap.
									AddLineCapsForPoints(outlinePolygons, filledPolygons, prim, thickness, capScale, arrow1Length, arrow1Width, arrow2Length, arrow2Width, arrow3Length, arrow3Width, arc);
									if (filled)
									{
										// A filled arc closes straight back to its first point, as
										// a chord.
										arc.Add(arc[0]);
										filledPolygons.Add(arc);
										break;
									}
									AddThickLine(outlinePolygons, thickness, arc, prim.style, capScale);
									break;
								}
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_:
								{
									bool filled = !prim._f2e82_.Equals(Color.Transparent) && !prim._f2e82_.Equals(Color.White);
									List<PointD> polygon = new List<PointD>(prim.x_values.Length);
									for (int j = 0; j < prim.x_values.Length; j++)
									{
										polygon.Add(new PointD(prim.x_values[j] * scal_x + reference_x + offsetX, prim.y_values[j] * scal_y + reference_y + offsetY));
									}
									// A filled point list is closed when its last point differs
									// from its first. Caps are added before the fill or outline.
									if (filled && !polygon[0].Equals(polygon[polygon.Count - 1]))
									{
										polygon.Add(polygon[0]);
									}
									AddLineCapsForPoints(outlinePolygons, filledPolygons, prim, thickness, capScale, arrow1Length, arrow1Width, arrow2Length, arrow2Width, arrow3Length, arrow3Width, polygon);
									if (filled)
									{
										filledPolygons.Add(polygon);
										break;
									}
									AddThickLine(outlinePolygons, thickness, polygon, prim.style, capScale);
									break;
								}
								case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text:
								{
									double textX = offsetX + reference_x + prim.x1;
									double textY = offsetY + reference_y + prim.y1;
									double textRight = offsetX + reference_x + prim.x2;
									double textBottom = offsetY + reference_y + prim.y2;
									// Glyph size is text_height × line_cap_scal_y × 1.4. Line
									// pitch comes from the primitive's real extent, not from the
									// glyph size.
									double emSize = prim.text_height * line_cap_scal_y * 1.4;
									double lineHeight = prim.GetRealExtent(0.0, 1.0, 1.0, false).Height / (double)prim.TextLines.Length;
									FTComponent.ComponentGraphics.TextAlignHor hAlign = prim._f2ff8_;
									FTComponent.ComponentGraphics.TextAlignVer vAlign = prim._f2ff7_;
									StringFormat stringFormat = new StringFormat();
									// The StringFormat alignment makes GDI+ lay out each line
									// near, centred or far relative to the anchor (textX, textY),
									// which is moved to the matching side of the box.
									if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Left)
									{
										stringFormat.Alignment = StringAlignment.Near;
									}
									if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Center)
									{
										stringFormat.Alignment = StringAlignment.Center;
										textX = (textX + textRight) / 2.0;
									}
									if (hAlign == FTComponent.ComponentGraphics.TextAlignHor.Right)
									{
										stringFormat.Alignment = StringAlignment.Far;
										textX = textRight;
									}
									if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Top)
									{
										stringFormat.LineAlignment = StringAlignment.Near;
									}
									if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Center)
									{
										stringFormat.LineAlignment = StringAlignment.Center;
										textY = (textY + textBottom) / 2.0 - (double)(prim.TextLines.Length - 1) * lineHeight / 2.0;
									}
									if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
									{
										textY = textBottom;
										// For bottom alignment the pitch is negative, so each
										// later line is placed one pitch above the previous one.
										lineHeight = 0.0 - lineHeight;
										stringFormat.LineAlignment = StringAlignment.Far;
									}
									double lineOffset = 0.0;
									foreach (string line in prim.TextLines)
									{
										string mappedText = line;
										if (options._c1b0_ != null && options._c1b0_.ContainsKey(mappedText))
										{
											mappedText = options._c1b0_[mappedText];
										}
										FontFamily fontFamily;
										try
										{
											// The FontFamily constructor throws for a name it
											// cannot find, and that case falls back to the family
											// named in the literal.
											fontFamily = new FontFamily(prim.font_name);
										}
										catch
										{
											fontFamily = new FontFamily("Zallevia");
										}
										List<System.Drawing.PointF[]> glyphPaths = GetPathPointsForString(mappedText, fontFamily, (int)prim._f242_, (float)emSize, new System.Drawing.PointF(0f, 0f), stringFormat);
										foreach (System.Drawing.PointF[] glyphPath in glyphPaths)
										{
											// When FTCompare._f4083_ does not hold for _f36d5_,
											// each glyph point is rotated by its negative after
											// the line offset is added. All lines of the primitive
											// therefore turn together about the anchor.
											if (!FTCompare._f4083_(prim._f36d5_))
											{
												for (int k = 0; k < glyphPath.Length; k++)
												{
													System.Drawing.PointF pointF = glyphPath[k];
													double rotatedX = RotateCoordinate(1, 0.0 - prim._f36d5_, pointF.X, (double)pointF.Y + lineOffset);
													double rotatedY = RotateCoordinate(0, 0.0 - prim._f36d5_, pointF.X, (double)pointF.Y + lineOffset);
													glyphPath[k].X = (float)rotatedX;
													glyphPath[k].Y = (float)rotatedY;
												}
											}
											else
											{
												for (int k = 0; k < glyphPath.Length; k++)
												{
													glyphPath[k].Y += (float)lineOffset;
												}
											}
											List<PointD> glyph = new List<PointD>(glyphPath.Length);
											for (int l = 0; l < glyphPath.Length; l++)
											{
												glyph.Add(new PointD(textX + (double)glyphPath[l].X, textY + (double)glyphPath[l].Y));
											}
											textPolygons.Add(glyph);
										}
										lineOffset += lineHeight;
									}
									break;
								}
								}
							}
						}
					}
					// The extents are recomputed from the generated polygons, in drawing units and
					// without unitScale. They start inverted so the first point sets them.
					x_min = (y_min = double.MaxValue);
					y_max = (x_max = double.MinValue);
					UpdateExtent(outlinePolygons);
					UpdateExtent(filledPolygons);
					UpdateExtent(textPolygons);
					double outputScale = unitScale;
					// Fits the drawing into maxWidth × maxHeight and centres it along the looser
					// axis. Example: a 200 × 100 extent in a 100 × 100 box gives scaleX 0.5,
					// scaleY 1 and scale 0.5. y_min then drops by (50 - 100) / 2 / 0.5 = 50, so
					// the 50-high output spans -25 to -75 in the 100-high frame.
					if (maxWidth > 0.0 && maxHeight > 0.0)
					{
						double scaleX = maxWidth / (x_max - x_min);
						double scaleY = maxHeight / (y_max - y_min);
						outputScale = Math.Min(scaleX, scaleY);
						try
						{
							if (scaleX > scaleY)
							{
								x_min += ((x_max - x_min) * scaleY - (x_max - x_min) * scaleX) / 2.0 / outputScale;
							}
							else
							{
								y_min += ((y_max - y_min) * scaleX - (y_max - y_min) * scaleY) / 2.0 / outputScale;
							}
						}
						catch
						{
						}
					}
					// Coordinates are multiplied by 100000 and converted to IntPolygonPoint for
					// the integer clipper, then divided by the same factor afterwards.
					double intScale = 100000.0;
					List<List<IntPolygonPoint>> intPolygons = new List<List<IntPolygonPoint>>(outlinePolygons.Count + filledPolygons.Count + textPolygons.Count);
					// Strokes and fills are forced to one winding. Glyph outlines keep the
					// windings GDI+ produced.
					ToIntPolygons(outlinePolygons, intPolygons, intScale, clean_polys, normalize_orientation: true, filled_orientation: true);
					ToIntPolygons(filledPolygons, intPolygons, intScale, clean_polys, normalize_orientation: true, filled_orientation: true);
					ToIntPolygons(textPolygons, intPolygons, intScale, clean_polys, normalize_orientation: false, filled_orientation: false);
					int previousCount = 0;
					// SimplifyPolygons is repeated until a pass leaves the polygon count
					// unchanged.
					while (true)
					{
						intPolygons = DxfPolygonClipper.SimplifyPolygons(intPolygons, PolyFillType._e1f8_);
						if (previousCount == intPolygons.Count)
						{
							break;
						}
						previousCount = intPolygons.Count;
					}
					outlinePolygons.Clear();
					foreach (List<IntPolygonPoint> intPolygon in intPolygons)
					{
						List<PointD> polygon = new List<PointD>(intPolygon.Count + 1);
						outlinePolygons.Add(polygon);
						foreach (IntPolygonPoint point in intPolygon)
						{
							polygon.Add(new PointD((double)point.X / intScale, (double)point.Y / intScale));
						}
						// Each result is closed by repeating its first point.
						polygon.Add(polygon[0]);
					}
					foreach (List<PointD> polygon in outlinePolygons)
					{
						if (reverseOrientation)
						{
							polygon.Reverse();
						}
						// After the optional reversal the last point is appended again, so every
						// written LWPOLYLINE ends with its closing point twice.
						polygon.Add(polygon[polygon.Count - 1]);
						WriteLwPolyline(polygon, outputScale, ref handle);
					}
				}
				File.WriteAllLines(filename, output.ToArray());
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Adds end caps for a point list given in drawing coordinates. The start cap sits at
		/// points[0], aimed from points[0] to points[1], with reverse set. The end cap sits at the
		/// last point, aimed along the last segment. At least two points are needed whenever a cap
		/// is set.
		/// </summary>
		private void AddLineCapsForPoints(List<List<PointD>> all_outline_polygons, List<List<PointD>> all_filled_polygons, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim, double thickness, double capScale, double arrow1Length, double arrow1Width, double arrow2Length, double arrow2Width, double arrow3Length, double arrow3Width, List<PointD> points)
		{
			if (prim._f3527_ != LineEndCap.CAP_NONE)
			{
				double x1 = points[0].X;
				double y1 = points[0].Y;
				double x2 = points[1].X;
				double y2 = points[1].Y;
				// Negating the Y difference of Y-down drawing coordinates gives the same angle
				// that the Line case gets from its already flipped coordinates.
				double angle = Math.Atan2(0.0 - y2 + y1, x2 - x1) * 180.0 / Math.PI;
				AddLineCap(plain_coords: true, capScale, all_outline_polygons, all_filled_polygons, prim._f3527_, thickness, x1, y1, arrow1Length, arrow1Width, arrow2Length, arrow2Width, arrow3Length, arrow3Width, angle, reverse: true);
			}
			if (prim._f3528_ != LineEndCap.CAP_NONE)
			{
				int index = points.Count - 1;
				double x1 = points[index - 1].X;
				double y1 = points[index - 1].Y;
				double x2 = points[index].X;
				double y2 = points[index].Y;
				double angle2 = Math.Atan2(0.0 - y2 + y1, x2 - x1) * 180.0 / Math.PI;
				AddLineCap(plain_coords: true, capScale, all_outline_polygons, all_filled_polygons, prim._f3528_, thickness, x2, y2, arrow1Length, arrow1Width, arrow2Length, arrow2Width, arrow3Length, arrow3Width, angle2, reverse: false);
			}
		}

		/// <summary>
		/// Scales each polygon into integer points and appends it to int_polys. With
		/// normalize_orientation set, a polygon whose DxfPolygonClipper.Orientation differs from
		/// filled_orientation is reversed. clean_polys runs CleanPolygon with distance 1.415, and
		/// polygons left empty are not added.
		/// </summary>
		private static void ToIntPolygons(List<List<PointD>> all_polygons, List<List<IntPolygonPoint>> int_polys, double factor, bool clean_polys, bool normalize_orientation, bool filled_orientation)
		{
			foreach (List<PointD> polygon in all_polygons)
			{
				List<IntPolygonPoint> list = new List<IntPolygonPoint>(polygon.Count);
				foreach (PointD item in polygon)
				{
					list.Add(new IntPolygonPoint(item.X * factor, item.Y * factor));
				}
				if (normalize_orientation)
				{
					if (!filled_orientation && DxfPolygonClipper.Orientation(list))
					{
						list.Reverse();
					}
					else if (filled_orientation && !DxfPolygonClipper.Orientation(list))
					{
						list.Reverse();
					}
				}
				if (clean_polys)
				{
					list = DxfPolygonClipper.CleanPolygon(list, 1.415);
				}
				if (list.Count > 0)
				{
					int_polys.Add(list);
				}
			}
		}

		/// <summary>
		/// Widens x_min..y_max to cover every point. ExportLaserDxf sets them to inverted
		/// infinities first, so only these points count.
		/// </summary>
		private void UpdateExtent(List<List<PointD>> polygons)
		{
			foreach (List<PointD> polygon in polygons)
			{
				foreach (PointD item in polygon)
				{
					if (item.X < x_min)
					{
						x_min = item.X;
					}
					if (item.X > x_max)
					{
						x_max = item.X;
					}
					if (item.Y < y_min)
					{
						y_min = item.Y;
					}
					if (item.Y > y_max)
					{
						y_max = item.Y;
					}
				}
			}
		}

		/// <summary>
		/// Thickens points into outline polygons added to all_polygons. Dotted, dashed and dash-dot
		/// styles are first cut by PolylineSplitter, and each piece is thickened on its own.
		/// Pattern lengths scale with scal × unitScale × thickness / 0.05 × 3.2; e.g. unitScale
		/// 0.25, thickness 0.1 and scal 1 give 1.6, so a dash pattern of 19.2 and 4.8.
		/// </summary>
		private void AddThickLine(List<List<PointD>> all_polygons, double thickness, List<PointD> points, LineStyle style, double scal)
		{
			scal *= unitScale * thickness / 0.05 * 2.0 * 1.6;
			double[] pattern = null;
			switch (style)
			{
			case LineStyle.STY_DOT:
				pattern = new double[2]
				{
					3.0 * scal,
					3.0 * scal
				};
				break;
			case LineStyle.STY_DASH:
				pattern = new double[2]
				{
					12.0 * scal,
					3.0 * scal
				};
				break;
			case LineStyle.STY_DASHDOT:
				pattern = new double[4]
				{
					24.0 * scal,
					3.0 * scal,
					3.0 * scal,
					3.0 * scal
				};
				break;
			}
			if (pattern != null)
			{
				foreach (PointD[] item in PolylineSplitter.Split(points.ToArray(), pattern))
				{
					points = ThickenPolyline(item, thickness);
					all_polygons.Add(points);
				}
				return;
			}
			points = ThickenPolyline(points, thickness);
			all_polygons.Add(points);
		}

		/// <summary>
		/// Builds one cap polygon at (x2, y2) and adds it to the filled list. Without plain_coords,
		/// the point arrives scaled and Y-up and is first turned back into drawing units: divided
		/// by unitScale, then subtracted from y_max. Arrows are triangles with the tip at the
		/// point; blind plugs are crossbars thickened like strokes. Both are rotated about the
		/// point by angle through FTObject._f3598_.
		/// </summary>
		private void AddLineCap(bool plain_coords, double capScale, List<List<PointD>> all_outline_polygons, List<List<PointD>> all_filled_polygons, LineEndCap cap, double thickness, double x2, double y2, double arrow1Length, double arrow1Width, double arrow2Length, double arrow2Width, double arrow3Length, double arrow3Width, double angle, bool reverse)
		{
			if (!plain_coords)
			{
				x2 /= unitScale;
				y2 /= unitScale;
				y2 = y_max - y2;
			}
			// The base of an arrow lies toward -X, or toward +X when reverse is set, before
			// rotation.
			double direction = (reverse ? (-1) : 1);
			if (cap == LineEndCap.CAP_ARROW1)
			{
				List<PointD> list = new List<PointD>(4);
				PointD tip = new PointD(x2, y2);
				list.Add(tip);
				PointD point = new PointD(x2 - arrow1Length * direction, y2 - arrow1Width);
				list.Add(point);
				point = new PointD(x2 - arrow1Length * direction, y2 + arrow1Width);
				list.Add(point);
				point = tip;
				list.Add(point);
				// Mirroring flips the winding, and reversing the point order flips it back, so
				// forward and reversed arrows end up with the same winding.
				if (!reverse)
				{
					list.Reverse();
				}
				list = new List<PointD>(FTObject._f3598_(list.ToArray(), new PointD(x2, y2), angle));
				all_filled_polygons.Add(list);
			}
			if (cap == LineEndCap.CAP_ARROW2)
			{
				List<PointD> list2 = new List<PointD>(4);
				PointD tip = new PointD(x2, y2);
				list2.Add(tip);
				PointD point = new PointD(x2 - arrow2Length * direction, y2 - arrow2Width);
				list2.Add(point);
				point = new PointD(x2 - arrow2Length * direction, y2 + arrow2Width);
				list2.Add(point);
				point = tip;
				list2.Add(point);
				if (!reverse)
				{
					list2.Reverse();
				}
				list2 = new List<PointD>(FTObject._f3598_(list2.ToArray(), new PointD(x2, y2), angle));
				all_filled_polygons.Add(list2);
			}
			if (cap == LineEndCap.CAP_ARROW3)
			{
				List<PointD> list3 = new List<PointD>(4);
				PointD tip = new PointD(x2, y2);
				list3.Add(tip);
				PointD point = new PointD(x2 - arrow3Length * direction, y2 - arrow3Width);
				list3.Add(point);
				point = new PointD(x2 - arrow3Length * direction, y2 + arrow3Width);
				list3.Add(point);
				point = tip;
				list3.Add(point);
				if (!reverse)
				{
					list3.Reverse();
				}
				list3 = new List<PointD>(FTObject._f3598_(list3.ToArray(), new PointD(x2, y2), angle));
				all_filled_polygons.Add(list3);
			}
			// Crossbar half-lengths of 1.875, 2.5 and 3.75 × capScale match the blind plug blocks
			// that ExportDxf defines.
			if (cap == LineEndCap.CAP_BLIND_PLUG0)
			{
				List<PointD> list4 = new List<PointD>(2);
				PointD point = new PointD(x2, y2 - 1.875 * capScale);
				list4.Add(point);
				point = new PointD(x2, y2 + 1.875 * capScale);
				list4.Add(point);
				list4 = new List<PointD>(FTObject._f3598_(list4.ToArray(), new PointD(x2, y2), angle));
				list4 = ThickenPolyline(list4, thickness);
				all_filled_polygons.Add(list4);
			}
			if (cap == LineEndCap.CAP_BLIND_PLUG1)
			{
				List<PointD> list5 = new List<PointD>(2);
				PointD point = new PointD(x2, y2 - 2.5 * capScale);
				list5.Add(point);
				point = new PointD(x2, y2 + 2.5 * capScale);
				list5.Add(point);
				list5 = new List<PointD>(FTObject._f3598_(list5.ToArray(), new PointD(x2, y2), angle));
				list5 = ThickenPolyline(list5, thickness);
				all_filled_polygons.Add(list5);
			}
			if (cap == LineEndCap.CAP_BLIND_PLUG2)
			{
				List<PointD> list6 = new List<PointD>(2);
				PointD point = new PointD(x2, y2 - 3.75 * capScale);
				list6.Add(point);
				point = new PointD(x2, y2 + 3.75 * capScale);
				list6.Add(point);
				list6 = new List<PointD>(FTObject._f3598_(list6.ToArray(), new PointD(x2, y2), angle));
				list6 = ThickenPolyline(list6, thickness);
				all_filled_polygons.Add(list6);
			}
		}

		/// <summary>
		/// Writes an open POLYLINE followed by its VERTEX and SEQEND chunks. Points are in drawing
		/// units: X becomes (X + ox) × unitScale and Y becomes (y_max - Y - oy) × unitScale.
		/// Passing oy = y_max gives -Y × unitScale for block-local geometry; ExportDxf passes a
		/// connector centre as the offset for connection lines.
		/// </summary>
		private void WritePolyline(List<PointD> points, LineStyle style, string layer, string pen, double ox, double oy)
		{
			ox *= unitScale;
			oy *= unitScale;
			string item = "  0\nPOLYLINE\n  8\n" + layer + "\n 62\n" + pen;
			switch (style)
			{
			case LineStyle.STY_DASH:
				item += "\n  6\nDASHED";
				break;
			case LineStyle.STY_DOT:
				item += "\n  6\nDOT";
				break;
			case LineStyle.STY_DASHDOT:
				item += "\n  6\nDASHDOT";
				break;
			}
			item += "\n 66\n1";
			output.Add(item);
			foreach (PointD point in points)
			{
				double x = point.X * unitScale;
				double y = (y_max - point.Y) * unitScale;
				item = string.Format(numberFormat, "  0\nVERTEX\n  8\n" + layer + "\n 62\n" + pen + "\n 10\n{0}\n 20\n{1}", x + ox, y - oy);
				output.Add(item);
			}
			item = "  0\nSEQEND\n  8\n" + layer;
			output.Add(item);
		}

		/// <summary>
		/// Triangulates points with FTGeom.CallPoly, which may reverse the list in place, and
		/// writes each triangle as a SOLID whose fourth corner repeats the third. A null result
		/// writes nothing. Coordinates map the same way as in WritePolyline.
		/// </summary>
		private void WriteFilledPolygon(List<PointD> points, LineStyle style, string layer, string pen, double ox, double oy)
		{
			ox *= unitScale;
			oy *= unitScale;
			List<PointD[]> triangles = FTGeom.CallPoly(points);
			if (triangles == null)
			{
				return;
			}
			foreach (PointD[] triangle in triangles)
			{
				double x0 = triangle[0].X * unitScale;
				double y0 = (y_max - triangle[0].Y) * unitScale;
				double x1 = triangle[1].X * unitScale;
				double y1 = (y_max - triangle[1].Y) * unitScale;
				double x2 = triangle[2].X * unitScale;
				double y2 = (y_max - triangle[2].Y) * unitScale;
				string item = string.Format(numberFormat, "  0\nSOLID\n  8\n{0}\n 62\n{1}\n 10\n{2}\n 20\n{3}\n 11\n{4}\n 21\n{5}\n 12\n{6}\n 22\n{7}\n 13\n{8}\n 23\n{9}", layer, pen, x0 + ox, y0 - oy, x1 + ox, y1 - oy, x2 + ox, y2 - oy, x2 + ox, y2 - oy);
				output.Add(item);
			}
		}

		/// <summary>
		/// Width of str in the fixed font at height h, measured by laying it out in a scratch
		/// primitive at the origin. ExportDxf uses it to size table columns.
		/// </summary>
		private double MeasureTextWidth(string str, double h)
		{
			FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
			prim.AddText(new PointD(0.0, 0.0), "Arial", FontStyle.Regular, h, ADJUSTMENTTYPE.ADJ_LEFT, ADJUSTMENTTYPE.ADJ_TOP, 0.0, Color.Black, Color.Transparent, new string[1] { str });
			return prim._f373a_(new PointD(0.0, 0.0)).Width;
		}

		/// <summary>
		/// Null or empty names give "_". Any other character outside 0-9, a-z, A-Z and _ becomes an
		/// underscore, so "12_Pump-1" becomes "12_Pump_1".
		/// </summary>
		private string SanitizeBlockName(string str)
		{
			try
			{
				if (string.IsNullOrEmpty(str))
				{
					return "_";
				}
				return Regex.Replace(str, "[^0-9a-zA-Z_]", "_");
			}
			catch
			{
			}
			return str;
		}

		/// <summary>
		/// Writes a full DXF file. The order is HEADER, TABLES with the layers used on the page,
		/// and BLOCKS holding fixed marker and cap blocks plus one block per exported component.
		/// ENTITIES then holds an INSERT per component, arrow geometry, labels and connection
		/// polylines, and EOF closes the file. A component is on the page when its _f397e_ has ID
		/// pageId, or when it has none and pageId is 0 or less. Returns false if anything outside
		/// the per-component guards throws.
		/// </summary>
		public bool ExportDxf(string filename, FTCircuit circuit, double zoom, FTComponent.ComponentGraphics.LayerInfo.ExtentOptions options, long pageId, bool escapeUnicode)
		{
			unitScale = zoom / 4.0;
			FTCircuit.RepairGroupLinks(circuit.Components);
			RectangleD realExtent = circuit.GetRealExtent();
			x_min = realExtent.Left;
			y_min = realExtent.Top;
			x_max = realExtent.Left + realExtent.Width;
			y_max = realExtent.Top + realExtent.Height;
			try
			{
				Dictionary<FTComponent, string> blockNames = new Dictionary<FTComponent, string>(circuit.Components.Count);
				// Layer names indexed like DrawingLayers. A slot stays null until EnsureLayerName
				// fills it for a layer used on this page, and WriteTables skips null slots.
				string[] circuit_layers = new string[circuit.DrawingLayers.Layers.Length];
				foreach (FTComponent component in circuit.Components)
				{
					if ((component._f397e_ == null || component._f397e_.ID == pageId) && (component._f397e_ != null || pageId <= 0))
					{
						if (!component.GraphProps.visible)
						{
							continue;
						}
						// A move-packed component takes its layer from the object that _f399e_()
						// returns.
						int layerIndex = ((!component.is_move_packed) ? component.GraphProps.layer : component._f399e_().GraphProps.layer);
						// Only layer indices 0..255 are exported, and only when the drawing layer
						// is absent or visible.
						if (layerIndex >= 0 && layerIndex <= 255 && (circuit.DrawingLayers.Layers[layerIndex] == null || circuit.DrawingLayers.Layers[layerIndex].visible))
						{
							// The name is ensured for the component's own layer, which for a
							// move-packed component can differ from the index tested above.
							int componentLayer = component.GraphProps.layer;
							EnsureLayerName(circuit.DrawingLayers.Layers, circuit_layers, componentLayer);
							FTConnector[] allConnectors = component.GetAllConnectors();
							foreach (FTConnector connector in allConnectors)
							{
								// A connection line needs a connection, a line and at least two
								// points. Its layer is named here so the polylines written later
								// find a layer entry.
								if (connector.connection == null || connector.line == null || connector.line.GraphProps.point == null || connector.line.GraphProps.point.Count <= 1)
								{
									continue;
								}
								int lineLayer = connector.line.GraphProps.layer;
								if (lineLayer >= 0 && lineLayer <= 255 && (circuit.DrawingLayers.Layers[lineLayer] == null || circuit.DrawingLayers.Layers[lineLayer].visible))
								{
									EnsureLayerName(circuit.DrawingLayers.Layers, circuit_layers, lineLayer);
								}
							}
						}
					}
				}
				// Header extents run from 0 to the extent size, with paper width and height taken
				// from circuit._f26b1_.
				WriteHeader(0.0, realExtent.Width, 0.0, realExtent.Height, circuit._f26b1_._f1da9_, circuit._f26b1_._f34b3_);
				WriteTables("7", circuit_layers);
				string item = "  0\nSECTION\n  2\nBLOCKS";
				output.Add(item);
				// TRICON is a filled disc of radius 2 × unitScale, drawn as a closed two-bulge
				// POLYLINE like the filled circles in WritePrimitive. TRICONSMALL below uses
				// radius 1 × unitScale, and TRICONCIRCLE is an outline circle of radius 2 ×
				// unitScale.
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "TRICON", 0, 0);
				output.Add(item);
				double triconSize = 2.0 * unitScale;
				item = "  0\nPOLYLINE\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, "\n 70\n1\n 66\n1\n 40\n{0}\n 41\n{1}\n  0\nVERTEX\n  8\n1\n 10\n{2}\n 20\n{3}\n 42\n1\n  0\nVERTEX\n  8\n1\n 10\n{4}\n 20\n{5}\n 42\n1\n  0\nSEQEND\n  8\n1", triconSize, triconSize, 0.0 - triconSize / 2.0, 0, 0.0 + triconSize / 2.0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "TRICONSMALL", 0, 0);
				output.Add(item);
				double triconSmallSize = 1.0 * unitScale;
				item = "  0\nPOLYLINE\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, "\n 70\n1\n 66\n1\n 40\n{0}\n 41\n{1}\n  0\nVERTEX\n  8\n1\n 10\n{2}\n 20\n{3}\n 42\n1\n  0\nVERTEX\n  8\n1\n 10\n{4}\n 20\n{5}\n 42\n1\n  0\nSEQEND\n  8\n1", triconSmallSize, triconSmallSize, 0.0 - triconSmallSize / 2.0, 0, 0.0 + triconSmallSize / 2.0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "TRICONCIRCLE", 0, 0);
				output.Add(item);
				double triconCircleRadius = 2.0 * unitScale;
				item = "  0\nCIRCLE\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 40\n{2}", 0, 0, triconCircleRadius);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				// Blind plug blocks are vertical lines centred on the origin, with half-lengths of
				// 1.875, 2.5 and 3.75 × unitScale × basic_unit; GetLineCapInsert rotates them into
				// place.
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCBP0", 0, 0);
				output.Add(item);
				item = "  0\nLINE\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", 0, (0.0 - 1.875) * unitScale * options.basic_unit, 0, 1.875 * unitScale * options.basic_unit);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCBP1", 0, 0);
				output.Add(item);
				item = "  0\nLINE\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", 0, (0.0 - 2.5) * unitScale * options.basic_unit, 0, 2.5 * unitScale * options.basic_unit);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCBP2", 0, 0);
				output.Add(item);
				item = "  0\nLINE\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", 0, (0.0 - 3.75) * unitScale * options.basic_unit, 0, 3.75 * unitScale * options.basic_unit);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				// Example with unitScale 0.25 and basic_unit 1: arrow1 length is 1.25 + 0.15 = 1.4
				// and width 0.125 + 0.15 = 0.275.
				double arrow1Length = 5.0 * unitScale * options.basic_unit + unitScale * 0.6;
				double arrow1Width = 0.5 * unitScale * options.basic_unit + unitScale * 0.6;
				double arrow2Length = 6.0 * unitScale * options.basic_unit + unitScale * 0.6;
				double arrow2Width = 1.5 * unitScale * options.basic_unit + unitScale * 0.6;
				double arrow3Length = 8.0 * unitScale * options.basic_unit + unitScale * 0.6;
				double arrow3Width = 4.0 * unitScale * options.basic_unit + unitScale * 0.6;
				// Arrow blocks are SOLID triangles with the tip at the origin and the base at
				// -length, ±width. Groups 12 and 13 repeat the same corner, and the trailing
				// format arguments are not referenced.
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCA1", 0, 0);
				output.Add(item);
				item = "  0\nSOLID\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, " \n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}\n 12\n{4}\n 22\n{5}\n 13\n{4}\n 23\n{5}", 0, 0, 0.0 - arrow1Length, 0.0 - arrow1Width, 0.0 - arrow1Length, arrow1Width, 0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCA2", 0, 0);
				output.Add(item);
				item = "  0\nSOLID\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, " \n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}\n 12\n{4}\n 22\n{5}\n 13\n{4}\n 23\n{5}", 0, 0, 0.0 - arrow2Length, 0.0 - arrow2Width, 0.0 - arrow2Length, arrow2Width, 0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCA3", 0, 0);
				output.Add(item);
				item = "  0\nSOLID\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, " \n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}\n 12\n{4}\n 22\n{5}\n 13\n{4}\n 23\n{5}", 0, 0, 0.0 - arrow3Length, 0.0 - arrow3Width, 0.0 - arrow3Length, arrow3Width, 0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				// Reverse arrows put the base at +length, so their tip faces -X. GetLineCapInsert
				// uses them at start points with the segment's forward angle.
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCA1R", 0, 0);
				output.Add(item);
				item = "  0\nSOLID\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, " \n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}\n 12\n{4}\n 22\n{5}\n 13\n{4}\n 23\n{5}", 0, 0, arrow1Length, 0.0 - arrow1Width, arrow1Length, arrow1Width, 0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCA2R", 0, 0);
				output.Add(item);
				item = "  0\nSOLID\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, " \n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}\n 12\n{4}\n 22\n{5}\n 13\n{4}\n 23\n{5}", 0, 0, arrow2Length, 0.0 - arrow2Width, arrow2Length, arrow2Width, 0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\n{0}\n 70\n0\n 10\n{1}\n 20\n{2}", "LCA3R", 0, 0);
				output.Add(item);
				item = "  0\nSOLID\n  8\n1\n 62\n7";
				item += string.Format(numberFormat, " \n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}\n 12\n{4}\n 22\n{5}\n 13\n{4}\n 23\n{5}", 0, 0, arrow3Length, 0.0 - arrow3Width, arrow3Length, arrow3Width, 0, 0);
				output.Add(item);
				item = "  0\nENDBLK\n  8\n0";
				output.Add(item);
				// Each component that passes the page, visibility and layer tests gets a block
				// named B plus its sanitised name. Exceptions are caught per component, so the
				// export goes on with the next one.
				foreach (FTComponent component in circuit.Components)
				{
					try
					{
						if (!component.GraphProps.visible)
						{
							continue;
						}
						if ((component._f397e_ != null && component._f397e_.ID != pageId) || (component._f397e_ == null && pageId > 0))
						{
							continue;
						}
						int layerIndex = ((!component.is_move_packed) ? component.GraphProps.layer : component._f399e_().GraphProps.layer);
						if (layerIndex < 0 || layerIndex > 255 || (circuit.DrawingLayers.Layers[layerIndex] != null && !circuit.DrawingLayers.Layers[layerIndex].visible))
						{
							continue;
						}
						// Example: ID 12 with symbol name Pump-1 gives 12_Pump_1, and the block is
						// named B12_Pump_1.
						string blockName = component.ID.ToString();
						if (component.DKI.sym_name != null)
						{
							blockName = blockName + "_" + component.DKI.sym_name;
						}
						blockName = SanitizeBlockName(blockName);
						string layerName = circuit_layers[layerIndex];
						item = string.Format(numberFormat, "  0\nBLOCK\n  8\n0\n  2\nB{0}\n 70\n0\n 10\n{1}\n 20\n{2}", blockName, 0, 0);
						output.Add(item);
						// blockNames records which components got a block; the ENTITIES section
						// inserts exactly these.
						blockNames.Add(component, blockName);
						try
						{
							if (component.GraphProps.text_box != null && component.GraphProps.text_box.TextLines != null && component.GraphProps.text_box.TextLines.Length != 0)
							{
								// Text boxes are drawn only when component._f3997_ is false and
								// either component._f399a_ or text_box._f368f_ holds. Every other
								// text-box component gets an empty block.
								if (!component._f3997_ && (component._f399a_ || component.GraphProps.text_box._f368f_))
								{
									double scaleX = Math.Abs(component.GraphProps._f247_);
									double scaleY = Math.Abs(component.GraphProps._f248_);
									// Box bounds are block-local and Y-up, centred on the origin.
									// The extent is scaled by unitScale and the absolute component
									// scales, so bottom equals -top and left equals -right.
									double left = (0.0 - component.GraphProps.extent.Width) / 2.0 * unitScale * scaleX;
									double top = component.GraphProps.extent.Height / 2.0 * unitScale * scaleY;
									double right = 0.0 - left;
									double bottom = 0.0 - top;
									double textHeight = component.GraphProps.text_box.height * unitScale * scaleY;
									FTComponent.ComponentGraphics.TextAlignHor hAlign = component.GraphProps.text_box._f2ff8_;
									FTComponent.ComponentGraphics.TextAlignVer vAlign = component.GraphProps.text_box._f2ff7_;
									double rowHeight = component.GraphProps.extent.Height * scaleY / (double)component.GraphProps.text_box.TextLines.Length * unitScale;
									bool mirrorX = component.GraphProps._f247_ < 0.0;
									bool mirrorY = component.GraphProps._f248_ < 0.0;
									List<string> lines = new List<string>(component.GraphProps.text_box.TextLines);
									// Mirrored Y reverses the line order, and WriteText also flags
									// those entities as upside down.
									if (mirrorY)
									{
										lines.Reverse();
									}
									int rowCount = lines.Count;
									int columnCount = 0;
									List<string[]> rows = new List<string[]>(rowCount);
									for (int i = 0; i < rowCount; i++)
									{
										string line = lines[i];
										if (line == null)
										{
											line = "";
										}
										// Tabs split each line into table cells. Null lines count
										// as empty, and the row with the most cells sets the
										// column count.
										string[] cells = line.Split('\t');
										rows.Add(cells);
										if (cells.Length > columnCount)
										{
											columnCount = cells.Length;
										}
									}
									// Each column is as wide as its widest cell text. The widths
									// are later stretched in proportion to fill the box; for
									// example, widths 10 and 30 in a box 100 wide give columns of
									// 25 and 75.
									double[] columnWidths = new double[columnCount];
									for (int i = 0; i < rowCount; i++)
									{
										string[] cells = rows[i];
										for (int j = 0; j < cells.Length; j++)
										{
											double cellWidth = MeasureTextWidth(cells[j], textHeight);
											if (cellWidth > columnWidths[j])
											{
												columnWidths[j] = cellWidth;
											}
										}
									}
									double totalWidth = 0.0;
									for (int j = 0; j < columnCount; j++)
									{
										totalWidth += columnWidths[j];
									}
									Color gridColor = Color.Transparent;
									if (component.GraphProps.text_box._f368f_ && component.GraphProps.text_box.PartsListSettings != null)
									{
										gridColor = component.GraphProps.text_box.PartsListSettings._f263a_;
									}
									if (!FTCompare.AreColorsSame(gridColor, Color.Transparent))
									{
										// Row separators start one row below the top, and there
										// are rowCount - 1 of them.
										double lineY = top - rowHeight;
										for (int j = 1; j < rowCount; j++)
										{
											string rowLine = "  0\nLINE\n  8\n" + layerName + "\n 62\n7";
											rowLine += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", left, lineY, right, lineY);
											output.Add(rowLine);
											lineY -= rowHeight;
										}
										// Column separators start after the first column, measured
										// from the right edge instead when X is mirrored.
										double columnX = left + columnWidths[0] / totalWidth * (right - left);
										if (mirrorX)
										{
											columnX = right - columnWidths[0] / totalWidth * (right - left);
										}
										for (int j = 1; j < columnCount; j++)
										{
											string columnLine = "  0\nLINE\n  8\n" + layerName + "\n 62\n7";
											columnLine += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", columnX, top, columnX, bottom);
											output.Add(columnLine);
											columnX += (mirrorX ? (0.0 - columnWidths[j]) : columnWidths[j]) / totalWidth * (right - left);
										}
									}
									// Each column's text uses cellLeft..cellRight as its box.
									// After each column, cellLeft moves right by that column's
									// width, or cellRight moves left when X is mirrored, while the
									// other bound stays on the box edge.
									double cellLeft = left;
									double cellRight = right;
									for (int j = 0; j < columnCount; j++)
									{
										double columnWidth = columnWidths[j] / totalWidth * (right - left);
										if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Center)
										{
											// Vertically centred rows start half a row above the
											// top and step down before each row, so row k sits at
											// top - (k + 0.5) × rowHeight, its middle.
											double rowY = top + rowHeight / 2.0;
											for (int k = 0; k < rowCount; k++)
											{
												rowY -= rowHeight;
												if (rows[k].Length > j && rows[k][j].Length > 0)
												{
													WriteText(layerName, "7", cellLeft, cellRight, rowY, textHeight, 0.0, hAlign, vAlign, rows[k][j], 0.0, 0.0, mirrorX, mirrorY, 1.0);
												}
											}
										}
										else if (vAlign == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
										{
											// Bottom-aligned rows are laid out upward from the
											// bottom, so the last row sits at bottom.
											double rowY = bottom + (double)rowCount * rowHeight;
											for (int k = 0; k < rowCount; k++)
											{
												rowY -= rowHeight;
												if (rows[k].Length > j && rows[k][j].Length > 0)
												{
													WriteText(layerName, "7", cellLeft, cellRight, rowY, textHeight, 0.0, hAlign, vAlign, rows[k][j], 0.0, 0.0, mirrorX, mirrorY, 1.0);
												}
											}
										}
										else
										{
											double rowY = top;
											for (int k = 0; k < rowCount; k++)
											{
												double indentX = 0.0;
												double indentY = 0.0;
												// Parts-list settings indent top-aligned cells by
												// multiples of the text height: _f2639_ in X and
												// _f2638_ in Y.
												if (component.GraphProps.text_box.PartsListSettings != null)
												{
													SizeD fontSize = new SizeD(textHeight, textHeight);
													indentX = component.GraphProps.text_box.PartsListSettings._f2639_;
													indentY = component.GraphProps.text_box.PartsListSettings._f2638_;
													indentX *= fontSize.Width;
													indentY *= fontSize.Height;
												}
												if (rows[k].Length > j && rows[k][j].Length > 0)
												{
													WriteText(layerName, "7", cellLeft + indentX, cellRight, rowY - indentY, textHeight, 0.0, hAlign, vAlign, rows[k][j], 0.0, 0.0, mirrorX, mirrorY, 1.0);
												}
												rowY -= rowHeight;
											}
										}
										if (mirrorX)
										{
											cellRight -= columnWidth;
										}
										else
										{
											cellLeft += columnWidth;
										}
									}
									// A rectangular frame is drawn when the frame style is Rect or
									// when there is a grid.
									if (component.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect || !FTCompare.AreColorsSame(gridColor, Color.Transparent))
									{
										// Dividing by unitScale here, while WritePolyline
										// multiplies again with oy = y_max, returns X unchanged
										// and Y negated. Since bottom equals -top, the frame lands
										// on the same outline.
										double factorX = 1.0 / unitScale;
										double factorY = 1.0 / unitScale;
										List<PointD> frame = new List<PointD>(5);
										PointD corner = new PointD(left * factorX, top * factorY);
										frame.Add(corner);
										corner = new PointD(right * factorX, top * factorY);
										frame.Add(corner);
										corner = new PointD(right * factorX, bottom * factorY);
										frame.Add(corner);
										corner = new PointD(left * factorX, bottom * factorY);
										frame.Add(corner);
										corner = frame[0];
										frame.Add(corner);
										WritePolyline(frame, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
									}
									double width = Math.Abs(right - left);
									double height = Math.Abs(bottom - top);
									// Landscape means the box is at least as wide as it is tall;
									// it decides between rounded corners and round ends.
									bool landscape = Math.Abs(width) >= Math.Abs(height);
									if (component.GraphProps.text_box._f3699_ || (component.GraphProps.text_box._f369a_ && !landscape))
									{
										// The corner radius is at most half the smaller side, and
										// is further capped at 8 × unitScale when _f3699_ holds. A
										// 40 × 10 box with unitScale 0.25 gets min(20, 5, 2) = 2.
										double cornerRadius = Math.Min(width / 2.0, height / 2.0);
										if (component.GraphProps.text_box._f3699_)
										{
											cornerRadius = Math.Min(cornerRadius, 8.0 * unitScale);
										}
										// Since bottom equals -top, 0 - (top - r) equals bottom +
										// r. The first and third arcs are therefore centred r
										// above the bottom edge, and the second and fourth r below
										// the top edge.
										WriteEllipseArc(left + cornerRadius, 0.0 - (top - cornerRadius), cornerRadius, cornerRadius, 180.0, 270.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: false, fill: false, chord: false);
										WriteEllipseArc(left + cornerRadius, 0.0 - (bottom + cornerRadius), cornerRadius, cornerRadius, 90.0, 180.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: false, fill: false, chord: false);
										WriteEllipseArc(right - cornerRadius, 0.0 - (top - cornerRadius), cornerRadius, cornerRadius, 270.0, 360.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: false, fill: false, chord: false);
										WriteEllipseArc(right - cornerRadius, 0.0 - (bottom + cornerRadius), cornerRadius, cornerRadius, 0.0, 90.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: false, fill: false, chord: false);
										double factorX = 1.0 / unitScale;
										double factorY = 1.0 / unitScale;
										List<PointD> edge = new List<PointD>(2);
										// The straight edges stop r short of each corner so they
										// meet the arcs.
										PointD point = new PointD(left * factorX + cornerRadius * factorX, top * factorY);
										edge.Add(point);
										point = new PointD(right * factorX - cornerRadius * factorX, top * factorY);
										edge.Add(point);
										WritePolyline(edge, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
										edge = new List<PointD>(2);
										point = new PointD(left * factorX + cornerRadius * factorX, bottom * factorY);
										edge.Add(point);
										point = new PointD(right * factorX - cornerRadius * factorX, bottom * factorY);
										edge.Add(point);
										WritePolyline(edge, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
										edge = new List<PointD>(2);
										point = new PointD(left * factorX, top * factorY - cornerRadius * factorY);
										edge.Add(point);
										point = new PointD(left * factorX, bottom * factorY + cornerRadius * factorY);
										edge.Add(point);
										WritePolyline(edge, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
										edge = new List<PointD>(2);
										point = new PointD(right * factorX, top * factorY - cornerRadius * factorY);
										edge.Add(point);
										point = new PointD(right * factorX, bottom * factorY + cornerRadius * factorY);
										edge.Add(point);
										WritePolyline(edge, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
									}
									else if (component.GraphProps.text_box._f369a_ && landscape)
									{
										// Landscape _f369a_ boxes get half-circles of radius
										// height/2 at both ends, joined by straight top and bottom
										// edges.
										double endRadius = height / 2.0;
										WriteEllipseArc(left + endRadius, 0.0 - (top - endRadius), endRadius, endRadius, 90.0, 270.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: false, fill: false, chord: false);
										WriteEllipseArc(right - endRadius, 0.0 - (top - endRadius), endRadius, endRadius, 270.0, 90.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: false, fill: false, chord: false);
										double factorX = 1.0 / unitScale;
										double factorY = 1.0 / unitScale;
										List<PointD> edge = new List<PointD>(2);
										PointD point = new PointD(left * factorX + endRadius * factorX, top * factorY);
										edge.Add(point);
										point = new PointD(right * factorX - endRadius * factorX, top * factorY);
										edge.Add(point);
										WritePolyline(edge, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
										edge = new List<PointD>(2);
										point = new PointD(left * factorX + endRadius * factorX, bottom * factorY);
										edge.Add(point);
										point = new PointD(right * factorX - endRadius * factorX, bottom * factorY);
										edge.Add(point);
										WritePolyline(edge, LineStyle.STY_STDLINE, layerName, "7", 0.0, y_max);
									}
									// The Ellipse frame style draws a closed full ellipse filling
									// the box.
									if (component.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse)
									{
										WriteEllipseArc(left + width / 2.0, 0.0 - (top - height / 2.0), width / 2.0, height / 2.0, 0.0, 360.0, 0.0, LineStyle.STY_STDLINE, layerName, "7", 0.0, 0.0, close: true, fill: false, chord: false);
									}
								}
							}
							else if (component.GraphProps.Layers.Length != 0)
							{
								// Components without a drawable text box export their visible
								// graphics layers. A drawing layer whose line style is not
								// STY_NO_VALUE overrides every primitive's own style.
								foreach (FTComponent.ComponentGraphics.LayerInfo graphicsLayer in component.GraphProps.Layers)
								{
									if (graphicsLayer.visible && graphicsLayer._f37e1_ != null && graphicsLayer._f37e1_.Length != 0)
									{
										if (options.TextMappings != null)
										{
											if (options.TextMappings.ContainsKey(graphicsLayer.name))
											{
												options._c1b0_ = options.TextMappings[graphicsLayer.name];
											}
											else
											{
												options._c1b0_ = null;
											}
										}
										double reference_x = graphicsLayer.reference_x;
										double reference_y = graphicsLayer.reference_y;
										double scal_x = graphicsLayer._f247_;
										double scal_y = graphicsLayer._f248_;
										LineStyle lineStyle = LineStyle.STY_NO_VALUE;
										if (circuit.DrawingLayers.Layers[layerIndex] != null)
										{
											lineStyle = circuit.DrawingLayers.Layers[layerIndex]._f986_;
										}
										foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in graphicsLayer._f37e1_)
										{
											// has_hatching reflects only the first graphics
											// layer's Hatching.
											WritePrimitive(prim, (lineStyle != LineStyle.STY_NO_VALUE) ? lineStyle : prim.style, layerName, "7", reference_x, reference_y, scal_x, scal_y, options, component.GraphProps.Layers[0].Hatching != null);
										}
									}
									// Each layer connector is marked by a zero-radius CIRCLE on
									// the connections layer, at its position plus the layer
									// reference point.
									if (graphicsLayer.LayerConnectors == null)
									{
										continue;
									}
									double refX = graphicsLayer.reference_x;
									double refY = graphicsLayer.reference_y;
									double refOffsetX = refX * unitScale;
									double refOffsetY = refY * unitScale;
									foreach (FTConnector connector in graphicsLayer.LayerConnectors)
									{
										double connectorX = connector.GraphProps._f3a8a_.X * unitScale;
										double connectorY = (0.0 - connector.GraphProps._f3a8a_.Y) * unitScale;
										double connectorRadius = 0.0;
										string connectorPen = "7";
										item = "  0\nCIRCLE\n  8\n" + connectionsLayer + "\n 62\n" + connectorPen;
										item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 40\n{2}", connectorX + refOffsetX, connectorY - refOffsetY, connectorRadius);
										output.Add(item);
									}
								}
							}
						}
						catch
						{
						}
						item = "  0\nENDBLK\n  8\n0";
						output.Add(item);
					}
					catch
					{
					}
				}
				item = "  0\nENDSEC";
				output.Add(item);
				item = "  0\nSECTION\n  2\nENTITIES";
				output.Add(item);
				foreach (FTComponent key in blockNames.Keys)
				{
					// The insertion point is the component centre, scaled and flipped with y_max,
					// matching block contents that are centred on the origin.
					double centerX = key.GraphProps.origin.X + key.GraphProps.extent.Width / 2.0;
					double centerY = key.GraphProps.origin.Y + key.GraphProps.extent.Height / 2.0;
					double scaleX = key.GraphProps._f247_;
					double scaleY = key.GraphProps._f248_;
					int layerIndex = key.GraphProps.layer;
					string layerName = circuit_layers[layerIndex];
					if (key.GraphProps.text_box != null)
					{
						// The text-box block already includes the absolute component scales, so
						// text boxes are inserted at scale 1.
						scaleY = (scaleX = 1.0);
					}
					// _e164_ components without primitives are inserted as one of the three fixed
					// TRICON blocks, chosen by _f22f3_.
					if (key.ClassType == FTObject.ObjectType._e164_ && (key.GraphProps.Layers.Length < 1 || key.GraphProps.Layers[0]._f37e1_ == null))
					{
						if (key.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.Normal)
						{
							item = string.Format(numberFormat, "  0\nINSERT\n  8\n" + layerName + "\n  2\n{0}\n 10\n{1}\n 20\n{2}", "TRICON", Coord(centerX * unitScale), Coord((y_max - centerY) * unitScale));
						}
						else if (key.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.Small)
						{
							item = string.Format(numberFormat, "  0\nINSERT\n  8\n" + layerName + "\n  2\n{0}\n 10\n{1}\n 20\n{2}", "TRICONSMALL", Coord(centerX * unitScale), Coord((y_max - centerY) * unitScale));
						}
						else if (key.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.Circle)
						{
							item = string.Format(numberFormat, "  0\nINSERT\n  8\n" + layerName + "\n  2\n{0}\n 10\n{1}\n 20\n{2}", "TRICONCIRCLE", Coord(centerX * unitScale), Coord((y_max - centerY) * unitScale));
						}
					}
					else
					{
						string blockName = blockNames[key];
						item = string.Format(numberFormat, "  0\nINSERT\n  8\n" + layerName + "\n  2\nB{0}\n 10\n{1}\n 20\n{2}", blockName, Coord(centerX * unitScale), Coord((y_max - centerY) * unitScale));
						if (!FTCompare._f4083_(key.GraphProps.rotation))
						{
							item += string.Format(numberFormat, "\n 50\n{0}", key.GraphProps.rotation);
						}
						// Group 41 is written only for an X scale other than 1.
						if (!FTCompare._f3bf1_(scaleX, 1f))
						{
							item += string.Format(numberFormat, "\n 41\n{0}", scaleX);
						}
						// This test reads GraphProps._f248_ itself rather than scaleY, so a text
						// box with a non-unit _f248_ still gets group 42, written as 1.
						if (!FTCompare._f3bf1_(key.GraphProps._f248_, 1f))
						{
							item += string.Format(numberFormat, "\n 42\n{0}", scaleY);
							// Group 43 is added only when insertBlockZScale is set and the
							// absolute X and Y scales agree within 1e-6.
							if (insertBlockZScale && Math.Abs(Math.Abs(scaleX) - Math.Abs(scaleY)) < 1E-06)
							{
								item += string.Format(numberFormat, "\n 43\n{0}", Math.Abs(scaleX));
							}
						}
					}
					output.Add(item);
					// For _e165_ components, circuit._f2feb_ supplies a stem segment, written as a
					// LINE, and three head points, written as a SOLID triangle, both in page
					// coordinates.
					if (key.ClassType == FTObject.ObjectType._e165_ && key._e165_ != null && circuit._f2feb_(key, 1.0, 0.0, 0.0, 1.0, out var headPoints, out var stemPoints))
					{
						double x1 = stemPoints[0].X * unitScale;
						double y1 = (y_max - stemPoints[0].Y) * unitScale;
						double x2 = stemPoints[1].X * unitScale;
						double y2 = (y_max - stemPoints[1].Y) * unitScale;
						item = "  0\nLINE\n  8\n" + layerName + "\n 62\n7";
						item += string.Format(numberFormat, "\n 10\n{0}\n 20\n{1}\n 11\n{2}\n 21\n{3}", x1, y1, x2, y2);
						output.Add(item);
						x1 = headPoints[0].X * unitScale;
						y1 = (y_max - headPoints[0].Y) * unitScale;
						x2 = headPoints[1].X * unitScale;
						y2 = (y_max - headPoints[1].Y) * unitScale;
						double x3 = headPoints[2].X * unitScale;
						double y3 = (y_max - headPoints[2].Y) * unitScale;
						double x4 = x3;
						double y4 = y3;
						item = string.Format(numberFormat, "  0\nSOLID\n  8\n{0}\n 62\n{1}\n 10\n{2}\n 20\n{3}\n 11\n{4}\n 21\n{5}\n 12\n{6}\n 22\n{7}\n 13\n{8}\n 23\n{9}", layerName, "7", x1, y1, x2, y2, x4, y4, x3, y3);
						output.Add(item);
					}
					try
					{
						if (circuit._f2db5_ && key.GraphProps._f3605_.X > double.MinValue && key._f2f1_ != null)
						{
							// Labels are written only when the label text splits into exactly two
							// tab-separated parts; only the first part is output.
							string[] labelParts = key._f2f1_.Split('\t');
							if (labelParts.Length == 2)
							{
								string labelLayer = circuit_layers[layerIndex];
								double labelX = centerX + key.GraphProps._f3605_.X;
								// The label is centred on the component centre plus the _f3605_
								// offset, is 8 units high, and uses the component's layer.
								WriteText(labelLayer, "7", labelX * unitScale, labelX * unitScale, (y_max - centerY + 8.0 - key.GraphProps._f3605_.Y) * unitScale, 8.0 * unitScale, 0.0, FTComponent.ComponentGraphics.TextAlignHor.Center, FTComponent.ComponentGraphics.TextAlignVer.Bottom, labelParts[0], 0.0, 0.0, false, false, 1.0);
							}
						}
					}
					catch
					{
					}
				}
				// Connection lines are written as top-level polylines for components that have
				// graphics layers and no text box. They pass the same page, visibility and layer
				// tests as the blocks.
				foreach (FTComponent component in circuit.Components)
				{
					if ((component._f397e_ != null && component._f397e_.ID != pageId) || (component._f397e_ == null && pageId > 0) || !component.GraphProps.visible)
					{
						continue;
					}
					int layerIndex = ((!component.is_move_packed) ? component.GraphProps.layer : component._f399e_().GraphProps.layer);
					if (layerIndex < 0 || layerIndex > 255 || (circuit.DrawingLayers.Layers[layerIndex] != null && !circuit.DrawingLayers.Layers[layerIndex].visible) || component.GraphProps.Layers.Length == 0 || component.GraphProps.text_box != null)
					{
						continue;
					}
					FTConnector[] allConnectors = component.GetAllConnectors();
					foreach (FTConnector connector in allConnectors)
					{
						if (connector.connection != null && connector.line != null && connector.line.GraphProps.point != null && connector.line.GraphProps.point.Count > 1)
						{
							int lineLayer = connector.line.GraphProps.layer;
							if (lineLayer >= 0 && lineLayer <= 255 && (circuit.DrawingLayers.Layers[lineLayer] == null || circuit.DrawingLayers.Layers[lineLayer].visible))
							{
								string lineLayerName = circuit_layers[lineLayer];
								WritePolyline(connector.line.GraphProps.point, connector.line.GraphProps.style, lineLayerName, "7", connector.Origin.X + connector.GraphProps.extent.Width / 2.0, connector.Origin.Y + connector.GraphProps.extent.Height / 2.0);
							}
						}
					}
				}
				item = "  0\nENDSEC\n  0\nEOF";
				output.Add(item);
				// The file encoding follows the program language, with the system default as
				// fallback.
				Encoding encoding = FTConvert.GetEncodingByLang(SharedResources.language_program, Encoding.Default);
				// Once the chunk ending in BLOCKS has been seen, every later chunk, ENTITIES
				// included, loses its " 62\n7\n" group. Entities without group 62 take the DXF
				// default color, BYLAYER.
				if (removeDefaultPenInBlocks)
				{
					bool inBlocks = false;
					List<string> cleaned = new List<string>();
					foreach (string entry in output)
					{
						if (inBlocks)
						{
							cleaned.Add(entry.Replace(" 62\n7\n", ""));
						}
						else
						{
							if (entry.EndsWith("\nBLOCKS"))
							{
								inBlocks = true;
							}
							cleaned.Add(entry);
						}
					}
					output = cleaned;
				}
				// Optionally every character above 0x7F is replaced by its \U+xxxx escape before
				// writing.
				if (escapeUnicode)
				{
					List<string> escaped = new List<string>(output.Count);
					foreach (string entry in output)
					{
						string value = EscapeUnicode(entry);
						escaped.Add(value);
					}
					output = escaped;
				}
				File.WriteAllLines(filename, output.ToArray(), encoding);
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Writes characters above 0x7F as \U+ followed by four lowercase hex digits, so ä (U+00E4)
		/// becomes \U+00e4. AddEntity decodes this form on import.
		/// </summary>
		private static string EscapeUnicode(string value)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char c in value)
			{
				if (c > '\u007f')
				{
					int code = c;
					string escaped = "\\U+" + code.ToString("x4");
					stringBuilder.Append(escaped);
				}
				else
				{
					stringBuilder.Append(c);
				}
			}
			return stringBuilder.ToString();
		}

		private static string UnescapeUnicode(string value)
		{
			return Regex.Replace(value, "\\\\u(?<Value>[a-zA-Z0-9]{4})", (Match m) => ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
		}

		/// <summary>
		/// Assigns a name to a layer slot only the first time it is requested. A layer with a
		/// description gets that description with characters outside letters, digits and _ changed
		/// to underscores; otherwise it gets its index as text.
		/// </summary>
		private static void EnsureLayerName(FTCircuit.DrawingLayer[] circuit_layers, string[] layerNames, int layerIndex)
		{
			if (layerNames[layerIndex] == null)
			{
				if (circuit_layers[layerIndex] != null && circuit_layers[layerIndex].description != null)
				{
					layerNames[layerIndex] = Regex.Replace(circuit_layers[layerIndex].description, "[^a-zA-Z_0-9]", "_");
				}
				else
				{
					layerNames[layerIndex] = layerIndex.ToString();
				}
			}
		}

		/// <summary>
		/// Turns DXF text control codes into characters. %%d, %%p and %%c become the symbols in
		/// their literals, %%% becomes a percent sign, and the underline and overline toggles %%u
		/// and %%o are removed. Any exception returns the text as converted so far.
		/// </summary>
		private string DecodeControlCodes(string str)
		{
			try
			{
				while (str.IndexOf("%%d") >= 0)
				{
					str = str.Replace("%%d", "º");
				}
				while (str.IndexOf("%%p") >= 0)
				{
					str = str.Replace("%%p", "±");
				}
				while (str.IndexOf("%%%") >= 0)
				{
					str = str.Replace("%%%", "%");
				}
				while (str.IndexOf("%%c") >= 0)
				{
					str = str.Replace("%%c", "Ø");
				}
				while (str.IndexOf("%%u") >= 0)
				{
					str = str.Replace("%%u", "");
				}
				while (str.IndexOf("%%o") >= 0)
				{
					str = str.Replace("%%o", "");
				}
				int position;
				// After the named codes, one remaining %% followed by three digits is treated as a
				// byte code; %%065 becomes FTConvert.GetExtendedAsciiChar(65). Replace changes
				// every copy of that code, but the loop breaks after its first attempt, so other
				// numeric codes stay in the text.
				while ((position = str.IndexOf("%%")) >= 0)
				{
					try
					{
						string code = str.Substring(position + 2, 3);
						if (byte.TryParse(code, out var result))
						{
							str = str.Replace("%%" + code, FTConvert.GetExtendedAsciiChar(result));
						}
						break;
					}
					catch
					{
						break;
					}
				}
			}
			catch
			{
			}
			return str;
		}

		/// <summary>
		/// Commits the entity whose groups ImportDxf has just collected; it is called when the next
		/// group 0 arrives. VERTEX and SEQEND extend the last entity of cur_block, BLOCK starts a
		/// new block, ENDBLK clears the base point, and other kinds become DxfEntity items on
		/// cur_block. It returns false only when a polyline exceeds MaxPoints or an exception
		/// occurs, and either aborts the import.
		/// </summary>
		private bool AddEntity(DxfObjectType obj, double[] x, double[] y, double[] angles, double[] r, int[] flags, Color color, string layer, string text, string name, LineStyle lineStyle, DxfTextStyle textStyle, string styleName)
		{
			try
			{
				if (obj == DxfObjectType.OBJ_OTHER)
				{
					return true;
				}
				entityCount++;
				DxfEntity entity;
				int index;
				if (obj == DxfObjectType.OBJ_VERTEX)
				{
					entity = (DxfEntity)cur_block.entities[cur_block.entities.Count - 1];
					if (entity.pointCount >= MaxPoints)
					{
						return true;
					}
					// Vertex flag 16 marks a spline frame control point, which is dropped.
					if ((flags[0] & 0x10) == 16)
					{
						return true;
					}
					// Flag 128 without flag 64 marks a polyface face record. Its vertex indices
					// from groups 71 to 74 go to the face scratch arrays.
					if ((flags[0] & 0x80) == 128 && (flags[0] & 0x40) != 64)
					{
						index = entity.faceCount++;
						faceV1[index] = flags[1];
						faceV2[index] = flags[2];
						faceV3[index] = flags[3];
						faceV4[index] = flags[4];
						return true;
					}
					// Ordinary vertices go to the scratch arrays, with the bulge taken from group
					// 42.
					index = entity.pointCount++;
					vertexX[index] = x[0];
					vertexY[index] = y[0];
					vertexBulge[index] = r[2];
					return true;
				}
				if (obj == DxfObjectType.OBJ_SEQEND)
				{
					entity = (DxfEntity)cur_block.entities[cur_block.entities.Count - 1];
					int count = entity.pointCount;
					// A SEQEND after anything other than a POLYLINE, such as the attributes after
					// an INSERT, changes nothing.
					if (entity.obj != DxfObjectType.OBJ_POLYLINE)
					{
						return true;
					}
					// A closed polyline (flag 1) gets its first vertex copied to the end, and
					// pointCount includes that copy.
					if ((entity.flags[0] & 1) == 1)
					{
						vertexX[count] = vertexX[0];
						vertexY[count] = vertexY[0];
						vertexBulge[count] = vertexBulge[0];
						count = ++entity.pointCount;
					}
					// The copied arrays are one element longer than pointCount, and the extra slot
					// holds whatever the scratch arrays contain there.
					count++;
					if (count > MaxPoints)
					{
						return false;
					}
					entity.x = new double[count];
					entity.y = new double[count];
					entity.r = new double[count];
					for (int i = 0; i < count; i++)
					{
						entity.x[i] = vertexX[i];
						entity.y[i] = vertexY[i];
						entity.r[i] = vertexBulge[i];
					}
					// For a polyface mesh (flag 64), the face records move into c1..c4 and the
					// scratch face arrays are released.
					if ((entity.flags[0] & 0x40) == 64)
					{
						long faces = entity.faceCount;
						entity.c1 = new int[faces];
						entity.c2 = new int[faces];
						entity.c3 = new int[faces];
						entity.c4 = new int[faces];
						for (int j = 0; j < faces; j++)
						{
							entity.c1[j] = faceV1[j];
							entity.c2[j] = faceV2[j];
							entity.c3[j] = faceV3[j];
							entity.c4[j] = faceV4[j];
						}
						faceV1 = null;
						faceV2 = null;
						faceV3 = null;
						faceV4 = null;
					}
					return true;
				}
				if (obj == DxfObjectType.OBJ_ENDBLK)
				{
					blockBaseX = 0.0;
					blockBaseY = 0.0;
					return true;
				}
				entity = new DxfEntity();
				cur_block.entityCount++;
				entity.obj = obj;
				// Group 67 value 1 means paper space. The entity is hidden when its space is not
				// being imported.
				if ((flags[7] & 1) == 1)
				{
					if (!importPaperSpace)
					{
						entity.hidden = true;
					}
				}
				else if (!importModelSpace)
				{
					entity.hidden = true;
				}
				switch (obj)
				{
				case DxfObjectType.OBJ_BLOCK:
					// Beyond MaxPoints blocks, further BLOCK entries are ignored, and their
					// contents go to whichever block is current.
					if (blockCount++ >= MaxPoints)
					{
						return true;
					}
					cur_block = new DxfBlock();
					blocks.Add(cur_block);
					cur_block.name = name;
					cur_block.entityCount = 0L;
					// The base point is stored on the block and in blockBaseX/Y, so ImportDxf
					// makes the block's later coordinates relative to it.
					cur_block.x = (blockBaseX = x[0]);
					cur_block.y = (blockBaseY = y[0]);
					break;
				case DxfObjectType.OBJ_LAYER:
					// A LAYER keeps its flags, color and line style. When read inside TABLES,
					// FindLayer later finds it under its name.
					entity.flags = new int[1];
					entity.flags[0] = flags[0];
					entity.color = color;
					entity.lineStyle = lineStyle;
					entity.name = name;
					cur_block.entities.Add(entity);
					break;
				case DxfObjectType.OBJ_LINE:
					entity.x = new double[2];
					entity.y = new double[2];
					entity.pointCount = 2;
					entity.x[0] = x[0];
					entity.x[1] = x[1];
					entity.y[0] = y[0];
					entity.y[1] = y[1];
					entity.color = color;
					// STY_NOLINE means the entity had no group 6, because ImportDxf resets the
					// style at each group 0. The entity then takes its layer's line style, when
					// the layer is found.
					if (lineStyle == LineStyle.STY_NOLINE && FindLayer(layer) != null)
					{
						lineStyle = FindLayer(layer).lineStyle;
					}
					entity.lineStyle = lineStyle;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				case DxfObjectType.OBJ_CIRCLE:
					entity.x = new double[1];
					entity.y = new double[1];
					entity.r = new double[1];
					entity.angle = new double[2];
					entity.pointCount = 1;
					entity.x[0] = x[0];
					entity.y[0] = y[0];
					entity.r[0] = r[0];
					entity.angle[0] = 0.0;
					entity.angle[1] = 360.0;
					entity.color = color;
					if (lineStyle == LineStyle.STY_NOLINE && FindLayer(layer) != null)
					{
						lineStyle = FindLayer(layer).lineStyle;
					}
					entity.lineStyle = lineStyle;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				case DxfObjectType.OBJ_ARC:
					entity.x = new double[1];
					entity.y = new double[1];
					entity.r = new double[1];
					entity.angle = new double[2];
					entity.pointCount = 1;
					entity.x[0] = x[0];
					entity.y[0] = y[0];
					entity.r[0] = r[0];
					entity.angle[0] = angles[0];
					entity.angle[1] = angles[1];
					entity.color = color;
					if (lineStyle == LineStyle.STY_NOLINE && FindLayer(layer) != null)
					{
						lineStyle = FindLayer(layer).lineStyle;
					}
					entity.lineStyle = lineStyle;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				case DxfObjectType.OBJ_POLYLINE:
				{
					// Scratch buffers are enlarged to MaxPoints when missing, or when a LWPOLYLINE
					// has shrunk them.
					if (vertexX == null || vertexX.Length < MaxPoints)
					{
						vertexX = new double[MaxPoints];
						vertexY = new double[MaxPoints];
						vertexBulge = new double[MaxPoints];
					}
					// A polyface mesh (flag 64) needs face scratch arrays; entity.c1 is always
					// null for a new entity.
					if ((flags[0] & 0x40) == 64 && entity.c1 == null)
					{
						entity.faceCapacity = MaxPoints;
						faceV1 = new int[entity.faceCapacity];
						faceV2 = new int[entity.faceCapacity];
						faceV3 = new int[entity.faceCapacity];
						faceV4 = new int[entity.faceCapacity];
					}
					entity.flags = new int[1];
					entity.pointCount = 0;
					entity.faceCount = 0;
					entity.width = (keepPolylineWidth ? r[0] : 0.0);
					entity.flags[0] = flags[0];
					if ((flags[0] & 1) == 1)
					{
						entityCount++;
					}
					entity.color = color;
					if (lineStyle == LineStyle.STY_NOLINE && FindLayer(layer) != null)
					{
						lineStyle = FindLayer(layer).lineStyle;
					}
					entity.lineStyle = lineStyle;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				}
				case DxfObjectType.OBJ_LWPOLYLINE:
				{
					// ImportDxf has already gathered the vertices into vertexX/vertexY, sized by
					// group 90 to the declared count. count is that declared count, plus one
					// closing copy of the first point when flag 1 is set. r stays all zero, so
					// imported LWPOLYLINE segments are straight.
					int count = vertexX.Length;
					if ((flags[0] & 1) == 1)
					{
						count++;
					}
					entity.x = new double[count];
					entity.y = new double[count];
					entity.r = new double[count];
					for (int i = 0; i < count; i++)
					{
						if (i < vertexX.Length)
						{
							entity.x[i] = vertexX[i];
							entity.y[i] = vertexY[i];
						}
						else
						{
							entity.x[i] = vertexX[0];
							entity.y[i] = vertexY[0];
						}
					}
					entity.flags = new int[1];
					entity.pointCount = count;
					entity.faceCount = 0;
					entity.width = (keepPolylineWidth ? r[0] : 0.0);
					entity.flags[0] = flags[0];
					if ((flags[0] & 1) == 1)
					{
						entityCount++;
					}
					entity.color = color;
					if (lineStyle == LineStyle.STY_NOLINE && FindLayer(layer) != null)
					{
						lineStyle = FindLayer(layer).lineStyle;
					}
					entity.lineStyle = lineStyle;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				}
				case DxfObjectType.OBJ_SOLID:
					entity.x = new double[4];
					entity.y = new double[4];
					entity.flags = new int[6];
					entity.pointCount = 4;
					entity.x[0] = x[0];
					entity.x[1] = x[1];
					entity.x[2] = x[2];
					entity.x[3] = x[3];
					entity.y[0] = y[0];
					entity.y[1] = y[1];
					entity.y[2] = y[2];
					entity.y[3] = y[3];
					// SOLID lists its third and fourth corners crossed. When a fourth point is
					// present they are swapped into outline order; e.g. corners given as 0, 1, 3,
					// 2 come out as 0, 1, 2, 3.
					if (x[3] != 0.0 || y[3] != 0.0)
					{
						entity.x[3] = x[2];
						entity.y[3] = y[2];
						entity.x[2] = x[3];
						entity.y[2] = y[3];
					}
					// Group 230, the extrusion Z, is kept; a negative value makes CreateComponents
					// mirror the solid in X.
					entity.flags[5] = flags[5];
					entity.color = color;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				case DxfObjectType.OBJ_TEXT:
				case DxfObjectType.OBJ_ATTRIB:
					// Empty texts are dropped, and so are ATTRIBs with flag 1 (invisible
					// attributes).
					if (!string.IsNullOrEmpty(text) && (obj != DxfObjectType.OBJ_ATTRIB || (flags[0] & 1) != 1))
					{
						// \U+xxxx escapes are decoded. The two hex bytes are swapped and read as
						// little-endian UTF-16, so \U+00e4 gives bytes E4 00 and the character ä.
						text = Regex.Replace(text, "\\\\U\\+(?<hex>[\\da-fA-F]{4,4})", delegate(Match m)
						{
							string hex = m.Groups["hex"].ToString();
							int length = hex.Length;
							byte[] bytes = new byte[length / 2];
							for (int k = 0; k < length; k += 2)
							{
								bytes[k / 2] = Convert.ToByte(hex.Substring(k, 2), 16);
							}
							byte swap = bytes[0];
							bytes[0] = bytes[1];
							bytes[1] = swap;
							return Encoding.Unicode.GetChars(bytes)[0].ToString();
						});
						// With any justification set, DXF places text by the second point. Aligned
						// (3) and fit (5) use the midpoint of both points and are then treated as
						// centred; left, centre, right and middle use the second point outright.
						if (flags[2] != 0 || flags[3] != 0)
						{
							if (flags[2] == 3 || flags[2] == 5)
							{
								x[0] = (x[1] + x[0]) / 2.0;
								flags[2] = 1;
							}
							else if (flags[2] < 3 || flags[2] == 4)
							{
								x[0] = x[1];
							}
							y[0] = y[1];
						}
						entity.x = new double[1];
						entity.y = new double[1];
						entity.r = new double[2];
						entity.angle = new double[1];
						entity.flags = new int[4];
						entity.pointCount = 1;
						entity.x[0] = x[0];
						entity.y[0] = y[0];
						entity.r[0] = r[0];
						entity.r[1] = r[1];
						entity.angle[0] = angles[0];
						entity.flags[0] = flags[0];
						entity.flags[1] = flags[1];
						entity.flags[2] = flags[2];
						entity.flags[3] = flags[3];
						entity.color = color;
						entity.textStyle = textStyle;
						entity.layer = layer;
						// Control codes are decoded after the Unicode escapes.
						entity.text = DecodeControlCodes(text);
						entity.name = DecodeControlCodes(name);
						entity.styleName = styleName;
						cur_block.entities.Add(entity);
					}
					break;
				case DxfObjectType.OBJ_INSERT:
					entity.x = new double[1];
					entity.y = new double[1];
					entity.flags = new int[7];
					entity.r = new double[3];
					entity.angle = new double[1];
					entity.pointCount = 1;
					entity.x[0] = x[0];
					entity.y[0] = y[0];
					entity.angle[0] = angles[0];
					entity.r[0] = r[0];
					entity.r[1] = r[1];
					entity.r[2] = r[2];
					entity.flags[0] = flags[0];
					entity.flags[1] = flags[1];
					entity.flags[2] = flags[2];
					entity.flags[3] = flags[3];
					entity.flags[4] = flags[4];
					entity.flags[5] = flags[5];
					entity.flags[6] = flags[6];
					// Scales that were not given (0) default to 1.
					if (entity.r[1] == 0.0)
					{
						entity.r[1] = 1.0;
					}
					if (entity.r[2] == 0.0)
					{
						entity.r[2] = 1.0;
					}
					// A negative extrusion Z mirrors the insertion X; CreateComponents mirrors the
					// block contents to match.
					if (entity.flags[5] < 0)
					{
						entity.x[0] = 0.0 - entity.x[0];
					}
					entity.name = name;
					entity.layer = layer;
					cur_block.entities.Add(entity);
					break;
				}
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Maps entity names to kinds. SECTION and ENDSEC become BLOCK and ENDBLK, so each section
		/// becomes a named DxfBlock. Unknown names give OBJ_OTHER, which AddEntity ignores.
		/// </summary>
		private DxfObjectType ParseObjectType(string str)
		{
			switch (str)
			{
			case "LINE":
				return DxfObjectType.OBJ_LINE;
			case "BLOCK":
				return DxfObjectType.OBJ_BLOCK;
			case "ENDBLK":
				return DxfObjectType.OBJ_ENDBLK;
			case "VERTEX":
				return DxfObjectType.OBJ_VERTEX;
			case "LWPOLYLINE":
				return DxfObjectType.OBJ_LWPOLYLINE;
			case "POLYLINE":
				return DxfObjectType.OBJ_POLYLINE;
			case "ARC":
				return DxfObjectType.OBJ_ARC;
			case "SOLID":
				return DxfObjectType.OBJ_SOLID;
			case "TEXT":
				return DxfObjectType.OBJ_TEXT;
			case "CIRCLE":
				return DxfObjectType.OBJ_CIRCLE;
			case "LAYER":
				return DxfObjectType.OBJ_LAYER;
			case "SECTION":
				return DxfObjectType.OBJ_BLOCK;
			case "ENDSEC":
				return DxfObjectType.OBJ_ENDBLK;
			case "ATTRIB":
				return DxfObjectType.OBJ_ATTRIB;
			case "ATTDEF":
				return DxfObjectType.OBJ_ATTDEF;
			case "SEQEND":
				return DxfObjectType.OBJ_SEQEND;
			case "INSERT":
				return DxfObjectType.OBJ_INSERT;
			case "TABLE":
				return DxfObjectType.OBJ_TABLE;
			case "EOF":
				return DxfObjectType.OBJ_EOF;
			default:
				return DxfObjectType.OBJ_OTHER;
			}
		}

		/// <summary>
		/// Maps a DXF line type name to a LineStyle. Exact English and German names are checked
		/// first, then substrings of the uppercased name, in this order: DOTTED, then DASHED or
		/// HIDDEN, then DASHDOT, CENTER or GROUP. So DASHDOTTED maps to STY_DOT and CENTER2 to
		/// STY_DASHDOT. Anything else is STY_STDLINE.
		/// </summary>
		private static LineStyle ParseLineStyle(string str)
		{
			if (!(str == "GESTRICHELT") && !(str == "DASHED") && !(str == "HIDDEN") && !(str == "VERDECKT"))
			{
				if (str == "STRICHPUNKTIERT" || str == "DASHDOT")
				{
					return LineStyle.STY_DASHDOT;
				}
				if (str == "PUNKTIERT" || str == "DOT")
				{
					return LineStyle.STY_DOT;
				}
				if (str.ToUpper().Contains("DOTTED"))
				{
					return LineStyle.STY_DOT;
				}
				if (str.ToUpper().Contains("DASHED") || str.ToUpper().Contains("HIDDEN"))
				{
					return LineStyle.STY_DASH;
				}
				if (str.ToUpper().Contains("DASHDOT") || str.ToUpper().Contains("CENTER") || str.ToUpper().Contains("GROUP"))
				{
					return LineStyle.STY_DASHDOT;
				}
				return LineStyle.STY_STDLINE;
			}
			return LineStyle.STY_DASH;
		}

		private static DxfTextStyle ParseTextStyle(string str)
		{
			if (str == "TXT")
			{
				return DxfTextStyle.TEXT_NORMAL;
			}
			return DxfTextStyle.TEXT_OTHER;
		}

		/// <summary>
		/// First block with exactly this name, or null.
		/// </summary>
		private DxfBlock FindBlock(string name)
		{
			foreach (DxfBlock item in blocks)
			{
				if (item.name == name)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks up a LAYER entity by name in the TABLES section block. A null name, a missing
		/// TABLES section or a missing layer gives null.
		/// </summary>
		private DxfEntity FindLayer(string name)
		{
			DxfBlock tables = FindBlock("TABLES");
			if (name != null && tables != null)
			{
				foreach (DxfEntity item in tables.entities)
				{
					if (item.obj == DxfObjectType.OBJ_LAYER && item.name == name)
					{
						return item;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the component list for an imported file. The ENTITIES block becomes components
		/// through CreateComponents, scaled by zoom; each non-group component is recentred on its
		/// own extent and placed relative to the overall extent with Y flipped. Everything is
		/// finally shifted so the top-left corner is at 0,0. Returns null when there is no ENTITIES
		/// section.
		/// </summary>
		private FTCircuit.ComponentList<FTComponent> save_fluidsim_blocks(double zoom, double offsetX, double offsetY, int flags)
		{
			FTCircuit.ComponentList<FTComponent> components = new FTCircuit.ComponentList<FTComponent>(blocks.Count, 1.0);
			string prefix = "";
			DxfBlock entities = FindBlock("ENTITIES");
			if (entities == null)
			{
				return null;
			}
			// The ENTITIES block is converted unless flags has both bit 1 and bit 2 set; ImportDxf
			// passes 1.
			if ((flags & 2) != 2 || (flags & 1) != 1)
			{
				FTMatrix transform = new FTMatrix();
				transform._f333e_(zoom, zoom);
				// The transform starts as a uniform zoom scale set through _f333e_, and
				// CreateComponents recurses through the INSERTs from here.
				FTCircuit.ComponentList<FTComponent> created = CreateComponents(0.0, 0.0, zoom, zoom, 0.0, entities, insert: true, only_insert: false, prefix, x_minus: false, transform);
				if (created != null)
				{
					FTCircuit.ComponentList<FTComponent> topLevel = new FTCircuit.ComponentList<FTComponent>(created.Count, 1.0);
					foreach (FTComponent item in created)
					{
						item.GraphProps.origin += new SizeD(offsetX, offsetY);
						components.Add(item);
						// Components without a GroupParent are the top level; with more than one
						// component, a single group holding them is added.
						if (item.GroupParent == null)
						{
							topLevel.Add(item);
						}
					}
					if (components.Count > 1)
					{
						FTComponent group = new FTComponent(FTObject.ObjectType._e166_);
						group.group_members = new FTCircuit.ComponentList<FTComponent>();
						group.group_members.AddRange(topLevel);
						components.Add(group);
					}
				}
			}
			FTCircuit.RepairGroupLinks(components);
			foreach (FTComponent item2 in components)
			{
				if (item2.ClassType == FTObject.ObjectType._e166_)
				{
					item2.RefreshLayerList();
				}
			}
			// The overall extent gives the left edge and bottom edge used to place each component.
			RectangleD realExtent = FTCircuit.GetRealExtent(components);
			double left = realExtent.Left;
			double bottom = realExtent.Top + realExtent.Height;
			foreach (FTComponent item3 in components)
			{
				if (item3.ClassType == FTObject.ObjectType._e166_)
				{
					continue;
				}
				RectangleD extent = item3.GraphProps.GetRealExtent();
				item3.GraphProps.extent = new SizeD(extent.Width, extent.Height);
				// Primitives are offset so their extent is centred on the component's local
				// origin, and extent becomes that size.
				item3.GraphProps.OffsetPrimitives(0.0 - extent.Width / 2.0 - extent.Left, 0.0 - extent.Height / 2.0 - extent.Top, true);
				// The origin becomes the component's distance from the overall left edge and, with
				// Y flipped, from the overall bottom edge.
				item3.GraphProps.origin = new PointD(extent.Left - left, bottom - (extent.Top + extent.Height));
				if (item3.GraphProps.text_box == null)
				{
					continue;
				}
				// Text components are re-anchored by alignment. The origin moves by half the text
				// width toward the aligned side and by half the height, corrected by an offset
				// rotated by the negative rotation; top alignment uses a quarter of the height and
				// bottom a third.
				RectangleD textExtent = item3.GraphProps.text_box._f369e_(new PointD(0.0, 0.0));
				double scaledHalfWidth = textExtent.Width * Math.Abs(item3.GraphProps._f247_) / 2.0;
				double halfWidth = textExtent.Width / 2.0;
				item3.GraphProps.extent = new SizeD(textExtent.Width, textExtent.Height);
				if (item3.GraphProps.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Left)
				{
					if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, 0.0 - scaledHalfWidth, textExtent.Height / 4.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, 0.0 - scaledHalfWidth, textExtent.Height / 4.0);
						item3.GraphProps.origin.Offset(0.0 - halfWidth - dx, textExtent.Height / 2.0 - dy);
					}
					else if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, 0.0 - scaledHalfWidth, 0.0 - textExtent.Height / 3.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, 0.0 - scaledHalfWidth, 0.0 - textExtent.Height / 3.0);
						item3.GraphProps.origin.Offset(0.0 - halfWidth - dx, 0.0 - textExtent.Height / 2.0 - dy);
					}
					if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, 0.0 - scaledHalfWidth, 0.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, 0.0 - scaledHalfWidth, 0.0);
						item3.GraphProps.origin.Offset(0.0 - halfWidth - dx, 0.0 - dy);
					}
				}
				else if (item3.GraphProps.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Right)
				{
					if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, scaledHalfWidth, textExtent.Height / 4.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, scaledHalfWidth, textExtent.Height / 4.0);
						item3.GraphProps.origin.Offset(halfWidth - dx, textExtent.Height / 2.0 - dy);
					}
					else if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, scaledHalfWidth, 0.0 - textExtent.Height / 3.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, scaledHalfWidth, 0.0 - textExtent.Height / 3.0);
						item3.GraphProps.origin.Offset(halfWidth - dx, 0.0 - textExtent.Height / 2.0 - dy);
					}
					if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, scaledHalfWidth, 0.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, scaledHalfWidth, 0.0);
						item3.GraphProps.origin.Offset(halfWidth - dx, 0.0 - dy);
					}
				}
				else if (item3.GraphProps.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Center)
				{
					if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, 0.0, textExtent.Height / 4.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, 0.0, textExtent.Height / 4.0);
						item3.GraphProps.origin.Offset(0.0 - dx, textExtent.Height / 2.0 - dy);
					}
					else if (item3.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
					{
						double dx = RotateCoordinate(1, 0.0 - item3.GraphProps.rotation, 0.0, 0.0 - textExtent.Height / 3.0);
						double dy = RotateCoordinate(0, 0.0 - item3.GraphProps.rotation, 0.0, 0.0 - textExtent.Height / 3.0);
						item3.GraphProps.origin.Offset(0.0 - dx, 0.0 - textExtent.Height / 2.0 - dy);
					}
				}
			}
			// A final pass moves every non-group component so the overall extent starts at 0,0,
			// and groups refresh their layer lists.
			realExtent = FTCircuit.GetRealExtent(components);
			double left2 = realExtent.Left;
			double top = realExtent.Top;
			foreach (FTComponent item4 in components)
			{
				if (item4.ClassType != FTObject.ObjectType._e166_)
				{
					item4.GraphProps.origin.Offset(0.0 - left2, 0.0 - top);
				}
			}
			foreach (FTComponent item5 in components)
			{
				if (item5.ClassType == FTObject.ObjectType._e166_)
				{
					item5.RefreshLayerList();
				}
			}
			return components;
		}

		/// <summary>
		/// Turns one block's entities into components, applying transform to every point. Lines,
		/// circles, arcs, solids and polylines become primitives of one Component; texts become
		/// separate Text components. INSERTs recurse into their block with a cloned transform, and
		/// results with several components are wrapped in a group. x, y, x_scal, y_scal and angle
		/// carry the accumulated placement for shapes that cannot go through the matrix.
		/// </summary>
		private FTCircuit.ComponentList<FTComponent> CreateComponents(double x, double y, double x_scal, double y_scal, double angle, DxfBlock block, bool insert, bool only_insert, string prefix, bool x_minus, FTMatrix transform)
		{
			FTCircuit.ComponentList<FTComponent> components = new FTCircuit.ComponentList<FTComponent>(1, 1.0);
			FTComponent component = new FTComponent(FTObject.ObjectType.Component);
			component.GraphProps._f3646_("default");
			ArrayList primitives = new ArrayList(block.entities.Count);
			foreach (DxfEntity entity in block.entities)
			{
				if (entity.hidden || entity.pointCount < 1)
				{
					continue;
				}
				double[] px = new double[entity.pointCount];
				double[] py = new double[entity.pointCount];
				PointD[] points = new PointD[entity.pointCount];
				// A SOLID with a negative extrusion Z is mirrored in X before transforming.
				if (entity.obj == DxfObjectType.OBJ_SOLID && entity.flags.Length > 4 && entity.flags[5] < 0)
				{
					for (int j = 0; j < entity.pointCount; j++)
					{
						points[j] = new PointD(0.0 - entity.x[j], entity.y[j]);
					}
				}
				else
				{
					for (int k = 0; k < entity.pointCount; k++)
					{
						points[k] = new PointD(entity.x[k], entity.y[k]);
					}
				}
				// Points are transformed first, and the layer and insert filters are applied
				// afterwards.
				transform.TransformPoints(points);
				for (int l = 0; l < entity.pointCount; l++)
				{
					px[l] = points[l].X;
					py[l] = points[l].Y;
				}
				DxfEntity entityLayer = FindLayer(entity.layer);
				// Entities on a frozen layer (flag 1) are skipped.
				if (entityLayer != null && (entityLayer.flags[0] & 1) == 1)
				{
					continue;
				}
				// Entities on a layer whose color was read as Transparent (an off layer) are
				// skipped, except on the layer named CONNECTION_LAYER.
				if (entityLayer != null && FTCompare.AreColorsSame(entityLayer.color, Color.Transparent) && entityLayer.name != "CONNECTION_LAYER")
				{
					continue;
				}
				if (only_insert && entity.obj != DxfObjectType.OBJ_INSERT)
				{
					continue;
				}
				if (entity.obj == DxfObjectType.OBJ_LINE)
				{
					FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive line = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
					line.AddLine(new PointD(px[0], py[0]), new PointD(px[1], py[1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					primitives.Add(line);
				}
				else if (entity.obj == DxfObjectType.OBJ_CIRCLE)
				{
					FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive circle = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
					// Equal absolute scales give a circle; unequal ones give an ellipse with radii
					// r × x_scal and r × y_scal, rotated by angle.
					if (FTCompare._f3bf1_(Math.Abs(x_scal), Math.Abs(y_scal)))
					{
						circle._f36e1_(new PointD(px[0], py[0]), entity.r[0] * x_scal, SharedResources.default_line_width, entity.color, Color.Transparent, entity.lineStyle, true);
					}
					else
					{
						circle._f36e2_(new PointD(px[0], py[0]), entity.r[0] * x_scal, entity.r[0] * y_scal, angle, SharedResources.default_line_width, entity.color, Color.Transparent, entity.lineStyle, true);
					}
					primitives.Add(circle);
				}
				else if (entity.obj == DxfObjectType.OBJ_ARC)
				{
					FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive arc = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
					// Equal scales give a circular arc, with angles offset by the accumulated
					// rotation.
					if (FTCompare._f3bf1_(x_scal, y_scal))
					{
						arc._f36e3_(new PointD(px[0], py[0]), entity.r[0] * x_scal, angle + entity.angle[0], angle + entity.angle[1], SharedResources.default_line_width, entity.color, Color.Transparent, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
					}
					else
					{
						// For unequal scales, an angle other than 0, 90, 180 or 270 becomes
						// atan(tan θ / |x_scal / y_scal|), plus 180 between 90 and 270. With θ 45
						// and scales 2 and 1 this gives about 26.57. The result is written back
						// into entity.angle, which belongs to the block and is read again by later
						// inserts of it.
						if (!FTCompare._f3bf1_(entity.angle[0], 0f) && !FTCompare._f3bf1_(entity.angle[0], 90f) && !FTCompare._f3bf1_(entity.angle[0], 180f) && !FTCompare._f3bf1_(entity.angle[0], 270f))
						{
							double scaledAngle = Math.Atan(Math.Tan(entity.angle[0] * Math.PI / 180.0) / Math.Abs(x_scal / y_scal)) * 180.0 / Math.PI;
							if (entity.angle[0] > 90.0 && entity.angle[0] < 270.0)
							{
								scaledAngle += 180.0;
							}
							entity.angle[0] = scaledAngle;
						}
						if (!FTCompare._f3bf1_(entity.angle[1], 0f) && !FTCompare._f3bf1_(entity.angle[1], 90f) && !FTCompare._f3bf1_(entity.angle[1], 180f) && !FTCompare._f3bf1_(entity.angle[1], 270f))
						{
							double scaledAngle = Math.Atan(Math.Tan(entity.angle[1] * Math.PI / 180.0) / Math.Abs(x_scal / y_scal)) * 180.0 / Math.PI;
							if (entity.angle[1] > 90.0 && entity.angle[1] < 270.0)
							{
								scaledAngle += 180.0;
							}
							entity.angle[1] = scaledAngle;
						}
						arc._f36e4_(new PointD(px[0], py[0]), entity.r[0] * x_scal, entity.r[0] * y_scal, entity.angle[0], entity.angle[1], angle, SharedResources.default_line_width, entity.color, Color.Transparent, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
					}
					primitives.Add(arc);
				}
				else if (entity.obj == DxfObjectType.OBJ_INSERT)
				{
					if (!insert)
					{
						continue;
					}
					// The insert transform is built on a clone: a translation to the insertion
					// point, an X mirror for negative extrusion, the rotation, then the X and Y
					// scales.
					FTMatrix insertTransform = transform.Clone();
					try
					{
						if (!FTCompare._f4083_(entity.x[0]) || !FTCompare._f4083_(entity.y[0]))
						{
							insertTransform._f3335_(entity.x[0], entity.y[0]);
						}
						if (entity.flags[5] < 0)
						{
							insertTransform._f333d_(-1.0, 1.0);
						}
						if (!FTCompare._f4083_(entity.angle[0]))
						{
							insertTransform._f3337_(entity.angle[0]);
						}
						if (!FTCompare._f3bf1_(entity.r[1], 1f) || !FTCompare._f3bf1_(entity.r[2], 1f))
						{
							insertTransform._f333d_(entity.r[1], entity.r[2]);
						}
					}
					catch
					{
					}
					// The nested block gets scales multiplied by the insert's 41 and 42 values,
					// and its rotation sign follows the signs of the scales. FindBlock looks the
					// block up by name.
					FTCircuit.ComponentList<FTComponent> inserted = CreateComponents(px[0], py[0], x_scal * entity.r[1], y_scal * entity.r[2], angle + entity.angle[0] * (double)Math.Sign(x_scal) * (double)Math.Sign(y_scal), FindBlock(entity.name), insert: true, only_insert: false, prefix, x_minus: entity.flags[5] < 0, insertTransform);
					components.AddRange(inserted);
					// A single nested component is used as is; several are grouped, and each
					// member's GroupParent is set.
					if (inserted.Count <= 1)
					{
						continue;
					}
					FTComponent group = new FTComponent(FTObject.ObjectType._e166_);
					group.group_members = new FTCircuit.ComponentList<FTComponent>();
					group.group_members.AddRange(inserted);
					foreach (FTComponent member in inserted)
					{
						member.GroupParent = group;
					}
					components.Add(group);
				}
				else if (entity.obj == DxfObjectType.OBJ_SOLID)
				{
					FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive solid = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
					// Consecutive equal corners are skipped, so a triangular SOLID with its fourth
					// corner repeated becomes three points.
					List<PointD> corners = new List<PointD>(4);
					for (int m = 0; m < 4; m++)
					{
						if (m == 0 || !FTCompare._f3bf1_(px[m], px[m - 1]) || !FTCompare._f3bf1_(py[m], py[m - 1]))
						{
							corners.Add(new PointD(px[m], py[m]));
						}
					}
					solid._f36df_(corners.ToArray(), SharedResources.default_line_width, entity.color, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					primitives.Add(solid);
				}
				else if (entity.obj == DxfObjectType.OBJ_TEXT || entity.obj == DxfObjectType.OBJ_ATTRIB)
				{
					// Text height is |height × y_scal| × importTextScale.
					double textHeight = Math.Abs(entity.r[0] * y_scal) * importTextScale;
					ADJUSTMENTTYPE hAlign = ADJUSTMENTTYPE.ADJ_LEFT;
					ADJUSTMENTTYPE vAlign = ADJUSTMENTTYPE.ADJ_TOP;
					// Group 72 values 1 and 2 map to centre and right, and 4 (middle) centres both
					// ways. Group 73 value 2 maps to ADJ_CENTER and 3 to ADJ_BOTTOM, overriding
					// that vertical choice; anything else keeps ADJ_TOP.
					if (entity.flags[2] == 1)
					{
						hAlign = ADJUSTMENTTYPE.ADJ_CENTER;
					}
					else if (entity.flags[2] == 2)
					{
						hAlign = ADJUSTMENTTYPE.ADJ_RIGHT;
					}
					if (entity.flags[2] == 4)
					{
						hAlign = ADJUSTMENTTYPE.ADJ_CENTER;
						vAlign = ADJUSTMENTTYPE.ADJ_CENTER;
					}
					if (entity.flags[3] == 2)
					{
						vAlign = ADJUSTMENTTYPE.ADJ_CENTER;
					}
					else if (entity.flags[3] == 3)
					{
						vAlign = ADJUSTMENTTYPE.ADJ_BOTTOM;
					}
					FTComponent textComponent = new FTComponent(FTObject.ObjectType.Text);
					textComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[1]
					{
						entity.text
					}, "Arial", textHeight, FontStyle.Regular, 0.0, entity.color, hAlign, vAlign, FTComponent.ComponentGraphics.FTTextBox.TextType.Normal);
					// X scale starts at 1 / importTextWidthRatio. A positive width factor
					// multiplies it and a negative one adds its magnitude, so 0.75 and 0.8 give
					// about 1.067.
					textComponent.GraphProps._f247_ = 1.0 / importTextWidthRatio;
					if (entity.r[1] != 0.0)
					{
						if (entity.r[1] > 0.0)
						{
							textComponent.GraphProps._f247_ *= entity.r[1];
						}
						else
						{
							textComponent.GraphProps._f247_ += 0.0 - entity.r[1];
						}
					}
					// Generation flag 2 mirrors the text in X and flag 4 in Y.
					if ((entity.flags[1] & 2) == 2)
					{
						textComponent.GraphProps._f247_ = 0.0 - textComponent.GraphProps._f247_;
					}
					if ((entity.flags[1] & 4) == 4)
					{
						textComponent.GraphProps._f248_ = 0.0 - textComponent.GraphProps._f248_;
					}
					// The origin comes from the text extent at the insertion point, moved down by
					// the text height.
					RectangleD textExtent = textComponent.GraphProps.text_box._f369e_(new PointD(px[0], py[0]));
					textComponent.GraphProps.origin = new PointD(textExtent.X, textExtent.Y);
					textComponent.GraphProps.origin.Y += textExtent.Height;
					textComponent.GraphProps.rotation = entity.angle[0] + angle;
					components.Add(textComponent);
				}
				else
				{
					if (entity.obj != DxfObjectType.OBJ_POLYLINE && entity.obj != DxfObjectType.OBJ_LWPOLYLINE)
					{
						continue;
					}
					// A polyface mesh draws each face's edges in turn, wrapping back to the first
					// vertex. An edge is drawn only when its starting index is positive; the
					// absolute value of the next index is used, and a zero index closes the face
					// early.
					if ((entity.flags[0] & 0x40) == 64)
					{
						for (int i = 0; i < entity.faceCount; i++)
						{
							int v1 = entity.c1[i];
							int v2 = entity.c2[i];
							int v3 = entity.c3[i];
							int v4 = entity.c4[i];
							if (v1 > 0)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive edge = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
								edge.AddLine(new PointD(px[v1 - 1], py[v1 - 1]), new PointD(px[Math.Abs(v2) - 1], py[Math.Abs(v2) - 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
								primitives.Add(edge);
							}
							if (v2 > 0 && v3 == 0)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive edge = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
								edge.AddLine(new PointD(px[v2 - 1], py[v2 - 1]), new PointD(px[Math.Abs(v1) - 1], py[Math.Abs(v1) - 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
								primitives.Add(edge);
							}
							if (v2 > 0 && v3 != 0)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive edge = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
								edge.AddLine(new PointD(px[v2 - 1], py[v2 - 1]), new PointD(px[Math.Abs(v3) - 1], py[Math.Abs(v3) - 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
								primitives.Add(edge);
							}
							if (v3 > 0 && v4 == 0)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive edge = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
								edge.AddLine(new PointD(px[v3 - 1], py[v3 - 1]), new PointD(px[Math.Abs(v1) - 1], py[Math.Abs(v1) - 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
								primitives.Add(edge);
							}
							if (v3 > 0 && v4 != 0)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive edge = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
								edge.AddLine(new PointD(px[v3 - 1], py[v3 - 1]), new PointD(px[Math.Abs(v4) - 1], py[Math.Abs(v4) - 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
								primitives.Add(edge);
							}
							if (v4 <= 0)
							{
								continue;
							}
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive lastEdge = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
							lastEdge.AddLine(new PointD(px[v4 - 1], py[v4 - 1]), new PointD(px[Math.Abs(v1) - 1], py[Math.Abs(v1) - 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
							primitives.Add(lastEdge);
						}
					}
					else
					{
						// When every segment has zero bulge, the polyline becomes a single
						// point-list primitive.
						bool straight = true;
						for (int i = 0; i < entity.pointCount - 1; i++)
						{
							if (!FTCompare._f4083_(entity.r[i]))
							{
								straight = false;
								break;
							}
						}
						if (straight)
						{
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive polyline = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
							polyline._f36df_(px, py, SharedResources.default_line_width, entity.color, Color.Transparent, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
							primitives.Add(polyline);
							continue;
						}
						// Mixed polylines are split per segment: zero bulge gives a line, anything
						// else an arc.
						for (int i = 0; i < entity.pointCount - 1; i++)
						{
							if (FTCompare._f4083_(entity.r[i]))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive segment = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
								segment.AddLine(new PointD(px[i], py[i]), new PointD(px[i + 1], py[i + 1]), SharedResources.default_line_width, entity.color, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
								primitives.Add(segment);
								continue;
							}
							double x1 = px[i];
							double y1 = py[i];
							double x2 = px[i + 1];
							double y2 = py[i + 1];
							double dx = x2 - x1;
							double dy = y2 - y1;
							double bulge = Math.Abs(entity.r[i]);
							double chordLength = Math.Sqrt(dy * dy + dx * dx);
							double midX = x1 + dx / 2.0;
							double midY = y1 + dy / 2.0;
							// Bulge is tan of a quarter of the included angle. For bulge 1 and
							// chord 2, includedAngle is -π, so radius comes out -1 and the
							// square-root term is 0, putting the centre at the chord midpoint.
							double includedAngle = (0.0 - Math.Atan(bulge)) * 4.0;
							double halfChord = chordLength / 2.0;
							double radius = halfChord / Math.Sin(includedAngle / 2.0);
							double a = Math.Atan2(y2 - y1, x2 - x1) * 180.0 / Math.PI;
							// The chord endpoints are rotated about the midpoint by -a, so the
							// chord lies horizontal; the centre is then the midpoint raised by the
							// bulge sign × √(r² - half²).
							double rx1 = midX + RotateCoordinate(1, 0.0 - a, x1 - midX, y1 - midY);
							double rx2 = midX + RotateCoordinate(1, 0.0 - a, x2 - midX, y2 - midY);
							double ry1 = midY + RotateCoordinate(0, 0.0 - a, x1 - midX, y1 - midY);
							double ry2 = midY + RotateCoordinate(0, 0.0 - a, x2 - midX, y2 - midY);
							double cx = rx1 + halfChord;
							double cy = ry1 + (double)Math.Sign(entity.r[i]) * Math.Sqrt(radius * radius - halfChord * halfChord);
							double startAngle = Math.Atan2(cy - ry1, cx - rx1) * 180.0 / Math.PI + a;
							double endAngle = Math.Atan2(cy - ry2, cx - rx2) * 180.0 / Math.PI + a;
							// For a positive bulge the start and end angles swap, and both are
							// then wrapped into 0..360.
							if (entity.r[i] > 0.0)
							{
								double swap = startAngle;
								startAngle = endAngle;
								endAngle = swap;
							}
							while (endAngle > 360.0)
							{
								endAngle -= 360.0;
							}
							while (startAngle > 360.0)
							{
								startAngle -= 360.0;
							}
							while (endAngle < 0.0)
							{
								endAngle += 360.0;
							}
							while (startAngle < 0.0)
							{
								startAngle += 360.0;
							}
							// The centre is rotated back by a, and the arc is added with end and
							// start passed in that order.
							double centerX = midX + RotateCoordinate(1, a, cx - midX, cy - midY);
							double centerY = midY + RotateCoordinate(0, a, cx - midX, cy - midY);
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive arcSegment = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
							arcSegment._f36e3_(new PointD(centerX, centerY), radius, endAngle, startAngle, SharedResources.default_line_width, entity.color, Color.Transparent, entity.lineStyle, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
							primitives.Add(arcSegment);
						}
					}
				}
			}
			// A component is returned only when it collected primitives.
			if (component.GraphProps.text_box == null)
			{
				if (primitives.Count > 0)
				{
					FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] prims = (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[])primitives.ToArray(typeof(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive));
					component.GraphProps._f37e5_(prims, 0);
					components.Add(component);
				}
			}
			else
			{
				component.GraphProps.Layers = new FTComponent.ComponentGraphics.LayerInfo[0];
				component.ClassType = FTObject.ObjectType.Text;
			}
			return components;
		}

		/// <summary>The DXF import under the name 004's import dialog calls it by.</summary>
		public FTCircuit ConvertFromDXF(string filename, FTKB Kb, double scale, bool paperSpace, bool modelSpace, bool offLayers) { return ImportDxf(filename, Kb, scale, paperSpace, modelSpace, offLayers); }

		/// <summary>
		/// Imports a DXF file into a new circuit. It reads group-code and value line pairs,
		/// collects each entity's values into scratch arrays, and commits them through AddEntity
		/// when the next group 0 arrives; then it builds components with save_fluidsim_blocks.
		/// Returns null for a missing file, a bad first line, a failed commit or any exception.
		/// </summary>
		public FTCircuit ImportDxf(string filename, FTKB Kb, double scale, bool paperSpace, bool modelSpace, bool offLayers)
		{
			if (!File.Exists(filename))
			{
				return null;
			}
			try
			{
				importPaperSpace = paperSpace;
				importModelSpace = modelSpace;
				importOffLayers = offLayers;
				Encoding encoding = FTConvert.GetEncodingByLang(SharedResources.language_program, Encoding.Default);
				string[] lines = File.ReadAllLines(filename, encoding);
				// The first code must be 0 or 999 (a comment); otherwise the file is rejected.
				if (!int.TryParse(lines[0].Trim(), out var result))
				{
					return null;
				}
				if (result != 0 && result != 999)
				{
					return null;
				}
				// Group values go into 16-slot arrays by group code; AddEntity reads them
				// positionally.
				bool done = false;
				double[] x = new double[16];
				double[] y = new double[16];
				double[] angles = new double[16];
				double[] values = new double[16];
				int[] flags = new int[16];
				Color color = Color.Black;
				string text = "";
				string name = "";
				string layer = "";
				string styleName = "";
				DxfObjectType objectType = DxfObjectType.OBJ_OTHER;
				LineStyle style = LineStyle.STY_NOLINE;
				DxfTextStyle textStyle = DxfTextStyle.TEXT_NORMAL;
				entityCount = 0;
				blocks = new ArrayList(1000);
				cur_block = new DxfBlock();
				blocks.Add(cur_block);
				cur_block.entityCount = 0L;
				int vertexIndex = 0;
				int lineIndex = 0;
				while (!done)
				{
					string codeLine = lines[lineIndex++];
					// A code line with no value line after it ends the loop, like EOF does.
					if (lineIndex >= lines.Length)
					{
						break;
					}
					string valueLine = lines[lineIndex++];
					string code = codeLine.Trim();
					string value = valueLine.Trim();
					int groupCode;
					if (!int.TryParse(code, out groupCode))
					{
						groupCode = -1;
					}
					switch (groupCode)
					{
					// Group 0 commits the previous entity and starts the next one.
					case 0:
						if (!AddEntity(objectType, x, y, angles, values, flags, color, layer, text, name, style, textStyle, styleName))
						{
							return null;
						}
						objectType = ParseObjectType(value);
						if (objectType == DxfObjectType.OBJ_EOF)
						{
							done = true;
							break;
						}
						// Per-entity arrays, style, color and styleName are reset here, but text,
						// name, layer and textStyle keep their last values until a later entity
						// sets them.
						x = new double[16];
						y = new double[16];
						angles = new double[16];
						values = new double[16];
						flags = new int[16];
						style = LineStyle.STY_NOLINE;
						color = Color.Black;
						styleName = "";
						break;
					case 1:
						text = value;
						break;
					case 2:
						name = value;
						break;
					case 6:
						style = ParseLineStyle(value);
						break;
					case 7:
						textStyle = ParseTextStyle(value);
						styleName = value;
						break;
					case 8:
						layer = value;
						break;
					case 10:
						// Coordinates are made relative to the current block base.
						x[0] = ParseDouble(value) - blockBaseX;
						// For LWPOLYLINE, each 10/20 pair fills the next vertex slot. Group 90
						// must come before the pairs, since it allocates the arrays and resets
						// vertexIndex.
						if (objectType == DxfObjectType.OBJ_LWPOLYLINE && vertexIndex < vertexX.Length)
						{
							vertexX[vertexIndex] = x[0];
						}
						break;
					case 11:
						x[1] = ParseDouble(value) - blockBaseX;
						break;
					case 12:
						x[2] = ParseDouble(value) - blockBaseX;
						break;
					case 13:
						x[3] = ParseDouble(value) - blockBaseX;
						break;
					case 14:
						x[4] = ParseDouble(value) - blockBaseX;
						break;
					case 15:
						x[5] = ParseDouble(value) - blockBaseX;
						break;
					case 20:
						y[0] = ParseDouble(value) - blockBaseY;
						if (objectType == DxfObjectType.OBJ_LWPOLYLINE && vertexIndex < vertexY.Length)
						{
							vertexY[vertexIndex++] = y[0];
						}
						break;
					case 21:
						y[1] = ParseDouble(value) - blockBaseY;
						break;
					case 22:
						y[2] = ParseDouble(value) - blockBaseY;
						break;
					case 23:
						y[3] = ParseDouble(value) - blockBaseY;
						break;
					case 24:
						y[4] = ParseDouble(value) - blockBaseY;
						break;
					case 25:
						y[5] = ParseDouble(value) - blockBaseY;
						break;
					case 40:
						values[0] = ParseDouble(value);
						break;
					case 41:
						values[1] = ParseDouble(value);
						break;
					case 42:
						values[2] = ParseDouble(value);
						break;
					case 50:
						angles[0] = ParseDouble(value);
						break;
					case 51:
						angles[1] = ParseDouble(value);
						break;
					case 52:
						angles[2] = ParseDouble(value);
						break;
					case 53:
						angles[3] = ParseDouble(value);
						break;
					case 62:
						// A negative color marks an off layer or entity; it becomes Transparent
						// unless off layers are imported. Every other color becomes black.
						if (!importOffLayers && int.Parse(value) < 0)
						{
							color = Color.Transparent;
						}
						else
						{
							color = Color.Black;
						}
						break;
					case 66:
						flags[6] = ParseInt(value);
						break;
					case 67:
						flags[7] = ParseInt(value);
						break;
					case 70:
						flags[0] = ParseInt(value);
						break;
					case 71:
						flags[1] = ParseInt(value);
						break;
					case 72:
						flags[2] = ParseInt(value);
						break;
					case 73:
						flags[3] = ParseInt(value);
						break;
					case 74:
						flags[4] = ParseInt(value);
						break;
					// LWPOLYLINE vertex count is clamped to 2..MaxPoints.
					case 90:
						if (objectType == DxfObjectType.OBJ_LWPOLYLINE)
						{
							int vertexCount = ParseInt(value);
							if (vertexCount < 2)
							{
								vertexCount = 2;
							}
							if (vertexCount > MaxPoints)
							{
								vertexCount = MaxPoints;
							}
							vertexX = new double[vertexCount];
							vertexY = new double[vertexCount];
							vertexIndex = 0;
						}
						break;
					// Group 230 is the extrusion Z, used to detect mirrored entities.
					case 230:
						flags[5] = ParseInt(value);
						break;
					}
				}
				FTCircuit circuit = new FTCircuit(Kb);
				// Components are built with scale and flags 1, and the description comes from the
				// file name.
				circuit.Components = save_fluidsim_blocks(scale, 0.0, 0.0, 1);
				circuit.description = Path.GetFileNameWithoutExtension(filename);
				circuit.SetChangedFlag();
				return circuit;
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Parses with a comma turned into a period and en-US rules, so "1,5" gives 1.5. Anything
		/// unparsable gives 0.
		/// </summary>
		private static double ParseDouble(string value)
		{
			try
			{
				return double.Parse(value.Replace(',', '.'), numberFormat);
			}
			catch
			{
			}
			return 0.0;
		}

		/// <summary>
		/// Parses as a double and truncates toward zero, so "2.9" gives 2 and "-1.5" gives -1.
		/// Anything unparsable gives 0.
		/// </summary>
		private static int ParseInt(string value)
		{
			try
			{
				return (int)double.Parse(value.Replace(',', '.'), numberFormat);
			}
			catch
			{
			}
			return 0;
		}
	}
}
