// Stand-in for Unity Localization's StringTableEntry (package not available here): one translated string.
namespace UnityEngine.Localization.Tables
{
    public class StringTableEntry
    {
        public string Value { get; set; }

        public string GetLocalizedString() => Value;
    }
}
