/*
 * Edits a list definition's tree of object selections and its display options. The ListDefinition,
 * RootObject and Translator setters each end in UpdateView, which does nothing until OnLoad sets
 * the initialized flag. From then on, UpdateView pushes the definition's flags into the check
 * boxes and combo box, rebuilds the tree, and refreshes the buttons and the filter panel. User
 * edits go the other way, from the handlers into the definition, and the updatingViewNow flag
 * stops the writes that UpdateView's own assignments would trigger. The Add and Remove handlers
 * change the selection collections directly and leave refreshing the tree to a later UpdateView,
 * such as the one the definition's ObjectSelectionChanged event runs.
 */
using ValdeVan.FluidTools.FlexList.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

// the selection of the objects of a class that a list shows
using FlexListSignal = ValdeVan.FluidTools.FlexList.Base.FlexListDataSourceSelection;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    public partial class ObjectSelectionControl : UserControl
    {
		// list of available object classes which can be selected
		private List<FlexListObjectClass> availableObjectClasses;

        /// <summary>
        /// The current definition, whose object selections and flags this control shows and edits.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListDefinition ListDefinition
        {
            get
            {
                return m_ListDefinition;
            }
            set
            {
                // Unsubscribe from the old definition first, so it no longer calls back into this
                // control. Assigning the same definition again unsubscribes and then resubscribes,
                // leaving exactly one subscription.
                if (m_ListDefinition != null)
                {
                    m_ListDefinition.ObjectSelectionChanged -= m_ListDefinition_ObjectSelectionChanged;
                }
                m_ListDefinition = value;
                if (value != null)
                {
                    m_ListDefinition.ObjectSelectionChanged += m_ListDefinition_ObjectSelectionChanged;
                }
                // update view
                UpdateView();
            }
        }
        
        /// <summary>
        /// The object the selectable classes are taken from; without it, no classes are offered and
        /// Add stays disabled.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFlexListObject RootObject
        {
            get
            {
                return m_RootObject;
            }
            set
            {
                m_RootObject = value;
                // The filter control keeps its own copy and needs the same root.
                this.filterCriteriaControl.RootObject = value;
                UpdateView();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ValdeVan.Common.IContentTranslator Translator
        {
            get
            {
                // When nothing has been assigned, this falls back to
                // EmptyContentTranslator.Instance and caches it, so the getter never returns null.
                return m_Translator ?? (m_Translator = ValdeVan.Common.EmptyContentTranslator.Instance);
            }
            set
            {
                m_Translator = value;
                // The filter control gets the raw value, which may be null, not the fallback.
                this.filterCriteriaControl.Translator = value;
                UpdateView();
            }
        }
        public ObjectSelectionControl()
        {
            this.InitializeComponent();
            // This runs after InitializeComponent, because it needs the controls that call
            // creates.
            GalriVia.SharedResources.TranslateControls(this);
            // Setting SelectedIndex in here raises SelectedIndexChanged, but ListDefinition is
            // still null, so the handler returns without writing anything.
            this.InitializeControls();
			this.InitializeEvents();
        }
 
		// IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                // Going through the setter detaches ObjectSelectionChanged, so the definition no
                // longer holds a reference to this disposed control.
                this.ListDefinition = null;
            }
            base.Dispose(disposing);
        }

		private void InitializeControls()
		{
			try
			{
				// fill entries for list mode
				this.comboBoxListMode.Items.Add(GalriVia.SharedResources.TransProg("~BelowEachOther"));
				// The item order matters: index 0 means SideBySide false and index 1 means true,
				// both in UpdateViewListMode and in comboBoxListMode_SelectedIndexChanged.
				this.comboBoxListMode.Items.Add(GalriVia.SharedResources.TransProg("~NextToEachOther"));
				this.comboBoxListMode.SelectedIndex = 0;
			}
			catch (Exception /*exc*/)
			{
			}
		}

		private void InitializeEvents()
		{
			try
			{
			}
			catch (Exception /*exc*/)
			{
			}
		}

		public void UpdateView()
		{
			// if the object is already destroyed or not initialized yet, then do nothign
			if (this.IsDisposed || (this.initialized == false))
			{
				return;  
			}
			try
			{
				// While this is set, the change handlers ignore the events raised by the
				// programmatic Checked and SelectedIndex assignments below, so the values read
				// from the definition are not written back to it.
				this.updatingViewNow = true;
				// update list def stuff
				if (m_ListDefinition != null)
				{
					this.checkBoxSimplifiedQuickFilter.Checked = m_ListDefinition.SimpleQuickFilter;
					this.checkBoxHidePageSelection.Checked = m_ListDefinition.HidePageSelection;
					this.checkBoxAllowIncompleteSubSelection.Checked = m_ListDefinition.AllowIncompleteSubSelection;
					// enable/disable list mode combo box and label
					this.labelListMode.Enabled = this.comboBoxListMode.Enabled = this.checkBoxAllowIncompleteSubSelection.Enabled = SelectionControls_Enabled;
				}
				// update list mode
				this.UpdateViewListMode();
				// update selected object tree
				this.UpdateViewSelectedObjectTree();
				// undate button states
				this.UpdateViewAfterNodeSelectionChanged();
			}
			catch (Exception /*exc*/)
			{
			}
			// This is reset after the catch, so an exception in the update cannot leave the
			// handlers blocked.
			this.updatingViewNow = false;
		}

		/// <summary>
		/// The list mode and incomplete-sub-selection options only apply when there are child
		/// selections. This is true as soon as one top-level selection has a non-empty
		/// SubSelections. For example, with top-level selections A (no children) and B (one child),
		/// the loop returns true at B. Only the top level is checked.
		/// </summary>
		private bool SelectionControls_Enabled
		{
			get
			{
				if (this.ListDefinition == null)
				{
					return false;  // no list definition given
				}
				if (this.ListDefinition.ObjectSelection == null)
				{
					return false;  // no selected objects exists
				}
				foreach (var sel in this.ListDefinition.ObjectSelection)
				{
					if ((sel.SubSelections != null) && (sel.SubSelections.Count > 0))
					{
						return true;  // config contains child object selections
					}
				}
				return false;  // no child object selections -> this config options are not used/usable
			}
		}

		private void UpdateViewListMode()
		{
			// A missing definition shows the default "below each other" entry.
			if ((this.ListDefinition != null) && this.ListDefinition.SideBySide == true)
			{
				this.comboBoxListMode.SelectedIndex = 1;
			}
			else
			{
				this.comboBoxListMode.SelectedIndex = 0;
			}
		}

		private void UpdateViewSelectedObjectTree()
		{
		    try
		    {
			    // save current selection state
			    this.treeViewSelectedObjects.BeginUpdate();
			    // The selection and expansion state are captured before FillTreeView, because
			    // Nodes.Clear throws away the current nodes and their tags.
			    SelectedTreeNodeData previouslySelectedTreeNode = GetSelectedObjectSelection();
			    // save tree node expansion state
			    var currentTreeNodeExpansionState = CollectTreeViewExpansionState();
			    // update view
			    FillTreeView();
			    // restore tree node expansion state
			    RestoreTreeViewExpansionState(currentTreeNodeExpansionState);
			    // restore current selection state
			    RestoreTreeViewSelectedTreeNode(previouslySelectedTreeNode);
            }
            catch (Exception /*exc*/)
            {
            }
            // This runs outside the try, so BeginUpdate is always paired with EndUpdate, even when
            // refilling the tree fails.
            this.treeViewSelectedObjects.EndUpdate();
        }
        
        /// <summary>
        /// Maps each node's Tag to its IsExpanded flag. When several nodes share a tag, only the
        /// first one visited is recorded.
        /// </summary>
        private Dictionary<object, bool> CollectTreeViewExpansionState()
        {
            Dictionary<object, bool> currentTreeNodeExpansionState = new Dictionary<object, bool>();
            //collect current tree node expansion state
            foreach (var node in this.Collect(this.treeViewSelectedObjects.Nodes))
            {
                if (currentTreeNodeExpansionState.ContainsKey(node.Tag) == false)
                {
                    currentTreeNodeExpansionState.Add(node.Tag, node.IsExpanded);
                }
            }
            return currentTreeNodeExpansionState;
        }

        private void RestoreTreeViewExpansionState(Dictionary<object, bool> currentTreeNodeExpansionState)
        {
            try
            {
                //restore tree node expansion state
                foreach (var node in this.Collect(this.treeViewSelectedObjects.Nodes))
                {
                    if (currentTreeNodeExpansionState.ContainsKey(node.Tag))
                    {
                        if (currentTreeNodeExpansionState[node.Tag] == true)
                        {
                            node.Expand();
                        }
                    }
                }
                // An empty map means the tree had no nodes before the refill, so the new tree is
                // fully expanded.
                if (currentTreeNodeExpansionState.Count == 0)
                {
                    this.treeViewSelectedObjects.ExpandAll();
                }
            }
            catch (Exception /*exc*/)
            {
            }
        }

        /// <summary>
        /// Rebuilt nodes carry new SelectedTreeNodeData objects, so a match relies on Equals
        /// comparing the parent collection and the selection by reference. The first matching node
        /// in depth-first order becomes selected.
        /// </summary>
        private void RestoreTreeViewSelectedTreeNode(SelectedTreeNodeData previouslySelectedNode)
        {
            if (previouslySelectedNode != null)
            {
                foreach (var node in this.Collect(this.treeViewSelectedObjects.Nodes))
                {
                    if (node.Tag != null)
                    {
                        if (previouslySelectedNode.Equals(node.Tag as SelectedTreeNodeData))
                        {
                            this.treeViewSelectedObjects.SelectedNode = node;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Yields a lazy, depth-first pre-order walk in which each parent comes before its
        /// children. For roots A (children A1, A2) and B, it yields A, A1, A2, B. The tree must not
        /// change while this is being enumerated.
        /// </summary>
        private IEnumerable<TreeNode> Collect(TreeNodeCollection nodes)
        {
            // iterates over all nodes in the given tree node collection
            // return all child nodes recursively
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (var sn in Collect(n.Nodes))
                {
                    yield return sn;
                }
            }
        }

        private void FillTreeView()
        {
		    try
		    {
			    // Every rebuild starts from an empty tree, so all nodes and tags are new.
			    this.treeViewSelectedObjects.Nodes.Clear();
			    if ((ListDefinition != null) && (ListDefinition.ObjectSelection.Count > 0))
			    {
				    foreach (var selection in ListDefinition.ObjectSelection)
				    {
					    // Top-level nodes record the definition's ObjectSelection collection as
					    // their parent collection, so Remove can take them out of it.
					    AddChildNode(this.treeViewSelectedObjects.Nodes, this.ListDefinition.ObjectSelection, selection);
				    }
				    this.treeViewSelectedObjects.ExpandAll();
			    }
            }
            catch (Exception /*exc*/)
            {
            }
        }

        /// <summary>
        /// Adds a node for the selection and then recurses into its SubSelections. Each child's tag
        /// records the SubSelections collection that holds it, so every tag points to the
        /// collection it must be removed from.
        /// </summary>
        private void AddChildNode(TreeNodeCollection rootNodes, ICollection<FlexListObjectSelection> parentCollection, FlexListObjectSelection selection)
        {
		    string nodeLabel = this.GetLabelForTreeNode(selection);
		    var node = rootNodes.Add(nodeLabel);
		    node.Tag = new SelectedTreeNodeData(parentCollection, selection);
		    foreach (var child in selection.SubSelections)
		    {
		        AddChildNode(node.Nodes, selection.SubSelections, child);
		    }
		}

		/// <summary>
		/// Also called from AfterSelect and MouseUp. It refreshes the available classes first,
		/// because the Add button's state depends on them.
		/// </summary>
		private void UpdateViewAfterNodeSelectionChanged()
		{
		    try
		    {
			    this.UpdateAvailableObjectClassList();
			    // enable/disable buttons
			    if (this.availableObjectClasses.Count == 0)
			    {
				    this.buttonAddObject.Enabled = false;
			    }
			    else
			    {
				    this.buttonAddObject.Enabled = true;
			    }
			    if (this.treeViewSelectedObjects.SelectedNode != null)
			    {
				    this.buttonRemoveObject.Enabled = true;
			    }
			    else
			    {
				    this.buttonRemoveObject.Enabled = false;
			    }
			    // view object filter control
			    var treeNodeData = GetSelectedObjectSelection();
			    if (treeNodeData != null)
			    {
				    this.filterCriteriaControl.ListDefinition = ListDefinition;
				    this.filterCriteriaControl.ObjectSelection = treeNodeData.Selection;
				    // set groupbox title (mark with selected node text)
				    if (this.groupBoxFilter.Tag != null)
				    {
					    this.groupBoxFilter.Text = GalriVia.SharedResources.TransProg(this.groupBoxFilter.Tag as string);
					    this.groupBoxFilter.Text += " (" + this.treeViewSelectedObjects.SelectedNode.Text + ")";
				    }
				    this.labelFilterInfo.Visible = false;
				    this.groupBoxFilter.Visible = true;
			    }
			    else
			    {
				    this.filterCriteriaControl.ListDefinition = null;
				    this.filterCriteriaControl.ObjectSelection = null;
				    this.groupBoxFilter.Visible = false;
				    // The hint to select a node is shown only when there are nodes to select.
				    if (this.treeViewSelectedObjects.Nodes.Count > 0)
				    {
					    this.labelFilterInfo.Visible = true;
				    }
				    else
				    {
					    this.labelFilterInfo.Visible = false;
				    }
			    }
            }
            catch (Exception /*exc*/)
            {
            }
		}

		/// <summary>
		/// The existing list instance is reused and cleared, so the Add handler and the dialog see
		/// the classes for the current tree selection.
		/// </summary>
		private void UpdateAvailableObjectClassList()
		{
		    try
		    {
			    // update available object class list depending on current selection
			    if (this.availableObjectClasses == null)
			    {
				    this.availableObjectClasses = new List<FlexListObjectClass>();
			    }
			    else
			    {
				    this.availableObjectClasses.Clear();
			    }
			    if (this.RootObject != null)
			    {
				    var treeNodeData = GetSelectedObjectSelection();
				    // A missing selection becomes an empty class name, which the check below
				    // handles in the same way as a selection whose class name is empty.
				    string objectClass = (treeNodeData != null) ? treeNodeData.Selection.ObjectClass : "";

				    if (string.IsNullOrEmpty(objectClass))
				    {
					    // no selection -> take root object as start point
					    this.availableObjectClasses.AddRange(this.RootObject.GetSupportedSubClasses());
				    }
				    else
				    {
					    // determine available classes depending on the selected object
					    var childObject = this.RootObject.GetDummyObjectFor(new FlexListSignal(objectClass));
					    if (childObject != null)
					    {
						    this.availableObjectClasses.AddRange(childObject.GetSupportedSubClasses());
					    }
				    }
			    }
            }
            catch (Exception /*exc*/)
            {
            }
        }

		protected override void OnLoad(EventArgs e)
		{
			// The flag must be set before UpdateView, otherwise its guard would skip this first
			// update.
			this.initialized = true;
			this.UpdateView();
			base.OnLoad(e);
		}

		/// <summary>
		/// Set only inside UpdateView and read by the change handlers.
		/// </summary>
		private bool updatingViewNow;  // call UpdateView() while updatingViewNow == true leads to unexpected results
		private bool initialized;
		private const int childNodeIndent = 9;
		private FlexListDefinition m_ListDefinition;
		private IFlexListObject m_RootObject;
		private ValdeVan.Common.IContentTranslator m_Translator;

		private void m_ListDefinition_ObjectSelectionChanged(object sender, EventArgs e)
		{
			this.UpdateView();
			return;
		}
		
		private void buttonAddObject_Click(object sender, EventArgs e)
		{
		    try
		    {
			    // Before the first update the list is still null, so it is built here to give the
			    // dialog a list.
			    if (this.availableObjectClasses == null)
			    {
				    this.UpdateAvailableObjectClassList();
			    }
			    using (ObjectClassSelectionDialog form = new ObjectClassSelectionDialog(this.availableObjectClasses))
			    {
				    if (form.ShowDialog() == DialogResult.OK)
				    {					
						// The new selection becomes a child of the selected node, or a top-level
						// selection when no node is selected. Only the class Name is stored.
						SelectedTreeNodeData parentNodeData = this.GetSelectedObjectSelection();
						var newObjectClass = form.SelectedObjectClass;							
						if (this.ListDefinition != null)
						{
							if (parentNodeData == null)
							{
								this.ListDefinition.ObjectSelection.Add(new FlexListObjectSelection(newObjectClass.Name));
							}
							else
							{
								parentNodeData.Selection.SubSelections.Add(new FlexListObjectSelection(newObjectClass.Name));
							}
						}
				    }
			    }
            }
            catch (Exception /*exc*/)
            {
            }
        }

        private void buttonRemoveObject_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection is removed from the collection recorded in the node's tag, whether
                // that is the top-level list or a parent's SubSelections.
                SelectedTreeNodeData treeNodeData = this.GetSelectedObjectSelection();
                if ((treeNodeData != null) && (treeNodeData.ParentCollection != null))
                {
                    treeNodeData.ParentCollection.Remove(treeNodeData.Selection);
                }
            }
            catch (Exception /*exc*/)
            {
            }
        }

        private void comboBoxListMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.ListDefinition == null)
			{
				// no active list definition
				return;
			}
			if (this.updatingViewNow == true)
			{
				// ignore recursive calls
				return;
			}
		    try
		    {
			    // Index 0 is the first entry added in InitializeControls, "below each other", so
			    // it maps to SideBySide false.
			    if (this.comboBoxListMode.SelectedIndex == 0)
			    {
				    this.ListDefinition.SideBySide = false;
			    }
			    else
			    {
				    this.ListDefinition.SideBySide = true;
			    }
            }
            catch (Exception /*exc*/)
            {
            }
        }

		private void checkBoxSimplifiedQuickFilter_CheckedChanged(object sender, EventArgs e)
		{
			if (this.ListDefinition == null)
			{
				// no active list definition
				return;
			}
			if (this.updatingViewNow == true)
			{
				// ignore recursive calls
				return;
			}
		    try
		    {
			    // The flag is written straight to the definition, and this control does not
			    // rebuild the view here.
			    this.ListDefinition.SimpleQuickFilter = this.checkBoxSimplifiedQuickFilter.Checked;
            }
            catch (Exception /*exc*/)
            {
            }
        }

		private void checkBoxHidePageSelection_CheckedChanged(object sender, EventArgs e)
		{
			if (this.ListDefinition == null)
			{
				// no active list definition
				return;
			}
			if (this.updatingViewNow == true)
			{
				// ignore recursive calls
				return;
			}
		    try
		    {
			    this.ListDefinition.HidePageSelection = this.checkBoxHidePageSelection.Checked;
            }
            catch (Exception /*exc*/)
            {
            }
        }

		private void checkBoxAllowIncompleteSubSelection_CheckedChanged(object sender, EventArgs e)
		{
			if (this.ListDefinition == null)
			{
				// no active list definition
				return;
			}
			if (this.updatingViewNow == true)
			{
				// ignore recursive calls
				return;
			}
		    try
		    {
			    this.ListDefinition.AllowIncompleteSubSelection = this.checkBoxAllowIncompleteSubSelection.Checked;
            }
            catch (Exception /*exc*/)
            {
            }
        }

        private void treeViewSelectedObjects_AfterSelect(object sender, TreeViewEventArgs e)
		{
		    try
		    {
			    this.UpdateViewAfterNodeSelectionChanged();
            }
            catch (Exception /*exc*/)
            {
            }
        }

		private void treeViewSelectedObjects_MouseUp(object sender, MouseEventArgs e)
		{
		    try
		    {
			    var hittest = this.treeViewSelectedObjects.HitTest(e.Location);
			    // A click on empty space or to the right of a label clears the selection, so the
			    // next Add creates a top-level selection. The update is called explicitly
			    // afterwards.
			    if ((hittest.Location == TreeViewHitTestLocations.None) || (hittest.Location == TreeViewHitTestLocations.RightOfLabel))
			    {
				    // deselect tree view
				    this.treeViewSelectedObjects.SelectedNode = null;
				    this.UpdateViewAfterNodeSelectionChanged();
			    }
            }
            catch (Exception /*exc*/)
            {
            }
        }

        /// <summary>
        /// The per-node tag. It records a selection together with the collection it belongs to.
        /// </summary>
        private class SelectedTreeNodeData : IEquatable<SelectedTreeNodeData>
        {
            public ICollection<FlexListObjectSelection> ParentCollection { get; set; }

            public FlexListObjectSelection Selection { get; set; }

            public SelectedTreeNodeData(ICollection<FlexListObjectSelection> parentCollection, FlexListObjectSelection selection)
            {
            	this.ParentCollection = parentCollection;
            	this.Selection = selection;
            }

            /// <summary>
            /// Equality is by reference for both properties. Two tags that wrap the same selection
            /// in the same collection are equal, even though they are different objects.
            /// </summary>
            public bool Equals(SelectedTreeNodeData otherData)
            {
                if (otherData == null)
                {
                    return false;
                }
                if (object.ReferenceEquals(this, otherData))
                {
                    return true;
                }
                if (!object.ReferenceEquals(this.ParentCollection, otherData.ParentCollection))
                {
                    return false;
                }
                if (!object.ReferenceEquals(this.Selection, otherData.Selection))
                {
                    return false;
                }
                return true;
            }
        }

        private SelectedTreeNodeData GetSelectedObjectSelection()
        {
            try
            {
                TreeNode selectedNode = this.treeViewSelectedObjects.SelectedNode;
                if ((selectedNode != null) && (selectedNode.Tag != null))
                {
                    // Tags of another type yield null, and the result is then handled as if no
                    // node were selected.
                    return selectedNode.Tag as SelectedTreeNodeData;
                }
            }
            catch (Exception /*exc*/)
            {
            }
            return null;
        }

        private string GetLabelForTreeNode(FlexListObjectSelection selection)
        {
		    if (selection == null)
		    {
			    return "";
            }
            try
            {
                // The label is the display name of the class that FindObjectClass resolves against
                // the root object, plus a suffix key when the selection has a non-empty filter. If
                // any part of the lookup throws, the node gets an empty label.
                string label = selection.FindObjectClass(this.RootObject, false).Data.DisplayName + (((selection.Filter != null) && (selection.Filter.IsEmpty == false)) ? " ~Suffix_Filtered" : "");
                return GalriVia.SharedResources.TransProg(label, true);
            }
            catch (Exception /*exc*/)
            {
            }
            return "";
        }
    }
}
