/*
 * Shows any bound value as upper-case text, formatting it to a string first; a null value becomes
 * an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Guide.Converters
{
    public class ToUpperConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Format("{0}", value);

            if (!string.IsNullOrEmpty(result))
            {
                return result.ToUpper();
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse binding always yields an empty string rather than the original value.
            return string.Empty;
        }
    }
}
