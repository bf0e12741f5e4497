using GalriVia;

namespace PartsListCtrl
{
    // The callbacks the host hands to the parts list control (PartsListControl), in the form the control calls them.

    /// <summary>Opens the parts list settings; comp is the parts list object, or null for the circuit's own list.</summary>
    public delegate void PartsListPropsCallBackDelegate(FTCircuit.PartsListConfiguration dpl, PartsListControl ctrl, FTCircuit circ, FTComponent comp);

    /// <summary>Exports the parts list of the circuit.</summary>
    public delegate void PartsListExportCallBackDelegate(PartsListControl ctrl, FTCircuit circ);

    /// <summary>Redraws the views of the circuit.</summary>
    public delegate void RefreshCallBackDelegate(FTCircuit circ, bool force_refresh);

    /// <summary>Brings the view of the circuit to the front.</summary>
    public delegate void SetCircuitViewCallBackDelegate(FTCircuit circ);

    /// <summary>Updates the host's menu state.</summary>
    public delegate void UpdateMenuCallBackDelegate();

    /// <summary>Marks the project as changed.</summary>
    public delegate void SetChangedFlagCallBackDelegate();

    /// <summary>Rebuilds every parts list of the circuit's project.</summary>
    public delegate void ResetAllPartsListsDelegate(FTCircuit circ, bool force_refresh);

    /// <summary>Shows the component a cross reference cell points at.</summary>
    public delegate void GotoCrossReferenceCompDelegate(FTComponent comp);

    /// <summary>Adds the attributes a shopping basket needs to the parts list columns.</summary>
    public delegate void AddRequiredShoppingBasketAttribsCallBackDelegate(PartsListControl ctrl, FTComponent comp, FTCircuit circ);
}
