// Stand-in for the DevExpress.Utils, DevExpress.LookAndFeel and DevExpress.Skins namespaces (a
// commercial UI library that no registry serves): only the types and members that parts 001 and 004
// use, written from those callers, on Windows Forms. Skins and look-and-feel are plain settings
// holders; the ribbon and editors of this stand-in draw with the system colours.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>Text layout options of an appearance.</summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Font and colours of an element; a null font means the control's own font.</summary>
    public class AppearanceObject
    {
        /// <summary>The library-wide default font of appearances.</summary>
        public static Font DefaultFont { get; set; } = Control.DefaultFont;

        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>A list of bitmaps addressed by index.</summary>
    public class ImageCollection : Component
    {
        public List<Image> Images { get; } = new List<Image>();

        public void AddImage(Image image)
        {
            Images.Add(image);
        }
    }

    /// <summary>A list of SVG images (part 004 makes one but puts nothing in it).</summary>
    public class SvgImageCollection : Component
    {
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal, Hot, Pressed, Disabled, Selected }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>A look-and-feel setting; the skin name is kept but drawing uses the system colours.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; } = "";
    }

    /// <summary>Gives access to the application-wide look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }
}

namespace DevExpress.Skins
{
    public enum SkinProductId { Ribbon, Editors, Bars, Common }

    /// <summary>Border widths of a skin element.</summary>
    public class SkinBorder
    {
        public Padding Thin { get; set; } = new Padding(1);
    }

    /// <summary>Margins and border of one skin element; the system look has one-pixel borders and no margins.</summary>
    public class SkinElement
    {
        public string Name { get; internal set; }
        public Padding ContentMargins { get; set; } = Padding.Empty;
        public SkinBorder Border { get; } = new SkinBorder();
    }

    /// <summary>Looks up skin elements by product and name; each element is made once and kept.</summary>
    public static class SkinManager
    {
        private static readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public static SkinElement GetSkinElement(SkinProductId product, LookAndFeel.UserLookAndFeel lookAndFeel, string elementName)
        {
            string key = product + "/" + elementName;
            if (!elements.TryGetValue(key, out SkinElement element))
            {
                element = new SkinElement { Name = elementName };
                elements[key] = element;
            }
            return element;
        }
    }
}
