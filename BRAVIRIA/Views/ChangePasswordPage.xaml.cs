/*
 * Wires the password-change form to a view model obtained from the dependency service. The view
 * model's wait events fade a wait indicator in and out. Pressing return in each password entry
 * moves focus to the next, and the last entry runs the change-password button's command.
 */
using BRAVIRIA.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage {
        private readonly ChangePasswordViewModel viewModel;

        public ChangePasswordPage() {
            InitializeComponent();

            // The view model comes from DependencyService rather than being constructed here, so
            // it must be registered before this page is created.
            viewModel = DependencyService.Get<ChangePasswordViewModel>();
            viewModel.WaitStarted += ViewModel_WaitStarted;
            viewModel.WaitCompleted += ViewModel_WaitCompleted;

            OldPassword.Completed += OldPassword_Completed;
            NewPassword.Completed += NewPassword_Completed;
            ConfirmPassword.Completed += ConfirmPassword_Completed;

            this.BindingContext = viewModel;
        }

        private void ViewModel_WaitStarted(object sender, EventArgs e) {
            // The indicator is made visible before the fade-in starts, so the fade can be seen.
            WaitIndicator.IsVisible = true;
            WaitIndicator.FadeTo(1.0, 250);
        }

        private void ViewModel_WaitCompleted(object sender, EventArgs e) {
            // Visibility is switched off only after the 250 ms fade-out task finishes.
            WaitIndicator.FadeTo(0.0, 250).ContinueWith((prevTask) => { WaitIndicator.IsVisible = false; });
        }

        private void OldPassword_Completed(object sender, EventArgs e) {
            NewPassword.Focus();
        }

        private void NewPassword_Completed(object sender, EventArgs e) {
            ConfirmPassword.Focus();
        }

        private void ConfirmPassword_Completed(object sender, EventArgs e) {
            // Runs the button's command with a null parameter, so pressing return on the last
            // field acts like tapping the button.
            ChangePassword.Command.Execute(null);
        }
    }
}
