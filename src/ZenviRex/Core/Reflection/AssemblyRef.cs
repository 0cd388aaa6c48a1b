/*
 * Reads an assembly's [DynamicResourcePart] attributes once, when constructed, and keeps them;
 * ReflectionCache.LoadAssembly builds a new instance on every call.
 */
namespace ZenviRex.Core.Reflection
{
    using System.Reflection;
    using ZenviRex.LocalizationLibrary.Attributes;

    /// <summary>
    /// The localization attributes that an assembly declares.
    /// </summary>
    public class AssemblyRef
    {
        private DynamicResourcePartAttribute[] _resourceLocalizedAttribute;

        internal AssemblyRef(Assembly assembly)
        {
            // GetCustomAttributes with a type argument returns an array of that attribute type, so
            // the cast holds; it is empty when the assembly declares none.
            this.ResourceLocalizedAttribute = (DynamicResourcePartAttribute[])assembly.GetCustomAttributes(typeof(DynamicResourcePartAttribute), false);
        }

        /// <summary>
        /// Gets the assembly's [DynamicResourcePart] attributes.
        /// </summary>
        public DynamicResourcePartAttribute[] ResourceLocalizedAttribute
        {
            get { return this._resourceLocalizedAttribute; }
            private set { this._resourceLocalizedAttribute = value; }
        }
    }
}
