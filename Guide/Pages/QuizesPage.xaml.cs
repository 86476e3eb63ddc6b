/*
 * Quiz overview page that lists hotspots from a HotspotsViewModel and shows how many of their
 * quizzes are done. Each time the page appears, it reloads the visited hotspots and then
 * recomputes the score label from the QuizDone flags. Selecting a visited hotspot opens its
 * QuizPage, and selecting any other hotspot shows an alert through MessagingService. The toolbar
 * item asks the user first, then shares the score through Xamarin.Essentials.
 */
using System;
using System.Net.Http;
using Guide.Controls;
using Guide.Helpers;
using Guide.Models;
using Guide.Pages;
using Guide.Resx;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Guide.ViewModels;
using Xamarin.Essentials;
using FormsToolkit;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuizesPage : ContentPage
    {
        private HotspotsViewModel vm;

        HotspotsViewModel ViewModel
        {
            get { return vm ?? (vm = BindingContext as HotspotsViewModel); }
        }

        public QuizesPage()
        {
            InitializeComponent();
            // The field is set here so that OnAppearing and the score methods can use vm directly.
            BindingContext = vm = new HotspotsViewModel();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // This is awaited before the score is computed so the QuizDone flags are current, for
            // example after returning from a QuizPage.
            await vm.LoadVisitedHotspots();
            ProgressBar.Text = CurrentScore();
        }

        string CurrentScore()
        {
            var progress = 0;
            foreach (Hotspot hotspot in vm.Hotspots)
            {
                if (hotspot.QuizDone)
                {
                    progress++;
                }
            }
            // The score is formatted as done over total, so 3 of 7 done gives "3 / 7".
            return $"{progress} / {vm.Hotspots.Count}";
        }

        string CurrentScorePercent()
        {
            var progress = 0;
            foreach (Hotspot hotspot in vm.Hotspots)
            {
                if (hotspot.QuizDone)
                {
                    progress++;
                }
            }
            // An empty list yields 0 instead of dividing by zero, and 3 of 7 gives 42.857...,
            // which is floored to "42 %".
            double progressInPercent = vm.Hotspots.Count == 0 ? 0 : progress * 100.0 / vm.Hotspots.Count;
            return $"{Math.Floor(progressInPercent)} %";
        }

        async void ListViewItem_Selected(object sender, SelectedItemChangedEventArgs e)
        {
            Hotspot item = ListViewHotspots.SelectedItem as Hotspot;
            // This is also reached when the selection is cleared after a push, because clearing it
            // raises this event again.
            if (item == null)
            {
                return;
            }
            // A quiz opens only for a visited hotspot; otherwise an alert is sent on the "message"
            // channel.
            if (!item.Visited)
            {
                MessagingService.Current.SendMessage("message", new MessagingServiceAlert
                {
                    Title = Resx.Resources.TrackNotVisitedTitle,
                    Message = Resx.Resources.TrackNotVisitedDescription,
                    Cancel = Resx.Resources.OkLabel
                });
            }
            else
            {
                await MyNavigation.PushAsync(Navigation, new QuizPage(item), true);
                // Clearing the selection lets the same row be picked again later.
                ListViewHotspots.SelectedItem = null;
            }
        }

        void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            MessagingService.Current.SendMessage("question", new MessagingServiceQuestion
            {
                Question = Resx.Resources.QuizShareTitle,
                Negative = Resx.Resources.CancelLabel,
                Positive = Resx.Resources.ShareLabel,
                OnCompleted = async (answer) =>
                {
                    // Only the positive answer shares; the percentage fills the first placeholder
                    // of the share text and the count fills the second, and the store link depends
                    // on the platform.
                    if (answer)
                    {
                        var request = new ShareTextRequest
                        {
                            Subject = Resx.Resources.QuizShareTextTitle,
                            Title = Resx.Resources.QuizShareTextTitle,
                            Text = String.Format(Resx.Resources.QuizShareTextDescription, CurrentScorePercent(), CurrentScore()),
                            Uri = (Device.RuntimePlatform == Device.iOS) ?
                            "https://apps.apple.com/app/id0000000000" :
                            "https://play.google.com/store/apps/details?id=com.example.guide"
                        };
                        await Share.RequestAsync(request);
                    }
                }
            });
        }
    }
}
