/*
 * Binds the page to a SwmsViewModel obtained from DependencyService. Tapping a link item pushes a
 * SafetyItemPage built from that item's path and display text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRAVIRIA.ViewModels;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwmsPage : ContentPage
    {
        private readonly SwmsViewModel viewModel;

        public SwmsPage()
        {
            InitializeComponent();
            viewModel = DependencyService.Get<SwmsViewModel>();
            this.BindingContext = viewModel;
        }

        private async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps on items that are not a SwmsLinkItem are ignored.
            if (e.Item is SwmsLinkItem linkItem)
            {
                var detailPage = new SafetyItemPage(linkItem.Path, linkItem.DisplayText);
                await Navigation.PushAsync(detailPage);
            }
        }
    }
}
