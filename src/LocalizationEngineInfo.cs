/*
 * Exposes an IsLocalizing flag through INotifyPropertyChanged. Callers outside the assembly can
 * only read the flag; code inside the assembly changes it through SetIsLocalizing.
 */
namespace ZenviRex.LocalizationLibrary
{
    using System.ComponentModel;

    /// <summary>
    /// Represents localization engine information
    /// </summary>
    public class LocalizationEngineInfo : INotifyPropertyChanged
    {
        #region Events and Delegates (1)

        /// <summary>
        /// Represents PropertyChangedEventHandler event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events and Delegates

        #region Constructors (1)
        public LocalizationEngineInfo()
        {
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Gets IsLocalizing Property value.
        /// </summary>
        public bool IsLocalizing
        {
            get { return this._isLocalizing; }
            private set
            {
                // PropertyChanged is raised only when the value actually changes, so setting the
                // same value again sends no notification.
                if (this._isLocalizing != value)
                {
                    this._isLocalizing = value;
                    this.OnPropertyChange("IsLocalizing");
                }
            }
        }

        private bool _isLocalizing = false;

        internal void SetIsLocalizing(bool value)
        {
            this.IsLocalizing = value;
        }

        #endregion Properties

        #region Methods (1)

        /// <summary>
        /// Protected internal, so subclasses and the assembly can raise PropertyChanged for any
        /// property name.
        /// </summary>
        protected internal void OnPropertyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Methods
    }
}
