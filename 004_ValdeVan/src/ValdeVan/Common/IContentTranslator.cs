namespace ValdeVan.Common
{
    /// <summary>
    /// Contract for localizing texts. EmptyContentTranslator implements it with pass-through or
    /// null results, so callers must tolerate null language values and a null resolved text.
    /// </summary>
    public interface IContentTranslator
    {
        /// <summary>
        /// Gets a value indicating whether [use fallback localization].
        /// </summary>
        /// <value><c>true</c> if [use fallback localization]; otherwise, <c>false</c>.</value>
        bool UseFallbackLocalization { get; }

        /// <summary>
        /// Gets the default language.
        /// </summary>
        /// <value>The default language.</value>
        string DefaultLanguage { get; }
        /// <summary>
        /// May be null, as in EmptyContentTranslator.
        /// </summary>
        string CustomLanguage { get; }

        /// <summary>
        /// Resolves the LTextID element.
        /// </summary>
        /// <param name="textId">The LTextID.</param>
        /// <returns>The resolved text.</returns>
        string ResolveTextId(string textId);

        /// <summary>
        /// Translates the improved Ignition notation (TildeText) to a Unicode string with NewLine characters.
        /// </summary>
        /// <param name="text">The text to be translated.</param>
        /// <returns>A <see cref="System.String" /> containing the translated text</returns>
        string TranslateTildeText(string text);

        /// <summary>
        /// Translates the variable <paramref name="text" /> from the set language to the localized string.
        /// </summary>
        /// <param name="text">The text to be translated.</param>
        /// <returns>A <see cref="System.String" /> containing the translated text</returns>
        string Translate(string text);

        /// <summary>
        /// EmptyContentTranslator implements this as a no-op.
        /// </summary>
        void Reset();
    }
}
