using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using Xunit;
using ZenviRex.LocalizationLibrary;
using ZenviRex.LocalizationLibrary.Attributes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: DynamicResourcePart("Motto", "en", "Assembly motto")]
[assembly: DynamicResourcePart("Motto", "fr", "Devise")]
[assembly: DynamicResourcePart("Slogan", "en", "Assembly slogan", Policy = VersionConflictPolicy.OverrideExisting)]

namespace ZenviRex.LocalizationLibrary.Tests
{
    /// <summary>
    /// The application's provider: answers from RM once Gate is open, and throws for ids that
    /// start with "Broken".
    /// </summary>
    public class TestProvider : VMLocalizationProvider
    {
        public static readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);

        public TestProvider(DynamicResourceToken token, LocalizationCompletionCallback onLocalization)
            : base(token, onLocalization)
        {
            RM.AddResource("Farewell", "en", "Goodbye");
            RM.AddResource("Farewell", "fr", "Au revoir");
            RM.AddResource("Farewell", "de", "Auf Wiedersehen");
        }

        public override void Localize()
        {
            Gate.Wait();
            if (Token.ResourceID.StartsWith("Broken"))
            {
                throw new InvalidOperationException("No translation.");
            }

            base.Localize();
        }
    }

    /// <summary>
    /// The application's own list of languages: the default one and Welsh.
    /// </summary>
    public class TestLanguagesProvider : LanguagesProvider
    {
        public override Language[] GetAvailableLanguages()
        {
            var languages = new List<Language>(base.GetAvailableLanguages());
            languages.Add(new Language("Cymraeg", "cy"));
            return languages.ToArray();
        }

        [ModuleInitializer]
        internal static void SetBeforeFirstUse()
        {
            LocalizationManager.AppLanguagesProvider = new TestLanguagesProvider();
        }
    }

    /// <summary>
    /// A resource class as resx generates one: a static property per key, read under the UI culture.
    /// </summary>
    public static class Strings
    {
        public static string Title
        {
            get { return CultureInfo.CurrentUICulture.Name == "fr" ? "Titre" : "Title"; }
        }
    }

    /// <summary>
    /// The application's model: attribute values, a resource class value and a provider value.
    /// </summary>
    public class TestModel : LocalizationModel
    {
        public readonly ConcurrentQueue<string> Changed = new ConcurrentQueue<string>();

        [Localize("Title", typeof(Strings))]
        public string Title { get; set; }

        [LocalizeDynamically("Greeting", "en", "Hello")]
        [LocalizeDynamically("Greeting", "fr", "Bonjour")]
        public string Greeting { get; set; }

        [LocalizeDynamically("Farewell")]
        public string Farewell { get; set; }

        [OnPropertyChangeMethod(null)]
        private void OnLocalized(string propertyName)
        {
            Changed.Enqueue(propertyName);
        }
    }

    /// <summary>
    /// Starts the engine as an application does, then each test from Reset, in English.
    /// </summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            LocalizationManager.AppLocalizationProviderType = typeof(TestProvider);
            LocalizationManager.Initialize();
            LocalizationManager.Reset();
            LocalizationManager.CurrentLanguage = (Language)"en";
        }

        protected static void WaitFor(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, 5000), "Timed out.");
        }

        /// <summary>
        /// Loads the library once more, so that its static engine starts anew, as in a new process.
        /// </summary>
        protected static Type FreshManager()
        {
            Assembly library = new AssemblyLoadContext(null).LoadFromAssemblyPath(typeof(LocalizationManager).Assembly.Location);
            Type manager = library.GetType(typeof(LocalizationManager).FullName);
            // The engine starts its BackgroundWorker here: away from xunit's synchronization
            // context, which would wait for that worker to end.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            RuntimeHelpers.RunClassConstructor(manager.TypeHandle);
            SynchronizationContext.SetSynchronizationContext(context);
            return manager;
        }

        protected static object Call(Type type, string member, params object[] arguments)
        {
            try
            {
                return type.GetMethod(member).Invoke(null, arguments);
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }
    }
}
