/*
 * Builds a cell from an XML node: a TextCell when the node has a "text" child, otherwise a SubCell
 * with a null argument.
 */
using System;
using System.Xml;

namespace ValdeVan.FluidTools.Table.Base
{
    public class CellReader
    {
        #region Methods

        public CellBase CreateFromXML(XmlNode node)
        {
            CellBase cell = new SubCell(null);
            try
            {
                if (node.SelectSingleNode("text") != null)
                {
                    cell = new TextCell();
                }
                // If Load throws, the error is swallowed and the partly loaded cell is still
                // returned.
                cell.Load(node);
            }
            catch (Exception) { }
            return cell;
        }

        #endregion
    }
}
