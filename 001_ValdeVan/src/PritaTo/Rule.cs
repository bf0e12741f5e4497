/*
 * Turns a rule definition such as `Name(a;b)` into a Rule holding the name and the `;`-separated
 * parameter texts. Only the names PlaceConnectors, PlaceConnectors2 and UseForEndplateOnly are
 * accepted. Blank, unmatched or unknown definitions, and any exception, yield null.
 */
using System;
using System.Text.RegularExpressions;

namespace PritaTo
{
    class Rule
    {
        private string[] parameters;
        public string Name { get; private set; }
        public string[] Parameters { get { return parameters; } }

        private Rule(string name, string parameterString)
        {
            Name = name;
            // Splitting keeps empty entries, so `Name()` gives one empty parameter and
            // `Name(a;;b)` gives three, the middle one empty.
            parameters = parameterString.Split(new char[] {';'});
        }

        public static Rule ParseRuleDefinition(string ruleDefinition)
        {
            if (string.IsNullOrWhiteSpace(ruleDefinition)) return null;
            try
            {
                Match m = Regex.Match(ruleDefinition, @"s*(?'name'\w*)\s*\(\s*(?'parameters'.*)\s*\)s*");
                if (m.Success)
                {
                    string name = m.Groups["name"].Value;
                    // A definition that matches the pattern but carries any other name is rejected
                    // with null, like a failed match.
                    if (name == "PlaceConnectors" || name == "PlaceConnectors2" || name == "UseForEndplateOnly")
                    {
                        string paramString = m.Groups["parameters"].Value;
                        return new Rule(name, paramString);
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
    }
}
