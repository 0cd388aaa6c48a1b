/*
 * Refers to a resource as a key plus the type that holds it, and reads its value by reflection
 * from that type's static property of the same name. Two instances are equal when the keys match
 * and the types have the same assembly-qualified name. The hash uses the key alone, which agrees
 * with that equality.
 */
using System;
using System.Reflection;
using ZenviRex.Core.Interface;

namespace ZenviRex.LocalizationLibrary
{
    internal class StaticResource : IResource
    {
        /// <summary>
        /// Blank keys and a null type are rejected, so Key and ResourceType are never null
        /// afterwards.
        /// </summary>
        public StaticResource(string key, Type resourceType)
        {
            if (String.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("key parameter shouldn't be either null or equals at white space.");
            }

            if (resourceType == null)
            {
                throw new ArgumentNullException("resourceType parameter shouldn't be null.");
            }
            Key = key;
            ResourceType = resourceType;
        }

        #region Properties

        private string _key;
        public string Key
        {
            get { return this._key; }
            private set { this._key = value; }
        }

        private Type _resourceType;
        public Type ResourceType
        {
            get { return this._resourceType; }
            private set { this._resourceType = value; }
        }

        #endregion Properties

        #region object implementation

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            // Since == is not overloaded for this class, this is a reference comparison.
            if (this == obj)
            {
                result = true;
            }
            else if (obj == null || obj.GetType() != GetType())
            {
                result = false;
            }
            else
            {
                // The exact-type test above means subclasses never equal a StaticResource, and it
                // makes this cast non-null.
                StaticResource other = obj as StaticResource;
                result = other.Key.Equals(Key) && other.ResourceType.AssemblyQualifiedName.Equals(ResourceType.AssemblyQualifiedName);
            }

            return result;
        }

        #endregion object implementation

        /// <summary>
        /// Returns the value of the resource type's static property named Key, as a resx-generated
        /// class has one per key, read under the thread's current culture; null when there is none.
        /// </summary>
        public Object GetLocalizedValue()
        {
            // NonPublic is included because designer-generated resource classes, like this
            // library's Resources class, declare their members internal.
            PropertyInfo property = ResourceType.GetProperty(Key, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return property != null ? property.GetValue(null) : null;
        }
    }
}
