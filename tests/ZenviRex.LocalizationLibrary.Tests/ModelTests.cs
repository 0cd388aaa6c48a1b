/*
 * Checks models. A LocalizationModel holds the current language's values and reports each change
 * through PropertyChanged and its OnPropertyChangeMethod. It stays registered when another model
 * is collected, and it refuses two ids on one property.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;
using ZenviRex.LocalizationLibrary;
using ZenviRex.LocalizationLibrary.Attributes;

namespace ZenviRex.LocalizationLibrary.Tests
{
    public class ModelTests : EngineTest
    {
        [Fact]
        public void AModelHoldsTheCurrentLanguagesValuesAndIsNotified()
        {
            var model = new TestModel();
            var raised = new ConcurrentQueue<string>();
            model.PropertyChanged += (sender, e) => raised.Enqueue(e.PropertyName);

            Assert.Equal("Title", model.Title);
            Assert.Equal("Hello", model.Greeting);
            // Greeting is filled from attributes as the model is made, so its
            // OnPropertyChangeMethod has already run, while Farewell comes later from the
            // provider.
            Assert.Contains("Greeting", model.Changed);
            WaitFor(() => "Goodbye".Equals(model.Farewell));

            // Setting the language on one model changes it for the whole engine.
            model.CurrentLanguage = (Language)"fr";

            Assert.Equal("fr", LocalizationManager.CurrentLanguage.Code);
            Assert.Equal("Titre", model.Title);
            Assert.Equal("Bonjour", model.Greeting);
            Assert.Contains("Title", raised);
            Assert.Contains("Greeting", raised);
            WaitFor(() => "Au revoir".Equals(model.Farewell));
            WaitFor(() => raised.Contains("Farewell"));
        }

        [Fact]
        public void AModelStaysRegisteredWhenAnotherIsCollected()
        {
            // RegisterAndDrop is kept out of line so that no local holds the first model and the
            // collection can free it.
            WeakReference collected = RegisterAndDrop();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(collected.IsAlive);
            // Every ZeroHash instance has hash code 0, and this new model must still be updated
            // after the collected one is gone.
            var model = new ZeroHash();

            LocalizationManager.CurrentLanguage = (Language)"fr";

            Assert.Equal("Bonjour", model.Greeting);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference RegisterAndDrop()
        {
            return new WeakReference(new TestModel());
        }

        private class ZeroHash : TestModel
        {
            public override int GetHashCode()
            {
                return 0;
            }
        }

        [Fact]
        public void TwoIdsOnOnePropertyAreRefused()
        {
            // Creating a model with two ids on one property throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new TwoIds());
            // Two attributes with the same id are equal, and one without an id differs from one
            // with an id.
            Assert.True(new LocalizeDynamicallyAttribute("One").Equals(new LocalizeDynamicallyAttribute("One")));
            Assert.False(new LocalizeDynamicallyAttribute("One").Equals(new LocalizeDynamicallyAttribute()));
        }

        private class TwoIds : LocalizationModel
        {
            [LocalizeDynamically("One")]
            [LocalizeDynamically("Two")]
            public string Text { get; set; }
        }
    }
}
