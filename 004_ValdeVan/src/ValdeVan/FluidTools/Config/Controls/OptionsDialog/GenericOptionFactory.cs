/*
 * Builds an options dialog page for one option by passing its identifier, the option, its
 * collection and the dialog control to a Page constructor.
 */
namespace ValdeVan.FluidTools.Config.Controls.OptionsDialog {

	public class GenericOptionFactory {

		/// <summary>
		/// Being virtual, derived factories can override this and return a different Page for the
		/// same four arguments.
		/// </summary>
		public virtual Base.OptionsPage.Page Create( string ident, ValdeVan.FluidTools.Config.Base.Options.IOption option, ValdeVan.FluidTools.Config.Base.Options.OptionsCollection options, Base.OptionsPage.OptionsDialogControl optionsDialogControl ) {
			return new Base.OptionsPage.Page( ident, option, options, optionsDialogControl );
		}
	}
}
