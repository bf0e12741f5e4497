/*
 * Singleton IContentTranslator that translates nothing. It reports itself not ready, returns null
 * for language, path and text-id lookups, and hands input to Translate and TranslateTildeText back
 * unchanged. Its load and release calls do nothing, and the private constructor leaves Instance as
 * the only object.
 */
namespace ValdeVan.Common
{
    public sealed class EmptyContentTranslator : IContentTranslator
    {
        private static readonly EmptyContentTranslator instance;

        public static EmptyContentTranslator Instance
        {
            get
            {
                return instance;
            }
        }

        static EmptyContentTranslator()
        {
            instance = new EmptyContentTranslator();
        }

        private EmptyContentTranslator() { }

        #region IContentTranslator Members

        public bool IsReady { get { return false; } }

        public string DkiLanguage { get { return null; } }

        public bool IgnoreEntireLine { get { return false; } }

        public string LanguagePath { get { return null; } }

        public string CustomLanguage { get { return null; } }

        public string ResolveTextId(string textId) { return null; }

        public string TranslateTildeText(string text) { return text; }

        public string Translate(string text) { return text; }

        public void ReleaseTranslation() { }

        public void LoadTranslationTableNow() { }

        #endregion
    }
}
