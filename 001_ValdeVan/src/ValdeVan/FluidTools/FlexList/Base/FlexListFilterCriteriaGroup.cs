/*
 * Base of the filter groups, where a group holds an ordered list of elements that are either
 * single criteria or further groups, so filters form a tree. Derived classes decide how the
 * children combine and under which XML element name they are saved. This class supplies deep
 * copying, saving of the children, pairwise equality and a flat enumeration of the leaf criteria.
 */
using ValdeVan.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Filterkritterien-Gruppierung mit logischem und- oder oder-verbund (siehe abgeleitete Klassen)
    /// </summary>
    public abstract class FlexListFilterCriteriaGroup : IFlexListFilterElement, IEnumerable<FlexListFilterCriterion>
    {
        /// <summary>
        /// Liste der Kritterien (die des Filters oder der Oder/Und-Gruppierung, welche auch Filterkritterien enthalten)
        /// </summary>
        public List<IFlexListFilterElement> Criteria;

        public FlexListFilterCriteriaGroup() : base()
        {
            Criteria = new List<IFlexListFilterElement>();
        }

        /// <summary>
        /// Each child is copied through its own CreateCopy, so nested groups are duplicated down to
        /// the leaves. An exception stops the copying and leaves the list partly filled.
        /// </summary>
        protected FlexListFilterCriteriaGroup( FlexListFilterCriteriaGroup filterGroup ) : this()
        {
            try
            {
                foreach (IFlexListFilterElement criterion in filterGroup.Criteria)
                {
                    Criteria.Add(criterion.CreateCopy());
                }
            }
            catch (Exception)
            {
            }
        }

        public abstract bool MeetsCriteria( IFlexListObject testSubject );

        public abstract XmlElement Save( XmlDocument doc );

        protected XmlElement SaveCriteria( XmlDocument doc, string groupName )
        {
            // A missing document or group name yields null instead of an element.
            if (doc == null || string.IsNullOrEmpty( groupName ) == true)
            {
                return null;
            }

            var grouptElem = doc.CreateElement( groupName );
            try
            {
                foreach (var criterion in this.Criteria)
                {
                    // Each child writes its own element, and these are appended in list order,
                    // which the factory reads back in the same order.
                    var criterionNode = criterion.Save( grouptElem.OwnerDocument );
                    grouptElem.AppendChild( criterionNode );
                }
            }
            catch (Exception)
            {
            }
            return grouptElem;
        }

        public abstract string GetWhereExpression( ref int criteriaCounter );

        public abstract IFlexListFilterElement CreateCopy();

        public virtual bool IsEqualTo( IFlexListFilterElement other )
        {
            try
            {
                var otherGroup = other as FlexListFilterCriteriaGroup;
                if (otherGroup == null)
                {
                    return false;
                }

                if (ReferenceEquals( this, otherGroup ))
                {
                    return true;
                }

                // Children are compared position by position, so the same criteria in a different
                // order count as unequal.
                if (this.Criteria.Count != otherGroup.Criteria.Count)
                {
                    return false;
                }

                for (int idx = 0; idx < this.Criteria.Count; idx++)
                {
                    if (this.Criteria[idx].IsEqualTo( otherGroup.Criteria[idx] ) == false)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }


        #region IEnumerable

        public virtual IEnumerator<FlexListFilterCriterion> GetEnumerator()
        {
            // A criterion yields only itself and a nested group yields its own leaves, so AND(a,
            // OR(b, c)) enumerates a, b, c.
            foreach (var innerCriterion in this.Criteria)
            {
                // Aufzählung der einzelnen Filterkritterien
                foreach (var criterion in innerCriterion)
                {
                    yield return criterion;
                }
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
