// Stand-in for Xamarin.Essentials, whose netstandard build throws for every call the app makes:
// preferences kept in a file under MyDocuments, app and device info, and the phone's GPS, mail
// composer, browser and share sheet, which print what they would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "preferences.json");

        static JObject Load() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

        static T Get<T>(string key, T defaultValue)
        {
            var token = Load()[key];
            return token == null ? defaultValue : token.ToObject<T>();
        }

        static void Set<T>(string key, T value)
        {
            var all = Load();
            all[key] = JToken.FromObject(value);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, all.ToString());
        }

        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);
        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);
        public static double Get(string key, double defaultValue) => Get<double>(key, defaultValue);
        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);
        public static void Set(string key, bool value) => Set<bool>(key, value);
        public static void Set(string key, int value) => Set<int>(key, value);
        public static void Set(string key, double value) => Set<double>(key, value);
        public static void Set(string key, string value) => Set<string>(key, value);
    }

    public static class AppInfo
    {
        static Version Version => Xamarin.Forms.Application.Current?.GetType().Assembly.GetName().Version ?? new Version(0, 0, 0, 0);

        public static string VersionString => Version.ToString(3);
        public static string BuildString => Version.Revision.ToString();
    }

    public struct DevicePlatform
    {
        readonly string name;

        DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => name;
    }

    public static class DeviceInfo
    {
        public static string Model => Environment.MachineName;
        /// <summary>
        /// Always Android in this stub, whatever the host runs on, unlike Xamarin.Essentials, which
        /// reports the real platform.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static string VersionString => Environment.OSVersion.Version.ToString();
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }
        public TimeSpan Timeout { get; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
        /// <summary>
        /// Never assigned in this stub, so it is always null; in Xamarin.Essentials a fix can carry
        /// an altitude.
        /// </summary>
        public double? Altitude { get; }
    }

    /// <summary>
    /// The phone's GPS: the fix is GUIDE_LOCATION ("LAT,LON"), which the phone host's location
    /// command moves; without it there is no fix.
    /// </summary>
    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync()
        {
            var fix = Environment.GetEnvironmentVariable("GUIDE_LOCATION");
            if (string.IsNullOrEmpty(fix))
            {
                return Task.FromResult<Location>(null);
            }
            var parts = fix.Split(',').Select(p => double.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return Task.FromResult(new Location(parts[0], parts[1]));
        }

        /// <summary>
        /// This stub ignores the request's accuracy and timeout and answers from GUIDE_LOCATION at
        /// once; Xamarin.Essentials uses them to get a fresh fix.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return GetLastKnownLocationAsync();
        }
    }

    public class FeatureNotSupportedException : NotSupportedException { }

    public enum EmailBodyFormat { PlainText, Html }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public EmailBodyFormat BodyFormat { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"[mail composer] to: {string.Join(", ", message.To)}\n  subject: {message.Subject}\n  body ({message.BodyFormat}): {message.Body?.Replace("\n", "\n    ")}");
            foreach (var attachment in message.Attachments)
            {
                Console.WriteLine($"  attachment: {attachment.FullPath}");
            }
            return Task.CompletedTask;
        }
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task<bool> OpenAsync(Uri uri)
        {
            Console.WriteLine($"[browser] {uri}");
            return Task.FromResult(true);
        }
    }

    public class ShareTextRequest
    {
        public string Subject { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"[share sheet] {request.Title}: {request.Text} {request.Uri}");
            return Task.CompletedTask;
        }
    }
}
