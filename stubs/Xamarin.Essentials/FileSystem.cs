// Stand-in for Xamarin.Essentials' FileSystem. The app package is the Assets folder beside the
// running program; the app's data folder is on this machine and may be set, by a test for one.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory { get; set; }

        public static string CacheDirectory
        {
            get
            {
                var cacheDirectory = Path.Combine(AppDataDirectory, "cache");
                Directory.CreateDirectory(cacheDirectory);
                return cacheDirectory;
            }
        }

        /// <summary>
        /// Throws FileNotFoundException when the package holds no such file.
        /// </summary>
        public static Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Assets", filename);
            return Task.FromResult<Stream>(File.OpenRead(path));
        }
    }
}
