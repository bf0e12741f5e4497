/*
 * Builds an option from an XML definition node. The ident attribute is required, the type
 * attribute selects the option class, and the definition and then the default value are loaded
 * from the same node. A "double" type becomes a MeasureOption when its unit attribute names a unit
 * the converter collection can handle, and a DoubleOption otherwise. A null node, a missing ident
 * or any exception during building or loading yields null, while an unrecognised type yields the
 * shared empty placeholder option.
 */
using ValdeVan.Common.Extensions;
using System;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class OptionFactory
    {
        protected static class XmlTags
        {
            public static string Ident = "ident";
            public static string Type = "type";
            public static string Unit = "unit";
        }
        public static IOption CreateFromXmlDefinition(XmlNode xmlNode, UnitConverterCollection unitConverterCollection)
        {
            if (xmlNode == null)
            {
                return null;
            }
            try
            {
                // sanity check
                string ident = xmlNode.GetAttributeAsString(XmlTags.Ident);
                if (string.IsNullOrEmpty(ident))
                {
                    // we must have an ident
                    return null;
                }
                
                // get the type
                IOption option = GenericOption<object>.Empty;

                string type = xmlNode.GetAttributeAsString(XmlTags.Type);
                if (type == StringOption.Xml_option_type)
                {
                    option = new StringOption(ident);
                }
                else if (type == BoolOption.Xml_option_type)
                {
                    option = new BoolOption(ident);                    
                }
                else if (type == IntegerOption.Xml_option_type)
                {
                    option = new IntegerOption(ident);
                }
                else if (type == CommaSeparatedListStringOption.Xml_option_type)
                {
                    option = new CommaSeparatedListStringOption(ident);                    
                }
                else if (type == PathOption.Xml_option_type)
                {
                    option = new PathOption(ident);
                }
                else if (type == FileOption.Xml_option_type)
                {
                    option = new FileOption(ident);
                }
                else if (type == PointOption.Xml_option_type)
                {
                    option = new PointOption(ident);                    
                }
                else if (type == SizeOption.Xml_option_type)
                {
                    option = new SizeOption(ident);                    
                }
                else if (type == RectangleOption.Xml_option_type)
                {
                    option = new RectangleOption(ident);                    
                }
                else if (type == DoubleOption.Xml_option_type)
                {
                    // Without a unit, a collection or a matching converter, the option falls back
                    // to a plain DoubleOption.
                    string unit = xmlNode.GetAttributeAsString(XmlTags.Unit);
                    UnitConverter converter = null;
                    if (!string.IsNullOrEmpty(unit) && unitConverterCollection != null)
                    {
                        // The as cast gives null when the found converter is not a UnitConverter,
                        // which also leads to a DoubleOption.
                        converter = unitConverterCollection.FindConverterFor(unit) as UnitConverter;
                    }
                    if (converter != null)
                    {
                        // Starts at 0.0 in the found unit; the node's default value is loaded
                        // below.
                        option = new MeasureOption(ident, 0.0, unit, converter);
                    }
                    else
                    {
                        option = new DoubleOption(ident);
                    }
                }
                
                // LoadDefinition runs first, so a value-range attribute already restricts the
                // default read by LoadDefaultValue.
                option.LoadDefinition(xmlNode);
                option.LoadDefaultValue(xmlNode);   
                return option;
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
