using System.Globalization;
using System.Resources;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// Display texts of 12-lead documents (units, labels, coded values) in one locale, from the
    /// RM12 resources shipped with the SDK.
    /// </summary>
    internal class RM12
    {
        private static readonly ResourceManager mResources = new ResourceManager(typeof(RM12));
        private readonly CultureInfo mLocale;

        public RM12(CultureInfo locale)
        {
            mLocale = locale;
        }

        /// <summary>
        /// Numbers in display texts are formatted for this locale.
        /// </summary>
        public CultureInfo Locale
        {
            get { return mLocale; }
        }

        /// <summary>
        /// Example: "years" gives "yrs" in English; a key without a text is returned as it is.
        /// </summary>
        public string GetString(string key)
        {
            string text = string.IsNullOrEmpty(key) ? null : mResources.GetString(key, mLocale);
            return text ?? key;
        }
    }
}
