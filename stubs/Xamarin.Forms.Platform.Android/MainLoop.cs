// Part of the stand-in for Xamarin.Forms' Android platform: the app's one main (UI) thread and the
// SynchronizationContext that posts to it, as Android's main looper does.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue =
            new BlockingCollection<(SendOrPostCallback, object)>();

        public Thread Thread { get; private set; }

        /// <summary>Runs after each piece of work, as a renderer does its layout pass.</summary>
        internal event Action Idle;

        public override void Post(SendOrPostCallback d, object state)
        {
            if (!queue.IsAddingCompleted)
                queue.Add((d, state));
        }

        /// <summary>Runs the work on the main thread and waits for it; its exception is rethrown.</summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            if (queue.IsAddingCompleted)
                throw new InvalidOperationException("The main loop has stopped.");
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(s =>
                {
                    try { d(s); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, state);
                done.Wait();
            }
            if (error != null)
                throw new AggregateException(error);
        }

        /// <summary>Makes the calling thread the main thread and runs posted work until Quit.</summary>
        public void Run()
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                    Idle?.Invoke();
                }
                catch (Exception e)
                {
                    Console.WriteLine($"Unhandled exception on the main thread: {e.GetType().Name}: {e.Message}");
                }
            }
        }

        public void Quit() => queue.CompleteAdding();
    }
}
