namespace ValdeVan.Common
{
    /// <summary>
    /// No-op translator: language and text-id lookups return null, translations return the input
    /// unchanged, and Reset does nothing.
    /// </summary>
    public sealed class EmptyContentTranslator : IContentTranslator
    {
        private static readonly EmptyContentTranslator instance = new EmptyContentTranslator();

        public static EmptyContentTranslator Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The explicit static constructor keeps the type from being marked beforefieldinit, so the
        /// instance is created on first use of the class.
        /// </summary>
        static EmptyContentTranslator()
        {
        }

        /// <summary>
        /// Private, so Instance is the only object of this type.
        /// </summary>
        private EmptyContentTranslator()
        {
        }

        public bool UseFallbackLocalization
        {
            get { return false; }
        }

        public string DefaultLanguage
        {
            get { return null; }
        }

        public string CustomLanguage
        {
            get { return null; }
        }


        /// <summary>
        /// Always null, so callers must handle an unresolved id.
        /// </summary>
        public string ResolveTextId(string textId)
        {
            return null;
        }

        /// <summary>
        /// Translates the improved Ignition notation (TildeText) to a Unicode string with NewLine characters.
        /// </summary>
        /// <param name="text">The text to be translated.</param>
        /// <returns>A <see cref="String"/> containing the translated text</returns>
        public string TranslateTildeText(string text)
        {
            return text;
        }

        /// <summary>
        /// Translates the variable <paramref name="text"/> from the set language to the localized string.
        /// </summary>
        /// <param name="text">The text to be translated.</param>
        /// <returns>A <see cref="String"/> containing the translated text</returns>
        public string Translate(string text)
        {
            return text;
        }

        public void Reset()
        {

        }

    }
}
