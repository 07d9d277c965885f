// Stand-in: Android's activity manager, as the phone's user reaches it. It starts the app's launcher
// activity, runs each activity's lifecycle as Android does (OnCreate, OnStart, OnResume; Pause and Stop
// when another comes on top or the app goes to the background), keeps the back stack, and hands the app
// the Back key and app links. All of it runs on the phone's main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Phone
{
    public sealed class AndroidHost : IHost
    {
        readonly List<Activity> stack = new List<Activity>();
        bool asleep;

        AndroidHost(Assembly app) { App = app; }

        /// <summary>The running app's host, once launched.</summary>
        public static AndroidHost Current { get; private set; }

        internal static AndroidHost Started => Current ?? throw new InvalidOperationException("The app has not been launched.");

        /// <summary>The app's assembly (its package).</summary>
        public Assembly App { get; }

        /// <summary>The activity on screen, null once the app has closed.</summary>
        public Activity Top => stack.LastOrDefault();

        /// <summary>Starts the app: the activity its assembly marks [Activity(MainLauncher = true)].</summary>
        public static AndroidHost Launch(Assembly app)
        {
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Handset.Host = Current = new AndroidHost(app);
            Current.Start(new Intent(Android.App.Application.Context, launcher) { Action = Intent.ActionMain });
            return Current;
        }

        static ActivityAttribute Info(Type type) => type.GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute();

        /// <summary>
        /// Starts the intent's activity on top, or hands the intent to the running one where its launch
        /// mode says so; the one it covers stops, and finishes if it keeps no history.
        /// </summary>
        internal void Start(Intent intent)
        {
            var type = intent.Component;
            var mode = Info(type).LaunchMode;
            var from = Top;
            var running = stack.LastOrDefault(a => a.GetType() == type);
            if (running != null && (mode == LaunchMode.SingleInstance || mode == LaunchMode.SingleTask || mode == LaunchMode.SingleTop && running == from))
            {
                if (running != from)
                {
                    Cover(from);
                    stack.Remove(running);
                    stack.Add(running);
                    running.Restart();
                    running.Start();
                }
                else
                    running.Pause();
                running.NewIntent(intent);
                running.Resume();
                return;
            }
            from?.Pause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            stack.Add(activity);
            activity.Create(null);
            activity.Start();
            activity.Resume();
            if (from != null)
                Cover(from, true);
        }

        void Cover(Activity activity, bool paused = false)
        {
            if (activity == null)
                return;
            if (!paused)
                activity.Pause();
            activity.Stop();
            if (Info(activity.GetType()).NoHistory)
                Remove(activity);
        }

        void Remove(Activity activity)
        {
            stack.Remove(activity);
            activity.Destroy();
        }

        /// <summary>The activity goes away; the one below it comes back on screen.</summary>
        internal void Finish(Activity activity)
        {
            if (!stack.Contains(activity))
                return;
            var top = activity == Top;
            if (top && !asleep)
            {
                activity.Pause();
                activity.Stop();
            }
            Remove(activity);
            if (top && Top != null && !asleep)
            {
                Top.Restart();
                Top.Start();
                Top.Resume();
            }
            if (Top == null)
                Handset.Report("The app closed.");
        }

        public void Back() => Top?.OnBackPressed();

        /// <summary>An app link: the activity whose intent filter takes it gets it, as a new intent if it runs.</summary>
        public void Link(Uri uri)
        {
            var type = App.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Takes(uri)));
            if (type == null)
                Handset.Report($"No app opens {uri}.");
            else
            {
                Resume();
                Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.OriginalString)) { Component = type });
            }
        }

        public void Sleep()
        {
            if (asleep || Top == null)
                return;
            asleep = true;
            Top.Pause();
            Top.Stop();
        }

        public void Resume()
        {
            if (!asleep || Top == null)
                return;
            asleep = false;
            Top.Restart();
            Top.Start();
            Top.Resume();
        }
    }
}
