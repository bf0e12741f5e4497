/*
 * Handles events from an options grid and keeps related cells in step with the values in the
 * passed options collection. When a cell is created it sets translated error messages, puts images
 * on the sound buttons, sets the fluid-type combo box and fills the translation-table list. After
 * a value changes it copies that value into the font or dimension preview cell, enables or
 * disables the simulation colour rows, keeps the fluid-type combo box in step with the seven
 * physical fluid options, and applies region-based defaults. The handler has no fields, so all
 * state lives in the options collection and the view passed with each event.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ValdeVan.FluidTools.Common;
using ValdeVan.FluidTools.Common.Information;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Controls.Properties;
using ValdeVan.FluidTools.Config.Information;
using ValdeVan.FluidTools.Config.Utils;
using BrineVio;
using GalriVia.Options;
using TFOptions;
using static GalriVia.Options.FTOptions;
// the option view's cells under the names the handler tests: a whole-number text box and an image button
using IntegerTextBoxCell = BrineVio.NumberCell;
using ColorCell = BrineVio.ButtonCell;

namespace ValdeVan.FluidTools.Config.Controls
{
	/// <summary>
	/// Handlers are public virtual, so a subclass can extend or replace any of them. OptionClicked
	/// and OptionUserInput are empty here.
	/// </summary>
	public class FluidOptionEventHandler : ValdeVan.FluidTools.Config.Base.OptionsPage.OptionEventHandlerBase
	{
		public virtual void OptionCellCreated(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
		{
			// Every step below needs an OptionCell, so any other sender ends the handler before
			// anything is changed.
			OptionCell optionCell = sender as OptionCell;
			if(optionCell == null)
			{
				return;
			}
			//Set error messages to translated values
			TextBoxCell textBoxCell = sender as TextBoxCell;
			// The three type tests are separate ifs, not else-ifs. A sender that matches more than
			// one type ends up with the message from the last test it matches.
			if(textBoxCell != null)
			{
				textBoxCell.ErrorMessage = GalriVia.SharedResources.TransProg("~MessageInvalidInput");
			}
			IntegerTextBoxCell numericTextBoxCell = sender as IntegerTextBoxCell;
			if(numericTextBoxCell != null)
			{
				numericTextBoxCell.ErrorMessage = GalriVia.SharedResources.TransProg("~MessagePleaseEnterNumericValueBetween");
			}
			FilePathCell filePathCell = sender as FilePathCell;
			if(filePathCell != null)
			{
				filePathCell.ErrorMessage = GalriVia.SharedResources.TransProg("~MessageInvalidFilePath");
			}

			// The two-argument string.Equals compares ordinally and is case-sensitive. The combo
			// box's starting value is worked out from the fluid options rather than read from the
			// cell.
			if(string.Equals("Internal.FluidTypeComboBox", eventArgs.Ident))
			{
				UpdateFluidTypeComboBox(optionCell, eventArgs.Options);
			}

			// Each sound button ident gets its own image. Buttons with any other ident, or whose
			// CellControl is null, keep their image.
			if(sender is ColorCell colorCell)
			{
				if(string.Equals("SoundSwitch.Button", eventArgs.Ident))
				{
					if(colorCell.CellControl != null)
					{
						colorCell.CellControl.Image = Resources.snd_sw;
					}
				}
				if(string.Equals("SoundRelay.Button", eventArgs.Ident))
				{
					if(colorCell.CellControl != null)
					{
						colorCell.CellControl.Image = Resources.snd_rel;
					}
				}
				if(string.Equals("SoundValve.Button", eventArgs.Ident))
				{
					if(colorCell.CellControl != null)
					{
						colorCell.CellControl.Image = Resources.snd_val;
					}
				}
				if(string.Equals("SoundCylinder.Button", eventArgs.Ident))
				{
					if(colorCell.CellControl != null)
					{
						colorCell.CellControl.Image = Resources.snd_cyl;
					}
				}
				if(string.Equals("SoundBuzzer.Button", eventArgs.Ident))
				{
					if(colorCell.CellControl != null)
					{
						colorCell.CellControl.Image = Resources.snd_buz;
					}
				}
			}

			if(string.Equals("Internal.DimensionPreview", eventArgs.Ident))
			{
				// The type test skips the refresh when the cell with this ident is not a dimension
				// preview cell.
				if(optionCell is DimensionPreviewOptionCell dimensionPreviewOptionCell)
				{
					dimensionPreviewOptionCell.CellControl.Refresh();
				}
			}

			// Unlike the other ident checks, this comparison ignores case.
			if(string.Equals(TranslationTable.Ident, eventArgs.Ident, StringComparison.OrdinalIgnoreCase))
			{
				if(optionCell is ComboBoxCell translationTableCell)
				{
					// The as-cast gives null when the option is not a table list, and the combo
					// box is then left unfilled.
					var tables = eventArgs.Options[TranslationTables.Ident] as Base.Options.TranslationTableStateListOption;
					if(tables != null && tables.Value != null)
					{
						// The list always starts with an empty entry, and tables with no file name
						// are skipped. For example, tables named "a", "" and "b" give the items
						// "", "a", "b".
						var filenames = new List<string> {""};
						foreach(var table in tables.Value)
						{
							if(!string.IsNullOrEmpty(table.FileName))
							{
								filenames.Add(table.FileName);
							}
						}

						translationTableCell.PopulateComboBoxItems(filenames.ToArray(), null, false);
					}
				}
			}
		}

		public virtual void OptionClicked(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
		{
		}

		/// <summary>
		/// Each if-block below is independent and keyed on the ident of the changed option. A block
		/// looks up its target cell by ident and type-tests it, so a view without that cell skips
		/// the block silently.
		/// </summary>
		public virtual void AfterOptionValueChanged(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
		{
			// Update the FontControl with all font/size related Options
			string fontControlIdent = "Internal.FontSizePreview";

			// The size blocks parse with the invariant culture, so "10.5" gives 10.5 whatever the
			// user's locale is. When parsing fails the preview keeps its old size but is still
			// refreshed.
			if(string.Equals(ComponentIDFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if((eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell compIdFontControlControl))
				{
					//Initialize PreviewControl.ComponentIDFontSize from the ComponentIDFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizecomp))
					{
						compIdFontControlControl.CellControl.ComponentIDFontSize = sizecomp;
					}
					compIdFontControlControl.CellControl.Refresh();
					// Only this size block also calls Update after Refresh.
					compIdFontControlControl.CellControl.Update();
				}
			}

			if(string.Equals(LineIDFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell lineIdFontControlControl)
				{
					//Initialize PreviewControl.LineIDFontSize from the LineIDFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeline))
					{
						lineIdFontControlControl.CellControl.LineIDFontSize = sizeline;
					}
					lineIdFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(ConnectorIDFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell connectorIdFontControlControl)
				{
					//Initialize PreviewControl.ConnectorIDFontSize from the ConnectorIDFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeConn))
					{
						connectorIdFontControlControl.CellControl.ConnectorIDFontSize = sizeConn;
					}
					connectorIdFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(TerminalIDFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell terminalIdFontControlControl)
				{
					//Initialize PreviewControl.TerminalIDFontSize from the TerminalIDFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeTerm))
					{
						terminalIdFontControlControl.CellControl.TerminalIDFontSize = sizeTerm;
					}
					terminalIdFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(AutoInsertFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell autoInsertFontControlControl)
				{
					//Initialize PreviewControl.AutoInsertFontSize from the AutoInsertFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeAutoInsert))
					{
						autoInsertFontControlControl.CellControl.AutoInsertFontSize = sizeAutoInsert;
					}
					autoInsertFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(DefaultTextFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell defaultTextFontControlControl)
				{
					//Initialize PreviewControl.DefaultTextFontSize from the DefaultTextFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeTextInit))
					{
						defaultTextFontControlControl.CellControl.DefaultTextFontSize = sizeTextInit;
					}
					defaultTextFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(CrossReferenceFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell crossReferenceFontControlControl)
				{
					//Initialize PreviewControl.CrossReferenceFontSize from the CrossReferenceFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeCross))
					{
						crossReferenceFontControlControl.CellControl.CrossReferenceFontSize = sizeCross;
					}
					crossReferenceFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(DimensionFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell dimensionFontControlControl)
				{
					//Initialize PreviewControl.DimensionFontSize from the DimensionFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeDim))
					{
						dimensionFontControlControl.CellControl.DimensionFontSize = sizeDim;
					}
					dimensionFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(CableIDFontSize.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell cableIdFontControlControl)
				{
					//Initialize PreviewControl.CableIDFontSize from the CableIDFontSize option
					if(float.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeCable))
					{
						cableIdFontControlControl.CellControl.CableIDFontSize = sizeCable;
					}
					cableIdFontControlControl.CellControl.Refresh();
				}
			}




			// In the font-name blocks an empty or null name leaves the preview's current font
			// unchanged, but the preview is still refreshed.
			if(string.Equals(ComponentIDFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if((eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell compIdFontControlControl))
				{
					//Initialize PreviewControl.ComponentIDFont from the ComponentIDFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						compIdFontControlControl.CellControl.ComponentIDFont = fontName;
					}
					compIdFontControlControl.CellControl.Refresh();
					compIdFontControlControl.CellControl.Update();
				}
			}

			if(string.Equals(LineIDFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell lineIdFontControlControl)
				{
					//Initialize PreviewControl.LineIDFont from the LineIDFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						lineIdFontControlControl.CellControl.LineIDFont = fontName;
					}
					lineIdFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(ConnectorIDFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell connectorIdFontControlControl)
				{
					//Initialize PreviewControl.ConnectorIDFont from the ConnectorIDFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						connectorIdFontControlControl.CellControl.ConnectorIDFont = fontName;
					}
					connectorIdFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(TerminalIDFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell terminalIdFontControlControl)
				{
					//Initialize PreviewControl.TerminalIDFont from the TerminalIDFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						terminalIdFontControlControl.CellControl.TerminalIDFont = fontName;
					}
					terminalIdFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(AutoInsertFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell autoInsertFontControlControl)
				{
					//Initialize PreviewControl.AutoInsertFont from the AutoInsertFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						autoInsertFontControlControl.CellControl.AutoInsertFont = fontName;
					}
					autoInsertFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(DefaultTextFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell defaultTextFontControlControl)
				{
					//Initialize PreviewControl.TextFont from the DefaultTextFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						// The default-text option sets the preview's TextFont property; there is
						// no DefaultTextFont property on the preview.
						defaultTextFontControlControl.CellControl.TextFont = fontName;
					}
					defaultTextFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(CrossReferenceFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell crossReferenceFontControlControl)
				{
					//Initialize PreviewControl.CrossReferenceFont from the CrossReferenceFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						crossReferenceFontControlControl.CellControl.CrossReferenceFont = fontName;
					}
					crossReferenceFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(DimensionFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell dimensionFontControlControl)
				{
					//Initialize PreviewControl.DimensionFont from the DimensionFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						dimensionFontControlControl.CellControl.DimensionFont = fontName;
					}
					dimensionFontControlControl.CellControl.Refresh();
				}
			}

			if(string.Equals(CableIDFont.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(fontControlIdent) is FontPreviewOptionCell cableIdFontControlControl)
				{
					//Initialize PreviewControl.CableIDFont from the CableIDFont option
					var fontName = eventArgs.Option.GetValue();
					if(!string.IsNullOrEmpty(fontName))
					{
						cableIdFontControlControl.CellControl.CableIDFont = fontName;
					}
					cableIdFontControlControl.CellControl.Refresh();
				}
			}


			// Ident of the dimension preview cell that the following dimension blocks update.
			var dimensionPreviewControl = "Internal.DimensionPreview";

			// bool.TryParse accepts "true" or "false" in any letter case. Any other text, such as
			// "1", leaves ShowUnit unchanged.
			if(string.Equals(ShowDimensionUnit.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(dimensionPreviewControl) is DimensionPreviewOptionCell dimPreviewOptionCell)
				{
					//Initialize PreviewControl.ShowUnit from the ShowDimensionUnit option
					if(bool.TryParse(eventArgs.Option.GetValue(), out var showDimensionUnit))
					{
						dimPreviewOptionCell.CellControl.ShowUnit = showDimensionUnit;
					}
					dimPreviewOptionCell.CellControl.Refresh();
				}
			}

			if(string.Equals(DimensionUnit.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(dimensionPreviewControl) is DimensionPreviewOptionCell dimPreviewOptionCell)
				{
					var dimensionUnit = eventArgs.Option.GetValue();
					// The unit and angle-unit strings are passed to the preview as they are, with
					// no check, even when empty.
					dimPreviewOptionCell.CellControl.DimensionUnit = dimensionUnit;
					dimPreviewOptionCell.CellControl.Refresh();
				}
			}

			if(string.Equals(DimensionAngleUnit.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(dimensionPreviewControl) is DimensionPreviewOptionCell dimPreviewOptionCell)
				{
					var angleUnit = eventArgs.Option.GetValue();
					dimPreviewOptionCell.CellControl.DimensionAngleUnit = angleUnit;
					dimPreviewOptionCell.CellControl.Refresh();
				}
			}

			if(string.Equals(DimensionDecimals.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(dimensionPreviewControl) is DimensionPreviewOptionCell dimPreviewOptionCell)
				{
					//Initialize PreviewControl.NumberOfDecimals from the DimensionDecimals option
					if(int.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var sizeDim))
					{
						dimPreviewOptionCell.CellControl.NumberOfDecimals = sizeDim;
					}
					dimPreviewOptionCell.CellControl.Refresh();
				}
			}

			if(string.Equals(DimensionScale.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				if(eventArgs.OptionsView.GetOptionCell(dimensionPreviewControl) is DimensionPreviewOptionCell dimPreviewOptionCell)
				{
					//Initialize PreviewControl.Scaling from the DimensionScale option
					if(double.TryParse(eventArgs.Option.GetValue(), NumberStyles.Number, CultureInfo.InvariantCulture, out var scaling))
					{
						// The scaling value is parsed as a double with the invariant culture, and
						// a failed parse keeps the previous scaling.
						dimPreviewOptionCell.CellControl.Scaling = scaling;
					}
					dimPreviewOptionCell.CellControl.Refresh();
				}
			}

			// A change to either option recomputes both groups from the current values in the
			// collection, not from eventArgs.Option. That way, the order in which the two options
			// change does not matter.
			if(string.Equals(SimGrafcetMode.Ident, eventArgs.Ident, StringComparison.Ordinal) ||
				string.Equals(SimGrafcetEnableMonitoring.Ident, eventArgs.Ident, StringComparison.Ordinal))
			{
				var elementsEnabled = new[]
				{
					"SimGrafcetColorStepActive",
					"SimGrafcetColorStepActive.Label",
					"SimGrafcetColorTransitionEnabled",
					"SimGrafcetColorTransitionEnabled.Label",
					"SimGrafcetColorActionActive",
					"SimGrafcetColorActionActive.Label",
					"SimGrafcetEnableMonitoring"
				};

				var elementsEnabledByMonitoring = new[]
				{
					"SimGrafcetColorActionWaiting",
					"SimGrafcetColorActionWaiting.Label",
					"SimGrafcetColorActionCondFalse",
					"SimGrafcetColorActionCondFalse.Label",
					"SimGrafcetPauseOnActionFailed",
					"SimGrafcetSoundOnActionFailed"
				};

				// Mode "0" disables the first group, and any other mode string enables it.
				var spMode = eventArgs.Options[SimGrafcetMode.Ident].GetValue();
				var newValueEnabled = !string.Equals("0", spMode, StringComparison.Ordinal);
				foreach(var id in elementsEnabled)
				{
					// Idents that are not in the view return null and are skipped.
					var optionCtrl = (OptionCell)eventArgs.OptionsView.GetOptionCell(id);
					if(optionCtrl != null)
					{
						optionCtrl.Enabled = newValueEnabled;
					}
				}

				var monVal = eventArgs.Options[SimGrafcetEnableMonitoring.Ident].GetValue();
				// The second group is enabled only when monitoring is not "false" (in any case)
				// and the mode is not "0". For example, mode "2" with monitoring "False" enables
				// the first group and disables the second. Mode "0" disables both groups whatever
				// the monitoring value is.
				var newValueMonitoring = !string.Equals("false", monVal, StringComparison.OrdinalIgnoreCase) && newValueEnabled;
				foreach(var id in elementsEnabledByMonitoring)
				{
					var optionCtrl = (OptionCell)eventArgs.OptionsView.GetOptionCell(id);
					if(optionCtrl != null)
					{
						optionCtrl.Enabled = newValueMonitoring;
					}
				}
			}

			// A change to any of the seven physical fluid values recomputes the combo box. It goes
			// back to "HLP22" only when all seven values are back at their defaults.
			if(String.Equals(eventArgs.Ident, "PhysicalFluidInitTemp.Value") ||
				String.Equals(eventArgs.Ident, "PhysicalFluidDensity40.Value") ||
				String.Equals(eventArgs.Ident, "PhysicalFluidKinVisco40.Value") ||
				String.Equals(eventArgs.Ident, "PhysicalFluidDensity100.Value") ||
				String.Equals(eventArgs.Ident, "PhysicalFluidKinVisco100.Value") ||
				String.Equals(eventArgs.Ident, "PhysicalFluidSpecHeat.Value") ||
				String.Equals(eventArgs.Ident, "PhysicalFluidBulkModSim.Value"))
			{
				var optionCtrl = (OptionCell)eventArgs.OptionsView.GetOptionCell("Internal.FluidTypeComboBox");
				if(optionCtrl != null)
				{
					UpdateFluidTypeComboBox(optionCtrl, eventArgs.Options);
				}
			}

			if(string.Equals(eventArgs.Ident, "Internal.FluidTypeComboBox"))
			{
				var optionCtrl = (OptionCell)eventArgs.OptionsView.GetOptionCell("Internal.FluidTypeComboBox");
				// Choosing "HLP22" resets the seven fluid options to their defaults, and choosing
				// "UserDefined" changes nothing. The reset must come before UpdateOptionsView, or
				// the cells would go on showing the old values.
				if(optionCtrl != null && string.Equals(optionCtrl.Value, "HLP22"))
				{
					// undo all changes
					ResetFluidType(eventArgs.Options);
					// refresh all cells
					eventArgs.OptionsView.UpdateOptionsView();
				}
			}

			if(string.Equals(eventArgs.Ident, "DefaultRegionAndUnits"))
			{
				var optionCtrl = (OptionCell)eventArgs.OptionsView.GetOptionCell("DefaultRegionAndUnits");
				if(optionCtrl != null)
				{
					// The region cell's current value, not eventArgs.Option, decides which
					// defaults are written.
					UpdateDefaultRegionAndUnitsAfterOptionValueChanged(optionCtrl, eventArgs.Options);
				}
			}
		}

		public virtual void OptionUserInput(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
		{
		}

		/// <summary>
		/// The cell shows "HLP22" only when all seven physical fluid options are at their defaults.
		/// If even one differs, it shows "UserDefined". These are the same seven options
		/// ResetFluidType resets, so the combo box reads "HLP22" after a reset.
		/// </summary>
		protected virtual void UpdateFluidTypeComboBox(OptionCell cell, Base.Options.OptionsCollection options)
		{
			if(options[PhysicalFluidInitTemp.Ident].IsDefault() &&
				options[PhysicalFluidDensity40.Ident].IsDefault() &&
				options[PhysicalFluidKinVisco40.Ident].IsDefault() &&
				options[PhysicalFluidDensity100.Ident].IsDefault() &&
				options[PhysicalFluidKinVisco100.Ident].IsDefault() &&
				options[PhysicalFluidSpecHeat.Ident].IsDefault() &&
				options[PhysicalFluidBulkModSim.Ident].IsDefault())
			{
				cell.Value = "HLP22";
			}
			else
			{
				cell.Value = "UserDefined";
			}
		}

		/// <summary>
		/// Resets each of the seven physical fluid options that UpdateFluidTypeComboBox tests. It
		/// does not touch the view, so the caller must refresh the cells afterwards.
		/// </summary>
		protected virtual void ResetFluidType(Base.Options.OptionsCollection options)
		{
			options[PhysicalFluidInitTemp.Ident].Reset();
			options[PhysicalFluidDensity40.Ident].Reset();
			options[PhysicalFluidKinVisco40.Ident].Reset();
			options[PhysicalFluidDensity100.Ident].Reset();
			options[PhysicalFluidKinVisco100.Ident].Reset();
			options[PhysicalFluidSpecHeat.Ident].Reset();
			options[PhysicalFluidBulkModSim.Ident].Reset();
		}

		/// <summary>
		/// A cell value of "1" sets ProductSubSet to 0, turns horizontal auto-connect on and
		/// vertical off, and sets the dimension unit to "in". Any other value, including null,
		/// gives ProductSubSet 1, horizontal off, vertical on and "mm". The direct casts require
		/// each option to have the matching option type. The method is private and static, so
		/// subclasses cannot change this mapping.
		/// </summary>
		private static void UpdateDefaultRegionAndUnitsAfterOptionValueChanged(OptionCell cell, Base.Options.OptionsCollection options)
		{
			bool useImperial = cell.Value == "1";

			((Base.Options.IntegerOption)options[ProductSubSet.Ident]).Value = useImperial ? 0 : 1;

			((Base.Options.BoolOption)options[AutoConnectElectricHorizontal.Ident]).Value = useImperial;
			((Base.Options.BoolOption)options[AutoConnectElectricVertical.Ident]).Value = !useImperial;

			((Base.Options.StringOption)options[DimensionUnit.Ident]).Value = useImperial ? "in" : "mm";
		}
	}
}
