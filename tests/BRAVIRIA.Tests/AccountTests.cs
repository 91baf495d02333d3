using System.Linq;
using System.Threading;
using BRAVIRIA.Services;
using BRAVIRIA.ViewModels;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BRAVIRIA.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// The text the view model shows when the service refuses a login; the wrong-password case
        /// waits for exactly this.
        /// </summary>
        const string LoginFailed = "Login Failed. If the problem persists, please contact IT support.";

        [Fact]
        public void StartSignsInOnlyADeviceKeptSignedIn()
        {
            using var portal = new RunningPortal();
            string dataDirectory;
            using (var app = new RunningApp())
            {
                app.WaitForPage("LoginPage");
                // LoadingPage must be printed before LoginPage, so a fresh data directory passes
                // the loading page and lands on login; (.|\n)* lets the match span the lines
                // printed in between.
                Assert.Matches("Shown: LoadingPage(.|\n)*Shown: LoginPage", app.Output.ToString());
                dataDirectory = app.DataDirectory;
                // Marks jsmith as kept signed in for the device id the app holds in Preferences,
                // on the portal side only; the app itself never signed in.
                portal.Store.KeepLoggedIn(portal.User("jsmith"), Preferences.Get("DeviceID", null), true);
            }

            // Restarting on the same data directory keeps that device id, so start-up reaches
            // ShiftsPage with no typing and the portal records exactly one session.
            using (var app = new RunningApp(dataDirectory))
            {
                app.WaitForPage("ShiftsPage");
                Assert.Single(portal.Store.SessionsOf(portal.User("jsmith")));
            }
        }

        [Fact]
        public void SignInChecksFieldsAndLeavesSessionKeptDeviceAndToken()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.WaitForPage("LoginPage");
            var viewModel = DependencyService.Get<LoginViewModel>();

            // A user name of blanks counts as missing, just as an empty one would.
            app.TypeAndTapLogin("  ", "Sunrise#1");
            Assert.Equal("Please enter User Name/Email ID", viewModel.ErrorMessage);
            app.TypeAndTapLogin("jsmith", "");
            Assert.Equal("Please enter Password", viewModel.ErrorMessage);
            // Wrong case in the password is a wrong password: the service refuses it and the view
            // model shows LoginFailed.
            app.TypeAndTapLogin("jsmith", "sunrise#1");
            app.WaitUntil(() => viewModel.ErrorMessage == LoginFailed, "the failed login");
            // The second attempt waits until the wait overlay is hidden again, so it starts from
            // the idle login page.
            app.WaitUntil(() => !app.Activity.ShownPage.FindByName<AbsoluteLayout>("WaitIndicator").IsVisible, "the wait overlay to go");

            // Signing in with the e-mail address reaches the same user as the user name jsmith.
            app.TypeAndTapLogin("jsmith@crew.example", "Sunrise#1");
            app.WaitForPage("ShiftsPage");
            // After success the user name, password and error are all empty.
            Assert.Equal("", viewModel.Username + viewModel.Password + viewModel.ErrorMessage);
            var user = portal.User("jsmith");
            Assert.Single(portal.Store.SessionsOf(user));
            // The login also keeps this device signed in for jsmith at the portal and registers a
            // push token with the fcm-Android: prefix, equal to the one saved in Preferences.
            Assert.Same(user, portal.Store.KeptUser(Preferences.Get("DeviceID", null)));
            Assert.StartsWith("fcm-Android:", user.PushToken);
            Assert.Equal(Preferences.Get("DevicePushNotificationToken", null), user.PushToken);
        }

        [Fact]
        public void ForgotPasswordRecordsResetForKnownUserOnly()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.WaitForPage("LoginPage");
            var viewModel = DependencyService.Get<LoginViewModel>();
            var page = app.Activity.ShownPage;

            app.Run(() => viewModel.SwitchToForgotPasswordCommand.Execute(null));
            Assert.False(viewModel.IsShowingLoginScreen);
            app.Run(() => { page.FindByName<Entry>("Username").Text = ""; page.FindByName<Button>("SendPassword").Command.Execute(null); });
            Assert.Equal("Please enter User Name/Email ID", viewModel.ErrorMessage);

            // Completed on the user name entry sends the request as the SendPassword button does;
            // a known e-mail address counts one reset for mbrown.
            app.Run(() => { page.FindByName<Entry>("Username").Text = "mbrown@crew.example"; page.FindByName<Entry>("Username").SendCompleted(); });
            app.WaitUntil(() => viewModel.ErrorMessage == "Request Sent.", "the sent request");
            Assert.Equal(1, portal.User("mbrown").PasswordResetsSent);

            // An unknown name gets the network-failure message, and the sum over every other user
            // stays 0, so no reset went to anyone.
            app.Run(() => { page.FindByName<Entry>("Username").Text = "nobody"; page.FindByName<Button>("SendPassword").Command.Execute(null); });
            app.WaitUntil(() => viewModel.ErrorMessage == "Request Failed. Please check your network connection.", "the failed request");
            Assert.Equal(0, portal.Store.Users.Where(u => u.UserName != "mbrown").Sum(u => u.PasswordResetsSent));

            // Going back to login clears the message left by the forgot-password screen.
            app.Run(() => viewModel.SwitchToLoginCommand.Execute(null));
            Assert.True(viewModel.IsShowingLoginScreen);
            Assert.Equal("", viewModel.ErrorMessage);
        }

        [Fact]
        public void ChangePasswordChecksFieldsAndReplacesPassword()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.SignIn("tnguyen", "Granite#3");
            app.Run(() => app.Shell.GoToAsync("//ChangePasswordPage"));
            app.WaitForPage("ChangePasswordPage");
            var page = app.Activity.ShownPage;
            var viewModel = (ChangePasswordViewModel)page.BindingContext;

            // ErrorMessage is cleared first so that HasErrorMessage waits for the reply to this
            // request rather than the one before; Completed on ConfirmPassword submits the form.
            string Request(string oldPassword, string newPassword, string confirmPassword)
            {
                app.Run(() =>
                {
                    viewModel.ErrorMessage = "";
                    page.FindByName<Entry>("OldPassword").Text = oldPassword;
                    page.FindByName<Entry>("NewPassword").Text = newPassword;
                    page.FindByName<Entry>("ConfirmPassword").Text = confirmPassword;
                    page.FindByName<Entry>("ConfirmPassword").SendCompleted();
                });
                app.WaitUntil(() => viewModel.HasErrorMessage, "the change password message");
                return viewModel.ErrorMessage;
            }

            // Each missing field is reported in turn (old, new, confirm), and a mismatch of the
            // two new passwords comes after those.
            Assert.Equal("Please enter Old Password.", Request("", "Basalt#4", "Basalt#4"));
            Assert.Equal("Please enter New Password.", Request("Granite#3", "", "Basalt#4"));
            Assert.Equal("Please enter Confirm New Password.", Request("Granite#3", "Basalt#4", ""));
            Assert.Equal("New Passwords do not match.", Request("Granite#3", "Basalt#4", "Basalt#5"));
            // A wrong old password is refused, and the three fields are emptied on failure as well
            // as on success.
            Assert.Equal("Password Change Failed. If the problem persists, please contact IT support.", Request("Granite#9", "Basalt#4", "Basalt#4"));
            Assert.Equal("", viewModel.OldPassword + viewModel.NewPassword + viewModel.ConfirmNewPassword);
            Assert.Equal("Password Changed Successfully.", Request("Granite#3", "Basalt#4", "Basalt#4"));
            Assert.Equal("", viewModel.OldPassword + viewModel.NewPassword + viewModel.ConfirmNewPassword);

            // Logins made straight through AuthService, off the main thread, show that the portal
            // now takes only the new password.
            var authService = DependencyService.Get<AuthService>();
            Assert.False(authService.LoginAsync("tnguyen", "Granite#3", CancellationToken.None).Result);
            Assert.True(authService.LoginAsync("tnguyen", "Basalt#4", CancellationToken.None).Result);
        }

        [Fact]
        public void LogoutEndsSessionAndTheNextStartAsksForSignIn()
        {
            using var portal = new RunningPortal();
            string dataDirectory;
            using (var app = new RunningApp())
            {
                app.SignIn("jsmith", "Sunrise#1");
                // Logout returns to LoginPage; the end of the portal session is awaited on its own
                // rather than assumed when the page shows.
                app.Run(() => ((AppShell)app.Shell).LogoutCommand.Execute(null));
                app.WaitForPage("LoginPage");
                app.WaitUntil(() => portal.Store.SessionsOf(portal.User("jsmith")).Count == 0, "the session to end");
                dataDirectory = app.DataDirectory;
            }

            // A restart on the same data directory stops at LoginPage and opens no session, so
            // logout also dropped the kept device.
            using (var app = new RunningApp(dataDirectory))
            {
                app.WaitForPage("LoginPage");
                Assert.Empty(portal.Store.SessionsOf(portal.User("jsmith")));
            }
        }

        [Fact]
        public void ResumeReloadsShownPageWhenSignedInElseShowsLogin()
        {
            using var portal = new RunningPortal();
            using (var app = new RunningApp())
            {
                app.SignIn("jsmith", "Sunrise#1");
                var user = portal.User("jsmith");
                // RosterLastViewed is the portal's record of a roster fetch; the first value is
                // kept to compare with after resume.
                app.WaitUntil(() => user.RosterLastViewed != null, "the roster to load");
                var firstView = user.RosterLastViewed;

                // Resuming a signed-in app fetches the roster again, giving a later
                // RosterLastViewed, and stays on ShiftsPage.
                app.Run(() => app.Activity.Application.SendResume());
                app.WaitUntil(() => user.RosterLastViewed > firstView, "the roster to reload");
                Assert.Equal("ShiftsPage", app.ShownPageName);
            }

            // A second app with a fresh data directory is not signed in, so resuming it from
            // InductionPage sends it back to LoginPage.
            using (var app = new RunningApp())
            {
                app.WaitForPage("LoginPage");
                app.Run(() => app.Shell.GoToAsync("//InductionPage"));
                app.WaitForPage("InductionPage");
                app.Run(() => app.Activity.Application.SendResume());
                app.WaitForPage("LoginPage");
            }
        }

        [Fact]
        public void NewPushTokenIsStoredWithPrefixAndSentForSignedInUser()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.SignIn("jsmith", "Sunrise#1");
            var user = portal.User("jsmith");

            // SendToken acts as the push service issuing a new token; the app stores it as
            // fcm-Android:tok-42 and sends it for the signed-in user.
            FirebasePushNotificationManager.SendToken("tok-42");
            app.WaitUntil(() => user.PushToken == "fcm-Android:tok-42", "the new token at the service");
            Assert.Equal("fcm-Android:tok-42", Preferences.Get("DevicePushNotificationToken", null));

            // A blank token is stored and sent as an empty string, without the prefix.
            FirebasePushNotificationManager.SendToken(" ");
            app.WaitUntil(() => user.PushToken == "", "the blank token at the service");
            Assert.Equal("", Preferences.Get("DevicePushNotificationToken", null));
        }
    }
}
