using UnityEngine;

public class LanguageButton : MonoBehaviour
{
    private int _currentLocale;

    private void Start()
    {
        // Starts from the selected locale's position. IndexOf gives -1 if it is absent, so Next
        // then picks index 0.
        _currentLocale = UnityEngine.Localization.Settings.LocalizationSettings.AvailableLocales.Locales
            .IndexOf(UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale);
    }

    public void Next()
    {
        _currentLocale++;

        // Wraps past the last locale back to the first.
        if (_currentLocale >= UnityEngine.Localization.Settings.LocalizationSettings.AvailableLocales.Locales.Count)
        {
            _currentLocale = 0;
        }

        UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale = 
            UnityEngine.Localization.Settings.LocalizationSettings.AvailableLocales.Locales[_currentLocale];
    }
}
