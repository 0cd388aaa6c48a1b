using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ZenviRex.LocalizationLibrary;
using ZenviRex.LocalizationLibrary.Attributes;

[assembly: DynamicResourcePart("Welcome", "en", "Welcome")]
[assembly: DynamicResourcePart("Welcome", "fr", "Bienvenue")]
[assembly: DynamicResourcePart("Welcome", "de", "Willkommen")]

namespace ZenviRex.LocalizationLibrary.Example
{
    /// <summary>
    /// The application's translation back end: answers from the strings it puts into RM.
    /// </summary>
    public class ExampleProvider : VMLocalizationProvider
    {
        public ExampleProvider(DynamicResourceToken token, LocalizationCompletionCallback onLocalization)
            : base(token, onLocalization)
        {
            RM.AddResource("Farewell", "en", "Goodbye");
            RM.AddResource("Farewell", "fr", "Au revoir");
            RM.AddResource("Farewell", "de", "Auf Wiedersehen");
        }
    }

    /// <summary>
    /// A resource class with one static property per key, read under the UI culture; English is
    /// the fallback, as in a resx.
    /// </summary>
    public static class Strings
    {
        private static readonly Dictionary<string, string> Titles = new Dictionary<string, string>
        {
            { "en", "Example" }, { "fr", "Exemple" }, { "de", "Beispiel" }
        };

        public static string Title
        {
            get
            {
                string title;
                return Titles.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out title) ? title : Titles["en"];
            }
        }
    }

    /// <summary>
    /// The screen model whose properties the library fills.
    /// </summary>
    public class ExampleModel : LocalizationModel
    {
        [Localize("Title", typeof(Strings))]
        public string Title { get; set; }

        [LocalizeDynamically("Greeting", "en", "Hello")]
        [LocalizeDynamically("Greeting", "fr", "Bonjour")]
        [LocalizeDynamically("Greeting", "de", "Hallo")]
        public string Greeting { get; set; }

        [LocalizeDynamically("Farewell")]
        public string Farewell { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            LocalizationManager.AppLocalizationProviderType = typeof(ExampleProvider);
            LocalizationManager.Initialize();
            LocalizationManager.RegisterAssembly(typeof(Program).Assembly);
            var model = new ExampleModel();

            foreach (string code in args)
            {
                LocalizationManager.CurrentLanguage = (Language)code;
                // Farewell comes from the provider, on a thread of its own.
                SpinWait.SpinUntil(() => model.Farewell != null, TimeSpan.FromMilliseconds(LocalizationManager.MaxWaitingMillisecondForLocalization));
                Console.WriteLine("{0}: Title={1} Greeting={2} Farewell={3} \"Welcome\".Localize()={4}",
                    code, model.Title, model.Greeting, model.Farewell, "Welcome".Localize());
            }
        }
    }
}
