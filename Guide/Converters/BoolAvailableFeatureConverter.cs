/*
 * Maps a bool to an opacity: true gives full opacity 1.0, and false dims the element to 0.25.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Guide.Converters
{
    public class BoolAvailableFeatureConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = 1.0;
            try
            {
                // A null or non-bool value makes the cast throw; the catch swallows that, so the
                // default 1.0 is returned.
                if (!(bool)value)
                {
                    result = .25;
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
