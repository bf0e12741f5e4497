/*
 * Maintains a page-division ruler for a circuit drawing. UpdatePageBorder finds the outer and
 * inner drawing frame, decides which sides have a narrow margin strip, clears old marks inside
 * those strips, and draws row and column marks on a "$DIV_RULER_COMP" component. The frame comes
 * from tagged border components, from extents stored on an existing ruler, or from detecting long
 * components and lines. Marks are built either by rewriting the drawing frame's source XML and
 * reading it back through XMLInOut, or directly by AddRowMarks and AddColumnMarks. The ruler
 * stores the division data's text as its description and its strip extents as "pd-*" attributes,
 * which the next call reads back. The remaining methods place connection points from component
 * geometry and track the smallest per-axis distance to a grid or point in units of 1/10000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Xml;
using System.Linq;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// page border and folding mark support. If set to true, add or update border and folding marks.
        /// </summary>
        public static List<FTComponent> UpdatePageBorder(List<FTComponent> comps, FTCircuit ref_circ)
        {
            // Two nested try blocks swallow every exception, so any failure falls through to the
            // final return. The caller gets comps back, possibly with part of the work already
            // applied, and receives no error signal.
            try
            {
                // Returns the list untouched only when _f3369_ yields false for
                // _f3363_.AutoDrawingFrameBorders and the drawing frame has no source XML. Either
                // condition alone lets the update go on.
                if (!SharedResources._f3369_(SharedResources._f3363_.AutoDrawingFrameBorders) && string.IsNullOrEmpty(ref_circ.drawing_frame._sourceXml))
                {
                    return comps;
                }

                // Nothing more is done unless a circuit is given and its _f2ee1_ flag is set.
                if (ref_circ == null || !ref_circ._f2ee1_)
                {
                    return comps;
                }
                try
                {
                    PageDivisionData curDPD = ref_circ._f2edb_.Clone();
                    // These seeds drive the min/max searches below. Top and left start at 500 so
                    // any smaller edge replaces them; bottom and right start at 0 so any larger
                    // edge does. A side whose inner value never moves off its seed fails the strip
                    // tests further down.
                    double frame_top = 500, inner_frame_top = 500, frame_left = 500;
                    double inner_frame_left = 500, frame_bottom = 0, inner_frame_bottom = 0.0;
                    double frame_right = 0.0, inner_frame_right = 0.0;
                    bool skip_pd_top = false, skip_pd_left = false, skip_pd_bottom = false, skip_pd_right = false;
                    // The text form of the division data acts as a signature. It is stored as the
                    // ruler's description at the end, and finding the same description on the next
                    // call means nothing needs rebuilding.
                    string desc = curDPD.ToString();
                    FTComponent pd_comp = null;
                    // Retrieve pd info
                    foreach (FTComponent c in comps)
                    {
                        // Only a layer-0 component designated "$DIV_RULER_COMP" counts as a ruler
                        // from an earlier call, and the first one found is used.
                        if ((c.GraphProps.layer == 0) && (c.designation == "$DIV_RULER_COMP"))
                        {
                            // The signature matches, so the existing marks still fit and the list
                            // is returned as is.
                            if (c.DKI.description == desc)
                            {
                                return comps;
                            }
                            pd_comp = c;
                            // Each side's stored "outer:inner" pair is read back. A side flag is
                            // true only when its attribute exists and both numbers parse; that
                            // side's frame values then come from the attribute instead of the
                            // seeds.
                            skip_pd_top = ReadBorderExtents(c, "pd-top", ref frame_top, ref inner_frame_top);
                            skip_pd_left = ReadBorderExtents(c, "pd-left", ref frame_left, ref inner_frame_left);
                            skip_pd_bottom = ReadBorderExtents(c, "pd-bottom", ref frame_bottom, ref inner_frame_bottom);
                            skip_pd_right = ReadBorderExtents(c, "pd-right", ref frame_right, ref inner_frame_right);
                            break;
                        }
                    }

                    bool got_outer_border = false;
                    bool got_inner_border = false;

                    // Layer-0 components of type _e167_ tagged with $DRAWINGFRAME_BORDER give the
                    // frame rectangles directly. "OUTER" and "INNER" are matched
                    // case-insensitively, and any other value is ignored.
                    foreach (FTComponent c in comps)
                    {
                        if ((c.GraphProps.layer == 0) && (c.ClassType == FTObject.ObjectType._e167_))
                        {
                            string outer_inner_border = c.GetAttributeValue("$DRAWINGFRAME_BORDER");
                            if (!string.IsNullOrEmpty(outer_inner_border))
                            {
                                RectangleD rect = c.GraphProps.GetRealExtent();
                                if (outer_inner_border.ToUpper() == "OUTER")
                                {
                                    frame_top = rect.Top;
                                    frame_left = rect.Left;
                                    frame_bottom = rect.Bottom;
                                    frame_right = rect.Right;
                                    got_outer_border = true;
                                }
                                else if (outer_inner_border.ToUpper() == "INNER")
                                {
                                    inner_frame_top = rect.Top;
                                    inner_frame_left = rect.Left;
                                    inner_frame_bottom = rect.Bottom;
                                    inner_frame_right = rect.Right;
                                    got_inner_border = true;
                                }
                                // Once both rectangles are known, every side gets a margin strip
                                // and the scan stops. With only one of them found, the flags stay
                                // as they were, and the detection below may still run.
                                if (got_outer_border && got_inner_border)
                                {
                                    skip_pd_top = true;
                                    skip_pd_left = true;
                                    skip_pd_bottom = true;
                                    skip_pd_right = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Components to drop are only collected here and are removed later, so comps
                    // is not changed while it is being enumerated.
                    List<FTComponent> remove_list = new List<FTComponent>();
                    // Geometric detection runs only when no ruler component exists yet. An
                    // existing ruler keeps the extents read from its attributes.
                    if (pd_comp == null)
                    {
                        bool dis_bottom_ruler = false;
                        // Without both tagged borders, the frame is guessed from the drawing's own
                        // graphics.
                        if (!got_outer_border || !got_inner_border)
                        {
                            List<FTComponent> xAxis_comps = new List<FTComponent>();
                            List<FTComponent> yAxis_comps = new List<FTComponent>();
                            foreach (FTComponent c in comps)
                            {
                                // Candidates are layer-0 components that are not named root
                                // objects and have at least one graphics layer.
                                if (c.GraphProps.layer == 0 && !c.is_named_root_obj && c.GraphProps.Layers != null && c.GraphProps.Layers.Length > 0)
                                {
                                    RectangleD rect = c.GraphProps.GetRealRect();
                                    // A component wider than 500 counts as a horizontal frame
                                    // piece, and its top and bottom widen the outer frame
                                    // vertically. One taller than 500 widens it horizontally, and
                                    // a component can be both. Example: a 1100 by 780 rectangle at
                                    // (20, 20) sets top 20, bottom 800, left 20 and right 1120.
                                    if (rect.Width > 500)
                                    {
                                        if (rect.Top < frame_top)
                                        {
                                            frame_top = rect.Top;
                                        }
                                        if (rect.Bottom > frame_bottom)
                                        {
                                            frame_bottom = rect.Bottom;
                                        }
                                        xAxis_comps.Add(c);
                                    }
                                    if (rect.Height > 500)
                                    {
                                        if (rect.Left < frame_left)
                                        {
                                            frame_left = rect.Left;
                                        }
                                        if (rect.Right > frame_right)
                                        {
                                            frame_right = rect.Right;
                                        }
                                        yAxis_comps.Add(c);
                                    }
                                }
                            }
                            // Inner top becomes the smallest top edge lying more than 5 below the
                            // outer top; inner bottom becomes the largest bottom edge more than 5
                            // above the outer bottom. The tolerance of 5 keeps the outer edge
                            // itself from being taken as the inner one. Example: with outer top
                            // 20, edges at 22 and 34 give an inner top of 34.
                            foreach (FTComponent c in xAxis_comps)
                            {
                                RectangleD rect = c.GraphProps.GetRealRect();
                                if (rect.Top > (frame_top + 5) && rect.Top < inner_frame_top)
                                {
                                    inner_frame_top = rect.Top;
                                }
                                if (rect.Bottom < (frame_bottom - 5) && rect.Bottom > inner_frame_bottom)
                                {
                                    inner_frame_bottom = rect.Bottom;
                                }
                                // When _f4083_ accepts the rotation and _f247_ and _f248_ both
                                // fuzzily equal 1, horizontal line primitives inside the component
                                // are examined as well. This finds an inner edge drawn as a line
                                // within a larger component.
                                if (FTCompare._f4083_(c.GraphProps.rotation) && FTCompare.FuzzyComp(c.GraphProps._f247_, 1) && FTCompare.FuzzyComp(c.GraphProps._f248_, 1))
                                {
                                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
                                    {
                                        foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in layer._f37e1_)
                                        {
                                            if (prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line && FTCompare.FuzzyComp(prim.y1, prim.y2))
                                            {
                                                // Primitive coordinates are relative to the
                                                // component centre plus the layer's reference point,
                                                // so adding origin and half the extent gives the
                                                // absolute y. Example: origin.Y 10, height 800,
                                                // reference 0 and y1 -376 give 10 + 400 - 376 = 34.
                                                double prim_y = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2 + layer.reference_y + prim.y1;
                                                if (prim_y > (frame_top + 5) && prim_y < inner_frame_top)
                                                {
                                                    inner_frame_top = prim_y;
                                                }
                                                if (prim_y < (frame_bottom - 5) && prim_y > inner_frame_bottom)
                                                {
                                                    inner_frame_bottom = prim_y;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The same search runs along x for the tall components. It finds the
                            // nearest left edge or vertical line inside the outer left and the
                            // nearest right one inside the outer right, again with a tolerance of
                            // 5.
                            foreach (FTComponent c in yAxis_comps)
                            {
                                RectangleD rect = c.GraphProps.GetRealRect();
                                if (rect.Left > (frame_left + 5) && rect.Left < inner_frame_left)
                                {
                                    inner_frame_left = rect.Left;
                                }
                                if (rect.Right < (frame_right - 5) && rect.Right > inner_frame_right)
                                {
                                    inner_frame_right = rect.Right;
                                }

                                if (FTCompare._f4083_(c.GraphProps.rotation) && FTCompare.FuzzyComp(c.GraphProps._f247_, 1) && FTCompare.FuzzyComp(c.GraphProps._f248_, 1))
                                {
                                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
                                    {
                                        foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in layer._f37e1_)
                                        {
                                            if (prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line && FTCompare.FuzzyComp(prim.x1, prim.x2))
                                            {
                                                double prim_x = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2 + layer.reference_x + prim.x1;
                                                if (prim_x > (frame_left + 5) && prim_x < inner_frame_left)
                                                {
                                                    inner_frame_left = prim_x;
                                                }
                                                if (prim_x < (frame_right - 5) && prim_x > inner_frame_right)
                                                {
                                                    inner_frame_right = prim_x;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // detect bottom ruler
                            try
                            {
                                // A linked text ending more than 20 below the inner bottom
                                // switches off the bottom strip. For example, a text bottom of 825
                                // against an inner bottom of 800 gives 805 > 800. An exception
                                // here only leaves that flag false.
                                foreach (FTComponent c in comps)
                                {
                                    if ((c.GraphProps.GetRealRect().Bottom - 20) > inner_frame_bottom
                                        && c.ClassType == FTObject.ObjectType.Text
                                        && c.GraphProps.text_box != null
                                        && c.GraphProps.text_box.IsLinkedText)
                                    {
                                        dis_bottom_ruler = true;
                                        break;
                                    }
                                }

                            }
                            catch
                            {

                            }
                            // A side becomes a strip only when an inner edge was found and the
                            // band is narrow. For top and left, the inner edge itself must lie
                            // below 50. For bottom and right, the inner edge must lie beyond 500
                            // and the gap must be under 50. Example: outer bottom 840 and inner
                            // 830 give a bottom strip, while an inner top still at its seed of 500
                            // leaves the top off.
                            skip_pd_top = frame_top < inner_frame_top && (inner_frame_top < 50);
                            skip_pd_left = frame_left < inner_frame_left && (inner_frame_left < 50);
                            skip_pd_bottom = (!dis_bottom_ruler)
                                    && (frame_bottom > inner_frame_bottom && inner_frame_bottom > 500 && (frame_bottom - inner_frame_bottom) < 50);
                            skip_pd_right = (frame_right > inner_frame_right && inner_frame_right > 500 && (frame_right - inner_frame_right) < 50);

                            // With at least one strip, old marks inside the strips are cleared.
                            // Small layer-0 components are dropped whole, and larger ones lose
                            // only their small primitives.
                            if (skip_pd_top | skip_pd_left | skip_pd_bottom | skip_pd_right)
                            {
                                foreach (FTComponent c in comps)
                                {
                                    if (c.GraphProps.layer == 0 && !c.is_named_root_obj)
                                    {
                                        RectangleD rect = c.GraphProps.GetRealRect();
                                        // Components under 50 in both directions are judged by
                                        // their centre. The else-if chain tests left, top, right
                                        // and bottom in that order, so each component is listed at
                                        // most once. Example: a 10 by 10 mark with left edge 5 has
                                        // centre 10 and is dropped when the left strip's inner
                                        // edge is 30.
                                        if (rect.Width < 50 && rect.Height < 50)
                                        {
                                            if (skip_pd_left && (rect.Left + rect.Width / 2) <= inner_frame_left)
                                            {
                                                remove_list.Add(c);
                                            }
                                            else if (skip_pd_top && (rect.Top + rect.Height / 2) <= inner_frame_top)
                                            {
                                                remove_list.Add(c);
                                            }
                                            else if (skip_pd_right && (rect.Left + rect.Width / 2) >= inner_frame_right)
                                            {
                                                remove_list.Add(c);
                                            }
                                            else if (skip_pd_bottom && (rect.Top + rect.Height / 2) >= inner_frame_bottom)
                                            {
                                                remove_list.Add(c);
                                            }
                                        }
                                        else if (FTCompare._f4083_(c.GraphProps.rotation)
                                            && FTCompare.FuzzyComp(c.GraphProps._f247_, 1)
                                            && FTCompare.FuzzyComp(c.GraphProps._f248_, 1))
                                        {
                                            // text info
                                            foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
                                            {
                                                // Only layers that contain primitives are scanned.
                                                // Matching primitives are gathered first and removed
                                                // together after the loop.
                                                if (layer.get_prim_count > 0)
                                                {
                                                    List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> remove_prim_list = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
                                                    foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in layer._f37e1_)
                                                    {
                                                        if (prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line
                                                            || prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text)
                                                        {

                                                            // Both end points are made absolute the same way as
                                                            // in the detection pass, so their midpoint can be
                                                            // compared with the inner frame edges.
                                                            double prim_y1 = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2 + layer.reference_y + prim.y1;
                                                            double prim_y2 = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2 + layer.reference_y + prim.y2;
                                                            double prim_x1 = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2 + layer.reference_x + prim.x1;
                                                            double prim_x2 = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2 + layer.reference_x + prim.x2;
                                                            double prim_w = Math.Abs(prim_x2 - prim_x1);
                                                            double prim_h = Math.Abs(prim_y2 - prim_y1);
                                                            // Only Line and Text primitives under 50 in both
                                                            // directions qualify, with the same side order and
                                                            // midpoint test as for whole components.
                                                            if (prim_w < 50 && prim_h < 50)
                                                            {
                                                                if (skip_pd_left && (prim_x1 + prim_x2) / 2 <= inner_frame_left)
                                                                {
                                                                    remove_prim_list.Add(prim);
                                                                }
                                                                else if (skip_pd_top && (prim_y1 + prim_y2) / 2 <= inner_frame_top)
                                                                {
                                                                    remove_prim_list.Add(prim);
                                                                }
                                                                else if (skip_pd_right && (prim_x1 + prim_x2) / 2 >= inner_frame_right)
                                                                {
                                                                    remove_prim_list.Add(prim);
                                                                }
                                                                else if (skip_pd_bottom && (prim_y1 + prim_y2) / 2 >= inner_frame_bottom)
                                                                {
                                                                    remove_prim_list.Add(prim);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (remove_prim_list.Count > 0)
                                                    {
                                                        // The bounding box is recomputed after removal so
                                                        // the layer's extent matches the primitives that
                                                        // remain.
                                                        layer.Remove(remove_prim_list);
                                                        layer.UpdateBoundingBox();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Component removals are applied only here, and a ruler is created and
                    // appended if none exists. With no strip at all, nothing is removed and an
                    // existing ruler keeps its old marks and description.
                    if (skip_pd_top | skip_pd_left | skip_pd_bottom | skip_pd_right)
                    {
                        foreach (FTComponent c in remove_list)
                        {
                            comps.Remove(c);
                        }
                        if (pd_comp == null)
                        {
                            pd_comp = new FTComponent(FTObject.ObjectType.Component);
                            pd_comp.designation = "$DIV_RULER_COMP";
                            comps.Add(pd_comp);
                        }
                    }

                    // Marks go onto the ruler's "$DIV_RULER" layer, which is created on first use.
                    if (skip_pd_top | skip_pd_left | skip_pd_bottom | skip_pd_right)
                    {
                        FTComponent.ComponentGraphics.LayerInfo folding_mark_layer = pd_comp.GraphProps.GetLayer("$DIV_RULER");
                        if (folding_mark_layer == null)
                        {
                            folding_mark_layer = pd_comp.GraphProps.AddLayer("$DIV_RULER");
                        }

                        // The ruler starts at the page origin and is made at least as large as
                        // both the last division boundary and the outer frame. Example: a vScale
                        // ending at 780 with frame_bottom 800 gives a height of 800. An empty
                        // vScale or hScale makes the index negative, which throws and ends the
                        // update in the outer catch after the removals above.
                        pd_comp.GraphProps.origin = new PointD(0, 0);
                        double h = Math.Max(curDPD.vScale[curDPD.vScale.Length - 1], frame_bottom);
                        double w = Math.Max(curDPD.hScale[curDPD.hScale.Length - 1], frame_right);
                        pd_comp.GraphProps.extent = new SizeD(w, h);
                        pd_comp.GraphProps.layer = 0;
                        // With source XML, the marks come from rewriting that XML and reading it
                        // back as a circuit; otherwise they are drawn directly from the frame
                        // geometry.
                        if (!string.IsNullOrEmpty(ref_circ.drawing_frame._sourceXml))
                        {
                            // Any failure in this XML path is swallowed, and depending on where it
                            // happens the mark layer may keep its previous primitives.
                            try
                            {
                                // The fragment is wrapped in a fluidtools2 root element with an
                                // XML declaration so that it parses as one document.
                                string maker_xml_raw_str = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<fluidtools2>\n" + ref_circ.drawing_frame._sourceXml + "</fluidtools2>";
                                XmlDocument doc_marker = new XmlDocument();
                                doc_marker.LoadXml(maker_xml_raw_str);
                                XmlNodeList nl = doc_marker.GetElementsByTagName("page-division");
                                // When folding marks are shown, the ruler is moved to the outer
                                // frame's top-left corner.
                                bool show_formating_marks = ShowFoldingMarks(doc_marker);
                                if (show_formating_marks)
                                {
                                    pd_comp.GraphProps.origin = new PointD(frame_left, frame_top);
                                }

                                // The existing row and column heights are kept. A missing element
                                // or attribute throws inside the try and falls back to "55%".
                                string rows_h, cols_h;
                                try
                                {
                                    rows_h = nl[0].SelectSingleNode("rows").Attributes["height"].Value;
                                }
                                catch
                                {
                                    rows_h = "55%";
                                }
                                try
                                {
                                    cols_h = nl[0].SelectSingleNode("columns").Attributes["height"].Value;
                                }
                                catch
                                {
                                    cols_h = "55%";
                                }

                                // XmlNode.RemoveAll clears both the children and the attributes of
                                // the first page-division element. Numbering elements built from
                                // the current descriptions, directions and scales then take their
                                // place. A document without a page-division element throws here
                                // and lands in the catch.
                                nl[0].RemoveAll();
                                nl[0].AppendChild(CreateNumberingElement(doc_marker, "rows", rows_h, curDPD.vDesc, curDPD.VDescDescending, curDPD.vScale));
                                nl[0].AppendChild(CreateNumberingElement(doc_marker, "columns", cols_h, curDPD.hDesc, curDPD.HDescDescending, curDPD.hScale));
                                XmlNodeList sl = doc_marker.GetElementsByTagName("drawing-size");
                                string ds_width = sl[0].Attributes["width"].Value;
                                string ds_height = sl[0].Attributes["height"].Value;
                                string ds_unit = sl[0].Attributes["unit"].Value;
                                string landscape = sl[0].Attributes["landscape"].Value;
                                // Width and height are parsed with the _f138_ format provider and
                                // converted to millimetres. A landscape value of "TRUE", in any
                                // case, swaps them.
                                double ds_pagew = FTConvert.UnitLengthToMM(double.Parse(ds_width, SharedResources._f138_), FTConvert.GetFTUnitLength(ds_unit));
                                double ds_pageh = FTConvert.UnitLengthToMM(double.Parse(ds_height, SharedResources._f138_), FTConvert.GetFTUnitLength(ds_unit));
                                if (landscape.ToUpper() == "TRUE")
                                {
                                    double tt = ds_pagew;
                                    ds_pagew = ds_pageh;
                                    ds_pageh = tt;
                                }
                                XmlNodeList ml = doc_marker.GetElementsByTagName("outer-margin");
                                // Outer margins are rewritten in mm. With folding marks shown,
                                // only right and bottom change, each set to the page size minus a
                                // quarter of the frame's far edge. Otherwise left and top become
                                // 0, and right and bottom use a quarter of the frame's width and
                                // height. Example: page width 297 with frame_left 20 and
                                // frame_right 1120 gives 297 - 275 = 22.
                                ml[0].Attributes["unit"].Value = FTConvert.GetUnitLengthStr(FTUnitLength.Unit_mm);
                                if (show_formating_marks)
                                {
                                    ml[0].Attributes["right"].Value = string.Format(SharedResources._f138_, "{0:G}", ds_pagew - frame_right / 4);
                                    ml[0].Attributes["bottom"].Value = string.Format(SharedResources._f138_, "{0:G}", ds_pageh - frame_bottom / 4);
                                }
                                else
                                {
                                    ml[0].Attributes["left"].Value = string.Format(SharedResources._f138_, "{0:G}", 0);
                                    ml[0].Attributes["top"].Value = string.Format(SharedResources._f138_, "{0:G}", 0);
                                    ml[0].Attributes["right"].Value = string.Format(SharedResources._f138_, "{0:G}", ds_pagew - (frame_right - frame_left) / 4);
                                    ml[0].Attributes["bottom"].Value = string.Format(SharedResources._f138_, "{0:G}", ds_pageh - (frame_bottom - frame_top) / 4);
                                }
                                // When _f2a37_ is set, a skip-i-o attribute with the value "True"
                                // (from bool.ToString) is added to the page-division element.
                                if (curDPD._f2a37_)
                                {
                                    XmlAttribute attr_skipIO = doc_marker.CreateAttribute("skip-i-o");
                                    attr_skipIO.Value = true.ToString();
                                    nl[0].Attributes.Append(attr_skipIO);
                                }
                                // The rewritten document passes through _f1ba0_ and is read back
                                // with an XMLInOut built on ref_circ._f132f_.
                                string doc_string = doc_marker.OuterXml;
                                XMLInOut _inout = new XMLInOut(ref_circ._f132f_);
                                string script = _f1ba0_(doc_string);
                                _inout.ReadXmlFromByteArray(System.Text.Encoding.UTF8.GetBytes(script));
                                FTCircuit read_circ = _inout.ReadXMLFile(null, null);
                                // Exactly one resulting component is expected, and its first
                                // layer's primitives and its extent replace the ruler's marks and
                                // size. Any other result leaves the mark layer empty.
                                if (read_circ != null && read_circ.Components != null && read_circ.Components.Count == 1)
                                {
                                    FTComponent c = read_circ.Components[0];
                                    folding_mark_layer.Clear();
                                    folding_mark_layer.AddRange(c.GraphProps.Layers[0]._f37e1_);
                                    pd_comp.GraphProps.extent = c.GraphProps.extent;
                                }
                                else
                                {
                                    folding_mark_layer.Clear();
                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            // On the direct path, primitives are collected first and then swapped
                            // into the layer in one step.
                            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> new_prims = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
                            // Font size is two thirds of the strip depth, taken from the top strip
                            // when it is active and from the bottom gap otherwise. One size is
                            // used for every side. Example: frame_top 10 and inner top 34 give 16.
                            double font_size = skip_pd_top ? (inner_frame_top - frame_top) * 2 / 3 : (frame_bottom - inner_frame_bottom) * 2 / 3;
                            if (skip_pd_top)
                            {
                                // Subtracting half the ruler extent turns an absolute coordinate
                                // into the ruler's centre-relative system. This holds because the
                                // ruler origin was set to (0, 0) above and only the XML path moves
                                // it.
                                AddColumnMarks(frame_top, inner_frame_top, font_size, frame_top - pd_comp.GraphProps.extent.Height / 2, curDPD, pd_comp, new_prims);
                            }
                            if (skip_pd_bottom)
                            {
                                AddColumnMarks(inner_frame_bottom, frame_bottom, font_size, inner_frame_bottom - pd_comp.GraphProps.extent.Height / 2, curDPD, pd_comp, new_prims);
                            }

                            if (skip_pd_left)
                            {
                                AddRowMarks(frame_left, inner_frame_left, font_size, frame_left - pd_comp.GraphProps.extent.Width / 2, curDPD, pd_comp, new_prims);
                            }
                            if (skip_pd_right)
                            {
                                AddRowMarks(inner_frame_right, frame_right, font_size, inner_frame_right - pd_comp.GraphProps.extent.Width / 2, curDPD, pd_comp, new_prims);
                            }
                            folding_mark_layer.Clear();
                            folding_mark_layer.AddRange(new_prims);
                        }

                        pd_comp.CreateInternal();
                        // This stores the signature that the next call compares at the start.
                        pd_comp.DKI.description = desc;
                        // Each active side's "outer:inner" pair is saved with the _f138_ format
                        // provider in the order ReadBorderExtents reads it back, and inactive
                        // sides lose their attribute. Example: a top strip from 10 to 34 is saved
                        // as "10:34".
                        if (skip_pd_top)
                        {
                            pd_comp.SetAttribute("pd-top", string.Format(SharedResources._f138_, "{0}:{1}", frame_top, inner_frame_top), "");
                        }
                        else
                        {
                            pd_comp.RemoveAttribute("pd-top");
                        }
                        if (skip_pd_left)
                        {
                            pd_comp.SetAttribute("pd-left", string.Format(SharedResources._f138_, "{0}:{1}", frame_left, inner_frame_left), "");
                        }
                        else
                        {
                            pd_comp.RemoveAttribute("pd-left");
                        }
                        if (skip_pd_bottom)
                        {
                            pd_comp.SetAttribute("pd-bottom", string.Format(SharedResources._f138_, "{0}:{1}", frame_bottom, inner_frame_bottom), "");
                        }
                        else
                        {
                            pd_comp.RemoveAttribute("pd-bottom");
                        }
                        if (skip_pd_right)
                        {
                            pd_comp.SetAttribute("pd-right", string.Format(SharedResources._f138_, "{0}:{1}", frame_right, inner_frame_right), "");
                        }
                        else
                        {
                            pd_comp.RemoveAttribute("pd-right");
                        }

                    }
                }
                catch
                {

                }
            }
            catch
            {
            }
            // This is reached both on success and after any swallowed exception. The list passed
            // in is returned, changed in place.
            return comps;
        }
        /// <summary>
        /// Reads an "a:b" attribute into the two ref values. It returns true only for exactly two
        /// parts that both parse as floating-point numbers with the _f138_ format provider; for
        /// example, "840:830" gives 840 and 830. A missing or empty attribute, a wrong part count
        /// or any exception gives false.
        /// </summary>
        private static bool ReadBorderExtents(FTComponent comp, string attr_name, ref double ext1, ref double ext2)
        {
            try
            {
                string outer_inner_first = comp.GetAttributeValue(attr_name);
                if (!string.IsNullOrEmpty(outer_inner_first))
                {
                    string[] vs = outer_inner_first.Split(':');
                    if (vs != null && vs.Length == 2
                        && double.TryParse(vs[0], NumberStyles.Float, SharedResources._f138_, out ext1)
                        && double.TryParse(vs[1], NumberStyles.Float, SharedResources._f138_, out ext2))
                    {
                        return true;
                    }
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// Draws the left or right band: one centred label per vScale interval and a horizontal
        /// separator at each inner boundary. ext2 - ext1 is the band width, and x is its
        /// centre-relative left edge.
        /// </summary>
        private static void AddRowMarks(double ext1, double ext2, double font_size, double x, PageDivisionData pd, FTComponent new_comp, List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> prims)
        {
            try
            {
                // Example: vScale {0, 200, 400} in a ruler of height 800 gives labels at -300 and
                // -100 and a single line at -200. The first boundary gets no line, so n boundaries
                // yield n - 1 labels and n - 2 lines.
                for (int j = 0; j < pd.vScale.Length - 1; j++)
                {
                    double ln_y = -new_comp.GraphProps.extent.Height / 2 + pd.vScale[j];
                    double txt_y = -new_comp.GraphProps.extent.Height / 2 + (pd.vScale[j] + pd.vScale[j + 1]) / 2;
                    if (j > 0)
                    {
                        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive ln_pr = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                        // Each separator spans the whole band width in black, using the default
                        // line width.
                        ln_pr.AddLine(x, ln_y, x + (ext2 - ext1), ln_y, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                        prims.Add(ln_pr);
                    }
                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive txt_pr = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                    // The label text is vDesc[j], centred both ways. vDesc needs at least
                    // vScale.Length - 1 entries; otherwise the exception is swallowed and the
                    // labels already added stay in prims.
                    txt_pr.AddText(new PointD(x + (ext2 - ext1) / 2, txt_y), SharedResources.default_font, FontStyle.Regular, font_size, ADJUSTMENTTYPE.ADJ_CENTER,
                        ADJUSTMENTTYPE.ADJ_CENTER, 0.0, Color.Black, Color.Transparent, new string[] { pd.vDesc[j] });
                    prims.Add(txt_pr);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Column counterpart for the top and bottom bands: one label per hScale interval and
        /// vertical separators running from y across the band height ext2 - ext1.
        /// </summary>
        private static void AddColumnMarks(double ext1, double ext2, double font_size, double y, PageDivisionData pd, FTComponent new_comp, List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> prims)
        {
            try
            {
                for (int j = 0; j < pd.hScale.Length - 1; j++)
                {
                    double ln_x = -new_comp.GraphProps.extent.Width / 2 + pd.hScale[j];
                    // The same centre-relative shift as for rows, using the ruler's width.
                    double txt_x = -new_comp.GraphProps.extent.Width / 2 + (pd.hScale[j] + pd.hScale[j + 1]) / 2;
                    if (j > 0)
                    {
                        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive ln_pr = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                        ln_pr.AddLine(ln_x, y, ln_x, y + (ext2 - ext1), SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                        prims.Add(ln_pr);
                    }

                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive txt_pr = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                    // Labels come from hDesc[j], centred horizontally in the interval and
                    // vertically in the band.
                    txt_pr.AddText(new PointD(txt_x, y + (ext2 - ext1) / 2), SharedResources.default_font, FontStyle.Regular, font_size, ADJUSTMENTTYPE.ADJ_CENTER,
                        ADJUSTMENTTYPE.ADJ_CENTER, 0.0, Color.Black, Color.Transparent, new string[] { pd.hDesc[j] });
                    prims.Add(txt_pr);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Measures a point's distance to the nearest grid line on each axis and keeps the smallest
        /// distance seen so far per axis. Values are compared as integers in units of 1/10000, so
        /// the offsets and minima carried between calls use those units.
        /// </summary>
        private void GetGridOffset(PointD new_c, double grid_size, ref double offset_x, ref double offset_y, ref double min_dist_x, ref double min_dist_y, ref bool both_found)
        {
            int dist_cnt = 0;
            if (grid_size > 0)
            {
                // Multiplying by 10000 and casting truncates toward zero, which fixes the
                // resolution at 1/10000.
                int nc_x = (int)(new_c.X * 10000.0);
                int cc_x = (int)(Math.Round(new_c.X / grid_size) * grid_size * 10000.0);
                double dist_x = nc_x - cc_x;
                // The offset changes only when the new distance is strictly smaller than the
                // current minimum. A grid size of zero or less changes nothing.
                if (Math.Abs(dist_x) < min_dist_x)
                {
                    offset_x = dist_x;
                    min_dist_x = Math.Abs(offset_x);
                    dist_cnt++;
                }
                int nc_y = (int)(new_c.Y * 10000.0);
                int cc_y = (int)(Math.Round(new_c.Y / grid_size) * grid_size * 10000.0);
                double dist_y = nc_y - cc_y;
                if (Math.Abs(dist_y) < min_dist_y)
                {
                    offset_y = dist_y;
                    min_dist_y = Math.Abs(offset_y);
                    dist_cnt++;
                }
            }
            // both_found is set only when both axes improved in this same call.
            if (dist_cnt > 1)
            {
                both_found = true;
            }
        }
        /// <summary>
        /// Same bookkeeping as GetGridOffset, but the distance is measured to the given point cur_c
        /// instead of to the grid.
        /// </summary>
        private void GetPointOffset(PointD new_c, PointD cur_c, ref double offset_x, ref double offset_y, ref double min_dist_x, ref double min_dist_y, ref bool both_found)
        {
            int dist_cnt = 0;
            int nc_x = (int)(new_c.X * 10000.0);
            int cc_x = (int)(cur_c.X * 10000.0);
            double dist_x = nc_x - cc_x;
            if (Math.Abs(dist_x) < min_dist_x)
            {
                offset_x = dist_x;
                min_dist_x = Math.Abs(offset_x);
                dist_cnt++;
            }
            int nc_y = (int)(new_c.Y * 10000.0);
            int cc_y = (int)(cur_c.Y * 10000.0);
            double dist_y = nc_y - cc_y;
            if (Math.Abs(dist_y) < min_dist_y)
            {
                offset_y = dist_y;
                min_dist_y = Math.Abs(offset_y);
                dist_cnt++;
            }
            if (dist_cnt > 1)
            {
                both_found = true;
            }
        }
        /// <summary>
        /// Places local point (x, y) in absolute coordinates. It scales by _f3611_ and _f3612_,
        /// rotates through FTObject._f3595_ (selector 1 for the x part, 0 for the y part), then
        /// shifts by _f3603_, half of _f3604_ and the reference offset. The grid distance then
        /// updates the running minima.
        /// </summary>
        private void GetConnectionGridOffset(FTComponent comp, double x, double y, double ref_x, double ref_y, double grid_size, ArrayList x_list, ArrayList y_list, ref double min_dist_x, ref double min_dist_y, ref double offset_x, ref double offset_y)
        {
            double scaled_x = x * comp.GraphProps._f3611_;
            double scaled_y = y * comp.GraphProps._f3612_;

            double X_new = FTObject._f3595_(1, comp.GraphProps.rotation, scaled_x, scaled_y);
            double Y_new = FTObject._f3595_(0, comp.GraphProps.rotation, scaled_x, scaled_y);

            PointD new_c = comp.GraphProps._f3603_ + new SizeD(
                    comp.GraphProps._f3604_.Width / 2 + ref_x + X_new,
                    comp.GraphProps._f3604_.Height / 2 + ref_y + Y_new);
            // The local flag receives GetGridOffset's both-axes result, which this method does not
            // pass back.
            bool dist_1_15 = false;
            GetGridOffset(new_c, grid_size, ref offset_x, ref offset_y, ref min_dist_x, ref min_dist_y, ref dist_1_15);
        }
        /// <summary>
        /// Same placement as GetConnectionGridOffset, but the distance is taken to edge_point.
        /// </summary>
        private void GetPointOffset(FTComponent comp, double x, double y, double ref_x, double ref_y, PointD edge_point, ArrayList x_list, ArrayList y_list, ref double min_dist_x, ref double min_dist_y, ref double offset_x, ref double offset_y)
        {
            double scaled_x = x * comp.GraphProps._f3611_;
            double scaled_y = y * comp.GraphProps._f3612_;

            double X_new = FTObject._f3595_(1, comp.GraphProps.rotation, scaled_x, scaled_y);
            double Y_new = FTObject._f3595_(0, comp.GraphProps.rotation, scaled_x, scaled_y);

            PointD new_c = comp.GraphProps._f3603_ + new SizeD(
                comp.GraphProps._f3604_.Width / 2 + ref_x + X_new,
                comp.GraphProps._f3604_.Height / 2 + ref_y + Y_new);
            bool dist_1_15 = false;
            GetPointOffset(new_c, edge_point, ref offset_x, ref offset_y, ref min_dist_x, ref min_dist_y, ref dist_1_15);
        }
        /// <summary>
        /// Absolute position of a connection point, built from _f247_, _f248_, the rotation, origin
        /// and extent, with xy_offset added to both coordinates. Example: origin (100, 200), extent
        /// (40, 20), a point landing at (0, 0) after scaling and rotation, and offset -5 give (115,
        /// 205).
        /// </summary>
        public static PointD GetConnectionPoint(FTComponent comp, double x, double y, double xy_offset)
        {
            double scaled_x = x * comp.GraphProps._f247_;
            double scaled_y = y * comp.GraphProps._f248_;

            double X_new = FTObject._f3595_(1, comp.GraphProps.rotation, scaled_x, scaled_y);
            double Y_new = FTObject._f3595_(0, comp.GraphProps.rotation, scaled_x, scaled_y);

            return comp.GraphProps.origin + new SizeD(
                comp.GraphProps.extent.Width / 2 + X_new + xy_offset,
                comp.GraphProps.extent.Height / 2 + Y_new + xy_offset);
        }
        /// <summary>
        /// Records a connection point, shifted by -5, once in static_comp_points, and its truncated
        /// 1/10000 x and y values in x_keys and y_keys. Repeated points and coordinates are
        /// skipped, so the dictionaries act as sets.
        /// </summary>
        private void AddStaticPoint(FTComponent comp, double x, double y, Dictionary<int, bool> x_keys, Dictionary<int, bool> y_keys, Dictionary<PointD, bool> static_comp_points)
        {
            PointD new_c = GetConnectionPoint(comp, x, y, -5);
            if (!static_comp_points.ContainsKey(new_c))
            {
                static_comp_points.Add(new_c, true);
                int nc_x = (int)(new_c.X * 10000.0);
                int nc_y = (int)(new_c.Y * 10000.0);

                if (!x_keys.ContainsKey(nc_x))
                {
                    x_keys.Add(nc_x, true);
                }
                if (!y_keys.ContainsKey(nc_y))
                {
                    y_keys.Add(nc_y, true);
                }
            }
        }
        /// <summary>
        /// Appends to prims a black line of width 1 between two of the component's connection
        /// points, both placed with the same -5 shift.
        /// </summary>
        private void AddConnectionLine(FTComponent c, double x1, double y1, double x2, double y2, List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> prims)
        {
            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive wire = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();

            PointD pt1 = GetConnectionPoint(c, x1, y1, -5);
            PointD pt2 = GetConnectionPoint(c, x2, y2, -5);
            wire.AddLine(pt1, pt2,
              1, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);

            prims.Add(wire);
        }
    }
}
