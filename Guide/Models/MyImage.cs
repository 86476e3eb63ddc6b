/*
 * Holds only the file name of an image.
 */
namespace Guide.Models
{
    public class MyImage
    {
        public string FileName { get; set; }
    }
}
