namespace ValdeVan.Common
{
    /// <summary>
    /// Platzhalterinterface für ein Interface, das die Übersetzung von Inhalten liefert. Würde bei Bedarf in ein eigenes Assembly 
    /// ("ValdeVan.Common.Html") ausgelagert, weil es erst kompiliert werden kann, wenn man weiß, was für eine Klasse damit gemeint ist (TextTranslator bzw. TextTranslatorWithEncoding).
    /// </summary>
    public interface IContentTranslator
    {
        /// <summary>
        /// Liefert true, wenn bei Übersetzungen ungültige Zeichen (z.B. deutsche Umlaute) verwendet werden, sonst false.
        /// </summary>
        bool UsesInvalidCharacters { get; }

        /// <summary>
        /// Liefert einen String, der sich aus den in der Datei mit ungültigen Zeichen stehenden Begründungen für ungültige Zeichen zusammensetzt und der z.B. als 
        /// Tooltip angezeigt werden kann.
        /// </summary>
        string InvalidCharacterReasons { get; }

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
        /// Löscht die Caches mit Übersetzungen wegen ungültiger Zeichen. Relevant, wenn man dieses Objekt mehrfach verwendet und die gespeicherten Informationen pro Anwendung neu ermitteln will.
        /// </summary>
        void ClearInvalidCharacterCaches();
    }
}
