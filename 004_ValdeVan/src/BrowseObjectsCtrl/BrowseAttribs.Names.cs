namespace BrowseObjectsCtrl
{
    // The chosen object under the names the label control and the property dialogs use.
    public partial class BrowseAttribs
    {
        public long _f2d_ { get { return SelectedID; } set { SelectedID = value; } }
        public string _f2e_ { get { return SelectedName; } set { SelectedName = value; } }
        public long id { get { return SelectedID; } set { SelectedID = value; } }
        /// <summary>The selected attribute's name (SelectedName), under the name the text page reads.</summary>
        public string SelectedAttribute { get { return SelectedName; } set { SelectedName = value; } }
        public string text { get { return SelectedName; } set { SelectedName = value; } }
        public string attribName { get { return SelectedName; } set { SelectedName = value; } }
        public string description { get { return SelectedName; } set { SelectedName = value; } }
        public long idReference { get { return SelectedID; } set { SelectedID = value; } }

        // Names of the OPC variable selection: browsing a component's parameters.
        public bool BrowseMode { get { return BrowseOpcUa; } set { BrowseOpcUa = value; } }
        public string Attrib { get { return SelectedName; } }
        public long ComponentId { get { return SelectedID; } }
    }
}
