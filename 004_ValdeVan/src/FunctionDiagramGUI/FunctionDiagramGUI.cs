using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace FunctionDiagramGUI
{
    /// <summary>
    /// The function diagram editor (_c31c_) under the name the main window creates it by.
    /// </summary>
    public class FunctionDiagramGUI : _c31c_
    {
        public FunctionDiagramGUI(Dictionary<string, string> tildeTextDic, MemoryStream diagramStream, OpenHelp openHelp, string[] layerNames, int layerIndex, Point location)
            : base(tildeTextDic, diagramStream, openHelp, layerNames, layerIndex, location)
        {
        }
    }
}
