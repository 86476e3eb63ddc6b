/*
 * Walks each user job through the phone host's text commands (tap, back, sleep, resume, location,
 * pinch, slide) and checks the rendered screen text. It also checks the lines the platform stubs
 * print to the console (Phone.SystemLines), the stored Preferences and the Realm records. Most
 * tests begin from Ready, which starts the phone with content, consent and, by default, the
 * walkthrough already stored. Restart shows what survives a relaunch on the same Home.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xunit;

namespace Guide.Tests
{
    /// <summary>One test a job of shared/JOBS.md, used through the phone host as a person would.</summary>
    public class JobTests : PhoneTest
    {
        [Fact]
        public void FirstLaunchShowsTheWalkthroughThenTheTabs()
        {
            // Ready(false) stores everything but WALKTHROUGH_SEEN, so the app opens on the
            // walkthrough; once the flag is set, a relaunch lands on the tab bar, where the
            // asterisk marks the selected Tour tab.
            Ready(walkthroughSeen: false);
            Assert.Contains("[Skip]", Phone.Screen());
            Preferences.Set("WALKTHROUGH_SEEN", true);
            Restart();
            Assert.Contains("tabs: [*Tour] [Sights] [Quiz] [Settings]", Phone.Screen());
        }

        [Fact]
        public void WalkthroughStepsAskPermissionsAndEndInTheTabs()
        {
            Ready(walkthroughSeen: false);
            // The LOCATION and CAMERA pages offer Allow; with GUIDE_PERMISSIONS cleared the
            // permission stub answers Granted, and the page then offers Next.
            Assert.Contains("LOCATION", Do("tap Next"));
            Assert.Contains("[Allow]", Phone.Screen());
            Assert.Contains("[Next]", Do("tap Allow"));
            Assert.Contains("CAMERA", Do("tap Next"));
            Assert.Contains("AUGMENTED REALITY", Do("tap Allow", "tap Next"));
            Assert.Contains("FEATURES", Do("tap Next"));
            // WALKTHROUGH_SEEN is still false on FEATURES and is already true when the
            // EXPERIMENTAL page shows, before Let's go is tapped.
            Assert.False(Preferences.Get("WALKTHROUGH_SEEN", false));
            Assert.Contains("EXPERIMENTAL", Do("tap Next"));
            Assert.True(Preferences.Get("WALKTHROUGH_SEEN", false));
            Assert.Contains("tabs: [*Tour]", Do("tap Let's go"));
        }

        [Fact]
        public void ContentNotCurrentPromptsTheDownloadElseTheConsentOncePerRun()
        {
            Phone.Start();
            // A bare first start with no stored content shows the download prompt; with
            // CONTENT_DOWNLOADED and CONTENT_VERSION 1.3.0 stored, the relaunch shows the consent
            // page instead.
            Assert.Contains("[Download]", Phone.Screen());
            Preferences.Set("CONTENT_DOWNLOADED", true);
            Preferences.Set("CONTENT_VERSION", "1.3.0");
            Restart();
            Assert.Contains("DATA PROTECTION", Phone.Screen());
            // Leaving the consent page with back and then sleeping and resuming does not bring it
            // back within the same run.
            Assert.DoesNotContain("DATA PROTECTION", Do("back", "sleep", "resume"));
        }

        [Fact]
        public void ConsentStoredOnlyOnceTheBoxIsTicked()
        {
            Phone.Start();
            Preferences.Set("CONTENT_DOWNLOADED", true);
            Preferences.Set("CONTENT_VERSION", "1.3.0");
            Restart();
            // Next stays disabled while the box is unticked and DATA_PROTECTION_ACCEPTED stays
            // false; after ticking, Next reaches the walkthrough and the flag is true.
            Assert.Contains("[Next] (disabled)", Do("tap Next"));
            Assert.False(Preferences.Get("DATA_PROTECTION_ACCEPTED", false));
            Assert.Contains("[x] checkbox", Do("tap checkbox"));
            Assert.Contains("[Skip]", Do("tap Next"));
            Assert.True(Preferences.Get("DATA_PROTECTION_ACCEPTED", false));
        }

        [Fact]
        public void TourTextOpensHowToAndLink()
        {
            Ready();
            Assert.Contains("For centuries merchants shaped the streets", Phone.Screen());
            Do("tap heritage-tour.example");
            // The link is checked through the browser stub's printed line, since the stub opens
            // nothing on screen.
            Assert.Contains("[browser] https://heritage-tour.example/", Phone.SystemLines);
            Assert.Contains("== Tracking ==", Do("tap What is tracking"));
        }

        [Fact]
        public void CardDemoShowsUnityWithTheCardScene()
        {
            Ready();
            Do("tap What is tracking", "tap Try it with the card");
            Assert.True(Phone.Unity.IsRunning());
            // Content paths start at Home because PhoneTest points HOME at a fresh temporary
            // folder for each test.
            Assert.Contains($"  reference: {Home}/vdlcontent/carddemo_card.jpg", Phone.SystemLines);
            Assert.Contains("== Tracking ==", Do("back"));
            // Back from the Unity view returns to the tracking how-to, and ic_close there returns
            // to the Tour tab.
            Assert.Contains("tabs: [*Tour]", Do("tap ic_close"));
        }

        [Fact]
        public void MapShowsSightsPinsRegionAndTheCircleFollowingTheUser()
        {
            Ready();
            var screen = Do("tap Sights");
            // With no GPS fix, the map is centred at 49.6120592, 6.1296808 with a 250 m radius,
            // and the user circle drawn there has 80 m, the same distance that gates opening a
            // sight.
            Assert.Contains("map: 49.6120592, 6.1296808, radius 250 m", screen);
            Assert.Contains("you: circle at 49.6120592, 6.1296808, radius 80 m", screen);
            Assert.Contains("pin 3: Grand Department Store at 49.6120592, 6.1321808", screen);
            Assert.Contains("- 1 | Old Market Hall | ic_basmall_filled | ic_arsmall_filled\n- 2 | Drapers' House | ic_basmall_filled | ic_arsmall\n- 3 | Grand Department Store | ic_basmall | ic_arsmall_filled\n- 4 | Corn Exchange | ic_basmall | ic_arsmall\n", screen);
            Assert.Contains("you: circle at 49.6111592, 6.1296808", Do("location 49.6111592 6.1296808"));
            Do("tap Tour");
            // Leaving the Sights tab stores the map radius, 250, under MAP_ZOOM.
            Assert.Equal(250d, Preferences.Get("MAP_ZOOM", 0d));

            // Hidden, the map asks for no location; shown again, the circle starts where the
            // user is and follows.
            var log = new StringWriter();
            // Standard error goes to a buffer only around the location change made while the map
            // is hidden, and it is restored before the assert so that a failure still reports on
            // the real stream.
            var error = Console.Error;
            Console.SetError(log);
            Do("location 49.6129592 6.1296808");
            Console.SetError(error);
            Assert.DoesNotContain("Latitude", log.ToString());
            Assert.Contains("you: circle at 49.6129592, 6.1296808", Do("tap Sights"));
            Assert.Contains("you: circle at 49.6135892, 6.1296808", Do("location 49.6135892 6.1296808"));
        }

        [Fact]
        public void ASightOpensOnlyWithin80Metres()
        {
            Ready();
            // Taking sight 1 at OpenSight1's fix, 49.6129592: with no fix set, opening is refused;
            // 49.6137692 lies 0.00081 degrees of latitude north, about 90 m, and is refused;
            // 49.6135892 lies 0.00063 degrees north, about 70 m, and opens.
            Assert.Contains("-- alert: Too far away --", Do("tap Sights", "tap Old Market"));
            Do("tap OK", "location 49.6137692 6.1296808");
            Assert.Contains("-- alert: Too far away --", Do("tap Old Market"));
            Do("tap OK", "location 49.6135892 6.1296808");
            Assert.Contains("== Old Market Hall ==", Do("tap pin 1"));
        }

        [Fact]
        public void SightPageShowsItsPartsAndMarksItVisited()
        {
            Ready();
            // Change runs the edit inside a Realm write transaction, so the tracked flag is stored
            // before the page reads it and shows Previously tracked.
            Change(() => Sight(1).TrackedSuccessfully = true);
            var screen = OpenSight1();
            foreach (var part in new[] { "<picture img_s1_preview.jpg>", "Previously tracked", "Scroll down for more", "AR", "Before/After", "Phototheque", "<picture img_s1_b.jpg>", "In 1970 it became a shopping arcade.", "The market hall" })
                Assert.Contains(part, screen);
            // The section text stays collapsed until its heading is tapped, and a second tap
            // collapses it again.
            Assert.DoesNotContain("Built in 1865", screen);
            Assert.Contains("Built in 1865, the hall sheltered the town's butchers and bakers.\nIts iron roof", Do("tap The market hall"));
            Assert.DoesNotContain("Built in 1865", Do("tap The market hall"));
            Assert.True(Sight(1).Visited);
        }

        [Fact]
        public void APictureOpensTheCarouselThereToZoomAndClose()
        {
            Ready();
            OpenSight1();
            // img_s1_b is the second of the two pictures in the carousel; pinch 2 doubles its
            // scale, and ic_close returns to the sight page.
            Assert.Contains("carousel: 2 of 2\n<picture img_s1_b.jpg>", Do("tap img_s1_b"));
            Assert.Contains("<picture img_s1_b.jpg> zoomed x2", Do("pinch 2"));
            Assert.Contains("== Old Market Hall ==", Do("tap ic_close"));
        }

        [Fact]
        public void BeforeAfterShowsBothPicturesAndTheSliderFades()
        {
            Ready();
            OpenSight1();
            var screen = Do("tap ic_beforeafter");
            // The slider starts at 1 with the new picture over the old one; slide 0.25 sets that
            // upper picture's opacity to 0.25.
            Assert.Contains("<picture beforeafterimg_s1_old.jpg>\n<picture beforeafterimg_s1_new.jpg>\nslider: 1", screen);
            Assert.Contains("<picture beforeafterimg_s1_new.jpg> opacity 0.25", Do("slide 0.25"));
            Assert.Contains("Scroll down", Do("tap ic_close"));
        }

        [Fact]
        public void PhotothequeHintsOnceAndComposesTheMail()
        {
            Ready();
            OpenSight1();
            Assert.Contains("-- alert: Phototheque --", Do("tap ic_fototeque"));
            // The photograph titles are joined with a comma and no space inside the HTML body that
            // the mail stub prints.
            Assert.Contains(Phone.SystemLines, l => l.Contains("body (Html): <p>Hello,</p><p>I would like to order copies of the following photographs: Market hall 1902,Market day 1925</p>"));
            // The Phototheque hint shows on the first tap only; the second tap raises no alert.
            Assert.DoesNotContain("-- alert", Do("tap OK", "tap ic_fototeque"));
        }

        [Fact]
        public void ARHintsThenShowsUnityWithTheSightsScene()
        {
            Ready();
            OpenSight1();
            Assert.Contains("-- alert: Augmented reality --", Do("tap ic_ar"));
            Do("tap OK");
            Assert.True(Phone.Unity.IsRunning());
            // The before/after value joins the two picture paths with a vertical bar, and captures
            // go to Home's captures folder.
            foreach (var line in new[] { "[unity] sight scene: location 'Old Market Hall (ID 1)'", $"  reference: {Home}/vdlcontent/augmentedimg_s1_refs", $"  before/after: {Home}/vdlcontent/beforeafterimg_s1_old.jpg|{Home}/vdlcontent/beforeafterimg_s1_new.jpg", $"  captures: {Home}/captures", "  locale: en" })
                Assert.Contains(line, Phone.SystemLines);
            // AR_REDIRECT and AR_LASTSEEN, here sight id 1, are stored when Unity opens;
            // ReturnFromAROpensTheMapTabAndClearsTheQueue relaunches with these set.
            Assert.True(Preferences.Get("AR_REDIRECT", false));
            Assert.Equal(1, Preferences.Get("AR_LASTSEEN", -1));
        }

        [Fact]
        public void QuizRightAnswerMarksItDoneAndGoesBack()
        {
            Ready();
            OpenSight1();
            var screen = Do("tap ic_quiz2");
            Assert.Contains("When was the market hall built?", screen);
            Assert.True(new[] { "1865", "1920", "1970" }.All(a => screen.Contains($"\n{a}\n")));
            Assert.Contains("-- alert: Not quite --", Do("tap 1920"));
            Assert.Contains("-- alert: Well done --", Do("tap OK", "tap 1865"));
            Assert.Contains("== Old Market Hall ==", Do("tap OK"));
            // The right answer stores QuizDone, and a relaunched Quiz tab still shows the
            // completed icon.
            Assert.True(Sight(1).QuizDone);
            Restart();
            Assert.Contains("Old Market Hall | ic_quiz2_complete", Do("tap Quiz"));
        }

        [Fact]
        public void QuizTabShowsProgressAndSharesTheScore()
        {
            Ready();
            Change(() => { Sight(1).Visited = Sight(1).QuizDone = true; Sight(2).Visited = true; });
            var screen = Do("tap Quiz");
            // The toolbar counts finished quizzes over all sights, 1 / 4, and the share text gives
            // this as 25 %.
            Assert.Contains("toolbar: [1 / 4]", screen);
            // Sight 2, visited but without a finished quiz, has no icon; sight 3, never visited,
            // shows the lock.
            Assert.Contains("- Old Market Hall | ic_quiz2_complete\n- Drapers' House\n- Grand Department Store | ic_locked", screen);
            Assert.Contains("Share your score?", Do("tap ic_share"));
            Do("tap Share");
            Assert.Contains(Phone.SystemLines, l => l.StartsWith("[share sheet]") && l.Contains("25 %") && l.Contains("(1 / 4)"));
            Change(() => Realms.Realm.GetInstance().RemoveAll());
            // With every Realm object removed the count reads 0 / 0; the tab is left and entered
            // again before it is read.
            Assert.Contains("toolbar: [0 / 0]", Do("tap Settings", "tap Quiz"));
        }

        [Fact]
        public void SettingsOpenTheWalkthroughMailAndBrowser()
        {
            Ready();
            Assert.Contains("VERSION\n1.3.0 (build 1)", Do("tap Settings"));
            Do("tap feedback", "tap Privacy", "tap Imprint");
            Assert.Contains(Phone.SystemLines, l => l == "[mail composer] to: feedback@app.example");
            Assert.Contains(Phone.SystemLines, l => l.Contains("App version: 1.3.0 (build 1)"));
            Assert.Contains("[browser] https://heritage-tour.example/privacy", Phone.SystemLines);
            Assert.Contains("[browser] https://heritage-tour.example/imprint", Phone.SystemLines);
            Assert.Contains("[Skip]", Do("tap introduction"));
        }

        [Fact]
        public void AnotherLanguageRebuildsTheAppInItAndIsKept()
        {
            Ready();
            Assert.Contains("(o) English", Do("tap Settings"));
            // Tapping the language already chosen asks nothing; another language asks first and,
            // after OK, rebuilds the tabs in French with Settings still selected.
            Assert.DoesNotContain("-- alert", Do("tap English"));
            Assert.Contains("-- alert: Change language --", Do("tap Français"));
            Assert.Contains("tabs: [Circuit] [Sites] [Quiz] [*Réglages]", Do("tap OK"));
            Assert.Equal("fr", Preferences.Get("USER_LOCALE", ""));
            Restart();
            // The fix is set only after the relaunch; the sight text then appears in French,
            // showing that the stored USER_LOCALE is applied at start.
            Environment.SetEnvironmentVariable("GUIDE_LOCATION", "49.6129592,6.1296808");
            Assert.Contains("En 1970, elle devint une galerie marchande.", Do("tap Sites", "tap Old Market"));
        }

        [Fact]
        public void ReturnFromAROpensTheMapTabAndClearsTheQueue()
        {
            Ready();
            Preferences.Set("AR_REDIRECT", true);
            Preferences.Set("AR_LASTSEEN", 1);
            Restart();
            // With AR_REDIRECT stored, the relaunch opens on the Sights tab and resets the flag to
            // false.
            Assert.Contains("tabs: [Tour] [*Sights] [Quiz] [Settings]", Phone.Screen());
            Assert.False(Preferences.Get("AR_REDIRECT", true));
        }

        [Fact]
        public void UnityCallbacksMarkTheSightTrackedAndMailTheCaptures()
        {
            Ready();
            OpenSight1();
            Do("tap ic_ar", "tap OK", "tap Capture", "tap Tracked");
            File.WriteAllText(Path.Combine(Home, "captures", "note.png"), "");
            Do("tap Send captures");
            // note.png, written beside the capture, is not attached: exactly one attachment comes
            // from the captures folder, and it is a .jpg.
            Assert.Single(Phone.SystemLines, l => l.StartsWith($"  attachment: {Home}/captures/"));
            Assert.Contains(Phone.SystemLines, l => l.EndsWith(".jpg") && l.StartsWith("  attachment"));
            // Back on the map, the AR queue opens the sight again, now with its badge.
            Assert.Contains("Previously tracked", Do("back", "back"));
        }
    }
}
