namespace ZenviRex.LocalizationLibrary.Attributes
{
    using System;

    /// <summary>
    /// Applied to the assembly and may repeat; only the flag passed to the constructor is stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class CustomerViewAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerViewAttribute"/> class.
        /// </summary>
        /// <param name="ContainsCustomerView">
        /// if set to <c>true</c> [contains customer view].
        /// </param>
        public CustomerViewAttribute(bool ContainsCustomerView)
        {
            this.ContainsCustomerView = ContainsCustomerView;
        }

        #region Properties (1)

        public bool ContainsCustomerView
        {
            get { return this._ContainsCustomerView; }
            private set { this._ContainsCustomerView = value; }
        }

        private bool _ContainsCustomerView;
        #endregion
    }
}
