using FunctionDiagramGUI;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The logical connection dialog (SignalLinkDialog) under the name the line connector (_c31e_) opens it by.
    /// </summary>
    internal class _c32a_ : SignalLinkDialog
    {
        /// <summary>The kinds of connection, in the order of SignalLinkDialog.ConnectionType.</summary>
        internal enum _f57bd_
        {
            Or,
            And,
            And2
        }

        internal _c32a_(_f57bd_ conType, OpenHelp openHelp)
            : base((ConnectionType)conType, openHelp)
        {
        }

        /// <summary>The connection chosen (SelectedConnectionType).</summary>
        internal _f57bd_ SymbolType => (_f57bd_)SelectedConnectionType;
    }
}
