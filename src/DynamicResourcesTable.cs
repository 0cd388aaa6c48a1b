/*
 * Holds the dynamic resources by resource ID and serves as their registry. Resources enter through
 * Add, which can announce each new one on MessagingManager. Update then routes a localized token's
 * value to the resource with the token's ID. GetAllUnlocalizedResource scans the table for
 * resources that still lack a value in a given language, and Reset empties the table under a lock
 * on the dictionary.
 */
using System;
using System.Collections.Generic;


namespace ZenviRex.LocalizationLibrary
{
    using global::ZenviRex.Core.Reflection;
    using global::ZenviRex.LocalizationLibrary.Attributes;
    using global::ZenviRex.LocalizationLibrary.Messaging;

    internal class DynamicResourcesTable
    {
        #region Resources Repository

        private Dictionary<String, DynamicResource> _registeredDynamicResources;
        protected Dictionary<String, DynamicResource> RegisteredDynamicResources
        {
            get
            {
                if (this._registeredDynamicResources == null)
                {
                    this._registeredDynamicResources = new Dictionary<String, DynamicResource>();
                }

                return this._registeredDynamicResources;
            }
        }

        #endregion

        #region API

        /// <summary>
        /// Returns null for an unknown ID rather than throwing. A null ID still throws, because
        /// Dictionary.ContainsKey rejects null keys.
        /// </summary>
        public DynamicResource this[String resourceID]
        {
            get
            {
                DynamicResource result = null;
                if (RegisteredDynamicResources.ContainsKey(resourceID))
                {
                    result = RegisteredDynamicResources[resourceID];
                }

                return result;
            }
        }

        /// <summary>
        /// Returns false and publishes nothing when the resource is null or its ID is already
        /// registered, so the first resource added under an ID stays.
        /// </summary>
        public Boolean Add(DynamicResource dynamicResource, Boolean publishNotify)
        {
            Boolean result = false;
            if (dynamicResource != null && !this.RegisteredDynamicResources.ContainsKey(dynamicResource.ResourceID))
            {
                this.RegisteredDynamicResources.Add(dynamicResource.ResourceID, dynamicResource);
                if (publishNotify)
                {
                    MessagingManager.Publish(new ResourceMessage(dynamicResource, Operation.Created));
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Tokens that are null, or whose ID has no registered resource, are ignored silently.
        /// </summary>
        public void Update(DynamicResourceToken token, Boolean publishNotify)
        {
            if (token != null && RegisteredDynamicResources.ContainsKey(token.ResourceID))
            {
                DynamicResource dynamicResource = RegisteredDynamicResources[token.ResourceID];

                dynamicResource.Add(token.Language, token.Value, VersionConflictPolicy.KeepExisting, publishNotify);
            }
        }

        /// <summary>
        /// A resource counts as unlocalized when its indexer yields null for the language. A null
        /// language gives an empty array.
        /// </summary>
        public DynamicResource[] GetAllUnlocalizedResource(Language language)
        {
            List<DynamicResource> resources = new List<DynamicResource>();
            if (language != null)
            {
                foreach (KeyValuePair<string, DynamicResource> item in this.RegisteredDynamicResources)
                {
                    object resourceValue = item.Value[language];
                    if (resourceValue == null)
                    {
                        resources.Add(item.Value);
                    }
                }
            }

            return resources.ToArray();
        }

        public void Reset()
        {
            lock (this.RegisteredDynamicResources)
            {
               this.RegisteredDynamicResources.Clear();
            }
        }

        #endregion
    }
}
