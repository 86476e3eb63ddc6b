/*
 * Runs a three-choice quiz for one hotspot. On each appearance it takes the hotspot's quiz entries
 * that match App.UserLocale, shows the question and shuffles the three answers across the three
 * labels. Quiz Answer1 is the correct answer and the other two are wrong, so each label gets the
 * matching tap handler. A tap highlights the chosen label and sends an alert message. When the
 * alert for a correct answer is closed, the hotspot is marked as done in Realm and the page is
 * popped. If no entry matches the locale, the question stays blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guide.Helpers;
using Guide.Models;
using Guide.ViewModels;
using FormsToolkit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Realms;

namespace Guide.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QuizPage : ContentPage
	{
		HotspotsViewModel vm;

		HotspotsViewModel ViewModel => vm ?? (vm = BindingContext as HotspotsViewModel);

		readonly Random random;

		int correctAnswer;

		public QuizPage(Hotspot hotspot)
		{
			random = new Random();

			InitializeComponent();
			BindingContext = vm = new HotspotsViewModel
			{
				Hotspot = hotspot
			};
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			QuestionLabel.Text = string.Empty;
			// When several entries match the locale, each one overwrites the labels, so the last
			// match is shown.
			foreach(var quiz in vm.Hotspot.Quizes)
			{
				if(quiz.Locale != App.UserLocale)
					continue;
				
				QuestionLabel.Text = quiz.Question;

				// Sorting on random keys shuffles the positions. For example, {2,0,1} puts Answer3
				// on the first label, Answer1 (the correct one) on the second and Answer2 on the
				// third.
				var answerPositions = new List<int>{0,1,2}.OrderBy(a => random.Next()).ToArray();
				for(int i = 0 ; i < 3 ; i++)
				{
					var answerPosition = answerPositions[i];
					Label answerLabel = null;
					switch(i)
					{
						case 0:
							answerLabel = Answer1Label;
							break;

						case 1:
							answerLabel = Answer2Label;
							break;

						case 2:
							answerLabel = Answer3Label;
							break;
					}

					var tapGestureRecognizer = new TapGestureRecognizer();
					switch(answerPosition)
					{
						case 0:
							answerLabel.Text = quiz.Answer1;
							tapGestureRecognizer.Tapped += TapGestureRecognizer_Right_Tapped;
							break;

						case 1:
							answerLabel.Text = quiz.Answer2;
							tapGestureRecognizer.Tapped += TapGestureRecognizer_Wrong_Tapped;
							break;

						case 2:
							answerLabel.Text = quiz.Answer3;
							tapGestureRecognizer.Tapped += TapGestureRecognizer_Wrong_Tapped;
							break;
					}

					// Clearing first stops recognizers from piling up each time the page
					// reappears.
					answerLabel.GestureRecognizers.Clear();
					answerLabel.GestureRecognizers.Add(tapGestureRecognizer);
				}
			}
		}

		void TapGestureRecognizer_Wrong_Tapped(object sender, EventArgs e)
		{
			MessagingService.Current.SendMessage 
							 ("message", new MessagingServiceAlert
			{
				Title = Resx.Resources.QuizAnswerWrongTitle,
				Message = Resx.Resources.QuizAnswerWrongDescription,
				Cancel = Resx.Resources.OkLabel,
				OnCompleted = () =>
				{
					Answer1Label.TextColor = Color.Black;
					Answer2Label.TextColor = Color.Black;
					Answer3Label.TextColor = Color.Black;
				}
			});
			// Every label is reset before the tapped one is highlighted, so only the latest choice
			// stays coloured.
			Answer1Label.TextColor = Color.Black;
			Answer2Label.TextColor = Color.Black;
			Answer3Label.TextColor = Color.Black;
			(sender as Label).TextColor = Color.FromHex("#413d7f");
		}

		void TapGestureRecognizer_Right_Tapped(object sender, EventArgs e)
		{
			// The closure below captures this instance and uses it only after the alert is
			// dismissed.
			var realm = Realm.GetInstance();
			MessagingService.Current.SendMessage
							("message", new MessagingServiceAlert
			{
				Title = Resx.Resources.QuizAnswerRightTitle,
				Message = Resx.Resources.QuizAnswerRightDescription,
				Cancel = Resx.Resources.OkLabel,
				OnCompleted = async () =>
				{
					Answer1Label.TextColor = Color.Black;
					Answer2Label.TextColor = Color.Black;
					Answer3Label.TextColor = Color.Black;
					realm.Write(() => vm.Hotspot.QuizDone = true );
					await Navigation.PopAsync();
				}
			}); 
			Answer1Label.TextColor = Color.Black;
			Answer2Label.TextColor = Color.Black;
			Answer3Label.TextColor = Color.Black;
			(sender as Label).TextColor = Color.FromHex("#413d7f");
		}

		async void Image_Tapped(object sender, EventArgs e)
		{
			// Senders that are not an Image are ignored.
			if(!(sender is Image image))
				return;

			await MyNavigation.PushModalAsync(Navigation, 
											  new NavigationPage(new ImagePage(image, vm.Hotspot.ImagesOriginal)), 
											  true);
		}
	}
}
