using System;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Controls.OptionsDialog;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    /// <summary>
    /// The controller of the component properties dialog (its OptionsManagementControl's Controller): the
    /// options control reports each cell event at the end of its page chain; events of option cells reach the
    /// virtual handlers, which do nothing unless a subclass (the main window's) overrides them.
    /// </summary>
    public class ComponentPropertiesController : IOptionsPageController
    {
        public virtual void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs) { }
        public virtual void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs) { }
        public virtual void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs) { }
        public virtual void BeforeOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs) { }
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
            if (eventArgs is OptionsDataGridCellEventArgs cellArgs) BeforeOptionValueChanged(sender, cellArgs);
        }
        void IOptionsPageController.BeforeOptionCellRemoved(object sender, OptionsPageEventArgs eventArgs)
        {
            if (eventArgs is OptionsDataGridCellEventArgs cellArgs) BeforeOptionCellRemoved(sender, cellArgs);
        }
    }

    /// <summary>
    /// How the parameter pages of the component properties dialog show a parameter (which columns beside the
    /// description and the value).
    /// </summary>
    [Flags]
    public enum ParameterDisplayFlags
    {
        None = 0,
        /// <summary>The value range (min .. max) is the value cell's tool tip.</summary>
        ValueRangeToolTipMinMax = 1,
        /// <summary>A check box column shows or hides the parameter's value in the drawing ("Display").</summary>
        ShowDisplayParameterColumn = 2,
        /// <summary>The unit column.</summary>
        _f3d47_ = 4,
        /// <summary>The value range column (min .. max).</summary>
        _f3d48_ = 8,
        /// <summary>The column of the user's alias of the parameter.</summary>
        _f3d49_ = 16
    }
}
