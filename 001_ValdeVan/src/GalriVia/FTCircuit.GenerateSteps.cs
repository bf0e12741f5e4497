/*
 * Regenerates the generated tables of a circuit's component list. RunGenerationSteps first drops
 * table frames left from an earlier run, then passes the list through a fixed chain of steps, each
 * receiving the list the previous one returned; a null from any step aborts the run. The
 * switching-element step creates a placeholder table for each qualifying electric label, fills an
 * XML template with that component's contact entries, renders it into a small circuit and hands it
 * to _f3054_, which fits the rendered frame over the placeholder. The frame is flagged _f3997_ and
 * the placeholder's _f3978_ points to it; the next run reads these two links to decide which
 * frames to remove. Errors inside a step are caught, so a failing component is skipped and the
 * rest still run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using GalriVia.ListAndTables;

namespace GalriVia
{
    public partial class FTCircuit
    {

        /// <summary>
        /// Returns the rebuilt list, or null when a step returns null, for example after
        /// cancellation in the switching-table step. changed comes from the net change in component
        /// count and may also be set by ApplyTables through its ref parameter. Callers should use
        /// the returned list rather than comps, because every step may replace it.
        /// </summary>
        public static ComponentList<FTComponent> RunGenerationSteps(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, FTComponent[] selected_comps, out bool changed, Dictionary<string, List<XMLInOut.DkiDbStruct>> dki_db, SharedResources.LanguageTable translations, Hashtable object_ids, double contact_image_font_size, BackgroundWorker worker, IFlexListAdapterFactory flexListAdapterFactory)
        {
            // changed starts false so an early null return or a caught exception reports no
            // change.
            changed = false;

            // When no id map is given it is built once here and shared by every step; a project
            // with a circuit tree collects the ids for ref_circ, otherwise the circuit alone does.
            if (object_ids is null)
            {

                if (prj is not null && prj.circuit_tree is not null)
                {

                    object_ids = prj.CollectObjectIDs(ref_circ);
                }
                else
                {

                    object_ids = ref_circ.CollectObjectIDs();
                }
            }

            // Taken before any removal, so the final comparison sees only the net effect: removing
            // three old frames and adding three new ones leaves the count equal and changed false
            // unless ApplyTables sets it.
            int count_before = comps.Count;

            try
            {
                // Collects the IDs of frames that must survive: an owner whose text box has
                // _f3692_ set, a linked frame in _f3978_ and a TableLink with update false keeps
                // that frame as it is.
                Dictionary<long, bool> kept_tables = new Dictionary<long, bool>();

                foreach (FTComponent comp in comps)
                {

                    if (comp.GraphProps.text_box is not null)
                    {
                        if (comp.GraphProps.text_box._f3692_ is true)
                        {
                            if (comp._f3978_ is not null)
                            {
                                if (comp.GraphProps.text_box.TableLink is not null)
                                {
                                    if (comp.GraphProps.text_box.TableLink.update is false)
                                    {
                                        kept_tables[comp._f3978_.ID] = true;
                                    }
                                }
                            }
                        }
                    }
                }

                {
                    // Frames flagged _f3997_ that are not kept are gathered first and removed
                    // afterwards, because removing from comps while iterating it would break the
                    // enumeration.
                    List<FTComponent> _l_real_tables = new List<FTComponent>();

                    foreach (FTComponent comp in comps)
                    {

                        if (comp._f3997_ is true && kept_tables.ContainsKey(comp.ID) is false)
                        {

                            _l_real_tables.Add(comp);
                        }
                    }

                    foreach (FTComponent comp in _l_real_tables)
                    {

                        // The frame's group members leave comps together with it, so the cells
                        // rendered with the frame go away too; they stay in the frame's own
                        // group_members list.
                        if (comp.group_members is not null)
                        {
                            foreach (FTComponent to in comp.group_members)
                            {

                                comps.Remove(to);
                            }
                        }

                        comps.Remove(comp);

                        // Unlinking from the parent group keeps the parent from pointing at a
                        // removed frame; _f3054_ adds the new frame to the same parent again.
                        if (comp.GroupParent is not null)
                        {
                            comp.GroupParent.group_members.Remove(comp);
                        }
                    }
                }


                // The steps run in this fixed order, each on the list returned by the one before;
                // a null from any step returns null for the whole run and the partial list is
                // dropped.
                comps = _f3046_(comps, ref_circ, prj, object_ids, translations, worker);
                if (comps is null)
                {

                    return null;
                }

                comps = BuildCableMaps(comps, ref_circ, prj, object_ids, translations, worker);
                if (comps is null)
                {

                    return null;
                }

                comps = BuildCableLists(comps, ref_circ, prj, object_ids, translations, worker);
                if (comps is null)
                {

                    return null;
                }

                comps = BuildConnectionLists(comps, ref_circ, prj, selected_comps, object_ids, translations, worker);
                if (comps is null)
                {

                    return null;
                }

                // Switching-element tables; this step returns null only when the worker asks for
                // cancellation.
                comps = _f3055_(comps, ref_circ, prj, object_ids, translations, contact_image_font_size, worker);

                if (comps is null)
                {

                    return null;
                }

                comps = RenderFlexLists(comps, ref_circ, prj, dki_db, object_ids, translations, worker, flexListAdapterFactory);
                if (comps is null)
                {

                    return null;
                }

                comps = ApplyTables(comps, ref_circ, prj, object_ids, translations, ref changed, worker);
                if (comps is null)
                {

                    return null;
                }

                if (comps.Count != count_before)
                {

                    changed = true;
                }
            }
            catch
            {

            }

            // After an exception this is the list from the last step that finished, with changed
            // as it was at that point.
            return comps;
        }

        /// <summary>
        /// Takes a circuit rendered from a table XML and fits it to the owner comp. The component
        /// flagged _f3993_ becomes the frame, text cells get _f368c_ by the rules below, and all
        /// rendered components are appended to new_comps with the frame linked to the owner.
        /// Without a flagged component nothing is added and the owner stays unlinked.
        /// </summary>
        private static void _f3054_(FTCircuit ref_circ, ComponentList<FTComponent> new_comps, FTComponent comp, double scale_x, double scale_y, FTCircuit table_circ, bool ellipsis)
        {
            table_circ.file_name = ref_circ.file_name + ".table_tmp";
            FTComponent _l_s_f = null;

            foreach (FTComponent c in table_circ.Components)
            {

                // If several components carry _f3993_, the last one becomes the frame.
                if (c._f3993_ is true)
                {

                    _l_s_f = c;
                }
                else if (c.ClassType == FTObject.ObjectType.Text
                    && c.GraphProps.text_box is not null)
                {

                    string content_info = c.GetAttributeValue("content-info");

                    // _f368c_ is set for text with no content-info, or whose content-info refers
                    // to none of user-attribute, designation, description or text; the
                    // designation, description and text cases leave it clear.
                    if (string.IsNullOrEmpty(content_info) == true
                        || (content_info.Contains(".user-attribute[") == false && content_info.Contains(".designation") == false
                        && content_info.Contains(".description") == false && content_info.Contains(".text") == false))
                    {

                        c.GraphProps.text_box._f368c_ = true;
                    }
                    else if (content_info.Contains(".user-attribute[") is true)
                    {

                        try
                        {
                            // The content-info is split on dots: "[O12;O15].user-attribute[Foo]"
                            // gives "[O12;O15]" and "user-attribute[Foo]", from which attr_name
                            // "Foo" is cut. A name containing a dot splits differently, fails the
                            // EndsWith check and leaves the flag clear.
                            string[] _l_s = content_info.Split(".".ToCharArray());

                            if (_l_s[1].StartsWith("user-attribute[") is true && _l_s[1].EndsWith("]") is true)
                            {
                                string attr_name = _l_s[1].Substring("user-attribute[".Length);
                                attr_name = attr_name.Substring(0, attr_name.Length - 1);

                                // The three DKI attribute names never set the flag.
                                if (attr_name != FTConst.DKIIdentCode1 && attr_name != FTConst.DKIIdentCode2 && attr_name != FTConst.DKIDescription)
                                {

                                    string[] ids = null;

                                    // A part starting with "[O" holds several IDs separated by
                                    // ';', otherwise it is a single ID. Each ID loses its first
                                    // character before parsing, so "O12" becomes 12; IDs that do
                                    // not parse or are not found in ref_circ are skipped.
                                    if (_l_s[0].StartsWith("[O") is true)
                                    {

                                        ids = _l_s[0].Trim("[]".ToCharArray()).Split(';');
                                    }
                                    else
                                    {

                                        ids = new string[] { _l_s[0] };
                                    }

                                    if (ids is not null)
                                    {

                                        foreach (string _l_i in ids)
                                        {

                                            if (long.TryParse(_l_i.Substring(1), out long u_id) is true)
                                            {

                                                FTComponent u_comp = ref_circ.FindComponent(u_id);
                                                if (u_comp is not null)
                                                {

                                                    FTComponent.ComponentAttribute attr = u_comp._f34ec_(attr_name);

                                                    // _f368c_ is also set when the attribute is missing
                                                    // and FTConst.IsApplicationUri accepts its name.
                                                    if ((attr is not null && attr._f3971_ == true) || (attr is null && FTConst.IsApplicationUri(attr_name) == true))
                                                    {

                                                        c.GraphProps.text_box._f368c_ = true;

                                                        // One matching component is enough; the remaining
                                                        // IDs are not checked.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            if (_l_s_f is not null)
            {

                // Every rendered component takes the owner's layer and, when the owner is
                // selected, its selected state.
                foreach (FTComponent c in table_circ.Components)
                {
                    if (c.ClassType == FTObject.ObjectType.Text
                        && c.GraphProps.text_box is not null)
                    {

                        c.GraphProps.text_box.ellipsis = true;
                    }

                    if (comp.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {

                        c.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                    }

                    // Origin, extent, _f247_, _f248_ and rotation are copied into their
                    // before-move fields, so each new component starts with matching pairs of
                    // values.
                    c.GraphProps._f3603_ = c.GraphProps.origin;
                    c.GraphProps._f3604_ = c.GraphProps.extent;
                    c.GraphProps._f3611_ = c.GraphProps._f247_;
                    c.GraphProps._f3612_ = c.GraphProps._f248_;
                    c.GraphProps.rotation_before_move = c.GraphProps.rotation;

                    c.GraphProps.layer = comp.GraphProps.layer;
                }

                RectangleD real_extent = _l_s_f.GraphProps.GetRealExtent();

                // The stored width is replaced by the real extent only when they differ by more
                // than 5.0 units; a difference of 3.0 keeps the stored width.
                if (Math.Abs(_l_s_f.GraphProps.extent.Width - real_extent.Width) > 5.0)
                {

                    _l_s_f.GraphProps.extent.Width = real_extent.Width;
                }


                // _f3997_ is the flag RunGenerationSteps looks for when it removes old frames on
                // the next run.
                _l_s_f._f3997_ = true;
                _l_s_f._f127b_ = false;
                // The owner is aligned to the frame size divided by its scale: a frame 200 wide
                // with scale_x 2.0 gives the owner a width of 100, so after scaling both cover the
                // same area.
                comp.GraphProps.AlignTextTo(new RectangleD(0.0, 0.0, _l_s_f.GraphProps.extent.Width / scale_x,
                    _l_s_f.GraphProps.extent.Height / scale_y));

                // The owner's height is read after AlignTextTo has resized the owner, so the placement
                // below uses the new size.
                double comp_height = comp.GraphProps.extent.Height;

                // _f39a6_ is applied to the frame with the signs of the owner's _f247_ and _f248_,
                // the owner's rotation and the frame's own centre, before the frame is moved.
                _l_s_f._f39a6_(_l_s_f, Math.Sign(comp.GraphProps._f247_), Math.Sign(comp.GraphProps._f248_), comp.GraphProps.rotation,
                    _l_s_f.GraphProps.center.X, _l_s_f.GraphProps.center.Y, true, true);
                // The frame's origin goes to the owner's scaled top-left corner: owner centre
                // (300, 200), width 100, height 40 and scale 2.0 give (200, 160).
                _l_s_f.GraphProps.MoveOrigin(comp.GraphProps.center.X - (comp.GraphProps.extent.Width / 2.0) * scale_x,
                    comp.GraphProps.center.Y - (comp_height / 2.0) * scale_y);

                _l_s_f.GraphProps.layer = comp.GraphProps.layer;


                // A transparent owner with a non-black text colour passes that colour to the
                // frame; otherwise the frame keeps its rendered colour.
                if (FTCompare.AreColorsSame(comp.GraphProps.color, Color.Transparent)
                    && comp.GraphProps.text_box is not null
                    && FTCompare.AreColorsSame(comp.GraphProps.text_box.color, Color.Black) is false)
                {

                    _l_s_f.GraphProps.color = comp.GraphProps.text_box.color;
                }

                new_comps.AddRange(table_circ.Components);

                // The owner is linked to its frame. The stale-table check at the top of RunGenerationSteps
                // reads this link.
                comp._f3978_ = _l_s_f;

                // A grouped owner puts the frame into the same group, matching RunGenerationSteps,
                // which takes old frames out of their parent groups.
                if (comp.GroupParent is not null)
                {
                    _l_s_f.GroupParent = comp.GroupParent;
                    comp.GroupParent.group_members.Add(_l_s_f);
                }
            }
        }

        /// <summary>
        /// Creates and renders switching-element tables. The first pass makes sure each qualifying
        /// electric label has a table component, creating one only while ref_circ._f2db2_ is true,
        /// and sets its visibility; the second pass renders each visible table of that kind already
        /// in comps. Placeholders and rendered components gather in new_comps and join comps only
        /// at the end, so a placeholder created here is rendered on a later run. Returns null only
        /// on cancellation.
        /// </summary>
        private static ComponentList<FTComponent> _f3055_(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, Hashtable object_ids, SharedResources.LanguageTable translations,
            double font_size, BackgroundWorker worker)
        {
            try
            {

                ComponentList<FTComponent> new_comps = new ComponentList<FTComponent>();
                // The visibility of every existing label table follows this circuit flag, and new
                // tables are created only while it is true.
                bool _l_s_f_visible = ref_circ._f2db2_;

                foreach (FTComponent comp in comps)
                {

                    try
                    {

                        // Only components whose _f3a3c_ has _f3967_ set, and whose virtual
                        // connector is an electric label, get a table.
                        if (comp._f3a3c_ is not null && comp._f3a3c_._f3967_ is true)
                        {

                            FTConnector label_conn = comp.GetVirtualConnector();

                            if (label_conn is not null && label_conn.ConnectionType == FTObject.SymbolType.ElectricLabel)
                            {

                                FTComponent _l_s_f_sw_t_comp = label_conn._f3a9a_;

                                if (_l_s_f_sw_t_comp is not null)
                                {
                                    // A table with a negative origin coordinate is moved next to
                                    // its component: _f2e21_ computes a point from the component
                                    // and the table is shifted 30 units left of it.
                                    if (_l_s_f_sw_t_comp.GraphProps.origin.X < 0.0 || _l_s_f_sw_t_comp.GraphProps.origin.Y < 0.0)
                                    {

                                        _l_s_f_sw_t_comp.GraphProps.origin = _f2e21_(comps, comp, 0.5, 1.0, 0.0, 20.0, 0, 1);
                                        _l_s_f_sw_t_comp.GraphProps.origin.X -= 30.0;
                                    }

                                    _l_s_f_sw_t_comp.GraphProps.visible = _l_s_f_visible;
                                }
                                else
                                {

                                    if (_l_s_f_visible is true)
                                    {

                                        // A new placeholder is a 10 by 10 table; its size comes
                                        // from the rendered frame through AlignTextTo in _f3054_
                                        // once it is rendered.
                                        _l_s_f_sw_t_comp = new FTComponent(FTObject.ObjectType.Table, null, false);

                                        _l_s_f_sw_t_comp.GraphProps.origin = _f2e21_(comps, comp, 0.5, 1.0, 0.0, 20.0, 0, 1);
                                        _l_s_f_sw_t_comp.GraphProps.origin.X -= 30.0;

                                        _l_s_f_sw_t_comp.GraphProps.extent.Width = 10.0;
                                        _l_s_f_sw_t_comp.GraphProps.extent.Height = 10.0;

                                        // With _f2e4b_ false the table goes on the circuit's
                                        // current layer, otherwise on the owner's layer.
                                        _l_s_f_sw_t_comp.GraphProps.layer = ref_circ.DrawingLayers._f2e4b_ is false
                                            ? ref_circ.DrawingLayers.currentLayer : comp.GraphProps.layer;

                                        string[] text_lines = new string[] { comp.designation + "SwitchingElementsTable" };
                                        _l_s_f_sw_t_comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
                                            text_lines, SharedResources.default_font, font_size, FontStyle.Regular, 0.0, Color.Black,
                                            FTComponent.ComponentGraphics.TextAlignHor.Center, FTComponent.ComponentGraphics.TextAlignVer.Top,
                                            FTComponent.ComponentGraphics.FTTextBox.TextType.SwitchingElementsTable);

                                        _l_s_f_sw_t_comp.GraphProps.text_box.SwitchingElementsTable._f241_ = font_size;
                                        // The table and the label connector are linked both ways;
                                        // the second pass reads attached_object to reach the
                                        // connector and its component.
                                        _l_s_f_sw_t_comp.GraphProps.text_box.LinkIds = new long[] { label_conn.ID };

                                        new_comps.Add(_l_s_f_sw_t_comp);
                                        label_conn._f3a9a_ = _l_s_f_sw_t_comp;
                                        _l_s_f_sw_t_comp.attached_object = label_conn;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }


                // Renders each visible text box flagged _f35ce_ that has switching-table settings;
                // a failure inside one table skips only that table.
                foreach (FTComponent switching_elements_table_comp in comps)
                {

                    try
                    {

                        if (switching_elements_table_comp.GraphProps.visible is true
                            && switching_elements_table_comp.GraphProps.text_box is not null
                            && switching_elements_table_comp.GraphProps.text_box._f35ce_ is true
                            && switching_elements_table_comp.GraphProps.text_box.SwitchingElementsTable is not null)
                        {

                            // Cancellation returns null, which makes RunGenerationSteps stop and return null
                            // as well.
                            if (worker is not null && worker.CancellationPending is true)
                            {

                                return null;
                            }

                            SwitchingTableSettings switching_elements_table = switching_elements_table_comp.GraphProps.text_box.SwitchingElementsTable;

                            List<string> contact_lines = new List<string>();
                            // A table not attached to a connector renders with an empty contact
                            // list.
                            object para = switching_elements_table_comp.attached_object;

                            if (para is FTConnector)
                            {

                                FTConnector _l_s_f_conn = ((FTConnector)para);
                                FTComponent _l_s_f_para_comp = _l_s_f_conn.component;

                                if (_l_s_f_para_comp._f3a45_ is not null && _l_s_f_para_comp._f3a45_.Entries is not null)
                                {

                                    int entry_count = 0;

                                    foreach (FTComponent.SwitchingTableInfo.SwitchingTableEntry entry in _l_s_f_para_comp._f3a45_.Entries)
                                    {

                                        // The sort key is pin1 lower-cased, zero-padded to eight
                                        // digits when it is a whole number: "3" becomes "00000003"
                                        // and sorts before "00000012", where the plain strings
                                        // "12" and "3" would sort the other way.
                                        string _l_s_f_pins = entry.pin1.ToLower();

                                        if (int.TryParse(_l_s_f_pins, out int pin_number) is true)
                                        {

                                            _l_s_f_pins = string.Format("{0:D8}", pin_number);
                                        }

                                        string _l_s_s_pin1 = entry.pin1, _l_s_s_pin2 = entry.pin2, _l_s_s_pin3 = entry.pin3,
                                            _l_s_s_link = entry._f39e7_, _l_s_s_other_descr = entry._f406_;

                                        // A contact line holds eight tab-separated fields: sort
                                        // key, designation, other description, pin1, pin2, pin3,
                                        // link and the _fd4a_ value; the writer below reads fields
                                        // 2 to 7 back by position.
                                        string contact_line = _l_s_f_pins + "\t" +
                                            TrimTabs(_l_s_f_para_comp.designation) + "\t" +
                                            TrimTabs(_l_s_s_other_descr) + "\t" +
                                            _l_s_s_pin1 + "\t" +
                                            _l_s_s_pin2 + "\t" +
                                            _l_s_s_pin3 + "\t" +
                                            _l_s_s_link + "\t" +
                                            entry._fd4a_.ToString();

                                        // Angle brackets become '-', and ampersands and double
                                        // quotes are escaped, because these values are written
                                        // into the XML attributes.
                                        contact_line = contact_line.Replace("<", "-");
                                        contact_line = contact_line.Replace(">", "-");
                                        contact_line = contact_line.Replace("&", "&amp;");
                                        contact_line = contact_line.Replace("\"", "&quot;");

                                        contact_lines.Add(contact_line);
                                        entry_count++;
                                    }

                                    // A component with an empty entry list, or with none at all,
                                    // hides its table and skips rendering.
                                    if (entry_count >= 1)
                                    {
                                    }
                                    else
                                    {

                                        contact_lines.Add("zzz" + "\t" + _l_s_f_para_comp.designation + "\t" + FTConst._f4013_ + "\t#\t#\t#\t#");

                                        switching_elements_table_comp.GraphProps.visible = false;
                                        continue;
                                    }
                                }
                                else
                                {

                                    switching_elements_table_comp.GraphProps.visible = false;
                                    continue;
                                }
                            }

                            // Sorting whole lines orders contacts by the sort key first, then by
                            // the component designation.
                            contact_lines.Sort();

                            // Absolute values keep the export scales positive when the table is
                            // mirrored with a negative _f247_ or _f248_.
                            double scale_x = Math.Abs(switching_elements_table_comp.GraphProps._f247_);
                            double scale_y = Math.Abs(switching_elements_table_comp.GraphProps._f248_);
                            // The template is rewritten line by line into an in-memory XML: its
                            // styles section is dropped, a styles section built from the table
                            // settings is written before the tables section, and the table element
                            // gets scale attributes and the contacts.
                            string[] xml_lines = SharedResources.ReadInstallFileLines(Path.Combine(SharedResources.tpl_path, "contact-image.xml"));

                            int line_index = 0;
                            FTCircuit _l_s_f_tbl_circuit = null;

                            using (MemoryStream xml_stream = new MemoryStream())
                            {

                                using (StreamWriter s_w = new StreamWriter(xml_stream))
                                {
                                    bool _l_b_s_flag = false;
                                    string line = xml_lines[line_index];

                                    // The loop ends only after copying a plain line that is the
                                    // template's last; the other branches read the next line
                                    // without a bounds check, so a template ending inside the
                                    // styles section or on a table line throws and that table is
                                    // skipped.
                                    while (true)
                                    {

                                        // Lines from the styles section start through its closing
                                        // </section> are skipped and not written.
                                        if (_l_b_s_flag is true && line.Contains("</section>") is true)
                                        {
                                            _l_b_s_flag = false;
                                            line_index++;
                                            line = xml_lines[line_index];
                                        }
                                        else if (_l_b_s_flag is true || line.Contains("<section type=\"styles\"") is true)
                                        {

                                            _l_b_s_flag = true;
                                            line_index++;
                                            line = xml_lines[line_index];
                                        }
                                        else
                                        {

                                            if (line.Contains("~"))
                                            {

                                                // Only the first ~ token in a line is looked up;
                                                // every occurrence of that token is replaced by its
                                                // translation from TransProg.
                                                Match _l_s_f_match = System.Text.RegularExpressions.Regex.Match(line, @"(~\w*)");
                                                if (_l_s_f_match.Success && _l_s_f_match.Groups.Count > 1)
                                                {

                                                    line = line.Replace(_l_s_f_match.Groups[1].ToString(), GalriVia.SharedResources.TransProg(_l_s_f_match.Groups[1].ToString()));
                                                }
                                            }

                                            if (line.Contains("<section type=\"tables\""))
                                            {
                                                // Two styles, "link" and "conn-descr", are written
                                                // with the same font, fixed height 8, style and
                                                // colours; colours are eight-digit ARGB hex, so
                                                // opaque black becomes #FF000000.
                                                s_w.WriteLine("<section type=\"styles\">");

                                                StringBuilder sb = new StringBuilder();
                                                s_w.Write("<style name=\"link\" ");

                                                sb.Append("font=\"" + switching_elements_table.font_name + "\" ");
                                                sb.Append("height=\"8\" ");
                                                sb.Append("style=\"" + XMLInOut.FontStyleToString(switching_elements_table._f242_) + "\" ");
                                                sb.Append("color=\"" + string.Format("#{0:X8}", switching_elements_table._f243_.ToArgb()) + "\" ");
                                                sb.Append("grid-color=\"" + string.Format("#{0:X8}", switching_elements_table._f244_.ToArgb()) + "\" ");

                                                s_w.Write(sb);
                                                s_w.WriteLine("/>");

                                                sb = new StringBuilder();
                                                s_w.Write("<style name=\"conn-descr\" ");

                                                sb.Append("font=\"" + switching_elements_table.font_name + "\" ");
                                                sb.Append("height=\"8\" ");
                                                sb.Append("style=\"" + XMLInOut.FontStyleToString(switching_elements_table._f242_) + "\" ");
                                                sb.Append("color=\"" + string.Format("#{0:X8}", switching_elements_table._f243_.ToArgb()) + "\" ");
                                                sb.Append("grid-color=\"" + string.Format("#{0:X8}", switching_elements_table._f244_.ToArgb()) + "\" ");

                                                s_w.Write(sb);
                                                s_w.WriteLine("/>");

                                                s_w.WriteLine("</section>");
                                                s_w.WriteLine(line);

                                                line_index++;
                                                line = xml_lines[line_index];
                                            }
                                            else if (line.Contains("<table "))
                                            {

                                                double cell_space = 1.0;
                                                double line_space = 1.0;
                                                // Font scale is the table's font size over the base
                                                // height 8, applied to both export scales: font size
                                                // 10 at scale 1.0 gives exp-scale-x 1.25.
                                                double font_scale = switching_elements_table._f241_ / 8.0;

                                                // SharedResources._f138_ is the format provider, so
                                                // the numbers are formatted by it rather than by the
                                                // current culture.
                                                line = line.Replace("<table ", "<table " +
                                                    string.Format(SharedResources._f138_, "exp-scale-x=\"{0}\" exp-scale-y=\"{1}\" line-space=\"{2}\" cell-space=\"{3}\" ", scale_x * font_scale,
                                                    scale_y * font_scale, line_space, cell_space));

                                                s_w.WriteLine(line);

                                                if (contact_lines is not null && contact_lines.Count > 0)
                                                {

                                                    s_w.WriteLine("<contacts>");

                                                    for (int _l_s_i = 0; _l_s_i < contact_lines.Count; _l_s_i++)
                                                    {

                                                        string[] fields = contact_lines[_l_s_i].Split('\t');
                                                        // Lines with fewer than eight fields are skipped;
                                                        // each line built above has eight unless a value
                                                        // holds a tab.
                                                        if (fields.Length > 7)
                                                        {

                                                            s_w.WriteLine("<contact type=\"" + fields[2] +
                                                                "\" pin1=\"" + fields[3] + "\" pin2=\"" + fields[4] + "\" pin3=\"" + fields[5] +
                                                                "\" link=\"" + fields[6] + "\" link-refs=\"" + fields[7] + "\" />");
                                                        }
                                                    }

                                                    s_w.WriteLine("</contacts>");
                                                }

                                                line_index++;
                                                line = xml_lines[line_index];
                                            }
                                            else
                                            {

                                                s_w.WriteLine(line);

                                                if ((line_index = line_index + 1) >= xml_lines.Length)
                                                {

                                                    break;
                                                }

                                                line = xml_lines[line_index];
                                            }
                                        }
                                    }

                                    // The flush must come before rewinding, or the renderer reads
                                    // an incomplete stream; rendering stays inside the writer's
                                    // using block because disposing the StreamWriter also closes
                                    // xml_stream.
                                    s_w.Flush();

                                    xml_stream.Position = 0;

                                    FTTable.TableRenderer renderer = new FTTable.TableRenderer();
                                    // A null rendered stream, or data that does not open, leaves
                                    // the circuit null and the table is not placed.
                                    MemoryStream rendered_stream = renderer._f6754_(xml_stream, false);

                                    if (rendered_stream is not null)
                                    {

                                        XMLInOut xml_in = new XMLInOut(null);

                                        xml_in._f4886_ = true;
                                        xml_in._f4882_ = true;

                                        if (xml_in.OpenInputFromData(rendered_stream) is true)
                                        {

                                            _l_s_f_tbl_circuit = xml_in.ReadCircuitFile((string)null, (string)null);
                                        }
                                    }
                                }
                            }

                            if (_l_s_f_tbl_circuit is not null)
                            {

                                // The rendered circuit is fitted onto the table, and its
                                // components go into new_comps.
                                _f3054_(ref_circ, new_comps, switching_elements_table_comp, scale_x, scale_y, _l_s_f_tbl_circuit, false);
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // New components are appended only here, so the loops above never see the list
                // they iterate change.
                if (new_comps.Count > 0)
                {

                    comps.AddRange(new_comps);
                }
            }
            catch
            {

            }

            return comps;
        }

        /// <summary>
        /// Returns the component's translated DKI description when it has one; otherwise follows
        /// _f34d7_._f14d8_ through object_ids to another component and asks it the same way,
        /// repeating along the chain. Returns an empty string when the chain ends, the ID is not a
        /// component in the map, or an exception occurs.
        /// </summary>
        private static string GetComponentDescription(FTComponent comp, Hashtable object_ids, SharedResources.LanguageTable translations)
        {

            try
            {

                if (string.IsNullOrEmpty(comp.DKI.description) is false)
                {

                    return comp.DKI.GetDescription(translations);
                }

                if (comp._f34d7_._f14d8_ > 0 && object_ids.ContainsKey(comp._f34d7_._f14d8_) is true
                    && object_ids[comp._f34d7_._f14d8_] is FTComponent)
                {

                    return GetComponentDescription((FTComponent)object_ids[comp._f34d7_._f14d8_], object_ids, translations);
                }
            }
            catch
            {

            }

            return "";
        }

        /// <summary>
        /// Returns an empty string for null or empty input; only leading and trailing tabs are
        /// removed, and a tab inside the text stays.
        /// </summary>
        private static string TrimTabs(string str)
        {

            if (string.IsNullOrEmpty(str))
            {

                return "";
            }

            return str.Trim(new char[] { '\t' });
        }
    }
}
