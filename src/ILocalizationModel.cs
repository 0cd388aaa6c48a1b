namespace ZenviRex.LocalizationLibrary
{
    /// <summary>
    /// Marks a model whose localized properties the engine fills.
    /// </summary>
    public interface ILocalizationModel
    {
    }
}
