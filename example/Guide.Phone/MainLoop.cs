using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Guide.Phone
{
    /// <summary>
    /// The phone's UI thread: commands, timers, BeginInvokeOnMainThread and async continuations
    /// all run here, one at a time, as they would on Android's main looper.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public int ThreadId { get; private set; }

        /// <summary>Run after every item, as a platform checks its views after each message.</summary>
        public Action AfterEach;

        public void Attach()
        {
            ThreadId = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public void Post(Action action) => queue.Add(action);

        /// <summary>
        /// Runs what is queued until nothing has come for quietMs: the app has settled.
        /// </summary>
        public void Settle(int quietMs = 300)
        {
            AfterEach?.Invoke();
            while (queue.TryTake(out var action, quietMs))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"[app error] {e}");
                }
                AfterEach?.Invoke();
            }
        }
    }
}
