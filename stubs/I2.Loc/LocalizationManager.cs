// Stand-in for I2.Loc.LocalizationManager (I2 Localization): a term table the scene fills, and the current language.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; } = "English";

        public static Dictionary<string, string> Terms { get; set; } = new Dictionary<string, string>();

        public static string GetTranslation(string Term)
        {
            string text;
            if (Term != null && Terms.TryGetValue(Term, out text))
            {
                return text;
            }
            return null;
        }
    }
}
