/*
 * Message that pairs an object instance with the operation done on it.
 */
using System;

namespace ZenviRex.LocalizationLibrary.Messaging
{
    internal class LocalizationModelMessage : IMessage
    {
       

        /// <summary>
        /// A null instance throws ArgumentNullException. The operation is stored as given.
        /// </summary>
        public LocalizationModelMessage(Object instance, Operation operation)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance shouldn't be null.");
            }

            Instance = instance;
            Operation = operation;
        }

        private object _instance;
        public object Instance
        {
            get { return this._instance; }
            private set { this._instance = value; }
        }

        private Operation _operation;

        public Operation Operation
        {
            get { return this._operation; }
            private set { this._operation = value; }
        }

        public string GetMessage()
        {
            // Gives the instance's full type name, not the instance itself, e.g.
            // "Instance:App.MainViewModel Operation:Created".
            return String.Format("Instance:{0} Operation:{1}", Instance.GetType().FullName, Operation.ToString());
        }     
    }
}
