/*
 * Builds the root tabbed page with four tabs (tour, map, quizzes, settings), each wrapped in its
 * own MyNavigationPage, and hides the outer navigation bar. At startup it reads the queue from
 * ARUtils and may open the map tab first or clear that queue.
 */
using Guide.Helpers;
using Guide.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace Guide.Pages
{
    public class RootPage : Xamarin.Forms.TabbedPage
    {
        public RootPage()
        {
            // This platform-specific setting moves the tabs to the bottom and only takes effect on
            // Android.
            this.On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            Children.Add(new MyNavigationPage(new TourPage()));
            Children.Add(new MyNavigationPage(new MapPage()));
            Children.Add(new MyNavigationPage(new QuizesPage()));
            Children.Add(new MyNavigationPage(new SettingsPage()));


            var arToDisplay = ARUtils.GetARQueue();
            if (arToDisplay.Item1)
            {
                // Item2 must be positive and the platform must be Android; otherwise a flagged
                // queue is cleared instead.
                if (Device.RuntimePlatform == Device.Android && arToDisplay.Item2 > 0)
                {
                    // Index 1 is the map tab, so changing the order of the Children.Add calls
                    // above changes which tab opens.
                    this.CurrentPage = this.Children[1];
                }
                else
                    ARUtils.ClearARQueue();
            }
        }
    }
}
