/*
 * Turns a byte array into an ImageSource backed by a memory stream, or returns null when the value
 * is null.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Guide.Converters
{
    public class ByteToImageConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource _imageSource = null;
            if (value != null)
            {
                
                byte[] imageAsBytes = (byte[])value;
                // Each call of this factory creates a new stream over the same array, so every
                // load reads from the start.
                _imageSource = ImageSource.FromStream(() => new MemoryStream(imageAsBytes));
            }

            return _imageSource;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
