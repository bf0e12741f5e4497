using System;
using System.Collections.Generic;
using System.Drawing;

namespace RenlaRix
{
    /// <summary>
    /// Kind of an entry of a ribbon list (drop-down, popup menu, gallery).
    /// </summary>
    public enum ListInformationItemType
    {
        None
    }

    /// <summary>
    /// One entry the ribbon shows in a list: caption, the object it stands for (Tag) and its small and large image.
    /// </summary>
    public class ListInformationItem
    {
        public string Caption { get; set; }
        public object Tag { get; set; }
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public ListInformationItemType ItemType { get; set; }

        public ListInformationItem(string caption, object tag, Image smallImage, Image largeImage)
            : this(caption, tag, smallImage, largeImage, ListInformationItemType.None)
        {
        }

        public ListInformationItem(string caption, object tag, Image smallImage, Image largeImage, ListInformationItemType itemType)
        {
            Caption = caption;
            Tag = tag;
            SmallImage = smallImage;
            LargeImage = largeImage;
            ItemType = itemType;
        }

        public override string ToString()
        {
            return Caption ?? string.Empty;
        }
    }

    /// <summary>
    /// The entries the ribbon fills a list with (RibbonAndStatusBar.FillItems, FillPopupMenu, FillDropDown ...).
    /// </summary>
    public class ListInformationContainer : ICloneable
    {
        public List<ListInformationItem> Items { get; private set; }

        public ListInformationContainer()
        {
            Items = new List<ListInformationItem>();
        }

        /// <summary>
        /// A new container with the same entries (the entries themselves are shared).
        /// </summary>
        public object Clone()
        {
            var copy = new ListInformationContainer();
            copy.Items.AddRange(Items);
            return copy;
        }
    }
}
