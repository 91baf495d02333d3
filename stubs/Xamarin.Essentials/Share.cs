// Stand-in for Xamarin.Essentials' Share: prints the title and the file it would hand to the
// phone's share sheet.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            if (!File.Exists(request.File.FullPath))
                throw new FileNotFoundException(request.File.FullPath);
            Console.WriteLine($"Share: {request.Title}: {request.File.FullPath}");
            return Task.CompletedTask;
        }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public class ShareFile
    {
        public string FullPath { get; }

        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }
    }
}
