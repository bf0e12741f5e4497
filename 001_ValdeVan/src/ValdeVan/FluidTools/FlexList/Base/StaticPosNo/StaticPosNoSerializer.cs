/*
 * Converts a StaticPosNoProvider to and from a section element whose type attribute marks it as
 * position numbers. The section holds child elements for options, numberer, product criteria,
 * sorting and user-defined entries. Writing builds the section in a scratch XmlDocument and sends
 * it to an XmlWriter. Loading finds the first matching section and fills a new provider one part
 * at a time. Most option and numberer values are written only when they differ from a default, and
 * the loader uses that same default when an attribute is absent. Public methods catch every
 * exception and report failure as null or false.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Text;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.FlexList.Base.ListSupport;

namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    /// <summary>
    /// Has no instance state; the only field is the static delimiter, so one instance can serve any
    /// number of providers.
    /// </summary>
    public class StaticPosNoSerializer
    {
        #region Deserialization

        /// <summary>
        /// Returns null for a null stream, for a document that fails to load, or for a document
        /// without a position-numbers section. Otherwise it returns LoadFromXmlNode's result for
        /// the first such section, passing defaultAttributeName through to the new provider.
        /// </summary>
        public StaticPosNoProvider LoadFromXmlStream(Stream stream, string defaultAttributeName)
        {
            if (stream == null)
                return null;

            try
            {
                var document = new XmlDocument();

                if (!document.Load(stream, out _))
                    return null;

                // Builds the XPath //section[@type='position-numbers'], which matches the section
                // at any depth; SelectSingleNode takes the first match in document order.
                string query = "//" +
                    XmlTags.Section +
                    "[@" + XmlTags.Type + "='" +
                    XmlTags.PositionNumbers +
                    "']";

                XmlNode section = document.SelectSingleNode(query);

                if (section != null)
                {
                    return LoadFromXmlNode(section, defaultAttributeName);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Creates a fresh provider and applies each stored part in turn. LoadUserDefined runs
        /// last, after the criterion columns whose cells it fills have been set up. A null node
        /// turns every step into a no-op and yields a provider with its constructor values. Any
        /// exception discards the partly filled provider and returns null.
        /// </summary>
        public StaticPosNoProvider LoadFromXmlNode(XmlNode node, string defaultAttributeName)
        {
            try
            {
                var provider = new StaticPosNoProvider(defaultAttributeName);

                LoadOptions(node, provider);

                LoadNumberer(node, provider);
                LoadCriteria(node, provider);
                LoadSorting(node, provider);
                LoadUserDefined(node, provider);

                return provider;
            }
            catch (Exception)
            {
            }

            return null;
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Passing null settings makes XmlWriter.Create use its default settings.
        /// </summary>
        public bool WriteToXmlStream(StaticPosNoProvider provider, Stream stream)
        {
            return WriteToXmlStream(provider, stream, null);
        }

        /// <summary>
        /// Returns false for a null provider or stream, or if building or writing throws. Disposing
        /// the writer flushes it. With default settings CloseOutput is false, so the stream stays
        /// open and remains the caller's to close.
        /// </summary>
        public bool WriteToXmlStream(StaticPosNoProvider provider, Stream stream, XmlWriterSettings settings)
        {
            if (provider == null)
                return false;

            if (stream == null)
                return false;


            try
            {
                var document = new XmlDocument();

                // The scratch document only owns the created nodes; the section is never appended
                // to it and is written out directly.
                XmlElement element = CreatePositionNumberSection(document, provider);

                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    element.WriteTo(writer);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Unlike WriteToXmlStream, this neither checks its arguments nor disposes or flushes the
        /// writer, so the caller keeps control of the writer's lifetime.
        /// </summary>
        public bool WriteTo(StaticPosNoProvider provider, XmlWriter writer)
        {
            try
            {
                var document = new XmlDocument();

                XmlElement element = CreatePositionNumberSection(document, provider);

                element.WriteTo(writer);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Appends the children in a fixed order: options, numberer, product criteria, sorting,
        /// user-defined entries. The loader finds each child with a .// query, so their order does
        /// not matter when reading. An exception in any step is swallowed, so the section keeps the
        /// children added before that step.
        /// </summary>
        private XmlElement CreatePositionNumberSection(XmlDocument doc, StaticPosNoProvider provider)
        {
            XmlElement section = doc.CreateElement(XmlTags.Section);

            try
            {
                section.AddAttribute(XmlTags.Type, XmlTags.PositionNumbers);

                AppendOptions(section, provider);
                AppendNumberer(section, provider);
                AppendProductCriteria(section, provider);
                AppendSorting(section, provider);
                AppendUserDefinedEntries(section, provider);
            }
            catch (Exception)
            {
            }

            return section;
        }

        /// <summary>
        /// Each boolean is written only when true, and LoadOptions reads it with false as the
        /// default, so an absent attribute means false. The attribute name is written only when the
        /// provider is not using its default name. Alignment and frame style are written through
        /// their explicit string conversions, and only when they differ from NorthWest and Ellipse,
        /// which are the defaults LoadOptions falls back to.
        /// </summary>
        private void AppendOptions(XmlNode parentNode, StaticPosNoProvider provider)
        {
            if (parentNode == null || provider == null)
                return;

            XmlElement options = parentNode.OwnerDocument.CreateElement(XmlTags.Options);

            if (provider.EvaluatePosNo)
                options.AddAttribute(XmlTags.Enabled, provider.EvaluatePosNo);

            if (!provider.HasDefaultAttributeName)
                options.AddAttribute(XmlTags.Attribute, provider.AttributeName);

            if (provider.AssignAutomatically)
                options.AddAttribute(XmlTags.AssignAutomatically, provider.AssignAutomatically);

            if (provider.KeepOldNumbers)
                options.AddAttribute(XmlTags.KeepOldNumbers, provider.KeepOldNumbers);

            if (provider.DoDisplay)
                options.AddAttribute(XmlTags.DoDisplay, provider.DoDisplay);

            if (provider.TextAlignment != Alignment.NorthWest)
                options.AddAttribute(XmlTags.Alignment, (string)provider.TextAlignment);

            if (provider.DataSheetEntryFrame != FrameStyle.Ellipse)
                options.AddAttribute(XmlTags.FrameStyle, (string)provider.DataSheetEntryFrame);


            if (options != null)
                parentNode.AppendChild(options);
        }

        /// <summary>
        /// Alphabetic writes only the type. Numeric writes the type plus each value that differs
        /// from SimpleNumberer.Default. Any other numberer leaves the element without a type, and
        /// LoadNumberer reads that back as a numeric numberer.
        /// </summary>
        private void AppendNumberer(XmlNode parentNode, StaticPosNoProvider provider)
        {
            if (parentNode == null || provider == null)
                return;

            XmlElement numberer = parentNode.OwnerDocument.CreateElement(XmlTags.Numberer);

            if (provider.PosNoFactory is AlphabeticNumberer)
                numberer.AddAttribute(XmlTags.Type, XmlTags.Alphabetic);

            var numericNumberer = provider.PosNoFactory as SimpleNumberer;

            if (numericNumberer != null)
            {
                numberer.AddAttribute(XmlTags.Type, XmlTags.Numeric);

                // An empty prefix or postfix is not written at all; LoadNumberer reads a missing
                // one with a null default.
                if (!string.IsNullOrEmpty(numericNumberer.Prefix))
                    numberer.AddAttribute(XmlTags.Prefix, numericNumberer.Prefix);

                if (!string.IsNullOrEmpty(numericNumberer.Postfix))
                    numberer.AddAttribute(XmlTags.Postfix, numericNumberer.Postfix);

                // Each integer setting is omitted when it equals SimpleNumberer.Default, and
                // LoadNumberer uses that same default as its fallback. An offset equal to the
                // default therefore round-trips as an absent attribute.
                if (numericNumberer.IntegerOffset != SimpleNumberer.Default.IntegerOffset)
                    numberer.AddAttribute(XmlTags.IntegerOffset, numericNumberer.IntegerOffset);

                if (numericNumberer.IntegerIncrement != SimpleNumberer.Default.IntegerIncrement)
                    numberer.AddAttribute(XmlTags.IntegerIncrement, numericNumberer.IntegerIncrement);

                if (numericNumberer.IntegerMinimumWidth != SimpleNumberer.Default.IntegerMinimumWidth)
                    numberer.AddAttribute(XmlTags.IntegerMinimumWidth, numericNumberer.IntegerMinimumWidth);
            }

            if (numberer != null)
                parentNode.AppendChild(numberer);
        }

        /// <summary>
        /// Always writes a product-criteria element, even when the provider has no criteria, with
        /// one criterion child for each non-null entry in provider order.
        /// </summary>
        private void AppendProductCriteria(XmlNode parentNode, StaticPosNoProvider provider)
        {
            if (parentNode == null || provider == null)
                return;

            
            XmlElement criteriaContainer = parentNode.OwnerDocument.CreateElement(XmlTags.ProductCriteria);

            //
            // Write each product criterion.
            //
            foreach (ProductCriterion productCriterion in provider.ProductCriteria)
            {
                AppendProductCriterion(criteriaContainer, productCriterion);
            }

            if (criteriaContainer != null)
                parentNode.AppendChild(criteriaContainer);
        }

        /// <summary>
        /// Attribute is written only when non-empty, content only when the criterion is not a
        /// simple attribute accessor, and required only when true. Width is always written. When
        /// width is missing, the loader falls back to
        /// StaticPosNoProvider.DefaultAttributeColumnWidth.
        /// </summary>
        private void AppendProductCriterion(XmlElement parentNode, ProductCriterion criterion)
        {
            if (parentNode == null || criterion == null)
                return;

            XmlElement criterionNode = parentNode.OwnerDocument.CreateElement(XmlTags.Criterion);

            if (!string.IsNullOrEmpty(criterion.Attribute))
                criterionNode.AddAttribute(XmlTags.Attribute, criterion.Attribute);

            if (!criterion.IsSimpleAttributeAccessor)
                criterionNode.AddAttribute(XmlTags.Content, criterion.DefaultValueFormula);

            if (criterion.Required)
                criterionNode.AddAttribute(XmlTags.Required, criterion.Required);

            criterionNode.AddAttribute(XmlTags.Width, criterion.ColumnWidth);

            if (criterionNode != null)
                parentNode.AppendChild(criterionNode);
        }

        /// <summary>
        /// The sort criteria list saves itself into the sorting element, and LoadSorting later
        /// hands that same element to FlexListSortCriteriaList.Load.
        /// </summary>
        private void AppendSorting(XmlElement parentNode, StaticPosNoProvider provider)
        {
            if (parentNode == null || provider == null)
                return;

            FlexListSortCriteriaList sortCriteria = provider.GetSortCriteria();
            //
            // Write sort criteria for this position number style.
            //

            XmlElement sortingNode = parentNode.OwnerDocument.CreateElement(XmlTags.Sorting);
            sortCriteria.Save(sortingNode);

            if (sortingNode != null)
                parentNode.AppendChild(sortingNode);
        }

        /// <summary>
        /// Stores only cache entries flagged UserDefined. Each entry becomes one line: its cell
        /// values joined by DelimitedString with the shared delimiter, followed by
        /// Environment.NewLine. The lines form the element's inner text, which LoadUserDefined
        /// splits on the same newline sequence.
        /// </summary>
        private void AppendUserDefinedEntries(XmlElement parentNode, StaticPosNoProvider provider)
        {
            if (parentNode == null || provider == null)
                return;

            //
            // Write user-defined entries.
            //
            var nodes = parentNode.OwnerDocument.CreateElement(XmlTags.UserDefinedEntries);

            var builder = new StringBuilder();

            foreach (StaticPosNoCacheEntry cacheEntry in provider.StaticPosNoCache)
            {
                if (cacheEntry.UserDefined)
                {
                    builder.Append(DelimitedString.Join(_delimiter, cacheEntry.GetCellValues()));
                    builder.Append(Environment.NewLine);
                }
            }

            nodes.InnerText = builder.ToString();

            if (nodes != null)
                parentNode.AppendChild(nodes);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Reads the first options element anywhere below the node. If there is none, the provider
        /// keeps its constructor values. Otherwise every option is assigned, with the writer's
        /// defaults used for absent attributes, so a missing attribute name sets AttributeName to
        /// null.
        /// </summary>
        private void LoadOptions(XmlNode node, StaticPosNoProvider provider)
        {
            if (node == null || provider == null)
                return;

            var query = ".//" + XmlTags.Options;

            XmlNode child = node.SelectSingleNode(query);

            if (child != null)
            {
                provider.EvaluatePosNo = child.GetAttributeAsBool(XmlTags.Enabled, false);
                provider.AttributeName = child.GetAttributeAsString(XmlTags.Attribute, null);
                provider.AssignAutomatically = child.GetAttributeAsBool(XmlTags.AssignAutomatically, false);
                provider.KeepOldNumbers = child.GetAttributeAsBool(XmlTags.KeepOldNumbers, false);
                provider.DoDisplay = child.GetAttributeAsBool(XmlTags.DoDisplay, false);

                // The explicit string casts here are the inverses of those in AppendOptions.
                provider.TextAlignment = (Alignment)child.GetAttributeAsString(XmlTags.Alignment, (string)Alignment.NorthWest);
                provider.DataSheetEntryFrame = (FrameStyle)child.GetAttributeAsString(XmlTags.FrameStyle, (string)FrameStyle.Ellipse);
            }
        }

        /// <summary>
        /// Without a numberer element, PosNoFactory is left as the constructor set it.
        /// </summary>
        private void LoadNumberer(XmlNode node, StaticPosNoProvider provider)
        {
            if (node == null || provider == null)
                return;

            var query = ".//" + XmlTags.Numberer;
            XmlNode child = node.SelectSingleNode(query);

            if (child != null)
            {
                IFlexListNumberer numberer;
               
                // Anything other than an exact, case-sensitive "alphabetic" type, including a
                // missing type, becomes a SimpleNumberer.
                if (string.Equals(child.GetAttributeAsString(XmlTags.Type, null), XmlTags.Alphabetic))
                {
                    numberer = new AlphabeticNumberer();
                }
                else
                {
                    // Absent integer settings fall back to SimpleNumberer.Default, which matches
                    // what AppendNumberer omits; an absent prefix or postfix becomes null.
                    numberer = new SimpleNumberer
                    {
                        Prefix = child.GetAttributeAsString(XmlTags.Prefix, null),
                        Postfix = child.GetAttributeAsString(XmlTags.Postfix, null),
                        IntegerOffset = child.GetAttributeAsInt(XmlTags.IntegerOffset, SimpleNumberer.Default.IntegerOffset),
                        IntegerIncrement = child.GetAttributeAsInt(XmlTags.IntegerIncrement, SimpleNumberer.Default.IntegerIncrement),
                        IntegerMinimumWidth = child.GetAttributeAsInt(XmlTags.IntegerMinimumWidth,
                            SimpleNumberer.Default.IntegerMinimumWidth)
                    };
                }

                provider.PosNoFactory = numberer;
            }
        }

        /// <summary>
        /// The first stored criterion replaces the first criterion column and the others are
        /// appended. A criterion that is not required becomes an optional criterion column, so it
        /// takes part in the matching only where it has a value. The provider keeps its cache
        /// columns in step with every change of a criterion column.
        /// </summary>
        private void LoadCriteria(XmlNode node, StaticPosNoProvider provider)
        {
            if (node == null || provider == null)
                return;

            // Counts only criterion elements that are direct children of a product-criteria
            // element.
            var query = ".//" + XmlTags.ProductCriteria + "/" + XmlTags.Criterion;
            XmlNodeList children = node.SelectNodes(query);

            // Without any criterion element, the provider's current columns stay as they are.
            if (children != null && children.Count > 0)
            {
                // Cut down to a single column so that the first criterion column can be reused.
                while (provider.ProductCriterionColumns.Length > 1)
                {
                    // Removes columns from the end. If the provider refuses a removal, the loop
                    // stops with more than one column left, and the first stored criterion still
                    // replaces column 0.
                    if (!provider.RemoveProductCriterionColumn(provider.ProductCriterionColumns[provider.ProductCriterionColumns.Length - 1]))
                        break;
                }

                for (int i = 0; i < children.Count; i++)
                {
                    XmlNode criterionNode = children[i];

                    var criterion = new ProductCriterion
                    {
                        Attribute = criterionNode.GetAttributeAsString(XmlTags.Attribute, null),
                        DefaultValueFormula = criterionNode.GetAttributeAsString(XmlTags.Content, null),
                        Required = criterionNode.GetAttributeAsBool(XmlTags.Required, false),
                        ColumnWidth = criterionNode.GetAttributeAsDouble(XmlTags.Width, StaticPosNoProvider.DefaultAttributeColumnWidth)
                    };

                    // Example: with three stored criteria and one column left after trimming,
                    // column 0 is changed to the first criterion and two new columns are inserted
                    // for the second and third.
                    if (i == 0)
                        provider.ChangeProductCriterionColumn(provider.ProductCriterionColumns[0], criterion);
                    else
                        provider.InsertProductCriterionColumn(criterion);
                }

                // The first column was changed in place while it was the only one and so kept its
                // former flag; the stored flag is applied now that all columns exist.
                int[] columns = provider.ProductCriterionColumns;
                if (columns.Length > 0)
                {
                    bool firstRequired = children[0].GetAttributeAsBool(XmlTags.Required, false);
                    provider.SetProductCriterionColumnMandatoryOption(columns[0], firstRequired);
                }
            }
        }

        /// <summary>
        /// Replaces the provider's sort criteria only when the stored list loads successfully; a
        /// failed load leaves the current criteria in place.
        /// </summary>
        private void LoadSorting(XmlNode node, StaticPosNoProvider provider)
        {
            if (node == null || provider == null)
                return;


            var query = ".//" + XmlTags.Sorting;
            XmlNode child = node.SelectSingleNode(query);

            if (child != null)
            {
                var sortCriteria = new FlexListSortCriteriaList();

                if (sortCriteria.Load(child))
                    provider.SetSortCriteria(sortCriteria);
            }
        }

        /// <summary>
        /// An absent or empty element keeps the provider's cache as it is. Otherwise the cache is
        /// cleared first, so the loaded records replace every existing entry.
        /// </summary>
        private void LoadUserDefined(XmlNode node, StaticPosNoProvider provider)
        {
            if (node == null || provider == null)
                return;

            var query = ".//" + XmlTags.UserDefinedEntries;
            XmlNode child = node.SelectSingleNode(query);

            if (child == null)
                return;

            string content = child.InnerText;

            if (string.IsNullOrEmpty(content))
                return;

            provider.ClearCache();

            // Trim drops the trailing newline, and RemoveEmptyEntries skips blank lines. Where the
            // newline is \r\n, the text "a;1\r\n\r\nb;2\r\n" gives two records.
            string[] records = content.Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < records.Length; i++)
            {
                // Stops at the first entry the cache will not create, so the records after it are
                // not loaded.
                StaticPosNoCacheEntry cacheEntry = provider.StaticPosNoCache.AppendEmptyEntry();
                if (cacheEntry == null)
                {
                    break;
                }

                // StringSplitOptions.None keeps empty cells in place, so item j always goes to
                // cell j. For example, "a;;c" sets cells 0 and 2 and sets cell 1 to an empty
                // string.
                string[] items = DelimitedString.Split(records[i], _delimiter, StringSplitOptions.None);

                for (int j = 0; j < items.Length; j++)
                {
                    cacheEntry.SetCellText(j, items[j]);
                }
            }
        }
        #endregion

        #region Xml Tags

        /// <summary>
        /// These element and attribute names are shared by writer and reader; renaming one changes
        /// the stored format, and files written with the old name are then read back with defaults
        /// for that value.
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
            public static readonly string IntegerOffset = "start-no";
            public static readonly string IntegerIncrement = "step-size";
            public static readonly string IntegerMinimumWidth = "num-of-zeros";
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

        /// <summary>
        /// Separates cell values within one user-defined record, both when writing and when
        /// reading.
        /// </summary>
        private static char _delimiter = ';';
    }
}
