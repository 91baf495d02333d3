// Stand-in for Xamarin.Essentials' SecureStorage, kept in the app's data folder; this machine has
// no key store, so the values are not encrypted.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        public static Task<string> GetAsync(string key) => Task.FromResult(KeyValueFile.Get("securestorage.json", key, null));

        public static Task SetAsync(string key, string value)
        {
            KeyValueFile.Set("securestorage.json", key, value);
            return Task.CompletedTask;
        }
    }
}
