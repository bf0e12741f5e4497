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
		public bool _f29e4_ { get { return AttributesChanged; } set { AttributesChanged = value; } }
		public bool _f29e5_ { get { return LayersChanged; } set { LayersChanged = value; } }
		public string _f29e6_ { get { return ResultFileName; } set { ResultFileName = value; } }
		private Color _f29ea_ { get { return default_back_color; } set { default_back_color = value; } }
		public bool _f29eb_ { get { return ApplyToChildren; } set { ApplyToChildren = value; } }
		public bool _f29ec_ { get { return ApplyToAll; } set { ApplyToAll = value; } }
		private bool _f29ed_ { get { return user_attributes_modified; } set { user_attributes_modified = value; } }
		private bool _f29f1_ { get { return layers_modified; } set { layers_modified = value; } }
		private GalriVia.AdoDb.LanguageDef[] _f11f2_ { get { return dlangs_inner; } }
		private ManageDataBase.ManageProductDataBase _f14f9_ { get { return product_db_dialog; } }
		private string _f2601_ { get { return Divider1Text; } set { Divider1Text = value; } }
		private bool _f11bb_ { get { return Divider1Visible; } set { Divider1Visible = value; } }
		private string _f2604_ { get { return Divider2Text; } set { Divider2Text = value; } }
		private bool _f11b8_ { get { return Divider2Visible; } set { Divider2Visible = value; } }
		private bool _f2605_ { get { return TextPagesChanged; } set { TextPagesChanged = value; } }
		private bool _f2a35_, _f2a36_, _f2a37_;

		/// <summary>Shows the layers' names in the layer choice (the default layers were just put in the layer table).</summary>
		private void _f24f2_(GalriVia.FTCircuit.DrawingLayerSet layers) { FillLayerComboBox(layers.Layers); }
	}
}
