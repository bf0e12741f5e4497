using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// The resource manager of the controls' image resources (Properties.Resources): the images are not shipped,
    /// so when the assembly holds no resources of that name, each image is a blank placeholder.
    /// </summary>
    public class BlankImageResourceManager : ResourceManager
    {
        public BlankImageResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            try
            {
                ResourceSet set = base.InternalGetResourceSet(culture, createIfNotExists, tryParents);
                if (set != null)
                    return set;
            }
            catch (MissingManifestResourceException)
            {
            }
            return BlankResourceSet.Instance;
        }
    }

    /// <summary>
    /// The resource manager of a form's or control's designer resources (images, icons): the resources are not
    /// shipped, so when the assembly holds none for the form, an image is a blank placeholder and an icon or image
    /// list is none (the default).
    /// </summary>
    public class BlankImageComponentResourceManager : ComponentResourceManager
    {
        public BlankImageComponentResourceManager(Type t) : base(t)
        {
        }

        protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            try
            {
                ResourceSet set = base.InternalGetResourceSet(culture, createIfNotExists, tryParents);
                if (set != null)
                    return set;
            }
            catch (MissingManifestResourceException)
            {
            }
            return BlankResourceSet.Instance;
        }
    }

    /// <summary>
    /// The resources that are not shipped: an image (a name ending in Image or Bitmap, or a Properties image) is a
    /// blank 16 x 16 bitmap; anything else (icons, image lists, texts) is not there.
    /// </summary>
    class BlankResourceSet : ResourceSet
    {
        public static readonly BlankResourceSet Instance = new BlankResourceSet();

        public override object GetObject(string name) => GetObject(name, false);

        public override object GetObject(string name, bool ignoreCase)
        {
            if (name == null || name.EndsWith("Icon", StringComparison.Ordinal) || name.EndsWith("ImageStream", StringComparison.Ordinal) || name.StartsWith("$this.", StringComparison.Ordinal))
                return null;
            if (name.Contains(".") && !name.EndsWith("Image", StringComparison.Ordinal) && !name.EndsWith("Bitmap", StringComparison.Ordinal))
                return null;
            return new Bitmap(16, 16);
        }

        public override string GetString(string name) => null;

        public override string GetString(string name, bool ignoreCase) => null;
    }
}
