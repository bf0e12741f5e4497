using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// A layout element (row, cell) that writes its attributes and then its children.
    /// </summary>
    public abstract class AbstractXmlElement : OptionsLayoutBase
    {
        protected AbstractXmlElement(string xmlElementName)
            : base(xmlElementName)
        {
        }

        internal override void WriteElements(XmlWriter writer)
        {
            WriteChildren(writer);
        }

        /// <summary>
        /// Hook for writing child elements. The base writes none.
        /// </summary>
        internal virtual void WriteChildren(XmlWriter writer)
        {
        }
    }
}
