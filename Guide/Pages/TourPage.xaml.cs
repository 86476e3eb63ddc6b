/*
 * Tour page code-behind: it binds a fresh view model, shows the tracking how-to page modally
 * inside a navigation page when its button is clicked, and opens a fixed web address in the system
 * browser on a tap.
 */
using System;
using System.Threading.Tasks;
using Guide.Helpers;
using Guide.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourPage : ContentPage
    {
        MyViewModel vm;
        /// <summary>
        /// Returns the cached view model, or else casts BindingContext; a null result isn't cached,
        /// so the cast is retried on the next access.
        /// </summary>
        MyViewModel ViewModel => vm ?? (vm = BindingContext as MyViewModel);

        public TourPage()
        {
            InitializeComponent();

            BindingContext = vm = new MyViewModel();
        }

        async void TrackingHowToButton_Clicked (object sender, EventArgs e)
        {
            await OpenHowTo();
        }

        public async Task OpenHowTo()
        {
			await MyNavigation.PushModalAsync(Navigation,
			                                  new NavigationPage(new TrackingHowtoPage()), true);
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Xamarin.Essentials.Browser.OpenAsync(@"https://heritage-tour.example");
        }
	}
}
