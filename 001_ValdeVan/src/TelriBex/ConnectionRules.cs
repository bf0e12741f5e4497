namespace TelriBex
{
  /// <summary>
  /// The connection rules (Connections) under the names the drawing model, the parts list, the
  /// designation dialog and the main window hold them by; the main window loads them with
  /// intitialize(stream).
  /// </summary>
  public class LongKeyboard : Connections
  {
  }

  public class DomainTools : LongKeyboard
  {
  }

  /// <summary>The connection rules under the name the main window's manager field holds them by.</summary>
  public class DomainToolsManager : DomainTools
  {
  }

  public class ConnectionRules : DomainTools
  {
    public string[] _f5551_(string connectorType)
    {
      return GetLinkableConnectorTypes(connectorType);
    }
  }

  /// <summary>
  /// A drawing's components and connectors (ComponentSet) checked against the connection rules,
  /// under the names the drawing model calls.
  /// </summary>
  public class ConnectionCheckSet : ComponentSet
  {
    public long[] _f555f_(Connections kb)
    {
      return FindUnpermittedConnectors(kb);
    }

    public long[] _f5567_(Connections kb)
    {
      return FindDuplicateDesignations(kb);
    }

    public long[] _f556c_(long connectorId, Connections kb)
    {
      return GetConnectableConnectors(connectorId, kb);
    }
  }
}
