namespace ValdeVan.Common
{
    /// <summary>
    /// Platzhalterinterface für ein Interface, das die Übersetzung von Inhalten liefert. Würde bei Bedarf in ein eigenes Assembly 
    /// ("ValdeVan.Common.Html") ausgelagert, weil es erst kompiliert werden kann, wenn man weiß, was für eine Klasse damit gemeint ist (TextTranslator bzw. TextTranslatorWithEncoding).
    /// </summary>
    public interface IContentTranslator
    {
        /// <summary>
        /// True once the translation table has been loaded.
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// The language name of the translation table in the PRG file.
        /// </summary>
        string DkiLanguage { get; }

        /// <summary>
        /// Of the lookups below, only ResolveTextId expects a bare id. The other two take display
        /// text and return it unchanged when it has no tilde or link, so they can be applied to any
        /// string.
        /// </summary>
        string CustomLanguage { get; }

        /// <summary>
        /// Liefert zu einer Text-Id die zugehörige Übersetzung.
        /// </summary>
        string ResolveTextId(string textId);

        /// <summary>
        /// Liefert die Übersetzung von text, wenn text mit einer Tilde beginnt, und liefert sonst text selbst.
        /// </summary>
        string TranslateTildeText(string text);

        /// <summary>
        /// Enthält die Übersetzung von text, wenn text über einen Link auf einen Eintrag in der Übersetzungsdatei verweist ("&text-id=T-S-1&"), sonst unverändert text selbst.
        /// </summary>
        string Translate(string text);

        /// <summary>
        /// Loads the translation table at once rather than on first use.
        /// </summary>
        void LoadTranslationTableNow();
    }
}
