using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// Listens to the option cells of a page: their creation, clicks and value changes.
    /// </summary>
    public interface IOptionListener
    {
        void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs);
        void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs);
        void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs);
        void BeforeOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs);
    }
}
