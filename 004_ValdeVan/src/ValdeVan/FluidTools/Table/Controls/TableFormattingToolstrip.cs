/*
 * Provides a WinForms tool strip that edits the table shown in a TableView, and every edit goes
 * through that view's command manager. Each button, combo box or colour picker handler builds a
 * command with a static Create factory on the view's Table, then passes it to
 * CommandManager.ExecuteCommand, so the edit can be undone and redone. The EditorView setter
 * subscribes to three events: the view's FocusCellChanged and ZoomFactorChanged, and the command
 * manager's CommandExecuted. When any of them fires, the strip reads the focused cell's effective
 * style again and updates the check marks, font boxes, undo/redo enabling and zoom text. Two flags
 * stop the strip's own writes from coming back as edits. blockEventHandling silences the font
 * family and size handlers, and _isInternalUpdate silences the zoom combo. The border drop-down
 * stores its chosen Borders flags in m_SelectedBorder, and the split button's main part applies
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Properties;
using GalriVia;
using Command = ValdeVan.FluidTools.Table.Base.ICommand;
using BorderType = ValdeVan.FluidTools.Table.Base.Borders;

namespace ValdeVan.FluidTools.Table.Controls
{
    /// <summary>
    /// Summary description for DocumentFormatingToolStrip.
    /// </summary>
    public class TableFormattingToolstrip : ToolStrip
    {
        /// <summary>
        /// Holds the border flags that the split button's main part applies. It starts at the
        /// enum's zero value, which splitButtonBorder_ButtonClick treats as "no border". So
        /// clicking the main part before choosing any drop-down item removes the borders.
        /// </summary>
        private BorderType m_SelectedBorder;
        #region Fields
        /// <summary>
        /// Set to true while the strip writes values into its own controls, during construction and
        /// in EditorView_FocusCellChanged. Only comboBoxFontFamily_SelectedIndexChanged and
        /// ChangeFontSize check it. While it is true they issue no command, so showing a cell's
        /// font does not rewrite the selection's font.
        /// </summary>
        private bool blockEventHandling = false;
        private TableView m_Editor = null;
        private List<string> fontsList = new List<string>();
        /// <summary>
        /// Set only by UpdateZoomFactorDisplay while it writes the zoom text.
        /// toolStripTextBoxZoom_SelectedIndexChanged returns early while it is set, so showing the
        /// view's zoom never feeds back into ZoomFactor.
        /// </summary>
        private bool _isInternalUpdate = false; // Flag to prevent infinite loop
        private System.Drawing.Size DefaultImageScalingSize = new System.Drawing.Size(20, 20);
        private System.ComponentModel.IContainer components;
        private ToolStripSeparator toolStripSeparator1;
        private ValdeVan.Common.Controls.ToolStripFontFamilyComboBox comboBoxFontFamily;
        private ValdeVan.Common.Controls.ToolStripFontSizeComboBox comboBoxFontSize;
        private ToolStripButton buttonBold;
        private ToolStripButton buttonItalic;
        private ToolStripButton buttonUnderline;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton buttonAlignLeft;
        private ToolStripButton buttonAlignCenter;
        private ToolStripButton buttonAlignRight;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton buttonAlignTop;
        private ToolStripButton buttonAlignMiddle;
        private ToolStripButton buttonAlignBottom;
        private ToolStripSeparator toolStripSeparator4;
        private OfficePickers.ColorPicker.ToolStripColorPicker colorPickerBackgroundColor;
        private ToolStripButton buttonUndo;
        private ToolStripButton buttonRedo;
        private OfficePickers.ColorPicker.ToolStripColorPicker colorPickerFontColor;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton buttonMerge;
        private ToolStripButton buttonSplit;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton splitButtonBorder;
        private ToolStripMenuItem toolStripMenuItemBorderBottom;
        private ToolStripMenuItem toolStripMenuItemBorderTop;
        private ToolStripMenuItem toolStripMenuItemBorderLeft;
        private ToolStripMenuItem toolStripMenuItemBorderRight;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem toolStripMenuItemNoBorder;
        private ToolStripMenuItem toolStripMenuItemFullBorder;
        private ToolStripMenuItem toolStripMenuItemOuterBorder;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripButtonZoomIn;
        private ToolStripButton toolStripButtonZoomOut;
        private ToolStripComboBox toolStripLoomFactor;
        private ToolStripButton buttonFitToWindow;
        private ToolStripMenuItem toolStripLabelBorderColor;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton buttonStrikeout;
        #endregion
        #region Properties
        /// <summary>
        /// Exposes the same view as EditorView under a second name and is hidden from the designer,
        /// so the view is serialized only once, through EditorView.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TableView TargetView
        {
            get { return EditorView; }
            set { EditorView = value; }
        }

        /// <summary>
        /// The table-view that displays the manipulated table.
        /// </summary>
        [Description("The table-view that displays the manipulated table.")]
        [Category("Data")]
        public TableView EditorView
        {
            // Returns the view field as it is, which is null until a view is assigned.
            get { return m_Editor; }
            set
            {
                // Unhooks from the previous view first, so a replaced view no longer calls into
                // this strip. CommandExecuted is removed only if the old view still has a command
                // manager at this point.
                if (m_Editor != null)
                {
                    m_Editor.FocusCellChanged -= new TableView.FocusCellChangedHandler(EditorView_FocusCellChanged);
                    if (m_Editor.CommandManager != null)
                    {
                        m_Editor.CommandManager.CommandExecuted -= new EventHandler(CommandManager_CommandExecuted);
                    }
                    m_Editor.ZoomFactorChanged -= new EventHandler(m_Editor_ZoomFactorChanged);
                }
                m_Editor = value;
                if (m_Editor != null)
                {
                    // Every handler is removed before it is added. Assigning the same view twice
                    // therefore leaves exactly one subscription per event, because removing a
                    // delegate that is not subscribed does nothing.
                    m_Editor.FocusCellChanged -= new TableView.FocusCellChangedHandler(EditorView_FocusCellChanged);
                    m_Editor.FocusCellChanged += new TableView.FocusCellChangedHandler(EditorView_FocusCellChanged);
                    if (m_Editor.CommandManager != null)
                    {
                        m_Editor.CommandManager.CommandExecuted -= new EventHandler(CommandManager_CommandExecuted);
                        m_Editor.CommandManager.CommandExecuted += new EventHandler(CommandManager_CommandExecuted);
                    }
                    m_Editor.ZoomFactorChanged -= new EventHandler(m_Editor_ZoomFactorChanged);
                    m_Editor.ZoomFactorChanged += new EventHandler(m_Editor_ZoomFactorChanged);
                    // Only runs for a non-null view, because SetupUndoRedoButtons reads m_Editor
                    // without a null check. Assigning null leaves the undo/redo buttons as they
                    // were.
                    SetupUndoRedoButtons();
                }
            }
        }

        /// <summary>
        /// This property is used to programmatically set and retrieve the zoom factor.
        /// </summary>
        /// <see cref="TableView.ZoomFactor"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ZoomFactor
        {
            get
            {
                // Without a view the zoom reads as 1, so the combo shows "100%".
                if (m_Editor != null)
                {
                    return m_Editor.ZoomFactor;
                }
                else
                {
                    return 1;
                }
            }
            // Assignments are ignored without a view. If the view throws, the catch leaves the
            // zoom buttons and text unchanged.
            set
            {
                if (m_Editor != null)
                {
                    try
                    {
                        m_Editor.ZoomFactor = value;
                        // Reads ZoomFactor back from the view instead of using value, so the
                        // enabling reflects what the view kept. For example, once the view's zoom
                        // equals MaximumZoomFactor, zoom-in is disabled and zoom-out stays
                        // enabled.
                        toolStripButtonZoomOut.Enabled = m_Editor.ZoomFactor > m_Editor.MinimumZoomFactor;
                        toolStripButtonZoomIn.Enabled = m_Editor.ZoomFactor < m_Editor.MaximumZoomFactor;
                        UpdateZoomFactorDisplay();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds the items, then translates the "~" text keys set by InitializeComponent on the
        /// strip, on its top-level items and on the border drop-down items. Each collection is
        /// translated separately.
        /// </summary>
        public TableFormattingToolstrip()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            SharedResources.TranslateControls(Items);
            SharedResources.TranslateControls(splitButtonBorder.DropDownItems);
            try
            {
                // Keeps blockEventHandling set while defaults are written and handlers attached.
                // Handlers are attached after InitializeControls, so the default picker colours
                // set there raise no edit.
                blockEventHandling = true;
                InitializeControls();
                SetupEventHandlers();
                blockEventHandling = false;
            }
            catch (Exception)
            {
            }
        }

        #region Private Methods
        /// <summary>
        /// Performs the control's initialization work after all control
        /// properties have been read and initialized from the control
        /// resource.
        /// </summary>
        private void InitializeControls()
        {
            // Sets the localized picker button texts and the starting colours. Red and yellow
            // replace the designer's black and are the colours applied when a picker's main button
            // part is clicked. The zoom text shows "100%" because no view is attached yet.
            try
            {
                colorPickerFontColor.MoreColorsButtonText = SharedResources.TransProg("~ButtonColor");
                colorPickerBackgroundColor.MoreColorsButtonText = SharedResources.TransProg("~ButtonColor");
                colorPickerBackgroundColor.NoColorButtonText = SharedResources.TransProg("~ButtonNoColor");
                colorPickerFontColor.Color = Color.Red;
                colorPickerBackgroundColor.Color = Color.Yellow;
                UpdateZoomFactorDisplay();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Wires every control to its handler once, from the constructor. Each picker has both
        /// SelectedColorChanged and ButtonPortionClicked routed to one handler. Choosing a colour
        /// applies it, and clicking the picker's main part applies the current colour again.
        /// </summary>
        private void SetupEventHandlers()
        {
            try
            {
                // hook up our event handlers
                this.buttonUndo.Click += new EventHandler(buttonUndo_Click);
                this.buttonRedo.Click += new EventHandler(buttonRedo_Click);
                this.comboBoxFontFamily.SelectedIndexChanged += new EventHandler(comboBoxFontFamily_SelectedIndexChanged);
                this.comboBoxFontSize.SelectedIndexChanged += new EventHandler(comboBoxFontSize_SelectedIndexChanged);
                this.comboBoxFontSize.KeyUp += new KeyEventHandler(comboBoxFontSize_KeyUp);
                this.buttonBold.Click += new EventHandler(buttonBold_Click);
                this.buttonItalic.Click += new EventHandler(buttonItalics_Click);
                this.buttonUnderline.Click += new EventHandler(buttonUnderline_Click);
                this.buttonStrikeout.Click += new EventHandler(buttonStrikeout_Click);
                this.buttonAlignLeft.Click += new EventHandler(buttonAlignLeft_Click);
                this.buttonAlignCenter.Click += new EventHandler(buttonAlignCenter_Click);
                this.buttonAlignRight.Click += new EventHandler(buttonAlignRight_Click);
                this.buttonAlignTop.Click += new EventHandler(buttonAlignTop_Click);
                this.buttonAlignMiddle.Click += new EventHandler(buttonAlignMiddle_Click);
                this.buttonAlignBottom.Click += new EventHandler(buttonAlignBottom_Click);
                this.colorPickerFontColor.SelectedColorChanged += new EventHandler(colorPickerFontColor_SelectedColorChanged);
                this.colorPickerFontColor.ButtonPortionClicked += new EventHandler(colorPickerFontColor_SelectedColorChanged);
                this.colorPickerBackgroundColor.SelectedColorChanged += new EventHandler(colorPickerBackgroundColor_SelectedColorChanged);
                this.colorPickerBackgroundColor.ButtonPortionClicked += new EventHandler(colorPickerBackgroundColor_SelectedColorChanged);
                this.buttonMerge.Click += new EventHandler(buttonMerge_Click);
                this.buttonSplit.Click += new EventHandler(buttonSplit_Click);
                this.splitButtonBorder.ButtonClick += new EventHandler(splitButtonBorder_ButtonClick);
                this.splitButtonBorder.DropDownItemClicked += new ToolStripItemClickedEventHandler(splitButtonBorder_DropDownItemClicked);
                this.toolStripLabelBorderColor.Paint += new PaintEventHandler(toolStripLabelBorderColor_Paint);
                this.toolStripButtonZoomIn.Click += new EventHandler(toolStripButtonZoomIn_Click);
                this.toolStripButtonZoomOut.Click += new EventHandler(toolStripButtonZoomOut_Click);
                this.buttonFitToWindow.Click += new EventHandler(buttonFitToWindow_Click);
                // The zoom combo takes a value two ways: picking a list entry raises
                // SelectedIndexChanged, and typing a value then pressing Enter goes through
                // KeyDown.
                this.toolStripLoomFactor.SelectedIndexChanged += new EventHandler(toolStripTextBoxZoom_SelectedIndexChanged);
                this.toolStripLoomFactor.KeyDown += new KeyEventHandler(toolStripTextBoxZoom_KeyDown);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps the zoom text in step when the view's zoom changes. The zoom-in and zoom-out
        /// enabling is not updated here; only the ZoomFactor setter updates it.
        /// </summary>
        private void m_Editor_ZoomFactorChanged(object sender, EventArgs e)
        {
            UpdateZoomFactorDisplay();
        }

        /// <summary>
        /// Writes the current zoom as a whole percentage. Setting Text can change the combo's
        /// selected index and raise SelectedIndexChanged, so the flag is raised around the write.
        /// </summary>
        private void UpdateZoomFactorDisplay()
        {
            try
            {
                _isInternalUpdate = true;
                // The int cast truncates. For example, 1.25 gives "125%", and 0.333 gives 33.3 and
                // then "33%".
                toolStripLoomFactor.Text = string.Format("{0}%", (int)(ZoomFactor * 100));
            }
            catch (Exception)
            {
            }
            // Cleared outside the try, so the flag is reset even if formatting or the Text
            // assignment throws.
            _isInternalUpdate = false;
        }

        /// <summary>
        /// Applies a zoom picked from the list. For example, "150%" goes through
        /// ParseAndSetZoomFactor and becomes 1.5.
        /// </summary>
        private void toolStripTextBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInternalUpdate)
            {
                return;
            }
            ParseAndSetZoomFactor(this.toolStripLoomFactor.Text);
        }

        /// <summary>
        /// Applies typed zoom text on Enter. Any other key only edits the text.
        /// </summary>
        private void toolStripTextBoxZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Red text marks input that did not parse. It stays red until a later Enter parses
                // successfully.
                if (ParseAndSetZoomFactor(this.toolStripLoomFactor.Text))
                {
                    // a valid zoom factor was entered
                    this.toolStripLoomFactor.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                }
                else
                {
                    // an invalid zoom factor was entered
                    this.toolStripLoomFactor.ForeColor = Color.Red;
                }

                // remember to move the cursor to the end of the combo box text
                if (!string.IsNullOrEmpty(toolStripLoomFactor.Text))
                {
                    // Puts the caret one place before the end, which is just before the '%' when
                    // one is typed. For example, "150%" has length 4, so the caret goes to 3,
                    // between "0" and "%".
                    toolStripLoomFactor.SelectionStart = toolStripLoomFactor.Text.Length - 1;
                    toolStripLoomFactor.SelectionLength = 0;
                }

                // prevent the beeping
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Turns percent text into a factor and applies it through the ZoomFactor setter. It
        /// returns false for null, empty or non-integer text.
        /// </summary>
        private bool ParseAndSetZoomFactor(string zoomFactorInPercent)
        {
            try
            {
                if (string.IsNullOrEmpty(zoomFactorInPercent))
                {
                    return false;
                }
                int newZoomFactor;
                // The '%' becomes a space because int.TryParse allows trailing white space. For
                // example, "150%" becomes "150 ", then 150, then 1.5. "12.5%" fails because only
                // whole numbers are accepted.
                if (int.TryParse(zoomFactorInPercent.Replace('%', ' '), out newZoomFactor))
                {
                    ZoomFactor = newZoomFactor / 100.0;
                    // Returns true once parsing succeeds, even if no view is attached or the
                    // setter's catch swallowed an exception from the view.
                    return true;
                }
            }
            catch (Exception)
            {                
            } 
            return false;
        }

        /// <summary>
        /// Steps the current zoom by 0.25 through the setter, so the enabling and text are updated
        /// as well. For example, 1.0 becomes 1.25, shown as "125%".
        /// </summary>
        private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            ZoomFactor += 0.25;
        }

        private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            ZoomFactor -= 0.25;
        }

        /// <summary>
        /// Delegates the fit to the view. This method updates neither the zoom text nor the zoom
        /// buttons; only m_Editor_ZoomFactorChanged can refresh the text afterwards.
        /// </summary>
        private void buttonFitToWindow_Click(object sender, EventArgs e)
        {
            if (EditorView != null)
            {
                EditorView.FitToWindow();
            }
        }
        /// <summary>
        /// Disconnects from the EditorView object when disposed
        /// (e.g. upon form closure).
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Assigning null to EditorView runs the setter's unhook path, so the view keeps no
            // delegates to a disposed strip.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                EditorView = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Some other client may have executed a command on the command
        /// manager so we need to update our toolstrip controls to
        /// reflect the new state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandManager_CommandExecuted(object sender, EventArgs e)
        {
            // A view can outlive this strip, so events arriving after disposal or without a view
            // are ignored.
            if (this.IsDisposed || m_Editor == null)
            {
                return; // nothing to do
            }
            // Executed commands can change both the undo/redo history and the focused cell's
            // style, so both parts of the strip are refreshed, in this order.
            SetupUndoRedoButtons();
            EditorView_FocusCellChanged();
        }

        /// <summary>
        /// Expects m_Editor to be non-null, and every caller checks this first. Both buttons are
        /// disabled when the view has no command manager.
        /// </summary>
        private void SetupUndoRedoButtons()
        {
            // 'Undo' button setup
            if (m_Editor.CommandManager != null && m_Editor.CommandManager.CanUndo())
            {
                buttonUndo.Enabled = true;
            }
            else
            {
                buttonUndo.Enabled = false;
            }

            // 'Redo' button setup
            if (m_Editor.CommandManager != null && m_Editor.CommandManager.CanRedo())
            {
                buttonRedo.Enabled = true;
            }
            else
            {
                buttonRedo.Enabled = false;
            }
        }
        #endregion
        #region Button Handlers
        /// <summary>
        /// This method does not refresh the button states after Undo. They follow only through
        /// CommandExecuted.
        /// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
					m_Editor.CommandManager.Undo();			// tell command manager to undo last executed command
			}
			catch(Exception ex)
			{

			}
		}

		private void buttonRedo_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
					m_Editor.CommandManager.Redo();			// tell command manager to repeat last undone command
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Sends the combo's Text, not its selected item, to ChangeFontFamilyCommand.
		/// </summary>
		private void comboBoxFontFamily_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				// Skips the command while EditorView_FocusCellChanged writes the focused cell's
				// family into this combo.
				if(blockEventHandling == true)
					return;									// dont need to update the font-cell anymore
				if(m_Editor.CommandManager != null)
				{
					Command							cmd;

					cmd = ValdeVan.FluidTools.Table.Base.ChangeFontFamilyCommand.Create(m_Editor.Table, comboBoxFontFamily.Text);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Picking a list size and pressing Enter after typing both go through ChangeFontSize, so
		/// both paths have the same guards.
		/// </summary>
		private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
		{
            ChangeFontSize();
		}

        /// <summary>
        /// Prüft, ob Enter-Taste gedrückt wurde und update anstoßen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxFontSize_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ChangeFontSize();

                // remember to move the cursor to the end of the combo box text
                if (!string.IsNullOrEmpty(comboBoxFontSize.Text))
                {
                    // Unlike the zoom box, this puts the caret after the whole text.
                    comboBoxFontSize.SelectionStart = comboBoxFontSize.Text.Length;
                    comboBoxFontSize.SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Schrifgröße im Text tatsächlich ändern.
        /// </summary>
        private void ChangeFontSize()
        {
            // Applies the size to the table through ChangeFontSizeCommand. It is skipped while
            // blockEventHandling is set, so showing a cell's size does not resize the selection.
            try
            {
                if (m_Editor == null)
                    return;									// not correctly initialised
                if (blockEventHandling == true)
                    return;									// dont need to update the font-cell anymore
                if (m_Editor.CommandManager != null)
                {
                    Command cmd;
                    // Reads the size from the combo's FontSize property, not from its Text.
                    double size = comboBoxFontSize.FontSize;
                    cmd = ValdeVan.FluidTools.Table.Base.ChangeFontSizeCommand.Create(m_Editor.Table, size);
                    m_Editor.CommandManager.ExecuteCommand(cmd);
                }
            }
            catch (Exception ex)
            {

            }
        }

		/// <summary>
		/// Only the table is passed to BoldCommand.Create, so the Checked state that CheckOnClick
		/// toggled is not passed on. The button is set again from the focused cell's style when
		/// CommandExecuted fires.
		/// </summary>
		private void buttonBold_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command					cmd;

					cmd = ValdeVan.FluidTools.Table.Base.BoldCommand.Create(m_Editor.Table);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Italic follows the same pattern as bold, and the button's checked state is corrected
		/// from the focused cell after CommandExecuted.
		/// </summary>
		private void buttonItalics_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;

					cmd = ValdeVan.FluidTools.Table.Base.ItalicCommand.Create(m_Editor.Table);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Underline follows the same pattern as bold, with the check mark corrected from the
		/// focused cell after CommandExecuted.
		/// </summary>
		private void buttonUnderline_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;

					cmd = ValdeVan.FluidTools.Table.Base.UnderlineCommand.Create(m_Editor.Table);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}

        /// <summary>
        /// Strikeout follows the same pattern as bold, with the check mark corrected from the
        /// focused cell after CommandExecuted.
        /// </summary>
        private void buttonStrikeout_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Editor == null)
                    return;									// not correctly initialised
                if (m_Editor.CommandManager != null)
                {
                    Command cmd;

                    cmd = ValdeVan.FluidTools.Table.Base.StrikeoutCommand.Create(m_Editor.Table);
                    m_Editor.CommandManager.ExecuteCommand(cmd);
                }
            }
            catch (Exception ex)
            {

            }
        }

		/// <summary>
		/// Left, center and right act like radio buttons.
		/// </summary>
		private void buttonAlignLeft_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;

					cmd = ValdeVan.FluidTools.Table.Base.HorizontalAlignmentCommand.Create(m_Editor.Table, ValdeVan.Common.HorizontalAlign.Left);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
				// Runs after the command so the three check marks show the focused cell's
				// alignment right away. It also runs when there is no command manager, and then
				// shows the cell's current alignment.
				this.AdjustHorizontalAlignmentCheckedState();
			}
			catch(Exception ex)
			{

			}
		}

		private void buttonAlignCenter_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;
					cmd = ValdeVan.FluidTools.Table.Base.HorizontalAlignmentCommand.Create(m_Editor.Table, ValdeVan.Common.HorizontalAlign.Center);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
				this.AdjustHorizontalAlignmentCheckedState();
			}
			catch(Exception ex)
			{

			}
		}

		private void buttonAlignRight_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;

					cmd = ValdeVan.FluidTools.Table.Base.HorizontalAlignmentCommand.Create(m_Editor.Table, ValdeVan.Common.HorizontalAlign.Right);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
				this.AdjustHorizontalAlignmentCheckedState();
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Top, middle and bottom act like radio buttons, and their check marks are refreshed from
		/// the focused cell after the command.
		/// </summary>
		private void buttonAlignTop_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;

					cmd = ValdeVan.FluidTools.Table.Base.VerticalAlignmentCommand.Create(m_Editor.Table, ValdeVan.Common.VerticalAlign.Top);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
				this.AdjustVerticalAlignmentCheckedState();
			}
			catch(Exception ex)
			{

			}
		}

		private void buttonAlignMiddle_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;

					cmd = ValdeVan.FluidTools.Table.Base.VerticalAlignmentCommand.Create(m_Editor.Table, ValdeVan.Common.VerticalAlign.Middle);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
				this.AdjustVerticalAlignmentCheckedState();
			}
			catch(Exception ex)
			{

			}
		}

		private void buttonAlignBottom_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command							cmd;

					cmd = ValdeVan.FluidTools.Table.Base.VerticalAlignmentCommand.Create(m_Editor.Table, ValdeVan.Common.VerticalAlign.Bottom);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
				this.AdjustVerticalAlignmentCheckedState();
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Handles both a newly chosen colour and a click on the picker's main part. The colour
		/// goes to ChangeColorCommand as a packed ARGB int from Color.ToArgb.
		/// </summary>
		private void colorPickerFontColor_SelectedColorChanged(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;
					int							colVal;

					colVal = this.colorPickerFontColor.Color.ToArgb();
					cmd = ValdeVan.FluidTools.Table.Base.ChangeColorCommand.Create(m_Editor.Table, colVal);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Handles both events of the background picker and sends the colour as an ARGB int.
		/// EditorView_FocusCellChanged disables this picker while the focused cell has a background
		/// image.
		/// </summary>
		private void colorPickerBackgroundColor_SelectedColorChanged(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd;
					int							colVal;

					colVal = this.colorPickerBackgroundColor.Color.ToArgb();
					cmd = ValdeVan.FluidTools.Table.Base.ChangeBackgroundColorCommand.Create(m_Editor.Table, colVal);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// MergeCellsCommand receives only the table, so the command itself decides which cells to
		/// merge.
		/// </summary>
		private void buttonMerge_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd = null;

					cmd = ValdeVan.FluidTools.Table.Base.MergeCellsCommand.Create(m_Editor.Table);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Uses SplitAllCommand and passes only the table, like the merge button.
		/// </summary>
		private void buttonSplit_Click(object sender, EventArgs e)
		{
			try
			{
				if(m_Editor == null)
					return;									// not correctly initialised
				if(m_Editor.CommandManager != null)
				{
					Command						cmd = null;

					cmd = ValdeVan.FluidTools.Table.Base.SplitAllCommand.Create(m_Editor.Table);
					m_Editor.CommandManager.ExecuteCommand(cmd);
				}
			}
			catch(Exception ex)
			{

			}
		}
		#endregion
        /// <summary>
        /// Maps the clicked drop-down item to border flags by comparing item names, then applies
        /// them at once.
        /// </summary>
        private void splitButtonBorder_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The colour entry is handled first and returns early. It changes neither
                // m_SelectedBorder nor the split button's image.
                if (e.ClickedItem.Name == toolStripLabelBorderColor.Name)
                {
                    ChangeTableBorderColor();
                    return;
                }

                if (e.ClickedItem.Name == toolStripMenuItemBorderTop.Name)
                {
                    m_SelectedBorder = BorderType.Top;
                }
                if (e.ClickedItem.Name == toolStripMenuItemBorderBottom.Name)
                {
                    m_SelectedBorder = BorderType.Bottom;
                }
                if (e.ClickedItem.Name == toolStripMenuItemBorderLeft.Name)
                {
                    m_SelectedBorder = BorderType.Left;
                }
                if (e.ClickedItem.Name == toolStripMenuItemBorderRight.Name)
                {
                    m_SelectedBorder = BorderType.Right;
                }
                if (e.ClickedItem.Name == toolStripMenuItemNoBorder.Name)
                {
                    // Zero means no border, and splitButtonBorder_ButtonClick turns it into a
                    // clear of every edge.
                    m_SelectedBorder = (BorderType)0; // no border: none of the border flags
                }
                if (e.ClickedItem.Name == toolStripMenuItemOuterBorder.Name)
                {
                    // The outer border sets the four edge flags. The full border below also sets
                    // both inner flags.
                    m_SelectedBorder = BorderType.Left | BorderType.Top | BorderType.Right | BorderType.Bottom;
                }
                if (e.ClickedItem.Name == toolStripMenuItemFullBorder.Name)
                {
                    m_SelectedBorder = BorderType.Left | BorderType.Top | BorderType.Right | BorderType.Bottom | BorderType.InnerVertical | BorderType.InnerHorizontal;
                }

                // Copies the chosen item's image onto the split button, so the main part shows
                // which border a later click there will apply again.
                if (e.ClickedItem.Image != null)
                {
                    splitButtonBorder.Image = e.ClickedItem.Image;
                }
                // Applies the choice straight away. If the clicked name matched none of the items,
                // the previous m_SelectedBorder is applied again.
                splitButtonBorder_ButtonClick(this, e);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Changes the border colour of the whole table through ChangeTableBorderColorCommand.
        /// Nothing happens if the dialog is cancelled.
        /// </summary>
        private void ChangeTableBorderColor()
        {
            try
            {
                if (m_Editor == null)
                    return;									// not correctly initialised
                if (m_Editor.Table == null)
                    return;

                ColorDialog colorDlg = new ColorDialog();
                // Starts the dialog on the table's current border colour.
                colorDlg.Color = m_Editor.Table.CellStyle.BorderColor;

                // Closes the drop-down before the modal dialog opens, so it does not stay open
                // behind the dialog.
                splitButtonBorder.DropDown.Visible = false;

                if (colorDlg.ShowDialog() == DialogResult.OK)
                {
                    m_Editor.CommandManager.ExecuteCommand(ChangeTableBorderColorCommand.Create(m_Editor.Table, colorDlg.Color.ToArgb()));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Draws a square swatch of the table's current border colour on the colour menu item. It
        /// draws nothing without a view or table.
        /// </summary>
        private void toolStripLabelBorderColor_Paint(object sender, PaintEventArgs e)
        {
            if (m_Editor == null || m_Editor.Table == null)
            {
                return;
            }

            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                // Scales the fixed pixel insets by screen DPI relative to 96. At 144 DPI, for
                // example, the scale is 1.5, so the left inset of 6 becomes 9 and the top inset of
                // 5 becomes 7.
                double scale = Math.Max(e.Graphics.DpiX, e.Graphics.DpiY) / 96.0;
                // The side length is the content height minus twice its Y offset minus 10 scaled
                // pixels. For example, at scale 1 a content height of 20 with Y of 0 gives a 10 by
                // 10 swatch.
                int d = item.ContentRectangle.Height - item.ContentRectangle.Y * 2 - (int)(10 * scale);
                Rectangle rect = new Rectangle(item.ContentRectangle.X + (int)(6 * scale), item.ContentRectangle.Y + (int)(5 * scale), d, d);
                using (Brush brush = new SolidBrush(this.m_Editor.Table.CellStyle.BorderColor))
                {
                    e.Graphics.FillRectangle(brush, rect);
                    e.Graphics.DrawRectangle(Pens.Black, rect);
                }
            }
        }

        /// <summary>
        /// Applies m_SelectedBorder to the table through AddBorderCommand.
        /// </summary>
        private void splitButtonBorder_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (m_Editor == null)
                    return;									// not correctly initialised
                if (m_Editor.CommandManager != null)
                {
                    // We don't have to set the corresponding border style. It's simply done by
                    // the command.
                    if (m_SelectedBorder != (BorderType)0)
                    {
                        // A non-zero selection adds those edges in the default border colour and
                        // thickness.
                        m_Editor.CommandManager.ExecuteCommand(AddBorderCommand.Create(m_Editor.Table, m_SelectedBorder,
                            CellBorder.Default.Color,
                            CellBorder.Default.Thickness));
                    }
                    else
                    {
                        // Zero clears borders by adding the NoBorder colour and thickness to all
                        // four outer and both inner edges.
                        m_Editor.CommandManager.ExecuteCommand(AddBorderCommand.Create(m_Editor.Table,
                            BorderType.Left | BorderType.Top | BorderType.Right | BorderType.Bottom | BorderType.InnerVertical | BorderType.InnerHorizontal,
                            CellBorder.NoBorder.Color,
                            CellBorder.NoBorder.Thickness));
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The event-handler for the cell-is-focussed-changed event of the TableView.
        /// A new cell has received focus; make sure the toolstrip shows the correct 
        /// information for the newly focussed cell.
        /// </summary>
        private void EditorView_FocusCellChanged()
        {
            // Called both by the view's event and from CommandManager_CommandExecuted, so it must
            // tolerate a strip that has already been disposed.
            if (this.IsDisposed)
            {
                return; // nothing to do
            }
            // Raised for the whole refresh, so the font family and size writes below raise no font
            // commands.
            blockEventHandling = true;
        	try
        	{
                // Does nothing unless a view, table, selection and focused cell all exist. In that
                // case the controls keep their previous values.
                if (m_Editor != null && m_Editor.Table != null && m_Editor.Table.Selection != null && m_Editor.Table.Selection.FocusedCell != null)
                {
                    CellBase cell = m_Editor.Table.Selection.FocusedCell;
                    // Uses the effective style, not only what the cell sets itself, so the
                    // controls show what the cell will look like.
                    CellStyle style = cell.GetEffectiveCellStyle();
                    if (style != null)
                    {
                        comboBoxFontFamily.Text = style.FontFamily;
                        comboBoxFontSize.FontSize = style.FontSize;
                        // Tests each FontStyle flag separately. For example, Bold combined with
                        // Italic checks those two buttons and clears underline and strikeout.
                        if ((style.FontStyle & FontStyle.Bold) == FontStyle.Bold)
                        {
                            buttonBold.Checked = true;
                        }
                        else
                        {
                            buttonBold.Checked = false;
                        }
                        if ((style.FontStyle & FontStyle.Italic) == FontStyle.Italic)
                        {
                            buttonItalic.Checked = true;
                        }
                        else
                        {
                            buttonItalic.Checked = false;
                        }
                        if ((style.FontStyle & FontStyle.Underline) == FontStyle.Underline)
                        {
                            buttonUnderline.Checked = true;
                        }
                        else
                        {
                            buttonUnderline.Checked = false;
                        }
                        if ((style.FontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
                        {
                            buttonStrikeout.Checked = true;
                        }
                        else
                        {
                            buttonStrikeout.Checked = false;
                        }
                    }
                    // Alignment check marks are refreshed even when the style is null, because
                    // they read the cell's alignment directly.
                    AdjustHorizontalAlignmentCheckedState();
                    AdjustVerticalAlignmentCheckedState();
                    // Background colour editing is turned off while the focused cell has a
                    // background image. The font colour picker is not synced from the cell here.
                    if (cell.BackgroundImage != null)
                    {
                        colorPickerBackgroundColor.Enabled = false;
                    }
                    else
                    {
                        colorPickerBackgroundColor.Enabled = true;
                    }
                }
        	}
        	catch(Exception ex)
        	{
        		
        	}
        	// Cleared after the catch, so an exception during the refresh cannot leave font edits
        	// blocked.
        	blockEventHandling = false;
            return;
        }

        /// <summary>
        /// Checks at most one of the three horizontal buttons, based on the focused cell's
        /// alignment.
        /// </summary>
        private void AdjustHorizontalAlignmentCheckedState()
        {
            try
            {
                // If there is no view, table or selection, or the selection is empty, all three
                // buttons are cleared.
                if (m_Editor != null && m_Editor.Table != null && m_Editor.Table.Selection != null && !m_Editor.Table.Selection.IsEmpty)
                {
                    // Compares the alignment cast to string against the lower-case names. Any
                    // other text, including a different case, leaves all three buttons unchecked.
                    switch ((string)m_Editor.Table.Selection.FocusedCell.HorizontalAlignment)
                    {
                        case "left":
                            buttonAlignLeft.Checked = true;
                            buttonAlignCenter.Checked = false;
                            buttonAlignRight.Checked = false;
                            break;
                        case "center":
                            buttonAlignLeft.Checked = false;
                            buttonAlignCenter.Checked = true;
                            buttonAlignRight.Checked = false;
                            break;
                        case "right":
                            buttonAlignLeft.Checked = false;
                            buttonAlignCenter.Checked = false;
                            buttonAlignRight.Checked = true;
                            break;
                        default:
                            buttonAlignLeft.Checked = false;
                            buttonAlignCenter.Checked = false;
                            buttonAlignRight.Checked = false;
                            break;
                    }
                }
                else
                {
                    buttonAlignLeft.Checked = false;
                    buttonAlignCenter.Checked = false;
                    buttonAlignRight.Checked = false;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Works like the horizontal version, with the lower-case names "top", "middle" and
        /// "bottom".
        /// </summary>
        private void AdjustVerticalAlignmentCheckedState()
        {
            try
            {
                if (m_Editor != null && m_Editor.Table != null && m_Editor.Table.Selection != null && !m_Editor.Table.Selection.IsEmpty)
                {
                    // Any alignment string other than the three lower-case names unchecks all
                    // three vertical buttons.
                    switch((string)m_Editor.Table.Selection.FocusedCell.VerticalAlignment)
                    {
                        case "top":
                            buttonAlignTop.Checked = true;
                            buttonAlignMiddle.Checked = false;
                            buttonAlignBottom.Checked = false;
                            break;
                        case "middle":
                            buttonAlignTop.Checked = false;
                            buttonAlignMiddle.Checked = true;
                            buttonAlignBottom.Checked = false;
                            break;
                        case "bottom":
                            buttonAlignTop.Checked = false;
                            buttonAlignMiddle.Checked = false;
                            buttonAlignBottom.Checked = true;
                            break;
                        default:
                            buttonAlignTop.Checked = false;
                            buttonAlignMiddle.Checked = false;
                            buttonAlignBottom.Checked = false;
                            break;
                    }
                }
                else
                {
                    buttonAlignTop.Checked = false;
                    buttonAlignMiddle.Checked = false;
                    buttonAlignBottom.Checked = false;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Despite its name, this method only scales the tool strip's image size by the shared DPI
        /// factor. It changes nothing when that factor is 1.
        /// </summary>
        public void Translate()
        {
            if (GalriVia.SharedResources.dpi_scale != 1)
            {
                // Multiplies the current size, so every call scales again. For example, with a
                // factor of 1.5 the default 16 by 16 becomes 24 by 24, and a second call makes it
                // 36 by 36.
                this.ImageScalingSize = new Size((int)(this.ImageScalingSize.Width * SharedResources.dpi_scale), (int)(this.ImageScalingSize.Height * SharedResources.dpi_scale));
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(TableFormattingToolstrip));
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.comboBoxFontFamily = new ValdeVan.Common.Controls.ToolStripFontFamilyComboBox();
            this.comboBoxFontSize = new ValdeVan.Common.Controls.ToolStripFontSizeComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLoomFactor = new System.Windows.Forms.ToolStripComboBox();
            this.buttonUndo = new System.Windows.Forms.ToolStripButton();
            this.buttonRedo = new System.Windows.Forms.ToolStripButton();
            this.buttonBold = new System.Windows.Forms.ToolStripButton();
            this.buttonItalic = new System.Windows.Forms.ToolStripButton();
            this.buttonUnderline = new System.Windows.Forms.ToolStripButton();
            this.buttonStrikeout = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignRight = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignTop = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignMiddle = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.colorPickerBackgroundColor = new OfficePickers.ColorPicker.ToolStripColorPicker();
            this.colorPickerFontColor = new OfficePickers.ColorPicker.ToolStripColorPicker();
            this.buttonMerge = new System.Windows.Forms.ToolStripButton();
            this.buttonSplit = new System.Windows.Forms.ToolStripButton();
            this.splitButtonBorder = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemBorderBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBorderTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBorderLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBorderRight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemNoBorder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFullBorder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOuterBorder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelBorderColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.buttonFitToWindow = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // comboBoxFontFamily
            // 
            this.comboBoxFontFamily.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.comboBoxFontFamily.DropDownWidth = 270;
            this.comboBoxFontFamily.MaxDropDownItems = 10;
            this.comboBoxFontFamily.Name = "comboBoxFontFamily";
            this.comboBoxFontFamily.Size = new System.Drawing.Size(140, 23);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.DropDownWidth = 50;
            this.comboBoxFontSize.Items.AddRange(new object[] {
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(75, 23);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 6);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 6);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 6);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 6);
            // 
            // toolStripLoomFactor
            // 
            this.toolStripLoomFactor.Items.AddRange(new object[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "125%",
            "150%",
            "200%",
            "500%"});
            this.toolStripLoomFactor.Name = "toolStripLoomFactor";
            this.toolStripLoomFactor.Size = new System.Drawing.Size(75, 23);
            // 
            // buttonUndo
            // 
            this.buttonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUndo.Enabled = false;
            this.buttonUndo.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Undo;
            this.buttonUndo.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Size = new System.Drawing.Size(23, 22);
            this.buttonUndo.Text = "~MenuItemUndo";
            // 
            // buttonRedo
            // 
            this.buttonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonRedo.Enabled = false;
            this.buttonRedo.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Redo;
            this.buttonRedo.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonRedo.Name = "buttonRedo";
            this.buttonRedo.Size = new System.Drawing.Size(23, 22);
            this.buttonRedo.Text = "~MenuItemRedo";
            // 
            // buttonBold
            // 
            this.buttonBold.CheckOnClick = true;
            this.buttonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonBold.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Bold;
            this.buttonBold.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(23, 20);
            this.buttonBold.Text = "~MenuItemBold";
            // 
            // buttonItalic
            // 
            this.buttonItalic.CheckOnClick = true;
            this.buttonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonItalic.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Italics;
            this.buttonItalic.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonItalic.Name = "buttonItalic";
            this.buttonItalic.Size = new System.Drawing.Size(23, 20);
            this.buttonItalic.Text = "~MenuItemItalics";
            // 
            // buttonUnderline
            // 
            this.buttonUnderline.CheckOnClick = true;
            this.buttonUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUnderline.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Underline;
            this.buttonUnderline.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonUnderline.Size = new System.Drawing.Size(23, 20);
            this.buttonUnderline.Text = "~MenuItemUnderline";
            // 
            // buttonStrikeout
            // 
            this.buttonStrikeout.CheckOnClick = true;
            this.buttonStrikeout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonStrikeout.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Strikeout;
            this.buttonStrikeout.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonStrikeout.Name = "buttonStrikeout";
            this.buttonStrikeout.Size = new System.Drawing.Size(23, 20);
            this.buttonStrikeout.Text = "~MenuItemStrikeout";
            // 
            // buttonAlignLeft
            // 
            this.buttonAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignLeft.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.AlignLeft;
            this.buttonAlignLeft.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignLeft.Name = "buttonAlignLeft";
            this.buttonAlignLeft.Size = new System.Drawing.Size(23, 20);
            this.buttonAlignLeft.Text = "~LeftAlignment";
            // 
            // buttonAlignCenter
            // 
            this.buttonAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignCenter.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.AlignCenter;
            this.buttonAlignCenter.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignCenter.Name = "buttonAlignCenter";
            this.buttonAlignCenter.Size = new System.Drawing.Size(23, 20);
            this.buttonAlignCenter.Text = "~CenterAlignmentHorizontal";
            // 
            // buttonAlignRight
            // 
            this.buttonAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignRight.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.AlignRight;
            this.buttonAlignRight.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignRight.Name = "buttonAlignRight";
            this.buttonAlignRight.Size = new System.Drawing.Size(23, 20);
            this.buttonAlignRight.Text = "~RightAlignment";
            // 
            // buttonAlignTop
            // 
            this.buttonAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignTop.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.AlignTop;
            this.buttonAlignTop.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignTop.Name = "buttonAlignTop";
            this.buttonAlignTop.Size = new System.Drawing.Size(23, 20);
            this.buttonAlignTop.Text = "~TopAlignment";
            // 
            // buttonAlignMiddle
            // 
            this.buttonAlignMiddle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignMiddle.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.AlignMiddle;
            this.buttonAlignMiddle.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignMiddle.Name = "buttonAlignMiddle";
            this.buttonAlignMiddle.Size = new System.Drawing.Size(23, 20);
            this.buttonAlignMiddle.Text = "~CenterAlignmentVertical";
            // 
            // buttonAlignBottom
            // 
            this.buttonAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignBottom.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.AlignBottom;
            this.buttonAlignBottom.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignBottom.Name = "buttonAlignBottom";
            this.buttonAlignBottom.Size = new System.Drawing.Size(23, 20);
            this.buttonAlignBottom.Text = "~BottomAlignment";
            // 
            // colorPickerBackgroundColor
            // 
            this.colorPickerBackgroundColor.AddColorNameToToolTip = false;
            this.colorPickerBackgroundColor.ButtonDisplayStyle = OfficePickers.ColorPicker.ToolStripColorPickerDisplayType.UnderLineAndImage;
            this.colorPickerBackgroundColor.Color = System.Drawing.Color.Black;
            this.colorPickerBackgroundColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colorPickerBackgroundColor.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.Fill;
            this.colorPickerBackgroundColor.ImageTransparentColor = System.Drawing.Color.White;
            this.colorPickerBackgroundColor.MoreColorsButtonText = "More colors...";
            this.colorPickerBackgroundColor.Name = "colorPickerBackgroundColor";
            this.colorPickerBackgroundColor.NoColorButtonText = "No color";
            this.colorPickerBackgroundColor.ShowNoColorButton = true;
            this.colorPickerBackgroundColor.Size = new System.Drawing.Size(32, 20);
            this.colorPickerBackgroundColor.Text = "~LabelBackgroundColor";
            // 
            // colorPickerFontColor
            // 
            this.colorPickerFontColor.AddColorNameToToolTip = false;
            this.colorPickerFontColor.ButtonDisplayStyle = OfficePickers.ColorPicker.ToolStripColorPickerDisplayType.UnderLineAndImage;
            this.colorPickerFontColor.Color = System.Drawing.Color.Black;
            this.colorPickerFontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colorPickerFontColor.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.FontColor;
            this.colorPickerFontColor.ImageTransparentColor = System.Drawing.Color.White;
            this.colorPickerFontColor.MoreColorsButtonText = "More colors...";
            this.colorPickerFontColor.Name = "colorPickerFontColor";
            this.colorPickerFontColor.NoColorButtonText = "No color";
            this.colorPickerFontColor.Size = new System.Drawing.Size(32, 20);
            this.colorPickerFontColor.Text = "~LabelColor";
            // 
            // buttonMerge
            // 
            this.buttonMerge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonMerge.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.MergeCells;
            this.buttonMerge.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.Size = new System.Drawing.Size(23, 20);
            this.buttonMerge.Text = "~MenuItemMergeCells";
            // 
            // buttonSplit
            // 
            this.buttonSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonSplit.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.SplitCells;
            this.buttonSplit.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonSplit.Name = "buttonSplit";
            this.buttonSplit.Size = new System.Drawing.Size(23, 20);
            this.buttonSplit.Text = "~MenuItemSplitCells";
            // 
            // splitButtonBorder
            // 
            this.splitButtonBorder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.splitButtonBorder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemBorderBottom,
            this.toolStripMenuItemBorderTop,
            this.toolStripMenuItemBorderLeft,
            this.toolStripMenuItemBorderRight,
            this.toolStripSeparator7,
            this.toolStripMenuItemNoBorder,
            this.toolStripMenuItemFullBorder,
            this.toolStripMenuItemOuterBorder,
            this.toolStripSeparator9,
            this.toolStripLabelBorderColor});
            this.splitButtonBorder.Image = ((System.Drawing.Image)(resources.GetObject("splitButtonBorder.Image")));
            this.splitButtonBorder.ImageTransparentColor = System.Drawing.Color.White;
            this.splitButtonBorder.Name = "splitButtonBorder";
            this.splitButtonBorder.Size = new System.Drawing.Size(32, 20);
            this.splitButtonBorder.Text = "~MenuItemBorder";
            // 
            // toolStripMenuItemBorderBottom
            // 
            this.toolStripMenuItemBorderBottom.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemBorderBottom.Image")));
            this.toolStripMenuItemBorderBottom.Name = "toolStripMenuItemBorderBottom";
            this.toolStripMenuItemBorderBottom.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemBorderBottom.Text = "~LabelBottom";
            // 
            // toolStripMenuItemBorderTop
            // 
            this.toolStripMenuItemBorderTop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemBorderTop.Image")));
            this.toolStripMenuItemBorderTop.Name = "toolStripMenuItemBorderTop";
            this.toolStripMenuItemBorderTop.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemBorderTop.Text = "~LabelTop";
            // 
            // toolStripMenuItemBorderLeft
            // 
            this.toolStripMenuItemBorderLeft.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemBorderLeft.Image")));
            this.toolStripMenuItemBorderLeft.Name = "toolStripMenuItemBorderLeft";
            this.toolStripMenuItemBorderLeft.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemBorderLeft.Text = "~LabelLeft";
            // 
            // toolStripMenuItemBorderRight
            // 
            this.toolStripMenuItemBorderRight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemBorderRight.Image")));
            this.toolStripMenuItemBorderRight.Name = "toolStripMenuItemBorderRight";
            this.toolStripMenuItemBorderRight.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemBorderRight.Text = "~LabelRight";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(199, 6);
            // 
            // toolStripMenuItemNoBorder
            // 
            this.toolStripMenuItemNoBorder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemNoBorder.Image")));
            this.toolStripMenuItemNoBorder.Name = "toolStripMenuItemNoBorder";
            this.toolStripMenuItemNoBorder.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemNoBorder.Text = "~MenuItemNoBorder";
            // 
            // toolStripMenuItemFullBorder
            // 
            this.toolStripMenuItemFullBorder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemFullBorder.Image")));
            this.toolStripMenuItemFullBorder.Name = "toolStripMenuItemFullBorder";
            this.toolStripMenuItemFullBorder.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemFullBorder.Text = "~MenuItemFullBorder";
            // 
            // toolStripMenuItemOuterBorder
            // 
            this.toolStripMenuItemOuterBorder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemOuterBorder.Image")));
            this.toolStripMenuItemOuterBorder.Name = "toolStripMenuItemOuterBorder";
            this.toolStripMenuItemOuterBorder.Size = new System.Drawing.Size(202, 22);
            this.toolStripMenuItemOuterBorder.Text = "~MenuItemOuterBorder";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(199, 6);
            // 
            // toolStripLabelBorderColor
            // 
            this.toolStripLabelBorderColor.Name = "toolStripLabelBorderColor";
            this.toolStripLabelBorderColor.Size = new System.Drawing.Size(202, 22);
            this.toolStripLabelBorderColor.Text = "~ButtonColor";
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.ZoomIn;
            this.toolStripButtonZoomIn.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonZoomIn.Text = "~MenuItemViewZoomIn";
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.ZoomOut;
            this.toolStripButtonZoomOut.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonZoomOut.Text = "~MenuItemViewZoomOut";
            // 
            // buttonFitToWindow
            // 
            this.buttonFitToWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonFitToWindow.Image = global::ValdeVan.FluidTools.Table.Controls.Properties.Resources.FitToWindow;
            this.buttonFitToWindow.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonFitToWindow.Name = "buttonFitToWindow";
            this.buttonFitToWindow.Size = new System.Drawing.Size(23, 20);
            this.buttonFitToWindow.Text = "~MenuItemViewFitToWindow";
            // 
            // TableFormattingToolstrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonUndo,
            this.buttonRedo,
            this.toolStripSeparator1,
            this.comboBoxFontFamily,
            this.comboBoxFontSize,
            this.buttonBold,
            this.buttonItalic,
            this.buttonUnderline,
            this.buttonStrikeout,
            this.toolStripSeparator2,
            this.buttonAlignLeft,
            this.buttonAlignCenter,
            this.buttonAlignRight,
            this.toolStripSeparator3,
            this.buttonAlignTop,
            this.buttonAlignMiddle,
            this.buttonAlignBottom,
            this.toolStripSeparator4,
            this.colorPickerBackgroundColor,
            this.colorPickerFontColor,
            this.toolStripSeparator5,
            this.buttonMerge,
            this.buttonSplit,
            this.toolStripSeparator6,
            this.splitButtonBorder,
            this.toolStripSeparator8,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripLoomFactor,
            this.buttonFitToWindow});
            this.ResumeLayout(false);

        }
        #endregion
    }
}
