/*
 * Builds a tree of one circuit's references so the user can pick one entry: components,
 * connectors, connection lines, attributes and labels, plus measurable component parameters in OPC
 * UA mode. The constructor stores the options, include/exclude ID filters and the preselection
 * target. On Load, FillTree asks the project for a ReferenceTree and hands it to BuildNodes, which
 * recurses through it. BuildNodes calls CheckPreselect on every node so the dialog can open on the
 * requested entry. AfterSelect keeps the public Selected* fields and the Select button in step
 * with the current node, and buttonSelect_Click commits the choice and closes with OK.
 * lastSelectedID is static, so the last committed positive ID carries over to later instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;

using GalriVia;

namespace BrowseObjectsCtrl
{
	/// <summary>
	/// Dialog for browsing objects and attributes of a circuit
	/// </summary>
	public partial class BrowseAttribs : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Used to collect references and to find components; the constructor replaces a null
		/// project with an empty one, so later calls always have an object.
		/// </summary>
		private GalriVia.FTProject prj;

    /// <summary>
    /// Circuit whose references are collected and searched first for OPC UA components; may be
    /// null.
    /// </summary>
    private GalriVia.FTCircuit circ;

		/// <summary>
		/// Set from the node's NodeInfo; it is 0 for component nodes that carry labels and for
		/// label nodes of a root without an ID.
		/// </summary>
		public long SelectedID;
		/// <summary>
		/// Shared by all instances; it is set only when a positive ID is committed and is used as
		/// the preselection when the caller passes neither an ID nor a value.
		/// </summary>
		private static long lastSelectedID = -1;
    /// <summary>
    /// Full dotted path of the chosen node; SelectedShortName is the same path with the circuit
    /// segment removed when the project resolves the circuit.
    /// </summary>
    public string SelectedName;
    public string SelectedShortName;
    public string SelectedValue;
    public bool ShowQuestionMarkDesignations = false;
    /// <summary>
    /// Values below 1 mean no ID preselection, and CheckPreselect compares node IDs only when it is
    /// positive.
    /// </summary>
    private long preselectID = -1;
    /// <summary>
    /// Text of the reference tree root, set by FillTree; every name compared in CheckPreselect is
    /// prefixed with it and a dot.
    /// </summary>
    private string rootName="";

    public bool BrowseOpcUa { get; set; } = false;
    private bool addComponents = true;
    private bool addConnectors = true;
    private bool addConLines = true;
    private bool addAttributes = false;
    private bool addLabels = false;

		private string preselectName = null;
		private string preselectFullName = null;

		/// <summary>
		/// Include filter: null means no filtering, and only the presence of a key is checked,
		/// never its value.
		/// </summary>
		private Dictionary<long, bool> filter_hash = null;
		private Dictionary<long, bool> filter_exhash = null;

		/// <summary>
		/// Best preselection match found during the current BuildNodes pass; FillTree clears it
		/// before each build.
		/// </summary>
		private TreeNode preselectNode = null;
		private string lang;

		/// <param name="ref_circuit">current circuit</param>
		/// <param name="selected_value">name of selected value to preselect in GUI</param>
		/// <param name="obj_id_filter">filter of objects to include in GUI</param>
		/// <param name="obj_id_exfilter">filter of objects to exclude from GUI</param>
		public BrowseAttribs(GalriVia.FTProject project, GalriVia.FTCircuit ref_circuit, string d_lang, bool add_components, bool add_connectors, bool add_con_lines, bool add_attributes, bool add_labels, string selected_value, long selected_ID, long[] obj_id_filter, long[] obj_id_exfilter, bool _ShowQuestionMarkDesignations=false)
		{	
			prj = project;
			if(prj == null)
			{
				prj = new GalriVia.FTProject("");
			}
      circ = ref_circuit;

			lang = d_lang;
			addComponents = add_components;
			addConnectors = add_connectors;
			addConLines = add_con_lines;
			addAttributes = add_attributes;
			addLabels = add_labels;
			preselectID = selected_ID;
      ShowQuestionMarkDesignations = _ShowQuestionMarkDesignations;

			// detect stored default selection
			if (preselectID < 1 && string.IsNullOrEmpty(selected_value)) {
				preselectID = lastSelectedID;
			}

			// Any exception while building filters or the preselect names is swallowed; the dialog
			// still opens, possibly with partial filters or no name preselection.
			try
			{
				if (obj_id_filter != null)
				{
					filter_hash = new Dictionary<long, bool>();
					foreach (long id in obj_id_filter)
					{
						// The indexer is used instead of Add so duplicate IDs in the array do not
						// throw.
						filter_hash[id] = true;
					}
				}

				if (obj_id_exfilter != null)
				{
					filter_exhash = new Dictionary<long, bool>();
					foreach (long id in obj_id_exfilter)
					{
						filter_exhash[id] = false;
					}
				}

					
					if (!string.IsNullOrEmpty(selected_value)) {
						preselectName = selected_value;
						if (ref_circuit != null) {
              // When circuit_tree exists and prj._f2e71_ accepts the circuit, the prefix comes
              // from circuit_tree._f4359_, and a null result leaves preselectFullName null.
              // Otherwise the description is used: description "Main" and value "U" give "Main.U".
              if (prj.circuit_tree != null && prj._f2e71_(ref_circuit)) {
                string circuitName = prj.circuit_tree._f4359_(ref_circuit);
                if (circuitName != null) {
                  preselectFullName = circuitName + "." + preselectName;
                }
              }
              else {
                preselectFullName = ref_circuit.description + "." + preselectName;
              }
						}

					}
			}
			catch {
			}
			// Runs after the fields are set; the title swap and translation follow it, so the
			// replaced "~TitleBrowseObjects" key is translated as well.
			InitializeComponent();

			if (!add_attributes)
				this.Text = "~TitleBrowseObjects";

			// translate
			GalriVia.SharedResources.TranslateControls(this);
			GalriVia.SharedResources.ReplaceHelpButton(this, button2, HelpRequestEventCancel);
		}

		/// <summary>
		/// Scans the placeholders in order and returns the translated description of the first
		/// whose var equals str exactly; otherwise, or on any exception, str is returned unchanged.
		/// </summary>
		private string TranslateVariable(string str)
		{
			try {
				foreach (GalriVia.SharedResources.PlaceholderInfo item in GalriVia.SharedResources.Placeholders) {
					if (item.var == str)
						return GalriVia.SharedResources.TransProg(item.descr);
				}
			}
			catch {
			}
			return str;
		}

		/// <summary>
		/// Returns the sorted child nodes for tree, or null when it has no attributes, labels or
		/// subtrees or when every one was skipped; the caller builds a leaf for null. parent_name
		/// is the dotted prefix for the full names.
		/// </summary>
		private TreeNode[] BuildNodes(GalriVia.FTProject.ReferenceTree tree, string parent_name) {

			int t1 = tree.Attributes == null ? 0 : tree.Attributes.Count;
			int t2 = tree._f438a_ == null ? 0 : tree._f438a_.Count;
			int t3 = tree.SubTrees == null ? 0 : tree.SubTrees.Count;
			if (t1 + t3 + t2 > 0)
			{
				List<TreeNode> list = new List<TreeNode>(t1 + t3 + t2);
				// add attributes
				if (t1 > 0)
				{
					foreach (GalriVia.FTComponent.ComponentAttribute attr in tree.Attributes)
					{
						// filter attributes
						if (attr.name == GalriVia.FTConst.PotentialTarget || attr.name == GalriVia.FTConst.PotentialDesignation || attr._f3972_)
							continue;

						string label = (attr._f396f_ != null) ? attr._f396f_ : attr.name;

						// Tilde keys are translated with the tree's own language first and the
						// dialog language second; if neither is set, the label keeps its tilde.
						if (tree.lang != null && label.StartsWith("~")) {
							label = GalriVia.SharedResources._f343d_(label, tree.lang, false);
						}
						else if(lang != null && label.StartsWith("~"))
						{
							label = GalriVia.SharedResources._f343d_(label, lang, false);
						}
						if (label.StartsWith("%"))
							label = TranslateVariable(label);

						TreeNode node = new TreeNode(label);
						string valueText = attr.value;
						// A non-empty _f396e_ replaces the value shown in the tooltip, with
						// trailing tabs removed, while the node still stores attr.value.
						if (!string.IsNullOrEmpty(attr._f396e_)) {
							valueText = attr._f396e_.TrimEnd('\t');
						}
						if (!string.IsNullOrEmpty(valueText))
						{
							node.ToolTipText = GalriVia.SharedResources.TransProg("~LabelCurrentAttributeValue") + " = " + valueText;
						}
						// name_path.full_attrname.default_value - 
						string full_name = parent_name + '.' + (attr.id != null && attr.id.Length > 0 ? attr.id : attr.name);
						node.Tag = new NodeInfo(attr.ID, full_name, attr.value, null);
						CheckPreselect(node, full_name, null);
						list.Add(node);
					}
				}

				// add labels
				if (t2 > 0)
				{
					foreach (GalriVia.FTProject._s47_ label_item in tree._f438a_)
					{
						if (string.IsNullOrEmpty(label_item.label))
							continue;
						TreeNode node = new TreeNode(label_item.label + " " + label_item.interval);
						string full_name = parent_name + '.' + label_item.label;
						// Label nodes carry the enclosing tree's ID and store the label text as
						// their value.
						node.Tag = new NodeInfo(tree.ID, full_name, label_item.label, null);
						CheckPreselect(node, full_name, null);
						list.Add(node);
					}
				}

				// add nested components
				if (t3 > 0)
				{
					foreach (GalriVia.FTProject.ReferenceTree mtree in tree.SubTrees)
					{
						string full_name = mtree.text;
						// A subtree with empty text is dropped together with all its descendants.
						if (string.IsNullOrEmpty(full_name))
							continue;

						// str is the path used for children and for matching, and a non-empty
						// parent_text replaces parent_name as its prefix. The location is added
						// only to the label and to parent_name0: text "K1" with location "A\tB"
						// under "Root" gives label "K1  [A; B]", str "Root.K1" and parent_name0
						// "Root.K1  [A; B]".
						string str = parent_name + '.' + full_name;
						string str_label = string.IsNullOrEmpty(mtree._f2ed1_) ? full_name : mtree._f2ed1_;
						if (!string.IsNullOrEmpty(mtree.parent_text))
						{
							str = mtree.parent_text + '.' + full_name;
						}

						if (!string.IsNullOrEmpty(mtree.location))
						{
							string add_str = "  [" + mtree.location.Replace("\t", "; ") + "]";
							full_name += add_str;
							str_label += add_str;
						}

						string parent_name0 = parent_name + '.' + full_name;

						// The recursion gets str, so deeper paths follow the parent_text override
						// and exclude the location.
						TreeNode[] kids = BuildNodes(mtree, str);
						TreeNode cnode;
						if(kids != null)
							cnode = new TreeNode(GalriVia.SharedResources.TransProg(str_label), kids);
						else
							cnode = new TreeNode(GalriVia.SharedResources.TransProg(str_label));

						// OPC-UA adding nodeId parameters to object components
						try
						{
							// The component is looked up in circ first and then across the
							// project. Each measurable parameter whose display name and _f66e_ are
							// non-blank becomes a child whose NodeInfo name is only _f66e_, whose
							// ID is the component's ID and whose value is GetMoUnitValueString(3).
							if (BrowseOpcUa) //we are browsing for OPC_UA, adding parameters
							{
								GalriVia.FTComponent component = null;
								if (circ != null)
									component = circ.FindComponent(mtree.ID);
								if (component == null && prj != null)
								{
									GalriVia.FTCircuit foundCircuit;
									component = prj.FindComponent(mtree.ID, out foundCircuit);
								}
								if (component != null && component._f34d1_ != null && component._f34d1_.Parameter != null && !string.IsNullOrWhiteSpace(component.designation))
								{
									// Components where _f3556_ is set are skipped unless
									// ShowQuestionMarkDesignations is on.
									if (ShowQuestionMarkDesignations || !component._f3556_) { // parameters of non-question designations
										foreach(GalriVia.FTKB.KBClass.FTParameter param in component._f34d1_.Parameter.Values) {
                        if (param.CanBeMeasured) {
													string param_name = param.display_name;

													if (!string.IsNullOrWhiteSpace(param_name) && !string.IsNullOrWhiteSpace(param._f66e_))
													{
														param_name = GalriVia.SharedResources.TransProg(param_name, true);

														string _UNITS_ = "";
														if (param._f3dab_ != null && !string.IsNullOrEmpty(param._f3dab_._f3dba_)) {
															_UNITS_ = " [" + param._f3dab_._f3dba_ + " ]";
														}
														TreeNode node_opcua = new TreeNode(param._f66e_ + _UNITS_ + " (" + param_name + ")");
														node_opcua.Tag = new NodeInfo(component.ID, param._f66e_, param.GetMoUnitValueString(3), param);

														try {
															// A failure while reading the current value or unit
															// only leaves the tooltip empty or partial; the node
															// is still added.
															if (!string.IsNullOrWhiteSpace(param._f3e15_())) {
																node_opcua.ToolTipText = GalriVia.SharedResources.TransProg("~LabelCurrentAttributeValue") + " = " + param._f3e15_();
																if (param.unit.GetUnitString() != null) {
																	node_opcua.ToolTipText += " " + param.unit.GetUnitString();
																}
															}
														}
														catch {}

														cnode.Nodes.Add(node_opcua);
														CheckPreselect(node_opcua, str + "." + ((NodeInfo)node_opcua.Tag).name, null);
													}
												}
											}
										}
									}
								}
							}
						catch {
						}

						// filter tree nodes
						if (filter_hash == null || kids != null || filter_hash.ContainsKey(mtree.ID))
						{
							if (filter_exhash == null || !filter_exhash.ContainsKey(mtree.ID))
							{
								cnode.ToolTipText = mtree._ff05_;
								// Subtrees with labels get ID 0, so AfterSelect keeps Select
								// disabled for them; both branches append FTConst.DotObjectID to
								// the stored name.
								if (mtree._f438a_ != null && mtree._f438a_.Count > 0)
								{
									cnode.Tag = new NodeInfo(0, str + GalriVia.FTConst.DotObjectID, mtree.text, null);
								}
								else
								{
									cnode.Tag = new NodeInfo(mtree.ID, str + GalriVia.FTConst.DotObjectID, mtree.text, null);
								}
								// parent_name0 is passed as the alternate name so a preselection
								// can also match the location-qualified path.
								CheckPreselect(cnode, str, parent_name0);
								list.Add(cnode);
							}
						}
					}
				}

				if (list.Count > 0)
				{
					// sort nodes and return
					TreeNode[] children = list.ToArray();
					try
					{
						// If sorting throws, the nodes keep their insertion order: attributes,
						// then labels, then subtrees.
						Array.Sort(children, new NodeSorter());
					}
					catch
					{}
					return children;
				}
			}
			return null;
		}

		/// <summary>
		/// A name match is checked against fullName and then altName, using preselectFullName
		/// before preselectName, each prefixed with rootName. It takes the slot when the slot is
		/// empty or there is no ID preselection. An ID match replaces the slot unless the slot
		/// already holds that ID and this node has no name match, so the first ID match stays
		/// unless a later one also matches by name.
		/// </summary>
		private void CheckPreselect(TreeNode node, string fullName, string altName)
		{
			bool sel_ok = false;
			if (preselectFullName != null && fullName == this.rootName + "." + preselectFullName) {
				sel_ok = true;
			}
			else if (preselectName != null && fullName == this.rootName + "." + preselectName) {
				sel_ok = true;
			}
			else if (altName != null && preselectFullName != null && altName == this.rootName + "." + preselectFullName) {
				sel_ok = true;
			}
			else if (altName != null && preselectName != null && altName == this.rootName + "." + preselectName) {
				sel_ok = true;
			}
			
			if (sel_ok)
			{
				if (preselectID < 1 || preselectNode == null)
					preselectNode = node;
			}

			// select node if ID and SHEET are presented and corresponds to sheet and ID
			if (preselectID > 0 && node.Tag != null && node.Tag is NodeInfo && ((NodeInfo)node.Tag).ID == preselectID)
			{
				if ((preselectNode == null || ((NodeInfo)preselectNode.Tag).ID != preselectID) || sel_ok)
				{
					preselectNode = node;
				}
			}
		}

		private void FillTree(GalriVia.FTProject project, bool withComponents, bool withConnectors, bool withConLines, bool withAttributes, bool opcUa)
		{
			treeView1.SuspendLayout();
			// Clears the designer's placeholder "Project" node before the real tree is added.
			treeView1.Nodes.Clear();

			GalriVia.FTProject.ReferenceTree tree;
			GalriVia.FTObject.ReferenceDictionary err;

        project.CollectReferences(circ, out tree, out err, withComponents, withConnectors, withConLines, withAttributes,false,addLabels, true, true, ShowQuestionMarkDesignations);

      // The form is hidden when the collected tree has no text or BuildNodes yields no children.
      if (tree.text != null)
			{
				this.rootName = tree.text;
				string full_name = this.rootName;
				preselectNode = null;
				TreeNode[] kids = BuildNodes(tree, full_name);
				if(kids != null)
				{
					TreeNode root = new TreeNode(GalriVia.SharedResources.TransProg(full_name), kids);
					treeView1.Nodes.Add(root);
(treeView1.Nodes[0]).Expand();
					if (preselectNode != null)
					{
						// Setting SelectedNode raises AfterSelect, which fills the Selected*
						// fields and the button state before the user acts.
						treeView1.SelectedNode = preselectNode;
					}
					Show();
				}
				else
				{
					Hide();
				}
			}
			else
			{
				Hide();
			}

			treeView1.ResumeLayout();
		}

		private void BrowseOPCServer_Load(object sender, System.EventArgs e)
		{
			FillTree(prj, addComponents, addConnectors, addConLines, addAttributes, BrowseOpcUa);

			// With no nodes, Select is disabled, so buttonSelect_Click returns early.
			if (treeView1.Nodes.Count < 1)
			{
				button1.Enabled = false;
			}
		}

		private void buttonSelect_Click(object sender, System.EventArgs e)
		{
			// Nodes with children cannot be committed, and the tree's double-click also reaches
			// this handler.
			if(treeView1.SelectedNode != null && treeView1.SelectedNode.Nodes.Count > 0)
				return;

			if(!button1.Enabled)
				return;

			if(treeView1.SelectedNode == null)
				return;

			try
			{
				// A null Tag or a Tag of the wrong type throws here; the catch nulls SelectedName,
				// so the dialog stays open.
				NodeInfo obj = (NodeInfo)treeView1.SelectedNode.Tag;
				SelectedID = obj.ID;
				if (SelectedID > 0)
				{
					// Only positive IDs are remembered for later instances.
					lastSelectedID = SelectedID;
				}
        SelectedName = SelectedShortName = obj.name;
        SelectedValue = obj.value;

        if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ)) {
          string circuitName = prj.circuit_tree._f4359_(circ);
          // Every occurrence of the circuit name between dots is removed: "Root.Main.K1.U" with
          // circuit "Main" becomes "Root.K1.U".
          SelectedShortName= SelectedName.Replace("." + circuitName + ".", ".");
        }
			}
			catch
			{
				SelectedName = null;
			}


			if(SelectedName != null)
			{
				DialogResult = DialogResult.OK;

				Close();
				return;
			}
		}

		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
        // Labels are hidden first so nodes without a parameter show no data type or access text.
        label1.Visible = label2.Visible = false;

        if (treeView1.SelectedNode.Tag != null)
				{
					NodeInfo obj = (NodeInfo)treeView1.SelectedNode.Tag;
					SelectedID = obj.ID;
					SelectedName = obj.name;
					this.SelectedValue = obj.value;
				}
                else
				{
					SelectedName = null;		
				}
			}
			catch
			{
				SelectedName = null;
			}

			try
			{
				// Select needs a name and a positive ID; in OPC UA mode it is also disabled for
				// nodes with children.
				button1.Enabled = (SelectedName != null && SelectedID > 0);

				if (BrowseOpcUa && treeView1.SelectedNode.Tag != null ){
          var param = ((NodeInfo)treeView1.SelectedNode.Tag).param;

          if (param != null) {
              label1.Text = param.DataTypeString;
              label2.Text = GalriVia.SharedResources.TransProg(param.Locked ? "~DataIsReadonly" : "~DataIsReadableAndWritable");
              label1.Visible = label2.Visible = true;
          }

          if (treeView1.SelectedNode.Nodes != null)
					{
						if (BrowseOpcUa && treeView1.SelectedNode.Nodes.Count > 0)
						{
							button1.Enabled = false;
						}
					}
				}
			}
			catch{}
		}

    private void button2_Click(object sender, EventArgs e) {
			// The help topic depends on the mode; this handler also serves F1 through
			// HelpRequestEventCancel.
			if (BrowseOpcUa) {
				GalriVia.SharedResources.OpenHelp(this, "opc-ua-client2");
				return;
			}
			GalriVia.SharedResources.OpenHelp(this, "dialog-attrib-tree");
		}

		private void HelpRequestEventCancel(object sender, CancelEventArgs e) {
			// The default help request is cancelled and the topic is opened instead.
			e.Cancel = true;
			button2_Click(sender, new EventArgs());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Project");
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            treeNode25.Name = "Root";
            treeNode25.Text = "Project";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode25});
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new System.Drawing.Size(418, 293);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DoubleClick += new System.EventHandler(this.buttonSelect_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(159, 311);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "~ButtonSelect";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(331, 311);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "~ButtonHelp";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button_Cancel.Location = new System.Drawing.Point(250, 311);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.Button_Cancel.TabIndex = 3;
            this.Button_Cancel.Text = "~ButtonCancel";
            this.Button_Cancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 300);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 315);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // BrowseAttribs
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Button_Cancel;
            this.ClientSize = new System.Drawing.Size(418, 346);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.Button_Cancel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "BrowseAttribs";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleBrowseAttributes";
            this.Load += new System.EventHandler(this.BrowseOPCServer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private TreeView treeView1;
		private Button button1;
		public Button button2;
		private Button Button_Cancel;
		private Label label1;
		private Label label2;

		/// <summary>
		/// Compares tree nodes by their sort strings
		/// </summary>
		public class NodeSorter : IComparer
		{
			/// <summary>
			/// Both node texts go through FTCompare.CreateUniqueLabel before a culture-sensitive
			/// string.Compare; throws if a non-TreeNode is passed.
			/// </summary>
			public int Compare(object x, object y)
			{
				string tx = ((TreeNode)x).Text;
				string ty = ((TreeNode)y).Text;

				string str1 = GalriVia.FTCompare.CreateUniqueLabel(tx);
				ty = GalriVia.FTCompare.CreateUniqueLabel(ty);

				return string.Compare(str1, ty);
			}
		}

		/// <summary>
		/// Private class for storing node information  in TreeView
		/// </summary>
		private class NodeInfo
		{
			public long ID = -1;
			public string name;
			public string value;
			/// <summary>
			/// Set only on OPC UA parameter nodes; AfterSelect reads it to show the data type and
			/// whether the value is read-only.
			/// </summary>
			public GalriVia.FTKB.KBClass.FTParameter param;

			public NodeInfo(long _ID, string _name, string _value, GalriVia.FTKB.KBClass.FTParameter _param)
			{
				ID = _ID;
				name = _name;
				value = _value;
				param = _param;
			}
		}
	}
}
