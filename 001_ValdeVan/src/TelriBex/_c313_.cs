using System.IO;

namespace TelriBex
{
  /// <summary>
  /// The label position rules (DomainKB) under the name the drawing model places connector and
  /// component labels with.
  /// </summary>
  public class _c313_ : DomainKB
  {
    public _c313_(Stream domainKbStream)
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
  public class DomainDataController : _c313_
  {
    public DomainDataController(Stream domainKbStream)
      : base(domainKbStream)
    {
    }
  }
}
