using System.Globalization;
using Guide.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(Guide.Helpers.Localize))]
namespace Guide.Helpers
{
    /// <summary>
    /// ILocalize over .NET cultures: the current UI culture is the app's language.
    /// </summary>
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }

        public void SetLocale(CultureInfo ci)
        {
            CultureInfo.CurrentCulture = ci;
            CultureInfo.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
        }
    }
}
