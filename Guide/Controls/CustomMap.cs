/*
 * Extends the platform map with a bindable current position, a list of numbered pins and a
 * distance check. CalculateDistance returns the great-circle distance in meters between two
 * latitude/longitude pairs, and PointInInteractionRadius compares that distance with
 * InteractionRadius to decide whether two points count as close.
 */
using System;
using System.Collections.Generic;
using Guide.Helpers;
using Guide.Models;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Pin = Xamarin.Forms.Maps.Pin;

namespace Guide.Controls
{
    public class CustomMap:Map
    {
        /// <summary>
        /// Two-way by default.
        /// </summary>
        public static readonly BindableProperty CurrentPositionProperty = BindableProperty.Create(nameof(CurrentPosition), typeof(GPSPos), typeof(CustomMap), null, BindingMode.TwoWay);

        public GPSPos CurrentPosition
        {
            get { return (GPSPos)GetValue(CurrentPositionProperty); }
            set { SetValue(CurrentPositionProperty, value); }
        }

        public List<CustomPin> CustomPins { get; set; } = new List<CustomPin>();


        /// <summary>
        /// Threshold in meters, because CalculateDistance returns meters; a point exactly 80 m away
        /// still counts as inside.
        /// </summary>
        public double InteractionRadius = 80.0;

        public CustomMap()
        {
            CurrentPosition = new GPSPos();
        }

        public double CalculateDistance(double lat1, double lon1, double lat2, double lon2)
        {
            double R = 6372.8; // In kilometers
            double dLat = (System.Math.PI * (lat2 - lat1) / 180);
            double dLon = (System.Math.PI * (lon2 - lon1) / 180);
            lat1 = (System.Math.PI * lat1 / 180);
            lat2 = (System.Math.PI * lat2 / 180);

            // Haversine formula on angles converted to radians; for one degree of latitude along a
            // meridian, a is about 7.6e-5 and c about 0.017453 rad, giving roughly 111,226 m.
            double a = System.Math.Sin(dLat / 2) * System.Math.Sin(dLat / 2) + System.Math.Sin(dLon / 2) * System.Math.Sin(dLon / 2) * System.Math.Cos(lat1) * System.Math.Cos(lat2);
            double c = 2 * System.Math.Asin(System.Math.Sqrt(a));
            double meters = R * c * 1000;

            return meters;
        }

        public bool PointInInteractionRadius(double lat1, double lon1, double lat2, double lon2)
        {
            var distance = CalculateDistance(lat1, lon1, lat2, lon2);
            return distance <= InteractionRadius;
        }

    }
}
