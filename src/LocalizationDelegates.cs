namespace ZenviRex.LocalizationLibrary
{
    /// <summary>
    /// Raised when the current language changes.
    /// </summary>
    public delegate void LanguageChangedEventHandler(object sender, LanguageChangedEventArgs e);

    /// <summary>
    /// CallBackDelegate invoked when the localization's process has completed.
    /// </summary>
    /// <param name="token"></param>
    public delegate void LocalizationCompletionCallback(DynamicResourceToken token);

}
