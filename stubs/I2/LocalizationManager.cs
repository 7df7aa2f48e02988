// Stand-in for I2 Localization (I2.Loc.LocalizationManager), not that library.
// Terms are registered by the host or a test with AddTerm(term, languageCode, translation).
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static readonly Dictionary<string, Dictionary<string, string>> _terms = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Setting the code here only stores it. I2 also switches the language and relocalizes the
        /// scene.
        /// </summary>
        public static string CurrentLanguageCode { get; set; } = "en";

        public static void AddTerm(string term, string languageCode, string translation)
        {
            if (!_terms.TryGetValue(term, out var translations)) _terms[term] = translations = new Dictionary<string, string>();
            translations[languageCode] = translation;
        }

        internal static void ResetState() { _terms.Clear(); CurrentLanguageCode = "en"; }

        public static string GetTermTranslation(string Term)
        {
            if (Term != null && _terms.TryGetValue(Term, out var translations) && CurrentLanguageCode != null
                && translations.TryGetValue(CurrentLanguageCode, out var translation)) return translation;
            return null;
        }
    }
}
