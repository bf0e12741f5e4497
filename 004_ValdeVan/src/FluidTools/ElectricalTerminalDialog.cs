using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace FluidTools
{
   public class ElectricalTerminalDialog : Form
   {
      private bool error;
      private bool inSubDialog;
      private long componentId;
      private bool pending;
      private GalriVia.FTCircuit circ;
      private GalriVia.FTProject prj;
      private MainFrame mainFrame;
      public System.Windows.Forms.Button buttonHelp;
      public System.Windows.Forms.Button ButtonApply;
      public System.Windows.Forms.Button ButtonCancel;
      public System.Windows.Forms.Button ButtonOK;
      private System.Windows.Forms.ComboBox comboBoxLayer;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.TextBox textBoxDescription;
      private System.Windows.Forms.Label labelDescription;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Button buttonNewStrip;
      private System.Windows.Forms.ComboBox comboBoxStrip;
      private System.Windows.Forms.CheckBox checkBoxShowStripId;
      private System.Windows.Forms.Button buttonStripProperties;
      private System.Windows.Forms.CheckBox checkBoxShowDescription;
      private System.Windows.Forms.Button buttonReverse;
      private System.Windows.Forms.ComboBox comboBoxPosition;
      private System.Windows.Forms.CheckBox checkBoxDirectionArrow;
      private System.Windows.Forms.Label labelNote;
      private System.Windows.Forms.ComboBox comboBoxLevel;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.CheckBox checkBoxShowLevel;
      private System.ComponentModel.IContainer components;
      public long _f23e_
      {
         get
         {
            return this.componentId;
         }
      }

      private bool applySucceeded = true;

      public ElectricalTerminalDialog(GalriVia.FTCircuit ref_circ, long id, MainFrame parent_wnd)
      {
         this.InitializeComponent();
         GalriVia.SharedResources.TranslateControls(this);
         GalriVia.SharedResources.ReplaceHelpButton(this, this.buttonHelp, new System.ComponentModel.CancelEventHandler(this.HelpButtonClicked));
         this.labelNote.Text = this.labelNote.Text.Replace("~MenuItemDisplayConnectorDescriptions", GalriVia.SharedResources.TransProg("~MenuItemDisplayTerminalDirections"));
         this.labelNote.Text = this.labelNote.Text.Replace("~DoDisplay", GalriVia.SharedResources.TransProg("~OptionShowDirectionArrow"));
         this.mainFrame = parent_wnd;
         this.circ = ref_circ;
         this.prj = this.mainFrame._f1456_(this.circ);
         this.mainFrame.minorForms.Add(this);
         this.componentId = id;
      }

      private void PopulateLayerList()
      {
         GalriVia.FTComponent component = this.circ.FindComponent(this.componentId);
         if (component == null)
         {
            base.Close();
            return;
         }
         this.comboBoxLayer.SuspendLayout();
         this.comboBoxLayer.Items.Clear();
         // Layer 0 is never offered; list index i-1 holds layer i, so index 0 is layer 1 and index
         // 254 is layer 255. Empty layer slots get a fresh entry so every index has a description
         // to show.
         for (int i = 1; i < 256; i++)
         {
            if (this.circ.DrawingLayers.Layers[i] == null)
            {
               this.circ.DrawingLayers.Layers[i] = new GalriVia.FTCircuit.DrawingLayer();
            }
            string description = (this.circ.DrawingLayers.Layers[i].description != null) ? this.circ.DrawingLayers.Layers[i].description : "";
            this.comboBoxLayer.Items.Add(i.ToString() + " " + description);
         }
         int layer = component.GraphProps.layer;
         // A stored layer of 0 passes this check and gives SelectedIndex -1, which clears the
         // selection instead of falling back to layer 1.
         if (layer < 0 || layer > 255)
         {
            layer = 1;
         }
         // Layer n maps to list index n-1, matching the order the loop above adds items in.
         this.comboBoxLayer.SelectedIndex = layer - 1;
         this.comboBoxLayer.ResumeLayout();
      }

      private void PopulateStripList()
      {
         GalriVia.FTComponent component = this.circ.FindComponent(this.componentId);
         GalriVia.FTProject project = this.mainFrame._f1456_(this.circ);
         if (component == null)
         {
            base.Close();
            return;
         }
         this.comboBoxStrip.SuspendLayout();
         this.comboBoxStrip.Items.Clear();
         string stripName = "";
         if (component._e165_._f1080_ != null)
         {
            stripName = component._e165_._f1080_;
         }
         List<string> names = new List<string>();
         // The returned index is the current strip's place in the names list, or negative when it
         // is not in the list; the names list is filled as a side effect.
         int selectedIndex = GalriVia.FTCircuit.GetTerminalStripDesignations(project, this.circ, stripName, component.ID, names);
         foreach (string item in names)
         {
            this.comboBoxStrip.Items.Add(item);
         }
         if (selectedIndex >= 0)
         {
            this.comboBoxStrip.SelectedIndex = selectedIndex;
         }
         else
         {
            // With a negative index the stored strip name is written as text only; on a drop-down
            // list this does not add an item.
            this.comboBoxStrip.Text = stripName;
         }
         this.comboBoxStrip.ResumeLayout();
      }

      private void UpdatePositionList(GalriVia.FTComponent component)
      {
         GalriVia.FTCircuit stripCircuit = this.circ;
         bool retry;
         // The loop only repeats when the sub-dialog call below returns true, and every other path
         // leaves through a return.
         do
         {
            GalriVia.FTComponent strip = this.mainFrame.FindTerminalStrip(this.comboBoxStrip.Text, ref stripCircuit);
            // With no matching strip, both the position list and the strip properties button are
            // disabled, since neither has a strip to act on.
            if (strip == null || stripCircuit == null)
            {
               Button propertiesButton = this.buttonStripProperties;
               bool disabled = false;
               this.comboBoxPosition.Enabled = disabled;
               propertiesButton.Enabled = disabled;
               return;
            }
            Button obj = this.buttonStripProperties;
            bool enabled = true;
            this.comboBoxPosition.Enabled = enabled;
            obj.Enabled = enabled;
            if (strip.TerminalStrip == null || strip.TerminalStrip.terminals == null)
            {
               return;
            }
            int position = strip.TerminalStrip.GetTerminalNumber(this.componentId);
            // A position below 1 means this terminal is not yet on the strip, so the position
            // offered is one past the slot the second lookup returns, and the description is
            // turned on for display.
            if (position < 1)
            {
               position = strip.TerminalStrip._f39f1_(component._e165_) + 1;
               this.checkBoxShowDescription.Checked = true;
            }
            // A position of 0 or less after the fallback falls through to the sub-dialog below,
            // and the out text becomes the shown position text.
            if (position > 0)
            {
               this.comboBoxPosition.Enabled = true;
               this.comboBoxPosition.Items.Clear();
               string text;
               string[] array = strip.TerminalStrip.GetTerminalList(position, out text);
               if (array != null)
               {
                  foreach (string item in array)
                  {
                     this.comboBoxPosition.Items.Add(item);
                  }
               }
               this.comboBoxPosition.Text = text;
               return;
            }
            // The flag stops the Activated handler and Apply from rebuilding the dialog while the
            // nested dialog has focus.
            this.inSubDialog = true;
            retry = this.mainFrame._f1fca_(component, this.comboBoxStrip.Text, this.circ);
            this.inSubDialog = false;
         }
         while (retry);
         // Reached only after the sub-dialog declines to retry; "?" marks that no position could
         // be found.
         this.comboBoxPosition.Enabled = false;
         this.comboBoxPosition.Text = "?";
      }

      /// <summary>
      /// Rebuilds every control from the stored component. It runs between the calls on circ at the
      /// top and at the end, and closes the dialog if the component is gone.
      /// </summary>
      public void SetupDialog()
      {
         GalriVia.FTComponent component = this.circ.FindComponent(this.componentId);
         if (component == null)
         {
            base.Close();
            return;
         }
         this.circ._f2f44_(false);
         GalriVia.FTCircuit.UpdateTextLinks(this.circ, this.prj, this.mainFrame._f132f_);
         base.SuspendLayout();
         // The note is hidden only when the circuit's display mode is Individual.
         this.labelNote.Visible = (this.circ._f2dba_ != GalriVia.FTCircuit._f2db8_.Individual);
         this.PopulateLayerList();
         GalriVia.FTComponent descriptionText = component._f351a_(GalriVia.FTConst.TerminalDesignation);
         bool showDescription = false;
         if (descriptionText != null && descriptionText.GraphProps.visible && this.circ.FindComponent(descriptionText.ID) != null)
         {
            showDescription = true;
         }
         this.checkBoxShowDescription.Checked = showDescription;
         GalriVia.FTComponent stripIdText = component._f351a_(GalriVia.FTConst.TerminalStripDesignation);
         bool showStripId = false;
         if (stripIdText != null && stripIdText.GraphProps.visible && this.circ.FindComponent(stripIdText.ID) != null)
         {
            showStripId = true;
         }
         this.checkBoxShowStripId.Checked = showStripId;
         // When this option is set, the level checkbox follows whether the level text on the
         // drawing is visible. Otherwise it follows the flag stored on the terminal.
         if (this.mainFrame._f1aa9_._f259f_)
         {
            GalriVia.FTComponent levelText = component._f351a_(GalriVia.FTConst.TerminalLevel);
            bool showLevel = false;
            if (levelText != null && levelText.GraphProps.visible && this.circ.FindComponent(levelText.ID) != null)
            {
               showLevel = true;
            }
            this.checkBoxShowLevel.Checked = showLevel;
         }
         else
         {
            // A missing terminal record counts as "do not show level".
            this.checkBoxShowLevel.Checked = ((component._e165_ != null) ? component._e165_._f39ec_ : false);
         }
         if (component._e165_ != null)
         {
            if (component._e165_.designation != null)
            {
               this.textBoxDescription.Text = component._e165_.designation;
            }
            this.PopulateStripList();
            this.UpdatePositionList(component);
            this.checkBoxDirectionArrow.Checked = component._e165_._f1285_;
            // Level 1..4 maps to index 0..3 of the fixed level list. A stored level of 0 gives
            // index -1, which clears the selection.
            this.comboBoxLevel.SelectedIndex = component._e165_.level - 1;
         }
         base.ResumeLayout(false);
         base.PerformLayout();
         this.circ._f2f46_();
      }

      private void CompProps_Activated(object sender, EventArgs e)
      {
         try
         {
            GalriVia.FTComponent component = this.circ.FindComponent(this.componentId);
            if (component == null)
            {
               base.Close();
               return;
            }
            // Replaces the "#" placeholder in the translated caption. After the first pass no "#"
            // is left, so later activations leave the text unchanged.
            this.buttonReverse.Text = this.buttonReverse.Text.Replace("#", "<-->");
            // Skipped while a nested dialog is open so that returning focus does not overwrite
            // edits with stored values.
            if (!this.inSubDialog)
            {
               this.SetupDialog();
            }
            this.circ._ff61_();
            component.SelectObject();
            this.mainFrame.InvalidateAllViews(this.circ, true);
         }
         catch
         {
         }
      }

      private void CompProps_FormClosed(object sender, FormClosedEventArgs e)
      {
         // Removes the dialog from the main frame's list that the constructor added it to.
         this.mainFrame.minorForms.Remove(this);
         this.circ.RemoveOrphanTexts();
      }

      private void ButtonCancel_Click(object sender, EventArgs e)
      {
         this.mainFrame.Activate();
         base.Close();
      }

      private void ButtonOK_Click(object sender, EventArgs e)
      {
         this.ButtonApply_Click(sender, e);
         // Only closes when Apply reports success; applySucceeded starts true and Apply resets it
         // to true on each run.
         if (this.applySucceeded)
         {
            this.mainFrame.Activate();
            base.Close();
         }
      }

      /// <summary>
      /// Records a circuit other than this dialog's as changed and as needing undo, at most once
      /// each per Apply. The lists and the table are merged at the end of ButtonApply_Click; a null
      /// action marks the circuit as changed only.
      /// </summary>
      private void SaveChangedAndUndo(List<GalriVia.FTCircuit> changedCircuits, List<GalriVia.FTCircuit> undoCircuits, Hashtable undoActions, GalriVia.FTCircuit term_circ, string undoAction)
      {
         // This dialog's own circuit is left out here because Apply handles it directly.
         if (term_circ != this.circ)
         {
            if (!changedCircuits.Contains(term_circ))
            {
               term_circ._f2f44_(false);
               term_circ.SetChangedFlag();
               changedCircuits.Add(term_circ);
            }
            if (undoAction != null && !undoCircuits.Contains(term_circ))
            {
               undoCircuits.Add(term_circ);
               if (!undoActions.ContainsKey(term_circ))
               {
                  undoActions[term_circ] = undoAction;
               }
               term_circ._f2fb2_(false);
            }
         }
      }

      /// <summary>
      /// Writes all control values to the component. Any strip move runs first, then the layer,
      /// then the three text labels, and undo is recorded last. Each label step swallows its own
      /// exceptions, so a later step still runs if an earlier one fails.
      /// </summary>
      private void ButtonApply_Click(object sender, EventArgs e)
      {
         this.applySucceeded = true;
         GalriVia.FTComponent component = this.circ.FindComponent(this.componentId);
         if (component == null)
         {
            base.Close();
            return;
         }
         this.circ._f2f44_(false);
         this.circ.SetChangedFlag();
         this.circ._f2fb2_();
         component.changed = true;
         GalriVia.DesignationFormat fmt = this.circ.GetDesignationFormat(this.prj);
         if (component._e165_ == null)
         {
            component._e165_ = new GalriVia.FTComponent.TerminalInfo();
         }
         if (this.comboBoxLevel.SelectedIndex >= 0)
         {
            // Level is the list index plus one, so index 0 is stored as level 1. With no selection
            // the old level is kept.
            component._e165_.level = this.comboBoxLevel.SelectedIndex + 1;
         }
         component._e165_.designation = this.textBoxDescription.Text;
         component._e165_._f39ec_ = this.checkBoxShowLevel.Checked;
         List<GalriVia.FTCircuit> changedCircuits = new List<GalriVia.FTCircuit>();
         List<GalriVia.FTCircuit> undoCircuits = new List<GalriVia.FTCircuit>();
         Hashtable undoActions = new Hashtable();
         try
         {
            int position = this.GetSelectedPosition();
            // A move happens when either the strip name or the position differs from what is
            // stored.
            bool stripChanged = component._e165_._f1080_ != this.comboBoxStrip.Text;
            if (stripChanged || component._e165_.position != position)
            {
               component._e165_._f1080_ = this.comboBoxStrip.Text;
               GalriVia.FTCircuit pg_circ = this.circ;
               GalriVia.FTComponent strip = this.circ.FindStripByTerminal(this.componentId);
               if (strip == null && this.prj != null)
               {
                  strip = this.prj.FindStripByTerminal(this.componentId, out pg_circ);
               }
               string savedTarget = null;
               if (strip != null && pg_circ != null)
               {
                  // First frees this terminal's old slot: the slot becomes unassigned, its label
                  // is reset to its 1-based index, and its target is kept in savedTarget for the
                  // new slot.
                  lock (pg_circ)
                  {
                     int index = 0;
                     foreach (GalriVia.FTComponent.TerminalStripInfo.TerminalEntry terminal in strip.TerminalStrip.terminals)
                     {
                        index++;
                        if (terminal._fd4a_ == this.componentId)
                        {
                           savedTarget = terminal.Name;
                           this.SaveChangedAndUndo(changedCircuits, undoCircuits, undoActions, pg_circ, "~ActionEditComponentProperties");
                           terminal._fd4a_ = 0L;
                           terminal.IsFree = true;
                           terminal.Name = null;
                           terminal.Label = index.ToString();
                           break;
                        }
                     }
                  }
               }
               // A strip change finds the new strip by name; otherwise the strip found above is
               // reused for the new slot.
               if (stripChanged)
               {
                  pg_circ = this.circ;
                  strip = this.mainFrame.FindTerminalStrip(this.comboBoxStrip.Text, ref pg_circ);
               }
               if (strip != null && pg_circ != null)
               {
                  lock (pg_circ)
                  {
                     // Position is 1-based, so slot p is terminals[p-1]; 0 or a value past the end
                     // assigns no slot.
                     if (position > 0 && position <= strip.TerminalStrip.terminals.Length)
                     {
                        // When the strip changed within the same circuit, the undo entry was
                        // already made while freeing the old slot, so it is not made again here.
                        if (!stripChanged || !undoCircuits.Contains(pg_circ))
                        {
                           this.SaveChangedAndUndo(changedCircuits, undoCircuits, undoActions, pg_circ, "~ActionEditComponentProperties");
                        }
                        GalriVia.FTComponent.TerminalStripInfo.TerminalEntry newTerminal = strip.TerminalStrip.terminals[position - 1];
                        newTerminal._fd4a_ = this.componentId;
                        newTerminal.IsFree = false;
                        // The target moves with the terminal, so a connection made at the old slot
                        // follows it to the new one.
                        newTerminal.Name = savedTarget;
                        newTerminal.Label = component._e165_.designation;
                        component._e165_.position = position;
                     }
                  }
               }
            }
         }
         catch
         {
         }
         int selectedLayer = this.comboBoxLayer.SelectedIndex + 1;
         int oldLayer = component.GraphProps.layer;
         component.GraphProps.layer = selectedLayer;
         List<GalriVia.FTComponent> attached = component._f351d_(false);
         if (attached != null && attached.Count > 0)
         {
            foreach (GalriVia.FTComponent attachedComponent in attached)
            {
               // Only attachments that were on the old layer move with it, so ones placed on their
               // own layer stay put.
               if (attachedComponent.GraphProps.layer == oldLayer)
               {
                  attachedComponent.GraphProps.layer = selectedLayer;
               }
            }
         }
         // Counts as horizontal for rotations up to 45, from 135 to 225, and from 315 up. For
         // example 90 and 270 are vertical.
         bool horizontal = component.GraphProps.rotation <= 45.0 || component.GraphProps.rotation >= 315.0;
         horizontal = (horizontal || (component.GraphProps.rotation >= 135.0 && component.GraphProps.rotation <= 225.0));
         try
         {
            GalriVia.FTComponent.ComponentAttribute descriptionAttribute = component.SetAttribute(GalriVia.FTConst.TerminalDesignation, component._e165_._f34ce_, "");
            GalriVia.FTComponent descriptionText = component._f351a_(GalriVia.FTConst.TerminalDesignation);
            // An existing label only has its visibility toggled. A new one is created only when
            // the box is checked and no label is in the circuit.
            if (descriptionText != null && this.circ.FindComponent(descriptionText.ID) != null)
            {
               this.circ.FindComponent(descriptionText.ID).GraphProps.visible = this.checkBoxShowDescription.Checked;
            }
            else if (this.checkBoxShowDescription.Checked)
            {
               GalriVia.FTComponent newText = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Text, component._f397e_, false);
               GalriVia.FTComponent.ComponentGraphics.TextAlignHor hori = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left;
               GalriVia.FTComponent.ComponentGraphics.TextAlignVer vert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom;
               if (horizontal)
               {
                  newText.GraphProps.origin = component._f353c_(1.0, 0.0, 0.0, 0.0, 0, 1);
                  newText.GraphProps.origin.Offset(-2.0, -6.0);
               }
               else
               {
                  newText.GraphProps.origin = component._f353c_(0.5, 0.0, 0.0, 0.0, 0, -1);
                  hori = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                  vert = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                  newText.GraphProps.origin.Offset(-15.0, -10.0);
               }
               newText.GraphProps.extent.Width = 10.0;
               newText.GraphProps.extent.Height = 10.0;
               // New labels use the component's own layer or a fixed default layer, depending on
               // the layer settings.
               newText.GraphProps.layer = (this.circ.DrawingLayers._f2e4b_ ? component.GraphProps.layer : this.circ.DrawingLayers.currentLayer);
               newText.GraphProps.text_box = new GalriVia.FTComponent.ComponentGraphics.FTTextBox(new string[]
               {
                  component.designation + GalriVia.FTConst.DotTerminalDesignation
               }, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e197_, 0.0, Color.Black, hori, vert, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
               // Ties the text to the attribute by ID so that the shown text follows the attribute
               // value.
               newText.GraphProps.text_box.LinkIds = new long[]
               {
                  descriptionAttribute.ID
               };
               this.circ.Components.Add(newText);
               component._f34ed_(GalriVia.FTConst.TerminalDesignation, newText);
            }
         }
         catch
         {
         }
         try
         {
            GalriVia.FTComponent.ComponentAttribute stripIdAttribute = component.SetAttribute(GalriVia.FTConst.TerminalStripDesignation, component._e165_._f39ea_, "");
            GalriVia.FTComponent stripIdText = component._f351a_(GalriVia.FTConst.TerminalStripDesignation);
            if (stripIdText != null && this.circ.FindComponent(stripIdText.ID) != null)
            {
               this.circ.FindComponent(stripIdText.ID).GraphProps.visible = this.checkBoxShowStripId.Checked;
            }
            else
            {
               GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle textFrameStyle;
               // A strip ID label is created only when the circuit reports a frame style for it;
               // the Default style is turned into ellipse or rectangle by the designation format.
               if (this.checkBoxShowStripId.Checked && this.circ._f2fd6_(this.prj, out textFrameStyle))
               {
                  if (textFrameStyle == GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                  {
                     textFrameStyle = (component._f3586_(fmt) ? GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse : GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rectangle);
                  }
                  GalriVia.FTComponent newText = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Text, component._f397e_, false);
                  GalriVia.FTComponent.ComponentGraphics.TextAlignHor hori2 = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;
                  GalriVia.FTComponent.ComponentGraphics.TextAlignVer vert2 = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                  if (horizontal)
                  {
                     newText.GraphProps.origin = component._f353c_(0.0, 0.0, -10.0, 0.0, 0, 1);
                     newText.GraphProps.origin.Offset(-5.0, 0.0);
                  }
                  else
                  {
                     newText.GraphProps.origin = component._f353c_(0.5, 1.0, 0.0, 10.0, 0, 1);
                     hori2 = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                     vert2 = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                     newText.GraphProps.origin.Offset(-5.0, -5.0);
                  }
                  newText.GraphProps.extent.Width = 10.0;
                  newText.GraphProps.extent.Height = 10.0;
                  newText.GraphProps.layer = (this.circ.DrawingLayers._f2e4b_ ? component.GraphProps.layer : this.circ.DrawingLayers.currentLayer);
                  newText.GraphProps.text_box = new GalriVia.FTComponent.ComponentGraphics.FTTextBox(new string[]
                  {
                     component.designation + GalriVia.FTConst.DotTerminalStripDesignation
                  }, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e198_, 0.0, Color.Black, hori2, vert2, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                  newText.GraphProps.text_box.LinkIds = new long[]
                  {
                     stripIdAttribute.ID
                  };
                  newText.GraphProps.text_box._f2dd3_ = textFrameStyle;
                  this.circ.Components.Add(newText);
                  component._f34ed_(GalriVia.FTConst.TerminalStripDesignation, newText);
               }
            }
         }
         catch
         {
         }
         // Level labels are kept only under this option, which matches the way SetupDialog reads
         // the checkbox.
         if (this.mainFrame._f1aa9_._f259f_)
         {
            try
            {
               GalriVia.FTComponent.ComponentAttribute levelAttribute = component.SetAttribute(GalriVia.FTConst.TerminalLevel, component._e165_.level.ToString(), "");
               GalriVia.FTComponent levelText = component._f351a_(GalriVia.FTConst.TerminalLevel);
               if (levelText != null && this.circ.FindComponent(levelText.ID) != null)
               {
                  this.circ.FindComponent(levelText.ID).GraphProps.visible = this.checkBoxShowLevel.Checked;
               }
               else if (this.checkBoxShowLevel.Checked)
               {
                  GalriVia.FTComponent newText = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Text, component._f397e_, false);
                  GalriVia.FTComponent.ComponentGraphics.TextAlignHor hori3 = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;
                  GalriVia.FTComponent.ComponentGraphics.TextAlignVer vert3 = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                  if (horizontal)
                  {
                     newText.GraphProps.origin = component._f353c_(0.0, 0.0, -10.0, 0.0, 0, 1);
                     newText.GraphProps.origin.Offset(-5.0, 0.0);
                  }
                  else
                  {
                     newText.GraphProps.origin = component._f353c_(0.5, 1.0, 0.0, 10.0, 0, 1);
                     hori3 = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                     vert3 = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
                     newText.GraphProps.origin.Offset(-5.0, -5.0);
                  }
                  newText.GraphProps.extent.Width = 10.0;
                  newText.GraphProps.extent.Height = 10.0;
                  newText.GraphProps.layer = (this.circ.DrawingLayers._f2e4b_ ? component.GraphProps.layer : this.circ.DrawingLayers.currentLayer);
                  newText.GraphProps.text_box = new GalriVia.FTComponent.ComponentGraphics.FTTextBox(new string[]
                  {
                     component.designation + GalriVia.FTConst.DotTerminalLevel
                  }, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e198_, 0.0, Color.Black, hori3, vert3, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                  newText.GraphProps.text_box.LinkIds = new long[]
                  {
                     levelAttribute.ID
                  };
                  this.circ.Components.Add(newText);
                  component._f34ed_(GalriVia.FTConst.TerminalLevel, newText);
               }
            }
            catch
            {
            }
         }
         component._e165_._f1285_ = this.checkBoxDirectionArrow.Checked;
         if (this.prj != null)
         {
            this.prj.SetChangedFlag(this.circ);
         }
         if (this.checkBoxShowStripId.Checked)
         {
            this.circ.CreateDesignationLabel(component, this.prj);
         }
         // This circuit's undo entry is recorded first, and its ID is passed to the other
         // circuits' entries so that they link to it.
         this.circ._f3009_("~ActionEditComponentProperties", true, false, -1L, false, false);
         this.circ.ClearHighlighting();
         this.circ._f2f46_();
         foreach (GalriVia.FTCircuit undoCircuit in undoCircuits)
         {
            undoCircuit._f3009_((string)undoActions[undoCircuit], true, false, this.circ._f3011_, false, false);
         }
         foreach (GalriVia.FTCircuit changedCircuit in changedCircuits)
         {
            changedCircuit._f2f46_();
         }
         this.circ._f2e58_();
         // Apply can be called from a nested dialog path; the rebuild is skipped then, as in the
         // Activated handler.
         if (!this.inSubDialog)
         {
            this.SetupDialog();
         }
      }

      /// <summary>
      /// Reads the leading digits of the position text, so "3: X1" gives 3. Empty text or text with
      /// no leading digits gives 0, which means no slot.
      /// </summary>
      private int GetSelectedPosition()
      {
         int result;
         try
         {
            if (string.IsNullOrEmpty(this.comboBoxPosition.Text))
            {
               result = 0;
            }
            else
            {
               int parsed;
               GalriVia.DebugHelper.Verify(int.TryParse(Regex.Replace(this.comboBoxPosition.Text, "^(?<a>\\d*).*?$", "${a}"), out parsed));
               result = parsed;
            }
         }
         catch
         {
            return 0;
         }
         return result;
      }

      /// <summary>
      /// Returns the text after "n: ", so "3: X1" gives "X1"; text without that prefix is returned
      /// unchanged.
      /// </summary>
      private string GetSelectedTerminalName()
      {
         try
         {
            if (string.IsNullOrEmpty(this.comboBoxPosition.Text))
            {
               return "";
            }
            return Regex.Replace(this.comboBoxPosition.Text, "^\\d*: (?<b>.*?$)", "${b}");
         }
         catch
         {
         }
         return "";
      }

      private void buttonHelp_Click(object sender, EventArgs e)
      {
         GalriVia.SharedResources.OpenHelp(this, "dialog-terminal-props");
      }

      private void HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // Cancelling stops the default help handling so that only the dialog's own help page
         // opens.
         e.Cancel = true;
         this.buttonHelp_Click(sender, new EventArgs());
      }

      private void buttonStripProperties_Click(object sender, EventArgs e)
      {
         // Changes are applied first so that the strip dialog sees the terminal in its current
         // slot.
         this.ButtonApply_Click(sender, e);
         if (this.circ.FindComponent(this.componentId) == null)
         {
            base.Close();
            return;
         }
         this.circ._f2f44_(false);
         try
         {
            GalriVia.FTCircuit circuit_with_focus = this.circ;
            GalriVia.FTComponent strip = this.mainFrame.FindTerminalStrip(this.comboBoxStrip.Text, ref circuit_with_focus);
            if (strip != null && circuit_with_focus != null)
            {
               this.mainFrame.OpenCompPropsDlg(circuit_with_focus, strip, this);
            }
         }
         catch
         {
         }
         this.circ._f2f46_();
      }

      private void buttonNewStrip_Click(object sender, EventArgs e)
      {
         this.ButtonApply_Click(sender, e);
         GalriVia.FTComponent strip = this.mainFrame._f20a3_(this, this.prj, this.circ, GalriVia.FTObject.ObjectType.TerminalStrip);
         // The new strip is selected by name after the rebuild, since the rebuild would otherwise
         // reset the choice.
         if (!this.inSubDialog && strip != null)
         {
            this.SetupDialog();
            this.comboBoxStrip.Text = strip.designation;
         }
      }

      private void buttonReverse_Click(object sender, EventArgs e)
      {
         GalriVia.FTComponent component = this.circ.FindComponent(this.componentId);
         if (component == null)
         {
            base.Close();
            return;
         }
         this.circ._f2f44_(false);
         if (component._e165_ == null)
         {
            component._e165_ = new GalriVia.FTComponent.TerminalInfo();
         }
         // Flips the direction flag and swaps the IDs and targets of the two ends together, so
         // each link keeps its target. Apply then records the swap for undo.
         component._e165_._f28fd_ = !component._e165_._f28fd_;
         long swappedId = component._e165_._f34fe_._f110e_;
         component._e165_._f34fe_._f110e_ = component._e165_._f34ff_._f110e_;
         component._e165_._f34ff_._f110e_ = swappedId;
         string target = component._e165_._f34fe_.target;
         component._e165_._f34fe_.target = component._e165_._f34ff_.target;
         component._e165_._f34ff_.target = target;
         this.circ._f2f46_();
         this.ButtonApply_Click(sender, e);
      }

      private void comboBoxStrip_SelectedIndexChanged(object sender, EventArgs e)
      {
         GalriVia.FTComponent componentWithId = this.circ.FindComponent(this.componentId);
         if (componentWithId == null)
         {
            base.Close();
            return;
         }
         this.UpdatePositionList(componentWithId);
      }

      private void comboBoxPosition_SelectedIndexChanged(object sender, EventArgs e)
      {
         GalriVia.FTComponent componentWithId = this.circ.FindComponent(this.componentId);
         if (componentWithId == null)
         {
            base.Close();
            return;
         }
         // The position's label is copied into the description only when the terminal has no
         // stored designation yet.
         if (string.IsNullOrEmpty(componentWithId._e165_.designation))
         {
            this.textBoxDescription.Text = this.GetSelectedTerminalName();
         }
      }

      private void textBoxDescription_TextChanged(object sender, EventArgs e)
      {
         GalriVia.FTComponent componentWithId = this.circ.FindComponent(this.componentId);
         if (componentWithId == null)
         {
            base.Close();
            return;
         }
         if (!string.IsNullOrEmpty(this.textBoxDescription.Text) && (componentWithId._e165_ == null || string.IsNullOrEmpty(componentWithId._e165_.designation)))
         {
            this.checkBoxShowDescription.Checked = true;
         }
      }

      private void checkBoxShowLevel_CheckedChanged(object sender, EventArgs e)
      {
         // Showing the level turns on the description, and hiding the description hides the level.
         // This keeps the level from being shown without the description.
         if (this.checkBoxShowLevel.Checked)
         {
            this.checkBoxShowDescription.Checked = true;
         }
      }

      private void checkBoxShowDescription_CheckedChanged(object sender, EventArgs e)
      {
         if (!this.checkBoxShowDescription.Checked)
         {
            this.checkBoxShowLevel.Checked = false;
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         ComponentResourceManager componentResourceManager = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ElectricalTerminalDialog));
         this.buttonHelp = new System.Windows.Forms.Button();
         this.ButtonApply = new System.Windows.Forms.Button();
         this.ButtonCancel = new System.Windows.Forms.Button();
         this.ButtonOK = new System.Windows.Forms.Button();
         this.comboBoxLayer = new System.Windows.Forms.ComboBox();
         this.label3 = new System.Windows.Forms.Label();
         this.textBoxDescription = new System.Windows.Forms.TextBox();
         this.labelDescription = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.buttonStripProperties = new System.Windows.Forms.Button();
         this.checkBoxShowStripId = new System.Windows.Forms.CheckBox();
         this.buttonNewStrip = new System.Windows.Forms.Button();
         this.comboBoxStrip = new System.Windows.Forms.ComboBox();
         this.checkBoxShowDescription = new System.Windows.Forms.CheckBox();
         this.buttonReverse = new System.Windows.Forms.Button();
         this.comboBoxPosition = new System.Windows.Forms.ComboBox();
         this.checkBoxDirectionArrow = new System.Windows.Forms.CheckBox();
         this.labelNote = new System.Windows.Forms.Label();
         this.comboBoxLevel = new System.Windows.Forms.ComboBox();
         this.label2 = new System.Windows.Forms.Label();
         this.checkBoxShowLevel = new System.Windows.Forms.CheckBox();
         this.groupBox1.SuspendLayout();
         base.SuspendLayout();
         this.buttonHelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
         this.buttonHelp.Location = new System.Drawing.Point(307, 297);
         this.buttonHelp.Name = "_f5c_";
         this.buttonHelp.Size = new System.Drawing.Size(75, 23);
         this.buttonHelp.TabIndex = 16;
         this.buttonHelp.Text = "~ButtonHelp";
         this.buttonHelp.UseVisualStyleBackColor = true;
         this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
         this.ButtonApply.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
         this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.ButtonApply.Location = new System.Drawing.Point(211, 297);
         this.ButtonApply.Name = "ButtonApply";
         this.ButtonApply.Size = new System.Drawing.Size(90, 23);
         this.ButtonApply.TabIndex = 15;
         this.ButtonApply.Text = "~ButtonApply";
         this.ButtonApply.UseVisualStyleBackColor = true;
         this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
         this.ButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
         this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.ButtonCancel.Location = new System.Drawing.Point(130, 297);
         this.ButtonCancel.Name = "ButtonCancel";
         this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
         this.ButtonCancel.TabIndex = 14;
         this.ButtonCancel.Text = "~ButtonCancel";
         this.ButtonCancel.UseVisualStyleBackColor = true;
         this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
         this.ButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
         this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.ButtonOK.Location = new System.Drawing.Point(49, 297);
         this.ButtonOK.Name = "ButtonOK";
         this.ButtonOK.Size = new System.Drawing.Size(75, 23);
         this.ButtonOK.TabIndex = 13;
         this.ButtonOK.Text = "~ButtonOK";
         this.ButtonOK.UseVisualStyleBackColor = true;
         this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
         this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxLayer.FormattingEnabled = true;
         this.comboBoxLayer.Location = new System.Drawing.Point(106, 38);
         this.comboBoxLayer.Name = "_f316_";
         this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
         this.comboBoxLayer.TabIndex = 4;
         this.label3.AutoSize = true;
         this.label3.Location = new System.Drawing.Point(9, 41);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(66, 13);
         this.label3.TabIndex = 3;
         this.label3.Text = "~LabelLayer";
         this.textBoxDescription.Location = new System.Drawing.Point(106, 12);
         this.textBoxDescription.Name = "_f413_";
         this.textBoxDescription.Size = new System.Drawing.Size(162, 20);
         this.textBoxDescription.TabIndex = 1;
         this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
         this.labelDescription.AutoSize = true;
         this.labelDescription.Location = new System.Drawing.Point(9, 15);
         this.labelDescription.Name = "_f2cc_";
         this.labelDescription.Size = new System.Drawing.Size(93, 13);
         this.labelDescription.TabIndex = 0;
         this.labelDescription.Text = "~LabelDescription";
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(9, 68);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(121, 13);
         this.label1.TabIndex = 5;
         this.label1.Text = "~ColumnHeaderPosition";
         this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.groupBox1.Controls.Add(this.buttonStripProperties);
         this.groupBox1.Controls.Add(this.checkBoxShowStripId);
         this.groupBox1.Controls.Add(this.buttonNewStrip);
         this.groupBox1.Controls.Add(this.comboBoxStrip);
         this.groupBox1.Location = new System.Drawing.Point(12, 203);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(370, 77);
         this.groupBox1.TabIndex = 12;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "~TitleTerminalStrip";
         this.buttonStripProperties.Location = new System.Drawing.Point(132, 17);
         this.buttonStripProperties.Name = "_f12c5_";
         this.buttonStripProperties.Size = new System.Drawing.Size(113, 23);
         this.buttonStripProperties.TabIndex = 1;
         this.buttonStripProperties.Text = "~ButtonProperties";
         this.buttonStripProperties.UseVisualStyleBackColor = true;
         this.buttonStripProperties.Click += new System.EventHandler(this.buttonStripProperties_Click);
         this.checkBoxShowStripId.AutoSize = true;
         this.checkBoxShowStripId.Location = new System.Drawing.Point(6, 46);
         this.checkBoxShowStripId.Name = "_f12c2_";
         this.checkBoxShowStripId.Size = new System.Drawing.Size(140, 17);
         this.checkBoxShowStripId.TabIndex = 3;
         this.checkBoxShowStripId.Text = "~OptionDisplayObjectID";
         this.checkBoxShowStripId.UseVisualStyleBackColor = true;
         this.buttonNewStrip.Location = new System.Drawing.Point(251, 17);
         this.buttonNewStrip.Name = "_f12c6_";
         this.buttonNewStrip.Size = new System.Drawing.Size(113, 23);
         this.buttonNewStrip.TabIndex = 2;
         this.buttonNewStrip.Text = "~ButtonCreateNewTerminalStrip";
         this.buttonNewStrip.UseVisualStyleBackColor = true;
         this.buttonNewStrip.Click += new System.EventHandler(this.buttonNewStrip_Click);
         this.comboBoxStrip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxStrip.FormattingEnabled = true;
         this.comboBoxStrip.Location = new System.Drawing.Point(6, 19);
         this.comboBoxStrip.Name = "_f12c3_";
         this.comboBoxStrip.Size = new System.Drawing.Size(120, 21);
         this.comboBoxStrip.TabIndex = 0;
         this.comboBoxStrip.SelectedIndexChanged += new System.EventHandler(this.comboBoxStrip_SelectedIndexChanged);
         this.checkBoxShowDescription.AutoSize = true;
         this.checkBoxShowDescription.Location = new System.Drawing.Point(274, 14);
         this.checkBoxShowDescription.Name = "_f1676_";
         this.checkBoxShowDescription.Size = new System.Drawing.Size(81, 17);
         this.checkBoxShowDescription.TabIndex = 2;
         this.checkBoxShowDescription.Text = "~DoDisplay";
         this.checkBoxShowDescription.UseVisualStyleBackColor = true;
         this.checkBoxShowDescription.CheckedChanged += new System.EventHandler(this.checkBoxShowDescription_CheckedChanged);
         this.buttonReverse.Location = new System.Drawing.Point(12, 126);
         this.buttonReverse.Name = "_f29d6_";
         this.buttonReverse.Size = new System.Drawing.Size(209, 23);
         this.buttonReverse.TabIndex = 9;
         this.buttonReverse.Text = "~ButtonReverseInternalExternal";
         this.buttonReverse.UseVisualStyleBackColor = true;
         this.buttonReverse.Click += new System.EventHandler(this.buttonReverse_Click);
         this.comboBoxPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxPosition.FormattingEnabled = true;
         this.comboBoxPosition.Location = new System.Drawing.Point(106, 65);
         this.comboBoxPosition.Name = "_f29d7_";
         this.comboBoxPosition.Size = new System.Drawing.Size(162, 21);
         this.comboBoxPosition.TabIndex = 6;
         this.comboBoxPosition.SelectedIndexChanged += new System.EventHandler(this.comboBoxPosition_SelectedIndexChanged);
         this.checkBoxDirectionArrow.AutoSize = true;
         this.checkBoxDirectionArrow.Location = new System.Drawing.Point(227, 130);
         this.checkBoxDirectionArrow.Name = "_f2906_";
         this.checkBoxDirectionArrow.Size = new System.Drawing.Size(160, 17);
         this.checkBoxDirectionArrow.TabIndex = 10;
         this.checkBoxDirectionArrow.Text = "~OptionShowDirectionArrow";
         this.checkBoxDirectionArrow.UseVisualStyleBackColor = true;
         this.labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
         this.labelNote.Location = new System.Drawing.Point(12, 152);
         this.labelNote.Name = "_f4d9_";
         this.labelNote.Size = new System.Drawing.Size(370, 44);
         this.labelNote.TabIndex = 11;
         this.labelNote.Text = "~NoteConnectorDescriptionsVisibility";
         this.labelNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.comboBoxLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxLevel.FormattingEnabled = true;
         this.comboBoxLevel.Items.AddRange(new object[]
         {
            "1",
            "2",
            "3",
            "4"
         });
         this.comboBoxLevel.Location = new System.Drawing.Point(106, 92);
         this.comboBoxLevel.Name = "_f2908_";
         this.comboBoxLevel.Size = new System.Drawing.Size(73, 21);
         this.comboBoxLevel.TabIndex = 8;
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(9, 95);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(66, 13);
         this.label2.TabIndex = 7;
         this.label2.Text = "~LabelLevel";
         this.checkBoxShowLevel.AutoSize = true;
         this.checkBoxShowLevel.Location = new System.Drawing.Point(188, 94);
         this.checkBoxShowLevel.Name = "_f2907_";
         this.checkBoxShowLevel.Size = new System.Drawing.Size(81, 17);
         this.checkBoxShowLevel.TabIndex = 17;
         this.checkBoxShowLevel.Text = "~DoDisplay";
         this.checkBoxShowLevel.UseVisualStyleBackColor = true;
         this.checkBoxShowLevel.CheckedChanged += new System.EventHandler(this.checkBoxShowLevel_CheckedChanged);
         base.AcceptButton = this.ButtonOK;
         base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
         base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         base.CancelButton = this.ButtonCancel;
         base.ClientSize = new System.Drawing.Size(394, 332);
         base.Controls.Add(this.checkBoxShowLevel);
         base.Controls.Add(this.comboBoxLevel);
         base.Controls.Add(this.label2);
         base.Controls.Add(this.labelNote);
         base.Controls.Add(this.checkBoxDirectionArrow);
         base.Controls.Add(this.comboBoxPosition);
         base.Controls.Add(this.buttonReverse);
         base.Controls.Add(this.checkBoxShowDescription);
         base.Controls.Add(this.groupBox1);
         base.Controls.Add(this.label1);
         base.Controls.Add(this.textBoxDescription);
         base.Controls.Add(this.labelDescription);
         base.Controls.Add(this.comboBoxLayer);
         base.Controls.Add(this.label3);
         base.Controls.Add(this.buttonHelp);
         base.Controls.Add(this.ButtonApply);
         base.Controls.Add(this.ButtonCancel);
         base.Controls.Add(this.ButtonOK);
         base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
         base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
         base.MaximizeBox = false;
         base.MinimizeBox = false;
         base.Name = "_c139_";
         base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "~TitleElectricalTerminal";
         base.Activated += new System.EventHandler(this.CompProps_Activated);
         base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CompProps_FormClosed);
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         base.ResumeLayout(false);
         base.PerformLayout();
      }

      public static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;
   }
}
