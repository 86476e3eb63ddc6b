/*
 * Picks an icon file name from a bool, using the binding parameter as the base name: with
 * parameter heart, true gives heart_full.png and false gives heart_empty.png.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Guide.Converters
{
    class FilledIconConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = $"{parameter}_empty.png";
            try
            {
                // Null or non-bool input throws on the cast and falls back to the empty variant.
                if ((bool)value)
                {
                    result = $"{parameter}_full.png";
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
