/*
 * Holds the default display texts for the shortcut and ribbon-customisation dialogs. Each text is
 * paired with the tilde key under which a translation table would list it. Every field is a
 * mutable internal static string, so code in the assembly can replace a default at run time.
 * KeysConverter.GetKeysString reads the Control, Alt and Shift texts directly when it builds
 * shortcut labels.
 */
using System.Windows.Forms;

namespace RenlaRix
{
    internal static class RibbonTranslations
	{
		#region shortcuts
		//Keys
		internal static string NoShortCutTilde = $"~RibbonCustomizeNoShortcut";
        /// <summary>
        /// Defaults are wrapped in asterisks, while the tilde keys are not. The $ prefix here and
        /// on NoShortCutTilde has no placeholders, so both are plain literals.
        /// </summary>
        internal static string NoShortcutTranslation = $"*- None -*";
		/// <summary>
		/// Built from Keys names, this yields "~KeyShift". That matches the "~Key" plus enum-name
		/// pattern GetKeysString looks up in KeysConverter.TranslationDic, and the alt and control
		/// tildes below follow the same pattern.
		/// </summary>
		internal static string shiftTilde = $"~Key{Keys.Shift.ToString()}";
		internal static string shiftTranslation = "*Shift*";
		internal static string altTilde = $"~Key{Keys.Alt.ToString()}";
		internal static string altTranslation = "*Alt*";
		internal static string controlTilde = $"~Key{Keys.Control.ToString()}";
		/// <summary>
		/// GetKeysString puts this text first, then alt, then shift, each followed by " + ", so
		/// these defaults appear verbatim in shortcut labels.
		/// </summary>
		internal static string controlTranslation = "*Control*";
		//OverwriteShortCut
		internal static string shortcutAlreadyAssignedTilde = "~RibbonCustomizeShortcutAlreadyAssignedTo";
        internal static string shortcutAlreadyAssignedTranslation = "*This shortcut is already assigned to \"#\".*";
        internal static string overwriteShortcutTilde = "~RibbonCustomizeReassignShortcut";
        internal static string overwriteShortcutTranslation = "*Do you want to reassign the shortcut that is currently used for \"#\"?*";
        internal static string overwriteShortcutCaptionTilde = "~RibbonCustomizeReassignShortcutCaption";
        internal static string overwriteShortcutCaptionTranslation = "*Reassign Shortcut?*";
        //DiscardShortCut
        internal static string discardAssignmentTilde = "~RibbonCustomizeDiscardAssignment";
        internal static string discardAssignmentTranslation = "*The shortcut is not yet assigned to the command. Discard the shortcut?*";
        internal static string discardAssignmentCaptionTilde = "~RibbonCustomizeDiscardAssignmentCaption";
        internal static string discardAssignmentCaptionTranslation = "*Discard Shortcut?*";
        //ShortcutListview
        internal static string hierarchyTilde = "~RibbonCustomizeHierarchy";
        internal static string hierarchyTranslation = "*Command path*";
        internal static string removeAllShortcutsMessageTilde = "~RibbonCustomizeRemoveAllShortcutsMessage";
        internal static string removeAllShortcutsMessageTranslation = "*Do you really want to remove all currently assigned shortcuts?*";
        internal static string removeAllShortcutsCaptionTilde = "~RibbonCustomizeRemoveAllShortcutsCaption";
        internal static string removeAllShortcutsCaptionTranslation = "*Remove all shortcuts?*";
        //RibbonCustomize
        internal static string discardChangesStringTilde = "~RibbonCustomizeDiscardChangesMessage";
        internal static string discardChangesTranslation = "*There are unsaved changes. Do you want to discard all changes?*";
        /// <summary>
        /// The trailing '?' is part of the lookup key. This key also lacks the "~RibbonCustomize"
        /// prefix that most keys here use.
        /// </summary>
        internal static string discardChangesCaptionTilde = "~QuestionDiscardChanges?";
        internal static string discardChangesCaptionTranslation = "*Discard Changes?*";
        internal static string resetAllMessageTilde = "~RibbonCustomizeResetAllMessage";
        internal static string resetAllMessageTranslation = "*Do you really want to restore the default settings? All changes will be reverted.*";
        /// <summary>
        /// Also outside the "~RibbonCustomize" prefix, as are the file-error keys below.
        /// </summary>
        internal static string resetAllCaptionTilde = "~QuestionRestoreDefaults";
        internal static string resetAllCaptionTranslation = "*Restore default?*";
        internal static string importFailedTilde = "~MessageFailedToLoadFile";
        internal static string importFailedTranslation = "*Failed to load file.*";
        internal static string importFailedCaptionTilde = "~CaptionFileError";
        internal static string importFailedCaptionTranslation = "*File Error*";
        internal static string exportFileFailedMessageTilde = "~MessageFailedToSaveFile";
        internal static string exportFileFiledMessageTranslation = "*Writing the file failed.*";
        /// <summary>
        /// Same key and default as importFailedCaptionTilde, so one translation entry serves both
        /// file-error captions.
        /// </summary>
        internal static string exportFileFailedCaptionTilde = "~CaptionFileError";
        internal static string exportFileFailedCaptionTranslation = "*File Error*";
        //CustomButton
        internal static string largeSymbolTilde = "~RibbonCustomizeLargeSymbolCheck";
        internal static string largeSymbolTranslation = "*Large Symbol*";
        //PicEdit
        internal static string modeFlatTilde = "~RibbonCustomizeModeCommands";
        internal static string modeFlatTranslation = "*Commands*";
        internal static string modeTreeViewTilde = "~RibbonCustomizeModePages";
        internal static string modeTreeViewTranslation = "*Pages*";
        internal static string newGroupTilde = "~RibbonCustomizeAddNewGroup";
        internal static string newGroupTranslation = "*New Group*";
        internal static string newPageTilde = "~RibbonCustomizeAddNewPage";
        internal static string newPageTranslation = "*New Page*";
        internal static string revertNameTilde = "~RibbonCustomizeRevertName";
        /// <summary>
        /// Like the shortcut-assignment messages, this default embeds a '#' between quotes.
        /// </summary>
        internal static string revertNameTranslation = "*Revert item name to \"#\"*";
        internal static string separatorTilde = "~RibbonCustomizeAddSeparator";
        internal static string separatorTranslation = "*Separator*";
        #endregion
    }
}
