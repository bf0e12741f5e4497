using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValdeVan.FluidTools.FlexList.Base
{
  /// <summary>
  /// Rebuilds the effective criterion whenever Logic or Criteria is assigned, and each successful
  /// rebuild raises PropertyChanged with the name "Filter".
  /// </summary>
  public class Filter : INotifyPropertyChanged
  {
    #region Instance variables and public properties

    protected IFlexListFilterCriterion m_EffectiveFilterCriteria;
    protected string m_Logic;
    protected List<FlexListFilterCriterion> m_Criteria;

    public string Logic
    {
      get { return m_Logic; }
      set
      {
        m_Logic = value;
        UpdateEffectiveCriteria();
      }
    }
    /// <summary>
    /// The logic expression under the name the selection's xml uses.
    /// </summary>
    public string LogicOperation
    {
      get { return Logic; }
      set { Logic = value; }
    }
    public List<FlexListFilterCriterion> Criteria
    {
      get { return m_Criteria; }
      set
      {
        m_Criteria = value;
        UpdateEffectiveCriteria();
      }
    }
    public bool IsEmpty { get { return m_Criteria == null || m_Criteria.Count == 0; } }

    #endregion

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged()
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Filter"));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Filter"/> class.
    /// </summary>
    /// <param name="criteria">The filter criteria collection.</param>
    public Filter(string logic, List<FlexListFilterCriterion> criteria)
    {
      m_Criteria = criteria;
      m_Logic = logic;
      UpdateEffectiveCriteria();
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="copy">Instance to copy</param>
    protected Filter(Filter copy)
    {
      m_Criteria = copy.Criteria == null ? null : new List<FlexListFilterCriterion>();
      foreach (var fcCriterion in copy.Criteria ?? new List<FlexListFilterCriterion>())
        m_Criteria.Add((FlexListFilterCriterion)fcCriterion.CreateCopy());
            
      // Assigned through the property after the criteria are copied, so the rebuild sees the
      // copied list.
      Logic = copy.Logic;
    }

    /// <summary>
    /// Creates a copy of itself.
    /// </summary>
    /// <returns>A copy by value.</returns>
    public Filter CreateCopy()
    {
      return new Filter(this);
    }

    /// <summary>
    /// Tests whether a given filter is equal to this one by logic|conjunction and criteria set.
    /// </summary>
    /// <param name="other">The other Filter</param>
    public bool IsEqualTo(Filter other)
    {
      try
      {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Null or empty logic on either side is not compared, so a filter without logic can equal
        // one with logic when the criteria match.
        if (!string.IsNullOrEmpty(Logic) && !string.IsNullOrEmpty(other.Logic) && !string.Equals(Logic, other.Logic, StringComparison.Ordinal))
          return false;
        // Criteria are compared by position, so the same criteria in another order are unequal. A
        // null list throws here and ends up as false.
        if (Criteria.Count != other.Criteria.Count) return false;
        for (int i = 0; i < Criteria.Count; ++i)
        {
          if (!Criteria[i].IsEqualTo(other.Criteria[i])) return false;
        }
        return true;
      }
      catch (Exception) { }
      return false;
    }

    /// <summary>
    /// Returns true if the specified flexListObject meets the Filter's effective criteria.
    /// </summary>
    public bool MeetsCriteria(IFlexListObject flexListObject)
    {
      try
      {
        if (m_EffectiveFilterCriteria != null)
          return m_EffectiveFilterCriteria.MeetsCriteria(flexListObject);
        // Without an effective criterion, entries pass only when there are no criteria. If logic
        // parses to nothing, every entry fails.
        return IsEmpty;
      }
      catch (Exception) { }
      return false;
    }

    /// <summary>
    /// Updates the complex FilterCriterion resulting from applying the FilterCriteria using 
    /// the given logical expression.
    /// </summary>
    /// <returns>True if successful.</returns>
    public bool UpdateEffectiveCriteria()
    {
      try
      {
        if (Criteria == null || m_Criteria.Count == 0)
        {
          m_EffectiveFilterCriteria = null;
          OnPropertyChanged();
          return true;
        }
        if (Criteria.Count == 1)
        {
          // A single criterion ignores Logic, even logic that would not parse.
          m_EffectiveFilterCriteria = Criteria[0];
          OnPropertyChanged();
          return true;
        }
        // Several criteria with no logic are combined with AND.
        if (string.IsNullOrEmpty(m_Logic))
        {
          var and = new FlexListFilterCriteriaGroupAND();
          and.Criteria.AddRange(Criteria);
          m_EffectiveFilterCriteria = and;
          OnPropertyChanged();
          return true;
        }

        var scanner = new FilterLogicScanner();
        var parser = new FilterLogicParser(scanner.Scan(Logic), Criteria);
        // A scan or parse error throws before this assignment, so the previous effective criterion
        // stays, no event is raised and false is returned.
        m_EffectiveFilterCriteria = parser.Parse();
        OnPropertyChanged();
        return true;
      }
      catch (Exception) { }
      return false;
    }

    public void UseAndConjunctionForAllCriteria()
    {
      try
      {
        // With fewer than two criteria, logic has no effect, so it is cleared.
        if (Criteria == null || m_Criteria.Count < 2)
          Logic = null;
        else
          Logic = GenerateExpression("AND");
      }
      catch (Exception) { }
    }

    public void UseOrDisjunctionForAllCriteria()
    {
      try
      {
        if (Criteria == null || m_Criteria.Count < 2)
          Logic = null;
        else
          Logic = GenerateExpression("OR");
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Numbers are 1-based. For example, three criteria with "OR" give "1 OR 2 OR 3".
    /// </summary>
    private string GenerateExpression(string conjunction)
    {
      string expr = "";
      for (int i = 0; i < m_Criteria.Count; i++)
      {
        expr += (i + 1).ToString();
        if (i < m_Criteria.Count - 1)
          expr += " " + conjunction + " ";
      };
      return expr;
    }
  }
}
