/*
 * Deletes the selected objects of a circuit page and pastes clipboard content into the page shown
 * in `_f1aca_`. DeleteSelection first resets selected components whose attached line or connector
 * stays. It then removes the selection through the circuit's own calls and offers to delete linked
 * texts that point at removed IDs (`_f1d1f_`). Any other components that referenced a removed one
 * are moved over to a new main component (AskForMakeNewMainComponent, `_f1d1b_`, `_f1d1c_`).
 * MenuItemPaste_Click reads the clipboard as circuit XML first, then as text, bitmap or metafile,
 * and builds a dictionary of component lists. It hands that dictionary to `_f1d26_`, whose worker
 * `_f1d27_` positions, inserts, numbers and selects the pasted components on `_f1aca_._fdac_`.
 * Nearly every method ends in an empty catch and then returns an empty map, false or nothing, so
 * failures show up only as missing changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using ValdeVan.FluidTools.SharedWeb;
using GalriVia;
using GalriVia.HTMLSplitter;
using GalriVia.KnowledgeBase;
using GalriVia.KnowledgeBase.Backends.XML;
using GalriVia.Verification;
using FluidTools.Properties;
using ValdeVan.FluidTools.FlexList;
using ValdeVan.FluidTools;
using FluidTools.Server;
using OPCDAItemSearchControl;
using System.Windows.Forms.VisualStyles;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Concurrent;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Löscht die selektierten Objekte des Schaltkreises und aktualisiert Verweise auf diese.
        /// </summary>
        public void DeleteSelection(GalriVia.FTCircuit circ)
        {
            // A null circuit makes the whole method a no-op, including the closing `_f1aeb_` call.
            if (circ != null)
            {
                // Nothing is deleted while the page's _f14_ flag is set or its _f26b1_.pageFormat
                // carries the WBT_NOEDIT bit. The method returns before _f2fb2_ is called.
                if (circ._f14_ || (circ._f26b1_.pageFormat & _f34b1_.WBT_NOEDIT) != 0)
                {
                    return;
                }

                // `_f10e3_` is only called when the circuit being edited is the one shown in
                // `_f1aca_`, checked by reference against `_fdac_`.
                if (this._f1aca_ != null && _f1aca_._fdac_ == circ)
                {
                    _f1aca_._f10e3_();
                }

                // `_f2fb2_` is called on circ before any change is made. Later, both the "nothing
                // changed" branch and the catch block call `_f3012_` on the same circuit.
                circ._f2fb2_();

                // This flag decides, after all removal calls, between the full follow-up
                // (`_f3009_`, reference handling) and a plain `_f3012_`. Any single pass that
                // reports a change is enough to set it.
                bool nachfolger_changed = false;
                // The pre-pass has its own empty catch. An exception there stops only this pass,
                // and the removal below still runs with whatever was already reset.
                try
                {
                    // This pass runs before anything is removed. A selected component is kept, by
                    // being put back to Normal, when its attached_object points at a line or connector
                    // that is itself left standing. The removal below then skips it.
                    foreach (GalriVia.FTComponent comp in circ.Components)
                    {
                        // Only components that are in the Selected state and have an
                        // attached_object are examined. All other selected components are left to
                        // the removal calls below.
                        if (comp.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected && comp.attached_object != null)
                        {
                            if (comp.attached_object is GalriVia.FTConnector)
                            {
                                // Example: a selected label attached to a connector of an
                                // unselected component is kept, as long as that connector's
                                // `_f3a98_` is non-null. If the connector's own component is also
                                // selected, the label stays selected and is removed with it.
                                if (((FTConnector)comp.attached_object).component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected
                                  && ((FTConnector)comp.attached_object)._f3a98_ != null)
                                {
                                    comp.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Normal;
                                    // In Individual mode the kept component is also hidden rather
                                    // than left visible.
                                    if (circ._f2db9_ == GalriVia.FTCircuit._f2db8_.Individual)
                                    {
                                        comp.GraphProps.visible = false;
                                    }
                                    comp.GraphProps.flag1 = false;
                                    // Resetting a component counts as a change even though nothing
                                    // is removed, so the follow-up below runs even if the removal
                                    // calls report nothing.
                                    nachfolger_changed = true;
                                }
                            }
                            else if (comp.attached_object is GalriVia.FTLine && ((GalriVia.FTLine)comp.attached_object).GraphProps.state != GalriVia.FTLine.LineGraphics.State.Selected)
                            {
                                // An unselected line keeps the component only when its IsElectric or
                                // IsElectricSinglePole flag is set.
                                if (((GalriVia.FTLine)comp.attached_object).IsElectric || ((GalriVia.FTLine)comp.attached_object).IsElectricSinglePole)
                                {
                                    comp.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Normal;
                                    if (circ._f2db9_ == GalriVia.FTCircuit._f2db8_.Individual)
                                    {
                                        comp.GraphProps.visible = false;
                                    }
                                    comp.GraphProps.flag1 = false;
                                    nachfolger_changed = true;
                                }
                            }
                        }
                    }
                }
                catch
                { }

                try
                {
                    // The count is taken before any removal call runs, so it reflects the
                    // selection as it was when the delete started.
                    int hides = circ.GetSelectedTextBoxComponents(0, true).Count; // wieviele TF-Attribute sind ggf versteckt worden?

                    // Both removal calls below always run. Each one that returns true marks a
                    // change, independently of the other.
                    if (circ._f2fff_(false))
                    {
                        nachfolger_changed = true;
                    }
                    if (circ.RemoveSelectedEndFittings(false))
                    {
                        nachfolger_changed = true;
                    }

                    // Any non-null list counts as a change, even an empty one. A null result
                    // leaves cut_comps null, which AskForMakeNewMainComponent and `_f1d1f_` both
                    // treat as "nothing to do".
                    GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> cut_comps = circ._f2fbd_(true, true);
                    if (cut_comps != null)
                    {
                        nachfolger_changed = true;
                    }
                    if (nachfolger_changed)
                    {
                        // The project can be null. Then the reference lookups below stay within
                        // circ, and the project-level calls are skipped.
                        GalriVia.FTProject Project = _f1456_(circ);

                        // askUser is false here, so no question is shown. Every cut component that
                        // is still referenced gets a mapping.
                        Dictionary<long, long> new_main_comps = AskForMakeNewMainComponent(circ, cut_comps, Project, false);

                        // `_f3009_` is called with "~ActionDeleteObjects" and -1 before `_f1d1f_`
                        // deletes linked texts. Pages touched by `_f1d1f_` get their own `_f3009_`
                        // call inside it.
                        circ._f3009_("~ActionDeleteObjects", true, false, -1, false, false);
                        circ.SetChangedFlag();

                        // removes all components, which are contained in cut_comps
                        _f1d1f_(circ, cut_comps, Project, "~ActionDeleteObjects");

                        if (Project != null)
                        {
                            Project.SetChangedFlag(circ);
                            // `_f1d15_` runs only when a project exists, after the project has
                            // been flagged as changed for this page.
                            _f1d15_(circ, cut_comps, Project);
                        }

                        // AskForMakeNewMainComponent never returns null, so Count is safe to read
                        // here.
                        if (new_main_comps.Count > 0)
                        {
                            _f1d1b_(circ, Project, new_main_comps, cut_comps);
                        }
                    }
                    else
                    {
                        // When no pass changed anything, `_f3012_` is called instead of `_f3009_`.
                        circ._f3012_();
                    }
                    // The question is asked whether or not anything was removed. Only a Yes clears
                    // `_f2db2_` and marks the page changed; No and Cancel leave it as it was.
                    if (hides > 0)
                    {
                        if (this._fd00_(SharedResources.TransProg("~QuestionHideContactImages"), MainFrame.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            circ._f2db2_ = false;
                            circ.SetChangedFlag();
                        }
                    }
                }
                catch
                {
                    // Any exception in the removal block ends in `_f3012_`, even if `_f3009_` was
                    // already reached.
                    circ._f3012_();
                }

                // The tidy-up, `_f2de5_` and the view refresh run on success and on failure alike.
                circ.TidyLooseLineEnds();

                circ._f2de5_();

                if (_f1aca_ != null && _f1aca_._fdac_ == circ)
                {
                    _f1aca_.InvalidateAllViews(false);
                }
                _f1aeb_();
            }
        }

        /// <summary>
        /// Returns a map from each removed component's ID to the ID of the first component that
        /// still references it. The map is empty when cut_comps is null, nothing is referenced, the
        /// user declines, or an exception occurs; a partly filled map is returned in that last
        /// case.
        /// </summary>
        private Dictionary<long, long> AskForMakeNewMainComponent(GalriVia.FTCircuit circ, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> cut_comps, GalriVia.FTProject Project, bool askUser)
        {
            Dictionary<long, long> new_main_comps = new Dictionary<long, long>();
            try
            {
                if (cut_comps != null)
                {
                    List<long> new_main_comps_ids = new List<long>();
                    foreach (GalriVia.FTComponent comp in cut_comps) // new main component is always a cut component
                    {
                        GalriVia.FTCircuit ref_circ;
                        // With a project, `_f2fdf_` searches all pages; without one, it searches
                        // only circ.
                        GalriVia.FTComponent[] references = (Project != null) ? Project._f2fdf_(comp.ID, out ref_circ) : circ._f2fdf_(comp.ID);
                        if (references != null && references.Length > 0)
                        {
                            new_main_comps_ids.Add(comp.ID);
                        }
                    }
                    // The "|" characters in the resource text are turned into line breaks. Any
                    // answer other than Yes drops all candidates, so the returned map is empty.
                    if (askUser && new_main_comps_ids.Count > 0)
                    {
                        if (MessageBox.Show(SharedResources.TransProg("~QuestionSetNewMainObject").Replace("|", Environment.NewLine), AppName,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            new_main_comps_ids.Clear();
                        }
                    }

                    if (new_main_comps_ids.Count > 0)
                    {
                        foreach (long id in new_main_comps_ids)
                        {
                            // The page is searched first and the project second. Example: removed
                            // ID 42 referenced by components 57 and 60 on another page gives the
                            // entry 42 → 57, because only element 0 is used.
                            GalriVia.FTComponent[] new_sub_comps = circ._f2fdf_(id);
                            if (new_sub_comps == null || new_sub_comps.Length < 1)
                            {
                                if (Project != null)
                                {
                                    GalriVia.FTCircuit new_sub_circ;
                                    new_sub_comps = Project._f2fdf_(id, out new_sub_circ);
                                }
                            }
                            if (new_sub_comps != null && new_sub_comps.Length > 0)
                            {
                                // The indexer overwrites, so an ID met twice keeps only its last
                                // mapping.
                                new_main_comps[id] = new_sub_comps[0].ID;
                            }
                        }
                    }
                }
            }
            catch { }

            return new_main_comps;
        }

        /// <summary>
        /// Makes each mapped new main component take over from the removed one, and points the
        /// remaining references at it. Without a project tree, only the new main component is
        /// updated and other references are left alone.
        /// </summary>
        private void _f1d1b_(GalriVia.FTCircuit circ, GalriVia.FTProject Project, Dictionary<long, long> new_main_comps, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> cut_comps)
        {
            try
            {
                if (Project != null && Project.circuit_tree != null)
                {
                    // The hash holds the pages already handled. circ is added first so that
                    // `_f2fb2_` is not called on it again here and it is skipped in the final
                    // loop.
                    HashSet<GalriVia.FTCircuit> hash = new HashSet<GalriVia.FTCircuit>();
                    hash.Add(circ);

                    if (new_main_comps.Count > 0)
                    {
                        foreach (long old_id in new_main_comps.Keys)
                        {
                            GalriVia.FTCircuit ref_circ;
                            // References are looked up again after the removal, so only components
                            // that still exist in the project are repointed.
                            GalriVia.FTComponent[] references = Project._f2fdf_(old_id, out ref_circ);
                            if (references != null && references.Length > 0)
                            {
                                // the new main component is in one of the project pages now
                                GalriVia.FTCircuit new_main_circ;
                                GalriVia.FTComponent new_main = Project.FindComponent(new_main_comps[old_id], out new_main_circ);
                                if (new_main != null)
                                {
                                    if (!hash.Contains(new_main_circ))
                                    {
                                        hash.Add(new_main_circ);
                                        // Each other page gets `_f2fb2_` once, before its first
                                        // change, whether it holds the new main component or one
                                        // of the references.
                                        new_main_circ._f2fb2_();
                                    }
                                    // `_f1d1c_` copies connector data and `_f127b_` from the
                                    // removed component and clears the new main's own `_f9de_`
                                    // link, so the reference loop must skip it.
                                    _f1d1c_(cut_comps, old_id, new_main);
                                    for (int i = 0; i < references.Length; i++)
                                    {
                                        if (references[i].ID != new_main.ID)
                                        {
                                            GalriVia.FTCircuit new_ref_circ;
                                            GalriVia.FTComponent reference = Project.FindComponent(references[i].ID, out new_ref_circ); // get the new one, due to the fact that the reference could also be on the same page like the main!
                                            if (!hash.Contains(new_ref_circ))
                                            {
                                                hash.Add(new_ref_circ);
                                                new_ref_circ._f2fb2_();
                                            }
                                            // Each remaining reference is linked to the new main
                                            // component's ID, and its `_f1d2c_` is cleared so that
                                            // it gets re-resolved.
                                            reference._f9de_ = new_main.ID;
                                            reference._f1d2c_ = null; // refresh
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Every other page touched gets SetChangedFlag and `_f3009_` with circ's
                    // `_f3011_`, so those pages record their change alongside circ.
                    foreach (FTCircuit cir in hash)
                    {
                        if (cir != circ)
                        {
                            Project.SetChangedFlag(cir);
                            cir._f3009_("~ActionDeleteObjects", true, false, circ._f3011_, false, false);
                        }
                    }
                }
                else if (new_main_comps.Count > 0)
                {
                    foreach (long old_id in new_main_comps.Keys)
                    {
                        GalriVia.FTComponent new_main = circ.FindComponent(new_main_comps[old_id]);
                        if (new_main != null)
                        {
                            _f1d1c_(cut_comps, old_id, new_main);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Finds the removed component in cut_comps by ID and transfers its state to new_main. For
        /// each old connector, the connector with the same `_f2e1f_` on new_main receives a clone
        /// of the old `_f3a98_`; connectors without a match or with a null `_f3a98_` are skipped.
        /// </summary>
        private static void _f1d1c_(GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> cut_comps, long oldMainId, GalriVia.FTComponent new_main)
        {
            try
            { // copy old main, because Circuit-Components have not been reloaded from xml yet
                foreach (GalriVia.FTComponent comp in cut_comps)
                {
                    if (comp.ID == oldMainId)
                    {
                        try
                        {
                            // copy Connectors
                            GalriVia.FTConnector[] connectors = comp.GetAllConnectors();
                            foreach (GalriVia.FTConnector old_connector in connectors)
                            {
                                GalriVia.FTConnector new_connector = new_main.FindConnectorByIdent(old_connector._f2e1f_);
                                if (new_connector != null && old_connector._f3a98_ != null)
                                {
                                    new_connector._f3a98_ = old_connector._f3a98_.Clone();
                                }
                            }
                            // copy new/not selected state
                            new_main._f127b_ = comp._f127b_;
                            // Only the first component with a matching ID is used; the loop stops
                            // there even if copying throws.
                            break;
                        }
                        catch { break; }
                    }
                }
            }
            catch { }
            // These two lines run even when no match was found or copying failed. new_main always
            // ends up with `_f9de_` 0 and `_f1d2c_` cleared, making it a main component.
            new_main._f9de_ = 0;
            new_main._f1d2c_ = null; // refresh
        }

        /// <summary>
        /// Handles a single selected linked text that points at exactly one other ID. It finds that
        /// target and lets `_f1d1f_` offer to delete every linked text pointing at the target,
        /// including this one, while the target itself stays. If `_f1d1f_` deletes nothing, for
        /// example because the user says No, the normal DeleteSelection runs instead.
        /// </summary>
        public void _f1d1d_(GalriVia.FTCircuit circ, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> sel_comps)
        {
            try
            {
                if (sel_comps != null && sel_comps.Count == 1)
                {
                    GalriVia.FTComponent comp = sel_comps[0];
                    if (comp.IsLinkedText && comp.GraphProps.text_box.LinkIds != null && comp.GraphProps.text_box.LinkIds.Length == 1
                      && comp.GraphProps.text_box.LinkIds[0] != comp.ID)
                    {
                        GalriVia.FTCircuit ref_circ;
                        GalriVia.FTProject Project;
                        GalriVia.FTComponent main = _f1d1e_(circ, comp, out ref_circ, out Project);
                        if (main != null && ref_circ != null)
                        {
                            // `_f1d1f_` gets the page where the target was found, so its first
                            // FindComponent call searches that page before the project.
                            if (_f1d1f_(ref_circ, new FTCircuit.ComponentList<FTComponent>() { main }, Project, "~ActionDeleteObjects"))
                            {
                                if (_f1aca_ != null && _f1aca_._fdac_ == circ)
                                {
                                    _f1aca_.InvalidateAllViews(false);
                                }
                                _f1aeb_();
                            }
                            else
                            {
                                DeleteSelection(circ);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Resolves the first link ID of comp's text box on circ, then across the project. ref_circ
        /// starts as circ, so it is correct when the target is on the same page. Project is set
        /// before the lookup, so both outputs are valid even when null is returned after an
        /// exception.
        /// </summary>
        public GalriVia.FTComponent _f1d1e_(GalriVia.FTCircuit circ, GalriVia.FTComponent comp, out GalriVia.FTCircuit ref_circ, out GalriVia.FTProject Project)
        {
            ref_circ = circ;
            Project = _f1456_(circ);
            try
            {
                GalriVia.FTComponent main = circ.FindComponent(comp.GraphProps.text_box.LinkIds[0]);
                if (main == null && Project != null)
                {
                    main = Project.FindComponent(comp.GraphProps.text_box.LinkIds[0], out ref_circ);
                }
                return main;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Offers to delete every linked text that points at a component in cut_comps or at one of
        /// its attributes. It searches the whole project when one exists, otherwise circ. Returns
        /// true only when at least one such text was found and the user answered Yes.
        /// </summary>
        private bool _f1d1f_(GalriVia.FTCircuit circ, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> cut_comps, GalriVia.FTProject Project, string actionName)
        {
            bool cupco = false;
            try
            {
                if (cut_comps != null && cut_comps.Count > 0)
                {
                    HashSet<GalriVia.FTCircuit> hash = new HashSet<GalriVia.FTCircuit>();
                    HashSet<long> cut_comp_ids = new HashSet<long>();
                    List<long> comp_ids_todel = new List<long>();
                    foreach (GalriVia.FTComponent comp in cut_comps)
                    {
                        cut_comp_ids.Add(comp.ID);
                        foreach (GalriVia.FTComponent.ComponentAttribute attr in comp.AllAttributes)
                        {
                            // Attribute IDs are collected too, so a text linked to one attribute
                            // of a removed component is also found.
                            cut_comp_ids.Add(attr.ID);
                        }
                    }
                    List<GalriVia.FTComponent> circ_comps = new List<FTComponent>();
                    if (Project != null)
                    {
                        circ_comps = Project._f43a8_();
                    }
                    else
                    {
                        circ_comps = circ.Components;
                    }
                    foreach (GalriVia.FTComponent comp in circ_comps)
                    {
                        if (comp.IsLinkedText && comp.GraphProps.text_box.LinkIds != null)
                        {
                            foreach (long id in comp.GraphProps.text_box.LinkIds)
                            {
                                // A text linked to two removed IDs is added to the list twice.
                                if (cut_comp_ids.Contains(id))
                                {
                                    comp_ids_todel.Add(comp.ID);
                                }
                            }
                        }
                    }
                    if (comp_ids_todel.Count > 0)
                    {
                        if (MessageBox.Show(SharedResources.TransProg("~QuestionDeleteAllReferences").Replace("|", Environment.NewLine), AppName,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            comp_ids_todel.Clear();
                        }
                    }
                    if (comp_ids_todel.Count > 0)
                    {
                        cupco = true;
                        foreach (long id in comp_ids_todel)
                        {
                            // Texts found on circ are deleted without any `_f2fb2_` or `_f3009_`
                            // call here, so the caller handles circ. Each other page gets
                            // `_f2fb2_(true)` once, before its first deletion.
                            GalriVia.FTComponent comp = circ.FindComponent(id);
                            if (comp != null)
                            {
                                circ.Delete(comp);
                            }
                            else
                            {
                                if (Project != null)
                                {
                                    GalriVia.FTCircuit ref_circ;
                                    comp = Project.FindComponent(id, out ref_circ);
                                    if (comp != null)
                                    {
                                        if (!hash.Contains(ref_circ))
                                        {
                                            hash.Add(ref_circ);
                                            ref_circ._f2fb2_(true);
                                        }
                                        ref_circ.Delete(comp);
                                    }
                                }
                            }
                        }
                    }

                    // Only the other pages collected in the hash get `_f3009_`, each with the
                    // given action name and circ's `_f3005_`.
                    if (!(hash.Count < 1))
                    {
                        foreach (FTCircuit cir in hash)
                        {
                            cir._f3009_(actionName, true, false, circ._f3005_, false, false);
                        }
                    }
                }
            }
            catch { }
            return cupco;
        }

        public void MenuItemPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pasting needs both an active view and a circuit on it; otherwise nothing
                // happens.
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    // Becomes true once the library call supplies components or asks for standard
                    // paste. It is passed on to `_f1d26_` and `_f20c9_`.
                    bool nextPasteStd = false;

                    // While IsVisibleSearchControl is set, the paste is handed to SearchControlPasteClipboard and nothing else happens.
                    if (_f1aca_.IsVisibleSearchControl)
                    {
                        _f1aca_.SearchControlPasteClipboard();
                        return;
                    }
                    // The same lock check as DeleteSelection: a flagged or WBT_NOEDIT page
                    // receives nothing, and the view is not refreshed.
                    if (_f1aca_._fdac_._f14_ || (_f1aca_._fdac_._f26b1_.pageFormat & _f34b1_.WBT_NOEDIT) != 0)
                    {
                        return;
                    }
                    // read Clipboard
                    Dictionary<string, FTCircuit.ComponentList<FTComponent>> Clipbrds = new XMLInOut(_f132f_) { creator_app = MainFrame.AppName }._f4b00_(_f1aca_._fdac_.basic_unit, null);
                    if (Clipbrds == null)
                    {
                        Clipbrds = new Dictionary<string, FTCircuit.ComponentList<FTComponent>>();

                        if (Clipboard.ContainsText())
                        {
                            string textData = Clipboard.GetText();

                            if (textData != null)
                            {
                                string repair_uri = _f1aca_._fdac_._f2efc_(_f1456_(_f1aca_._fdac_));

                                // The lookup starts with one default entry whose `_f1916_` and
                                // count are 1; it may be replaced by a database clone below.
                                List<XMLInOut.DkiDbStruct> dkiDbData = new List<XMLInOut.DkiDbStruct>(1);
                                XMLInOut.DkiDbStruct dkiDbStruct = new XMLInOut.DkiDbStruct();
                                dkiDbData.Add(dkiDbStruct);
                                dkiDbStruct._f1916_ = 1;
                                dkiDbStruct.count = 1;
                                dkiDbStruct._f13ec_ = !_f1aa9_._f25ce_;

                                // Example: "  1234;Valve\r\n" is trimmed to "1234;Valve" and split
                                // into "1234" and "Valve". Space and comma are trimmed at the ends
                                // but do not split, so "ABC 123" stays one part.
                                textData = textData.Trim("\t; ,\n\r".ToArray());
                                string[] parts = textData.Split("\t;|\n\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                                // Holding Shift while pasting turns off dragging the new symbol.
                                bool select_drag_move_symbol = !((Control.ModifierKeys & Keys.Shift) == Keys.Shift); // if Shift is not pressed, the new part MUST select_drag_move_symbol

                                try
                                {
                                    string partno = null;
                                    // Only one or two parts are tried as a part number or a
                                    // tag/description pair. `_f13f5_` may fill partno through the
                                    // ref argument.
                                    if ((parts.Length == 1 && libraryWindow._f13f5_(parts[0], "", ref partno)) ||
                                      (parts.Length == 2 && libraryWindow._f13f5_(parts[0], parts[1], ref partno)))
                                    {
                                        // it's quiet obvious, that the clipboard contains a single partno or tag-/description combination
                                        string ident1 = parts[0];

                                        #region determine partno
                                        try
                                        {
                                            XMLInOut.DkiDbStruct clone;
                                            if (partno != null)
                                            {
                                                // When the part number has a database entry, a clone
                                                // replaces the default entry, with `_f1916_` and
                                                // count reset to 1.
                                                clone = FindDbEntryByPartNumber(partno);
                                                if (clone != null)
                                                {
                                                    dkiDbData.Remove(dkiDbStruct);
                                                    dkiDbStruct = clone.Clone();
                                                    dkiDbData.Add(dkiDbStruct);
                                                    dkiDbStruct._f1916_ = 1;
                                                    dkiDbStruct.count = 1;
                                                }
                                            }
                                            dkiDbStruct.partno = partno;
                                            // ident1 is upper-cased; ident2 is set only from a
                                            // non-empty second part.
                                            dkiDbStruct.ident1 = ident1?.ToUpper();
                                            string ident2 = null;
                                            if (parts.Length > 1)
                                            {
                                                ident2 = parts[1];
                                            }
                                            if (!string.IsNullOrEmpty(ident2))
                                            {
                                                dkiDbStruct.ident2 = ident2.ToUpper();
                                            }
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    else
                                    {
                                        // Any other text is used whole as ident1, and the symbol
                                        // is not dragged.
                                        select_drag_move_symbol = false; // in this case we don't want to move a copied symbol!

                                        dkiDbStruct.ident1 = textData;
                                    }
                                }
                                catch
                                {
                                    // On an exception the whole trimmed text becomes ident1, and
                                    // select_drag_move_symbol keeps the value it had at that
                                    // point.
                                    dkiDbStruct.ident1 = textData;
                                }

                                try
                                {
                                    // The library call runs only when `_f1f1a_` is set and either
                                    // dragging is on or legacy valve terminal symbols are enabled.
                                    if (SharedResources._f1f1a_
                                      && (select_drag_move_symbol || Options.FTOptions.InsertLegacyValveTerminalSymbols.Value))
                                    {
                                        if (!nextPasteStd)
                                        {
                                            // With dragging the filter is the assembled symbol
                                            // type plus ";MFS"; without it, which needs the legacy
                                            // option, it is "MF0".
                                            string filter = PritaToCode.AssembledSymbolType + ";MFS";
                                            if (!select_drag_move_symbol)
                                            {
                                                filter = "MF0";
                                            }

                                            string answerId;
                                            Dictionary<string, FTCircuit.ComponentList<FTComponent>> tmpClipBrd;
                                            bool goto_std_paste;
                                            // The returned dictionary replaces Clipbrds only if
                                            // the call returns true and the dictionary holds at
                                            // least one entry.
                                            if (libraryWindow._f13ed_(filter, dkiDbStruct.ident1, dkiDbStruct.ident2, dkiDbStruct.partno, dkiDbStruct._f1733_, _f1aca_._fdac_.basic_unit, repair_uri, true, out answerId, out tmpClipBrd, out goto_std_paste)
                                              && tmpClipBrd != null && tmpClipBrd.Count > 0)
                                            {
                                                Clipbrds = tmpClipBrd;
                                                nextPasteStd = true;
                                            }

                                            // A standard-paste request calls `_f1bbe_` with the
                                            // returned answerId, and also sets nextPasteStd when
                                            // no components were returned.
                                            if (goto_std_paste)
                                            {
                                                nextPasteStd = true;
                                                _f1bbe_(answerId);
                                            }
                                        }
                                    }
                                }
                                catch { }

                                // If the library supplied nothing, `_f1ea8_` receives the lookup
                                // entry. Clipbrds stays empty then, so `_f1d26_` is skipped below.
                                if (!nextPasteStd)
                                {
                                    _f1ea8_(repair_uri, dkiDbData, select_drag_move_symbol);
                                }
                            }
                        }
                        else if (Clipboard.ContainsImage())
                        {
                            // If GetImage returns null, the Bitmap format is read with conversion
                            // allowed. A failed read or cast leaves img null and the branch adds
                            // nothing.
                            Image img = Clipboard.GetImage();
                            if (img == null && Clipboard.GetDataObject() != null)
                            {
                                try { img = (Bitmap)Clipboard.GetDataObject().GetData(DataFormats.Bitmap, true); }
                                catch { img = null; }
                            }
                            if (img != null)
                            {
                                // The image becomes a new Bitmap component in the foreground, with
                                // `_f127b_` false and `_f3646_("default")` applied.
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive imageLink = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                FTComponent newComp = new FTComponent(FTObject.ObjectType.Bitmap);
                                newComp.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                                newComp._f127b_ = false;
                                newComp.GraphProps._f3646_("default");
                                Size imgSize = img.Size; // original size
                                // The extent uses the image's pixel size when both sides are
                                // positive, and 20 × 20 otherwise.
                                if (imgSize.Width > 0 && imgSize.Height > 0)
                                { // original size, if defined, or 20 x 20
                                    newComp.GraphProps.extent = new SizeD(imgSize);
                                }
                                else
                                {
                                    newComp.GraphProps.extent = new SizeD(20, 20);
                                }
                                // The image is written to a temporary file and linked so that it
                                // is centred on the component origin. Example: a 100 × 40 image is
                                // placed at (-50, -20) with extent 100 × 40.
                                string tmp = SharedResources.GetTempFileName();
                                img.Save(tmp);
                                imageLink.AddImageLink(tmp, new PointD(-newComp.GraphProps.extent.Width / 2, -newComp.GraphProps.extent.Height / 2), newComp.GraphProps.extent, false, null);
                                newComp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { imageLink }, 0);
                                // The component origin is set to (`_fe55_`, `_fe55_`) before
                                // positioning in `_f1d27_`.
                                newComp.GraphProps.origin = new PointD(_fe55_, _fe55_);

                                // The current drawing layer is assigned unless `_f2e4b_` is set.
                                if (!_f1aca_._fdac_.DrawingLayers._f2e4b_)
                                {
                                    newComp.GraphProps.layer = _f1aca_._fdac_.DrawingLayers.currentLayer;
                                }

                                FTCircuit.ComponentList<FTComponent> pasteDataComps = new FTCircuit.ComponentList<FTComponent>(1, _f1aca_._fdac_.basic_unit);
                                pasteDataComps.Add(newComp);
                                Clipbrds.Add("", pasteDataComps);
                            }

                        }
                        else if (Clipboard.ContainsData(DataFormats.MetafilePict))
                        {
                            // Metafiles are fetched through the Win32 clipboard helper with this
                            // form's handle. The component is then built exactly as in the bitmap
                            // branch.
                            Metafile img = GalriVia.OS.Win32InteropClipboard.GetEnhMetafileFromClipboard(this.Handle);
                            if (img != null)
                            {
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive imageLink = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                FTComponent newComp = new FTComponent(FTObject.ObjectType.Bitmap);
                                newComp.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                                newComp._f127b_ = false;
                                newComp.GraphProps._f3646_("default");
                                Size imgSize = img.Size; // original size
                                if (imgSize.Width > 0 && imgSize.Height > 0)
                                { // original size, if defined, or 20 x 20
                                    newComp.GraphProps.extent = new SizeD(imgSize);
                                }
                                else
                                {
                                    newComp.GraphProps.extent = new SizeD(20, 20);
                                }
                                string tmp = SharedResources.GetTempFileName();
                                img.Save(tmp);
                                imageLink.AddImageLink(tmp, new PointD(-newComp.GraphProps.extent.Width / 2, -newComp.GraphProps.extent.Height / 2), newComp.GraphProps.extent, false, null);
                                newComp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { imageLink }, 0);
                                newComp.GraphProps.origin = new PointD(_fe55_, _fe55_);

                                if (!_f1aca_._fdac_.DrawingLayers._f2e4b_)
                                {
                                    newComp.GraphProps.layer = _f1aca_._fdac_.DrawingLayers.currentLayer;
                                }

                                Clipbrds = new Dictionary<string, FTCircuit.ComponentList<FTComponent>>();
                                FTCircuit.ComponentList<FTComponent> pasteDataComps = new FTCircuit.ComponentList<FTComponent>(1, _f1aca_._fdac_.basic_unit);
                                pasteDataComps.Add(newComp);
                                Clipbrds.Add("", pasteDataComps);
                            }
                        }
                    }
                    // When `_f1d26_` fails, the method returns at once and skips `_fe80_` and the
                    // view refresh.
                    if (Clipbrds != null && Clipbrds.Count > 0)
                    {
                        if (!_f1d26_(nextPasteStd, Clipbrds))
                        {
                            return;
                        }
                    }
                    // The refresh runs even when nothing was pasted.
                    _f1aca_._fe80_();
                    _f1aca_.InvalidateAllViews(false);
                    _f1aeb_();
                }
            }
            catch { }
        }

        /// <summary>
        /// Wraps one clipboard dictionary for `_f1d27_`. It passes no global object map, enables
        /// the save_undo steps and automatic attribute text, and takes moveWithMouse from
        /// `_f1aa9_._f22c7_`. Any exception gives false.
        /// </summary>
        private bool _f1d26_(bool pasteStd, Dictionary<string, FTCircuit.ComponentList<FTComponent>> Clipbrds)
        {
            try
            {
                return _f1d27_(pasteStd, new List<Dictionary<string, FTCircuit.ComponentList<FTComponent>>>() { Clipbrds }, null, true, _f1aa9_._f22c7_, true);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Inserts every dictionary in ClipbrdsList into the active circuit. For each one it
        /// extracts the symbols, resolves global references and designations when a project exists,
        /// moves them into place, adds them and assigns position numbers. It returns false on a
        /// designation failure or an outer exception, and true otherwise, including when individual
        /// dictionaries failed.
        /// </summary>
        private bool _f1d27_(bool pasteStd, List<Dictionary<string, FTCircuit.ComponentList<FTComponent>>> ClipbrdsList,
          Dictionary<FTComponent, FTComponent> new_global_objects, bool save_undo, bool moveWithMouse, bool insert_auto_attrib_text)
        {
            try
            {
                Point p;

                // With save_undo, `_f10e3_` and `_f2fb2_` are called once for the whole paste.
                // Each failed dictionary later calls `_f3012_`.
                if (save_undo)
                {
                    _f1aca_._f10e3_();
                    _f1aca_._fdac_._f2fb2_();
                }

                // Example: cursor at client point (300, 150) with `_fdb4_` returning 1.5 gives
                // model point (200, 100). p itself stays in client pixels for
                // StartSelectionRectangle.
                p = Cursor.Position;
                p = _f1aca_._fe0c_.PointToClient(p);
                double x = p.X / _f1aca_._fdb4_();
                double y = p.Y / _f1aca_._fdb4_();
                double zoom = _f1aca_._fdb4_();
                // Stays 0 when save_undo is true. Otherwise it grows after each dictionary by that
                // dictionary's extent height plus 24, although it is only added in the
                // cursor-placement branch.
                double bufSafetyDistance = 0.0f;
                if (_f1aca_._fdac_.Components != null)
                {
                    // IDs present before the paste; when save_undo is false, only components whose
                    // IDs are not in this set are selected at the end.
                    HashSet<long> old_ids = new HashSet<long>();
                    foreach (FTComponent compo in _f1aca_._fdac_.Components)
                    {
                        old_ids.Add(compo.ID); // remember all old IDs, to make all new ones selected
                    }
                    FTProject Project = _f1456_(_f1aca_._fdac_);
                    foreach (Dictionary<string, FTCircuit.ComponentList<FTComponent>> Clipbrds in ClipbrdsList)
                    {
                        FTCircuit.ComponentList<GalriVia.FTComponent> pasteComponents = GalriVia.PritaToCode.MainTypeSymbols(Clipbrds);

                        try
                        {
                            // Paste in place applies when `_f1a8c_` is -1 or equals the active
                            // circuit's ID.
                            bool pasteInPlace = (_f1a8c_ == -1 || _f1a8c_ == _f1aca_._fdac_.ID);
                            FTCircuit.ComponentList<GalriVia.FTComponent> pasteObjects = pasteComponents;
                            GalriVia.FTCircuit otherCircuit = null;

                            if (Project != null && pasteObjects != null)
                            {
                                Dictionary<string, FTComponent> prototypes = new Dictionary<string, FTComponent>();
                                {
                                    // Prototypes are built only when the clipboard has more than
                                    // one entry and one of them is under GlobalObjectsEntry.
                                    if (Project != null && Clipbrds.Count > 1 && Clipbrds.ContainsKey(GalriVia.PritaToCode.GlobalObjectsEntry))
                                    {
                                        RepointGlobalObjectReferences(pasteObjects, Clipbrds[GalriVia.PritaToCode.GlobalObjectsEntry], Project, prototypes);
                                    }
                                }
                                Dictionary<string, FTComponent> safe_new_designations = new Dictionary<string, FTComponent>();
                                // A false result stops the whole paste; later dictionaries are not
                                // processed and false is returned.
                                if (!_f20c9_(Project, pasteObjects, prototypes, safe_new_designations, ref otherCircuit, pasteStd))
                                {
                                    return false;
                                }
                                // now designations are set and have to be mapped to the generator or local idents of Clipbrds, this is the main goal of new_global_objects!
                                if (Project != null && new_global_objects != null && Clipbrds.Count > 1 && Clipbrds.ContainsKey(GalriVia.PritaToCode.GlobalObjectsEntry))
                                {
                                    // Each global object is mapped to the component that now
                                    // carries its designation, as collected by `_f20c9_`.
                                    foreach (FTComponent comp in Clipbrds[GalriVia.PritaToCode.GlobalObjectsEntry])
                                    {
                                        if (safe_new_designations.ContainsKey(comp.designation))
                                        {
                                            new_global_objects[comp] = safe_new_designations[comp.designation];
                                        }
                                    }
                                }
                            }

                            // The extent is computed before any move, so it describes the
                            // components' clipboard coordinates.
                            GalriVia.RectangleD exts = GalriVia.FTCircuit.GetRealExtent(pasteObjects);
                            if (moveWithMouse || save_undo)
                            {
                                // The smallest real-rectangle X and Y are moved onto the cursor
                                // point. Example: minimum (40, 10) with cursor (200, 100) shifts
                                // by (160, 90).
                                double minX = 10000000;
                                double minY = 10000000;
                                foreach (GalriVia.FTComponent comp in pasteObjects)
                                {
                                    GalriVia.RectangleD rect = comp.GraphProps.GetRealRect();
                                    if (rect.X < minX)
                                    {
                                        minX = rect.X;
                                    }
                                    if (rect.Y < minY)
                                    {
                                        minY = rect.Y;
                                    }
                                }
                                FTCircuit.MoveObjects(pasteObjects, new PointD(x - minX, y - minY + bufSafetyDistance), false);
                            }
                            else if (pasteInPlace)
                            {
                                // The top-left of the view in model units comes from the negated
                                // offset `_fe61_` divided by zoom. Half the window size, `_fe57_`
                                // and minus the centre of exts are added, and the result is
                                // snapped to the `_fe55_` grid. Example: target.X 103 with
                                // `_fe55_` 5 gives round(20.6) = 21, so X becomes 105.
                                PointD target = new PointD(-_f1aca_._fe61_.X / zoom, -_f1aca_._fe61_.Y / zoom);
                                target.Offset(new PointD(_f1aca_.Width / 2 / zoom, _f1aca_.Height / 2 / zoom)); // Translate to the Center of the Window
                                target.Offset(_f1aca_._fe57_()); // Translate to the Mouse
                                target.Offset(new PointD(-exts.X - exts.Width / 2, -exts.Y - exts.Height / 2)); // Compensate the origin of pasted component
                                double new_x = Math.Round(target.X / _fe55_);
                                double new_y = Math.Round(target.Y / _fe55_);
                                FTCircuit.MoveObjects(pasteObjects, new PointD(new_x * _fe55_, new_y * _fe55_), false);
                            }
                            else
                            {
                                // Neither mouse placement nor in-place: the objects are shifted by
                                // `_fe57_` alone.
                                FTCircuit.MoveObjects(pasteObjects, _f1aca_._fe57_(), false);
                            }

                            // `_f2fc1_` is called on the pasted list before it is added to the
                            // circuit's component list.
                            _f1aca_._fdac_._f2fc1_(pasteComponents, false, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, Project, false, false);

                            _f1aca_._fdac_.Components.AddRange(pasteComponents);


                            if (!save_undo)
                            {
                                // Successive dictionaries stack vertically, each 24 units below
                                // the previous extent.
                                bufSafetyDistance = bufSafetyDistance + exts.Height + 24;
                            }
                            if (Project != null)
                            {
                                // Position numbers are assigned through a FlexList project
                                // adapter, and only when a project exists.
                                Project.DeterminePositionNumbers((List<FTComponent>)pasteComponents, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(Project));
                            }

                            try
                            {
                                if (insert_auto_attrib_text)
                                {
                                    _f1aca_._fdac_._f2fd9_(pasteComponents, Project, true, true, false, false, null, false);
                                }
                            }
                            catch { }

                            // Only for the plain-offset placement: when the pre-move extent does
                            // not intersect the visible rectangle, the view is fitted with
                            // FitToWindow(1f).
                            if (!(moveWithMouse || pasteInPlace)) // the pasted objects may lie outside the visible area
                            {
                                PointD p0 = new PointD(-_f1aca_._fe61_.X / zoom, -_f1aca_._fe61_.Y / zoom);
                                RectangleD rd = new RectangleD(p0, new SizeD(_f1aca_.ClientRectangle.Width / zoom, _f1aca_.ClientRectangle.Height / zoom));
                                if (!rd.IntersectsWith(exts))
                                {
                                    _f1aca_.FitToWindow(1f);
                                }
                            }
                            if (save_undo)
                            {
                                // The insertion is recorded on the active circuit with
                                // "~ActionInsertObjects". When `_f20c9_` set otherCircuit, that
                                // circuit records "~ActionDrawConnectionLine" with the active
                                // circuit's `_f3005_`.
                                _f1aca_._fdac_._f3009_("~ActionInsertObjects", true, false, -1, false, false);
                                _f1aca_._fdac_.SetChangedFlag();
                                if (otherCircuit != null)
                                { // new assignments from Generalkomponente to Instanzkomponente in a different circuit
                                    otherCircuit._f3009_("~ActionDrawConnectionLine", true, false, _f1aca_._fdac_._f3005_, false, false);
                                }
                            }
                            _f1aca_._fe59_(_fe55_);

                            if (Project != null && Project.circuit_tree != null)
                            {
                                Project.SetChangedFlag(_f1aca_._fdac_);
                            }

                            // The non-short-circuit & evaluates both flags. The selection
                            // rectangle starts at p, which is still in client coordinates.
                            if (save_undo & moveWithMouse)
                            {
                                _f1aca_.StartSelectionRectangle(p); // in CircuitView selektierte Komponenten bewegen
                            }
                        }
                        catch
                        {
                            // A failure affects only the current dictionary: with save_undo
                            // `_f3012_` is called, and the loop continues with the next one.
                            if (save_undo)
                            {
                                _f1aca_._fdac_._f3012_();
                            }
                        }
                    }
                    if (!save_undo)
                    {
                        // Without save_undo the old selection is cleared, and only components
                        // whose IDs were not present before the paste become selected.
                        _f1aca_._ff61_(); // deselect all
                        foreach (FTComponent compo in _f1aca_._fdac_.Components)
                        {
                            if (!old_ids.Contains(compo.ID))
                            {
                                compo.SelectObject();
                            }
                        }
                    }
                }
                else if (save_undo)
                {
                    // With no component list on the active circuit, `_f3012_` is called when
                    // save_undo was used, and true is still returned.
                    _f1aca_._fdac_._f3012_();
                }
                return true;
            }
            catch { }
            return false;
        }
    }
}
