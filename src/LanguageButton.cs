/*
 * Cycles the selected locale through the available locales, wrapping from the last back to the
 * first.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

public class LanguageButton : MonoBehaviour
{
    private int _currentLocale;

    private void Start()
    {
        // IndexOf returns -1 if the selected locale is not in the list, so Next then selects index
        // 0.
        _currentLocale = LocalizationSettings.AvailableLocales.Locales
            .IndexOf(LocalizationSettings.SelectedLocale);
    }

    public void Next()
    {
        _currentLocale++;

        if (_currentLocale >= LocalizationSettings.AvailableLocales.Locales.Count)
        {
            _currentLocale = 0;
        }

        LocalizationSettings.SelectedLocale = 
            LocalizationSettings.AvailableLocales.Locales[_currentLocale];
    }
}
