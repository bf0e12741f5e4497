using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;

namespace ValdeVan.FluidTools.Config.Controls.OptionsDialog
{
    /// <summary>
    /// The end of the event chain of an options view: after the current page and its parent pages
    /// the controller hears of every cell that is created, clicked, changed or removed.
    /// </summary>
    public interface IOptionsPageController
    {
        void OptionCellCreated(object sender, OptionsPageEventArgs eventArgs);
        void OptionClicked(object sender, OptionsPageEventArgs eventArgs);
        void AfterOptionValueChanged(object sender, OptionsPageEventArgs eventArgs);
        void BeforeOptionValueChanged(object sender, OptionsPageEventArgs eventArgs);
        void BeforeOptionCellRemoved(object sender, OptionsPageEventArgs eventArgs);
    }

    /// <summary>
    /// Base of the controllers of options dialogs; each event does nothing unless overridden.
    /// </summary>
    public class OptionsPageController : IOptionsPageController
    {
        public virtual void OptionCellCreated(object sender, OptionsPageEventArgs eventArgs) { }
        public virtual void OptionClicked(object sender, OptionsPageEventArgs eventArgs) { }
        public virtual void AfterOptionValueChanged(object sender, OptionsPageEventArgs eventArgs) { }
        public virtual void BeforeOptionValueChanged(object sender, OptionsPageEventArgs eventArgs) { }
        public virtual void BeforeOptionCellRemoved(object sender, OptionsPageEventArgs eventArgs) { }
    }

    /// <summary>
    /// The controller of a view that has none of its own.
    /// </summary>
    public class EmptyOptionPageController : OptionsPageController
    {
    }

    /// <summary>
    /// Makes the event data that an options view hands to its pages and controller.
    /// </summary>
    public class OptionsStateProvider
    {
        public virtual OptionsDataGridCellEventArgs Create(string ident, IOption option, OptionsCollection options, OptionsPageControlBase optionsView)
        {
            return new OptionsDataGridCellEventArgs(ident, option, options, optionsView);
        }
    }

    /// <summary>
    /// What the pages may ask of the view that shows them: its cells, and a refresh of the cells
    /// from the option values.
    /// </summary>
    public interface IOptionsManagement
    {
        object GetOptionCell(string ident);
        void UpdateOptionsView();
        void UpdateOptionsView(string cellIdent);
        void UpdateOptionsView(List<string> cellIdentList);
    }
}

namespace ValdeVan.FluidTools.Config.Controls
{
    /// <summary>
    /// Base of the controller the main window gives its options dialog.
    /// </summary>
    public class OptionsDialogController : OptionsDialog.OptionsPageController
    {
    }
}

