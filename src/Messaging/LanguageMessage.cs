/*
 * Message announcing a change of language. Its operation is always Updated, and its text carries
 * the language code.
 */
using System;

namespace ZenviRex.LocalizationLibrary.Messaging
{
    internal class LanguageMessage : IMessage
    {
        /// <summary>
        /// Rejects a null language with ArgumentNullException, so GetMessage can read Language.Code
        /// without a null check.
        /// </summary>
        public LanguageMessage(Language language)
        {
            if (language == null)
            {
                throw new ArgumentNullException("language shouldn't be null.");
            }

            Language = language;
        }

        private Language _language;
        public Language Language
        {
            get { return this._language; }
            private set { this._language = value; }
        }

        public Operation Operation
        {
            get { return Operation.Updated; }
        }

        public string GetMessage()
        {
            return String.Format("Language:{0} Operation:{1}", Language.Code, Operation.ToString());
        }   
    }
}
