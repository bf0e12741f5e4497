using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Templates;
using GalriVia;
using GalriVia.OS;
using WinBase = GalriVia.OS.WinBase;

namespace ValdeVan.FluidTools.Config.Controls
{
	/// <summary>
	/// A modal dialog to be able to inform the user about an exception.
	/// </summary>
	public partial class MessageDlg : System.Windows.Forms.Form
	{
        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="text">The dialog text.</param>
        /// <param name="caption">The dialog caption.</param>
        /// <param name="items">The text of the list items.</param>
        protected MessageDlg(string text, string caption, string[] items)
		{
            this.InitializeComponent();
            this.Text = caption;
            this.labelDescription.Text = text;
		    SharedResources.TranslateControls(this);

		    // Items are added after TranslateControls has run, so list texts are shown as given.
		    this.FillListBox(items);
		}

        /// <summary>
        /// Show a modal dialog without an owner window.
        /// </summary>
        /// <param name="text">The dialog text.</param>
        /// <param name="caption">The dialog caption.</param>
        /// <param name="items">The text of the list items.</param>
        /// <returns>Always OK.</returns>
        public static DialogResult Show(string text, string caption, string[] items)
        {
            // The constructor is protected, so these methods are the way to show the dialog.
            MessageDlg handlerDlg = new MessageDlg(text, caption, items);
            return handlerDlg.ShowDialog();
        }

        /// <summary>
        /// Show a modal dialog with an owner window.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        /// <param name="text">The dialog text.</param>
        /// <param name="caption">The dialog caption.</param>
        /// <param name="items">The text of the list items.</param>
        /// <returns>Always OK.</returns>
        public static DialogResult Show(IWin32Window owner, string text, string caption, string[] items)
        {
            MessageDlg handlerDlg = new MessageDlg(text, caption, items);
            // With StartPosition CenterParent the dialog is centred on the owner.
            return handlerDlg.ShowDialog(owner);
        }

        /// <summary>
        /// Fill the list box with the item texts.
        /// </summary>
        /// <param name="items">The list of the item texts.</param>
        private void FillListBox(string[] items)
        {
            // Null items leave the list empty, and each string becomes one list entry in order.
            if (items != null)
            {
                foreach (string item in items)
                {
                    this.listBox.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Handles the Load event of the dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MessageDlg_Load(object sender, EventArgs e)
        {
            //Set warning icon.
            this.pictureBox.Image = WinBase.LoadIconFromNativeStdIcon(SystemIcons.Warning).ToBitmap();
        }
	}
}
