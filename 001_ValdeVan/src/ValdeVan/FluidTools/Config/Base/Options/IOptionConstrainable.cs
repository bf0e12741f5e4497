namespace ValdeVan.FluidTools.Config.Base.Options
{
	/// <summary>
	/// An option with optional lower and upper bounds, seen without its value type: which bounds
	/// apply, their text and the step sizes for editing.
	/// </summary>
	public interface IOptionConstrainable
	{
		bool IsMinBoundEnabled();
		bool IsMaxBoundEnabled();
		double BoundSteps();
		double BoundSmallSteps();
		string MinValueAsString();
		string MaxValueAsString();
	}
}
