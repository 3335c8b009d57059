// Stand-in for Unity Localization's Locale (package not available here): a language by its code.
namespace UnityEngine.Localization
{
    public class Locale : ScriptableObject
    {
        public string Identifier { get; private set; }

        public static Locale CreateLocale(string code)
        {
            var locale = CreateInstance<Locale>();
            locale.Identifier = code;
            locale.name = code;
            return locale;
        }
    }
}
