namespace ZenviRex.LocalizationLibrary.Attributes
{
    using System;

    /// <summary>
    /// Attribute used ti specifiy the dynamic resource part.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DynamicResourcePartAttribute : Attribute, ILocalizationAttribute
    {
        #region Fields (4)

        private string _language;
        private string _resourceID;
        private object _value;
        private VersionConflictPolicy _policy;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicResourcePartAttribute"/> class
        /// </summary>
        /// <param name="resourceID">The unique ID used to localize the value dynamically.</param>
        /// <param name="language">The language of the localized value</param>
        /// <param name="value">The localized value.</param>
        public DynamicResourcePartAttribute(string resourceID, string language, object value)
        {
            // Rejects null, empty and blank IDs.
            if (string.IsNullOrWhiteSpace(resourceID))
            {
                throw new ArgumentException("resourceID parameter shouldn't be either null or equals at white space.");
            }

            // Validate looks the string up among Languages.AvailableLanguages, so only a code or
            // description of a supported language is accepted. A null or empty language makes the
            // cast throw an ArgumentException before the lookup.
            if (!ZenviRex.LocalizationLibrary.Language.Validate(language))
            {
                throw new ArgumentException("language parameter is invalid.");
            }

            if (value == null)
            {
                throw new ArgumentException("value parameter shouldn't be either null or equals at white space.");
            }

            this.ResourceID = resourceID;
            this.Language = language;
            this.Value = value;
            // Parts declared through this attribute start with KeepExisting, so a value already
            // stored for the same language is not replaced unless Policy is set otherwise.
            this.Policy = VersionConflictPolicy.KeepExisting;
        }

        #endregion Constructors

        #region Properties (4)

        /// <summary>
        /// Gets ResourceID
        /// </summary>
        public string ResourceID
        {
            get { return this._resourceID; }
            private set { this._resourceID = value; }
        }

        /// <summary>
        /// Gets Language
        /// </summary>
        public string Language
        {
            get { return this._language; }
            private set { this._language = value; }
        }

        /// <summary>
        /// Gets Value
        /// </summary>
        public object Value
        {
            get { return this._value; }
            private set { this._value = value; }
        }

        /// <summary>
        /// Gets Policy
        /// </summary>
        public VersionConflictPolicy Policy
        {
            get { return this._policy; }
            set { this._policy = value; }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash and equality use ResourceID alone, so two parts for the same resource in
            // different languages count as equal.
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

            var attribute = obj as DynamicResourcePartAttribute;

            return attribute.ResourceID.Equals(this.ResourceID);
        }

        #endregion Methods
    }
}
