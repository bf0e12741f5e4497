/*
 * Holds an in-memory graph of components, connectors and connections, each carrying a numeric ID
 * and a type name. A Component collects the connectors registered on it in a list it creates on
 * first use. A Connector can point back to its owner and carries rule values such as MaxNum. A
 * Connection stores its connectors as an array that is set by FixConnectors or SetConnectors and
 * sorted by connector type name. Degree and ConnectorCount can only be read after one of those
 * calls.
 */
using System;
using System.Collections.Generic;

namespace TelriBex
{
  public class Component
  {
    private string typeName;
    private long internalID;
    private bool isSubComponent;
    private string designation;
    /// <summary>
    /// Stays null until the first RegisterConnector or AddConnector call creates it.
    /// </summary>
    private List<Connector> registeredConnectors;

    public string TypeName
    {
      get { return this.typeName; }
    }

    public long ID
    {
      get { return this.internalID; }
    }

    public bool IsSubcomponent
    {
      get { return this.isSubComponent; }
      set { this.isSubComponent = value; }
    }

    public string Designation
    {
      get { return this.designation; }
      set { this.designation = value; }
    }

    // The names the knowledge base (ComponentSet) reads the same values by.
    public long Id
    {
      get { return this.internalID; }
    }

    public string Type
    {
      get { return this.typeName; }
    }

    public bool IsSecondary
    {
      get { return this.isSubComponent; }
      set { this.isSubComponent = value; }
    }

    public void AddConnector(Connector conn)
    {
      RegisterConnector(conn);
    }

    public Component(string typeName, long internalID)
    {
      this.typeName = typeName;
      this.internalID = internalID;
    }

    public void RegisterConnector(Connector conn)
    {
      if (this.registeredConnectors == null)
      {
        this.registeredConnectors = new List<Connector>();
      }
      this.registeredConnectors.Add(conn);
    }

  }

  public class Connector : IComparable<Connector>
  {
    #region fields
    private string typeName;
    private string functionName = null;
    /// <summary>
    /// int.MaxValue marks an unset position, and the Position setter maps any negative value to it
    /// as well, so setting -1 stores int.MaxValue.
    /// </summary>
    private int position = int.MaxValue;
    private long internalID;
    private string designation;
    private Component owner;
    public bool IsConnected = false;
    #endregion

    #region properties
    public string TypeName
    {
      get { return this.typeName; }
    }
    public int Position
    {
      get { return this.position; }
      set { this.position = (value < 0 ? int.MaxValue : value); }
    }
    public string Function
    {
      get { return this.functionName; }
      set { this.functionName = value; }
    }
    public long ID
    {
      get { return this.internalID; }
      set { this.internalID = value; }
    }
    public string Designation
    {
      get { return this.designation; }
      set { this.designation = value; }
    }
    public Component Owner
    {
      get { return this.owner; }
      set { this.owner = value; }
    }
    public int Index
    {
      get { return this.index;}
    }

    // Names and rule values of the knowledge base (Connections, ComponentSet).
    public long Id
    {
      get { return this.internalID; }
      set { this.internalID = value; }
    }
    public string Type
    {
      get { return this.typeName; }
    }
    /// <summary>How often a rule connector may be used in one connection; one unless the rule says max-num.</summary>
    public int MaxNum = 1;
    public string InstanceAttribute;
    public bool IsSource;
    #endregion

    /// <summary>
    /// Stays -1 unless the two-argument constructor supplies it; Index only reads it.
    /// </summary>
    int index = -1;
    public Connector(string typeName)
    {
      this.typeName = typeName;
    }

    public Connector(string typeName, int index)
    {
      this.typeName = typeName;
      this.index = index;
    }

    /// <summary>
    /// Orders connectors by type name using culture-aware string comparison, which is the order
    /// FixConnectors sorts into.
    /// </summary>
    public int CompareTo(Connector obj)
    {
      return this.typeName.CompareTo(obj.typeName);
    }
  }
  public class Connection
  {
    #region fields
    private Connector[] connectors;
    #endregion

    #region properties
    /// <summary>
    /// Reads the array length, so it throws until FixConnectors or SetConnectors has filled the
    /// array.
    /// </summary>
    public int Degree
    {
      get
      { return this.connectors.Length; }
    }

    public Connector[] Connectors
    {
      get { return this.connectors; }
    }


    private string pipeType;

    public string Type
    {
      get { return this.pipeType; }
      set { this.pipeType = value; }
    }
    public int Index {
      get { return this.index; }
    }

    public int ConnectorCount
    {
      get { return Degree; }
    }
    #endregion

    int index = -1;
    public Connection(int index)
    {
      this.index = index;
    }

    /// <summary>
    /// Sorts the caller's list in place by connector type name and then copies it. The caller
    /// therefore sees the reordered list, but later changes to that list do not reach this
    /// connection.
    /// </summary>
    public void FixConnectors(List<Connector> connectors)
    {
      connectors.Sort();
      this.connectors = connectors.ToArray();
    }

    public void SetConnectors(List<Connector> connectors)
    {
      FixConnectors(connectors);
    }
  }
}
