using System;
using RibbonButtonStyle = DevExpress.XtraBars.BarButtonStyle;
using BarItemAlignment = DevExpress.XtraBars.BarItemLinkAlignment;

namespace RenlaRix
{
    /// <summary>
    /// The kinds of element of the ribbon layout (RibbonTypeConverter maps them to their XML element names).
    /// NONE (also RibbonNone) is no ribbon element; Error an unknown one.
    /// </summary>
    public enum RibbonType
    {
        NONE,
        RibbonNone = NONE,
        Error,
        RibbonControl,
        RibbonPage,
        RibbonPageCategory,
        RibbonPageGroup,
        RibbonButton,
        RibbonButtonLink,
        RibbonStaticItem,
        RibbonStaticItemLink,
        RibbonCheckButton,
        RibbonCheckButtonLink,
        RibbonButtonGroup,
        RibbonButtonGroupLink,
        RibbonEditItem,
        RibbonEditItemLink,
        RibbonSubItem,
        RibbonSubItemLink,
        RibbonMiniToolbar,
        RibbonStatusBar,
        QuickAccessToolbar,
        PopupMenu,
        BackstageView,
        BackstageViewTab,
        BackstageViewButton,
        BackstageViewSeperator,
        RecentControl,
        RecentControlTab,
        RecentControlButton,
        RecentControlSeperator,
        RecentControlContainer,
        Section
    }

    /// <summary>
    /// The kinds of edit item a ribbon can hold; NONE (also None) is no edit item.
    /// </summary>
    public enum EditItemType
    {
        NONE,
        None = NONE,
        TextEdit,
        DropDown,
        ImageDropDown,
        ZoomSlider,
        TileViewText,
        TileViewPicture,
        TileViewTextPicture,
        TileViewPictureText
    }

    /// <summary>
    /// How a tile view shows its entries.
    /// </summary>
    public enum TileViewMode
    {
        Text,
        Picture,
        TextPicture,
        PictureText
    }

    /// <summary>
    /// The classes of bar item a ribbon button can be created as.
    /// </summary>
    public enum BarItemClassEnum
    {
        Button,
        CheckButton,
        StaticItem,
        ButtonGroup,
        SubItem
    }

    /// <summary>
    /// State of a ribbon item.
    /// </summary>
    public enum StatusEnum
    {
        Regular,
        Disabled
    }

    /// <summary>
    /// Reads and writes an edit item's kind ("edit-type" attribute of the ribbon layout) by the kind's name.
    /// </summary>
    public static class EditItemTypeConverter
    {
        public static EditItemType GetEditType(string xmlName)
        {
            EditItemType result;
            if (string.IsNullOrWhiteSpace(xmlName) || !Enum.TryParse(xmlName.Trim(), true, out result))
                return EditItemType.NONE;
            return result;
        }

        public static string GetEditTypeString(EditItemType editItemType)
        {
            return editItemType.ToString();
        }
    }

    /// <summary>
    /// Reads and writes a button's style ("button-style" attribute) by the style's name; unknown text gives Default.
    /// </summary>
    public static class RibbonButtonStyleConverter
    {
        public static RibbonButtonStyle GetRibbonButtonStyle(string xmlName)
        {
            RibbonButtonStyle result;
            if (string.IsNullOrWhiteSpace(xmlName) || !Enum.TryParse(xmlName.Trim(), true, out result))
                return RibbonButtonStyle.Default;
            return result;
        }

        public static string GetRibbonButtonStyleString(RibbonButtonStyle buttonStyle)
        {
            return buttonStyle.ToString();
        }
    }

    /// <summary>
    /// Reads and writes a status bar link's alignment ("alignment" attribute) by its name; unknown text gives Default.
    /// </summary>
    public static class BarItemAlignmentConverter
    {
        public static BarItemAlignment GetBarItemAlignment(string xmlName)
        {
            BarItemAlignment result;
            if (string.IsNullOrWhiteSpace(xmlName) || !Enum.TryParse(xmlName.Trim(), true, out result))
                return BarItemAlignment.Default;
            return result;
        }

        public static string GetRibbonButtonStyleString(BarItemAlignment alignment)
        {
            return alignment.ToString();
        }
    }
}
