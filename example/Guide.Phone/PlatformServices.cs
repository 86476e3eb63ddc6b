/*
 * Gives Xamarin.Forms Android-like platform services in a console host, sending main-thread calls,
 * timer callbacks and animation frames to the phone's MainLoop. IsInvokeRequired compares the
 * caller with the thread that last called MainLoop.Attach. Sizes, colours, theme and native sizes
 * are fixed values, streams and isolated storage throw NotSupportedException, and an opened URI is
 * printed with a "[browser]" prefix, which the phone's console writer shows as a system line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Guide.Phone
{
    /// <summary>
    /// The Android platform's services to Xamarin.Forms, on the phone host's main loop.
    /// </summary>
    class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        readonly HashSet<Timer> timers = new HashSet<Timer>();

        public PlatformServices(MainLoop loop)
        {
            this.loop = loop;
        }

        public bool IsInvokeRequired => Environment.CurrentManagedThreadId != loop.ThreadId;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(action);

        public Ticker CreateTicker() => new LoopTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        /// <summary>
        /// NamedSize.Default, Medium and any other size fall to 18.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, NamedSize.Title => 24, _ => 18 };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Console.WriteLine($"[browser] {uri}");

        /// <summary>
        /// Calls back on the main loop every interval until the callback returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // Declared first and assigned here so the callback can reach its own timer to re-arm
            // or dispose it.
            timer = new Timer(_ => loop.PostTick(() =>
            {
                if (callback())
                {
                    // A one-shot re-arm: the next interval counts from when the callback ran on
                    // the loop, so a busy loop delays ticks instead of queueing several.
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    lock (timers) timers.Remove(timer);
                    timer.Dispose();
                }
            }));
            // The set keeps each pending timer referenced until its callback returns false.
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Environment.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        /// <summary>
        /// Animation frames every 16 ms on the main loop, so animations run to their end. Forms
        /// keeps one ticker for the process, so it posts to whichever phone runs now.
        /// </summary>
        class LoopTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer()
            {
                // Frames go through Post, not PostTick, so while an animation runs Settle keeps
                // extending its quiet window and waits for the end.
                timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals()), null, 0, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// A new empty dictionary on every call, so there are no system styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
