/*
 * Models one folder of a project's page tree: each node holds pages in Circuits, child folders in
 * TreeNodes, a back link in Parent, and pages set aside in parked_circuits. Most settings are
 * resolved by climbing Parent until a node that owns the value is found, with SharedResources
 * supplying the root default. Recursive methods search, edit and reorder the tree. The non-generic
 * enumerator yields every unparked page depth-first and feeds the many collectors that gather
 * components under the node's syncRoot lock. AddReferences and AddCircuitReferences walk the same
 * tree to build a ReferenceTree and to fill a ReferenceDictionary with dotted keys for folder
 * attributes, page placeholders, components, connectors and lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace GalriVia
{
    public partial class FTTreeNode : IEnumerable
    {
        /// <summary>
        /// Orders nodes by ToString, which returns the raw text, ignoring case. string.Compare puts
        /// a null text before any non-null one, so folders without a name sort first.
        /// </summary>
        public class TreeNodeTextComparer : IComparer<FTTreeNode>
        {
            public int Compare(FTTreeNode a, FTTreeNode b)
            {
                return string.Compare(a.ToString(), b.ToString(), ignoreCase: true);
            }
        }

        /// <summary>
        /// Gives a Count over every page the wrapped node enumerates, which includes the pages of
        /// all descendant folders but not parked ones. The count is recomputed by a full walk on
        /// each read, so its cost grows with the number of pages and it always reflects the current
        /// tree.
        /// </summary>
        public class SubtreeCircuits
        {
            private FTTreeNode Node;

            public SubtreeCircuits(FTTreeNode node)
            {
                Node = node;
            }

            public int Count
            {
                get
                {
                    int num = 0;
                    // The cast selects the explicit IEnumerable implementation further down; the
                    // loop body only tallies, and the discard merely touches the loop variable.
                    foreach (FTCircuit item in (IEnumerable)Node)
                    {
                        _ = item;
                        num++;
                    }
                    return num;
                }
            }
        }

        public enum _f431e_
        {
            None,
            _e209_,
            _e20a_,
            Indeterminate
        }

        public bool _f431f_ = false;

        public _f431e_ _f4320_ = _f431e_.None;

        /// <summary>
        /// Starts true and is set on this node and on every descendant by _f4357_.
        /// </summary>
        public bool _f431d_ = true;

        /// <summary>
        /// Per-node lock taken by _f2e06_ and the component collectors. Locking one node does not
        /// lock its children's syncRoot objects, so calls on different nodes of the same tree do
        /// not exclude each other.
        /// </summary>
        private object syncRoot = new object();

        /// <summary>
        /// Assigned from SharedResources.NewObjectId in the constructor; FindNode and
        /// CollectObjectIDs key on it.
        /// </summary>
        public long ID;

        /// <summary>
        /// Null until the first attribute is added. Entries with inherited set are copies of a
        /// parent attribute made by AddReferences, and lookups such as GetAttributeValue forward
        /// them to Parent instead of reading their own value.
        /// </summary>
        public List<FTComponent.ComponentAttribute> UserAttributes;

        /// <summary>
        /// Child folders; null when there are none, and every recursive method checks for null
        /// before walking the list.
        /// </summary>
        public List<FTTreeNode> TreeNodes;

        /// <summary>
        /// Null only for a root. AddFolder and _f436e_ do not set it, so code that attaches a
        /// folder must also assign Parent for inherited lookups to reach the new parent.
        /// </summary>
        public FTTreeNode Parent;

        /// <summary>
        /// Pages directly in this folder, in display order. Null means no pages; several methods
        /// create the list lazily on the first add.
        /// </summary>
        public List<FTCircuit> Circuits;

        /// <summary>
        /// Pages moved out of Circuits by ParkCircuit. The enumerator skips them, and so does every
        /// collector, while _f2e71_, _f4363_ and _f4374_ still search them.
        /// </summary>
        public List<FTCircuit> parked_circuits = null;

        /// <summary>
        /// Created in the constructor around this node so callers can read a live count of the
        /// subtree's pages.
        /// </summary>
        public SubtreeCircuits AllCircuits;
        /// <summary>
        /// This node's own layer set; _f4343_ decides whether it or an ancestor's set is used.
        /// </summary>
        public FTCircuit.DrawingLayerSet DrawingLayers = new FTCircuit.DrawingLayerSet();

        public bool visible { get; set; } = true;

        /// <summary>
        /// Recognizes the special folder by exact, case-sensitive equality with
        /// FTConst._ObjectsToBePlaced. Such a folder keeps its raw text as display text, is left
        /// out of the reference tree, and marks pages added to it with _f2daf_.
        /// </summary>
        public bool IsObjectsToBePlacedFolder
        {
            get
            {
                return text == FTConst._ObjectsToBePlaced;
            }
        }

        /// <summary>
        /// Raw folder name used by ToString, sorting, dotted paths and directory names.
        /// </summary>
        public string text;

        private string displayText;

        /// <summary>
        /// The getter falls back to text when this is the special folder or when nothing (null or
        /// empty) was stored, and otherwise strips leading and trailing tab characters, so a stored
        /// "\tPumps\t" reads as "Pumps". Storing null, as RefreshDisplayTexts does when no
        /// translation applies, therefore makes the node show its raw text.
        /// </summary>
        public string _f3023_
        {
            get
            {
                if (IsObjectsToBePlacedFolder || string.IsNullOrEmpty(displayText))
                {
                    return text;
                }
                return displayText.Trim('\t');
            }
            set
            {
                displayText = value;
            }
        }

        /// <summary>
        /// True only when a password is stored and equals SharedResources._f33c0_; AddCircuitToTree
        /// compares this flag on a page and on the root.
        /// </summary>
        public bool _f2da9_
        {
            get
            {
                return password != null && password == SharedResources._f33c0_;
            }
        }

        /// <summary>
        /// The setter is ignored while the current value already equals SharedResources._f33c0_, so
        /// once that value is stored it can no longer be replaced through this property.
        /// </summary>
        public string password
        {
            get
            {
                return passwordValue;
            }
            set
            {
                if (password != SharedResources._f33c0_)
                {
                    passwordValue = value;
                }
            }
        }

        /// <summary>
        /// True when _f22fb_ is null or empty; _f4348_ and _f4349_ use it to decide whether to
        /// defer to Parent.
        /// </summary>
        public bool _f2ee9_
        {
            get
            {
                return string.IsNullOrEmpty(_f22fb_);
            }
        }

        /// <summary>
        /// Follows Parent recursively until a node without a parent; a node with no parent is its
        /// own root.
        /// </summary>
        public FTTreeNode Root
        {
            get
            {
                if (Parent != null)
                {
                    return Parent.Root;
                }
                return this;
            }
        }

        /// <summary>
        /// Optional path segment that FindNodeByPath tries before text when it builds a child's
        /// candidate path.
        /// </summary>
        public string path;

        private string passwordValue;

        public string _f4323_;

        public string file_name;

        public Rectangle draw_rect;

        public string _f22fb_;

        public string _f22fd_;

        public string _f22fc_;

        public FTCircuit._f2ee5_ _f2ee6_;

        /// <summary>
        /// Set to inches by the constructor when SharedResources._f346e_ holds.
        /// </summary>
        public FTUnitLength _f2eea_;

        /// <summary>
        /// When true, _f434b_ returns the parent's _f2ee6_ instead of this node's own; the
        /// constructor clears it on roots.
        /// </summary>
        public bool _f2ee7_ = true;

        /// <summary>
        /// Scale factor of this folder, 1.0 by default. _f434c_ reads the effective value, and
        /// _f434d_ copies it into child folders and pages that follow their parent.
        /// </summary>
        public double basic_unit = 1.0;

        /// <summary>
        /// When true and a parent exists, _f434c_ takes the parent's factor, and the parent's
        /// _f434d_ overwrites this node's basic_unit.
        /// </summary>
        public bool _f2eeb_ = false;

        /// <summary>
        /// Resolved together with _f1294_ and _f1293_ by _f4350_, _f4351_ and _f4352_, where null
        /// means use the parent's value. _f1294_ starts as an empty string rather than null, so a
        /// new node answers "" from _f4351_ without asking its parent.
        /// </summary>
        public string _f1292_;

        public string _f1294_ = "";

        public string _f1293_;

        /// <summary>
        /// When true, _f2f02_ asks the parent instead of returning _f2dd1_; roots start with it
        /// false so they answer with their own _f2dd1_.
        /// </summary>
        public bool _f2dd0_ = true;

        public bool _f2dd1_;

        /// <summary>
        /// This node's attribute display list. FindNodeAutoAttributeDisplay chooses between it and
        /// an ancestor's list, and RenameAttributeReferences rewrites names in it.
        /// </summary>
        public List<FTCircuit.AutoAttributeDisplay> _f2dd9_ = new List<FTCircuit.AutoAttributeDisplay>();

        /// <summary>
        /// When true, FindNodeAutoAttributeDisplay defers to the parent; roots start with it false.
        /// </summary>
        public bool _f2dda_ = true;

        /// <summary>
        /// Null means this node takes both this value and _f2585_ from its ancestors; see _f2dcf_,
        /// _f4344_ and _f4345_.
        /// </summary>
        public string _f22f9_;

        public bool _f2585_ = FTConst.PageDesignationFlag;

        /// <summary>
        /// Own designation format; when its inherit flag is set, _f4346_ and
        /// FindDesignationFormatNode look to ancestors.
        /// </summary>
        public DesignationFormat designation_format = new DesignationFormat();

        /// <summary>
        /// Own drawing frame; when its inherit flag is set, _f4347_ and _f237f_ look to ancestors.
        /// </summary>
        public FrameData drawing_frame = new FrameData();

        /// <summary>
        /// True exactly when _f22f9_ is null. Assigning true clears _f22f9_; assigning false
        /// changes nothing, so a node stops inheriting only once a non-null _f22f9_ is stored.
        /// </summary>
        public bool _f2dcf_
        {
            get
            {
                return _f22f9_ == null;
            }
            set
            {
                if (value)
                {
                    _f22f9_ = null;
                }
            }
        }

        /// <summary>
        /// When useLayerColors is false the node's own set is used; when true the request climbs to
        /// the parent, and only a root that has useLayerColors true falls back to
        /// SharedResources._f2584_. The constructor clears the flag on roots, so in a freshly built
        /// tree the climb ends at the root's own set.
        /// </summary>
        public FTCircuit.DrawingLayerSet _f4343_
        {
            get
            {
                if (!DrawingLayers.useLayerColors)
                {
                    return DrawingLayers;
                }
                if (Parent != null)
                {
                    return Parent._f4343_;
                }
                return SharedResources._f2584_;
            }
        }

        /// <summary>
        /// Returns the _f22f9_ of the nearest node, starting here, whose value is not null, else
        /// SharedResources._f22f9_.
        /// </summary>
        public string _f4344_
        {
            get
            {
                if (!_f2dcf_)
                {
                    return _f22f9_;
                }
                if (Parent != null)
                {
                    return Parent._f4344_;
                }
                return SharedResources._f22f9_;
            }
        }

        /// <summary>
        /// Uses the same owner as _f4344_: _f2585_ is read from the first node with a non-null
        /// _f22f9_, not from the first node whose own flag was changed. With no such node the
        /// shared default is used.
        /// </summary>
        public bool _f4345_
        {
            get
            {
                if (!_f2dcf_)
                {
                    return _f2585_;
                }
                if (Parent != null)
                {
                    return Parent._f4345_;
                }
                return SharedResources._f2585_;
            }
        }

        /// <summary>
        /// Climbs until a format whose inherit flag is clear. If even the root inherits, a new
        /// DesignationFormat(true) is built on every call, so edits to the returned object are not
        /// kept anywhere.
        /// </summary>
        public DesignationFormat _f4346_
        {
            get
            {
                if (!designation_format.inherit)
                {
                    return designation_format;
                }
                if (Parent != null)
                {
                    return Parent._f4346_;
                }
                return new DesignationFormat(true);
            }
        }

        /// <summary>
        /// Same climb for the drawing frame, but an inheriting root yields null, so callers must
        /// handle a missing frame.
        /// </summary>
        public FrameData _f4347_
        {
            get
            {
                if (!drawing_frame.inherit)
                {
                    return drawing_frame;
                }
                if (Parent != null)
                {
                    return Parent._f4347_;
                }
                return null;
            }
        }

        /// <summary>
        /// With new_ids set, user attributes are deep-cloned; otherwise the copy shares the same
        /// attribute list. Drawing layers, pages and child folders are always copied. Each child
        /// copy is re-parented to the new node so that inherited lookups stay inside the copy.
        /// </summary>
        public FTTreeNode Clone(bool new_ids)
        {
            // MemberwiseClone first copies every field by reference, including Parent,
            // parked_circuits and _f2dd9_, so the top-level copy still points at the source's
            // parent and shares every list that is not replaced below.
            FTTreeNode copy = (FTTreeNode)MemberwiseClone();
            if (new_ids && UserAttributes != null)
            {
                copy.UserAttributes = new List<FTComponent.ComponentAttribute>(UserAttributes.Count);
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    copy.UserAttributes.Add(userAttribute.Clone(new_ids));
                }
            }
            if (DrawingLayers != null)
            {
                copy.DrawingLayers = DrawingLayers.Clone();
            }
            if (Circuits != null)
            {
                copy.Circuits = new List<FTCircuit>(Circuits.Count);
                foreach (FTCircuit circuit in Circuits)
                {
                    // ShallowCopy creates the page copy; the fields below are then copied across
                    // explicitly, assigning strings and scalars and cloning _f26b1_, _f2dbd_ and
                    // designation_format so the copy can change those without touching the source
                    // page.
                    FTCircuit circuitCopy = circuit.ShallowCopy(true, new_ids, true);
                    circuitCopy.description = circuit.description;
                    circuitCopy._f2e30_ = circuit._f2e30_;
                    circuitCopy.file_name = circuit.file_name;
                    circuitCopy._f2f49_ = circuit._f2f49_;
                    circuitCopy._f2eea_ = circuit._f2eea_;
                    circuitCopy.basic_unit = circuit.basic_unit;
                    circuitCopy._f2dae_ = circuit._f2dae_;
                    circuitCopy.object_ref_name = circuit.object_ref_name;
                    circuitCopy.object_ref_id = circuit.object_ref_id;
                    circuitCopy._f2daf_ = circuit._f2daf_;
                    circuitCopy._f26b1_ = circuit._f26b1_.Clone();
                    circuitCopy._f2dbd_ = circuit._f2dbd_.Clone();
                    circuitCopy.designation_format = circuit.designation_format.Clone();
                    circuitCopy._f1292_ = circuit._f1292_;
                    circuitCopy._f1294_ = circuit._f1294_;
                    circuitCopy._f1293_ = circuit._f1293_;
                    circuitCopy._f2dda_ = circuit._f2dda_;
                    copy.Circuits.Add(circuitCopy);
                }
            }
            if (TreeNodes != null)
            {
                copy.TreeNodes = new List<FTTreeNode>(TreeNodes.Count);
                foreach (FTTreeNode child in TreeNodes)
                {
                    // The recursive call has already copied and re-linked the child's own
                    // descendants; the assignment after it replaces the parent link that
                    // MemberwiseClone carried over from the source child.
                    FTTreeNode childCopy = child.Clone(new_ids);
                    copy.TreeNodes.Add(childCopy);
                    childCopy.Parent = copy;
                }
            }
            return copy;
        }

        /// <summary>
        /// Recomputes the display text of this node and of every descendant for project prj. When a
        /// table exists but holds nothing for text, TranslateNodeText returns null and the _f3023_
        /// getter falls back to text, so both branches end up showing text in that case.
        /// </summary>
        public void RefreshDisplayTexts(FTProject prj)
        {
            SharedResources.LanguageTable translations = SharedResources.GetTranslationTable(this, prj);
            if (translations != null)
            {
                _f3023_ = TranslateNodeText(prj, text, translations);
            }
            else
            {
                _f3023_ = text;
            }
            if (TreeNodes != null)
            {
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    treeNode.RefreshDisplayTexts(prj);
                }
            }
        }

        /// <summary>
        /// Returns null on any exception, on empty text, when no table is given, and when nothing
        /// was produced, so callers treat null as no translation.
        /// </summary>
        public static string TranslateNodeText(FTProject prj, string text, SharedResources.LanguageTable translations)
        {
            try
            {
                if (translations == null || string.IsNullOrEmpty(text))
                {
                    return null;
                }
                // With the project flag set, the text is split by FTTextBox._f367b_ into string
                // triples; only the middle element is looked up in id_texts, while the first and
                // last are copied unchanged. For a triple ("A ", "k", "!") with id_texts mapping
                // "k" to "x", the result is "A x!".
                if (prj._f4381_)
                {
                    StringBuilder result = new StringBuilder();
                    foreach (string[] parts in FTComponent.ComponentGraphics.FTTextBox._f367b_(text, prj._f4380_))
                    {
                        result.Append(parts[0]);
                        if (!string.IsNullOrEmpty(parts[1]) && translations.id_texts.ContainsKey(parts[1]))
                        {
                            result.Append(translations.id_texts[parts[1]]);
                        }
                        else
                        {
                            result.Append(parts[1]);
                        }
                        result.Append(parts[2]);
                    }
                    // An empty result, for instance when the splitter yields no triples, falls
                    // through to null rather than returning an empty string.
                    if (result.Length > 0)
                    {
                        return result.ToString();
                    }
                }
                else if (translations.id_texts.ContainsKey(text))
                {
                    // Without the project flag the whole text is the lookup key, so only an exact
                    // match is translated.
                    return translations.id_texts[text];
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Lists every descendant folder, excluding this node. Direct children come first, then
        /// each child's descendants in turn: with children A and B where A holds A1, the result is
        /// A, B, A1. An exception stops the walk and returns what was gathered so far.
        /// </summary>
        public List<FTTreeNode> GetAllSubfolders()
        {
            List<FTTreeNode> list = new List<FTTreeNode>();
            try
            {
                if (TreeNodes != null)
                {
                    list.AddRange(TreeNodes);
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        list.AddRange(treeNode.GetAllSubfolders());
                    }
                }
            }
            catch
            {
            }
            return list;
        }

        /// <summary>
        /// A root node owns its settings instead of inheriting them. It also starts with the
        /// default attribute displays from AutoAttributeDisplay._f2dd5_().
        /// </summary>
        public FTTreeNode(FTTreeNode parent)
        {
            // Each node gets a fresh ID and its parent link here, but the constructor does not add
            // the node to the parent's TreeNodes; the caller does that separately.
            ID = SharedResources.NewObjectId;
            Parent = parent;
            if (parent == null)
            {
                DrawingLayers.useLayerColors = false;
                _f2ee7_ = false;
                _f2dda_ = false;
                _f2dd0_ = false;
                _f2dd9_ = FTCircuit.AutoAttributeDisplay._f2dd5_();
            }
            // When SharedResources._f346e_ is set, every new node, root or not, starts with inch
            // units and a factor of 1.016 instead of 1.0.
            if (SharedResources._f346e_)
            {
                _f2eea_ = FTUnitLength.Unit_in;
                basic_unit = 1.016;
            }
            // Created last so the wrapper refers to the fully initialized node.
            AllCircuits = new SubtreeCircuits(this);
        }

        /// <summary>
        /// Returns the raw text, not the translated display text, so the comparer and anything
        /// listing nodes by ToString use the raw name; it is null when text was never set.
        /// </summary>
        public override string ToString()
        {
            return text;
        }

        /// <summary>
        /// Returns the nearest node, starting from the given node, whose drawing_frame is not inheriting.
        /// The root is returned as it is, even if it inherits.
        /// </summary>
        public static FTTreeNode _f237f_(FTTreeNode node)
        {
            try
            {
                if (node == null)
                {
                    return null;
                }
                // Climbs while the node has a parent and its frame inherits. For a chain root, A
                // (inherits), B (inherits), a call with B returns root; if A owned its frame, A
                // would be returned instead.
                if (node.Parent != null && node.drawing_frame.inherit)
                {
                    if (node.Parent != null)
                    {
                        return _f237f_(node.Parent);
                    }
                    return null;
                }
                return node;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// True as soon as one page in the subtree has page_view.invalid unset.
        /// </summary>
        public static bool _f4328_(FTTreeNode node)
        {
            try
            {
                if (node == null)
                {
                    return false;
                }
                // This node's pages are checked before any child folder, and parked pages are
                // never looked at.
                if (node.Circuits != null)
                {
                    foreach (FTCircuit circuit in node.Circuits)
                    {
                        if (!circuit.page_view.invalid)
                        {
                            return true;
                        }
                    }
                }
                if (node.TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in node.TreeNodes)
                    {
                        if (_f4328_(treeNode))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Gate used by most collectors and lookups below: when no folder in the subtree has a page
        /// in Circuits they return their empty result without walking.
        /// </summary>
        public bool _f4329_
        {
            get
            {
                return HasAnyPage(this);
            }
        }

        /// <summary>
        /// Reports whether any folder in the subtree has a non-empty Circuits list; empty folders
        /// and parked pages do not count, and a null node gives false.
        /// </summary>
        public static bool HasAnyPage(FTTreeNode node)
        {
            try
            {
                if (node == null)
                {
                    return false;
                }
                if (node.Circuits != null && node.Circuits.Count > 0)
                {
                    return true;
                }
                if (node.TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in node.TreeNodes)
                    {
                        if (HasAnyPage(treeNode))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Adds an empty user attribute for each name referenced by a frame text box that is not
        /// yet defined. Names starting with "%" are left out, and components with attached_object set are
        /// skipped.
        /// </summary>
        public void AddMissingFrameAttributes(FTCircuit.ComponentList<FTComponent> frame_comps)
        {
            try
            {
                // Names already defined on this node are gathered first so each frame link can be
                // checked against them; duplicate names in UserAttributes collapse to one key.
                Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
                if (UserAttributes != null)
                {
                    foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                    {
                        if (!dictionary.ContainsKey(userAttribute.name))
                        {
                            dictionary.Add(userAttribute.name, value: true);
                        }
                    }
                }
                foreach (FTComponent frame_comp in frame_comps)
                {
                    // Only text boxes flagged as linked contribute names.
                    if (frame_comp.GraphProps.text_box == null || !frame_comp.GraphProps.text_box.IsLinkedText || frame_comp.attached_object != null)
                    {
                        continue;
                    }
                    foreach (string item in frame_comp.GraphProps.text_box.LinkNames)
                    {
                        if (!dictionary.ContainsKey(item) && !item.StartsWith("%"))
                        {
                            if (UserAttributes == null)
                            {
                                UserAttributes = new List<FTComponent.ComponentAttribute>();
                            }
                            // New attributes get an empty value and comment and are appended in
                            // the order the link names are met.
                            UserAttributes.Add(new FTComponent.ComponentAttribute(item, "", ""));
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Registers this node under its ID, then its attributes, pages and child folders through
        /// their own CollectObjectIDs. Assigning through the indexer replaces any earlier object
        /// with the same ID, so when IDs repeat the last one visited is kept.
        /// </summary>
        public void CollectObjectIDs(Hashtable object_table)
        {
            object_table[ID] = this;
            if (UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    // Attributes are registered with this node passed as their owner.
                    userAttribute.CollectObjectIDs(object_table, this);
                }
            }
            if (Circuits != null)
            {
                foreach (FTCircuit circuit in Circuits)
                {
                    circuit.CollectObjectIDs(object_table);
                }
            }
            if (TreeNodes == null)
            {
                return;
            }
            foreach (FTTreeNode treeNode in TreeNodes)
            {
                treeNode.CollectObjectIDs(object_table);
            }
        }

        /// <summary>
        /// True when there are no displays or when every display has IsDefault set.
        /// </summary>
        public bool _f432b_
        {
            get
            {
                if (_f2dd9_ == null)
                {
                    return true;
                }
                foreach (FTCircuit.AutoAttributeDisplay item in _f2dd9_)
                {
                    if (!item.IsDefault)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// True when this node has at least one attribute display, or when any of its pages or,
        /// recursively, any descendant folder reports the same property; the search stops at the
        /// first hit.
        /// </summary>
        public bool _f2f37_
        {
            get
            {
                if (_f2dd9_ != null && _f2dd9_.Count > 0)
                {
                    return true;
                }
                if (Circuits != null)
                {
                    foreach (FTCircuit circuit in Circuits)
                    {
                        if (circuit._f2f37_)
                        {
                            return true;
                        }
                    }
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode._f2f37_)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Depth-first search by ID that checks this node before its children, so the first match
        /// in that order is returned; null when none matches or an exception interrupts the search.
        /// </summary>
        public FTTreeNode FindNode(long id)
        {
            try
            {
                if (ID == id)
                {
                    return this;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode child in TreeNodes)
                    {
                        FTTreeNode found = child.FindNode(id);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Renames an attribute reference throughout the subtree: in this node's display list, in
        /// every page's display list, and in the column definitions of table components. Equal
        /// names return at once. Each component has its own try, so one failing table does not stop
        /// the rest of the page.
        /// </summary>
        public void RenameAttributeReferences(string old_attrib_name, string _f89_)
        {
            try
            {
                if (old_attrib_name == _f89_)
                {
                    return;
                }
                if (_f2dd9_ != null)
                {
                    RenameAttributeDisplays(old_attrib_name, _f89_, _f2dd9_);
                }
                if (Circuits != null)
                {
                    foreach (FTCircuit circuit in Circuits)
                    {
                        RenameAttributeDisplays(old_attrib_name, _f89_, circuit._f2dd9_);
                        foreach (FTComponent component in circuit.Components)
                        {
                            try
                            {
                                // Only components of class Table whose text box holds a FlexList
                                // carry a definition to rename.
                                if (component.ClassType == FTObject.ObjectType.Table && component.GraphProps.text_box != null && component.GraphProps.text_box.FlexList != null)
                                {
                                    component.GraphProps.text_box.FlexList.definition.RenameAttribut(old_attrib_name, _f89_);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                if (TreeNodes == null)
                {
                    return;
                }
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    treeNode.RenameAttributeReferences(old_attrib_name, _f89_);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames the first display that uses old_attrib_name. If another display already used the
        /// new name, that one is removed so a single display keeps the name. Renaming X to Y in [X,
        /// Y] turns X into Y and drops the former Y; when no display uses X, the list is left
        /// untouched even if Y exists.
        /// </summary>
        private static void RenameAttributeDisplays(string old_attrib_name, string new_attrib_name, List<FTCircuit.AutoAttributeDisplay> displays)
        {
            try
            {
                if (displays == null)
                {
                    return;
                }
                FTCircuit.AutoAttributeDisplay existing = null;
                foreach (FTCircuit.AutoAttributeDisplay display in displays)
                {
                    if (display._f2e_ == new_attrib_name)
                    {
                        existing = display;
                        break;
                    }
                }
                foreach (FTCircuit.AutoAttributeDisplay display in displays)
                {
                    if (display._f2e_ == old_attrib_name)
                    {
                        display._f2e_ = new_attrib_name;
                        if (existing != null)
                        {
                            // Removing here does not disturb enumeration because the loop is left
                            // right after, before the enumerator advances.
                            displays.Remove(existing);
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the folder whose Circuits holds the page, checking this node first and then
        /// children depth-first; parked pages are not found.
        /// </summary>
        public FTTreeNode FindNodeOfCircuit(FTCircuit circ)
        {
            try
            {
                if (Circuits != null && Circuits.Contains(circ))
                {
                    return this;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode child in TreeNodes)
                    {
                        FTTreeNode found = child.FindNodeOfCircuit(circ);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Builds the reference subtree for this folder and fills references with keys of the form
        /// name_path plus "." plus attribute name. includes_ref_circ comes back true when ref_circ
        /// lies anywhere below this folder. Folder attributes are handled first, then child folders
        /// recursively, then each page through AddCircuitReferences.
        /// </summary>
        public FTProject.ReferenceTree AddReferences(FTCircuit ref_circ, FTProject prj, string name_path, FTObject.ReferenceDictionary references, out bool includes_ref_circ, bool add_components, bool add_connectors, bool add_lines, bool add_attributes, bool add_attrib_links, bool add_labels, bool hierarchial_component_view, bool add_local_references, bool _f31_ = false)
        {
            SharedResources.DebugLog("FTProject.ReferenceTree AddReferences " + name_path);
            includes_ref_circ = false;
            // The folder tree is captioned with the raw text, ID 0 and no description, and
            // receives _f434a_() in the position where page and component trees receive their
            // language; a non-empty display text is then stored in its _f2ed1_.
            FTProject.ReferenceTree referenceTree = new FTProject.ReferenceTree(text, 0L, null, _f434a_());
            if (!string.IsNullOrEmpty(_f3023_))
            {
                referenceTree._f2ed1_ = _f3023_;
            }
            // ownNames holds the names of attributes this folder defines itself, inheritedByName
            // maps names to this folder's inherited copies, and usedInherited records which copies
            // a parent attribute matched during this call.
            HashSet<string> ownNames = new HashSet<string>();
            Dictionary<string, FTComponent.ComponentAttribute> inheritedByName = new Dictionary<string, FTComponent.ComponentAttribute>();
            HashSet<FTComponent.ComponentAttribute> usedInherited = new HashSet<FTComponent.ComponentAttribute>();
            SharedResources.DebugLog("UserAttributes");
            if (add_attributes && UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    // Own attributes go straight into the tree and the dictionary; inherited
                    // copies are only indexed here and are refreshed or dropped against the
                    // parent's list below.
                    if (!userAttribute.inherited)
                    {
                        if (!ownNames.Contains(userAttribute.name))
                        {
                            ownNames.Add(userAttribute.name);
                        }
                        referenceTree.Attributes.Add(userAttribute);
                        references.Add(name_path + "." + userAttribute.name, new FTObject.ReferenceItem(userAttribute.ID, userAttribute.value));
                        if (includes_ref_circ)
                        {
                            references.Add(userAttribute.name, new FTObject.ReferenceItem(userAttribute.ID, userAttribute.value));
                        }
                    }
                    else
                    {
                        inheritedByName.Add(userAttribute.name, userAttribute);
                    }
                }
            }
            SharedResources.DebugLog("Parent.UserAttributes");
            // Merges the parent's attributes into this folder. A parent attribute whose name the
            // folder defines itself is shadowed and skipped. Otherwise the existing inherited copy
            // takes the parent's value and comment, or a new copy is cloned with fresh IDs, marked
            // inherited and appended to UserAttributes.
            if (add_attributes && Parent != null && Parent.UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute parentAttribute in Parent.UserAttributes)
                {
                    if (ownNames.Contains(parentAttribute.name))
                    {
                        continue;
                    }
                    FTComponent.ComponentAttribute componentAttribute;
                    if (!inheritedByName.ContainsKey(parentAttribute.name))
                    {
                        componentAttribute = parentAttribute.Clone(true);
                        inheritedByName.Add(componentAttribute.name, componentAttribute);
                        componentAttribute.inherited = true;
                        if (UserAttributes == null)
                        {
                            UserAttributes = new List<FTComponent.ComponentAttribute>(Parent.UserAttributes.Count);
                        }
                        UserAttributes.Add(componentAttribute);
                    }
                    else
                    {
                        componentAttribute = inheritedByName[parentAttribute.name];
                        componentAttribute.value = parentAttribute.value;
                        componentAttribute.comment = parentAttribute.comment;
                    }
                    if (!usedInherited.Contains(componentAttribute))
                    {
                        usedInherited.Add(componentAttribute);
                    }
                    referenceTree.Attributes.Add(componentAttribute);
                    references.Add(name_path + "." + componentAttribute.name, new FTObject.ReferenceItem(componentAttribute.ID, componentAttribute.value));
                    if (includes_ref_circ)
                    {
                        references.Add(componentAttribute.name, new FTObject.ReferenceItem(componentAttribute.ID, componentAttribute.value));
                    }
                }
                // Inherited copies that no parent attribute matched are removed. With parent
                // attributes A and B, own A, and inherited copies B and C, A is skipped as
                // shadowed, B is refreshed and C is deleted. This pruning only runs when
                // attributes are requested and the parent has a list.
                if (UserAttributes != null && UserAttributes.Count > 0)
                {
                    // Entries are collected first and removed after the loop, because removing
                    // from UserAttributes while enumerating it would throw.
                    List<FTComponent.ComponentAttribute> stale = new List<FTComponent.ComponentAttribute>(UserAttributes.Count);
                    foreach (FTComponent.ComponentAttribute attribute in UserAttributes)
                    {
                        if (attribute.inherited && !usedInherited.Contains(attribute))
                        {
                            stale.Add(attribute);
                        }
                    }
                    foreach (FTComponent.ComponentAttribute staleAttribute in stale)
                    {
                        UserAttributes.Remove(staleAttribute);
                    }
                }
            }
            SharedResources.DebugLog("TreeNodes");
            if (TreeNodes != null)
            {
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    // The special folder and everything below it are left out of the reference
                    // tree.
                    if (!treeNode.IsObjectsToBePlacedFolder)
                    {
                        bool childIncludesRefCirc;
                        // Child keys extend the dotted path with the child's raw text; a child
                        // that contains ref_circ marks this folder as containing it too.
                        referenceTree.SubTrees.Add(treeNode.AddReferences(ref_circ, prj, name_path + "." + treeNode.text, references, out childIncludesRefCirc, add_components, add_connectors, add_lines, add_attributes, add_attrib_links, add_labels, hierarchial_component_view, add_local_references));
                        if (childIncludesRefCirc)
                        {
                            includes_ref_circ = true;
                        }
                    }
                }
            }
            if (Circuits != null)
            {
                // Pages are processed while holding a lock on ref_circ. Only ref_circ itself
                // receives add_local_references as its includes_ref_circ, which also publishes its
                // values under bare keys. UserAttributes, now including the refreshed inherited
                // copies, is passed as the parent attribute list of every page.
                lock (ref_circ)
                {
                    foreach (FTCircuit circuit in Circuits)
                    {
                        if (circuit == ref_circ)
                        {
                            includes_ref_circ = true;
                        }
                        referenceTree = AddCircuitReferences(circuit, prj, name_path, references, referenceTree, add_local_references && circuit == ref_circ, add_components, add_connectors, add_lines, add_attributes, add_attrib_links, add_labels, hierarchial_component_view, UserAttributes);
                    }
                }
            }
            return referenceTree;
        }

        /// <summary>
        /// Adds one page's subtree to tree and returns tree. When includes_ref_circ is true, most
        /// values are added under the bare placeholder or attribute name as well as under the
        /// page-qualified key; for most page placeholders this also requires inProject.
        /// </summary>
        internal static FTProject.ReferenceTree AddCircuitReferences(FTCircuit circ, FTProject prj, string name_path, FTObject.ReferenceDictionary references, FTProject.ReferenceTree tree, bool includes_ref_circ, bool add_components, bool add_connectors, bool add_lines, bool add_attributes, bool add_attrib_links, bool add_labels, bool hierarchial_component_view, List<FTComponent.ComponentAttribute> parent_attribs, bool _f31_ = false)
        {
            SharedResources.DebugLog("FTProject.ReferenceTree AddCircuitReferences " + name_path);
            // inProject is true when there is no project or project tree to check against, or when
            // the project tree contains the page, parked pages included.
            bool inProject = prj == null || prj.circuit_tree == null || prj._f2e71_(circ);
            bool isSpecialPage = circ._f2db1_;
            // A positive count adds a sub-page suffix to the page number below.
            int subPageCount = circ._f2e03_();
            if (name_path != null && name_path.Length > 0)
            {
                name_path += ".";
            }
            // The qualified prefix is name_path, the page caption and a trailing dot, the caption
            // being the description or, when that is empty, the file name. For name_path "P.F" and
            // description "Main" the prefix is "P.F.Main.".
            string circName = ((circ.description != null && circ.description.Length > 0) ? circ.description : circ.file_name);
            string prefix = name_path + circName + ".";
            FTProject.ReferenceTree circTree = new FTProject.ReferenceTree(circName, circ.file_name);
            circTree._f2ed1_ = circ._f2ed1_;
            // The page's language for prj is passed on to every component, connector and line tree
            // built below.
            circTree.lang = circ._f2efc_(prj);
            tree.SubTrees.Add(circTree);
            HashSet<string> ownNames = new HashSet<string>();
            Dictionary<string, FTComponent.ComponentAttribute> inheritedByName = new Dictionary<string, FTComponent.ComponentAttribute>();
            HashSet<FTComponent.ComponentAttribute> usedInherited = new HashSet<FTComponent.ComponentAttribute>();
            // Connector arrays are kept per component ID so the line pass can reuse them instead
            // of calling GetAllConnectors again.
            Dictionary<long, FTConnector[]> connectorsByComponent = new Dictionary<long, FTConnector[]>();
            // A page with _f2db1_ set gets no page placeholders and no page attributes, and
            // connectors and lines are switched off; only the component pass can still run.
            if (circ._f2db1_)
            {
                add_labels = (add_lines = (add_connectors = false));
            }
            else
            {
                SharedResources.DebugLog("page variables");
                try
                {
                    // Installation, circuit and location values come from the page, with null read
                    // as empty. When _f2f02_ holds, the first bracketed part of the designation
                    // format containing the placeholder is used as a template: a format containing
                    // "[=%IN%]" with installation "A1" yields "=A1", keeping the text around the
                    // placeholder but dropping the brackets. Without such a bracket the raw value
                    // is kept.
                    string valueIN = circ._f2eff_(prj) ?? "";
                    if (circ._f2f02_(prj))
                    {
                        Match match = Regex.Match(circ.GetDesignationFormatString(prj, FTComponent.DesignatingSystem._e1a9_), "\\[(?<pre>[^\\[\\]]*?)(%IN%)(?<post>[^\\[\\]]*?)\\]");
                        if (match.Success)
                        {
                            valueIN = Regex.Replace(match.Value, "\\[(?<pre>[^\\[\\]]*?)%IN%(?<post>[^\\[\\]]*?)\\]", "${pre}" + valueIN + "${post}");
                        }
                    }
                    string keyIN = prefix + FTConst.PlaceholderPageInstallation;
                    references.Add(keyIN, new FTObject.ReferenceItem(circ.ID, valueIN));
                    if (includes_ref_circ && inProject)
                    {
                        references.Add(FTConst.PlaceholderPageInstallation, new FTObject.ReferenceItem(circ.ID, valueIN));
                    }
                    if (add_attributes)
                    {
                        AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageInstallation, valueIN);
                    }
                    // Same bracket substitution for the circuit value and %CT%.
                    string valueCT = circ._f2f00_(prj) ?? "";
                    if (circ._f2f02_(prj))
                    {
                        Match match2 = Regex.Match(circ.GetDesignationFormatString(prj, FTComponent.DesignatingSystem._e1a9_), "\\[(?<pre>[^\\[\\]]*?)(%CT%)(?<post>[^\\[\\]]*?)\\]");
                        if (match2.Success)
                        {
                            valueCT = Regex.Replace(match2.Value, "\\[(?<pre>[^\\[\\]]*?)%CT%(?<post>[^\\[\\]]*?)\\]", "${pre}" + valueCT + "${post}");
                        }
                    }
                    string keyCT = prefix + FTConst.PlaceholderPageCircuit;
                    references.Add(keyCT, new FTObject.ReferenceItem(circ.ID, valueCT));
                    if (includes_ref_circ && inProject)
                    {
                        references.Add(FTConst.PlaceholderPageCircuit, new FTObject.ReferenceItem(circ.ID, valueCT));
                    }
                    if (add_attributes)
                    {
                        AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageCircuit, valueCT);
                    }
                    // Same bracket substitution for the location value and %LC%.
                    string valueLC = circ._f2f01_(prj) ?? "";
                    if (circ._f2f02_(prj))
                    {
                        Match match3 = Regex.Match(circ.GetDesignationFormatString(prj, FTComponent.DesignatingSystem._e1a9_), "\\[(?<pre>[^\\[\\]]*?)(%LC%)(?<post>[^\\[\\]]*?)\\]");
                        if (match3.Success)
                        {
                            valueLC = Regex.Replace(match3.Value, "\\[(?<pre>[^\\[\\]]*?)%LC%(?<post>[^\\[\\]]*?)\\]", "${pre}" + valueLC + "${post}");
                        }
                    }
                    string keyLC = prefix + FTConst.PlaceholderPageLocation;
                    references.Add(keyLC, new FTObject.ReferenceItem(circ.ID, valueLC));
                    if (includes_ref_circ && inProject)
                    {
                        references.Add(FTConst.PlaceholderPageLocation, new FTObject.ReferenceItem(circ.ID, valueLC));
                    }
                    if (add_attributes)
                    {
                        AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageLocation, valueLC);
                    }
                }
                catch
                {
                }
                try
                {
                    // The page number is only published when set. With sub-pages, a one-based
                    // suffix from _fc94_ is appended: _f2e30_ "12" with _fc94_ 0 gives "12-1".
                    if (!string.IsNullOrEmpty(circ._f2e30_))
                    {
                        string pageId = circ._f2e30_;
                        if (subPageCount > 0)
                        {
                            pageId = pageId + "-" + (circ._fc94_ + 1).ToString();
                        }
                        string pageIdKey = prefix + FTConst.PlaceholderPageNumber;
                        references.Add(pageIdKey, new FTObject.ReferenceItem(circ.ID, pageId));
                        if (includes_ref_circ && inProject)
                        {
                            references.Add(FTConst.PlaceholderPageNumber, new FTObject.ReferenceItem(circ.ID, pageId));
                        }
                        if (add_attributes)
                        {
                            AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageNumber, pageId);
                        }
                    }
                    if (!string.IsNullOrEmpty(circ.description))
                    {
                        string descriptionKey = prefix + FTConst.PlaceholderPageDescription;
                        references.Add(descriptionKey, new FTObject.ReferenceItem(circ.ID, circ.description));
                        if (includes_ref_circ && inProject)
                        {
                            references.Add(FTConst.PlaceholderPageDescription, new FTObject.ReferenceItem(circ.ID, circ.description));
                        }
                        if (add_attributes)
                        {
                            AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageDescription, circ.description);
                        }
                    }
                    // Publishes the name of the user running the process, keyed under the page
                    // like the other placeholders.
                    if (!string.IsNullOrEmpty(Environment.UserName))
                    {
                        string userKey = prefix + FTConst.PlaceholderUserName;
                        references.Add(userKey, new FTObject.ReferenceItem(circ.ID, Environment.UserName));
                        if (includes_ref_circ && inProject)
                        {
                            references.Add(FTConst.PlaceholderUserName, new FTObject.ReferenceItem(circ.ID, Environment.UserName));
                        }
                        if (add_attributes)
                        {
                            AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderUserName, Environment.UserName);
                        }
                    }
                    // The file-name placeholder holds the name without directory or extension; if
                    // Path throws on an invalid path, the raw file_name is stored instead.
                    if (!string.IsNullOrEmpty(circ.file_name))
                    {
                        string fileNameKey = prefix + FTConst.PlaceholderPageFileName;
                        try
                        {
                            references.Add(fileNameKey, new FTObject.ReferenceItem(circ.ID, Path.GetFileNameWithoutExtension(circ.file_name)));
                        }
                        catch
                        {
                            references.Add(fileNameKey, new FTObject.ReferenceItem(circ.ID, circ.file_name));
                        }
                        if (includes_ref_circ && inProject)
                        {
                            try
                            {
                                references.Add(FTConst.PlaceholderPageFileName, new FTObject.ReferenceItem(circ.ID, Path.GetFileNameWithoutExtension(circ.file_name)));
                                if (add_attributes)
                                {
                                    AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageFileName, Path.GetFileNameWithoutExtension(circ.file_name));
                                }
                            }
                            catch
                            {
                                references.Add(FTConst.PlaceholderPageFileName, new FTObject.ReferenceItem(circ.ID, circ.file_name));
                            }
                        }
                    }
                    // The full-path placeholder stores file_name unchanged.
                    if (!string.IsNullOrEmpty(circ.file_name))
                    {
                        try
                        {
                            string filePathKey = prefix + FTConst.PlaceholderPageFullFilePath;
                            references.Add(filePathKey, new FTObject.ReferenceItem(circ.ID, circ.file_name));
                            if (includes_ref_circ && inProject)
                            {
                                references.Add(FTConst.PlaceholderPageFullFilePath, new FTObject.ReferenceItem(circ.ID, circ.file_name));
                            }
                            if (add_attributes)
                            {
                                AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageFullFilePath, circ.file_name);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Project-level placeholders are only added when the page belongs to a project
                    // tree that has a file name.
                    if (prj != null && !string.IsNullOrEmpty(prj.file_name) && prj.circuit_tree != null && prj._f2e71_(circ))
                    {
                        try
                        {
                            string projectKey = prefix + FTConst.PlaceholderProjectFullFilePath;
                            references.Add(projectKey, new FTObject.ReferenceItem(circ.ID, prj.file_name));
                            if (includes_ref_circ && inProject)
                            {
                                references.Add(FTConst.PlaceholderProjectFullFilePath, new FTObject.ReferenceItem(circ.ID, prj.file_name));
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Starts at the folder holding the page and climbs through every
                            // ancestor up to the root, publishing each non-empty display text.
                            FTTreeNode node = prj.circuit_tree.FindFolderAndIndex(circ);
                            string variable = FTConst.PlaceholderParentDescription;
                            // The first level uses FTConst.PlaceholderParentDescription. Each level after that adds one
                            // more "Parent", so the second folder up is "%ParentParentDescription"
                            // and the third is "%ParentParentParentDescription". Folders with an
                            // empty _f3023_ are skipped, but they still advance the depth.
                            int depth = 1;
                            while (node != null)
                            {
                                if (!string.IsNullOrEmpty(node._f3023_))
                                {
                                    string parentKey = prefix + variable;
                                    references.Add(parentKey, new FTObject.ReferenceItem(circ.ID, node._f3023_));
                                    if (includes_ref_circ && inProject)
                                    {
                                        references.Add(variable, new FTObject.ReferenceItem(circ.ID, node._f3023_));
                                    }
                                }
                                node = node.Parent;
                                depth++;
                                variable = "%";
                                for (int i = 0; i < depth; i++)
                                {
                                    variable += "Parent";
                                }
                                variable += "Description";
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // The root's display text is published as the project description; its
                            // bare key depends only on includes_ref_circ, not on inProject.
                            string rootKey = prefix + FTConst.PlaceholderProjectDescription;
                            if (!string.IsNullOrEmpty(prj.circuit_tree._f3023_))
                            {
                                references.Add(rootKey, new FTObject.ReferenceItem(circ.ID, prj.circuit_tree._f3023_));
                                if (includes_ref_circ)
                                {
                                    references.Add(FTConst.PlaceholderProjectDescription, new FTObject.ReferenceItem(circ.ID, prj.circuit_tree._f3023_));
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Total page count: 1 when the page is not part of a project tree, otherwise
                    // the number of enumerated pages in the project tree with neither _f2daf_ nor
                    // _f2db1_ set; parked pages are never counted. Any exception resets it to 1.
                    int pageTotal = 1;
                    try
                    {
                        if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                        {
                            pageTotal = 0;
                            foreach (FTCircuit item in prj.circuit_tree)
                            {
                                if (!item._f2daf_ && !item._f2db1_)
                                {
                                    pageTotal++;
                                }
                            }
                        }
                    }
                    catch
                    {
                        pageTotal = 1;
                    }
                    string pageTotalText = pageTotal.ToString();
                    // When this project matches SharedResources.print_project and has a non-empty print
                    // collection, the size of that collection replaces the counted total.
                    if (prj != null && SharedResources.print_project == prj && prj.print_collection != null && prj.print_collection.Count > 0)
                    {
                        pageTotalText = prj.print_collection.Count.ToString();
                    }
                    string pageTotalKey = prefix + FTConst.PlaceholderTotalPages;
                    references.Add(pageTotalKey, new FTObject.ReferenceItem(circ.ID, pageTotalText));
                    // Like the project description, the bare total-pages key ignores inProject.
                    if (includes_ref_circ)
                    {
                        references.Add(FTConst.PlaceholderTotalPages, new FTObject.ReferenceItem(circ.ID, pageTotalText));
                    }
                }
                catch
                {
                }
                try
                {
                    // Dates come from the page's own path, or from the project's path when the
                    // page is in the project tree and prj._f1e63_ is set. Nothing is published
                    // when the chosen path does not exist on disk.
                    string dateSource = circ.file_name;
                    try
                    {
                        if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ) && prj._f1e63_ && prj.file_name != null)
                        {
                            dateSource = prj.file_name;
                        }
                    }
                    catch
                    {
                        dateSource = circ.file_name;
                    }
                    if (!string.IsNullOrEmpty(dateSource) && File.Exists(dateSource))
                    {
                        SharedResources.DebugLog("GetLastWriteTime start " + dateSource);
                        // One read of the last write time feeds three placeholders: the full local
                        // date-time text, the short date and the short time, all formatted with
                        // the current culture.
                        DateTime lastWriteTime = File.GetLastWriteTime(dateSource);
                        string value = lastWriteTime.ToString();
                        string dateKey = prefix + FTConst.PlaceholderPageFileDateTime;
                        references.Add(dateKey, new FTObject.ReferenceItem(circ.ID, value));
                        if (includes_ref_circ && inProject)
                        {
                            references.Add(FTConst.PlaceholderPageFileDateTime, new FTObject.ReferenceItem(circ.ID, value));
                        }
                        if (add_attributes)
                        {
                            AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageFileDateTime, value);
                        }
                        value = lastWriteTime.ToShortDateString();
                        dateKey = prefix + FTConst.PlaceholderPageFileDate;
                        references.Add(dateKey, new FTObject.ReferenceItem(circ.ID, value));
                        if (includes_ref_circ && inProject)
                        {
                            references.Add(FTConst.PlaceholderPageFileDate, new FTObject.ReferenceItem(circ.ID, value));
                        }
                        if (add_attributes)
                        {
                            AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageFileDate, value);
                        }
                        value = lastWriteTime.ToShortTimeString();
                        dateKey = prefix + FTConst.PlaceholderPageFileTime;
                        references.Add(dateKey, new FTObject.ReferenceItem(circ.ID, value));
                        if (includes_ref_circ && inProject)
                        {
                            references.Add(FTConst.PlaceholderPageFileTime, new FTObject.ReferenceItem(circ.ID, value));
                        }
                        if (add_attributes)
                        {
                            AddPredefinedVariable(circTree, circ.ID, FTConst.PlaceholderPageFileTime, value);
                        }
                        SharedResources.DebugLog("GetLastWriteTime end");
                    }
                }
                catch
                {
                }
                SharedResources.DebugLog("UserAttributes");
                // Same own-versus-inherited split as in AddReferences, applied to the page's
                // attributes with page-qualified keys.
                if (add_attributes && circ.UserAttributes != null)
                {
                    foreach (FTComponent.ComponentAttribute userAttribute in circ.UserAttributes)
                    {
                        if (!userAttribute.inherited)
                        {
                            if (!ownNames.Contains(userAttribute.name))
                            {
                                ownNames.Add(userAttribute.name);
                            }
                            circTree.Attributes.Add(userAttribute);
                            string attributeKey = prefix + userAttribute.name;
                            references.Add(attributeKey, new FTObject.ReferenceItem(userAttribute.ID, userAttribute.value));
                            if (includes_ref_circ)
                            {
                                references.Add(userAttribute.name, new FTObject.ReferenceItem(userAttribute.ID, userAttribute.value));
                            }
                        }
                        else
                        {
                            inheritedByName.Add(userAttribute.name, userAttribute);
                        }
                    }
                }
                SharedResources.DebugLog("inherited UserAttributes");
                // parent_attribs is the folder's attribute list. Names the page defines itself
                // shadow them; the rest are refreshed or cloned into circ.UserAttributes as
                // inherited copies, and copies no longer backed by a folder attribute are removed
                // after the loop, so the page's own list is changed, not only the output.
                if (add_attributes && parent_attribs != null)
                {
                    foreach (FTComponent.ComponentAttribute parentAttribute in parent_attribs)
                    {
                        if (ownNames.Contains(parentAttribute.name))
                        {
                            continue;
                        }
                        FTComponent.ComponentAttribute componentAttribute;
                        if (!inheritedByName.ContainsKey(parentAttribute.name))
                        {
                            componentAttribute = parentAttribute.Clone(true);
                            inheritedByName.Add(componentAttribute.name, componentAttribute);
                            componentAttribute.inherited = true;
                            if (circ.UserAttributes == null)
                            {
                                circ.UserAttributes = new List<FTComponent.ComponentAttribute>(parent_attribs.Count);
                            }
                            circ.UserAttributes.Add(componentAttribute);
                        }
                        else
                        {
                            componentAttribute = inheritedByName[parentAttribute.name];
                            componentAttribute.value = parentAttribute.value;
                            componentAttribute.comment = parentAttribute.comment;
                        }
                        if (!usedInherited.Contains(componentAttribute))
                        {
                            usedInherited.Add(componentAttribute);
                        }
                        circTree.Attributes.Add(componentAttribute);
                        string inheritedKey = prefix + componentAttribute.name;
                        references.Add(inheritedKey, new FTObject.ReferenceItem(componentAttribute.ID, componentAttribute.value));
                        if (includes_ref_circ)
                        {
                            references.Add(componentAttribute.name, new FTObject.ReferenceItem(componentAttribute.ID, componentAttribute.value));
                        }
                    }
                    if (circ.UserAttributes != null && circ.UserAttributes.Count > 0)
                    {
                        List<FTComponent.ComponentAttribute> stale = new List<FTComponent.ComponentAttribute>(circ.UserAttributes.Count);
                        foreach (FTComponent.ComponentAttribute attribute in circ.UserAttributes)
                        {
                            if (attribute.inherited && !usedInherited.Contains(attribute))
                            {
                                stale.Add(attribute);
                            }
                        }
                        foreach (FTComponent.ComponentAttribute staleAttribute in stale)
                        {
                            circ.UserAttributes.Remove(staleAttribute);
                        }
                    }
                }
            }
            SharedResources.DebugLog("Components");
            // componentTrees records the trees of components without _f35c2_ by ID for the
            // hierarchical regrouping; connectorBuffer is passed to every GetAllConnectors call of
            // this pass.
            if (add_components)
            {
                Dictionary<long, FTProject.ReferenceTree> componentTrees = new Dictionary<long, FTProject.ReferenceTree>();
                List<FTConnector> connectorBuffer = new List<FTConnector>();
                foreach (FTComponent component in circ.Components)
                {
                    // Components with attached_object set, and ruler helper components whose designation
                    // starts with "$DIV_RULER_COMP", never appear in the tree.
                    if (component.attached_object != null || (!string.IsNullOrEmpty(component.designation) && component.designation.StartsWith("$DIV_RULER_COMP")))
                    {
                        continue;
                    }
                    // Unless attribute links are requested, components with a designation, _f3556_
                    // set and _f35c2_ clear are hidden, as are components with is_move_packed;
                    // passing _f31_ as true keeps the former.
                    if (!add_attrib_links && component.designation != null && component.designation.Length > 0 && !_f31_ && component._f3556_ && !component._f35c2_)
                    {
                        continue;
                    }
                    if (!add_attrib_links && component.is_move_packed)
                    {
                        continue;
                    }
                    FTProject.ReferenceTree compTree;
                    // Only components without _f35c2_ are recorded in componentTrees, so only they
                    // can be regrouped by the hierarchical view below. Components with _f35c2_
                    // take their caption from the PotentialDesignation attribute and fall back to the
                    // designation.
                    if (!component._f35c2_)
                    {
                        compTree = new FTProject.ReferenceTree(component.designation, component.ID, component.DKI.description, circTree.lang);
                        componentTrees[component.ID] = compTree;
                    }
                    else
                    {
                        string caption = component.GetAttributeValue(FTConst.PotentialDesignation);
                        if (string.IsNullOrEmpty(caption))
                        {
                            caption = component.designation;
                        }
                        compTree = new FTProject.ReferenceTree(caption, component.ID, component.DKI.description, circTree.lang);
                    }
                    // location holds _f2f1_, which is also the value published for the location
                    // and description keys below.
                    compTree.location = component._f2f1_;
                    bool added = false;
                    // A component is listed under the page only when it has a designation, user
                    // attributes, or a DKI whose _f3a02_ is positive; otherwise it may still be
                    // listed later through a connector with a designation.
                    if (!string.IsNullOrEmpty(component.designation) || (component.UserAttributes != null && component.UserAttributes.Count > 0) || (component.DKI != null && component.DKI._f3a02_ > 0))
                    {
                        circTree.SubTrees.Add(compTree);
                        compTree.ParentNode = circTree;
                        added = true;
                        if (add_attributes)
                        {
                            // A synthetic ObjectID attribute with a display name from
                            // SharedResources.TransProg and the component's ID heads the attribute
                            // list, keyed as designation plus FTConst.DotObjectID. Bare keys are
                            // added for the reference page and also for any component whose
                            // _f34d7_._f39ce_ is set, whatever page it is on.
                            FTComponent.ComponentAttribute designationAttribute = new FTComponent.ComponentAttribute(FTConst.ObjectID, SharedResources.TransProg(FTConst.ObjectID), component.designation, "");
                            designationAttribute.ID = component.ID;
                            compTree.Attributes.Add(designationAttribute);
                            string designationVar = component.designation + FTConst.DotObjectID;
                            string designationKey = prefix + designationVar;
                            references.Add(designationKey, new FTObject.ReferenceItem(component.ID, component.designation));
                            if (includes_ref_circ || component._f34d7_._f39ce_)
                            {
                                references.Add(designationVar, new FTObject.ReferenceItem(component.ID, component.designation));
                            }
                            string location = component._f2f1_;
                            if (location == null)
                            {
                                location = "";
                            }
                            // The location key is added when the location is non-empty, or on a
                            // _f2db1_ page even when empty; the description key below is always
                            // added and also carries the location text.
                            if (!string.IsNullOrEmpty(location) || isSpecialPage)
                            {
                                string placeVar = component.designation + FTConst.DotRefLocation;
                                string placeKey = prefix + placeVar;
                                references.Add(placeKey, new FTObject.ReferenceItem(component.ID, location));
                                if (includes_ref_circ || component._f34d7_._f39ce_)
                                {
                                    references.Add(placeVar, new FTObject.ReferenceItem(component.ID, location));
                                }
                            }
                            string positionVar = component.designation + FTConst.DotRefDescription;
                            string positionKey = prefix + positionVar;
                            references.Add(positionKey, new FTObject.ReferenceItem(component.ID, location));
                            if (includes_ref_circ || component._f34d7_._f39ce_)
                            {
                                references.Add(positionVar, new FTObject.ReferenceItem(component.ID, location));
                            }
                            // Each attribute is keyed as designation, a dot, then its id when it
                            // has one, else its name: component "K1" with an attribute whose id is
                            // "U" gives "K1.U" after the prefix.
                            foreach (FTComponent.ComponentAttribute attribute in component.AllAttributes)
                            {
                                compTree.Attributes.Add(attribute);
                                string attributeVar;
                                if (attribute.id != null && attribute.id.Length > 0)
                                {
                                    attributeVar = component.designation + "." + attribute.id;
                                }
                                else
                                {
                                    attributeVar = component.designation + "." + attribute.name;
                                }
                                string attributeKey = prefix + attributeVar;
                                references.Add(attributeKey, new FTObject.ReferenceItem(attribute.ID, attribute.value));
                                if (includes_ref_circ || component._f34d7_._f39ce_)
                                {
                                    references.Add(attributeVar, new FTObject.ReferenceItem(attribute.ID, attribute.value));
                                }
                            }
                            // DKI attributes are published under designation plus name only; they
                            // are not added to the component tree's attribute list.
                            if (component.DKI.Attributes != null)
                            {
                                foreach (FTComponent.ComponentAttribute dkiAttribute in component.DKI.Attributes)
                                {
                                    string dkiVar = component.designation + "." + dkiAttribute.name;
                                    string dkiKey = prefix + dkiVar;
                                    references.Add(dkiKey, new FTObject.ReferenceItem(dkiAttribute.ID, dkiAttribute.value));
                                    if (includes_ref_circ || component._f34d7_._f39ce_)
                                    {
                                        references.Add(dkiVar, new FTObject.ReferenceItem(dkiAttribute.ID, dkiAttribute.value));
                                    }
                                }
                            }
                        }
                    }
                    if (add_connectors)
                    {
                        // Connectors are fetched and cached even for components that were not
                        // listed in the page tree.
                        connectorsByComponent[component.ID] = component.GetAllConnectors(connectorBuffer);
                        foreach (FTConnector connector in connectorsByComponent[component.ID])
                        {
                            // Connectors without a designation, or whose _f3a98_ has _f3a79_ set,
                            // are skipped.
                            if (connector.designation == null || connector.designation.Length <= 0 || (connector._f3a98_ != null && connector._f3a98_._f3a79_))
                            {
                                continue;
                            }
                            FTProject.ReferenceTree connectorTree = new FTProject.ReferenceTree(connector.designation, connector.ID, null, circTree.lang);
                            // The first qualifying connector attaches a component the earlier test
                            // left out, so components reached only through named connectors still
                            // appear. Connector keys combine component designation, connector
                            // designation and ObjectID.
                            if (!added)
                            {
                                circTree.SubTrees.Add(compTree);
                                added = true;
                            }
                            compTree.SubTrees.Add(connectorTree);
                            if (add_attributes)
                            {
                                FTComponent.ComponentAttribute connectorAttribute = new FTComponent.ComponentAttribute(FTConst.ObjectID, SharedResources.TransProg(FTConst.ObjectID), connector.designation, "");
                                connectorAttribute.ID = connector.ID;
                                connectorTree.Attributes.Add(connectorAttribute);
                                string connectorVar = component.designation + "." + connector.designation + "." + FTConst.ObjectID;
                                string connectorKey = prefix + connectorVar;
                                references.Add(connectorKey, new FTObject.ReferenceItem(connector.ID, connector.designation));
                                if (includes_ref_circ || component._f34d7_._f39ce_)
                                {
                                    references.Add(connectorVar, new FTObject.ReferenceItem(connector.ID, connector.designation));
                                }
                            }
                        }
                    }
                }
                // Needs both the caller's request and the DetailedDesignation option from
                // SharedResources._f3369_. A recorded child with _f34d7_._f39ce_ set and a
                // positive _f14d8_ naming another recorded component moves under that component's
                // tree when its caption starts with the parent's: "K1.2" moves under "K1", while
                // "Q3" stays. parent_text keeps the caption of the node it left.
                if (hierarchial_component_view && SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                {
                    foreach (FTComponent child in circ.Components)
                    {
                        if (!componentTrees.ContainsKey(child.ID) || !child._f34d7_._f39ce_ || child._f34d7_._f14d8_ <= 0 || !componentTrees.ContainsKey(child._f34d7_._f14d8_))
                        {
                            continue;
                        }
                        FTProject.ReferenceTree childTree = componentTrees[child.ID];
                        FTProject.ReferenceTree parentTree = componentTrees[child._f34d7_._f14d8_];
                        if (childTree.text.StartsWith(parentTree.text))
                        {
                            childTree.ParentNode.SubTrees.Remove(childTree);
                            childTree.parent_text = childTree.ParentNode.text;
                            parentTree.SubTrees.Add(childTree);
                            childTree.ParentNode = parentTree;
                        }
                    }
                }
            }
            // Walks the connectors of every component that is not of class Text, reusing cached
            // arrays where the component pass stored one, and reports the line attached to each
            // connector that has both a line and a connection.
            if (add_lines)
            {
                SharedResources.DebugLog("Lines");
                List<FTConnector> lineBuffer = new List<FTConnector>();
                foreach (FTComponent lineComponent in circ.Components)
                {
                    if (lineComponent.ClassType == FTObject.ObjectType.Text)
                    {
                        continue;
                    }
                    FTConnector[] connectors = (connectorsByComponent.ContainsKey(lineComponent.ID) ? connectorsByComponent[lineComponent.ID] : lineComponent.GetAllConnectors(lineBuffer));
                    foreach (FTConnector connector in connectors)
                    {
                        if (connector.line == null || connector.connection == null)
                        {
                            continue;
                        }
                        FTLine line = connector.line;
                        // Lines whose designation starts with "?" are hidden unless attribute
                        // links are requested.
                        if (!add_attrib_links && line.designation != null && line.designation.Length > 0 && line.designation.StartsWith("?"))
                        {
                            continue;
                        }
                        // Same listing test as for components. Bare keys follow the reference page
                        // or the flag of the component owning the connector, and the attribute
                        // loop is skipped when the line has no user attributes.
                        if ((line.designation != null && line.designation.Length > 0) || (line.UserAttributes != null && line.UserAttributes.Count > 0) || (line.DKI != null && line.DKI._f3a02_ > 0))
                        {
                            FTProject.ReferenceTree lineTree = new FTProject.ReferenceTree(line.designation, line.ID, line.DKI.description, circTree.lang);
                            circTree.SubTrees.Add(lineTree);
                            if (add_attributes)
                            {
                                FTComponent.ComponentAttribute lineAttribute = new FTComponent.ComponentAttribute(FTConst.ObjectID, SharedResources.TransProg(FTConst.ObjectID), line.designation, "");
                                lineAttribute.ID = line.ID;
                                lineTree.Attributes.Add(lineAttribute);
                                string lineVar = line.designation + "." + FTConst.ObjectID;
                                string lineKey = prefix + lineVar;
                                references.Add(lineKey, new FTObject.ReferenceItem(line.ID, line.designation));
                                if (includes_ref_circ || lineComponent._f34d7_._f39ce_)
                                {
                                    references.Add(lineVar, new FTObject.ReferenceItem(line.ID, line.designation));
                                }
                                if (line.UserAttributes == null)
                                {
                                    continue;
                                }
                                foreach (FTComponent.ComponentAttribute attribute in line.AllAttributes)
                                {
                                    lineTree.Attributes.Add(attribute);
                                    string attributeVar;
                                    if (attribute.id != null && attribute.id.Length > 0)
                                    {
                                        attributeVar = line.designation + "." + attribute.id;
                                    }
                                    else
                                    {
                                        attributeVar = line.designation + "." + attribute.name;
                                    }
                                    string attributeKey = prefix + attributeVar;
                                    references.Add(attributeKey, new FTObject.ReferenceItem(attribute.ID, attribute.value));
                                    if (includes_ref_circ || lineComponent._f34d7_._f39ce_)
                                    {
                                        references.Add(attributeVar, new FTObject.ReferenceItem(attribute.ID, attribute.value));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return tree;
        }

        /// <summary>
        /// Adds a placeholder to the page tree as an attribute named after the placeholder, holding
        /// val, with "PredefVar" as its comment and the page ID as its ID; exceptions are swallowed
        /// so one placeholder cannot stop the others.
        /// </summary>
        private static void AddPredefinedVariable(FTProject.ReferenceTree circ_tree, long ID, string varPage, string val)
        {
            try
            {
                FTComponent.ComponentAttribute componentAttribute = new FTComponent.ComponentAttribute(varPage, val, "PredefVar");
                componentAttribute.ID = ID;
                circ_tree.Attributes.Add(componentAttribute);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Climbs while _f2dda_ is set and a parent exists; a root returns its own list whatever
        /// its flag.
        /// </summary>
        public List<FTCircuit.AutoAttributeDisplay> FindNodeAutoAttributeDisplay()
        {
            if (!_f2dda_)
            {
                return _f2dd9_;
            }
            if (Parent != null)
            {
                return Parent.FindNodeAutoAttributeDisplay();
            }
            return _f2dd9_;
        }

        /// <summary>
        /// Same climb, driven by _f2ee7_ and returning _f2ee6_.
        /// </summary>
        public FTCircuit._f2ee5_ _f434b_()
        {
            if (!_f2ee7_)
            {
                return _f2ee6_;
            }
            if (Parent != null)
            {
                return Parent._f434b_();
            }
            return _f2ee6_;
        }

        /// <summary>
        /// For a chain root with 1.0, A following with 2.0 stored, and B following, the call on B
        /// returns 1.0, because each following node defers up to the first node that does not
        /// follow.
        /// </summary>
        public double _f434c_()
        {
            if (_f2eeb_ && Parent != null)
            {
                return Parent._f434c_();
            }
            return basic_unit;
        }

        /// <summary>
        /// Pushes this node's factor down to child folders and pages that follow their parent. Each
        /// such page is rescaled, and marked changed only when ChangeBasicUnit reports a change.
        /// </summary>
        public void _f434d_()
        {
            try
            {
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        // Recursion only continues through children that follow, so a child with
                        // its own factor shields its whole subtree.
                        if (treeNode._f2eeb_)
                        {
                            treeNode.basic_unit = basic_unit;
                            treeNode._f434d_();
                        }
                    }
                }
                if (Circuits == null)
                {
                    return;
                }
                foreach (FTCircuit circuit in Circuits)
                {
                    if (circuit._f2eeb_)
                    {
                        // _f2f44_(false) and _f2f46_() bracket the rescale of each following page,
                        // in that order.
                        circuit._f2f44_(false);
                        if (circuit.ChangeBasicUnit(basic_unit, false))
                        {
                            circuit.SetChangedFlag();
                        }
                        circuit._f2f46_();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Node-returning twin of _f4346_; it returns null rather than a default when the root
        /// inherits as well.
        /// </summary>
        public FTTreeNode FindDesignationFormatNode()
        {
            if (!designation_format.inherit)
            {
                return this;
            }
            if (Parent != null)
            {
                return Parent.FindDesignationFormatNode();
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest node, starting here, whose _f22f9_ is not null, or null when none
        /// has one.
        /// </summary>
        public FTTreeNode _f434f_()
        {
            if (!_f2dcf_)
            {
                return this;
            }
            if (Parent != null)
            {
                return Parent._f434f_();
            }
            return null;
        }

        /// <summary>
        /// Returns _f22fd_ from this node when it is non-null or when _f22fb_ is non-empty, even if
        /// _f22fd_ is then null. Only nodes with both unset defer to the parent, and a root with
        /// both unset returns SharedResources._f3423_.
        /// </summary>
        public string _f4348_()
        {
            if (_f22fd_ != null || !_f2ee9_)
            {
                return _f22fd_;
            }
            if (Parent != null)
            {
                return Parent._f4348_();
            }
            if (!_f2ee9_)
            {
                return "";
            }
            return SharedResources._f3423_;
        }

        /// <summary>
        /// Same rule for _f22fc_, with SharedResources._f3422_ as the root default.
        /// </summary>
        public string _f4349_()
        {
            if (_f22fc_ != null || !_f2ee9_)
            {
                return _f22fc_;
            }
            if (Parent != null)
            {
                return Parent._f4349_();
            }
            if (!_f2ee9_)
            {
                return "";
            }
            return SharedResources._f3422_;
        }

        /// <summary>
        /// First non-null _f22fb_ up the chain; an empty string counts as set and stops the climb.
        /// Without any, SharedResources._f3420_ is returned.
        /// </summary>
        public string _f434a_()
        {
            if (_f22fb_ != null)
            {
                return _f22fb_;
            }
            if (Parent != null)
            {
                return Parent._f434a_();
            }
            return SharedResources._f3420_;
        }

        /// <summary>
        /// First non-null _f1292_ up the chain, or null at the root.
        /// </summary>
        public string _f4350_()
        {
            if (_f1292_ != null)
            {
                return _f1292_;
            }
            if (Parent != null)
            {
                return Parent._f4350_();
            }
            return null;
        }

        /// <summary>
        /// Because _f1294_ starts as "", the climb only happens from nodes where it was explicitly
        /// set to null.
        /// </summary>
        public string _f4351_()
        {
            if (_f1294_ != null)
            {
                return _f1294_;
            }
            if (Parent != null)
            {
                return Parent._f4351_();
            }
            return null;
        }

        /// <summary>
        /// First non-null _f1293_ up the chain, or null at the root.
        /// </summary>
        public string _f4352_()
        {
            if (_f1293_ != null)
            {
                return _f1293_;
            }
            if (Parent != null)
            {
                return Parent._f4352_();
            }
            return null;
        }

        /// <summary>
        /// A node with _f2dd0_ clear answers with _f2dd1_. Otherwise, or when overwrite_inherit is
        /// true, the parent is asked under the normal rules; a root that reaches this point returns
        /// false. overwrite_inherit affects only the first node.
        /// </summary>
        public bool _f2f02_(bool overwrite_inherit = false)
        {
            try
            {
                if (!overwrite_inherit && !_f2dd0_)
                {
                    return _f2dd1_;
                }
                if (Parent != null)
                {
                    return Parent._f2f02_(overwrite_inherit: false);
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Looks only at this node's list: an own attribute returns its value, an inherited copy is
        /// resolved through the parent chain, and a name missing here gives null even if an
        /// ancestor defines it.
        /// </summary>
        public string GetAttributeValue(string name)
        {
            if (UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    if (userAttribute.name == name)
                    {
                        if (userAttribute.inherited && Parent != null)
                        {
                            return Parent.GetInheritedAttributeValue(name);
                        }
                        return userAttribute.value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Inherited copies count as present.
        /// </summary>
        public bool HasAttribute(string name)
        {
            if (UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    if (userAttribute.name == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrites the value of the first attribute with that name, leaving its comment and
        /// inherited flag as they are; only a new attribute receives the comment argument.
        /// </summary>
        public void SetNodeAttribute(string name, string value, string comment = "")
        {
            if (UserAttributes == null)
            {
                UserAttributes = new List<FTComponent.ComponentAttribute>();
            }
            foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
            {
                if (userAttribute.name == name)
                {
                    userAttribute.value = value;
                    return;
                }
            }
            UserAttributes.Add(new FTComponent.ComponentAttribute(name, value, comment));
        }

        /// <summary>
        /// Unlike GetAttributeValue, a name missing here is looked up in the parent too. Inherited
        /// copies defer to the parent, so the value comes from the nearest node holding an own
        /// attribute with that name, or null.
        /// </summary>
        public string GetInheritedAttributeValue(string name)
        {
            if (UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    if (userAttribute.name == name)
                    {
                        if (userAttribute.inherited && Parent != null)
                        {
                            return Parent.GetInheritedAttributeValue(name);
                        }
                        return userAttribute.value;
                    }
                }
            }
            if (Parent != null)
            {
                return Parent.GetInheritedAttributeValue(name);
            }
            return null;
        }

        /// <summary>
        /// Same climb as GetInheritedAttributeValue, returning the comment instead of the value.
        /// </summary>
        public string _f4355_(string name)
        {
            if (UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    if (userAttribute.name == name)
                    {
                        if (userAttribute.inherited && Parent != null)
                        {
                            return Parent._f4355_(name);
                        }
                        return userAttribute.comment;
                    }
                }
            }
            if (Parent != null)
            {
                return Parent._f4355_(name);
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest node that defines the name as an own attribute; a root holding only
        /// an inherited copy returns itself, having no parent to defer to.
        /// </summary>
        public FTTreeNode FindAttributeDefinitionNode(string name)
        {
            if (UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute userAttribute in UserAttributes)
                {
                    if (userAttribute.name == name)
                    {
                        if (userAttribute.inherited && Parent != null)
                        {
                            return Parent.FindAttributeDefinitionNode(name);
                        }
                        return this;
                    }
                }
            }
            if (Parent != null)
            {
                return Parent.FindAttributeDefinitionNode(name);
            }
            return null;
        }

        /// <summary>
        /// Depth-first order: this node's pages come first, then each child folder's pages. Pages
        /// in parked_circuits are not enumerated.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (Circuits != null)
            {
                foreach (FTCircuit circ in Circuits)
                {
                    yield return circ;
                }
            }
            if (TreeNodes == null)
            {
                yield break;
            }
            foreach (FTTreeNode treeNode in TreeNodes)
            {
                // Child folders are enumerated through the same interface, so the walk recurses to
                // any depth; a List throws when changed during enumeration, so the tree must not
                // be edited while a caller is looping.
                foreach (FTCircuit item in (IEnumerable)treeNode)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Stores collapsed in _f431d_ on this node and on all descendants.
        /// </summary>
        public void _f4357_(bool collapsed)
        {
            _f431d_ = collapsed;
            if (TreeNodes == null)
            {
                return;
            }
            foreach (FTTreeNode treeNode in TreeNodes)
            {
                treeNode._f4357_(collapsed);
            }
        }

        /// <summary>
        /// Builds a dotted path from this folder to the page. Pages directly here end with their
        /// _f2ed1_, while deeper pages are resolved through _f4359_, which ends with description or
        /// file name. For page "Main" in child "S" of folder "P" the result is "P.S.Main".
        /// </summary>
        public string _f4358_(FTCircuit c)
        {
            if (Circuits != null)
            {
                foreach (FTCircuit circuit in Circuits)
                {
                    if (c == circuit)
                    {
                        string name = circuit._f2ed1_;
                        return text + "." + name;
                    }
                }
            }
            if (TreeNodes != null)
            {
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    string subPath = treeNode._f4359_(c);
                    if (subPath != null)
                    {
                        return text + "." + subPath;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Dotted path from this folder to the page, ending with the description or, when that is
        /// empty, the file name; null when no folder below holds the page in Circuits.
        /// </summary>
        public string _f4359_(FTCircuit c)
        {
            if (Circuits != null)
            {
                foreach (FTCircuit circuit in Circuits)
                {
                    if (c == circuit)
                    {
                        string name = ((circuit.description != null && circuit.description.Length > 0) ? circuit.description : circuit.file_name);
                        return text + "." + name;
                    }
                }
            }
            if (TreeNodes != null)
            {
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    string subPath = treeNode._f4359_(c);
                    if (subPath != null)
                    {
                        return text + "." + subPath;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a relative directory from this folder down to the folder holding the page,
        /// without the page's own name. Each folder name has invalid path characters, '/' and '\'
        /// replaced by '_', and names are joined with the platform separator: folders "A/B" then
        /// "C" give "A_B\C" on Windows.
        /// </summary>
        public string GetRelativeDirectory(FTCircuit c)
        {
            if (Circuits != null)
            {
                foreach (FTCircuit circuit in Circuits)
                {
                    if (c == circuit)
                    {
                        string name = text;
                        char[] invalidPathChars = Path.GetInvalidPathChars();
                        foreach (char invalid in invalidPathChars)
                        {
                            name = name.Replace(invalid, '_');
                        }
                        name = name.Replace('/', '_');
                        return name.Replace('\\', '_');
                    }
                }
            }
            if (TreeNodes != null)
            {
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    string subPath = treeNode.GetRelativeDirectory(c);
                    if (subPath != null)
                    {
                        string name = text;
                        char[] invalidPathChars = Path.GetInvalidPathChars();
                        foreach (char invalid in invalidPathChars)
                        {
                            name = name.Replace(invalid, '_');
                        }
                        name = name.Replace('/', '_');
                        string safeName = name.Replace('\\', '_');
                        char separator = Path.DirectorySeparatorChar;
                        return safeName + separator.ToString() + subPath;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Dotted path of folder texts from this node down to node, both included, or null when
        /// node is neither this node nor a descendant.
        /// </summary>
        public string _f4359_(FTTreeNode node)
        {
            if (node == this)
            {
                return text;
            }
            if (TreeNodes != null)
            {
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    string subPath = treeNode._f4359_(node);
                    if (subPath != null)
                    {
                        return text + "." + subPath;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Marks every enumerated page below this folder as changed; parked pages are not touched.
        /// </summary>
        public void SetChangedFlag()
        {
            if (!_f4329_)
            {
                return;
            }
            foreach (FTCircuit item in (IEnumerable)this)
            {
                item.SetChangedFlag();
            }
        }

        /// <summary>
        /// Passes MainIDs to every enumerated page in order while holding this node's lock; the
        /// first page that throws ends the loop silently.
        /// </summary>
        public void _f2e06_(HashSet<long> MainIDs)
        {
            lock (syncRoot)
            {
                try
                {
                    if (!_f4329_)
                    {
                        return;
                    }
                    foreach (FTCircuit item in (IEnumerable)this)
                    {
                        item._f2e06_(MainIDs);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Collects the components each enumerated page returns from its own _f2db_. Like the other
        /// collectors it wraps the work in a local function so it can run with or without this
        /// node's lock, and it returns null rather than an empty array when nothing is found.
        /// </summary>
        public FTComponent[] _f2db_(bool do_lock = true)
        {
            FTComponent[] getCrossReferenceComps()
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            FTComponent[] crossRefs = item._f2db_();
                            if (crossRefs != null)
                            {
                                if (comps == null)
                                {
                                    comps = new FTCircuit.ComponentList<FTComponent>();
                                }
                                comps.AddRange(crossRefs);
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
            FTComponent[] result;
            if (do_lock)
            {
                lock (syncRoot)
                {
                    result = getCrossReferenceComps();
                }
            }
            else
            {
                result = getCrossReferenceComps();
            }
            return result;
        }

        /// <summary>
        /// Maps each component whose _f3a3c_ has _f3966_ set to the page it sits on; null when
        /// there are none.
        /// </summary>
        public Dictionary<FTComponent, FTCircuit> GetSwitchComps(bool do_lock = true)
        {
            Dictionary<FTComponent, FTCircuit> getSwitchComps()
            {
                try
                {
                    if (_f4329_)
                    {
                        Dictionary<FTComponent, FTCircuit> dictionary = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component._f3a3c_ != null && component._f3a3c_._f3966_)
                                {
                                    if (dictionary == null)
                                    {
                                        dictionary = new Dictionary<FTComponent, FTCircuit>();
                                    }
                                    dictionary.Add(component, item);
                                }
                            }
                        }
                        if (dictionary != null && dictionary.Count > 0)
                        {
                            return dictionary;
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
            Dictionary<FTComponent, FTCircuit> result;
            if (do_lock)
            {
                lock (syncRoot)
                {
                    result = getSwitchComps();
                }
            }
            else
            {
                result = getSwitchComps();
            }
            return result;
        }

        /// <summary>
        /// Returns components of class _e165_; a non-null filter keeps only those whose
        /// _e165_._f1080_ equals it exactly.
        /// </summary>
        public FTComponent[] _f435b_(string _f1d2e_ = null, bool do_lock = true)
        {
            FTComponent[] getTerminalComps()
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.ClassType == FTObject.ObjectType._e165_ && (_f1d2e_ == null || (component._e165_ != null && component._e165_._f1080_ == _f1d2e_)))
                                {
                                    if (comps == null)
                                    {
                                        comps = new FTCircuit.ComponentList<FTComponent>();
                                    }
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
            FTComponent[] result;
            if (do_lock)
            {
                lock (syncRoot)
                {
                    result = getTerminalComps();
                }
            }
            else
            {
                result = getTerminalComps();
            }
            return result;
        }

        /// <summary>
        /// Terminal strips in the subtree, always collected under the lock; null when there are
        /// none.
        /// </summary>
        public FTComponent[] _f30a5_()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.ClassType == FTObject.ObjectType.TerminalStrip)
                                {
                                    if (comps == null)
                                    {
                                        comps = new FTCircuit.ComponentList<FTComponent>();
                                    }
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Same collection for components of class _e16b_.
        /// </summary>
        public FTComponent[] _f30a7_()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.ClassType == FTObject.ObjectType._e16b_)
                                {
                                    if (comps == null)
                                    {
                                        comps = new FTCircuit.ComponentList<FTComponent>();
                                    }
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// A null _f1d2d_ returns every cable. Otherwise only cables whose DefaultText equals it are
        /// returned.
        /// </summary>
        public FTComponent[] _f30a8_(string _f1d2d_ = null, bool do_lock = true)
        {
            FTComponent[] getCableComps()
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.ClassType == FTObject.ObjectType.Cable && (_f1d2d_ == null || (component.Cable != null && component.Cable.DefaultText == _f1d2d_)))
                                {
                                    if (comps == null)
                                    {
                                        comps = new FTCircuit.ComponentList<FTComponent>();
                                    }
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
            FTComponent[] result;
            if (do_lock)
            {
                lock (syncRoot)
                {
                    result = getCableComps();
                }
            }
            else
            {
                result = getCableComps();
            }
            return result;
        }

        /// <summary>
        /// Components with is_oscilloscope set, always under the lock.
        /// </summary>
        public FTComponent[] _f30a9_()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.is_oscilloscope)
                                {
                                    if (comps == null)
                                    {
                                        comps = new FTCircuit.ComponentList<FTComponent>();
                                    }
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Groups components by their PotentialTarget value. Empty values are skipped, and a component
        /// appears at most once per group.
        /// </summary>
        public Dictionary<string, List<FTComponent>> GetPotentialComps()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        Dictionary<string, List<FTComponent>> dictionary = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                // Only components of class _e164_ with _f35c2_ set take part;
                                // their group key comes from _f3519_(FTConst.PotentialTarget).
                                if (component.ClassType != FTObject.ObjectType._e164_ || !component._f35c2_)
                                {
                                    continue;
                                }
                                string text = component._f3519_(FTConst.PotentialTarget);
                                if (!string.IsNullOrEmpty(text))
                                {
                                    List<FTComponent> list = null;
                                    if (dictionary != null && dictionary.ContainsKey(text))
                                    {
                                        list = dictionary[text];
                                    }
                                    else
                                    {
                                        if (dictionary == null)
                                        {
                                            dictionary = new Dictionary<string, List<FTComponent>>();
                                        }
                                        dictionary.Add(text, list = new List<FTComponent>(1));
                                    }
                                    if (!list.Contains(component))
                                    {
                                        list.Add(component);
                                    }
                                }
                            }
                        }
                        if (dictionary != null && dictionary.Count > 0)
                        {
                            return dictionary;
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Same filter as GetPotentialComps, ungrouped. Unlike its neighbours it returns an empty
        /// array, never null, when nothing matches or an exception cuts the walk short, keeping
        /// what was found up to then.
        /// </summary>
        public FTComponent[] _f435c_()
        {
            lock (syncRoot)
            {
                List<FTComponent> list = new List<FTComponent>();
                try
                {
                    if (_f4329_)
                    {
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.ClassType == FTObject.ObjectType._e164_ && component._f35c2_)
                                {
                                    list.Add(component);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Components of class _e164_, skipping pages that have _f2daf_ set.
        /// </summary>
        public FTComponent[] _f435d_(bool do_lock = true)
        {
            FTComponent[] getTriconnectorComps()
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = null;
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            if (item._f2daf_)
                            {
                                continue;
                            }
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.ClassType == FTObject.ObjectType._e164_)
                                {
                                    if (comps == null)
                                    {
                                        comps = new FTCircuit.ComponentList<FTComponent>();
                                    }
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps != null && comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
            FTComponent[] result;
            if (do_lock)
            {
                lock (syncRoot)
                {
                    result = getTriconnectorComps();
                }
            }
            else
            {
                result = getTriconnectorComps();
            }
            return result;
        }

        /// <summary>
        /// Every component of every enumerated page without _f2daf_, in enumeration order; null
        /// when that is empty.
        /// </summary>
        public FTComponent[] _f435e_()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            if (!item._f2daf_)
                            {
                                foreach (FTComponent component in item.Components)
                                {
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Same, but the page whose ID equals exclude_circ_id is left out as well.
        /// </summary>
        public FTComponent[] _f435e_(long exclude_circ_id)
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            if (item.ID != exclude_circ_id && !item._f2daf_)
                            {
                                foreach (FTComponent component in item.Components)
                                {
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Components on pages without _f2daf_ whose _f9de_ equals the argument.
        /// </summary>
        public FTComponent[] _f435f_(long _f23d_)
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            if (!item._f2daf_)
                            {
                                foreach (FTComponent component in item.Components)
                                {
                                    if (component._f9de_ == _f23d_)
                                    {
                                        comps.Add(component);
                                    }
                                }
                            }
                        }
                        if (comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Components on pages without _f2daf_ whose _f34d7_ is present, has _f39ce_ set and has
        /// _f14d8_ equal to the argument.
        /// </summary>
        public FTComponent[] _f4360_(long _f23d_)
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            if (!item._f2daf_)
                            {
                                foreach (FTComponent component in item.Components)
                                {
                                    if (component._f34d7_ != null && component._f34d7_._f39ce_ && component._f34d7_._f14d8_ == _f23d_)
                                    {
                                        comps.Add(component);
                                    }
                                }
                            }
                        }
                        if (comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Gathers all components with _f435e_, which takes the same lock again on this thread (a
        /// Monitor lock allows that), and hands them with the connector's ID and the rules to
        /// FTCircuit._f2e1b_; any exception yields null.
        /// </summary>
        public FTConnector[] _f2e1b_(FTConnector con, TelriBex.ConnectionRules kb)
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        return FTCircuit._f2e1b_(_f435e_(), con.ID, kb);
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Components with is_position_sensor set, from all enumerated pages including those with
        /// _f2daf_.
        /// </summary>
        public FTComponent[] _f30d5_()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.is_position_sensor)
                                {
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Components with has_semi_rotary_motor_fluidic_muscle set, again from all enumerated
        /// pages.
        /// </summary>
        public FTComponent[] _f4361_()
        {
            lock (syncRoot)
            {
                try
                {
                    if (_f4329_)
                    {
                        FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
                        foreach (FTCircuit item in (IEnumerable)this)
                        {
                            foreach (FTComponent component in item.Components)
                            {
                                if (component.has_semi_rotary_motor_fluidic_muscle)
                                {
                                    comps.Add(component);
                                }
                            }
                        }
                        if (comps.Count > 0)
                        {
                            return comps.ToArray();
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Checks the enumerated pages first, then the parked pages in parked_circuits at every level.
        /// </summary>
        public bool _f2e71_(FTCircuit circ)
        {
            try
            {
                // When no folder below has a page in Circuits this returns false at once, so
                // parked pages are only searched in subtrees that also hold at least one unparked
                // page.
                if (!_f4329_)
                {
                    return false;
                }
                foreach (FTCircuit item in (IEnumerable)this)
                {
                    if (item == circ)
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            try
            {
                // Each level checks its own parked list and then recurses, so parked pages are
                // found at any depth that passes the gate.
                if (parked_circuits != null && parked_circuits.Contains(circ))
                {
                    return true;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode._f2e71_(circ))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Compares case-insensitively against full paths. With ends_with set, a page also matches
        /// when its lowercased path ends with the name part of the argument, so "c:\x\page.ext"
        /// then matches a page stored as "D:\Y\Page.ext". The lowercased argument is passed down
        /// unchanged.
        /// </summary>
        public bool _f2e71_(string file_name, bool ends_with = false)
        {
            try
            {
                if (!_f4329_)
                {
                    return false;
                }
                file_name = file_name.ToLowerInvariant();
                string fileName = Path.GetFileName(file_name);
                try
                {
                    if (Circuits != null)
                    {
                        foreach (FTCircuit circuit in Circuits)
                        {
                            if (circuit.file_name.ToLowerInvariant() == file_name)
                            {
                                return true;
                            }
                            if (ends_with && circuit.file_name.ToLowerInvariant().EndsWith(fileName))
                            {
                                return true;
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    if (parked_circuits != null)
                    {
                        foreach (FTCircuit item in parked_circuits)
                        {
                            if (item.file_name.ToLowerInvariant() == file_name)
                            {
                                return true;
                            }
                            if (ends_with && item.file_name.ToLowerInvariant().EndsWith(fileName))
                            {
                                return true;
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    if (TreeNodes != null)
                    {
                        foreach (FTTreeNode treeNode in TreeNodes)
                        {
                            if (treeNode._f2e71_(file_name, ends_with))
                            {
                                return true;
                            }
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
            return false;
        }

        /// <summary>
        /// Checks only the pages directly in this folder, not child folders, for a case-insensitive
        /// description match, ignoring exclude_circ.
        /// </summary>
        public bool _f4362_(string description, FTCircuit exclude_circ = null)
        {
            try
            {
                if (!_f4329_)
                {
                    return false;
                }
                description = description.ToLowerInvariant();
                Path.GetFileName(description);
                try
                {
                    if (Circuits != null)
                    {
                        foreach (FTCircuit circuit in Circuits)
                        {
                            if (circuit != exclude_circ && circuit.description.ToLowerInvariant() == description)
                            {
                                return true;
                            }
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
            return false;
        }

        /// <summary>
        /// Returns the page whose full path matches case-insensitively, searching this folder's
        /// pages, then its parked pages, then each child folder; the _f4329_ gate applies at every
        /// level.
        /// </summary>
        public FTCircuit _f4363_(string file_name)
        {
            try
            {
                if (!_f4329_)
                {
                    return null;
                }
                file_name = file_name.ToLowerInvariant();
                Path.GetFileName(file_name);
                try
                {
                    foreach (FTCircuit circuit in Circuits)
                    {
                        if (circuit.file_name.ToLowerInvariant() == file_name)
                        {
                            return circuit;
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    if (parked_circuits != null)
                    {
                        foreach (FTCircuit item in parked_circuits)
                        {
                            if (item.file_name.ToLowerInvariant() == file_name)
                            {
                                return item;
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    if (TreeNodes != null)
                    {
                        foreach (FTTreeNode treeNode in TreeNodes)
                        {
                            FTCircuit found = treeNode._f4363_(file_name);
                            if (found != null)
                            {
                                return found;
                            }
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
            return null;
        }

        /// <summary>
        /// Matches only the name part of each enumerated page's path, so the argument must be a
        /// bare name such as "page.ext"; parked pages are not searched.
        /// </summary>
        public FTCircuit _f4364_(string file_name)
        {
            try
            {
                if (!_f4329_)
                {
                    return null;
                }
                file_name = file_name.ToLowerInvariant();
                foreach (FTCircuit item in (IEnumerable)this)
                {
                    if (Path.GetFileName(item.file_name).ToLowerInvariant() == file_name)
                    {
                        return item;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Checks whether a child folder's text equals file_name, ignoring case. exclude_node is
        /// only honoured among direct children; deeper levels are searched without it.
        /// </summary>
        public bool _f4365_(string file_name, bool recursive, FTTreeNode exclude_node = null)
        {
            try
            {
                if (TreeNodes == null)
                {
                    return false;
                }
                file_name = file_name.ToLowerInvariant();
                foreach (FTTreeNode treeNode in TreeNodes)
                {
                    if (treeNode != exclude_node && treeNode.text.ToLowerInvariant() == file_name)
                    {
                        return true;
                    }
                }
                if (recursive)
                {
                    foreach (FTTreeNode child in TreeNodes)
                    {
                        if (child._f4365_(file_name, recursive: true))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Reports whether node is a direct child or, with recursive set, a deeper descendant; this
        /// node itself does not count.
        /// </summary>
        public bool _f4365_(FTTreeNode node, bool recursive)
        {
            try
            {
                if (TreeNodes == null)
                {
                    return false;
                }
                if (TreeNodes.Contains(node))
                {
                    return true;
                }
                if (recursive)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode._f4365_(node, recursive: true))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Strict ancestry test along Parent links: a node is not its own descendant, and a root is
        /// a descendant of nothing.
        /// </summary>
        public bool IsDescendantOf(FTTreeNode node)
        {
            if (Parent == null)
            {
                return false;
            }
            if (Parent == node)
            {
                return true;
            }
            return Parent.IsDescendantOf(node);
        }

        /// <summary>
        /// Removes pages whose Components is null or empty from this folder and all descendants,
        /// collecting them first so Circuits is not changed during the loop. Returns true when any
        /// folder lost a page; parked pages are left alone.
        /// </summary>
        public bool RemoveEmptyPages()
        {
            bool result = false;
            try
            {
                if (Circuits != null)
                {
                    List<FTCircuit> list = new List<FTCircuit>(Circuits.Count);
                    foreach (FTCircuit circuit in Circuits)
                    {
                        if (circuit.Components == null || circuit.Components.Count < 1)
                        {
                            list.Add(circuit);
                        }
                    }
                    if (list.Count > 0)
                    {
                        result = true;
                    }
                    foreach (FTCircuit item in list)
                    {
                        Circuits.Remove(item);
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode.RemoveEmptyPages())
                        {
                            result = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Removes the page from the first folder, depth-first, whose Circuits contains it and
        /// returns true; parked pages are not found.
        /// </summary>
        public bool RemoveCircuitFromTree(FTCircuit circ)
        {
            try
            {
                if (Circuits != null && Circuits.Contains(circ))
                {
                    try
                    {
                        FTTreeNode node = this;
                        FTTreeNode root = node.Root;
                        string nodePath = root._f4359_(node);
                        root._f2f50_(nodePath + "." + circ.description, circ.description);
                    }
                    catch
                    {
                    }
                    Circuits.Remove(circ);
                    return true;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode.RemoveCircuitFromTree(circ))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Removes node from the first TreeNodes list that holds it. The removed folder keeps its
        /// Parent link and its whole subtree.
        /// </summary>
        public bool RemoveFolder(FTTreeNode node)
        {
            try
            {
                if (TreeNodes != null && TreeNodes.Contains(node))
                {
                    TreeNodes.Remove(node);
                    return true;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode.RemoveFolder(node))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Removes the first folder, depth-first, whose text equals _f4b_ exactly. Returning right
        /// after Remove keeps the loop from continuing over the changed list.
        /// </summary>
        public bool RemoveFolder(string _f4b_)
        {
            try
            {
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode child in TreeNodes)
                    {
                        if (child.text == _f4b_)
                        {
                            TreeNodes.Remove(child);
                            return true;
                        }
                        if (child.RemoveFolder(_f4b_))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Moves a page within this folder. insert_before is checked against the count before
        /// removal but applied to the list after it: in [A, B, C], moving A with 2 or 3 gives [B,
        /// C, A], and moving C with 0 gives [C, A, B]. Folders with fewer than two pages and
        /// indexes outside 0 to Count are refused.
        /// </summary>
        public bool MoveCircuit(FTCircuit circ, int insert_before)
        {
            try
            {
                if (circ == null || Circuits == null || !Circuits.Contains(circ) || insert_before < 0 || insert_before > Circuits.Count || Circuits.Count < 2)
                {
                    return false;
                }
                Circuits.Remove(circ);
                if (Circuits.Count >= insert_before)
                {
                    Circuits.Insert(insert_before, circ);
                }
                else
                {
                    Circuits.Add(circ);
                }
                return true;
            }
            catch
            {
            }
            Circuits.Add(circ);
            return false;
        }

        /// <summary>
        /// Moves a child folder; indexes past the end of the list after removal are clamped so the
        /// folder goes last. Negative indexes and folders that are not direct children are refused.
        /// </summary>
        public bool _f436b_(FTTreeNode node, int insert_before)
        {
            try
            {
                if (node == null || TreeNodes == null || !TreeNodes.Contains(node) || insert_before < 0)
                {
                    return false;
                }
                TreeNodes.Remove(node);
                TreeNodes.Insert(Math.Min(insert_before, TreeNodes.Count), node);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Refuses a page whose _f2da9_ is set unless the root's is set too, and refuses a page
        /// already in this folder. Pages added to the special folder get _f2daf_ set, which several
        /// collectors use to skip them.
        /// </summary>
        public bool AddCircuitToTree(FTCircuit circ)
        {
            if (circ._f2da9_ && !Root._f2da9_)
            {
                return false;
            }
            if (Circuits == null)
            {
                Circuits = new List<FTCircuit>(1);
            }
            else if (Circuits.Contains(circ))
            {
                return false;
            }
            Circuits.Add(circ);
            if (IsObjectsToBePlacedFolder)
            {
                circ._f2daf_ = true;
            }
            try
            {
                FTTreeNode node = this;
                FTTreeNode root = node.Root;
                string nodePath = root._f4359_(node);
                if (nodePath != null)
                {
                    root._f2f50_(circ.description, nodePath + "." + circ.description);
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Loads a page from a path into this folder, refusing a path already present here
        /// regardless of case. ".txt" paths are never parsed. Otherwise ReadCircuitFile is tried
        /// first, then the FTCircuit path constructor, whose result is dropped when it has no
        /// components; as a last resort an empty page with that path is created with _f2ecf_ set.
        /// </summary>
        public FTCircuit AddCircuitToTree(string file_name, FTKB _f132f_, XMLInOut.AskForPasswordDelegate ask_for_password, XMLInOut.ShowValidationMessagesDelegate _f488b_)
        {
            try
            {
                if (Circuits != null)
                {
                    foreach (FTCircuit circuit in Circuits)
                    {
                        if (file_name.ToUpperInvariant() == circuit.file_name.ToUpperInvariant())
                        {
                            return null;
                        }
                    }
                }
                XMLInOut reader = new XMLInOut(_f132f_);
                reader._f488a_ = ask_for_password;
                reader._f488b_ = _f488b_;
                bool isText = Path.GetExtension(file_name).ToLower() == ".txt";
                FTCircuit loaded = (isText ? null : reader.ReadCircuitFile(file_name, null));
                if (loaded == null && !isText)
                {
                    loaded = new FTCircuit(file_name, _f132f_);
                    if (loaded.Components.Count < 1)
                    {
                        loaded = null;
                    }
                }
                if (loaded == null)
                {
                    loaded = new FTCircuit(_f132f_);
                    loaded.file_name = file_name;
                    loaded._f2ecf_ = true;
                }
                if (loaded != null)
                {
                    AddCircuitToTree(loaded);
                    if (IsObjectsToBePlacedFolder)
                    {
                        loaded._f2daf_ = true;
                    }
                    return loaded;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Appends a child folder unless the same object is already here; Parent is left unchanged.
        /// </summary>
        public bool AddFolder(FTTreeNode node)
        {
            try
            {
                if (TreeNodes == null)
                {
                    TreeNodes = new List<FTTreeNode>(1);
                }
                else if (TreeNodes.Contains(node))
                {
                    return false;
                }
                TreeNodes.Add(node);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Inserts node before insert_before, or after it when insert_after is set. When
        /// insert_before is not a child, IndexOf gives -1, which becomes 0 in both cases, so the
        /// folder goes first. A node already present is refused.
        /// </summary>
        public bool _f436e_(FTTreeNode node, FTTreeNode insert_before, bool insert_after)
        {
            try
            {
                if (TreeNodes == null)
                {
                    TreeNodes = new List<FTTreeNode>(1);
                }
                else if (TreeNodes.Contains(node))
                {
                    return false;
                }
                int num = TreeNodes.IndexOf(insert_before);
                if (insert_after)
                {
                    num++;
                }
                if (num < 0)
                {
                    num = 0;
                }
                TreeNodes.Insert(num, node);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Finds the special folder below this node, testing each child before that child's
        /// descendants; this node itself is not tested.
        /// </summary>
        public FTTreeNode _f436f_()
        {
            try
            {
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode.IsObjectsToBePlacedFolder)
                        {
                            return treeNode;
                        }
                        FTTreeNode found = treeNode._f436f_();
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Gives the special folder the passed list itself, not a copy. When no such folder exists
        /// below, one is created as a new child of this node, with Parent set through the
        /// constructor.
        /// </summary>
        public bool SetUnplacedCircuits(List<FTCircuit> new_unplaced_circuits)
        {
            try
            {
                FTTreeNode unplaced = _f436f_();
                if (unplaced != null)
                {
                    unplaced.Circuits = new_unplaced_circuits;
                }
                else
                {
                    if (TreeNodes == null)
                    {
                        TreeNodes = new List<FTTreeNode>(1);
                    }
                    FTTreeNode unplacedNode = new FTTreeNode(this);
                    unplacedNode.text = FTConst._ObjectsToBePlaced;
                    unplacedNode.Circuits = new_unplaced_circuits;
                    TreeNodes.Add(unplacedNode);
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the folder whose Circuits holds the page and the page's position there, or null
        /// with index -1. The out value must be assigned on every path, which is why each exit sets
        /// it.
        /// </summary>
        public FTTreeNode FindFolderAndIndex(FTCircuit circ, out int index)
        {
            try
            {
                if (Circuits == null && TreeNodes == null)
                {
                    index = -1;
                    return null;
                }
                if (Circuits != null)
                {
                    index = Circuits.IndexOf(circ);
                    if (index >= 0)
                    {
                        return this;
                    }
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode child in TreeNodes)
                    {
                        FTTreeNode found = child.FindFolderAndIndex(circ, out index);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            catch
            {
            }
            index = -1;
            return null;
        }

        /// <summary>
        /// Form for callers that need only the folder, such as the parent-description walk in
        /// AddCircuitReferences.
        /// </summary>
        public FTTreeNode FindFolderAndIndex(FTCircuit circ)
        {
            return FindFolderAndIndex(circ, out var _);
        }

        /// <summary>
        /// Builds candidate paths from start downward and compares them case-insensitively with
        /// path. Each child is tried first through its path field and then through its text: with
        /// start "C:\P" and a child named "A", the candidate is "C:\P\A". Path.Combine returns the
        /// child's path unchanged when that path is rooted.
        /// </summary>
        public FTTreeNode FindNodeByPath(string path, string start)
        {
            try
            {
                if (start.ToLowerInvariant() == path.ToLowerInvariant())
                {
                    return this;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode child in TreeNodes)
                    {
                        if (child.path != null)
                        {
                            FTTreeNode found = child.FindNodeByPath(path, Path.Combine(start, child.path));
                            if (found != null)
                            {
                                return found;
                            }
                        }
                        if (child.text != null)
                        {
                            FTTreeNode foundByText = child.FindNodeByPath(path, Path.Combine(start, child.text));
                            if (foundByText != null)
                            {
                                return foundByText;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        public bool _f2f50_(string old_attrib_name, string _f89_)
        {
            return false;
        }

        /// <summary>
        /// Moves a page from Circuits into parked_circuits. UnparkCircuit moves it back and appends it at the
        /// end.
        /// </summary>
        internal bool ParkCircuit(FTCircuit circ)
        {
            try
            {
                // Only the first folder found depth-first holding the page in Circuits parks it,
                // in that folder's own list.
                if (Circuits != null && Circuits.Contains(circ))
                {
                    Circuits.Remove(circ);
                    if (parked_circuits == null)
                    {
                        parked_circuits = new List<FTCircuit>();
                    }
                    parked_circuits.Add(circ);
                    return true;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode.ParkCircuit(circ))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Searches parked lists depth-first and restores the page into the folder whose parked
        /// list held it.
        /// </summary>
        internal bool UnparkCircuit(FTCircuit circ)
        {
            try
            {
                if (parked_circuits != null && parked_circuits.Contains(circ))
                {
                    parked_circuits.Remove(circ);
                    if (Circuits == null)
                    {
                        Circuits = new List<FTCircuit>();
                    }
                    Circuits.Add(circ);
                    return true;
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        if (treeNode.UnparkCircuit(circ))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Collects the pages in parked_circuits from this node and all descendants.
        /// </summary>
        internal FTCircuit[] _f4374_()
        {
            // This node's parked pages come first, followed by each child's collection in child
            // order.
            List<FTCircuit> list = new List<FTCircuit>();
            try
            {
                if (parked_circuits != null)
                {
                    foreach (FTCircuit item in parked_circuits)
                    {
                        list.Add(item);
                    }
                }
                if (TreeNodes != null)
                {
                    foreach (FTTreeNode treeNode in TreeNodes)
                    {
                        list.AddRange(treeNode._f4374_());
                    }
                }
            }
            catch
            {
            }
            return list.ToArray();
        }
    }
}
