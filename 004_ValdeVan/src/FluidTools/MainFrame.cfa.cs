/*
 * Reads option values of several types (bool, char, Color, a symbol-type enum) from a registry
 * key, falling back to a caller-supplied default whenever the value is missing or unreadable. When
 * SharedResources.ToolVersion reports the FluidDrawV6 tool, bool and Color options with a
 * recognised name are answered from the GalriVia.Options singleton instead of the registry. The
 * char, Color and enum readers sit on top of string and integer registry reads. The same class
 * starts or cancels a BackgroundWorker that refreshes all template trees. It also locates a CIROS
 * executable from the default value of a classes-root registry key.
 */
using System;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.Messaging;

using GalriVia;
using FocusFluid_V8_0;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace FluidTools
{
public partial class MainFrame : Form
{
	public partial class UserOptions
	{
		/// <summary>
		/// Resolves a bool option in two stages. On the V6 tool, the name is matched against the
		/// known option names and the matching Options.Instance value is returned. Otherwise, or
		/// when no name matches, the registry string is read and parsed. Any exception in either
		/// stage returns default_value.
		/// </summary>
		private bool GetRegValue(RegistryKey reg_key, string RegString, bool default_value)
		{
			try
			{
				// Only on the V6 tool do names get routed to the shared Options object; on other
				// tool versions every name goes straight to the registry.
				if (GalriVia.SharedResources.ToolVersion(GalriVia.SharedResources.FluiDrawTool.FluidDrawV6))
				{
					// Branches are tested top to bottom and the first equal name wins. Some
					// branches compare against RegString constants and others against literal
					// names, several of which map to Sim-prefixed properties such as
					// ElLineColorBasedOnPot to SimElLineColorBasedOnPot. A name found in none of
					// them falls through to the registry read below.
					if (RegString == RegStringAutoConnectDigitalHorizontal)
						return GalriVia.Options.Instance.AutoConnectDigitalHorizontal.Value;
					else if (RegString == RegStringAutoConnectDigitalVertical)
						return GalriVia.Options.Instance.AutoConnectDigitalVertical.Value;
					else if (RegString == RegStringAutoConnectElectricHorizontal)
						return GalriVia.Options.Instance.AutoConnectElectricHorizontal.Value;
					else if (RegString == RegStringAutoConnectElectricVertical)
						return GalriVia.Options.Instance.AutoConnectElectricVertical.Value;
					else if (RegString == RegStringAutoConnectGrafcetHorizontal)
						return GalriVia.Options.Instance.AutoConnectGrafcetHorizontal.Value;
					else if (RegString == RegStringAutoConnectGrafcetVertical)
						return GalriVia.Options.Instance.AutoConnectGrafcetVertical.Value;
					else if (RegString == RegStringAutoConnectHydraulicHorizontal)
						return GalriVia.Options.Instance.AutoConnectHydraulicHorizontal.Value;
					else if (RegString == RegStringAutoConnectHydraulicVertical)
						return GalriVia.Options.Instance.AutoConnectHydraulicVertical.Value;
					else if (RegString == RegStringAutoConnectPneumaticHorizontal)
						return GalriVia.Options.Instance.AutoConnectPneumaticHorizontal.Value;
					else if (RegString == RegStringAutoConnectPneumaticVertical)
						return GalriVia.Options.Instance.AutoConnectPneumaticVertical.Value;
					else if (RegString == RegStringAutoDesignationConsiderProject)
						return GalriVia.Options.Instance.AutoDesignationConsiderProject.Value;
					else if (RegString == RegStringAutoDesignationEnumeration)
						return GalriVia.Options.Instance.AutoDesignationEnumeration.Value;
					else if (RegString == RegStringAutoDimensioning)
						return GalriVia.Options.Instance.AutoDimensioning.Value;
					else if (RegString == RegStringAutoInsertTypeString)
						return GalriVia.Options.Instance.AutoInsertTypeString.Value;
					else if (RegString == RegStringAutoLineDirection)
						return GalriVia.Options.Instance.AutoLineDirection.Value;
					else if (RegString == RegStringAutoReloadFile)
						return GalriVia.Options.Instance.AutoReloadFile.Value;
					else if (RegString == RegStringAutoScaleMode)
						return GalriVia.Options.Instance.AutoScaleMode.Value;
					else if (RegString == RegStringCloseTextboxOnEnter)
						return GalriVia.Options.Instance.CloseTextboxOnEnter.Value;
					else if (RegString == "ComponentLibraryShowAllSymbols")
						return GalriVia.Options.Instance.ComponentLibraryShowAllSymbols.Value;
					else if (RegString == RegStringComponentLibraryTopMost)
						return GalriVia.Options.Instance.ComponentLibraryTopMost.Value;
					else if (RegString == RegStringCompressFiles)
						return GalriVia.Options.Instance.CompressFiles.Value;
					else if (RegString == "VerifyFileWrite")
						return GalriVia.Options.Instance.VerifyFileWrite.Value;
					else if (RegString == RegStringCreateBackupFiles)
						return GalriVia.Options.Instance.CreateBackupFiles.Value;
					else if (RegString == RegStringCreateFolderForNewProjects)
						return GalriVia.Options.Instance.CreateFolderForNewProjects.Value;
					else if (RegString == RegStringDrawingFrameEditor)
						return GalriVia.Options.Instance.DrawingFrameEditor.Value;
					else if (RegString == "ElLineColorBasedOnPot")
						return GalriVia.Options.Instance.SimElLineColorBasedOnPot.Value;
					else if (RegString == RegStringEnableAddOns)
						return GalriVia.Options.Instance.EnableAddOns.Value;
					else if (RegString == RegStringEnableAutoConnect)
						return GalriVia.Options.Instance.EnableAutoConnect.Value;
					else if (RegString == RegStringEnableBackgroundCheck)
						return GalriVia.Options.Instance.EnableBackgroundCheck.Value;
					else if (RegString == RegStringEnableDDEConnection)
						return GalriVia.Options.Instance.EnableDDEConnection.Value;
					else if (RegString == RegStringEnableDefineConnectors)
						return GalriVia.Options.Instance.EnableDefineConnectors.Value;
					else if (RegString == RegStringEnableZalleviaOnlineServices)
						return GalriVia.Options.Instance.EnableZalleviaOnlineServices.Value;
					else if (RegString == RegStringEnableSound)
						return GalriVia.Options.Instance.EnableSound.Value;
					else if (RegString == RegStringExpertMode)
						return GalriVia.Options.Instance.ExpertMode.Value;
					else if (RegString == RegStringExportPDFLinks)
						return GalriVia.Options.Instance.ExportPDFLinks.Value;
					else if (RegString == RegStringForceFolderLocations)
						return GalriVia.Options.Instance.ForceFolderLocations.Value;
					else if (RegString == RegStringFrameDesignationText)
						return GalriVia.Options.Instance.FrameDesignationText.Value;
					else if (RegString == RegStringFrameElectricDesignationText)
						return GalriVia.Options.Instance.FrameElectricDesignationText.Value;
					else if (RegString == RegStringFrameFluidicDesignationText)
						return GalriVia.Options.Instance.FrameFluidicDesignationText.Value;
					else if (RegString == RegStringFrameUserDefinedDesignationText)
						return GalriVia.Options.Instance.FrameUserDefinedDesignationText.Value;
					else if (RegString == RegStringFuzzySearch)
						return GalriVia.Options.Instance.FuzzySearch.Value;
					else if (RegString == "GrafcetEnableMonitoring")
						return GalriVia.Options.Instance.SimGrafcetEnableMonitoring.Value;
					else if (RegString == "GrafcetPauseOnActionFailed")
						return GalriVia.Options.Instance.SimGrafcetPauseOnActionFailed.Value;
					else if (RegString == "GrafcetSoundOnActionFailed")
						return GalriVia.Options.Instance.SimGrafcetSoundOnActionFailed.Value;
					else if (RegString == "HideDlgHelpButton")
						return GalriVia.Options.Instance.HideDlgHelpButton.Value;
					else if (RegString == RegStringIgnoreLinkLabelCase)
						return GalriVia.Options.Instance.IgnoreLinkLabelCase.Value;
					else if (RegString == "IgnoreValueRange")
						return GalriVia.Options.Instance.IgnoreValueRange.Value;
					else if (RegString == RegStringInheritFromGlobalOptions)
						return GalriVia.Options.Instance.InheritFromGlobalOptions.Value;
					else if (RegString == RegStringInsertBoxMaximized)
						return GalriVia.Options.Instance.InsertBoxMaximized.Value;
					else if (RegString == RegStringInsertBoxShoppingBasketMaximized)
						return GalriVia.Options.Instance.InsertBoxShoppingBasketMaximized.Value;
					else if (RegString == RegStringInsertFluidDrawSymbolInsteadOfCatalogSymbol)
						return GalriVia.Options.Instance.InsertFluidDrawSymbolInsteadOfCatalogSymbol.Value;
					else if (RegString == "MessageDrawingWarningAmbiguousTerminalStripReferences")
						return GalriVia.Options.Instance.MessageDrawingWarningAmbiguousTerminalStripReferences.Value;
					else if (RegString == "MessageDrawingWarningAmbiguousLabelLinks")
						return GalriVia.Options.Instance.MessageDrawingWarningAmbiguousLabelLinks.Value;
					else if (RegString == "MessageDrawingWarningCorrectedParameterSet")
						return GalriVia.Options.Instance.MessageDrawingWarningCorrectedParameterSet.Value;
					else if (RegString == "MessageDrawingWarningCyclicObjectReferences")
						return GalriVia.Options.Instance.MessageDrawingWarningCyclicObjectReferences.Value;
					else if (RegString == "MessageDrawingWarningDigitalLoops")
						return GalriVia.Options.Instance.MessageDrawingWarningDigitalLoops.Value;
					else if (RegString == "MessageDrawingWarningDigitalOutputsConnected")
						return GalriVia.Options.Instance.MessageDrawingWarningDigitalOutputsConnected.Value;
					else if (RegString == "MessageDrawingWarningDuplicatedCrossReferenceLabels")
						return GalriVia.Options.Instance.MessageDrawingWarningDuplicatedCrossReferenceLabels.Value;
					else if (RegString == "MessageDrawingWarningDuplicatedIdentificationLabels")
						return GalriVia.Options.Instance.MessageDrawingWarningDuplicatedIdentificationLabels.Value;
					else if (RegString == "MessageDrawingWarningGrafcetConnections")
						return GalriVia.Options.Instance.MessageDrawingWarningGrafcetConnections.Value;
					else if (RegString == "MessageDrawingWarningGrafcetSyntax")
						return GalriVia.Options.Instance.MessageDrawingWarningGrafcetSyntax.Value;
					else if (RegString == "MessageDrawingWarningIncompatibleConnections")
						return GalriVia.Options.Instance.MessageDrawingWarningIncompatibleConnections.Value;
					else if (RegString == "MessageDrawingWarningInvalidParameterSet")
						return GalriVia.Options.Instance.MessageDrawingWarningInvalidParameterSet.Value;
					else if (RegString == "MessageDrawingWarningLinesThroughConnectors")
						return GalriVia.Options.Instance.MessageDrawingWarningLinesThroughConnectors.Value;
					else if (RegString == "MessageDrawingWarningMissingTranslationTexts")
						return GalriVia.Options.Instance.MessageDrawingWarningMissingTranslationTexts.Value;
					else if (RegString == "MessageDrawingWarningObjectsOutsideDrawingArea")
						return GalriVia.Options.Instance.MessageDrawingWarningObjectsOutsideDrawingArea.Value;
					else if (RegString == "MessageDrawingWarningOpenDigitalConnectors")
						return GalriVia.Options.Instance.MessageDrawingWarningOpenDigitalConnectors.Value;
					else if (RegString == "MessageDrawingWarningOpenElectricConnectors")
						return GalriVia.Options.Instance.MessageDrawingWarningOpenElectricConnectors.Value;
					else if (RegString == "MessageDrawingWarningOpenHydraulicConnectors")
						return GalriVia.Options.Instance.MessageDrawingWarningOpenHydraulicConnectors.Value;
					else if (RegString == "MessageDrawingWarningOpenPneumaticConnectors")
						return GalriVia.Options.Instance.MessageDrawingWarningOpenPneumaticConnectors.Value;
					else if (RegString == "MessageDrawingWarningSuperimposedLines")
						return GalriVia.Options.Instance.MessageDrawingWarningSuperimposedLines.Value;
					else if (RegString == "MessageDrawingWarningSuperimposedObjects")
						return GalriVia.Options.Instance.MessageDrawingWarningSuperimposedObjects.Value;
					else if (RegString == "MessageDrawingWarningTranslatedNumbers")
						return GalriVia.Options.Instance.MessageDrawingWarningTranslatedNumbers.Value;
					else if (RegString == "MessageDrawingWarningUnassignedCables")
						return GalriVia.Options.Instance.MessageDrawingWarningUnassignedCables.Value;
					else if (RegString == "MessageDrawingWarningUnassignedTerminals")
						return GalriVia.Options.Instance.MessageDrawingWarningUnassignedTerminals.Value;
					else if (RegString == "MessageDrawingWarningUnresolvedObjectLinks")
						return GalriVia.Options.Instance.MessageDrawingWarningUnresolvedObjectLinks.Value;
					else if (RegString == "ModelessDialogs")
						return GalriVia.Options.Instance.ModelessDialogs.Value;
					else if (RegString == "NoDiagramSamples")
						return GalriVia.Options.Instance.NoDiagramSamples.Value;
					else if (RegString == RegStringOpenFilesMaximized)
						return GalriVia.Options.Instance.OpenFilesMaximized.Value;
					else if (RegString == RegStringPartsListExportHeader)
						return GalriVia.Options.Instance.PartsListExportHeader.Value;
					else if (RegString == RegStringPartsListExportQuotation)
						return GalriVia.Options.Instance.PartsListExportQuotation.Value;
					else if (RegString == RegStringPasteStickToMouse)
						return GalriVia.Options.Instance.PasteStickToMouse.Value;
					else if (RegString == RegStringProtectConnectorTexts)
						return GalriVia.Options.Instance.ProtectConnectorTexts.Value;
					else if (RegString == RegStringReferenceSuppressInherited)
						return GalriVia.Options.Instance.ReferenceSuppressInherited.Value;
					else if (RegString == RegStringReverseMouseWheelDirection)
						return GalriVia.Options.Instance.ReverseMouseWheelDirection.Value;
					else if (RegString == RegStringSaveNewProjectAsSingleFile)
						return GalriVia.Options.Instance.SaveNewProjectAsSingleFile.Value;
					else if (RegString == RegStringSearchBoxMaximized)
						return GalriVia.Options.Instance.SearchBoxMaximized.Value;
					else if (RegString == RegStringSetTypeAttribAsIdentCode)
						return GalriVia.Options.Instance.SetTypeAttribAsIdentCode.Value;
					else if (RegString == "Show_units")
						return GalriVia.Options.Instance.Show_units.Value;
					else if (RegString == "ShowActuatedCloserAsOpener")
						return GalriVia.Options.Instance.ShowActuatedCloserAsOpener.Value;
					else if (RegString == RegStringShowComponentTooltip)
						return GalriVia.Options.Instance.ShowComponentTooltip.Value;
					else if (RegString == RegStringShowConnectorSnap)
						return GalriVia.Options.Instance.ShowConnectorSnap.Value;
					else if (RegString == "ShowDiagnosisToolStrip")
						return GalriVia.Options.Instance.ShowDiagnosisToolStrip.Value;
					else if (RegString == RegStringShowDimensionUnit)
						return GalriVia.Options.Instance.ShowDimensionUnit.Value;
					else if (RegString == "ShowFlowAnimation")
						return GalriVia.Options.Instance.SimShowFlowAnimation.Value;
					else if (RegString == "ShowFlowDirection")
						return GalriVia.Options.Instance.SimShowFlowDirection.Value;
					else if (RegString == RegStringShowGrid)
						return GalriVia.Options.Instance.ShowGrid.Value;
					else if (RegString == RegStringShowInternalConnectorDesignation)
						return GalriVia.Options.Instance.ShowInternalConnectorDesignation.Value;
					else if (RegString == RegStringShowPageBorders)
						return GalriVia.Options.Instance.ShowPageBorders.Value;
					else if (RegString == RegStringShowPageSplitters)
						return GalriVia.Options.Instance.ShowPageSplitters.Value;
					else if (RegString == RegStringShowRulers)
						return GalriVia.Options.Instance.ShowRulers.Value;
					else if (RegString == "SimDebug")
						return GalriVia.Options.Instance.SimDebug.Value;
					else if (RegString == "SimSyncScreen")
						return GalriVia.Options.Instance.SimSyncScreen.Value;
					else if (RegString == RegStringSmartTextMove)
						return GalriVia.Options.Instance.SmartTextMove.Value;
					else if (RegString == RegStringSnapToCenter)
						return GalriVia.Options.Instance.SnapToCenter.Value;
					else if (RegString == RegStringSnapToConnector)
						return GalriVia.Options.Instance.SnapToConnector.Value;
					else if (RegString == RegStringSnapToEndPoint)
						return GalriVia.Options.Instance.SnapToEndPoint.Value;
					else if (RegString == RegStringSnapToGrid)
						return GalriVia.Options.Instance.SnapToGrid.Value;
					else if (RegString == RegStringSnapToIntersection)
						return GalriVia.Options.Instance.SnapToIntersection.Value;
					else if (RegString == RegStringSnapToMidPoint)
						return GalriVia.Options.Instance.SnapToMidPoint.Value;
					else if (RegString == RegStringSoundBuzzer)
						return GalriVia.Options.Instance.SoundBuzzer.Value;
					else if (RegString == RegStringSoundCylinder)
						return GalriVia.Options.Instance.SoundCylinder.Value;
					else if (RegString == RegStringSoundRelay)
						return GalriVia.Options.Instance.SoundRelay.Value;
					else if (RegString == RegStringSoundSwitch)
						return GalriVia.Options.Instance.SoundSwitch.Value;
					else if (RegString == RegStringSoundValve)
						return GalriVia.Options.Instance.SoundValve.Value;
					else if (RegString == RegStringSpecialPrinterPropsDialog)
						return GalriVia.Options.Instance.SpecialPrinterPropsDialog.Value;
					else if (RegString == RegStringStrictConnections)
						return GalriVia.Options.Instance.StrictConnections.Value;
					else if (RegString == RegStringUnplacedObjects)
						return GalriVia.Options.Instance.UnplacedObjects.Value;
					else if (RegString == RegStringValveActPosCompat)
						return GalriVia.Options.Instance.ValveActPosCompat.Value;
					else if (RegString == RegStringWindowMaximized)
						return GalriVia.Options.Instance.WindowMaximized.Value;
					else if (RegString == RegStringWriteLockFiles)
						return GalriVia.Options.Instance.WriteLockFiles.Value;
				}
				// The default is passed as its string form ("True" or "False"), so a missing value
				// parses back to default_value. bool.Parse accepts "true" or "FALSE" in any case
				// but throws on "1" or "yes"; the catch then turns that into default_value.
				return bool.Parse(GetRegValueString(reg_key, RegString, default_value.ToString()));
			}
			catch
			{
			}
			// Reached only when something in the try block threw, whether the registry read, the
			// parse or an Options property access.
			return default_value;
		}

		/// <summary>
		/// Reads a single character. This overload never consults the Options object, even on the
		/// V6 tool.
		/// </summary>
		private char GetRegValue(RegistryKey reg_key, string RegString, char default_value)
		{
			try
			{
				string string_value = GetRegValueString(reg_key, RegString, default_value.ToString());
				// Only a one-character string is accepted. For example "AB" (length 2) or an empty
				// string skips the return and yields default_value.
				if (string_value.Length == 1)
				{
					return string_value[0];
				}
			}
			catch
			{
			}
			return default_value;
		}

		/// <summary>
		/// Resolves a colour option. On the V6 tool, simulation colour names (Grafcet states and
		/// line colours per medium) come from the Options object. All other names are read from the
		/// registry as a 32-bit ARGB integer.
		/// </summary>
		private Color GetRegValue(RegistryKey reg_key, string RegString, Color default_value)
		{
			try
			{
				// Same first-match name routing as the bool overload, limited to the colour names
				// listed here; unmatched names continue to the registry.
				if (GalriVia.SharedResources.ToolVersion(GalriVia.SharedResources.FluiDrawTool.FluidDrawV6))
				{
					if (RegString == "GrafcetColorActionActive")
						return GalriVia.Options.Instance.SimGrafcetColorActionActive.Value;
					else if (RegString == "GrafcetColorActionCondFalse")
						return GalriVia.Options.Instance.SimGrafcetColorActionCondFalse.Value;
					else if (RegString == "GrafcetColorActionWaiting")
						return GalriVia.Options.Instance.SimGrafcetColorActionWaiting.Value;
					else if (RegString == "GrafcetColorStepActive")
						return GalriVia.Options.Instance.SimGrafcetColorStepActive.Value;
					else if (RegString == "GrafcetColorTransitionEnabled")
						return GalriVia.Options.Instance.SimGrafcetColorTransitionEnabled.Value;
					else if (RegString == "LineColorDigiHi")
						return GalriVia.Options.Instance.SimLineColorDigiHi.Value;
					else if (RegString == "LineColorDigiLo")
						return GalriVia.Options.Instance.SimLineColorDigiLo.Value;
					else if (RegString == "LineColorElCurrent")
						return GalriVia.Options.Instance.SimLineColorElCurrent.Value;
					else if (RegString == "LineColorElNoCurrent")
						return GalriVia.Options.Instance.SimLineColorElNoCurrent.Value;
					else if (RegString == "LineColorHydNoPress")
						return GalriVia.Options.Instance.SimLineColorHydNoPress.Value;
					else if (RegString == "LineColorHydPress")
						return GalriVia.Options.Instance.SimLineColorHydPress.Value;
					else if (RegString == "LineColorHydVapor")
						return GalriVia.Options.Instance.SimLineColorHydVapor.Value;
					else if (RegString == "LineColorPneuNoPress")
						return GalriVia.Options.Instance.SimLineColorPneuNoPress.Value;
					else if (RegString == "LineColorPneuPress")
						return GalriVia.Options.Instance.SimLineColorPneuPress.Value;
					else if (RegString == "LineColorPneuVacuum")
						return GalriVia.Options.Instance.SimLineColorPneuVacuum.Value;
				}
				// The colour round-trips through its packed ARGB integer, which is also what the
				// integer overload gets as its default. For example, Color.Red packs to
				// 0xFFFF0000, which is -65536 as an int. A stored -65536 therefore comes back as
				// an opaque red, though not as the named Color.Red instance, since FromArgb yields
				// an unnamed colour.
				return Color.FromArgb(GetRegValue(reg_key, RegString, default_value.ToArgb()));
			}
			catch
			{
			}
			return default_value;
		}

		/// <summary>
		/// Reads the enum as its underlying integer through the integer overload. The cast does not
		/// check that the number is a defined SymbolType member, so any stored integer comes back
		/// as a SymbolType value.
		/// </summary>
		private FTObject.SymbolType GetRegValue(RegistryKey reg_key, string RegString, FTObject.SymbolType default_value)
		{
			try
			{
				// The default travels as its integer, so a missing value yields exactly
				// default_value after the cast back.
				return (FTObject.SymbolType)GetRegValue(reg_key, RegString, (int)default_value);
			}
			catch
			{
			}
			return default_value;
		}

		/// <summary>
		/// Acts as a toggle. When the worker is idle it starts a refresh of all template trees;
		/// when a refresh is already running, the same call requests cancellation instead. Two
		/// calls in a row therefore start and then stop a refresh.
		/// </summary>
		public void CreateTemplateTrees()
		{
			// The IsBusy check matters because RunWorkerAsync throws InvalidOperationException if
			// the worker is already running.
			if (!ExtendedTemplateTreesWorkerRunning)
			{
				// The worker is passed as its own argument because ExtendedTreesWorker_DoWork
				// casts e.Argument back to BackgroundWorker and hands it to
				// RefreshAllTemplateTrees.
				_f25e8_.RunWorkerAsync(_f25e8_);
			}
			else
			{
				// CancelAsync only sets CancellationPending on the worker. The refresh keeps
				// running until the work itself stops, and IsBusy stays true until then.
				_f25e8_.CancelAsync();
			}
		}

		/// <summary>
		/// Reports BackgroundWorker.IsBusy. It is true from RunWorkerAsync until the
		/// RunWorkerCompleted event has been raised, so callers can tell whether
		/// CreateTemplateTrees will start or cancel.
		/// </summary>
		public bool ExtendedTemplateTreesWorkerRunning
		{
			get
			{
				return _f25e8_.IsBusy;
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, not the UI thread. Its only output is the Cancel flag seen
		/// by RunWorkerCompleted.
		/// </summary>
		private void ExtendedTreesWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// A false result from RefreshAllTemplateTrees is treated as an interrupted refresh.
			if (!GlobalTemplateOptionsHandling.RefreshAllTemplateTrees((BackgroundWorker)e.Argument))
			{
				// Setting e.Cancel makes RunWorkerCompletedEventArgs.Cancelled true; an exception
				// thrown here would instead arrive as e.Error.
				e.Cancel = true; // notify RunWorkerCompleted event handler that operation has not completed successfully, but was cancelled by call to CancelAsync
			}
		}

		/// <summary>
		/// Receives the outcome of the refresh, including Cancelled and any exception from DoWork,
		/// in e; this handler takes no action on it.
		/// </summary>
		private void ExtendedTreesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		/// <summary>
		/// Looks up the default value of the given HKEY_CLASSES_ROOT subkey, treated as a command
		/// line, and returns its first quoted path. The path is returned only if it contains
		/// "CIROS" in any letter case and names an existing file. Every other outcome, including
		/// any exception, returns null.
		/// </summary>
		public static string getCirosPath(string reg_key)
		{
			// s stays null unless every check below passes, so it doubles as the failure result.
			string s = null;
			try
			{
				// OpenSubKey opens the key read-only and returns null when the subkey does not
				// exist.
				RegistryKey key2 = Registry.ClassesRoot.OpenSubKey(reg_key);
				if (key2 == null)
				{
					// Returning here skips the Close call below, which is harmless since no key
					// was opened.
					return null;
				}
				// An empty value name reads the key's default (unnamed) value. If that value is
				// absent, null comes back; if it is not a string, the cast throws and the catch
				// leaves s as null.
				string path = (string)key2.GetValue("", null);
				if (path != null)
				{
					// Splits on double quotes and drops empty pieces. For example
					// `"C:\Tools\CIROS\run.exe" "%1"` becomes ["C:\Tools\CIROS\run.exe", " ",
					// "%1"], so index 0 is the executable. An unquoted value keeps its arguments
					// in index 0, and that string then fails File.Exists.
					string[] split = path.Split("\"".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					// ToUpper makes the match case-insensitive, so "Ciros" and "ciros" both pass.
					// The length check guards against a value made only of quote characters, which
					// splits to an empty array.
					if ((split.Length != 0) && split[0].ToUpper().Contains("CIROS"))
					{
						// The path must exist on disk right now; a stale registration yields null
						// even when the name matches.
						if (File.Exists(split[0]))
							s = split[0];
					}
				}
				// The key is closed on every path that reaches this point, whether or not a path
				// was found.
				key2.Close();
			}
			catch
			{
			}
			// Returns the verified executable path, or null when the key, its value, the name
			// check or the file check failed.
			return s;
		}
	}
}
}
