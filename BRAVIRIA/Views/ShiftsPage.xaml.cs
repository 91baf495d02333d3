/*
 * Shows the shift list, bound to a view model taken from the dependency service, and starts a list
 * refresh on the main thread whenever the page appears or the app resumes. The refresh handler
 * runs the view model's refresh on a background task, then, back on the UI context, stops the
 * spinner and shows a footer message only when there are no shifts. A separate handler offers an
 * action sheet of offices and opens the chosen tel: URI.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BRAVIRIA.ViewModels;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShiftsPage : ContentPage, IApplicationLifecycle
    {
        readonly ShiftsViewModel viewModel;

        public ShiftsPage()
        {
            InitializeComponent();

            viewModel = DependencyService.Get<ShiftsViewModel>();

            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Device.BeginInvokeOnMainThread(() => ShiftListView.BeginRefresh());
        }

        public void OnResume()
        {
            Device.BeginInvokeOnMainThread(() => ShiftListView.BeginRefresh());
        }

        void OnRefreshing(object sender, EventArgs e)
        {
            // Captured here on the UI thread so the continuation below can touch the list; inside
            // Task.Run there would be no UI context to capture.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // The continuation runs whether the refresh succeeds, faults or is cancelled, so the
            // spinner always stops and the footer is always updated.
            Task.Run(async () => await viewModel.RefreshAsync(CancellationToken.None)).ContinueWith(
                (prevTask) =>
                {
                    ShiftListView.EndRefresh();

                    if (viewModel.HasShiftItems)
                        ShiftListView.Footer = null;
                    else
                        ShiftListView.Footer = "No shifts are scheduled.\nPlease check again later.";
                },
                scheduler
            );
        }

        async void OnCallTheOfficeClick(object sender, EventArgs e)
        {
            var callOptions = new Dictionary<string, string>
            {
                { "West Depot Operations", "tel:0355500001" },
                { "East Depot Operations", "tel:0355500002" },
                { "Productions Melbourne", "tel:0355500003" },
                { "Custom Builds", "tel:0355500004" },
                { "Operations Sydney", "tel:0255500001" },
                { "Productions Sydney", "tel:0255500001" }
            };

            var action = await DisplayActionSheet("Call the office", "Cancel", null, "West Depot Operations", "East Depot Operations", "Productions Melbourne", "Custom Builds", "Operations Sydney", "Productions Sydney");

            // A dismissed sheet gives null, and the Cancel button's text is not a key, so either
            // case does nothing.
            if (action != null && callOptions.TryGetValue(action, out var url))
            {
                try
                {
                    // Any failure to launch the dialer is swallowed, so the page stays usable.
                    await Launcher.OpenAsync(new Uri(url));
                }
                catch (Exception)
                {
                    // Nothing can be done
                }
            }
        }
    }
}
