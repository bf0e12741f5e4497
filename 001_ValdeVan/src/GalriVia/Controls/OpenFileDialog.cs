/*
 * Names where an extra option control sits in a customized file dialog, and gives the IDs of the
 * dialog's own child controls.
 */
using GalriVia.OS;
using System.Windows.Forms;

namespace GalriVia.Controls
{
    /// <summary>Where the user option control of FileDialogEx sits in the common dialog.</summary>
    public enum OptionControlPosition
    {
        None,
        Right,
        Bottom
    }

    /// <summary>
    /// Every member has an explicit ID, so reordering the members changes no value.
    /// </summary>
    public enum FileDialogControlId
    {
        ButtonOpen = 1,
        ButtonCancel = 2,
        ButtonHelp = 1038,
        GroupFolder = 1088,
        LabelFileType = 1089,
        LabelFileName = 1090,
        LabelLookIn = 1091,
        DefaultView = 1121,
        LeftToolBar = 1184,
        ComboFileName = 1148,
        ComboFileType = 1136,
        ComboFolder = 1137,
        CheckBoxReadOnly = 1040
    }
}
