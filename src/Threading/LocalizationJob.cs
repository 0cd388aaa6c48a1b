/*
 * Runs the localization of a single token on its own thread. Start launches the thread once. The
 * thread builds an instance of LocalizationManager.AppLocalizationProviderType with the token and
 * the OnLocalization callback, then calls its Localize. OnLocalization must therefore be assigned
 * before Start, since the provider captures it when constructed.
 */
using System;
using System.Threading;

namespace ZenviRex.LocalizationLibrary.Threading
{
    internal class LocalizationJob
    {
        public LocalizationJob(DynamicResourceToken token)
        {
            if (token == null)
            {
                throw new ArgumentNullException("Token parameter shouldn't be null.");
            }

            Token = token;
        }

        #region Properties

        private LocalizationProvider _localizationProvider;

        private LocalizationProvider LocalizationProvider
        {
            get { return this._localizationProvider; }
            set { this._localizationProvider = value; }
        }

        private DynamicResourceToken _token;
        public DynamicResourceToken Token
        {
            get { return this._token; }
            private set { this._token = value; }
        }

        private LocalizationCompletionCallback _onLocalization;

        public LocalizationCompletionCallback OnLocalization
        {
            get { return this._onLocalization; }
            set { this._onLocalization = value; }
        }

        private Boolean _isStarted;

        public Boolean IsStarted
        {
            get { return this._isStarted; }
            private set { this._isStarted = value; }
        }

        private Thread _thread;

        public Thread Thread
        {
            get { return this._thread; }
            private set { this._thread = value; }
        }

        #endregion Properties

        #region Circle of live

        public void Start()
        {
            // A second Start on the same job throws InvalidOperationException, as each job owns
            // exactly one thread.
            if (IsStarted)
            {
                throw new InvalidOperationException("The localization's job has already been started.");
            }

            Thread = new Thread(OnStart);
            Thread.Start();
            IsStarted = true;
        }

        private void OnStart()
        {
            Type localizationProviderType = LocalizationManager.AppLocalizationProviderType;
            // With no provider type configured, the thread ends without doing anything and the
            // callback is never called.
            if (localizationProviderType != null)
            {
                // The provider type needs a public constructor taking a DynamicResourceToken and a
                // LocalizationCompletionCallback, the shape LocalizationProvider's own constructor
                // has. A null callback makes that base constructor throw.
                LocalizationProvider = (LocalizationProvider)Activator.CreateInstance(localizationProviderType, new object[] { Token, OnLocalization });
                Boolean enforceNotification = false;
                try
                {
                    LocalizationProvider.Localize();
                }
                catch (Exception exception)
                {
                    // When Localize throws, the failure is traced and the callback is still
                    // invoked through PublishOnLocalization. A failed job therefore still reaches
                    // the callback, with the token's IsLocalized left untouched.
                    enforceNotification = true;
                    String message = String.Format("Exception occurred during the localization. ResourceId: {0} ExceptionMassge: {1}.", Token.ResourceID, exception.Message);
                    Core.Events.Tracer.Verbose("LocalizationManager.RegisterAssembly", message);
                }
                finally
                {
                    if (enforceNotification)
                    {
                        LocalizationProvider.PublishOnLocalization();
                    }
                }
            }
        }

        #endregion Circle of live

        /// <summary>
        /// Does nothing if the thread was never created or has finished. Any exception Thread.Abort
        /// throws is discarded.
        /// </summary>
        public void Abort()
        {
            if (Thread != null && Thread.IsAlive)
            {
                try
                {
                    Thread.Abort();
                }
                catch
                {
                }
            }
        }
    }
}
