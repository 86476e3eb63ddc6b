using Guide.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeforeAfterPage : ContentPage
    {
        // ** VARIABLES **
        // -> Globals
        HotspotsViewModel vm = null;

        // -> Accessors
        HotspotsViewModel ViewModel => vm ?? (vm = BindingContext as HotspotsViewModel);


        // ******************************************************************
        // CONSTRUCTEUR
        // ******************************************************************
        public BeforeAfterPage(Models.Hotspot hotspot)
        {
            // Init
            InitializeComponent();

            // Bind view model
            BindingContext = vm = new HotspotsViewModel { Hotspot = hotspot };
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
