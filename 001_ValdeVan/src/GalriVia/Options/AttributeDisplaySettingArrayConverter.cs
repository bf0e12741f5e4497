using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using ValdeVan.Common;

namespace GalriVia.Options
{
    /// <summary>
    /// System.ComponentModel.TypeConverter for the automatic attribute display settings
    /// (<see cref="FTCircuit.AutoAttributeDisplay"/>[], the value of AutoAttribDisplayOption), in the same text
    /// form as CircuitStyleArrayConverter uses for the drawing layers: items separated by '|',
    /// fields by ';', a null slot written as "default". The fields of an item are the attribute
    /// name, the show flag, the user-attribute flag, the frame style and the position, the last two
    /// in the names the drawing file uses for them.
    /// </summary>
    public class AttributeDisplaySettingArrayConverter : TypeConverter
    {
        private static char groupSeparator = ';';
        private static char itemSeparator = '|';

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return base.ConvertFrom(context, culture, value);

            string[] items = DelimitedString.Split(s, itemSeparator, StringSplitOptions.RemoveEmptyEntries);
            var result = new FTCircuit.AutoAttributeDisplay[items.Length];
            for (int r = 0; r < items.Length; r++)
            {
                if (string.Equals("default", items[r], StringComparison.OrdinalIgnoreCase))
                    continue;

                // Fields that are missing or do not parse keep the value of a new setting.
                string[] fields = DelimitedString.Split(items[r], groupSeparator, StringSplitOptions.None);
                var item = new FTCircuit.AutoAttributeDisplay();
                item.AttributeName = fields[0];
                if (fields.Length > 1 && bool.TryParse(fields[1], out bool show))
                    item.show = show;
                if (fields.Length > 2 && bool.TryParse(fields[2], out bool user))
                    item.IsUserAttribute = user;
                if (fields.Length > 3)
                    item.FrameStyle = XMLInOut.StringToTextFrameStyle(fields[3], item.FrameStyle);
                if (fields.Length > 4)
                    item.pos = XMLInOut.StringToPos(fields[4], item.pos);
                result[r] = item;
            }
            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            FTCircuit.AutoAttributeDisplay[] items = value as FTCircuit.AutoAttributeDisplay[];
            if (destinationType != typeof(string) || items == null) return base.ConvertTo(context, culture, value, destinationType);

            var list = new List<string>(items.Length);
            foreach (FTCircuit.AutoAttributeDisplay item in items)
            {
                if (item == null)
                    list.Add("default");
                else
                    list.Add(DelimitedString.Join(groupSeparator, new[] {
                        item.AttributeName ?? string.Empty,
                        item.show.ToString(),
                        item.IsUserAttribute.ToString(),
                        XMLInOut.TextFrameStyleToString(item.FrameStyle),
                        XMLInOut.PosToString(item.pos) }));
            }
            return DelimitedString.Join(itemSeparator, list.ToArray());
        }
    }
}
