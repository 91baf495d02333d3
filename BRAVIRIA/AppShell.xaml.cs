/*
 * Sets up the app's Shell navigation: registers string routes for the secondary pages, exposes the
 * app version and a logout command, and acts as its own binding context so its XAML can bind to
 * those members. Logging out runs the auth service's logout first, then switches to the login
 * route.
 */
using System;
using System.Windows.Input;
using BRAVIRIA.Services;
using Xamarin.Forms;

namespace BRAVIRIA
{
    public partial class AppShell : Shell
    {
        public ICommand LogoutCommand { get; }

        public string AppVersion
        {
            get
            {
                // The service is resolved again on every read, so it must be registered before any
                // binding evaluates this property.
                return DependencyService.Get<AppVersionService>().AppVersion;
            }
        }

        public AppShell()
        {
            InitializeComponent();

            // Route names are plain strings, so navigation calls elsewhere must match these exact
            // spellings, such as "LoginPage" in the logout handler.
            Routing.RegisterRoute("ChangePasswordPage", typeof(BRAVIRIA.Views.ChangePasswordPage));
            Routing.RegisterRoute("FormsPage", typeof(BRAVIRIA.Views.FormsPage));
            Routing.RegisterRoute("InductionPage", typeof(BRAVIRIA.Views.InductionPage));
            Routing.RegisterRoute("LoginPage", typeof(BRAVIRIA.Views.LoginPage));
            Routing.RegisterRoute("MarqueeSpecsPage", typeof(BRAVIRIA.Views.MarqueeSpecsPage));
            Routing.RegisterRoute("FurnitureStockBrochurePage", typeof(BRAVIRIA.Views.FurnitureStockBrochurePage));
            Routing.RegisterRoute("SafetyPage", typeof(BRAVIRIA.Views.SafetyPage));
            Routing.RegisterRoute("ShiftsPage", typeof(BRAVIRIA.Views.ShiftsPage));
            Routing.RegisterRoute("SwmsPage", typeof(BRAVIRIA.Views.SwmsPage));
            Routing.RegisterRoute("EmployeeAssistanceProgramPage", typeof(BRAVIRIA.Views.EmployeeAssistanceProgramPage));
            Routing.RegisterRoute("MeetingRoomPage", typeof(BRAVIRIA.Views.MeetingRoomPage));
            Routing.RegisterRoute("OutOfHoursTruckAccessPage", typeof(BRAVIRIA.Views.OutOfHoursTruckAccessPage));

            LogoutCommand = new Command(OnLogoutClicked);

            // LogoutCommand raises no change notification, so it is assigned before the binding
            // context is set.
            BindingContext = this;
        }

        private async void OnLogoutClicked()
        {
            // Passing CancellationToken.None means this logout cannot be cancelled, and the switch
            // below waits until it finishes.
            await DependencyService.Get<AuthService>().LogoutAsync(System.Threading.CancellationToken.None);

            await DependencyService.Get<RoutingService>().SwitchToAsync("LoginPage");
        }
    }
}
