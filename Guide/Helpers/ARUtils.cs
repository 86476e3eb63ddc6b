/*
 * Static helpers for the AR flow that keep their state in Xamarin.Essentials Preferences: whether
 * content must be downloaded again, a queued redirect flag together with the last seen hotspot id,
 * and marking that hotspot as tracked in the Realm database. ComposeCaptureEmail builds a support
 * email with device details and the JPEG captures found in a folder. ClearARQueue resets the two
 * queue keys that GetARQueue reads and that MarkHotspotTracked and the email subject use.
 */
using Guide.Models;
using Guide.Resx;
using Realms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Essentials;

namespace Guide.Helpers
{
    public static class ARUtils
    {
        /// <summary>
        /// True when no content was ever downloaded or the stored version differs from
        /// ContentVersionCurrent; bump that constant to force a fresh download.
        /// </summary>
        public static bool ContentNeedsUpdating()
        {
            return !Preferences.Get(Constants.ContentDownloaded, false) || Preferences.Get(Constants.ContentVersion, "none") != Constants.ContentVersionCurrent;
        }

        public static void ClearARQueue()
        {
            Preferences.Set(Constants.ARRedirect, false);
            // -1 matches the default that every reader here uses when the key is absent.
            Preferences.Set(Constants.ARLastSeen, -1);
        }

        public static Tuple<bool, int> GetARQueue()
        {
            var redirect = Preferences.Get(Constants.ARRedirect, false);
            var lastSeen = Preferences.Get(Constants.ARLastSeen, -1);
            return Tuple.Create(redirect, lastSeen);
        }

        public static void MarkHotspotTracked()
        {
            var lastSeen = Preferences.Get(Constants.ARLastSeen, -1);
            var realm = Realm.GetInstance();
            // Expects a hotspot with the stored id to exist; First throws
            // InvalidOperationException when none matches.
            var hotspot = realm.All<Hotspot>().Where(h => h.Id == lastSeen).First();
            realm.Write(() =>
            {
                hotspot.TrackedSuccessfully = true;
            });
        }

        public static EmailMessage ComposeCaptureEmail(string path)
        {
            var message = new EmailMessage
            {
                Subject = string.Format(Resources.CaptureEmailSubject, Preferences.Get(Constants.ARLastSeen, -1)),
                Body = string.Format(Resources.CaptureEmailBody,
                    AppInfo.VersionString,
                    AppInfo.BuildString,
                    DeviceInfo.Model,
                    DeviceInfo.Platform.ToString(),
                    DeviceInfo.VersionString),
                To = new List<string> { "captures@guideapp.example" }
            };

            if (Directory.Exists(path))
            {
                // Matching is case-sensitive and limited to the top folder, so .jpg, .JPG and
                // .jpeg files are attached but .JPEG files and files in subfolders are not; a
                // missing folder gives no attachments.
                string[] extensions = new string[] { ".jpg", ".JPG", ".jpeg" };

                foreach (string file in Directory.EnumerateFiles(path, "*.*", SearchOption.TopDirectoryOnly)
                    .Where(s => extensions.Any(ext => ext == Path.GetExtension(s))))
                {
                    message.Attachments.Add(new EmailAttachment(file));
                }
            }

            return message;
        }
    }
}
