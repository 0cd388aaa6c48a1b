using System;

namespace ZenviRex.LocalizationLibrary.Messaging
{
    /// <summary>
    /// Interface implemented by message
    /// </summary>
    internal interface IMessage
    {
        /// <summary>
        /// Operation to achieve
        /// </summary>
        Operation Operation { get; }

        /// <summary>
        /// Get the message
        /// </summary>
        /// <returns>formated message containing the information details</returns>
        String GetMessage();
    }
}
