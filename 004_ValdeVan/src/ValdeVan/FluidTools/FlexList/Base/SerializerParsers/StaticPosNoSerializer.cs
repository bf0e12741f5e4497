/*
 * Converts a position-number provider to and from a `<section type="position-numbers">` XML
 * element, which holds options, numberer, product criteria, sorting and user-defined entries in
 * that order. Reading finds the section and fills a new provider in a fixed order. Product
 * criteria go before user-defined entries, so entries are created in a cache that already holds
 * the loaded criteria definitions. Writing builds the same elements, storing most settings only
 * when they differ from the fallback values the reader uses, so omitted attributes read back
 * unchanged. Both directions return null or false on failure instead of throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.Drawing.Frames;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;
using ValdeVan.FluidTools.FlexList.Base.ListSupport;


#pragma warning disable IDE0090
namespace ValdeVan.FluidTools.FlexList.Base.SerializerParsers
{
	/// <summary>
	/// Provides methods for the serialization and deserialization of StaticPosNoProvider objects from or to XML data.
	/// </summary>
	public class StaticPosNoSerializer
	{
		#region ------------------------------------ Xml tags ------------------------------------
		/// <summary>
		/// Element and attribute names shared by the reading and writing methods, so a renamed tag
		/// must still match in both directions and in existing files.
		/// </summary>
		private static class XmlTags
		{
			public static readonly string Section = "section";
			public static readonly string Type = "type";
			public static readonly string PositionNumbers = "position-numbers";

			public static readonly string Options = "options";
			public static readonly string Enabled = "enabled";
			public static readonly string AssignAutomatically = "auto-assign";
			public static readonly string KeepOldNumbers = "keep-old-numbers";
			public static readonly string AssignToExisting = "assign-to-existing";
			public static readonly string Attribute = "attribute";

			public static readonly string Numberer = "numberer";
			public static readonly string Prefix = "prefix";
			public static readonly string Postfix = "postfix";
			public static readonly string StartNo = "start-no";
			public static readonly string StepSize = "step-size";
			public static readonly string NumOfZeros = "num-of-zeros";
			public static readonly string Alphabetic = "alphabetic";
			public static readonly string Numeric = "numeric";

			public static readonly string ProductCriteria = "product-criteria";
			public static readonly string Criterion = "criterion";
			public static readonly string Content = "content";
			public static readonly string Required = "required";
			public static readonly string Width = "width";

			public static readonly string Sorting = "sorting";

			public static readonly string UserDefinedEntries = "user-defined-entries";

			public static readonly string DoDisplay = "display";
			public static readonly string Alignment = "alignment";
			public static readonly string FrameStyle = "frame-style";
		}
		#endregion





		#region -------------------------------- Static fields --------------------------------
		/// <summary>
		/// Separates the values of one user-defined entry on a single line: values "A" and "B" are
		/// written as "A;B" and split back into flex columns 0 and 1.
		/// </summary>
		private static char Delimiter = ';';
		#endregion





		#region ================================ Reading methods ================================

		/// <summary>
		/// Creates a position-number provider instance from a given XML data stream.
		/// </summary>
		/// <param name="stream">An XML data stream.</param>
		/// <param name="defaultAttributeName">An attribute name to be used as default.</param>
		/// <returns>A StaticPosNoProvider object initialized with data from the given stream.</returns>
		public StaticPosNoProvider LoadFromXmlStream(Stream stream, string defaultAttributeName)
		{
			// Check for errors
			if(stream == null)
				return(null);

			// Any exception while loading or parsing ends in the null return below rather than
			// reaching the caller.
			try
			{
				// Load the XML data from the given stream
				XmlDocument xmlDoc = new XmlDocument();
				bool error;

				if(xmlDoc.Load(stream, out error) == false)
					return(null);
					
				// Try to find the node that contains the position-number settings
				string xpath = "//" + XmlTags.Section + "[@" + XmlTags.Type + "='" + XmlTags.PositionNumbers + "']";
				// The leading "//" searches the whole document, and SelectSingleNode takes only
				// the first matching section if several exist.
				XmlNode sectionNode = xmlDoc.SelectSingleNode(xpath);

				// A document without a position-number section yields no provider at all, not a
				// provider with default values.
				if(sectionNode == null)
				{
					return(null);
				}

				// Init the position number properties
				return(LoadFromXmlNode(sectionNode, defaultAttributeName));
			}
			catch(Exception)
			{
			}

			// Couldn't successfully create the position-number provider; return null
			return(null);
		}


		/// <summary>
		/// Creates a position-number provider instance from a given XML node.
		/// </summary>
		/// <param name="node">An XML node.</param>
		/// <param name="defaultAttributeName">An attribute name to be used as default.</param>
		/// <returns>A StaticPosNoProvider object initialized with data from the given XML node.</returns>
		public StaticPosNoProvider LoadFromXmlNode(XmlNode node, string defaultAttributeName)
		{
			// If any load step throws, the partly filled provider is discarded and null is
			// returned.
			try
			{
				// Create a provider and init the position number properties
				StaticPosNoProvider provider = new StaticPosNoProvider(defaultAttributeName);

				// Options and numberer are independent, but the criteria must load before the
				// user-defined entries. LoadProductCriteria resets the cache's column definitions,
				// and LoadUserDefinedEntries then creates entries in that cache by flex index.
				LoadOptions(node, provider);
				LoadNumberer(node, provider);
				LoadProductCriteria(node, provider);
				LoadSortCriteria(node, provider);
				LoadUserDefinedEntries(node, provider);

				return(provider);

			}
			catch(Exception)
			{
			}

			return(null);
		}


		/// <summary>
		/// Without an options element, the provider keeps the values its constructor set. Missing
		/// attributes fall back to false, NorthWest and Ellipse, the same values AppendOptions
		/// leaves out when writing.
		/// </summary>
		private void LoadOptions(XmlNode node, StaticPosNoProvider target)
		{
			if(node == null  || target == null)
				return;

			string xpath = ".//" + XmlTags.Options;
			XmlNode optionsNode = node.SelectSingleNode(xpath);

			if(optionsNode != null)
			{
				// Options
				target.Enabled = optionsNode.GetAttributeAsBool(XmlTags.Enabled, false);
				target.AttributeName = optionsNode.GetAttributeAsString(XmlTags.Attribute, null);
				target.AssignAutomatically = optionsNode.GetAttributeAsBool(XmlTags.AssignAutomatically, false);
				target.KeepOldNumbers = optionsNode.GetAttributeAsBool(XmlTags.KeepOldNumbers, false);
				target.DisplayPositionNumbers = optionsNode.GetAttributeAsBool(XmlTags.DoDisplay, false);
				// Alignment and FrameStyle are stored as strings and converted with the types'
				// explicit string casts in both directions.
				target.Alignment = (Alignment) optionsNode.GetAttributeAsString(XmlTags.Alignment, (string) Alignment.NorthWest);
				target.FrameStyle = (FrameStyle) optionsNode.GetAttributeAsString(XmlTags.FrameStyle, (string) FrameStyle.Ellipse);
			}
		}


		/// <summary>
		/// Only a type attribute exactly equal to "alphabetic" (case-sensitive) creates an
		/// AlphabeticNumberer, and none of its other attributes are read. "numeric", a missing type
		/// or any other value creates a NumericNumberer.
		/// </summary>
		private void LoadNumberer(XmlNode node, StaticPosNoProvider target)
		{
			if(node == null  || target == null)
				return;

			string xpath = ".//" + XmlTags.Numberer;
			XmlNode numNode = node.SelectSingleNode(xpath);

			if(numNode != null)
			{
				PosNoNumberer posNoNumberer;
				string type = numNode.GetAttributeAsString(XmlTags.Type, null);
				
				if(string.Equals(type, XmlTags.Alphabetic))
				{
					posNoNumberer = new AlphabeticNumberer();
				}
				else
				{
					// Numeric attributes that are absent take NumericNumberer.Default's values,
					// matching AppendNumberer, which writes them only when they differ from those
					// defaults.
					posNoNumberer = new NumericNumberer()
					{
						Prefix = numNode.GetAttributeAsString(XmlTags.Prefix, null),
						Postfix = numNode.GetAttributeAsString(XmlTags.Postfix, null),
						StartNo = numNode.GetAttributeAsInt(XmlTags.StartNo, NumericNumberer.Default.StartNo),
						StepSize = numNode.GetAttributeAsInt(XmlTags.StepSize, NumericNumberer.Default.StepSize),
						NumOfZeros = numNode.GetAttributeAsInt(XmlTags.NumOfZeros, NumericNumberer.Default.NumOfZeros)
					};
				}
				
				target.Numberer = posNoNumberer;
			}
		}


		/// <summary>
		/// Replaces the provider's product criteria only when at least one criterion element
		/// exists; otherwise the current criteria stay. The list is trimmed from the end down to
		/// one column, which serves as the insertion point for the first loaded criterion. The
		/// remaining criteria are appended in document order. For example, four existing columns
		/// and three criterion elements: three columns are removed, the first criterion goes in at
		/// the remaining column's position, and two are appended.
		/// </summary>
		private void LoadProductCriteria(XmlNode node, StaticPosNoProvider target)
		{
			if(node == null  || target == null)
				return;

			string xpath = ".//" + XmlTags.ProductCriteria + "/" + XmlTags.Criterion;
			XmlNodeList criterionNodes = node.SelectNodes(xpath);

			// Load entries if we have any. Otherwise keep default values.
			if(criterionNodes != null  &&  criterionNodes.Count > 0)
			{
				// Clear product criteria
				while(target.ProductCriteriaFlexList.Length > 1)
					target.RemoveAttributeFromProductCriteria(target.ProductCriteriaFlexList[target.ProductCriteriaFlexList.Length - 1]);

				// Relevance is switched off only after every criterion has been added, so hiding
				// columns does not run between additions.
				List<int> indicesToHide = new List<int>();

				// Create product-criteria list
				for(int i=0; i<criterionNodes.Count; i++)
				{
					XmlNode criterionNode = criterionNodes[i];

					ProductCriterion criterion = new ProductCriterion()
					{
						AttributeName = criterionNode.GetAttributeAsString(XmlTags.Attribute, null),
						Content = criterionNode.GetAttributeAsString(XmlTags.Content, null),
						Required = criterionNode.GetAttributeAsBool(XmlTags.Required, false),
						ColumnWidth = criterionNode.GetAttributeAsDouble(XmlTags.Width, StaticPosNoProvider.DefaultColumnWidth)
					};

					// A criterion that is not required starts with its column hidden.
					bool hideColumn = ! criterion.Required;

					// The first criterion is added at the position of the remaining first column...
					if(i == 0)
						target.AddProductCriterionAttributeAt(target.ProductCriteriaFlexList[0], criterion);

					// ... all other columns are appended to the end of the list
					else
						target.AddProductCriterionAttribute(criterion);

					// Collect optional columns that are to be hidden
					if(hideColumn)
					{
						indicesToHide.Add(target.ProductCriteriaFlexList[target.ProductCriteriaFlexList.Length - 1]);
					}
				}

				foreach(int attributeFlexIndex in indicesToHide)
				{
					target.SetRelevance(attributeFlexIndex, false);
				}

				// Also init the cache so that it matches the new product criteria
				target.Cache.AttributeDefinitions = target.AttributeDefinitions;
				target.Cache.AttributeFlexList = target.AttributeFlexList;
				target.Cache.ProductCriteriaFlexMap = target.ProductCriteriaFlexMap;
				target.Cache.CriteriaFlexList = target.CriteriaFlexList;
			}
		}

		/// <summary>
		/// The provider's sorting is replaced only when a sorting element exists and the sort list
		/// reports a successful load; otherwise the existing sort criteria are kept.
		/// </summary>
		private void LoadSortCriteria(XmlNode node, StaticPosNoProvider target)
		{
			if(node == null  || target == null)
				return;

			string xpath = ".//" + XmlTags.Sorting;
			XmlNode sortNode = node.SelectSingleNode(xpath);

			// Load sort criteria
			if(sortNode != null)
			{
				FlexListSortCriteriaList sortCriteriaList = new FlexListSortCriteriaList();

				if(sortCriteriaList.Load(sortNode) == true)
					target.SetSortCriteria(sortCriteriaList);
			}
		}

		/// <summary>
		/// Each non-empty line of the element's text becomes one cache entry, and each token goes
		/// to the flex column with the same index. For example, "A;;C" sets column 0 to "A", column
		/// 1 to an empty value and column 2 to "C". A missing or empty element returns before
		/// Clear, so the provider's existing entries survive.
		/// </summary>
		private void LoadUserDefinedEntries(XmlNode node, StaticPosNoProvider target)
		{
			if(node == null  ||  target == null)
				return;

			// Find UserDefinedEntries node
			string xpath = ".//" + XmlTags.UserDefinedEntries;
			XmlNode parentNode = node.SelectSingleNode(xpath);

			if(parentNode == null)
				return;

			// Find InnerText of node
			string innerText = parentNode.InnerText;

			if(string.IsNullOrEmpty(innerText))
				return;

			// Create cache entry for each line
			target.Clear();

			// Trim drops the trailing newline that AppendUserDefinedEntries writes after the last
			// line. Lines are split only on the current Environment.NewLine, and
			// RemoveEmptyEntries skips blank lines.
			string[] lines = innerText.Trim().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

			for(int line=0; line<lines.Length; line++)
			{
				StaticPosNoCacheEntry entry = target.Cache.CreateCacheEntry();

				// StringSplitOptions.None keeps empty tokens, so later values keep their column
				// positions.
				string[] tokens = DelimitedString.Split(lines[line], Delimiter, StringSplitOptions.None);

				for(int i=0; i<tokens.Length; i++)
				{
					entry.SetFlexValue(i, tokens[i]);
				}
			}
		}
		#endregion





		#region ================================ Writing methods ================================

		/// <summary>
		/// Writes a position-number provider instance to an XML file.
		/// </summary>
		/// <param name="provider">A position-number provider.</param>
		/// <param name="stream">A data stream to write the position-number information to.</param>
		public bool WriteToXmlStream(StaticPosNoProvider provider, Stream stream)
		{
			// A null XmlWriterSettings makes XmlWriter.Create use its default settings.
			return(WriteToXmlStream(provider, stream, null));
		}


		/// <summary>
		/// Writes a position-number provider instance to an XML file.
		/// </summary>
		/// <param name="provider">A position-number provider.</param>
		/// <param name="stream">A data stream to write the position-number information to.</param>
		/// <param name="settings">XML-Writer settings to apply for saving the XML code. Can be null.</param>
		public bool WriteToXmlStream(StaticPosNoProvider provider, Stream stream, XmlWriterSettings settings)
		{
			// Null arguments are reported through the false return, like every other failure of
			// this method.
			if(provider == null)
				return(false);

			if(stream == null)
				return(false);

			try
			{
				// The document only acts as a factory for the elements; the section is never added
				// to it and is written straight to the writer.
				XmlDocument xmlDoc = new XmlDocument();
				XmlElement section = CreatePositionNumberSection(xmlDoc, provider);

				// Disposing the writer flushes the section to the stream. Whether the stream
				// itself is closed depends on the CloseOutput value in the given settings.
				using(XmlWriter xmlWriter = XmlWriter.Create(stream, settings))
				{
					section.WriteTo(xmlWriter);
				}

				return(true);
			}
			catch(Exception)
			{
			}

			return(false);
		}


		/// <summary>
		/// Writes into a writer owned by the caller, which is neither flushed nor disposed here, so
		/// several sections can be written to it in sequence. Any exception yields false.
		/// </summary>
		public bool WriteTo(StaticPosNoProvider provider, XmlWriter writer)
		{			
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				XmlElement section = CreatePositionNumberSection(xmlDoc, provider);
				section.WriteTo(writer);

				return(true);
			}
			catch(Exception)
			{
			}

			return(false);
		}


		/// <summary>
		/// Builds the section element and its children in the order the reading methods expect to
		/// find them. The element belongs to the given document.
		/// </summary>
		private XmlElement CreatePositionNumberSection(XmlDocument doc, StaticPosNoProvider provider)
		{
			XmlElement section = doc.CreateElement(XmlTags.Section);

			// An exception skips the remaining append steps and is passed on to the caller.
			try
			{
				section.AddAttribute(XmlTags.Type, XmlTags.PositionNumbers);

				AppendOptions(section, provider);
				AppendNumberer(section, provider);

				AppendProductCriteria(section, provider);

				AppendSortCriteria(section, provider);

				AppendUserDefinedEntries(section, provider);
			}
			catch(Exception)
			{
				throw;
			}

			return(section);
		}


		/// <summary>
		/// Attributes are written only for values that differ from the reader's fallbacks: booleans
		/// only when true, alignment only when not NorthWest, frame style only when not Ellipse. An
		/// all-default provider therefore produces an empty options element that reads back the
		/// same. The attribute name is stored only when the provider does not use its default name.
		/// </summary>
		private void AppendOptions(XmlNode parentNode, StaticPosNoProvider provider)
		{
			if(parentNode == null  ||  provider == null)
				return;

			XmlElement options = parentNode.OwnerDocument.CreateElement(XmlTags.Options);

			if(provider.Enabled == true)
				options.AddAttribute(XmlTags.Enabled, provider.Enabled);

			if(provider.UsesDefaultAttributeName == false)
				options.AddAttribute(XmlTags.Attribute, provider.AttributeName);

			if(provider.AssignAutomatically == true)
				options.AddAttribute(XmlTags.AssignAutomatically, provider.AssignAutomatically);

			if(provider.KeepOldNumbers == true)
				options.AddAttribute(XmlTags.KeepOldNumbers, provider.KeepOldNumbers);

			if(provider.DisplayPositionNumbers == true)
				options.AddAttribute(XmlTags.DoDisplay, provider.DisplayPositionNumbers);

			if(provider.Alignment != Alignment.NorthWest)
				options.AddAttribute(XmlTags.Alignment, (string) provider.Alignment);

			if(provider.FrameStyle != FrameStyle.Ellipse)
				options.AddAttribute(XmlTags.FrameStyle, (string) provider.FrameStyle);
			
			if(options != null)
				parentNode.AppendChild(options);
		}


		/// <summary>
		/// An alphabetic numberer gets just its type. A numeric one also gets its prefix and
		/// postfix when non-empty, and each number when it differs from NumericNumberer.Default;
		/// for example, a StartNo different from the default is written as start-no. A numberer of
		/// any other type gets no type attribute, and LoadNumberer reads that back as a default
		/// NumericNumberer.
		/// </summary>
		private void AppendNumberer(XmlNode parentNode, StaticPosNoProvider provider)
		{
			if(parentNode == null  ||  provider == null)
				return;

			XmlElement numberer = parentNode.OwnerDocument.CreateElement(XmlTags.Numberer);
			
			if(provider.Numberer is AlphabeticNumberer)
				numberer.AddAttribute(XmlTags.Type, XmlTags.Alphabetic);

			NumericNumberer numericNumberer = provider.Numberer as NumericNumberer;

			if(numericNumberer != null)
			{
				numberer.AddAttribute(XmlTags.Type, XmlTags.Numeric);

				if(!string.IsNullOrEmpty(numericNumberer.Prefix))
					numberer.AddAttribute(XmlTags.Prefix, numericNumberer.Prefix);

				if(!string.IsNullOrEmpty(numericNumberer.Postfix))
					numberer.AddAttribute(XmlTags.Postfix, numericNumberer.Postfix);

				if(numericNumberer.StartNo != NumericNumberer.Default.StartNo)
					numberer.AddAttribute(XmlTags.StartNo, numericNumberer.StartNo);

				if(numericNumberer.StepSize != NumericNumberer.Default.StepSize)
					numberer.AddAttribute(XmlTags.StepSize, numericNumberer.StepSize);

				if(numericNumberer.NumOfZeros != NumericNumberer.Default.NumOfZeros)
					numberer.AddAttribute(XmlTags.NumOfZeros, numericNumberer.NumOfZeros);
			}

			if(numberer != null)
				parentNode.AppendChild(numberer);
		}


		/// <summary>
		/// Writes one criterion element per entry of ProductCriteriaList, in list order;
		/// LoadProductCriteria restores them in the same order.
		/// </summary>
		private void AppendProductCriteria(XmlNode parentNode, StaticPosNoProvider provider)
		{
			if(parentNode == null  ||  provider == null)
				return;

			// <product-criteria>
			XmlElement productCriteria = parentNode.OwnerDocument.CreateElement(XmlTags.ProductCriteria);

			foreach(ProductCriterion criterion in provider.ProductCriteriaList)
				AppendProductCriterion(productCriteria, criterion);

			if(productCriteria != null)
				parentNode.AppendChild(productCriteria);
		}

		/// <summary>
		/// Content is omitted for a wildcard criterion, so it reads back as null. Required is
		/// written only when true, and the width is always written.
		/// </summary>
		private void AppendProductCriterion(XmlElement parentNode, ProductCriterion criterion)
		{
			if(parentNode == null  ||  criterion == null)
				return;

			// <criterion>
			XmlElement crit = parentNode.OwnerDocument.CreateElement(XmlTags.Criterion);

			if(! string.IsNullOrEmpty(criterion.AttributeName))
				crit.AddAttribute(XmlTags.Attribute, criterion.AttributeName);

			if(! criterion.IsWildcardCriterion)
				crit.AddAttribute(XmlTags.Content, criterion.Content);

			if(criterion.Required)
				crit.AddAttribute(XmlTags.Required, criterion.Required);

			crit.AddAttribute(XmlTags.Width, criterion.ColumnWidth);

			if(crit != null)
				parentNode.AppendChild(crit);
		}

		/// <summary>
		/// The sort list serializes itself into the sorting element, the same element that
		/// LoadSortCriteria passes to FlexListSortCriteriaList.Load.
		/// </summary>
		private void AppendSortCriteria(XmlElement parentNode, StaticPosNoProvider provider)
		{
			if(parentNode == null  || provider == null)
				return;

			FlexListSortCriteriaList sortCriteriaList = provider.GetSortCriteria();

			// <sorting>
			XmlElement sorting = parentNode.OwnerDocument.CreateElement(XmlTags.Sorting);
			sortCriteriaList.Save(sorting);

			if(sorting != null)
				parentNode.AppendChild(sorting);
		}


		/// <summary>
		/// Only cache entries flagged as user-defined are stored, one line each: flex values joined
		/// with the delimiter and followed by Environment.NewLine, matching the split in
		/// LoadUserDefinedEntries. Without such entries the element is written empty, and reading
		/// it leaves the provider's entries untouched.
		/// </summary>
		private void AppendUserDefinedEntries(XmlElement parentNode, StaticPosNoProvider provider)
		{
			if(parentNode == null  ||  provider == null)
				return;

			// <user-defined-entries>
			XmlElement udEntries = parentNode.OwnerDocument.CreateElement(XmlTags.UserDefinedEntries);
			StringBuilder strBuilder = new StringBuilder();

			// Only save user defined entries
			foreach(StaticPosNoCacheEntry cacheEntry in provider.Cache)
			{
				if(cacheEntry.UserDefined == true)
				{
					// Save one entry (one line)
					strBuilder.Append(DelimitedString.Join(Delimiter, cacheEntry.GetFlexValues()));
					strBuilder.Append(Environment.NewLine);
				}
			}

			udEntries.InnerText = strBuilder.ToString();

			if(udEntries != null)
				parentNode.AppendChild(udEntries);
		}
		#endregion
	}
}
