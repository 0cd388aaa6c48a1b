namespace ZenviRex.LocalizationLibrary.Attributes
{
    /// <summary>
    /// Marks the attributes that the localization engine reads from a model or an assembly.
    /// </summary>
    public interface ILocalizationAttribute
    {
    }
}
