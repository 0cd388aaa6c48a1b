/*
 * Exercises the static engine: the order Initialize needs, language switches, Reset and concurrent
 * calls. Tests that must see the engine before Initialize use FreshManager, which loads a second
 * copy of the library. That copy can be reached only by reflection through Call. The other tests
 * run on the shared engine that EngineTest starts in English.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;
using ZenviRex.LocalizationLibrary;

namespace ZenviRex.LocalizationLibrary.Tests
{
    public class LocalizationManagerTests : EngineTest
    {
        [Fact]
        public void InitializeNeedsAProviderTypeAndStartsInEnglish()
        {
            Type manager = FreshManager();
            // The provider type must come from the fresh assembly, because VMLocalizationProvider
            // from this test's own load is a different type there.
            Type provider = manager.Assembly.GetType(typeof(VMLocalizationProvider).FullName);

            // A fresh copy has no provider type yet, so Initialize, RegisterAssembly and
            // RegisterLocalizationModel all throw, and the setter refuses null and a type such as
            // string.
            Assert.Throws<InvalidOperationException>(() => Call(manager, "Initialize"));
            Assert.Throws<InvalidOperationException>(() => Call(manager, "RegisterAssembly", GetType().Assembly));
            Assert.Throws<InvalidOperationException>(() => Call(manager, "RegisterLocalizationModel", new object()));
            Assert.Throws<InvalidOperationException>(() => Call(manager, "set_AppLocalizationProviderType", new object[] { null }));
            Assert.Throws<InvalidOperationException>(() => Call(manager, "set_AppLocalizationProviderType", typeof(string)));

            Call(manager, "set_AppLocalizationProviderType", provider);
            Call(manager, "Initialize");

            Assert.True((bool)Call(manager, "get_IsInitialized"));
            // With no language set beforehand, the engine starts in English.
            Assert.Equal("en", ((dynamic)Call(manager, "get_CurrentLanguage")).Code);
        }

        [Fact]
        public void InitializeKeepsALanguageSetBefore()
        {
            Type manager = FreshManager();
            Type language = manager.Assembly.GetType(typeof(Language).FullName);
            // The Language is built through the fresh assembly's explicit conversion from "fr",
            // since a Language from this test's load would not match the setter's parameter type.
            Call(manager, "set_CurrentLanguage", language.GetMethod("op_Explicit").Invoke(null, new object[] { "fr" }));
            Call(manager, "set_AppLocalizationProviderType", manager.Assembly.GetType(typeof(VMLocalizationProvider).FullName));

            Call(manager, "Initialize");

            // Initialize keeps the language chosen before it instead of falling back to English.
            Assert.Equal("fr", ((dynamic)Call(manager, "get_CurrentLanguage")).Code);
        }

        [Fact]
        public void SwitchingLanguageMovesCultureRaisesEventAndQueuesMissingTranslations()
        {
            var model = new TestModel();
            LanguageChangedEventArgs seen = null;
            int raised = 0;
            LanguageChangedEventHandler handler = (sender, e) => { seen = e; raised++; };
            LocalizationManager.LanguageChanged += handler;
            try
            {
                LocalizationManager.CurrentLanguage = (Language)"de";
                // "Deutsch" names the same language as "de", so this second set is no change and
                // raises no event, hence exactly one raise below.
                LocalizationManager.CurrentLanguage = (Language)"Deutsch";
            }
            finally
            {
                LocalizationManager.LanguageChanged -= handler;
            }

            Assert.Equal(1, raised);
            Assert.Equal("en", seen.PreviousLanguage.Code);
            Assert.Equal("de", seen.CurrentLanguage.Code);
            // A switch also moves the thread's culture and UI culture, which resource classes such
            // as Strings read.
            Assert.Equal(new CultureInfo("de"), Thread.CurrentThread.CurrentCulture);
            Assert.Equal(new CultureInfo("de"), Thread.CurrentThread.CurrentUICulture);
            Assert.Throws<ArgumentNullException>(() => LocalizationManager.CurrentLanguage = null);
            // The model was made in English, and TestProvider fetches the German Farewell in the
            // background, so the test waits for it.
            WaitFor(() => "Auf Wiedersehen".Equals(model.Farewell));
        }

        [Fact]
        public void ResetForgetsRegistrationsAndKeepsTheLanguage()
        {
            LocalizationManager.CurrentLanguage = (Language)"fr";
            LocalizationManager.RegisterAssembly(GetType().Assembly);
            var model = new TestModel();
            object sender = null;
            EventHandler handler = (s, e) => sender = s;
            LocalizationManager.OnReset += handler;
            try
            {
                LocalizationManager.Reset();
            }
            finally
            {
                LocalizationManager.OnReset -= handler;
            }

            // OnReset reports the string "LocalizationManager" as its sender.
            Assert.Equal("LocalizationManager", sender);
            Assert.Equal("fr", LocalizationManager.CurrentLanguage.Code);
            // Reset drops registered assembly parts, so Motto has no description until the
            // assembly is registered again below.
            Assert.Null(LocalizationManager.GetResourceDescription("Motto"));
            LocalizationManager.CurrentLanguage = (Language)"en";
            // The model made before Reset is no longer updated, so switching back to English
            // leaves its French greeting.
            Assert.Equal("Bonjour", model.Greeting);
            LocalizationManager.RegisterAssembly(GetType().Assembly);
            Assert.Equal("Devise", LocalizationManager.GetResourceDescription("Motto")[(Language)"fr"]);
        }

        [Fact]
        public void ResetAndRegistrationsOnOtherThreadsAllFinish()
        {
            // A fresh engine keeps these Resets away from the shared one that the other tests use.
            Type manager = FreshManager();
            Call(manager, "set_AppLocalizationProviderType", manager.Assembly.GetType(typeof(VMLocalizationProvider).FullName));
            Call(manager, "Initialize");
            var finished = new CountdownEvent(3);
            // Each action runs 20000 times on its own background thread, and the countdown reaches
            // zero only when all three threads finish.
            Action<Action> repeat = action => new Thread(() =>
            {
                for (int i = 0; i < 20000; i++)
                {
                    action();
                }

                finished.Signal();
            }) { IsBackground = true }.Start();

            repeat(() => Call(manager, "Reset"));
            repeat(() => Call(manager, "RegisterAssembly", GetType().Assembly));
            repeat(() => Call(manager, "RegisterLocalizationModel", new object()));

            // If the three threads have not finished within ten seconds, the test counts it as a
            // deadlock between Reset and the registrations.
            Assert.True(finished.Wait(10000), "Deadlocked.");
        }
    }
}
