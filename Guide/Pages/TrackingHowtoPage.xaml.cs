/*
 * Page for an augmented reality tracking demo: the user can close it or start the demo. The button
 * handler first asks the platform whether augmented reality is supported; if not, it posts an
 * alert through MessagingService and stops. Otherwise it shows the Unity view, builds scene data
 * from the bundled card images, and passes that data to Unity.
 */
using FormsToolkit;
using Guide.Extensions;
using Guide.Interfaces;
using Guide.Models;
using Guide.Resx;
using System;
using Xamarin.Forms;

namespace Guide.Pages
{
    public partial class TrackingHowtoPage : ContentPage
    {
        public TrackingHowtoPage()
        {
            InitializeComponent();
        }

        async void ToolbarItemClose_Clicked(object sender, EventArgs e)
        {
            // Removes this page from the modal stack, so it must have been pushed modally.
            await Navigation.PopModalAsync();
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // Returning here means an unsupported device never shows the Unity view.
            if (!DependencyService.Get<IAugmentedReality>().CheckSupport()) {
                MessagingService.Current.SendMessage("message", new MessagingServiceAlert {
                        Title = Resx.Resources.AugmentedRealityNotSupportedAlertTitle,
                        Message = Resx.Resources.AugmentedRealityNotSupportedAlertDescription,
                        Cancel = Resx.Resources.OkLabel
                });

                return;
            }

            var unity = DependencyService.Get<IUnityUtils>();

            unity.ShowUnity();

            var cardPath = "CardDemo/card.jpg".ToPlatform("CardDemo", "carddemo");
            var overlayPath = "CardDemo/overlay.jpg".ToPlatform("CardDemo", "carddemo");

            // The same card image serves as both the reference image for tracking and the preview
            // image.
            var data = new ARSceneData {
                LocationData = "",
                ReferenceImages = cardPath,
                PreviewImage = cardPath,
                OverlayImage = overlayPath,
                BeforeAfter = "|",
                FilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                Locale = Resx.Resources.Culture.TwoLetterISOLanguageName,
            };

            unity.SetupSimpleTracking(data);
        }
    }
}
