/*
 * Static hub that hands each published message to the OnMessage subscribers and then writes it to
 * the verbose trace.
 */
using ZenviRex.Core.Events;
using ZenviRex.Core;

namespace ZenviRex.LocalizationLibrary.Messaging
{
    internal class MessagingManager
    {
        public static event MessageEventHandler OnMessage;

        public static void Publish(IMessage message)
        {
            if (message != null)
            {
                // Copying the delegate first keeps a subscriber removed on another thread from
                // making the field null between the test and the call.
                MessageEventHandler callback = OnMessage;
                if (callback != null)
                {
                    callback(typeof(MessagingManager), new MessageEventArgs(message));
                }

                string info = string.Format("[MESSAGE] {0}", message.GetMessage());
                Tracer.Verbose("LocalizationManager.RegisterAssembly", info);
            }
        }
    }
}
