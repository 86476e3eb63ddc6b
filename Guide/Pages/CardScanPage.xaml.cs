using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardScanPage : ContentPage
    {
        // ******************************************************************
        // CONSTRUCTEUR
        // ******************************************************************
        public CardScanPage()
        {
            // Init
            InitializeComponent();
        }


        // ******************************************************************
        // INTERACTIONS
        // ******************************************************************
        async void ToolbarItemClose_Clicked(object sender, EventArgs e)
        {
            // Back
            await Navigation.PopModalAsync();
        }
    }
}
