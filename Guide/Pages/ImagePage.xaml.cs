/*
 * Shows the tapped image in a carousel over the given image list, starting on that image, and pops
 * the modal page when the close toolbar item is clicked.
 */
using System;
using System.Collections.Generic;

using Guide.Models;
using Guide.ViewModels;
using FormsToolkit;
using Xamarin.Forms;

namespace Guide.Pages
{
	public partial class ImagePage : ContentPage
	{
        ImageViewModel vm;
        /// <summary>
        /// Returns the field set by the constructor, or falls back to casting BindingContext, which
        /// yields null if it isn't an ImageViewModel.
        /// </summary>
        ImageViewModel ViewModel => vm ?? (vm = (BindingContext as ImageViewModel));

        public ImagePage(Image image, List<string> images)
        {
            InitializeComponent();

            // If the source is not a FileImageSource, this is null and the next line throws.
            var imageSource = (image.Source as FileImageSource);
            BindingContext = vm = new ImageViewModel(imageSource.File, images);
            this.ImageCarousel.Position = vm.CurrentSlide;
        }

        async void ToolbarItemClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
