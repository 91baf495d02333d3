using System;
using BRAVIRIA.Services;

[assembly: Xamarin.Forms.Dependency(typeof(BRAVIRIA.Droid.DeviceService))]
namespace BRAVIRIA.Droid
{
    /// <summary>
    /// A new identifier each call; BRAVIRIA.Services.DeviceService keeps the first one.
    /// </summary>
    public class DeviceService : IDeviceService
    {
        public string GetDeviceID()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
