/*
 * Links circuit components to one another and to shared part data. It looks up accessory part
 * numbers in the shared accessory DB and filters this circuit's Components by kind. It also counts
 * extra table pages, groups cross-reference and potential components, resolves stored IDs or
 * reference labels to components and lines, and asks the TelriBex connection check set which
 * connectors join. AssignTerminalToStrip frees a terminal's old strip slot before taking a slot on
 * the named strip, and passes each other circuit it edits through SaveChangedAndUndo. Nearly every
 * method catches all exceptions and then returns null, an empty result or what it has gathered so
 * far.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// Scans SharedResources.DKIAccessoryDB for the first entry whose partno equals part_nr and
        /// whose accessory_part_nos is not empty, and splits that list on ';'. For example "A1;B2"
        /// gives {"A1","B2"}, and "A;;B" keeps the empty middle element. It returns null for an
        /// empty part_nr, a missing DB, no matching entry, a redirect target that is not found, or
        /// any exception.
        /// </summary>
        public static string[] GetAccessoryPartNumbers(string part_nr)
        {
            string[] symbs = null;
            try
            {
                if (!String.IsNullOrEmpty(part_nr) && SharedResources.DKIAccessoryDB != null)
                {
                    foreach (XMLInOut.DkiDbStruct acc in SharedResources.DKIAccessoryDB)
                    {
                        if (!String.IsNullOrEmpty(acc.accessory_part_nos) && acc.partno == part_nr)
                        {
                            if (acc.accessory_part_nos.StartsWith("*"))//link anderer eintrag
                            {
                                // Drops the leading '*' to get the partno of the entry to redirect
                                // to, so "*4711" looks for partno "4711". The redirect is followed
                                // once: if the target's list starts with '*' as well, it is split
                                // as is and the first element keeps the star.
                                string dest = acc.accessory_part_nos.Substring(1);
                                foreach (XMLInOut.DkiDbStruct dest_acc in SharedResources.DKIAccessoryDB)
                                {
                                    if (!String.IsNullOrEmpty(dest_acc.accessory_part_nos) && dest_acc.partno == dest)
                                    {
                                        symbs = dest_acc.accessory_part_nos.Split(new char[] { ';' });
                                        break;
                                    }
                                }
                            }
                            else
                                symbs = acc.accessory_part_nos.Split(new char[] { ';' });

                            // Stops at the first entry with a matching partno, even when its
                            // redirect found nothing, so later entries with the same partno are
                            // never looked at.
                            break;
                        }
                    }
                }
            }
            catch
            {
                symbs = null;
            }
            return symbs;
        }


        /// <summary>
        /// Returns the accessory part numbers shared by every part in part_nrs, as a set
        /// intersection with duplicates removed. For example A→{x,y,z} and B→{y,z,w} give {y,z}.
        /// The result is null when the array is empty or null, when any single lookup returns null,
        /// or on an exception. An empty array is returned when the parts share nothing. Element
        /// order follows HashSet enumeration and is not defined.
        /// </summary>
        public static string[] GetAccessoryPartNumbers(string[] part_nrs)
        {
            try
            {
                if (part_nrs.Length > 0)
                {
                    HashSet<string> common = null;

                    foreach (string part_nr in part_nrs)
                    {
                        string[] accs = GetAccessoryPartNumbers(part_nr);
                        if (accs == null) return null; //must occur for one

                        if (common == null)
                        {
                            // The first part's list seeds the set, and each later part can only
                            // shrink it.
                            common = new HashSet<string>(accs);
                        }
                        else
                        {
                            // Keeps only the entries of common that also appear in this part's
                            // list.
                            common = new HashSet<string>(common.Intersect(accs));
                        }
                    }

                    return common.ToArray();
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Returns the components whose kind matches one of the flags in types, in Components
        /// order. Each flag test needs all of that flag's bits. Because the tests form an else-if
        /// chain, a component is added at most once even when it matches several requested kinds.
        /// On an exception, the components collected up to that point are returned.
        /// </summary>
        public List<FTComponent> GetComponentsByType(ComponentKinds types)
        {
            // Capacity is set to Components.Count because the result can never hold more than
            // that.
            List<FTComponent> comps = new List<FTComponent>(Components.Count);
            try
            {
                foreach (FTComponent comp in Components)
                {
                    // AttributeLinks, the last test, leaves out components with _f35ab_ set, so a
                    // linked text is only taken under MainComponents. CrossReferences also accepts
                    // a component that has a non-empty _f35c0_ but is not itself a cross-reference
                    // object.
                    if ((types & ComponentKinds.MainComponents) == (ComponentKinds.MainComponents) && comp._f35ab_)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.SecondarySymbols) == (ComponentKinds.SecondarySymbols) && comp._f35ac_)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.SubComponents) == (ComponentKinds.SubComponents) && comp._f35ad_)
                        comps.Add(comp);
                    else if ((types & ComponentKinds._f122c_) == (ComponentKinds._f122c_) && comp.ClassType == FTObject.ObjectType.TerminalStrip)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.Terminals) == (ComponentKinds.Terminals) && comp.ClassType == FTObject.ObjectType._e165_)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.CableBundles) == (ComponentKinds.CableBundles) && comp.ClassType == FTObject.ObjectType._e16b_)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.CableSymbols) == (ComponentKinds.CableSymbols) && comp.ClassType == FTObject.ObjectType.Cable)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.CrossReferences) == (ComponentKinds.CrossReferences) && (comp.is_cross_reference_object || !String.IsNullOrEmpty(comp._f35c0_)))
                        comps.Add(comp);
                    else if ((types & ComponentKinds.Interruptions) == (ComponentKinds.Interruptions) && comp._f35c2_)
                        comps.Add(comp);
                    else if ((types & ComponentKinds.AttributeLinks) == (ComponentKinds.AttributeLinks) && comp.IsLinkedText && !comp._f35ab_)
                        comps.Add(comp);
                }
            }
            catch { }
            return comps;
        }
        /// <summary>
        /// Returns the largest number of pages beyond the first that any table-like component
        /// needs, or 0 when there is none. For each list, the count is _f2e63_ divided by _f1227_,
        /// minus one when the division is exact, which is ceil(_f2e63_/_f1227_) − 1. For example,
        /// 25/10 gives 2, 20/10 gives 1 and 5/10 gives 0. A component counts only under the first
        /// branch that fits, so a text box with both a ConnectionList and a CableList is measured
        /// by the ConnectionList alone.
        /// </summary>
        public int GetExtraTablePageCount()
        {
            int extra_table_pages = 0;
            foreach (FTComponent comp in Components)
            {
                // The try is inside the loop, so one component that throws is skipped and the scan
                // continues with the next.
                try
                {
                    // Only _ec8_ components are measured by PartsListSettings. Every other branch
                    // needs ObjectType.Table.
                    if (comp.ClassType == FTObject.ObjectType._ec8_ &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.PartsListSettings != null)
                    {
                        // Both values must be positive. This guards against dividing by zero and
                        // leaves empty lists at 0 extra pages.
                        if (comp.GraphProps.text_box.PartsListSettings._f1227_ > 0 && comp.GraphProps.text_box.PartsListSettings._f2e63_ > 0)
                        {
                            int pages = comp.GraphProps.text_box.PartsListSettings._f2e63_ / comp.GraphProps.text_box.PartsListSettings._f1227_;
                            if ((comp.GraphProps.text_box.PartsListSettings._f2e63_ % comp.GraphProps.text_box.PartsListSettings._f1227_) == 0)
                                pages--;
                            if (pages > extra_table_pages)
                                extra_table_pages = pages;
                        }
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.ConnectionList != null)
                    {
                        if (comp.GraphProps.text_box.ConnectionList._f1227_ > 0 && comp.GraphProps.text_box.ConnectionList._f2e63_ > 0)
                        {
                            int pages = comp.GraphProps.text_box.ConnectionList._f2e63_ / comp.GraphProps.text_box.ConnectionList._f1227_;
                            if ((comp.GraphProps.text_box.ConnectionList._f2e63_ % comp.GraphProps.text_box.ConnectionList._f1227_) == 0)
                                pages--;
                            if (pages > extra_table_pages)
                                extra_table_pages = pages;
                        }
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.CableList != null)
                    {
                        if (comp.GraphProps.text_box.CableList._f1227_ > 0 && comp.GraphProps.text_box.CableList._f2e63_ > 0)
                        {
                            int pages = comp.GraphProps.text_box.CableList._f2e63_ / comp.GraphProps.text_box.CableList._f1227_;
                            if ((comp.GraphProps.text_box.CableList._f2e63_ % comp.GraphProps.text_box.CableList._f1227_) == 0)
                                pages--;
                            if (pages > extra_table_pages)
                                extra_table_pages = pages;
                        }
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.CableMap != null)
                    {
                        if (comp.GraphProps.text_box.CableMap._f1227_ > 0 && comp.GraphProps.text_box.CableMap._f2e63_ > 0)
                        {
                            int pages = comp.GraphProps.text_box.CableMap._f2e63_ / comp.GraphProps.text_box.CableMap._f1227_;
                            if ((comp.GraphProps.text_box.CableMap._f2e63_ % comp.GraphProps.text_box.CableMap._f1227_) == 0)
                                pages--;
                            if (pages > extra_table_pages)
                                extra_table_pages = pages;
                        }
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.TerminalAssignmentDiagram != null)
                    {
                        if (comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_ > 0 && comp.GraphProps.text_box.TerminalAssignmentDiagram._f2e63_ > 0)
                        {
                            int pages = comp.GraphProps.text_box.TerminalAssignmentDiagram._f2e63_ / comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_;
                            if ((comp.GraphProps.text_box.TerminalAssignmentDiagram._f2e63_ % comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_) == 0)
                                pages--;
                            if (pages > extra_table_pages)
                                extra_table_pages = pages;
                        }
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.FlexList != null)
                    {
                        // A flex list does not use the division. A positive settings.index is
                        // taken as the page count as it stands.
                        int pages = 0;
                        try
                        {
                            FlexListSettings settings = comp.GraphProps.text_box.FlexList;
                            if (settings.index > 0)
                                pages = settings.index;

                        }
                        catch { }

                        if (pages > extra_table_pages)
                            extra_table_pages = pages;
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table &&
                        comp.GraphProps.text_box != null &&
                        comp.GraphProps.text_box.TableLink != null &&
                        comp.GraphProps.text_box.TableLink._f1227_ > 0 && comp.GraphProps.text_box.TableLink._f2e63_ > 0)
                    {
                        // Starts from the same division estimate as the other lists. When
                        // CalculateStartRowsForExportOf returns start rows, their count minus one
                        // replaces it, so {0,40,80} gives 2. If that call throws, the division
                        // estimate is kept.
                        int pages = comp.GraphProps.text_box.TableLink._f2e63_ / comp.GraphProps.text_box.TableLink._f1227_;
                        if ((comp.GraphProps.text_box.TableLink._f2e63_ % comp.GraphProps.text_box.TableLink._f1227_) == 0)
                            pages--;
                        try
                        {
                            int[] start_rows = comp.GraphProps.text_box.TableLink.table.CalculateStartRowsForExportOf(comp.GraphProps.text_box.TableLink._f1227_);
                            if (start_rows != null && start_rows.Length > 0)
                                pages = start_rows.Length - 1;
                        }
                        catch { }
                        if (pages > extra_table_pages)
                            extra_table_pages = pages;
                    }
                }
                catch
                {
                }
            }

            return extra_table_pages;
        }
        /// <summary>
        /// Adds the ID of each component whose _f3965_ is false to the caller's set. Because a
        /// HashSet ignores duplicates, the same set can be passed to several circuits to gather all
        /// IDs. An exception stops the scan, and IDs added before it stay in the set.
        /// </summary>
        public void CollectMainIDs(HashSet<long> MainIDs)
        {
            try
            {
                foreach (FTComponent comp in Components)
                {
                    if (!comp._f3965_)
                        MainIDs.Add(comp.ID);
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns the cross-reference objects that either have at least two group members or carry
        /// a text box. Objects with neither are skipped. It returns null instead of an empty array
        /// when none qualify or on an exception.
        /// </summary>
        public FTComponent[] GetCrossReferenceComponents()
        {
            try
            {
                List<FTComponent> cross_refs = null;
                foreach (FTComponent comp in Components)
                {
                    if (comp.is_cross_reference_object)
                    {
                        if (cross_refs == null)
                            cross_refs = new List<FTComponent>();

                        if (comp.group_members != null && comp.group_members.Count >= 2)
                            cross_refs.Add(comp);
                        else if (comp.GraphProps.text_box != null)
                            cross_refs.Add(comp);
                    }
                }
                if (cross_refs != null && cross_refs.Count > 0)
                    return cross_refs.ToArray();
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Does the same as the overload above, but only for objects whose _f35c0_ equals label by
        /// ordinal string comparison. A null label matches only objects whose _f35c0_ is null.
        /// </summary>
        public FTComponent[] GetCrossReferenceComponents(string label)
        {
            try
            {
                List<FTComponent> cross_refs = new List<FTComponent>();
                foreach (FTComponent comp in Components)
                {
                    if (comp.is_cross_reference_object && comp._f35c0_ == label)
                    {
                        if (cross_refs == null)
                            cross_refs = new List<FTComponent>();

                        if (comp.group_members != null && comp.group_members.Count >= 2)
                            cross_refs.Add(comp);
                        else if (comp.GraphProps.text_box != null)
                            cross_refs.Add(comp);
                    }
                }
                if (cross_refs != null && cross_refs.Count > 0)
                    return cross_refs.ToArray();
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Groups components of type _e164_ that have _f35c2_ set, keyed by the string _f3519_
        /// returns for FTConst.PotentialTarget. Components with an empty key are skipped. It
        /// returns null when no group was formed or on an exception.
        /// </summary>
        public Dictionary<string, List<FTComponent>> GetPotentialComps()
        {
            Dictionary<string, List<FTComponent>> pot_groups = null;
            // Holds this circuit's monitor during the scan. AssignTerminalToStrip locks circuits
            // on the same object, so the two do not interleave on one circuit. Returning from
            // inside the lock releases it.
            lock (this)
            {
                try
                {
                    foreach (FTComponent comp in Components)
                    {
                        if (comp.ClassType == FTObject.ObjectType._e164_ && comp._f35c2_)
                        {
                            string group = comp._f3519_(FTConst.PotentialTarget);
                            if (!String.IsNullOrEmpty(group))
                            {
                                if (pot_groups == null)
                                    pot_groups = new Dictionary<string, List<FTComponent>>();

                                List<FTComponent> pot_comps = null;
                                if (pot_groups.ContainsKey(group))
                                    pot_comps = pot_groups[group];
                                else
                                    pot_groups.Add(group, pot_comps = new List<FTComponent>(1));

                                // Guards against adding the same instance twice when Components
                                // holds it more than once.
                                if (!pot_comps.Contains(comp))
                                    pot_comps.Add(comp);
                            }
                        }
                    }

                    if (pot_groups != null && pot_groups.Count > 0)
                        return pot_groups;
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Handles each other circuit only once per batch, which is tracked by changed_circuits. It
        /// calls _f2f44_(false), sets the changed flag, records the circuit and then calls
        /// _f2fb2_(false), in that order. Nothing happens for this circuit itself or for one
        /// already in the list.
        /// </summary>
        void SaveChangedAndUndo(List<FTCircuit> changed_circuits,FTCircuit term_circ)
        {
            try
            {
                if (term_circ != this && !changed_circuits.Contains(term_circ))
                {
                    term_circ._f2f44_(false);
                    term_circ.SetChangedFlag();
                    changed_circuits.Add(term_circ);
                    term_circ._f2fb2_(false);
                }
            }
            catch { }

        }

        /// <summary>
        /// Moves a terminal to the strip named strip_name and then refreshes its designation, strip
        /// and level attributes and their text labels. When the name differs from the current one,
        /// the terminal's old slot is cleared first and a slot on the new strip is then claimed.
        /// The return value is the other circuit whose strip lost the slot. It is null when the old
        /// strip is in this circuit, was not found, or an exception occurred.
        /// </summary>
        public FTCircuit AssignTerminalToStrip(string strip_name, FTComponent term, FTProject prj, bool auto_designation, string designation_pattern, int show_designation, int show_strip_label, int show_level, List<FTCircuit> changed_circuits)
        {
            FTCircuit changed_circ = null;
            try
            {
                if (term._e165_._f1080_ != strip_name)
                {

                    // The name is written before either strip is searched, so it stays changed
                    // even if no new slot is found later.
                    term._e165_._f1080_ = strip_name;

                    //remove link to last
                    FTCircuit circ = this;
                    // Searches this circuit first and falls back to the project only when
                    // prj._f2e71_(this) holds. The out parameter then reports which circuit holds
                    // the old strip.
                    FTComponent last_term = FindStripByTerminal(term.ID);
                    if (last_term == null && prj != null && prj.circuit_tree != null && prj._f2e71_(this))
                        last_term = prj.FindStripByTerminal(term.ID, out circ);
                    if (last_term != null && circ != null)
                    {
                        lock (circ)
                        {
                            if (circ != this)
                                changed_circ = circ;

                            int counter = 0;
                            foreach (FTComponent.TerminalStripInfo.TerminalEntry last_term_term in last_term.TerminalStrip.terminals)
                            {
                                // counter is the 1-based position of the entry being examined, so
                                // freeing the third entry resets its Label to "3".
                                counter++;
                                if (last_term_term._fd4a_ == term.ID)
                                {
                                    //save undo
                                    if (changed_circuits != null)
                                    {
                                        // Records the owning circuit before its strip entry is
                                        // changed, so the circuit's state is saved first.
                                        SaveChangedAndUndo(changed_circuits,changed_circ);
                                    }


                                    // Clearing the ID and marking the entry free makes the slot
                                    // available to other terminals.
                                    last_term_term._fd4a_ = 0;
                                    last_term_term.IsFree = true;
                                    last_term_term.Name = null;
                                    last_term_term.Label = counter.ToString();

                                    break;
                                }
                            }
                        }
                    }

                    // Resets circ, because the previous project search may have pointed it at
                    // another circuit.
                    circ = this;
                    FTComponent _nterm = FindTerminalStrip(strip_name, prj);
                    if (_nterm == null && prj != null && prj.circuit_tree != null && prj._f2e71_(this))
                        _nterm = prj.FindTerminalStrip(strip_name, out circ);
                    if (_nterm != null && circ != null)
                    {
                        // A negative idx means the strip gave no slot. The terminal's position and
                        // designation then stay as they were, but the circuit is still flagged as
                        // changed.
                        int idx = _nterm.TerminalStrip._f39f1_(term._e165_);
                        if (idx >= 0)
                        {
                            term._e165_.position = idx + 1;
                            if (!auto_designation)
                            {
                                // When the slot has no label, it takes the 1-based position, so
                                // idx 4 gives "5". That label then becomes the terminal's
                                // designation.
                                if (String.IsNullOrEmpty(_nterm.TerminalStrip.terminals[idx].Label))
                                    _nterm.TerminalStrip.terminals[idx].Label = term._e165_.position.ToString();
                                term._e165_.designation = _nterm.TerminalStrip.terminals[idx].Label;
                            }
                            _nterm.TerminalStrip.terminals[idx].IsFree = false;
                            _nterm.TerminalStrip.terminals[idx]._fd4a_ = term.ID;
                        }

                        if (auto_designation)
                        {
                            // Adds one to the number in designation_pattern. Group 1 is greedy, so
                            // group 2 captures only the last digit: "X12" splits into "X1", 2 and
                            // "", which gives "X13", and "K7" gives "K8". The pattern is left
                            // unchanged when it has no digit.
                            Match m = Regex.Match(designation_pattern, @"(.*\D*)(\d+)(\D*.*)");
                            int num = -1;
                            if (m.Success && m.Groups.Count > 2 && int.TryParse(m.Groups[2].ToString(), out num))
                            {
                                string pre = m.Groups[1].ToString();
                                designation_pattern = pre + ((num + 1).ToString()) + m.Groups[3].ToString();
                            }
                        }
                        // Flags whichever circuit holds the new strip, whether that is this
                        // circuit or another one found in the project.
                        circ.SetChangedFlag();
                    }
                }

                //create new attrib and label display
                bool hor_rotation = (term.GraphProps.rotation <= 45 || term.GraphProps.rotation >= 315) || (term.GraphProps.rotation >= 135 && term.GraphProps.rotation <= 225);

                // This block runs whether or not the strip changed, so calling with the same strip
                // name only refreshes attributes and labels. hor_rotation, computed above, is true
                // within 45° of 0°, 180° or 360°: 30° and 200° count as horizontal, while 90° does
                // not. Each of the three attribute blocks has its own try, so a failure in one
                // does not skip the others.
                try
                {
                    // The attribute is always set, whatever show_designation says. Its ID is what
                    // the label links to below.
                    FTComponent.ComponentAttribute comp = term.SetAttribute(FTConst.TerminalDesignation, term._e165_._f34ce_, "");

                    // A negative flag leaves any existing label untouched. A value of 1 shows the
                    // label, creating it if needed, and any other non-negative value hides an
                    // existing label.
                    if (show_designation >= 0)
                    {
                        if (show_designation == 1)
                        {
                            FTComponent label = term._f351a_(FTConst.TerminalDesignation);
                            if (label == null)
                            {
                                label = new FTComponent(FTObject.ObjectType.Text, term._f397e_, false);
                                FTComponent.ComponentGraphics.TextAlignHor halign = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                FTComponent.ComponentGraphics.TextAlignVer valign = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                                // A horizontal terminal puts its label at one point from
                                // term._f353c_, left-aligned and shifted by (−2,−6). Otherwise the
                                // label is centred at another point and shifted by (−15,−10).
                                if (hor_rotation)
                                {
                                    label.GraphProps.origin = term._f353c_(1, 0, 0, 0, 0, 1);
                                    label.GraphProps.origin.Offset(-2, -6);
                                }
                                else
                                {
                                    label.GraphProps.origin = term._f353c_(0.5, 0, 0, 0, 0, -1);
                                    halign = FTComponent.ComponentGraphics.TextAlignHor.Center;
                                    valign = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                                    label.GraphProps.origin.Offset(-15, -10);
                                }
                                label.GraphProps.extent.Width = 10;
                                label.GraphProps.extent.Height = 10;
                                label.GraphProps.layer = term.GraphProps.layer;

                                // The initial text is a placeholder built from the terminal's
                                // designation plus a suffix. It is replaced by the real value
                                // right after this.
                                label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
                                    new string[] { term.designation + FTConst.DotTerminalDesignation },
                                    FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e197_,
                                    0, Color.Black, halign, valign,
                                    FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                            }
                            else
                                label.GraphProps.visible = true;


                            // LinkIds ties the label to the attribute just set, and TextLines
                            // shows the designation currently stored on the terminal.
                            label.GraphProps.text_box.LinkIds = new long[] { comp.ID };
                            label.GraphProps.text_box.TextLines = new string[] { term._e165_.designation };
                            // The Contains check stops a reused label from being added to
                            // Components a second time.
                            if (!Components.Contains(label))
                                Components.Add(label);
                            // Pairs the label with the attribute key on the terminal. The lookup
                            // by _f351a_ at the top of this block uses the same key, so the next
                            // call reuses this label instead of creating a new one.
                            term._f34ed_(FTConst.TerminalDesignation, label);
                            label.GraphProps._f3641_();
                        }
                        else
                        {
                            FTComponent label = term._f351a_(FTConst.TerminalDesignation);
                            if (label != null)
                                label.GraphProps.visible = false;
                        }
                    }
                }
                catch { }

                try
                {
                    // The same pattern as the designation block, applied to the strip name held in
                    // _f39ea_.
                    FTComponent.ComponentAttribute comp = term.SetAttribute(FTConst.TerminalStripDesignation, term._e165_._f39ea_, "");

                    if (show_strip_label >= 0)
                    {
                        if (show_strip_label == 1)
                        {
                            FTComponent label = term._f351a_(FTConst.TerminalStripDesignation);
                            if (label == null)
                            {
                                bool show_other = true;
                                // No strip label is created when any non-user auto-attribute
                                // display for FTConst.ObjectID is shown at a non-default position.
                                // In that case label stays null.
                                foreach (AutoAttributeDisplay disp in FindCircuitAutoAttributeDisplay(prj))
                                {
                                    if (disp._f2e_ == FTConst.ObjectID && !disp.IsUserAttribute)
                                    {
                                        if (disp.show && disp.pos != DesignationPos.Default)
                                            show_other = false;
                                    }
                                }
                                if (show_other)
                                {
                                    label = new FTComponent(FTObject.ObjectType.Text, term._f397e_, false);
                                    FTComponent.ComponentGraphics.TextAlignHor halign = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                    FTComponent.ComponentGraphics.TextAlignVer valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                    if (hor_rotation)
                                    {
                                        label.GraphProps.origin = term._f353c_(0, 0, -10, 0, 0, 1);
                                        label.GraphProps.origin.Offset(-5, 0);
                                    }
                                    else
                                    {
                                        label.GraphProps.origin = term._f353c_(0.5, 1, 0, 10, 0, 1);
                                        halign = FTComponent.ComponentGraphics.TextAlignHor.Center;
                                        valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                        label.GraphProps.origin.Offset(-5, -5);
                                    }
                                    label.GraphProps.extent.Width = 10;
                                    label.GraphProps.extent.Height = 10;
                                    label.GraphProps.layer = term.GraphProps.layer;

                                    label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
                                        new string[] { term.designation + FTConst.DotTerminalStripDesignation },
                                        FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e198_,
                                        0, Color.Black, halign, valign,
                                        FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                }
                            }
                            else
                                label.GraphProps.visible = true;

                            // Needed because label is still null when creation was suppressed
                            // above. Nothing is linked or added then.
                            if (label != null)
                            {
                                label.GraphProps.text_box.LinkIds = new long[] { comp.ID };
                                label.GraphProps.text_box.TextLines = new string[] { term._e165_._f39ea_ };
                                if (!Components.Contains(label))
                                    Components.Add(label);
                                term._f34ed_(FTConst.TerminalStripDesignation, label);
                                label.GraphProps._f3641_();
                            }
                        }
                        else
                        {
                            FTComponent label = term._f351a_(FTConst.TerminalStripDesignation);
                            if (label != null)
                                label.GraphProps.visible = false;
                        }
                    }
                }
                catch { }

                try
                {
                    // The same pattern as the strip block, applied to the terminal level as a
                    // decimal string. Unlike the strip label, creation here is not suppressed by
                    // auto-attribute displays.
                    FTComponent.ComponentAttribute comp = term.SetAttribute(FTConst.TerminalLevel, term._e165_.level.ToString(), "");

                    if (show_level >= 0)
                    {
                        if (show_level == 1)
                        {
                            FTComponent label = term._f351a_(FTConst.TerminalLevel);
                            if (label == null)
                            {
                                label = new FTComponent(FTObject.ObjectType.Text, term._f397e_, false);
                                FTComponent.ComponentGraphics.TextAlignHor halign = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                FTComponent.ComponentGraphics.TextAlignVer valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                if (hor_rotation)
                                {
                                    label.GraphProps.origin = term._f353c_(0, 0, -10, 0, 0, 1);
                                    label.GraphProps.origin.Offset(-5, 0);
                                }
                                else
                                {
                                    label.GraphProps.origin = term._f353c_(0.5, 1, 0, 10, 0, 1);
                                    halign = FTComponent.ComponentGraphics.TextAlignHor.Center;
                                    valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                    label.GraphProps.origin.Offset(-5, -5);
                                }
                                label.GraphProps.extent.Width = 10;
                                label.GraphProps.extent.Height = 10;
                                label.GraphProps.layer = term.GraphProps.layer;

                                label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
                                    new string[] { term.designation + FTConst.DotTerminalLevel },
                                    FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e198_,
                                    0, Color.Black, halign, valign,
                                    FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                            }
                            else
                                label.GraphProps.visible = true;


                            label.GraphProps.text_box.LinkIds = new long[] { comp.ID };
                            label.GraphProps.text_box.TextLines = new string[] { term._e165_.level.ToString() };
                            if (!Components.Contains(label))
                                Components.Add(label);
                            term._f34ed_(FTConst.TerminalLevel, label);
                            label.GraphProps._f3641_();
                        }
                        else
                        {
                            FTComponent label = term._f351a_(FTConst.TerminalLevel);
                            if (label != null)
                                label.GraphProps.visible = false;
                        }
                    }
                }
                catch { }

            }
            catch { }
            return changed_circ;
        }

        /// <summary>
        /// Returns the list it was given. The other arguments are not used, and modified keeps the
        /// value passed in.
        /// </summary>
        public static ComponentList<FTComponent> PrepareComponents(ComponentList<FTComponent> Components,FTCircuit ref_circ,FTProject prj,ref bool modified,FTKB kb,System.ComponentModel.BackgroundWorker worker)
        {
            return Components;
        }
        /// <summary>
        /// Resolves each ID by looking it up in circ first and then anywhere in prj. IDs that are
        /// not found are skipped, the order of links is kept, and a repeated ID gives a repeated
        /// entry. It returns null for null links, when nothing resolves, or on an exception.
        /// </summary>
        public static FTComponent[] ResolveComponents(long[] links, FTCircuit circ, FTProject prj)
        {
            if (links == null)
                return null;

            try
            {
                List<FTComponent> comps = new List<FTComponent>();
                foreach (long link in links)
                {
                    FTComponent comp = circ.FindComponent(link);
                    if (comp == null && prj != null)
                    {
                        FTCircuit tmp;
                        comp = prj.FindComponent(link, out tmp);
                    }
                    if (comp != null)
                        comps.Add(comp);
                }

                return comps.Count > 0 ? comps.ToArray() : null;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Resolves a reference label rather than IDs. It collects the project's references for
        /// circ with a fixed set of options and reads the entry keyed by link +
        /// FTConst.DotObjectID, whose keys are component IDs. Each ID is looked up in circ and then
        /// in the project. It returns null when prj is null, when nothing resolves, or on an
        /// exception.
        /// </summary>
        public static FTComponent[] ResolveComponents(string link, FTCircuit circ, FTProject prj)
        {
            try
            {
                if (prj != null)
                {
                    List<FTComponent> comps = new List<FTComponent>();
                    FTProject.ReferenceTree ref_tree = null;
                    FTObject.ReferenceDictionary comp_refs = null;
                    prj.CollectReferences(circ, out ref_tree, out comp_refs, true, true, true, true, true, false, false, true, false);
                    var comp_ref = comp_refs.GetValue(link + FTConst.DotObjectID);
                    if (comp_ref != null && comp_ref.Count > 0)
                    {
                        foreach (long comp_id in comp_ref.Keys)
                        {
                            FTCircuit circ_of_comp = circ;
                            FTComponent comp = circ.FindComponent(comp_id);
                            if (comp == null)
                                comp = prj.FindComponent(comp_id, out circ_of_comp);
                            if (comp != null)
                                comps.Add(comp);
                        }
                    }

                    return comps.Count > 0 ? comps.ToArray() : null;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Works like the ID overload of ResolveComponents, but for lines found by _ff5a_, first in
        /// circ and then in the project.
        /// </summary>
        public static FTLine[] ResolveLines(long[] links, FTCircuit circ, FTProject prj)
        {
            if (links == null)
                return null;

            try
            {
                List<FTLine> lines = new List<FTLine>();
                foreach (long link in links)
                {
                    FTLine line = circ._ff5a_(link);
                    if (line == null && prj != null)
                    {
                        FTCircuit tmp;
                        line = prj._ff5a_(link, out tmp);
                    }
                    if (line != null)
                        lines.Add(line);
                }

                return lines.Count > 0 ? lines.ToArray() : null;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Works like the label overload of ResolveComponents, but turns the collected IDs into
        /// lines through _ff5a_.
        /// </summary>
        public static FTLine[] ResolveLines(string link, FTCircuit circ, FTProject prj)
        {
            try
            {
                if (prj != null)
                {
                    List<FTLine> lines = new List<FTLine>();
                    FTProject.ReferenceTree ref_tree = null;
                    FTObject.ReferenceDictionary line_refs = null;
                    prj.CollectReferences(circ, out ref_tree, out line_refs, true, true, true, true, true, false, false, true, false);
                    var line_ref = line_refs.GetValue(link + FTConst.DotObjectID);
                    if (line_ref != null && line_ref.Count > 0)
                    {
                        foreach (long line_id in line_ref.Keys)
                        {
                            FTCircuit circ_of_comp = circ;
                            FTLine line = circ._ff5a_(line_id);
                            if (line == null)
                                line = prj._ff5a_(line_id, out circ_of_comp);
                            if (line != null)
                                lines.Add(line);
                        }
                    }

                    return lines.Count > 0 ? lines.ToArray() : null;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Passes comp and the component that owns con as the set of components to check, and uses
        /// con's ID as the source connector.
        /// </summary>
        public static FTConnector[] FindConnectedConnectors(FTComponent comp, FTConnector con, TelriBex.ConnectionRules kb)
        {
            return FindConnectedConnectors(new FTComponent[] { comp, con.component }, con.ID, kb);
        }

        internal void HandleNotification(string message)
        {
        }
        /// <summary>
        /// Asks the connection check set which connectors can join connector_id. The connectors of
        /// comps are written to an XML stream and loaded into a TelriBex.ConnectionCheckSet. The
        /// returned IDs are then mapped back to connector objects of comps. It returns null when
        /// comps or kb is null, when intitialize does not return 0, when nothing matches, or on an
        /// exception.
        /// </summary>
        public static FTConnector[] FindConnectedConnectors(FTComponent[] comps, long connector_id, TelriBex.ConnectionRules kb)
        {
            try
            {
                if (comps == null)
                    return null;

                if (kb != null)
                {
                    XMLInOut xml = new XMLInOut(null);
                    //export symbols
                    MemoryStream stream = xml.XMLWriteComponentConnectors(comps, null);

                    // Rewinds the stream, so the check set reads from the first byte no matter
                    // where the writer left the position.
                    stream.Position = 0;

                    TelriBex.ConnectionCheckSet probingLib = new TelriBex.ConnectionCheckSet();
                    if (probingLib.intitialize(stream) == 0)
                    {
                        long[] conns = probingLib._f556c_(connector_id, kb);
                        if (conns != null && conns.Length > 0)
                        {
                            // Connector IDs must be unique across comps. A duplicate makes
                            // Dictionary.Add throw, and the method then returns null.
                            Dictionary<long, FTConnector> all_conns = new Dictionary<long, FTConnector>();
                            foreach (FTComponent comp in comps)
                            {
                                foreach (FTConnector comp_conn in comp.GetAllConnectors())
                                    all_conns.Add(comp_conn.ID, comp_conn);
                            }

                            List<FTConnector> ret_conns = new List<FTConnector>();
                            foreach (long conn in conns)
                            {
                                // IDs from the check set that belong to none of the given
                                // components are ignored.
                                if (all_conns.ContainsKey(conn))
                                {
                                    bool add = true;
                                    try
                                    {
                                        // Throws when the source connector is not among comps. The
                                        // catch below then keeps the candidate.
                                        FTConnector orig_conn = all_conns[connector_id];
                                        // The filter applies only when the source connector's
                                        // _f3a98_._f13f0_ is "universal-interface-target" and its
                                        // component's part number is in
                                        // SharedResources.PartNoRemapping. In that case a
                                        // candidate is kept only if an entry has the candidate
                                        // component's sym_name and a ParentID ending in ":" plus
                                        // the source's _f2e1f_. For example, a source _f2e1f_ of
                                        // "P1" matches a ParentID of "X:P1".
                                        if (orig_conn._f3a98_ != null && orig_conn._f3a98_._f13f0_ == "universal-interface-target"
                                            && orig_conn.component != null && orig_conn.component.DKI != null && !String.IsNullOrEmpty(orig_conn.component.DKI.part_nr))
                                        {
                                            string symb_name = all_conns[conn].component.DKI.sym_name;
                                            string part_nr = orig_conn.component.DKI.part_nr;
                                            if (SharedResources.PartNoRemapping.ContainsKey(part_nr))
                                            {
                                                add = false;
                                                string port_id = orig_conn._f2e1f_;
                                                foreach (var part_no_remaping in SharedResources.PartNoRemapping[part_nr].Entries)
                                                {
                                                    if (part_no_remaping.SymbolName == symb_name && part_no_remaping.ParentID.EndsWith(":" + port_id))
                                                    {
                                                        // The candidate is added here while add stays false,
                                                        // so it is not added a second time below.
                                                        ret_conns.Add(all_conns[conn]);
                                                        break;
                                                    }
                                                }
                                                
                                            }
                                        }
                                    }
                                    catch { add = true; }

                                    if(add)
                                        ret_conns.Add(all_conns[conn]);
                                }
                            }

                            if (ret_conns.Count > 0)
                                return ret_conns.ToArray();
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        

        /// <summary>
        /// Checks the given connector against all components of this circuit. A null con returns
        /// null.
        /// </summary>
        public FTConnector[] FindConnectedConnectors(FTConnector con, TelriBex.ConnectionRules kb)
        {
            try
            {
                if (con != null)
                {
                    return FindConnectedConnectors(Components.ToArray(), con.ID, kb);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Builds a terminal pin under parent, adds it to Components and returns it, or returns
        /// null on an exception. The graphic is a primitive of size 4 at the centre plus two lines
        /// from y=±4 to y=±12. Together they span the 12×24 extent, and a connector sits at each
        /// line end.
        /// </summary>
        public FTComponent AddTerminalPin(FTObject.SymbolType connector_type, double dx, double dy, double rot, double line_width, Color color, FTComponent parent)
        {
            try
            {
                FTComponent pin = new FTComponent(FTObject.ObjectType._e165_, parent, true);
                pin._e165_ = new FTComponent.TerminalInfo();

                pin._f34d1_.MoName = FTObject._f3593_(pin.ClassType, connector_type);
                pin._f127b_ = false;

                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] symb = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[3];
                symb[0]._f36e1_(new PointD(0, 0), 4, line_width, color, Color.Transparent, LineStyle.STY_STDLINE, true);
                symb[1].AddLine(0, 4, 0, 12, line_width, color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                symb[2].AddLine(0, -4, 0, -12, line_width, color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);

                pin.GraphProps._f37e5_(symb, 0);
                pin.GraphProps.extent = new SizeD(12, 24);
                // A rotation of 0 centres the 12×24 box on (dx,dy), so (100,50) gives the origin
                // (94,38). Any other rotation swaps the half-sizes to (dx−12,dy−6).
                if (rot == 0)
                    pin.GraphProps.origin = new PointD(dx - 6, dy - 12);
                else
                    pin.GraphProps.origin = new PointD(dx - 12, dy - 6);
                pin.GraphProps.rotation = rot;


                FTConnector conn1 = new FTConnector(connector_type);
                FTConnector conn2 = new FTConnector(connector_type);

                // AddConnector below needs at least one layer, so a "connectors" layer is created
                // when there is none.
                if (pin.GraphProps.Layers.Length < 1)
                    pin.GraphProps._f3646_("connectors");

                pin.AddConnector(pin.GraphProps.Layers[0], conn1);
                pin.AddConnector(pin.GraphProps.Layers[0], conn2);

                Components.Add(pin);

                // The connector IDs are assigned only when _f132f_ is set, with _f2f25_ numbering
                // them 0 and 1.
                if (_f132f_ != null)
                {
                    conn1._f2e1f_ = _f2f25_(connector_type, 0);
                    conn2._f2e1f_ = _f2f25_(connector_type, 1);
                }
                // Places the connectors at the ends of the two lines, 12 units above and below the
                // centre.
                conn1.GraphProps._f3a8a_ = new PointD(0, -12);
                conn2.GraphProps._f3a8a_ = new PointD(0, +12);
                conn1.GraphProps.extent = conn2.GraphProps.extent = new SizeD(10, 10);

                return pin;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Maps the ID of each logo box or grafcet PLC component to that component. A duplicate ID
        /// makes Add throw, and the entries collected before it are returned.
        /// </summary>
        public static Dictionary<long, FTComponent> GetLogoBoxComponents(ComponentList<FTComponent> comps)
        {
            Dictionary<long, FTComponent> boxes = new Dictionary<long, FTComponent>();
            try
            {
                foreach (FTComponent comp in comps)
                {
                    if (comp.is_logo_box || comp.is_grafcet_plc)
                    {
                        boxes.Add(comp.ID, comp);
                    }
                }
            }
            catch { }

            return boxes;

        }
    }
}
