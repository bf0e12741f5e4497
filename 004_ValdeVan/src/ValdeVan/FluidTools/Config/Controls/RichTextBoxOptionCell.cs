using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.Config.Controls;
using GalriVia;
using GalriVia.Options;
using GalriVia.OS;

namespace ValdeVan.FluidTools.Config.Controls
{
    /// <summary>
    /// Constructs a <see cref="RichTextBox"/>.
    /// </summary>
    public class RichTextBoxOptionCell : BrineVio.OptionCell
    {
        #region fields
        /// <summary>
        /// Indicates whether value change events of the control shall be ignored.
        /// </summary>
        private bool __ignoreChangeEvents;

        /// <summary>
        /// The menu items are kept as fields so the Opening handler can enable or disable them.
        /// </summary>
        private ToolStripMenuItem MenuItemUndo;
        private ToolStripMenuItem MenuItemRedo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuItemCut;
        private ToolStripMenuItem MenuItemCopy;
        private ToolStripMenuItem MenuItemPaste;
        private ToolStripMenuItem MenuItemDelete;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuItemSelectAll;

        /// <summary>
        /// Converts the lines of the control from and to an invariant string.
        /// </summary>
        private StringArrayConverter __invariantCultureConverter = new StringArrayConverter();
        #endregion fields

        #region properties

        /// <summary>
        /// Gets or sets the text that is displayed.
        /// </summary>
        public override string Value
        {
            get
            {
                // The converter joins the control's lines into one culture-invariant string, and
                // that string is the cell value. Each read refreshes base.Value from the control;
                // the ordinal check skips rewriting an equal string.
                if (this.CellControl != null && __invariantCultureConverter != null)
                {
                    string controlText = (string)__invariantCultureConverter.ConvertToInvariantString(this.CellControl.Lines);
                    if (!string.Equals(base.Value, controlText, StringComparison.Ordinal))
                    {
                        base.Value = controlText;
                    }
                }

                return base.Value;
            }

            set
            {
                base.Value = value;
                if (this.CellControl != null && __invariantCultureConverter != null)
                {
                    // Programmatic updates set the flag so the resulting TextChanged is not
                    // reported as a user edit.
                    this.__ignoreChangeEvents = true;
                    this.CellControl.Lines = (string[])__invariantCultureConverter.ConvertFromInvariantString(value);
                    this.__ignoreChangeEvents = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }

            set
            {
                // The read-only state is written both to the backing field and to the RichTextBox,
                // so the control itself blocks typing.
                _readOnly = this.CellControl.ReadOnly = value;
            }

        }

        /// <summary>
        /// Gets the control managed by this cell or sets the one to be used.
        /// </summary>
        public RichTextBox CellControl
        {
            get
            {
                return this._cellControl as RichTextBox;
            }
            private set
            {
                this._cellControl = value;
            }
        }

        /// <summary>Gets or sets the minimum height the control should have.</summary>
        /// <remarks>If the property <i>CellControl</i> is set and this does not return null, the
        /// initial height is used also when managed control is replaced.</remarks>
        public int MinimumControlHeight
        {
            get;
            set;
        }

        #endregion properties

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBoxOptionCell"/> class.
        /// </summary>
        /// <param name="ident">The identifier string.</param>
        /// <param name="value">The value string.</param>
        public RichTextBoxOptionCell(string ident, string value)
            : base(BrineVio.CellType.UserControlCell)
        {
            this.Ident = ident;

            //Create the richtextbox
            this.CellControl = new RichTextBox();

            // The value is applied before TextChanged is subscribed, so construction never raises
            // a change event.
            this.Value = value;

            //React on value changes made by user
            this.CellControl.TextChanged += new EventHandler(this.CellControl_TextChanged);

            //Apply context menu
            this.CellControl.ContextMenuStrip = this.CreateContextMenuStrip();

            //Define event handler for the paste-shortcut that doesn't get handled by the context menu strip
            this.CellControl.KeyDown += new KeyEventHandler(this.CellControl_KeyDown);
        }
        #endregion construction

        #region private methods
        /// <summary>
        /// Determines the size the cell control should have.
        /// </summary>
        /// <param name="labelWidth">The label width.</param>
        /// <returns>
        /// The control size the label should have or <see cref="Size.Empty"/> if none was detected.
        /// </returns>
        protected override Size DetermineEffectiveControlSize(int labelWidth)
        {
            Size size = base.DetermineEffectiveControlSize(labelWidth);

            // Make the control so wide as the organizer needs. Switch the height control between
            // initial size if set.
            size.Width = labelWidth;
            // Width always follows labelWidth. Height is only raised to MinimumControlHeight,
            // never lowered: base height 20 with minimum 60 gives 60, and base height 80 stays 80.
            if (size.Height < this.MinimumControlHeight)
            {
                size.Height = this.MinimumControlHeight;
            }

            return size;
        }

        /// <summary>
        /// Calculates the layout of all belonging controls but does not render it.
        /// </summary>
        /// <param name="viewport">The parent where the cell control shall belong to.</param>
        /// <param name="x">The x coordinate for the upper left corner.</param>
        /// <param name="y">The y coordinate for the upper left corner.</param>
        /// <param name="width">The width of the cell.</param>
        /// <param name="height">The maximum height of the cell.</param>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // Grow the control to the available cell area before the base lays it out.
            this.AdjustControlSizeToMaximum(width, height);

            base.CalcLayout(viewport, x, y, width, height);
        }
        #endregion private methods

        #region event handler
        /// <summary>
        /// Handles the TextChanged event of the CellControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CellControl_TextChanged(object sender, EventArgs e)
        {
            if (this.__ignoreChangeEvents)
            {
                return;
            }

            // Value re-reads the lines, so subscribers get the text as it is after the edit.
            this.OnValueChanged(this, new BrineVio.FSOptionEventArgs(this.Ident, this.Value));
        }

        /// <summary>
        /// Handles the KeyDown event that is used to detect "paste" shortcut.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void CellControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Any exception here is swallowed, so a failed paste leaves the text unchanged and
            // typing keeps working.
            try
            {
                //Paste when "Shift+Insert" was typed
                if (e.Shift && e.KeyCode == Keys.Insert)
                {
                    // Goes through OnPasteAction so the same checks and plain-text insert apply as
                    // for the menu entry. Handled is set so the key is not processed again by the
                    // control.
                    this.OnPasteAction(sender, e);
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the context menu strip.
        /// </summary>
        /// <returns>The created context menu strip.</returns>
        protected virtual ContextMenuStrip CreateContextMenuStrip()
        {
            ContextMenuStrip cms = null;

            try
            {
                cms = new ContextMenuStrip();
                // Item states are refreshed each time the menu opens, not once at creation.
                cms.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);
                cms.SuspendLayout();

                // The "~" texts are handed to TranslateControls after the items are added.
                this.MenuItemUndo = new ToolStripMenuItem("~MenuItemUndo", Properties.Resources.Undo, 
                    this.OnUndoAction, Keys.Control | Keys.Z);
                this.MenuItemRedo = new ToolStripMenuItem("~MenuItemRedo", Properties.Resources.Redo, 
                    this.OnRedoAction, Keys.Control | Keys.Shift | Keys.Z);

                this.toolStripSeparator1 = new ToolStripSeparator();

                this.MenuItemCut = new ToolStripMenuItem("~MenuItemCut", Properties.Resources.Cut, 
                    this.OnCutAction, Keys.Control | Keys.X);
                this.MenuItemCopy = new ToolStripMenuItem("~MenuItemCopy", Properties.Resources.Copy, 
                    this.OnCopyAction, Keys.Control | Keys.C);
                this.MenuItemPaste = new ToolStripMenuItem("~MenuItemPaste", Properties.Resources.Paste, 
                    this.OnPasteAction, Keys.Control | Keys.V);
                // Delete removes the selection, or the single character at the caret when nothing
                // is selected.
                this.MenuItemDelete = new ToolStripMenuItem("~MenuItemDelete", Properties.Resources.Delete, 
                    this.MenuItemDelete_Click, Keys.Delete);

                this.toolStripSeparator2 = new ToolStripSeparator();

                this.MenuItemSelectAll = new ToolStripMenuItem("~MenuItemSelectAll", null, 
                    this.OnSelectAllAction, Keys.Control | Keys.A);

                cms.Items.AddRange(new ToolStripItem[]
                            {
                                this.MenuItemUndo, this.MenuItemRedo, this.toolStripSeparator1,
                                this.MenuItemCut, this.MenuItemCopy, this.MenuItemPaste, this.MenuItemDelete, this.toolStripSeparator2,
                                this.MenuItemSelectAll
                            });

                // Translation runs after AddRange so that every item, separators included, is
                // covered.
                SharedResources.TranslateControls(cms.Items);
                cms.ResumeLayout();

                return cms;
            }
            catch (Exception)
            {
            }

            // On any failure null is returned and the control gets no context menu.
            return null;
        }

        private void OnCutAction(object sender, EventArgs e)
        {
            if ((this.CellControl != null) && !this.CellControl.IsDisposed)
            {
                this.CellControl.Cut();
            }
        }

        private void OnCopyAction(object sender, EventArgs e)
        {
            if ((this.CellControl != null) && !this.CellControl.IsDisposed)
            {
                this.CellControl.Copy();
            }
        }

        private void OnPasteAction(object sender, EventArgs e)
        {
            if (this.CellControl == null)
            {
                return;
            }

            if (this.CellControl.IsDisposed)
            {
                return;
            }

            // The clipboard is checked at the time of the paste, so nothing is inserted while it
            // holds no text the control accepts.
            if (!this.CellControl.CanPaste(DataFormats.GetFormat(DataFormats.Text)))
            {
                return;
            }

            // Only the clipboard's plain text is inserted, replacing the current selection.
            this.CellControl.SelectedText = Clipboard.GetText();
        }

        private void MenuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                int pos = this.CellControl.SelectionStart;
                // With no selection one character is removed. Example: caret at 3 with no
                // selection removes the character at index 3.
                int len = (this.CellControl.SelectionLength > 0) ? this.CellControl.SelectionLength : 1;

                if (this.CellControl.Text != null)
                {
                    // If pos + len runs past the end of the text, nothing is removed, e.g. the
                    // caret at the very end.
                    if (this.CellControl.Text.Length >= pos + len)
                    {
                        // Assigning Text raises TextChanged, so the deletion is reported as a user
                        // edit. The caret is put back where the removed text began.
                        this.CellControl.Text = this.CellControl.Text.Remove(pos, len);
                        this.CellControl.SelectionStart = pos;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects the whole text.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSelectAllAction(object sender, EventArgs e)
        {
            if ((this.CellControl != null) && !this.CellControl.IsDisposed)
            {
                this.CellControl.SelectAll();
            }
        }

        /// <summary>
        /// Undoes the last edit.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnUndoAction(object sender, EventArgs e)
        {
            if ((this.CellControl != null) && !this.CellControl.IsDisposed)
            {
                this.CellControl.Undo();
            }
        }

        private void OnRedoAction(object sender, EventArgs e)
        {
            if ((this.CellControl != null) && !this.CellControl.IsDisposed)
            {
                this.CellControl.Redo();
            }
        }

        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if ((this.CellControl == null) || this.CellControl.IsDisposed)
            {
                return;
            }

            // Cut, copy and delete need a selection. Paste needs text on the clipboard that the
            // control accepts.
            this.MenuItemCut.Enabled = this.CellControl.SelectionLength > 0;
            this.MenuItemCopy.Enabled = this.CellControl.SelectionLength > 0;
            this.MenuItemDelete.Enabled = this.CellControl.SelectionLength > 0;
            this.MenuItemPaste.Enabled = this.CellControl.CanPaste(DataFormats.GetFormat(DataFormats.Text));
            this.MenuItemSelectAll.Enabled = this.CellControl.Text.Length > 0;
            this.MenuItemUndo.Enabled = this.CellControl.CanUndo;
            this.MenuItemRedo.Enabled = this.CellControl.CanRedo;
        }

        #endregion event handler
    }
}
