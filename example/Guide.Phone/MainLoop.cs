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
        readonly BlockingCollection<(Action action, bool tick)> queue = new BlockingCollection<(Action, bool)>();

        public MainLoop()
        {
            // The loop may block a pool thread (a test's); timers and I/O must not wait for it.
            ThreadPool.SetMinThreads(16, 16);
        }

        public int ThreadId { get; private set; }

        /// <summary>Run after every item, as a platform checks its views after each message.</summary>
        public Action AfterEach;

        /// <summary>Makes the calling thread the main thread, which it stays while it runs the app.</summary>
        public void Attach()
        {
            ThreadId = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((() => d(state), false));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public void Post(Action action) => queue.Add((action, false));

        /// <summary>A repeating timer's call, which alone does not keep the app from settling.</summary>
        public void PostTick(Action action) => queue.Add((action, true));

        /// <summary>An exception in the app's code is logged, as a phone's log would take it.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[app error] {e}");
            }
        }

        /// <summary>
        /// Runs what is queued, for at least atLeastMs, until nothing but timer ticks has come for
        /// 500 ms: the app has settled.
        /// </summary>
        public void Settle(int atLeastMs = 0)
        {
            var until = DateTime.UtcNow.AddMilliseconds(Math.Max(atLeastMs, 500));
            AfterEach?.Invoke();
            while (queue.TryTake(out var item, Math.Max(0, (int)(until - DateTime.UtcNow).TotalMilliseconds)))
            {
                Run(item.action);
                AfterEach?.Invoke();
                if (!item.tick)
                    until = DateTime.UtcNow.AddMilliseconds(Math.Max(500, (until - DateTime.UtcNow).TotalMilliseconds));
            }
        }
    }
}
