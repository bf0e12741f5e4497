using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// The data of a page in an OptionsPageCollection: its ident, visibility and XML definition.
    /// </summary>
    public interface OptionsDataMixin
    {
        string Ident { get; }
        bool Visible { get; set; }
        XmlNode XmlNode { get; set; }
    }

    /// <summary>
    /// The option cell events a page is told of.
    /// </summary>
    public interface IOptionsDataGridCellEvents
    {
        void OptionCellCreated(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
        void OptionClicked(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
        void AfterOptionValueChanged(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
    }

    public interface IOptionsPageVisibility
    {
        void OptionsPageVisibilityChanged(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
    }

    /// <summary>
    /// Base of the control that shows options pages.
    /// </summary>
    public class OptionsPageControlBase : System.Windows.Forms.UserControl
    {
    }
}
