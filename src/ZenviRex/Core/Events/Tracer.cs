namespace ZenviRex.Core.Events
{
    using System.Diagnostics;

    /// <summary>
    /// Writes the engine's trace lines to the System.Diagnostics trace output.
    /// </summary>
    public static class Tracer
    {
        /// <summary>
        /// Writes a verbose line, with its source as the category.
        /// </summary>
        /// <param name="source">The member that reports.</param>
        /// <param name="message">The line to write.</param>
        public static void Verbose(string source, string message)
        {
            Trace.WriteLine(message, source);
        }
    }
}
