/*
 * Navigation page that takes its title and icon from the root page it wraps.
 */
using Xamarin.Forms;

namespace Guide.Pages
{
    public class MyNavigationPage : NavigationPage
    {
        public MyNavigationPage(Page root) : base(root)
        {
            Title = root.Title;
            IconImageSource = root.IconImageSource;
        }
    }
}
