namespace ZenviRex.LocalizationLibrary.Attributes
{
    using System;

    /// <summary>
    /// Represents an attribute used to specify the method that should be invoked when the target property changed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class OnPropertyChangeMethodAttribute : Attribute, ILocalizationAttribute
    {
        #region Fields

        private string _parameterName;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OnPropertyChangeMethodAttribute"/> class
        /// </summary>
        /// <param name="parameterName">The parameter name of the target property.</param>
        public OnPropertyChangeMethodAttribute(string parameterName)
        {
            // May be null or empty. RaiseOnPropertyChangeMethod then passes the property name to
            // the first parameter that can take a string.
            this.ParameterName = parameterName;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the target property's parameter name property.
        /// </summary>
        public string ParameterName
        {
            get { return this._parameterName; }
            private set { this._parameterName = value; }
        }

        #endregion Properties
    }
}
