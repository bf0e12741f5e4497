using System;
using GalriVia;

namespace LabelCtrl
{
    public delegate void ActivateCallBackDelegate(bool do_lock);
    public delegate void UpdatePreviewBoxCallbackDelegate(FTComponent comp);
    public delegate void OpenCompPropsDelegate(FTCircuit circ, FTComponent comp);
    public delegate void SetCircuitViewCallBackDelegate(FTCircuit circ);
    public delegate void ButtonApply_ClickDelegate(object sender, EventArgs e);

    /// <summary>
    /// The label control under the names the connector and contact dialogs use.
    /// </summary>
    public class _c2a6_ : LabelCtrl
    {
        public long _f4cca_ { get { return ConnectorId; } set { ConnectorId = value; } }
        public long _f23d_ { get { return ComponentId; } set { ComponentId = value; } }
        public TelriBex.ConnectionRules _f2780_ { get { return domainTools; } set { domainTools = value; } }
        public ActivateCallBackDelegate _f2bd1_ { get { return ActivateCallBack; } set { ActivateCallBack = value; } }
        public OpenCompPropsDelegate _f4ccf_ { get { return OpenCompProps; } set { OpenCompProps = value; } }
        public SetCircuitViewCallBackDelegate _f4cd0_ { get { return SetCircuitViewCallBack; } set { SetCircuitViewCallBack = value; } }
        /// <summary>
        /// True when the Display box is checked, i.e. the linked connector is marked in the preview.
        /// </summary>
        public bool _f4cd1_ { get { return DisplayChecked; } }
        /// <summary>
        /// Whether the owner applies edits at once; the contact dialog clears it and applies on OK.
        /// </summary>
        public bool DirectApply { get; set; } = true;
        public void _f4cd6_(FTConnector con, string title) { ShowConnector(con, title); }
        public void _f4cdd_(FTComponent c, bool linkFlag, bool labelOption1, bool labelOption2) { ApplyLabel(c, linkFlag, labelOption1, labelOption2); }
    }

    /// <summary>
    /// The label control under the callback names of the component properties dialog.
    /// </summary>
    public class IOLabel : LabelCtrl
    {
        public ActivateCallBackDelegate activateCallBack { get { return ActivateCallBack; } set { ActivateCallBack = value; } }
        public UpdatePreviewBoxCallbackDelegate updatePreviewCallback { get { return UpdatePreviewBoxCallBack; } set { UpdatePreviewBoxCallBack = value; } }
        public OpenCompPropsDelegate openCompPropsCallback { get { return OpenCompProps; } set { OpenCompProps = value; } }
        public SetCircuitViewCallBackDelegate setCircuitViewCallback { get { return SetCircuitViewCallBack; } set { SetCircuitViewCallBack = value; } }
    }

    /// <summary>
    /// A label control for one connector of the assembly path; UpdateComponent writes the chosen
    /// connector link back to the component.
    /// </summary>
    public class ConnIdCtrl : LabelCtrl
    {
        public long conn_id { get { return ConnectorId; } set { ConnectorId = value; } }
        public long component_id { get { return ComponentId; } set { ComponentId = value; } }
        public object designation_options { get; set; }
        public void UpdateComponent(FTComponent comp) { ApplyLabel(comp, DisplayChecked, false, false); }
    }
}
