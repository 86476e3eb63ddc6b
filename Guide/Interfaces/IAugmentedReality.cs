/*
 * Contract for reporting whether augmented reality is supported.
 */
namespace Guide.Interfaces
{
    public interface IAugmentedReality
    {
        bool CheckSupport();
    }
}
