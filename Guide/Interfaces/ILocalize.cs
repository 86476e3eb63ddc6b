/*
 * Contract for reading and setting the current culture used for localization.
 */
using System.Globalization;

namespace Guide.Interfaces
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
