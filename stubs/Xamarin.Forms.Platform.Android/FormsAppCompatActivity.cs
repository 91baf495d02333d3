// Part of the stand-in for Xamarin.Forms' Android platform: the activity that hosts the app. It
// draws nothing: it "shows" pages by creating them and telling them they appear and disappear, as
// a renderer does, and prints one line for each page shown and each action sheet opened.
using System;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity
    {
        public MainLoop MainLoop { get; } = new MainLoop();

        public Application Application { get; private set; }

        /// <summary>The page on the screen.</summary>
        public Page ShownPage { get; private set; }

        /// <summary>The last action sheet opened; SetResult answers it as a tap would.</summary>
        public ActionSheetArguments ActionSheet { get; private set; }

        protected virtual void OnCreate()
        {
        }

        /// <summary>Starts the activity on the calling thread, its main thread, and runs it until Finish.</summary>
        public void Run()
        {
            MainLoop.Post(_ => OnCreate(), null);
            MainLoop.Run();
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        public void Finish() => MainLoop.Quit();

        protected void LoadApplication(Application application)
        {
            Application = application;
            Application.Current = application;
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, OnActionSheet);
            application.SendStart();
            MainLoop.Idle += ShowCurrentPage;
            ShowCurrentPage();
        }

        /// <summary>The phone's back button: a page that does not take it closes the app.</summary>
        public void OnBackPressed()
        {
            if (!Application.MainPage.SendBackButtonPressed())
            {
                Console.WriteLine("Back: the app closes");
                Finish();
            }
        }

        void ShowCurrentPage()
        {
            var page = Application.MainPage;
            if (page is Shell shell)
            {
                if (shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content)
                    content.GetOrCreateContent();
                page = shell.CurrentPage;
            }
            if (page == ShownPage)
                return;

            ShownPage?.SendDisappearing();
            ShownPage = page;
            if (page == null)
                return;
            // A page with a platform sends its alerts and action sheets at once.
            page.IsPlatformEnabled = true;
            Console.WriteLine(string.IsNullOrEmpty(page.Title) ? $"Shown: {page.GetType().Name}" : $"Shown: {page.GetType().Name} \"{page.Title}\"");
            page.SendAppearing();
        }

        void OnActionSheet(Page sender, ActionSheetArguments arguments)
        {
            ActionSheet = arguments;
            var buttons = arguments.Buttons.Append(arguments.Destruction).Append(arguments.Cancel).Where(b => b != null);
            Console.WriteLine($"Action sheet: {arguments.Title}: {string.Join(" | ", buttons)}");
        }
    }
}
