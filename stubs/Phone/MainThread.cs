// Stand-in: the phone's main (UI) thread. Android runs the app's UI work, its timers and the continuations
// of awaited calls on one looper thread; this queue does the same on the thread that runs it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Phone
{
    public static class MainThread
    {
        sealed class Timer
        {
            public TimeSpan Interval;
            public Func<bool> Callback;
            public TimeSpan Due;
            public bool Repeated;
        }

        sealed class Context : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                    d(state);
                else
                    using (var done = new ManualResetEventSlim())
                    {
                        MainThread.Post(() => { try { d(state); } finally { done.Set(); } });
                        done.Wait();
                    }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        static readonly object gate = new object();
        static readonly Queue<Action> queue = new Queue<Action>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly Context context = new Context();
        static Thread owner;

        /// <summary>Phone time elapsed; <see cref="Advance"/> moves it on without waiting.</summary>
        static TimeSpan skipped;
        static TimeSpan Now => clock.Elapsed + skipped;

        public static bool IsMainThread => Thread.CurrentThread == owner;

        /// <summary>An error that escaped work on the main thread, as Android would crash with it.</summary>
        public static event Action<Exception> Crashed;

        public static void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the callback every interval on the main thread while it returns true.</summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (gate)
            {
                timers.Add(new Timer { Interval = interval, Callback = callback, Due = Now + interval });
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Moves the phone's clock on, as if that much time passed (timers fall due).</summary>
        public static void Advance(TimeSpan time)
        {
            lock (gate) skipped += time;
        }

        /// <summary>
        /// Makes the calling thread the main thread and runs queued work and due timers until the app
        /// settles: nothing queued for <paramref name="quiet"/>, no timer waiting for its first tick and
        /// no loading indicator, or <paramref name="max"/> at most.
        /// </summary>
        public static void RunUntilSettled(TimeSpan quiet, TimeSpan max)
        {
            owner = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
            var end = clock.Elapsed + max;
            var lastWork = clock.Elapsed;
            while (clock.Elapsed < end)
            {
                Action work = null;
                Timer timer = null;
                TimeSpan wait;
                lock (gate)
                {
                    if (queue.Count > 0)
                        work = queue.Dequeue();
                    else
                    {
                        timer = timers.Where(t => t.Due <= Now).OrderBy(t => t.Due).FirstOrDefault();
                        if (timer != null)
                            timers.Remove(timer);
                    }
                    if (work == null && timer == null)
                    {
                        bool waiting = timers.Any(t => !t.Repeated) || Handset.Loading != null;
                        if (!waiting && clock.Elapsed - lastWork >= quiet)
                            return;
                        var next = timers.Count > 0 ? timers.Min(t => t.Due) - Now : quiet;
                        wait = TimeSpan.FromMilliseconds(Math.Max(1, Math.Min(next.TotalMilliseconds, 50)));
                        Monitor.Wait(gate, wait);
                        continue;
                    }
                }
                // A repeating timer's later ticks are not work: the app settles around them.
                var ticking = timer != null && timer.Repeated;
                if (work != null)
                    Run(work);
                else
                    Run(() =>
                    {
                        if (timer.Callback())
                            lock (gate)
                            {
                                timer.Repeated = true;
                                timer.Due = Now + timer.Interval;
                                timers.Add(timer);
                            }
                    });
                if (!ticking)
                    lastWork = clock.Elapsed;
            }
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                var crashed = Crashed;
                if (crashed == null)
                    throw;
                crashed(ex);
            }
        }
    }
}
