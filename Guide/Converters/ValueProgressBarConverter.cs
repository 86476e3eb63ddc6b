using System;
using System.Globalization;
using Xamarin.Forms;

namespace Guide.Converters
{
    /// <summary>
    /// Maps a percent from 0 to 100 to the progress bar's 0 to 1.
    /// </summary>
    public class ValueProgressBarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)value / 100;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)value * 100;
        }
    }
}
