/*
 * Builds the local file path of a downloaded image from its relative name, placing it under the
 * documents folder and Constants.FileDirectory.
 */
using System;
using System.IO;

namespace Guide.Extensions
{
    public static class ImageExtension
    {
        public static string ToPlatform(
            this string self,
             string search = null,
            string replace = null)
        {
            string image = self;
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
            {
                if (search != null && replace != null)
                    image = image.Replace(search, replace);
                // Android flattens the name into a single file, so img/a.png becomes img_a.png;
                // other platforms keep the slashes as subfolders.
                image = image.Replace("/", "_");
            }
                
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Constants.FileDirectory, image);
            return path;
        }
    }
}
