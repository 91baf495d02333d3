/*
 * Shows a page for one safety item, built from a given resource location and title, and lets the
 * user share that resource through the platform file service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRAVIRIA.Controls;
using BRAVIRIA.Services;

namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyItemPage : ContentPage
    {
        public string Uri { get; }

        public SafetyItemPage(string uri, string title)
        {
            Title = title;
            this.Uri = uri;
            // The page is its own binding context, so bindings in its markup resolve against its
            // properties.
            this.BindingContext = this;
            InitializeComponent();
        }

        public async void OnSharedClicked(object sender, EventArgs e)
        {
            await DependencyService.Get<FileService>().ShareResourceFileAsync(Uri);
        }
    }
}
