using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// Maps the ISO 639-2 language code of a 12-lead document to its IETF language and to the
    /// culture used when the document names no locale.
    /// </summary>
    internal static class ISO6392LUT
    {
        // Bibliographic and terminology codes are both listed.
        private static readonly Dictionary<string, string> mCultures = new Dictionary<string, string>
        {
            { "eng", "en-US" }, { "ger", "de-DE" }, { "deu", "de-DE" }, { "fre", "fr-FR" }, { "fra", "fr-FR" },
            { "spa", "es-ES" }, { "ita", "it-IT" }, { "dut", "nl-NL" }, { "nld", "nl-NL" }, { "por", "pt-PT" },
            { "swe", "sv-SE" }, { "dan", "da-DK" }, { "nor", "nb-NO" }, { "fin", "fi-FI" }, { "pol", "pl-PL" },
            { "cze", "cs-CZ" }, { "ces", "cs-CZ" }, { "rus", "ru-RU" }, { "jpn", "ja-JP" }, { "chi", "zh-CN" },
            { "zho", "zh-CN" },
        };

        /// <summary>
        /// Example: "eng" gives "en"; an unknown code gives null.
        /// </summary>
        public static string LookupLanguage(string iso6392_code)
        {
            string culture = LookupCulture(iso6392_code);
            return (culture == null) ? null : culture.Substring(0, culture.IndexOf('-'));
        }

        /// <summary>
        /// Example: "eng" gives "en-US"; an unknown code gives null.
        /// </summary>
        public static string LookupCulture(string iso6392_code)
        {
            string culture;
            if (iso6392_code == null || !mCultures.TryGetValue(iso6392_code.ToLowerInvariant(), out culture))
                return null;
            return culture;
        }
    }
}
