/*
 * First walkthrough screen, shown without a navigation bar. The skip button stores the
 * walkthrough-seen flag and makes a new RootPage navigation stack the main page, while the next
 * button opens the location step modally.
 */
using System;
using Realms;
using Guide.Helpers;
using Xamarin.Forms;

namespace Guide.Pages.Walkthrough
{
    public partial class WalkthroughPage : ContentPage
    {
        public WalkthroughPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            Xamarin.Essentials.Preferences.Set(Constants.SettingWalkthroughSeen, true);
            var root = new RootPage();
            var navPage = new NavigationPage(root);
            Application.Current.MainPage = navPage;
        }

        /// <summary>
        /// async void because it is an event handler, so exceptions from the push reach no caller.
        /// </summary>
        async void NextButton_Clicked(object sender, EventArgs e)
        {
            await MyNavigation.PushModalAsync(Navigation, new WalkthroughLocationPage(), true);
        }
    }
}
