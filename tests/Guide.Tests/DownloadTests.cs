/*
 * Drives the content download through the phone host against one local server, which the
 * ContentServer fixture starts once for the whole class. Each test points the app at that server,
 * or at an address nothing serves, through GUIDE_CONTENT_URL before Phone.Start. It then checks
 * the files in Home's vdlcontent folder and the stored preferences, including when a download.zip
 * from an earlier run is already lying in Home.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xamarin.Essentials;
using Xunit;

namespace Guide.Tests
{
    /// <summary>The jobs that talk to the content server stand-in, and the download's error paths.</summary>
    public class DownloadTests : PhoneTest, IClassFixture<ContentServer>
    {
        readonly ContentServer server;

        public DownloadTests(ContentServer server)
        {
            this.server = server;
        }

        [Fact]
        public void DownloadUnpacksTheArchiveStoresTheVersionAndAsksConsent()
        {
            Environment.SetEnvironmentVariable("GUIDE_CONTENT_URL", server.Url);
            Phone.Start();
            Assert.Contains("DATA PROTECTION", Do("tap Download"));
            Assert.True(File.Exists(Path.Combine(Home, "vdlcontent", "img_s1_a.jpg")));
            Assert.True(Preferences.Get("CONTENT_DOWNLOADED", false));
            // CONTENT_VERSION holds the version the server reports, the same 1.3.0 that the other
            // tests store by hand to skip the download.
            Assert.Equal("1.3.0", Preferences.Get("CONTENT_VERSION", "none"));
        }

        [Fact]
        public void AfterSleepAndResumeOneMessageOpensOneScreen()
        {
            Environment.SetEnvironmentVariable("GUIDE_CONTENT_URL", server.Url);
            Phone.Start();
            // Sleep and resume happen before anything is downloaded; after Download, ticking
            // consent and a single Next, the walkthrough's Skip must be on screen.
            Do("sleep", "resume", "tap Download", "tap checkbox");
            Assert.Contains("[Skip]", Do("tap Next"));
        }

        [Fact]
        public void ServerDownStoresNothingAndTheScreenStaysEvenWithAnOldArchive()
        {
            // Port 1 of the loopback address, where the tests start no server, so the download
            // cannot connect.
            Environment.SetEnvironmentVariable("GUIDE_CONTENT_URL", "http://127.0.0.1:1/");
            var old = Directory.CreateDirectory(Path.Combine(Home, "old")).FullName;
            File.WriteAllText(Path.Combine(old, "img_s1_a.jpg"), "");
            // A valid archive holding img_s1_a.jpg is left as download.zip, so the failed download
            // must not unpack it into vdlcontent nor mark content as downloaded.
            ZipFile.CreateFromDirectory(old, Path.Combine(Home, "download.zip"));
            Phone.Start();
            Assert.Contains("[Download]", Do("tap Download"));
            Assert.False(Preferences.Get("CONTENT_DOWNLOADED", false));
            Assert.False(Directory.Exists(Path.Combine(Home, "vdlcontent")));
        }

        [Fact]
        public void AnArchiveShorterThanTheLastStillUnpacks()
        {
            Environment.SetEnvironmentVariable("GUIDE_CONTENT_URL", server.Url);
            // 1 << 20 = 1,048,576 zero bytes are left as download.zip; the fresh download has to
            // replace the whole file for the unzip to yield carddemo_card.jpg.
            File.WriteAllBytes(Path.Combine(Home, "download.zip"), new byte[1 << 20]);
            Phone.Start();
            Do("tap Download");
            Assert.True(File.Exists(Path.Combine(Home, "vdlcontent", "carddemo_card.jpg")));
        }
    }
}
