/*
 * Runs a tabbed wizard that edits one FTDrawingFrame instance and keeps several preview controls
 * in step with it. The constructor creates a single frame object, hands it to every tab control
 * and subscribes to its change events. Loading from a file or a stream refills that same instance,
 * so the tab controls' references and the subscriptions stay valid. Each accepted change renders
 * the frame to a temporary circ file and turns it into one bitmap that all previews share. Divider
 * positions are converted between page units and preview pixels in both directions. Closing goes
 * through a save prompt that may reopen a file dialog until saving succeeds or the user cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.DrawingFrame.Base;
using ValdeVan.FluidTools.Common.Controls;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public partial class DrawingFrameEditor : Form
    {
        #region "WIN32 messages used for suspend and resume drawing"
        /// <summary>
        /// With wParam 0 this message stops the window from repainting; with wParam 1 repainting is
        /// turned back on.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
        private const int WM_USER = 0x0400;
        /// <summary>
        /// Both values are offsets from WM_USER (0x0400 + 59 and 0x0400 + 69). The mask read with
        /// the first message is written back unchanged with the second.
        /// </summary>
        private const int EM_GETEVENTMASK = WM_USER + 59;
        private const int EM_SETEVENTMASK = WM_USER + 69;
        /// <summary>
        /// Sends a message to the given window handle and returns the message result as an IntPtr;
        /// the suspend and resume methods below are its only callers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
        #endregion

        #region "Data members"
        /// <summary>
        /// Nesting depth of SuspendLayoutAndPaint calls; only the transitions 0 to 1 and 1 to 0
        /// touch the window.
        /// </summary>
        private int _suspendCounter = 0;
        /// <summary>
        /// Event mask captured by the outermost suspend and restored by the matching outermost
        /// resume.
        /// </summary>
        private IntPtr _eventMask = IntPtr.Zero;

        /// <summary>
        /// The one frame object that every tab control edits; it is never replaced after
        /// construction, only cleared or reloaded in place.
        /// </summary>
        private FTDrawingFrame _currentFTDrawingFrame;
        /// <summary>
        /// Stays false until the Load event has run, so frame change events raised during
        /// construction neither mark the editor dirty nor render a preview.
        /// </summary>
        private bool _handlesCreated = false;
        /// <summary>
        /// Cached preview image shared by all preview controls and the preview form. It is created
        /// lazily, reallocated only when the page size changes, and disposed in FormClosed.
        /// </summary>
        private Bitmap _backgroundBitmap = null;
        /// <summary>
        /// Pixels of preview image per page unit, as computed by _CircScaleFactor; it is 0 until
        /// the first preview has been rendered.
        /// </summary>
        private double _circResultToImageScale = 0;
        /// <summary>
        /// Path of the last loaded file, or of the last save target that failed; the save dialog
        /// uses it to propose a name and folder.
        /// </summary>
        private string _currentOpenFileName;

        // for preview:
        private DrawingFramePreviewForm _titleBlockPreviewForm;

        // defined by subsequent application and used by individual controls
        private List<DrawingFrameAttribute> _standardAttributes;
        /// <summary>
        /// Dirty flag read by FormClosing and by the retry loop in SaveDrawingFrame. UpdateView
        /// clears it, and successful saves clear it too.
        /// </summary>
        private bool _hasChangesToSave;
        /// <summary>
        /// When true, SaveDrawingFrame first tries the file name held by the template tab and opens
        /// a dialog only if that file no longer exists.
        /// </summary>
        private bool _showExistingFileNameOnExit;

        // for combobox built-in titleblocks:
        List<TitleBlockTemplate> _builtInTitleBlocks = new List<TitleBlockTemplate>();
        /// <summary>
        /// Remains null unless DefineBuiltInTitleBlockTemplates finds a match for its default name.
        /// </summary>
        TitleBlockTemplate _builtInDefaultTitleBlock = null;

        // for list of templates:
        List<TitleBlockTemplate> _builtInTemplates = new List<TitleBlockTemplate>();
        /// <summary>
        /// Backing field for ZoomKey; the constructor sets it to Control.
        /// </summary>
        System.Windows.Forms.Keys _zoomKey = System.Windows.Forms.Keys.None;

        /// <summary>
        /// Set in FormClosed so that UpdateCircPreview does nothing once the form is gone.
        /// </summary>
        private bool _isClosed;

        // Tab pages removed from the tab control.
        private List<TabPage> _removedTabPages;

        #endregion

        #region "Suspend and resume drawing"

        /// <summary>
        /// Calls must be paired with ResumeLayoutAndPaint. Nested pairs are allowed, and only the
        /// outermost pair reaches the window.
        /// </summary>
        public void SuspendLayoutAndPaint()
        {
            if (_suspendCounter == 0)
            {
                // Redraw is switched off before the mask is read, so nothing repaints between the
                // two messages.
                SendMessage(this.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                _eventMask = SendMessage(this.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
            }
            _suspendCounter++;
        }

        public void ResumeLayoutAndPaint()
        {
            // The counter is decremented first. A resume without a matching suspend takes it below
            // zero, and it then cannot return to zero.
            _suspendCounter--;
            if (_suspendCounter == 0)
            {
                // The mask is restored before redraw is re-enabled, so the repaint that follows
                // already runs with the original mask.
                SendMessage(this.Handle, EM_SETEVENTMASK, 0, _eventMask);
                SendMessage(this.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                // Invalidate marks the whole form dirty and Refresh forces the paint at once,
                // showing everything that changed while drawing was off.
                this.Invalidate();
                this.Refresh();
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Set by the host or by a successful save. When it is non-null, the save dialog proposes
        /// its name and folder, and the title block dialogs start in its folder.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Passed to FTDrawingFrame.Save for the full frame only. Saving a title block template
        /// uses the global CompressFiles option instead.
        /// </summary>
        public bool CompressFiles { get; set; }

        /// <summary>
        /// Setting this pushes the key to all seven preview and customizing controls and to the
        /// preview form when it exists.
        /// </summary>
        public System.Windows.Forms.Keys ZoomKey 
        {
            get
            {
                return _zoomKey;
            }
            set
            {
                _zoomKey = value;
                // Any exception is swallowed. If one assignment throws, the remaining controls
                // keep their previous key while _zoomKey already holds the new one.
                try
                {
                    _drawingFramePreview.ZoomKey = _zoomKey;
                    _templatePreview.ZoomKey = _zoomKey;
                    _borderControlPageDividerProps.ZoomKey = _zoomKey;
                    _previewControlPageDividerProps.ZoomKey = _zoomKey;
                    _tabPageTitleBlockCustomizingMode.ZoomKey = _zoomKey;
                    _titleBlockLocationPreview.ZoomKey = _zoomKey;
                    _titleBlockFinalPreview.ZoomKey = _zoomKey;
                    if (_titleBlockPreviewForm != null)
                        _titleBlockPreviewForm.ZoomKey = _zoomKey;
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Was the editor opened to create a new drawing frame?
        /// </summary>
        public bool IsNewFrameMode { get; private set; }

        /// <summary>
        /// Default path with title blocks delivered by FluidDraw.
        /// </summary>
        public string DefaultDrawingFramePath { get; set; }

        #endregion // Properties

        #region "Constructor"

        /// <summary>
        /// Passing a point with int.MinValue in either coordinate keeps the designer's CenterScreen
        /// placement. createNewFrameMode makes FormClosing always go through the save logic, even
        /// when nothing changed.
        /// </summary>
        public DrawingFrameEditor(Point location, bool createNewFrameMode)
        {
            InitializeComponent();

            // The help button is swapped for the shared one, and its click is routed to
            // helpButton_Clicked. Controls are translated next, replacing the tilde-prefixed keys
            // set by the designer.
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(helpButton_Clicked));
            GalriVia.SharedResources.TranslateControls(this);

            // prevent flickering
            this.DoubleBuffered = true;

            // Location is applied after InitializeComponent, because the designer code does not
            // set a location for the form itself.
            _initializeWindowLocation(location);

            IsNewFrameMode = createNewFrameMode;
            // The frame must exist before SetRegionalDefaults, the tab control assignments and
            // _registerForChanges, because each of them dereferences it.
            _currentFTDrawingFrame = new FTDrawingFrame();
            
            // Regional defaults are applied while _handlesCreated is still false, so the change
            // events they raise neither mark changes nor render a preview.
            SetRegionalDefaults();
            // Three of the eight designer pages are taken out. The wizard then runs over five
            // pages: size, border, division, title block customizing and title block location.
            // Index 0 is the size page.
            RemoveTab(welcomePage);
            RemoveTab(_TemplatesAndTablesPage);
            RemoveTab(savePage);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;

            // All six tab controls receive the same instance, so an edit on one tab is visible to
            // the others once their UpdateView runs.
            _tabPageTemplateMode.DrawingFrame = _currentFTDrawingFrame;
            _tabPageTablesizeOrientationMode.DrawingFrame = _currentFTDrawingFrame;
            _tabPageDivisionMode.DrawingFrame = _currentFTDrawingFrame;
            _tabPageBordersMode.DrawingFrame = _currentFTDrawingFrame;
            _tabPageTitleBlockCustomizingMode.DrawingFrame = _currentFTDrawingFrame;
            _tabPageTitleBlockLocationMode.DrawingFrame = _currentFTDrawingFrame;

            // Register for all value changes
            _registerForChanges();

            // Kept false on purpose; DrawingFrameEditor_Load is what sets it.
            _handlesCreated = false;

            // The preview form is created before ZoomKey is assigned below, so the setter also
            // passes the key to it.
            _titleBlockPreviewForm = new DrawingFramePreviewForm();
            fillBuiltInTemplates();

            CompressFiles = false;
            ZoomKey = Keys.Control;

            // Reset last, so any change raised during construction does not count as unsaved work.
            _hasChangesToSave = false;
        }

        /// <summary>
        /// Only the Imperial setting changes anything: the page becomes 11 x 17 in, and the item
        /// lines and dividers are converted to inches. With any other setting, or if any call
        /// throws, the frame keeps its built-in defaults.
        /// </summary>
        private void SetRegionalDefaults() 
        {
            try 
            {
                if ((GalriVia.ProgSettings.UnitSystem)GalriVia.Options.DefaultOptions.RegionAndUnits.Value == GalriVia.ProgSettings.UnitSystem.Imperial)
                {
                    _currentFTDrawingFrame.RectangleLine.SetBasicSize(11, 17, GalriVia.FTUnitLength.Unit_in);
                    // Each ConvertDimensionToNewUnit call uses the same arguments, so column and
                    // row item lines and dividers all end up in inches together.
                    _currentFTDrawingFrame.COLItemline.ConvertDimensionToNewUnit(GalriVia.FTUnitLength.Unit_in, true, FTColumnProps.ModifyFixedTabstops.FillWithDefaultNumber);
                    _currentFTDrawingFrame.ROWItemline.ConvertDimensionToNewUnit(GalriVia.FTUnitLength.Unit_in, true, FTColumnProps.ModifyFixedTabstops.FillWithDefaultNumber);
                    _currentFTDrawingFrame.ColumnDividers.ConvertDimensionToNewUnit(GalriVia.FTUnitLength.Unit_in, true, FTColumnProps.ModifyFixedTabstops.FillWithDefaultNumber);
                    _currentFTDrawingFrame.RowDividers.ConvertDimensionToNewUnit(GalriVia.FTUnitLength.Unit_in, true, FTColumnProps.ModifyFixedTabstops.FillWithDefaultNumber);

                    // The customizing tab gets the matching unit string, so new title block
                    // dimensions also default to inches.
                    _tabPageTitleBlockCustomizingMode.SetDefaultUnit("in");
                }
            }
            catch (Exception) 
            {
            }
        }

        // Use the given location unless it is unset.
        private void _initializeWindowLocation(Point location)
        {
            // Both coordinates must be set. For example (int.MinValue, 100) is ignored entirely,
            // while (40, 100) places the form there with Manual start position.
            if (location.X != int.MinValue && location.Y != int.MinValue)
            {
                this.Location = location;
                StartPosition = FormStartPosition.Manual;
            }
        }

        #endregion

        #region "Destructor"
        /// <summary>
        /// Pages removed by RemoveTab are no longer children of the tab control, so disposing the
        /// form does not reach them; the finalizer disposes them instead. Errors are swallowed.
        /// </summary>
        ~DrawingFrameEditor()
        {
            try 
            {
                if (_removedTabPages != null)
                {
                    foreach (TabPage tp in _removedTabPages)
                    {
                        if (tp != null)
                        {
                            tp.Dispose();
                        }
                    }
                }
            }
            catch (Exception) 
            { 
            }
            return;
        }
        #endregion

        #region "Public Methods"


        #region "Event handler"
        /// <summary>
        /// Called once from the constructor. Because later loads refill the same frame instance,
        /// these subscriptions stay attached for the editor's lifetime.
        /// </summary>
        private void _registerForChanges()
        {
            // Interesting changes in the Template tab
            _tabPageTemplateMode.EditModeChanged += new EventHandler(_templatePreview_EditModeChanged);

            _tabPageTitleBlockCustomizingMode.TitleBlockChanged += new EventHandler(_TitleBlockCustomizingPage_TitleBlockChanged);

            // Interesting changes in the Drawing size and orientation tab
            _tabPageTablesizeOrientationMode.DescriptionChanged += new EventHandler(_tabPageTablesizeOrientationMode_DescriptionChanged);
            _tabPageTablesizeOrientationMode.DrawingSizeChanged += new EventHandler(_tabPageTablesizeOrientationMode_DrawingSizeChanged);
            // Every part of the frame shares one handler, so a change in any of them marks the
            // editor dirty and re-renders the preview once handles are created.
            _currentFTDrawingFrame.RectangleLine.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.RowDividers.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.ColumnDividers.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.OuterMargin.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.InnerMargin.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.ROWItemline.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.COLItemline.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.TitleBlock.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);
            _currentFTDrawingFrame.PropertyChanged += new PropertyChangedEventHandler(_currentFTDrawingFrame_PropertyChanged);

            // Interesting changes in the Divisions tab
            _previewControlPageDividerProps.HorizontalSplitterChanged += new EventHandler(circPreviewControlPageDividerProps_HorizontalSplitterChanged);
            _previewControlPageDividerProps.VerticalSplitterChanged += new EventHandler(circPreviewControlPageDividerProps_VerticalSplitterChanged);

            // The first full refresh waits until the form is shown, after Load has set
            // _handlesCreated; otherwise UpdateCircPreview would return early.
            Shown += new EventHandler(DrawingFrameEditor_Shown);
        }

        void DrawingFrameEditor_Shown(object sender, EventArgs e)
        {
            // Update view action follows.
            UpdateView();
        }
        #endregion // Event handler

        /// <summary>
        /// Ignored until the Load event has run. After that, each change sets the dirty flag and
        /// re-renders the shared preview bitmap.
        /// </summary>
        public void _currentFTDrawingFrame_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_handlesCreated)
              return;

            _hasChangesToSave = true;

            UpdateCircPreview();
        }

        /// <summary>
        /// Unlike the other handlers, this one has no _handlesCreated guard, so a description
        /// change marks the editor dirty even before Load.
        /// </summary>
        private void _tabPageTablesizeOrientationMode_DescriptionChanged(object sender, EventArgs e)
        {
            _hasChangesToSave = true;

            // No need to update the Circ preview.
            // Drawing frame will be updated automatically in save action.
            // Update view might spoil description after first save.
        }

        /// <summary>
        /// Only the border tab is refreshed, because its view depends on the drawing size. The
        /// preview is re-rendered separately through the frame's PropertyChanged events.
        /// </summary>
        private void _tabPageTablesizeOrientationMode_DrawingSizeChanged(object sender, EventArgs e)
        {
            if (!_handlesCreated)
              return;

            _tabPageBordersMode.UpdateView();
        }

        /// <summary>
        /// Both branches end in UpdateView, which clears _hasChangesToSave. The flag set at the top
        /// therefore does not survive this handler.
        /// </summary>
        private void _templatePreview_EditModeChanged(object sender, EventArgs e)
        {
            _hasChangesToSave = true;

            if (_tabPageTemplateMode.IsNewTemplate)
            {
                // Some of the other pages might have changed.
                _currentFTDrawingFrame.Clear();
                UpdateView();
            }
            else
            {
                // Reloads from the template tab's file name. Its IsNoTemplate value decides
                // whether the load is treated as a built-in template; overwrite-on-exit is turned
                // off.
                LoadDrawingFrameInternal(_tabPageTemplateMode.FileName, _tabPageTemplateMode.IsNoTemplate, false);
            }
        }

        /// <summary>
        /// The new title block layout changes the rendered page, so the preview is rebuilt at once.
        /// </summary>
        private void _TitleBlockCustomizingPage_TitleBlockChanged(object sender, EventArgs e)
        {
            _hasChangesToSave = true;

            UpdateCircPreview();
        }

        /// <summary>
        /// Depicted page division valud changed.
        /// If some fixed page division already exists, it is necessary to adopt a new horizontal splitter
        /// for all existing divisions
        /// </summary>
        private void circPreviewControlPageDividerProps_HorizontalSplitterChanged(object sender, EventArgs e)
        {
            try 
            {
                if (_currentFTDrawingFrame == null) 
                {
                    return;
                }

                if (_currentFTDrawingFrame.ColumnDividers == null)
                {
                    return;
                }

                // The preview holds positions in image pixels. They are divided by the scale
                // factor to get page units before being stored.
                double[] newTabStops = ConvertColumnTabStopsFromCircPreviewToDrawingFrame();
                
                if (newTabStops != null && newTabStops.Length > 0)
                {
                    // n tab stops bound n - 1 fixed divisions; for example 5 stops give
                    // FixedNumber 4. A null or empty result leaves FixedNumber unchanged.
                    _currentFTDrawingFrame.ColumnDividers.FixedNumber = newTabStops.Length - 1;
                }

                // Assigned even when null. The call after it refreshes all six tabs from the
                // updated frame.
                _currentFTDrawingFrame.ColumnDividers.TabStops = newTabStops;
                SyncMdiTablePieceSplitters();
            }
            catch (Exception)
            {                
            }
        }
        
        /// <summary>
        /// Depicted page division valud changed.
        /// If some fixed page division already exists, it is necessary to adopt a new vertical splitter
        /// for all existing divisions
        /// </summary>
        private void circPreviewControlPageDividerProps_VerticalSplitterChanged(object sender, EventArgs e)
        {
            try
            {
                if (_currentFTDrawingFrame == null)
                {
                    return;
                }

                if (_currentFTDrawingFrame.RowDividers == null)
                {
                    return;
                }

                // Same steps as the column handler, but the preview's row splitters go to
                // RowDividers.
                double[] newTabStops = ConvertRowTabStopsFromCircPreviewToDrawingFrame();

                if (newTabStops != null && newTabStops.Length > 0)
                {
                    _currentFTDrawingFrame.RowDividers.FixedNumber = newTabStops.Length - 1;
                }

                _currentFTDrawingFrame.RowDividers.TabStops = newTabStops;
                SyncMdiTablePieceSplitters();
            }
            catch (Exception)
            {                
            }
        }

        /// <summary>
        /// Changing SelectedIndex raises SelectedIndexChanged, which already calls BackNext; the
        /// call here runs it a second time with the same result.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (_dfeTabControl.SelectedIndex < _dfeTabControl.TabCount - 1)
            { 
              _dfeTabControl.SelectedIndex++;
              BackNext();
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (_dfeTabControl.SelectedIndex > 0)
            {
              _dfeTabControl.SelectedIndex--;
              BackNext();
            }
          }

        private void dfeTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
          BackNext();
        }

        /// <summary>
        /// Enables the buttons from the current index. With the five live pages, index 0 disables
        /// Back and index 4 disables Next; every page in between enables both.
        /// </summary>
        private void BackNext() 
        {
          try
          {
            if (_dfeTabControl.SelectedIndex == 0)
            {
              buttonBack.Enabled = false;
              buttonNext.Enabled = true;
            }
            else if (_dfeTabControl.SelectedIndex == _dfeTabControl.TabCount - 1)
            {
              buttonBack.Enabled = true;
              buttonNext.Enabled = false;
            }
            else
            {
              buttonBack.Enabled = true;
              buttonNext.Enabled = true;

            }
          }
          catch (Exception) 
          {
          }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel. Close then runs FormClosing,
        /// which decides whether the form really closes.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// An OK result makes FormClosing save without asking. If the save fails or is cancelled,
        /// the form stays open.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Every page is shown once while redraw is off, so the user sees none of it. Only then
        /// does _handlesCreated become true, enabling change tracking and previews.
        /// </summary>
        private void DrawingFrameEditor_Load(object sender, EventArgs e)
        {
            SuspendLayoutAndPaint();

            foreach (var page in _dfeTabControl.TabPages)
                ((TabPage) page).Show();

            ResumeLayoutAndPaint();
            _handlesCreated = true;
            // The form's handle is published to the shared resources while the editor is loaded.
            GalriVia.SharedResources.global_dlg_handle = this.Handle;
        }

        /// <summary>
        /// Existing frame with no changes: closes as Cancel without a prompt. OK result: saves.
        /// Anything else: the user is asked whether to discard. Answering yes closes as Cancel;
        /// answering no saves.
        /// </summary>
        private void DrawingFrameEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!IsNewFrameMode && !_hasChangesToSave)
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                DialogResult result = DialogResult.None;
                // The answer is mapped to save or discard: OK becomes Yes (save), and a yes to the
                // discard question becomes No (close without saving).
                if (this.DialogResult == DialogResult.OK)
                {
                    result = DialogResult.Yes;
                }
                else
                {
                    result = (MessageBox.Show(GalriVia.SharedResources.TransProg("~QuestionDiscardChanges?"), GalriVia.SharedResources.TransProg("~DrawingFrameWindowTitle"),
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                                ? DialogResult.No : DialogResult.Yes;
                }
                switch (result)
                {
                    case DialogResult.Yes:
                        // A successful save lets the form close with OK. A cancelled or failed
                        // save sets e.Cancel and keeps the editor open with no dialog result.
                        if (SaveDrawingFrame())
                        {
                            // save done. stay there and exit
                            this.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            // cancel
                            e.Cancel = true;
                            this.DialogResult = DialogResult.None;
                        }
                        break;
                    // Discard path: the form closes with Cancel and nothing is written.
                    case DialogResult.No:
                        // Cancel, but no cancel request.
                        DialogResult = DialogResult.Cancel;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        this.DialogResult = DialogResult.None;
                        break;
                    default:
                        this.DialogResult = DialogResult.Cancel;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// _isClosed is set before the bitmap is disposed, so any later UpdateCircPreview returns
        /// instead of touching the disposed image.
        /// </summary>
        private void DrawingFrameEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            _isClosed = true;

            if (_backgroundBitmap != null)
            {
                _backgroundBitmap.Dispose();
                _backgroundBitmap = null;
            }

            if (_titleBlockPreviewForm != null)
            {
                // The preview form is closed and dropped, so ZoomKey and the preview-button
                // handlers skip it from now on.
                _titleBlockPreviewForm.Close();
                _titleBlockPreviewForm = null;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (_currentFTDrawingFrame == null)
                {
                    return;
                }

                // The result is ignored. On success the dirty flag is cleared, so a later close of
                // an existing frame asks nothing.
                SaveDrawingFrame();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shared by all six preview buttons. A hidden form is shown; a visible one is restored and
        /// brought to the front.
        /// </summary>
        private void buttonShowPreviewWindow_Click(object sender, EventArgs e)
        {
            if (_titleBlockPreviewForm != null)
            {
                if (!_titleBlockPreviewForm.Visible)
                {
                    _titleBlockPreviewForm.Show();
                }
                else
                {
                    _titleBlockPreviewForm.Restore();
                    _titleBlockPreviewForm.Activate();
                }
            }
        }

        /// <summary>
        /// The dialog starts in the built-in frame folder when FileName is a built-in template, and
        /// otherwise in FileName's folder. It is seeded with the frame's current attributes and the
        /// built-in title block list.
        /// </summary>
        private void buttonLoadNewTitleBlockTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                string initialDirectory = IsBuiltInDrawingFrame(FileName) ? DefaultDrawingFramePath ?? "" : Path.GetDirectoryName(FileName);
                var selDlg = new TitleBlockTemplateSelectionDialog
                {
                    TitleBlockAttributes = _currentFTDrawingFrame.Attributes,
                    ZoomKey = ZoomKey,
                    DefaultPath = initialDirectory
                };

                selDlg.DefineBuiltInTitleBlockTemplates(_builtInTitleBlocks, _builtInDefaultTitleBlock);
                if (selDlg.ShowDialog() == DialogResult.OK)
                {
                    string fileName = selDlg.FileName;

                    // The chosen path must be non-empty, exist on disk and contain a valid table
                    // definition before it is parsed. Any other choice leaves the frame untouched.
                    if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName) && IsTitleBlock(fileName))
                    {
                        ValdeVan.FluidTools.Table.Base.Table2D t = ValdeVan.FluidTools.Table.Base.Table2D.CreateFromXmlFile(fileName);
                        if (t != null)
                        {
                            _hasChangesToSave = true;
                            // The table is swapped in the customizing tab first; only then are the
                            // frame's attributes rebuilt from the title block.
                            _tabPageTitleBlockCustomizingMode.ExchangeTable(t);
                            _currentFTDrawingFrame.RestoreAttributesFromTitleBlock();

                            //preview:
                            UpdateCircPreview();

                            // update main drawingFrame:
                            SyncMdiTablePieceSplitters();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes only the title block table, not the whole frame. The user picks a .tbl name, and
        /// the starting folder follows the same rule as the load button.
        /// </summary>
        private void buttonSaveAsNewTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                string initialDirectory = IsBuiltInDrawingFrame(FileName) ? DefaultDrawingFramePath ?? "" : Path.GetDirectoryName(FileName);
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    Title = GalriVia.SharedResources.TransProg("~ButtonSaveAsNewTemplate"),
                    AddExtension = true,
                    CheckPathExists = true,
                    DefaultExt = ".tbl",
                    Filter = GalriVia.SharedResources.TransProg("~LabelListsAndTables") +
                             " (*.tbl)|*.tbl|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*",
                    ValidateNames = true,
                    FileName = "",
                    InitialDirectory = initialDirectory
                }; 

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Compression follows the global CompressFiles option, not this form's
                // CompressFiles property. A false return shows a warning, and the editor stays
                // dirty as before.
                if (!_currentFTDrawingFrame.TitleBlock.Save(saveFileDialog.FileName, GalriVia.Options.DefaultOptions.CompressFiles.Value))
                {
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps the selected page to its help topic key. When nothing is selected, or the page is
        /// not one of the eight, the general editor topic opens.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (_dfeTabControl.SelectedTab == null)
                {
                    GalriVia.SharedResources.OpenHelp(this, "drawing-frame-editor");
                    return;
                }

                if (_dfeTabControl.SelectedTab == welcomePage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-welcome");
                    return;
                }

                if (_dfeTabControl.SelectedTab == _TemplatesAndTablesPage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-template");
                    return;
                }

                if (_dfeTabControl.SelectedTab == _tablesizeOrientationPage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-drawing-size");
                    return;
                }

                if (_dfeTabControl.SelectedTab == borderPage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-borders");
                    return;
                }

                if (_dfeTabControl.SelectedTab == divisionPage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-page-division");
                    return;
                }

                if (_dfeTabControl.SelectedTab == titleBlockCustomizingPage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-titleblock-customizing");
                    return;
                }

                if (_dfeTabControl.SelectedTab == titleBlockLocationPage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-titleblock-location");
                    return;
                }

                if (_dfeTabControl.SelectedTab == savePage)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dfe-tab-save");
                    return;
                }

                GalriVia.SharedResources.OpenHelp(this, "drawing-frame-editor");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the page help and then cancels the event, so the help button added by
        /// ReplaceHelpButton does nothing further.
        /// </summary>
        private void helpButton_Clicked(object sender, CancelEventArgs e)
        {
            buttonHelp_Click(sender, EventArgs.Empty);
            e.Cancel = true;
        }

        /// <summary>
        /// Rebuilds the shared preview bitmap from the frame and pushes it, the splitters and the
        /// size labels to every preview. Any exception leaves the previews as they were after the
        /// last successful run.
        /// </summary>
        private void UpdateCircPreview()
        {
            // Nothing to do before any initial update or after closing.
            if (!_handlesCreated || _isClosed)
            {
                return;
            }
            
            // Initialize new image the very first time!
            if (_backgroundBitmap == null)
            {
                // The minimal working size, will be overwritten in a few seconds.
                _backgroundBitmap = new Bitmap(10, 10);
            }

            try
            {
                // Create an XmlDocument in memory and save it as temporary circ file.
                XmlDocument circDoc = _currentFTDrawingFrame.CreateCircFile(true);
                TranslateTildeTextsWithin(circDoc);

                // A fixed name in the temp folder, overwritten on each call.
                string drawingFramePreviewPath = Path.Combine(Path.GetTempPath(), "DrawingFramePreview.circ");
                
                circDoc.Save(drawingFramePreviewPath);

                GalriVia.XMLInOut xmlIo = new GalriVia.XMLInOut(null);

                // Adjust image size (about 1%) to avoid distortion caused by scaling.
                double circW;
                double circH;
                // Worked example: a 6000 x 4000 page gives circW 4374 and circH 2916 with scale
                // 0.729. The render size is then 4374 / 0.99 ≈ 4418 by 2916 / 0.99 ≈ 2945 pixels.
                _circResultToImageScale = _CircScaleFactor(out circW, out circH);
                double imgW = circW / 0.99;
                double imgH = circH / 0.99;
                using (Bitmap backgroundBitmap = xmlIo.CircToBitmap(drawingFramePreviewPath, (int)imgW, (int)imgH))
                {
                    if (backgroundBitmap != null)
                    {
                        // The cached bitmap is reallocated only when the target size changes.
                        // Otherwise it is drawn over in place, so every control already holding it
                        // sees the new image.
                        if (_backgroundBitmap.Width != (int)circW || _backgroundBitmap.Height != (int)circH)
                        {
                            _backgroundBitmap.Dispose();
                            _backgroundBitmap = new Bitmap((int)circW, (int)circH, backgroundBitmap.PixelFormat);
                        }

                        // The slightly larger render is drawn into the cached bitmap at its exact
                        // circW x circH size.
                        using (Graphics gr = Graphics.FromImage(_backgroundBitmap))
                        {
                            RectangleF targetRec = new RectangleF(0, 0, _backgroundBitmap.Width, _backgroundBitmap.Height);
                            GraphicsUnit gu = GraphicsUnit.Pixel;
                            gr.DrawImage(backgroundBitmap, 0, 0, targetRec, gu);
                        }
                    }
                }
                
                // BackgroundBitmap doesn't seem to have fixed aspect ratio. 
                _templatePreview.BackgroundBitmap = _backgroundBitmap;
                // All previews receive the same Bitmap instance; none of them gets a copy.
                _previewControlPageDividerProps.BackgroundBitmap = _backgroundBitmap;
                {
                    // Range fit for this preview!
                    double[] horSplitters = ConvertColumnTabStopsFromDrawingFrameToCircPreview();
                    // Splitters are given in image pixels. Label count comes from the frame: n
                    // positions mean n - 1 divisions.
                    _previewControlPageDividerProps.UserColumnSplitters = horSplitters;
                    if (horSplitters != null)
                    {
                        _previewControlPageDividerProps.NumUserVerticalSplitters = _currentFTDrawingFrame.GetNumberOfColumnDivisions(horSplitters.Length - 1);
                    }

                    {
                        // Range fit for this preview!
                        double[] verSplitters = ConvertRowTabStopsFromDrawingFrameToCircPreview();
                        _previewControlPageDividerProps.UserRowSplitters = verSplitters;
                        if (verSplitters != null)
                        {
                            _previewControlPageDividerProps.NumUserHorizontalSplitters = _currentFTDrawingFrame.GetNumberOfRowDivisions(verSplitters.Length - 1);
                        }

                        // Range fit for this preview!
                        _borderControlPageDividerProps.BackgroundBitmap = _backgroundBitmap;
                        _titleBlockLocationPreview.BackgroundBitmap = _backgroundBitmap;
                        _titleBlockFinalPreview.BackgroundBitmap = _backgroundBitmap;

                        // In landscape the stored Height labels the horizontal edge and the stored
                        // Width the vertical edge. For example, Width 297 and Height 420 in
                        // landscape show 420 across and 297 down.
                        if (_currentFTDrawingFrame.RectangleLine.IsLandscape)
                        {
                            _drawingFramePreview.UserHorizDistances = string.Format("{0} {1}", _currentFTDrawingFrame.RectangleLine.Height, GalriVia.FTConvert.GetUnitLengthStr(_currentFTDrawingFrame.RectangleLine.Unit));
                            _drawingFramePreview.UserVertDistances = string.Format("{0} {1}", _currentFTDrawingFrame.RectangleLine.Width, GalriVia.FTConvert.GetUnitLengthStr(_currentFTDrawingFrame.RectangleLine.Unit));
                        }
                        else
                        {
                            _drawingFramePreview.UserHorizDistances = string.Format("{0} {1}", _currentFTDrawingFrame.RectangleLine.Width, GalriVia.FTConvert.GetUnitLengthStr(_currentFTDrawingFrame.RectangleLine.Unit));
                            _drawingFramePreview.UserVertDistances = string.Format("{0} {1}", _currentFTDrawingFrame.RectangleLine.Height, GalriVia.FTConvert.GetUnitLengthStr(_currentFTDrawingFrame.RectangleLine.Unit));
                        }
                        _drawingFramePreview.BackgroundBitmap = _backgroundBitmap;
                        // The floating preview form shows the same bitmap as the embedded
                        // previews.
                        _titleBlockPreviewForm.PreviewBitmap = _backgroundBitmap;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Translate texts containing tilde character within xml created
        /// by FTDrawingFrame's CreateCircFile invocation.
        /// </summary>
        /// <param name="circDoc">XmlDocument being saved as circ file.</param>
        private void TranslateTildeTextsWithin(XmlDocument circDoc)
        {
            try
            {
                // Selects the text nodes of every symbol layer except the one whose ident is
                // $DIV_RULER; only those texts go through translation.
                string xpath = "//symbol-layer[not(@ident='$DIV_RULER')]/text/text()";
                XmlNodeList nTexts = circDoc.SelectNodes(xpath);
                foreach (XmlNode node in nTexts)
                {
                    if (!string.IsNullOrEmpty(node.Value))
                    {
                        // Empty or null values are skipped. Each remaining text is replaced by its
                        // translation.
                        node.Value = GalriVia.SharedResources.TransProg(node.Value, true);
                    }
                }
            }
            catch (Exception)
            {                
            }
        }

        /// <summary>
        /// Convert horizontal splitters (row tab stops) from physical coordinates to preview window scale. \n
        /// Method ConvertRowTabStopsFromCircPreviewToDrawingFrame(...) works in reverse direction.
        /// </summary>
        /// <returns>New double[] of converted values. \n
        /// null in case of error occurs.</returns>
        private double[] ConvertRowTabStopsFromDrawingFrameToCircPreview()
        {
            try 
            {
                if (_currentFTDrawingFrame == null) 
                {
                    return null;
                }

                if (_currentFTDrawingFrame.RowDividers == null)
                {
                    return null;
                }

                // Get Tabs = union(tabStops, User selected tabs)
                _currentFTDrawingFrame.UpdateRowDivisionTabStops();

                // The divider tab stops are refreshed from the frame before they are read, so the
                // returned positions include the latest divisions.
                if (_currentFTDrawingFrame.RowDividers.TabStops == null)
                {
                    return null;
                }

                // The result is a copy, so scaling it leaves the frame's own TabStops unchanged.
                double[] origTabStops = new double[_currentFTDrawingFrame.RowDividers.TabStops.Length];
                _currentFTDrawingFrame.RowDividers.TabStops.CopyTo(origTabStops, 0);
                
                // Convert from physical coordinates to screen image.
                if (Math.Abs(_circResultToImageScale - 1.0d) > 0.01)
                {
                    for (int i = 0; i < origTabStops.Length; i++)
                        origTabStops[i] *= _circResultToImageScale;
                }
                return origTabStops;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Convert vertical splitters (page column tab stops) from physical coordinates to preview window scale. \n
        /// Method ConvertColumnTabStopsFromCircPreviewToDrawingFrame(...) works in reverse direction.
        /// </summary>
        /// <returns>New double[] of converted values. \n
        /// null in case of error occurs.</returns>
        private double[] ConvertColumnTabStopsFromDrawingFrameToCircPreview()
        {
            try
            {
                if (_currentFTDrawingFrame == null)
                {
                    return null;
                }

                if (_currentFTDrawingFrame.ColumnDividers == null)
                {
                    return null;
                }

                // Get Tabs = union(tabStops, User selected tabs)
                _currentFTDrawingFrame.UpdateColumnDivisionTabStops();

                if (_currentFTDrawingFrame.ColumnDividers.TabStops == null)
                {
                    return null;
                }

                // Same copy-and-scale rule as the row version, applied to ColumnDividers.
                double[] origTabStops = new double[_currentFTDrawingFrame.ColumnDividers.TabStops.Length];
                _currentFTDrawingFrame.ColumnDividers.TabStops.CopyTo(origTabStops, 0);
                
                // Convert from physical coordinates to screen image.
                if (Math.Abs(_circResultToImageScale - 1.0d) > 0.01)
                {
                    for (int i = 0; i < origTabStops.Length; i++)
                        origTabStops[i] *= _circResultToImageScale;
                }
                return origTabStops;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Take into account zoom factor compared to preview drawing frame within CircPreviewControl.
        /// </summary>
        /// <returns>new double[].</returns>
        private double[] ConvertRowTabStopsFromCircPreviewToDrawingFrame()
        {
            try 
            {
                if (_currentFTDrawingFrame == null) 
                {
                    return null;
                }

                if (_previewControlPageDividerProps.UserRowSplitters == null) 
                {
                    return null;
                }

                // The preview's array is copied, so dividing the copy leaves the preview's own
                // splitters unchanged.
                double[] modifiedTabStops = new double[_previewControlPageDividerProps.UserRowSplitters.Length];
                _previewControlPageDividerProps.UserRowSplitters.CopyTo(modifiedTabStops, 0);

                // Convert from screen image to physical coordinates.
                if (Math.Abs(_circResultToImageScale - 1.0d) > 0.01)
                {
                    // Inverse of the drawing-frame-to-preview conversion, with the same 1% dead
                    // band. For example, 72.9 at scale 0.729 becomes 100 page units.
                    for (int i = 0; i < modifiedTabStops.Length; i++)
                        modifiedTabStops[i] /= _circResultToImageScale;
                }
                return modifiedTabStops;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Get vertical splitters that are horizontally spread to user interface preview.
        /// Background resolution of preview is linearly scaled to page resolution. This method converts
        /// vertical splitters depictes under stretched preview image to plain page vertical splitters.
        /// </summary>
        /// <returns>A new array of double containing converted vertical splitters.</returns>
        private double[] ConvertColumnTabStopsFromCircPreviewToDrawingFrame()
        {
            try 
            {
                if (_currentFTDrawingFrame == null) 
                {
                    return null;
                }

                if (_previewControlPageDividerProps.UserColumnSplitters == null) 
                {
                    return null;
                }

                // The column splitters are copied and then divided by the scale factor, the same
                // way as the row version.
                double[] modifiedTabStops = new double[_previewControlPageDividerProps.UserColumnSplitters.Length];
                _previewControlPageDividerProps.UserColumnSplitters.CopyTo(modifiedTabStops, 0);

                // Convert from screen image to physical coordinates.
                if (Math.Abs(_circResultToImageScale - 1.0d) > 0.01)
                {
                    for (int i = 0; i < modifiedTabStops.Length; i++)
                        modifiedTabStops[i] /= _circResultToImageScale;
                }
                return modifiedTabStops;
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Returns preview pixels per page unit and outputs the preview bitmap size. The page is
        /// shrunk in steps of 10% until neither side exceeds 4756.
        /// </summary>
        private double _CircScaleFactor(out double circW, out double circH)
        {
            // These values are what the caller gets when there is no frame; the return value in
            // that case is 0.
            circW = 10;       // The minimal working value
            circH = 10;   // The minimal working value
            if (_currentFTDrawingFrame == null)
            {
                return 0.0d;
            }

            // Find a scale factor that the preview have no distortion.
            circW = _currentFTDrawingFrame.PageWidth;
            circH = _currentFTDrawingFrame.PageHeight;
            // Example: 6000 x 4000 becomes 5400 x 3600, then 4860 x 3240, then 4374 x 2916, where
            // the loop stops. A page that already fits is left as it is, and the factor is 1.
            while (circW > 4756 || circH > 4756)
            {
                // Each step is truncated to a whole number on its own side, so the aspect ratio is
                // kept only approximately.
                circW -= (int)(circW * 0.1);
                circH -= (int)(circH * 0.1);
            }
            // The factor is taken from the width alone and is used for both rows and columns.
            return circW / _currentFTDrawingFrame.PageWidth;
        }

        /// <summary>
        /// Jumps straight to the title block customizing page, one of the five pages left in the
        /// tab control.
        /// </summary>
        public void SelectTitleBlockCustomizingPage()
        {
            try
            {
                _dfeTabControl.SelectedTab = titleBlockCustomizingPage;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects by page object rather than by index. This matters because the constructor
        /// removes three pages, so the enum values no longer match live indices.
        /// </summary>
        public void SelectPage(Pages page)
        {
            try
            {
                switch (page)
                {
                    case Pages.Welcome:
                        _dfeTabControl.SelectedTab = welcomePage;
                        break;
                    case Pages.Template:
                        _dfeTabControl.SelectedTab = _TemplatesAndTablesPage;
                        break;
                    case Pages.TablesizeAndOrientation:
                        _dfeTabControl.SelectedTab = _tablesizeOrientationPage;
                        break;
                    case Pages.PageBorder:
                        _dfeTabControl.SelectedTab = borderPage;
                        break;
                    case Pages.PageDividers:
                        _dfeTabControl.SelectedTab = divisionPage;
                        break;
                    case Pages.TitleBlockCustomizing:
                        _dfeTabControl.SelectedTab = titleBlockCustomizingPage;
                        break;
                    case Pages.TitleBlockLocation:
                        _dfeTabControl.SelectedTab = titleBlockLocationPage;
                        break;
                    case Pages.Save:
                        _dfeTabControl.SelectedTab = savePage;
                        break;
                    default:
                        _dfeTabControl.SelectedTab = welcomePage;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the template list from the system options, so IsBuiltInDrawingFrame works even if
        /// DefineBuiltInTemplates is never called. A failure leaves the list empty or partly
        /// filled.
        /// </summary>
        private void fillBuiltInTemplates()
        {
            try
            {
                _builtInTemplates.Clear();
                var frames = GalriVia.Options.SystemOptions.DrawingFrames.Value.GetAllTemplates();

                foreach (TemplateFile f in frames)
                {
                    TitleBlockTemplate tbi = new TitleBlockTemplate(f.FileName, f.DisplayName);
                    _builtInTemplates.Add(tbi);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Define a list of built-in templates to be incorporated among predefined list templates.
        /// If no templates provided, do nothing.
        /// </summary>
        /// <param name="builtInTemplates">A list of file names of built-in templates.</param>
        /// <param name="defaultTemplate">A file name of default template.</param>
        public void DefineBuiltInTemplates(string[] builtInTemplates, string defaultTemplate)
        {
            // Replaces the option-based list only when at least one file is given. Each file is
            // loaded to read its name, and files that fail to load are skipped.
            try
            {
                // Do nothing
                if (builtInTemplates == null || builtInTemplates.Length == 0)
                {
                    return;
                }

                _builtInTemplates.Clear();
                int selectedIndex = 0;
                foreach (string template in builtInTemplates)
                {
                    FTDrawingFrame ftdf = new FTDrawingFrame();
                    // A throwaway frame is used, so the current frame is never touched while the
                    // list is being built.
                    if (ftdf.Load(template))
                    {
                        TitleBlockTemplate tbi = new TitleBlockTemplate(template, ftdf.Name);
                        _builtInTemplates.Add(tbi);
                        // In our system a file name still contains a file path as well.
                        if (template.Equals(defaultTemplate, StringComparison.OrdinalIgnoreCase))
                        {
                            // The name is compared case-insensitively. For example, with "a.frm"
                            // and "b.frm" loaded and default "B.FRM", selectedIndex becomes 1.
                            selectedIndex = _builtInTemplates.Count - 1;
                        }
                    }
                }

                // The template tab gets the filtered list and the index. If no file matched the
                // default, the index stays 0.
                _tabPageTemplateMode.DefineBuiltInTemplates(_builtInTemplates, selectedIndex);

                // A non-empty default loads an entry even when it matched nothing; in that case
                // the first loaded template is used. If every file failed to load, the count is 0
                // and nothing is loaded.
                if (!string.IsNullOrEmpty(defaultTemplate) && _builtInTemplates.Count > 0 && selectedIndex < _builtInTemplates.Count)
                {
                    LoadDrawingFrameInternal(_builtInTemplates[selectedIndex].FullPath, true, false);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Define a list of built-in titleblocks to be incorporated among predefined list templates.
        /// If no titleblocks provided, do nothing.
        /// </summary>
        /// <param name="builtInTitleBlocks">A list of file names of built-in titleblocks.</param>
        /// <param name="defaultTemplate">A file name of default title block.</param>
        public void DefineBuiltInTitleBlockTemplates(string[] builtInTitleBlocks, string defaultTemplate)
        {
            try
            {
                // Do nothing
                if (builtInTitleBlocks == null || builtInTitleBlocks.Length == 0)
                {
                    return;
                }

                // The previous list is cleared only when new entries are given. Entries whose
                // table has an empty name are left out.
                _builtInTitleBlocks.Clear();
                foreach (string tblock in builtInTitleBlocks)
                {
                    Table2D tb = Table2D.CreateFromXmlFile(tblock);
                    if (!string.IsNullOrEmpty(tb.Name))
                    {
                        TitleBlockTemplate tbi = new TitleBlockTemplate(tblock, tb.Name);
                        _builtInTitleBlocks.Add(tbi);
                        // In our system a file name still contains a file path as well.
                        if (tblock.Equals(defaultTemplate, StringComparison.OrdinalIgnoreCase))
                        {
                            // This default is replaced only on a match. If none of the given names
                            // match, any default set by an earlier call stays in place.
                            _builtInDefaultTitleBlock = tbi;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Define standard drawing size items wrapped by parameter. If <paramref name="standardSizes"/> is null, do nothing.
        /// </summary>
        /// <param name="standardSizes">Standard size items to define.</param>
        /// <param name="defaultSize">Default size, can be null. If passed, this size becomes default.</param>
        public void DefineStandardDrawingSizes(FTStandardDrawingSizeItem[] standardSizes, FTStandardDrawingSizeItem defaultSize)
        {
            // A pure pass-through to the size tab. A null array is ignored, while a null default
            // is passed on as it is.
            try
            {
                // Do nothing
                if (standardSizes == null)
                {
                    return;
                }
                _tabPageTablesizeOrientationMode.DefineStandardDrawingSizes(standardSizes, defaultSize);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the stored standard attributes and immediately merges them into the current
        /// frame. A null or empty array changes nothing.
        /// </summary>
        public void DefineAvailableAttributes(DrawingFrameAttribute[] newAttribs)
        {
            try
            {
                // Do nothing
                if (newAttribs == null || newAttribs.Length == 0)
                {
                    return;
                }

                // Store the passed values as attributes available to user.
                if (_standardAttributes == null)
                {
                    _standardAttributes = new List<DrawingFrameAttribute>(newAttribs);
                }
                else
                {
                    _standardAttributes.Clear();
                    _standardAttributes.AddRange(newAttribs);
                }

                // Add these attributes to the Title Block.
                AddDefaultAttributesToDrawingFrame();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any exception from the validity check is reported as not editable.
        /// </summary>
        public static bool IsEditable(string fileName)
        {
            try
            {
                return FTDrawingFrame.IsValidDrawingFrame(fileName);
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static bool IsEditable(Stream stream)
        {
            try
            {
                return FTDrawingFrame.IsValidDrawingFrame(stream);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Instance method, but it uses no instance state. Any exception from the table check
        /// becomes false.
        /// </summary>
        public bool IsTitleBlock(string fileName)
        {
            try
            {
                return Table2D.ContainsValidTableDefinition(fileName);
            }
            catch (Exception)
            {
            }
            return false;
        }

        public bool IsTitleBlock(Stream stream)
        {
            try
            {
                return Table2D.ContainsValidTableDefinition(stream);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// With overwriteExistingFileOnExit true, a later save writes to this file directly for as
        /// long as it exists.
        /// </summary>
        public bool LoadDrawingFrame(string fileName, bool overwriteExistingFileOnExit)
        {
            try 
            {
                return LoadDrawingFrameInternal(fileName, false, overwriteExistingFileOnExit);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Exceptions from the internal stream loader are reported as false.
        /// </summary>
        public bool LoadDrawingFrame(Stream stream)
        {
            try
            {
                return LoadDrawingFrameInternal(stream);
            }
            catch (Exception)
            {
            }
            return false;
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Load drawing frame.
        /// </summary>
        /// <param name="fileName">File name of the drawing frame.</param>
        /// <param name="builtInTemplate">
        /// True means not to show the file name in 1st tab due to some built-in template is being loaded.
        /// False means to show loaded file name (.frm file extension).
        /// </param>
        /// <param name="overwriteExistingFileOnExit">True means to save to the loaded file without asking for a file name.</param>
        /// <returns>true is returned if drawing frame has been loaded sucessfully.</returns>
        private bool LoadDrawingFrameInternal(string fileName, bool builtInTemplate, bool overwriteExistingFileOnExit)
        {
            // Stored before any checks, so even a failed load changes how the next save chooses
            // its file name.
            _showExistingFileNameOnExit = overwriteExistingFileOnExit;
            try
            {
                FTDrawingFrame ftdf = new FTDrawingFrame();

                // The file is validated with a scratch frame first, so an incompatible file leaves
                // the current frame untouched and only shows a warning.
                if (!ftdf.Load(fileName))
                {
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageDrawingFrameNotCompatible"), GalriVia.SharedResources.TransProg("~DrawingFrameWindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Loads into the existing instance instead of assigning ftdf. This keeps the tab
                // controls' references and the change subscriptions on the frame that is actually
                // edited.
                _currentFTDrawingFrame.Load(fileName);

                if (builtInTemplate) 
                {
                    // Built-in template loaded.
                    _tabPageTemplateMode.IsNewTemplate = false;
                    _tabPageTemplateMode.IsNoTemplate = true;
                }
                else
                {
                    // Load current drawing frame.
                    _tabPageTemplateMode.FileName = fileName;
                    _tabPageTemplateMode.IsNewTemplate = false;
                    _tabPageTemplateMode.IsNoTemplate = false;
                }

                // Recorded in both branches; the save dialog later uses it to propose a name and
                // folder.
                _currentOpenFileName = fileName;
             
                // UpdateView clears the dirty flag, so a freshly loaded frame counts as unchanged.
                UpdateView();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        private bool LoadDrawingFrameInternal(Stream stream)
        {
            try
            {
                // The whole source is buffered once, so it can be read twice: first to validate
                // and then to load. Each reader gets its own MemoryStream over the same bytes.
                FTDrawingFrame ftdf = new FTDrawingFrame();
                byte[] content;
                using (MemoryStream buffer = new MemoryStream())
                {
                    // Seekable streams are rewound first, so the content is read from the start
                    // even if the caller had already read part of it.
                    if (stream.CanSeek)
                        stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(buffer);
                    content = buffer.ToArray();
                }

                if (!ftdf.Load(new MemoryStream(content)))
                {
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageDrawingFrameNotCompatible"), GalriVia.SharedResources.TransProg("~DrawingFrameWindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // The stream's content is read twice: once by the scratch instance and once by the
                // current frame. No file name is recorded.
                if (!_currentFTDrawingFrame.Load(new MemoryStream(content)))
                {
                    return false;
                }

                // Unlike the file overload, this leaves the template tab's file name,
                // IsNoTemplate, _currentOpenFileName and the overwrite flag as they were.
                _tabPageTemplateMode.IsNewTemplate = false;

                UpdateView();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Order matters. Standard attributes are merged before the tabs refresh, so the tabs see
        /// them. The preview is rendered after the tabs. The dirty flag is cleared last, discarding
        /// any flags raised by the refresh steps.
        /// </summary>
        private void UpdateView()
        {
            // Add the predefined attributes to the Title Block.
            AddDefaultAttributesToDrawingFrame();

            _tabPageTablesizeOrientationMode.SelectStandardSizeIfPossible();
            SyncMdiTablePieceSplitters(); // For all controls.
            UpdateCircPreview();
            _hasChangesToSave = false;
        }

        /// <summary>
        /// Add the predefined attributes to the Title Block and mark them as not user defined.
        /// All attributes already present in the drawing frame are marked as user defined first.
        /// </summary>
        private void AddDefaultAttributesToDrawingFrame()
        {
            // Afterwards, every attribute whose ident matches a standard attribute is marked not
            // user-defined, and all others are marked user-defined. With no standard attributes,
            // all become user-defined.
            try
            {
                // Mark all attributes stored prior this invocation as being attributes of current file.
                foreach (DrawingFrameAttribute currAttr in _currentFTDrawingFrame.Attributes)
                {
                    currAttr.UserDefined = true;
                }

                // Go through all default attributes and put their value to false (i.e. default attribute).
                if (_standardAttributes != null)
                {
                    foreach (DrawingFrameAttribute defAttr in _standardAttributes)
                    {
                        // Add default attributes if not yet added.
                        _currentFTDrawingFrame.Attributes.Add(defAttr, false);

                        // Get attribute of this name and mark it is as being not user defined.
                        DrawingFrameAttribute attr = _currentFTDrawingFrame.Attributes.Get(defAttr.Ident);
                        // If the lookup by ident finds nothing, the flag set in the first loop
                        // stays true.
                        if (attr != null) 
                        {
                            attr.UserDefined = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private bool SaveDrawingFrame()
        {
            try
            {
                if (_currentFTDrawingFrame == null)
                {
                    return false;
                }

                if (_currentFTDrawingFrame.TitleBlock != null && _currentFTDrawingFrame.TitleBlock.Table != null)
                {
                    // Styles are unified, and embedded image source paths may be erased, before
                    // the file name is chosen. This happens even if the user later cancels the
                    // dialog.
                    _currentFTDrawingFrame.TitleBlock.Table.UnifyStyles();

                    // Drop source paths of embedded background images unless they are to be kept.
                    if (!GalriVia.Options.DefaultOptions.SaveImageSourcePath.Value)
                    {
                        _currentFTDrawingFrame.TitleBlock.Table.EraseSourcePathsOfEmbeddedBackgroundImages();
                    }
                }


                // Null means a file name must be asked for. It is only pre-filled when the editor
                // was opened to overwrite its file.
                string circFileName = null;
                if (_showExistingFileNameOnExit)
                {
                    circFileName = _tabPageTemplateMode.FileName;

                    // Check the file exist
                    if (!string.IsNullOrEmpty(circFileName) && !File.Exists(circFileName))
                    {
                        // If file doesn't exist, open the save dialog box!
                        circFileName = null;
                    }
                }

                // Repeats while the editor is dirty. A failed write shows a warning and reopens
                // the dialog; cancelling the dialog returns false. If the flag is already false,
                // one failed write ends the loop with false.
                do
                {
                    if (string.IsNullOrEmpty(circFileName))
                    {
                        string fileName, initialDirectory;
                        // Without a FileName, the dialog proposes the last opened or failed file.
                        // For example, a non-built-in frames\a.frm proposes a.frm in the frames
                        // folder, while a built-in template proposes its name in
                        // DefaultDrawingFramePath.
                        if (FileName == null)
                        {
                            fileName = _currentOpenFileName == null ? "" : Path.GetFileName(_currentOpenFileName);
                            initialDirectory = IsBuiltInDrawingFrame(_currentOpenFileName) 
                                                ? DefaultDrawingFramePath ?? "" 
                                                : _currentOpenFileName != null 
                                                    ? Path.GetDirectoryName(_currentOpenFileName) 
                                                    : DefaultDrawingFramePath ?? "";
                            
                        }
                        else
                        {
                            fileName = Path.GetFileName(FileName);
                            initialDirectory = IsBuiltInDrawingFrame(FileName) 
                                                ? DefaultDrawingFramePath ?? "" 
                                                : Path.GetDirectoryName(FileName);
                        }

                        // The filter lists .frm files, and the dialog restores the working
                        // directory when it closes.
                        SaveFileDialog saveFileDialog = new SaveFileDialog
                        {
                            Title = GalriVia.SharedResources.TransProg("~TitleSaveDrawingFrame"),
                            AddExtension = true,
                            CheckPathExists = true,
                            DefaultExt = ".circ",
                            Filter = GalriVia.SharedResources.TransProg("~FileTypeDrawingFrames") +
                                     " (*.frm)|*.frm|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") +
                                     " (*.*)|*.*",
                            ValidateNames = true,
                            FileName = fileName,
                            InitialDirectory = initialDirectory,
                            RestoreDirectory = true
                        };

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            circFileName = saveFileDialog.FileName;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (!string.IsNullOrEmpty(circFileName))
                    {
                        // On success the template tab and FileName are pointed at the written
                        // file, so later saves and title block dialogs use its name and folder.
                        if (_currentFTDrawingFrame.Save(circFileName, CompressFiles))
                        {
                            _hasChangesToSave = false;
                            _tabPageTemplateMode.FileName = circFileName;
                            _tabPageTemplateMode.IsNewTemplate = false;
                            _tabPageTemplateMode.UpdateView();

                            FileName = circFileName;
                            return true;
                        }
                        else
                        {
                            // The failed path becomes _currentOpenFileName, so the reopened dialog
                            // proposes the same name and folder.
                            System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), GalriVia.SharedResources.TransProg("~DrawingFrameWindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Open the dialog again
                            _currentOpenFileName = circFileName;
                            circFileName = null;
                        }
                    }
                } while (_hasChangesToSave);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Compares the full path case-insensitively against every built-in template. Null, empty
        /// or unmatched names, and an empty list, all give false.
        /// </summary>
        private bool IsBuiltInDrawingFrame(string fileName)
        {
            try 
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                if (_builtInTemplates == null || _builtInTemplates.Count == 0)
                {
                    return false;
                }
                
                // Return true if file name (with full path) possesses any of Title Blocks originated from FluidDraw.
                foreach (TitleBlockTemplate tempParamCurr in _builtInTemplates)
                {
                    if (fileName.Equals(tempParamCurr.FullPath, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception) 
            {
            }
            return false;
        }

        /// <summary>
        /// Refreshes all six tab controls from the shared frame, in a fixed order, with no preview
        /// render. Exceptions are not caught here.
        /// </summary>
        private void SyncMdiTablePieceSplitters()
        {
            _tabPageTemplateMode.UpdateView();
            _tabPageTablesizeOrientationMode.UpdateView();
            _tabPageDivisionMode.UpdateView();
            _tabPageBordersMode.UpdateView();
            _tabPageTitleBlockCustomizingMode.UpdateView();
            _tabPageTitleBlockLocationMode.UpdateView();
        }
        
        #region "TabControl handling"

        /// <summary>
        /// Remove this page, but keep reference on it.
        /// </summary>
        /// <param name="tabPageToRemove">Tab page to remove.</param>
        private void RemoveTab(TabPage tabPageToRemove)
        {
            // The list is created on first use, so the finalizer can later dispose every page
            // removed this way.
            try
            {
                // Leave reference here if some tab pages are suspended, keep them in list.
                if (_removedTabPages == null)
                {
                    _removedTabPages = new List<TabPage>();
                }

                // Only pages still in the control are moved. Removing the same page twice does not
                // add a duplicate.
                if (_dfeTabControl.TabPages.Contains(tabPageToRemove))
                {
                    _dfeTabControl.TabPages.Remove(tabPageToRemove);
                    _removedTabPages.Add(tabPageToRemove);
                }
            }
            catch (Exception)
            {                
            }
        }
        #endregion // TabControl handling

        #endregion // "Private Methods"

        #region Nested type: Pages

        /// <summary>
        /// Values follow the order in which the designer adds the eight pages. After the
        /// constructor removes three of them, these numbers do not match live tab indices.
        /// </summary>
        public enum Pages
        {
            Welcome = 0,
            Template = 1,
            TablesizeAndOrientation = 2,
            PageBorder = 3,
            PageDividers = 4,
            TitleBlockCustomizing = 5,
            TitleBlockLocation=6,
            Save = 7
        }

        #endregion // Nested type: Pages
    }
}
