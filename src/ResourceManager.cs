/*
 * Flat in-memory store of localized strings, keyed by resource ID and language code together.
 * AddResource and Merge only ever add keys, so the first value stored under a key wins. Merge
 * records each table name so that table is folded in only once.
 */
using System;
using System.Collections.Generic;


namespace ZenviRex.LocalizationLibrary
{
    public class ResourceManager
    {
        public string ProcessedTables = "";

        public ResourceManager()
        {
            Resources = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Resources { get; set; }

        public void AddResource(string resourceID, string langCode, string value)
        {
            // A blank ID, language code or value is ignored rather than stored.
            if (!string.IsNullOrWhiteSpace(resourceID) && 
                !string.IsNullOrWhiteSpace(langCode) && !string.IsNullOrWhiteSpace(value))
            {
                // Example: resource "Title" in language "en" is stored under "Title@en".
                var key = string.Format("{0}@{1}", resourceID, langCode);
                if (!Resources.ContainsKey(key))
                {
                    Resources.Add(key, value);
                }
            }
        }

        public void Merge(ResourceManager rm, string table)
        {
            // A leading ';' makes the lookup match whole names only, so "B" is merged after "AB".
            if ((";" + ProcessedTables).Contains(";" + table + ";"))
                return;
            // Names are kept as "name;" pieces, e.g. "Main;Extra;" after two merges.
            ProcessedTables += table + ";";

            // add new resources only
            foreach (var kvPairToAdd in rm.Resources)
            {
                if (!Resources.ContainsKey(kvPairToAdd.Key))
                {
                    Resources.Add(kvPairToAdd.Key, kvPairToAdd.Value);
                }
            }
        }

        public string GetResourceValue(string resourceID, string langCode)
        {
            // Null comes back for a blank argument or a missing key.
            string result = null;
            if (!string.IsNullOrWhiteSpace(resourceID) && 
                !string.IsNullOrWhiteSpace(langCode))
            {
                var key = string.Format("{0}@{1}", resourceID, langCode);
                if (Resources.ContainsKey(key))
                {
                    result = Resources[key];
                }
            }

            return result;
        }
    }   
}
