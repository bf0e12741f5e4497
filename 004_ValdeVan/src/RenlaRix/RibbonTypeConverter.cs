/*
 * Maps ribbon element types to and from the strings used for them, and classifies live DevExpress
 * ribbon objects into the same RibbonType values. String lookups go through one table, with
 * RibbonType.Error as the catch-all for blank, unknown or unmapped input in every direction. The
 * object overload walks a fixed chain of type checks, so it can only return the types those checks
 * name, or Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenlaRix
{
    public static class RibbonTypeConverter
    {
        public static RibbonType GetRibbonType(string xmlName)
        {
            if (string.IsNullOrWhiteSpace(xmlName))
            {
                // Blank or null names return Error without touching the table.
                return RibbonType.Error;
            }
            try
            {
                // Exact, case-sensitive match with no trimming, unlike the style converter, so
                // 'Ribbon-Page' or ' ribbon-page' is unknown.
                var pEntry = xmlNameDic.First((kvp) => kvp.Value.Equals(xmlName));
                return pEntry.Key;
            }
            catch (Exception e)
            {
                // First throws when no value matches, which lands here; the name 'Error' itself
                // also maps to Error.
                return RibbonType.Error;
            }

        }

        public static string GetRibbonTypeString(RibbonType ribbonType)
        {
            // Enum values without a table entry format as 'Error', and parsing that text back
            // yields RibbonType.Error.
            if (!xmlNameDic.ContainsKey(ribbonType))
            {
                return xmlNameDic[RibbonType.Error];
            }
            return xmlNameDic[ribbonType];
        }

        /// <summary>
        /// Error is nullpointer or unknown Type
        /// </summary>
        static Dictionary<RibbonType, string> xmlNameDic = new Dictionary<RibbonType, string>
            {
                { RibbonType.RibbonControl, "ribbon-control" },
                { RibbonType.RibbonPage, "ribbon-page" },
                { RibbonType.RibbonPageCategory, "ribbon-page-category" },
                { RibbonType.RibbonPageGroup, "ribbon-group" },
                { RibbonType.RibbonButton, "ribbon-button" },
                { RibbonType.RibbonButtonLink, "ribbon-button-link" },
                { RibbonType.RibbonStaticItem, "ribbon-static-item" },
                { RibbonType.RibbonStaticItemLink, "ribbon-static-item-link" },
                { RibbonType.RibbonCheckButton, "ribbon-check-button" },
                { RibbonType.RibbonCheckButtonLink, "ribbon-check-button-link" },
                { RibbonType.RibbonButtonGroup, "ribbon-button-group" },
                { RibbonType.RibbonButtonGroupLink, "ribbon-button-group-link" },
                { RibbonType.RibbonEditItem, "ribbon-edit-item" },
                { RibbonType.RibbonEditItemLink, "ribbon-edit-item-link" },
                { RibbonType.RibbonSubItem, "ribbon-sub-item" },
                { RibbonType.RibbonSubItemLink, "ribbon-sub-item-link" },
                { RibbonType.RibbonMiniToolbar, "ribbon-mini-toolbar" },
                { RibbonType.BackstageView, "backstageview" },
                { RibbonType.BackstageViewTab, "backstageview-tab" },
                { RibbonType.BackstageViewButton, "backstageview-button" },
                { RibbonType.BackstageViewSeperator, "backstageview-seperator" },
                { RibbonType.RecentControl, "recent-control" },
                { RibbonType.RecentControlTab, "recent-control-tab" },
                { RibbonType.RecentControlButton, "recent-control-button" },
                { RibbonType.RecentControlSeperator, "recent-control-seperator" },
                { RibbonType.RecentControlContainer, "recent-control-container" },
                { RibbonType.RibbonStatusBar, "ribbon-status-bar" },
                { RibbonType.QuickAccessToolbar, "ribbon-quick-access" },
                { RibbonType.PopupMenu, "ribbon-popup-menu" },
                { RibbonType.Error, "Error" },
                { RibbonType.Section, "section" },
            };

        /// <summary>
        /// Classifies an object by its runtime type; checks run top to bottom and the first match
        /// wins, so a derived type must be tested before any base it shares with another branch.
        /// </summary>
        public static RibbonType GetRibbonType(object obj)
        {
            if (obj is CustomRibbonControl)
            {
                // Only instances of CustomRibbonControl are recognised as the ribbon control
                // itself.
                return RibbonType.RibbonControl;
            }
            else if (obj is DevExpress.XtraBars.Ribbon.RibbonPage)
            {
                return RibbonType.RibbonPage;
            }
            else if (obj is DevExpress.XtraBars.Ribbon.RibbonPageGroup)
            {
                return RibbonType.RibbonPageGroup;
            }
            else if (obj is DevExpress.XtraBars.Ribbon.RibbonPageCategory)
            {
                return RibbonType.RibbonPageCategory;
            }
            else if (obj is DevExpress.XtraBars.BarButtonItem)
            {
                // Items and their links are distinct types here: a BarButtonItem gives
                // RibbonButton, while a BarButtonItemLink gives RibbonButtonLink.
                return RibbonType.RibbonButton;
            }
            else if (obj is DevExpress.XtraBars.BarButtonItemLink)
            {
                return RibbonType.RibbonButtonLink;
            }
            else if (obj is DevExpress.XtraBars.BarCheckItem)
            {
                return RibbonType.RibbonCheckButton;
            }
            else if (obj is DevExpress.XtraBars.BarCheckItemLink)
            {
                return RibbonType.RibbonCheckButtonLink;
            }
            else if (obj is DevExpress.XtraBars.BarButtonGroup)
            {
                return RibbonType.RibbonButtonGroup;
            }
            else if (obj is DevExpress.XtraBars.BarButtonGroupLink)
            {
                return RibbonType.RibbonButtonGroupLink;
            }
            else if (obj is DevExpress.XtraBars.BarStaticItem)
            {
                return RibbonType.RibbonStaticItem;
            }
            else if (obj is DevExpress.XtraBars.BarStaticItemLink)
            {
                return RibbonType.RibbonStaticItemLink;
            }
            else if (obj is DevExpress.XtraBars.BarEditItem)
            {
                // Edit items and sub items follow the same item and link split as buttons.
                return RibbonType.RibbonEditItem;
            }
            else if (obj is DevExpress.XtraBars.BarEditItemLink)
            {
                return RibbonType.RibbonEditItemLink;
            }
            else if (obj is DevExpress.XtraBars.BarSubItem)
            {
                return RibbonType.RibbonSubItem;
            }
            else if (obj is DevExpress.XtraBars.BarSubItemLink)
            {
                return RibbonType.RibbonSubItemLink;
            }
            else if (obj is DevExpress.XtraBars.PopupMenu)
            {
                // PopupMenu and RibbonStatusBar have no link counterparts among these checks.
                return RibbonType.PopupMenu;
            }
            else if (obj is DevExpress.XtraBars.Ribbon.RibbonStatusBar)
            {
                return RibbonType.RibbonStatusBar;
            }
            else
            {
                // Null and any unlisted type end here; this method never returns the backstage,
                // recent-control, quick-access, mini-toolbar or section values.
                return RibbonType.Error;
            }
        }
    }
}
