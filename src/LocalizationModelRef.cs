/*
 * Tracks an object to be localized through a weak reference, so registration alone does not keep
 * it alive. Its hash code follows the target and drops to zero once the target is collected, which
 * is how LocalizationModelsTable keys and purges it. PublishAllPropertiesValue writes each
 * resource-bound property's localized value into the target and raises change notifications for
 * it.
 */
using System;

using ZenviRex.Core;
using ZenviRex.Core.Reflection;
using System.Collections.Generic;

namespace ZenviRex.LocalizationLibrary
{
    public class LocalizationModelRef
    {
        private WeakReference _weakReference;

        public LocalizationModelRef(object target)
        {
            this._weakReference = new WeakReference(target);
        }

        public Boolean IsAlive
        {
            get { return this._weakReference.IsAlive; }
        }

        public Object Target
        {
            get { return this._weakReference.Target; }

            set { this._weakReference.Target = value; }
        }

        /// <summary>
        /// A collected target makes this zero, so the value can change during the ref's lifetime.
        /// Equals is not overridden, so two refs to one target hash alike but are not equal.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;
            if (IsAlive)
            {
                object target = Target;
                if (target != null)
                {
                    result = target.GetHashCode();
                }
            }
            
            return result;
        }

        /// <summary>
        /// Sets the thread culture first, then gives each property of the live target that is bound
        /// to a resource the resource's value, notifies it and returns those properties.
        /// </summary>
        internal PropertyInfoRef[] PublishAllPropertiesValue()
        {
            
            LocalizationManager.EnsureCurrentThreadCulture();

            List<PropertyInfoRef> localizedProperties = new List<PropertyInfoRef>();
            // Reading Target once into a local holds a strong reference, so the target cannot be
            // collected while its properties are being set.
            object target = Target;
            if (target != null)
            {
                LocalizationModel localizationModel = target as LocalizationModel;
                foreach (PropertyInfoRef propertyInfoRef in AssemblyManager.ReflectionCache.LoadType(target.GetType()).GetProperties())
                {
                    if (propertyInfoRef.Resource != null)
                    {
                        string propertyName = propertyInfoRef.PropertyInfo.Name;
                        propertyInfoRef.PropertyInfo.SetValue(target, propertyInfoRef.Resource.GetLocalizedValue());
                        localizedProperties.Add(propertyInfoRef);

                        // A LocalizationModel target gets its own OnPropertyChange call, and the
                        // RaiseOnPropertyChangeMethod extension is then called whatever the
                        // target's type.
                        if (localizationModel != null)
                        {
                            localizationModel.OnPropertyChange(propertyName);
                        }

                        target.RaiseOnPropertyChangeMethod(propertyName);
                    }
                }
            }
            
            return localizedProperties.ToArray();
        }
    }
}
