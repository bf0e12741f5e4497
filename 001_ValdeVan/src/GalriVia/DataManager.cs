/*
 * Declares three plain data classes with public fields and no methods: a symbol-to-connector
 * record with a count, a type with three pin strings, and a label position with horizontal and
 * vertical alignment.
 */
namespace GalriVia
{
    public class SymbolConnectorMapping
    {
        public string symbol;
        public string connector;
        public int count;
        public string name;
        public string value;
    }

    public class ComponentPinMap
    {
        public string type;
        public string pin1;
        public string pin2;
        public string pin3;
    }

    public class LabelPlacement
    {
        public PointD position;
        public FTComponent.ComponentGraphics.TextAlignHor horizontalAlignment;
        public FTComponent.ComponentGraphics.TextAlignVer verticalAlignment;
    }
}
