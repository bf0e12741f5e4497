/*
 * Refreshes the enabled, checked and text state of the main window's menus, toolbar buttons,
 * ribbon popups and the active circuit window's context menu. The inputs are the active circuit
 * window, the active project, user settings and the clipboard. Capability flags are first derived
 * from the circuit's lock, read-only state and behavior flags, then assigned to paired menu items
 * and toolbar buttons in single chained statements so each pair gets the same value. The undo and
 * redo drop-downs are cleared and rebuilt on every call that passes the early checks, from either
 * one circuit or all visible circuits of its project. The flags collected along the way then drive
 * the context menu, properties panel, ribbon and window captions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using GalriVia;
using RenlaRix;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// update_context_menu controls whether the active window's context menu is rebuilt at the
        /// end; every other control is refreshed regardless. The method reads shared fields such as
        /// _activeWindow, _activeProject, _userSettings and _ribbon, so it reflects whatever window
        /// and project are current at the moment of the call.
        /// </summary>
        public void ApplyStateToolBoxes(bool update_context_menu)
        {
            // Calls made while updates are suspended, or from a thread other than the form's UI
            // thread, return at once without marshalling to the UI thread, so callers on worker
            // threads must invoke this themselves or the refresh is simply lost.
            if (_suspendStateUpdates || this.InvokeRequired) return;
            // The outer try has an empty catch, so an exception anywhere below ends the refresh
            // silently and leaves the controls after that point with their previous state.
            try
            {
                // The timestamp is written before the user settings check, so it is updated even
                // when the refresh goes no further.
                _lastStateUpdate = DateTime.Now;
                _menuToolTip.Hide(menuStrip1);
                // Every capability flag starts false and is set true only inside branches where
                // the active circuit can be edited; a flag that no branch touches reaches the
                // context menu update as false.
                bool flagCanDelete = false;
                bool flagCanCopy = false;
                bool flagCanPasteParts = false;
                bool flagCanCreateGroup = false;
                bool flagCanAddToGroup = false;
                bool flagCanEditGroup = false;
                bool flagCanSetActiveGroup = false;
                bool flagCanUngroup = false;
                bool flagCanMirror = false;
                bool flagCanRotate = false;
                bool flagCanAlign = false;
                bool flagCanOpenObject = false;
                bool flagPartsSelected = false;
                bool flagSingleObjectSelected = false;
                bool flagCanCompDescription = false;
                bool flagCanSplitObjects = false;
                bool flagCanOpenComponentLibraryFile = false;
                bool flagSelectedConductorLineType = false;
                bool flagCanAddOrEditWires = false;
                bool flagCanEditWires = false;
                bool flagCanAddCable = false;
                bool flagCanAddBusbar = false;
                bool flagCanAddWire = false;
                bool flagCanAddSignal = false;
                // True whenever the active circuit's behavior flags hold any bit at all. Several
                // view and drawing items below are disabled while this is true.
                bool displaying_graphical_symbols = (_activeWindow != null && _activeWindow.Circuit != null && _activeWindow.Circuit.Behavior.Flags != GalriVia.WindowBehaviorFlags.None);
                // The active project is read into a local once; the checks that follow all use
                // this local, although GetProjectState is still passed the field.
                GalriVia.FTProject activeProject = _activeProject;
                // Without user settings nothing is changed apart from the timestamp and the hidden
                // tooltip, because many checkboxes below read from them.
                if (_userSettings == null) return;
                // A project counts as usable only if it exists and has loaded data; later code
                // relies on this to reach activeProject.Data.AllCircuits without a null check.
                bool flagActiveProjectOk = (activeProject != null && activeProject.Data != null);
                // Any non-zero state counts as active; this state turns Save off while a circuit
                // is open and turns project Save on only when it is zero.
                bool flagProjectActive = (GetProjectState(_activeProject) != 0);
                // The translation-keys item is only touched when a translation editor path is
                // configured and the item is available; it is checked whenever the program
                // language is any value other than the literal it is compared with.
                if (!string.IsNullOrEmpty(_translationEditorPath) && MenuItemShowTranslationKeys.Available)
                {
                    MenuItemShowTranslationKeys.Checked = SharedResources.language_program != "XX";
                }
                MenuItemExpertMode.Checked = _userSettings.ExpertMode;
                // Counts as valid when there is no window or no circuit. Every later use therefore
                // pairs this flag with explicit null checks on _activeWindow and its Circuit.
                bool flagCircuitValidForEditing = (_activeWindow == null || _activeWindow.Circuit == null || _activeWindow.Circuit.Lock == GalriVia.FTCircuit.LockState.None);
                // Editable means not read-only and the WBT_NOEDIT bit clear in the behavior flags;
                // like the lock flag, it is also true when there is no circuit, so it cannot be
                // used alone to mean a circuit is open.
                bool flagCircuitCanBeChanged = (_activeWindow == null || _activeWindow.Circuit == null || ((!_activeWindow.Circuit.IsReadOnly && ((_activeWindow.Circuit.Behavior.Flags) & GalriVia.WindowBehaviorFlags.WBT_NOEDIT) == 0)));
                // The project that owns the active circuit, which may differ from the active
                // project. A non-null value selects the project-wide undo and redo collection
                // below and blocks adding the circuit to the active project.
                FTProject compProject = ((_activeWindow != null && _activeWindow.Circuit != null) ? GetProjectOfCircuit(_activeWindow.Circuit) : null);
                ListInformationContainer listInformation;
                // The file menu and print state is wrapped in its own try with an empty catch, so
                // a failure here still lets the undo, edit and view sections below run.
                try
                {
                    if (_ribbon != null)
                    {
                        // The ribbon's Open popup is rebuilt from the recent files, recent
                        // projects and recent libraries menus in that order; the inner catch keeps
                        // a failure here from skipping the save and print items.
                        try
                        {
                            listInformation = new ListInformationContainer();
                            // The loop variable is typed as ToolStripMenuItem, so a separator or
                            // other item type in these drop-downs would throw an
                            // InvalidCastException, which the empty catch swallows and leaves the
                            // popup unfilled.
                            foreach (ToolStripMenuItem ti in MenuItemRecentFiles.DropDownItems)
                                listInformation.Items.Add(new ListInformationItem(ti.Text, ti, null, null, ListInformationItemType.None));
                            foreach (ToolStripMenuItem ti in MenuItemRecentProjects.DropDownItems)
                                listInformation.Items.Add(new ListInformationItem(ti.Text, ti, null, null, ListInformationItemType.None));
                            foreach (ToolStripMenuItem ti in MenuItemRecentLibraries.DropDownItems)
                                listInformation.Items.Add(new ListInformationItem(ti.Text, ti, null, null, ListInformationItemType.None));
                            _ribbon.FillPopupMenu(barButtonItemOpen, listInformation);
                        }
                        catch
                        {
                        }
                    }

                    // Printing, page preview and page setup are offered only if the system reports
                    // at least one installed printer.
                    bool flagAllowPrinting = (PrinterSettings.InstalledPrinters.Count > 0);
                    if (_activeWindow != null && _activeWindow.Circuit != null)
                    {
                        // Saving the open circuit needs it to be changeable, unlocked and without
                        // the WBT_NOSAVE behavior bit.
                        bool b = (flagCircuitCanBeChanged && flagCircuitValidForEditing && ((_activeWindow.Circuit.Behavior.Flags & GalriVia.WindowBehaviorFlags.WBT_NOSAVE) == 0));
                        // A circuit that is otherwise saveable is still blocked while a usable
                        // active project reports a non-zero state; for example an unlocked,
                        // editable circuit with project state 1 gets Save and Save As disabled.
                        if (b && flagActiveProjectOk && flagProjectActive) b = false;
                        ToolStripButtonSave.Enabled = MenuItemSaveFile.Enabled = b;
                        MenuItemSaveFileAs.Enabled = b;
                        MenuItemCloseFile.Enabled = true;
                        // Print is enabled outside viewer mode when a printer exists and there is
                        // something to print: components in this circuit or at least one circuit
                        // in the active project. A blank circuit inside a project with circuits
                        // still enables Print.
                        ToolStripButtonPrint.Enabled = MenuItemPrintFile.Enabled = (!_isViewerMode && flagAllowPrinting && (_activeWindow.Circuit.Components.Count > 0 || (activeProject != null && activeProject.Data != null && activeProject.Data.AllCircuits.Count > 0)));
                        MenuItemExportCircuit.Enabled = (!_isViewerMode && (_activeWindow.Circuit.Components.Count > 0 || (activeProject != null && activeProject.Data != null && activeProject.Data.AllCircuits.Count > 0)));
                        // Page preview, unlike Print, looks only at the active circuit's own
                        // component count, not at the project.
                        MenuItemPagePreview.Enabled = (_activeWindow.Circuit.Components.Count > 0 && flagAllowPrinting);
                        MenuItemPageSetup.Enabled = flagAllowPrinting;
                    }
                    else
                    {
                        // With no circuit open, Save and Save As act on the project and are
                        // enabled only for a usable project whose state is zero, the reverse of
                        // the circuit case.
                        ToolStripButtonSave.Enabled = MenuItemSaveFile.Enabled = (flagActiveProjectOk && flagProjectActive == false);
                        MenuItemSaveFileAs.Enabled = (flagActiveProjectOk && flagProjectActive == false);
                        MenuItemCloseFile.Enabled = false;
                        ToolStripButtonPrint.Enabled = MenuItemPrintFile.Enabled = (!_isViewerMode && flagAllowPrinting && (activeProject != null && activeProject.Data != null && activeProject.Data.AllCircuits.Count > 0));
                        MenuItemExportCircuit.Enabled = (!_isViewerMode && (activeProject != null && activeProject.Data != null && activeProject.Data.AllCircuits.Count > 0));
                        // Page preview and page setup are disabled here even when a printer
                        // exists, since they relate to an open circuit.
                        MenuItemPagePreview.Enabled = MenuItemPageSetup.Enabled = false;
                    }
                }
                catch
                {
                }
                
                // Both drop-downs are emptied on every refresh; when the circuit cannot be edited
                // they stay empty and the buttons are disabled below.
                ToolStripSplitButtonUndo.DropDownItems.Clear();
                ToolStripSplitButtonRedo.DropDownItems.Clear();

                // Undo and redo lists are built only for an open circuit that is unlocked and
                // changeable. Other cases fall to the branch that disables both.
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    listInformation = new ListInformationContainer();
                    // Receives undo entries keyed by a long; each entry carries a level, the
                    // circuit it belongs to and a parent level, which together produce each
                    // drop-down item.
                    System.Collections.Generic.Dictionary<long, FTCircuit.UndoEntry> dict_circ_level = new Dictionary<long, FTCircuit.UndoEntry>();
                    ToolStripMenuItem mi;
                    int nr_undo_actions = 0;
                    long current_circ_undo_id = 0;
                    // Starts at the largest long so that the first positive undo timestamp found
                    // becomes the minimum.
                    long min_date = long.MaxValue;
                    // With the common undo stack option on and the circuit belonging to a loaded
                    // project, undo entries are merged from every circuit in that project;
                    // otherwise only the active circuit is used.
                    if (compProject != null && compProject.Data != null && Options.Default.CommonUndoStack.Value)
                    {
                        foreach (FTCircuit circ in compProject.GetAllCircuits())
                        {
                            // Hidden circuits contribute nothing: no entries, no timestamp and no
                            // count.
                            if (circ.IsHidden) continue;
                            circ.CollectUndoLevels(dict_circ_level, (int)FTCircuit.UndoKind.Undo);
                            long d = circ.UndoTimestamp;
                            // Picks the visible circuit with the smallest positive undo timestamp;
                            // circuits with a timestamp of zero or less are ignored. For
                            // timestamps 0, 50 and 20 the circuit with 20 wins. Its ID names the
                            // target of the summary item.
                            if (d > 0L && d < min_date)
                            {
                                min_date = circ.UndoTimestamp;
                                current_circ_undo_id = circ.ID;
                            }
                            // The total across circuits is used only as the count in the summary
                            // item shown when the list overflows.
                            nr_undo_actions += circ.UndoLevel;
                        }
                    }
                    else
                    {
                        _activeWindow.Circuit.CollectUndoLevels(dict_circ_level, (int)FTCircuit.UndoKind.Undo);
                        nr_undo_actions = _activeWindow.Circuit.UndoLevel;
                        current_circ_undo_id = _activeWindow.Circuit.ID;
                    }
                    if (dict_circ_level.Count > 0)
                    {
                        // Keys are sorted ascending and then reversed, so the entry with the
                        // largest key comes first and becomes the one shown on the main Undo menu
                        // item.
                        List<long> keys = new List<long>(dict_circ_level.Keys);
                        keys.Sort();
                        keys.Reverse();
                        int shown_count = 0;
                        for (int i = 0; i < dict_circ_level.Count; i++)
                        {
                            // With the common stack on, only entries whose parent level is zero or
                            // less get an item of their own; entries with a positive parent level
                            // are skipped and do not count toward the limit of 25.
                            if ((!Options.Default.CommonUndoStack.Value) || dict_circ_level[keys[i]].ParentLevel <= 0)
                            {
                                mi = new ToolStripMenuItem();
                                // After 25 items have been shown, the next qualifying entry
                                // produces a separator and one summary item instead, then the loop
                                // stops. With 30 qualifying entries the drop-down ends up with 25
                                // entries, a separator and a summary, 27 items in all.
                                if (shown_count >= 25)
                                {
                                    try
                                    {
                                        ToolStripSeparator ts = new ToolStripSeparator();
                                        ToolStripSplitButtonUndo.DropDownItems.Add(ts);
                                        // The summary item's name carries level 0 and the chosen
                                        // circuit ID in the same level-semicolon-ID format as the
                                        // regular items, and it is wired to the same click
                                        // handler.
                                        mi.Name = "0;" + current_circ_undo_id.ToString();
                                        mi.Text = nr_undo_actions.ToString() + " " + SharedResources.TransProg("~MenuItemUndoRedoNActions");
                                        mi.Click += UndoMenuItem_Click;
                                        ToolStripSplitButtonUndo.DropDownItems.Add(mi);
                                        listInformation.Items.Add(new ListInformationItem(mi.Text, mi, null, null, ListInformationItemType.None));
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                                int level = dict_circ_level[keys[i]].level;
                                FTCircuit circ = dict_circ_level[keys[i]].circ;
                                // The item name encodes the undo level and the circuit ID
                                // separated by a semicolon; UndoMenuItem_Click receives the
                                // clicked item, so this format must match whatever that handler
                                // reads from it.
                                mi.Name = level.ToString() + ";" + circ.ID.ToString();
                                // The text joins the circuit's description of that undo level with
                                // the circuit title in brackets, which tells entries apart when
                                // several circuits share the list.
                                mi.Text = circ.GetUndoDescription(level) + "  [" + circ.Title + "]";
                                mi.Click += UndoMenuItem_Click;
                                ToolStripSplitButtonUndo.DropDownItems.Add(mi);
                                // Only the first item shown, the one with the largest key, is
                                // copied into the main Undo menu item's text after the translated
                                // label.
                                if (shown_count == 0) MenuItemUndo.Text = SharedResources.TransProg("~MenuItemUndo") + ": " + mi.Text;
                                listInformation.Items.Add(new ListInformationItem(mi.Text, mi, null, null, ListInformationItemType.None));
                                shown_count++;
                            }
                        }
                        // Undo stays enabled whenever the collected dictionary is non-empty, even
                        // if the parent-level filter hid every entry.
                        ToolStripSplitButtonUndo.Enabled = MenuItemUndo.Enabled = true;
                    }
                    else
                    {
                        // When nothing can be undone, the label is reset to the plain translated
                        // text so it no longer names the previous action.
                        MenuItemUndo.Text = SharedResources.TransProg("~MenuItemUndo");
                        ToolStripSplitButtonUndo.Enabled = MenuItemUndo.Enabled = false;
                    }
                    // The quick-access Undo popup gets the same list of items built above,
                    // including the summary item if one was added; the container is then replaced
                    // so the redo list starts empty.
                    if (_ribbon != null) _ribbon.FillPopupMenu("barButtonItemUndoQAT", listInformation);
                        listInformation = new ListInformationContainer();
                        System.Collections.Generic.Dictionary<long, FTCircuit.UndoEntry> dict_circ_level_2 = new Dictionary<long, FTCircuit.UndoEntry>();
                        int nr_redo_actions = 0;
                        long current_circ_redo_id = 0;
                        // These values describe the circuit chosen for the redo summary item: its
                        // ID and its highest undo level, which becomes the level part of the
                        // summary item's name.
                        int max_undo_level_of_this_circ = 0;
                        long max_redo_level = 0;
                        // The redo side uses the same test as undo to choose between the
                        // project-wide and single-circuit collections.
                        if (compProject != null && compProject.Data != null && Options.Default.CommonUndoStack.Value)
                        {
                            // A first pass over the visible circuits finds the largest latest-redo
                            // timestamp; the second pass passes it to each circuit when collecting
                            // redo entries.
                            long max_date = 0L;
                            foreach (FTCircuit circ in compProject.GetAllCircuits())
                            {
                                if (circ.IsHidden) continue;
                                if (circ.LatestRedoTimestamp > max_date) max_date = circ.LatestRedoTimestamp;
                            }
                            foreach (FTCircuit circ in compProject.GetAllCircuits())
                            {
                                if (circ.IsHidden) continue;
                                circ.CollectRedoLevels(dict_circ_level_2, max_date, (int)FTCircuit.UndoKind.Undo);
                                // The count tested is that of the shared dictionary, so a
                                // circuit's redo timestamp is reset only if no circuit processed
                                // so far, this one included, has contributed any entry.
                                if (dict_circ_level_2.Count < 1) circ.ResetRedoTimestamp();
                                long d = circ.RedoTimestamp;
                                // Among visible circuits with a positive redo timestamp, the one
                                // beating the value held in max_redo_level supplies the ID and
                                // level used by the summary item.
                                if (d > 0L && d > max_redo_level)
                                {
                                    max_redo_level = circ.UndoTimestamp;
                                    current_circ_redo_id = circ.ID;
                                    max_undo_level_of_this_circ = circ.MaxUndoLevel - 1;
                                }
                                // Redo actions per circuit are the gap between its maximum and
                                // current undo level, added only when positive; a circuit at level
                                // 3 of 5 adds 2.
                                if (circ.MaxUndoLevel > circ.UndoLevel) nr_redo_actions += (circ.MaxUndoLevel - circ.UndoLevel);
                            }
                        }
                        else
                        {
                            // The single-circuit case passes zero as the date argument and takes
                            // the redo count and summary level straight from the active circuit.
                            _activeWindow.Circuit.CollectRedoLevels(dict_circ_level_2, 0, (int)FTCircuit.UndoKind.Undo);
                            nr_redo_actions = _activeWindow.Circuit.MaxUndoLevel - _activeWindow.Circuit.UndoLevel;
                            current_circ_redo_id = _activeWindow.Circuit.ID;
                            max_undo_level_of_this_circ = _activeWindow.Circuit.MaxUndoLevel - 1;
                        }
                        if (dict_circ_level_2.Count > 0)
                        {
                            List<long> keys = new List<long>(dict_circ_level_2.Keys);
                            // Redo keys stay in ascending order, so the entry with the smallest
                            // key comes first and names the main Redo menu item.
                            keys.Sort();
                            int shown_count = 0;
                            for (int i = 0; i < dict_circ_level_2.Count; i++)
                            {
                                // Unlike undo, the filter looks at the next entry's parent level:
                                // entry i is shown if it is last, the common stack is off, or
                                // entry i+1 has a parent level of zero or less. With parent levels
                                // 0, 1 and 0 for keys k1, k2 and k3, k1 is skipped while k2 and k3
                                // are shown.
                                if (i + 1 >= dict_circ_level_2.Count || (!Options.Default.CommonUndoStack.Value) || dict_circ_level_2[keys[i + 1]].ParentLevel <= 0)
                                {
                                    mi = new ToolStripMenuItem();
                                    // The same limit of 25 applies as for undo: the next
                                    // qualifying entry becomes a separator plus a summary item and
                                    // ends the loop.
                                    if (shown_count >= 25)
                                    {
                                        try
                                        {
                                            ToolStripSeparator ts = new ToolStripSeparator();
                                            ToolStripSplitButtonRedo.DropDownItems.Add(ts);
                                            // The summary item's name pairs the chosen circuit's
                                            // highest undo level with its ID, in the same
                                            // level-semicolon-ID format the regular redo items
                                            // use.
                                            mi.Name = max_undo_level_of_this_circ.ToString() + ";" + current_circ_redo_id.ToString();
                                            mi.Text = nr_redo_actions.ToString() + " " + SharedResources.TransProg("~MenuItemUndoRedoNActions");
                                            mi.Click += RedoMenuItem_Click;
                                            ToolStripSplitButtonRedo.DropDownItems.Add(mi);
                                            listInformation.Items.Add(new ListInformationItem(mi.Text, mi, null, null, ListInformationItemType.None));
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                    }
                                    int level = dict_circ_level_2[keys[i]].level;
                                    FTCircuit circ = dict_circ_level_2[keys[i]].circ;
                                    // Named as level-semicolon-circuit-ID, the same format as the
                                    // undo items, but wired to RedoMenuItem_Click.
                                    mi.Name = level.ToString() + ";" + circ.ID.ToString();
                                    mi.Text = circ.GetUndoDescription(level) + "  [" + circ.Title + "]";
                                    mi.Click += RedoMenuItem_Click;
                                    ToolStripSplitButtonRedo.DropDownItems.Add(mi);
                                    // Only the first redo item shown is copied into the main Redo
                                    // menu item's text.
                                    if (shown_count == 0) MenuItemRedo.Text = SharedResources.TransProg("~MenuItemRedo") + ": " + mi.Text;
                                    listInformation.Items.Add(new ListInformationItem(mi.Text, mi, null, null, ListInformationItemType.None));
                                    shown_count++;
                                }
                            }
                            ToolStripSplitButtonRedo.Enabled = MenuItemRedo.Enabled = true;
                        }
                        else
                        {
                            // The label is reset so that it does not keep naming a redo action
                            // that no longer exists.
                            MenuItemRedo.Text = SharedResources.TransProg("~MenuItemRedo");
                            ToolStripSplitButtonRedo.Enabled = MenuItemRedo.Enabled = false;
                        }
                        // The quick-access Redo popup receives the redo list just built.
                        if (_ribbon != null) _ribbon.FillPopupMenu("barButtonItemRedoQAT", listInformation);
                }
                else
                {
                    // Reached when there is no circuit or it is locked or not changeable; the
                    // drop-downs were already cleared above, so only the enabled state is set
                    // here.
                    ToolStripSplitButtonUndo.Enabled = MenuItemUndo.Enabled = false;
                    ToolStripSplitButtonRedo.Enabled = MenuItemRedo.Enabled = false;
                }

                if (_activeWindow != null && _activeWindow.Circuit != null)
                {
                    if (flagCircuitValidForEditing && flagCircuitCanBeChanged)
                    {
                        // F12 is assigned to whichever view is not currently shown, so it switches
                        // between diagram and parts list, unless the user has defined their own
                        // F12 shortcut, in which case both items keep their shortcuts.
                        if (_activeWindow.View == CircuitForm.DiagramView.Diagram)
                        {
                            if (!(Keys.F12 == Keys.F12 && IsShortcutUserDefined(Keys.F12)))
                            {
                                MenuItemViewCircuitDiagram.ShortcutKeys = Keys.None;
                                MenuItemViewPartsList.ShortcutKeys = Keys.F12;
                            }
                            // Cut and Copy need at least one selected component; these also set
                            // the copy, delete and parts-selected flags used for the context menu.
                            if (_activeWindow.Circuit.GetSelectedComponents().Count > 0)
                            {
                                flagCanCopy = flagCanDelete = true;
                                ToolStripButtonCut.Enabled = MenuItemCut.Enabled = true;
                                ToolStripButtonCopy.Enabled = MenuItemCopy.Enabled = true;
                                MenuItemDelete.Enabled = true;
                                flagPartsSelected = true;
                            }
                            else
                            {
                                ToolStripButtonCut.Enabled = MenuItemCut.Enabled = false;
                                ToolStripButtonCopy.Enabled = MenuItemCopy.Enabled = false;
                                // With no component selected, Delete can still be offered when
                                // there are deletable lines or other deletable objects.
                                if (_activeWindow.Circuit.HasDeletableLines(true) || _activeWindow.Circuit.HasDeletableObjects(true))
                                {
                                    MenuItemDelete.Enabled = flagCanDelete = true;
                                }
                                else MenuItemDelete.Enabled = false;
                            }
                            // An XMLInOut created without an argument is used here only to test
                            // the clipboard for circuit data.
                            GalriVia.XMLInOut xio = new GalriVia.XMLInOut(null);
                            // Paste is enabled for circuit data, an image or text on the
                            // clipboard, and the same value is kept for the context menu's paste
                            // flag.
                            ToolStripButtonPaste.Enabled = MenuItemPaste.Enabled = xio.ClipboardHasCircuitData() || ClipboardHasImage() || ClipboardHasText();
                            flagCanPasteParts = ToolStripButtonPaste.Enabled;
                        }
                        else
                        {
                            // In the parts list view F12 moves to the diagram item and every
                            // clipboard action is disabled.
                            if (!(Keys.F12 == Keys.F12 && IsShortcutUserDefined(Keys.F12)))
                            {
                                MenuItemViewPartsList.ShortcutKeys = Keys.None;
                                MenuItemViewCircuitDiagram.ShortcutKeys = Keys.F12;
                            }
                            flagCanCopy = flagCanDelete = false;
                            ToolStripButtonCut.Enabled = MenuItemCut.Enabled = false;
                            ToolStripButtonCopy.Enabled = MenuItemCopy.Enabled = false;
                            MenuItemDelete.Enabled = false;
                            ToolStripButtonPaste.Enabled = MenuItemPaste.Enabled = false;
                            flagCanPasteParts = ToolStripButtonPaste.Enabled;
                        }
                    }
                    else
                    {
                        // A locked or non-changeable circuit disables all four clipboard actions
                        // but leaves the F12 assignments as they were.
                        ToolStripButtonCut.Enabled = MenuItemCut.Enabled = false;
                        ToolStripButtonCopy.Enabled = MenuItemCopy.Enabled = false;
                        ToolStripButtonPaste.Enabled = MenuItemPaste.Enabled = false;
                        MenuItemDelete.Enabled = false;
                    }
                }
                else
                {
                    // With no circuit window but the component library as the active child window,
                    // Copy follows the library's own answer while Cut, Paste and Delete stay off.
                    if (ActiveMdiChild != null && ActiveMdiChild == _componentLibrary)
                    {
                        ToolStripButtonCopy.Enabled = MenuItemCopy.Enabled = _componentLibrary.CanCopy();
                        ToolStripButtonCut.Enabled = MenuItemCut.Enabled = false;
                        ToolStripButtonPaste.Enabled = MenuItemPaste.Enabled = false;
                        MenuItemDelete.Enabled = false;
                    }
                    else
                    {
                        ToolStripButtonCut.Enabled = MenuItemCut.Enabled = false;
                        ToolStripButtonCopy.Enabled = MenuItemCopy.Enabled = false;
                        ToolStripButtonPaste.Enabled = MenuItemPaste.Enabled = false;
                        MenuItemDelete.Enabled = false;
                    }
                }
                // Group capabilities are asked of the window only for an editable circuit;
                // otherwise the flags stay false and the group items are disabled below.
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    flagCanCreateGroup = _activeWindow.CanGroup(true, false, false);
                    flagCanUngroup = _activeWindow.CanUngroup(true, false);
                    // The same CanGroup query with its last argument set answers whether the
                    // selection can be added to a group rather than form a new one.
                    flagCanAddToGroup = _activeWindow.CanGroup(true, false, true);
                    flagCanEditGroup = _activeWindow.CanEditGroup(true);
                    flagCanSetActiveGroup = _activeWindow.CanSetActiveGroup(true);
                }
                MenuItemGroup.Enabled = flagCanCreateGroup;
                ToolStripButtonGroup.Enabled = flagCanCreateGroup;
                MenuItemUngroup.Enabled = flagCanUngroup;
                MenuItemAddToGroup.Enabled = flagCanAddToGroup;
                // The wire capability flags are computed but not assigned to any control here;
                // they reach only the context menu update.
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    flagCanAddOrEditWires = _activeWindow.CanAddOrEditWires(true, true);
                    flagCanEditWires = _activeWindow.CanAddOrEditWires(false, true);
                }
                // Cable, busbar, wire and signal flags are likewise used only by the context menu.
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    flagCanAddCable = _activeWindow.CanAddCable(true);
                    flagCanAddBusbar = _activeWindow.CanAddBusbar(true);
                    flagCanAddWire = _activeWindow.CanAddWire(true);
                    flagCanAddSignal = _activeWindow.CanAddSignal(true);
                }
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    flagCanMirror = _activeWindow.CanMirror(1.0, 1.0);
                    flagCanRotate = _activeWindow.CanRotate(0.0);
                }
                // One chained assignment sets the rotate toolbar button and all four rotate menu
                // items from the single rotate flag.
                ToolStripButtonRotate.Enabled = MenuItemRotate.Enabled =
                 MenuItemRotate90.Enabled = MenuItemRotate180.Enabled = MenuItemRotate270.Enabled = flagCanRotate;
                MenuItemMirror.Enabled = flagCanMirror;
                MenuItemMirrorHorizontally.Enabled = ToolStripButtonHMirror.Enabled = flagCanMirror;
                MenuItemMirrorVertically.Enabled = ToolStripButtonVMirror.Enabled = flagCanMirror;
                // Alignment is asked with the None mode, and the single result enables the Align
                // menu and all six alignment buttons and menu items.
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    flagCanAlign = _activeWindow.CanAlign(CircuitForm.AlignMode.None);
                }
                MenuItemAlign.Enabled = flagCanAlign;
                ToolStripButtonAlignLeft.Enabled = MenuItemAlignLeft.Enabled =
                ToolStripButtonAlignHCenter.Enabled = MenuItemAlignHCenter.Enabled =
                ToolStripButtonAlignRight.Enabled = MenuItemAlignRight.Enabled =
                ToolStripButtonAlignTop.Enabled = MenuItemAlignTop.Enabled =
                ToolStripButtonAlignVCenter.Enabled = MenuItemAlignVCenter.Enabled =
                ToolStripButtonAlignBottom.Enabled = MenuItemAlignBottom.Enabled = flagCanAlign;
                // These toggle states come from fields and user settings and are refreshed even
                // when no circuit is open.
                MenuItemEnableScale.Checked = ToolStripButtonEnableScale.Checked = _enableScale;
                MenuItemEnableRotate.Checked = ToolStripButtonEnableRotate.Checked = _enableRotate;
                MenuItemEditPolyline.Checked = ToolStripButtonEditPolyLine.Checked = _editPolyline;
                // The ultra-zoomed text setting is also written into a shared static, so code
                // outside this form sees the same value.
                GalriVia.SharedResources.DisplayTextUltraZoomed = MenuItemDisplayTextUltraZoomed.Checked = ToolStripButtonDisplayTextUltraZoomed.Checked = _displayTextUltraZoomed;
                MenuItemProtectConnectorTexts.Checked = _userSettings.ProtectConnectorTexts;
                MenuItemConnectAutomatically.Checked = ToolStripButtonConnectAutomatically.Checked = _userSettings.ConnectAutomatically;
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    // Highlighting and flow-path checks are refreshed only for an editable
                    // circuit; otherwise they keep their previous checked state.
                    MenuItemHighlightConnections.Checked = (_activeWindow != null && _activeWindow.IsHighlightingConnections());
                    MenuItemHighlightConnections.Enabled = (_activeWindow != null && _activeWindow.Circuit != null && _activeWindow.Circuit.Components.Count > 0);
                    // The edit-single-object item and the context menu flag need exactly one
                    // selected object; two or more selected objects disable it.
                    flagSingleObjectSelected = MenuItemEditSingleObject.Enabled = _activeWindow.Circuit.GetObjects((uint)SymbolSearch.SearchScope.SelectedObjects).Count == 1;
                    ToolStripButtonHighlightConnections.Checked = (_activeWindow != null && _activeWindow.IsHighlightingConnections());
                    
                    MenuItemShowFlowPaths.Checked = (_activeWindow != null && _activeWindow.IsShowingFlowPaths());
                }
                else
                {
                    // Without an editable circuit both the menu item and the context menu flag are
                    // forced off.
                    flagSingleObjectSelected = MenuItemEditSingleObject.Enabled = false;
                }
                if (_activeWindow != null && _activeWindow.Circuit != null)
                {
                    if (_activeWindow.View == CircuitForm.DiagramView.Diagram)
                    {
                        MenuItemViewPartsList.Checked = false;
                        MenuItemViewCircuitDiagram.Checked = true;
                        // Zoom in is enabled while the current zoom is below MaxZoom and zoom out
                        // while it is above MinZoom; at exactly MaxZoom only zoom out stays
                        // available.
                        ToolStripButtonZoomIn.Enabled = MenuItemViewZoomIn.Enabled = _activeWindow.GetZoom() < _activeWindow.MaxZoom;
                        ToolStripButtonZoomOut.Enabled = MenuItemViewZoomOut.Enabled = _activeWindow.GetZoom() > _activeWindow.MinZoom;
                        // Fit to window and zoom rectangle need at least one component, so an
                        // empty diagram disables them.
                        ToolStripButtonFitToWindow.Enabled = MenuItemViewFitToWindow.Enabled = (_activeWindow.Circuit.Components.Count > 0);
                        ToolStripButtonZoomRect.Enabled = MenuItemViewZoomRect.Enabled = (_activeWindow.Circuit.Components.Count > 0);
                        ToolStripButtonZoomRect.Checked = MenuItemViewZoomRect.Checked = _activeWindow.IsZoomRectMode();
                        ToolStripButtonLastView.Enabled = MenuItemViewPreviousView.Enabled = _activeWindow.HasPreviousView;
                        ToolStripButtonNoZoom.Enabled = MenuItemViewNoZoom.Enabled = true;
                        // The no-zoom button is checked when the zoom equals the display DPI
                        // scale, compared through FTCompare rather than with ==.
                        ToolStripButtonNoZoom.Checked = GalriVia.FTCompare.AreEqual(_activeWindow.GetZoom(), SharedResources.dpi_scale);
                        // Grid, page dividers, rulers and page borders can be toggled only when no
                        // behavior flags are set; their checked state still mirrors the window's
                        // settings.
                        ToolStripButtonViewGrid.Enabled = MenuItemShowGrid.Enabled = !displaying_graphical_symbols;
                        ToolStripButtonViewGrid.Checked = MenuItemShowGrid.Checked = _activeWindow.ShowGrid;
                        ToolStripButtonViewPageDividers.Enabled = MenuItemShowPageDividers.Enabled = !displaying_graphical_symbols;
                        ToolStripButtonViewPageDividers.Checked = MenuItemShowPageDividers.Checked = _activeWindow.ShowPageDividers;
                        ToolStripButtonViewRulers.Enabled = MenuItemShowRulers.Enabled = !displaying_graphical_symbols;
                        ToolStripButtonViewRulers.Checked = MenuItemShowRulers.Checked = _activeWindow.ShowRulers;
                        ToolStripButtonViewPageBorders.Enabled = MenuItemShowPageBorders.Enabled = !displaying_graphical_symbols;
                        ToolStripButtonViewPageBorders.Checked = MenuItemShowPageBorders.Checked = _activeWindow.ShowPageBorders;
                        MenuItemDisplaySwitchingElementsTable.Enabled = true;
                        MenuItemDisplaySwitchingElementsTable.Checked = _activeWindow.Circuit.DisplaySwitchingElementsTable;
                        MenuItemDisplayConnectorDescriptions.Enabled = true;
                        // The three connector description radio items are set from one display
                        // mode, so exactly one of them is checked for each of the three modes
                        // compared.
                        MenuItemDisplayConnectorDescriptionsAll.Checked = _activeWindow.Circuit.ConnectorDescriptionDisplay == FTCircuit.DisplayMode.All;
                        MenuItemDisplayConnectorDescriptionsIndividual.Checked = _activeWindow.Circuit.ConnectorDescriptionDisplay == FTCircuit.DisplayMode.Individual;
                        MenuItemDisplayConnectorDescriptionsNone.Checked = _activeWindow.Circuit.ConnectorDescriptionDisplay == FTCircuit.DisplayMode.None;
                        MenuItemDisplayTerminalDirections.Enabled = true;
                        MenuItemDisplayTerminalDirectionsAll.Checked = _activeWindow.Circuit.TerminalDirectionDisplay == FTCircuit.DisplayMode.All;
                        MenuItemDisplayTerminalDirectionsIndividual.Checked = _activeWindow.Circuit.TerminalDirectionDisplay == FTCircuit.DisplayMode.Individual;
                        MenuItemDisplayTerminalDirectionsNone.Checked = _activeWindow.Circuit.TerminalDirectionDisplay == FTCircuit.DisplayMode.None;
                        MenuItemScanContentIndividual.Checked = _activeWindow.Circuit.ScanContentDisplay == FTCircuit.ScanContent.Individual;
                        MenuItemScanContentStructure.Checked = _activeWindow.Circuit.ScanContentDisplay == FTCircuit.ScanContent.Structure;
                        MenuItemScanContentDescription.Checked = _activeWindow.Circuit.ScanContentDisplay == FTCircuit.ScanContent.Description;
                        MenuItemDisplayCrossReferences.Enabled = true;
                        MenuItemDisplayCrossReferences.Checked = _activeWindow.Circuit.DisplayCrossReferences;
                        MenuItemDisplayConnectionPoints.Checked = _activeWindow.Circuit.DisplayConnectionPoints;
                        MenuItemViewGrafcet.Enabled = true;
                        MenuItemViewLayers.Enabled = true;
                        // The ribbon's zoom display is refreshed only in diagram view and only
                        // when a ribbon exists.
                        if (_ribbon != null) UpdateZoomDisplay(_activeWindow.GetZoom());
                    }
                    // The parts list view disables and unchecks every zoom and layout item. A view
                    // that is neither diagram nor parts list changes none of these items.
                    if (_activeWindow.View == CircuitForm.DiagramView.PartsList)
                    {
                        MenuItemViewPartsList.Checked = true;
                        MenuItemViewCircuitDiagram.Checked = false;
                        ToolStripButtonZoomIn.Enabled = MenuItemViewZoomIn.Enabled = false;
                        ToolStripButtonZoomOut.Enabled = MenuItemViewZoomOut.Enabled = false;
                        ToolStripButtonFitToWindow.Enabled = MenuItemViewFitToWindow.Enabled = false;
                        ToolStripButtonZoomRect.Enabled = MenuItemViewZoomRect.Enabled = false;
                        ToolStripButtonZoomRect.Checked = MenuItemViewZoomRect.Checked = false;
                        ToolStripButtonLastView.Enabled = MenuItemViewPreviousView.Enabled = false;
                        ToolStripButtonNoZoom.Enabled = MenuItemViewNoZoom.Enabled = false;
                        ToolStripButtonViewGrid.Enabled = MenuItemShowGrid.Enabled = false;
                        ToolStripButtonViewGrid.Checked = MenuItemShowGrid.Checked = false;
                        ToolStripButtonViewPageDividers.Enabled = MenuItemShowPageDividers.Enabled = false;
                        ToolStripButtonViewPageDividers.Checked = MenuItemShowPageDividers.Checked = false;
                        ToolStripButtonViewRulers.Enabled = MenuItemShowRulers.Enabled = false;
                        ToolStripButtonViewRulers.Checked = MenuItemShowRulers.Checked = false;
                        ToolStripButtonViewPageBorders.Enabled = MenuItemShowPageBorders.Enabled = false;
                        ToolStripButtonViewPageBorders.Checked = MenuItemShowPageBorders.Checked = false;
                        MenuItemDisplaySwitchingElementsTable.Enabled = false;
                        MenuItemDisplaySwitchingElementsTable.Checked = false;
                        MenuItemDisplayConnectorDescriptions.Enabled = false;
                        MenuItemDisplayTerminalDirections.Enabled = false;
                        MenuItemDisplayCrossReferences.Enabled = false;
                        MenuItemViewLayers.Enabled = false;
                    }
                    // Applying default line attributes shows as checked only if defaults exist and
                    // applying them is switched on; both values are static on FTCircuit, shared by
                    // all circuits.
                    toolStripButtonApplyDefaultLineAttribs.Checked = ((GalriVia.FTCircuit.DefaultLineAttributes != null) && GalriVia.FTCircuit.ApplyDefaultLineAttributes);
                    toolStripButtonApplyDefaultLineAttribs.Enabled = (GalriVia.FTCircuit.DefaultLineAttributes != null);
                    // Setting a line's attributes as default needs exactly one selected line.
                    toolStripButtonSetThisLineAttributesAsDefault.Enabled = _activeWindow.Circuit.GetLines((uint)SymbolSearch.SearchScope.SelectedObjects).Count == 1;
                }
                else
                {
                    // With no circuit open every view and zoom control is disabled and unchecked;
                    // the display and scan-content items are not touched in this branch.
                    ToolStripButtonZoomIn.Enabled = MenuItemViewZoomIn.Enabled = false;
                    ToolStripButtonZoomOut.Enabled = MenuItemViewZoomOut.Enabled = false;
                    ToolStripButtonFitToWindow.Enabled = MenuItemViewFitToWindow.Enabled = false;
                    ToolStripButtonZoomRect.Enabled = MenuItemViewZoomRect.Enabled = false;
                    ToolStripButtonZoomRect.Checked = MenuItemViewZoomRect.Checked = false;
                    ToolStripButtonLastView.Enabled = MenuItemViewPreviousView.Enabled = false;
                    ToolStripButtonNoZoom.Enabled = MenuItemViewNoZoom.Enabled = false;
                    ToolStripButtonViewGrid.Enabled = MenuItemShowGrid.Enabled = false;
                    ToolStripButtonViewGrid.Checked = MenuItemShowGrid.Checked = false;
                    ToolStripButtonViewPageBorders.Enabled = MenuItemShowPageBorders.Enabled = false;
                    ToolStripButtonViewPageBorders.Checked = MenuItemShowPageBorders.Checked = false;
                    ToolStripButtonViewPageDividers.Enabled = MenuItemShowPageDividers.Enabled = false;
                    ToolStripButtonViewPageDividers.Checked = MenuItemShowPageDividers.Checked = false;
                    ToolStripButtonViewRulers.Enabled = MenuItemShowRulers.Enabled = false;
                    ToolStripButtonViewRulers.Checked = MenuItemShowRulers.Checked = false;
                    MenuItemViewLayers.Enabled = false;
                    MenuItemViewGrafcet.Enabled = false;
                    toolStripButtonApplyDefaultLineAttribs.Checked = false;
                    toolStripButtonApplyDefaultLineAttribs.Enabled = false;
                    toolStripButtonSetThisLineAttributesAsDefault.Checked = false;
                    toolStripButtonSetThisLineAttributesAsDefault.Enabled = false;
                }
                // Switching views is allowed whenever a window exists without behavior flags, even
                // if it has no circuit.
                MenuItemToggleView.Enabled = (_activeWindow != null && !displaying_graphical_symbols);
                MenuItemViewCircuitDiagram.Enabled = (_activeWindow != null && !displaying_graphical_symbols);
                MenuItemViewPartsList.Enabled = (_activeWindow != null && !displaying_graphical_symbols);
                // Snap toggles mirror user settings on every refresh, whether or not a circuit is
                // open.
                toolStripButtonSnapGrid.Checked = _userSettings.SnapGrid;
                toolStripButtonSnapEndPoint.Checked = _userSettings.SnapEndPoint;
                toolStripButtonSnapMidPoint.Checked = _userSettings.SnapMidPoint;
                toolStripButtonSnapCenter.Checked = _userSettings.SnapCenter;
                toolStripButtonSnapIntersection.Checked = _userSettings.SnapIntersection;
                toolStripButtonSnapConnector.Checked = _userSettings.SnapConnector;
                // The drawing-mode checks are refreshed only for an unlocked circuit without
                // behavior flags; otherwise the buttons keep their last checked state.
                if (_activeWindow != null && _activeWindow.Circuit != null && flagCircuitValidForEditing && !displaying_graphical_symbols)
                {
                    ToolStripButtonDrawConductionLine.Checked = MenuItemDrawConductionLine.Checked = _activeWindow.IsDrawingConductionLine();
                    ToolStripButtonDrawLine.Checked = MenuItemDrawLine.Checked = _activeWindow.IsDrawingLine();
                    ToolStripButtonDrawPolyLine.Checked = MenuItemDrawPolyLine.Checked = _activeWindow.IsDrawingPolyLine();
                    ToolStripButtonDrawRectangle.Checked = MenuItemDrawRectangle.Checked = _activeWindow.IsDrawingRectangle();
                    ToolStripButtonDrawCircle.Checked = MenuItemDrawCircle.Checked = _activeWindow.IsDrawingCircle();
                    ToolStripButtonDrawEllipse.Checked = MenuItemDrawEllipse.Checked = _activeWindow.IsDrawingEllipse();
                    ToolStripButtonDrawText.Checked = MenuItemDrawText.Checked = _activeWindow.IsDrawingText();
                    ToolStripButtonDrawStaticTable.Checked = MenuItemDrawStaticTable.Checked = _activeWindow.IsDrawingStaticTable();
                    ToolStripButtonDrawImage.Checked = MenuItemDrawImage.Checked = _activeWindow.IsDrawingImage();
                    ToolStripButtonDrawListOrTable.Checked = MenuItemDrawFlexList.Checked = _activeWindow.IsDrawingFlexList();
                    MenuItemDrawCableMap.Checked = _activeWindow.IsDrawingCableMap();
                    MenuItemDrawCableList.Checked = _activeWindow.IsDrawingCableList();
                    MenuItemDrawTubeList.Checked = _activeWindow.IsDrawingTubeList();
                    MenuItemDrawWiringList.Checked = _activeWindow.IsDrawingWiringList();
                    ToolStripButtonDimH.Checked = MenuItemDimH.Checked = _activeWindow.IsDrawingDimH();
                    ToolStripButtonDimV.Checked = MenuItemDimV.Checked = _activeWindow.IsDrawingDimV();
                    ToolStripButtonDimD.Checked = MenuItemDimD.Checked = _activeWindow.IsDrawingDimD();
                    ToolStripButtonDimA.Checked = MenuItemDimA.Checked = _activeWindow.IsDrawingDimA();
                    ToolStripButtonDimF.Checked = MenuItemDimF.Checked = _activeWindow.IsDrawingDimF();
                    ToolStripButtonDrawSingleTerminal.Checked = MenuItemDrawTerm.Checked = _activeWindow.IsDrawingTerminal();
                    ToolStripButtonDrawMultipleTerminals.Checked = MenuItemDrawTerms.Checked = _activeWindow.IsDrawingTerminals();
                    ToolStripButtonDrawCable.Checked = MenuItemDrawCable.Checked = _activeWindow.IsDrawingCable();
                    toolStripButtonEditMode.Checked = _activeWindow.IsEditMode();
                }
                // The project window's visibility is reflected in the menu check, and the item is
                // enabled only when there is at least one project.
                MenuItemViewProject.Checked = (_projectWindow != null && _projectWindow.Visible);
                MenuItemViewProject.Enabled = (_projectWindow != null && Projects.Count > 0);
                // The project window's Tag holds whichever toolbar button matches its docked side,
                // so only the left or the right button and separator show. The Enabled test comes
                // first, which keeps Tag from being read when the window is null.
                ToolStripButtonProjectLeft.Visible = ToolStripButtonProjectLeft.Enabled = ToolStripSeparatorProjectLeft.Visible = (MenuItemViewProject.Enabled && _projectWindow.Tag == ToolStripButtonProjectLeft);
                ToolStripButtonProjectRight.Visible = ToolStripButtonProjectRight.Enabled = ToolStripSeparatorProjectRight.Visible = (MenuItemViewProject.Enabled && _projectWindow.Tag == ToolStripButtonProjectRight);
                    // Object browser items are refreshed only when that feature is enabled;
                    // otherwise they keep whatever state they had.
                    if (SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Feature.ObjectBrowser))
                    {
                        MenuItemViewObjectBrowser.Checked = (_objectBrowser != null && _objectBrowser.Visible);
                        MenuItemViewObjectBrowser.Enabled = (_objectBrowser != null && Projects.Count > 0);
                        // The same Tag comparison as for the project window picks the left or
                        // right object browser button, guarded by the Enabled value in the same
                        // way.
                        ToolStripButtonObjectBrowserLeft.Visible = ToolStripButtonObjectBrowserLeft.Enabled = ToolStripSeparatorObjectBrowserLeft.Visible = (MenuItemViewObjectBrowser.Enabled && _objectBrowser.Tag == ToolStripButtonObjectBrowserLeft);
                        ToolStripButtonObjectBrowserRight.Visible = ToolStripButtonObjectBrowserRight.Enabled = ToolStripSeparatorObjectBrowserRight.Visible = (MenuItemViewObjectBrowser.Enabled && _objectBrowser.Tag == ToolStripButtonObjectBrowserRight);
                    }
                MenuItemViewCompLib.Checked = (_componentLibrary != null && _componentLibrary.Visible);
                MenuItemViewCompLib.Enabled = _componentLibrary != null;
                // The component library buttons use the same Tag scheme;
                // MenuItemViewCompLib.Enabled is false when the library is null, so Tag is not
                // read then.
                ToolStripButtonComponentLibraryLeft.Visible = ToolStripButtonComponentLibraryLeft.Enabled = ToolStripSeparatorComponentLibraryLeft.Visible = (MenuItemViewCompLib.Enabled && _componentLibrary.Tag == ToolStripButtonComponentLibraryLeft);
                ToolStripButtonComponentLibraryRight.Visible = ToolStripButtonComponentLibraryRight.Enabled = ToolStripSeparatorComponentLibraryRight.Visible = (MenuItemViewCompLib.Enabled && _componentLibrary.Tag == ToolStripButtonComponentLibraryRight);
                MenuItemReferenceDesignationEN81346_2.Checked = GalriVia.Options.Default.ReferenceDesignationEN81346_2.Value;

                // Library operations require the library and an unlocked circuit; with no circuit
                // open the lock flag is true, so they depend only on the library's own answers.
                if (_componentLibrary != null && flagCircuitValidForEditing)
                {
                    MenuItemRemoveActiveLibrary.Enabled = _componentLibrary.CanRemoveActiveLibrary(true);
                    MenuItemRenameActiveLibrary.Enabled = _componentLibrary.CanRenameActiveLibrary(true);
                    MenuItemExportActiveLibrary.Enabled = _componentLibrary.CanExportActiveLibrary(true);
                    MenuItemImportIntoActiveLibrary.Enabled = _componentLibrary.CanImportIntoActiveLibrary(true);
                    MenuItemCopyActiveLibrary.Enabled = _componentLibrary.CanCopyActiveLibrary(true);
                    MenuItemActiveLibraryProperties.Enabled = _componentLibrary.CanEditActiveLibraryProperties(true);
                }
                else
                {
                    MenuItemRemoveActiveLibrary.Enabled = false;
                    MenuItemRenameActiveLibrary.Enabled = false;
                    MenuItemExportActiveLibrary.Enabled = false;
                    MenuItemImportIntoActiveLibrary.Enabled = false;
                    MenuItemCopyActiveLibrary.Enabled = false;
                    MenuItemActiveLibraryProperties.Enabled = false;
                }
                // Select All needs an open, editable circuit that has at least one component.
                if (_activeWindow != null && _activeWindow.Circuit != null && _activeWindow.Circuit.Components.Count > 0 && flagCircuitValidForEditing && flagCircuitCanBeChanged)
                {
                    MenuItemSelectAll.Enabled = true;
                }
                else MenuItemSelectAll.Enabled = false;
                // When single-circuit file creation is disabled, New is available only with a
                // usable project; when it is enabled, New is not changed here.
                if (!Options.Default.EnableSingleCircFileCreation.Value)
                {
                    ToolStripButtonNew.Enabled = MenuItemNew.Enabled = flagActiveProjectOk;
                }
                // All project management items share the one usable-project test.
                MenuItemProjectProps.Enabled =
                MenuItemManageVirtualObjects.Enabled =
                MenuItemManageTerminals.Enabled =
                MenuItemManageSignals.Enabled =
                MenuItemManageCables.Enabled =
                MenuItemManageCrossReferences.Enabled =
                MenuItemManageWires.Enabled =
                MenuItemManageLocations.Enabled =
                MenuItemManageFunctions.Enabled =
                flagActiveProjectOk;
                if (flagActiveProjectOk && _activeWindow != null && !displaying_graphical_symbols)
                {
                    // Adding the circuit to the project requires that the active project does not
                    // already contain it and that the circuit belongs to no project; removing it
                    // requires that the active project contains it.
                    bool tmp = (activeProject != null && activeProject.Data != null && activeProject.ContainsCircuit(_activeWindow.Circuit));
                    MenuItemAddCircuitToProject.Enabled = !tmp && compProject == null;
                    MenuItemRemoveCircuitFromProject.Enabled = tmp;
                }
                else
                {
                    MenuItemAddCircuitToProject.Enabled = false;
                    MenuItemRemoveCircuitFromProject.Enabled = false;
                }
                // Save All has the same condition as project Save: a usable project whose state is
                // zero.
                MenuItemSaveAll.Enabled =
                ToolStripButtonSaveAll.Enabled =
                flagActiveProjectOk && !flagProjectActive;
                // Renumbering pages needs at least one circuit; the usable-project test runs
                // first, so Data is never null when AllCircuits is read.
                MenuItemRenumberProjectPages.Enabled = flagActiveProjectOk && activeProject.Data.AllCircuits.Count > 0;
                MenuItemProjectReport.Enabled =
               MenuItemExportProject.Enabled =
               MenuItemArchiveProject.Enabled =
               MenuItemCloseProject.Enabled =
               MenuItemProjectPartsList.Enabled =
               flagActiveProjectOk;
                // Saving the project as a component library is allowed under the same condition as
                // Save All.
                MenuItemSaveProjectAsComponentLibrary.Enabled = flagActiveProjectOk && !flagProjectActive;
                if (_activeWindow != null)
                {
                    MenuItemCircuitProps.Enabled = !displaying_graphical_symbols;
                    MenuItemPartsListProps.Enabled = true;
                    MenuItemPaperSize.Enabled = !displaying_graphical_symbols;
                    // Drawing check needs the circuit to be unlocked and changeable; both flags
                    // are true when the window has no circuit.
                    ToolStripButtonCheck.Enabled = MenuItemCheckDrawing.Enabled = flagCircuitValidForEditing && flagCircuitCanBeChanged;
                    MenuItemCircuitLanguage.Enabled = true;
                    MenuItemPaperSize.Enabled = true;
                    MenuItemCircuitSettings.Enabled = true;
                    MenuItemTitleBlock.Enabled = true;
                    MenuItemDrawingFrame.Enabled = !displaying_graphical_symbols;
                    MenuItemPageLayout.Enabled = !displaying_graphical_symbols;
                }
                else
                {
                    MenuItemCircuitProps.Enabled = false;
                    MenuItemPartsListProps.Enabled = false;
                    MenuItemPaperSize.Enabled = false;
                    ToolStripButtonCheck.Enabled = MenuItemCheckDrawing.Enabled = false;
                    MenuItemCircuitLanguage.Enabled = false;
                    MenuItemPaperSize.Enabled = false;
                    MenuItemCircuitSettings.Enabled = false;
                    MenuItemTitleBlock.Enabled = false;
                    MenuItemDrawingFrame.Enabled = false;
                    MenuItemPageLayout.Enabled = false;
                }
                if (_activeWindow != null && _activeWindow.Circuit != null)
                {
                    MenuItemNewWindow.Enabled = true;
                    MenuItemViewOverview.Enabled = true;
                    MenuItemViewOverview.Checked = (_overviewWindow != null && _overviewWindow.Visible);
                    // Tiling and cascading need more than one circuit window; with one window they
                    // stay disabled.
                    MenuItemTileHorizontally.Enabled = MenuItemTileVertically.Enabled = _circuitWindows.Count > 1;
                    MenuItemCascadeWindows.Enabled = _circuitWindows.Count > 1;
                    MenuItemCloseAllWindows.Enabled = true;
                }
                else
                {
                    MenuItemNewWindow.Enabled = false;
                    MenuItemViewOverview.Enabled = false;
                    MenuItemViewOverview.Checked = false;
                    MenuItemTileHorizontally.Enabled = MenuItemTileVertically.Enabled = false;
                    MenuItemCascadeWindows.Enabled = false;
                    MenuItemCloseAllWindows.Enabled = false;
                }
                // Drawing and insert tools need diagram view, an unlocked circuit that is not
                // read-only, and either no behavior flags or the WBT_NOEDIT bit clear.
                if (_activeWindow != null && _activeWindow.Circuit != null && _activeWindow.View == CircuitForm.DiagramView.Diagram && flagCircuitValidForEditing && !_activeWindow.Circuit.IsReadOnly)
                {
                    if (!displaying_graphical_symbols || ((_activeWindow.Circuit.Behavior.Flags) & GalriVia.WindowBehaviorFlags.WBT_NOEDIT) != GalriVia.WindowBehaviorFlags.WBT_NOEDIT)
                    {
                        // Items in the Draw menu and one level of their submenus are enabled
                        // together; deeper submenus are not visited.
                        foreach (ToolStripItem ti in MenuItemDraw.DropDownItems)
                        {
                            ti.Enabled = true;
                            if (ti is ToolStripMenuItem)
                            {
                                foreach (ToolStripItem ti2 in ((ToolStripMenuItem)ti).DropDownItems)
                                    ti2.Enabled = true;
                            }
                        }
                        foreach (ToolStripItem ti in ToolStripDraw.Items) ti.Enabled = true;
                        foreach (ToolStripItem ti in ToolStripDimensions.Items) ti.Enabled = true;
                        foreach (ToolStripItem ti in MenuItemInsertObjects.DropDownItems) ti.Enabled = true;
                        // The custom database insert menu is enabled only when it has entries, so
                        // an empty submenu stays greyed out.
                        if (MenuItemInsertFromCustomDB.DropDownItems.Count > 0)
                        {
                            MenuItemInsertFromCustomDB.Enabled = true;
                        }
                        else MenuItemInsertFromCustomDB.Enabled = false;
                    }
                    else
                    {
                        // Behavior flags with WBT_NOEDIT set disable the same draw, dimension and
                        // insert items that the branch above enables.
                        foreach (ToolStripItem ti in MenuItemDraw.DropDownItems)
                        {
                            ti.Enabled = false;
                            if (ti is ToolStripMenuItem)
                            {
                                foreach (ToolStripItem ti2 in ((ToolStripMenuItem)ti).DropDownItems)
                                    ti2.Enabled = false;
                            }
                        }
                        foreach (ToolStripItem ti in ToolStripDraw.Items) ti.Enabled = false;
                        foreach (ToolStripItem ti in ToolStripDimensions.Items) ti.Enabled = false;
                        foreach (ToolStripItem ti in MenuItemInsertObjects.DropDownItems) ti.Enabled = false;
                    }
                }
                else
                {
                    // Any other case, such as no circuit, parts list view, a lock or read-only,
                    // disables the same set of items.
                    foreach (ToolStripItem ti in MenuItemDraw.DropDownItems)
                    {
                        ti.Enabled = false;
                        if (ti is ToolStripMenuItem)
                        {
                            foreach (ToolStripItem ti2 in ((ToolStripMenuItem)ti).DropDownItems)
                                ti2.Enabled = false;
                        }
                    }
                    foreach (ToolStripItem ti in ToolStripDraw.Items) ti.Enabled = false;
                    foreach (ToolStripItem ti in ToolStripDimensions.Items) ti.Enabled = false;
                    foreach (ToolStripItem ti in MenuItemInsertObjects.DropDownItems) ti.Enabled = false;
                }
                // Check for updates is available when there is no update checker, or when it is
                // neither checking nor downloading.
                MenuItemCheckForUpdates.Enabled = ((_updateChecker == null) || ((!_updateChecker.IsChecking) && (!_updateChecker.IsDownloading)));
                // The status bar is updated for the active window, which may be null.
                UpdateStatusBar(_activeWindow, false);
                // Editing or saving a profile needs a custom profile with a file name outside the
                // factory profile path; the prefix test lowercases both strings, so a path
                // differing only in letter case still counts as factory.
                MenuItemEditProfile.Enabled = MenuItemSaveProfileAs.Enabled = (CurrentCustomProfile != null) && !string.IsNullOrEmpty(CurrentCustomProfile.Info.FileName) && !CurrentCustomProfile.Info.FileName.ToLower().StartsWith(SharedResources.FactoryProfilePath.ToLower());
                // The window's OpenObject result enables Properties and is also kept for the
                // context menu.
                MenuItemProperties.Enabled = flagCanOpenObject = (_activeWindow != null && _activeWindow.OpenObject(true));
                // In the cloud edition, the share button is disabled when no circuit is open; this
                // code never enables it, and any exception is ignored.
                if (SharedResources.IsCloudEdition)
                {
                    try
                    {
                        if (_activeWindow == null || _activeWindow.Circuit == null)
                        {
                            if (_cloudPanel != null && _cloudPanel.ButtonShare != null)  _cloudPanel.ButtonShare.Enabled = false;
                        }
                    }
                    catch
                    { 
                    }
                }
                if (_activeWindow != null && _activeWindow.Circuit != null)
                {
                    // Component description editing is checked only with a circuit open; without
                    // one the flag stays false and the menu item is disabled.
                    flagCanCompDescription = CanEditComponentDescription(_activeWindow.Circuit, true);
                }
                MenuItemComponentDescription.Enabled = flagCanCompDescription;
                // The context menu is rebuilt only when requested. Every flag passed in must
                // already hold its final value, which is why this call comes after all flag
                // computations.
                if (_activeWindow != null && update_context_menu)
                {
                    // Copying parts is asked of the window here only, as it is needed solely for
                    // the context menu.
                    bool flagCanCopyParts = _activeWindow.CanCopyParts(true);
                    flagCanSplitObjects = SplitObjects(true);
                    if (SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Feature.FluidDrawV7))
                    {
                        // When a conductor line type is selected, splitting is turned off and
                        // opening the library file is allowed; this applies only with the
                        // FluidDrawV7 feature enabled.
                        flagSelectedConductorLineType = IsConductorLineTypeSelected(true);
                        if (flagSelectedConductorLineType) flagCanSplitObjects = false;
                        flagCanOpenComponentLibraryFile = flagSelectedConductorLineType || CanOpenComponentLibraryFile(true);
                    }
                    _activeWindow.UpdateContextMenu(flagCanCopy, flagCanDelete, flagCanPasteParts,
                        flagCanCreateGroup, flagCanUngroup, flagCanAddToGroup, flagCanRotate, flagCanAlign,
                        flagCanMirror, flagCanOpenObject, flagCanCopyParts, flagPartsSelected,
                        flagSingleObjectSelected, flagCanCompDescription, flagCanSplitObjects,
                        flagCanOpenComponentLibraryFile, flagSelectedConductorLineType, flagCanAddOrEditWires, flagCanEditWires,
                        flagCanAddCable, flagCanAddBusbar, flagCanAddWire, flagCanAddSignal, flagCanEditGroup, flagCanSetActiveGroup);
                }
                if (_activeWindow != null && _activeWindow.Circuit != null)
                {
                    // The properties panel follows the active circuit. It is not cleared when no
                    // circuit is open.
                    UpdatePropertiesPanel(_activeWindow.Circuit);
                }
                try
                {
                    // Ribbon update failures are caught and ignored so the window captions are
                    // still refreshed.
                    if (_ribbon != null) UpdateRibbon(_ribbon);
                }
                catch
                {
                }
                // Every circuit window's caption is refreshed, not just the active one's.
                foreach (CircuitForm frm in _circuitWindows)
                    frm.SetCaption();
            }
            catch
            {
            }
        }
    }
}
