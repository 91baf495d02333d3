/*
 * Shows a page tied to one bundled PDF and shares that file through the platform FileService on
 * request.
 */
using System;
using BRAVIRIA.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarqueeSpecsPage : ContentPage
    {
        public string FileUri => "Structure_Mark_Out_Card.pdf";
        public MarqueeSpecsPage()
        {
            // Set before InitializeComponent so bindings in the XAML resolve FileUri against the
            // page itself.
            BindingContext = this;
            InitializeComponent();
        }
        public async void OnSharedClicked(object sender, EventArgs e)
        {
            await DependencyService.Get<FileService>().ShareResourceFileAsync(FileUri);
        }
    }
}
