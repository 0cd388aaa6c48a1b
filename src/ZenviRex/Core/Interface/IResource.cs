namespace ZenviRex.Core.Interface
{
    using System;

    /// <summary>
    /// IResource
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// Get the localizedValue.
        /// </summary>
        /// <returns></returns>
        Object GetLocalizedValue();
    }
}
