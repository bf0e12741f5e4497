/*
 * Hosts this UserControl inside the standard Windows open or save dialog and reports the file and
 * folder changes made in it. ShowDialog creates a hidden, off-screen DummyForm to own the dialog,
 * then shows OpenFileDialog or SaveFileDialog over it. The form's first WM_ACTIVATE after
 * IsActivated is set carries the dialog's handle, and the form wraps that handle in a
 * DialogSubClassWindow. On WM_SHOWWINDOW, that subclass enumerates the dialog's children, hooks
 * the inner #32770 child with ExFileDialog and reparents this control into the dialog according to
 * DockStyle. Before that first show, WM_WINDOWPOSCHANGING enlarges the dialog by the control's
 * size. ExFileDialog turns CDN_SELCHANGE and CDN_FOLDERCHANGE notifications into the
 * FileNameChanged and FolderNameChanged events of this control.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalriVia.OS;
using Win32Functions = GalriVia.OS.Win32Interop;
using SetWindowPosFlags = GalriVia.OS.WindowPosFlags;
using GalriViaDockStyle = GalriVia.Controls.OptionControlPosition;
using ControlIdentifier = GalriVia.Controls.FileDialogControlId;

namespace GalriVia.Controls
{
    /// <summary>
    /// Represents the common dialog window with additional user option control.
    /// </summary>
    /// <remarks>
    /// You can NOT use large font (such as Tahoma 12 pt) with this dialog. Some of standard controls
    /// in the dialog will be overlapped.
    /// </remarks>
    public class FileDialogEx : UserControl
    {
        /// <summary>
        /// Win32 window message ids, compared against Message.Msg in the nested WndProc overrides.
        /// </summary>
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_SHOWWINDOW = 0x0018;
        private const int WM_WINDOWPOSCHANGING = 0x0046;
        private const int WM_NOTIFY = 0x004E;
        private const int WM_COMMAND = 0x0111;
        private const int WM_IME_NOTIFY = 0x0282;
        /// <summary>
        /// Common-dialog messages sent to the dialog window to copy the selected file path, or the
        /// current folder path, into a caller-supplied buffer.
        /// </summary>
        private const int CDM_GETFILEPATH = 0x0465;
        private const int CDM_GETFOLDERPATH = 0x0466;
        /// <summary>
        /// Notification codes compared with hdr.code of the OFNOTIFY passed with WM_NOTIFY; they
        /// are held as uint to match that unsigned field.
        /// </summary>
        private const uint CDN_SELCHANGE = 0xFFFFFDA6;
        private const uint CDN_FOLDERCHANGE = 0xFFFFFDA5;

        /// <summary>
        /// Represents the method that will handle the filename change or folder change event.
        /// </summary>
        public delegate void FileFolderChangeHandler(FileDialogEx sender, string filename);

        /// <summary>
        /// Indicates whether the save dialog is shown instead of the open dialog.
        /// </summary>
        public bool IsSaveDialog;

        /// <summary>
        /// The title of the dialog; the dialog's own title is used when null.
        /// </summary>
        public string Title;

        private IContainer components;
        /// <summary>
        /// Protected so that subclasses can configure the dialogs before ShowDialog; the same
        /// instances are exposed through OpenDialog and SaveDialog.
        /// </summary>
        protected OpenFileDialog dlgOpen;
        protected SaveFileDialog dlgSave;

        /// <summary>
        /// Occurs when the selected file changes.
        /// </summary>
        public event FileFolderChangeHandler FileNameChanged;

        /// <summary>
        /// Occurs when the current folder changes.
        /// </summary>
        public event FileFolderChangeHandler FolderNameChanged;

        /// <summary>
        /// Occurs when the dialog is about to be closed.
        /// </summary>
        public event EventHandler ClosingDialog;

        /// <summary>
        /// Used once, right after form.Show, to hide the owner form again while leaving its size,
        /// position, activation and owner z-order untouched.
        /// </summary>
        private SetWindowPosFlags m_HideFlags = SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_HIDEWINDOW | SetWindowPosFlags.SWP_NOOWNERZORDER;
        private GalriViaDockStyle m_DockStyle = GalriViaDockStyle.Right;
        /// <summary>
        /// With Default, no WM_COMMAND is sent to the file list and the dialog keeps its own view.
        /// </summary>
        private FileDialogExViewMode m_ViewMode = FileDialogExViewMode.Default;

        public FileDialogEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The open file dialog used when IsSaveDialog is false.
        /// </summary>
        public OpenFileDialog OpenDialog
        {
            get { return dlgOpen; }
        }

        /// <summary>
        /// The save file dialog used when IsSaveDialog is true.
        /// </summary>
        public SaveFileDialog SaveDialog
        {
            get { return dlgSave; }
        }

        /// <summary>
        /// Specifies where this control is placed in the common dialog.
        /// </summary>
        [DefaultValue(GalriViaDockStyle.Right)]
        public GalriViaDockStyle DockStyle
        {
            get { return m_DockStyle; }
            set { m_DockStyle = value; }
        }

        /// <summary>
        /// Specifies the view mode of the file list in the common dialog.
        /// </summary>
        [DefaultValue(FileDialogExViewMode.Default)]
        public FileDialogExViewMode ViewMode
        {
            get { return m_ViewMode; }
            set { m_ViewMode = value; }
        }

        /// <summary>
        /// Called by DialogSubClassWindow with the full path that the dialog returns for
        /// CDN_SELCHANGE. Because it is public and virtual, a subclass can override it instead of
        /// subscribing.
        /// </summary>
        public virtual void OnFileNameChanged(string fileName)
        {
            if (FileNameChanged != null)
            {
                FileNameChanged(this, fileName);
            }
        }

        /// <summary>
        /// Called with the folder path that the dialog returns for CDN_FOLDERCHANGE; the event is
        /// raised only when there are subscribers.
        /// </summary>
        public virtual void OnFolderNameChanged(string folderName)
        {
            if (FolderNameChanged != null)
            {
                FolderNameChanged(this, folderName);
            }
        }

        /// <summary>
        /// Raised from DialogSubClassWindow before it hides the dialog and shrinks it back, so
        /// handlers run while this control is still a child of the dialog.
        /// </summary>
        public virtual void OnClosingDialog()
        {
            if (ClosingDialog != null)
            {
                ClosingDialog(this, new EventArgs());
            }
        }

        /// <summary>
        /// The DialogResult is discarded; callers that need to know whether the user confirmed must
        /// use the overload that returns it.
        /// </summary>
        public void ShowDialog()
        {
            ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            // The hidden form becomes the owner of the common dialog, so it can pick up the
            // dialog's handle from its own activation messages.
            DummyForm form = new DummyForm(this);
            form.Show(owner);
            // Show makes the form visible, and this call hides it again without moving, sizing or
            // activating anything.
            Win32Functions.SetWindowPos(form.Handle, IntPtr.Zero, 0, 0, 0, 0, m_HideFlags);
            // This is set only after Show, so the form's own activation is ignored. The next
            // WM_ACTIVATE is the one sent when the common dialog takes the focus, and its LParam
            // is the dialog's handle.
            form.IsActivated = true;

            // Stays Cancel when showing either dialog throws.
            DialogResult result = DialogResult.Cancel;
            try
            {
                if (IsSaveDialog)
                {
                    // A null Title leaves whatever title the dialog already has.
                    if (Title != null)
                    {
                        dlgSave.Title = Title;
                    }
                    result = dlgSave.ShowDialog(form);
                }
                else
                {
                    if (Title != null)
                    {
                        dlgOpen.Title = Title;
                    }
                    result = dlgOpen.ShowDialog(form);
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported to the user in a message box, and the method then
                // returns Cancel.
                MessageBox.Show(ex.Message);
            }

            // The owner form is torn down on every path, including after an exception.
            form.Dispose();
            form.Close();
            return result;
        }

        /// <summary>
        /// Releases components only on explicit disposal; the base class handles the window itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates both dialogs up front so that OpenDialog and SaveDialog can be configured before
        /// ShowDialog. The 109 by 114 size is the default size that the grow step adds to the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.dlgOpen = new OpenFileDialog();
            this.dlgSave = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // FileDialogEx
            // 
            this.Name = "FileDialogEx";
            this.Size = new Size(109, 114);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Represents common file dialog in window message loop and manages windows messages.
        /// </summary>
        class DialogSubClassWindow : NativeWindow, IDisposable
        {
            /// <summary>
            /// The dialog size proposed in the last enlarged WM_WINDOWPOSCHANGING, before the
            /// control's size was added; it is restored when the dialog closes.
            /// </summary>
            private Size m_CachedSize;
            /// <summary>
            /// Handle of the common dialog's top window, which this object subclasses.
            /// </summary>
            private IntPtr m_Handle;
            /// <summary>
            /// The file list host, found under the DefaultView control id; the ViewMode command is
            /// sent to it.
            /// </summary>
            private IntPtr m_PanelScrollbar;
            private WINDOWINFO m_RCPanelScrollbar;
            /// <summary>
            /// Wrapper that subclasses the inner #32770 child; this object unhooks and disposes it
            /// in Dispose.
            /// </summary>
            private ExFileDialog m_Panel;
            /// <summary>
            /// Handles and window info of the standard dialog controls, filled by dlgItem according
            /// to each child's control id.
            /// </summary>
            private IntPtr m_ComboBoxFolders;
            private WINDOWINFO m_RCComboBoxFolders;
            private IntPtr m_GroupBoxFolders;
            private WINDOWINFO m_RCGroupBoxFolders;
            private IntPtr m_ComboBoxFileNames;
            private WINDOWINFO m_RCComboBoxFileNames;
            private IntPtr m_ComboBoxFileTypes;
            private WINDOWINFO m_RCComboBoxFileTypes;
            private IntPtr m_ButtonOpen;
            private WINDOWINFO m_RCButtonOpen;
            private IntPtr m_ButtonCancel;
            private WINDOWINFO m_RCButtonCancel;
            private IntPtr m_ButtonHelp;
            private WINDOWINFO m_RCButtonHelp;
            private FileDialogEx m_Sender;
            private IntPtr m_Toolbar;
            private WINDOWINFO m_RCToolbar;
            private IntPtr m_LabelFileName;
            private WINDOWINFO m_RCLabelFileName;
            private IntPtr m_LabelFileType;
            private WINDOWINFO m_RCLabelFileType;
            private IntPtr m_CheckBoxReadOnly;
            private WINDOWINFO m_RCCheckBoxReadOnly;
            /// <summary>
            /// Once set, WM_WINDOWPOSCHANGING is ignored, so the closing resize back to
            /// m_CachedSize is not enlarged again.
            /// </summary>
            private bool m_Closing;
            /// <summary>
            /// False until the first WM_SHOWWINDOW, and only while it is false does
            /// WM_WINDOWPOSCHANGING enlarge the dialog. Nothing here sets it back to false.
            /// </summary>
            private bool m_OnInitDialog;
            /// <summary>
            /// Read in ChangeParentSize; the client rectangle decides where the control is placed.
            /// </summary>
            private RECT m_RCDialog;
            private RECT m_RCDialogClient;
            /// <summary>
            /// Used to restore the size on close. The size is applied, but SWP_NOMOVE means the
            /// left and top arguments have no effect.
            /// </summary>
            private SetWindowPosFlags swCommands = SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_NOOWNERZORDER;
            /// <summary>
            /// Hides the dialog without changing its size or position; this is the first step of
            /// closing.
            /// </summary>
            private SetWindowPosFlags swFlagsIgnoreClientSize = SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_HIDEWINDOW | SetWindowPosFlags.SWP_NOOWNERZORDER;
            /// <summary>
            /// Only changes the control's z-order; size, position and activation stay as they are.
            /// </summary>
            private SetWindowPosFlags swFlags = SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOACTIVATE;

            /// <summary>
            /// AssignHandle subclasses the dialog at once, so every later message to it passes
            /// through WndProc.
            /// </summary>
            public DialogSubClassWindow(IntPtr handle, FileDialogEx sourceControl)
            {
                this.m_Handle = handle;
                this.m_Sender = sourceControl;

                AssignHandle(this.m_Handle);
            }

            /// <summary>
            /// Forwards the ExFileDialog event to the outer control, which raises its own public
            /// event.
            /// </summary>
            void ed_FileNameChanged(ExFileDialog sender, string fileName)
            {
                if (this.m_Sender != null)
                {
                    this.m_Sender.OnFileNameChanged(fileName);
                }
            }

            void ed_FolderNameChanged(ExFileDialog sender, string folderName)
            {
                if (this.m_Sender != null)
                {
                    this.m_Sender.OnFolderNameChanged(folderName);
                }

            }

            /// <summary>
            /// Indicates whether the dialog is in the process of closing.
            /// </summary>
            public bool IsClosing
            {
                get { return m_Closing; }
                set { m_Closing = value; }
            }

            /// <summary>
            /// Stops subclassing the dialog first, then unhooks and releases the inner panel. It is
            /// called from DummyForm.OnClosing.
            /// </summary>
            public void Dispose()
            {
                ReleaseHandle();

                if (this.m_Panel != null)
                {
                    this.m_Panel.FileNameChanged -= new ExFileDialog.FileFolderChangeHandler(ed_FileNameChanged);
                    this.m_Panel.FolderNameChanged -= new ExFileDialog.FileFolderChangeHandler(ed_FolderNameChanged);

                    this.m_Panel.Dispose();
                }
            }

            /// <summary>
            /// dlgItem runs once for each child window of the dialog.
            /// </summary>
            private void EnumDialogItems()
            {
                Win32Functions.EnumChildWindows(m_Handle, new Win32Functions.EnumWindowsCallBack(dlgItem), 0);
            }

            /// <summary>
            /// Callback for EnumChildWindows; returning true keeps the enumeration going. For each
            /// child it reads the class name, control id and window info, then stores the handle by
            /// id.
            /// </summary>
            private bool dlgItem(IntPtr hwnd, int lparam)
            {
                StringBuilder sb = new StringBuilder(256);
                Win32Functions.GetClassName(hwnd, sb, sb.Capacity);

                int ident = Win32Functions.GetDlgCtrlID(hwnd);
                WINDOWINFO r;
                Win32Functions.GetWindowInfo(hwnd, out r);

                // #32770 is the Windows dialog class, so this is the nested dialog that receives
                // the CDN notifications; it gets an ExFileDialog instead of being matched by id.
                if (sb.ToString().StartsWith("#32770")) // Inner subdialog window
                {
                    m_Panel = new ExFileDialog(hwnd);
                    m_Panel.FileNameChanged += new ExFileDialog.FileFolderChangeHandler(ed_FileNameChanged);
                    m_Panel.FolderNameChanged += new ExFileDialog.FileFolderChangeHandler(ed_FolderNameChanged);

                    // Next windows are not important
                    return true;
                }

                // Ids without a case below fall through the switch and are ignored.
                ControlIdentifier _ident = (ControlIdentifier)(ident);

                switch (_ident) // In Explorer mode
                {
                    // Here the window info is read again into its own field rather than taken from
                    // r.
                    case ControlIdentifier.DefaultView:
                        m_PanelScrollbar = hwnd;
                        Win32Functions.GetWindowInfo(hwnd, out m_RCPanelScrollbar);

                        // Setting View Mode
                        if (m_Sender.ViewMode != FileDialogExViewMode.Default)
                        {
                            // The enum value is sent as a WM_COMMAND id to the list host to switch
                            // its view.
                            Win32Functions.SendMessage(m_PanelScrollbar, WM_COMMAND, (int)m_Sender.ViewMode, 0);
                        }
                        break;

                    case ControlIdentifier.ComboFolder:
                        m_ComboBoxFolders = hwnd;
                        m_RCComboBoxFolders = r;
                        break;

                    case ControlIdentifier.ComboFileType:
                        m_ComboBoxFileTypes = hwnd;
                        m_RCComboBoxFileTypes = r;
                        break;

                    case ControlIdentifier.ComboFileName:
                        // Only the ComboBoxEx32 window is kept for this id; ToLower makes the
                        // class name comparison case-insensitive.
                        if (sb.ToString().ToLower() == "comboboxex32")
                        {
                            m_ComboBoxFileNames = hwnd;
                            m_RCComboBoxFileNames = r;
                        }
                        break;

                    case ControlIdentifier.GroupFolder:
                        m_GroupBoxFolders = hwnd;
                        m_RCGroupBoxFolders = r;
                        break;

                    case ControlIdentifier.LeftToolBar:
                        m_Toolbar = hwnd;
                        m_RCToolbar = r;
                        break;

                    case ControlIdentifier.ButtonOpen:
                        m_ButtonOpen = hwnd;
                        m_RCButtonOpen = r;
                        break;

                    case ControlIdentifier.ButtonCancel:
                        m_ButtonCancel = hwnd;
                        m_RCButtonCancel = r;
                        break;

                    case ControlIdentifier.ButtonHelp:
                        m_ButtonHelp = hwnd;
                        m_RCButtonHelp = r;
                        break;

                    case ControlIdentifier.CheckBoxReadOnly:
                        m_CheckBoxReadOnly = hwnd;
                        m_RCCheckBoxReadOnly = r;
                        break;

                    case ControlIdentifier.LabelFileName:
                        this.m_LabelFileName = hwnd;
                        this.m_RCLabelFileName = r;
                        break;

                    case ControlIdentifier.LabelFileType:
                        this.m_LabelFileType = hwnd;
                        this.m_RCLabelFileType = r;
                        break;
                }

                return true;
            }

            /// <summary>
            /// Places the sender control into the dialog according to its DockStyle.
            /// </summary>
            private void ChangeParentSize()
            {
                // From this point on, WM_WINDOWPOSCHANGING no longer enlarges the dialog.
                m_OnInitDialog = true;

                // The client rectangle must be current before the control is positioned below.
                Win32Functions.GetClientRect(m_Handle, ref m_RCDialogClient);
                Win32Functions.GetWindowRect(m_Handle, ref m_RCDialog);

                EnumDialogItems();

                switch (m_Sender.DockStyle)
                {
                    case GalriViaDockStyle.Right:
                        // Example: with a client width of 609 and a control width of 109, x
                        // becomes 500, which puts the control into the strip that the grow step
                        // added on the right.
                        this.m_Sender.Location = new Point((int)(m_RCDialogClient.Width - this.m_Sender.Width), 0); // 0 is distance to child top from parent client area top
                        Win32Functions.SetParent(this.m_Sender.Handle, m_Handle);
                        // (IntPtr)1 is HWND_BOTTOM, so the control sits below the dialog's own
                        // controls in z-order.
                        Win32Functions.SetWindowPos(this.m_Sender.Handle, (IntPtr)1, 0, 0, 0, 0, swFlags);
                        break;

                    case GalriViaDockStyle.Bottom:
                        // Same as Right, but vertical: y equals the client height minus the
                        // control height.
                        this.m_Sender.Location = new Point(0, (int)(m_RCDialogClient.Height - this.m_Sender.Height));
                        Win32Functions.SetParent(this.m_Sender.Handle, m_Handle);
                        Win32Functions.SetWindowPos(this.m_Sender.Handle, (IntPtr)1, 0, 0, 0, 0, swFlags);
                        break;

                    case GalriViaDockStyle.None:
                        // Location is left as the caller set it; the size follows the client area
                        // in WM_WINDOWPOSCHANGING.
                        Win32Functions.SetParent(this.m_Sender.Handle, m_Handle);
                        Win32Functions.SetWindowPos(this.m_Sender.Handle, (IntPtr)1, 0, 0, 0, 0, swFlags);
                        break;
                }
            }

            /// <summary>
            /// Overrides DefWindowProc.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                // After any handling below, every message is passed on to the dialog's original
                // window procedure.
                switch (m.Msg)
                {
                    // wParam is not checked, so every WM_SHOWWINDOW repeats the enumeration and
                    // the placement.
                    case WM_SHOWWINDOW:
                        m_OnInitDialog = true;
                        ChangeParentSize();
                        break;

                    case WM_WINDOWPOSCHANGING:
                        if (!m_Closing) // Ignore size or position change if dialog in the process of closing
                        {
                            // Extract information about size and position of the dialog box
                            WINDOWPOS pos;

                            // Changes values in WINDOWPOS structure
                            // It ensures that the dialog box will be resized appropriately
                            if (!m_OnInitDialog)
                            {
                                // The proposed WINDOWPOS is read from LParam, changed, and written
                                // back so that the system applies the enlarged size.
                                pos = (WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(WINDOWPOS));
                                // Bit 1 of flags is SWP_NOSIZE, so moves without a size change are
                                // skipped, and so are calls with no flags at all. Example: a
                                // proposed 500 by 400 with a 109-wide control becomes 609 by 400,
                                // and 500 by 400 is cached.
                                if ((m_Sender.DockStyle == GalriViaDockStyle.Right) && (pos.flags != 0) && ((pos.flags & 1) != 1))
                                {
                                    m_CachedSize = new Size(pos.cx, pos.cy);
                                    pos.cx += (int)m_Sender.Width;

                                    Marshal.StructureToPtr(pos, m.LParam, true); // Send informations to WINDOWPOS structure
                                }
                                // Same as the Right case, but the control's height is added to cy.
                                if ((m_Sender.DockStyle == GalriViaDockStyle.Bottom) && (pos.flags != 0) && ((pos.flags & 1) != 1))
                                {
                                    m_CachedSize = new Size(pos.cx, pos.cy);
                                    pos.cy += (int)m_Sender.Height;

                                    Marshal.StructureToPtr(pos, m.LParam, true); // Send informations to WINDOWPOS structure
                                }
                            }

                            // Set the size of the sender control based on dialog client size and the specified DockStyle.
                            switch (m_Sender.DockStyle)
                            {
                                case GalriViaDockStyle.Right:
                                    RECT rSizeH = new RECT();
                                    // The dialog has not changed yet during WM_WINDOWPOSCHANGING,
                                    // so this reads the current client size rather than the
                                    // proposed one.
                                    Win32Functions.GetClientRect(m_Handle, ref rSizeH);
                                    // Only the height follows the dialog; the width stays as
                                    // designed.
                                    m_Sender.Height = (int)rSizeH.Height;
                                    break;

                                case GalriViaDockStyle.Bottom:
                                    RECT rSizeW = new RECT();
                                    Win32Functions.GetClientRect(m_Handle, ref rSizeW);
                                    // Only the width follows the dialog; the height stays as
                                    // designed.
                                    m_Sender.Width = (int)rSizeW.Width;
                                    break;

                                case GalriViaDockStyle.None:
                                    RECT rSize = new RECT();
                                    Win32Functions.GetClientRect(m_Handle, ref rSize);
                                    m_Sender.Width = (int)rSize.Width;
                                    m_Sender.Height = (int)rSize.Height;
                                    break;
                            }
                        }
                        break;

                    case WM_IME_NOTIFY:
                        if (m.WParam == (IntPtr)1) // The dialog is closing
                        {
                            // Set first so that the two SetWindowPos calls below skip the resize
                            // logic in WM_WINDOWPOSCHANGING.
                            m_Closing = true;

                            m_Sender.OnClosingDialog(); // Notify that the dialog goes to be closed immediately

                            // Hides the dialog before shrinking it, so the shrink is not visible.
                            Win32Functions.SetWindowPos(this.m_Handle, IntPtr.Zero, 0, 0, 0, 0, swFlagsIgnoreClientSize);
                            Win32Functions.GetWindowRect(this.m_Handle, ref m_RCDialog);
                            // Sets the size back to m_CachedSize; because swCommands contains
                            // SWP_NOMOVE, the left and top values just read are not applied.
                            Win32Functions.SetWindowPos(this.m_Handle, IntPtr.Zero, (int)m_RCDialog.left, (int)m_RCDialog.top, m_CachedSize.Width, m_CachedSize.Height, swCommands);
                        }
                        break;
                }

                // The dialog's original procedure always receives the message, including the ones
                // handled above.
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Provides small window with additional event handling for the first child window of common dialog.
        /// </summary>
        class ExFileDialog : NativeWindow, IDisposable
        {
            /// <summary>
            /// Represents the method that will handle the filename change or folder change event.
            /// </summary>  
            public delegate void FileFolderChangeHandler(ExFileDialog sender, string filename);

            /// <summary>
            /// Represents filename change event.
            /// </summary>
            public event FileFolderChangeHandler FileNameChanged;
            /// <summary>
            /// Represents folder change event.
            /// </summary>
            public event FileFolderChangeHandler FolderNameChanged;

            /// <summary>
            /// Handle of the nested child; its parent is the dialog window that answers the CDM_
            /// requests.
            /// </summary>
            private IntPtr m_Handle;

            public ExFileDialog(IntPtr handle)
            {
                this.m_Handle = handle;
                AssignHandle(handle);
            }

            public void Dispose()
            {
                ReleaseHandle();
            }

            /// <summary>
            /// Any exception while reading the notification is swallowed so the dialog keeps
            /// running; base.WndProc runs in every case.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                try
                {
                    if (m.Msg == WM_NOTIFY)
                    {
                        uint code;
                        // The OFNOTIFY layout depends on pointer size, so the struct matching the
                        // process bitness is read. Only hdr.code is used.
                        if (Environment.Is64BitProcess)
                        {
                            code = ((OFNOTIFY64)Marshal.PtrToStructure(m.LParam, typeof(OFNOTIFY64))).hdr.code;
                        }
                        else
                        {
                            code = ((OFNOTIFY)Marshal.PtrToStructure(m.LParam, typeof(OFNOTIFY))).hdr.code;
                        }

                        // CDN_SELCHANGE - This message is called when the user changes the selection in the list box of the common dialog box
                        if (code == CDN_SELCHANGE)
                        {
                            // 256-character buffer whose capacity is passed as wParam. The request
                            // goes to the parent dialog window, not to this child.
                            StringBuilder sb = new StringBuilder(256);
                            // Get the path of the file which is being selected.
                            Win32Functions.SendMessage(Win32Functions.GetParent(this.m_Handle), CDM_GETFILEPATH, 256, sb);
                            if (this.FileNameChanged != null) this.FileNameChanged(this, sb.ToString());
                        }
                        // CDN_FOLDERCHANGE - This message is called when a new folder is opened
                        else if (code == CDN_FOLDERCHANGE)
                        {
                            StringBuilder sb = new StringBuilder(256);

                            // Same request pattern as for the file path, but asking for the
                            // current folder.
                            Win32Functions.SendMessage(Win32Functions.GetParent(this.m_Handle), CDM_GETFOLDERPATH, 256, sb);
                            if (this.FolderNameChanged != null) this.FolderNameChanged(this, sb.ToString());
                        }
                    }

                }
                catch
                {
                }

                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Invisible owner form whose only job is to capture the common dialog's handle and
        /// subclass it.
        /// </summary>
        class DummyForm : Form
        {
            /// <summary>
            /// Created on the first activation that arrives after IsActivated is set; disposed in
            /// OnClosing.
            /// </summary>
            private DialogSubClassWindow m_SubClassWindow;
            private FileDialogEx m_FileDialogEx;
            private bool m_CreateNotifyProcessed;
            private IntPtr m_Handle = IntPtr.Zero;

            /// <summary>
            /// Placed at -32000,-32000 and kept out of the taskbar, so it is not seen even while it
            /// is shown.
            /// </summary>
            public DummyForm(FileDialogEx fileDialogEx)
            {
                m_FileDialogEx = fileDialogEx;
                this.Text = "";
                StartPosition = FormStartPosition.Manual;
                Location = new Point(-32000, -32000);
                ShowInTaskbar = false;
            }

            /// <summary>
            /// When set, the next activation attaches to the common dialog window.
            /// </summary>
            public bool IsActivated
            {
                get { return m_CreateNotifyProcessed; }
                set { m_CreateNotifyProcessed = value; }
            }

            /// <summary>
            /// Stops subclassing the dialog and releases the inner panel before the form goes away.
            /// </summary>
            protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
            {
                if (m_SubClassWindow != null)
                    m_SubClassWindow.Dispose();

                base.OnClosing(e);
            }

            /// <summary>
            /// Acts only on the first WM_ACTIVATE after IsActivated is set, and clears the flag
            /// there so later activations create no further subclass. LParam of WM_ACTIVATE is the
            /// other window in the activation change, here the common dialog taking the focus.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (m_CreateNotifyProcessed)
                {
                    if (m.Msg == WM_ACTIVATE)
                    {
                        m_CreateNotifyProcessed = false;

                        m_Handle = m.LParam;
                        m_SubClassWindow = new DialogSubClassWindow(m.LParam, m_FileDialogEx);
                    }
                }
                base.WndProc(ref m);
            }
        }
    }
}
