/*
 * Walkthrough screen shown without a navigation bar; its button records the walkthrough as seen in
 * stored preferences, then opens the app proper.
 */
using System;
using Xamarin.Forms;

namespace Guide.Pages.Walkthrough
{
    public partial class WalkthroughExperimentalPage : ContentPage
    {
        public WalkthroughExperimentalPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            Xamarin.Essentials.Preferences.Set(Constants.SettingWalkthroughSeen, true);
            var root = new RootPage();
            var navPage = new NavigationPage(root);
            // Replacing MainPage rather than pushing leaves no back navigation to the walkthrough.
            Application.Current.MainPage = navPage;
        }
    }
}
