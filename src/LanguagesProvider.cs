/*
 * Supplies a built-in list of 23 languages. The method is virtual, so a subclass can return a
 * different set. The Languages static constructor calls it once, using
 * LocalizationManager.AppLanguagesProvider when that is set, and caches the result in
 * AvailableLanguages.
 */
namespace ZenviRex.LocalizationLibrary
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents default available languages for the application.
    /// </summary>
   public class LanguagesProvider
    {
        /// <summary>
        /// Builds new Language instances on each call. This still works because Language equality
        /// and hashing use only Code.
        /// </summary>
        public virtual Language[] GetAvailableLanguages()
        {
            // Languages.FromString matches either Code or Description, so (Language)"Deutsch" and
            // (Language)"de" both give German. Arabic is the only entry marked right-to-left.
            // Language.DefaultLanguage resolves only while "en" stays in this list.
            var defLanguages = new List<Language>()
            {                new Language("العربية", "ar", true),            /* Arabic */
                new Language("Български", "bg"),                            /* Bulgarian */
                new Language("简体中文", "zh-CN"),                          /* Simplified Chinese */
                new Language("繁體中文", "zh-TW"),                          /* Traditional Chinese */
                new Language("České", "cs"),                                /* Czech */
                new Language("Danske", "da"),                               /* Danish*/
                new Language("Nederlandse", "nl"),                          /* Dutch*/
                new Language("English", "en"),                              /* English */
                new Language("Suomalainen", "fi"),                          /* Finnish*/
                new Language("Française", "fr"),                            /* French */
                new Language("Deutsch", "de"),                              /* German */
                new Language("Ελληνικά", "el"),                             /* Greek */
                new Language("हिन्दी", "hi"),                                /* Hindi */
                new Language("Italiano", "it"),                             /* Italian */
                new Language("日本", "ja"),                                 /* Japanese */
                new Language("한국어", "ko"),                                /* Korean */
                new Language("Norske", "no"),                               /* Norwegian*/
                new Language("Polska", "pl"),                               /* Polish */
                new Language("Português", "pt"),                            /* Portuguese */
                new Language("Română", "ro"),                               /* Romanian */
                new Language("Россию", "ru"),                               /* Russian */
                new Language("Español", "es"),                              /* Spanish */
                new Language("Svenska", "sv")                               /* Swedish*/
            };

            return defLanguages.ToArray();
        }
    }
}
