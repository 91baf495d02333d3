/*
 * Intercepts navigation in this page's web view and hands http, https, mailto and tel links to the
 * device's default handler instead of loading them in place.
 */
using BRAVIRIA.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InductionPage : ContentPage
    {
        public InductionPage()
        {
            InitializeComponent();
        }

        public void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // The "http" prefix also matches "https"; links with any other scheme keep loading
            // inside the web view.
            if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("mailto", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("tel", StringComparison.OrdinalIgnoreCase))
            {
                // Launch into external browser...
                try
                {
                    Xamarin.Essentials.Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception)
                {
                    // Don't care if this fails...
                }
                // This runs even when launching failed, so such links never open inside the web
                // view.
                e.Cancel = true;
            }
        }
    }
}
