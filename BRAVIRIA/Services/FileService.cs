/*
 * Shares a file bundled in the app package by copying it into the cache folder and handing that
 * copy to the system share sheet. Each call copies into its own new folder, named by a GUID
 * written as 32 hex digits. Sharing the same file twice therefore never overwrites an earlier
 * copy, and these folders are not removed here.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BRAVIRIA.Services
{
    public class FileService
    {
        public async Task ShareResourceFileAsync(string uri)
        {
            // The title defaults to the last path segment, so "docs/guide.pdf" gives "guide.pdf".
            string title = Path.GetFileName(uri);
            await ShareResourceFileAsync(uri, title);
        }

        public async Task ShareResourceFileAsync(string uri, string title)
        {
            string cacheDir = Path.Combine(
                FileSystem.CacheDirectory, Guid.NewGuid().ToString("N"));

            Directory.CreateDirectory(cacheDir);

            string dstPath = Path.Combine(
                cacheDir, Path.GetFileName(uri));

            // Copy file from package to cacheDir.
            using (var dstStream = File.Create(dstPath))
            {
                // Both streams are closed when their using blocks end, before Share runs, so the
                // file handed over is fully written.
                using (var srcStream = await FileSystem
                    .OpenAppPackageFileAsync(uri))
                {
                    await srcStream.CopyToAsync(dstStream);
                }
            }

            // Call share using the file we just copied.
            await Share.RequestAsync(new ShareFileRequest
            {
                Title = title,
                File = new ShareFile(dstPath),
            });
        }
    }
}
