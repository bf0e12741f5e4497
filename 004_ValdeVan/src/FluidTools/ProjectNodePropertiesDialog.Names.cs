using System;
using System.Drawing;

namespace FluidTools
{
	/// <summary>
	/// Names the pieces of the properties dialog ProjectNodePropertiesDialog use for its members under another name: the main window
	/// (main_frame, as _f23f_ names it in the other dialogs) and the shared number format.
	/// </summary>
	public partial class ProjectNodePropertiesDialog
	{
		private MainFrame _f23f_ { get { return main_frame; } }
		private static IFormatProvider _f138_ { get { return GalriVia.SharedResources._f138_; } }

		/// <summary>
		/// The tab the dialog opens on (the callers name the page-size, frame, language, representation, page divider and
		/// drawing layers tabs; _e81_ is the project properties' general tab, _e82_ the default one).
		/// </summary>
		public enum DialogTab { _e82_, _e81_, TabPaperSize, TabDrawingFrame, TabLanguage, TabRepresentation, TabPageDivider, TabDesignationFormat, TabDrawingLayers }

		// The dialog's state and results under the names the obfuscated pieces (ProjectNodePropertiesDialog.PropertyBar.cs, MainFrame's callers)
		// use; ProjectNodePropertiesDialog.cs declares them under readable names in the same order (ReferenceFileName = _f29e7_,
		// TranslationFileName = _f29e8_, ..., Divider1Count = _f25ff_ ... Divider2CountMode = _f2603_).
		private GalriVia.AdoDb.LanguageDef[] _f11f2_ { get { return dlangs_inner; } }
		private ManageDataBase.ManageProductDataBase _f14f9_ { get { return product_db_dialog; } }
		private bool _f2a35_, _f2a36_, _f2a37_;

		/// <summary>Shows the layers' names in the layer choice (the default layers were just put in the layer table).</summary>
		private void _f24f2_(GalriVia.FTCircuit.DrawingLayerSet layers) { FillLayerComboBox(layers.Layers); }
	}
}
