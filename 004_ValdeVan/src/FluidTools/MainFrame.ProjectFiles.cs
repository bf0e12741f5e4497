/*
 * Keeps the main window's projects in step with their circuit files: it adds circuits to a
 * project's tree, removes them, creates new projects, saves a project under a new name and picks
 * files to open. Each successful add or remove sets Project._f2f49_ to true and then refreshes
 * through _f1a93_._f1d74_, UpdateProjectTabs and _f1aeb_. SaveProjectAs and GetNewProjectFileName
 * share one rule: a project saved into a folder that already holds files is moved into a subfolder
 * named after the project file. OpenFile routes a chosen path by its extension to OpenDocument or
 * OpenProjectFile. Most methods end in empty catch blocks, so a failure shows up as a false or
 * null result, or the action simply stops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when _f1d73_ gives a non-null result for the project, node and file
        /// name. It returns false for a null project, for a null result from _f1d73_ and for any
        /// exception. The project is marked changed and the views are refreshed only on success.
        /// </summary>
        private bool AddFileToProject(GalriVia.FTProject Project, GalriVia.FTTreeNode Node, string file_name)
        {
            try
            {
                if (Project == null)
                    return (false);
                if (_f1d73_(Project, Node, file_name) != null)
                {
                    Project._f2f49_ = true;
                    _f1a93_._f1d74_(Project);
                    UpdateProjectTabs();
                    _f1aeb_();
                    return (true);
                }

            }
            catch
            {
            }
            return (false);
        }

        /// <summary>
        /// Adds circuit circ under node and returns true only when node.AddCircuitToTree accepts
        /// it. Before that, the project and its root must exist, IsEditAllowed must pass, circ must
        /// end up with a file name, _f2e71_ must return false and _f215d_ must return true. A null
        /// circ or node throws at its first use, and the catch turns that into false. After the
        /// add, the circuit gets a number and a description unique within node, its file is handled
        /// according to Project._f1e63_, and the project is marked changed and refreshed.
        /// </summary>
        public bool AddCircuitToProject(GalriVia.FTCircuit circ, long circuit_id, GalriVia.FTProject Project, GalriVia.FTTreeNode node, bool update_treeview)
        {
            try
            {

                // A project without a root node (circuit_tree) cannot hold circuits, so the add stops
                // before the user is asked anything through IsEditAllowed.
                if ((Project == null) || (Project.circuit_tree == null))
                    return (false);
                if (!IsEditAllowed(Project, null, true))
                    return (false);
                // _f1d34_ gets one chance to assign a file name. The check after it stops the add
                // while the name is still null, because every later step uses circ.file_name.
                if (circ.file_name == null)
                    _f1d34_(circ);
                if (circ.file_name == null)
                    return (false);
                // The add goes on only when _f2e71_ returns false for the circuit; otherwise
                // control falls through to the final return false.
                if (!Project._f2e71_(circ))
                {
                    // _f215d_ must succeed before the tree is touched, so a failure here leaves
                    // the project unchanged.
                    if (!_f215d_(circ.file_name, false))
                        return (false);
                    if (node.AddCircuitToTree(circ))
                    {
                        // An empty _f2e30_ gets one more than the value of GetHighestCircuitNumber; when that
                        // returns 4, the new value is "5".
                        if (String.IsNullOrEmpty(circ._f2e30_))
                            circ._f2e30_ = (Project.GetHighestCircuitNumber() + 1).ToString();

                        //// Make sure description is unique in this project
                        if ((node != null) && node._f4362_(circ.description, circ))
                        {
                            string nt = circ.description;
                            int ic = 1;
                            string r0 = nt;
                            // The suffix is always appended to r0, the description as it was
                            // before the loop, so the counter replaces the previous suffix instead
                            // of stacking on it. For example, if "Pump" and "Pump_1" are both
                            // taken, the loop tries "Pump_1", then "Pump_2", and stops at the
                            // first name _f4362_ reports as free.
                            while (node._f4362_(circ.description, circ))
                            {
                                circ.description = r0 + "_" + ic;
                                ++ic;
                            }
                            DialogResult = DialogResult.None;
                            MessageBox.Show(SharedResources.TransProg("~MessageDescriptionExistsEnterNewDescription"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // After the suffix is applied, EditCircuitDescription is still called with the
                            // circuit, so the user sees the generated description and can replace
                            // it.
                            EditCircuitDescription(circ, null);
                        }
                        // With _f1e63_ set, RemoveCircuitFile is called with the full path and the
                        // circuit keeps only the bare name ("C:\Work\a.circ" becomes "a.circ").
                        // Otherwise _f2160_ receives the full path unchanged.
                        if (Project._f1e63_)
                        {
                            RemoveCircuitFile(Project, circ.file_name, false);
                            circ.file_name = Path.GetFileName(circ.file_name);
                        }
                        else
                            _f2160_(circ.file_name, false);

                        // The project is marked changed whatever update_treeview says; only the
                        // tree refresh on the next line depends on that flag.
                        Project._f2f49_ = true;
                        if (update_treeview)
                            _f1a93_._f1d74_(Project);

                        // _f43bb_ runs after the description and file name are settled, so it sees
                        // the circuit's final values.
                        Project._f43bb_(node, _f132f_);

                        UpdateProjectTabs();
                        // circuit_id comes from the caller; AddActiveCircuitToProject passes the
                        // active view's _fdd4_.
                        _f1d71_(circ, circuit_id);
                        _f1aeb_();
                        return (true);
                    }
                }
            }
            catch
            {
            }
            return (false);
        }
        /// <summary>
        /// Adds the circuit of the current view _f1aca_ to Project under node. It does nothing when
        /// there is no view or the view has no _fdac_ circuit. IsEditAllowed is checked here and
        /// again inside AddCircuitToProject.
        /// </summary>
        public void AddActiveCircuitToProject(GalriVia.FTProject Project, GalriVia.FTTreeNode node)
        {
            if (!IsEditAllowed(Project, null, true))
                return;
            try
            {
                DrawingView c95 = _f1aca_;
                if ((c95 != null) && (c95._fdac_ != null))
                {
                    // The active circuit is added only while _f1456_ returns null for it, and
                    // UpdateNestedProjectDocuments is called only after the add succeeds.
                    if ((_f1456_(c95._fdac_) == null) && AddCircuitToProject(c95._fdac_, c95._fdd4_, Project, node, true))
                        UpdateNestedProjectDocuments();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Menu handler that always targets project _f1a5f_ and takes the target node from
        /// _f1a93_._f244e_.
        /// </summary>
        void AddActiveCircuitToProject_Click(object sender, System.EventArgs e)
        {
            if (!IsEditAllowed(_f1a5f_, null, true))
                return;
            try
            {
                GalriVia.FTTreeNode node = _f1a93_._f244e_;
                // When no tree node is selected, or the selected node has IsObjectsToBePlacedFolder set, the circuit
                // goes under the project root node instead.
                if ((node == null) || (node.IsObjectsToBePlacedFolder))
                    node = _f1a5f_.circuit_tree;
                AddActiveCircuitToProject(
                    _f1a5f_,
                    node);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Removes the circuit stored under ct_file_name from Project's tree. When Project._f1e63_
        /// is set and the circuit's _f2ecf_ is false, a Yes/No warning comes first, with No as the
        /// default button, so pressing Enter cancels. Open editor windows for the name are closed
        /// before the tree entry goes.
        /// </summary>
        public void RemoveCircuitFromProject(GalriVia.FTProject Project, string ct_file_name)
        {
            try
            {
                if ((Project == null) || (Project.circuit_tree == null))
                    return;
                GalriVia.FTCircuit circ = Project.circuit_tree._f4363_(ct_file_name);
                // IsEditAllowed is asked only when a matching circuit was found. A name that is not in
                // the project skips the question.
                if ((circ != null) && !IsEditAllowed(Project, null, true))
                    return;
                if (Project._f1e63_ && (circ._f2ecf_ == false))
                {
                    // This local variable named DialogResult hides the form's DialogResult
                    // property for the rest of the block.
                    DialogResult DialogResult = this._fd00_(
                        SharedResources.TransProg("~QuestionDeletePage"),
                        MainFrame.AppName,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);
                    if (DialogResult != DialogResult.Yes)
                        return;
                }
                // CloseEditorWindows runs before the project entry is removed, whether or not the removal
                // then succeeds.
                CloseEditorWindows(ct_file_name);
                if (Project.RemoveFileFromTree(ct_file_name))
                {
                    // ReleaseFileLock is called with the file name only when FindWindowsByFileName returns no entries
                    // for it.
                    DrawingView[] c95_s = FindWindowsByFileName(ct_file_name);
                    // ReleaseFileLock is skipped while any drawing view still has the file open,
                    // so the lock stays for the remaining views.
                    if ((c95_s == null) || (c95_s.Length < 1))
                        ReleaseFileLock(ct_file_name);
                    // The changed flag and refreshes are applied only when RemoveFileFromTree
                    // reports that it removed something.
                    Project._f2f49_ = true;
                    _f1a93_._f1d74_(Project);
                    UpdateProjectTabs();
                    _f1aeb_();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the circuit of the current view _f1aca_ from project _f1a5f_. A null view or a
        /// view without _fdac_ throws, and the empty catch ends the call. An empty name is written
        /// back into the circuit as "noname.circ", so the circuit keeps that name afterwards.
        /// </summary>
        public void RemoveActiveCircuitFromProject()
        {
            if (!this.IsEditAllowed(this._f1a5f_, null, true))
                return;
            try
            {
                DrawingView c95 = this._f1aca_;
                if (String.IsNullOrEmpty(c95._fdac_.file_name))
                    c95._fdac_.file_name = "noname.circ";
                string ct_file_name = c95._fdac_.file_name;
                RemoveCircuitFromProject(this._f1a5f_, ct_file_name);
                // UpdateNestedProjectDocuments runs even when the removal was cancelled or did nothing, so the status
                // bar always matches the current state.
                UpdateNestedProjectDocuments(); //// to update the status bar etc.
            }
            catch
            {
            }
        }
        void RemoveActiveCircuitFromProject_Click(object sender, System.EventArgs e)
        {
            RemoveActiveCircuitFromProject();
        }

        /// <summary>
        /// Copies files from sourceFolder into destFolder and creates destFolder when it is
        /// missing. copy_files acts as a filter on upper-cased full paths, and a null dictionary
        /// copies every file. It recurses into subfolders only when include_subfolders is set. It
        /// returns false at the first failure, and files copied before that point stay where they
        /// are.
        /// </summary>
        private bool CopyFolder(string sourceFolder, string destFolder, bool include_subfolders, Dictionary<string, bool> copy_files)
        {
            try
            {
                if (!Directory.Exists(destFolder))
                    Directory.CreateDirectory(destFolder);

                string[] files = Directory.GetFiles(sourceFolder);
                if (files != null)
                {
                    foreach (string file in files)
                    {
                        // Keys are matched against the full path that Directory.GetFiles returns,
                        // upper-cased. For example, "C:\Prj\a.circ" matches the key
                        // "C:\PRJ\A.CIRC", but a key built from a differently written path for the
                        // same file does not.
                        if ((copy_files == null) || copy_files.ContainsKey(file.ToUpper()))
                        {
                            string name = Path.GetFileName(file);
                            string dest = Path.Combine(destFolder, name);
                            // The overwrite flag set to true lets an existing file at the
                            // destination be replaced instead of making File.Copy throw.
                            File.Copy(file, dest, true);
                            // Resetting the attributes to Normal clears ReadOnly and similar flags
                            // carried over from the source, so a later save over the copy is not
                            // blocked by them.
                            File.SetAttributes(dest, FileAttributes.Normal);
                        }
                    }
                }
                if (include_subfolders)
                {
                    string[] folders = Directory.GetDirectories(sourceFolder);
                    if (folders != null)
                    {
                        foreach (string folder in folders)
                        {
                            // A subfolder that is the destination itself, compared ignoring case,
                            // is skipped. Without this, copying into a folder inside the source
                            // would recurse into its own output.
                            if (destFolder.ToUpper() != folder.ToUpper())
                            {
                                string name = Path.GetFileName(folder);
                                string dest = Path.Combine(destFolder, name);
                                if (!CopyFolder(folder, dest, include_subfolders, copy_files))
                                    return (false);
                            }
                        }
                    }
                }
                return (true);
            }
            catch
            {
            }
            return (false);
        }

        /// <summary>
        /// Saves Project under a new path and returns true on success. The path is file_name when
        /// given; otherwise the user picks it in a dialog. A project without _f1e63_ may be moved
        /// into a subfolder, and its files are copied from the old folder to the new one. With
        /// _f1e63_ set, a single project file is written. After a save, the project is either
        /// refreshed in place or reopened from the new path, depending on reopen_project. A failure
        /// shows a message naming save_file_name. A null Project returns false before anything else
        /// happens.
        /// </summary>
        bool SaveProjectAs(GalriVia.FTProject Project, string file_name, bool reopen_project, bool file_is_temporary = false)
        {
            _f240_ = true;
            string save_file_name = "";
            try
            {
                if (Project == null)
                    return (false);
                GalriVia.XMLInOut xMLInOut = new GalriVia.XMLInOut(_f132f_);
                string pj_file_name;
                string pj_starting_dir;
                bool ok_again;
                do
                {
                    ok_again = false;
                    GalriVia.UIFileDialog SaveFileDialog = new GalriVia.UIFileDialog(xMLInOut._f3c82_, true, "");
                    // An unnamed project is offered "noname" with the fdprj extension in
                    // SharedResources.folder_projects.
                    pj_file_name = Project.file_name;
                    if (String.IsNullOrEmpty(pj_file_name))
                        pj_file_name = Path.Combine(SharedResources.folder_projects, "noname." + GalriVia.FileExtensionNames.fdprj);
                    // When the project sits in a folder of its own name, the dialog starts one
                    // level up. For example, "C:\Projects\Pump\Pump.fdprj" gives
                    // "C:\Projects\Pump", which ends with "\PUMP" ignoring case, so the dialog
                    // starts in "C:\Projects".
                    pj_starting_dir = Path.GetDirectoryName(pj_file_name);
                    if (pj_starting_dir.ToUpperInvariant().EndsWith(Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(pj_file_name).ToUpperInvariant()))
                        pj_starting_dir = Path.GetDirectoryName(pj_starting_dir);
                    if (Path.GetExtension(pj_file_name).ToUpperInvariant() == GalriVia.FileExtensionNames.DotPJT)
                    {
                        if (!Directory.Exists(pj_starting_dir))
                            pj_starting_dir = SharedResources.folder_project_templates;
                        SaveFileDialog.SaveFile.DefaultExt = GalriVia.FileExtensionNames.pjt;
                        SaveFileDialog.SaveFile.FileName = Path.Combine(pj_starting_dir, Path.GetFileName(pj_file_name));

                        SaveFileDialog.SaveFile.InitialDirectory = pj_starting_dir;
                    }
                    else if (Path.GetExtension(pj_file_name).ToUpperInvariant() == GalriVia.FileExtensionNames.DotPRJ)
                    {
                        // For a project with _f2f3d_ set, the dialog suggests the same name with
                        // the DotFdprj extension in the file's own folder, not in the folder one
                        // level up.
                        if (Project._f2f3d_)
                        {
                            SaveFileDialog.SaveFile.DefaultExt = GalriVia.FileExtensionNames.fdprj;
                            SaveFileDialog.SaveFile.FileName = Path.ChangeExtension(pj_file_name, GalriVia.FileExtensionNames.DotFdprj);
                            SaveFileDialog.SaveFile.InitialDirectory = Path.GetDirectoryName(pj_file_name);
                        }
                        else
                        {
                            SaveFileDialog.SaveFile.DefaultExt = GalriVia.FileExtensionNames.prj;
                            SaveFileDialog.SaveFile.FileName = Path.Combine(pj_starting_dir, Path.GetFileName(pj_file_name));
                            SaveFileDialog.SaveFile.InitialDirectory = pj_starting_dir;
                        }
                    }
                    else
                    {
                        if (!Directory.Exists(pj_starting_dir))
                            pj_starting_dir = SharedResources.folder_projects;
                        SaveFileDialog.SaveFile.DefaultExt = GalriVia.FileExtensionNames.fdprj;
                        SaveFileDialog.SaveFile.FileName = Path.Combine(pj_starting_dir, Path.GetFileName(pj_file_name));
                        SaveFileDialog.SaveFile.InitialDirectory = pj_starting_dir;
                    }

                    // Adds the project extension DotFdprj to the suggested name unless it already
                    // ends in DotFDPRJ or DotPJT. A name ending in DotPRJ keeps its extension
                    // only when the project is not _f2f3d_; a legacy project gets the new
                    // extension appended so that it is converted.
                    if (!String.IsNullOrEmpty(SaveFileDialog.SaveFile.FileName) && (Path.GetExtension(SaveFileDialog.SaveFile.FileName).ToUpperInvariant() != GalriVia.FileExtensionNames.DotFDPRJ) && (Path.GetExtension(SaveFileDialog.SaveFile.FileName).ToUpperInvariant() != GalriVia.FileExtensionNames.DotPJT))
                        if ((Path.GetExtension(SaveFileDialog.SaveFile.FileName).ToUpperInvariant() != GalriVia.FileExtensionNames.DotPRJ) || Project._f2f3d_)
                            SaveFileDialog.SaveFile.FileName += GalriVia.FileExtensionNames.DotFdprj;

                    SaveFileDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                    SaveFileDialog.SaveFile.AddExtension = true;
                    // A Windows Forms filter string made of label|pattern pairs: project files
                    // (both extensions), templates, and all files.
                    SaveFileDialog.SaveFile.Filter = SharedResources.TransProg("~FileTypeProjectFiles") + " (*" + GalriVia.FileExtensionNames.DotFdprj + ";*" + GalriVia.FileExtensionNames.DotPrj + ")" + "|*" + GalriVia.FileExtensionNames.DotFdprj + ";*" + GalriVia.FileExtensionNames.DotPrj + "|" + SharedResources.TransProg("~FileTypeProjectTemplates") + " (*" + GalriVia.FileExtensionNames.DotPjt + ")" + "|*" + GalriVia.FileExtensionNames.DotPjt + "|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

                    // A caller-supplied file_name skips the dialog and counts as OK, so a save to
                    // a given path never asks the user.
                    DialogResult DialogResult = string.IsNullOrEmpty(file_name) ? SaveFileDialog.ShowDialog(this) : System.Windows.Forms.DialogResult.OK;

                    if (!string.IsNullOrEmpty(file_name))
                        save_file_name = file_name;
                    else
                    {
                        save_file_name = SaveFileDialog.SaveFile.FileName;
                        try
                        {
                            // Only a name chosen in the dialog renames the root, and only when
                            // _f4379_ is set: saving as "Press.fdprj" sets the root text to
                            // "Press". Errors here are ignored.
                            if ((Project.circuit_tree.text != null) && Project._f4379_)
                                Project.circuit_tree.text = Path.GetFileNameWithoutExtension(save_file_name);
                        }
                        catch
                        {
                        }
                    }
                    // _f2370_ is read from the dialog before it is disposed.
                    _f1aa9_._f2370_ = SaveFileDialog._f2370_;
                    SaveFileDialog.Dispose();
                    if (DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            // Another open project with the same path, ignoring case, and _f1e62_
                            // above 0 is passed to _f1dc5_. A false result cancels the whole save;
                            // only the first match is handled.
                            foreach (GalriVia.FTProject pj in Projects)
                                if ((Project != pj) && (pj.file_name.ToLower() == save_file_name.ToLower()) && (pj._f1e62_ > 0))
                                {
                                    if (_f1dc5_(pj, true))
                                        break;
                                    else
                                        return (false);
                                }
                        }
                        catch
                        {
                        }
                        // Setting _f1e63_ here changes the project object itself, so the flag
                        // stays set even if the write below fails.
                        if (Project._f2f3d_)
                            Project._f1e63_ = true; //// forced conversion from legacy format
                        // The subfolder rule applies only to projects without _f1e63_, and only
                        // when the chosen folder exists and already contains files.
                        if (!Project._f1e63_)
                        {
                            try
                            {
                                string kb_path = Path.GetDirectoryName(save_file_name);
                                if (Directory.Exists(kb_path) && (Directory.GetFiles(kb_path).Length != 0))
                                {
                                    string kb_name = Path.GetFileNameWithoutExtension(save_file_name);
                                    string new_dir = Path.Combine(kb_path, kb_name);
                                    if (Directory.Exists(new_dir))
                                    {
                                        string message = SharedResources.TransProg("~MessageFolderExistsEnterNewName");
                                        // The regular expression replaces the quoted # marker,
                                        // together with the spaces around it, with the folder path
                                        // on a line of its own.
                                        message = Regex.Replace(message, @"\s*'#'\s*", Environment.NewLine + "'" + new_dir + "'" + Environment.NewLine);
                                        this._fd00_(message, MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        ok_again = true;
                                        // Clearing file_name makes the next pass show the dialog.
                                        // Without this, a caller-supplied name would hit the same
                                        // existing folder on every pass and the loop would never
                                        // end.
                                        file_name = null;
                                    }
                                    else
                                    {
                                        // Any project file left at the chosen path is cleared with
                                        // CreateBackup, deleted and passed to ReleaseFileLock before the path
                                        // is moved into the new subfolder.
                                        if (File.Exists(save_file_name))
                                            try
                                            {
                                                GalriVia._c237_.CreateBackup(save_file_name);
                                                File.Delete(save_file_name);
                                                ReleaseFileLock(save_file_name);
                                            }
                                            catch
                                            {
                                            }
                                        string kb_file_name = Path.GetFileName(save_file_name);
                                        int ic = 1;
                                        while (true)
                                        {
                                            // new_dir is known not to exist at this point, so the
                                            // first pass creates it. For example, choosing
                                            // "C:\Work\Pump.fdprj" in a non-empty "C:\Work" gives
                                            // "C:\Work\Pump\Pump.fdprj".
                                            if ((!Directory.Exists(new_dir)) || (Directory.GetFiles(new_dir).Length < 1))
                                            {
                                                Directory.CreateDirectory(new_dir);
                                                save_file_name = Path.Combine(new_dir, kb_file_name);
                                                break;
                                            }
                                            else
                                            {
                                                ++ic;
                                                new_dir = Path.Combine(kb_path, kb_name + "_" + ic);
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                        return (false);
                } while (ok_again);

                // saved becomes false only when a write reports failure. It decides whether the
                // LRU list is updated and the project reopened, or the failure message is shown.
                bool saved = true;
                if (Project._f1e63_)
                {
                    // CreateBackup runs before the old file is deleted. The delete is best effort, so a
                    // locked file leaves the XML writer below to overwrite it or fail.
                    if (File.Exists(save_file_name))
                        try
                        {
                            GalriVia._c237_.CreateBackup(save_file_name);
                            File.Delete(save_file_name);
                            ReleaseFileLock(save_file_name);
                        }
                        catch
                        {
                        }
                    try
                    {
                        // creator_app and creator_version record the application name and _f1a2e_
                        // in the written file.
                        XMLInOut xmlInOut = new XMLInOut(_f132f_);
                        xmlInOut.creator_app = MainFrame.AppName;
                        xmlInOut.creator_version = this._f1a2e_;
                        // ReleaseFileLock is given the old name before file_name is switched, so later
                        // code that handles the old path no longer points at the project.
                        ReleaseFileLock(pj_file_name);
                        Project.file_name = save_file_name;
                        // progressDialog.SetValue is passed as the progress callback. Only a
                        // successful write clears _f2f49_ and calls _f2160_ with the new path.
                        if (!xmlInOut.WriteProjectFile(save_file_name, Project, _f1aa9_._f2320_, progressDialog.SetValue))
                            saved = false;
                        else
                        {
                            Project._f2f49_ = false;
                            _f2160_(save_file_name, true);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Projects without _f1e63_ keep their circuits as separate files. When the
                    // folders differ (ordinal compare, ignoring case) and both exist, the project
                    // file and every circuit file are copied across.
                    string dest_folder = Path.GetDirectoryName(save_file_name);
                    string source_folder = Path.GetDirectoryName(Project.file_name);
                    if (Directory.Exists(dest_folder) && Directory.Exists(source_folder) && (String.Compare(source_folder, dest_folder, StringComparison.OrdinalIgnoreCase) != 0))
                    {
                        Dictionary<string, bool> files_to_copy = new Dictionary<string, bool>();
                        // Keys are upper-cased to match the lookup in CopyFolder. Dictionary.Add
                        // throws on a repeated key, so two circuits with the same file name end in
                        // the outer catch and the failure message.
                        files_to_copy.Add(Project.file_name.ToUpper(), true);
                        foreach (GalriVia.FTCircuit c in Project.circuit_tree)
                            files_to_copy.Add(c.file_name.ToUpper(), true);

                        if (CopyFolder(source_folder, dest_folder, false, files_to_copy))
                        {
                            GalriVia.XMLInOut xMLInOut1 = new GalriVia.XMLInOut(_f132f_);
                            xMLInOut1.creator_app = MainFrame.AppName;
                            xMLInOut1.creator_version = this._f1a2e_;
                            // The copy keeps the old project file name. When that differs from the
                            // chosen name (ordinal, case-sensitive), the copy is moved to the
                            // chosen name, and a failed move is ignored.
                            if (!string.Equals(Path.Combine(dest_folder, Path.GetFileName(Project.file_name)), save_file_name, System.StringComparison.Ordinal))
                            {
                                try
                                {
                                    File.Move(Path.Combine(dest_folder, Path.GetFileName(Project.file_name)), save_file_name);
                                }
                                catch
                                {
                                }
                            }
                            if (!Project._f1e63_)
                            {
                                foreach (GalriVia.FTCircuit c in Project.circuit_tree)
                                {
                                    // Only circuits whose folder string equals source_folder
                                    // exactly are pointed at dest_folder; circuits stored
                                    // elsewhere keep their paths. Only circuits with _f2f49_ set
                                    // are written, and the first failed write stops the loop.
                                    if (Path.GetDirectoryName(c.file_name) == source_folder)
                                        c.file_name = Path.Combine(dest_folder, Path.GetFileName(c.file_name));
                                    if (c._f2f49_ && !xMLInOut1.WriteCircuitFile(c.file_name, c, dest_folder, false, _f1aa9_._f2320_))
                                    {
                                        saved = false;
                                        break;
                                    }
                                }
                            }
                            if (saved)
                            {
                                // The project's path changes only after all changed circuits are
                                // written, so a circuit failure leaves Project.file_name on the
                                // old path.
                                Project.file_name = save_file_name;
                                if (!xMLInOut1.WriteProjectFile(save_file_name, Project, _f1aa9_._f2320_, progressDialog.SetValue))
                                    saved = false;
                                else
                                {
                                    Project._f2f49_ = false;
                                    _f2160_(save_file_name, true);
                                }
                            }
                        }
                    }
                }

                if (saved)
                {
                    try
                    {
                        // Temporary saves stay out of the recently used project list.
                        if (!file_is_temporary)
                            AddRemoveLRUItem_Prj(Project.file_name);
                    }
                    catch
                    {
                    }

                    _f240_ = false;
                    // UpdateUserProjectTemplates runs only when the saved file has the PJT extension, which is
                    // compared in upper case with a leading dot.
                    if (Path.GetExtension(save_file_name).ToUpper() == ("." + GalriVia.FileExtensionNames.PJT))
                        UpdateUserProjectTemplates();
                    _f1aeb_();

                    // Without reopen_project, a project still in Projects is refreshed in both
                    // views and the method returns true here. A project no longer in Projects is
                    // reopened from the saved file like any other.
                    if (!reopen_project)
                    {
                        if (Projects.Contains(Project))
                        {
                            if (_f1a93_ != null)
                                _f1a93_._f1d74_(Project);
                            if (_f1a94_ != null)
                                _f1a94_._f1d74_(Project);
                            _f2160_(save_file_name, false);
                            UpdateProjectTabs();
                            return (true);
                        }
                    }
                    // The saved file is opened as a new project object. A null result or a missing
                    // root tree falls through to the failure message, even though the file was
                    // written.
                    GalriVia.FTProject new_Project = OpenProjectFile(save_file_name, true, !file_is_temporary);
                    if ((new_Project != null) && (new_Project.circuit_tree != null))
                    {
                        // For a temporary file, _f1e62_ is 0 during the _f1dd6_ call and 1 from
                        // then on, before SaveProject runs.
                        if (file_is_temporary)
                            new_Project._f1e62_ = 0;
                        try
                        {
                            // A project saved from a starting folder equal to inst_path\pjt,
                            // ignoring case, gets its root _f22fb_ reset to
                            // SharedResources._f3420_.
                            string folder = Path.Combine(SharedResources.inst_path, "pjt");
                            if (pj_starting_dir.Equals(folder, StringComparison.OrdinalIgnoreCase))
                                new_Project.circuit_tree._f22fb_ = SharedResources._f3420_;
                        }
                        catch
                        {
                        }
                        _f1dd6_(new_Project, new_Project.circuit_tree);
                        if (file_is_temporary)
                            new_Project._f1e62_ = 1;
                        SaveProject(new_Project, false);
                        _f1d40_(null, new_Project);
                        AutoSaveTiff(null, new_Project);
                        return (true);
                    }
                }
            }
            catch
            {
            }
            _f240_ = false;
            // save_file_name is still "" when the failure comes before a name was set, so the
            // message then shows only the text.
            this._fd00_(save_file_name + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return (false);
        }

        /// <summary>
        /// Returns the paths of all open projects except exclude, skipping null names. A null
        /// exclude returns every named project. On an exception, the names collected so far are
        /// returned.
        /// </summary>
        private List<string> GetOpenProjectFileNames(GalriVia.FTProject exclude)
        {
            List<string> rs = new List<string>();
            try
            {
                foreach (GalriVia.FTProject pj in Projects)
                    if ((pj != exclude) && (pj.file_name != null))
                        rs.Add(pj.file_name);
            }
            catch
            {
            }
            return (rs);
        }

        /// <summary>
        /// Returns the path for a new project, or null when the dialog is cancelled or an open
        /// project with the same path, ignoring case, cannot be closed through _f1dc5_. When
        /// _f1aa9_._f2323_ is set and the chosen folder holds visible files, the project is placed
        /// in a subfolder named after the file. If that subfolder already exists, the dialog is
        /// shown again.
        /// </summary>
        private string GetNewProjectFileName(bool ask_for_file_name)
        {
            try
            {
                // When no file name is asked for, GenerateFileName builds one from the given base name in
                // the DotFDPRJ folder, passing the names of all open projects. Any failure here
                // drops through to the dialog.
                if (!ask_for_file_name)
                    return (GenerateFileName(RegStringProject, GalriVia.FileExtensionNames.fdprj, this.GetInitialDirectory(GalriVia.FileExtensionNames.DotFDPRJ), false, GetOpenProjectFileNames(null)));
            }
            catch
            {
            }
            GalriVia.XMLInOut xMLInOut = new GalriVia.XMLInOut(_f132f_);
            bool retry;
            do
            {
                retry = false;
                GalriVia.UIFileDialog SaveFileDialog = new GalriVia.UIFileDialog(xMLInOut._f3c82_, true, SharedResources.TransProg("~TitleNewProject"));
                SaveFileDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                SaveFileDialog.SaveFile.AddExtension = true;
                SaveFileDialog.SaveFile.DefaultExt = GalriVia.FileExtensionNames.fdprj;
                SaveFileDialog.SaveFile.InitialDirectory = GetInitialDirectory(GalriVia.FileExtensionNames.DotFDPRJ);
                SaveFileDialog.SaveFile.Filter = SharedResources.TransProg("~FileTypeProjectFiles") + " (*" + GalriVia.FileExtensionNames.DotFdprj + ")" + "|*" + GalriVia.FileExtensionNames.DotFdprj + "|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

                DialogResult DialogResult = SaveFileDialog.ShowDialog(this);
                string save_file_name = SaveFileDialog.SaveFile.FileName;
                SaveFileDialog.Dispose();
                // A cancelled dialog leaves retry false, so the loop ends and null is returned.
                if (DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    SetInitialDirectory(save_file_name);
                    try
                    {
                        foreach (GalriVia.FTProject pj in Projects)
                            if (pj.file_name.ToLower() == save_file_name.ToLower())
                            {
                                if (_f1dc5_(pj, true))
                                    break;
                                else
                                    return (null);
                            }
                    }
                    catch
                    {
                    }
                    try
                    {
                        string dest_folder = Path.GetDirectoryName(save_file_name);
                        if (_f1aa9_._f2323_ && Directory.Exists(dest_folder))
                        {
                            //// Adding a folder only if folder is not empty
                            bool folder_is_empty = true;
                            // If the folder cannot be listed, it is treated as empty and no
                            // subfolder is created.
                            try
                            {
                                string[] files = Directory.GetFiles(dest_folder);
                                if ((files != null) && (files.Length != 0))
                                {
                                    foreach (string file in files)
                                        if ((File.GetAttributes(file) & (FileAttributes.Hidden | FileAttributes.System | FileAttributes.Temporary)) == 0)
                                        {
                                            folder_is_empty = false;
                                            break;
                                        }
                                }
                            }
                            catch
                            {
                            }
                            if (!folder_is_empty)
                            {
                                try
                                {
                                    // An existing file at the chosen path is passed to
                                    // CreateBackup and deleted before the subfolder is chosen.
                                    if (File.Exists(save_file_name))
                                    {
                                        GalriVia._c237_.CreateBackup(save_file_name);
                                        File.Delete(save_file_name);
                                    }
                                }
                                catch
                                {
                                }
                                string pj_file_name = Path.GetFileName(save_file_name);
                                string new_dir_name = Path.GetFileNameWithoutExtension(save_file_name);
                                int ic = 1;
                                string new_dir = Path.Combine(dest_folder, new_dir_name);
                                if (Directory.Exists(new_dir))
                                {
                                    string message = SharedResources.TransProg("~MessageFolderExistsEnterNewName");
                                    message = Regex.Replace(message, @"\s*'#'\s*", Environment.NewLine + "'" + new_dir + "'" + Environment.NewLine);
                                    this._fd00_(message, MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    retry = true;
                                }
                                else
                                {
                                    while (true)
                                    {
                                        if ((!Directory.Exists(new_dir)) || (Directory.GetFiles(new_dir).Length < 1))
                                        {
                                            Directory.CreateDirectory(new_dir);
                                            // With the file chosen as "D:\Jobs\Press.fdprj" in a
                                            // non-empty "D:\Jobs", the result is
                                            // "D:\Jobs\Press\Press.fdprj".
                                            save_file_name = Path.Combine(new_dir, pj_file_name);
                                            break;
                                        }
                                        else
                                        {
                                            ++ic;
                                            new_dir = Path.Combine(dest_folder, new_dir_name + "_" + ic);
                                        }
                                    }
                                }
                            }
                        }
                        // An exception in this block skips the return; retry is still false, so
                        // the loop ends and null is returned.
                        if (!retry)
                            return (save_file_name);
                    }
                    catch
                    {
                    }
                }
            }
            while (retry);
            return (null);
        }

        /// <summary>
        /// Creates a project, registers it with the views and adds a first circuit. With
        /// _f1aa9_._f2583_ set, the user names the file and it is written at once. Otherwise
        /// GenerateFileName supplies the name, nothing is written here, and the name is later
        /// rebuilt from the root title. The root's drawing defaults are copied from SharedResources
        /// and the options unless _f1aa9_._f2586_ is set.
        /// </summary>
        void NewProject_Click(object sender, System.EventArgs e)
        {
            bool ask_for_file_name = _f1aa9_._f2583_;
            string file_name = GetNewProjectFileName(ask_for_file_name);
            // Without the dialog the project is created even if the generated name is null. With
            // the dialog, cancelling creates nothing.
            if (!ask_for_file_name || (!String.IsNullOrEmpty(file_name)))
            {
                XMLInOut xMLInOut = new XMLInOut(_f132f_);
                xMLInOut.creator_app = MainFrame.AppName;
                xMLInOut.creator_version = this._f1a2e_;
                GalriVia.FTProject new_Project = new FTProject(file_name);
                new_Project.circuit_tree = new FTTreeNode(null);
                if (!String.IsNullOrEmpty(file_name))
                {
                    new_Project.circuit_tree.text = Path.GetFileNameWithoutExtension(file_name);
                    // _f4379_ lets SaveProjectAs rename the root to match a new file name.
                    new_Project._f4379_ = true;
                }
                if (!_f1aa9_._f2586_)
                {
                    new_Project.circuit_tree.designation_format = new GalriVia.DesignationFormat(true);
                    new_Project.circuit_tree._f22f9_ = SharedResources._f22f9_;
                    new_Project.circuit_tree._f2585_ = SharedResources._f2585_;
                    new_Project.circuit_tree.DrawingLayers = SharedResources._f2584_.Clone();
                    new_Project.circuit_tree.DrawingLayers.useLayerColors = false;
                    new_Project.circuit_tree._f2ee6_ = _f1aa9_._f2587_ ? GalriVia.FTCircuit._f2ee5_.Arc : GalriVia.FTCircuit._f2ee5_.None;
                    new_Project.circuit_tree._f2ee7_ = false;
                    // Building a new List from the option value gives the root a list of its own,
                    // so adding to or removing from it does not change the option's collection.
                    new_Project.circuit_tree._f2dd9_ = new List<GalriVia.FTCircuit.AutoAttributeDisplay>(GalriVia.Options.FTOptions.AutoAttribDisplay.Value);
                    new_Project.circuit_tree._f2dda_ = false;
                    new_Project.circuit_tree._f2dd0_ = false;
                    new_Project.circuit_tree._f2dd1_ = GalriVia.Options.FTOptions.VerboseDesignationVariableFormat.Value;
                }
                new_Project._f1e63_ = _f1aa9_._f2322_;
                new_Project._f4381_ = GalriVia.Options.FTOptions.OptionAllowMultiAttributeTextLines.Value;
                new_Project._f4380_ = GalriVia.Options.FTOptions.LineTokenDelimiter.Value[0];
                if (!_f1aa9_._f2586_)
                {
                    new_Project.circuit_tree._f22fb_ = SharedResources._f3420_;
                    new_Project.circuit_tree._f22fd_ = SharedResources._f3423_;
                    new_Project.circuit_tree._f22fc_ = SharedResources._f3422_;
                }

                // CreateBackup runs on the new file before it is written. When no dialog was shown, the
                // file name may be null here.
                if (_f1aa9_._f2321_)
                    GalriVia._c237_.CreateBackup(file_name);
                // The else belongs to the inner if: the project file is written only for a
                // dialog-chosen name. A failed write shows the message, but the project is still
                // added below.
                if (ask_for_file_name)
                    if (!xMLInOut.WriteProjectFile(file_name, new_Project, _f1abb_, null))
                        this._fd00_(file_name + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    else
                        _f2160_(file_name, true);
                Projects.Add(new_Project);
                _f1a93_._f2455_(new_Project);
                if (_f1a94_ != null)
                    _f1a94_._f2455_(new_Project);
                _f1da4_();
                _f1dd6_(new_Project, new_Project.circuit_tree, null, ProjectNodePropertiesDialog.DialogTab.TabDrawingFrame, this);
                // This runs after _f1dd6_, so the file name follows the root text as it stands
                // after that call.
                if (!ask_for_file_name)
                    SetProjectFileNameFromTitle(new_Project);

                try
                {
                    // The first circuit is named "noname1". With _f1e63_ set, its file name comes
                    // from _f2df2_ applied to the number, an underscore and the description (for
                    // number "1" the input is "1_noname1"), and then to that result a second time.
                    GalriVia.FTCircuit circ = AddCircuit(new_Project, new_Project.circuit_tree);
                    if (circ != null)
                    {
                        circ.description = "noname1";
                        circ._f2f49_ = true;
                        if (new_Project._f1e63_)
                        {
                            string f_name = GalriVia.FTCircuit._f2df2_(circ._f2e30_.ToString() + "_" + circ.description);
                            if (!String.IsNullOrEmpty(f_name))
                                circ.file_name = GalriVia.FTCircuit._f2df2_(f_name);
                        }
                        _f1a93_._f1d74_(new_Project);
                        UpdateLayerControl();
                    }
                }
                catch
                {
                }
                UpdateProjectTabs();
                _f1aeb_();
                // Only a dialog-chosen name enters the recently used list, since the generated
                // name has been replaced by then.
                if (ask_for_file_name)
                    AddRemoveLRUItem_Prj(file_name);
            }
        }

        /// <summary>
        /// Keeps the project's folder and replaces only the file name with _f2df3_ applied to the
        /// root node's text. An exception after the first assignment leaves that title-based name
        /// in place.
        /// </summary>
        private void SetProjectFileNameFromTitle(GalriVia.FTProject prj)
        {
            try
            {
                string new_file_name = GalriVia.FTCircuit._f2df3_(prj.circuit_tree.text);
                string dir_name = Path.GetDirectoryName(prj.file_name);
                prj.file_name = Path.Combine(dir_name, new_file_name);
                List<string> list = GetOpenProjectFileNames(prj);
                // If the title-based name clashes with an open project, ignoring case, or with an
                // existing file, GenerateFileName picks another name in the same folder.
                if (list.Contains(prj.file_name, StringComparer.OrdinalIgnoreCase) || File.Exists(prj.file_name))
                    prj.file_name = GenerateFileName(Path.GetFileNameWithoutExtension(new_file_name), GalriVia.FileExtensionNames.fdprj, dir_name, false, list);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows an open dialog and returns the chosen path, or null when cancelled or on an error.
        /// Template mode lists templates first and starts in the PJT folder; normal mode starts
        /// with a combined filter for circuits and projects. The chosen folder is stored through
        /// SetInitialDirectory.
        /// </summary>
        private string BrowseFileToOpen(bool browse_template)
        {
            try
            {
                GalriVia.XMLInOut xMLInOut = new GalriVia.XMLInOut(_f132f_);
                GalriVia.UIFileDialog OpenFileDialog;
                if (browse_template)
                {
                    OpenFileDialog = new GalriVia.UIFileDialog(xMLInOut._f3c82_, false, SharedResources.TransProg("~TitleNewProject"));

                    // Each label|pattern pair becomes one entry in the file type list, and the
                    // empty entries after each ";" are harmless in the pattern lists.
                    OpenFileDialog._f3c7d_.Filter =
                        SharedResources.TransProg("~FileTypeProjectTemplates") + " (*." + GalriVia.FileExtensionNames.pjt + ")" + "|*." + GalriVia.FileExtensionNames.pjt + ";|" +
                        SharedResources.TransProg("~FileTypeProjectFiles") + " (*" + GalriVia.FileExtensionNames.DotFdprj + ")" + "|*" + GalriVia.FileExtensionNames.DotFdprj + ";|" +
                        SharedResources.TransProg("~FileTypeProjectFiles") + " " + SharedResources.TransProg("~FluidDrawVersion") + " 5 (*.prj)" + "|*.prj;|" +
                        SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
                    OpenFileDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                    OpenFileDialog._f3c7d_.AddExtension = true;
                    // PJT may be null, so an empty string is passed instead.
                    OpenFileDialog._f3c7d_.InitialDirectory = GetInitialDirectory(GalriVia.FileExtensionNames.PJT ?? "");
                    OpenFileDialog._f3c7d_.DefaultExt = GalriVia.FileExtensionNames.pjt;
                }
                else
                {
                    OpenFileDialog = new GalriVia.UIFileDialog(xMLInOut._f3c82_, false, SharedResources.TransProg("~TitleOpenProject"));
                    OpenFileDialog._f3c7d_.Filter =
                        SharedResources.TransProg("~FileTypeFluidDrawFiles") + " (*.circ;*.ct;*" + GalriVia.FileExtensionNames.DotFdprj + ";*.prj)" + "|*.circ;*.ct;*" + GalriVia.FileExtensionNames.DotFdprj + ";*.prj;" + "|" +
                        SharedResources.TransProg("~FileTypeProjectFiles") + " (*" + GalriVia.FileExtensionNames.DotFdprj + ")" + "|*" + GalriVia.FileExtensionNames.DotFdprj + ";" + "|" +
                        SharedResources.TransProg("~FileTypeProjectFiles") + " " + SharedResources.TransProg("~FluidDrawVersion") + " 5 (*.prj)" + "|*.prj;|" +
                        SharedResources.TransProg("~FileTypeProjectTemplates") + " (*." + GalriVia.FileExtensionNames.pjt + ")" + "|*." + GalriVia.FileExtensionNames.pjt + ";|" +
                        SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
                    OpenFileDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                    OpenFileDialog._f3c7d_.AddExtension = true;
                    OpenFileDialog._f3c7d_.InitialDirectory = GetInitialDirectory(GalriVia.FileExtensionNames.DotFDPRJ);
                }

                DialogResult DialogResult = OpenFileDialog.ShowDialog(this);
                string file_name = OpenFileDialog._f3c7d_.FileName;
                OpenFileDialog.Dispose();
                if (DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    SetInitialDirectory(file_name);
                    return (file_name);
                }
            }
            catch
            {
            }
            return (null);
        }

        void OpenFile_Click(object sender, System.EventArgs e)
        {
            OpenFile(false);
        }

        /// <summary>
        /// Opens a file chosen in BrowseFileToOpen and routes it by upper-cased extension. .CT,
        /// .CIRC and .DXF go to OpenDocument, and _f1c71_ runs only when a document is returned and
        /// ignore is false. The six project-type extensions go to OpenProjectFile, and a null
        /// result passes the name to _f1d6e_. Any other extension goes to OpenDocument, and its
        /// result is not checked.
        /// </summary>
        private void OpenFile(bool browse_template)
        {
            try
            {
                string file_name = BrowseFileToOpen(browse_template);
                if (!string.IsNullOrEmpty(file_name))
                {
                    string ext = Path.GetExtension(file_name).ToUpperInvariant();
                    if ((ext == ".CT") || (ext == ".CIRC") || (ext == ".DXF"))
                    {
                        // The folder is stored again here, though BrowseFileToOpen has already
                        // stored it for this path.
                        SetInitialDirectory(file_name);
                        if ((OpenDocument(file_name, out bool ignore, true, true) != null) && !ignore)
                            _f1c71_(file_name, false);
                    }
                    else if ((ext == ".FSPRJ") || (ext == ".FDPRJ") || (ext == ".PRJ") || (ext == ".FSPJT") || (ext == ".FDPJT") || (ext == ".FSWEB"))
                    {
                        if (OpenProjectFile(file_name, true, true) == null)
                            _f1d6e_(file_name);
                    }
                    else
                        OpenDocument(file_name, out bool ignore, true, true);
                }
            }
            catch
            {
            }
        }
    }
}
