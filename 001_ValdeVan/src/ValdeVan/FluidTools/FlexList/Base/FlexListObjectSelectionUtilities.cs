/*
 * Turns selection result trees and column content definitions into forms that are easy to iterate.
 * The two enumerables read a tree of object arrays, such as the one
 * FlexListObjectSelection.SelectObjects returns. The first yields only the nodes directly below
 * the root. The second yields one flattened node for each complete path from the root down to a
 * leaf. FlexColumnContentPartsCollection splits a column content definition into an ordered list
 * of parts: quoted literal text, property expressions and any remaining text.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Base
{
	#region FlexListSelectedObjectEnumerable
	/// <summary>
	/// Yields only the root's direct children, each with its whole sub-tree still attached; a null
	/// tree yields nothing.
	/// </summary>
	public class FlexListSelectedObjectEnumerable : IEnumerable<ISimpleTreeNode<IFlexListObject[]>>
	{
		private ISimpleTreeNode<IFlexListObject[]> m_FlexListObjectTree;

		public FlexListSelectedObjectEnumerable(ISimpleTreeNode<IFlexListObject[]> flexListObjectTree)
        {
			m_FlexListObjectTree = flexListObjectTree;
        }

		public IEnumerator<ISimpleTreeNode<IFlexListObject[]>> GetEnumerator()
		{
			if (m_FlexListObjectTree != null)
			{
				foreach (ISimpleTreeNode<IFlexListObject[]> child in m_FlexListObjectTree.Children)
				{
					yield return child;
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
	#endregion

	#region FlexListSelectedObjectEnumerableAllVariations
	public class FlexListSelectedObjectEnumerableAllVariations : IEnumerable<ISimpleTreeNode<IFlexListObject[]>>
	{
		private ISimpleTreeNode<IFlexListObject[]> m_FlexListObjectTree;

		public FlexListSelectedObjectEnumerableAllVariations(ISimpleTreeNode<IFlexListObject[]> flexListObjectTree)
        {
			m_FlexListObjectTree = flexListObjectTree;
        }

		/// <summary>
		/// Visits every node of the tree, but only non-root leaves produce output. For root R with
		/// child a and grandchild b, the leaf b yields a new parentless node whose data is [a, b].
		/// The root object itself is never included.
		/// </summary>
		public IEnumerator<ISimpleTreeNode<IFlexListObject[]>> GetEnumerator()
		{
			if (m_FlexListObjectTree != null)
			{
				foreach (ISimpleTreeNode<IFlexListObject[]> tree in m_FlexListObjectTree)
				{
					if (!tree.IsRoot && tree.IsLeaf)
					{
						List<IFlexListObject> retVal = new List<IFlexListObject>();
						var currentNode = tree;
						// The do-while adds the leaf before any check is made. The loop then stops
						// at the root or at a missing parent, so only the first object of each
						// node between them is collected.
						do
						{
							retVal.Insert(0, currentNode.Data[0]);
							currentNode = currentNode.Parent;
						} while (currentNode != null && currentNode.IsRoot == false);

						yield return new SimpleTreeNode<IFlexListObject[]>(retVal.ToArray());
					}
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
	#endregion

	#region FlexColumnContentPartsList
	internal class FlexColumnContentPart
	{
		#region Public properties
		public string Text { get; set; }
		public bool IsProperty { get; set; }
		#endregion

		#region Constructor(s)
		public FlexColumnContentPart(string text, bool isProperty)
		{
			Text = text;
			IsProperty = isProperty;
		}
		#endregion
	}
	#endregion

	#region FlexColumnContentPartsCollection
	internal class FlexColumnContentPartsCollection : IEnumerable<FlexColumnContentPart>
	{
		#region Constants
		/// <summary>
		/// Matches one or more segments. Each segment is letters, digits or minus, optionally
		/// followed by a [...] or (digits) postfix and a dot. For example,
		/// "measurement.sys-adjust[0].adjust-name" matches as a single property.
		/// </summary>
		internal const string PropertyPattern =
@"(
					[a-zA-Z0-9-]+		  # Property consisting of characters, numbers and minus sign
					(
						(\[.+?\])	  # Postfix with square brackets
						|			  # -or-
						(\([0-9]+?\))  # Postfix with round brackets
					)?				 # Postfix may occur once
					\.?				# Object separator
				)+					 # One or more occurrences
				";
		#endregion

		#region Class members
		private readonly List<FlexColumnContentPart> m_PartsList;
		/// <summary>
		/// The lazy group captures the text between the first pair of quotes, which becomes a
		/// literal part without its surrounding quotes.
		/// </summary>
		private readonly Regex m_TextInQuotesRegex = new Regex("\"(\"*.+?\"*)\"");
		/// <summary>
		/// IgnorePatternWhitespace is required here; without it the layout and # notes in
		/// PropertyPattern would become part of the pattern.
		/// </summary>
		private readonly Regex m_PropertyRegex = new Regex(PropertyPattern, RegexOptions.IgnorePatternWhitespace);
		#endregion

		#region Constructors and destructor
		/// <summary>
		/// Constructs a collection of property/non-property based parts from a column content definition.
		/// </summary>
		/// <param name="columnContentDefinition">Column content definition may be, e.g.
		///		payment.manual-adjust.adjust-name
		///		measurement.sys-adjust[0].adjust-name
		///		"Circuit location:" product.reference St.reference PN.reference</param>
		public FlexColumnContentPartsCollection(string columnContentDefinition)
		{
			m_PartsList = SplitColumnDefinition(columnContentDefinition);
		}

		/// <summary>
		/// Quoted text is searched for first, so words inside quotes are never taken as properties.
		/// Text before and after each match is split recursively, which keeps the parts in input
		/// order. For example, "\"Loc:\" a.b c" gives "Loc:", then " ", "a.b", " " and "c". Only
		/// "a.b" and "c" are marked as properties.
		/// </summary>
		private List<FlexColumnContentPart> SplitColumnDefinition(string columnDefinition)
		{
			List<FlexColumnContentPart> parts = new List<FlexColumnContentPart>();
			// Null or empty input gives an empty list rather than a single empty part.
			if (string.IsNullOrEmpty(columnDefinition))
			{
				return parts;
			}

			try
			{
				var textInQuotesMatch = m_TextInQuotesRegex.Match(columnDefinition);
				if (textInQuotesMatch.Success)
				{
					if (textInQuotesMatch.Index > 0)
					{
						var notTextInQuotes = columnDefinition.Substring(0, textInQuotesMatch.Index);

						parts.AddRange(SplitColumnDefinition(notTextInQuotes));
					}

					if (textInQuotesMatch.Groups.Count == 2)
					{
						parts.Add(new FlexColumnContentPart(textInQuotesMatch.Groups[1].Value, false));
					}
					else
					{
						parts.Add(new FlexColumnContentPart(textInQuotesMatch.Value, false));
					}

					if (textInQuotesMatch.Index + textInQuotesMatch.Length < columnDefinition.Length)
					{
						var notTextInQuotes = columnDefinition.Substring(textInQuotesMatch.Index + textInQuotesMatch.Length);

						parts.AddRange(SplitColumnDefinition(notTextInQuotes));
					}
				}
				else
				{
					var propertyMatch = m_PropertyRegex.Match(columnDefinition);
					if (propertyMatch.Success)
					{
						if (propertyMatch.Index > 0)
						{
							var skippedText = columnDefinition.Substring(0, propertyMatch.Index);

							parts.AddRange(SplitColumnDefinition(skippedText));
						}

						parts.Add(new FlexColumnContentPart(propertyMatch.Value, true));

						if (propertyMatch.Index + propertyMatch.Length < columnDefinition.Length)
						{
							var nonProperty = columnDefinition.Substring(propertyMatch.Index + propertyMatch.Length);
							parts.AddRange(SplitColumnDefinition(nonProperty));
						}
					}
					else
					{
						// Text with neither quotes nor a property match, such as a lone space, is
						// kept as one non-property part.
						parts.Add(new FlexColumnContentPart(columnDefinition, false));
					}
				}
			}
			catch (Exception) { }

			return parts;
		}
		#endregion

		public FlexColumnContentPart this[int index]
        {
			get { return m_PartsList[index]; }
        }

		public int Count
		{
			get
			{
				if (m_PartsList != null)
				{
					return m_PartsList.Count;
				}
				return 0;
			}
		}

		#region IEnumerable implementation
		public IEnumerator<FlexColumnContentPart> GetEnumerator()
		{
			return m_PartsList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
	#endregion
}
