/*
 * Hosts a WebView and hands web, mail and phone links to the device's default apps instead of
 * loading them inside the view.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeetingRoomPage : ContentPage
    {
        public MeetingRoomPage()
        {
            InitializeComponent();
        }
		public void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // These are case-insensitive prefix checks, so https also matches, and any other
            // scheme keeps loading in the WebView.
            if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("mailto", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("tel", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception)
                {
                    // An unexpected error occured. No browser may be installed on the device.
                }

                // Cancelled even when launching failed, so the WebView never navigates to these
                // links itself.
                e.Cancel = true;
            }
        }
    }
}
