/*
 * Converts arrays of FTCircuit.EObject to and from a single string, e.g. for property grids or
 * settings. Items are joined with '|' and each item's fields with ';', in the order Name, outPts,
 * pos, show and isLine. A null element is written as the word "default" and read back as null, so
 * ConvertFrom reverses ConvertTo.
 */
namespace GalriVia {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ValdeVan.Common;
    using System.ComponentModel;

    public class EObjectTypeConverter3 : TypeConverter {
	    static readonly char _fieldSeparator = ';';
	    static readonly char _itemSeparator = '|';

	    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
		    if (sourceType == typeof(string))

			    return true;
		    return base.CanConvertFrom(context, sourceType);
	    }

	    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
		    if (destinationType == typeof(string))

			    return true;
		    return base.CanConvertTo(context, destinationType);
	    }

	    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
		    string templateString = value as string;

		    if (templateString == null) {
			    return base.ConvertFrom(context, culture, value);
		    }
		    // Empty items are dropped, so "a||b" gives two elements, while a "default" item still
		    // takes a slot and stays null.
		    string[] buildingStrings = DelimitedString.Split(templateString, _itemSeparator, StringSplitOptions.RemoveEmptyEntries);

		    FTCircuit.EObject[] a = new FTCircuit.EObject[buildingStrings.Length];
		    for (int i = 0; i < buildingStrings.Length; i++) {
			    if (!string.Equals("default", buildingStrings[i], StringComparison.OrdinalIgnoreCase)) {
				    a[i] = new FTCircuit.EObject();
				    // Empty fields are kept so positions stay fixed; an entry needs at least five
				    // fields, since indexes 0 to 4 are read directly.
				    string[] buildingAspects = DelimitedString.Split(buildingStrings[i], _fieldSeparator, StringSplitOptions.None);
				    a[i].Name = buildingAspects[0];
				    a[i].outPts = XMLInOut.StringToPointFArray(buildingAspects[1], a[i].outPts);
				    a[i].pos = XMLInOut.StringToPointF(buildingAspects[2], a[i].pos);

				    // On invalid text, show keeps the value the new EObject was built with; isLine
				    // below works the same way.
				    if (Boolean.TryParse(buildingAspects[3], out bool result_show))
				    {
					    a[i].show = result_show;
				    }
				    if (Boolean.TryParse(buildingAspects[4], out bool result_isLine)) {
					    a[i].isLine = result_isLine;
				    }
			    }
		    }
		    return a;
	    }

	    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
		    FTCircuit.EObject[] a = value as FTCircuit.EObject[];
		    if (destinationType != typeof(string) || a == null) {
			    return base.ConvertTo(context, culture, value, destinationType);
		    }
		    List<string> buildingStrings = new List<string>(a.Length);
		    for (int i = 0; i < a.Length; i++) {
			    if (a[i] == null) {
				    buildingStrings.Add("default");
			    }
			    else {
				    // A null Name is written as empty and reads back as "", not null; booleans are
				    // written as True or False, which TryParse accepts.
				    buildingStrings.Add(DelimitedString.Join(_fieldSeparator, new string[] {
					    a[i].Name ?? string.Empty,
					    XMLInOut.PointFArrayToString(a[i].outPts),
					    XMLInOut.PointFToString(a[i].pos),
					    a[i].show.ToString(),
					    a[i].isLine.ToString()
				    }));
			    }
		    }
		    // Example: one object followed by a null gives "Name;pts;pos;True;False|default".
		    return DelimitedString.Join(_itemSeparator, buildingStrings.ToArray());
	    }
    }

}
