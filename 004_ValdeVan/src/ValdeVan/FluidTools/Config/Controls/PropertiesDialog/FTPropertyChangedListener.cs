/*
 * Implements IOptionListener with four empty virtual handlers, so a subclass overrides only the
 * option-grid cell events it cares about and ignores the rest.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Base.OptionsPage;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    public class FTPropertyChangedListener : IOptionListener
    {
        public virtual void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {

        }

        public virtual void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {

        }

        public virtual void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs)
        {

        }

        public virtual void BeforeOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {

        }
    }
}
