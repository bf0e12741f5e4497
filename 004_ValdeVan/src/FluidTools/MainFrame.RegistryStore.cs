/*
 * Writes one named option value to a registry key. When the FluidDrawV6 component is reported
 * installed, it also copies that value into the matching property of the shared Options.Instance
 * object. There are five StoreOption overloads, for bool, int, char, double and string values. The
 * bool, int, double and string overloads compare the registry value name against a fixed list of
 * names and assign the value to each property whose name matches. Only after that do they write
 * the registry value, which happens whether or not the check passes. A name with no match for the
 * value's type reaches only the registry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools {
	public partial class MainFrame : System.Windows.Forms.Form {
		public partial class RegistryStore {
			/// <summary>
			/// Stores option in registry.
			/// </summary>
			/// <param name="regKey">Registry key</param>
			/// <param name="RegString">Registry value name</param>
			/// <param name="val">Value</param>
			private void StoreOption(RegistryKey regKey, string RegString, bool val) {
				// This check decides only whether Options is updated. On an installation without
				// this component the value is still written to the registry below, but the running
				// Options object is left unchanged.
				if (SharedResources.IsComponentInstalled(SharedResources.Component.FluidDrawV6)) {
					// These tests are separate ifs, not an else-if chain, so every comparison runs
					// on each call. If two of the compared names were equal, all of the matching
					// properties would be set. String == is ordinal and case-sensitive.
					if (RegString == RegStringAutoConnectDigitalHorizontal)
						Options.Instance.AutoConnectDigitalHorizontal.Value = val;
					if (RegString == RegStringAutoConnectDigitalVertical)
						Options.Instance.AutoConnectDigitalVertical.Value = val;
					if (RegString == RegStringAutoConnectElectricHorizontal)
						Options.Instance.AutoConnectElectricHorizontal.Value = val;
					if (RegString == RegStringAutoConnectElectricVertical)
						Options.Instance.AutoConnectElectricVertical.Value = val;
					if (RegString == RegStringAutoConnectGrafcetHorizontal)
						Options.Instance.AutoConnectGrafcetHorizontal.Value = val;
					if (RegString == RegStringAutoConnectGrafcetVertical)
						Options.Instance.AutoConnectGrafcetVertical.Value = val;
					if (RegString == RegStringAutoConnectHydraulicHorizontal)
						Options.Instance.AutoConnectHydraulicHorizontal.Value = val;
					if (RegString == RegStringAutoConnectHydraulicVertical)
						Options.Instance.AutoConnectHydraulicVertical.Value = val;
					if (RegString == RegStringAutoConnectPneumaticHorizontal)
						Options.Instance.AutoConnectPneumaticHorizontal.Value = val;
					if (RegString == RegStringAutoConnectPneumaticVertical)
						Options.Instance.AutoConnectPneumaticVertical.Value = val;

					if (RegString == RegStringAutoDesignationConsiderProject)
						Options.Instance.AutoDesignationConsiderProject.Value = val;
					if (RegString == RegStringAutoDesignationEnumeration)
						Options.Instance.AutoDesignationEnumeration.Value = val;
					if (RegString == RegStringAutoDimensioning)
						Options.Instance.AutoDimensioning.Value = val;
					if (RegString == RegStringAutoInsertTypeString)
						Options.Instance.AutoInsertTypeString.Value = val;
					if (RegString == RegStringAutoLineDirection)
						Options.Instance.AutoLineDirection.Value = val;
					if (RegString == RegStringAutoReloadFile)
						Options.Instance.AutoReloadFile.Value = val;
					if (RegString == RegStringAutoScaleMode)
						Options.Instance.AutoScaleMode.Value = val;
					if (RegString == RegStringCloseTextboxOnEnter)
						Options.Instance.CloseTextboxOnEnter.Value = val;
					// Some names are RegString constants and others are inline literals. A literal
					// must be spelled exactly as callers pass it: "verifyfilewrite" would not
					// match "VerifyFileWrite" and would only be written to the registry.
					if (RegString == "ComponentLibraryShowAllSymbols")
						Options.Instance.ComponentLibraryShowAllSymbols.Value = val;
					if (RegString == RegStringComponentLibraryTopMost)
						Options.Instance.ComponentLibraryTopMost.Value = val;
					if (RegString == RegStringCompressFiles)
						Options.Instance.CompressFiles.Value = val;
					if (RegString == "VerifyFileWrite")
						Options.Instance.VerifyFileWrite.Value = val;
					if (RegString == RegStringCreateBackupFiles)
						Options.Instance.CreateBackupFiles.Value = val;
					if (RegString == RegStringCreateFolderForNewProjects)
						Options.Instance.CreateFolderForNewProjects.Value = val;
					if (RegString == RegStringDrawingFrameEditor)
						Options.Instance.DrawingFrameEditor.Value = val;
					// Here the registry name and the property name differ. "ElLineColorBasedOnPot"
					// sets SimElLineColorBasedOnPot, so renaming the property does not change the
					// stored value name.
					if (RegString == "ElLineColorBasedOnPot")
						Options.Instance.SimElLineColorBasedOnPot.Value = val;
					if (RegString == RegStringEnableAddOns)
						Options.Instance.EnableAddOns.Value = val;
					if (RegString == RegStringEnableAutoConnect)
						Options.Instance.EnableAutoConnect.Value = val;
					if (RegString == RegStringEnableBackgroundCheck)
						Options.Instance.EnableBackgroundCheck.Value = val;
					if (RegString == RegStringEnableDDEConnection)
						Options.Instance.EnableDDEConnection.Value = val;
					if (RegString == RegStringEnableDefineConnectors)
						Options.Instance.EnableDefineConnectors.Value = val;
					if (RegString == RegStringEnableZalleviaOnlineServices)
						Options.Instance.EnableZalleviaOnlineServices.Value = val;
					if (RegString == RegStringEnableSound)
						Options.Instance.EnableSound.Value = val;
					if (RegString == RegStringExpertMode)
						Options.Instance.ExpertMode.Value = val;
					if (RegString == RegStringExportPDFLinks)
						Options.Instance.ExportPDFLinks.Value = val;
					if (RegString == RegStringForceFolderLocations)
						Options.Instance.ForceFolderLocations.Value = val;
					// The four Frame...DesignationText entries are handled as bool flags in this
					// overload, whatever their names suggest.
					if (RegString == RegStringFrameDesignationText)
						Options.Instance.FrameDesignationText.Value = val;
					if (RegString == RegStringFrameElectricDesignationText)
						Options.Instance.FrameElectricDesignationText.Value = val;
					if (RegString == RegStringFrameFluidicDesignationText)
						Options.Instance.FrameFluidicDesignationText.Value = val;
					if (RegString == RegStringFrameUserDefinedDesignationText)
						Options.Instance.FrameUserDefinedDesignationText.Value = val;
					if (RegString == RegStringFuzzySearch)
						Options.Instance.FuzzySearch.Value = val;
					// The three Grafcet simulation flags keep their unprefixed registry names but
					// set Sim-prefixed properties.
					if (RegString == "GrafcetEnableMonitoring")
						Options.Instance.SimGrafcetEnableMonitoring.Value = val;
					if (RegString == "GrafcetPauseOnActionFailed")
						Options.Instance.SimGrafcetPauseOnActionFailed.Value = val;
					if (RegString == "GrafcetSoundOnActionFailed")
						Options.Instance.SimGrafcetSoundOnActionFailed.Value = val;
					if (RegString == "HideDlgHelpButton")
						Options.Instance.HideDlgHelpButton.Value = val;
					if (RegString == RegStringIgnoreLinkLabelCase)
						Options.Instance.IgnoreLinkLabelCase.Value = val;
					if (RegString == "IgnoreValueRange")
						Options.Instance.IgnoreValueRange.Value = val;
					if (RegString == RegStringInheritFromGlobalOptions)
						Options.Instance.InheritFromGlobalOptions.Value = val;
					if (RegString == RegStringInsertBoxMaximized)
						Options.Instance.InsertBoxMaximized.Value = val;
					if (RegString == RegStringInsertBoxShoppingBasketMaximized)
						Options.Instance.InsertBoxShoppingBasketMaximized.Value = val;
					if (RegString == RegStringInsertFluidDrawSymbolInsteadOfCatalogSymbol)
						Options.Instance.InsertFluidDrawSymbolInsteadOfCatalogSymbol.Value = val;
					// Each MessageDrawingWarning name is a literal identical to its property name,
					// and the bool is assigned exactly as passed, with no inversion.
					if (RegString == "MessageDrawingWarningAmbiguousTerminalStripReferences")
						Options.Instance.MessageDrawingWarningAmbiguousTerminalStripReferences.Value = val;
					if (RegString == "MessageDrawingWarningAmbiguousLabelLinks")
						Options.Instance.MessageDrawingWarningAmbiguousLabelLinks.Value = val;
					if (RegString == "MessageDrawingWarningCorrectedParameterSet")
						Options.Instance.MessageDrawingWarningCorrectedParameterSet.Value = val;
					if (RegString == "MessageDrawingWarningCyclicObjectReferences")
						Options.Instance.MessageDrawingWarningCyclicObjectReferences.Value = val;
					if (RegString == "MessageDrawingWarningDigitalLoops")
						Options.Instance.MessageDrawingWarningDigitalLoops.Value = val;
					if (RegString == "MessageDrawingWarningDigitalOutputsConnected")
						Options.Instance.MessageDrawingWarningDigitalOutputsConnected.Value = val;
					if (RegString == "MessageDrawingWarningDuplicatedCrossReferenceLabels")
						Options.Instance.MessageDrawingWarningDuplicatedCrossReferenceLabels.Value = val;
					if (RegString == "MessageDrawingWarningDuplicatedIdentificationLabels")
						Options.Instance.MessageDrawingWarningDuplicatedIdentificationLabels.Value = val;
					if (RegString == "MessageDrawingWarningGrafcetConnections")
						Options.Instance.MessageDrawingWarningGrafcetConnections.Value = val;
					if (RegString == "MessageDrawingWarningGrafcetSyntax")
						Options.Instance.MessageDrawingWarningGrafcetSyntax.Value = val;
					if (RegString == "MessageDrawingWarningIncompatibleConnections")
						Options.Instance.MessageDrawingWarningIncompatibleConnections.Value = val;
					if (RegString == "MessageDrawingWarningInvalidParameterSet")
						Options.Instance.MessageDrawingWarningInvalidParameterSet.Value = val;
					if (RegString == "MessageDrawingWarningLinesThroughConnectors")
						Options.Instance.MessageDrawingWarningLinesThroughConnectors.Value = val;
					if (RegString == "MessageDrawingWarningMissingTranslationTexts")
						Options.Instance.MessageDrawingWarningMissingTranslationTexts.Value = val;
					if (RegString == "MessageDrawingWarningObjectsOutsideDrawingArea")
						Options.Instance.MessageDrawingWarningObjectsOutsideDrawingArea.Value = val;
					if (RegString == "MessageDrawingWarningOpenDigitalConnectors")
						Options.Instance.MessageDrawingWarningOpenDigitalConnectors.Value = val;
					if (RegString == "MessageDrawingWarningOpenElectricConnectors")
						Options.Instance.MessageDrawingWarningOpenElectricConnectors.Value = val;
					if (RegString == "MessageDrawingWarningOpenHydraulicConnectors")
						Options.Instance.MessageDrawingWarningOpenHydraulicConnectors.Value = val;
					if (RegString == "MessageDrawingWarningOpenPneumaticConnectors")
						Options.Instance.MessageDrawingWarningOpenPneumaticConnectors.Value = val;
					if (RegString == "MessageDrawingWarningSuperimposedLines")
						Options.Instance.MessageDrawingWarningSuperimposedLines.Value = val;
					if (RegString == "MessageDrawingWarningSuperimposedObjects")
						Options.Instance.MessageDrawingWarningSuperimposedObjects.Value = val;
					if (RegString == "MessageDrawingWarningTranslatedNumbers")
						Options.Instance.MessageDrawingWarningTranslatedNumbers.Value = val;
					if (RegString == "MessageDrawingWarningUnassignedCables")
						Options.Instance.MessageDrawingWarningUnassignedCables.Value = val;
					if (RegString == "MessageDrawingWarningUnassignedTerminals")
						Options.Instance.MessageDrawingWarningUnassignedTerminals.Value = val;
					if (RegString == "MessageDrawingWarningUnresolvedObjectLinks")
						Options.Instance.MessageDrawingWarningUnresolvedObjectLinks.Value = val;
					if (RegString == "ModelessDialogs")
						Options.Instance.ModelessDialogs.Value = val;
					if (RegString == "NoDiagramSamples")
						Options.Instance.NoDiagramSamples.Value = val;
					if (RegString == RegStringOpenFilesMaximized)
						Options.Instance.OpenFilesMaximized.Value = val;
					if (RegString == RegStringPartsListExportHeader)
						Options.Instance.PartsListExportHeader.Value = val;
					if (RegString == RegStringPartsListExportQuotation)
						Options.Instance.PartsListExportQuotation.Value = val;
					if (RegString == RegStringPasteStickToMouse)
						Options.Instance.PasteStickToMouse.Value = val;
					if (RegString == RegStringProtectConnectorTexts)
						Options.Instance.ProtectConnectorTexts.Value = val;
					if (RegString == RegStringReferenceSuppressInherited)
						Options.Instance.ReferenceSuppressInherited.Value = val;
					if (RegString == RegStringReverseMouseWheelDirection)
						Options.Instance.ReverseMouseWheelDirection.Value = val;
					if (RegString == RegStringSaveNewProjectAsSingleFile)
						Options.Instance.SaveNewProjectAsSingleFile.Value = val;
					if (RegString == RegStringSearchBoxMaximized)
						Options.Instance.SearchBoxMaximized.Value = val;
					if (RegString == RegStringSetTypeAttribAsIdentCode)
						Options.Instance.SetTypeAttribAsIdentCode.Value = val;
					// "Show_units" is the only Show_ name matched in this bool overload. The other
					// Show_ names are matched only by the int overload, so passing one of them
					// here as a bool updates only the registry.
					if (RegString == "Show_units")
						Options.Instance.Show_units.Value = val;
					if (RegString == "ShowActuatedCloserAsOpener")
						Options.Instance.ShowActuatedCloserAsOpener.Value = val;
					if (RegString == RegStringShowComponentTooltip)
						Options.Instance.ShowComponentTooltip.Value = val;
					if (RegString == RegStringShowConnectorSnap)
						Options.Instance.ShowConnectorSnap.Value = val;
					if (RegString == "ShowDiagnosisToolStrip")
						Options.Instance.ShowDiagnosisToolStrip.Value = val;
					if (RegString == RegStringShowDimensionUnit)
						Options.Instance.ShowDimensionUnit.Value = val;
					// ShowFlowAnimation and ShowFlowDirection also set Sim-prefixed properties
					// while keeping their shorter registry names.
					if (RegString == "ShowFlowAnimation")
						Options.Instance.SimShowFlowAnimation.Value = val;
					if (RegString == "ShowFlowDirection")
						Options.Instance.SimShowFlowDirection.Value = val;
					if (RegString == RegStringShowGrid)
						Options.Instance.ShowGrid.Value = val;
					if (RegString == RegStringShowInternalConnectorDesignation)
						Options.Instance.ShowInternalConnectorDesignation.Value = val;
					if (RegString == RegStringShowPageBorders)
						Options.Instance.ShowPageBorders.Value = val;
					if (RegString == RegStringShowPageSplitters)
						Options.Instance.ShowPageSplitters.Value = val;
					if (RegString == RegStringShowRulers)
						Options.Instance.ShowRulers.Value = val;
					if (RegString == "SimDebug")
						Options.Instance.SimDebug.Value = val;
					if (RegString == "SimSyncScreen")
						Options.Instance.SimSyncScreen.Value = val;
					if (RegString == RegStringSmartTextMove)
						Options.Instance.SmartTextMove.Value = val;
					if (RegString == RegStringSnapToCenter)
						Options.Instance.SnapToCenter.Value = val;
					if (RegString == RegStringSnapToConnector)
						Options.Instance.SnapToConnector.Value = val;
					if (RegString == RegStringSnapToEndPoint)
						Options.Instance.SnapToEndPoint.Value = val;
					// Each snap flag is assigned on its own, and this method enforces no
					// combination among them.
					if (RegString == RegStringSnapToGrid)
						Options.Instance.SnapToGrid.Value = val;
					if (RegString == RegStringSnapToIntersection)
						Options.Instance.SnapToIntersection.Value = val;
					if (RegString == RegStringSnapToMidPoint)
						Options.Instance.SnapToMidPoint.Value = val;
					if (RegString == RegStringSoundBuzzer)
						Options.Instance.SoundBuzzer.Value = val;
					if (RegString == RegStringSoundCylinder)
						Options.Instance.SoundCylinder.Value = val;
					if (RegString == RegStringSoundRelay)
						Options.Instance.SoundRelay.Value = val;
					if (RegString == RegStringSoundSwitch)
						Options.Instance.SoundSwitch.Value = val;
					if (RegString == RegStringSoundValve)
						Options.Instance.SoundValve.Value = val;
					if (RegString == RegStringSpecialPrinterPropsDialog)
						Options.Instance.SpecialPrinterPropsDialog.Value = val;
					if (RegString == RegStringStrictConnections)
						Options.Instance.StrictConnections.Value = val;
					if (RegString == RegStringUnplacedObjects)
						Options.Instance.UnplacedObjects.Value = val;
					if (RegString == RegStringValveActPosCompat)
						Options.Instance.ValveActPosCompat.Value = val;
					if (RegString == RegStringWindowMaximized)
						Options.Instance.WindowMaximized.Value = val;
					if (RegString == RegStringWriteLockFiles)
						Options.Instance.WriteLockFiles.Value = val;
				}
				// bool.ToString() gives "True" or "False", so the flag is stored as REG_SZ text
				// rather than a number, and code reading it back must parse that text. Any
				// exception from SetValue comes after the Options property has already been
				// assigned. One example is UnauthorizedAccessException on a key opened without
				// write access.
				regKey.SetValue(RegString, val.ToString());
			}

			/// <summary>
			/// Stores option in registry.
			/// </summary>
			/// <param name="regKey">Registry key</param>
			/// <param name="RegString">Registry value name</param>
			/// <param name="val">Value</param>
			private void StoreOption(RegistryKey regKey, string RegString, int val) {
				// An int argument binds to this overload, and so does a byte or short. A long
				// binds to the double overload instead, because long converts implicitly to double
				// but not to int.
				if (SharedResources.IsComponentInstalled(SharedResources.Component.FluidDrawV6)) {
					// A name missing from this list is written to the registry but leaves Options
					// untouched. This includes a name listed only under another overload's type:
					// "Show_units" passed as an int reaches only the registry.
					if (RegString == RegStringAutoInsertMaxCount)
						Options.Instance.AutoInsertMaxCount.Value = val;
					if (RegString == RegStringAutomaticUpdates)
						Options.Instance.AutomaticUpdates.Value = val;
					if (RegString == RegStringAutoScaleMinSize)
						Options.Instance.AutoScaleMinSize.Value = val;
					if (RegString == "ComponentLibrarySelectedTab")
						Options.Instance.ComponentLibrarySelectedTab.Value = val;
					if (RegString == RegStringComponentLibrarySymbolSize)
						Options.Instance.ComponentLibrarySymbolSize.Value = val;
					if (RegString == RegStringDimensionDecimals)
						Options.Instance.DimensionDecimals.Value = val;
					if (RegString == RegStringDimensionDefaultLayer)
						Options.Instance.DimensionDefaultLayer.Value = val;
					// "GrafcetMode" sets SimGrafcetMode. No range check is made here, so any int
					// the caller supplies, including a negative one, goes to both the property and
					// the registry.
					if (RegString == "GrafcetMode")
						Options.Instance.SimGrafcetMode.Value = val;
					if (RegString == RegStringIDC)
						Options.Instance.IDC.Value = val;
					if (RegString == RegStringLeftDockActiveTab)
						Options.Instance.LeftDockActiveTab.Value = val;
					if (RegString == RegStringLeftDockWidth)
						Options.Instance.LeftDockWidth.Value = val;
					if (RegString == "NumberOfDecimals")
						Options.Instance.NumberOfDecimals.Value = val;
					// The four printer margins are copied as raw ints with no unit conversion in
					// this method, so Options and the registry hold the same number in whatever
					// unit the caller used.
					if (RegString == RegStringPrinterMarginBottom)
						Options.Instance.PrinterMarginBottom.Value = val;
					if (RegString == RegStringPrinterMarginLeft)
						Options.Instance.PrinterMarginLeft.Value = val;
					if (RegString == RegStringPrinterMarginRight)
						Options.Instance.PrinterMarginRight.Value = val;
					if (RegString == RegStringPrinterMarginTop)
						Options.Instance.PrinterMarginTop.Value = val;
					if (RegString == RegStringProductSubSet)
						Options.Instance.ProductSubSet.Value = val;
					if (RegString == RegStringRightDockActiveTab)
						Options.Instance.RightDockActiveTab.Value = val;
					if (RegString == RegStringRightDockWidth)
						Options.Instance.RightDockWidth.Value = val;
					// The Show_ names are matched with their exact letter case. "Show_a" and a
					// hypothetical "Show_A" are different names, and only the spellings listed
					// here reach Options.
					if (RegString == "Show_a")
						Options.Instance.Show_a.Value = val;
					if (RegString == "Show_D")
						Options.Instance.Show_D.Value = val;
					if (RegString == "Show_F")
						Options.Instance.Show_F.Value = val;
					if (RegString == "Show_I")
						Options.Instance.Show_I.Value = val;
					if (RegString == "Show_O")
						Options.Instance.Show_O.Value = val;
					if (RegString == "Show_p")
						Options.Instance.Show_p.Value = val;
					if (RegString == "Show_q")
						Options.Instance.Show_q.Value = val;
					if (RegString == "Show_U")
						Options.Instance.Show_U.Value = val;
					if (RegString == "Show_v")
						Options.Instance.Show_v.Value = val;
				}
				// Because the int is passed boxed as an object, RegistryKey.SetValue infers
				// REG_DWORD, while the other overloads write text. For example, 120 is stored as
				// the DWORD 0x78, not the string "120".
				regKey.SetValue(RegString, val);
			}

			/// <summary>
			/// Stores option in registry.
			/// </summary>
			/// <param name="regKey">Registry key</param>
			/// <param name="RegString">Registry value name</param>
			/// <param name="val">Value</param>
			private void StoreOption(RegistryKey regKey, string RegString, char val) {
				SharedResources.IsComponentInstalled(SharedResources.Component.FluidDrawV6);
				// The char is stored as a one-character REG_SZ string, so 'X' becomes "X", and
				// nothing is copied into Options from this overload. A char argument binds here
				// rather than to the int overload, because an exact type match beats the implicit
				// char-to-int conversion.
				regKey.SetValue(RegString, val.ToString());
			}

			/// <summary>
			/// Stores option in registry.
			/// </summary>
			/// <param name="regKey">Registry key</param>
			/// <param name="RegString">Registry value name</param>
			/// <param name="val">Value</param>
			private void StoreOption(RegistryKey regKey, string RegString, double val) {
				// A float argument also binds here through its implicit widening to double, as
				// does a long.
				if (SharedResources.IsComponentInstalled(SharedResources.Component.FluidDrawV6)) {
					// Except for SimSlowMotionFactor, each double is assigned to Options
					// unchanged. A font size such as 8.5 keeps its fraction in memory, while the
					// registry gets its text form.
					if (RegString == RegStringAutoInsertFontSize)
						Options.Instance.AutoInsertFontSize.Value = val;
					if (RegString == RegStringCableListFontSize)
						Options.Instance.CableListFontSize.Value = val;
					if (RegString == RegStringCableMapFontSize)
						Options.Instance.CableMapFontSize.Value = val;
					if (RegString == RegStringComponentIDFontSize)
						Options.Instance.ComponentIDFontSize.Value = val;
					if (RegString == RegStringConnectorIDFontSize)
						Options.Instance.ConnectorIDFontSize.Value = val;
					if (RegString == RegStringContactImageFontSize)
						Options.Instance.ContactImageFontSize.Value = val;
					if (RegString == RegStringCrossReferenceFontSize)
						Options.Instance.CrossReferenceFontSize.Value = val;
					if (RegString == RegStringDefaultTextFontSize)
						Options.Instance.DefaultTextFontSize.Value = val;
					if (RegString == RegStringDimensionFontSize)
						Options.Instance.DimensionFontSize.Value = val;
					if (RegString == RegStringDimensionScale)
						Options.Instance.DimensionScale.Value = val;
					if (RegString == RegStringGridWidth)
						Options.Instance.GridWidth.Value = val;
					if (RegString == RegStringLineIDFontSize)
						Options.Instance.LineIDFontSize.Value = val;
					if (RegString == RegStringPartsListFontSize)
						Options.Instance.PartsListFontSize.Value = val;
					if (RegString == RegStringScreenResolution)
						Options.Instance.ScreenResolution.Value = val;
					// SimOutputInterval is passed through as given, unlike the slow-motion factor
					// just below.
					if (RegString == "SimOutputInterval")
						Options.Instance.SimOutputInterval.Value = val;
					// SimSlowMotionFactor is the only entry whose value is transformed: Options
					// gets the reciprocal, while the registry keeps val itself. For val = 4 the
					// property becomes 0.25 and the registry gets "4", and val = 0.5 gives 2.0.
					// Since this is floating-point division, val = 0 gives PositiveInfinity rather
					// than an exception.
					if (RegString == "SimSlowMotionFactor")
						Options.Instance.SimSlowMotionFactor.Value = (1.0 / val);
					if (RegString == RegStringTerminalAssignmentDiagFontSize)
						Options.Instance.TerminalAssignmentDiagFontSize.Value = val;
					if (RegString == RegStringTerminalIDFontSize)
						Options.Instance.TerminalIDFontSize.Value = val;
					if (RegString == RegStringTubeListFontSize)
						Options.Instance.TubeListFontSize.Value = val;
					if (RegString == RegStringWiringListFontSize)
						Options.Instance.WiringListFontSize.Value = val;
				}
				// double.ToString() formats with the current thread culture, so 2.5 is stored as
				// "2.5" under en-US and as "2,5" under de-DE. The value is REG_SZ text, and a
				// reader must parse it with a matching culture.
				regKey.SetValue(RegString, val.ToString());
			}

			/// <summary>
			/// Stores option in registry.
			/// </summary>
			/// <param name="regKey">Registry key</param>
			/// <param name="RegString">Registry value name</param>
			/// <param name="val">Value</param>
			private void StoreOption(RegistryKey regKey, string RegString, string val) {
				// Strings go to both Options and the registry with no trimming or checking in this
				// method, so an empty string is assigned and stored as given.
				if (SharedResources.IsComponentInstalled(SharedResources.Component.FluidDrawV6)) {
					if (RegString == RegStringAutoInsertAttribute)
						Options.Instance.AutoInsertAttribute.Value = val;
					if (RegString == RegStringComponentLibraryDock)
						Options.Instance.ComponentLibraryDock.Value = val;
					if (RegString == RegStringDDEServerName)
						Options.Instance.DDEServerName.Value = val;
					// The Default_..._unit names are literals matched exactly, including case, and
					// each sets the property with the same name.
					if (RegString == "Default_a_unit")
						Options.Instance.Default_a_unit.Value = val;
					if (RegString == "Default_F_unit")
						Options.Instance.Default_F_unit.Value = val;
					if (RegString == "Default_I_unit")
						Options.Instance.Default_I_unit.Value = val;
					if (RegString == "Default_m_unit")
						Options.Instance.Default_m_unit.Value = val;
					if (RegString == "Default_p_unit")
						Options.Instance.Default_p_unit.Value = val;
					if (RegString == "Default_Per_unit")
						Options.Instance.Default_Per_unit.Value = val;
					if (RegString == "Default_q_hyd_unit")
						Options.Instance.Default_q_hyd_unit.Value = val;
					if (RegString == "Default_q_pneu_unit")
						Options.Instance.Default_q_pneu_unit.Value = val;
					if (RegString == "Default_rpm_unit")
						Options.Instance.Default_rpm_unit.Value = val;
					if (RegString == "Default_U_unit")
						Options.Instance.Default_U_unit.Value = val;
					if (RegString == "Default_v_unit")
						Options.Instance.Default_v_unit.Value = val;
					if (RegString == "Default_Vol_unit")
						Options.Instance.Default_Vol_unit.Value = val;
					if (RegString == "DimensionAngleUnit")
						Options.Instance.DimensionAngleUnit.Value = val;
					if (RegString == RegStringDimensionUnit)
						Options.Instance.DimensionUnit.Value = val;
					if (RegString == RegStringGridStyle)
						Options.Instance.GridStyle.Value = val;
					if (RegString == RegStringGridUnit)
						Options.Instance.GridUnit.Value = val;
					if (RegString == RegStringLanguageCustom)
						Options.Instance.LanguageCustom.Value = val;
					if (RegString == RegStringLanguageProductCatalogue)
						Options.Instance.LanguageProductCatalogue.Value = val;
					if (RegString == RegStringLanguageProgram)
						Options.Instance.LanguageProgram.Value = val;
					// LastSelectedDataBase and LastSelectedTranslationTable use literal names that
					// equal their property names. They are separate from the
					// RegStringTranslationTable entry below, which sets TranslationTable.
					if (RegString == "LastSelectedDataBase")
						Options.Instance.LastSelectedDataBase.Value = val;
					if (RegString == "LastSelectedTranslationTable")
						Options.Instance.LastSelectedTranslationTable.Value = val;
					if (RegString == RegStringPartsListExportDelimiter)
						Options.Instance.PartsListExportDelimiter.Value = val;
					if (RegString == RegStringProjectTreeDock)
						Options.Instance.ProjectTreeDock.Value = val;
					if (RegString == RegStringTranslationTable)
						Options.Instance.TranslationTable.Value = val;
					// ZoomKey is kept as a string both in Options and in the registry, and this
					// method puts no format on it.
					if (RegString == RegStringZoomKey)
						Options.Instance.ZoomKey.Value = val;
				}
				// A string value makes SetValue write REG_SZ. A null val is first assigned to any
				// matching Options property, and RegistryKey.SetValue then rejects it with
				// ArgumentNullException. In that case Options holds null while the registry keeps
				// its earlier value.
				regKey.SetValue(RegString, val);
			}
		}
	}
}
