/*
 * Static helpers that decide whether two pieces of circuit, symbol and project data are equal,
 * plus geometry tests for distances and segment, rectangle and polygon overlap. Most Equal methods
 * walk both objects field by field, stop at the first difference, and wrap the walk in a try/catch
 * so that an exception, such as a null member, yields false (or 0). Numbers go through
 * SymbolDoublesEqual with a 0.0001 tolerance and colours through AreColorsSame, and the nested
 * comparers (page layers, primitive arrays, sub-sheets, project data) come down to these. The only
 * shared state is LabelCache, which CreateUniqueLabel fills and clears. The intersection tests
 * work on slope/intercept forms of lines that line_slope_compute produces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// class FTCompare, contains helper functions comparing various data structures
    /// </summary>
    public static partial class FTCompare
    {
	/// <summary>
	/// Use this static method to compare version strings: 0.12.44
	/// </summary>
	/// <param name="v1">First version string</param>
	/// <param name="v2">Second version string</param>
	/// <returns>v1 - v2, same as String.Compare</returns>
	public static int CompareVersionString(string v1, string v2)
	{
	    try
	    {
		// Null or empty on either side is reported as 0 (equal), not as an error.
		if (string.IsNullOrEmpty(v1) || string.IsNullOrEmpty(v2))
		    return 0;
		string[] v1a = v1.Split('.');
		string[] v2a = v2.Split('.');
		// Parts are compared left to right. Identical text is skipped without parsing, and the
		// first part that differs decides by numeric difference. Example: "0.12.44" against
		// "0.9.50" stops at index 1 and returns 12 - 9 = 3. Because text that matches exactly is
		// never parsed, "1.02" against "1.2" parses both and returns 0.
		for (int i = 0; i < Math.Min(v1a.Length, v2a.Length); i++)
		{
		    if (v1a[i] != v2a[i])
			return int.Parse(v1a[i]) - int.Parse(v2a[i]);

		}
		// is the smaller version a valid subversion of the larger
		return v1a.Length - v2a.Length;
	    }
	    catch
	    { }

	    // A differing part that is not a number makes int.Parse throw, and the catch turns that
	    // into 0.
	    return 0;
	}


	/// <summary>
	/// Scans for the first letter. Char.IsLetter accepts letters of any script. A null string
	/// throws on Length inside the try and returns false, and an empty string also returns false.
	/// </summary>
	public static bool ContainsCharacters(string str)
	{
	    try
	    {
		// some models are given labels as numbers only.
		// we dont want to remove such components.
		// so check to see if the label string has atleast 
		// one character in it.
		for (int i = 0; i < str.Length; i++)
		    if (Char.IsLetter(str, i))
			return true;
	    }
	    catch
	    { }
	    return false;
	}

	/// <summary>
	/// Char.IsDigit accepts decimal digits of any script. A null string throws inside the try,
	/// which gives false.
	/// </summary>
	public static bool ContainsDigits(string str)
	{
	    try
	    {
		// some models are given labels as numbers only.
		// detect such circuits.
		// so check to see if the label string has atleast 
		// one digit in it.
		for (int i = 0; i < str.Length; i++)
		    if (Char.IsDigit(str, i))
			return true;
	    }
	    catch
	    { }
	    return false;
	}

	/// <summary>
	/// Returns true for a label of two or more characters that holds any letter, or that holds
	/// neither a letter nor a digit. Examples: "R12" gives true, "--" gives true, "12" gives false,
	/// "R" gives false because it is one character, and null or "" gives false.
	/// </summary>
	public static bool SkipComponentForComparison(string str)
	{
	    try
	    {
		if (string.IsNullOrEmpty(str))
		    return false;

		if (str.Length == 1)
		    return false;

		if (ContainsCharacters(str))
		    return true;

		if (!ContainsDigits(str))
		    return true;
	    }
	    catch
	    { }
	    return false;
	}

	//make sure that unique labels are sorted by designation
	//make sure that to sort "R1" before "R22" make sure that the label number is unique
	static Dictionary<string, string> LabelCache = new Dictionary<string, string>();
	/// <summary>
	/// Rewrites a label so that ordinal order follows its first number. The text before and after
	/// the number is upper-cased and the number is zero-padded to eight digits. Example: "r12a"
	/// becomes "R00000012A", which sorts before "R00000100" from "R100". Results are kept in
	/// LabelCache under the label as passed in, and the cache is emptied once it holds more than
	/// 100000 entries.
	/// </summary>
	public static string CreateUniqueLabel(string label)
	{
	    if (string.IsNullOrEmpty(label))
		return string.Empty;

	    // Labels starting with '?' are returned untouched and are never cached.
	    if (label.StartsWith("?"))
		return label;

	    string l;
	    if (LabelCache.TryGetValue(label, out l))
		return l;
	    string original_label = label;

	    try
	    {
		// Clearing the whole cache bounds its memory; later calls simply recompute and refill it.
		if (LabelCache.Count > 100000)
		    LabelCache.Clear();

		// Group 1 is the non-digit prefix, group 2 the first run of digits and group 3 everything
		// after it. A label with no digit does not match and is cached unchanged.
		Match mat = Regex.Match(label, @"^([^0-9]*)([0-9]+)(.*)$");
		// A successful match has four groups (the whole match plus three), so the count test
		// passes whenever the match succeeds.
		if (mat.Success && mat.Groups.Count > 3)
		{
		    string pre_prefix = mat.Groups[1].ToString();
		    string string_number = mat.Groups[2].ToString();
		    string post_prefix = mat.Groups[3].ToString();
		    int int_number;
		    // A digit run beyond int range fails TryParse, so the label is cached unchanged and
		    // not upper-cased. A number of nine or more digits that still parses keeps all its
		    // digits, so the padding orders only numbers below 100000000.
		    if (int.TryParse(string_number, out int_number))
			label = pre_prefix.ToUpper() + string.Format("{0:00000000}", int_number) + post_prefix.ToUpper();
		}
	    }
	    catch
	    { };

	    // Keyed by the original spelling, so "r12a" and "R12A" are separate cache entries that
	    // hold the same value.
	    LabelCache[original_label] = label;
	    return label;
	}

	// compares strings so that the numbers inside them are sorted by value
	public static class NaturalComparer
	{
	    /// <summary>
	    /// Compares the padded forms without regard to case and returns the sign as string.Compare
	    /// does, so it fits a Comparison&lt;string&gt;.
	    /// </summary>
	    public static int Compare(string x, string y)
	    {
		return string.Compare(PadNumbers(x), PadNumbers(y), true);
	    }

	    // pads every number in the string to ten digits, so that "R2" sorts before "R10"
	    private static string PadNumbers(string str)
	    {
		try
		{
		    // start marks where the scan resumes after the last padded number, and each pass takes
		    // Substring(start), so pos is relative to start. Example: "R2X10" becomes
		    // "R0000000002X10", then "R0000000002X0000000010". A digit run beyond int range makes
		    // int.Parse throw, and the catch returns the string padded up to that point.
		    int start = 0;
		    int len, pos;
		    while ((pos = str.Substring(start).IndexOfAny("0123456789".ToCharArray())) >= 0)
		    {
			len = 0;
			while (start + pos + len < str.Length && Char.IsDigit(str.Substring(start)[pos + len]))
			    len++;
			int number = int.Parse(str.Substring(start).Substring(pos, len));
			str = str.Substring(0, start + pos) + number.ToString("0000000000") + str.Substring(start + pos + len);
			// Moves past exactly the ten digits just written, so the padding zeros are not scanned
			// again.
			start += pos + 10;
		    }
		    return str;
		}
		catch
		{
		    return str;
		}
	    }
	}

	/// <summary>
	/// Serialises a node recursively into sb: its text, its tooltip, the hash code of its Tag, its
	/// image index, and then the dumps of its children joined by '|'. Empty text and tooltip are
	/// left out instead of being written as blank lines. With ignore_sort_order the child dumps are
	/// sorted first, so two trees whose children differ only in order produce the same text.
	/// </summary>
	static void node_tree_dump(TreeNode t, StringBuilder sb, bool ignore_sort_order)
	{
	    if (!string.IsNullOrEmpty(t.Text))
		sb.AppendLine(t.Text);
	    if (!string.IsNullOrEmpty(t.ToolTipText))
		sb.AppendLine(t.ToolTipText);
	    // Tags take part only through GetHashCode, so two tags match whenever their hash codes
	    // match.
	    if (t.Tag != null)
		sb.AppendLine(t.Tag.GetHashCode().ToString());

	    sb.AppendLine(t.ImageIndex.ToString());
	    if (t.Nodes != null)
	    {
		List<string> nodes_list = new List<string>();
		foreach (TreeNode c in t.Nodes)
		{
		    StringBuilder x = new StringBuilder();
		    node_tree_dump(c, x, ignore_sort_order);
		    nodes_list.Add(x.ToString());
		}
		if (ignore_sort_order)
		    nodes_list.Sort();
		sb.Append(string.Join("|", nodes_list.ToArray()));
	    }
	}
	public static bool af_compare(DesignationFormat df1, DesignationFormat df2)
	{
	    // An exception thrown while the formats compare themselves is caught and reported as not
	    // equal.
	    try
	    {
		// The format compares its own settings (DesignationFormat.Equals).
		if (df1 == df2)
		    return true;
		return df1 != null && df1.Equals(df2);
	    }
	    catch
	    { }
	    return false;
	}

	public static bool SymbolLayerEqual(FTCircuit.DrawingLayer l1, FTCircuit.DrawingLayer l2)
	{
	    // The identity test settles two identical layers, including two nulls, before any field is
	    // read.
	    if (l1 == l2)
		return true;

	    try
	    {
		if (l1 != null && l2 == null)
		    return false;

		if (l1 == null && l2 != null)
		    return false;

		if (l1 != null && l2 != null)
		{
		    if (l1.visible != l2.visible)
			return false;
		    if (!AreColorsSame(l1.color, l2.color))
			return false;
		    if (l1.description != l2.description)
		    {
			// dont compare descriptions if its actually empty strings and null
			if (!string.IsNullOrEmpty(l1.description) ||
			    !string.IsNullOrEmpty(l2.description))
			    return false;
		    }
		    if (l1.editable != l2.editable)
			return false;
		    if (l1.lineStyle != l2.lineStyle)
			return false;
		    // Line widths match within 0.0001; for example 0.35 and 0.35005 count as equal.
		    if (!SymbolDoublesEqual(l1.lineWidth, l2.lineWidth))
			return false;
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	public static bool SymbolGraphPropsEqual(FTCircuit.DrawingLayerSet p1, FTCircuit.DrawingLayerSet p2, bool compare_inherit, bool compare_default_layer)
	{
	    // A null p1 or p2 that is not identical to the other throws on the first field read below,
	    // which ends in false.
	    if (p1 == p2)
		return true;

	    try
	    {
		// The current (default) layer is compared only when compare_default_layer is set, and
		// the inherit flag (useLayerColors, useLayerColors: the page takes its project's layers) only
		// when compare_inherit is set. The layer settings of a page hold no extent. Layers are
		// compared in order.
		if (compare_default_layer && p1.currentLayer != p2.currentLayer)
		    return false;
		if (p1.showLayers != p2.showLayers || (compare_inherit && p1.useLayerColors != p2.useLayerColors))
		    return false;
		if (p1.Layers != null && p2.Layers == null)
		    return false;
		if (p1.Layers == null && p2.Layers != null)
		    return false;
		if (p1.Layers != null && p2.Layers != null)
		{
		    if (p1.Layers.Length != p2.Layers.Length)
			return false;
		    // Layers are matched by index, so the same layers in another order make the sets
		    // unequal.
		    for (int i = 0; i < p1.Layers.Length; i++)
		    {
			FTCircuit.DrawingLayer l1, l2;
			l1 = p1.Layers[i];
			l2 = p2.Layers[i];
			if (!SymbolLayerEqual(l1, l2))
			    return false;
		    }
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	public static bool ProjectTreeEqual(TreeNode t1, TreeNode t2, bool ignore_sort_order)
	{
	    // The two trees are compared through the text that node_tree_dump produces. A null node
	    // throws when its Text is read, which gives false.
	    try
	    {
		StringBuilder sb1 = new StringBuilder();
		StringBuilder sb2 = new StringBuilder();
		node_tree_dump(t1, sb1, ignore_sort_order);
		node_tree_dump(t2, sb2, ignore_sort_order);
		return sb1.Equals(sb2);
	    }
	    catch
	    { }
	    return false;
	}

	public static bool ParameterLabelsEqual(FTComponent.MeasuringChannelInfo v1, FTComponent.MeasuringChannelInfo v2)
	{
	    // A null argument, param or unit throws on access and gives false.
	    try
	    {
		// What a measuring label shows: kind, digits, the name/unit/value switches and the unit.
		if (v1.MeasuringKind != v2.MeasuringKind || v1.Digits != v2.Digits)
		    return false;
		if (v1.ShowName != v2.ShowName || v1.ShowUnit != v2.ShowUnit || v1.ShowValue != v2.ShowValue)
		    return false;
		if (v1.param.unit.GetUnitString() != v2.param.unit.GetUnitString())
		    return false;
		return true;
	    }
	    catch
	    { }
	    return false;
	}
	public static bool FillPatternsEqual(FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions c1, FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions c2)
	{
	    // Colours are compared by ARGB, angle, spacing and thickness within 0.0001, and the
	    // remaining fields exactly.
	    if (c1 == c2)
		return true;

	    // After the identity test, only the case of one side null and the other not is left here,
	    // and it is unequal.
	    if (c1 == null || c2 == null)
		return false;

	    try
	    {
		if (!SymbolDoublesEqual(c1.angle, c2.angle))
		    return false;
		if (!AreColorsSame(c1.col, c2.col))
		    return false;
		if (!SymbolDoublesEqual(c1.spacing, c2.spacing))
		    return false;
		if (c1.style != c2.style)
		    return false;
		if (!SymbolDoublesEqual(c1.thickness, c2.thickness))
		    return false;
		if (c1._f1247_ != c2._f1247_)
		    return false;
		if (c1._f1248_ != c2._f1248_)
		    return false;
		// the second (cross) hatching
		if (c1._f36ca_ != c2._f36ca_ || !SymbolDoublesEqual(c1._f36c5_, c2._f36c5_) || !SymbolDoublesEqual(c1._f36c6_, c2._f36c6_)
		    || !AreColorsSame(c1._f36c7_, c2._f36c7_) || c1._f36c8_ != c2._f36c8_ || !SymbolDoublesEqual(c1._f36c9_, c2._f36c9_))
		    return false;
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	public static bool SymbolComponentsEqual(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p1, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p2)
	{
	    // Primitives are not null-checked. A null on either side throws and gives false, so even
	    // two null primitives are unequal.
	    try
	    {
		// Kind of primitive, colours, geometry, line width, end caps and the point lists of
		// polylines.
		if (p1._f36d0_ != p2._f36d0_)
		    return false;
		if (!AreColorsSame(p1.color, p2.color))
		    return false;
		if (!AreColorsSame(p1._f2e82_, p2._f2e82_))
		    return false;
		if (!AreColorsSame(p1.bg_color2, p2.bg_color2))
		    return false;
		if (!SymbolDoublesEqual(p1.x1, p2.x1))
		    return false;
		if (!SymbolDoublesEqual(p1.y1, p2.y1))
		    return false;
		if (!SymbolDoublesEqual(p1.x2, p2.x2))
		    return false;
		if (!SymbolDoublesEqual(p1.y2, p2.y2))
		    return false;
		if (!SymbolDoublesEqual(p1.r1, p2.r1))
		    return false;
		if (!SymbolDoublesEqual(p1.thickness, p2.thickness))
		    return false;
		if (p1._f3527_ != p2._f3527_ || p1._f3528_ != p2._f3528_)
		    return false;
		// Point lists go through DoubleArraysEqual, so two null lists count as equal.
		if (!DoubleArraysEqual(p1.x_values, p2.x_values) || !DoubleArraysEqual(p1.y_values, p2.y_values))
		    return false;

		return true;
	    }
	    catch
	    { }
	    return false;
	}

	// Two point lists are equal when both are null or hold the same values.
	private static bool DoubleArraysEqual(double[] a, double[] b)
	{
	    // Gives true only when both are null; one null gives false.
	    if (a == null || b == null)
		return a == b;
	    if (a.Length != b.Length)
		return false;
	    // Each pair of values is compared within 0.0001, in index order.
	    for (int i = 0; i < a.Length; i++)
		if (!SymbolDoublesEqual(a[i], b[i]))
		    return false;
	    return true;
	}

	public static bool SymbolComponentArraysEqual(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] p1s, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] p2s)
	{
	    // Equal when both are null, or when both have the same length and the primitives at each
	    // index match, so order matters.
	    try
	    {
		if (p1s == null && p2s == null)
		    return true;

		if (p1s == null)
		    return false;

		if (p2s == null)
		    return false;

		if (p1s.Length != p2s.Length)
		    return false;

		for (int i = 0; i < p1s.Length; i++)
		{
		    if (!SymbolComponentsEqual(p1s[i], p2s[i]))
			return false;
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	public static bool SymbolPageFramesEqual(PageDivisionData pd1, PageDivisionData pd2)
	{
	    // Label and scale arrays are checked only when both sides hold one. An array that is null
	    // on either side is skipped and does not make the result false. Labels are compared
	    // exactly and scale marks within 0.0001.
	    try
	    {
		// The division of this version: mode, the I/O skipping flag, the row (v) and column (h)
		// labels and the row and column scale marks.
		if (pd1.divisionMode != pd2.divisionMode)
		    return false;
		if (pd1.skipLettersIAndO != pd2.skipLettersIAndO)
		    return false;
		if (pd1.hDesc != null && pd2.hDesc != null)
		{
		    if (pd1.hDesc.Length != pd2.hDesc.Length)
			return false;
		    for (int i = 0; i < pd1.hDesc.Length; i++)
			if (pd1.hDesc[i] != pd2.hDesc[i])
			    return false;
		}
		if (pd1.vDesc != null && pd2.vDesc != null)
		{
		    if (pd1.vDesc.Length != pd2.vDesc.Length)
			return false;
		    for (int i = 0; i < pd1.vDesc.Length; i++)
			if (pd1.vDesc[i] != pd2.vDesc[i])
			    return false;
		}
		if (pd1.vScale != null && pd2.vScale != null)
		{
		    if (pd1.vScale.Length != pd2.vScale.Length)
			return false;
		    for (int i = 0; i < pd1.vScale.Length; i++)
			if (!SymbolDoublesEqual(pd1.vScale[i], pd2.vScale[i]))
			    return false;
		}
		if (pd1.hScale != null && pd2.hScale != null)
		{
		    if (pd1.hScale.Length != pd2.hScale.Length)
			return false;
		    for (int i = 0; i < pd1.hScale.Length; i++)
			if (!SymbolDoublesEqual(pd1.hScale[i], pd2.hScale[i]))
			    return false;
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	// two strings are considered equal when the strings are the same or optionally both null or empty.
	public static bool StringsEqual(string a, string b, bool null_eq_epmpty = false)
	{
	    if (a == b)
		return true;

	    // With null_eq_epmpty, null and "" count as equal: StringsEqual(null, "", true) is true,
	    // while StringsEqual(null, "") is false.
	    if (null_eq_epmpty)
	    {
		if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
		    return true;
	    }

	    return false;
	}

	public static bool StringArrayEqual(string[] a, string[] b)
	{
	    // The reference test covers both arrays being null. After that, elements are compared in
	    // order with ordinal string equality.
	    if (a == b)
		return true;

	    if (a == null || b == null)
		return false;

	    if (a.Length != b.Length)
		return false;

	    for (int i = 0; i < a.Length; i++)
	    {
		if (a[i] != b[i])
		    return false;
	    }

	    return true;
	}

	public static bool XmlStringEqual(string xml_str1, string xml_str2)
	{
	    // Applies one normalisation step after another to both strings and returns true as soon as
	    // the two forms agree, so the cheap steps come first. The steps strip outer whitespace,
	    // the <?xml ...?> declaration, the file-id, creator-version and other version attributes,
	    // whitespace between tags, and comments. Last, both strings are parsed and written out
	    // again under a new root element. Any failure, such as a null or malformed input, gives
	    // false.
	    try
	    {
		if (xml_str1 == xml_str2)
		    return true;
		// remove leading and trailing spaces from strings.
		// spaces are irrelevent for comparisons
		xml_str1 = xml_str1.Trim("\n\r\t ".ToCharArray());
		xml_str2 = xml_str2.Trim("\n\r\t ".ToCharArray());

		xml_str1 = Regex.Replace(xml_str1, @"<\?xml.*?\?>[\s\n\r]*", "");
		xml_str2 = Regex.Replace(xml_str2, @"<\?xml.*?\?>[\s\n\r]*", "");
		if (xml_str1 == xml_str2)
		    return true;

		// xml-file-id="c27efd51-d3bd-409e-b445-28fe947b52b3"
		xml_str1 = Regex.Replace(xml_str1, "file-id=\".*?\"", "");
		xml_str2 = Regex.Replace(xml_str2, "file-id=\".*?\"", "");

		// xml-creator-version="0.0.4.207"
		xml_str1 = Regex.Replace(xml_str1, "creator-version=\".*?\"", "");
		xml_str2 = Regex.Replace(xml_str2, "creator-version=\".*?\"", "");

		// remove all remaining version attributes
		xml_str1 = Regex.Replace(xml_str1, "version=\".*?\"", "");
		xml_str2 = Regex.Replace(xml_str2, "version=\".*?\"", "");

		if (xml_str1 == xml_str2)
		    return true;

		// remove whitespace between tags
		xml_str1 = Regex.Replace(xml_str1, @">[\s\n\r]*<", "><");
		xml_str2 = Regex.Replace(xml_str2, @">[\s\n\r]*<", "><");
		if (xml_str1 == xml_str2)
		    return true;

		// remove comments
		xml_str1 = Regex.Replace(xml_str1, "<!--.*?-->", "");
		xml_str2 = Regex.Replace(xml_str2, "<!--.*?-->", "");
		if (xml_str1 == xml_str2)
		    return true;

		// Parsing and then serialising both sides through XmlDocument writes them in one format.
		// Only the first child node of each parsed document is imported under the new root.
		System.Xml.XmlDocument xd1 = new System.Xml.XmlDocument();
		xd1.LoadXml(xml_str1);
		System.Xml.XmlDocument nd1 = new System.Xml.XmlDocument();
		System.Xml.XmlElement r1 = nd1.CreateElement("root");
		nd1.AppendChild(r1);
		r1.AppendChild(nd1.ImportNode(xd1.ChildNodes[0], true));
		xml_str1 = nd1.InnerXml;


		System.Xml.XmlDocument xd2 = new System.Xml.XmlDocument();
		xd2.LoadXml(xml_str2);
		System.Xml.XmlDocument nd2 = new System.Xml.XmlDocument();
		System.Xml.XmlElement r2 = nd2.CreateElement("root");
		nd2.AppendChild(r2);
		r2.AppendChild(nd2.ImportNode(xd2.ChildNodes[0], true));
		xml_str2 = nd2.InnerXml;
		// String.Compare without options compares culturally, not ordinally.
		return String.Compare(xml_str1, xml_str2) == 0;
	    }
	    catch
	    { }
	    return false;
	}

	public static bool SymbolDocEqual(XMLInOut.XMLSymbolDocument p1, XMLInOut.XMLSymbolDocument p2)
	{
	    // The documents are equal when they hold the same number of settings and, for each key of
	    // p1, the row in p2 matches the standard and save flags and its value passes
	    // XmlStringEqual. A lookup or comparison that throws gives false.
	    try
	    {
		if (p1 == p2)
		    return true;
		if (p1.Settings.Count != p2.Settings.Count)
		    return false;
		foreach (XMLInOut.XMLSymbolDocument.SettingType k in p1.Settings.Keys)
		{
		    XMLInOut.XMLSymbolDocument.SettingRow r1, r2;

		    r1 = p1.Settings[k];
		    r2 = p2.Settings[k];
		    if (r1.standard != r2.standard)
			return false;
		    if (r1.save != r2.save)
			return false;
		    if (!FTCompare.XmlStringEqual(r1.value, r2.value))
			return false;
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	public static bool ArrayEqual(byte[] f1, byte[] f2)
	{
	    // The byte comparison is done by BufferEqual64.
	    return BufferEqual64(f1, f2);
	}

	public static int FileDate(string fullname1, string fullname2)
	{
	    // Returns the sign of comparing last write times, negative when fullname1 was written
	    // earlier. Returns 0 when a path is null, a file does not exist, or both paths are the
	    // same string.
	    if (fullname1 != null && fullname2 != null && File.Exists(fullname1) && File.Exists(fullname2))
	    {
		if (fullname1 == fullname2)
		    return 0;
		FileInfo f2 = new FileInfo(fullname2);
		FileInfo f1 = new FileInfo(fullname1);
		return f1.LastWriteTime.CompareTo(f2.LastWriteTime);
	    }
	    return 0;
	}
	// returns true if the contents in these two files are exactly the same
	public static bool FileArrayEqual(string fullname1, string fullname2)
	{
	    // Null paths or missing files give false rather than an exception. Sizes are compared
	    // first, so files of different length are never read.
	    if (fullname1 != null && fullname2 != null && File.Exists(fullname1) && File.Exists(fullname2))
	    {
		// Only the same path string counts as the same file; two spellings of one path are read
		// and compared.
		if (fullname1 == fullname2)
		    return true;
		FileInfo f2 = new FileInfo(fullname2);
		FileInfo f1 = new FileInfo(fullname1);
		if (f2.Length != f1.Length)
		    return false;
		byte[] array1 = File.ReadAllBytes(fullname1);
		byte[] array2 = File.ReadAllBytes(fullname2);
		return ArrayEqual(array1, array2);
	    }
	    return false;
	}

	public static bool ArrayFileEqual(byte[] a, string fullname)
	{
	    // A null array or missing file gives false, and the file is read only when its length
	    // equals a.Length.
	    if (a != null && fullname != null && File.Exists(fullname))
	    {
		FileInfo f = new FileInfo(fullname);
		if (a.Length != f.Length)
		    return false;
		byte[] array2 = File.ReadAllBytes(fullname);
		return ArrayEqual(a, array2);
	    }
	    return false;
	}

	public static bool ImportConfigsEqual(ExportConfiguration c1, ExportConfiguration c2)
	{
	    // actually use the equals function even though this is usually bad coding practice. the
	    // reason is that there is no member to member initialization function, and we dont want
	    // to have another function that has to be modified everytime a member is added
	    return c1 == c2 || c1.Equals(c2);
	}

	public static bool SymbolAbsDoublesEqual(double x, double y)
	{
	    // Compares magnitudes only, so -2.0 and 2.0 are equal, and so are 1.00005 and -1.0.
	    return Math.Abs(Math.Abs(x) - Math.Abs(y)) < 0.0001;
	}

	public static bool SymbolDoublesEqual(float x, float y)
	{
	    // Each SymbolDoublesEqual overload uses the strict test |x - y| < 0.0001, so 1.0 and
	    // 1.00009 are equal while 1.0 and 1.0002 are not.
	    return Math.Abs(x - y) < 0.0001;
	}

	public static bool SymbolDoublesEqual(double x, double y)
	{
	    return Math.Abs(x - y) < 0.0001;
	}


	public static bool SymbolDoublesEqual(double x, float y)
	{
	    // The float is widened to double before subtracting, so 0.1 and 0.1f still count as equal,
	    // because the gap is about 1.5e-9.
	    return Math.Abs(x - y) < 0.0001;
	}

	public static bool SymbolDoublesEqual(float x, double y)
	{
	    return Math.Abs(x - y) < 0.0001;
	}


	public static bool SymbolDoublesEqual(PointD a, PointD b)
	{
	    // X and Y are checked separately, so both may differ by just under 0.0001.
	    return Math.Abs(a.X - b.X) < 0.0001 && Math.Abs(a.Y - b.Y) < 0.0001;
	}

	public static bool SymbolDoublesEqual(SizeD a, SizeD b)
	{
	    return Math.Abs(a.Width - b.Width) < 0.0001 && Math.Abs(a.Height - b.Height) < 0.0001;
	}

	public static bool SymbolDoubleIsZero(double x)
	{
	    // The zero test uses a tighter bound, 0.000001, than the equality tests.
	    return Math.Abs(x) < 0.000001;
	}
	public static bool SymbolDoubleIsZero(float x)
	{
	    return Math.Abs(x) < 0.000001;
	}

	public static bool SymbolDoubleIsZero(SizeD s)
	{
	    return Math.Abs(s.Width) < 0.000001 && Math.Abs(s.Height) < 0.000001;
	}

	public static bool SymbolDoubleIsZero(PointD p)
	{
	    return Math.Abs(p.X) < 0.000001 && Math.Abs(p.Y) < 0.000001;
	}

	public static bool SymbolDoublesNear(double x, double y, double eps)
	{
	    // The bound is inclusive: x = 1.0, y = 1.5 and eps = 0.5 count as near.
	    return Math.Abs(x - y) <= eps;
	}

	public static bool SymbolDoublesNear(PointD a, PointD b, double eps)
	{
	    // Uses Euclidean distance, so the tolerance is a circle of radius eps. The SizeD overload
	    // instead checks each dimension with a strict <.
	    return Distance(a, b) <= eps;
	}

	public static bool SymbolDoublesNear(SizeD a, SizeD b, double eps)
	{
	    return Math.Abs(a.Width - b.Width) < eps && Math.Abs(a.Height - b.Height) < eps;
	}


	public static bool AreColorsSame(Color col1, Color col2)
	{
	    // Color's == also compares the name and known-colour state, so Color.Red and
	    // Color.FromArgb(255, 0, 0) differ under ==. The ToArgb test treats them as equal.
	    return col1 == col2 || col1.ToArgb() == col2.ToArgb();
	}

	public static bool ColorIsTransparent(Color col)
	{
	    // Only a colour whose ARGB equals that of Color.Transparent counts. Other colours with
	    // zero alpha do not.
	    return col == Color.Transparent || col.ToArgb() == Color.Transparent.ToArgb();
	}

	public static bool ColorIsBlack(Color col)
	{
	    return col == Color.Black || col.ToArgb() == Color.Black.ToArgb();
	}

	public static bool SymbolAngleEquals(double x, double y)
	{
	    // Moves both angles into 0..360 by whole turns and then compares within 0.0001. Example:
	    // -90 becomes 270 and 450 becomes 90. 0 and 360 both stay as they are, so they are not
	    // equal. Each loop runs once per turn, so very large angles take many steps.
	    while (x < 0)
		x += 360;
	    while (x > 360)
		x -= 360;

	    while (y < 0)
		y += 360;
	    while (y > 360)
		y -= 360;
	    return Math.Abs(x - y) < 0.0001;
	}

	public static bool GlobalSettingsEqual(FTCircuit.GlobalSettings g1, FTCircuit.GlobalSettings g2)
	{
	    // Compares the settings field by field, colours by ARGB and everything else exactly with
	    // !=. There is no null guard and no try, so a null argument throws to the caller.
	    if (!AreColorsSame(g1.default_wire_color, g2.default_wire_color))
		return false;
	    if (!AreColorsSame(g1.header_bg_color, g2.header_bg_color))
		return false;
	    if (!AreColorsSame(g1.page_bg_color, g2.page_bg_color))
		return false;
	    if (g1.header_data_font_height != g2.header_data_font_height)
		return false;
	    if (g1.header_title_font_height != g2.header_title_font_height)
		return false;
	    if (g1.use_global_wire_thickness != g2.use_global_wire_thickness)
		return false;
	    if (g1.global_wire_thickness != g2.global_wire_thickness)
		return false;
	    if (g1.file_version != g2.file_version)
		return false;
	    if (g1.font_name != g2.font_name)
		return false;
	    if (g1.click_delta != g2.click_delta)
		return false;
	    if (g1.show_junction_points != g2.show_junction_points)
		return false;
	    if (g1.mech_tag_format != g2.mech_tag_format)
		return false;

	    if (g1.pneum_tag_format != g2.pneum_tag_format)
		return false;

	    if (g1.parts_list_attributes_template != g2.parts_list_attributes_template)
		return false;
	    if (g1.parts_list_column_width != g2.parts_list_column_width)
		return false;
	    if (g1.embed_png_data != g2.embed_png_data)
		return false;
	    if (g1.show_extra_markers != g2.show_extra_markers)
		return false;
	    if (g1.show_empty_motherboards != g2.show_empty_motherboards)
		return false;
	    if (g1.show_empty_drawobject_labels != g2.show_empty_drawobject_labels)
		return false;
	    if (g1.auto_create_motherboard != g2.auto_create_motherboard)
		return false;
	    if (g1.show_automation_marker != g2.show_automation_marker)
		return false;
	    if (g1.grid_size_x != g2.grid_size_x)
		return false;
	    if (g1.auto_rename_on_copy != g2.auto_rename_on_copy)
		return false;
	    if (g1.user_attribs_override_catalog_data != g2.user_attribs_override_catalog_data)
		return false;

	    return true;
	}

	public static bool ConnectorEqual(ProjectFile.ProjectData.SubSheet.Connector c1, ProjectFile.ProjectData.SubSheet.Connector c2)
	{
	    try
	    {

		// Two null connectors are equal and one null connector is unequal. After that, ID, group,
		// designation, description and type must match.
		if (c1 == null && c2 == null)
		    return true;
		if (c1 == null)
		    return false;
		if (c2 == null)
		    return false;
		if (c1.ID != c2.ID)
		    return false;
		if (c1.Group != c2.Group)
		    return false;
		if (c1.Designation != c2.Designation)
		    return false;
		if (c1.Description != c2.Description)
		    return false;
		if (c1.Type != c2.Type)
		    return false;
		if (c1.Attributes != null && c2.Attributes == null)
		    return false;
		if (c1.Attributes == null && c2.Attributes != null)
		    return false;
		if (c1.Attributes != null && c2.Attributes != null)
		{
		    if (c1.Attributes.Count != c2.Attributes.Count)
			return false;
		    // For each attribute of c1, c2 must hold one under the same name with the same
		    // connector type. No other attribute contents are compared.
		    foreach (FTKB.ElementDescription.ConnectorField k in c1.Attributes.Values)
		    {
			if (!c2.Attributes.ContainsKey(k.name))
			    return false;
			FTKB.ElementDescription.ConnectorField f = c2.Attributes[k.name];
			if (k.GetConnectorType() != f.GetConnectorType())
			    return false;
		    }
		}
	    }
	    catch
	    {
		return false;
	    }
	    return true;
	}

	public static bool SubSheetEqual(ProjectFile.ProjectData.SubSheet ss1, ProjectFile.ProjectData.SubSheet ss2)
	{
	    try
	    {
		// Two null sheets are equal and one null sheet is unequal. Connectors are then compared
		// pairwise by index, so reordered connectors make the sheets unequal. A null Connectors
		// list throws and gives false.
		if (ss1 == null && ss2 == null)
		    return true;
		if (ss1 == null)
		    return false;
		if (ss2 == null)
		    return false;
		if (ss1.Title != ss2.Title)
		    return false;
		if (ss1.PageTitle != ss2.PageTitle)
		    return false;
		if (ss1.Designation != ss2.Designation)
		    return false;
		if (ss1.Comment != ss2.Comment)
		    return false;
		if (ss1.Visible != ss2.Visible)
		    return false;
		if (ss1.VisibleOnReport != ss2.VisibleOnReport)
		    return false;
		if (ss1.LocalCache != ss2.LocalCache)
		    return false;
		if (ss1.Locked != ss2.Locked)
		    return false;
		if (!AreColorsSame(ss1.DescriptionColor, ss2.DescriptionColor))
		    return false;
		if (!AreColorsSame(ss1.HeaderBgColor, ss2.HeaderBgColor))
		    return false;
		if (ss1.Connectors.Count != ss2.Connectors.Count)
		    return false;
		for (int i = 0; i < ss1.Connectors.Count; i++)
		    if (!FTCompare.ConnectorEqual(ss1.Connectors[i], ss2.Connectors[i]))
			return false;
	    }
	    catch
	    {
		return false;
	    }
	    return true;
	}

	public static bool ProjectDataEqual(ProjectFile.ProjectData pd1, ProjectFile.ProjectData pd2)
	{
	    try
	    {
		// The header fields are compared with !=, then the sub-sheets pairwise in index order
		// through SubSheetEqual.
		if (pd1 == null && pd2 == null)
		    return true;
		if (pd1 == null)
		    return false;
		if (pd2 == null)
		    return false;
		if (pd1.ReadOnly != pd2.ReadOnly)
		    return false;
		if (pd1.Password != pd2.Password)
		    return false;
		if (pd1.Author != pd2.Author)
		    return false;
		if (pd1.UserAttrib != pd2.UserAttrib)
		    return false;
		if (pd1.SubSheets.Count != pd2.SubSheets.Count)
		    return false;
		for (int i = 0; i < pd1.SubSheets.Count; i++)
		    if (!SubSheetEqual(pd1.SubSheets[i], pd2.SubSheets[i]))
			return false;
	    }
	    catch
	    {
		return false;
	    }
	    return true;
	}

	public static bool FTConnectorEqual(FTConnector c1, FTConnector c2)
	{
	    // A null c1 or c2 throws on the first field read and gives false.
	    try
	    {
		// do shallow compare to get around null pointer errors
		if (c1._f3a98_ == null && c2._f3a98_ != null)
		    return false;
		if (c1._f3a98_ != null && c2._f3a98_ == null)
		    return false;
		if (c1._f3a98_ != null && c2._f3a98_ != null)
		{
		    FTConnector.ConnectorLabelInfo c1dp = c1._f3a98_;
		    FTConnector.ConnectorLabelInfo c2dp = c2._f3a98_;
		    // Every public field of ConnectorLabelInfo is compared through Equals, so fields
		    // added later are included automatically. Only custom_draw takes part in this
		    // comparison.
		    System.Reflection.FieldInfo[] fields = typeof(FTConnector.ConnectorLabelInfo).GetFields();
		    foreach (System.Reflection.FieldInfo k in fields)
		    {
			// GetValue boxes value-type fields, so Equals on them compares values, while
			// reference-type fields use their own Equals.
			object v1 = k.GetValue(c1dp);
			object v2 = k.GetValue(c2dp);
			if (v1 == null && v2 != null)
			    return false;
			if (v1 != null && v2 == null)
			    return false;
			if (v1 != null && v2 != null)
			    if (!v1.Equals(v2))
				return false;
		    }
		}
	    }
	    catch
	    {
		return false;
	    }
	    return true;
	}




	public static bool DKIEqual(FTComponent.DkiInfo dki1, FTComponent.DkiInfo dki2)
	{
	    try
	    {
		// Fast path: when every value equals the one at the same index, the lists are equal.
		// Otherwise each attribute of dki1 is looked up by id with GetAttributeValue, so the same
		// attributes in another order still match. The counts were checked first, so the slow path
		// walks dki1 only.
		if (dki1.attribs.Count != dki2.attribs.Count)
		    return false;
		bool attribs_fast_equal = true;
		for (int i = 0; i < dki1.attribs.Count; i++)
		{
		    if (dki1.attribs[i].value != dki2.attribs[i].value)
		    {
			attribs_fast_equal = false;
			break;
		    }
		}
		if (!attribs_fast_equal && dki1.attribs != null)
		{
		    foreach (FTComponent.ComponentAttribute a in dki1.attribs)
			if (dki2.GetAttributeValue(a.id) != a.value)
			    return false;
		}
	    }
	    catch
	    {
		return false;
	    }
	    return true;
	}

	// two components are equal.
	public static bool FTComponentEqual(FTComponent c1, FTComponent c2, string exclude_attrib = null)
	{
	    try
	    {
		// Part number and description must match first. User attributes get a pass by index; if
		// the counts differ or any value at an index differs, they are looked up by name in both
		// directions. Catalogue (DKI) attributes get the same pass by index, and their slow pass
		// looks up c1's attributes by id in c2 only. When exclude_attrib is set, it is skipped by
		// name for user attributes and by name or id for DKI attributes. Any exception gives
		// false.
		if (c1.DKI.part_nr != c2.DKI.part_nr || c1.DKI.description != c2.DKI.description)
		    return false;
		if (c1.UserAttributes != null)
		{
		    // Differing counts already rule out the fast result, so the lookups by name decide.
		    bool attribs_fast_equal = c2.UserAttributes == null || c1.UserAttributes.Count == c2.UserAttributes.Count;
		    for (int i = 0; i < c1.UserAttributes.Count; i++)
		    {
			if (exclude_attrib != null && exclude_attrib == c1.UserAttributes[i].name)
			    continue;
			if (c1.UserAttributes[i].value != c2.UserAttributes[i].value)
			{
			    attribs_fast_equal = false;
			    break;
			}
		    }
		    if (!attribs_fast_equal)
		    {
			foreach (FTComponent.ComponentAttribute a in c1.UserAttributes)
			{
			    if (exclude_attrib != null && exclude_attrib == a.name)
				continue;
			    if (c2.GetAttributeValue(a.name) != a.value)
				return false;
			}
			if (c2.UserAttributes != null)
			{
			    foreach (FTComponent.ComponentAttribute a in c2.UserAttributes)
			    {
				if (exclude_attrib != null && exclude_attrib == a.name)
				    continue;
				if (c1.GetAttributeValue(a.name) != a.value)
				    return false;
			    }
			}
		    }
		}
		if (c1.DKI.attribs != null)
		{
		    bool attribs_fast_equal = true;
		    for (int i = 0; i < c1.DKI.attribs.Count; i++)
		    {
			if (exclude_attrib != null)
			{
			    if (exclude_attrib == c1.DKI.attribs[i].name ||
				exclude_attrib == c1.DKI.attribs[i].id)
				continue;
			}

			if (c1.DKI.attribs[i].value != c2.DKI.attribs[i].value)
			{
			    attribs_fast_equal = false;
			    break;
			}
		    }
		    if (!attribs_fast_equal && c1.DKI.attribs != null)
		    {
			foreach (FTComponent.ComponentAttribute a in c1.DKI.attribs)
			{
			    if (exclude_attrib != null)
			    {
				if (exclude_attrib == a.name ||
				    exclude_attrib == a.id)
				    continue;
			    }
			    if (c2.DKI.GetAttributeValue(a.id) != a.value)
				return false;
			}
		    }
		}
	    }
	    catch
	    {
		return false;
	    }
	    return true;
	}

	public static bool LabelEqual(FTComponent t1, FTComponent t2)
	{
	    try
	    {
		// Shortcut: when both have the same non-empty sym_name, they are equal if t2 is
		// SharedResources.Fitting or the extent widths differ by less than 4, as 100 and 103.5 do.
		// Otherwise the layers are compared primitive by primitive in index order.
		if (t1 == null && t2 == null)
		    return true;
		if (t1 == null)
		    return false;
		if (t2 == null)
		    return false;

		if (t1.DKI != null && t2.DKI != null && !string.IsNullOrEmpty(t1.DKI.sym_name) && !string.IsNullOrEmpty(t2.DKI.sym_name))
		{
		    if (t1.DKI.sym_name == t2.DKI.sym_name)
		    {
			if (t2 == SharedResources.Fitting)
			    return true;
			if (Math.Abs(t1.GraphProps.extent.Width - t2.GraphProps.extent.Width) < 4)
			    return true;
		    }
		}

		// Reached when the shortcut did not apply. Differing sym_names alone do not make the
		// labels unequal.
		if (t1.GraphProps.Layers.Length != t2.GraphProps.Layers.Length)
		    return false;
		for (int l = 0; l < t1.GraphProps.Layers.Length; l++)
		{
		    if (t1.GraphProps.Layers[l].get_prim_count != t2.GraphProps.Layers[l].get_prim_count)
			return false;
		    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] components1, components2;
		    components1 = t1.GraphProps.Layers[l].components;
		    components2 = t2.GraphProps.Layers[l].components;


		    if (!SymbolComponentArraysEqual(components1, components2))
			return false;
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}

	// does a fast distance between two 2d points
	public static double Distance(PointD p1, PointD p2)
	{
	    return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
	}


	// does a fast squared distance between two 2d points
	public static double Distance2(PointD p1, PointD p2)
	{
	    // Skips the square root, so compare the result against a squared threshold.
	    return (p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y);
	}

	// does a fast distance between two 2d integer points
	public static double Distance(Point p1, Point p2)
	{
	    // The differences and products are computed in int and only the sum is widened for
	    // Math.Sqrt.
	    return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
	}

	public static double Distance(System.Drawing.PointF p1, System.Drawing.PointF p2)
	{
	    // The arithmetic is done in float and only the sum is widened for Math.Sqrt.
	    return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
	}

	// calculates the distance of a line from a point
	public static double Distance(PointD p, LineD l)
	{
	    // Gives the distance from p to the infinite line through l.p1 and l.p2, not to the
	    // segment. Example: line (0,0)-(10,0) and p = (5,3) give dx = 10 and dy = 0, a numerator
	    // of |0 - 30 - 0 + 0| = 30, and 30 / 10 = 3. If l.p1 equals l.p2, the division is 0/0 and
	    // the result is NaN.
	    PointD p1 = l.p1;
	    double x1 = p1.X;
	    PointD p2 = l.p1;
	    double y1 = p2.Y;
	    PointD p3 = l.p2;
	    double x2 = p3.X;
	    PointD p4 = l.p2;
	    double y2 = p4.Y;
	    double x = p.X;
	    double y = p.Y;
	    double dx = x2 - x1;
	    double dy = y2 - y1;
	    return Math.Abs(dy * x - dx * y - x1 * dy + y1 * dx) / Math.Sqrt(dy * dy + dx * dx);
	}

	// calculates distance of a point to a line segment
	public static double SegmentDistance(PointD p, LineD l)
	{
	    // calculate the distance to both end points
	    double dist = Distance(p, l.p1);
	    // After the swap, dist holds the larger endpoint distance and dist2 the smaller.
	    double dist2 = Distance(p, l.p2);

	    // swap for sorting
	    if (dist < dist2)
	    {
		double t = dist;
		dist = dist2;
		dist2 = t;
	    }
	    double length = Distance(l.p1, l.p2);
	    // When the far distance squared exceeds the length squared plus the near distance squared,
	    // the angle at the near endpoint is obtuse and that endpoint is closest. Example: segment
	    // (0,0)-(10,0) and p = (13,4) give dist² = 185 and dist2² = 25; 185 > 100 + 25, so 5 is
	    // returned.
	    if (dist * dist > (length * length + dist2 * dist2))
		return Math.Min(dist, dist2);
	    PointD p1 = l.p1;
	    double x1 = p1.X;
	    PointD p2 = l.p1;
	    double y1 = p2.Y;
	    PointD p3 = l.p2;
	    double x2 = p3.X;
	    PointD p4 = l.p2;
	    double y2 = p4.Y;
	    double x = p.X;
	    double y = p.Y;
	    double dx = x2 - x1;
	    double dy = y2 - y1;
	    // Otherwise p projects inside the segment and the perpendicular distance applies, for
	    // example 3 for p = (5,3).
	    return Math.Abs(dy * x - dx * y - x1 * dy + y1 * dx) / Math.Sqrt(dy * dy + dx * dx);
	}

	public static bool XYIntersect(PointD p1a, PointD p1b, PointD p2a, PointD p2b)
	{
	    // Works on the slope m and intercept c of each line. A vertical second segment is tested
	    // by evaluating the first line at its X, and a vertical first segment the same way with
	    // the second line. Example: (0,0)-(4,4) and (0,4)-(4,0) give m1 = 1, c1 = 0, m2 = -1, c2 =
	    // 4 and ix = 4 / 2 = 2, which lies in both X ranges, so the result is true.
	    double m1 = (p1a.Y - p1b.Y) / (p1a.X - p1b.X);
	    double c1 = p1a.Y - m1 * p1a.X;
	    if (SymbolDoublesEqual(p2a.X, p2b.X))
	    {
		double rc2 = p2a.X * m1 + c1;
		return Math.Min(p1a.X, p1b.X) <= p2a.X &&
		    Math.Max(p1a.X, p1b.X) >= p2a.X &&
		    rc2 >= Math.Min(p2a.Y, p2b.Y) &&
		    rc2 <= Math.Max(p2a.Y, p2b.Y);
	    }
	    double m2 = (p2a.Y - p2b.Y) / (p2a.X - p2b.X);
	    double c2 = p2a.Y - m2 * p2a.X;
	    if (SymbolDoublesEqual(p1a.X, p1b.X))
	    {
		double rc2 = p1a.X * m2 + c2;
		return Math.Min(p2a.X, p2b.X) <= p1a.X &&
		    Math.Max(p2a.X, p2b.X) >= p1a.X &&
		    rc2 >= Math.Min(p1a.Y, p1b.Y) &&
		    rc2 <= Math.Max(p1a.Y, p1b.Y);
	    }

	    // parallel lines cant intersect
	    if (SymbolDoublesEqual(m1, m2))
	    {
		// but co-linear ones will
		if (SymbolDoublesEqual(c1, c2))
		{
		    // Collinear case: true when an endpoint of the first segment lies within the X range
		    // of the second.
		    return ((p1a.X >= Math.Min(p2a.X, p2b.X) &&
			p1a.X <= Math.Max(p2a.X, p2b.X)) ||
			(p1b.X >= Math.Min(p2a.X, p2b.X) &&
			p1b.X <= Math.Max(p2a.X, p2b.X)));

		}
		return false;
	    }
	    // Only the X of the crossing is checked against both X ranges; a crossing within both
	    // ranges lies on both segments.
	    double ix = (c2 - c1) / (m1 - m2);
	    if (ix < Math.Min(p1a.X, p1b.X))
		return false;
	    if (ix > Math.Max(p1a.X, p1b.X))
		return false;
	    if (ix < Math.Min(p2a.X, p2b.X))
		return false;
	    if (ix > Math.Max(p2a.X, p2b.X))
		return false;
	    return true;
	}

	public static bool XYIntersect(PointD p1a, PointD p1b, double m1, double c1, PointD p2a, PointD p2b, double m2, double c2)
	{
	    // The slopes and intercepts come from the caller as line_slope_compute makes them, with m
	    // = c = 0 for a vertical segment, so vertical cases are found from the X coordinates
	    // before m or c is used. Two vertical segments meet when they share X within 0.0001 and
	    // their Y ranges overlap.
	    if (SymbolDoublesEqual(p1a.X, p1b.X) && SymbolDoublesEqual(p2a.X, p2b.X))
		return SymbolDoublesEqual(p1a.X, p2a.X) &&
		    Math.Max(p1a.Y, p1b.Y) >= Math.Min(p2a.Y, p2b.Y) &&
		    Math.Min(p1a.Y, p1b.Y) <= Math.Max(p2a.Y, p2b.Y);
	    if (SymbolDoublesEqual(p2a.X, p2b.X))
	    {
		double rc2 = p2a.X * m1 + c1;
		return Math.Min(p1a.X, p1b.X) <= p2a.X &&
		    Math.Max(p1a.X, p1b.X) >= p2a.X &&
		    rc2 >= Math.Min(p2a.Y, p2b.Y) &&
		    rc2 <= Math.Max(p2a.Y, p2b.Y);
	    }
	    if (SymbolDoublesEqual(p1a.X, p1b.X))
	    {
		double rc2 = p1a.X * m2 + c2;
		return Math.Min(p2a.X, p2b.X) <= p1a.X &&
		    Math.Max(p2a.X, p2b.X) >= p1a.X &&
		    rc2 >= Math.Min(p1a.Y, p1b.Y) &&
		    rc2 <= Math.Max(p1a.Y, p1b.Y);
	    }

	    // parallel lines cant intersect
	    if (SymbolDoublesEqual(m1, m2))
	    {
		// but co-linear ones will
		if (SymbolDoublesEqual(c1, c2))
		{
		    return ((p1a.X >= Math.Min(p2a.X, p2b.X) &&
			p1a.X <= Math.Max(p2a.X, p2b.X)) ||
			(p1b.X >= Math.Min(p2a.X, p2b.X) &&
			p1b.X <= Math.Max(p2a.X, p2b.X)));

		}
		return false;
	    }
	    double ix = (c2 - c1) / (m1 - m2);
	    if (ix < Math.Min(p1a.X, p1b.X))
		return false;
	    if (ix > Math.Max(p1a.X, p1b.X))
		return false;
	    if (ix < Math.Min(p2a.X, p2b.X))
		return false;
	    if (ix > Math.Max(p2a.X, p2b.X))
		return false;
	    return true;
	}

	public static bool XYIntersect(PointD p1a, PointD p1b, double m1, double c1, PointD p2a, PointD p2b)
	{
	    // The second segment has no slope argument. If it is not vertical, it is treated as the
	    // horizontal line y = p2a.Y, which fits the axis-aligned rectangle edges that
	    // PolygonIntersectsRect passes.
	    if (SymbolDoublesEqual(p1a.X, p1b.X) && SymbolDoublesEqual(p2a.X, p2b.X))
		return SymbolDoublesEqual(p1a.X, p2a.X) &&
		    Math.Max(p1a.Y, p1b.Y) >= Math.Min(p2a.Y, p2b.Y) &&
		    Math.Min(p1a.Y, p1b.Y) <= Math.Max(p2a.Y, p2b.Y);
	    if (SymbolDoublesEqual(p2a.X, p2b.X))
	    {
		double rc2 = p2a.X * m1 + c1;
		return Math.Min(p1a.X, p1b.X) <= p2a.X &&
		    Math.Max(p1a.X, p1b.X) >= p2a.X &&
		    rc2 >= Math.Min(p2a.Y, p2b.Y) &&
		    rc2 <= Math.Max(p2a.Y, p2b.Y);
	    }
	    if (SymbolDoublesEqual(p1a.X, p1b.X))
	    {
		// A vertical first segment against a horizontal second segment. The test only checks whether
		// p2a lies within the first segment's X and Y range.
		return Math.Min(p2a.X, p2b.X) <= p1a.X &&
		    Math.Max(p2a.X, p2b.X) >= p1a.X &&
		    p2a.Y >= Math.Min(p1a.Y, p1b.Y) &&
		    p2a.Y <= Math.Max(p1a.Y, p1b.Y);
	    }

	    // parallel lines cant intersect
	    if (SymbolDoublesEqual(m1, 0f))
	    {
		// but co-linear ones will
		if (SymbolDoublesEqual(c1, p2a.Y))
		{
		    return ((p1a.X >= Math.Min(p2a.X, p2b.X) &&
			p1a.X <= Math.Max(p2a.X, p2b.X)) ||
			(p1b.X >= Math.Min(p2a.X, p2b.X) &&
			p1b.X <= Math.Max(p2a.X, p2b.X)));

		}
		return false;
	    }
	    // The X where the first line reaches y = p2a.Y; m1 is non-zero at this point.
	    double ix = (p2a.Y - c1) / m1;
	    if (ix < Math.Min(p1a.X, p1b.X))
		return false;
	    if (ix > Math.Max(p1a.X, p1b.X))
		return false;
	    if (ix < Math.Min(p2a.X, p2b.X))
		return false;
	    if (ix > Math.Max(p2a.X, p2b.X))
		return false;
	    return true;
	}

	private static void line_slope_compute(PointD p1, PointD p2, out double m, out double c)
	{
	    // Gives the slope and intercept for y = m·x + c. For points whose X values are equal
	    // within 0.0001 both are set to 0, so callers must detect vertical segments from the
	    // coordinates and not from m.
	    if (!SymbolDoublesEqual(p1.X, p2.X))
	    {
		m = (p1.Y - p2.Y) / (p1.X - p2.X);
		c = p1.Y - m * p1.X;
	    }
	    else
	    {
		m = c = 0;
	    }
	}

	public static bool RectangleIntersectsRect(PointD[] p1, PointD[] p2)
	{
	    // Tests whether two quadrilaterals overlap; each is four corners in edge order 0-1-2-3-0.
	    // All 16 pairs of edges are tested first. If no edges cross, one may hold the other: t2
	    // records whether p2[0] appears outside p1, found by drawing a segment from p2[0] to each
	    // corner of p1 in turn and testing it against the two edges of p1 that do not touch that
	    // corner. t3 does the same for p1[0] against p2.
	    double m1a, c1a, m1b, c1b, m1c, c1c, m1d, c1d;
	    line_slope_compute(p1[0], p1[1], out m1a, out c1a);
	    line_slope_compute(p1[1], p1[2], out m1b, out c1b);
	    line_slope_compute(p1[2], p1[3], out m1c, out c1c);
	    line_slope_compute(p1[3], p1[0], out m1d, out c1d);
	    double m2a, c2a, m2b, c2b, m2c, c2c, m2d, c2d;
	    line_slope_compute(p2[0], p2[1], out m2a, out c2a);
	    line_slope_compute(p2[1], p2[2], out m2b, out c2b);
	    line_slope_compute(p2[2], p2[3], out m2c, out c2c);
	    line_slope_compute(p2[3], p2[0], out m2d, out c2d);


	    if (XYIntersect(p1[0], p1[1], m1a, c1a, p2[0], p2[1], m2a, c2a))
		return true;
	    if (XYIntersect(p1[0], p1[1], m1a, c1a, p2[1], p2[2], m2b, c2b))
		return true;
	    if (XYIntersect(p1[0], p1[1], m1a, c1a, p2[2], p2[3], m2c, c2c))
		return true;
	    if (XYIntersect(p1[0], p1[1], m1a, c1a, p2[3], p2[0], m2d, c2d))
		return true;

	    if (XYIntersect(p1[1], p1[2], m1b, c1b, p2[0], p2[1], m2a, c2a))
		return true;
	    if (XYIntersect(p1[1], p1[2], m1b, c1b, p2[1], p2[2], m2b, c2b))
		return true;
	    if (XYIntersect(p1[1], p1[2], m1b, c1b, p2[2], p2[3], m2c, c2c))
		return true;
	    if (XYIntersect(p1[1], p1[2], m1b, c1b, p2[3], p2[0], m2d, c2d))
		return true;

	    if (XYIntersect(p1[2], p1[3], m1c, c1c, p2[0], p2[1], m2a, c2a))
		return true;
	    if (XYIntersect(p1[2], p1[3], m1c, c1c, p2[1], p2[2], m2b, c2b))
		return true;
	    if (XYIntersect(p1[2], p1[3], m1c, c1c, p2[2], p2[3], m2c, c2c))
		return true;
	    if (XYIntersect(p1[2], p1[3], m1c, c1c, p2[3], p2[0], m2d, c2d))
		return true;

	    if (XYIntersect(p1[3], p1[0], m1d, c1d, p2[0], p2[1], m2a, c2a))
		return true;
	    if (XYIntersect(p1[3], p1[0], m1d, c1d, p2[1], p2[2], m2b, c2b))
		return true;
	    if (XYIntersect(p1[3], p1[0], m1d, c1d, p2[2], p2[3], m2c, c2c))
		return true;
	    if (XYIntersect(p1[3], p1[0], m1d, c1d, p2[3], p2[0], m2d, c2d))
		return true;

	    bool t2 = false, t3 = false;

	    double m, c;
	    line_slope_compute(p2[0], p1[0], out m, out c);
	    if (XYIntersect(p2[0], p1[0], m, c, p1[1], p1[2], m1b, c1b) ||
		XYIntersect(p2[0], p1[0], m, c, p1[2], p1[3], m1c, c1c))
		t2 = true;
	    if (!t2)
	    {
		line_slope_compute(p2[0], p1[1], out m, out c);
		if (XYIntersect(p2[0], p1[1], m, c, p1[2], p1[3], m1c, c1c) ||
		    XYIntersect(p2[0], p1[1], m, c, p1[3], p1[0], m1d, c1d))
		    t2 = true;
	    }
	    if (!t2)
	    {
		line_slope_compute(p2[0], p1[2], out m, out c);
		if (XYIntersect(p2[0], p1[2], m, c, p1[0], p1[1], m1a, c1a) ||
		    XYIntersect(p2[0], p1[2], m, c, p1[3], p1[0], m1d, c1d))
		    t2 = true;
	    }
	    if (!t2)
	    {
		line_slope_compute(p2[0], p1[3], out m, out c);
		if (XYIntersect(p2[0], p1[3], m, c, p1[0], p1[1], m1a, c1a) ||
		    XYIntersect(p2[0], p1[3], m, c, p1[1], p1[2], m1b, c1b))
		    t2 = true;
	    }

	    line_slope_compute(p1[0], p2[0], out m, out c);
	    if (XYIntersect(p1[0], p2[0], m, c, p2[1], p2[2], m2b, c2b) ||
		XYIntersect(p1[0], p2[0], m, c, p2[2], p2[3], m2c, c2c))
		t3 = true;
	    if (!t3)
	    {
		line_slope_compute(p1[0], p2[1], out m, out c);
		if (XYIntersect(p1[0], p2[1], m, c, p2[2], p2[3], m2c, c2c) ||
		    XYIntersect(p1[0], p2[1], m, c, p2[3], p2[0], m2d, c2d))
		    t3 = true;
	    }
	    if (!t3)
	    {
		line_slope_compute(p1[0], p2[2], out m, out c);
		if (XYIntersect(p1[0], p2[2], m, c, p2[0], p2[1], m2a, c2a) ||
		    XYIntersect(p1[0], p2[2], m, c, p2[3], p2[0], m2d, c2d))
		    t3 = true;
	    }
	    if (!t3)
	    {
		line_slope_compute(p1[0], p2[3], out m, out c);
		if (XYIntersect(p1[0], p2[3], m, c, p2[0], p2[1], m2a, c2a) ||
		    XYIntersect(p1[0], p2[3], m, c, p2[1], p2[2], m2b, c2b))
		    t3 = true;
	    }
	    // True when p2[0] was not found outside p1, or p1[0] was not found outside p2.
	    return !t2 || !t3;
	}

	// check if any of the lines intersect
	public static bool PolygonIntersectsRect(PointD[] p, RectangleD r)
	{
	    // special case for axis aligned bounding box,
	    // test to see if this rectangle is enclosed inside the viewing area.
	    PointD ir1 = new PointD(r.Left, r.Top);
	    // ir1 to ir4 are the rectangle corners in edge order: (Left, Top), (Left + Width, Top),
	    // (Left + Width, Top + Height), (Left, Top + Height). p must hold at least four points,
	    // and only p[0] to p[3] are used.
	    PointD ir2 = new PointD(r.Left + r.Width, r.Top);
	    PointD ir3 = new PointD(r.Left + r.Width, r.Top + r.Height);
	    PointD ir4 = new PointD(r.Left, r.Top + r.Height);

	    // When all four points lie inside the rectangle, edges included, the polygon is enclosed
	    // and counts as intersecting.
	    if (p[0].X >= ir1.X && p[1].X >= ir1.X && p[2].X >= ir1.X && p[3].X >= ir1.X &&
		p[0].X <= ir2.X && p[1].X <= ir2.X && p[2].X <= ir2.X && p[3].X <= ir2.X &&
		p[0].Y >= ir1.Y && p[1].Y >= ir1.Y && p[2].Y >= ir1.Y && p[3].Y >= ir1.Y &&
		p[0].Y <= ir3.Y && p[1].Y <= ir3.Y && p[2].Y <= ir3.Y && p[3].Y <= ir3.Y)
		return true;

	    double m1a, c1a, m1b, c1b, m1c, c1c, m1d, c1d;
	    line_slope_compute(p[0], p[1], out m1a, out c1a);
	    line_slope_compute(p[1], p[2], out m1b, out c1b);
	    line_slope_compute(p[2], p[3], out m1c, out c1c);
	    line_slope_compute(p[3], p[0], out m1d, out c1d);

	    // check if any of the lines in this polygon intersect the box
	    if (XYIntersect(p[0], p[1], m1a, c1a, ir1, ir2) || XYIntersect(p[0], p[1], m1a, c1a, ir2, ir3) ||
		    XYIntersect(p[0], p[1], m1a, c1a, ir3, ir4) || XYIntersect(p[0], p[1], m1a, c1a, ir4, ir1))
		return true;
	    if (XYIntersect(p[1], p[2], m1b, c1b, ir1, ir2) || XYIntersect(p[1], p[2], m1b, c1b, ir2, ir3) ||
		    XYIntersect(p[1], p[2], m1b, c1b, ir3, ir4) || XYIntersect(p[1], p[2], m1b, c1b, ir4, ir1))
		return true;
	    if (XYIntersect(p[2], p[3], m1c, c1c, ir1, ir2) || XYIntersect(p[2], p[3], m1c, c1c, ir2, ir3) ||
		    XYIntersect(p[2], p[3], m1c, c1c, ir3, ir4) || XYIntersect(p[2], p[3], m1c, c1c, ir4, ir1))
		return true;
	    if (XYIntersect(p[3], p[0], m1d, c1d, ir1, ir2) || XYIntersect(p[3], p[0], m1d, c1d, ir2, ir3) ||
		    XYIntersect(p[3], p[0], m1d, c1d, ir3, ir4) || XYIntersect(p[3], p[0], m1d, c1d, ir4, ir1))
		return true;

	    // special case to account for 0 length lines
	    if (SymbolDoublesEqual(p[0], p[1]) && SymbolDoublesEqual(p[2], p[3]))
		return false;

	    // A polygon with two pairs of coincident corners is flat and cannot hold the rectangle.
	    // Its edges were already tested above.
	    if (SymbolDoublesEqual(p[0], p[3]) && SymbolDoublesEqual(p[1], p[2]))
		return false;

	    // finally, check if the viewport lies fully inside this polygon without intersecting any of its edges.
	    // this is done by testing whether one corner of the viewport lies inside the polygon.
	    bool outside = false;
	    double m, c;
	    // ir1 counts as outside when a segment from it to a polygon corner crosses one of the two
	    // polygon edges that do not meet that corner.
	    line_slope_compute(ir1, p[0], out m, out c);
	    if (XYIntersect(ir1, p[0], m, c, p[1], p[2], m1b, c1b) ||
		    XYIntersect(ir1, p[0], m, c, p[2], p[3], m1c, c1c))
		outside = true;
	    if (!outside)
	    {
		line_slope_compute(ir1, p[1], out m, out c);
		if (XYIntersect(ir1, p[1], m, c, p[2], p[3], m1c, c1c) ||
			XYIntersect(ir1, p[1], m, c, p[3], p[0], m1d, c1d))
		    outside = true;
	    }
	    if (!outside)
	    {
		line_slope_compute(ir1, p[2], out m, out c);
		if (XYIntersect(ir1, p[2], m, c, p[0], p[1], m1a, c1a) ||
			XYIntersect(ir1, p[2], m, c, p[3], p[0], m1d, c1d))
		    outside = true;
	    }
	    if (!outside)
	    {
		line_slope_compute(ir1, p[3], out m, out c);
		if (XYIntersect(ir1, p[3], m, c, p[0], p[1], m1a, c1a) ||
			XYIntersect(ir1, p[3], m, c, p[1], p[2], m1b, c1b))
		    outside = true;
	    }
	    return !outside;
	}

	public static bool IsIdenticalTransform(Matrix m)
	{
	    // Matrix.Elements is ordered m11, m12, m21, m22, dx, dy. Identity means 1, 0, 0, 1, 0, 0,
	    // compared exactly with no tolerance.
	    return m.Elements[0] == 1 && m.Elements[1] == 0 && m.Elements[2] == 0 && m.Elements[3] == 1 && m.Elements[4] == 0 && m.Elements[5] == 0;
	}

	public static bool ComponentsEqual(FTComponent comp1, FTComponent comp2)
	{
	    try
	    {
		// Unlike LabelEqual, there is no symbol-name shortcut and layer names must match too.
		// Layers and primitives are compared in index order. A null component that is not
		// identical to the other throws and gives false.
		if (comp1 == comp2)
		    return true;
		if (comp1.GraphProps.Layers.Length != comp2.GraphProps.Layers.Length)
		    return false;
		for (int l = 0; l < comp1.GraphProps.Layers.Length; l++)
		{
		    if (comp1.GraphProps.Layers[l].name != comp2.GraphProps.Layers[l].name)
			return false;
		    if (comp1.GraphProps.Layers[l].get_prim_count != comp2.GraphProps.Layers[l].get_prim_count)
			return false;
		    if (!FTCompare.SymbolComponentArraysEqual(comp1.GraphProps.Layers[l].components, comp2.GraphProps.Layers[l].components))
			return false;
		}
		return true;
	    }
	    catch
	    { }
	    return false;
	}
    }
}
