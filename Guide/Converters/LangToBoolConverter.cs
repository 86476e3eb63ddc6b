/*
 * Binds one way only, since ConvertBack throws; the bound value must be the SettingsViewModel
 * itself.
 */
using System;
using System.Globalization;
using Guide.ViewModels;
using Xamarin.Forms;

namespace Guide.Converters
{
    /// <summary>
    /// True when the parameter is the settings view model's UserLanguage.
    /// </summary>
    public class LangToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value gives null, and string.Format never returns null, so the result is
            // false.
            return (value as SettingsViewModel)?.UserLanguage == string.Format("{0}", parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
