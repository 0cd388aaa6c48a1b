namespace ZenviRex.Core.Reflection
{
    using System;
    using System.Linq;

    /// <summary>
    /// A type's properties, each made once and kept with what is bound to it.
    /// </summary>
    public class TypeRef
    {
        private readonly PropertyInfoRef[] _properties;

        internal TypeRef(Type type)
        {
            this._properties = type.GetProperties().Select(property => new PropertyInfoRef(property)).ToArray();
        }

        /// <summary>
        /// Gets the type's public properties.
        /// </summary>
        public PropertyInfoRef[] GetProperties()
        {
            return this._properties;
        }
    }
}
