// Stand-in for Unity Localization's StringTable (package not available here): entries by key.
using System.Collections.Generic;

namespace UnityEngine.Localization.Tables
{
    public class StringTable
    {
        private readonly Dictionary<string, StringTableEntry> _entries = new Dictionary<string, StringTableEntry>();

        public StringTableEntry AddEntry(string key, string value) => _entries[key] = new StringTableEntry { Value = value };

        public StringTableEntry GetEntry(string key) => key != null && _entries.TryGetValue(key, out var entry) ? entry : null;
    }
}
