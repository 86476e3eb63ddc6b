/*
 * Guards page pushes with one static flag, so a second push requested while another is still
 * awaited is silently dropped.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Guide.Helpers
{
    public static class MyNavigation
    {
        /// <summary>
        /// Shared by both methods, so a pending modal push also blocks a normal push and vice
        /// versa.
        /// </summary>
        private static bool navigating = false;

        public static async Task PushAsync(INavigation navigation, Page page, bool animate = true)
        {
            // The dropped call returns a completed task without pushing the page.
            if (navigating)
                return;
            navigating = true;
            try
            {
                await navigation.PushAsync(page, animate);
            }
            finally
            {
                // Reset also when the push throws, so later pushes are not blocked.
                navigating = false;
            }
        }

        public static async Task PushModalAsync(INavigation navigation, Page page, bool animate = true)
        {
            if (navigating)
                return;

            navigating = true;
            try
            {
                await navigation.PushModalAsync(page, animate);
            }
            finally
            {
                navigating = false;
            }
        }
    }
}
