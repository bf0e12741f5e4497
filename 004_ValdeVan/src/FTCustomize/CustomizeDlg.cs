using System.IO;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;

namespace FTCustomize
{
    /// <summary>
    /// The customize dialog of the options (MainFrame._f1f02_): the option pages read from the page definition
    /// stream, shown for the options handed in. OK writes the edited values back into that collection.
    /// </summary>
    public class CustomizeDlg : ValdeVan.FluidTools.Config.Controls.OptionsDialog.OptionsDialog
    {
        private readonly OptionsCollection target;

        public CustomizeDlg(Stream stream, OptionsCollection options)
            : base(options, OptionsPageCollection.ReadFromStream(stream), null)
        {
            target = options;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                target.ApplyNewValues(Options);
            base.OnFormClosed(e);
        }
    }
}
