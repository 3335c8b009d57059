// Stand-in for Unity Localization's LocalesProvider (package not available here): the available locales.
using System.Collections.Generic;

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();
    }
}
