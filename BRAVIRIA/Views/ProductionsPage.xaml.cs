/*
 * Builds a page that adds one button per link item to a layout. Every button shares one command,
 * and its item is passed as the command parameter, so tapping it opens that item's path through
 * the Xamarin.Essentials launcher.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductionsPage : ContentPage
    {
        public ICommand OpenInBrowserCommand { get; }

        public ProductionsPage()
        {
            InitializeComponent();

            // The command is assigned before the loop below, because each button copies the
            // property's current value into its Command.
            OpenInBrowserCommand = new Command(o =>
            {
                ProductionsLinkItem item = o as ProductionsLinkItem;
                // A parameter that is null or not a link item is ignored.
                if (item != null)
                {
                    // Path must be an absolute URI string, or the Uri constructor throws.
                    Launcher.OpenAsync(new Uri(item.Path));
                }
            });

            var productionsLinkItems = new[]
            {
                new ProductionsLinkItem(
                    "https://qr.rentals.example/Productions",
                    "General Information")
            };
            foreach (var productionsLinkItem in productionsLinkItems)
            {
                // Each button carries its own item as CommandParameter, which lets the single
                // command handle every link.
                ItemsLayout.Children.Add(new Button
                {
                    Style = OpenInBrowserStyle,
                    Text = productionsLinkItem.DisplayText,
                    Command = OpenInBrowserCommand,
                    CommandParameter = productionsLinkItem
                });
            }
        }
    }

    /// <summary>
    /// Immutable pair of a target address and the caption shown on its button.
    /// </summary>
    public class ProductionsLinkItem
    {
        public string Path { get; }
        public string DisplayText { get; }

        public ProductionsLinkItem(string path, string displayText)
        {
            Path = path;
            DisplayText = displayText;
        }
    }
}
