/*
 * Starts the Xamarin.Forms app. It picks a UI culture from a stored preference or from the device,
 * then shows either the walkthrough or the root page. App-wide alert, question, choice and
 * navigation messages are routed to the current main page. Those subscriptions are added on resume
 * and removed on sleep, and isInitialized ensures each handler is registered once per foreground
 * period. On the first resume, a navigation message may be sent, and it relies on the
 * subscriptions registered earlier in that same call.
 */
using FormsToolkit;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Guide.Interfaces;
using Guide.Pages;
using Guide.Pages.Walkthrough;
using Guide.ViewModels;
using Device = Xamarin.Forms.Device;
using Guide.Helpers;
using Guide.Resx;

namespace Guide
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// True while the messaging subscriptions are registered; OnResume sets it and OnSleep
        /// clears it.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Maps the device culture to "de", "fr" or "en". "en" is used when no culture is returned
        /// or when the two-letter name contains neither code; for example, a French device culture
        /// gives "fr".
        /// </summary>
        public static string UserLocale
        {
            get
            {
                var culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                if (culture != null)
                {
                    var locale = culture.TwoLetterISOLanguageName;
                    if (locale.Contains("de"))
                    {
                        return "de";
                    }
                    if (locale.Contains("fr"))
                    {
                        return "fr";
                    }
                }

                return "en";
            }
        }
        /// <summary>
        /// Limits the startup navigation check in OnResume to the first resume of this App
        /// instance.
        /// </summary>
        private bool firstRun = true;

        public App()
        {
            var ls = DependencyService.Get<ILocalize>();
            var systemCulture = ls.GetCurrentCultureInfo();
            // The stored locale defaults to UserLocale, so without a saved value the device
            // mapping is used. A stored name that is not a valid culture throws
            // CultureNotFoundException, and the code falls back to the device culture.
            if (!string.IsNullOrEmpty(Preferences.Get(Constants.UserLocale, UserLocale)))
            {
                try
                {
                    systemCulture = new CultureInfo(Preferences.Get(Constants.UserLocale, UserLocale));
                }
                catch (CultureNotFoundException)
                {
                    systemCulture = ls.GetCurrentCultureInfo();
                }
            }

            // Set before InitializeComponent and before the main page is built, so localized
            // strings read while constructing them use this culture.
            Resx.Resources.Culture = systemCulture;

            ls.SetLocale(systemCulture);
            InitializeComponent();

            MyViewModel.Init();

            // Shows the walkthrough until the seen flag is stored as true; after that the app
            // starts on RootPage.
            if (!Preferences.Get(Constants.SettingWalkthroughSeen, false))
            {
                MainPage = new WalkthroughPage();
            }
            else
            {
                MainPage = new RootPage();
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            ARUtils.ClearARQueue();
            // Runs the resume logic at launch, so subscriptions and the first-run check exist from
            // the start.
            OnResume();
        }

        protected override void OnSleep()
        {
            // A sleep with nothing registered does nothing, so the unsubscribes never run twice in
            // a row.
            if (!isInitialized)
            {
                return;
            }

            isInitialized = false;
            // Every subscription is dropped, so the next resume adds each handler once.
            MessagingService.Current.Unsubscribe("navigate_data");
            MessagingService.Current.Unsubscribe("navigate_download");
            MessagingService.Current.Unsubscribe("navigate_walkthrough");
            MessagingService.Current.Unsubscribe<MessagingServiceChoice>("choice");
            MessagingService.Current.Unsubscribe<MessagingServiceQuestion>("question");
            MessagingService.Current.Unsubscribe<MessagingServiceAlert>("message");

            // On iOS, a running Unity view is hidden when the app goes to the background.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var unityUtils = DependencyService.Get<IUnityUtils>();
                if (unityUtils.IsRunning()) // unity is running
                {
                    unityUtils.HideUnity();
                }
            }
        }

        /// <summary>
        /// Public way to rerun the resume logic. The isInitialized guard prevents duplicate
        /// subscriptions, and firstRun keeps startup navigation from being sent again.
        /// </summary>
        public void OnSecondResume()
        {
            OnResume();
        }

        protected override void OnResume()
        {
            if (!isInitialized)
            {
                RegisterMessagingService();
                isInitialized = true;
            }

            if (firstRun)
            {
                // Only one startup page is pushed: content updates take precedence, and the
                // data-protection page appears only when no update is needed and it has not been
                // accepted.
                if (ARUtils.ContentNeedsUpdating())
                {
                    MessagingService.Current.SendMessage("navigate_download");
                }
                else if(!Preferences.Get(Constants.DataProtectionAccepted, false))
                {
                    MessagingService.Current.SendMessage("navigate_data");
                }

                firstRun = false;
            }
        }

        // handle different messages throughout the app
        private static void RegisterMessagingService()
        {
            MessagingService.Current.Subscribe<MessagingServiceAlert>("message", async (m, message) =>
            {
                // The task is null when there is no current app or main page; the message is then
                // dropped and OnCompleted is never invoked.
                var task = Current?.MainPage?.DisplayAlert(message.Title, message.Message, message.Cancel);
                if (task == null)
                {
                    return;
                }

                await task;
                message?.OnCompleted?.Invoke();
            });

            MessagingService.Current.Subscribe<MessagingServiceQuestion>("question", async (m, question) =>
            {
                var task = Current?.MainPage?.DisplayAlert(question.Title, question.Question, question.Positive, question.Negative);
                if (task == null)
                {
                    return;
                }

                // The result is true when the Positive button is chosen and false for Negative.
                var result = await task;
                question?.OnCompleted?.Invoke(result);
            });

            MessagingService.Current.Subscribe<MessagingServiceChoice>("choice", async (m, choice) =>
            {
                var task = Current?.MainPage?.DisplayActionSheet(choice.Title, choice.Cancel, choice.Destruction, choice.Items);
                if (task == null)
                {
                    return;
                }

                // The action sheet returns the text of the chosen button.
                var result = await task;
                choice?.OnCompleted?.Invoke(result);
            });

            MessagingService.Current.Subscribe("navigate_data", async m =>
            {
                await PushPage(new MyNavigationPage(new DataProtectionPage()));
            });

            MessagingService.Current.Subscribe("navigate_download", async m =>
            {
                await PushPage(new MyNavigationPage(new DownloadPage()));
            });

            MessagingService.Current.Subscribe("navigate_walkthrough", async m =>
            {
                await PushPage(new MyNavigationPage(new WalkthroughPage()));
            });
        }


        private static async Task PushPage(Page page)
        {
            // Without a main page there is nothing to push onto, so the page is discarded.
            var nav = Current?.MainPage?.Navigation;
            if (nav == null)
            {
                return;
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                // Android gets a 100 ms pause before the modal push; other platforms push
                // immediately.
                await Task.Delay(100);
            }

            await MyNavigation.PushModalAsync(nav, page, true);
        }

    }
}
