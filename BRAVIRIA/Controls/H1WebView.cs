using Xamarin.Forms;

namespace BRAVIRIA.Controls
{
    /// <summary>
    /// A WebView that shows a file of the app package, named by HtmlUri relative to the package's
    /// assets.
    /// </summary>
    public class H1WebView : WebView
    {
        const string kAppPackageURL = "file:///android_asset/";

        public static readonly BindableProperty HtmlUriProperty =
            BindableProperty.Create(nameof(HtmlUri), typeof(string), typeof(H1WebView), null,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((H1WebView)bindable).Source = new UrlWebViewSource { Url = kAppPackageURL + newValue });

        public string HtmlUri
        {
            get => (string)GetValue(HtmlUriProperty);
            set => SetValue(HtmlUriProperty, value);
        }
    }
}
