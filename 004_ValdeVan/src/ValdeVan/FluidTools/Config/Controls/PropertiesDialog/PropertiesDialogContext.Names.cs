using System;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    /// <summary>
    /// The context of the component properties dialog (PropertiesDialogContext) under the name the
    /// main window fills it by: the main window's services the dialog and its pages call. Members
    /// that are the context's own under another name forward to it; the others are callbacks the
    /// main window hands in.
    /// </summary>
    public class ComponentPropertiesContext : PropertiesDialogContext
    {
        /// <summary>The knowledge base (ToolKb).</summary>
        public FTKB _f132f_ { get => ToolKb; set => ToolKb = value; }

        /// <summary>The connection rules of the connector types (ConnectionGroups).</summary>
        public TelriBex.ConnectionRules _f401_ { get => ConnectionGroups; set => ConnectionGroups = value; }

        /// <summary>The open product databases.</summary>
        public AdoDb.LanguageDef[] ProductDatabases { get => OpenDatabases; set => OpenDatabases = value; }

        /// <summary>Shows a text in the status bar (SetStatusText).</summary>
        public SetStatusTextDelegate _f1c9f_ { get => SetStatusText; set => SetStatusText = value; }

        /// <summary>Brings the drawing window of a circuit to the front (SetCircuitViewCallBack).</summary>
        public Action<FTCircuit> ShowCircuit { get => SetCircuitViewCallBack; set => SetCircuitViewCallBack = value; }
        public Action<FTCircuit> OpenCircuit { get => ShowCircuit; set => ShowCircuit = value; }

        /// <summary>Opens the dialog of a line (OpenLineDlg).</summary>
        public Action<FTCircuit, FTLine> OpenLinePropsDlg { get => OpenLineDlg; set => OpenLineDlg = value; }

        /// <summary>Opens the dialog of a connector (OpenConnectorDlg).</summary>
        public Action<FTCircuit, FTConnector> _f1067_ { get => OpenConnectorDlg; set => OpenConnectorDlg = value; }

        /// <summary>The open projects (GetProjects).</summary>
        public Func<FTProject[]> _f1351_ { get => GetProjects; set => GetProjects = value; }

        /// <summary>Copies components to the clipboard, to be inserted (InsertComponents; MainFrame._f1d12_).</summary>
        public Action<FTCircuit, FTCircuit.ComponentList<FTComponent>, FTCircuit.DrawingLayer[], double, bool, bool, long> _f1d12_ { get => InsertComponents; set => InsertComponents = value; }

        /// <summary>Forgets a closed companion dialog of the main window.</summary>
        public Action<Form> CompanionDialogClosed { get; set; }

        /// <summary>Updates the views of a project after a change.</summary>
        public Action<FTProject> UpdateAutomaticData { get; set; }
        public Action<FTProject> CallRedrawLaters { get => UpdateAutomaticData; set => UpdateAutomaticData = value; }

        /// <summary>Shows a component in its drawing (go to the cross reference): the component, its circuit and the component it is shown for.</summary>
        public Action<FTComponent, FTCircuit, FTComponent> _f2dc_ { get; set; }

        /// <summary>Opens the notepad of a project node (HandleNotePad).</summary>
        public Action<FTProject, FTTreeNode, string, int, Form> _f1dd6_ { get => HandleNotePad; set => HandleNotePad = value; }

        /// <summary>Opens the options on a page to let the user update an option (AskForOptionsUpdate).</summary>
        public Func<Form, int, IOption, bool> _f1f0c_ { get => AskForOptionsUpdate; set => AskForOptionsUpdate = value; }

        /// <summary>Told when a component's attributes were edited.</summary>
        public Action<FTComponent> _f1fc2_ { get; set; }

        /// <summary>Asks for the DDE server setting.</summary>
        public Func<Form, bool> _f450_ { get; set; }
    }
}
