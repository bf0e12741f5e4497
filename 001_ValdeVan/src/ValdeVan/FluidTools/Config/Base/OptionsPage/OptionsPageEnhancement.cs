/*
 * Turns an options page XML definition into a page filled with the current option state.
 * GetEnhancedPageDefinition runs a fixed chain of steps, each of which deep-clones the node it
 * receives and works only on the clone, so the caller's page definition is never changed. Hidden
 * options are removed first; cells then receive their values, selection ranges and names, default
 * min/max references, resolved attribute values, translated texts and indeterminate flags. Each
 * step returns null on an exception and passes a null input on as null, so one failing step makes
 * the whole result null.
 */
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    public abstract class OptionsPageEnhancement
    {
        public static XmlNode GetEnhancedPageDefinition(XmlNode pageNode, OptionsCollection Options, Common.IContentTranslator translator)
        {
            if (pageNode == null)
                return null;
            try
            {
                // Order matters here. Min/max references added by AddMinMaxAttribute are only
                // turned into values by EvaluateAttributes afterwards. Value names added earlier
                // are translated later by TranslateTildeTexts.
                XmlNode newNode = RemoveHiddenOptions(pageNode, Options);
                newNode = AddValues(newNode, Options);
                newNode = AddValueRangeAndValueNamesAttribute(newNode, Options);
                newNode = AddMinMaxAttribute(newNode, Options);
                newNode = EvaluateAttributes(newNode, Options);
                newNode = TranslateTildeTexts(newNode, translator);
                newNode = AddIndeterminateAttribute(newNode, Options);
                return newNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode AddIndeterminateAttribute(XmlNode pageXmlNode, OptionsCollection options)
        {
            if (pageXmlNode == null)
                return null;
            if (options == null || options.Count == 0)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                // Label cells are skipped. Every other cell bound to an option gets an
                // indeterminate attribute when that option is indeterminate.
                string query = @"//cell[@type != 'label' and @option]";
                XmlNodeList nodeList = newPageXmlNode.SelectNodes(query);
                foreach (XmlNode currentNode in nodeList)
                {
                    string option = currentNode.GetAttributeAsString("option", string.Empty);
                    if (options[option].Indeterminate)
                    {
                        currentNode.AddAttribute("indeterminate", true);
                    }
                }
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode AddMinMaxAttribute(XmlNode pageXmlNode, OptionsCollection options)
        {
            if (pageXmlNode == null)
                return null;
            if (options == null || options.Count == 0)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                // Only numeric text boxes and spin cells missing at least one bound are touched,
                // and any existing min or max is kept.
                string query = @"//cell[(@type='num-textbox' or @type='spin') and @option and (not(@min) or not(@max))]";
                XmlNodeList nodeList = newPageXmlNode.SelectNodes(query);
                foreach (XmlNode currentNode in nodeList)
                {
                    string option = currentNode.GetAttributeAsString("option", string.Empty);
                    // The last dotted segment is dropped so the reference points at the containing
                    // option. For example, cell option "Pump.Rate" gets min "Pump.Min" and max
                    // "Pump.Max".
                    if (option.Contains("."))
                        option = option.Substring(0, option.LastIndexOf('.'));
                    if (currentNode.Attributes["min"] == null)
                        currentNode.AddAttribute("min", option + ".Min");
                    if (currentNode.Attributes["max"] == null)
                        currentNode.AddAttribute("max", option + ".Max");
                }
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode AddValueRangeAndValueNamesAttribute(XmlNode pageXmlNode, OptionsCollection options)
        {
            if (pageXmlNode == null)
                return null;
            if (options == null || options.Count == 0)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                string query = @"//cell[@type != 'label' and @option]";
                XmlNodeList nodeList = newPageXmlNode.SelectNodes(query);
                foreach (XmlNode currentNode in nodeList)
                {
                    string option = currentNode.GetAttributeAsString("option", string.Empty);
                    // Only selection options carry ranges and names, and an empty string from them
                    // adds no attribute.
                    ISelectionOption selectionOption = options[option] as ISelectionOption;
                    if (selectionOption != null)
                    {
                        string valueRange = selectionOption.GetValueRangeAsCommaSeparatedString();
                        if (!string.IsNullOrEmpty(valueRange))
                            currentNode.AddAttribute("value-range", valueRange);
                        string valueNames = selectionOption.GetValueNamesAsCommaSeparatedString();
                        if (!string.IsNullOrEmpty(valueNames))
                            currentNode.AddAttribute("value-names", valueNames);
                    }
                }
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode AddValues(XmlNode pageXmlNode, OptionsCollection options)
        {
            if (pageXmlNode == null)
                return null;
            if(options == null || options.Count == 0)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                string query = @"//cell[@type != 'label' and @option]";
                XmlNodeList nodeList = newPageXmlNode.SelectNodes(query);
                foreach (XmlNode currentNode in nodeList)
                {
                    string option = currentNode.GetAttributeAsString("option", string.Empty);
                    var o = options[option];

                    // Determine the value of the option.
                    string valueRange = OptionsPageInfo.GetValueRange(option);
                    // The detail from OptionsPageInfo.GetValueRange is passed to GetValue, so a
                    // detail containing "Negate" would make a BoolOption report its inverted
                    // value. Setting InnerText below replaces any existing children of the cell
                    // with a single text node.
                    string value = o.GetValue(valueRange);

                    // Add the value of the option as node value.
                    currentNode.InnerText = value;
                }
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode EvaluateAttributes(XmlNode pageXmlNode, OptionsCollection options)
        {
            if (pageXmlNode == null)
                return null;
            if (options == null || options.Count == 0)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                // Every cell is processed here, labels included, unlike the value steps.
                string query = @"//cell";
                foreach (XmlNode node in newPageXmlNode.SelectNodes(query))
                {
                    foreach (XmlAttribute attribute in node.Attributes)
                    {
                        // Only type, option and col-span keep their text. Every other attribute
                        // value is read either as a quoted literal or as an option ident.
                        if (!_notTranslatableXmlAttributes.Contains(attribute.Name))
                        {
                            string optionIdentOrLiteral = attribute.Value;
                            if (!string.IsNullOrEmpty(optionIdentOrLiteral) && optionIdentOrLiteral.StartsWith("'") && optionIdentOrLiteral.EndsWith("'"))
                            {
                                // Quotes are stripped from a literal, so 'Pump' becomes Pump. A
                                // value made of a lone ' makes Substring throw, and the catch then
                                // returns null for the whole page.
                                attribute.Value = optionIdentOrLiteral.Substring(1, optionIdentOrLiteral.Length-2);
                            }
                            else
                            {
                                var option = options[optionIdentOrLiteral];
                                // Group and null options have no value to insert, so the attribute
                                // keeps its text.
                                if (!(option is GroupOption) && !(option is NullOption))
                                {
                                    string valueRange = OptionsPageInfo.GetValueRange(optionIdentOrLiteral);
                                    string value = option.GetValue(valueRange);
                                    // An indeterminate option never enables a control: its
                                    // "enabled" attribute becomes "false" whatever the option's
                                    // value.
                                    if (string.Equals(attribute.Name, "enabled", StringComparison.OrdinalIgnoreCase) && option.Indeterminate)
                                    {
                                        value = "false";
                                    }
                                    attribute.Value = value;
                                }
                            }
                        }
                    }
                }
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode RemoveHiddenOptions(XmlNode pageXmlNode, OptionsCollection options)
        {
            if (pageXmlNode == null)
                return null;
            if (options == null || options.Count == 0)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                string query = @"//*[@option]";
                foreach (XmlNode node in newPageXmlNode.SelectNodes(query).Cast<XmlNode>().ToList())
                {
                    string optionIdent = node.GetAttributeAsString("option", string.Empty);
                    IOption option = options[optionIdent];
                    // Group options stay even when invisible; whether their content is empty is
                    // judged afterwards by the row and group cleanup.
                    if (!option.Visible && !(option is GroupOption))
                    {
                        // The selected nodes are copied into a list first, so removing nodes
                        // while iterating does not skip any.
                        node.ParentNode.RemoveChild(node);
                    }
                }
                // Removing cells can leave rows and groups without content, which this pass
                // prunes. Its return value for the page node itself is ignored.
                RemoveEmpryRowsAndGroupsFromNode(newPageXmlNode);
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        public static XmlNode TranslateTildeTexts(XmlNode pageXmlNode, Common.IContentTranslator translator)
        {
            if (pageXmlNode == null)
                return null;
            if (translator == null)
                return pageXmlNode;

            try
            {
                XmlNode newPageXmlNode = pageXmlNode.CloneNode(true);
                foreach (string attribute in _translatableXmlAttributes)
                {
                    string query = "//*[@" + attribute + "]/@" + attribute;

                    XmlNodeList nodeList = newPageXmlNode.SelectNodes(query);
                    foreach (XmlNode currentNode in nodeList)
                    {
                        currentNode.Value = translator.TranslateTildeText(currentNode.Value);
                    }
                }
                return newPageXmlNode;
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Removes empty rows and groups below the given node.
        /// </summary>
        /// <param name="node">The node to clean up.</param>
        /// <returns>True if the node itself is an empty row or group and should be removed, otherwise false.</returns>
        private static bool RemoveEmpryRowsAndGroupsFromNode(XmlNode node)
        {
            // Children are visited from the last index down, so removing one does not shift the
            // indices still to be visited. Each child is cleaned before its parent is judged.
            if (node.HasChildNodes)
            {
                for (int index = node.ChildNodes.Count - 1; index >= 0; index--)
                {
                    if (RemoveEmpryRowsAndGroupsFromNode(node.ChildNodes[index]))
                        node.RemoveChild(node.ChildNodes[index]);
                }
            }
            // A row is empty only once it has no child nodes at all; any remaining text or comment
            // node keeps it.
            if (node.LocalName == "row")
                return !node.HasChildNodes;
            if (node.LocalName == "group")
            {
                if (!node.HasChildNodes)
                    return true;
                // A group holding only internal cells counts as empty.
                string query = @".//cell[not(starts-with(@option, 'Internal'))]";
                // A cell without an option attribute also counts as content, because starts-with
                // on a missing attribute is false. A group whose children hold no cell at all,
                // e.g. only empty-of-cells rows, counts as empty.
                return node.SelectSingleNode(query) == null;
            }
            // Nodes other than rows and groups are never removed by this pass, though their
            // descendants may be.
            return false;
        }

        /// <summary>
        /// Only static members are used; the protected constructor allows instances only through a
        /// subclass.
        /// </summary>
        protected OptionsPageEnhancement(){}
        /// <summary>
        /// Attributes that EvaluateAttributes leaves unresolved, because they hold the cell's type,
        /// bound option and layout rather than a literal or an ident.
        /// </summary>
        static List<string> _notTranslatableXmlAttributes = new List<string>(new string[] { "type", "option", "col-span" });
        /// <summary>
        /// Attributes whose text TranslateTildeTexts passes through the translator.
        /// </summary>
        static List<string> _translatableXmlAttributes = new List<string>(new string[]{ "text", "value-names", "error-message", "tooltip", "cue-banner" });
    }
}
