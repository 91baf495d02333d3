/*
 * Chooses the first page after startup. Init runs AuthService's automatic login on the thread
 * pool, then, on the captured UI scheduler, switches to "ShiftsPage" only if the task completed
 * and returned true. A false result, fault or cancellation leads to "LoginPage".
 */
using System.Threading;
using System.Threading.Tasks;
using BRAVIRIA.Services;
using Xamarin.Forms;

namespace BRAVIRIA.ViewModels
{
    public class LoadingViewModel : BaseViewModel
    {
        readonly AuthService authService;
        readonly RoutingService routingService;

        public LoadingViewModel()
        {
            authService = DependencyService.Get<AuthService>();
            routingService = DependencyService.Get<RoutingService>();
        }

        public void Init()
        {
            // Init must be called on the UI thread, so that the captured scheduler runs the
            // navigation there.
            var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
            {
                Task.Run(async () =>
                {
                    return await authService.TryAutomaticLoginAsync(CancellationToken.None);
                }).ContinueWith(async prevTask =>
                {
                    if (prevTask.Status == TaskStatus.RanToCompletion && prevTask.Result == true)
                    {
                        await routingService.SwitchToAsync("ShiftsPage");
                    }
                    else
                    {
                        await routingService.SwitchToAsync("LoginPage");
                    }
                }, uiContext);
            }
        }
    }
}
