/*
 * Registers the objects to localize as weak references keyed by their targets' hash codes, and
 * pushes localized values into them. PublishAllPropertiesValue walks a snapshot of the entries and
 * uses CheckItem to skip and purge refs whose targets were collected. It can also keep only the
 * targets found in a given list. Every lookup and change after construction happens under a lock
 * on the dictionary, and CheckItem re-enters that lock from inside PublishAllPropertiesValue,
 * which Monitor allows.
 */
using System;
using ZenviRex.Core;
using ZenviRex.Core.Reflection;
using ZenviRex.LocalizationLibrary.Attributes;
using System.Collections.Generic;
using System.Linq;


namespace ZenviRex.LocalizationLibrary
{
  
    internal class LocalizationModelsTable
    {
        /// <summary>
        /// Keyed by LocalizationModelRef.GetHashCode as taken when the ref is added, which is the
        /// target's own hash code.
        /// </summary>
        protected readonly Dictionary<int, LocalizationModelRef> RegisteredLocalizationModel;

        internal LocalizationModelsTable()
        {
            this.RegisteredLocalizationModel = new Dictionary<int, LocalizationModelRef>();
        }

        /// <summary>
        /// Returns true only for a non-null ref whose target is still alive. A dead ref is removed
        /// under every key it was stored with before false is returned.
        /// </summary>
        private Boolean CheckItem(LocalizationModelRef localizationModelRef)
        {
            Boolean result = true;
            if (localizationModelRef == null)
            {
                result = false;
            }
            else if(!localizationModelRef.IsAlive)
            {
                lock (this.RegisteredLocalizationModel)
                {
                    // A dead ref hashes to zero, so its entry is found by the ref itself, not by
                    // its hash.
                    foreach (var item in this.RegisteredLocalizationModel.Where(item => item.Value == localizationModelRef).ToArray())
                    {
                        this.RegisteredLocalizationModel.Remove(item.Key);
                    }
                }

                result = false;
            }

            return result;
        }

        public PropertyInfoRef[] PublishAllPropertiesValue()
        {
            return PublishAllPropertiesValue(null);
        }

        public PropertyInfoRef[] PublishAllPropertiesValue(List<object> localizationModels )
        {
            
            List<PropertyInfoRef> localizedProperties = new List<PropertyInfoRef>();
            lock (this.RegisteredLocalizationModel)
            {
                // ToArray copies the values first, because CheckItem may remove entries and a
                // Dictionary cannot change while it is being enumerated.
                foreach (LocalizationModelRef localizationModelRef in RegisteredLocalizationModel.Values.ToArray())
                {
                    if (CheckItem(localizationModelRef))
                    {
                        // A null filter publishes to every live target. Otherwise List.Contains,
                        // which uses Equals, decides which targets are published.
                        if (localizationModels != null)
                        {
                            if (!localizationModels.Contains(localizationModelRef.Target))
                            {
                                continue;
                            }
                        }
                        foreach (PropertyInfoRef publishInfo in localizationModelRef.PublishAllPropertiesValue())
                        {
                            localizedProperties.Add(publishInfo);
                        }

                    }
                }
            }

            return localizedProperties.ToArray();
        }

        public Boolean AddLocalizationModelRef(LocalizationModelRef localizationModelRef)
        {
            Boolean result = false;
            lock (this.RegisteredLocalizationModel)
            {
                // A second ref whose target has the same hash code, such as another ref to the
                // same object, is refused and false is returned.
                if (!this.RegisteredLocalizationModel.ContainsKey(localizationModelRef.GetHashCode()))
                {
                    this.RegisteredLocalizationModel.Add(localizationModelRef.GetHashCode(), localizationModelRef);
                    result = true;
                }
            }

            return result;
        }

        public void Reset()
        {
            lock (this.RegisteredLocalizationModel)
            {
                this.RegisteredLocalizationModel.Clear();
            }
        } 
    }
}
