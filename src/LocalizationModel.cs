/*
 * Gives view models a bindable language setting tied to LocalizationManager: the constructor
 * registers the instance with the manager and then copies the manager's current language and the
 * list of available languages. Setting CurrentLanguage on any instance changes the manager's
 * language only when the codes differ, and PropertyChanged is raised for CurrentLanguage through a
 * handler list updated without locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZenviRex.LocalizationLibrary
{
    public class LocalizationModel : ILocalizationModel, INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Lock-free subscription using the same compare-and-swap loop as the manager's events, so
        /// concurrent add and remove calls do not lose handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler currentHandler = _propertyChanged;
                PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = currentHandler;
                    PropertyChangedEventHandler updatedHandler = (PropertyChangedEventHandler)Delegate.Combine(expectedHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, updatedHandler, expectedHandler);
                }
                while (currentHandler != expectedHandler);
            }
            remove
            {
                PropertyChangedEventHandler currentHandler = _propertyChanged;
                PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = currentHandler;
                    PropertyChangedEventHandler updatedHandler = (PropertyChangedEventHandler)Delegate.Remove(expectedHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, updatedHandler, expectedHandler);
                }
                while (currentHandler != expectedHandler);
            }
        }

        /// <summary>
        /// Registration comes first, so LocalizationManager must already be initialized outside
        /// design time, or the constructor throws before any property is set.
        /// </summary>
        public LocalizationModel()
        {
            LocalizationManager.RegisterLocalizationModel(this);

            // The field starts null, so this assignment always goes through the setter. The codes
            // match, so the manager is left unchanged, and the PropertyChanged raised here has no
            // subscribers yet.
            CurrentLanguage = LocalizationManager.CurrentLanguage;
            // A new list copied from Languages.AvailableLanguages, so later changes to that source
            // do not show up in this instance.
            AvailableLanguages = new List<Language>(Languages.AvailableLanguages);
        }

        private IEnumerable<Language> _availableLanguages;
        public IEnumerable<Language> AvailableLanguages
        {
            get
            {
                return _availableLanguages;
            }
            set
            {
                _availableLanguages = value;
            }
        }

        private Language _currentLanguage;
        public Language CurrentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    // The check on codes stops the manager being set to its own language. When the
                    // manager does change, it publishes its own messages and events.
                    if (_currentLanguage != null && LocalizationManager.CurrentLanguage.Code.Equals(_currentLanguage.Code) == false)
                    {
                        LocalizationManager.CurrentLanguage = CurrentLanguage;
                    }
                    OnPropertyChange("CurrentLanguage");
                }
            }
        }

        protected internal void OnPropertyChange(string propertyName)
        {
            // Copied to a local so a handler removed on another thread cannot turn the delegate
            // null between the check and the call.
            PropertyChangedEventHandler propertyChanged = _propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
