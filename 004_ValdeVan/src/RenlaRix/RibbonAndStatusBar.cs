/*
 * Builds a DevExpress ribbon and its status bar, and keeps a string-keyed table of RibbonElement
 * wrappers for the pages, groups, items, popup menus and links made through the Create and Add
 * methods, so callers can reach elements by ident. Item clicks, group caption buttons and
 * edit-value changes all go out through the single RibbonEvent. A quick access toolbar entry is a
 * separate copy named with a "QAT" suffix, recorded in qatItemsDic. The Fill, Set, caption and
 * Translate methods repeat their work on that copy, and value changes between original and copy
 * are mirrored directly or through a short one-shot timer, with blockEventItem absorbing the
 * echoed change. Tile-view drop-downs keep their last item list in a buffer and dispose older
 * bitmaps later on a second timer. CreateRibbonControl has to run first, because the creators
 * either check the ribbon and return false or dereference it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Internal;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.TableLayout;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using RenlaRix.Extensions;
using RibbonButtonStyle = DevExpress.XtraBars.BarButtonStyle;
using BarItemAlignment = DevExpress.XtraBars.BarItemLinkAlignment;

namespace RenlaRix
{
    // Control architecture and extensions:
    // Each RibbonElement is derived from a particular product control. 
    // The RibbonElement stores both the original data and product element in easily accessible form. 
    // The element interface is an extension of that product.
    // Each RibbonElementTable uses a particular product control element to communicate with other product and form layers.
    // The goal is to minimize many access layers that 
    //      may cause problems when trying to access and make decisions from the product control element.


    /// <summary>
    /// Wraps the ribbon control and its status bar.
    /// </summary>
    public class RibbonAndStatusBar
    {
        /// <summary>
        /// The single ribbon owned by this wrapper, assigned in CreateRibbonControl before anything
        /// else is built on it; Dispose disposes it and sets it to null.
        /// </summary>
        private RibbonControl ribbon;
        /// <summary>
        /// Assigned by CreateRibbonStatusBar and exposed through StatusBar; Dispose disposes it and
        /// clears it.
        /// </summary>
        private RibbonStatusBar statusBar;
        /// <summary>
        /// Link the user right-clicked when the customization menu last opened; the add and remove
        /// quick access click handlers act on its Item.
        /// </summary>
        private BarItemLink customizeItem;

        /// <summary>
        /// Allow the customization of the quickaccess toolbar (context menu item)
        /// </summary>
        static readonly bool allowQatCustomization = false;
        /// <summary>
        /// Color replacement list used to replace new icon color with
        /// original icon color of, compared to Office 2016 icons.
        /// </summary>
        private static Dictionary<string, string> colorDic = new Dictionary<string, string>
                {
                    { "#646464" , "#c1c1c1" },
                    { "#0078d7" , "#c6e6ff" },
                    { "#FF0000" , "#f77" },
                    { "Red" , "#f77" },
                    { "red" , "#f77" },
                    { "#FFF000" , "#eee000" },
                    { "#39dc4a" , "#c9f6ce" }
                };
        /// <summary>
        /// RibbonElement collections linked to their identifier.
        /// </summary>
        internal Dictionary<string, RibbonElement> RibbonElementTable { get; } = new Dictionary<string, RibbonElement>();
        /// <summary>
        /// Table of loaded SVG images linked to their icon ident
        /// for custom and data styling
        /// </summary>
        internal Dictionary<StatusEnum, Dictionary<string, DevExpress.Utils.Svg.SvgImage>> SvgTable { get; } = new Dictionary<StatusEnum, Dictionary<string, DevExpress.Utils.Svg.SvgImage>>
                {
                        { StatusEnum.Regular, new Dictionary<string, SvgImage>() },
                        { StatusEnum.Disabled, new Dictionary<string, SvgImage>() }
                };
        /// <summary>
        /// For bitmap icons, we load all icons that are contained within a filepath in the BmpTable
        /// to be used after their first use when needed.
        /// </summary>
        internal Dictionary<string, Bitmap> BmpTable { get; private set; } = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Dictionary with generated Ident for BarItemLinks. Used for 
        /// mouseover display on Addonform.
        /// </summary>
        public Dictionary<BarItemLink, string> LinkDic { get; private set; } = new Dictionary<BarItemLink, string>();
        /// <summary>
        /// Used for the identification of MouseOver items
        /// </summary>
        public HashSet<string> MouseMoveItems { get; } = new HashSet<string>();
        /// <summary>
        /// Popup menu collection linked to their iden.
        /// </summary>
        private Dictionary<string, PopupMenu> popupMenuDic = new Dictionary<string, PopupMenu>();
        /// <summary>
        /// Collection of BarEditItems with tileViews in order
        /// to use combobox pictures.
        /// </summary>
        private List<BarEditItem> showPictureInComboList = new List<BarEditItem>();
        /// <summary>
        /// Dictionary with KeyValuePair: Key= Ribbon Item + shallow Copy : Value = Item on QuickAccessToolbar.
        /// </summary>
        private Dictionary<BarItem, BarItem> qatItemsDic = new Dictionary<BarItem, BarItem>();
        /// <summary>
        /// Timer for quickaccess toolbar event synchronization
        /// </summary>
        readonly Timer timerQAT = new Timer() { Interval = 50, Enabled = false };
        /// <summary>
        /// To sync start control index.
        /// </summary>
        int timerIndex = -1;
        /// <summary>
        /// List with bitmap icons to be disposed after their event has ended.
        /// </summary>
        private List<List<ListInformationItem>> DisposeImageList = new List<List<ListInformationItem>>();
        /// <summary>
        /// Saves the loaded items from the largeimages.
        /// </summary>
        private readonly Dictionary<BarItem, List<ListInformationItem>> bufferDic = new Dictionary<BarItem, List<ListInformationItem>>();
        /// <summary>
        /// Delayed dispose timer for bitmap elements.
        /// </summary>
        Timer disposeImageTimer = new Timer() { Interval = 200 };
        /// <summary>
        /// Remember the last textbox rect to offset the mask border of the image icons
        /// to display larger icons outside the editbox.
        /// </summary>
        private Dictionary<BarEditItem, Rectangle> boxMaskDic = new Dictionary<BarEditItem, Rectangle>();
        /// <summary>
        /// Element type of BarEditItem editor or Null.
        /// </summary>
        /// <param name="barEditItem"></param>
        /// <returns></returns>
        internal static EditItemType DetectEditType(object barEditItem)
        {
            // Convenience overload that discards the editor name and returns only the
            // classification.
            return DetectEditType(barEditItem, out string _);
        }
        /// <summary>
        /// Determines the type of editor in a barEditItem object.
        /// </summary>
        /// <param name="barEditItem"></param>
        /// <param name="editName"></param>
        /// <returns></returns>
        internal static EditItemType DetectEditType(object barEditItem, out string editName)
        {
            // Accepts either a BarEditItem or one of its links and classifies the repository
            // editor attached to it; anything else yields None with a null name.
            editName = null;
            EditItemType result = EditItemType.None;
            BarEditItem bei = null;

            if (!(barEditItem is BarEditItem) && !(barEditItem is BarEditItemLink))
            { return result; }

            // A link is resolved to its owning item, so both forms give the same answer for one
            // item.
            if (barEditItem is BarEditItemLink)
            {
                bei = (barEditItem as BarEditItemLink).Item;
            }
            else
            {
                bei = barEditItem as BarEditItem;
            }

            // An item with no Edit falls through every branch, so it returns None and editName
            // stays null.
            RepositoryItem edit = bei?.Edit;
            // The order of these type tests matters: RepositoryItemImageComboBox derives from
            // RepositoryItemComboBox, and the combo box and grid lookup editors derive from
            // RepositoryItemTextEdit, so the more specific types must be tested first or they
            // would be reported as DropDown or TextEdit.
            if (edit is RepositoryItemZoomTrackBar)
            {
                result = EditItemType.ZoomSlider;
            }
            else if (edit is RepositoryItemImageComboBox)
            {
                result = EditItemType.ImageDropDown;
            }
            else if (edit is RepositoryItemGridLookUpEdit)
            {
                RepositoryItemGridLookUpEdit rte = (edit as RepositoryItemGridLookUpEdit);

                // Tile views are told apart only by column count and by whether the first column's
                // Name starts with "tileViewColumnPicture". CreateTileViewPictureColumn names its
                // column "tileViewColumnPictureMAKE", so PictureText mode (picture then text)
                // gives TileViewPictureText and TextPicture mode gives TileViewTextPicture. A
                // popup view that is not a TileView, or has another column count, stays None.
                if (rte.PopupView is TileView tv)
                {
                    if (tv.Columns.Count == 2)
                    {
                        if (tv.Columns[0].Name.StartsWith("tileViewColumnPicture"))
                        {
                            result = EditItemType.TileViewPictureText;
                        }
                        else
                        {
                            result = EditItemType.TileViewTextPicture;
                        }
                    }
                    else if (tv.Columns.Count == 1)
                    {
                        if (tv.Columns[0].Name.StartsWith("tileViewColumnPicture"))
                        {
                            result = EditItemType.TileViewPicture;
                        }
                        else
                        {
                            result = EditItemType.TileViewText;
                        }
                    }
                }
            }
            else if (edit is RepositoryItemComboBox)
            {
                result = EditItemType.DropDown;
            }
            else if (edit is RepositoryItemTextEdit)
            {
                result = EditItemType.TextEdit;
            }

            // The name is filled for any edit item, even one classified as None, so callers can
            // still identify the repository item.
            editName = edit?.Name;
            return result;

        }
        /// <summary>
        /// Returns the object of its interface.
        /// </summary>
        public Control Ribbon
        {
            // Returned as a plain Control so a host can place it without referencing DevExpress
            // types; it is null until CreateRibbonControl has run.
            get { return ribbon; }
        }
        /// <summary>
        /// Returns the object of its interface.
        /// </summary>
        public Control StatusBar
        {
            get { return statusBar; }
        }

        /// <summary>
        /// State of customization, to be initialized later when asked for partially faster startup.
        /// </summary>
        public bool IsCustomizationInitialized { get; set; }

        /// <summary>
        /// One-shot handler for the 50 ms quick access timer: it stops itself, runs the setter
        /// queued by an edit-value handler on the counterpart item, and then clears the queue.
        /// </summary>
        private void QatTimer_Tick(object sender, EventArgs e)
        {
            timerQAT.Enabled = false;
            // timerAction, timerObject and timerIndex are reset after the call so that a tick with
            // nothing queued, as after a slider or text change, does nothing.
            timerAction?.Invoke(timerObject, timerIndex);
            timerAction = null;
            timerObject = null;
            timerIndex = -1;
        }
        /// <summary>
        /// Drains the list of retired tile-view item lists, disposing each item's large and small
        /// images and clearing the references so nothing keeps pointing at a disposed bitmap.
        /// </summary>
        private void DisposeImageTimer_Tick(object sender, EventArgs e)
        {
            disposeImageTimer.Enabled = false;
            // Each pass takes the first list and removes it by reference, so the loop ends once
            // every queued list has been handled. Dispose also calls this directly to release
            // pending images at once.
            while ((DisposeImageList?.Count ?? 0) > 0)
            {
                List<ListInformationItem> liiList = DisposeImageList[0];
                foreach (ListInformationItem lii in liiList)
                {
                    Image img = lii.LargeImage;
                    lii.LargeImage = null;
                    img?.Dispose();
                    img = lii.SmallImage;
                    lii.SmallImage = null;
                    img?.Dispose();
                }
                DisposeImageList.Remove(liiList);
            }
        }
        /// <summary>
        /// General EventHandler for generic events like buttonclicked
        /// between any two ribbon items.
        /// </summary>
        private void Ribbon_ItemClick(Object sender, ItemClickEventArgs e)
        {
            OnRibbonEvent(sender, e);
        }

        /// <summary>
        /// Copies the right-clicked item onto the quick access toolbar. The new toolbar link then
        /// takes the caption of the clicked link, which can differ from the item caption that
        /// AddtoQuickAccess set as UserCaption.
        /// </summary>
        private void Ribbon_AddToQATClick(object sender, ItemClickEventArgs e)
        {
            if (AddtoQuickAccess(customizeItem?.Item, out object linkItem))
            {
                if (linkItem is BarItemLink bil)
                {
                    bil.Caption = customizeItem.Caption;
                }
            }
        }
        /// <summary>
        /// Works on the item behind the right-clicked link; RemoveFromQuickAccess itself swaps in
        /// the toolbar copy when the original is passed.
        /// </summary>
        private void Ribbon_RemoveFromQATClick(object sender, ItemClickEventArgs e)
        {
            if (customizeItem?.Item != null)
            {
                RemoveFromQuickAccess(customizeItem.Item);
            }
        }
        private void Ribbon_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Pageclick event from ribbon group. enables
        /// caption button click events.
        /// </summary>
        private void PageGroup_CaptionButtonClick(object sender, RibbonPageGroupEventArgs e)
        {
            // Group caption buttons carry no value, so the event reports the group's name and text
            // with a null value.
            OnRibbonEvent(sender, new RibbonEventArgs(e.PageGroup.Name, e.PageGroup.Text, null));
        }

        /// <summary>
        /// One-shot token naming the item whose next EditValueChanged comes from mirroring rather
        /// than from the user. The handler that sees it as sender clears it and ignores that
        /// change, which stops original and copy from bouncing values back and forth.
        /// </summary>
        BarItem blockEventItem = null;

        /// <summary>
        /// Syncronizes the edititem value on the quickaccess toolbar
        /// with the ribbon page and vice versa. Fires the event in the control layer
        /// </summary>
        private void BarEdit_EditValueChanged(object sender, EventArgs e)
        {
            // A mirrored change is swallowed here, so RibbonEvent is raised only once, for the
            // item the user actually changed.
            if (sender == blockEventItem)
            {
                blockEventItem = null;
                return;
            }

            // Send event for eventbased ribbons
            if (sender is BarEditItem bei)
            {
                BarEditItem qatitem = null;
                // The counterpart is looked up in both directions: an original finds its toolbar
                // copy, and a toolbar copy finds its original through a reverse lookup on
                // qatItemsDic.
                if (GetQatItem(bei) is BarEditItem qbei)
                {
                    qatitem = qbei;
                }
                else if (qatItemsDic.GetKeyForValue(bei) is BarEditItem mainBei)
                {
                    //This elevates the hidden toolbaritem as the active one!
                    qatitem = mainBei;
                }

                if (qatitem != null)
                {
                    // The counterpart is marked in advance, because setting its value will raise
                    // its own EditValueChanged, which must be ignored.
                    blockEventItem = qatitem;
                    EditItemType eit = DetectEditType(bei);

                    // List selections are copied by index, since the counterpart holds its own
                    // item objects; slider and text values are copied as values.
                    switch (eit)
                    {
                        case EditItemType.DropDown:
                        case EditItemType.ImageDropDown:
                            // Drop-down indices are applied by the timer tick rather than right
                            // away, and the index comes from GetIndexForEditValue, which gives -1
                            // when no item matches.
                            timerAction = SetImageDropDownIndex;
                            timerObject = qatitem;
                            timerIndex = GetIndexForEditValue(bei, bei.EditValue);
                            break;
                        case EditItemType.ZoomSlider:
                            // GetTrackbarValue returns int.MinValue when the value is not an
                            // integer, and in that case nothing is copied.
                            int t = GetTrackbarValue(bei);
                            if (t != int.MinValue)
                            {
                                SetTrackbarValue(qatitem, t);
                            }
                            break;
                        case EditItemType.TileViewPicture:
                        case EditItemType.TileViewPictureText:
                        case EditItemType.TileViewText:
                        case EditItemType.TileViewTextPicture:
                            timerAction = SetTileViewIndex;
                            timerObject = qatitem;
                            timerIndex = GetIndexForEditValue(bei, bei.EditValue);
                            break;
                        // Text is copied at once; SetTextEditValue only assigns when the string
                        // form differs.
                        case EditItemType.TextEdit:
                            SetTextEditValue(qatitem, GetTextEditValue(bei));
                            break;
                        // Editor types not listed here leave the handler before RibbonEvent is
                        // raised.
                        default:
                            return;
                    }
                    // With a queued setter but a negative index, the setter will refuse the call
                    // and no echo event will come, so the block token is cleared here instead of
                    // staying on the counterpart.
                    if (timerAction != null && timerIndex < 0)
                    {
                        blockEventItem = null;
                    }
                    // The timer is started in every handled case; when nothing was queued, the
                    // tick only resets the queue fields.
                    timerQAT.Enabled = true;
                }

                // The event carries the item name, the editor's display text for the value, and
                // the raw value; a null value is sent as two empty strings.
                if (bei.EditValue != null)
                {
                    OnRibbonEvent(bei, new RibbonEventArgs(bei.Name, bei.Edit?.GetDisplayText(bei.EditValue), bei.EditValue));
                }
                else
                {
                    OnRibbonEvent(bei, new RibbonEventArgs(bei.Name, "", ""));
                }
            }
        }

        /// <summary>
        /// Runs before the ribbon's right-click menu opens. It records the clicked link, allows the
        /// menu only when customization is on and a link was hit, builds the menu on first use, and
        /// shows either the add or the remove quick access button depending on whether the item is
        /// already on the toolbar.
        /// </summary>
        private void Crc_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            try
            {
                CustomRibbonControl crc = sender as CustomRibbonControl;
                if (crc != null)
                {
                    customizeItem = e.Link;
                    // ShowCustomizationMenu is assigned before the early return, so with
                    // customization off the menu is suppressed but customizeItem is still updated.
                    e.ShowCustomizationMenu = crc.AllowCustomization && e.Link != null;

                    if (!crc.AllowCustomization)
                    { return; }

                    // CreateRibbonControl sets OwnerASControl to this wrapper, so the indexer and
                    // IsCustomizationInitialized used below are this instance's own.
                    var asControl = crc.OwnerASControl;
                    if (asControl != null)
                    {
                        // The menu contents are built only on the first opening, which keeps
                        // startup shorter.
                        if (!asControl.IsCustomizationInitialized)
                        {
                            InitializeCustomizeMenu(e);
                        }

                        bool isInQAT = false;

                        // An item counts as on the toolbar when any of its links, or any link of
                        // its quick access copy, is in the toolbar's link collection. Exceptions
                        // here leave isInQAT false, so the add button is shown.
                        try
                        {
                            if (e?.Link?.Item != null)
                            {
                                // When a copy exists, only the copy's links are checked, because
                                // the original itself is never linked to the toolbar by
                                // AddtoQuickAccess.
                                if (GetQatItem(e.Link?.Item) is BarItem bi)
                                {
                                    foreach (BarItemLink bil in bi.Links)
                                    {
                                        if (crc.Toolbar?.ItemLinks?.Contains(bil) ?? false)
                                        {
                                            isInQAT = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (BarItemLink bil in e.Link?.Item?.Links)
                                    {
                                        if (crc.Toolbar?.ItemLinks?.Contains(bil) ?? false)
                                        {
                                            isInQAT = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        { }

                        // The two buttons are mutually exclusive: exactly one of add or remove is
                        // visible for the clicked item.
                        if (asControl["barButtonItemAddToQuickAccess"] is RibbonElement re1)
                        {
                            re1.Visible = !isInQAT;
                        }

                        if (asControl["barButtonItemRemoveFromQuickAccess"] is RibbonElement re2)
                        {
                            re2.Visible = isInQAT;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Replaces the last entry of the toolbar's own customize menu, when it is a
        /// BarInListItemLink, with the customize-ribbon button registered in CreateRibbonControl.
        /// Nothing changes when customization is off or the menu is empty.
        /// </summary>
        private void Crc_CustomizeQatMenu(object sender, CustomizeQatMenuEventArgs e)
        {
            CustomRibbonControl crc = ribbon as CustomRibbonControl;
            if (crc != null && crc.AllowCustomization)
            {
                if (e.ItemLinks.Count > 0)
                {
                    if (e.ItemLinks[e.ItemLinks.Count - 1] is BarInListItemLink bilil)
                    {
                        e.ItemLinks.Remove(bilil);
                        if (this["barButtonItemCustomizeRibbon"]?.DevElement is BarItem bi)
                        {
                            e.ItemLinks.Add(bi, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mouse wheel over the ribbon steps through pages one at a time and stops at the ends
        /// without wrapping.
        /// </summary>
        private void Crc_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta == 0 || !(sender is RibbonControl rc))
            {
                return;
            }

            int activeIndex = rc.SelectedPage?.PageIndex ?? -1;

            if (activeIndex == -1)
            {
                return;
            }

            // A negative delta moves forward: for example Delta -120 on page index 2 of 5 selects
            // index 3, and Delta +120 on index 0 does nothing.
            if (e.Delta < 0 && activeIndex < rc.Pages.Count - 1)
            {
                rc.SelectedPage = rc.Pages[activeIndex + 1];
            }
            else if (e.Delta > 0 && activeIndex > 0)
            {
                rc.SelectedPage = rc.Pages[activeIndex - 1];
            }
        }

        /// <summary>
        /// Handler used instead of BarEdit_EditValueChanged for tile views created with
        /// showPictureInCombo. It mirrors the selection to the counterpart, then draws the selected
        /// item's large image, scaled into the editor box, as the editor's context image, and
        /// finally raises RibbonEvent unless the change was a mirrored one.
        /// </summary>
        private void TileViewWithPicture_EditValueChanged(Object sender, EventArgs e)
        {
            BarEditItem bei = sender as BarEditItem;
            if (bei == null) { return; };
            RepositoryItemGridLookUpEdit rigle = bei?.Edit as RepositoryItemGridLookUpEdit;
            if (rigle == null) { return; }

            object tag = bei?.EditValue;

            //Set Edit number to qat item,
            //This means qat is donminant for synchronisation
            if (GetQatItem(bei) is BarEditItem qatbei && sender != blockEventItem)
            {
                // The original item's change is mirrored onto its toolbar copy through the timer,
                // using the index of the tag in the original's list.
                blockEventItem = qatbei;
                timerAction = SetTileViewIndex;
                timerObject = qatbei;
                timerIndex = GetIndexForEditValue(bei, tag);
                timerQAT.Enabled = true;
            }
            else
            if (IsQatItem(bei) && sender != blockEventItem)
            {
                // A change made on a toolbar copy is mirrored back to the original in the same
                // way.
                if (qatItemsDic.GetKeyForValue(bei) is BarEditItem origBEi)
                {
                    blockEventItem = origBEi;
                    timerAction = SetTileViewIndex;
                    timerObject = origBEi;
                    timerIndex = GetIndexForEditValue(bei, tag);
                    timerQAT.Enabled = true;
                }
            }

            // The box comes from the MaskBoxRect recorded when the editor last changed. Before one
            // is known, a fixed box is used: 89 by 13 for edits lower than 30 pixels, otherwise 49
            // by 31.
            if (!boxMaskDic.TryGetValue(bei, out Rectangle boxmask) || boxmask == Rectangle.Empty)
            {
                if (bei.EditHeight < 30)
                {
                    boxmask = new Rectangle(0, 0, 89, 13);
                }
                else
                {
                    boxmask = new Rectangle(0, 0, 49, 31);
                }
            }

            // The old context image is detached before the new one is looked up; on the success
            // path it is disposed later through the ribbon's message queue.
            Image disposeImage = rigle?.ContextImageOptions?.Image;
            rigle.ContextImageOptions.Image = null;

            ListInformationItem lii = null;

            try
            {
                // GetRowByKeyValue finds the data row whose Tag equals the edit value, because
                // CreateGridLookupEdit sets ValueMember to "Tag".
                lii = rigle?.GetRowByKeyValue(tag) as ListInformationItem;
                if (lii?.LargeImage == null)
                {
                    // With no image to draw, the block token is cleared when this change was the
                    // mirrored one, and the editor is redrawn without a picture.
                    if (blockEventItem == sender)
                    {
                        blockEventItem = null;
                    }
                    bei.Refresh();
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            // Any open in-place editor on the first link is closed before the picture changes; if
            // closing throws, the handler stops with the image cleared.
            if (bei.Links.Count > 0)
            {
                if (bei.Links[0] is BarEditItemLink beil)
                {
                    try
                    {
                        beil.CloseEditor();
                    }
                    catch (Exception)
                    { return; }
                }
            }

            //Fix heightratio
            if (lii.LargeImage.Height == 0 || lii.LargeImage.Width == 0)
            { return; }

            // The ratio fits the image inside the box, using the box size minus its offset.
            // Example: a 64 by 64 image in an 89 by 13 box gives min(13/64, 89/64) = 0.203125, so
            // the picture is drawn at 13 by 13.
            double heightRatio = Math.Min((double)(boxmask.Height - boxmask.Y) / lii.LargeImage.Height,
                (double)(boxmask.Width - boxmask.X) / lii.LargeImage.Width);

            // A box whose offset is at least as large as its size gives a ratio of zero or less,
            // and the image is then kept at its own size.
            if (heightRatio <= 0)
            {
                heightRatio = 1;
            }

            // The scaled copy belongs to the repository item from now on; the source LargeImage
            // stays with the list item and is disposed by the tile-view buffer later.
            Bitmap resized = new Bitmap((int)(lii.LargeImage.Width * heightRatio),
                    (int)(lii.LargeImage.Height * heightRatio));

            if (resized == null) { return; }

            using (Graphics g = Graphics.FromImage(resized))
            {
                if (g != null)
                {
                    g.DrawImage(lii.LargeImage, 0, 0, resized.Width, resized.Height);
                }
            }

            rigle.ContextImageOptions.Image = resized;

            // Disposal of the previous picture is posted to the UI message queue, so it runs after
            // this handler has finished and the new image is in place. Without a window handle it
            // is not queued.
            if (ribbon?.IsHandleCreated ?? false)
            {
                ribbon.BeginInvoke(new MethodInvoker(() => { disposeImage?.Dispose(); }));
            }

            bei.Refresh();

            // A mirrored change stops here after redrawing, so no RibbonEvent is raised for it.
            if (blockEventItem == sender)
            {
                blockEventItem = null;
                return;
            }

            try
            {
                // Exceptions thrown by RibbonEvent subscribers are caught so the editor still gets
                // its final refresh.
                OnRibbonEvent(bei, new RibbonEventArgs(bei.Name, rigle.GetDisplayText(bei.EditValue), bei.EditValue));
            }
            catch (Exception)
            {
            }

            bei?.Refresh();
        }
        /// <summary>
        /// Handler on the grid lookup repository item for picture tile views. It enlarges the
        /// editor font to size 100, clears its context image and records the text box's mask
        /// rectangle for the active edit item, which TileViewWithPicture_EditValueChanged then uses
        /// as the box the picture is scaled into.
        /// </summary>
        private void RepositoryGridLookupEdit_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                TextEdit te = sender as TextEdit;
                if (te != null)
                {
                    TextEditViewInfo tevi = te.GetViewInfo() as TextEditViewInfo;
                    if (tevi != null)
                    {
                        Font f = te.Properties.Appearance.Font;
                        // A new font of the same family replaces the current one; any failure in
                        // this handler is swallowed.
                        te.Properties.Appearance.Font = new Font(f.FontFamily, 100);
                        // The old font object is disposed after the new font is assigned, unless
                        // it is the shared default font. The property then no longer refers to it.
                        if (f != AppearanceObject.DefaultFont)
                        {
                            f.Dispose();
                        }

                        te.Properties.ContextImageOptions.Image = null;

                        // The rectangle is stored for the bar item whose editor is active, found
                        // through the ribbon manager, and not for the TextEdit control itself.
                        if (te.Parent is CustomRibbonControl crc)
                        {
                            if (crc.Manager.ActiveEditItemLink?.Item is BarEditItem bei)
                            {
                                boxMaskDic[bei] = tevi.MaskBoxRect;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Reports the item's name, or an empty string, through EditorShowing before a tile-view
        /// editor opens.
        /// </summary>
        private void TileViewEditItem_ShowingEditor(object sender, ItemCancelEventArgs e)
        {
            OnEditorShowing(sender, (sender as BarEditItem)?.Name ?? "");
        }

        /// <summary>
        /// Event that handles all ribbon events.
        /// </summary>
        public event EventHandler<RibbonEventArgs> RibbonEvent;

        /// <summary>
        /// Triggers RibbonEvent
        /// </summary>      
        public void OnRibbonEvent(object sender, ItemClickEventArgs e)
        {
            // Converts DevExpress click arguments into the common RibbonEventArgs so subscribers
            // handle a single argument type; the other overloads do the same for backstage and
            // recent-item arguments.
            RibbonEventArgs rea = new RibbonEventArgs(e);
            RibbonEvent?.Invoke(sender, rea);
        }

        /// <summary>
        /// Triggers RibbonEvent
        /// </summary>      
        public void OnRibbonEvent(object sender, BackstageViewItemEventArgs e)
        {
            RibbonEventArgs rea = new RibbonEventArgs(e);
            RibbonEvent?.Invoke(sender, rea);
        }

        /// <summary>
        /// Triggers RibbonEvent
        /// </summary>      
        public void OnRibbonEvent(object sender, RecentItemEventArgs e)
        {
            RibbonEventArgs rea = new RibbonEventArgs(e);
            RibbonEvent?.Invoke(sender, rea);
        }

        /// <summary>
        /// Triggers RibbonEvent
        /// </summary>      
        public void OnRibbonEvent(object sender, RibbonEventArgs e)
        {
            RibbonEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Event raised when an editor of an edit item is about to be shown.
        /// </summary>
        public event EventHandler<string> EditorShowing;

        /// <summary>
        /// Triggers EditorShowing Event
        /// </summary>      
        public void OnEditorShowing(object sender, string itemIdent)
        {
            // The event is raised with this wrapper as sender, not the sender that was passed in.
            EditorShowing?.Invoke(this, itemIdent);
        }

        /// <summary>
        /// Adds the devexpress ribbon control to a parent control collection.
        /// </summary>
        /// <param name="controls">Child collection of the parent control</param>
        public void AddRibbonToControls(Control.ControlCollection controls)
        {
            // A child index of -1 leaves the ribbon where Add placed it in the collection.
            AddRibbonToControls(controls, -1);
        }
        /// <summary>
        /// Adds the devexpress ribbon control to a parent with child index "0" (most in front).
        /// </summary>
        /// <param name="controls">Child collection of the parent control</param>
        /// <param name="childIndex">Child index, ignored when negative</param>
        public void AddRibbonToControls(Control.ControlCollection controls, int childIndex)
        {
            // Before CreateRibbonControl has run, nothing is added and no error is raised.
            if (ribbon != null)
            {
                controls.Add(ribbon);
                if (childIndex >= 0)
                    controls.SetChildIndex(ribbon, childIndex);
            }
        }

        /// <summary>
        /// Adds the devexpress StatusBar to a parent
        /// </summary>
        /// <param name="controls">Child collection of the parent control</param>
        public void AddRibbonStatusBarToControls(Control.ControlCollection controls)
        {
            AddRibbonStatusBarToControls(controls, -1);
        }

        /// <summary>
        /// Adds the devexpress StatusBar to a parent
        /// </summary>
        /// <param name="controls">Child collection of the parent control</param>
        /// <param name="childIndex">Child index, ignored when negative</param>
        public void AddRibbonStatusBarToControls(Control.ControlCollection controls, int childIndex)
        {
            if (statusBar != null)
            {
                controls.Add(statusBar);
                if (childIndex >= 0)
                    controls.SetChildIndex(statusBar, childIndex);
            }
        }

        /// <summary>
        /// Creates the ribbon control with its customization buttons.
        /// </summary>
        public bool CreateRibbonControl(string name, bool showApplicationButton, bool userEdit, out object ribbonControl)
        {
            // The ribbon field is assigned before any button is created, because CreateBarItem
            // returns false while the ribbon is null.
            CustomRibbonControl ribbonControl2 = new CustomRibbonControl();
            ribbonControl = ribbon = ribbonControl2;


            // These two lines set shared defaults through new default look-and-feel and controller
            // objects: the skin name and the hover colour apply to default-styled controls in
            // general, not only to this ribbon.
            new DevExpress.LookAndFeel.DefaultLookAndFeel().LookAndFeel.SkinName = "Office 2016 Colorful";
            new DefaultBarAndDockingController().Controller.AppearancesRibbon.ItemHovered.BackColor = System.Drawing.ColorTranslator.FromHtml("#dcdcdc");

            ribbonControl2.Name = name; // Force to not use white list.
            ribbonControl2.AllowCustomization = userEdit;
            ribbonControl2.ShowToolbarCustomizeItem = userEdit;
            // Right-clicks go to Crc_ShowCustomizationMenu and the toolbar's own menu to
            // Crc_CustomizeQatMenu; F10 and Alt menu keys are turned off for the manager.
            ribbonControl2.ShowCustomizationMenu += new RibbonCustomizationMenuEventHandler(Crc_ShowCustomizationMenu);
            ribbonControl2.CustomizeQatMenu += new CustomizeQatMenuEventHandler(Crc_CustomizeQatMenu);
            ribbonControl2.ShowQatLocationSelector = false;
            ribbonControl2.Manager.UseF10KeyForMenu = false;
            ribbonControl2.Manager.UseAltKeyForMenu = false;
            ribbonControl2.MouseMove += Ribbon_MouseMove;
            ribbonControl2.MouseWheel += new MouseEventHandler(Crc_MouseWheel);


            // Quick access toolbar buttons
            CreateRibbonButton("~RibbonCustomizeAddToQuickAccess", "barButtonItemAddToQuickAccess", out object bti);
            // The three customization buttons are registered under fixed idents that
            // Crc_ShowCustomizationMenu, Crc_CustomizeQatMenu and InitializeCustomizeMenu look up;
            // they are also kept in tempItems.
            if (bti is BarButtonItem bbi)
            {
                bbi.ItemClick += new ItemClickEventHandler(Ribbon_AddToQATClick);
                tempItems.Add(bbi);
            }

            CreateRibbonButton("~RibbonCustomizeRemoveFromQuickAccess", "barButtonItemRemoveFromQuickAccess", out object btx);
            if (btx is BarButtonItem bbi2)
            {
                bbi2.ItemClick += new ItemClickEventHandler(Ribbon_RemoveFromQATClick);
                tempItems.Add(bbi2);
            }

            CreateRibbonButton("~RibbonCustomizeFormCaption", "barButtonItemCustomizeRibbon", out object bti0);
            if (bti0 is BarButtonItem bbi0)
            {
                tempItems.Add(bbi0);
            }

            DevExpress.XtraBars.BarAndDockingControllerLookAndFeel look = ribbonControl2.Manager.GetController().LookAndFeel;

            DevExpress.Utils.Drawing.ObjectState myState = ObjectState.Normal;
            // The SVG palette of the quick access toolbar button element is emptied and refilled
            // so that each colour key of colorDic maps to one fixed colour for the Normal state.
            SvgPalette svgPalette = SvgPaletteHelper.GetElementSvgPalette(look, myState.ToString(), SkinProductId.Ribbon, "ButtonInAboveQuickAccessToolbar");
            var cols = svgPalette.Colors;
            cols.Clear();
            foreach (KeyValuePair<string, string> kvp in colorDic)
            {
                cols.Add(new SvgColor(kvp.Key, ColorTranslator.FromHtml("#FFF000")));
            }

            // The bool's text is parsed as a DefaultBoolean, so true becomes "True" and then
            // DefaultBoolean.True.
            if (Enum.TryParse(showApplicationButton.ToString(), out DevExpress.Utils.DefaultBoolean showapp))
            {
                ribbonControl2.ShowApplicationButton = showapp;
            }

            // Forced initialization comes after the properties above are set and before
            // OwnerASControl is linked.
            ribbonControl2.ForceInitialize();
            ribbonControl2.AutoSizeItems = true;

            // Linking the ribbon back to this wrapper lets the customization handlers reach this
            // instance's element table.
            ribbonControl2.OwnerASControl = this;
            // Timer handlers are attached last, so the quick access mirroring and delayed image
            // disposal only work once the ribbon exists.
            timerQAT.Tick += new EventHandler(QatTimer_Tick);
            disposeImageTimer.Tick += new EventHandler(DisposeImageTimer_Tick);
            return true;
        }

        /// <summary>
        /// Creator of ribbon toolbar pages. If Ribbon is "Null" no page is added. 
        /// </summary> 
        public bool CreateRibbonPage(string pageCaption, string pageName, out object ribbonPage)
        {
            // Same as the full overload with the page added to the ribbon right away.
            return CreateRibbonPage(pageCaption, pageName, true, out ribbonPage);
        }

        /// <summary>
        /// Creator of ribbon toolbar pages. If Ribbon is "Null" no page is added. 
        /// </summary> 
        public bool CreateRibbonPage(string pageCaption, string pageName, bool addToRibbon, out object ribbonPage)
        {
            ribbonPage = null;
            // A blank page name or a missing ribbon returns false with a null page.
            if (string.IsNullOrWhiteSpace(pageName) || ribbon == null)
            { return false; }

            RibbonPage rbpage = new RibbonPage();
            rbpage.Text = pageCaption;
            rbpage.Name = pageName;

            // With addToRibbon false the page is only created and registered, so it can be put
            // into a page category with AddToRibbonPageCategory.
            if (addToRibbon)
            {
                ribbon.Pages.Add(rbpage);
            }

            // The page is registered under pageName. A duplicate name fails inside
            // CreateAndAddRibbonElement, but the page has already been built and true is still
            // returned.
            CreateAndAddRibbonElement(pageName, rbpage, out _);

            ribbonPage = rbpage;

            return true;
        }

        /// <summary>
        /// Creator of ribbon page groups. If ribbonPage is null the group can be added to another page and no event are handled.
        /// </summary>        
        public bool CreateRibbonGroup(string groupCaption, string groupName, bool showGroupCaptionButton, out object ribbonGroup)
        {
            return CreateRibbonGroup(groupCaption, groupName, showGroupCaptionButton, null, out ribbonGroup);
        }

        /// <summary>
        /// Creator of ribbon page groups. If ribbonPage is null the group can be added to another page and no event are handled.
        /// </summary>        
        public bool CreateRibbonGroup(string groupCaption, string groupName, out object ribbonGroup)
        {
            return CreateRibbonGroup(groupCaption, groupName, false, null, out ribbonGroup);
        }

        /// <summary>
        /// Creator of ribbon page groups. If ribbonPage is null the group can be added to another page and no event are handled.
        /// </summary>        
        public bool CreateRibbonGroup(string groupCaption, string groupName, string parentPage, out object ribbonGroup)
        {
            return CreateRibbonGroup(groupCaption, groupName, false, parentPage, out ribbonGroup);
        }

        /// <summary>
        /// Creator of ribbon page groups. If ribbonPage is null the group can be added to another page and no event are handled.
        /// </summary>        
        public bool CreateRibbonGroup(string groupCaption, string groupName, bool showGroupCaptionButton, string parentPage, out object ribbonGroup)
        {
            ribbonGroup = null;

            // A blank group name or a missing ribbon returns false with a null group.
            if (string.IsNullOrWhiteSpace(groupName) || ribbon == null)
            { return false; }

            RibbonPageGroup rbpGroup = new RibbonPageGroup();
            rbpGroup.Text = groupCaption;
            rbpGroup.Name = groupName;
            rbpGroup.AllowTextClipping = false;
            // The click handler is attached only when the caption button is shown, so hidden
            // buttons never raise events.
            rbpGroup.ShowCaptionButton = showGroupCaptionButton;
            if (showGroupCaptionButton)
            {
                rbpGroup.CaptionButtonClick += new RibbonPageGroupEventHandler(PageGroup_CaptionButtonClick);
            }

            if (!string.IsNullOrWhiteSpace(parentPage) && RibbonElementTable.ContainsKey(parentPage))
            {
                // The lookup returns the RibbonElement wrapper, and AddToPage is handed the
                // RibbonPage it holds.
                object rbPage = RibbonElementTable[parentPage].DevElement;
                // A parent ident that is unknown or blank leaves the group detached; it can then
                // be placed later with AddToPage.
                AddToPage(rbPage, rbpGroup);
            }

            // Groups are registered under groupName, which CheckHitInfo later uses to map a hit
            // item back to its group.
            CreateAndAddRibbonElement(groupName, rbpGroup, out _);
            ribbonGroup = rbpGroup;

            return true;
        }

        /// <summary>
        /// Creator of ribbon button items
        /// </summary>
        /// <param name="bClass"></param>
        /// <param name="caption"></param>
        /// <param name="elementName"></param>
        /// <param name="createdControl"></param>
        /// <returns></returns>
        private bool CreateBarItem(BarItemClassEnum bClass, string caption, string elementName, out object createdControl)
        {
            // Shared factory for buttons, check items, button groups and sub items: it creates the
            // item through the ribbon's item collection, gives it a name and a fresh manager id,
            // routes its clicks into RibbonEvent and registers it under elementName.
            createdControl = null;
            RibbonBarItems iColl = ribbon?.Items;
            RibbonBarManager bMgr = ribbon?.Manager;

            if (iColl == null || bMgr == null || string.IsNullOrWhiteSpace(elementName))
            { return false; }

            BarItem tempItem;
            try
            {
                tempItem = null;

                // An enum value without a case leaves tempItem null and the method returns false.
                switch (bClass)
                {
                    case BarItemClassEnum.Button:
                        tempItem = iColl.CreateButton(caption);
                        break;
                    case BarItemClassEnum.CheckButton:
                        tempItem = iColl.CreateCheckItem(caption, false);
                        break;
                    case BarItemClassEnum.ButtonGroup:
                        tempItem = iColl.CreateButtonGroup();
                        break;
                    case BarItemClassEnum.SubItem:
                        tempItem = iColl.CreateMenu(caption);
                        break;
                }

                if (tempItem == null)
                { return false; }

                tempItem.Name = elementName;
                // Each item gets a new id from the ribbon's manager, so items do not share ids.
                tempItem.Id = bMgr.GetNewItemId();
                // Every item made here raises RibbonEvent on click, including the customization
                // buttons and generated menu children.
                tempItem.ItemClick += new ItemClickEventHandler(Ribbon_ItemClick);
                createdControl = tempItem;

                CreateAndAddRibbonElement(elementName, tempItem, out _);

                return true;
            }
            catch (Exception)
            { }

            return false;

        }

        /// <summary>
        /// Creator of ribbon buttons. 
        /// </summary>
        public bool CreateRibbonButton(string caption, string buttonName, out object ribbonButton)
        {
            return CreateRibbonButton(caption, buttonName, RibbonButtonStyle.Default, out ribbonButton);
        }

        /// <summary>
        /// Creator of ribbon buttons. 
        /// </summary>
        public bool CreateRibbonButton(string caption, string buttonName, RibbonButtonStyle buttonStyle, out object ribbonButton)
        {
            // The cast is safe on success because the Button branch of CreateBarItem creates a
            // BarButtonItem.
            bool success = CreateBarItem(BarItemClassEnum.Button, caption, buttonName, out ribbonButton);
            if (success)
            {
                (ribbonButton as BarButtonItem).ButtonStyle = buttonStyle;
            }
            return success;
        }

        /// <summary>
        /// Creator of ribbon checkbutton. Checkstate for init. indicator.
        /// </summary>
        public bool CreateRibbonCheckItem(string caption, string checkItemName, bool checkedState,
            out object ribbonCheckItem)
        {
            // A plain check item: no check box and normal check style.
            return CreateRibbonCheckItem(caption, checkItemName, checkedState, false, false, out ribbonCheckItem);
        }

        /// <summary>
        /// Creator of ribbon checkbutton. Checkstate for init. indicator.
        /// </summary>
        public bool CreateRibbonRadioItem(string caption, string checkItemName, bool checkedState,
            out object ribbonCheckItem)
        {
            // A radio item is a check item with a check box before its text and the radio check
            // style; it is not grouped with other radio items here.
            return CreateRibbonCheckItem(caption, checkItemName, checkedState, true, true, out ribbonCheckItem);
        }

        /// <summary>
        /// Creator of ribbon checkbutton. Checkstate for init. indicator.
        /// </summary>
        public bool CreateRibbonCheckItem(string caption, string checkItemName, bool checkedState, bool showCheckBox, bool displayAsRadiobutton,
            out object ribbonCheckItem)
        {
            bool success = CreateBarItem(BarItemClassEnum.CheckButton, caption, checkItemName, out ribbonCheckItem);
            if (success)
            {
                // The initial checked state is set after creation, and setting it does not go
                // through the click handler.
                BarCheckItem bi = ribbonCheckItem as BarCheckItem;
                bi.Checked = checkedState;
                if (showCheckBox)
                {
                    bi.CheckBoxVisibility = CheckBoxVisibility.BeforeText;

                }
                if (displayAsRadiobutton)
                {
                    bi.CheckStyle = BarCheckStyles.Radio;
                }
            }
            return success;
        }

        /// <summary>
        /// Creator of ribbon button group container.
        /// </summary>
        public bool CreateRibbonButtonGroup(string buttonGroupName, out object buttonGroup)
        {
            // Button groups have no caption, so null is passed.
            return CreateBarItem(BarItemClassEnum.ButtonGroup, null, buttonGroupName, out buttonGroup);
        }

        /// <summary>
        /// Creator of subitems.
        /// </summary>
        public bool CreateRibbonSubItem(string caption, string subItemName, out object subItem)
        {
            return CreateBarItem(BarItemClassEnum.SubItem, caption, subItemName, out subItem);
        }

        /// <summary>
        /// Creates the popup menu.
        /// </summary>
        public bool CreatePopupMenu(string menuName, out object popupMenu)
        {
            // Creates a popup menu from the ribbon's items and stores it both in popupMenuDic,
            // where FillPopupMenu finds "popup"+ident menus again, and in the element table.
            popupMenu = null;
            if (string.IsNullOrWhiteSpace(menuName))
            { return false; }

            PopupMenu pm = ribbon.Items.CreatePopupMenu();
            pm.Name = menuName;

            // Dictionary.Add throws for a name already present, and that exception is not caught
            // here.
            popupMenuDic.Add(menuName, pm);
            popupMenu = pm;

            CreateAndAddRibbonElement(menuName, pm, out _);

            return pm != null;
        }

        /// <summary>
        /// Creator of static items used to display simple text.
        /// </summary>
        public bool CreateStaticItem(string caption, string staticItemName, out object staticItem)
        {
            staticItem = null;
            if (string.IsNullOrWhiteSpace(staticItemName))
            { return false; }

            // A static text item is only created, tied to the ribbon's manager and registered; it
            // becomes visible after it is added somewhere, for example with AddToStatusBar.
            BarStaticItem bi = new BarStaticItem();
            bi.Name = staticItemName;
            bi.Caption = caption;
            bi.Manager = ribbon.Manager;

            staticItem = bi;
            CreateAndAddRibbonElement(staticItemName, bi, out _);

            return bi != null;
        }

        /// <summary>
        /// Common start for every edit item: creates the BarEditItem with size and caption,
        /// registers it under its name and attaches BarEdit_EditValueChanged. Callers then assign
        /// the repository editor that DetectEditType classifies.
        /// </summary>
        private bool CreateBarEditItemBase(string caption, string name, int width, int height, out BarEditItem bei)
        {
            bei = null;

            if (string.IsNullOrWhiteSpace(name))
            { return false; }

            bei = new BarEditItem();
            bei.Name = name;
            bei.Caption = caption;
            bei.EditHeight = height;
            bei.EditWidth = width;

            // The item is registered before its editor is set, and the result of that registration
            // is not checked.
            CreateAndAddRibbonElement(name, bei, out _);
            bei.EditValueChanged += new EventHandler(BarEdit_EditValueChanged);

            return true;
        }

        ///<summary>
        ///Creates a drop down list of images. Returns BarEditItem
        ///</summary>  
        public bool CreateImageDropDown(string caption, string name, string editName, int width, int height, out object imageDropDown)
        {
            try
            {
                imageDropDown = null;
                // editName names the repository item; this is the name DetectEditType reports and
                // the base that AddtoQuickAccess extends with "QAT".
                if (!CreateBarEditItemBase(caption, name, width, height, out BarEditItem bei))
                { return false; }

                // An image combo box; FillImageDropDown fills its items and images later.
                RepositoryItemImageComboBox repoBox = new RepositoryItemImageComboBox();
                repoBox.Name = editName;

                bei.Edit = repoBox;

                imageDropDown = bei;

                return true;
            }
            catch (Exception)
            {
                imageDropDown = null;
                return false;
            }
        }

        ///<summary>
        ///Creates a drop down list string collection. Returns BarEditItem
        ///</summary>  
        public bool CreateDropDown(string caption, string name, string editName, int width, int height, out object dropDown)
        {

            try
            {
                dropDown = null;

                if (!CreateBarEditItemBase(caption, name, width, height, out BarEditItem bei))
                { return false; }

                // A plain combo box; FillDropDown puts ListInformationItem objects into it.
                RepositoryItemComboBox repoBox = new RepositoryItemComboBox();
                repoBox.Name = editName;

                bei.Edit = repoBox;

                dropDown = bei;

                return true;
            }
            catch (Exception)
            {
                dropDown = null;

                return false;
            }
        }

        ///<summary>
        ///Creates the default slider. Has a range of min 0 to max 200. Use for custom slider values.
        ///The trackbox position has 100 default. Returns BarEditItem
        ///</summary>  
        public bool CreateSliderDefault(string caption, string name, string editName, int width, int height, out object slider)
        {
            // Argument order is value, max, min, middle, large change, small change: a thumb at
            // 100 on a 0 to 200 scale, with the middle at 100 and steps of 10 and 5.
            return CreateSlider(caption, name, editName, width, height, 100, 200, 0, 100, 10, 5, out slider);
        }

        ///<summary>
        ///Creates a special trackbox slider. Returns BarEditItem
        ///</summary>  
        public bool CreateSlider(string caption, string name, string editName, int width, int height, int value, int max, int min, int middle, int largeChange, int smallChange, out object slider)
        {
            try
            {
                slider = null;

                if (!CreateBarEditItemBase(caption, name, width, height, out BarEditItem bei))
                { return false; }

                RepositoryItemZoomTrackBar repoBox = new RepositoryItemZoomTrackBar();
                repoBox.Name = editName;

                repoBox.ScrollThumbStyle = ScrollThumbStyle.ArrowDownRight;

                // The range is set before EditValue is assigned, so the starting value is checked
                // against the intended limits.
                repoBox.LargeChange = largeChange;
                repoBox.SmallChange = smallChange;
                repoBox.Maximum = max;
                repoBox.Minimum = min;
                repoBox.Middle = middle;

                bei.Edit = repoBox;
                bei.EditValue = value;

                slider = bei;

                return true;
            }
            catch (Exception)
            {
                slider = null;

                return false;
            }
        }

        ///<summary>
        ///Creates a textbox editable in the ribbon. Returns BarEditItem.
        ///</summary>  
        public bool CreateTextEdit(string caption, string name, string editName, int width, int height, out object textEdit)
        {
            try
            {
                textEdit = null;
                if (!CreateBarEditItemBase(caption, name, width, height, out BarEditItem bei))
                { return false; }

                // The text edit's value is mirrored to its toolbar copy as a string through
                // SetTextEditValue.
                RepositoryItemTextEdit repoBox = new RepositoryItemTextEdit();
                repoBox.Name = editName;

                bei.Edit = repoBox;

                textEdit = bei;

                return true;
            }
            catch (Exception)
            {
                textEdit = null;
                return false;
            }
        }

        ///<summary>
        ///Creates a tileViewEdit editable in the ribbon. This is a combobox with text and icons. Returns BarEditItem.
        ///</summary>  
        public bool CreateTileViewEdit(string name, string editName, TileViewMode columnMode, int width, int height,
            bool showPictureInCombo, out object tileViewEdit)
        {
            // Item and column sizes of -1 mean "use the defaults" further down the chain.
            return CreateTileViewEdit(name, editName, columnMode, width, height, -1, -1, showPictureInCombo, out tileViewEdit);
        }

        ///<summary>
        ///Creates a tileViewEdit editable in the ribbon. This is a combobox with text and icons. Returns BarEditItem.
        ///</summary>  
        public bool CreateTileViewEdit(string name, string editName, TileViewMode columnMode, int width, int height,
             int itemWidth, int itemHeight, bool showPictureInCombo, out object tileViewEdit)
        {
            return CreateTileViewEdit(name, editName, columnMode,
            width, height, itemWidth, itemHeight, -1, -1, showPictureInCombo, out tileViewEdit);
        }

        ///<summary>
        ///Creates a tileViewEdit editable in the ribbon. This is a combobox with text and icons. Returns BarEditItem.
        ///</summary>  
        public bool CreateTileViewEdit(string name, string editName, TileViewMode columnMode, int width, int height,
            int itemWidth, int itemHeight, int pictureColumnWidth, int textColumnWidth, bool showPictureInCombo, out object tileViewEdit)
        {
            tileViewEdit = null;
            try
            {
                // Tile-view items get an empty caption, and their showing-editor event is passed
                // on through EditorShowing.
                if (!CreateBarEditItemBase("", name, width, height, out BarEditItem bei))
                { return false; };

                bei.ShowingEditor += TileViewEditItem_ShowingEditor;

                // The repository item is created under name+"repoLookup" and renamed to editName
                // just below, so editName is the name reported by DetectEditType.
                RepositoryItemGridLookUpEdit rigle
                = CreateGridLookupEdit(name + "repoLookup", columnMode, width,
                height, itemWidth, itemHeight, pictureColumnWidth, textColumnWidth);
                rigle.NullText = "";
                rigle.BestFitMode = BestFitMode.BestFitResizePopup;

                // The popup form size is fixed only when both item dimensions are given;
                // FillTileView recomputes it each time the list is filled.
                if (itemHeight != -1 && itemWidth != -1)
                {
                    rigle.PopupFormSize = new Size(itemWidth, itemHeight);
                }

                rigle.Name = editName;
                bei.Edit = rigle;

                // For picture combos the generic value handler is swapped for
                // TileViewWithPicture_EditValueChanged, and the item is recorded so
                // AddtoQuickAccess gives its copy the same behaviour.
                if (showPictureInCombo)
                {
                    rigle.EditValueChanged += new EventHandler(RepositoryGridLookupEdit_EditValueChanged);
                    bei.EditValueChanged += new EventHandler(TileViewWithPicture_EditValueChanged);
                    // Removing by a new delegate works because delegate equality compares target
                    // and method, so this detaches the handler added in CreateBarEditItemBase.
                    bei.EditValueChanged -= new EventHandler(BarEdit_EditValueChanged);
                    showPictureInComboList.Add(bei);
                }

                tileViewEdit = bei;
                return true;
            }
            catch (Exception)
            { return false; }
        }

        ///<summary>
        ///Creates a listinfo item collection needed for the tileViewEdit box. Returns RepositoryItemGridLookUpEdit.
        ///</summary>  
        private RepositoryItemGridLookUpEdit CreateGridLookupEdit(string name, TileViewMode columnMode, int width, int height,
            int itemWidth = -1, int itemHeight = -1, int pictureColumnWidth = -1, int textColumnWidth = -1)
        {
            // The grid lookup shows a TileView popup; its edit value is the Tag of the chosen
            // ListInformationItem, which GetIndexForEditValue and SetTileViewIndex rely on.
            RepositoryItemGridLookUpEdit reGridLookupEdit = new RepositoryItemGridLookUpEdit();
            reGridLookupEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            reGridLookupEdit.Name = name;
            reGridLookupEdit.PopupViewType = DevExpress.XtraEditors.Repository.GridLookUpViewType.TileView;
            reGridLookupEdit.PopupView = CreateTileView(columnMode, width, height, itemWidth, itemHeight, pictureColumnWidth, textColumnWidth);

            reGridLookupEdit.AutoHeight = true;

            reGridLookupEdit.ValueMember = "Tag";
            // Picture-only mode shows no text in the box; modes with text display Caption; Text
            // mode leaves DisplayMember unchanged.
            switch (columnMode)
            {
                case TileViewMode.Picture:
                    reGridLookupEdit.DisplayMember = "";
                    break;
                case TileViewMode.PictureText:
                case TileViewMode.TextPicture:
                    reGridLookupEdit.DisplayMember = "Caption";
                    break;
                case TileViewMode.Text:
                    break;
            }

            return reGridLookupEdit;
        }

        ///<summary>
        ///Creates a TileViewForGridLookupEdit. Returns TileView.
        ///</summary>          
        private TileView CreateTileView(TileViewMode columnMode, int width, int height,
            int itemWidth = -1, int itemHeight = -1, int pictureColumnWidth = -1, int textColumnWidth = -1)
        {

            // Builds the tile view between BeginInit and EndInit so the settings are applied
            // together.
            TileView tv = new TileView();
            tv.BeginInit();
            // A negative item width becomes 0 and a negative item height becomes the edit height;
            // for example height 40 with itemHeight -1 gives tiles 0 by 40.
            if (itemWidth < 0)
            {
                itemWidth = 0;
            }
            if (itemHeight < 0)
            {
                itemHeight = height;
            }

            tv.OptionsBehavior.AllowMousePanning = false;
            tv.OptionsBehavior.AllowSmoothScrolling = true;
            tv.OptionsTiles.AllowPressAnimation = false;
            tv.OptionsTiles.GroupTextPadding = new System.Windows.Forms.Padding(12, 8, 12, 8);
            tv.OptionsTiles.IndentBetweenGroups = 0;
            tv.OptionsTiles.IndentBetweenItems = 0;
            tv.OptionsTiles.ItemPadding = new System.Windows.Forms.Padding(0);
            tv.OptionsTiles.ItemSize = new System.Drawing.Size(itemWidth, itemHeight);
            tv.OptionsTiles.LayoutMode = DevExpress.XtraGrid.Views.Tile.TileViewLayoutMode.GalleryAligment;
            tv.OptionsTiles.Orientation = System.Windows.Forms.Orientation.Vertical;
            tv.OptionsTiles.Padding = new System.Windows.Forms.Padding(0);
            tv.OptionsTiles.RowCount = 0;


            // Columns are added in display order, and that order is what DetectEditType reads back
            // to classify the editor.
            switch (columnMode)
            {
                case TileViewMode.Picture:
                    AddPictureColumn(tv, 0, pictureColumnWidth);
                    break;
                case TileViewMode.PictureText:
                    AddPictureColumn(tv, 0, pictureColumnWidth);
                    AddTextColumn(tv, 1, textColumnWidth);
                    break;
                case TileViewMode.Text:
                    AddTextColumn(tv, 0, textColumnWidth);
                    break;
                case TileViewMode.TextPicture:
                    AddTextColumn(tv, 0, textColumnWidth);
                    AddPictureColumn(tv, 1, pictureColumnWidth);
                    break;
            }

            // Every tile has a single row definition of length 15.
            TableRowDefinition tileRow1 = new TableRowDefinition();
            tileRow1.Length.Value = 15;
            tv.TileRows.Add(tileRow1);

            tv.EndInit();
            return tv;

        }

        /// <summary>
        /// Adds a layout column and a picture element bound to LargeImage. Without a width the
        /// column keeps its default length type and gets 150; with a width it becomes absolute, for
        /// example 64.
        /// </summary>
        private void AddPictureColumn(DevExpress.XtraGrid.Views.Tile.TileView tv, int columnIndex, int length)
        {
            TableColumnDefinition tileColumn = new TableColumnDefinition();
            if (length < 0)
            {
                tileColumn.Length.Value = 150;
            }
            else
            {
                tileColumn.Length.Type = TableDefinitionLengthType.Absolute;
                tileColumn.Length.Value = length;
            }

            tv.TileColumns.Add(tileColumn);

            TileViewItemElement tileViewItemElement = CreateTileViewPictureColumn(columnIndex);
            tv.Columns.Add(tileViewItemElement.Column);
            tv.TileTemplate.Add(tileViewItemElement);
        }
        /// <summary>
        /// Adds a layout column and a text element bound to Caption; without a width its value is 5
        /// * 15 = 75, otherwise an absolute width.
        /// </summary>
        private void AddTextColumn(DevExpress.XtraGrid.Views.Tile.TileView tv, int columnIndex, int length)
        {
            TableColumnDefinition tileColumn = new TableColumnDefinition();
            if (length < 0)
            {
                tileColumn.Length.Value = 5 * 15;
            }
            else
            {
                tileColumn.Length.Type = TableDefinitionLengthType.Absolute;
                tileColumn.Length.Value = length;
            }

            tv.TileColumns.Add(tileColumn);

            TileViewItemElement tileViewItemElement = CreateTileViewTextColumn(columnIndex);
            tv.Columns.Add(tileViewItemElement.Column);
            tv.TileTemplate.Add(tileViewItemElement);
        }

        private TileViewItemElement CreateTileViewPictureColumn(int columnIndex)
        {
            TileViewColumn pictureColumn = new TileViewColumn();
            pictureColumn.Caption = "tileViewColumnPicture";
            pictureColumn.FieldName = "LargeImage";
            // The name must keep the "tileViewColumnPicture" prefix, since DetectEditType tells
            // picture columns apart by it.
            pictureColumn.Name = "tileViewColumnPictureMAKE";
            pictureColumn.OptionsColumn.AllowEdit = false;
            pictureColumn.Visible = true;

            TileViewItemElement tileViewItemElement = new TileViewItemElement() { Column = pictureColumn };
            tileViewItemElement.ColumnIndex = columnIndex;
            tileViewItemElement.ImageAlignment = TileItemContentAlignment.MiddleCenter;

            tileViewItemElement.ImageScaleMode = TileItemImageScaleMode.NoScale;
            tileViewItemElement.Text = "tileViewColumnPicture";
            tileViewItemElement.TextAlignment = TileItemContentAlignment.MiddleCenter;

            return tileViewItemElement;
        }

        private TileViewItemElement CreateTileViewTextColumn(int columnIndex)
        {
            TileViewColumn TextColumn = new TileViewColumn();
            TextColumn.Caption = "tileViewColumnText";
            TextColumn.FieldName = "Caption";
            // This name must not start with "tileViewColumnPicture", or text-first tile views
            // would be taken for picture views.
            TextColumn.Name = "tileViewColumnTextMAKE";
            TextColumn.OptionsColumn.AllowEdit = false;
            TextColumn.Visible = true;

            TileViewItemElement tileViewItemElementText = new TileViewItemElement() { Column = TextColumn };
            tileViewItemElementText.ColumnIndex = columnIndex;
            tileViewItemElementText.ImageAlignment = TileItemContentAlignment.MiddleLeft;

            tileViewItemElementText.ImageScaleMode = TileItemImageScaleMode.NoScale;
            tileViewItemElementText.Text = "tileViewColumnText";
            tileViewItemElementText.TextAlignment = TileItemContentAlignment.MiddleLeft;

            return tileViewItemElementText;
        }

        /// <summary>
        /// Creates the statusbar control.
        /// </summary>
        public bool CreateRibbonStatusBar(string barName, out object statusbar)
        {
            statusbar = null;

            // The status bar is stored as this wrapper's status bar even when linking it to the
            // ribbon fails, for instance before CreateRibbonControl has run.
            RibbonStatusBar rbStatusBar1 = new RibbonStatusBar();
            rbStatusBar1.Name = barName;
            statusbar = rbStatusBar1;
            statusBar = rbStatusBar1;
            AddStatusBarToRibbon(ribbon, statusBar);

            // The bar is registered under barName, and true is returned regardless of the
            // registration result.
            CreateAndAddRibbonElement(barName, rbStatusBar1, out _);

            return true;
        }

        /// <summary>
        /// Puts a ribbonES ribbonPage to the ribbonControl  by index.
        /// </summary>
        public bool AddPageToRibbon(object ribbonControl, object page)
        {
            if (!(ribbonControl is CustomRibbonControl crc) || !(page is RibbonPage rpage))
            { return false; }

            // Pages.Add returns the new index, so -1 is treated as failure.
            return (crc?.Pages.Add(rpage)) != -1;
        }

        /// <summary>
        /// Puts a statusbar control to the ribbonControl. Sets a reference to it and reverse.
        /// </summary>
        public bool AddStatusBarToRibbon(object ribbonControl, object statusBar)
        {
            CustomRibbonControl crc = ribbonControl as CustomRibbonControl;

            if (crc == null || !(statusBar is RibbonStatusBar rbStatus))
            { return false; }

            // Setting Ribbon on the status bar links the two controls; the assignment to the
            // parameter after it does not change the field.
            rbStatus.Ribbon = crc;
            statusBar = rbStatus;

            return true;
        }

        /// <summary>
        /// Puts a RibbonPage to a Pagecategory. PageCategory Layout Property must be set manually.
        /// </summary>
        public static bool AddToRibbonPageCategory(object pageCategory, object ribbonPage)
        {
            // Overload that discards the page index.
            return AddToRibbonPageCategory(pageCategory, ribbonPage, out int _);
        }

        /// <summary>
        /// Puts a RibbonPage to a Pagecategory. PageCategory Layout Property must be set manually.
        /// Out parameter of index
        /// </summary>
        public static bool AddToRibbonPageCategory(object pageCategory, object page, out int pageIndex)
        {
            pageIndex = -1;

            RibbonPageCategory rpCategory = pageCategory as RibbonPageCategory;
            RibbonPage rpage = page as RibbonPage;

            if (rpCategory == null || rpage == null)
            { return false; }

            // The returned index is the page's position inside the category.
            pageIndex = rpCategory?.Pages.Add(rpage) ?? -1;

            return pageIndex != -1;
        }

        /// <summary>
        /// Put RibbonGroup to Pages. Differs from 
        /// ribbonPage
        /// </summary>
        public bool AddToPage(object page, object group)
        {
            RibbonPage rPage = page as RibbonPage;
            RibbonPageGroup rgPage = group as RibbonPageGroup;

            // Adds the group to the page's group collection and reports whether Add returned an
            // index other than -1.
            return (rPage?.Groups.Add(rgPage)) != -1;
        }

        /// <summary>
        /// Puts a control (e.g button,dropdown) to a ribbonGroup.
        /// </summary>
        public bool AddToRibbonGroup(object ribbonPageGroup, object barItem, out object barItemLink)
        {
            return AddToRibbonGroup(ribbonPageGroup, barItem, false, out barItemLink);
        }

        /// <summary>
        /// Puts a control (e.g button,dropdown) to a ribbonGroup.
        /// </summary>
        public bool AddToRibbonGroup(object ribbonPageGroup, object barItem, bool beginGroup, out object barItemLink)
        {
            barItemLink = null;
            RibbonPageGroup rpgroup = ribbonPageGroup as RibbonPageGroup;
            BarItem bi = barItem as BarItem;

            if (rpgroup == null || bi == null)
            { return false; }

            try
            {
                // An item from another manager is moved to the group's ribbon manager first, so
                // the link is created in the right bar system.
                if (bi.Manager != rpgroup.Ribbon?.Manager)
                {
                    bi.Manager = rpgroup.Ribbon?.Manager;
                }

                barItemLink = rpgroup?.ItemLinks?.Add(bi, beginGroup);

                // The link is registered under a generated key; CreateAndAddRibbonElement builds
                // it from the item name and its link count.
                CreateAndAddRibbonElement(null, barItemLink, out _);

                return barItemLink != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Puts a control (e.g button,dropdown) to a ribbonGroup.
        /// </summary>
        public bool InsertInRibbonGroup(object ribbonPageGroup, object barItem, object insertItemLink, out object barItemLink)
        {
            return InsertInRibbonGroup(ribbonPageGroup, barItem, false, insertItemLink, out barItemLink);
        }

        /// <summary>
        /// Puts a control (e.g button,dropdown) to a ribbonGroup.
        /// </summary>
        public bool InsertInRibbonGroup(object ribbonPageGroup, object barItem, bool beginGroup, object insertItemLink, out object barItemLink)
        {
            barItemLink = null;
            BarItemLink il = insertItemLink as BarItemLink;
            RibbonPageGroup rpg = ribbonPageGroup as RibbonPageGroup;
            BarItem bi = barItem as BarItem;

            if (rpg == null || bi == null)
            { return false; }

            // A null insertion point falls back to appending at the end of the group.
            if (insertItemLink == null)
            {
                return AddToRibbonGroup(ribbonPageGroup, barItem, beginGroup, out barItemLink);
            }

            try
            {
                if (bi.Manager != rpg.Ribbon?.Manager)
                {
                    bi.Manager = rpg.Ribbon?.Manager;
                }

                // The new link goes before insertItemLink, and BeginGroup is set on the link
                // itself.
                barItemLink = rpg?.ItemLinks?.Insert(il, bi);
                (barItemLink as BarItemLink).BeginGroup = beginGroup;

                CreateAndAddRibbonElement(null, barItemLink, out _);

                return barItemLink != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a barItem to a buttonGroup.
        /// </summary>
        public bool AddToButtonGroup(object barButtonGroup, object barItem, out object barItemLink)
        {
            barItemLink = null;
            BarButtonGroup bbg = barButtonGroup as BarButtonGroup;
            BarItem bi = barItem as BarItem;

            if (bbg == null || bi == null)
            { return false; }

            // Button group links are registered like other links, under the item name plus link
            // count.
            barItemLink = bbg.AddItem(bi);

            CreateAndAddRibbonElement(null, barItemLink, out _);

            return barItemLink != null;
        }

        /// <summary>
        /// Adds a barItem to a buttonGroup.
        /// </summary>
        public bool InsertInButtonGroup(object barButtonGroup, object barItem, object insertItemLink, out object barItemLink)
        {
            barItemLink = null;
            BarButtonGroup bbg = barButtonGroup as BarButtonGroup;
            BarItem bi = barItem as BarItem;
            BarItemLink il = insertItemLink as BarItemLink;

            // Unlike the group version, a missing insertion point is rejected here instead of
            // appending.
            if (bbg == null || bi == null || il == null)
            { return false; }

            try
            {
                barItemLink = bbg.InsertItem(il, bi);

                CreateAndAddRibbonElement(null, barItemLink, out _);
            }
            catch (Exception)
            { }

            return barItemLink != null;
        }

        /// <summary>
        /// Adds a barItem to a subItem.
        /// </summary>
        public bool AddToSubItem(object subItem, object barItem, out object barItemLink)
        {
            barItemLink = null;
            BarSubItem bsi = subItem as BarSubItem;
            BarItem bi = barItem as BarItem;

            // An item cannot be added to itself, and sub items or button groups cannot be nested
            // inside a sub item.
            if (bsi == null || bi == null || bsi == bi)
            { return false; }

            if (bi is BarSubItem || bi is BarButtonGroup)
            { return false; }

            barItemLink = bsi.ItemLinks.Add(bi);

            CreateAndAddRibbonElement(null, barItemLink, out _);

            return barItemLink != null;
        }

        /// <summary>
        /// Adds a barItem to the contextmenu (not to be confused with popup datamenu).
        /// </summary>
        public bool AddToMiniRibbonToolbar(object miniRibbon, object barItem, out object barItemLink)
        {
            barItemLink = null;
            // For the mini toolbar shown as a context menu; the link is registered like other
            // links.
            RibbonMiniToolbar rmt = miniRibbon as RibbonMiniToolbar;
            BarItem bi = barItem as BarItem;

            if (rmt == null || bi == null)
            { return false; }

            barItemLink = rmt.ItemLinks.Add(bi);

            CreateAndAddRibbonElement(null, barItemLink, out _);

            return barItemLink != null;
        }
        /// <summary>
        /// Adds a BarItem to the quickaccess toolbar
        /// control:  behaves the same as adding button to a group, but is always Moniker mode.
        /// </summary>
        public bool AddtoQuickAccess(object barItem, out object barItemLink)
        {
            // Puts a copy of an item on the quick access toolbar. The first time, a new item named
            // Name+"QAT" is built with the creator matching its editor type or class and recorded
            // in qatItemsDic; later calls reuse that copy. The copy gets an SVG image and a
            // toolbar link captioned like the original.
            barItemLink = null;

            BarItem bi = barItem as BarItem;
            if (bi == null || ribbon == null)
            { return false; }

            // The original must be registered under its own Name; after SetNewElementIdent has
            // renamed its entry, this lookup fails and nothing is added.
            RibbonElement orig = this[bi.Name];
            if (orig == null)
            { return false; }

            //If Item was created through this class, we have a bidirectional connection
            if (GetQatItem(bi) is BarItem barItemCopy)
            {
                // A copy that is still in the ribbon's items is already on the toolbar, so false
                // is returned. RemoveFromQuickAccess takes the copy out of the items but leaves it
                // in qatItemsDic, which lets it be put back here.
                if (ribbon.Items.Contains(barItemCopy))
                {
                    return false;
                }

                ribbon.Items.Add(barItemCopy);
            }
            else
            //Otherwise, create a copy and give unique identification
            {
                // Every copy is made through the normal creators, so it is registered under
                // Name+"QAT" and gets the same value-changed handlers; value mirroring then works
                // in both directions.
                object o = null;
                if (bi is BarEditItem bei)
                {
                    switch (DetectEditType(bei))
                    {
                        case EditItemType.DropDown:
                            // DetectEditType returns DropDown for a plain RepositoryItemComboBox.
                            if (!CreateDropDown(bei.Caption, bei.Name + "QAT", bei.Edit.Name + "QAT", bei.EditWidth, bei.EditHeight, out o))
                                return false;
                            break;
                        case EditItemType.ZoomSlider:
                            // The slider copy is built with the default 0 to 200 range from
                            // CreateSliderDefault, not with the source slider's limits.
                            if (!CreateSliderDefault(bei.Caption, bei.Name + "QAT", bei.Edit.Name + "QAT", bei.EditWidth, bei.EditHeight, out o))
                                return false;
                            break;
                        case EditItemType.ImageDropDown:
                            if (!CreateImageDropDown(bei.Caption, bei.Name + "QAT", bei.Edit.Name + "QAT", bei.EditWidth, bei.EditHeight, out o))
                                return false;
                            break;
                        case EditItemType.TextEdit:
                            if (!CreateTextEdit(bei.Caption, bei.Name + "QAT", bei.Edit.Name + "QAT", bei.EditWidth, bei.EditHeight, out o))
                                return false;
                            break;
                        case EditItemType.TileViewPicture:
                        case EditItemType.TileViewPictureText:
                        case EditItemType.TileViewText:
                        case EditItemType.TileViewTextPicture:
                            {
                                // The tile-view mode is rebuilt from the detected editor type, and
                                // item and column sizes are taken from the original's
                                // RibbonElement, or -1 when unknown.
                                RibbonElement clone = this[bei.Name];
                                TileViewMode tvm = TileViewMode.Picture;
                                switch (DetectEditType(bei))
                                {
                                    case EditItemType.TileViewPicture:
                                        tvm = TileViewMode.Picture;
                                        break;
                                    case EditItemType.TileViewPictureText:
                                        tvm = TileViewMode.PictureText;
                                        break;
                                    case EditItemType.TileViewText:
                                        tvm = TileViewMode.Text;
                                        break;
                                    case EditItemType.TileViewTextPicture:
                                        tvm = TileViewMode.TextPicture;
                                        break;
                                }
                                string identNew = bei.Name + "QAT";
                                if (!CreateTileViewEdit(identNew, bei.Edit.Name + "QAT", tvm, bei.EditWidth, bei.EditHeight,
                                            clone?.ItemWidth ?? -1, clone?.ItemHeight ?? -1, clone?.PictureColumnWidth ?? -1,
                                            clone?.TextColumnWidth ?? -1, IsInShowPictureOnComboList(bei), out o))
                                {
                                    return false;
                                }

                                // The sizes are stored on the copy's element as well, so a later
                                // FillTileView on the copy computes the same popup size.
                                RibbonElement re = this[identNew];
                                if (re != null)
                                {
                                    re.ItemWidth = clone?.ItemWidth ?? -1;
                                    re.ItemHeight = clone?.ItemHeight ?? -1;
                                    re.TextColumnWidth = clone?.TextColumnWidth ?? -1;
                                    re.PictureColumnWidth = clone?.PictureColumnWidth ?? -1;
                                }
                            }
                            break;
                        default:
                            return false;
                    }
                }
                else
                {
                    // Button, check and sub items are copied by class; other item kinds, such as
                    // button groups or static items, are refused.
                    BarItemClassEnum clas = BarItemClassEnum.Button;

                    if (bi is BarButtonItem)
                    {
                        clas = BarItemClassEnum.Button;
                    }
                    else if (bi is BarCheckItem)
                    {
                        clas = BarItemClassEnum.CheckButton;
                    }
                    else if (bi is BarSubItem)
                    {
                        clas = BarItemClassEnum.SubItem;
                    }
                    else
                    { return false; }

                    if (!CreateBarItem(clas, bi.Caption, bi.Name + "QAT", out o))
                    { return false; }
                }

                //In create BarItem there could be no event for adding new item to QAT-->This would cause sync issues
                barItemCopy = o as BarItem;

                // This link drives the mirroring of captions, values and list contents to the
                // copy; entries are never removed from it in the code shown.
                qatItemsDic.Add(bi, barItemCopy);   //Save a connection between two bar items
            }

            // A recoloured image stored in SvgTable under the original's ImageIdentifier plus
            // "QAT" takes precedence; otherwise the original's SVG is cloned so both items hold
            // separate image objects.
            if (SvgTable.TryGetValue(StatusEnum.Regular, out Dictionary<string, SvgImage> clcSVG)
                && clcSVG.TryGetValue(orig.ImageIdentifier + "QAT", out SvgImage ui))
            {
                barItemCopy.ImageOptions.SvgImage = ui;
            }
            else
            {
                barItemCopy.ImageOptions.SvgImage = bi.ImageOptions.SvgImage?.Clone() as SvgImage;
            }

            barItemCopy.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;

            // The copy gets the original's caption as UserCaption, and its link is registered
            // under the copy's name plus link count.
            BarItemLink link = ribbon.Toolbar.ItemLinks.Add(barItemCopy);
            link.UserCaption = bi.Caption;
            barItemLink = link;

            CreateAndAddRibbonElement(null, barItemLink, out _);

            return link != null;
        }

        /// <summary>
        /// Removes a BarItem from the quickaccess toolbar: -> quickaccess toolbar items can't be deleted with this system.
        /// </summary>
        public bool RemoveFromQuickAccess(object barItem)
        {
            // Takes either the original or its copy; the original is replaced by its copy first.
            if (ribbon == null || !(barItem is BarItem bi))
            { return false; }

            if (GetQatItem(bi) is BarItem copy)
            {
                bi = copy;
            }

            // Each link visited has its element-table entry removed through LinkDic. Any stops at
            // the first link that is on the toolbar, and then the toolbar link and the copy's
            // entry in the ribbon's items are removed.
            if (bi.Links.Any(link =>
            {
                string key = LinkDic[link];
                RibbonElementTable.Remove(key);

                return ribbon.Toolbar.ItemLinks.Contains(link);
            }
            ))
            {
                ribbon.Toolbar.ItemLinks.Remove(bi);
                ribbon.Items.Remove(bi);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a BarItem to a popup menu which can be connected to a buttom.
        /// </summary>
        public bool AddToPopupMenu(object popupMenu, object baritem, out object barItemLink)
        {
            barItemLink = null;
            BarItem bi = baritem as BarItem;
            PopupMenu pum = popupMenu as PopupMenu;

            if (bi == null || pum == null)
            { return false; }

            // The returned flag reports the item check, not whether the link was created.
            barItemLink = pum.AddItem(bi);

            CreateAndAddRibbonElement(null, barItemLink, out _);

            return bi != null;
        }
        /// <summary>
        /// Adds a popup menu to a button. If failing returns false
        /// </summary>
        public bool AddPopupMenuToButton(object barButtonItem, object menu)
        {
            BarButtonItem btn = barButtonItem as BarButtonItem;
            PopupMenu pum = menu as PopupMenu;

            if (btn == null || pum == null)
            { return false; }

            // Setting DropDown style together with the menu turns the button into a drop-down
            // button.
            btn.ButtonStyle = BarButtonStyle.DropDown;
            btn.DropDownControl = pum;

            return true;
        }

        /// <summary>
        /// Removes the popup menu from a button.
        /// </summary>
        public bool RemovePopupMenufromButton(object barButtonItem)
        {
            BarButtonItem btn = barButtonItem as BarButtonItem;

            if (btn == null)
            { return false; }

            // The button goes back to default style and loses its menu; the menu itself is not
            // disposed.
            btn.ButtonStyle = BarButtonStyle.Default;
            btn.DropDownControl = null;

            return true;
        }

        /// <summary>
        /// Adds a BarItem to a statusbar with default alignment right
        /// </summary>
        public bool AddToStatusBar(object statusbar, object barItem, out object barItemLink)
        {
            return AddToStatusBar(statusbar, barItem, BarItemAlignment.Right, out barItemLink);
        }

        /// <summary>
        /// Adds a BarItem to a statusbar with default alignment.
        /// </summary>
        public bool AddToStatusBar(object statusbar, object barItem, BarItemAlignment alignment, out object barItemLink)
        {
            barItemLink = null;
            RibbonStatusBar rbStatusBar = statusbar as RibbonStatusBar;
            BarItem bi = barItem as BarItem;

            if (rbStatusBar == null || bi == null)
            { return false; }

            // Alignment is set on the item, so it also applies to other links of the same item.
            bi.Alignment = alignment;

            barItemLink = rbStatusBar.ItemLinks.Add(bi);

            CreateAndAddRibbonElement(null, barItemLink, out _);

            return barItemLink != null;
        }

        /// <summary>
        /// Gets a customized ribbon element  with its inherited devexpress class.
        /// </summary>.
        public RibbonElement GetRibbonElement(string itemName)
        {
            // Same lookup as the indexer: null for blank or unknown idents.
            return this[itemName];
        }

        /// <summary>
        /// Gets a customized ribbon element indexer with its inherited devexpress class.
        /// </summary>.
        public RibbonElement this[string ident]
        {
            get
            {
                // Blank idents give null instead of throwing.
                if (string.IsNullOrWhiteSpace(ident) || RibbonElementTable == null)
                {
                    return null;
                }

                if (!RibbonElementTable.TryGetValue(ident, out RibbonElement re))
                {
                    return null;
                }

                return re;
            }
            set
            {
                // Assignment overwrites an existing entry, unlike CreateAndAddRibbonElement, which
                // fails on duplicates; blank idents are ignored.
                if (!string.IsNullOrWhiteSpace(ident) && RibbonElementTable != null)
                {
                    RibbonElementTable[ident] = value;
                }
            }
        }

        /// <summary>
        /// // Adds Manual a pair of Name and Interface object to get access to parameters and methods.
        /// </summary>.
        public bool CreateAndAddRibbonElement(string name, object obj, out RibbonElement element)
        {
            // Wraps a DevExpress object in a RibbonElement, links it to this wrapper and stores it
            // under name. Anything other than a link needs a non-blank name. A duplicate name
            // makes Dictionary.Add throw, which is caught, and false is returned with a null
            // element.
            element = null;
            try
            {
                if (string.IsNullOrWhiteSpace(name) && !(obj is BarItemLink))
                { return false; }

                switch (obj)
                {
                    // A RibbonType value passed as the object itself is wrapped with that value;
                    // RibbonNone leaves the element null, and the access to it below then throws
                    // and is caught.
                    case RibbonType rType:
                        if (rType != RibbonType.RibbonNone)
                            element = new RibbonElement(rType, obj);
                        break;
                    case RibbonPage rPage:
                        element = new RibbonElement(rPage);
                        break;
                    case RibbonPageGroup rPageGroup:
                        element = new RibbonElement(rPageGroup);
                        break;
                    case BarItem bItem:
                        element = new RibbonElement(bItem);
                        break;
                    case BarItemLink bItemLink:
                        element = new RibbonElement(bItemLink);
                        // Links get a generated key of the item name plus its current link count,
                        // so the first link of "btnSave" becomes "btnSave1" and the second
                        // "btnSave2". Translate relies on this pattern, and LinkDic stores the key
                        // for later removal.
                        name = bItemLink.Item.Name + bItemLink.Item.Links.Count.ToString();
                        LinkDic.Add(bItemLink, name);
                        break;
                    case PopupMenu rmPopupMenu:
                        element = new RibbonElement(rmPopupMenu);
                        break;
                    case null:
                        return false;
                    default:
                        // Unsupported types, including a status bar, are not stored and give
                        // false.
                        return false;
                }

                element.RibbonAndStatusBar = this;
                RibbonElementTable.Add(name, element);
                return true;
            }
            catch (Exception)
            {
                if (element != null)
                    element = null;

                return false;
            }
        }

        /// <summary>
        /// Detects the type of stored ribbon element and fills by type.
        /// </summary>
        public bool FillItems(string ident, ListInformationContainer items)
        {
            // Dispatches filling by the kind of registered element: sub items, image drop-downs,
            // tile views, plain drop-downs and buttons with popup menus. It returns true for any
            // registered element, even when no branch matched or a fill failed.
            if (string.IsNullOrWhiteSpace(ident) || !(this[ident] is RibbonElement re)
                || re.DevElement == null)
            {
                return false;
            }

            if (re.DevElement is DevExpress.XtraBars.BarSubItem bsi)
            {
                return FillSubItem(ident, items);
            }
            else if (re.DevElement is BarEditItem bei)
            {
                switch (DetectEditType(bei))
                {
                    case EditItemType.ImageDropDown:
                        FillImageDropDown(ident, items);
                        break;
                    case EditItemType.TileViewPicture:
                    case EditItemType.TileViewPictureText:
                    case EditItemType.TileViewText:
                    case EditItemType.TileViewTextPicture:
                        FillTileView(ident, items);
                        break;
                    case EditItemType.DropDown:
                        FillDropDown(ident, items);
                        break;
                }
            }

            // A button is filled through its generated popup menu; this check runs after the edit
            // item branch, so only button elements reach it.
            if (re.Type == RibbonType.RibbonButton)
            {
                FillPopupMenu(ident, items);
            }

            return true;
        }

        /// <summary>
        /// Fills a button with a popupmenu containing spezified content
        /// </summary>
        public bool FillPopupMenu(string menuIdent, ListInformationContainer listInformationContainer)
        {
            // Same as the full overload, but an empty list does not disable the button.
            return FillPopupMenu(menuIdent, listInformationContainer, false);
        }

        /// <summary>
        /// Fills a button with a popupmenu containing spezified content
        /// </summary>
        public bool FillPopupMenu(string menuIdent, ListInformationContainer listInformationContainer, bool disableButtonOnEmtpyList)
        {
            try
            {
                // Only elements registered as RibbonButton can get a menu.
                if (!RibbonElementTable.TryGetValue(menuIdent, out RibbonElement targetRbElement) || targetRbElement.Type != RibbonType.RibbonButton)
                { return false; }

                PopupMenu pm;
                // The menu is named "popup"+ident and cached in popupMenuDic, so repeated fills
                // reuse one menu.
                string pmName = "popup" + menuIdent;
                if (!popupMenuDic.TryGetValue(pmName, out pm))
                {
                    if (!CreatePopupMenu(pmName, out object popup))
                    { return false; }
                    pm = popup as PopupMenu;
                }
                List<BarItem> subitemChilds = new List<BarItem>();
                // The previous child items are collected before any link is cleared, then taken
                // out of tempItems and the ribbon's items.
                foreach (BarItemLink bil in pm.ItemLinks)
                {
                    subitemChilds.Add(bil.Item);
                }

                foreach (BarItem bi in subitemChilds)
                {
                    tempItems.Remove(bi);
                    ribbon.Items.Remove(bi);
                }

                pm.ClearLinks();
                int childCounter = 0;
                if (listInformationContainer != null)
                {
                    foreach (ListInformationItem lii in listInformationContainer.Items)
                    {
                        // Children are named from the menu name and a running counter, so filling
                        // "btnOpen" yields "popupbtnOpen0", "popupbtnOpen1" and so on.
                        string iName = pmName + childCounter.ToString();
                        if (!(CreateRibbonButton(lii.Caption, iName, out var button)
                            && button is BarItem bi))
                        {
                            return false;
                        }

                        tempItems.Add(bi);
                        bi.Tag = lii.Tag;
                        // The child's item entry and its link entry are both removed from the
                        // element table right after creation, so generated children cannot be
                        // reached by ident and refilling never collides with old names.
                        RibbonElementTable.Remove(iName);

                        AddToPopupMenu(pm, bi, out object com2);
                        RibbonElementTable.Remove(LinkDic[com2 as BarItemLink]);

                        childCounter++;
                    }
                }

                BarButtonItem bbi = targetRbElement.DevElement as BarButtonItem;

                // With no entries the drop-down is detached; the button stays enabled only when it
                // was enabled and disableButtonOnEmtpyList is false.
                if (pm.ItemLinks.Count == 0)
                {
                    bbi.DropDownControl = null;
                    targetRbElement.Enabled = !disableButtonOnEmtpyList && bbi.Enabled;
                }
                else
                {
                    // A non-empty menu enables the button and turns it into a drop-down button.
                    targetRbElement.Enabled = true;
                    bbi.ButtonStyle = BarButtonStyle.DropDown;
                    bbi.DropDownControl = pm;
                }

                // The toolbar copy is filled the same way from a clone of the container, so both
                // menus get their own item objects.
                if ((GetQatItem(bbi) is BarItem bi2))
                {
                    FillPopupMenu(bi2.Name, listInformationContainer.Clone() as ListInformationContainer, disableButtonOnEmtpyList);
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }
        /// <summary>
        /// Gets the count of icons.
        /// </summary>
        public int GetFillImageDropDownCount(string imageDropDownIdent)
        {
            // Returns the number of entries in an image drop-down, or -1 for an unknown ident,
            // another editor type or any exception.
            if (string.IsNullOrWhiteSpace(imageDropDownIdent)
                || !RibbonElementTable.ContainsKey(imageDropDownIdent))
            { return -1; }
            try
            {
                BarEditItem bei = RibbonElementTable[imageDropDownIdent].DevElement as BarEditItem;

                if (bei == null || DetectEditType(bei) != EditItemType.ImageDropDown)
                { return -1; }

                RepositoryItemImageComboBox ric = (bei.Edit as RepositoryItemImageComboBox);
                SvgImageCollection svgImages = new SvgImageCollection();
                ImageCollection pngImages = new ImageCollection();

                return ric.Items.Count;

            }
            catch (Exception)
            { }
            return -1;
        }
        /// <summary>
        /// Fills a spezified barEdititem as dropdown menu with images.
        /// </summary>
        /// <param name="imageDropDownIdent"></param>
        /// <param name="listInformationContainer"></param>
        /// <returns></returns>
        public bool FillImageDropDown(string imageDropDownIdent, ListInformationContainer listInformationContainer)
        {
            ListInformationContainer licc = listInformationContainer;

            if (string.IsNullOrWhiteSpace(imageDropDownIdent) || !RibbonElementTable.ContainsKey(imageDropDownIdent))
            { return false; }

            try
            {
                BarEditItem bei = RibbonElementTable[imageDropDownIdent].DevElement as BarEditItem;

                if (bei == null || DetectEditType(bei) != EditItemType.ImageDropDown)
                { return false; }

                RepositoryItemImageComboBox ric = (bei.Edit as RepositoryItemImageComboBox);
                SvgImageCollection svgImages = new SvgImageCollection();
                ImageCollection pngImages = new ImageCollection();

                // Old entries are cleared first; a null container leaves the drop-down empty.
                ric.Items.Clear();

                if (licc != null)
                {
                    // A new image collection is attached on each fill, so image indices are
                    // counted from zero again.
                    ric.LargeImages = pngImages;

                    foreach (ListInformationItem lii in licc.Items)
                    {
                        int svgIndex = -1;

                        Image bmp = lii.LargeImage;
                        if (bmp != null)
                        {
                            // Images are shared by instance: entries with images A, A and B get
                            // indices 0, 0 and 1. An entry without an image gets -1.
                            svgIndex = pngImages.Images.IndexOf(bmp);
                            if (svgIndex == -1)
                            {
                                pngImages.AddImage(bmp);
                                svgIndex = pngImages.Images.Count - 1;
                            }
                        }

                        ric.Items.Add(new ImageComboBoxItem(lii.Caption, lii.Tag, svgIndex));
                    }
                }

                // The copy is filled from a clone of the container, so the two editors do not
                // share items.
                if ((GetQatItem(imageDropDownIdent) is BarItem bi2))
                {
                    FillImageDropDown(bi2.Name, listInformationContainer.Clone() as ListInformationContainer);
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
        /// <summary>
        /// Fills a spezified barEdititem as dropdown menu with a string collection.
        /// </summary>
        /// <param name="dropDownIdent"></param>
        /// <param name="listInformationContainer"></param>
        /// <returns></returns>
        public bool FillDropDown(string dropDownIdent, ListInformationContainer listInformationContainer)
        {
            ListInformationContainer licc = listInformationContainer;

            if (string.IsNullOrWhiteSpace(dropDownIdent) || !RibbonElementTable.ContainsKey(dropDownIdent))
            { return false; }

            try
            {
                BarEditItem bei = RibbonElementTable[dropDownIdent].DevElement as BarEditItem;

                // Only a plain combo box qualifies; image combo boxes are reported as
                // ImageDropDown and are rejected here.
                if (bei == null || DetectEditType(bei) != EditItemType.DropDown)
                { return false; }

                RepositoryItemComboBox ric = (bei.Edit as RepositoryItemComboBox);

                ric.Items.Clear();

                if (licc != null)
                {
                    foreach (ListInformationItem lii in licc.Items)
                    {
                        // The list objects themselves become the combo box items.
                        ric.Items.Add(lii);
                    }
                }

                if ((GetQatItem(dropDownIdent) is BarItem bi2))
                {
                    FillDropDown(bi2.Name, listInformationContainer.Clone() as ListInformationContainer);
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
        /// <summary>
        /// Fills a spezified barEdititem as a tileview menu with images and text.
        /// </summary>
        /// <param name="tileviewIdent"></param>
        /// <param name="listInformationContainer"></param>
        /// <returns></returns>
        public bool FillTileView(string tileviewIdent, ListInformationContainer listInformationContainer)
        {
            ListInformationContainer licc = listInformationContainer as
                        ListInformationContainer;

            if (string.IsNullOrWhiteSpace(tileviewIdent)
                || !RibbonElementTable.ContainsKey(tileviewIdent))
            { return false; }

            try
            {
                RibbonElement re = this[tileviewIdent];
                BarEditItem bei = re?.DevElement as BarEditItem;

                // Only the four tile-view kinds are accepted; a grid lookup with another popup
                // layout is classified as None and rejected.
                if (bei == null || !(DetectEditType(bei) == EditItemType.TileViewPicture ||
                     DetectEditType(bei) == EditItemType.TileViewPictureText ||
                    DetectEditType(bei) == EditItemType.TileViewText ||
                    DetectEditType(bei) == EditItemType.TileViewTextPicture))
                { return false; }

                RepositoryItemGridLookUpEdit rigle = bei?.Edit as
                            RepositoryItemGridLookUpEdit;

                if (rigle == null)
                { return false; }

                // The previous data source is kept so that its images can be disposed after the
                // new list is in use.
                List<ListInformationItem> olddatasource = rigle.DataSource as List<ListInformationItem>;


                //This part enables the auto-resize to fit the text

                //We have to use a maximum size a combobox can spawn
                int maxwidth = -1;

                // Popup width starts at the widest large image; for example images 48 and 64 wide
                // give 64.
                licc?.Items.ForEach(lii =>
                {
                    if ((lii.LargeImage?.Width ?? -1) > maxwidth)
                    {
                        maxwidth = lii.LargeImage.Width;
                    }
                });

                // Configured column widths add up and act as a floor: text 100 plus picture 50
                // gives 150, which beats 64.
                int columnswidth = 0;
                if (re.TextColumnWidth > 0)
                {
                    columnswidth += re.TextColumnWidth;
                }
                if (re.PictureColumnWidth > 0)
                {
                    columnswidth += re.PictureColumnWidth;
                }
                maxwidth = Math.Max(columnswidth, maxwidth);

                // The popup height is capped at 1000 pixels, however many entries there are.
                int height = 1000; //opposite of maxwidth

                //AutoHeight makes page layout dependent --> Strange look with camera images
                int itemheight = 0;
                // Tile height comes from the element's ItemHeight when positive, otherwise from
                // the edit height.
                if (re.ItemHeight <= 0)
                {
                    itemheight = bei.EditHeight;
                }
                else
                {
                    itemheight = re.ItemHeight;
                }

                using (Graphics gr = Graphics.FromHwnd(new IntPtr(0)))
                {
                    // The scale is the screen DPI divided by 96, truncated to a whole number: 96
                    // and 144 DPI give 1, 192 gives 2.
                    int dpi = (int)((double)gr.DpiX / 96.0);
                    maxwidth *= dpi;
                    // The height allows one row more than the entry count. Example: 5 entries at
                    // tile height 40 and scale 1 give min(1000, 40 * 6) = 240, so the popup is 150
                    // by 240.
                    int finalheight = Math.Min(height, itemheight * dpi * ((licc?.Items.Count ?? 0) + 1));
                    rigle.PopupFormSize = new Size(maxwidth, finalheight);

                }

                rigle.PopupFormMinSize = new Size(1, 1);
                // The container's list becomes the data source directly; GetIndexForEditValue and
                // SetTileViewIndex expect it to be a List<ListInformationItem>.
                rigle.DataSource = licc?.Items;

                // Image disposal lags by one fill: after filling A, then B, then C, list A is
                // queued for the timer and list B is held in bufferDic, since B's images may still
                // be on screen.
                if (olddatasource != null)
                {
                    if (bufferDic.TryGetValue(bei, out List<ListInformationItem> lists))
                    {
                        DisposeImageList.Add(lists);
                    }
                    bufferDic[bei] = olddatasource;
                    disposeImageTimer.Enabled = true;
                }

                // The copy is refilled from a clone of the container, so its list and images are
                // separate objects.
                if ((GetQatItem(tileviewIdent) is BarItem bi2))
                {
                    FillTileView(bi2.Name, licc.Clone() as ListInformationContainer);
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }


        ///<summary>
        ///Fills a currently used subitem as a ribbonbutton/group. The subitem needs to be presetted in the code.
        ///</summary>
        public bool FillSubItem(string subItemIdent, ListInformationContainer listInformationContainer)
        {
            try
            {
                // Rebuilds a sub item's children from the container, one button per entry with the
                // entry's Tag, disabling the sub item when the list is empty and refilling the
                // toolbar copy from a clone.
                RibbonElement re = this[subItemIdent];
                if (re == null || re.Type != RibbonType.RibbonSubItem)
                { return false; }

                BarSubItem bsi = re.DevElement as BarSubItem;
                // The current children are collected before their links are cleared, then taken
                // out of tempItems and the ribbon's items.
                List<BarItem> subitemChilds = new List<BarItem>();
                foreach (BarItemLink bil in bsi.ItemLinks)
                {
                    subitemChilds.Add(bil.Item);
                }

                foreach (BarItem bi in subitemChilds)
                {
                    tempItems.Remove(bi);
                    ribbon.Items.Remove(bi);
                }

                //For performance
                bsi.ClearLinks();

                int childCounter = 0;

                // A null container throws here; the outer catch turns that into false.
                foreach (ListInformationItem lii in listInformationContainer?.Items)
                {
                    string iName = bsi.Name + childCounter.ToString();
                    if (!(CreateRibbonButton(lii.Caption, iName, out object btn)))
                    {
                        return false;
                    }

                    BarItem bi = btn as BarItem;
                    tempItems.Add(bi);
                    bi.Tag = lii.Tag;
                    // Item and link entries of each generated child are removed from the element
                    // table right away, so children are reached only through the sub item.
                    RibbonElementTable.Remove(iName);

                    AddToSubItem(bsi, bi, out object com);
                    RibbonElementTable.Remove(LinkDic[com as BarItemLink]);
                }

                // An empty sub item is disabled and a filled one enabled again.
                if (bsi.ItemLinks.Count == 0)
                {
                    re.Enabled = false;
                }
                else
                {
                    re.Enabled = true;
                }

                if ((GetQatItem(subItemIdent) is BarItem bi2))
                {
                    FillSubItem(bi2.Name, listInformationContainer.Clone() as ListInformationContainer);
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Sets the selection of a image dropdown list.
        /// </summary>
        public bool SetImageDropDownIndex(string imageDropDownIdent, int index)
        {
            // Public entry by ident: a negative index or an element that is not an edit item
            // returns false before the item is touched.
            if (index >= 0 && RibbonElementTable.TryGetValue(imageDropDownIdent, out RibbonElement re) &&
                re.Type == RibbonType.RibbonEditItem &&
                re.DevElement is BarEditItem bei)
            {
                return SetImageDropDownIndex(bei, index);
            }

            return false;
        }

        internal bool SetImageDropDownIndex(BarEditItem bei, int index)
        {
            try
            {
                RepositoryItemImageComboBox ric = (bei?.Edit) as RepositoryItemImageComboBox;

                // The index must lie inside the current item list; for example index 3 with 3
                // items is rejected.
                if (index < 0 || ric == null ||
                    ric.Items.Count == 0 || index >= ric.Items.Count)
                {
                    return false;
                }

                object obj = (ric.Items[index] as ImageComboBoxItem)?.Value;

                // The value is assigned only when it is a different object, so choosing the
                // current item raises no change event.
                if (bei.EditValue != obj)
                {
                    bei.EditValue = obj;
                }

                // The toolbar copy is set to the same index, so both show the same position even
                // though their item objects differ.
                if (GetQatItem(bei) is BarEditItem bei2)
                {
                    SetImageDropDownIndex(bei2.Name, index);
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Sets the selection of a tileview list.
        /// </summary>
        public bool SetTileViewIndex(string tileViewIdent, int index)
        {
            // Same checks as the image drop-down version, for tile-view edit items.
            if (index >= 0 && RibbonElementTable.TryGetValue(tileViewIdent, out RibbonElement re) &&
                re != null && re.Type == RibbonType.RibbonEditItem &&
                re.DevElement is BarEditItem bei)
            {
                return SetTileViewIndex(bei, index);
            }
            return false;
        }

        internal bool SetTileViewIndex(BarEditItem bei, int index)
        {
            try
            {
                if (bei == null)
                { return false; }

                RepositoryItemGridLookUpEdit rigle = bei.Edit as RepositoryItemGridLookUpEdit;
                if (rigle != null)
                {
                    var liiCollection = rigle.DataSource as List<ListInformationItem>;
                    if (liiCollection != null)
                    {
                        // The index is checked against the bound list; with a data source that is
                        // not a List<ListInformationItem>, no value is set but true is still
                        // returned.
                        if (liiCollection.Count == 0 || index >= liiCollection.Count)
                        { return false; }

                        ListInformationItem lii = liiCollection[index];

                        // The edit value is the item's Tag, matching the ValueMember set in
                        // CreateGridLookupEdit.
                        if (bei.EditValue != lii?.Tag)
                        {
                            bei.EditValue = lii.Tag;
                        }
                    }

                    // Propagation to the copy is skipped while this item is the block target,
                    // which keeps a timer-driven mirror from cascading further.
                    if (GetQatItem(bei) is BarItem bei2 && bei != blockEventItem)
                    {
                        SetTileViewIndex(bei2.Name, index);
                    }
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Sets the edit value of textbox edit.
        /// </summary>
        public bool SetTextEditValue(string textEditIdent, string textEditValue)
        {
            // Lookup by ident, then the same update as the item overload.
            if (RibbonElementTable.TryGetValue(textEditIdent, out RibbonElement re) &&
                re.Type == RibbonType.RibbonEditItem &&
                re.DevElement is BarEditItem bei)
            {
                return SetTextEditValue(bei, textEditValue);
            }

            return false;
        }

        internal bool SetTextEditValue(BarEditItem bei, string textEditValue)
        {
            try
            {
                if (bei == null)
                { return false; }

                // Values are compared as strings, so an unchanged text raises no change event.
                if (bei.EditValue?.ToString() != textEditValue)
                {
                    bei.EditValue = textEditValue;
                }

                // The toolbar copy gets the same text.
                if (GetQatItem(bei) is BarItem bei2)
                {
                    SetTextEditValue(bei2.Name, textEditValue);
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Sets the value of a trackbar.
        /// </summary>
        public bool SetTrackbarValue(string trackbarIdent, int trackbarValue)
        {
            if (RibbonElementTable.TryGetValue(trackbarIdent, out RibbonElement re) &&
                re.Type == RibbonType.RibbonEditItem &&
                re.DevElement is BarEditItem bei)
            {
                return SetTrackbarValue(bei, trackbarValue);
            }

            return false;
        }

        internal bool SetTrackbarValue(BarEditItem bei, int trackbarValue)
        {
            try
            {
                // Only slider edit items are accepted.
                if (bei == null || DetectEditType(bei) != EditItemType.ZoomSlider)
                { return false; }

                if (bei.Edit is RepositoryItemZoomTrackBar rz)
                {
                    // Values outside the slider's Minimum to Maximum range are refused; for the
                    // default slider, 250 is rejected and 200 accepted.
                    if (trackbarValue < rz.Minimum || trackbarValue > rz.Maximum)
                    { return false; }
                }

                // The value is assigned only when the current value parses as an integer and
                // differs; a null or non-numeric current value leaves it unchanged while true is
                // still returned.
                if (int.TryParse(bei.EditValue?.ToString(), out int curValue) && curValue != trackbarValue)
                {
                    bei.EditValue = trackbarValue;
                }

                // The toolbar copy gets the same value.
                if (GetQatItem(bei) is BarItem bei2)
                {
                    SetTrackbarValue(bei2.Name, trackbarValue);
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Sets the caption of elements including previous 
        /// consructed elements.
        /// </summary>
        public bool SetCaption(string ident, string caption)
        {
            try
            {
                // The caption goes through the RibbonElement and is assigned only when it differs;
                // the copy's caption is updated too.
                RibbonElement re = this[ident];
                if (re != null)
                {
                    if (re.Caption != caption)
                    {
                        re.Caption = caption;
                    }

                    if (GetQatItem(ident) is BarItem bi)
                    {
                        SetCaption(bi.Name, caption);
                    }
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Sets the currently selected page of the ribbon
        /// element to a specified index.
        /// </summary>       
        public bool SetSelectedPage(int index)
        {
            // The index must name an existing page; an exception, for example with no page
            // selected yet, gives false.
            if (ribbon == null || index < 0 || index >= ribbon.Pages.Count)
            { return false; }

            try
            {
                if (ribbon.SelectedPage.PageIndex != index)
                {
                    ribbon.SelectedPage = ribbon.Pages[index];
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Sets the currently selected page from a spezified identifier. Only works
        /// for pages, not page categories!
        /// </summary>
        public bool SetSelectedPage(string pageIdent)
        {
            // The ident must belong to a registered page; page categories fail the type check.
            if (ribbon == null || !RibbonElementTable.TryGetValue(pageIdent, out RibbonElement re) ||
                re.Type != RibbonType.RibbonPage)
            { return false; }

            try
            {
                if (re.DevElement is RibbonPage rp)
                {
                    if (ribbon.SelectedPage != rp)
                    {
                        ribbon.SelectedPage = rp;
                    }
                    return true;
                }

            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Sets the large image for the RibbonElement-button/group.
        /// </summary>
        public static bool SetLargeImage(object control, object img)
        {
            // Anything that is not an Image clears the image. For text edits the large and small
            // setters write the same context image.
            Image bmp = img as Image;

            if (control is BarItem bi)
            {
                bi.ImageOptions.LargeImage = bmp;
                return true;
            }
            if (control is RepositoryItemTextEdit te)
            {
                te.ContextImageOptions.Image = bmp;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the small image for the RibbonElement-button/group.
        /// </summary>
        public static bool SetSmallImage(object control, object img)
        {
            Image bmp = img as Image;

            if (control is BarItem bi)
            {
                bi.ImageOptions.Image = bmp;
                return true;
            }
            if (control is RepositoryItemTextEdit te)
            {
                te.ContextImageOptions.Image = bmp;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the SVG for the RibbonElement-button/group.
        /// </summary>
        public bool SetSVGImage(object control, object svg, string ident)
        {
            // A null or non-SVG argument clears the image of a supported control without touching
            // SvgTable.
            SvgImage sImage = svg as SvgImage;
            bool success = false;

            if (control is BarItem bi)
            {
                bi.ImageOptions.SvgImage = sImage;
                success = true;
            }
            else if (control is RepositoryItemTextEdit te)
            {
                te.ContextImageOptions.SvgImage = sImage;
                success = true;
            }
            else if (control is BarItemLink bil)
            {
                bil.ImageOptions.SvgImage = sImage;
                success = true;
            }

            // Applied images are recorded under ident for the Regular state; AddtoQuickAccess
            // looks for an entry at ImageIdentifier+"QAT" there for the toolbar copy.
            if (sImage != null && success)
            {
                SvgTable[StatusEnum.Regular][ident] = sImage;
            }

            return success;
        }

        /// <summary>
        /// Resets the image of a given control object.
        /// </summary>
        public static bool ResetImage(object control)
        {
            // Resets all image options of the item or text edit, not only the image last set.
            if (control is BarItem bi)
            {
                bi.ImageOptions.Reset();
                return true;
            }
            if (control is RepositoryItemTextEdit te)
            {
                te.ContextImageOptions.Reset();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates an SVG image from a SVG file to be used in the ribbon.
        /// </summary>
        public static object CreateSVGImageFromFile(string filepath)
        {
            // A missing file or one that fails to parse gives null instead of an exception.
            if (!File.Exists(filepath))
                return null;
            try
            {
                return SvgImage.FromFile(filepath);
            }
            catch (Exception)
            { return null; }
        }

        /// <summary>
        /// Changes image style colors dependent on a colorDic.
        /// </summary>        
        internal SvgImage ChangeImageStyle(SvgImage source)
        {
            // Returns a recoloured clone; the source image is left unchanged. Each element's fill
            // and stroke are looked up in colorDic and replaced by the mapped value.
            return source.Clone((element, table) =>
            {
                if (colorDic.ContainsKey(element.Fill))
                {
                    table["Fill"] = colorDic[element.Fill];
                    if (element?.Style?.Attributes?.ContainsKey("fill") ?? false)
                    {
                        // When the element also carries fill in its style attribute, that style
                        // entry is removed, because in SVG an inline style value outranks the
                        // plain attribute and would hide the replacement.
                        if (table["Style"] is SvgStyle svgStyle)
                        {
                            svgStyle.Attributes.Remove("fill");
                        }
                    }
                }

                if (colorDic.ContainsKey(element.Stroke))
                {
                    table["Stroke"] = colorDic[element.Stroke];
                    if (element?.Style?.Attributes?.ContainsKey("stroke") ?? false)
                    {
                        if (table["Style"] is SvgStyle svgStyle)
                        {
                            svgStyle.Attributes.Remove("stroke");
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Marks customization as initialized and empties the customization menu. The add and
        /// remove buttons are added only when allowQatCustomization is true; with the value shown
        /// it is false, so the menu stays empty.
        /// </summary>
        private void InitializeCustomizeMenu(RibbonCustomizationMenuEventArgs e)
        {
            try
            {
                IsCustomizationInitialized = true;
                RibbonCustomizationPopupMenu curMenu = e.CustomizationMenu;
                curMenu.ClearLinks();
                if (allowQatCustomization)
                {
                    curMenu.AddItem(this["barButtonItemAddToQuickAccess"]?.DevElement as BarItem);
                    curMenu.AddItem(this["barButtonItemRemoveFromQuickAccess"]?.DevElement as BarItem);
                }
            }
            catch (Exception)
            { }
        }

        private int GetEditItemContextHeight()
        {
            // The usable edit height is the group content height minus the group body's top and
            // bottom content margins and the text border's thin top and bottom widths.
            SkinElement tabPageSE = SkinManager.GetSkinElement(SkinProductId.Ribbon, DevExpress.LookAndFeel.UserLookAndFeel.Default, "TabPanelGroupBody");
            SkinElement textEdit = SkinManager.GetSkinElement(SkinProductId.Editors, DevExpress.LookAndFeel.UserLookAndFeel.Default, "TextBorder");
            int contextHeight = ribbon.ViewInfo.GroupContentHeight
                        - tabPageSE.ContentMargins.Top
                        - tabPageSE.ContentMargins.Bottom
                        - textEdit.Border.Thin.Top
                        - textEdit.Border.Thin.Bottom;

            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Scaled by the whole-number DPI factor: content 90, margins 3 and 3, borders 1
                // and 1 give 82 at 96 DPI and 164 at 192 DPI.
                contextHeight *= (int)((double)g.DpiX / 96.0);
            }

            return contextHeight;
        }

        /// <summary>
        /// True for items created with showPictureInCombo, so a toolbar copy can be built the same
        /// way.
        /// </summary>
        internal bool IsInShowPictureOnComboList(BarEditItem bei)
        {
            if (bei == null)
                return false;

            return showPictureInComboList?.Contains(bei) ?? false;
        }

        /// <summary>
        /// Improved hit info check of ribbon items.
        /// </summary> 
        public bool CheckHitInfo(int x, int y, out object page, out object group, out object item)
        {
            page = null;
            group = null;
            item = null;

            try
            {
                if (ribbon == null)
                {
                    return false;
                }

                // x and y are screen coordinates; they are converted to ribbon client coordinates
                // before the hit test.
                Point p = ribbon.PointToClient(new Point(x, y));
                RibbonHitInfo ribbonHitInfo = ribbon.CalcHitInfo(p);

                if (ribbonHitInfo == null)
                {
                    return false;
                }

                //If PopupWindow List Image
                if (ribbonHitInfo.Item != null)
                {
                    // For an item hit, the group is looked up by the item's PageGroupName in the
                    // element table, which works for groups registered by CreateRibbonGroup.
                    item = ribbonHitInfo.Item;
                    RibbonPageGroup rbPgGroup = RibbonElementTable.ContainsKey(ribbonHitInfo.Item.PageGroupName) ?
                        RibbonElementTable[ribbonHitInfo.Item.PageGroupName].DevElement as RibbonPageGroup : null;
                    group = rbPgGroup;
                    page = rbPgGroup?.Page;
                }

                // A direct group or page hit overrides the values found above, page last, so the
                // most direct hit wins.
                if (ribbonHitInfo.PageGroup != null)
                {
                    group = ribbonHitInfo.PageGroup;
                    page = ribbonHitInfo.PageGroup.Page;
                }

                if (ribbonHitInfo.Page != null)
                {
                    page = ribbonHitInfo.Page;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Updates any localization to the RibbonElements.
        /// </summary>
        /// <param name="transDic"></param>
        public void Translate(Dictionary<string, string> transDic)
        {
            // Without a ribbon nothing is done. SuspendLayout runs before the empty check, so the
            // finally block's ResumeLayout always pairs with it.
            if (ribbon == null)
                return;

            try
            {
                ribbon.SuspendLayout();
                if (transDic == null || transDic.Count == 0)
                    return;

                foreach (KeyValuePair<string, string> trans in transDic)
                {
                    if (!string.IsNullOrWhiteSpace(trans.Key))
                    {
                        // A translation key can also name a text id; every ident mapped to it in
                        // textIDToCustomIdents takes the text unless its element has a
                        // CustomCaption.
                        if (textIDToCustomIdents.TryGetValue(trans.Key, out List<string> listCustomIdents))
                        {
                            foreach (string customIdent in listCustomIdents)
                            {
                                if (RibbonElementTable.TryGetValue(customIdent, out RibbonElement reMain))
                                {
                                    // A user-set CustomCaption always takes precedence over
                                    // translated text, and the toolbar copy follows the new
                                    // caption.
                                    if (string.IsNullOrWhiteSpace(reMain.CustomCaption))
                                    {
                                        reMain.Caption = trans.Value;
                                        //Update the qat too.
                                        if (GetQatItem(reMain.Ident) is BarItem biQAT)
                                        {
                                            if (this[biQAT.Name] is RibbonElement reQAT)
                                            {
                                                reQAT.Caption = trans.Value;
                                            }
                                        }


                                    }
                                }
                            }
                        }

                        // The key is also tried as an element ident directly.
                        if (RibbonElementTable.TryGetValue(trans.Key, out RibbonElement rbe))
                        {
                            if (string.IsNullOrWhiteSpace(rbe.CustomCaption))
                            {
                                rbe.Caption = trans.Value;

                                //Update the qat too.
                                if (GetQatItem(rbe.Ident) is BarItem biQAT)
                                {
                                    if (this[biQAT.Name] is RibbonElement reQAT)
                                    {
                                        reQAT.Caption = trans.Value;
                                    }
                                }
                            }

                            if (rbe.DevElement is BarItem bit)
                            {
                                // Link entries registered as ident plus 1, 2 and so on are
                                // checked, so for "btnSave" with two links "btnSave1" and
                                // "btnSave2" get their CustomCaption back where one is set.
                                for (int i = 1; i <= bit.Links.Count; i++)
                                {
                                    if (RibbonElementTable.TryGetValue(trans.Key + i.ToString(), out RibbonElement reSub))
                                    {
                                        if (!string.IsNullOrWhiteSpace(reSub.CustomCaption))
                                        {
                                            reSub.Caption = reSub.CustomCaption;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Invalidate, Refresh and Update redraw the ribbon at once with the new captions.
                ribbon.Invalidate(true);
                ribbon.Refresh();
                ribbon.Update();
            }
            catch (Exception)
            { }
            finally
            {
                ribbon.ResumeLayout();
            }
        }

        /// <summary>
        /// Finds the toolbar copy of an element by ident; null when the ident is unknown, not a bar
        /// item, or never copied.
        /// </summary>
        internal BarItem GetQatItem(string ident)
        {
            RibbonElement re = this[ident];
            if (re != null && re.DevElement is BarItem bi)
            {
                return GetQatItem(bi);
            }

            return null;
        }

        /// <summary>
        /// Only originals are keys, so a toolbar copy passed here gives null.
        /// </summary>
        internal BarItem GetQatItem(BarItem bi)
        {
            if (qatItemsDic.ContainsKey(bi))
            {
                return qatItemsDic[bi];
            }

            return null;
        }
        /// <summary>
        /// Scans the copies in qatItemsDic, so it is true only for items created by
        /// AddtoQuickAccess.
        /// </summary>
        internal bool IsQatItem(BarItem bi)
        {
            if (bi == null)
            { return false; }

            return qatItemsDic?.Values.Contains(bi) ?? false;
        }

        public string GetIdentForShortcut(Keys shortcut)
        {
            // Returns whatever the shortcut handler maps the key combination to.
            return shortcutHandler[shortcut];
        }

        /// <summary>
        /// Keeps key combinations mapped to element idents; filled through AddShortcut.
        /// </summary>
        internal readonly ShortcutHandler shortcutHandler = new ShortcutHandler();
        /// <summary>
        /// Read by Translate: maps a translation key to the idents whose captions should take that
        /// text.
        /// </summary>
        internal Dictionary<string, List<string>> textIDToCustomIdents = new Dictionary<string, List<string>>();

        public bool AddShortcut(Keys shortcut, string ident)
        {
            return shortcutHandler.AddShortcut(shortcut, ident);
        }

        /// <summary>
        /// Workaround to synchronise controls which represent the
        /// same action, but which have different edit items.
        /// </summary>
        delegate bool SetIndexDelegate(BarEditItem sender, int index);
        /// <summary>
        /// Setter queued for the next quick access timer tick. Its signature matches the internal
        /// SetImageDropDownIndex and SetTileViewIndex overloads, which are the ones queued.
        /// </summary>
        SetIndexDelegate timerAction = null;
        /// <summary>
        /// Item the queued setter works on; reset to null after each tick.
        /// </summary>
        BarEditItem timerObject = null;

        /// <summary>
        /// Items created for the customization buttons and generated menu children; the fill
        /// methods remove old children before adding new ones.
        /// </summary>
        internal List<object> tempItems = new List<object>();

        /// <summary>
        /// Turns an edit value back into a list position so the counterpart item can select the
        /// same position. A null value, an empty list, no match or any exception gives -1.
        /// </summary>
        private int GetIndexForEditValue(BarEditItem bei, object editValue)
        {
            if (bei == null || editValue == null)
                return -1;

            try
            {
                switch (DetectEditType(bei))
                {
                    case EditItemType.DropDown:
                    case EditItemType.ImageDropDown:
                        RepositoryItemComboBox ric = (bei.Edit) as RepositoryItemComboBox;
                        if (ric != null)
                        {
                            if (ric.Items.Count == 0)
                            { return -1; }

                            // Combo items are read as ImageComboBoxItem and compared with == on
                            // object, so a match needs the very instance held as the item's value.
                            foreach (ImageComboBoxItem icbi in ric.Items)
                            {
                                if (icbi.Value == editValue)
                                {
                                    return ric.Items.IndexOf(icbi);
                                }
                            }
                        }
                        return -1;
                    case EditItemType.TileViewPicture:
                    case EditItemType.TileViewPictureText:
                    case EditItemType.TileViewText:
                    case EditItemType.TileViewTextPicture:
                        RepositoryItemGridLookUpEdit rigle = (bei.Edit) as RepositoryItemGridLookUpEdit;
                        if (rigle != null)
                        {
                            // Tile views search the bound list by Tag, compared the same way.
                            List<ListInformationItem> liiList = rigle.DataSource as List<ListInformationItem>;
                            if (liiList != null)
                            {
                                if (liiList.Count == 0)
                                { return -1; }

                                foreach (ListInformationItem lii in liiList)
                                {
                                    if (lii.Tag == editValue)
                                    {
                                        return liiList.IndexOf(lii);
                                    }
                                }
                            }
                        }
                        return -1;
                    default:
                        return -1;
                }
            }
            catch (Exception)
            { return -1; }
        }

        /// <summary>
        /// int.MinValue marks "no value": the item is not a slider or its value does not parse as
        /// an integer.
        /// </summary>
        private int GetTrackbarValue(BarEditItem bei)
        {
            if (bei != null && DetectEditType(bei) == EditItemType.ZoomSlider)
            {
                if (!int.TryParse(bei.EditValue?.ToString(), out int val))
                {
                    return int.MinValue;
                }
                return val;
            }
            return int.MinValue;
        }

        /// <summary>
        /// Gives null for non-text items, and the value's string form otherwise.
        /// </summary>
        private string GetTextEditValue(BarEditItem bei)
        {
            if (bei != null && DetectEditType(bei) == EditItemType.TextEdit)
            {
                return bei.EditValue?.ToString();
            }
            return null;
        }

        /// <summary>
        /// Dispose method to clean up initialized items.
        /// </summary>
        public bool Dispose()
        {
            // Tears down in order: empties buffered tile views, disposes the status bar and
            // ribbon, releases queued images, bitmaps and popup menus. BmpTable and popupMenuDic
            // end up null, so this has to be the last call on the instance.
            try
            {
                try
                {
                    ListInformationContainer dummyEmptyDropDown = new ListInformationContainer();
                    // Each buffered tile view is filled with an empty container, which moves its
                    // current list into the buffer and queues the list held before for disposal.
                    // The keys are copied first because filling changes bufferDic.
                    foreach (BarItem bi in new List<BarItem>(bufferDic.Keys))
                    {
                        FillItems(bi?.Name, dummyEmptyDropDown);
                    }
                }
                catch (Exception)
                { }
                if (statusBar != null && !statusBar.IsDisposed)
                {
                    statusBar.Dispose();
                    statusBar = null;
                }

                if (ribbon != null && !ribbon.IsDisposed)
                {
                    ribbon.Dispose();
                    ribbon = null;
                }

                // Calls the timer handler directly so the queued images are released now rather
                // than after the 200 ms delay.
                this.DisposeImageTimer_Tick(null, null);

                // Bitmaps in BmpTable are disposed before the table is cleared and dropped.
                foreach (KeyValuePair<string, Bitmap> kvp in BmpTable)
                {
                    kvp.Value?.Dispose();
                }

                BmpTable.Clear();
                BmpTable = null;

                // Cached popup menus are disposed one by one before the dictionary is cleared.
                foreach (KeyValuePair<string, PopupMenu> kvp in popupMenuDic)
                {
                    kvp.Value.Dispose();
                }
                popupMenuDic.Clear();
                popupMenuDic = null;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Changes a listed ribbonelement identifier without changing the identifier of the
        /// control itself.
        /// </summary>
        /// <param name="identOld"></param>
        /// <param name="identNew"></param>
        /// <returns></returns>
        public bool SetNewElementIdent(string identOld, string identNew)
        {
            // Moves an entry to a new key; the control's own Name is unchanged. The new key must
            // be free and the old one present, otherwise false. Lookups by control Name, such as
            // in AddtoQuickAccess, no longer find the entry afterwards.
            try
            {
                if (RibbonElementTable.ContainsKey(identNew) || !RibbonElementTable.ContainsKey(identOld))
                {
                    return false;
                }
                // The entry is added under the new key before the old one is removed, so it stays
                // in the table throughout.
                RibbonElementTable.Add(identNew, RibbonElementTable[identOld]);
                RibbonElementTable.Remove(identOld);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the ribbon element from the user interface.
        /// </summary>
        /// <param name="ident"></param>
        /// <returns></returns>
        public bool RemoveElement(string ident)
        {
            // Removes the element's control from the ribbon, while its RibbonElementTable entry is
            // left in place.
            if (string.IsNullOrWhiteSpace(ident) || !RibbonElementTable.ContainsKey(ident))
            { return false; }
            try
            {
                RibbonElement rbe = RibbonElementTable[ident];

                if (rbe == null)
                { return false; }

                // Pages leave the ribbon and groups leave their page. Item and link elements
                // remove every link of the underlying item and the item itself, so removing one
                // link ident removes the item everywhere.
                switch (rbe.Type)
                {
                    case RibbonType.RibbonPage:
                        RibbonPage rp = rbe.DevElement as RibbonPage;
                        ribbon.Pages.Remove(rp);
                        break;
                    case RibbonType.RibbonPageGroup:
                        RibbonPageGroup rpg = rbe.DevElement as RibbonPageGroup;
                        rpg.Page.Groups.Remove(rpg);
                        break;
                    case RibbonType.RibbonButton:
                    case RibbonType.RibbonButtonLink:
                    case RibbonType.RibbonCheckButton:
                    case RibbonType.RibbonCheckButtonLink:
                    case RibbonType.RibbonButtonGroup:
                    case RibbonType.RibbonButtonGroupLink:
                    case RibbonType.RibbonEditItem:
                    case RibbonType.RibbonEditItemLink:
                    case RibbonType.RibbonSubItem:
                    case RibbonType.RibbonSubItemLink:
                        BarItem bi = null;
                        // A link element is resolved to its item, so the item and all its other
                        // links go as well.
                        BarItemLink bil = rbe.DevElement as BarItemLink;
                        if (bil != null)
                        {
                            bi = bil.Item;
                        }
                        else
                        {
                            bi = rbe.DevElement as BarItem;
                        }

                        if (bi == null)
                        { return false; }
                        bi.Links.Clear();
                        ribbon.Items.Remove(bi);
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
    }
}
