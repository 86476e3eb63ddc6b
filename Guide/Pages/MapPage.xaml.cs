using FormsToolkit;
using Guide.Controls;
using Guide.Helpers;
using Guide.Models;
using Guide.Resx;
using Guide.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace Guide.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : ContentPage
    {
        //- Private members ---------------------------------------------
        private HotspotsViewModel vm = null;
        private Circle Geofence = null;
        private CustomMap Map;
        private Position CurrentPosition;
        private CancellationTokenSource cts = null;
        private CancellationTokenSource timerCts = null;
        private double GeofenceInterval = 0.5;
        private bool UpdatingLocation = false;

        private HotspotsViewModel ViewModel
        {
            get { return vm ?? (vm = BindingContext as HotspotsViewModel); }
        }

        public MapPage()
        {
            InitializeComponent();
            BindingContext = vm = new HotspotsViewModel();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The timer fires while the page is shown and stops once OnDisappearing cancels it;
            // each tick starts a location request of at most GeofenceInterval (0.5 s).
            var timer = timerCts = new CancellationTokenSource();
            Device.StartTimer(TimeSpan.FromSeconds(GeofenceInterval), () =>
            {
                if (timer.IsCancellationRequested)
                    return false;

                // Handle the timer for this time.
                UpdateUserLocation();

                return true;
            });

            // get the new hotspots
            await vm.LoadHotspots(0);

            // after that, we want to create the map
            SetupCustomMap();

            // and set the user location to be on
            SetUserLocation();

            // do we want to open an ar instance on start?
            Tuple<bool, int> QueueInfo = ARUtils.GetARQueue();
            if (QueueInfo.Item1)
            {
                // The queued index opens only on Android; on other platforms the queue is still
                // cleared, so the request is dropped rather than kept for a later appearance.
                if (Device.RuntimePlatform == Device.Android && QueueInfo.Item2 >= 0)
                {
                    this.OpenHotspot(QueueInfo.Item2);
                }

                // clear the ar ids
                ARUtils.ClearARQueue();
            }
        }

        public void OpenHotspot(int lastSeen)
        {
            // find the hotspot
            Hotspot FoundHotspot = vm.GetHotspot(lastSeen);

            // select the hotspot in the list, which opens it
            ListViewHotspots.SelectedItem = FoundHotspot;
        }

        protected override void OnDisappearing()
        {
            try
            {
                // before leaving, write the map location and zoom to the preferences
                Preferences.Set(Constants.MapLocationLat, Map.VisibleRegion.Center.Latitude);
                Preferences.Set(Constants.MapLocationLon, Map.VisibleRegion.Center.Longitude);
                Preferences.Set(Constants.MapZoom, Map.VisibleRegion.Radius.Meters);
            }
            catch (NullReferenceException e)
            {
                System.Console.WriteLine($"Error saving map data: {e.Message}");
            }

            if(cts != null && !cts.IsCancellationRequested)
            {
                // ask to cancel
                cts.Cancel();
            }            

            // stop the location timer until the page appears again
            timerCts?.Cancel();

            base.OnDisappearing();
        }

        private void SetupCustomMap()
        {
            List<Helpers.CustomPin> HotspotPins = new List<Helpers.CustomPin>();
            foreach (Hotspot h in vm.Hotspots)
            {
                // A null entry ends the loop, so any hotspots after it get no pin.
                if (h == null)
                    break;

                Helpers.CustomPin PinToAdd = new Helpers.CustomPin
                {
                    Position = new Position(h.TrackerPos.Lat, h.TrackerPos.Lon),
                    Label = h.Name,
                    Number = h.Pin //< this is the number displayed on the pin
                };

                // open the hotspot when its pin is clicked
                PinToAdd.MarkerClicked += async (s, e) =>
                {
                    // Pins go through the same proximity check as list taps, so a sight cannot be
                    // opened from the map when out of range.
                    await OpenHotspot(h);
                };

                HotspotPins.Add(PinToAdd);
            }

            // setup the custom map
            Map = new CustomMap
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CustomPins = HotspotPins,
                IsShowingUser = true	//< this will show the default user location on the map
            };

            // get the map location from preferences
            double maplat = Preferences.Get(Constants.MapLocationLat, 49.6120592);
            double maplon = Preferences.Get(Constants.MapLocationLon, 6.1296808);
            double mapzoom = Preferences.Get(Constants.MapZoom, 250d);

            CurrentPosition = new Position(maplat, maplon);
            Map.MoveToRegion(MapSpan.FromCenterAndRadius((CurrentPosition), Distance.FromMeters(mapzoom)));

            //get the placeholder from the main page of the layout, and set the content of the map
            MapPlaceholder.Children.Clear();
            MapPlaceholder.Children.Add(Map);
        }

        private async void SetUserLocation()
        {
            Map.IsShowingUser = true;

            // try and get the location
            try
            {
                Location loc = await Geolocation.GetLastKnownLocationAsync();
                if (loc != null)
                {
                    CurrentPosition = new Position(loc.Latitude, loc.Longitude);
                }

                Geofence = new Circle
                {
                    Center = CurrentPosition,
                    Radius = Distance.FromMeters(Map.InteractionRadius),
                    StrokeColor = Color.FromHex("#283d5500"),
                    StrokeWidth = 4,
                    FillColor = Color.FromHex("#1e3043CB")
                };

                // make this the background circle noting the user is within the geo fence
                Map.MapElements.Add(Geofence);
            }
            catch (Exception e)
            {
                // nothing to do here, we're leaving the exception so we know if anything occured...
                System.Console.WriteLine("ERROR: UNABLE TO SET THE USER LOCATION " + e.Message);
            }
        }

        private async Task UpdateUserLocation()
        {
            // Timer ticks every GeofenceInterval seconds but a location request can take longer;
            // this flag keeps ticks from overlapping, so at most one request is in flight and cts
            // refers to it.
            if(UpdatingLocation)
            {
                // we need to stop here
                return;
            }

            try
            {
                UpdatingLocation = true;

                var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(GeofenceInterval));
                // A fresh source per request; OnDisappearing cancels only the most recent one,
                // which is the request in flight because of the flag above.
                cts = new CancellationTokenSource();
                var location = await Geolocation.GetLocationAsync(request, cts.Token);

                if (location != null)
                {
                    System.Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                    // Geofence is only moved when the fix changes, avoiding a redraw every half
                    // second while standing still.
                    if (location.Latitude != CurrentPosition.Latitude || location.Longitude != CurrentPosition.Longitude)
                    {
                        // transform this into a position
                        Position p = new Position(location.Latitude, location.Longitude);

                        // update the location
                        Geofence.Center = p;

                        // save the position once the geofence follows it
                        CurrentPosition = p;
                    }
                }
            }
            catch (Exception e)
            {
            }
            finally
            {
                // we are no longer updating the location
                UpdatingLocation = false;
            }
        }

        //- private click methods ----------------------------------------------
        async void ListViewItem_Selected(object sender, SelectedItemChangedEventArgs e)
        {
            var Hotspot = ListViewHotspots.SelectedItem as Hotspot;
            if (Hotspot == null)
                return;

            // Selection is cleared after the check so the same sight can be tapped again,
            // including after a failed proximity check.
            await OpenHotspot(Hotspot);

            var deviceListView = (ListView)sender;
            deviceListView.SelectedItem = null;
        }

        //- private methods ----------------------------------------
        async Task OpenHotspot(Hotspot h)
        {
            // get the location, and check if we're within the geo fence
            try
            {
                Location loc = await Geolocation.GetLastKnownLocationAsync();
                // Uses the cached last known fix, not the timer's fresh position; with no fix at
                // all the warning is shown.
                if (loc != null && Map.PointInInteractionRadius(loc.Latitude, loc.Longitude, h.TrackerPos.Lat, h.TrackerPos.Lon))
                {
                    await MyNavigation.PushAsync(this.Navigation, new HotspotPage(h), true);
                }
                else
                {
                    MessagingService.Current.SendMessage("message", new MessagingServiceAlert
                    {
                        Title = Resx.Resources.HotspotGeofenceTitle,
                        Message = Resx.Resources.HotspotGeofenceWarning,
                        Cancel = Resx.Resources.OkLabel,
                        OnCompleted = () =>
                        {
                        }
                    });
                }
            }
            catch (Exception e)
            {
                // nothing to do here, we're leaving the exception so we know if anything occured...
                System.Console.WriteLine("ERROR: UNABLE TO GET LOCATION FOR LOCATION CHECK " + e.Message);
            }
        }
    }
}
