/*
 * Maps a bool to an opacity, showing the element at 1.0 when true and hiding it at 0.0 when false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Guide.Converters
{
    public class BoolOpacityConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = 1.0;
            try
            {
                // Null or non-bool input throws on the cast and ends at the fully visible 1.0.
                if (!(bool)value)
                {
                    result = 0.0;
                }
                return result;
            }
            catch (Exception)
            {
            }

            return result;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
