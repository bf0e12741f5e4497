using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace FunctionDiagramGUI
{
    /// <summary>
    /// The function diagram editor (FunctionDiagramEditorForm) under the name the main window creates it by.
    /// </summary>
    public class FunctionDiagramGUI : FunctionDiagramEditorForm
    {
        public FunctionDiagramGUI(Dictionary<string, string> tildeTextDic, MemoryStream diagramStream, OpenHelp openHelp, string[] layerNames, int layerIndex, Point location)
            : base(tildeTextDic, diagramStream, openHelp, layerNames, layerIndex, location)
        {
        }
    }
}
