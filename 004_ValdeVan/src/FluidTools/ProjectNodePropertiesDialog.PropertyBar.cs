using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;
using GalriVia;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using Options = GalriVia.Options;

namespace FluidTools
{
	/// <summary>
	/// PropertyBar
	/// </summary>

	public partial class ProjectNodePropertiesDialog : Form
	{
		private void _f2a2f_( object sender, EventArgs e )
		{
			try
			{
				string format_str = "";

				if( this.circ != null )
				{
					// The field is cleared only while the format string is built and then
					// restored, so the checkbox changes the preview without changing the circuit.
					string backup = this.circ._f1293_;
					if( this._f2a8b_.Checked )
					{
						this.circ._f1293_ = null;
					}

					// If the call throws, the catch below skips the restore and the field stays
					// null.
					format_str = this.circ._f2f01_( this.prj );

					this.circ._f1293_ = backup;
				}

				else if( this.node != null )
				{
					string backup = this.node._f1293_;
					if( this._f2a8b_.Checked )
					{
						this.node._f1293_ = null;
					}

					format_str = this.node._f4352_();

					this.node._f1293_ = backup;
				}

				// The text box is disabled while the box is checked, because the preview then
				// shows a computed value that cannot be edited.
				this._fa03_.Text = format_str == null ? "" : ( format_str );
				this._fa03_.Enabled = !this._f2a8b_.Checked;
			}
			catch
			{
			}
		}


		private void _f9f6_( object sender, EventArgs e )
		{
			try
			{
				DesignationFormatControl.SetExampleValues( this._fa04_.Text, this._fa02_.Text, null, this._fa03_.Text, null );
			}
			catch
			{
			}
		}


		private void _f2a30_( object sender, EventArgs e )
		{
			try
			{
				// The project's top node is being edited here (no circuit, node without parent);
				// if the project reports the archive as impossible, the choice is undone and a
				// warning is shown.
				if( this.circ == null && node.Parent == null && this.checkBoxDoSaveProjectAsSingleFile.Checked && prj._f43a2_() )
				{
					this.checkBoxDoSaveProjectAsSingleFile.Checked = false;
					MessageBox.Show( SharedResources.TransProg( "~MessageWarningUnableToArchiveProject" ), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
				else
				{
					if( this.circ == null && node.Parent == null )
					{
						// Turning off the single-file option while encryption is on asks first;
						// Yes drops encryption, No ticks the single-file option again.
						if( !this.checkBoxDoSaveProjectAsSingleFile.Checked && this.checkBoxEnableEncryption.Checked )
						{
							if( MessageBox.Show( SharedResources.TransProg( "~QuestionSaveProjectUnencrypted" ), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.Yes )
							{
								this.checkBoxEnableEncryption.Checked = false;
							}
							else
							{
								this.checkBoxDoSaveProjectAsSingleFile.Checked = true;
							}
						}

						// If any circuit in the project has a password but the project is saved
						// neither encrypted nor as one file, the user is advised and taken to the
						// tab holding the encryption option.
						if( this.checkBoxDoSaveProjectAsSingleFile.Checked && !this.checkBoxEnableEncryption.Checked )
						{
							bool password_found = false;
							foreach( FTCircuit circuit in this.prj.circuit_tree )
							{
								if( circuit.password != null )
								{
									password_found = true;
									break;
								}
							}

							// The advice is shown only while the dialog flag is set, so loading
							// the dialog does not raise the message.
							if( password_found && this.user_attributes_modified )
							{
								MessageBox.Show( SharedResources.TransProg( "~MessageAdviceSaveProjectEncrypted" ), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
								this._f2a77_.SelectedTab = this.tabPageEncryption;
							}
						}
					}

					// These two controls are enabled opposite to each other and both follow the
					// single-file checkbox.
					this.labelNoteArchiveFiles.Enabled = this.checkBoxDoSaveProjectAsSingleFile.Checked;
					this.labelNoteEncryptProject.Enabled = !this.checkBoxDoSaveProjectAsSingleFile.Checked;
				}
			}
			catch
			{
			}
		}


		private void _f2a32_( object sender, EventArgs e )
		{
			try
			{
				// Encryption needs the project saved as one file; choosing it asks to switch that
				// on, and No turns encryption off again.
				if( this.circ == null && node.Parent == null && this.checkBoxEnableEncryption.Checked && !this.checkBoxDoSaveProjectAsSingleFile.Checked && this.user_attributes_modified )
				{
					if( MessageBox.Show( SharedResources.TransProg( "~QuestionSaveProjectAsSingleFile" ), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.Yes )
					{
						this.checkBoxDoSaveProjectAsSingleFile.Checked = true;
					}
					else
					{
						this.checkBoxEnableEncryption.Checked = false;
					}
				}

				this._f422_.Enabled = this.checkBoxEnableEncryption.Checked;
			}
			catch
			{
			}
		}


		private void _f24fb_( object sender, EventArgs e )
		{
			try
			{
				// The previous selection is kept as text because clearing the list drops the
				// selected item.
				string old_superior_symbol = this.comboBoxTranslationDatabase.Text;

				this.comboBoxTranslationDatabase.Items.Clear();

				string drawing_standard = this._f2537_.Text;

				try
				{
					AdoDb.LanguageDef[] symbols = SharedResources._f3430_( drawing_standard, this._f11f2_ );

					if( symbols != null )
					{
						foreach( AdoDb.LanguageDef symbol in symbols )
						{
							this.comboBoxTranslationDatabase.Items.Add( symbol );

							if( old_superior_symbol == symbol.ToString() )
							{
								this.comboBoxTranslationDatabase.SelectedItem = symbol;
							}
						}

						// When the old symbol is not in the new list, the first entry is chosen,
						// so a non-empty list always has a selection.
						if( this.comboBoxTranslationDatabase.SelectedIndex < 0 )
						{
							this.comboBoxTranslationDatabase.SelectedIndex = 0;
						}
					}
				}
				catch
				{
				}

				// The list is enabled only when the default option is unchecked and at least one
				// symbol was loaded.
				this.comboBoxTranslationDatabase.Enabled = !this.checkBoxInheritFromCircuit.Checked && this.comboBoxTranslationDatabase.Items.Count > 0;
			}
			catch
			{
			}
		}


		private void _f2a33_( object sender, DataGridViewCellCancelEventArgs e )
		{
			try
			{
				// Before editing, the cell shows its untranslated text saved in the Tag rather
				// than the translation.
				if( this._f2a72_.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null && this._f2a72_.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is string )
				{
					this._f2a72_.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = ( string )this._f2a72_.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
				}

				this.toolStripButtonShowTranslationTable.Enabled = this._f2a72_.Tag != null;

				// Copying is turned off while editing and turned on again when editing ends.
				this._f2a72_.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;

			}
			catch
			{
			}
		}


		/// <summary>
		/// Stores the cell's current text in its Tag and shows the translation from the grid's
		/// translation table, marking translated cells with the Info color.
		/// </summary>
		private void translate_cell( DataGridViewCell cell )
		{
			try
			{
				bool found_translation = false;

				// evtl. geändertes Übersetzen durch im Tag gesichert?
				if( cell.Tag == null )
				{
					// The first call stores the value as the original, so the string check below
					// holds for text cells.
					cell.Tag = cell.Value;
				}

				if( cell.Tag != null && cell.Tag is string )
				{
					// im Tag wird das originale Textfeld gesichert?!
					cell.Tag = cell.Value;

					if( this._f2a72_.Tag != null && this._f2a72_.Tag is SharedResources.LanguageTable )
					{
						SharedResources.LanguageTable translation_table = ( SharedResources.LanguageTable )this._f2a72_.Tag;

						if( translation_table != null )
						{
							string original = ( string )cell.Value;

							if( translation_table.id_texts.ContainsKey( original ) )
							{
								found_translation = true;
								// Only exact key matches are translated; if no key matches, the
								// original text stays.
								cell.Value = translation_table.id_texts[original];
							}
						}
					}
				}

				// alle Zellen in einen neuen Style verfrachten, da der alte sicher
				// noch vom alten Datengrid, das ausgeblendet wurde aus verloren!
				cell.Style = new DataGridViewCellStyle( cell.Style );
				if( found_translation )
				{
					cell.Style.BackColor = Color.FromKnownColor( KnownColor.Info );
				}
				else
				{
					cell.Style.BackColor = this._f2a72_.DefaultCellStyle.BackColor;
				}
			}
			catch
			{
			}
		}


		private void _f2a34_( object sender, DataGridViewCellEventArgs e )
		{
			try
			{
				if( e.RowIndex >= 0 && e.ColumnIndex >= 0 )
				{
					this.translate_cell( this._f2a72_.Rows[e.RowIndex].Cells[e.ColumnIndex] );
				}

				// The button is only enabled while a cell is being edited.
				this.toolStripButtonShowTranslationTable.Enabled = false;

				// damit das Kopieren mit STRG-C auch für mit farblich markierten Zellen transparent bleibt!
				this._f2a72_.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
			}
			catch
			{
			}
		}


		/// <summary>
		/// Copies the page numbering values held in the dialog fields into the controls and sets
		/// which of them are enabled.
		/// </summary>
		private void _f2a38_()
		{
			try
			{
				this.radioButtonAdoptFromDrawingFrame.Checked = this._f2a35_;
				// This option is always hidden, so it never counts as checked when enablement is
				// decided below.
				this.radioButtonAdoptFromCurrentPaths.Visible = false;
				this.radioButtonSetupManually.Checked = !this._f2a35_ && !this._f2a36_;

				// hier bei der Funktionsweise etwas anders... da die Seitennummerierung lokal is, muss der Wert auch
				// lokal im Dialog vorgehalten werden!

				this._f2611_.Value = ( decimal )this._f25ff_;

				// A mode other than these three leaves the list selection unchanged.
				if( this._f2600_ == GalriVia.PageDivisionData.DividerCountMode.Number )
				{
					this.comboBoxRowNumbering.SelectedIndex = 0;
				}
				else if( this._f2600_ == GalriVia.PageDivisionData.DividerCountMode.LetterUpper )
				{
					this.comboBoxRowNumbering.SelectedIndex = 1;
				}
				else if( this._f2600_ == GalriVia.PageDivisionData.DividerCountMode.LetterLower )
				{
					this.comboBoxRowNumbering.SelectedIndex = 2;
				}

				this.textBoxFirstRow.Text = this.Divider1Text;

				this.checkBoxRowsDescending.Checked = this.Divider1Visible;

				this._f2610_.Value = ( decimal )this._f2602_;

				if( this._f2603_ == GalriVia.PageDivisionData.DividerCountMode.Number )
				{
					this.comboBoxColumnNumbering.SelectedIndex = 0;
				}
				else if( this._f2603_ == GalriVia.PageDivisionData.DividerCountMode.LetterUpper )
				{
					this.comboBoxColumnNumbering.SelectedIndex = 1;
				}
				else if( this._f2603_ == GalriVia.PageDivisionData.DividerCountMode.LetterLower )
				{
					this.comboBoxColumnNumbering.SelectedIndex = 2;
				}

				this.textBoxFirstColumn.Text = this.Divider2Text;

				this.checkBoxColumnsDescending.Checked = this.Divider2Visible;

				this.checkBoxSkipLettersIandO.Checked = this._f2a37_;

				// Same enable rule as the checkbox handler below; both must be changed together.
				if( this.radioButtonAdoptFromDrawingFrame.Checked || this.radioButtonAdoptFromCurrentPaths.Checked )
				{
					this.groupBoxPageDividerColumns.Enabled = this.groupBoxPageDividerRows.Enabled = this._f2a97_.Enabled = this.checkBoxSkipLettersIandO.Enabled = false;
				}
				else
				{
					this.groupBoxPageDividerColumns.Enabled = this.groupBoxPageDividerRows.Enabled = this._f2a97_.Enabled = this.checkBoxSkipLettersIandO.Enabled = true;
				}
			}
			catch
			{
			}
		}


		private void comboBoxRowNumbering_SelectedIndexChanged( object sender, EventArgs e )
		{
			try
			{
				// Numbers allow up to 99 dividers and letters up to 26, the size of the alphabet.
				// The start value is reset only when the kind differs from the stored mode, so
				// switching back keeps the stored start value.
				if( this.comboBoxRowNumbering.SelectedIndex == 0 )
				{
					this._f2611_.Maximum = 99;
					if( this._f2600_ != GalriVia.PageDivisionData.DividerCountMode.Number )
					{
						this.textBoxFirstRow.Text = "1";
					}
				}
				else if( this.comboBoxRowNumbering.SelectedIndex == 1 )
				{
					this._f2611_.Maximum = 26;
					if( this._f2600_ != GalriVia.PageDivisionData.DividerCountMode.LetterUpper )
					{
						this.textBoxFirstRow.Text = "A";
					}
				}
				else
				{
					this._f2611_.Maximum = 26;
					if( this._f2600_ != GalriVia.PageDivisionData.DividerCountMode.LetterLower )
					{
						this.textBoxFirstRow.Text = "a";
					}
				}
			}
			catch
			{
			}
		}


		private void comboBoxColumnNumbering_SelectedIndexChanged( object sender, EventArgs e )
		{
			try
			{
				// Same rule as above, for the second divider.
				if( this.comboBoxColumnNumbering.SelectedIndex == 0 )
				{
					this._f2610_.Maximum = 99;

					if( this._f2603_ != GalriVia.PageDivisionData.DividerCountMode.Number )
					{
						this.textBoxFirstColumn.Text = "1";
					}
				}
				else if( this.comboBoxColumnNumbering.SelectedIndex == 1 )
				{
					this._f2610_.Maximum = 26;

					if( this._f2603_ != GalriVia.PageDivisionData.DividerCountMode.LetterUpper )
					{
						this.textBoxFirstColumn.Text = "A";
					}
				}
				else
				{
					this._f2610_.Maximum = 26;

					if( this._f2603_ != GalriVia.PageDivisionData.DividerCountMode.LetterLower )
					{
						this.textBoxFirstColumn.Text = "a";
					}
				}
			}
			catch
			{
			}
		}


		private void _f2a39_( object sender, EventArgs e )
		{
			try
			{
				if( this.radioButtonAdoptFromDrawingFrame.Checked || this.radioButtonAdoptFromCurrentPaths.Checked )
				{
					this.groupBoxPageDividerColumns.Enabled = this.groupBoxPageDividerRows.Enabled = this._f2a97_.Enabled = this.checkBoxSkipLettersIandO.Enabled = false;
				}
				else
				{
					this.groupBoxPageDividerColumns.Enabled = this.groupBoxPageDividerRows.Enabled = this._f2a97_.Enabled = this.checkBoxSkipLettersIandO.Enabled = true;
				}
			}

			catch
			{
			}
		}


		/// <summary>
		/// Hilfsfunktion, um aus einem bestehenden Schaltplan die aktuellen Seiteninformationen zu entnehmen
		/// und im Dialog vorzugeben (es macht u.U. wenig Sinn nur die Info auf allen Seiten zu sehen
		/// und diese erst auf die lokale Seite umzustellen - wir wollen direkt die lokal gültigen Werte sehen!
		/// </summary>
		private void _f260e_( object sender, EventArgs e )
		{
			try
			{
				// Only a copy of the circuit is given the current page data, so the live circuit
				// is not changed when the values are read.
				this.TextPagesChanged = true; // Flag, dass Schaltplan Seiteneinteilung exisitert

				GalriVia.FTCircuit circuit_copy = new GalriVia.FTCircuit( null );
				circuit_copy._f2edb_.ResetScaleValues( circ._f26b1_.WidthPx, circ._f26b1_.HeightPx, circ._f26b1_.landscape );

				this._f25ff_ = circuit_copy._f2edb_.vDesc.Length;
				this._f2600_ = GalriVia.PageDivisionData.DetectMode( circuit_copy._f2edb_.vDesc );
				// Index 0 is the first divider label, used as the start value; an empty array
				// throws and the catch leaves the dialog unchanged.
				this.Divider1Text = circuit_copy._f2edb_.vDesc[0];
				this.Divider1Visible = circuit_copy._f2edb_.VDescDescending;

				this._f2602_ = circuit_copy._f2edb_.hDesc.Length;
				this._f2603_ = GalriVia.PageDivisionData.DetectMode( circuit_copy._f2edb_.hDesc );
				this.Divider2Text = circuit_copy._f2edb_.hDesc[0];
				this.Divider2Visible = circuit_copy._f2edb_.HDescDescending;

				this._f2a37_ = circuit_copy._f2edb_._f2a37_;

				this._f2a38_();
			}
			catch
			{
			}
		}


		private void toolStripButtonShowTranslationTable_Click( object sender, EventArgs e )
		{
			try
			{
				SharedResources.LanguageTable found_translation = null;
				SharedResources.TranslationIdList found_translation_2 = null;

				if( this._f2a72_.Tag is SharedResources.LanguageTable )
				{
					found_translation = ( SharedResources.LanguageTable )this._f2a72_.Tag;
				}
				else if( this._f2a72_.Tag is SharedResources.TranslationIdList )
				{
					found_translation_2 = ( SharedResources.TranslationIdList )this._f2a72_.Tag;
				}

				// The table is always fetched again for the current circuit or node, so one taken
				// from the grid Tag is replaced; the second kind of table is used only when this
				// lookup returns null.
				if( this.circ != null )
				{
					found_translation = SharedResources.GetTranslationTable( this.circ, this.prj );
				}
				else
				{
					found_translation = SharedResources.GetTranslationTable( this.node, this.prj );
				}

				if( found_translation != null )
				{
					this._f2a72_.Tag = found_translation;
				}

				if( found_translation != null )
				{
					// The superior symbol in the dialog's list, if any, takes precedence over the
					// symbol stored on the circuit or node.
					string superior_symbol = this.circ != null ? this.circ._f2efb_( this.prj ) : this.node._f4349_();
					if( this.comboBoxTranslationDatabase.Text != null )
					{
						if( this.comboBoxTranslationDatabase.SelectedItem != null && this.comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef )
						{
							superior_symbol = ( ( AdoDb.LanguageDef )this.comboBoxTranslationDatabase.SelectedItem ).name_id;
						}
						else
						{
							superior_symbol = this.comboBoxTranslationDatabase.Text;
						}
					}

					FTSearchListCtrl.SearchListDialog dialog = new FTSearchListCtrl.SearchListDialog( found_translation, superior_symbol, this._f14f9_ );
					if( dialog.ShowDialog() == DialogResult.OK )
					{
						if( !string.IsNullOrEmpty( dialog.str ) && this._f2a72_.EditingControl != null )
						{
							// The chosen text goes into the cell editor, so it is committed by the
							// normal end of the edit.
							this._f2a72_.EditingControl.Text = dialog.str;
						}
					}
				}

				else if( found_translation_2 != null )
				{
					FTSearchListCtrl.SearchListDialog dialog_2 = new FTSearchListCtrl.SearchListDialog( found_translation_2, this._f14f9_, null );
					if( dialog_2.ShowDialog() == DialogResult.OK )
					{
						if( !string.IsNullOrEmpty( dialog_2.str ) && this._f2a72_.EditingControl != null )
						{
							try
							{
								this._f2a72_.EditingControl.Text = dialog_2.str;
							}
							catch
							{
							}
						}
					}

					// The dialog can change the table itself, so the document is marked as changed
					// even when the dialog was cancelled.
					if( dialog_2._f52d2_ )
					{
						this._f23f_.SetChangedFlag();
					}
				}
			}
			catch
			{
			}
		}


		private void _f2a3a_( DataGridView grid )
		{
			try
			{
				foreach( DataGridViewRow row in grid.Rows )
				{
					foreach( DataGridViewCell cell in row.Cells )
					{
						// Restores each editable cell's original text from its Tag and translates
						// it again with the grid's current table.
						if( !cell.ReadOnly && cell.Tag != null && cell.Tag is string )
						{
							cell.Value = ( string )cell.Tag;

							this.translate_cell( cell );
						}
					}
				}
			}
			catch
			{
			}
		}

		private void comboBoxTranslationDatabase_SelectedIndexChanged( object sender, EventArgs e )
		{
			try
			{
				string drawing_standard = this._f2537_.Text;
				string superior_symbol = this.comboBoxTranslationDatabase.Text;

				if( this.comboBoxTranslationDatabase.SelectedItem != null && this.comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef )
				{
					superior_symbol = ( ( AdoDb.LanguageDef )this.comboBoxTranslationDatabase.SelectedItem ).name_id;
				}

				// Suche im Kontext dieses FTCircuit Docs / Projekts!
				string file_name = ( this.circ != null && !string.IsNullOrEmpty( this.circ.file_name ) ) ? this.circ.file_name : this.node.file_name;

				if( this.prj != null && this.prj.circuit_tree != null )
				{
					file_name = this.prj.file_name;
				}

				// The symbol-specific table comes first and the standard-only table is the
				// fallback; if both are null the Tag keeps its earlier table.
				SharedResources.LanguageTable found_translation = SharedResources.GetTranslationTable( drawing_standard, superior_symbol, file_name );
				if( found_translation != null )
				{
					this._f2a72_.Tag = found_translation;
				}
				else
				{
					SharedResources.TranslationIdList found_translation_2 = SharedResources.GetTranslationIdList( drawing_standard, file_name );
					if( found_translation_2 != null )
					{
						this._f2a72_.Tag = found_translation_2;
					}
				}

				this._f2a3a_( this._f2a72_ );
			}

			catch
			{
				this._f2a72_.Tag = null;
			}
		}


		private void comboBoxTranslationDatabase_EnabledChanged( object sender, EventArgs e )
		{
			try
			{
				// With no superior symbol available, translation is turned off and the cells go
				// back to their original text.
				if( !this.comboBoxTranslationDatabase.Enabled && string.IsNullOrEmpty( this.comboBoxTranslationDatabase.Text ) )
				{
					this._f2a72_.Tag = null;

					this._f2a3a_( this._f2a72_ );
				}
			}
			catch
			{
				this._f2a72_.Tag = null;
			}
		}


		private void _f2a3e_( object sender, EventArgs e )
		{
			try
			{
				bool enabled = true;

				if( this._f2aa1_.Checked )
				{
					enabled = false;
				}

				this._f2a85_.Enabled = enabled;
				this._f2a87_.Enabled = enabled;
				this._f2a88_.Enabled = enabled;
				this._f2a86_.Enabled = enabled;

				this._f274_.Enabled = enabled;

				// These two also need the option checked, so they stay off when the option is
				// cleared.
				this._f2a83_.Enabled = enabled && this._f2a86_.Checked;
				this._f2a84_.Enabled = enabled && this._f2a86_.Checked;
			}
			catch
			{
			}

		}


		private void _f2a40_( object sender, EventArgs e )
		{

		}


		private void _f2a41_( object sender, EventArgs e )
		{

		}


		private void _f2a42_( object sender, EventArgs e )
		{

		}


		private void _f2a43_( object sender, EventArgs e )
		{

		}


		private void buttonReloadFile_Click( object sender, EventArgs e )
		{
			this.AttributesChanged = true; // wir starten einen bewußten Klick- bzw. Tastatureingabevorgang
		}


		private void _f2a46_( object sender, EventArgs e )
		{
			try
			{
				this._f2a8a_.Checked = false;
				// The designation format is rebuilt from the stored option values and shown, with
				// the override cleared.
				DesignationFormat format = new DesignationFormat( this._f23f_._f1aa9_._f22f5_, this._f23f_._f1aa9_._f22f6_, this._f23f_._f1aa9_._f22f7_, this._f23f_._f1aa9_._f404_, this._f23f_._f1aa9_._f405_, this._f23f_._f1aa9_._f235a_, this._f23f_._f1aa9_._f235b_, this._f23f_._f1aa9_._f25d4_ );
				DesignationFormatControl.SetFormat( format, false );

				this._f2ad8_.Checked = false;
				this.checkBoxVerboseVariable.Checked = Options.FTOptions.VerboseDesignationVariableFormat.Value;
			}
			catch
			{
			}

		}


		private void _f2a47_( object sender, EventArgs e )
		{
			if( this.checkBoxDoSaveProjectAsSingleFile.Enabled )
			{
				// Only changed while enabled, so a locked archive choice is not overwritten with
				// the default.
				this.checkBoxDoSaveProjectAsSingleFile.Checked = this._f23f_._f1aa9_._f2322_;
			}
		}


		private void _f2a48_( object sender, EventArgs e )
		{

		}


		private void _f2a49_( object sender, EventArgs e )
		{

		}


		private void _f2a4a_( object sender, EventArgs e )
		{
			try
			{
				bool item_in_list = false;
				// Selects the default entries from the options in three independent lists; each
				// list falls back to no selection, so one failure does not stop the others.
				foreach( AdoDb.LanguageDef item in this._f2673_.Items )
				{
					if( item.ident == this._f23f_._f1aa9_._f22fb_ )
					{
						this.checkBoxInheritFromCircuit.Checked = false;
						this._f2673_.SelectedItem = item;
						item_in_list = true;
						break;
					}
				}

				if( !item_in_list )
				{
					this._f2673_.SelectedIndex = -1;
				}
			}
			catch
			{
				this._f2673_.SelectedIndex = -1;
			}

			try
			{
				bool item_in_list = false;
				if( !string.IsNullOrEmpty( this._f23f_._f1aa9_._f22fd_ ) )
				{
					foreach( string standard in this._f2537_.Items )
					{
						// Drawing standards are compared without regard to case.
						if( standard.ToUpper() == this._f23f_._f1aa9_._f22fd_.ToUpper() )
						{
							this.checkBoxInheritFromCircuit.Checked = false;
							this._f2537_.SelectedItem = standard;
							item_in_list = true;
							break;
						}
					}
				}

				if( !item_in_list )
				{
					this._f2537_.SelectedIndex = -1;
				}
			}
			catch
			{
				this._f2537_.SelectedIndex = -1;
			}

			try
			{
				bool item_in_list = false;
				foreach( AdoDb.LanguageDef item in this.comboBoxTranslationDatabase.Items )
				{
					if( item.name_id == this._f23f_._f1aa9_._f22fc_ )
					{
						this.checkBoxInheritFromCircuit.Checked = false;
						this.comboBoxTranslationDatabase.SelectedItem = item;
						item_in_list = true;
						break;
					}
				}

				if( !item_in_list )
				{
					this.comboBoxTranslationDatabase.SelectedIndex = -1;
				}
			}
			catch
			{
				this.comboBoxTranslationDatabase.SelectedIndex = -1;
			}
		}


		private void _f2a4b_( object sender, EventArgs e )
		{
			try
			{
				this._f2a92_.Checked = false;
				this._f2a93_._f998_( this._f23f_._f1aa9_._f22f9_, this._f23f_._f1aa9_._f2585_ );
			}
			catch
			{
			}
		}


		private void _f2a4c_( object sender, EventArgs e )
		{

		}


		private void _f2a4d_( object sender, EventArgs e )
		{

		}


		private void _f2a4e_( object sender, EventArgs e )
		{
			try
			{
				// These handlers store the dialog value back as the program option default.
				this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e75_, Options.FTOptions.ReferenceFormatString );
			}
			catch
			{
			}
		}


		private void _f2a4f_( object sender, EventArgs e )
		{
			try
			{
				this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e80_, Options.FTOptions.DesignationFormatStringUserDefined );
			}
			catch
			{
			}
		}


		private void _f2a50_( object sender, EventArgs e )
		{
			this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e73_, Options.FTOptions.LanguageProgram );
		}


		private void _f2a51_( object sender, EventArgs e )
		{
			this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e79_, Options.FTOptions.SimIdealLines );
		}


		private void _f2a52_( object sender, EventArgs e )
		{
			this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e7a_, Options.FTOptions.SimGrafcetMode );
		}


		private void _f2a53_( object sender, EventArgs e )
		{
			this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e71_, Options.FTOptions.SaveNewProjectAsSingleFile );
		}


		private void _f2a54_( object sender, EventArgs e )
		{
			this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e7c_, Options.FTOptions.PhysicalEnvironmentAmbientTemp );
		}


		private void _f2a55_( object sender, EventArgs e )
		{
			this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e7d_, Options.FTOptions.PhysicalFluidBulkModSim );
		}

		private void _f2a56_( object sender, EventArgs e )
		{
		}


		/// <summary>
		/// Shows the translated text in the text box and keeps the original in the Tag, so leaving
		/// the field can restore it.
		/// </summary>
		private void _f2a57_()
		{
			try
			{
				// Suche im Kontext dieses FTCircuit Docs / Projekts!
				SharedResources.LanguageTable found_translation = null;

				if( this.circ != null )
				{
					found_translation = SharedResources.GetTranslationTable( this.circ, this.prj );
				}
				else
				{
					found_translation = SharedResources.GetTranslationTable( this.node, this.prj );
				}

				string original = this.textBoxDescription.Text;

				if( found_translation != null )
				{
					// Projects with this flag translate through the project context; otherwise
					// only an exact table key is translated.
					if( this.prj != null && this.prj._f4381_ )
					{
						original = GalriVia.FTTreeNode.TranslateNodeText( this.prj, this.textBoxDescription.Text, found_translation );
					}
					else if( found_translation.id_texts.ContainsKey( this.textBoxDescription.Text ) )
					{
						original = found_translation.id_texts[this.textBoxDescription.Text];
					}
				}
				
				if( original != this.textBoxDescription.Text )
				{
					this.textBoxDescription.Tag = this.textBoxDescription.Text;
					// das Setzen des Textfeldes soll den gesicherten Text im Tag nicht
					// überschreiben

					this.layers_modified = true;
					this.textBoxDescription.Text = original;
					this.layers_modified = false;

					// The original back color is kept so it can be restored when the original text
					// returns.
					this.default_back_color = this.textBoxDescription.BackColor;
					this.textBoxDescription.BackColor = Color.FromKnownColor( KnownColor.Info );
				}
			}
			catch
			{
			}
		}


		private void textBoxDescription_Enter( object sender, EventArgs e )
		{
			try
			{
				if( this.textBoxDescription.Tag is string )
				{
					this.textBoxDescription.Text = ( string )this.textBoxDescription.Tag;
					this.textBoxDescription.BackColor = this.default_back_color;
				}
			}
			catch
			{
			}
		}


		private void textBoxDescription_Leave( object sender, EventArgs e )
		{
			this._f2a57_();
		}


		private void textBoxDescription_TextChanged( object sender, System.EventArgs e )
		{
			try
			{
				// Only typing by the user, while the box has focus, updates the saved original
				// text.
				if( !this.layers_modified && this.textBoxDescription.Focused )
				{
					this.textBoxDescription.Tag = this.textBoxDescription.Text;
				}
			}

			catch
			{
			}
		}


		private void _f8ca_( object sender, System.EventArgs e )
		{
			if( this.circ != null )
			{
				try
				{
					PagePropertiesDialog dialog = new PagePropertiesDialog( this.circ, null );
					if( dialog.ShowDialog( this ) == DialogResult.OK )
					{
						// After the dialog is confirmed, the circuit is updated, flagged and
						// marked changed; a cancelled dialog changes nothing.
						this.circ._f2e58_();
						this.circ._f2f49_ = true;
						this.circ.SetChangedFlag();
					}
				}
				catch
				{
				}
			}
		}


		private void _f2a5b_( object sender, EventArgs e )
		{
			try
			{
				bool std_enabled = !this._f2ab4_.Checked;

				this._f19ba_.Enabled = std_enabled;
				this.groupBoxDefaultLayer.Enabled = std_enabled;
				this.groupBoxOnInsertObjects.Enabled = std_enabled;
				this.checkBoxDisplayHiddenObjectsInPartsLists.Enabled = std_enabled;
			}
			catch
			{
			}
		}


		private void _f2a5c_( object sender, EventArgs e )
		{
			try
			{
				this._f2ab4_.Checked = false;

				// A clone is used so that showing the default layers does not change the stored
				// options.
				FTCircuit.DrawingLayerSet layers_copy = this._f23f_._f1aa9_._f2584_.Clone();

				layers_copy.useLayerColors = false;

				this._f19ba_.Layers = layers_copy.Layers;

				// ggf layerabhängige Anzeige und Farben auf den Optionen aktualisieren...
				this._f24f2_( layers_copy );
			}
			catch
			{
			}
		}


		private void _f2a5d_( object sender, EventArgs e )
		{
			try
			{
				this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e81_, Options.FTOptions.DrawingLayers );
			}
			catch
			{
			}
		}


		private void _f2a5e_( object sender, EventArgs e )
		{
			try
			{
				this._f23f_._f1f0c_( this._f23f_, ProgramOptionsDialog.OptionsTab._e70_, Options.FTOptions.ShowLineJump );
			}
			catch
			{
			}

		}


		private void _f2a5f_( object sender, EventArgs e )
		{
			try
			{
				this._f2abb_.Checked = false;
				this.checkBoxViewDisplayLineJump.Checked = Options.FTOptions.ShowLineJump.Value;

				// The attribute line options exist only for the project's top node.
				if( circ == null && node != null && node.Parent == null )
				{
					this.checkBoxAllowMultiAttributeTextLines.Checked = Options.FTOptions.OptionAllowMultiAttributeTextLines.Value;
					this._f2aca_.Text = Options.FTOptions.LineTokenDelimiter.Value;
				}
			}
			catch
			{
			}
		}


		private void _f2a60_( object sender, EventArgs e )
		{
			bool enabled = !this._f2abb_.Checked;

			this.checkBoxViewDisplayLineJump.Enabled = enabled;
		}


		private void _f2a61_( object sender, EventArgs e )
		{

		}


		private void _f2a62_( object sender, EventArgs e )
		{
			try
			{
				this.textBoxDescription.Focus();
				if( this.textBoxDescription.Text.Length > 0 )
				{
					this.textBoxDescription.SelectionLength = 0;
					this.textBoxDescription.SelectionStart = this.textBoxDescription.Text.Length;
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Adds attribute ids, or names when there is no id, leaving out internal attributes and
		/// names the program texts have no translation for; the set removes duplicates.
		/// </summary>
		private void _f1233_( List<FTComponent.ComponentAttribute> obj_attribs, HashSet<string> attribs )
		{
			try
			{
				if( obj_attribs != null && obj_attribs.Count > 0 )
				{
					foreach( FTComponent.ComponentAttribute attrib in obj_attribs )
					{
						if( !string.IsNullOrEmpty( attrib.name )
							&& attrib.name != FTConst.CableBundleDesignation              // ID (alt!)
							&& !attrib.name.StartsWith( FTConst.NameValueSeparator )  // PLT ID und PLT Description
							&& attrib.name != FTConst.PotentialTarget              // fluid flag
							&& attrib.name != FTConst.PotentialDesignation              // spice flag
							&& !SharedResources.TransProg( attrib.name ).StartsWith( "~" )
						)
						{
							string name = !string.IsNullOrEmpty( attrib.id ) ? attrib.id : attrib.name;
							attribs.Add( name );
						}
					}
				}

			}
			catch
			{
			}
		}


		/// <summary>
		/// Gathers attributes from a component and from the lines on its connectors; user and DKI
		/// attributes go into separate sets.
		/// </summary>
		private void _f1233_( FTComponent c, HashSet<string> AllUserAttribs, HashSet<string> AllDKIAttribs )
		{
			try
			{
				_f1233_( c.UserAttributes, AllUserAttribs );

				if( c.DKI != null )
				{
					_f1233_( c.DKI.Attributes, AllDKIAttribs );
				}

				foreach( FTConnector connector in c.GetAllConnectors() )
				{
					if( connector.line != null )
					{
						_f1233_( connector.line.UserAttributes, AllUserAttribs );

						if( connector.line.DKI != null )
						{
							_f1233_( connector.line.DKI.Attributes, AllDKIAttribs );
						}
					}

				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Ermittlung aller sich sich hartkodiert in den Komponenten befindlichen Attribute (also nicht als
		/// AutoAttibute Symbol sondern als fester Text usw) + Ermittlung der AutoText-Attribute Attribute, die
		/// durch Symbolik in diesem schaltplan gefunden und verwendet wurden.
		/// </summary>
		/// <param name="_f2dda_">Anzeigemodus, der für die Suche der Attributsymbole vorübergehend gesetzt wird.</param>
		public void _f19_( bool _f2dda_ )
		{
			try
			{
				// The cache is cleared so that attribute display is worked out again from the
				// current circuit.
				FTComponent.TerminatorGroupCache.Clear();

				HashSet<string> AllUserAttribs = new HashSet<string>();
				HashSet<string> AllDKIAttribs = new HashSet<string>();

				Dictionary<string, FTCircuit.AutoAttributeDisplay> TopLevelComponents = new Dictionary<string, FTCircuit.AutoAttributeDisplay>();
				Dictionary<string, FTCircuit.AutoAttributeDisplay> SubLevelComponents = new Dictionary<string, FTCircuit.AutoAttributeDisplay>();

				foreach( FTCircuit.AutoAttributeDisplay attrib in FTCircuit.AutoAttributeDisplay.GetDefaults() )
				{
					if( attrib.IsUserAttribute )
					{
						AllUserAttribs.Add( attrib._f2e_ );
					}
					else
					{
						AllDKIAttribs.Add( attrib._f2e_ );
					}
				}


				if( this.circ != null )
				{
					// The display mode is changed only for this search and restored straight
					// afterwards, so the circuit keeps its own setting.
					bool old_mode = this.circ._f2dda_;

					this.circ._f2dda_ = _f2dda_;
					List<FTCircuit.AutoAttributeDisplay> found = this.circ.FindCircuitAutoAttributeDisplay( this.prj );
					this.circ._f2dda_ = old_mode;

					// war der Modus ursprünglich gesetzt, werden die gefundenen Symbole übernommen
					if( old_mode )
					{
						// Found symbols are stored only when the mode was already on; when the
						// mode was off the search result is dropped after use.
						this.circ._f2dd9_ = new List<FTCircuit.AutoAttributeDisplay>( found );
					}


					if( found != null && found.Count > 0 )
					{
						foreach( FTCircuit.AutoAttributeDisplay symbol in found )
						{
							if( symbol != null )
							{
								if( symbol.IsUserAttribute )
								{
									AllUserAttribs.Add( symbol._f2e_ );
									TopLevelComponents[symbol._f2e_] = symbol.Clone();
								}
								else
								{
									AllDKIAttribs.Add( symbol._f2e_ );
									SubLevelComponents[symbol._f2e_] = symbol.Clone();
								}
							}
						}
					}

					foreach( FTComponent c in this.circ.Components )
					{
						// Only placed components on layer 1 or higher, not cables, count.
						if( c._f35a6_  // im Schaltplan platziert
							&& c.GraphProps.layer >= 1
							&& c.ClassType != FTObject.ObjectType.Cable )
						{
							_f1233_( c, AllUserAttribs, AllDKIAttribs );
						}
					}
				}
				else if( this.node != null )
				{
					bool old_mode = this.node._f2dda_;

					this.node._f2dda_ = _f2dda_;
					List<FTCircuit.AutoAttributeDisplay> found = this.node.FindNodeAutoAttributeDisplay();
					this.node._f2dda_ = old_mode;

					// war der Modus ursprünglich gesetzt, werden die gefundenen Symbole übernommen
					if( old_mode )
					{
						this.node._f2dd9_ = new List<FTCircuit.AutoAttributeDisplay>( found );
					}

					if( found != null && found.Count > 0 )
					{
						foreach( FTCircuit.AutoAttributeDisplay symbol in found )
						{
							if( symbol.IsUserAttribute )
							{
								AllUserAttribs.Add( symbol._f2e_ );
								TopLevelComponents[symbol._f2e_] = symbol.Clone();
							}
							else
							{
								AllDKIAttribs.Add( symbol._f2e_ );
								SubLevelComponents[symbol._f2e_] = symbol.Clone();
							}
						}
					}
				}

				// auch für die weiteren Schaltpläne im Projekt die Symbole suchen?
				if( this.prj != null )
				{
					foreach( FTCircuit cx in this.prj.circuit_tree )
					{
						// Other circuits are searched for plain attributes only; circuits with
						// this flag set are skipped.
						if( cx != this.circ && !cx._f2daf_ )
						{
							foreach( FTComponent c in cx.Components )
							{
								if( c._f35a6_  // im Schaltplan platziert
									&& c.GraphProps.layer >= 1
									&& c.ClassType != FTObject.ObjectType.Cable )
								{
									_f1233_( c, AllUserAttribs, AllDKIAttribs );
								}
							}
						}
					}
				}

				{
					List<FTCircuit.AutoAttributeDisplay> AllDisplayedAttribs = new List<FTCircuit.AutoAttributeDisplay>();

					foreach( string str in AllDKIAttribs )
					{
						FTCircuit.AutoAttributeDisplay entry = new FTCircuit.AutoAttributeDisplay( str, false );

						// ist das Attribut ein relevantes SubLevel Symbol?
						FTCircuit.AutoAttributeDisplay existing;
						if( SubLevelComponents.TryGetValue( str, out existing ) )
						{
							// ja, dann darf auch nur dieses in der Liste erscheinen!
							if( !existing.IsUserAttribute )
							{
								// A found symbol takes the place of a plain entry only when its
								// level matches the list it belongs to.
								entry = existing;
							}
						}

						AllDisplayedAttribs.Add( entry );
					}

					// wir gehen davon aus, daß aber alle UserAttribs sowieso sichtbare Symbole für Top Level Komponenten sind
					foreach( string str in AllUserAttribs )
					{
						FTCircuit.AutoAttributeDisplay entry = new FTCircuit.AutoAttributeDisplay( str, true );

						// ist das Symbol ein relevantes TopLevel Symbol?
						FTCircuit.AutoAttributeDisplay existing;
						if( TopLevelComponents.TryGetValue( str, out existing ) )
						{
							// ja, dann darf auch nur dieses in der Liste erscheinen!
							if( existing.IsUserAttribute )
							{
								entry = existing;
							}
						}

						AllDisplayedAttribs.Add( entry );
					}

					// DKI attributes come first and user attributes follow; within each group the
					// set decides the order.
					this._f2ac0_._f16_ = AllDisplayedAttribs.ToArray();
				}
			}
			catch
			{
			}
		}


		private void _f2a64_( object sender, EventArgs e )
		{
			try
			{
				this._f2ac0_.ReadOnly = this._f2abd_.Checked;

				this._f2abf_.Enabled = !this._f2abd_.Checked;

				// The checkbox also sets the display mode for this search, so the list is built
				// again whenever it changes.
				this._f19_( this._f2abd_.Checked );
			}
			catch
			{
			}
		}
	}
}
