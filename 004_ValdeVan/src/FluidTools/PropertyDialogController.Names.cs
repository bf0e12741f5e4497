namespace FluidTools
{
	/// <summary>
	/// The property dialog's controller under the name the dialog uses for its default font name (font dialog,
	/// chosen font and default font name are declared in that order).
	/// </summary>
	partial class PropertyDialogController
	{
		public string _f1268_ { get { return FontNameDefault; } set { FontNameDefault = value; } }
	}
}
