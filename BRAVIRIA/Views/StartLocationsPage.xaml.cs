using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartLocationsPage : ContentPage
    {
        public StartLocationsPage()
        {
            InitializeComponent();
        }

        public void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Outside links go to the phone; the page stays on Start_Locations.html.
            if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("mailto", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("tel", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception)
                {
                    // No app on the device may handle the link.
                }
                e.Cancel = true;
            }
        }
    }
}
