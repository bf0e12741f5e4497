using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools
{
	/// <summary>
	/// The handlers of the page / folder / project properties dialog that its designer (ProjectNodePropertiesDialog.Designer.cs) attaches and no
	/// piece holds: the load (the controls filled from the circuit or tree node, the inverse of what OK (_f92_) writes
	/// back), the inherit switches, browse / pick / copy-from-options buttons of the pages, and the names the pieces use
	/// for members ProjectNodePropertiesDialog.cs declares under readable names.
	/// </summary>
	public partial class ProjectNodePropertiesDialog
	{


		/// <summary>The paper sizes of the standard-size list in its order (width x height; mm for A5..A0, inch for the rest).</summary>
		private static readonly double[,] StandardPaperSizes = {
			{ 148, 210 }, { 210, 297 }, { 297, 420 }, { 420, 594 }, { 594, 841 }, { 841, 1189 },
			{ 8.5, 11 }, { 8.5, 14 }, { 11, 17 }, { 17, 22 }, { 22, 34 }, { 34, 44 } };

		/// <summary>
		/// Writes the layer page into the given layer settings (OK calls it for the circuit's or node's layers): the layer
		/// table, the layer new objects are placed on, whether objects keep their layer and whether the layers are inherited.
		/// </summary>
		private void _f24f1_(FTCircuit.DrawingLayerSet layers)
		{
			try
			{
				if (layers == null) return;
				FTCircuit.DrawingLayer[] table = _f19ba_.Layers;
				if (table != null)
				{
					for (int i = 0; i < table.Length && i < layers.Layers.Length; i++)
						layers.Layers[i] = table[i];
				}
				// Combo index k stands for layer k+1 (FillLayerComboBox leaves layer 0 out).
				if (_f19b3_.SelectedIndex >= 0)
					layers.currentLayer = _f19b3_.SelectedIndex + 1;
				layers._f2e4b_ = radioButtonPreserveObjectLayer.Checked;
				layers.useLayerColors = _f2ab4_.Checked;
				layers.modified = true;
				LayersChanged = true;
			}
			catch
			{
			}
		}

		/// <summary>Form load: fills every page from the edited circuit or tree node and opens the requested tab.</summary>
		private void _f2a0e_(object sender, EventArgs e)
		{
			user_attributes_modified = false;
			if (circ == null && node == null) return;
			bool is_project_root = circ == null && node != null && node.Parent == null;
			FrameData pdata = circ != null ? circ.drawing_frame : node.drawing_frame;
			// Each page is filled on its own, so a page that fails leaves the others filled.
			try
			{

				// general: description, page number, file
				if (circ != null)
				{
					textBoxDescription.Text = circ.description ?? "";
					textBoxPageNumber.Text = circ._f2e30_ ?? "";
					textBoxFileName.Text = circ.file_name ?? "";
				}
				else
				{
					textBoxDescription.Text = node.text ?? "";
					textBoxPageNumber.Visible = _f2a95_.Visible = false;
					textBoxFileName.Text = prj != null && is_project_root ? (prj.file_name ?? "") : "";
					textBoxFileName.Enabled = buttonBrowse.Enabled = false;
				}
				default_back_color = textBoxDescription.BackColor;

			}
			catch
			{
			}
			try
			{
				// attributes: the element's own, then those of the tree nodes above it
				_f2a72_.Rows.Clear();
				_f126a_(circ, node, null, new Dictionary<string, bool>());

			}
			catch
			{
			}
			try
			{
				// drawing frame
				textBoxDrawingFrameFile.Text = pdata != null ? (pdata.file_name ?? "") : "";
				_f2a75_.Checked = pdata != null && pdata.inherit;
				_f2a13_(this, EventArgs.Empty);

			}
			catch
			{
			}
			try
			{
				// language, translation table, custom language
				_f2673_.Items.Clear();
				if (_f11f2_ != null)
				{
					foreach (AdoDb.LanguageDef lang in _f11f2_)
					{
						_f2673_.Items.Add(lang);
						if (lang.ident == (circ != null ? circ._f22fb_ : node._f22fb_))
							_f2673_.SelectedItem = lang;
					}
				}
				_f2537_.Items.Clear();
				if (trans_files_inner != null)
				{
					string table = circ != null ? circ._f22fd_ : node._f22fd_;
					foreach (string file in trans_files_inner)
					{
						_f2537_.Items.Add(file);
						if (table != null && string.Equals(file, table, StringComparison.OrdinalIgnoreCase))
							_f2537_.SelectedItem = file;
					}
				}
				string custom = circ != null ? circ._f22fc_ : node._f22fc_;
				foreach (object item in comboBoxTranslationDatabase.Items)
				{
					if (item is AdoDb.LanguageDef && ((AdoDb.LanguageDef)item).name_id == custom)
					{
						comboBoxTranslationDatabase.SelectedItem = item;
						break;
					}
				}
				// No own language settings means they come from above.
				checkBoxInheritFromCircuit.Checked = (circ != null ? circ._f22fb_ : node._f22fb_) == null && custom == null && (circ != null ? circ._f22fd_ : node._f22fd_) == null && !is_project_root;
				checkBoxInheritFromCircuit_CheckedChanged(this, EventArgs.Empty);

			}
			catch
			{
			}
			try
			{
				// designation format
				if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
				{
					DesignationFormat format = circ != null ? circ.designation_format : node.designation_format;
					// An inherited format shows the nearest node's own, else the user's defaults (as the model resolves it).
					if (format != null && format.inherit)
					{
						FTTreeNode owner = FindReferenceOwnerNode(circ != null ? node : node.Parent);
						format = owner != null ? owner.designation_format : new DesignationFormat(true);
					}
					if (format != null)
						DesignationFormatControl.SetFormat(format, false);
					_f2a8a_.Checked = (circ != null ? circ.designation_format : node.designation_format).inherit && !is_project_root;
					_f2a8d_.Checked = (circ != null ? circ._f1292_ : node._f1292_) == null;
					_f2a8c_.Checked = (circ != null ? circ._f1294_ : node._f1294_) == null;
					_f2a8b_.Checked = (circ != null ? circ._f1293_ : node._f1293_) == null;
					_fa04_.Text = (circ != null ? circ._f1292_ : node._f1292_) ?? "";
					_fa02_.Text = (circ != null ? circ._f1294_ : node._f1294_) ?? "";
					_fa03_.Text = (circ != null ? circ._f1293_ : node._f1293_) ?? "";
					_f2ad8_.Checked = circ != null ? circ._f2dd0_ : node._f2dd0_;
					checkBoxVerboseVariable.Checked = circ != null ? circ._f2dd1_ : node._f2dd1_;
					_f2a14_(this, EventArgs.Empty);
					_f2a2c_(this, EventArgs.Empty);
					_f2a2e_(this, EventArgs.Empty);
					_f2a2f_(this, EventArgs.Empty);
					_f2a71_(this, EventArgs.Empty);
				}
				else
				{
					RemoveTabPage(tabPagePageDesignation);
				}

			}
			catch
			{
			}
			try
			{
				// cross references
				if (SharedResources._f3369_(SharedResources._f3363_.CrossReferences))
				{
					_f2a93_._f998_(circ != null ? circ._f22f9_ : node._f22f9_, circ != null ? circ._f2585_ : node._f2585_);
					_f2a92_.Checked = (circ != null ? circ._f2dcf_ : node._f2dcf_) && !is_project_root;
					InheritReferenceCheckBox_CheckedChanged(this, EventArgs.Empty);
				}
				else
				{
					RemoveTabPage(tabPagePageReferences);
				}

			}
			catch
			{
			}
			try
			{
				// drawing layers
				FTCircuit.DrawingLayerSet layers = circ != null ? circ.DrawingLayers : node.DrawingLayers;
				if (layers != null)
				{
					FillLayerComboBox(_f19ba_.Layers);
					if (layers.currentLayer >= 1 && layers.currentLayer - 1 < _f19b3_.Items.Count)
						_f19b3_.SelectedIndex = layers.currentLayer - 1;
					radioButtonPreserveObjectLayer.Checked = layers._f2e4b_;
					radioButtonPlaceObjectsOnDefaultLayer.Checked = !layers._f2e4b_;
					_f2ab4_.Checked = layers.useLayerColors;
					radioButtonPlaceObjectsOnDefaultLayer_CheckedChanged(this, EventArgs.Empty);
				}

			}
			catch
			{
			}
			try
			{
				// representation: line jumps, several attributes in one text line
				_f2abb_.Checked = circ != null ? circ._f2ee7_ : node._f2ee7_;
				checkBoxViewDisplayLineJump.Checked = (int)(circ != null ? circ._f2ee6_ : node._f2ee6_) != 0;
				_f2a60_(this, EventArgs.Empty);
				if (is_project_root && prj != null)
				{
					checkBoxAllowMultiAttributeTextLines.Checked = prj._f4381_;
					_f2aca_.Text = prj._f4380_.ToString();
				}
				else
				{
					checkBoxAllowMultiAttributeTextLines.Enabled = _f2aca_.Enabled = false;
				}
				checkBoxAllowMultiAttributeTextLines_CheckedChanged(this, EventArgs.Empty);

			}
			catch
			{
			}
			try
			{
				// attributes shown automatically
				_f2abd_.Checked = circ != null ? circ._f2dda_ : node._f2dda_;
				_f2a64_(this, EventArgs.Empty);

			}
			catch
			{
			}
			try
			{
				// project archive, only for the project itself
				if (is_project_root && prj != null)
				{
					checkBoxDoSaveProjectAsSingleFile.Checked = prj._f1e63_;
					_f2a30_(this, EventArgs.Empty);
				}
				else
				{
					RemoveTabPage(tabPageFileArchiving);
				}

			}
			catch
			{
			}
			try
			{
				// encryption
				if (SharedResources._f3369_(SharedResources._f3363_.Encryption))
				{
					string password = circ != null ? circ.password : node.password;
					checkBoxEnableEncryption.Checked = password != null;
					_f422_.Text = password ?? "";
					_f2a32_(this, EventArgs.Empty);
				}
				else
				{
					RemoveTabPage(tabPageEncryption);
				}

			}
			catch
			{
			}
			try
			{
				// basic unit length
				if (SharedResources._f3369_(SharedResources._f3363_.BasicUnitLength))
				{
					_f2aa1_.Checked = circ != null ? circ._f2eeb_ : node._f2eeb_;
					ShowBasicUnitLength(circ != null ? circ._f2eea_ : node._f2eea_, circ != null ? circ.basic_unit : node.basic_unit);
					_f2a3e_(this, EventArgs.Empty);
				}
				else
				{
					RemoveTabPage(tabPageBasicUnitLength);
				}

			}
			catch
			{
			}
			try
			{
				if (circ != null)
				{
					// paper size and orientation
					PageSettings paper = circ._f26b1_;
					radioButtonPaperOrientationLandscape.Checked = paper.landscape;
					radioButtonPaperOrientationPortrait.Checked = !paper.landscape;
					checkBoxAdoptFromDrawingFrame.Checked = paper.foldingMarks;
					int standard = -1;
					for (int i = 0; i < StandardPaperSizes.GetLength(0); i++)
					{
						FTUnitLength unit = i < 6 ? FTUnitLength.Unit_mm : FTUnitLength.Unit_in;
						if (paper.unit == unit && Math.Abs(paper._f1da9_ - StandardPaperSizes[i, 0]) < 1e-6 && Math.Abs(paper._f34b3_ - StandardPaperSizes[i, 1]) < 1e-6)
							standard = i;
					}
					_f3a1_.SelectedIndex = paper.unit == FTUnitLength.Unit_cm ? 1 : (paper.unit == FTUnitLength.Unit_in ? 2 : 0);
					_f1890_.Text = paper._f1da9_.ToString(_f138_);
					_f188f_.Text = paper._f34b3_.ToString(_f138_);
					_f1892_.SelectedIndex = standard >= 0 ? standard : 1;
					radioButtonStandardSize.Checked = standard >= 0;
					radioButtonUserDefinedSize.Checked = standard < 0;
					radioButtonUserDefinedSize_CheckedChanged(this, EventArgs.Empty);

					// page dividers
					if (SharedResources._f3369_(SharedResources._f3363_.PageDivider))
					{
						PageDivisionData division = circ._f2edb_;
						_f2a35_ = division.divisionMode == PageDivisionData.DivisionMode._ecf_;
						_f2a36_ = division.divisionMode == PageDivisionData.DivisionMode._ed0_;
						_f25ff_ = division.vDesc != null ? division.vDesc.Length : 0;
						_f2600_ = division.vDesc != null && division.vDesc.Length > 0 ? PageDivisionData.DetectMode(division.vDesc) : PageDivisionData.DividerCountMode.Number;
						Divider1Text = division.vDesc != null && division.vDesc.Length > 0 ? division.vDesc[0] : "1";
						Divider1Visible = division.VDescDescending;
						_f2602_ = division.hDesc != null ? division.hDesc.Length : 0;
						_f2603_ = division.hDesc != null && division.hDesc.Length > 0 ? PageDivisionData.DetectMode(division.hDesc) : PageDivisionData.DividerCountMode.Number;
						Divider2Text = division.hDesc != null && division.hDesc.Length > 0 ? division.hDesc[0] : "A";
						Divider2Visible = division.HDescDescending;
						_f2a37_ = division._f2a37_;
						_f2a38_();
					}
					else
					{
						RemoveTabPage(tabPagePageDividerProps);
					}
				}
				else
				{
					RemoveTabPage(tabPageDrawingSize);
					RemoveTabPage(tabPagePageDividerProps);
				}

			}
			catch
			{
			}
			try
			{
				// the simulation pages belong to the simulation program
				if (!SharedResources._f3369_(SharedResources._f3363_.Simulation))
				{
					RemoveTabPage(tabPageOptionsSimulation);
					RemoveTabPage(tabPagePageOptionsGrafcet);
					RemoveTabPage(tabPagePhysicalEnvironmentParameters);
					RemoveTabPage(tabPageFluidProperties);
				}

				_f17f2_(this, EventArgs.Empty);

			}
			catch
			{
			}
			try
			{
				// the requested page
				TabPage page = null;
				switch (tab)
				{
					case DialogTab.TabPaperSize: page = tabPageDrawingSize; break;
					case DialogTab.TabDrawingFrame: page = tabPageDrawingFrame; break;
					case DialogTab.TabLanguage: page = tabPageLanguage; break;
					case DialogTab.TabRepresentation: page = tabPagePartsListAppearance; break;
					case DialogTab.TabPageDivider: page = tabPagePageDividerProps; break;
					case DialogTab.TabDesignationFormat: page = tabPagePageDesignation; break;
					case DialogTab.TabDrawingLayers: page = tabPageDrawingLayers; break;
					case DialogTab._e81_: page = tabPageAttributes; break;
				}
				if (selected_attrib_inner != null) page = tabPageAttributes;
				if (page != null && _f2a77_.TabPages.Contains(page))
					_f2a77_.SelectedTab = page;
			}
			catch
			{
			}
			// From here on the page handlers react to the user (messages, questions).
			user_attributes_modified = true;
		}

		/// <summary>Shows the stored basic unit length on the unit page (one of the three module sizes, else user defined).</summary>
		private void ShowBasicUnitLength(FTUnitLength unit, double scale)
		{
			bool inch = SharedResources._f346e_;
			double factor = inch ? 1.016 : 1.0;
			if (Math.Abs(scale - 1.0 * factor) < 1e-6) _f2a85_.Checked = true;
			else if (Math.Abs(scale - 4.0 / 3.0 * factor) < 1e-6) _f2a87_.Checked = true;
			else if (Math.Abs(scale - 5.0 / 3.0 * factor) < 1e-6) _f2a88_.Checked = true;
			else _f2a86_.Checked = true;
			_f2a83_.SelectedIndex = unit == FTUnitLength.Unit_cm ? 1 : (unit == FTUnitLength.Unit_in ? 2 : 0);
			// The module is 1.5 times the basic unit (OK divides the entered length by 1.5).
			_f2a84_.Text = FTConvert.UnitLengthFromPX(scale * 1.5, unit).ToString(_f138_);
			_f2a2b_(this, EventArgs.Empty);
		}

		/// <summary>Closing without OK gives the element back its list of automatically shown attributes.</summary>
		private void _f2a21_(object sender, FormClosedEventArgs e)
		{
			try
			{
				if (DialogResult != DialogResult.OK)
				{
					if (circ != null) circ._f2dd9_ = ori_auto_attrib_display;
					else if (node != null) node._f2dd9_ = ori_auto_attrib_display;
				}
			}
			catch
			{
			}
		}

		/// <summary>Help key of the form: shows the help of the open page instead of the default help.</summary>
		private void _f58_(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, EventArgs.Empty);
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				TabPage page = _f2a77_.SelectedTab;
				string topic = circ != null ? "dialog-page-props" : "dialog-project-props";
				if (page == tabPagePageDividerProps) topic = "dialog-page-dividers";
				else if (page == tabPageDrawingFrame) topic = "dialog-drawing-frame";
				else if (page == tabPagePageDesignation) topic = "dialog-designation-format";
				else if (page == tabPageDrawingLayers) topic = "dialog-drawing-layers";
				SharedResources.OpenHelp(this, topic);
			}
			catch
			{
			}
		}

		/// <summary>The "customize" button: the options dialog on its first page.</summary>
		private void buttonCustomize_Click(object sender, EventArgs e)
		{
			try
			{
				_f23f_._f1f0c_(this, ProgramOptionsDialog.OptionsTab._e5a_, null);
			}
			catch
			{
			}
		}

		/// <summary>"Show all settings": without it only the pages of the element's own settings are offered.</summary>
		private void _f17f2_(object sender, EventArgs e)
		{
			try
			{
				TabPage[] extra = { tabPageOptionsSimulation, tabPagePageOptionsGrafcet, tabPagePhysicalEnvironmentParameters, tabPageFluidProperties, tabPagePageOPCDDEConnection, tabPagePageOPCVariables };
				foreach (TabPage page in extra)
				{
					if (checkBoxShowAllSettings.Checked)
					{
						if (extra_pages.Contains(page) && !_f2a77_.TabPages.Contains(page))
						{
							_f2a77_.TabPages.Add(page);
							extra_pages.Remove(page);
						}
					}
					else if (_f2a77_.TabPages.Contains(page))
					{
						_f2a77_.TabPages.Remove(page);
						if (!extra_pages.Contains(page)) extra_pages.Add(page);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>Attribute table selection: a cell left in edit mode is committed before another row is taken.</summary>
		private void _f2a20_(object sender, EventArgs e)
		{
			try
			{
				if (_f2a72_.IsCurrentCellDirty)
					_f2a72_.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
			catch
			{
			}
		}

		/// <summary>Leaving the attribute page commits an open edit (OK reads the cell values).</summary>
		private void tabPageAttributes_Leave(object sender, EventArgs e)
		{
			try
			{
				_f2a72_.EndEdit();
			}
			catch
			{
			}
		}

		/// <summary>File name typed: the red mark of an invalid path (set by OK) goes away.</summary>
		private void textBoxFileName_TextChanged(object sender, EventArgs e)
		{
			textBoxFileName.ForeColor = SystemColors.WindowText;
		}

		/// <summary>"Browse" of the page's file name: a save dialog in the folder of the current file.</summary>
		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				saveFileDialog.OverwritePrompt = false;
				if (!string.IsNullOrEmpty(textBoxFileName.Text))
				{
					saveFileDialog.InitialDirectory = Path.GetDirectoryName(textBoxFileName.Text);
					saveFileDialog.FileName = Path.GetFileName(textBoxFileName.Text);
				}
				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					textBoxFileName.Text = saveFileDialog.FileName;
			}
			catch
			{
			}
		}

		/// <summary>Paper orientation changed: the preview of the page shape is drawn again.</summary>
		private void _f2a16_(object sender, EventArgs e)
		{
			OnSymbolSizeChanged();
		}

		/// <summary>Paint of the page shape preview.</summary>
		private void _f29fd_(object sender, PaintEventArgs e)
		{
			OnSymbolPaint(sender, e);
		}

		/// <summary>
		/// Paper size source changed: taken from the drawing frame, a standard size or entered by hand; only the controls
		/// of the chosen way are enabled.
		/// </summary>
		private void radioButtonUserDefinedSize_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				bool own = !checkBoxAdoptFromDrawingFrame.Checked;
				radioButtonUserDefinedSize.Enabled = radioButtonStandardSize.Enabled = own;
				_f1892_.Enabled = own && radioButtonStandardSize.Checked;
				_f1890_.Enabled = _f188f_.Enabled = _f3a1_.Enabled = own && radioButtonUserDefinedSize.Checked;
				_f26f_.Enabled = own;
				OnSymbolSizeChanged();
			}
			catch
			{
			}
		}

		/// <summary>Paper width / height / length typed: a text that is no number is shown red.</summary>
		private void _f2a19_(object sender, EventArgs e)
		{
			TextBox box = sender as TextBox;
			if (box == null) return;
			double value;
			box.ForeColor = double.TryParse(box.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, _f138_, out value) && value > 0 ? SystemColors.WindowText : Color.Red;
		}

		/// <summary>Leaving such a box with no valid number keeps the focus there.</summary>
		private void _f2a18_(object sender, CancelEventArgs e)
		{
			TextBox box = sender as TextBox;
			if (box == null || !box.Enabled) return;
			double value;
			if (!double.TryParse(box.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, _f138_, out value) || value <= 0)
			{
				box.ForeColor = Color.Red;
				e.Cancel = true;
			}
		}

		/// <summary>Module size chosen: the length and unit of a user defined module are only editable for that choice.</summary>
		private void _f2a2b_(object sender, EventArgs e)
		{
			_f2a83_.Enabled = _f2a84_.Enabled = _f2a86_.Checked && !_f2aa1_.Checked;
		}

		/// <summary>Layer choice: the default layer is only used when objects are placed on it.</summary>
		private void radioButtonPreserveObjectLayer_CheckedChanged(object sender, EventArgs e)
		{
			_f19b3_.Enabled = radioButtonPlaceObjectsOnDefaultLayer.Checked && !_f2ab4_.Checked;
		}

		private void radioButtonPlaceObjectsOnDefaultLayer_CheckedChanged(object sender, EventArgs e)
		{
			radioButtonPreserveObjectLayer_CheckedChanged(sender, e);
		}

		/// <summary>Language settings inherited: the three lists are taken from above and locked.</summary>
		private void checkBoxInheritFromCircuit_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				bool own = !checkBoxInheritFromCircuit.Checked;
				_f2673_.Enabled = _f2537_.Enabled = own;
				comboBoxTranslationDatabase.Enabled = own && comboBoxTranslationDatabase.Items.Count > 0;
			}
			catch
			{
			}
		}

		/// <summary>"Copy settings to sub nodes": the language settings of this node replace those of all nodes below it.</summary>
		private void buttonCopySettingsToSubNodes_Click(object sender, EventArgs e)
		{
			try
			{
				if (node == null || circ != null) return;
				string lang = _f2673_.SelectedItem is AdoDb.LanguageDef ? ((AdoDb.LanguageDef)_f2673_.SelectedItem).ident : null;
				string custom = comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef ? ((AdoDb.LanguageDef)comboBoxTranslationDatabase.SelectedItem).name_id : null;
				string table = _f2537_.SelectedItem as string;
				CopyLanguageSettings(node, lang, custom, table);
				AttributesChanged = true;
			}
			catch
			{
			}
		}

		private static void CopyLanguageSettings(FTTreeNode parent, string lang, string custom, string table)
		{
			if (parent.TreeNodes == null) return;
			foreach (FTTreeNode child in parent.TreeNodes)
			{
				child._f22fb_ = lang;
				child._f22fc_ = custom;
				child._f22fd_ = table;
				foreach (FTCircuit circuit in child)
				{
					circuit._f22fb_ = lang;
					circuit._f22fc_ = custom;
					circuit._f22fd_ = table;
				}
				CopyLanguageSettings(child, lang, custom, table);
			}
		}

		/// <summary>Designation format inherited: the format editor is locked (it shows the format from above).</summary>
		private void _f2a14_(object sender, EventArgs e)
		{
			DesignationFormatControl.Enabled = !_f2a8a_.Checked;
		}

		/// <summary>The three text formats of the designation (_fa04_, _fa02_ and _fa03_ with their "inherit" boxes).</summary>
		private void _f2a2c_(object sender, EventArgs e)
		{
			_fa04_.Enabled = !_f2a8d_.Checked;
			_f9f6_(sender, e);
		}

		private void _f2a2e_(object sender, EventArgs e)
		{
			_fa02_.Enabled = !_f2a8c_.Checked;
			_f9f6_(sender, e);
		}

		/// <summary>Verbose variable names inherited: the switch itself is locked.</summary>
		private void _f2a71_(object sender, EventArgs e)
		{
			checkBoxVerboseVariable.Enabled = !_f2ad8_.Checked;
		}

		/// <summary>Reference format inherited (the same job as InheritReferenceCheckBox_CheckedChanged).</summary>
		private void _f29fa_(object sender, EventArgs e)
		{
			InheritReferenceCheckBox_CheckedChanged(sender, e);
		}

		/// <summary>Several attributes in one text line: the separator is only chosen when it is allowed.</summary>
		private void checkBoxAllowMultiAttributeTextLines_CheckedChanged(object sender, EventArgs e)
		{
			_f2aca_.Enabled = checkBoxAllowMultiAttributeTextLines.Enabled && checkBoxAllowMultiAttributeTextLines.Checked;
		}

		/// <summary>The representation page's "project properties": the properties of the project the element belongs to.</summary>
		private void buttonProjectProperties_Click(object sender, EventArgs e)
		{
			try
			{
				if (prj != null && prj.circuit_tree != null && !(circ == null && node == prj.circuit_tree))
					_f23f_._f1dd6_(prj, prj.circuit_tree, null, DialogTab.TabRepresentation, this);
			}
			catch
			{
			}
		}

		/// <summary>Display attributes: "apply now" shows the chosen attributes in the drawing at once.</summary>
		private void ButtonApplySettingsNow_Click(object sender, EventArgs e)
		{
			try
			{
				List<FTCircuit.AutoAttributeDisplay> list = _f2ac0_.GetAutoAttribList();
				if (circ != null)
				{
					circ._f2dd9_ = list;
					circ._f2f44_(false);
					circ.ProcessUserAttributes();
					circ._f2f46_();
					_f23f_.InvalidateAllViews(circ, false);
				}
				else if (node != null)
				{
					node._f2dd9_ = list;
				}
			}
			catch
			{
			}
		}

		/// <summary>Display attributes: "reset" builds the list again from the element.</summary>
		private void _f2a67_(object sender, EventArgs e)
		{
			try
			{
				if (circ != null) circ._f2dd9_ = null;
				else if (node != null) node._f2dd9_ = null;
				_f19_(_f2abd_.Checked);
			}
			catch
			{
			}
		}

		/// <summary>Display attributes: copied from the program options.</summary>
		private void _f2a68_(object sender, EventArgs e)
		{
			try
			{
				_f2abd_.Checked = false;
				FTCircuit.AutoAttributeDisplay[] global = Options.FTOptions.AutoAttribDisplay.Value;
				if (global != null)
					_f2ac0_._f16_ = (FTCircuit.AutoAttributeDisplay[])global.Clone();
			}
			catch
			{
			}
		}

		/// <summary>Display attributes: "..." opens the program options on the general page.</summary>
		private void _f2a69_(object sender, EventArgs e)
		{
			try
			{
				_f23f_._f1f0c_(this, ProgramOptionsDialog.OptionsTab._e70_, Options.FTOptions.AutoAttribDisplay);
			}
			catch
			{
			}
		}

		/// <summary>OPC/DDE connection inherited: its settings are locked.</summary>
		private void _f2a6e_(object sender, EventArgs e)
		{
			bool own = !_f2ad2_.Checked;
			groupBoxOpcNodeIdDataType.Enabled = checkBoxVerboseOPCNodeIDs.Enabled = _f2ace_.Enabled = own;
		}

		/// <summary>OPC/DDE connection: copied from the program options (only the inherit switch is taken back).</summary>
		private void _f2a6f_(object sender, EventArgs e)
		{
			_f2ad2_.Checked = false;
			_f2a6e_(sender, e);
		}

		/// <summary>OPC/DDE connection: "..." opens the program options on the DDE page.</summary>
		private void _f2a70_(object sender, EventArgs e)
		{
			try
			{
				_f23f_._f1f0c_(this, ProgramOptionsDialog.OptionsTab._e7b_, null);
			}
			catch
			{
			}
		}

		/// <summary>Drawing frame inherited: the own frame file and its buttons are locked.</summary>
		private void _f2a13_(object sender, EventArgs e)
		{
			bool own = !_f2a75_.Checked;
			textBoxDrawingFrameFile.Enabled = buttonBrowseDrawingFrame.Enabled = ButtonPick.Enabled = ButtonEdit.Enabled = ButtonRemoveLocalDrawingFrame.Enabled = own;
			textBoxDrawingFrameFile_TextChanged(sender, e);
		}

		/// <summary>Drawing frame file typed: the buttons that need a file follow, the preview is drawn again.</summary>
		private void textBoxDrawingFrameFile_TextChanged(object sender, EventArgs e)
		{
			try
			{
				bool has_file = !string.IsNullOrEmpty(textBoxDrawingFrameFile.Text);
				ButtonEdit.Enabled = ButtonRemoveLocalDrawingFrame.Enabled = textBoxDrawingFrameFile.Enabled && has_file;
				ButtonReloadDrawingFrameAttributes.Enabled = has_file;
				pictureBoxDrawingFrame.Image = null;
				if (has_file && File.Exists(textBoxDrawingFrameFile.Text) && pictureBoxDrawingFrame.Width > 0 && pictureBoxDrawingFrame.Height > 0)
					pictureBoxDrawingFrame.Image = xml._f3c82_(textBoxDrawingFrameFile.Text, pictureBoxDrawingFrame.Width, pictureBoxDrawingFrame.Height);
			}
			catch
			{
			}
		}

		/// <summary>"Browse" of the drawing frame file.</summary>
		private void buttonBrowseDrawingFrame_Click(object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.Filter = SharedResources.TransProg("~FilterDrawingFrames") + " (*.ct;*.prj)|*.ct;*.prj|" + SharedResources.TransProg("~FilterAllFiles") + " (*.*)|*.*";
					if (!string.IsNullOrEmpty(textBoxDrawingFrameFile.Text))
						dlg.InitialDirectory = Path.GetDirectoryName(textBoxDrawingFrameFile.Text);
					if (dlg.ShowDialog(this) == DialogResult.OK)
						textBoxDrawingFrameFile.Text = dlg.FileName;
				}
			}
			catch
			{
			}
		}

		/// <summary>"Pick" a drawing frame from the frame templates.</summary>
		private void ButtonPick_Click(object sender, EventArgs e)
		{
			try
			{
				var result = GlobalTemplateOptionsHandling._f1865_(Options.SystemOptionsBase.DrawingFrames, this, _f23f_._f229d_, prj, circ, circ != null ? circ.ID : 0, "FluidDraw Professional", _f23f_._f1a2e_, null, textBoxDrawingFrameFile.Text);
				if (result != null && result.DialogResult == DialogResult.OK && !string.IsNullOrEmpty(result.FileName))
					textBoxDrawingFrameFile.Text = result.FileName;
			}
			catch
			{
			}
		}

		/// <summary>"Edit" the drawing frame in the frame editor; a frame saved under another name becomes the element's.</summary>
		private void _f2823_(object sender, EventArgs e)
		{
			try
			{
				if (!File.Exists(textBoxDrawingFrameFile.Text)) return;
				var editor = new ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor(new Point(int.MinValue, int.MinValue), false);
				if (editor.LoadDrawingFrame(textBoxDrawingFrameFile.Text, true) && editor.ShowDialog(this) == DialogResult.OK)
				{
					if (!string.IsNullOrEmpty(editor.FileName))
						textBoxDrawingFrameFile.Text = editor.FileName;
					AttributesChanged = true;
					textBoxDrawingFrameFile_TextChanged(sender, e);
				}
			}
			catch
			{
			}
		}

		/// <summary>"Remove local drawing frame": the element uses the frame from above again.</summary>
		private void ButtonRemoveLocalDrawingFrame_Click(object sender, EventArgs e)
		{
			textBoxDrawingFrameFile.Text = "";
			_f2a75_.Checked = node != null && !(circ == null && node.Parent == null);
		}

		/// <summary>"Reload the drawing frame attributes": the frame's texts are read again on OK.</summary>
		private void ButtonReloadDrawingFrameAttributes_Click(object sender, EventArgs e)
		{
			AttributesChanged = true;
			textBoxDrawingFrameFile_TextChanged(sender, e);
		}
	}
}
