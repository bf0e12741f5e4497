/*
 * Resolves a web address for a part and a link type, first from an explicit list of
 * type-name/address pairs and, if none matches, by building a default address from the part
 * number, the two ident codes and a language code. ExportLinks holds the per-part data and the
 * pair list. GetWebLink searches the list by the names in ExtWebLink.LinkStr and, when allowed,
 * falls back to ExtWebLink.GetxDKILink. GetxDKILink maps the language to path segments,
 * URL-encodes the inputs and fills one template per link type. Failures in either method are
 * swallowed and come back as null or an empty string, not as an exception.
 */
using System;
using System.Collections.Generic;
using System.Web;
using TBN;

namespace GalriVia
{

    public class ExportLinks
    {

        /// <summary>
        /// Each entry is read as a pair: [0] is a type name, compared to LinkStr
        /// case-insensitively, and [1] is the address. Entries with fewer than two elements are
        /// skipped.
        /// </summary>
        public List<string[]> WebLinks { get; set; }
        public string Lang = "ENUS";
        public string PartNumber = "";
        public string Ident1 = "";
        public string Ident2 = "";

        /// <summary>
        /// When false, GetWebLink returns null whenever the list has no matching entry, instead of
        /// building an address.
        /// </summary>
        public bool AllowDKIAsDefault { get; set; } = true;

        public ExportLinks(string lang, string part_nr, string ident1, string ident2)
        {
            Lang = lang;
            PartNumber = part_nr;
            Ident1 = ident1;
            Ident2 = ident2;
        }

        /// <summary>
        /// Only the first entry whose name matches decides, so an empty address there gives false
        /// even if a later entry has one. A null WebLinks, or a type missing from LinkStr, throws
        /// into the catch and ends as false.
        /// </summary>
        public bool HasSpecificLink(ExtWebLink.WebLinkType linkType)
        {
            try
            {
                String link_type = ExtWebLink.LinkStr[linkType].ToUpper();

                foreach (string[] _exp in WebLinks)
                {
                    if (_exp.Length > 1 && _exp[0].ToUpper() == link_type)
                        return (!String.IsNullOrEmpty(_exp[1]));
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Returns the listed address if one is present (even an empty one), else the generated
        /// default, else null. For types not in LinkStr the list is not searched at all.
        /// </summary>
        public string GetWebLink(ExtWebLink.WebLinkType linkType)
        {
            try
            {
                if (WebLinks != null && ExtWebLink.LinkStr.ContainsKey(linkType))
                {
                    String link_type = ExtWebLink.LinkStr[linkType].ToUpper();

                    foreach (string[] _exp in WebLinks)
                    {
                        if (_exp.Length > 1 && _exp[0].ToUpper() == link_type)
                            return _exp[1];
                    }
                }

                if (AllowDKIAsDefault)
                {
                    string pn = PartNumber;

                    // Spareparts prefers ident codes whenever any are set, while other types use
                    // them only when the part number is blank. Example: Ident1 "A" and Ident2 "B"
                    // give "A|B", only Ident2 "B" gives "B", and no ident codes leave the part
                    // number.
                    if (linkType == ExtWebLink.WebLinkType.Spareparts || string.IsNullOrWhiteSpace(pn))
                    {
                        if (!string.IsNullOrWhiteSpace(Ident1))
                            pn = Ident1;

                        if (!string.IsNullOrWhiteSpace(Ident2))
                            pn = Ident2;

                        if (!string.IsNullOrWhiteSpace(Ident1) && !string.IsNullOrWhiteSpace(Ident2))
                            pn = Ident1 + "|" + Ident2;
                    }

                    // With nothing to search by, no default is built and the method ends with
                    // null.
                    if (!string.IsNullOrWhiteSpace(pn))
                    {
                        return ExtWebLink.GetxDKILink(linkType, Lang, pn, Ident1, Ident2);
                    }
                    



                }
            }
            catch { }

            return null;
        }


        public static class ExtWebLink
        {

            /// <summary>
            /// This is the reverse of LinkStr, with an exact, case-sensitive match, and unknown
            /// names yield NA. SupportPortal and AddToOnlineBasket are never returned because they
            /// have no entry.
            /// </summary>
            public static WebLinkType GetLinkFromString(string _link)
            {
                try
                {
                    foreach (WebLinkType wlt in ExtWebLink.LinkStr.Keys)
                    {
                        if (ExtWebLink.LinkStr[wlt] == _link)                        
                            return wlt;
                    }
                }
                catch { }

                return WebLinkType.NA;
            }


            public enum WebLinkType
            {
                Documentation,
                SupportPortal,
                Datasheet,
                Accessories,
                CAD,
                Spareparts,
                AddToOnlineBasket,
                NA
            }

            /// <summary>
            /// These names are what WebLinks entries are matched against. Types without an entry
            /// can be reached only through the generated default.
            /// </summary>
            public static Dictionary<WebLinkType, String> LinkStr = new Dictionary<WebLinkType, String>()
            {
                {WebLinkType.Documentation, FTConst.ExtWebLink_Documentation },
                {WebLinkType.Datasheet, FTConst.ExtWebLink_Datasheet },
                {WebLinkType.Accessories, FTConst.ExtWebLink_Accessories },
                {WebLinkType.CAD, FTConst.ExtWebLink_CAD },
                {WebLinkType.Spareparts, FTConst.ExtWebLink_Spareparts },
            };

            /// <summary>
            /// Returns an empty string for a type without a template, such as NA, or when anything
            /// throws, for instance when the language code is null.
            /// </summary>
            public static string GetxDKILink(WebLinkType linkType, string dkiLanguage, string partNumber, string ident1, string ident2)
            {
                try
                {
                    Dictionary<string, string[]> languages = new Dictionary<string, string[]>()
                {
                        {"BG", new string[] { "bg/bg", "en_gb" } },
                        {"IT", new string[] { "it/it", "it_it" } },
                        {"ES", new string[] { "es/es", "es_es" } },
                        {"HU", new string[] { "hu/hu", "en_gb" } },
                        {"LT", new string[] { "lt/lt", "en_gb" } },
                        {"FR", new string[] { "fr/fr", "fr_fr" } },
                        {"TR", new string[] { "tr/tr", "en_gb" } },
                        {"DE", new string[] { "de/de", "de_de" } },
                        {"RO", new string[] { "ro/ro", "en_gb" } },
                        {"SK", new string[] { "sk/sk", "en_gb" } },
                        {"LV", new string[] { "lv/lv", "en_gb" } },
                        {"PL", new string[] { "pl/pl", "en_gb" } },
                        {"JA", new string[] { "jp/ja", "en_gb" } },
                        {"KO", new string[] { "kr/ko", "en_gb" } },
                        {"SL", new string[] { "si/sl", "en_gb" } },
                        {"CS", new string[] { "cz/cs", "en_gb" } },
                        {"RU", new string[] { "ru/ru", "en_gb" } },
                        {"HR", new string[] { "hr/hr", "en_gb" } },
                        {"PTBR", new string[] { "br/pt", "en_gb" } },
                        {"NLBE", new string[] { "be/nl", "en_gb" } },
                        {"ENGB", new string[] { "gb/en", "en_gb" } },
                        {"ENUS", new string[] { "us/en", "en_us" } },
                        {"ZHTW", new string[] { "tw/zh", "en_gb" } },
                        {"ZHCN", new string[] { "cn/zh", "zh_cn" } }
                };

                    // These defaults are used when the code is not in the table. The lookup
                    // upper-cases the code, so "enus" matches the same row as "ENUS".
                    string country = "gb/en";
                    string language = "en_gb";

                    if (languages.ContainsKey(dkiLanguage.ToUpperInvariant()))
                    {
                        country = languages[dkiLanguage.ToUpperInvariant()][0];
                        language = languages[dkiLanguage.ToUpperInvariant()][1];
                    }
                    // Encoding keeps characters such as the "|" between two ident codes from
                    // breaking the address. The ident codes are encoded too, since callers pass
                    // them raw.
                    partNumber = HttpUtility.UrlEncode(partNumber);
                    ident1 = HttpUtility.UrlEncode(ident1);
                    ident2 = HttpUtility.UrlEncode(ident2);

                    string url = "";
                    switch (linkType)
                    {
                        case WebLinkType.Documentation:
                            url = string.Format("https://www.partsvendor.example/{0}/a/{1}/?autoShowCatPDF=true", country, partNumber);
                            break;
                        case WebLinkType.SupportPortal:
                            url = string.Format("https://www.partsvendor.example/{0}/a/{1}/?tab=SUPPORT_PORTAL&jumpToAnchor=true&supportPortalTab=technical_documentation", country, partNumber);
                            break;
                        case WebLinkType.Datasheet:
                            url = string.Format("https://www.partsvendor.example/{0}/a/download-document/datasheet/{1}", country, partNumber);
                            break;
                        case WebLinkType.Accessories:
                            url = string.Format("https://www.partsvendor.example/{0}/a/{1}/?tab=ACCESSORIES&jumpToAnchor=true", country, partNumber);
                            break;
                        case WebLinkType.CAD:
                            url = string.Format("https://www.partsvendor.example/{0}/a/{1}/?autoShowCad=true", country, partNumber);
                            break;
                        // The spare parts search uses the locale value rather than the country
                        // path, and the basket address below uses neither.
                        case WebLinkType.Spareparts:
                            url = string.Format("https://www.partsvendor.example/spc/{0}/SparePartsCatalogue/?search={1}", language, partNumber);
                            break;
                        case WebLinkType.AddToOnlineBasket:
                            url = string.Format("https://www.partsvendor.example/ols/addtobasket/wrap?m_1={0}&q_1=1&ic1_1=&ic2_1=&xm_1=", partNumber);
                            break;

                    }

                    if (!string.IsNullOrEmpty(url))
                    {
                        // Ident codes go only onto these four templates, each of which already has
                        // a query string, so "&" is the right joiner. Datasheet, spare parts and
                        // basket addresses never carry them.
                        if (linkType == ExportLinks.ExtWebLink.WebLinkType.Documentation || linkType == ExportLinks.ExtWebLink.WebLinkType.SupportPortal || linkType == ExportLinks.ExtWebLink.WebLinkType.Accessories || linkType == ExportLinks.ExtWebLink.WebLinkType.CAD)
                        {
                            if (!string.IsNullOrWhiteSpace(ident1))
                                url += "&identCode1=" + ident1;

                            if (!string.IsNullOrWhiteSpace(ident2))
                                url += "&identCode2=" + ident2;
                        }
                    }

                    return url;
                }
                catch (Exception)
                { }

                return "";
            }

        }


    }
}
