using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BRAVIRIA.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BRAVIRIA.Tests
{
    /// <summary>
    /// The app started as the head starts it, on a thread of its own that is its main thread, with
    /// its data in a folder of the test's and what it prints kept in Output.
    /// </summary>
    public sealed class RunningApp : IDisposable
    {
        public MainActivity Activity { get; } = new MainActivity();
        public string DataDirectory { get; }
        public StringWriter Output { get; } = new StringWriter();
        readonly Thread mainThread;

        public RunningApp(string dataDirectory = null)
        {
            DataDirectory = dataDirectory ?? Directory.CreateTempSubdirectory("braviria-").FullName;
            FileSystem.AppDataDirectory = DataDirectory;
            Console.SetOut(TextWriter.Synchronized(Output));
            mainThread = new Thread(Activity.Run) { IsBackground = true };
            mainThread.Start();
            WaitUntil(() => Activity.ShownPage != null);
        }

        public Shell Shell => (Shell)Activity.Application.MainPage;

        public string ShownPageName => Run(() => Activity.ShownPage?.GetType().Name);

        public T Run<T>(Func<T> work)
        {
            T result = default;
            Activity.MainLoop.Send(_ => result = work(), null);
            return result;
        }

        public void Run(Action work) => Activity.MainLoop.Send(_ => work(), null);

        /// <summary>Waits, checking on the main thread, until the condition holds.</summary>
        public void WaitUntil(Func<bool> condition, string what = null)
        {
            var clock = Stopwatch.StartNew();
            while (!Run(condition))
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(15))
                    throw new TimeoutException($"Waited in vain for {what ?? "the app"}. The app printed:\n{Output}");
                Thread.Sleep(20);
            }
        }

        public void WaitForPage(string pageName) => WaitUntil(() => Activity.ShownPage?.GetType().Name == pageName, pageName);

        /// <summary>Lets the main thread finish what is already posted to it.</summary>
        public void Settle()
        {
            for (int i = 0; i < 5; i++)
            {
                Thread.Sleep(30);
                Run(() => { });
            }
        }

        /// <summary>Types the user name and password on the login page and taps Login.</summary>
        public void TypeAndTapLogin(string userName, string password) => Run(() =>
        {
            var page = Activity.ShownPage;
            page.FindByName<Entry>("Username").Text = userName;
            page.FindByName<Entry>("Password").Text = password;
            page.FindByName<Button>("Login").Command.Execute(null);
        });

        public void SignIn(string userName, string password)
        {
            WaitForPage("LoginPage");
            TypeAndTapLogin(userName, password);
            WaitForPage("ShiftsPage");
        }

        public void Dispose()
        {
            Activity.Finish();
            mainThread.Join();
        }
    }
}
