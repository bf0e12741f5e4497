namespace BrowseObjectsCtrl
{
    // The chosen object under the names the label control and the property dialogs use.
    public partial class BrowseAttribs
    {
        public long _f2d_ { get { return SelectedID; } set { SelectedID = value; } }
        public string _f2e_ { get { return SelectedName; } set { SelectedName = value; } }
        public string _f30_ { get { return SelectedValue; } set { SelectedValue = value; } }
        public long id { get { return SelectedID; } set { SelectedID = value; } }
        public string text { get { return SelectedName; } set { SelectedName = value; } }
        public string attribName { get { return SelectedName; } set { SelectedName = value; } }
    }
}
