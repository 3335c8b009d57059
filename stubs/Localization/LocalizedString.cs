// Stand-in for Unity Localization's LocalizedString (package not available here): reads the selected locale's table.
using System;
using UnityEngine.Localization.Settings;

namespace UnityEngine.Localization
{
    [Serializable]
    public class LocalizedString
    {
        public string TableReference;
        public string TableEntryReference;

        public LocalizedString()
        {
        }

        public LocalizedString(string tableReference, string entryReference)
        {
            TableReference = tableReference;
            TableEntryReference = entryReference;
        }

        public string GetLocalizedString()
        {
            var entry = LocalizationSettings.StringDatabase.GetTable(TableReference, LocalizationSettings.SelectedLocale).GetEntry(TableEntryReference);
            return entry != null ? entry.Value : $"No translation found for '{TableEntryReference}' in {TableReference}";
        }
    }
}
