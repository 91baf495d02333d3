// Stand-in for Xamarin.Essentials' VersionTracking: the version of the running app.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion =>
            Platform.AppAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
            ?? Platform.AppAssembly.GetName().Version.ToString();
    }
}
