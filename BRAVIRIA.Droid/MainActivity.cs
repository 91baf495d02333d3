/*
 * Starts the app: Main builds the activity, sends Ctrl+C to Finish and runs it, and OnCreate
 * initialises Essentials, Forms and the push manager before LoadApplication creates the App.
 */
using System;
using Plugin.FirebasePushNotification;
using Xamarin.Forms.Platform.Android;

namespace BRAVIRIA.Droid
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate()
        {
            base.OnCreate();

            Xamarin.Essentials.Platform.Init(this);
            global::Xamarin.Forms.Forms.Init(this);
            FirebasePushNotificationManager.Initialize(true);

            LoadApplication(new App());
        }

        static void Main()
        {
            var activity = new MainActivity();
            Console.CancelKeyPress += (sender, e) =>
            {
                // Cancelling stops the process from being killed, so the run ends through Finish
                // instead.
                e.Cancel = true;
                activity.Finish();
            };
            activity.Run();
        }
    }
}
