using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.Resources;

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// The resource manager of the controls' image resources (Properties.Resources): the images are not shipped,
    /// so each one that the assembly does not hold is a blank (transparent) placeholder of 16 x 16 pixels.
    /// </summary>
    public class BlankImageResourceManager : ResourceManager
    {
        public BlankImageResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            try
            {
                object obj = base.GetObject(name, culture);
                if (obj != null)
                    return obj;
            }
            catch (MissingManifestResourceException)
            {
            }
            return new Bitmap(16, 16);
        }
    }

    /// <summary>
    /// The resource manager of a form's or control's designer resources (images, icons): the resources are not
    /// shipped, so a missing image is a blank placeholder and a missing icon or image list is none (the default).
    /// </summary>
    public class BlankImageComponentResourceManager : ComponentResourceManager
    {
        public BlankImageComponentResourceManager(Type t) : base(t)
        {
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            try
            {
                object obj = base.GetObject(name, culture);
                if (obj != null)
                    return obj;
            }
            catch (MissingManifestResourceException)
            {
            }
            if (name != null && (name.EndsWith("Image", StringComparison.Ordinal) || name.EndsWith("Bitmap", StringComparison.Ordinal)))
                return new Bitmap(16, 16);
            return null;
        }
    }
}
