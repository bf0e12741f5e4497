/*
 * Wraps another references resolver so that a link text can mix resolvable tokens with quoted
 * literal text, joined by a chosen delimiter. Text without the delimiter is handled as one trimmed
 * token; otherwise it is split with ValdeVan.Common.StringHelper.QuotedSplit, each token goes
 * through resolveToken, and the results are rejoined with the same delimiter. A token wrapped in
 * double quotes is emitted without its quotes, and any other token is passed to the base resolver.
 * Whitespace around each token is kept in the output as spaces.
 */
using System;

namespace GalriVia.ListAndTables;

/// <summary>
/// The base resolver and delimiter are fixed at construction; the base resolver is called only for
/// tokens that are not quoted.
/// </summary>
public class ReferenceWithQuotedTextResolver(
    ValdeVan.Common.IReferencesResolver baseResolver, char delimiter) : ValdeVan.Common.IReferencesResolver
{
    private readonly ValdeVan.Common.IReferencesResolver _baseResolver = baseResolver;
    private readonly char _delimiter = delimiter;

    /// <summary>
    /// Blank or whitespace input is returned unchanged. The split passes RemoveEmptyEntries, unlike
    /// the indices overload, which passes None. Every token is resolved with the same index, and
    /// any exception during resolving gives null.
    /// </summary>
    public string? ResolveAttributeLink(string attributeLinkWithFixedTexts, long index)
    {
        if (string.IsNullOrWhiteSpace(attributeLinkWithFixedTexts))
            return attributeLinkWithFixedTexts;

        try
        {
            if (!attributeLinkWithFixedTexts.Contains(_delimiter.ToString()))
                return resolveToken(attributeLinkWithFixedTexts.Trim(), index, out _);

            var answer = string.Empty;

            var first = true;
            foreach (var token in ValdeVan.Common.StringHelper.QuotedSplit(attributeLinkWithFixedTexts, _delimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                var resolvedToken = resolveToken(token, index, out _);
                // Puts the delimiter only between tokens, so "a;b" with ';' comes back as two
                // results joined by one ';' and has no leading or trailing delimiter.
                if (first)
                {
                    first = false;
                }
                else
                {
                    answer += _delimiter;
                }
                answer += resolvedToken;
            }

            return answer;
        }
        catch (Exception)
        {
        }
        return null; 
    }

    /// <summary>
    /// Same joining as the single-index overload, but each token can get its own index, and
    /// complete reports whether every token resolved. It becomes false if any token fails or an
    /// exception occurs, in which case the result is null.
    /// </summary>
    public string? ResolveAttributeLink(string attributeLinkWithFixedTexts, long[]? indices, out bool complete)
    {
        complete = true;
        if (string.IsNullOrWhiteSpace(attributeLinkWithFixedTexts))
            return attributeLinkWithFixedTexts;

        try
        {
            var answer = string.Empty;

            if (!attributeLinkWithFixedTexts.Contains(_delimiter.ToString()))
            {
                // With no indices, -1 is passed to the base resolver as the index.
                var idx = -1L;
                if (indices is not null && indices.Length > 0)
                    idx = indices[0];
                answer = resolveToken(attributeLinkWithFixedTexts.Trim(), idx, out var success);
                if (!success)
                    complete = false;
            }
            else
            {
                var aitem = 0;
                var first = true;
                foreach (var token in ValdeVan.Common.StringHelper.QuotedSplit(attributeLinkWithFixedTexts, _delimiter, StringSplitOptions.None))
                {
                    long idx = -1;
                    // Token i uses indices[i]; when there are more tokens than indices it falls
                    // back to indices[0]. For example, indices {4, 7} with tokens a;b;c resolve
                    // with 4, 7 and 4.
                    if (indices is not null && indices.Length != 0)
                    {
                        if (indices.Length > aitem) idx = indices[aitem];
                        else idx = indices[0];
                    }
                    var resolvedToken = resolveToken(token, idx, out var success);
                    if (!success)
                        complete = false;
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        answer += _delimiter;
                    }
                    answer += resolvedToken;
                    aitem++;
                }
            }
            return answer;
        }
        catch (Exception)
        {
            complete = false;
        }
        return null;
    }

    /// <summary>
    /// Measures the leading and trailing whitespace, resolves the trimmed core, then pads the
    /// answer back with the same number of spaces. So ' "x" ' becomes ' x ' and a tab becomes a
    /// space. success is false for a blank token and when the base resolver gives null.
    /// </summary>
    private string resolveToken(string token, long idx, out bool success)
    {
        success = false;
        // A blank token comes back as it is but with success false, so in the indices overload it
        // clears complete.
        if (string.IsNullOrWhiteSpace(token))
            return token;

        var initLength = token.Length;
        token = token.TrimStart();
        var leftPad = initLength - token.Length;

        initLength = token.Length;
        token = token.TrimEnd();
        var rightPad = initLength - token.Length;

        string? answer;
        // A quoted token is literal text: the outer quotes are dropped and nothing is looked up.
        if ((token.StartsWith("\"")) && token.EndsWith("\""))
        {
            answer = token.Substring(1, token.Length - 2);
            success = true;
        }
        else
        {
            // A null from the base resolver becomes an empty string, so the joined result still
            // gets a slot for the failed token.
            answer = _baseResolver?.ResolveAttributeLink(token, idx);
            if (answer is null)
                answer = string.Empty;
            else
                success = true;
        }

        if (leftPad > 0)
            answer = answer.PadLeft(answer.Length + leftPad);
        if (rightPad > 0)
            answer = answer.PadRight(answer.Length + rightPad);

        return answer;
    }
}
