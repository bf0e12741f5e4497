using System.Collections.Generic;

namespace FT_FunctionDiagram
{
    // The names under which the diagram (Dsd), the signal lines and the editor call the signal symbol (DiagramSignal).
    partial class DiagramSignal
    {
        public DsdLineConnector _f2d63_() => GetPort();
        public override bool _f5615_(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) => Read(tokens, ref pos, objectOfId);

        /// <summary>Places the symbol again by its position relative to the rows and steps (after the rows changed).</summary>
        public void _f55f0_()
        {
            PositionFromRel();
            UpdatePrimitives();
        }

        public void UpdateLayout() => _f55f0_();

        /// <summary>The diagram the symbol lies in (the root of its objects).</summary>
        public Dsd GetDsd() => GetRoot() as Dsd;
    }
}
