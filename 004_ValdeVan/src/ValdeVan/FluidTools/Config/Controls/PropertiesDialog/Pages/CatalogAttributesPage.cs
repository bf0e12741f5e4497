/*
 * Builds the catalogue-attributes tab of a component properties dialog, but only when the product
 * catalogue function is licensed; the tab shows a caller-supplied attribute grid under a small
 * toolbar. Create rejects unusable input. The constructor then lays out the page as an
 * options-page XML element and attaches grid event handlers once. When the options page later
 * creates its cells, OptionCellCreated fills the toolbar cell with a lazily built panel and the
 * grid cell with the shared grid. Toolbar clicks and grid changes re-run the base clipboard check,
 * UpdateToolStripButtonStates sets the button states, and ApplyValuesTo hands edited values back
 * to the grid views.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.DocMgmt;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.Interfaces;
using ValdeVan.FluidTools.Config.Controls.Utilities.ComponentAttributes;
using ValdeVan.FluidTools.Config.Controls.Utilities.ComponentAttributes.Features;
using ValdeVan.FluidTools.Config.Utilities;
using DevExpress.Utils;
using BrineVio;
using GalriVia;
using SASS_Standards;
// the one-line input dialog (description + input text)
using SingleLineOptionDialog = ValdeVan.FluidTools.Config.Controls.InputDialog;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages;

/// <summary>
/// to edit custom component attributes
/// </summary>
public class CatalogAttributesPage : BaseClassForAttributePages
{
    /// <summary>
    /// The attribute grid views come from the caller and are only borrowed: their grid is placed
    /// into a cell, and ApplyValuesTo is passed on to them.
    /// </summary>
    private ComponentAttributeGridViews _preDefinedAttributeGridControl;
    /// <summary>
    /// Created on the first toolbar cell request and reused on later ones, so the toolbar buttons
    /// and their Click handlers are built only once per page.
    /// </summary>
    private Panel _panelContent;
    private ToolStrip toolStripDkiData;
    private ToolStripButton toolStripButtonDKICut;
    private ToolStripButton toolStripButtonDKICopy;
    private ToolStripButton toolStripButtonDKIPaste;
    private ToolStripButton toolStripButtonDKIDelete;
    private ToolStripButton toolStripButtonDKIEdit;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripSeparator toolStripSeparator9;
    /// <summary>
    /// Set by PrepareForm once the grid handlers are attached; it stops a second call from
    /// attaching them again to the same grid, which would run each handler twice per event.
    /// </summary>
    private bool _eventsAdded;

    /// <summary>
    /// Returns a catalogue attribute page for a component
    /// </summary>
    public static CatalogAttributesPage Create
        (List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c, FTCircuit circ, FTProject prj,
            PropertiesDialogContext context,
            ComponentAttributeGridViews componentAttributeGridViews, Action<bool> lockDialog, Func<bool> isDialogLocked)
    {
        // Each failure path yields null rather than a page: a missing component or graphics
        // properties, an unlicensed product catalogue, missing grid views, or any exception thrown
        // during construction.
        try
        {
            if (c == null || c.GraphProps == null)
            {
                return null;
            }

            if (!SharedResources.Allowed(SharedResources.LicensedFunctions.ProductCatalog))
            {
                return null;
            }

            if (componentAttributeGridViews == null)
            {
                return null;
            }

            return new CatalogAttributesPage(pageStyles, c, circ, prj, context, componentAttributeGridViews,
                lockDialog, isDialogLocked);
        }
        catch (Exception)
        {
        }

        return null;
    }

    /// <summary>
    /// construcotr
    /// </summary>
    protected CatalogAttributesPage
        (List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c, FTCircuit circ, FTProject prj, PropertiesDialogContext context,
            ComponentAttributeGridViews componentAttributeGridViews, Action<bool> lockDialog,
            Func<bool> isDialogLocked) : base("dki-data", c, circ, prj, context, null, lockDialog, isDialogLocked)
    {
        _preDefinedAttributeGridControl = componentAttributeGridViews;
        // DisplayName and the part identifier must be set before CreatePageXml, which copies both
        // into the page definition; like the other tilde-prefixed texts here, the display name is
        // a key resolved by translation.
        DisplayName = "~LabelCatalogueProperties";
        _optionsPagePartIdentifier = "dialog-comp-props-tab-dki-attribs";

        // The layout is built first, then the grid handlers are attached through SetOptionValues.
        CreatePageXml(pageStyles, c);
        SetOptionValues();
    }

    private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c)
    {
        // Six layout columns; the body gets two rows, one for the toolbar cell and one for the
        // grid cell, whose idents OptionCellCreated matches later to insert the real controls.
        var page = new Base.OptionsPageBuilder.Page(Ident)
        {
            DisplayName = DisplayName,
            PartIdentifier = _optionsPagePartIdentifier,
            Columns = 6
        };
        if (pageStyles != null)
        {
            foreach (var style in pageStyles)
            {
                page.AddStyle(style);
            }
        }

        page.Body.Text = DisplayName;
        page.Body.Style.Ident = "header";
        page.Body.AddRow().AddDefaultCell("DkiData.ToolStrip");
        var row = page.Body.AddRow();
        // The grid row takes the remaining height, so the grid grows with the page while the
        // toolbar row keeps its own size; the bottom margin of 30 leaves space under the grid.
        row.FillRemainingSpace = 1;
        var cell1 = row.AddDefaultCell("DkiData.Grid");
        cell1.Style.ContentAlignment = System.Drawing.ContentAlignment.TopLeft;
        cell1.Style.Margin.Bottom = 30;

        // Only the generated XML element is kept; the Page object itself is not stored.
        _optionsPagePartElement = page.CreateXmlNode(false);
    }

    /// <summary>
    /// prepare the form
    /// </summary>
    private void SetOptionValues()
    {
        try
        {
            // Any exception while attaching the handlers is swallowed, so the page is still
            // created, but toolbar states may then not follow grid changes.
            PrepareForm();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Update components and circuit
    /// </summary>
    public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj)
    {
        // Nothing is written unless the component and circuit are given and grid views exist; the
        // project is passed on unchecked and may be null.
        if (c == null || circ == null)
        {
            return;
        }

        if (_preDefinedAttributeGridControl == null)
        {
            return;
        }

        _preDefinedAttributeGridControl.ApplyValuesTo(c, circ, prj);
    }


    public override void OptionCellCreated(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
    {
        // The base handler runs first; only BrineVio custom cells carrying one of the two idents
        // from CreatePageXml are filled here, and all other cells are left as the base made them.
        base.OptionCellCreated(sender, eventArgs);
        if (sender is BrineVio.CustomCell cell)
        {
            if (cell.Ident == "DkiData.ToolStrip")
            {
                // If the cell is created again, the existing panel and its toolbar are reused
                // instead of building new buttons.
                if (_panelContent == null)
                {
                    #region ToolStrip

                    toolStripButtonDKICut = new ToolStripButton()
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = Properties.Resources.Cut,
                        ImageTransparentColor = System.Drawing.Color.Magenta,
                        Text = "~MenuItemCut"
                    };
                    toolStripButtonDKICut.Click += toolStripButtonDKICut_Click;
                    toolStripButtonDKICopy = new ToolStripButton()
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = Properties.Resources.Copy,
                        ImageTransparentColor = System.Drawing.Color.Magenta,
                        Text = "~MenuItemCopy"
                    };
                    toolStripButtonDKICopy.Click += toolStripButtonDKICopy_Click;
                    toolStripButtonDKIPaste = new ToolStripButton()
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Enabled = false,
                        Image = Properties.Resources.Paste,
                        ImageTransparentColor = System.Drawing.Color.Magenta,
                        Text = "~MenuItemPaste"
                    };
                    toolStripSeparator3 = new ToolStripSeparator();
                    toolStripButtonDKIDelete = new ToolStripButton()
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = Properties.Resources.Delete,
                        ImageTransparentColor = System.Drawing.Color.Magenta,
                        Text = "~MenuItemDelete"
                    };
                    toolStripButtonDKIDelete.Click += toolStripButtonDKIDelete_Click;
                    toolStripSeparator9 = new ToolStripSeparator();
                    toolStripButtonDKIEdit = new ToolStripButton()
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = Properties.Resources.Rename,
                        ImageTransparentColor = System.Drawing.Color.Magenta,
                        Text = "~MenuItemEdit"
                    };
                    toolStripButtonDKIEdit.Click += toolStripButtonDKIEdit_Click;
                    toolStripDkiData = new ToolStrip()
                    {
                        GripStyle = ToolStripGripStyle.Hidden,
                        Dock = DockStyle.Fill,
                        RenderMode = ToolStripRenderMode.System
                    };
                    toolStripDkiData.Items.AddRange(new ToolStripItem[]
                    {
                        toolStripButtonDKICut,
                        toolStripButtonDKICopy,
                        toolStripButtonDKIPaste,
                        toolStripSeparator3,
                        toolStripButtonDKIDelete,
                        toolStripSeparator9,
                        toolStripButtonDKIEdit
                    });
                    // Button texts are tilde-prefixed keys, translated in one pass once all items
                    // are in the strip.
                    SharedResources.TranslateControls(toolStripDkiData.Items);

                    // AutoSize lets the panel take the toolbar's height, and the strip fills the
                    // panel.
                    _panelContent = new Panel { AutoSize = true };
                    _panelContent.Controls.Add(toolStripDkiData);

                    #endregion
                }

                cell.CellControl = _panelContent;

                // The reused panel stays the page's own: the cell must not dispose it.
                cell.CellControlExtern = true;
            }
            else if (cell.Ident == "DkiData.Grid")
            {
                cell.PreferredHeight = -1;
                cell.CellControl = _preDefinedAttributeGridControl.AttributeGrid;
                // A minimum size is set only when none exists yet, and it is 20 pixels smaller
                // than the current size in each direction: a 400 by 300 grid gets a minimum of 380
                // by 280.
                if (cell.CellControl.MinimumSize.IsEmpty)
                {
                    cell.CellControl.MinimumSize =
                        System.Drawing.Size.Subtract(cell.CellControl.Size, new System.Drawing.Size(20, 20));
                }

                // As with the toolbar panel, the grid belongs to the grid views passed in, so the
                // cell is marked as not owning it.
                cell.CellControlExtern = true;
            }
        }
    }

    #region Button clicks

    private void toolStripButtonDKICopy_Click(object sender, EventArgs e)
    {
        // Copy, cut and delete differ only in the two flags passed to CopyGridRows: copy passes
        // true and false, cut true and true, delete false and true. Each then re-runs the
        // clipboard check, because rows or clipboard content may have changed.
        FTComponent.ComponentAttribute.CopyGridRows(_preDefinedAttributeGridControl.AttributeGrid, true, false);
        CheckClipBoard();
    }

    private void toolStripButtonDKICut_Click(object sender, EventArgs e)
    {
        FTComponent.ComponentAttribute.CopyGridRows(_preDefinedAttributeGridControl.AttributeGrid, true, true);
        CheckClipBoard();
    }

    private void toolStripButtonDKIDelete_Click(object sender, EventArgs e)
    {
        FTComponent.ComponentAttribute.CopyGridRows(_preDefinedAttributeGridControl.AttributeGrid, false, true);
        CheckClipBoard();
    }

    private void toolStripButtonDKIEdit_Click(object sender, EventArgs e)
    {
        try
        {
            // With several rows selected, one modal editor opens per row in turn, each owned by
            // the toolbar panel.
            foreach (DataGridViewRow row in _preDefinedAttributeGridControl.AttributeGrid.SelectedRows)
            {
                // Column 1 holds the attribute value and column 0 its name; only rows tagged with
                // a ComponentAttribute are edited, and other selected rows are passed over.
                var cell = row.Cells[1];
                if (row.Tag != null && row.Tag is FTComponent.ComponentAttribute && (FTComponent.ComponentAttribute)row.Tag != null)
                {
                    // The properties dialog is locked while the modal value editor is open and
                    // unlocked afterwards; an exception thrown between the two calls still unlocks
                    // the dialog before it is swallowed below.
                    _lockDialog?.Invoke(true);
                    try
                    {

                    // A null value in either cell throws here; the outer catch swallows it and
                    // ends the loop, so later selected rows are not edited.
                    string oldValue = cell.Value.ToString();
                    string attName = row.Cells[0].Value.ToString();
                    var dialog = new SingleLineOptionDialog()
                    {
                        Input = oldValue,
                        Description = attName,
                        Text = SharedResources.TransProg("~LabelAttributeValue")
                    };
                    if (dialog.ShowDialog(_panelContent) == DialogResult.OK)
                    {
                        // The new text is written only on OK; setting the cell raises the grid's
                        // CellValueChanged event, whose handler re-runs the clipboard check.
                        cell.Value = dialog.Input;
                    }
                    }
                    finally
                    {
                        _lockDialog?.Invoke(false);
                    }
                }
            }
        }
        catch
        {
        }
    }

    #endregion

    /// <summary>
    /// Selection changes and value changes in the grid both re-run the base clipboard check, so the
    /// toolbar can follow the grid state.
    /// </summary>
    private void datagridComponentProps_SelectionChanged(object sender, EventArgs e)
    {
        CheckClipBoard();
    }

    private void datagridComponentProps_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        CheckClipBoard();
    }

    private void datagridComponentProps_KeyPress(object sender, KeyPressEventArgs e)
    {
    }

    /// <summary>
    /// attach the grid event handlers once
    /// </summary>
    private void PrepareForm()
    {
        // Called from the constructor through SetOptionValues; the flag keeps a repeated call from
        // adding duplicate handlers to the shared grid.
        if (_eventsAdded)
        {
            return;
        }

        _preDefinedAttributeGridControl.AttributeGrid.CellValueChanged +=
            datagridComponentProps_CellValueChanged;
        _preDefinedAttributeGridControl.AttributeGrid.SelectionChanged += datagridComponentProps_SelectionChanged;
        _preDefinedAttributeGridControl.AttributeGrid.KeyPress += datagridComponentProps_KeyPress;
        _eventsAdded = true;
    }

    protected override void UpdateToolStripButtonStates(bool clipBoardContainsPastableData)
    {
        // Copy, cut and delete are enabled together whenever the grid views report selectable
        // attributes; edit is enabled only when, in addition, the selected attribute is editable.
        toolStripButtonDKICopy.Enabled =
            toolStripButtonDKICut.Enabled = toolStripButtonDKIDelete.Enabled = _preDefinedAttributeGridControl.ContainsSelectableAttributes;
        toolStripButtonDKIEdit.Enabled = toolStripButtonDKICopy.Enabled && _preDefinedAttributeGridControl.CanEditSelectedAttribute;
    }
}
