/*
 * Prepares an image gallery: it wraps each file name in a MyImage and sets CurrentSlide to the
 * position of the chosen image.
 */
using System.Collections.Generic;
using MvvmHelpers;
using Guide.Models;
using Xamarin.Forms;


namespace Guide.ViewModels
{
    public class ImageViewModel : MyViewModel
    {

        string image;
        public string Image
        {
            get { return image; }
            set { SetProperty(ref image, value); }
        }

		public int currentSlide;
		public int CurrentSlide
		{
			get { return currentSlide; }
			set { SetProperty(ref currentSlide, value); }
		}

        List<MyImage> images;
        public List<MyImage> Images
        {
            get { return images; }
            set { SetProperty(ref images, value); }
        }

		public ImageViewModel(string image, List<string> images)
		{
			this.Image = image;
			this.Images = new List<MyImage>();
			this.CurrentSlide = 0;

			int count = 0;
			foreach (var img in images)
			{
				Images.Add(new MyImage { FileName = img });
				// Uses an exact string match. For ["a.jpg", "b.jpg", "c.jpg"] with image "b.jpg",
				// CurrentSlide becomes 1. With no match it stays 0, and with repeated names the
				// last match wins.
				if(img == image)
				{
					CurrentSlide = count;
				}
				count++;
			}
		}
    }
}
