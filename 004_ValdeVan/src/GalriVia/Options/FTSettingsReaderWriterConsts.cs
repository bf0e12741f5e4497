/*
 * Collects the fixed string names under which settings are written and read: XmlTags gives
 * lowercase, hyphenated XML names for layer properties, identifiers and frame settings, while
 * InnerAttributeStorableTags gives capitalised keys for a subset of layer attributes.
 */
namespace GalriVia.Options
{
    internal static class FTSettingsReaderWriterConsts
    {
        public static class XmlTags
        {
            public static string Layer = "layer";
            public static string Description = "description";
            public static string Color = "color";
            public static string LineStyle = "line-style";
            public static string PenWidth = "pen-width";
            public static string Visible = "visible";
            public static string Editable = "editable";
            public static string Ident = "ident";
            public static string Name = "name";
            public static string Show = "show";
            public static string Frame = "frame";
            public static string FrameType = "frame-type";
            public static string DesignationPos = "designation-pos";            
        }

        /// <summary>
        /// Several keys here pair with names in XmlTags but are spelled differently, such as
        /// PenWidth, which is "pen-width" there and "PenWidth" here, so the two sets cannot be
        /// swapped for each other.
        /// </summary>
        public static class InnerAttributeStorableTags
        {
            public static string Layer = "Layer";
            public static string LineStyle = "LineStyle";
            public static string PenWidth = "PenWidth";
            public static string Color = "Color";
            public static string Visible = "Visible";
            public static string Editable = "Editable";
            
        }
    }
}
