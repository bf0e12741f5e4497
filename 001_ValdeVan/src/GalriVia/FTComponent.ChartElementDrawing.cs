/*
 * Draws the text labels and frames of sequence-chart elements, finds the combined extent of
 * related components, and loads a component's symbol picture from a knowledge base.
 * DrawChartElement scales GraphProps origin and extent into a screen rectangle with zoom and
 * offset. It sends every label, with a local position and alignment, to _f381d_, and draws frames
 * through renderer when one is given, otherwise through g. ApplySymbolPicture picks a picture
 * name, clones the matching symbol from kb._f22ea_, aligns its first layer and copies its shapes
 * into this component's first layer, then sets _f3621_ to Normal or _e171_. The unsafe helpers
 * scan NUL-terminated char buffers for identifier characters, sub/superscript markers and the
 * RE/FE keywords.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using static GalriVia.FTCircuit;

namespace GalriVia
{
	public partial class FTComponent : FTObject, System.Collections.IEnumerable
	{
		/// <summary>
		/// Draws the text and frames of a sequence-chart element: an action, a step, a transition
		/// or a partial chart, chosen by the is_grafcet_action, _f35d0_, _f35d2_ and _f35d4_ flags. It only
		/// runs when the Grafcet feature is enabled and _f35c4_ is set. Any exception is swallowed,
		/// so a bad attribute leaves the element partly drawn and never stops the rest of the
		/// diagram from painting.
		/// </summary>
		public void DrawChartElement(System.Drawing.Graphics g, FTKB.KBClass picMap, DrawingCache renderer, double zoom, double scale, Point offset, bool is_screen, _f2dcb_ mode, _f2dbb_ gfc_display, FTCircuit circ, bool simulating)
		{
			try
			{
				if (SharedResources._f3369_(SharedResources._f3363_.Grafcet) && _f35c4_)
				{
					// Screen rectangle of the element, for example origin (10,20), extent 40x30,
					// zoom 2 and offset (5,5) give x 25, y 45, width 80, height 60; its centre
					// anchors the frames below.
					RectangleD bounds = new RectangleD((double)GraphProps.origin.X * zoom + (double)offset.X, (double)GraphProps.origin.Y * zoom + (double)offset.Y, (double)GraphProps.extent.Width * zoom, (double)GraphProps.extent.Height * zoom);
					if (is_grafcet_action)
					{
						// actionType is tested by separate ifs, not else-if. Values 1, 2, 3, 5 and
						// 6 add graphics; any other value only gets the label text.
						int actionType = 0;
						_f34d1_.TryGetIntParameter("actionType", out actionType);
						int active = 0;
						_f34d1_.TryGetIntParameter("active", out active);
						// The pen colour follows the active parameter and its width grows with
						// zoom.
						Pen pen = SharedResources.GetPen(GetStateColor(active, Color.Black), SharedResources.default_line_width * zoom);
						double rotation = GraphProps.rotation;
						double scaleX = GraphProps._f247_;
						double scaleY = GraphProps._f248_;
						// Only a rotated element has its frame drawn as a rotated polyline;
						// otherwise an axis-aligned rectangle is enough.
						bool isRotated = !FTCompare._f4083_(rotation);
						double x = bounds.Center.X;
						double y = bounds.Center.Y;
						if (actionType == 6)
						{
							// The outer frame is 4 units wider and taller, divided by the absolute
							// scale, so the result is multiplied back by the signed scale on the
							// next line. With width 80, scaleX 1 and zoom 1 the frame runs from
							// x-41 to x+41.
							double width = bounds.Width + 4.0 / Math.Abs(scaleX) * zoom;
							double height = bounds.Height + 4.0 / Math.Abs(scaleY) * zoom;
							RectangleD frame = new RectangleD(x - width / 2.0 * scaleX, y - height / 2.0 * scaleY, width * scaleX, height * scaleY);
							if (isRotated)
							{
								// Four rotated corners plus the first one again close the outline,
								// hence five points.
								PointD[] corners = FTObject._f3599_(frame, rotation);
								System.Drawing.PointF[] points = new System.Drawing.PointF[5]
								{
									corners[0]._f332a_(),
									corners[1]._f332a_(),
									corners[2]._f332a_(),
									corners[3]._f332a_(),
									corners[0]._f332a_()
								};
								// A non-null renderer takes priority over g here and in every
								// later draw call.
								if (renderer != null)
								{
									renderer.DrawLines(pen, points);
								}
								else
								{
									g.DrawLines(pen, points);
								}
							}
							else if (renderer != null)
							{
								renderer._f36e0_(pen, frame.ToRectangle());
							}
							else
							{
								g.DrawRectangle(pen, frame.ToRectangle());
							}
						}
						if (actionType == 2)
						{
							// Types 2 and 3 pass mirrored arguments: the vertical factor -0.5
							// versus 0.5 and the three points with opposite y signs. Types 5 and 1
							// share a horizontal 8.0, and type 1 passes three zero points.
							_f3821_(g, renderer, bounds, 0.0, -0.5, new PointD(-5.0, -7.0), new PointD(0.0, -14.0), new PointD(5.0, -7.0), zoom, offset, is_screen, simulating);
						}
						if (actionType == 3)
						{
							_f3821_(g, renderer, bounds, 0.0, 0.5, new PointD(-5.0, 7.0), new PointD(0.0, 14.0), new PointD(5.0, 7.0), zoom, offset, is_screen, simulating);
						}
						if (actionType == 5)
						{
							_f3821_(g, renderer, bounds, 8.0, -0.5, new PointD(0.0, -7.0), new PointD(-8.0, -11.0), new PointD(0.0, -14.0), zoom, offset, is_screen, simulating);
						}
						if (actionType == 1)
						{
							_f3821_(g, renderer, bounds, 8.0, -0.5, new PointD(0.0, 0.0), new PointD(0.0, 0.0), new PointD(0.0, 0.0), zoom, offset, is_screen, simulating);
						}
						if (actionType == 5 || actionType == 1)
						{
							string condition = _f34d1_.GetStringParameter("condition");
							// The description replaces the condition when the display mode is
							// Description and cond-descr is not empty. The show-cond-descr flag
							// forces it in any mode but _e9e_, even when empty, and then the check
							// below draws nothing.
							if (gfc_display == FTCircuit._f2dbb_.Description && !string.IsNullOrEmpty(_f34d1_.GetStringParameter("cond-descr")))
							{
								condition = _f34d1_.GetStringParameter("cond-descr");
							}
							if (gfc_display != FTCircuit._f2dbb_._e9e_ && _f34d1_._f395d_("show-cond-descr"))
							{
								condition = _f34d1_.GetStringParameter("cond-descr");
							}
							if (!string.IsNullOrEmpty(condition))
							{
								// Positions are in unzoomed element units: 10 units in from the
								// left edge and 4 units beyond the top, both divided by the
								// absolute scale.
								_f381d_(g, renderer, zoom, scale, offset, condition, new PointD((0.0 - GraphProps.extent.Width) / 2.0 + 10.0 / Math.Abs(scaleX), (0.0 - GraphProps.extent.Height) / 2.0 - 4.0 / Math.Abs(scaleY)), ComponentGraphics.TextAlignHor.Left, ComponentGraphics.TextAlignVer.Bottom, Color.Transparent, false, true);
							}
						}
						// Label precedence is the allocation description first. Type 6 shows e.g.
						// sub-grafcet "3" and steps "1,2" as "G3 { 1,2 }". Otherwise VAR is shown,
						// and for types 2 to 5 as e.g. "x := 5" with the allocation after it.
						string label = _f34d1_.GetStringParameter("allocation");
						bool useAllocDescription = gfc_display == FTCircuit._f2dbb_.Description && !string.IsNullOrEmpty(_f34d1_.GetStringParameter("alloc-descr"));
						if (gfc_display != FTCircuit._f2dbb_._e9e_ && _f34d1_._f395d_("show-alloc-descr"))
						{
							useAllocDescription = true;
						}
						if (useAllocDescription)
						{
							label = _f34d1_.GetStringParameter("alloc-descr");
						}
						else if (actionType == 6)
						{
							label = "G" + _f34d1_.GetStringParameter("sub-grafcet") + " { " + _f34d1_.GetStringParameter("steps") + " }";
						}
						else
						{
							string variable = _f34d1_.GetStringParameter("VAR");
							if (actionType == 2 || actionType == 3 || actionType == 4 || actionType == 5)
							{
								variable = variable + " := " + label;
							}
							label = variable;
						}
						double value;
						// While simulating, the value is appended in G3 format: 0 gives " (0 /
						// FALSE)", 1 gives " (1 / TRUE)" and 0.37 gives " (0.37)".
						if (simulating && _f34d1_._f395e_("value", out value))
						{
							string stateText = "";
							if (FTCompare._f4083_(value))
							{
								stateText = " / FALSE";
							}
							if (FTCompare._f3bf1_(value, 1.0))
							{
								stateText = " / TRUE";
							}
							label += string.Format(SharedResources._f138_, " ({0:G3}" + stateText + ")", new object[1] { value });
						}
						if (!string.IsNullOrEmpty(label))
						{
							_f381d_(g, renderer, zoom, scale, offset, label, new PointD((double)(0 - GraphProps.extent.Width) / 2.0 + 4.0 / Math.Abs(scaleX), 0.0), ComponentGraphics.TextAlignHor.Left, ComponentGraphics.TextAlignVer.Center, Color.Transparent, false, true);
						}
					}
					if (_f35d0_)
					{
						int stepActive = 0;
						_f34d1_.TryGetIntParameter("active", out stepActive);
						Pen stepPen = SharedResources.GetPen(GetStateColor(stepActive, Color.Black), SharedResources.default_line_width * zoom);
						double stepRotation = GraphProps.rotation;
						double stepScaleX = GraphProps._f247_;
						double stepScaleY = GraphProps._f248_;
						bool stepRotated = !FTCompare._f4083_(stepRotation);
						double stepX = bounds.Center.X;
						double stepY = bounds.Center.Y;
						string stepName = _f34d1_.GetStringParameter("name");
						if (stepName == null)
						{
							stepName = "";
						}
						// Null name and flags become empty strings so the Contains checks below
						// cannot throw.
						string flags = _f34d1_.GetStringParameter("flags");
						if (flags == null)
						{
							flags = "";
						}
						// Only one prefix is applied, first match wins in this order, so name "4"
						// with flags "macro" becomes "M4".
						if (flags.Contains("mentry"))
						{
							stepName = "E" + stepName;
						}
						else if (flags.Contains("mexit"))
						{
							stepName = "S" + stepName;
						}
						else if (flags.Contains("macro"))
						{
							stepName = "M" + stepName;
						}
						if (!string.IsNullOrEmpty(stepName))
						{
							_f381d_(g, renderer, zoom, scale, offset, stepName, new PointD(0.0, 0.0), ComponentGraphics.TextAlignHor.Center, ComponentGraphics.TextAlignVer.Bottom, Color.Transparent);
						}
						// The alink marker is a star 15 units left of the left edge, drawn with
						// the extra 14*zoom argument.
						if (flags.Contains("alink"))
						{
							_f381d_(g, renderer, zoom, scale, 14.0 * zoom, offset, "*", new PointD(0f - GraphProps.extent.Width / 2 - 15, 0.0), ComponentGraphics.TextAlignHor.Center, ComponentGraphics.TextAlignVer.Center, Color.Transparent, Color.Black, false, false, false);
						}
						// Only the exact active value 1 draws the dot.
						if (stepActive == 1)
						{
							DrawDot(g, renderer, bounds, 0.0, 0.25, 4.0, zoom, offset, is_screen, simulating);
						}
						// An initial step gets the same enlarged outer frame as action type 6.
						if (flags.Contains("initial"))
						{
							double initialWidth = bounds.Width + 4.0 / Math.Abs(stepScaleX) * zoom;
							double initialHeight = bounds.Height + 4.0 / Math.Abs(stepScaleY) * zoom;
							RectangleD initialFrame = new RectangleD(stepX - initialWidth / 2.0 * stepScaleX, stepY - initialHeight / 2.0 * stepScaleY, initialWidth * stepScaleX, initialHeight * stepScaleY);
							if (stepRotated)
							{
								PointD[] stepCorners = FTObject._f3599_(initialFrame, stepRotation);
								System.Drawing.PointF[] stepPoints = new System.Drawing.PointF[5]
								{
									stepCorners[0]._f332a_(),
									stepCorners[1]._f332a_(),
									stepCorners[2]._f332a_(),
									stepCorners[3]._f332a_(),
									stepCorners[0]._f332a_()
								};
								if (renderer != null)
								{
									renderer.DrawLines(stepPen, stepPoints);
								}
								else
								{
									g.DrawLines(stepPen, stepPoints);
								}
							}
							else if (renderer != null)
							{
								renderer._f36e0_(stepPen, initialFrame.ToRectangle());
							}
							else
							{
								g.DrawRectangle(stepPen, initialFrame.ToRectangle());
							}
						}
					}
					if (_f35d2_)
					{
						string name = _f34d1_.GetStringParameter("name");
						if (!string.IsNullOrEmpty(name))
						{
							// Trim strips every leading and trailing parenthesis before
							// rewrapping, so "T1", "(T1)" and "((T1))" all show as "(T1)".
							name = name.Trim("()".ToCharArray());
							_f381d_(g, renderer, zoom, scale, offset, "(" + name + ")", new PointD(0f - GraphProps.extent.Width / 2 - 4, 0.0), ComponentGraphics.TextAlignHor.Right, ComponentGraphics.TextAlignVer.Center, Color.Transparent, true, false);
						}
						string transitionCondition = _f34d1_.GetStringParameter("condition");
						// The same description rule as the action condition applies: Description
						// mode with a non-empty cond-descr, or the show-cond-descr flag in any
						// mode but _e9e_.
						bool useDescription = gfc_display == FTCircuit._f2dbb_.Description && !string.IsNullOrEmpty(_f34d1_.GetStringParameter("cond-descr"));
						if (gfc_display != FTCircuit._f2dbb_._e9e_ && _f34d1_._f395d_("show-cond-descr"))
						{
							useDescription = true;
						}
						if (useDescription)
						{
							transitionCondition = _f34d1_.GetStringParameter("cond-descr");
						}
						if (!string.IsNullOrEmpty(transitionCondition))
						{
							_f381d_(g, renderer, zoom, scale, offset, transitionCondition, new PointD(GraphProps.extent.Width / 2 + 4, 0.0), ComponentGraphics.TextAlignHor.Left, ComponentGraphics.TextAlignVer.Center, Color.Transparent, true, true);
						}
						// target-info is centred 8 units beyond the bottom edge.
						string targetInfo = _f34d1_.GetStringParameter("target-info");
						if (!string.IsNullOrEmpty(targetInfo))
						{
							_f381d_(g, renderer, zoom, scale, offset, targetInfo, new PointD(0.0, GraphProps.extent.Height / 2 + 8), ComponentGraphics.TextAlignHor.Center, ComponentGraphics.TextAlignVer.Top, Color.Transparent);
						}
					}
					_ = _f35d3_;
					if (_f35d4_)
					{
						// The partial chart's " G"+name and its activating step are drawn 10 units
						// in from the left on opposite horizontal edges, on a white background.
						string graphName = _f34d1_.GetStringParameter("name");
						if (!string.IsNullOrEmpty(graphName))
						{
							_f381d_(g, renderer, zoom, scale, offset, " G" + graphName + " ", new PointD(-GraphProps.extent.Width / 2.0 + 10.0, GraphProps.extent.Height / 2.0), ComponentGraphics.TextAlignHor.Left, ComponentGraphics.TextAlignVer.Center, Color.White);
						}
						string activatedBy = GetSlot("ActivatedByStep");
						if (!string.IsNullOrEmpty(activatedBy))
						{
							_f381d_(g, renderer, zoom, scale, offset, activatedBy + " ", new PointD(-GraphProps.extent.Width / 2.0 + 10.0, -GraphProps.extent.Height / 2.0), ComponentGraphics.TextAlignHor.Left, ComponentGraphics.TextAlignVer.Center, Color.White);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Counts chars up to the first NUL, like strlen, so p must point into a NUL-terminated
		/// buffer. For example "RE" followed by NUL gives 2.
		/// </summary>
		private unsafe static int CountChars(char* p)
		{
			int length = 0;
			while (*(p++) != 0)
			{
				length++;
			}
			return length;
		}

		/// <summary>
		/// Accepts only ASCII letters and digits, '@', '$', '_' and '.', so a dotted name such as
		/// a.b scans as one token and non-ASCII letters end it.
		/// </summary>
		private unsafe static bool IsIdentifierChar(char c)
		{
			if (c >= 'a' && c <= 'z')
			{
				return true;
			}
			if (c >= 'A' && c <= 'Z')
			{
				return true;
			}
			if (c >= '0' && c <= '9')
			{
				return true;
			}
			if (c == '@' || c == '$' || c == '_')
			{
				return true;
			}
			if (c == '.')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// "_{" or "^{" sets *isSubSuper and returns true. Otherwise the flag is left untouched, so
		/// the caller must initialise it. The p[1] read is reached only when *p is '_' or '^', so a
		/// terminator still lies at or after it.
		/// </summary>
		private unsafe static bool is_token_or_sub_super(char* p, bool* isSubSuper)
		{
			if ((*p == '_' && p[1] == '{') || (*p == '^' && p[1] == '{'))
			{
				*isSubSuper = true;
				return true;
			}
			return IsIdentifierChar(*p);
		}

		/// <summary>
		/// Matches RE or FE only as a whole word: "RE x" and "RE" at the end are true, "REF" is
		/// false. The length check above 1 guarantees p[2] is readable.
		/// </summary>
		private unsafe static bool is_key_word(char* p)
		{
			if (CountChars(p) > 1 && *p == 'R' && p[1] == 'E' && !IsIdentifierChar(p[2]))
			{
				return true;
			}
			if (CountChars(p) > 1 && *p == 'F' && p[1] == 'E' && !IsIdentifierChar(p[2]))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Converts the byte distance between two char pointers into a char count (2 bytes per
		/// char), e.g. 10 bytes gives 5. q must not lie before new_start or the unsigned
		/// subtraction wraps.
		/// </summary>
		private unsafe static int char_diff(char* q, char* new_start)
		{
			return (int)(((ulong)q - (ulong)new_start) >> 1);
		}

		/// <summary>
		/// Starts from the real extent of _f399d_() and grows it by the real extent of every
		/// related component of each entry in its _f39a1_. An empty list returns that first extent
		/// unchanged.
		/// </summary>
		public RectangleD _f38ca_()
		{
			RectangleD bb = _f399d_().GraphProps.GetRealExtent();
			foreach (FTComponent item in _f399d_()._f39a1_)
			{
				foreach (FTComponent item2 in item.GetAllRelatedComponents())
				{
					RectangleD realExtent = item2.GraphProps.GetRealExtent();
					bb.Combine(realExtent);
				}
			}
			return bb;
		}

		public void ApplySymbolPicture(FTKB kb, double scale, bool simulating)
		{
			try
			{
				// Layers[0] is used unconditionally further down, so a default layer is created
				// first.
				if (GraphProps.Layers.Length < 1)
				{
					GraphProps._f3646_("default");
				}
				string picture = _f34d1_.GetStringParameter("picture");
				// While simulating, an unchanged picture returns at once. The prev_picture
				// attribute caches the last one even if the knowledge-base lookup later fails, and
				// a null picture is never cached.
				if (simulating && picture != null)
				{
					if (GetAttributeValue("prev_picture") == picture)
					{
						return;
					}
					SetAttribute("prev_picture", picture, "");
				}
				if (kb != null)
				{
					FTKB.KBClass picMap = kb.GetClassByAlias(_f358e_);
					if (picMap != null)
					{
						// An empty picture parameter falls back to the class's default picture.
						if (string.IsNullOrEmpty(picture))
						{
							picture = picMap.Picture;
						}
						// These model-specific overrides apply only outside simulation and replace
						// any picture chosen above.
						if (!simulating)
						{
							if (_f34d1_.MoName != null && _f34d1_.MoName == "Pneu.ValveGroup.TAA_FS4")
							{
								if (_f34d1_.TryGetIntParameter("initialPosNo", out var posNo) && posNo == 1)
								{
									picture = "pg1b.pic";
								}
								else
								{
									picture = "pg1.pic";
								}
							}
							else if (_f34d1_.MoName != null && _f34d1_.MoName == "Pneu.ValveGroup.TAB_FS4")
							{
								if (_f34d1_.TryGetIntParameter("initialPosNo", out var posNo2) && posNo2 == 2)
								{
									picture = "pg2b.pic";
								}
								else
								{
									picture = "pg2.pic";
								}
							}
							else if (_f34d1_.MoName != null && _f34d1_.MoName == "Pneu.Actuator.SemiRotaryMotor2")
							{
								double startIn;
								double maxIn;
								if (_f34d1_._f395e_("motor.xStartIn", out startIn) && _f34d1_._f395e_("motor.xMaxIn", out maxIn))
								{
									// For example xStartIn 10 and xMaxIn 90 give 10 < 45, so
									// par1o. If either value is missing the picture stays as
									// chosen.
									if (startIn < maxIn / 2.0)
									{
										picture = "par1o.pic";
									}
									else
									{
										picture = "par1u.pic";
									}
								}
								ComponentGraphics.LayerInfo triangle = GraphProps._f3646_("TRI");
								FTComponent sample = SharedResources._f33aa_;
								if (sample != null)
								{
									ComponentGraphics.LayerInfo sampleTriangle = sample.GraphProps.GetLayer("TRI");
									if (sampleTriangle != null)
									{
										// The TRI shapes are copied from a clone of the shared
										// sample component's layer, so this component never holds
										// the sample's own layer. The layer stays hidden.
										triangle._f37e4_(sampleTriangle.Clone(true, true)._f37e1_);
									}
								}
								triangle.reference_x = -4.0;
								triangle.visible = false;
							}
							else if (_f34d1_.MoName != null && _f34d1_.MoName == "Pneu.Sensor.Flowmeter")
							{
								ComponentGraphics.LayerInfo volumeBar = GraphProps._f3646_("VOLM");
								FTComponent flowSample = SharedResources._f33aa_;
								if (flowSample != null)
								{
									ComponentGraphics.LayerInfo sampleBar = flowSample.GraphProps.GetLayer("VOLM");
									if (sampleBar != null)
									{
										volumeBar._f37e4_(sampleBar.Clone(true, true)._f37e1_);
									}
								}
								string measureVol = GetSlot("MEASURE_VOL");
								// The volume bar is visible only when MEASURE_VOL starts with T in
								// any case, e.g. "true" or "T".
								bool visible = !string.IsNullOrEmpty(measureVol) && measureVol.ToUpper().StartsWith("T");
								volumeBar.visible = visible;
							}
						}
						if (_f34d1_.MoName != null && _f34d1_.MoName == "Mech.FS3.DistanceRule")
						{
							// This model never gets a picture and takes the else branch that sets
							// _e171_.
							picture = null;
						}
						if (picture != null)
						{
							if (picture.Contains(","))
							{
								// Only the first comma-separated entry is used, so "a.pic, b.pic"
								// becomes "a.pic". The dictionary key is upper-cased. An unknown
								// name leaves _f3621_ as it was.
								picture = picture.Split(',')[0].Trim();
							}
							if (kb._f22ea_.ContainsKey(picture.ToUpper()))
							{
								FTComponent symbol = kb._f22ea_[picture.ToUpper()].Clone(true, true, false);
								if (!FTCompare._f3bf1_(scale, 1.0))
								{
									symbol.GraphProps.Rescale(scale, true, false);
								}
								// By default the symbol is centred on the component through half
								// the extent difference. When the first layer has connectors, the
								// symbol is instead aligned to the first connector's _f3a8a_
								// point.
								double offsetX = (symbol.GraphProps.extent.Width - GraphProps.extent.Width) / 2.0;
								double offsetY = (symbol.GraphProps.extent.Height - GraphProps.extent.Height) / 2.0;
								if (GraphProps.Layers[0].ConnectorCount > 0)
								{
									FTConnector connector = GraphProps.Layers[0].LayerConnectors[0];
									offsetX = symbol.GraphProps.origin.X - symbol.GraphProps.extent.Width / 2.0 - connector.GraphProps._f3a8a_.X;
									offsetY = symbol.GraphProps.origin.Y - symbol.GraphProps.extent.Height / 2.0 - connector.GraphProps._f3a8a_.Y;
								}
								ComponentGraphics.LayerInfo layer = symbol.GraphProps.Layers[0];
								layer.OffsetShape(0.0 - offsetX, 0.0 - offsetY);
								GraphProps.Layers[0]._f37e4_(layer._f37e1_);
								GraphProps._f3621_ = ComponentGraphics._f361f_.Normal;
							}
						}
						else
						{
							GraphProps._f3621_ = ComponentGraphics._f361f_._e171_;
						}
						// The extra arrow layer is added only once, because an existing CAM layer
						// skips this block.
						if (GraphProps.Layers != null && GraphProps.Layers.Length != 0 && _f34d1_._f1641_("actuated") != null && GraphProps.GetLayer("CAM") == null)
						{
							double arrowX = (0f - GraphProps.extent.Width) / 2;
							double factor = -0.5;
							string elementName = "ARROW";
							if (_f358e_ != null && _f358e_ == "hupe")
							{
								elementName = "SND";
								arrowX = GraphProps.extent.Width / 2.0;
								factor = -0.5;
							}
							ComponentGraphics.LayerInfo camera = GraphProps._f3646_("CAM");
							FTComponent camSample = SharedResources._f33aa_;
							if (camSample != null)
							{
								ComponentGraphics.LayerInfo sampleLayer = camSample.GraphProps.GetLayer(elementName);
								if (sampleLayer != null)
								{
									camera._f37e4_(sampleLayer.Clone(true, true)._f37e1_);
								}
							}
							// The layer's left side goes half its width before the anchor; e.g.
							// width 40 and layer width 10 give -20 - 5 = -25. The "hupe" alias
							// anchors at the right edge and uses the SND sample instead of ARROW.
							camera.reference_x = arrowX + factor * camera.GetRealExtent().Width;
							camera.visible = false;
						}
					}
				}
				else
				{
					// Without a knowledge base, and on any exception below, _f3621_ is set to
					// _e171_.
					GraphProps._f3621_ = ComponentGraphics._f361f_._e171_;
				}
			}
			catch
			{
				GraphProps._f3621_ = ComponentGraphics._f361f_._e171_;
			}
		}
	}
}
