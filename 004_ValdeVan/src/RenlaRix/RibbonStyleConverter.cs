/*
 * Converts ribbon item style flags to and from their text names, using one table for both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles;

namespace RenlaRix
{
    public static class RibbonStyleConverter
    {
        public static RibbonStyle GetRibbonStyle(string xmlName)
        {
            if (string.IsNullOrWhiteSpace(xmlName))
            {
                return RibbonStyle.Default;
            }
            try
            {
                var result = RibbonStyle.Default;
                // Tokens split on ',' or '|' are trimmed and OR-ed onto Default: 'Large |
                // SmallWithText' gives Large|SmallWithText, while one unknown token makes the
                // whole result Default.
                foreach (string sItem in xmlName.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string sTemp = sItem.Trim();
                    // Matching is exact and case-sensitive, so 'large' counts as unknown.
                    if (!xmlNameDic.ContainsValue(sTemp))
                    {
                        return RibbonStyle.Default;
                    }
                    var pEntry = xmlNameDic.First((kvp) => kvp.Value.Equals(sTemp));
                    RibbonStyle entry = pEntry.Key;

                    result |= entry;
                }
                return result;
            }
            catch (Exception e)
            {
                return RibbonStyle.Default;
            }
        }



        public static string GetRibbonStyleString(RibbonStyle ribbonStyle)
        {
            // Combinations absent from the table fall back to the text 'Default'.
            if (!xmlNameDic.ContainsKey(ribbonStyle))
            {
                return xmlNameDic[RibbonStyle.Default];
            }
            return xmlNameDic[ribbonStyle];
        }

        /// <summary>
        /// Combined entries serve only formatting; parsing 'Large, SmallWithText' splits it back
        /// into two single names, so the round trip returns the same flags.
        /// </summary>
        static Dictionary<RibbonStyle, string> xmlNameDic = new Dictionary<RibbonStyle, string>
            {
                { RibbonStyle.Default, "Default" },
                { RibbonStyle.Large, "Large" },
                { RibbonStyle.SmallWithText, "SmallWithText" },
                { RibbonStyle.Large | RibbonStyle.SmallWithText, "Large, SmallWithText" },
                { RibbonStyle.SmallWithoutText, "SmallWithoutText" },
                { RibbonStyle.Large | RibbonStyle.SmallWithoutText, "Large, SmallWithoutText" },
                { RibbonStyle.SmallWithText | RibbonStyle.SmallWithoutText, "SmallWithText, SmallWithoutText" },
                { RibbonStyle.All, "All" },
            };
    }
}
