using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The state update the windows call after each change (_f1aeb_): the toggles' check marks and the ribbon's states.
	/// With update_context_menu (the drawing's context menu calls it so before it opens) the active drawing's context menu
	/// items are enabled from the check-only forms of the commands they start (EnableMenuItems takes one flag per item).
	/// </summary>
	public partial class MainFrame
	{
		public void _f1aeb_(bool update_context_menu)
		{
			try
			{
				// The toggles' menu items and tool bar buttons show the modes their handlers flip (MainFrame.EditCommands.cs reads
				// them back); the ribbon then takes the state of the menu items it maps (RibbonMenuMapping).
				MenuItemEnableScale.Checked = ToolStripButtonEnableScale.Checked = _f1a98_;
				MenuItemEnableRotate.Checked = ToolStripButtonEnableRotate.Checked = _f1a99_;
				MenuItemEditPolyline.Checked = ToolStripButtonEditPolyLine.Checked = _f1a9a_;
				MenuItemEditList.Checked = toolStripButtonEditList.Checked = _f1a9b_;
				MenuItemConnectAutomatically.Checked = ToolStripButtonConnectAutomatically.Checked = _f1aa9_._f259e_;
				toolStripButtonApplyDefaultLineAttribs.Checked = FTCircuit.TemplateLine != null && FTCircuit.HasTemplateLine;
				MenuItemProtectConnectorTexts.Checked = _f1aa9_._f257f_;
				MenuItemNewDESIGStandard.Checked = _f1a49_.Checked = GalriVia.Options.FTOptions.ReferenceDesignationEN81346_2.Value;
				toolStripButtonSnapGrid.Checked = _f1aa9_._f230a_;
				toolStripButtonSnapEndPoint.Checked = _f1aa9_._f230b_;
				toolStripButtonSnapMidPoint.Checked = _f1aa9_._f230c_;
				toolStripButtonSnapCenter.Checked = _f1aa9_._f230d_;
				toolStripButtonSnapIntersection.Checked = _f1aa9_._f230e_;
				toolStripButtonSnapConnector.Checked = _f1aa9_._f230f_;
				FTCircuit active = _f1aca_ != null ? _f1aca_._fdac_ : null;
				if (active != null)
				{
					MenuItemShowGrid.Checked = _f1aca_._fe45_;
					MenuItemShowPageBorders.Checked = _f1aca_._fe44_;
					MenuItemShowRulers.Checked = _f1aca_._fe46_;
					MenuItemShowPageDividers.Checked = _f1aca_._fe47_;
					MenuItemDisplaySwitchingElementsTable.Checked = active._f2db2_;
				}
				// The undo and redo lists, whose first entry Undo and Redo take (MainFrame.UndoAndClipboard.cs): the active drawing's
				// steps, the next one first, each named by the level ActionUndo_Click reads; with none the command is off.
				ToolStripSplitButtonUndo.DropDownItems.Clear();
				ToolStripSplitButtonRedo.DropDownItems.Clear();
				var undo = new System.Collections.Generic.Dictionary<long, FTCircuit.UndoOperation>();
				var redo = new System.Collections.Generic.Dictionary<long, FTCircuit.UndoOperation>();
				if (active != null && !active._f14_)
				{
					active.CollectUndoOperations(undo, 25);
					active.CollectRedoOperations(redo, 0, 25);
				}
				foreach (long step in undo.Keys.OrderByDescending(k => k))
					ToolStripSplitButtonUndo.DropDownItems.Add(new ToolStripMenuItem(active.GetUndoOperationText(undo[step].level)) { Name = undo[step].level.ToString() });
				foreach (long step in redo.Keys.OrderBy(k => k))
					ToolStripSplitButtonRedo.DropDownItems.Add(new ToolStripMenuItem(active.GetUndoOperationText(redo[step].level)) { Name = redo[step].level.ToString() });
				MenuItemUndo.Enabled = ToolStripSplitButtonUndo.Enabled = undo.Count > 0;
				MenuItemRedo.Enabled = ToolStripSplitButtonRedo.Enabled = redo.Count > 0;
				UpdateRibbonMenusCheckStateInTime(_f1a54_);
				if (!update_context_menu || _f1aca_ == null || _f1aca_._fdac_ == null)
					return;
				DrawingView view = _f1aca_;
				FTCircuit circ = view._fdac_;
				// As the release of the drawing checks it: a flagged drawing takes no edits.
				bool editable = !circ._f14_ && (circ._f26b1_.pageFormat & _f34b1_.WBT_NOEDIT) == 0;
				bool selected = circ.HasSelection();
				int components = circ.GetSelectedComponents().Count;
				bool paste = editable && (_f1a9e_ != null || Clipboard.ContainsText() || Clipboard.ContainsImage() || Clipboard.ContainsData(DataFormats.MetafilePict));
				var connectors = circ.GetSelectedConnectors();
				view.EnableMenuItems(selected, selected && editable, paste,
					editable && view.GroupSelectedObjects(true, false, false), editable && view.UngroupSelectedObjects(true, false),
					editable && view.GroupSelectedObjects(true, true, true),
					selected && editable, components > 1 && editable, selected && editable, selected,
					false, components == 1, editable && connectors != null && connectors.Count > 0, false,
					editable && SplitObjects(true), editable && ConfigureValveTerminal(true), editable && CombineSymbolGroups(true),
					editable && view.AnchorSelectedTexts(true, true), editable && view.AnchorSelectedTexts(false, true), editable && view.SetParentObject(true),
					editable && view.EditSecondarySymbolMapping(true), editable && view.EditParentSymbolMapping(true), editable && view.EditSubSymbolMapping(true),
					editable && view._f1106_(true), false);
			}
			catch { }
		}
	}
}
