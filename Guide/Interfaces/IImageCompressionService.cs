/*
 * Contract for compressing an image file to a given percentage.
 */
namespace Guide.Interfaces
{
    public interface IImageCompressionService
    {
        string CompressImage(string sourceFile, string destinationFile, int compressionPercentage);
    }
}
