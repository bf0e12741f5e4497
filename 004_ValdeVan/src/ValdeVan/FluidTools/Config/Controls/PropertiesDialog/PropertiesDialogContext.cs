using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
	/// <summary>
	/// Groups the shared data links and callbacks that property dialogs use. No member has a
	/// default or is checked here, so each stays null until whoever builds the context sets it.
	/// </summary>
	public class PropertiesDialogContext
	{
		//Connections
		public string AppName { get; set; }
		/// <summary>
		/// These are plain references; this class never disposes or closes them.
		/// </summary>
		public FTKB ToolKb { get; set; }
		public TelriBex.DomainDataController DomainDataCtrl { get; set; }
		public AdoDb.LanguageDef[] OpenDatabases { get; set; }

		public ManageDataBase.ManageProductDataBase ProductDatabase { get; set; }
		/// <summary>The connection rules of the connector types (TelriBex): which connector types link to which.</summary>
		public TelriBex.ConnectionRules ConnectionGroups { get; set; }

		//Callbacks
		public Action SetChangedFlag { get; set; }
		public SetStatusTextDelegate SetStatusText { get; set; }
		public Action<FTCircuit> SubmitTrace { get; set; }
		public Action<FTCircuit, FTComponent> OpenCompPropsDlg { get; set; }
		public Action<FTCircuit, FTLine> OpenLineDlg { get; set; }
		public Action<FTCircuit, FTConnector> OpenConnectorDlg { get; set; }
		public Action<FTCircuit.ComponentList<FTComponent>, PointD[], double, bool, bool, long> RedrawString { get; set; }
		/// <summary>Brings the drawing window of a circuit to the front.</summary>
		public Action<FTCircuit> SetCircuitViewCallBack { get; set; }
		/// <summary>Copies components (with their circuit, layers, scale, linked/extended flags and source circuit id) to the clipboard, to be inserted.</summary>
		public Action<FTCircuit, FTCircuit.ComponentList<FTComponent>, FTCircuit.DrawingLayer[], double, bool, bool, long> InsertComponents { get; set; }
		public Func<FTProject[]> GetProjects { get; set; }
		public Func<FTProject[]> GetOpenProjects { get => GetProjects; set => GetProjects = value; }
		public Action<Form> SwitchToWorkspace { get; set; }
		public Action<FTCircuit, bool> InvalidateAllViews { get; set; }
		public Action<FTProject> NewCircuitAdded { get; set; }
		public Action<FTComponent, FTCircuit, FTComponent> NewComponentAdded { get; set; }
		public Action<FTProject, FTTreeNode, string, int, Form> HandleNotePad { get; set; }
		public Action<FTCircuit, int, string, Form> OpenCircuitProps { get; set; }
		public Func<Form, int, IOption, bool> AskForOptionsUpdate { get; set; }
		public Action<FTComponent> OnComponentFlagChanged { get; set; }
		public Func<Form, bool> OnPreviewToolKbFormSubmit { get; set; }
	}
}
