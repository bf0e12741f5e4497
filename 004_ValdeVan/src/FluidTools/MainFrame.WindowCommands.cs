/*
 * Carries out main-window commands: shutdown on form closing, the overview pane, closing drawings,
 * align, group, ungroup and macro edits, project cleanup and valve-terminal configuration. Most
 * commands act on the view held in _f1aca_ and its circuit _fdac_, and return quietly when _f1aca_
 * is null. Edits that change a drawing call _f10e3_ and _f2fb2_ first, then call _f3012_ if the
 * operation reports false or throws. Closing runs in a fixed order: confirm, release locks, write
 * the layout into _f1aba_, record tool-strip positions, then call _f2164_. Nearly every handler
 * swallows exceptions so that one failing step does not abort the command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq; 
using System.Security.AccessControl;
using System.Windows.Forms;

using CefSharp.WinForms;

using GalriVia;

namespace FluidTools
{
  public partial class MainFrame : Form
    {
    #region FORM EVENT HANDLERS

    private void MainFrame_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      try
      {
        // Cancel is already set on entry in this case. Only a Yes answer clears it and lets
        // shutdown continue; No or Cancel returns with Cancel still true, so the form stays open.
        if(e.Cancel)
        {
          // the window is closed by the user or by the system (e.g. OS shut-down)
          if(_fd00_(SharedResources.TransProg("~QuestionQuitProgramAlthoughTaskIsRunning"), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
          {
            e.Cancel = false;
          }
          else
            return;
        }

        // When _f1aa5_ is set, the handler only marks _f1aa4_ and returns, skipping every save and
        // unlock step below.
        if(_f1aa5_)
        {
          _f1aa4_ = true;
          return;
        }

        // close browser control
        try
        {
          if (helpBrowserWindow != null)
            helpBrowserWindow.Invoke(new Action(() => helpBrowserWindow.Close()));
        }
        catch { };

        // get list of modified circuits
        ArrayList circuits_to_save = new ArrayList();
        // Several views can show the same circuit, so Contains keeps each circuit in the list
        // once. A circuit counts when _f2f49_ is true and _f14_ is false. It is left out only when
        // its project is found, has a circuit_tree and has _f1e63_ set.
        foreach(DrawingView wnd in DrawingViews)
          if(wnd._fdac_._f2f49_ && !wnd._fdac_._f14_ && !circuits_to_save.Contains(wnd._fdac_))
          {
            FTProject prj = _f1456_(wnd._fdac_);
            if(prj == null || prj.circuit_tree == null || !prj._f1e63_)
              circuits_to_save.Add(wnd._fdac_);
          };

        // ask to quit
        bool ok = true;
        // The quit prompt _f1dc8_ is called only when Program._f2702_ is null. A false result
        // cancels the close and leaves every window and lock as it was.
        if ( Program._f2702_ == null && !_f1dc8_(Projects.ToArray(), circuits_to_save)) ok = false;
        if(!ok)
        { 
          // the closing process is aborted
          e.Cancel = true;
          return;
        }

        // if we arrive here the form will really be closed
        _f1aa4_ = true;

        // close output window
        if(libraryWindow != null)
        {
          libraryWindow.ClearIdentCodeCache();
          libraryWindow.StopFileWatchers();
          libraryWindow.CloseFinally();
        }

        // close all projects
        foreach(FTProject prj in Projects)
        {
          // Project files are unlocked before the layout is written. A failure here jumps to the
          // outer catch and skips the rest of the save.
          this.UnlockProjectFiles(prj);
          ReleaseFileLock(prj.file_name);
        }

        // write 'window.xml'
        if (_f1aba_ != null)
        {
          // write project names
          _f1aba_.projects.Clear();
          // Only projects with a file name and a non-null circuit_tree are reopened next time.
          foreach (FTProject prj in Projects)
            if (prj.file_name != null && prj.file_name.Length > 0 && prj.circuit_tree != null)
              _f1aba_.projects.Add(prj.file_name);

          // write position of each window
          _f1aba_.windows = new List<XMLInOut.WindowLayoutEntry>(DrawingViews.Count);
          // Entries are written in DrawingViews order, one per view, so a circuit open in two
          // views gets two entries. The zoom factor is stored as a rounded percentage, e.g. 1.25
          // becomes 125. The offsets are negated, e.g. _fe61_ of (-40, -10) is stored as 40 and
          // 10.
          foreach(DrawingView wnd in DrawingViews)
          {
            // register the window position in the LRU list
            if(wnd._fdac_ != null)
              ReleaseFileLock(wnd._fdac_.file_name);

            // save the window position information
            XMLInOut.WindowLayoutEntry ww = new XMLInOut.WindowLayoutEntry();
            ww.file = wnd._fdac_.file_name;
            ww.position = wnd.Location;
            ww.size = wnd.Size;
            ww.maximized = wnd.WindowState == FormWindowState.Maximized;
            ww.minimized = wnd.WindowState == FormWindowState.Minimized;
            ww.zoom = (int)Math.Round(wnd._fdb4_() * 100.0);
            ww.xoffset = -wnd._fe61_.X; ww.yoffset = -wnd._fe61_.Y;
            // Only the active MDI child is marked topmost; topmost keeps its default on every
            // other entry.
            if (wnd == ActiveMdiChild)
              ww.topmost = true;

            _f1aba_.windows.Add(ww);
          }
        }

        // save window positions of tool strips
        System.Collections.IComparer comp = new ToolStripLocationComparer();
        // The comparer orders the strips so that one pass can number them. Reading _f1aa8_[0]
        // requires the array to be non-empty; otherwise the outer catch ends the save here.
        Array.Sort(_f1aa8_, comp);
        int row = 1; int line = 1; int y = _f1aa8_[0].Location.Y;
        foreach (System.Windows.Forms.ToolStrip ts in _f1aa8_)
        {
          // A strip whose Y lies more than MaxLRUItems below the previous strip's Y starts a new
          // line and resets row to 1. Any smaller step counts as the same line, and row goes up by
          // one.
          if (ts.Location.Y > y + MaxLRUItems) { row = 1; line++; } else row++;
          y = ts.Location.Y;
          // Each known strip stores its row and line into its own pair of fields on _f1aa9_.
          // Strips that match none of these checks are numbered but not stored.
          if (ts == toolStripFileEdit) { _f1aa9_._f2360_ = row; _f1aa9_._f2361_ = line; }
          if (ts == toolStripAlignTransform) { _f1aa9_._f2362_ = row; _f1aa9_._f2363_ = line; }
          if (ts == toolStripView) { _f1aa9_._f2364_ = row; _f1aa9_._f2365_ = line; }
          if (ts == toolStripHelp) { _f1aa9_._f2366_ = row; _f1aa9_._f2367_ = line; }
          if (ts == toolStripDraw) { _f1aa9_._f2368_ = row; _f1aa9_._f2369_ = line; }
          if (ts == toolStripPenBrush) { _f1aa9_._f236e_ = row; _f1aa9_._f236f_ = line; }
          if (ts == toolStripSnap) { _f1aa9_._f236c_ = row; _f1aa9_._f236d_ = line; }
          if (ts == toolStripLayer) { _f1aa9_._f25d5_ = row; _f1aa9_._f25d6_ = line; }
          if (ts == toolStripDimension) { _f1aa9_._f236a_ = row; _f1aa9_._f236b_ = line; }
          if (ts == toolStripSimulate) { _f1aa9_._f25d7_ = row; _f1aa9_._f25d8_ = line; }
        }
        _f2164_();
      }
      catch
      {
        // an exception is risen on the closing procedures
        // ignore all exceptions to be sure that the application closes
      }
    }

    /// <summary>
    /// Opens the parts-list dialog on its drawing-properties tab for the active circuit. It needs
    /// both the circuit and the view's partsListCtrl to be non-null.
    /// </summary>
    private void MenuItemPartsListProps_Click(object sender, System.EventArgs e)
    {
      if (_f1aca_ != null)
        try
        {
          FTCircuit cir = _f1aca_._fdac_;
          if (cir != null && _f1aca_.partsListCtrl != null)
            this._c10c_(cir.PartsListSettings, _f1aca_.partsListCtrl, cir, null, PartsListDialog.PartsListTab.DrawingProperties);
        }
        catch { }
    }

    /// <summary>
    /// Opens the circuit properties for the active drawing, or for the circuit _f244f_ when _f1a93_
    /// is the active MDI child. The drawing branch is checked first, so it wins whenever _f1aca_ is
    /// set.
    /// </summary>
    private void _f1ded_(object sender, System.EventArgs e)
    {
      if (_f1aca_ != null)
      {
        try
        {
          FTCircuit cir = _f1aca_._fdac_;
          if (cir != null)
          {
            // _f2ed9_ is saved so that a change made in the dialog can be detected. Value 0 maps
            // to view kind 0 and any other value to 1; e.g. a change from 0 to 2 calls SwitchView
            // with kind 1.
            FTCircuit.DefaultView old_view = cir._f2ed9_;
            OpenCircuitProps(cir, ProjectNodePropertiesDialog.DialogTab.TabDrawingFrame);
            if (cir._f2ed9_ != old_view)
              _f1aca_.SwitchView((DrawingView.ViewKind)((int)cir._f2ed9_ == 0 ? 0 : 1), true);
          }
        }
        catch { }
      }
      else if (ActiveMdiChild == _f1a93_)
      {
        // the symbol editor is active
        try
        {
          FTCircuit cir = _f1a93_._f244f_;
          if (cir != null)
            OpenCircuitProps(cir, ProjectNodePropertiesDialog.DialogTab._e82_);
        }
        catch { }
      }
    }

    private void _f1dee_(object sender, System.EventArgs e)
    {
      try
      {
        // Nothing happens unless _f1a5f_ and its circuit_tree are both set.
        if (_f1a5f_ != null && _f1a5f_.circuit_tree != null)
          _f1dd6_(_f1a5f_, _f1a5f_.circuit_tree);
      }
      catch { }
    }

    public void RepaintOverviewWindow(bool force_repaint)
    {
      // repaint the overview window
      try
      {
        if (navigationPane != null)
        {
          // RefreshBuffer makes the pane rebuild its buffer on the coming paint; without it,
          // Invalidate alone repaints from the existing buffer. The parameterless overload passes
          // false.
          if(force_repaint) navigationPane.RefreshBuffer = true;
          navigationPane.Invalidate();
        }
      }
      catch { }
    }
    public void RepaintOverviewWindow() { RepaintOverviewWindow(false); }

    private void  MenuItemOverviewWindow_Click(object sender, System.EventArgs e)
    {
      // create the overview window if required
      try
      {
        // Toggles the pane: it is created and shown owned by this form on first use, then hidden
        // or shown on later clicks. _f1aeb_ runs after the try, so it is called even when showing
        // fails.
        if(navigationPane == null)
        {
          navigationPane = new NavigationPane(this);
          navigationPane.Show(this);
        }
        else if(navigationPane.Visible) navigationPane.Hide();
        else navigationPane.Show(this);
      }
      catch{}
      _f1aeb_();
    }

    /// <summary>
    /// A null navigationPane makes Dispose throw, and the catch absorbs it. The field is cleared in
    /// every case, so the next menu click creates a new pane.
    /// </summary>
    public void CloseOverviewWindow()
    {
      // close the overview window
      try { navigationPane.Dispose(); }
      catch{}
      navigationPane = null;
      _f1aeb_();
    }

    private void  MenuItemCloseFile_Click(object sender, System.EventArgs e)
    {
      if(_f1aca_ != null)
        try
        {
          FTCircuit cir = _f1aca_._fdac_;
          if(cir != null)
          {
            // sheet must be closed for all windows showing the same circuit
            DrawingView[] list = DrawingViews.ToArray();
            foreach(DrawingView wnd in list)
            if(wnd._fdac_ == cir) wnd.Close();
          }
        }
        catch{}
    }

    // Close all windows: every drawing window closes as Close drawing closes the active drawing's (each asks to save its changed drawing).
    private void MenuItemCloseAllWindows_Click(object sender, System.EventArgs e)
    {
      try
      {
        // The array copy is needed for the same reason as in MenuItemCloseFile_Click. An exception
        // from one Close ends the loop, and the windows after it stay open.
        foreach(DrawingView wnd in DrawingViews.ToArray())
          wnd.Close();
      }
      catch{}
    }

    /// <summary>
    /// Runs the edit pattern described above around DrawingView.AlignSelection for the given edge
    /// or center. The handlers below each pass one value of _f10f4_.
    /// </summary>
    private void AlignSelection(DrawingView._f10f4_ type)
    {
      if (_f1aca_ != null)
      {
        // deselect elements
        _f1aca_._f10e3_();

        // undo list
        _f1aca_._fdac_._f2fb2_();
        try
        {
          if (!_f1aca_.AlignSelection(type)) _f1aca_._fdac_._f3012_();
          _f1aeb_();
        }
        catch { _f1aca_._fdac_._f3012_(); }
      }
    }

    public void  MenuItemAlignLeft_Click(object sender, System.EventArgs e) { AlignSelection(DrawingView._f10f4_.Left); }
    public void  MenuItemAlignHCenter_Click(object sender, System.EventArgs e) { AlignSelection(DrawingView._f10f4_._e50_); }
    public void  MenuItemAlignRight_Click(object sender, System.EventArgs e) { AlignSelection(DrawingView._f10f4_.Right); }
    public void  MenuItemAlignTop_Click(object sender, System.EventArgs e) { AlignSelection(DrawingView._f10f4_.Top); }
    public void  MenuItemAlignVCenter_Click(object sender, System.EventArgs e) { AlignSelection(DrawingView._f10f4_._e4f_); }
    public void  MenuItemAlignBottom_Click(object sender, System.EventArgs e) { AlignSelection(DrawingView._f10f4_.Bottom); }

    public void MenuItemGroup_Click(object sender, System.EventArgs e)
    {
      if (_f1aca_ != null)
      {
        // deselect elements
        _f1aca_._f10e3_();

        // undo list
        _f1aca_._fdac_._f2fb2_();
        try
        {
          // The three boolean arguments match the macro command except the second, which is false
          // here and true in MenuItemCreateMacro_Click.
          if (!_f1aca_.GroupSelectedObjects(false, false, false)) _f1aca_._fdac_._f3012_();
          _f1aeb_();
        }
        catch { _f1aca_._fdac_._f3012_(); }
      }
    }

    public void MenuItemUngroup_Click(object sender, System.EventArgs e)
    {
      if (_f1aca_ != null)
      {
        // deselect elements
        _f1aca_._f10e3_();

        // undo list
        _f1aca_._fdac_._f2fb2_();
        try
        {
          // Ungroup passes false and true to UngroupSelectedObjects and follows the same pattern
          // of calling _f3012_ on false or on an exception.
          if (!_f1aca_.UngroupSelectedObjects(false, true)) _f1aca_._fdac_._f3012_();
          _f1aeb_();
        }
        catch { _f1aca_._fdac_._f3012_(); }
      }
    }

    public void MenuItemCreateMacro_Click(object sender, System.EventArgs e)
    {
      if (_f1aca_ != null)
      {
        // deselect elements
        _f1aca_._f10e3_();

        // undo list
        _f1aca_._fdac_._f2fb2_();
        try
        {
          if (!_f1aca_.GroupSelectedObjects(false, true, false)) _f1aca_._fdac_._f3012_();
          _f1aeb_();
        }
        catch { _f1aca_._fdac_._f3012_(); }
      }
    }

    /// <summary>
    /// Does nothing for a null project. UpdateAutomaticData runs first so the cleanup works on
    /// current data. Each page that prj.CleanUpProject reports removed has its editor windows
    /// closed by file name.
    /// </summary>
    public void CleanUpProject(FTProject prj, bool remove_empty_pages)
    {
      try
      {
        // remove pages for undef-symbols
        if (prj != null)
        {
          // create list of components
          UpdateAutomaticData(prj, null);

          // remove empty pages
          try
          {
            List<FTCircuit> removed_pages;
            if (prj.CleanUpProject(remove_empty_pages, out removed_pages) && removed_pages != null)
              foreach (FTCircuit cir in removed_pages)
                CloseEditorWindows(cir.file_name);
          }
          catch { }

          // renumber pages and repaint frame
          _f1d74_(prj);
          _f1aeb_();
        }
      }
      catch { }
    }
    /// <summary>
    /// Menu entry point for the valve-terminal command; it runs the full interactive path with
    /// check_only false.
    /// </summary>
    public void _f1dfd_(object sender, System.EventArgs e) { ConfigureValveTerminal(false); }

    /// <summary>
    /// With check_only true, returns whether the resolved component has a part number and at least
    /// one ident code, without showing any dialog or changing the selection. Otherwise it shows the
    /// codes dialog and applies the result through _f1dff_. It returns false when the gate fails, a
    /// step is refused, or no single component can be resolved.
    /// </summary>
    private bool ConfigureValveTerminal(bool check_only)
    {
      // check if editable symbol
      try
      {
        // Exceptions in these two checks are ignored, and processing continues as if both had
        // passed.
        if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7)) return false;
        if (_f1aca_._fdac_._f2f45_) return false;
      }
      catch { }

      // if the drawing could contain symbols that are not combined to groups, we ask to do it
      // this is required to prevent that symbols are mis-identified, if DKIs are missing
      if (!check_only && CombineSymbolGroups(true))
      {
        // Only a Yes answer continues, and the real combine with false must then succeed. Any
        // other outcome stops before the selection is touched.
        if (_fd00_(SharedResources.TransProg("~QuestionCombineSymbolsBeforeConfigure").Replace("|", Environment.NewLine), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
          return false;
        if (!CombineSymbolGroups(false)) return false;
      }

      // get the required information for the valve terminal and update 
      try
      {
        // get project of actual page
        FTProject prj = _f1456_(_f1aca_._fdac_);
        if (prj == null) return false;

        // invert the selection of the page
        if (!check_only) _f1aca_._f10e3_();
        // The _f2f44_(false) call here is matched by _f2f46_ in the outer finally, so it is undone
        // on every exit path.
        _f1aca_._fdac_._f2f44_(false);

        // get identification codes from element, group, circuit or project
        FTCircuit.ComponentList<FTComponent> list = _f1aca_._fdac_._f3318_(-1);
        FTComponent cmp = null;
        FTComponent group = null;
        FTCircuit vt_container = null;

        // there is only one valve terminal selected
        if (list.Count == 1) cmp = list[0];

        // check valve terminal companion
        else if (prj != null && prj._f2e71_(_f1aca_._fdac_))
        {
          // In this branch the target is found through selected group members that carry a
          // positive _f14d8_. That number is looked up in the project, and the result is used only
          // if its circuit has _f2db1_ set. If two members lead to different components, the
          // command returns false.
          foreach (FTComponent element in list)
            if (element.GroupParent != null && element.GroupParent.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected &&
             element.group_members == null && element._f34d7_._f14d8_ > 0)
            {
              FTCircuit cir;
              FTComponent vc = prj.FindComponent(element._f34d7_._f14d8_, out cir);
              if (vc != null && cir._f2db1_)
              {
                if (cmp != null && vc != cmp) return false;
                cmp = vc;
                group = element._f399d_();
                vt_container = cir;
              }
            }
        }

        // a symbol with filled DKI is selected
        if (cmp == null)
        {
          // The fallback takes an unattached component whose _f14d8_ is below 1. More than one
          // distinct match counts as ambiguous, and the command returns false.
          vt_container = null;
          foreach (FTComponent element in list)
            if (element.attached_object == null && element.ClassType == FTObject.ObjectType.Component && element._f34d7_._f14d8_ < 1)
            {
              if (cmp != null && element != cmp) return false;
              cmp = element;
              group = element._f399d_();
            }
        }

        if (cmp != null)
        {
          // select a symbol with filled DKI
          string curr_dir = Directory.GetCurrentDirectory();
          try
          {
            // get DKI of the symbol
            string ident_code1 = cmp.DKI.GetAttributeValue(FTConst.DKIIdentCode1);
            string ident_code2 = cmp.DKI.GetAttributeValue(FTConst.DKIIdentCode2);
            string part_nr = cmp.DKI.part_nr;
            if (check_only) return !String.IsNullOrEmpty(part_nr) && (!String.IsNullOrEmpty(ident_code1) || !String.IsNullOrEmpty(ident_code2));

            _f1aca_._fdac_._ff61_();
            if (group != null) group.SetStateNoRecursion(FTComponent.ComponentGraphics.DrawState.Selected);
            else
              if (cmp != null)
                if (cmp.GroupParent != null)
                {
                  group = cmp._f399d_();
                  group.SetStateNoRecursion(FTComponent.ComponentGraphics.DrawState.Selected);
                }
                else cmp.SelectObject();

            if (vt_container != null) vt_container._f2f44_(false);

            // Stored values come from the symbol; used values are the working copies. Cancel
            // returns true without applying anything, while the finally blocks still run. A dialog
            // closed without configureChosen takes the used values and leaves the loop to apply
            // them.
            for (; ; )
            {
              ValveTerminalCodesDialog dlg = new ValveTerminalCodesDialog();
              dlg.StoredIdentCode1 = cmp.DKI.GetAttributeValue(FTConst.DKIIdentCode1);
              dlg.StoredIdentCode2 = cmp.DKI.GetAttributeValue(FTConst.DKIIdentCode2);
              dlg.StoredPartNumber = cmp.DKI.part_nr;
              dlg.UsedIdentCode1 = ident_code1;
              dlg.UsedIdentCode2 = ident_code2;
              dlg.UsedPartNumber = part_nr;
              if (dlg.ShowDialog() != DialogResult.OK) return true;
              if (!dlg.configureChosen)
              {
                ident_code1 = dlg.UsedIdentCode1;
                ident_code2 = dlg.UsedIdentCode2;
                part_nr = dlg.UsedPartNumber;
                break;
              }
              else
              {
                // switch to FluidDraw working directory
                Directory.SetCurrentDirectory(SharedResources.bin_path);

                // retrieve DKI by call to the Web-Service
                ValdeVan.FluidTools.Network.CamosRequest request = new ValdeVan.FluidTools.Network.CamosRequest();
                request.PartNumber = dlg.UsedPartNumber;
                request.IdentCode1 = dlg.UsedIdentCode1;
                request.IdentCode2 = dlg.UsedIdentCode2;
                // Only the first two characters of the program language are sent. A shorter string
                // throws here, and the catch ends the command.
                request.InterfaceLanguage = SharedResources.language_program.Substring(0, 2);
                CamosChromiumWebControl web_control = new CamosChromiumWebControl();

                // launch the Camos host dialog
                using (ValdeVan.FluidTools.Network.CamosHostDialog host_dialog = new ValdeVan.FluidTools.Network.CamosHostDialog(request, web_control, SharedResources.TransProg("~MenuItemConfigureValveTerminal").TrimEnd(new char[] { '.' })))
                {
                  host_dialog.StartPosition = FormStartPosition.CenterScreen;
                  // On OK the web result replaces the working values. Either way the loop shows
                  // the codes dialog again, now with those values.
                  if (host_dialog.ShowDialog() == DialogResult.OK)
                  {
                    ident_code1 = host_dialog.CamosResult.IdentCode1;
                    ident_code2 = host_dialog.CamosResult.IdentCode2;
                    part_nr = host_dialog.CamosResult.PartNumber;
                    continue;
                  }
                  else continue;
                }
              }
            }

            // process the dialog result
            if (_f1dff_(_f1aca_._fdac_, prj, cmp, vt_container, group, ident_code1, ident_code2, part_nr))
              _f1aca_.InvalidateAllViews(false);
            else
              _fd00_(SharedResources.TransProg("~MessageOperationAborted"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          catch { }
          finally
          {
            Directory.SetCurrentDirectory(curr_dir);
            // Matches the _f2f44_ call on vt_container above.
            if (vt_container != null) vt_container._f2f46_();
          }

          // done
          return true;
        }
      }
      catch { }
      finally
      {
        if (_f1aca_ != null) _f1aca_._fdac_._f2f46_();
      }
      return false;
    }

    #endregion
    /// <summary>
    /// Null until first shown and again after CloseOverviewWindow; the repaint methods check for
    /// this before using it.
    /// </summary>
    private NavigationPane navigationPane;
    /// <summary>
    /// Set to true by FormClosing, both on the _f1aa5_ early return and once the close is
    /// confirmed.
    /// </summary>
    public bool _f1aa4_;
  }
}
