/*
 * Checks resource descriptions: how assembly parts combine with values from models, and how
 * string.Localize waits on the provider within MaxWaitingMillisecondForLocalization.
 */
using System;
using System.Diagnostics;
using Xunit;
using ZenviRex.LocalizationLibrary;
using ZenviRex.LocalizationLibrary.Attributes;

namespace ZenviRex.LocalizationLibrary.Tests
{
    public class ResourcesTests : EngineTest
    {
        [Fact]
        public void AssemblyPartsAreReadAndKeepValuesUnlessTheyOverride()
        {
            LocalizationManager.RegisterLocalizationModel(new Mottos());

            // The model is registered first, so its Motto value is already there when the assembly
            // parts are read.
            LocalizationManager.RegisterAssembly(GetType().Assembly);

            DynamicResourceDescription motto = LocalizationManager.GetResourceDescription("Motto");
            // The model's English motto stays and the assembly fills in only French, while
            // Slogan's part has OverrideExisting and replaces the model's value.
            Assert.Equal("Model motto", motto[(Language)"en"]);
            Assert.Equal("Devise", motto[(Language)"fr"]);
            Assert.Equal("Assembly slogan", LocalizationManager.GetResourceDescription("Slogan")[(Language)"en"]);
        }

        [Fact]
        public void LocalizeWaitsForTheProviderUnlessToldNot()
        {
            TestProvider.Gate.Reset();
            try
            {
                new TestModel();
                // With the gate closed the provider has no value yet. Localize(false) returns null
                // at once, and Localize() gives up after the 100 ms limit.
                Assert.Null("Farewell".Localize(false));
                LocalizationManager.MaxWaitingMillisecondForLocalization = 100;
                Assert.Null("Farewell".Localize());
            }
            finally
            {
                LocalizationManager.MaxWaitingMillisecondForLocalization = 3000;
                TestProvider.Gate.Set();
            }

            Assert.Equal("Goodbye", "Farewell".Localize());
            Assert.Equal("Au revoir", "Farewell".Localize("fr"));
            Stopwatch stopwatch = Stopwatch.StartNew();
            // An id that no model or part knows returns null at once instead of waiting out the
            // limit.
            Assert.Null("Unknown".Localize());
            Assert.True(stopwatch.ElapsedMilliseconds < 1000);
            // An unknown language code throws ArgumentException.
            Assert.Throws<ArgumentException>(() => "Farewell".Localize("xx"));
            DynamicResourceDescription farewell = LocalizationManager.GetResourceDescription("Farewell");
            // Only en and fr have been asked for so far, and EnforceLocalization makes the
            // provider translate de as well.
            Assert.Equal(new[] { "en", "fr" }, Array.ConvertAll(farewell.GetLocalizedLanguages(), language => language.Code));
            farewell.EnforceLocalization((Language)"de");
            WaitFor(() => "Auf Wiedersehen".Equals(farewell[(Language)"de"]));
        }

        private class Mottos
        {
            [LocalizeDynamically("Motto", "en", "Model motto")]
            public string Motto { get; set; }

            [LocalizeDynamically("Slogan", "en", "Model slogan")]
            public string Slogan { get; set; }
        }
    }
}
