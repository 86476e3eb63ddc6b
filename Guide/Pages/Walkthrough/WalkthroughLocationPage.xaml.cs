/*
 * Walkthrough step that asks for location permission before moving on. The page creates its own
 * view model, listens for changes to the permission flag to switch the button label between "grant
 * permission" and "next", and then starts the permission check. The button either requests
 * permission or, once it is granted, opens the camera walkthrough page modally.
 */
using Guide.Helpers;
using Guide.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Pages.Walkthrough
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughLocationPage : ContentPage
    {
        WalkthroughViewModel vm;
        WalkthroughViewModel ViewModel => vm ?? (vm = BindingContext as WalkthroughViewModel);

        public WalkthroughLocationPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = vm = new WalkthroughViewModel();
            // Subscribing before the check starts means any permission change the check raises
            // reaches the button label.
            vm.PropertyChanged += Property_Changed;
            vm.CheckLocationPermission();
        }

        void Property_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name is matched as a plain string, so renaming the view model property
            // would stop the label from updating.
            if (e.PropertyName == "LocationPermissionGranted")
            {
                if (vm.LocationPermissionGranted)
                    NextButton.Text = Guide.Resx.Resources.NextLabel;
                else
                    NextButton.Text = Guide.Resx.Resources.GrantPermissionLabel;
            }
        }

        async void Button_Clicked(object sender, System.EventArgs e)
        {
            // If permission is still missing, tapping requests it, and the label changes through
            // Property_Changed. Once permission is granted, the same button moves on to the camera
            // step.
            if (!vm.LocationPermissionGranted)
                vm.RequestLocationPermission();
            else
                await MyNavigation.PushModalAsync(Navigation, new WalkthroughCameraPage(), true);
        }
    }
}
