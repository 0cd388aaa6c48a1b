using System;

namespace ZenviRex.LocalizationLibrary.Messaging
{
    /// <summary>
    /// Enum of operationKind
    /// </summary>
    [Flags]
    internal enum Operation:uint
    {
        Created = 0x1,
        Updated = 0x2,
        /// <summary>
        /// Equals Created | Updated, so a flag test for either also matches Processed.
        /// </summary>
        Processed = 0x3
    }
}
