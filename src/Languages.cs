namespace ZenviRex.LocalizationLibrary
{
    using System.Linq;
    using ZenviRex.LocalizationLibrary;

    /// <summary>
    /// Represents the available localization cultures on the application.
    /// </summary>
   public static class Languages
   {
        #region Fields (2)

        private static object _syncRoot;

        public static Language[] AvailableLanguages
        {
            get;
            private set;
        }
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes static members of the <see cref="Languages"/> class.
        /// </summary>
        static Languages()
        {
            _syncRoot = new object();
            // Runs on first use of Languages. A provider set on LocalizationManager after that
            // point is never consulted, because the list is loaded only once.
            LanguagesProvider languagesProvider = LocalizationManager.AppLanguagesProvider ?? new LanguagesProvider();

            AvailableLanguages = languagesProvider.GetAvailableLanguages();
        }

        #endregion Constructors

        #region Methods (1)

        /// <summary>
        /// Returns language describing the specified string, if it's supported, else returns null.
        /// </summary>
        /// <param name="strLang">Can be a <see cref="Language">Language's</see> description or code.</param>
        /// <returns>Returns valid <see cref="Language"/> only if the string parameter is a valid supported localization language, otherwise null.</returns>
        public static Language FromString(string strLang)
        {
            Language lang = null;
            lock (_syncRoot)
            {
                // Matches the code or the description exactly and case-sensitively; the first
                // match in list order wins.
                lang = AvailableLanguages.Where(langItem => langItem.Code == strLang || langItem.Description == strLang).FirstOrDefault();
            }
            
            return lang;
        }

        #endregion Methods
   }
}
