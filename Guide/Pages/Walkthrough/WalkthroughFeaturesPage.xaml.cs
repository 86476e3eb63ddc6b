/*
 * Shows a walkthrough screen without a navigation bar; its button stores a walkthrough-seen
 * preference, then opens the experimental walkthrough page modally.
 */
using System;
using Xamarin.Essentials;
using Guide.Helpers;
using Xamarin.Forms;

namespace Guide.Pages.Walkthrough
{
    public partial class WalkthroughFeaturesPage : ContentPage
    {
        public WalkthroughFeaturesPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // Set before the push, so the preference is already stored even if navigation throws.
            Preferences.Set(Constants.SettingWalkthroughSeen, true);
            await MyNavigation.PushModalAsync(Navigation, new WalkthroughExperimentalPage(), true);
        }
    }
}
