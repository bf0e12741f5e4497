/*
 * Keeps the ribbon's tile galleries and buttons in step with the form's tool strip menus.
 * UpdateRibbonControlGroup runs only while the ribbon held in _f1a54_ is visible; it raises
 * _f27c1_ and calls six refresh methods in turn. Each refresh rebuilds one gallery from a tool
 * strip drop-down: it draws a preview bitmap per entry, collects the bitmaps in a
 * ListInformationContainer, passes them to FillTileView, then selects the tile that matches the
 * current value read from a field of _f1aa9_. Two helpers copy an image identifier, or the enabled
 * and checked state of a tool strip item, onto a ribbon element looked up by name. The second
 * helper also repeats the copy for a "QAT" element on five items. Every method catches and drops
 * its own exceptions, so a failure ends that step without reaching the caller.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using RenlaRix;

using TBN45;
using GalriVia;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Refreshes the six galleries in a fixed order: line colour, style, start cap, end cap,
        /// width, then the TriCon style. It returns at once when there is no ribbon or the ribbon
        /// is hidden, so a hidden ribbon keeps whatever tiles it last had.
        /// </summary>
        public void UpdateRibbonControlGroup()
        {
            if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible) return;
            try
            {
                // _f27c1_ is true only while the six refresh calls run.
                _f27c1_ = true;
                UpdateViewLineColorToolStripMenuItem();
                UpdateViewLineStyleToolStripMenuItem();
                UpdateViewLineStartToolStripMenuItem();
                UpdateViewLineEndToolStripMenuItem();
                UpdateViewLineWidthToolStripMenuItem();
                UpdateViewTriConStyleToolStripMenuItem();
            }
            finally
            {
                // The finally block clears the flag even if a refresh call throws, so it cannot
                // stay set after this method returns.
                _f27c1_ = false;
            }
        }

        /// <summary>
        /// Puts icon on the ribbon element named item. It does nothing when the ribbon is missing
        /// or hidden, when icon is null, when no element has that name, or when the element already
        /// shows that identifier.
        /// </summary>
        private void _doRibbonControlGroupToolBarStateChanged(RibbonAndStatusBar _RibbonData, string item, string icon)
        {
            if (_RibbonData == null || _RibbonData.Ribbon == null || !_RibbonData.Ribbon.Visible || icon == null) return;
            try
            {
                RibbonElement barlarge = _RibbonData.GetRibbonElement(item);
                if (barlarge == null) return;
                // An identifier that is already equal is not assigned again, so repeated calls
                // with the same icon leave the element untouched.
                if (barlarge.ImageIdentifier == icon) return;
                barlarge.ImageIdentifier = icon;
            }
            catch { }
        }

        /// <summary>
        /// Mirrors a tool strip item onto the ribbon element named item. Enabled is always copied,
        /// while Checked is copied only through the button or menu item casts. The method returns
        /// early when the ribbon is missing or hidden, or when menu is null.
        /// </summary>
        private void _doRibbonControlGroupAffectedBarStateChanged(RibbonAndStatusBar _RibbonData, string item, ToolStripItem menu)
        {
            if (_RibbonData == null || _RibbonData.Ribbon == null || !_RibbonData.Ribbon.Visible || menu == null) return;
            try
            {
                {
                    RibbonElement barlarge = _RibbonData.GetRibbonElement(item);
                    if (barlarge != null)
                    {
                        // Enabled is copied for any ToolStripItem, including types that have no
                        // checked state.
                        barlarge.Enabled = menu.Enabled;
                        (menu as ToolStripButton).IfTypeDo(t => barlarge.Checked = t.Checked);
                        (menu as ToolStripMenuItem).IfTypeDo(t => barlarge.Checked = t.Checked);
                    }
                    // For the undo, redo, save, circuit check and auto-connect items, the same
                    // state is applied again to the element named item plus "QAT". For example, if
                    // barButtonItemUndo holds "X", both "X" and "XQAT" are updated. This step runs
                    // even when no element named item was found.
                    if (item == barButtonItemUndo)
                    {
                        _doRibbonControlGroupAffectedBarStateChanged(_RibbonData, item + "QAT", menu);
                    }
                    else if (item == barButtonItemRedo)
                    {
                        _doRibbonControlGroupAffectedBarStateChanged(_RibbonData, item + "QAT", menu);
                    }
                    else if (item == barButtonItemSave)
                    {
                        _doRibbonControlGroupAffectedBarStateChanged(_RibbonData, item + "QAT", menu);
                    }
                    else if (item == barButtonItemPageCheckCircuit)
                    {
                        _doRibbonControlGroupAffectedBarStateChanged(_RibbonData, item + "QAT", menu);
                    }
                    else if (item == barCheckItemConnectConnectorsAutomatically)
                    {
                        _doRibbonControlGroupAffectedBarStateChanged(_RibbonData, item + "QAT", menu);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Finds the menu item in SelectionMenuItemAssignment whose value equals type by scanning
        /// every key. If several keys map to the same type, the first one in enumeration order is
        /// returned. It returns null when none match or when the scan throws.
        /// </summary>
        private ToolStripMenuItem GetToolStripMenuItem(FTCircuit.SelectionFilterTypes type)
        {
            try
            {
                foreach (ToolStripMenuItem item in SelectionMenuItemAssignment.Keys)
                {
                    if (SelectionMenuItemAssignment[item] == type)
                    {
                        return item;
                    }
                }
            }
            catch { }
            return null;
        }

        #region Tool Strip

        #region LineColor

        /// <summary>
        /// Builds one colour swatch tile for each drop-down entry whose Tag is a Color, and skips
        /// any other entry. It selects the swatch equal to _f1aa9_._f22ee_. When none match, tile 0
        /// is selected; when several match, the last one wins.
        /// </summary>
        internal void UpdateViewLineColorToolStripMenuItem()
        {
            try
            {
                if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible)
                    return;
                // An empty drop-down leaves the gallery as it was. The loop variable is typed
                // ToolStripMenuItem, so any other kind of entry throws, the catch ends the method,
                // and FillTileView is never reached.
                if (toolStripPenColor.DropDownItems.Count > 0)
                {
                    int nSelectionIndex = 0;
                    int nColorIndex = 0;
                    ListInformationContainer _items = new ListInformationContainer();
                    foreach (ToolStripMenuItem menu in toolStripPenColor.DropDownItems)
                    {
                        if ((menu.Tag as Color?) != null)
                        {
                            // The size scales with dpi_scale and is truncated. For example, a
                            // scale of 1.5 gives (int)67.5 by (int)22.5, which is 67 by 22 pixels.
                            Bitmap bmp = new Bitmap((int)(45 * SharedResources.dpi_scale), (int)(15 * SharedResources.dpi_scale));
                            using (Graphics g = Graphics.FromImage(bmp))
                            {
                                g.Clear((Color)menu.Tag);
                                // The border rectangle is one pixel smaller than the bitmap, so
                                // its right and bottom edges fall inside the image.
                                g.DrawRectangle(Pens.Black, new Rectangle(0, 0, bmp.Size.Width - 1, bmp.Size.Height - 1));
                            }
                            _items.Items.Add(new ListInformationItem(null, (Color)menu.Tag, bmp, bmp));
                            if (FTCompare.Equals((Color)menu.Tag, _f1aa9_._f22ee_))
                            {
                                // nColorIndex counts only colour entries, so it matches the tile's
                                // position in the gallery and not the entry's position in the
                                // drop-down.
                                nSelectionIndex = nColorIndex;
                            }
                            nColorIndex++;
                        }
                    }
                    // The gallery is filled before the selection is set, so the index refers to
                    // the tiles just supplied.
                    _f1a54_.FillTileView(barEditItemLineColor, _items);
                    _f1a54_.SetTileViewIndex(barEditItemLineColor, nSelectionIndex);
                }
            }
            catch { }
        }

        #endregion

        #region LineStyle

        /// <summary>
        /// Unlike the colour list, every drop-down entry becomes a tile, so the tile index equals
        /// the entry's position. Only the four styles solid, dash, dot and dash-dot are mapped to a
        /// menu item. Any other value of _f22ed_ leaves tile 0 selected.
        /// </summary>
        internal void UpdateViewLineStyleToolStripMenuItem()
        {
            try
            {
                if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible)
                    return;
                if (toolStripPenStyle.DropDownItems.Count > 0)
                {
                    int nSelectionIndex = 0;
                    int nStyleIndex = 0;
                    LineStyle style = _f1aa9_._f22ed_;
                    ListInformationContainer _items = new ListInformationContainer();
                    foreach (ToolStripMenuItem menu in toolStripPenStyle.DropDownItems)
                    {
                        Bitmap bmp = new Bitmap((int)(89 * SharedResources.dpi_scale), (int)(13 * SharedResources.dpi_scale));
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            // The PaintEventArgs hands the painting method the bitmap's Graphics
                            // together with the bitmap's full bounds as the clip rectangle.
                            _PaintPenStyleMenuIcon(menu, new PaintEventArgs(g, new Rectangle(0, 0, bmp.Width, bmp.Height)));
                        }
                        _items.Items.Add(new ListInformationItem(null, menu, bmp, bmp));
                        if ((style == LineStyle.STY_STDLINE) && (menu == MenuItemPenStyleSolid))
                        {
                            nSelectionIndex = nStyleIndex;
                        }
                        else if ((style == LineStyle.STY_DASH) && (menu == MenuItemPenStyleDash))
                        {
                            nSelectionIndex = nStyleIndex;
                        }
                        else if ((style == LineStyle.STY_DOT) && (menu == MenuItemPenStyleDot))
                        {
                            nSelectionIndex = nStyleIndex;
                        }
                        else if ((style == LineStyle.STY_DASHDOT) && (menu == MenuItemPenStyleDashDot))
                        {
                            nSelectionIndex = nStyleIndex;
                        }
                        nStyleIndex++;
                    }
                    _f1a54_.FillTileView(barEditItemLineStyle, _items);
                    _f1a54_.SetTileViewIndex(barEditItemLineStyle, nSelectionIndex);
                }
            }
            catch { }
        }

        #endregion

        #region LineStart
        /// <summary>
        /// Builds a tile for every start-cap entry and selects the one for _f1aa9_._f22f1_. Ten cap
        /// values each map to one menu item; CAP_NONE maps to _f220b_. Any unmatched cap leaves
        /// tile 0 selected.
        /// </summary>
        internal void UpdateViewLineStartToolStripMenuItem()
        {
            try
            {
                if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible)
                    return;
                if (toolStripLineStart.DropDownItems.Count > 0)
                {
                    int nSelectionIndex = 0;
                    int nCapIndex = 0;
                    LineEndCap cap = _f1aa9_._f22f1_;
                    ListInformationContainer _items = new ListInformationContainer();
                    foreach (ToolStripMenuItem menu in toolStripLineStart.DropDownItems)
                    {
                        Bitmap bmp = new Bitmap((int)(89 * SharedResources.dpi_scale), (int)(13 * SharedResources.dpi_scale));
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            _PaintLineStartMenuIcon(menu, new PaintEventArgs(g, new Rectangle(0, 0, bmp.Width, bmp.Height)));
                        }
                        _items.Items.Add(new ListInformationItem(null, menu, bmp, bmp));
                        // Each branch needs both the cap value and the exact menu instance to
                        // match. A cap whose menu item is not in the drop-down therefore selects
                        // nothing.
                        if ((cap == LineEndCap.CAP_NONE) && (menu == _f220b_))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW1) && (menu == MenuItemLineStart1))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW2) && (menu == MenuItemLineStart2))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW3) && (menu == MenuItemLineStart3))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_BLIND_PLUG0) && (menu == MenuItemLineStart4))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_BLIND_PLUG1) && (menu == MenuItemLineStart5))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_BLIND_PLUG2) && (menu == MenuItemLineStart6))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW1R) && (menu == MenuItemLineStart7))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW2R) && (menu == MenuItemLineStart8))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW3R) && (menu == MenuItemLineStart9))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        nCapIndex++;
                    }
                    _f1a54_.FillTileView(barEditItemLineStart, _items);
                    _f1a54_.SetTileViewIndex(barEditItemLineStart, nSelectionIndex);
                }
            }
            catch { }
        }
        #endregion

        #region LineEnd
        /// <summary>
        /// Follows the same steps as the start-cap gallery, but reads _f1aa9_._f22f2_, paints with
        /// _PaintLineEndMenuIcon and maps the ten caps to the MenuItemLineEnd items.
        /// </summary>
        internal void UpdateViewLineEndToolStripMenuItem()
        {
            try
            {
                if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible)
                    return;
                if (toolStripLineEnd.DropDownItems.Count > 0)
                {
                    int nSelectionIndex = 0;
                    int nCapIndex = 0;
                    LineEndCap cap = _f1aa9_._f22f2_;
                    ListInformationContainer _items = new ListInformationContainer();
                    foreach (ToolStripMenuItem menu in toolStripLineEnd.DropDownItems)
                    {
                        Bitmap bmp = new Bitmap((int)(89 * SharedResources.dpi_scale), (int)(13 * SharedResources.dpi_scale));
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            _PaintLineEndMenuIcon(menu, new PaintEventArgs(g, new Rectangle(0, 0, bmp.Width, bmp.Height)));
                        }
                        _items.Items.Add(new ListInformationItem(null, menu, bmp, bmp));

                        if ((cap == LineEndCap.CAP_NONE) && (menu == MenuItemLineEndNone))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW1) && (menu == MenuItemLineEnd1))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW2) && (menu == MenuItemLineEnd2))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW3) && (menu == MenuItemLineEnd3))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_BLIND_PLUG0) && (menu == MenuItemLineEnd4))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_BLIND_PLUG1) && (menu == MenuItemLineEnd5))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_BLIND_PLUG2) && (menu == MenuItemLineEnd6))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW1R) && (menu == MenuItemLineEnd7))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW2R) && (menu == MenuItemLineEnd8))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        else if ((cap == LineEndCap.CAP_ARROW3R) && (menu == MenuItemLineEnd9))
                        {
                            nSelectionIndex = nCapIndex;
                        }
                        nCapIndex++;
                    }
                    _f1a54_.FillTileView(barEditItemLineEnd, _items);
                    _f1a54_.SetTileViewIndex(barEditItemLineEnd, nSelectionIndex);
                }
            }
            catch { }
        }
        #endregion

        #region LineWidth
        /// <summary>
        /// Builds a tile for each width entry whose Tag is an int. That Tag is used as an index
        /// into SharedResources.thickness_list(). A Tag outside that array throws, and the catch
        /// then skips filling the gallery.
        /// </summary>
        internal void UpdateViewLineWidthToolStripMenuItem()
        {
            try
            {
                if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible)
                    return;
                if (toolStripPenWidth.DropDownItems.Count > 0)
                {
                    int nSelectionIndex = 0;
                    int nThicknessIndex = 0;
                    double Thickness = _f1aa9_._f22ec_;
                    double[] TE = SharedResources.thickness_list();
                    ListInformationContainer _items = new ListInformationContainer();
                    foreach (ToolStripMenuItem menu in toolStripPenWidth.DropDownItems)
                    {
                        if ((menu.Tag as int?) != null)
                        {
                            double scale = SharedResources.dpi_scale;
                            // The preview is half the width of the other line galleries. At scale
                            // 1 it is (int)44.5 = 44 by 13 pixels.
                            Bitmap bmp = new Bitmap((int)(89 * scale / 2), (int)(13 * scale));
                            using (Graphics g = Graphics.FromImage(bmp))
                            {
                                // The pen width is the thickness doubled, scaled, then truncated
                                // to an int. For example, a thickness of 1.5 at scale 1 gives 3.
                                // Round caps and joins draw the sample with rounded ends.
                                using (Pen p = new Pen(Color.Black, (int)(TE[(int)menu.Tag] * 2 * scale)))
                                {
                                    p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                                    p.StartCap = p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                                    // The line runs along the vertical middle of the bitmap, from
                                    // the left edge to the last column.
                                    g.DrawLine(p, 0, bmp.Height / 2, bmp.Width - 1, bmp.Height / 2);
                                }
                            }
                            // The tile text is the thickness divided by 6, formatted with the
                            // current culture. For example, a thickness of 3 gives "0.5". The Tag
                            // index, not the thickness, is stored as the item's value.
                            _items.Items.Add(new ListInformationItem(((double)(TE[(int)menu.Tag] / 6)).ToString(), menu.Tag, bmp, bmp));
                            // The current width is compared with the listed thickness through
                            // FTCompare.Equals. The last matching entry decides the selection.
                            if (FTCompare.Equals(Thickness, TE[(int)menu.Tag]))
                            {
                                nSelectionIndex = nThicknessIndex;
                            }
                            nThicknessIndex++;
                        }
                    }
                    _f1a54_.FillTileView(barEditItemLineWidth, _items);
                    _f1a54_.SetTileViewIndex(barEditItemLineWidth, nSelectionIndex);
                }
            }
            catch { }
        }
        #endregion

        #region TriConStyle
        /// <summary>
        /// Builds a tile for each drop-down entry that is a ToolStripMenuItem with a TriConStyle
        /// Tag. It reads the entries as ToolStripItem and casts them with as, so separators and
        /// other entries are skipped instead of throwing. The tile matching _f1aa9_._f22f3_ is
        /// selected.
        /// </summary>
        internal void UpdateViewTriConStyleToolStripMenuItem()
        {
            try
            {
                if (_f1a54_ == null || _f1a54_.Ribbon == null || !_f1a54_.Ribbon.Visible)
                    return;
                if (_f224e_.DropDownItems.Count > 0)
                {
                    int nSelectionIndex = 0;
                    int iIndex = 0;
                    FTComponent.ComponentGraphics.TriConStyle conStyle = _f1aa9_._f22f3_;
                    ListInformationContainer _items = new ListInformationContainer();
                    CompCtrls.TriConDrawImageList tdil = new CompCtrls.TriConDrawImageList();
                    foreach (ToolStripItem xmenu in _f224e_.DropDownItems)
                    {
                        ToolStripMenuItem menu = xmenu as ToolStripMenuItem;
                        if ((menu != null) && (menu.Tag as FTComponent.ComponentGraphics.TriConStyle?) != null)
                        {
                            // A fresh TriConDrawImageList is created on every refresh and supplies
                            // the bitmap for each style.
                            Bitmap bmp = tdil.GetBitmap((FTComponent.ComponentGraphics.TriConStyle)menu.Tag);
                            // Above a scale of 1.05 the image is redrawn as a square 31 pixels per
                            // side times the scale. For example, a scale of 1.25 gives (int)38.75
                            // = 38 pixels. At lower scales the image is used as returned.
                            if (SharedResources.dpi_scale > 1.05)
                            {
                                bmp = new Bitmap(bmp, (int)(31 * SharedResources.dpi_scale), (int)(31 * SharedResources.dpi_scale));
                            }
                            _items.Items.Add(new ListInformationItem(null, menu.Tag, bmp, bmp));
                            if (conStyle == (FTComponent.ComponentGraphics.TriConStyle)menu.Tag)
                            {
                                nSelectionIndex = iIndex;
                            }
                            // This index advances only for entries that produced a tile, so it
                            // matches the gallery's position.
                            iIndex++;
                        }
                    }
                    // As in the other galleries, the tiles are filled first and then the matching
                    // index is selected. Tile 0 is selected when no style matched.
                    _f1a54_.FillTileView(barEditItemTriCon, _items);
                    _f1a54_.SetTileViewIndex(barEditItemTriCon, nSelectionIndex);
                }
            }
            catch { }
        }
        #endregion

        #endregion
        /// <summary>
        /// This field is set only inside UpdateRibbonControlGroup and is true exactly while its
        /// refresh calls run.
        /// </summary>
        private bool _f27c1_;
    }
}
