/*
 * Full-screen page that downloads and unzips content when its button is tapped, then records the
 * installed content version, closes itself and, unless data protection was already accepted, sends
 * a navigate_data message.
 */
using System;
using FormsToolkit;
using Guide.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Guide.Pages
{
    public partial class DownloadPage : ContentPage
    {
        DownloadViewModel vm;

        DownloadViewModel ViewModel => vm ?? (vm = BindingContext as DownloadViewModel);

        public DownloadPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = vm = new DownloadViewModel();
            // The text set in XAML serves as the format string, so its placeholder receives the
            // download size in MB.
            DownloadDescription.Text = String.Format(DownloadDescription.Text, Constants.DownloadSizeInMB);
        }

        async void Button_Clicked(object sender, System.EventArgs e)
        {
            bool success = await vm.DownloadFiles();
            if (success)
            {
                // Unzipping runs only after a successful download; if either step fails, no
                // preference is written and the page stays open.
                success = await vm.UnzipFiles();
            }
            if (success)
            {
                Preferences.Set(Constants.ContentDownloaded, true);
                Preferences.Set(Constants.ContentVersion, Constants.ContentVersionCurrent);
                await Navigation.PopModalAsync(true);
                if (!Preferences.Get(Constants.DataProtectionAccepted, false))
                    MessagingService.Current.SendMessage("navigate_data");
            }
        }
    }
}
