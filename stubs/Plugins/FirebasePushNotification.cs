// Stand-in for the Plugin.FirebasePushNotification package (not its code), written from the
// app's calls in src/App.xaml.cs and src/Views/LoginPage.xaml.cs.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) { Data = data; }
        public IDictionary<string, object> Data { get; }
    }

    public class FirebasePushNotificationErrorEventArgs : EventArgs
    {
        public FirebasePushNotificationErrorEventArgs(string message) { Message = message; }
        public string Message { get; }
    }

    public interface IFirebasePushNotification
    {
        string Token { get; }
        IReadOnlyCollection<string> SubscribedTopics { get; }
        void Subscribe(string[] topics);
        event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;
        event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
        event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationOpened;
        event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationDeleted;
        event EventHandler<FirebasePushNotificationErrorEventArgs> OnNotificationError;
    }

    public static class CrossFirebasePushNotification
    {
        private static volatile IFirebasePushNotification current = new FirebasePushNotificationImplementation();

        public static IFirebasePushNotification Current => current;

        /// <summary>Replaces Current with a fresh instance (no handlers, no topics) before a new App.</summary>
        public static void Reset() => current = new FirebasePushNotificationImplementation();
    }

    public class FirebasePushNotificationImplementation : IFirebasePushNotification
    {
        private static readonly string ProcessToken = "fcm-" + Guid.NewGuid().ToString("N");
        private readonly object gate = new object();
        private readonly List<string> topics = new List<string>();

        /// <summary>
        /// Every instance gives the same made-up token for the whole process, which is never null
        /// and never changes, unlike the plugin, whose token comes from Firebase registration.
        /// </summary>
        public string Token => ProcessToken;

        public IReadOnlyCollection<string> SubscribedTopics
        {
            get { lock (gate) return topics.ToArray(); }
        }

        public void Subscribe(string[] topics)
        {
            if (topics == null) return;
            lock (gate)
                foreach (var topic in topics)
                    if (!string.IsNullOrEmpty(topic) && !this.topics.Contains(topic)) this.topics.Add(topic);
        }

        /// <summary>The phone delivers a tapped notification: raises OnNotificationOpened on the caller's thread.</summary>
        public void OpenNotification(IDictionary<string, object> data) =>
            OnNotificationOpened?.Invoke(this, new FirebasePushNotificationDataEventArgs(data ?? new Dictionary<string, object>()));

        /// <summary>
        /// This stub never raises OnTokenRefresh, OnNotificationReceived, OnNotificationDeleted or
        /// OnNotificationError, and it raises OnNotificationOpened only through OpenNotification.
        /// </summary>
        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationOpened;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationDeleted;
        public event EventHandler<FirebasePushNotificationErrorEventArgs> OnNotificationError;
    }
}
