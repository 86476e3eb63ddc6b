/*
 * Map pin carrying an extra integer Number besides the standard pin data.
 */
using Guide.Models;
using Xamarin.Forms.Maps;

namespace Guide.Helpers
{
    public class CustomPin:Pin
    {
        public int Number { get; set; }
    }
}
