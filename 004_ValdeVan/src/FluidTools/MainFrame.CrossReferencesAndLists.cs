using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;
using GalriVia;
using RenlaRix;
using Options = GalriVia.Options;
using SymbolDefinition = GalriVia.SymbolSpec;

namespace FluidTools
{
  public partial class MainFrame :Form
  {
    /// <summary>
    /// Creates a cable, terminal strip or virtual object in a circuit and returns it. Returns null
    /// if no circuit is chosen, the designation dialog is cancelled, or any step throws; every
    /// exception is swallowed here.
    /// </summary>
    public FTComponent _f20a3_(Form owner, FTProject Project, FTCircuit circ, FTObject.ObjectType objectType)
    {
      try
      {
        if (Project!=null && Project.Project != null)
        {
          // With this feature on, the browser's circuit replaces the circuit passed in. If that
          // result is null, the user is asked to pick a circuit.
          if (SharedResources._f3369_(SharedResources._f3363_.ObjectBrowser))
          {
            circ = Project._f43b6_(true);
          }
          if (circ == null)
          {
            BrowseObjectsCtrl.BrowseCircuits bdlg;
            if (objectType == FTObject.ObjectType._e16b_)
            {
              bdlg = new BrowseObjectsCtrl.BrowseCircuits(Project, "~MessageAssignCableToCircuit", true);
            }
            else if (objectType == FTObject.ObjectType.TerminalStrip)
            {
              bdlg = new BrowseObjectsCtrl.BrowseCircuits(Project, "~MessageAssignTerminalStripToCircuit", false);
            }
            else
            {
              bdlg = new BrowseObjectsCtrl.BrowseCircuits(Project, "~MessageAssignVIrtualObjectToCircuit", false);
            }
            if (bdlg.ShowDialog(owner) == DialogResult.OK)
            {
              circ = bdlg.Result;
            }
          }
        }

        // Reached with a null circuit when the project is missing or the selection dialog was not
        // confirmed.
        if (circ == null)
        {
          return null;
        }

        Project = _f1456_(circ);
        FTComponent comp = null;
        bool created = false;
        // Paired with the call at 223, which runs after both the created and the cancelled paths,
        // but not when an exception jumps to the outer catch.
        circ._f2f44_(false);
        circ._f2fb2_();
        comp = new FTComponent(objectType);
        if (objectType == FTObject.ObjectType._e16b_)
        {
          comp.CableBundle = new FTComponent.HarnessInfo();
        }
        else if (objectType == FTObject.ObjectType.TerminalStrip)
        {
          comp.TerminalStrip = new FTComponent.TerminalStripInfo();
        }
        if (objectType == FTObject.ObjectType._e16b_ || objectType == FTObject.ObjectType.TerminalStrip)
        {
          comp.GraphProps.visible = false;
        }

        // The new component starts with input suppressed. Its prefix sign is also registered in
        // the lookup table below, like other components with input suppressed.
        comp.ExtProps.supress_input = true;
        if (objectType == FTObject.ObjectType._e16b_ || objectType == FTObject.ObjectType.TerminalStrip)
          comp.ExtProps.designating_system = FTComponent.DesignatingSystem.Electric;
        else
          comp.ExtProps.designating_system = FTComponent.DesignatingSystem.None;
        comp.ExtProps.project_connection = false;
        comp.ExtProps.location_connection = false;
        comp.ExtProps.resort_connection = false;
        // The existing components the new designation must not collide with. Cables and terminal
        // strips are compared project-wide when the circuit belongs to the project, otherwise
        // within the circuit. Virtual objects are compared only in the project case; otherwise the
        // list is empty.
        FTComponent[] complist;
        try
        {
          if (objectType == FTObject.ObjectType._e16b_)
          {
            if (Project!=null && Project.Project != null && Project.ContainsCircuit(circ))
            {
              complist = Project.Project._f30a7_();
            }
            else
            {
              complist = circ._f30a7_();
            }
          }
          else if (objectType == FTObject.ObjectType.TerminalStrip)
          {
            if (Project!=null && Project.Project != null && Project.ContainsCircuit(circ))
            {
              complist = Project.Project._f30a5_();
            }
            else
            {
              complist = circ._f30a5_();
            }
          }
          else
          {
            if (Project!=null && Project.Project != null && Project.ContainsCircuit(circ))
            {
              complist = Project._f43b6_(true).Components.ToArray();
            }
            else
            {
              complist = new FTComponent[0];
            }
          }
        }
        catch
        {
          // A failure while collecting falls back to an empty list, so a designation is still
          // proposed.
          complist = new FTComponent[0];
        }
        // Stays null when there are no existing components, and is passed to the dialogs as null
        // in that case.
        Hashtable ht = null;
        string pattern = FTComponent.GetDefaultDesignation(objectType);
        if (complist != null && complist.Length > 0)
        {
          ht = new System.Collections.Hashtable(complist.Length);
          foreach (FTComponent itm in complist)
          {
            // Components are keyed by designation. Those with input suppressed are also keyed by
            // prefix sign. A later duplicate key overwrites an earlier entry instead of throwing.
            ht[itm.designation] = itm;
            if (itm.ExtProps.supress_input)
            {
              ht[itm.ExtProps.prefix_sign] = itm;
            }
          }
          // Counts up from 1 until the combined designation is free. Example: if the pattern plus
          // 1 and the pattern plus 2 are taken, the pattern plus 3 is used. This ends because the
          // table holds a finite number of keys.
          int num = 1;
          for (; ; )
          {
            comp.ExtProps.prefix_sign = pattern + num.ToString();
            comp.designation = comp._f34e5_(circ.GetDesignationFormat(Project), circ._f2eff_(Project), "", "", circ._f2e30_);
            if (!ht.ContainsKey(comp.designation))
            {
              break;
            }
            ++num;
          }
        }
        else
        {
          comp.ExtProps.prefix_sign = pattern + "1";
          comp.designation = comp._f34e5_(circ.GetDesignationFormat(Project), circ._f2eff_(Project), "", "", circ._f2e30_);
        }

        // The body runs exactly once. The loop only groups the create and cancel paths.
        do
        {
          DlgDesignation5 dlg = null;
          // Virtual objects get no dialog (dlg stays null), so they are created at once with the
          // proposed designation.
          if (objectType == FTObject.ObjectType._e16b_)
          {
            // The cable dialog gets 100 and true, the terminal strip dialog 1000 and false.
            dlg = new DlgDesignation5(comp.designation, ht, DlgDesignation5.ModusFlag.Cable, circ._f2db1_ ? SharedResources.TransProg(circ.description) : circ.description, 100, true);
          }
          else if (objectType == FTObject.ObjectType.TerminalStrip)
          {
            dlg = new DlgDesignation5(comp.designation, ht, DlgDesignation5.ModusFlag.TerminalStrip, circ._f2db1_ ? SharedResources.TransProg(circ.description) : circ.description, 1000, false);
          }
          created = false;
          if (dlg == null || dlg.ShowDialog(owner) == DialogResult.OK)
          {
            if (dlg != null)
            {
              comp.designation = dlg.designation;
            }
            // Cleared before decoding so the decode sees the edited designation. It is set again
            // only when decoding succeeds; on null the current properties are kept with input not
            // suppressed.
            comp.ExtProps.supress_input = false;
            FTComponent.DetailedDesignation dd = FTComponent.DetailedDesignation.Decode(comp.designation, Project, circ, comp.ExtProps, false);
            if (dd != null)
            {
              comp.ExtProps = dd;
              comp.ExtProps.supress_input = true;
            }

            int i;
            if (objectType == FTObject.ObjectType._e16b_)
            {
              comp.CableBundle.cables = new List<FTComponent.HarnessInfo.HarnessCable>();
              // dlg is non-null here, because the cable branch always builds a dialog.
              comp.CableBundle.Count = dlg.ItemCount;
            }
            else if (objectType == FTObject.ObjectType.TerminalStrip)
            {
              // One terminal per count from the dialog, numbered as text from 1. Example: a count
              // of 3 gives terminals "1", "2" and "3".
              comp.TerminalStrip.terminals = new FTComponent.TerminalStripInfo.TerminalEntry[dlg.ItemCount];
              for (i = 0; i < dlg.ItemCount; i++)
              {
                FTComponent.TerminalStripInfo.TerminalEntry term = new FTComponent.TerminalStripInfo.TerminalEntry();
                term.Name = (i + 1).ToString();
                comp.TerminalStrip.terminals[i] = term;
              }
            }

            // Added only after the designation and contents are final. The project is flagged
            // changed only when it actually contains the circuit.
            circ.Components.Add(comp);
#if OTHER_VERSION // left out: another version's members (no twin in this model)
            circ.ReferenceComponent(Project);
#endif
            circ.SetChangedFlag();
            if (Project!=null && Project.Project != null && Project.ContainsCircuit(circ))
            {
              Project.SetChangedFlag(circ);
            }
            
            string postact = "~ActionCreateNewVirtualObject";
            if (objectType == FTObject.ObjectType.TerminalStrip) postact = "~ActionCreateNewTerminalStrip";
            if (objectType == FTObject.ObjectType._e16b_) postact = "~ActionCreateNewCable";
            // The action label depends on the object type. Virtual objects use the default label.
            circ._f3009_(postact, true, false, -1L, false, false);
            created = true;

          }
          else
          {
            circ._f3012_();
          }
        }
        while (false);
        circ._f2f46_();
        if (created) return comp;
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// Opens cross-reference management. An existing window for the same project ID is brought to
    /// the front instead of opening a second one.
    /// </summary>
    private void MenuItemManageCrossReferences_Click(object sender, EventArgs e)
    {
      if (_f1a5f_ != null && _f1a5f_.Project != null)
      {
        // Stops if this check on the current project fails.
        if (!IsEditAllowed(_f1a5f_, null, true))
          return;
        foreach (Form f in minorForms)
        {
          if (f is ManageCrossReferences)
          {
            if(((ManageCrossReferences)f).projectid == _f1a5f_.Project.ID)
            {
              f.Activate();
              return;
            }
          }
        }
        ManageCrossReferences dlg = new ManageCrossReferences(_f1a5f_, this);
        // Modeless mode returns right after Show. Otherwise the call blocks until the dialog
        // closes.
        if (SharedResources.ModelessDialogs)
        {
          dlg.Show();
          return;
        }
        dlg.ShowDialog();
      }
    }

    /// <summary>
    /// Opens the management of the cables or terminal strips of the active page, or of the cables, terminal strips or
    /// virtual objects of the project, by the item clicked. An existing window for the same page or project and kind
    /// is brought to the front instead of opening a second one, as for the cross references.
    /// </summary>
    private void MenuItemManageTerminalStrips_Click(object sender, EventArgs e)
    {
      bool page = sender == MenuItemPageManageCables || sender == MenuItemManageTerminalLists;
      FTObject.ObjectType type = sender == MenuItemPageManageCables || sender == MenuItemManageCables ? FTObject.ObjectType._e16b_ : (sender == MenuItemManageVirtualObjects ? FTObject.ObjectType.Component : FTObject.ObjectType.TerminalStrip);
      FTCircuit circ = page && _f1aca_ != null ? _f1aca_._fdac_ : null;
      FTProject prj = page ? null : _f1a5f_;
      if ((circ == null && (prj == null || prj.circuit_tree == null)) || !IsEditAllowed(prj, circ, true))
        return;
      foreach (Form f in minorForms)
      {
        if (f is ManageTerminalStrips && ((ManageTerminalStrips)f)._f240a_ == type && ((ManageTerminalStrips)f)._f23e_ == (circ != null ? circ.ID : prj.circuit_tree.ID))
        {
          f.Activate();
          return;
        }
      }
      ManageTerminalStrips dlg = new ManageTerminalStrips(circ, prj, this, type);
      if (SharedResources.ModelessDialogs)
      {
        dlg.Show();
        return;
      }
      dlg.ShowDialog();
    }

    private void MainFrame_KeyDown(object sender, KeyEventArgs e)
    {
      // Keys taken by this check are marked handled and suppressed, and never reach the active
      // view.
      if (ProcessKey(e.KeyData))
      {
        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
      if (_f1aca_ != null)
      {
        try
        {
          // Exceptions from the view's key handling are swallowed so keyboard input cannot crash
          // the form.
          _f1aca_.View_KeyDown(sender, e); 
        }
        catch
        {
        }
      }
    }

    private void MainFrame_KeyUp(object sender, KeyEventArgs e)
    {
      if (_f1aca_ != null)
      {
        try
        {
          _f1aca_._f1191_(sender, e); 
        }
        catch
        {
        }
      }
    }

    private void _f20a9_(object sender, KeyEventArgs e)
    {
      if (_f1aca_ != null)
      {
        try
        {
          _f1aca_.View_KeyDown(sender, e);  
        }
        catch
        {
        }
      }
    }

    private void _f20aa_(object sender, KeyEventArgs e)
    {
      if (_f1aca_ != null)
      {
        try
        {
          _f1aca_._f1191_(sender, e); 
        }
        catch
        {
        }
      }
    }

    private void _f20ab_(object sender, EventArgs e)
    {
    }

    private void _f20ad_(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Clears the first toggle. If the description level is not All, it runs the toggle handler as
    /// though the All item were clicked.
    /// </summary>
    public void _f20ae_()
    {
      try
      {
        _f1a45_.Checked = _f1a56_ = false;
        if (_f1a58_ != FTCircuit.SelectionFilterTypes.All)
        {
          _f20af_(_f1a47_, new EventArgs());
        }
      }
      catch
      { }
    }

    private void _f20af_(object sender, EventArgs e)
    {
      if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
      {
        try
        {
          if (sender == _f1a46_)
          {
            _f1a46_.Checked = !_f1a46_.Checked;
            _f1a57_ = _f1a46_.Checked;
          }
          else if (sender == _f1a45_)
          {
            _f1a45_.Checked = !_f1a45_.Checked;
            _f1a56_ = _f1a45_.Checked;
          }
          else if (sender is ToolStripMenuItem)
          {
            // Only menu items registered in the selection map are handled.
            if (SelectionMenuItemAssignment.ContainsKey((ToolStripMenuItem)sender))
            {
              ToolStripMenuItem mitem = (ToolStripMenuItem)sender;
              FTCircuit.SelectionFilterTypes level = SelectionMenuItemAssignment[mitem];
              // The All item toggles itself and sets every mapped item to the same state,
              // switching between level All and level None.
              if (level == FTCircuit.SelectionFilterTypes.All)
              {
                mitem.Checked = !mitem.Checked;

                if (mitem.Checked)
                {
                  SetSpecialElements(FTCircuit.SelectionFilterTypes.All);
                }
                else
                {
                  SetSpecialElements(FTCircuit.SelectionFilterTypes.None);
                }

                foreach (ToolStripItem k in _f1a44_.DropDownItems)
                {
                  if (k is ToolStripMenuItem)
                  {
                    if (SelectionMenuItemAssignment.ContainsKey((ToolStripMenuItem)k))
                    {
                      ((ToolStripMenuItem)k).Checked = mitem.Checked;
                    }
                  }
                }
              }
              else
              {
                // A single level is flipped from its current state, not from the menu check. Once
                // every mapped item is checked, the All item is checked and the level becomes All.
                mitem.Checked = !HasTypes(level);

                if (mitem.Checked)
                {
                  AddSpecialElements(level);
                }
                else
                {
                  RemoveSpecialElements(level);
                }

                bool allChecked = true;
                foreach (ToolStripItem k in _f1a44_.DropDownItems)
                {
                  if (k is ToolStripMenuItem)
                  {
                    if (SelectionMenuItemAssignment.ContainsKey((ToolStripMenuItem)k))
                    {
                      if (!((ToolStripMenuItem)k).Checked)
                      {
                        allChecked = false;
                        break;
                      }
                    }
                  }
                }
                _f1a47_.Checked = allChecked;
                if (allChecked) SetSpecialElements(FTCircuit.SelectionFilterTypes.All);
              }
            }
          }
          // Runs after any sender, so views are refreshed even for an unmapped sender.
          UpdateRibbonMenusCheckStateInTime(_f1a54_);
          if (_f1aca_ != null)
          {
            _f1aca_._ff62_();
            InvalidateAllViews(_f1aca_.circ, true);
          }
        }
        catch
        { }
      }
    }

    private void _f20b0_(object sender, EventArgs e)
    {
    }

    private void _f20b1_(object sender, EventArgs e)
    {
    }

    private void _f20b2_(object sender, EventArgs e)
    {
    }

    private void _f20b3_(object sender, EventArgs e)
    {
    }

    private void _f20b4_(object sender, EventArgs e)
    {
      // Flips the EN 81346-2 setting, then reapplies symbol designations.
      Options.FTOptions.ReferenceDesignationEN81346_2.Value = !Options.FTOptions.ReferenceDesignationEN81346_2.Value;
      UpdateOrganizerBehaviour();
      _f1aeb_();
    }

    private void _f20b5_(object sender, EventArgs e)
    {
      ManageCustomDesignations();
    }

    /// <summary>
    /// Shows the custom designation dialog. The current custom designations are returned whether it
    /// is confirmed, cancelled or fails. On OK they are stored both in the options and in the
    /// current state.
    /// </summary>
    public Dictionary<string, string> ManageCustomDesignations()
    {
      try
      {
        ManageReferenceDesignationsDlg dlg = new ManageReferenceDesignationsDlg(SharedResources.SymbolSpecification, _f1aa9_.custom_designations, libraryWindow.GetSymbolBySymName, Options.FTOptions.ReferenceDesignationEN81346_2.Value);
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          _f1aa9_.custom_designations = Options.FTOptions.CustomDesignations.Value = dlg.custom_designations;
          UpdateOrganizerBehaviour();
        }
      }
      catch
      { }
      return _f1aa9_.custom_designations;
    }

    /// <summary>
    /// Order of precedence for each symbol: a non-empty custom designation (only when the symbol
    /// already has a designation), then the alternate value while the shared flag is set, then the
    /// EN 81346-2 or non-EN value according to the option.
    /// </summary>
    private void UpdateOrganizerBehaviour()
    {
      try
      {
        foreach (SymbolDefinition s in SharedResources.SymbolSpecification.Values)
        {
          if (s.name != null)
          {
            if (!string.IsNullOrEmpty(s.designation) && _f1aa9_.custom_designations.ContainsKey(s.name) && !string.IsNullOrEmpty(_f1aa9_.custom_designations[s.name]))
            {
              SharedResources.SymbolSpecification[s.name].designation = _f1aa9_.custom_designations[s.name];
            }
            else if (SharedResources._f346e_ && !string.IsNullOrEmpty(SharedResources.SymbolSpecification[s.name]._designation_2))
            {
              SharedResources.SymbolSpecification[s.name].designation = SharedResources.SymbolSpecification[s.name]._designation_2;
            }
            else if (!Options.FTOptions.ReferenceDesignationEN81346_2.Value)
            {
              SharedResources.SymbolSpecification[s.name].designation = SharedResources.SymbolSpecification[s.name]._designation_1;
            }
            else
            {
              SharedResources.SymbolSpecification[s.name].designation = SharedResources.SymbolSpecification[s.name]._designation_1;
            }
          }
        }
        libraryWindow._f146e_();
      }
      catch
      {
      }
    }

    private void _f20b8_(object sender, EventArgs e)
    {
    }

    private void _f20b9_(object sender, EventArgs e)
    {
    }

    private void _f20ba_(object sender, EventArgs e)
    {
    }

    private void _f20bb_(object sender, EventArgs e)
    {
    }

    private void _f20bc_(object sender, EventArgs e)
    {
    }

    private void _f20c0_(object sender, EventArgs e)
    {
      ResetDrawingTools(false);
      ToggleDrawingTool((ToolStripMenuItem)sender);
    }
    private void MenuItemDrawCableMap_Click(object sender, EventArgs e)
    {
      ResetDrawingTools(false);
      ToggleDrawingTool((ToolStripMenuItem)sender);
    }
    private void MenuItemDrawCableList_Click(object sender, EventArgs e)
    {
      ResetDrawingTools(false);
      ToggleDrawingTool((ToolStripMenuItem)sender);
    }
    private void MenuItemDrawTubeList_Click(object sender, EventArgs e)
    {
      ResetDrawingTools(false);
      ToggleDrawingTool((ToolStripMenuItem)sender);
    }
    private void MenuItemDrawWiringList_Click(object sender, EventArgs e)
    {
      ResetDrawingTools(false);
      ToggleDrawingTool((ToolStripMenuItem)sender);
    }

    /// <summary>
    /// A specific menu item sets its mode directly. Any other sender cycles the mode All,
    /// Individual, None, All.
    /// </summary>
    public void _f20c5_(object sender, EventArgs e)
    {
      if (_f1aca_ != null && _f1aca_.circ != null)
      {
        FTCircuit circ = _f1aca_.circ;
        if (sender == MenuItemTerminalDirectionsAll)
        {
          circ._f2dba_ = FTCircuit._f2db8_.All;
        }
        else if (sender == MenuItemTerminalDirectionsIndividual)
        {
          circ._f2dba_ = FTCircuit._f2db8_.Individual;
        }
        else if (sender == MenuItemTerminalDirectionsNone)
        {
          circ._f2dba_ = FTCircuit._f2db8_.None;
        }
        else if (circ._f2dba_ == FTCircuit._f2db8_.All)
        {
          circ._f2dba_ = FTCircuit._f2db8_.Individual;
        }
        else if (circ._f2dba_ == FTCircuit._f2db8_.Individual)
        {
          circ._f2dba_ = FTCircuit._f2db8_.None;
        }
        else
        {
          circ._f2dba_ = FTCircuit._f2db8_.All;
        }
      }
      _f1aeb_();
      if (_f1aca_ != null)
      {
        _f1aca_.InvalidateAllViews(false);
      }
    }

    /// <summary>
    /// Sets the connector description mode in the same way, then applies it to every connector
    /// text.
    /// </summary>
    public void _f20c6_(object sender, EventArgs e)
    {
      if (_f1aca_ != null && _f1aca_.circ != null)
      {
        FTCircuit circ = _f1aca_.circ;
        if (sender == MenuItemDisplayConnectorDescriptionsAll)
        {
          circ._f2db9_ = FTCircuit._f2db8_.All;
        }
        else if (sender == MenuItemDisplayConnectorDescriptionsIndividual)
        {
          circ._f2db9_ = FTCircuit._f2db8_.Individual;
        }
        else if (sender == MenuItemDisplayConnectorDescriptionsNone)
        {
          circ._f2db9_ = FTCircuit._f2db8_.None;
        }
        else if (circ._f2db9_ == FTCircuit._f2db8_.All)
        {
          circ._f2db9_ = FTCircuit._f2db8_.Individual;
        }
        else if (circ._f2db9_ == FTCircuit._f2db8_.Individual)
        {
          circ._f2db9_ = FTCircuit._f2db8_.None;
        }
        else
        {
          circ._f2db9_ = FTCircuit._f2db8_.All;
        }
        FTCircuit._f2db8_ mode = circ._f2db9_;
        // In mode All, the secondary components are collected first and added after the loop, so
        // the collection is not changed while it is being enumerated.
        if (mode == FTCircuit._f2db8_.All)
        {
          FTCircuit.ComponentList<FTComponent> secondary = new FTCircuit.ComponentList<FTComponent>();
          foreach (FTComponent comp in _f1aca_.circ.Components)
          {
            FTComponent[] sec = comp._f38fc_(false, circ.basic_unit, _f132f_, null);
            if (sec != null)
            {
              secondary.AddRange(sec);
            }
          }
          _f1aca_.circ.Components.AddRange(secondary);
        }
        foreach (FTComponent comp in _f1aca_.circ.Components)
        {
          // A connector's text is a component the connector owns (attached_object), as the reader sets it up.
          if (comp.attached_object is FTConnector)
          {
              // Visible in mode All; in mode Individual only when the text's own flag is set;
              // hidden in mode None.
              comp.GraphProps.visible = mode == FTCircuit._f2db8_.All || (mode == FTCircuit._f2db8_.Individual && comp.GraphProps.flag1);
          }
        }
        _f1aca_.circ.SetChangedFlag();
        _f1aeb_();
        _f1aca_.InvalidateAllViews(false);
      }
    }

    private void _f20c7_(object sender, EventArgs e)
    {
      _f1d84_(_f1a5f_, null, false, false);
    }

    /// <summary>
    /// If the item is checked, clicking it unchecks it and resets the view without showing the
    /// dialog.
    /// </summary>
    private void _f20c8_(object sender, EventArgs e)
    {
      if (_f225e_.Checked)
      {
        _f225e_.Checked = false;
        _f1aca_._f10e3_();
        _f1aeb_();
        return;
      }
      try
      {
        if (_f1aca_ != null && _f1aca_.circ != null)
        {
          DefineConnectionDialog dlg = new DefineConnectionDialog(_f1aca_.currentSymbolType, false, false, true, 0, _f1aa9_._f2301_, _f1aa9_.GridSpacing(_f1aca_.circ.basic_unit), FTComponent.ComponentGraphics.TriConStyle.Undefined, FTComponent.ComponentGraphics.TriConStyle.Undefined, false, false, false, false);
          if (dlg.ShowDialog(this) == DialogResult.OK)
          {
            _f1aca_._f10e3_();

            // The check state is read again after the reset above. The dialog's values are applied
            // only if the item is unchecked at that point.
            if (!_f225e_.Checked)
            {
              _f1aca_._f1049_(dlg.ConnectionType, dlg._f28dd_, dlg.Multiple);
              _f1aca_.InvalidateAllViews(false);
            }

            _f1aeb_();
          }
        }
      }
      catch
      {
      }
    }
    public bool _f1a56_;
  }
}
