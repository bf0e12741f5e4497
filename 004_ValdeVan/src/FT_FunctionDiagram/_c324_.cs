using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The text (DsdText) under the name the diagram, the rows, the lines and the editor create and call it by,
    /// with the names of its members they use, and the names the description column (as DsdTextBox) and the
    /// signal symbol (as DiagramTextbox) call it by.
    /// </summary>
    internal class _c324_ : DsdText
    {
        public Color _f5720_() => GetTextColor();
        public void _f5721_(Color c) => SetTextColor(c);
        public void _f5722_(Font font) => SetFont(font);
        public int _f5726_() => GetPos();
        public void _f2a1_(int pos) => SetPos(pos);
        public int _f5727_() => GetFontAttributes();
        public void _f5728_(int fontAttributes) => SetFontAttributes(fontAttributes);
        public DialogResult _f5737_() => ShowEditDialog();
        public static void _f572f_(string text, Font font, out int width, out int height) => MeasureText(text, font, out width, out height);
        public void _f5610_(XElement node, bool isDiagramTextbox, bool isSignallineDescription, bool isSignallineAdditionalDescription, bool isSignalDescription)
            => Write(node, isDiagramTextbox, isSignallineDescription, isSignallineAdditionalDescription, isSignalDescription);
        public override bool _f5615_(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) => ReadLegacy(tokens, ref pos, objectOfId);

        // as a cell of a description column (DsdTextBox)
        /// <summary>Sets the text up as an object of the given type of the older token format; a cell is resized with its column.</summary>
        public void Create(int type, bool resizable) => _f5835_(RESIZEABLE, resizable);
        public void SetPadding(int tolerance) => _f5812_(tolerance);
        public void SetTextFlags(int fontAttributes) => SetFontAttributes(fontAttributes);
        /// <summary>The width of this cell alone (the base width, not the whole column).</summary>
        public void SetTextWidth(double w) => _f5810_(w);
        public void SetIndex(int column) => SetPos(column);

        // as the description of a signal symbol (DiagramTextbox)
        public void SetAlign(int fontAttributes) => SetFontAttributes(fontAttributes);
        /// <summary>The role of the text (its negative position, -2 for a signal description).</summary>
        public void SetDefaultFont(int role) => SetPos(role);
        public void SetPosition(int tolerance) => _f5812_(tolerance);
    }
}
