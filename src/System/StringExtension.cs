namespace System
{
    using global::ZenviRex.LocalizationLibrary;

    /// <summary>
    /// Extension class
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Extension to localize the string.
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static object Localize(this string instance)
        {
            return Localize(instance, true);
        }

        /// <summary>
        /// Extension to localize the string.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="waitIfNotLocalized">Indicates if the caller wants to wait in case the string hasn't been localized yet.</param>
        /// <returns></returns>
        public static object Localize(this string instance, Boolean waitIfNotLocalized)
        {
            // Uses the current language read at call time.
            return Localize(instance, LocalizationManager.CurrentLanguage.Code, waitIfNotLocalized);
        }

        /// <summary>
        /// Extension to localize the string.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static object Localize(this string instance, string language)
        {
            return Localize(instance, language, true);
        }

        /// <summary>
        /// Extension to localize the string.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="language"></param>
        /// <param name="waitIfNotLocalized">Indicates if the caller wants to wait in case the string hasn't been localized yet.</param>
        /// <returns></returns>
        public static object Localize(this string instance, string language, Boolean waitIfNotLocalized)
        {
            // A null language is rejected before Validate so Validate never sees null.
            if (language == null || !Language.Validate(language))
            {
                throw new ArgumentException("Invalid language.");
            }

            Double maxWaitingMillisecondForLocalization = LocalizationManager.MaxWaitingMillisecondForLocalization;
            DateTime dtLocalizationWaiting = DateTime.Now;
            object returnValue = null;

            do
            {
                // Checked before each attempt, so a limit of zero or less can return null without
                // a lookup.
                if ((DateTime.Now - dtLocalizationWaiting).TotalMilliseconds > maxWaitingMillisecondForLocalization)
                {
                    break;
                }

                DynamicResourceDescription descriptor = LocalizationManager.GetResourceDescription(instance);
                if (descriptor != null)
                {
                    // Asks for a translation for this language before reading it, so a later
                    // iteration may see the background result.
                    descriptor.EnforceLocalization((Language)language);
                    returnValue =  descriptor[(Language)language];
                }
                else
                {
                    // Unknown strings return null at once instead of waiting for the full limit.
                    break;
                }

            } while (waitIfNotLocalized && returnValue == null);



            return returnValue;
        }
    }
}
