using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Controls.PropertiesDialog;

namespace FluidTools
{
	/// <summary>
	/// Base of the property dialog's controller (PropertyDialogController, the OptionsManagementControl's Controller): the component
	/// properties dialog's controller ComponentPropertiesController, with the event before an option value changes under this name.
	/// </summary>
	abstract class PropertyDialogControllerBase : ComponentPropertiesController
	{
		/// <summary>
		/// Before an option value changes.
		/// </summary>
		public virtual void OnBeforeOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs) { }
		public override void BeforeOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs) { OnBeforeOptionValueChanged(sender, eventArgs); }
	}
}
