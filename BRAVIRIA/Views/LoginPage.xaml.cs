/*
 * Login page that resolves its view model from the DependencyService, binds to it, and fades a
 * wait indicator in and out when the view model raises its wait events. Pressing return in the
 * username field either moves focus to the password field or runs the send-password command,
 * depending on the view model's IsShowingLoginScreen flag. Pressing return in the password field
 * runs the login command.
 */
using Plugin.FirebasePushNotification;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using BRAVIRIA.Services;

using BRAVIRIA.ViewModels ;
namespace BRAVIRIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        readonly LoginViewModel viewModel;

        public LoginPage()
        {
            InitializeComponent();
          
            // LoginViewModel must be registered with DependencyService before this page is built,
            // because the event hookups below use it at once.
            viewModel = DependencyService.Get<LoginViewModel>() ;
            viewModel.WaitStarted += ViewModel_WaitStarted;
            viewModel.WaitCompleted += ViewModel_WaitCompleted;
            Username.Completed += Username_Completed;
            Password.Completed += Password_Completed;

            this.BindingContext = viewModel ;
          
        }

   
    
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears the badge count each time the page appears.
            DependencyService.Get<IBadgeService>().ClearBadgeNumber();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the user cannot leave this page
            // that way.
            return true ;
        }

        private void ViewModel_WaitStarted(object sender, EventArgs e)
        {
            this.WaitIndicator.IsVisible = true;
            // The indicator is made visible first so the 250 ms fade-in can be seen.
            this.WaitIndicator.FadeTo(1, 250);
        
        }

        private void ViewModel_WaitCompleted(object sender, EventArgs e)
        {
            // Visibility is turned off only after the fade-out finishes, so the indicator fades
            // out instead of vanishing at once.
            this.WaitIndicator.FadeTo(0, 250).ContinueWith(prevTask => { this.WaitIndicator.IsVisible = false; });
           
        }

        private void Username_Completed(object sender, EventArgs e)
        {
          
            if (viewModel.IsShowingLoginScreen)
            {
                Password.Focus();
            }
            else
            {
                // When the login fields are not shown, return in the username field sends the
                // password request instead.
                SendPassword.Command.Execute(null);
            }
        }

        private void Password_Completed(object sender, EventArgs e)
        {
            Login.Command.Execute(null);
        }


    }
}
