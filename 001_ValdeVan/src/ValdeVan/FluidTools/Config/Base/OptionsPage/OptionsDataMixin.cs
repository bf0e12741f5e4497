using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// The data of a page in an OptionsPageCollection: its ident, visibility and XML definition.
    /// </summary>
    public interface OptionsDataMixin : IOptionsDataGridCellEvents
    {
        string Ident { get; }
        string DisplayName { get; }
        bool Visible { get; set; }
        XmlNode XmlNode { get; set; }
        string HelpLinkRef { get; }

        /// <summary>
        /// The XML definition of the page (XmlNode).
        /// </summary>
        XmlNode PageDefinition { get; }
    }

    /// <summary>
    /// The option cell events a page is told of.
    /// </summary>
    public interface IOptionsDataGridCellEvents
    {
        void OptionCellCreated(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
        void OptionClicked(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
        void AfterOptionValueChanged(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
        void BeforeOptionCellRemoved(object sender, EventDataTypes.OptionsDataGridCellEventArgs eventArgs);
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
        /// <summary>
        /// The cell that shows the option with the given ident; the base shows none.
        /// </summary>
        public virtual object GetOptionCell(string ident)
        {
            return null;
        }

        /// <summary>
        /// Shows the current option values again; the base has nothing to show.
        /// </summary>
        public virtual void UpdateOptionsView()
        {
        }

        public virtual void UpdateOptionsView(string cellIdent)
        {
        }

        public virtual void UpdateOptionsView(System.Collections.Generic.List<string> cellIdentList)
        {
        }
    }
}
