/*
 * Shows one hotspot's details and handles taps on its action icons. The constructor wraps the
 * given hotspot in a new HotspotsViewModel, makes it the binding context and builds collapsible
 * text sections from the hotspot's texts in the user's locale. Each time the page appears, it may
 * show a short scroll hint and marks the hotspot as visited in Realm. Each tap handler briefly
 * pulses the tapped icon and then opens one of: the augmented reality scene, a before/after page,
 * an email draft, a quiz or an image viewer. First-time hints are tracked in Preferences, so their
 * alerts stop once they are acknowledged.
 */
using FormsToolkit;
using Guide.Controls;
using Guide.Helpers;
using Guide.Interfaces;
using Guide.Models;
using AppResources = Guide.Resx.Resources;
using Guide.ViewModels;
using Realms;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HotspotPage : ContentPage
    {

        /// <summary>
        /// Set by the constructor; every handler reaches the hotspot through this field.
        /// </summary>
        private HotspotsViewModel vm;
        /// <summary>
        /// Falls back lazily to the binding context cast as HotspotsViewModel when the field is
        /// null; the cast yields null for any other type.
        /// </summary>
        private HotspotsViewModel ViewModel { get => (vm ?? (vm = BindingContext as HotspotsViewModel)); }

        public HotspotPage(Hotspot hotspot)
        {
            InitializeComponent();

            // The view model must exist before AddAccordion runs, because AddAccordion reads
            // vm.Hotspot.Texts.
            vm = new HotspotsViewModel() { Hotspot = hotspot };
            BindingContext = vm;

            AddAccordion();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            //show 3 times only
            int scrollHintSeen = Preferences.Get(Constants.ScrollHintSeen, 3);
            if (scrollHintSeen != 0)
            {
                ScrollDownLabel.IsVisible = true;
                // Returning false below makes this a one-shot timer that fires five seconds after
                // the page appears.
                Device.StartTimer(new TimeSpan(0, 0, 5), () =>
                {
                    // The label change is marshalled to the main thread because UI elements must
                    // be changed there.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ScrollDownLabel.IsVisible = false;
                    });
                    Preferences.Set(Constants.ScrollHintSeen, scrollHintSeen - 1);
                    return false;
                });
            }

            // Runs on every appearance, but MarkVisited only writes while the flag is still false.
            MarkVisited();
        }

        private void AddAccordion()
        {
            // Clearing first keeps a repeated call from stacking duplicate sections.
            AccordionDescription.Children.Clear();

            foreach (HotspotText hotspotText in vm.Hotspot.Texts)
            {
                #region custom accordion
                // Texts in other locales are skipped; if none match, the accordion stays empty.
                if (hotspotText.Locale == App.UserLocale)
                {
                    var category = hotspotText.Category;
                    var text = hotspotText.Text;
                    StackLayout stackCategoryTitle = new StackLayout
                    {
                        Padding = new Thickness(10, 5),
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0
                    };

                    var sectionIndicator = new Label
                    {
                        Text = "›",
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 20,
                        Padding = new Thickness(8, 5),
                        BackgroundColor = Color.FromHex("#413d7f"),
                        TextColor = Color.White,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    };
                    // Rotates the arrow glyph 90 degrees; the rotation stays when the tap handler
                    // later swaps the glyph text.
                    sectionIndicator.RotateTo(90);

                    Label labelSectionTitle = new Label
                    {
                        Text = category,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 20,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        LineBreakMode = LineBreakMode.WordWrap
                    };

                    //check if label has a title, else the boolean are not added to viewcell
                    if (category != string.Empty)
                    {
                        // The title row is added to the accordion before the description, so the
                        // header sits above its body, with the indicator at the end of the row.
                        stackCategoryTitle.Children.Add(labelSectionTitle);
                        AccordionDescription.Children.Add(stackCategoryTitle);
                        stackCategoryTitle.Children.Add(sectionIndicator);
                    }

                    // Starts hidden so titled sections begin collapsed; untitled sections are made
                    // visible further down.
                    StackLayout stackCategoryDescription = new StackLayout
                    {
                        Padding = new Thickness(10, 0),
                        IsVisible = false,
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.EndAndExpand
                    };

                    // Backslashes are removed; CR and LF stay, so the text keeps its line breaks.
                    Label labelDescription = new Label
                    {
                        FormattedText = text.Replace("\\", "")
                    };
                    // Each description goes in its own container, so the tap handler can toggle
                    // the whole body at once.
                    stackCategoryDescription.Children.Add(labelDescription);

                    // Add tap gestures
                    if (category != string.Empty)
                    {
                        TapGestureRecognizer tapGestureRecognizerAccordion = new TapGestureRecognizer();
                        // Toggles the body and picks the glyph from the new visibility: hidden
                        // shows the closed arrow, visible the open one. The arrow then pulses, and
                        // the scroll view jumps to its top without animation.
                        tapGestureRecognizerAccordion.Tapped += async (s, e) => {
                            //mise a jour des valeurs des variables
                            stackCategoryDescription.IsVisible = !stackCategoryDescription.IsVisible;
                            if (!stackCategoryDescription.IsVisible)
                            {
                                sectionIndicator.Text = "›";
                            }
                            else
                            {
                                sectionIndicator.Text = "‹";
                            }
                            await ScaleImage(sectionIndicator);
                            await ScrollViewContent.ScrollToAsync(ScrollViewContent, ScrollToPosition.Start, false);

                        };
                        stackCategoryTitle.GestureRecognizers.Add(tapGestureRecognizerAccordion);
                    }
                    else
                    {
                        // A section with an empty category has no header and no tap target, so its
                        // text is always shown.
                        stackCategoryDescription.IsVisible = true;
                    }

                    AccordionDescription.Children.Add(stackCategoryDescription);
                }

                #endregion
            }
        }

        private void MarkVisited()
        {
            if (!vm.Hotspot.Visited)
            {
                // Realm.GetInstance opens the default realm; changes to a managed object must
                // happen inside a Write transaction.
                var realm = Realm.GetInstance();
                realm.Write(() =>
                {
                    vm.Hotspot.Visited = true;
                });
            }
        }

        private async void ImageAugmented_Tapped(object sender, EventArgs e)
        {
            // The icon shows its filled variant during the pulse, and then its previous source is
            // restored.
            var oldImg = AugmentedImage.Source;
            AugmentedImage.Source = ImageSource.FromFile("ic_ar_filled");
            await ScaleImage(sender as ContentView);
            AugmentedImage.Source = oldImg;

            // On first use, the scene opens only when the hint alert completes, and the flag is
            // set at the same point, so later taps open the scene directly.
            if (!Preferences.Get(Constants.AugmentedRealityHintSeen, false))
            {
                MessagingService.Current.SendMessage<MessagingServiceAlert>("message",
                    new MessagingServiceAlert
                    {
                        Title = AppResources.AugmentedRealityHintAlertTitle,
                        Message = AppResources.AugmentedRealityHintAlertDescription,
                        Cancel = AppResources.OkLabel,
                        OnCompleted = () =>
                        {
                            OpenUnity();
                            Preferences.Set(Constants.AugmentedRealityHintSeen, true);
                        }
                    });
            }
            else
            {
                OpenUnity();
            }
        }

        private void OpenUnity()
        {
            // Records that the AR view was opened and which hotspot id it was opened for.
            Preferences.Set(Constants.ARRedirect, true);
            Preferences.Set(Constants.ARLastSeen, vm.Hotspot.Id);
            Interfaces.IUnityUtils unityUtils = DependencyService.Get<Interfaces.IUnityUtils>();
            // The scene is shown first; SetupScene then passes it the data built below.
            unityUtils.ShowUnity();

            CultureInfo ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

            // Without before/after images, this stays a lone separator, meaning two empty parts.
            // Otherwise it holds the old and new image paths joined by a pipe, for example
            // old|new.
            string beforeAfter = "|";

            if (vm.Hotspot.IsBeforeAfter)
            {
                beforeAfter = $"{vm.Hotspot.BeforeAfterImagesOldOriginal}|{vm.Hotspot.BeforeAfterImagesNewOriginal}";
            }

            // Flags are passed as the string "true" or as an empty string.
            string trackingFailureNotice = Preferences.Get(Constants.HideARTrackingFailureNotice, false) ? "true" : string.Empty;
            string augmentedHintSeen = Preferences.Get(Constants.AugmentedRealityHintSeen, false) ? "true" : string.Empty;
            // Only the first augmented image is used, so AugmentedImages must hold at least one
            // entry or the indexing throws.
            ARSceneData arSceneData = new ARSceneData()
            {
                LocationData = $"{vm.Hotspot.Name} (ID {vm.Hotspot.Pin})",
                ReferenceImages = vm.Hotspot.AugmentedImages[0].AugmentedImageReferenceDirOriginal,
                PreviewImage = vm.Hotspot.AugmentedImages[0].AugmentedImagePreviewOriginal,
                OverlayImage = vm.Hotspot.AugmentedImages[0].AugmentedImageOverlayOriginal,
                BeforeAfter = beforeAfter,
                FilePath = Constants.GetCapturePath(),
                Locale = ci.TwoLetterISOLanguageName
            };
            unityUtils.SetupScene(arSceneData, augmentedHintSeen, trackingFailureNotice);
        }

        private async void ImageBeforeAfter_Tapped(object sender, EventArgs e)
        {
            var oldImg = BeforeAfterImage.Source;
            BeforeAfterImage.Source = ImageSource.FromFile("ic_beforeafter_filled");
            await ScaleImage(sender as ContentView);
            BeforeAfterImage.Source = oldImg;

            // The before/after page is wrapped in its own NavigationPage and pushed modally with
            // animation.
            await MyNavigation.PushModalAsync(Navigation,
                new NavigationPage(new BeforeAfterPage(vm.Hotspot)), true);
        }

        private async void ImagePrint_Tapped(object sender, EventArgs e)
        {
            // Nothing here waits for the hint alert; the flag is set only when the alert
            // completes.
            if (!Preferences.Get(Constants.FotothequeHintSeen, false))
            {
                MessagingService.Current.SendMessage<MessagingServiceAlert>("message",
                    new MessagingServiceAlert
                    {
                        Title = AppResources.FotothequeHintAlertTitle,
                        Message = AppResources.FotothequeHintAlertDescription,
                        Cancel = AppResources.OkLabel,
                        OnCompleted = () =>
                        {
                            Preferences.Set(Constants.FotothequeHintSeen, true);
                        }
                    });
            }
            var oldImg = FototequeImage.Source;
            FototequeImage.Source = ImageSource.FromFile("ic_fototeque_filled");
            await ScaleImage(sender as ContentView);
            FototequeImage.Source = oldImg;

            // The photo library names are joined with commas and inserted into the localized body
            // template; for example, names A and B give A,B.
            var msg = String.Format(AppResources.RequestFotothequeMailMessage, string.Join(",", vm.Hotspot.PhotothequeNames));

            var message = new EmailMessage
            {
                Subject = AppResources.RequestFotothequeMailSubject,
                Body = msg,
                To = new System.Collections.Generic.List<string> { "phototheque@city.example" },
                BodyFormat = EmailBodyFormat.Html,
            };

            // Failures to open the mail composer are caught, so this async void handler does not
            // let an exception escape and crash the app.
            try
            {
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                // Email is not supported on this device
            }
            catch (Exception)
            {
                // Some other exception occurred
            }
        }

        private async void ImageQuiz_Tapped(object sender, EventArgs e)
        {
            // Guards against a view model without a hotspot before Visited is read.
            if (vm.Hotspot == null)
            {
                return;
            }

            // The quiz opens only for a visited hotspot; otherwise an alert is shown and the
            // handler stops before the icon animation.
            if (!vm.Hotspot.Visited)
            {
                MessagingService.Current.SendMessage<MessagingServiceAlert>("message",
                    new MessagingServiceAlert
                    {
                        Title = AppResources.TrackNotVisitedTitle,
                        Message = AppResources.TrackNotVisitedDescription,
                        Cancel = AppResources.OkLabel
                    });
                return;
            }

            var oldImg = QuizImage.Source;
            QuizImage.Source = ImageSource.FromFile("ic_quiz2_filled");
            await ScaleImage(sender as ContentView);
            QuizImage.Source = oldImg;

            await MyNavigation.PushAsync(Navigation,
                new QuizPage(vm.Hotspot), true);
        }

        private async void Image_Tapped(object sender, EventArgs e)
        {
            // Only Image senders are handled; the tapped image is passed to ImagePage together
            // with the hotspot's image list.
            var el = (sender as Image);
            if (el == null)
            {
                return;
            }

            await MyNavigation.PushModalAsync(Navigation, new NavigationPage(
                new ImagePage(el, vm.Hotspot.ImagesOriginal)), true);
        }

        /// <summary>
        /// Scales the view to 1.4 times and back, 75 ms each way, about 150 ms in total; callers
        /// await it, so their icon swaps last for the whole pulse.
        /// </summary>
        async System.Threading.Tasks.Task ScaleImage(View imageIcon)
        {
            await imageIcon.ScaleTo(1.4, 75);
            await imageIcon.ScaleTo(1, 75);
        }
    }
}
