namespace ZenviRex.LocalizationLibrary
{
    using System;
    using System.Linq;
    using ZenviRex.LocalizationLibrary.Messaging;

    public class DynamicResourceDescription
    {
        #region Fields (1)

        private DynamicResource _dynamicResource;

        #endregion Fields

        #region Constructors (1)

        // Internal Constructors (1) 

        internal DynamicResourceDescription(DynamicResource dynamicResource)
        {
            if (dynamicResource == null)
            {
                throw new ArgumentNullException("dynamicResource parameter shouldn't be null.");
            }

            this.DynamicResource = dynamicResource;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Returns the dynamic resource value that's localized to the specified language if it's available, 
        /// otherwise returns null.
        /// </summary>
        /// <param name="language">The specific language of the dynamic resource.</param>
        public object this[Language language]
        {
            get
            {
                return this.DynamicResource[language];
            }
        }

        // Private Properties (1) 

        private DynamicResource DynamicResource
        {
            get { return this._dynamicResource; }
            set { this._dynamicResource = value; }
        }

        #endregion Properties

        #region Methods (3)

        // Public Methods (3) 

        public Language[] GetLocalizedLanguages()
        {
            return this.DynamicResource.GetLocalizedLanguages();
        }

        /// <summary>
        /// Enforces localization on a dynamic resource changes during the run-time of the application.
        /// </summary>
        /// <param name="language">The localization target language.</param>
        public void EnforceLocalization(Language language)
        {
            Language[] languages = this.DynamicResource.GetLocalizedLanguages();

            // Asks for processing only when no value exists yet for that language. A null language
            // or one already localized sends nothing.
            if (language != null && !languages.Contains(language)) // languages.Contains is using the language equality check.
            {
                MessagingManager.Publish(new ResourceMessage(this.DynamicResource, Operation.Processed, language));
            }
        }

        #endregion Methods
    }
}
