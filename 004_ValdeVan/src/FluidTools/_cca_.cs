using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Controls.OptionsDialog;

namespace FluidTools
{
	/// <summary>
	/// Base of the property dialog's controller (_ca3_, the OptionsManagementControl's Controller): the options control
	/// reports each cell event; the events of option cells reach the virtual handlers, which do nothing unless overridden.
	/// </summary>
	abstract class _cca_ : IOptionsPageController
	{
		public virtual void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs) { }
		public virtual void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs) { }
		public virtual void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs) { }
		/// <summary>
		/// Before an option value changes.
		/// </summary>
		public virtual void _f5a35_(object sender, OptionsDataGridCellEventArgs eventArgs) { }
		public virtual void BeforeOptionCellRemoved(object sender, OptionsDataGridCellEventArgs eventArgs) { }

		void IOptionsPageController.OptionCellCreated(object sender, OptionsPageEventArgs eventArgs)
		{
			if (eventArgs is OptionsDataGridCellEventArgs cellArgs) OptionCellCreated(sender, cellArgs);
		}
		void IOptionsPageController.OptionClicked(object sender, OptionsPageEventArgs eventArgs)
		{
			if (eventArgs is OptionsDataGridCellEventArgs cellArgs) OptionClicked(sender, cellArgs);
		}
		void IOptionsPageController.AfterOptionValueChanged(object sender, OptionsPageEventArgs eventArgs)
		{
			if (eventArgs is OptionsDataGridCellEventArgs cellArgs) AfterOptionValueChanged(sender, cellArgs);
		}
		void IOptionsPageController.BeforeOptionValueChanged(object sender, OptionsPageEventArgs eventArgs)
		{
			if (eventArgs is OptionsDataGridCellEventArgs cellArgs) _f5a35_(sender, cellArgs);
		}
		void IOptionsPageController.BeforeOptionCellRemoved(object sender, OptionsPageEventArgs eventArgs)
		{
			if (eventArgs is OptionsDataGridCellEventArgs cellArgs) BeforeOptionCellRemoved(sender, cellArgs);
		}
	}
}
