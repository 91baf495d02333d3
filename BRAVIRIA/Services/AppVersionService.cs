/*
 * Exposes the running app's version prefixed with "v", so version 1.4 reads "v1.4".
 */
using Xamarin.Essentials;

namespace BRAVIRIA.Services
{
    public class AppVersionService
    {
        public string AppVersion => $"v{VersionTracking.CurrentVersion}";
    }
}
