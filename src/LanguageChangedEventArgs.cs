/*
 * Carries the new and the previous Language for a language change; both values are set once in the
 * constructor and are read-only to callers after that.
 */
namespace ZenviRex.LocalizationLibrary
{
    using System;

    public class LanguageChangedEventArgs : EventArgs
    {
        #region Constructors (1)

        /// <summary>
        /// Neither argument is checked, so either language may be null.
        /// </summary>
        public LanguageChangedEventArgs(Language currentLanguage, Language previousLanguage)
        {
            this.CurrentLanguage = currentLanguage;
            this.PreviousLanguage = previousLanguage;
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Gets CurrentLanguage
        /// </summary>
        public Language CurrentLanguage
        {
            get { return this._currentLanguage; }
            private set { this._currentLanguage = value; }
        }

        /// <summary>
        /// Gets PreviousLanguage
        /// </summary>
        public Language PreviousLanguage
        {
            get { return this._previousLanguage; }
            private set { this._previousLanguage = value; }
        }

        #endregion Properties
        #region Fields (2)

        private Language _currentLanguage;

        private Language _previousLanguage;

        #endregion Fields
    }
}
