using System;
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
            LocalizationManager.RegisterLocalizationModel(new Broken());

            WaitFor(() => "Goodbye".Equals(model.Farewell));
            Assert.Equal("Goodbye", LocalizationManager.GetResourceDescription("Farewell")[(Language)"en"]);
            DynamicResourceDescription broken = LocalizationManager.GetResourceDescription("Broken");
            WaitFor(() => Array.IndexOf(broken.GetLocalizedLanguages(), (Language)"en") >= 0);
            Assert.Null(broken[(Language)"en"]);
        }

        private class Broken
        {
            [LocalizeDynamically("Broken")]
            public string Text { get; set; }
        }
    }
}
