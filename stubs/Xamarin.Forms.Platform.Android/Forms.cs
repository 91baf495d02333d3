// Part of the stand-in for Xamarin.Forms' Android platform: what Forms.Init sets up before the app
// is created.
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(FormsAppCompatActivity activity)
        {
            Device.PlatformServices = new PlatformServices(activity.MainLoop);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }
}
