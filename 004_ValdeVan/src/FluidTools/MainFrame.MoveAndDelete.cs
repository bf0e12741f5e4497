/*
 * Handles two jobs in the main window: moving components while keeping their links to global
 * (virtual-circuit) objects, and copying and saving circuits. RepointGlobalObjectReferences
 * renumbers the incoming global objects inside a throw-away project and rewrites path strings that
 * name changed designations. It then builds a designation map of the destination's virtual-circuit
 * components plus the incoming globals, and uses FindGlobalObject to fix numeric references and
 * linked texts, adding matched objects to the destination virtual circuit as needed. Saving runs
 * from AskToSaveBeforeClose or _f1d38_ to the save-as dialog (_f1d34_) or to conversion into
 * project format (_f1d3e_, _f1d39_, _f1d3f_), which renames the old file to a backup. The _f240_
 * flag is set while these save routines run and cleared when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;


namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region Menu Items Handling

        /// <summary>
        /// Repoints references held by objects_to_be_moved so they resolve to global objects of
        /// Project. Nothing happens when Project or glob_objs is null. old_global_objects is filled
        /// as an output, keyed by designation, with every incoming global object. The work runs in
        /// three stages: renumber a copy context and patch path strings, build glob_map, then fix
        /// numeric IDs and linked texts. Later stages read what earlier stages wrote to the moved
        /// objects and to prj_vcirc.
        /// </summary>
        public void RepointGlobalObjectReferences(GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> objects_to_be_moved,
            GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> glob_objs,
            GalriVia.FTProject Project,
            Dictionary<string, GalriVia.FTComponent> old_global_objects)
        {
            // The empty catch ends the whole method on the first unhandled exception, and nothing
            // already changed on the moved objects is rolled back.
            try
            {
                if (Project != null && glob_objs != null)
                {
                    // Maps designation to component. Entries from the destination virtual circuit
                    // go in first, and incoming globals are added only for designations not yet
                    // present. If both sides have "X1", for example, glob_map["X1"] is the
                    // destination's component.
                    Dictionary<string, GalriVia.FTComponent> glob_map = new Dictionary<string, GalriVia.FTComponent>();

                    // With false, a missing virtual circuit is not created here. Later it may be
                    // created lazily by FindGlobalObject, which takes prj_vcirc by ref.
                    GalriVia.FTCircuit prj_vcirc = Project._f43b6_(false);
                    // With no existing virtual circuit, the renumbering stage is skipped and
                    // glob_map starts empty, so only the incoming globals are found through it.
                    if (prj_vcirc != null)
                    {
                        // A failure inside renumbering is swallowed here. The glob_map fill below
                        // still runs, so the later stages continue with whatever designations the
                        // objects have at that point.
                        try
                        {
                            // Make other components in the move (selected + those attached) use the new global
                            // objects containing all the global objects and not only those in the selected area
                            // engineering may not be perfect, but should work in most cases
                            Dictionary<string, long> old_indexes = new Dictionary<string, long>();
                            // The two maps are chained as new_indexes[old_indexes[d]]: old
                            // designation to ID, then the ID to the designation it carries after
                            // renumbering. If an ID is absent from new_indexes, the lookup throws
                            // KeyNotFoundException, which the per-object catch below absorbs.
                            Dictionary<long, string> new_indexes = new Dictionary<long, string>();

                            // If two global objects share a designation, the later one's ID
                            // overwrites the earlier entry.
                            foreach (GalriVia.FTComponent go in glob_objs)
                            {
                                old_indexes[go.designation] = go.ID;
                            }

                            GalriVia.FTCircuit glob_circ;
                            {
                                // A throw-away project is built around the global objects only.
                                // Passing it through UpdateAutomaticData gives them fresh IDs and designations
                                // without touching Project.
                                GalriVia.FTProject tmp_prj = new GalriVia.FTProject("tmp");

                                // standard global objects are never altered (no changes to project file format)
                                // non-standard global objects are identical only in designation
                                GalriVia.FTCircuit tmp_circ = new GalriVia.FTCircuit(_f132f_, glob_objs);

                                tmp_prj.circuit_tree = new GalriVia.FTTreeNode(null);
                                tmp_prj.circuit_tree.AddCircuitToTree(tmp_circ);
                                glob_circ = tmp_prj._f43b6_(true);
                                // The ID loop after UpdateAutomaticData reads go.ID from the items
                                // of glob_objs. The renumbering is therefore expected to act on
                                // these component objects themselves, not on detached copies.
                                glob_circ.Components = glob_objs;

                                // assuming addressing support variables are the same
                                tmp_prj.circuit_tree.designation_format = Project.circuit_tree.designation_format.Clone();
                                // The tree root takes its designation format and the three values
                                // after it from Project's tree, so the renumbering sees the
                                // destination's root settings.
                                tmp_prj.circuit_tree._f1292_ = Project.circuit_tree._f1292_;
                                tmp_prj.circuit_tree._f1293_ = Project.circuit_tree._f1293_;
                                tmp_prj.circuit_tree._f1294_ = Project.circuit_tree._f1294_;

                                // The circuit-level settings come from the circuit of the active
                                // view (_f1aca_). If there is no active view, this line throws and
                                // the inner catch skips the rest of the renumbering.
                                tmp_circ.designation_format = _f1aca_._fdac_.designation_format.Clone();
                                tmp_circ._f1292_ = _f1aca_._fdac_._f1292_;
                                tmp_circ._f1293_ = _f1aca_._fdac_._f1293_;
                                tmp_circ._f1294_ = _f1aca_._fdac_._f1294_;

                                // The virtual circuit gets the destination virtual circuit's
                                // format and values, so new designations follow the destination's
                                // scheme for global objects.
                                glob_circ.designation_format = prj_vcirc.designation_format.Clone();
                                glob_circ._f1292_ = prj_vcirc._f1292_;
                                glob_circ._f1293_ = prj_vcirc._f1293_;
                                glob_circ._f1294_ = prj_vcirc._f1294_;

                                // _f2e3c_ runs before UpdateAutomaticData, so the tree is set up before the
                                // renumbering pass reads it.
                                tmp_prj._f2e3c_(tmp_prj.circuit_tree);
                                // Every format and value copied above is already assigned when
                                // this runs, so whatever the renumbering reads from tmp_prj
                                // reflects Project and prj_vcirc rather than defaults.
                                UpdateAutomaticData(tmp_prj);

                                // newly created ids
                                foreach (GalriVia.FTComponent go in glob_objs)
                                {
                                    // This must run after UpdateAutomaticData. If it ran before, the keys
                                    // would be the old IDs and the lookup at line 98 would match
                                    // the designation to itself.
                                    new_indexes[go.ID] = go.designation;
                                }

                                // Paths name a global object as "<VirtualObjects>.<designation>".
                                // If "X1" was renamed "X2", a path ending in "<VirtualObjects>.X1"
                                // is rewritten to end in "<VirtualObjects>.X2". String.Replace
                                // changes every occurrence in the string, not only the tail.
                                string go_sep = GalriVia.FTConst.VirtualObjects;

                                // fix IDs for those attached to movables, that we do not move too
                                foreach (GalriVia.FTComponent movo in objects_to_be_moved)
                                {
                                    // An exception for one moved object stops the designation loop
                                    // only for that object; the remaining objects are still
                                    // processed.
                                    try
                                    {
                                        foreach (string od in old_indexes.Keys)
                                        {
                                            // Designations that came out of renumbering unchanged
                                            // are skipped, so their paths stay as they are.
                                            if (od != new_indexes[old_indexes[od]])
                                            {
                                                // designation could be the same, but ID different, there could be changes
                                                // in global objects, we cannot export/import them from/to the changing project
                                                if (movo._f35ad_ && movo._f34d7_._f1d2b_.EndsWith(go_sep + "." + od))
                                                {
                                                    movo._f34d7_._f1d2b_
                                                        = movo._f34d7_._f1d2b_.Replace(go_sep + "." + od,
                                                            go_sep + "." + new_indexes[old_indexes[od]]);
                                                }
                                                // The same rule applies to the second path
                                                // (_f1d2c_), which is guarded by _f35fc_. This
                                                // pairing also appears in the ID fix-up stage below.
                                                if (movo._f35fc_ && movo._f1d2c_.EndsWith(go_sep + "." + od))
                                                {
                                                    movo._f1d2c_
                                                        = movo._f1d2c_.Replace(go_sep + "." + od,
                                                            go_sep + "." + new_indexes[old_indexes[od]]);
                                                }

                                                // should never happen (PLC belongs to only one terminal)
                                                if (movo.ClassType == GalriVia.FTObject.ObjectType.Cable
                                                    && movo.Cable != null
                                                    && !string.IsNullOrEmpty(movo.Cable.DefaultText)
                                                    && movo.Cable.DefaultText.EndsWith(go_sep + "." + od))
                                                {
                                                    movo.Cable.DefaultText
                                                        = movo.Cable.DefaultText.Replace(go_sep + "." + od,
                                                            go_sep + "." + new_indexes[old_indexes[od]]);
                                                }

                                                // should never happen (connection terminal is of that other movo)
                                                if (movo.ClassType == GalriVia.FTObject.ObjectType._e165_
                                                    && movo._e165_ != null
                                                    && !string.IsNullOrEmpty(movo._e165_._f1080_)
                                                    && movo._e165_._f1080_.EndsWith(go_sep + "." + od))
                                                {
                                                    movo._e165_._f1080_
                                                        = movo._e165_._f1080_.Replace(go_sep + "." + od + ".",
                                                            go_sep + "." + new_indexes[old_indexes[od]] + ".");
                                                }

                                                // The link name is patched only for linked texts
                                                // that have exactly one link. The pattern includes
                                                // the trailing dot, so it matches attribute paths
                                                // such as "<VirtualObjects>.X1.Voltage", which
                                                // becomes "<VirtualObjects>.X2.Voltage".
                                                if (movo.ClassType == GalriVia.FTObject.ObjectType.Text
                                                    && movo.IsLinkedText && movo.GraphProps.text_box.LinkNames != null
                                                    && movo.GraphProps.text_box.LinkNames.Length == 1)
                                                {
                                                    string text = movo.GraphProps.text_box.LinkNames[0];
                                                    if (text.Contains(go_sep + "." + od + "."))
                                                    {
                                                        movo.GraphProps.text_box.LinkNames[0]
                                                            = text.Replace(go_sep + "." + od + ".",
                                                                go_sep + "." + new_indexes[old_indexes[od]] + ".");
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
                            // remove duplicates from global, overwriting from the circuit being moved
                        }
                        catch
                        {
                        }

                        // This fill runs whether or not the renumbering succeeded. Duplicate
                        // designations in the virtual circuit leave the last one in the map.
                        foreach (GalriVia.FTComponent od in prj_vcirc.Components)
                        {
                            glob_map[od.designation] = od;
                        }
                    }

                    // all global objs in circuit need to be in project some components might depend on them
                    foreach (GalriVia.FTComponent god in glob_objs)
                    {
                        // component of a circuit being moved, overrides the destination tree structure component that otherwise has not been moved
                        old_global_objects[god.designation] = god;
                        // The destination entry is kept on a designation clash, while
                        // old_global_objects above always takes the incoming object. The two maps
                        // can therefore disagree for the same designation.
                        if (!glob_map.ContainsKey(god.designation))
                        {
                            glob_map[god.designation] = god;
                        }
                    }

                    // exported global objects are not in list anymore fix attachment paths to be preserved
                    {
                        // objects being moved, that have been not modified above
                        HashSet<long> moved_set = new HashSet<long>();
                        // References to IDs in this set are left untouched, because the referenced
                        // object moves along with the referencing one.
                        foreach (GalriVia.FTComponent movo in objects_to_be_moved)
                        {
                            moved_set.Add(movo.ID);
                        }

                        foreach (GalriVia.FTComponent movo in objects_to_be_moved)
                        {
                            // The branches form an else-if chain, so an object that satisfies the
                            // first branch never reaches the second or the cable and connection
                            // branches. Only positive IDs are treated as references.
                            if (movo._f35ad_ && movo._f34d7_._f14d8_ > 0 && !moved_set.Contains(movo._f34d7_._f14d8_))
                            {
                                long go_ID = movo._f34d7_._f14d8_;
                                string go_full_path = movo._f34d7_._f1d2b_;

                                // The lookup tries the ID first and then the path. prj_vcirc is
                                // passed by ref, so a virtual circuit created inside is reused by
                                // later calls and by the linked-text pass.
                                GalriVia.FTComponent go = FindGlobalObject(Project, ref prj_vcirc, glob_map, go_ID, go_full_path);
                                if (go != null)
                                {
                                    movo._f34d7_._f14d8_ = go.ID;
                                }
                                else
                                {
                                    // -1 is stored when nothing is found. The same value is passed
                                    // to FindGlobalObject as the ID when only a path is known.
                                    movo._f34d7_._f14d8_ = -1;
                                }
                            }
                            else if (movo._f35fc_ && movo._f9de_ > 0 && !moved_set.Contains(movo._f9de_))
                            {
                                long go_ID = movo._f9de_;
                                string go_full_path = movo._f1d2c_;

                                GalriVia.FTComponent go = FindGlobalObject(Project, ref prj_vcirc, glob_map, go_ID, go_full_path);
                                if (go != null)
                                {
                                    movo._f9de_ = go.ID;
                                }
                                else
                                {
                                    movo._f9de_ = -1;
                                }
                            }
                            else if (movo.ClassType == GalriVia.FTObject.ObjectType.Cable)
                            {
                                // A cable is matched by its DefaultText path alone. If the found
                                // object has harness info (_e16b_), one HarnessCable entry
                                // carrying the cable's ID is appended. No existing entry is
                                // checked, so each call adds another entry.
                                if (movo.Cable != null && !string.IsNullOrEmpty(movo.Cable.DefaultText))
                                {
                                    string go_full_path = movo.Cable.DefaultText;

                                    GalriVia.FTComponent go = FindGlobalObject(Project, ref prj_vcirc, glob_map, -1, go_full_path);
                                    if (go != null)
                                    {
                                        if (go._e16b_ != null)
                                        {
                                            GalriVia.FTComponent.HarnessInfo.HarnessCable conn
                                                = new GalriVia.FTComponent.HarnessInfo.HarnessCable();

                                            conn._fd4a_ = movo.ID;

                                            go._e16b_.cables.Add(conn);
                                        }
                                    }
                                }
                            }
                            else if (movo.ClassType == GalriVia.FTObject.ObjectType._e165_ && movo._e165_ != null
                                && !string.IsNullOrEmpty(movo._e165_._f1080_))
                            {
                                string go_full_path = movo._e165_._f1080_;

                                // The return value is discarded. The call matters only because a
                                // glob_map hit is added to the destination virtual circuit.
                                FindGlobalObject(Project, ref prj_vcirc, glob_map, -1, go_full_path);
                            }
                        }

                        // This second pass runs after the ID fix-ups, so prj_vcirc may now hold
                        // global objects that FindGlobalObject added. Texts ending in ObjectID can
                        // then match those objects.
                        foreach (GalriVia.FTComponent movo in objects_to_be_moved)
                        {
                            if (movo.ClassType == GalriVia.FTObject.ObjectType.Text
                                && movo.IsLinkedText && movo.GraphProps.text_box.LinkNames != null
                                && movo.GraphProps.text_box.LinkNames.Length == 1
                                && movo.ClassType == GalriVia.FTObject.ObjectType.Text)
                            {
                                string text = movo.GraphProps.text_box.LinkNames[0];
                                if (text.Contains(GalriVia.FTConst.VirtualObjects))
                                {
                                    int bgo_idx = text.IndexOf(GalriVia.FTConst.VirtualObjects + ".");
                                    // The index must be greater than zero, so a text that begins
                                    // with the VirtualObjects segment is left alone. Once an ID is
                                    // resolved, or even when none is found, the link name is
                                    // rebuilt with the destination root text as prefix. For
                                    // example, "OldRoot.<VirtualObjects>.X2.Voltage" becomes
                                    // "<Project root text>.<VirtualObjects>.X2.Voltage".
                                    if (bgo_idx > 0)
                                    {
                                        // Whole-object links are resolved against the destination
                                        // virtual circuit. Attribute links are resolved against
                                        // the incoming globals, which carry the renumbered
                                        // designations when renumbering ran.
                                        if (text.EndsWith(GalriVia.FTConst.ObjectID))
                                        {
                                            // A text ending in ObjectID is bound to the whole
                                            // global object, which is searched among the
                                            // destination's virtual-circuit components.
                                            foreach (GalriVia.FTComponent go in (prj_vcirc != null ? prj_vcirc.Components : new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>()))
                                            {
                                                if (text.EndsWith(GalriVia.FTConst.VirtualObjects + "." + go.designation + "." + GalriVia.FTConst.ObjectID))
                                                {
                                                    movo.GraphProps.text_box.LinkIds[0] = go.ID;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The attribute name is the part after the last dot.
                                            // For "Root.<VirtualObjects>.X2.Voltage" that is
                                            // "Voltage", and the object whose designation is "X2"
                                            // is the match.
                                            int aidx = text.LastIndexOf(".");
                                            string attr = text.Substring(aidx + 1);

                                            foreach (GalriVia.FTComponent go in glob_objs)
                                            {
                                                if (text.EndsWith(GalriVia.FTConst.VirtualObjects + "." + go.designation + "." + attr))
                                                {
                                                    // The DKI attribute's ID is used first. If there is
                                                    // no DKI attribute, the ID from _f351b_ is used, but
                                                    // only when it is positive. When neither succeeds,
                                                    // the search goes on to the remaining global
                                                    // objects.
                                                    GalriVia.FTComponent.ComponentAttribute dki_atr = go.DKI.GetAttribute(attr);
                                                    if (dki_atr != null)
                                                    {
                                                        movo.GraphProps.text_box.LinkIds[0] = dki_atr.ID;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        long atr_id = go._f351b_(attr);
                                                        if (atr_id > 0)
                                                        {
                                                            movo.GraphProps.text_box.LinkIds[0] = atr_id;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // would be nice to remove mention of god from circuit being moved
                                        // in case it owns the god, it does not matter
                                        movo.GraphProps.text_box.LinkNames[0] = Project.circuit_tree.text
                                            + "." + text.Substring(bgo_idx);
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

        /// <summary>
        /// Resolves a global object in a fixed order: by ID across Project, then by path as a
        /// harness, then as a terminal strip, then by the path's local part in go_mapping. The ID
        /// search runs even when go_ID is -1. A go_mapping hit is put into the project's virtual
        /// circuit if it is not already there. Returns null when every step fails or go_full_path
        /// is null.
        /// </summary>
        static GalriVia.FTComponent FindGlobalObject(GalriVia.FTProject Project, ref GalriVia.FTCircuit prj_vcirc,
            Dictionary<string, GalriVia.FTComponent> go_mapping, long go_ID, string go_full_path)
        {
            GalriVia.FTCircuit circ;
            GalriVia.FTComponent go = Project.FindComponent(go_ID, out circ);
            if (go != null)
            {
                return go;
            }

            go = Project.FindHarness(go_full_path, out circ);
            if (go != null)
            {
                return go;
            }

            go = Project.FindTerminalStrip(go_full_path, out circ);
            if (go != null)
            {
                return go;
            }

            if (go_full_path != null)
            {
                // The local key is everything after "<VirtualObjects>.". For example,
                // "Root.<VirtualObjects>.X1" gives "X1". When the segment is absent or starts at
                // index 0, the whole path is used as the key.
                string go_local_path = go_full_path;
                if (go_full_path.Contains(GalriVia.FTConst.VirtualObjects))
                {
                    int bgo_idx = go_full_path.IndexOf(GalriVia.FTConst.VirtualObjects + ".");
                    if (bgo_idx > 0)
                    {
                        go_local_path = go_full_path.Substring(bgo_idx + GalriVia.FTConst.VirtualObjects.Length + 1);
                    }
                }

                GalriVia.FTComponent ngo;
                if (go_mapping.TryGetValue(go_local_path, out ngo))
                {
                    // The virtual circuit is created only here, on the first mapping hit, and is
                    // handed back to the caller through the ref parameter.
                    if (prj_vcirc == null)
                    {
                        prj_vcirc = Project._f43b6_(true);
                    }
                    // The ID check keeps repeated lookups of the same object from adding it to the
                    // virtual circuit twice.
                    if (prj_vcirc.FindComponent(ngo.ID) == null)
                    {
                        prj_vcirc.Components.Add(ngo);
                    }
                    return ngo;
                }
            }

            return null;
        }

        // Events handlers

        public void MenuItemCopy_Click(object sender, EventArgs e)
        {
            // The first branch needs an active drawing view with a circuit. A view that has _f14_
            // set, or whose page format has the WBT_NOEDIT bit, makes the handler return without
            // doing anything.
            if (_f1aca_ != null && _f1aca_._fdac_ != null)
            {
                if (_f1aca_._fdac_._f14_ || (_f1aca_._fdac_._f26b1_.pageFormat & GalriVia._f34b1_.WBT_NOEDIT) != 0)
                {
                    return;
                }
                // The delete action depends on the child window's mode. One mode deletes the
                // circuit's selection, and the other mode goes through partsListCtrl with tab as
                // separator and Encoding.Default.
                if (_f1aca_._fdce_ == DrawingView.ViewKind._f23d5_)
                {
                    CopySelectionToClipboard(_f1aca_._fdac_);
                }
                else if (_f1aca_._fdce_ == DrawingView.ViewKind._e48_)
                {
                    _f1aca_.partsListCtrl._f4ddb_(null, false, false, '\t', true, Encoding.Default);
                }
                // _f1aeb_ runs after the mode check even when the view kind matches neither mode.
                _f1aeb_();
            }
            else if (ActiveMdiChild != null && ActiveMdiChild == libraryWindow)
            {
                // The library branch is taken only when the library window is the active MDI child
                // and HasSymbolsToDelete reports a selection.
                if (libraryWindow.HasSymbolsToDelete())
                {
                    // The list created here is replaced at once by CollectSelectedComponents, so
                    // its contents are never used.
                    GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> checked_components
                        = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
                    checked_components = libraryWindow.CollectSelectedComponents();
                    // This is the same call CopySelectionToClipboard makes, with the
                    // circuit-specific values replaced: no circuit, no layers, unit 1.0, both
                    // flags false and ID -1.
                    _f1d12_((GalriVia.FTCircuit)null,
                        checked_components,
                        (GalriVia.FTCircuit.DrawingLayer[])null,
                        1.0d,
                        false,
                        false,
                        -1);
                    _f1aeb_();
                }
            }
        }

        /// <summary>
        /// Repeats the read-only and WBT_NOEDIT guard, so a direct call on such a circuit does
        /// nothing. After _f1d12_ has run, every drawing view gets _fe58_, but only views showing
        /// this circuit get _fe59_.
        /// </summary>
        public void CopySelectionToClipboard(GalriVia.FTCircuit circ)
        {
            if (circ._f14_ || (circ._f26b1_.pageFormat & GalriVia._f34b1_.WBT_NOEDIT) != 0)
            {
                return;
            }
            GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> objects = circ._f2fda_(true);

            _f1d12_(circ, objects, circ.DrawingLayers.Layers, circ.basic_unit, circ._f2db5_, circ._f2db7_, circ.ID);

            foreach (DrawingView cw in DrawingViews)
            {
                cw._fe58_();
                if (cw._fdac_ == circ)
                {
                    cw._fe59_(_fe55_);
                }
            }
        }

        #endregion

        #region Save And Open

        /// <summary>
        /// Returns true when the window may close and false to keep it open. It returns true
        /// without a prompt when _f2f49_ is false or _f14_ is set, when more than one view shows
        /// the circuit, or when the circuit belongs to a project. Otherwise No allows the close,
        /// Cancel blocks it, and Yes returns the result of _f1d38_. An exception yields false.
        /// </summary>
        public bool AskToSaveBeforeClose(DrawingView child_wnd)
        {
            try
            {
                if (!child_wnd._fdac_._f2f49_ || child_wnd._fdac_._f14_)
                {
                    return true;
                }
                DrawingView[] views = FindWindowsByCircuit(child_wnd._fdac_);
                if (views != null && views.Length > 1)
                {
                    return true;
                }
                if (_f1456_(child_wnd._fdac_) != null)
                {
                    return true;
                }
                DialogResult rt = _fd00_(GalriVia.SharedResources.TransProg("~QuestionSaveChanges")
                    + "\n\n" + child_wnd._fdac_.description + " (" + child_wnd._fdac_.file_name + ")", AppName,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (rt == DialogResult.Cancel)
                {
                    return false;
                }
                if (rt == DialogResult.No)
                {
                    return true;
                }
                return _f1d38_(child_wnd._fdac_, false);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Save-as path. Circuits with both _f2dc7_ and _f2f3d_ set go to conversion with save_as
        /// true, before _f240_ is touched. Otherwise _f240_ stays set until the method finishes,
        /// and true is returned only after a successful write.
        /// </summary>
        bool _f1d34_(GalriVia.FTCircuit circ)
        {
            if (circ._f2dc7_ && circ._f2f3d_)
            {
                return _f1d3e_(circ, true);
            }
            _f240_ = true;
            try
            {
                // The previous file name is kept because circ.file_name is changed later. Its lock
                // is released only after the user confirms the dialog.
                string _flocalname = circ.file_name;
                var saveDialog = new GalriVia.UIFileDialog(
                        new GalriVia.XMLInOut.GetBitmapFromFileDelegate(new GalriVia.XMLInOut(_f132f_)._f3c82_),
                        true, "");

                // The extension comparison ignores case. "a.circ" is offered unchanged, "a.frm"
                // becomes "a.circ", and "a.xyz" becomes "a.xyz.circ".
                if (Path.GetExtension(circ.file_name).ToUpperInvariant() == ".CIRC")
                {
                    saveDialog.SaveFile.FileName = circ.file_name;
                }
                else if (Path.GetExtension(circ.file_name).ToUpperInvariant() == ".FRM")
                {
                    saveDialog.SaveFile.FileName = Path.ChangeExtension(circ.file_name, ".circ");
                }
                else
                {
                    saveDialog.SaveFile.FileName = circ.file_name + ".circ";
                }
                saveDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                saveDialog._f2370_ = _f1aa9_._f2370_;
                saveDialog.SaveFile.AddExtension = true;
                saveDialog.SaveFile.DefaultExt = "circ";
                saveDialog.SaveFile.Filter = GalriVia.SharedResources.TransProg("~FileTypeCircuitFiles")
                    + " (*.circ)|*.circ|"
                    + GalriVia.SharedResources.TransProg("~FileTypeAllFiles")
                    + "|*.*";

                DialogResult rt = saveDialog.ShowDialog(this);
                string fname = saveDialog.SaveFile.FileName;
                // The dialog's _f2370_ setting is copied back to the options even when the dialog
                // is cancelled.
                _f1aa9_._f2370_ = saveDialog._f2370_;
                saveDialog.Dispose();

                if (rt == DialogResult.OK)
                {
                    // The lock release and window close happen before writing, and only after OK.
                    // A cancelled dialog leaves both untouched.
                    ReleaseFileLock(_flocalname);
                    CloseEditorWindows(fname, circ);

                    GalriVia.XMLInOut ioapi = new GalriVia.XMLInOut(_f132f_);
                    ioapi.creator_app = AppName;
                    ioapi.creator_version = _f1a2e_;

                    GalriVia.FTProject Project = _f1456_(circ);

                    // The description is renamed only when it still equals the old file's base
                    // name. For example, "Pump" saved as "Valve.circ" becomes "Valve", and _f2f50_
                    // is given the old and new names. Those names are prefixed with the tree path
                    // when the circuit is found in its project; otherwise only the circuit's own
                    // components are processed.
                    if (circ.description == Path.GetFileNameWithoutExtension(circ.file_name))
                    {
                        string desc_was = circ.description;
                        string desc_now = Path.GetFileNameWithoutExtension(fname);
                        circ.description = desc_now;

                        GalriVia.FTTreeNode cnode
                            = Project != null && Project.circuit_tree != null ? Project.circuit_tree.FindFolderAndIndex(circ) : null;
                        GalriVia.FTTreeNode cnode_parent = cnode != null ? cnode.Root : null;
                        string cnode_path
                            = cnode_parent != null ? cnode_parent._f4359_(cnode) : null;
                        if (desc_was != desc_now)
                        {
                            if (cnode_path != null)
                            {
                                cnode_parent._f2f50_(cnode_path + "." + desc_was,
                                    cnode_path + "." + desc_now);
                            }
                            else
                            {
                                GalriVia.FTCircuit._f2f50_(circ.Components, desc_was, desc_now);
                            }
                        }
                    }

                    // If the write fails, an error box is shown and the method falls through to
                    // return false, with the lock and editor windows already released.
                    if (ioapi.WriteCircuitFile(fname, circ, null, false, _f1abb_))
                    {
                        _f2160_(fname, true);

                        // FTProject has a few important properties
                        if (Project != null)
                        {
                            // The project reloads the circuit from the new file name and is
                            // flagged with _f2f49_ before the project tabs are refreshed.
                            Project.ReloadCircuit(circ, fname, _f132f_);
                            Project._f2f49_ = true;
                            _f1a93_._f1d74_(Project);
                            UpdateProjectTabs();
                        }

                        _f1d4a_(circ, -1);
                        _f1c71_(fname, false);
                        _f1c87_();
                        UpdateProjectTabs();
                        _f1aeb_();
                        AutoSaveTiff(circ);

                        // _f240_ is cleared before _f1d40_ runs, so _f1d40_ sees the flag as
                        // false.
                        _f240_ = false;

                        _f1d40_(circ);
                        return true;
                    }
                    else
                    {
                        _fd00_(fname + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile")
                            , AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch
            {
            }

            _f240_ = false;

            return false;
        }

        /// <summary>
        /// Saves to the current file. A manual save (is_auto_save false) first checks the
        /// WBT_NOSAVE bit, _f215d_ and _f1f58_, and may divert to conversion or to the save-as
        /// dialog. An auto-save skips those checks, the backup and all follow-up updates. A failed
        /// write shows the error box in both modes.
        /// </summary>
        bool _f1d38_(GalriVia.FTCircuit circ, bool is_auto_save = false)
        {
            try
            {
                if (!is_auto_save)
                {
                    if ((circ._f26b1_.pageFormat & GalriVia._f34b1_.WBT_NOSAVE) != 0)
                    {
                        return false;
                    }

                    if (!_f215d_(circ.file_name))
                    {
                        return false;
                    }

                    if (!_f1f58_(circ))
                    {
                        return false;
                    }

                    // Conversion is chosen when _f2dc7_ and _f2f3d_ are both set, or when _f2dc8_
                    // is set. The value of _f2dc8_ becomes the save_as argument.
                    if ((circ._f2dc7_ && circ._f2f3d_) || circ._f2dc8_)
                    {
                        return _f1d3e_(circ, circ._f2dc8_);
                    }
                }

                if (circ.file_name != null && File.Exists(circ.file_name))
                {
                    if (!is_auto_save)
                    {
                        // A manual save of a file that does not have the .circ extension
                        // (case-insensitive), or of a read-only file, goes to the save-as dialog
                        // instead of overwriting.
                        if (Path.GetExtension(circ.file_name).ToUpperInvariant() != ".CIRC")
                        {
                            // should never execute
                            return _f1d34_(circ);
                        }

                        if ((File.GetAttributes(circ.file_name) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            return _f1d34_(circ);
                        }
                    }

                    GalriVia.XMLInOut ioapi = new GalriVia.XMLInOut(_f132f_);
                    ioapi.creator_app = AppName;
                    ioapi.creator_version = _f1a2e_;

                    // A backup copy is made only on manual saves and only when the _f2321_ option
                    // is on.
                    if (_f1aa9_._f2321_ && !is_auto_save)
                    {
                        GalriVia._c237_.CreateBackup(circ.file_name);
                    }

                    if (ioapi.WriteCircuitFile(circ.file_name, circ, null, false, _f1abb_))
                    {
                        if (!is_auto_save)
                        {
                            _f2160_(circ.file_name, true);
                            _f1d4a_(circ, -1);
                            _f1aeb_();
                            // FTProject has a few important circuit properties

                            GalriVia.FTProject Project = _f1456_(circ);
                            if (Project != null)
                            {
                                _f1a93_._f1d74_(Project);
                            }
                            AutoSaveTiff(circ);

                            _f1d40_(circ);
                        }

                        return true;
                    }
                    else
                    {
                        _fd00_(circ.file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile")
                            , AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (!is_auto_save)
                {
                    // A missing or unnamed file sends a manual save to the dialog. An auto-save in
                    // the same state returns false without any prompt.
                    return _f1d34_(circ);
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Converts a project and saves it. When save_as is false and the project file exists, or
        /// _f437b_ is set, a backup dialog names the file that will be renamed. Otherwise an
        /// OK/Cancel warning is shown. Cancel in either case returns false. The finally block
        /// clears _f240_ on every exit.
        /// </summary>
        bool _f1d39_(GalriVia.FTProject prj, bool save_as)
        {
            try
            {
                _f240_ = true;

                string old_file_name = null;
                bool hide_files = true;

                if (!save_as && (File.Exists(prj.file_name) || prj._f437b_))
                {
                    string fname;
                    if (!File.Exists(prj.file_name) && prj._f437b_)
                    {
                        // When the project file is missing but _f437b_ is set, the first circuit's
                        // file is used. An empty circuit list throws there, and the outer catch
                        // turns that into false.
                        fname = prj.GetAllCircuits()[0].file_name;
                    }
                    else
                    {
                        fname = prj.file_name;
                    }
                    // The backup name is built from fname: "plant.circ" becomes
                    // "plant.old_v5.circ". If that name exists, _f1d05_ supplies another name from
                    // "plant.old_v5" in the project file's directory.
                    old_file_name = Path.ChangeExtension(fname, "old_v5") + Path.GetExtension(fname);
                    if(File.Exists(old_file_name))
                    {
                        old_file_name = _f1d05_(Path.GetFileNameWithoutExtension(old_file_name)
                            , Path.GetDirectoryName(prj.file_name));
                    }

                    ConvertFormatDialog backup_form = new ConvertFormatDialog(Path.GetFileName(old_file_name));
                    DialogResult rt = backup_form.ShowDialog(this);
                    hide_files = backup_form.HideBackupFile;
                    if (rt == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else
                {
                    if (_fd00_(prj.file_name + "\n\n"
                    + GalriVia.SharedResources.TransProg("~MessageConvertIntoNewFormat").Replace("|", Environment.NewLine),
                        AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return false;
                    }
                }

                // This is the file that is later renamed to the backup name. If reading the first
                // circuit fails, the inner catch keeps the project file name.
                string anchor_name = prj.file_name; // global objects
                try
                {
                    if (prj._f437b_)
                    {
                        anchor_name = prj.GetAllCircuits()[0].file_name;
                    }
                }
                catch
                {
                }
                GalriVia.FTProject sel_prj = prj;

                // Projects without _f1e63_ (which _f1d3f_ sets on the projects it builds) are
                // first saved through SaveProjectAndRemoveCircuitFiles, and a failure there aborts
                // the conversion.
                if (!prj._f1e63_)
                {
                    if(!SaveProjectAndRemoveCircuitFiles(sel_prj))
                    {
                        return false;
                    }
                }

                // _f1d84_ receives a null name for save-as or when the project file exists.
                // Otherwise the project file name is first changed to the fdprj extension, and
                // that name is passed.
                if (save_as || File.Exists(sel_prj.file_name))
                {
                    if (!_f1d84_(sel_prj, null, true, false))
                    {
                        return false;
                    }
                }
                else
                {
                    sel_prj.file_name = Path.ChangeExtension(sel_prj.file_name, GalriVia.FileExtensionNames.fdprj);
                    if (!_f1d84_(sel_prj, sel_prj.file_name, true, false))
                    {
                        return false;
                    }
                }

                // The rename to the backup name happens only after the project has been saved. If
                // the rename fails, an error is shown and false is returned even though the new
                // project file has already been written.
                if (!string.IsNullOrEmpty(old_file_name))
                {
                    try
                    {
                        File.Move(anchor_name, old_file_name);
                    }
                    catch
                    {
                        _fd00_(old_file_name + "\n\n"
                            + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"),
                            AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    if (hide_files)
                    {
                        try
                        {
                            File.SetAttributes(old_file_name, FileAttributes.Hidden);
                        }
                        catch
                        {
                        }
                    }
                }

                // from time to time previous conversions leave terminal strips or connections
                // as components in objects roster, hide'em now
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ObjectBrowser))
                {
                    // The clean-up works on _f1a5f_, not on prj, and skips circuits that have
                    // _f2daf_ or _f2db1_ set. Terminal strips and _e16b_ components are moved into
                    // the virtual circuit, which is created on the first hit only.
                    List<GalriVia.FTComponent> to_remove = new List<GalriVia.FTComponent>();
                    GalriVia.FTCircuit vcirc = null;
                    sel_prj = _f1a5f_;
                    foreach (GalriVia.FTCircuit tcirc in sel_prj.GetAllCircuits())
                    {
                        if (!tcirc._f2daf_ && !tcirc._f2db1_)
                        {
                            foreach (GalriVia.FTComponent top in tcirc.Components)
                            {
                                if (top.ClassType == GalriVia.FTObject.ObjectType.TerminalStrip
                                    || top.ClassType == GalriVia.FTObject.ObjectType._e16b_)
                                {
                                    to_remove.Add(top);
                                    if (vcirc == null)
                                    {
                                        vcirc = sel_prj._f43b6_(true);
                                    }
                                    vcirc.Components.Add(top);
                                    // _f39ce_ is cleared before the designation is rebuilt against
                                    // the virtual circuit. It is set again only when _f39db_
                                    // returns a value, so a null result or an exception leaves it
                                    // false.
                                    if (top._f34d7_._f39ce_)
                                    {
                                        try
                                        {
                                            top._f34d7_._f39ce_ = false;
                                            GalriVia.FTComponent.DetailedDesignation new_ddn
                                                = GalriVia.FTComponent.DetailedDesignation._f39db_(
                                                    top.designation, sel_prj, vcirc,
                                                    top._f34d7_, false);
                                            if (new_ddn != null)
                                            {
                                                top._f34d7_ = new_ddn; // it is the same
                                                top._f34d7_._f39ce_ = true;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            // Matches are collected first and removed after the loop, so
                            // Components is not changed while it is being enumerated.
                            foreach (GalriVia.FTComponent tobj in to_remove)
                            {
                                tcirc.Components.Remove(tobj);
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
            }
            finally
            {
                _f240_ = false;
            }

            return false;
        }

        /// <summary>
        /// Converts a single circuit. If the circuit belongs to a project, the whole project is
        /// converted instead. When _f2dc8_ is set, no prompt or backup is made. Otherwise the same
        /// backup-name and dialog rules as for projects apply. Success ends with _f2f49_ cleared
        /// and the editor windows for the circuit's file closed.
        /// </summary>
        bool _f1d3e_(GalriVia.FTCircuit circ, bool save_as)
        {
            try
            {
                _f240_ = true;

                GalriVia.FTProject prj = _f1456_(circ);
                if (prj != null)
                {
                    return _f1d39_(prj, save_as);
                }

                string old_file_name = null;
                bool hide_files = true;

                if (!circ._f2dc8_)
                {
                    if (!save_as && File.Exists(circ.file_name))
                    {
                        old_file_name = Path.ChangeExtension(circ.file_name, "old_v5") + Path.GetExtension(circ.file_name);
                        if (File.Exists(old_file_name))
                        {
                            old_file_name = _f1d05_(Path.GetFileNameWithoutExtension(old_file_name)
                                , Path.GetDirectoryName(circ.file_name));
                        }

                        ConvertFormatDialog backup_form = new ConvertFormatDialog(Path.GetFileName(old_file_name));
                        DialogResult rt = backup_form.ShowDialog(this);
                        hide_files = backup_form.HideBackupFile;
                        if (rt == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (_fd00_(circ.file_name + "\n\n"
                            + GalriVia.SharedResources.TransProg("~MessageConvertIntoNewFormat").Replace("|", Environment.NewLine)
                            , AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }

                // The circuit is wrapped into a new project. A null result, meaning the wrapping
                // failed, aborts before anything is written.
                GalriVia.FTProject sel_prj = _f1d3f_(circ);

                if (sel_prj == null)
                {
                    return false;
                }

                if (save_as || File.Exists(sel_prj.file_name))
                {
                    if (!_f1d84_(sel_prj, null, true, false))
                    {
                        return false;
                    }
                }
                else
                {
                    // The name passed here is the fdprj path that _f1d3f_ derived from the
                    // circuit's file name.
                    if (!_f1d84_(sel_prj, sel_prj.file_name, true, false))
                    {
                        return false;
                    }
                }

                if (!string.IsNullOrEmpty(old_file_name))
                {
                    try
                    {
                        // The original circuit file is renamed to the backup name only after the
                        // project has been written. A failure returns false after showing the
                        // error box.
                        File.Move(circ.file_name, old_file_name);
                    }
                    catch
                    {
                        _fd00_(old_file_name + "\n\n"
                            + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"),
                            AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    if (hide_files)
                    {
                        try
                        {
                            File.SetAttributes(old_file_name, FileAttributes.Hidden);
                        }
                        catch
                        {
                        }
                    }
                }

                circ._f2f49_ = false;
                CloseEditorWindows(circ.file_name);

                return true;
            }
            catch
            {
            }
            finally
            {
                _f240_ = false;
            }

            return false;
        }

        /// <summary>
        /// Builds a new project around a circuit. The project path is the circuit path with the
        /// fdprj extension, the root text is the circuit description, and _f1e63_ is set. The
        /// circuit's drawing frame, layer set and designation format move to the tree root, and the
        /// circuit gets fresh inheriting ones. Terminal strips, harness components and certain
        /// texts are then moved into the virtual circuit. Any exception returns null.
        /// </summary>
        GalriVia.FTProject _f1d3f_(GalriVia.FTCircuit ref_circ)
        {
            try
            {
                GalriVia.FTCircuit circ = _f20cf_(ref_circ);
                // circ's file_name is cleared, while the project path below is taken from
                // ref_circ.
                circ.file_name = null;

                GalriVia.FTProject sel_prj = new GalriVia.FTProject(Path.ChangeExtension(ref_circ.file_name, GalriVia.FileExtensionNames.fdprj));
                sel_prj._f1e63_ = true;
                sel_prj.circuit_tree = new GalriVia.FTTreeNode(null);
                sel_prj.circuit_tree.text = ref_circ.description;
                sel_prj.circuit_tree.AddCircuitToTree(circ);
                sel_prj.circuit_tree.drawing_frame = circ.drawing_frame;
                // The circuit's frame and designation format are replaced with new objects marked
                // inherit, and its layer set with a new one using layer colors. The root therefore
                // holds the only reference to the originals taken from the circuit.
                circ.drawing_frame = new GalriVia.FrameData();
                circ.drawing_frame.inherit = true;
                sel_prj.circuit_tree.DrawingLayers = circ.DrawingLayers;
                circ.DrawingLayers = new GalriVia.FTCircuit.DrawingLayerSet();
                circ.DrawingLayers.useLayerColors = true;
                sel_prj.circuit_tree.designation_format = circ.designation_format;
                circ.designation_format = new GalriVia.DesignationFormat();
                circ.designation_format.inherit = true;

                // from time to time previous conversions leave terminal strips or connections
                // as components in objects roster
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ObjectBrowser))
                {
                    List<GalriVia.FTComponent> to_remove = new List<GalriVia.FTComponent>();
                    GalriVia.FTCircuit vcirc = null;
                    foreach (GalriVia.FTComponent top in circ.Components)
                    {
                        if (top.ClassType == GalriVia.FTObject.ObjectType.TerminalStrip
                            || top.ClassType == GalriVia.FTObject.ObjectType._e16b_)
                        {
                            if (vcirc == null)
                            {
                                vcirc = sel_prj._f43b6_(true);
                            }
                            to_remove.Add(top);
                            vcirc.Components.Add(top);
                            // The _f39ce_ handling mirrors the project clean-up: the flag is
                            // restored only when a new designation is produced.
                            if (top._f34d7_._f39ce_)
                            {
                                try
                                {
                                    top._f34d7_._f39ce_ = false;
                                    GalriVia.FTComponent.DetailedDesignation new_ddn
                                        = GalriVia.FTComponent.DetailedDesignation._f39db_(top.designation, sel_prj, vcirc,
                                            top._f34d7_, false);
                                    if (new_ddn != null)
                                    {
                                        top._f34d7_ = new_ddn; // it is the same
                                        top._f34d7_._f39ce_ = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    foreach (GalriVia.FTComponent tobj in to_remove)
                    {
                        circ.Components.Remove(tobj);
                    }

                    // This runs after the removal, so only components still in the circuit are
                    // scanned. A text qualifies only when _f397a_ names a component in the circuit
                    // that has a group parent.
                    foreach (GalriVia.FTComponent top in circ.Components)
                    {
                        // These are text components that carry a DKIIdentCode1 value and point to a
                        // grouped component.
                        if (top.ClassType == GalriVia.FTObject.ObjectType.Text && top.DKI != null
                          && !string.IsNullOrEmpty(top.DKI.GetAttributeValue(GalriVia.FTConst.DKIIdentCode1))
                          && top._f397a_ > 0)
                        {
                            GalriVia.FTComponent need_text = circ.FindComponent(top._f397a_);
                            if (need_text != null)
                            {
                                GalriVia.FTComponent group = need_text.GroupParent;
                                if (group != null)
                                {
                                    if (vcirc == null)
                                    {
                                        vcirc = sel_prj._f43b6_(true);
                                    }

                                    GalriVia.FTComponent ncmp
                                        = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Component);
                                    ncmp.DKI = top.DKI;
                                    ncmp.UserAttributes = top.UserAttributes;
                                    ncmp._f127b_ = top._f127b_;

                                    ncmp.designation = top.designation;
                                    // The new component takes over top's DetailedDesignation
                                    // object. Top then receives a fresh one below, so the shared
                                    // object stays with the new component only.
                                    ncmp._f34d7_ = top._f34d7_;
                                    ncmp._f34d7_._f39ce_ = true;
                                    ncmp._f34ef_ = top._f34ef_;

                                    // The text keeps a placeholder designation of "?" plus its ID,
                                    // for example "?57" for ID 57. Its DKI, user attributes and
                                    // other carried data are reset.
                                    top.designation = "?" + top.ID.ToString();
                                    top._f34d7_ = new GalriVia.FTComponent.DetailedDesignation();
                                    top.UserAttributes = null;
                                    top.DKI = new GalriVia.FTComponent.DkiInfo();
                                    top._f127b_ = false;
                                    top._f34ef_ = null;

                                    // The _f3970_ links of every attribute of the new component
                                    // have their attached_object cleared.
                                    foreach (GalriVia.FTComponent.ComponentAttribute dki_attr in ncmp.AllAttributes)
                                    {
                                        if (dki_attr._f3970_ != null)
                                        {
                                            dki_attr._f3970_.attached_object = null;
                                        }
                                    }

                                    // Every child of the group gets its _f9de_ pointed at the new
                                    // component's ID. A child that is not an FTComponent makes the
                                    // cast throw, and the method then returns null.
                                    foreach (object ochild in group)
                                    {
                                        ((GalriVia.FTComponent)ochild)._f9de_ = ncmp.ID;
                                    }

                                    vcirc.Components.Add(ncmp);
                                }
                            }
                        }
                    }
                }

                return sel_prj;
            }
            catch
            {
            }

            return null;
        }


        #endregion

    }

}
