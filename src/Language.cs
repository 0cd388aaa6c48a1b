namespace ZenviRex.LocalizationLibrary
{
    using System;

    public class Language
    {
        #region Fields (3)

        private string _description;

        private string _code;

        private bool _rightToLeft;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        /// <param name="desc">
        /// The desc.
        /// </param>
        /// <param name="code">
        /// The code.
        /// </param>
        public Language(string desc, string code) : this(desc, code, false)
        {   
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        /// <param name="desc">
        /// The desc.
        /// </param>
        /// <param name="code">
        /// The code.
        /// </param>
        public Language(string desc, string code, bool rightToLeft)
        {
            // Code must be non-empty because hashing and equality depend on it; desc may be null.
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentException();
            }

            this.Description = desc;
            this.Code = code;
            this.RightToLeft = rightToLeft;
        }
        #region Properties (5)


        /// <summary>
        /// Gets Description
        /// </summary>
        public string Description
        {
            get { return this._description; }
            private set { this._description = value; }
        }

        /// <summary>
        /// Gets code
        /// </summary>
        public string Code
        {
            get { return this._code; }
            private set { this._code = value; }
        }

        /// <summary>
        /// Gets RightToLeft
        /// </summary>
        public bool RightToLeft
        {
            get { return this._rightToLeft; }
            private set { this._rightToLeft = value; }
        }

        #endregion Properties

        #region Methods (5)

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return this.Code.GetHashCode();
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

            var lang = obj as Language;
            // Equality compares Code only, case-sensitively: "en" and "EN" are different
            // languages.
            return lang.Code.Equals(this.Code);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return this.Description;
        }

        /// <summary>
        /// Validates the specified language.
        /// </summary>
        /// <param name="language">The language desc/code to be validated.</param>
        /// <returns>True if the specified language is a valid desc or code..</returns>
        public static bool Validate(string language)
        {
            // The cast throws for null or empty input instead of returning false. Any other
            // unsupported string yields null, and so false.
            var iso = (Language)language;
            return iso != null;
        }

        public static explicit operator Language(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                throw new ArgumentException();
            }

            // Returns null for a string that matches no supported language, instead of throwing.
            return Languages.FromString(str);
        }

        public static Language DefaultLanguage
        {
            get
            {
                // Resolves through Languages each time, so it is null if the provider does not
                // list "en".
                return (Language)"en";
            }
        }
        #endregion Methods
    }
}
