// Stand-in for Unity Localization's LocalizationSettings (package not available here): locales, selection, tables.
namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        private static Locale _selectedLocale;

        static LocalizationSettings()
        {
            Engine.Resetting += () =>
            {
                AvailableLocales = new LocalesProvider();
                StringDatabase = new LocalizedStringDatabase();
                _selectedLocale = null;
            };
        }

        public static LocalesProvider AvailableLocales { get; private set; } = new LocalesProvider();
        public static LocalizedStringDatabase StringDatabase { get; private set; } = new LocalizedStringDatabase();

        public static Locale SelectedLocale
        {
            get => _selectedLocale == null && AvailableLocales.Locales.Count > 0 ? AvailableLocales.Locales[0] : _selectedLocale;
            set => _selectedLocale = value;
        }
    }
}
