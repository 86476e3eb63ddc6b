// Stand-in for Xamarin.Forms.Maps, which no registry here serves: the map view's state (region,
// pins, map elements) that the app sets and a map renderer would draw, and the pin tap.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public class MapElement : Element
    {
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
    }

    public class Circle : MapElement
    {
        public Position Center { get; set; }
        public Distance Radius { get; set; }
        public Color FillColor { get; set; }
    }

    public class Pin : Element
    {
        public Position Position { get; set; }
        public string Label { get; set; }

        public event EventHandler MarkerClicked;

        /// <summary>
        /// Raised by the map renderer when the user taps the pin's marker.
        /// </summary>
        public void SendMarkerClick()
        {
            MarkerClicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Map : View
    {
        public bool IsShowingUser { get; set; }
        public IList<MapElement> MapElements { get; } = new List<MapElement>();
        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan;
        }
    }
}
