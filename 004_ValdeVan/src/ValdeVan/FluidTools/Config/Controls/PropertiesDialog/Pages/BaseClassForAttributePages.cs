using System;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.OptionsPage;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
	/// <summary>
	/// Base class for property pages which contains user attributes/parameters.
	/// </summary>
	public abstract class BaseClassForAttributePages : ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPage
    {
        #region Class members.
        protected FTComponent _selectedComponent;
        protected readonly FTCircuit _circuit;
        protected readonly FTProject _project;
        protected readonly PropertiesDialogContext _context;        
        /// <summary>The edited component under the name the attribute pages use.</summary>
        protected FTComponent CircuitDataItem => _selectedComponent;
        protected readonly Action _updateQuickAccessControls;
        protected readonly Action<bool> _lockDialog;
        readonly Func<bool> _isDialogLocked;
        #endregion

        #region Public functions.
        protected BaseClassForAttributePages(string ident, FTComponent c, FTCircuit circ, FTProject prj, PropertiesDialogContext context, Action updateQuickAccessControls, Action<bool> lockDialog, Func<bool> isDialogLocked)
            : base(ident)
        {
            _selectedComponent = c;
            _circuit = circ;
            _project = prj;
            _context = context;
            _updateQuickAccessControls = updateQuickAccessControls;
            _lockDialog = lockDialog;
            _isDialogLocked = isDialogLocked;
        }
        #endregion

        #region Protected functions.

        protected void CheckClipBoard()
        {
            try
            {
                // Paste is not offered while the dialog is locked, and the toolbar state is left
                // unchanged.
                if ((_isDialogLocked != null) && _isDialogLocked())
                    return;

                var clipBoardContainsPasteableData = false;

                #region .. check if ClipBoard contains pasteable data ..

                // check for our own data format "FluidToolsAttributeData"
                if (Clipboard.ContainsData("FluidToolsAttributeData"))
                {
                    clipBoardContainsPasteableData = true;
                }

                // as a fallback also pasting TAB delimited text is supported, so 
                // provide workflow for
                // "copy a snippet of attribute table rows from excel into clipboard" -->
                // "paste contents of clipboard into FluidTools parameter tab"
                if (!clipBoardContainsPasteableData)
                {
                    // The tab-delimited text fallback lets rows copied from a spreadsheet be
                    // pasted.
                    if (Clipboard.ContainsText())
                    {
                        var s = Clipboard.GetText();

                        if (s.Length > 0)
                        {
                            clipBoardContainsPasteableData = true;

                            // Empty lines are skipped, so a trailing newline does not block paste.
                            var rowStrings = s.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (var item in rowStrings)
                            {
                                // Every row needs at least two tab-separated fields once leading
                                // tabs are removed. One bad row disables paste for the whole
                                // clipboard.
                                if (item.TrimStart('\t').Split('\t').Length < 2)
                                {
                                    clipBoardContainsPasteableData = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                #endregion

                UpdateToolStripButtonStates(clipBoardContainsPasteableData);
            }
            catch (Exception) { /* Don't react. */ }
        }

        /// <summary>
        /// Subclasses have to react on change of enable/disable state of possible paste actions
        /// (in the current context) and depending of if clipboard contains data to paste or not.
        /// This can be for example enabling/disabling a context menu item or a toolbar button...
        /// </summary>
        protected abstract void UpdateToolStripButtonStates(bool clipBoardContainsPastableData);

        #endregion
    }
}
