/*
 * Registry of static resources, keyed by resource key and type name, that announces each new entry
 * on MessagingManager. A resource already present under the same composite key is refused, and
 * Reset empties the table under a lock on the dictionary.
 */
using System;
using System.Collections.Generic;
using ZenviRex.Core;
using ZenviRex.LocalizationLibrary.Messaging;

namespace ZenviRex.LocalizationLibrary
{
    internal class StaticResourcesTable
    {
        #region Resources Repository

        private Dictionary<String, StaticResource> _registeredStaticResources;

        protected Dictionary<String, StaticResource> RegisteredStaticResources
        {
            get
            {
                if (this._registeredStaticResources == null)
                {
                    this._registeredStaticResources = new Dictionary<String, StaticResource>();
                }

                return this._registeredStaticResources;
            }
        }

        #endregion

        #region API

        public Boolean Add(StaticResource staticResource)
        {
            Boolean result = false;
            // Example: key "Title" on type App.Strings gives "Title:App.Strings". A null resource
            // gives a null key, which the next test never uses.
            String resourceKey = staticResource != null ? String.Format("{0}:{1}", staticResource.Key, staticResource.ResourceType.FullName) : null;
            if (staticResource != null && !this.RegisteredStaticResources.ContainsKey(resourceKey))
            {
                this.RegisteredStaticResources.Add(resourceKey, staticResource);
                // Only new entries publish a Created message; duplicates and null return false
                // silently.
                MessagingManager.Publish(new ResourceMessage(staticResource, Operation.Created));
                result = true;
            }

            return result;
        }

        public void Reset()
        {
            lock (this.RegisteredStaticResources)
            {
                this.RegisteredStaticResources.Clear();
            }
        }

        #endregion
    }
}
