namespace ZenviRex.LocalizationLibrary
{
    using System;

    /// <summary>
    /// Identifies a request to localize one resource into one language.
    /// </summary>
    public class DynamicResourceToken
    {
        #region Fields (1)

        /// <summary>
        /// Volatile so that a change is seen across threads without a lock; the constructor sets it
        /// to true.
        /// </summary>
        public volatile bool IsValide;

        #endregion Fields

        #region Constructors (1)

        internal DynamicResourceToken(string resourceID, Language language)
        {
            if (string.IsNullOrEmpty(resourceID))
            {
                throw new ArgumentException("resourceID parameter shouldn't be either null or equals at white space.");
            }

            if (language == null)
            {
                throw new ArgumentNullException("language parameter shouldn't be either null.");
            }

            this.ResourceID = resourceID;
            this.Language = language;
            this.IsValide = true;
        }

        #endregion Constructors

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
        public Language Language
        {
            get { return this._language; }
            private set { this._language = value; }
        }

        public object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        public bool IsLocalized
        {
            get { return this._isLocalized; }
            internal set { this._isLocalized = value; }
        }

        private string _resourceID;
        private Language _language;
        private object _value;

        private bool _isLocalized;

        public override int GetHashCode()
        {
            // The hash uses ResourceID only; equality also compares the language code. Tokens for
            // the same ID in different languages share a hash but are not equal.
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

            var token = obj as DynamicResourceToken;

            return token.ResourceID.Equals(this.ResourceID) && token.Language.Code.Equals(this.Language.Code);
        }
    }
}
