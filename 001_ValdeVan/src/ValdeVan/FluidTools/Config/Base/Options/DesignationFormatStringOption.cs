/*
 * Wraps a DesignationFormatString, a format made of lines that each have a prefix, content and
 * postfix, as a configuration option. Its text form is the Format string. SetNewValue parses text
 * through ConvertFromInvariantString, which either replaces the whole format or changes one part
 * of one line. The single-part case applies when the text carries a ||Prefix, ||Content or
 * ||Postfix marker followed by a line number. GetValue answers detail queries about single line
 * parts and also builds a preview in which placeholder tokens are replaced with fixed sample text.
 */
using System;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class DesignationFormatStringOption : GenericOption<DesignationFormatString>
  {
    public static readonly string TYPE_NAME = "designation-format";

    /// <summary>
    /// Value and default are built as separate instances from the same string, so editing one
    /// leaves the other unchanged.
    /// </summary>
    public DesignationFormatStringOption(string ident, string value)
      : base(ident, new DesignationFormatString(value), new DesignationFormatString(value))
    {
    }

    public DesignationFormatStringOption(string ident)
      : this(ident, string.Empty)
    {
    }

    protected DesignationFormatStringOption(DesignationFormatStringOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new DesignationFormatStringOption(this);
    }

    protected override DesignationFormatString CreateCopyOf(DesignationFormatString value)
    {
      return value.CreateCopy();
    }

    public override bool SetNewValue(string newValue)
    {
      try
      {
        DesignationFormatString result;
        // Parsing works on a copy of the current value, and Value is replaced only after the
        // conversion succeeds. Any exception, for example from a null string, gives false.
        if (!ConvertFromInvariantString(newValue, Value, out result))
          return false;
        Value = result;
        return true;
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override string GetValue(string detail)
    {
      if (string.IsNullOrEmpty(detail))
        return GetValue();
      // Any exception in the detail handling is swallowed and an empty string is returned.
      try
      {
        string str1 = "Prefix";
        // The digits after the keyword are a 1-based line number, turned into a 0-based index.
        // Zero is left unchanged, so Prefix0 and Prefix1 both address the first line. A number
        // past the last line falls through to the later tests and usually ends in an empty string.
        if (detail.Contains(str1) && int.TryParse(detail.Substring(detail.IndexOf(str1) + str1.Length), out int result1))
        {
          if (result1 > 0)
            --result1;
          if (result1 < Value.Lines.Count)
            return Value.Lines[result1].Prefix ?? "";
        }
        // HasContent is tested before Content because a detail like HasContent2 also contains
        // Content. The result is lowercase "true" or "false", and a line that does not exist gives
        // "false".
        string str2 = "HasContent";
        if (detail.Contains(str2) && int.TryParse(detail.Substring(detail.IndexOf(str2) + str2.Length), out int result2))
        {
          if (result2 > 0)
            --result2;
          return result2 < Value.Lines.Count && !string.IsNullOrEmpty(Value.Lines[result2].Content) ? bool.TrueString.ToLowerInvariant() : bool.FalseString.ToLowerInvariant();
        }
        string str3 = "Content";
        if (detail.Contains(str3) && int.TryParse(detail.Substring(detail.IndexOf(str3) + str3.Length), out int result3))
        {
          if (result3 > 0)
            --result3;
          // Content is wrapped in square brackets, so an empty or null content gives "[]".
          if (result3 < Value.Lines.Count)
            return string.Format("[{0}]", Value.Lines[result3].Content ?? "");
        }
        string str4 = "Postfix";
        if (detail.Contains(str4) && int.TryParse(detail.Substring(detail.IndexOf(str4) + str4.Length), out int result4))
        {
          if (result4 > 0)
            --result4;
          if (result4 < Value.Lines.Count)
            return Value.Lines[result4].Postfix ?? "";
        }
        // Preview joins every line's prefix, content and postfix in order, replacing each
        // placeholder token in the content with a fixed sample. For example, a line with prefix
        // "-", content "%PG%" and no postfix gives "-P1".
        string str5 = "Preview";
        if (detail.Contains(str5))
        {
          string str6 = "";
          foreach (DesignationFormatString.FormatStringLine line in Value.Lines)
          {
            if (!string.IsNullOrEmpty(line.Prefix))
              str6 += line.Prefix;
            if (!string.IsNullOrEmpty(line.Content))
              str6 += line.Content.Replace("%ID%", "K2").Replace("%PG%", "P1").Replace("%PN%", "6").Replace("%CL%", "3").Replace("%RW%", "C").Replace("%TO%", "K4").Replace("%TC%", "5").Replace("%IN%", "1").Replace("%LC%", "2").Replace("%CM%", "K3").Replace("%CT%", "2").Replace("%CN%", "4");
            if (!string.IsNullOrEmpty(line.Postfix))
              str6 += line.Postfix;
          }
          return str6;
        }
      }
      catch (Exception)
      {
      }
      return string.Empty;
    }

    public override string OptionTypeName()
    {
      return TYPE_NAME;
    }

    protected override string ConvertToInvariantString(DesignationFormatString valueToConvert)
    {
      return valueToConvert.Format;
    }

    /// <summary>
    /// Only the first marker found is applied, tested in the order ||Prefix, ||Content, ||Postfix,
    /// and the text before it becomes the new part. For "ab||Content3" the index is 2 and that
    /// line's content becomes "ab". A marker without a valid number after it gives false. Text with
    /// no marker replaces the whole Format.
    /// </summary>
    protected override bool ConvertFromInvariantString(string valueToConvert, DesignationFormatString currentValue, out DesignationFormatString valueInT)
    {
      valueInT = currentValue.CreateCopy();
      if (valueToConvert.Contains("||Prefix"))
      {
        int result;
        // 8 is the length of "||Prefix", so the substring holds only what follows the marker.
        if (int.TryParse(valueToConvert.Substring(valueToConvert.IndexOf("||Prefix") + 8), out result))
        {
          if (result > 0)
            --result;
          // Runs with the 0-based index before Lines[result] is written.
          valueInT.EnsureLineIndexAvailability(result);
          string str = valueToConvert.Substring(0, valueToConvert.IndexOf("||Prefix"));
          valueInT.Lines[result].Prefix = str;
          return true;
        }
        return false;
      }
      if (valueToConvert.Contains("||Content"))
      {
        int result;
        // 9 is the length of "||Content", and of "||Postfix" further down.
        if (int.TryParse(valueToConvert.Substring(valueToConvert.IndexOf("||Content") + 9), out result))
        {
          if (result > 0)
            --result;
          valueInT.EnsureLineIndexAvailability(result);
          string str = valueToConvert.Substring(0, valueToConvert.IndexOf("||Content"));
          valueInT.Lines[result].Content = str;
          return true;
        }
        return false;
      }
      if (valueToConvert.Contains("||Postfix"))
      {
        int result;
        if (int.TryParse(valueToConvert.Substring(valueToConvert.IndexOf("||Postfix") + 9), out result))
        {
          if (result > 0)
            --result;
          valueInT.EnsureLineIndexAvailability(result);
          string str = valueToConvert.Substring(0, valueToConvert.IndexOf("||Postfix"));
          valueInT.Lines[result].Postfix = str;
          return true;
        }
        return false;
      }
      valueInT.Format = valueToConvert;
      return true;
    }
  }
}
