using FunctionDiagramGUI;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The logical connection dialog (SignalLinkDialog) under the name the line connector (DsdLineConnector) opens it by.
    /// </summary>
    internal class _c32a_ : SignalLinkDialog
    {
        /// <summary>The kinds of connection, in the order of SignalLinkDialog.ConnectionType.</summary>
        internal enum ConnectionKind
        {
            Or,
            And,
            And2
        }

        internal _c32a_(ConnectionKind conType, OpenHelp openHelp)
            : base((ConnectionType)conType, openHelp)
        {
        }

        /// <summary>The connection chosen (SelectedConnectionType).</summary>
        internal ConnectionKind SymbolType => (ConnectionKind)SelectedConnectionType;
    }
}
