/*
 * Wraps a string as an XPath literal, choosing the quote character it does not contain. When it
 * contains both, it uses concat(); for example, a'b"c becomes concat('a',"'",'b"c').
 */
using System;

namespace ValdeVan.Common
{
    public abstract class XPathHelpers
    {
        public static String StringForXQuery(String value)
        {
            if (String.IsNullOrEmpty(value)) return "''";
            if (!value.Contains("'")) return String.Concat("'", value, "'");
            if (!value.Contains("\"")) return String.Concat("\"", value, "\"");
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
    }
}
