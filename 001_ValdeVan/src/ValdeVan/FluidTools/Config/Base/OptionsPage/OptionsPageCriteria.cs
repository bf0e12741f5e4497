/*
 * Describes when an options page applies, as one or two option conditions parsed from text such as
 * "!A:off AND B". Create splits the text into an ident, an expected value and a negation flag for
 * each condition, plus the joining word. MeetsCriteria reads the current option values from an
 * OptionsCollection and combines the two results. ToString writes the conditions back out in the
 * same syntax.
 */
using System;
using ValdeVan.FluidTools.Config.Base.Options;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    public class OptionsPageCriteria
    {
        public string OptionGroup { get; set; }
        public string Option1Ident { get; set; }
        public string Option1Value { get; set; }
        public bool Option1Negated { get; set; }
        public string Option2Ident { get; set; }
        public string Option2Value { get; set; }
        public bool Option2Negated { get; set; }
        /// <summary>
        /// Set only when the second token equals "AND" in any letter case. Any other word, or no
        /// second condition, leaves it false, so the conditions are OR-ed.
        /// </summary>
        public bool Option2ConditionAnded { get; set; }

        /// <summary>
        /// Creates a new options page criteria.
        /// </summary>
        /// <param name="_optionGroup">The option group to which the criteria belongs to.</param>
        /// <param name="_optionDefinition">The option define.</param>
        /// <returns>The created options page criteria, null if the defintion ist broken.</returns>
        public static OptionsPageCriteria Create(string _optionGroup, string _optionDefinition)
        {
            if (string.IsNullOrEmpty(_optionGroup) || string.IsNullOrEmpty(_optionDefinition))
                return null;

            try
            {
                OptionsPageCriteria result = new OptionsPageCriteria()
                {
                    OptionGroup = _optionGroup,
                };
                // Tokens are split on single spaces only. The first is condition one, the second
                // the joining word, the third condition two, and anything beyond is ignored. With
                // exactly two tokens, the second is ignored too.
                string[] options = _optionDefinition.Split(' ');
                if (options.Length > 0)
                {
                    // A leading "!" marks negation and is stripped before the ident is read.
                    if (options[0].StartsWith("!"))
                    {
                        result.Option1Negated = true;
                        options[0] = options[0].Remove(0, 1);
                    }
                    // The text between the first colon and any second colon is the expected value;
                    // without a colon "true" is assumed. For example, "!Pump.On" gives ident
                    // "Pump.On", value "true", negated.
                    string[] optionValue = options[0].Split(':');
                    result.Option1Ident = optionValue[0];
                    result.Option1Value = optionValue.Length > 1 ? optionValue[1] : "true";
                }
                if (options.Length > 2)
                {
                    result.Option2ConditionAnded = string.Equals("AND", options[1], StringComparison.OrdinalIgnoreCase);
                    if (options[2].StartsWith("!"))
                    {
                        result.Option2Negated = true;
                        options[2] = options[2].Remove(0, 1);
                    }
                    string[] optionValue = options[2].Split(':');
                    result.Option2Ident = optionValue[0];
                    result.Option2Value = optionValue.Length > 1 ? optionValue[1] : "true";
                }

                return result;
            }
            catch (Exception) { }
            return null;
        }

        public bool MeetsCriteria(OptionsCollection options)
        {
            // With no options to test, every page qualifies.
            if (options == null || options.Count == 0)
                return true;
            try
            {
                bool fulfillsOption1Criteria = false;
                bool fulfillsOption2Criteria = false;

                if (!string.IsNullOrEmpty(Option1Ident))
                {
                    // An unknown ident still yields an option through the collection's indexer,
                    // which falls back to the nearest dotted prefix or to the empty option.
                    IOption foundOption = options[Option1Ident];
                    string valueRange = OptionsPageInfo.GetValueRange(Option1Ident);
                    // An indeterminate option reads as "False", which the case-insensitive
                    // comparison matches against an expected "false".
                    string optionValue = foundOption.Indeterminate 
                        ? bool.FalseString 
                        : foundOption.GetValue(valueRange);
                    fulfillsOption1Criteria = string.Equals(
                        Option1Value,
                        optionValue,
                        StringComparison.OrdinalIgnoreCase);
                    if (Option1Negated)
                        fulfillsOption1Criteria = !fulfillsOption1Criteria;
                }

                if (!string.IsNullOrEmpty(Option2Ident))
                {
                    IOption foundOption = options[Option2Ident];
                    string valueRange = OptionsPageInfo.GetValueRange(Option2Ident);
                    string optionValue = foundOption.Indeterminate 
                        ? bool.FalseString 
                        : foundOption.GetValue(valueRange);
                    fulfillsOption2Criteria = string.Equals(
                        Option2Value,
                        optionValue,
                        StringComparison.OrdinalIgnoreCase);
                    if (Option2Negated)
                        fulfillsOption2Criteria = !fulfillsOption2Criteria;
                }

                // Without a second condition its result stays false, so the OR form reduces to
                // condition one. Example: "A OR !B" with A at "false" and B at "true" gives false
                // || !true, which is false.
                if (Option2ConditionAnded)
                    return fulfillsOption1Criteria && fulfillsOption2Criteria;
                else
                    return fulfillsOption1Criteria || fulfillsOption2Criteria;
            }
            catch (Exception) { }
            return false;
        }

        public override string ToString()
        {
            try
            {
                // Condition one always gets ":value", so a parsed "A" is written back as "A:true".
                var result = Option1Negated ? "!" : "";
                result += Option1Ident;
                result += ":" + Option1Value;

                if (!string.IsNullOrEmpty(Option2Ident))
                {
                    result += Option2ConditionAnded ? " AND " : " OR ";
                    result += Option2Negated ? "!" : "";
                    result += Option2Ident;
                    result += ":" + Option2Value;
                }

                return result;
            }
            catch(Exception) { }
            return base.ToString();
        }
    }
}
