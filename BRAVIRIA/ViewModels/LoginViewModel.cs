/*
 * Backs a screen that toggles between a login form and a forgot-password form.
 * IsShowingLoginScreen selects which form is shown, and Username is shared by both. OnLoginClicked
 * and OnForgotPasswordClicked validate input, raise WaitStarted and call AuthService on the thread
 * pool. They then return to the captured UI scheduler, raise WaitCompleted and write the outcome
 * to ErrorMessage. A successful login clears the form and switches to "ShiftsPage" through
 * RoutingService.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRAVIRIA.Services;
using Xamarin.Forms;

namespace BRAVIRIA.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        readonly AppVersionService appVersionService;
        readonly AuthService authService;
        readonly RoutingService routingService;

        public event EventHandler WaitStarted;
        public event EventHandler WaitCompleted;
        public Command LoginCommand { get; }
        public Command ForgotPasswordCommand { get; }
        public Command SwitchToLoginCommand { get; }
        public Command SwitchToForgotPasswordCommand { get; }

        string username = string.Empty;
        public string Username
        {
            get => username;
            set
            {
                // HasUsername derives from Username, so its change is raised only when the stored
                // value changes.
                if (SetProperty(ref username, value))
                {
                    OnPropertyChanged("HasUsername");
                }
            }
        }

        /// <summary>
        /// Whitespace-only names count as missing, matching the check in both command handlers.
        /// </summary>
        public bool HasUsername => !string.IsNullOrWhiteSpace(Username);

        string password = string.Empty;
        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }

        /// <summary>
        /// Starts as true, so the login form is shown first.
        /// </summary>
        bool isShowingLoginScreen = true;
        public bool IsShowingLoginScreen
        {
            get => isShowingLoginScreen;
            set => SetProperty(ref isShowingLoginScreen, value);
        }

        string errorMessage = string.Empty;
        public string ErrorMessage
        {
            get => errorMessage;
            set
            {
                if (SetProperty(ref errorMessage, value))
                {
                    OnPropertyChanged("HasErrorMessage");
                }
            }
        }

        public bool HasErrorMessage => !string.IsNullOrWhiteSpace(errorMessage);

        /// <summary>
        /// Read from the service on every get. No change notification is raised for it.
        /// </summary>
        public string AppVersion => appVersionService.AppVersion;

        public LoginViewModel()
        {
            // All three services are resolved once from DependencyService at construction and must
            // already be registered.
            appVersionService = DependencyService.Get<AppVersionService>();
            authService = DependencyService.Get<AuthService>();
            routingService = DependencyService.Get<RoutingService>();

            LoginCommand = new Command(OnLoginClicked);
            ForgotPasswordCommand = new Command(OnForgotPasswordClicked);
            SwitchToLoginCommand = new Command(OnSwitchToLoginClicked);
            SwitchToForgotPasswordCommand = new Command(OnSwitchToForgotPasswordClicked);
        }

        void OnLoginClicked()
        {
            // Username gets a whitespace test but Password only an empty test, so a password made
            // of spaces is passed to the service.
            if (string.IsNullOrWhiteSpace(Username))
            {
                ErrorMessage = "Please enter User Name/Email ID";
                return;
            }

            if (string.IsNullOrEmpty(Password))
            {
                ErrorMessage = "Please enter Password";
                return;
            }

            // Captured on the command's thread so the continuation can update bound properties and
            // navigate. This requires a current synchronization context.
            var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
            {
                // Unlike the forgot-password path, this path leaves an earlier message in place
                // during the wait and replaces it only when the result arrives.
                WaitStarted?.Invoke(this, EventArgs.Empty);

                Task.Run(async () =>
                {
                    return await authService.LoginAsync(Username, Password, CancellationToken.None);
                }).ContinueWith(async prevTask =>
                {
                    WaitCompleted?.Invoke(this, EventArgs.Empty);
                    // Faulted, canceled and false results all produce the same message.
                    if (prevTask.Status == TaskStatus.RanToCompletion && prevTask.Result == true)
                    {
                        // Cleared before navigating, so the form is empty if the user comes back
                        // to this page.
                        Username = string.Empty;
                        Password = string.Empty;
                        ErrorMessage = string.Empty;

                        // The async lambda makes ContinueWith return a nested task that is not
                        // kept, so nothing waits for this switch to finish.
                        await routingService.SwitchToAsync("ShiftsPage");
                    }
                    else
                    {
                        ErrorMessage = "Login Failed. If the problem persists, please contact IT support.";
                    }
                }, uiContext);
            }
        }

        void OnForgotPasswordClicked()
        {
            // Only the username is needed here; the password field is not read.
            if (string.IsNullOrWhiteSpace(Username))
            {
                ErrorMessage = "Please enter User Name/Email ID";
                return;
            }

            var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
            {
                ErrorMessage = string.Empty;
                WaitStarted?.Invoke(this, EventArgs.Empty);

                Task.Run(async () =>
                {
                    return await authService.ForgotPasswordAsync(Username, CancellationToken.None);
                }).ContinueWith(prevTask =>
                {
                    WaitCompleted?.Invoke(this, EventArgs.Empty);
                    // "Request Sent." is also written through ErrorMessage, so HasErrorMessage is
                    // true on success too.
                    if (prevTask.Status == TaskStatus.RanToCompletion && prevTask.Result == true)
                    {
                        ErrorMessage = "Request Sent.";
                    }
                    else
                    {
                        ErrorMessage = "Request Failed. Please check your network connection.";
                    }
                }, uiContext);
            }
        }

        void OnSwitchToLoginClicked()
        {
            // Clearing the message first stops text from one form from appearing on the other. The
            // same applies when switching the other way.
            ErrorMessage = string.Empty;
            IsShowingLoginScreen = true;
        }

        void OnSwitchToForgotPasswordClicked()
        {
            ErrorMessage = string.Empty;
            IsShowingLoginScreen = false;
        }
    }
}
