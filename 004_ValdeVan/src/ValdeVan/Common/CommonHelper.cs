using System.Net;

namespace ValdeVan.Common
{
    public static class CommonHelper
    {
        /// <summary>
        /// Turns the entities of XML text (&amp;lt; &amp;amp; &amp;#39; ...) back into characters.
        /// </summary>
        public static string UnescapeXML(string text)
        {
            return text == null ? null : WebUtility.HtmlDecode(text);
        }
    }
}
