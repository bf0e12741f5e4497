/*
 * Exposes an option's allowed values and their names, each as a list or as a comma-separated
 * string.
 */
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Config.Base.Options
{
	public interface IValueRangeProvider
	{
		List<string> GetValueRange();
		string GetValueRangeAsCommaSeparatedString();
		List<string> GetValueNames();
		string GetValueNamesAsCommaSeparatedString();
	}
}
