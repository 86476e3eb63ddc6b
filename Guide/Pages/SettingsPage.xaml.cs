/*
 * Backs a settings screen whose buttons send a walkthrough navigation message, compose a feedback
 * email with app and device details, or open the imprint and privacy pages in the browser. Picking
 * a language radio button sends a restart alert through the messaging service, and only when that
 * alert completes does ChangeLocale apply the culture, store it in preferences and rebuild the
 * main page. The ChangingLanguage flag is shared state that blocks further prompts between the
 * alert and the locale change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using FormsToolkit;
using Guide.ViewModels;
using Xamarin.Essentials;
using Guide.Interfaces;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        private SettingsViewModel vm;

        /// <summary>
        /// Returns the cached vm, or on first use casts BindingContext and caches it; yields null
        /// if BindingContext is not a SettingsViewModel.
        /// </summary>
        private SettingsViewModel ViewModel => vm ?? (vm = BindingContext as SettingsViewModel);


        public SettingsPage()
        {
            InitializeComponent();
            // Field and BindingContext get the same instance, so ViewModel returns it without
            // casting.
            BindingContext = vm = new SettingsViewModel();
        }


        private void ButtonOnboarding_Clicked(object sender, EventArgs e)
        {
            MessagingService.Current.SendMessage("navigate_walkthrough");
        }

        #region Feedback

        private async void ButtonFeedback_Clicked(object sender, EventArgs e)
        {
            try
            {
                var message = new EmailMessage
                {
                    Subject = Resx.Resources.EmailFeedbackSubject,
                    Body = string.Format(Resx.Resources.EmailFeedbackMessage, AppInfo.VersionString, AppInfo.BuildString, DeviceInfo.Model, DeviceInfo.Platform,
                    DeviceInfo.VersionString),
                    To = new List<string>() { "feedback@app.example" }
                };
                await Email.ComposeAsync(message);
            }
            catch (Exception ex)
            {
                //no email client
            }
        }

        #endregion

        private async void ButtonImprint_Clicked(object sender, EventArgs e)
        {
            await Browser.OpenAsync(new System.Uri(Resx.Resources.ImprintUrl));
        }

        private async void ButtonPrivacy_Clicked(object sender, EventArgs e)
        {
            await Browser.OpenAsync(new System.Uri(Resx.Resources.PrivacyUrl));
        }

        #region Language

        bool ChangingLanguage;

        private void OnLanguageRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var radioButton = sender as RadioButton;

            // Formatting turns the object Value into a string; a null Value becomes an empty
            // string.
            var choice = string.Format("{0}", radioButton.Value);

            // Ignores every radio event while a change is pending, such as the event for the
            // button being unchecked.
            if (ChangingLanguage)
                return;

            // Reselecting the stored locale (default App.UserLocale) prompts nothing.
            if (choice == Preferences.Get(Constants.UserLocale, App.UserLocale))
                return;

            ChangingLanguage = true;

            MessagingService.Current.SendMessage("message", new MessagingServiceAlert
            {
                Title = Resx.Resources.RestartTitle,
                Message = Resx.Resources.RestartDescription,
                Cancel = Resx.Resources.OkLabel,
                OnCompleted = () => ChangeLocale(choice)
            });
        }

        private void ChangeLocale(string choice)
        {
            var locale = DependencyService.Get<ILocalize>();

            CultureInfo ci;
            try
            {
                // An unknown culture name falls back to the platform's current culture, but the
                // raw choice is still stored below.
                ci = new CultureInfo(choice);
            }
            catch (CultureNotFoundException ex)
            {
                ci = locale.GetCurrentCultureInfo();
            }

            Resx.Resources.Culture = ci; // set the RESX for resource localization
            locale.SetLocale(ci); // set the Thread for locale-aware methods


            Preferences.Set(Constants.UserLocale, choice);

            // Cleared here so later selections prompt again.
            ChangingLanguage = false;

            // Update the UI for the new culture...     
            RootPage rootPage = new RootPage();
            // The rebuilt root opens on its fourth child, index 3, with text from the new resource
            // culture.
            rootPage.CurrentPage = rootPage.Children[3];
            Application.Current.MainPage = new NavigationPage(rootPage);
        }

        #endregion
    }
}
