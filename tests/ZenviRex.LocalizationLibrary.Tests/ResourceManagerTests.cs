using Xunit;
using ZenviRex.LocalizationLibrary;

namespace ZenviRex.LocalizationLibrary.Tests
{
    public class ResourceManagerTests
    {
        [Fact]
        public void AddKeepsTheFirstValueAndMergeAddsEachTableOnce()
        {
            var store = new ResourceManager();
            store.AddResource("Title", "en", "First");
            store.AddResource("Title", "en", "Second");
            store.AddResource("Title", "fr", " ");
            store.AddResource(" ", "fr", "Titre");
            var table = new ResourceManager();
            table.AddResource("Title", "en", "Table");
            table.AddResource("Title", "fr", "Titre");

            store.Merge(table, "A");
            table.AddResource("Title", "de", "Titel");
            store.Merge(table, "A");

            Assert.Equal("First", store.GetResourceValue("Title", "en"));
            Assert.Equal("Titre", store.GetResourceValue("Title", "fr"));
            Assert.Null(store.GetResourceValue("Title", "de"));
        }
    }
}
