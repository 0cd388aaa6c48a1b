namespace ZenviRex.Core.Reflection
{
    using System;
    using System.Linq;
    using System.Reflection;
    using ZenviRex.Core.Interface;

    /// <summary>
    /// A property and the resource that localizes it.
    /// </summary>
    public class PropertyInfoRef
    {
        private PropertyInfo _propertyInfo;
        private IResource _resource;

        internal PropertyInfoRef(PropertyInfo propertyInfo)
        {
            this.PropertyInfo = propertyInfo;
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get { return this._propertyInfo; }
            private set { this._propertyInfo = value; }
        }

        /// <summary>
        /// Gets or sets the resource bound to the property; null when none is.
        /// </summary>
        public IResource Resource
        {
            get { return this._resource; }
            set { this._resource = value; }
        }

        /// <summary>
        /// Returns the property's attributes of type T, inherited ones included.
        /// </summary>
        public T[] GetAttributes<T>()
        {
            return Attribute.GetCustomAttributes(this.PropertyInfo, true).OfType<T>().ToArray();
        }
    }
}
