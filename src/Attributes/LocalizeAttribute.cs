namespace ZenviRex.LocalizationLibrary.Attributes
{
    using System;

    /// <summary>
    /// Represents an attribute used to specify the target property's translation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false,
        Inherited = true)]
    public class LocalizeAttribute : Attribute, ILocalizationAttribute
    {
        #region Fields (2)

        private string _key;

        private Type _resourceType;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizeAttribute"/> class
        /// </summary>
        /// <param name="key">
        /// The target property's key inside the resource.
        /// </param>
        /// <param name="resourceType">
        /// Specify the resource type.
        /// </param>
        public LocalizeAttribute(string key, Type resourceType)
        {
            // Rejects null, empty and blank keys.
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("key parameter shouldn't be either null or equals at white space.");
            }

            // The argument given here becomes the exception's parameter name, not its message.
            if (resourceType == null)
            {
                throw new ArgumentNullException("resourceType parameter shouldn't be null.");
            }

            this.Key = key;
            this.ResourceType = resourceType;
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Gets the target property's key inside the resource.
        /// </summary>
        public string Key
        {
            get { return this._key; }
            private set { this._key = value; }
        }

        /// <summary>
        /// Gets the target resource type.
        /// </summary>
        public Type ResourceType
        {
            get { return this._resourceType; }
            private set { this._resourceType = value; }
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
            // Hash and equality use Key alone, so the same key under two different resource types
            // counts as equal.
            return this.Key.GetHashCode();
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

            var attribute = obj as LocalizeAttribute;

            return attribute.Key.Equals(this.Key);
        }

        #endregion Methods
    }
}
