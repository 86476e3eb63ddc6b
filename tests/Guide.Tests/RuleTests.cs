/*
 * Drives the phone with text commands through the PhoneTest helpers and asserts on the returned
 * screen text, covering refusals, fallbacks and missing content. Conditions come from process
 * environment variables or a stored preference.
 */
using System;
using Xamarin.Essentials;
using Xunit;

namespace Guide.Tests
{
    /// <summary>The branches and error paths that the jobs rest on.</summary>
    public class RuleTests : PhoneTest
    {
        [Fact]
        public void RefusedPermissionKeepsTheStepAndShowsTheAlert()
        {
            Environment.SetEnvironmentVariable("GUIDE_PERMISSIONS", "denied");
            Ready(walkthroughSeen: false);
            var screen = Do("tap Next", "tap Allow");
            Assert.Contains("-- alert: Location access --", screen);
            // The Allow button still being on screen shows the permission step was not left
            // behind.
            Assert.Contains("[Allow]", screen);
        }

        [Fact]
        public void UnsupportedARShowsAnAlertAndNoUnity()
        {
            Environment.SetEnvironmentVariable("GUIDE_AR", "unsupported");
            Ready();
            Assert.Contains("-- alert: Not supported --", Do("tap What is tracking", "tap Try it with the card"));
            // Both checks are needed: the alert alone would not show that Unity never started.
            Assert.False(Phone.Unity.IsRunning());
        }

        [Fact]
        public void QuizOfAnUnvisitedSightOnlyAlerts()
        {
            Ready();
            var screen = Do("tap Quiz", "tap Drapers");
            Assert.Contains("-- alert: Not visited yet --", screen);
            // The quiz heading confirms the alert appears over the quiz rather than a sight
            // screen.
            Assert.Contains("== Quiz ==", screen);
        }

        [Fact]
        public void AnyOtherDeviceLanguageFallsBackToEnglishTexts()
        {
            Ready();
            Preferences.Set("USER_LOCALE", "es");
            // The locale is stored between Ready and Restart, so the restarted session begins with
            // it.
            Restart();
            var screen = OpenSight1();
            Assert.Contains("In 1970 it became a shopping arcade.", screen);
            Assert.DoesNotContain("En 1970", screen);
        }

        [Fact]
        public void ASightWithoutFeaturesShowsNoFeatureButtons()
        {
            Ready();
            Environment.SetEnvironmentVariable("GUIDE_LOCATION", "49.6120592,6.1271808");
            var screen = Do("tap Sights", "tap Corn Exchange");
            Assert.Contains("== Corn Exchange ==", screen);
            // Icon names stand for the quiz and AR buttons, so their absence means neither was
            // drawn.
            Assert.DoesNotContain("ic_quiz2", screen);
            Assert.DoesNotContain("ic_ar", screen);
        }
    }
}
