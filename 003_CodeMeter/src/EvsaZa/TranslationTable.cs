using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EvsaZa
{
    /// <summary>
    /// One language the wizard offers; the combo box shows its own name.
    /// </summary>
    public class Language
    {
        public readonly string name;
        public readonly string englishName;
        public readonly string isoCode;
        public readonly string region;
        public readonly string langXmlCode;

        public Language(string name, string englishName, string isoCode, string region, string langXmlCode)
        {
            this.name = name;
            this.englishName = englishName;
            this.isoCode = isoCode;
            this.region = region;
            this.langXmlCode = langXmlCode;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// The texts of the "~" keys per language, read from an XML file of the form
    /// &lt;Translations&gt;&lt;Text Key="~Key"&gt;&lt;ENUS&gt;text&lt;/ENUS&gt;...&lt;/Text&gt;&lt;/Translations&gt;,
    /// one element per language code. A key without a text in the current language falls back to
    /// English, and a key without any text is returned as it is.
    /// </summary>
    public class TranslationTable
    {
        public readonly Language[] Languages;
        public readonly int IndexOfEnglish;
        public Language currentLanguage;

        private readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();

        public TranslationTable(Language[] languages, int indexOfEnglish)
        {
            Languages = languages;
            IndexOfEnglish = indexOfEnglish;
            currentLanguage = languages[indexOfEnglish];
        }

        /// <summary>
        /// An unknown language code selects English.
        /// </summary>
        public void SetCurrentLanguage(string langXmlCode)
        {
            currentLanguage = Languages[IndexOfEnglish];
            foreach (Language language in Languages)
            {
                if (string.Equals(language.langXmlCode, langXmlCode, StringComparison.OrdinalIgnoreCase))
                    currentLanguage = language;
            }
        }

        public void InitTranslations(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            foreach (XmlElement text in doc.DocumentElement.GetElementsByTagName("Text"))
            {
                Dictionary<string, string> perLanguage = new Dictionary<string, string>();
                foreach (XmlNode node in text.ChildNodes)
                {
                    if (node is XmlElement element)
                        perLanguage[element.Name] = element.InnerText;
                }
                texts[text.GetAttribute("Key")] = perLanguage;
            }
        }

        public string GetTranslation(string tildeText)
        {
            Dictionary<string, string> perLanguage;
            if (tildeText == null || !texts.TryGetValue(tildeText, out perLanguage))
                return tildeText;
            string text;
            if (currentLanguage != null && perLanguage.TryGetValue(currentLanguage.langXmlCode, out text))
                return text;
            if (perLanguage.TryGetValue(Languages[IndexOfEnglish].langXmlCode, out text))
                return text;
            return tildeText;
        }
    }
}
