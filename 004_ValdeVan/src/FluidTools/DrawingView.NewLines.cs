using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GalriVia;


namespace FluidTools
{
    public partial class DrawingView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true when the caller should stop. That happens when the option is on, the line
        /// is one that IsDeletedLine accepts, and either HasTemplateLine is false or the user does not confirm
        /// the restore dialog. It returns false when the option is off, the line is null, or the
        /// user presses OK.
        /// </summary>
        private bool _f10a4_(FTLine line)
        {
            if (!GalriVia.Options.FTOptions.RestorePropertiesOfDeletedLines.Value)
                return false;

            if (line != null && _fdac_.IsDeletedLine(line))
            {
                // When HasTemplateLine is false, nothing is restored and the method returns true without
                // asking the user.
                if (!FTCircuit.HasTemplateLine)
                    return true;

                RestoreLinePropertiesDialog RestoreWireProps = new RestoreLinePropertiesDialog(FTCircuit.TemplateLine.designation);

                if (RestoreWireProps.ShowDialog(this) != DialogResult.OK)
                    return true;
            }
            return false;
        }

        #region DESIGNATING DEVICES DESIGNATED BY USER
        /// <summary>
        /// Marks the component's designation as user defined and stores the current designation in
        /// _f39c9_. Any exception is ignored.
        /// </summary>
        private void MarkDesignationUserDefined(FTComponent comp)
        {
            try
            {
                comp._f34d7_._f39ce_ = true;
                comp._f34d7_.designating_system = FTComponent.DesignatingSystem.UserDefined;
                comp._f34d7_._f39c9_ = comp.designation;
            }
            catch { }
        }
        private void _f10a6_(FTComponent new_tri)
        {
            try
            {
                // This only runs for the FluidDrawV7 product variant. A null component is ignored.
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && new_tri != null)
                {
                    FTProject prj = ParentWnd._f1456_(_fdac_);

                    FTCircuit.ComponentList<FTComponent> components = new FTCircuit.ComponentList<FTComponent> { new_tri };

                    // Numbering is reset only when both _f10a7_ and the pneumatic-distributor
                    // enumeration option are on.
                    bool reset_numbering = ParentWnd._f1aa9_._f10a7_ && GalriVia.Options.FTOptions.AutoDesignationEnumPneumaticDistributors.Value;
                    _fdac_._f2fc1_(components, true, reset_numbering, ParentWnd._f1aa9_._f22f8_, true, true, prj, false, false);

                    if (GalriVia.Options.FTOptions.AutoDesignationEnumPneumaticDistributors.Value)
                    {
                        _fdac_._f2fd9_(components, prj, true, true, false, false, null, false);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion // DESIGNATING DEVICES DESIGNATED BY USER

        #region AUTO-DESIGNATING LINES AFTER DRAWING
        /// <summary>
        /// Passes the designation of source_line to the lines on every connector of new_tri.
        /// Nothing happens when that designation is empty or still starts with "?", which marks it
        /// as not yet assigned.
        /// </summary>
        private void DesignateConnectedLines(FTComponent new_tri, FTLine source_line)
        {

            try
            {
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && !string.IsNullOrEmpty(source_line.designation)
                    && !source_line.designation.StartsWith("?"))
                {
                    FTProject prj = ParentWnd._f1456_(_fdac_);

                    GalriVia.DesignationFormat df = null;
                    if (GalriVia.Options.FTOptions.AutoDesignationEnumLinesV7.Value)
                        df = _fdac_.GetDesignationFormat(prj);
                    foreach (FTConnector conn in new_tri.GetAllConnectors())
                    {
                        FTLine line = conn.line;
                        if (line != null)
                        {
                            // A line is passed to MakeCopiedLineDesignationUnique only when its designation already equals
                            // the designation of source_line.
                            if (source_line.designation == line.designation)
                            {
                                _fdac_.MakeCopiedLineDesignationUnique(line, source_line.designation, ParentWnd._f1456_(_fdac_), ParentWnd._f1aa9_._f22f8_, null);
                            }

                            if (df != null)
                                line._f34f1_(_fdac_, line._f3586_(df), prj, true);
                            // source_line was already dereferenced above, so this null check
                            // always finds a value here.
                            List<FTCircuit.AutoAttributeDisplay> shown_attribs = source_line != null ? source_line.GetShownAttributes() : null;
                            _fdac_._f2fd9_(new List<GalriVia.FTLine> { line }, ParentWnd._f1456_(_fdac_), true, false, true, null, shown_attribs);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Designates the line attached to a newly drawn connector. After that it restores
        /// properties left from a deleted line and propagates the designation. Returns at once when
        /// the connector or its line is null.
        /// </summary>
        private void DesignateConnectedLines(FTConnector connector, FTLine source_line = null)
        {

            try
            {
                if (connector == null || connector.line == null)
                    return;
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    FTProject prj = ParentWnd._f1456_(_fdac_);

                    if (GalriVia.Options.FTOptions.AutoDesignationEnumLinesV7.Value)
                    {
                        GalriVia.DesignationFormat df = _fdac_.GetDesignationFormat(prj);

                        // A designation that starts with "?" is still unassigned and gets either
                        // an automatic value or a value based on the connector type. Any other
                        // designation is kept.
                        if (connector.line.designation.StartsWith("?"))
                        {
                            if (GalriVia.Options.FTOptions.AutoDesignationEnumLinesConnectedComponentsV7.Value)
                            {
                                connector.line._f2fcb_ = true;
                                connector.line.designation = connector.line.GetEndsText();
                            }
                            else
                            {
                                connector.line.designation = FTLine._f34d8_(connector.ConnectionType);
                                connector.line._f34d7_._f39ce_ = true;
                                // In the connector-type branch, the new designation is recorded as
                                // user defined, so it is kept later.
                                connector.line._f34d7_._f39c9_ = connector.line.designation;
                            }
                        }

                        connector.line._f34f1_(_fdac_, connector.line._f3586_(df), prj, true);
                    }

                    // Shown attributes are refreshed when line enumeration is on, or when the
                    // _f2fcb_ flag was just set above.
                    if (GalriVia.Options.FTOptions.AutoDesignationEnumLinesV7.Value || connector.line._f2fcb_)
                    {
                        List<FTCircuit.AutoAttributeDisplay> shown_attribs = source_line != null ? source_line.GetShownAttributes() : null;
                        _fdac_._f2fd9_(new List<GalriVia.FTLine> { connector.line }, prj, true, false, true, null, shown_attribs);
                    }

                    // Deleted-line properties are restored after the designation step. Their
                    // designation can overwrite the one assigned above.
                    RestoreDeletedLineProperties(connector.line, prj);

                    // Only a fixed, real designation is propagated. Flagged lines and designations
                    // starting with "?" are skipped.
                    if (!connector.line._f2fcb_ && !string.IsNullOrEmpty(connector.line.designation)
                        && !connector.line.designation.StartsWith("?"))
                    {
                        _fdac_.MakeCopiedLineDesignationUnique(connector.line, connector.line.designation, ParentWnd._f1456_(_fdac_), ParentWnd._f1aa9_._f22f8_, null);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies the chosen property groups from the remembered deleted line (TemplateLine) onto the
        /// new line. This happens only while HasTemplateLine is set and the connector type of the line
        /// matches TemplateLineDomain.
        /// </summary>
        private void RestoreDeletedLineProperties(FTLine line, FTProject prj)
        {
            void ApplyDefaultTextProps(FTComponent.ComponentGraphics new_text_graphics, FTCircuit.TextStyleProperties def_text_props)
            {
                try
                {
                    FTComponent.ComponentGraphics.FTTextBox tb = new_text_graphics.text_box;
                    tb._f2ff8_ = def_text_props._f2ff8_;
                    tb._f2ff7_ = def_text_props._f2ff7_;
                    tb.font_name = def_text_props.font_name;
                    tb._f242_ = def_text_props._f242_;
                    tb._f2dd3_ = def_text_props._f2dd3_; // frame/border style
                    tb.height = def_text_props.height;
                    tb.color = def_text_props.color;
                    tb._f2e82_ = def_text_props._f2e82_;
                    new_text_graphics.layer = def_text_props.layer;
                    new_text_graphics._f3641_();
                }
                catch { }
            }

            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                try
                {
                    if (FTCircuit.TemplateLine != null && FTCircuit.HasTemplateLine
                        && FTCircuit.TemplateLineDomain == line.connector.ConnectionType)
                    {
                        // Designation
                        if (FTCircuit.HasTemplateFlag(FTCircuit._f2ff1_.Designation_props))
                        {
                            // The designation data is cloned so the new line does not share it
                            // with the remembered line.
                            line._f34d7_ = FTCircuit.TemplateLine._f34d7_.Clone();
                            line._f2fcb_ = FTCircuit.TemplateLine._f2fcb_;
                        }

                        // Report flags
                        if (FTCircuit.HasTemplateFlag(FTCircuit._f2ff1_.Report_flags))
                        {
                            line._f127b_ = FTCircuit.TemplateLine._f127b_;
                            line.display_in_tube_or_wiring_lists = FTCircuit.TemplateLine.display_in_tube_or_wiring_lists;
                        }

                        // DKI attribs
                        if (FTCircuit.HasTemplateFlag(FTCircuit._f2ff1_.DKI_attribs)
                            && FTCircuit.TemplateLine.DKI != null && FTCircuit.TemplateLine.DKI.Attributes != null
                            && FTCircuit.TemplateLine.DKI.Attributes.Count > 0)
                        {
                            // Attributes are deep cloned into a new list. An empty or null source
                            // list leaves the line's current attributes untouched.
                            line.DKI.Attributes = new List<FTComponent.ComponentAttribute>(FTCircuit.TemplateLine.DKI.Attributes.Count);
                            foreach (FTComponent.ComponentAttribute at in FTCircuit.TemplateLine.DKI.Attributes)
                                line.DKI.Attributes.Add(at.Clone(true));
                        }


                        // User attribs
                        if (FTCircuit.HasTemplateFlag(FTCircuit._f2ff1_.User_attribs)
                            && FTCircuit.TemplateLine.UserAttributes != null && FTCircuit.TemplateLine.UserAttributes.Count > 0)
                        {
                            line.UserAttributes = new List<FTComponent.ComponentAttribute>(FTCircuit.TemplateLine.UserAttributes.Count);
                            foreach (FTComponent.ComponentAttribute at in FTCircuit.TemplateLine.UserAttributes)
                                line.UserAttributes.Add(at.Clone(true));
                        }

                        // wire layer props
                        if (FTCircuit.HasTemplateFlag(FTCircuit._f2ff1_.Geom_props))
                        {
                            line.GraphProps.color = FTCircuit.TemplateLine.GraphProps.color;
                            line.GraphProps.thickness = FTCircuit.TemplateLine.GraphProps.thickness;
                            line.GraphProps.style = FTCircuit.TemplateLine.GraphProps.style;
                            line.GraphProps._f3527_ = FTCircuit.TemplateLine.GraphProps._f3527_;
                            line.GraphProps._f3528_ = FTCircuit.TemplateLine.GraphProps._f3528_;
                            line.GraphProps.layer = FTCircuit.TemplateLine.GraphProps.layer;
                        }

                        if (FTCircuit.HasTemplateFlag(FTCircuit._f2ff1_.Attrib_texts))
                        {

                            // The attribute texts are recreated first. The default text properties
                            // can only be applied once those texts exist.
                            _fdac_._f2fd9_(new List<GalriVia.FTLine> { line }, prj, true, false, true, null, FTCircuit.TemplateShownAttribs);
                            try
                            {
                                foreach (FTComponent.ComponentAttribute at in line.AllAttributes)
                                {
                                    if (at._f3970_ != null)
                                    {
                                        FTCircuit.TextStyleProperties def_text_props = FTCircuit.GetTemplateAttributeProps(at);
                                        if (def_text_props != null)
                                            ApplyDefaultTextProps(at._f3970_.GraphProps, def_text_props);
                                    }
                                }

                                if (line._f34ef_ != null)
                                {
                                    if (FTCircuit.TemplateShownAttribsProps.TryGetValue(
                                        GalriVia.FTConst.ObjectID, out FTCircuit.TextStyleProperties def_text_props))
                                    {
                                        ApplyDefaultTextProps(line._f34ef_.GraphProps, def_text_props);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch { } // switch off when exception
            }
        }
        #endregion // AUTO-DESIGNATING LINES AFTER DRAWING

        #region Cable

        /// <summary>
        /// Creates a cable symbol as a horizontal line centred on the midpoint of the two points
        /// and rotated to match them. It may also add a designation text. Returns null if anything
        /// fails.
        /// </summary>
        public FTComponent CreateCableSymbol(GalriVia.PointD _f242c_, GalriVia.PointD _f242d_)
        {
            try
            {
                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive cable_shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                PointD c = new PointD((_f242c_.X + _f242d_.X) / 2, (_f242c_.Y + _f242d_.Y) / 2);
                // Both points are shifted so the midpoint becomes the origin. For example, (0,0)
                // and (10,0) become (-5,0) and (5,0), with width 10 and rotation 0.
                _f242c_.Offset(-c.X, -c.Y);
                _f242d_.Offset(-c.X, -c.Y);

                double width = FTCompare.Distance(_f242c_, _f242d_);
                // A vertical pair is forced to 90 degrees, whatever its direction. Y is negated in
                // Atan2, so the angle is measured with Y pointing down.
                double rotation =
                (_f242c_.X == _f242d_.X ? 90
                : Math.Atan2(_f242c_.Y - _f242d_.Y, _f242d_.X - _f242c_.X) * 180 / Math.PI);

                cable_shape.AddLine(new GalriVia.PointD(-width / 2, 0), new GalriVia.PointD(width / 2, 0)
                  , ParentWnd._f1aa9_._f22ec_ // color
                  , ParentWnd._f1aa9_._f22ee_ // style
                  , ParentWnd._f1aa9_._f22ed_ // thickness
                  , ParentWnd._f1aa9_._f22f1_ // start_arrow_style
                  , ParentWnd._f1aa9_._f22f2_); // end_arrow_style


                FTComponent cable = new FTComponent(FTObject.ObjectType.Cable, _fdac_.FindComponent(_fdd4_), true);
                cable.Cable = new FTComponent.CableInfo();
                cable.Cable.DefaultText = cable._f34d8_();
                cable.Cable.Visible = true;
                cable._f127b_ = false;    // do not export to reports
                cable.GraphProps._f3646_("default");
                cable.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Symbols;
                cable.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { cable_shape }, 0);
                cable.GraphProps.rotation = rotation;
                // The box is 2 units wider and 4 units taller than the line, centred on c.
                cable.GraphProps.origin = new PointD(c.X - width / 2 - 1, c.Y - 2);
                cable.GraphProps.extent = new GalriVia.SizeD(width + 2, 4);
                _fdac_._f2efc_(ParentWnd._f1456_(_fdac_));

                if (!_fdac_.DrawingLayers._f2e4b_)
                    cable.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;

                _fdac_.Components.Add(cable);

                // The designation attribute is set once here and set again below if it is shown.
                // The second call returns the attribute whose ID the text links to.
                cable.SetAttribute(FTConst.CableBundleDesignation, cable.Cable.DefaultText, "");

                _fdac_._ff61_();

                cable.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
                try
                {
                    try
                    {
                        bool show_designation = true;
                        foreach (FTCircuit.AutoAttributeDisplay sa in _fdac_.FindCircuitAutoAttributeDisplay(ParentWnd._f1456_(_fdac_)))
                        {
                            // Any designation auto-attribute that is not shown, or is not placed
                            // at Property, turns off the designation text.
                            if (sa._f2e_ == GalriVia.FTConst.ObjectID   && (!sa.IsUserAttribute))
                            {
                                if ((!sa.show) || sa.pos != GalriVia.DesignationPos.Default)
                                    show_designation = false;
                            }
                        }
                        if (show_designation)
                        {
                            FTComponent.ComponentAttribute att = cable.SetAttribute(FTConst.CableBundleDesignation, cable.Cable.DefaultText, "");
                            FTComponent.ComponentGraphics.TextAlignHor tb_alignment_h =
                                FTComponent.ComponentGraphics.TextAlignHor.Center;
                            FTComponent.ComponentGraphics.TextAlignVer tb_alignment_v =
                                FTComponent.ComponentGraphics.TextAlignVer.Center;
                            FTComponent text = new FTComponent(FTObject.ObjectType.Text, cable._f397e_, false);
                            string dummy = "?";
                            text.GraphProps.origin = cable._f353c_(_fdac_._f132f_, null, out tb_alignment_h,
                                out tb_alignment_v, ref dummy, true, _fdac_.basic_unit);
                            text.GraphProps.extent.Width = 10;
                            text.GraphProps.extent.Height = 10;
                            text.GraphProps.layer = _fdac_.DrawingLayers._f2e4b_ ? cable.GraphProps.layer : _fdac_.DrawingLayers.currentLayer;
                            text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { cable.designation + FTConst.DotCableBundleDesignation }
                                                                               , FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e16b_
                                                                               , 0, Color.Black, tb_alignment_h, tb_alignment_v
                                                                               , FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                            text.GraphProps.text_box.LinkIds = new long[] { att.ID };
                            _fdac_.Components.Add(text);
                            cable._f34ed_(FTConst.CableBundleDesignation, text);

                            _fdac_.ResetAllCompPositions();
                            // These values are set before the text is attached to the cable, so it
                            // is aligned about the cable's centre (ox, oy).
                            cable.GraphProps.rotation_before_move = 0;
                            cable.GraphProps._f3611_ = 1;
                            cable.GraphProps._f3612_ = 1;
                            double ox = cable.GraphProps.origin.X + cable.GraphProps.extent.Width / 2;
                            double oy = cable.GraphProps.origin.Y + cable.GraphProps.extent.Height / 2;
                            text._f39a6_(cable, cable.GraphProps._f247_, cable.GraphProps._f248_,
                              cable.GraphProps.rotation, ox, oy, false, false);
                            text.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
                        }
                    }
                    catch { } // switch off designation display if exception happens
                }
                catch { } // switch off display decision if exception happens
                return cable;
            }
            catch { }

            return null;
        }
        #endregion // Cable

        /// <summary>
        /// Picks the connector of the line nearer to point. A connector on a tricon is accepted
        /// only when _f3a2a_ allows the current demo type. Returns null when neither end qualifies
        /// or on any error.
        /// </summary>
        private FTConnector GetNearerConnector(GalriVia.PointD point, FTLine line)
        {
            FTConnector conn = null;
            try
            {
                if (CanConnect(line.connector))
                {
                    GalriVia.FTComponent.MeasuringChannelInfo.MeasuringChannel demo_type = _fdcb_;
                    FTComponent component = _fdac_.FindComponent(_fdc5_);
                    if (component != null)
                        demo_type = component._e16f_.MeasuringKind;

                    FTConnector conn1 = line.connector;
                    FTConnector conn2 = conn1.connection;
                    if (conn2 != null)
                    {
                        // we have selected one of existing lines and determine the nearest connector
                        double distance1 = FTCompare.Distance(conn1.Center, point);
                        double distance2 = FTCompare.Distance(conn2.Center, point);

                        // If the nearer end is a tricon that is not allowed, the other end is
                        // taken instead, as long as that end qualifies.
                        if (distance1 < distance2
                            && (conn1.component.ClassType != FTObject.ObjectType._e164_ ||
                                FTComponent.MeasuringChannelInfo._f3a2a_(demo_type)))
                        {
                            conn = conn1;
                        }
                        else
                        {
                            if (conn2.component.ClassType != FTObject.ObjectType._e164_ ||
                                FTComponent.MeasuringChannelInfo._f3a2a_(demo_type))
                                conn = conn2;
                        }
                    }
                    else
                    {
                        if (conn1.component.ClassType != FTObject.ObjectType._e164_ ||
                            FTComponent.MeasuringChannelInfo._f3a2a_(demo_type))
                            conn = conn1;
                    }
                }
            }
            catch { }
            return conn;
        }

        #region MOUSE HANDLING
        /// <summary>
        /// Runs the hyperlink handlers of the clicked text, then follows any text link under the
        /// click position. Both paths stop once IsEditAllowed refuses.
        /// </summary>
        private void FollowTextLinks(int x, int y)
        {
            if (_fdbf_ == EditMode._e39_ || _fdbf_ == EditMode._e3a_)
            {
                if (_fe17_ != null && _fe17_.event_handlers != null)
                {
                    foreach (GalriVia.FTComponent.EventHandlerItem evh in _fe17_.event_handlers)
                    {
                        if (evh._f396b_ == GalriVia.FTComponent.EventHandlerItem._f3969_._e19f_)
                        {
                            if (ParentWnd.IsEditAllowed(null, _fdac_, true))
                                HighlightEventObject(evh);
                            else
                                return;
                        }
                    }
                }
            }

            if (_fe17_ != null && _fe17_._f3999_)
            {
                List<GalriVia.TextLink> links = _fe17_.GraphProps.text_box.rich_text_renderer.Links;
                if (links != null)
                {
                    foreach (var ele in links)
                    {
                        // The click is converted to coordinates relative to the text box using the
                        // zoomed origin.
                        if (ele.Contains(new Point((int)(x - _fe17_.GraphProps.origin.X * zoom), (int)(y - _fe17_.GraphProps.origin.Y * zoom))))
                        {
                            string target = ele.target;
                            if (!String.IsNullOrEmpty(target))
                            {
                                if (ParentWnd.IsEditAllowed(null, _fdac_, true))
                                {
                                    FTComponent.EventHandlerItem._f396a_ action = FTComponent.EventHandlerItem._f396a_._e1a5_;
                                    FTComponent.EventHandlerItem evh = new FTComponent.EventHandlerItem((FTComponent.EventHandlerItem._f3969_._e19f_), target, action);
                                    HighlightEventObject(evh);
                                }
                                else
                                    return;
                            }
                        }
                    }
                }
            }
        }
        #endregion // MOUSE HANDLING

        #region MAIN LINE IDENTIFICATION
        /// <summary>
        /// Adds two texts to each qualifying tricon in tricon_list: a hidden designation text and
        /// an identification text such as "L2" or "P5" that is unique across the project. Every
        /// failure is swallowed, so a partial result can be left behind.
        /// </summary>
        private void AddTriconTexts(FTCircuit.ComponentList<FTComponent> tricon_list, bool add_ident, bool use_prefix, FTCircuit circ, FTProject prj)
        {
            try
            {
                bool horizontal = true;

                int count = 0;

                DesignationFormat line_ident_format = circ.GetDesignationFormat(prj);

                // This collects the identifications already in use in this circuit and in the
                // project's other circuits that pass the _f2daf_ check. Only components whose
                // _f35c2_ flag is set are counted. New labels must not collide with any of these.
                Dictionary<string, bool> existing_idents = new Dictionary<string, bool>();
                try
                {
                    // lock circuits
                    List<FTCircuit> curcs = new List<GalriVia.FTCircuit> { circ };
                    if (prj != null)
                    {
                        foreach (FTCircuit c in prj.circuit_tree)
                        {
                            // The object cast compares references, so an overloaded == on
                            // FTCircuit cannot decide equality. This keeps the current circuit
                            // from being added twice.
                            if ((object)c != (object)circ && (!c._f2daf_))
                                curcs.Add(c);
                        }
                    }

                    foreach (var c in curcs)
                    {
                        // Each circuit is locked while its component list is read, so the scan
                        // does not race another thread that changes the list.
                        lock (c)
                        {
                            foreach (FTComponent comp in c.Components)
                            {
                                if (!comp._f35c2_)
                                    continue;
                                string ident = comp.GetAttributeValue(FTConst.PotentialDesignation);
                                if (!String.IsNullOrEmpty(ident))
                                    existing_idents[ident] = true;
                            }
                        }
                    }
                }
                catch
                {
                }

                foreach (FTComponent cmp in tricon_list)
                {
                    // Tricons whose _f35c2_ flag is not set are skipped and get no identification
                    // texts.
                    if (cmp.ClassType == FTObject.ObjectType._e164_
                        && (!cmp._f35c2_))   // tricon with predefined types
                        continue;

                    if (cmp.ClassType == FTObject.ObjectType._e164_)   // tricon
                    {
                        horizontal = true;
                        double delta_x = 0;
                        double delta_y = 0;
                        FTComponent.ComponentGraphics.TextAlignHor tb_alignment_h1 = FTComponent.ComponentGraphics.TextAlignHor.Center;
                        FTComponent.ComponentGraphics.TextAlignVer tb_alignment_v1 = FTComponent.ComponentGraphics.TextAlignVer.Center;
                        FTComponent.ComponentGraphics.TextAlignHor tb_alignment_h2 = FTComponent.ComponentGraphics.TextAlignHor.Center;
                        FTComponent.ComponentGraphics.TextAlignVer tb_alignment_v2 = FTComponent.ComponentGraphics.TextAlignVer.Center;

                        var ll = cmp.GetConnectedConnectors();
                        // determine text origin
                        if (ll.Count == 1 && ll[0].connection != null)
                        {
                            double side = 16;
                            double dx = Math.Round(ll[0].connection.Origin.X - cmp.GraphProps.origin.X);
                            double dy = Math.Round(ll[0].connection.Origin.Y - cmp.GraphProps.origin.Y);
                            if (Math.Abs(dx) > Math.Abs(dy))
                            {
                                if (dx > 0)
                                {
                                    delta_x = -side;
                                    tb_alignment_h1 = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                    tb_alignment_h2 = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                }
                                else
                                {
                                    delta_x = side;
                                    tb_alignment_h1 = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                    tb_alignment_h2 = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                }
                            }
                            else
                            {
                                horizontal = false;
                                if (dy > 0)
                                {
                                    delta_y = -side;
                                    tb_alignment_h1 = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                    tb_alignment_h2 = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                }
                                else
                                {
                                    delta_y = side;
                                    tb_alignment_h1 = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                    tb_alignment_h2 = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                }
                            }
                        }

                        cmp.SetAttribute(FTConst.PotentialTarget, "", "");
                        var id = cmp._f351b_(FTConst.PotentialTarget);
                        FTComponent text = new FTComponent(FTObject.ObjectType.Text, cmp._f397e_, false);
                        text.GraphProps.extent.Width = 10;
                        text.GraphProps.extent.Height = 10;
                        text.GraphProps.origin = cmp.GraphProps.origin;
                        double dxx = delta_x;
                        double dxy = delta_y;

                        // With no offset, as with an unconnected tricon, the first text is pushed
                        // 16 units along Y. Otherwise a vertical layout rotates it by 90 degrees.
                        if (Math.Abs(delta_x) < 1 && Math.Abs(delta_y) < 1)
                            dxy = 16;
                        else if (!horizontal)
                            text.GraphProps.rotation = 90;
                        text.GraphProps.origin.Offset(dxx, dxy);
                        text.GraphProps.layer = cmp.GraphProps.layer;
                        text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { cmp.designation + FTConst.DotPotentialTarget }
                                                                               , FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e19b_
                                                                               , 0, Color.Black, tb_alignment_h1, tb_alignment_v1
                                                                               , FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                        text.GraphProps.text_box.LinkIds = new long[] { id };

                        _fdac_.Components.Add(text);
                        cmp._f34ed_(FTConst.PotentialTarget, text);
                        // The first text is created hidden. Only the identification text below
                        // follows add_ident.
                        text.GraphProps.visible = false;
                        var contacts = cmp.GetConnectedConnectors();
                        // prepare identification text
                        string ident;
                        do
                        {
                            count++;
                            // The prefix comes from the kind of the first connector: "L" when it
                            // is Electric, "P" otherwise. The counter keeps rising across all
                            // tricons in this call, so a used number is never handed out twice.
                            // For example, if "P1" and "P2" already exist, the first free label is
                            // "P3".
                            ident = (cmp.GetConnectorsInOrder(false, false, false)[0].ConnectionType == FTObject.SymbolType.Electric ? "L" : "P") + count;        // L2, P5 format
                        }
                        while (existing_idents.ContainsKey(ident));

                        // When the single contact leads to a component that already carries an
                        // identification, that value replaces the generated one. The counter has
                        // still moved on, so the skipped number is left unused.
                        if (contacts != null && contacts.Count == 1 && contacts[0].connection != null)
                        {
                            var ident_connecting_component = contacts[0].connection.component.GetAttributeValue(FTConst.PotentialDesignation);
                            if (!String.IsNullOrEmpty(ident_connecting_component))
                                ident = ident_connecting_component;
                        }
                        cmp.SetAttribute(FTConst.PotentialDesignation, ident, "");
                        var id_down = cmp._f351b_(FTConst.PotentialDesignation);
                        FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle down_ident_frame_style;

                        _fdac_._f2fd6_(prj, out down_ident_frame_style);
                        // The frame style returned by _f2fd6_ is overwritten with None here, so
                        // the Default branch below is never taken as the code stands.
                        down_ident_frame_style = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;

                        if (down_ident_frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                        {
                            down_ident_frame_style = cmp._f3586_(line_ident_format)
                                        ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Thin_line
                                        : FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                        }

                        FTComponent text2 = new FTComponent(FTObject.ObjectType.Text, cmp._f397e_, false);
                        text2.GraphProps.extent.Width = 10;
                        text2.GraphProps.extent.Height = 10;
                        text2.GraphProps.origin = cmp.GraphProps.origin;
                        // The second text is mirrored with the negated offset. For example, with
                        // delta_x = -16 in the horizontal case, delta_y becomes 4 and the text
                        // moves to (+16, -4). With no offset it lands at (+12, -8).
                        if (Math.Abs(delta_x) < 1 && Math.Abs(delta_y) < 1)
                        {
                            delta_x = -12;
                            delta_y = 8;
                        }
                        else if (horizontal)
                            delta_y += 4;
                        else
                        {
                            delta_x += 4;
                            text2.GraphProps.rotation = 90;
                        }
                        // The negated offset places this text on the side opposite the first one.
                        text2.GraphProps.origin.Offset(-delta_x, -delta_y);
                        text2.GraphProps.layer = cmp.GraphProps.layer;
                        text2.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { cmp.designation + FTConst.DotPotentialDesignation }
                                                                            , FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e196_
                                                                            , 0, Color.Black, tb_alignment_h2, tb_alignment_v2
                                                                            , FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                        text2.GraphProps.text_box.LinkIds = new long[] { id_down };
                        text2.GraphProps.text_box._f2dd3_ = down_ident_frame_style;
                        _fdac_.Components.Add(text2);
                        cmp._f34ed_(FTConst.PotentialDesignation, text2);
                        text2.GraphProps.visible = add_ident;
                    }
                }

                // set line identification display
                if (add_ident)
                    _fdac_._f2fd9_(tricon_list, prj, true, true, false, false, null, false);
            }
            catch
            {
            }
        }
        #endregion // MAIN LINE IDENTIFICATION
    }
}
