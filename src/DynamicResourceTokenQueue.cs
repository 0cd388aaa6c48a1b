/*
 * Holds DynamicResourceToken objects in one first-in, first-out linked list per Language, with the
 * lists kept in a dictionary that is created on first use. Enqueue adds a token to the end of its
 * language's list, and Dequeue takes from the front of the CurrentLanguage list before it looks at
 * any other language. For example, with A(en), B(fr) and C(en) queued and CurrentLanguage fr,
 * Dequeue returns B, then A from the first non-empty list found.
 */
namespace ZenviRex.LocalizationLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class DynamicResourceTokenQueue
    {
        #region Fields (3)

        private Dictionary<Language, LinkedList<DynamicResourceToken>> _queuesDictionary;

        #endregion Fields

        #region Properties (3)

        public Language CurrentLanguage { get; set; }
        /// <summary>
        /// Sums the sizes of all per-language lists, so each call walks every language.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (var queue in this.QueuesDictionary)
                {
                    count += queue.Value.Count;
                }

                return count;
            }
        }

        protected Dictionary<Language, LinkedList<DynamicResourceToken>> QueuesDictionary
        {
            get
            {
                if (this._queuesDictionary == null)
                {
                    this._queuesDictionary = new Dictionary<Language, LinkedList<DynamicResourceToken>>();
                }

                return this._queuesDictionary;
            }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (4) 

        public DynamicResourceToken Dequeue()
        {
            // The empty check comes first, so an empty queue throws here; after it, the fallback
            // loop is sure to find a token.
            if (this.Count == 0)
            {
                throw new InvalidOperationException("Queue is empty.");
            }

            DynamicResourceToken token = null;
            
            // Dictionary.ContainsKey throws on a null key, so CurrentLanguage must be set before
            // Dequeue is called on a non-empty queue.
            if (this.QueuesDictionary.ContainsKey(this.CurrentLanguage) && this.QueuesDictionary[this.CurrentLanguage].Count > 0)
            {
                token = this.QueuesDictionary[this.CurrentLanguage].First.Value;
                this.QueuesDictionary[this.CurrentLanguage].RemoveFirst();
            }
            else
            {
                // Takes the first token of the first non-empty list, in the dictionary's
                // enumeration order.
                foreach (var queue in this.QueuesDictionary)
                {
                    if (queue.Value.Count > 0)
                    {
                        token = queue.Value.First.Value;
                        queue.Value.RemoveFirst();

                        break;
                    }
                }
            }

            return token;
        }

        public bool Enqueue(DynamicResourceToken token)
        {
            bool Inserted = false;

            if (token != null)
            {
                if (!this.QueuesDictionary.ContainsKey(token.Language))
                {
                    var list = new LinkedList<DynamicResourceToken>();
                    list.AddLast(token);

                    this.QueuesDictionary.Add(token.Language, list);

                    Inserted = true;
                }
                else if (!this.QueuesDictionary[token.Language].Contains(token))
                {
                    this.QueuesDictionary[token.Language].AddLast(token);
                    
                    Inserted = true;
                }
            }

            return Inserted;
        }

        public void Remove(DynamicResourceToken token)
        {
            if (token != null && this.QueuesDictionary.ContainsKey(token.Language))
            {
                var queue = this.QueuesDictionary[token.Language];

                if (queue.Contains(token))
                {
                    // LinkedList.Remove removes the first equal token, which may be a different
                    // instance from the one passed.
                    queue.Remove(token);
                }
            }
        }

        public void Clear()
        {
            // Drops every list but leaves CurrentLanguage unchanged.
            this.QueuesDictionary.Clear();
        }

        #endregion Methods
    }
}
