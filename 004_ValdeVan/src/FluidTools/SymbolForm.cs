/*
 * Manages a window of symbol libraries shown as tab pages, each tagged with an FTProject whose
 * tree of circuits is drawn on a shared GraphPanel. A background worker reloads a project from
 * disk when a periodic check finds it marked for reload, and its completion handler swaps in the
 * new circuit tree while keeping the old selection and descriptions. Translation walks every
 * circuit and component tree, storing the original text once so each new language starts from the
 * source text. Removing transform info and translating both visit the same trees: the standard
 * tree, the full tree, the selected list project (FluidDrawV7 only) and every other tab flagged
 * console_transform. Work on controls is done on the UI thread or marshalled to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Threading;
using System.Net.NetworkInformation;
using GalriVia;

namespace FluidTools
{
    public partial class SymbolForm : System.Windows.Forms.Form
    {
        private bool _isClose = false;
        private bool _isMouseActionCanceled = false;
        private ToolTipWnd _tooltip_window;
        private const int _isDoubleClickDuration = 10000;

        private const int _TabAlignment_Top = 128;
        private const int _TabAlignment_Bottom = 64;
        private const int _TabAlignment_Margin = 48;

        /// <summary>
        /// Owning main frame; its appl_props supply the language and receive the symbol size value
        /// set by doTabChange.
        /// </summary>
        private MainFrame parent_wnd;
        public FTProject StandardSymbolTree;
        public FTProject FullSymbolTree;
        private FTProject _selTreeView_project;
        private FTProject _selListView_project;
        /// <summary>
        /// Tab page whose Tag holds the project exposed by selListView_project; whether it is still
        /// in the tab control decides Symbols_collapsed under FluidDrawV7.
        /// </summary>
        private TabPage _selListView_parent;
        private FTTreeNode _sel_lib_TreeNode;
        private bool _isProduction;
        private EditMode _editMode;
        private FTKB _kb_circuits;
        private string language_program;
        private Cursor _cursorDragMove;
        private Cursor _cursorDragCopy;
        private Cursor _cursorDragNo;
        private Dictionary<string, GalriVia.FTSymSpec> SymSpecs;
        private BackgroundWorker workerLoad;
        private BackgroundWorker workerSearch;
        private BackgroundWorker workerPreview;
        private FTProject _loaded_project;
        private GalriVia.FTProgressBar progressBarSymbols;
        /// <summary>
        /// Reload worker started by delivery_Elapsed; its argument is a project path and its result
        /// the freshly read FTProject.
        /// </summary>
        private BackgroundWorker worker;
        private FTCircuit _sel_circuit;
        private FTTreeNode _sel_TreeNode;
        private FTTreeNode _drag_TreeNode;
        private bool _isDragging;
        private bool _isMouseDown;
        private Point _mouseDownLocation;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelSymbols;
        private SymbolTabControl _tabControls;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuSymbols;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private GraphPanel _graph;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDelete;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddExistingSymbolFiles;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem MenuItemView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ContextMenuStrip contextMenuTabs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem MenuItemShowAllSymbols;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAssignReferenceID;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCustomize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.TextBox textBoxSearchString;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.CheckBox checkBoxSearch;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem MenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnlockFile;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        public bool Symbols_collapsed
        {
            // Under FluidDrawV7 this is true when the list tab page exists and is still one of the
            // tab pages; in any other application it is true only while FullSymbolTree is null.
            // Any exception falls through to false.
            get
            {
                try
                {
                    if (SharedResources.isApplicationProperty(SharedResources.AppName.FluidDrawV7))
                    {
                        return _selListView_parent != null && _tabControls.TabPages.Contains(_selListView_parent);
                    }
                    else return FullSymbolTree == null;
                }
                catch { };
                return false;
            }
        }
        public bool _isTextInputFocus
        {
            get { return textBoxSearchString.Focused; }
        }

        private MainFrame ParentWnd
        {
            get { return parent_wnd; }
        }

        public FTProject selListView_project
        {
            // Returns the project only when the list tab page is set and its Tag is an FTProject;
            // otherwise null.
            get
            {
                if (_selListView_parent == null || _selListView_parent.Tag == null || !(_selListView_parent.Tag is FTProject)) return null;
                return (FTProject)_selListView_parent.Tag;
            }
        }

        /// <summary>
        /// Can be called from a worker thread: if the progress bar needs invoking, the call
        /// re-enters itself on the UI thread through a synchronous Invoke, and any exception is
        /// dropped.
        /// </summary>
        private void SetProgressBarValue(int val)
        {
            try
            {
                if (progressBarSymbols.InvokeRequired)
                {
                    SetProgressBarValueDelegate d = new SetProgressBarValueDelegate(this.SetProgressBarValue);
                    this.Invoke(d, new object[] { val });
                }
                else
                {
                    progressBarSymbols.SetValue(val);
                }
            }
            catch { }
        }
        /// <summary>
        /// Runs on the worker thread and returns the project read from the given path in e.Result;
        /// if reading throws, Result stays null and the completion handler does nothing.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            string path = (string)e.Argument;
            try
            {
                if (path != null)
                {
                    e.Result = readProject(path, false, worker, default(CancellationToken), null);
                }
            }
            catch { }
            // Cancellation is checked only after readProject returns, so a cancel requested during
            // the read still lets the read finish, but the result is then discarded.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run leaves every tab unchanged; delivery_Elapsed retries on a later tick
            // because it did not clear the reload flag.
            if (e.Cancelled) return;
            try
            {
                FTProject prj_new = (FTProject)e.Result;
                if (prj_new != null && prj_new.file_name != null)
                {
                    // Tabs are matched to the new project by an exact, case-sensitive comparison
                    // of file_name; only the tree is replaced, so the tab keeps its original
                    // FTProject object.
                    foreach (TabPage tp in _tabControls.TabPages)
                    {
                        if (tp.Tag == null || !(tp.Tag is FTProject)) continue;
                        FTProject prj_orig = (FTProject)tp.Tag;
                        if (prj_orig.file_name != prj_new.file_name) continue;

                        // Descriptions and (under FluidDrawV7) diagram names are captured before
                        // the tree swap and written back afterwards, so text edited in the loaded
                        // project survives a reload from disk.
                        List<string> desc_original_prim = getDescription(prj_orig);
                        List<string> desc_original_diagr = null;
                        if (SharedResources.isApplicationProperty(SharedResources.AppName.FluidDrawV7))
                        {
                            desc_original_diagr = getDiagramNames(prj_orig);
                        }

                        // Selection is remembered by lower-cased circuit file name, so a circuit
                        // stays selected after the reload even if only the case of its file name
                        // changed on disk.
                        List<string> selected_circutis_list = new List<string>();
                        foreach (FTCircuit circuit in prj_orig._treeview)
                        {
                            if (circuit._contGraph.state == FTComponent.ComponentGraphics.ComponentState.Selected)
                            {
                                selected_circutis_list.Add(circuit.file_name.ToLowerInvariant());
                            }
                        }

                        prj_orig._treeview = prj_new._treeview;
                        foreach (FTCircuit circuit in prj_orig._treeview)
                        {
                            if (selected_circutis_list.Contains(circuit.file_name.ToLowerInvariant()))
                            {
                                circuit._contGraph.state = FTComponent.ComponentGraphics.ComponentState.Selected;
                            }
                        }
                        // The swapped tree came straight from disk, so it is marked unchanged.
                        prj_orig._treeview._treeIsChanged = false;

                        setDescription(desc_original_prim, prj_orig._treeview);
                        if (desc_original_diagr != null)
                        {
                            setDiagramNames(desc_original_diagr, prj_orig._treeview);
                        }

                        SetMouseCursor(false);
                        _graph.Invalidate();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Called on each tick of delivery. It checks every tab whose project is flagged
        /// console_load_project and reloads it: a directory project through the background worker,
        /// a single file after asking the user.
        /// </summary>
        public void delivery_Elapsed(object state, EventArgs myEventArgs)
        {
            try
            {
                // delivery is stopped for the whole scan and restarted in the finally block, which
                // also runs after the early return below and after any exception.
                delivery.Stop();
                bool selection_changed = false;

                foreach (TabPage tp in _tabControls.TabPages)
                {
                    if (tp.Tag == null) continue;
                    FTProject prj = tp.Tag as FTProject;
                    if (prj == null || !prj.console_load_project || prj.file_name == null) continue;
                    if (Directory.Exists(prj.file_name))
                    {
                        // If the worker is still busy it is only asked to cancel, and the flag
                        // stays set, so a later tick starts the load once the worker is free.
                        // Either way the return ends the scan, so at most one directory project is
                        // handled per tick.
                        if (worker.IsBusy)
                        {
                            worker.CancelAsync();
                        }
                        else
                        {
                            prj.console_load_project = false;
                            worker.RunWorkerAsync(prj.file_name);
                        }
                        return;
                    }
                    else if (File.Exists(prj.file_name))
                    {
                        // The flag is cleared before the question is asked, so the user is asked
                        // once per change whatever the answer; the default button is Cancel.
                        prj.console_load_project = false;
                        if (MessageBox_Show_parent(SharedResources.TransProg("~QuestionReloadChangedFile") + "\n\n" + prj._treeview.text + " (" + prj.file_name + ")", "FluidDraw Professional", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3) == System.Windows.Forms.DialogResult.Yes)
                        {
                            XMLInOut input = new XMLInOut(_kb_circuits);
                            input.keep_description = true;
                            // Only the tree of the file just read is kept. keep_description is set
                            // on the reader, and the tree is then translated again into the
                            // current program language.
                            prj._treeview = input.XMLReadProject(prj.file_name, null)._treeview;
                            prj._treeview._treeIsChanged = false;
                            _setTreeTransformFlag(parent_wnd.appl_props.language_program, prj, false);
                            _tabControls.setTabPageHeaderText(tp, prj._treeview.text, true);

                            selection_changed = true;
                        }
                    }
                }
                // The graph is repainted and the main frame's isClose cleared only when at least
                // one file was really reloaded.
                if (selection_changed)
                {
                    _graph.Invalidate();
                    ParentWnd.isClose = false;
                }
            }
            catch { }
            finally { delivery.Start(); }
        }
        /// <summary>
        /// Disposes and clears the cached bitmap of every circuit in every project tab, so the next
        /// paint has to build them again, then stores the new size in r_size_history and in the
        /// application properties.
        /// </summary>
        public void doTabChange(int r_size)
        {
            try
            {
                r_size_history = r_size;
                foreach (TabPage tp in _tabControls.TabPages)
                {
                    if (tp == null || !(tp.Tag is FTProject)) continue;
                    FTProject prj = (FTProject)tp.Tag;
                    if (prj == null || prj._treeview == null) continue;
                    foreach (FTCircuit c in prj._treeview)
                    {
                        if (c._contGraph.bmp != null)
                        {
                            c._contGraph.bmp.Dispose();
                            c._contGraph.bmp = null;
                        }
                    }
                }
                parent_wnd.appl_props.r_size = r_size_history;
            }
            catch { }
            SetMouseCursor(false);
            _graph.Invalidate();
        }

        /// <summary>
        /// Mouse capture belongs to the graph panel, not to the form.
        /// </summary>
        public bool isCapture()
        {
            return _graph.Capture;
        }
        public void SetCapture(bool capture)
        {
            _graph.Capture = capture;
        }

        /// <summary>
        /// Shorthands for the ComponentGraphics.ComponentState values used by the selection code.
        /// </summary>
        private GalriVia.FTComponent.ComponentGraphics.ComponentState Selected
        {
            get { return GalriVia.FTComponent.ComponentGraphics.ComponentState.Selected; }
        }
        private GalriVia.FTComponent.ComponentGraphics.ComponentState Last_selected
        {
            get { return GalriVia.FTComponent.ComponentGraphics.ComponentState.Last_selected; }
        }
        private GalriVia.FTComponent.ComponentGraphics.ComponentState Normal
        {
            get { return GalriVia.FTComponent.ComponentGraphics.ComponentState.Normal; }
        }
        private GalriVia.FTComponent.ComponentGraphics.ComponentState Invalid
        {
            get { return GalriVia.FTComponent.ComponentGraphics.ComponentState.Invalid; }
        }

        /// <summary>
        /// For every layer of every component in every circuit of the tree, looks for text
        /// primitives longer than 40 characters whose color and rgbDesignObject both match
        /// _adjacentCompDetectorColor. With delete false each match is made transparent; with
        /// delete true the matches are collected and removed only if exactly five are found in that
        /// layer.
        /// </summary>
        public void removeTransformInfo(FTTreeNode tree, bool delete)
        {
            try
            {
                if (tree != null)
                {
                    foreach (var circuit in tree)
                    {
                        foreach (FTComponent comp in ((FTCircuit)circuit).Components)
                        {
                            foreach (FTComponent.ComponentGraphics.Layer sym in comp.GraphProps.Layers)
                            {
                                List<FTComponent.ComponentGraphics.Layer.PrimStruct> primstr_l = new List<FTComponent.ComponentGraphics.Layer.PrimStruct>();
                                for (int pr = 0; pr < sym.get_prim_count; pr++)
                                {
                                    FTComponent.ComponentGraphics.Layer.PrimStruct primstr = sym.prims[pr];
                                    if (primstr.prim_type == FTComponent.ComponentGraphics.Layer.PrimStruct.PrimType.Text && primstr.tx.Length > 40
                                        && FTCompare.compare(primstr.color, _adjacentCompDetectorColor) && FTCompare.compare(primstr.rgbDesignObject, _adjacentCompDetectorColor))
                                    {
                                        if (delete)
                                        {
                                            primstr_l.Add(sym.prims[pr]);
                                        }
                                        else
                                        {
                                            sym.prims[pr].color = sym.prims[pr].rgbDesignObject = Color.Transparent;
                                        }
                                    }
                                }
                                // A layer with any other number of matches, say four or six, is
                                // left untouched when deleting.
                                if (delete && primstr_l.Count == 5) sym.removeGraphicsPrim(primstr_l);
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Visits the same set of trees as _setTreeTransformFlag(string): the standard and full
        /// trees, the FluidDrawV7 list project, and every other tab project flagged
        /// console_transform. The identity checks keep a project from being handled twice when it
        /// is also shown in a tab.
        /// </summary>
        public void removeTransformInfo(bool delete)
        {
            try
            {
                if (StandardSymbolTree != null) removeTransformInfo(StandardSymbolTree._treeview, delete);
                if (FullSymbolTree != null) removeTransformInfo(FullSymbolTree._treeview, delete);
                if (SharedResources.isApplicationProperty(SharedResources.AppName.FluidDrawV7))
                {
                    if (selListView_project != null)
                    {
                        removeTransformInfo(selListView_project._treeview, delete);
                    }
                }
                foreach (object c in _tabControls.TabPages)
                {
                    FTProject prj = ((TabPage)c).Tag as FTProject;
                    if (prj != null && prj.console_transform && prj != StandardSymbolTree && prj != FullSymbolTree && prj != selListView_project)
                    {
                        removeTransformInfo(prj._treeview, delete);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Translates the circuit and component descriptions and the node text of a tree into lang,
        /// then recurses into the child nodes. A null lang restores the stored originals instead.
        /// The first translation stores each original in a _descriptionOriginal or _textOriginal
        /// field, and every later call starts from that stored text, so switching languages
        /// repeatedly does not translate text that was already translated.
        /// </summary>
        private void _setTreeTransformFlag(FTTreeNode tree, string lang, bool set_filename_as_circ_description, bool is_zallevia_lib)
        {
            if (SharedResources.isVolumePlanJob) return;
            // When description conversion is off, only the restore call with a null lang gets past
            // this check.
            if (!_convert_description && lang != null) return;
            try
            {
                if (tree != null && tree.Circuits != null)
                {
                    foreach (FTCircuit c in tree.Circuits)
                    {
                        if (lang == null)
                        {
                            if (c._descriptionOriginal != null)
                            {
                                c.description = c._descriptionOriginal;
                            }
                            else c.description = null;
                            foreach (FTComponent comp in c.Components)
                            {
                                if (comp.DKI != null && comp.DKI._descriptionOriginal != null) comp.DKI.description = comp.DKI._descriptionOriginal;
                                else comp.DKI.description = null;
                            }
                        }
                        else
                        {
                            // desc_ is the circuit's original description; it is recorded the
                            // first time and reused afterwards.
                            string desc_ = c.description;
                            if (c._descriptionOriginal != null)
                            {
                                desc_ = c._descriptionOriginal;
                            }
                            else c._descriptionOriginal = desc_;
                            c.description = null;

                            if (!string.IsNullOrEmpty(c.file_name))
                            {
                                // The lookup key is "~" plus at most the first eight characters of
                                // the file name without extension. A result that still starts with
                                // "~" is treated as no match.
                                string fname = Path.GetFileNameWithoutExtension(c.file_name);
                                if (fname.Length > 8) fname = fname.Substring(0, 8);
                                if (set_filename_as_circ_description)
                                {
                                    c.description = SharedResources.transformString_("~" + fname, lang, false);
                                    if (c.description.StartsWith("~"))
                                    {
                                        // Retry with the part of the full file name before the
                                        // first underscore: for "ABC_12.sym" the key "~ABC_12" is
                                        // tried first and then "~ABC". An underscore at index 0
                                        // gives no retry.
                                        fname = Path.GetFileNameWithoutExtension(c.file_name);
                                        int i = fname.IndexOf('_');
                                        if (i > 0)
                                        {
                                            fname = fname.Substring(0, i);
                                            c.description = SharedResources.transformString_("~" + fname, lang, false);
                                        }
                                    }
                                }
                            }
                            // Falls back to the translated original description when the file-name
                            // lookup was skipped or found nothing; desc_ is trimmed before
                            // translating.
                            if (c.description == null || c.description.StartsWith("~") || !set_filename_as_circ_description)
                                c.description = desc_ == null ? null : SharedResources.transformString_(desc_.Trim(), lang, false);
                            if (set_filename_as_circ_description && c.description != null && !c.description.StartsWith("~"))
                            {
                                // A description found by file name is passed through the lookup
                                // once more, with the third argument set to true.
                                string desc_tmp = SharedResources.transformString_(c.description, lang, true);
                                if (desc_tmp != c.description) c.description = desc_tmp;
                            }

                            foreach (FTComponent comp in c.Components)
                            {
                                if (comp.DKI.description != null)
                                {
                                    string desc_symspec = comp.DKI.description;
                                    if (comp.DKI._descriptionOriginal != null)
                                    {
                                        desc_symspec = comp.DKI._descriptionOriginal;
                                    }
                                    else comp.DKI._descriptionOriginal = desc_symspec;
                                    comp.DKI.description = null;

                                    if (comp.DKI.sym_name != null)
                                    {
                                        string symname = comp.DKI.sym_name;
                                        // Special case: a CONFCYL symbol takes the circuit's
                                        // original description as its symbol name when that
                                        // description is exactly eight characters long and does
                                        // not start with "CS99". The change to sym_name is
                                        // permanent.
                                        if (symname == "CONFCYL" && desc_ != null && desc_.Length == 8 && !desc_.StartsWith("CS99"))
                                        {
                                            comp.DKI.sym_name = symname = desc_;
                                        }
                                        if (symname.Length > 8) symname = symname.Substring(0, 8);
                                        // The lookup by symbol name runs only for trees from a
                                        // project with property_zallevia_database set; the retry
                                        // before the first underscore mirrors the one used for
                                        // circuits.
                                        if (is_zallevia_lib)
                                        {
                                            comp.DKI.description = SharedResources.transformString_("~" + symname, lang, false);
                                        }
                                        if (comp.DKI.description != null && comp.DKI.description.StartsWith("~"))
                                        {
                                            symname = Path.GetFileNameWithoutExtension(comp.DKI.sym_name);
                                            int i = symname.IndexOf('_');
                                            if (i > 0)
                                            {
                                                symname = symname.Substring(0, i);
                                                comp.DKI.description = SharedResources.transformString_("~" + symname, lang, false);
                                            }
                                        }
                                    }
                                    // The stored symbol description is the fallback when there is
                                    // no symbol name or the name lookup did not run or found nothing.
                                    if (comp.DKI.sym_name == null || comp.DKI.description == null || comp.DKI.description.StartsWith("~"))
                                        comp.DKI.description = SharedResources.transformString_(desc_symspec.Trim(), lang, false);
                                    // For those projects the component is flagged _FlagDA and its
                                    // description is cleared again, whatever the lookup produced.
                                    if (is_zallevia_lib)
                                    {
                                        comp.SetFlag(FTConst._FlagDA);
                                        comp.DKI.description = null;
                                    }
                                }
                            }
                        }
                    };
                }
            }
            catch { }

            // Second stage, run even if the description pass failed: a null tree path defaults to
            // the untranslated text, and the original text is recorded once.
            try
            {
                if (tree.path == null)
                {
                    tree.path = tree.text;
                }
                string tree_text = tree.text;
                if (tree._textOriginal != null)
                {
                    tree_text = tree._textOriginal;
                }
                else tree._textOriginal = tree_text;
                string text = tree_text.Trim();
                // Text not already written as a "~" key is first looked up as "~" plus the text;
                // the key is used only when a translation exists, otherwise the plain text goes on
                // to the final transform.
                if (!text.StartsWith("~"))
                {
                    string val = SharedResources.transformString_("~" + text, lang, false);
                    if (!val.StartsWith("~")) text = val;
                }
                // The standard symbol tree is compared by reference and always gets the fixed
                // "~TabStandardSymbols" title instead of its own text.
                if (StandardSymbolTree != null && StandardSymbolTree._treeview != null && StandardSymbolTree._treeview == tree)
                {
                    tree.text = SharedResources.transformString_("~TabStandardSymbols", lang, false);
                }
                else tree.text = SharedResources.transformString_(text, lang, false);

                if (tree.TreeNodes != null)
                {
                    foreach (FTTreeNode leaf in tree.TreeNodes)
                    {
                        _setTreeTransformFlag(leaf, lang, set_filename_as_circ_description, is_zallevia_lib);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Translates every tracked tree into lang. The standard, full and FluidDrawV7 list trees
        /// use file names as circuit descriptions, while other console_transform tab projects keep
        /// their stored descriptions. The form's own controls, the delete button tooltip and the
        /// search checkbox are then translated too.
        /// </summary>
        public void _setTreeTransformFlag(string lang)
        {
            try
            {
                if (StandardSymbolTree != null) _setTreeTransformFlag(lang, StandardSymbolTree, true);
                if (FullSymbolTree != null) _setTreeTransformFlag(lang, FullSymbolTree, true);
                if (SharedResources.isApplicationProperty(SharedResources.AppName.FluidDrawV7) && selListView_project != null)
                {
                    _setTreeTransformFlag(lang, selListView_project, true);
                }
                foreach (object c in _tabControls.TabPages)
                {
                    FTProject prj = ((TabPage)c).Tag as FTProject;
                    if (prj != null && prj.console_transform && prj != StandardSymbolTree && prj != FullSymbolTree && prj != selListView_project)
                    {
                        _setTreeTransformFlag(lang, prj, false);
                    }
                }
                SharedResources.TranslateControls(this);
                toolTip1.SetToolTip(buttonDelete, SharedResources.TransProg("~ButtonDelete"));
                // Trailing dots are trimmed from the translated search checkbox text.
                checkBoxSearch.Text = checkBoxSearch.Text.TrimEnd('.');
            }
            catch { }
        }
        /// <summary>
        /// Translates one project's tree, passes its property_zallevia_database flag down the
        /// recursion, and updates component flags. It then renames the standard symbols tab and any
        /// tab whose project has programmable_device_name set, using TransProg rather than lang.
        /// </summary>
        public void _setTreeTransformFlag(string lang, FTProject prj, bool set_filename_as_circ_description)
        {
            if (prj != null)
            {
                _setTreeTransformFlag(prj._treeview, lang, set_filename_as_circ_description, prj.property_zallevia_database);
                setComponentTransformFlag(prj._treeview);

                foreach (TabPage tp in _tabControls.TabPages)
                {
                    if (tp.Tag is FTProject)
                    {
                        if (tp.Tag == StandardSymbolTree)
                        {
                            tp.Text = SharedResources.TransProg("~TabStandardSymbols");
                        }
                        else if (((FTProject)tp.Tag).programmable_device_name)
                        {
                            tp.Text = SharedResources.TransProg(FTConst._ObjectsToBePlaced);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Converts file.xml in the symbol directory into file.sym next to it; it does nothing if
        /// the XML file does not exist, and conversion errors are ignored.
        /// </summary>
        private static void convertSymbolFile(string file)
        {
            try
            {
                string xml_path = Path.Combine(SharedResources.symbol_directory, file + ".xml");
                if (File.Exists(xml_path))
                {
                    string sym_path = Path.ChangeExtension(xml_path, "sym");
                    XMLInOut.ConvertSymbolFile(xml_path, sym_path);
                }
            }
            catch { }
        }
        /// <summary>
        /// Last size passed to doTabChange; it is also copied to appl_props.r_size.
        /// </summary>
        private int r_size_history;
    }
}
