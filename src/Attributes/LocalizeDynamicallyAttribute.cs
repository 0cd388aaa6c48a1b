namespace ZenviRex.LocalizationLibrary.Attributes
{
    using System;

    /// <summary>
    /// Represents an attribute used to specify the target property's translation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class LocalizeDynamicallyAttribute : Attribute, ILocalizationAttribute
    {
        #region Fields (4)
        /// <summary>
        /// A fresh GUID for each instance gives every attribute without a ResourceID its own hash
        /// code, so unnamed attributes do not collide in hashed collections.
        /// </summary>
        private string _tmpResourceID = Guid.NewGuid().ToString();

        private string _language;
        private string _resourceID;
        private object _value;
        private VersionConflictPolicy _policy;

        #endregion Fields

        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizeDynamicallyAttribute"/> class
        /// </summary>
        /// <param name="resourceID">
        /// The unique ID used to localize the value dynamically.
        /// </param>
        public LocalizeDynamicallyAttribute(string resourceID)
            : this(resourceID, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizeDynamicallyAttribute"/> class
        /// </summary>
        /// <param name="resourceID">The unique ID used to localize the value dynamically.</param>
        /// <param name="language">The language of the localized value</param>
        /// <param name="value">The localized value.</param>
        public LocalizeDynamicallyAttribute(string resourceID, string language, object value)
        {
            // No validation happens here: ResourceID, language and value may all be null. A
            // non-null language still goes through the Language setter's check.
            this.ResourceID = resourceID;
            this.Language = language;
            this.Value = value;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizeDynamicallyAttribute"/> class
        /// </summary>
        public LocalizeDynamicallyAttribute()
            : this(null)
        {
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
            get
            {
                return this._language;
            }

            set
            {
                // Null is allowed and means no language was given; any other string must name a
                // supported language.
                if (value != null && !ZenviRex.LocalizationLibrary.Language.Validate(value))
                {
                    throw new ArgumentException("Invalid language.");
                }
                
                this._language = value;
            }
        }

        /// <summary>
        /// Gets Value
        /// </summary>
        public object Value
        {
            get { return this._value; }
            set { this._value = value; }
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
            
            // generate temp of ID if don't set the resourceID, 
            // to avoid any conflict between this one and any other one has not set the id.
            if (this.ResourceID == null)
                return _tmpResourceID.GetHashCode();
            else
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

            var attribute = obj as LocalizeDynamicallyAttribute;

            // Equality uses ResourceID alone. An attribute without a ResourceID equals only itself,
            // as GetHashCode gives each such instance its own hash code.
            return this.ResourceID != null && this.ResourceID.Equals(attribute.ResourceID);
        }

        #endregion Methods
    }
}
