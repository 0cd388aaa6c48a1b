namespace ZenviRex.Core.Reflection
{
    using System;
    using System.Collections.Concurrent;
    using System.Reflection;

    /// <summary>
    /// Keeps one <see cref="TypeRef"/> per type, so what is bound to its properties is found again.
    /// </summary>
    public class ReflectionCache
    {
        private readonly ConcurrentDictionary<Type, TypeRef> _types = new ConcurrentDictionary<Type, TypeRef>();

        /// <summary>
        /// Reads the localization attributes of an assembly.
        /// </summary>
        /// <param name="assembly">The assembly to read.</param>
        public AssemblyRef LoadAssembly(Assembly assembly)
        {
            return new AssemblyRef(assembly);
        }

        /// <summary>
        /// Returns the cached <see cref="TypeRef"/> of the type, made on first use.
        /// </summary>
        /// <param name="type">The type to load.</param>
        public TypeRef LoadType(Type type)
        {
            return this._types.GetOrAdd(type, key => new TypeRef(key));
        }
    }
}
