using System.Collections.Generic;

namespace GalriVia
{
    /// <summary>
    /// The web links of one part (documentation, data sheet, accessories, CAD, spare parts) as
    /// the parts' context menu asks for them: the part's own WebLinks entries win, otherwise the
    /// catalogue URL is built (ExportLinks). Model number and calendar week are kept for the
    /// caller; admin mode enables every link in the menu.
    /// </summary>
    public class URLGenerator : ExportLinks
    {
        /// <summary>The link kinds; same order as ExportLinks.ExtWebLink.WebLinkType.</summary>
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

        public string ModelNr { get; set; } = "";
        public string CalendarWeek { get; set; } = "";
        public bool _AdminMode { get; set; }

        public URLGenerator(string lang, string part_nr, string ident1, string ident2)
            : base(lang, part_nr, ident1, ident2)
        {
        }

        private static ExtWebLink.WebLinkType ToLinkType(WebLinkType type) => (ExtWebLink.WebLinkType)(int)type;

        /// <summary>The URL of the link, or null when there is none.</summary>
        public string GetURL(WebLinkType type) => GetWebLink(ToLinkType(type));

        /// <summary>True when the link leads somewhere (own entry or catalogue URL).</summary>
        public bool IsWebLinkAvailable(WebLinkType type) => !string.IsNullOrEmpty(GetURL(type));
    }
}
