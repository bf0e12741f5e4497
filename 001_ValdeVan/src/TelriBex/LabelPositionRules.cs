using System.IO;

namespace TelriBex
{
  /// <summary>
  /// The label position rules (DomainKB) under the name the drawing model places connector and
  /// component labels with.
  /// </summary>
  public class LabelPositionRules : DomainKB
  {
    public LabelPositionRules(Stream domainKbStream)
      : base(domainKbStream)
    {
    }

    public FTSignalUsage[] GetSignalUsage(FTComponent component, double fontScaleFactor, bool useDomainKB)
    {
      return determineTextPositions(component, fontScaleFactor, useDomainKB);
    }
  }

  /// <summary>
  /// The same label position rules under the name the property dialogs' context holds them by.
  /// </summary>
  public class DomainDataController : LabelPositionRules
  {
    public DomainDataController(Stream domainKbStream)
      : base(domainKbStream)
    {
    }
  }
}
