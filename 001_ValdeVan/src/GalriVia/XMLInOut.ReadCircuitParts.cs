/*
 * Reads parts of a circuit XML document from the shared reader `input`; each method starts on an
 * element and reads up to its closing tag. ReadTreeFrame drives a recursive walk over nested
 * sections and fills an FTTreeNode with display settings, drawing layers, designation formats,
 * user attributes and circuits, which are either embedded or referenced by file. The helpers use
 * the same loop: read until the first EndElement, handle known child tags, and pass unknown ones
 * to SkipElement so the reader stays aligned with the tree. GetAbsPath and GetRelPath convert file
 * references using a base path and the install path. CountDrawingPages is a separate pass that
 * counts nested circuit sections and then closes and clears the reader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace GalriVia
    {
    public partial class XMLInOut
        {
        #region Reading XML--------------------------

        /// <summary>
        /// Expects the reader on the drawing-layer section element. It reads the section's own
        /// attributes and then each layer child until the section's end tag. An exception anywhere
        /// aborts the rest of the section, but the set read so far is still returned.
        /// </summary>
        private FTCircuit.DrawingLayerSet ReadDrawingLayers()
            {
            FTCircuit.DrawingLayerSet parms = new FTCircuit.DrawingLayerSet();
            if (!string.IsNullOrWhiteSpace(creator_version))
                {
                // Any result below 1 from CompareVersionString clears the flag. When
                // creator_version is null or blank, the constructor default is kept.
                if (FTCompare.CompareVersionString(creator_version, "6.0.0.0") < 1)
                    // old circuits dont know the new global layer color flag
                    parms.useLayerColors = false;
                }

            try
                {
                // Without attributes on the section, currentLayer and the three flags keep their
                // DrawingLayerSet defaults, not the defaults named in the reads below.
                if (input.HasAttributes)
                    {
                    parms.currentLayer = ReadIntAttribute(TagDefault, 1);
                    parms._f2e4b_ = ReadBoolAttribute(TagPreserveLayer, true);
                    parms._f1b44_ = ReadBoolAttribute(TagListHidden, false);
                    parms.useLayerColors = ReadBoolAttribute(TagInherit, parms.useLayerColors);
                    }

                // A self-closing section has no children and no end tag, so reading on would
                // consume the elements that follow it.
                if (!input.IsEmptyElement)
                    {
                    // Each child Element is either a layer entry or is skipped whole; the first
                    // EndElement reached ends the section.
                    while (input.Read())
                        {
                        if (input.NodeType == System.Xml.XmlNodeType.Element)
                            {
                            if (input.Name == TagDrawingLayer)
                                {
                                if (input.HasAttributes)
                                    {
                                    try
                                        {
                                        // A non-numeric ident throws, and the inner catch drops
                                        // only that layer, so the remaining layers are still read.
                                        // Indices outside 0..Layers.Length-1 (e.g. -1, or one
                                        // equal to Layers.Length) are ignored silently.
                                        int idx = int.Parse(ReadStringAttribute(TagIdent, "0"));
                                        if (idx >= 0 && idx < parms.Layers.Length)
                                            {
                                            var sh = new FTCircuit.DrawingLayer();
                                            // A later entry with the same ident replaces the
                                            // earlier DrawingLayer object in that slot.
                                            parms.Layers[idx] = sh;
                                            sh.description = ReadStringAttribute(TagName, null);
                                            // The defaults -1, STY_NO_VALUE and Color.Transparent
                                            // stand for attributes missing from the file.
                                            sh.lineWidth = ReadDoubleAttribute(TagPenWidth, -1d);
                                            sh._f986_ = ReadLineStyleAttribute(TagStyle, LineStyle.STY_NO_VALUE);
                                            sh.color = ReadColorAttribute(TagColor, Color.Transparent);
                                            sh.visible = ReadBoolAttribute(TagVisible, true);
                                            sh.editable = ReadBoolAttribute(TagEditable, true);
                                            // Whatever the file says, slot 0 always ends up with
                                            // editable false.
                                            if (idx == 0)
                                                {
                                                // layer 0 is never editable
                                                sh.editable = false;
                                                }
                                            }
                                        }
                                    catch { /*redundant layer*/ }
                                    }
                                }
                            else
                                SkipElement();
                            }
                        else
                        if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                            break;
                        }
                    }
                }
            catch
                { }
            // After a caught exception this is a partly filled set, not null.
            return parms;
            }

        /// <summary>
        /// Looks up the line for line_key in the Hashtable, or creates FTLine(false, false) and
        /// stores it, so repeated calls with one key share one object. When the line has no model
        /// info, or its parameter list is null or empty, the parameters are loaded from the object
        /// that _f132f_._f3e2e_ returns for the line's MoName.
        /// </summary>
        FTLine GetOrCreateLine(Hashtable lines, string line_key, string mo_name)
            {
            // The Hashtable indexer yields null for an unknown key, and casting null to FTLine is
            // allowed, so a miss falls through to the creation below.
            var line = (FTLine)lines[line_key];
            if (line == null)
                lines.Add(line_key, line = new FTLine(false, false));
            if (line._f34d1_ == null || line._f34d1_.Parameter == null || line._f34d1_.Parameter.Count == 0)
                {
                // load dki from kb since no parameters where already loaded
                if (line._f34d1_ == null)
                    {
                    // mo_name is used only when model info is created here; an existing _f34d1_
                    // keeps its own MoName even if the caller passes a different one.
                    line._f34d1_ = new FTComponent.ComponentModelInfo();
                    line._f34d1_.MoName = mo_name;
                    }
                // If the lookup returns null, Parameter stays as it was (null or empty), so the
                // next call for this key tries the load again.
                var mo = _f132f_._f3e2e_(line._f34d1_.MoName);
                if (mo != null)
                    line._f34d1_.Parameter = mo.CopyParamList();
                }

            return line;
            }

        /// <summary>
        /// Reads only the attributes of the current element and does not move the reader. Each read
        /// falls back to the value a new DesignationFormat already holds, so a missing attribute
        /// keeps the constructor default rather than becoming null or false.
        /// </summary>
        DesignationFormat ReadDesignationFormat()
            {
            var df = new DesignationFormat();
            df.inherit = ReadBoolAttribute(TagInherit, df.inherit);
            df.fluidic = ReadStringAttribute(TagFluidic, df.fluidic);
            df.electric = ReadStringAttribute(TagElectric, df.electric);
            df.general = ReadStringAttribute(TagUserDefined, df.general);
            df._f404_ = ReadBoolAttribute(TagFrameFluidic, df._f404_);
            df._f405_ = ReadBoolAttribute(TagFrameElectric, df._f405_);
            df._f1b45_ = ReadBoolAttribute(TagFrameUserDefined, df._f1b45_);
            df._f1b46_ = ReadBoolAttribute(TagFrameFreeInput, df._f1b46_);
            df._f25d4_ = ReadBoolAttribute(TagNumberBeforeComponent, df._f25d4_);
            return df;
            }

        /// <summary>
        /// Reads the child elements of one line into the line, its DKI and its Wire, up to the
        /// first EndElement. Every designation or attribute that carries a non-empty TagDisplayRef
        /// is queued in propagations as a LineTextDisplay bound to line_key.
        /// </summary>
        private void _f4941_(FTLine line, string line_key, List<LineTextDisplay> propagations)
            {
            while (input.Read())
                {
                if (input.NodeType == System.Xml.XmlNodeType.Element)
                    {
                    if (input.Name == TagPartNumber)
                        {
                        // An absent attribute sets the part number to "" and does not leave the
                        // earlier value.
                        line.DKI.part_nr = ReadStringAttribute(TagValue, "");
                        }
                    else
                    if (input.Name == TagDesignation)
                        {
                        line.designation = ReadStringAttribute(TagValue, "");
                        line._f2fcb_ = ReadBoolAttribute(TagAutoDesignation, false);                     // manual_assigned
                        string propagate_value = ReadStringAttribute(TagDisplayRef, "");
                        if (propagate_value != null && propagate_value.Length > 0)
                            {
                            var mc = new LineTextDisplay(line, line_key, null, propagate_value);
                            propagations.Add(mc);
                            }

                        // The detailed designation parts are read only when _f3369_ reports true
                        // for FluidDrawV7; otherwise these attributes are ignored.
                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                            {
                            line._f34d7_._f39ce_ = ReadBoolAttribute(TagDetailedDesignation, false);
                            line._f34d7_._f3257_ = ReadBoolAttribute(TagSuppressInherited, true);
                            string desig_pre = ReadStringAttribute(TagInstallationId, null);
                            // Flag and value are set separately. The flag is true only when the
                            // attribute is absent, and the text is stored only when it is
                            // non-empty. Examples: no TagInstallationId gives _f39cb_ true;
                            // TagInstallationId="" gives false and leaves _f1292_ unchanged; "A1"
                            // gives false and _f1292_ = "A1". The same applies to the circuit and
                            // location ids below.
                            line._f34d7_._f39cb_ = desig_pre == null;
                            if (desig_pre != null && desig_pre.Length > 0)
                                line._f34d7_._f1292_ = desig_pre;
                            string desig_suf = ReadStringAttribute(TagCircuitId, null);
                            line._f34d7_._f39cd_ = desig_suf == null;
                            if (desig_suf != null && desig_suf.Length > 0)
                                line._f34d7_._f1294_ = desig_suf;
                            // The default "" means a missing component id has no flag; only a
                            // non-empty value replaces _f39c9_.
                            string desig_char = ReadStringAttribute(TagComponentId, "");
                            if (desig_char != null && desig_char.Length > 0)
                                line._f34d7_._f39c9_ = desig_char;
                            string desig_symbol = ReadStringAttribute(TagPrefix, null);
                            // Unlike the ids, the prefix and postfix are assigned whenever they
                            // are present, so an empty attribute overwrites an existing text with
                            // "".
                            if (desig_symbol != null)
                                line._f34d7_.PrefixText = desig_symbol;
                            string desig_symbol_name = ReadStringAttribute(TagPostfix, null);
                            if (desig_symbol_name != null)
                                line._f34d7_._f39ca_ = desig_symbol_name;
                            string desig_sep = ReadStringAttribute(TagLocationId, null);
                            line._f34d7_._f39cc_ = desig_sep == null;
                            if (desig_sep != null && desig_sep.Length > 0)
                                line._f34d7_._f1293_ = desig_sep;
                            // A missing designating-system attribute sets _e1a9_ and does not keep
                            // the previous value.
                            var desig_system = ReadDesignatingSystemAttribute(TagDesignatingSystem, FTComponent.DesignatingSystem._e1a9_);
                            line._f34d7_.designating_system = desig_system;
                            }
                        }
                    else
                    if (input.Name == TagDescription)
                        {
                        line.DKI.description = ReadStringAttribute(TagValue, "");
                        }
                    else
                    if (input.Name == TagDbSrc)
                        line.DKI._f1c96_ = ReadStringAttribute(TagValue, null);
                    else
                    if (input.Name == TagIntTarget)
                        {
                        // The target connection references are stored only when the line has a
                        // Wire; for a wireless line the attribute is ignored.
                        if (line.Wire != null)
                            line.Wire._f34fe_._f34fa_ = ReadStringAttribute(TagConRef, "");
                        }
                    else
                    if (input.Name == TagExtTarget)
                        {
                        if (line.Wire != null)
                            line.Wire._f34ff_._f34fa_ = ReadStringAttribute(TagConRef, "");
                        }
                    else
                    if (input.Name == TagReverseOrientation)
                        {
                        if (line.Wire != null)
                            line.Wire._f34f7_(ReadBoolAttribute(TagValue, false));
                        }
                    else
                    if (input.Name == TagAttribute && input.HasAttributes)
                        {
                        // A non-empty Ident makes this a model attribute, which goes through
                        // DKI.SetAttribute. An empty Ident makes it a user attribute, which is
                        // appended to line.UserAttributes.
                        string oname = ReadStringAttribute(TagIdent, ""); // idx now contains the OBJECT NAME IDENTIFIER (ONI)
                        string key = ReadStringAttribute(TagName, "");
                        string value = ReadStringAttribute(TagValue, "");
                        string unit = ReadStringAttribute(TagComment, "");

                        // An empty value is accepted, but an empty name drops the whole entry,
                        // including any display reference on it.
                        if (key != null && key.Length > 0 && value != null)
                            {
                            FTComponent.ComponentAttribute attrib = null;
                            if (!string.IsNullOrEmpty(oname)) // attribute belongs to model
                                attrib = line.DKI.SetAttribute(oname, key, value, unit);
                            else // attribute is userattribute
                                {
                                // The list is created on the first user attribute, so lines
                                // without user attributes keep UserAttributes null.
                                if (line.UserAttributes == null)
                                    line.UserAttributes = new List<FTComponent.ComponentAttribute>();
                                string derived_from = ReadStringAttribute(TagUserIdent, "");
                                // A TagUserIdent starting with "~" replaces the name as key. For
                                // example, Name "Length" with UserIdent "~len" is stored under
                                // "~len".
                                if (derived_from.StartsWith("~"))
                                    key = derived_from;
                                attrib = new FTComponent.ComponentAttribute(key, value, unit);
                                attrib._f3971_ = ReadBoolAttribute(TagReadOnly, false);
                                line.UserAttributes.Add(attrib);
                                }

                            // The display reference is bound to attrib, which for model attributes
                            // is whatever SetAttribute returned.
                            if (line != null && propagations != null)
                                {
                                string propagate_value = ReadStringAttribute(TagDisplayRef, "");
                                if (propagate_value != null && propagate_value.Length > 0)
                                    {
                                    var mc = new LineTextDisplay(line, line_key, attrib, propagate_value);
                                    propagations.Add(mc);
                                    }
                                }
                            }
                        }
                    else
                        SkipElement();
                    } // is Element
                else
                if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                    break;
                } // while
            } // _f4941_

        // read flattend attribParams (att without dki and look)
        List<FTComponent.ComponentAttribute> _f4941_()
            {
            // Returns a new list on each call, possibly empty but not null, holding the
            // TagAttribute children up to the first EndElement. This method has no catch, so
            // reader exceptions reach the caller.
            var attribs = new List<FTComponent.ComponentAttribute>();
            while (input.Read())
                {
                if (input.NodeType == System.Xml.XmlNodeType.Element)
                    {
                    if (input.Name == TagAttribute && input.HasAttributes)
                        {
                        string oname = ReadStringAttribute(TagIdent, ""); // idx now contains the OBJECT NAME IDENTIFIER (ONI)
                        string key = ReadStringAttribute(TagName, "");
                        string value = ReadStringAttribute(TagValue, "");
                        string unit = ReadStringAttribute(TagComment, "");
                        // Each attribute carries its own inherited flag, which defaults to false.
                        bool inherited = ReadBoolAttribute(TagInherit, false);

                        if (key != null && key.Length > 0 && value != null)
                            {
                            FTComponent.ComponentAttribute attrib = null;
                            if (!string.IsNullOrEmpty(oname)) // attribute belongs to model
                                {
                                // Here the "~" key substitution applies to model attributes
                                // (non-empty Ident). The line overload above applies it to user
                                // attributes instead.
                                string derived_from = ReadStringAttribute(TagUserIdent, "");
                                if (derived_from.StartsWith("~"))
                                    key = derived_from;
                                // Model attributes use the four-argument constructor with oname;
                                // user attributes use the three-argument one.
                                attrib = new FTComponent.ComponentAttribute(oname, key, value, unit);
                                }
                            else // attribute is userattribute
                                attrib = new FTComponent.ComponentAttribute(key, value, unit);

                            attrib.inherited = inherited;
                            attribs.Add(attrib);
                            }
                        }
                    else
                        SkipElement();
                    } // is Element
                else
                if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                    break;
                } // while
            return attribs;
            } // _f4941_

        /// <summary>
        /// Reads the auto-attribute display entries of the current element up to its first
        /// EndElement. Any exception is swallowed, and the entries collected so far are returned.
        /// </summary>
        private List<FTCircuit.AutoAttributeDisplay> XMLReadAutoAttribDisplay()
            {
            var attribs = new List<FTCircuit.AutoAttributeDisplay>();

            try
                {
                while (input.Read())
                    {
                    if (input.NodeType == System.Xml.XmlNodeType.Element)
                        {
                        if (input.Name == TagAttribute && input.HasAttributes)
                            {
                            string oname = ReadStringAttribute(TagIdent, ""); // idx now contains the OBJECT NAME IDENTIFIER (ONI)
                            // The Ident is used as key when present, otherwise the Name. The
                            // fourth constructor argument records which one was used: true when
                            // the key came from Name.
                            string idx = string.IsNullOrEmpty(oname) ? ReadStringAttribute(TagName, "") : oname;
                            // The TagShow value is passed unchanged as the invisible argument.
                            bool invisible = ReadBoolAttribute(TagShow, false);
                            FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle text_style;
                            // The "frame-type" attribute is read only when TagFrame is true, and
                            // then defaults to Rect; without TagFrame the style is None.
                            text_style = ReadBoolAttribute(TagFrame, false)
                                         ? (FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle)
                                         ReadTextFrameStyleAttribute("frame-type", FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect)
                                         : FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                            // read userattribute display settings
                            var p_visi = ReadPosAttribute(TagDesignationPos, DesignationPos.S);
                            // Entries that have neither an Ident nor a Name are dropped.
                            if (!string.IsNullOrEmpty(idx))
                                {
                                // store them
                                var aad = new FTCircuit.AutoAttributeDisplay(invisible, idx, string.IsNullOrEmpty(oname), text_style, p_visi);
                                attribs.Add(aad);
                                }
                            }
                        else
                            SkipElement();
                        } // is Element
                    else
                    if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                        break;
                    } // while
                }
            catch { }
            return attribs;
            } // XMLReadAutoAttribDisplay_

        /// <summary>
        /// Refines ClassType of a freshly read component from its graphics; components already of
        /// type _e166_ are left unchanged. A single empty layer with _f3a50_ == 2 makes a LineEnd.
        /// Otherwise only Component types change: their extents are repaired, and then the type is
        /// narrowed from the primitive or layer name checks below. When several checks match, the
        /// later one decides.
        /// </summary>
        private static void DeriveObjectType(FTComponent new_component)
            {
            if (new_component.ClassType != FTObject.ObjectType._e166_)
                {
                if (new_component.GraphProps.Layers != null &&
                    new_component.GraphProps.Layers.Length == 1 &&
                    new_component.GraphProps.Layers[0].get_prim_count < 1 &&
                    new_component._f3a50_ == 2)
                    // empty components with exactly 2 ports are lineends
                    new_component.ClassType = FTObject.ObjectType.LineEnd;
                else
                    {
                    // sync ObjectType
                    if (new_component.ClassType == FTObject.ObjectType.Component)
                        {
                        // Each side below 1 is set to 4 on its own. For example, an extent of 0 x
                        // 10 becomes 4 x 10.
                        if (new_component.GraphProps.extent.Width < 1d ||
                            new_component.GraphProps.extent.Height < 1d)
                            {
                            // repair symbol size
                            if (new_component.GraphProps.extent.Width < 1d)
                                new_component.GraphProps.extent.Width = 4d;
                            if (new_component.GraphProps.extent.Height < 1d)
                                new_component.GraphProps.extent.Height = 4d;
                            }

                        // Narrowing applies only to connectionless components with one layer and
                        // exactly one primitive, not counting hatching.
                        if (!new_component.AnyConnections &&
                            new_component.GraphProps.Layers != null &&
                            new_component.GraphProps.Layers.Length == 1 &&
                            new_component.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                            {
                            // only one layer with exactly one primitive
                            var primlist = new_component.GraphProps.Layers[0]._f37e1_;
                            // Circle, Arc, Ellipse and Pie all map to _e169_. Rectangle, Line,
                            // Polygon and Bitmap map to their own types. Any other primitive
                            // leaves the type as Component.
                            if (primlist[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle)
                                new_component.ClassType = FTObject.ObjectType._e169_;
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType._e169_;
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType._e169_;
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Pie == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType._e169_;
                            else
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType._e167_;

                            else
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType._e16a_;

                            else
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Polygon == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType._e168_;

                            else
                            if (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Bitmap == primlist[0]._f36d0_)
                                new_component.ClassType = FTObject.ObjectType.Bitmap;
                            }

                        // A connectionless component with two layers, whose second layer is hidden
                        // and named FTConst.SvgAnimation, becomes _e170_ and sets flag4.
                        if (!new_component.AnyConnections &&
                            new_component.GraphProps.Layers != null &&
                            new_component.GraphProps.Layers.Length == 2 &&
                             !new_component.GraphProps.Layers[1].visible && // hidden layer with only port names
                            new_component.GraphProps.Layers[1].name == FTConst.SvgAnimation)
                            {
                            new_component.ClassType = FTObject.ObjectType._e170_;      // lib. cell without tb_port names
                            new_component.GraphProps.flag4 = true;
                            }
                        // This check runs after the primitive mapping, so a single layer named
                        // FTConst.Blockly overrides any type chosen there and also sets flag5.
                        if (!new_component.AnyConnections &&
                            new_component.GraphProps.Layers != null &&
                             new_component.GraphProps.Layers.Length == 1 &&
                            new_component.GraphProps.Layers[0].name == FTConst.Blockly)
                            {
                            new_component.ClassType = FTObject.ObjectType.Blockly;
                            new_component.GraphProps.flag5 = true;
                            }
                        }
                    } // ObjectType known
                }
            }

        /// <summary>
        /// Called while on an element's start tag; it consumes everything up to the matching end
        /// tag by counting depth. For &lt;a&gt;&lt;b/&gt;&lt;c&gt;&lt;/c&gt;&lt;/a&gt;: level
        /// starts at 1, &lt;b/&gt; is empty and not counted, &lt;c&gt; raises it to 2, &lt;/c&gt;
        /// lowers it to 1, and &lt;/a&gt; lowers it to 0 and stops. The reader is left on that end
        /// tag, and the caller's next Read moves past it.
        /// </summary>
        void SkipElement()
            {
            // A self-closing element has no end tag, so there is nothing to consume.
            if (input.IsEmptyElement)
                return;
            int level = 1;
            while (input.Read())
                {
                if (input.NodeType == System.Xml.XmlNodeType.Element)
                    {
                    if (!input.IsEmptyElement)
                        level++;
                    }
                else
                if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                    {
                    if (--level <= 0)
                        break;
                    }
                }
            }

        private void _f4941_(FrameData frame)
            {
            }

        /// <summary>
        /// Reads one tree-frame element into a new FTTreeNode under parent and recurses for nested
        /// circuit sections. count and embedded are passed by ref, so all recursion levels share
        /// them. When partial_access is set, only the root call (parent == null) filters its child
        /// sections into buckets, and only non-root calls report percentage progress. It returns
        /// null only when cancellation was requested on entry.
        /// </summary>
        FTTreeNode ReadTreeFrame(FTTreeNode parent, string base_path, FTCircuit[] currently_opened_cts,
                           Dictionary<string, FTCircuit> sym_lib_graphics,
                           ProgressForm.SetProgressBarValueDelegate set_progress_val, int total_count,
                           ref int count, ref bool embedded, bool partial_access, int bucket_count = 2, int bucket_index = 0, ProgressCounter progress = null)
            {
            if (_f2b95_.IsCancellationRequested)
                {
                // abort loading
                return null;
                }
            var cir_tree_frame = new FTTreeNode(parent);
            if (input.HasAttributes)
                cir_tree_frame.text = ReadStringAttribute(TagName, "");
            // Circuits is created only for a non-empty element; a self-closing frame keeps what
            // the FTTreeNode constructor set.
            if (!input.IsEmptyElement)
                {
                cir_tree_frame.Circuits = new List<FTCircuit>();
                while (input.Read())
                    {
                    if (input.NodeType == System.Xml.XmlNodeType.Element)
                        {
                        // Every TagFile element is counted here before it is handled below,
                        // including empty ones that are then ignored.
                        if (set_progress_val != null && input.Name == TagFile)
                            {
                            // count now represents the counted circuits
                            if (progress != null)
                                {
                                // count circuits
                                if (++count % 10 == 0)
                                    {
                                    bool progr_val_changed;
                                    var new_prog_val = progress.Add(10, out progr_val_changed);
                                    if (progr_val_changed)
                                        set_progress_val(new_prog_val);
                                    }
                                }
                            else
                                {
                                // Without a counter the test uses the old count, so the first file
                                // reports, and then every tenth after it. The percentage uses the
                                // new count: with total_count 200, old 10 becomes 11, and
                                // 11*100/200 = 5. A total below 1 gives 0 instead of dividing by
                                // zero.
                                if (count++ % 10 == 0)
                                    {
                                    int prec = total_count < 1 ? 0 : count * 100 / total_count;
                                    if (!partial_access || parent != null) // only if not partial circuit access
                                        {
                                        set_progress_val(prec);
                                        }
                                    }
                                }
                            }

                        // analyse inner tags and their contents
                        if (input.Name == TagAutoAttribDisplay)
                            {
                            if (input.HasAttributes)
                                {
                                // A missing inherit attribute keeps the node's current value.
                                cir_tree_frame._f2dda_ = ReadBoolAttribute(TagInherit, cir_tree_frame._f2dda_);
                                }
                            if (!input.IsEmptyElement)
                                {
                                // XMLReadAutoAttribDisplay consumes the children up to this
                                // element's end tag.
                                cir_tree_frame._f2dd9_ = XMLReadAutoAttribDisplay();
                                }
                            }
                        else
                        if (input.Name == TagDisplayOptions)
                            {
                            cir_tree_frame._f2ee6_ = ReadLineJumpStyleAttribute(TagLineJumpStyle, cir_tree_frame._f2ee6_);   // presettings
                            cir_tree_frame._f2ee7_ = ReadBoolAttribute(TagInheritLineJumpStyle, cir_tree_frame._f2ee7_);
                            }
                        else
                        if (input.Name == TagBasicLength)
                            {
                            // Both the default and the divisor are 1.5, so basic_unit is a ratio
                            // to that base. For example, M = 3 in mm gives 3 / 1.5 = 2, and a
                            // missing M in mm gives 1.
                            double raw_value = ReadDoubleAttribute(TagM, 1.5);
                            cir_tree_frame._f2eea_ = ReadLengthUnitAttribute(TagUnit, FTUnitLength.Unit_mm);
                            cir_tree_frame.basic_unit = FTConvert.UnitLengthToMM(raw_value, cir_tree_frame._f2eea_) / 1.5;  // divided by standard
                            cir_tree_frame._f2eeb_ = ReadBoolAttribute(TagInherit, cir_tree_frame._f2eeb_);
                            }
                        else
                        if (input.Name == TagDrawingFrame)
                            {
                            // The drawing-frame source is resolved with GetAbsPath against
                            // base_path; a missing attribute yields "".
                            cir_tree_frame.drawing_frame.file_name = GetAbsPath(ReadStringAttribute(TagSrc, ""), base_path);
                            cir_tree_frame.drawing_frame.inherit = ReadBoolAttribute(TagInherit, false);
                            if (!input.IsEmptyElement)
                                _f4941_(cir_tree_frame.drawing_frame);
                            }
                        else
                        if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagDrawingLayers)
                            {
                            // ReadDrawingLayers consumes the section up to its end tag and
                            // replaces any layer set read earlier.
                            cir_tree_frame.DrawingLayers = ReadDrawingLayers();
                            }
                        else
                        if (input.Name == TagDesignationFormatStrings) // designation format MUST appear before designations
                            cir_tree_frame.designation_format = ReadDesignationFormat();
                        else
                        if (input.Name == TagDetailedDesignation)
                            {
                            if (input.HasAttributes)
                                {
                                // The null defaults mean that a present element without one of
                                // these ids sets that id to null.
                                cir_tree_frame._f1292_ = ReadStringAttribute(TagInstallationId, null);
                                cir_tree_frame._f1294_ = ReadStringAttribute(TagCircuitId, null);
                                cir_tree_frame._f1293_ = ReadStringAttribute(TagLocationId, null);
                                cir_tree_frame._f2dd0_ = ReadBoolAttribute(TagInheritVerboseVariable, cir_tree_frame._f2dd0_);
                                cir_tree_frame._f2dd1_ = ReadBoolAttribute(TagVerboseVariable, cir_tree_frame._f2dd1_);
                                }
                            } // designation
                        else
                        if (input.Name == TagCrossReference)
                            {
                            cir_tree_frame._f22f9_ = ReadStringAttribute(TagFormatString, null);
                            // A missing suppress attribute defaults to
                            // FTConst.PageDesignationFlag.
                            cir_tree_frame._f2585_ = ReadBoolAttribute(TagSuppressInherited, FTConst.PageDesignationFlag);
                            } // checksum
                        else
                        if (input.Name == TagLanguage)
                            {
                            cir_tree_frame._f22fb_ = ReadStringAttribute(TagIdent, null);
                            } // templ_name
                        else
                        if (input.Name == TagCustomLanguage)
                            {
                            cir_tree_frame._f22fc_ = ReadStringAttribute(TagIdent, null);
                            } // templ_type
                        else
                        if (input.Name == TagTranslationTable)
                            {
                            cir_tree_frame._f22fd_ = GetAbsPath(ReadStringAttribute(TagSrc, ""), base_path);
                            } // templ_src
                        else
                        if (input.Name == TagUserData)
                            {
                            if (!input.IsEmptyElement)
                                cir_tree_frame.UserAttributes = _f4941_();
                            }
                        else
                        if (input.Name == TagFileRef)
                            {
                            // symbol-file outsourced
                            embedded = false;
                            // Because embedded is shared by ref across the whole walk, its final
                            // value reflects the last file or file-ref element read anywhere in
                            // the tree.
                            string symbol_file_path = ReadStringAttribute(TagSrc, "");
                            if (symbol_file_path != null && symbol_file_path.Length > 0)
                                {
                                symbol_file_path = GetAbsPath(symbol_file_path, base_path); // take file within current xml-path
                                // it could have been the current circuit
                                bool found = false;
                                if (currently_opened_cts != null)
                                    foreach (FTCircuit ct in currently_opened_cts)
                                        {
                                        // The comparison ignores case through ToUpperInvariant.
                                        // The first open circuit with the same path is reused
                                        // instead of being loaded again.
                                        if (symbol_file_path.ToUpperInvariant() == ct.file_name.ToUpperInvariant())
                                            {
                                            cir_tree_frame.Circuits.Add(ct);
                                            found = true;
                                            break;
                                            }
                                        }

                                // Otherwise the node loads or registers the file itself, using the
                                // loader context _f132f_, _f488a_ and _f488b_.
                                if (!found)
                                    cir_tree_frame.AddCircuitToTree(symbol_file_path, _f132f_, _f488a_, _f488b_);
                                }
                            } // circuit referenced by file
                        else
                        if (input.Name == TagFile) // circuit is immediatly included
                            {
                            // A self-closing TagFile has no embedded circuit and is ignored.
                            if (!input.IsEmptyElement)
                                {
                                embedded = true;

                                string symb_full_path = ReadStringAttribute(TagName, "");
                                try
                                    {
                                    // Only the file-name part of the stored path is kept. If
                                    // GetFileName throws, or the result is empty, the raw Name
                                    // attribute is used instead.
                                    symb_full_path = System.IO.Path.GetFileName(symb_full_path);
                                    }
                                catch
                                    {
                                    // e.g. if path uses forbidden chars
                                    symb_full_path = null;
                                    }

                                if (string.IsNullOrEmpty(symb_full_path))
                                    { // fallback: try to get filename second try
                                    symb_full_path = ReadStringAttribute(TagName, "");
                                    }

                                string symb_presentation = ReadStringAttribute(TagTemplate, "");
                                // TagInternalID is the key under which circuit_mapping records the
                                // new circuit's ID; a repeated internal id overwrites the earlier
                                // mapping.
                                long master = ReadLongAttribute(TagInternalID, 0L);

                                bool is_visible = !ReadBoolAttribute(TagVisible, true);
                                // ReadCircuitFile consumes the embedded circuit. A null result
                                // adds nothing and records no mapping.
                                var ct = ReadCircuitFile(null, base_path, sym_lib_graphics);
                                if (ct != null)
                                    {
                                    ct.file_name = symb_full_path;
                                    ct.template = symb_presentation;
                                    ct.page_view.invalid = is_visible;
                                    circuit_mapping[master] = ct.ID;  // store map frame.ID file.link
                                    try
                                        {
                                        // name the symbol after page-number and description, since no filename exists for embedded circuits
                                        if (string.IsNullOrEmpty(ct.file_name))
                                            {
                                            // Circuits without a file name are named from _f2e30_
                                            // and description joined by "_", passed through
                                            // FTCircuit._f2df2_; any exception leaves the name
                                            // empty.
                                            var page_name = ct._f2e30_ + "_" + ct.description;
                                            if (!string.IsNullOrEmpty(page_name))
                                                ct.file_name = FTCircuit._f2df2_(page_name);
                                            }
                                        }
                                    catch { }
                                    cir_tree_frame.AddCircuitToTree(ct);
                                    }
                                }
                            } // circuit immediatly included
                        else
                        if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagCircuits)
                            {
                            // With partial_access at the root, each child circuit section is
                            // assigned to a bucket from its Name. Sections whose bucket %
                            // bucket_count differs from bucket_index are skipped, so calls with
                            // index 0 to bucket_count-1 between them cover the sections.
                            bool skip_this_now = false;
                            if (partial_access && parent == null)
                                {
                                int bucket = 0;

                                // check whether it is matching the modulo test
                                string str = ReadStringAttribute(TagName, "");
                                // Under FluidDrawV7 the bucket is the XOR of the _f487c_ entries
                                // for the name's characters. Otherwise a name whose first two
                                // characters parse as an int uses that number, e.g. "07 Pumps"
                                // gives 7, and 7 % 2 = 1, so index 0 skips it. Any other name uses
                                // the XOR of its char codes: "AB" gives 65 ^ 66 = 3.
                                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                                    foreach (char chr in str)
                                        bucket ^= _f487c_[chr];
                                else
                                if (str.Length < 2 || !int.TryParse(str.Substring(0, 2), out bucket))
                                    foreach (char chr in str)
                                        bucket ^= chr;
                                skip_this_now = (bucket % bucket_count) != bucket_index;
                                }

                            if (partial_access && parent == null && skip_this_now)
                                {
                                // if only a partial tree is loaded: page is not part of bucket:
                                // pretend its not there, i.e. skip it
                                SkipElement();
                                }
                            else
                                {
                                // The child call receives this node as parent, so its own
                                // sub-sections are never bucket-filtered and it reports progress.
                                var page_node = ReadTreeFrame(cir_tree_frame, base_path, currently_opened_cts, sym_lib_graphics,
                                                        set_progress_val, total_count, ref count, ref embedded, partial_access, bucket_count, bucket_index, progress);
                                // TreeNodes is created with capacity 1 on the first child, so a
                                // frame without sub-sections keeps it null.
                                if (page_node != null)
                                    {
                                    // IMPORTANT: NULL, if sub_part is not within opt_scope!
                                    if (cir_tree_frame.TreeNodes == null)
                                        cir_tree_frame.TreeNodes = new List<FTTreeNode>(1);
                                    cir_tree_frame.TreeNodes.Add(page_node);
                                    }
                                }
                            } // drawing page
                        else
                            SkipElement();
                        } // is Element
                    else
                    if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                        break;
                    } // while
                }

            return cir_tree_frame;
            }

        /// <summary>
        /// Resolves a stored file reference. A legacy "name|page" suffix is split off and appended
        /// again at the end. A path with a single leading backslash (not "\\\\") is tried, in
        /// order, under base_path, the install path and the current directory, and finally as the
        /// path without the backslash; each later try runs only if the previous file does not
        /// exist. A file that exists is returned as a full path. Any exception returns the value
        /// built so far.
        /// </summary>
        static string GetAbsPath(string file_name, string base_path)
            {
            string ret = file_name;
            try
                {
                string nw_name = null;
                // (legacy!) page number fragment is exported to filelink
                if (file_name.Contains("|"))
                    {
                    var split = file_name.Split('|');
                    // Only an exact "path|page" split is handled; more than one "|" leaves the
                    // whole string as the path.
                    if (split.Length == 2)
                        {
                        file_name = split[0];
                        nw_name = split[1];
                        ret = file_name;
                        }
                    }

                if (ret.StartsWith("\\") && !ret.StartsWith("\\\\"))
                    {
                    // first try: look in local path
                    if (base_path != null)
                        ret = System.IO.Path.Combine(base_path, file_name.Substring(1));
                    // When base_path is null, ret still holds the original value with its leading
                    // backslash, and that is what this check tests.
                    if (!System.IO.File.Exists(ret))
                        {
                        // second try: look in program directory
                        if (SharedResources.inst_path != null &&
                            System.IO.Directory.Exists(SharedResources.inst_path))
                            ret = System.IO.Path.Combine(SharedResources.inst_path, file_name.Substring(1));
                        // When the install path is unset or missing, ret keeps the previous
                        // candidate, so the same file is checked again before falling through.
                        if (!System.IO.File.Exists(ret))
                            {
                            // third try: current (circuit) path
                            ret = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(),
                                                        file_name.Substring(1));
                            if (!System.IO.File.Exists(ret))
                                ret = file_name.Substring(1); // try file at same path
                            }
                        }
                    }

                // internal files MUST have full qualified paths
                if (System.IO.File.Exists(ret))
                    ret = System.IO.Path.GetFullPath(ret);

                // (legacy!) export page number fragment to filelink
                if (nw_name != null)
                    ret += "|" + nw_name;
                }
            catch { }
            return ret;
            }

        /// <summary>
        /// Reverses GetAbsPath for saving. A path under base_path or under the install path,
        /// compared without regard to case and followed by a backslash, is returned without that
        /// prefix and keeps its leading backslash. For example, a path B\sym\a.xml with base B
        /// becomes \sym\a.xml, which GetAbsPath resolves again. Other paths, and any exception,
        /// return the input unchanged.
        /// </summary>
        static string GetRelPath(string file_name, string base_path)
            {
            string ret = file_name;
            try
                {
                if (base_path != null && ret.StartsWith(base_path + "\\", StringComparison.InvariantCultureIgnoreCase))
                    ret = file_name.Substring(base_path.Length);
                else
                if (ret.StartsWith(SharedResources.inst_path + "\\", StringComparison.InvariantCultureIgnoreCase))
                    ret = file_name.Substring(SharedResources.inst_path.Length);
                }
            catch { }
            return ret;
            }

        /// <summary>
        /// Counts the circuit sections directly inside each circuits section under the document
        /// root; the last TagTotalCount read is returned in total_circuits. It returns 0 when the
        /// file cannot be opened or read, or has no root element. The reader is always closed and
        /// set to null afterwards, so later reading must open the file again.
        /// </summary>
        public int CountDrawingPages(string filename, out int total_circuits)
            {
            total_circuits = 0;
            try
                {
                // When a reader is already open, filename is ignored and counting starts at the
                // reader's current position. With neither a filename nor a reader, the Read below
                // fails and the catch leads to 0.
                if (filename != null && input == null && !OpenInputFile(filename))
                    return 0;

                int norm_pages_until_now = 0;
                while (input.Read())
                    {
                    // search marked drawingframe
                    if (input.NodeType == System.Xml.XmlNodeType.Element && IsFluidToolsRootElement())
                        {
                        // search drawing pages
                        while (input.Read())
                            {
                            if (input.NodeType == System.Xml.XmlNodeType.Element)
                                {
                                // Several circuits sections add to one page count; a section
                                // without TagTotalCount keeps the previous total.
                                if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagCircuits)
                                    {
                                    total_circuits = ReadIntAttribute(TagTotalCount, total_circuits);
                                    while (input.Read())
                                        {
                                        if (input.NodeType == System.Xml.XmlNodeType.Element)
                                            {
                                            if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagCircuits)
                                                {
                                                // Only nested circuits sections are counted; each
                                                // one is skipped whole, so its own sub-sections are
                                                // not counted.
                                                norm_pages_until_now++;
                                                SkipElement();
                                                }
                                            else if (!input.IsEmptyElement)
                                                SkipElement();
                                            }
                                        else
                                        if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                                            break;
                                        }
                                    }
                                }
                            } // while
                        // The finally block still runs on this return and closes the reader.
                        return norm_pages_until_now;
                        }
                    else
                    if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                        break;
                    } // while
                }
            catch { /* possibly empty file */ }
            finally
                {
                // The guard covers the early return at 755, where no reader was opened.
                if (input != null)
                    input.Close();
                input = null;
                }
            return 0;
            } // CountDrawingPages
        #endregion
        }
    }
