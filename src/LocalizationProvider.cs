/*
 * Base for the objects that produce one token's localized value and report it through a completion
 * callback. A subclass implements Localize, sets the token's value and calls PublishLocalization,
 * which marks the token localized before invoking the callback. PublishOnLocalization invokes the
 * callback alone and leaves IsLocalized untouched.
 */
using System;

namespace ZenviRex.LocalizationLibrary
{
    public abstract class LocalizationProvider
    {
        #region Properties

        private LocalizationCompletionCallback _onLocalization;

        private LocalizationCompletionCallback OnLocalization
        {
            get { return this._onLocalization; }
            set { this._onLocalization = value; }
        }

        private DynamicResourceToken _token;

        protected DynamicResourceToken Token
        {
            get { return this._token; }
            private set { this._token = value; }
        }

        #endregion Properties

        #region life cycle

        /// <summary>
        /// Both arguments are required, and either being null throws ArgumentNullException. Both
        /// setters are private and set only here, so a constructed provider always has a token and
        /// a callback.
        /// </summary>
        public LocalizationProvider(DynamicResourceToken token, LocalizationCompletionCallback onLocalization)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token parameter shoul dn't be either null.");
            }

            if (onLocalization == null)
            {
                throw new ArgumentNullException("onLocalization parameter shoul dn't be either null.");
            }

            this.Token = token;
            this.OnLocalization = onLocalization;
        }

        #endregion life cycle

        #region API

        public abstract void Localize();

        #endregion API

        protected void PublishLocalization()
        {
            // Set before the callback runs, so the callback sees the token already marked
            // localized.
            Token.IsLocalized = true;
            PublishOnLocalization();
        }

        /// <summary>
        /// To call the completion Callback.
        /// </summary>
        internal void PublishOnLocalization()
        {
            LocalizationCompletionCallback callback = OnLocalization;
            if (callback != null)
            {
                callback(Token);
            }
        }

    }
}
