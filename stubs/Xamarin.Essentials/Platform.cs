// Stand-in for Xamarin.Essentials' Platform: the head hands it the app it starts, as an Android
// head hands it its activity.
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        internal static Assembly AppAssembly { get; private set; } = Assembly.GetEntryAssembly();

        /// <summary>
        /// The app is the assembly of the activity given; its name and version are the package's.
        /// </summary>
        public static void Init(object activity)
        {
            AppAssembly = activity.GetType().Assembly;
            if (FileSystem.AppDataDirectory == null)
            {
                FileSystem.AppDataDirectory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                    AppAssembly.GetName().Name);
            }
        }
    }
}
