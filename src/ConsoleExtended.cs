/*
 * Offers Write and WriteLine methods that take a message string and return without using it.
 */
namespace ZenviRex.LocalizationLibrary
{
    internal static class ConsoleExtended
    {
        #region Methods (2)

        // Public Methods (2) 

        public static void Write(string message)
        {
        }

        public static void WriteLine(string message)
        {
        }

        #endregion Methods
    }
}
