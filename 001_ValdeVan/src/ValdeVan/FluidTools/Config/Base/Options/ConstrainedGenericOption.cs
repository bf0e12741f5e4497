/*
 * Base class for options whose value of type T can have a lower and an upper bound. MinValue and
 * MaxValue store the bounds, and derived types decide through IsMinBoundEnabled and
 * IsMaxBoundEnabled whether each bound is active. The many accessor methods route to those two
 * checks, to MinValueAsString and MaxValueAsString, or to overridable numeric limits. Bounds can
 * be read from the XML definition, are copied along with the option, and take part in equality.
 * GetValue with a detail string returns them as text.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public abstract class ConstrainedGenericOption<T> : GenericOption<T>, IOptionConstrainable where T : IComparable<T>
  {
    /// <summary>
    /// These are the attribute names that LoadDefinition reads the bounds from.
    /// </summary>
    protected static class XmlTags
    {
      public static string Min = "min";
      public static string Max = "max";
    }

    public virtual T MinValue { get; set; }

    public virtual T MaxValue { get; set; }

    public abstract bool IsMinBoundEnabled();

    public abstract bool IsMaxBoundEnabled();

    public abstract double BoundSteps();

    public abstract double BoundSmallSteps();

    // The typed options (IntegerOption, DoubleOption, MeasureOption) name their bounds in their
    // own words; these defaults tie those names to the bounds above.
    public virtual bool HasMinValue() { return IsMinBoundEnabled(); }

    public virtual bool HasMaxValue() { return IsMaxBoundEnabled(); }

    public virtual bool HasValueAMinimum() { return HasMinValue(); }

    public virtual bool HasValueAMaximum() { return HasMaxValue(); }

    public virtual double GetMinValue() { return GetValueMinimum(); }

    public virtual double GetMaxValue() { return GetValueMaximum(); }

    /// <summary>
    /// Defaults to the full double range, so there is no numeric limit unless a derived type
    /// overrides this method and GetValueMaximum.
    /// </summary>
    public virtual double GetValueMinimum() { return double.MinValue; }

    public virtual double GetValueMaximum() { return double.MaxValue; }

    public virtual string GetValueMinimumRepr() { return MinValueAsString(); }

    public virtual string GetValueMaximumRepr() { return MaxValueAsString(); }

    public virtual bool HasMin() { return IsMinBoundEnabled(); }

    public virtual bool HasMax() { return IsMaxBoundEnabled(); }

    public virtual string GetMin() { return MinValueAsString(); }

    public virtual string GetMax() { return MaxValueAsString(); }

    public ConstrainedGenericOption(string ident, T value, T defaultValue, T minValue, T maxValue)
      : base(ident, value, defaultValue)
    {
      MinValue = minValue;
      MaxValue = maxValue;
    }

    /// <summary>
    /// Copies the bounds through the same CreateCopyOf that the derived type uses for its values.
    /// </summary>
    protected ConstrainedGenericOption(ConstrainedGenericOption<T> copy)
      : base(copy)
    {
      MinValue = CreateCopyOf(copy.MinValue);
      MaxValue = CreateCopyOf(copy.MaxValue);
    }

    /// <summary>
    /// Equal only when both bounds match through IComparable&lt;T&gt;.CompareTo and the base
    /// comparison agrees. A null bound on this side matches only a null bound on the other side.
    /// Any exception gives false.
    /// </summary>
    public override bool IsEqualTo(IOption other)
    {
      try
      {
        ConstrainedGenericOption<T> asConstrainedGeneric = other as ConstrainedGenericOption<T>;
        if (asConstrainedGeneric == null)
          return false;
        if (object.ReferenceEquals((object) asConstrainedGeneric, (object) this))
          return true;
        if (MinValue == null && asConstrainedGeneric.MinValue != null)
          return false;
        if (MinValue != null && MinValue.CompareTo(asConstrainedGeneric.MinValue) != 0)
          return false;
        if (MaxValue == null && asConstrainedGeneric.MaxValue != null)
          return false;
        if (MaxValue != null && MaxValue.CompareTo(asConstrainedGeneric.MaxValue) != 0)
          return false;
        return base.IsEqualTo(asConstrainedGeneric);
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      // Visitors that implement IConstrainedGenericOptionVisitor receive the option through the
      // generic Visit<T>; all other visitors go through the base dispatch.
      if (visitor is IConstrainedGenericOptionVisitor asConstrainedGeneric)
        asConstrainedGeneric.Visit<T>(this);
      else
        base.Accept(visitor);
    }

    /// <summary>
    /// The base definition loads first, so Value is set before it serves as the reference value for
    /// parsing the bounds. An absent, empty or unparseable attribute leaves that bound unchanged,
    /// and min and max are handled independently.
    /// </summary>
    public override void LoadDefinition(XmlNode xmlNode)
    {
      base.LoadDefinition(xmlNode);
      string attributeAsString1 = xmlNode.GetAttributeAsString(XmlTags.Min, string.Empty);
      T result1;
      if (!string.IsNullOrEmpty(attributeAsString1) && ConvertFromInvariantString(attributeAsString1, Value, out result1))
        MinValue = result1;
      string attributeAsString2 = xmlNode.GetAttributeAsString(XmlTags.Max, string.Empty);
      T result2;
      if (string.IsNullOrEmpty(attributeAsString2) || !ConvertFromInvariantString(attributeAsString2, Value, out result2))
        return;
      MaxValue = result2;
    }

    public override string GetValue(string detail)
    {
      if (string.IsNullOrEmpty(detail))
        return GetValue();
      // MinMax is tested before Min and Max because it contains both words. With 0 and 10 as
      // enabled bounds the result is "0 .. 10". With only the minimum enabled it is "0", and with
      // neither it is empty.
      if (detail.Contains("MinMax"))
      {
        string str = "";
        if (IsMinBoundEnabled())
          str += MinValueAsString();
        if (IsMinBoundEnabled() && IsMaxBoundEnabled())
          str += " .. ";
        if (IsMaxBoundEnabled())
          str += MaxValueAsString();
        return str;
      }
      // If the detail mentions Min but the minimum is disabled, it falls through to the Max test.
      // That test succeeds only if the detail also contains Max; otherwise the result is empty.
      if (detail.Contains("Min") && IsMinBoundEnabled())
        return MinValueAsString();
      return detail.Contains("Max") && IsMaxBoundEnabled() ? MaxValueAsString() : string.Empty;
    }

    public virtual string MinValueAsString()
    {
      return ConvertToInvariantString(MinValue);
    }

    public virtual string MaxValueAsString()
    {
      return ConvertToInvariantString(MaxValue);
    }
  }
}
