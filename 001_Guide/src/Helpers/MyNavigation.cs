using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Guide.Helpers
{
    public static class MyNavigation
    {
        /// <summary>
        /// Shared by both methods, so a push in progress blocks pushes of either kind.
        /// </summary>
        private static bool navigating = false;

        public static async Task PushAsync(INavigation navigation, Page page, bool animate = true)
        {
            // A second tap during a running push is dropped rather than queued.
            if (navigating)
                return;
            navigating = true;
            await navigation.PushAsync(page, animate);
            // Not reset if the push throws, which would block every later push.
            navigating = false;
        }

        public static async Task PushModalAsync(INavigation navigation, Page page, bool animate = true)
        {
            if (navigating)
                return;

            navigating = true;
            await navigation.PushModalAsync(page, animate);
            navigating = false;
        }
    }
}
