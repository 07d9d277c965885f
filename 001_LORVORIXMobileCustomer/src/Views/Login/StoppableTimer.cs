/*
 * Runs an action once after a delay on the Xamarin.Forms timer unless Stop is called first. Stop
 * cancels the token source that Start captured and puts a fresh one in its place for later starts.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Login
{
    public class StoppableTimer
    {
        private readonly TimeSpan timespan;
        private readonly Action callback;

        private CancellationTokenSource cancellation;

        public StoppableTimer(TimeSpan timespan, Action callback)
        {
            this.timespan = timespan;
            this.callback = callback;
            cancellation = new CancellationTokenSource();
        }

        public void Start()
        {
            CancellationTokenSource cts = cancellation;
            Device.StartTimer(timespan, () =>
            {
                if (cts.IsCancellationRequested)
                    return false;

                callback.Invoke();
                // Returning false makes Device.StartTimer fire once instead of repeating.
                return false;
            });
        }

        public void Stop()
        {
            Interlocked.Exchange(ref cancellation, new CancellationTokenSource()).Cancel();
        }

        public void Dispose()
        {

        }
    }
}
