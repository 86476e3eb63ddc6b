/*
 * Walkthrough step that checks camera permission when built, then uses one button either to
 * request permission or, once it is granted, to open the next walkthrough page modally.
 */
using System;
using Guide.Resx;
using Guide.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Guide.Helpers;

namespace Guide.Pages.Walkthrough
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughCameraPage : ContentPage
    {
        WalkthroughViewModel vm;
        /// <summary>
        /// Returns the cached vm, otherwise casts BindingContext, which gives null if the context
        /// is another type.
        /// </summary>
        WalkthroughViewModel ViewModel => vm ?? (vm = BindingContext as WalkthroughViewModel);

        public WalkthroughCameraPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = vm = new WalkthroughViewModel();
            // Subscribing before the permission check lets a result raised during the check still
            // update the button label.
            vm.PropertyChanged += Property_Changed;
            vm.CheckCameraPermission();
        }

        void Property_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only this property changes the button; other notifications are ignored.
            if (e.PropertyName == "CameraPermissionGranted")
            {
                if (vm.CameraPermissionGranted)
                {
                    NextButton.Text = Resx.Resources.NextLabel;
                }
                else
                {
                    NextButton.Text = Resx.Resources.GrantPermissionLabel;
                }
            }
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // This branch matches the label chosen in Property_Changed, so the text shows what a
            // tap will do.
            if (!vm.CameraPermissionGranted)
            {
                vm.RequestCameraPermission();
            }
            else
            {
                await MyNavigation.PushModalAsync(Navigation, new WalkthroughAugmentedPage(), true);
            }
        }
    }
}
