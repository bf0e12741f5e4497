/*
 * Forms a chain of regex-based parsers that turn cell text into fragments. Each parser tries its
 * own pattern; on a match, the text left and right of it is parsed again from Root, the head of
 * the chain, and the pieces are flattened through ChildFragments into one fragment or a list.
 * Without a match the input passes to Next, and past the end of the chain it becomes an empty
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.FlexList.Base
{
  internal abstract class FlexListCellFragmentParser
  {
    protected FlexListCellFragmentParser Root;
    protected FlexListCellFragmentParser Next;
    protected abstract Regex GetRegex();
    protected abstract ICellFragment CreateFragmentForMatch(Match match);

    /// <summary>
    /// Returns the argument so that a chain can be built fluently, as a.SetNext(b).SetNext(c).
    /// </summary>
    public FlexListCellFragmentParser SetNext(FlexListCellFragmentParser next)
    {
      Next = next;
      return next;
    }
    /// <summary>
    /// Propagates only along links that already exist, so call it on the head after the whole chain
    /// is linked.
    /// </summary>
    public void SetRoot(FlexListCellFragmentParser root)
    {
      Root = root;
      if (Next != null)
        Next.SetRoot(root);
    }
    public virtual ICellFragment CreateFragment(string input)
    {
      if (string.IsNullOrEmpty(input))
        return NullFragment.Empty;

      var regex = GetRegex();
      if (regex == null)
        return NullFragment.Empty;

      var match = regex.Match(input);
      if (match.Success)
      {
        var scannedTokens = new List<ICellFragment>();
        // Without a Root the text around the match is dropped. For a match at index 3 with length
        // 4 in a 10-character input, offsets 0 to 2 and 7 to 9 are parsed again.
        if (match.Index > 0 && Root != null)
        {
          var partialLeftExpr = input.Substring(0, match.Index);
          var leftList = Root.CreateFragment(partialLeftExpr);
          foreach (var t in leftList.ChildFragments)
            scannedTokens.Add(t);
        }

        scannedTokens.Add(CreateFragmentForMatch(match));

        if (match.Index + match.Length < input.Length && Root != null)
        {
          var partialRightExpr = input.Substring(match.Index + match.Length);
          var rightList = Root.CreateFragment(partialRightExpr);
          foreach (var t in rightList.ChildFragments)
            scannedTokens.Add(t);
        }

        if (scannedTokens.Count == 0)
          return NullFragment.Empty;

        if (scannedTokens.Count == 1)
          return scannedTokens[0];

        if (scannedTokens.Count > 1)
          return new FlexListCellFragmentList(scannedTokens);
      }
      if (Next != null)
        return Next.CreateFragment(input);

      return NullFragment.Empty;
    }
  }
}
