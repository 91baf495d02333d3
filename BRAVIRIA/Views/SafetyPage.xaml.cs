/*
 * Shows a list bound to a view model fetched from the DependencyService; tapping an entry opens a
 * detail page built from that entry's path and display text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRAVIRIA.ViewModels;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyPage : ContentPage
    {
        private readonly SafetyViewModel viewModel;

        public SafetyPage()
        {
            InitializeComponent();
            viewModel = DependencyService.Get<SafetyViewModel>();
            this.BindingContext = viewModel;
        }

        private async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Tapped items of any other type are ignored and nothing is pushed.
            if (e.Item is SafetyLinkItem linkItem)
            {
                var detailPage = new SafetyItemPage(linkItem.Path, linkItem.DisplayText);
                await Navigation.PushAsync(detailPage);
            }
        }
    }
}
