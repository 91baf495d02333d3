/*
 * Validates an old/new/confirm password form and submits the change through AuthService without
 * blocking the UI thread. OnChangePasswordClicked checks the three fields in order and stops at
 * the first problem, writing a message to ErrorMessage. Only when all checks pass does it raise
 * WaitStarted and run the request on the thread pool. The continuation returns through the
 * captured UI scheduler, raises WaitCompleted, reports success, refusal or failure through
 * ErrorMessage, and clears all three password fields whatever the outcome.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRAVIRIA.Services;
using Xamarin.Forms;

namespace BRAVIRIA.ViewModels
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        readonly AuthService authService;

        public event EventHandler WaitStarted;
        public event EventHandler WaitCompleted;
        public Command ChangePasswordCommand { get; }

        string oldPassword = string.Empty;
        public string OldPassword
        {
            get => oldPassword;
            set => SetProperty(ref oldPassword, value);
        }

        string newPassword = string.Empty;
        public string NewPassword
        {
            get => newPassword;
            set => SetProperty(ref newPassword, value);
        }

        string confirmNewPassword = string.Empty;
        public string ConfirmNewPassword
        {
            get => confirmNewPassword;
            set => SetProperty(ref confirmNewPassword, value);
        }

        string errorMessage = string.Empty;
        public string ErrorMessage
        {
            get => errorMessage;
            set
            {
                // HasErrorMessage is computed, so its change is raised only when SetProperty
                // reports that the stored text actually changed. Setting the same message twice
                // raises nothing.
                if (SetProperty(ref errorMessage, value))
                {
                    OnPropertyChanged("HasErrorMessage");
                }
            }
        }

        /// <summary>
        /// Whitespace-only text counts as no message. The success text also goes through
        /// ErrorMessage, so this is true after a successful change as well.
        /// </summary>
        public bool HasErrorMessage => !string.IsNullOrWhiteSpace(errorMessage);

        public ChangePasswordViewModel()
        {
            // Resolved once, at construction, from the Xamarin.Forms DependencyService. The
            // service must be registered before this view model is created.
            authService = DependencyService.Get<AuthService>();

            Title = "Change Password";
            ChangePasswordCommand = new Command(OnChangePasswordClicked);
        }

        void OnChangePasswordClicked()
        {
            // Only the first failing check is shown. For example, with both old and new passwords
            // empty, the user sees only "Please enter Old Password.".
            if (string.IsNullOrEmpty(OldPassword))
            {
                ErrorMessage = "Please enter Old Password.";
                return;
            }

            if (string.IsNullOrEmpty(NewPassword))
            {
                ErrorMessage = "Please enter New Password.";
                return;
            }

            if (string.IsNullOrEmpty(ConfirmNewPassword))
            {
                ErrorMessage = "Please enter Confirm New Password.";
                return;
            }

            // Uses plain string equality, which is case-sensitive and ordinal, so "Abc" and "abc"
            // do not match.
            if (NewPassword != ConfirmNewPassword)
            {
                ErrorMessage = "New Passwords do not match.";
                return;
            }

            // Captured on the thread that runs the command, so the continuation below runs on that
            // context and can set bound properties. FromCurrentSynchronizationContext throws if
            // the thread has no synchronization context.
            var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
            {
                // Cleared before the wait so that an earlier message does not stay visible during
                // the request.
                ErrorMessage = string.Empty;
                WaitStarted?.Invoke(this, EventArgs.Empty);

                Task.Run(async () =>
                {
                    return await authService.ChangePasswordAsync(OldPassword, NewPassword, CancellationToken.None);
                }).ContinueWith(prevTask =>
                {
                    // Raised before the result is inspected, so the waiting UI is dismissed on
                    // every outcome, including a faulted or canceled task.
                    WaitCompleted?.Invoke(this, EventArgs.Empty);

                    try
                    {
                        // A faulted or canceled task goes to the else branch. A completed task
                        // that returns false means the service answered but refused the change.
                        if (prevTask.Status == TaskStatus.RanToCompletion)
                        {
                            if (prevTask.Result)
                            {
                                ErrorMessage = "Password Changed Successfully.";
                            }
                            else
                            {
                                ErrorMessage = "Password Change Failed. If the problem persists, please contact IT support.";
                            }
                        }
                        else
                        {
                            ErrorMessage = "Request Failed. Please check your network connection.";
                        }
                    }
                    finally
                    {
                        // In finally, so the entered passwords are wiped even if setting the
                        // message throws. To retry, the user must retype all three fields.
                        OldPassword = string.Empty;
                        NewPassword = string.Empty;
                        ConfirmNewPassword = string.Empty;
                    }
                }, uiContext);
            }
        }
    }
}
