/*
 * Converts legacy data into the program's object model: it turns a directory of .pic drawing files
 * into one component each, parses a legacy project file into an FTProject of circuits, and
 * rebuilds an old cylinder component from a library symbol template. Smaller helpers work on
 * existing components. They move a terminator onto a connector, copy connector label data from a
 * knowledge-base entry, strip text primitives, group connectors by designation and turn each
 * template layer into a single-layer component. Symbol reading goes through the shared reader In,
 * which must be opened, read line by line and closed for each file in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace GalriVia
{
	public partial class LegacyCircuitReader
	{
		/// <summary>
		/// Shifts the terminator mapped to con1 so that the first connector of its first layer
		/// lands on con1. With con1 at (10,5) and that connector at (7,5), the offset is (3,0) and
		/// the origin moves 3 units in X. An unmapped con1 is a no-op. An exception, for example
		/// from a layer without connectors, is swallowed.
		/// </summary>
		private static void MoveTerminatorToConnector(FTConnector con1, Dictionary<FTConnector, FTComponent> terminators)
		{
			try
			{
				if (terminators.ContainsKey(con1))
				{
					FTComponent comp = terminators[con1];
					FTConnector con2 = comp.GraphProps.Layers[0].LayerConnectors[0];
					if (con2 != null)
					{
						PointD offset = new PointD(con1.Center.X - con2.Center.X, con1.Center.Y - con2.Center.Y);
						comp.GraphProps.origin.X += offset.X;
						FTObject._f3595_(1, 360.0 - comp.GraphProps.rotation, offset.X, offset.Y);
						comp.GraphProps.origin.Y += offset.Y;
						FTObject._f3595_(0, 360.0 - comp.GraphProps.rotation, offset.X, offset.Y);
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Scans the kbEntry values under "link-type" and then under "link-descr", asking for index
		/// 0, 1, 2 and so on until null comes back. Each value has the form "ident:value", for
		/// example "X1:air". The first value whose ident resolves on comp to label_con stores the
		/// text after the colon in label_con._f3a98_, creating that object on first use. Values
		/// with no colon or more than one colon split into a count other than 2 and are skipped. A
		/// null kbEntry does nothing.
		/// </summary>
		private static void _f3f3f_(FTComponent comp, FTKB.KBClass kbEntry, FTConnector label_con)
		{
			if (kbEntry != null)
			{
				int i = 0;
				string text;
				while ((text = kbEntry._f25de_("link-type", i++)) != null)
				{
					string[] parts = text.Split(':');
					// The comparison is by reference, so FindConnectorByIdent must return this
					// exact connector instance for a match.
					if (parts.Length == 2 && comp.FindConnectorByIdent(parts[0]) == label_con)
					{
						if (label_con._f3a98_ == null)
						{
							label_con._f3a98_ = new FTConnector.ConnectorLabelInfo();
						}
						label_con._f3a98_._f13f0_ = parts[1];
						break;
					}
				}
				// The index is reset so the description scan starts again at index 0.
				i = 0;
				while ((text = kbEntry._f25de_("link-descr", i++)) != null)
				{
					string[] descrParts = text.Split(':');
					if (descrParts.Length == 2 && comp.FindConnectorByIdent(descrParts[0]) == label_con)
					{
						if (label_con._f3a98_ == null)
						{
							label_con._f3a98_ = new FTConnector.ConnectorLabelInfo();
						}
						label_con._f3a98_.description = descrParts[1];
						break;
					}
				}
			}
		}
		/// <summary>
		/// For every layer, collects each primitive that is not Text into a new list and hands that
		/// list to layer._f37e4_. Filtering into a separate list avoids changing the sequence while
		/// the foreach enumerates it.
		/// </summary>
		private static void RemoveTextElements(FTComponent comp)
		{
			foreach (FTComponent.ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers)
			{
				List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> list = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
				foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive element in layer._f37e1_)
				{
					if (element._f36d0_ != FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text)
					{
						list.Add(element);
					}
				}
				layer._f37e4_(list);
			}
		}
		/// <summary>
		/// Appends con to the list for its designation and creates the list on first use.
		/// Connectors with a null or empty designation are not grouped at all.
		/// </summary>
		private static void GroupConnectorByDesignation(Dictionary<string, List<FTConnector>> connectorsByDesignation, FTConnector con)
		{
			if (!string.IsNullOrEmpty(con.designation))
			{
				string designation = con.designation;
				if (connectorsByDesignation.ContainsKey(designation))
				{
					connectorsByDesignation[designation].Add(con);
				}
				else
				{
					connectorsByDesignation.Add(designation, new List<FTConnector>
					{
						con
					});
				}
			}
		}
		private static string _f3f43_(string attrib)
		{
			string result = null;
			return result;
		}
		/// <summary>
		/// Treats path as a directory and builds one component per *.pic file in it, returning null
		/// if the directory does not exist. The first line of each file is "width height originX
		/// originY". Each following line is a keyword with numbers. Lines with unknown keywords or
		/// too few tokens are ignored, and extra tokens are ignored. Point coordinates become value
		/// + originX - width/2, and likewise for Y. For example, width 20, originX 50 and x 3 give
		/// 43. Radii and angles are used unchanged.
		/// </summary>
		public static FTCircuit.ComponentList<FTComponent> ReadLegacySymbolFile(string path)
		{
			FTCircuit.ComponentList<FTComponent> components = new FTCircuit.ComponentList<FTComponent>();
			// count restarts at 0 for each file, so each file writes from index 0, and only its
			// first count entries are passed on at the end.
			FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] lines = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[100000];
			// A fixed en-US format with "." as the decimal separator makes "2.5" parse as 2.5
			// whatever the machine's regional settings are.
			NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", useUserOverride: false).NumberFormat;
			numberFormatInfo.NumberDecimalSeparator = ".";
			if (!global::System.IO.Directory.Exists(path))
			{
				return null;
			}
			string[] files = global::System.IO.Directory.GetFiles(path, "*.pic");
			if (files == null)
			{
				return null;
			}
			foreach (string pic_file in files)
			{
				// In is opened here, read by ReadLine and HasMoreLines, and closed after the loop;
				// this order has to be kept for each file.
				In.Open(pic_file);
				string[] tokens = In.ReadLine().Split(' ');
				double width = double.Parse(tokens[0], numberFormatInfo);
				double height = double.Parse(tokens[1], numberFormatInfo);
				double originX = double.Parse(tokens[2], numberFormatInfo);
				double originY = double.Parse(tokens[3], numberFormatInfo);
				double halfWidth = width / 2.0;
				double halfHeight = height / 2.0;
				int count = 0;
				// Every primitive gets the default line width as its stroke width and no per-line
				// width is read.
				double editMarkerSizeX = SharedResources.default_line_width;
				while (In.HasMoreLines)
				{
					tokens = In.ReadLine().Split(' ');
					if (tokens.Length >= 5 && tokens[0] == "LINE")
					{
						double startX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double startY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double endX = double.Parse(tokens[3], numberFormatInfo) + originX - halfWidth;
						double endY = double.Parse(tokens[4], numberFormatInfo) + originY - halfHeight;
						PointD startPoint = new PointD(startX, startY);
						PointD endPoint = new PointD(endX, endY);
						// Each slot is reset to default before it is filled. Calling AddLine
						// through the array index changes the stored struct itself, and count is
						// advanced only after the index is taken.
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++].AddLine(startPoint, endPoint, editMarkerSizeX, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
						continue;
					}
					// Same parsing as LINE; only the line style differs (dash here, dot and
					// dash-dot in the next two branches).
					if (tokens.Length >= 5 && tokens[0] == "DASHEDLINE")
					{
						double startX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double startY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double endX = double.Parse(tokens[3], numberFormatInfo) + originX - halfWidth;
						double endY = double.Parse(tokens[4], numberFormatInfo) + originY - halfHeight;
						PointD startPoint = new PointD(startX, startY);
						PointD endPoint = new PointD(endX, endY);
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++].AddLine(startPoint, endPoint, editMarkerSizeX, Color.Black, LineStyle.STY_DASH, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
						continue;
					}
					if (tokens.Length >= 5 && tokens[0] == "DOTTEDLINE")
					{
						double startX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double startY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double endX = double.Parse(tokens[3], numberFormatInfo) + originX - halfWidth;
						double endY = double.Parse(tokens[4], numberFormatInfo) + originY - halfHeight;
						PointD startPoint = new PointD(startX, startY);
						PointD endPoint = new PointD(endX, endY);
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++].AddLine(startPoint, endPoint, editMarkerSizeX, Color.Black, LineStyle.STY_DOT, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
						continue;
					}
					if (tokens.Length >= 5 && tokens[0] == "DASHDOTTEDLINE")
					{
						double startX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double startY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double endX = double.Parse(tokens[3], numberFormatInfo) + originX - halfWidth;
						double endY = double.Parse(tokens[4], numberFormatInfo) + originY - halfHeight;
						PointD startPoint = new PointD(startX, startY);
						PointD endPoint = new PointD(endX, endY);
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++].AddLine(startPoint, endPoint, editMarkerSizeX, Color.Black, LineStyle.STY_DASHDOT, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
						continue;
					}
					// A CIRCLE needs a centre and a radius and is drawn with a black outline and a
					// transparent fill.
					if (tokens.Length >= 4 && tokens[0] == "CIRCLE")
					{
						double centerX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double centerY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double radius = double.Parse(tokens[3], numberFormatInfo);
						PointD center = new PointD(centerX, centerY);
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++]._f36e1_(center, radius, editMarkerSizeX, Color.Black, Color.Transparent, LineStyle.STY_STDLINE, true);
						continue;
					}
					// The fifth token is an integer colour converted by BgrToColor and used for
					// both outline and fill. It is parsed with int.Parse without the fixed number
					// format.
					if (tokens.Length >= 5 && tokens[0] == "FILLEDCIRCLE")
					{
						double centerX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double centerY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double radius = double.Parse(tokens[3], numberFormatInfo);
						PointD center = new PointD(centerX, centerY);
						Color fill_color = BgrToColor(int.Parse(tokens[4]));
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++]._f36e1_(center, radius, editMarkerSizeX, fill_color, fill_color, LineStyle.STY_STDLINE, true);
						continue;
					}
					// A POLYLINE always carries four points. When FTCompare._f3bf1_ holds for the
					// third and fourth points, only the first three are passed.
					if (tokens.Length >= 9 && tokens[0] == "POLYLINE")
					{
						double x1 = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double y1 = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double x2 = double.Parse(tokens[3], numberFormatInfo) + originX - halfWidth;
						double y2 = double.Parse(tokens[4], numberFormatInfo) + originY - halfHeight;
						double x3 = double.Parse(tokens[5], numberFormatInfo) + originX - halfWidth;
						double y3 = double.Parse(tokens[6], numberFormatInfo) + originY - halfHeight;
						double x4 = double.Parse(tokens[7], numberFormatInfo) + originX - halfWidth;
						double y4 = double.Parse(tokens[8], numberFormatInfo) + originY - halfHeight;
						PointD point1 = new PointD(x1, y1);
						PointD point2 = new PointD(x2, y2);
						PointD point3 = new PointD(x3, y3);
						PointD point4 = new PointD(x4, y4);
						Color color = Color.Black;
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						if (FTCompare._f3bf1_(point3, point4))
						{
							lines[count++]._f36df_(new PointD[3]
							{
								point1,
								point2,
								point3
							}, editMarkerSizeX, color, color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
						}
						else
						{
							lines[count++]._f36df_(new PointD[4]
							{
								point1,
								point2,
								point3,
								point4
							}, editMarkerSizeX, color, color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
						}
						continue;
					}
					// Centre, radius, start angle and sweep angle are taken in that order. Only
					// the centre is shifted by the origin.
					if (tokens.Length >= 6 && tokens[0] == "ARC")
					{
						double centerX = double.Parse(tokens[1], numberFormatInfo) + originX - halfWidth;
						double centerY = double.Parse(tokens[2], numberFormatInfo) + originY - halfHeight;
						double radius = double.Parse(tokens[3], numberFormatInfo);
						double start_angle = double.Parse(tokens[4], numberFormatInfo);
						double sweep_angle = double.Parse(tokens[5], numberFormatInfo);
						PointD center = new PointD(centerX, centerY);
						lines[count] = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
						lines[count++]._f36e3_(center, radius, start_angle, sweep_angle, editMarkerSizeX, Color.Black, Color.Transparent, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
					}
				}
				In.Close();
				// The text after the last backslash goes into _f358e_. Without a backslash,
				// LastIndexOf gives -1, so Substring(0) keeps the whole path.
				FTComponent picComponent = new FTComponent(FTObject.ObjectType.NA);
				picComponent._f358e_ = pic_file.Substring(pic_file.LastIndexOf('\\') + 1);
				// Origin and extent come straight from the header line, not from the shifted
				// coordinates.
				picComponent.GraphProps.origin = new PointD(originX, originY);
				picComponent.GraphProps.extent = new SizeD(width, height);
				picComponent.GraphProps._f37e5_(lines, 0, count);
				components.Add(picComponent);
			}
			return components;
		}
		/// <summary>
		/// Reads a line-based legacy project file in the system default encoding. It returns null
		/// if the file is missing or empty, or if any step throws, including the construction of a
		/// circuit. Otherwise it returns a project whose root node holds the optional User and
		/// Client attributes and one circuit per resolved file.
		/// </summary>
		public static FTProject ReadLegacyProject(string path, FTKB Kb, string circuitBaseDir, ProgressForm.SetProgressBarValueDelegate set_progress_val)
		{
			try
			{
				if (global::System.IO.File.Exists(path))
				{
					string[] fileLines = global::System.IO.File.ReadAllLines(path, global::System.Text.Encoding.Default);
					if (fileLines.Length != 0)
					{
						string project_name = null;
						string user_name = null;
						string client_name = null;
						string directoryName = global::System.IO.Path.GetDirectoryName(path);
						ArrayList circuitFiles = new ArrayList(fileLines.Length);
						ProjectFileSection section = ProjectFileSection.None;
						foreach (string rawLine in fileLines)
						{
							string line = rawLine;
							// One leading and one trailing double quote are stripped from every
							// line before it is used.
							if (line.StartsWith("\""))
							{
								line = line.Remove(0, 1);
							}
							if (line.EndsWith("\""))
							{
								line = line.Remove(line.Length - 1);
							}
							// Each line is first handled by the current section and only then
							// checked as a header. After [DESCRIPTION], the next three lines
							// become the project name, the user name and the client name, and then
							// the section ends.
							switch (section)
							{
							case ProjectFileSection._e1e9_:
								project_name = line;
								section = ProjectFileSection._e1ea_;
								break;
							case ProjectFileSection._e1ea_:
								user_name = line;
								section = ProjectFileSection._e1eb_;
								break;
							case ProjectFileSection._e1eb_:
								client_name = line;
								section = ProjectFileSection.None;
								break;
							// Tries, in order: the line as given; the line without leading slashes
							// under the project's directory; only its file name under that
							// directory; and the line under circuitBaseDir. The first path that
							// exists is kept and an unresolved line is dropped. The slashes are
							// stripped because Path.Combine returns a rooted second part
							// unchanged.
							case ProjectFileSection.Circuits:
							{
								if (global::System.IO.File.Exists(line))
								{
									circuitFiles.Add(line);
									break;
								}
								if (line.StartsWith("\\") || line.StartsWith("/"))
								{
									line = line.TrimStart('\\', '/');
								}
								string candidate = global::System.IO.Path.Combine(directoryName, line);
								if (global::System.IO.File.Exists(candidate))
								{
									circuitFiles.Add(candidate);
									break;
								}
								candidate = global::System.IO.Path.Combine(directoryName, global::System.IO.Path.GetFileName(line));
								if (global::System.IO.File.Exists(candidate))
								{
									circuitFiles.Add(candidate);
									break;
								}
								candidate = global::System.IO.Path.Combine(circuitBaseDir, line);
								if (global::System.IO.File.Exists(candidate))
								{
									circuitFiles.Add(candidate);
								}
								break;
							}
							}
							// The header check also runs on lines just consumed by a section, so a
							// description line that starts with "[" stops parsing.
							if (line == "[DESCRIPTION]")
							{
								section = ProjectFileSection._e1e9_;
							}
							else if (line == "[CIRCUIT DIAGRAMS]")
							{
								section = ProjectFileSection.Circuits;
							}
							else if (line.StartsWith("["))
							{
								// This break leaves the foreach, so any other bracketed header
								// ends parsing. With [DESCRIPTION], then [NOTES], then [CIRCUIT
								// DIAGRAMS], no circuits are read.
								break;
							}
						}
						// Progress is reported as a percentage: 0 before the loop and then once
						// after each circuit. With 4 files this gives 0, 25, 50, 75 and 100. The
						// count check avoids dividing by zero when there are no files.
						int progress = 0;
						if (set_progress_val != null)
						{
							set_progress_val((circuitFiles.Count >= 1) ? (progress * 100 / circuitFiles.Count) : 0);
							progress++;
						}
						FTTreeNode rootNode = new FTTreeNode(null);
						rootNode.UserAttributes = new List<FTComponent.ComponentAttribute>(3);
						// User and Client attributes are added only when their lines were present
						// and not empty.
						if (user_name != null && user_name.Length > 0)
						{
							rootNode.UserAttributes.Add(new FTComponent.ComponentAttribute("User", user_name, ""));
						}
						if (client_name != null && client_name.Length > 0)
						{
							rootNode.UserAttributes.Add(new FTComponent.ComponentAttribute("Client", client_name, ""));
						}
						List<FTCircuit> circuits = new List<FTCircuit>(circuitFiles.Count);
						foreach (object item in circuitFiles)
						{
							// An exception from the FTCircuit constructor reaches the outer catch
							// and makes the whole method return null.
							FTCircuit fTCircuit = new FTCircuit((string)item, Kb);
							if (fTCircuit != null)
							{
								circuits.Add(fTCircuit);
							}
							if (set_progress_val != null)
							{
								set_progress_val((circuitFiles.Count >= 1) ? (progress * 100 / circuitFiles.Count) : 0);
								progress++;
							}
						}
						rootNode.Circuits = circuits;
						FTProject result = new FTProject(rootNode);
						result.file_name = path;
						// The tree text is replaced only by a non-empty project name.
						if (project_name != null && project_name.Length > 0)
						{
							result.circuit_tree.text = project_name;
						}
						return result;
					}
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Turns each layer of the template into a Component whose only layer is a clone of it. The
		/// clone's reference point is reset to (0,0) and the extent is the size of its real extent.
		/// The result is keyed by layer name, and two layers with the same name make Dictionary.Add
		/// throw.
		/// </summary>
		private static Dictionary<string, FTComponent> SetupTemplateComps(FTComponent lib_wnd_SymbolTemplate)
		{
			Dictionary<string, FTComponent> templates = new Dictionary<string, FTComponent>();
			foreach (FTComponent.ComponentGraphics.LayerInfo layer in lib_wnd_SymbolTemplate.GraphProps.Layers)
			{
				FTComponent templateComp = new FTComponent(FTObject.ObjectType.Component);
				templateComp.GraphProps.Layers = new FTComponent.ComponentGraphics.LayerInfo[1];
				FTComponent.ComponentGraphics.LayerInfo layerCopy = layer.Clone(true, true);
				templateComp.GraphProps.Layers[0] = layerCopy;
				layerCopy.reference_x = (layerCopy.reference_y = 0.0);
				RectangleD realExtent = layerCopy.GetRealExtent();
				templateComp.GraphProps.extent = new SizeD(realExtent.Width, realExtent.Height);
				templates.Add(layer.name, templateComp);
			}
			return templates;
		}
		/// <summary>
		/// Rebuilds a cylinder from the template layers. It first remembers the gate mapping and
		/// centre of the first pneumatic or hydraulic connector. It then chooses templates from
		/// parameters and slots and assembles the cylinder. The new connector with the same gate
		/// mapping is moved back to the old spot, and the attached lines and the derived physical
		/// parameters are updated. An exception at any step ends the method silently, and the steps
		/// already done are kept.
		/// </summary>
		private static void RebuildCylinder(FTComponent comp, FTComponent lib_wnd_SymbolTemplateCyl, FTCircuit.ComponentList<FTComponent> circ_comps)
		{
			try
			{
				string gate_map = null;
				PointD new_pos = default(PointD);
				foreach (FTComponent.ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers)
				{
					bool found = false;
					if (layer.LayerConnectors != null)
					{
						foreach (FTConnector connector in layer.LayerConnectors)
						{
							if (connector.ConnectionType == FTObject.SymbolType.Pneumatic || connector.ConnectionType == FTObject.SymbolType.Hydraulic)
							{
								gate_map = connector.MoGateMapping;
								new_pos = connector.Center;
								layer.name = "CON";
								found = true;
								break;
							}
						}
					}
					// The flag ends the outer loop after the inner break, so only the first
					// matching connector across all layers counts, and only that layer is renamed
					// "CON".
					if (found)
					{
						break;
					}
				}
				Dictionary<string, FTComponent> templates = SetupTemplateComps(lib_wnd_SymbolTemplateCyl);
				bool double_acting = false;
				bool single_acting_se = false;
				bool single_acting_es = false;
				bool spring_L = false;
				bool spring_R = false;
				bool damping_L = false;
				bool damping_auto_adjust = false;
				bool piston_with_indent_ring = false;
				FTComponent prsTemplate = templates["PRS_1"];
				// The acting type is chosen in this order of precedence. A name ending in
				// "CylinderDA", or _f395d_ true for both connectors, means double-acting.
				// Otherwise a name ending in "CylinderSA_SE", or _f395d_ true for connector_right,
				// means single-acting SE. Anything else is single-acting ES.
				if (comp._f34d1_.MoName.EndsWith("CylinderDA") || (comp._f34d1_._f395d_("connector_left") && comp._f34d1_._f395d_("connector_right")))
				{
					double_acting = true;
				}
				else if (comp._f34d1_.MoName.EndsWith("CylinderSA_SE") || comp._f34d1_._f395d_("connector_right"))
				{
					single_acting_se = true;
				}
				else
				{
					single_acting_es = true;
				}
				int cylNumber;
				// Without an integer cylNumber the method returns before any geometry changes, but
				// after the layer rename above.
				if (!comp._f34d1_.TryGetIntParameter("cylNumber", out cylNumber))
				{
					return;
				}
				bool rod_L = comp._f34d1_._f395d_("rod_left");
				bool rod_R = comp._f34d1_._f395d_("rod_right");
				FTComponent cylinderTemplate;
				// A value of 0 uses CT_S_0, drops the PRS_1 template and rewrites cylNumber to 1.
				// A value of 2 uses CT_T_2_2 when there are rods on both sides and CT_T_1
				// otherwise. Any other value uses CT_S_2 with rods on both sides and CT_S_1
				// otherwise.
				if (cylNumber == 0)
				{
					cylinderTemplate = templates["CT_S_0"];
					prsTemplate = null;
					comp._f34d1_.SetParameterValue("cylNumber", 1);
				}
				else if (cylNumber == 2)
				{
					if (rod_L && rod_R)
					{
						cylinderTemplate = templates["CT_T_2_2"];
					}
					else
					{
						cylinderTemplate = templates["CT_T_1"];
					}
				}
				else if (rod_L && rod_R)
				{
					cylinderTemplate = templates["CT_S_2"];
				}
				else
				{
					cylinderTemplate = templates["CT_S_1"];
				}
				// A slot counts as set only when it is exactly "T". Sensing alone gives PS_2,
				// sensing with coupling gives PS_3, sledge alone gives PS_4 and sensing with
				// sledge gives PS_5. Every other combination, including coupling alone or all
				// three, falls back to PS_1.
				bool sensing = comp.GetSlot("SENSING") == "T";
				bool coupling = comp.GetSlot("COUPLING") == "T";
				bool sledge = comp.GetSlot("SLEDGE") == "T";
				FTComponent psTemplate;
				if (sensing && !coupling && !sledge)
				{
					psTemplate = templates["PS_2"];
				}
				else if (sensing && coupling && !sledge)
				{
					psTemplate = templates["PS_3"];
				}
				else if (!sensing && !coupling && sledge)
				{
					psTemplate = templates["PS_4"];
				}
				else if (sensing && !coupling && sledge)
				{
					psTemplate = templates["PS_5"];
				}
				else
				{
					psTemplate = templates["PS_1"];
				}
				if (comp._f34d1_._f395d_("spring_left"))
				{
					spring_L = true;
				}
				if (comp._f34d1_._f395d_("spring_right"))
				{
					spring_R = true;
				}
				if (comp._f34d1_._f395d_("damping_left"))
				{
					damping_L = true;
				}
				if (comp.GetSlot("DAMPING_ADJ_L") == "T")
				{
					damping_auto_adjust = true;
				}
				// If the parameter object is not an FTParameterReal, the cast throws, and if it is
				// null, GetMoUnitValue throws; the outer catch swallows both.
				FTKB.KBClass.FTParameterReal xStart = (FTKB.KBClass.FTParameterReal)comp._f34d1_._f1641_("xStart");
				FTKB.KBClass.FTParameterReal xMax = (FTKB.KBClass.FTParameterReal)comp._f34d1_._f1641_("xMax");
				comp.AssembleCylinder(circ_comps, true, xStart.GetMoUnitValue(), xMax.GetMoUnitValue(), single_acting_es, single_acting_se, double_acting, spring_L, spring_R, damping_L, damping_auto_adjust, piston_with_indent_ring, cylinderTemplate, psTemplate, prsTemplate);
				comp.DKI.sym_name = "CONFCYL";
				if (comp._f3a3c_ == null)
				{
					comp._f3a3c_ = new FTComponent.SymbolData();
				}
				comp._f3a3c_._f52a_ = "cylinder";
				// Moves the origin by the vector from the new gate connector to the remembered
				// centre. A saved centre at (100,40) and a new connector at (90,40) shift the
				// origin by +10 in X.
				if (gate_map != null)
				{
					FTConnector gateConnector = comp.FindConnectorByIdent(gate_map);
					if (gateConnector != null)
					{
						comp.GraphProps.origin.Offset(new_pos.X - gateConnector.Center.X, new_pos.Y - gateConnector.Center.Y);
						comp.GraphProps.SaveStateBeforeMove();
					}
				}
				// For each connected connector, the route of the line held by that connector, or
				// else by its partner, is normalised. Connectors whose pair has no line are
				// skipped.
				foreach (FTConnector connector in comp.GetAllConnectors())
				{
					if (connector.connection == null)
					{
						continue;
					}
					FTConnector lineConnector = connector;
					if (connector.line == null)
					{
						lineConnector = connector.connection;
					}
					if (lineConnector.line != null)
					{
						lineConnector.line.NormaliseRoute();
					}
				}
				if (comp.GroupParent != null)
				{
					comp._f399d_().RefreshLayerList();
				}
				// Hydraulic cylinders and loading units get force heuristics computed from the
				// piston diameter. Only a hydraulic cylinder also gets a recalculated mass.
				if (comp.is_hydraulic_cylinder_or_loading_unit)
				{
					comp._f34d1_._f395e_("d_piston", out var dPiston);
					if (comp.is_hydraulic_cylinder)
					{
						comp._f34d1_._f395e_("d_rod", out var dRod);
						comp._f34d1_.TryGetIntParameter("cylNumber", out var cylCount);
						comp._f34d1_._f395e_("xMax", out var stroke);
						double mass = FTConvert.mass_cyl_hyd_d(dPiston, dRod, cylCount, rod_L, rod_R, stroke);
						comp._f34d1_.SetParameterValue("m_cyl", mass);
					}
					comp._f34d1_.SetParameterValue("F_B", FTConvert.F_B_heur_d(dPiston));
					comp._f34d1_.SetParameterValue("F_M", FTConvert.F_M_heur_d(dPiston));
					comp._f34d1_.SetParameterValue("F_V", FTConvert.F_V_heur_d(dPiston));
				}
				if (comp.is_pneumatic_cylinder)
				{
					comp._f34d1_._f395e_("d_piston", out var dPiston2);
					comp._f34d1_._f395e_("d_rod", out var dRod2);
					comp._f34d1_.TryGetIntParameter("cylNumber", out var cylCount2);
					comp._f34d1_._f395e_("xMax", out var stroke2);
					double mass2 = FTConvert.mass_cyl_pneu_d(dPiston2, dRod2, cylCount2, rod_L, rod_R, stroke2);
					comp._f34d1_.SetParameterValue("m_cyl", mass2);
					comp._f34d1_.SetParameterValue("dp_ref", FTConvert.F_Friction_pneu_dp_ref_d(dPiston2));
					comp._f34d1_.SetParameterValue("F_stat", FTConvert.F_Friction_pneu_F_stat_d(dPiston2));
					comp._f34d1_.SetParameterValue("v_ref", FTConvert.F_Friction_pneu_v_ref_d(dPiston2));
					comp._f34d1_.SetParameterValue("F_ref", FTConvert.F_Friction_pneu_F_ref_d(dPiston2));
				}
				// Components that are neither hydraulic nor pneumatic cylinders, such as loading
				// units, stop here without areas.
				if (!comp.is_hydraulic_cylinder && !comp.is_pneumatic_cylinder)
				{
					return;
				}
				try
				{
					// Area is d²/4·π and the ring area is the piston area minus the rod area. For
					// d_piston 0.05 and d_rod 0.02, A_piston is 0.0019635 and A_ring is 0.0016493.
					// A failure here is caught separately from the outer catch.
					if (comp._f34d1_._f395e_("d_piston", out var pistonDiameter) && comp._f34d1_._f395e_("d_rod", out var rodDiameter))
					{
						double pistonArea = pistonDiameter * pistonDiameter / 4.0 * Math.PI;
						double rodArea = rodDiameter * rodDiameter / 4.0 * Math.PI;
						comp._f34d1_.SetParameterValue("A_piston", pistonArea);
						comp._f34d1_.SetParameterValue("A_ring", pistonArea - rodArea);
					}
				}
				catch
				{
				}
			}
			catch
			{
			}
		}
	}
}
