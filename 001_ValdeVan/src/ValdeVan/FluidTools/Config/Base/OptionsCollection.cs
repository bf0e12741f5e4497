using System;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace ValdeVan.FluidTools.Config.Base
{
	/// <summary>
	/// The values are bit flags. New ones must be powers of two and are tested with a mask, since
	/// ShowAllSettings may be combined with later flags.
	/// </summary>
	[Flags]
	public enum OptionDisplayFlags : int
	{
		/// <summary>
		/// None must stay zero so that a default-initialised value means no flags.
		/// </summary>
		None = 0,
		ShowAllSettings = 1
	}

	/// <summary>
	/// Interface for unit aware instances.
	/// </summary>
	public interface IUnitAware
	{
		/// <summary>
		/// Check whether the given unit is available.
		/// Unit is usually a string representation of an enum such as MetricUnits or ImperialUnits.
		/// </summary>
		/// <param name="unit"></param>
		/// <returns></returns>
		bool IsUnitAvailable( string unit );

		/// <summary>
		/// Get all the available units.
		/// </summary>
		/// <returns></returns>
		string[] GetAvailableUnits();

		/// <summary>
		/// Convert the given value from the source unit to the target unit.
		/// Unit is usually a string representation of an enum such as MetricUnits or ImperialUnits.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="sourceUnit"></param>
		/// <param name="targetUnit"></param>
		/// <returns></returns>
		double Convert( double value, string sourceUnit, string targetUnit );
	}
}
