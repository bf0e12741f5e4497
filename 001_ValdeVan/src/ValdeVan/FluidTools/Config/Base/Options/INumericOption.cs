namespace ValdeVan.FluidTools.Config.Base.Options
{
	/// <summary>
	/// Interface that specifies methods related to numeric options (both integer or floating point).
	/// </summary>
	public interface INumericOption
	{
		bool HasMinimum();
		bool HasMaximum();
		/// <summary>
		/// The bounds are returned as double even for integer options.
		/// </summary>
		double GetMinimum();
		double GetMaximum();
		string GetMinimumAsString();
		string GetMaximumAsString();
	}
}
