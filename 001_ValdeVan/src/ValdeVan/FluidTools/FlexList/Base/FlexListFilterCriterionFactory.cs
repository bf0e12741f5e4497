/*
 * Rebuilds a filter tree from XML by dispatching on the node name. "and" and "or" elements become
 * groups whose child nodes are loaded recursively in document order. Any other node is loaded as a
 * single criterion. Names are matched case-sensitively, so an element named "AND" is read as a
 * criterion.
 */
using ValdeVan.Common;
using System;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Factory zur Erzeugung eines Filterkritteriums aus einem XmlNode
    /// </summary>
    public static class FlexListFilterCriterionFactory
    {
        /// <summary>
        /// Factory Methode zur Instantiierung eines Filterkritteriums
        /// </summary>
        /// <param name="node">Beschreibendes Element</param>
        /// <returns>FlexListFilterCriterion</returns>
        public static IFlexListFilterElement LoadFromXml( XmlNode node )
        {
            try
            {
                if (string.Equals( node.Name, FlexListFilterCriteriaGroupAND.XmlTagName ) == true)
                {
                    var filterCriteriaGroupAND = new FlexListFilterCriteriaGroupAND();

                    foreach (XmlNode innerNode in node.ChildNodes)
                    {
                        filterCriteriaGroupAND.Criteria.Add( LoadFromXml( innerNode ) );
                    }
                    return filterCriteriaGroupAND;
                }
                else if (string.Equals( node.Name, FlexListFilterCriteriaGroupOR.XmlTagName ) == true)
                {
                    var filterCriteriaGroupOR = new FlexListFilterCriteriaGroupOR();

                    foreach (XmlNode innerNode in node.ChildNodes)
                    {
                        filterCriteriaGroupOR.Criteria.Add( LoadFromXml( innerNode ) );
                    }
                    return filterCriteriaGroupOR;
                }
                else
                {
                    var filterCriterion = new FlexListFilterCriterion();
                    if (filterCriterion.Load( node ) == true)
                    {
                        return filterCriterion;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any failure, including a null node, yields a new empty criterion, and a failure
            // inside a child is caught by that child's own call. An empty criterion has no
            // property and accepts every non-null subject, so a broken entry stops filtering
            // rather than rejecting rows.
            return new FlexListFilterCriterion();
        }
    }
}
