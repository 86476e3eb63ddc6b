/*
 * Records the user's acceptance of the data protection notice in persistent preferences when the
 * button is tapped, then closes the page.
 */
using System;
using Guide.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataProtectionPage : ContentPage
    {
        public DataProtectionPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            Preferences.Set(Constants.DataProtectionAccepted, true);
            // Pops the top modal page, so this page must have been pushed with PushModalAsync.
            await Navigation.PopModalAsync();
        }
    }
}
