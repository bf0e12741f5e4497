/*
 * Opens documents into drawing windows for the main frame and manages how circuit files join
 * project trees. OpenDocument first reuses an open window or a circuit already held by a project,
 * then handles project and library files separately, and otherwise loads the file through
 * LoadCircuitDocument. LoadCircuitDocument tries one reader per DocumentFormat until one succeeds.
 * Loading uses TryBuiltInPasswords and _f1d61_ as XMLInOut callbacks, and both re-run themselves
 * on the form's thread so their dialogs appear there. The editing methods add or move circuits and
 * folders in a project's FTTreeNode tree, then set _f2f49_, refresh _f1a93_ and the project tabs,
 * and call _f1aeb_.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;
using MessageTextBox = FluidTools.MessageTextBox;

namespace FluidTools {
    public partial class MainFrame : System.Windows.Forms.Form {

        /// <summary>
        /// Password callback for XMLInOut. It returns the first password that CheckPassword
        /// accepts, or null. It tries the two passwords stored in SharedResources before asking the
        /// user. The encryption check is repeated before each candidate, and any exception from
        /// these silent attempts is ignored, so the method falls through to the interactive part.
        /// </summary>
        private string TryBuiltInPasswords(XMLInOut xml, string file_name) {
            try {
                if (xml.IsEncryptedFile(file_name) && xml.CheckPassword(file_name, SharedResources._f33c0_)) {
                    return SharedResources._f33c0_;
                }
                if (xml.IsEncryptedFile(file_name) && xml.CheckPassword(file_name, SharedResources._f33c1_)) {
                    return SharedResources._f33c1_;
                }
            }
            catch { }

            // When this flag is set, the user is never prompted, and an unmatched file yields
            // null.
            if (SharedResources._f33bd_) {
                return null;
            }

            // Loading can run off the UI thread. In that case the whole method is re-invoked on
            // the form's thread through Invoke, which blocks until the dialog result is known. The
            // stored passwords are then tried a second time there.
            if (this.InvokeRequired) {
                RetypePasswordDlgCallback d = new RetypePasswordDlgCallback(TryBuiltInPasswords);
                return (string)Invoke(d, new object[] { xml, file_name });
            }

            try {
                if (xml.IsEncryptedFile(file_name)) {
                    var dlg_pwd = new PasswordDialog("~TitleEnterPassword", file_name, null);
                    // The dialog is shown again after every wrong password. The loop ends only
                    // when a password matches (it is returned) or the user leaves the dialog with
                    // anything other than OK, in which case null is returned.
                    while (dlg_pwd.ShowDialog(this) == DialogResult.OK) {
                        if (xml.CheckPassword(file_name, dlg_pwd.password)) {
                            return dlg_pwd.password;
                        }
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Validation callback for XMLInOut. It shows the collected ValidationMessages in a warning
        /// MessageTextBox, on the form's thread. It returns null on every path, so callers get no
        /// string back from it.
        /// </summary>
        private string _f1d61_(XMLInOut xml, string file_name) {
            try {
                if (this.InvokeRequired) {
                    RetypePasswordDlgCallback d = new RetypePasswordDlgCallback(_f1d61_);
                    return (string)Invoke(d, new object[] { xml, file_name });
                }

                // Nothing is shown when the reader produced no validation messages.
                if (xml.ValidationMessages != null) {
                    var dlg = new MessageTextBox(AppName, file_name, xml.ValidationMessages, MessageBoxIcon.Warning);
                    dlg.ShowDialog();
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Public entry point that discards the list of parsed items and any change the loader
        /// makes to the file name.
        /// </summary>
        public FTCircuit LoadCircuitDocument(string file_name) {
            List<_sc_> items = new List<_sc_>();
            return LoadCircuitDocument(ref file_name, out items);
        }

        /// <summary>
        /// The declaration order matters. LoadCircuitDocument falls back to these formats in this
        /// order after trying the one guessed from the extension.
        /// </summary>
        enum DocumentFormat {
            CIRC, DXF, CT, BITMAP, XML, TXT, HTML
        }

        /// <summary>
        /// Builds an ordered list of formats and tries each reader in turn until one sets loaded.
        /// If the extension is ".dxf", the order is DXF, CIRC, CT, BITMAP, XML, TXT, HTML. An
        /// unknown extension gives the plain declaration order. Items parsed from XML or TXT files
        /// are returned through items, for OpenDocument to insert later. Exceptions thrown inside
        /// the reader cases, other than the bitmap case, are not caught here.
        /// </summary>
        private FTCircuit LoadCircuitDocument(ref string file_name, out List<_sc_> items) {
            items = null;

            XMLInOut xml = new XMLInOut(_f132f_);
            xml.AskForPassword = new XMLInOut.AskForPasswordDelegate(TryBuiltInPasswords);
            xml.ShowValidationMessages = new XMLInOut.ShowValidationMessagesDelegate(_f1d61_);

            List<DocumentFormat> formats = new List<DocumentFormat>();
            try {
                // The tests use EndsWith, so any extension ending in "CT" counts as CT once CIRC
                // and DXF did not match. The check for "JPEG" is needed because ".JPEG" does not
                // end with "JPG". A null file name makes ToUpper throw, and the catch below then
                // leaves the full default order.
                string ext = Path.GetExtension(file_name).ToUpper();
                if (ext.EndsWith("CIRC")) {
                    formats.Add(DocumentFormat.CIRC);
                }
                else if (ext.EndsWith("DXF")) {
                    formats.Add(DocumentFormat.DXF);
                }
                else if (ext.EndsWith("CT")) {
                    formats.Add(DocumentFormat.CT);
                }
                else if (ext.EndsWith("BMP") || ext.EndsWith("GIF") || ext.EndsWith("JPG") || ext.EndsWith("TIF") || ext.EndsWith("PNG")
                    || ext.EndsWith("JPEG") || ext.EndsWith("TIFF") || ext.EndsWith("WMF")) {
                    formats.Add(DocumentFormat.BITMAP);
                }
                else if (ext.EndsWith("XML") || ext.EndsWith("TMP")) {
                    formats.Add(DocumentFormat.XML);
                }
                else if (ext.EndsWith("TXT") || ext.EndsWith("CSV")) {
                    formats.Add(DocumentFormat.TXT);
                }
                else if (ext.EndsWith("HTM") || ext.EndsWith("HTML")) {
                    formats.Add(DocumentFormat.HTML);
                }
            }
            catch {
                formats.Clear();
            }

            // Enum.GetValues lists values in ascending underlying order, which is declaration
            // order. Every format not yet chosen is appended as a fallback, so the guessed format
            // is tried first and none is tried twice.
            foreach (DocumentFormat f in Enum.GetValues(typeof(DocumentFormat))) {
                if (!formats.Contains(f)) {
                    formats.Add(f);
                }
            }

            FTCircuit circuit = null;
            foreach (DocumentFormat f in formats) {
                bool loaded = false;

                switch (f) {
                case DocumentFormat.CIRC:
                    // If _f215d_ rejects the file, the whole load is abandoned with null, and no
                    // other format is tried.
                    if (!_f215d_(file_name, false)) {
                        return null;
                    }
                    // The file name of the current _f1a5f_ is passed to the reader, or an empty
                    // string when there is none.
                    string file_name_old = _f1a5f_ != null ? _f1a5f_.file_name : String.Empty;
                    libraryWindow.FillSymLibGraphics();
                    circuit = xml.ReadCircuitFile(file_name, file_name_old, libraryWindow.sym_lib_graphics, false, null);
                    if (circuit != null) {
                        // _f2160_ is called only after a successful read, with the same arguments
                        // as the _f215d_ check above.
                        _f2160_(file_name, false);
                        loaded = true;
                    }
                    break;
                case DocumentFormat.DXF:
                    DxfConverter dxf = new DxfConverter(null, DxfImportRegKey);
                    // These are the default import settings: base factor 4.0, symbols true, line
                    // symbols true, text symbols false. OpenDocument compares the ImportDXFDlg
                    // choices against exactly these values to decide whether to import again.
                    circuit = dxf.ImportDxf(file_name, _f132f_, 4.0, true, true, false);
                    if (circuit != null) {
                        circuit.file_name = file_name;
                        circuit._f2dc8_ = true;
                        loaded = true;
                    }
                    break;
                case DocumentFormat.XML:
                    string description;
                    // A circuit is created only when the XML parse yields at least one item. The
                    // items themselves are placed later by OpenDocument, not by this method.
                    items = _f1f35_(file_name, out description);
                    if (items != null && items.Count > 0) {
                        circuit = new FTCircuit(_f132f_);
                        // A ".TMP" source gets a description, either the parsed one or
                        // FTConst._ObjectsToBePlaced. Its file name is built by _f1d05_ from the
                        // current directory instead of the temporary file's path.
                        if (Path.GetExtension(file_name).ToUpper() == ".TMP") {
                            if (!String.IsNullOrEmpty(description)) {
                                circuit.description = description;
                            }
                            else {
                                circuit.description = FTConst._ObjectsToBePlaced;
                            }
                            string directory = Directory.GetCurrentDirectory();
                            circuit.file_name = _f1d05_("ZalleviaQuickSearch", directory);
                        }
                        else {
                            circuit.file_name = file_name;
                        }
                        loaded = true;
                    }
                    break;
                case DocumentFormat.TXT:
                    // For text files, an empty but non-null list still counts as loaded and ends
                    // the search, even though no circuit is created in this case.
                    items = _f1f35_(file_name);
                    if (items != null) {
                        if (items.Count > 0) {
                            circuit = new FTCircuit(_f132f_);
                            circuit.file_name = file_name;
                        }
                        loaded = true;
                    }
                    break;
                case DocumentFormat.BITMAP:
                    try {
                        // The Bitmap is disposed when the using block ends. The component keeps
                        // only the file-name link, and any failure to open the image resets
                        // circuit to null so the next format can be tried.
                        using (Bitmap b = new Bitmap(file_name)) {
                            if (b != null) {
                                // Only images between 1 and 49999 pixels on each side become a
                                // component. Any image that opens at all ends the search, because
                                // loaded is set outside this size check.
                                if (b.Width > 0 && b.Height > 0 && b.Width < 50000 && b.Height < 50000) {
                                    FTCircuit.ComponentList<FTComponent> objects = new FTCircuit.ComponentList<FTComponent>(1, 1.0);
                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive link;
                                    link = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();

                                    FTComponent c = new FTComponent(FTObject.ObjectType.Bitmap);
                                    c.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                                    c._f127b_ = false;
                                    c.GraphProps._f3646_("default");
                                    SizeF sz = b.Size;
                                    if (sz.Width > 0 && sz.Height > 0) {
                                        c.GraphProps.extent = new GalriVia.SizeD(sz);
                                    }
                                    else {
                                        c.GraphProps.extent = new GalriVia.SizeD(20.0, 20.0);
                                    }
                                    // The image link is centred on the component's origin. A 200
                                    // by 100 bitmap gets extent 200 by 100, with its top-left
                                    // corner at (-100, -50).
                                    link.AddImageLink(file_name, new PointD(-c.GraphProps.extent.Width / 2.0, -c.GraphProps.extent.Height / 2.0), c.GraphProps.extent, false, file_name);
                                    c.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { link }, 0);
                                    c.GraphProps.origin = new PointD(_fe55_, _fe55_);

                                    objects.Add(c);
                                    circuit = new FTCircuit(_f132f_, objects);
                                    circuit.file_name = file_name;
                                    circuit._f2dc8_ = true;
                                }
                                loaded = true;
                            }
                        }
                    }
                    catch {
                        circuit = null;
                    }
                    break;

                case DocumentFormat.CT:

                    // This constructor reads the file directly. A result with no components is
                    // treated as a failed read, so the next format is tried.
                    circuit = new FTCircuit(file_name, _f132f_);
                    circuit._f2dc8_ = true;
                    if (circuit.Components.Count >= 1) {
                        loaded = true;
                    }
                    else {
                        circuit = null;
                    }
                    break;
                }

                // The first format that reports success stops the search. The formats after it are
                // never tried.
                if (loaded) {
                    break;
                }
            }

            try {
                // A circuit with no timestamp in _f1e62_ gets the file's last write time in UTC,
                // as a Windows file time. Errors reading the time are ignored and leave the value
                // at zero.
                if (circuit != null && circuit._f1e62_ == 0) {
                    circuit._f1e62_ = File.GetLastWriteTimeUtc(file_name).ToFileTime();
                }
            }
            catch { }
            return circuit;
        }

        /// <summary>
        /// Opens and displays a document, or brings its window to the front.
        /// </summary>
        /// <param name="file_name">Name of the document file.</param>
        /// <param name="_f10c4_">True, if the document's window was already open.</param>
        /// <param name="show_read_only_warning">True, to show message boxes with information about unsupported features.</param>
        /// <param name="check_changed_file">True, to check if the associated project files have changed on disk.</param>
        /// <returns>Returns a reference to the opened or activated document window, or null, if the operation failed.</returns>
        public DrawingView OpenDocument(string file_name, out bool _f10c4_, bool show_read_only_warning, bool check_changed_file, FTProject project = null) {
            return OpenDocument(file_name, 0, out _f10c4_, show_read_only_warning, check_changed_file, project);
        }

        /// <summary>
        /// Returns the view showing file_name, or null when nothing was shown. The checks run in
        /// this order: an already open window; a circuit already in a loaded project; an open or
        /// openable project file; a library file; loading the file as a loose circuit; and finally
        /// opening a ".CIRC" or ".BAK" file as a project. Each stage returns early, so later stages
        /// run only when earlier ones found nothing. _f10c4_ is true when an existing window was
        /// activated or an already loaded project was selected.
        /// </summary>
        public DrawingView OpenDocument(string file_name, int _f229f_, out bool _f10c4_, bool show_read_only_warning, bool check_changed_file, FTProject project = null) {

            _f10c4_ = false;
            DrawingView result_form = null;

            List<_sc_> items = null;

            try {

                // A project without a circuit tree cannot contain the circuit, so it is treated as
                // if no project were given.
                if (project != null) {
                    if (project.circuit_tree == null) {
                        project = null;
                    }
                }

                // Check, if document is already open
                foreach (DrawingView form in DrawingViews) {
                    if (form._fdac_.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) {
                        if (project == null || project._f2e71_(form._fdac_)) {
                            result_form = form;
                            // A window found here is maximized when _f1aca_ is maximized, so it
                            // matches the current layout.
                            if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized) {
                                form.WindowState = FormWindowState.Maximized;
                            }
                            form.BringToFront();
                            _f10c4_ = true;
                        }
                    }
                }

                if (_f10c4_) {
                    List<FTProject> projects = new List<FTProject>();
                    // With check_changed_file set, _f1d4f_ collects the projects whose files
                    // changed on disk. Each one is refreshed in _f1a93_ before _f1aeb_ runs.
                    if (check_changed_file && _f1d4f_(false, projects)) {
                        foreach (FTProject p in projects) {
                            _f1a93_._f1d74_(p);
                        }
                        _f1aeb_();
                    }
                    return result_form;
                }

                // Check, if circuit is already opened as a project circuit
                foreach (FTProject p in Projects) {
                    if (p.circuit_tree != null) {
                        foreach (FTCircuit c in p.circuit_tree) {
                            if (c.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) {
                                if (project == null || project._f2e71_(c)) {
                                    // This first pass only decides whether to stop. A matching
                                    // circuit with _f2ecf_ set, for which _f1d57_ returns null,
                                    // ends the whole call with null before any view is created.
                                    if (c._f2ecf_ && _f1d57_(c) == null) {
                                        return null;
                                    }
                                    break;
                                }
                            }
                        }

                        foreach (FTCircuit c in p.circuit_tree) {
                            if (c.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) {
                                if (project == null || project._f2e71_(c)) {
                                    // A matching project circuit with _f2db1_ set is not opened,
                                    // and null is returned.
                                    if (c._f2db1_) {
                                        return null;
                                    }

                                    DrawingView g1 = new DrawingView(this, c);
                                    if (g1 != null && g1._fdac_ != null) {

                                        DrawingViews.Add(g1);

                                        g1.SetCaption();
                                        g1.ZoomToActualSize();

                                        // The default view is read before Show and applied
                                        // afterwards, so the switch happens on a window that is
                                        // already visible.
                                        FTCircuit.DefaultView view_x = g1._fdac_._f2ed9_;
                                        try {
                                            // _f1dcf_-style flags aside, _fdcf_ is raised only
                                            // while Show runs. The finally block clears it even
                                            // when Show throws.
                                            g1._fdcf_ = true;
                                            if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized) {
                                                g1.Show();
                                                g1.WindowState = FormWindowState.Maximized;
                                            }
                                            else {
                                                g1.Show();
                                            }
                                        }
                                        finally {
                                            g1._fdcf_ = false;
                                        }

                                        List<FTProject> projects = new List<FTProject>();
                                        if (check_changed_file && _f1d4f_(false, projects)) {
                                            foreach (FTProject p2 in projects) {
                                                _f1a93_._f1d74_(p2);
                                            }
                                            _f1aeb_();
                                        }

                                        if (view_x == FTCircuit.DefaultView.Schematic) {
                                            g1.SwitchView(DrawingView.ViewKind._e48_, false);
                                        }

                                        // Only one of these messages is shown. Unsupported
                                        // components take priority over read-only, and read-only
                                        // over _f2dc5_. The last one also clears _f2dc5_, so that
                                        // message appears once per loaded circuit.
                                        if (g1._fdac_._f2dc6_ && show_read_only_warning) {
                                            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFileContainsUnsupportedComponents"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        else if (g1._fdac_._f14_ && show_read_only_warning) {
                                            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFileIsReadOnly"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else if (g1._fdac_._f2dc5_ && show_read_only_warning) {
                                            g1._fdac_._f2dc5_ = false;
                                            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFileIsFromProfessionalVersion"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }

                                        return g1;
                                    }
                                }
                            }
                        }
                    }
                }

                // Create loose circuit
                FTCircuit cx = null;

                // Check, if document is a project
                if (cx == null) {
                    try {
                        foreach (FTProject p in Projects) {
                            // If the file is a project that is already loaded, it is selected in
                            // _f1a93_ and reported through _f10c4_. No view is returned.
                            if (p != null && p.file_name != null && p.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) {
                                _f10c4_ = true;
                                _f1a93_._f244d_ = p;
                                return null;
                            }
                        }

                        if (System.IO.File.Exists(file_name)) {
                            string ext = Path.GetExtension(file_name).ToUpperInvariant();
                            if (ext == GalriVia.FileExtensionNames.DotFDPRJ || ext == ".PRJ" || ext == ".FSWEB" || ext == "." + GalriVia.FileExtensionNames.PJT) {

                                // Every accepted extension except PJT passes true as the second
                                // argument to OpenProjectFile.
                                FTProject p = OpenProjectFile(file_name, ext != "." + GalriVia.FileExtensionNames.PJT, true);
                                if (p != null && p.circuit_tree != null) {

                                    // This matters only if an exception is thrown later in this
                                    // try block. The catch then lets loading continue as a
                                    // circuit, with the final warnings suppressed.
                                    show_read_only_warning = false;
                                    if (ext == GalriVia.FileExtensionNames.DotPJT) {

                                        bool CompanyPage = _f1aa9_._f2583_;
                                        // A PJT project must be saved under a new project file
                                        // name. If no name is chosen or _f1d84_ fails, the project
                                        // is handed to _f1dc5_ and nothing is opened.
                                        string project_file = GetNewProjectFileName(CompanyPage);
                                        if (String.IsNullOrEmpty(project_file) || !_f1d84_(p, project_file, true, true)) {
                                            _f1dc5_(p, true);
                                            return null;
                                        }

                                        // When the new name equals the current _f1a5f_ file name,
                                        // outside the CompanyPage case, that file is deleted and
                                        // the name is rebuilt from the project title.
                                        if (!CompanyPage && _f1a5f_ != null && _f1a5f_.file_name == project_file) {

                                            DeleteProjectFile(_f1a5f_);
                                            SetProjectFileNameFromTitle(_f1a5f_);
                                        }

                                        _f1d74_(_f1a5f_);
                                        UpdateProjectTabs();
                                    }

                                    return null;
                                }
                            }
                            else if (ext == ".LIB" && libraryWindow.AddLibraryTab(file_name) != null) {
                                show_read_only_warning = false;
                                return null;
                            }
                        }
                    }
                    catch { }

                    if (!_f215d_(file_name, false)) {
                        return null;
                    }

                    // LoadCircuitDocument is run by _f1b88_ from an argument array under a wait
                    // title. file_name and items are read back from the array afterwards, because
                    // the loader takes them as ref and out parameters.
                    object[] args = { new LoadFileDelegate(LoadCircuitDocument), file_name, items };
                    cx = _f1b88_(args, false, false, "~TitleWaitWhileLoading") as FTCircuit;

                    file_name = args[1] as string;
                    items = args[2] as List<_sc_>;
                }

                if (cx != null) {

                    // For DXF files the user confirms the import settings. Cancelling opens
                    // nothing.
                    if (Path.GetExtension(file_name).ToUpper() == ".DXF") {
                        DxfConverter dxf = new DxfConverter(null, DxfImportRegKey);
                        ImportDXFDlg dlg = new ImportDXFDlg(cx, dxf, _f132f_, 4);
                        if (dlg.ShowDialog(this) != DialogResult.OK) {
                            return null;
                        }

                        var oldTransform = cx._f26b1_;
                        // The file is imported again only when the dialog differs from the
                        // defaults used by LoadCircuitDocument: a scale off 1.0 by more than 0.01,
                        // either symbol option cleared, or text symbols set. A scale of 1.5
                        // imports with factor 6.0. The first import's _f26b1_ is carried over to
                        // the new circuit.
                        if (Math.Abs(dlg.scale - 1.0) > 0.01 || !dlg.bth_symbol || !dlg.bth_line_symbol || dlg.bth_text_symbol) {
                            cx = dxf.ImportDxf(file_name, _f132f_, 4 * dlg.scale, dlg.bth_symbol, dlg.bth_line_symbol, dlg.bth_text_symbol);
                            if (cx == null) {
                                return null;
                            }
                            cx.file_name = file_name;
                            cx._f26b1_ = oldTransform;
                        }
                    }

                    DrawingView g1 = new DrawingView(this, cx);
                    if (g1._fdac_ != null) {

                        DrawingViews.Add(g1);

                        g1.SetCaption();
                        g1.ZoomToActualSize();

                        try {
                            g1._fdcf_ = true;
                            if (g1._fdac_._f2ed9_ == FTCircuit.DefaultView.Schematic) {
                                g1.SwitchView(DrawingView.ViewKind._e48_, false);
                            }
                            if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized) {
                                g1.Show();
                                g1.WindowState = FormWindowState.Maximized;
                            }
                            else {
                                g1.Show();
                            }
                        }
                        finally {
                            g1._fdcf_ = false;
                        }

                        // Items parsed from XML or TXT files are inserted into the new view. The
                        // circuit is first wrapped in a project by _f1d6d_.
                        // UpdateAfterPartsInserted runs only when _f1f47_ reports success.
                        if (items != null && items.Count > 0) {
                            _f1d6d_(cx);
                            if (_f1f47_(items, g1, false, true, true)) {
                                UpdateAfterPartsInserted();
                            }
                        }

                        // The schematic switch is repeated after the items are inserted, in
                        // addition to the one made before Show.
                        if (g1._fdac_._f2ed9_ == FTCircuit.DefaultView.Schematic) {
                            g1.SwitchView(DrawingView.ViewKind._e48_, false);
                        }
                        _f1aeb_();

                        if (g1._fdac_._f2dc6_ && show_read_only_warning) {
                            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFileContainsUnsupportedComponents"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (g1._fdac_._f14_ && show_read_only_warning) {
                            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFileIsReadOnly"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (g1._fdac_._f2dc5_ && show_read_only_warning) {
                            g1._fdac_._f2dc5_ = false;
                            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFileIsFromProfessionalVersion"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        try {
                            if (cx._f1e62_ == 0) {
                                cx._f1e62_ = File.GetLastWriteTimeUtc(file_name).ToFileTime();
                            }
                        }
                        catch { }

                        // With this option set, every loose page also gets its own project. When
                        // items were inserted above, _f1d6d_ finds the existing project and
                        // returns without doing anything.
                        if (GalriVia.Options.FTOptions.OpenSinglePagesAsProject.Value) {
                            _f1d6d_(cx);
                        }

                        return g1;
                    }
                    else {
                        g1.Close();
                        cx = null;
                    }
                }

                if (System.IO.File.Exists(file_name)) {
                    string ext = Path.GetExtension(file_name).ToUpperInvariant();
                    // As a last resort, ".CIRC" and ".BAK" files that no reader could load are
                    // opened as project files.
                    if (ext == GalriVia.FileExtensionNames.DotCIRC || ext == GalriVia.FileExtensionNames.DotBAK) {
                        FTProject p = OpenProjectFile(file_name, true, true);
                        if (p != null) {
                            return null;
                        }
                    }
                }
            }
            catch { }

            // Failures, including exceptions swallowed above, show an explanation only when
            // warnings were requested.
            if (show_read_only_warning) {
                _f1d6e_(file_name);
            }
            return null;
        }

        /// <summary>
        /// Wraps a loose circuit in a new in-memory project, unless _f1456_ already finds a project
        /// that holds it. The project's root node carries the circuit and its description. Its file
        /// name is the circuit's path with the extension changed to FileExtensionNames.prj. The
        /// project is added to Projects and to _f1a93_, and also to _f1a94_ when that exists.
        /// </summary>
        private void _f1d6d_(FTCircuit circuit) {

            // Check, if not already open
            if (_f1456_(circuit) != null) {
                return;
            }

            FTProject p = new FTProject("");
            p.circuit_tree = new FTTreeNode(null);
            p.AddCircuitToTree(circuit);
            p.circuit_tree.text = circuit.description;
            // _f1d73_ checks this flag: projects created here get their circuits' file names
            // reduced to the bare name.
            p._f1e63_ = true;

            p._f437b_ = true;
            p.file_name = System.IO.Path.ChangeExtension(circuit.file_name, GalriVia.FileExtensionNames.prj);
            Projects.Add(p);
            _f1a93_._f2455_(p);
            if (_f1a94_ != null) {
                _f1a94_._f2455_(p);
            }
            UpdateProjectTabs();
        }

        /// <summary>
        /// Picks the most specific error message. A missing or empty file name gives "not found",
        /// and an existing file gives "failed to load". A file whose version is above
        /// XMLInOut.max_file_version gets an OK/Cancel prompt instead, and OK runs the
        /// check-for-updates menu handler. If any check throws, the message chosen so far is shown.
        /// </summary>
        private void _f1d6e_(string file_name) {

            string message = "~MessageFileNotFound";

            try {
                if (!String.IsNullOrEmpty(file_name) && System.IO.File.Exists(file_name)) {
                    message = "~MessageFailedToLoadFile";

                    if (XMLInOut.FileVersion(file_name) > XMLInOut.max_file_version) {

                        message = "~MessageFileIsFromNewerVersion";

                        if (this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg(message), AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                            MenuItemCheckForUpdates_Click(this.MenuItemCheckForUpdates, new EventArgs());
                        }

                        return;
                    }
                }
            }
            catch { }
            this._fd00_(file_name + "\n" + GalriVia.SharedResources.TransProg(message), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Checks, if a shared project may be edited.
        /// </summary>
        /// <param name="Project">The project.</param>
        /// <returns>True, if the project may be edited.</returns>
        public bool IsEditAllowed(FTProject Project) {
            return IsEditAllowed(Project, null);
        }

        /// <summary>
        /// Checks, if a shared circuit may be edited.
        /// </summary>
        /// <param name="circuit">The circuit.</param>
        /// <returns>True, if the circuit may be edited.</returns>
        public bool IsEditAllowed(FTCircuit circuit) {
            return IsEditAllowed(null, circuit);
        }

        /// <summary>
        /// Checks, if a project or a circuit may be edited.
        /// </summary>
        public bool IsEditAllowed(FTProject Project, FTCircuit circuit, bool _f13e7_ = true) {
            return true;
        }

        /// <param name="_fc96_">If negative, the selection is set to the specified circuit.</param>
        public bool _f1d71_(FTCircuit circ, long _fc96_) {
            try {
                if (_fc96_ < 0) {
                    _f1a93_._f244f_ = circ;
                }
                else {
                    _f1a93_._f2450_ = _fc96_;
                }
                return _f1a93_._f244f_ == circ;
            }
            catch { }
            return false;
        }

        private void MenuItemAddFile_Click(object sender, EventArgs e) {

            try {
                FTProject Project = _f1a5f_;
                if (Project != null && Project.circuit_tree != null) {

                    if (!IsEditAllowed(Project)) {
                        return;
                    }

                    // Files are added to the selected tree node. The project root is used instead
                    // when nothing is selected or when the selection is the objects-to-be-placed
                    // folder.
                    FTTreeNode Node = _f1a93_._f244e_;
                    if (Node == null || Node.IsObjectsToBePlacedFolder) {
                        Node = Project.circuit_tree;
                    }

                    if (Node != null) {
                        _f1d79_(Project, Node);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds one circuit file to Node and returns the circuit, or null. Hidden, system and
        /// temporary files are skipped. A file the project already holds is not added again. If a
        /// window already shows the file, its in-memory circuit is reused without reading the file.
        /// Otherwise the file is read through Node.AddCircuitToTree, using the same password and
        /// validation callbacks as LoadCircuitDocument.
        /// </summary>
        private FTCircuit _f1d73_(FTProject Project, FTTreeNode Node, string file_name) {
            try {
                if (System.IO.File.Exists(file_name)) {
                    if ((System.IO.File.GetAttributes(file_name) & (FileAttributes.Hidden | FileAttributes.System | FileAttributes.Temporary)) != 0) {
                        return null;
                    }
                }

                if (!Project._f2e71_(file_name, false)) {
                    DrawingView[] _forms_ = FindWindowsByFileName(file_name);
                    if (_forms_ != null && _forms_[0]._fdac_ != null) {
                        if (Node.AddCircuitToTree(_forms_[0]._fdac_)) {
                            Project._f43bb_(Node, _f132f_);
                            return _forms_[0]._fdac_;
                        }
                    }
                    else {
                        if (!_f215d_(file_name, false)) {
                            return null;
                        }

                        FTCircuit circuit;
                        if ((circuit = Node.AddCircuitToTree(file_name, _f132f_, new XMLInOut.AskForPasswordDelegate(TryBuiltInPasswords), new XMLInOut.ShowValidationMessagesDelegate(_f1d61_))) != null) {

                            // In a project created by _f1d6d_, a circuit without _f2ecf_ is passed
                            // to RemoveCircuitFile before _f43bb_ updates the node.
                            if (Project._f1e63_) {
                                if (!circuit._f2ecf_) {
                                    RemoveCircuitFile(Project, file_name, false);
                                }
                            }
                            Project._f43bb_(Node, _f132f_);

                            if (circuit._f2ecf_) {
                                _f2160_(file_name, false);
                            }

                            // Projects with _f1e63_ keep only the bare file name, so "C:\d\a.circ"
                            // is stored as "a.circ".
                            if (Project._f1e63_) {
                                circuit.file_name = Path.GetFileName(circuit.file_name);
                            }
                            return circuit;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        public void _f1d74_(FTProject Project) {
            if (_f1a93_ != null) {
                _f1a93_._f1d74_(Project);
            }
        }

        /// <summary>
        /// Checks every path with _f215d_ first. Any rejected path cancels the whole batch before
        /// anything is added. The private overload then runs through _f1b88_ under a wait title,
        /// and the project is refreshed only when that overload reports a change.
        /// </summary>
        public void AddFilesToProject(string[] files, FTProject Project, FTTreeNode node, int insert_before) {
            try {
                foreach (string file_name in files) {
                    if (!_f215d_(file_name, false)) {
                        return;
                    }
                }

                bool update = false;
                object[] args = { new AddProjectDelegate(AddFilesToProject), files, Project, node, insert_before, update };
                if ((bool)_f1b88_(args, false, false, "~TitleWaitWhileLoading")) {

                    Project._f2f49_ = true;
                    _f1a93_._f1d74_(Project);
                    UpdateProjectTabs();
                    _f1aeb_();
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds files and folders recursively under node and returns true when anything was added.
        /// The lock is taken again by the recursive calls on the same thread, which C# lock allows.
        /// Each file that ends up in node is moved to position insert_before.
        /// </summary>
        private bool AddFilesToProject(string[] files, FTProject Project, FTTreeNode node, int insert_before, bool update) {
            lock (_f1d75_) {
                foreach (string file_name in files) {

                    if (System.IO.File.Exists(file_name)) {
                        FTCircuit circuit;
                        if ((circuit = _f1d73_(Project, node, file_name)) != null) {
                            update = true;
                        }

                        if (node._f2e71_(circuit)) {
                            node.MoveCircuit(circuit, insert_before);
                        }
                    }
                    else if (System.IO.Directory.Exists(file_name)) {

                        // A directory becomes a new folder named after its last path part, but
                        // only when node._f4365_ does not match it. Its files are added first and
                        // its subdirectories second, each at position 0.
                        if (!node._f4365_(file_name, false, null)) {
                            FTTreeNode folder = CreateFolder(Project, node, Path.GetFileName(file_name));
                            if (folder != null) {
                                AddFilesToProject(System.IO.Directory.GetFiles(file_name), Project, folder, 0, update);
                                AddFilesToProject(System.IO.Directory.GetDirectories(file_name), Project, folder, 0, update);
                                update = true;
                            }
                        }
                    }
                }
            }
            return update;

        }

        /// <summary>
        /// Moves circ into the folder _f24c6_ of the project that owns it. A circuit not yet in
        /// that folder is refused with a warning when _f4362_ finds its description there.
        /// Otherwise it is removed from its old place in the tree and added to the folder. A
        /// negative insert_before is treated as 0.
        /// </summary>
        public void _f1d77_(FTCircuit circ, FTTreeNode _f24c6_, int insert_before) {
            try {
                FTProject Project = _f1456_(circ);
                if (Project == null) {
                    return;
                }

                if (!IsEditAllowed(Project)) {
                    return;
                }
                if (_f24c6_.Circuits == null || !_f24c6_.Circuits.Contains(circ)) {
                    if (_f24c6_._f4362_(circ.description, circ)) {
                        this._fd00_(GalriVia.SharedResources.TransProg("~WarningElementExists"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    Project.RemoveCircuitFromTree(circ);
                    _f24c6_.AddCircuitToTree(circ);
                }

                if (insert_before < 0) {
                    insert_before = 0;
                }

                if (insert_before >= 0) {
                    _f24c6_.MoveCircuit(circ, insert_before);
                }

                Project._f2f49_ = true;
                _f1a93_._f1d74_(Project);
                UpdateProjectTabs();
                _f1aeb_();
            }
            catch { }
        }

        /// <summary>
        /// Moves the folder node relative to _f24c6_. With change_order it becomes a sibling placed
        /// before or after _f24c6_, unless the parent already has another child with the same text.
        /// Without change_order, a node already inside _f24c6_ is moved to the first position. Any
        /// other node is reparented into _f24c6_, unless node._f4365_(_f24c6_, true) holds or the
        /// name clashes.
        /// </summary>
        public void _f1d78_(FTProject Project, FTTreeNode node, FTTreeNode _f24c6_, bool change_order, bool insert_after) {

            try {
                if (Project == null) {
                    return;
                }

                // Dropping a folder onto itself changes nothing and does not mark the project as
                // modified.
                if (node == _f24c6_) {
                    return;
                }

                if (!IsEditAllowed(Project)) {
                    return;
                }

                if (change_order) {
                    if (_f24c6_.Parent != null) {
                        if (_f24c6_.Parent._f4365_(node.text, false, node)) {
                            this._fd00_(GalriVia.SharedResources.TransProg("~WarningElementExists"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        Project.RemoveFolder(node);
                        FTTreeNode parent = _f24c6_.Parent;
                        parent._f436e_(node, _f24c6_, insert_after);
                        node.Parent = parent;
                    }
                }
                else {
                    if (_f24c6_.TreeNodes != null && _f24c6_.TreeNodes.Contains(node)) {
                        _f24c6_.TreeNodes.Remove(node);
                        _f24c6_.TreeNodes.Insert(0, node);
                    }
                    else if (_f24c6_.TreeNodes == null || !_f24c6_.TreeNodes.Contains(node)) {
                        if (!node._f4365_(_f24c6_, true)) {
                            if (_f24c6_._f4365_(node.text, false, node)) {
                                this._fd00_(GalriVia.SharedResources.TransProg("~WarningElementExists"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            Project.RemoveFolder(node);
                            _f24c6_.AddFolder(node);
                            node.Parent = _f24c6_;
                        }
                    }
                }

                Project._f2f49_ = true;
                _f1a93_._f1d74_(Project);
                UpdateProjectTabs();
                _f1aeb_();
            }
            catch { }
        }

        /// <summary>
        /// Lets the user pick one or more circuit files and adds each one to Node through _f1d73_.
        /// The project is marked and refreshed only when at least one file was added.
        /// </summary>
        public void _f1d79_(FTProject Project, FTTreeNode Node) {
            try {
                if (Project == null) {
                    return;
                }

                if (!IsEditAllowed(Project)) {
                    return;
                }

                GalriVia.UIFileDialog dlg = new GalriVia.UIFileDialog(new GalriVia.XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(_f132f_)._f3c82_), false, "");
                dlg.ControlScrollBarStyle = GalriVia.Controls.OptionControlPosition.Bottom;
                dlg.ControlStartPage = _f1aa9_._f2370_;
                dlg.OpenFileDlg.AddExtension = true;
                dlg.OpenFileDlg.InitialDirectory = GetInitialDirectory(".CIRC");
                dlg.OpenFileDlg.Filter = GalriVia.SharedResources.TransProg("~FileTypeCircuitFiles") + " (*.circ;*.ct)|*.circ;*.ct|"
                    + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
                dlg.OpenFileDlg.Multiselect = true;
                var result = dlg.ShowDialog(this);
                // The file names and the start page are read before Dispose. The names are used
                // after the dialog is gone.
                var files = dlg.OpenFileDlg.FileNames;
                _f1aa9_._f2370_ = dlg.ControlStartPage;
                dlg.Dispose();
                if (result == DialogResult.OK && files.Length != 0) {

                    SetInitialDirectory(files[0]);
                    bool update = false;

                    foreach (string file_name in files) {

                        FTCircuit circ;
                        if ((circ = _f1d73_(Project, Node, file_name)) != null) {

                            // A circuit without a number gets one more than the project's highest.
                            // If the highest is 7, it gets "8".
                            if (String.IsNullOrEmpty(circ._f2e30_)) {
                                circ._f2e30_ = (Project.GetHighestCircuitNumber() + 1).ToString();
                            }

                            // Clashing descriptions get a numeric suffix built on the original
                            // text. "Pump" becomes "Pump_1", then "Pump_2" if that also clashes,
                            // never "Pump_1_2". The user is then asked to edit the description.
                            if (Node != null && Node._f4362_(circ.description, circ)) {
                                int n = 1;
                                string desc = circ.description;

                                while (Node._f4362_(circ.description, circ)) {
                                    circ.description = desc + "_" + n.ToString();
                                    n++;
                                }

                                DialogResult = System.Windows.Forms.DialogResult.None;

                                System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageDescriptionExistsEnterNewDescription"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                EditCircuitDescription(circ, null);
                            }

                            update = true;
                        }
                    }
                    if (update) {
                        Project._f2f49_ = true;
                        _f1a93_._f1d74_(Project);
                        UpdateProjectTabs();
                        _f1aeb_();
                    }
                }
            }
            catch {
            }
        }
    }
}
