/*
 * Xamarin.Forms application root that registers view models and services with DependencyService,
 * sets the shell as the main page and subscribes to Firebase push notification events. On resume
 * it tries an automatic login, then either lets the current page resume or routes to the login
 * page. A refreshed push token is stored on the device service with a platform prefix and then
 * sent through the auth service. Received notifications can set the app badge, and opening a
 * notification routes to the loading page. Each handler looks up its services through
 * DependencyService when it runs.
 */
using BRAVIRIA.Services;
using BRAVIRIA.ViewModels;
using Plugin.FirebasePushNotification;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace BRAVIRIA
{
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            InitializeComponent();

            // These registrations run before MainPage is created and before any push handler is
            // subscribed, so later DependencyService.Get calls for these types can resolve.
            DependencyService.Register<ViewModels.ChangePasswordViewModel>();
            DependencyService.Register<ViewModels.LoadingViewModel>();
            DependencyService.Register<ViewModels.LoginViewModel>();
            DependencyService.Register<ViewModels.SafetyViewModel>();
            DependencyService.Register<ViewModels.ShiftsViewModel>();
            DependencyService.Register<ViewModels.SwmsViewModel>();
            DependencyService.Register<Services.AppVersionService>();
            DependencyService.Register<Services.AuthService>();
            DependencyService.Register<Services.DeviceService>();
            DependencyService.Register<Services.FileService>();
            DependencyService.Register<Services.HttpService>();
            DependencyService.Register<Services.RoutingService>();
            DependencyService.Register<Services.ShiftService>();

            MainPage = new AppShell();

            CrossFirebasePushNotification.Current.OnTokenRefresh += Current_OnTokenRefresh;
            CrossFirebasePushNotification.Current.OnNotificationReceived += Current_OnNotificationReceived;
            CrossFirebasePushNotification.Current.OnNotificationOpened += Current_OnNotificationOpened;
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected async override void OnResume()
        {
            var authService = DependencyService.Get<Services.AuthService>();
            // No cancellation token is supplied, so the login attempt runs until it finishes.
            var automaticLoginSuccessful = await authService.TryAutomaticLoginAsync(System.Threading.CancellationToken.None);
            if (automaticLoginSuccessful == true)
            {
                // Only pages that implement IApplicationLifecycle are told to resume; any other
                // page is left as it is.
                var resumable = Xamarin.Forms.Shell.Current.CurrentPage as IApplicationLifecycle;
                if (resumable != null)
                {
                    resumable.OnResume();
                }
            }
            else
            {
                var routingService = DependencyService.Get<RoutingService>();
                await routingService.SwitchToAsync("LoginPage");
            }
        }

        async void Current_OnTokenRefresh(object source, FirebasePushNotificationTokenEventArgs e)
        {
            var deviceService = DependencyService.Get<Services.DeviceService>();
            // A null, empty or whitespace token clears the stored token instead of storing a bare
            // prefix; in both cases the update is still sent.
            if (string.IsNullOrWhiteSpace(e.Token))
            {
                deviceService.DevicePushNotificationToken = string.Empty;
            }
            else
            {
                // For example, on Android with token "abc" this stores "fcm-Android:abc".
                deviceService.DevicePushNotificationToken = $"fcm-{Device.RuntimePlatform}:{e.Token}";
            }
            var authService = DependencyService.Get<Services.AuthService>();
            await authService.UpdateDevicePushNotificationTokenAsync(System.Threading.CancellationToken.None);
        }

        void Current_OnNotificationReceived(object source, FirebasePushNotificationDataEventArgs e)
        {
            object badge;
            // The badge may arrive as an int or as a numeric string: "5" sets the badge to 5,
            // while an unparsable string or any other type leaves the badge unchanged.
            if (e.Data.TryGetValue("badge", out badge))
            {
                int? badgeValue = null;
                int number;
                if (badge is int)
                {
                    badgeValue = (int)badge;
                }
                else if (badge is string b && int.TryParse(b, out number))
                {
                    badgeValue = number;
                }
                if (badgeValue != null)
                {
                    var badgeService = DependencyService.Get<Services.IBadgeService>();
                    badgeService.SetBadgeNumber(badgeValue.Value);
                }
            }
        }

        async void Current_OnNotificationOpened(object source, FirebasePushNotificationResponseEventArgs e)
        {
            // The notification's content is ignored; every opened notification leads to the
            // loading page.
            var routingService = DependencyService.Get<RoutingService>();
            await routingService.SwitchToAsync("LoadingPage");
        }
    }
}
