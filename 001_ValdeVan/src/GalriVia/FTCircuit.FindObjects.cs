/*
 * Finds objects in this circuit's Components collection and lays out their automatic attribute
 * labels. Objects found include components, connectors, lines, attributes, terminal strips,
 * `_e16b_` components and cables, looked up by a keyed search through `Components.ComponentDic` or
 * by walking components and their connectors. The two `_f2fd9_` overloads read the project's
 * display entries from `FindCircuitAutoAttributeDisplay`. For each component or line they find the
 * object that owns the attribute, using `FindGroupCrossReferenceTarget` for group roots, before
 * calling `ShowAttributeLabel`; the component overload gathers connector lines and hands them to
 * the line overload at the end. The bitmap methods all lead into one `GetBitmap` overload, which
 * fits the circuit extent into the requested size and calls `DrawPage`. Many methods swallow
 * exceptions and return null, false or a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;

using System.Data.SqlClient;
using System.Runtime.CompilerServices;



namespace GalriVia
{
    //==========================================================================================
    public partial class FTCircuit
    {
        //----------------------------------------
        public bool _f2fd5_(FTProject prj)
        {
            // Returns the `_f25d4_` flag of the project's designation format. If getting the
            // format or reading the flag throws, the method falls through to false.
            try
            {
                var style = GetDesignationFormat(prj);
                return style._f25d4_;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Reports the frame style of the designation display through `style` and returns whether
        /// its `pos` is `DesignationPos.Default`. The designation display is the first entry whose
        /// `_f2e_` equals `FTConst.ObjectID` and whose `IsUserAttribute` is false. When no such
        /// entry exists or the search throws, `style` stays Default and the result is true.
        /// </summary>
        public bool _f2fd6_(FTProject prj, out FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle style)
        {
            // An out parameter must be assigned on every path, including the one through the empty
            // catch, so it is set before the try.
            style = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default;
            try
            {
                foreach (var item in this.FindCircuitAutoAttributeDisplay(prj))
                {
                    // Only the first designation display that is not custom (IsUserAttribute false) is
                    // used. Later matches are ignored.
                    if (item._f2e_ == FTConst.ObjectID && !item.IsUserAttribute)
                    {
                        style = item._f2dd3_;
                        return (item.pos == DesignationPos.Default);
                    }
                }
            }
            catch
            {
            }
            return true;
        }
        // gets the designation text frame style
        public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _f2fd7_(FTProject prj)
        {
            // Uses the same search as `_f2fd6_` but returns only the style. The result is Default
            // when no designation entry is found or the search throws.
            try
            {
                foreach (var item in this.FindCircuitAutoAttributeDisplay(prj))
                {
                    if (item._f2e_ == FTConst.ObjectID && !item.IsUserAttribute)
                    {
                        return item._f2dd3_;
                    }
                }
            }
            catch
            {
            }
            return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default;
        }

        // Gets the common cross-reference target of the components of a group object
        private FTComponent FindGroupCrossReferenceTarget(FTComponent group_comp, FTCircuit v_circ)
        {
            // Resolves each member's cross-reference id (`_f34d7_._f14d8_`) in `v_circ` and
            // returns the one target that all resolving members share. For example, members
            // referencing 5, 5 and an unresolved id give `FindComponent(5)`, while ids 5 and 7
            // resolving to different components give null. The result is also null when
            // `group_comp` is not a named root, `v_circ` is null, or no member resolves.
            try
            {
                FTComponent TopComp = null;

                if (group_comp.is_named_root_obj && v_circ != null)
                {
                    foreach (FTComponent comp in group_comp._f39a1_)
                    {
                        // Members that already have attached_object set are skipped and do not take part
                        // in the target check.
                        if (comp.attached_object == null)
                        {
                            // Make sure that the component has a reference to a cross-reference object
                            if (comp._f34d7_._f39ce_ && comp._f34d7_._f14d8_ > 0)
                            {
                                // Get the cross reference target of the component
                                var target = v_circ.FindComponent(comp._f34d7_._f14d8_);
                                // An id that does not resolve in `v_circ` is ignored. It is not
                                // counted as a mismatch.
                                if (target != null)
                                {
                                    if (TopComp == null)
                                    {
                                        TopComp = target;
                                    }
                                    else
                                    {
                                        // This compares references, so two distinct component
                                        // objects count as different targets.
                                        if (TopComp != target)
                                        {
                                            return null;    // error
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return TopComp;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Lays out automatic attribute labels for `comp_list` in up to three stages. When
        /// positions are not kept, the first stage resets the origin and extent of existing label
        /// texts. The second stage sets frame styles on linked texts and calls `ShowAttributeLabel`
        /// for each display entry. The last stage passes the connector lines gathered along the way
        /// to the line overload.
        /// </summary>
        public void _f2fd9_(FTCircuit.ComponentList<FTComponent> comp_list, FTProject prj, bool keep_existing_text_pos, bool add_new_text = true, bool remove_existing_text = false, bool RenumberLines = false, HashSet<string> exclude_attribs = null, bool include_valve_terminals = false)
        {
            try
            {
                // While `_f2db1_` is set, nothing is changed, not even `TerminatorGroupCache`.
                if (_f2db1_)
                {
                    return;
                }
                // Each run starts with an empty `TerminatorGroupCache`, so entries left from an
                // earlier run are not reused.
                FTComponent.TerminatorGroupCache.Clear();

                var auto_disp_list = FindCircuitAutoAttributeDisplay(prj);
                // With no display entries there is nothing to lay out, and the method ends without
                // further changes.
                if (auto_disp_list != null && auto_disp_list.Count > 0)
                {
                    // `v_circ` is null when `prj` is null. In the first loop, group roots then
                    // resolve to null and are skipped. In the second loop, group resolution is
                    // skipped and the target stays the component itself.
                    var v_circ = prj?._f43b6_(false);    // Get crossref circuit for later use

                    // Existing label texts get origin (-1,-1) and an empty extent only when
                    // `keep_existing_text_pos` is false.
                    if (!keep_existing_text_pos)
                    {
                        foreach (var comp in comp_list)
                        {
                            FTComponent target = comp;

                            // For group cross ref objects, find the topmost parent component
                            if (comp.is_named_root_obj /*group object*/ && comp.GroupParent == null)
                            {
                                // A group root whose members disagree on their target, or have
                                // none, gets null here and is skipped by the check below.
                                target = FindGroupCrossReferenceTarget(comp, v_circ);
                            }

                            // User components are skipped entirely. Note that `_f35a6_` is tested
                            // on the resolved target, not on `comp`.
                            if (target != null && !comp.IsUserComponent && target._f35a6_)
                            {
                                foreach (var disp in auto_disp_list)
                                {
                                    // Any attribute named in `exclude_attribs` is left untouched
                                    // in every pass.
                                    if (exclude_attribs != null && exclude_attribs.Contains(disp._f2e_))
                                    {
                                        continue;
                                    }
                                    // Texts of hidden display entries keep their current position.
                                    if (disp.show)
                                    {
                                        // A failure on one display entry is swallowed, so the
                                        // remaining entries and components are still processed.
                                        try
                                        {
                                            FTComponent text_comp = null;
                                            FTComponent.ComponentAttribute dki_attrib;
                                            // A non-component object that is not flagged _f3993_
                                            // takes its designation attribute from GetTypeAttribute instead
                                            // of from the target.
                                            if (comp.ClassType != FTObject.ObjectType.Component && !comp._f3993_ && (disp._f2e_ == FTConst.ObjectID))
                                            {
                                                dki_attrib = comp.GetTypeAttribute();
                                            }
                                            else
                                            {
                                                dki_attrib = disp.IsUserAttribute ? target._f34ec_(disp._f2e_) : target.DKI?._f3a08_(disp._f2e_);
                                            }
                                            // When `comp` is its own target, the attribute's own
                                            // text object `_f3970_` is used. For a group root with
                                            // a different target, `comp._f3918_` is called with
                                            // the attribute's ID to get the text held on `comp`.
                                            if (dki_attrib != null)
                                            {
                                                if (target == comp)
                                                {
                                                    text_comp = dki_attrib._f3970_;
                                                }
                                                else
                                                {
                                                    text_comp = comp._f3918_(dki_attrib.ID);
                                                }
                                            }
                                            else
                                            {
                                                // With no attribute found, only the designation
                                                // falls back to a text. For a plain component this
                                                // is `comp._f34ef_`; for a group root,
                                                // `comp._f3918_` is called with the target's ID.
                                                if (disp._f2e_ == FTConst.ObjectID)      // This refers to the designation attribute of the object
                                                {
                                                    if (target == comp)
                                                    {
                                                        text_comp = comp._f34ef_;
                                                    }
                                                    else
                                                    {
                                                        text_comp = comp._f3918_(target.ID);
                                                    }
                                                }
                                            }
                                            if (text_comp != null)
                                            {
                                                // When `comp._f35c2_` is set, the designation text
                                                // keeps its position; all other attribute texts
                                                // found here are reset.
                                                if ((disp._f2e_ != FTConst.ObjectID) || !comp._f35c2_)
                                                {
                                                    text_comp.GraphProps.origin = new PointD(-1, -1);
                                                    text_comp.GraphProps.extent = new SizeD();
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }

                    {
                        // The designation format is fetched once and reused for every `_f3586_`
                        // check in the loop.
                        var format = GetDesignationFormat(prj);

                        // Collects connector lines from all components when `RenumberLines` is
                        // set, so their labels are handled in a single call at the end.
                        var lines = new List<FTLine>();
                        foreach (var comp in comp_list)
                        {
                            // `target` is the component itself unless it is reassigned below for a
                            // group root.
                            FTComponent target = comp;
                            try
                            {
                                // handle existing custom designation text
                                if (comp.ClassType == FTObject.ObjectType.Text && comp.IsLinkedText && comp._f397a_ > 0)
                                {
                                    foreach (var disp2 in auto_disp_list)
                                    {
                                        if (exclude_attribs != null && exclude_attribs.Contains(disp2._f2e_))
                                        {
                                            continue;
                                        }
                                        // A linked text with more than or fewer than one link name
                                        // gets a frame style set by every non-excluded entry in
                                        // turn, so the last entry's style is the one kept. With
                                        // exactly one link name, only entries whose `_f2e_` ends
                                        // that name apply.
                                        if (comp.GraphProps.text_box.LinkNames.Length != 1 || comp.GraphProps.text_box.LinkNames[0].EndsWith(disp2._f2e_))
                                        {
                                            var co = comp.GraphProps;
                                            var style2 = disp2._f2dd3_;
                                            // A Default style is resolved per target: Rect when
                                            // `target._f3586_(format)` is true, None otherwise. An
                                            // explicit style is used as is.
                                            if (disp2._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                                            {
                                                if (target._f3586_(format))
                                                {
                                                    style2 = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                                                }
                                                else
                                                {
                                                    style2 = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                                                }
                                            }


                                            co.text_box._f2dd3_ = style2;
                                        }
                                    }
                                }
                            }
                            catch { }   // from old file versions

                            // For group cross ref objects, find the topmost parent component
                            if (comp.is_named_root_obj /*group object*/ && comp.GroupParent == null && !comp.IsUserComponent && v_circ != null)
                            {
                                // Unlike the first loop, group targets are resolved here only when
                                // v_circ is present and the comp is not flagged IsUserComponent.
                                target = FindGroupCrossReferenceTarget(comp, v_circ);
                            }
                            // This changes the target's DKI before any label is shown. For a group
                            // root, the change applies to the target found in `v_circ`.
                            if (include_valve_terminals)
                            {
                                if (target != null && target.DKI != null)
                                {
                                    target.DKI.IsLocal = true;
                                }
                            }

                            // A group root whose members have no common target has `target` null
                            // here and gets no labels.
                            if (target != null && target._f35a6_)
                            {

                                foreach (var disp2 in auto_disp_list)
                                {
                                    if (exclude_attribs != null && exclude_attribs.Contains(disp2._f2e_))
                                    {
                                        continue;
                                    }
                                    // A linked text bound to exactly this attribute already had
                                    // its frame style set above and gets no new label for it.
                                    if (comp.IsLinkedText && (comp.GraphProps.text_box.LinkNames.Length == 1 && comp.GraphProps.text_box.LinkNames[0].EndsWith(disp2._f2e_)))
                                    {
                                        continue;
                                    }

                                    var style2 = disp2._f2dd3_;
                                    // This resolves a Default style the same way as for linked
                                    // texts, using the format fetched above.
                                    if (disp2._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                                    {
                                        if (target._f3586_(format))
                                        {
                                            style2 = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                                        }
                                        else
                                        {
                                            style2 = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                                        }
                                    }

                                    // `comp` and `target` are passed separately; they differ only
                                    // for group roots that were resolved above.
                                    this.ShowAttributeLabel(comp, disp2._f2e_, disp2.IsUserAttribute, disp2.show, false, remove_existing_text, keep_existing_text_pos, true, style2, disp2.pos, target);
                                }

                                // When RenumberLines is set, lines on this component's connectors are
                                // gathered so their labels are placed in one pass afterwards.
                                if (RenumberLines)
                                {
                                    foreach (var conn in comp.GetAllConnectors())
                                    {
                                        if (conn.line != null)
                                        {
                                            lines.Add(conn.line);
                                        }
                                    }
                                }
                            }
                        }
                        // A line reached through connectors of more than one component is added
                        // once per connector. The lines are passed with `suppress_questionmark`
                        // set to true.
                        if (lines.Count > 0)
                        {
                            this._f2fd9_(lines, prj, keep_existing_text_pos, remove_existing_text, true);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Updates automatic attribute labels on lines. When a display entry is shown, an existing
        /// label text is made visible and the entry's style is applied unless it is Default. When
        /// the entry is not shown but `remove_existing_text` is set, the text is hidden instead.
        /// `ShowAttributeLabel` is then called for every non-excluded entry.
        /// </summary>
        public void _f2fd9_(List<FTLine> _f1634_, FTProject prj, bool keep_existing_text_pos = true, bool remove_existing_text = false, bool suppress_questionmark = true, HashSet<string> exclude_attribs = null, List<FTCircuit.AutoAttributeDisplay> include_attribs = null)
        {
            try
            {
                var format = GetDesignationFormat(prj);

                var auto_disp_list = FindCircuitAutoAttributeDisplay(prj);
                // The caller's `include_attribs` list is itself extended with the project's
                // entries and then used as the working list. Its own entries come first, and the
                // caller sees the added entries after the call.
                if (include_attribs != null)
                {
                    if (auto_disp_list != null)
                    {
                        include_attribs.AddRange(auto_disp_list);
                    }
                    auto_disp_list = include_attribs;
                }
                if (auto_disp_list != null && auto_disp_list.Count > 0)
                {
                    foreach (var line in _f1634_)
                    {
                        foreach (var disp in auto_disp_list)
                        {
                            // `def_style` starts as the entry's style. It changes only in the
                            // designation fallback below, where Default is resolved.
                            var def_style = disp._f2dd3_;
                            if (exclude_attribs != null && exclude_attribs.Contains(disp._f2e_))
                            {
                                continue;
                            }
                            // Applying `|` to two bools gives the same result as `||`. The block
                            // runs when the entry is shown or existing texts are to be removed.
                            if ((disp.show | remove_existing_text))
                            {
                                // User attributes are looked up on the line itself, others through
                                // `DKI`. A null `DKI` gives a null attribute, which leads to the
                                // fallback branch.
                                var dki_attrib = disp.IsUserAttribute ? line._f34ec_(disp._f2e_) : line.DKI?._f3a08_(disp._f2e_);
                                if (dki_attrib != null)
                                {
                                    if (dki_attrib._f3970_ != null)
                                    {
                                        try
                                        {
                                            var text = dki_attrib._f3970_;
                                            if (disp.show)
                                            {
                                                text.GraphProps.visible = true;

                                                // A Default style leaves the text's current frame
                                                // unchanged.
                                                if (def_style != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                                                {
                                                    text.GraphProps.text_box._f2dd3_ = def_style;
                                                }
                                            }
                                            else if (remove_existing_text)
                                            {
                                                text.GraphProps.visible = false;
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                else
                                {
                                    // With no attribute found, only the designation falls back to
                                    // the line's `_f34ef_` text. Here a Default style is resolved
                                    // to Rect or None by `line._f3586_(format)`, and that resolved
                                    // style is also what `ShowAttributeLabel` receives below.
                                    if (disp._f2e_ == FTConst.ObjectID)
                                    {
                                        if (disp._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                                        {
                                            if (line._f3586_(format))
                                            {
                                                def_style = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                                            }
                                            else
                                            {
                                                def_style = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                                            }
                                        }
                                        if (line._f34ef_ != null)
                                        {
                                            try
                                            {
                                                var text = line._f34ef_;
                                                if (disp.show)
                                                {
                                                    text.GraphProps.visible = true;

                                                    if (def_style != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                                                    {
                                                        text.GraphProps.text_box._f2dd3_ = def_style;
                                                    }
                                                }
                                                else if (remove_existing_text)
                                                {
                                                    text.GraphProps.visible = false;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                            // This call runs for each non-excluded entry, including entries that
                            // are neither shown nor removed. `def_style` is still the entry's own
                            // style unless it was resolved in the designation fallback.
                            this.ShowAttributeLabel(line, disp._f2e_, disp.IsUserAttribute, disp.show, true, remove_existing_text, keep_existing_text_pos, suppress_questionmark, def_style);
                        }
                    }
                }
            }
            catch { }   // from old file versions
        }
        //----------------------------------------
        public static void MoveObjects(FTCircuit.ComponentList<FTComponent> comp_list, PointD offset, bool exclude_drawing_frame = false)
        {
            // Shifts each component's origin by `offset` in place. When `exclude_drawing_frame` is
            // set, components whose `GraphProps.layer` is 0 or less stay where they are. An
            // exception stops the loop and leaves the components already processed moved.
            try
            {
                foreach (var comp in comp_list)
                {
                    if (!exclude_drawing_frame || comp.GraphProps.layer > 0)
                    {
                        comp.GraphProps.origin.Offset(offset);
                    }
                }
            }
            catch { }
        }
        //----------------------------------------
        //----------------------------------------
        public FTCircuit.ComponentList<FTComponent> _f2fda_(bool include_logo_box_comps)
        {
            // Works on a throwaway `FTCircuit` with copied layers and cloned components, then
            // filters it through `_f2fb7_`. It drops cross-reference objects that have
            // `attached_object` set, unlinks them from their group and owner, clears dangling
            // `GroupParent` links, and returns a fresh clone. The result is null when `_f2fb7_`
            // yields null or anything throws.
            try
            {
                FTCircuit copy = new FTCircuit((FTKB)null);
                // `Array.Clone` makes a shallow copy: the copy gets its own array, which holds the
                // same elements.
                copy.DrawingLayers.Layers = (FTCircuit.DrawingLayer[])this.DrawingLayers.Layers.Clone();
                copy.Components = this.Clone(true, false, true);
                copy.Components = copy._f2fb7_(false, false, include_logo_box_comps);
                if (copy.Components != null)
                {
                    // Items to drop are collected first and removed after the loop, so the
                    // collection is not changed while it is being enumerated.
                    List<FTComponent> removed = new List<FTComponent>();
                    foreach (var comp in copy.Components)
                    {
                        if (comp.attached_object != null && comp.is_cross_reference_object)
                        {
                            removed.Add(comp);
                        }
                        // `_f3a4a_` is cleared on every component of the copy, not only on the
                        // ones being removed.
                        comp._f3a4a_ = null;
                    }
                    foreach (var item in removed)
                    {
                        if (item.GroupParent != null && item.GroupParent.group_members != null)
                        {
                            item.GroupParent.group_members.Remove(item);
                        }
                        if (item._f397a_ > 0)
                        {
                            // The owner is looked up in the copy, so the item is removed from the
                            // copied owner's collection.
                            var owner = copy.FindComponent(item._f397a_);
                            if (owner != null && owner._f3979_ != null)
                            {
                                owner._f3979_.Remove(item);
                            }
                        }
                        copy.Components.Remove(item);
                    }
                    // clear group parents that are no longer part of the list
                    foreach (var item in copy.Components)
                    {
                        // A component whose group parent was removed above loses its `GroupParent`
                        // link, so no link points outside the list.
                        if (item.GroupParent != null && !copy.Components.Contains(item.GroupParent))
                        {
                            item.GroupParent = null;
                        }
                    }
                    // The caller receives a clone of the filtered copy rather than the copy's own
                    // list.
                    return copy.Clone(true, true, true);
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTComponent FindComponent(long id)  // fast
        {
            // Performs a keyed lookup through `ComponentDic`. The result is null when `Components`
            // is null, the id is absent, or the lookup throws.
            try
            {
                if (this.Components != null)
                {
                    FTComponent comp;
                    if (this.Components.ComponentDic.TryGetValue(id, out comp))
                    {
                        return comp;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTComponent FindComponent(string designation)  // slow
        {
            // Linear search in which the first match wins and components with `_f35fc_` set are
            // skipped. Trailing tab characters are trimmed before comparing, so "K1\t" finds a
            // component designated "K1". A null designation throws inside the try and yields null.
            try
            {
                if (this.Components != null)
                {
                    designation = designation.TrimEnd('\t');

                    foreach (var comp in this.Components)
                    {
                        if (!comp._f35fc_ && comp.designation == designation)
                        {
                            return comp;
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTConnector _ff5e_(long id)  // slow
        {
            // Returns the first connector, across all connectors of all components, whose ID
            // matches.
            try
            {
                if (this.Components != null)
                {
                    // The same list instance is passed to every `GetAllConnectors` call.
                    List<FTConnector> connectors = new List<FTConnector>();
                    foreach (var comp in this.Components)
                    {
                        foreach (FTConnector conn in comp.GetAllConnectors(connectors))
                        {
                            if (conn.ID == id)
                            {
                                return conn;
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTLine _ff5a_(long id)
        {
            // Lines are reached only through connectors, so a line not attached to any component's
            // connector is not found.
            try
            {
                if (this.Components != null)
                {
                    List<FTConnector> connectors = new List<FTConnector>();
                    foreach (var comp in this.Components)
                    {
                        foreach (FTConnector conn in comp.GetAllConnectors(connectors))
                        {
                            if (conn.line != null)
                            {
                                if (conn.line.ID == id)
                                {
                                    return conn.line;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTComponent FindStripByTerminal(long _fd4a_)
        {
            // Returns the first TerminalStrip component with a terminal whose `_fd4a_` matches.
            // Strips without a `TerminalStrip` object or terminal list are skipped.
            try
            {
                if (this.Components != null)
                {
                    foreach (var comp in this.Components)
                    {
                        if (
                            comp.ClassType == FTObject.ObjectType.TerminalStrip &&
                            comp.TerminalStrip != null &&
                            comp.TerminalStrip.terminals != null
                           )
                        {
                            foreach (var terminal in comp.TerminalStrip.terminals)
                            {
                                if (terminal._fd4a_ == _fd4a_)
                                {
                                    return comp;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        //----------------------------------------
        // also matches the formatted designation
        public FTComponent FindTerminalStrip(string designation, FTProject prj)
        {
            // This method has no try, so a null `Components` or an exception from
            // `GetDesignationFormat` propagates to the caller.
            DesignationFormat format = GetDesignationFormat(prj);
            foreach (var comp in this.Components)
            {
                if (comp.ClassType == FTObject.ObjectType.TerminalStrip)
                {
                    // When `_f34d7_._f39ce_` is set, the raw designation is compared first and
                    // then the result of `_f34e5_` with the project format, so either form
                    // matches. Otherwise only the raw designation is compared.
                    if (comp._f34d7_._f39ce_)
                    {
                        if (comp.designation == designation)
                        {
                            return comp;
                        }
                        else
                        {
                            var formatted = comp._f34e5_(format, true, "", "", "", "", "", "", _f2e30_);
                            if (formatted == designation)
                            {
                                return comp;
                            }
                        }
                    }
                    else
                    {
                        if (comp.designation == designation)
                        {
                            return comp;
                        }
                    }
                }
            }
            return null;
        }
        //----------------------------------------
        public FTComponent[] FindHarnesses(string designation)
        {
            // Collects every `_e16b_` component with exactly this designation. An empty result
            // comes back as null, not as an empty array.
            try
            {
                List<FTComponent> result = new List<FTComponent>();
                foreach (var comp in this.Components)
                {
                    if (comp.ClassType == FTObject.ObjectType._e16b_)
                    {
                        if (comp.designation == designation)
                        {
                            result.Add(comp);
                        }
                    }
                }
                return result.Count > 0 ? result.ToArray() : null;
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTComponent FindHarnessByCable(long _fd4a_)
        {
            // Returns the first `_e16b_` component whose `cables` include one with a matching
            // `_fd4a_`.
            try
            {
                if (this.Components != null)
                {
                    foreach (var comp in this.Components)
                    {
                        if (
                            comp.ClassType == FTObject.ObjectType._e16b_ &&
                            comp._e16b_ != null &&
                            comp._e16b_.cables != null
                           )
                        {
                            foreach (var cable in comp._e16b_.cables)
                            {
                                if (cable._fd4a_ == _fd4a_)
                                {
                                    return comp;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTComponent FindCableByWire(long line_ref_id)
        {
            // Returns the first Cable component with a wire whose `_f19be_` equals `line_ref_id`.
            try
            {
                if (this.Components != null)
                {
                    foreach (var comp in this.Components)
                    {
                        if (
                            comp.ClassType == FTObject.ObjectType.Cable &&
                            comp.Cable != null &&
                            comp.Cable.wires != null
                           )
                        {
                            foreach (var wire in comp.Cable.wires)
                            {
                                if (wire._f19be_ == line_ref_id)
                                {
                                    return comp;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        public FTComponent[] FindCablesByWire(long _f19be_)
        {
            // Unlike `FindCableByWire`, this returns every matching cable. A cable appears once
            // per matching wire, so it can occur several times in the result.
            try
            {
                List<FTComponent> result = new List<FTComponent>();
                foreach (var comp in this.Components)
                {
                    if (
                        comp.ClassType == FTObject.ObjectType.Cable &&
                        comp.Cable != null &&
                        comp.Cable.wires != null
                       )
                    {
                        foreach (var wire in comp.Cable.wires)
                        {
                            if (wire._f19be_ == _f19be_)
                            {
                                result.Add(comp);
                            }
                        }
                    }
                }
                if (result.Count > 0)
                {
                    return result.ToArray();
                }
            }
            catch { }
            return null;
        }
        //----------------------------------------
        // also matches the formatted designation
        public FTComponent FindHarness(string designation, FTProject prj)
        {
            // Applies the same matching rules as `FindTerminalStrip` to `_e16b_` components.
            DesignationFormat format = GetDesignationFormat(prj);
            foreach (var comp in this.Components)
            {
                if (comp.ClassType == FTObject.ObjectType._e16b_)
                {
                    if (comp._f34d7_._f39ce_)
                    {
                        if (comp.designation == designation)
                        {
                            return comp;
                        }
                        else
                        {
                            var formatted = comp._f34e5_(format, true, "", "", "", "", "", "", _f2e30_);
                            if (formatted == designation)
                            {
                                return comp;
                            }
                        }
                    }
                    else
                    {
                        if (comp.designation == designation)
                        {
                            return comp;
                        }
                    }
                }
            }
            return null;
        }
        //----------------------------------------
        public FTComponent[] _f2fdf_(long id)
        {
            // Returns all components whose `_f9de_` equals `id`, or null when there are none.
            // Exceptions are not caught.
            List<FTComponent> result = new List<FTComponent>();
            foreach (var comp in this.Components)
            {
                if (comp._f9de_ == id)
                {
                    result.Add(comp);
                }
            }

            if (result.Count > 0)
            {
                return result.ToArray();
            }
            return null;
        }
        //----------------------------------------
        public FTConnector[] _f2fe0_(long id)
        {
            // Collects connectors whose `_f3a98_` is set and has `_f110e_` equal to `id`. The
            // result is null when there are none.
            List<FTConnector> result = new List<FTConnector>();

            List<FTConnector> connectors = new List<FTConnector>();
            foreach (var comp in this.Components)
            {
                foreach (FTConnector conn in comp.GetAllConnectors(connectors))
                {
                    if (conn._f3a98_ != null && conn._f3a98_._f110e_ == id)
                    {
                        result.Add(conn);
                    }
                }
            }

            if (result.Count > 0)
            {
                return result.ToArray();
            }
            return null;
        }
        //----------------------------------------
        public FTObject _f2fe1_(long id)
        {
            FTComponent found;
            // Tries the component dictionary first, then scans the connectors. On each connector
            // the connector's own ID is checked before the ID of its line.
            if (Components.ComponentDic.TryGetValue(id, out found))
            {
                return found;
            }

            List<FTConnector> connectors = new List<FTConnector>();
            foreach (var comp in this.Components)
            {
                foreach (FTConnector conn in comp.GetAllConnectors(connectors))
                {
                    if (conn.ID == id)
                    {
                        return conn;
                    }
                    else
                    {
                        if (conn.line != null)
                        {
                            if (conn.line.ID == id)
                            {
                                return conn.line;
                            }
                        }
                    }
                }
            }
            return null;
        }
        //----------------------------------------
        public FTComponent.ComponentAttribute _f15a0_(long id, out FTObject ref_obj)
        {
            // For each component, its own attributes are searched first, then the attributes of
            // lines on its connectors, before moving to the next component. `ref_obj` receives the
            // owning component or line, and is null when nothing matches.
            List<FTConnector> connectors = new List<FTConnector>();
            foreach (var comp in this.Components)
            {
                foreach (var attrib in comp.AllAttributes)
                {
                    if (attrib.ID == id)
                    {
                        ref_obj = comp;
                        return attrib;
                    }
                }
                foreach (FTConnector conn in comp.GetAllConnectors(connectors))
                {
                    if (conn.line != null)
                    {
                        foreach (var attrib in conn.line.AllAttributes)
                        {
                            if (attrib.ID == id)
                            {
                                ref_obj = conn.line;
                                return attrib;
                            }
                        }
                    }
                }
            }
            ref_obj = null;
            return null;
        }
        //----------------------------------------
        public Bitmap _f2fe2_(Graphics g, int w, int h, double zoom)
        {
            // The value returned by `_f2f44_(false)` decides at the end whether `_f2f46_` runs: it
            // runs only when that value was false.
            var previous_state = this._f2f44_(false);

            Bitmap image = null;
            try
            {
                var hidden_items = new List<FTComponent>();
                var hidden_frames = new List<FTComponent.ComponentGraphics.LayerInfo>();
                foreach (var item in this.Components)
                {
                    // Visible linked texts that have `attached_object` set are hidden for the
                    // render. They are recorded so that exactly those are made visible again.
                    if (item.IsLinkedText && item.attached_object != null)
                    {
                        if (item.GraphProps.visible)
                        {
                            hidden_items.Add(item);
                            item.GraphProps.visible = false;
                        }
                    }
                }

                // The finally block restores visibility even when `GetBitmap` throws.
                try
                {
                    image = GetBitmap(g, w, h, -1, zoom, false, 0, true, null, null);
                }
                finally
                {
                    // Restore values before return!
                    foreach (var item in hidden_items)
                    {
                        item.GraphProps.visible = true;
                    }
                    foreach (var item in hidden_frames)
                    {
                        item.visible = false;
                    }
                }
            }
            catch { }

            // This runs after the catch, so the state is handled even when rendering failed.
            if (!previous_state)
            {
                _f2f46_();
            }

            return image;
        }
        //----------------------------------------
        public Bitmap GetBitmap(Graphics g, int w, int h, double zoom, bool update_circ = true)
        {
            // All the short `GetBitmap` overloads end in the ten-argument one, passing -1 for
            // `_fc96_` and null for the project.
            return GetBitmap(g, w, h, -1, zoom, false, 0, update_circ, null, null);
        }
        /// <summary>
        /// With no Graphics and a zoom of 0.0, the image is scaled to fit a bitmap of `w` by `h`.
        /// </summary>
        public Bitmap GetBitmap(int w, int h, int pixel_format)
        {
            return GetBitmap((Graphics)null, w, h, 0.0, false, pixel_format, (BackgroundWorker)null);
        }
        /// <summary>
        /// The bitmap size is the circuit's real extent as given by `ToRectangle`.
        /// </summary>
        public Bitmap GetBitmap(int pixel_format)
        {
            var rect = this.GetRealExtent().ToRectangle();
            return GetBitmap((Graphics)null, rect.Width, rect.Height, 0.0, false, pixel_format, (BackgroundWorker)null);
        }
        public Bitmap GetBitmap(Graphics g, int w, int h, double zoom, bool force_width, int pixel_format, BackgroundWorker background_worker)
        {
            return GetBitmap(g, w, h, -1, zoom, force_width, pixel_format, true, null, background_worker);
        }
        
        /// <summary>
        /// Renders the circuit into a new white bitmap. Width and height come from `w` and `h`,
        /// from the Graphics clip bounds, or from the circuit extent. A zoom above 0 is used as a
        /// fixed scale; otherwise the extent is fitted inside the target with a 1-unit margin and
        /// centred, and `DrawPage` paints it. Returns null when `Components` is null, `DrawPage`
        /// fails, or anything throws.
        /// </summary>
        public Bitmap GetBitmap(Graphics g, int w, int h, long _fc96_, double zoom, bool force_width, int pixel_format, bool update_circ, FTProject prj, BackgroundWorker background_worker)
        {
            if (this.Components != null)
            {
                try
                {
                    // Without a Graphics, a `w` or `h` below 1 means both are taken from the real
                    // extent.
                    if (g == null && (w < 1 || h < 1))
                    {
                        var rect = this.GetRealExtent().ToRectangle();
                        w = rect.Width;
                        h = rect.Height;
                    }

                    // Any size that is still below 1 falls back to the visible clip size of the
                    // Graphics.
                    int width = (w < 1 ? (int)g.VisibleClipBounds.Width : w);
                    int height = (h < 1 ? (int)g.VisibleClipBounds.Height : h);

                    var filter = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                    filter._f37c9_ = true;
                    // The extent is computed with every `ExtentOptions` flag and `_f37c9_` set. It
                    // drives both the scale and the offset.
                    RectangleD extent = this.GetRealExtent(_fc96_, filter);

                    // `force_width` keeps the width and derives the height from the extent's
                    // aspect ratio. For example, width 800 with an extent 400 wide and 100 high
                    // gives height 200.
                    if (force_width)
                    {
                        height = (int)(width * extent.Height / extent.Width);
                    }

                    double scale = 1.0;
                    double margin = 0.0;

                    Rectangle target = new Rectangle(0, 0, width, height);

                    // A positive zoom is used directly as the scale, with no margin and no
                    // fitting.
                    if (zoom > 0.0)
                    {
                        scale = zoom;
                    }
                    else
                    {
                        margin = 1;
                        // Inflating by -1 shrinks the target by 1 on each side: an 800 x 200
                        // target becomes 798 x 198 at (1,1).
                        target.Inflate((int)(-margin), (int)(-margin));

                        // An extent under 1 unit in either dimension uses scale 1 instead of
                        // dividing by that small size.
                        if (extent.Height < 1.0 || extent.Width < 1.0)
                        {
                            scale = 1.0;
                        }
                        else
                        {
                            // The fit scale is the smaller of the two ratios. Example: a target of
                            // 798 x 198 and an extent of 400 x 100 give min(1.98, 1.995) = 1.98.
                            scale = Math.Min(target.Height / extent.Height, target.Width / extent.Width);
                        }
                    }

                    //----------------------------------------
                    var image = (pixel_format < 1 ? new Bitmap(width, height) : new Bitmap(width, height, SharedResources.BitsToPixelFormat(pixel_format)));

                    // Disposing the Graphics leaves the bitmap intact for return. The offset
                    // centres the scaled extent in the target. Continuing the example with extent
                    // origin (0,0) and margin 1: horizontally -(1/1.98 + (798 - 792)/1.98/2) ≈
                    // -2.02, and vertically -(1/1.98) ≈ -0.505.
                    using (Graphics graphics = Graphics.FromImage(image))
                    {
                        //---
                        graphics.Clear(Color.White);
                        //---
                        SizeD offset = new SizeD(
                            -(margin / scale - extent.X + (target.Width - extent.Width * scale) / scale / 2.0),
                            -(margin / scale - extent.Y + (target.Height - extent.Height * scale) / scale / 2.0));

                        // An empty circuit yields a plain white bitmap. Drawing uses 99% of the
                        // scale, leaving a little slack inside the target.
                        if (this.Components.Count > 0)
                        {
                            // The bitmap is not returned on failure, so it is disposed here.
                            if (!DrawPage(graphics, _fc96_, offset, scale * 0.99, false, false, prj, null, background_worker))
                            {
                                image.Dispose();
                                return null;
                            }
                        }
                    }
                    return image;
                }
                catch
                {
                }
            }
            return null;
        }
        //----------------------------------------
        private static bool _feca_(FTComponent comp, long id)
        {
            // Accepts a component when its `GraphProps.visible` is true and `Marked` is false.
            return comp.GraphProps.visible && !comp.Marked;
        }
        //----------------------------------------
        public bool DrawPage(Graphics g, long _fdd4_, SizeD offset, double zoom_factor,bool show_selection, bool use_drawing_cache, System.ComponentModel.BackgroundWorker background_worker)
        {
            // Forwards to the nine-argument `DrawPage`, passing null for both the project and the
            // following argument.
            return DrawPage(g, _fdd4_, offset, zoom_factor, show_selection, use_drawing_cache,null,null,background_worker) ;
        }
        //----------------------------------------
        public bool DrawPage(Graphics g, long _fdd4_, SizeD offset, double zoom_factor,bool show_selection, bool use_drawing_cache, FTProject prj,bool _f2587_, System.ComponentModel.BackgroundWorker background_worker)
        {
            // Passes `prj` through and null for the following argument.
            return DrawPage(g, _fdd4_, offset, zoom_factor, show_selection, use_drawing_cache, prj, null, background_worker);
        }
        //----------------------------------------
    }
}
