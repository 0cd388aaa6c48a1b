namespace ZenviRex.Core.Reflection
{
    /// <summary>
    /// Holds the one reflection cache that the process shares; callers also lock on it.
    /// </summary>
    public static class AssemblyManager
    {
        private static readonly ReflectionCache _reflectionCache = new ReflectionCache();

        /// <summary>
        /// Gets the shared reflection cache.
        /// </summary>
        public static ReflectionCache ReflectionCache
        {
            get { return _reflectionCache; }
        }
    }
}
