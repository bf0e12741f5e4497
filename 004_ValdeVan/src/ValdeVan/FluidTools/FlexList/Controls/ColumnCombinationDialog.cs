/*
 * A dialog that gives combined columns a heading and chooses between a combine function and
 * concatenation with a delimiter; the delimiter box is active only for concatenation. The heading
 * box shows the untranslated ColumnHeading while it has focus and the translated text otherwise.
 * The heading is stored back when focus leaves the box.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Controls
{
	public partial class ColumnCombinationDialog : Form
	{
		#region ---------------------------------- Fields ----------------------------------
		/// <summary>
		/// The text box's background color taken right after construction, restored whenever the
		/// shown heading equals the untranslated one.
		/// </summary>
		private Color defaultTextBoxBackgroundColor;
		#endregion





		#region ---------------------------------- Properties ----------------------------------
		/// <summary>
		/// The untranslated heading. Edits in the text box reach this property only when the box
		/// loses focus.
		/// </summary>
		public string ColumnHeading
		{ get; set; }

		public string ColumnDelimiter
		{
			get { return(delimiterBox.Text); }
			set { delimiterBox.Text = value; }
		}

		/// <summary>The text put between the combined columns (ColumnDelimiter), under the name the column selection uses.</summary>
		public string Separator
		{
			get { return ColumnDelimiter; }
			set { ColumnDelimiter = value; }
		}

		/// <summary>
		/// Computed from the radio buttons when read; optionCombine is checked initially, so the
		/// default is CombineFunction.
		/// </summary>
		public FlexListView.CombinationMethod CombinationMethod
		{
			get
			{
				if(optionCombine.Checked == true)
					return(FlexListView.CombinationMethod.CombineFunction);

				// Else ConcatenationWithSeparator
				return(FlexListView.CombinationMethod.ConcatenationWithSeparator);
			}
		}

		public IContentTranslator Translator
		{ get; set; }
		#endregion





		#region ---------------------------- Construction / Destruction ----------------------------
		public ColumnCombinationDialog()
		{
			InitializeComponent();
			this.DoubleBuffered = true;

			// Replace the default handling of the help button
			GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_Click));
			GalriVia.SharedResources.TranslateControls(this);

			// Captured after the shared resources have been applied, so it is the color the dialog
			// actually starts with.
			defaultTextBoxBackgroundColor = textBoxHeader.BackColor;
		}
		#endregion





		#region -------------------------------- UI events --------------------------------
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				GalriVia.SharedResources.OpenHelp(this, "rpt-details-column-selection");
			}
			catch(Exception)
			{
			}
		}

		
		private void optionConcat_CheckedChanged(object sender, EventArgs e)
		{
			if(optionConcat.Checked == true)
			{
				labelDelimiterLabel.Enabled = true;
				delimiterBox.Enabled = true;
			}
			else
			{
				labelDelimiterLabel.Enabled = false;
				delimiterBox.Enabled = false;
			}
		}

		
		/// <summary>
		/// Swaps the translated display text for the raw heading, so the user edits the stored
		/// value rather than its translation.
		/// </summary>
		private void textBoxHeader_Enter(object sender, EventArgs e)
		{
			textBoxHeader.Text = ColumnHeading;
		}


		private void textBoxHeader_Leave(object sender, EventArgs e)
		{
			ColumnHeading = textBoxHeader.Text;
			UpdateColumnHeaderTextboxStyle();
		}


		private void ColumnCombinationDialog_Load(object sender, EventArgs e)
		{
			UpdateColumnHeaderTextboxStyle();
		}


		/// <summary>
		/// Clicking the form's background moves focus away from the heading box, which triggers
		/// Leave and stores the edited heading.
		/// </summary>
		private void ColumnCombinationDialog_MouseClick(object sender, MouseEventArgs e)
		{
			if(textBoxHeader.Focused)
			{
				buttonCancel.Focus();
			}
		}


		/// <summary>
		/// Shows the heading, translated when a translator is set. The Info background marks a
		/// heading whose shown text differs from the stored one; with no translator both are the
		/// same, and the default color is used.
		/// </summary>
		public void UpdateColumnHeaderTextboxStyle()
		{
			if(Translator != null)
			{
				textBoxHeader.Text = Translator.Translate(ColumnHeading);
			}
			else
			{
				textBoxHeader.Text = ColumnHeading;
			}

			if(string.Equals(ColumnHeading, textBoxHeader.Text, StringComparison.Ordinal) == false)
			{
				textBoxHeader.BackColor = Color.FromKnownColor(KnownColor.Info);
			}
			else
			{
				textBoxHeader.BackColor = defaultTextBoxBackgroundColor;
			}
		}
		#endregion
	}
}
