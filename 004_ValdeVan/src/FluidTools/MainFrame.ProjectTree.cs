/*
 * Handles the project-tree side of the main window: saving changed projects and circuits, showing
 * or hiding the tree panel, adding folders and circuits, removing tree nodes, and editing static
 * position numbers. SaveModifiedItems first refreshes text links in circuits that are open in
 * editors. It then runs a cancellable progress pass that refreshes stale links and collects dirty
 * projects and circuits into one list, lets the user confirm that list, and writes the chosen
 * items as XML. The _f2f49_ flags on projects and circuits are shared state: the tree edits here
 * set them, the save scan reads them, and a project's flag is cleared once it is written.
 * EditStaticPosNumbers keeps the project's StaticPosNo provider and the root node's _f2dd9_
 * display entries matched in both directions, then calls UpdateStaticPosNumbers to reapply texts
 * in the circuits. Several methods put their work in try blocks with empty catches, so a failure
 * there ends in null, false or a silent stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Xml.XPath;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing.Printing;
using System.Collections;
using DPG = ValdeVan.Common.Controls.Dialogs.Print;
using FTWin;
using DevExpress.XtraEditors;
using ValdeVan.Common.App2App.Tools;
using Microsoft.Web.WebView2.Core;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        #region Implementation

        #region MainFrame

        #region Methods
        /// <summary>
        /// Returns true when nothing needed saving, or when the user confirmed the save dialog and
        /// every chosen item was written. Returns false when the progress dialog does not end with
        /// OK, when a write step fails, or when an exception reaches the outer catch. Items in
        /// additionalItems go into the list before the scan, so they are offered in the save dialog
        /// even if they are not flagged. After the outer loop, a false result also sets _f1aa6_ to
        /// false.
        /// </summary>
        private bool SaveModifiedItems(GalriVia.FTProject[] Projects, ArrayList additionalItems = null)
        {
            // Holds a mix of FTProject and FTCircuit objects plus anything passed in
            // additionalItems. The write loop acts on the first two types only, so an item of any
            // other type can be offered in the dialog but is not written here.
            ArrayList changedItems;
            // Filled during the scan with circuits from the internal node of projects whose
            // _f1e63_ is false. It decides whether a dirty circuit marks its project or itself as
            // changed, and every project save writes these circuits. The list is never cleared, so
            // when the outer loop repeats it keeps growing, and Contains keeps duplicates out.
            var internalCircuits = new List<GalriVia.FTCircuit>();
            bool saved = false;

            // Maps a circuit ID to the component array that _f19c6_ returned in the first phase.
            // The scan phase reuses these arrays in UpdateTextLinks. Circuits that were not
            // visible have no entry and get null there.
            var circ_pot_tri_cons = new Dictionary<long, GalriVia.FTComponent[]>();
            // First phase. If refreshing a visible circuit throws, the empty catch skips the rest
            // of this phase and the save phase still runs.
            try
            {
                foreach (GalriVia.FTProject project in Projects)
                {
                    // Only circuits shown in an editor of DrawingViews and belonging to this project
                    // get refreshed here; the list is sized to the editor count since it can never
                    // hold more entries than that.
                    var visibleCircuits = new List<GalriVia.FTCircuit>(DrawingViews.Count);
                    // A project without a circuit_tree contributes no visible circuits, so the
                    // loop below does nothing for it.
                    if (project.circuit_tree != null)
                    {
                        foreach (DrawingView editor in DrawingViews)
                        {
                            if (!visibleCircuits.Contains(editor._fdac_)) // avoid multiple entries
                            {
                                if (project._f2e71_(editor._fdac_))
                                    visibleCircuits.Add(editor._fdac_);
                            }
                        }
                    }
                    foreach (GalriVia.FTCircuit circuit in visibleCircuits)
                    {
                        // Computed once per visible circuit. It is used immediately here and also
                        // cached by ID for the scan phase.
                        var potTriCons = circuit._f19c6_(GalriVia.FTObject.SymbolType.NA, false, -1L, project);
                        circ_pot_tri_cons[circuit.ID] = potTriCons;

                        // Passed by ref because UpdateTextLinks takes it that way. Its value after
                        // the call is not read.
                        var updateReferences = true;
                        // UpdateTextLinks returns the new component list, which replaces
                        // circuit.Components. Of the three out values, only the second ("changed")
                        // is used.
                        circuit.Components = GalriVia.FTCircuit.UpdateTextLinks(circuit.Components, circuit, project,
                            potTriCons, _f132f_, out _, out var changed, out _, ref updateReferences, null);
                        if (changed)
                        {
                            circuit._f2f49_ = true; // mark dirty
                        }
                    }
                }
            }
            catch
            {
            }

            // Second phase. Any exception that reaches its catch sets saved to false, and the
            // method then returns false.
            try
            {
                changedItems = new ArrayList();
                if (additionalItems != null && additionalItems.Count > 0)
                {
                    changedItems.AddRange(additionalItems);
                }

                // Normally runs once. It repeats only when, after a save, some project is flagged
                // but was not in the list before the dialog. It ends through break when nothing is
                // dirty, after a save, or after a cancelled save dialog, and through return false
                // on a failed step.
                while (true)
                {
                    // how many circuits are there?
                    int circuitCount = 0;
                    // Both counters cover only circuits whose _f2daf_ is false, which is the same
                    // filter the scan uses. They are shared across all projects, so the progress
                    // bar runs once over the whole set.
                    int processedCount = 0;
                    foreach (GalriVia.FTProject prj in Projects)
                    {
                        if (prj.circuit_tree != null)
                        {
                            foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
                            {
                                if (!circ._f2daf_)
                                {
                                    circuitCount += 1;
                                }
                            }
                        }
                    }

                    // The progress dialog runs this delegate. The delegate fills changedItems,
                    // internalCircuits and processedCount, which are declared outside it, so the
                    // results are read after ShowDialog returns. The body is synchronous and
                    // returns Task.CompletedTask.
                    var _action_ = new Func<ValdeVan.Common.Controls.CancellableProgressDialog, CancellationToken, Task>(
                        (dlg, token) =>
                        {

                            foreach (GalriVia.FTProject project in Projects)
                            {
                                // Cancellation is checked per project and per circuit. The loops
                                // then stop, and ThrowIfCancellationRequested at the end raises
                                // OperationCanceledException into the dialog.
                                if (token.IsCancellationRequested) break;
                                if (project != null)
                                {
                                    dlg.OperationName = project.file_name;
                                    // Fetched once per project and passed to each UpdateTextLinks
                                    // call for that project's circuits.
                                    var componentCircuits = project.GetComponentCircuits();
                                    // A project that is already flagged goes into the list here.
                                    // The per-circuit checks further down use Contains, so it is
                                    // not added a second time.
                                    if (project._f2f49_)
                                    {
                                        changedItems.Add(project);
                                    }
                                    // Only projects whose _f1e63_ is false have their
                                    // internal-node circuits gathered. For those circuits, the
                                    // project is saved instead of the circuit.
                                    if (!project._f1e63_ && project.circuit_tree != null)
                                    {
                                        GalriVia.FTTreeNode internalNode = project.circuit_tree._f436f_();
                                        if (internalNode != null && internalNode.Circuits != null)
                                        {
                                            foreach (GalriVia.FTCircuit circuit in internalNode.Circuits)
                                            {
                                                if (!internalCircuits.Contains(circuit))
                                                {
                                                    internalCircuits.Add(circuit);
                                                }
                                            }
                                        }
                                    }

                                    // References, the reference tree and the object IDs are
                                    // collected once per project. All circuits of that project
                                    // that need an update share them. Projects with no circuits
                                    // skip this work.
                                    if (project.circuit_tree != null && project.circuit_tree.AllCircuits.Count > 0)
                                    {
                                        System.Collections.Hashtable objectIds = null;

                                        project.CollectReferences(new GalriVia.FTCircuit(_f132f_),
                                            out var referenceTree, out var references, true, true,
                                            true, true, true, false, false, false, false);

                                        objectIds = project.CollectObjectIDs(new GalriVia.FTCircuit(_f132f_));


                                        #region Update Components Text

                                        // Enumerating the root node yields that project's
                                        // circuits. Circuits with _f2daf_ set are skipped, do not
                                        // count toward progress, and are never added to the list.
                                        foreach (GalriVia.FTCircuit circ in project.circuit_tree)
                                        {
                                            if (circ._f2daf_)
                                            {
                                                continue; // skip
                                            }

                                            if (token.IsCancellationRequested) break;

                                            // Example: with 8 circuits and 3 already processed,
                                            // 3*100/8 = 37 under integer division. The position is
                                            // set before processedCount is incremented, so the
                                            // first circuit shows 0. The guard avoids a division
                                            // by zero, and Math.Min caps the value at 100.
                                            if (circuitCount > 0)
                                                dlg.ProgressPosition = Math.Min(100, Convert.ToInt32(processedCount * 100 / circuitCount));

                                            processedCount++;

                                            // Acts as a pre-check so that UpdateTextLinks runs
                                            // only when it may change something. It looks only at
                                            // components with a text box whose type is not None.
                                            // Such a component triggers an update when its type is
                                            // not _e191_, or when the type is _e191_ and the
                                            // attached object is missing, or is a component or
                                            // connector outside this circuit. The first match ends
                                            // the check.
                                            bool needsUpdate = false;
                                            foreach (GalriVia.FTComponent component in circ.Components)
                                            {
                                                if
                                                (
                                                    component.GraphProps.text_box != null &&
                                                    component.GraphProps.text_box.text_type != GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType.None
                                                )
                                                {
                                                    if (component.GraphProps.text_box.text_type != GalriVia.FTComponent.ComponentGraphics.FTTextBox
                                                        .TextType._e191_)
                                                    {
                                                        needsUpdate = true;
                                                        break;
                                                    }
                                                    if (component.attached_object == null)
                                                    {
                                                        needsUpdate = true;
                                                        break;
                                                    }
                                                    if
                                                    (
                                                        component.attached_object is GalriVia.FTComponent &&
                                                        !circ.Components.Contains((GalriVia.FTComponent)component.attached_object)
                                                    )
                                                    { needsUpdate = true; break; }
                                                    // A connector counts as inside the circuit when the
                                                    // component that owns it is in circ.Components.
                                                    if
                                                    (
                                                        component.attached_object is GalriVia.FTConnector &&
                                                        !circ.Components.Contains(((GalriVia.FTConnector)component.attached_object).component)
                                                    )
                                                    { needsUpdate = true; break; }
                                                }
                                            }
                                            if (needsUpdate)
                                            {
                                                var updateReferences = true;

                                                // Uses the full overload with the per-project
                                                // references. The cached _f19c6_ array exists only
                                                // for circuits that were visible in the first phase;
                                                // every other circuit passes null.
                                                circ.Components = GalriVia.FTCircuit.UpdateTextLinks(circ.Components, circ, project, references, referenceTree, objectIds, componentCircuits, circ_pot_tri_cons.ContainsKey(circ.ID) ? circ_pot_tri_cons[circ.ID] : null, _f132f_, out _, out var changed, out _, ref updateReferences, null);
                                                if (changed)
                                                {
                                                    circ._f2f49_ = true;
                                                }
                                            }

                                            // A circuit of a _f1e63_ project, or an internal
                                            // circuit, is written as part of its project, so when
                                            // it is dirty the project goes into the list.
                                            // Otherwise the circuit itself goes in. A circuit with
                                            // _f14_ set is added in neither case.
                                            if (project._f1e63_ || internalCircuits.Contains(circ))
                                            {
                                                //dirty project
                                                if (circ._f2f49_ && !circ._f14_ && !changedItems.Contains(project))
                                                {
                                                    changedItems.Add(project);
                                                }
                                            }
                                            else if (circ._f2f49_ && !circ._f14_ && !changedItems.Contains(circ))
                                            {
                                                changedItems.Add(circ);
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                            token.ThrowIfCancellationRequested();
                            return Task.CompletedTask;
                        }
                    );
                    // These three are stopped while the modal dialog runs. The finally block below
                    // restarts them, including after the early return when the dialog does not end
                    // with OK.
                    _f8fc_.Stop();
                    _f1b67_.Stop();
                    _f1b68_.Stop();
                    try
                    {
                        // An exception from the dialog is caught here, and the code continues with
                        // whatever changedItems holds at that point.
                        try
                        {
                            using (var waitdlg = new ValdeVan.Common.Controls.CancellableProgressDialog(AppName, GalriVia.SharedResources.TransProg("~ButtonCancel"),_action_))
                            {

                                waitdlg.OperationName = GalriVia.SharedResources.TransProg("~MenuItemCloseProject");
                                waitdlg.InfoText = GalriVia.SharedResources.TransProg("~TitlePleaseWait");
                                // Any result other than OK, such as a cancel, returns false at
                                // once. This return comes before the end of the method, so _f1aa6_
                                // is not touched on this path.
                                if (waitdlg.ShowDialog(this) != DialogResult.OK)
                                    return false;
                            }
                        }
                        catch { }
                    }
                    finally
                    {
                        _f8fc_.Start();
                        _f1b67_.Start();
                        _f1b68_.Start();
                    }

                    // Nothing is dirty, so the result is true and no save dialog is shown.
                    if (changedItems.Count < 1)
                    {
                        saved = true;
                        break;
                    }

                    // Takes a snapshot before the save dialog receives the list. The repeat check
                    // after saving uses it to find projects that were not offered. The write loop
                    // below acts on whatever changedItems holds once the dialog closes.
                    var itemsBefore = (ArrayList)changedItems.Clone();
                    var saveDialog = new dlgSaveChanges(_f1b7e_, changedItems);

                    // If the dialog does not end with OK, control falls to the final break with
                    // saved still false, so the method returns false and clears _f1aa6_.
                    if (saveDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // One writer is created per confirmed dialog and used for every item. It
                        // carries AppName and _f1a2e_ as creator data into the written files.
                        var xmlWriter = new GalriVia.XMLInOut(_f132f_);

                        xmlWriter.creator_app = AppName;
                        xmlWriter.creator_version = _f1a2e_;

                        foreach (object o in changedItems)
                        {
                            if (o is GalriVia.FTProject)
                            {
                                var prj = (GalriVia.FTProject)o;
                                // Projects with both _f43a0_ and _f2f3d_ set are saved through
                                // SaveProject instead of the XML path below. If that fails, the
                                // whole save stops with false.
                                if (prj._f43a0_ && prj._f2f3d_)
                                {
                                    if (!SaveProject(prj, false))
                                    {
                                        return false;
                                    }
                                    continue;
                                }

                                // progressDialog is a field, and a new ProgressForm is created for
                                // each project written this way. It is set to 100 and closed when
                                // the write completes and on the three early failures that follow
                                // it.
                                progressDialog = new GalriVia.ProgressForm(GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading"), null);
                                progressDialog.Show(this);
                                progressDialog.SetValue(0);

                                if (!_f215d_(prj.file_name, false))
                                {
                                    progressDialog.SetValue(100);
                                    progressDialog.Close();
                                    return false;
                                }

                                // When _f1aa9_._f2321_ is set, a backup of the existing project
                                // file is made before anything below overwrites it.
                                if (_f1aa9_._f2321_)
                                    //MRU
                                    GalriVia._c237_.CreateBackup(prj.file_name);

                                // _f1d84_ runs first when the project file does not exist yet or
                                // when _f1e62_ is below 1. If it fails, nothing is written.
                                if (!File.Exists(prj.file_name) || prj._f1e62_ < 1)
                                {
                                    if (!_f1d84_(prj, null, false, false))
                                    {
                                        progressDialog.SetValue(100);
                                        progressDialog.Close();
                                        return false;
                                    }
                                }

                                // den Inhalt des FT-structure im XML speichern
                                if (!xmlWriter.WriteProjectFile(prj.file_name, prj, _f1abb_, progressDialog.SetValue))
                                {
                                    // The message shows the file name on one line and the
                                    // translated failure text below it. The caller then gets
                                    // false, and later items are not written.
                                    _fd00_(prj.file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"),
                                        AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    progressDialog.SetValue(100);
                                    progressDialog.Close();
                                    return false;
                                }

                                // den Inhalt der Projektseite in die Projektdatei speichern
                                _f2160_(prj.file_name, true);

                                // internalCircuits spans all projects scanned, not only prj. Each
                                // of those circuits is written when it is flagged or when its file
                                // does not exist yet. A failed write returns false before
                                // progressDialog is closed.
                                foreach (GalriVia.FTCircuit circuit in internalCircuits)
                                {
                                    if (circuit._f2f49_ || !File.Exists(circuit.file_name))
                                    {
                                        // den Inhalt der Circuit-Page in die Circuit-Datei speichern
                                        if (!xmlWriter.WriteCircuitFile(circuit.file_name, circuit, null, false, _f1abb_))
                                        {
                                            _fd00_(circuit.file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"),
                                                AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return false;
                                        }
                                    }
                                }

                                // Clearing the flag after a successful write means that, if the
                                // outer loop repeats, the scan does not add this project again,
                                // and the repeat check does not count it.
                                prj._f2f49_ = false;

                                progressDialog.SetValue(100);
                                progressDialog.Close();
                            }
                            else if (o is GalriVia.FTCircuit)
                            {
                                var circuit = (GalriVia.FTCircuit)o;
                                // ownerProject may be null, and the branches below treat a circuit
                                // without an owner on its own.
                                var ownerProject = _f1456_(circuit);
                                // Circuits with both _f2dc7_ and _f2f3d_ set go through _f1d38_
                                // when they have no owner. Otherwise their whole owner project is
                                // saved through SaveProject. A false result from either stops the
                                // save.
                                if (circuit._f2dc7_ && circuit._f2f3d_)
                                {
                                    if (ownerProject == null)
                                    {
                                        if (_f1d38_(circuit, false))
                                        {
                                            continue;
                                        }
                                        return false;
                                    }
                                    if (SaveProject(ownerProject, false))
                                    {
                                        continue;
                                    }
                                    return false;
                                }

                                // Nothing is written here for a circuit whose owner has _f1e63_
                                // set. Such a circuit only reaches this point through
                                // additionalItems, because the scan adds the project in its place.
                                if (ownerProject == null || !ownerProject._f1e63_)
                                {
                                    // The extension compare is case-insensitive, so both
                                    // "pump.circ" and "PUMP.CIRC" take the XML path. Any other
                                    // extension goes to _f1d34_.
                                    if (Path.GetExtension(circuit.file_name).ToUpperInvariant() == ".CIRC")
                                    {
                                        if (!_f215d_(circuit.file_name, false))
                                        {
                                            return false;
                                        }
                                        if (!xmlWriter.WriteCircuitFile(circuit.file_name, circuit, null, false, _f1abb_))
                                        {
                                            _fd00_(circuit.file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"),
                                                AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return false;
                                        }
                                        _f2160_(circuit.file_name, true);
                                    }
                                    else if (!_f1d34_(circuit))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        // Reached only when every item was handled without a return false.
                        saved = true;

                        bool repeat = false;
                        // A project that is flagged now but was missing from the pre-dialog
                        // snapshot was not offered for saving. The list is cleared and the loop
                        // scans again so that the project gets its own dialog. This happens only
                        // while changedItems still holds entries.
                        foreach (GalriVia.FTProject project in Projects)
                        {
                            if (changedItems.Count > 0 && project._f2f49_ && !itemsBefore.Contains(project))
                            {
                                saved = false;
                                changedItems.Clear();
                                repeat = true;
                                break;
                            }
                        }
                        if (repeat)
                            continue;
                    }
                    // Exits after a single pass when no repeat is needed or when the save dialog
                    // was not confirmed.
                    break;
                }
            }
            catch
            {
                // Any exception in the save phase, including one thrown by a write, ends with
                // false and clears _f1aa6_.
                saved = false;
            }

            // was not saved if dialog result was not OK
            if (!saved) _f1aa6_ = false;

            return saved;
        }

        /// <summary>
        /// A shortcut for a single project with no extra items. The result is passed through
        /// unchanged.
        /// </summary>
        private bool SaveModifiedItems(GalriVia.FTProject prj)
        {
            return SaveModifiedItems(new GalriVia.FTProject[] { prj }, null);
        }

        /// <summary>
        /// Menu and toolbar handler; the sender and event args are not used.
        /// </summary>
        private void ToggleProjectView_Click(object sender, EventArgs e)
        {
            ToggleProjectView();
        }

        /// <summary>
        /// When the tree control _f1a93_ sits in a Panel, it toggles only if its Tag holds an
        /// enabled ToolStripButton. Otherwise the Checked state of MenuItemViewProject decides:
        /// checked hides the tree and unchecked shows it, so the menu item, not the tree's own
        /// visibility, controls the result. _f1aeb_ runs after every path.
        /// </summary>
        public void ToggleProjectView()
        {
            // toggles the tree view panel
            if (_f1a93_.Parent is Panel panel)
            {
                if (_f1a93_.Tag is ToolStripButton button && button.Enabled)
                {
                    if (_f1a93_.Visible)
                    {
                        // Passes 0 to PanelShow when hiding the tree; showing passes _f1b6a_ or
                        // _f1b6b_ for the panel it sits in.
                        PanelShow(0, panel);
                        button.Checked = false;
                    }
                    else
                    {
                        // Hides every other control in the panel so that the tree is the only
                        // visible one.
                        foreach (Control control in panel.Controls)
                        {
                            if (control != _f1a93_) control.Hide();
                        }
                        _f1a93_.Show();

                        // _f3cd_ and _fd08_ are the two panels. Of the three buttons on the
                        // matching side, only the one stored in the tree's Tag ends up checked. A
                        // panel that is neither of these shows the tree but gets no PanelShow
                        // call.
                        if (panel == _f3cd_)
                        {
                            PanelShow(_f1b6a_, panel);
                            _f2279_.Checked = (button == _f2279_);
                            LeftLibraryButton.Checked = (button == LeftLibraryButton);
                            LeftCircuitButton.Checked = (button == LeftCircuitButton);
                        }
                        if (panel == _fd08_)
                        {
                            PanelShow(_f1b6b_, panel);
                            RightRlaButton.Checked = (button == RightRlaButton);
                            RightLibraryButton.Checked = (button == RightLibraryButton);
                            RightCircuitButton.Checked = (button == RightCircuitButton);
                        }
                    }
                }
            }
            else
            {
                if (MenuItemViewProject.Checked)
                {
                    _f1a93_.Hide();
                }
                else
                {
                    _f1a93_.Show();
                }
            }
            _f1aeb_();
        }

        /// <summary>
        /// Asks for a folder name until CreateFolder succeeds or the user cancels. Returns the new
        /// folder, or null on cancel, on a null project or node, when IsEditAllowed refuses, or on any
        /// exception.
        /// </summary>
        public GalriVia.FTTreeNode AddFolder(GalriVia.FTProject Project, GalriVia.FTTreeNode node, string default_folder_name, bool update_treeview)
        {
            try
            {
                // IsEditAllowed is asked before the null checks, so a null Project also passes
                // through it. On refusal the dialog is never shown.
                if (!IsEditAllowed(Project, null, true))
                    return null;

                if (Project != null)
                {
                    if (node != null)
                    {
                        GalriVia.FTTreeNode folderNode = null;

                        var dialog = new FolderNameDialog(default_folder_name);

                        // Reshows the same dialog after each failed attempt. The only ways out are
                        // a created folder (break) or a dialog result other than OK (return null).
                        while (true)
                        {

                            if (dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                string folderName = dialog._f243b_;

                                // An empty name reshows the dialog without a message. A non-empty
                                // name that CreateFolder rejects shows the warning first and then
                                // reshows the dialog.
                                if (!string.IsNullOrEmpty(folderName))
                                {
                                    if ((folderNode = CreateFolder(Project, node, folderName)) != null)
                                    {
                                        Project._f2f49_ = true;
                                        // With update_treeview false, the tree display is not
                                        // refreshed through _f1d74_, and the caller must refresh
                                        // it.
                                        if (!update_treeview) break;
                                        _f1a93_._f1d74_(Project);
                                        break;
                                    }
                                }

                                if (!string.IsNullOrEmpty(folderName))
                                {
                                    MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageDescriptionExistsEnterNewDescription")
                                        , AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }

                                continue;
                            }
                            return null;
                        }
                        // Runs only after a folder was created.
                        _f1aeb_();
                        return folderNode;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Adds a folder under node and returns it. Returns null when IsEditAllowed refuses or when the
        /// name already exists under the node. The node must not be null.
        /// </summary>
        public GalriVia.FTTreeNode CreateFolder(GalriVia.FTProject Project, GalriVia.FTTreeNode node, string folderName)
        {
            if (!IsEditAllowed(Project, null, true))
                return null;

            // Creation goes ahead only when _f4365_ reports false for the name. This method does
            // not set the project's _f2f49_ flag; AddFolder sets it after a success.
            if (!node._f4365_(folderName, false, null))
            {
                // The node is built from its parent and then added to the parent's TreeNodes, so
                // it is linked from both sides.
                GalriVia.FTTreeNode folderNode = new GalriVia.FTTreeNode(node);
                folderNode.drawing_frame.inherit = true; // project-internal
                // The new folder takes the frame file name from the parent's _f4347_ when the
                // parent has one. Otherwise the name is left as the constructor set it.
                GalriVia.FrameData nodeFile = node._f4347_;
                if (nodeFile != null)
                {
                    folderNode.drawing_frame.file_name = nodeFile.file_name;
                }
                folderNode.text = folderName;
                // TreeNodes is created on first use with room for one entry.
                if (node.TreeNodes == null)
                    node.TreeNodes = new List<GalriVia.FTTreeNode>(1);
                node.TreeNodes.Add(folderNode);
                folderNode._f2eea_ = node._f2eea_; // inherit from parent node !
                folderNode.basic_unit = node.basic_unit; // inherit from parent node !
                // _f2eeb_ is set to true here, and AddCircuit sets the same flag on a new circuit.
                folderNode._f2eeb_ = true;
                return folderNode;
            }
            return null;
        }

        /// <summary>
        /// Returns null when Project or node is null, when _f1d0c_ gives no circuit, or on any
        /// exception. The project's _f2f49_ flag is not set here.
        /// </summary>
        public GalriVia.FTCircuit AddCircuit(GalriVia.FTProject Project, GalriVia.FTTreeNode node)
        {
            try
            {
                if (Project != null)
                {
                    if (node != null)
                    {
                        var circuit = _f1d0c_(Project);
                        if (circuit != null)
                        {
                            // The circuit's current _f2e30_ is passed in as the starting point,
                            // and the next free number for that node replaces it.
                            circuit._f2e30_ = Project.GetNextCircuitNumber(node, circuit._f2e30_);
                            // Passes the node itself only when its Root is the project root;
                            // otherwise the project root node is passed.
                            AddCircuitToProject(circuit, -1L, Project, node.Root == Project.circuit_tree ? node : Project.circuit_tree, false);
                            // The circuit inherits from node even when the project root was passed
                            // to AddCircuitToProject above.
                            circuit._f2eea_ = node._f2eea_; // inherit from folder
                            circuit.basic_unit = node.basic_unit; // inherit from folder
                            circuit._f2eeb_ = true;
                            return circuit;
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
        /// Does nothing when Project is null or IsEditAllowed refuses. A node without a Parent,
        /// such as the root, is never removed, but _f1aeb_ still runs.
        /// </summary>
        public void RemoveTreeNode(GalriVia.FTProject Project, GalriVia.FTTreeNode node)
        {
            try
            {
                if (Project == null)
                    return;

                if (!IsEditAllowed(Project, null, true))
                    return; // failed

                if (node != null)
                {
                    // Confirmation is asked only for _f1e63_ projects, and only when the node
                    // holds subfolders or circuits. Button2 is the default, so pressing Enter
                    // answers No and leaves the node in place.
                    if (Project._f1e63_)
                    {// folder
                        if ((node.TreeNodes != null && node.TreeNodes.Count > 0) ||
                            (node.Circuits != null && node.Circuits.Count > 0))
                        {
                            if (_fd00_(GalriVia.SharedResources.TransProg("~QuestionRemoveFolderAndContents"), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                return;
                        }
                    }

                    if (node.Parent != null)
                    {
                        // Each circuit goes through CloseEditorWindows before its file is deleted. A failed
                        // delete is ignored, so removing the node goes on.
                        foreach (GalriVia.FTCircuit circuit in node)
                        {
                            CloseEditorWindows(circuit.file_name);

                            try
                            {
                                // Circuit files are deleted from disk only when the project's
                                // _f1e63_ is false. For _f1e63_ projects, the circuits disappear
                                // only with the node.
                                if (!Project._f1e63_ && (File.Exists(circuit.file_name)))
                                    File.Delete(circuit.file_name);
                            }
                            catch
                            {
                            }
                        }
                        // The node is removed before the project is flagged and the tree display
                        // is refreshed through _f1d74_.
                        node.Parent.TreeNodes.Remove(node);
                        Project._f2f49_ = true;
                        _f1a93_._f1d74_(Project);
                    }
                    _f1aeb_();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reapplies static position texts in all circuits of prj, using the KeepTextPositions,
        /// AddText and RemoveExistingTexts values of a TextPositionsDialog. A null circuit_tree, or
        /// any exception, ends the method silently through the catch.
        /// </summary>
        private void UpdateStaticPosNumbers(GalriVia.FTProject prj)
        {
            // update static position number
            try
            {
                string message = "";
                GalriVia.FTTreeNode rootNode = prj.circuit_tree;
                int affectedCount = 0;
                // Counts circuits with _f2db1_ false, _f2daf_ false and _f2dda_ true. A count of 3
                // replaces "#" with "3" in the translated text. A count of 0 or 1 leaves the
                // message empty.
                foreach (GalriVia.FTCircuit ccicuit in rootNode)
                {
                    if (!ccicuit._f2db1_ && !ccicuit._f2daf_ && ccicuit._f2dda_)
                        affectedCount++;
                }
                if (affectedCount > 1)
                {
                    message = GalriVia.SharedResources.TransProg("~MessageActionAffectsXCircuits").Replace(
                        "#", affectedCount.ToString());
                }

                var dialog = new TextPositionsDialog(message);
                {
                    GalriVia.FTCircuit firstCircuit = null;
                    // The circuit in the active editor _f1aca_, if it belongs to this project, is
                    // treated as the first circuit. It is refreshed and gets its _f3009_ call with
                    // -1 before the loop starts.
                    if (_f1aca_ != null && _f1aca_._fdac_ != null)
                    {
                        if (rootNode._f2e71_(_f1aca_._fdac_))
                        {
                            firstCircuit = _f1aca_._fdac_;
                            firstCircuit._f2fb2_();
                            firstCircuit._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
                        }
                    }

                    // If no editor circuit was found, the first circuit in the loop becomes
                    // firstCircuit and takes the -1 call. Every later circuit passes
                    // firstCircuit._f3011_ to _f3009_, which ties its call to the first one.
                    foreach (GalriVia.FTCircuit circ in rootNode)
                    {
                        circ._f2f44_(false);
                        if (circ != firstCircuit)
                        {
                            circ._f2fb2_(); // refresh display
                        }
                        // Runs for every circuit, including the first. It wraps circ.Components in
                        // a new ComponentList and passes it together with the three dialog values.
                        circ._f2fd9_(new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(circ.Components),
                            prj, dialog.KeepTextPositions, dialog.AddText, dialog.RemoveExistingTexts, true);
                        if (firstCircuit == null)
                        {// update first circuit
                            circ._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
                            firstCircuit = circ;
                        }
                        else if (circ != firstCircuit)
                        {
                            circ._f3009_("~ActionEditComponentProperties", true, false, firstCircuit._f3011_, false, false);
                        }
                        // Each circuit is flagged through SetChangedFlag after its texts are
                        // reapplied, and _f2f46_ runs last for each one.
                        circ.SetChangedFlag();
                        circ._f2f46_();
                    }
                }
            }
            catch
            {
            }
        }



        public void EditStaticPosNumbers( GalriVia.FTProject Project )
        {
            try
            {
                // Returns at once unless the FixedPosNumbers check of _f3369_ passes. In that case
                // nothing, not even _f1aeb_, is skipped, because the final call sits outside the
                // try.
                if ( !GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.FixedPosNumbers ) ) return;

                // Cloned before the provider is created or changed. The dialog's project adapter
                // works on this clone, not on Project itself.
                var projectClone = Project.Clone( false );

                if( Project.StaticPosNo == null )
                {
                    // The provider is created on first use with FTConst.PosNo, so
                    // Project.StaticPosNo is never null below.
                    Project.StaticPosNo = new ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider( GalriVia.FTConst.PosNo );
                }
                if( Project.circuit_tree != null )
                {
                    // Copies the display settings of the first root entry whose _f2e_ matches the
                    // provider's AttributeName into the provider. Unknown frame styles map to None,
                    // unknown positions to NorthWest.
                    foreach( GalriVia.FTCircuit.AutoAttributeDisplay entry in Project.circuit_tree._f2dd9_ )
                    {
                        if( entry._f2e_ == Project.StaticPosNo.AttributeName )
                        {
                            Project.StaticPosNo.DoDisplay = entry.show;

                            if( entry._f2dd3_ == GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect )
                            {
                                Project.StaticPosNo._f6057_ = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.Rectangle;
                            }
                            else if( entry._f2dd3_ == GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse )
                            {
                                Project.StaticPosNo._f6057_ = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.Ellipse;
                            }
                            else if( entry._f2dd3_ == GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_ )
                            {
                                Project.StaticPosNo._f6057_ = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.RoundedRectangle;
                            }
                            else if( entry._f2dd3_ == GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape )
                            {
                                Project.StaticPosNo._f6057_ = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.Stadium;
                            }
                            else
                            {
                                Project.StaticPosNo._f6057_ = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.None;
                            }

                            switch( entry.pos )
                            {
                                case GalriVia.DesignationPos.N: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.North; break;
                                case GalriVia.DesignationPos.E: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.East; break;
                                case GalriVia.DesignationPos.S: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.South; break;
                                case GalriVia.DesignationPos.W: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.West; break;
                                case GalriVia.DesignationPos.NE: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.NorthEast; break;
                                case GalriVia.DesignationPos.NW: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.NorthWest; break;
                                case GalriVia.DesignationPos.SE: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.SouthEast; break;
                                case GalriVia.DesignationPos.SW: Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.SouthWest; break;
                                default:
                                    Project.StaticPosNo.TextAlignment = ValdeVan.FluidTools.FlexList.Base.StaticPosNo.Alignment.NorthWest; break;
                            }

                            // Only the first matching entry is read.
                            break;
                        }
                    }
                }

                // The dialog receives the project's live provider. After OK, dialog.Provider is
                // compared with it and may replace it.
                var dialog = new ValdeVan.FluidTools.FlexList.Controls.StaticPosNo.StaticPosNoDialog( Project.StaticPosNo, (new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(projectClone)) );
                // The insert-report option is enabled only when an active editor _f1aca_ exists,
                // because the report is inserted into it.
                dialog.InsertReportEnabled = _f1aca_ != null;
                if( dialog.ShowDialog( this ) == DialogResult.OK )
                {
                    var changes = dialog.GetEffectiveProjectChanges();

                    // apply changes to project
                    if( Project.ApplyPositionNumberChanges( changes, true, true, _f1aca_?._fdac_, true ) )
                    {
                        _f1d74_( Project );
                        UpdateStaticPosNumbers( Project );
                    }

                    // When the dialog changed the provider, every circuit takes the new AttributeName.
                    // Old texts are renamed only when the new AttributeName is non-empty and differs
                    // from the old one.
                    if( !Project.StaticPosNo.IsEqualTo( dialog.Provider, true ) )
                    {
                        if( Project.circuit_tree != null )
                        {
                            foreach( GalriVia.FTCircuit circuit in Project.circuit_tree )
                            {
                                circuit._f2ee8_ = dialog.Provider.AttributeName;
                            }

                            // The rename runs before Project.StaticPosNo is replaced, so the old
                            // AttributeName is still readable as the source. Moving this after the
                            // assignment would make both names equal, and the rename would be
                            // skipped.
                            if( !string.IsNullOrEmpty( dialog.Provider.AttributeName ) && Project.StaticPosNo.AttributeName != dialog.Provider.AttributeName )
                            {
                                Project.circuit_tree.RenameAttributeReferences( Project.StaticPosNo.AttributeName, dialog.Provider.AttributeName );
                            }
                        }

                        Project._f2f49_ = true;
                        Project.StaticPosNo = dialog.Provider;

                        {
                            // Builds the root display entry from the new provider, mapping each
                            // frame shape and alignment back to the tree's types. These mappings
                            // mirror the ones read from the entry earlier in this method, and
                            // unknown values fall back to None and NW.
                            var newEntry = new GalriVia.FTCircuit.AutoAttributeDisplay( Project.StaticPosNo.AttributeName, true );
                            newEntry.show = Project.StaticPosNo.DoDisplay;

                            if( Project.StaticPosNo._f6057_ == ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.Rectangle )
                            {
                                newEntry._f2dd3_ = GalriVia.FTComponent.ComponentGraphics.FTTextBox
                                        .TextFrameStyle.Rect;
                            }
                            else if( Project.StaticPosNo._f6057_ == ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.Ellipse )
                            {
                                newEntry._f2dd3_ = GalriVia.FTComponent.ComponentGraphics.FTTextBox
                                        .TextFrameStyle.Ellipse;
                            }
                            else if( Project.StaticPosNo._f6057_ == ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.RoundedRectangle )
                            {
                                newEntry._f2dd3_ = GalriVia.FTComponent.ComponentGraphics.FTTextBox
                                        .TextFrameStyle._e195_;
                            }
                            else if( Project.StaticPosNo._f6057_ == ValdeVan.FluidTools.FlexList.Base.StaticPosNo.FrameShape.Stadium )
                            {
                                newEntry._f2dd3_ = GalriVia.FTComponent.ComponentGraphics.FTTextBox
                                        .TextFrameStyle.StadiumShape;
                            }
                            else
                            {
                                newEntry._f2dd3_ = GalriVia.FTComponent.ComponentGraphics.FTTextBox
                                        .TextFrameStyle.None;
                            }

                            switch( Project.StaticPosNo.TextAlignment )
                            {
                                case "N":
                                    newEntry.pos = GalriVia.DesignationPos.N;
                                    break;
                                case "NE":
                                    newEntry.pos = GalriVia.DesignationPos.NE;
                                    break;
                                case "E":
                                    newEntry.pos = GalriVia.DesignationPos.E;
                                    break;
                                case "SE":
                                    newEntry.pos = GalriVia.DesignationPos.SE;
                                    break;
                                case "S":
                                    newEntry.pos = GalriVia.DesignationPos.S;
                                    break;
                                case "SW":
                                    newEntry.pos = GalriVia.DesignationPos.SW;
                                    break;
                                case "W":
                                    newEntry.pos = GalriVia.DesignationPos.W;
                                    break;
                                case "NW":
                                    newEntry.pos = GalriVia.DesignationPos.NW;
                                    break;
                                default:
                                    newEntry.pos = GalriVia.DesignationPos.NW;
                                    break;
                            }

                            // Removes at most one old entry with the same AttributeName before adding
                            // the new one, so each AttributeName has a single entry. The break also
                            // keeps the foreach from going on over the changed list.
                            foreach( GalriVia.FTCircuit.AutoAttributeDisplay oldEntry in Project.circuit_tree._f2dd9_ )
                            {
                                if( oldEntry._f2e_ == Project.StaticPosNo.AttributeName )
                                {
                                    Project.circuit_tree._f2dd9_.Remove( oldEntry );
                                    break;
                                }
                            }
                            Project.circuit_tree._f2dd9_.Add( newEntry );
                        }
                    }

                    // Requests from the dialog are carried out only when an active editor exists.
                    if( _f1aca_ != null && dialog.InsertReportRequested )
                    {
                        _f1aca_._f1020_( dialog.Provider.ListDefinitionForPosNoGeneration );
                    }

                    // Runs after every confirmed dialog, whether or not the provider changed.
                    UpdateStaticPosNumbers( Project );
                }
            }
            catch
            {
            }
            // Runs after cancel, after success and after a swallowed exception alike.
            _f1aeb_();
        }

        #endregion

        #endregion

        #endregion
        /// <summary>
        /// SaveModifiedItems sets this to false when it ends unsaved through its final check.
        /// Nothing here sets it to true.
        /// </summary>
        public bool _f1aa6_;
    }
}
