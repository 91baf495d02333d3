// Stand-in for Xamarin.Essentials' Preferences, kept in the app's data folder.
namespace Xamarin.Essentials
{
    public static class Preferences
    {
        public static string Get(string key, string defaultValue) => KeyValueFile.Get("preferences.json", key, defaultValue);

        public static void Set(string key, string value) => KeyValueFile.Set("preferences.json", key, value);
    }
}
