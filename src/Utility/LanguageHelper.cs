using System.Globalization;

namespace Weather.Client.Utility
{
    public static class LanguageHelper
    {
        /// <summary>
        /// 当前界面语言的区域码，如 "zh-CN"
        /// </summary>
        public static string CultureName => CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// Reduces a culture name to its language code: "zh-CN" becomes "zh" and "fil-PH" "fil".
        /// </summary>
        public static string GetLanguage(string cultureName)
        {
            return cultureName.Split('-')[0];
        }
    }
}
