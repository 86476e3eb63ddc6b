using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Guide.Tests
{
    /// <summary>
    /// Each test starts on a fresh phone: a new HOME, no GPS fix, permissions granted, AR
    /// supported; the app is started as the phone host starts it.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly string Home = Directory.CreateTempSubdirectory("guide-home").FullName;
        protected Phone.Phone Phone;

        protected PhoneTest()
        {
            Environment.SetEnvironmentVariable("HOME", Home);
            foreach (var name in new[] { "GUIDE_LOCATION", "GUIDE_PERMISSIONS", "GUIDE_AR", "GUIDE_CONTENT_URL" })
                Environment.SetEnvironmentVariable(name, null);
            Phone = new Phone.Phone();
        }

        /// <summary>
        /// A phone whose first start loaded the tour, that has downloaded the content, consented
        /// and (unless told otherwise) seen the walkthrough; the app is started again.
        /// </summary>
        protected void Ready(bool walkthroughSeen = true)
        {
            Phone.Start();
            Preferences.Set("WALKTHROUGH_SEEN", walkthroughSeen);
            Preferences.Set("DATA_PROTECTION_ACCEPTED", true);
            Preferences.Set("CONTENT_DOWNLOADED", true);
            Preferences.Set("CONTENT_VERSION", "1.3.0");
            Restart();
        }

        protected static Models.Hotspot Sight(int id) => Realms.Realm.GetInstance().All<Models.Hotspot>().First(h => h.Id == id);

        protected static void Change(Action change) => Realms.Realm.GetInstance().Write(change);

        /// <summary>Runs the commands one after another, each must reach something; returns the screen.</summary>
        protected string Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                var answer = Phone.Command(command);
                Assert.True(answer == null, $"{answer}\n{Phone.Screen()}");
            }
            return Phone.Screen();
        }

        /// <summary>Quits the app and starts it again on the same phone.</summary>
        protected void Restart()
        {
            Phone.Dispose();
            Phone = new Phone.Phone();
            Phone.Start();
        }

        /// <summary>Stands at sight 1, opens it from the map tab.</summary>
        protected string OpenSight1()
        {
            Environment.SetEnvironmentVariable("GUIDE_LOCATION", "49.6129592,6.1296808");
            return Do("tap Sights", "tap Old Market");
        }

        public void Dispose()
        {
            Phone.Dispose();
            Directory.Delete(Home, true);
        }
    }

    /// <summary>The content server stand-in (stubs/content/serve.sh) on a free port of 127.0.0.1.</summary>
    public sealed class ContentServer : IDisposable
    {
        readonly Process process;

        public ContentServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Guide.sln")))
                root = Path.GetDirectoryName(root);
            process = Process.Start(new ProcessStartInfo("bash", $"{root}/stubs/content/serve.sh {port}") { RedirectStandardError = true, RedirectStandardOutput = true });
            Url = $"http://127.0.0.1:{port}/";
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using var client = new TcpClient("127.0.0.1", port);
                    return;
                }
                catch (SocketException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        public string Url { get; }

        public void Dispose()
        {
            process.Kill(true);
        }
    }
}
