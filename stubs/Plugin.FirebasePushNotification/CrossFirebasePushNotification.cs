// Stand-in: Plugin.FirebasePushNotification. There is no Firebase service here: the phone issues the
// registration token (one per install, kept in its data folder until the app unregisters) and remembers
// the topics the app subscribes to. An intent carries no notification, so there is nothing to process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Phone;

namespace Plugin.FirebasePushNotification
{
    public interface IFirebasePushNotification
    {
        void Subscribe(string topic);
        void Unsubscribe(string topic);
        void RegisterForPushNotifications();
        void UnregisterForPushNotifications();
        Task<string> GetTokenAsync();
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new PushNotificationImplementation();
    }

    public static class FirebasePushNotificationManager
    {
        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse) { }
    }

    sealed class PushNotificationImplementation : IFirebasePushNotification
    {
        static string Folder => Path.Combine(Handset.DataFolder, "firebase");
        static string TokenFile => Path.Combine(Folder, "token");
        static string TopicsFile => Path.Combine(Folder, "topics");

        static ISet<string> Topics() =>
            new SortedSet<string>(File.Exists(TopicsFile) ? File.ReadAllLines(TopicsFile) : new string[0]);

        static void Save(ISet<string> topics)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(TopicsFile, topics);
        }

        public void Subscribe(string topic)
        {
            var topics = Topics();
            if (topics.Add(topic))
                Save(topics);
        }

        public void Unsubscribe(string topic)
        {
            var topics = Topics();
            if (topics.Remove(topic))
                Save(topics);
        }

        public void RegisterForPushNotifications() => GetTokenAsync();

        // The token goes, and the topic subscriptions made with it.
        public void UnregisterForPushNotifications()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }

        public Task<string> GetTokenAsync()
        {
            if (!File.Exists(TokenFile))
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(TokenFile, Guid.NewGuid().ToString("N"));
            }
            return Task.FromResult(File.ReadAllText(TokenFile));
        }
    }
}
