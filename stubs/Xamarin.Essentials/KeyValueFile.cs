// Part of the Xamarin.Essentials stand-in: the string values that Preferences and SecureStorage
// keep, in one JSON file each in the app's data folder, so that they survive a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    static class KeyValueFile
    {
        static readonly object fileLock = new object();

        public static string Get(string fileName, string key, string defaultValue)
        {
            lock (fileLock)
            {
                return Read(fileName).TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public static void Set(string fileName, string key, string value)
        {
            lock (fileLock)
            {
                var values = Read(fileName);
                values[key] = value;
                Directory.CreateDirectory(FileSystem.AppDataDirectory);
                File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, fileName), JsonConvert.SerializeObject(values));
            }
        }

        static Dictionary<string, string> Read(string fileName)
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, fileName);
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }
    }
}
