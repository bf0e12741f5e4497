using System;
using System.Linq;

using ValdeVan.Common;

namespace GalriVia.ListAndTables
{
    /// <summary>
    /// Translates multipart content strings concatenated with a certain token delimiter 
    /// using a specified delegate to perform the actual translation on each content string 
    /// after split.
    /// </summary>
    public class MultiTokenContentTranslator : IContentTranslator
    {
        private readonly IContentTranslator _baseTranslator;
        private readonly char _delimiter;

        /// <summary>
        /// Tells whether if the translator has the file containing the translation table loaded.
        /// </summary>
        public bool IsReady => _baseTranslator != null && _baseTranslator.IsReady;

        /// <summary>
        /// Specifies the Try Name in PRG file.
        /// </summary>
        public string DkiLanguage => _baseTranslator?.DkiLanguage;

        /// <summary>
        /// Specifies the current language specified by the language parameter of the translation table element.
        /// </summary>
        public string CustomLanguage => _baseTranslator?.CustomLanguage;

        /// <summary>
        /// Initializes a new instance of the type MultiTokenContentTranslator specifying the base 
        /// translator delegate and the token delimiter.
        /// </summary>
        /// <param name="baseTranslator">The delegate to use to perform the action actual translation.</param>
        /// <param name="delimiter">The character to use as token delimiter.</param>
        public MultiTokenContentTranslator(IContentTranslator baseTranslator, char delimiter)
        {
            _baseTranslator = baseTranslator;
            _delimiter = delimiter;
        }

        /// <summary>
        ///  Retrieves the translation of the given input text.
        /// </summary>
        /// <param name="text">The text to translate. It can be multipart and delimited with this.delimiter.</param>
        /// <returns>The translation of the text given as input. In case of multipart text,
        ///          the translations of the parts created by splitting the input with the
        ///          delimiter defined in this class are concatenated.</returns>
        public string ResolveTextId(string text)
        {
            return PerformMultiTokenTranslation(text, _baseTranslator.ResolveTextId);
        }

        /// <summary>
        /// Retrieves the translation of the given input text.
        /// </summary>
        /// <param name="text">The text to translate. It can be multipart and delimited with this.delimiter.</param>
        /// <returns>The translation of the text given as input. In case of multipart text,
        ///          the translations of the parts created by splitting the input with the
        ///          delimiter defined in this class are concatenated.</returns>
        public string TranslateTildeText(string text)
        {
            return PerformMultiTokenTranslation(text, _baseTranslator.TranslateTildeText);
        }

        /// <summary>
        ///  Retrieves the translation of the given input text.
        /// </summary>
        /// <param name="text">The text to translate. It can be multipart and delimited with this.delimiter.</param>
        /// <returns>The translation of the text given as input. In case of multipart text,
        ///          the translations of the parts created by splitting the input with the
        ///          delimiter defined in this class are concatenated.</returns>
        public string Translate(string text)
        {
            return PerformMultiTokenTranslation(text, _baseTranslator.Translate);
        }

        public void LoadTranslationTableNow()
        {
            _baseTranslator?.LoadTranslationTableNow();
        }

        private string PerformMultiTokenTranslation(string input, Func<string, string> translationFunc)
        {
            // Null, empty and whitespace-only input is returned unchanged, unlike failures, which
            // return null.
            if (string.IsNullOrWhiteSpace(input))
            {
                return input;
            }

            try
            {
                // Each token will be itself translated;
                // the final result is the concatenation of all tokens translations.

                if (!input.Contains(_delimiter.ToString()))
                {
                    return translationFunc?.Invoke(input.Trim());
                }

                string output = string.Empty;
                // Delimiters are not copied to the output and empty entries are dropped, e.g.
                // "A|B" with '|' gives Translate("A") + Translate("B") with no separator.
                foreach (string token in ValdeVan.Common.StringHelper.QuotedSplit(input, _delimiter, StringSplitOptions.RemoveEmptyEntries))
                {
                    string translation = TranslateToken(token, translationFunc);
                    output += translation;
                }

                return output;
            }
            catch (Exception)
            {
            }

            // Any exception during splitting or translation yields null.
            return null;
        }

        private string TranslateToken(string token, Func<string, string> translationFunc)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return token;
            }

            // The surrounding white space is removed before the translation
            // and restored as space padding afterwards to keep the indentation.

            int originalLength = token.Length;
            token = token.TrimStart();
            int headPadding = originalLength - token.Length;

            originalLength = token.Length;
            token = token.TrimEnd();
            int tailPadding = originalLength - token.Length;

            string translation;

            // A token that starts and ends with a quote is kept with its quotes and not
            // translated; a lone quote character also matches.
            if (token.StartsWith("\"") && token.EndsWith("\""))  // Explicit text already quoted
            {
                translation = token;
            }
            else
            {
                // A null translation becomes empty so the padding below still applies.
                translation = translationFunc?.Invoke(token) ?? string.Empty;
            }

            if (headPadding > 0)
            {
                translation = translation.PadLeft(translation.Length + headPadding);
            }

            if (tailPadding > 0)
            {
                translation = translation.PadRight(translation.Length + tailPadding);
            }

            return translation;
        }
    }
}
