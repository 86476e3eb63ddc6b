/*
 * Exposes read-only settings text: the app version with its build number, and the saved locale
 * preference, which falls back to App.UserLocale when none is stored.
 */
using System.ComponentModel;
using Xamarin.Essentials;

namespace Guide.ViewModels
{
    public class SettingsViewModel : MyViewModel, INotifyPropertyChanged
    {
        public string AppVersion
        {
            get { return $"{AppInfo.VersionString} (build {AppInfo.BuildString})"; }
        }

        public string UserLanguage
        {
            get { return Preferences.Get(Constants.UserLocale, App.UserLocale); }
        }
    }
}
