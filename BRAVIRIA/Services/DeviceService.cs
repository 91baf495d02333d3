/*
 * Keeps the device id and push notification token in app preferences. The id is created lazily: a
 * read that finds no stored value asks the platform IDeviceService for one and saves it, so later
 * reads return the same id. A blank id from the platform is saved as well, and the next read then
 * asks the platform again.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BRAVIRIA.Services
{
    public class DeviceService
    {
        private const string kDeviceID = "DeviceID";
        private const string kDevicePushNotificationToken = "DevicePushNotificationToken";

        public string DeviceID
        {
            get
            {
                string deviceID = Preferences.Get(kDeviceID, null);
                if (!string.IsNullOrWhiteSpace(deviceID))
                {
                    return deviceID;
                }
                else
                {
                    deviceID = DependencyService.Get<IDeviceService>().GetDeviceID();
                    DeviceID = deviceID;
                    return deviceID;
                }
            }

            internal set
            {
                Preferences.Set(kDeviceID, value);
            }
        }

        public string DevicePushNotificationToken
        {
            // Gives an empty string, not null, when no token has been saved.
            get => Preferences.Get(kDevicePushNotificationToken, string.Empty); 
            
            internal set => Preferences.Set(kDevicePushNotificationToken, value);
        }
    }
}
