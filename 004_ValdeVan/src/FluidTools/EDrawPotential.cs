namespace FluidTools
{
   using System;
   using System.Runtime.InteropServices;
   using System.Windows.Forms;
   using System.ComponentModel;
   using System.Xml.Serialization;
   using System.Drawing;
   using System.Drawing.Drawing2D;
   using System.Collections;
   using System.Xml.XPath;
   using GalriVia;
   using System.Text.RegularExpressions;
   using System.Collections.Generic;
   using BrowseObjectsCtrl;
   using Options = GalriVia.Options;

   /// <summary>
   /// Summary description for EDrawPotential.
   /// </summary>
   public class EDrawPotential : System.Windows.Forms.Form
   {
      private bool          error = false;
      private bool          dialogShown = false;
      long                  componentId = 0;
      public long ComponentID { 
         get { return componentId; }
      }
      bool                  updating = false;
      MainFrame mainFrame;
      GalriVia.FTCircuit         circ = null;
      GalriVia.FTProject prj = null;
      public System.Windows.Forms.Button buttonHelp;
      public System.Windows.Forms.Button ButtonApply;
      public System.Windows.Forms.Button ButtonCancel;
      public System.Windows.Forms.Button ButtonOK;
      private System.Windows.Forms.ComboBox comboBoxLayer;
      private System.Windows.Forms.Label labelLayer;
      private System.Windows.Forms.Button buttonOpenTargetPage;
      private CompCtrls.JunctionStyleControl triConStyleSelector;
      private System.Windows.Forms.TextBox textBoxID;
      private System.Windows.Forms.Label labelID;
      private System.Windows.Forms.CheckBox checkBoxDisplayID;
      private System.Windows.Forms.ComboBox comboBoxTarget;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.CheckBox checkBoxDisplayTarget;
      private System.Windows.Forms.Button buttonBrowse;
      private System.Windows.Forms.CheckBox checkBoxOnlyFree;
      private System.ComponentModel.IContainer components;
      class PotentialItem
      {
         public string             descr;
         public string             circuitDesignation;
         public string             fullDesignation;
         public long               id;
         public string             col;
         public string             row;
         public FTConnector.Pos  pos;
         public PotentialItem(string de, string pd, string fd, long comp_id, 
                       string co,
                       string ro,
                       FTConnector.Pos fr_pos)
         {
            this.descr = de;
            this.circuitDesignation = pd;
            this.fullDesignation = fd;
            this.id = comp_id;
            this.col = co;
            this.row = ro;
            this.pos = fr_pos;
         }
         public override string ToString()
         {
            return descr + "  " + circuitDesignation;
         }
      };
      GroupBox groupBoxRepresentation;
      bool firstActivation = true;

      public class PotentialComparer : IComparer
      {
         private string            ID;
         private string            col;
         private string            row;
         private FTConnector.Pos pos;
         private string            circuitDesignation;

         public PotentialComparer(string text, 
                       string co, 
                       string ro,
                       FTConnector.Pos fr_pos,
                       string pd)
         {
            this.ID = text;
            this.col = co;
            this.row = ro;
            this.pos = fr_pos;
            this.circuitDesignation = pd;
         }

         #region IComparer Members

         /// <summary>
         /// Orders candidate targets so the likeliest partner comes first. Items whose descr starts
         /// with this.ID come first; within the same row, a marker facing the opposite way wins;
         /// then circuit designation relative to the current circuit decides; then the longer full
         /// designation. Any exception falls through to a plain ordinal compare.
         /// </summary>
         int IComparer.Compare(object x, object y)
         {
            string s1 = ((PotentialItem)x).descr;
            string s2 = ((PotentialItem)y).descr;
            try {
               if (!string.IsNullOrEmpty(this.ID))
               {
                  // ID ends in two spaces, the same separator PotentialItem.descr puts before the
                  // grid suffix. So "A1  " matches "A1  [..]" but not "A10  [..]".
                  if (s1.StartsWith(this.ID) && s2.StartsWith(this.ID)) {
                     string s1c = ((PotentialItem)x).row;
                     string s2c = ((PotentialItem)y).row;
                     // Only row is compared; col is never used in this comparison.
                     if (s1c == this.row && s2c == this.row) {
                        FTConnector.Pos s1pos = ((PotentialItem)x).pos;
                        FTConnector.Pos s2pos = ((PotentialItem)y).pos;
                        if (s1pos != s2pos)
                        {
                           // A marker facing the opposite way to this one sorts first. For
                           // example, when this marker points Left, a Right-facing candidate is
                           // placed ahead of any other direction.
                           if (this.pos == FTConnector.Pos.Left && s1pos == FTConnector.Pos.Right) 
                              return -1;
                           else if (this.pos == FTConnector.Pos.Right && s1pos == FTConnector.Pos.Left) 
                              return -1;
                           else if (this.pos == FTConnector.Pos.Bottom && s1pos == FTConnector.Pos.Top) 
                              return -1;
                           else if (this.pos == FTConnector.Pos.Top && s1pos == FTConnector.Pos.Bottom) 
                              return -1;

                           else if (this.pos == FTConnector.Pos.Left && s2pos == FTConnector.Pos.Right) 
                              return 1;
                           else if (this.pos == FTConnector.Pos.Right && s2pos == FTConnector.Pos.Left) 
                              return 1;
                           else if (this.pos == FTConnector.Pos.Bottom && s2pos == FTConnector.Pos.Top) 
                              return 1;
                           else if (this.pos == FTConnector.Pos.Top && s2pos == FTConnector.Pos.Bottom) 
                              return 1;
                        }
                        string f1 = ((PotentialItem)x).circuitDesignation;
                        string f2 = ((PotentialItem)y).circuitDesignation;
                        if (!string.IsNullOrEmpty(f1) && !string.IsNullOrEmpty(f2)) {
                           string f = FTCompare.NaturalKey(circuitDesignation);
                           string n1 = FTCompare.NaturalKey(f1);
                           string n2 = FTCompare.NaturalKey(f2);
                           int i1 = string.Compare(n1, f);
                           int i2 = string.Compare(n2, f);
                           int i3 = string.Compare(n1, n2);
                           // With natural keys ordered 1 < 2 < 3 and the current circuit at 3, a
                           // Left or Top marker lists 2 before 1, the nearest preceding circuit
                           // first. Otherwise the order is ascending.
                           if (this.pos == FTConnector.Pos.Left || this.pos == FTConnector.Pos.Top) {
                              if (i1 < 0 && i2 < 0) return -i3;
                              else return i3;
                           } else if (this.pos == FTConnector.Pos.Right || this.pos == FTConnector.Pos.Bottom) {
                              // For a Right or Bottom marker, the order is ascending only when
                              // both candidates lie after the current circuit. Otherwise it is
                              // descending, so the nearest circuit still comes first.
                              if (i1 > 0 && i2 > 0) return i3;
                              else return -i3;
                           }
                        }
                        string c1 = ((PotentialItem)x).fullDesignation;
                        string c2 = ((PotentialItem)y).fullDesignation;
                        if (c1 != null && c2 != null)
                           return c2.Length - c1.Length;
                        return s2.Length - s1.Length;
                     } else if (s1c == this.row) {
                        return -1;
                     } else if (s2c == this.row) {
                        return 1;
                     }
                  } else if (s1.StartsWith(this.ID)) { 
                     return -1;
                  } else if (s2.StartsWith(this.ID)) { 
                     return 1;
                  }
               }
               // Reached when neither item matches ID or the row rule gave no order. If NaturalKey
               // throws, the catch leaves s1 and s2 as raw descr.
               s1 = FTCompare.NaturalKey(s1);
               s2 = FTCompare.NaturalKey(s2);
            } catch {}

            return string.Compare(s1, s2);
         }
         #endregion
      }
      public EDrawPotential(FTCircuit ref_circ, 
                    long id, 
                    MainFrame parent_wnd)
      {
         InitializeComponent();
         SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(EDrawPotential_HelpButtonClicked));
         this.mainFrame = parent_wnd;
         this.circ = ref_circ;
         this.prj = parent_wnd.FindProject(circ);
         this.mainFrame.minorForms.Add(this);
      
         this.componentId = id;
      }
      /// <summary>
      /// Lists layers 1 to 255 and creates an empty LayerInfo for any that is missing, which
      /// changes the circuit's layer table.
      /// </summary>
      private void PopulateLayerList()
      {
         FTComponent comp = this.circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();
            return;
         }
         comboBoxLayer.SuspendLayout();
         comboBoxLayer.Items.Clear();
         int i;
         for (i = 1; i < 256; i++) {
            if (circ.DrawingLayers.Layers[i] == null) {
               circ.DrawingLayers.Layers[i] = new GalriVia.FTCircuit.DrawingLayer();
            }
            string num = circ.DrawingLayers.Layers[i].description != null ? circ.DrawingLayers.Layers[i].description : "";
            comboBoxLayer.Items.Add(i.ToString() + " " + num);
         }
         int j = comp.GraphProps.layer;
         // Values above 255 fall back to layer 1.
         if (j < 0 || j > 0xff) j = 1;
         comboBoxLayer.SelectedIndex = j - 1;
         comboBoxLayer.ResumeLayout();
      }
      /// <summary>
      /// The current combo selection takes priority over target. The first entry, with id -1,
      /// stands for "no target". Any exception aborts the refill silently.
      /// </summary>
      void PopulatePotentialList(FTComponent[] pot_tris, FTComponent comp, FTComponent target) {
         try {
            Dictionary<long, FTCircuit> componentCircuits = null;
            if (prj != null) {
               componentCircuits = prj.GetComponentCircuits();
            }
         comboBoxTarget.SuspendLayout();
         long target_id = target != null ? target.ID : -1;
         if (comboBoxTarget.SelectedItem != null && comboBoxTarget.SelectedItem is PotentialItem)
         {
            target_id = ((PotentialItem)comboBoxTarget.SelectedItem).id;
         }
         comboBoxTarget.Items.Clear();
         comboBoxTarget.Items.Add(new PotentialItem("", "", "", -1, "", "", FTConnector.Pos.Center));
            PotentialItem item_to_sel = null;
         if (pot_tris != null)
         {
               List<PotentialItem> list = new List<PotentialItem>(pot_tris.Length);
            foreach (FTComponent c in pot_tris)
            {
               string t = c.GetAttributeValue(FTConst.AttrIdentifier);
               if (t == null) t = "?";
               string f=""; string r="";
               if (c.GridPosition != null) {
                  // The grid position is stored tab-separated. The first part goes to col and the
                  // second to row.
                  t = t + "  [" + c.GridPosition.Replace("\t", "; ") + "]";
                  string[] spl = c.GridPosition.Split('\t');
                  if (spl.Length == 2) {
                     r = spl[0];
                     f = spl[1];
                  }
               }
               if (!string.IsNullOrEmpty(t))
               {
                  string t2 = t;
                  string circDesignation = "";
                  FTCircuit ownerCirc, fcirc;
                  // Markers from another circuit get a short circuit prefix so identical
                  // identifiers on different pages stay distinct.
                  if (componentCircuits != null) {
                     if (componentCircuits.TryGetValue(c.ID, out ownerCirc)) {
                        t2 = this.prj.circuit_tree.GetDesignationPrefix(ownerCirc) + "." + t;
                        circDesignation = this.prj.circuit_tree.GetDesignationPrefix(ownerCirc);
                     }
                  } else if (circ.FindComponent(c.ID) == null) {
                     prj.FindComponent(c.ID, out fcirc);
                     t2 = this.prj.circuit_tree.GetDesignationPrefix(fcirc) + "." + t;
                     circDesignation = this.prj.circuit_tree.GetDesignationPrefix(fcirc);
                  }
                  bool n = true, s = true, w = true, e = true;
                  // Each call overwrites the four flags, so only the last connector decides. With
                  // no connectors all stay true and the direction is Center.
                  foreach (FTConnector con in c.GetAllConnectors()) {
                     con.GetDirections(out n, out s, out w, out e);
                  }
                  FTConnector.Pos b = FTConnector.Pos.Center;
                  // A direction is only chosen when exactly one side of a pair is open.
                  if (n && !s) b = FTConnector.Pos.Top;
                  else if (s && !n) b = FTConnector.Pos.Bottom;
                  else if (w && !e) b = FTConnector.Pos.Left;
                  else if (e && !w) b = FTConnector.Pos.Right;
                  PotentialItem item = new PotentialItem(t, circDesignation, t2, c.ID, r, f, b);
                  if (target_id == c.ID)
                     item_to_sel = item;
                  list.Add(item);
               }
            }
               comboBoxTarget.Items.AddRange(SortPotentials(list.ToArray(), comp));
               if (item_to_sel != null) {
                  comboBoxTarget.SelectedItem = item_to_sel;
               }
         }
         comboBoxTarget.ResumeLayout();
         UpdateTargetControls();
         } catch {}
      }
      private object[] SortPotentials(PotentialItem[] items, FTComponent comp) {
         try {
         // The two spaces match the separator in PotentialItem.descr; see PotentialComparer.
         string t = textBoxID.Text + "  ";
         string r="",f="";
         if (comp.GridPosition != null) {
            string[] spl = comp.GridPosition.Split('\t');
            if (spl.Length == 2) {
               r = spl[0];
               f = spl[1];
            }
         }
         bool n=true,s=true,w=true,e=true;
         foreach (FTConnector con in comp.GetAllConnectors()) {
            con.GetDirections(out n, out s, out w, out e);
         }
         FTConnector.Pos b = FTConnector.Pos.Center;
         if (n && !s) b = FTConnector.Pos.Top;
         else if (s && !n) b = FTConnector.Pos.Bottom;
         else if (w && !e) b = FTConnector.Pos.Left;
         else if (e && !w) b = FTConnector.Pos.Right;
         
            Array.Sort(items, new PotentialComparer(t, r, f, b, prj != null ? prj.circuit_tree.GetDesignationPrefix(circ) : ""));
         } catch { }
         return items;
      }

      public void SetupDialog()
      {
         FTComponent comp = this.circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();
            return;
         }
            // Drawing stays locked while the controls read the component, and is released at the
            // end.
            this.circ.LockDrawing(false);
         this.SuspendLayout();

         PopulateLayerList();

         // This can fire checkBoxOnlyFree_CheckedChanged and refill the list once before the
         // explicit fill below.
         checkBoxOnlyFree.Checked = true;

         FTComponent des_c = comp.GetAttributeText(FTConst.AttrIdentifier);
         // The check box is ticked only if the linked text lives in this circuit and is visible.
         if (des_c != null && circ.FindComponent(des_c.ID) != null && des_c.GraphProps.visible) {
            checkBoxDisplayID.Checked = true;
         } else {
            checkBoxDisplayID.Checked = false;
         }
         FTComponent pos_c = comp.GetAttributeText(FTConst.AttrTarget);
         if (pos_c != null && circ.FindComponent(pos_c.ID) != null && pos_c.GraphProps.visible) {
            checkBoxDisplayTarget.Checked = true;
         } else {
            checkBoxDisplayTarget.Checked = false;
         }
         string t = comp.GetAttributeValue(FTConst.AttrIdentifier);
         if (!string.IsNullOrEmpty(t)) {
            textBoxID.Text = t;
         }

         comboBoxTarget.Items.Clear();
         FTObject.SymbolType medium = FTObject.SymbolType.NA;
#if OTHER_VERSION // left out: this version's settings have no "filter by medium" option
         if (mainFrame.global_opts.filter_by_medium) {
            medium = comp.GetMedium();
         }
#endif
         PopulatePotentialList(GetPotentialTris(medium, checkBoxOnlyFree.Checked), comp, FindTargetPotential(comp));

         this.triConStyleSelector.style = comp.GraphProps.tri_con_style;

         this.ResumeLayout(false);
         this.PerformLayout();
            this.circ.UnlockDrawing();
      }
      /// <summary>
      /// Rebuilds the dialog on every activation except while a child dialog or prompt owns focus.
      /// Otherwise returning from it would reset the user's unsaved edits.
      /// </summary>
      private void EDrawPotential_Activated(object sender, System.EventArgs e)
      {
         try {
            FTComponent comp = this.circ.FindComponent(componentId);
            if (comp == null) {
               this.Close();
               return;
            }

            SharedResources.TranslateControls(this);
            if (!this.dialogShown) this.SetupDialog();
            circ.DeselectAll();

            comp.SelectObject();
            this.mainFrame.InvalidateAllViews(circ, true);

         } catch {}
      }

      private void ButtonOK_Click(object sender, System.EventArgs e)
      {
         this.ButtonApply_Click(sender, e);
         // Apply sets Cancel only when the rename prompt was cancelled; the dialog then stays
         // open.
         if (this.DialogResult == DialogResult.Cancel)
            return;
         mainFrame.Activate();
         Close();
      }

      private void ButtonCancel_Click(object sender, System.EventArgs e)
      {
         mainFrame.Activate();
         Close();
      }
      /// <summary>
      /// Depth-first walk over wired potential markers. visited is keyed by connector, so cycles in
      /// the wiring end the recursion. An excluded marker is neither added nor walked through.
      /// </summary>
      void CollectConnectedTris(
           FTComponent tri, 
         Dictionary<FTComponent, bool> tris,
         Dictionary<FTConnector, bool> visited) {
#if OTHER_VERSION // left out: this version's tri connectors have no "excluded" flag
         if (tri.Excluded) return;
#endif
         if (!tris.ContainsKey(tri)) tris.Add(tri, true);
         foreach (FTConnector conn in tri.GetLinkedConnectors()) {
            if (conn.connection != null && conn.connection.component.Kind == FTObject.ObjectType.TriConnector &&
               !visited.ContainsKey(conn)) {
               visited.Add(conn, true);
               CollectConnectedTris(conn.connection.component, tris, visited);
            }
         }
      }

      FTComponent[] CollectConnectedTris(FTComponent tri) {

         Dictionary<FTComponent, bool> tris = new Dictionary<FTComponent, bool>();
         Dictionary<FTConnector, bool> visited = new Dictionary<FTConnector, bool>();

         CollectConnectedTris(tri, tris, visited);

         // tris is empty only when the start marker is excluded.
         if (tris.Count > 0) {
            FTComponent[] res = new FTComponent[tris.Count];
            tris.Keys.CopyTo(res, 0);
            return res;
         }
         return null;
      }

      /// <summary>
      /// Returns the target-capable markers that belong to comp's potential: wired to it, or
      /// sharing a target link with it or with anything wired to those, transitively. comp itself
      /// is never in the result. Returns null, with lockedCircuits null, when comp has neither a
      /// link nor wired connectors.
      /// </summary>
      FTComponent[] FindAllConnectedPotTris(FTComponent comp, out List<FTCircuit> lockedCircuits) {
         lockedCircuits = null;
         List<FTCircuit> usedCircuits = new List<FTCircuit>(); 
         try {
         FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
         Dictionary<string, bool> links = new Dictionary<string, bool>();
         string link = comp.GetAttributeLink(FTConst.AttrTarget);
         if (!string.IsNullOrEmpty(link)) links.Add(link, true);

         if (!string.IsNullOrEmpty(link) || comp.GetLinkedConnectors().Count > 0) {
            // Every circuit in the project, or just this one, is locked here. Only the circuits
            // that hold a result stay locked, and they are handed back in lockedCircuits for the
            // caller to unlock.
            Dictionary<FTComponent, FTCircuit> triCircuits = GetTriConsAndLockCircs(out lockedCircuits);

            try {
               if (triCircuits != null) {

                  FTCircuit.ComponentList<FTComponent> cl = new FTCircuit.ComponentList<FTComponent>(triCircuits.Keys);

                  FTComponent[] connected = this.CollectConnectedTris(comp);
                  if (connected != null) {
                     foreach (FTComponent r in connected) {
                        string rlink = r.GetAttributeLink(FTConst.AttrTarget);
                        if (!string.IsNullOrEmpty(rlink)) {
                           if (!links.ContainsKey(rlink))
                              links.Add(rlink, true);
                        }
                        if (comp != r && r.HasPotential) {
                           list.Add(r);
                        }
                        // Markers already reached by wire are dropped from cl so the link scan
                        // below cannot add them a second time.
                        cl.Remove(r);
                     }
                  }

                  bool done = false;
                  // Each match changes cl and links, so the scan breaks out and starts over rather
                  // than keep enumerating cl after removing from it. It ends after a full pass
                  // finds no further link match.
                  do {
                     done = false;
                     foreach (FTComponent r in cl) {
                        string rlink = r.GetAttributeLink(FTConst.AttrTarget);
                        if (!string.IsNullOrEmpty(rlink) && links.ContainsKey(rlink)) {
                           list.Add(r);
                           cl.Remove(r);
                           // and next component
                           connected = this.CollectConnectedTris(r);
                           if (connected != null) {
                              foreach (FTComponent r2 in connected) {
                                 string r2link = r2.GetAttributeLink(FTConst.AttrTarget);
                                 if (!string.IsNullOrEmpty(r2link)) {
                                    if (!links.ContainsKey(r2link))
                                       links.Add(r2link, true);
                                 }
                                 if (comp != r2 && r != r2 && r2.HasPotential) {
                                    list.Add(r2);
                                 }
                                 cl.Remove(r2);
                              }
                            }
                           done = true;
                           break;
                        }
                     }
                  } while (done);
                  foreach (FTComponent r in list) {
                     if (triCircuits.ContainsKey(r)) {
                        if (!usedCircuits.Contains(triCircuits[r]))
                           usedCircuits.Add(triCircuits[r]);
                     }
                  }

               }
            } catch {}
               // Unlocks every circuit that contributed nothing. This also runs when the search
               // above threw.
               foreach (FTCircuit cir in lockedCircuits) {
                  if (!usedCircuits.Contains(cir))
                     cir.UnlockDrawing();
               }
               lockedCircuits = usedCircuits;
               return list.ToArray();
            }
         } catch {}
         return null;
      }
      /// <summary>
      /// The caller owns every circuit in lockedCircuits and must unlock each one. The component
      /// being edited is never put in the map. Only inside a project are excluded markers skipped
      /// here.
      /// </summary>
      Dictionary<FTComponent, FTCircuit> GetTriConsAndLockCircs(out List<FTCircuit> lockedCircuits) {
         lockedCircuits = new List<FTCircuit>();
         Dictionary<FTComponent, FTCircuit> triCircuits = new Dictionary<FTComponent, FTCircuit>();
         if (prj != null && prj.circuit_tree != null && prj.ContainsCircuit(circ)) {
            foreach (FTCircuit c in prj.circuit_tree) {
               c.LockDrawing(false);
               if (!lockedCircuits.Contains(c)) lockedCircuits.Add(c);
            }
            foreach (FTCircuit c in prj.circuit_tree) {
                  lock (c) {
                  foreach (FTComponent t in c.Components) {
                     if (t.ID != this.componentId && t.Kind == FTObject.ObjectType.TriConnector &&
                        t.HasPotential && !triCircuits.ContainsKey(t)) {
                        triCircuits.Add(t, c);
                        }
                     }
                  }
               }
            } else {
               this.circ.LockDrawing(false);
            lockedCircuits.Add(circ);
            lock (circ) {
               foreach (FTComponent t in circ.Components) {
                  if (t.ID != this.componentId && t.Kind == FTObject.ObjectType.TriConnector &&
                     t.HasPotential && !triCircuits.ContainsKey(t)) {
                     triCircuits.Add(t, circ);
                  }
               }
            }
         }
         return triCircuits;
      }

      FTComponent[] GetPotentialTris(FTObject.SymbolType type, bool only_free) {
         return circ.GetPotentialTriConnectors(type, only_free, this.componentId, prj);
      }
      private void ButtonApply_Click(object sender, System.EventArgs e)
      {  
         try {
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null) {
               this.Close();
               return;
            }
            
            string oldID = comp.GetAttributeValue(FTConst.AttrIdentifier);
            if (oldID == null) oldID = "";
            // The lock and undo snapshot are taken before any edit, so a Cancel at the rename
            // prompt can roll back everything done to this circuit.
            circ.LockDrawing(false);
            circ.SaveUndo();
            comp.changed = true;

            DesignationFormat format = circ.GetDesignationFormat(prj);
            
            // The layer list starts at layer 1, so index 0 is layer 1.
            int layer = comboBoxLayer.SelectedIndex + 1;
            comp.GraphProps.layer = layer;
            comp.GraphProps.tri_con_style = triConStyleSelector.style;

            FTComponent.ComponentAttribute att_des = comp.SetAttribute(FTConst.AttrIdentifier, textBoxID.Text, "");
            FTComponent[] avail_tris = GetPotentialTris(FTObject.SymbolType.NA, false);
            bool targetChanged = false;
            if (comboBoxTarget.SelectedItem != null && comboBoxTarget.SelectedItem is PotentialItem)
            {
               PotentialItem pos = (PotentialItem)comboBoxTarget.SelectedItem;
               if (pos.id <= 0)
               {
                  if (comp.GetAttributeText(FTConst.AttrTarget) == null) {
                     comp.RemoveAttribute(FTConst.AttrTarget);
                  } else {
                     comp.SetAttribute(FTConst.AttrTarget, "", "");
                  }
               }
               else if (avail_tris != null)
               {
                  foreach (FTComponent c in avail_tris) {
                     string t;
                     if (c.ID == pos.id) {
                        FTCircuit fcirc = circ;
                        FTComponent tric = circ.FindComponent(c.ID);
                        if (tric == null && prj != null) tric = prj.FindComponent(c.ID, out fcirc);
                        // Keep the existing link when both markers already share it. Otherwise a
                        // fresh GUID is written to both sides, making them each other's target.
                        if (tric == null) break;
                        // duplicate keep ID
                        t = comp.GetAttributeLink(FTConst.AttrTarget);
                        if (!string.IsNullOrEmpty(t) && t == tric.GetAttributeLink(FTConst.AttrTarget)) {
                           break;
                        }
                        Guid guid = System.Guid.NewGuid();
                        string newGuid = guid.ToString();
                        comp.SetAttribute(FTConst.AttrTarget, "<?>", newGuid);
                        targetChanged = true;
                        lock (fcirc) {
                           fcirc.LockDrawing(false);
                           fcirc.SetChangedFlag();
                           fcirc.Modified = true;
                           tric.SetAttribute(FTConst.AttrTarget, "<?>", newGuid);
                           fcirc.UnlockDrawing();
                        }
                        break;
                     }
                  }
               }
            }
            else 
            {
                  if (comp.GetAttributeText(FTConst.AttrTarget) == null) {
                     comp.RemoveAttribute(FTConst.AttrTarget);
                  } else {
                     comp.SetAttribute(FTConst.AttrTarget, "", "");
                  }
            }
            
#if OTHER_VERSION // left out: this version has no "propagate targets" option and no FTComponent.PropagateTargets
            if (this.mainFrame.global_opts.propagate_targets && avail_tris != null) {
               try {
                  Dictionary<FTComponent, bool> tris = new Dictionary<FTComponent, bool>(avail_tris.Length);
                  Dictionary<FTCircuit, bool> changedCircuits = new Dictionary<FTCircuit, bool>();
                  comp.PropagateTargets(avail_tris, tris, changedCircuits, this.circ, this.prj);
                  // PropagateTargets leaves each circuit it changed locked; they are released
                  // here.
                  foreach (FTCircuit c in changedCircuits.Keys)
                     c.UnlockDrawing();
               } catch {}
            }
#endif
            try 
            {
               FTComponent text = comp.GetAttributeText(FTConst.AttrIdentifier);
               if (text != null && circ.FindComponent(text.ID) != null)
               {
                  circ.FindComponent(text.ID).GraphProps.visible = checkBoxDisplayID.Checked;
               }
               else 
               {
#if OTHER_VERSION // left out: another model's text placement (GetIdentifierTextStyle, GetRelativePoint, TextLayer, ContentKind); this version's attribute label maker below
                  FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame_style;
                  if (checkBoxDisplayID.Checked && circ.GetIdentifierTextStyle(prj, out frame_style)) {
                     if (frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default) {
                        // A Default frame style is resolved per component from its designation
                        // format.
                        frame_style = (FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle)(comp.UsesFramedDesignation(format) ? 2 : 0);
                     }
                     FTComponent text_comp = new FTComponent(FTObject.ObjectType.Text, comp.Context, false);
                     FTComponent.ComponentGraphics.TextAlignHor text_horz = FTComponent.ComponentGraphics.TextAlignHor.Left;
                     FTComponent.ComponentGraphics.TextAlignVer text_vert = FTComponent.ComponentGraphics.TextAlignVer.Top;
                     text_comp.GraphProps.origin = comp.GetRelativePoint(1, 0, 10, 0, 0, 1);
                     text_comp.GraphProps.extent.Width = 10;
                     text_comp.GraphProps.extent.Height = 10;
                     text_comp.GraphProps.layer = circ.DrawingLayers.UseComponentLayer ? comp.GraphProps.layer : circ.DrawingLayers.TextLayer;
                        text_comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[]{comp.designation + FTConst.AttrIdentifierText},
                                                                                                    FTComponent.ComponentGraphics.FTTextBox.ContentKind.Identifier, 
                                                                                                    0, 
                                                                                                    Color.Black, 
                                                                                                    text_horz,
                                                                                                    text_vert,
                                                                                                    FTComponent.ComponentGraphics.FTTextBox.TextType.Plain);
                        text_comp.GraphProps.text_box.attribute_ids = new long[] {att_des.ID};
                     text_comp.GraphProps.text_box.frame_style = frame_style;
                     circ.Components.Add(text_comp);
                     comp.LinkAttributeText(FTConst.AttrIdentifier, text_comp);
                  }
#else
                  if (checkBoxDisplayID.Checked) circ.ShowAttributeLabel(comp, att_des, true, false, true, true, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default, GalriVia.DesignationPos.E, null);
#endif
               }
            } catch {}
            try {
               // The target text box references the attribute by ID, so the attribute must exist,
               // with placeholder text, before a text component can point at it.
               long targetAttrId = comp.GetAttributeID(FTConst.AttrTarget);
               if (targetAttrId <= 0) {
                  comp.SetAttribute(FTConst.AttrTarget, "<?>", "");
                  targetAttrId = comp.GetAttributeID(FTConst.AttrTarget);
               }
               FTComponent pos = comp.GetAttributeText(FTConst.AttrTarget);
               if (pos != null && circ.FindComponent(pos.ID) != null) {
                  circ.FindComponent(pos.ID).GraphProps.visible = checkBoxDisplayTarget.Checked;
               } else if (checkBoxDisplayTarget.Checked) {
#if OTHER_VERSION // left out: another model's text placement (GetRelativePoint, TextLayer, ContentKind); this version's attribute label maker below
                  FTComponent text_comp = new FTComponent(FTObject.ObjectType.Text, comp.Context, false);
                  FTComponent.ComponentGraphics.TextAlignHor text_horz = FTComponent.ComponentGraphics.TextAlignHor.Left;
                  FTComponent.ComponentGraphics.TextAlignVer text_vert = FTComponent.ComponentGraphics.TextAlignVer.Top;
                  text_comp.GraphProps.origin = comp.GetRelativePoint(1, 0, 10, 0, 0, 1);
                  text_comp.GraphProps.extent.Width = 10;
                  text_comp.GraphProps.extent.Height = 10;
                  text_comp.GraphProps.layer = circ.DrawingLayers.UseComponentLayer ? comp.GraphProps.layer : circ.DrawingLayers.TextLayer;
                     text_comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[]{comp.designation + FTConst.AttrTargetText},
                                                                                                 FTComponent.ComponentGraphics.FTTextBox.ContentKind.Target, 
                                                                                                 0, 
                                                                                                 Color.Black, 
                                                                                                 text_horz,
                                                                                                 text_vert,
                                                                                                 FTComponent.ComponentGraphics.FTTextBox.TextType.Plain);
                     text_comp.GraphProps.text_box.attribute_ids = new long[] {targetAttrId};
                  circ.Components.Add(text_comp);
                  comp.LinkAttributeText(FTConst.AttrTarget, text_comp);
#else
                  circ.ShowAttributeLabel(comp, comp._f34ec_(FTConst.AttrTarget), true, false, true, true, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default, GalriVia.DesignationPos.S, null);
#endif
               }
               if (checkBoxDisplayTarget.Checked) {
                  try {
                     // if we have opposite pot. tri.
                     FTComponent op = FindTargetPotential(comp);
                     if (op != null) {
                        FTComponent optos = op.GetAttributeText(FTConst.AttrTarget);
                        if (optos != null) {
                           optos.GraphProps.visible = true;
                        }
                     }
                  } catch {}
               }
            } catch {}

            List<FTCircuit> circuits;
            FTComponent[] connectedTris = FindAllConnectedPotTris(comp, out circuits);
            if (connectedTris != null && connectedTris.Length > 0) {
               if (targetChanged) {
                  // A changed target only counts if some connected marker still carries a
                  // different identifier.
                  targetChanged = false;
                  foreach (FTComponent c in connectedTris) {
                     if (c.GetAttributeValue(FTConst.AttrIdentifier) != textBoxID.Text) {
                        targetChanged = true;
                        break;
                     }
                  }
               }
               if (oldID != textBoxID.Text || targetChanged) {
                  int count = connectedTris.Length;
                  int f_count = circuits.Count;
                  // Blocks Activated from rebuilding the dialog while the message box has focus.
                  this.dialogShown = true; 
                  string msg = f_count > 1 ? SharedResources.TransProg("~QuestionRenameConnectedMultiple") : 
                                             SharedResources.TransProg("~QuestionRenameConnected");
                  msg = msg.Replace("#ObjNum#", count.ToString());
                  msg = msg.Replace("#FileNum#", f_count.ToString());
                  // Puts each sentence of the prompt on its own line.
                  msg = System.Text.RegularExpressions.Regex.Replace(msg, @"\.\s*", "." + System.Environment.NewLine);
                  // The option value 1 renames without asking, 0 asks, and any other value skips
                  // renaming.
                  DialogResult res = Options.Editing.AutomaticPotentialRenaming.Value == 1 ? DialogResult.Yes : DialogResult.No;
                  if (Options.Editing.AutomaticPotentialRenaming.Value == 0) res = MessageBox.Show(msg, "FluidDraw Professional", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                  this.dialogShown = false; 
                  // Only this circuit had its undo saved so far, so Undo here rolls back just this
                  // circuit's edits; the circuits locked so far are unlocked. Returning with
                  // DialogResult Cancel tells ButtonOK_Click to keep the dialog open.
                  if (res == DialogResult.Cancel) { this.circ._f3012_(); foreach (FTCircuit c in circuits) c.UnlockDrawing(); this.circ.UnlockDrawing(); this.DialogResult = DialogResult.Cancel; return; }
                  if (res == DialogResult.No) 
                     connectedTris = null;
                  else {
                     // Other circuits only get an undo step when they are actually being renamed.
                     foreach (FTCircuit c in circuits) {
                        if (c != circ)
                           c.SaveUndo();
                     }
                     foreach (FTComponent c in connectedTris) {
                        c.SetAttribute(FTConst.AttrIdentifier, textBoxID.Text, "");
                     }
                  }
               }
            }
            if (prj != null)
               prj.SetChangedFlag(circ);
#if OTHER_VERSION // left out: no twin in this model (the label shows the attribute itself)
            comp.UpdateDesignation();
#endif
            if (circuits == null) circuits = new List<FTCircuit>(1);
            if (!circuits.Contains(circ)) circuits.Add(circ);
#if OTHER_VERSION // left out: no twin in this model (the label maker above places the text)
            if (checkBoxDisplayID.Checked) {
               circ.ArrangeIdentifierText(comp, prj);
            }
#endif
            foreach (FTCircuit c in circuits) {
               // Other circuits commit undo only when renaming went ahead, matching the SaveUndo
               // calls above. Every locked circuit is unlocked either way.
               if (connectedTris != null || c == circ)
                  c.CommitUndo("~ActionEditProperties", true, false, -1, false, false);
               c.SetChangedFlag();
               c.UnlockDrawing();
            }
            comp = circ.FindComponent(comp.ID);
         } catch {}
         // Reloads all controls from the model, so the dialog shows what was actually stored.
         SetupDialog();   
         circ.UnlockDrawing();
      }

#region Help
      private void buttonHelp_Click(object sender, System.EventArgs e)
      {
         SharedResources.OpenHelp(this, "dlg-potential");
      }
      /// <summary>
      /// Cancelling stops Windows Forms from entering its own help mode and opens the help page
      /// directly.
      /// </summary>
      private void EDrawPotential_HelpButtonClicked(object sender, CancelEventArgs e)
      {
         e.Cancel = true; 
         this.buttonHelp_Click(sender, new EventArgs());
      }
      private void EDrawPotential_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
      {
         // Pairs with the registration in the constructor.
         this.mainFrame.minorForms.Remove(this);
      }
      private void buttonBrowse_Click(object sender, EventArgs e)
      {
         FTComponent comp = circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();
            return;
         }
         // Prevents Activated from rebuilding the dialog while the browser is open.
         this.dialogShown = true; 
         try {
            // Create a dummy project if this circ is not part of the project    
            FTProject prj_ = null;
            if (prj != null && prj.circuit_tree != null && prj.ContainsCircuit(circ)) {
               prj_ = prj;
            } else {
               // An empty project lets the browser run for a circuit that is not part of the
               // loaded project.
               prj_ = new FTProject("");
            }
            FTObject.SymbolType medium = FTObject.SymbolType.NA;
#if OTHER_VERSION // left out: this version's settings have no "filter by medium" option
            if (mainFrame.global_opts.filter_by_medium) {
               medium = comp.GetMedium();
            }
#endif
            List<long> spiderIds = new List<long>();
            FTComponent[] tris = GetPotentialTris(medium, checkBoxOnlyFree.Checked);
            if (tris != null)
               foreach (FTComponent c in tris)
                  spiderIds.Add(c.ID);
            string ctr = null;
            long target_id = -1;
            if (comboBoxTarget.SelectedItem != null && comboBoxTarget.SelectedItem is PotentialItem) {
               PotentialItem pos = (PotentialItem)comboBoxTarget.SelectedItem;
               if (pos.fullDesignation != null) ctr = pos.fullDesignation;
               target_id = pos.id;
            }
            BrowseAttribs attdlg = new BrowseAttribs(
                              prj_, circ, mainFrame._f1aa9_._f22fb_, 
                              true, false, false, false, false,
                              ctr,
                              target_id, spiderIds.ToArray(),
                              null,
                              false);
            if (attdlg.ShowDialog(this) == DialogResult.OK && attdlg.SelectedID > 0) {
               FTComponent newcomp = circ.FindComponent(attdlg.SelectedID);
               if (newcomp == null && prj != null && prj.circuit_tree != null && prj.ContainsCircuit(circ)) {
                  FTCircuit fcirc;
                  newcomp = prj.FindComponent(attdlg.SelectedID, out fcirc);
               }
               if (newcomp != null) {
                  // A pick is only taken if it is already in the list; with "only free" ticked,
                  // some markers may be missing from it.
                  foreach (PotentialItem item in this.comboBoxTarget.Items) {
                     if (item.id == newcomp.ID) {
                        this.comboBoxTarget.SelectedItem = item;
                        break;
                     }
                  }
               }
            } 
         } catch {}
         this.dialogShown = false; 
      }

      private void buttonOpenTargetPage_Click(object sender, EventArgs e)
      {
         FTComponent comp = circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();   
            return;
         }
         // Applies first so the stored target link is current before looking it up. The component
         // is then fetched again because Apply may have closed the dialog or rebuilt it.
         ButtonApply_Click(sender, e);
         comp = circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();   
            return;
         }
         FTComponent pos = this.FindTargetPotential(comp);
         if (pos != null) {
            FTCircuit.UpdateTextLinks(this.circ, prj, this.mainFrame._f132f_);
            if (pos.GraphProps.visible) {
               pos.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
            }
            mainFrame.FocusComponent(pos);
         }
         mainFrame.Activate();
         Close();
      }
      private FTComponent FindTargetPotential(FTComponent c) {
         try {
            // Returns the first marker that shares comp's non-empty target link. The search
            // ignores the medium and "only free" filters.
            string link = c.GetAttributeLink(FTConst.AttrTarget);
            if (string.IsNullOrEmpty(link)) return null;
            FTComponent[] tris = GetPotentialTris(FTObject.SymbolType.NA, false);
            if (tris != null)
               foreach (FTComponent p in tris) {
                  string plink = p.GetAttributeLink(FTConst.AttrTarget);
                  if (!string.IsNullOrEmpty(plink) && link == plink) {
                     return p;
                  }
               }
         } catch {}
         return null;
      }
      private void checkBoxOnlyFree_CheckedChanged(object sender, EventArgs e)
      {
         FTComponent comp = circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();
            return;
         }
         FTObject.SymbolType medium = FTObject.SymbolType.NA;
#if OTHER_VERSION // left out: this version's settings have no "filter by medium" option
         if (mainFrame.global_opts.filter_by_medium) {
            medium = comp.GetMedium();
         }
#endif
         // Passing null keeps whatever target is currently selected.
         PopulatePotentialList(GetPotentialTris(medium, checkBoxOnlyFree.Checked), comp, null);
      }

      private void comboBoxTarget_SelectedIndexChanged(object sender, EventArgs e)
      {
         this.UpdateTargetControls();
      }

      void UpdateTargetControls() 
      {
         FTComponent comp = circ.FindComponent(componentId);
         if (comp == null) {
            this.Close();
            return;
         }

         if (comboBoxTarget.SelectedItem != null && comboBoxTarget.SelectedItem is PotentialItem &&
            ((PotentialItem)comboBoxTarget.SelectedItem).id > 0) 
         {
            buttonOpenTargetPage.Enabled = true;
            // Display is only switched automatically while the component has no target link yet,
            // so an existing choice is left alone.
            if (string.IsNullOrEmpty(comp.GetAttributeLink(FTConst.AttrTarget))) {
               checkBoxDisplayTarget.Checked = true;
            }
         } else {
            buttonOpenTargetPage.Enabled = false;
            if (string.IsNullOrEmpty(comp.GetAttributeLink(FTConst.AttrTarget))) {
               checkBoxDisplayTarget.Checked = false;
            }
         }
      }
      #endregion

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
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
         System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(EDrawPotential));
         this.buttonHelp = new System.Windows.Forms.Button();
         this.ButtonApply = new System.Windows.Forms.Button();
         this.ButtonCancel = new System.Windows.Forms.Button();
         this.ButtonOK = new System.Windows.Forms.Button();
         this.comboBoxLayer = new System.Windows.Forms.ComboBox();
         this.labelLayer = new System.Windows.Forms.Label();
         this.buttonOpenTargetPage = new System.Windows.Forms.Button();
         this.textBoxID = new System.Windows.Forms.TextBox();
         this.labelID = new System.Windows.Forms.Label();
         this.checkBoxDisplayID = new System.Windows.Forms.CheckBox();
         this.comboBoxTarget = new System.Windows.Forms.ComboBox();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.checkBoxOnlyFree = new System.Windows.Forms.CheckBox();
         this.checkBoxDisplayTarget = new System.Windows.Forms.CheckBox();
         this.buttonBrowse = new System.Windows.Forms.Button();
         this.groupBoxRepresentation = new System.Windows.Forms.GroupBox();
         this.triConStyleSelector = new CompCtrls.JunctionStyleControl();
         this.groupBox1.SuspendLayout();
         this.groupBoxRepresentation.SuspendLayout();
         this.SuspendLayout();
         // 
         // buttonHelp
         // 
         this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonHelp.Location = new System.Drawing.Point(334, 290);
         this.buttonHelp.Name = "buttonHelp";
         this.buttonHelp.Size = new System.Drawing.Size(75, 23);
         this.buttonHelp.TabIndex = 10;
         this.buttonHelp.Text = "~ButtonHelp";
         this.buttonHelp.UseVisualStyleBackColor = true;
         this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
         // 
         // ButtonApply
         // 
         this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.ButtonApply.Location = new System.Drawing.Point(238, 290);
         this.ButtonApply.Name = "ButtonApply";
         this.ButtonApply.Size = new System.Drawing.Size(90, 23);
         this.ButtonApply.TabIndex = 9;
         this.ButtonApply.Text = "~ButtonApply";
         this.ButtonApply.UseVisualStyleBackColor = true;
         this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
         // 
         // ButtonCancel
         // 
         this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.ButtonCancel.Location = new System.Drawing.Point(157, 290);
         this.ButtonCancel.Name = "ButtonCancel";
         this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
         this.ButtonCancel.TabIndex = 8;
         this.ButtonCancel.Text = "~ButtonCancel";
         this.ButtonCancel.UseVisualStyleBackColor = true;
         this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
         // 
         // ButtonOK
         // 
         this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.ButtonOK.Location = new System.Drawing.Point(76, 290);
         this.ButtonOK.Name = "ButtonOK";
         this.ButtonOK.Size = new System.Drawing.Size(75, 23);
         this.ButtonOK.TabIndex = 7;
         this.ButtonOK.Text = "~ButtonOK";
         this.ButtonOK.UseVisualStyleBackColor = true;
         this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
         // 
         // comboBoxLayer
         // 
         this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxLayer.FormattingEnabled = true;
         this.comboBoxLayer.Location = new System.Drawing.Point(98, 12);
         this.comboBoxLayer.Name = "comboBoxLayer";
         this.comboBoxLayer.Size = new System.Drawing.Size(217, 21);
         this.comboBoxLayer.TabIndex = 6;
         // 
         // labelLayer
         // 
         this.labelLayer.AutoSize = true;
         this.labelLayer.Location = new System.Drawing.Point(12, 15);
         this.labelLayer.Name = "labelLayer";
         this.labelLayer.Size = new System.Drawing.Size(66, 13);
         this.labelLayer.TabIndex = 5;
         this.labelLayer.Text = "~LabelLayer";
         // 
         // buttonOpenTargetPage
         // 
         this.buttonOpenTargetPage.Location = new System.Drawing.Point(6, 75);
         this.buttonOpenTargetPage.Name = "buttonOpenTargetPage";
         this.buttonOpenTargetPage.Size = new System.Drawing.Size(186, 23);
         this.buttonOpenTargetPage.TabIndex = 3;
         this.buttonOpenTargetPage.Text = "~ButtonOpenTargetPage";
         this.buttonOpenTargetPage.UseVisualStyleBackColor = true;
         this.buttonOpenTargetPage.Click += new System.EventHandler(this.buttonOpenTargetPage_Click);
         // 
         // textBoxID
         // 
         this.textBoxID.Location = new System.Drawing.Point(98, 39);
         this.textBoxID.Name = "textBoxID";
         this.textBoxID.Size = new System.Drawing.Size(138, 20);
         this.textBoxID.TabIndex = 1;
         // 
         // labelID
         // 
         this.labelID.AutoSize = true;
         this.labelID.Location = new System.Drawing.Point(12, 42);
         this.labelID.Name = "labelID";
         this.labelID.Size = new System.Drawing.Size(56, 13);
         this.labelID.TabIndex = 0;
         this.labelID.Text = "~ObjectID";
         // 
         // checkBoxDisplayID
         // 
         this.checkBoxDisplayID.AutoSize = true;
         this.checkBoxDisplayID.Location = new System.Drawing.Point(242, 41);
         this.checkBoxDisplayID.Name = "checkBoxDisplayID";
         this.checkBoxDisplayID.Size = new System.Drawing.Size(81, 17);
         this.checkBoxDisplayID.TabIndex = 2;
         this.checkBoxDisplayID.Text = "~DoDisplay";
         this.checkBoxDisplayID.UseVisualStyleBackColor = true;
         // 
         // comboBoxTarget
         // 
         this.comboBoxTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxTarget.FormattingEnabled = true;
         this.comboBoxTarget.Location = new System.Drawing.Point(6, 19);
         this.comboBoxTarget.Name = "comboBoxTarget";
         this.comboBoxTarget.Size = new System.Drawing.Size(385, 21);
         this.comboBoxTarget.TabIndex = 0;
         this.comboBoxTarget.SelectedIndexChanged += new System.EventHandler(this.comboBoxTarget_SelectedIndexChanged);
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.checkBoxOnlyFree);
         this.groupBox1.Controls.Add(this.checkBoxDisplayTarget);
         this.groupBox1.Controls.Add(this.buttonBrowse);
         this.groupBox1.Controls.Add(this.comboBoxTarget);
         this.groupBox1.Controls.Add(this.buttonOpenTargetPage);
         this.groupBox1.Location = new System.Drawing.Point(12, 65);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(397, 111);
         this.groupBox1.TabIndex = 3;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "~LabelTarget";
         // 
         // checkBoxOnlyFree
         // 
         this.checkBoxOnlyFree.AutoSize = true;
         this.checkBoxOnlyFree.Location = new System.Drawing.Point(145, 50);
         this.checkBoxOnlyFree.Name = "checkBoxOnlyFree";
         this.checkBoxOnlyFree.Size = new System.Drawing.Size(186, 17);
         this.checkBoxOnlyFree.TabIndex = 2;
         this.checkBoxOnlyFree.Text = "~OptionDisplayOnlyFreePotentials";
         this.checkBoxOnlyFree.UseVisualStyleBackColor = true;
         this.checkBoxOnlyFree.CheckedChanged += new System.EventHandler(this.checkBoxOnlyFree_CheckedChanged);
         // 
         // checkBoxDisplayTarget
         // 
         this.checkBoxDisplayTarget.AutoSize = true;
         this.checkBoxDisplayTarget.Location = new System.Drawing.Point(198, 79);
         this.checkBoxDisplayTarget.Name = "checkBoxDisplayTarget";
         this.checkBoxDisplayTarget.Size = new System.Drawing.Size(170, 17);
         this.checkBoxDisplayTarget.TabIndex = 4;
         this.checkBoxDisplayTarget.Text = "~OptionDisplayTargetLocation";
         this.checkBoxDisplayTarget.UseVisualStyleBackColor = true;
         // 
         // buttonBrowse
         // 
         this.buttonBrowse.Location = new System.Drawing.Point(6, 46);
         this.buttonBrowse.Name = "buttonBrowse";
         this.buttonBrowse.Size = new System.Drawing.Size(133, 23);
         this.buttonBrowse.TabIndex = 1;
         this.buttonBrowse.Text = "~ButtonBrowse";
         this.buttonBrowse.UseVisualStyleBackColor = true;
         this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
         // 
         // groupBoxRepresentation
         // 
         this.groupBoxRepresentation.Controls.Add(this.triConStyleSelector);
         this.groupBoxRepresentation.Location = new System.Drawing.Point(12, 182);
         this.groupBoxRepresentation.Name = "groupBoxRepresentation";
         this.groupBoxRepresentation.Size = new System.Drawing.Size(397, 87);
         this.groupBoxRepresentation.TabIndex = 4;
         this.groupBoxRepresentation.TabStop = false;
         this.groupBoxRepresentation.Text = "~LabelRepresentation";
         // 
         // triConStyleSelector
         // 
         this.triConStyleSelector.Location = new System.Drawing.Point(170, 19);
         this.triConStyleSelector.Name = "triConStyleSelector";
         this.triConStyleSelector.Size = new System.Drawing.Size(71, 55);
         this.triConStyleSelector.style = FTComponent.ComponentGraphics.TriConStyle.None;
         this.triConStyleSelector.TabIndex = 0;
#if OTHER_VERSION // left out: this version's junction style picker always offers "none"
         this.triConStyleSelector.ShowNone = true;
#endif
         // 
         // EDrawPotential
         // 
         this.AcceptButton = this.ButtonOK;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.ButtonCancel;
         this.ClientSize = new System.Drawing.Size(421, 325);
         this.Controls.Add(this.groupBoxRepresentation);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.textBoxID);
         this.Controls.Add(this.labelID);
         this.Controls.Add(this.checkBoxDisplayID);
         this.Controls.Add(this.comboBoxLayer);
         this.Controls.Add(this.labelLayer);
         this.Controls.Add(this.buttonHelp);
         this.Controls.Add(this.ButtonApply);
         this.Controls.Add(this.ButtonCancel);
         this.Controls.Add(this.ButtonOK);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "EDrawPotential";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "~TitleElectricalPotential";
         this.Activated += new System.EventHandler(this.EDrawPotential_Activated);
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EDrawPotential_FormClosed);
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         this.groupBoxRepresentation.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

     // the name the main window uses for this member
     public long _f23e_ { get { return ComponentID; } }
   }
}
