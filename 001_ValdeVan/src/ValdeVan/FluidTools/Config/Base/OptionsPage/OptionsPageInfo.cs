using System;
using System.Collections.Generic;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// This class provides several <see langword="static"/> methods that can be used to extract information from <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> OR it's corresponding
    /// XML representations.
    /// If there are multiple methods mentioned to achieve a certain result, these methods have all been created for a reason.
    /// </summary>
    public abstract class OptionsPageInfo
    {
        /// <summary>
        /// Protected constructor
        /// </summary>
        protected OptionsPageInfo()
        {
        }

        #region XML tags

        /// <summary>
        /// Tag names used in the XPath queries below. Only Option is read in this file; the others
        /// match the names used when pages are loaded and built.
        /// </summary>
        protected static class XmlTags
        {
            public static string Ident = "ident";
            public static string DisplayName = "display-name";
            public static string HelpLinkRef = "help-link-ref";

            public static string Option = "option";
            public static string Page = "page";
            public static string Group = "group";
            public static string Row = "row";
        }

        #endregion

        #region public static methods

        /// <summary>
        /// Checks whether the page or any of it's subpages contains a reference to the specified option
        /// </summary>
        /// <param name="pageXmlNode">The XML <see cref="System.Xml.XmlNode"/> of an <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPage"/></param>
        /// <param name="option">The identifier of the option you want to check</param>
        public static bool Contains(System.Xml.XmlNode pageXmlNode, string option)
        {
            // An empty identifier would make starts-with match every element carrying an option
            // attribute, so it is rejected before querying.
            if (string.IsNullOrEmpty(option)) return false;
            if (pageXmlNode == null) return false;

            try
            {
                // The path starts with ".//", so it searches only this node's subtree. The match
                // is a prefix test, so "Range" also finds "RangeColor" and "Range.Fore".
                string searchXPath = ".//*[starts-with(@" + XmlTags.Option + "," + ToXPathLiteral(option) + ")]"; // search for: .//*[starts-with(@option,'someOption')]
                // Any failure in the query, such as an invalid expression, is swallowed and
                // reported as not found.
                if (pageXmlNode.SelectSingleNode(searchXPath) != null)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Determines the last part of the identifier of an option or style - everything behind the last '.'.
        /// This is useful with style names. When using the TableLayoutHelper, only the style's ident is exposed,
        /// not the full qualified name.
        /// </summary>
        /// <param name="ident">The option or style identifier to split</param>
        /// <returns>Returns the last part after the last '.'. If there is no '.' in the identifier, an empty string is returned!</returns>
        public static string GetIdentPostfix(string ident)
        {
            return GetLastPartFromIdent(ident);
        }

        public static string GetLastPartFromIdent(string ident)
        {
            // Unlike the enabled and visible mappings, which key by the part before the last dot,
            // this returns the part after it. For "Grid.Header.Bold" it returns "Bold"; for "Bold"
            // with no dot it returns "".
            string retVal = "";

            if (!string.IsNullOrEmpty(ident) && ident.Contains("."))
            {
                retVal = ident.Substring(ident.LastIndexOf('.') + 1);
            }

            return retVal;
        }

        /// <summary>
        /// Determines which options are enabled depending on each option category that enables a group of items.
        /// The returned mapping is intended to provide data for the Expression Editor, so that the correct list of
        /// options that can have a Change Expression can be created
        /// </summary>
        /// <param name="pageXmlNode">The XML <see cref="System.Xml.XmlNode"/> object representing an <see cref="OptionsPage"/></param>
        /// <returns>Returns the option mapping or <see langword="null"/> if there isn't one available</returns>
        public static Dictionary<string, List<OptionTargetBooleanValueMapping>> CollectOptionMappingForEnabledProperty(System.Xml.XmlNode pageXmlNode)
        {
            try
            {
                Dictionary<string, List<OptionTargetBooleanValueMapping>> optionMapping = new Dictionary<string, List<OptionTargetBooleanValueMapping>>();

                // all options in cell options with a reference in all cells with the 'enabled' attribute
                string searchXPath = "//cell[@enabled != 'true' and @enabled != 'false']"; // search for: //cell[@enabled != 'true' and @enabled != 'false']

                foreach (System.Xml.XmlNode xmlNode in pageXmlNode.SelectNodes(searchXPath))
                {
                    string option = xmlNode.GetAttributeAsString("option", string.Empty);
                    if (string.IsNullOrEmpty(option)) continue;
                    string enabledInfo = xmlNode.GetAttributeAsString("enabled", string.Empty);
                    if (string.IsNullOrEmpty(enabledInfo)) continue;

                    // When Create returns null, the expression is not a usable mapping and the
                    // cell is skipped.
                    OptionTargetBooleanValueMapping mapping = OptionTargetBooleanValueMapping.Create(option, enabledInfo);
                    if (mapping != null)
                    {
                        string key;
                        // The key is the identifier without its last segment, so "A.B.C" is filed
                        // under "A.B". An identifier with no dot is used as is.
                        if (mapping.FullQualifiedOptionIdent.Contains("."))
                        {
                            key = mapping.FullQualifiedOptionIdent.Substring(0, mapping.FullQualifiedOptionIdent.LastIndexOf('.'));
                        }
                        else
                        {
                            key = mapping.FullQualifiedOptionIdent;
                        }

                        if (optionMapping.ContainsKey(key))
                        {
                            optionMapping[key].Add(mapping);
                        }
                        else
                        {
                            optionMapping.Add(key, new List<OptionTargetBooleanValueMapping> { mapping });
                        }

                        // The same mapping is filed a second time under the bound enum's prefix. A
                        // mapping can therefore sit in two lists, or twice in one list when both
                        // prefixes are the same.
                        key = mapping.FullQualifiedOptionIdentOfBoundenum;
                        if (!string.IsNullOrEmpty(mapping.FullQualifiedOptionIdentOfBoundenum))
                        {
                            if (key.Contains("."))
                            {
                                key = key.Substring(0, key.LastIndexOf('.'));
                            }

                            if (optionMapping.ContainsKey(key))
                            {
                                optionMapping[key].Add(mapping);
                            }
                            else
                            {
                                optionMapping.Add(key, new List<OptionTargetBooleanValueMapping> { mapping });
                            }
                        }
                    }
                }

                // Returns an empty dictionary when nothing matches. Null is returned only when an
                // exception occurs, for example when pageXmlNode is null.
                return optionMapping;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Determines which options are visible depending on each option category that make a group visible.
        /// The returned mapping is intended to provide data for the Expression Editor, so that the correct list of
        /// options that can have a Change Expression can be created
        /// </summary>
        /// <param name="pageXmlNode">The XML <see cref="System.Xml.XmlNode"/> object representing an <see cref="OptionsPage"/></param>
        /// <returns>Returns the option mapping or <see langword="null"/> if there isn't one available</returns>
        public static Dictionary<string, List<OptionTargetBooleanValueMapping>> CollectOptionMappingForVisibleProperty(System.Xml.XmlNode pageXmlNode)
        {
            try
            {
                Dictionary<string, List<OptionTargetBooleanValueMapping>> optionMapping = new Dictionary<string, List<OptionTargetBooleanValueMapping>>();

                // all options in option options
                string searchXPath = "//option-mapping/option[@visible != 'true' and @visible != 'false']"; // search for: //option-mapping/option[@visible != 'true' and @visible != 'false']

                foreach (System.Xml.XmlNode xmlNode in pageXmlNode.SelectNodes(searchXPath))
                {
                    string option = xmlNode.GetAttributeAsString("ident", string.Empty);
                    if (string.IsNullOrEmpty(option)) continue;
                    string visibleInfo = xmlNode.GetAttributeAsString("visible", string.Empty);
                    if (string.IsNullOrEmpty(visibleInfo)) continue;

                    OptionTargetBooleanValueMapping mapping = OptionTargetBooleanValueMapping.Create(option, visibleInfo);
                    if (mapping != null)
                    {
                        string key;
                        // The keying here, including the second entry for the bound enum, is the
                        // same as in CollectOptionMappingForEnabledProperty.
                        if (mapping.FullQualifiedOptionIdent.Contains("."))
                        {
                            key = mapping.FullQualifiedOptionIdent.Substring(0, mapping.FullQualifiedOptionIdent.LastIndexOf('.'));
                        }
                        else
                        {
                            key = mapping.FullQualifiedOptionIdent;
                        }

                        if (optionMapping.ContainsKey(key))
                        {
                            optionMapping[key].Add(mapping);
                        }
                        else
                        {
                            optionMapping.Add(key, new List<OptionTargetBooleanValueMapping> { mapping });
                        }

                        key = mapping.FullQualifiedOptionIdentOfBoundenum;
                        if (!string.IsNullOrEmpty(mapping.FullQualifiedOptionIdentOfBoundenum))
                        {
                            if (key.Contains("."))
                            {
                                key = key.Substring(0, key.LastIndexOf('.'));
                            }

                            if (optionMapping.ContainsKey(key))
                            {
                                optionMapping[key].Add(mapping);
                            }
                            else
                            {
                                optionMapping.Add(key, new List<OptionTargetBooleanValueMapping> { mapping });
                            }
                        }
                    }
                }

                return optionMapping;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Determine the activation related mapping of the specified page XML definition.
        /// </summary>
        /// <param name="pageXmlNode">The XML representation of the OptionsPage</param>
        /// <returns>Returns a dictionary with the following details:
        /// - key = option identifier
        /// - value.OptionsToEnable = list of identifiers of the options which should be enabled,
        ///   or <see langword="null"/> if there are no options to enable.
        /// - value.OptionsToDisable = list of identifiers of the options which should be disabled,
        ///   or <see langword="null"/> if there are no options to diable.
        /// </returns>
        public static Dictionary<string, ActivationInfo> DetermineActivationOptionMapping(System.Xml.XmlNode pageXmlNode)
        {
            // The map stays null, not empty, until a cell yields at least one parsed mapping, so
            // callers must check for null.
            Dictionary<string, ActivationInfo> _activationMap = null;

            try
            {
                // A cell qualifies when it has either attribute. One of the two parsed results may
                // be null.
                string searchXPath = "//cell[@enable or @disable]"; // search for: "//cell[@enable or @disable]"

                foreach (System.Xml.XmlNode xmlNode in pageXmlNode.SelectNodes(searchXPath))
                {
                    string option = xmlNode.GetAttributeAsString("option", string.Empty);
                    if (!string.IsNullOrEmpty(option))
                    {
                        string enablementInfo = xmlNode.GetAttributeAsString("enable", string.Empty);
                        string disablementInfo = xmlNode.GetAttributeAsString("disable", string.Empty);

                        Dictionary<string, List<string>> enablementMapping = ParseActivationInfo(enablementInfo);
                        Dictionary<string, List<string>> disablementMapping = ParseActivationInfo(disablementInfo);

                        if ((enablementMapping != null) || (disablementMapping != null))
                        {
                            if (_activationMap == null) _activationMap = new Dictionary<string, ActivationInfo>();
                            // When several cells name the same option, the last one wins.
                            _activationMap[option] = new ActivationInfo { OptionsToEnable = enablementMapping, OptionsToDisable = disablementMapping };
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return _activationMap;
        }

        /// <summary>
        /// Determines a list of all options and styles that the page maps after the <paramref name="option"/> specified.
        /// This method can be used, so that controls that depend (such as the Range Control) can receive the events
        /// of all options and style they depend on so that they update the displayed color mapping properly.
        /// e.g. when you specify 'Range' as the option, then all mappings defined in the Range Control will be returned,
        ///      that means 'Range.ForegroundColor', 'Range.BackgroundColor' as well as any other prefixed option or style.
        /// </summary>
        /// <param name="pageXmlNode">The XML representation of the specified page</param>
        /// <param name="option">The option identifier for which you want to find mappings after it was specified - WITHOUT the trailing dot</param>
        /// <returns>Returns all option identifiers/style names as a list that will be used after the <paramref name="option"/> specified</returns>
        public static List<string> CollectAllUsedOptionIdentifiersForOption(System.Xml.XmlNode pageXmlNode, string option)
        {
            List<string> result = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(option))
                {
                    // The exact match plus a prefix ending in "." keeps "RangeX" out when the
                    // option is "Range", unlike the plain prefix test in Contains.
                    string searchXPath = "//cell[@option=" + ToXPathLiteral(option) + " or starts-with(@option," + ToXPathLiteral(option + ".") + ")]";

                    foreach (System.Xml.XmlNode xmlNode in pageXmlNode.SelectNodes(searchXPath))
                    {
                        // Duplicates are kept when several cells use the same option.
                        result.Add(xmlNode.GetAttributeAsString("option", string.Empty));
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// The value detail an ident in a page definition asks of its option, e.g. "Negate" for
        /// "Grid.Show.Negate" (the option collection resolves the ident to "Grid.Show"). An ident
        /// without such a last part gives an empty detail, i.e. the option's value itself.
        /// </summary>
        public static string GetValueRange(string optionIdent)
        {
            string lastPart = GetLastPartFromIdent(optionIdent);
            return Array.IndexOf(ValueDetails, lastPart) >= 0 ? lastPart : string.Empty;
        }

        /// <summary>
        /// The details the options' GetValue(detail) understands.
        /// </summary>
        private static readonly string[] ValueDetails = { "Negate", "Min", "Max", "MinMax", "Unit", "Value", "Variable" };

        #endregion

        #region private static methods

        /// <summary>
        /// Parses "key:v1,v2;key2:v3" into a dictionary. Keys are lower-cased, and a repeated key
        /// overwrites the earlier one. Parts without exactly one key and one value list are
        /// dropped, so "a:b:c" is ignored. Returns null when nothing usable is found.
        /// </summary>
        private static Dictionary<string, List<string>> ParseActivationInfo(string activationInfoString)
        {
            if (string.IsNullOrEmpty(activationInfoString)) return null;

            Dictionary<string, List<string>> activationData = null;

            try
            {
                foreach (string part in activationInfoString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] nameValuePair = part.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (nameValuePair.Length == 2)
                    {
                        string key = nameValuePair[0].ToLowerInvariant();
                        string[] values = nameValuePair[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (values.Length > 0)
                        {
                            if (activationData == null) activationData = new Dictionary<string, List<string>>();
                            activationData[key] = new List<string>(values);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return activationData;
        }

        /// <summary>
        /// Creates an XPath string literal for the specified value, quoting it safely
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // XPath 1.0 has no escape character inside literals, so the quote that does not appear
            // in the value is used to delimit it.
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";

            // When both quote kinds occur, the value is split at each ' and rebuilt with concat.
            // For example, a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        #endregion

        #region helper class definitions

        /// <summary>
        /// Either dictionary may be null when its attribute was missing or had no parsable part.
        /// </summary>
        public class ActivationInfo
        {
            public Dictionary<string, List<string>> OptionsToEnable { get; set; }
            public Dictionary<string, List<string>> OptionsToDisable { get; set; }
        }

        #endregion
    }
}
