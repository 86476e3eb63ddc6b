/*
 * Shows a walkthrough screen with its navigation bar hidden, and its button opens the features
 * walkthrough page modally.
 */
using System;

using Xamarin.Forms;

namespace Guide.Pages.Walkthrough
{
	public partial class WalkthroughAugmentedPage : ContentPage
	{
		public WalkthroughAugmentedPage()
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);
		}

		/// <summary>
		/// The handler is async void to fit the click event signature, so nothing awaits it.
		/// </summary>
		async void Button_Clicked(object sender, EventArgs e)
		{
			await Helpers.MyNavigation.PushModalAsync(Navigation, new WalkthroughFeaturesPage(), true);
		}
	}
}
