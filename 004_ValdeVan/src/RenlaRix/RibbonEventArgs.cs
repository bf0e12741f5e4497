/*
 * Collapses the DevExpress item-click, backstage-item and recent-item event arguments into one
 * name, caption and tag triple; null arguments or items leave the fields null.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace RenlaRix
{
    public class RibbonEventArgs
    {
        public string ItemName { get; }
        public string Caption { get; }
        public object Tag { get; set; }

        public RibbonEventArgs(ItemClickEventArgs e)
        {
            ItemName = e?.Item?.Name;
            // The caption is taken from the clicked link, not from the item.
            Caption = e?.Link?.Caption;
            Tag = e?.Item?.Tag;
        }

        public RibbonEventArgs(BackstageViewItemEventArgs e)
        {
            ItemName = e?.Item?.Name;
            Caption = e?.Item?.Caption;
            Tag = e?.Item?.Tag;
        }

        public RibbonEventArgs(RecentItemEventArgs e)
        {
            ItemName = e?.Item?.Name;
            // Only button and label recent items supply a caption; other item kinds leave Caption
            // null.
            if (e?.Item is RecentButtonItem buttonItem)
            {
                Caption = buttonItem.Caption;
            }
            else if (e?.Item is RecentLabelItem labelItem)
            {
                Caption = labelItem.Caption;
            }
            Tag = e?.Item?.Tag;
        }

        public RibbonEventArgs(string itemName, string caption, object tag)
        {
            ItemName = itemName;
            Caption = caption;
            Tag = tag;
        }
    }
}
