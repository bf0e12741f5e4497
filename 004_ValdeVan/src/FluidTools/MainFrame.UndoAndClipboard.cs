using ValdeVan.FluidTools.FlexList.Adapter;
using GalriVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Options = GalriVia.Options;
using ChildFrame = FluidTools.DrawingView;

namespace FluidTools
{
  public partial class MainFrame : Form
  {
    /// <summary>
    /// Undoes or redoes one step of circ. When the common undo stack option is on, every other
    /// drawing of the project that holds the same step ID is moved along with it. Without that
    /// option, only circ changes.
    /// </summary>
    private void ActionUndo(FTCircuit circ, int level, MainFrame.UndoRedoAction action)
    {
      try
      {
        FTProject prj = ProjectForCircuit(circ);

        string path = prj != null ? Path.GetDirectoryName(prj.file_name) : null;
        bool flag = false;
        List<FTCircuit> ftCircuitList1 = new List<FTCircuit>();
        List<FTCircuit> ftCircuitList2 = new List<FTCircuit>() { circ };
        FTCircuit tagCircuit = null;
        Dictionary<long, FTCircuit> dictionary = new Dictionary<long, FTCircuit>();

        if (prj != null && prj.opened != null && Options.Use1.CommonUndoStack.Value)
        {
          long old_id = circ.GetCircuitID(level);
          List<FTCircuit> ftCircuitList3 = prj.GetCircuitList();
          foreach (FTCircuit circ1 in ftCircuitList3)
          {
            // Drawings that have unsaved edits of their own (changed2), and circ itself, are left
            // out here. circ is handled by the level check further down.
            if (circ1 != circ) // (changed2, another model's flag for a page's own unsaved edits: no twin)
            {
              // SetChangedState(false) and RestoreChangedState below bracket the undo, so that
              // replaying history does not count as a fresh edit of that drawing.
              // (the undo step keeps the page's changed flag, _f2f47_ restores it)
              try
              {
                FTProject prj2 = null;
                FTTreeNode folder = null;
                if (action == MainFrame.UndoRedoAction.Undo)
                {
                  // A negative index means this drawing took no part in the step, so it is left
                  // untouched.
                  int retval = circ1.IndexForCircuitID(old_id);
                  if (retval >= 0)
                  {
                    ftCircuitList2.Add(circ1);
                    if (prj != null && prj.opened != null)
                    {
                      // UndoActionAt may replace the project tree through ref prj2, so it gets a
                      // clone of the opened folder instead of the live one.
                      folder = prj.opened;
                    }
                    if (folder != null)
                    {
                      prj2 = new FTProject(folder.Clone(false));
                    }
                    bool map_changed;
                    bool do_it_now;
                    if (circ1.UndoActionAt(retval, path, ref prj2, out map_changed, out do_it_now) >= 0)
                    {
                      if (map_changed)
                      {
                        flag = true;
                      }
                      // When do_it_now is set, the drawing is kept until DocumentSetChanged has
                      // run for it and is closed in the batch further down. Otherwise it is closed
                      // by ID right away.
                      if (do_it_now)
                        ftCircuitList1.Add(circ1);
#if OTHER_VERSION // closing a project page (FTProject.CloseCircuitByID/CloseCircuit): Core001 found no twin
                      else
                        prj.CloseCircuitByID(circ1);                      
#endif
                    }
                  }
                }
                else
                {
                  int index = circ1.RedoIndexForCircuitID(old_id);
                  if (index >= 0)
                  {
                    ftCircuitList2.Add(circ1);
                    // The ID of the step before the redo index is recorded. Further down, the
                    // drawing that circ was linked from can then be found and shown after the
                    // redo.
                    long retval = circ1.GetCircuitID(index - 1);
                    dictionary[retval] = circ1;
                    if (prj != null && prj.opened != null)
                    {
                      folder = prj.opened;
                    }
                    if (folder != null)
                    {
                      prj2 = new FTProject(folder.Clone(false));
                    }
                    bool map_changed;
                    bool do_it_now;
                    if (circ1.RedoActionAt(index, path, ref prj2, out map_changed, out do_it_now) >= 0)
                    {
                      if (map_changed)
                      {
                        flag = true;
                      }
                      if (do_it_now)
                      {
                        ftCircuitList1.Add(circ1);
                      }
#if OTHER_VERSION
                      else
                        prj.CloseCircuitByID(circ1);
#endif

                    }
                  }
                }
              }
              catch
              {
              }
              circ1._f2f47_();
              InvalidateAllViews(circ1, false);
            }
          }
        }
        // Undo needs a level of 0 or more. Redo needs a level below CircuitCount, because it
        // replays level + 1.
        if (action == MainFrame.UndoRedoAction.Undo && level >= 0 || action == MainFrame.UndoRedoAction.Redo && level < circ.CircuitCount)
        {
          // (the undo step keeps the page's changed flag, _f2f47_ restores it)
          FTProject prj2 = null;
          FTTreeNode folder = null;
          if (prj != null && prj.opened != null)
          {
            folder = prj.opened;
          }
          if (folder != null)
          {
            prj2 = new FTProject(folder.Clone(false));
          }
          if (action == MainFrame.UndoRedoAction.Undo)
          {
            bool map_changed;
            bool do_it_now;
            circ.UndoActionAt(level, path, ref prj2, out map_changed, out do_it_now);
            if (map_changed)
            {
              flag = true;
            }
            if (do_it_now)
            {
              ftCircuitList1.Add(circ);
            }
#if OTHER_VERSION
            else if (prj != null)
            {
              prj.CloseCircuitByID(circ);
            }
#endif
          }
          else
          {
            long circuitId = circ.LinkedFromCircuitID;
            // When a drawing in the shared redo set carries the ID that circ was linked from, that
            // drawing is shown instead of circ.
            if (circuitId > 0L && dictionary.ContainsKey(circuitId))
            {
              tagCircuit = dictionary[circuitId];
            }
            bool map_changed;
            bool do_it_now = false;
            circ.RedoActionAt(level + 1, path, ref prj2, out map_changed, out do_it_now);
            if (map_changed)
            {
              flag = true;
            }
            if (do_it_now)
              ftCircuitList1.Add(circ);
#if OTHER_VERSION
            else if (prj != null)
              prj.CloseCircuitByID(circ);
#endif
          }
          // Only the main step's copy of the tree is written back into prj.opened. The copies made
          // inside the loop above are not applied.
          if (prj2 != null && prj2.opened != null)
          {
            try
            {
              if (folder != null)
              {
                prj.opened.Circuits = prj2.opened.Circuits;

                _f1a93_.UpdateFileOverview(prj);
              }
              foreach (FTProject project in libraryWindow.GetProjects())
                libraryWindow.RedrawNetList();
            }
            catch
            {
            }
          }
          circ._f2f47_();
          try
          {
            if (tagCircuit == null)
            {
              tagCircuit = circ;
            }
            if (tagCircuit != null)
            {
              // A drawing is loaded only when it is not already in the active window, so the view
              // the user is on does not reload for no reason.
              if (_f1aca_ == null || tagCircuit != _f1aca_.Circuit)              
              {
                bool new_file_created;
                OpenDocument(tagCircuit.file_name, out new_file_created, false, false, prj);
              }
            }
          }
          catch
          {
          }
          if (_f1aca_ != null)
          {
            _f1aca_._fe72_();
            RefreshStatusBar();
          }         
          // ResetChangedState runs only after the views have been refreshed.
          circ.ResetChangedFlag();
          if (prj != null && prj.opened != null)
          {
            prj.SetChangedFlag(circ);
#if OTHER_VERSION // the page map of another model (FTProject.IsPageMapEnabled/MapAlgorithmOptions/MapCircuit, PageMapAdapter, FTCircuit.PageMapTagTable/page_map_changed, FTComponent.IsMapped): no twin
            try
            {
              List<FTCircuit> collection2;
              // Every drawing that takes part in the page map is marked changed, but only when
              // some step reported map_changed.
              if (flag && prj.IsPageMapEnabled(true, out collection2) && collection2 != null)
              {
                foreach (FTCircuit circuit in collection2)
                {
                  DocumentSetChanged(circuit.file_name);
                }
              }
            }
            catch
            {
            }
#endif
            try
            {
              // All documents are marked changed first and closed afterwards. The file overview is
              // rebuilt once at the end, not once per drawing.
              if (ftCircuitList1.Count > 0)
              {                
                foreach (FTCircuit mainCircuit in ftCircuitList1)
                {
                  DocumentSetChanged(mainCircuit.file_name);
                }
#if OTHER_VERSION
                foreach (FTCircuit mainCircuit in ftCircuitList1)
                {
                  prj.CloseCircuit(mainCircuit);
                }
#endif
                _f1a93_.UpdateFileOverview(prj);
              }
            }
            catch
            {
            }
#if OTHER_VERSION // the page map (see above): no twin
            try
            {
              if (prj.MapAlgorithmOptions != null && prj.MapAlgorithmOptions.PageMapEnabled)
              {
                // lineList is declared outside the loop, so the lines gathered in each drawing
                // stay in it when the next drawing is mapped.
                List<FTLine> lineList = new List<FTLine>();
                foreach (FTCircuit circuit1 in ftCircuitList2)
                {
                  circuit1.SetChangedState(false);
                  // When the project's tag column name differs from the one the drawing stored,
                  // table columns are renamed and the old attribute is renamed to the new name.
                  // Its value is cleared either way, so that MapCircuit can fill it in again.
                  string old_tag_table = circuit1.PageMapTagTable;
                  string tag_table = prj.MapAlgorithmOptions.TabelLink;
                  if (!string.IsNullOrEmpty(tag_table))
                  {
                    foreach (FTComponent component in circuit1.Components)
                    {
                      if (old_tag_table != tag_table && component.ObjType == FTObject.ObjectType.Table && (component.GraphProps.text_box != null && component.GraphProps.text_box.Table != null))
                        component.GraphProps.text_box.Table.Columns.Rename(old_tag_table, tag_table);
                      if (component.IsMapped)
                      {
                        // Only top-level components (ParentID below 1) have their own tag
                        // attribute cleared. The connected lines of every mapped component are
                        // cleared as well.
                        if (component.ParentID < 1L)
                        {
                          FTComponent.ComponentAttribute attribute1 = component.FindAttribute(tag_table);
                          if (attribute1 != null)
                            attribute1.value = "";
                          else if (!string.IsNullOrEmpty(old_tag_table) && old_tag_table != tag_table)
                          {
                            FTComponent.ComponentAttribute attribute2 = component.FindAttribute(old_tag_table);
                            if (attribute2 != null)
                            {
                              attribute2.name = tag_table;
                              attribute2.value = "";
                            }
                          }
                        }
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                          if (connector.line != null)
                          {
                            lineList.Add(connector.line);
                            FTComponent.ComponentAttribute attribute1 = connector.line.FindAttribute(tag_table);
                            if (attribute1 != null)
                              attribute1.value = "";
                            else if (!string.IsNullOrEmpty(old_tag_table) && old_tag_table != tag_table)
                            {
                              FTComponent.ComponentAttribute attribute2 = connector.line.FindAttribute(old_tag_table);
                              if (attribute2 != null)
                              {
                                attribute2.name = tag_table;
                                attribute2.value = "";
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                  // page_map_changed is set only when MapCircuit reports a change. SetChangedFlag
                  // is still called for every drawing in ftCircuitList2.
                  if (prj.MapCircuit(circuit1.Components, lineList, new PageMapAdapter().CreateRenamer(prj)))
                  {
                    circuit1.page_map_changed = true;
                  }
                  circuit1.SetChangedFlag();
                  circuit1.RestoreChangedState();
                }
              }
            }
            catch
            {
            }
#endif
          }
          InvalidateAllViews(circ, false);
        }
        UpdateAppState();
      }
      catch
      {
      }
    }

    private void MenuItemProjectUndo_Click(object sender, EventArgs e)
    {
      try
      {
        // The project menu entry acts like the first entry of the undo drop-down, which holds the
        // most recent step.
        ToolStripItem menu_item = ((ToolStripSplitButton)ToolStripSplitButtonUndo).DropDownItems[0];
        ActionUndo_Click(menu_item, new EventArgs());
      }
      catch
      {
      }
    }

    private void MenuItemProjectRedo_Click(object sender, EventArgs e)
    {
      try
      {
        ToolStripItem menu_item = ((ToolStripSplitButton)ToolStripSplitButtonRedo).DropDownItems[0];
        ActionRedo_Click(menu_item, new EventArgs());
      }
      catch
      {
      }
    }

    /// <summary>
    /// Open child windows are searched first, then the drawings of every opened project. The result
    /// is null when no ID matches.
    /// </summary>
    public FTCircuit CircuitFromID(long circuitId)
    {
      try
      {
        foreach (ChildFrame form in DrawingViews)
        {
          if (form.Circuit != null && form.Circuit.ID == circuitId)
          {
            return form.Circuit;
          }
        }
      }
      catch
      {
      }
      try
      {
        foreach (FTProject proj in Projects)
        {
          if (proj.circuit_tree != null)
          {
            foreach (FTCircuit circ in proj.circuit_tree)
            {
              if (circ.ID == circuitId)
              {
                return circ;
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

    private void ActionUndo_Click(object sender, EventArgs e)
    {
      try
      {
        // Undo menu items carry "level" or "level;circuitID" in their Name. If the ID part fails
        // to parse, the active window's drawing is used instead.
        string[] strs = ((ToolStripItem)sender).Name.Split(new Char[] { ';' });
        // A Name that is not a number throws here, and the outer catch then ignores the click.
        int undoLevel = int.Parse(strs[0]);
        FTCircuit circ = _f1aca_.Circuit;
        try
        {
          if (strs.Length > 1)
          {
            long circuitId = long.Parse(strs[1]);
            circ = CircuitFromID(circuitId);
          }
        }
        catch
        {
        }
        ActionUndo(circ, undoLevel);
      }
      catch
      {
      }
    }

    private void ActionRedo_Click(object sender, EventArgs e)
    {
      try
      {
        // Same Name format as ActionUndo_Click: "level" or "level;circuitID".
        string[] strs = ((ToolStripItem)sender).Name.Split(new Char[] { ';' });
        int undoLevel = int.Parse(strs[0]);
        FTCircuit circ = _f1aca_.Circuit;
        try
        {
          if (strs.Length > 1)
          {
            long circuitId = long.Parse(strs[1]);
            circ = CircuitFromID(circuitId);
          }
        }
        catch
        {
        }
        ActionRedo(circ, undoLevel);
      }
      catch
      {
      }
    }

    private void MainFrame_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        // While either of these dialogs is open, key presses are not passed to the drawing.
        if (_f1a94_ != null && _f1a94_.IsOpen)
          return;
        if (libraryWindow != null && libraryWindow.IsOpen)
          return;
        if (_f1aca_ != null)
        {
          _f1aca_.FetchKeyPressEvent(sender, e);
        }
      }
      catch
      {
      }
    }

    private void childMDI_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (_f1aca_ != null)
      {
        try
        {
          _f1aca_.FetchKeyPressEvent(sender, e);
        }
        catch
        {
        }
      }
    }

    private void panelObjectTree_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (_f1aca_ != null)
      {
        try
        {
          _f1aca_.FetchKeyPressEvent(sender, e);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Slides a side panel closed (width below 1) or open, over about 200 ms. _f1d00_ stays true
    /// throughout, so the resize handler does not store the in-between widths.
    /// </summary>
    private void PanelShow(int width, Panel panel)
    {
      int width1 = 0;
      if (panel == _f3cd_)
        width1 = _f1b6a_;
      if (panel == _fd08_)
        width1 = _f1b6b_;
      DateTime utcNow = DateTime.UtcNow;
      TimeSpan timeOfDay = utcNow.TimeOfDay;
      double totalMilliseconds1 = timeOfDay.TotalMilliseconds;
      _f1d00_ = true;
      if (width < 1)
      {
        if (panel.Width > 1)
        {
          // The width is saved before closing, so the next opening returns to it; a panel 1 pixel wide is already
          // closed, and its saved width stays.
          if (panel == _f3cd_)
            _f1b6a_ = panel.Width;
          if (panel == _fd08_)
            _f1b6b_ = panel.Width;
          // The panel narrows to 1 pixel, as a drag of its divider does: X has no window 0 pixels wide, and Mono
          // takes the 1 pixel it gets for a docked form of width 0 for a user's resize of that form.
          for (; panel.Width > 1; this.Update())
          {
            double num1 = width1;
            utcNow = DateTime.UtcNow;
            TimeSpan timeOfDay1 = utcNow.TimeOfDay;
            double totalMilliseconds2 = timeOfDay1.TotalMilliseconds;
            double totalMilliseconds3 = totalMilliseconds2 - totalMilliseconds1;
            double num2 = (double)width1;
            // The width shrinks linearly from the saved width. For example, with a saved width of
            // 300, after 100 ms the width is 300 - 100 * 300 / 200 = 150, and after 200 ms it
            // reaches 1.
            int num3 = (int)(num1 - totalMilliseconds3 * num2 / 200.0);
            if (num3 < 1)
              num3 = 1;
            panel.Width = num3;
            panel.Update();
          }
        }
        panel.Visible = false;
        if (panel == _f3cd_)
          buttonClosePanel.Hide();
        if (panel == _fd08_)
          buttonPageDivider.Hide();
      }
      else
      {
        panel.Visible = true;
        // The panel grows to the saved width and is then set to the requested width. When the
        // saved width is 0, this loop does not run and the panel jumps straight to the requested
        // width.
        while (panel.Width < width1)
        {
          utcNow = DateTime.UtcNow;
          TimeSpan timeOfDay1 = utcNow.TimeOfDay;
          int num1 = (int)((timeOfDay1.TotalMilliseconds - totalMilliseconds1) * width1 / 200.0);
          if (num1 > width1)
            num1 = width1;
          panel.Width = num1;
          panel.Update();
          this.Update();
        }
        if (panel == _f3cd_)
        {
          panel.Width = _f1b6a_ = width;
          buttonClosePanel.Show();
        }
        if (panel == _fd08_)
        {
          panel.Width = _f1b6b_ = width;
          buttonPageDivider.Show();
        }
      }
      _f1d00_ = false;
    }

    /// <summary>
    /// Keeps counting up until a name is found that is not in dont_check (case-insensitive), is not
    /// an existing file, is not open in a window and is not in any opened project. The file check
    /// applies only when dir is given. There is no upper limit on the count. Example: prefix
    /// "noname" with ext ".circ" gives "noname1.circ", then "noname2.circ", and so on.
    /// </summary>
    public string UniqueFileName(string prefix, string ext, string dir, bool random_filename, List<string> dont_check)
    {
      int num = 1;
      if (random_filename)
      {
        // With random_filename set, counting starts at a random number, which lowers the chance of
        // clashing with names that cannot be checked on disk.
        num = _f1d03_.Next(1, 9999999);
      }
      while (true)
      {
        string str = prefix + num.ToString() + "." + ext.TrimStart(new char[] { '.' });
        if (!string.IsNullOrEmpty(dir))
        {
          str = Path.Combine(dir, str);
        }
        if (dont_check == null || !dont_check.Contains(str, StringComparer.OrdinalIgnoreCase))
        {
          if (string.IsNullOrEmpty(dir) || !File.Exists(str))
          {
            if (FindFormForCircuit(str) == null)
            {
              bool flag = true;
              foreach (FTProject project in Projects)
              {
                if (project.circuit_tree != null && CircuitFileExists(project, str))
                {
                  flag = false;
                  break;
                }
              }
              if (flag)
              {
                return str;
              }
            }
          }
        }
        ++num;
      }
    }

    public string UniqueFileName(string prefix, string dir)
    {
      // Without a directory nothing can be checked on disk, so the count starts at a random
      // number.
      return this.UniqueFileName(prefix, "circ", dir, string.IsNullOrEmpty(dir),new List<string>());
    }

    public static string ResolveUserDir(string path)
    {
      try
      {
        if (!string.IsNullOrEmpty(path))
        {
          // Only the exact lowercase text "%username%" is replaced. The directory is created when
          // it is missing. On any failure the input path is returned unchanged.
          string fullPath = Path.GetFullPath(path.Replace("%username%", Environment.UserName));
          if (!Directory.Exists(fullPath))
            Directory.CreateDirectory(fullPath);
          return fullPath;
        }
      }
      catch
      {
      }
      return path;
    }

    private void MenuItemWindowTileHorizontal_Click(object sender, EventArgs e)
    {
      LayoutMdi(MdiLayout.TileHorizontal);
    }

    private void MenuItemWindowTileVertical_Click(object sender, EventArgs e)
    {
      LayoutMdi(MdiLayout.TileVertical);
    }

    private void MenuItemWindowCascade_Click(object sender, EventArgs e)
    {
      LayoutMdi(MdiLayout.Cascade);
    }

    private void MenuItemProjectNew_Click(object sender, EventArgs e)
    {
      if (!Options.Use1.EnableSingleCircFileCreation.Value)
      {
        NewWindowCircuitAndLink_Click(sender, e);
      }
      else
      {
        DialogResult result = DialogResult.No;
        FTProject prj = _f1a5f_;
        if (prj != null && prj.opened != null)
        {
          result = this.ShowProblemMessageAnonymous(SharedResources.TransProg("~QuestionAddNewFileToProject") + System.Environment.NewLine + "'" + prj.file_name + "'", AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
        }                
        if (result == System.Windows.Forms.DialogResult.Cancel)
          return;
        else if (result == System.Windows.Forms.DialogResult.Yes)
        {
          NewWindowCircuitAndLink_Click(sender, e);
        }
        else
          CreateNewFormCircuitOnly(null);
      }
    }

    public FTCircuit CreateNewFormCircuitOnly(FTProject Project)
    {
      try
      {
        ChildFrame childFrame1 = null;
        FTCircuit ftCircuit = new FTCircuit(this._f132f_);
        childFrame1 = new ChildFrame(this, ftCircuit);
        this.DrawingViews.Add(childFrame1);
        childFrame1.InitializeView();
        if (childFrame1.Circuit != null)
        {
          // The file name is chosen before the project-independent options are copied in. The
          // description further down is taken from that file name.
          string projectPath = System.IO.Directory.GetCurrentDirectory();
          try
          {
            if (Project != null)
              projectPath = System.IO.Path.GetDirectoryName(Project.file_name);
          }
          catch
          {
          }
          if (Project != null && Project._f1e63_)
            childFrame1.Circuit.file_name = Project.GenerateFileName();
          else
            childFrame1.Circuit.file_name = UniqueFileName("noname", projectPath);
          // A drawing that belongs to a project takes its options from the project. A stand-alone
          // drawing copies the global defaults, unless the program runs in printing-only mode.
#if OTHER_VERSION // a page's options taken over from its project, the printing-only mode and the default grid/designation/signal formats of another model (FTCircuit.CircuitOptions/grid_width/DesignationFormats/SignalNameFormat/ConnectingLines*, UserOptions.PrintingOnly): no twin
          if (Project != null)
            childFrame1.Circuit.CircuitOptions.CircuitOptionsOverwrittenByProject = true;
          else if (!this._f1aa9_.PrintingOnly)
          {
            childFrame1.Circuit.grid_width = GalriVia.SharedResources.grid_width;
            if (SharedResources.Have(SharedResources.FeatureIDs.CustomLanguages))
            {
              childFrame1.Circuit.DesignationFormats = new GalriVia.DesignationFormat(true);
              childFrame1.Circuit.SignalNameFormat = GalriVia.SharedResources.SignalNameFormat;
              childFrame1.Circuit.ConnectingLinesDirection = GalriVia.SharedResources.ConnectingLinesDirection;
              childFrame1.Circuit.ConnectingLinesSorting = GalriVia.SharedResources.ConnectingLinesSorting;
              childFrame1.Circuit.ConnectingLinesSorting2 = GalriVia.SharedResources.ConnectingLinesSorting2;
            }
          }
#endif
          childFrame1.SetCaption();
          if (this._f1aca_ != null)
            this._f1aca_.WindowState = FormWindowState.Normal;
          childFrame1.Show();
          childFrame1.WindowState = FormWindowState.Maximized;
        }
        else
        {
          childFrame1.SetCaption();
          if (this._f1aca_ != null)
            this._f1aca_.WindowState = FormWindowState.Normal;
          childFrame1.Show();
          childFrame1.WindowState = FormWindowState.Maximized;
        }
        childFrame1.Circuit.description = System.IO.Path.GetFileNameWithoutExtension(childFrame1.Circuit.file_name);
        UpdateWindowList();
        return childFrame1.Circuit;
      }
      catch (Exception ex)
      {
        this.ShowProblemMessageAnonymous(ex.Message);
      }
      return null;
    }

    private void btnPanelClose_MouseMove(object sender, MouseEventArgs e)
    {
      if (_fdb7_)
      {
        if (sender == this.buttonClosePanel)
        {
          // Dragging the close button resizes its panel. The left panel's width is the pointer's X
          // position. The right panel's width is measured from the pointer to the panel's right
          // edge. Either width is at least 1.
          Point point = buttonClosePanel.PointToScreen(e.Location);
          point = this._f3cd_.PointToClient(point);
          _f3cd_.Width = System.Math.Max(1, point.X);
        }
        else if (sender == this.buttonPageDivider)
        {
          Point point = buttonPageDivider.PointToScreen(e.Location);
          point = this.PointToClient(point);
          _fd08_.Width = System.Math.Max(1, _fd08_.Location.X + _fd08_.Width - point.X);
        }
        this.Update();
      }
    }

    private void btnPanelClose_MouseDown(object sender, MouseEventArgs e)
    {
      _fdb7_ = true;
    }

    private void btnPanelClose_MouseUp(object sender, MouseEventArgs e)
    {
      _fdb7_ = false;
    }

    private void panelObjectTree_Resize(object sender, EventArgs e)
    {
      Panel panel = (Panel)sender;
      // Sizes are recorded only while no slide animation is running.
      if (!_f1d00_)
      {
        if (panel == this._f3cd_)
          _f1b6a_ = panel.Width;
        if (panel == this._fd08_)
          _f1b6b_ = panel.Width;
      }
    }

    /// <summary>
    /// Puts the components on the clipboard in several formats at once: circuit XML, a bitmap, an
    /// enhanced metafile and, for a single text or note, plain text. Each format is wrapped on its
    /// own, so if one fails the others are still placed.
    /// </summary>
    public void SetToClipboard(FTCircuit.ComponentList<FTComponent> components, FTCircuit.DrawingLayer[] layers, double factor, bool linked, bool extended, long source_id)
    {
      SetToClipboard(null, components, layers, factor, linked, extended, source_id);
    }

    public void SetToClipboard(
      FTCircuit ref_circ,
      FTCircuit.ComponentList<FTComponent> components,
      FTCircuit.DrawingLayer[] layers,
      double factor,
      bool linked,
      bool extended,
      long source_id)
    {
      try
      {
        if (components == null || components.Count < 1)
          return;
        _f1a8c_ = source_id;
        FTCircuit clip_circuit = new FTCircuit(this._f132f_);
        clip_circuit._f2db5_ = linked;
        clip_circuit._f2db7_ = extended;
        clip_circuit.Components = components;
        clip_circuit.basic_unit = factor;
        if (layers != null)
          clip_circuit.DrawingLayers.Layers = layers;
#if OTHER_VERSION // link positions of linked objects and the draw flags of another model (ComponentGraphics.link_position, FTConnector.GetConnPoint, DrawSettings.Booleans all_layers/selection/linked): no twin
        if (linked)
        {
          foreach (FTComponent component in clip_circuit.Components)
          {
            try
            {
              // double.MinValue in link_position means no link position. A link position is kept
              // only when the connected target component is part of the copied set.
              if (component.GraphProps.link_position.X > double.MinValue)
              {
                bool target_components_found = false;
                foreach (FTConnector connector in component.GetAllConnectors())
                {
                  if (connector.connection != null && connector.component != null)
                  {
                    // Connection point 8, or point 2 on a junction, is treated as the link target.
                    if ((connector.GetConnPoint() == 8 || component.ObjType == FTObject.ObjectType.Junction && connector.GetConnPoint() == 2) && clip_circuit.Components.Contains(connector.connection.component))
                    {
                      target_components_found = true;
                      break;
                    }
                  }
                }
                if (!target_components_found)
                  component.GraphProps.link_position = new PointD(double.MinValue, double.MinValue);
              }
            }
            catch
            {
            }
          }
        }
        FTComponent.ComponentGraphics.DrawSettings.Booleans p1 = new FTComponent.ComponentGraphics.DrawSettings.Booleans(true, true, true, true, true, true, true);
        p1.all_layers = true;
        p1.selection = false;
        p1.linked = linked;
        RectangleD relExtent = clip_circuit.GetRealExtent(p1);
#else
        RectangleD relExtent = clip_circuit.GetRealExtent();
#endif
        DataObject dataObject = new DataObject();
        Metafile metafile3 = (Metafile)null;
        try
        {
          System.Collections.ArrayList arrayList = new System.Collections.ArrayList() { clip_circuit };
          FTProject prj = ProjectForCircuit(ref_circ);
          if (prj != null)
          {
            // For a drawing inside a project, components that belong to other drawings are copied
            // into an extra circuit, which goes onto the clipboard as well.
            FTCircuit new_trunk_circuit = prj.CopyComponentsAcrossCircuits(ref_circ, clip_circuit.Components);
            if (new_trunk_circuit != null)
            {
              arrayList.Add(new_trunk_circuit);
            }
          }
          new XMLInOut(null)
          {
            // Holding Shift changes how CopyCircuitsToClipboard writes the circuits, and it also
            // stops a single text element from being placed as plain text.
            app_name = "FluidDraw Professional"
          }.CopyCircuitsToClipboard(dataObject, arrayList,(System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift);
        }
        catch
        {
        }
        try
        {
          // The bitmap is 2 pixels larger than the extent in each direction, so the edges are not
          // cut off.
          Bitmap image = clip_circuit.GetBitmap(null, (int)relExtent.Width + 2, (int)relExtent.Height + 2, 1.0, true);
          dataObject.SetImage((System.Drawing.Image)image);
        }
        catch
        {
        }
        try
        {
          using (Graphics graphics = this._f1aca_.CreateGraphics())
          {
            metafile3 = new Metafile(graphics.GetHdc(), EmfType.EmfPlusDual, clip_circuit.description);
            graphics.ReleaseHdc();
          }
          using (Graphics graphics = Graphics.FromImage(metafile3))
          {
            graphics.Clear(System.Drawing.Color.White);
            double left = relExtent.Left;
            double top = relExtent.Top;
            clip_circuit.DrawPage(graphics, -1L, new SizeD(left, top), 1.0, false, false, null);
          }
        }
        catch
        {
          metafile3 = null;
        }
        try
        {
          if ((components.Count == 1 && components[0].ObjType == FTObject.ObjectType.Text && (components[0].GraphProps.text_box != null && (Control.ModifierKeys & Keys.Shift) != Keys.Shift)))
          {
            dataObject.SetText(String.Join(System.Environment.NewLine, components[0].GraphProps.text_box.lines));
          }
        }
        catch
        {
        }
        try
        {
          if ((components.Count == 1 && components[0].ObjType == FTObject.ObjectType.Note && components[0].GraphProps.text_box != null))
          {
            dataObject.SetText(String.Join(System.Environment.NewLine, components[0].GraphProps.text_box.lines));
          }
        }
        catch
        {
        }
        // SetDataObject is called with copy = true, so the data remains on the clipboard after the
        // program exits. The metafile is pushed separately after that.
        Clipboard.Clear();
        Clipboard.SetDataObject((System.Object)dataObject, true);
        if (metafile3 != null)
        {
          GalriVia.OS.NativeMethods.PushEnhMetafileToClipboard(this.Handle, metafile3);
        }
      }
      catch
      {
      }
    }

#if OTHER_VERSION // left out: the cut of another model (FTCircuit.GetSelectedComponents/Permissions/Linked/Factor/Extended/CancelUndoStep: no twin); this version cuts in MainFrame.DeleteAndPaste.cs
    public void MenuItemProjectCopy_Click(object sender, EventArgs e)
    {
      if (_f1aca_ != null && _f1aca_.Circuit != null)
      {
        FTCircuit circ = _f1aca_.Circuit;
        SetToClipboard(circ, circ.GetSelectedComponents(true, true), circ.DrawingLayers.Layers, circ.Factor, circ.Linked, circ.Extended, 0L);
      }
    }

    /// <summary>
    /// Despite its name, this always cuts: the selection is copied and then deleted as one undo
    /// step. Read-only drawings and drawings with edit blocked are skipped.
    /// </summary>
    public void CutOrCopyElements(FTCircuit circ)
    {
      if (circ != null)
      {
        if (circ.ReadOnly || (circ.Permissions.Flags & WriteBlockFlags.WBT_NOEDIT) != 0)
        {
          return;
        }
        else
        {
          if (circ != null)
          {
            if (_f1aca_ != null && _f1aca_.Circuit == circ)
            {
              _f1aca_.RefreshView();
            }
            circ.BeginUndoStep();
            try
            {
              FTCircuit.ComponentList<FTComponent> selection = new FTCircuit.ComponentList<FTComponent>();
              if ((selection = circ.GetSelectedComponents(true, true)) != null)
              {
                SetToClipboard(circ, selection, circ.DrawingLayers.Layers, circ.Factor, circ.Linked, circ.Extended, 0L);
                foreach (ChildFrame form in DrawingViews)
                {
                  form.ResetSelection();
                }
                FTProject project = ProjectForCircuit(circ);
                Dictionary<long, long> replacements = AskForMakeNewMainComponent(circ, selection, project,false);
                // The undo step is closed before the deletion, and the deletion is recorded under
                // the same action name. On a null selection or any exception, the step is
                // cancelled.
                circ.EndUndoStep("~ActionCutObjects", true, false, -1L, false, false);
                circ.SetChangedFlag();
                DeleteObjectsProject(circ, selection, project, "~ActionCutObjects");
                if (project != null)
                {
                  project.SetChangedFlag(circ);
                }
                // When main components were replaced, the references to them are remapped after
                // the deletion.
                if (replacements.Count > 0)
                {
                  RemapObjects(circ, project, replacements, selection);
                }
              }
              else
              {
                circ.CancelUndoStep();
              }
            }
            catch
            {
              circ.CancelUndoStep();
            }
            if (_f1aca_ != null && _f1aca_.Circuit == circ)
            {
              _f1aca_.InvalidateAllViews(false);
            }
            UpdateAppState();
          }
        }
      }
    }
#endif

    public void MenuItemDelete_Click(object sender, EventArgs e)
    {
      try
      {
        if (_f1a94_ != null && _f1a94_.IsOpen)
          return;
        if (libraryWindow != null && libraryWindow.IsOpen)
          return;
        if (_f1aca_ != null)
        {
          DeleteAllSelectedObjects(_f1aca_.Circuit);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Removes components from the project's configuration circuit that the given components point
    /// to through refid, when nothing in the opened drawings refers to them any more. Returns true
    /// only when something was removed.
    /// </summary>
    private bool CleanupReferenced(FTCircuit circ, FTCircuit.ComponentList<FTComponent> components, FTProject prj)
    {
      if (components == null || components.Count < 1)
      {
        return false;
      }
      if (prj == null)
      {
        return false;
      }
      FTCircuit ftCircuit = prj._f43b6_(false);
      if (ftCircuit == null)
      {
        return false;
      }
      try
      {
        System.Collections.Generic.HashSet<long> refs = new System.Collections.Generic.HashSet<long>();
        foreach (FTComponent c in components)
        {
          if (c.TagProps.components_refid && c.TagProps.refid > 0)
          {
            refs.Add(c.TagProps.refid);
          }
        }
        if (refs.Count > 0)
        {
          System.Collections.Generic.HashSet<long> all_referenced_components = new System.Collections.Generic.HashSet<long>();
          foreach (FTCircuit cis in prj.opened)
          {
            foreach (FTComponent c in cis.Components)
            {
              FTComponent c2 = c;
              // visited stops reference chains that loop back on themselves.
              System.Collections.Generic.HashSet<long> visited = new System.Collections.Generic.HashSet<long>();
              while (c2 != null)
              {
                if (!c2.TagProps.components_refid || c2.TagProps.refid <= 0 || visited.Contains(c2.ID))
                {
                  break;
                }
                visited.Add(c2.ID);
                all_referenced_components.Add(c2.TagProps.refid);
                FTCircuit atc;
                // The chain follows refid across the project, so a component that is referred to
                // only indirectly also counts as still in use.
                c2 = prj.FindComponent(c2.TagProps.refid, out atc);
                if (c2 == c)
                {
                  break;
                }
              }
            }
          }

          System.Collections.Generic.List<FTComponent> to_delete = new System.Collections.Generic.List<FTComponent>();

          foreach (FTComponent c in ftCircuit.Components)
          {
            if (c.ObjType == FTObject.ObjectType.Component && refs.Contains(c.ID))
            {
              if (!all_referenced_components.Contains(c.ID))
              {                                     
                to_delete.Add(c);                
              }
            }
          }
          if (to_delete.Count > 0)
          {
            ftCircuit.BeginUndoStep();
            foreach (FTComponent c in to_delete)
            {
              ftCircuit.Components.Remove(c);
            }
            // The removal is recorded as one undo step, tagged with circ's current action ID.
            ftCircuit.EndUndoStep("~ActionDeleteObjects", true, false, circ.CurrentActionID, false, false);
            ftCircuit.SetChangedFlag();
            return true;
          }
        }
      }
      catch
      {
      }
      return false;
    }
    private long _f1a8c_;
    public static int _f1b6a_;
    public static int _f1b6b_;
    private bool _f1d00_;
    private bool _fdb7_;
  }
}
