/*
 * Quotes a string as an XPath literal, using single quotes if possible, otherwise double quotes,
 * otherwise a concat() call.
 */
namespace ValdeVan.Common
{
    public abstract class XPathStringEx
    {
        public static string ToXPathLiteral(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "''";
            }

            if (!value.Contains("'"))
            {
                return string.Concat("'", value, "'");
            }
            else if (!value.Contains("\""))
            {
                return string.Concat("\"", value, "\"");
            }

            // Example: it's "x" becomes concat('it',"'",'s "x"').
            return string.Concat("concat('", value.Replace("'", "',\"'\",'"), "')");
        }
    }
}
