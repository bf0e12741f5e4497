using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes
{
    /// <summary>
    /// Event data for an option cell of an options page, handed to the page and its presenter.
    /// </summary>
    public class OptionsDataGridCellEventArgs : OptionsPageEventArgs
    {
        public OptionsDataGridCellEventArgs(string ident, IOption option, OptionsCollection options, OptionsPageControlBase optionsDialogControl)
            : base(ident, option, options, optionsDialogControl)
        {
        }
    }
}
