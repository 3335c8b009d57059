// Stand-in for Unity Localization's LocalizedStringDatabase (package not available here): tables by name and locale.
using System.Collections.Generic;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization.Settings
{
    public class LocalizedStringDatabase
    {
        private readonly Dictionary<(string, Locale), StringTable> _tables = new Dictionary<(string, Locale), StringTable>();

        public StringTable GetTable(string tableName, Locale locale)
        {
            if (!_tables.TryGetValue((tableName, locale), out var table))
                _tables[(tableName, locale)] = table = new StringTable();
            return table;
        }
    }
}
