/*
 * Message reporting an operation on a resource, with an optional language. The two-argument
 * constructor leaves Language null, and GetMessage reports only the resource's type name and the
 * operation, never the language.
 */
using System;
using ZenviRex.Core.Interface;

namespace ZenviRex.LocalizationLibrary.Messaging
{
    internal class ResourceMessage : IMessage
    {
        #region life cycle

        public ResourceMessage(IResource resource, Operation operation)
            : this(resource, operation, null)
        {
        }

        /// <summary>
        /// Only the resource is required; a null language is accepted and stored.
        /// </summary>
        public ResourceMessage(IResource resource, Operation operation, Language language)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource shouldn't be null.");
            }

            Resource = resource;
            Operation = operation;
            Language = language;
        }

        #endregion life cycle

        #region API

        private IResource _resource;

        public IResource Resource
        {
            get { return this._resource; }
            private set { this._resource = value; }
        }

        private Operation _operation;
        public Operation Operation
        {
            get { return this._operation; }
            private set { this._operation = value; }
        }

        private Language _language;
        public Language Language
        {
            get { return this._language; }
            private set { this._language = value; }
        }

        public string GetMessage()
        {
            // Example: a StaticResource creation reads
            // "Resource:ZenviRex.LocalizationLibrary.StaticResource Operation:Created".
            return String.Format("Resource:{0} Operation:{1}", Resource.GetType().FullName, Operation.ToString());
        }

        #endregion API
    }
}
