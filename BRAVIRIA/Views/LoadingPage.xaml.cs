/*
 * Fetches a LoadingViewModel from the DependencyService when constructed and calls its Init each
 * time the page appears.
 */
using BRAVIRIA.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentPage
    {
        #region private variables
        private readonly LoadingViewModel viewModel;
        #endregion

        #region constructors
        public LoadingPage()
        {
            InitializeComponent();

            // LoadingViewModel must be registered with DependencyService before this page is
            // built, because OnAppearing calls Init on it.
            viewModel = DependencyService.Get<LoadingViewModel>();
        }
        #endregion

        #region override event functions
        protected override void OnAppearing()
        {
            base.OnAppearing();

            viewModel.Init();
        }
        #endregion
    }
}
