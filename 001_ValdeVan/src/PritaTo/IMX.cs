using System.Xml.Linq;

namespace PritaTo
{
    /// <summary>
    /// Reading of IMX model trees: "mo" elements (model objects) holding "parameter" elements,
    /// each named by its name attribute.
    /// </summary>
    public partial class IMX
    {
        /// <summary>The attribute's text, or null when the element lacks it.</summary>
        public static string GetAttributeValue(XElement node, string name)
        {
            XAttribute attribute = node?.Attribute(name);
            return attribute?.Value;
        }

        /// <summary>The nearest "mo" element above the node, or null.</summary>
        public static XElement GetParentMo(XElement node)
        {
            for (XElement parent = node?.Parent; parent != null; parent = parent.Parent)
            {
                if (parent.Name == "mo")
                    return parent;
            }
            return null;
        }

        /// <summary>
        /// The "mo" or "parameter" child of the given name, looked for under the node first and
        /// then under each element above it; null when none has it.
        /// </summary>
        public static XElement GetParentChainMoParameter(XElement node, string name)
        {
            for (XElement current = node; current != null; current = current.Parent)
            {
                foreach (XElement child in current.Elements())
                {
                    if ((child.Name == "mo" || child.Name == "parameter") && GetAttributeValue(child, "name") == name)
                        return child;
                }
            }
            return null;
        }
    }
}
