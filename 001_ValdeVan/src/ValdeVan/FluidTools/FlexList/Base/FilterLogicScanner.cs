/*
 * Splits a filter logic string into tokens: parentheses, decimal numbers and the case-insensitive
 * keywords AND and OR, each tagged with its starting character offset. Whitespace is skipped, and
 * any other character, unknown word or unparsable number throws FilterLogicParserException. The
 * reader and position fields are reset on every Scan call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValdeVan.FluidTools.FlexList.Base
{
  public class FilterLogicScanner
  {
    private StringReader m_Reader;
    private int m_CurrentPosition;

    public IEnumerable<Token> Scan(string expression)
    {
      var tokens = new List<Token>();
      // Null or empty input yields an empty list, which the parser turns into a null criterion.
      if (string.IsNullOrEmpty(expression))
        return tokens;
      m_Reader = new StringReader(expression);
      m_CurrentPosition = 0;

      while (m_Reader.Peek() != -1)
      {
        char c = (char)m_Reader.Peek();
        if (char.IsWhiteSpace(c))
        {
          m_Reader.Read();
          ++m_CurrentPosition;
        }
        else
        {
          switch (c)
          {
            case '(':
              tokens.Add(new TokenLeftParenthesis() { Position = m_CurrentPosition });
              m_Reader.Read();
              ++m_CurrentPosition;
              break;
            case ')':
              tokens.Add(new TokenRightParenthesis() { Position = m_CurrentPosition });
              m_Reader.Read();
              ++m_CurrentPosition;
              break;
            default:
              // Letters and digits are read as separate runs, so '1AND2' scans as 1, AND, 2.
              if (char.IsDigit(c))
              {
                var tokenNumber = GetNumber();
                tokens.Add(tokenNumber);
              }
              else if (char.IsLetter(c))
              {
                var tokenKeyword = GetKeyword();
                tokens.Add(tokenKeyword);
              }
              else
                throw new FilterLogicParserException(m_CurrentPosition, "~MessageUnknownCharInExpression: " + c);
              break;
          };
        }
      }
      return tokens;
    }

    private Token GetKeyword()
    {
      var keyword = "";

      // Peek returns -1 at the end of input; cast to char it is neither letter nor digit, so this
      // loop and the one in GetNumber stop there.
      while (char.IsLetter((char)m_Reader.Peek()))
      {
        keyword += ((char)m_Reader.Read()).ToString();
        ++m_CurrentPosition;
      }

      // Upper-casing makes 'and', 'And' and 'AND' equivalent; a run such as 'ANDOR' is read as one
      // unknown word.
      keyword = keyword.ToUpperInvariant();
      switch (keyword)
      {
        case "AND":
          // The position has already moved past the word, so subtracting its length gives its
          // start: 'and' at offsets 4 to 6 leaves the position at 7 and reports 4.
          return new TokenAnd() { Position = m_CurrentPosition - 3 };
        case "OR":
          return new TokenOr() { Position = m_CurrentPosition - 2 };
        default:
          throw new FilterLogicParserException(m_CurrentPosition - keyword.Length, "~MessageUnknownKeywordFound: " + keyword);
      }
    }

    private Token GetNumber()
    {
      var sNumber = "";

      while (char.IsDigit((char)m_Reader.Peek()))
      {
        sNumber += ((char)m_Reader.Read()).ToString();
        ++m_CurrentPosition;
      }

      // TryParse fails on values above int.MaxValue, such as '99999999999', and the error is then
      // reported at the number's start.
      if (int.TryParse(sNumber, out int iValue))
        return new TokenIdentifier(iValue) { Position = m_CurrentPosition - sNumber.Length };
      throw new FilterLogicParserException(m_CurrentPosition - sNumber.Length, "~MessageCouldNotRecognizeNumber: " + sNumber);
    }
  }

  public abstract class Token
  {
    public int Position { get; set; }
  }

  internal abstract class TokenConjunction : Token
  {
    public abstract string Name { get; }
  }

  internal class TokenAnd : TokenConjunction
  {
    public override string Name { get { return "AND"; } }
  }
  internal class TokenOr : TokenConjunction
  {
    public override string Name { get { return "OR"; } }
  }
  internal class TokenLeftParenthesis : Token
  {
  }
  internal class TokenRightParenthesis : Token
  {
  }
  /// <summary>
  /// Holds the 1-based criterion number as written in the expression.
  /// </summary>
  internal class TokenIdentifier : Token
  {
    public int Value { get; private set; }

    public TokenIdentifier(int value)
    {
      Value = value;
    }
  }
}
