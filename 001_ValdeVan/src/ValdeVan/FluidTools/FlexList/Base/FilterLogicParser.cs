/*
 * Turns scanned tokens into a tree of criteria groups over a list of filter criteria. Parse reads
 * an operand through Expression and then folds each following AND or OR into a group from left to
 * right, with no precedence, so '1 AND 2 OR 3' becomes OR(AND(1,2),3). Expression resolves numbers
 * to list entries and calls Parse again for parenthesised parts. Errors are thrown as
 * FilterLogicParserException carrying a character position.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
  public class FilterLogicParserException : Exception
  {
    /// <summary>
    /// Character offset of the offending token, or 0 when the tokens have run out.
    /// </summary>
    public int Position { get; set; }

    public FilterLogicParserException(int position, string message)
      : base(message)
    {
      Position = position;
    }
  }

  public class FilterLogicParser 
  {
    private readonly List<FlexListFilterCriterion> m_FilterCriteriaList;
    private readonly IEnumerator<Token> m_Tokens;

    public FilterLogicParser(IEnumerable<Token> tokens, List<FlexListFilterCriterion> filterCriteriaList)
    {
      m_FilterCriteriaList = filterCriteriaList;
      m_Tokens = tokens.GetEnumerator();

      // Primes the enumerator so that Current holds the first token; on an empty stream Current
      // stays null and Parse returns null.
      m_Tokens.MoveNext();
    }

    public IFlexListFilterCriterion Parse()
    {
      while (m_Tokens.Current != null)
      {
        IFlexListFilterCriterion fc1 = Expression();
        // Repeated identical conjunctions extend the same group, so '1 AND 2 AND 3' yields one AND
        // group of three.
        while (m_Tokens.Current is TokenConjunction conj)
        {
          // A conjunction as the last token leaves nothing to combine.
          if (!m_Tokens.MoveNext())
            throw new FilterLogicParserException(conj.Position, "~MessageMissingExpressionAfterOperator: " + conj.Name);
          IFlexListFilterCriterion fc2 = Expression();

          if (conj is TokenAnd)
          {
            if (fc1 is FlexListFilterCriteriaGroupAND and1)
              and1.Criteria.Add(fc2);
            else
              fc1 = new FlexListFilterCriteriaGroupAND { Criteria = { fc1, fc2 } };
          }
          else
          {
            if (fc1 is FlexListFilterCriteriaGroupOR or1)
              or1.Criteria.Add(fc2);
            else
              fc1 = new FlexListFilterCriteriaGroupOR { Criteria = { fc1, fc2 } };
          }
        }
        // Returns after one operand chain, leaving a closing parenthesis as Current for Expression
        // to check.
        return fc1;
      }
      return null;
    }

    private IFlexListFilterCriterion Expression()
    {
      switch (m_Tokens.Current)
      {
        case TokenIdentifier identifier:
          m_Tokens.MoveNext();
          // Numbers are 1-based, so '2' selects the second criterion; 0 or any value beyond the
          // list count is rejected.
          if (identifier.Value > 0 && identifier.Value <= m_FilterCriteriaList.Count)
            return m_FilterCriteriaList[identifier.Value - 1];
          else
            throw new FilterLogicParserException(identifier.Position, "~MessageInvalidId: " + identifier.Value.ToString());
        case TokenLeftParenthesis _:
          {
            m_Tokens.MoveNext();
            var expr = Parse();
            if (!(m_Tokens.Current is TokenRightParenthesis))
              throw new FilterLogicParserException(m_Tokens.Current != null ? m_Tokens.Current.Position : 0, "~MessageMissingClosingParenthesis");
            m_Tokens.MoveNext();
            return expr;
          }
        case TokenRightParenthesis _:
          throw new FilterLogicParserException(m_Tokens.Current != null ?  m_Tokens.Current.Position : 0, "~MessageUnexpectedClosingParenthesis");
        default:
          throw new FilterLogicParserException(m_Tokens.Current != null ? m_Tokens.Current.Position : 0, "~MessageMissingExpression");
      }
    }
  }
}
