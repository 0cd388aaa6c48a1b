namespace ZenviRex.LocalizationLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZenviRex.Core.Interface;
    using ZenviRex.LocalizationLibrary.Attributes;
    using ZenviRex.LocalizationLibrary.Messaging;

    /// <summary>
    /// Holds one value per Language for a single resource ID. Language equality compares codes, so
    /// two Language instances with the same code share one entry.
    /// </summary>
    internal class DynamicResource : IResource
    {
        #region Fields (2)

        private string _resourceID;
        protected readonly Dictionary<Language, object> DynamicResourceItems;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicResource"/> class
        /// </summary>
        /// <param name="resourceID">The dynamic resource unique id.</param>
        public DynamicResource(string resourceID)
        {
            if (string.IsNullOrWhiteSpace(resourceID))
            {
                throw new ArgumentException("resourceID parameter shoul dn't be either null or equals at white space.");
            }

            this.ResourceID = resourceID;
            this.DynamicResourceItems = new Dictionary<Language, object>();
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
                object value = null;
                
                // value is null if language is not supported.
                lock (this.DynamicResourceItems)
                {
                    if (language != null && this.DynamicResourceItems.ContainsKey(language))
                    {
                        value = this.DynamicResourceItems[language];
                    }
                }

                return value;
            }
        }

        #endregion Properties

        /// <summary>
        /// Gets ResourceID
        /// </summary>
        public string ResourceID
        {
            get { return this._resourceID; }
            private set { this._resourceID = value; }
        }

        #region Methods (3)

        // Public Methods (3) 

        public void Add(Language language, object value, bool publishNotify)
        {
            this.Add(language, value, VersionConflictPolicy.KeepExisting, publishNotify);
        }

        public void Add(Language language, object value, VersionConflictPolicy policy, bool publishNotify)
        {
            bool isAdded = false;

            // The lock covers the check, the write and the publish, so Add calls on the same
            // resource are serialized, and so are the indexer and GetLocalizedLanguages, which
            // take the same lock.
            lock (this.DynamicResourceItems)
            {
                // A new language is always stored. For a language that already has a value, only
                // OverrideExisting replaces it; any other policy leaves the old value and sends no
                // message.
                if (false == this.DynamicResourceItems.ContainsKey(language))
                {
                    this.DynamicResourceItems.Add(language, value);

                    isAdded = true;
                }
                else
                {
                    if (policy == VersionConflictPolicy.OverrideExisting)
                    {
                        this.DynamicResourceItems[language] = value;

                        isAdded = true;
                    }
                }

                // A message is published only when the dictionary actually changed, and only if
                // the caller asked for it.
                if (isAdded && publishNotify)
                {
                    MessagingManager.Publish(new ResourceMessage(this, Operation.Updated));
                }
            }
        }

        public Language[] GetLocalizedLanguages()
        {
            List<Language> list = new List<Language>();

            lock (this.DynamicResourceItems)
            {
                foreach (KeyValuePair<Language, object> item in this.DynamicResourceItems)
                {
                    list.Add(item.Key);
                }
            }

            return list.ToArray();
        }

        public object GetLocalizedValue()
        {
            // Reads LocalizationManager.CurrentLanguage once, so the value comes from the language
            // checked.
            return this[LocalizationManager.CurrentLanguage];
        }

        /// <summary>
        /// Returns null for a null language. A language with no stored value still gets a token
        /// whose Value stays null.
        /// </summary>
        public DynamicResourceToken GetToken(Language language)
        {
            DynamicResourceToken token = null;

            if (language != null)
            {
                token = new DynamicResourceToken(this.ResourceID, language);
                token.Value = this[language];
            }

            return token;
        }

        #endregion Methods
        #region Methods

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return this.ResourceID.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            var resource = obj as DynamicResource;

            return resource.ResourceID.Equals(this.ResourceID);
        }

        #endregion Methods
    }
}
