/*
 * Checks ResourceManager. AddResource keeps the first value for a key and language. Merge takes
 * from a table only the values the store lacks, once per name.
 */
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
            // A blank value counts as missing, so the merge below replaces it with "Titre".
            store.AddResource("Title", "fr", " ");
            var table = new ResourceManager();
            table.AddResource("Title", "en", "Table");
            table.AddResource("Title", "fr", "Titre");

            store.Merge(table, "AB");
            table.AddResource("Title", "de", "Titel");
            // A second merge under the same name "AB" adds nothing, so the later "de" value is not
            // taken, while a merge under the new name "B" takes it.
            store.Merge(table, "AB");
            Assert.Null(store.GetResourceValue("Title", "de"));
            store.Merge(table, "B");

            Assert.Equal("First", store.GetResourceValue("Title", "en"));
            Assert.Equal("Titre", store.GetResourceValue("Title", "fr"));
            Assert.Equal("Titel", store.GetResourceValue("Title", "de"));
            Assert.Null(store.GetResourceValue("Title", "it"));
        }
    }
}
