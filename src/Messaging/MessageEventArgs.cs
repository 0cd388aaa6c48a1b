/*
 * Event data that carries one message to MessagingManager.OnMessage handlers. The message is fixed
 * at construction and is never null.
 */
using System;

namespace ZenviRex.LocalizationLibrary.Messaging
{   
    /// <summary>
    /// Message EventArgs
    /// </summary>
    internal class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        public MessageEventArgs(IMessage message)
        {
            // Rejecting null here lets handlers read Message without checking it.
            if (message == null)
            {
                throw new ArgumentNullException("message parameter shouldn't be null.");
            }

            Message = message;
        }

        private IMessage _message;

        /// <summary>
        /// The message published.
        /// </summary>
        public IMessage Message
        {
            get { return this._message; }
            private set { this._message = value; }
        }
    }
}
