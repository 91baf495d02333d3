// Stand-in for Xamarin.Essentials' Launcher: prints the URI it would hand to the phone.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"Launcher: {uri.AbsoluteUri}");
            return Task.CompletedTask;
        }
    }
}
