using System.Xml;

namespace RenlaRix.Extensions
{
    public static class XmlElementExtension
    {
        /// <summary>
        /// This method removes all child nodes of the element
        /// </summary>
        /// <param name="element"></param>
        public static void RemoveAllChildNodes(this XmlElement element)
        {
            if (element == null)
            {
                return;
            }
            // Removing index 0 until empty works because ChildNodes is live and shrinks after each
            // removal. A null element is ignored.
            while (element.ChildNodes.Count > 0)
            {
                element.RemoveChild(element.ChildNodes[0]);
            }
        }
    }
}
