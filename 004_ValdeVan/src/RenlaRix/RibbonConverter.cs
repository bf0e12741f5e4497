/*
 * Turns a RibbonAndStatusBar model into XML text, and rebuilds a new model from such text. Reading
 * parses the text and fills a fresh model in fixed steps: control properties, images, entity
 * items, hosting elements, pages with their groups, then the status bar. That order matters
 * because links name entities through "parent-name", and those entities must already be
 * registered. Writing builds the document in static fields that the write helpers share. Entities
 * and hosting elements record each item's ident in identOfBarItemTable before pages, groups and
 * the status bar write the links that look it up. FreeTmpObjects clears that shared state when
 * WriteXml ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using System.Data;
using DevExpress.Utils.Svg;
using RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles;
using RibbonButtonStyle = DevExpress.XtraBars.BarButtonStyle;
using BarItemAlignment = DevExpress.XtraBars.BarItemLinkAlignment;

///<summary>
///Contains methods for converting a custom ribbon (CustomRibbonControl) to xml data and xml data to a custom ribbon.
///</summary>

namespace RenlaRix
{
    /// <summary>
    /// Static converter with no instances. The read path keeps its state in locals and in the
    /// RibbonAndStatusBar being filled. The write path shares the static fields below across its
    /// helpers, so one WriteXml call must finish before the next begins.
    /// </summary>
    public static class RibbonConverter
    {
        /// <summary>
        /// The "images" element of the document being written. WriteXml creates it before any
        /// entity is written, because WriteImage appends every svg and bmp child here.
        /// </summary>
        private static XmlElement imagesElement;
        /// <summary>
        /// The document being built by WriteXml, through which every write helper creates its
        /// elements. ReadRibbonControl declares a local variable with the same name, which hides
        /// this field, so reading never touches it.
        /// </summary>
        private static XmlDocument doc;
        /// <summary>
        /// Maps the Base64 text of a serialized picture to the ident it was first written under.
        /// This lets identical picture content appear once in the images section, with later items
        /// reusing the first ident.
        /// </summary>
        private static Dictionary<string, string> imageToIdentDic;
        /// <summary>
        /// Maps each bar item to the ident that its links name in "parent-name". WriteEntities and
        /// WriteHostingElements fill it; WriteBarItemLinks reads it and skips links whose item has
        /// no entry. For a name ending in "QAT" the value has every "QAT" removed, so "PrintQAT"
        /// maps to "Print".
        /// </summary>
        private static Dictionary<DevExpress.XtraBars.BarItem, string> identOfBarItemTable;

        #region Common stuff for writing and reading

        /// <summary>
        /// Reports success whether or not a "style" attribute exists, so callers always assign what
        /// RibbonStyleConverter returns. A missing attribute reaches the converter as an empty
        /// string, because GetAttribute returns "" for absent attributes.
        /// </summary>
        internal static bool GetRibbonStyle(XmlElement element, out RibbonStyle style)
        {
            style = RibbonStyleConverter.GetRibbonStyle(element.GetAttribute("style"));
            return true;
        }

        /// <summary>
        /// Uses the "bmp-image" attribute as a key into the ribbon's BmpTable. The result is false,
        /// with bmp left null, when the control or its table is null or the key is absent.
        /// </summary>
        internal static bool GetBmpImage(XmlElement element, RibbonAndStatusBar ribbonControl, out Bitmap bmp)
        {
            bmp = null;
            return ribbonControl?.BmpTable?.TryGetValue(element.GetAttribute("bmp-image"), out bmp) ?? false;
        }

        /// <summary>
        /// svgIndex always receives the raw "svg-image" attribute, even when the lookup fails.
        /// Lookup uses only the Regular entry of SvgTable, the same entry that ReadImages fills and
        /// WriteImage searches.
        /// </summary>
        internal static bool GetSvgImage(XmlElement element, RibbonAndStatusBar ribbonControl, out DevExpress.Utils.Svg.SvgImage svg, out string svgIndex)
        {
            svg = null;
            svgIndex = element.GetAttribute("svg-image");
            return ribbonControl?.SvgTable?[StatusEnum.Regular].TryGetValue(svgIndex, out svg) ?? false;
        }

        /// <summary>
        /// The element's tag name selects the type. A null element passes null to the converter,
        /// and any name the converter does not know gives NONE and therefore false.
        /// </summary>
        internal static bool GetRibbonType(XmlElement element, out RibbonType type)
        {
            type = RibbonTypeConverter.GetRibbonType(element?.Name);
            return (type != RibbonType.NONE);
        }

        /// <summary>
        /// The "edit-type" attribute picks the editor kind. False means NONE, which makes
        /// ReadBarEditItem reject the element before anything is created.
        /// </summary>
        internal static bool GetEditType(XmlElement element, out EditItemType editItemType)
        {
            editItemType = EditItemTypeConverter.GetEditType(element?.GetAttribute("edit-type"));
            return (editItemType != EditItemType.NONE);
        }

        /// <summary>
        /// Always true, so ReadButton assigns the converter's result even when "button-style" is
        /// absent. The writer omits the attribute for the Default style.
        /// </summary>
        internal static bool GetButtonStyle(XmlElement element, out RibbonButtonStyle buttonStyle)
        {
            string styleString = element?.GetAttribute("button-style");
            buttonStyle = RibbonButtonStyleConverter.GetRibbonButtonStyle(styleString);
            return true;
        }

        /// <summary>
        /// Parses "category-color" as a signed 32-bit ARGB value. For example, -16777216 is
        /// 0xFF000000 and gives opaque black. Text that does not parse leaves Color.Empty and
        /// returns false.
        /// </summary>
        internal static bool GetCategoryColor(XmlElement element, out Color categoryColor)
        {
            categoryColor = Color.Empty;
            int intValue;
            if (int.TryParse(element?.GetAttribute("category-color"), out intValue))
            {
                categoryColor = Color.FromArgb(intValue);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Always true, so a status bar link is added even without an "alignment" attribute, using
        /// whatever the converter makes of "". The writer only writes non-default alignments.
        /// </summary>
        internal static bool GetAlignment(XmlElement element, out BarItemAlignment alignment)
        {
            string alignmentString = element?.GetAttribute("alignment");
            alignment = BarItemAlignmentConverter.GetBarItemAlignment(alignmentString);

            return true;
        }

        /// <summary>
        /// A missing attribute or a null element gives an empty string. Whether that counts as a
        /// shortcut is decided by KeysConverter, and ReadBarItem registers a shortcut only when
        /// this returns true.
        /// </summary>
        internal static bool GetShortcut(XmlElement element, out Keys shortcut)
        {
            string shortcutString = element?.GetAttribute("shortcut") ?? "";
            return KeysConverter.ConvertStringToKeys(shortcutString, out shortcut);
        }

        /// <summary>
        /// Gate run before any element is created. It needs a non-null element and ribbon, a
        /// non-blank "ident", and an ident not yet in RibbonElementTable, so the second element
        /// that reuses an ident is rejected. Readers such as ReadButton run it, then ReadBarItem
        /// runs it again; both pass because creation only happens after the second check. Code
        /// after creation indexes RibbonElementTable[ident] and expects the Create call to have
        /// added the ident.
        /// </summary>
        internal static bool PrecheckIdent(XmlElement element, RibbonAndStatusBar ribbon, out string ident)
        {
            ident = "";
            if (element == null || ribbon == null || !GetIdent(element, out ident))
                return false;
            if (ribbon.RibbonElementTable.ContainsKey(ident))
                return false;

            return true;
        }

        /// <summary>
        /// The "parent-name" must name an element already in RibbonElementTable, which is why
        /// entities and hosting items are read before anything that links to them. parentName is
        /// assigned inside the condition, so it holds the attribute text even when the name is
        /// unknown.
        /// </summary>
        internal static bool PrecheckParentName(XmlElement element, RibbonAndStatusBar ribbon, out string parentName)
        {
            parentName = "";
            if (element == null || ribbon == null)
                return false;
            if (string.IsNullOrWhiteSpace(parentName = element.GetAttribute("parent-name")))
                return false;
            if (!ribbon.RibbonElementTable.ContainsKey(parentName))
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only for a non-blank value; a missing attribute yields "" and false.
        /// PrecheckIdent and ReadImages build on this.
        /// </summary>
        internal static bool GetIdent(XmlElement element, out string ident)
        {
            ident = element?.GetAttribute("ident") ?? "";
            return !string.IsNullOrWhiteSpace(ident);
        }

        /// <summary>
        /// Same rule as GetIdent. Callers ignore the result, so a missing caption is passed on as
        /// "".
        /// </summary>
        internal static bool GetCaption(XmlElement element, out string caption)
        {
            caption = element?.GetAttribute("caption") ?? "";
            return !string.IsNullOrWhiteSpace(caption);
        }

        /// <summary>
        /// A custom caption is stored on the RibbonElement only when this returns true; the writer
        /// writes "custom-caption" only when it is non-blank.
        /// </summary>
        internal static bool GetCustomCaption(XmlElement element, out string customCaption)
        {
            customCaption = element?.GetAttribute("custom-caption") ?? "";
            return !string.IsNullOrWhiteSpace(customCaption);
        }

        /// <summary>
        /// ReadBarEditItem needs a non-blank "edit-name" and stops before creating the editor when
        /// it is missing.
        /// </summary>
        internal static bool GetEditName(XmlElement element, out string editName)
        {
            editName = element?.GetAttribute("edit-name") ?? "";
            return !string.IsNullOrWhiteSpace(editName);
        }

        internal static bool GetParentName(XmlElement element, out string parentName)
        {
            parentName = element?.GetAttribute("parent-name") ?? "";
            return !string.IsNullOrWhiteSpace(parentName);
        }

        /// <summary>
        /// Prefers "svg-image" and falls back to "bmp-image". For example, svg-image="" with
        /// bmp-image="7" yields "7" and true; when both are blank the result is false.
        /// </summary>
        internal static bool GetImageNumber(XmlElement element, out string imageNumber)
        {
            imageNumber = element?.GetAttribute("svg-image") ?? "";
            if (string.IsNullOrWhiteSpace(imageNumber))
            {
                imageNumber = element?.GetAttribute("bmp-image") ?? "";
            }

            return (!string.IsNullOrWhiteSpace(imageNumber));
        }

        /// <summary>
        /// Unlike the getters above, this leaves shortcutDesc null for a null element, because no
        /// "??" fallback is applied.
        /// </summary>
        private static bool GetShortcutDescription(XmlElement element, out string shortcutDesc)
        {
            shortcutDesc = element?.GetAttribute("shortcut-description");
            return !string.IsNullOrWhiteSpace(shortcutDesc);
        }

        /// <summary>
        /// May leave textID null for a null element. The page and group readers only use it after a
        /// true result.
        /// </summary>
        internal static bool GetTextID(XmlElement element, out string textID)
        {
            textID = element?.GetAttribute("text-id");
            return !string.IsNullOrWhiteSpace(textID);
        }

        /// <summary>
        /// bool.TryParse accepts "True" or "true" in any letter case, which covers the writer's
        /// true.ToString() output. A missing or unparsable attribute yields false for both the out
        /// value and the result.
        /// </summary>
        internal static bool GetChecked(XmlElement element, out bool checkedValue)
        {
            return bool.TryParse(element?.GetAttribute("checked"), out checkedValue);
        }

        /// <summary>
        /// Parsed per link. The writer emits "begin-group" only for links that start a group, so an
        /// absent attribute means false.
        /// </summary>
        internal static bool GetBeginGroup(XmlElement element, out bool beginGroup)
        {
            return bool.TryParse(element?.GetAttribute("begin-group"), out beginGroup);
        }

        /// <summary>
        /// The writer emits "visible" only as "False", so ReadItemLink changes link visibility only
        /// for hidden links.
        /// </summary>
        internal static bool GetVisible(XmlElement element, out bool visible)
        {
            return bool.TryParse(element?.GetAttribute("visible"), out visible);
        }

        internal static bool GetShowGroupCaption(XmlElement element, out bool showGroupCaption)
        {
            return bool.TryParse(element?.GetAttribute("show-group-caption"), out showGroupCaption);
        }

        internal static bool GetReadOnly(XmlElement element, out bool readOnly)
        {
            return bool.TryParse(element?.GetAttribute("read-only"), out readOnly);
        }

        internal static bool GetShowCheckBox(XmlElement element, out bool showCheckBox)
        {
            return bool.TryParse(element?.GetAttribute("show-checkbox"), out showCheckBox);
        }

        /// <summary>
        /// Reads the same "show-group-caption" attribute as GetShowGroupCaption. The writer stores
        /// a group's ShowCaptionButton under that name, and ReadPageGroup uses this method to read
        /// it back.
        /// </summary>
        internal static bool GetShowGroupCaptionButton(XmlElement element, out bool showGroupCaptionButton)
        {
            return bool.TryParse(element?.GetAttribute("show-group-caption"), out showGroupCaptionButton);
        }

        internal static bool GetShowAsRadioButton(XmlElement element, out bool showAsRadioButton)
        {
            return bool.TryParse(element?.GetAttribute("show-as-radio-button"), out showAsRadioButton);
        }

        internal static bool GetUserEdit(XmlElement element, out bool userEdit)
        {
            return bool.TryParse(element?.GetAttribute("user-edit"), out userEdit);
        }

        internal static bool GetShowPictureInCombo(XmlElement element, out bool pictureInCombo)
        {
            return bool.TryParse(element?.GetAttribute("show-picture-in-combo"), out pictureInCombo);
        }

        internal static bool GetShowApplicationButton(XmlElement element, out bool showApplicationButton)
        {
            return bool.TryParse(element?.GetAttribute("show-application-button"), out showApplicationButton);
        }

        /// <summary>
        /// On parse failure the out value is forced to -1, not int.TryParse's 0, and -1 serves as
        /// "no value". The writer only emits sizes above zero, so for example a missing
        /// "edit-width" gives -1 and false, while "120" gives 120 and true. The five getters below
        /// follow the same rule.
        /// </summary>
        internal static bool GetEditWidth(XmlElement element, out int editWidth)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("edit-width"), out editWidth);
            editWidth = returnVal ? editWidth : -1;

            return returnVal;
        }

        internal static bool GetEditHeight(XmlElement element, out int editHeight)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("edit-height"), out editHeight);
            editHeight = returnVal ? editHeight : -1;

            return returnVal;
        }

        internal static bool GetItemWidth(XmlElement element, out int itemWidth)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("item-width"), out itemWidth);
            itemWidth = returnVal ? itemWidth : -1;

            return returnVal;
        }

        internal static bool GetItemHeight(XmlElement element, out int itemHeight)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("item-height"), out itemHeight);
            itemHeight = returnVal ? itemHeight : -1;

            return returnVal;
        }

        internal static bool GetRadioGroup(XmlElement element, out int radioGroup)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("radio-group"), out radioGroup);
            radioGroup = returnVal ? radioGroup : -1;

            return returnVal;
        }

        internal static bool GetPictureColumnWidth(XmlElement element, out int pictureColumnWidth)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("pic-col-width"), out pictureColumnWidth);
            pictureColumnWidth = returnVal ? pictureColumnWidth : -1;

            return returnVal;
        }

        internal static bool GetTextColumnWidth(XmlElement element, out int textColumnWidth)
        {
            bool returnVal;
            returnVal = int.TryParse(element?.GetAttribute("text-col-width"), out textColumnWidth);
            textColumnWidth = returnVal ? textColumnWidth : -1;

            return returnVal;
        }

        #endregion

        #region Read methods

        /// <summary>
        /// Entry point for reading. It builds a new model, parses the text, and runs the read steps
        /// in dependency order. The individual step results are not checked: the call succeeds when
        /// no step throws, so one bad page or link does not fail the whole read. The new model is
        /// handed out only on success; otherwise it is disposed.
        /// </summary>
        public static bool ReadRibbonControl(string xmlText, out RibbonAndStatusBar ribbonControl)
        {
            // Set to null first so that the finally block sees null on every exit that does not
            // reach the assignment below.
            ribbonControl = null;

            RibbonAndStatusBar ribbon = new RibbonAndStatusBar();
            // Blank text returns false after the model was created; the finally block disposes it
            // because ribbonControl is still null.
            if (string.IsNullOrWhiteSpace(xmlText))
                return false;

            try
            {
                if (ribbon == null)
                    return false;
                
		// Local document, separate from the static write field of the same name.
		XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlText);

                // Control properties come first. Images follow because ReadBarItem looks up svg
                // and bmp keys in the tables that ReadImages fills. Entities must precede hosting
                // elements, pages and the status bar, since every link resolves its "parent-name"
                // through RibbonElementTable.
                ReadControlProperties(doc, ribbon);
                ReadImages(doc, ribbon);
                ReadEntities(doc, ribbon);
                ReadHostingElements(doc, ribbon);
                ReadPages(doc, ribbon);
                ReadStatusBar(doc, ribbon);
                // Assigned only after every step ran, so the finally block keeps this model alive.
                ribbonControl = ribbon;
                return true;
            }
            catch
            {
                // Malformed XML from LoadXml, or any exception from a step, lands here, and the
                // partly filled model is disposed in finally.
                ribbonControl = null;
                return false;

            }
            finally
            {
                // Disposes the new model on every failed exit, including the blank-text return and
                // thrown exceptions.
                if (ribbonControl == null)
                    ribbon.Dispose();
            }
        }

        /// <summary>
        /// Takes the first "ribbon-control" element anywhere in the document. A missing element
        /// reaches PrecheckIdent as null and fails. "show-application-button" and "user-edit"
        /// default to false when absent, because the bool getters leave false on a failed parse.
        /// </summary>
        private static bool ReadControlProperties(XmlDocument doc, RibbonAndStatusBar ribbonControl)
        {
            try
            {
                XmlElement element = doc.SelectSingleNode("//ribbon-control") as XmlElement;
                string ident;
                if (!PrecheckIdent(element, ribbonControl, out ident))
                    return false;
                bool userEdit;
                GetUserEdit(element, out userEdit);
                bool showAppBtn;
                GetShowApplicationButton(element, out showAppBtn);

                object ribbonCustomControl;
                // Creates the control under the element's ident; a false result stops here.
                bool success = ribbonControl.CreateRibbonControl(ident, showAppBtn, userEdit, out ribbonCustomControl);

                if (!success)
                    return success;

                if (ribbonCustomControl is CustomRibbonControl)
                {
                    string appbtnStr = element.GetAttribute("show-application-button");
                }

                return success;

            }
            catch
            {
            }

            return false;
        }
        
        /// <summary>
        /// Reads the "pages" section. Only "ribbon-page" children are handled and other tags are
        /// skipped silently. A failing page makes the result false, but the remaining pages are
        /// still read.
        /// </summary>
        private static bool ReadPages(XmlDocument doc, RibbonAndStatusBar ribbonControl)
        {
            bool success = true;
            XmlElement pagesElement = doc.SelectSingleNode("//ribbon-control/section[@type='pages']") as XmlElement;
            if (pagesElement == null)
                return false;
            foreach(XmlNode xmlNode in pagesElement.ChildNodes)
            {
                XmlElement curElement = xmlNode as XmlElement;

                if (curElement != null)
                {
                    if (curElement.Name != "ribbon-page")
                        continue;
                    if (!ReadPage(curElement, ribbonControl))
                        success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Creates one page and then its groups. After creation the page's RibbonElement is fetched
        /// by ident to receive custom-caption and text-id. The returned object must be a
        /// RibbonPage, because groups are added to it.
        /// </summary>
        private static bool ReadPage(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            bool success = true;
            try
            {
                string caption;
                GetCaption(element, out caption);

                object ribbonPageObj;
                if (ribbonControl.CreateRibbonPage(caption, ident, true, out ribbonPageObj))
                {
                    // Fetched through the ribbon's indexer. A null result means the page was not
                    // registered under this ident, and the page is abandoned.
                    RibbonElement element2 = ribbonControl[ident];

                    DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
                    if (element2 == null || (ribbonPage = ribbonPageObj as DevExpress.XtraBars.Ribbon.RibbonPage) == null)
                        return false;

                    string customCaption;
                    if (GetCustomCaption(element, out customCaption))
                        element2.CustomCaption = customCaption;

                    string textID;
                    // Pages and groups that share a text ID are collected under it. For example,
                    // two pages with text-id "T1" give "T1" -> [firstIdent, secondIdent].
                    if (GetTextID(element, out textID))
                    {
                        element2.TextID = textID;
                        // The list for each text ID is created the first time that ID appears.
                        if (!ribbonControl.textIDToCustomIdents.ContainsKey(textID))
                        {
                            ribbonControl.textIDToCustomIdents.Add(textID, new List<string>());
                        }

                        ribbonControl.textIDToCustomIdents[textID].Add(element2.Ident);
                    }

                    // Only "ribbon-group" children become groups; a failed group marks the page
                    // false while the other groups are still read.
                    foreach (XmlNode xmlNode in element.ChildNodes)
                    {
                        XmlElement curElement = xmlNode as XmlElement;

                        if (curElement != null)
                        {
                            if (curElement.Name != "ribbon-group")
                                continue;
                            if (!ReadPageGroup(curElement, ribbonControl, ribbonPage))
                                success = false;
                        }
                    }
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }

            return success;
        }

        /// <summary>
        /// Creates a group, adds it to the page, then reads every child element as an item link.
        /// Each child is treated as a link whatever its tag name, since ReadItemLink decides by
        /// "parent-name" and by the group's own type.
        /// </summary>
        private static bool ReadPageGroup(XmlElement element, RibbonAndStatusBar ribbonControl, DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            bool success;
            try
            {
                string caption;
                GetCaption(element, out caption);
                bool showGroupCaption;
                // "show-group-caption" is parsed into the caption-button flag that
                // CreateRibbonGroup receives.
                GetShowGroupCaptionButton(element, out showGroupCaption);

                object newGroupElement;
                if (!ribbonControl.CreateRibbonGroup(caption, ident, showGroupCaption, out newGroupElement))
                    return false;

                // If adding to the page fails, false is returned before any of the group's links
                // are read.
                if (!ribbonControl.AddToPage(ribbonPage, newGroupElement))
                    return false;

                // This indexer throws if creation did not register the ident; the catch below then
                // turns that into false.
                RibbonElement ribbonElement = ribbonControl.RibbonElementTable[ident];

                string customCaption;
                if (GetCustomCaption(element, out customCaption))
                    ribbonElement.CustomCaption = customCaption;

                string textID;
                if (GetTextID(element, out textID))
                {
                    ribbonElement.TextID = textID;
                    if (!ribbonControl.textIDToCustomIdents.ContainsKey(textID))
                    {
                        ribbonControl.textIDToCustomIdents.Add(textID, new List<string>());
                    }

                    ribbonControl.textIDToCustomIdents[textID].Add(ribbonElement.Ident);
                }

                // Each link is read even after an earlier one failed; any failure makes the
                // group's result false.
                success = true;
                foreach (XmlNode childNode in element.ChildNodes)
                {
                    XmlElement childElement = childNode as XmlElement;
                    if (childElement != null)
                    {
                        if (!ReadItemLink(childElement, ribbonControl, ribbonElement))
                            success = false;
                    }
                }
                return success;

            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Reads the "entities" section, dispatching on the tag name. Names that match no case make
        /// the result false without stopping the loop.
        /// </summary>
        private static bool ReadEntities(XmlDocument doc, RibbonAndStatusBar ribbonControl)
        {
            bool success = true;
            XmlElement entitiesElement = doc.SelectSingleNode("//ribbon-control/section[@type='entities']") as XmlElement;
            if (entitiesElement == null)
                return false;
            foreach (XmlNode xmlNode in entitiesElement.ChildNodes)
            {
                XmlElement curElement = xmlNode as XmlElement;

                if (curElement != null)
                {
                    switch (RibbonTypeConverter.GetRibbonType(curElement.Name))
                    {
                        case RibbonType.RibbonButton:
                            // The reader call sits on the left of "&&" so it still runs after an
                            // earlier failure. Written as "success && Read...", short-circuiting
                            // would skip every entity after the first failure.
                            success = ReadButton(curElement, ribbonControl) && success;
                            break;
                        case RibbonType.RibbonCheckButton:
                            success = ReadCheckButton(curElement, ribbonControl) && success;
                            break;
                        case RibbonType.RibbonButtonGroup:
                            success = ReadButtonGroup(curElement, ribbonControl) && success; 
                            break;
                        case RibbonType.RibbonEditItem:
                            success = ReadBarEditItem(curElement, ribbonControl) && success;
                            break;
                        case RibbonType.RibbonStaticItem:
                            success = ReadStaticItem(curElement, ribbonControl) && success;
                            break;
                        default:
                            success = false;
                            break;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Shared creation path for the plain item kinds. It creates the item for itemClass, then
        /// applies ribbon style, shortcut, custom caption and image. A valid svg image wins;
        /// otherwise a bitmap, if found, serves as both the large and the small image.
        /// </summary>
        private static bool ReadBarItem(XmlElement element, RibbonAndStatusBar ribbonControl, BarItemClassEnum itemClass)
        {
            string ident;

            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            try
            {
                string caption;
                GetCaption(element, out caption);

                object barItemObject = null;
                bool success = false;
                switch (itemClass)
                {
                    case BarItemClassEnum.Button:
                        // For buttons the caption goes straight into creation; a button group
                        // below is created from its ident alone.
                        success = ribbonControl.CreateRibbonButton(caption, ident, out barItemObject);
                        break;
                    case BarItemClassEnum.CheckButton:
                        success = ribbonControl.CreateRibbonCheckItem(caption, ident, false, out barItemObject);
                        break;
                    case BarItemClassEnum.ButtonGroup:
                        success = ribbonControl.CreateRibbonButtonGroup(ident, out barItemObject);
                        break;
                    case BarItemClassEnum.SubItem:
                        success = ribbonControl.CreateRibbonSubItem(caption, ident, out barItemObject);
                        break;
                    case BarItemClassEnum.StaticItem:
                        success = ribbonControl.CreateStaticItem(caption, ident, out barItemObject);
                        break;
                    default:
                        success = false;
                        break;
                }
                if (!success)
                    return false;

                // Anything that is not a BarItem leaves barItem null, so the style assignment
                // below throws and the catch returns false.
                DevExpress.XtraBars.BarItem barItem = barItemObject as DevExpress.XtraBars.BarItem;

                RibbonStyle ribbonStyle;
                // GetRibbonStyle always returns true, so the style is always overwritten with the
                // converter's result.
                if (GetRibbonStyle(element, out ribbonStyle))
                    barItem.RibbonStyle = ribbonStyle;

                Keys shortcut;
                // The shortcut is registered under the ident, which WriteEntities later queries
                // through shortcutHandler.GetShortCutForIdent.
                if (GetShortcut(element, out shortcut))
                    ribbonControl.AddShortcut(shortcut, ident);

                string imageNumber;
                RibbonElement ribbonElement = ribbonControl[ident];
                string customCaption;
                if (ribbonElement != null && GetCustomCaption(element, out customCaption))
                    ribbonElement.CustomCaption = customCaption;
                DevExpress.Utils.Svg.SvgImage svg;
                string svgIndex;

                // A svg key that is present but not found in SvgTable falls through to the bitmap
                // branch.
                if (GetSvgImage(element, ribbonControl, out svg, out svgIndex))
                {
                    barItem.ImageOptions.SvgImage = svg;

                    // Only svg images record an ImageIdentifier on the element; bitmaps are
                    // attached to the item alone.
                    if (ribbonElement != null)
                        ribbonControl[ident].ImageIdentifier = svgIndex;
                }
                else
                {
                    Bitmap bmp;
                    if (GetBmpImage(element, ribbonControl, out bmp))
                    {
                        barItem.ImageOptions.LargeImage = bmp;
                        barItem.ImageOptions.Image = bmp;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Check-item attributes are read before creation and applied to the RibbonElement
        /// afterwards. Missing values default to false, or to -1 for "radio-group". Because the
        /// writer emits "radio-group" only above zero, an item with GroupIndex 0 reads back as -1.
        /// </summary>
        private static bool ReadCheckButton(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            bool checkedBtn;
            GetChecked(element, out checkedBtn);
            int radioGroup;
            GetRadioGroup(element, out radioGroup);
            bool showCheckBox;
            GetShowCheckBox(element, out showCheckBox);
            bool showAsRadioBtn;
            GetShowAsRadioButton(element, out showAsRadioBtn);

            if (ReadBarItem(element, ribbonControl, BarItemClassEnum.CheckButton))
            {
                // ReadBarItem succeeded, so the ident is expected to be registered by the
                // CreateRibbonCheckItem call inside it.
                RibbonElement ribbonElement = ribbonControl.RibbonElementTable[ident];

                ribbonElement.Checked = checkedBtn;
                ribbonElement.RadioGroup = radioGroup;
                ribbonElement.ShowCheckBox = showCheckBox;
                ribbonElement.ShowAsRadio = showAsRadioBtn;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the button through ReadBarItem, then sets check-box visibility and button style
        /// on its RibbonElement. Since GetButtonStyle always returns true, the Default fallback in
        /// the conditional is not reached.
        /// </summary>
        private static bool ReadButton(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            if (ReadBarItem(element, ribbonControl, BarItemClassEnum.Button))
            {
                RibbonElement ribbonElement = ribbonControl.RibbonElementTable[ident];
                bool showCheckBox;
                ribbonElement.ShowCheckBox = GetShowCheckBox(element, out showCheckBox) ? showCheckBox : false;
                RibbonButtonStyle buttonStyle;
                ribbonElement.ButtonStyle = (GetButtonStyle(element, out buttonStyle) ? buttonStyle : RibbonButtonStyle.Default);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs an ident, a known "edit-type" and a non-blank "edit-name" before anything is
        /// created. Sizes that are missing stay -1 and are handed to the Create calls as they are.
        /// Unlike ReadBarItem, no style, shortcut or image is applied here.
        /// </summary>
        private static bool ReadBarEditItem(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (   !PrecheckIdent(element, ribbonControl, out ident)
                || !GetEditType(element, out EditItemType editItemType)
                )
                return false;

            try
            {
                string editName;
                if (!GetEditName(element, out editName))
                    return false;

                int editWidth;
                GetEditWidth(element, out editWidth);
                int editHeight;
                GetEditHeight(element, out editHeight);

                int itemWidth;
                GetItemWidth(element, out itemWidth);
                int itemHeight;
                GetItemHeight(element, out itemHeight);
                int pictureColumnWidth;
                GetPictureColumnWidth(element, out pictureColumnWidth);
                int textColumnWidth;
                GetTextColumnWidth(element, out textColumnWidth);

                string caption;
                GetCaption(element, out caption);
                bool showPictureInCombo;
                GetShowPictureInCombo(element, out showPictureInCombo);

                DevExpress.XtraBars.BarEditItem barEditItem = null;
                object retVal = null;
                bool success = false;

                // Each editor kind has its own Create call. Any kind not listed, including NONE,
                // gives false.
                switch (editItemType)
                {
                    case EditItemType.DropDown:
                        success = ribbonControl.CreateDropDown(caption, ident, editName, editWidth, editHeight, out retVal);
                        break;
                    case EditItemType.ZoomSlider:
                        success = ribbonControl.CreateSliderDefault(caption, ident, editName, editWidth, editHeight, out retVal);
                        break;
                    case EditItemType.TileViewPicture:
                    case EditItemType.TileViewPictureText:
                    case EditItemType.TileViewText:
                    case EditItemType.TileViewTextPicture:

                        // Maps the four tile-view edit types one to one onto TileViewMode. For
                        // example, TileViewPictureText becomes TileViewMode.PictureText.
                        TileViewMode tileMode;
                        if (editItemType == EditItemType.TileViewPicture)
                            tileMode = TileViewMode.Picture;
                        else if (editItemType == EditItemType.TileViewPictureText)
                            tileMode = TileViewMode.PictureText;
                        else if (editItemType == EditItemType.TileViewText)
                            tileMode = TileViewMode.Text;
                        else
                            tileMode = TileViewMode.TextPicture;

                        // Tile views take no caption; they use the item sizes, the column widths
                        // and the picture-in-combo flag, which the other editors ignore.
                        success = ribbonControl.CreateTileViewEdit(ident, editName, tileMode, editWidth, editHeight, itemWidth, itemHeight, pictureColumnWidth, textColumnWidth, showPictureInCombo, out retVal);
                        break;
                    case EditItemType.ImageDropDown:
                        success = ribbonControl.CreateImageDropDown(caption, ident, editName, editWidth, editHeight, out retVal);
                        break;
                    case EditItemType.TextEdit:
                        success = ribbonControl.CreateTextEdit(caption, ident, editName, editWidth, editHeight, out retVal);

                        if (success)
                        {
                            // Read-only is applied only when the attribute parses and the created
                            // item's editor is a RepositoryItemTextEdit; otherwise the editor
                            // keeps its default.
                            if (GetReadOnly(element, out bool readOnly) && retVal is DevExpress.XtraBars.BarEditItem bei && bei.Edit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit)
                            {
                                textEdit.ReadOnly = readOnly;
                            }
                        }

                        break;
                    default:
                        success = false;
                        break;
                }

                barEditItem = retVal as DevExpress.XtraBars.BarEditItem;
                // Needs a successful creation, a BarEditItem result, and a registered
                // RibbonElement, which the pattern binds to re for the steps below.
                if (   !success || barEditItem == null
                    || !(ribbonControl[ident] is RibbonElement re))
                    return false;

                string customCaption;
                if (GetCustomCaption(element, out customCaption))
                    re.CustomCaption = customCaption;

                // The sizes are kept on the element, -1 included. WriteEntities reads them back
                // from the element and writes only positive values.
                re.ItemHeight = itemHeight;
                re.ItemWidth = itemWidth;
                re.PictureColumnWidth = pictureColumnWidth;
                re.TextColumnWidth = textColumnWidth;

                return true;
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Creates the group item through ReadBarItem and then reads its children as links hosted
        /// by it. Link results are not collected.
        /// </summary>
        private static bool ReadButtonGroup(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            if(!ReadBarItem(element, ribbonControl, BarItemClassEnum.ButtonGroup))
                return false;

            RibbonElement buttonGroupElement = ribbonControl.RibbonElementTable[ident];

            foreach (XmlNode node in element.ChildNodes)
            {
                // Non-element children such as whitespace or comments become null here, and
                // PrecheckParentName rejects them.
                ReadItemLink(node as XmlElement, ribbonControl, buttonGroupElement);
            }

            return false;
        }

        /// <summary>
        /// Creates a sub item and links its element children into it. Failed links do not change
        /// the result, which depends only on creating the sub item.
        /// </summary>
        private static bool ReadSubItem(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            if (!ReadBarItem(element, ribbonControl, BarItemClassEnum.SubItem))
                return false;

            RibbonElement subItemElement = ribbonControl.RibbonElementTable[ident];

            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement xmlElement = node as XmlElement;
                if(xmlElement != null)
                    ReadItemLink(xmlElement, ribbonControl, subItemElement);
            }

            return true;
        }

        /// <summary>
        /// Static items need nothing beyond what ReadBarItem applies.
        /// </summary>
        private static bool ReadStaticItem(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            return ReadBarItem(element, ribbonControl, BarItemClassEnum.StaticItem);
        }

        /// <summary>
        /// Places an already registered item into a container. The "parent-name" entity must wrap a
        /// BarItem; the hosting element's Type picks the Add call. Afterwards the new link's own
        /// RibbonElement, found through LinkDic, receives the per-link caption, custom caption,
        /// style, visibility and edit width. Any exception, including a missing LinkDic entry,
        /// returns false.
        /// </summary>
        private static bool ReadItemLink(XmlElement element, RibbonAndStatusBar ribbonControl, RibbonElement hostingElement)
        {
            string parentName;
            if (!PrecheckParentName(element, ribbonControl, out parentName))
                return false;

            RibbonElement parentElement = ribbonControl.RibbonElementTable[parentName];
            
            try
            {
                // The entity's underlying DevExpress object must be a bar item; other registered
                // things, such as pages, cannot be linked.
                DevExpress.XtraBars.BarItem barItem = parentElement.DevElement as DevExpress.XtraBars.BarItem;
                if (barItem == null)
                    return false;
                bool beginGroup;
                GetBeginGroup(element, out beginGroup);
                bool success = false;

                object addedObject = null;
                switch (hostingElement.Type)
                {
                    case RibbonType.RibbonPageGroup:
                        success = ribbonControl.AddToRibbonGroup(hostingElement.DevElement, barItem, beginGroup, out addedObject);
                        break;
                    case RibbonType.RibbonButtonGroup:
                        success = ribbonControl.AddToButtonGroup(hostingElement.DevElement, barItem, out addedObject);
                        break;
                    case RibbonType.RibbonSubItem:
                        success = ribbonControl.AddToSubItem(hostingElement.DevElement, barItem, out addedObject);
                        break;
                    case RibbonType.RibbonMiniToolbar:
                        success = ribbonControl.AddToMiniRibbonToolbar(hostingElement.DevElement, barItem, out addedObject);
                        break;
                    case RibbonType.RibbonStatusBar:
                        BarItemAlignment alignment;
                        // GetAlignment always returns true, so status bar links are always added,
                        // with whatever alignment the converter returns.
                        if (GetAlignment(element, out alignment))
                        {
                            success = ribbonControl.AddToStatusBar(hostingElement.DevElement, barItem, alignment, out addedObject);
                        }
                        break;

                    case RibbonType.QuickAccessToolbar:
                        // The quick access toolbar call takes no host object, which is why
                        // ReadQuickAccess can route links with a RibbonElement whose DevElement is
                        // null.
                        success = ribbonControl.AddtoQuickAccess(barItem, out addedObject);
                        break;

                    case RibbonType.PopupMenu:
                        success = ribbonControl.AddToPopupMenu(hostingElement.DevElement, barItem, out addedObject);
                        break;
                    default:
                        success = false;
                        break;
                }

                DevExpress.XtraBars.BarItemLink barItemLink = addedObject as DevExpress.XtraBars.BarItemLink;

                // The custom caption lands on the link's own element, found from the new link
                // through LinkDic, not on the entity named by "parent-name".
                if (!success || addedObject == null || !ribbonControl.RibbonElementTable.TryGetValue(ribbonControl.LinkDic[barItemLink], out RibbonElement curElement))
                    return false;

                string caption;
                // The caption is set on the link, so one entity can carry a different caption at
                // each place it is linked.
                if (GetCaption(element, out caption))
                    barItemLink.Caption = caption;
                string customCaption;
                if (GetCustomCaption(element, out customCaption))
                    curElement.CustomCaption = customCaption;

                RibbonStyle ribbonStyle;
                if (GetRibbonStyle(element, out ribbonStyle))
                    barItemLink.UserRibbonStyle = ribbonStyle;

                bool visible;
                if (GetVisible(element, out visible))
                    barItemLink.Visible = visible;

                int editWidth;
                // Only a parsed width is applied. The writer emits "-1" when the linked item is
                // not a BarEditItem, and that value is passed on as well.
                if (GetEditWidth(element, out editWidth))
                    barItemLink.UserEditWidth = editWidth;

                return true;
            }
            catch
            {
            }

            return false;
        }
        
        /// <summary>
        /// Reads the "hosting-elements" section: button groups, sub items, popup menus and the
        /// quick access toolbar. Any other tag makes the result false, and the same left-hand call
        /// pattern as in ReadEntities keeps the loop going after failures.
        /// </summary>
        private static bool ReadHostingElements(XmlDocument doc, RibbonAndStatusBar ribbonControl)
        {
            XmlElement hostingElements = doc?.SelectSingleNode("//ribbon-control/section[@type='hosting-elements']") as XmlElement;
            if (doc == null || ribbonControl == null || hostingElements == null)
                return false;

            bool success = true;

            foreach (XmlNode xmlNode in hostingElements.ChildNodes)
            {
                XmlElement curElement = xmlNode as XmlElement;

                if (curElement != null)
                {
                    switch (RibbonTypeConverter.GetRibbonType(curElement.Name))
                    {
                        case RibbonType.RibbonButtonGroup:
                            success = ReadButtonGroup(curElement, ribbonControl) && success; 
                            break;
                        case RibbonType.RibbonSubItem:
                            success = ReadSubItem(curElement, ribbonControl) && success; 
                            break;
                        case RibbonType.PopupMenu:
                            success = ReadPopupMenu(curElement, ribbonControl) && success; 
                            break;
                        case RibbonType.QuickAccessToolbar:
                            success = ReadQuickAccess(curElement, ribbonControl) && success; 
                            break;
                        default:
                            success = false;
                            break;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// The quick access toolbar has no ident and is not created here. A throwaway RibbonElement
        /// typed QuickAccessToolbar, with a null DevElement, exists only to route each child
        /// through ReadItemLink to AddtoQuickAccess.
        /// </summary>
        private static bool ReadQuickAccess(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            if(element == null || ribbonControl == null)
                return false;

            bool success = true;
            var qatElement = new RibbonElement(RibbonType.QuickAccessToolbar, null);
            qatElement.RibbonAndStatusBar = ribbonControl;
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement xmlElement = node as XmlElement;
                if (xmlElement != null)
                    success = ReadItemLink(xmlElement, ribbonControl, qatElement) && success;
            }

            return success;
        }

        /// <summary>
        /// The Create call's return value is not checked; success is judged by whether it produced
        /// a PopupMenu. Child links are then added to the menu, and their results do not affect the
        /// return value.
        /// </summary>
        private static bool ReadPopupMenu(XmlElement element, RibbonAndStatusBar ribbonControl)
        {
            string ident;
            if (!PrecheckIdent(element, ribbonControl, out ident))
                return false;

            object popupMenuObj;
            ribbonControl.CreatePopupMenu(ident, out popupMenuObj);

            DevExpress.XtraBars.PopupMenu popupMenu = popupMenuObj as DevExpress.XtraBars.PopupMenu;
            
            if (popupMenu == null)
                return false;

            RibbonElement popupElement = ribbonControl.RibbonElementTable[ident];

            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement xmlElement = node as XmlElement;
                if(xmlElement != null)
                    ReadItemLink(xmlElement, ribbonControl, popupElement);
            }

            // popupMenu was checked above, so reaching this line returns true.
            return (popupMenu != null);
        }

        /// <summary>
        /// Finds the "ribbon-status-bar" element anywhere in the document; the writer emits it with
        /// an ident only when a status bar exists. After creation, the ribbon's StatusBar is
        /// wrapped in a throwaway RibbonElement so ReadItemLink routes each child to
        /// AddToStatusBar.
        /// </summary>
        private static bool ReadStatusBar(XmlDocument doc, RibbonAndStatusBar ribbonControl)
        {
            XmlElement statusBar = doc.SelectSingleNode("//ribbon-status-bar") as XmlElement;
            if (statusBar == null)
                return false;

            string ident;
            if (!PrecheckIdent(statusBar, ribbonControl, out ident))
                return false;

            try
            {
                object statusBarObj;
                bool success = ribbonControl.CreateRibbonStatusBar(ident, out statusBarObj);

                if (!success)
                    return false;
                
                RibbonElement element = new RibbonElement(RibbonType.RibbonStatusBar, (object) ribbonControl.StatusBar);
                element.RibbonAndStatusBar = ribbonControl;

                success = true;
                foreach (XmlNode xmlNode in statusBar.ChildNodes)
                {
                    XmlElement curElement = xmlNode as XmlElement;

                    if (curElement != null)
                    {
                        // Every child element is treated as a link. Any failure makes the result
                        // false, but the remaining links are still added.
                        if (!ReadItemLink(curElement, ribbonControl, element))
                            success = false;
                    }
                }
                return success;

            }
            catch (Exception ex)
            {
            }

            return false;

        }
        
        /// <summary>
        /// Decodes the Base64 text of each images/svg and images/bmp element that has a non-blank
        /// ident, and stores it under that ident. An exception, such as invalid Base64 or
        /// unreadable image data, stops the remaining images and returns false; images added so far
        /// stay in the tables.
        /// </summary>
        private static bool ReadImages(XmlDocument doc, RibbonAndStatusBar ribbonControl)
        {
            try
            {
                foreach (XmlNode node in doc.SelectNodes("//images/svg"))
                {
                    if (node is XmlElement element)
                    {
                        GetIdent(element, out string ident);
                        if (!string.IsNullOrWhiteSpace(ident))
                        {
                            byte[] imageBytes = Convert.FromBase64String(node.InnerText);
                            using (MemoryStream stream = new MemoryStream(imageBytes))
                            {
                                stream.Position = 0;
                                if (SvgImage.FromStream(stream) is DevExpress.Utils.Svg.SvgImage svg)
                                {
                                    // Svg images go only into the Regular entry of SvgTable, which
                                    // is the entry GetSvgImage and WriteImage use.
                                    ribbonControl.SvgTable[StatusEnum.Regular].Add(ident, svg);
                                }
                            }
                        }
                    }
                }
                foreach (XmlNode node in doc.SelectNodes("//images/bmp"))
                {
                    if (node is XmlElement element)
                    {
                        GetIdent(element, out string ident);
                        if (!string.IsNullOrWhiteSpace(ident))
                        {
                            byte[] imageBytes = Convert.FromBase64String(node.InnerText);
                            using (MemoryStream stream = new MemoryStream(imageBytes))
                            {
                                stream.Position = 0;
                                // GDI+ needs the source stream to stay open for as long as an
                                // image loaded from it is in use. Copying into a new Bitmap
                                // detaches the stored picture, so the stream and the loaded image
                                // can both be disposed here.
                                using (Image loaded = Image.FromStream(stream))
                                {
                                    // Data that decodes to an image other than a Bitmap, such as a
                                    // metafile, is skipped without error.
                                    if (loaded is Bitmap bmp)
                                    {
                                        ribbonControl.BmpTable.Add(ident, new Bitmap(bmp));
                                    }
                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch
            { 
            }

            return false;

        }

        #endregion

        #region Write methods

        /// <summary>
        /// Drops the shared write state so the next WriteXml starts with empty maps and no document
        /// is kept alive. WriteXml calls it in finally, so it runs on every exit once the try block
        /// is entered.
        /// </summary>
        private static void FreeTmpObjects()
        {
            imagesElement = null;
            doc = null;
            imageToIdentDic = null;
            identOfBarItemTable = null;
        }

        /// <summary>
        /// Writes to text only; passing a null path skips saving to a file.
        /// </summary>
        public static bool WriteXml(RibbonAndStatusBar ribbonAndStatusBar, out string xmlText)
        {
            return WriteXml(ribbonAndStatusBar, out xmlText, null);
        }

        /// <summary>
        /// Builds the skeleton first: a root "as-ribbon-structure" holding the ribbon control
        /// element, with its entities, hosting-elements and pages sections in that order, then the
        /// status bar, backstage view and images elements. It then fills the sections. Any helper
        /// returning false, or any exception, ends with false. xmlText is "" after the early null
        /// check but null after a failure inside the try block.
        /// </summary>
        public static bool WriteXml(RibbonAndStatusBar ribbonAndStatusBar, out string xmlText, string filePath)
        {
            xmlText = "";
            if (ribbonAndStatusBar?.Ribbon == null)
                return false;

            try
            {
                xmlText = null;
                imageToIdentDic = new Dictionary<string, string>();
                identOfBarItemTable = new Dictionary<DevExpress.XtraBars.BarItem, string>();
                doc = new XmlDocument();
                doc.AppendChild((XmlNode) doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));

                XmlElement structureElement = doc.CreateElement("as-ribbon-structure");
                doc.AppendChild((XmlNode) structureElement);

                // Items in tempItems are removed from the live control's item collection before
                // writing, so they are never written as entities. The removal changes the ribbon
                // itself, not only the output.
                foreach (BarItem barItem in ribbonAndStatusBar?.tempItems)
                {
                    (ribbonAndStatusBar?.Ribbon as CustomRibbonControl)?.Items?.Remove(barItem);
                }

                XmlElement ribbonControlElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonControl));
                if (ribbonAndStatusBar.Ribbon != null)
                {
                    ribbonControlElement.SetAttribute("ident", ribbonAndStatusBar.Ribbon.Name);
                    // bool.ToString gives "True" or "False", which the bool getters parse back
                    // when reading.
                    ribbonControlElement.SetAttribute("show-application-button", (ribbonAndStatusBar.Ribbon as CustomRibbonControl).ShowApplicationButton.ToString());
                    ribbonControlElement.SetAttribute("user-edit", (ribbonAndStatusBar.Ribbon as CustomRibbonControl).AllowCustomization.ToString());
                }

                structureElement.AppendChild((XmlNode) ribbonControlElement);

                XmlElement entitiesElement = doc.CreateElement("section");
                // The type values "entities", "hosting-elements" and "pages" are the ones the
                // reader's XPath queries select.
                entitiesElement.SetAttribute("type", "entities");
                ribbonControlElement.AppendChild((XmlNode)entitiesElement);

                XmlElement hostingElement = doc.CreateElement("section");
                hostingElement.SetAttribute("type", "hosting-elements");
                ribbonControlElement.AppendChild((XmlNode) hostingElement);

                XmlElement pagesElement = doc.CreateElement("section");
                pagesElement.SetAttribute("type", "pages");
                ribbonControlElement.AppendChild((XmlNode) pagesElement);

                XmlElement statusBarElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonStatusBar));
                // Without a status bar the element gets no ident, and on reading PrecheckIdent
                // then rejects it, so no status bar is created.
                if(ribbonAndStatusBar.StatusBar != null)
                    statusBarElement.SetAttribute("ident", ribbonAndStatusBar.StatusBar.Name);
                structureElement.AppendChild((XmlNode) statusBarElement);

                // The backstage view element is written empty, and the reader does not look for
                // it.
                XmlElement backstageViewElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.BackstageView));
                structureElement.AppendChild((XmlNode) backstageViewElement);

                imagesElement = doc.CreateElement("images");
                structureElement.AppendChild((XmlNode) imagesElement);

                // Entities and hosting elements must run first: they fill identOfBarItemTable, and
                // the link writers in WritePages and WriteStatusBar skip any link whose item is
                // not in it.
                if (!WriteEntities(ribbonAndStatusBar, entitiesElement))
                    return false;
                if (!WriteHostingElements(ribbonAndStatusBar, hostingElement))
                    return false;
                if (!WritePages(ribbonAndStatusBar, pagesElement))
                    return false;
                if (!WriteStatusBar(ribbonAndStatusBar, statusBarElement))
                    return false;

                // The file is saved before OuterXml is taken, so both hold the same document.
                if (!string.IsNullOrWhiteSpace(filePath))
                    doc.Save(filePath);

                xmlText = doc.OuterXml;
                
            }
            catch
            {
                return false;
            }
            finally
            {
                FreeTmpObjects();
            }

            return true;
        }

        /// <summary>
        /// Returns false when there is no RibbonStatusBar; a bar with no links counts as success
        /// with an empty element.
        /// </summary>
        private static bool WriteStatusBar(RibbonAndStatusBar ribbonAndStatus, XmlElement ribbonStatusBarElement)
        {
            try
            {
                if(!(ribbonAndStatus.StatusBar is DevExpress.XtraBars.Ribbon.RibbonStatusBar statusBar) ||
                   !(statusBar.ItemLinks is BarItemLinkCollection linkCollection))
                    return false;

                if (linkCollection.Count == 0)
                    return true;

                return WriteBarItemLinks(ribbonAndStatus, linkCollection, ribbonStatusBarElement);
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Writes a picture into the images section at most once and returns the ident it is stored
        /// under there (for identical content, the ident written first). The picture is matched by
        /// reference in the ribbon's image table. If several keys hold the same object, the last one
        /// enumerated is used. A picture not in the table is not written and yields null.
        /// </summary>
        private static string WriteImage(RibbonAndStatusBar ribbon, SvgImage svg, Image bmp, out string xmlAttributeName)
        {
            // Only the Regular svg table and BmpTable are searched, mirroring where ReadImages
            // stores pictures.
            xmlAttributeName = "";
            if (ribbon == null || (svg == null && bmp == null))
                return null;

            string identification = "";
            if (svg != null)
            {
                xmlAttributeName = "svg-image";
                if (!ribbon.SvgTable[StatusEnum.Regular].Values.Contains(svg))
                    return null;

                foreach (KeyValuePair<string, SvgImage> kvp in ribbon.SvgTable[StatusEnum.Regular])
                {
                    if (kvp.Value == svg)
                        identification = kvp.Key;
                }
            }
            else if (bmp != null)
            {
                xmlAttributeName = "bmp-image";
                if (!ribbon.BmpTable.Values.Contains(bmp))
                    return null;

                foreach (KeyValuePair<string, Bitmap> kvp in ribbon.BmpTable)
                {
                    if (kvp.Value == bmp)
                        identification = kvp.Key;
                }
            }
            else
                return null;

            // The picture is serialized, svg as XML and bitmap as PNG, and the Base64 of those
            // bytes becomes the key of imageToIdentDic. For example, bitmaps stored under "a" and
            // "b" with identical pixels produce one bmp element with ident "a", and the second
            // call returns "a".
            byte[] bytes;
            if (svg != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    SvgSerializer.SaveSvgImageToXML(ms, svg);
                    bytes = ms.ToArray();
                }
            }
            else
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    bytes = ms.ToArray();
                }
            }

            string pictureString = Convert.ToBase64String(bytes);
            string storedIdent;
            if (!imageToIdentDic.TryGetValue(pictureString, out storedIdent))
            {
                // The key is recorded before the element is built, so a later call with the same
                // content takes the else branch.
                imageToIdentDic[pictureString] = identification;
                XmlElement imageElement;
                if (svg != null)
                {
                    imageElement = doc.CreateElement("svg");
                    using (MemoryStream ms = new MemoryStream())
                    {
                        SvgSerializer.SaveSvgImageToXML(ms, svg);
                        bytes = ms.ToArray();
                    }
                }
                else
                {
                    imageElement = doc.CreateElement("bmp");
                    using (MemoryStream ms = new MemoryStream())
                    {
                        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        bytes = ms.ToArray();
                    }
                }

                // "ident" is the attribute ReadImages reads back as the table key.
                imageElement.SetAttribute("ident", identification.ToString());
                imageElement.InnerText = pictureString;
                imagesElement.AppendChild(imageElement);
            }
            else
                identification = storedIdent;

            return identification;
        }

        /// <summary>
        /// Writes one element per plain item in the ribbon's Items: buttons, static items, check
        /// items and edit items, with attributes only for non-default values. Items of any other
        /// type produce nothing here. The section's children are then sorted, so the output does
        /// not depend on the order of the Items collection.
        /// </summary>
        private static bool WriteEntities(RibbonAndStatusBar ribbonAndStatus, XmlElement entitiesElement)
        {
            if (!(ribbonAndStatus?.Ribbon is CustomRibbonControl ribbon) || !(ribbon.Items is DevExpress.XtraBars.Ribbon.RibbonBarItems ribbonItems))
                return false;

            foreach (BarItem barItem in ribbonItems)
            {
                if (barItem == null)
                    continue;

                // May be null when no RibbonElement exists for the item's name; the edit-item
                // sizes then fall back to -1.
                RibbonElement element = ribbonAndStatus[barItem.Name];

                string typeName = null;
                string editTypeName = null;
                string editName = null;
                
                bool isChecked = false, showCheckBox = false, showAsRadioButton = false, readOnly = false, showPictureInCombo = false;
                RibbonButtonStyle buttonStyle = RibbonButtonStyle.Default;

                int radioGroup = 0;

                // -1 marks "no value", the same convention the readers use, and sizes are emitted
                // only when above zero.
                const int NOVAL = -1;
                int textColWidth = NOVAL, picColWidth = NOVAL, itemWidth = NOVAL, itemHeight = NOVAL, editHeight = NOVAL;

                string barItemName = barItem.Name;


                // The first matching type test wins, so the order of these checks decides the
                // element name an item gets.
                if (barItem is DevExpress.XtraBars.BarButtonItem button)
                {
                    typeName = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonButton);
                    buttonStyle = button.ButtonStyle;
                }
                else if (barItem is DevExpress.XtraBars.BarStaticItem)
                {
                    typeName = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonStaticItem);
                }
                else if (barItem is DevExpress.XtraBars.BarCheckItem checkItem)
                {
                    typeName = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonCheckButton);
                    isChecked = checkItem.Checked;
                    radioGroup = checkItem.GroupIndex;
                    showCheckBox = checkItem.CheckBoxVisibility != DevExpress.XtraBars.CheckBoxVisibility.None;
                    showAsRadioButton = checkItem.CheckStyle == DevExpress.XtraBars.BarCheckStyles.Radio;
                }
                else if (barItem is DevExpress.XtraBars.BarEditItem editItem)
                {
                    typeName = RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonEditItem);
                   
                    editHeight = editItem.EditHeight;

                    const int secretConstant = -1;

                    _= editItem.EditWidth;                
                    
                    itemHeight = element?.ItemHeight ?? secretConstant;
                    itemWidth = element?.ItemWidth ?? secretConstant;
                    textColWidth = element?.TextColumnWidth ?? secretConstant;
                    picColWidth = element?.PictureColumnWidth ?? secretConstant;

                    showPictureInCombo = ribbon.OwnerASControl.IsInShowPictureOnComboList(editItem);
                    // DetectEditType also yields the editor name. Edit items of unknown kind are
                    // skipped entirely and never enter identOfBarItemTable, so WriteBarItemLinks
                    // later omits their links as well.
                    EditItemType eit = RibbonAndStatusBar.DetectEditType(editItem, out editName);
                    if (eit == EditItemType.NONE)
                        continue;

                    if (eit == EditItemType.TextEdit)
                    {
                        if (editItem.Edit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit)
                            readOnly = textEdit.ReadOnly;
                    }

                    editTypeName = EditItemTypeConverter.GetEditTypeString(eit);
                }
                else
                    continue;
                
               
                XmlElement barItemElement = doc.CreateElement(typeName);

                if (!string.IsNullOrWhiteSpace(barItem.Name))
                {
                    // Items whose name ends in "QAT" are not written as entities. Their table
                    // entry points at the base name, so a link to "PrintQAT" is written with
                    // parent-name "Print" and resolves to that entity when read.
                    if (barItem.Name.EndsWith("QAT"))
                    {
                        identOfBarItemTable[barItem] = barItem.Name.Replace("QAT", "");
                    }
                    else
                    {
                        barItemElement.SetAttribute("ident", barItem.Name);
                        identOfBarItemTable[barItem] = barItem.Name;
                        entitiesElement.AppendChild(barItemElement);

                        // Attributes at their default values are left out, and the readers'
                        // defaults fill them back in, for example false for "checked" or -1 for
                        // the sizes.
                        if (buttonStyle != RibbonButtonStyle.Default)
                            barItemElement.SetAttribute("button-style", RibbonButtonStyleConverter.GetRibbonButtonStyleString(buttonStyle));

                        if (!string.IsNullOrWhiteSpace(editTypeName))
                            barItemElement.SetAttribute("edit-type", editTypeName);

                        if (!string.IsNullOrWhiteSpace(editName))
                            barItemElement.SetAttribute("edit-name", editName);

                        if (isChecked)
                            barItemElement.SetAttribute("checked", true.ToString());

                        if (showAsRadioButton)
                            barItemElement.SetAttribute("show-as-radio-button", true.ToString());

                        if (showCheckBox)
                            barItemElement.SetAttribute("show-checkbox", true.ToString());

                        if (readOnly)
                            barItemElement.SetAttribute("read-only", true.ToString());

                        if (radioGroup > 0)
                            barItemElement.SetAttribute("radio-group", radioGroup.ToString());

                        if (showPictureInCombo)
                            barItemElement.SetAttribute("show-picture-in-combo", true.ToString());

                        if (editHeight > 0)
                            barItemElement.SetAttribute("edit-height", editHeight.ToString());

                        if (itemWidth > 0)
                            barItemElement.SetAttribute("item-width", itemWidth.ToString());

                        if (itemHeight > 0)
                            barItemElement.SetAttribute("item-height", itemHeight.ToString());

                        if (picColWidth > 0)
                            barItemElement.SetAttribute("pic-col-width", picColWidth.ToString());

                        if (textColWidth > 0)
                            barItemElement.SetAttribute("text-col-width", textColWidth.ToString());

                        string imageAttr;
                        // A non-null svg image takes precedence inside WriteImage, so an item with
                        // both images stores only the svg reference.
                        string imageStr = WriteImage(ribbonAndStatus, barItem.ImageOptions.SvgImage, barItem.ImageOptions.Image, out imageAttr);
                        if (!string.IsNullOrEmpty(imageStr))
                            barItemElement.SetAttribute(imageAttr, imageStr);

                        // Shortcuts are looked up by the item's name, the same ident ReadBarItem
                        // registers them under.
                        Keys shortcutKeys = ribbonAndStatus.shortcutHandler.GetShortCutForIdent(barItem.Name);
                        if (shortcutKeys != Keys.None)
                        {
                            barItemElement.SetAttribute("shortcut", KeysConverter.GetXmlRepresentation(shortcutKeys));
                        }
                    }
                }
            }

            // The section is copied into LINQ to XML, its children are ordered by tag name and
            // then by ident, and the result is copied back. For example, two elements with the
            // same tag and idents "Open" and "Close" come out as Close, then Open.
            var e0 = System.Xml.Linq.XElement.Parse(entitiesElement.OuterXml);

            // Element name : Ascending
            var e1 = e0.Elements()
                       .OrderBy(x => x.Name.LocalName)
                       .ThenBy(x => (string)x.Attribute("ident"));

            var e2 = e0;
            // e2 is the same object as e0. ReplaceNodes takes a snapshot of the lazily sorted
            // sequence before it removes the old children, so sorting over the children it
            // replaces still works.
            e2.ReplaceNodes(e1);


            using (XmlReader r = e2.CreateReader())
            {
                // Read moves onto the "section" element and ReadInnerXml returns only its
                // children. Only the content of entitiesElement is replaced, and its type
                // attribute stays.
                r.Read();
                var xml = r.ReadInnerXml();

                entitiesElement.InnerXml = xml;
            }
            return true;
        }

        /// <summary>
        /// Writes sub items and button groups with their links, then the quick access toolbar. Only
        /// items whose runtime type is exactly BarSubItem or BarButtonGroup are written, since the
        /// test compares types for equality rather than using "is". A link to such a container is
        /// written only if the container came earlier in Items, because its table entry is added
        /// after its own links are written.
        /// </summary>
        private static bool WriteHostingElements(RibbonAndStatusBar ribbonAndStatus, XmlElement hostingElementsElement)
        {
            if (!(ribbonAndStatus?.Ribbon is CustomRibbonControl ribbon) || !(ribbon.Items is DevExpress.XtraBars.Ribbon.RibbonBarItems ribbonItems))
                return false;

            for (int i = 0; i < ribbonItems.Count; i++)
            {
                // Create XML element for subitems and buttongroups
                XmlElement xmlElement = null;
                var barItem = ribbonItems[i];

                // Quick access items are not written here; a "QAT" suffix is mapped to the base
                // name, as in WriteEntities.
                if (ribbonAndStatus.IsQatItem(barItem))
                {
                    if (barItem.Name.EndsWith("QAT"))
                    {
                        identOfBarItemTable[barItem] = barItem.Name.Replace("QAT", "");
                    }

                    continue;
                }

                string barItemName = barItem.Name;
                if (!string.IsNullOrWhiteSpace(barItemName))
                {
                    Type itemType = ((object) barItem).GetType();
                    if (itemType == typeof(DevExpress.XtraBars.BarSubItem))
                    {
                        xmlElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonSubItem));
                        // The result of WriteBarItemLinks is not checked, so a link missing from
                        // LinkDic stops the links of this container without failing the write.
                        WriteBarItemLinks(ribbonAndStatus, ((DevExpress.XtraBars.BarSubItem)barItem)?.ItemLinks, xmlElement);
                    }
                    else if (itemType == typeof(DevExpress.XtraBars.BarButtonGroup))
                    {
                        xmlElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonButtonGroup));
                        WriteBarItemLinks(ribbonAndStatus, ((DevExpress.XtraBars.BarButtonGroup)barItem)?.ItemLinks, xmlElement);
                    }
                    else
                        continue;

                    hostingElementsElement.AppendChild(xmlElement);
                    xmlElement.SetAttribute("ident", barItemName);
                    identOfBarItemTable[barItem] = barItemName;

                    string imageAttr;
                    string imageStr = WriteImage(ribbonAndStatus, barItem.ImageOptions.SvgImage, barItem.ImageOptions.Image, out imageAttr);
                    if (!string.IsNullOrEmpty(imageStr))
                        xmlElement.SetAttribute(imageAttr, imageStr.ToString());

                    Keys shortcutKeys = ribbonAndStatus.shortcutHandler.GetShortCutForIdent(barItem.Name);
                    if (shortcutKeys != Keys.None)
                    {
                        xmlElement.SetAttribute("shortcut", KeysConverter.GetXmlRepresentation(shortcutKeys));
                    }

                }
            }

            // Written after the loop, so the toolbar's links can name every sub item and button
            // group recorded above.
            XmlElement qatElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.QuickAccessToolbar));
            WriteBarItemLinks(ribbonAndStatus, ribbon.Toolbar.ItemLinks, qatElement);

            // Puts each toolbar link's svg image into the images section, deduplicated by content,
            // without setting an attribute that refers to it.
            foreach (DevExpress.XtraBars.BarItemLink barItemLink in ribbon.Toolbar.ItemLinks)
            {
                string imageAttr;
                WriteImage(ribbonAndStatus, barItemLink.ImageOptions.SvgImage, null, out imageAttr);
            }

            hostingElementsElement.AppendChild(qatElement);

            return true;
        }

        /// <summary>
        /// Writes each page with its ident, custom caption and text ID, then its groups. No caption
        /// is written, so ReadPage gets "" for it. A page without a RibbonElement ends the write
        /// with false, leaving its element already appended.
        /// </summary>
        private static bool WritePages(RibbonAndStatusBar ribbonAndStatus, XmlElement pagesElement)
        {
            if (!(ribbonAndStatus?.Ribbon is CustomRibbonControl ribbon) || ribbon?.Pages == null)
                return false;

            for (int i = 0; i < ribbon.Pages.Count; i++)
            {
                var page = ribbon.Pages[i];
                XmlElement pageElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonPage));
                pagesElement.AppendChild(pageElement);

                RibbonElement re = ribbonAndStatus[page.Name];
                if (re == null)
                    return false;

                pageElement.SetAttribute("ident", re.Ident);
                if (!string.IsNullOrWhiteSpace(re.CustomCaption))
                    pageElement.SetAttribute("custom-caption", re.CustomCaption);
                if (!string.IsNullOrWhiteSpace(re.TextID))
                    pageElement.SetAttribute("text-id", re.TextID);

                if (!WritePageGroups(ribbonAndStatus, page, pageElement))
                    return false;
            }
            return true;            
        }

        /// <summary>
        /// Writes each non-null group and its links. A group without a RibbonElement, or a link
        /// that cannot be resolved, returns false and so fails the whole write.
        /// </summary>
        private static bool WritePageGroups(RibbonAndStatusBar ribbonAndStatus, DevExpress.XtraBars.Ribbon.RibbonPage page, XmlElement pageElement)
        {

            if (page?.Groups == null)
                return false;

            foreach (DevExpress.XtraBars.Ribbon.RibbonPageGroup group in page.Groups)
            {
                if (group == null)
                    continue;

                XmlElement pageGroupElement = doc.CreateElement(RibbonTypeConverter.GetRibbonTypeString(RibbonType.RibbonPageGroup));
                pageElement.AppendChild(pageGroupElement);

                RibbonElement re = ribbonAndStatus[group.Name];
                if (re == null)
                    return false;

                pageGroupElement.SetAttribute("ident", re.Ident);
                if (!string.IsNullOrWhiteSpace(re.CustomCaption))
                    pageGroupElement.SetAttribute("custom-caption", re.CustomCaption);
                // "show-group-caption" is written only when true, and the reader defaults it to
                // false otherwise.
                if (group.ShowCaptionButton)
                    pageGroupElement.SetAttribute("show-group-caption", group.ShowCaptionButton.ToString());

                if (!string.IsNullOrWhiteSpace(re.TextID))
                    pageGroupElement.SetAttribute("text-id", re.TextID);

                if (!WriteBarItemLinks(ribbonAndStatus, group.ItemLinks, pageGroupElement))
                    return false;

            }
            return true;
        }


        /// <summary>
        /// Writes one element per link, named after the type of the link's own RibbonElement. Every
        /// link must be in LinkDic and RibbonElementTable, or the whole call returns false. A link
        /// whose item is not in identOfBarItemTable is skipped without error.
        /// </summary>
        private static bool WriteBarItemLinks(RibbonAndStatusBar ribbonAndStatus, BarItemLinkCollection itemLinks, XmlElement parentElement)
        {
            if (itemLinks == null)
                return false;

            for (int j = 0; j < itemLinks.Count; j++)
            {
                string typeString = null;
                var link = itemLinks[j];
                string ident;
                RibbonElement element;
                if (!ribbonAndStatus.LinkDic.TryGetValue(link, out ident) || !ribbonAndStatus.RibbonElementTable.TryGetValue(ident, out element))
                    return false;

                typeString = RibbonTypeConverter.GetRibbonTypeString(element.Type);
                     
                DevExpress.XtraBars.BarItem barItem = link.Item;
                string parentIdent;
                if (identOfBarItemTable.TryGetValue(barItem, out parentIdent))
                {
                    XmlElement barItemLinkElement = doc.CreateElement(typeString);

                    parentElement.AppendChild(barItemLinkElement);
                    barItemLinkElement.SetAttribute("parent-name", parentIdent);
                    if (!string.IsNullOrWhiteSpace(element.CustomCaption))
                        barItemLinkElement.SetAttribute("custom-caption", element.CustomCaption);
                    if (link.BeginGroup)
                        barItemLinkElement.SetAttribute("begin-group", true.ToString());

                    if (!link.Visible)
                        barItemLinkElement.SetAttribute("visible", false.ToString());

                    // The link's style and the item's style are combined with bitwise OR, so a
                    // flag set on either one is written, and the result is assigned to the link
                    // when read back.
                    RibbonStyle style = link.UserRibbonStyle | link.Item.RibbonStyle;
                    if (style != RibbonStyle.NONE)
                        barItemLinkElement.SetAttribute("style", RibbonStyleConverter.GetRibbonStyleString(style));

                    if(link is DevExpress.XtraBars.BarEditItemLink)
                        barItemLinkElement.SetAttribute("edit-width", link.UserEditWidth == 0 ? (link.Item as DevExpress.XtraBars.BarEditItem)?.EditWidth.ToString() ?? "-1" : link.UserEditWidth.ToString());

                    // Only non-default alignments are written; when read back, ReadItemLink uses
                    // them for status bar links.
                    if (link.Alignment != DevExpress.XtraBars.BarItemLinkAlignment.Default)
                        barItemLinkElement.SetAttribute("alignment", BarItemAlignmentConverter.GetRibbonButtonStyleString(link.Alignment));
                }

            }
            return true;
        }
        #endregion
    }
}
