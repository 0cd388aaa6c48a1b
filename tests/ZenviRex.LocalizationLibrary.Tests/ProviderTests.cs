/*
 * Checks the provider path. Values that TestProvider returns are stored in the resource
 * description and shown on models. A provider that throws still marks its language done.
 * EngineInfo.IsLocalizing is true only while the provider is held at the gate.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using Xunit;
using ZenviRex.LocalizationLibrary;
using ZenviRex.LocalizationLibrary.Attributes;

namespace ZenviRex.LocalizationLibrary.Tests
{
    public class ProviderTests : EngineTest
    {
        [Fact]
        public void TheProvidersValueIsStoredAndShownAndAThrowingProviderStillCompletes()
        {
            var model = new TestModel();
            // Broken is no LocalizationModel, so it is registered by hand, and its id makes
            // TestProvider throw.
            LocalizationManager.RegisterLocalizationModel(new Broken());

            WaitFor(() => "Goodbye".Equals(model.Farewell));
            Assert.Equal("Goodbye", LocalizationManager.GetResourceDescription("Farewell")[(Language)"en"]);
            DynamicResourceDescription broken = LocalizationManager.GetResourceDescription("Broken");
            // After the throw, English still counts as localized, with a null value.
            WaitFor(() => Array.IndexOf(broken.GetLocalizedLanguages(), (Language)"en") >= 0);
            Assert.Null(broken[(Language)"en"]);
        }

        [Fact]
        public void IsLocalizingWhileTheProviderWorksOnTheCurrentLanguage()
        {
            var seen = new ConcurrentQueue<bool>();
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName == "IsLocalizing")
                {
                    seen.Enqueue(((LocalizationEngineInfo)sender).IsLocalizing);
                }
            };
            // Waiting for the engine to go idle first keeps earlier work from adding entries to
            // seen.
            WaitFor(() => !LocalizationManager.EngineInfo.IsLocalizing);
            LocalizationManager.EngineInfo.PropertyChanged += handler;
            // Closing the gate holds TestProvider.Localize, so IsLocalizing stays true until the
            // gate opens.
            TestProvider.Gate.Reset();
            try
            {
                new TestModel();
                WaitFor(() => LocalizationManager.EngineInfo.IsLocalizing);
            }
            finally
            {
                TestProvider.Gate.Set();
            }

            WaitFor(() => !LocalizationManager.EngineInfo.IsLocalizing);
            LocalizationManager.EngineInfo.PropertyChanged -= handler;
            // Exactly one rise followed by one fall.
            Assert.Equal(new[] { true, false }, seen);
        }

        private class Broken
        {
            [LocalizeDynamically("Broken")]
            public string Text { get; set; }
        }
    }
}
