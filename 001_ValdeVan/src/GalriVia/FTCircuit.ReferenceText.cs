/*
 * Builds cross-reference label text for components and gathers the reference data of a circuit.
 * The string overload of FormatReferenceText fills bracketed placeholder groups in a format
 * string. The component overload works out that format, the circuit holding the component, its
 * tab-separated position and its designation, then passes them to the string overload. The
 * componentCircuits output of CollectReferenceData can be passed back into FormatReferenceText as
 * a lookup cache. The UpdateTextLinks overloads wrap a circuit or a single component in a
 * component list with a fresh reference tree and forward it to a fuller overload.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;


namespace GalriVia {
    /// <summary>
    /// The FTCircuit class contains all information about a single circuit !
    /// 
    /// </summary>
    public partial class FTCircuit {

        /// <summary>
        /// A placeholder is only replaced inside a bracket group without nested brackets, and the
        /// brackets are dropped. For example, "[%PG%/][%CL%.][%RW%]" with pg "3", cl "2" and rw "A"
        /// gives "3/2.A". With an empty cl the whole "[%CL%.]" group is removed, giving "3/A". A
        /// placeholder outside brackets stays as literal text.
        /// </summary>
        public static string FormatReferenceText(string format, bool suppressPageInfo, string id, string pg, string pn, string cl, string rw, string to, string tc) {
            try {
                // A null or empty format skips all substitution and drops to the id fallback at
                // the end.
                if ((format != null) && (format.Length > 0)) {
                    if (suppressPageInfo) {
                        // When page info is suppressed, every bracket group holding %PN% or %PG%
                        // is removed before any substitution, so those values never appear.
                        format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%PN%[^\[\]]*?\]", "");
                        format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%PG%[^\[\]]*?\]", "");
                    }
                    // The placeholders are handled in a fixed order: PG, ID, PN, CL, RW, TO, TC.
                    // Each later step runs only while a '%' is still left, so the chain stops
                    // early once every placeholder has been resolved.
                    if (format.Contains("%")) {
                        // A null or empty value removes its whole bracket group, including the
                        // fixed text around it. Otherwise the pre and post text is kept and the
                        // value goes between them.
                        if ((pg == null) || (pg.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%PG%[^\[\]]*?\]", "");
                        else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%PG%(?<post>[^\[\]]*?)\]", "${pre}" + pg + "${post}");
                        if (format.Contains("%")) {
                            if ((id == null) || (id.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%ID%[^\[\]]*?\]", "");
                            else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%ID%(?<post>[^\[\]]*?)\]", "${pre}" + id + "${post}");
                            if (format.Contains("%")) {
                                if ((pn == null) || (pn.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%PN%[^\[\]]*?\]", "");
                                else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%PN%(?<post>[^\[\]]*?)\]", "${pre}" + pn + "${post}");
                                if (format.Contains("%")) {
                                    if ((cl == null) || (cl.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%CL%[^\[\]]*?\]", "");
                                    else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%CL%(?<post>[^\[\]]*?)\]", "${pre}" + cl + "${post}");
                                    if (format.Contains("%")) {
                                        if ((rw == null) || (rw.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%RW%[^\[\]]*?\]", "");
                                        else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%RW%(?<post>[^\[\]]*?)\]", "${pre}" + rw + "${post}");
                                        if (format.Contains("%")) {
                                            if ((to == null) || (to.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%TO%[^\[\]]*?\]", "");
                                            else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%TO%(?<post>[^\[\]]*?)\]", "${pre}" + to + "${post}");
                                            if (format.Contains("%")) {
                                                if ((tc == null) || (tc.Length < 1)) format = System.Text.RegularExpressions.Regex.Replace(format, @"\[[^\[\]]*?%TC%[^\[\]]*?\]", "");
                                                else format = System.Text.RegularExpressions.Regex.Replace(format, @"\[(?<pre>[^\[\]]*?)%TC%(?<post>[^\[\]]*?)\]", "${pre}" + tc + "${post}");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    while (format.EndsWith("\\n")) format = format.Substring(0, format.Length - 2);
                    while (format.StartsWith("\\n")) format = format.Substring(2);
                    // The trimming loops above repeatedly strip the two-character sequence
                    // backslash-n, not a real newline, from both ends. For example, "\n3/A\n"
                    // becomes "3/A".
                    return format;
                }
            } catch { }
            // Reached on an empty format or on any exception: the bare id is returned if there is
            // one, otherwise the marker "<?>".
            if ((id != null) && (id.Length >= 1)) return id;
            return "<?>";
        }

        /// <summary>
        /// Returns "&lt;?&gt;" whenever the owning circuit or the position can't be found, or when
        /// anything throws. Unlike the string overload, there is no fallback to the id here.
        /// </summary>
        public static string FormatReferenceText(FTProject prj, FTCircuit display_circ, FTComponent comp, bool checkPageSuppression, Dictionary<long, FTCircuit> componentCircuits) {
            try {
                if (display_circ != null) {
                    // The format string comes from the display circuit's drawing layer name.
                    string format = display_circ.GetDrawingLayerName(prj);
                    FTCircuit componentCircuit = null;
                    string tc = null;
                    string to = null;
                    bool suppressPageInfo = false;
                    // Page suppression is only considered when the component belongs to the
                    // display circuit itself. For components found elsewhere, suppressPageInfo
                    // stays false.
                    if ((display_circ.Components.Contains(comp)) || (display_circ.FindComponent(comp.ID) != null)) {
                        componentCircuit = display_circ;
                        if (checkPageSuppression) suppressPageInfo = display_circ.GetPartNumbersVisible(prj);
                    } else if ((prj != null) && (prj != null) && (prj.circuit_tree != null) && (prj._f2e71_(display_circ))) {
                        // The componentCircuits dictionary, as filled by CollectReferenceData, is
                        // checked first. A project-wide search is done only on a cache miss.
                        if ((componentCircuits != null) && (componentCircuits.ContainsKey(comp.ID))) componentCircuit = componentCircuits[comp.ID];
                        else prj.FindComponent(comp.ID, out componentCircuit);
                    }
                    if (componentCircuit != null) {
                        // For a move-packed component, the component returned by _f399d_ is used
                        // for the position, designation and attributes.
                        if (comp.is_move_packed) comp = comp._f399d_();
                        if (comp._f2f1_ != null) {
                            string[] str_arr = comp._f2f1_.Split("\t".ToCharArray());
                            // The position text must split on a tab into exactly two parts, which
                            // fill the CL and RW slots. Any other count gives "<?>".
                            if (str_arr.Length == 2) {
                                string id = comp.designation;
                                // When _f35c2_ is set, the PotentialDesignation attribute replaces
                                // the designation, and _f35fe_ supplies the two extra values that
                                // fill the last two placeholder slots.
                                if (comp._f35c2_) {
                                    id = comp.GetAttributeValue(FTConst.PotentialDesignation);
                                    comp._f35fe_(out tc, out to);
                                }
                                // The owning circuit's description fills the %PG% slot and its
                                // _f2e30_ fills the %PN% slot.
                                return FormatReferenceText(format, suppressPageInfo, id, componentCircuit.description, componentCircuit._f2e30_, str_arr[0], str_arr[1], tc, to);
                            }
                        }
                    }
                }
            } catch { }
            return "<?>";
        }

        /// <summary>
        /// The outputs are created empty first, so callers always get non-null objects. On an
        /// exception it returns false, and the outputs then hold whatever had been assigned before
        /// the failure.
        /// </summary>
        public static bool CollectReferenceData(FTCircuit circ, FTProject prj, out FTProject.ReferenceTree ref_tree, out FTObject.ReferenceDictionary references, out Hashtable objectIds, out Dictionary<long, FTCircuit> componentCircuits, bool add_local_references = true) {
            ref_tree = new FTProject.ReferenceTree();
            references = new FTObject.ReferenceDictionary();
            objectIds = new Hashtable();
            componentCircuits = new Dictionary<long, FTCircuit>();
            try {
                // The project-wide path is used only when the project has a circuit tree and
                // _f2e71_ accepts the circuit. add_local_references is used only on this path.
                if ((prj != null) && (prj != null) && (prj.circuit_tree != null) && (prj._f2e71_(circ))) {
                    prj.CollectReferences(circ, out ref_tree, out references, true, true, true, true, true, false, false, add_local_references, false);
                    objectIds = prj.CollectObjectIDs(circ);
                    // Gives the component-to-circuit map that FormatReferenceText can use to skip
                    // repeated project searches.
                    componentCircuits = prj.GetComponentCircuits();
                } else {
                    // Without a usable project, a local tree is rooted at the translated
                    // "~AttributeTree" label. It is then passed to AddCircuitReferences, whose
                    // return value replaces it.
                    ref_tree = new FTProject.ReferenceTree(SharedResources.TransProg("~AttributeTree"), 0, null, null);

                    ref_tree = FTTreeNode.AddCircuitReferences(circ, null, "", references, ref_tree, true, true, true, true, true, true, false, false, null, false);
                    // On this path componentCircuits stays the empty dictionary created above.
                    objectIds = circ.CollectObjectIDs();
                }
                return true;
            } catch { }
            return false;
        }

        /// <summary>
        /// Updates every component of the circuit with a fresh reference tree and updateAll set to
        /// true. The flags and the component list returned by the full overload are discarded.
        /// </summary>
        public static void UpdateTextLinks(FTCircuit circ, FTProject prj, FTKB kb) {
            bool needsCheck = false;
            bool textsChanged = false;
            bool linksChanged = false;
            bool updateAll = true;
            FTProject.ReferenceTree refTree = new FTProject.ReferenceTree();
            SharedResources.DebugLog("UpdateTextLinks", false);
            UpdateTextLinks(circ.Components, circ, prj, null, refTree, null, null, null, kb, out needsCheck, out textsChanged, out linksChanged, ref updateAll, null);
        }

        /// <summary>
        /// Updates the text links of one component by wrapping it in a one-element list.
        /// </summary>
        public static void UpdateTextLinks(FTComponent comp, FTCircuit circ, FTProject prj, FTComponent[] pot_tri_cons, FTKB kb) {
            // The list is created with capacity 1 and uses the circuit's basic_unit, so it matches
            // the circuit it belongs to.
            FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>(1, circ.basic_unit);
            comps.Add(comp);
            bool needsCheck = false;
            bool textsChanged = false;
            bool linksChanged = false;
            bool updateAll = true;
            FTProject.ReferenceTree refTree = new FTProject.ReferenceTree();
            UpdateTextLinks(comps, circ, prj, null, refTree, null, null, pot_tri_cons, kb, out needsCheck, out textsChanged, out linksChanged, ref updateAll, null);
        }

        /// <summary>
        /// this method updates all text attributes of a circuit !
        ///
        /// </summary>
        /// <param name="comps">[in] a list of components, whose texts shall be updated
        /// </param>
        /// <param name="ref_circ">[in] the reference circuit
        /// </param>
        /// <param name="pot_tri_cons">[in] a list of <see cref="T:GalriVia.FTComponent" /> in <paramref name="ref_circ" />, which can takes over triangular connections.
        /// </param>
        /// <param name="needsCheck">[out] true, if the text must be checked by the user !
        /// </param>
        /// <param name="updateAll">[in,out] true, if the update is performed for all components, else false !
        /// </param>
        /// <returns>the components returned by the full update
        /// </returns>
        public static FTCircuit.ComponentList<FTComponent> UpdateTextLinks(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, FTComponent[] pot_tri_cons, FTKB kb, out bool needsCheck, out bool textsChanged, out bool linksChanged,  ref bool updateAll, System.ComponentModel.BackgroundWorker worker) {
            // The outputs are reset here, but the forwarded overload assigns them again through
            // its own out parameters.
            needsCheck = false;
            textsChanged = false;
            linksChanged = false;
            FTProject.ReferenceTree refTree = new FTProject.ReferenceTree();
            // Forwards to the full overload with a fresh reference tree and null for the other
            // lookup arguments. updateAll is passed by reference, so the callee may change it for
            // the caller.
            return UpdateTextLinks(comps, ref_circ, prj, null, refTree, null, null, pot_tri_cons, kb, out needsCheck, out textsChanged, out linksChanged, ref updateAll, worker);
        }
    }
}
