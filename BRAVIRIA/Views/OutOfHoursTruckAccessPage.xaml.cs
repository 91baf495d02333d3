/*
 * Shows a page tied to the out-of-hours truck access PDF and shares that file through the platform
 * FileService on request.
 */
using System;
using BRAVIRIA.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutOfHoursTruckAccessPage : ContentPage
    {
        public string FileUri => "Out_Of_Hours_Truck_Access.pdf";
        public OutOfHoursTruckAccessPage()
        {
            // Assigned before InitializeComponent so XAML bindings to FileUri resolve against this
            // page.
            BindingContext = this;
            InitializeComponent();
        }
        public async void OnSharedClicked(object sender, EventArgs e)
        {
            await DependencyService.Get<FileService>().ShareResourceFileAsync(FileUri);
        }
    }
}
