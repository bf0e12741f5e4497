/*
 * Creates projects from templates and loads project files into the main window. The template
 * handler runs a selection dialog and then either opens the chosen file for editing or opens it
 * through OpenProjectFile. For a new project it then asks GetNewProjectFileName for a target name
 * and hands the project to _f1d84_. OpenProjectFile stops timers and reads the file inside a
 * cancellable progress dialog, trying the XML reader and then the legacy reader, with the result
 * passed through the shared loadedProject field. It then rebuilds frames and template sheets,
 * registers the project with the views, and runs UpdateAutomaticData in a second dialog before
 * restarting the timers. The BackgroundWorker handlers do the same read and update steps and
 * report back by closing _f1a74_ with OK or Cancel.
 */
using ValdeVan.Common.Common;
using ValdeVan.Common.Controls;
using ValdeVan.Common.NetApi;
using ValdeVan.Common.TypeConversions;
using ValdeVan.Common.Updates;
using FluidRenderGL3;
using FluidTools.Config.Controls.LicenseHandling;
using GalriVia;
using GalriVia.Export;
using GalriVia.Import.PNEVisu;
using GalriVia.Import.XMLCclProject;
using GalriVia.ObjectSearchImport;
using GalriVia.Collaboration;
using GalriVia.PlcCommon;
using GalriVia.PlcDataExchange;
using Microsoft.Win32;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TBNClasses;
using FluidTools;
using GalriVia.MqttDataExchange;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking;
using GalriVia.UAServerApi;
using ZplusUaClient;
using System.Security.Policy;
using GalriVia.Templates;

namespace FluidTools
{
    /// <summary>
    /// Zusammenfassung für MainFrame.
    /// </summary>
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region <<< Plantree management >>>

        /// <summary>
        /// Neues Projekt erstellen
        /// </summary>
        private void MenuItemNewProjectTemplate_Click(object sender, System.EventArgs e)
        {
            // Any exception in the handler is swallowed by the empty catch, so a failed dialog or
            // load leaves the window as it was and shows no message.
            try
            {
                // Template-Auswahl anzeigen
                var generate = GlobalTemplateOptionsHandling._f1865_(GalriVia.Options.SystemOptionsBase.ProjectTemplates, this, _f229d_, null, null, 0, AppName, _f1a2e_);
                // The dialog result, file name and user choice all come from the object returned
                // by _f1865_. The file must exist on disk before any branch below runs.
                string file_name = generate.FileName;
                if ((generate.DialogResult == DialogResult.OK) && (!string.IsNullOrEmpty(file_name)) && File.Exists(file_name))
                {
                    // Choosing Edit opens the template file itself as a project and returns, so
                    // the copy-to-new-name path below is skipped.
                    if (generate.UserSelection == ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog.SelectionResult.Edit)
                    {
                        // Project Templates-Eintrag öffnen
                        GalriVia.FTProject new_prj = OpenProjectFile(file_name, true);
                        // When opening for editing yields null, the file name is passed to _f1d6e_
                        // and nothing else happens.
                        if (new_prj == null)
                            _f1d6e_(file_name);
                        return;
                    }

                    // The extension is uppercased, so comparing it with ".PRJ" and the DotFDPRJ
                    // and PJT constants ignores case. Any other extension falls through and the
                    // handler does nothing.
                    string ext = Path.GetExtension(file_name).ToUpperInvariant();
                    if (ext == GalriVia.FileExtensionNames.DotFDPRJ || ext == ".PRJ" || ext == "." + GalriVia.FileExtensionNames.PJT)
                    {
                        // If we already have that project, use it
                        foreach (FTProject p in this.Projects)
                        {
                            // Paths are compared case-insensitively. The first open project with
                            // the same path is selected on _f1a93_ and a warning is shown instead
                            // of opening a second copy.
                            if ((p != null) && (p.file_name != null) && (p.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()))
                            {
                                this._f1a93_._f244d_ = p;
                                this._fd00_(file_name + "\n" + SharedResources.TransProg("~MessageFailedToCreateProject"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        // Create new project
                        GalriVia.FTProject new_prj = this.OpenProjectFile(file_name, false);
                        // OpenProjectFile is called with open_first_page false, so no sheet is
                        // shown for the new project. A null result ends the handler without a
                        // message.
                        if (new_prj != null)
                        {
                            // This option is passed to GetNewProjectFileName and also decides
                            // whether the file-deletion branch below can run.
                            bool bReplaceProject = _f1aa9_._f2583_;
                            var sCurrentProjectFileName = GetNewProjectFileName( bReplaceProject );
                            // If no target name comes back, or _f1d84_ returns false for the new
                            // project under that name, the just-opened project goes to _f1dc5_
                            // with true and the handler stops.
                            if (string.IsNullOrEmpty(sCurrentProjectFileName) || !_f1d84_(new_prj, sCurrentProjectFileName, true, true))
                            {
                                this._f1dc5_(new_prj, true);
                                return;
                            }
                            else
                            {
                                // aktuelles Projekt schließen, es wird ersetzt
                                if ( !bReplaceProject && (_f1a5f_ != null) && (_f1a5f_.file_name == sCurrentProjectFileName) )
                                {
                                    // Runs only when not replacing and the current project _f1a5f_
                                    // already uses the chosen target name. Its file is deleted,
                                    // its file name is rebuilt from its title, and its _f2f49_
                                    // flag is set.
                                    DeleteProjectFile( _f1a5f_ );
                                    SetProjectFileNameFromTitle( _f1a5f_ );
                                    _f1a5f_._f2f49_ = true;
                                }

                                // _f1d74_ is called with _f1a5f_ whether or not the deletion
                                // branch ran, and the project tabs are rebuilt afterwards.
                                _f1d74_( _f1a5f_ );

                                this.UpdateProjectTabs();
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Delete file in prj
        /// </summary>
        private void DeleteProjectFile(GalriVia.FTProject prj)
        {
            // Nothing happens when the file is not on disk. A failed delete is ignored, and the
            // file lock is released only if the file is really gone afterwards.
            if (File.Exists(prj.file_name))
            {
                try { File.Delete(prj.file_name); }
                catch { }
                _f1a5f_._f1e62_ = 0;
                if (!File.Exists(prj.file_name))
                    ReleaseFileLock(prj.file_name);
                // After the file step, _f1d74_ and UpdateProjectTabs run for prj even when the
                // delete failed.
                _f1d74_(prj);
                this.UpdateProjectTabs();
            }
        }


        /// <summary>
        /// DoWork handler. e.Argument must be an object array with the file name at index 0 and an
        /// FTCircuit array at index 1; any cast or read error sets a null result.
        /// </summary>
        private void _f1d99_(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string filename = (string)((object[])e.Argument)[0];
                GalriVia.FTCircuit[] circuits = (GalriVia.FTCircuit[])((object[])e.Argument)[1];

                GalriVia.XMLInOut xml = new GalriVia.XMLInOut(_f132f_)
                {
                    _f488a_ = this.TryBuiltInPasswords,
                };

                // The XML reader is tried first, with progress reported through _fd01_ and
                // TryBuiltInPasswords passed in through _f488a_.
                GalriVia.FTProject prj = xml.XMLReadProject(filename, circuits, libraryWindow.sym_lib_graphics, new GalriVia.ProgressForm.SetProgressBarValueDelegate(this._fd01_), false);
                if (prj == null)
                {
                    // A null XML result triggers the legacy reader. A legacy project is rejected
                    // if it has no circuit tree, or if the tree holds zero circuits and TreeNodes
                    // is null. For example, a tree with 0 circuits but non-null TreeNodes is kept.
                    prj = GalriVia.LegacyCircuitReader.ReadLegacyProject(filename, this._f132f_, _f1aa9_._f231b_, new GalriVia.ProgressForm.SetProgressBarValueDelegate(this._fd01_));
                    if (prj != null)
                    {
                        if ((prj.circuit_tree == null) || ((prj.circuit_tree.AllCircuits.Count < 1) && (prj.circuit_tree.TreeNodes == null)))
                            prj = null;
                    }
                }

                e.Result = prj;
            }
            catch { e.Result = null; }
        }

        /// <summary>
        /// Completion handler for the read worker. On cancel it closes _f1a74_ with Cancel and
        /// leaves loadedProject untouched. Otherwise it stores the result in loadedProject before
        /// closing with OK, so whoever showed _f1a74_ can read the project once ShowDialog returns.
        /// </summary>
        private void _f1d9a_(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (this._f1a74_ != null)
                {
                    this._f1a74_.DialogResult = DialogResult.Cancel;
                    this._f1a74_.Close();
                }
                return;
            }

            loadedProject = (GalriVia.FTProject)e.Result;
            if (this._f1a74_ != null)
            {
                this._f1a74_.DialogResult = DialogResult.OK;
                this._f1a74_.Close();
            }
        }

        /// <summary>
        /// Expects the project at index 0 of the argument array. A null project is passed through
        /// as the result without calling UpdateAutomaticData.
        /// </summary>
        private void _f1d9c_(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                GalriVia.FTProject new_prj = (GalriVia.FTProject)((object[])e.Argument)[0];
                if (new_prj != null)
                    this.UpdateAutomaticData(new_prj, this._fd01_);

                e.Result = new_prj;
            }
            catch { e.Result = null; }
        }

        /// <summary>
        /// Closes _f1a74_ before touching the views. The result used for the refresh below may be
        /// null if the worker caught an exception.
        /// </summary>
        private void _f1d9d_(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (this._f1a74_ != null)
                {
                    this._f1a74_.DialogResult = DialogResult.Cancel;
                    this._f1a74_.Close();
                }
                return;
            }
            if (this._f1a74_ != null)
            {
                this._f1a74_.DialogResult = DialogResult.OK;
                this._f1a74_.Close();
            }
            GalriVia.FTProject obj = null;
            try
            {
                obj = (GalriVia.FTProject)e.Result;
                // Both project views are refreshed with the checked project, and then LayoutLibrary is
                // called on libraryWindow.
                if (this._f1a93_ != null)
                    this._f1a93_._f1d74_(obj);
                if (this._f1a94_ != null)
                    this._f1a94_._f1d74_(obj);

                if (libraryWindow != null)
                {
                    libraryWindow.LayoutLibrary();
                }
            }
            catch { }
        }

        /// <summary>
        /// Load a project ( as a new schematic)
        /// </summary>
        private GalriVia.FTProject OpenProjectFile(string file_name, bool open_first_page, bool save_lru = true)
        {
            // Each early return yields null. Callers therefore get null for an already-open
            // project that _f1dc5_ declines, a missing file, a cancelled dialog, a failed check or
            // an exception.
            GalriVia.FTProject prj = null;
            
            try
            {
                // The three timers stay stopped for the whole load. The outer finally restarts
                // them, so they resume even after an early return or an exception.
                _f8fc_.Stop();
                _f1b67_.Stop();
                _f1b68_.Stop();

                // Collects the _f2ed1_ values of the sheets shown in views that belong to an open
                // project with the same path, so those sheets can be reshown after the reload. The
                // view _f1aca_ is added last.
                List<string> lClickedFilenames = new List<string>();

                foreach (FTProject p in this.Projects)
                {
                    // Paths are matched with ToLower here, while the template handler uses
                    // ToUpperInvariant.
                    if ((p != null) && (p.file_name != null) && (p.file_name.ToLower() == file_name.ToLower()))
                    {
                        try
                        {
                            if (p.circuit_tree != null)
                            {
                                foreach (var c in this.DrawingViews)
                                    if (c != this._f1aca_ && c._fdac_ != null && p._f2e71_(c._fdac_))
                                        lClickedFilenames.Add( c._fdac_._f2ed1_ );

                                if( this._f1aca_ != null && this._f1aca_._fdac_ != null && p._f2e71_(this._f1aca_._fdac_) )
                                    lClickedFilenames.Add( this._f1aca_._fdac_._f2ed1_ );
                            }
                        }
                        catch { }

                        // Project already exists ?
                        if (this._f1dc5_(p, true))
                            break;
                        // When _f1dc5_ returns false for the matching project, loading stops with
                        // null. When it returns true, the loop breaks and the file is read again
                        // from disk.
                        return null;
                    }
                }

                // File exists ?
                if (!this._f215d_(file_name, false))
                    return null;

                // The circuits of all drawing views are passed to the reader as an array, without
                // duplicates and only those for which _f1456_ returns null.
                List<FTCircuit> circuitsList = new List<FTCircuit>();
                foreach (var r in DrawingViews)
                    if (!circuitsList.Contains(r._fdac_) && _f1456_( r._fdac_) == null)
                        circuitsList.Add(r._fdac_);

                FTCircuit[] circuits = circuitsList.ToArray();

                try
                {
                    // The symbol library graphics are filled before reading because
                    // sym_lib_graphics is handed to the XML reader.
                    this.libraryWindow.FillSymLibGraphics();

                    // Cleared so that a value left over from an earlier load cannot be picked up
                    // if the task never sets it.
                    this.loadedProject = null;

                    // The task runs inside the progress dialog and writes its result only to
                    // loadedProject. It gets the dialog for progress reports and the token for
                    // cancellation.
                    Func<CancellableProgressDialog, CancellationToken, Task> task = (dlg, token) =>
                    {
                        try
                        {
                            // The cancellation token reaches the reader through _f2b95_ and the
                            // password option through _f488a_.
                            GalriVia.XMLInOut xml = new GalriVia.XMLInOut(this._f132f_)
                            {
                                _f2b95_ = token,
                                _f488a_ = this.TryBuiltInPasswords,
                            };

                            // Progress values are capped at 100 by Math.Min; for example, 130 is
                            // shown as 100.
                            this.loadedProject = xml.XMLReadProject(file_name, circuits, this.libraryWindow.sym_lib_graphics, n => dlg.ProgressPosition = Math.Min(100, n), false);
                            if (this.loadedProject == null)
                            {
                                // Same legacy fallback and rejection rule as in _f1d99_, but
                                // progress goes to the dialog.
                                this.loadedProject = GalriVia.LegacyCircuitReader.ReadLegacyProject(file_name, this._f132f_, _f1aa9_._f231b_, n => dlg.ProgressPosition = Math.Min(100, n));
                                if (this.loadedProject != null)
                                {
                                    if ((this.loadedProject.circuit_tree == null) || ((this.loadedProject.circuit_tree.AllCircuits.Count < 1) && (this.loadedProject.circuit_tree.TreeNodes == null)))
                                        this.loadedProject = null;
                                }
                            }
                        }
                        catch
                        {
                            // An exception during reading leaves loadedProject null rather than
                            // holding a partly read project.
                            this.loadedProject = null;
                        }

                        // Cancellation is checked only after reading has finished, so a cancelled
                        // load still runs the read to the end; the result stays in loadedProject and is
                        // discarded when the dialog does not return OK.
                        token.ThrowIfCancellationRequested();
                        return Task.CompletedTask;
                    };

                    // Graphically display the reading process of the project
                    using (CancellableProgressDialog dlg = new CancellableProgressDialog(AppName, GalriVia.SharedResources.TransProg("~ButtonCancel"), task))
                    {
                        // The file name and the loading text are shown while the task runs. Any
                        // result other than OK returns null, and the outer finally restarts the
                        // timers.
                        dlg.OperationName = file_name;
                        dlg.InfoText = GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading");
                        if (dlg.ShowDialog(this) != DialogResult.OK)
                            return null;
                    }
                }
                catch { loadedProject = null; }

                // Get prj
                try
                {
                    // The project is moved out of the shared field and the field is cleared, so
                    // loadedProject holds a value only between the read and this step.
                    prj = this.loadedProject;
                    this.loadedProject = null;
                }
                catch { loadedProject = null; }

                // Project read ?
                try
                {
                    // The steps from here until the main view is painted apply only to a project
                    // with a circuit tree. An exception anywhere in this block is swallowed, and
                    // prj is still checked again below.
                    if (prj != null && prj.circuit_tree != null)
                    {
                        this._f2160_(file_name, false);
                        // If _f436f_ yields a folder, its empty pages are removed. If it still
                        // holds at least one circuit, it is added as a library tab under the
                        // project's file name, and nested documents are updated either way.
                        GalriVia.FTTreeNode namedTopLevelFolder = prj.circuit_tree._f436f_();
                        if(namedTopLevelFolder != null)
                        {
                            namedTopLevelFolder.RemoveEmptyPages();
                            try
                            {
                                if (namedTopLevelFolder.AllCircuits.Count > 0)
                                {
                                    this.libraryWindow.AddLibraryTab(namedTopLevelFolder, prj.file_name, true);
                                }
                                this.UpdateNestedProjectDocuments();
                            } catch { }
                        }

                        // Make project relative
                        prj.ReloadPartReferences(this._f132f_);

                        // The frame and template processing below runs only when _f437d_ is set on
                        // the project.
                        if (prj._f437d_)
                        {
                            // We can now update those sheets in the project which are library references
                            Dictionary<FTCircuit, FTTreeNode> parentNodes = new Dictionary<FTCircuit, FTTreeNode>();
                            List<FTCircuit> circuitsWithTemplate = new List<FTCircuit>();

                            // prjIndex starts at the highest circuit number and is passed by
                            // reference into _f1da6_. A template sheet whose _f2e30_ parses as a
                            // positive integer overrides it before that call.
                            int prjIndex = prj.GetHighestCircuitNumber();
                            try
                            {
                                // A project-level frame file is loaded relative to the project
                                // folder and only adds missing frame attributes to the tree.
                                // Failures here are ignored.
                                if (prj.circuit_tree.drawing_frame.file_name != null)
                                {
                                    GalriVia.FTCircuit sht = GalriVia.FTProject.LoadPartReferenceCircuit(prj.circuit_tree.drawing_frame.file_name, this._f132f_, Path.GetDirectoryName(prj.file_name));
                                    if (sht != null)
                                        prj.circuit_tree.AddMissingFrameAttributes(sht.Components);
                                }
                            }
                            catch { }

                            foreach (GalriVia.FTCircuit c in prj.circuit_tree)
                            {
                                // The inner test of inherit can never be true here, because the
                                // outer test already requires it to be false; libfile therefore
                                // always comes from the circuit itself.
                                if (!c.drawing_frame.inherit)
                                {
                                    // A separate XMLInOut is created for each sheet to read that
                                    // sheet's frame file.
                                    GalriVia.XMLInOut xmlio = new GalriVia.XMLInOut(this._f132f_);

                                    GalriVia.FTCircuit c2 = null;
                                    string libfile = c.drawing_frame.file_name;
                                    if (c.drawing_frame.inherit)
                                    {
                                        GalriVia.FTTreeNode tn = prj.circuit_tree.FindFolderAndIndex(c);
                                        if (tn != null)
                                        {
                                            tn = GalriVia.FTTreeNode._f237f_(tn);
                                            libfile = tn.drawing_frame.file_name;
                                        }
                                    }
                                    // The frame file is read only if it exists. If the circuit
                                    // reader returns null, a new FTCircuit is built from the path
                                    // instead.
                                    if ((libfile != null) && (libfile.Length > 0) && System.IO.File.Exists(libfile))
                                    {
                                        // Read library file
                                        c2 = xmlio.ReadCircuitFile(libfile, prj.file_name);

                                        if (c2 == null)
                                            c2 = new GalriVia.FTCircuit(libfile, this._f132f_);
                                    }

                                    // Frame components are applied only when the loaded frame has
                                    // at least one. The shift passes Left and Top negated, so Left
                                    // 10 and Top 5 become -10 and -5. It happens only when the
                                    // frame's _f2edb_ is set and differs from a new
                                    // PageDivisionData, and the sheet's divisionMode is _ecf_.
                                    if ((c2 != null) && (c2.Components != null) && (c2.Components.Count > 0))
                                    {
                                        // Get actual Drawing frame size
                                        GalriVia.RectangleD r = c.SetDrawingFrameComponents(c2.Components, c2.drawing_frame.frame_data);
                                        // Move components of schema from file 
                                        if ((c2._f2edb_ != null) && !GalriVia.FTCompare.SymbolPageFramesEqual(c2._f2edb_, new GalriVia.PageDivisionData()) && (c._f2edb_.divisionMode == GalriVia.PageDivisionData.DivisionMode._ecf_))
                                            c._f2f64_(c2._f2edb_, c2.drawing_frame, -r.Left, -r.Top);

                                        // Set components
                                        c.AddMissingFrameAttributes(c2.Components);
                                    }
                                    else
                                    {
                                        // With no library file the sheet falls back to the default
                                        // size; with a file that yielded no components, _f2f5e_ is
                                        // called only when foldingMarks is set.
                                        if ((libfile == null) || (libfile.Length < 1))
                                            c.RemoveComponentsOnLayer(0);// Set default size
                                        else if (c._f26b1_.foldingMarks)
                                            c._f2f5e_();
                                    }

                                    // Library sheet has already been checked
                                    c._f2ee1_ = true;
                                }
                            }

                            //Hier werden die Templates geladen
                            int nNumberOfFirstSheetWithTemplate = 0;
                            // The counter goes up for every sheet visited, with or without a
                            // template, so nPrevNumber becomes the 1-based position of the first
                            // template sheet. For example, two sheets without a template followed
                            // by one with a template give 3. With no template sheets it stays -1.
                            int nPrevNumber = -1;
                            // The same dictionary is shared by every _f1da6_ call during this
                            // load.
                            Dictionary<string, string> dTemplateMap = new Dictionary<string, string>();
                            foreach (FTCircuit circuit in prj.circuit_tree)
                            {
                                nNumberOfFirstSheetWithTemplate++;
                                if (string.IsNullOrEmpty(circuit.template))
                                    continue;
                                
                                //Position des ersten Zeichnungsrahmens mit Template merken
                                if(nPrevNumber < 0)
                                    nPrevNumber = nNumberOfFirstSheetWithTemplate;
                                //Prj-Nummer übernehmen, wenn vorhanden
                                if(int.TryParse(circuit._f2e30_, out int prjNumber))
                                    if(prjNumber > 0)
                                        prjIndex = prjNumber;
                                // The sheet's folder from FindFolderAndIndex is passed to _f1da6_
                                // together with the shared collections. The template sheet itself
                                // is recorded so it can be removed after the new sheets are
                                // placed.
                                GalriVia.FTTreeNode tn = prj.circuit_tree.FindFolderAndIndex(circuit);
                                circuitsWithTemplate.Add(circuit);
                                _f1da6_(prj, parentNodes, ref prjIndex, dTemplateMap, circuit, tn);
                            }
                            // Each key of parentNodes is added to its mapped node and then moved
                            // to consecutive positions starting at nPrevNumber. For example, with
                            // nPrevNumber 3 two keys land at 3 and 4, in the dictionary's
                            // enumeration order.
                            foreach(FTCircuit key in parentNodes.Keys)
                            {
                                parentNodes[key].AddCircuitToTree(key);
                                if(nPrevNumber >= 0)
                                    parentNodes[key].MoveCircuit(key, nPrevNumber++);
                            }
                            // The template sheets are handed to RemoveCircuitFromTree only after all inserted
                            // sheets have been placed.
                            foreach (FTCircuit circuit in circuitsWithTemplate)
                                prj.RemoveCircuitFromTree(circuit);

                            //Hier werden alle Zeichnungsrahmen ohne Dateinamen benannt
                            foreach(FTCircuit circuit in prj.circuit_tree)
                                if (string.IsNullOrEmpty(circuit.file_name))
                                    circuit.file_name = prj.GenerateFileName();
                        }

                        // The project joins Projects before the views receive it through _f2455_.
                        // Each view is made visible if it has no parent and is hidden; _f1a94_ is
                        // optional.
                        Projects.Add(prj);

                        this._f1a93_._f2455_(prj);
                        if ((this._f1a93_.Parent == null) && (!this._f1a93_.Visible))
                            this._f1a93_.Visible = true;
                        if (_f1a94_ != null)
                        {
                            this._f1a94_._f2455_(prj);
                            if ((this._f1a94_.Parent == null) && (!this._f1a94_.Visible))
                                this._f1a94_.Visible = true;
                        }

                        // Update the other open projects
                        _f1da4_();

                        // Unless _f1e63_ is set, each sheet without _f2daf_ must pass _f215d_. The
                        // first failure calls _f1dc4_ and returns null, although the project has
                        // already been added. Otherwise _f2160_ is called with each sheet's file
                        // name and its _f2daf_ flag.
                        foreach (GalriVia.FTCircuit c in prj.circuit_tree)
                        {
                            if (!prj._f1e63_)
                            {
                                if (!c._f2daf_ && !_f215d_(c.file_name, false))
                                {
                                    // Failed to find the file - close the project
                                    _f1dc4_(null, new EventArgs());
                                    return null;
                                }
                                this._f2160_(c.file_name, c._f2daf_);
                            }
                        }

                        this.UpdateProjectTabs();

                        // Reopen circuits that were open before
                        foreach (string s in lClickedFilenames)
                        {
                            // For each remembered value, the first sheet with a matching _f2ed1_
                            // is shown in _f1a93_._f2450_. An error on one entry does not stop the
                            // others.
                            try
                            {
                                foreach (GalriVia.FTCircuit c in prj.circuit_tree)
                                {
                                    if (c._f2ed1_ != s)
                                        continue;

                                    this.ShowCircuitWindow(c, this._f1a93_._f2450_);
                                    break;
                                }
                            }
                            catch { }
                        }

                        // Open first circuit in the view
                        if (open_first_page)
                        {
                            try
                            {
                                // A first page is opened only if no drawing view already shows a
                                // sheet of this project. When picking it, sheets with _f2db1_ or
                                // _f2daf_ set are skipped.
                                bool opened = false;

                                if( (prj != null) && ( prj.circuit_tree != null) )
                                {
                                    // Circuit is already open
                                    foreach( var c in this.DrawingViews )
                                        if( (c._fdac_ != null) && prj._f2e71_(c._fdac_) )
                                        {
                                            opened = true;
                                            break;
                                        }

                                    // Open first circuit
                                    if (!opened)
                                    {
                                        foreach (GalriVia.FTCircuit c in prj.circuit_tree)
                                        {
                                            if (c._f2db1_ || c._f2daf_)
                                                continue;

                                            this.ShowCircuitWindow(c, this._f1a93_._f2450_);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                        // Paint main view
                        this._f1aeb_();
                    }
                }
                catch { }

                // Cleared whatever the outcome of the load.
                this._f1a74_ = null;

                // Check all circuits working
                if (prj != null && prj.circuit_tree != null)
                {
                    // Only .PRJ, .FSWEB and the DotFDPRJ extension are added to the recent list,
                    // and only when save_lru is true. A file with the PJT extension is therefore
                    // never recorded here.
                    string ext = Path.GetExtension(file_name).ToUpperInvariant();
                    if ((save_lru) && (ext == ".PRJ" || ext == ".FSWEB" || ext == GalriVia.FileExtensionNames.DotFDPRJ ))
                    {
                        // Save lru
                        this.AddRemoveLRUItem_Prj(file_name);
                    }

                    // The second task runs UpdateAutomaticData with the token. Its exceptions are
                    // swallowed, so only a cancellation request ends the task with an exception.
                    Func<CancellableProgressDialog, CancellationToken, Task> task = (dlg, token) =>
                    {
                        try
                        {
                            this.UpdateAutomaticData(prj, token, n => dlg.ProgressPosition = Math.Min(100, n));
                        }
                        catch { }

                        token.ThrowIfCancellationRequested();
                        return Task.CompletedTask;
                    };

                    // _f1b66_ is stopped only around this dialog and restarted in the finally,
                    // separately from the three timers of the outer block.
                    try
                    {
                        // Graphically display the checking process of the circuits
                        this._f1b66_.Stop();
                        using (CancellableProgressDialog dlg = new CancellableProgressDialog( AppName, GalriVia.SharedResources.TransProg("~ButtonCancel"), task))
                        {
                            dlg.OperationName = file_name;
                            dlg.InfoText = GalriVia.SharedResources.TransProg("~TitlePleaseWait");

                            // If this check is cancelled, _f2f49_ is cleared, the project goes to
                            // _f1dc5_ with false, and null is returned even though the file was
                            // read.
                            if (dlg.ShowDialog(this) != DialogResult.OK)
                            {
                                prj._f2f49_ = false;
                                this._f1dc5_(prj, false);
                                return null;
                            }
                        }
                    }
                    finally
                    {
                        this._f1b66_.Start();
                    }

                    
                    // On success both project views are refreshed and the library is laid out
                    // again, as in _f1d9d_, and _f2f49_ is cleared before the project is returned.
                    if (prj != null)
                    {
                        if (_f1a93_ != null)
                            this._f1a93_._f1d74_(prj);
                        if (_f1a94_ != null)
                            this._f1a94_._f1d74_(prj);
                        if (libraryWindow != null)
                            libraryWindow.LayoutLibrary();
                    }
                    prj._f2f49_ = false;

                    // Project was successfully loaded
                    return prj;
                }
            }
            catch { }
            finally
            {
                // Restarting the timers in the finally covers every exit path, including the early
                // returns.
                _f8fc_.Start();
                _f1b67_.Start();
                _f1b68_.Start();
            }
            // Reached when prj or its tree is null, or when an exception escaped the inner blocks.
            return null;
        }

        /// <summary>
        /// Each option is tested against its own button, and ToggleProjectView runs for each pair
        /// where the option is set and the button is unchecked.
        /// </summary>
        private void _f1da4_()
        {
            // ToggleProjectView may run twice when both options are set and both menu items are unchecked.
            if (_f1aa9_._f2341_ && !LeftCircuitButton.Checked)
                ToggleProjectView();
            if (_f1aa9_._f2342_ && !RightCircuitButton.Checked)
                ToggleProjectView();
        }

        #endregion
        /// <summary>
        /// Carries the read project from the reading task or the worker's completion handler to
        /// OpenProjectFile, which takes it and clears it straight away.
        /// </summary>
        public FTProject loadedProject;
    }
}
