/*
 * Implements the AND group of filter elements: a subject passes only if every child passes. The
 * where text joins the children's expressions with AND inside parentheses. XML is saved under the
 * "and" element name, which the factory recognises when loading.
 */
using System;
using System.CodeDom;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Und-Verknüpfung von Filterkritterien
    /// </summary>
    public class FlexListFilterCriteriaGroupAND : FlexListFilterCriteriaGroup
    {
        public static string XmlTagName = "and";

        public FlexListFilterCriteriaGroupAND() : base()
        {
        }

        protected FlexListFilterCriteriaGroupAND( FlexListFilterCriteriaGroupAND filterGroup ) : base( filterGroup )
        {
        }

        /// <summary>
        /// prüft ob das übergebene Element allen Filterkritterien der Gruppe genügt.
        /// </summary>
        /// <param name="testSubject">zu prüfendes Element</param>
        /// <returns>Liefert wahr, wenn das übergebene Element den Filterkritterien genügt</returns>
        public override bool MeetsCriteria( IFlexListObject testSubject )
        {
            try
            {
                // An empty group has no failing child and so accepts every subject. An exception
                // during testing rejects the subject.
                foreach (var criterion in this.Criteria)
                {
                    if (criterion.MeetsCriteria( testSubject ) == false)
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

        public override string GetWhereExpression( ref int criteriaCounter)
        {
            string sqlWhere = "(";
            foreach (var criterion in this.Criteria)
            {
                // The text starts as "(", so a length above one means a child is already in and
                // needs a separator. With two criteria and the counter at 0, the result is "(0 AND
                // 1)" and the counter ends at 2; an empty group gives "()".
                if (sqlWhere.Length > 1)
                {
                    sqlWhere += " AND ";
                }
                sqlWhere += criterion.GetWhereExpression( ref criteriaCounter );
            }
            sqlWhere += ")";

            return sqlWhere;
        }

        public override IFlexListFilterElement CreateCopy()
        {
            return new FlexListFilterCriteriaGroupAND( this );
        }

        public override System.Xml.XmlElement Save( System.Xml.XmlDocument doc )
        {
            return this.SaveCriteria( doc, FlexListFilterCriteriaGroupAND.XmlTagName );
        }

        public override bool IsEqualTo( IFlexListFilterElement other )
        {
            try
            {
                // An OR group with the same children is not equal, because the type must match
                // before the children are compared.
                var otherAND = other as FlexListFilterCriteriaGroupAND;
                if (otherAND == null)
                {
                    return false;
                }

                if (ReferenceEquals( this, otherAND ))
                {
                    return true;
                }

                return base.IsEqualTo( otherAND );
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
