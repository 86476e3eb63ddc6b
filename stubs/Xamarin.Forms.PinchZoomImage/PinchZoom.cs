// Stand-in for Xamarin.Forms.PinchZoomImage, which no registry here serves: a ContentView whose
// content a pinch scales.
namespace Xamarin.Forms.PinchZoomImage
{
    public class PinchZoom : ContentView
    {
        public PinchZoom()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += (s, e) =>
            {
                if (e.Status == GestureStatus.Running)
                {
                    Content.Scale = System.Math.Max(1, Content.Scale * e.Scale);
                }
            };
            GestureRecognizers.Add(pinch);
        }
    }
}
