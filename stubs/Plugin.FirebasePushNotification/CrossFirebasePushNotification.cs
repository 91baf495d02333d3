// Stand-in for Plugin.FirebasePushNotification, the push service. The app side: the events the app
// listens to. The service side: FirebasePushNotificationManager, which the head initialises and
// which delivers tokens, data messages and tapped notifications, for tests and tries.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.FirebasePushNotification
{
    public static class CrossFirebasePushNotification
    {
        public static FirebasePushNotification Current { get; internal set; } = new FirebasePushNotification();
    }

    public class FirebasePushNotification
    {
        readonly object tokenLock = new object();
        EventHandler<FirebasePushNotificationTokenEventArgs> onTokenRefresh;
        string pendingToken;

        internal SynchronizationContext MainContext { get; set; }

        /// <summary>
        /// A token handed out before anyone listened is raised as soon as a listener is added.
        /// </summary>
        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh
        {
            add
            {
                string token;
                lock (tokenLock)
                {
                    onTokenRefresh += value;
                    token = pendingToken;
                    pendingToken = null;
                }
                if (token != null)
                    RaiseTokenRefresh(token);
            }
            remove
            {
                lock (tokenLock)
                    onTokenRefresh -= value;
            }
        }

        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
        public event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationOpened;

        internal void RefreshToken(string token)
        {
            lock (tokenLock)
            {
                if (onTokenRefresh == null)
                {
                    pendingToken = token;
                    return;
                }
            }
            RaiseTokenRefresh(token);
        }

        void RaiseTokenRefresh(string token) =>
            OnMainThread(() => onTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token)));

        // Data messages arrive on the service's own thread.
        internal Task DeliverAsync(IDictionary<string, object> data) =>
            Task.Run(() => OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data)));

        internal void Open(IDictionary<string, object> data) =>
            OnMainThread(() => OnNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data)));

        // Tokens and tapped notifications reach the app through its activity, on the main thread.
        void OnMainThread(Action raise)
        {
            if (MainContext != null)
                MainContext.Post(_ => raise(), null);
            else
                raise();
        }
    }

    public static class FirebasePushNotificationManager
    {
        /// <summary>
        /// Called by the head on its main thread as the app starts: a fresh connection to the
        /// service, which hands out a new token.
        /// </summary>
        public static void Initialize(bool resetToken)
        {
            var current = new FirebasePushNotification { MainContext = SynchronizationContext.Current };
            CrossFirebasePushNotification.Current = current;
            current.RefreshToken(Guid.NewGuid().ToString("N"));
        }

        /// <summary>The service hands the app a new token.</summary>
        public static void SendToken(string token) => CrossFirebasePushNotification.Current.RefreshToken(token);

        /// <summary>The service delivers a data message; the task ends when the app has handled it.</summary>
        public static Task SendDataMessageAsync(IDictionary<string, object> data) => CrossFirebasePushNotification.Current.DeliverAsync(data);

        /// <summary>The user taps a notification that carried this data.</summary>
        public static void TapNotification(IDictionary<string, object> data) => CrossFirebasePushNotification.Current.Open(data);
    }

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public string Token { get; }

        public FirebasePushNotificationTokenEventArgs(string token)
        {
            Token = token;
        }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public IDictionary<string, object> Data { get; }

        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public IDictionary<string, object> Data { get; }

        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }
    }
}
