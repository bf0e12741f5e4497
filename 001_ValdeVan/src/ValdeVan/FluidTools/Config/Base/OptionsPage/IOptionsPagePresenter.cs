namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
	/// <summary>
	/// Common interface of all presenters.
	/// </summary>
	public interface IOptionsPagePresenter
	{
		/// <summary>
		/// All four members have event-handler signatures and can be attached directly to matching
		/// events.
		/// </summary>
		void OptionCellCreated( object sender, _c366_ eventArgs );
		void OptionClicked( object sender, _c366_ eventArgs );
		void AfterOptionValueChanged( object sender, _c366_ eventArgs );
		void BeforeOptionValueChanged( object sender, _c366_ eventArgs );
	}
}
