/*
 * Handlers a presenter implements for options grid cell events. Each takes a sender and
 * OptionsDataGridCellEventArgs, like a standard event handler.
 */
namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
	/// <summary>
	/// Common interface of all presenters.
	/// </summary>
	public interface IOptionsPagePresenter
	{
		void OptionCellCreated( object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs );
		void OptionClicked( object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs );
		void AfterOptionValueChanged( object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs );
		/// <summary>
		/// Forms a Before and After pair around each value change.
		/// </summary>
		void BeforeOptionValueChanged( object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs );
	}
}
