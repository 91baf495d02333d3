using Xamarin.Forms;
using System.Threading.Tasks;

namespace BRAVIRIA.Services
{
    /// <summary>
    /// Represents a service that manages navigation around the app via Shell.
    /// </summary>
    public class RoutingService
    {
        /// <summary>
        /// Switches to the new route/page and don't retain existing in back stack.
        /// </summary>
        /// <param name="route">New route to switch to.</param>
        public async Task SwitchToAsync(string route)
        {
            // The "//" prefix makes the route absolute, replacing the navigation stack.
            await Shell.Current.GoToAsync($"//{route}");
        }
        /// <summary>
        /// Navigates to the new route/page and keeps previous pages in back stack.
        /// </summary>
        /// <param name="route">New route to navigate to.</param>
        public async Task NavigateToAsync(string route)
        {
            // A relative route is pushed on top of the current stack.
            await Shell.Current.GoToAsync(route);
        }
    }
}
