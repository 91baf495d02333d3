/*
 * Page holding a fixed PDF name that OnSharedClicked passes to a DependencyService-resolved
 * FileService for sharing.
 */
using BRAVIRIA.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FurnitureStockBrochurePage : ContentPage
    {
        public string FileUri => "Furniture_Stock_Brochure.pdf";
        public FurnitureStockBrochurePage()
        {
            // Assigned first so bindings created by InitializeComponent find FileUri on this page.
            BindingContext = this;
            InitializeComponent();
        }

        public async void OnSharedClicked(object sender, EventArgs e)
        {
            await DependencyService.Get<FileService>().ShareResourceFileAsync(FileUri);
        }
    }
}
