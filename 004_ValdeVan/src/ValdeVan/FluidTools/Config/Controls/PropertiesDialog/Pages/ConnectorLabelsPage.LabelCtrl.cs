using GalriVia;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public partial class ConnectorLabelsPage
    {
        private string _helpchapter { get => _f5a33_; set => _f5a33_ = value; }

        /// <summary>
        /// The label control of one connector (LabelCtrl.LabelCtrl) under the names this page uses.
        /// </summary>
        private class LabelCtrl : global::LabelCtrl.LabelCtrl
        {
            /// <summary>The connector shown; below 1 while the control is free.</summary>
            public long ParentControlID { get => ConnectorId; set => ConnectorId = value; }
            /// <summary>The ID of the edited component in its circuit.</summary>
            public long OriginalComponentId { get => ComponentId; set => ComponentId = value; }
            public TelriBex.ConnectionRules ConnectionGroups { get => domainTools; set => domainTools = value; }
            public global::LabelCtrl.ActivateCallBackDelegate ActivateDelegate { get => ActivateCallBack; set => ActivateCallBack = value; }
            public global::LabelCtrl.UpdatePreviewBoxCallbackDelegate UpdatePreviewBoxCallback { get => UpdatePreviewBoxCallBack; set => UpdatePreviewBoxCallBack = value; }
            public global::LabelCtrl.OpenCompPropsDelegate OpenCompPropsDelegate { get => OpenCompProps; set => OpenCompProps = value; }

            /// <summary>Shows the connector's label, titled with the fixed designation when one is given.</summary>
            public void AddConnector(FTConnector connector, string designation) { ShowConnector(connector, designation); }
            public void setComponentLabels(FTComponent c) { UpdateLinkState(c); }
            public void ApplyTo(FTComponent c, bool suppressInherited, bool showName, bool showSign) { ApplyLabel(c, suppressInherited, showName, showSign); }
        }
    }
}
