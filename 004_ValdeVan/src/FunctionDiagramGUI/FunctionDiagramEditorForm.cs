/*
 * Runs an editor window for one function diagram and ends it with a DialogResult. The constructor
 * reads a Dsd from a MemoryStream supplied by the caller, shows it in a GraphicObjectPanel, and OK
 * writes the diagram back into that same stream as Fluidtools XML. The stream may hold XML with a
 * <dsd> element or an older BEGINDSD…ENDDSD text form. The diagram, edit mode, cursor mode, undo
 * history and unmodified flag are static state on FT_FunctionDiagram.Dsd. Toolbar and key handlers
 * change that state and then call UpdateControls, which re-derives the mode, row, zoom and undo
 * buttons and the scroll ranges from it. Zoom moves in √2 steps, the scroll bar values serve as
 * the viewport's pixel offsets, and captions beginning with ~ are replaced from a shared lookup
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GzipLoadSave;
using ValdeVan.Common.Extensions;
using FT_FunctionDiagram;
using FunctionDiagramGUI;
using FT_FunctionDiagram.Properties;
using GalriVia.OS;

namespace FunctionDiagramGUI
{
    public class FunctionDiagramEditorForm : Form
    {
        /// <summary>
        /// MinZoom and MaxZoom set whether the zoom buttons are enabled in UpdateScrollBars, and
        /// they stop Zoom from stepping further. The check runs before the √2 step, so zoom can end
        /// one step past a bound; for example 8 × √2 ≈ 11.31.
        /// </summary>
        private const double MinZoom = 0.09;
        private const double MaxZoom = 11d;
        private const int SmallChangePercent = 5;
        private const int LargeChangePercent = 25;

        /// <summary>
        /// Set to this by the constructor before InitializeComponent runs, so it refers to the most
        /// recently constructed editor. The constructor itself reads layerComboBox through it.
        /// </summary>
        public static FunctionDiagramEditorForm Instance;

        /// <summary>
        /// The caller's stream. It is read once in the constructor when seekable, and on OK it is
        /// truncated and overwritten with the diagram's XML if it accepts writes.
        /// </summary>
        private MemoryStream diagramStream;
        /// <summary>
        /// These cursors are loaded from embedded resources in the constructor. The catch assigns
        /// both, so neither is null after construction.
        /// </summary>
        public Cursor snappedCursor;
        public Cursor transferFormatCursor;

        /// <summary>
        /// While false, ScrollBar_ValueChanged still updates the viewport offsets but skips the
        /// redraw. Zoom clears it while it moves both bars, so the view is repainted once at the
        /// end.
        /// </summary>
        private bool refreshOnScroll = true;
    
        /// <summary>
        /// Shared lookup set by the constructor. Keys keep their leading ~, as in "~ButtonOK".
        /// TranslateTildeTexts and the message helpers read it.
        /// </summary>
        public static Dictionary<string, string> tildeTextDic;

        private IContainer components;
        /// <summary>
        /// The panel that draws the diagram. Its zoom, ScrollOffsetX/Y, Width and Height feed every
        /// scroll and zoom calculation in this form.
        /// </summary>
        private GraphicObjectPanel viewport;
        private ToolStrip toolStrip;
        private ToolStripButton Button_DrawDiagramCurves;
        private ToolStripButton Button_EditMode;
        private ToolStripButton Button_InsertSignalElements;
        private ToolStripButton Button_InsertTextBoxes;
        private ToolStripButton Button_DrawSignalLinesConnections;
        private ToolStripButton Button_AddRow;
        private ToolStripButton Button_CopyRow;
        private ToolStripButton Button_InsertRow;
        private ToolStripButton Button_DeleteRow;
        private ToolStripButton Button_RowUp;
        private ToolStripButton Button_RowDown;
        private ToolStripButton Button_ViewNoZoom;
        private ToolStripButton Button_ViewFitToWindow;
        private ToolStripButton Button_ViewZoomIn;
        private ToolStripButton Button_ViewZoomOut;
        private ToolStripButton Button_Undo;
        private ToolStripButton Button_Redo;
        private ToolStripButton Button_Properties;
        private ToolStripButton Button_Format;
        /// <summary>
        /// Filled from the constructor's layerNames; its index is exposed as SelectedLayerIndex.
        /// </summary>
        private ToolStripComboBox layerComboBox;
        private TableLayoutPanel viewTableLayoutPanel;
        private TableLayoutPanel buttonTableLayoutPanel;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonHelp;
        /// <summary>
        /// The Value of each bar is copied into the viewport's pixel scroll offset. Maximum is set
        /// by UpdateScrollBars and by Zoom.
        /// </summary>
        public HScrollBar hScrollBar;
        public VScrollBar vScrollBar;
        /// <summary>
        /// Hidden by the designer layout; ButtonOpen_Click clears its text after a successful load.
        /// </summary>
        public Label messageLabel;
        private Button buttonOpen;
        private Button buttonSave;

        public int SelectedLayerIndex
        {
            // This is -1 when no item is selected. The constructor selects one only when
            // layerIndex is within the list.
            get { return this.layerComboBox.SelectedIndex; }
        }

        /// <summary>
        /// Returns SelectedLayerIndex unchanged.
        /// </summary>
        public int _f5627_
        {
            get { return SelectedLayerIndex; }
        }

        /// <summary>
        /// Delegates to TranslateTildeTexts for the given control tree.
        /// </summary>
        public static void _f5638_(Control control)
        {
            TranslateTildeTexts(control);
        }

        /// <summary>The editor open (Instance).</summary>
        public static FunctionDiagramEditorForm _f5624_
        {
            get { return Instance; }
        }

        /// <summary>
        /// Passes its arguments through to GetEnterNumericValueMessage.
        /// </summary>
        public string _f565f_(double min, double max, string format = "g")
        {
            return GetEnterNumericValueMessage(min, max, format);
        }

        /// <summary>
        /// Accepts either a ToolStripItem or a Control and writes Enabled only when it differs.
        /// changesDone becomes true on an actual change and is never reset here, so one flag can be
        /// threaded through many calls. Any other object, null included, is ignored.
        /// </summary>
        private static void SetEnabled(object obj, bool enabled, ref bool changesDone)
        {
            ToolStripItem toolStripItem = obj as ToolStripItem;
            if (toolStripItem != null)
            {
                if (toolStripItem.Enabled != enabled)
                {
                    toolStripItem.Enabled = enabled;
                    changesDone = true;
                    return;
                }
            }
            else
            {
                Control control = obj as Control;
                if (control == null || control.Enabled == enabled) return;
                control.Enabled = enabled;
                changesDone = true;
            }
        }

        /// <summary>
        /// Overload for callers that do not need to know whether anything changed.
        /// </summary>
        private static void SetEnabled(object obj, bool enabled)
        {
            bool changesDone = false;
            SetEnabled(obj, enabled, ref changesDone);
        }

        /// <summary>
        /// Re-derives toolbar state from Dsd's static state; call it after anything that changes
        /// mode, rows, zoom, scrolling or the undo history. The viewport is redrawn here only
        /// through UpdateScrollBars, and only when a scroll range changed.
        /// </summary>
        public void UpdateControls()
        {
            UpdateModeButtons();
            UpdateRowButtons();
            UpdateScrollBars();
            UpdateUndoRedoButtons();
        }

        /// <summary>
        /// Called when the constructor reads no diagram, and it leaves every toolbar item disabled.
        /// Properties and the layer box are written directly instead of through SetEnabled.
        /// </summary>
        private void DisableAllControls()
        {
            SetEnabled(this.Button_AddRow, false);
            SetEnabled(this.Button_CopyRow, false);
            SetEnabled(this.Button_InsertRow, false);
            SetEnabled(this.Button_DeleteRow, false);
            SetEnabled(this.Button_RowUp, false);
            SetEnabled(this.Button_RowDown, false);
            SetEnabled(this.Button_EditMode, false);
            SetEnabled(this.Button_DrawDiagramCurves, false);
            SetEnabled(this.Button_InsertSignalElements, false);
            SetEnabled(this.Button_InsertTextBoxes, false);
            SetEnabled(this.Button_DrawSignalLinesConnections, false);
            SetEnabled(this.Button_Format, false);
            SetEnabled(this.Button_ViewNoZoom, false);
            SetEnabled(this.Button_ViewZoomIn, false);
            SetEnabled(this.Button_ViewZoomOut, false);
            SetEnabled(this.Button_ViewFitToWindow, false);
            SetEnabled(this.Button_Undo, false);
            SetEnabled(this.Button_Redo, false);
            this.Button_Properties.Enabled = false;
            this.layerComboBox.Enabled = false;
        }

        /// <summary>
        /// Row buttons are enabled only while GetMode() is 0. Up is disabled on row 0 and Down on
        /// the last row. Delete and both moves also require GetNumOfRows() above 1.
        /// </summary>
        private void UpdateRowButtons()
        {
            // With no current diagram the row buttons keep whatever state they had before.
            if (FT_FunctionDiagram.Dsd.GetCurrent() == null) return;
            FT_FunctionDiagram.DsdRow dsdRow = FT_FunctionDiagram.Dsd.GetCurrent().GetSelectedRow();
            bool more = dsdRow != null;
            if (FT_FunctionDiagram.Dsd.GetMode() == 0)
            {
                SetEnabled(this.Button_AddRow, true);
                if (more)
                {
                    // Example: with 3 rows and row 2 selected, Up is enabled but Down is not,
                    // because 2 + 1 >= 3. With row 0 selected it is the other way round.
                    int row = dsdRow.GetRowIndex();
                    SetEnabled(this.Button_CopyRow, true);
                    SetEnabled(this.Button_InsertRow, true);
                    if (FT_FunctionDiagram.Dsd.GetCurrent().GetNumOfRows() > 1)
                    {
                        SetEnabled(this.Button_DeleteRow, true);
                        if (row == 0)
                        {
                            SetEnabled(this.Button_RowUp, false);
                        }
                        else
                        {
                            SetEnabled(this.Button_RowUp, true);
                        }
                        if (row + 1 >= FT_FunctionDiagram.Dsd.GetCurrent().GetNumOfRows())
                        {
                            SetEnabled(this.Button_RowDown, false);
                            return;
                        }
                        SetEnabled(this.Button_RowDown, true);
                        return;
                    }
                    // A diagram with a single row can still copy or insert, but Delete, Up and
                    // Down stay off.
                    SetEnabled(this.Button_DeleteRow, false);
                    SetEnabled(this.Button_RowUp, false);
                    SetEnabled(this.Button_RowDown, false);
                    return;
                }
                else
                {
                    SetEnabled(this.Button_CopyRow, false);
                    SetEnabled(this.Button_InsertRow, false);
                    SetEnabled(this.Button_DeleteRow, false);
                    SetEnabled(this.Button_RowUp, false);
                    SetEnabled(this.Button_RowDown, false);
                    return;
                }
            }
            // Any mode other than 0 disables every row button, even when a row is selected.
            SetEnabled(this.Button_AddRow, false);
            SetEnabled(this.Button_CopyRow, false);
            SetEnabled(this.Button_InsertRow, false);
            SetEnabled(this.Button_DeleteRow, false);
            SetEnabled(this.Button_RowUp, false);
            SetEnabled(this.Button_RowDown, false);
        }

        private void UpdateScrollBars()
        {
            FT_FunctionDiagram.Dsd dsd = FT_FunctionDiagram.Dsd.GetCurrent();
            if (dsd == null) return;
            // Small and large steps are 5% and 25% of the viewport size. A 937-pixel-wide viewport
            // gives 46 and 234 pixels, because the casts truncate 46.85 and 234.25.
            this.hScrollBar.SmallChange = (int)(0.05 * this.viewport.Width);
            this.hScrollBar.LargeChange = (int)(0.25 * this.viewport.Width);
            this.vScrollBar.SmallChange = (int)(0.05 * this.viewport.Height);
            this.vScrollBar.LargeChange = (int)(0.25 * this.viewport.Height);
            double hExtra = (double)(this.hScrollBar.LargeChange + 1);
            double vExtra = (double)(this.vScrollBar.LargeChange + 1);
            // The old maxima are floored at 1 so the proportional rescale below never divides by
            // zero.
            double oldHMax = (double)Math.Max(1, this.hScrollBar.Maximum);
            double oldVMax = (double)Math.Max(1, this.vScrollBar.Maximum);
            // The horizontal range covers the diagram (a 4850 base plus twice _f45bd_() on each
            // axis, times DpiScale and zoom), minus the visible width, plus LargeChange + 1. A
            // WinForms scroll bar can only reach Maximum - LargeChange + 1, so without that extra
            // the last part of the diagram could never be scrolled into view. The result is
            // floored at 1.
            double newHMax = Math.Max(1.0, hExtra + (GraphicObjectPanel.DpiScale * viewport.zoom * (4850.0 + 2.0 * (double)dsd._f45bd_())) - (double)viewport.Width);
            // The vertical range uses _f45be_() and the viewport height in the same way. Example:
            // DpiScale 1, zoom 1, _f45bd_() 50 and a width of 937 give newHMax = 235 + 4950 − 937
            // = 4248.
            double newVMax = Math.Max(1.0, vExtra + (GraphicObjectPanel.DpiScale * viewport.zoom * (4850.0 + 2.0 * (double)dsd._f45be_())) - (double)viewport.Height);
            // Nothing changes, and nothing is redrawn, unless a maximum moved. Values are rescaled
            // so they keep their relative position: value 1000 of an old maximum 2124 becomes 2000
            // when the maximum becomes 4248. Each value change also fires ScrollBar_ValueChanged.
            if (Math.Abs(oldHMax - newHMax) > 1E-09 || Math.Abs(oldVMax - newVMax) > 1E-09)
            {
                this.hScrollBar.Maximum = (int)newHMax;
                this.hScrollBar.Value = (int)((double)this.hScrollBar.Value * newHMax / oldHMax);
                this.vScrollBar.Maximum = (int)newVMax;
                this.vScrollBar.Value = (int)((double)this.vScrollBar.Value * newVMax / oldVMax);
                // No-zoom is offered whenever the view is zoomed or scrolled away from the origin.
                // Zoom in and zoom out stay offered while zoom is below MaxZoom or above MinZoom.
                SetEnabled(this.Button_ViewNoZoom, Math.Abs(viewport.zoom - 1.0) > 1E-10 || this.hScrollBar.Value != 0 || this.vScrollBar.Value != 0);
                SetEnabled(this.Button_ViewZoomIn, (viewport.zoom < MaxZoom));
                SetEnabled(this.Button_ViewZoomOut, (viewport.zoom > MinZoom));
                viewport.Redraw();
            }
        }

        private void UpdateUndoRedoButtons()
        {
            // Both buttons follow Dsd's static undo history directly.
            SetEnabled(this.Button_Undo, FT_FunctionDiagram.Dsd.CanUndo());
            SetEnabled(this.Button_Redo, FT_FunctionDiagram.Dsd.CanRedo());
        }

        private void UpdateModeButtons()
        {
            if (FT_FunctionDiagram.Dsd.GetCurrent() == null) return;
            // Each button mirrors one mode value: 0 edit, 1 curves, 2 signal elements, 9 text
            // boxes, 4 signal lines, 16 format. At most one can end up checked because the mode is
            // a single value. Checked and CheckState are written only when out of step, which also
            // undoes the toggle that CheckOnClick made if the click did not change the mode.
            if (this.Button_EditMode.Checked != (FT_FunctionDiagram.Dsd.mode == 0))
            {
                bool isEditMode = FT_FunctionDiagram.Dsd.mode == 0;
                this.Button_EditMode.Checked = isEditMode;
                this.Button_EditMode.CheckState = isEditMode ? CheckState.Checked : CheckState.Unchecked;
            }
            if (this.Button_DrawDiagramCurves.Checked != (FT_FunctionDiagram.Dsd.mode == 1))
            {
                bool isCurveMode = FT_FunctionDiagram.Dsd.mode == 1;
                this.Button_DrawDiagramCurves.Checked = isCurveMode;
                this.Button_DrawDiagramCurves.CheckState = isCurveMode ? CheckState.Checked : CheckState.Unchecked;
            }
            if (this.Button_InsertSignalElements.Checked != (FT_FunctionDiagram.Dsd.mode == 2))
            {
                bool isSignalElementMode = FT_FunctionDiagram.Dsd.mode == 2;
                this.Button_InsertSignalElements.Checked = isSignalElementMode;
                this.Button_InsertSignalElements.CheckState = isSignalElementMode ? CheckState.Checked : CheckState.Unchecked;
            }
            if (this.Button_InsertTextBoxes.Checked != (FT_FunctionDiagram.Dsd.mode == 9))
            {
                bool isTextBoxMode = FT_FunctionDiagram.Dsd.mode == 9;
                this.Button_InsertTextBoxes.Checked = isTextBoxMode;
                this.Button_InsertTextBoxes.CheckState = isTextBoxMode ? CheckState.Checked : CheckState.Unchecked;
            }
            if (this.Button_DrawSignalLinesConnections.Checked != (FT_FunctionDiagram.Dsd.mode == 4))
            {
                bool isSignalLineMode = FT_FunctionDiagram.Dsd.mode == 4;
                this.Button_DrawSignalLinesConnections.Checked = isSignalLineMode;
                this.Button_DrawSignalLinesConnections.CheckState = isSignalLineMode ? CheckState.Checked : CheckState.Unchecked;
            }
            if (this.Button_Format.Checked != (FT_FunctionDiagram.Dsd.mode == 16))
            {
                bool isFormatMode = FT_FunctionDiagram.Dsd.mode == 16;
                this.Button_Format.Checked = isFormatMode;
                this.Button_Format.CheckState = isFormatMode ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        public static void TranslateTildeTexts(Control control)
        {
            // Without a dictionary nothing is translated, and the ~keys stay visible.
            if (tildeTextDic == null) return;
            string text;
            // Only texts that begin with ~ and are found in the dictionary are replaced. An
            // unknown key, such as "~ButtonOK" when absent, stays as written.
            if (control.Text.StartsWith("~") && tildeTextDic.TryGetValue(control.Text, out text))
            {
                control.Text = text;
            }
            ComboBox comboBox = control as ComboBox;
            if (comboBox != null)
            {
                // Only string items are translated; any other item object is left alone.
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    string itemText = comboBox.Items[i] as string;
                    if (itemText != null && itemText.StartsWith("~") && tildeTextDic.TryGetValue(itemText, out text))
                    {
                        comboBox.Items[i] = text;
                    }
                }
            }
            else
            {
                ToolStrip toolStrip = control as ToolStrip;
                if (toolStrip != null)
                {
                    // Walks the strip's top-level items and treats text and tooltip separately.
                    // Items inside drop-downs are not visited.
                    foreach (ToolStripItem toolStripItem in toolStrip.Items)
                    {
                        // Under Mono an item without text has Text null (not "").
                        if (toolStripItem.Text != null && toolStripItem.Text.StartsWith("~") && tildeTextDic.TryGetValue(toolStripItem.Text, out text))
                        {
                            toolStripItem.Text = text;
                        }
                        if (toolStripItem.ToolTipText != null && toolStripItem.ToolTipText.StartsWith("~") && tildeTextDic.TryGetValue(toolStripItem.ToolTipText, out text))
                        {
                            toolStripItem.ToolTipText = text;
                        }
                    }
                }
            }
            // Recurses into every child control, so a single call on the form also reaches the
            // buttons inside the table panels.
            foreach (object childControl in control.Controls)
            {
                TranslateTildeTexts((Control)childControl);
            }
        }

        /// <summary>
        /// Scales the toolbar for screen DPI relative to 96. At 144 DPI, ImageScalingSize becomes
        /// 48×48 and a 36-wide button becomes 54×54, because both sides take the scaled width, so
        /// the 36×40 buttons end up square. Only items whose exact type is ToolStripButton are
        /// resized, so the layer combo box keeps its size. A result or original width below 1
        /// becomes 1.
        /// </summary>
        private void ScaleToolStripToDpi()
        {
            using (Graphics graphics = CreateGraphics())
            {
                float maxDpi = Math.Max(graphics.DpiX, graphics.DpiY);
                this.toolStrip.ImageScalingSize = new Size((int)(32f * graphics.DpiX / 96f), (int)(32f * graphics.DpiY / 96f));
                foreach (ToolStripItem toolStripItem in this.toolStrip.Items)
                {
                    if (toolStripItem.GetType() == typeof(ToolStripButton))
                    {
                        double size = maxDpi / 96.0 * toolStripItem.Width;
                        if (size < 1.0 || toolStripItem.Width < 1)
                        {
                            size = 1.0;
                        }
                        toolStripItem.Width = (int)size;
                        toolStripItem.Height = (int)size;
                    }
                }
            }
        }

        /// <summary>
        /// A null openHelp leaves any existing Dsd.openHelp in place. Tilde translation runs after
        /// the layer names are added and before the diagram is read. UpdateControls runs only once
        /// a diagram is shown.
        /// </summary>
        public FunctionDiagramEditorForm(Dictionary<string, string> tildeTextDic, MemoryStream diagramStream, OpenHelp openHelp, string[] layerNames, int layerIndex, Point location)
        {
            this.diagramStream = diagramStream;
            if (openHelp != null)
            {
                FT_FunctionDiagram.Dsd.openHelp = openHelp;
            }
            Instance = this;
            InitializeComponent();
            ScaleToolStripToDpi();
            // A location of (int.MinValue, int.MinValue) means no position was given, and the form
            // is then centred on its parent.
            if (location.X == int.MinValue && location.Y == int.MinValue)
            {
                StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                Location = location;
            }
            this.layerComboBox.Items.Clear();
            if (layerNames != null && layerNames.Length != 0)
            {
                this.layerComboBox.Items.AddRange(layerNames);
                // The index is applied only when it falls within the list; otherwise
                // SelectedLayerIndex stays -1.
                if (layerIndex >= 0 && FunctionDiagramEditorForm.Instance.layerComboBox.Items.Count > layerIndex)
                {
                    this.layerComboBox.SelectedIndex = layerIndex;
                }
            }
            FunctionDiagramEditorForm.tildeTextDic = tildeTextDic;
            FunctionDiagramEditorForm.TranslateTildeTexts(this);
            // If either resource cursor cannot be created, both fall back to the arrow cursor.
            try
            {
                using (MemoryStream snappedCursorStream = new MemoryStream(Resources.snappedCursor))
                {
                    this.snappedCursor = new Cursor(snappedCursorStream);
                }
                using (MemoryStream transferFormatCursorStream = new MemoryStream(Resources.transferFormatCursor))
                {
                    this.transferFormatCursor = new Cursor(transferFormatCursorStream);
                }
            }
            catch
            {
                this.snappedCursor = Cursors.Arrow;
                this.transferFormatCursor = Cursors.Arrow;
            }
            FT_FunctionDiagram.Dsd dsd = null;
            // A null or non-seekable stream skips reading and leads to DisableAllControls.
            // Form_Shown shows an error when Dsd.GetCurrent() is null.
            if (this.diagramStream != null && this.diagramStream.CanSeek)
            {
                dsd = ReadDsd(this.diagramStream);
            }
            if (dsd != null)
            {
                // ShowDiagram hands the diagram to the viewport, and SetViewport passes the panel
                // to GraphicObject. UpdateControls then sizes the scroll ranges and button states
                // for it.
                this.viewport.ShowDiagram(dsd);
                FT_FunctionDiagram.GraphicObject.SetViewport(this.viewport);
                this.UpdateControls();
                // ResetUndo() runs after the viewport and controls are set up. isUnmodified is then set,
                // so the freshly loaded diagram counts as having nothing to discard.
                FT_FunctionDiagram.Dsd.ResetUndo();
                FT_FunctionDiagram.Dsd.isUnmodified = true;
                return;
            }
            this.DisableAllControls();
        }

        /// <summary>
        /// Holds the window to its MinimumSize as .NET does; Mono does not, and the main window hands in
        /// -65535 x -65535 while no size was saved.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, Math.Max(width, MinimumSize.Width), Math.Max(height, MinimumSize.Height), specified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies the scroll values into the viewport as its pixel offsets. Any exception here is
        /// swallowed, as in the other handlers.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.viewport.ScrollOffsetX = this.hScrollBar.Value;
                this.viewport.ScrollOffsetY = this.vScrollBar.Value;
                // Scrolling can only enable no-zoom here. It is disabled again by the no-zoom
                // click or by UpdateScrollBars.
                if (this.hScrollBar.Value != 0 || this.vScrollBar.Value != 0)
                {
                    FunctionDiagramEditorForm.SetEnabled(this.Button_ViewNoZoom, true);
                }
                if (this.refreshOnScroll)
                {
                    this.viewport.Redraw();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns to zoom 1 at the origin; Home in Form_KeyDown calls this too. Setting the bar
        /// values to 0 fires ScrollBar_ValueChanged, which redraws when a value actually changed.
        /// UpdateControls then recomputes the ranges for zoom 1.
        /// </summary>
        private void Button_ViewNoZoom_Click(object sender, EventArgs e)
        {
            try
            {
                this.Button_ViewNoZoom.Enabled = false;
                this.viewport.zoom = 1.0;
                this.viewport.ScrollOffsetX = 0;
                this.viewport.ScrollOffsetY = 0;
                this.hScrollBar.Value = 0;
                this.vScrollBar.Value = 0;
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_ViewZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Each step multiplies by √2, so two steps double the zoom. Results close to an
                // integer are snapped: from 1 the steps give 1.414, then 2.0000000000000004, which
                // becomes exactly 2, so repeated zooming lands on 2, 4 and 8 instead of drifting.
                // The + 0.1 makes a value just below the integer, such as 1.9999999999999998,
                // truncate to 2. Below 1 there is no snap because (int)zoom is 0.
                if (this.viewport.zoom <= 11.0)
                {
                    this.viewport.zoom *= Math.Sqrt(2.0);
                    if ((int)this.viewport.zoom > 0 && Math.Abs((int)(0.5 + this.viewport.zoom) - this.viewport.zoom) < 1E-05)
                    {
                        this.viewport.zoom = (int)(this.viewport.zoom + 0.1);
                    }
                    // Offsets are scaled from the current bar values. UpdateControls then
                    // recomputes the ranges and rescales the bar values, which feed the offsets
                    // again through ScrollBar_ValueChanged.
                    this.viewport.ScrollOffsetX = (int)(0.5 + Math.Sqrt(2.0) * this.hScrollBar.Value);
                    this.viewport.ScrollOffsetY = (int)(0.5 + Math.Sqrt(2.0) * this.vScrollBar.Value);
                    this.UpdateControls();
                }
            }
            catch
            {
            }
        }

        private void Button_ViewZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Divides by √2 with the same integer snap: 4 gives 2.83 and then exactly 2. The
                // bound is tested before the step, so zoom can go one step below 0.09.
                if (this.viewport.zoom >= 0.09)
                {
                    this.viewport.zoom /= Math.Sqrt(2.0);
                    if ((int)this.viewport.zoom > 0 && Math.Abs((int)(0.5 + this.viewport.zoom) - this.viewport.zoom) < 1E-05)
                    {
                        this.viewport.zoom = (int)(this.viewport.zoom + 0.1);
                    }
                    this.viewport.ScrollOffsetX = (int)(0.5 + Math.Sqrt(2.0) * this.hScrollBar.Value);
                    this.viewport.ScrollOffsetY = (int)(0.5 + Math.Sqrt(2.0) * this.vScrollBar.Value);
                    this.UpdateControls();
                }
            }
            catch
            {
            }
        }

        private void Button_ViewFitToWindow_Click(object sender, EventArgs e)
        {
            try
            {
                // Picks the largest zoom at which the diagram fits the viewport, counting twice
                // _f45bd_() horizontally and twice _f45be_() vertically, capped at 11. Example: a
                // 937×440 viewport, a 1000×400 diagram, _f45bd_() 50 and _f45be_() 20 give
                // min(937/1100, 440/440) ≈ 0.852.
                this.viewport.zoom = Math.Min(11.0, Math.Min((double)this.viewport.Width / (FT_FunctionDiagram.Dsd.current.GetWidth() + 2.0 * FT_FunctionDiagram.Dsd.current._f45bd_()), (double)this.viewport.Height / (FT_FunctionDiagram.Dsd.current.GetHeight() + 2.0 * FT_FunctionDiagram.Dsd.current._f45be_())));
                // The view returns to the origin before UpdateControls recomputes the ranges for
                // the new zoom.
                this.hScrollBar.Value = 0;
                this.vScrollBar.Value = 0;
                this.viewport.ScrollOffsetX = 0;
                this.viewport.ScrollOffsetY = 0;
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_EditMode_Click(object sender, EventArgs e)
        {
            try
            {
                // Edit mode also resets SetCursorMode to 0, as Escape and OK do. The other mode buttons
                // set only the mode.
                FT_FunctionDiagram.Dsd.SetMode(0);
                FT_FunctionDiagram.Dsd.SetCursorMode(0);
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_DrawDiagramCurves_Click(object sender, EventArgs e)
        {
            try
            {
                FT_FunctionDiagram.Dsd.SetMode(1);
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_InsertSignalElements_Click(object sender, EventArgs e)
        {
            try
            {
                // Mode 2. A double click on this button also sets stayInEditMode.
                FT_FunctionDiagram.Dsd.SetMode(2);
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_InsertTextBoxes_Click(object sender, EventArgs e)
        {
            try
            {
                // Mode 9. UpdateModeButtons shows it as the check on the text-box button.
                FT_FunctionDiagram.Dsd.SetMode(9);
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_DrawSignalLinesConnections_Click(object sender, EventArgs e)
        {
            try
            {
                // Mode 4. While the mode is 4 or 2, Form_KeyDown marks the Alt key as handled.
                FT_FunctionDiagram.Dsd.SetMode(4);
                this.UpdateControls();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Edits diagram-wide settings through _c328_. Values come from the diagram when it has a
        /// first row and from Dsd's defaults otherwise, and copies are kept as the old values.
        /// After OK each setting is written back only if it changed and passes its lower bound, so
        /// untouched fields have no effect. If the result would exceed the 4850 width or height
        /// limit, a message is shown and nothing is applied.
        /// </summary>
        private void Button_Properties_Click(object sender, EventArgs e)
        {
            FT_FunctionDiagram.Dsd dsd = FT_FunctionDiagram.Dsd.GetCurrent();
            if (dsd == null) return;
            try
            {
                int fillBrightness = dsd.GetSeparatorSteps();
                int fillBrightness2 = dsd.GetSeparatorStart();
                DsdRow dsdRow = dsd.GetFirstRow();
                Color fillColor = dsd.GetDiagramGridColor();
                int stepCount;
                double stepWidth;
                int enterThreeTables;
                double gridSize;
                double objectSize;
                if (dsdRow != null)
                {
                    // stepCount is floored at 1 so the per-column division cannot divide by zero.
                    // A quotient of 150.5 rounds away from zero to 151.
                    stepCount = Math.Max(1, dsd._f55cf_());
                    stepWidth = Math.Round(dsdRow._f55d1_() / stepCount, MidpointRounding.AwayFromZero);
                    enterThreeTables = dsd._f55c9_();
                    gridSize = dsd._f55cc_();
                    objectSize = dsd.GetRowHeight();
                }
                else
                {
                    stepCount = FT_FunctionDiagram.Dsd.DefaultNumOfDescriptionColumns;
                    stepWidth = Math.Round(FT_FunctionDiagram.Dsd.DefaultDescriptionWidth / stepCount, MidpointRounding.AwayFromZero);
                    enterThreeTables = FT_FunctionDiagram.Dsd.DefaultMaxSteps;
                    gridSize = FT_FunctionDiagram.Dsd.DefaultStepWidth;
                    objectSize = FT_FunctionDiagram.Dsd.DefaultRowHeight;
                }
                // This value is shown one lower than stored and written back one higher through
                // SetMaxSteps. A stored 10 appears as 9, and entering 12 stores 13.
                enterThreeTables--;
                int oldStepCount = stepCount;
                double oldStepWidth = stepWidth;
                double oldObjectSize = objectSize;
                int oldEnterThreeTables = enterThreeTables;
                double oldGridSize = gridSize;
                using (_c328_ dialog = new _c328_(stepCount, stepWidth, enterThreeTables, fillBrightness, fillBrightness2, gridSize, objectSize, fillColor, FT_FunctionDiagram.Dsd.openHelp))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        stepCount = dialog._f5790_;
                        stepWidth = dialog._f5791_;
                        enterThreeTables = dialog._f5792_;
                        gridSize = dialog._f5795_;
                        objectSize = dialog._f5796_;
                        fillColor = dialog._f5797_;
                        fillBrightness = dialog._f5793_;
                        fillBrightness2 = dialog._f5794_;
                        // The width check is stepCount × stepWidth + enterThreeTables × gridSize ≤
                        // 4850. For example 2 × 150 + 9 × 500 = 4800 passes, while 10 × 500
                        // instead gives 5300 and is rejected.
                        if (stepCount * stepWidth + enterThreeTables * gridSize > 4850.0)
                        {
                            FT_FunctionDiagram.Dsd.ShowMessage("DIAG_WIDTH_EXCEEDED");
                        }
                        else
                        {
                            // Height is checked the same way: GetNumOfRows() times the object size must
                            // stay within 4850.
                            if (dsd.GetNumOfRows() * objectSize > 4850.0)
                            {
                                FT_FunctionDiagram.Dsd.ShowMessage("DIAG_HEIGHT_EXCEEDED");
                            }
                            else
                            {
                                // A setting is applied only when it differs from its starting
                                // value and is at least 1, or above 0 for the counts. Integers are
                                // compared exactly and doubles beyond a small tolerance.
                                if (stepCount > 0 && oldStepCount != stepCount)
                                {
                                    dsd._f55d0_(stepCount);
                                }
                                if (objectSize >= 1.0 && Math.Abs(oldObjectSize - objectSize) > 1E-06)
                                {
                                    dsd.SetRowHeight(objectSize);
                                }
                                if (enterThreeTables > 0 && oldEnterThreeTables != enterThreeTables)
                                {
                                    dsd.SetMaxSteps(enterThreeTables + 1);
                                }
                                if (gridSize >= 1.0 && Math.Abs(oldGridSize - gridSize) > 1E-06)
                                {
                                    // When rows exist, the grid size goes to the object returned
                                    // by the first row's _f5688_(); otherwise it goes to the
                                    // diagram itself.
                                    if (dsdRow != null)
                                    {
                                        dsdRow._f5688_()._f55cd_(gridSize);
                                    }
                                    else
                                    {
                                        dsd._f55cd_(gridSize);
                                    }
                                }
                                // The colour is written every time, unlike the other settings.
                                dsd.SetDiagramGridColor(fillColor);
                                // A new column width resets the whole description width to
                                // stepCount × stepWidth, for example 3 × 151 = 453, and
                                // redistributes the columns. A changed count alone goes only
                                // through _f55d0_ above.
                                if (stepWidth >= 1.0 && Math.Abs(oldStepWidth - stepWidth) > 0.0001)
                                {
                                    dsd.SetDescriptionWidth((double)stepCount * stepWidth);
                                    dsd.DistributeDescriptionColumns();
                                }
                                // Negative separator values from the dialog are ignored.
                                if (fillBrightness >= 0)
                                {
                                    dsd.SetSeparatorSteps(fillBrightness);
                                }
                                if (fillBrightness2 >= 0)
                                {
                                    dsd.SetSeparatorStart(fillBrightness2);
                                }
                                // After _f5822_(), the new state is saved as an undo step before
                                // the redraw and the control refresh.
                                dsd._f5822_();
                                FT_FunctionDiagram.Dsd.SaveUndoCopy();
                                this.viewport.Redraw();
                                this.UpdateControls();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens TextFormatDialog, seeded from the first marked object when it is a _c324_ and from
        /// Dsd's static defaults otherwise. On OK the choice becomes the diagram's current text
        /// format. The editor then enters mode 16 with cursor mode 16, which UpdateModeButtons
        /// shows as a checked Format button.
        /// </summary>
        private void Button_Format_Click(object sender, EventArgs e)
        {
            try
            {
                FT_FunctionDiagram.Dsd dsd = FT_FunctionDiagram.Dsd.GetCurrent();
                if (dsd == null) return;
                FT_FunctionDiagram._c324_ element = dsd.GetFirstMarked() as FT_FunctionDiagram._c324_;
                Font textFont;
                Color textColor;
                bool negate;
                HorizontalAlignment hAlign;
                GraphicObject.VerticalAlignment vAlign;
                bool multiLingual;
                if (element != null)
                {
                    int attributes = element._f5727_();
                    textFont = element.GetFont();
                    textColor = element._f5720_();
                    // multiLingual is true only when _f5726_() is negative and the attributes
                    // carry MOUSE_INSIDE.
                    multiLingual = (((element._f5726_() < 0) ? GraphicObject._f5834_(element.GetAttributes(), GraphicObject.MOUSE_INSIDE) : false));
                    hAlign = HorizontalAlignment.Left;
                    // Flags map as read here: A_CENTER gives centre, else A_RIGHT gives right,
                    // else left; J_RIGHT gives vertical centre, else J_LEFT gives bottom, else
                    // top; ABOVE sets negate. A_CENTER wins when both horizontal flags are
                    // present.
                    if (GraphicObject._f5834_(attributes, GraphicObject.A_CENTER))
                    {
                        hAlign = HorizontalAlignment.Center;
                    }
                    else if (GraphicObject._f5834_(attributes, GraphicObject.A_RIGHT))
                    {
                        hAlign = HorizontalAlignment.Right;
                    }
                    vAlign = GraphicObject.VerticalAlignment.Top;
                    if (GraphicObject._f5834_(attributes, GraphicObject.J_RIGHT))
                    {
                        vAlign = GraphicObject.VerticalAlignment.Center;
                    }
                    else if (GraphicObject._f5834_(attributes, GraphicObject.J_LEFT))
                    {
                        vAlign = GraphicObject.VerticalAlignment.Bottom;
                    }
                    negate = GraphicObject._f5834_(attributes, GraphicObject.ABOVE);
                }
                else
                {
                    textFont = FT_FunctionDiagram.Dsd.default_font;
                    textColor = FT_FunctionDiagram.Dsd.DefaultFontColor;
                    multiLingual = FT_FunctionDiagram.Dsd.DefaultFormatTexts;
                    hAlign = FT_FunctionDiagram.Dsd.DefaultHorizontalAlignment;
                    vAlign = FT_FunctionDiagram.Dsd.DefaultVerticalAlignment;
                    negate = FT_FunctionDiagram.Dsd.DefaultTextWrap;
                }
                using (TextFormatDialog dialog = new TextFormatDialog(textFont, textColor, multiLingual, hAlign, vAlign, negate, FT_FunctionDiagram.Dsd.openHelp))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog's font passes through SHARED_RESOURCES.GetFont before it is
                        // stored. DrawFrame feeds currentFormatTexts and Negate feeds
                        // currentTextWrap.
                        dsd.currentFont = GraphicObject.SHARED_RESOURCES.GetFont(dialog.TextFont);
                        dsd.currentFontColor = dialog.TextColor;
                        dsd.currentFormatTexts = dialog.DrawFrame;
                        dsd.currentHorizontalAlignment = dialog.HAlign;
                        dsd.currentVerticalAlignment = dialog.VAlign;
                        dsd.currentTextWrap = dialog.Negate;
                        // When UseAsDefault is set, the chosen format also becomes the static default.
                        // That default is what this dialog starts from the next time no _c324_
                        // element is selected.
                        if (dialog.UseAsDefault)
                        {
                            FT_FunctionDiagram.Dsd.default_font = dsd.currentFont;
                            FT_FunctionDiagram.Dsd.DefaultFontColor = dsd.currentFontColor;
                            FT_FunctionDiagram.Dsd.DefaultFormatTexts = dsd.currentFormatTexts;
                            FT_FunctionDiagram.Dsd.DefaultHorizontalAlignment = dsd.currentHorizontalAlignment;
                            FT_FunctionDiagram.Dsd.DefaultVerticalAlignment = dsd.currentVerticalAlignment;
                            FT_FunctionDiagram.Dsd.DefaultTextWrap = dsd.currentTextWrap;
                            FT_FunctionDiagram.Dsd.SaveUndoCopy();
                        }
                        FT_FunctionDiagram.Dsd.SetMode(16);
                        FT_FunctionDiagram.Dsd.SetCursorMode(16);
                        this.UpdateControls();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This returns true without asking when isUnmodified is already set. A Yes answer sets the
        /// flag, so the question is asked at most once. "No" is the default button.
        /// </summary>
        private bool ConfirmDiscardChanges()
        {
            if (FT_FunctionDiagram.Dsd.isUnmodified)
            {
                return true;
            }
            string text;
            // A missing translation shows the key itself as the question.
            if (!tildeTextDic.TryGetValue("~QuestionDiscardChanges?", out text))
            {
                text = "~QuestionDiscardChanges?";
            }
            
            if (MessageBox.Show(text, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                FT_FunctionDiagram.Dsd.isUnmodified = true;
                return true;
            }
            return false;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                FT_FunctionDiagram.Dsd dsd = FT_FunctionDiagram.Dsd.GetCurrent();
                // The stream is written only when it accepts writes. Before saving, the mode is
                // reset with SetMode(0) and SetCursorMode(0).
                if (dsd != null && this.diagramStream.CanWrite)
                {
                    // _f5836_() runs before the mode reset and the serialization.
                    dsd._f5836_();
                    FT_FunctionDiagram.Dsd.SetMode(0);
                    FT_FunctionDiagram.Dsd.SetCursorMode(0);
                    string text = dsd.ToFluidtoolsXml().ToString();
                    // Truncating first means a shorter new text leaves none of the old bytes
                    // behind: 500 old bytes replaced by 300 new ones leave a 300-byte stream.
                    // GetByteCount gives the same length as the array from GetBytes.
                    this.diagramStream.SetLength(0L);
                    this.diagramStream.Write(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                }
            }
            catch
            {
            }
            // The dialog closes with OK even if writing failed. The isUnmodified flag is set so
            // FormClosing does not ask about discarding.
            FT_FunctionDiagram.Dsd.isUnmodified = true;
            DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Closes only when nothing was modified or the discard question is answered Yes. A No
            // keeps the editor open.
            try
            {
                if (this.ConfirmDiscardChanges())
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch
            {
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only closes the user starts, and that have not already ended with OK, are
                // checked; a No cancels the close. A Yes sets isUnmodified, so a close that
                // follows Cancel does not ask a second time.
                if (DialogResult != DialogResult.OK && e.CloseReason == CloseReason.UserClosing)
                {
                    if (this.ConfirmDiscardChanges())
                    {
                        DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch
            {
            }
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // When a help callback was supplied, it receives the topic "dsd".
                FT_FunctionDiagram.Dsd.openHelp?.Invoke("dsd");
            }
            catch
            {
            }
        }

        /// <summary>
        /// KeyPreview is set, so these keys reach the form before the focused control. Ctrl, Shift
        /// and Alt start dragging, moving and creating on GraphicObject, and Form_KeyUp stops them.
        /// The modifier checks run independently, while Delete, Escape and Home exclude each other.
        /// </summary>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.ControlKey)
                {
                    GraphicObject.StartDragging();
                }
                if (e.KeyCode == Keys.ShiftKey)
                {
                    GraphicObject.StartMoving();
                }
                if (e.KeyCode == Keys.Menu)
                {
                    // Menu is the Alt key. The event is swallowed while GetMode() is 4 or 2.
                    if (FT_FunctionDiagram.Dsd.GetMode() == 4 || FT_FunctionDiagram.Dsd.GetMode() == 2)
                    {
                        e.Handled = true;
                    }
                    GraphicObject.StartCreating();
                }
                if (e.KeyCode == Keys.Delete)
                {
                    // The root object handles the delete; the view is then redrawn and the toolbar
                    // re-derived.
                    viewport.RootObject.OnDeleteKey();
                    viewport.Redraw();
                    UpdateControls();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    // Escape returns to mode 0 and cursor mode 0 and passes the key to the root
                    // object's OnEscapeKey. It then calls the root's _f5822_() before redrawing.
                    FT_FunctionDiagram.Dsd.SetMode(0);
                    FT_FunctionDiagram.Dsd.SetCursorMode(0);
                    viewport.RootObject.OnEscapeKey();
                    viewport.RootObject._f5822_();
                    viewport.Redraw();
                    UpdateControls();
                }
                else if (e.KeyCode == Keys.Home)
                {
                    // Home acts like the no-zoom button; that handler does not use its sender or
                    // event arguments.
                    this.Button_ViewNoZoom_Click(null, null);
                }
            }
            catch
            {
            }
        }

        private void Form_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Each key release ends what the matching press began in Form_KeyDown.
                if (e.KeyCode == Keys.ControlKey)
                {
                    GraphicObject.StopDragging();
                }
                if (e.KeyCode == Keys.ShiftKey)
                {
                    GraphicObject.StopMoving();
                }
                if (e.KeyCode == Keys.Menu)
                {
                    GraphicObject.StopCreating();
                }
            }
            catch
            {
            }
        }

        private void Button_Undo_Click(object sender, EventArgs e)
        {
            try
            {
                Dsd.Undo();
                // Undo and Redo rebind the viewport to current before refreshing, so it always
                // shows the diagram they produced.
                viewport.ShowDiagram(FT_FunctionDiagram.Dsd.current);
                // UpdateControls re-evaluates CanUndo and CanRedo, so the buttons follow the
                // position in the history.
                UpdateControls();
                viewport.Redraw();
            }
            catch
            {
            }
        }

        private void Button_Redo_Click(object sender, EventArgs e)
        {
            try
            {
                Dsd.Redo();
                viewport.ShowDiagram(FT_FunctionDiagram.Dsd.current);
                UpdateControls();
                viewport.Redraw();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the file's content as a MemoryStream, decompressed when IsGZipCompressed reports
        /// gzip. A missing file, or any read or decompression error, returns null. The returned
        /// stream's position is left at its end, and ReadDsd rewinds before reading.
        /// </summary>
        public static MemoryStream LoadFileToStream(string filename)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    if (fileStream.IsGZipCompressed())
                    {
                        using (System.IO.Compression.GZipStream gzipStream = new System.IO.Compression.GZipStream(fileStream, System.IO.Compression.CompressionMode.Decompress, false))
                        {
                            gzipStream.CopyTo(memoryStream);
                        }
                    }
                    else
                    {
                        // Plain content is read through a new FileStream, which starts at the
                        // first byte whatever the outer stream's position is after the gzip check.
                        using (FileStream plainFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                        {
                            plainFileStream.CopyTo(memoryStream);
                        }
                    }
                }
                return memoryStream;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Decodes the stream as UTF-8 and picks the parser: text containing "&lt;dsd" goes to
        /// Dsd.Read, anything else to ReadLegacyDsd. Any exception, including a null stream, yields
        /// null. LastSignalType is set to 16 after every attempt, successful or not.
        /// </summary>
        private static Dsd ReadDsd(MemoryStream stream)
        {
            Dsd dsd = null;
            try
            {
                stream.Position = 0L;
                string xml = Encoding.UTF8.GetString(stream.ToArray());
                int dsdIndex = xml.IndexOf("<dsd");
                if (dsdIndex >= 0 && dsdIndex < 2147483647)
                {
                    // The greedy single-line match runs from the first "<dsd " to the last
                    // "</dsd>" and drops any text around them. If it fails, for example when the
                    // tag has no space after "<dsd", the whole text goes to Dsd.Read.
                    Match match = Regex.Match(xml, "<dsd .*</dsd>", RegexOptions.Singleline);
                    if (match.Success)
                    {
                        xml = match.Value;
                    }
                    dsd = Dsd.Read(xml);
                }
                else
                {
                    dsd = FunctionDiagramEditorForm.ReadLegacyDsd(xml);
                }
            }
            catch
            {
            }
            DiagramSignal.LastSignalType = 16;
            return dsd;
        }

        /// <summary>
        /// The greedy match keeps everything from the first BEGINDSD to the last ENDDSD inclusive.
        /// Splitting with an empty separator array splits on white space, and the tokens go to
        /// Dsd._f5615_. Without both markers the result is null.
        /// </summary>
        private static Dsd ReadLegacyDsd(string content)
        {
            Match match = Regex.Match(content, "BEGINDSD.*ENDDSD", RegexOptions.Singleline);
            if (match.Success)
            {
                content = match.Value;
                return Dsd._f5615_(content.Split(new char[0]));
            }
            return null;
        }

        private void Button_AddRow_Click(object sender, EventArgs e)
        {
            try
            {
                // AddRow(true) here and AddRow(false) for Insert Row are the only difference
                // between the two handlers.
                FT_FunctionDiagram.Dsd.GetCurrent().AddRow(true);
                this.viewport.Redraw();
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_CopyRow_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the diagram's selected row; UpdateRowButtons enables this button only
                // when a row is selected.
                FT_FunctionDiagram.Dsd.GetCurrent().DuplicateRow();
                this.viewport.Redraw();
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_InsertRow_Click(object sender, EventArgs e)
        {
            try
            {
                FT_FunctionDiagram.Dsd.GetCurrent().AddRow(false);
                this.viewport.Redraw();
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_DeleteRow_Click(object sender, EventArgs e)
        {
            try
            {
                // UpdateRowButtons enables Delete only with a selected row and more than one row.
                FT_FunctionDiagram.Dsd.GetCurrent().DeleteRow();
                this.viewport.Redraw();
                this.UpdateControls();
            }
            catch
            {
            }
        }

        private void Button_RowUp_Click(object sender, EventArgs e)
        {
            try
            {
                // The view and toolbar are refreshed only when SwapRows reports success.
                DsdRow dsdRow = FT_FunctionDiagram.Dsd.GetCurrent()?.GetSelectedRow();
                if (dsdRow != null)
                {
                    int row = dsdRow.GetRowIndex();
                    if (FT_FunctionDiagram.Dsd.GetCurrent().SwapRows(row, row - 1))
                    {
                        this.viewport.Redraw();
                        this.UpdateControls();
                    }
                }
            }
            catch
            {
            }
        }

        private void Button_RowDown_Click(object sender, EventArgs e)
        {
            try
            {
                DsdRow dsdRow = FT_FunctionDiagram.Dsd.GetCurrent()?.GetSelectedRow();
                if (dsdRow != null)
                {
                    int row = dsdRow.GetRowIndex();
                    // Down swaps with row + 1; the last row's Down button is disabled by
                    // UpdateRowButtons.
                    if (FT_FunctionDiagram.Dsd.GetCurrent().SwapRows(row, row + 1))
                    {
                        this.viewport.Redraw();
                        this.UpdateControls();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets Visible off and on again when the drop-down closes; the selection is not touched.
        /// </summary>
        private void LayerComboBox_DropDownClosed(object sender, EventArgs e)
        {
            this.layerComboBox.Visible = false;
            this.layerComboBox.Visible = true;
        }

        /// <summary>
        /// Builds a range prompt. A translation may use {0}/{1} or #Min#/#Max# as placeholders; the
        /// first pair is rewritten to the second before substitution. The numbers use the invariant
        /// culture, so min 0.5, max 10 and format "g" give "between 0.5 and 10." with a decimal
        /// point.
        /// </summary>
        public string GetEnterNumericValueMessage(double min, double max, string format = "g")
        {
            string text;
            if (!tildeTextDic.TryGetValue("~MessagePleaseEnterNumericValueBetween", out text))
            {
                text = "Please enter a numeric value between #Min# and #Max#.";
            }
            text = text.Replace("{0}", "#Min#");
            text = text.Replace("{1}", "#Max#");
            text = text.Replace("#Min#", min.ToString(format, CultureInfo.InvariantCulture));
            return text.Replace("#Max#", max.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The Open button is hidden in the designer layout. A loaded file is shown with a fresh
        /// undo history and counts as unmodified. If loading or parsing fails, ReadDsd returns
        /// null, even for a null stream, and the current diagram stays.
        /// </summary>
        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Fluidtools 5/6 circuit (*.circ)|*.circ|FluidSIM 4 uncompressed file (*.ct)|*.ct|Fluidtools 6 XML (*.xml)|*.xml";
                openFileDialog.Multiselect = false;
                openFileDialog.Title = "Select FluidSIM 5 circ file";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Dsd dsd = null;
                    using (MemoryStream ms = FunctionDiagramEditorForm.LoadFileToStream(openFileDialog.FileName))
                    {
                        dsd = FunctionDiagramEditorForm.ReadDsd(ms);
                    }
                    if (dsd != null)
                    {
                        viewport.ShowDiagram(dsd);
                        FT_FunctionDiagram.Dsd.ResetUndo();
                        viewport.Redraw();
                        messageLabel.Text = "";
                        FT_FunctionDiagram.Dsd.isUnmodified = true;
                    }
                }
            }
        }

        /// <summary>
        /// The Save button is also hidden in the designer layout. It runs the same _f5836_() and
        /// mode reset as OK and writes Fluidtools XML to the chosen file. The unmodified flag is
        /// set only after Save returns without throwing.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                Dsd dsd = FT_FunctionDiagram.Dsd.GetCurrent();
                if (dsd != null)
                {
                    dsd._f5836_();
                    FT_FunctionDiagram.Dsd.SetMode(0);
                    FT_FunctionDiagram.Dsd.SetCursorMode(0);
                    UpdateControls();
                    using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.Filter = "Fluidtools 6 circuit (*.circ)|*.circ";
                        saveFileDialog.Title = "Fluidtools 6 circ file";
                        if (saveFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                        {
                            dsd.ToFluidtoolsXml().Save(saveFileDialog.FileName);
                            FT_FunctionDiagram.Dsd.isUnmodified = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When there is no current diagram, the user sees the translated error text, or its key if
        /// the translation is missing.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                if (FT_FunctionDiagram.Dsd.GetCurrent() == null)
                {
                    string text;
                    if (!tildeTextDic.TryGetValue("~MessageErrorOccurred", out text))
                    {
                        text = "~MessageErrorOccurred";
                    }
                    MessageBox.Show(text, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Steps one SmallChange and clamps the result to 0..Maximum. Example: value 20 with
        /// SmallChange 46, scrolling up, gives max(0, −26) = 0. Setting Value fires
        /// ScrollBar_ValueChanged, which moves and redraws the view.
        /// </summary>
        public void Scroll(bool horizontal, bool downOrRight)
        {
            if (horizontal)
            {
                int value = (downOrRight ? hScrollBar.SmallChange : (-hScrollBar.SmallChange));
                hScrollBar.Value = Math.Max(0, Math.Min(hScrollBar.Maximum, hScrollBar.Value + value));
            }
            else
            {
                int value2 = (downOrRight ? vScrollBar.SmallChange : (-vScrollBar.SmallChange));
                vScrollBar.Value = Math.Max(0, Math.Min(vScrollBar.Maximum, vScrollBar.Value + value2));
            }
        }

        /// <summary>
        /// Zooms one √2 step while keeping the point (x, y) at the same place in the window.
        /// offsetX is the point's distance from the window edge. Example: scroll value 100 and x
        /// 400 give an offset of 300; zooming in turns x into 565.7, the new value is 265, and the
        /// point stays 300 pixels from the edge.
        /// </summary>
        public void Zoom(bool zoomIn, double x, double y)
        {
            Dsd dsd = Dsd.GetCurrent();
            if (dsd == null)
            {
                return;
            }
            double offsetX = x - (double)hScrollBar.Value;
            double offsetY = y - (double)vScrollBar.Value;
            if (zoomIn)
            {
                if (viewport.zoom > MaxZoom)
                {
                    return;
                }
                viewport.zoom *= Math.Sqrt(2.0);
                if ((int)viewport.zoom > 0 && Math.Abs((double)(int)(0.5 + viewport.zoom) - viewport.zoom) < 1E-05)
                {
                    viewport.zoom = (int)(viewport.zoom + 0.1);
                }
                x *= Math.Sqrt(2.0);
                y *= Math.Sqrt(2.0);
            }
            else
            {
                if (viewport.zoom < MinZoom)
                {
                    return;
                }
                viewport.zoom /= Math.Sqrt(2.0);
                if ((int)viewport.zoom > 0 && Math.Abs((double)(int)(0.5 + viewport.zoom) - viewport.zoom) < 1E-05)
                {
                    viewport.zoom = (int)(viewport.zoom + 0.1);
                }
                x /= Math.Sqrt(2.0);
                y /= Math.Sqrt(2.0);
            }
            // Redraw is held off while both bars move. The maxima are recomputed first, with the
            // same formula as UpdateScrollBars, so the new values are clamped to the new range.
            // UpdateControls is not called here.
            refreshOnScroll = false;
            hScrollBar.Maximum = (int)Math.Max(1.0, (double)(hScrollBar.LargeChange + 1) + GraphicObjectPanel.DpiScale * viewport.zoom * (4850.0 + 2.0 * (double)dsd._f45bd_()) - (double)viewport.Width);
            vScrollBar.Maximum = (int)Math.Max(1.0, (double)(vScrollBar.LargeChange + 1) + GraphicObjectPanel.DpiScale * viewport.zoom * (4850.0 + 2.0 * (double)dsd._f45be_()) - (double)viewport.Height);
            hScrollBar.Value = Math.Max(0, Math.Min(hScrollBar.Maximum, (int)(x - offsetX)));
            vScrollBar.Value = Math.Max(0, Math.Min(vScrollBar.Maximum, (int)(y - offsetY)));
            refreshOnScroll = true;
            viewport.Redraw();
        }

        /// <summary>
        /// When IsDragging holds and IsMoving does not, the wheel does nothing in this handler.
        /// </summary>
        private void Form_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // Wheel scrolling is horizontal when IsMoving() holds, and vertical unless
                // IsDragging() holds. A negative delta moves down or right.
                if (GraphicObject.IsMoving())
                {
                    Scroll(horizontal: true, e.Delta <= 0);
                }
                else if (!GraphicObject.IsDragging())
                {
                    Scroll(horizontal: false, e.Delta <= 0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds horizontal tilt-wheel scrolling; 526 is WM_MOUSEHWHEEL. The base handler runs
        /// first, and only messages for this form's own handle are considered. The signed high word
        /// of WParam is the delta. Only a full notch of at least 120 (WHEEL_DELTA) either way
        /// scrolls, positive meaning right, and Result is set to 1 for every such message.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            try
            {
                if (m.HWnd != Handle) return;
            }
            catch
            {
            }
            try
            {
                if (m.Msg == 526)
                {
                    int delta = (short)Win32Interop.HIWORD(m.WParam);
                    if (delta <= -120 || delta >= 120)
                    {
                        Scroll(horizontal: true, delta >= 0);
                    }
                    m.Result = (IntPtr)1;
                }
            }
            catch
            {
            }
        }

        private void Button_InsertSignalElements_DoubleClick(object sender, EventArgs e)
        {
            // A double click sets stayInEditMode for both insert modes.
            FT_FunctionDiagram.Dsd.stayInEditMode = true;
        }

        /// <summary>
        /// Sets the same flag as the signal-element double click; it sets the flag rather than
        /// toggling it.
        /// </summary>
        private void Button_InsertTextBoxes_DoubleClick(object sender, EventArgs e)
        {
            FT_FunctionDiagram.Dsd.stayInEditMode = true;
        }

        /// <summary>
        /// Designer layout: a toolbar with the mode, row, view, undo and property items, a 2×2
        /// table holding the viewport and both scroll bars, and a bottom row with the message label
        /// and the Open, Save, OK, Cancel and Help buttons. Captions are ~keys that the constructor
        /// translates afterwards. Open, Save and the label start hidden; no-zoom, Undo and Redo
        /// start disabled, and Edit mode starts checked. KeyPreview routes keys to the form, and
        /// MinimumSize 1000×600 is what SetBoundsCore enforces.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(FunctionDiagramEditorForm));
            this.toolStrip = new ToolStrip();
            this.Button_EditMode = new ToolStripButton();
            this.Button_DrawDiagramCurves = new ToolStripButton();
            this.Button_InsertSignalElements = new ToolStripButton();
            this.Button_InsertTextBoxes = new ToolStripButton();
            this.Button_DrawSignalLinesConnections = new ToolStripButton();
            this.Button_AddRow = new ToolStripButton();
            this.Button_CopyRow = new ToolStripButton();
            this.Button_InsertRow = new ToolStripButton();
            this.Button_DeleteRow = new ToolStripButton();
            this.Button_RowUp = new ToolStripButton();
            this.Button_RowDown = new ToolStripButton();
            this.Button_ViewNoZoom = new ToolStripButton();
            this.Button_ViewFitToWindow = new ToolStripButton();
            this.Button_ViewZoomIn = new ToolStripButton();
            this.Button_ViewZoomOut = new ToolStripButton();
            this.Button_Undo = new ToolStripButton();
            this.Button_Redo = new ToolStripButton();
            this.Button_Properties = new ToolStripButton();
            this.Button_Format = new ToolStripButton();
            this.layerComboBox = new ToolStripComboBox();
            this.viewTableLayoutPanel = new TableLayoutPanel();
            this.viewport = new GraphicObjectPanel();
            this.hScrollBar = new HScrollBar();
            this.vScrollBar = new VScrollBar();
            this.buttonTableLayoutPanel = new TableLayoutPanel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonHelp = new Button();
            this.messageLabel = new Label();
            this.buttonOpen = new Button();
            this.buttonSave = new Button();
            this.toolStrip.SuspendLayout();
            this.viewTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.ImageScalingSize = new Size(32, 32);
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.Button_EditMode,
                this.Button_DrawDiagramCurves,
                this.Button_InsertSignalElements,
                this.Button_InsertTextBoxes,
                this.Button_DrawSignalLinesConnections,
                this.Button_AddRow,
                this.Button_CopyRow,
                this.Button_InsertRow,
                this.Button_DeleteRow,
                this.Button_RowUp,
                this.Button_RowDown,
                this.Button_ViewNoZoom,
                this.Button_ViewFitToWindow,
                this.Button_ViewZoomIn,
                this.Button_ViewZoomOut,
                this.Button_Undo,
                this.Button_Redo,
                this.Button_Properties,
                this.Button_Format,
                this.layerComboBox});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = ToolStripRenderMode.System;
            this.toolStrip.Size = new Size(984, 43);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip";
            // 
            // Button_EditMode
            // 
            this.Button_EditMode.AutoSize = false;
            this.Button_EditMode.Checked = true;
            this.Button_EditMode.CheckOnClick = true;
            this.Button_EditMode.CheckState = CheckState.Checked;
            this.Button_EditMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_EditMode.Image = (Image)resources.GetObject("Button_EditMode.Image");
            this.Button_EditMode.ImageTransparentColor = Color.Magenta;
            this.Button_EditMode.Name = "Button_EditMode";
            this.Button_EditMode.Size = new Size(36, 40);
            this.Button_EditMode.ToolTipText = "~ToolTipDSDEditMode";
            this.Button_EditMode.Click += new EventHandler(this.Button_EditMode_Click);
            // 
            // Button_DrawDiagramCurves
            // 
            this.Button_DrawDiagramCurves.AutoSize = false;
            this.Button_DrawDiagramCurves.CheckOnClick = true;
            this.Button_DrawDiagramCurves.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_DrawDiagramCurves.Image = (Image)resources.GetObject("Button_DrawDiagramCurves.Image");
            this.Button_DrawDiagramCurves.ImageTransparentColor = Color.Magenta;
            this.Button_DrawDiagramCurves.Name = "Button_DrawDiagramCurves";
            this.Button_DrawDiagramCurves.Size = new Size(36, 40);
            this.Button_DrawDiagramCurves.ToolTipText = "~ItemDrawDiagramCurves";
            this.Button_DrawDiagramCurves.Click += new EventHandler(this.Button_DrawDiagramCurves_Click);
            // 
            // Button_InsertSignalElements
            // 
            this.Button_InsertSignalElements.AutoSize = false;
            this.Button_InsertSignalElements.CheckOnClick = true;
            this.Button_InsertSignalElements.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_InsertSignalElements.DoubleClickEnabled = true;
            this.Button_InsertSignalElements.Image = (Image)resources.GetObject("Button_InsertSignalElements.Image");
            this.Button_InsertSignalElements.ImageTransparentColor = Color.Magenta;
            this.Button_InsertSignalElements.Name = "Button_InsertSignalElements";
            this.Button_InsertSignalElements.Size = new Size(36, 40);
            this.Button_InsertSignalElements.ToolTipText = "~ItemInsertSignalElements";
            this.Button_InsertSignalElements.Click += new EventHandler(this.Button_InsertSignalElements_Click);
            this.Button_InsertSignalElements.DoubleClick += new EventHandler(this.Button_InsertSignalElements_DoubleClick);
            // 
            // Button_InsertTextBoxes
            // 
            this.Button_InsertTextBoxes.AutoSize = false;
            this.Button_InsertTextBoxes.CheckOnClick = true;
            this.Button_InsertTextBoxes.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_InsertTextBoxes.DoubleClickEnabled = true;
            this.Button_InsertTextBoxes.Image = (Image)resources.GetObject("Button_InsertTextBoxes.Image");
            this.Button_InsertTextBoxes.ImageTransparentColor = Color.Magenta;
            this.Button_InsertTextBoxes.Name = "Button_InsertTextBoxes";
            this.Button_InsertTextBoxes.Size = new Size(36, 40);
            this.Button_InsertTextBoxes.ToolTipText = "~ItemInsertTextBoxes";
            this.Button_InsertTextBoxes.Click += new EventHandler(this.Button_InsertTextBoxes_Click);
            this.Button_InsertTextBoxes.DoubleClick += new EventHandler(this.Button_InsertTextBoxes_DoubleClick);
            // 
            // Button_DrawSignalLinesConnections
            // 
            this.Button_DrawSignalLinesConnections.AutoSize = false;
            this.Button_DrawSignalLinesConnections.CheckOnClick = true;
            this.Button_DrawSignalLinesConnections.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_DrawSignalLinesConnections.Image = (Image)resources.GetObject("Button_DrawSignalLinesConnections.Image");
            this.Button_DrawSignalLinesConnections.ImageTransparentColor = Color.Magenta;
            this.Button_DrawSignalLinesConnections.Name = "Button_DrawSignalLinesConnections";
            this.Button_DrawSignalLinesConnections.Size = new Size(36, 40);
            this.Button_DrawSignalLinesConnections.ToolTipText = "~ItemDrawSignalLinesConnections";
            this.Button_DrawSignalLinesConnections.Click += new EventHandler(this.Button_DrawSignalLinesConnections_Click);
            // 
            // Button_AddRow
            // 
            this.Button_AddRow.AutoSize = false;
            this.Button_AddRow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_AddRow.Image = (Image)resources.GetObject("Button_AddRow.Image");
            this.Button_AddRow.ImageTransparentColor = Color.Magenta;
            this.Button_AddRow.Name = "Button_AddRow";
            this.Button_AddRow.Size = new Size(36, 40);
            this.Button_AddRow.ToolTipText = "~ItemAddRow";
            this.Button_AddRow.Click += new EventHandler(this.Button_AddRow_Click);
            // 
            // Button_CopyRow
            // 
            this.Button_CopyRow.AutoSize = false;
            this.Button_CopyRow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_CopyRow.Image = (Image)resources.GetObject("Button_CopyRow.Image");
            this.Button_CopyRow.ImageTransparentColor = Color.Magenta;
            this.Button_CopyRow.Name = "Button_CopyRow";
            this.Button_CopyRow.Size = new Size(36, 40);
            this.Button_CopyRow.ToolTipText = "~ItemCopyRow";
            this.Button_CopyRow.Click += new EventHandler(this.Button_CopyRow_Click);
            // 
            // Button_InsertRow
            // 
            this.Button_InsertRow.AutoSize = false;
            this.Button_InsertRow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_InsertRow.Image = (Image)resources.GetObject("Button_InsertRow.Image");
            this.Button_InsertRow.ImageTransparentColor = Color.Magenta;
            this.Button_InsertRow.Name = "Button_InsertRow";
            this.Button_InsertRow.Size = new Size(36, 40);
            this.Button_InsertRow.ToolTipText = "~ItemInsertRow";
            this.Button_InsertRow.Click += new EventHandler(this.Button_InsertRow_Click);
            // 
            // Button_DeleteRow
            // 
            this.Button_DeleteRow.AutoSize = false;
            this.Button_DeleteRow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_DeleteRow.Image = (Image)resources.GetObject("Button_DeleteRow.Image");
            this.Button_DeleteRow.ImageTransparentColor = Color.Magenta;
            this.Button_DeleteRow.Name = "Button_DeleteRow";
            this.Button_DeleteRow.Size = new Size(36, 40);
            this.Button_DeleteRow.ToolTipText = "~ItemDeleteRow";
            this.Button_DeleteRow.Click += new EventHandler(this.Button_DeleteRow_Click);
            // 
            // Button_RowUp
            // 
            this.Button_RowUp.AutoSize = false;
            this.Button_RowUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_RowUp.Image = (Image)resources.GetObject("Button_RowUp.Image");
            this.Button_RowUp.ImageTransparentColor = Color.Magenta;
            this.Button_RowUp.Name = "Button_RowUp";
            this.Button_RowUp.Size = new Size(36, 40);
            this.Button_RowUp.ToolTipText = "~ItemRowUp";
            this.Button_RowUp.Click += new EventHandler(this.Button_RowUp_Click);
            // 
            // Button_RowDown
            // 
            this.Button_RowDown.AutoSize = false;
            this.Button_RowDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_RowDown.Image = (Image)resources.GetObject("Button_RowDown.Image");
            this.Button_RowDown.ImageTransparentColor = Color.Magenta;
            this.Button_RowDown.Name = "Button_RowDown";
            this.Button_RowDown.Size = new Size(36, 40);
            this.Button_RowDown.ToolTipText = "~ItemRowDown";
            this.Button_RowDown.Click += new EventHandler(this.Button_RowDown_Click);
            // 
            // Button_ViewNoZoom
            // 
            this.Button_ViewNoZoom.AutoSize = false;
            this.Button_ViewNoZoom.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_ViewNoZoom.Enabled = false;
            this.Button_ViewNoZoom.Image = (Image)resources.GetObject("Button_ViewNoZoom.Image");
            this.Button_ViewNoZoom.ImageTransparentColor = Color.Magenta;
            this.Button_ViewNoZoom.Name = "Button_ViewNoZoom";
            this.Button_ViewNoZoom.Size = new Size(36, 40);
            this.Button_ViewNoZoom.ToolTipText = "~MenuItemViewNoZoom";
            this.Button_ViewNoZoom.Click += new EventHandler(this.Button_ViewNoZoom_Click);
            // 
            // Button_ViewFitToWindow
            // 
            this.Button_ViewFitToWindow.AutoSize = false;
            this.Button_ViewFitToWindow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_ViewFitToWindow.Image = (Image)resources.GetObject("Button_ViewFitToWindow.Image");
            this.Button_ViewFitToWindow.ImageTransparentColor = Color.Magenta;
            this.Button_ViewFitToWindow.Name = "Button_ViewFitToWindow";
            this.Button_ViewFitToWindow.Size = new Size(36, 40);
            this.Button_ViewFitToWindow.ToolTipText = "~MenuItemViewFitToWindow";
            this.Button_ViewFitToWindow.Click += new EventHandler(this.Button_ViewFitToWindow_Click);
            // 
            // Button_ViewZoomIn
            // 
            this.Button_ViewZoomIn.AutoSize = false;
            this.Button_ViewZoomIn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_ViewZoomIn.Image = (Image)resources.GetObject("Button_ViewZoomIn.Image");
            this.Button_ViewZoomIn.ImageTransparentColor = Color.Magenta;
            this.Button_ViewZoomIn.Name = "Button_ViewZoomIn";
            this.Button_ViewZoomIn.Size = new Size(36, 40);
            this.Button_ViewZoomIn.ToolTipText = "~MenuItemViewZoomIn";
            this.Button_ViewZoomIn.Click += new EventHandler(this.Button_ViewZoomIn_Click);
            // 
            // Button_ViewZoomOut
            // 
            this.Button_ViewZoomOut.AutoSize = false;
            this.Button_ViewZoomOut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_ViewZoomOut.Image = (Image)resources.GetObject("Button_ViewZoomOut.Image");
            this.Button_ViewZoomOut.ImageTransparentColor = Color.Magenta;
            this.Button_ViewZoomOut.Name = "Button_ViewZoomOut";
            this.Button_ViewZoomOut.Size = new Size(36, 40);
            this.Button_ViewZoomOut.ToolTipText = "~MenuItemViewZoomOut";
            this.Button_ViewZoomOut.Click += new EventHandler(this.Button_ViewZoomOut_Click);
            // 
            // Button_Undo
            // 
            this.Button_Undo.AutoSize = false;
            this.Button_Undo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_Undo.Enabled = false;
            this.Button_Undo.Image = (Image)resources.GetObject("Button_Undo.Image");
            this.Button_Undo.ImageTransparentColor = Color.Magenta;
            this.Button_Undo.Name = "Button_Undo";
            this.Button_Undo.Size = new Size(36, 40);
            this.Button_Undo.ToolTipText = "~MenuItemUndo";
            this.Button_Undo.Click += new EventHandler(this.Button_Undo_Click);
            // 
            // Button_Redo
            // 
            this.Button_Redo.AutoSize = false;
            this.Button_Redo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_Redo.Enabled = false;
            this.Button_Redo.Image = (Image)resources.GetObject("Button_Redo.Image");
            this.Button_Redo.ImageTransparentColor = Color.Magenta;
            this.Button_Redo.Name = "Button_Redo";
            this.Button_Redo.Size = new Size(36, 40);
            this.Button_Redo.ToolTipText = "~MenuItemRedo";
            this.Button_Redo.Click += new EventHandler(this.Button_Redo_Click);
            // 
            // Button_Properties
            // 
            this.Button_Properties.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.Button_Properties.Image = (Image)resources.GetObject("Button_Properties.Image");
            this.Button_Properties.ImageTransparentColor = Color.Magenta;
            this.Button_Properties.Name = "Button_Properties";
            this.Button_Properties.Size = new Size(108, 40);
            this.Button_Properties.Text = "~ButtonProperties";
            this.Button_Properties.ToolTipText = "~ButtonProperties";
            this.Button_Properties.Click += new EventHandler(this.Button_Properties_Click);
            // 
            // Button_Format
            // 
            this.Button_Format.AutoSize = false;
            this.Button_Format.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Button_Format.Image = (Image)resources.GetObject("Button_Format.Image");
            this.Button_Format.ImageTransparentColor = Color.Magenta;
            this.Button_Format.Name = "Button_Format";
            this.Button_Format.Size = new Size(36, 40);
            this.Button_Format.ToolTipText = "~MenuItemFormat";
            this.Button_Format.Click += new EventHandler(this.Button_Format_Click);
            // 
            // layerComboBox
            // 
            this.layerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.layerComboBox.Name = "layerComboBox";
            this.layerComboBox.Size = new Size(120, 43);
            this.layerComboBox.DropDownClosed += new EventHandler(this.LayerComboBox_DropDownClosed);
            // 
            // viewTableLayoutPanel
            // 
            this.viewTableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.viewTableLayoutPanel.ColumnCount = 2;
            this.viewTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.viewTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.viewTableLayoutPanel.Controls.Add(this.viewport, 0, 0);
            this.viewTableLayoutPanel.Controls.Add(this.hScrollBar, 0, 1);
            this.viewTableLayoutPanel.Controls.Add(this.vScrollBar, 1, 0);
            this.viewTableLayoutPanel.Location = new Point(12, 46);
            this.viewTableLayoutPanel.Name = "viewTableLayoutPanel";
            this.viewTableLayoutPanel.RowCount = 2;
            this.viewTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.viewTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.viewTableLayoutPanel.Size = new Size(960, 463);
            this.viewTableLayoutPanel.TabIndex = 2;
            // 
            // viewport
            // 
            this.viewport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.viewport.Location = new Point(3, 3);
            this.viewport.Name = "viewport";
            this.viewport.Size = new Size(937, 440);
            this.viewport.TabIndex = 0;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.hScrollBar.Location = new Point(0, 446);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new Size(943, 17);
            this.hScrollBar.TabIndex = 1;
            this.hScrollBar.ValueChanged += new EventHandler(this.ScrollBar_ValueChanged);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.vScrollBar.Location = new Point(943, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new Size(17, 446);
            this.vScrollBar.TabIndex = 2;
            this.vScrollBar.ValueChanged += new EventHandler(this.ScrollBar_ValueChanged);
            // 
            // buttonTableLayoutPanel
            // 
            this.buttonTableLayoutPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonTableLayoutPanel.ColumnCount = 6;
            this.buttonTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.buttonTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonTableLayoutPanel.Controls.Add(this.buttonOK, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.buttonCancel, 4, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.buttonHelp, 5, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.messageLabel, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.buttonOpen, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.buttonSave, 2, 0);
            this.buttonTableLayoutPanel.Location = new Point(12, 515);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            this.buttonTableLayoutPanel.RowCount = 1;
            this.buttonTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.buttonTableLayoutPanel.Size = new Size(960, 34);
            this.buttonTableLayoutPanel.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Right;
            this.buttonOK.AutoSize = true;
            this.buttonOK.Location = new Point(668, 5);
            this.buttonOK.MinimumSize = new Size(90, 0);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.None;
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Location = new Point(764, 5);
            this.buttonCancel.MinimumSize = new Size(90, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(97, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = AnchorStyles.Right;
            this.buttonHelp.AutoSize = true;
            this.buttonHelp.Location = new Point(867, 5);
            this.buttonHelp.MinimumSize = new Size(90, 0);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(90, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.ButtonHelp_Click);
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new Point(3, 0);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(55, 34);
            this.messageLabel.TabIndex = 3;
            this.messageLabel.Text = "Messages";
            this.messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.messageLabel.Visible = false;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = AnchorStyles.Right;
            this.buttonOpen.AutoSize = true;
            this.buttonOpen.Location = new Point(476, 5);
            this.buttonOpen.MinimumSize = new Size(90, 0);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new Size(90, 23);
            this.buttonOpen.TabIndex = 4;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Visible = false;
            this.buttonOpen.Click += new EventHandler(this.ButtonOpen_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = AnchorStyles.Right;
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new Point(572, 5);
            this.buttonSave.MinimumSize = new Size(90, 0);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(90, 23);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Visible = false;
            this.buttonSave.Click += new EventHandler(this.ButtonSave_Click);
            // 
            // FunctionDiagramEditorForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 561);
            this.Controls.Add(this.buttonTableLayoutPanel);
            this.Controls.Add(this.viewTableLayoutPanel);
            this.Controls.Add(this.toolStrip);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(1000, 600);
            this.Name = "_c31c_";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "~TitleFunctionalDiagram";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.Shown += new EventHandler(this.Form_Shown);
            this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
            this.KeyUp += new KeyEventHandler(this.Form_KeyUp);
            this.MouseWheel += new MouseEventHandler(this.Form_MouseWheel);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.viewTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
