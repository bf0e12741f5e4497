/*
 * Combines child filter criteria with a logical OR. An object passes when any child passes, and
 * the SQL form joins each child's WHERE expression with " OR " inside one pair of parentheses.
 * Copying, XML saving and content equality are left to the group base class; this type adds only
 * its tag name and a same-type check.
 */
using System;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListFilterCriteriaGroupOR : FlexListFilterCriteriaGroup
	{
		/// <summary>
		/// Element name passed to SaveCriteria. It is a writable static field, so changing it
		/// affects every later save.
		/// </summary>
		public static string XmlTagName = "or";

		public FlexListFilterCriteriaGroupOR() : base()
		{}

		protected FlexListFilterCriteriaGroupOR(FlexListFilterCriteriaGroupOR filterGroup) : base(filterGroup)
		{}

		/// <summary>
		/// Returns true at the first child that matches. An empty Criteria list, or an exception
		/// thrown by any child, gives false, so an empty OR group matches nothing.
		/// </summary>
		public override bool MeetsCriteria(IFlexListObject testSubject)
		{
			try
			{
				foreach (IFlexListFilterCriteria filterCriteria in Criteria)
				{
					if (filterCriteria.MeetsCriteria(testSubject))	// if any of our sub-criteria returns true, we return true
					{
						return true;
					}
				}
			}
			catch (System.Exception ex)
			{}
			return false;
		}

		/// <summary>
		/// criteriaCounter goes by ref through each child in turn, so each child continues from the
		/// value the previous one left.
		/// </summary>
		public override string GetWhereExpression(ref int criteriaCounter)
		{
			string sSqlWhereClause = "(";

			foreach (IFlexListFilterCriteria filterCriteria in Criteria)
			{
				// The text starts as "(" with length 1, so a greater length means a child is
				// already written and needs a separator. Children A and B give "(A OR B)", and no
				// children give "()".
				if (sSqlWhereClause.Length > 1)
				{
					sSqlWhereClause += " OR ";
				}
				sSqlWhereClause += filterCriteria.GetWhereExpression(ref criteriaCounter);
			}

			sSqlWhereClause += ")";
			return sSqlWhereClause;
		}

		public override IFlexListFilterCriteria CreateCopy()
		{
			return new FlexListFilterCriteriaGroupOR(this);
		}

		public override XmlElement Save(XmlDocument doc)
		{
			return SaveCriteria(doc, FlexListFilterCriteriaGroupOR.XmlTagName);
		}

		/// <summary>
		/// Only another OR group can be equal, so an AND group with the same children is not. Same
		/// reference is a shortcut; otherwise the base compares contents.
		/// </summary>
		public override bool IsEqualTo(IFlexListFilterCriteria other)
		{
			try
			{
				FlexListFilterCriteriaGroupOR otherCriteriaGroup = other as FlexListFilterCriteriaGroupOR;
				if (otherCriteriaGroup == null)
				{
					return false;
				}
				if (this == otherCriteriaGroup)
				{
					return true;
				}
				return base.IsEqualTo(otherCriteriaGroup);
			}
			catch (Exception ex)
			{}
			return false;
		}

	}
}
