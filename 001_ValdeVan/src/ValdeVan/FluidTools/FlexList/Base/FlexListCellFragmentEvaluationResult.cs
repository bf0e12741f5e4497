using System;
using System.Collections.Generic;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Result of a fragment evaluation.
	/// </summary>
	class FlexListCellFragmentEvaluationResult
	{
		/// <summary>
		/// Gets all Object IDs from all containing <c>IPropertyValue</c>s that returned something.
		/// </summary>
		public List<long> ObjectIDs
		{
			get
			{
				// Only IDs greater than zero are collected, each once, in first-seen order; values
				// with no IDs add nothing.
				List<long> idList = new List<long>();
				if (PropertyValues != null)
				{
					foreach (IPropertyValue value in PropertyValues)
					{
						if (value.ObjectIDs.Length > 0)
						{
							foreach (long objectID in value.ObjectIDs)
							{
								if ((objectID > 0) && (!idList.Contains(objectID)))
								{
									idList.Add(objectID);
								}
							}
						}
					}
				}

				return idList;
			}
		}

		/// <summary>
		/// Gets required data model objects to cover chached column values.
		/// </summary>
		public List<IPropertyValue> PropertyValues
		{
			get;
			set;
		}

		/// <summary>
		/// Gets whether the evaluated text is empty.
		/// </summary>
		public bool IsEmpty
		{
			get { return String.IsNullOrEmpty(GetText()); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListCellFragmentEvaluationResult"/> class.
		/// </summary>
		public FlexListCellFragmentEvaluationResult() { PropertyValues = new List<IPropertyValue>(1); }

		/// <summary>
		/// The ids of the objects read, as the row's read references.
		/// </summary>
		public List<long> ReadReferences { get { return ObjectIDs; } }

		/// <summary>
		/// The property values the text is made of, as a template's text parameters.
		/// </summary>
		public List<IPropertyValue> TextParamaters { get { return PropertyValues; } }

		/// <summary>
		/// Gets the text with all strings from all PropertyValues...
		/// </summary>
		public string GetText()
		{
			return GetText(null);
		}

		/// <summary>
		/// Gets the text with all strings from all PropertyValues...
		/// </summary>
		public string GetText(IContentTranslator translator)
		{
			try
			{
				string result = String.Empty;
				if (PropertyValues != null)
				{
					foreach (IPropertyValue objectValue in PropertyValues)
					{
						// With a translator, each value is translated line by line before joining,
						// so a multi-line value has every line looked up separately rather than as
						// one block.
						if (translator != null)
						{
							string res = objectValue.GetValue();
							if (res != null && res.Contains(Environment.NewLine))
							{
								string[] tRes = res.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
								for (int i = 0; i < tRes.Length; i++)
								{
									tRes[i] = translator.Translate(tRes[i]);
								}
								res = String.Join(Environment.NewLine, tRes);
							}
							else
							{
								res = translator.Translate(res);
							}

							result = result + res;
						}
						else
						{
							result += objectValue.GetValue();
						}
					}
				}

				// The joined text is translated once more as a whole, after the per-value pass.
				if (translator != null)
				{
					result = translator.Translate(result);
				}

				// Leading and trailing whitespace is trimmed, so a result of only spaces counts as
				// empty for IsEmpty.
				return result.Trim();
			}
			catch (Exception) { }
			return String.Empty;
		}

		/// <summary>
		/// Gets the content for the column and calls translation table service.
		/// </summary>
		public string CreateContentInfo()
		{
			return CreateContentInfo(null);
		}

		/// <summary>
		/// Gets the content for the column and calls translation table service.
		/// </summary>
		public string CreateContentInfo(IContentTranslator translator)
		{
			try
			{
				if (PropertyValues == null || PropertyValues.Count == 0)
				{
					return String.Empty;
				}

				// A single value is returned as its own content, without fixed-text merging or
				// extra translation.
				if (PropertyValues.Count == 1)
				{
					return PropertyValues[0].CreateContentInfo(translator);
				}

				var contentFragments = new List<ContentFragment>();
				foreach (IPropertyValue propertyValue in PropertyValues)
				{
					// A value with no object IDs is treated as fixed text; only such fragments get
					// merged and translated here.
					contentFragments.Add(new ContentFragment(propertyValue.CreateContentInfo(translator), propertyValue.ObjectIDs.Length == 0));
				}

				for (int i = 0; i < contentFragments.Count; i++)
				{
					if (contentFragments[i].IsFixedText == false)
					{
						continue;
					}

					// Finds the end of the run of consecutive fixed-text fragments starting at i.
					int lastGoodIndex = i;
					for (int s = i + 1; s < contentFragments.Count; s++)
					{
						if (contentFragments[s].IsFixedText == false)
						{
							break;
						}

						lastGoodIndex = s;
					}

					if (lastGoodIndex > i)
					{
						// Merges from the back so each removal leaves lower indexes unchanged;
						// e.g. fixed fragments "a","b","c" at 0..2 become one "abc" at index 0.
						for (int c = lastGoodIndex; c > i; c--)
						{
							contentFragments[c - 1].Content += contentFragments[c].Content;
							contentFragments.RemoveAt(c);
						}
					}

					// The merged run is translated as one string, so adjacent fixed texts are
					// looked up together.
					if (translator != null)
					{
						contentFragments[i].Content = translator.Translate(contentFragments[i].Content);
					}
				}

				string res = String.Empty;
				foreach (ContentFragment contentPart in contentFragments)
				{
					res += contentPart.Content;
				}

				return res;
			}
			catch (Exception) { }
			return String.Empty;
		}

		/// <summary>
		/// Creates the template string from the original string which contained column templates for the
		/// property values.
		/// </summary>
		/// <param name="original"> The original string. </param>
		public string CreateTemplateInfoFrom(string original)
		{
			if (String.IsNullOrEmpty(original))
			{
				return String.Empty;
			}

			if (PropertyValues == null || PropertyValues.Count == 0)
			{
				return String.Empty;
			}

			try
			{
				string result = original;
				for (int i = 0; i < PropertyValues.Count; i++)
				{
					// Fixed-text values are skipped; only object-backed values get an index
					// placeholder.
					if (PropertyValues[i].ObjectIDs.Length == 0)
					{
						continue;
					}

					string content = PropertyValues[i].CreateContentInfo(null);
					string placeholder = PropertyValues[i].CreateString();
					// The placeholder uses the value's position in PropertyValues, e.g. the third
					// value becomes "|$2$|".
					string replacement = content.Replace(placeholder, string.Format("|${0}$|", i));
					// Only the first match is replaced, so repeated identical content is mapped to
					// successive values in order.
					result = ReplaceFirstOccurrence(result, content, replacement);
				}

				return result;
			}
			catch (Exception) { }
			return String.Empty;
		}


		/// <summary>
		/// Adds the specified flex list property value.
		/// </summary>
		/// <param name="flexListPropertyValue"> The FM.List property value. </param>
		public void Append(IPropertyValue flexListPropertyValue)
		{
			// Null values are ignored so later loops never meet a null entry.
			if (flexListPropertyValue == null) { return; }

			try
			{
				PropertyValues.Add(flexListPropertyValue);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Adds the property values of another evaluation result.
		/// </summary>
		/// <param name="other"> Another evaluation result. </param>
		public void Append(FlexListCellFragmentEvaluationResult other)
		{
			if (other == null) { return; }

			try
			{
				foreach (IPropertyValue value in other.PropertyValues)
				{
					PropertyValues.Add(value);
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			try
			{
				if (PropertyValues != null)
				{
					PropertyValues.Clear();
				}
				else
				{
					PropertyValues = new List<IPropertyValue>(1);
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Replaces the first occurrence of the search string with the replace string.
		/// </summary>
		/// <param name="original"> The original text in which find and replace shall occur. </param>
		/// <param name="searchText"> The text that shall be replaced. </param>
		/// <param name="replaceText"> The text that shall replace the first occurrence of the search text. </param>
		/// <returns> The result text. </returns>
		string ReplaceFirstOccurrence(string original, string searchText, string replaceText)
		{
			// Uses the culture-sensitive IndexOf overload for the search.
			int pos = original.IndexOf(searchText);
			if (pos < 0)
			{
				return original;
			}

			return original.Remove(pos, searchText.Length).Insert(pos, replaceText);
		}

		/// <summary>
		/// Is the string presentation of this evaluation result (for logging/debugging..).
		/// </summary>
		public override string ToString()
		{
			string result = "{";
			if ((ObjectIDs != null) && (ObjectIDs.Count > 0))
			{
				result += String.Join(" ", Array.ConvertAll(ObjectIDs.ToArray(), item => item.ToString()));
			}
			result += "}";
			return String.Format("EvalResult: '{0}' {1}", GetText() ?? "null", result);
		}

		/// <summary>
		/// This internal class implements a part of the content fragment that shall be used to create the column
		/// content used by the translation table service.
		/// </summary>
		class ContentFragment
		{
			/// <summary>
			/// Gets or sets the content fragment.
			/// </summary>
			public string Content
			{
				get;
				set;
			}

			/// <summary>
			/// Gets or sets whether the content fragment is a fixed text (no ObjectID is set).
			/// </summary>
			public bool IsFixedText
			{
				get;
				set;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ContentFragment"/> class.
			/// </summary>
			/// <param name="contentPart"> The content part. </param>
			/// <param name="isFixedText"> If set to <c>true</c> , the contentPart is a fixed text (no ObjectID was set). </param>
			public ContentFragment(string contentPart, bool isFixedText)
			{
				Content = contentPart;
				IsFixedText = isFixedText;
			}

			/// <summary>
			/// Gets the string presentation of this instance (for logging/debugging..).
			/// </summary>
			public override string ToString()
			{
				return String.Format("'{0}' Fixed: {1}", Content, IsFixedText);
			}
		}
	}
}
